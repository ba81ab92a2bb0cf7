/*
 * Shows basket trade details in a confirmation view, with extra untyped arguments, and returns a
 * boolean decision.
 */
using Cubic.Quotation;
using Cubic.Account;

namespace Cubic.Trade.ViewInterface
{
    public interface IBasketTradeConfirmation
    {
        /// <summary>
        /// 显示交易业务确认框
        /// </summary>
        /// <param name="input">业务内容</param>
        /// <returns>业务是否必须发送</returns>
        bool TradeConfirmation(BasketTradeConfirmationInfo input, params object[] pars);
    }
}
