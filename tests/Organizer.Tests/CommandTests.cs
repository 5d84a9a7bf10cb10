/*
 * Checks that commands run their action on Execute and hand the parameter through unchanged.
 */
using Organizer.Commands;
using Xunit;

namespace Organizer.Tests
{
    public class CommandTests
    {
        [Fact]
        public void CommandsRunTheirActionWithTheParameter()
        {
            int runs = 0;
            // DelegateCommand ignores its parameter, so passing null works.
            new DelegateCommand(() => runs++).Execute(null);
            Assert.Equal(1, runs);

            string handed = null;
            RelayCommand<string> relay = new RelayCommand<string>(text => handed = text);
            // CanExecute returns true for any parameter.
            Assert.True(relay.CanExecute("key"));
            relay.Execute("key");
            Assert.Equal("key", handed);
        }
    }
}
