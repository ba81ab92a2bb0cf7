namespace StrategyTrade
{
    /// <summary>
    /// None is zero, the default when no quantity rule is chosen.
    /// </summary>
    public enum QuantityStrategyType
    {
        None,               // 无数量策略
        FixQuantity,        // 固定数量
        KnockQuantity,      // 跟踪成交量
        HoldQuantity,       // 跟踪持有量
        SplitQuantity       // 分割数量
    }
    
    
    
}
