using System.ComponentModel;

namespace Cubic.QuotationComponents
{
    /// <summary>
    /// A ranking query: which symbols (exchange, kind, trade type), ordered how, and which rows
    /// (BeginIndex and EndIndex both inclusive).
    /// </summary>
    public class RankQueryParameter
    {
        public Exchange Exchange { get; set; }
        public QuotationListStkType StkType { get; set; }
        public QuotationListTradeType TradeType { get; set; }
        public RankType RankType { get; set; }
        public ListSortDirection SortDirection { get; set; }
        public int BeginIndex { get; set; }
        public int EndIndex { get; set; }
    }

    /// <summary>
    /// The ranking a grid header click asks for (SortingBehavior).
    /// </summary>
    public class RankArgs
    {
        public RankType RankType { get; set; }
        public ListSortDirection SortDirection { get; set; }
    }
}
