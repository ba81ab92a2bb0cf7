using System;
using Cubic.Trade.BaseBusiness.FastOrder;
using Cubic.Quotation;

namespace Cubic.Trade.ViewInterface
{
    /// <summary>
    /// Adds a confirmation for price-triggered orders. The order is sent once the symbol's price
    /// meets compareRelation against compareValue, as a market or limit order depending on mode.
    /// </summary>
    public interface IFastOrderTradeConfirmation:ITradeConfirmation
    {
        /// <summary>
        /// 显示触价下单业务确认框
        /// </summary>
        /// <param name="input">下单输入内容</param>
        /// <param name="symbol">标的</param>
        /// <param name="compareRelation">比价关系</param>
        /// <param name="compareValue">比价值</param>
        /// <param name="mode">指令模式</param>
        /// <returns>业务确认框结果</returns>
        ConfirmResult TouchOrderTradeConfirmation(OrderInput input, SymbolBase symbol, string compareRelation, Double compareValue, TouchedPriceOrderMode mode,int touchedorderticks);
    }
}
