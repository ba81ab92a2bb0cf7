namespace Cubic.QuotationComponents
{
    /// <summary>
    /// 市场排行榜排序类型
    /// </summary>
    public enum RankType
    {
        /// <summary>
        /// 品种代码
        /// </summary>
        StkID,
        /// <summary>
        /// 品种简称
        /// </summary>
        StkName,
        /// <summary>
        /// 涨跌
        /// </summary>
        DiffPrice,
        /// <summary>
        /// 涨跌幅
        /// </summary>
        DiffRate,
        /// <summary>
        /// 现价
        /// </summary>
        NewPrice,
        /// <summary>
        /// 买价
        /// </summary>
        BuyPrice1,
        /// <summary>
        /// 沽价
        /// </summary>
        SellPrice1,
        /// <summary>
        /// 现手
        /// </summary>
        KnockQty,
        /// <summary>
        /// 昨收
        /// </summary>
        ClosePrice,
        /// <summary>
        /// 今开
        /// </summary>
        OpenPrice,
        /// <summary>
        /// 最高
        /// </summary>
        HighPrice,
        /// <summary>
        /// 最低
        /// </summary>
        LowPrice,
        /// <summary>
        /// 总手
        /// </summary>
        TotalKnockQty,
        /// <summary>
        /// 当前成交金额
        /// </summary>
        TotalKnockAmt,
        /// <summary>
        /// 昨日成交量
        /// </summary>
        PrevTotalMktKnockQty,
        /// <summary>
        /// 昨日成交金额
        /// </summary>
        PrevTotalMktKnockAmt,
        /// <summary>
        /// 涨停价格
        /// </summary>
        MaxOrderPrice,
        /// <summary>
        /// 跌停价格
        /// </summary>
        MinOrderPrice,
        /// <summary>
        /// 换手率
        /// </summary>
        VolumeRate,
        /// <summary>
        /// 外盘，即买盘
        /// </summary>
        OuterVolume,
        /// <summary>
        /// 内盘，即卖盘
        /// </summary>
        InnerVolume,
        /// <summary>
        /// 总买量
        /// </summary>
        TotalBuyQty,
        /// <summary>
        /// 总沽量
        /// </summary>
        TotalSellQty,
        /// <summary>
        /// 交易所+代码，排序时特别使用
        /// </summary>
        ExchIDStkID,
        /// <summary>
        /// 不排序（本地查询）
        /// </summary>
        None = -1,
    }
}
