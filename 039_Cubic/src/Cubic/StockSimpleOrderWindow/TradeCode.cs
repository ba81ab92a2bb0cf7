namespace Cubic.StockSimpleOrderWindow
{
    /// <summary>
    /// Buy/sell flags of an order line (BSType), as the order proxies set them.
    /// </summary>
    internal static class TradeCode
    {
        internal const char BUY = 'B';
        internal const char SELL = 'S';
    }
}

namespace NorraBex
{
    /// <summary>
    /// Price strategy codes of an order: AT is the current price (现在价).
    /// </summary>
    internal static class PriceType
    {
        internal const string AT = "AT";
    }
}
