using System.ComponentModel;

using Organizer.Services;

namespace Organizer.ViewModels
{
    /// <summary>
    /// The base of the view models: change notification and access to the registered services.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Returns the service registered for T, or null where there is none.
        /// </summary>
        public T GetService<T>() where T : class
        {
            return ServiceLocator.GetService<T>();
        }
    }
}
