/*
 * Confirms a basket order in two steps. First a risk alert covers the buy items, then a modal
 * ConfirmBasketOrder dialog is filled from the input. The result is true only when the alert
 * passes and the dialog reports success.
 */
using System;
using System.Linq;
using Cubic.Trade;
using Cubic.Trade.ViewInterface;
using Cubic.Wizard;

namespace Cubic.Business
{
    /// <summary>
    /// 篮子下单窗口接口
    /// </summary>
    internal class UCBasketOrderIF : IBasketTradeConfirmation
    {
        #region IBasketTradeConfirmation 成员

        /// <summary>
        /// The pars array is positional: index 0 is the owner window, index 1 the multi-basket
        /// flag, and index 2 the sell-tip flag. Missing entries fall back to no owner, false and
        /// true. A non-window at index 0 becomes null, while a null or non-bool value at index 1 or
        /// 2 throws on the cast.
        /// </summary>
        public bool TradeConfirmation(BasketTradeConfirmationInfo input, params object[] pars)
        {
            if (input == null) throw new ArgumentNullException("input");

            WindowBase owner = null;
            if (pars != null && pars.Length >= 1)
            {
                owner = pars[0] as WindowBase;
            }

            bool isMultiBasket = false;
            if (pars != null && pars.Length >= 2)
            {
                isMultiBasket = (bool)pars[1];
            }

            bool isShowSellTip = true;
            if (pars != null && pars.Length >= 3)
            {
                isShowSellTip = (bool)pars[2];
            }

            // Only buy items ('B') reach the risk alert, each as exchange ID followed by stock ID.
            // If the alert returns false, the dialog is never shown.
            if (!StockRiskMsgAlarmHelper.Show((from x in input.OrderItems
                                               where x.BSType == 'B'
                                               select x.ExchID + x.StkID), owner)) return false;

            ConfirmBasketOrder ucConfirmBasketOrder = new ConfirmBasketOrder(isMultiBasket, isShowSellTip);
            ucConfirmBasketOrder.OrderItems = input.OrderItems;
            ucConfirmBasketOrder.TotalQty = input.TotalQty;
            ucConfirmBasketOrder.SelectedQty = input.SelectedQty;
            ucConfirmBasketOrder.UnSelectedQty = input.UnSelectedQty;
            ucConfirmBasketOrder.IsSplited = input.IsSplited;
            ucConfirmBasketOrder.SplitItemCount = input.SplitItemCount;

            ucConfirmBasketOrder.ShowDialog(owner, null);
            return ucConfirmBasketOrder.IsSuccess;
        }

        #endregion
    }
}
