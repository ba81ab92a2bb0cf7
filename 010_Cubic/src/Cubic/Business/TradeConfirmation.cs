/*
 * Sends an order either through a confirmation dialog or straight to the trade center, and reports
 * failures in message boxes. The public SentOrder chooses the path: iswinshow true forces a
 * dialog, null defers to the user's confirmation setting cached by IsShow, and false sends
 * directly. MyOpen picks the dialog from a caller-supplied window, the first order's detail flag
 * or the trade type. It passes the input to the private SentOrder only after the user confirms.
 * For normal stock orders it may instead offer a pre-order, or ask about an overnight order, based
 * on the account's third-system control times.
 */
namespace Cubic.Business
{
    using System;
    using System.Linq;
    using System.Windows;

    using QuadeRia.Common.Helpers;

    using Cubic.Config;
    using Cubic.Config.User;
    using Cubic.GlobalInfo;
    using Cubic.Trade;
    using Cubic.Trade.ViewInterface;
    using Cubic.Wizard;
    using Cubic.Account;
    using Cubic.Connection;

    using Protocol;

    public static class TradeConfirmation
    {
        /// <summary>
        /// Loaded lazily by IsShow on first use and reused afterwards. If loading leaves it null,
        /// loading is tried again on the next call.
        /// </summary>
        private static TradeWindow MyConfig;

        /// <summary>
        /// 证券下单（默认提示下单失败消息）
        /// </summary>
        /// <param name="input">下单信息对象</param>
        /// <param name="tradeType">交易类型</param>
        /// <param name="iswinshow">弹出确认窗口,默认true</param>
        /// <param name="iserrorshow">下单失败提示,默认true</param>
        /// <param name="isProcessPreOrder">是否处理预埋单,true:处理，false:不处理</param>
        /// <returns>下单应答</returns>
        public static OrderResponse SentOrder(OrderInput input, TradeType tradeType, WindowBase wb, bool? iswinshow = null, bool? iserrorshow = null, ConfirmOrderWindow cow = null, bool isProcessPreOrder = false)
        {
            OrderResponse result = null;
            // A null input returns null without showing a dialog or sending anything.
            if (input != null)
            {
                //弹出确认窗口true
                if (iswinshow == true)
                {
                    // In all three branches a null iserrorshow becomes true, so failures are shown
                    // unless the caller passes false.
                    result = MyOpen(input, tradeType, wb, iserrorshow ?? true, cow, isProcessPreOrder);
                }
                //默认地 弹出确认窗口
                else if (iswinshow == null && IsShow())
                {
                    result = MyOpen(input, tradeType, wb, iserrorshow ?? true, cow, isProcessPreOrder);
                }
                else
                {
                    // Reached when iswinshow is false, or when it is null and confirmation is off
                    // in the user config.
                    result = SentOrder(input, iserrorshow ?? true);
                }
            }
            return result;
        }

