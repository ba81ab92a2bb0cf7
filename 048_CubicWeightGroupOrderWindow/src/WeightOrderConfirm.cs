/*
 * Shows a modal OrderConfirm dialog, owned by the given window, for each order input. It reports
 * SentOrder when the dialog ends with success and Cancel in every other case.
 */
using Cubic.Trade.ViewInterface;
using Cubic.Wizard;
using Cubic.Trade;

namespace Cubic.WeightGroupOrderWindow
{
    /// <summary>
    /// 委托确认窗口
    /// </summary>
    public class WeightOrderConfirm : ITradeConfirmation
    {
        WindowBase Content;
        bool FillOrder;
        public WeightOrderConfirm(WindowBase wb, bool bFillOrder = false)
        {
            Content = wb;
            FillOrder = bFillOrder;
        }
        public ConfirmResult TradeConfirmation(OrderInput input)
        {
            // The FillOrder flag from the constructor is handed to the dialog.
            OrderConfirm o = new OrderConfirm(FillOrder);
            o.Input = input;
            o.ShowDialog(Content);
            if (o.IsSuccess)
            {
                return ConfirmResult.SentOrder;
            }
            else
            {
                return ConfirmResult.Cancel;
            }
        }
    }
}
