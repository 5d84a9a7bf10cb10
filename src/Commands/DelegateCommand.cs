using System;

namespace Organizer.Commands
{
    /// <summary>
    /// A command that runs an action that takes no parameter. It can always execute.
    /// </summary>
    public class DelegateCommand : RelayCommand<object>
    {
        public DelegateCommand(Action execute)
            : base(parameter => execute())
        {
        }
    }
}
