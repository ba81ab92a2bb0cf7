using Cubic.Account;
using Cubic.Quotation;
using Cubic.Trade;
using QuadeRia.Common;

namespace Cubic.Business
{
    /// <summary>
    /// 期货下单信息
    /// </summary>
    public class FuturesOrderInfo
    {
        #region Properties
        /// <summary>
        /// 帐户ID
        /// </summary>
        public AcctIDBase AcctID { get; internal set; }

        /// <summary>
        /// 合同ID
        /// </summary>
        public SymbolBase Symbol { get; internal set; }

        /// <summary>
        /// 下单数量
        /// </summary>
        public long OrdQty { get; internal set; }

        /// <summary>
        /// 市价标志
        /// </summary>
        public char MktOrderFlag { get; internal set; }

        /// <summary>
        /// 委托价格
        /// </summary>
        public ExDouble OrderPrice { get; internal set; }

        /// <summary>
        /// 买卖标志
        /// </summary>
        public char BSType { get; internal set; }

        /// <summary>
        /// 开平仓标志
        /// </summary>
        public char OCFlag { get; internal set; }

        /// <summary>
        /// 停价标志
        /// </summary>
        public char Price { get; internal set; }

        /// <summary>
        /// 期货委托扩展字段：成交条件
        /// </summary>
        public string F_MatchCondition { get; internal set; }

        /// <summary>
        /// 期货委托扩展字段：委托价格类型
        /// </summary>
        public string F_OrderPriceType { get; internal set; }

        /// <summary>
        /// 触发价格
        /// </summary>
        public double StopPrice { get; internal set; }

        /// <summary>
        /// 下单套利类别
        /// </summary>
        public F_HedgeFlag F_HedgeFlag { get; internal set; }
        #endregion
    }
}
