namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
    /// <summary>
    /// Values the strategy makers compare option contracts with.
    /// </summary>
    internal static class BasicConstants
    {
        /// <summary>
        /// CNOSymbol.OptionCPFlag of a call (认购).
        /// </summary>
        public const char OptionType_CALL = 'C';

        /// <summary>
        /// CNOSymbol.OptionCPFlag of a put (认沽).
        /// </summary>
        public const char OptionType_PUT = 'P';
    }
}
