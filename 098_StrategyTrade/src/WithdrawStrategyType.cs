namespace StrategyTrade
{
    /// <summary>
    /// Manual is zero, so an unset withdraw strategy means manual withdrawal.
    /// </summary>
    public enum WithdrawStrategyType
    {
        Manual,         // 手工撤单
        Timer,          // 自动定时撤单
        Script,         // 脚本撤单
        Testing         // 测试策略，以委托数量倍数为依据撤单
    }

}
