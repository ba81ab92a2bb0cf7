/*
 * Provides the arbitrage window's commands. They stop checked arbitrages, open a live detail view
 * of one arbitrage, filter the arbitrage list, and send extra stock-buy or future orders for the
 * selected arbitrage. Commands read the checked rows or SelectedItem from ArbitragingList and
 * build FSArbStopREQ or FSArbTRDOrderREQ requests. They send these through ConnectionHelper or
 * GroupOrder, then update ArbitragingList, ArbStockHolding, ArbitragingOrderProxys,
 * BatchSerialList and the view flags. The private helpers set leg statuses on rows matched by
 * arbitrage number. RequestTimeoutReFill hands timed-out requests to OrderProxyRestorer so their
 * order proxies are rebuilt.
 */
using System;
using Cubic;
using static NorraBex.Service;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Threading;
using NorraBex;
using QUABETRO;
using Cubic.Connection;
using InternalDevInterface;
using Cubic.Trade;
using Cubic.Wizard;
using FSArbMessages;
using Protocol;
using System.Windows.Controls;
using Cubic.Business;
using System.Collections.Specialized;
using Cubic.Quotation;
using Cubic.CommonComponents;
using QuadeRia.Common;
using System.Xml.Linq;
using QuadeRia.Common.Helpers;
using Cubic.GlobalInfo;
using QuadeRia.Common.Collections.ObjectModel;

