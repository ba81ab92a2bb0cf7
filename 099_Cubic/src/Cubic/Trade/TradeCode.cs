namespace Cubic.Trade
{
    /// <summary>
    /// 买卖方向 as the order records carry it (BSType).
    /// </summary>
    public static class TradeCode
    {
        public const char BUY = 'B';
        public const char SELL = 'S';
    }
}
