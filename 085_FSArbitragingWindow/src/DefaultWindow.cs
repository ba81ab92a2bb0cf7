/*
 * Picks order types and price strategies for futures–stock arbitrage orders, exposes commands that
 * act on the selected order proxy, and closes the arbitrages checked in ArbitragingList. Close
 * matches each checked arbitrage to its stock and future holdings by internal account and
 * ArbitrageNo. It builds one FSArbTRDOrderREQ per arbitrage, with stock sells and future
 * buy-to-close orders, less any quantity still needed by an unfinished proxy. Warnings are shown,
 * then ConfirmMultiOrder must succeed before Managaer.GroupOrder sends the requests. Each returned
 * proxy becomes SelectedOrderProxy and starts auto-fill, and the arbitrage is set to status 4.
 */
using System;
using Cubic;
using System.Collections.Generic;
using System.Linq;
using Cubic.Wizard;
using Cubic.Quotation;
using Cubic.Account;
using QuadeRia.Common.Commands;
using System.Windows.Input;
using FSArbMessages;
using QUABETRO;
using Cubic.Trade;
using QuadeRia.Common;
using Cubic.Connection;
using System.Windows;
using Cubic.Account.Position;
using Cubic.GlobalInfo;
using QuadeRia.Common.Helpers;
using Cubic.Business;
namespace FSArbitragingWindow
{
    public partial class DefaultWindow:WindowBase
    {
        /// <summary>
        /// Maps an arbitrage status and symbol type to a configured price strategy name. Statuses 0
        /// and 2 give FSellPriceStrategy for non-stock symbols and SBuyPriceStrategy for stocks.
        /// Status 4 gives FBuyPriceStrategy or SSellPriceStrategy. For example, status 4 with a
        /// stock symbol yields SSellPriceStrategy. Any other status, or a missing config, falls
        /// back to "AT".
        /// </summary>
        private string GetArbOrderType(int arbitrageStatus, SymbolType type)
        {
            if(GlobalInfo.Config==null)
                return "AT";
            if (arbitrageStatus == 0 || arbitrageStatus == 2)
            {
                if (type != SymbolType.Stock)
                    return GlobalInfo.Config.FSellPriceStrategy;
                else
                    return GlobalInfo.Config.SBuyPriceStrategy;
            }
            else if (arbitrageStatus == 4)
            {
                if (type != SymbolType.Stock)
                    return GlobalInfo.Config.FBuyPriceStrategy;
                else
                    return GlobalInfo.Config.SSellPriceStrategy;
            }
            return "AT";
        }

        /// <summary>
        /// Uses the same status codes as the overload above: 0 maps to O, 2 to T and 4 to C, and
        /// any other value falls back to O.
        /// </summary>
        private OrderTypeInfo GetArbOrderType(int arbitrageStatus)
        {
            if (arbitrageStatus == 0)//开仓
            {
                return OrderTypeInfo.O;
            }
            else if (arbitrageStatus == 2)//转托管
            {
                return OrderTypeInfo.T;
            }
            else if (arbitrageStatus == 4)//平仓
            {
                return OrderTypeInfo.C;
            }
            return OrderTypeInfo.O;
        }

        /// <summary>
        /// Each read of this property builds a new ControlCommand, so bindings hold their own
        /// instance. The action does nothing while no proxy is selected.
        /// </summary>
        public IControlCommand AutoFill
        {
            get
            {
                string commandName = "AutoFill";
                return new ControlCommand(cc =>
                {
                    if (this.SelectedOrderProxy != null)
                    {
                        // WithdrawTimeout is passed through, so auto-fill on the selected proxy
                        // runs with the window's current timeout value.
                        SelectedOrderProxy.AutoFill(WithdrawTimeout);
                    }
                }, null, false, commandName);
            }
        }

        public IControlCommand StopAutoFill
        {
            get
            {
                string commandName = "StopAutoFill";
                return new ControlCommand(cc =>
                {
                    if (this.SelectedOrderProxy != null)
                    {
                        SelectedOrderProxy.StopAutoFill();
                    }
                }, null, false, commandName);
            }
        }

