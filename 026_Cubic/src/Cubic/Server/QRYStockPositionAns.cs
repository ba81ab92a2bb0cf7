using System;
using System.Collections.Generic;

namespace Cubic.Server
{
    /// <summary>
    /// Code 2014, the reply to QRYStockPositionReq. It holds one StockPositionItem per security.
    /// </summary>
    public class QRYStockPositionAns : MessageBase
    {
        /// <summary>
        /// 消息号 2014:账户股票持仓查询响应。
        /// </summary>
        public const UInt32 MSGCODE = 2014;

        /// <summary>
        /// Holds one item per exchange and security held.
        /// </summary>
        public List<StockPositionItem> StockPositionItems { get; set; }

        /// <summary>
        /// The MsgCode is fixed at 2014.
        /// </summary>
        public QRYStockPositionAns()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// 持仓项详情
        /// </summary>
        public class StockPositionItem
        {
            /// <summary>
            /// 交易所代码
            /// </summary>
            /// <remarks>
            /// 1: 上海 2：深圳 3：中金的SSE现货市场 4：中金的CF期货市场
            /// </remarks>
            public Char ExchId { get; set; }
            /// <summary>
            /// 证券代码
            /// </summary>
            public string StkId { get; set; }
            /// <summary>
            /// 可用数量
            /// </summary>
            public Int64 UsableQty { get; set; }
            /// <summary>
            /// 今新开仓数量
            /// </summary>
            public Int64 TdOpenQty { get; set; }
            /// <summary>
            /// 今平仓挂单冻结数量
            /// </summary>
            public Int64 TdCloseFrozenQty { get; set; }
            /// <summary>
            /// 实时总持仓数量
            /// </summary>
            public Int64 RealTimePositionQty { get; set; }
            /// <summary>
            /// 实时成本价
            /// </summary>
            public Double RealtimeCostPrice { get; set; }
            /// <summary>
            /// 市价或10档最新价格(重新修改)
            /// </summary>
            public Double NewPrice { get; set; }
            /// <summary>
            /// 市值
            /// </summary>
            public Double MarketValue { get; set; }
            /// <summary>
            /// 浮动盈亏
            /// </summary>
            public Double FloatPnl { get; set; }
            /// <summary>
            /// 平仓盈亏
            /// </summary>
            public Double RealizedIncome { get; set; }
            /// <summary>
            /// 当日总开仓价格
            /// </summary>
            public Double TdTotalOpenAmt { get; set; }
            /// <summary>
            /// 当日总开仓数量
            /// </summary>
            public Double TdTotalOpenQty { get; set; }
            /// <summary>
            /// 当日总开仓手续费
            /// </summary>
            public Double TdTotalOpenFee { get; set; }
            /// <summary>
            /// 当日总平仓价格
            /// </summary>
            public Double TdTotalCloseAmt { get; set; }
            /// <summary>
            /// 当日总平仓数量
            /// </summary>
            public Double TdTotalCloseQty { get; set; }
            /// <summary>
            /// 当日总平仓手续费
            /// </summary>
            public Double TdTotalCloseFee { get; set; }
            /// <summary>
            /// 昨日总成交金额
            /// </summary>
            public Double PreviousCostAmt { get; set; }
            /// <summary>
            /// 昨日总成交数量
            /// </summary>
            public Int64 PreviousQty { get; set; }

        }
    }
}
