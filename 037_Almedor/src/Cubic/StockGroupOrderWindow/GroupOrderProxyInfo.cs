/*
 * Presents one basket (group) order as a bindable view model and drives manual and automatic
 * refilling of its unfilled parts. A BatchOrderProxyMgr does the order work, and each of its item
 * infos is mirrored by one GroupOrderProxyItem row. Proxy events and quote updates feed
 * RefreshInfo, which computes the buy and sell amounts and progress bar weights, and RefreshState,
 * which sets the per-row and button states. Manual FillOrder, the order update handler and the
 * one-second timer that AutoFill starts share the IsFilling flag under canfillorderlock, so only
 * one fill runs at a time. IsException latches after the first failed commit or withdraw and
 * blocks later automatic and manual commits.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Cubic.Account;
using Cubic.Business;
using Cubic.Config;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.Trade;
using Cubic.Trade.BaseBusiness.BatchOrder.GroupOrder;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Protocol;

namespace Cubic.StockGroupOrderWindow
{
    public class GroupOrderProxyInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Loads the BatchOrderConfig once per process into the static field, so every instance and
        /// the AutoFillSetting dialog share one config object.
        /// </summary>
        static GroupOrderProxyInfo()
        {
            ConfigTool.GetNodeInUserConfig<BatchOrderConfig>(out GroupOrderProxyInfo.config);
        }

        /// <summary>
        /// 补单设置
        /// </summary>
        internal static void AutoFillSetting(WindowBase wb)
        {
            // The dialog gets the shared static config. Settings changed there are read later by
            // GetPrice, IsNeedWithdrawAndOrder and the market-order checks of every open instance.
            AutoFillSetting af = new AutoFillSetting() { Config = GroupOrderProxyInfo.config };
            af.ShowDialog(wb);
        }

        #region 成员
        /// <summary>
        /// Holds the price strategies (for example "MP") and the withdraw intervals in seconds, per
        /// futures or stock and per buy or sell side.
        /// </summary>
        private static BatchOrderConfig config;
        private BasketName name;
        private BatchOrderProxyMgr proxy;
        /// <summary>
        /// Starts true to match the default checked state of each new row.
        /// </summary>
        private bool allSelect = true;
        private bool isAllComplete;

        private ExDouble sellTotalAmt;
        private ExDouble sellKnockAmt;
        private System.Windows.GridLength sellLength;
        private ExDouble buyTotalAmt;
        private ExDouble buyKnockAmt;
        private System.Windows.GridLength buyLength;

        private bool isFillEnable;
        private bool isWithdrawEnable;
        private bool isStopAutoFillEnble;
        /// <summary>
        /// Starts true so automatic fill can be started before any state refresh has run.
        /// </summary>
        private bool isAutoFillEnable = true;
        private bool isAutoFill;
        /// <summary>
        /// Created without a schedule in the private constructor. AutoFill starts it with a
        /// one-second period, and StopAutoFill or the timeout in TimerProc stops it.
        /// </summary>
        private Timer OrderTimer;

        /// <summary>
        /// Start time of the current automatic fill. TimerProc measures elapsed time from here
        /// against WithdrawTimeout.
        /// </summary>
        private DateTime Now;
        /// <summary>
        /// Automatic fill duration in seconds, as passed to AutoFill. TimerProc multiplies it by
        /// 1000 before comparing milliseconds.
        /// </summary>
        private int WithdrawTimeout;
        private bool isPause;

        /// <summary>
        /// Quote subscription for bid 1, ask 1 and last price. Its Init and Update callbacks
        /// recompute the amounts, because the unfilled amount is priced from quotes.
        /// </summary>
        private SubscribeProxy SubProxy = new SubscribeProxy(new SymbolField[] { SymbolField.BuyPrice1, SymbolField.SellPrice1, SymbolField.KnockPrice });

        /// <summary>
        /// Holds every row. Loops over it cast each entry to GroupOrderProxyItem, so no other
        /// subclass of GroupOrderProxyItemBase may be added.
        /// </summary>
        private ObservableCollection<GroupOrderProxyItemBase> AllOrderProxyItems = new ObservableCollection<GroupOrderProxyItemBase>();
        private bool isOnlyShowRunning = true;

        /// <summary>
        /// Subset of rows whose item is not complete. Rows are added and removed only on the
        /// dispatcher thread, because the UI may be bound to it.
        /// </summary>
        private ObservableCollection<GroupOrderProxyItemBase> RunningItems;

        /// <summary>
        /// Guards only the check-and-set of IsFilling. The fill itself runs outside the lock.
        /// </summary>
        private object canfillorderlock = new object();
        /// <summary>
        /// True while a manual, event-driven or timer fill is running. Any other fill attempt that
        /// sees it returns or skips instead of waiting.
        /// </summary>
        private bool IsFilling;
        /// <summary>
        /// Latched by the first exception from a fill commit or an automatic withdraw. Nothing in
        /// this class clears it, so later commits through those paths stay skipped.
        /// </summary>
        private bool IsException;
        #endregion

        #region 公开属性
        public BasketName Name
        {
            get { return this.name; }
            private set
            {
                this.name = value;
                this.OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Returns either the running subset or all rows. IsOnlyShowRunning raises a change for
        /// this property so bindings pick up the switch.
        /// </summary>
        public ObservableCollection<GroupOrderProxyItemBase> OrderProxyItems
        {
            get
            {
                if (this.IsOnlyShowRunning)
                    return this.RunningItems;
                else
                    return this.AllOrderProxyItems;
            }
        }

        public BatchOrderProxyMgr Proxy
        {
            get { return this.proxy; }
            private set
            {
                this.proxy = value;
                this.OnPropertyChanged("Proxy");
            }
        }

        public DateTime OrderTime { get; private set; }

        /// <summary>
        /// Setting true clears selection and disables every action button. Setting false only
        /// stores the value and re-enables nothing.
        /// </summary>
        public bool IsAllComplete
        {
            get { return this.isAllComplete; }
            private set
            {
                this.isAllComplete = value;
                if (value)
                {
                    //全部不选， 全撤不可用 全补不可用 停补不可用
                    this.AllSelect = false;
                    this.IsFillEnable = false;
                    this.IsWithdrawEnable = false;
                    this.IsAutoFillEnable = false;
                    this.IsStopAutoFillEnble = false;
                }
                this.OnPropertyChanged("IsAllComplete");
            }
        }

        /// <summary>
        /// The amount and length setters below raise PropertyChanged only when the value actually
        /// changes, which limits dispatcher round trips from frequent quote updates.
        /// </summary>
        public ExDouble SellTotalAmt
        {
            get { return this.sellTotalAmt; }
            private set
            {
                if (this.sellTotalAmt != value)
                {
                    this.sellTotalAmt = value;
                    this.OnPropertyChanged("SellTotalAmt");
                }
            }
        }

        public ExDouble SellKnockAmt
        {
            get { return this.sellKnockAmt; }
            private set
            {
                if (this.sellKnockAmt != value)
                {
                    this.sellKnockAmt = value;
                    this.OnPropertyChanged("SellKnockAmt");
                }
            }
        }

        public System.Windows.GridLength SellLength
        {
            get { return this.sellLength; }
            private set
            {
                if (this.sellLength != value)
                {
                    this.sellLength = value;
                    this.OnPropertyChanged("SellLength");
                }
            }
        }

        public ExDouble BuyTotalAmt
        {
            get { return this.buyTotalAmt; }
            private set
            {
                if (this.buyTotalAmt != value)
                {
                    this.buyTotalAmt = value;
                    this.OnPropertyChanged("BuyTotalAmt");
                }
            }
        }

        public ExDouble BuyKnockAmt
        {
            get { return this.buyKnockAmt; }
            private set
            {
                if (this.buyKnockAmt != value)
                {
                    this.buyKnockAmt = value;
                    this.OnPropertyChanged("BuyKnockAmt");
                }
            }
        }

        public System.Windows.GridLength BuyLength
        {
            get { return this.buyLength; }
            private set
            {
                if (this.buyLength != value)
                {
                    this.buyLength = value;
                    this.OnPropertyChanged("BuyLength");
                }
            }
        }

        /// <summary>
        /// Applies the new value only to rows whose check box is unlocked. Complete rows and rows
        /// locked during automatic fill keep their state.
        /// </summary>
        public bool AllSelect
        {
            get { return this.allSelect; }
            set
            {
                this.allSelect = value;
                foreach (GroupOrderProxyItem t in this.AllOrderProxyItems)
                {
                    if ( t.IsCheckedChangeEnable )
                        t.IsChecked = this.allSelect;
                }
                this.OnPropertyChanged("AllSelect");
            }
        }

        public bool IsFillEnable
        {
            get { return this.isFillEnable; }
            set
            {
                this.isFillEnable = value;
                this.OnPropertyChanged("IsFillEnable");
            }
        }

        public bool IsWithdrawEnable
        {
            get { return this.isWithdrawEnable; }
            set
            {
                this.isWithdrawEnable = value;
                this.OnPropertyChanged("IsWithdrawEnable");
            }
        }

        public bool IsAutoFillEnable
        {
            get { return this.isAutoFillEnable; }
            set
            {
                this.isAutoFillEnable = value;
                this.OnPropertyChanged("IsAutoFillEnable");
            }
        }

        public bool IsStopAutoFillEnble
        {
            get { return this.isStopAutoFillEnble; }
            set
            {
                this.isStopAutoFillEnble = value;
                this.OnPropertyChanged("IsStopAutoFillEnble");
            }
        }

        /// <summary>
        /// Turning on disables manual fill and withdraw and locks every row's check box. Turning
        /// off unlocks incomplete rows and calls RefreshState, which recomputes the buttons because
        /// isAutoFill is already false by then.
        /// </summary>
        public bool IsAutoFill
        {
            get { return this.isAutoFill; }
            set
            {
                this.isAutoFill = value;
                if (this.isAutoFill)
                {
                    this.IsAutoFillEnable = false; //自动补单状态下，补单可以不可用
                    this.IsStopAutoFillEnble = true;
                    this.IsFillEnable = false;
                    this.IsWithdrawEnable = false;
                    foreach (GroupOrderProxyItem p in this.AllOrderProxyItems)
                    {
                        p.IsCheckedChangeEnable = false;
                    }
                }
                else
                {
                    this.IsAutoFillEnable = true;
                    this.IsStopAutoFillEnble = false;
                    foreach (GroupOrderProxyItem p in this.AllOrderProxyItems)
                    {
                        // A complete row stays locked even after automatic fill ends.
                        p.IsCheckedChangeEnable = p.Item.IsComplete ? false : true;
                    }
                    this.RefreshState();
                }

                this.OnPropertyChanged("IsAutoFill");
            }
        }

        public bool IsOnlyShowRunning
        {
            get { return this.isOnlyShowRunning; }
            set
            {
                // Returns early on an unchanged value to avoid a needless rebinding of
                // OrderProxyItems.
                if (this.isOnlyShowRunning == value)
                    return;
                this.isOnlyShowRunning = value;
                this.OnPropertyChanged("IsOnlyShowRunning");
                this.OnPropertyChanged("OrderProxyItems");
            }
        }

        /// <summary>
        /// Resuming resubscribes quotes for the distinct symbols of all rows. Pausing drops every
        /// subscription and ends automatic fill, so no amounts refresh while paused.
        /// </summary>
        public bool IsPause
        {
            get { return this.isPause; }
            set
            {
                if (this.isPause == value)
                    return;
                if (value == false)//恢复监控
                {
                    List<SymbolBase> allsymbol = new List<SymbolBase>();
                    foreach (GroupOrderProxyItem p in this.AllOrderProxyItems)
                    {
                        // Contains keeps each symbol once when several rows trade the same symbol.
                        if (!allsymbol.Contains(p.Item.Symbol))
                        {
                            allsymbol.Add(p.Item.Symbol);
                        }
                    }
                    if (allsymbol.Count > 0)
                    {
                        this.SubProxy.Init = this.SubProxy_Update;
                        this.SubProxy.Update = this.SubProxy_Update;
                        this.SubProxy.SubscribeAsync(allsymbol, (Action<SubscribeProxy>)null);
                    }
                }
                else
                {
                    this.SubProxy.UnSubscribeAll();
                    this.StopAutoFill();
                }
                this.isPause = value;
            }
        }
        #endregion

        /// <summary>
        /// Shared by Init and Update of the subscription. Any quote change recomputes all amounts.
        /// </summary>
        private void SubProxy_Update(object sender, UpdateEventArgs e)
        {
            this.RefreshInfo();
        }

        #region 私有构造函数
        /// <summary>
        /// Common setup for both internal constructors. Rows are added later by Init once the proxy
        /// exists.
        /// </summary>
        private GroupOrderProxyInfo(BasketName name)
        {
            this.Name = name;
            OrderTimer = new Timer(new System.Threading.TimerCallback(TimerProc));
            SubProxy.Init = SubProxy_Update;
            SubProxy.Update = SubProxy_Update;
            RunningItems = new RWObservableCollection<GroupOrderProxyItemBase>();
        }
        #endregion

        #region 公开构造函数
        /// <summary>
        /// Sends a new basket order through BatchOrderProxyMgr, with OrderImplementation as the
        /// send routine. It throws if the proxy reports an error or no first answer message
        /// arrived. The order time comes from the answer when it is a GroupTRDTradeOrderANS,
        /// otherwise from the local clock.
        /// </summary>
        internal GroupOrderProxyInfo(List<OrderItem> orderitems, Cubic.Trade.ViewInterface.ITradeConfirmation itc, BasketName name)
            : this(name)
        {
            var proxy = new BatchOrderProxyMgr(orderitems, 6, Cubic.Connection.Timeout.PrettyLong, itc, this.OrderImplementation, FillType.Type1);
            if (proxy.IsErrorProxy)
            {
                throw new Exception(proxy.ErrorMsg);
            }
            if (proxy.FirstOrderANS == null || proxy.FirstOrderANS.OrderANSMessage == null)
                throw new Exception("没有收到委托应答！");
            DateTime ordertime = DateTimeHelper.Now;
            var ans = proxy.FirstOrderANS.OrderANSMessage as GroupTRDTradeOrderANS;
            if (ans != null)
            {
                ordertime = DateTimeHelper.ToDateTime(ans.OrderTime);
            }
            this.Init(proxy, ordertime);
        }

        /// <summary>
        /// Rebuilds the view for an already sent batch from its serial number instead of sending
        /// orders. The order time is supplied by the caller.
        /// </summary>
        internal GroupOrderProxyInfo(long batchSerialNo, BasketName name, long ordertime)
            : this(name)
        {
            var proxy = new BatchOrderProxyMgr();
            proxy.ReloadInit(batchSerialNo, this.OrderImplementation, FillType.Type1);
            this.Init(proxy, DateTimeHelper.ToDateTime(ordertime));
        }

        /// <summary>
        /// Builds rows from the proxy's item infos, computes the initial amounts and states,
        /// attaches the proxy events, sets each row's last order price and completion state, and
        /// fills the running subset.
        /// </summary>
        private void Init(BatchOrderProxyMgr proxy, DateTime ordertime)
        {
            if (proxy == null)
                throw new ArgumentNullException("proxy");
            this.Proxy = proxy;
            this.OrderTime = ordertime;

            foreach (var p in proxy.OrderItemInfos)
            {
                // Items with no symbol get no row, so they are excluded from amounts, fill and
                // withdraw.
                if (p.Symbol != null)
                {
                    SubProxy.SubscribeAsync(p.Symbol);

                    this.AllOrderProxyItems.Add(new GroupOrderProxyItem()
                    {
                        Item = p,
                        SFFlag = p.Symbol.SymbolType == SymbolType.Future ? 'F' : 'S'
                    });
                }
            }
            // Runs before the event handlers are attached, so the first amounts and button states
            // exist even if no event ever fires.
            this.RefreshState();
            this.RefreshInfo();

            // Attached only after all rows exist, so the handlers' row lookups can find each item.
            this.Proxy.OrderItemUpdate += Proxy_OrderItemUpdate;
            this.Proxy.StateChanged += this.Proxy_StateChanged;

            foreach (GroupOrderProxyItem p in this.AllOrderProxyItems)
            {
                // Takes the newest record by OrderTime whose StatusCode is neither "NF" nor "NI",
                // and shows its price. For a market order, the exchange ID is looked up in
                // "Exch_Mkt" and that result is used as the table for looking up the flag text.
                var r = p.Item.Records.OrderByDescending(x => x.OrderTime).FirstOrDefault(x => x.StatusCode != "NF" && x.StatusCode != "NI");
                if (r != null)
                {
                    if (r.MktOrderFlag != ' ')
                        p.LastOrderPrice = GlobalConst.TransGlobalConstById(
                            GlobalConst.TransGlobalConstById("Exch_Mkt", p.Item.Symbol.ExchID.ToString()),
                            r.MktOrderFlag.ToString());
                    else
                        p.LastOrderPrice = r.OrderPrice;
                }
                // Complete items are unchecked, locked and shown with status '2' from the start.
                if (p.Item.IsComplete)
                {
                    p.IsChecked = false;
                    p.IsCheckedChangeEnable = false;
                    p.Status = '2';
                }
            }

            // Invoke runs synchronously on the UI thread, so RunningItems is filled before the
            // constructor returns.
            CommonDispatcher.Dispatcher.Invoke(new Action(() => {
                var unfinished = this.AllOrderProxyItems.Where(x => !(x as GroupOrderProxyItem).Item.IsComplete);
                if (unfinished != null)
                {
                    foreach (var p in unfinished)
                    {
                        this.RunningItems.Add(p);
                    }
                }
            }));
            // A batch already in proxy state '2' opens in the all-complete state with every action
            // disabled.
            if (this.Proxy.State == '2')
            {
                this.AllSelect = false;
                this.IsAllComplete = true;
            }
        }

        /// <summary>
        /// Send routine handed to BatchOrderProxyMgr. It copies each order line into one
        /// GroupTRDTradeOrderREQ under this basket's name, sends it synchronously, and maps the
        /// answer back into an OrderANS. If no answer arrives, it returns an empty OrderANS with
        /// default fields.
        /// </summary>
        internal OrderANS OrderImplementation(OrderInput input, Cubic.Connection.Timeout timeout)
        {
            var orderreq = new GroupTRDTradeOrderREQ() {
                OrderMode = input.OrderMode,
                BasketId = this.Name.Name,
                BatchSerialNo = input.BatchSerialNo,
                Channel = NorraBex.Trade.Channel,
                Source = NorraBex.Trade.Source,
                GroupOrderDetailsGroup = new GroupTRDTradeOrderREQ.GroupOrderDetails()
            };
            // Counts the lines actually sent; all-success is judged against this count.
            int i = 0;
            if (input.OrderList != null)
                foreach (var p in input.OrderList)
                {
                    i++;
                    var item = new GroupTRDTradeOrderREQ.GroupOrderDetails.GroupOrderDetailsItem()
                    {
                        BSType = p.BSType,
                        ByPatchSerialNo = p.ByPatchSerialNo,
                        CompactId = p.CompactId,
                        ExchID = p.ExchID,
                        F_hedgeFlag = (string)p.HedgeFlag,
                        F_MatchCondition = p.F_MatchCondition,
                        F_OrderPriceType = p.F_OrderPriceType,
                        MktOrderFlag = p.MktOrderFlag,
                        InternalAcctId = p.InternalAcctId,
                        OCFlag = p.OCFlag,
                        OrderPrice = (double)p.OrderPrice,
                        OrderQty = p.OrderQty,
                        OrderTypeDetailFlag = p.OrderTypeDetailFlag,
                        OrderTypeFlag = p.OrderTypeFlag,
                        RegID = p.RegID,
                        StkID = p.StkID,
                        StopPrice = (double)p.StopPrice
                    };
                    orderreq.GroupOrderDetailsGroup.Items.Add(item);
                }
            // Blocking request bounded by the timeout the proxy passes in.
            GroupTRDTradeOrderANS orderans = Cubic.Connection.ConnectionHelper.Request<GroupTRDTradeOrderANS>
                (Cubic.Connection.ConnectionCenter.ConnCenter,
                NorraBex.Service.ConstService.Trade, orderreq, timeout);
            OrderANS ret = new OrderANS();

            if (orderans != null)
            {
                ret.OrderANSMessage = orderans;
                ret.BatchSerialNo = orderans.BatchSerialNo;
                ret.FailCount = orderans.FailCount;
                ret.SuccessCount = orderans.SuccessCount;
                // Example: three lines sent and SuccessCount 2 gives false. A null OrderList gives
                // i = 0, so an answer with SuccessCount 0 counts as all success.
                ret.IsOrderAllSuccess = i == (int)orderans.SuccessCount;
                if (orderans.ErrorMessage != null)
                {
                    ret.ErrCode = orderans.ErrorMessage.ErrCode;
                    ret.ErrMsg = orderans.ErrorMessage.ErrMsg;
                }
                if (orderans.GroupTradeOrderDetailsGroup != null)
                {
                    foreach (var p in orderans.GroupTradeOrderDetailsGroup)
                    {
                        OrderANSDetailItem item = new OrderANSDetailItem();
                        item.BSType = p.BSType;
                        item.ErrCode = p.ErrCode;
                        item.ErrMsg = p.ErrMsg;
                        item.ExchID = p.ExchID;
                        item.InternalAcctId = p.InternalAcctId;
                        item.MktOrderFlag = p.MktOrderFlag;
                        item.OCFlag = p.OCFlag;
                        item.OrderPrice = p.OrderPrice;
                        item.OrderQty = p.OrderQty;
                        // A zero or negative time is left unconverted, so the item keeps its
                        // default OrderTime.
                        if (p.OrderTime > 0)
                            item.OrderTime = DateTimeHelper.ToDateTime(p.OrderTime);
                        item.RegID = p.RegID;
                        item.SerialNo = p.SerialNo;
                        item.StkID = p.StkID;
                        ret.OrderANSItems.Add(item);
                    }
                }

            }
            return ret;
        }

        /// <summary>
        /// Handles one order record update. It recomputes amounts and states, updates the matching
        /// row's last price and status, and retires a completed row. During automatic fill, a
        /// record with status "DS" on an incomplete item triggers an immediate refill of that item.
        /// </summary>
        private void Proxy_OrderItemUpdate(object o, OrderItemUpdateEventArgs arg)
        {
            this.RefreshInfo();
            this.RefreshState();
            GroupOrderProxyItem t = this.AllOrderProxyItems.FirstOrDefault(x => x is GroupOrderProxyItem ? ((x as GroupOrderProxyItem).Item == arg.OrderItem) : false) as GroupOrderProxyItem;
            if (t != null)
            {
                // Only an "NS" record changes the displayed last order price, using the same
                // market-flag lookup as Init.
                if (arg.OrderRecord.StatusCode == "NS")
                {
                    if (arg.OrderRecord.MktOrderFlag != ' ')
                        t.LastOrderPrice = GlobalConst.TransGlobalConstById(
                                GlobalConst.TransGlobalConstById("Exch_Mkt", t.Item.Symbol.ExchID.ToString()),
                                arg.OrderRecord.MktOrderFlag.ToString());
                    else
                        t.LastOrderPrice = arg.OrderRecord.OrderPrice;
                }

                // '3' is the value FillOrder also sets for a failed fill. Any other record status
                // resets the row to '1'.
                if (arg.OrderRecord.StatusCode == "NF")
                    t.Status = '3';
                else
                    t.Status = '1';
            }
            if (arg.OrderItem.IsComplete)
            {
                if (t != null)
                {
                    t.IsChecked = false;
                    t.IsCheckedChangeEnable = false;
                    t.Status = '2';
                    // Removal is marshalled to the UI thread because this event may arrive on
                    // another thread.
                    CommonDispatcher.Dispatcher.Invoke(new Action(() => {
                        this.RunningItems.Remove(t);
                    }));
                }
            }
            else if (this.IsAutoFill && arg.OrderRecord.StatusCode == "DS")
            {
                //加锁 防止自动补单在同时触发
                bool lockTaken = false;
                // If another fill is already running, this refill is dropped rather than queued.
                // The IsFilling check and set happen under the lock so two paths cannot both
                // start.
                try
                {
                    Monitor.Enter(canfillorderlock, ref lockTaken);
                    if (this.IsFilling)
                        return;
                    this.IsFilling = true;
                }
                finally
                {
                    if (lockTaken)
                    { Monitor.Exit(canfillorderlock); }
                }

                try
                {
                    if (!this.IsException)
                    {
                        // A futures item whose side uses strategy "MP" goes as a market order with
                        // price 0 and flag 'A'. Everything else goes as a limit order at the
                        // strategy price for the remaining DiffQty.
                        if (arg.OrderItem.Symbol.SymbolType == SymbolType.Future
                          &&
                          ((arg.OrderItem.BSType == 'B' && GroupOrderProxyInfo.config.FBuyPriceStrategy == "MP")
                          ||
                          (arg.OrderItem.BSType == 'S' && GroupOrderProxyInfo.config.FSellPriceStrategy == "MP")))
                        {
                            arg.OrderItem.FillOrder(OrderPriceType.MarketOrder, 0, 'A');
                        }
                        else
                        {
                            arg.OrderItem.FillOrder(OrderPriceType.LimitOrder, GetPrice(arg.OrderItem.Symbol, arg.OrderItem.BSType, arg.OrderItem.DiffQty));
                        }

                        var proxyItem = this.AllOrderProxyItems.FirstOrDefault(x => x is GroupOrderProxyItem ? ((x as GroupOrderProxyItem).Item == arg.OrderItem) : false) as GroupOrderProxyItem;
                        if (proxyItem != null)
                        {
                            // Restarts this row's withdraw interval used by
                            // IsNeedWithdrawAndOrder.
                            proxyItem.LastFillTime = DateTimeHelper.Now;
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.IsException = true;
                    System.Windows.MessageBox.Show(ex.Message, "警告", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
                finally
                {
                    // Cleared in finally so a thrown fill does not leave every later fill blocked.
                    this.IsFilling = false;
                }
            }
        }
        /// <summary>
        /// A change of the whole batch state refreshes amounts and buttons. State '2' switches to
        /// all-complete.
        /// </summary>
        private void Proxy_StateChanged(object arg1, StateChangedEventArgs arg2)
        {
            this.RefreshInfo();
            this.RefreshState();

            if (this.Proxy.State == '2')
            {
                this.AllSelect = false;
                this.IsAllComplete = true;
            }
        }

        /// <summary>
        /// Sums, per side, the filled amount and the priced remaining quantity of incomplete items,
        /// then derives the progress bar weights. Example: buy item with OrigOrderQty 1000,
        /// TotalKnockQty 400, strategy price 10.5 and ContractTimes 1 adds 600 × 10.5 × 1 = 6300
        /// unfilled. Items with a BSType other than 'B' or 'S' are ignored.
        /// </summary>
        private void RefreshInfo()
        {
            ExDouble buyknockamt = 0;
            ExDouble sellknockamt = 0;
            ExDouble buyunknockamt = 0;
            ExDouble sellunknockamt = 0;
           
            //计算成交金额和未成交金额
            foreach (GroupOrderProxyItem p in AllOrderProxyItems)
            {
                if (p.Item.BSType == 'B')
                {
                    buyknockamt += p.Item.TotalKnockAmt;
                    buyunknockamt += p.Item.IsComplete ? 0 :
                        (p.Item.OrigOrderQty - p.Item.TotalKnockQty) * GetPrice(p.Item.Symbol, p.Item.BSType, p.Item.UnKnockQty) * p.Item.Symbol.ContractTimes;
                }
                else if (p.Item.BSType == 'S')
                {
                    sellknockamt += p.Item.TotalKnockAmt;
                    sellunknockamt += p.Item.IsComplete ? 0 :
                        (p.Item.OrigOrderQty - p.Item.TotalKnockQty) * GetPrice(p.Item.Symbol, p.Item.BSType, p.Item.UnKnockQty) * p.Item.Symbol.ContractTimes;
                }
            }
            this.BuyKnockAmt = buyknockamt;
            this.SellKnockAmt = sellknockamt;
            this.BuyTotalAmt = buyknockamt + buyunknockamt;
            this.SellTotalAmt = sellknockamt + sellunknockamt;

            //资金进度条比例计算
            if (this.BuyTotalAmt != this.BuyKnockAmt || this.BuyTotalAmt == 0d)
            {
                this.BuyLength =
                    new System.Windows.GridLength((this.BuyTotalAmt - this.BuyKnockAmt) != 0d && this.BuyKnockAmt > 0d ? (this.BuyKnockAmt / (this.BuyTotalAmt - this.BuyKnockAmt)).RealValue : double.Epsilon,
                    System.Windows.GridUnitType.Star);
            }
            else
            {
                this.BuyLength = new System.Windows.GridLength(double.MaxValue, System.Windows.GridUnitType.Star);
            }
            if (this.SellTotalAmt != this.SellKnockAmt || this.SellTotalAmt == 0d)
            {
                this.SellLength = new System.Windows.GridLength(
                    (this.SellTotalAmt - this.SellKnockAmt) != 0d && this.SellKnockAmt > 0d ? (this.SellKnockAmt / (this.SellTotalAmt - this.SellKnockAmt)).RealValue : double.Epsilon,
                    System.Windows.GridUnitType.Star);
            }
            else
            {
                this.SellLength = new System.Windows.GridLength(double.MaxValue, System.Windows.GridUnitType.Star);
            }
        }

        /// <summary>
        /// Marks each row "F" when it can be filled, otherwise "W" when it can be withdrawn,
        /// otherwise "N". Fill takes precedence over withdraw.
        /// </summary>
        private void RefreshState()
        {
            foreach (GroupOrderProxyItem p in this.AllOrderProxyItems)
            {
                if (p.Item != null && p.Item.CanFillOrder())
                {
                    p.ItemStatus = "F";
                }
                else if (p.Item != null && p.Item.CanWithdrawOrder(true))
                {
                    p.ItemStatus = "W";
                }
                else
                {
                    p.ItemStatus = "N";
                }
            }
            // Buttons are left alone during automatic fill and after completion, so those modes
            // keep the disabled buttons their setters chose.
            if (!IsAutoFill && !IsAllComplete)
            {
                bool fillorder = false;
                bool withdraworder = false;
                foreach (GroupOrderProxyItem p in this.AllOrderProxyItems)
                {
                    // Because of the else-if, a row that can both be filled and withdrawn only
                    // enables the fill button.
                    if (p.Item != null && p.Item.CanFillOrder())
                    {
                        fillorder = true;
                    }
                    else if (p.Item != null && p.Item.CanWithdrawOrder(true))
                    {
                        withdraworder = true;
                    }
                }
                this.IsFillEnable = fillorder;
                this.IsWithdrawEnable = withdraworder;
            }
        }

        /// <summary>
        /// Chooses the configured strategy by futures or stock and by side, and returns the first
        /// tuple item of OrderPrice.GetStrategyPrice. Other symbol types or sides return 0.
        /// </summary>
        private double GetPrice(SymbolBase sb, char bstype, long qty)
        {
            double p = 0;
            if (sb.SymbolType == SymbolType.Future)
            {
                if (bstype == 'B')
                {
                    p = OrderPrice.GetStrategyPrice(sb, GroupOrderProxyInfo.config.FBuyPriceStrategy, bstype, qty, 0).Item1;
                }
                else if (bstype == 'S')
                {
                    p = OrderPrice.GetStrategyPrice(sb, GroupOrderProxyInfo.config.FSellPriceStrategy, bstype, qty, 0).Item1;
                }
            }
            else if (sb.SymbolType == SymbolType.Stock)
            {
                if (bstype == 'B')
                {
                    p = OrderPrice.GetStrategyPrice(sb, GroupOrderProxyInfo.config.SBuyPriceStrategy, bstype, qty, 0).Item1;
                }
                else if (bstype == 'S')
                {
                    p = OrderPrice.GetStrategyPrice(sb, GroupOrderProxyInfo.config.SSellPriceStrategy, bstype, qty, 0).Item1;
                }
            }
            return p;
        }

        /// <summary>
        /// Timer callback on a pool thread, once per second during automatic fill. After
        /// WithdrawTimeout seconds it ends automatic fill. Otherwise it refills checked, fillable
        /// rows whose withdraw interval has passed, then withdraws checked rows whose interval has
        /// passed. Example: a timeout of 60 stops on the first tick after more than 60000 ms.
        /// </summary>
        private void TimerProc(object state)
        {
            var now = DateTimeHelper.Now;
            var d = now - this.Now;
            if (d.TotalMilliseconds > this.WithdrawTimeout * 1000) //自动补单超时 停止
            {
                // Clearing IsAutoFill also unlocks rows and recomputes the buttons.
                this.IsAutoFill = false;
                this.OrderTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
            else
            {
                bool exec = true;
                bool lockTaken = false;
                //加锁 防止自动补单在同时触发
                try
                {
                    Monitor.Enter(canfillorderlock, ref lockTaken);
                    if (this.IsFilling)
                        exec = false;
                    else
                    {
                        this.IsFilling = true;
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(canfillorderlock);
                    }
                }
                // Skips only the fill step when another fill is running. The withdraw step below
                // still runs on this tick.
                if (exec)
                {
                    // Begin opens a batch, each Append adds one item, and CommitFillOrder sends
                    // them together with a 10 * 1000 timeout.
                    this.Proxy.BeginFillOrder();
                    foreach (GroupOrderProxyItem p in this.AllOrderProxyItems)
                    {
                        if (p.IsChecked && p.Item.CanFillOrder() && IsNeedWithdrawAndOrder(p ))
                        {
                            if (p.Item.Symbol.SymbolType == SymbolType.Future
                                &&
                                ((p.Item.BSType =='B' && GroupOrderProxyInfo.config.FBuyPriceStrategy =="MP")
                                ||
                                (p.Item.BSType == 'S' && GroupOrderProxyInfo.config.FSellPriceStrategy == "MP")))
                            {
                                this.Proxy.AppendFillOrderItem(p.Item, OrderPriceType.MarketOrder, 0, 'A');
                            }
                            else
                            {
                                this.Proxy.AppendFillOrderItem(p.Item, OrderPriceType.LimitOrder, GetPrice(p.Item.Symbol, p.Item.BSType, p.Item.DiffQty));
                            }
                            p.LastFillTime = DateTimeHelper.Now;
                        }
                    }
                    try
                    {
                        if (!this.IsException)
                            this.Proxy.CommitFillOrder(10 * 1000);
                    }
                    catch (Exception ex)
                    {
                        this.IsException = true;
                        // The exception is rethrown on the UI dispatcher so it surfaces there
                        // instead of escaping the timer callback.
                        CommonDispatcher.Dispatcher.BeginInvoke(new Action(() => { throw ex; }));
                    }
                    finally
                    {
                        this.IsFilling = false;
                    }
                }

                // Built separately from the fill list, so rows are withdrawn whether or not a fill
                // ran on this tick.
                var toWithdraw = new List<BatchOrderProxyItemInfo>();
                foreach (GroupOrderProxyItem p in this.AllOrderProxyItems)
                {
                    if (p.IsChecked && IsNeedWithdrawAndOrder(p))
                    {
                        // A buy on a SurgedLimit symbol or a sell on a DeclineLimit symbol is not
                        // withdrawn. Every other combination is.
                        if ((p.Item.Symbol.Status != SymbolStatus.SurgedLimit || p.Item.BSType != 'B')
                            && (p.Item.Symbol.Status != SymbolStatus.DeclineLimit || p.Item.BSType != 'S'))
                        {
                            toWithdraw.Add(p.Item);
                        }
                    }
                }

                if (!this.IsException)
                {
                    try
                    {
                        this.Proxy.WithdrawOrder(toWithdraw, false);
                    }
                    catch (Exception ex)
                    {
                        this.IsException = true;
                        CommonDispatcher.Dispatcher.BeginInvoke(new Action(() => { throw ex; }));
                    }
                }
            }
        }

        /// <summary>
        /// True when more time has passed since the row's LastFillTime than the configured withdraw
        /// interval (seconds) for its side, futures or not. Example: FBuyWithdrawInterval 5 makes a
        /// futures buy eligible after 5000 ms. Sides other than 'B' or 'S' always return false.
        /// </summary>
        private bool IsNeedWithdrawAndOrder(GroupOrderProxyItem item)
        {
            bool ret = false;
            if (item.Item.BSType == 'B')
            {
                // LastFillTime starts at row creation, so the first interval counts from when the
                // row was built.
                var d = DateTimeHelper.Now - item.LastFillTime;
                if (item.Item.Symbol.SymbolType == SymbolType.Future
                    && d.TotalMilliseconds > GroupOrderProxyInfo.config.FBuyWithdrawInterval * 1000)
                {
                    ret = true;
                }
                else if (item.Item.Symbol.SymbolType != SymbolType.Future
                    && d.TotalMilliseconds > GroupOrderProxyInfo.config.SBuyWithdrawInterval * 1000)
                {
                    ret = true;
                }
            }
            else if (item.Item.BSType == 'S')
            {
                var d = DateTimeHelper.Now - item.LastFillTime;
                if (item.Item.Symbol.SymbolType == SymbolType.Future
                    && d.TotalMilliseconds > GroupOrderProxyInfo.config.FSellWithdrawInterval * 1000)
                {
                    ret = true;
                }
                else if (item.Item.Symbol.SymbolType != SymbolType.Future
                    && d.TotalMilliseconds > GroupOrderProxyInfo.config.SSellWithdrawInterval * 1000)
                {
                    ret = true;
                }
            }

            return ret;
        }

        #endregion

        #region 公开方法

        /// <summary>
        /// Withdraws every checked row regardless of its state. It consults neither IsFilling nor
        /// IsException. It returns null when nothing is checked.
        /// </summary>
        public OrderResponse WithdrawOrder()
        {
            var toWithdraw = new List<BatchOrderProxyItemInfo>();
            foreach (GroupOrderProxyItem p in this.AllOrderProxyItems)
            {
                if (p.IsChecked)
                {
                    toWithdraw.Add(p.Item);
                }
            }
            if (toWithdraw.Count > 0)
                return this.Proxy.WithdrawOrder(toWithdraw, true);
            return null;
        }

        /// <summary>
        /// Manual fill of checked, fillable rows. It throws if no such row exists. It returns null
        /// when another fill is running or IsException is set. Failed lines of a partial success
        /// are marked on their rows with status '3'.
        /// </summary>
        public OrderANS FillOrder()
        {
            if (!this.AllOrderProxyItems.Any(x => (x is GroupOrderProxyItem) && ((x as GroupOrderProxyItem).IsChecked)
                    && (x as GroupOrderProxyItem).Item != null && (x as GroupOrderProxyItem).Item.CanFillOrder()))
            {
                throw new Exception("请选择满足补单条件（差额大于零，并且挂单数量等于零）的证券代码");
            }
            OrderANS ret = null;
            //加锁 防止自动补单在同时触发
            bool lockTaken = false;
            try
            {
                Monitor.Enter(canfillorderlock, ref lockTaken);
                if (this.IsFilling)
                    return null;
                this.IsFilling = true;
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(canfillorderlock);
                }
            }

            try
            {
            this.Proxy.BeginFillOrder();
            foreach (GroupOrderProxyItem p in this.AllOrderProxyItems)
            {
                if (p.IsChecked && p.Item != null && p.Item.CanFillOrder())
                {
                    if (p.Item.Symbol.SymbolType == SymbolType.Future
                                &&
                                ((p.Item.BSType == 'B' && GroupOrderProxyInfo.config.FBuyPriceStrategy == "MP")
                                ||
                                (p.Item.BSType == 'S' && GroupOrderProxyInfo.config.FSellPriceStrategy == "MP")))
                    {
                        this.Proxy.AppendFillOrderItem(p.Item, OrderPriceType.MarketOrder, 0, 'A');
                    }
                    else
                    {
                        this.Proxy.AppendFillOrderItem(p.Item, OrderPriceType.LimitOrder, GetPrice(p.Item.Symbol, p.Item.BSType, p.Item.DiffQty));
                    }
                    p.LastFillTime = DateTimeHelper.Now;
                }
            }

            try
            {
                if (!this.IsException)
                    ret = this.Proxy.CommitFillOrder(10 * 1000);
            }
            catch (Exception ex)
            {
                this.IsException = true;
                System.Windows.MessageBox.Show(ex.Message, "警告", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            // Only a partly failed answer is scanned. An all-success answer leaves row statuses as
            // the update events set them.
            if (ret != null && ret.IsOrderAllSuccess == false)
            {
                foreach (var item in ret.OrderANSItems)
                {
                    if (item.ErrCode != Protocol.ErrorMessages.SUCCESS)
                    {
                        // Rows are matched by exchange and stock code. When several rows share a
                        // code, only the first matching row is marked.
                        var p = this.AllOrderProxyItems.FirstOrDefault(x => {
                            if (!(x is GroupOrderProxyItem) || (x as GroupOrderProxyItem).Item == null)
                                return false;
                            var a = x as GroupOrderProxyItem;
                            return a.Item.Symbol.ExchID == item.ExchID && a.Item.Symbol.TradeCode == item.StkID;
                        }) as GroupOrderProxyItem;
                        if (p != null)
                        {
                            p.Status = '3'; //补单失败
                        }
                    }
                }
            }
            }
            finally
            {
            // Released in finally so an exception from Begin or Append does not leave fills
            // blocked.
            this.IsFilling = false;
            }
            return ret;
        }

        /// <summary>
        /// Starts automatic fill for timeout seconds. It records the start, locks the rows through
        /// IsAutoFill, withdraws all checked rows except buys at SurgedLimit and sells at
        /// DeclineLimit, then starts the timer with the first tick after 1000 ms and a 1000 ms
        /// period.
        /// </summary>
        public void AutoFill(int timeout)
        {
            this.Now = DateTimeHelper.Now;
            this.WithdrawTimeout = timeout;
            IsAutoFill = true;
            var toWithdraw = new List<BatchOrderProxyItemInfo>();
            foreach (GroupOrderProxyItem p in this.AllOrderProxyItems)
            {
                if (p.IsChecked)
                {
                    if ((p.Item.Symbol.Status != SymbolStatus.SurgedLimit || p.Item.BSType != 'B')
                      && (p.Item.Symbol.Status != SymbolStatus.DeclineLimit || p.Item.BSType != 'S'))
                    {
                        toWithdraw.Add(p.Item);
                    }
                }
            }
            if (toWithdraw.Count > 0)
            {
                this.Proxy.WithdrawOrder(toWithdraw, false);
            }

            this.OrderTimer.Change(1000, 1000);
        }

        /// <summary>
        /// Clears automatic fill, which unlocks rows and buttons, and stops the timer without
        /// disposing it.
        /// </summary>
        public void StopAutoFill()
        {
            IsAutoFill = false;
            this.OrderTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
        }

        /// <summary>
        /// Releases the quote subscription and the order proxy. SubProxy is set to null, so a
        /// second call skips it.
        /// </summary>
        public void Dispose()
        {
            if (this.SubProxy != null && !this.SubProxy.IsDisposed)
            {
                this.SubProxy.Dispose();
                this.SubProxy = null;
            }
            if (this.Proxy != null)
            {
                this.Proxy.Dispose();
            }
        }
        #endregion

        #region 属性更改事件

        #region 事件实现
        #region 实现INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event on the UI dispatcher with a synchronous Invoke, so a setter called from
        /// the timer or an event thread waits for the UI thread. The second null check covers
        /// handlers removed before the marshalled call runs.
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

        /// <summary>
        /// One row of the grid wrapping one BatchOrderProxyItemInfo. Status is '1' normally, '2'
        /// when complete and '3' after a failed fill. ItemStatus holds the "F", "W" or "N" set by
        /// RefreshState.
        /// </summary>
        private class GroupOrderProxyItem : GroupOrderProxyItemBase, INotifyPropertyChanged
        {
            private bool isChecked = true;
            private bool isCheckedChangeEnable = true;
            private char _SFFlag = 'S';
            private object lastOrderPrice;
            private char status = '1';
            private string itemStatus = "N";
            private BatchOrderProxyItemInfo item;
            /// <summary>
            /// Set to the current time on creation and after each fill sent for this row.
            /// IsNeedWithdrawAndOrder measures the withdraw interval from it.
            /// </summary>
            internal DateTime LastFillTime = DateTimeHelper.Now;
            public bool IsChecked
            {
                get { return isChecked; }
                set
                {
                    isChecked = value;
                    this.OnPropertyChanged("IsChecked");
                }
            }

            public bool IsCheckedChangeEnable
            {
                get { return isCheckedChangeEnable; }
                internal set
                {
                    isCheckedChangeEnable = value;
                    this.OnPropertyChanged("IsCheckedChangeEnable");
                }
            }

            public char SFFlag
            {
                get { return _SFFlag; }
                internal set
                {
                    _SFFlag = value;
                    this.OnPropertyChanged("SFFlag");
                }
            }

            public object LastOrderPrice
            {
                get
                {
                    return lastOrderPrice;
                }
                internal set
                {
                    lastOrderPrice = value;
                    this.OnPropertyChanged("LastOrderPrice");
                }
            }

            public char Status
            {
                get
                {
                    return status;
                }
                internal set
                {
                    // Status and ItemStatus raise PropertyChanged only on a real change, avoiding
                    // a blocking dispatcher call on every refresh.
                    if (status != value)
                    {
                        status = value;
                        this.OnPropertyChanged("Status");

                    }
                }
            }

            public string ItemStatus
            {
                get
                {
                    return itemStatus;
                }
                internal set
                {
                    if (itemStatus != value)
                    {
                        itemStatus = value;
                        this.OnPropertyChanged("ItemStatus");
                    }
                }
            }

            public BatchOrderProxyItemInfo Item
            {
                get { return item; }
                internal set
                {
                    item = value;
                    this.OnPropertyChanged("Item");
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Same synchronous dispatcher marshalling as the outer class, so row changes made off
            /// the UI thread reach bindings on it.
            /// </summary>
            private void OnPropertyChanged(string name)
            {
                if (PropertyChanged != null)
                {
                    CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                   {
                       if (PropertyChanged != null)
                       {
                           PropertyChanged(this, new PropertyChangedEventArgs(name));
                       }
                   }));
                }
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
