using Cubic.Trade.ViewInterface;
using Cubic.Quotation;

namespace Cubic.Trade.ViewInterface
{
    /// <summary>
    /// 篮子交易确认框中的股票明细
    /// </summary>
    public class BasketAddConfirmationItem
    {
        #region 属性

        /// <summary>
        /// 股票标的
        /// </summary>
        public SymbolBase Symbol { get; set; }
        /// <summary>
        /// 成功添加到本次的数量
        /// </summary>
        public long ExecuteQty { get; set; }
        /// <summary>
        /// 申报数量合计
        /// </summary>
        public long OrderQty { get; set; }

        #endregion
    }
}
