using System.Windows;

namespace Organizer.Services
{
    /// <summary>
    /// Shows messages to the user, so that view models need no window of their own.
    /// </summary>
    public interface IMessageBoxService
    {
        void Show(string text);

        MessageBoxResult Show(string text, string caption, MessageBoxButton button, MessageBoxImage icon);
    }
}
