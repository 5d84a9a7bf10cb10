using System.Windows;

using Organizer.Services;

namespace Organizer
{
    /// <summary>
    /// Registers the services that the view models use, then opens MainWindow.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            ServiceLocator.RegisterService<IMessageBoxService>(new MessageBoxService());
            base.OnStartup(e);
        }
    }
}
