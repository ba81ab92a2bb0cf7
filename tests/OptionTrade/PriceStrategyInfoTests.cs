using Cubic.OptionTradeWindow;
using Xunit;

namespace Cubic.Tests.OptionTrade
{
    public class PriceStrategyInfoTests
    {
        [Fact]
        public void PriceStrategyCodeAndOrderLetterMapBothWays()
        {
            // The refill price of a strategy leg is named by its code (config) and sent as its letter.
            Assert.Equal('B', PriceStrategyInfo.GetStrategy("B1"));
            Assert.Equal('N', PriceStrategyInfo.GetStrategy("ST"));
            Assert.Equal("S1", PriceStrategyInfo.GetStrategy('I'));
            Assert.Equal('\0', PriceStrategyInfo.GetStrategy("b1"));
        }
    }
}
