/*
 * Decides whether a group order is sent at once or only after a confirmation dialog. The
 * constructor keeps the parent window and emergency-close flag and reads the trade-window user
 * config once. TradeConfirmation shows a ConfirmGroupOrder dialog when that config is missing,
 * IsShortCutOrder is set, or the config requests confirmation, and maps the dialog outcome to
 * SentOrder or Cancel. IsShortCutOrder must be set before TradeConfirmation is called to take
 * effect.
 */
using System.Windows;
using Cubic.Config;
using Cubic.Config.User;
using Cubic.StockGroupOrderWindow;
using Cubic.Trade;
using Cubic.Trade.ViewInterface;
using Cubic.Wizard;

namespace Cubic.CommonComponents.GroupOrder
{
    /// <summary>
    /// 交易确认通知
    /// </summary>
    public class GroupOrderTradeConfirmation : ITradeConfirmation
    {
        /// <summary>
        /// 用户配置交易通知窗口(配置文件内容)
        /// </summary>
        private TradeWindow config;
        /// <summary>
        /// 是否为紧急平仓
        /// </summary>
        private bool FillOrder ;
        /// <summary>
        /// 确认框的父窗口
        /// </summary>
        private WindowBase Content;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="wb"></param>
        /// <param name="bFillOrder"></param>
        public GroupOrderTradeConfirmation(WindowBase wb, bool bFillOrder = false)
        {
            Content = wb;
            FillOrder = bFillOrder;
            // config is read only here, so later config edits are not seen by this instance; a
            // null result forces every order through the dialog.
            ConfigTool.GetNodeInUserConfig<TradeWindow>(out config);

        }
        /// <summary>
        /// 交易下单确认通知
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public ConfirmResult TradeConfirmation(OrderInput input)
        {
            //如果配置文件中没有读取到交易确认指令,就弹框确认,
            //如果为快捷键交易，或配置中IsGeneralTradingDelegationConfirm为true，也弹确认框
            //否则直接确认
            if (config == null || IsShortCutOrder || config.IsGeneralTradingDelegationConfirm)
            {
                // Passes the constructor's emergency-close flag through to the dialog.
                ConfirmGroupOrder dlg = new ConfirmGroupOrder(FillOrder);
                dlg.Input = input;
                dlg.ShowDialog(Content);
                // Only an IsSuccess of exactly true sends the order; any other value cancels it.
                if (dlg.IsSuccess == true)
                    return ConfirmResult.SentOrder;
                else
                    return ConfirmResult.Cancel;
            }
            // Reached only when config exists, the order is not a shortcut order, and
            // IsGeneralTradingDelegationConfirm is false.
            return ConfirmResult.SentOrder;

        }

        /// <summary>
        /// 是否为快捷键交易
        /// </summary>
        public bool IsShortCutOrder { get; set; }
    }
}
