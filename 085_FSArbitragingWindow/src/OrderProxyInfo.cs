/*
 * Merges one or more batch orders of an arbitrage into a single view model for a WPF window. It
 * collects the items of every ArbitragingOrderProxyInfo added to OrderInfo, then recomputes the
 * bound totals, progress widths, per-item status codes and button states, and runs manual and
 * automatic withdraw-and-refill of unfilled legs. Order-record events from the stock and future
 * accounts are filtered by user, order mode, account and BatchList, then applied on a thread-pool
 * thread to the shared arbitrage's holdings, fees, cost and status. Automatic filling runs on its
 * own thread, started by AutoFill and ended by StopAutoFill, by timeout or when no candidates
 * remain. The IsFilling flag, taken under canfillorderlock, keeps the manual, automatic and
 * event-driven fill paths from submitting at the same time.
 */
using System;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Threading;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

using QuadeRia.Common;
using Cubic.Quotation;
using Cubic.Trade;
using Cubic.GlobalInfo;
using QuadeRia.Common.Helpers;
using Cubic.Business;

namespace FSArbitragingWindow
{    
    /// <summary>
    /// 下单代理信息集合
    /// （批量订单信息，可以是与单子对应，也可以是子单组对应（子单组中除了票据金额和操作方向外，源目的证券代码、数量等信息都一致））
    /// </summary>
    public class OrderProxyInfo: INotifyPropertyChanged
    {
        /// <summary>
        /// References to the shared DataManager collections, taken in the constructors. Holding
        /// rows created during timeout refilling are added to StockHolding and FutureHolding and
        /// also to the arbitrage's own holding collections.
        /// </summary>
        private ObservableCollection<FSArbitraging> ArbitragingList;
        private ObservableCollection<FSArbStockHolding> StockHolding;
        private ObservableCollection<FSArbFutureHolding> FutureHolding;

        /// <summary>
        /// Cache for GetArbitraging. It is reused while its ArbitrageNo matches the requested
        /// number and is replaced by a fresh lookup otherwise.
        /// </summary>
        private FSArbitraging Arbitraging;

        /// <summary>
        /// Set by InitializeRecordChangedEvent. OrderRecordChanged drops any record whose
        /// InternalAcctId matches neither of these two accounts.
        /// </summary>
        private long FutureInternalAccountId;
        private long StockInternalAccountId;
        /// <summary>
        /// Start time of the current automatic run, set in AutoFill. TimerProc compares it against
        /// WithdrawTimeout to decide when to stop.
        /// </summary>
        private DateTime Now;
        /// <summary>
        /// Timeout in seconds. TimerProc multiplies it by 1000 before comparing with elapsed
        /// milliseconds.
        /// </summary>
        private int WithdrawTimeout;
        /// <summary>
        /// Worker thread running TimerProc. Each AutoFill call assigns a new thread here.
        /// </summary>
        private Thread thread;
        /// <summary>
        /// Submission guard shared by the DS-triggered refill in Proxy_OrderItemUpdate, by
        /// TimerProc and by FillOrder. Each path sets it under canfillorderlock and skips its
        /// refill if it finds the flag already set.
        /// </summary>
        private bool IsFilling;
        /// <summary>
        /// Once a fill or withdraw throws, this flag makes every later commit, DS refill and
        /// automatic withdraw in this instance skip sending. Nothing in this class clears it.
        /// </summary>
        private bool IsException;
        /// <summary>
        /// canfillorderlock guards only the check-and-set of IsFilling. autofilllock serializes the
        /// IsAutoFill and IsAllComplete setters, which both change the same button-enable flags.
        /// </summary>
        private object canfillorderlock = new object();
        private object autofilllock = new object();

        /// <summary>
        /// Builds the group from a batch number alone. It looks up the arbitrage mapped to that
        /// batch in DataManager.BatchSerialNo and subscribes to account record events only when
        /// that arbitrage is found. Unlike the three-argument constructor, it does not register the
        /// batch with GlobalInfo.
        /// </summary>
        public OrderProxyInfo(long batchSerialNo)
        {
            // The handler must be attached before any proxy is added to OrderInfo, because items
            // are merged only by this CollectionChanged handler.
            OrderInfo.CollectionChanged += OrderInfo_CollectionChanged;

            // Init and Update both point to SubProxy_Update, so the first quote snapshot and each
            // later tick both recompute the displayed totals.
            SubProxy.Init = SubProxy_Update;
            SubProxy.Update = SubProxy_Update;

            ArbitragingList = DataManager.ArbitragingList;
            StockHolding = DataManager.ArbStockHolding;
            FutureHolding = DataManager.ArbFutureHolding;

            // BatchList decides which order records and item updates this instance accepts. The
            // Contains check keeps a batch from being listed twice.
            if (!BatchList.Contains(batchSerialNo))
            {
                BatchList.Add(batchSerialNo);
            }

            BatchSerialNo = batchSerialNo;
            // If the batch has no mapping, FirstOrDefault yields 0 and the arbitrage is then
            // searched with number 0. When that finds nothing, no account events are hooked.
            var arbitragingNo = DataManager.BatchSerialNo.Where(p=>p.BatchSerialNo==batchSerialNo).Select(x=>x.ArbitragingNo).FirstOrDefault();
            var item = ArbitragingList.FirstOrDefault(p=>p.ArbitrageNo == arbitragingNo);
            if (item != null)
            {
                InitializeRecordChangedEvent(item.StockInternalAcctId, item.FutureInternalAcctId);
            }
        }

        /// <summary>
        /// Builds the group with explicit stock and future internal account IDs. It subscribes to
        /// both accounts' record events and registers the batch with GlobalInfo for automatic
        /// refilling.
        /// </summary>
        public OrderProxyInfo(long batchSerialNo, long stockInternalAcctId, long futureInternalAcctId)
        {
            OrderInfo.CollectionChanged += OrderInfo_CollectionChanged;

            SubProxy.Init = SubProxy_Update;
            SubProxy.Update = SubProxy_Update;

            ArbitragingList = DataManager.ArbitragingList;
            StockHolding = DataManager.ArbStockHolding;
            FutureHolding = DataManager.ArbFutureHolding;

            if (!BatchList.Contains(batchSerialNo))
            {
                BatchList.Add(batchSerialNo);
            }
            BatchSerialNo = batchSerialNo;
            InitializeRecordChangedEvent(stockInternalAcctId, futureInternalAcctId);

            // 将需要自动补单的批量委托单序号添加到管理委托单序号的集合里
            GlobalInfo.AddBatchSerialNo(batchSerialNo);
        }

        /// <summary>
        /// Extends the set of batches whose records and item updates this instance processes, for
        /// example when refill batches are added to the same arbitrage.
        /// </summary>
        public void AddBatchList(long batchSerialNo)
        {
            if (!BatchList.Contains(batchSerialNo))
            {
                BatchList.Add(batchSerialNo);
            }
        }
        /// <summary>
        /// When true, OrderRecordChanged appends recalled items and creates missing holding rows.
        /// RefreshFutureHolding and RefreshStockHoding also copy their figures into the arbitrage's
        /// holding rows.
        /// </summary>
        public bool IsTimeoutFilling { get; set; }
        /// <summary>
        /// Stores both account IDs and attaches OrderRecordChanged to the RecordChgEvent of the
        /// account object returned for each ID.
        /// </summary>
        private void InitializeRecordChangedEvent(long stkInternalAcctId, long futInternalAcctId)
        {
            FutureInternalAccountId = futInternalAcctId;
            StockInternalAccountId = stkInternalAcctId;
            var futureAcct = TradeCenter.TraCenter.GetAcctID(FutureInternalAccountId);
            futureAcct.RecordChgEvent += OrderRecordChanged;
            var stockAcct = TradeCenter.TraCenter.GetAcctID(StockInternalAccountId);
            stockAcct.RecordChgEvent += OrderRecordChanged;
        }

        /// <summary>
        /// On Add, the first proxy that supplies them sets the arbitrage number and basket name,
        /// each added proxy overwrites the status, and its item and state events are hooked and its
        /// items appended. On Remove, the proxy's items are taken out of both lists and its events
        /// are unhooked. Other collection actions are ignored.
        /// </summary>
        private void OrderInfo_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                if (e.NewItems == null)
                {
                    return;
                }
                foreach (var item in e.NewItems)
                {
                    if (item != null && item is ArbitragingOrderProxyInfo)
                    {
                        // Only set while still 0, so the first added proxy defines ArbitragingNo
                        // for the whole group and all holding lookups.
                        if (ArbitragingNo == 0)
                        {
                            ArbitragingNo = (item as ArbitragingOrderProxyInfo).ArbitragingNo;
                        }

                        // Overwritten by every added proxy, so the last one added wins.
                        ArbitragingStatus = (item as ArbitragingOrderProxyInfo).ArbitragingStatus;

                        if (string.IsNullOrEmpty(basketName))
                        {
                            BasketName = (item as ArbitragingOrderProxyInfo).BasketName;
                        }
                        (item as ArbitragingOrderProxyInfo).Proxy.OrderItemUpdate += Proxy_OrderItemUpdate;
                        (item as ArbitragingOrderProxyInfo).Proxy.StateChanged += Proxy_StateChanged;
                    }

                    // Items are appended without duplicate checks. Adding the same proxy twice
                    // would list its items twice.
                    UpdateItems(AllOrderProxyItems, (item as ArbitragingOrderProxyInfo).AllOrderProxyItems);
                    UpdateItems(RunningItems, (item as ArbitragingOrderProxyInfo).RunningItems);
                }

                // Example: with two proxies, one in state '2' and one in state '1', All is false,
                // so AllSelect becomes true and IsAllComplete false. That re-enables the AutoFill
                // button unless a run is already active.
                if (OrderInfo.All(p => p.Proxy.State == '2'))
                {
                    AllSelect = false;
                    IsAllComplete = true;
                }
                else
                {
                    AllSelect = true;
                    IsAllComplete = false;
                }
                // RefreshState recomputes each item's status and then the buttons. RefreshInfo
                // recomputes the amounts and bar widths.
                RefreshState();
                RefreshInfo();
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                if (e.OldItems == null)
                {
                    return;
                }
                // Items are removed by reference from both merged lists, matching the references
                // that UpdateItems appended.
                foreach (var item in e.OldItems)
                {
                    foreach(var temp in (item as ArbitragingOrderProxyInfo).AllOrderProxyItems)
                    {
                        AllOrderProxyItems.Remove(temp);
                    }
                    foreach (var temp in (item as ArbitragingOrderProxyInfo).RunningItems)
                    {
                        RunningItems.Remove(temp);
                    }

                    (item as ArbitragingOrderProxyInfo).Proxy.OrderItemUpdate -= Proxy_OrderItemUpdate;
                    (item as ArbitragingOrderProxyInfo).Proxy.StateChanged -= Proxy_StateChanged;
                }               

