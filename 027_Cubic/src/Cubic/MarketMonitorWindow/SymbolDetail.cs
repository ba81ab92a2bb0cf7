/*
 * Holds one stock's monitor snapshot. ReadFromSymbolBase fills it from a monitor data item plus
 * the symbol's quotation data: name, close price, order price limits, last knock price, change
 * rate and exchange totals. Equal compares the fields that matter for change detection, and
 * ToLogString renders the values for debug logs.
 */
using System.Text;

namespace Cubic.MarketMonitorWindow
{
    internal class SymbolDetail
    {
        public string ExchId { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public double ClosePrice { get; set; }

        public double MaxPrice { get; set; }

        public double MinPrice { get; set; }

        public double KnockPrice { get; set; }

        /// <summary>
        /// Change against the close price as the fraction's default ToString text (not a percent),
        /// or "0" when the close price is zero.
        /// </summary>
        public string DiffRate { get; set; }

        public long TotalKnockQty { get; set; }

        public double TotalKnockAmt { get; set; }

        /// <summary>
        /// The exchange ID arrives as a single char and is stored as a one-character string.
        /// </summary>
        public SymbolDetail(char exchid, string code)
        {
            ExchId = exchid.ToString();
            Code = code;
        }

        public void ReadFromSymbolBase(Protocol.MKTGetMarketMonitorDataANS.MarketMonitorData.MarketMonitorDataItem item,
                                       Quotation.SymbolBase symbol)
        {
            Name = symbol.Name;
            ClosePrice = symbol.ClosePrice;
            MaxPrice = symbol.MaxOrderPrice;
            MinPrice = symbol.MinOrderPrice;

            // Divides by the ClosePrice property just set from the symbol; e.g. knock 10.5 against
            // close 10 gives (10.5 - 10) / 10 = 0.05, stored as "0.05"; when Functions.Equal
            // reports a zero close, the result is "0" rather than a division by zero.
            DiffRate = QuadeRia.Common.Utils.Functions.Equal(symbol.ClosePrice, 0) ? 
                "0" : 
                (((double) item.KnockPrice - symbol.ClosePrice)/ClosePrice).ToString();

            KnockPrice = item.KnockPrice;

            TotalKnockQty = item.ExchTotalKnockQty;

            TotalKnockAmt = item.ExchTotalKnockAmt;
        }

        /// <summary>
        /// Null, or any difference in code, name, knock price, total quantity or total amount,
        /// returns false; close price, limits and DiffRate are not compared, and doubles are
        /// compared exactly.
        /// </summary>
        public bool Equal(SymbolDetail detail)
        {
            if (detail == null)
            {
                return false;
            }

            if (detail.Code != Code)
            {
                return false;
            }

            if (detail.Name != Name)
            {
                return false;
            }

            if (detail.KnockPrice != KnockPrice)
            {
                return false;
            }

            if (detail.TotalKnockQty != TotalKnockQty)
            {
                return false;
            }

            if (detail.TotalKnockAmt != TotalKnockAmt)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ExchId and ClosePrice are not included in the log text.
        /// </summary>
        public string ToLogString()
        {
            var sb = new StringBuilder();

            sb.Append("SymbolDetail: Code=" + Code);
            sb.Append(",Name=" + Name);
            sb.Append(",MaxPrice=" + MaxPrice);
            sb.Append(",MinPrice=" + MinPrice);
            sb.Append(",DiffRate=" + DiffRate);
            sb.Append(",KnockPrice=" + KnockPrice);
            sb.Append(",TotalKnockQty=" + TotalKnockQty);
            sb.Append(",TotalKnockAmt=" + TotalKnockAmt);

            return sb.ToString();
        }
    }
}