        /// <summary>
        /// Exactly one dialog is chosen, in this order of priority: a caller-supplied cow, then the
        /// fund split/merge flags on the first order, then the trade type. A trade type not listed
        /// here returns null with nothing shown or sent. Without cow, OrderList must be non-empty
        /// and wb non-null, because both are read.
        /// </summary>
        private static OrderResponse MyOpen(OrderInput input, TradeType tradetype, WindowBase wb, bool? iserrorshow = null, ConfirmOrderWindow cow = null, bool isProcessPreOrder = false)
        {
            OrderResponse result = null;
            if (cow != null)
            {
                // The caller's window only gets its Input set; its caption and other fields stay
                // as the caller configured them.
                cow.Input = input;
                cow.ShowDialog(wb);
                if (cow.IsSuccess)
                {
                    result = SentOrder(input, iserrorshow);
                }
            }
            else if (input.OrderList[0].OrderTypeDetailFlag == "06" || input.OrderList[0].OrderTypeDetailFlag == "07")
            {
                ConfirmFundSplitMergeOrder stockorder = new ConfirmFundSplitMergeOrder();
                stockorder.Caption = wb.Caption + "确认";
                stockorder.Input = input;
                stockorder.ShowDialog(wb);
                if (stockorder.IsSuccess)
                {
                    result = SentOrder(input, iserrorshow);
                }
            }
            else if (tradetype == TradeType.StockOrder || tradetype == TradeType.RSOrder)
            {
                ConfirmStockOrder stockorder = new ConfirmStockOrder();
                stockorder.Caption = wb.Caption + "确认";
                stockorder.Input = input;
                stockorder.TradeType = tradetype;
                stockorder.ShowDialog(wb);
                // Only Normal order mode goes through the cut-off checks; other modes are sent
                // right after confirmation.
                if (stockorder.IsSuccess)
                {
                    //隔夜委托
                    if (input.OrderMode == (int)OrderMode.Normal)
                    {
                        if (input != null && input.OrderList.Count() > 0)
                        {
                            // The control times come from the third system of the first order's
                            // account. If no matching info is found, both checks are skipped and
                            // the order is sent.
                            long acctid = input.OrderList.FirstOrDefault().InternalAcctId;
                            var account = AccountCenter.Instance.GetAccount(acctid);
                            var info = ThirdSystemInfo.ThirdSystemInfos.FirstOrDefault(x => x.ThirdSystemId == account.ThirdSystemId);
                            int intTime = 0;
                            if (info != null)
                            {
                                #region 处理预埋单
                                // The pre-order path applies only when the caller asks for it and
                                // the system has a trade control time but no next-day control
                                // time.
                                if (isProcessPreOrder)
                                {
                                    if (string.IsNullOrWhiteSpace(info.NextDayOrderControlTime) && !string.IsNullOrWhiteSpace(info.TradeControlTime))
                                    {
                                        if (int.TryParse(info.TradeControlTime, out intTime))
                                        {
                                            // The trade date fills the leading digits and the
                                            // control time times 100 fills the last six. For
                                            // example, a control time of 1530 adds 153000. Once
                                            // the current time reaches this value, the order is
                                            // offered as a pre-order, and that call's result is
                                            // returned whatever the user chooses.
                                            var intUpTime = info.TradeDate * 1000000L + intTime * 100;
                                            var intNowTime = DateTimeHelper.DateTimeToInt(DateTimeHelper.Now);
                                            if (intUpTime <= intNowTime)
                                            {
                                                result = SentPreStockOrder(input);
                                                return result;
                                            }
                                        }
                                    }
                                }
                                #endregion

                                int lateTime = 0;
                                // A missing or non-numeric next-day control time skips the
                                // overnight prompt, and the order is sent normally.
                                if (int.TryParse(info.NextDayOrderControlTime, out lateTime))
                                {
                                    var intUpTime = info.TradeDate * 1000000L + lateTime * 100;
                                    var intNowTime = DateTimeHelper.DateTimeToInt(DateTimeHelper.Now);
                                    // After the next-day cut-off the user must answer Yes
                                    // explicitly. The prompt defaults to No, and any other answer
                                    // returns null without sending.
                                    if (intNowTime > intUpTime)
                                    {
                                        if (MessageBox.Show("系统已收市，是否进行隔夜委托？(委托是否成功取决于清算后的资金持仓，请跨日后查看委托查询)", "提示信息", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) != MessageBoxResult.Yes)
                                        {
                                            return null;
                                        }
                                    }
                                }
                            }

                            result = SentOrder(input, iserrorshow);
                        }
                    }
                    else
                    {
                        result = SentOrder(input, iserrorshow);
                    }
                }
            }
            else if (tradetype == TradeType.FutureOrder)
            {
                ConfirmFuturesOrder stockorder = new ConfirmFuturesOrder();
                stockorder.Caption = wb.Caption + "确认";
                stockorder.Input = input;
                stockorder.ShowDialog(wb);
                if (stockorder.IsSuccess)
                {
                    result = SentOrder(input, iserrorshow);
                }
            }
            else if (tradetype == TradeType.CreditOrder)
            {
                ConfirmCreditOrder stockorder = new ConfirmCreditOrder();
                stockorder.Caption = wb.Caption + "确认";
                stockorder.Input = input;
                stockorder.ShowDialog(wb);
                if (stockorder.IsSuccess)
                {
                    result = SentOrder(input, iserrorshow);
                }
            }
            else if (tradetype == TradeType.Option)
            {
                ConfirmOptionOrder stockorder = new ConfirmOptionOrder();
                stockorder.Caption = wb.Caption + "确认";
                stockorder.Input = input;
                stockorder.ShowDialog(wb);
                if (stockorder.IsSuccess)
                {
                    result = SentOrder(input, iserrorshow);
                }
            }
            return result;
        }

