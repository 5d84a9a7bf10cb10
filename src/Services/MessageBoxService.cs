/*
 * Forwards messages to WPF's MessageBox; App registers it as the IMessageBoxService that view
 * models fetch.
 */
using System.Windows;

namespace Organizer.Services
{
    /// <summary>
    /// Shows messages with WPF's MessageBox.
    /// </summary>
    public class MessageBoxService : IMessageBoxService
    {
        public void Show(string text)
        {
            MessageBox.Show(text);
        }

        /// <summary>
        /// Returns the user's button choice, which the caller decides on.
        /// </summary>
        public MessageBoxResult Show(string text, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return MessageBox.Show(text, caption, button, icon);
        }
    }
}
