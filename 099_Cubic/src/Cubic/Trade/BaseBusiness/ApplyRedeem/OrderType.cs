namespace Cubic.Trade.BaseBusiness.ApplyRedeem
{
    /// <summary>
    /// 下单类型 数据库存的是相应的从0开始有顺序的数字
    /// </summary>
    internal enum OrderType
    {
        /// <summary>
        /// 申购
        /// </summary>
        Apply,
        /// <summary>
        /// 赎回
        /// </summary>
        Redeem,
        /// <summary>
        /// 补足
        /// </summary>
        Fill,
        /// <summary>
        /// 调整
        /// </summary>
        Sell
    }
}
