/*
 * Checks linkage values, hotkey parsing and expression evaluation without touching WPF windows.
 * Linkage writes one group's trigger cache and reads it back through contexts of that group and of
 * another group. Hotkey texts are parsed into modifiers and a key and compared. Expressions are
 * compiled and run, repeat compiles are checked by counting loaded assemblies, and compile errors
 * come back through an out parameter.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Cubic.Wizard;
using Xunit;
using Assert = Xunit.Assert;

namespace Cubic.Tests.Wizard
{
    // GroupWindow and WindowBase are WPF windows that Mono cannot load, so TriggerManager.OnTrigger
    // (which walks the open windows) and HotkeyCenter (which holds a GroupWindow) are out of reach;
    // these tests go through the parts that touch no WPF UI type.
    public class LinkageTests
    {
        [Fact]
        public void SymbolOfAGroupIsSeenInThatGroupOnly()
        {
            // Written straight into the cache of group LinkA on the shared global manager.
            TriggerManager.GlobalTriggerManager.GetGroupTriggerCaches("LinkA")["SymbolID"] = "600000";

            Assert.Equal("600000", new CurrentContext("LinkA").SymbolID);
            // Another group sees an empty string through its context but null from the manager.
            Assert.Equal("", new CurrentContext("LinkB").SymbolID);
            Assert.Null(TriggerManager.GlobalTriggerManager.GetTriggerValue("SymbolID", "LinkB"));
        }
    }

    public class HotkeyTests
    {
        [Fact]
        public void ParsesModifiersAndKeyAndWritesThemBack()
        {
            var hotkey = new Hotkey("Ctrl+Shift+F5");

            Assert.True(hotkey.Control && hotkey.Shift && !hotkey.Alt && !hotkey.Windows);
            Assert.Equal(Key.F5, hotkey.Key);
            // The text is rebuilt with Ctrl before Shift, matching the input.
            Assert.Equal("Ctrl+Shift+F5", hotkey.ToString());
        }

        [Fact]
        public void MatchesOnModifiersAndKeyAndRefusesAPlainLetter()
        {
            // Two separate instances compare equal, so == compares modifiers and key, not
            // references.
            Assert.True(new Hotkey("Ctrl+S") == new Hotkey("Ctrl+S"));
            Assert.False(new Hotkey("Ctrl+S") == new Hotkey("Alt+S"));
            // A plain letter with no modifier is refused, while Escape alone is accepted.
            Assert.False(new Hotkey("S").IsValid);
            Assert.True(new Hotkey("Escape").IsValid);
        }
    }

    public class CalculateExpressionTests
    {
        [Fact]
        public void CompilesAndRunsTheExpression()
        {
            Assert.Equal(7, CalculateExpression.Calculate("1 + 2 * 3"));
        }

        [Fact]
        public void SameExpressionAgainLoadsNoNewAssembly()
        {
            // The first call compiles, and assemblies are counted only after it, so the repeat
            // call must add none.
            CalculateExpression.Calculate("4 * 5");
            int loaded = System.AppDomain.CurrentDomain.GetAssemblies().Length;
            Assert.Equal(20, CalculateExpression.Calculate("4 * 5"));
            Assert.Equal(loaded, System.AppDomain.CurrentDomain.GetAssemblies().Length);
        }

        [Fact]
        public void ExpressionThatDoesNotCompileGivesNoObjectAndTheError()
        {
            string err;
            // Maps the name "Run" to code text; "1 +" does not compile, so null comes back and err
            // holds the message.
            Assert.Null(CalculateExpression.GetCalculateObj(new Dictionary<string, string> { { "Run", "1 +" } }, out err));
            Assert.NotEmpty(err);
        }
    }
}
