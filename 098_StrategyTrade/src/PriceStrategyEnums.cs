/*
 * Lists how an order price is chosen and which base price applies; None is each enum's default
 * value.
 */
namespace StrategyTrade
{
    public enum PriceStrategyType
    {
        None,               // 无价格策略
        FixPrice,           // 固定价格
        TriggerPriceAndTicks,    // 触发价加跳动点
        MarketPrice,        // 市价
        BidAskPrice         // 挂买卖价
    }
    

    public enum BasePriceType
    {
        None,               // 无基准价格
        NewPrice            // 最新价格
    }
    
    
    
}
