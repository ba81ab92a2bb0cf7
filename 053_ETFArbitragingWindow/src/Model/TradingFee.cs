/*
 * Plain data record for one trading fee entry: single-character codes, stock and trade type
 * strings, and a commission rate.
 */
namespace ETFArbitragingWindow.Model
{
    public class TradingFee
    {
        public char BsType { get; set; }

        public double CommisionRate { get; set; }

        public char ExchID { get; set; }

        public char FeeType { get; set; }

        public string StkType { get; set; }

        public string TradeType { get; set; }

        public char ValueType { get; set; }
    }
}
