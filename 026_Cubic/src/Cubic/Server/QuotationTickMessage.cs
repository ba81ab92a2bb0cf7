using System;

namespace Cubic.Server
{
    /// <summary>
    /// Code 1003 is a trade-by-trade update, sent for quote type 1 requests.
    /// </summary>
    public class QuotationTickMessage : MessageBase
    {
        /// <summary>
        /// 消息号 1003:逐笔成交
        /// </summary>
        public const UInt32 MSGCODE = 1003;

        /// <summary>
        /// 交易所代码
        /// </summary>
        /// <remarks>
        /// 0:默认 1: 上海 2：深圳 3：中金的SSE现货市场 4：中金的CF期货市场（/*业务还未确定*/)
        /// </remarks>
        public Char ExchId { get; set; }
        /// <summary>
        /// 证券代码
        /// </summary>
        public string StkId { get; set; }
        /// <summary>
        /// 成交时间
        /// </summary>
        public Int32 KnockTime { get; set; }
        /// <summary>
        /// 成交价格
        /// </summary>
        public Double KnockPrice { get; set; }
        /// <summary>
        /// 成交金额
        /// </summary>
        public Double KnockAmt { get; set; }
        /// <summary>
        /// 成交数量
        /// </summary>
        public Int64 KnockQty { get; set; }
        /// <summary>
        /// 成交价升跌
        /// </summary>
        public Double Diff { get; set; }
        /// <summary>
        /// 涨跌幅
        /// </summary>
        public Double DiffRate { get; set; }

        /// <summary>
        /// ETF基金参考净值
        /// </summary>
        public Double IOPV { get; set; }

        /// <summary>
        /// 成交笔数
        /// </summary>
        public Int64 TradesCount { get; set; }
        /// <summary>
        /// 成交总数量
        /// </summary>
        public Int64 TotalKnockQty { get; set; }
        /// <summary>
        /// 成交总金额
        /// </summary>
        public Double TotalKnockAmt { get; set; }
        /// <summary>
        /// 成交均价
        /// </summary>
        public Double KnockAvgPrice { get; set; }

        /// <summary>
        /// 内部成交总量
        /// </summary>
        public Int64 InnerVolume { get; set; }

        /// <summary>
        /// 外部成交总量
        /// </summary>
        public Int64 OuterVolume { get; set; }

        /// <summary>
        /// 中性成交总量
        /// </summary>
        public Int64 NotDefineVolume { get; set; }

        /// <summary>
        /// 当日结算价(如果已经结算)
        /// </summary>
        public Double HighPrice { get; set; }

        /// <summary>
        /// 昨日结算价(如果已经结算)
        /// </summary>
        public Double LowPrice { get; set; }

        /// <summary>
        /// 持仓量增减
        /// </summary>
        public Int64 PositDiff { get; set; }

        /// <summary>
        /// 成交标志
        /// </summary>
        public string TradeProperties { get; set; }

        /// <summary>
        /// The MsgCode is fixed at 1003.
        /// </summary>
        public QuotationTickMessage()
            :base(MSGCODE)
        {
        }
    }
}
