using System;

using BLToolkit.DataAccess;
using BLToolkit.Validation;

using Protocol;

using static Cubic.GlobalInfo.RequestCenter;

namespace Cubic.Quotation
{
    /// <summary>
    /// 期权品种基本信息
    /// </summary>
    [TableName(Name = "OptionBaseInfo")]
    internal class OPTIONBASEINFO : QuadeRia.Common.Database.ModelBase<OPTIONBASEINFO>
    {
        #region 公共属性
        /// <summary>
        /// 证券代码
        /// </summary>
        [MaxLength(7), PrimaryKey(0), Required]
        public string ServerCode { get; set; }

        /// <summary>
        /// 证券名称
        /// </summary>
        public string StkName { get; set; }

        /// <summary>
        /// 用于检索的简称列表，用空格(" ")来分隔
        /// </summary>
        public string AbbrNames { get; set; }

        /// <summary>
        /// 市场代码
        /// </summary>
        [Required, PrimaryKey(1)]
        public string MarketCode { get; set; }

        /// <summary>
        /// 交易所编号
        /// </summary>
        public char ExchID { get; set; }

        /// <summary>
        /// 证券类别
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// 交易品种
        /// </summary>
        public string TradeType { get; set; }

        /// <summary>
        /// 所属行业
        /// </summary>
        public string IndustryType { get; set; }

        /// <summary>
        /// 上市开始日期（YYYYMMDD）
        /// </summary>
        public DateTime BeginDate { get; set; }

        /// <summary>
        /// 上市结束日期（YYYYMMDD）
        /// </summary>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// 报价单位
        /// </summary>
        public double OrderPriceUnit { get; set; }

        /// <summary>
        /// 小数位数
        /// </summary>
        public int Decimal { get; set; }

        /// <summary>
        /// 交易单位
        /// </summary>
        public int TradeUnit { get; set; }

        /// <summary>
        /// 交易状态
        /// </summary>
        public char TradeStatus { get; set; }

        /// <summary>
        /// 停（复）牌标志
        /// </summary>
        public char SuspendedFlag { get; set; }

        /// <summary>
        /// 单笔买入数量下限
        /// </summary>
        public int LowBuyQtyLimit { get; set; }

        /// <summary>
        /// 单笔卖出数量下限
        /// </summary>
        public int LowSellQtyLimit { get; set; }

        /// <summary>
        /// 单笔买入数量上限
        /// </summary>
        public long HighBuyQtyLimit { get; set; }

        /// <summary>
        /// 单笔卖出数量上限
        /// </summary>
        public int HighSellQtyLimit { get; set; }

        /// <summary>
        /// 限价申报最大下单数量
        /// </summary>
        public int MaxLimitOrderQty { get; set; }

        /// <summary>
        /// 限价申报最小下单数量
        /// </summary>
        public int MinLimitOrderQty { get; set; }

        /// <summary>
        /// 市价申报最大下单数量
        /// </summary>
        public int MaxMarketOrderQty { get; set; }

        /// <summary>
        /// 市价申报最小下单数量
        /// </summary>
        public int MinMarketOrderQty { get; set; }

        /// <summary>
        /// 流通股股数
        /// </summary>
        public long TotalCirculatingShare { get; set; }

        /// <summary>
        /// 利息
        /// </summary>
        public double AccuredInterest { get; set; }

        /// <summary>
        /// 昨日成交数量（单位是股）
        /// </summary>
        public long PreExchTotalKnockQty { get; set; }

        /// <summary>
        /// 昨日成交金额（机构提供的当天的成交额，昨日的总交易量）
        /// </summary>
        public double PreExchTotalKnockAmt { get; set; }

        /// <summary>
        /// 昨日结算价
        /// </summary>
        public double PreSettlementPrice { get; set; }

        /// <summary>
        /// 结算价
        /// </summary>
        public double SettlementPrice { get; set; }

        /// <summary>
        /// 总发行量
        /// </summary>
        public long TotalIssueQty { get; set; }

        /// <summary>
        /// 一个可转债可以兑换的流通股数
        /// </summary>
        public int ConvertQty { get; set; }

        /// <summary>
        /// 合约系数（表示一手合约是标的资产的数量）
        /// </summary>
        public int ContractTimes { get; set; }

        /// <summary>
        /// 认购认沽标志（认购/认沽）
        /// </summary>
        public char OptionCPFlag { get; set; }

        /// <summary>
        /// 期权的执行价
        /// </summary>
        public double ExecPrice { get; set; }

        /// <summary>
        /// 标的物证券ID
        /// </summary>
        public string BasicStkId { get; set; }

        /// <summary>
        /// 期权类别（欧式/美式）
        /// </summary>
        public char OptionType { get; set; }

        /// <summary>
        /// 交易时间
        /// </summary>
        public string MarketTime { get; set; }

        /// <summary>
        /// 行情图时间
        /// </summary>
        public string MarketQuotationChartTimes { get; set; }
        #endregion

        #region 动态信息部分

        /// <summary>
        /// 交易日
        /// </summary>
        public DateTime TradeDay { get; set; }

        /// <summary>
        /// 最大有效申报价
        /// </summary>
        public double MaxOrderPrice { get; set; }

        /// <summary>
        /// 最小有效申报价
        /// </summary>
        public double MinOrderPrice { get; set; }

        /// <summary>
        /// 当天收盘价
        /// </summary>
        public double ClosePrice { get; set; }

        /// <summary>
        /// 当日开盘价
        /// </summary>
        public double OpenPrice { get; set; }

        /// <summary>
        /// 当日开盘时未平仓合约数量
        /// </summary>
        public long PreOpenPosition { get; set; }

        /// <summary>
        /// 帐号有效日期
        /// </summary>
        public DateTime AccountDate { get; set; }

        /// <summary>
        /// 连续合约序列号
        /// </summary>
        public int ContractSerialNo { get; set; }

        /// <summary>
        /// 品种
        /// </summary>
        public string ProductID { get; set; }

        /// <summary>
        /// 交割日与报价日的差（股票T+2和ETF争议T+0日期探讨）
        /// </summary>
        public int StkDeliveryDays { get; set; }

        /// <summary>
        /// 历史波动率
        /// </summary>
        public double HV { get; set; }
        #endregion

        #region 版本信息
        /// <summary>
        /// 静态信息版本号
        /// </summary>
        public long StaticInfoVersion { get; set; }

        /// <summary>
        /// 动态信息版本号
        /// </summary>
        public long DynamicInfoVersion { get; set; }
        #endregion
    }
}
