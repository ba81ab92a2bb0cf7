using System;

namespace Cubic.AssetReportWindow.History.Accounts.Credit
{
    /// <summary>
    /// 信用账户持仓记录
    /// </summary>
    internal sealed class CPositionRecord : HistoryPositionRecordBase
    {
        /// <summary>
        /// The constructor sets only the identity fields; the quantities and amounts are filled by
        /// CreateRecord through the internal setters.
        /// </summary>
        internal CPositionRecord(DateTime date, char exchID, string code, string name)
            : base(date, exchID, code, name)
        {
        }

        /// <summary>
        /// 买卖标记
        /// </summary>
        public char BSType { get; internal set; }
        /// <summary>
        /// 当前数量
        /// </summary>
        public long CurrentQty { get; internal set; }
        /// <summary>
        /// 可用数量
        /// </summary>
        public long UsableQty { get; internal set; }
        /// <summary>
        /// 当日累计开仓数量
        /// </summary>
        public long TDTotalOpenQty { get; internal set; }
        /// <summary>
        /// 当日累计开仓金额
        /// </summary>
        public double TDTotalOpenAmt { get; internal set; }
        /// <summary>
        /// 当日累计开仓费用
        /// </summary>
        public double TDTotalOpenFee { get; internal set; }
        /// <summary>
        /// 当日累计平仓数量
        /// </summary>
        public long TDTotalCloseQty { get; internal set; }
        /// <summary>
        /// 当日累计平仓金额
        /// </summary>
        public double TDTotalCloseAmt { get; internal set; }
        /// <summary>
        /// 当日累计平仓费用
        /// </summary>
        public double TDTotalCloseFee { get; internal set; }
        /// <summary>
        /// 证券市值
        /// </summary>
        public double StkValue { get; internal set; }
    }
}
