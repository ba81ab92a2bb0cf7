namespace PairsTradingWindow
{
    /// <summary>
    /// 排序类型
    /// </summary>
    public enum RankType
    {
        /// <summary>股东账号</summary>
        Account = 0,

        /// <summary>证券代码</summary>
        StkId = 1,

        /// <summary>证券简称</summary>
        StkName = 2,

        /// <summary>买卖方向</summary>
        BSType = 3,

        /// <summary>应有持仓</summary>
        ShouldQty = 4,

        /// <summary>现有持仓</summary>
        CurrentQty = 5,

        /// <summary>持仓偏差</summary>
        DiffQty = 6,

        /// <summary>持仓市值</summary>
        MarketValue = 7,

        /// <summary>持仓花费</summary>
        CostValue = 8,

        /// <summary>实时成本价</summary>
        RealtimeCostPrice = 9,

        /// <summary>当前计息金额</summary>
        CreditCashInterest = 10,

        /// <summary>当前计息股数</summary>
        CreditShareInterest = 11,

        /// <summary>累积开仓费用</summary>
        TotalOpenFee = 12,

        /// <summary>累积平仓费用</summary>
        TotalCloseFee = 13,

        /// <summary>当日浮动盈亏</summary>
        FloatPnl = 14,

        /// <summary>当日已实现盈亏</summary>
        RealizedIncome = 15,

        /// <summary>成交均价</summary>
        KnockPrice = 16,
    }
}