        public IControlCommand AutoFillSetting
        {
            get
            {
                string commandName = "AutoFillSetting";
                return new ControlCommand(cc =>
                {
                    // Unlike the other commands, this does not depend on a selected proxy; it
                    // hands the window itself to the static OrderProxyInfo.AutoFillSetting.
                    OrderProxyInfo.AutoFillSetting(this);
                }, null, false, commandName);
            }
        }

        public IControlCommand CompleteSetting
        {
            get
            {
                string commandName = "CompleteSetting";
                return new ControlCommand(cc =>
                {
                    if (this.SelectedOrderProxy != null)
                    {
                        // Copies the window's IsChecked flag onto the selected proxy, so toggling
                        // the check box only takes effect once this command runs.
                        SelectedOrderProxy.IsOnlyShowRunning = IsChecked;
                    }
                }, null, false, commandName);
            }
        }

        public ICommand DeleteGroupProxyInfoCommand
        {
            get
            {
                // Only proxies whose orders are all complete are removed; a running proxy passed
                // in is ignored. The proxy is cached, then removed from ArbitragingOrderProxys,
                // and disposed last.
                return new DelegateCommand<OrderProxyInfo>(cc =>
                {
                    if (cc != null && cc.IsAllComplete)
                    {
                        CacheProxy.Add(cc);
                        ArbitragingOrderProxys.Remove(cc);
                        cc.Dispose();
                    }
                });
            }
        }

