namespace Cubic.OptionQuotationWindow
{
    /// <summary>
    /// Index in VIXParameter.MarketTimes (morning open, morning close, afternoon open, afternoon
    /// close; VIXChart reads [0] and [3]) of the day's open and close.
    /// </summary>
    public enum status
    {
        open = 0,
        close = 3
    }
}
