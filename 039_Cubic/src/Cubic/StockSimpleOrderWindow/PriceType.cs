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
