using Cubic.Quotation;

namespace Cubic.IntelligentizedStockSelectionWindow.Models
{
    /// <summary>
    /// 选股结果中的一只股票及其与样本的相关系数
    /// </summary>
    public class Stock
    {
        /// <summary>
        /// Both values are fixed at construction; the private setters leave callers a read-only
        /// view of each result.
        /// </summary>
        public Stock(SymbolBase symbol, double relatedCoefficient)
        {
            Symbol = symbol;
            RelatedCoefficient = relatedCoefficient;
        }

        public SymbolBase Symbol { get; private set; }

        public double RelatedCoefficient { get; private set; }
    }

    /// <summary>
    /// 股票类型（全局常量 StkType）
    /// </summary>
    public class StockType
    {
        public string ID { get; set; }

        public string Name { get; set; }
    }
}
