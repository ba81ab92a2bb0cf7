using Cubic.Quotation;

namespace Cubic.Trade.ViewInterface
{
    /// <summary>
    /// 组合下单确认框里的一行
    /// </summary>
    public class GroupOrderErrorConfirmItem
    {
        /// <summary>
        /// 股东帐号
        /// </summary>
        public string AcctId { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char BsType { get; set; }
        /// <summary>
        /// 股票标的
        /// </summary>
        public SymbolBase Symbol { get; set; }
        /// <summary>
        /// 可用量
        /// </summary>
        public long UsableQty { get; set; }
        /// <summary>
        /// 申报数量
        /// </summary>
        public long OrderQty { get; set; }
    }
}
