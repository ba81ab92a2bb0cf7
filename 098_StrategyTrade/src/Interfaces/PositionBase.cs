namespace StrategyTrade.Interfaces
{
    /// <summary>
    /// 持仓账户基类
    /// </summary>
    public abstract class PositionBase
    {
        /// <summary>
        /// 当前持仓
        /// </summary>
        public abstract long RealTimePositionQty { get; }

        /// <summary>
        /// 可用数量
        /// </summary>
        public abstract long UsableQty { get; }
    }
}
