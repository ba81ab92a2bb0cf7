/*
 * Lets trade code hand basket-add details to a view for confirmation and read back a yes-or-no
 * answer.
 */
using Cubic.Quotation;
using Cubic.Account;

namespace Cubic.Trade.ViewInterface
{
    public interface IBasketAddConfirmation
    {
        /// <summary>
        /// 交易业务确认框
        /// </summary>
        /// <param name="info">业务被确认信息</param>
        /// <returns>必填项目是否为空(true:不为空,false:为空)</returns>
        bool BasketAddConfirmation(BasketAddConfirmationInfo info);
    }
}
