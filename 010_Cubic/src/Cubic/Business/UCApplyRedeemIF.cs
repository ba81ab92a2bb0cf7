/*
 * Confirms a single ETF apply/redeem order. When the user's TradeWindow settings ask for
 * confirmation of general trading orders, a modal ConfirmStockOrder dialog owned by the given
 * window decides. Otherwise the order is sent without asking.
 */
using Cubic.Config;
using Cubic.Config.User;
using Cubic.Trade;
using Cubic.Trade.ViewInterface;
using Cubic.Wizard;

namespace Cubic.Business
{
    /// <summary>
    /// Etf申赎交易确认接口
    /// </summary>
    internal class UCApplyRedeemIF : ITradeConfirmation
    {
        private TradeWindow config;
        private WindowBase Content;
        internal UCApplyRedeemIF(WindowBase wb)
        {
            Content = wb;
            // The TradeWindow node is read once, when this object is constructed.
            ConfigTool.GetNodeInUserConfig(out config);
        }

        #region ITradeConfirmation 成员

        public ConfirmResult TradeConfirmation(OrderInput input)
        {
            // A missing config node counts as "no confirmation wanted", so the order is reported
            // as SentOrder.
            if (config != null && config.IsGeneralTradingDelegationConfirm)
            {
                ConfirmStockOrder UCConfirmStockOrder = new ConfirmStockOrder();
                UCConfirmStockOrder.Input = input;
                UCConfirmStockOrder.ShowDialog(Content,
                    null);
                return UCConfirmStockOrder.IsSuccess ? ConfirmResult.SentOrder : ConfirmResult.Cancel;
            }
            return ConfirmResult.SentOrder;
        }

        #endregion
    }
}
