/*
 * Tracks each pairs-trading operation as a long-lived object that opens, rebalances (transfers)
 * and closes a basket of legs through batch order proxies, and keeps a static list of all such
 * operations. Operations enter the list when InitPairOrderProcess restores server records or when
 * OpenOrder passes its confirm callback; each addition raises PairOrderProcessChanged with 'A',
 * and each Status assignment raises it with 'U'. Every batch is sent by OrderImplementation, which
 * builds the request from instance state (ArbitrageNo, OrderStep, closespread, ShouldQtyGroup), so
 * that state is set before a BatchOrderProxyMgr is built and reset afterwards. Proxy events drive
 * RefreshInfo, RefreshState and UpdateProcessState, and a one-second timer runs automatic
 * fill-and-withdraw cycles until a timeout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cubic.Trade;
using Cubic.Quotation;
using Cubic.Business;
using PairsMessages;
using Cubic.Connection;
using System.ComponentModel;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.Account;
using System.Threading;
using PairsTradingWindow.Core;
using PairsTradingWindow.Entity;
using Protocol;

namespace PairsTradingWindow.Trade
{
    /// <summary>
    /// 配对交易操作过程
    /// </summary>
    public class PairOrderProcess : NotifyObject
    {
        #region 静态变量
        /// <summary>
        /// 配对交易报单模式
        /// </summary>
        static readonly int OrderMode = 26;

        /// <summary>
        /// 配对交易操作列表
        /// </summary>
        static readonly List<PairOrderProcess> MyPairOrderProcess = new List<PairOrderProcess>(); 
        #endregion

        #region 静态方法

        /// <summary>
        /// Rebuilds the static list from the trade service. It sends one query with a short timeout
        /// and does nothing if the call fails, returns another message code, or has no trade group.
        /// The list is not checked for an existing ArbitrageNo, so each call appends every item the
        /// server returns.
        /// </summary>
        internal static void InitPairOrderProcess()
        {
            ResponseItem task = PairsTradingWindow.Core.PairManagementCore.PlatformProxy.Request(NorraBex.Service.ConstService.Trade, new QRYPairsTradeInfoREQ(), Cubic.Connection.Timeout.Short);

            // The message code is checked before the cast so that an answer of another type leaves
            // qryans null and is ignored.
            if (task != null && task.IsSuccess && task.Package != null && task.Package.MsgCode == QRYPairsTradeInfoANS.MSGCODE)
            {
                QRYPairsTradeInfoANS qryans = task.Package.Message as QRYPairsTradeInfoANS;
                if (qryans != null && qryans.PairsTradeInfosGroup != null)
                {
                    foreach (var item in qryans.PairsTradeInfosGroup)
                    {
                        PairOrderProcess process = null;
                        // A restore that throws, for example an item with no holdings group, is
                        // logged and skipped so the remaining items still load.
                        try
                        {
                            process = new PairOrderProcess(item);

                        }
                        catch (Exception e)
                        {
                            PairsTradingWindow.Core.PairManagementCore.PlatformProxy.LogErrMsg("恢复配对交易出错:{0}", e);
                        }

                        if (process != null)
                        {
                            // The list's SyncRoot is the same lock used by PairOrderProcesses and
                            // OpenOrder, so additions from startup and from user opens do not
                            // interleave.
                            lock (((ICollection)PairOrderProcess.MyPairOrderProcess).SyncRoot)
                            {
                                PairOrderProcess.MyPairOrderProcess.Add(process);
                            }
                            // The event is raised outside the lock so that handlers reading
                            // PairOrderProcesses cannot block on it.
                            PairOrderProcess.OnPairOrderProcessChanged(process, 'A');
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 配对交易过程列表
        /// </summary>
        public static ReadOnlyCollection<PairOrderProcess> PairOrderProcesses
        {
            // AsReadOnly wraps the live list rather than copying it. The lock only covers creating
            // the wrapper, and later additions show through the returned collection.
            get { lock (((ICollection)MyPairOrderProcess).SyncRoot) { return MyPairOrderProcess.AsReadOnly(); } }
        }

        /// <summary>
        /// 开仓操作
        /// </summary>
        /// <param name="pair">配对交易组</param>
        /// <param name="direction">开仓方向</param>
        /// <param name="orderconfirm">报单前确认</param>
        internal static PairOrderProcess OpenOrder(SymbolPair pair, OperateDirection direction, Func<PairOpenOrderInfo, bool> orderconfirm)
        {
            // Both arguments are required. The open info is built from the pair's current spreads
            // before the caller sees it, so what is confirmed is what gets sent.
            if (pair == null)
                throw new ArgumentNullException("pair");
            if (orderconfirm == null)
                throw new ArgumentNullException("orderconfirm");

            PairOrderProcess process = null;
            PairOpenOrderInfo openinfo = new PairOpenOrderInfo(pair, direction);
            // When the callback returns false, nothing is created, listed or recorded, and the
            // method returns null.
            if (orderconfirm(openinfo))
            {
                // The constructor sends the opening batch. If it throws, the exception reaches the
                // caller and the process is neither listed nor recorded.
                process = new PairOrderProcess(openinfo);
                lock (((ICollection)MyPairOrderProcess).SyncRoot)
                {
                    MyPairOrderProcess.Add(process);
                }

                // The operation record uses OpenTime and ArbitrageNo, both filled from the
                // server's first answer inside the constructor.
                PairsTradingWindow.Entity.OperationRecord.AddRecord(process.OpenTime, process.ArbitrageNo, process.PairName, "开仓");
                PairOrderProcess.OnPairOrderProcessChanged(process, 'A');
            }

            return process;
        }

        /// <summary>
        /// 平仓操作
        /// </summary>
        /// <param name="process">配对交易过程</param>
        /// <param name="orderconfirm">报单前确认</param>
        internal static void CloseOrder(List<PairOrderProcess> process, Func<List<PairCloseOrderInfo>, bool> orderconfirm)
        {
            // Both arguments are required. An empty or unclosable selection ends in an
            // ArgumentException rather than a silent no-op.
            if (process == null)
                throw new ArgumentNullException("process");
            if (orderconfirm == null)
                throw new ArgumentNullException("orderconfirm");

            // Only processes whose IsCanClose is true contribute. GetCloseOrderInfo also returns
            // null when that flag is false, and after suspended or zero-quantity legs are removed
            // an info can hold no items.
            List<PairCloseOrderInfo> closeInfoGroup = process.Where(x => x.IsCanClose).Select(x => x.GetCloseOrderInfo())
                .ToList();
            // Null and empty infos are dropped here, so the count check below sees only infos with
            // at least one leg to send.
            closeInfoGroup.RemoveAll(x=>x==null||x.OrderItems.Count == 0);
            if (closeInfoGroup.Count == 0)
                throw new ArgumentException("没有可以平仓的交易");

            // The confirm callback receives the filtered infos, so it can show exactly the legs
            // that will be ordered.
            if(orderconfirm(closeInfoGroup))
            {
                foreach (var item in closeInfoGroup)
                {
                    // Each process is closed on its own. A failure is logged with its ArbitrageNo
                    // and the loop continues, so closes already sent are kept.
                    try
                    {
                        item.OrderProcess.CloseOrder(item);
                    }
                    catch (Exception e)
                    {
                        PairsTradingWindow.Core.PairManagementCore.PlatformProxy.LogErrMsg(e, "{0} 平仓失败!", item.OrderProcess.ArbitrageNo);
                    }
                }
            }
        }

        /// <summary>
        /// 调仓操作
        /// </summary>
        /// <param name="process">配对交易过程</param>
        /// <param name="orderconfirm">报单前确认</param>
        internal static void TransferOrder(List<PairOrderProcess> process, Func<List<PairTransferOrderInfo>, bool> orderconfirm)
        {
            // Both arguments are required. A selection that yields no legs to send ends in an
            // ArgumentException.
            if (process == null)
                throw new ArgumentNullException("process");
            if (orderconfirm == null)
                throw new ArgumentNullException("orderconfirm");

            // There is no IsCanClose filter here. GetTransferOrderInfo itself returns null once
            // Status has reached Transferred, and it returns an empty info when the pair
            // definition has been deleted.
            List<PairTransferOrderInfo> transferInfoGroup = process.Select(x => x.GetTransferOrderInfo()).ToList();
            transferInfoGroup.RemoveAll(x => x == null || x.OrderItems.Count == 0);
            if (transferInfoGroup.Count == 0)
                throw new ArgumentException("没有可以调仓的交易");

            // The callback sees every leg to be added, reduced or newly opened before anything is
            // sent.
            if (orderconfirm(transferInfoGroup))
            {
                foreach (var item in transferInfoGroup)
                {
                    try
                    {
                        // A failing transfer is logged and skipped so that the other processes in
                        // the selection still proceed.
                        item.OrderProcess.TransferOrder(item);
                    }
                    catch (Exception e)
                    {
                        PairsTradingWindow.Core.PairManagementCore.PlatformProxy.LogErrMsg(e, "{0} 调仓失败!", item.OrderProcess.ArbitrageNo);
                    }
                }
            }
        }

        /// <summary>
        /// 配对交易操作发生变化的事件
        /// </summary>
        internal static event EventHandler<PairOrderProcessChangedEventArgs> PairOrderProcessChanged;

        /// <summary>
        /// The delegate is copied to a local before the null check, so a handler removed on another
        /// thread between check and call cannot cause a null call. The process itself is passed as
        /// the sender.
        /// </summary>
        private static void OnPairOrderProcessChanged(PairOrderProcess process, char changedType)
        {
            var eh = PairOrderProcessChanged;
            if (eh != null)
                eh(process, new PairOrderProcessChangedEventArgs(process, changedType));
        }
        #endregion

        #region 实例变量
        /// <summary>
        /// Shared setup for both construction paths. It creates the auto-fill timer with only a
        /// callback, which leaves it stopped until AutoFill calls Change. It also wraps the two
        /// item collections in read-only views and routes quote snapshots and updates to
        /// RefreshInfo. Subscribing to the static SymbolPairChanged event keeps this instance
        /// referenced until Dispose runs or its pair is deleted.
        /// </summary>
        PairOrderProcess()
        {
            OrderTimer = new Timer(TimerProc);
            _AllOrderProxyItems = new ReadOnlyObservableCollection<OrderDetailItem>(AllOrderProxyItems);
            _RunningItems = new ReadOnlyObservableCollection<OrderDetailItem>(RunningItems);
            Position = new OrderProcessPosition();
            SubProxy.Init = SubProxy_Update;
            SubProxy.Update = SubProxy_Update;
            SymbolPair.SymbolPairChanged += new EventHandler<SymbolPairChangedEventArgs>(SymbolPair_SymbolPairChanged);
        }

        /// <summary>
        /// Handles both the initial quote snapshot and later changes. Unfilled amounts are priced
        /// from live quotes, so every quote change re-runs RefreshInfo.
        /// </summary>
        private void SubProxy_Update(object sender, UpdateEventArgs e)
        {
            RefreshInfo();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="openorder">开仓信息</param>
        PairOrderProcess(PairOpenOrderInfo openorder)
            : this()
        {
            // Opening path. The Status assignment below already raises the 'U' change event,
            // before the process has been added to the static list.
            if (openorder == null)
                throw new ArgumentNullException("openorder");

            Status = ArbitrageStatus.Opening;
            Pair = openorder.Pair;
            if (Pair != null)
            {
                // The process follows the live spread of its own direction so that CloseSpread
                // shows the current value until the first close freezes it.
                Pair.PropertyChanged += Pair_PropertyChanged;
                CloseSpread = openorder.Direction == OperateDirection.Forward ? Pair.ForwardSpread : Pair.BackwardSpread;
            }
            PairCode = openorder.Pair.PairCode;
            PairName = openorder.Pair.PairName;
            Direction = openorder.Direction;
            OrderQty = openorder.OrderQty;
            SAccount = openorder.SAccount;
            CAccount = openorder.CAccount;
            // OpenSpread is taken once from the pair at construction and is sent unchanged in
            // every later request.
            OpenSpread = Direction == OperateDirection.Forward ? openorder.Pair.ForwardSpread : openorder.Pair.BackwardSpread;

            // ShouldQtyGroup is filled before the proxy is built because OrderImplementation reads
            // it to set each detail's ShouldQty and to send UpdateFlag '1'. It is cleared again
            // once the proxy exists, so only requests issued while the proxy is being built carry
            // these values.
            ShouldQtyGroup.Clear();
            foreach (PairOpenOrderInfoItem item in openorder.OrderItems)
            {
                ShouldQtyGroup.Add(new ShouldQtyItem(item.Symbol, item.Group, item.OrderQty));
            }
            // OrderStep is still 0 here, so the request's ArbitrageStatus is 0.
            // OrderImplementation is passed as the sending function, and NotHandlingFill is used
            // for this batch.
            BatchOrderProxyMgr orderproxy = new BatchOrderProxyMgr(openorder.OrderItems.Select(x => x.PairOrderItem).Cast<OrderItem>().ToList(),
                PairOrderProcess.OrderMode, Cubic.Connection.Timeout.Long,
                null, OrderImplementation, FillType.NotHandlingFill);

            // When the proxy reports an error, the message is thrown and OpenOrder never adds the
            // process to the list.
            if (orderproxy.IsErrorProxy)
                throw new Exception(orderproxy.ErrorMsg);

            ShouldQtyGroup.Clear();

            // ArbitrageNo comes from the first answer. Every later request from this process,
            // including closes and transfers, carries it.
            PairsTradeOrderANS ans = orderproxy.FirstOrderANS.OrderANSMessage as PairsTradeOrderANS;
            ArbitrageNo = ans.ArbitrageNo;
            OpenTime = DateTimeHelper.ToDateTime(ans.CreateTime);
            // Each sent leg seeds a position record whose should quantity is the original order
            // quantity, with zero previous quantity, cost and fees, since nothing was held before
            // the open.
            foreach (BatchOrderProxyItemInfo item in orderproxy.OrderItemInfos)
            {
                Position.AddPositionRecord(new OrderProcessPositionRecord(item.AcctID.Account, item.Symbol, item.BSType, (item.OrigOrderItem as PairOrderItem).Group, item.OrigOrderQty, 0, 0, 0, 0) { OpenOrderTypeDetailFlag = item.OrderTypeDetailFlag });
            }
            // The proxy's items must be registered before UpdateProcessState runs, because that
            // method reads the proxies' states and the position records.
            AddOrderProxy(orderproxy);
            UpdateProcessState();
        }

        private PairOrderProcess(QRYPairsTradeInfoANS.PairsTradeInfos.PairsTradeInfosItem tradeinfositem)
            : this()
        {
            // Restore path, called only from InitPairOrderProcess, which catches and logs whatever
            // is thrown here.
            if (tradeinfositem == null)
                throw new ArgumentNullException("openorder");
            // A trade without a holdings group is rejected outright, so it never appears in the
            // list.
            if (tradeinfositem.PairsTradeShareHoldingsGroup == null)
                throw new ArgumentNullException("无持仓");

            ArbitrageNo = tradeinfositem.ArbitrageNo;
            // The server's numeric status and type values are cast through short straight onto
            // ArbitrageStatus and OperateDirection, so those enum values must match the server's
            // codes.
            Status = (ArbitrageStatus)(short)tradeinfositem.ArbitrageStatus;
            PairCode = tradeinfositem.PairsNo;
            PairName = tradeinfositem.PairsName;
            // Pair stays null when the pair code is no longer defined. Later code checks Pair
            // before use, and requests then omit PairsNo.
            Pair = SymbolPair.SymbolPairs.FirstOrDefault(x => x.PairCode == this.PairCode);
            Direction = (OperateDirection)(short)tradeinfositem.ArbitrageType;
            OrderQty = tradeinfositem.OrderQty;
            // The accounts are looked up by internal id and may come back null.
            // OrderImplementation sends only the account ids that resolved.
            SAccount = PairManagementCore.PlatformProxy.GetAccount<SAccountInfo>(tradeinfositem.StockInternalAcctId);
            CAccount = PairManagementCore.PlatformProxy.GetAccount<CAccountInfo>(tradeinfositem.CreditInternalAcctId);
            OpenSpread = tradeinfositem.OpenSpread;
            OpenTime = DateTimeHelper.ToDateTime(tradeinfositem.CreateTime);
            // A CloseBeginTime of zero or below means no close has begun, so CloseTime stays null.
            if (tradeinfositem.CloseBeginTime > 0)
            {
                CloseTime = DateTimeHelper.ToDateTime(tradeinfositem.CloseBeginTime);
            }

            // The stored close spread is kept here but may be replaced by the live spread further
            // down for trades that are still below Transferred.
            if (tradeinfositem.CloseSpread != null)
            {
                CloseSpread = tradeinfositem.CloseSpread;
            }

            // The symbol key is the exchange id concatenated with the stock id. Holdings whose
            // account or symbol cannot be resolved are skipped without a log entry.
            foreach (var sharehold in tradeinfositem.PairsTradeShareHoldingsGroup)
            {
                Cubic.Account.AccountInfo account = PairManagementCore.PlatformProxy.GetAccount(sharehold.InternalAcctId);
                Cubic.Quotation.SymbolBase sb = PairManagementCore.PlatformProxy.GetSymbol(sharehold.ExchID + sharehold.StkID);
                if (account != null && sb != null)
                {
                    Position.AddPositionRecord(new OrderProcessPositionRecord(account, sb, sharehold.BSType, sharehold.PairsGroup, sharehold.ShouldQty,
                        sharehold.PreviousQty, sharehold.PreviousCost, sharehold.YDBuyFee, sharehold.YDSellFee)
                    { OpenOrderTypeDetailFlag = sharehold.OpenOrderTypeDetailFlag, CloseOrderTypeDetailFlag = sharehold.CloseOrderTypeDetailFlag });
                }
            }

            // Past batches are rebuilt as proxies only when the server returns batch serial
            // numbers. Otherwise the process has no proxies, and UpdateProcessState leaves its
            // status as loaded.
            if (tradeinfositem.PairsTradeBatchSerialNosGroup != null)
            {
                //组织BatchSerNo对分组的字典
                Dictionary<long, int> SerialNo2Group = new Dictionary<long, int>();
                // Maps each original serial number to its pair group. A repeated serial number
                // keeps the last group seen.
                if (tradeinfositem.PairsTradePairsGroupsGroup != null)
                {
                    foreach (var item in tradeinfositem.PairsTradePairsGroupsGroup)
                        SerialNo2Group[item.OrigSerialNo] = item.PairsGroup;
                }

                // Regroups raw order records into synthetic PairOrderItems. Only records with
                // ByPatchSerialNo 0 are grouped. Records sharing account, side, exchange, stock,
                // open/close flag, RegID, both order-type flags and pair group merge into one item
                // whose OrderQty is their sum. For example, records of 300 and 200 for the same
                // stock and group give one item of 500 that carries both records. A record whose
                // OrigSerialNo is missing from SerialNo2Group makes the indexer throw
                // KeyNotFoundException.
                Func<List<OrderRecordBase>, List<Tuple<OrderItem, List<OrderRecordBase>>>> ff =
                    (dt) => {
                        List<Tuple<OrderItem, List<OrderRecordBase>>> items = new List<Tuple<OrderItem, List<OrderRecordBase>>>();
                        var allrecords = dt.Where(x => x.ByPatchSerialNo == 0).GroupBy(x => new { x.InternalAcctId,x.BSType, x.ExchID, x.StkId, x.OCFlag, x.RegID, x.OrderTypeFlag, x.OrderTypeDetailFlag, Group = SerialNo2Group[x.OrigSerialNo] });

                        foreach (var newgroup in allrecords)
                        {
                            OrderItem item = new PairOrderItem
                            {
                                InternalAcctId = newgroup.Key.InternalAcctId,
                                ByPatchSerialNo = 0,
                                RegID = newgroup.Key.RegID,
                                BSType = newgroup.Key.BSType,
                                OCFlag = newgroup.Key.OCFlag,
                                ExchID = newgroup.Key.ExchID,
                                StkID = newgroup.Key.StkId,
                                OrderTypeFlag = newgroup.Key.OrderTypeFlag,
                                OrderTypeDetailFlag = newgroup.Key.OrderTypeDetailFlag,
                                Group = newgroup.Key.Group,
                                OrderQty = newgroup.Sum(x => x.OrderQty)
                            };
                            items.Add(new Tuple<OrderItem, List<OrderRecordBase>>(item, newgroup.ToList()));
                        }
                        return items;
                    };


                // One proxy is created per batch serial number, and the grouping function rebuilds
                // that batch's items from its stored records.
                foreach (var subgroup in tradeinfositem.PairsTradeBatchSerialNosGroup)
                {
                    BatchOrderProxyMgr orderproxy = new BatchOrderProxyMgr(subgroup.BatchSerialNo, OrderImplementation, FillType.NotHandlingFill, ff);
                    AddOrderProxy(orderproxy);
                }
            }
            // If every rebuilt proxy is in state '2', this may advance the loaded status, for
            // example from Opening to Opened.
            UpdateProcessState();

            // Only trades still below Transferred follow the live spread. Finished ones keep the
            // CloseSpread loaded from the server. This comparison relies on the numeric order of
            // the ArbitrageStatus values.
            if (Pair != null && Status < ArbitrageStatus.Transferred)
            {
                Pair.PropertyChanged += Pair_PropertyChanged;
                CloseSpread = Direction == OperateDirection.Forward ? Pair.ForwardSpread : Pair.BackwardSpread;
            }
        }

        /// <summary>
        /// Registers a batch proxy. Each item becomes an OrderDetailItem tagged with its pair group
        /// and is added to Position and to the full item list. Quotes for the batch's symbols are
        /// subscribed, and totals and item states are refreshed. The proxy's events are attached
        /// only after that first refresh.
        /// </summary>
        private void AddOrderProxy(BatchOrderProxyMgr orderproxy)
        {
            if (orderproxy == null)
                return;

            OrderProxys.Add(orderproxy);
            // The set removes duplicate symbols so that each symbol is subscribed once per batch,
            // even when it appears in both groups.
            HashSet<SymbolBase> symbolgroup = new HashSet<SymbolBase>();
            List<OrderDetailItem> tempitems = new List<OrderDetailItem>();
            foreach (BatchOrderProxyItemInfo item in orderproxy.OrderItemInfos)
            {
                symbolgroup.Add(item.Symbol);
                OrderDetailItem proxyItem = new OrderDetailItem(item, orderproxy, (item.OrigOrderItem as PairOrderItem).Group);
                Position.AddOrderItem(proxyItem);

                // AllOrderProxyItems is changed on the calling thread, while RunningItems is
                // changed through the dispatcher below.
                AllOrderProxyItems.Add(proxyItem);

                tempitems.Add(proxyItem);

            }

            SubProxy.SubscribeAsync(symbolgroup);
            RefreshState();
            RefreshInfo();
            orderproxy.OrderItemUpdate += new EventHandler<OrderItemUpdateEventArgs>(Proxy_OrderItemUpdate);
            orderproxy.StateChanged += new EventHandler<StateChangedEventArgs>(Proxy_StateChanged);

            foreach (var item in tempitems)
            {
                // The last order price is taken from the newest record whose status code is
                // neither "NF" nor "NI". If no record qualifies, LastOrderPrice is left as it was.
                OrderRecordBase first = item.ItemInfo.Records.OrderByDescending(x => x.OrderTime).FirstOrDefault(x => x.StatusCode != "NF" && x.StatusCode != "NI");
                if (first != null)
                {
                    item.LastOrderPrice = first.OrderPrice;
                }

                // Items that are already complete are unchecked and locked so that fill, withdraw
                // and select-all actions skip them, and they are shown with status '2'.
                if (item.ItemInfo.IsComplete)
                {
                    item.IsChecked = false;
                    item.IsCheckedChangeEnable = false;
                    item.Status = '2';

                }
            }

            // The dispatcher call runs synchronously on the UI thread. Only incomplete items are
            // added to the running view.
            CommonDispatcher.Dispatcher.Invoke(new Action(() => { foreach (var item in tempitems.Where(x => !x.ItemInfo.IsComplete)) RunningItems.Add(item); }));
        }

        /// <summary>
        /// Raised by a proxy when one of its items changes. Totals and item states are recomputed
        /// first, and the matching display item is found by its ItemInfo reference.
        /// </summary>
        private void Proxy_OrderItemUpdate(object o, OrderItemUpdateEventArgs arg)
        {
            RefreshInfo();
            RefreshState();
            OrderDetailItem uiitem = AllOrderProxyItems.FirstOrDefault(x => x.ItemInfo == arg.OrderItem);
            // When an item completes, it is locked and marked '2' and then removed from the
            // running view on the UI thread, so the "running only" list shrinks as legs finish.
            if (arg.OrderItem.IsComplete)
            {
                if (uiitem != null)
                {
                    uiitem.IsChecked = false;
                    uiitem.IsCheckedChangeEnable = false;
                    uiitem.Status = '2';
                    CommonDispatcher.Dispatcher.Invoke(new Action(() => RunningItems.Remove(uiitem)));
                }
            }
            else
            {
                // In auto-fill mode, an incomplete item whose latest record has status code "DS"
                // triggers one immediate market fill for its remaining difference.
                if (IsAutoFill && arg.OrderRecord.StatusCode == "DS")
                {
                    #region 补单
                    // canfillorderlock and IsFilling act as a try-enter. If another fill is
                    // already in progress, this update skips the fill instead of waiting for it.
                    lock (canfillorderlock)
                    {
                        if (IsFilling)
                            return;
                        IsFilling = true;
                    }

                    try
                    {
                        // Once IsException is set, this path returns without filling. The finally
                        // block below still clears IsFilling.
                        if (IsException)
                            return;

                        // The price comes from the configured buy or sell strategy for the item's
                        // DiffQty. The order type passed is MarketOrder.
                        arg.OrderItem.FillOrder(OrderPriceType.MarketOrder, GetPrice(arg.OrderItem.Symbol, arg.OrderItem.BSType, arg.OrderItem.DiffQty), ' ');
                        if (uiitem != null)
                        {
                            uiitem.LastFillTime = DateTimeHelper.Now;
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure sets IsException, which also stops later fills from FillOrder,
                        // from the timer and from this handler.
                        IsException = true;
                        System.Windows.MessageBox.Show(e.Message, "警告", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                    }
                    finally
                    {
                        IsFilling = false;
                    }
                    #endregion
                }

            }
        }

        /// <summary>
        /// Raised when a proxy's overall state changes. Totals and states are refreshed on every
        /// change.
        /// </summary>
        private void Proxy_StateChanged(object arg1, StateChangedEventArgs arg2)
        {
            this.RefreshInfo();
            this.RefreshState();

            // When the proxy that raised the event reaches state '2', the lifecycle status is
            // advanced and auto-fill mode is switched off. Switching it off does not stop the
            // timer; StopAutoFill or the timer's own timeout does that.
            if ((arg1 as BatchOrderProxyMgr).State == '2')
            {
                UpdateProcessState();
                IsAutoFill = false;
            }
        }

        /// <summary>
        /// When this process's pair is deleted, both handlers are detached and Pair is set to null.
        /// After that, transfers produce no legs, CloseSpread stops following quotes, and requests
        /// omit PairsNo.
        /// </summary>
        void SymbolPair_SymbolPairChanged(object sender, SymbolPairChangedEventArgs e)
        {
            if (e.Pair == this.Pair && e.ChangedType == 'D')
            {
                Pair.PropertyChanged -= new PropertyChangedEventHandler(this.Pair_PropertyChanged);
                this.Pair = null;
                SymbolPair.SymbolPairChanged -= new EventHandler<SymbolPairChangedEventArgs>(this.SymbolPair_SymbolPairChanged);
            }
        }

        /// <summary>
        /// 更新操作状态
        /// </summary>
        private void UpdateProcessState()
        {
            //判断是否可以补单
            if (this.OrderProxys.Count > 0 && this.OrderProxys.Any(x => x.State != '2'))
            {
                // Auto-fill becomes available while any proxy has not reached state '2'. With no
                // proxies, both branches are skipped and the flags keep their values.
                IsAutoFillEnable = true;
            }
            //判断操作状态
            if (this.OrderProxys.Count > 0 && OrderProxys.All(x => x.State == '2'))
            {
                // When all proxies are in state '2', auto-fill and selection are cleared and the
                // status moves one step: Opening becomes Opened, Transfering becomes Transferred,
                // and Closing or SomeClosed becomes SomeClosed if any leg in either group still
                // has a CurrentQty above zero, otherwise Closed. Other statuses stay unchanged.
                IsAutoFillEnable = false;
                this.AllSelect = false;
                // The lock makes the read-and-advance of Status atomic between proxy event threads
                // that may call this method at the same time.
                lock (statusupidatelock)
                {
                    switch (this.Status)
                    {
                        case ArbitrageStatus.Opening:
                            this.Status = ArbitrageStatus.Opened;
                            break;
                        case ArbitrageStatus.Transfering:
                            this.Status = ArbitrageStatus.Transferred;
                            break;
                        case ArbitrageStatus.Closing:
                        case ArbitrageStatus.SomeClosed:
                            if (Position.Group1Record.Any(x => x.CurrentQty > 0) ||
                                Position.Group2Record.Any(x => x.CurrentQty > 0))
                                this.Status = ArbitrageStatus.SomeClosed;
                            else
                                this.Status = ArbitrageStatus.Closed;
                            break;
                    }
                }
            }
            // A process can be closed once it is at least Opened and some leg in either group has
            // a UsableQty above zero. For example, an Opened trade whose legs all have UsableQty 0
            // cannot be closed.
            this.IsCanClose = (this.Status >= ArbitrageStatus.Opened)
                && (Position.Group1Record.Any(x => x.UsableQty > 0) ||
                    Position.Group2Record.Any(x => x.UsableQty > 0));
        }

        /// <summary>
        /// Recomputes buy and sell amounts over all items. The filled part is TotalKnockAmt. For an
        /// incomplete item, the unfilled part is (OrigOrderQty − TotalKnockQty) × the strategy
        /// price for UnKnockQty × ContractTimes. For example, a buy of 1000 with 400 filled for
        /// 4000, a strategy price of 10.5 and ContractTimes 1 gives a knock amount of 4000 and a
        /// total of 4000 + 600 × 10.5 = 10300.
        /// </summary>
        private void RefreshInfo()
        {
            ExDouble buyknockamt = 0;
            ExDouble sellknockamt = 0;
            ExDouble buyunknockamt = 0;
            ExDouble sellunknockamt = 0;
            foreach (var item in this.AllOrderProxyItems)
            {
                // Items with a BSType other than 'B' or 'S' add nothing to either side.
                if (item.ItemInfo.BSType == 'B')
                {
                    buyknockamt += item.ItemInfo.TotalKnockAmt;
                    buyunknockamt += item.ItemInfo.IsComplete ? 0d : (item.ItemInfo.OrigOrderQty - item.ItemInfo.TotalKnockQty) * GetPrice(item.ItemInfo.Symbol, item.ItemInfo.BSType, item.ItemInfo.UnKnockQty) * item.ItemInfo.Symbol.ContractTimes;
                }
                else if (item.ItemInfo.BSType == 'S')
                {
                    sellknockamt += item.ItemInfo.TotalKnockAmt;
                    sellunknockamt += item.ItemInfo.IsComplete ? 0d : (item.ItemInfo.OrigOrderQty - item.ItemInfo.TotalKnockQty) * GetPrice(item.ItemInfo.Symbol, item.ItemInfo.BSType, item.ItemInfo.UnKnockQty) * item.ItemInfo.Symbol.ContractTimes;
                }
            }

            this.BuyKnockAmt = buyknockamt;
            this.SellKnockAmt = sellknockamt;
            this.BuyTotalAmt = buyknockamt + buyunknockamt;
            this.SellTotalAmt = sellknockamt + sellunknockamt;

            // BuyLength is a star size equal to filled ÷ unfilled, for example 4000 / 6300 ≈
            // 0.635. When nothing is filled yet, or the total is zero, double.Epsilon keeps the
            // value positive. When the total equals the filled amount and is not zero,
            // double.MaxValue is used.
            if (this.BuyTotalAmt != this.BuyKnockAmt || this.BuyTotalAmt == 0d)
            {
                this.BuyLength = new System.Windows.GridLength(this.BuyTotalAmt - this.BuyKnockAmt != 0d && this.BuyKnockAmt > 0d ? (this.BuyKnockAmt / (this.BuyTotalAmt - this.BuyKnockAmt)).RealValue : double.Epsilon, System.Windows.GridUnitType.Star);
            }
            else
            {
                this.BuyLength = new System.Windows.GridLength(double.MaxValue, System.Windows.GridUnitType.Star);
            }

            // The sell side uses the same rules as the buy side, with its own totals.
            if (this.SellTotalAmt != this.SellKnockAmt || this.SellTotalAmt == 0d)
            {
                this.SellLength = new System.Windows.GridLength(this.SellTotalAmt - this.SellKnockAmt != 0d && this.SellKnockAmt > 0d ? (this.SellKnockAmt / (this.SellTotalAmt - this.SellKnockAmt)).RealValue : double.Epsilon, System.Windows.GridUnitType.Star);
            }
            else
            {
                this.SellLength = new System.Windows.GridLength(double.MaxValue, System.Windows.GridUnitType.Star);
            }
        }

        /// <summary>
        /// Sets each item's display state by priority: a failed split gives '3'/"F", a possible
        /// fill gives '5'/"F", a possible withdrawal gives '4'/"W", and anything else gives
        /// '1'/"N". A completed item is then overridden to '2'.
        /// </summary>
        private void RefreshState()
        {
            foreach (var item in this.AllOrderProxyItems)
            {
                if (item.ItemInfo != null && item.ItemInfo.SplitOrderIsFaild())
                {
                    item.Status = '3';
                    item.ItemStatus = "F";
                }
                else if (item.ItemInfo != null && item.ItemInfo.CanFillOrder())
                {
                    item.Status = '5';
                    item.ItemStatus = "F";
                }
                else if (item.ItemInfo != null && item.ItemInfo.CanWithdrawOrder(true))
                {
                    item.Status = '4';
                    item.ItemStatus = "W";
                }
                else
                {
                    item.Status = '1';
                    item.ItemStatus = "N";

                }

                if (item.ItemInfo.IsComplete)
                {
                    item.Status = '2';

                }
            }


            // Manual fill and withdraw buttons are disabled during auto-fill and in the Opened,
            // SomeClosed, Transferred and Closed states. In other states each button is enabled
            // when any item qualifies for it.
            if (IsAutoFill || Status == ArbitrageStatus.Closed || Status == ArbitrageStatus.Opened || Status == ArbitrageStatus.SomeClosed || Status == ArbitrageStatus.Transferred)
            {
                IsFillEnable = false;
                IsWithdrawEnable = false;
            }
            else
            {
                bool fillable = false;
                bool withdrawable = false;
                foreach (var item in AllOrderProxyItems)
                {
                    // Because of the else, an item that can be filled is not also counted as
                    // withdrawable in the same pass.
                    if (item.ItemInfo != null && item.ItemInfo.CanFillOrder())
                    {
                        fillable = true;
                    }
                    else if (item.ItemInfo != null && item.ItemInfo.CanWithdrawOrder(true))
                    {
                        withdrawable = true;
                    }
                }
                IsFillEnable = fillable;
                IsWithdrawEnable = withdrawable;
            }
        }

        /// <summary>
        /// Keeps CloseSpread equal to the live spread of the process's direction until Status
        /// reaches Transferred. Every direction other than Forward follows BackwardSpread.
        /// </summary>
        void Pair_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.Status >= ArbitrageStatus.Transferred)
                return;

            switch (this.Direction)
            {
                case OperateDirection.Forward:
                    if (e.PropertyName == "ForwardSpread")
                        this.CloseSpread = this.Pair.ForwardSpread;
                    break;
                default:
                    if (e.PropertyName == "BackwardSpread")
                        this.CloseSpread = this.Pair.BackwardSpread;
                    break;
            }
        }

        /// <summary>
        /// 按价格策略取得报单价格
        /// </summary>
        private double GetPrice(SymbolBase sb, char bstype, long qty)
        {
            // Buys use the configured buy strategy and sells the sell strategy, both priced for
            // the given quantity. For any other side the method returns 0 without asking a
            // strategy.
            double price = 0d;
            if (bstype == 'B')
            {
                price = (double)Cubic.Trade.OrderPrice.GetStrategyPrice(sb, PairManagementCore.Config.BuyPriceStrategy, bstype, qty, 0).Item1;
            }
            else if (bstype == 'S')
            {
                price = (double)Cubic.Trade.OrderPrice.GetStrategyPrice(sb, PairManagementCore.Config.SellPriceStrategy, bstype, qty, 0).Item1;
            }
            return price;
        }

        /// <summary>
        /// 配对交易编号
        /// </summary>
        public int PairCode { get; set; }

        /// <summary>
        /// 配对交易名
        /// </summary>
        public string PairName { get; private set; }

        /// <summary>
        /// 配对交易组
        /// </summary>
        internal SymbolPair Pair { get; private set; }

        /// <summary>
        /// 配对交易方向
        /// </summary>
        public OperateDirection Direction { get; private set; }

        /// <summary>
        /// 配对交易数量
        /// </summary>
        public long OrderQty { get; private set; }

        /// <summary>
        /// 股票交易账户
        /// </summary>
        public SAccountInfo SAccount { get; private set; }

        /// <summary>
        /// 信用交易账户
        /// </summary>
        public CAccountInfo CAccount { get; private set; }

        /// <summary>
        /// 配对交易编码
        /// </summary>
        public int ArbitrageNo { get; private set; }

        /// <summary>
        /// 开仓价差
        /// </summary>
        public double OpenSpread { get; private set; }

        /// <summary>
        /// 开仓时间
        /// </summary>
        public DateTime OpenTime { get; private set; }

        /// <summary>
        /// 持仓信息
        /// </summary>
        public OrderProcessPosition Position { get; private set; }

        /// <summary>
        /// Backing field for the displayed close spread. It is separate from the nullable
        /// closespread below, which holds the value sent in close requests.
        /// </summary>
        double closeSpread;
        /// <summary>
        /// 报平仓价差
        /// </summary>
        public double CloseSpread
        {
            get { return closeSpread; }
            private set
            {
                closeSpread = value;
                OnPropertyChanged("CloseSpread");
            }
        }

        DateTime? closeTime;
        /// <summary>
        /// 报平仓时间
        /// </summary>
        public DateTime? CloseTime
        {
            get { return closeTime; }
            private set
            {
                closeTime = value;
                OnPropertyChanged("CloseTime");
            }
        }

        ArbitrageStatus status;
        /// <summary>
        /// 当前状态
        /// </summary>
        public ArbitrageStatus Status
        {
            get { return status; }
            private set
            {
                status = value;
                OnPropertyChanged("Status");
                // Every assignment raises both PropertyChanged and the static change event with
                // 'U', even when the value is unchanged.
                PairOrderProcess.OnPairOrderProcessChanged(this, 'U');
            }
        }

        double floatPnl;
        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public double FloatPnl
        {
            get { return floatPnl; }
            private set
            {
                floatPnl = value;
                OnPropertyChanged("FloatPnl");
            }
        }

        double totalPnl;
        /// <summary>
        /// 总盈亏
        /// </summary>
        public double TotalPnl
        {
            get { return totalPnl; }
            private set
            {
                totalPnl = value;
                OnPropertyChanged("TotalPnl");
            }
        }

        ExDouble sellTotalAmt;
        /// <summary>
        /// 卖出总金额
        /// </summary>
        public ExDouble SellTotalAmt
        {
            get { return sellTotalAmt; }
            private set
            {
                // The amount setters notify only on a real change, because RefreshInfo reassigns
                // all of them on every quote tick.
                if (sellTotalAmt != value)
                {
                    sellTotalAmt = value;
                    OnPropertyChanged("SellTotalAmt");
                }
            }
        }

        ExDouble sellKnockAmt;
        /// <summary>
        /// 卖出已成交金额
        /// </summary>
        public ExDouble SellKnockAmt
        {
            get { return sellKnockAmt; }
            private set
            {
                if (sellKnockAmt != value)
                {
                    sellKnockAmt = value;
                    OnPropertyChanged("SellKnockAmt");
                }
            }
        }


        System.Windows.GridLength sellLength;
        /// <summary>
        /// 卖出长度
        /// </summary>
        public System.Windows.GridLength SellLength
        {
            get { return sellLength; }
            private set
            {
                if (sellLength != value)
                {
                    sellLength = value;
                    OnPropertyChanged("SellLength");
                }
            }
        }


        ExDouble buyTotalAmt;
        /// <summary>
        /// 买入总金额
        /// </summary>
        public ExDouble BuyTotalAmt
        {
            get { return buyTotalAmt; }
            private set
            {
                if (buyTotalAmt != value)
                {
                    buyTotalAmt = value;
                    OnPropertyChanged("BuyTotalAmt");
                }
            }
        }

        ExDouble buyKnockAmt;
        /// <summary>
        /// 买入已成交金额
        /// </summary>
        public ExDouble BuyKnockAmt
        {
            get { return buyKnockAmt; }
            private set
            {
                if (buyKnockAmt != value)
                {
                    buyKnockAmt = value;
                    OnPropertyChanged("BuyKnockAmt");
                }
            }
        }

        System.Windows.GridLength buyLength;
        /// <summary>
        /// 买入长度
        /// </summary>
        public System.Windows.GridLength BuyLength
        {
            get { return buyLength; }
            private set
            {
                if (buyLength != value)
                {
                    buyLength = value;
                    OnPropertyChanged("BuyLength");
                }
            }
        }

        bool isCanClose = false;
        /// <summary>
        /// 是否可以报平仓
        /// </summary>
        public bool IsCanClose
        {
            get
            {
                return isCanClose;
            }
            private set
            {
                isCanClose = value;
                OnPropertyChanged("IsCanClose");
            }
        }

        bool allSelect = true;
        /// <summary>
        /// 全选标志
        /// </summary>
        public bool AllSelect
        {
            get
            {
                return allSelect;
            }
            set
            {
                // The selection is applied only to items whose checkbox is enabled, so completed
                // or auto-fill-locked items keep their state. UpdateProcessState sets this to
                // false when all proxies finish.
                allSelect = value;
                foreach (var item in AllOrderProxyItems)
                {
                    if (item.IsCheckedChangeEnable)
                        item.IsChecked = allSelect;
                }
                OnPropertyChanged("AllSelect");
            }
        }

        bool isFillEnable;
        /// <summary>
        /// 扫单按钮可用
        /// </summary>
        public bool IsFillEnable
        {
            get
            {
                return isFillEnable;
            }
            private set
            {
                isFillEnable = value;
                OnPropertyChanged("IsFillEnable");
            }
        }

        bool isWithdrawEnable;
        /// <summary>
        /// 撤单按钮可用
        /// </summary>
        public bool IsWithdrawEnable
        {
            get
            {
                return isWithdrawEnable;
            }
            private set
            {
                isWithdrawEnable = value;
                OnPropertyChanged("IsWithdrawEnable");
            }
        }


        bool isAutoFillEnable = false;
        /// <summary>
        /// 自动补单按钮可用
        /// </summary>
        public bool IsAutoFillEnable
        {
            get
            {
                return isAutoFillEnable;
            }
            private set
            {
                isAutoFillEnable = value;
                OnPropertyChanged("IsAutoFillEnable");
            }
        }

        bool isStopAutoFillEnble = false;
        /// <summary>
        /// 停止自动补单按钮可用
        /// </summary>
        public bool IsStopAutoFillEnble
        {
            get
            {
                return isStopAutoFillEnble;
            }
            private set
            {
                isStopAutoFillEnble = value;
                OnPropertyChanged("IsStopAutoFillEnble");
            }
        }

        bool isAutoFill = false;
        public bool IsAutoFill
        {
            get
            {
                return isAutoFill;
            }
            set
            {
                // Turning auto-fill on locks every item's checkbox and disables auto-fill, manual
                // fill and withdraw. Turning it off re-enables checkboxes for incomplete items and
                // lets RefreshState recompute the buttons. The timer is started and stopped
                // elsewhere, by AutoFill and StopAutoFill.
                isAutoFill = value;
                if (isAutoFill)
                {
                    IsAutoFillEnable = false;
                    IsStopAutoFillEnble = true;
                    IsFillEnable = false;
                    IsWithdrawEnable = false;
                    foreach (var item in AllOrderProxyItems)
                        item.IsCheckedChangeEnable = false;

                }
                else
                {
                    IsAutoFillEnable = true;
                    IsStopAutoFillEnble = false;
                    foreach (var item in AllOrderProxyItems)
                        item.IsCheckedChangeEnable = !item.ItemInfo.IsComplete;
                    this.RefreshState();
                }

                OnPropertyChanged("IsAutoFill");
            }
        }

        bool isOnlyShowRunning = true;
        public bool IsOnlyShowRunning
        {
            get
            {
                return isOnlyShowRunning;
            }
            set
            {
                // A repeated value is ignored. The OrderItems notification makes bound views
                // switch between the running items and all items.
                if (isOnlyShowRunning == value) return;

                isOnlyShowRunning = value;
                OnPropertyChanged("IsOnlyShowRunning");
                OnPropertyChanged("OrderItems");
            }
        }

        public bool IsHasOrderItem
        {
            // Counts all items, including completed ones, through the read-only view.
            get { return _AllOrderProxyItems.Count > 0; }
        }
        /// <summary>
        /// These views are created once in the constructor over the private collections, so
        /// bindings see later changes without the reference being replaced.
        /// </summary>
        private readonly ReadOnlyObservableCollection<OrderDetailItem> _AllOrderProxyItems;
        private readonly ReadOnlyObservableCollection<OrderDetailItem> _RunningItems;
        public ReadOnlyObservableCollection<OrderDetailItem> OrderItems
        {
            // The returned view depends on IsOnlyShowRunning, and that setter raises the
            // OrderItems change.
            get { return IsOnlyShowRunning ? _RunningItems : _AllOrderProxyItems; }
        }

        /// <summary>
        /// Items are added to AllOrderProxyItems but never removed from it here. RunningItems holds
        /// only incomplete items and is changed on the UI dispatcher.
        /// </summary>
        private readonly ObservableCollection<OrderDetailItem> AllOrderProxyItems = new ObservableCollection<OrderDetailItem>();
        private readonly ObservableCollection<OrderDetailItem> RunningItems = new ObservableCollection<OrderDetailItem>();

        /// <summary>
        /// 配对交易报单
        /// </summary>
        readonly List<BatchOrderProxyMgr> OrderProxys = new List<BatchOrderProxyMgr>();
        /// <summary>
        /// 行情订阅
        /// </summary>
        SubscribeProxy SubProxy = new SubscribeProxy(new SymbolField[] { SymbolField.BuyPrice1, SymbolField.SellPrice1, SymbolField.KnockPrice });

        /// <summary>
        /// 交易暂停标识
        /// </summary>
        bool isPause;
        /// <summary>
        /// 交易暂停
        /// </summary>
        public bool IsPause
        {
            get { return isPause; }
            set
            {
                if (isPause == value)
                    return;

                // On resume, the symbols of all items are subscribed again and both quote
                // callbacks are re-attached. If there are no items, nothing is subscribed.
                if (!value)
                {
                    HashSet<Cubic.Quotation.SymbolBase> symbolIds = new HashSet<SymbolBase>();
                    foreach (var item in AllOrderProxyItems)
                        symbolIds.Add(item.ItemInfo.Symbol);
                    if (symbolIds.Count > 0)
                    {
                        SubProxy.Init = SubProxy_Update;
                        SubProxy.Update = SubProxy_Update;
                        SubProxy.SubscribeAsync(symbolIds);
                    }
                }
                else
                {
                    // Pausing drops every quote subscription, so unfilled amounts stop updating,
                    // and it also stops auto-fill and its timer.
                    SubProxy.UnSubscribeAll();
                    StopAutoFill();
                }

                // The flag is stored only after the subscription work, and a repeated value
                // returns before any work is done.
                isPause = value;
            }
        }
        /// <summary>
        /// 标示状态更新线程锁
        /// </summary>
        readonly object statusupidatelock = new object();
        /// <summary>
        /// 标示扫单线程锁
        /// </summary>
        readonly object canfillorderlock = new object();
        /// <summary>
        /// 应有数量列表
        /// </summary>
        readonly List<ShouldQtyItem> ShouldQtyGroup = new List<ShouldQtyItem>();

        /// <summary>
        /// 报单时的平仓价差
        /// </summary>
        double? closespread;

        #endregion
        #region 自动补单定时器属性及方法
        /// <summary>
        /// 自动补单定时器
        /// </summary>
        readonly Timer OrderTimer;
        /// <summary>
        /// 是否正在扫单标识
        /// </summary>
        bool IsFilling = false;
        /// <summary>
        /// Error flag set by failed fills and withdrawals. While it is set, fills are not committed
        /// and timer cycles skip their withdrawals. Nothing in this class clears it.
        /// </summary>
        bool IsException = false;
        /// <summary>
        /// OrderStep is set to 1 before a transfer batch and 2 before a close batch, and it is
        /// restored only when building that batch fails. OrderImplementation maps 0, 1 and 2 to the
        /// request ArbitrageStatus values 0, 2 and 4.
        /// </summary>
        int OrderStep = 0;

        /// <summary>
        /// 开始撤单时间
        /// </summary>
        DateTime Now = new DateTime();
        /// <summary>
        /// Together with Now, this bounds an auto-fill run. Now is the start time, and this value
        /// is in seconds, which TimerProc multiplies by 1000 before comparing with elapsed
        /// milliseconds.
        /// </summary>
        int WithdrawTimeout = 0;

        /// <summary>
        /// 撤单函数
        /// </summary>
        /// <returns></returns>
        public List<OrderResponse> WithdrawOrder()
        {
            // Groups the checked items by their proxy and sends one withdrawal per proxy with the
            // flag true. Items are not filtered for withdrawability here. The result holds one
            // response per proxy, or is empty when nothing is checked.
            List<OrderResponse> responseros = new List<OrderResponse>();
            Dictionary<BatchOrderProxyMgr, List<BatchOrderProxyItemInfo>> withdrawdata = new Dictionary<BatchOrderProxyMgr, List<BatchOrderProxyItemInfo>>();
            foreach (OrderDetailItem item in AllOrderProxyItems)
            {
                if (item.IsChecked)
                {
                    if (withdrawdata.ContainsKey(item.OrderProxy))
                    {

                        withdrawdata[item.OrderProxy].Add(item.ItemInfo);
                    }
                    else
                    {
                        withdrawdata[item.OrderProxy] = new List<BatchOrderProxyItemInfo>() { item.ItemInfo };
                    }
                }
            }

            if (withdrawdata.Count > 0)
            {
                foreach (var pair in withdrawdata)
                    responseros.Add(pair.Key.WithdrawOrder(pair.Value, true));
            }

            return responseros;
        }

        public List<OrderANS> FillOrder()
        {
            // At least one checked item must be fillable, otherwise the exception text tells the
            // user the condition: a positive difference and nothing still pending.
            if (!AllOrderProxyItems.Any(x => x != null && x.IsChecked && x.ItemInfo != null && x.ItemInfo.CanFillOrder()))
            {
                throw new Exception("请选择满足补单条件（差额大于零，并且挂单数量等于零）的证券代码");
            }
            // If a timer cycle or auto-fill update is already filling, this returns null instead
            // of waiting.
            lock (canfillorderlock)
            {
                if (IsFilling)
                    return null;

                IsFilling = true;
            }

            List<OrderANS> responses = null;
            Dictionary<BatchOrderProxyMgr, List<OrderDetailItem>> orderdata = new Dictionary<BatchOrderProxyMgr, List<OrderDetailItem>>();
            try
            {
            foreach (OrderDetailItem item in AllOrderProxyItems)
            {
                if (item.IsChecked && item.ItemInfo.CanFillOrder())
                {
                    // BeginFillOrder is called once per proxy, before that proxy's first appended
                    // item. Later items for the same proxy are only appended.
                    if (!orderdata.ContainsKey(item.OrderProxy))
                    {
                        item.OrderProxy.BeginFillOrder();
                        orderdata[item.OrderProxy] = new List<OrderDetailItem>() { item };
                    }
                    else
                    {
                        orderdata[item.OrderProxy].Add(item);
                    }

                    // Each item is filled at market type with the strategy price for its DiffQty,
                    // and its LastFillTime is reset. That reset delays any timer withdrawal for
                    // the item by the configured interval.
                    item.OrderProxy.AppendFillOrderItem(item.ItemInfo, OrderPriceType.MarketOrder, GetPrice(item.ItemInfo.Symbol, item.ItemInfo.BSType, item.ItemInfo.DiffQty), ' ');
                    item.LastFillTime = DateTimeHelper.Now;
                }
            }

                // If an earlier error set IsException, the appended items are not committed and
                // the method returns null.
                if (IsException)
                    return null;
                responses = new List<OrderANS>();
                foreach (var items in orderdata)
                {
                    // Each proxy commits with a 10000 timeout. For answers that are not fully
                    // successful, each failed detail is matched back to an item by exchange and
                    // trade code, and that item is marked '3'.
                    OrderANS ans = items.Key.CommitFillOrder(10000);
                    if (ans != null && !ans.IsOrderAllSuccess)
                    {
                        foreach (var ansitem in ans.OrderANSItems)
                        {
                            if (ansitem.ErrCode != ErrorMessages.SUCCESS)
                            {
                                // Only the first item of the proxy with that exchange and code is
                                // marked, even when the same stock appears in both groups.
                                OrderDetailItem item = items.Value.FirstOrDefault(x => x.ItemInfo.Symbol.ExchID == ansitem.ExchID && x.ItemInfo.Symbol.TradeCode == ansitem.StkID);
                                if (item != null)
                                {
                                    item.Status = '3';
                                }
                            }
                        }
                    }
                    // Null answers are added too, so the list has one entry per committed proxy.
                    responses.Add(ans);
                }
            }
            catch (NotConnectException)
            {
            }
            catch (Exception e)
            {
                // Any other error sets IsException and shows a warning. If it happens while
                // appending, the method returns null. If it happens while committing, it returns
                // the answers collected so far.
                IsException = true;
                System.Windows.MessageBox.Show(e.Message, "警告", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
            finally
            {
                IsFilling = false;
            }

            return responses;

        }

        /// <summary>
        /// Starts auto-fill for timeout seconds. It records the start time, locks the UI through
        /// IsAutoFill, withdraws the checked orders so that their remaining quantity can be
        /// refilled, and then starts the timer.
        /// </summary>
        public void AutoFill(int timeout)
        {
            this.Now = QuadeRia.Common.Helpers.DateTimeHelper.Now;
            this.WithdrawTimeout = timeout;
            IsAutoFill = true;
            try
            {
                Dictionary<BatchOrderProxyMgr, List<BatchOrderProxyItemInfo>> withdrawdata = new Dictionary<BatchOrderProxyMgr, List<BatchOrderProxyItemInfo>>();
                foreach (OrderDetailItem item in AllOrderProxyItems)
                {
                    if (item.IsChecked)
                    {
                        // Buys on a symbol at its upper limit and sells on one at its lower limit
                        // are left untouched, here and in each timer cycle.
                        if (item.ItemInfo.Symbol.Status == SymbolStatus.SurgedLimit && item.ItemInfo.BSType == 'B')
                            continue;
                        if (item.ItemInfo.Symbol.Status == SymbolStatus.DeclineLimit && item.ItemInfo.BSType == 'S')
                            continue;
                        if (withdrawdata.ContainsKey(item.OrderProxy))
                        {
                            withdrawdata[item.OrderProxy].Add(item.ItemInfo);
                        }
                        else
                        {
                            withdrawdata[item.OrderProxy] = new List<BatchOrderProxyItemInfo>() { item.ItemInfo };
                        }
                    }
                }

                if (withdrawdata.Count > 0)
                {
                    foreach (var pair in withdrawdata)
                        pair.Key.WithdrawOrder(pair.Value, false);
                }
            }
            finally
            {
                // The timer starts in finally, so cycles run even if a withdrawal throws. The
                // exception still reaches the caller. The first tick is after one second, and
                // later ticks follow every second.
                OrderTimer.Change(1000, 1000);
            }
        }

        public void StopAutoFill()
        {
            // Clears auto-fill mode, which unlocks checkboxes, and stops the timer. Dispose and
            // pausing both call this.
            IsAutoFill = false;
            OrderTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
        }

        /// <summary>
        /// Runs on a timer thread about once a second. Each tick first fills checked items whose
        /// side interval has passed, then withdraws checked items whose interval has passed.
        /// </summary>
        private void TimerProc(object state)
        {
            DateTime now = QuadeRia.Common.Helpers.DateTimeHelper.Now;

            TimeSpan timespan = now - Now;

            // For example, with a timeout of 30 the run ends on the first tick more than 30000 ms
            // after AutoFill was called, and the timer is stopped.
            if (timespan.TotalMilliseconds > WithdrawTimeout * 1000)
            {
                IsAutoFill = false;
                OrderTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
                return;
            }

            // Same try-enter as FillOrder. When another fill holds IsFilling, this tick skips its
            // fill phase but still runs the withdrawal phase.
            bool filling = true;
            lock (canfillorderlock)
            {
                if (IsFilling)
                    filling = false;
                else
                    IsFilling = true;
            }

            if (filling)
            {
                HashSet<BatchOrderProxyMgr> orders = new HashSet<BatchOrderProxyMgr>();

                try
                {
                foreach (OrderDetailItem item in AllOrderProxyItems)
                {
                    // An item is refilled only when it is checked, fillable, and its side's
                    // withdraw interval has passed since LastFillTime.
                    if (item.IsChecked && item.ItemInfo.CanFillOrder() && IsNeedWithdrawAndOrder(item))
                    {
                        if (!orders.Contains(item.OrderProxy))
                        {
                            item.OrderProxy.BeginFillOrder();
                            orders.Add(item.OrderProxy);
                        }
                        item.OrderProxy.AppendFillOrderItem(item.ItemInfo, OrderPriceType.MarketOrder, GetPrice(item.ItemInfo.Symbol, item.ItemInfo.BSType, item.ItemInfo.DiffQty), ' ');
                        // Resetting LastFillTime here means an item filled in this tick fails the
                        // interval test in the withdrawal phase below, so it is not withdrawn in
                        // the same tick.
                        item.LastFillTime = DateTimeHelper.Now;
                    }
                }

                    // Commits are skipped once IsException is set, although the items were already
                    // appended.
                    if (!IsException)
                    {
                        foreach (var order in orders)
                        {
                            order.CommitFillOrder(10000);
                        }
                    }

                }
                catch (NotConnectException)
                {
                }
                catch (Exception e)
                {
                    IsException = true;
                    // The exception is rethrown on the UI dispatcher so that it surfaces on the UI
                    // thread instead of being lost on the timer thread.
                    CommonDispatcher.Dispatcher.BeginInvoke(new Action(() => { throw e; }));
                }
                finally
                {
                    IsFilling = false;
                }


            }

            // The withdrawal phase cancels checked orders that have waited longer than their
            // side's interval, so that a later tick can refill them at a fresh price. Limit-locked
            // sides are skipped as in AutoFill.
            Dictionary<BatchOrderProxyMgr, List<BatchOrderProxyItemInfo>> withdrawdata = new Dictionary<BatchOrderProxyMgr, List<BatchOrderProxyItemInfo>>();
            foreach (OrderDetailItem item in AllOrderProxyItems)
            {
                if (item.IsChecked && IsNeedWithdrawAndOrder(item))
                {
                    if (item.ItemInfo.Symbol.Status == SymbolStatus.SurgedLimit && item.ItemInfo.BSType == 'B')
                        continue;
                    if(item.ItemInfo.Symbol.Status == SymbolStatus.DeclineLimit && item.ItemInfo.BSType == 'S')
                        continue;
                    if (withdrawdata.ContainsKey(item.OrderProxy))
                    {
                        withdrawdata[item.OrderProxy].Add(item.ItemInfo);
                    }
                    else
                    {
                        withdrawdata[item.OrderProxy] = new List<BatchOrderProxyItemInfo>() { item.ItemInfo };
                    }
                }
            }

            // After any error, withdrawals stop too, although the timer keeps ticking until its
            // timeout or StopAutoFill.
            if (IsException)
                return;
            try
            {
                if (withdrawdata.Count > 0)
                {
                    foreach (var pair in withdrawdata)
                        pair.Key.WithdrawOrder(pair.Value, false);
                }
            }
            catch (NotConnectException)
            {
                // A lost connection ends this tick quietly, and the next tick tries again.
                return;
            }
            catch (Exception e)
            {
                IsException = true;
                CommonDispatcher.Dispatcher.BeginInvoke(new Action(() => { throw e; }));
            }
        }

        /// <summary>
        /// Returns true when more than the configured interval, in seconds, has passed since the
        /// item's last fill. For example, with BuyWithdrawInterval 5 and a buy last filled 6 s ago,
        /// it returns true. Items with a side other than 'B' or 'S' return false.
        /// </summary>
        private bool IsNeedWithdrawAndOrder(OrderDetailItem item)
        {
            bool result = false;
            if (item.ItemInfo.BSType == 'B')
            {
                //买入
                TimeSpan interval = QuadeRia.Common.Helpers.DateTimeHelper.Now - item.LastFillTime;
                if (interval.TotalMilliseconds > PairManagementCore.Config.BuyWithdrawInterval * 1000)
                {
                    //需要重新报单
                    result = true;
                }
            }
            else if (item.ItemInfo.BSType == 'S')
            {
                //卖出
                if ((QuadeRia.Common.Helpers.DateTimeHelper.Now - item.LastFillTime).TotalMilliseconds > PairManagementCore.Config.SellWithdrawInterval * 1000)
                {
                    //需要重新报单
                    result = true;
                }
            }

            return result;
        }
        #endregion

        #region 平仓方法

        /// <summary>
        /// 得到平仓时报单信息
        /// </summary>
        /// <returns></returns>
        PairCloseOrderInfo GetCloseOrderInfo()
        {
            // Returns null when the process cannot be closed. The static CloseOrder drops such
            // results.
            if (!this.IsCanClose)
                return null;

            List<PairCloseOrderInfoItem> items = new List<PairCloseOrderInfoItem>();
            // The quantity rounding rule is read once and applied to every buy-to-close leg.
            QtyType qtytype = UserHelper.GetQtyType();
            foreach (OrderProcessPositionRecord item in this.Position.Group1Record)
            {
                if (item.UsableQty > 0)
                {
                    char closetype = '\0';
                    long closeqty = 0;
                    // A long leg is closed by selling its full usable quantity. A short leg is
                    // closed by buying the usable quantity rounded with RoundBuyQty.
                    if (item.BSType == 'B')
                    {
                        closetype = 'S';
                        closeqty = item.UsableQty;
                    }
                    else
                    {
                        closetype = 'B';
                        closeqty = OrderQtyHelper.RoundBuyQty(item.UsableQty, item.Symbol, qtytype);
                    }
                    items.Add(new PairCloseOrderInfoItem(item.Account, item.Symbol, closeqty, closetype, item.PairsGroup, item.OpenOrderTypeDetailFlag));
                }

            }

            // Group 2 legs use the same close rules as group 1 and keep their own PairsGroup.
            foreach (OrderProcessPositionRecord item in this.Position.Group2Record)
            {
                if (item.UsableQty > 0)
                {
                    char closetype = '\0';
                    long closeqty = 0;
                    if (item.BSType == 'B')
                    {
                        closetype = 'S';
                        closeqty = item.UsableQty;
                    }
                    else
                    {
                        closetype = 'B';
                        closeqty = OrderQtyHelper.RoundBuyQty(item.UsableQty, item.Symbol, qtytype);
                    }
                    items.Add(new PairCloseOrderInfoItem(item.Account, item.Symbol, closeqty, closetype, item.PairsGroup, item.OpenOrderTypeDetailFlag));
                }

            }

            // Suspended symbols and legs whose rounded quantity is zero or less are dropped, so
            // the returned info may hold no items.
            items.RemoveAll(x => x == null || x.Symbol.Status == SymbolStatus.Suspension || x.OrderQty <= 0);

            return new PairCloseOrderInfo(this, items);
        }

        /// <summary>
        /// 平仓
        /// </summary>
        /// <param name="orderinfo"></param>
        void CloseOrder(PairCloseOrderInfo orderinfo)
        {
            // The call is ignored when the process cannot close, when the info is missing or
            // belongs to another process, or when it has no items.
            if (!this.IsCanClose || orderinfo == null || orderinfo.OrderProcess != this || orderinfo.OrderItems.Count == 0)
            {
                return;
            }

            // For a process below Transferred, the current CloseSpread is captured so that
            // OrderImplementation sends it as the close spread for this batch.
            bool first = this.Status < ArbitrageStatus.Transferred;
            if (first)
            {
                closespread = this.CloseSpread;
            }
            // The previous step is kept so that it can be restored if building the proxy fails.
            // OrderStep 2 makes the requests carry ArbitrageStatus 4.
            int prekey = this.OrderStep;
            OrderStep = 2;
            BatchOrderProxyMgr orderproxy = new BatchOrderProxyMgr(orderinfo.OrderItems.Select(x => x.RealOrderItem).ToList(),
                 PairOrderProcess.OrderMode, Cubic.Connection.Timeout.Long,
                 null, OrderImplementation, FillType.NotHandlingFill);

            // On failure the step and the captured spread are rolled back before the error is
            // thrown, so a retry starts from the same state.
            if (orderproxy.IsErrorProxy)
            {
                OrderStep = prekey;
                closespread = null;
                throw new Exception(orderproxy.ErrorMsg);
            }

            // Status becomes Closing before AddOrderProxy and UpdateProcessState, so that when the
            // batch finishes the status can advance to SomeClosed or Closed.
            this.Status = ArbitrageStatus.Closing;
            AddOrderProxy(orderproxy);
            UpdateProcessState();

            // A close order-type flag is recorded only where none is set yet, so the flag from the
            // first close is kept.
            foreach (BatchOrderProxyItemInfo item in orderproxy.OrderItemInfos)
            {
                OrderProcessPositionRecord pos = Position.GetPositionRecord(item.Symbol, (item.OrigOrderItem as PairOrderItem).Group);
                if (pos != null && String.IsNullOrWhiteSpace(pos.CloseOrderTypeDetailFlag))
                {
                    pos.CloseOrderTypeDetailFlag = item.OrderTypeDetailFlag;
                }
            }

            // On the first close, CloseTime comes from the server's answer and CloseSpread is
            // fixed at the captured value. closespread is then cleared, so later requests send no
            // close spread, and live spread tracking stops.
            if (first)
            {
                PairsTradeOrderANS ans = orderproxy.FirstOrderANS.OrderANSMessage as PairsTradeOrderANS;
                this.CloseTime = DateTimeHelper.ToDateTime(ans.CloseBeginTime);
                this.CloseSpread = closespread.Value;
                closespread = null;
                if (Pair != null)
                {
                    Pair.PropertyChanged -= this.Pair_PropertyChanged;
                }
            }

            OperationRecord.AddRecord(DateTimeHelper.Now, this.ArbitrageNo, this.PairName, "平仓");
        }

        #endregion

        #region 调仓方法
        /// <summary>
        /// 得到调仓时报单信息
        /// </summary>
        /// <returns></returns>
        PairTransferOrderInfo GetTransferOrderInfo()
        {
            // Returns null for processes at Transferred or later. The static TransferOrder drops
            // such results.
            if (Status >= ArbitrageStatus.Transferred)
                return null;

            List<PairTransferOrderInfoItem> items = new List<PairTransferOrderInfoItem>();
            // Without a pair definition no legs are produced, and the static caller filters out
            // the empty info.
            if (this.Pair != null)
            {
                QtyType qtytype = UserHelper.GetQtyType();
                //判断平仓的
                List<SymbolGroupItem> group1 = Pair.Group1.ToList();

                // Each held group 1 leg is compared with the pair definition. A leg no longer in
                // the definition is closed. A leg still present is moved toward its target st =
                // ExecuteQty × OrderQty from its held PreviousQty + TdOrderQty. For example, with
                // ExecuteQty 200 and OrderQty 3 the target is 600. Holding 500 adds 100, rounded
                // for buys. Holding 800 with 150 usable reduces by min(200, 150) = 150.
                foreach (OrderProcessPositionRecord item in Position.Group1Record)
                {
                    SymbolGroupItem groupitem = group1.FirstOrDefault(x => x.Symbol == item.Symbol);
                    if (groupitem == null && item.UsableQty > 0)
                    {
                        //平仓
                        char transfertype = '\0';
                        long transferqty = 0;
                        if (item.BSType == 'B')
                        {
                            transfertype = 'S';
                            transferqty = item.UsableQty;
                        }
                        else
                        {
                            transfertype = 'B';
                            transferqty = OrderQtyHelper.RoundBuyQty(item.UsableQty, item.Symbol, qtytype);
                        }
                        // The should quantity left after removing a leg is its current ShouldQty
                        // minus its usable quantity.
                        items.Add(new PairTransferOrderInfoItem(item.Account, item.Symbol, transferqty, transfertype, item.PairsGroup,
                            TransferMode.SubPosition, item.OpenOrderTypeDetailFlag, item.ShouldQty - item.UsableQty));

                    }
                    else if (groupitem != null)
                    {
                        long st = groupitem.ExecuteQty * this.OrderQty;
                        long qty = item.PreviousQty + item.TdOrderQty;
                        if (qty < st)
                        {
                            //补仓
                            long orderqty = 0;
                            if (item.BSType == 'B')
                            {
                                orderqty = OrderQtyHelper.RoundBuyQty(st - qty, item.Symbol, qtytype);
                            }
                            else
                            {
                                orderqty = st - qty;
                            }
                            items.Add(new PairTransferOrderInfoItem(item.Account, item.Symbol, orderqty, item.BSType, item.PairsGroup,
                                TransferMode.AddPosition, item.OpenOrderTypeDetailFlag, st));
                        }
                        else if (qty > st)
                        {
                            //减仓
                            long subqty = Math.Min(qty - st, item.UsableQty);
                            // A reduction is sent only when some quantity is usable. A short leg's
                            // buy-back quantity is rounded and may become zero, which the final
                            // filter removes.
                            if (subqty > 0)
                            {
                                char transfertype = '\0';
                                if (item.BSType == 'B')
                                {
                                    transfertype = 'S';
                                }
                                else
                                {
                                    transfertype = 'B';
                                    subqty = OrderQtyHelper.RoundBuyQty(subqty, item.Symbol, qtytype);
                                }
                                items.Add(new PairTransferOrderInfoItem(item.Account, item.Symbol, subqty, transfertype, item.PairsGroup,
                                    TransferMode.SubPosition, item.OpenOrderTypeDetailFlag, st));
                            }
                        }

                        // Matched definition items are removed so that only symbols with no
                        // existing position remain for the new-open loop.
                        group1.Remove(groupitem);
                    }
                }

                // Remaining group 1 symbols are newly opened in group 1, bought for a Forward
                // trade and sold otherwise, for ExecuteQty × OrderQty. The stock account is used
                // when set, otherwise the credit account.
                foreach (SymbolGroupItem item in group1)
                {
                    //新增
                    char ordertype = Direction == OperateDirection.Forward ? 'B' : 'S';
                    long orderqty = item.ExecuteQty * this.OrderQty;
                    Cubic.Account.AccountInfo account = (Cubic.Account.AccountInfo)this.SAccount ?? this.CAccount;
                    items.Add(new PairTransferOrderInfoItem(account, item.Symbol, orderqty, ordertype, 1, TransferMode.NewOpen,null, orderqty));
                }

                //判断平仓的
                List<SymbolGroupItem> group2 = Pair.Group2.ToList();

                // Group 2 mirrors group 1 with its own definition list.
                foreach (OrderProcessPositionRecord item in Position.Group2Record)
                {
                    SymbolGroupItem groupitem = group2.FirstOrDefault(x => x.Symbol == item.Symbol);
                    if (groupitem == null && item.UsableQty > 0)
                    {
                        //平仓
                        char transfertype = '\0';
                        long transferqty = 0;
                        if (item.BSType == 'B')
                        {
                            transfertype = 'S';
                            transferqty = item.UsableQty;
                        }
                        else
                        {
                            transfertype = 'B';
                            transferqty = OrderQtyHelper.RoundBuyQty(item.UsableQty, item.Symbol, qtytype);
                        }
                        // For a group 2 leg being removed, the resulting should quantity is
                        // ShouldQty minus the quantity being transferred.
                        items.Add(new PairTransferOrderInfoItem(item.Account, item.Symbol, transferqty, transfertype, item.PairsGroup,
                            TransferMode.SubPosition, item.OpenOrderTypeDetailFlag, item.ShouldQty - transferqty));

                    }
                    else if (groupitem != null)
                    {
                        long st = groupitem.ExecuteQty * this.OrderQty;
                        long qty = item.PreviousQty + item.TdOrderQty;
                        if (qty < st)
                        {
                            //补仓
                            long orderqty = 0;
                            if (item.BSType == 'B')
                            {
                                orderqty = OrderQtyHelper.RoundBuyQty(st - qty, item.Symbol, qtytype);
                            }
                            else
                            {
                                orderqty = st - qty;
                            }

                            items.Add(new PairTransferOrderInfoItem(item.Account, item.Symbol, orderqty, item.BSType, item.PairsGroup,
                                TransferMode.AddPosition, item.OpenOrderTypeDetailFlag, st));
                        }
                        else if (qty > st)
                        {
                            //减仓
                            long subqty = Math.Min(qty - st, item.UsableQty);
                            if (subqty > 0)
                            {
                                char transfertype = '\0';
                                if (item.BSType == 'B')
                                {
                                    transfertype = 'S';
                                }
                                else
                                {
                                    transfertype = 'B';
                                    subqty = OrderQtyHelper.RoundBuyQty(subqty, item.Symbol, qtytype);
                                }
                                items.Add(new PairTransferOrderInfoItem(item.Account, item.Symbol, subqty, transfertype, item.PairsGroup,
                                    TransferMode.SubPosition, item.OpenOrderTypeDetailFlag, st));
                            }
                        }

                        // As in group 1, the matched item is removed so that only new symbols
                        // remain.
                        group2.Remove(groupitem);
                    }
                }

                foreach (SymbolGroupItem item in group2)
                {
                    //新增
                    char ordertype = Direction == OperateDirection.Forward ? 'S' : 'B';
                    long orderqty = item.ExecuteQty * this.OrderQty;
                    Cubic.Account.AccountInfo account = (Cubic.Account.AccountInfo)this.SAccount ?? this.CAccount;
                    items.Add(new PairTransferOrderInfoItem(account, item.Symbol, orderqty, ordertype, 2, TransferMode.NewOpen, null, orderqty));
                }
            }
            // Suspended symbols and non-positive quantities are removed, so the info may hold no
            // items.
            items.RemoveAll(x => x == null || x.Symbol.Status == SymbolStatus.Suspension || x.OrderQty <= 0);

            return new PairTransferOrderInfo(this, items);
        }
        /// <summary>
        /// 调仓
        /// </summary>
        /// <param name="orderinfo"></param>
        void TransferOrder(PairTransferOrderInfo orderinfo)
        {
            // Infos that are missing or belong to another process are ignored without an error.
            if (orderinfo == null || orderinfo.OrderProcess != this)
            {
                return;
            }
            // Target should quantities are staged so that each request detail carries its
            // ShouldQty and the request is sent with UpdateFlag '1'.
            ShouldQtyGroup.Clear();
            foreach (PairTransferOrderInfoItem item in orderinfo.OrderItems)
            {
                ShouldQtyGroup.Add(new ShouldQtyItem(item.Symbol, item.Group, item.ShouldQty));
            }
            // OrderStep 1 makes the requests carry ArbitrageStatus 2. The previous step is kept
            // for rollback.
            int prekey = this.OrderStep;
            OrderStep = 1;
            BatchOrderProxyMgr orderproxy = new BatchOrderProxyMgr(orderinfo.OrderItems.Select(x => x.RealOrderItem).ToList(),
                PairOrderProcess.OrderMode, Cubic.Connection.Timeout.Long,
                null, OrderImplementation, FillType.NotHandlingFill);

            // On failure the step and the staged quantities are rolled back before the error is
            // thrown.
            if (orderproxy.IsErrorProxy)
            {
                OrderStep = prekey;
                ShouldQtyGroup.Clear();
                throw new Exception(orderproxy.ErrorMsg);
            }

            // After a successful send, each sent leg's position takes its new should quantity.
            // Legs without a position, such as new opens, get a fresh record with zero previous
            // quantity and cost.
            foreach (BatchOrderProxyItemInfo item in orderproxy.OrderItemInfos)
            {
                ShouldQtyItem shouldItem = ShouldQtyGroup.FirstOrDefault(x => x.Symbol == item.Symbol && x.Group == (item.OrigOrderItem as PairOrderItem).Group);
                if (shouldItem != null)
                {
                    OrderProcessPositionRecord pos = Position.GetPositionRecord(item.Symbol, (item.OrigOrderItem as PairOrderItem).Group);
                    if (pos != null)
                    {
                        pos.SetShouldQty(shouldItem.ShouldQty);
                    }
                    else
                    {
                        Position.AddPositionRecord(new OrderProcessPositionRecord(item.AcctID.Account, item.Symbol, item.BSType, (item.OrigOrderItem as PairOrderItem).Group, shouldItem.ShouldQty, 0, 0, 0, 0) { OpenOrderTypeDetailFlag = item.OrderTypeDetailFlag });
                    }
                }
            }
            // The staged quantities are cleared, so later requests such as fills send UpdateFlag
            // '0' and ShouldQty 0.
            ShouldQtyGroup.Clear();

            // Status becomes Transfering before the proxy is added, so that UpdateProcessState can
            // later advance it to Transferred.
            this.Status = ArbitrageStatus.Transfering;
            AddOrderProxy(orderproxy);
            UpdateProcessState();
            OperationRecord.AddRecord(DateTimeHelper.Now, this.ArbitrageNo, this.PairName, "调仓");
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 报单函数
        /// </summary>
        /// <param name="input"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        internal OrderANS OrderImplementation(OrderInput input, Cubic.Connection.Timeout timeout)
        {
            // Builds one pairs-trade request from the process state and the batch input. The
            // ArbitrageStatus field is 0 for step 0, 2 for step 1, and 4 otherwise. The close
            // spread is sent only while closespread holds a value.
            PairsTradeOrderREQ req = new PairsTradeOrderREQ()
            {
                ArbitrageNo = this.ArbitrageNo,
                ArbitrageStatus = (short)(this.OrderStep == 0 ? 0 : (this.OrderStep == 1 ? 2 : 4)),
                ArbitrageType = (short)this.Direction,
                OpenSpread = OpenSpread,
                CloseSpread = closespread.HasValue ? (QUABETRO.DoubleField)closespread.Value : null,
                OrderQty = this.OrderQty,
                PairsName = this.PairName,
            };
            // PairsNo comes from the live pair and is left unset after the pair has been deleted.
            if (this.Pair != null)
            {
                req.PairsNo = this.Pair.PairCode;
            }
            if (this.SAccount != null)
                req.StockInternalAcctId = SAccount.InternalAcctId;
            if (this.CAccount != null)
                req.CreditInternalAcctId = CAccount.InternalAcctId;
            req.BatchSerialNo = input.BatchSerialNo;
            req.Channel = NorraBex.Trade.Channel;
            req.Source = NorraBex.Trade.Source;
            // UpdateFlag is '1' only while ShouldQtyGroup has staged quantities, that is, while an
            // open or transfer batch is being built.
            req.UpdateFlag = this.ShouldQtyGroup.Count > 0 ? '1' : '0';

            int oerderitemcout = 0;
            if (input.OrderList != null)
            {
                req.PairsTradeOrderDetailsGroup = new PairsTradeOrderREQ.PairsTradeOrderDetails();
                foreach (OrderItem item in input.OrderList)
                {
                    oerderitemcout++;
                    // The staged should quantity is matched by pair group, exchange and trade
                    // code, and is 0 when none matches. Every item in the list must be a
                    // PairOrderItem for these casts to succeed.
                    ShouldQtyItem shouldItem = ShouldQtyGroup.FirstOrDefault(x => x.Group == (item as PairOrderItem).Group && x.Symbol.ExchID == item.ExchID && x.Symbol.TradeCode == item.StkID);
                    PairsTradeOrderREQ.PairsTradeOrderDetails.PairsTradeOrderDetailsItem orderdetailitem = new PairsTradeOrderREQ.PairsTradeOrderDetails.PairsTradeOrderDetailsItem()
                    {
                        BSType = item.BSType,
                        ByPatchSerialNo = item.ByPatchSerialNo,
                        ExchID = item.ExchID,
                        MktOrderFlag = item.MktOrderFlag,
                        InternalAcctId = item.InternalAcctId,
                        OrderPrice = (double)item.OrderPrice,
                        OrderQty = item.OrderQty,
                        OrderTypeDetailFlag = item.OrderTypeDetailFlag,
                        OrderTypeFlag = item.OrderTypeFlag,
                        RegID = item.RegID,
                        StkID = item.StkID,
                        PairsGroup = ((PairOrderItem)item).Group,
                        ShouldQty = shouldItem == null ? 0 : shouldItem.ShouldQty,
                    };
                    req.PairsTradeOrderDetailsGroup.Items.Add(orderdetailitem);
                }
            }

            // The request is sent on the trade service with the proxy's timeout. A null answer
            // leaves the result with default values.
            PairsTradeOrderANS ans = ConnectionHelper.Request<PairsTradeOrderANS>(ConnectionCenter.ConnCenter, NorraBex.Service.ConstService.Trade, req, timeout);

            OrderANS result = new OrderANS();

            if (ans != null)
            {
                result.OrderANSMessage = ans;
                result.BatchSerialNo = ans.BatchSerialNo;
                result.FailCount = ans.FailCount;
                result.SuccessCount = ans.SuccessCount;
                // The batch counts as fully successful only when the server's success count equals
                // the number of items sent. For example, 4 sent and 3 succeeded gives false.
                result.IsOrderAllSuccess = oerderitemcout == ans.SuccessCount;
                if (ans.ErrorMessage != null)
                {
                    result.ErrCode = ans.ErrorMessage.ErrCode;
                    result.ErrMsg = ans.ErrorMessage.ErrMsg;
                }
                if (ans.ParisTradeOrderANSDetailsGroup != null)
                {
                    foreach (var item in ans.ParisTradeOrderANSDetailsGroup)
                    {
                        OrderANSDetailItem ansitem = new OrderANSDetailItem();
                        ansitem.BSType = item.BSType;
                        ansitem.ErrCode = item.ErrCode;
                        ansitem.ErrMsg = item.ErrMsg;
                        ansitem.ExchID = item.ExchID;
                        ansitem.InternalAcctId = item.InternalAcctId;
                        ansitem.MktOrderFlag = item.MktOrderFlag;
                        ansitem.OrderPrice = item.OrderPrice;
                        ansitem.OrderQty = item.OrderQty;
                        // Order times of zero or below are left at their default instead of being
                        // converted.
                        if (item.OrderTime > 0)
                            ansitem.OrderTime = DateTimeHelper.ToDateTime(item.OrderTime);
                        ansitem.RegID = item.RegID;
                        ansitem.SerialNo = item.SerialNo;
                        ansitem.StkID = item.StkID;

                        result.OrderANSItems.Add(ansitem);
                    }
                }
            }

            return result;
        }
        #endregion

        #region 释放资源
        /// <summary>
        /// 释放函数
        /// </summary>
        public void Dispose()
        {
            // Teardown order: quotes are unsubscribed, auto-fill and its timer are stopped, every
            // proxy is disposed, and both event handlers are detached. The process is not removed
            // from the static list here.
            if (SubProxy != null && !SubProxy.IsDisposed)
            {
                SubProxy.Dispose();
                SubProxy = null;
            }
            StopAutoFill();
            foreach (BatchOrderProxyMgr mgr in OrderProxys)
                mgr.Dispose();
            if (Pair != null)
                Pair.PropertyChanged -= new PropertyChangedEventHandler(Pair_PropertyChanged);
            Pair = null;
            SymbolPair.SymbolPairChanged -= new EventHandler<SymbolPairChangedEventArgs>(SymbolPair_SymbolPairChanged);
        }
        #endregion

        /// <summary>
        /// Pairs a symbol and pair group with the target quantity sent in order requests. It is
        /// used only while an open or transfer batch is being built and sent.
        /// </summary>
        private class ShouldQtyItem
        {
            internal readonly Cubic.Quotation.SymbolBase Symbol;
            internal readonly int Group;
            internal readonly long ShouldQty;
            internal ShouldQtyItem(Cubic.Quotation.SymbolBase symbol, int group, long shouldQty)
            {
                // A null symbol is rejected because OrderImplementation and TransferOrder compare
                // against the symbol's exchange, trade code and identity.
                if (symbol == null)
                    throw new ArgumentNullException("symbol");

                this.Symbol = symbol;
                this.Group = group;
                this.ShouldQty = shouldQty;
            }
        }
    }
}
