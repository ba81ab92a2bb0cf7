namespace Cubic.Trade.ViewInterface
{
    /// <summary>
    /// 交易业务确认框结果
    /// </summary>
    public enum ConfirmResult
    {
        /// <summary>
        /// 发单且不从表格中删除
        /// </summary>
        SentNotDelete,
        /// <summary>
        /// 发单且从表格中删除
        /// </summary>
        SentAndDelete,
        /// <summary>
        /// 不发单且从表格删除
        /// </summary>
        NotSentAndDelete,
        /// <summary>
        /// 不发单且不从表格删除
        /// </summary>
        NotSentNotDelete,
        /// <summary>
        /// 只发单 不进行任何删除操作
        /// </summary>
        SentOrder,
        /// <summary>
        /// 退出发单程序
        /// </summary>
        Cancel
    }
}
