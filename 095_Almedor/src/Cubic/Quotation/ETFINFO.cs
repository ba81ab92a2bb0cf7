using System;

using BLToolkit.DataAccess;
using BLToolkit.Validation;

using Protocol;

using static Cubic.GlobalInfo.RequestCenter;

namespace Cubic.Quotation
{
    /// <summary>
    /// ETF基本信息表
    /// </summary>
    [TableName(Name = "ETFInfo")]
    internal class ETFINFO : QuadeRia.Common.Database.ModelBase<ETFINFO>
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
        /// 备考ETF的证券代码
        /// </summary>
        public string TargetCode { get; set; }

        /// <summary>
        /// 本市场交易所现金替代标志
        /// </summary>
        public string LocalExchCashId { get; set; }

        /// <summary>
        /// 每个最小申赎单位ETF份数
        /// </summary>
        public int CreationRedemptionUnit { get; set; }

        /// <summary>
        /// 每个最小申赎单位预估现金差额
        /// </summary>
        public double EstimateSettlementCashAmt { get; set; }

        /// <summary>
        /// 最小申赎面额数
        /// </summary>
        public double SettlementCashAmt { get; set; }

        /// <summary>
        /// 每个最小申赎单位必须用现金替代的最大比例
        /// </summary>
        public double MaxCashRatio { get; set; }

        /// <summary>
        /// 申购确认标志
        /// </summary>
        public int CreationFlag { get; set; }

        /// <summary>
        /// 赎回确认标志
        /// </summary>
        public int RedemFlag { get; set; }

        /// <summary>
        /// 上一交易日
        /// </summary>
        public DateTime? PrevTradeDate { get; set; }

        /// <summary>
        /// 每个最小申赎单位对应的基金份额净值
        /// </summary>
        public double NAVperCU { get; set; }

        /// <summary>
        /// 基金份额净值
        /// </summary>
        public double NAV { get; set; }

        /// <summary>
        /// 基金资产总值
        /// </summary>
        public double TotalAmt { get; set; }

        /// <summary>
        /// 跨市场交易所现金替代标志
        /// </summary>
        public string OtherExchCashId { get; set; }

        /// <summary>
        /// ETF类型
        /// </summary>
        public string ETFType { get; set; }

        /// <summary>
        /// 本市场成份股今日是否允许实物申赎
        /// </summary>
        public long LocalExchStkCount { get; set; }

        /// <summary>
        /// 跨市场成份股实物申赎标志
        /// </summary>
        public long OtherExchStkCount { get; set; }

        /// <summary>
        /// 成份股票数量
        /// </summary>
        public long ComponentStockQty { get; set; }

        /// <summary>
        /// 其他替代金额
        /// </summary>
        public double ExternalTotalAmount { get; set; }

        /// <summary>
        /// 证券基础信息(静态信息)版本号
        /// </summary>
        public long StockBasicInfoStaticVer { get; set; }
        #endregion
    }
}
