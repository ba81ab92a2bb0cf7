namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
    /// <summary>
    /// The basic option strategies, one per strategy class; a strategy maker builds one or two of
    /// them (its SelectedStrategyType).
    /// </summary>
    public enum BasicStrategyType
    {
        LongPut,
        ShortCall,
        ShortPut,
        LongStrangle,
        LongStraddle,
        ShortStrangle,
        ShortStraddle,
        LongOrShortCallSpread,
        LongOrShortPutSpread
    }
}
