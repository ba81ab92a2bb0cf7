using Cubic.Quotation;

namespace Cubic.Trade.ViewInterface
{
    /// <summary>
    /// Confirms an order that is triggered when the symbol meets compareRelation against
    /// compareValue.
    /// </summary>
    public interface IPickedOrderTradeConfirmation
    {
        /// <summary>
        /// 交易业务确认框
        /// </summary>
        /// <param name="input">系统报单模型</param>
        /// <param name="symbol">触发单查询结构</param>
        /// <param name="compareRelation">比较符</param>
        /// <param name="compareValue">比较值</param>
        /// <returns>业务确认框结果</returns>
        ConfirmResult TradeConfirmation(OrderInput input, SymbolBase symbol, string compareRelation, double compareValue);
    }
}
