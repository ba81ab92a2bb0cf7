using System.ComponentModel;

namespace FSArbitragingWindow
{
    /// <summary>
    /// The stock-holding column a sort asks for (FSArbStockHoldingComparer.Create).
    /// </summary>
    public enum RankType
    {
        StkId,
        Name,
        ShouldQty,
        CurrentQty,
        MarketValue,
        SellQty,
        DiffQty,
        RealizedIncome,
        PositionAmt,
        TotalSellFee,
        TotalBuyFee,
        NewPrice,
        CostPrice,
        FloatFL,
    }

    /// <summary>
    /// The ranking a holdings header asks for (ArbitragingDetail.RankCommand).
    /// </summary>
    public class RankArgs
    {
        public RankType RankType { get; set; }
        public ListSortDirection SortDirection { get; set; }
    }
}
