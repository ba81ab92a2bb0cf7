/*
 * Places frozen ('F') and exercise ('E') option orders, optionally behind a modal confirmation
 * dialog, and reports failures in a message box. The public SentOrder decides whether to confirm:
 * an explicit iswinshow wins; otherwise the TradeWindow user-config flag
 * IsGeneralTradingDelegationConfirm decides. That flag is read through IsShow and cached in a
 * static field. MyOpen shows the dialog matching the flag and sends only on confirmation, while
 * the private SentOrder submits through TradeCenter and builds the error text.
 * CommonTradeConfirmation gives the same config-driven yes/no answer as an ITradeConfirmation and
 * sends nothing itself.
 */
using Cubic.Config;
using Cubic.Config.User;
using Cubic.Connection;
using Cubic.Trade;
using Cubic.Trade.ViewInterface;
using Cubic.Wizard;
using QUABETRO;
using Protocol;
using static Protocol.TRDTradeOrderANS.TradeOrderDetails;
using System.Linq;
using System.Windows;

namespace Cubic.OptionTradeWindow
{
    /// <summary>
    /// 冻结委托
    /// </summary>
    public static class FrozenConfirmation
    {
        /// <summary>
        /// Cached user-config node shared by every call; it stays null until IsShow reads it, and
        /// it is read again only while it is still null.
        /// </summary>
        private static TradeWindow MyConfig;
   

        /// <summary>
        /// 下单下一次是否弹出窗口显示
        /// </summary>
        /// <param name="input">Order的对象</param>
        /// <param name="orderFlag">F：冻结委托,E行权委托</param>
        /// <param name="wb">当前窗口</param>
        /// <param name="iswinshow">是否显示确认窗口</param>
        /// <param name="iserrorshow">是否显示下单失败提示</param>
        /// <returns></returns>
        public static OrderResponse SentOrder(OrderInput input, char orderFlag, WindowBase wb, bool? iswinshow = null, bool? iserrorshow = null)
        {
            OrderResponse ors = null;
            if (input == null)
                return ors;
            // When iswinshow is true the dialog is forced, when it is null the user config
            // decides, and when it is false the order is sent at once. An iserrorshow left null
            // becomes true, so callers get warnings unless they pass false.
            if (iswinshow == true && iswinshow.HasValue)
            {
                return ors = MyOpen(input, orderFlag, wb, iserrorshow ?? true);
              
            
            }else if(!iswinshow.HasValue &&IsShow())
            {
                return ors = MyOpen(input, orderFlag, wb, iserrorshow ?? true);

            }
            else
            {
                return ors = SentOrder(input, iserrorshow ?? true);

              
            }
        }
       
