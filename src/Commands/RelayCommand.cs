using System;
using System.Windows.Input;

namespace Organizer.Commands
{
    /// <summary>
    /// A command that hands its parameter, such as the view's event args, to an action. It can
    /// always execute.
    /// </summary>
    public class RelayCommand : RelayCommand<object>
    {
        public RelayCommand(Action<object> execute)
            : base(execute)
        {
        }
    }

    /// <summary>
    /// A command that hands its parameter to an action as a T, the event-args type that the view
    /// passes in. It can always execute.
    /// </summary>
    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> execute;

        public RelayCommand(Action<T> execute)
        {
            this.execute = execute;
        }

        /// <summary>
        /// Never raised: nothing disables a command.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            execute((T)parameter);
        }
    }
}