        private void Close(ControlCommand cc)
        {
            int count = 0;
            // Only checked arbitrages are processed. At least one must be checked and at least one
            // of CloseSFlag or CloseFFlag must be set; otherwise a warning is shown and nothing is
            // built.
            List<FSArbitraging> Arbitragings = ArbitragingList.Where(p => p.IsChecked).ToList();
            if (Arbitragings.Count < 1)
            {
                MessageBox.Show("请选择要平仓的套利", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            if (!CloseSFlag && !CloseFFlag)
            {
                MessageBox.Show("请选择平仓中的期货现货", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            List<string> failInfo = new List<string>();
            List<FSArbTRDOrderREQ> items = new List<FSArbTRDOrderREQ>();
            foreach (var item in Arbitragings)
            {
                // Both holding queries are lazy and are enumerated more than once below. SHolding
                // is read for the expected amounts and again for the sell orders.
                var SHolding = ArbStockHolding.Where(p => p.StockInternalAcctId == item.StockInternalAcctId && p.ArbitrageNo == item.ArbitrageNo);
                var FHolding = ArbFutureHolding.Where(p => p.FutureInternalAcctId == item.FutureInternalAcctId && p.ArbitrageNo == item.ArbitrageNo);
                FSArbTRDOrderREQ info = new FSArbTRDOrderREQ();
                info.FutureInternalAcctId = item.FutureInternalAcctId;
                info.StockInternalAcctId = item.StockInternalAcctId;
                info.ArbitrageNo = item.ArbitrageNo;
                info.BasketName = item.BasketName;
                info.FutureStkID = item.FutureStkId;
                // Every request is built as a close: ArbitrageStatus 4 matches the close status
                // used by GetArbOrderType.
                info.OrderFlag = 'N';
                info.ArbitrageStatus = 4;
                info.Channel = 'E';
                info.Source = 'C';
                info.FactCost = item.FactCost;
                foreach (var SH in SHolding)
                {
                    if (SH.CurrentQty > 0)
                    {
                        SymbolBase symbol = QuotationCenter.QuotCenter.GetSymbol(SH.ExchId + SH.StkId);
                        if (symbol != null)
                        {
                            // Each stock holding with a positive CurrentQty adds the second
                            // element of its strategy price for the whole quantity to
                            // ExpectedSellAmt. That element, multiplied by the customer sell
                            // commission rate, also goes to ExpectedStkSellFee; for example,
                            // 100000 at rate 0.0003 adds 30 to the fee.
                            info.ExpectedSellAmt += OrderPrice.GetStrategyPrice(symbol, GlobalInfo.Config.SSellPriceStrategy, 'S', SH.CurrentQty, 0).Item2;
                            info.ExpectedStkSellFee += OrderPrice.GetStrategyPrice(symbol, GlobalInfo.Config.SSellPriceStrategy, 'S', SH.CurrentQty, 0).Item2 * StockTradingFee.GetCustTradingFee(symbol.ExchID, symbol.Type, symbol.TradeType, 'S').CommisionRate;
                        }
                    }
                }
                if (FHolding != null)
                {
                    foreach (var FH in FHolding)
                    {
                        if (FH.CurrentQty > 0)
                        {
                            SymbolBase symbol = QuotationCenter.QuotCenter.GetSymbol(FH.ExchId + FH.StkId);
                            if (symbol != null)
                            {
                                // The expected close amount prices a single lot and scales it by
                                // ContractTimes. The fee uses the second element priced for the
                                // full CurrentQty times OpenCloseRate.
                                info.ExpectedCloseAmt += OrderPrice.GetStrategyPrice(symbol, GlobalInfo.Config.FBuyPriceStrategy, 'B', 1).Item1 * symbol.ContractTimes;
                                info.ExpectedFutureCloseFee += Convert.ToDouble(OrderPrice.GetStrategyPrice(symbol, GlobalInfo.Config.FBuyPriceStrategy, 'B', FH.CurrentQty, 0).Item2 * FutureTradingFee.GetCustCommision(symbol.Code, symbol.ExchID, symbol.ProductID, symbol.ContractSerialNo).OpenCloseRate);
                                // CloseBasicPriceDiff is overwritten for each future holding, so
                                // with several holdings the last symbol processed sets it.
                                info.CloseBasicPriceDiff = symbol.KnockPrice - TargetSymbol.KnockPrice;
                            }
                        }
                    }
                }
                info.CloseIndexPrice = TargetSymbol.KnockPrice;
                // When no combo has ServerCode equal to ComboSymbolID, CloseBasketPrice keeps its
                // default value.
                var closeCombo = CustomComboSymbol.CustomComboSymbols.ToList().FirstOrDefault(p => p.ServerCode == ComboSymbolID);
                if (closeCombo != null)
                    info.CloseBasketPrice = closeCombo.Symbol.KnockPrice;
                info.FSArbOrderDetailsGroup = new FSArbTRDOrderREQ.FSArbOrderDetails();
                bool hasStockOrder = false;
                string itemFailInfo = "";
                if (CloseSFlag)
                {
                    foreach (var hold in SHolding)
                    {
                        SymbolBase symbol = QuotationCenter.QuotCenter.GetSymbol(hold.ExchId + hold.StkId);
                        // The lambda captures symbol but runs only later in FirstOrDefault, after
                        // the null check, to find this account's position in the same code and
                        // exchange.
                        Func<PositionRecordBase, bool> query = p => p.AcctID.InternalAcctId == item.StockInternalAcctId && p.StkID == symbol.Code && p.ExchID == symbol.ExchID;
                        if (symbol != null)
                        {
                            // For a symbol with delivery days, an arbitrage created today gets a
                            // warning. The loop breaks, so later holdings of this arbitrage get no
                            // sell order, but orders already added stay.
                            if (symbol.StkDeliveryDays > 0 && hold.CurrentQty >= 0)
                            {
                                if (item.CreateTime.Value.ToShortDateString() == DateTime.Now.ToShortDateString())
                                {
                                    itemFailInfo = string.Format("    套利号{0}：当日开仓现货有无法当日卖出的代码,平仓可能有敞口风险", item.ArbitrageNo);
                                    break;
                                }
                            }
                            if (symbol.Status != SymbolStatus.Normal || symbol.SuspendedFlag != 'T')
                            {
                                var proxy = ArbitragingOrderProxys.FirstOrDefault(p => p.ArbitragingNo == item.ArbitrageNo && p.OrderProxyItems.OfType<ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem>().Any(x => x.Item.StkId == hold.StkId) && !p.IsAllComplete);
                                // The quantity still needed by an unfinished proxy for this code
                                // is subtracted, so shares already being sold are not ordered
                                // twice. For example, SellQty 1000 with 300 still needed leaves
                                // 700.
                                long qty = proxy == null ? 0 : proxy.GetNeedQty(item.ArbitrageNo, hold.StkId, 'S', ' ');
                                if (hold.SellQty - qty > 0)
                                {
                                    var account = AccountCenter.Instance.GetAccount(item.StockInternalAcctId);
                                    SPositionRecord splr = account != null ? account.Position.Positions.FirstOrDefault(query) as SPositionRecord : null;
                                    long sellQty = hold.SellQty - qty;
                                    // The remainder is passed to AdjustSellOrderQty with the
                                    // position's UsableQty, or 0 when the account or position is
                                    // missing, and the symbol's LowBuyQtyLimit. An order is only
                                    // added if the adjusted quantity is still positive.
                                    sellQty = OrderQtyHelper.AdjustSellOrderQty(sellQty, splr == null ? 0 : splr.UsableQty, symbol.LowBuyQtyLimit);
                                    if (sellQty > 0)
                                    {
                                        info.FSArbOrderDetailsGroup.Items.Add(new FSArbTRDOrderREQ.FSArbOrderDetails.FSArbOrderDetailsItem
                                        {
                                            StkID = symbol.Code,
                                            ExchID = symbol.ExchID,
                                            OrderPrice = Convert.ToDouble(OrderPrice.GetStrategyPrice(symbol, GlobalInfo.Config.SSellPriceStrategy, 'S', 1).Item1),
                                            OrderQty = sellQty,
                                            BSType = 'S',
                                        });
                                        hasStockOrder = true;
                                    }
                                }
                            }
                        }
                    }
                    // All returns true on an empty list. So when no stock sell was added, this
                    // message replaces any earlier warning and the stock side counts as having no
                    // order.
                    if (info.FSArbOrderDetailsGroup.Items.All(x => x.OrderQty == 0))
                    {
                        itemFailInfo = string.Format("    套利号{0}：所有现货持仓的可用数为零，不能进行平仓", item.ArbitrageNo);
                        hasStockOrder = false;
                    }
                }

                bool hasFutureOrder = false;
                if (CloseFFlag)
                {
                    // Future holdings are re-queried here with the same filter as FHolding.
                    var fholds = ArbFutureHolding.Where(x => x.FutureInternalAcctId == item.FutureInternalAcctId && x.ArbitrageNo == item.ArbitrageNo);
                    foreach (var fhold in fholds)
                    {
                        if (fhold != null)
                        {
                            var proxy = ArbitragingOrderProxys.FirstOrDefault(p => p.ArbitragingNo == item.ArbitrageNo && p.OrderProxyItems.OfType<ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem>().Any(x => x.Item.StkId == fhold.StkId) && !p.IsAllComplete);
                            // The proxy is queried with 'B' and 'C', matching the buy-to-close
                            // orders built below.
                            long qty = proxy == null ? 0 : proxy.GetNeedQty(item.ArbitrageNo, fhold.StkId, 'B', 'C');
                            // The needed quantity from an unfinished proxy is subtracted as on the
                            // stock side. For example, CurrentQty 5 with 2 still needed closes 3
                            // contracts.
                            if (fhold.CurrentQty - qty > 0)
                            {
                                SymbolBase symbol = QuotationCenter.QuotCenter.GetSymbol(fhold.ExchId + fhold.StkId);
                                if (symbol != null)
                                {
                                    var closeQty = fhold.CurrentQty - qty;
                                    if (closeQty > 0)
                                    {
                                        info.FSArbOrderDetailsGroup.Items.Add(new FSArbTRDOrderREQ.FSArbOrderDetails.FSArbOrderDetailsItem
                                        {
                                            StkID = symbol.Code,
                                            ExchID = symbol.ExchID,
                                            OrderPrice = Convert.ToDouble(OrderPrice.GetStrategyPrice(symbol, GlobalInfo.Config.FBuyPriceStrategy, 'B', 1).Item1),
                                            OrderQty = closeQty,
                                            BSType = 'B',
                                            OCFlag = 'C'
                                        });
                                        //添加期货F_hedgeFlag regID信息
                                        var regInfo = CommonHelper.GetFutureReg(item.FutureInternalAcctId);
                                        if (regInfo != null)
                                        {
                                            // Last() is the buy-to-close item just added, so RegID
                                            // and F_hedgeFlag go onto that order only. Without a
                                            // registration the item keeps its defaults.
                                            info.FSArbOrderDetailsGroup.Last().RegID = regInfo.RegID;
                                            info.FSArbOrderDetailsGroup.Last().F_hedgeFlag = regInfo.F_hedgeFlag.Value.ToString();
                                        }

                                        hasFutureOrder = true;
                                    }
                                }
                            }
                        }
                    }
                }
                // An arbitrage is sent if it has at least one stock or future order, so count
                // always equals items.Count.
                if (hasStockOrder || hasFutureOrder)
                {
                    items.Add(info);
                    count++;
                }
                // With no orders the generic message is recorded and itemFailInfo is dropped. A
                // delivery-day warning is kept only when some order still exists.
                if (!hasStockOrder && !hasFutureOrder)
                {
                    failInfo.Add(string.Format("    套利号{0}：无可平仓的代码", item.ArbitrageNo));
                }
                else if (!string.IsNullOrWhiteSpace(itemFailInfo))
                {
                    failInfo.Add(itemFailInfo);
                }
            }
           
            if (count == 0)
            {
                MessageBox.Show("无可平仓的套利，请确认", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            if (failInfo.Count > 0)
            {
                string failContent = string.Join("\r\n", failInfo.ToArray());
                // The total in the message is the number of checked arbitrages, including those
                // with no orders. Cancel stops before the confirm dialog.
                if (MessageBox.Show(string.Format("共平仓{0}个套利，有{1}个套利有平仓风险或者无可平的代码，详细如下：\r\n{2}\r\n是否继续平仓？", Arbitragings.Count, failInfo.Count, failContent), "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
                {
                    return;
                }
            }
            if (items.Count > 0)
            {
                // Each request becomes a ConfirmStockInfo for the dialog. SellQty, AdjustQty and
                // ShouldQty all start at the built order quantity.
                List<ConfirmStockInfo> inputs = new List<ConfirmStockInfo>();

                foreach (var item in items)
                {
                    ConfirmStockInfo info = new ConfirmStockInfo();

                    info.FutureInternalAcctId = item.FutureInternalAcctId;
                    info.StockInternalAcctId = item.StockInternalAcctId;
                    info.ArbitrageNo = item.ArbitrageNo;
                    info.BasketId = item.BasketId;
                    info.BasketName = item.BasketName;
                    info.FutureStkID = item.FutureStkID;
                    info.ExchID = item.ExchID;
                    info.FutureExchID = item.FutureExchID;
                    info.OrderQty = item.OrderQty;
                    info.ConvertQty = item.convertQty;
                    foreach (var child in item.FSArbOrderDetailsGroup)
                    {
                        ConfirmStockDetailInfo childInfo = new ConfirmStockDetailInfo();
                        childInfo.StkID = child.StkID;
                        childInfo.BSType = child.BSType;
                        childInfo.ExchID = child.ExchID;
                        childInfo.SellQty = child.OrderQty;
                        childInfo.AdjustQty = child.OrderQty;
                        childInfo.ShouldQty = child.OrderQty;
                        childInfo.OrderPrice = child.OrderPrice;
                        childInfo.OCFlag = child.OCFlag;

                        info.DetailInfos.Add(childInfo);
                    }
                    inputs.Add(info);
                }
                ConfirmMultiOrder cmo = new ConfirmMultiOrder { Input = inputs, OrderType = OrderTypeInfo.C };
                cmo.ShowDialog(GlobalInfo.MainWindowInstance);
                // If the dialog does not report success, nothing is sent and the arbitrages stay
                // checked.
                if (!cmo.IsSuccess)
                {
                    return;
                }
                List<Tuple<OrderProxyInfo, FSArbTRDTradeOrderANS>> returnInfos = null;
                try
                {
                    returnInfos = Managaer.GroupOrder(items, OrderTypeInfo.C);
                }
                catch (RequestException ex)
                {
                    // Error code "-1" is treated as a request timeout: statuses are marked as
                    // closing and RequestTimeoutReFill is invoked; other RequestExceptions only
                    // show their message.
                    if (ex.ErrorCode == "-1")
                    {
                        // Before the refill the request statuses are set to close (4) and the
                        // future and stock order statuses to 0.
                        SetArbitrageStatus(items, 4);
                        SetFutureOpenCloseStatus(items, false, 0);
                        SetStockBuySellStatus(items, false, 0);
                        RequestTimeoutReFill(items, true);
                        MessageBox.Show(ex.Message, "期现套利", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        MessageBox.Show(ex.Message, "期现套利", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "创建下单代理失败", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                // After any exception returnInfos stays null, so none of the arbitrages are
                // unchecked and no proxy is selected.
                if (returnInfos != null && returnInfos.Count > 0)
                {
                    if (Arbitragings.Count > 0)
                        Arbitragings.ForEach(p => p.IsChecked = false);
                    foreach (var result in returnInfos)
                    {
                        // Each result in turn becomes SelectedOrderProxy and starts auto-fill from
                        // its settings, so after the loop the last proxy stays selected.
                        IsProxyItemTabSelected = true;
                        this.OrderInfoVisible = System.Windows.Visibility.Visible;
                        this.SelectedOrderProxy = result.Item1;
                        SelectedOrderProxy.IsOnlyShowRunning = IsChecked;
                        this.SelectedOrderProxy.AutoFillBySetting(WithdrawTimeout);
                        var ans = result.Item2;
                        var arbitraging = ArbitragingList.FirstOrDefault(p => p.ArbitrageNo == ans.ArbitrageNo);
                        if (arbitraging != null)
                        {
                            arbitraging.ArbitrageStatus = 4;
                            var item = items.FirstOrDefault(p => p.ArbitrageNo == ans.ArbitrageNo);
                            if (item != null)
                            {
                                // StkSellStatus is reset only when the request held sell items,
                                // and FutCloseStatus only when it held buy-to-close items. A side
                                // that was not closed keeps its status.
                                if (item.FSArbOrderDetailsGroup.Where(x => x.BSType == 'S').Count() > 0)
                                {
                                    arbitraging.StkSellStatus = 0;
                                }
                                if (item.FSArbOrderDetailsGroup.Where(x => x.BSType == 'B' && x.OCFlag == 'C').Count() > 0)
                                {
                                    arbitraging.FutCloseStatus = 0;
                                }
                            }
                            // CloseBeginTime is copied only when the answer carries a non-zero
                            // value.
                            if ((long)ans.CloseBeginTime != 0)
                            {
                                arbitraging.CloseBeginTime = DateTimeHelper.ToDateTime(ans.CloseBeginTime.Value);
                            }
                        }

                        // The batch serial from each answer is recorded with its arbitrage number,
                        // cast to int and long.
                        BatchSerialList.Add(new FSArbBatchSerialNo
                        {
                            ArbitragingNo = (int)ans.ArbitrageNo,
                            BatchSerialNo = (long)ans.BatchSerialNo,
                        });
                    }
                }
            }
        }
    }
}
