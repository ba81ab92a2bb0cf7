using System.Collections.Generic;

namespace Cubic.Business
{
    /// <summary>
    /// 套利单据类型
    /// </summary>
    public enum OrderTypeInfo
    {
        /// <summary>
        /// 开仓
        /// </summary>
        O,
        /// <summary>
        /// 平仓
        /// </summary>
        C,
        /// <summary>
        /// 调仓
        /// </summary>
        T,
        /// <summary>
        /// 现货下单
        /// </summary>
        S
    }

    /// <summary>
    /// One arbitrage basket to confirm: its accounts, future leg and stock legs.
    /// </summary>
    public class ConfirmStockInfo
    {
        public ConfirmStockInfo()
        {
            DetailInfos = new List<ConfirmStockDetailInfo>();
        }

        public int ArbitrageNo { get; set; }
        public string BasketId { get; set; }
        public string BasketName { get; set; }
        public long StockInternalAcctId { get; set; }
        public long FutureInternalAcctId { get; set; }
        public char ExchID { get; set; }
        public char FutureExchID { get; set; }
        public string FutureStkID { get; set; }
        public long OrderQty { get; set; }
        public int ConvertQty { get; set; }
        public List<ConfirmStockDetailInfo> DetailInfos { get; private set; }
    }

    /// <summary>
    /// One leg of a basket to confirm.
    /// </summary>
    public class ConfirmStockDetailInfo
    {
        public char ExchID { get; set; }
        public string StkID { get; set; }
        public char BSType { get; set; }
        public char OCFlag { get; set; }
        public double OrderPrice { get; set; }
        /// <summary>
        /// 应有数量
        /// </summary>
        public long ShouldQty { get; set; }
        /// <summary>
        /// 卖出数量
        /// </summary>
        public long SellQty { get; set; }
        /// <summary>
        /// 调仓数量
        /// </summary>
        public long AdjustQty { get; set; }
    }
}
