namespace Cubic.Trade.BaseBusiness.FastOrder
{
    /// <summary>
    /// 触价下单的下单模式
    /// </summary>
    public enum TouchedPriceOrderMode
    {
        /// <summary>
        /// 市价指令
        /// </summary>
        MarketPriceOrder,

        /// <summary>
        /// 限价指令
        /// </summary>
        LimitPriceOrder
    }
}
