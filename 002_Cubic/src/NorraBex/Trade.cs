namespace NorraBex
{
    /// <summary>
    /// Fixed single-character fields used as trade flags; LimitOrderFalg is a space character.
    /// </summary>
    public static class Trade
    {
        /// <summary>
        /// The source
        /// </summary>
        public readonly static char Source = 'C';
        /// <summary>
        /// The channel
        /// </summary>
        public readonly static char Channel = 'E';

        /// <summary>
        /// The limit order falg
        /// </summary>
        public readonly static char LimitOrderFalg = ' ';
    }
}
