/*
 * Tests how DelegateCommand handles parameters. An object array is spread over the typed
 * arguments, converting each element, and a single parameter is converted to its type before the
 * delegates run.
 */
using QuadeRia.Common.Commands;
using Xunit;

namespace Cubic.Tests.QuadeRiaCommon
{
    public class CommandsTests
    {
        [Fact]
        public void SpreadsAnArrayParameterOverTheTypedArguments()
        {
            string seen = null;
            var command = new DelegateCommand<string, int, double>((a, b, c) => seen = a + b + c, (a, b, c) => b > 0);
            // The string "1.5" converts to the double argument; the can-execute delegate only
            // tests the int.
            Assert.True(command.CanExecute(new object[] { "x", 2, "1.5" }));
            Assert.False(command.CanExecute(new object[] { "x", 0, 1.0 }));
            command.Execute(new object[] { "x", 2, "1.5" });
            Assert.Equal("x21.5", seen);
        }

        [Fact]
        public void ConvertsASingleParameterAndAsksCanExecute()
        {
            double seen = 0;
            var command = new DelegateCommand<double>(x => seen = x, x => x < 10);
            command.Execute("2.5");
            Assert.Equal(2.5, seen);
            Assert.False(command.CanExecute(12.0));
            // A parameterless command built without a predicate can execute.
            Assert.True(new DelegateCommand(() => { }).CanExecute(null));
        }
    }
}