namespace FSArbitragingWindow
{
    public partial class DefaultWindow : WindowBase
    {
        /// <summary>
        /// 套利终止
        /// </summary>
        public IControlCommand StopArbitrageCommand
        {
            get
            {
                // Each read of the property builds a new ControlCommand, so no state carries over
                // from one run to the next.
                return new ControlCommand(cc =>
                {
                    //套利终止的时候，判断是否套利正在执行
                    List<FSArbitraging> arbitrageingList = new List<FSArbitraging>();
                    // Arbitrage numbers are split into two lists, still executing or finished, so
                    // both groups can be named in the prompts. arbitrageingList holds the finished
                    // items that may be stopped.
                    List<string> runningNumberFormat = new List<string>();
                    List<string> nonRunningNumberFormat = new List<string>();

                    // The candidates are the checked rows, not SelectedItem, so this command can
                    // act on several arbitrages at once.
                    List<FSArbitraging> selectedOrders = ArbitragingList.Where(p => p.IsChecked).ToList();

                    // With nothing checked, a prompt is shown and no request is sent.
                    if (selectedOrders == null || selectedOrders.Count == 0)
                    {
                        MessageBox.Show("请选择要终止的套利。", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }

                    foreach (FSArbitraging item in selectedOrders)
                    {
                        // An item counts as finished only when all four legs (stock buy, stock
                        // sell, future open, future close) have status -1 or 1. Any other value in
                        // any leg counts as still executing. Example: StkBuyStatus 1 with
                        // StkSellStatus 0 falls through to the running list.
                        if (item.StkBuyStatus == -1 || item.StkBuyStatus == 1)
                        {
                            if (item.StkSellStatus == -1 || item.StkSellStatus == 1)
                            {
                                if (item.FutOpenStatus == -1 || item.FutOpenStatus == 1)
                                {
                                    if (item.FutCloseStatus == -1 || item.FutCloseStatus == 1)//isEnd
                                    {
                                        // The continue skips the running-list add below, so each
                                        // item lands in exactly one of the two lists.
                                        arbitrageingList.Add(item);
                                        nonRunningNumberFormat.Add(item.ArbitrageNo.ToString());
                                        continue;
                                    }
                                }
                            }
                        }
                        // Reached when any one of the four nested status tests fails.
                        runningNumberFormat.Add(item.ArbitrageNo.ToString());
                    }
                    //终止的套利都在执行的会有提示
                    List<string> msg = new List<string>();
                    // When every checked item is running, only the refusal is shown and the
                    // command ends. Example: 3 checked and 3 running sends nothing.
                    if (runningNumberFormat.Count == selectedOrders.Count)
                    {
                        msg.Add(string.Format("套利号：{0}", string.Join(",", runningNumberFormat.ToArray())));
                        msg.Add("以上套利正在执行中，不能进行套利终止操作");
                        MessageBox.Show(string.Join("\r\n", msg.ToArray()), "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                    // From here on at least one item can be stopped. The prompt warns that
                    // stopping cannot be undone and names any running items as excluded before the
                    // numbers that will be stopped.
                    msg.Add("【注意】终止后套利无法恢复，只能通过普通的委托进行操作！");
                    msg.Add("");
                    if (runningNumberFormat.Count > 0)
                    {
                        msg.Add(string.Format("套利号：{0}", string.Join(",", runningNumberFormat.ToArray())));
                        msg.Add("以上套利正在执行中，不能进行套利终止操作");
                        msg.Add("是否继续终止以下套利？");
                    }
                    else
                    {
                        msg.Add(" 确认要终止勾选的以下套利吗？");
                    }
                    // Only the finished items' numbers are listed for confirmation, matching the
                    // items in arbitrageingList.
                    msg.Add("套利号：" + string.Join(",", nonRunningNumberFormat.ToArray()));

                    string showmsg = string.Join("\r\n", msg.ToArray());

                    // Any answer other than Yes, including closing the box, ends the command
                    // without sending anything.
                    if (MessageBox.Show(showmsg, "提示", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                    {
                        return;
                    }

                    // Only the confirmed non-running items get a stop request, one per arbitrage,
                    // each with a 10000 timeout. A failure on one is logged and shown, its row is
                    // kept, and the loop goes on to the next.
                    foreach (FSArbitraging item in arbitrageingList)
                    {
                        // The stop request carries only the arbitrage number.
                        FSArbStopREQ req = new FSArbStopREQ();
                        req.ArbitrageNo = item.ArbitrageNo;
                        try
                        {
                            // The answer object is not read; success means only that the call
                            // returned without throwing.
                            ConnectionHelper.Request<FSArbStopANS>(BusinessCenter.ConnectionCenter
                                , ConstService.Trade
                                , req
                                , Cubic.Connection.Timeout.Short);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogErrMsg(ex, "期现套利终止失败，套利号{0}", req.ArbitrageNo);
                            MessageBox.Show(ex.Message, "期现套利", MessageBoxButton.OK, MessageBoxImage.Error);
                            continue;
                        }

                        // The row is removed locally only after the server answered the stop.
                        ArbitragingList.Remove(ArbitragingList.FirstOrDefault(x => x.ArbitrageNo == item.ArbitrageNo));
                        // The Any check guarantees that FirstOrDefault finds a proxy, so a
                        // non-null item is removed. Only the first proxy with that number is taken
                        // out.
                        if (ArbitragingOrderProxys.Any(x => x.ArbitragingNo == item.ArbitrageNo))
                        {
                            ArbitragingOrderProxys.Remove(ArbitragingOrderProxys.FirstOrDefault(x => x.ArbitragingNo == item.ArbitrageNo));
                        }
                    }
                });
            }
        }

        /// <summary>
        /// 套利详情
        /// </summary>
        public IControlCommand DetailCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    // With no selected row, the command does nothing.
                    if (SelectedItem != null)
                    {
                        var arbitragingDetail = new ArbitragingDetail();
                        // The selected arbitrage is captured here so the Reset branches and the
                        // Disposed handler keep referring to it after SelectedItem moves to
                        // another row.
                        var arbitrage = SelectedItem;
                        arbitragingDetail.ArbitrageNo = SelectedItem.ArbitrageNo;
                        arbitragingDetail.ComboSymbolName = SelectedItem.BasketName;
                        arbitragingDetail.ConvertQty = SelectedItem.ConvertQty;
                        arbitragingDetail.OrderQty = SelectedItem.OrderQty;
                        // The detail window gets its own collections, filled from the holdings at
                        // this moment. Edits to them do not touch the source lists, and the
                        // handlers below keep them in step.
                        arbitragingDetail.StockHoldingList =
                            new ManualSortedObservableCollection<FSArbStockHolding>(SelectedItem.StockHolding);
                        arbitragingDetail.FutureHoldingList =
                            new ObservableCollection<FSArbFutureHolding>(SelectedItem.FutureHolding);

                        // Mirrors Add, Remove and Replace on the source stock holdings into the
                        // detail window's own copy, so the window stays live while it is open. A
                        // Reset rebuilds the copy from the opened arbitrage's StockHolding.
                        NotifyCollectionChangedEventHandler stockCollectionChangeHandler = (o, e) =>
                        {
                            // Added items are appended in event order; the event's starting index
                            // is not used.
                            if (e.Action == NotifyCollectionChangedAction.Add)
                            {
                                foreach (var item in e.NewItems)
                                {
                                    arbitragingDetail.StockHoldingList.Add(item as FSArbStockHolding);
                                }
                            }
                            else if (e.Action == NotifyCollectionChangedAction.Remove)
                            {
                                foreach (var item in e.OldItems)
                                {
                                    // Removal goes by item equality, so the same holding objects
                                    // must be shared between the source and the copy.
                                    arbitragingDetail.StockHoldingList.Remove(item as FSArbStockHolding);
                                }
                            }
                            else if (e.Action == NotifyCollectionChangedAction.Replace)
                            {
                                // For Replace, the old items are removed and the new ones added as
                                // in Add, so a replaced holding is not put back at its old index.
                                foreach (var item in e.OldItems)
                                {
                                    arbitragingDetail.StockHoldingList.Remove(item as FSArbStockHolding);
                                }
                                foreach (var item in e.NewItems)
                                {
                                    arbitragingDetail.StockHoldingList.Add(item as FSArbStockHolding);
                                }
                            }
                            else if (e.Action == NotifyCollectionChangedAction.Reset)
                            {
                                // On Reset the copy is rebuilt from the arbitrage the window was
                                // opened for, whatever row is selected now.
                                arbitragingDetail.StockHoldingList =
                                    new ManualSortedObservableCollection<FSArbStockHolding>(arbitrage.StockHolding);
                            }
                        };
                        // Mirrors the future holdings into FutureHoldingList in the same way as
                        // the stock handler. A Move, like any action not listed here, leaves the
                        // copy unchanged.
                        NotifyCollectionChangedEventHandler futureCollectionChangeHandler = (o, e) =>
                        {
                            if (e.Action == NotifyCollectionChangedAction.Add)
                            {
                                foreach (var item in e.NewItems)
                                {
                                    arbitragingDetail.FutureHoldingList.Add(item as FSArbFutureHolding);
                                }
                            }
                            else if (e.Action == NotifyCollectionChangedAction.Remove)
                            {
                                foreach (var item in e.OldItems)
                                {
                                    arbitragingDetail.FutureHoldingList.Remove(item as FSArbFutureHolding);
                                }
                            }
                            else if (e.Action == NotifyCollectionChangedAction.Replace)
                            {
                                foreach (var item in e.OldItems)
                                {
                                    arbitragingDetail.FutureHoldingList.Remove(item as FSArbFutureHolding);
                                }
                                foreach (var item in e.NewItems)
                                {
                                    arbitragingDetail.FutureHoldingList.Add(item as FSArbFutureHolding);
                                }
                            }
                            else if (e.Action == NotifyCollectionChangedAction.Reset)
                            {
                                // A Reset assigns a fresh collection built from the captured
                                // arbitrage's FutureHolding.
                                arbitragingDetail.FutureHoldingList =
                                    new ObservableCollection<FSArbFutureHolding>(arbitrage.FutureHolding);
                            }
                        };

                        // Both handlers are new closures made on this run, so these removals can
                        // only match these same instances, which are not attached yet. Each opened
                        // detail window therefore adds its own pair of handlers.
                        SelectedItem.StockHolding.CollectionChanged -= stockCollectionChangeHandler;
                        SelectedItem.FutureHolding.CollectionChanged -= futureCollectionChangeHandler;

                        // The handlers are attached before Show, so changes made while the window
                        // opens are already mirrored.
                        SelectedItem.StockHolding.CollectionChanged += stockCollectionChangeHandler;
                        SelectedItem.FutureHolding.CollectionChanged += futureCollectionChangeHandler;

                        // When the detail window is disposed, the handlers come off the holding
                        // collections so they stop feeding that window. They come off the arbitrage
                        // the window was opened for, whatever row is selected then.
                        arbitragingDetail.Disposed += (o, e) =>
                        {
                            arbitrage.StockHolding.CollectionChanged -= stockCollectionChangeHandler;
                            arbitrage.FutureHolding.CollectionChanged -= futureCollectionChangeHandler;
                        };

                        // The detail window is shown with this.Window passed as its first
                        // argument.
                        arbitragingDetail.Show(this.Window, false);
                    }
                });
            }
        }
        /// <summary>
        /// 查询
        /// </summary>
        public IControlCommand SearchCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    // The command only runs Search, so the filters apply to whatever the bound
                    // filter fields hold at that moment.
                    Search();
                });
            }
        }
        /// <summary>
        /// Always starts from the full Managaer.ArbitragingList, so filters do not pile up across
        /// searches. Each filter applies only when its field has text, and the result replaces
        /// ArbitragingList with a new collection.
        /// </summary>
        private void Search()
        {
            var list = Managaer.ArbitragingList.ToList();
            if (!string.IsNullOrWhiteSpace(ComboSymbolID1))
            {
                // The first character of ComboSymbolID1 is dropped before comparing to BasketId,
                // the same prefix rule used for ServerCode in the cover-open commands.
                list = list.Where(p => p.BasketId == ComboSymbolID1.Substring(1)).ToList();
            }
            if (!string.IsNullOrWhiteSpace(Status))
            {
                // Status is parsed inside the predicate, so non-numeric text throws a
                // FormatException, but only when at least one row is being tested.
                list = list.Where(p => p.ArbitrageStatus == Convert.ToInt32(Status)).ToList();
            }
            // Unlike the two tests above, this one uses IsNullOrEmpty, so a whitespace-only
            // SymbolID still filters and drops its first character.
            if (!string.IsNullOrEmpty(SymbolID))
            {
                // FutureStkId is compared to SymbolID without its first character.
                list = list.Where(p => p.FutureStkId == SymbolID.Substring(1)).ToList();
            }
            ArbitragingList = new ObservableCollection<FSArbitraging>(list);
        }

        /// <summary>
        /// 补开现券
        /// </summary>
        public IControlCommand CoverOpenStockCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    // With no selected row, the command does nothing.
                    if (this.SelectedItem != null)
                    {
                        // Status 4 or higher is refused. SetArbitrageStatus stamps CloseBeginTime
                        // when status becomes 4.
                        if (this.SelectedItem.ArbitrageStatus >= 4)
                        {
                            MessageBox.Show("该笔套利状态不能进行补开现货的操作！", "提示信息", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            return;
                        }

                        // Account ids, number and basket come from the selected arbitrage.
                        // OrderFlag, ArbitrageStatus, Channel and Source are fixed values, the
                        // same as in CoverOpenFutureCommand.
                        FSArbTRDOrderREQ req = new FSArbTRDOrderREQ();
                        req.FutureInternalAcctId = SelectedItem.FutureInternalAcctId;
                        req.StockInternalAcctId = SelectedItem.StockInternalAcctId;
                        req.ArbitrageNo = SelectedItem.ArbitrageNo;
                        req.OrderFlag = 'N';
                        req.BasketName = SelectedItem.BasketName;
                        req.BasketId = SelectedItem.BasketId;
                        req.ArbitrageStatus = 0;
                        req.Channel = 'E';
                        req.Source = 'C';
                        req.FSArbOrderDetailsGroup = new FSArbTRDOrderREQ.FSArbOrderDetails();
                        // The basket is found by matching ServerCode without its first character
                        // against BasketId, the same prefix rule that Search uses. Without a match
                        // the command stops and says so.
                        var basketItems =
                            CustomComboSymbol.CustomComboSymbols.FirstOrDefault(p => p.ServerCode.Substring(1) == SelectedItem.BasketId)?.Items;
                        if (basketItems != null)
                        {
                            foreach (var item in basketItems)
                            {
                                if (item.Symbol != null)
                                {
                                    // A symbol is skipped only when it is suspended and its
                                    // SuspendedFlag is 'T'. A suspended symbol with any other flag
                                    // is still ordered.
                                    if (item.Symbol.Status == SymbolStatus.Suspension && item.Symbol.SuspendedFlag == 'T')
                                    {
                                        continue;
                                    }
                                    // A leg is ordered only when OrderQty times ExecuteQty is
                                    // positive, so a basket item with zero ExecuteQty adds
                                    // nothing.
                                    if (SelectedItem.OrderQty * item.ExecuteQty > 0)
                                    {
                                        // Each leg is a buy priced by SBuyPriceStrategy. Its
                                        // quantity is ExecuteQty times OrderQty, rounded by
                                        // RoundBuyQty. Example: ExecuteQty 300 and OrderQty 2 give
                                        // 600 before rounding.
                                        req.FSArbOrderDetailsGroup.Items.Add(new FSArbTRDOrderREQ.FSArbOrderDetails.FSArbOrderDetailsItem()
                                        {
                                            BSType = 'B',
                                            StkID = item.Symbol.Code,
                                            ExchID = item.Symbol.ExchID,
                                            OrderPrice = Convert.ToDouble(OrderPrice.GetStrategyPrice(item.Symbol, GlobalInfo.Config.SBuyPriceStrategy, 'B', item.ExecuteQty, 0).Item1),
                                            OrderQty = OrderQtyHelper.RoundBuyQty(item.ExecuteQty * SelectedItem.OrderQty, item.Symbol, UserHelper.GetQtyType()),
                                        });
                                    }
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("未找到该笔套利的现货组合！", "期现套利", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }

                        // When every leg was skipped, no order is sent and no message is shown.
                        if (req != null && req.FSArbOrderDetailsGroup.Items.Count > 0)
                        {
                            Tuple<OrderProxyInfo, FSArbTRDTradeOrderANS> info = null;
                            try
                            {
                                // GroupOrder returns the new order proxy with the server's answer.
                                // Any exception leaves info null, which skips the updates below.
                                info = Managaer.GroupOrder(req, OrderTypeInfo.S, true);
                            }
                            catch (RequestException ex)
                            {
                                // Error code "-1" is handled as a request timeout. The stock buy
                                // status is set to 0 and the order proxy is rebuilt through
                                // RequestTimeoutReFill, because the order may have reached the
                                // server anyway. Other RequestException codes only show their
                                // message.
                                if (ex.ErrorCode == "-1")
                                {
                                    // The helper sets the stock buy status on this arbitrage,
                                    // because the request contains 'B' legs.
                                    SetStockBuySellStatus(new List<FSArbTRDOrderREQ>() { req }, true, 0);
                                    RequestTimeoutReFill(new List<FSArbTRDOrderREQ>() { req }, true);
                                    MessageBox.Show(ex.Message, "期现套利", MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                                else
                                {
                                    MessageBox.Show(ex.Message, "期现套利", MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure that is not a RequestException is shown under its own
                                // title, and no status is changed.
                                MessageBox.Show(ex.Message, "创建下单代理失败", MessageBoxButton.OK, MessageBoxImage.Error);
                            }

                            // Holdings, view and status are updated only after GroupOrder
                            // succeeded.
                            if (info != null)
                            {
                                // listStockHolding is a deferred query over ArbStockHolding, run
                                // again by each ToList and First. A holding added below in one
                                // iteration is therefore found by First in that same iteration.
                                var listStockHolding = this.ArbStockHolding.Where(p => p.ArbitrageNo == req.ArbitrageNo);
                                FSArbitraging selectedArb = this.ArbitragingList.FirstOrDefault(p => p.ArbitrageNo == req.ArbitrageNo);
                                if (listStockHolding != null && selectedArb != null)
                                {
                                    foreach (var item in req.FSArbOrderDetailsGroup.Items)
                                    {
                                        var stkHolding = listStockHolding.ToList().FirstOrDefault(p => p.StkId == item.StkID);
                                        if (stkHolding != null)
                                        {
                                            // ShouldQty is overwritten with the newly ordered,
                                            // rounded quantity, not added to.
                                            stkHolding.ShouldQty = item.OrderQty;
                                        }
                                        else
                                        {
                                            // A missing holding is created with only its number,
                                            // exchange, code and ShouldQty set.
                                            this.ArbStockHolding.Add(new FSArbStockHolding() { ArbitrageNo = (int)req.ArbitrageNo, ExchId = item.ExchID, StkId = item.StkID, ShouldQty = item.OrderQty });
                                        }

                                        if (selectedArb.StockHolding != null)
                                        {
                                            var arbStkHolding = selectedArb.StockHolding.FirstOrDefault(p => p.StkId == item.StkID);
                                            if (arbStkHolding != null)
                                            {
                                                arbStkHolding.ShouldQty = item.OrderQty;
                                            }
                                            else
                                            {
                                                // First cannot come up empty here: the holding
                                                // either existed already or was added above in this
                                                // same iteration. That same object is then shared
                                                // with the arbitrage's StockHolding.
                                                selectedArb.StockHolding.Add(listStockHolding.First(p => p.StkId == item.StkID));
                                            }
                                        }
                                    }
                                }
                                // The view switches to the proxy tab and selects the new proxy.
                                // IsOnlyShowRunning follows the window's IsChecked value.
                                this.IsStockAvailable = false;
                                this.IsProxyItemTabSelected = true;
                                this.OrderInfoVisible = Visibility.Visible;
                                this.SelectedOrderProxy = info.Item1;
                                this.SelectedOrderProxy.IsOnlyShowRunning = IsChecked;
                                if (SelectedOrderProxy != null)
                                {
                                    SelectedOrderProxy.AutoFillBySetting(this.WithdrawTimeout);
                                }
                                FSArbTRDTradeOrderANS ans = info.Item2;
                                // The row is found again by the number in the answer, and its
                                // overall and stock-buy statuses go back to 0.
                                var arbitraging = this.ArbitragingList.FirstOrDefault(p => p.ArbitrageNo == (int)ans.ArbitrageNo);
                                if (arbitraging != null)
                                {
                                    arbitraging.ArbitrageStatus = 0;//套利状态设置为初始化
                                    arbitraging.StkBuyStatus = 0;
                                }

                                // The answer's batch serial is recorded for this arbitrage.
                                // Entries are only appended, so repeated cover orders add more
                                // entries.
                                this.BatchSerialList.Add(new FSArbBatchSerialNo() { ArbitragingNo = (int)ans.ArbitrageNo, BatchSerialNo = (long)ans.BatchSerialNo });

                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// 请求服务器端时设置状态
        /// </summary>
        /// <param name="requests"></param>
        /// <param name="status"></param>
        private void SetArbitrageStatus(List<FSArbTRDOrderREQ> requests, int status)
        {
            // Each request updates the row with the same arbitrage number. Rows not in the
            // current, possibly filtered, ArbitragingList are skipped.
            foreach (var request in requests)
            {
                var arbitraging = ArbitragingList.FirstOrDefault(p => p.ArbitrageNo == request.ArbitrageNo);
                if (arbitraging != null)
                {
                    arbitraging.ArbitrageStatus = status;
                    if (status == 4)
                    {
                        // CloseBeginTime uses local time and is stamped only when the new status
                        // is 4.
                        arbitraging.CloseBeginTime = DateTime.Now;
                    }
                }
            }
        }

        /// <summary>
        /// 请求服务器端时设置对应状态
        /// </summary>
        /// <param name="requests"></param>
        /// <param name="status"></param>
        private void SetStockBuySellStatus(List<FSArbTRDOrderREQ> requests, bool isBuy, int status)
        {
            foreach (var request in requests)
            {
                var arbitraging = ArbitragingList.FirstOrDefault(p => p.ArbitrageNo == request.ArbitrageNo);
                if (arbitraging != null)
                {
                    // A row changes only when its request has at least one 'B' leg. This test
                    // holds for both values of isBuy, which then chooses between buy and sell
                    // status.
                    if (request.FSArbOrderDetailsGroup.Where(p => p.BSType == 'B').Count() > 0)
                    {
                        if (isBuy)
                        {
                            arbitraging.StkBuyStatus = status;
                        }
                        else
                        {
                            arbitraging.StkSellStatus = status;
                        }
                    }
                }
            }
        }

        private void SetFutureOpenCloseStatus(List<FSArbTRDOrderREQ> requests, bool isOpen, int status)
        {
            foreach (var request in requests)
            {
                var arbitraging = ArbitragingList.FirstOrDefault(p => p.ArbitrageNo == request.ArbitrageNo);
                if (arbitraging != null)
                {
                    // A row changes only when its request has at least one 'O' leg, whichever of
                    // open or close status isOpen chooses.
                    if (request.FSArbOrderDetailsGroup.Where(p => p.BSType == 'O').Count() > 0)
                    {
                        if (isOpen)
                        {
                            arbitraging.FutOpenStatus = status;
                        }
                        else
                        {
                            arbitraging.FutCloseStatus = status;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds order proxies for requests whose answer did not arrive in time. The restorer
        /// gets the first future and stock account ids, the requests and the proxy list, and calls
        /// back for each restored proxy.
        /// </summary>
        private void RequestTimeoutReFill(List<FSArbTRDOrderREQ> requests, bool isArbitrageExisted)
        {
            Action<OrderProxyInfo> specifiedAction = o =>
            {
                // The callback keeps at most one proxy per arbitrage number; a new one is inserted
                // at the top. It selects the proxy and switches to the proxy tab even when one
                // already existed.
                if (!ArbitragingOrderProxys.Any(p => p.ArbitragingNo == o.ArbitragingNo))
                {
                    ArbitragingOrderProxys.Insert(0, o);
                }
                this.SelectedOrderProxy = o;
                IsProxyItemTabSelected = true;
            };
            OrderProxyRestorer restorer = new OrderProxyRestorer(FutureAcctID[0]
                , this.StockAcctID[0]
                , isArbitrageExisted
                , requests
                , specifiedAction
                , ArbitragingOrderProxys);
            restorer.Run();
        }

        /// <summary>
        /// 补开期券
        /// </summary>
        public IControlCommand CoverOpenFutureCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    if (this.SelectedItem != null)
                    {
                        // Same status gate as the stock cover: 4 or higher is refused.
                        if (this.SelectedItem.ArbitrageStatus >= 4)
                        {
                            MessageBox.Show("该笔套利状态不能进行补开期货的操作！", "提示信息", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            return;
                        }

                        FSArbTRDOrderREQ req = new FSArbTRDOrderREQ();
                        req.FutureInternalAcctId = SelectedItem.FutureInternalAcctId;
                        req.StockInternalAcctId = SelectedItem.StockInternalAcctId;
                        req.ArbitrageNo = SelectedItem.ArbitrageNo;
                        req.OrderFlag = 'N';
                        req.BasketName = SelectedItem.BasketName;
                        req.BasketId = SelectedItem.BasketId;
                        req.ArbitrageStatus = 0;
                        req.Channel = 'E';
                        req.Source = 'C';
                        req.FSArbOrderDetailsGroup = new FSArbTRDOrderREQ.FSArbOrderDetails();
                        // Same basket lookup as in CoverOpenStockCommand: ServerCode without its
                        // first character must equal BasketId.
                        var basketItems =
                            CustomComboSymbol.CustomComboSymbols
                            .FirstOrDefault(p => p.ServerCode.Substring(1) == SelectedItem.BasketId)?.Items;
                        if (basketItems != null)
                        {
                            foreach (var item in basketItems)
                            {
                                if (item.Symbol != null)
                                {
                                    // Each basket symbol is matched against every future holding
                                    // with the same code. A leg is made only when ShouldQty minus
                                    // FinishedQty is still positive, so fully filled holdings add
                                    // nothing.
                                    foreach (var itemHeld in SelectedItem.FutureHolding)
                                    {
                                        if (item.Symbol.Code == itemHeld.StkId)
                                        {
                                            if (itemHeld.ShouldQty - itemHeld.FinishedQty > 0)
                                            {
                                                // When SharesPerHand is 0, the quantity is the
                                                // outstanding amount times OrderQty. Otherwise it
                                                // is the outstanding amount times SharesPerHand
                                                // times OrderQty. Example:
                                                // ShouldQty 5, FinishedQty 2, SharesPerHand 1,
                                                // OrderQty 2 gives 6 before sell-lot rounding.
                                                req.FSArbOrderDetailsGroup.Items.Add(new FSArbTRDOrderREQ.FSArbOrderDetails.FSArbOrderDetailsItem()
                                                {
                                                    BSType = 'O',
                                                    StkID = item.Symbol.Code,
                                                    ExchID = item.Symbol.ExchID,
                                                    OrderPrice = Convert.ToDouble(OrderPrice.GetStrategyPrice(item.Symbol, GlobalInfo.Config.FSellPriceStrategy, 'O').Item1),
                                                    OrderQty = OrderQtyHelper
                                                        .RoundSellQty(itemHeld.SharesPerHand == 0
                                                        ? (itemHeld.ShouldQty - itemHeld.FinishedQty) * SelectedItem.OrderQty
                                                        : (itemHeld.ShouldQty - itemHeld.FinishedQty) * itemHeld.SharesPerHand * SelectedItem.OrderQty, item.Symbol, UserHelper.GetQtyType(), default(bool?)),
                                                });
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("未找到该笔套利的现货组合！", "期现套利", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }

                        // A failure of GroupOrder is shown and leaves info null, as is a cancelled
                        // confirmation, so the proxy and status updates below are skipped.
                        OrderManager manager = OrderManager.GetInstance(this);

                        Tuple<OrderProxyInfo, FSArbTRDTradeOrderANS> info = null;
                        try
                        {
                            // This path takes the order manager from OrderManager.GetInstance and
                            // calls the two-argument GroupOrder. It is called even when no leg was
                            // added, and no exception type gets the timeout refill.
                            info = manager.GroupOrder(req, OrderTypeInfo.S);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "期现套利", MessageBoxButton.OK, MessageBoxImage.Error);
                        }


                        // These view flags are set whether or not the order succeeded.
                        this.IsStockAvailable = false;
                        this.IsProxyItemTabSelected = true;
                        IsStockAvailable = false;
                        this.IsProxyItemTabSelected = true;
                        this.OrderInfoVisible = Visibility.Visible;

                        if (info != null)
                        {
                            // The proxy and status updates need a returned result.
                            this.SelectedOrderProxy = info.Item1;
                            this.SelectedOrderProxy.IsOnlyShowRunning = IsChecked;
                            if (SelectedOrderProxy != null)
                            {
                                SelectedOrderProxy.AutoFillBySetting(this.WithdrawTimeout);
                            }
                            FSArbTRDTradeOrderANS ans = info.Item2;

                            var arbitraging = this.ArbitragingList.FirstOrDefault(p => p.ArbitrageNo == (int)ans.ArbitrageNo);
                            if (arbitraging != null)
                            {
                                // The overall status and the future open status go back to 0.
                                // Unlike the stock path, the batch serial is recorded only when
                                // the row is found.
                                arbitraging.ArbitrageStatus = 0;//套利状态设置为初始化
                                arbitraging.FutOpenStatus = 0;

                                BatchSerialList.Add(new FSArbBatchSerialNo { ArbitragingNo = (int)ans.ArbitrageNo, BatchSerialNo = (long)ans.BatchSerialNo });
                            }
                        }
                    }
                });
            }
        }
    }
}
