namespace Cubic.Trade
{
    /// <summary>
    /// How an order is refilled: Type1 is non-continuing, Type2 is continuing.
    /// </summary>
    public enum FillType
    {
        /// <summary>
        /// 非延续补单
        /// </summary>
        Type1 = 0,
        /// <summary>
        /// 延续补单
        /// </summary>
        Type2,
        /// <summary>
        /// 一次全额(买入数量按整手向上取整)
        /// </summary>
        FillOrKill,
        /// <summary>
        /// 不处理补单(由调用方自行补单, 094)
        /// </summary>
        NotHandlingFill,
        /// <summary>
        /// 未指定补单方式
        /// </summary>
        None,
        /// <summary>
        /// 撤单后重发
        /// </summary>
        Recall
    }
}
