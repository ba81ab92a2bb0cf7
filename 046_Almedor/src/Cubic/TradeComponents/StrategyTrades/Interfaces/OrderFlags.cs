namespace Cubic.TradeComponents.StrategyTrades.Interfaces
{
    /// <summary>
    /// Buy/sell flag of an order.
    /// </summary>
    static class BsFlag
    {
        public const char BS_BUY = 'B';
    }

    /// <summary>
    /// Order type codes of a plain order: type "0", detail type "00".
    /// </summary>
    static class OrderFlagConstants
    {
        public const string GeneralOrder = "0";
        public const string GeneralOrderOption = "00";
    }
}
