using System;

namespace Cubic.Server
{
    /// <summary>
    /// Code 1001 carries static and daily reference data for one security and is one of the
    /// responses to a snapshot query.
    /// </summary>
    public class QuotationBasicMessage : MessageBase
    {
        /// <summary>
        /// 消息号 1001:基本信息
        /// </summary>
        public const UInt32 MSGCODE = 1001;

        /// <summary>
        /// 交易所代码
        /// </summary>
        /// <remarks>
        /// 0:默认	1: 上海	2：深圳 3：中金的SSE现货市场	 4：中金的CF期货市场（/*业务还未确定*/)
        /// </remarks>
        public Char ExchId { get; set; }
        /// <summary>
        /// 证券代码
        /// </summary>
        public string StkId { get; set; }
        /// <summary>
        /// 证券名称
        /// </summary>
        /// <remarks>
        /// 中文表示
        /// </remarks>
        public string StkName { get; set; }
        /// <summary>
        /// 证券类型
        /// </summary>
        /// <remarks>
        /// BInEq : 葡债/评级债(银行间)	EE : ETF申赎替代现金		EInUcl : 权证(全额)	EToBEInCl : 权证
        /// EInZC : 期权仓位调整证券	ExT : ETF	Fd : 基金(开放式)	Is : 国债(场内)
        /// </remarks>
        public string Type { get; set; }

        /// <summary>
        /// 交易类型
        /// </summary>
        /// <remarks>
        /// OA : 其他	XX : 竞价成交	XXE : 全额竞价成交	
        /// </remarks>
        public string TradeType { get; set; }

        /// <summary>
        /// 有效申报价上限
        /// </summary>
        public Double MaxOrderPrice { get; set; }
        /// <summary>
        /// 有效申报价下限
        /// </summary>
        public Double MinOrderPrice { get; set; }
        /// <summary>
        /// 开盘价
        /// </summary>
        public Double OpenPrice { get; set; }
        /// <summary>
        /// 昨收价
        /// </summary>
        public Double ClosePrice { get; set; }
        /// <summary>
        /// 有效申报价格最小变动单位
        /// </summary>
        public Double OrderPriceUnit { get; set; }
        /// <summary>
        /// 小数点几位截位
        /// </summary>
        public Double Decimal { get; set; }
        /// <summary>
        /// 昨持仓量
        /// </summary>
        public Int64 OpenPosition { get; set; }
        /// <summary>
        /// 交易单位
        /// </summary>
        /// <remarks>
        /// 例如100股/手 一千元面值 其他 等
        /// </remarks>
        public Int32 TradeUnit { get; set; }
        /// <summary>
        /// 交易状态
        /// </summary>
        /// <remarks>
        /// 交易所状态： 0：	开市前 1：	开市集合竞价 2：	连续竞价 3：	休市前 4：	收盘集合竞价 5：	闭市 6：	波动性中断 7：	临时停牌 8：	熔断 9：	产品停牌 10：	产品停牌 （适用于部分移动端应用开发）
        /// </remarks>
        public Int32 TradeStatus { get; set; }

        /// <summary>
        /// 合约交易状态
        /// </summary>
        /// <remarks>
        /// 'S'未上市；'L'上市；'P'停牌中；'Q'除权除息中；'R'退市中；'T'终止上市；
        /// </remarks>
        public Char StkOrderStatus { get; set; }

        /// <summary>
        /// 证券停牌标识
        /// </summary>
        /// <remarks>
        /// 'T'：停牌、‘F’：复牌、‘ ’：无停牌动作
        /// </remarks>
        public Char SuspendedFlag { get; set; }

        /// <summary>
        /// ETF买入最低申请数量
        /// </summary>
        public Int64 LowBuyQtyLimit { get; set; }

        /// <summary>
        /// ETF赎回最低申请数量
        /// </summary>
        public Int64 LowSellQtyLimit { get; set; }

        /// <summary>
        /// ETF买入总量申报上限
        /// </summary>
        /// <remarks>
        /// 大于零，当前数值代表申报上限;小于零，实际申报上限通过行情快照获取
        /// </remarks>
        public Int64 HighBuyQtyLimit { get; set; }
        /// <summary>
        /// ETF赎回总量申报上限
        /// </summary>
        public Int64 HighSellQtyLimit { get; set; }
        /// <summary>
        /// 限价买卖单笔申报上限数量。
        /// </summary>
        public Int32 MaxLimitOrderQty { get; set; }
        /// <summary>
        /// 限价买卖单笔申报下限数量。
        /// </summary>
        public Int32 MinLimitOrderQty { get; set; }
        /// <summary>
        /// 市价买卖单笔申报上限数量。
        /// </summary>
        /// <remarks>
        /// 大于零，当前数值代表申报上限;小于零，实际申报上限通过行情快照获取
        /// </remarks>
        public Int32 MaxMarketOrderQty { get; set; }
        /// <summary>
        /// 市价买卖单笔申报下限数量。
        /// </summary>
        public Int32 MinMarketOrderQty { get; set; }
        /// <summary>
        /// 总流通股数
        /// </summary>
        /// <remarks>
        /// 单位：股
        /// </remarks>
        public Int64 TotalCirculatingShare { get; set; }
        /// <summary>
        /// 货币市场基金参考收益率
        /// </summary>
        public Double AccuredInterest { get; set; }
        /// <summary>
        /// 昨日成交总量
        /// </summary>
        public Int64 PreExchTotalKnockQty { get; set; }
        /// <summary>
        /// 昨日成交总金额
        /// </summary>
        public Double PreExchTotalKnockAmt { get; set; }
        /// <summary>
        /// 上一交易日持仓量（只针对上海Level2）
        /// </summary>
        public Int64 PreOpenPosition { get; set; }
        /// <summary>
        /// 债券发行总量
        /// </summary>
        public Int64 TotalIssueQty { get; set; }
        /// <summary>
        /// 可转债可转换数量
        /// </summary>
        public Int32 ConvertQty { get; set; }
        /// <summary>
        /// 合约乘数（只针对深圳Level2）
        /// </summary>
        public Int32 ContractTimes { get; set; }
        /// <summary>
        /// 昨日结算价
        /// </summary>
        public Double PreSettlementPrice { get; set; }
        /// <summary>
        /// 今日结算价
        /// </summary>
        public Double SettlementPrice { get; set; }
        /// <summary>
        /// 合约顺序号
        /// </summary>
        public Int32 ContractSerialNo { get; set; }
        /// <summary>
        /// A 股帐户数量
        /// </summary>
        public Int64 AccountDate { get; set; }
        /// <summary>
        /// 所属期权品种
        /// </summary>
        public string ProducID { get; set; }
        /// <summary>
        /// 跟踪的指数代码
        /// </summary>
        public string TrackIndexID { get; set; }
        /// <summary>
        /// 结算日(T+N 的 N 值)
        /// </summary>
        public Int32 StkDeliveryDays { get; set; }
        /// <summary>
        /// 申赎日
        /// </summary>
        public Int32 RepurchaseDay { get; set; }

        /// <summary>
        /// The MsgCode is fixed at 1001 here. Json.NET uses this parameterless constructor when
        /// deserializing.
        /// </summary>
        public QuotationBasicMessage()
            : base(MSGCODE)
        {
        }
    }
}
