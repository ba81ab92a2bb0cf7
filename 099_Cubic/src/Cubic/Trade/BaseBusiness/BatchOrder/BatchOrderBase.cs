/*
 * Tracks one batch of orders identified by BatchSerialNo as a list of per-line items of type T,
 * each keyed by symbol, account, BSType, OCFlag, OrderTypeFlag and OrderTypeDetailFlag, and merges
 * trade record changes for the same batch into them. Items come either from the caller or from the
 * trade center's in-memory records. They are added under the list's SyncRoot lock, and each new
 * symbol is subscribed for LastPx, BidPx and OfferPx so that quote events recompute buy and sell
 * amounts and completion rates. Record changes are handled on pool threads: they update items, set
 * IsCompleted once every item is completed, and prune the UI-bound DataSource through the
 * dispatcher. Fill and withdraw requests, including a timed fill-and-withdraw loop, are built from
 * checked items, and completion or Dispose unsubscribes the symbols.
 */
using Cubic.Account;
using Cubic.Connection;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.Trade.BaseBusiness.BatchOrder.GroupOrder;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Design.Serialization;
using System.Linq;
using System.Threading;
using System.Windows.Threading;

namespace Cubic.Trade.BaseBusiness.BatchOrder
{
    /// <summary>
    /// The new() constraint alone is not enough: items are built through Activator.CreateInstance
    /// with seven or eight arguments, so T also needs public constructors that take those argument
    /// lists, or a MissingMethodException is thrown.
    /// </summary>
    public class BatchOrderBase<T> : TradeAccountBase, IDisposable
        where T : BatchOrderItem, new()
    {
        /// <summary>
        /// 批量委托编号
        /// </summary>
        public long BatchSerialNo
        {
            get;
            // Set only by SetBaseInfo during construction; record changes and trade-center lookups
            // filter on this value, so it must stay fixed for the object's lifetime.
            private set;
        }

        /// <summary>
        /// 委托方式
        /// </summary>
        public int OrderMode
        {
            // Copied into every OrderInput that GetFillOrderInput builds; nothing in this class
            // assigns it, so it stays 0 unless a caller sets it.
            get;
            set;
        }

        private string batchOrderName;

        /// <summary>
        /// 批量委托方案名称
        /// </summary>
        public string BatchOrderName
        {
            get
            {
                return this.batchOrderName;
            }
            internal set
            {
                // PropertyChanged fires only when the value really differs; the other notifying
                // properties below use the same guard.
                if (this.batchOrderName != value)
                {
                    this.batchOrderName = value;
                    this.OnPropertyChanged("BatchOrderName");
                }
            }
        }

        /// <summary>
        /// Distinct symbols of all items. HashSet.Add returning true is what triggers exactly one
        /// subscription and one pair of event handlers per symbol, and CloseSymbols walks this set
        /// to detach them.
        /// </summary>
        private HashSet<SymbolBase> symbols = new HashSet<SymbolBase>();

        /// <summary>
        /// Quote subscription limited to the last, bid and offer price fields; CloseSymbols calls
        /// UnSubscribeAll on it.
        /// </summary>
        SubscribeProxy subscribeProxy = new SubscribeProxy(new[] { SymbolField.LastPx, SymbolField.BidPx, SymbolField.OfferPx });

        /// <summary>
        /// Master list of items. Every access that can race with pool threads locks its
        /// ICollection.SyncRoot, and DataSource is a filtered copy of it for the UI.
        /// </summary>
        private readonly List<T> batchOrderItems = new List<T>();

        /// <summary>
        /// 初始化批量委托对象
        /// </summary>
        /// <param name="batchSerialNo"></param>
        /// <param name="batchOrderName"></param>
        /// <param name="orderTime"></param>
        /// <param name="orderConfig"></param>
        /// <param name="items"></param>
        public BatchOrderBase(long batchSerialNo, string batchOrderName, long orderTime, BatchOrderConfig orderConfig, List<T> items)
        {
            // The config must be set first because AddToSource hands it to each item; a null
            // config throws here, so the object is never built.
            this.SetBatchOrderConfig(orderConfig);
            this.SetBaseInfo(batchSerialNo, batchOrderName, orderTime);
            // The supplied items are merged synchronously, with duplicates disposed.
            // RepairOrigRecord then finishes on a pool thread, so IsCompleted and the rates may
            // not be set yet when the constructor returns.
            this.GetAllOrigOrderRecord(items);
            this.RepairOrigRecord();
        }

        /// <summary>
        /// 初始化批量委托对象
        /// </summary>
        /// <param name="batchSerialNo"></param>
        /// <param name="batchOrderName"></param>
        /// <param name="orderTime"></param>
        /// <param name="orderConfig"></param>
        public BatchOrderBase(long batchSerialNo, string batchOrderName, long orderTime, BatchOrderConfig orderConfig)
        {
            this.SetBatchOrderConfig(orderConfig);
            this.SetBaseInfo(batchSerialNo, batchOrderName, orderTime);
            // All item loading happens on a pool thread, so the list is empty right after
            // construction; RepairOrigRecord is chained at the end of that work.
            this.GetAllOrigOrderRecordByMemory();
        }

        /// <summary>
        /// 原始记录回补
        /// </summary>
        private void RepairOrigRecord()
        {
            // Items repair under the list lock, and then UpdateBatchOrderInfo recomputes
            // IsCompleted and the rates. Exceptions are only logged because the work runs on a
            // pool thread with no caller to receive them.
            ThreadPool.QueueUserWorkItem(x =>
            {
                try
                {
                    lock (((ICollection)this.batchOrderItems).SyncRoot)
                    {
                        foreach (var item in this.batchOrderItems)
                        {
                            item.RepairOrigRecord();
                        }
                    }
                    this.UpdateBatchOrderInfo();
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg("回补原始委托记录异常 {0}", ex.ToString());
                }
            });
        }

        /// <summary>
        /// 初始化基础信息
        /// </summary>
        /// <param name="batchSerialNo"></param>
        /// <param name="batchOrderName"></param>
        /// <param name="orderTime"></param>
        private void SetBaseInfo(long batchSerialNo, string batchOrderName, long orderTime)
        {
            this.BatchSerialNo = batchSerialNo;
            this.BatchOrderName = batchOrderName;
            // Assigning IsChecked also runs UpdateCheckedItem. At this point that finds the list
            // still empty, because both constructors add items only after this call.
            this.OrderTime = DateTimeHelper.ToDateTime(orderTime);
            this.IsChecked = true;
        }

        /// <summary>
        /// Rebuilds items from the trade center's records for this batch. Records that share the
        /// six-field key are merged into one item, which collects each record's OrigSerialNo; the
        /// item's quantity comes from the first record of its group.
        /// </summary>
        private void GetAllOrigOrderRecordByMemory()
        {
            ThreadPool.QueueUserWorkItem(para =>
            {
                try
                {
                    var records = TradeCenter.TraCenter.GetOrderRecordByFunc(x =>
                    {
                        return x.BatchSerialNo == this.BatchSerialNo && x.ByPatchSerialNo == 0;
                    });

                    // A null result skips item building, but RepairOrigRecord below still runs.
                    if (records != null)
                    {
                        List<T> orderItems = new List<T>();

                        foreach (var record in records)
                        {
                            try
                            {
                                // The symbol is looked up by ExchID and StkId concatenated. Unlike
                                // RestoreBatchOrderItem, a null symbol or account is not rejected
                                // here before it goes into the item key.
                                var symbol = QuotationCenter.QuotCenter.GetSymbol(record.ExchID + record.StkId);
                                var account = AccountCenter.Instance.GetAccount(record.InternalAcctId);

                                var item = orderItems.FirstOrDefault(x => x.Symbol == symbol && x.AccountInfo == account
                                  && x.BSType == record.BSType && x.OCFlag == record.OCFlag
                                  && x.OrderTypeFlag == record.OrderTypeFlag && x.OrderTypeDetailFlag == record.OrderTypeDetailFlag);

                                if (item == null)
                                {
                                    // record.OrderQty is used only when a group is created; later
                                    // records of the same group add their serial number but not
                                    // their quantity.
                                    item = Activator.CreateInstance(typeof(T), symbol, account, record.BSType, record.OCFlag, record.OrderTypeFlag, record.OrderTypeDetailFlag, this.batchOrderConfig, record.OrderQty) as T;
                                    orderItems.Add(item);
                                }

                                item.AddBatchOrderOrigSerialNo(record.OrigSerialNo);
                            }
                            catch (Exception ex)
                            {
                                // A failure on one record is logged, that record is skipped, and
                                // the loop goes on with the rest.
                                LogHelper.LogErrMsg("查找原始订单异常 {0}", ex.Message.ToString());
                            }
                        }

                        // Merging into the master list drops and disposes any group whose key
                        // already exists there.
                        this.GetAllOrigOrderRecord(orderItems);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg(ex, "内存中回补批量委托记录");
                }

                // Runs even after a failure above, so completion state is recomputed from whatever
                // items did load.
                this.RepairOrigRecord();
            });
        }

        /// <summary>
        /// 初始化订单明细项
        /// </summary>
        /// <param name="orderItems"></param>
        private void GetAllOrigOrderRecord(List<T> orderItems)
        {
            // Null input is ignored, and RefreshDataSource is skipped too.
            if (orderItems == null)
            {
                return;
            }

            lock (((ICollection)this.batchOrderItems).SyncRoot)
            {
                foreach (var orderItem in orderItems)
                {
                    // Key match uses == on all six fields. A duplicate of an existing item is
                    // disposed instead of added, so callers must not keep using items they passed
                    // in.
                    if (!this.batchOrderItems.Any(x => x.Symbol == orderItem.Symbol && x.AccountInfo == orderItem.AccountInfo
                         && x.BSType == orderItem.BSType && x.OCFlag == orderItem.OCFlag
                         && x.OrderTypeFlag == orderItem.OrderTypeFlag && x.OrderTypeDetailFlag == orderItem.OrderTypeDetailFlag))
                    {
                        this.AddToSource(orderItem);
                    }
                    else
                    {
                        orderItem.Dispose();
                    }
                }
            }

            // DataSource is rebuilt from the list on the dispatcher after the lock is released.
            this.RefreshDataSource();
        }

        /// <summary>
        /// 添加批量委托单
        /// </summary>
        /// <param name="symbol"></param>
        /// <param name="accountInfo"></param>
        /// <param name="bsType"></param>
        /// <param name="ocFlag"></param>
        /// <param name="orderTypeFlag"></param>
        /// <param name="orderTypeDetailFlag"></param>
        /// <returns></returns>
        private T AddBatchOrderItem(SymbolBase symbol, AccountInfo accountInfo, char bsType, char ocFlag, string orderTypeFlag, string orderTypeDetailFlag)
        {
            // Find-or-create by the six-field key under the list lock, so concurrent record
            // changes for a new key produce a single item. A new item goes into the master list
            // and is queued for the UI list.
            T orderItem = null;
            lock (((ICollection)this.batchOrderItems).SyncRoot)
            {
                orderItem = this.batchOrderItems.FirstOrDefault(x => x.Symbol == symbol && x.AccountInfo == accountInfo
                    && x.BSType == bsType && x.OCFlag == ocFlag
                    && x.OrderTypeFlag == orderTypeFlag && x.OrderTypeDetailFlag == orderTypeDetailFlag);

                if (orderItem == null)
                {
                    // Built without a quantity argument, unlike the eight-argument form used when
                    // loading from memory.
                    orderItem = Activator.CreateInstance(typeof(T), symbol, accountInfo, bsType, ocFlag, orderTypeFlag, orderTypeDetailFlag, this.batchOrderConfig) as T;
                    this.AddToSource(orderItem);
                    AddToDataSource(orderItem);
                }
            }

            return orderItem;
        }

        /// <summary>
        /// 添加原始数据
        /// </summary>
        /// <param name="orderItem"></param>
        private void AddToSource(T orderItem)
        {
            // Callers must hold the list lock; both callers in this class do.
            if (orderItem == null)
            {
                return;
            }

            // The item receives the batch config even if it was constructed with one, which keeps
            // the batch and its items on the same config.
            orderItem.SetBatchOrderConfig(this.batchOrderConfig);
            this.batchOrderItems.Add(orderItem);

            // Only the first item of a symbol subscribes and attaches handlers; both Init and
            // Update events are routed to Symbol_Update.
            if (this.symbols.Add(orderItem.Symbol))
            {
                subscribeProxy.SubscribeAsync(orderItem.Symbol);

                orderItem.Symbol.Init += Symbol_Update;
                orderItem.Symbol.Update += Symbol_Update;
            }
        }

        /// <summary>
        /// 添加数据到UI集合中
        /// </summary>
        /// <param name="orderItem"></param>
        private void AddToDataSource(T orderItem)
        {
            // Runs asynchronously on the UI dispatcher, so the item may show up after the caller
            // returns. The duplicate check covers the case where RefreshDataSource has already
            // included it.
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (this.DataSource == null)
                {
                    this.DataSource = new ObservableCollection<T>();
                }
                // Completed items are left out unless IsShowCompletedOrderItem is set.
                if (this.IsShowCompletedOrderItem || !orderItem.IsCompleted)
                {
                    lock (((ICollection)this.DataSource).SyncRoot)
                    {
                        if (!(this.DataSource.Any(x => x.Symbol == orderItem.Symbol && x.AccountInfo == orderItem.AccountInfo
                            && x.BSType == orderItem.BSType && x.OCFlag == orderItem.OCFlag
                            && x.OrderTypeFlag == orderItem.OrderTypeFlag && x.OrderTypeDetailFlag == orderItem.OrderTypeDetailFlag)))
                        {
                            this.DataSource.Add(orderItem);
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// 行情更新 只做为完成率的计算方式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Symbol_Update(object sender, UpdateEventArgs e)
        {
            // Each quote event only queues work. The pool thread then recomputes both sides under
            // the list lock, so the quote thread does nothing heavier than queueing.
            ThreadPool.QueueUserWorkItem(para =>
            {
                try
                {
                    lock (((ICollection)this.batchOrderItems).SyncRoot)
                    {
                        SetCompleteRate();
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg("设置完成比例异常 {0}", ex.ToString());
                }
            });
        }

        /// <summary>
        /// 更新已成完成
        /// </summary>
        private void UpdateBatchOrderInfo()
        {
            // All returns true for an empty list, so a batch with no items is marked completed.
            // The first switch of IsCompleted to true runs OnCompleted while this lock is held;
            // the lock is reentrant on the same thread, so UpdateCheckedItem inside it can take it
            // again.
            lock (((ICollection)this.batchOrderItems).SyncRoot)
            {
                if (this.batchOrderItems.All(y => y.IsCompleted))
                {
                    LogHelper.LogDebugMsg("套利完成委托记录数为 {0}", this.batchOrderItems.Count);
                    this.IsCompleted = true;
                }
                else
                {
                    this.IsCompleted = false;
                }

                SetCompleteRate();
            }

            // Once the batch is completed, checking is disabled.
            this.IsCheckedEnable = !this.IsCompleted;
        }

        /// <summary>
        /// 设置完成比例
        /// </summary>
        private void SetCompleteRate()
        {
            // Callers hold the list lock. Each side is computed only when it has items; otherwise
            // its properties keep their previous values.
            if (this.batchOrderItems == null)
            {
                return;
            }

            // Only BSType 'B' items feed the Buy properties and only 'S' items feed the Sell ones;
            // any other value counts toward neither side.
            var buydata = this.batchOrderItems.Where(x => x.BSType == 'B').ToList();
            if (buydata.Count > 0)
            {
                // While any buy item is unfilled, the order amount is the knocked amount plus the
                // remaining quantity priced at EstimateOrderPrice. Example: OrderQty 100,
                // TotalKnockQty 40, TotalKnockAmt 400 and EstimateOrderPrice 10 give a surplus of
                // 60 * 10 = 600, BuyTotalOrderAmt 1000 and BuyCompletedRate 0.4.
                if (buydata.Any(x => x.TotalKnockQty < x.OrderQty))
                {
                    this.BuyTotalKnockAmt = buydata.Sum(x => x.TotalKnockAmt);
                    /* 期权需要增加乘数 */
                    double surplusAmt = 0;
                    BatchOrderItem temp;
                    foreach (var n in buydata)
                    {
                        temp = n as BatchOrderItem;
                        /* 期权乘数 */
                        if (n.Symbol.SymbolType == SymbolType.CallOption || n.Symbol.SymbolType == SymbolType.PutOption)
                        {
                            // Option rows scale the remaining amount by ContractTimes: 3 lots left
                            // at 0.2 with ContractTimes 10000 add 6000.
                            surplusAmt += (n.OrderQty - n.TotalKnockQty) * temp.EstimateOrderPrice * n.Symbol.ContractTimes;
                        }
                        else
                        {
                            surplusAmt += (n.OrderQty - n.TotalKnockQty) * temp.EstimateOrderPrice;
                        }
                    }
                    this.BuyTotalOrderAmt = surplusAmt + this.BuyTotalKnockAmt;

                    // A total of zero or less leaves BuyCompletedRate at its previous value
                    // instead of dividing by it.
                    if (this.BuyTotalOrderAmt > 0)
                    {
                        this.BuyCompletedRate = (double)this.BuyTotalKnockAmt / (double)this.BuyTotalOrderAmt;
                    }
                }
                else
                {
                    // Once every buy item has TotalKnockQty at or above OrderQty, the order amount
                    // equals the knocked amount and the rate is set to 1.
                    this.BuyTotalKnockAmt = buydata.Sum(x => x.TotalKnockAmt);
                    this.BuyTotalOrderAmt = this.BuyTotalKnockAmt;
                    this.BuyCompletedRate = 1;
                }
            }

            var selldata = this.batchOrderItems.Where(x => x.BSType == 'S').ToList();
            if (selldata.Count > 0)
            {
                // The same calculation as the buy side, applied to 'S' items and the Sell
                // properties, including the ContractTimes scaling and the zero-total guard.
                if (selldata.Any(x => x.TotalKnockQty < x.OrderQty))
                {
                    this.SellTotalKnockAmt = selldata.Sum(x => x.TotalKnockAmt);
                    /* 期权需要添加乘数 */
                    double surplusAmt = 0;
                    BatchOrderItem temp2;
                    foreach (var n in selldata)
                    {
                        temp2 = n as BatchOrderItem;
                        /* 期权乘数 */
                        if (n.Symbol.SymbolType == SymbolType.CallOption || n.Symbol.SymbolType == SymbolType.PutOption)
                        {
                            surplusAmt += (n.OrderQty - n.TotalKnockQty) * temp2.EstimateOrderPrice * n.Symbol.ContractTimes;
                        }
                        else
                        {
                            surplusAmt += (n.OrderQty - n.TotalKnockQty) * temp2.EstimateOrderPrice;
                        }
                    }
                    this.SellTotalOrderAmt = surplusAmt + this.SellTotalKnockAmt;

                    if (this.SellTotalOrderAmt > 0)
                    {
                        this.SellCompletedRate = (double)this.SellTotalKnockAmt / (double)this.SellTotalOrderAmt;
                    }
                }
                else
                {
                    this.SellTotalKnockAmt = selldata.Sum(x => x.TotalKnockAmt);
                    this.SellTotalOrderAmt = this.SellTotalKnockAmt;
                    this.SellCompletedRate = 1;
                }
            }
        }

        /// <summary>
        /// 批量委托更新回调
        /// </summary>
        public event Action<BatchOrderBase<T>> OnUpdateBatchOrderInfo;

        private double buyTotalKncockAmt;

        /// <summary>
        /// 买入已成交金额
        /// </summary>
        public double BuyTotalKnockAmt
        {
            get
            {
                return this.buyTotalKncockAmt;
            }
            internal set
            {
                if (this.buyTotalKncockAmt != value)
                {
                    this.buyTotalKncockAmt = value;
                    this.OnPropertyChanged("BuyTotalKnockAmt");
                }
            }
        }

        /// <summary>
        /// SetCompleteRate stores knocked plus estimated remaining amount here, not the remainder
        /// alone.
        /// </summary>
        private double buyTotalOrderAmt;

        /// <summary>
        /// 买入剩余金额
        /// </summary>
        public double BuyTotalOrderAmt
        {
            get
            {
                return this.buyTotalOrderAmt;
            }
            internal set
            {
                if (this.buyTotalOrderAmt != value)
                {
                    this.buyTotalOrderAmt = value;
                    this.OnPropertyChanged("BuyTotalOrderAmt");
                }
            }
        }

        private double sellTotalKnockAmt;

        /// <summary>
        /// 卖出已成交金额
        /// </summary>
        public double SellTotalKnockAmt
        {
            get
            {
                return this.sellTotalKnockAmt;
            }
            internal set
            {
                if (this.sellTotalKnockAmt != value)
                {
                    this.sellTotalKnockAmt = value;
                    this.OnPropertyChanged("SellTotalKnockAmt");
                }
            }
        }

        private double sellTotalOrderAmt;

        /// <summary>
        /// 卖出委托金额
        /// </summary>
        public double SellTotalOrderAmt
        {
            get
            {
                return this.sellTotalOrderAmt;
            }
            internal set
            {
                if (this.sellTotalOrderAmt != value)
                {
                    this.sellTotalOrderAmt = value;
                    this.OnPropertyChanged("SellTotalOrderAmt");
                }
            }
        }

        private double buyCompetedRate;

        /// <summary>
        /// 买入完成比例
        /// </summary>
        public double BuyCompletedRate
        {
            get
            {
                return this.buyCompetedRate;
            }
            internal set
            {
                if (this.buyCompetedRate != value)
                {
                    this.buyCompetedRate = value;
                    this.OnPropertyChanged("BuyCompletedRate");
                }
            }
        }

        private double sellCompletedRate;

        /// <summary>
        /// 卖出完成比例
        /// </summary>
        public double SellCompletedRate
        {
            get
            {
                return this.sellCompletedRate;
            }
            internal set
            {
                if (this.sellCompletedRate != value)
                {
                    this.sellCompletedRate = value;
                    this.OnPropertyChanged("SellCompletedRate");
                }
            }
        }

        private bool isCompleted = false;

        /// <summary>
        /// 是否已完成
        /// </summary>
        public bool IsCompleted
        {
            get
            {
                return this.isCompleted;
            }
            set
            {
                if (this.isCompleted != value)
                {
                    this.isCompleted = value;
                    this.OnPropertyChanged("IsCompleted");

                    // OnCompleted runs only on the false-to-true transition; setting the value
                    // back to false later does not resubscribe symbols or reattach handlers.
                    if (this.isCompleted)
                    {
                        this.OnCompleted();
                    }
                }
            }
        }

        /// <summary>
        /// 完成时，取消订阅的合约
        /// </summary>
        private void OnCompleted()
        {
            // Unchecking cascades through UpdateCheckedItem to every item, so a completed batch
            // drops out of fill and withdraw requests.
            this.IsChecked = false;
            this.CloseSymbols();

            // Calls the base dispose directly, not this class's Dispose override, so the auto-fill
            // thread is not stopped by completion.
            base.Dispose();
        }

        /// <summary>
        /// 取消订阅完成合约
        /// </summary>
        private void CloseSymbols()
        {
            // Handlers are detached for each tracked symbol and the set is cleared, so a later
            // AddToSource for the same symbol would subscribe again.
            subscribeProxy.UnSubscribeAll();

            if (this.symbols.Count > 0)
            {
                foreach (var item in this.symbols)
                {
                    item.Init -= this.Symbol_Update;
                    item.Update -= this.Symbol_Update;
                }
            }

            this.symbols.Clear();
        }

        private DateTime orderTime;

        /// <summary>
        /// 发起时间
        /// </summary>
        public DateTime OrderTime
        {
            get
            {
                return this.orderTime;
            }
            internal set
            {
                if (this.orderTime != value)
                {
                    this.orderTime = value;
                    this.OnPropertyChanged("OrderTime");
                }
            }
        }

        /// <summary>
        /// 回报事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void TradeAccountsRecordChgEvent(object sender, RecordChgEventArgs e)
        {
            /* 开启线程 */
            ThreadPool.QueueUserWorkItem(para =>
            {
                // Record changes are handled on pool threads, so two changes can run at the same
                // time and finish in any order.
                try
                {
                    if (e.Record == null)
                    {
                        return;
                    }

                    // Changes whose BatchSerialNo differs are ignored; ByPatchSerialNo is not
                    // checked on this path.
                    if (e.Record.BatchSerialNo != this.BatchSerialNo)
                    {
                        return;
                    }

                    // Order matters: the item must take the record before IsCompleted and the
                    // rates are recomputed, and UpdateView then prunes the items this change
                    // completed.
                    this.RestoreBatchOrderItem(e);//修复批量委托单回报信息
                    this.UpdateBatchOrderInfo();
                    this.UpdateView();
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg(ex, "BatchSerialNo {0} OrigSerialNo {1} ByPatchSerialNo{2} 更新回报数据异常 {3}",
                        e.Record.BatchSerialNo, e.Record.OrigSerialNo, e.Record.ByPatchSerialNo, ex.ToString());
                }
            });
        }

        /// <summary>
        /// 修复批量委托单
        /// </summary>
        /// <param name="e"></param>
        private void RestoreBatchOrderItem(RecordChgEventArgs e)
        {
            try
            {
                // A record whose symbol or account can't be resolved throws. The exception is
                // logged and rethrown, so the caller skips UpdateBatchOrderInfo and UpdateView for
                // that change.
                var symbol = QuotationCenter.QuotCenter.GetSymbol(e.Record.ExchID + e.Record.StkId);
                if (symbol == null)
                {
                    throw new Exception(string.Format("无效的证券信息 {0}", e.Record.ExchID + e.Record.StkId));
                }

                var account = AccountCenter.Instance.GetAccount(e.Record.InternalAcctId);
                if (account == null)
                {
                    throw new Exception("无效的账号信息");
                }

                // A record with a new key creates an item on the fly, so items can appear long
                // after construction.
                var orderItem = this.AddBatchOrderItem(symbol, account, e.Record.BSType, e.Record.OCFlag, e.Record.OrderTypeFlag, e.Record.OrderTypeDetailFlag);

                if (orderItem != null)
                {
                    orderItem.UpdateBatchOrderItem(e.Record);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("修复明细项异常 {0}", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// 更改已完成数据集和刷新批量委托完成UI
        /// </summary>
        private void UpdateView()
        {
            try
            {
                // Pruning happens only when completed items are hidden; when they are shown, this
                // block is skipped and the event is raised directly.
                if (this.DataSource != null && this.DataSource.Count > 0 && !this.IsShowCompletedOrderItem)
                {
                    //移除所有完成的订单记录
                    List<T> completeItems = null;
                    if (this.DataSource != null)
                    {
                        lock (((ICollection)this.DataSource).SyncRoot)
                        {
                            completeItems = this.DataSource.Where(x => x.IsCompleted).ToList();
                        }
                    }

                    // Returns before OnUpdateBatchOrderInfo is raised. While completed items are
                    // hidden, listeners are therefore notified only when at least one completed
                    // item is being removed.
                    if (completeItems == null || completeItems.Count == 0)
                    {
                        return;
                    }

                    // Removal is queued at Send priority on the UI thread and works from the
                    // snapshot taken above; ObservableCollection.Remove on an item that is already
                    // gone simply returns false.
                    CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            if (this.DataSource == null)
                            {
                                return;
                            }
                            lock (((ICollection)this.DataSource).SyncRoot)
                            {
                                foreach (var item in completeItems)
                                {
                                    this.DataSource.Remove(item);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogErrMsg(ex, "添加UI集合异常");
                        }

                    }), DispatcherPriority.Send);
                }

                if (this.OnUpdateBatchOrderInfo != null)
                {
                    // Raised on the pool thread, possibly before the dispatcher removal has run.
                    this.OnUpdateBatchOrderInfo(this);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("刷新UI异常 {0}", ex.ToString());
                throw;
            }
        }

        private ObservableCollection<T> dataSource;

        /// <summary>
        /// 数据源
        /// </summary>
        public ObservableCollection<T> DataSource
        {
            get
            {
                return this.dataSource;
            }
            internal set
            {
                if (this.dataSource != value)
                {
                    this.dataSource = value;
                    this.OnPropertyChanged("DataSource");
                }
            }
        }

        private bool isChecked = true;

        /// <summary>
        /// 记录是否已勾选,与下面的属性联动
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                if (this.isChecked != value)
                {
                    this.isChecked = value;
                    this.OnPropertyChanged("IsChecked");
                }
                // UpdateCheckedItem runs even when the value is unchanged, so assigning IsChecked
                // again re-syncs items whose IsCompleted has changed since.
                UpdateCheckedItem();
            }
        }

        /// <summary>
        /// 更新其下子项属性
        /// </summary>
        private void UpdateCheckedItem()
        {
            lock (((ICollection)this.batchOrderItems).SyncRoot)
            {
                foreach (var item in this.batchOrderItems)
                {
                    if (IsChecked)
                    {
                        // A checked batch checks only its unfinished items; completed items stay
                        // unchecked, so fill and withdraw skip them.
                        item.IsChecked = !item.IsCompleted;
                    }
                    else
                    {
                        item.IsChecked = false;
                    }
                }
            }
        }


        private bool isCheckEnalbe;

        /// <summary>
        /// Cleared by UpdateBatchOrderInfo once the batch completes, and set to true while it is
        /// still open.
        /// </summary>
        public bool IsCheckedEnable
        {
            get { return this.isCheckEnalbe; }
            set
            {
                if (this.isCheckEnalbe != value)
                {
                    this.isCheckEnalbe = value;
                    this.OnPropertyChanged("IsCheckedEnable");
                }
            }
        }

        /// <summary>
        /// 是否显道已完成订单
        /// 已完成订单可查看
        /// </summary>
        private bool isShowCompletedOrderItem;
        /// <summary>
        /// Changing it rebuilds DataSource from the master list, with or without completed items.
        /// </summary>
        public bool IsShowCompletedOrderItem
        {
            get
            {
                return this.isShowCompletedOrderItem;
            }
            set
            {
                if (this.isShowCompletedOrderItem != value)
                {
                    this.isShowCompletedOrderItem = value;
                    this.OnPropertyChanged("IsCompletedOrderItem");
                    this.RefreshDataSource();
                }
            }
        }

        /// <summary>
        /// 刷新批量委托读取记录的数源
        /// </summary>
        public void RefreshDataSource()
        {
            List<T> source = null;

            // The snapshot is taken under the list lock and handed to the dispatcher, so the UI
            // collection is built on the UI thread without holding the lock. Because the
            // collection is replaced rather than edited, any reference to the old DataSource no
            // longer receives changes.
            lock (((ICollection)this.batchOrderItems).SyncRoot)
            {
                if (this.IsShowCompletedOrderItem)
                {
                    source = this.batchOrderItems.ToList();
                }
                else
                {
                    source = this.batchOrderItems.Where(x => !x.IsCompleted).ToList();
                }
            }

            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.DataSource = new ObservableCollection<T>(source);
            }), DispatcherPriority.Send);
        }

        /// <summary>
        /// 撤单
        /// </summary>
        public virtual void WithdrawOrder(bool isManualWithdraw)
        {
            // Gathers withdraw records from each checked item and sends them in a single call,
            // passing isManualWithdraw through; nothing is sent when no item returns a record.
            List<OrderRecordBase> withdrawList = new List<OrderRecordBase>();

            var items = this.batchOrderItems.Where(x => x.IsChecked).ToList();
            if (items.Count > 0)
            {
                foreach (var item in items)
                {
                    var temp = item.GetWithdrawOrderRecords();

                    if (temp != null && temp.Count > 0)
                    {
                        withdrawList.AddRange(temp);
                    }
                }
            }

            if (withdrawList.Count > 0)
            {
                TradeCenter.TraCenter.WithdrawOrder(withdrawList, 10 * 1000, isManualWithdraw);
            }
        }

        /// <summary>
        /// 自动撤单
        /// </summary>
        public virtual void AutoWithdrawOrder()
        {
            // Same as WithdrawOrder, except that items are asked for GetAutoWithdrawOrderRecords
            // and the manual flag is always false.
            List<OrderRecordBase> withdrawList = new List<OrderRecordBase>();

            var items = this.batchOrderItems.Where(x => x.IsChecked).ToList();
            if (items.Count > 0)
            {
                foreach (var item in items)
                {
                    var temp = item.GetAutoWithdrawOrderRecords();

                    if (temp != null && temp.Count > 0)
                    {
                        withdrawList.AddRange(temp);
                    }
                }
            }

            if (withdrawList.Count > 0)
            {
                TradeCenter.TraCenter.WithdrawOrder(withdrawList, 10 * 1000, false);
            }
        }

        /// <summary>
        /// 是否可以补委托
        /// </summary>
        public bool IsCanFillOrder
        {
            get
            {
                // This and the two checks below take the list lock and return true if any checked
                // item allows the action; an empty list gives false.
                lock (((ICollection)this.batchOrderItems).SyncRoot)
                {
                    if (this.batchOrderItems.Count <= 0)
                    {
                        return false;
                    }

                    return this.batchOrderItems.Any(x => x.IsChecked && x.IsCanFillOrder);
                }
            }
        }

        /// <summary>
        /// 是否可以撤单
        /// </summary>
        public bool IsCanWidthdrawOrder
        {
            get
            {
                lock (((ICollection)this.batchOrderItems).SyncRoot)
                {
                    if (this.batchOrderItems.Count <= 0)
                    {
                        return false;
                    }

                    return this.batchOrderItems.Any(x => x.IsChecked && x.IsCanWithdraw);
                }
            }
        }

        /// <summary>
        /// 是否可以自动撤单
        /// </summary>
        public bool IsCanAutoWidthdrawOrder
        {
            get
            {
                lock (((ICollection)this.batchOrderItems).SyncRoot)
                {
                    if (this.batchOrderItems.Count <= 0)
                    {
                        return false;
                    }

                    return this.batchOrderItems.Any(x => x.IsChecked && x.IsCanAutoWithdraw);
                }
            }
        }

        /// <summary>
        /// 生成对象的OrderInput
        /// </summary>
        /// <returns></returns>
        public OrderInput GetFillOrderInput()
        {
            // Builds one OrderInput for the whole batch, tagged with BatchFlag '1', OrderMode and
            // BatchSerialNo. OrderList stays unset when no checked item yields fill items, and
            // FillOrder(OrderInput) treats that as nothing to send.
            if (this.batchOrderConfig == null)
            {
                throw new Exception("无配置文件信息");
            }

            OrderInput orderInput = new OrderInput();
            orderInput.BatchFlag = '1'; //批量委托为1
            orderInput.OrderMode = this.OrderMode;
            orderInput.BatchSerialNo = this.BatchSerialNo;//批量委托编号
            var items = this.batchOrderItems.Where(x => x.IsChecked && x.IsCanFillOrder).ToList();
            if (items.Count > 0)
            {
                List<OrderItem> orderList = new List<OrderItem>();
                foreach (var item in items)
                {
                    var temp = item.GetFillOrderItem();

                    if (temp != null && temp.Count > 0)
                    {
                        orderList.AddRange(temp);
                    }
                }

                if (orderList.Count > 0)
                {
                    orderInput.OrderList = orderList;
                }
            }

            return orderInput;
        }

        /// <summary>
        /// 设置批量委托配置
        /// </summary>
        public void SetBatchOrderConfig(BatchOrderConfig pConfig)
        {
            // A null config throws. A new config is pushed to every existing item; during
            // construction the list is still empty at this point.
            if (pConfig == null)
            {
                throw new Exception("无效的批量委托配置信息");
            }
            this.batchOrderConfig = pConfig;
            foreach (var item in batchOrderItems)
            {
                item.SetBatchOrderConfig(this.batchOrderConfig);
            }
        }

        /// <summary>
        /// 补委托
        /// </summary>
        public virtual void FillOrder()
        {
            OrderInput input = this.GetFillOrderInput();
            this.FillOrder(input);
        }

        /// <summary>
        /// 带订单输入类型时的补委托
        /// </summary>
        /// <param name="orderInput"></param>
        public virtual void FillOrder(OrderInput orderInput)
        {
            // An empty input sends nothing and changes no item's status.
            if (orderInput.OrderList == null || orderInput.OrderList.Count == 0)
            {
                return;
            }

            foreach (var temp in orderInput.OrderList)
            {
                try
                {
                    // Matching compares Symbol.ServerCode with ExchID + StkID and the four flags,
                    // but not the account, so the first item with that key gets
                    // SetFillOrderStatus. Status is set before the order is sent.
                    var item = batchOrderItems.FirstOrDefault(x => x.Symbol.ServerCode == temp.ExchID + temp.StkID
                        && x.BSType == temp.BSType && x.OCFlag == temp.OCFlag
                        && x.OrderTypeFlag == temp.OrderTypeFlag
                        && x.OrderTypeDetailFlag == temp.OrderTypeDetailFlag);

                    if (item != null)
                    {
                        item.SetFillOrderStatus();
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg("设置补单状态异常 {0}", ex.Message.ToString());
                }
            }
            // Per-line status errors are logged and skipped; the whole input is still sent.
            TradeCenter.TraCenter.Order(orderInput, 10 * 1000);
        }

        #region 自动撤单

        /// <summary>
        /// 是否正在执行撤补
        /// </summary>
        public bool IsAutoFilling
        {
            // Set to true by PrepareAutoOrder and cleared by the loop thread when it ends or
            // fails; AutoOrder refuses to start while it is true.
            get { return this.isAutoFilling; }
            private set
            {
                this.isAutoFilling = value;
            }
        }

        /// <summary>
        /// 批量委托配置文件
        /// </summary>
        private BatchOrderConfig batchOrderConfig;

        /// <summary>
        /// 自动撤单线程
        /// </summary>
        Thread autoFillThread;

        /// <summary>
        /// 自动撤补线程锁
        /// </summary>
        AutoResetEvent autoFillLock = new AutoResetEvent(true);

        /// <summary>
        /// 关闭定时撤补线程
        /// </summary>
        private void ClearAutoFillThread()
        {
            try
            {
                // The event is set first so that a pending WaitOne returns, and then the thread is
                // aborted. An abort lands in the loop's catch block, which sets the event and
                // clears IsAutoFilling.
                if (this.autoFillThread != null)
                {
                    this.autoFillLock.Set();
                    this.autoFillThread.Abort();
                    this.autoFillThread = null;
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("清理AutoFillThread异常 {0}", ex.ToString());
            }
        }

        private bool isAutoFilling = false;

        /// <summary>
        /// 开启自动撤补前的预处理
        /// </summary>
        private void PrepareAutoOrder()
        {
            // Reset clears the event, which starts out signaled. This makes the loop's WaitOne
            // block for up to a second per round instead of ending after the first pass.
            this.autoFillLock.Reset();
            this.IsAutoFilling = true;
            /* 先全部撤 */
            this.WithdrawOrder(true);
        }

        /// <summary>
        /// 自动委托方法
        /// </summary>
        /// <param name="timeOut"></param>
        public virtual void AutoOrder(int timeOut)
        {
            // timeOut is compared with elapsed seconds. Both checks throw before any withdraw or
            // thread work starts.
            if (this.batchOrderConfig == null)
            {
                throw new Exception("无批量委托配置文件信息");
            }

            if (this.IsAutoFilling)
            {
                throw new Exception("重复进行自动撤补");
            }

            // Any previous loop thread is stopped before the event is reset and a fresh thread is
            // started.
            this.ClearAutoFillThread();
            this.PrepareAutoOrder();

            var startIime = DateTimeHelper.Now;
            this.autoFillThread = new Thread(x =>
            {
                try
                {
                    // Each round fills, auto-withdraws for checked items, then waits up to one
                    // second. Example with timeOut 30: rounds repeat about once a second, the
                    // first round after 30 seconds have elapsed sets the event, WaitOne returns
                    // true at once, and the loop ends by clearing IsAutoFilling.
                    do
                    {
                        this.FillOrder();
                        this.AutoWithdrawOrder();

                        if ((DateTimeHelper.Now - startIime).TotalSeconds > timeOut)
                        {
                            this.autoFillLock.Set();
                        }
                    } while (!this.autoFillLock.WaitOne(1000));
                    this.IsAutoFilling = false;
                }
                catch (Exception ex)
                {
                    this.autoFillLock.Set();
                    this.IsAutoFilling = false;

                    LogHelper.LogErrMsg("自动撤补发生异常 {0}", ex.Message.ToString());
                }
            });

            // A background thread does not keep the process alive on exit.
            this.autoFillThread.IsBackground = true;
            this.autoFillThread.Start();
        }

        /// <summary>
        /// 停止定时(自动)补单
        /// </summary>
        public void StopAutoFill()
        {
            // Stops the loop, then calls CloseFillOrderOnTheRoad on every item under the list
            // lock.
            this.ClearAutoFillThread();

            lock (((ICollection)this.batchOrderItems).SyncRoot)
            {
                foreach (var item in batchOrderItems)
                {
                    item.CloseFillOrderOnTheRoad();
                }
            }
        }

        #endregion

        /// <summary>
        /// Unsubscribes symbols and stops the auto-fill thread before the base dispose; the items
        /// themselves are not disposed here.
        /// </summary>
        public override void Dispose()
        {
            this.CloseSymbols();
            this.ClearAutoFillThread();

            base.Dispose();
        }
    }
}
