namespace StrategyTrade
{
    /// <summary>
    /// IntraBar reacts to every tick. NextBar waits for the bar to close.
    /// </summary>
    public enum TriggerMode
    {
        IntraBar,       // 实时ticks模式
        NextBar         // 收K线模式
    }
    
    /// <summary>
    /// None is zero, the default for an unset field.
    /// </summary>
    public enum TriggerStrategyType
    {
        None,          // 无触发策略
        FixPrice,       // 固定价格
        FloatUpPrice,    // 跟踪涨幅
        FloatDownPrice,  // 跟踪跌幅
        KnockPrice,      // 成交价
        Timer,          // 定时器
        Script          // 脚本触发
    }
    
    
}
