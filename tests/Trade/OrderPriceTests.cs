/*
 * Checks that a strategy order price starts from the last price and moves by the given number of
 * price units. The knock price and unit are set through non-public setters.
 */
using Cubic.Quotation;
using Cubic.Tests.Quotation;
using Cubic.Trade;
using Xunit;

namespace Cubic.Tests.Trade
{
    public class OrderPriceTests
    {
        [Fact]
        public void AStrategyPriceIsMovedByItsTicks()
        {
            var symbol = new CNFSymbol(QuotationTests.Market(), "IF2401", "沪深300") { IsInitBasicInformation = true };
            typeof(SymbolBase).GetProperty("KnockPrice").GetSetMethod(true).Invoke(symbol, new object[] { 10.0 });
            typeof(SymbolBase).GetProperty("OrderPriceUnit").GetSetMethod(true).Invoke(symbol, new object[] { 0.01 });

            // Last price 10.00, three ticks of 0.01 against a buyer.
            var price = OrderPrice.CreateStrategyOrderPrice("NP", 3, symbol, true, 100, 'B');

            // Compared to six decimals, because 10.0 + 3 × 0.01 is not exact as a double.
            Assert.Equal(10.03, (double)price.Price, 6);
        }
    }
}
