/*
 * Checks that changing the held quantity of an option position recomputes its floating profit and
 * loss from the last price and the cost, with no new quote arriving. The symbols and the position
 * are built without running their constructors, and their non-public members are set by
 * reflection.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using Cubic.OptionTradeWindow;
using Cubic.Quotation;
using Xunit;

namespace Cubic.Tests.OptionTrade
{
    public class OptionPositionTests
    {
        /// <summary>
        /// Reaches public and non-public instance members, because the state the test needs is only
        /// settable privately.
        /// </summary>
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Makes a symbol whose market is an uninitialized object, so no market constructor runs,
        /// then sets its last price through the non-public KnockPrice setter.
        /// </summary>
        private static CNOSymbol Symbol(string code, double last)
        {
            var market = (CNOMarket)FormatterServices.GetUninitializedObject(typeof(CNOMarket));
            var symbol = (CNOSymbol)Activator.CreateInstance(typeof(CNOSymbol), All, null, new object[] { market, code, "" }, null);
            typeof(SymbolBase).GetProperty("KnockPrice", All).GetSetMethod(true).Invoke(symbol, new object[] { last });
            return symbol;
        }

        [Fact]
        public void AQuantityChangeRecomputesTheFloatPnl()
        {
            var option = Symbol("X10000001", 0.30);
            typeof(CNOSymbol).GetProperty("OptionCPFlag", All).GetSetMethod(true).Invoke(option, new object[] { 'C' });
            typeof(CNOSymbol).GetProperty("ExecPrice", All).GetSetMethod(true).Invoke(option, new object[] { 2.4 });
            typeof(CNOSymbol).GetField("basicStk", All).SetValue(option, Symbol("X510050", 2.5));
            // Created uninitialized, so only the three fields set below carry state: the symbol,
            // side 'B' and cost 0.25.
            var position = (OptionPosition)FormatterServices.GetUninitializedObject(typeof(OptionPosition));
            typeof(OptionPosition).GetField("symbol", All).SetValue(position, option);
            typeof(OptionPosition).GetField("bsFlag", All).SetValue(position, 'B');
            typeof(OptionPosition).GetField("costPrice", All).SetValue(position, 0.25);

            // A fill raises the holding to 2 while no new quote arrives: (0.30 - 0.25) * 2 lots.
            position.CurrentQty = 2;

            // The result is compared after rounding to six decimal places, which absorbs binary
            // error in 0.05 * 2.
            Assert.Equal(0.10, position.FloatPnl, 6);
        }
    }
}
