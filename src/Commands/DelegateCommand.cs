using System;
using System.Windows.Input;

namespace Organizer.Commands
{
    /// <summary>
    /// A command that runs an action that takes no parameter. It can always execute.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action execute;

        public DelegateCommand(Action execute)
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
            execute();
        }
    }
}
