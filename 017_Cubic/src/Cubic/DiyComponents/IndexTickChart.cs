/*
 * Two StockTickChart variants that differ from it only in the symbol type they report through
 * ChartSymbolType: Index for IndexTickChart and Future for DiyFutureTickChart.
 */
using Cubic.Quotation;

namespace Cubic.DiyComponents
{
    /// <summary>指数走势图：StockTickChart，只让指数的 SymbolID 触发通过。</summary>
    public class IndexTickChart : StockTickChart
    {
        protected override SymbolType ChartSymbolType
        {
            get { return SymbolType.Index; }
        }
    }

    /// <summary>期货走势图：StockTickChart，只让期货的 SymbolID 触发通过。</summary>
    public class DiyFutureTickChart : StockTickChart
    {
        protected override SymbolType ChartSymbolType
        {
            get { return SymbolType.Future; }
        }
    }
}
