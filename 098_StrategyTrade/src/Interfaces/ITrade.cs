namespace StrategyTrade.Interfaces
{
    /// <summary>
    /// 委托价格类型
    /// </summary>
    public enum OrderPriceType
    {
        /// <summary>
        /// Member order fixes the numeric values, so LimitOrder is zero.
        /// </summary>
        LimitOrder, ///限价                       
        MarketOrder, ///对手方最优价格委托  
    }
    
    /// <summary>
    /// 委托状态
    /// </summary>
    public enum OrderState
    {
        /// <summary>
        /// Error is zero, so a default OrderState reads as failed.
        /// </summary>
        Error, /// 失败                     
        Ordered, /// 已委托                   
        /// <summary>
        /// AllKnocked means the order is fully filled.
        /// </summary>
        AllKnocked, /// 全部成交     
        Withdrawed, /// 已撤销                 
        Refilled /// 已补单                 
    }
}
