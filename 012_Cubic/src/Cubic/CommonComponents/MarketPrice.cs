namespace Cubic.CommonComponents
{
    /// <summary>
    /// One entry of the market-price and strategy-price pop-ups: Key is the market order flag,
    /// Value the text shown ("code - name").
    /// </summary>
    public class MarketPrice
    {
        public char Key { get; set; }

        public string Value { get; set; }
    }
}
