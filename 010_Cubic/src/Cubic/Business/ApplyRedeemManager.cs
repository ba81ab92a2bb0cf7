/*
 * Builds ETF apply/redeem items wired to confirmation dialogs. The static constructor installs a
 * basket confirmation on ARItem, and each manager creates one UCApplyRedeemIF bound to its window.
 * Every ARItem that manager creates shares that object as its ITradeConfirmation.
 */
using Cubic.Quotation;
using Cubic.Trade;
using Cubic.Trade.BaseBusiness.ApplyRedeem;
using Cubic.Trade.ViewInterface;
using Cubic.Wizard;

namespace Cubic.Business
{
    /// <summary>
    /// ETF篮子申请赎回管理器
    /// </summary>
    public class ApplyRedeemManager
    {
        static ApplyRedeemManager()
        {
            // The static hook is filled only when empty, so a confirmation already installed
            // elsewhere is kept.
            if (ARItem.IBasketTradeConfirmation == null)
            {
                ARItem.IBasketTradeConfirmation = new UCBasketOrderIF();
            }
        }

        private UCApplyRedeemIF UCApplyRedeemIF;
        public ApplyRedeemManager(WindowBase content)
        {
            UCApplyRedeemIF = new UCApplyRedeemIF(content);
        }

        public ARItem CreateARItem(CNAcctID acct, ETFSymbol etfsymbol)
        {
            return new ARItem(acct, etfsymbol)
            {
                ITradeConfirmation = UCApplyRedeemIF
            };
        }
    }
}
