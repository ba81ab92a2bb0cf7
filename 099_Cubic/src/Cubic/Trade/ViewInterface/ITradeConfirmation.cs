namespace Cubic.Trade.ViewInterface
{
    /// <summary>
    /// The basic confirmation. Its result decides whether the order is sent and whether it is
    /// removed.
    /// </summary>
    public interface ITradeConfirmation
    {
        /// <summary>
        /// 显示交易业务确认框
        /// </summary>
        /// <param name="input">业务内容</param>
        /// <returns>业务确认框结果</returns>
        ConfirmResult TradeConfirmation(OrderInput input);
    }
}