                RefreshState();
                RefreshInfo();
            }  
        }

        /// <summary>
        /// Handles item updates from each proxy. A matched item gets its last price, running-list
        /// membership and status refreshed. An unmatched one can trigger an immediate refill while
        /// auto-fill is on. Button state and arbitrage status are refreshed after either branch.
        /// </summary>
        private void Proxy_OrderItemUpdate(object o, OrderItemUpdateEventArgs arg)
        {
                // Updates for batches not in BatchList are ignored entirely, including the refresh
                // at the end.
                if (!BatchList.Contains(arg.OrderRecord.BatchSerialNo))
                {
                    return;
                }

                // Matched by stock code plus batch number, so the same code in two batches maps to
                // two separate rows.
                var updateProxy = AllOrderProxyItems.OfType<ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem>().FirstOrDefault(x => x.Item.StkId == arg.OrderItem.StkId && x.BatchSerialNo == arg.OrderRecord.BatchSerialNo);
                if (updateProxy != null)
                {
                    // A non-blank MktOrderFlag marks a market order. The shown price is then the
                    // value that two chained GlobalConst lookups return, keyed by the exchange and
                    // the flag, instead of the numeric order price.
                    if (arg.OrderRecord.MktOrderFlag != ' ')
                    {
                        updateProxy.LastOrderPrice = GlobalConst.TransGlobalConstById(GlobalConst.TransGlobalConstById("Exch_Mkt", updateProxy.Item.Symbol.ExchID.ToString()), arg.OrderRecord.MktOrderFlag.ToString());
                    }
                    else
                    {
                        updateProxy.LastOrderPrice = arg.OrderRecord.OrderPrice;
                    }
                    
                    // RunningItems is bound to the UI, so completed items are removed from it
                    // through the dispatcher. They are then unchecked and locked so that AllSelect
                    // and IsAutoFill no longer change their check state.
                    if (updateProxy.Item.IsComplete)
                    {
                        lock (syncRoot)
                        {
                            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                        {
                            //从未撤委托中移除 
                            RunningItems.Remove(updateProxy);
                        }));
                        }
                        updateProxy.IsChecked = false;
                        updateProxy.IsCheckedChangeEnable = false;
                        updateProxy.Status = '2';
                    }

                    // The checks run in priority order: failed split, then fillable, then
                    // withdrawable. The last branch resets an item to '1' only when it is not
                    // complete, so a completed item matching none of the first three keeps '2'.
                    if (updateProxy.Item != null && updateProxy.Item.SplitOrderIsFaild())
                    {
                        updateProxy.Status = '3';
                        updateProxy.ItemStatus = "F";
                    }
                    else if (updateProxy.Item != null && updateProxy.Item.CanFillOrder())
                    {
                        updateProxy.Status = '5';//(补单状态)
                        updateProxy.ItemStatus = "F";
                    }
                    else if (updateProxy.Item != null && updateProxy.Item.CanWithdrawOrder(true))
                    {
                        updateProxy.Status = '4';//(可撤单状态)
                        updateProxy.ItemStatus = "W";
                    }
                    else if (!updateProxy.Item.IsComplete)
                    {
                        updateProxy.Status = '1';
                        updateProxy.ItemStatus = "N";
                    } 
                }
                else
                {
                    // Fallback lookup by item reference, used only for the automatic refill path
                    // below.
                    var fillProxy = AllOrderProxyItems.OfType<ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem>().FirstOrDefault(x => x.Item == arg.OrderItem);
                    // Requires an active auto-fill run and an item passing the current filter.
                    // Disabling the AutoFill button here keeps it off while refills are in
                    // progress.
                    if (IsAutoFill && fillProxy != null && FilterPredicate(fillProxy))
                    {                        
                        IsAutoFillEnable = false;
                        #region 委托已被排挡，可以补单

                        // Only records with status code "DS" trigger an immediate refill here.
                        // Other statuses fall through to the refresh calls.
                        if (arg.OrderRecord.StatusCode == "DS")
                        {
                            // If TimerProc or FillOrder already holds IsFilling, this update
                            // returns without refilling and also skips the RefreshButtonState and
                            // RefreshArbitrageStatus calls at the end of the method.
                            lock (canfillorderlock)
                            {
                                if (IsFilling)
                                    return;
                                IsFilling = true;
                            }
                            try
                            {
                                if (!IsException)
                                {
                                    // Futures whose side's strategy is "MP" are refilled at
                                    // market, with price 0 and flag 'A'. Stocks get a limit price
                                    // from GetPrice for the remaining DiffQty. A future whose
                                    // strategy is not "MP" matches no branch, so no order is sent
                                    // for it here.
                                    if (arg.OrderItem.Symbol.SymbolType == SymbolType.Future && arg.OrderItem.BSType == 'B'
                                        && GlobalInfo.Config.FBuyPriceStrategy == "MP")
                                    {
                                        arg.OrderItem.FillOrder(OrderPriceType.MarketOrder, 0, 'A');
                                    }
                                    else if (arg.OrderItem.Symbol.SymbolType == SymbolType.Future && arg.OrderItem.BSType == 'S'
                                        && GlobalInfo.Config.FSellPriceStrategy == "MP")
                                    {
                                        arg.OrderItem.FillOrder(OrderPriceType.MarketOrder, 0, 'A');
                                    }
                                    else if (arg.OrderItem.Symbol.SymbolType == SymbolType.Stock && arg.OrderItem.BSType == 'B')
                                    {
                                        arg.OrderItem.FillOrder(OrderPriceType.LimitOrder,
                                            GetPrice(arg.OrderItem.Symbol, arg.OrderItem.BSType, arg.OrderItem.DiffQty),
                                            ' ');
                                    }
                                    else if (arg.OrderItem.Symbol.SymbolType == SymbolType.Stock && arg.OrderItem.BSType == 'S')
                                    {
                                        arg.OrderItem.FillOrder(OrderPriceType.LimitOrder,
                                            GetPrice(arg.OrderItem.Symbol, arg.OrderItem.BSType, arg.OrderItem.DiffQty),
                                            ' ');
                                    }
                                    // Storing the refill time restarts the withdraw interval that
                                    // IsNeedWithdrawAndOrder measures for this item.
                                    var proxyItem = AllOrderProxyItems.FirstOrDefault(x => x is ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem ? (x as ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem).Item == arg.OrderItem : false) as ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem;
                                    if (proxyItem != null)
                                    {
                                        //记录补单时间
                                        proxyItem.LastFillTime = DateTimeHelper.Now;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // After a failure IsException blocks every later refill and
                                // withdraw in this instance. The message box appears on whichever
                                // thread raised the update.
                                IsException = true;
                                MessageBox.Show(ex.Message, "警告", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                            finally
                            {
                                // Runs after success or failure, so IsFilling is never left set by
                                // this path.
                                IsFilling = false;
                            }
                            #endregion
                        }
                    }
                }

                RefreshButtonState();
                RefreshArbitrageStatus();
        }

        /// <summary>更新套利状态</summary>
        private void RefreshArbitrageStatus()
        {
            FSArbitraging arbitraging = GetArbitraging(ArbitragingNo);

            var allItems = AllOrderProxyItems.OfType<ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem>().ToList();
            int sfs = allItems.FindAll(p => p.SFFlag == 'S' && p.Item.BSType == 'B').Count;
            int sss = allItems.FindAll(p => p.SFFlag == 'S' && p.Item.BSType == 'S').Count;
            int fbs = allItems.FindAll(p => p.SFFlag == 'F' && p.Item.BSType == 'B').Count;
            int fss = allItems.FindAll(p => p.SFFlag == 'F' && p.Item.BSType == 'S').Count;

            // Example: three stock-buy items with all three complete give sfs = 3 and sfsc = 3, so
            // StkBuyStatus becomes 1. With two complete, sfsc = 2 and the status is left
            // unchanged. Since sfsc cannot exceed sfs, the test only passes on equality.
            int sfsc = allItems.FindAll(p => p.SFFlag == 'S' && p.Item.BSType == 'B' && p.Item.IsComplete).Count;
            int sssc = allItems.FindAll(p => p.SFFlag == 'S' && p.Item.BSType == 'S' && p.Item.IsComplete).Count;
            int fbsc = allItems.FindAll(p => p.SFFlag == 'F' && p.Item.BSType == 'B' && p.Item.IsComplete).Count;
            int fssc = allItems.FindAll(p => p.SFFlag == 'F' && p.Item.BSType == 'S' && p.Item.IsComplete).Count;

            if (arbitraging != null)
            {
                if (sfs > 0 && sfs <= sfsc)
                {
                    arbitraging.StkBuyStatus = 1;
                }
                if (sss > 0 && sss <= sssc)
                {
                    arbitraging.StkSellStatus = 1;
                }
                if (fbs > 0 && fbs <= fbsc)
                {
                    arbitraging.FutCloseStatus = 1;
                }
                if (fss > 0 && fss <= fssc)
                {
                    arbitraging.FutOpenStatus = 1;
                }

                // Reaching status 1 requires both opening legs, the stock buy and the future sell,
                // to be 1 while the arbitrage is still at 0.
                if (arbitraging.ArbitrageStatus == 0 && arbitraging.StkBuyStatus == 1 && arbitraging.FutOpenStatus == 1)
                {
                    arbitraging.ArbitrageStatus = 1;
                    ArbitragingStatus = 1;
                }
                else if (arbitraging.ArbitrageStatus >= 4)
                {
                    // For status 4 and above, both closing legs must be 1 or -1 before the
                    // remaining holdings decide between 5 and 6.
                    if ((arbitraging.StkSellStatus == -1 || arbitraging.StkSellStatus == 1) && (arbitraging.FutCloseStatus == -1 || arbitraging.FutCloseStatus == 1))
                    {
                        var stkHoldCounts = 0;
                        if (StockHolding != null)
                        {
                            // Counts this arbitrage's holding rows that still have a positive
                            // CurrentQty. A result of 0 for both stocks and futures leads to
                            // status 6, otherwise to 5.
                            stkHoldCounts = arbitraging.StockHolding.Where(p => p.ArbitrageNo == ArbitragingNo && p.CurrentQty > 0).Count();
                        }
                        var fuHoldCounts = 0;
                        if (FutureHolding != null)
                        {
                            fuHoldCounts = arbitraging.FutureHolding.Where(p => p.ArbitrageNo == ArbitragingNo && p.CurrentQty > 0).Count();
                        }

                        // Any leg still at 0 stops the transition, even when both closing legs are
                        // done.
                        if (arbitraging.StkBuyStatus == 0 || arbitraging.StkSellStatus == 0 || arbitraging.FutOpenStatus == 0 || arbitraging.FutCloseStatus == 0)
                        {
                            return;
                        }

                        if (stkHoldCounts <= 0 && fuHoldCounts <= 0)
                        {
                            arbitraging.ArbitrageStatus = 6;
                            ArbitragingStatus = 6;
                        }
                        else
                        {
                            arbitraging.ArbitrageStatus = 5;
                            ArbitragingStatus = 5;
                        }
                    }
                }
                else if (arbitraging.ArbitrageStatus == 2)
                {
                    // Moving from 2 to 3 needs all four legs at 1 or -1.
                    if ((arbitraging.StkBuyStatus == -1 || arbitraging.StkBuyStatus == 1) && (arbitraging.FutOpenStatus == -1 || arbitraging.FutOpenStatus == 1) && (arbitraging.StkSellStatus == -1 || arbitraging.StkSellStatus == 1) && (arbitraging.FutCloseStatus == -1 || arbitraging.FutCloseStatus == 1))
                    {
                        arbitraging.ArbitrageStatus = 3;
                        ArbitragingStatus = 3;
                    }
                }
            }
        }
        
        /// <summary>
        /// Refreshes totals and statuses on every proxy state change. When every proxy reports
        /// state '2', the group is marked complete and takes its status from the arbitrage. Unlike
        /// the Add handler, it does not mark the group incomplete otherwise.
        /// </summary>
        private void Proxy_StateChanged(object arg1, StateChangedEventArgs arg2)
        {
            RefreshInfo();
            RefreshState();
            if (OrderInfo.All(p => p.Proxy.State == '2'))
            {
                AllSelect = false;
                IsAllComplete = true;
                var arbitraging = GetArbitraging(ArbitragingNo);
                if (arbitraging != null)
                {
                    ArbitragingStatus = arbitraging.ArbitrageStatus;
                }
            }
        }

        /// <summary>
        /// Turns one order record into a recalled refill item. The record is passed through
        /// DefaultRearrangeRecordFunc and the first resulting pair becomes a FillType.Recall item
        /// with order mode 14, registered on the last proxy in OrderInfo. It returns null when the
        /// rearrangement yields nothing.
        /// </summary>
        private BatchOrderProxyItemInfo CreateBatchOrderPorxyItemInfo(OrderRecordBase orderRecord)
        {
            //补单        
            var paragraphRecords = BatchOrderProxy.DefaultRearrangeRecordFunc(new List<OrderRecordBase>() { orderRecord });
            if (paragraphRecords.Count > 0)
            {
                // The BasketOrder is created only to supply the Order argument for the new item.
                BasketOrder basketOrder = new BasketOrder();
                var orderItem = paragraphRecords.FirstOrDefault().Item1;
                var item = new BatchOrderProxyItemInfo(orderItem, FillType.Recall, basketOrder.Order, 14);
                OrderInfo.LastOrDefault().Proxy.AddRecalledItem(item, orderItem, paragraphRecords.FirstOrDefault().Item2);
                return item;
            }
            return null;
        }

        /// <summary>
        /// Appends only ArbitragingOrderProxyItem entries. Other subclasses of the base type are
        /// not copied into the merged lists.
        /// </summary>
        private void UpdateItems(ICollection<ArbitragingOrderProxyItemBase> baseCollection, ICollection<ArbitragingOrderProxyItemBase> changedCollection)
        {
            foreach (var item in changedCollection.OfType<ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem>())
            {
                baseCollection.Add(item);
            }
        }

        /// <summary>
        /// Merges refill items by stock code and exchange. A matching base entry is replaced only
        /// when its OrigOrderItem is null, meaning it is not itself a refill. Codes with no match
        /// are appended. Example: the base holds an original entry for a code and a recalled item
        /// for that code arrives, so the original is swapped out. If the base entry is already a
        /// refill, it stays and the new item is dropped.
        /// </summary>
        private void UpdateFillItems(ICollection<ArbitragingOrderProxyItemBase> baseCollection, ICollection<ArbitragingOrderProxyItemBase> changedCollection)
        {
            foreach (var changedItem in changedCollection.OfType<ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem>())
            {
                // The base snapshot is rebuilt for each changed item, so items added earlier in
                // this loop are matched by later ones.
                List<ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem> items = baseCollection.OfType<ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem>().ToList();
                var baseItem = items.FirstOrDefault(p => p.Item.StkId == changedItem.Item.StkId && p.Item.ExchID == changedItem.Item.ExchID);
                if (baseItem != null)
                {
                    if (baseItem.Item.OrigOrderItem == null)
                    {
                        baseCollection.Remove(baseItem);
                        baseCollection.Add(changedItem);
                    }
                }
                else
                {
                    baseCollection.Add(changedItem);
                }
            }
        }

        /// <summary>
        /// 订单记录改变事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OrderRecordChanged(object sender, RecordChgEventArgs e)
        {
            // Records pass only if they belong to the current user's AuthCode, have order mode 14
            // (the mode CreateBatchOrderPorxyItemInfo uses), come from one of the two stored
            // accounts, and come from a batch in BatchList. Every other record is ignored.
            if (e == null || e.Record == null)
            {
                return;
            }
            if (e.Record.AuthCode != GlobalContext.UserContext.AuthCode)
            {
                return;
            }

            if (e.Record.OrderMode != 14)
            {
                return;
            }

            if (e.Record.InternalAcctId != FutureInternalAccountId && e.Record.InternalAcctId != StockInternalAccountId)
            {
                return;
            }

            if (!BatchList.Contains(e.Record.BatchSerialNo))
            {
                return;
            }

            // During timeout refilling, each qualifying record becomes a recalled item on the UI
            // thread, under the SyncRoot of AllOrderProxyItems. BatchList is checked again inside
            // the lock, and both merged lists go through UpdateFillItems, so the refill replaces
            // the original row.
            if (IsTimeoutFilling)
            {
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                    {
                        lock (((System.Collections.ICollection)AllOrderProxyItems).SyncRoot)
                        {
                            if (BatchList.Contains(e.Record.BatchSerialNo))
                            {
                                var item = CreateBatchOrderPorxyItemInfo(e.Record);
                                var order = OrderInfo.LastOrDefault();
                                if (order != null && item != null)
                                {
                                    order.AddOrderItems(new List<BatchOrderProxyItemInfo>() { item });
                                    UpdateFillItems(AllOrderProxyItems, order.AllOrderProxyItems);
                                    UpdateFillItems(RunningItems, order.RunningItems);
                                }
                            }
                        }
                    }));
            }

            // Without an arbitrage there are no holdings to update, so no further processing
            // happens for this record.
            var arbitraging = GetArbitraging(ArbitragingNo);
            if (arbitraging == null)
            {
                return;
            }

            //对应成交后需要重新计算
            ThreadPool.QueueUserWorkItem(x =>
            {
                // ExchID 'F' selects the futures path, the same test that AutoFillBySetting uses
                // to tell futures from stocks.
                if (e.Record.ExchID != 'F')//不是期货              
                {
                    if (StockHolding != null)
                    {
                        // During timeout refilling, a missing stock holding row for this arbitrage
                        // and code is created. It is added to the shared list and, if no row with
                        // that code exists there yet, to the arbitrage's own list, which
                        // OrderChangedImpl searches.
                        if (IsTimeoutFilling)
                        {
                            Predicate<FSArbStockHolding> match = null;
                            FSArbStockHolding stock = null;

                            lock (((System.Collections.ICollection)StockHolding).SyncRoot)
                            {
                                stock = StockHolding.ToList<FSArbStockHolding>().Find(match = (p) =>
                                {
                                    return p.ArbitrageNo == ArbitragingNo && p.ExchId != 'F' && p.StkId == e.Record.StkId;
                                });
                                if (stock == null)
                                {
                                    stock = CreateStockHolding(e.Record, arbitraging);
                                    StockHolding.Add(stock);
                                    if (!arbitraging.StockHolding.Any(p =>
                                        {
                                            return p.ExchId != 'F' && p.StkId == stock.StkId;
                                        }))
                                    {
                                        arbitraging.StockHolding.Add(stock);
                                    }
                                }
                            }
                        }
                        // Rows may be created above even without a fill, but holdings and totals
                        // change only when the record reports a positive KnockQty.
                        if (e.Record.KnockQty > 0)
                        {
                            OrderChangedImpl(e.Record);
                            RefreshInfo();
                        }
                    }
                }
                else if (FutureHolding != null)
                {
                    // Same creation step as the stock path, here for the future holding of this
                    // arbitrage and contract.
                    if (IsTimeoutFilling)
                    {
                        Predicate<FSArbFutureHolding> match = null;
                        FSArbFutureHolding future = null;

                        lock (((System.Collections.ICollection)FutureHolding).SyncRoot)
                        {
                            future = FutureHolding.ToList<FSArbFutureHolding>().Find(match = (p) =>
                            {
                                return p.ArbitrageNo == ArbitragingNo && p.ExchId == 'F' && p.StkId == e.Record.StkId;
                            });
                            if (future == null && arbitraging != null)
                            {
                                future = CreateFutureHolding(e.Record, arbitraging);
                                FutureHolding.Add(future);
                                if (!arbitraging.FutureHolding.Any(p =>
                                {
                                    return p.ExchId == 'F' && p.StkId == future.StkId;
                                }))
                                {
                                    arbitraging.FutureHolding.Add(future);
                                }
                            }
                        }
                    }
                    if (e.Record.KnockQty > 0)
                    {
                        OrderChangedImpl(e.Record);
                        RefreshInfo();
                    }
                }

                // Runs after each processed record, so button enablement and arbitrage status
                // follow every fill.
                RefreshButtonState();
                RefreshArbitrageStatus();
            });
        }

        /// <summary>计算套利信息</summary>
        /// <param name="orderRecord"></param>
        private void OrderChangedImpl(OrderRecordBase orderRecord)
        {
            // Batch 0 is rejected even if it is listed. The holding row is looked up by code in
            // the arbitrage's own collections, not in the shared DataManager lists.
            if (BatchList.Contains(orderRecord.BatchSerialNo) && orderRecord.BatchSerialNo != 0)
            {
                FSArbitraging arbitraging = GetArbitraging(ArbitragingNo);

                if (arbitraging == null)
                {
                    return;
                }

                if (orderRecord.ExchID != 'F')
                {
                    if (arbitraging.StockHolding != null)
                    {
                        FSArbStockHolding stock = arbitraging.StockHolding.FirstOrDefault(p => p.StkId == orderRecord.StkId);
                        if (orderRecord.KnockQty > 0 && stock != null )
                        {
                            RefreshStockHoding(orderRecord, arbitraging, stock);
                        }
                    }
                }
                else
                {
                    if (arbitraging.FutureHolding != null)
                    {
                        FSArbFutureHolding future = arbitraging.FutureHolding.FirstOrDefault(p => p.StkId == orderRecord.StkId);
                        if (orderRecord.KnockQty > 0 && future != null )
                        {
                            RefreshFutureHolding(orderRecord, arbitraging, future);
                            // An opening sell fill on a future records that contract as the
                            // arbitrage's FutureStkId.
                            if (orderRecord.BSType == 'S' && orderRecord.OCFlag == 'O')
                            {
                                arbitraging.FutureStkId = orderRecord.StkId;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the cached arbitrage when its number matches. Otherwise it searches
        /// ArbitragingList and caches the result, which may be null. It returns null when
        /// ArbitragingList is null. The search uses the ArbitragingNo property, which every caller
        /// passes in.
        /// </summary>
        private FSArbitraging GetArbitraging(int arbitragingNo)
        {
            if (ArbitragingList != null)
            {
                if (Arbitraging != null && Arbitraging.ArbitrageNo == arbitragingNo)
                {
                    return Arbitraging;
                }
                Arbitraging = ArbitragingList.FirstOrDefault(p => p.ArbitrageNo == ArbitragingNo);
                return Arbitraging;
            }
            return null;
        }

        /// <summary>
        /// 刷新期货持仓信息
        /// </summary>
        /// <param name="orderRecord"></param>
        private void RefreshFutureHolding(OrderRecordBase orderRecord, FSArbitraging arbitraging, FSArbFutureHolding future)
        {
            double closeAmt = 0, fee = 0;
            var closeOrders = GetArbitrageOrders(future.StkId, future.ExchId, orderRecord.BSType, orderRecord.OCFlag);
            long knockQty = closeOrders.Sum(x => x.TotalKnockQty);
            double knockAmt = closeOrders.Sum(x => x.TotalKnockAmt);
            double totalTradeAmt = closeOrders.Sum(x => x.TotalReckoningAmt);
            double totalTransFee = closeOrders.Sum(x => x.TotalCommission);

            if (orderRecord.OCFlag == 'O')
            {
                lock (syncRoot)
                {
                    //更新持仓之前，保持最新的数量 
                    var qty = knockQty - future.TodayOpenQty;
                    var amt = knockAmt - future.TodayOpenAmt;
                    var openfee = totalTransFee + future.YDOpenFee - future.TotalOpenFee;
                    // Weighted cost per lot. amt enters unscaled, while the held quantity is
                    // scaled by ContractTimes. Example: 2 lots at 4000 with multiplier 300, plus 3
                    // new lots with amt 3,612,000, gives (3,612,000 + 2,400,000) / (5 × 300) =
                    // 4008.
                    if (future.CurrentQty + qty > 0)
                    {
                        future.FutureCostPrice = (amt + future.CurrentQty * future.FutureCostPrice * future.Symbol.ContractTimes) / ((future.CurrentQty + qty) * future.Symbol.ContractTimes);
                    }

                    // The margin for the new lots uses the "SPEC" margin setting of the contract
                    // found by exchange plus code. FeeType '0' takes the rate branch: for example
                    // 3 × 4008 × 300 × 0.12 = 432,864. Otherwise a fixed per-lot MarginAmt
                    // applies. closeAmt stays 0 when the symbol is not found.
                    var tradeSymbol = QuotationCenter.QuotCenter.GetSymbol(future.ExchId + future.StkId);
                    if (tradeSymbol != null)
                    {
                        var margin = FutureTradingFee.GetCustMargin(tradeSymbol.Code, tradeSymbol.ExchID, tradeSymbol.ProductID, tradeSymbol.ContractSerialNo, "SPEC");
                        if (margin.FeeType == '0')
                        {
                            closeAmt = qty * future.FutureCostPrice * tradeSymbol.ContractTimes * margin.MarginRate;
                        }
                        else
                        {
                            closeAmt = qty * margin.MarginAmt;
                        }
                    }

                    // The fee delta is current commission plus YDOpenFee minus TotalOpenFee.
                    // Because TotalOpenFee is reset to YDOpenFee plus commission below, each call
                    // adds only the commission that is new since the last call. FactCost grows
                    // only while ArbitrageStatus is below 4.
                    if (arbitraging != null)
                    {
                        fee = openfee;
                        arbitraging.FactTotalFee += openfee;
                        arbitraging.FactOpenAmt += amt;
                        arbitraging.FactFutureOpenFee += openfee;

                        if (arbitraging.ArbitrageStatus < 4)
                        {
                            arbitraging.FactCost += closeAmt + fee;
                        }
                    }

                    future.TodayOpenQty += qty;
                    future.TodayOpenAmt += amt;
                    future.CurrentQty += qty;
                    future.OpenAmt += amt;
                    future.OpenQty += qty;
                    future.TotalOpenFee = future.YDOpenFee + totalTransFee;
                }
            }
            else
            {
                // For closes, closeAmt is still 0, so FactCost gains only the fee. Realized income
                // adds qty × cost × multiplier − amt, rounded to 2 places. Example: 2 lots at cost
                // 4008 and multiplier 300 closed for 2,400,000 give 2,404,800 − 2,400,000 = 4,800.
                lock (syncRoot)
                {
                    //更新持仓之前，保持最新的数量
                    var qty = knockQty - future.TodayCloseQty;
                    var amt = knockAmt - future.TodayCloseAmt;
                    var closefee = totalTransFee + future.YDCloseFee - future.TotalCloseFee;

                    if (arbitraging != null)
                    {
                        fee = closefee;
                        arbitraging.FactTotalFee += closefee;
                        arbitraging.FactCloseAmt += amt;
                        arbitraging.FactFutureCloseFee += closefee;

                        if (arbitraging.ArbitrageStatus < 4)
                        {
                            arbitraging.FactCost += closeAmt + fee;
                        }
                    }

                    future.TodayCloseQty += qty;
                    future.CurrentQty -= qty;
                    future.CloseQty += qty;
                    future.TodayCloseAmt += amt;
                    future.TotalCloseFee = future.YDCloseFee + totalTransFee;
                    future.RealizedIncome += Math.Round(qty * future.FutureCostPrice * future.Symbol.ContractTimes - amt, 2);
                }
            }

            // During timeout refilling, the new figures are copied to the arbitrage's holding row
            // with the same code. RealizedIncome is copied only when the record is not a sell.
            var item = ArbitragingList.FirstOrDefault(p => p.ArbitrageNo == ArbitragingNo);
            var futureHolding = new ObservableCollection<FSArbFutureHolding>();
            if (item != null)
            {
                futureHolding = item.FutureHolding;
            }
            if (futureHolding != null && IsTimeoutFilling)
            {
                var info = futureHolding.FirstOrDefault(p => p.StkId == orderRecord.StkId);
                if (info != null)
                {
                    if (orderRecord.BSType != 'S')
                    {
                        info.RealizedIncome = future.RealizedIncome;
                    }
                    info.TodayOpenQty = future.TodayOpenQty;
                    info.TodayOpenAmt = future.TodayOpenAmt;
                    info.TodayCloseQty = future.TodayCloseQty;
                    info.CurrentQty = future.CurrentQty;
                    info.TotalOpenFee = future.TotalOpenFee;
                    info.TotalCloseFee = future.TotalCloseFee;
                    info.FutureCostPrice = future.FutureCostPrice;
                }
            }
        }

        /// <summary>
        /// 刷新股票持仓信息
        /// </summary>
        /// <param name="orderRecord"></param>
        private void RefreshStockHoding(OrderRecordBase orderRecord, FSArbitraging arbitraging, FSArbStockHolding stock)
        {
            double buyCost = 0, fee = 0;
            var buyOrders = GetArbitrageOrders(stock.StkId, stock.ExchId, orderRecord.BSType);
            long knockQty = buyOrders.Sum(x => x.TotalKnockQty);
            double knockAmt = buyOrders.Sum(x => x.TotalKnockAmt);
            double totalTradeAmt = buyOrders.Sum(x => x.TotalReckoningAmt);

            if (orderRecord.BSType == 'B')
            {
                lock (syncRoot)
                {
                    var qty = knockQty - stock.TodayBuyQty;
                    var amt = knockAmt - stock.TodayBuyAmt;

                    if (qty <= 0)
                    {
                        return;
                    }

                    var costPrice = 0d;
                    if (stock.CurrentQty + qty > 0)
                    {
                        // Average cost including the new shares. Example: 1000 held at 10 plus 500
                        // bought for 5,500 gives (5,500 + 10,000) / 1500 ≈ 10.333. buyCost uses
                        // the new cost price.
                        costPrice = (amt + stock.CurrentQty * stock.CostPrice) / (stock.CurrentQty + qty);
                        buyCost = qty * costPrice;
                    }
                    if (arbitraging != null)
                    {
                        fee = Math.Abs(Math.Abs(totalTradeAmt) - knockAmt) + stock.YDBuyFee - stock.TotalBuyFee;
                        arbitraging.FactTotalFee += fee;
                        arbitraging.FactStkBuyFee += fee;
                        arbitraging.FactBuyAmt += amt;

                        if (arbitraging.ArbitrageStatus < 4)
                        {
                            arbitraging.FactCost += buyCost + fee;
                        }
                    }

                    // The new totals are collected first and written through UpdateBuyInfo.
                    // CurrentQty is raised only afterwards, because the cost price above needs the
                    // old quantity.
                    var todayBuyQty = stock.TodayBuyQty + qty;
                    var todayBuyAmt = stock.TodayBuyAmt + amt;
                    var totalBuyFee = stock.YDBuyFee + Math.Abs(Math.Abs(totalTradeAmt) - knockAmt);
                    var buyAmt = stock.BuyAmt + amt;
                    var buyQty = stock.BuyQty + qty;

                    stock.UpdateBuyInfo(costPrice, todayBuyQty, todayBuyAmt, totalBuyFee, buyAmt, buyQty);
                    stock.CurrentQty += qty;
                }
            }
            if (orderRecord.BSType == 'S')
            {
                lock (syncRoot)
                {
                    //更新持仓之前，保持最新的数量
                    var qty = knockQty - stock.TodaySellQty;
                    var amt = knockAmt - stock.TodaySellAmt;

                    // The sold quantity's cost basis enters FactCost as a negative amount.
                    // Realized income is proceeds minus quantity × cost price. Example: 500 shares
                    // at cost 10 sold for 5,300 add 5,300 − 5,000 = 300.
                    buyCost = qty * stock.CostPrice * (-1);
                    if (arbitraging != null)
                    {
                        fee = Math.Abs(Math.Abs(totalTradeAmt) - knockAmt) + stock.YDSellFee - stock.TotalSellFee;
                        arbitraging.FactTotalFee += fee;
                        arbitraging.FactStkSellFee += fee;
                        arbitraging.FactSellAmt += amt;

                        if (arbitraging.ArbitrageStatus < 4)
                        {
                            arbitraging.FactCost += buyCost + fee;
                        }
                    }


                    var realizedIncome = stock.RealizedIncome + Math.Round(amt - qty * stock.CostPrice, 2);
                    var todaySellQty = stock.TodaySellQty + qty;
                    var todaySellAmt = stock.TodaySellAmt + amt;
                    var totalSellFee = stock.YDSellFee + Math.Abs(Math.Abs(totalTradeAmt) - knockAmt);
                    var sellAmt = stock.SellAmt + amt;
                    var sellQty = stock.SellQty + qty;

                    stock.UpdateSellInfo(realizedIncome, todaySellQty, todaySellAmt, totalSellFee, sellAmt, sellQty);
                    stock.CurrentQty -= qty;
                }
            }
            // During timeout refilling, the arbitrage's stock row with the same code receives the
            // updated figures. RealizedIncome is copied only for sells.
            var item = GetArbitraging(ArbitragingNo);
            var stockHolding = new ObservableCollection<FSArbStockHolding>();
            if (item != null)
            {
                stockHolding = item.StockHolding;
            }
            if (stockHolding != null && IsTimeoutFilling)
            {
                var info = stockHolding.FirstOrDefault(p => p.StkId == orderRecord.StkId);
                if (info != null)
                {
                    if (orderRecord.BSType == 'S')
                    {
                        info.RealizedIncome = stock.RealizedIncome;
                    }
                    info.TodayBuyQty = stock.TodayBuyQty;
                    info.TodaySellQty = stock.TodaySellQty;
                    info.CurrentQty = stock.CurrentQty;
                    info.TotalBuyFee = stock.TotalBuyFee;
                    info.TotalSellFee = stock.TotalSellFee;
                    info.CostPrice = stock.CostPrice;
                }
            }
        }

        /// <summary>
        /// New stock holding row built from the record and the arbitrage. ShouldQty comes from the
        /// record's OrderQty, and the quantity, amount and fee fields keep their defaults until a
        /// fill is applied.
        /// </summary>
        private FSArbStockHolding CreateStockHolding(OrderRecordBase orderRecord, FSArbitraging arbitrage)
        {
            FSArbStockHolding item = new FSArbStockHolding
            {
                ArbitrageNo = arbitrage.ArbitrageNo,
                ExchId = orderRecord.ExchID,
                StkId = orderRecord.StkId,
                BSType = orderRecord.BSType,
                ShouldQty = orderRecord.OrderQty,
                StockInternalAcctId = arbitrage.StockInternalAcctId,
            };
            return item;
        }

        /// <summary>
        /// New future holding row built like the stock one, but without ShouldQty.
        /// </summary>
        private FSArbFutureHolding CreateFutureHolding(OrderRecordBase orderRecord, FSArbitraging arbitrage)
        {
            FSArbFutureHolding item = new FSArbFutureHolding
            {
                ArbitrageNo = arbitrage.ArbitrageNo,
                ExchId = orderRecord.ExchID,
                StkId = orderRecord.StkId,
                BSType = orderRecord.BSType,
                FutureInternalAcctId = arbitrage.FutureInternalAcctId,
            };
            return item;
        }

        /// <summary>
        /// Searches all order records in TradeCenter for this arbitrage's batches, as mapped in
        /// DataManager.BatchSerialNo rather than BatchList, with the same code, exchange and side.
        /// </summary>
        private List<OrderRecordBase> GetArbitrageOrders(string stkId, char exchId, char bsType)
        {
            var list = GetArbitrageBatchSerialNoList();
            return TradeCenter.TraCenter.GetOrderRecordByFunc(p => list.Contains(p.BatchSerialNo) && p.StkId == stkId && p.ExchID == exchId && p.BSType == bsType);
        }

        private List<OrderRecordBase> GetArbitrageOrders(string stkId, char exchId, char bsType, char ocFlag)
        {
            var list = GetArbitrageBatchSerialNoList();
            return TradeCenter.TraCenter.GetOrderRecordByFunc(p => list.Contains(p.BatchSerialNo) && p.StkId == stkId && p.ExchID == exchId && p.BSType == bsType && p.OCFlag == ocFlag);
        }
        /// <summary>
        /// Rebuilt on every call, so batches mapped to the arbitrage later are included in the next
        /// recomputation.
        /// </summary>
        private List<long> GetArbitrageBatchSerialNoList()
        {
            return DataManager.BatchSerialNo.Where(p => p.ArbitragingNo == ArbitragingNo).Select(x => x.BatchSerialNo).ToList();
        }

        /// <summary>
        /// Opens the automatic-fill settings dialog in Mode 2, owned by the given window.
        /// </summary>
        internal static void AutoFillSetting(Cubic.Wizard.WindowBase wb)
        {
            AutoFillSetting setting = new AutoFillSetting() { Mode = 2 };
            setting.ShowDialog(wb, null);
        }

        #region 属性

        /// <summary>
        /// Adding or removing proxies here drives the merge in OrderInfo_CollectionChanged. Only
        /// Add and Remove actions are handled.
        /// </summary>
        public ObservableCollection<ArbitragingOrderProxyInfo> OrderInfo = new ObservableCollection<ArbitragingOrderProxyInfo>();

        /// <summary>
        /// Batch numbers this instance accepts for records and item updates. It is filled by the
        /// constructors and AddBatchList.
        /// </summary>
        public List<long> BatchList = new List<long>();

        /// <summary>
        /// 是否删除对应的对冲组
        /// </summary>
        public bool IsAllComplete
        {
            get
            {
                return isAllComplete;
            }
            set
            {
                lock (autofilllock)
                {
                    isAllComplete = value;
                    if (value)
                    {
                        if (IsAutoFill)
                        {
                            StopAutoFill();
                        }
                        AllSelect = false;

                        IsFillEnable = false;
                        IsWithdrawEnable = false;
                        IsAutoFillEnable = false;
                        IsStopAutoFillEnble = false;
                    }
                    else
                    {
                       AllSelect = true;
                       IsAutoFillEnable = !IsAutoFill;
                    }
                }
                OnPropertyChanged("IsAllComplete");
            }
        }
        /// <summary>
        /// Starts true, so before any proxy is added RefreshButtonState leaves every button alone.
        /// </summary>
        private bool isAllComplete = true;

        #region 窗口信息
        /// <summary>
        /// The four amounts shown in the window are set only by RefreshInfo: filled value and total
        /// value, per side.
        /// </summary>
        public ExDouble SellTotalAmt
        {
            get
            {
                return sellTotalAmt;
            }
            set
            {
                if (sellTotalAmt != value)
                {
                    sellTotalAmt = value;
                    OnPropertyChanged("SellTotalAmt");
                }
            }
        }

        private ExDouble sellTotalAmt;

        public string BasketName
        {
            get { return basketName; }
            private set
            {
                if (basketName != value)
                {
                    basketName = value;
                    OnPropertyChanged("BasketName");
                }
            }
        }

        private string basketName;

        public ExDouble SellKnockAmt
        {
            get
            {
                return sellKnockAmt;
            }
            set
            {
                if (sellKnockAmt != value)
                {
                    sellKnockAmt = value;
                    OnPropertyChanged("SellKnockAmt");
                }
            }
        }

        private ExDouble sellKnockAmt;

        /// <summary>
        /// Star width for the filled part of the sell progress bar, computed in RefreshInfo.
        /// </summary>
        public GridLength SellLength
        {
            get
            {
                return sellLength;
            }
            set
            {
                if (sellLength != value)
                {
                    sellLength = value;
                    OnPropertyChanged("SellLength");
                }
            }
        }
        private GridLength sellLength;

        public ExDouble BuyTotalAmt
        {
            get
            {
                return buyTotalAmt;
            }
            set
            {
                if (buyTotalAmt != value)
                {
                    buyTotalAmt = value;
                    OnPropertyChanged("BuyTotalAmt");
                }
            }
        }
        private ExDouble buyTotalAmt;

        public ExDouble BuyKnockAmt
        {
            get
            {
                return buyKnockAmt;
            }
            set
            {
                if (buyKnockAmt != value)
                {
                    buyKnockAmt = value;
                    OnPropertyChanged("BuyKnockAmt");
                }
            }
        }
        private ExDouble buyKnockAmt;

        /// <summary>
        /// Star width for the filled part of the buy progress bar, computed in RefreshInfo.
        /// </summary>
        public GridLength BuyLength
        {
            get
            {
                return buyLength;
            }
            set
            {
                if (buyLength != value)
                {
                    buyLength = value;
                    OnPropertyChanged("BuyLength");
                }
            }
        }
        private GridLength buyLength;

        /// <summary>
        /// Taken from the first added proxy. Every arbitrage, holding and batch lookup in this
        /// class keys on it.
        /// </summary>
        public int ArbitragingNo
        {
            get
            {
                return arbitragingNo;
            }
            set
            {
                if (arbitragingNo != value)
                {
                    arbitragingNo = value;
                    OnPropertyChanged("ArbitragingNo");
                }
            }
        }
        private int arbitragingNo;

        /// <summary>
        /// Announced on every set, even when unchanged.
        /// </summary>
        public long BatchSerialNo
        {
            get
            {
                return batchSerialNo;
            }
            set
            {
                batchSerialNo = value;
                OnPropertyChanged("BatchSerialNo");
            }
        }
        private long batchSerialNo;

        /// <summary>
        /// Private setter. It is updated from added proxies, RefreshArbitrageStatus and
        /// Proxy_StateChanged.
        /// </summary>
        public int ArbitragingStatus
        {
            get
            {
                return arbitragingStatus;
            }
            private set
            {
                if (arbitragingStatus != value)
                {
                    arbitragingStatus = value;
                    OnPropertyChanged("ArbitragingStatus");
                }
            }
        }
        private int arbitragingStatus;

        /// <summary>
        /// Pushes the value to each item whose IsCheckedChangeEnable is true. Completed items and
        /// items locked during auto-fill keep their current check state. The change is announced on
        /// every set.
        /// </summary>
        public bool AllSelect
        {
            get
            {
                return allSelect;
            }
            set
            {
                allSelect = value;
                foreach (ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem p in AllOrderProxyItems)
                {
                    if (p.IsCheckedChangeEnable)
                    {
                        p.IsChecked = allSelect;
                    }
                }
                OnPropertyChanged("AllSelect");
            }
        }
        private bool allSelect=true;

        /// <summary>
        /// The early return on an equal value suppresses redundant notifications from
        /// RefreshButtonState, which runs after many events.
        /// </summary>
        public bool IsFillEnable
        {
            get
            {
                return isFillEnable;
            }
            set
            {
                if (IsFillEnable == value)
                {
                    return;
                }
                isFillEnable = value;
                OnPropertyChanged("IsFillEnable");
            }
        }
        private bool isFillEnable;

        public bool IsWithdrawEnable
        {
            get
            {
                return isWithdrawEnable;
            }
            set
            {
                if (IsWithdrawEnable == value)
                {
                    return;
                }
                isWithdrawEnable = value;
                OnPropertyChanged("IsWithdrawEnable");
            }
        }
        private bool isWithdrawEnable;

        /// <summary>
        /// Starts true, but IsAllComplete also starts true. The first proxy added decides the real
        /// value through the IsAllComplete setter.
        /// </summary>
        public bool IsAutoFillEnable
        {
            get
            {
                return isAutoFillEnable;
            }
            set
            {
                if (value == isAutoFillEnable)
                {
                    return;
                }
                isAutoFillEnable = value;
                OnPropertyChanged("IsAutoFillEnable");
            }
        }
        private bool isAutoFillEnable = true;

        public bool IsStopAutoFillEnble
        {
            get
            {
                return isStopAutoFillEnble;
            }
            set
            {
                if (isStopAutoFillEnble == value)
                {
                    return;
                }
                isStopAutoFillEnble = value;
                OnPropertyChanged("IsStopAutoFillEnble");
            }
        }
        private bool isStopAutoFillEnble;

        /// <summary>
        /// Under autofilllock. Turning on disables every button except Stop and locks all item
        /// checks. Turning off re-enables AutoFill unless the group is complete, unlocks items that
        /// are not complete, and runs RefreshState, which restores Fill and Withdraw through
        /// RefreshButtonState now that IsAutoFill is false.
        /// </summary>
        public bool IsAutoFill
        {
            get
            {
                return isAutoFill;
            }
            set
            {
                lock (autofilllock)
                {
                    isAutoFill = value;
                    if (isAutoFill)
                    {
                        IsAutoFillEnable = false;
                        IsStopAutoFillEnble = true;
                        IsFillEnable = false;
                        IsWithdrawEnable = false;
                        foreach (ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem item in AllOrderProxyItems)
                        {
                            item.IsCheckedChangeEnable = false;
                        }
                    }
                    else
                    {
                        IsAutoFillEnable = !IsAllComplete;
                        IsStopAutoFillEnble = false;
                        foreach (ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem item in AllOrderProxyItems)
                        {
                            item.IsCheckedChangeEnable = !item.Item.IsComplete;
                        }
                        RefreshState();
                    }
                }
                OnPropertyChanged("IsAutoFill");
            }
        }
        private bool isAutoFill;

        /// <summary>
        /// Also announces OrderProxyItems, because that getter depends on this flag.
        /// </summary>
        public bool IsOnlyShowRunning
        {
            get
            {
                return isOnlyShowRunning;
            }
            set
            {
                if (isOnlyShowRunning == value)
                {
                    return;
                }
                isOnlyShowRunning = value;
                OnPropertyChanged("IsOnlyShowRunning");
                OnPropertyChanged("OrderProxyItems");
            }
        }
        private bool isOnlyShowRunning = true;


        /// <summary>
        /// The list the grid binds to: only unfinished items or all items, depending on
        /// IsOnlyShowRunning.
        /// </summary>
        public ObservableCollection<ArbitragingOrderProxyItemBase> OrderProxyItems
        {
            get
            {
                return IsOnlyShowRunning ? RunningItems : AllOrderProxyItems;
            }
        }
        #endregion

        /// <summary>
        /// Quote subscription for three symbol fields. Each update recomputes the displayed amounts
        /// through SubProxy_Update.
        /// </summary>
        SubscribeProxy SubProxy = new SubscribeProxy(new[] { 
            SymbolField.StaticVariable,
            SymbolField.LowPrice,
            SymbolField.KnockPrice 
        });

        /// <summary>
        /// AllOrderProxyItems holds every merged item. RunningItems starts with the same items and
        /// loses each one once Proxy_OrderItemUpdate finds it complete.
        /// </summary>
        public ObservableCollection<ArbitragingOrderProxyItemBase> AllOrderProxyItems = new ObservableCollection<ArbitragingOrderProxyItemBase>();
        public ObservableCollection<ArbitragingOrderProxyItemBase> RunningItems = new RWObservableCollection<ArbitragingOrderProxyItemBase>();

        #endregion

        /// <summary>
        /// Resuming subscribes quotes for the distinct symbols of all items and reattaches the
        /// handlers. Pausing unsubscribes everything and stops auto-fill. No change notification is
        /// raised.
        /// </summary>
        public bool IsPause
        {
            get
            {
                return isPause;
            }
            set
            {
                if (isPause == value)
                {
                    return;
                }
                if (!value)
                {
                   var symbols = new List<SymbolBase>();
                   foreach (ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem item in AllOrderProxyItems)
                   {
                       if (!symbols.Contains(item.Item.Symbol))
                       {
                           symbols.Add(item.Item.Symbol);
                       }
                   }
                    if (SubProxy != null && symbols.Count > 0)
                    {
                        SubProxy.Init = SubProxy_Update;
                        SubProxy.Update = SubProxy_Update;
                        SubProxy.SubscribeAsync(symbols, null, 0);
                    }
                }
                else
                {
                    if (SubProxy != null)
                    {
                        SubProxy.UnSubscribeAll();
                    }
                    StopAutoFill();
                }
                isPause = value;
            }
        }
        private bool isPause;

        private void SubProxy_Update(object sender, UpdateEventArgs e)
        {
            RefreshInfo();
        }

        /// <summary>
        /// Per side, the filled value is the sum of TotalKnockAmt. The unfilled value is
        /// (OrigOrderQty − TotalKnockQty) × strategy price × ContractTimes for items that are not
        /// complete. Example: a buy of 1000 with 600 filled for 6,000, a price of 10 and multiplier
        /// 1 gives 4,000 outstanding and a total of 10,000. Items with other BSType values are
        /// ignored.
        /// </summary>
        private void RefreshInfo()
        {
            ExDouble buyKnockValue = 0;
            ExDouble sellKnockValue = 0;
            ExDouble buyDisAmount = 0;
            ExDouble sellDisAmount = 0;

            foreach (ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem item in AllOrderProxyItems)
            {
                if ('B' == item.Item.BSType)
                {
                    buyKnockValue += item.Item.TotalKnockAmt;

                    buyDisAmount += item.Item.IsComplete ? 0 : (item.Item.OrigOrderQty - item.Item.TotalKnockQty) * GetPrice(item.Item.Symbol, item.Item.BSType, item.Item.UnKnockQty) * item.Item.Symbol.ContractTimes;
                }
                else if ('S' == item.Item.BSType)
                {
                    sellKnockValue += item.Item.TotalKnockAmt;

                    sellDisAmount += item.Item.IsComplete ? 0 : (item.Item.OrigOrderQty - item.Item.TotalKnockQty) * GetPrice(item.Item.Symbol, item.Item.BSType, item.Item.UnKnockQty) * item.Item.Symbol.ContractTimes;
                }
            }
            BuyKnockAmt = buyKnockValue;
            SellKnockAmt = sellKnockValue;
            BuyTotalAmt = buyKnockValue + buyDisAmount;
            SellTotalAmt = sellKnockValue + sellDisAmount;
            // The width is filled divided by unfilled: 6,000 / 4,000 gives 1.5 star. Nothing
            // filled, or a zero total, gives double.Epsilon. A nonzero total that is fully filled
            // gives double.MaxValue.
            if (BuyTotalAmt != BuyKnockAmt || BuyTotalAmt == 0d)
            {
                BuyLength = new GridLength((BuyTotalAmt - BuyKnockAmt != 0d && BuyKnockAmt > 0d) ? (BuyKnockAmt / (BuyTotalAmt - BuyKnockAmt)).RealValue : double.Epsilon, GridUnitType.Star);
            }
            else
            {
                BuyLength = new GridLength(double.MaxValue, GridUnitType.Star);
            }

            if (SellTotalAmt != SellKnockAmt || SellTotalAmt == 0d)
            {
                SellLength = new GridLength((SellTotalAmt - SellKnockAmt != 0d && SellKnockAmt > 0d) ? (SellKnockAmt / (SellTotalAmt - SellKnockAmt)).RealValue : double.Epsilon, GridUnitType.Star);
            }
            else
            {
                SellLength = new GridLength(double.MaxValue, GridUnitType.Star);
            }
        }

        /// <summary>
        /// Uses the same priority order as Proxy_OrderItemUpdate. A complete item then has Status
        /// forced to '2', while ItemStatus keeps the value of the branch it matched. Button state
        /// is refreshed afterwards.
        /// </summary>
        private void RefreshState()
        {
            foreach (ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem item in AllOrderProxyItems)
            {
                if (item.Item != null && item.Item.SplitOrderIsFaild())
                {
                    item.Status = '3';
                    item.ItemStatus = "F";
                }
                else if (item.Item != null && item.Item.CanFillOrder())
                {
                    //补单//
                    item.Status = '5';
                    item.ItemStatus = "F";
                }
                else if (item.Item != null && item.Item.CanWithdrawOrder(true))
                {
                    //可撤单//
                    item.Status = '4';
                    item.ItemStatus = "W";
                }
                else
                {
                    //委托//
                    item.Status = '1';
                    item.ItemStatus = "N";
                }
                if (item.Item.IsComplete)
                {
                    item.Status = '2';
                }
            }

            //及时刷新
            RefreshButtonState();
        }

        /// <summary>
        /// Does nothing while auto-fill runs or the group is complete. Otherwise Fill is enabled if
        /// any item can be refilled. Withdraw is enabled if any item can be withdrawn without also
        /// being refillable, because the two checks are else-if for each item.
        /// </summary>
        private void RefreshButtonState()
        {
            if (IsAutoFill || IsAllComplete)
            {
                return;
            }

            bool isFillEnable = false;
            bool isWithdrawEnable = false;
            for (int i = 0; i < AllOrderProxyItems.Count; i++)
            {
                var item = AllOrderProxyItems[i] as ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem;

                if (item.Item != null && item.Item.CanFillOrder())
                {
                    isFillEnable = true;
                }
                else if (item.Item != null && item.Item.CanWithdrawOrder(true))
                {
                    isWithdrawEnable = true;
                }
            }
            IsFillEnable = isFillEnable;
            IsWithdrawEnable = isWithdrawEnable;
        }

        /// <summary>
        /// Picks the configured price strategy by symbol type and side and returns the first
        /// element of the strategy result as a double. Any other type or side yields 0.
        /// </summary>
        private double GetPrice(SymbolBase sb, char bstype, long qty)
        {
            var price = 0.0;
            if (sb.SymbolType == SymbolType.Future)
            {
                if (bstype == 'B')
                {
                    price = (double)OrderPrice.GetStrategyPrice(sb, GlobalInfo.Config.FBuyPriceStrategy, bstype, qty, 0).Item1;
                }
                else if (bstype == 'S')
                {
                    price = (double)OrderPrice.GetStrategyPrice(sb, GlobalInfo.Config.FSellPriceStrategy, bstype, qty, 0).Item1;
                }
            }
            else if (sb.SymbolType == SymbolType.Stock)
            {
                if (bstype == 'B')
                {
                    price = (double)OrderPrice.GetStrategyPrice(sb, GlobalInfo.Config.SBuyPriceStrategy, bstype, qty, 0).Item1;
                }
                else if (bstype == 'S')
                {
                    price = (double)OrderPrice.GetStrategyPrice(sb, GlobalInfo.Config.SSellPriceStrategy, bstype, qty, 0).Item1;
                }
            }
            return price;
        }

        /// <summary>
        /// syncRoot is static, so holding and cost updates of every instance, for every arbitrage,
        /// run one at a time. autoWithdrawFillLock belongs to the instance: its StopAutoFill ends
        /// its own automatic loop, and each new loop resets it when it starts.
        /// </summary>
        static object syncRoot = new object();
        ManualResetEvent autoWithdrawFillLock = new ManualResetEvent(false);//自动补单线程
        /// <summary>
        /// Automatic loop, one round per second. Each round checks the timeout, tries to take
        /// IsFilling, stops when no filtered item remains unfinished, and refills filtered items
        /// that can be refilled and whose withdraw interval has passed. It then withdraws checked
        /// filtered items past their interval that are not at a price limit.
        /// </summary>
        private void TimerProc(object state)
        {
            try
            {
                // The event is reset on entry, so a Set left over from an earlier StopAutoFill
                // does not end this run at once.
                autoWithdrawFillLock.Reset();
                while (true)
                {
                    // Waits up to one second per round. StopAutoFill's Set makes WaitOne return
                    // true and ends the loop early.
                    if (autoWithdrawFillLock.WaitOne(1000))
                        break;
                    var now = DateTimeHelper.Now;
                    var elapsed = now - Now;
                    // Example: with a timeout of 60, the loop stops on the first round more than
                    // 60,000 ms after AutoFill was called.
                    if (elapsed.TotalMilliseconds > WithdrawTimeout * 1000)
                    {
                        StopAutoFill();
                        break;
                    }

                    // If another path holds IsFilling, this round skips refilling but still runs
                    // the withdraw step below.
                    var isFilling = true;
                    lock (canfillorderlock)
                    {
                        if (IsFilling)
                        {
                            isFilling = false;
                        }
                        else
                        {
                            IsFilling = true;
                        }
                    }

                    // Once no item passing the filter has status other than '2', the run ends.
                    if (AllOrderProxyItems.Count(x => FilterPredicate(x as ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem) && (x as ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem).Status != '2') == 0)
                    {
                        IsFilling = false;
                        StopAutoFill();
                        break;
                    }

                    #region 补单
                    // Fills are gathered per proxy between BeginFillOrder and CommitFillOrder, so
                    // each batch submits one grouped refill per round.
                    if (isFilling)
                    {
                        foreach (ArbitragingOrderProxyInfo item in OrderInfo)
                        {
                            item.Proxy.BeginFillOrder();
                        }

                        foreach (ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem item in AllOrderProxyItems)
                        {
                            if (FilterPredicate(item) && item.Item.CanFillOrder() && IsNeedWithdrawAndOrder(item))
                            {
                                // Futures whose side's strategy is "MP" are appended at market,
                                // with price 0 and flag 'A'. Everything else gets a limit price
                                // for the remaining DiffQty. Items whose batch has no proxy in
                                // OrderInfo are skipped but still get a new LastFillTime.
                                if (item.Item.Symbol.SymbolType == SymbolType.Future && item.Item.BSType == 'B'
                                        && GlobalInfo.Config.FBuyPriceStrategy == "MP"
                                    || item.Item.Symbol.SymbolType == SymbolType.Future && item.Item.BSType == 'S'
                                        && GlobalInfo.Config.FSellPriceStrategy == "MP")
                                {
                                    var proxy = OrderInfo.FirstOrDefault(p => p.BatchSerialNo == item.BatchSerialNo);
                                    if (proxy != null)
                                    {
                                        proxy.Proxy.AppendFillOrderItem(item.Item, OrderPriceType.MarketOrder, 0, 'A');
                                    }
                                }
                                else
                                {
                                    var proxy = OrderInfo.FirstOrDefault(p => p.BatchSerialNo == item.BatchSerialNo);
                                    if (proxy != null)
                                    {
                                        proxy.Proxy.AppendFillOrderItem(item.Item, OrderPriceType.LimitOrder, GetPrice(item.Item.Symbol, item.Item.BSType, item.Item.DiffQty), ' ');
                                    }
                                }
                                //记录补单时间
                                item.LastFillTime = DateTimeHelper.Now;
                            }
                        }

                        //计算补单量//
                        try
                        {
                            if (!IsException)
                            {
                                foreach (var item in OrderInfo)
                                {
                                    item.Proxy.CommitFillOrder(10000);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            IsException = true;
                            // The exception is re-thrown on the dispatcher so it surfaces on the
                            // UI thread. This loop keeps running, but with IsException set it no
                            // longer commits or withdraws.
                            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                throw e;
                            }));
                        }
                        finally
                        {
                            IsFilling = false;
                        }
                    } 
                    #endregion

                    #region 统计需要撤单的委托
                   var itemsByBatch = new Dictionary<long, List<BatchOrderProxyItemInfo>>();
                   foreach (ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem item in AllOrderProxyItems)
                   {
                       if (FilterPredicate(item) && IsNeedWithdrawAndOrder(item))
                       {
                           // Buys at the upper price limit and sells at the lower price limit are
                           // not withdrawn.
                           if (!(item.Item.Symbol.Status == SymbolStatus.SurgedLimit && item.Item.BSType == 'B'
                               || item.Item.Symbol.Status == SymbolStatus.DeclineLimit && item.Item.BSType == 'S'))
                           {
                               if (item.IsChecked)
                               {
                                   if (itemsByBatch.ContainsKey(item.BatchSerialNo))
                                   {
                                       itemsByBatch[item.BatchSerialNo].Add(item.Item);
                                   }
                                   else
                                   {
                                       itemsByBatch.Add(item.BatchSerialNo, new List<BatchOrderProxyItemInfo> { item.Item });
                                   }
                               }
                           }
                       }
                   } 
                    #endregion

                    #region 进行撤单
                    if (!IsException)
                    {
                        try
                        {
                            foreach (var item in itemsByBatch.Keys)
                            {
                                var proxy = OrderInfo.FirstOrDefault(p => p.BatchSerialNo == item);
                                if (proxy != null)
                                {
                                    proxy.Proxy.WithdrawOrder(itemsByBatch[item], false);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            IsException = true;
                            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                throw e;
                            }));
                        }
                    } 
                    #endregion
                }
            }
            finally
            {
                // Runs on every exit path, so IsAutoFill is cleared and the buttons are restored
                // through its setter.
                IsAutoFill = false;
            }
        }
        /// <summary>
        /// Compares the milliseconds since the item's last refill with the configured interval in
        /// seconds for its side and market. Anything other than a future uses the stock intervals.
        /// Example: FBuyWithdrawInterval 5 and a refill 6 s ago give 6,000 &gt; 5,000, so the
        /// result is true. Sides other than B and S return false.
        /// </summary>
        private bool IsNeedWithdrawAndOrder(ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem item)
        {
            var isNeed = false;

            #region 根据配置计算是否需要撤单
            if (item.Item.BSType == 'B')
            {
                var seconds = (DateTimeHelper.Now - item.LastFillTime).TotalMilliseconds;
                if (item.Item.Symbol.SymbolType == SymbolType.Future && seconds > GlobalInfo.Config.FBuyWithdrawInterval * 1000)
                {
                    isNeed = true;
                }
                else if (item.Item.Symbol.SymbolType != SymbolType.Future && seconds > GlobalInfo.Config.SBuyWithdrawInterval * 1000)
                {
                    isNeed = true;
                }
            }
            else if (item.Item.BSType == 'S')
            {
                var seconds = (DateTimeHelper.Now - item.LastFillTime).TotalMilliseconds;
                if (item.Item.Symbol.SymbolType == SymbolType.Future && seconds > GlobalInfo.Config.FSellWithdrawInterval * 1000)
                {
                    isNeed = true;
                }
                else if (item.Item.Symbol.SymbolType != SymbolType.Future && seconds > GlobalInfo.Config.SSellWithdrawInterval * 1000)
                {
                    isNeed = true;
                }
            }
            #endregion

            return isNeed;
        }

        #region 单笔操作
        #region 撤单

        /// <summary>撤单</summary>
        public OrderResponse WithdrawOrder()
        {
            var itemsByBatch = new Dictionary<long, List<BatchOrderProxyItemInfo>>();
            foreach (ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem item in AllOrderProxyItems)
            {
                if (item.IsChecked)
                {
                    if (itemsByBatch.ContainsKey(item.BatchSerialNo))
                    {
                        itemsByBatch[item.BatchSerialNo].Add(item.Item);
                    }
                    else
                    {
                        itemsByBatch.Add(item.BatchSerialNo, new List<BatchOrderProxyItemInfo> { item.Item });
                    }
                }
            }
            if (itemsByBatch.Count > 0)
            {
                foreach (var item in itemsByBatch.Keys)
                {
                    var proxy = OrderInfo.FirstOrDefault(p => p.BatchSerialNo == item);
                    if (proxy != null)
                    {
                        proxy.Proxy.WithdrawOrder(itemsByBatch[item], true);
                    }
                }                
            }
            return null;
        } 
        #endregion

        #region 补单
        /// <summary>
        /// Manual refill of checked items that can be refilled, priced the same way as in TimerProc
        /// but without its filter or interval test. It returns at once, without submitting, if
        /// another path holds IsFilling.
        /// </summary>
        public OrderANS FillOrder()
        {
            //先检查是否有符合的补单的项（差额 > 0 and 委托量等于零）
            if (!AllOrderProxyItems.Any(x => x is ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem && (x as ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem).IsChecked && (x as ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem).Item != null && (x as ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem).Item.CanFillOrder()))
            {
                // Thrown before the lock is taken, so a caller with nothing suitable checked gets
                // an exception instead of a silent no-op.
                throw new Exception("请选择满足补单条件（差额大于零，并且挂单数量等于零）的证券代码");
            }
            OrderANS batchReport = null;

            lock (canfillorderlock)
            {
                if (IsFilling)
                    return batchReport;
                IsFilling = true;
            }

            try
            {
            foreach (ArbitragingOrderProxyInfo item in OrderInfo)
            {
                item.Proxy.BeginFillOrder();
            }

            foreach (ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem item in AllOrderProxyItems)
            {
                if (item.IsChecked && item.Item != null && item.Item.CanFillOrder())
                {
                    if (item.Item.Symbol.SymbolType == SymbolType.Future && item.Item.BSType == 'B'
                            && GlobalInfo.Config.FBuyPriceStrategy == "MP"
                        || item.Item.Symbol.SymbolType == SymbolType.Future && item.Item.BSType == 'S'
                            && GlobalInfo.Config.FSellPriceStrategy == "MP")
                    {
                        var proxy = OrderInfo.FirstOrDefault(p => p.BatchSerialNo == item.BatchSerialNo);
                        if (proxy != null)
                        {
                            proxy.Proxy.AppendFillOrderItem(item.Item, OrderPriceType.MarketOrder, 0, 'A');
                        }
                    }
                    else
                    {
                        var proxy = OrderInfo.FirstOrDefault(p => p.BatchSerialNo == item.BatchSerialNo);
                        if (proxy != null)
                        {
                            proxy.Proxy.AppendFillOrderItem(item.Item, OrderPriceType.LimitOrder, GetPrice(item.Item.Symbol, item.Item.BSType, item.Item.DiffQty), ' ');
                        }
                    }
                    //记录补单时间
                    item.LastFillTime = DateTimeHelper.Now;
                }
            }

            //计算补单量//            
            try
            {
                // Each proxy's pending refills are committed. Once IsException is set, they are
                // gathered but not sent.
                if (!IsException)
                {
                    foreach (var item in OrderInfo)
                    {
                        item.Proxy.CommitFillOrder(10000);
                    }
                }
            }
            catch (Exception e)
            {
                // The failure is shown on the calling thread. IsException then blocks later
                // commits and withdraws in this instance.
                IsException = true;
                MessageBox.Show(e.Message, "警告", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            //补单出错
            if (batchReport != null && !batchReport.IsOrderAllSuccess)
            {
                foreach (var item in batchReport.OrderANSItems)
                {
                    if (item.ErrCode != Protocol.ErrorMessages.SUCCESS)
                    {
                        var order = AllOrderProxyItems.FirstOrDefault(x => {
                            var proxyItem = x as ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem;
                            if (proxyItem == null || proxyItem.Item == null)
                            {
                                return false;
                            }
                            return proxyItem.Item.Symbol.ExchID == item.ExchID && proxyItem.Item.Symbol.TradeCode == item.StkID;
                            
                        }) as ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem;
                        if (order != null)
                            order.Status = '3';
                    }
                }
            }
            }
            finally
            {
            // Releases the guard so that TimerProc and the DS-triggered refill can submit again.
            IsFilling = false;
            }

            return batchReport;
        } 
        #endregion
        #endregion

        #region 公开方法

        /// <summary>
        /// With no predicate set, checked non-null items pass. Assigning null restores that
        /// default.
        /// </summary>
        public Predicate<ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem> FilterPredicate
        {
            get
            {
                if (filterPredicate == null)
                {
                    return o => { return o != null && o.IsChecked; };
                }
                return filterPredicate;
            }
            set
            {
                filterPredicate = value;
            }
        }
        private Predicate<ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem> filterPredicate;

        #region 自动撤单补单

        /// <summary>开始自动补单</summary>
        /// <param name="timeout">超时时间</param>
        /// <param name="filterPredicate">选择项筛选条件</param>
        public void AutoFill(int timeout, Predicate<ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem> filterPredicate = null)
        {
            Now = DateTimeHelper.Now;
            WithdrawTimeout = timeout;
            IsAutoFill = true;
            FilterPredicate = filterPredicate;

            var itemsByBatch = new Dictionary<long, List<BatchOrderProxyItemInfo>>();
            foreach (ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem item in AllOrderProxyItems)
            {
                if (FilterPredicate(item))
                {
                    if (!(item.Item.Symbol.Status == SymbolStatus.SurgedLimit && item.Item.BSType == 'B'
                        || item.Item.Symbol.Status == SymbolStatus.DeclineLimit && item.Item.BSType == 'S'))
                    {
                        if (itemsByBatch.ContainsKey(item.BatchSerialNo))
                        {
                            itemsByBatch[item.BatchSerialNo].Add(item.Item);
                        }
                        else
                        {
                            itemsByBatch.Add(item.BatchSerialNo, new List<BatchOrderProxyItemInfo> { item.Item });
                        }
                    }
                }
            }
            if (itemsByBatch.Count > 0)
            {
                foreach (var item in itemsByBatch.Keys)
                {
                    var proxy = OrderInfo.FirstOrDefault(p => p.BatchSerialNo == item);
                    if (proxy != null)
                    {
                        proxy.Proxy.WithdrawOrder(itemsByBatch[item], false);
                    }
                }
            }

            // A new Thread is a foreground thread by default, so an active run keeps the process
            // alive until the loop ends.
            thread = new Thread(new ParameterizedThreadStart(TimerProc));
            thread.Start();
        }

        /// <summary>停止自动补单</summary>
        public void StopAutoFill()
        {
            IsAutoFill = false;
            autoWithdrawFillLock.Set();
        }

        /// <summary>按照配置进行查看补单</summary>
        /// <param name="timeout"></param>
        public void AutoFillBySetting(int timeout)
        {
            //在这里完成对应的条件选择
            FilterPredicate = o =>
            {
                // An item passes only if it is checked and the configuration enables auto-fill for
                // its side and market, with ExchID 'F' marking futures. With no configuration,
                // every item fails.
                bool ret = false;
                if (!o.IsChecked)
                {
                    return ret;
                }
                if (GlobalInfo.Config != null)
                {
                    ret = ret || (GlobalInfo.Config.SBuyAutoFill && o.Item.BSType == 'B' && !(o.Item.Symbol.ExchID == 'F'));
                    ret = ret || (GlobalInfo.Config.SSellAutoFill && o.Item.BSType == 'S' && !(o.Item.Symbol.ExchID == 'F'));
                    ret = ret || (GlobalInfo.Config.FBuyAutoFill && o.Item.BSType == 'B' && o.Item.Symbol.ExchID == 'F');
                    ret = ret || (GlobalInfo.Config.FSellAutoFill && o.Item.BSType == 'S' && o.Item.Symbol.ExchID == 'F');
                }
                return ret;
            };

            // A run starts only if none is active and at least one item passes the new predicate.
            if (!IsAutoFill && AllOrderProxyItems.Any(x => FilterPredicate(x as ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem)))
            {
                AutoFill(timeout, FilterPredicate);
            }
        }
        #endregion

        /// <summary>根据股票代码和买卖方向获取需要补单的数量</summary>
        /// <param name="stkId"></param>
        /// <param name="bsType"></param>
        /// <returns></returns>
        public long GetNeedQty(int arbitrageNo, string stkId, char bsType, char ocFlag = ' ')
        {
            var qty = (long)0;

            if (!string.IsNullOrWhiteSpace(bsType.ToString()))
            {
                //批量委托中的委托项
                var orderItem = OrderProxyItems.FirstOrDefault(p => (p as ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem).Item.StkId==stkId && (p as ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem).Item.BSType == bsType);
                if (orderItem != null)
                {
                    qty = (orderItem as ArbitragingOrderProxyInfo.ArbitragingOrderProxyItem).Item.DiffQty;
                }
            }
            return qty;
        }
        #endregion

        #region 对外事件

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifications are marshalled to the dispatcher with a synchronous Invoke, so setters
        /// called from the pool or the auto-fill thread wait for the UI thread. The handler is
        /// checked again inside, in case it was detached in the meantime.
        /// </summary>
        private void OnPropertyChanged(string Name)
        {
            if (PropertyChanged != null)
            {
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(Name));
                    }
                }));
            }
        }

        #endregion

        /// <summary>
        /// Disposes every proxy's quote subscription and then this instance's own, setting each to
        /// null. The method does nothing if SubProxy is already null or disposed.
        /// </summary>
        public void Dispose()
        {
            if (SubProxy != null && !SubProxy.IsDisposed)
            {
                foreach (ArbitragingOrderProxyInfo item in OrderInfo)
                {
                    item.SubProxy.Dispose();
                    item.SubProxy = null;
                }
                SubProxy.Dispose();
                SubProxy = null;
            }
        }
    }
}
