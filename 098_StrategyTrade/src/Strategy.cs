namespace StrategyTrade
{
    /// <summary>
    /// Parameter names and flag values that the strategies share.
    /// </summary>
    public static class Strategy
    {
        public const string PARMNAME_BSFlag = "BSFlag";
        public const string PARMNAME_KnockTicks = "KnockTicks";
        public const string PARMNAME_TriggerPrice = "TriggerPrice";
        public const string OCFlagOpen = "O";
        public const string OCFlagClose = "C";
    }

    /// <summary>
    /// The values of a strategy's BSFlag.
    /// </summary>
    public static class TradeDirection
    {
        public const string Buy = "B";
        public const string Sell = "S";
    }
}