        /// <summary>
        /// Answering No returns null. Otherwise the pre-order goes to the trade center with a short
        /// timeout. A failed answer or a missing answer is always shown in a message box; this
        /// method has no iserrorshow switch.
        /// </summary>
        private static OrderResponse SentPreStockOrder(OrderInput input)
        {
            OrderResponse result = null;
            if (MessageBox.Show("交易所已收市，系统还未清算，是否下预埋单（系统清算到下一交易日后自动报出）？", "提示",
                MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.No)
            {
                return result;
            }
            result = TradeCenter.TraCenter.PreTradeOrde(input, Timeout.Short);
            if (result != null)
            {
                if (result.TRDPreTradeOrderANS != null)
                {
                    if (ConnectionHelper.ResponseFailed(result.TRDPreTradeOrderANS))
                    {
                        MessageBox.Show(string.Format("[{0}]:{1}", result.TRDPreTradeOrderANS.ErrorMessage.ErrCode, result.TRDPreTradeOrderANS.ErrorMessage.ErrMsg),
                        "提示信息", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                }
            }
            else
            {
                MessageBox.Show("没有收到下单应答！", "提示",
                       MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            return result;
        }

        private static OrderResponse SentOrder(OrderInput input, bool? iserrorshow = null)
        {
            OrderResponse result = null;
            // An input with no orders returns null without contacting the trade center or showing
            // anything.
            if (input != null && input.OrderList != null && input.OrderList.Count > 0)
            {
                result = TradeCenter.TraCenter.Order(input, Timeout.Short);
                if (result != null)
                {
                    if (!result.IsOrderAllSuccess)
                    {
                        string message = string.Empty;
                        // For a single order, the detail item's error is used first, with the
                        // answer-level error as the fallback. For a batch, the answer-level
                        // message comes first, and each detail item whose code isn't SUCCESS adds
                        // a line with account, stock, price, quantity, side and message.
                        if (input.OrderList.Count == 1)
                        {
                            if (result.TRDTradeOrderANS != null && result.TRDTradeOrderANS.TradeOrderDetailsGroup != null && result.TRDTradeOrderANS.TradeOrderDetailsGroup.Items.Count > 0)
                            {
                                message = "[" + result.TRDTradeOrderANS.TradeOrderDetailsGroup.Items[0].ErrCode + "]：" + result.TRDTradeOrderANS.TradeOrderDetailsGroup.Items[0].ErrMsg;
                            }
                            else if (result.TRDTradeOrderANS != null)
                            {
                                message = "[" + result.TRDTradeOrderANS.ErrorMessage.ErrCode + "]：" + result.TRDTradeOrderANS.ErrorMessage.ErrMsg;
                            }
                        }
                        else
                        {
                            if (result.TRDTradeOrderANS != null)
                                message += result.TRDTradeOrderANS.ErrorMessage.ErrMsg;
                            if (result.TRDTradeOrderANS != null && result.TRDTradeOrderANS.TradeOrderDetailsGroup != null)
                            {
                                foreach (var item in result.TRDTradeOrderANS.TradeOrderDetailsGroup.Items)
                                {
                                    if (item.ErrCode != ErrorMessages.SUCCESS)
                                        message += "\n[" + item.ErrCode + "]：" + item.InternalAcctId + "," + item.StkID + "," + item.OrderPrice + "," + item.OrderQty + "," + item.BSType + "," + item.ErrMsg;
                                }
                            }
                            else if (result.TRDTradeOrderANS != null)
                            {
                                // With no detail group, the batch text is replaced, not added to,
                                // by the answer-level code and message.
                                message = "[" + result.TRDTradeOrderANS.ErrorMessage.ErrCode + "]：" + result.TRDTradeOrderANS.ErrorMessage.ErrMsg;
                            }
                        }

                        // Errors are shown only when iserrorshow is true. With null or false,
                        // failures stay silent and the caller has to check the returned response.
                        if (iserrorshow == true)
                        {
                            MessageBox.Show(message,
                            "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                }
                else
                {
                    if (iserrorshow == true)
                    {
                        MessageBox.Show("没有收到下单应答！", "提示",
                           MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A missing config or a disabled flag means no confirmation dialog by default.
        /// </summary>
        private static bool IsShow()
        {
            if (MyConfig == null)
                ConfigTool.GetNodeInUserConfig(out MyConfig);
            return MyConfig != null && MyConfig.IsGeneralTradingDelegationConfirm;
        }
    }

    /// <summary>
    /// 普通下单实现
    /// </summary>
    public class CommonTradeConfirmation : ITradeConfirmation
    {
        private TradeWindow config;
        private WindowBase Content;

        /// <summary>
        /// The config is read only once, here, so later changes to the setting need a new instance.
        /// </summary>
        public CommonTradeConfirmation(WindowBase wb)
        {
            Content = wb;
            ConfigTool.GetNodeInUserConfig(out config);
        }

        public ConfirmResult TradeConfirmation(OrderInput input)
        {
            // With confirmation off, or no config loaded, the order goes ahead without a dialog.
            if (config != null && config.IsGeneralTradingDelegationConfirm)
            {
                // Unlike TradeConfirmation.MyOpen, this always uses the stock dialog and sets no
                // caption or trade type.
                ConfirmStockOrder win = new ConfirmStockOrder();
                win.Input = input;
                win.ShowDialog(Content);
                if (win.IsSuccess)
                    return ConfirmResult.SentOrder;
                return ConfirmResult.Cancel;
            }
            return ConfirmResult.SentOrder;
        }
    }
}