        /// <summary>
        /// Only 'F' and 'E' open a dialog; any other flag shows nothing, sends nothing and returns
        /// null. A cancelled dialog also returns null without sending.
        /// </summary>
        private static OrderResponse MyOpen(OrderInput input, char orderFlag, WindowBase wb,bool? iserrorshow = null)
        {
            OrderResponse ors = null;
            if (orderFlag.Equals('F'))
            {
                var cw = new ConfirmFrozenOrder();
                // The dialog title is the owning window's caption with a confirm suffix.
                // ShowDialog(wb) is modal over that window, so IsSuccess is read only after the
                // user closes it.
                cw.Caption = wb.Caption + "确认";
                cw.Input = input;
                cw.ShowDialog(wb);
                if (cw.IsSuccess)
                {
                    ors = SentOrder(input, iserrorshow);
                }
            }

            if (orderFlag.Equals('E'))
            {
                var cw = new ConfirmExecuteOrder();
                cw.Caption = wb.Caption + "确认";
                cw.Input = input;
                cw.ShowDialog(wb);
                if (cw.IsSuccess)
                {
                    ors = SentOrder(input, iserrorshow);
                }
            }
            return ors;
        }
        private static OrderResponse SentOrder(OrderInput input, bool? iserrorshow = null)
        {
            OrderResponse ors = null;

            // A null input or an empty OrderList sends nothing and returns null, with no warning
            // shown.
            if ((input != null) && (input.OrderList != null) && (input.OrderList.Count() > 0))
            {
                // Waits for a reply with the short timeout; a null result counts as no reply and
                // gets its own warning below.
                ors = TradeCenter.TraCenter.Order(input, Timeout.Short);
                if (ors != null)
                {
                    if (!ors.IsOrderAllSuccess)
                    {
                        string strMessage = string.Empty;
                        // With one order, the first detail item's code and text are shown as
                        // "[code]：message". If there are no detail items, the reply-level
                        // ErrorMessage is used instead.
                        if (input.OrderList.Count == 1)
                        {
                            #region 单条错误
                            if (ors.TRDTradeOrderANS != null && ors.TRDTradeOrderANS.TradeOrderDetailsGroup != null && ors.TRDTradeOrderANS.TradeOrderDetailsGroup.Items.Count > 0)
                            {
                                strMessage = "[" + (string)ors.TRDTradeOrderANS.TradeOrderDetailsGroup.Items[0].ErrCode + "]：" + (string)ors.TRDTradeOrderANS.TradeOrderDetailsGroup.Items[0].ErrMsg;
                            }
                            else if (ors.TRDTradeOrderANS != null)
                            {
                                strMessage = "[" + (string)ors.TRDTradeOrderANS.ErrorMessage.ErrCode + "]：" + (string)ors.TRDTradeOrderANS.ErrorMessage.ErrMsg;
                            }
                            #endregion
                        }
                        else
                        {
                            #region 多条错误
                            // With several orders, the reply-level text comes first. It is
                            // followed by one line per detail item whose ErrCode isn't SUCCESS,
                            // giving InternalAcctId, StkID, OrderPrice, OrderQty, BSType and
                            // ErrMsg. For example, two orders with one rejected give the header
                            // text plus one "[code]：…" line.
                            if (ors.TRDTradeOrderANS != null)
                            {
                                strMessage += (string)ors.TRDTradeOrderANS.ErrorMessage.ErrMsg;
                            }
                            if (ors.TRDTradeOrderANS != null && ors.TRDTradeOrderANS.TradeOrderDetailsGroup != null)
                            {
                                foreach (TradeOrderDetailsItem item in ors.TRDTradeOrderANS.TradeOrderDetailsGroup.Items)
                                {
                                    if ((string)item.ErrCode != ErrorMessages.SUCCESS)
                                    {
                                        strMessage += "\n[" + (string)item.ErrCode + "]：" + item.InternalAcctId + "," + item.StkID + "," + item.OrderPrice + "," + item.OrderQty + "," + item.BSType + "," + item.ErrMsg;
                                    }
                                }
                            }
                            else if (ors.TRDTradeOrderANS != null)
                            {
                                strMessage = "[" + (string)ors.TRDTradeOrderANS.ErrorMessage.ErrCode + "]：" + (string)ors.TRDTradeOrderANS.ErrorMessage.ErrMsg;
                            }
                            #endregion
                        }
                        // Warnings appear only when iserrorshow is true; false or null suppresses
                        // them.
                        if (iserrorshow == true && iserrorshow.HasValue)
                        {
                            System.Windows.MessageBox.Show(strMessage, "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                    }
                }
                else
                {
                    if (iserrorshow == true && iserrorshow.HasValue)
                    {
                        System.Windows.MessageBox.Show("没有收到下单应答！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
            }
            return ors;
        }

        /// <summary>
        /// Reads the TradeWindow node on first use. If the node is missing, MyConfig stays null,
        /// confirmation counts as off, and the read is tried again on the next call.
        /// </summary>
        private static bool IsShow()
        {
            if (MyConfig==null)
            {
                ConfigTool.GetNodeInUserConfig<TradeWindow>(out MyConfig);
            }
            return MyConfig != null && MyConfig.IsGeneralTradingDelegationConfirm;

        }
    }
    /// <summary>
    /// ITradeConfirmation for callers that send orders themselves; it only answers whether to
    /// proceed.
    /// </summary>
    public class CommonTradeConfirmation : ITradeConfirmation
    {
        private TradeWindow config;
        private WindowBase Content;
        public CommonTradeConfirmation(WindowBase wb)
        {
            this.Content = wb;
            // The config is read once here, so a later change to the setting doesn't affect this
            // instance.
            ConfigTool.GetNodeInUserConfig<TradeWindow>(out this.config);
        }
        public ConfirmResult TradeConfirmation(OrderInput input)
        {
            // With confirmation on, the frozen-order dialog is shown modally over the owning
            // window whatever the input is, and closing it without success yields Cancel. With the
            // setting off or the node missing, the answer is always SentOrder.
            if (this.config != null && this.config.IsGeneralTradingDelegationConfirm)
            {
                var confirmFrozenOrderWindow = new ConfirmFrozenOrder();
                confirmFrozenOrderWindow.Input = input;
                confirmFrozenOrderWindow.ShowDialog(Content);
                if (confirmFrozenOrderWindow.IsSuccess)
                    return ConfirmResult.SentOrder;
                else
                    return ConfirmResult.Cancel;

            }
            else
                return ConfirmResult.SentOrder;

        }
    }
}
