/*
 * Wraps one option arbitrage strategy's batch of order legs for a trading window. It sends the
 * legs as one arbitrage request, then tracks, refills and withdraws them. A BatchOrderProxyMgr
 * owns the legs; Init wraps each leg that has a symbol in an OptionStrategyProxyItem, subscribes
 * its quotes, and hooks the manager's item-update and state-changed events. Those events drive
 * RefreshState, which sets per-leg status and the button flags, and Proxy_OrderItemUpdate, which
 * also rolls fills into the shared StrategyInfo position records. Manual FillOrder, the one-second
 * auto-fill timer and event-driven auto-fill share the IsFilling flag under canfillorderlock, so
 * only one fill batch runs at a time, and IsException stops later commits once one fails.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;

using Cubic.Config;
using Cubic.Trade;
using Cubic.Connection;
using Cubic.Business;
using Cubic.Quotation;
using Cubic.GlobalInfo;
using System.ComponentModel;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
namespace Cubic.OptionTradeWindow
{
    /// <summary>
    /// Holds one strategy batch for a window. It implements INotifyPropertyChanged so its flags and
    /// collections can be bound, and it exposes FillOrder, WithdrawOrder, AutoFill and StopAutoFill
    /// as the user-facing actions.
    /// </summary>
    public class OptionStrategyProxyInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Loaded once by the static constructor and shared by every instance. GetPrice,
        /// IsNeedWithdrawAndOrder and the fill paths read its buy and sell price strategies and
        /// withdraw intervals from here.
        /// </summary>
        public static OptionStategyConfig config;
        static OptionStrategyProxyInfo()
        {

            Cubic.Config.ConfigTool.GetNodeInUserConfig<Cubic.OptionTradeWindow.OptionStategyConfig>(out config);
        }
        /// <summary>
        /// Quote subscription for the KnockPrice, BuyPrice1 and SellPrice1 fields. Init subscribes
        /// each wrapped leg's symbol here and routes both the Init and Update callbacks to
        /// RefreshInfo.
        /// </summary>
        public SubscribeProxy SubProxy = new SubscribeProxy(new SymbolField[] { SymbolField.KnockPrice, SymbolField.BuyPrice1, SymbolField.SellPrice1 });
        /// <summary>
        /// Every wrapped leg, complete or not. Init adds only OptionStrategyProxyItem entries, and
        /// the loops in this class cast each entry to that type.
        /// </summary>
        public ObservableCollection<OptionStrategyProxyItemBase> AllOrderProxyItems = new ObservableCollection<OptionStrategyProxyItemBase>();
        /// <summary>
        /// Chosen on each read from IsOnlyShowRunning. The setter of that flag raises a change for
        /// this property so that bindings fetch the other collection.
        /// </summary>
        public ObservableCollection<OptionStrategyProxyItemBase> OrderProxyItems
        {
            get
            {
                if (IsOnlyShowRunning)
                {
                    return RunningItems;
                }
                return AllOrderProxyItems;
            }
        }
        /// <summary>
        /// Subset of AllOrderProxyItems whose legs are not yet complete. It is filled in Init and
        /// pruned in Proxy_OrderItemUpdate, both through the dispatcher, and it stays null until
        /// Init runs.
        /// </summary>
        public ObservableCollection<OptionStrategyProxyItemBase> RunningItems;
        private void SubProxy_Update(object sender, UpdateEventArgs e)
        {
            this.RefreshInfo();
        }

        /// <summary>
        /// Copies each leg symbol's current KnockPrice onto its row, which raises a KnockPrice
        /// change per row. Any quote update for any subscribed symbol refreshes all legs, not only
        /// the one that changed.
        /// </summary>
        private void RefreshInfo()
        {
            foreach (OptionStrategyProxyItem v in AllOrderProxyItems)
            {
                v.KnockPrice = v.Item.Symbol.KnockPrice;
            }
        }

        private BatchOrderProxyMgr proxy;
        /// <summary>
        /// Assigned in Init from the manager built or reloaded by a constructor. The item-update
        /// and state-changed handlers are attached to it there.
        /// </summary>
        public BatchOrderProxyMgr Proxy
        {
            get { return proxy; }
            set { proxy = value; OnPropertyChanged("Proxy"); }
        }

        private bool isAllComplete;
        public bool IsAllComplete
        {
            get { return isAllComplete; }
            // Setting true clears AllSelect and all four action flags, so nothing can be filled,
            // withdrawn or auto-filled. Setting false leaves those flags as they are. Only the
            // Proxy.State '2' checks in Init and Proxy_StateChanged set it.
            private set
            {
                isAllComplete = value;
                if (value)
                {
                    AllSelect = false;
                    IsFillEnable = false;
                    IsWithdrawEnable = false;
                    IsAutoFillEnable = false;
                    IsStopAutoFillEnble = false;
                }
                OnPropertyChanged("IsAllComplete");
            }
        }
        /// <summary>
        /// 标记：是否执行委托补单
        /// </summary>
        private bool allSelect = true;

        public bool AllSelect
        {
            get { return allSelect; }
            // Pushes the value only to legs whose IsCheckedChangeEnable is true. Locked legs,
            // whether complete or frozen while auto-fill runs, keep their own IsChecked.
            set
            {
                allSelect = value;
                foreach (OptionStrategyProxyItem strategyStockProx in AllOrderProxyItems)
                {
                    if (strategyStockProx.IsCheckedChangeEnable)
                    {
                        strategyStockProx.IsChecked = allSelect;
                    }
                }
                OnPropertyChanged("AllSelect");
            }
        }
        /// <summary>
        /// The four action flags below only store and notify. RefreshState, IsAutoFill and
        /// IsAllComplete decide their values.
        /// </summary>
        private bool isFillEnable;
        public bool IsFillEnable
        {
            get { return isFillEnable; }
            set
            {
                isFillEnable = value;
                OnPropertyChanged("IsFillEnable");
            }
        }

        private bool isWithdrawEnable;
        public bool IsWithdrawEnable
        {
            get { return isWithdrawEnable; }
            set
            {
                isWithdrawEnable = value;
                OnPropertyChanged("IsWithdrawEnable");
            }
        }

        private bool isAutoFillEnable = true;
        public bool IsAutoFillEnable
        {
            get { return isAutoFillEnable; }
            set
            {
                isAutoFillEnable = value;
                OnPropertyChanged("IsAutoFillEnable");
            }
        }
        private bool isStopAutoFillEnble;
        public bool IsStopAutoFillEnble
        {
            get { return isStopAutoFillEnble; }
            set
            {
                isStopAutoFillEnble = value;
                OnPropertyChanged("IsStopAutoFillEnble");
            }
        }
        private bool isAutoFill;
        public bool IsAutoFill
        {
            get { return isAutoFill; }
            // Switching on disables the manual buttons, enables stop, and locks every leg's
            // checkbox. Switching off re-enables checkboxes only for legs not yet complete, then
            // calls RefreshState to recompute the fill and withdraw flags, which RefreshState
            // leaves alone while auto-fill is on.
            set
            {
                isAutoFill = value;
                if (isAutoFill)
                {
                    IsAutoFillEnable = false;
                    IsStopAutoFillEnble = true;
                    IsFillEnable = false;
                    IsWithdrawEnable = false;
                    foreach (OptionStrategyProxyItem item in AllOrderProxyItems)
                    {
                        item.IsCheckedChangeEnable = false;
                    }
                }
                else
                {
                    IsAutoFillEnable = true;
                    IsStopAutoFillEnble = false;
                    foreach (OptionStrategyProxyItem item in AllOrderProxyItems)
                    {
                        item.IsCheckedChangeEnable = !item.Item.IsComplete;
                    }
                    this.RefreshState();
                }
                OnPropertyChanged("IsAutoFill");
            }
        }
        private bool isOnlyShowRunning = true;
        public bool IsOnlyShowRunning
        {
            get { return isOnlyShowRunning; }

            set
            {
                // Setting the same value returns early, so no change events fire for
                // OrderProxyItems.
                if (isOnlyShowRunning == value) return;
                isOnlyShowRunning = value;
                OnPropertyChanged("IsOnlyShowRunning");
                OnPropertyChanged("OrderProxyItems");
            }
        }
        private int? arbitrageNo;
        public int? ArbitrageNo
        {
            get
            {
                return arbitrageNo;
            }

            set
            {
                var old = arbitrageNo;
                // ArbitrageNo and ArbitrageStatus notify only on an actual change, while
                // BatchSerialNo below notifies on every set.
                if (old != value)
                {
                    arbitrageNo = value;
                    OnPropertyChanged("ArbitrageNo");
                }

            }
        }

        private long batchSerialNo;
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

        private int? arbitrageStatus;
        public int? ArbitrageStatus
        {
            get
            {
                return arbitrageStatus;
            }

            set
            {
                var old = arbitrageStatus;
                if (old != value)
                {
                    arbitrageStatus = value;
                    OnPropertyChanged("ArbitrageStatus");
                }

            }
        }

        public string StrategyID { get; set; }
        /// <summary>
        /// CreateTime and OrderQty are assigned from the order answer in OrderImplementation; the
        /// reload constructor passes OrderQty to Init instead.
        /// </summary>
        public long CreateTime { get; set; }
        public long OrderQty { get; set; }

        internal OptionStrategyProxyInfo(OrderInput input, int? arbitrageNo, string strategyId, int? arbitrageStatus, WindowBase window)
        {
            StrategyID = strategyId;
            ArbitrageNo = arbitrageNo;
            ArbitrageStatus = arbitrageStatus;
            // OrderImplementation is handed over as the delegate the manager uses to send orders.
            // A manager flagged IsErrorProxy aborts construction with its ErrorMsg, before any
            // StrategyInfo work.
            BatchOrderProxyMgr mgr = new BatchOrderProxyMgr(input.OrderList, 16, Cubic.Connection.Timeout.Long, null, OrderImplementation, FillType.Type1);
            if (mgr.IsErrorProxy)
                throw new Exception(mgr.ErrorMsg);

            // Runs before Init. It reads ArbitrageNo, ArbitrageStatus, BatchSerialNo, CreateTime
            // and OrderQty as they stand on this instance at this point; OrderImplementation is
            // the member that assigns them from the server answer.
            CreateOrUpdateStrategyInfo(input.OrderList);
            Init(mgr, ArbitrageNo, ArbitrageStatus, strategyId, this.OrderQty);
        }

        /// <summary>
        /// Does nothing when ArbitrageNo is null. With an existing StrategyInfo for the number, it
        /// updates the status, records this batch serial number and saves with 'U'. Otherwise it
        /// builds one OptionPosition per order item, saves a new StrategyInfo with 'A', then
        /// records the serial number.
        /// </summary>
        private void CreateOrUpdateStrategyInfo(List<OrderItem> orderitems)
        {
            if (ArbitrageNo != null)
            {
                var strategyInfo = StrategyInfo.StrategyInfos.FirstOrDefault(p => p.ArbitrageNo == ArbitrageNo.Value);
                if (strategyInfo != null)
                {
                    strategyInfo.ArbitrageStatus = ArbitrageStatus.Value;
                    StrategyInfo.AddBatchSerialNo(new StrategyBatchSerialNo
                        {
                            BatchSerialNo = this.BatchSerialNo,
                            ArbitrageNo = this.ArbitrageNo.Value
                        });
                    StrategyInfo.AddOrUpdate(strategyInfo, 'U');
                }
                else
                {
                    var optionitems = new ObservableCollection<OptionPosition>();
                    foreach (var item in orderitems)
                    {
                        var record = new OptionPosition(item.InternalAcctId, item.StkID, item.ExchID, item.BSType, item.OptionUsedAssureFlag);
                        if (record != null)
                            optionitems.Add(record);
                    }

                    // Indexes orderitems[0], so the list must hold at least one item here. Account
                    // and quantity for the new record come from that first item only.
                    var newStrategyInfo = new StrategyInfo(orderitems[0].InternalAcctId, ArbitrageNo,
                                                           ArbitrageStatus, orderitems[0].OrderQty, CreateTime,
                                                           StrategyID, optionitems);
                    StrategyInfo.AddOrUpdate(newStrategyInfo, 'A');
                    StrategyInfo.AddBatchSerialNo(new StrategyBatchSerialNo
                    {
                        BatchSerialNo = this.BatchSerialNo,
                        ArbitrageNo = this.ArbitrageNo.Value
                    });
                }
            }
        }


        /// <summary>
        /// Rebuilds the wrapper for a batch already known by serial number. BatchSerialNo is set
        /// before Init so that each wrapped leg is stamped with it. No StrategyInfo record is
        /// created or updated on this path.
        /// </summary>
        internal OptionStrategyProxyInfo(long batchSerialNo, int arbitrageNo, int arbitrageStatus, string strategyId, long orderQty)
        {
            BatchOrderProxyMgr mgr = new BatchOrderProxyMgr();
            mgr.ReloadInit(batchSerialNo, this.OrderImplementation);
            BatchSerialNo = batchSerialNo;
            Init(mgr, arbitrageNo, arbitrageStatus, strategyId, orderQty);
        }



        /// <summary>
        /// Shared setup for both constructors. It wires quotes and rows, builds RunningItems,
        /// computes states, hooks the manager events, seeds last prices and locks complete legs,
        /// and finally checks whether the batch is already complete.
        /// </summary>
        private void Init(BatchOrderProxyMgr proxy, int? arbitrageNo, int? arbitrageStatus, string strategyId, long orderQty)
        {
            if (proxy == null)
                throw new ArgumentNullException("proxy");

            // The timer is built with only a callback, so it does not fire until AutoFill calls
            // Change.
            OrderTimer = new Timer(TimerProc);
            Proxy = proxy; ArbitrageStatus = arbitrageStatus; OrderQty = orderQty;
            StrategyID = strategyId; ArbitrageNo = arbitrageNo;
            SubProxy.Init = SubProxy_Update;
            SubProxy.Update = SubProxy_Update;

            // Legs whose Symbol is null are neither subscribed nor wrapped, so they never appear
            // in either collection.
            foreach (var item in proxy.OrderItemInfos)
            {
                if (item.Symbol != null)
                {
                    SubProxy.SubscribeAsync(item.Symbol);
                    AllOrderProxyItems.Add(new OptionStrategyProxyItem
                    {
                        Item = item,
                        BatchSerialNo = this.BatchSerialNo
                    });
                }

            }
            RunningItems = new RWObservableCollection<OptionStrategyProxyItemBase>();

            // RefreshState runs before the manager events are hooked, so the item and button
            // states are set once from the loaded legs.
            RefreshState();

            Proxy.OrderItemUpdate += new EventHandler<OrderItemUpdateEventArgs>(Proxy_OrderItemUpdate);
            Proxy.StateChanged += new EventHandler<StateChangedEventArgs>(Proxy_StateChanged);


            foreach (OptionStrategyProxyItem item in AllOrderProxyItems)
            {
                // Takes the newest record by OrderTime, skipping statuses NF and NI, to seed
                // LastOrderPrice. A non-blank market flag shows the GlobalConst value for that
                // exchange and flag in place of a numeric price.
                OrderRecordBase last = item.Item.Records.OrderByDescending(x => x.OrderTime).FirstOrDefault(x => x.StatusCode != "NF" && x.StatusCode != "NI");
                if (last != null)
                {
                    if (last.MktOrderFlag != ' ')
                    {
                        item.LastOrderPrice = GlobalConst.TransGlobalConstById(GlobalConst.TransGlobalConstById("Exch_Mkt", item.Item.Symbol.ExchID.ToString()), last.MktOrderFlag.ToString());
                    }
                    else
                    {
                        item.LastOrderPrice = last.OrderPrice;
                    }
                }
                // Complete legs are unchecked, locked and given status '2', matching what
                // Proxy_OrderItemUpdate does when a leg completes later.
                if (item.Item.IsComplete)
                {
                    item.IsChecked = false;
                    item.IsCheckedChangeEnable = false;
                    item.Status = '2';
                }
            }

            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                // Only legs not yet complete go into RunningItems. They are added through the
                // dispatcher, as are removals later.
                var items = AllOrderProxyItems.Where(x => !(x as OptionStrategyProxyItem).Item.IsComplete);
                if (items != null)
                {
                    foreach (var v in items)
                    {
                        RunningItems.Add(v);
                    }

                }

            }));

            // A batch already in state '2' starts fully complete, which also clears every action
            // flag.
            if (Proxy.State == '2') { AllSelect = false; IsAllComplete = true; }

        }

        /// <summary>
        /// Builds one arbitrage order request from the input legs and sends it through the
        /// connection center. It copies the answer's identifiers back onto this instance and maps
        /// the answer into an OrderANS for the manager.
        /// </summary>
        internal OrderANS OrderImplementation(OrderInput input, Cubic.Connection.Timeout timeout)
        {
            // 构造协议
            Protocol.TRDOptionArbitrageOrderREQ req = new Protocol.TRDOptionArbitrageOrderREQ();

            // 头信息
            req.OrderMode = input.OrderMode;
            req.StrategyId = this.StrategyID;
            req.BatchSerialNo = input.BatchSerialNo;

            req.Channel = NorraBex.Trade.Channel;
            req.Source = NorraBex.Trade.Source;

            // The request header takes account and quantity from the first order item only.
            req.InternalAcctId = input.OrderList[0].InternalAcctId;
            req.OrderQty = input.OrderList[0].OrderQty;
            req.OptionArbOrderDetailsGroup = new Protocol.TRDOptionArbitrageOrderREQ.OptionArbOrderDetails();

            // Unset ArbitrageNo and ArbitrageStatus are sent as null rather than zero.
            req.ArbitrageNo = ArbitrageNo.HasValue ? (int?)ArbitrageNo.GetValueOrDefault() : null;
            req.ArbitrageStatus = ArbitrageStatus.HasValue ? (QUABETRO.Int16Field)(short)ArbitrageStatus.GetValueOrDefault() : null;

            // count becomes the number of legs sent and is compared with SuccessCount below.
            int count = 0;
            if (input.OrderList != null)
            {
                foreach (OrderItem item in input.OrderList)
                {
                    // 详细
                    count++;
                    // Opening legs (OCFlag 'O') keep their own price and market flag. Any other
                    // leg goes with a blank flag and a price from OrderPrice.GetStrategyPrice,
                    // using the quotation symbol keyed by ExchID followed by StkID and the
                    // strategy mapped from its MktOrderFlag.
                    Protocol.TRDOptionArbitrageOrderREQ.OptionArbOrderDetails.OptionArbOrderDetailsItem reqdItem = new Protocol.TRDOptionArbitrageOrderREQ.OptionArbOrderDetails.OptionArbOrderDetailsItem
                    {
                        BSType = item.BSType,
                        ByPatchSerialNo = item.ByPatchSerialNo,
                        ExchID = item.ExchID,
                        StkID = item.StkID,
                        F_hedgeFlag = (string)item.HedgeFlag,
                        F_MatchCondition = item.F_MatchCondition,
                        F_OrderPriceType = item.F_OrderPriceType,
                        MktOrderFlag = item.OCFlag.Equals('O') ? item.MktOrderFlag : ' ',
                        OCFlag = item.OCFlag,
                        OrderPrice = (double)(item.OCFlag.Equals('O') ? item.OrderPrice : OrderPrice.GetStrategyPrice(QuotationCenter.QuotCenter.GetSymbol(item.ExchID + item.StkID), PriceStrategyInfo.GetStrategy(item.MktOrderFlag), item.BSType, 0).Item1),
                        OrderTypeDetailFlag = item.OrderTypeDetailFlag,
                        OrderTypeFlag = item.OrderTypeFlag,
                        RegID = item.RegID,
                        StopPrice = item.StopPrice,
                        OptionUsedAssureFlag = item.OptionUsedAssureFlag
                    };
                    // 交易详细
                    req.OptionArbOrderDetailsGroup.Items.Add(reqdItem);
                }
            }


            // 发送委托
            var ans = ConnectionHelper.Request<Protocol.TRDOptionArbitrageOrderANS>(ConnectionCenter.ConnCenter, NorraBex.Service.ConstService.Trade, req, timeout);
            // The answer's arbitrage number, create time, status and serial number overwrite this
            // instance's values, and OrderQty takes the request quantity.
            // CreateOrUpdateStrategyInfo and later StrategyInfo lookups read these.
            ArbitrageNo = ans.ArbitrageNo;
            CreateTime = ans.CreateTime;
            ArbitrageStatus = ans.ArbitrageStatus;
            BatchSerialNo = ans.BatchSerialNo;
            OrderQty = req.OrderQty;
            // 解析返回值
            OrderANS retAns = new OrderANS();
            if (ans != null)
            {
                retAns.OrderANSMessage = ans;

                retAns.BatchSerialNo = ans.BatchSerialNo;
                retAns.FailCount = ans.FailCount;
                retAns.SuccessCount = ans.SuccessCount;
                // The order counts as all succeeded only when the success count equals the number
                // of legs sent. For example, three legs with SuccessCount 3 give true, while a
                // reply of 2 gives false.
                retAns.IsOrderAllSuccess = (count == (int)ans.SuccessCount);
                if (ans.ErrorMessage != null)
                {
                    retAns.ErrCode = ans.ErrorMessage.ErrCode;
                    retAns.ErrMsg = ans.ErrorMessage.ErrMsg;
                }
                else
                {
                    // A missing error message is recorded as overall success.
                    retAns.ErrCode = Protocol.ErrorMessages.SUCCESS;
                }
                if (ans.OptionArbTradeOrderDetailsGroup != null)
                {
                    foreach (var itemans in ans.OptionArbTradeOrderDetailsGroup)
                    {
                        // Each detail item is recorded with ErrCode SUCCESS, and its ErrMsg is
                        // copied as received.
                        OrderANSDetailItem myAnsItem = new OrderANSDetailItem
                        {
                            BSType = itemans.BSType,
                            ErrMsg = itemans.ErrMsg,
                            ExchID = itemans.ExchID,
                            InternalAcctId = (long)itemans.InternalAcctId,
                            MktOrderFlag = itemans.MktOrderFlag,
                            OCFlag = itemans.OCFlag,
                            OrderPrice = itemans.OrderPrice,
                            OrderQty = (long)itemans.OrderQty,
                            RegID = itemans.RegID,
                            SerialNo = (long)itemans.SerialNo,
                            StkID = itemans.StkID,
                            ErrCode = Protocol.ErrorMessages.SUCCESS
                        };
                        // OrderTime is converted only when it is positive; otherwise it keeps its
                        // default.
                        if (itemans.OrderTime > 0)
                        {
                            myAnsItem.OrderTime = DateTimeHelper.ToDateTime(itemans.OrderTime);
                        }
                        retAns.OrderANSItems.Add(myAnsItem);
                    }
                }

            }
            return retAns;
        }
        /// <summary>
        /// 补单使用变量
        /// </summary>
        private object canfillorderlock = new object();

        /// <summary>
        /// Reacts to each order-record update from the manager. It refreshes states, updates the
        /// row's last price and status, and rolls executions into the shared StrategyInfo. It then
        /// either retires a completed leg or, under auto-fill, refills a leg whose record has
        /// status DS.
        /// </summary>
        private void Proxy_OrderItemUpdate(object o, OrderItemUpdateEventArgs arg)
        {
            RefreshState();

            // Finds the row whose Item is the updated order item; no row matches for legs that
            // were never wrapped.
            OptionStrategyProxyItem item = AllOrderProxyItems.FirstOrDefault(x => x is OptionStrategyProxyItem && (x as OptionStrategyProxyItem).Item == arg.OrderItem) as OptionStrategyProxyItem;
            if (item != null)
            {

                // An NS record updates the shown last price. Every record then sets the row
                // status: '3' for NF, '1' for anything else.
                if (arg.OrderRecord.StatusCode == "NS")
                {
                    if (arg.OrderRecord.MktOrderFlag != ' ')
                    {
                        item.LastOrderPrice = GlobalConst.TransGlobalConstById(GlobalConst.TransGlobalConstById("Exch_Mkt", item.Item.Symbol.ExchID.ToString()), arg.OrderRecord.MktOrderFlag.ToString());
                    }
                    else
                    {
                        item.LastOrderPrice = arg.OrderRecord.OrderPrice;
                    }
                }
                if (arg.OrderRecord.StatusCode == "NF")
                {
                    item.Status = '3';
                }
                else
                {
                    item.Status = '1';
                }
            }
            // Position bookkeeping runs only when the StrategyInfo for this arbitrage number has
            // records and the update carries a positive KnockQty for a matching StkId.
            var info = StrategyInfo.StrategyInfos?.FirstOrDefault(p => p.ArbitrageNo == ArbitrageNo);
            if (info != null && info.OptionRecords != null && info.OptionRecords.Count > 0)
            {

                var option = info.OptionRecords.FirstOrDefault(p => p.StkId == arg.OrderItem.StkId);
                if (option != null && arg.OrderRecord.KnockQty > 0)
                {
                    if (arg.OrderRecord.OCFlag.Equals('O'))
                    {
                        if (arg.OrderRecord.KnockQty > 0)
                        {
                            // The open fee is replaced by the record's absolute commission rather
                            // than added, while quantities and amounts accumulate.
                            option.OpenFee = Math.Abs(arg.OrderRecord.TotalCommission);
                            option.OpenQty = option.OpenQty + arg.OrderRecord.KnockQty;
                            option.CurrentQty = option.CurrentQty + arg.OrderRecord.KnockQty;
                            option.OpenAmt = option.OpenAmt + arg.OrderRecord.KnockAmt;
                        }

                        // TotalFee is recomputed from every leg's open, close and prior-day fees.
                        // Status becomes 1 only when every leg's OpenQty equals OrderQty; for
                        // example, OrderQty 10 with legs at 10 and 6 gives 0.
                        var _totalfee = 0.0;
                        foreach (OptionPosition optionPosition in info.OptionRecords)
                        {
                            _totalfee = _totalfee + optionPosition.OpenFee + optionPosition.CloseFee +
                                        optionPosition.YdCloseFee + optionPosition.YdOpenFee;
                        }
                        info.TotalFee = _totalfee;
                        if (info.OptionRecords.All(p => p.OpenQty == this.OrderQty))
                        { info.ArbitrageStatus = 1; }
                        else
                        {
                            info.ArbitrageStatus = 0;
                        }
                    }

                    if (arg.OrderRecord.OCFlag.Equals('C'))
                    {
                        if (arg.OrderRecord.KnockQty > 0)
                        {
                            // The close fee is replaced by the record's commission. RealizedIncome
                            // is replaced by this fill alone; for example, KnockAmt 500 for 100 at
                            // CostPrice 4 gives 500 − 400 = 100.
                            option.CloseFee = arg.OrderRecord.TotalCommission;
                            option.CloseQty = option.CloseQty + arg.OrderRecord.KnockQty;
                            option.CloseAmt = option.CloseAmt + arg.OrderRecord.KnockAmt;
                            option.CurrentQty = option.CurrentQty - arg.OrderRecord.KnockQty;
                            option.OrderQty = option.OrderQty - arg.OrderRecord.KnockQty;
                            option.RealizedIncome = arg.OrderRecord.KnockAmt - (option.CostPrice * arg.OrderRecord.KnockQty);
                        }

                        var _totalfee = 0.0;
                        foreach (OptionPosition optionPosition in info.OptionRecords)
                        {
                            _totalfee = _totalfee + optionPosition.OpenFee + optionPosition.CloseFee +
                                        optionPosition.YdCloseFee + optionPosition.YdOpenFee;
                        }
                        info.TotalFee = _totalfee;
                        // Status becomes 4 once every leg's CurrentQty reaches zero; otherwise it
                        // is 2.
                        if (info.OptionRecords.All(p => p.CurrentQty == 0))
                        { info.ArbitrageStatus = 4; }
                        else
                        {
                            info.ArbitrageStatus = 2;
                        }
                    }
                    
                }

            }                    
            // A completed leg is unchecked, locked, marked '2' and removed from RunningItems
            // through the dispatcher.
            if (arg.OrderItem.IsComplete)
            {
                if (item != null)
                {
                    item.IsChecked = false;
                    item.IsCheckedChangeEnable = false;
                    item.Status = '2';

                    CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                    {
                        RunningItems.Remove(item);
                    }));
                }

            }
            else if (IsAutoFill && arg.OrderRecord.StatusCode == "DS")
            {
                // Auto-fill acts only on DS records of incomplete legs. If another fill is already
                // in progress, this update returns without filling.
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
                        if (arg.OrderItem.Symbol.SymbolType == SymbolType.Option)
                        {
                            // Option legs whose side strategy is MP refill at market with price 0.
                            // All others refill as limit orders at GetPrice for the leg's DiffQty.
                            if ((arg.OrderItem.BSType == 'B' && config.OBuyPriceStrategy == "MP") || (arg.OrderItem.BSType == 'S' && config.OSellPriceStrategy == "MP"))
                            {
                                arg.OrderItem.FillOrder(OrderPriceType.MarketOrder, 0, 'A');
                            }
                            else
                                arg.OrderItem.FillOrder(OrderPriceType.LimitOrder, GetPrice(arg.OrderItem.Symbol, arg.OrderItem.BSType, arg.OrderItem.DiffQty), ' ');
                        }
                        else
                            arg.OrderItem.FillOrder(OrderPriceType.LimitOrder, GetPrice(arg.OrderItem.Symbol, arg.OrderItem.BSType, arg.OrderItem.DiffQty), ' ');
                        // Stamping LastFillTime delays the timer's withdraw for this leg by the
                        // configured interval.
                        var proxyItem = AllOrderProxyItems.FirstOrDefault(x => x is OptionStrategyProxyItem && (x as OptionStrategyProxyItem).Item == arg.OrderItem) as OptionStrategyProxyItem;
                        if (proxyItem != null)
                        {
                            proxyItem.LastFillTime = DateTimeHelper.Now;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The first failure sets IsException, which stops later auto-fills, timer
                    // commits and timer withdrawals. No member of this class sets it back to
                    // false.
                    IsException = true;
                    MessageBox.Show(ex.Message, "警告", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                finally
                {
                    IsFilling = false;
                }
            }
        }

        void Proxy_StateChanged(object arg1, StateChangedEventArgs arg2)
        {
            RefreshState();
            // State '2' marks the whole batch complete. AllSelect false unchecks the unlocked
            // legs, then IsAllComplete disables every action.
            if (Proxy.State == '2') { AllSelect = false; IsAllComplete = true; }
        }

        /// <summary>
        /// First sets each row's ItemStatus: F when the leg can be filled, W when it can only be
        /// withdrawn, N otherwise. It then recomputes the fill and withdraw button flags.
        /// </summary>
        private void RefreshState()
        {

            foreach (OptionStrategyProxyItem item in AllOrderProxyItems)
            {
                if (item.Item != null && item.Item.CanFillOrder())
                {
                    item.ItemStatus = "F";
                }
                else if (item.Item != null && item.Item.CanWithdrawOrder(true))
                {
                    item.ItemStatus = "W";
                }
                else
                {
                    item.ItemStatus = "N";
                }
            }
            // While auto-fill runs or the batch is complete, the button flags stay as those
            // setters left them; only ItemStatus is refreshed.
            if (IsAutoFill || IsAllComplete)
            {
                return;
            }

            // fillEnable is true if any leg can be filled, and withdrawEnable counts only legs
            // that can be withdrawn but not filled. For example, one fillable leg and one
            // withdrawable leg enable both buttons.
            bool fillEnable = false;
            bool withdrawEnable = false;
            foreach (OptionStrategyProxyItem item in AllOrderProxyItems)
            {
                if (item.Item != null && item.Item.CanFillOrder())
                {
                    fillEnable = true;
                }
                else if (item.Item != null && item.Item.CanWithdrawOrder(true))
                {
                    withdrawEnable = true;
                }

            }
            IsFillEnable = fillEnable;
            IsWithdrawEnable = withdrawEnable;
        }
        /// <summary>
        /// Prices only option symbols, using the configured buy or sell strategy for qty. Any other
        /// symbol type or side returns 0.0, and that is the limit price the fill paths pass for
        /// non-option legs.
        /// </summary>
        private double GetPrice(SymbolBase sb, char bstype, long qty)
        {
            double returnValue = 0.0;
            if (sb.SymbolType == SymbolType.Option)
            {
                if (bstype == 'B')
                    returnValue = OrderPrice.GetStrategyPrice(sb, config.OBuyPriceStrategy, bstype, qty).Item1;
                else if (bstype == 'S')
                    returnValue = OrderPrice.GetStrategyPrice(sb, config.OSellPriceStrategy, bstype, qty).Item1;
            }
            return returnValue;
        }

        /// <summary>
        /// 定时器
        /// </summary>
        Timer OrderTimer;
        //是否在执行补单
        bool IsFilling = false;
        /// <summary>
        /// Set after the first failed fill or withdraw, and checked before each later commit or
        /// timer withdrawal.
        /// </summary>
        bool IsException;
        /// <summary>
        /// 定时器委托回调函数
        /// </summary>
        /// <param name="state"></param>
        private void TimerProc(object state)
        {
            #region 补单

            // Each tick first batches fills for checked, fillable legs whose withdraw interval has
            // passed, then withdraws checked legs past that interval. A tick that finds IsFilling
            // set skips the fill pass but still runs the withdraw pass.
            var isFlag = true;

            lock (canfillorderlock)
            {
                if (IsFilling)
                {
                    isFlag = false;
                }
                else
                {
                    IsFilling = true;
                }
            }

            if (isFlag)
            {
                // BeginFillOrder opens a batch that AppendFillOrderItem adds to and
                // CommitFillOrder sends. The commit is attempted even when nothing was appended.
                Proxy.BeginFillOrder();

                foreach (OptionStrategyProxyItem item in AllOrderProxyItems)
                {
                    if (item.IsChecked && item.Item.CanFillOrder() && IsNeedWithdrawAndOrder(item))
                    {
                        if (item.Item.Symbol.SymbolType == SymbolType.Option)
                        {
                            if ((item.Item.BSType == 'B' && config.OBuyPriceStrategy == "MP") || (item.Item.BSType == 'S' && config.OSellPriceStrategy == "MP"))
                            {
                                Proxy.AppendFillOrderItem(item.Item, OrderPriceType.MarketOrder, 0, 'A');
                            }
                            else
                                Proxy.AppendFillOrderItem(item.Item, OrderPriceType.LimitOrder, GetPrice(item.Item.Symbol, item.Item.BSType, item.Item.DiffQty), ' ');
                        }
                        else
                            Proxy.AppendFillOrderItem(item.Item, OrderPriceType.LimitOrder, GetPrice(item.Item.Symbol, item.Item.BSType, item.Item.DiffQty), ' ');
                        // Legs filled in this pass get LastFillTime now, so the withdraw pass
                        // below skips them on this tick.
                        item.LastFillTime = DateTimeHelper.Now;
                    }
                }

                try
                {
                    if (!IsException)
                    {
                        Proxy.CommitFillOrder(10000);
                    }
                }
                catch (Exception ex)
                {
                    IsException = true;
                    // The exception is rethrown inside a delegate queued on the dispatcher, so it
                    // surfaces there rather than on the timer's thread.
                    CommonDispatcher.Dispatcher.BeginInvoke(new Action(() => { throw ex; }));
                }
                finally
                {
                    IsFilling = false;
                }
            }
            #endregion
            #region 委托

            // Unlike the fill pass, this selection applies no CanFillOrder test; only the check
            // mark, the interval and the limit status matter.
            List<BatchOrderProxyItemInfo> list = new List<BatchOrderProxyItemInfo>();
            foreach (OptionStrategyProxyItem item in AllOrderProxyItems)
            {
                if (item.IsChecked && IsNeedWithdrawAndOrder(item))
                {
                    // Buys are skipped while the symbol is SurgedLimit, and sells are skipped while it
                    // is DeclineLimit. AutoFill applies the same rule.
                    if (item.Item.Symbol.Status == SymbolStatus.SurgedLimit && item.Item.BSType == 'B')
                    {
                        continue;
                    }
                    else if (item.Item.Symbol.Status == SymbolStatus.DeclineLimit && item.Item.BSType == 'S')
                    {
                        continue;
                    }
                    else
                    {
                        list.Add(item.Item);
                    }
                }
            }
            if (!IsException)
            {
                try
                {
                    // Passes false as the second argument, whereas the public WithdrawOrder passes
                    // true.
                    Proxy.WithdrawOrder(list, false);
                }
                catch (Exception ex)
                {
                    IsException = true;
                    CommonDispatcher.Dispatcher.BeginInvoke(new Action(() => { throw ex; }));
                }
            }
            #endregion
        }

        /// <summary>
        /// Returns true when the time since LastFillTime exceeds the side's interval in seconds:
        /// buys use OBuyWithdrawInterval and sells OSellWithdrawInterval. An interval of 5, for
        /// instance, needs more than 5000 ms. Future and other symbol types give the same result,
        /// and any other BSType returns false.
        /// </summary>
        private bool IsNeedWithdrawAndOrder(OptionStrategyProxyItem item)
        {
            var need = false;
            if (item.Item.BSType == 'B')
            {
                if (item.Item.Symbol.SymbolType == SymbolType.Future)
                {
                    var ts = DateTimeHelper.Now - item.LastFillTime;
                    if (ts.TotalMilliseconds > config.OBuyWithdrawInterval * 1000)
                    {
                        need = true;
                    }
                    else
                    {
                        var ts1 = DateTimeHelper.Now - item.LastFillTime;
                        if (ts1.TotalMilliseconds > config.OBuyWithdrawInterval * 1000)
                        {
                            need = true;
                        }
                    }
                }
                else
                {
                    var ts = DateTimeHelper.Now - item.LastFillTime;
                    if (ts.TotalMilliseconds > config.OBuyWithdrawInterval * 1000)
                    {
                        need = true;
                    }
                }
            }

            else if (item.Item.BSType == 'S')
            {
                if (item.Item.Symbol.SymbolType == SymbolType.Future)
                {
                    var ts = DateTimeHelper.Now - item.LastFillTime;
                    if (ts.TotalMilliseconds > config.OSellWithdrawInterval * 1000)
                    {
                        need = true;
                    }
                    else
                    {

                        var ts1 = DateTimeHelper.Now - item.LastFillTime;
                        if (ts1.TotalMilliseconds > config.OSellWithdrawInterval * 1000)
                        {
                            need = true;
                        }
                    }
                }
                else
                {
                    var ts = DateTimeHelper.Now - item.LastFillTime;
                    if (ts.TotalMilliseconds > config.OSellWithdrawInterval * 1000)
                    {
                        need = true;
                    }
                }
            }

            return need;
        }

        /// <summary>
        /// Withdraws every checked leg with no limit-status or interval test, and returns null when
        /// nothing is checked.
        /// </summary>
        public OrderResponse WithdrawOrder()
        {
            List<BatchOrderProxyItemInfo> list = new List<BatchOrderProxyItemInfo>();
            foreach (OptionStrategyProxyItem item in AllOrderProxyItems)
            {
                if (item.IsChecked)
                {
                    list.Add(item.Item);
                }
            }
            if (list.Count > 0)
            {
                return Proxy.WithdrawOrder(list, true);
            }
            return null;
        }

        /// <summary>
        /// Throws when no checked leg can be filled. It returns null when another fill is running,
        /// or when IsException or a failed commit left no answer; otherwise it returns the commit
        /// answer.
        /// </summary>
        public OrderANS FillOrder()
        {
            if (AllOrderProxyItems.Any(x => x is OptionStrategyProxyItem && (x as OptionStrategyProxyItem).IsChecked && (x as OptionStrategyProxyItem).Item != null && (x as OptionStrategyProxyItem).Item.CanFillOrder()))
            {
                OrderANS ret = null;
                lock (canfillorderlock)
                {
                    if (IsFilling)
                    {
                        return ret;
                    }
                    else
                    {
                        IsFilling = true;
                    }
                }
                try
                {
                Proxy.BeginFillOrder();
                foreach (OptionStrategyProxyItem item in AllOrderProxyItems)
                {
                    if (item.IsChecked && item.Item != null && item.Item.CanFillOrder())
                    {
                        // Option legs whose side strategy is "MP" go at market; every other leg
                        // goes as a limit order at GetPrice.
                        if (item.Item.Symbol.SymbolType == SymbolType.Option)
                        {
                            if ((item.Item.BSType == 'B' && config.OBuyPriceStrategy == "MP") || (item.Item.BSType == 'S' && config.OSellPriceStrategy == "MP"))
                            {
                                Proxy.AppendFillOrderItem(item.Item, OrderPriceType.MarketOrder, 0, 'A');
                            }
                            else
                                Proxy.AppendFillOrderItem(item.Item, OrderPriceType.LimitOrder, GetPrice(item.Item.Symbol, item.Item.BSType, item.Item.DiffQty), ' ');
                        }
                        else
                            Proxy.AppendFillOrderItem(item.Item, OrderPriceType.LimitOrder, GetPrice(item.Item.Symbol, item.Item.BSType, item.Item.DiffQty), ' ');
                        item.LastFillTime = DateTimeHelper.Now;
                    }
                }

                try
                {
                    if (!IsException)
                    {
                        ret = Proxy.CommitFillOrder(10000);
                    }
                }
                catch (Exception ex)
                {
                    IsException = true;
                    MessageBox.Show(ex.Message, "警告", MessageBoxButton.OK, MessageBoxImage.Error);
                }

                #region 更新Item状态
                // On partial success, each failed answer item is matched back to a row by exchange
                // and trade code and marked '3'.
                if (ret != null && !ret.IsOrderAllSuccess)
                {
                    foreach (var item in ret.OrderANSItems)
                    {
                        if (item.ErrCode != Protocol.ErrorMessages.SUCCESS)
                        {
                            OptionStrategyProxyItem failedItem = AllOrderProxyItems.FirstOrDefault(x =>
                                {
                                    OptionStrategyProxyItem candidate = x as OptionStrategyProxyItem;
                                    if (candidate == null || candidate.Item == null)
                                        return false;
                                    return candidate.Item.Symbol.ExchID == item.ExchID && candidate.Item.Symbol.TradeCode == item.StkID;
                                }) as OptionStrategyProxyItem;
                            if (failedItem != null)
                            {
                                failedItem.Status = '3';
                            }
                        }
                    }
                }
                #endregion
                }
                finally
                {
                IsFilling = false;
                }
                return ret;
            }
            else
                throw new Exception("请选择满足补单条件（差额大于零，并且挂单数量等于零）的证券代码");
        }

        /// <summary>
        /// Sets IsAutoFill first so the buttons and checkboxes lock. It then withdraws checked
        /// legs, except buys at SurgedLimit and sells at DeclineLimit, and starts the timer with a
        /// one-second first tick and a one-second period.
        /// </summary>
        public void AutoFill()
        {
            IsAutoFill = true;

            List<BatchOrderProxyItemInfo> list = new List<BatchOrderProxyItemInfo>();
            foreach (OptionStrategyProxyItem item in AllOrderProxyItems)
            {
                if (item.IsChecked)
                {
                    if (item.Item.Symbol.Status == SymbolStatus.SurgedLimit && item.Item.BSType == 'B')
                    {
                        continue;
                    }
                    else if (item.Item.Symbol.Status == SymbolStatus.DeclineLimit && item.Item.BSType == 'S')
                    {
                        continue;
                    }
                    else
                    {
                        list.Add(item.Item);
                    }
                }
            }
            if (list.Count > 0)
            {
                Proxy.WithdrawOrder(list, false);
            }

            OrderTimer.Change(1000, 1000);

        }

        /// <summary>
        /// Setting IsAutoFill false unlocks incomplete legs and recomputes the buttons; Infinite
        /// for both timer values stops further ticks.
        /// </summary>
        public void StopAutoFill()
        {
            IsAutoFill = false;
            OrderTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
        }

        /// <summary>
        /// SubProxy is disposed once and then nulled, while Proxy is disposed whenever it is set.
        /// </summary>
        public void Dispose()
        {
            if (SubProxy != null && !SubProxy.IsDisposed)
            {
                SubProxy.Dispose();
                SubProxy = null;
            }
            if (Proxy != null)
            {
                Proxy.Dispose();
            }
        }

        #region INotifyPropertyChanged 成员

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event through CommonDispatcher.Dispatcher.Invoke and checks PropertyChanged
        /// again inside, because handlers can be removed before the delegate runs.
        /// </summary>
        private void OnPropertyChanged(string Name)
        {

            if (PropertyChanged != null)
            {
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    if (PropertyChanged != null)
                        PropertyChanged(this, new PropertyChangedEventArgs(Name));
                }));
            }
        }
        #endregion

        /// <summary>
        /// Per-leg row that wraps one BatchOrderProxyItemInfo with selection, lock, display prices
        /// and status. LastFillTime drives the withdraw interval used by the timer.
        /// </summary>
        internal class OptionStrategyProxyItem : OptionStrategyProxyItemBase, INotifyPropertyChanged
        {
            /// <summary>
            /// Legs start checked and unlocked; Init and the completion handling turn both off for
            /// complete legs.
            /// </summary>
            private bool isChecked = true;

            public bool IsChecked
            {
                get { return isChecked; }
                set { isChecked = value; OnPropertyChanged("IsChecked"); }
            }

            private bool isCheckedChangeEnable = true;

            public bool IsCheckedChangeEnable
            {
                get { return isCheckedChangeEnable; }
                internal set { isCheckedChangeEnable = value; OnPropertyChanged("IsCheckedChangeEnable"); }
            }

            private object lastOrderPrice;
            public object LastOrderPrice
            {
                get { return lastOrderPrice; }
                internal set { lastOrderPrice = value; OnPropertyChanged("LastOrderPrice"); }
            }

            private double knockPrice = 0;
            public double KnockPrice
            {
                get { return knockPrice; }
                internal set { knockPrice = value; OnPropertyChanged("KnockPrice"); }
            }

            /// <summary>
            /// Starts at '1', becomes '3' on NF records and failed fills, and '2' when complete. It
            /// notifies only on change, as ItemStatus does.
            /// </summary>
            private char status = '1';

            public char Status
            {
                get { return status; }
                internal set { if (status != value) { status = value; OnPropertyChanged("Status"); } }
            }

            /// <summary>
            /// Initialized at creation, so the withdraw interval counts from then until the first
            /// fill.
            /// </summary>
            internal DateTime LastFillTime = DateTimeHelper.Now;

            private string itemStatus = "N";

            public string ItemStatus
            {
                get { return itemStatus; }
                internal set { if (itemStatus != value) { itemStatus = value; OnPropertyChanged("ItemStatus"); } }
            }

            private BatchOrderProxyItemInfo item;

            public BatchOrderProxyItemInfo Item
            {
                get { return item; }
                internal set { item = value; OnPropertyChanged("Item"); }
            }

            private long batchSerialNo;

            public long BatchSerialNo
            {
                get { return batchSerialNo; }
                internal set { batchSerialNo = value; OnPropertyChanged("BatchSerialNo"); ; }
            }

            #region INotifyPropertyChanged 成员

            /// <summary>
            /// new hides the inherited event of the same name, and this class raises only this one.
            /// </summary>
            public new event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Uses the same dispatcher pattern and double null check as the outer class's
            /// OnPropertyChanged.
            /// </summary>
            private void OnPropertyChanged(string name)
            {
                if (PropertyChanged != null)
                {
                    CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                    {
                        if (PropertyChanged != null)
                            PropertyChanged(this, new PropertyChangedEventArgs(name));
                    }));
                }
            }

            #endregion

        }
    }
}
