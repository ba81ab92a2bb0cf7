/*
 * Combines one or more option strategy order batches (OptionStrategyProxyInfo) into a single view
 * model. Adding a batch to OrderInfo copies its proxy items into AllOrderProxyItems and
 * RunningItems and subscribes to its proxy's order-update and state events. Those events call
 * RefreshState, which tags each item as fillable, withdrawable or neither and sets the fill and
 * withdraw button flags; the same events also drive the completion and auto-fill logic. FillOrder
 * and WithdrawOrder act once on the checked items, grouping them by BatchSerialNo and sending each
 * group to the matching batch's proxy. AutoFill withdraws the checked items and then starts a
 * one-second timer, whose TimerProc refills and withdraws stale items until the timeout passes or
 * StopAutoFill is called. Fills from the timer, from FillOrder and from the order-update handler
 * share the IsFilling flag under canfillorderlock, and property notifications are raised on the UI
 * dispatcher.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using Cubic.Trade;
using Cubic.Business;
using System.Threading;
using Cubic.GlobalInfo;
using QuadeRia.Common;
using System.Windows;
using Cubic.Quotation;
using Cubic.Config;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;
using OptionStrategyProxyItem = Cubic.OptionTradeWindow.OptionStrategyProxyInfo.OptionStrategyProxyItem;

namespace Cubic.OptionTradeWindow
{
    public class OptionProxyInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Loaded once per process by the static constructor and shared by every instance. The
        /// price strategies, auto-fill switches and withdraw intervals used below are read from
        /// this object at the moment they are used.
        /// </summary>
        public static OptionStategyConfig config;
        static OptionProxyInfo()
        {
            // Fills config through an out parameter from the user configuration node of type
            // OptionStategyConfig. It runs before the first instance is created or any static
            // member is accessed.
            ConfigTool.GetNodeInUserConfig<OptionStategyConfig>(out config);
        }

        //期权委托批量管理类

        public void AutoFillSetting(WindowBase wb)
        {
            // Gives the dialog the shared config reference, so settings read later through config
            // come from this same object.
            AutoFillSetting win = new AutoFillSetting() { Config = config };
            // Shown modally over the given window, so this call blocks until the dialog closes.
            win.ShowDialog(wb);
        }

        /// <summary>
        /// Holds the source batches. The CollectionChanged handler attached in the constructor
        /// keeps the aggregated item collections, event subscriptions and timer in step with it.
        /// </summary>
        public ObservableCollection<OptionStrategyProxyInfo> OrderInfo = new ObservableCollection<OptionStrategyProxyInfo>();

        public List<string> BatchList = new List<string>();

        /// <summary>
        /// Picked on every read according to IsOnlyShowRunning. The setter of that flag raises a
        /// change for this property, so bindings re-read it and switch lists.
        /// </summary>
        public ObservableCollection<OptionStrategyProxyItemBase> OrderProxyItems
        {
            get 
            {
                if (IsOnlyShowRunning)
                {
                    return RunningItems;
                }
                else
                {
                    return AllOrderProxyItems;
                }
            }
        }

        /// <summary>
        /// 委托组中所有委托项均已完成
        /// </summary>
        private bool isAllComplete = false;
        /// <summary>
        /// Setting true disables fill, withdraw and both auto-fill buttons and unchecks the items.
        /// Setting false re-checks the items and re-enables auto fill. Both branches go through
        /// AllSelect, so items whose IsCheckedChangeEnable is false keep their check state.
        /// </summary>
        public bool IsAllComplete
        {
            get { return isAllComplete; }
            set 
            {
                isAllComplete = value;
                if (value)
                {
                    this.AllSelect = false;
                    this.IsFillEnable = false;
                    this.IsWithdrawEnable = false;
                    this.IsAutoFillEnable = false;
                    this.IsStopAutoFillEnble = false;
                }
                else
                {
                    this.AllSelect = true;
                    this.IsAutoFillEnable = true;
                }
                OnPropertyChanged("IsAllComplete");
            }
        }

        /// <summary>
        /// 套利编号,包含委托组中所有委托项
        /// 为了方便match，程序会自动设置
        /// </summary>
        private int arbitrageNo = 0;
        /// <summary>
        /// Set by OrderInfo_CollectionChanged from the first added batch while it is still 0.
        /// Proxy_StateChanged uses it to find the matching StrategyInfo.
        /// </summary>
        public int ArbitrageNo
        {
            get { return arbitrageNo; }
            set
            {
                if (arbitrageNo != value)
                {
                    arbitrageNo = value;
                    OnPropertyChanged("ArbitrageNo");
                }
            }
        }
        /// <summary>
        /// 批量投资项下的所有委托项
        /// </summary>
        public ObservableCollection<OptionStrategyProxyItemBase> AllOrderProxyItems = new ObservableCollection<OptionStrategyProxyItemBase>();

        /// <summary>
        /// Receives the running items of each added batch. Proxy_OrderItemUpdate removes an item
        /// from it on the dispatcher once its order item is complete.
        /// </summary>
        public ObservableCollection<OptionStrategyProxyItemBase> RunningItems = new RWObservableCollection<OptionStrategyProxyItemBase>();

        /// <summary>
        /// 批量投资的批次号
        /// </summary>
        private string batchSerialNo;
        public string BatchSerialNo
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
        /// <summary>
        /// 当前批量投资的套利状态
        /// </summary>
        private int? arbitrageStatus = null;
        /// <summary>
        /// Private setter. It is copied from each added batch and, once every proxy reaches state
        /// '2', refreshed from StrategyInfo.StrategyInfos.
        /// </summary>
        public int? ArbitrageStatus
        {
            get { return arbitrageStatus; }
            private set 
            {
                if (arbitrageStatus != value)
                {
                    arbitrageStatus = value;
                    OnPropertyChanged("ArbitrageStatus");
                }
            }
        }

        /// <summary>
        /// 策略代码
        /// </summary>
        public string StrategyID { get; set; }

        /// <summary>
        /// 委托数量
        /// </summary>
        public long OrderQty { get; set; }

        
        private bool allSelect = true;
        /// <summary>
        /// The setter pushes the value to every item that currently allows its check box to change,
        /// so items locked by auto fill or completion are skipped. The foreach casts each entry, so
        /// AllOrderProxyItems is expected to hold only OptionStrategyProxyItem instances; any other
        /// subclass would raise InvalidCastException.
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
                foreach (OptionStrategyProxyItem item in AllOrderProxyItems)
                {
                    if (item.IsCheckedChangeEnable)
                    {
                        item.IsChecked = allSelect;
                    }
                }
                OnPropertyChanged("AllSelect");
            }
        }

        private bool isFillEnable;
        /// <summary>
        /// Updated by RefreshState when neither auto fill nor completion is active. Both of those
        /// modes force it to false.
        /// </summary>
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

        /// <summary>
        /// Starts true so auto fill can be requested before any refresh; IsAutoFill and
        /// IsAllComplete toggle it afterwards.
        /// </summary>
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
        /// <summary>
        /// Turning it on locks every button except stop and freezes each item's check box, so the
        /// timer works on a fixed selection. Turning it off unlocks check boxes only for items
        /// whose order item is not complete.
        /// </summary>
        public bool IsAutoFill
        {
            get 
            {
                return isAutoFill;
            }
            set
            {
                isAutoFill = value;
                if (isAutoFill)
                {
                    this.IsAutoFillEnable = false;
                    this.IsStopAutoFillEnble = true;
                    this.IsFillEnable = false;
                    this.IsWithdrawEnable = false;
                    foreach (OptionStrategyProxyItem item in this.AllOrderProxyItems)
                    {
                        item.IsCheckedChangeEnable = false;
                    }
                }
                else
                {
                    this.IsAutoFillEnable = true;
                    this.IsStopAutoFillEnble = false;
                    foreach (OptionStrategyProxyItem item in this.AllOrderProxyItems)
                    {
                        item.IsCheckedChangeEnable = item.Item.IsComplete ? false : true;
                    }
                    // Must run after isAutoFill is already false, because RefreshState returns
                    // early while auto fill is on and would not restore the fill and withdraw
                    // buttons.
                    RefreshState();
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
                // The guard avoids raising both notifications when the value is unchanged.
                if (isOnlyShowRunning != value) 
                {
                    isOnlyShowRunning = value; 
                    OnPropertyChanged("IsOnlyShowRunning");
                    OnPropertyChanged("OrderProxyItems");
                }
            }
        }

        /// <summary>
        /// Subscribing here, before any batch is added, makes every Add to OrderInfo go through
        /// OrderInfo_CollectionChanged.
        /// </summary>
        public OptionProxyInfo()
        {
            OrderInfo.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(OrderInfo_CollectionChanged);
        }

        /// <summary>
        /// Handles only Add and Remove. Other actions such as Reset or Replace leave the aggregated
        /// collections and subscriptions unchanged.
        /// </summary>
        void OrderInfo_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                if (e.NewItems == null)
                    return;

                foreach (OptionStrategyProxyInfo item in e.NewItems)
                {
                    if (item != null)
                    {
                        // ArbitrageNo comes from the first batch only, and .Value throws if that
                        // nullable is empty. ArbitrageStatus, OrderQty and StrategyID below are
                        // overwritten by each added batch, so the last one wins.
                        if (this.ArbitrageNo == 0)
                        {
                            this.ArbitrageNo = item.ArbitrageNo.Value;
                        }
                        this.ArbitrageStatus = item.ArbitrageStatus;
                        this.OrderQty = item.OrderQty;
                        this.StrategyID = item.StrategyID;

                        // These subscriptions route every order update and state change of the
                        // batch's proxy into this aggregate.
                        item.Proxy.OrderItemUpdate += new EventHandler<OrderItemUpdateEventArgs>(Proxy_OrderItemUpdate);
                        item.Proxy.StateChanged += new EventHandler<StateChangedEventArgs>(Proxy_StateChanged);
                    }
                    
                    foreach (OptionStrategyProxyItemBase x in item.AllOrderProxyItems)
                    {
                        this.AllOrderProxyItems.Add(x);
                    }
                    foreach (OptionStrategyProxyItemBase x in item.RunningItems)
                    {
                        this.RunningItems.Add(x);
                    }
                    // Recomputed after each batch, so item tags cover the newly added items.
                    RefreshState();
                }
                // The code treats state '2' on every proxy as the whole group being finished, and
                // the check covers all batches, not only the new ones. Example: two batches in
                // states '2' and '1' give IsAllComplete false, which re-checks the items and
                // enables auto fill.
                if (this.OrderInfo.All(p => p.Proxy.State == '2'))
                {
                    this.AllSelect = false;
                    this.IsAllComplete = true;
                }
                else
                {
                    this.AllSelect = true;
                    this.IsAllComplete = false;
                }

                // Creates the timer with no due time or period, so it does not fire until AutoFill
                // calls Change; each Add replaces the previous instance. AutoFill and StopAutoFill
                // use OrderTimer directly, so at least one batch must be added before either is
                // called.
                OrderTimer = new Timer(TimerProc);
                
            }
            else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                if (e.OldItems == null)
                    return;

                // Items are looked up by reference in the aggregated collections. This matches
                // because Add put the same objects there.
                foreach (OptionStrategyProxyInfo item in e.OldItems)
                {
                    foreach (OptionStrategyProxyItemBase x in item.AllOrderProxyItems)
                    {
                        this.AllOrderProxyItems.Remove(x);
                    }
                    foreach (OptionStrategyProxyItemBase x in item.RunningItems)
                    {
                        this.RunningItems.Remove(x);
                    }
                }
                RefreshState();
            }
        }


        /// <summary>
        /// Raised by each batch proxy for each order item update. It may arrive off the UI thread,
        /// which is why collection changes and notifications here go through the dispatcher.
        /// </summary>
        void Proxy_OrderItemUpdate(object o, OrderItemUpdateEventArgs arg)
        {
            RefreshState();
            // Finds the view item that wraps this exact order item, by reference. The result is
            // null if the order item belongs to no loaded batch.
            OptionStrategyProxyItem item = AllOrderProxyItems.FirstOrDefault(x => x is OptionStrategyProxyItem && (x as OptionStrategyProxyItem).Item == arg.OrderItem) as OptionStrategyProxyItem;
            if (item != null)
            {
                //服务器返回了委托价格，指的是不是市价情况
                if (arg.OrderRecord.StatusCode == "NS")
                {
                    // A non-blank market order flag means the price is shown as text. The exchange
                    // ID first selects a table under "Exch_Mkt", and the flag character is then
                    // looked up in that table. Otherwise the numeric order price is used.
                    if(arg.OrderRecord.MktOrderFlag != ' ')
                        item.LastOrderPrice = GlobalConst.TransGlobalConstById(GlobalConst.TransGlobalConstById("Exch_Mkt", item.Item.Symbol.ExchID.ToString()),arg.OrderRecord.MktOrderFlag.ToString());
                    else
                        item.LastOrderPrice = arg.OrderRecord.OrderPrice;

                }
                // Status code "NF" sets item status '3' and any other code sets '1'. A completed
                // order item is then moved on to '2' below.
                if (arg.OrderRecord.StatusCode == "NF")
                {
                    item.Status = '3';
                }
                else
                {
                    item.Status = '1';
                }
                
            }
            // Completion is decided by the order item itself, not the record's status code, so
            // this branch can overwrite the status just set above.
            if (arg.OrderItem.IsComplete)
            {
                if (item != null)
                {
                    item.IsChecked = false;
                    item.IsCheckedChangeEnable = false;
                    item.Status = '2';
                    // Invoke is synchronous, so the item is gone from RunningItems before this
                    // handler returns.
                    CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                    {

                        RunningItems.Remove(item);

                    }));
                }
            }
            else
            {
                // During auto fill this handler reacts to each update: when the record reaches
                // status "DS" it tries to fill that order item immediately.
                if (IsAutoFill == true)
                {
                    IsAutoFillEnable = false;
                    //判断是否为委托状态， 如果是委托状态则执行成交
                    if (arg.OrderRecord.StatusCode == "DS")
                    {
                        // The lock guards only the test-and-set of IsFilling; the fill itself runs
                        // outside it. If another fill pass is running, this update returns without
                        // filling, and a later timer tick can still pick the item up.
                        bool lockTaken = false;
                        try
                        {
                            System.Threading.Monitor.Enter(canfillorderlock, ref lockTaken);
                            if (IsFilling)
                                return;
                            else
                                IsFilling = true;
                        }
                        finally
                        {
                            if (lockTaken)
                                System.Threading.Monitor.Exit(canfillorderlock);
                        }
                        //填写用户指定的成交方式和成交价
                        try
                        {
                            // Once any fill or withdraw has thrown, IsException stays true; this
                            // class never clears it, so later automatic and manual commits are
                            // skipped.
                            if (!IsException)
                            {
                                // Fills only option legs whose side has auto fill enabled and the
                                // "MP" price strategy, as market orders at 0.0 with flag 'A'. Any
                                // other order item is not filled by this handler.
                                if (arg.OrderItem.Symbol.SymbolType == SymbolType.Option && 
                                    arg.OrderItem.BSType == 'B' && 
                                    config.OBuyAutoFill &&
                                    config.OBuyPriceStrategy == "MP")
                                    arg.OrderItem.FillOrder(OrderPriceType.MarketOrder, 0.0d, 'A');
                                else if (arg.OrderItem.Symbol.SymbolType == SymbolType.Option &&
                                    arg.OrderItem.BSType == 'S' && 
                                    config.OSellAutoFill &&
                                    config.OSellPriceStrategy == "MP")
                                    arg.OrderItem.FillOrder(OrderPriceType.MarketOrder, 0.0d, 'A');

                                // LastFillTime is stamped even when neither condition above placed
                                // an order. This restarts that item's withdraw interval in
                                // IsNeedWithdrawAndOrder.
                                var y = AllOrderProxyItems.FirstOrDefault(x => x is OptionStrategyProxyItem && (x as OptionStrategyProxyItem).Item == arg.OrderItem) as OptionStrategyProxyItem;
                                if (y != null)
                                    y.LastFillTime = QuadeRia.Common.Helpers.DateTimeHelper.Now;
                            }
                        }
                        catch (Exception e)
                        {
                            // The flag is set before the modal error box is shown, so further
                            // automatic fills are skipped.
                            IsException = true;
                            MessageBox.Show(e.Message, "警告", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        finally
                        {
                            // Runs on success, on failure and on the !IsException skip alike,
                            // releasing the fill slot taken above.
                            IsFilling = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works in two passes. The first tags every item "F" when its order item can be filled,
        /// else "W" when it can be withdrawn, else "N", so fill takes priority. The second pass is
        /// skipped during auto fill or completion so those modes keep their button states;
        /// otherwise it enables Fill if any item is fillable and Withdraw if any is withdrawable.
        /// Example: tags F, N, W enable both buttons; tags N, N disable both.
        /// </summary>
        void RefreshState()
        {
            foreach (OptionStrategyProxyItem item in AllOrderProxyItems)
            {
                if (item.Item != null && item.Item.CanFillOrder()){
                    item.ItemStatus = "F";
                } else if (item.Item != null && item.Item.CanWithdrawOrder(true)){
                    item.ItemStatus = "W";
                } else {
                    item.ItemStatus = "N";
                }
                
            }

            if (IsAutoFill == true || IsAllComplete == true)
                return;
            bool canFill = false;
            bool canWithdraw = false;
            foreach (OptionStrategyProxyItem item in AllOrderProxyItems)
            {
                if (item.Item != null && item.Item.CanFillOrder()){
                    canFill = true;
                } else if (item.Item != null && item.Item.CanWithdrawOrder(true)){
                    canWithdraw = true;
                }
                
            }
            IsFillEnable = canFill;
            IsWithdrawEnable = canWithdraw;
        }

        /// <summary>
        /// Every proxy state change re-tags the items. Once all proxies are in state '2', the group
        /// is marked complete and the arbitrage status is refreshed from the StrategyInfo with the
        /// same ArbitrageNo, if one exists.
        /// </summary>
        void Proxy_StateChanged(object arg1, StateChangedEventArgs arg2)
        {
            RefreshState();
            if (this.OrderInfo.All(p => p.Proxy.State == '2'))
            {
                this.AllSelect = false;
                this.IsAllComplete = true;

                ReadOnlyCollection<StrategyInfo> strgInfos = StrategyInfo.StrategyInfos;
                if (strgInfos != null && strgInfos.Count > 0)
                {
                    StrategyInfo item = strgInfos.FirstOrDefault(p => p.ArbitrageNo == ArbitrageNo);
                    if (item != null)
                    {
                        ArbitrageStatus = item.ArbitrageStatus;
                    }
                }
            }
        }

        /// <summary>
        /// 获取报单价格
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="bstype"></param>
        /// <param name="qty"></param>
        /// <returns></returns>
        private double GetPrice(SymbolBase sb, char bstype, long qty)
        {
            // Returns 0.0 for non-option symbols and for sides other than 'B' and 'S'. Otherwise
            // it asks OrderPrice for the price under that side's configured strategy and quantity,
            // and takes Item1 of the returned tuple. Callers pass DiffQty as qty.
            double price = 0.0;
            if (sb.SymbolType == SymbolType.Option)
            {
                if (bstype == 'B')
                {
                    price = (double)OrderPrice.GetStrategyPrice(sb, config.OBuyPriceStrategy, bstype, qty).Item1;
                }
                else if (bstype == 'S')
                {
                    price = (double)OrderPrice.GetStrategyPrice(sb, config.OSellPriceStrategy, bstype, qty).Item1;
                }
                
            }
            return price;
        }

        /// <summary>
        /// Shared by TimerProc, FillOrder and the auto-fill branch of Proxy_OrderItemUpdate, so the
        /// IsFilling check and set happen atomically.
        /// </summary>
        Object canfillorderlock = new Object();
        
        /// <summary>
        /// 自动补单超时时间
        /// </summary>
        DateTime Now;
        /// <summary>
        /// Timeout in seconds; together with Now, the start time recorded by AutoFill, it bounds
        /// how long TimerProc keeps running. Example: AutoFill(30) stops the timer on the first
        /// tick more than 30000 ms after the start.
        /// </summary>
        private int WithdrawTimeout = 0;

        private Timer OrderTimer;

        /// <summary>
        /// True while a fill pass is in progress. Any pass that finds it set skips its own fill.
        /// </summary>
        private bool IsFilling = false;

        /// <summary>
        /// Latches on the first exception from a fill or withdraw. Every commit and automatic
        /// withdrawal checks it first.
        /// </summary>
        private bool IsException = false;

        /// <summary>
        /// 自动补单
        /// </summary>
        private void TimerProc(object state)
        {
            // Runs on a thread-pool thread each second after AutoFill. It first shuts auto fill
            // down once the time elapsed since AutoFill exceeds WithdrawTimeout seconds. Otherwise
            // it fills checked items, then withdraws checked items whose interval has passed.
            DateTime tempTime  = QuadeRia.Common.Helpers.DateTimeHelper.Now;
            if ((tempTime - Now).TotalMilliseconds > WithdrawTimeout * 1000)
            {
                // Setting IsAutoFill false re-enables the auto-fill button and the check boxes.
                // The timer is then parked rather than disposed, so AutoFill can restart it.
                IsAutoFill = false;
                OrderTimer.Change(Timeout.Infinite, Timeout.Infinite);
                return;
            }
            bool fillorder = true;
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(canfillorderlock, ref lockTaken);
                // A busy flag skips only the fill phase; the withdraw phase below still runs on
                // this tick.
                if (IsFilling)
                    fillorder = false;
                else
                    IsFilling = true;
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(canfillorderlock);
            }
            //首先补单
            if (fillorder)
            {
                // Uses a batch sequence: BeginFillOrder on every proxy, AppendFillOrderItem on the
                // proxy whose BatchSerialNo matches each item, then CommitFillOrder on every
                // proxy.
                foreach (var temp in OrderInfo)
                {
                    temp.Proxy.BeginFillOrder();
                }
                
                foreach (OptionStrategyProxyItem item in AllOrderProxyItems)
                {
                    // An item is refilled only if it is checked, can be filled, and its side's
                    // withdraw interval has passed since its last fill. So each item is refilled
                    // at most once per interval.
                    if (item.IsChecked && item.Item.CanFillOrder() && IsNeedWithdrawAndOrder(item))
                    {
                        // Option legs whose side uses the "MP" strategy go as market orders at 0.0
                        // with flag 'A'. All other legs go as limit orders priced by GetPrice for
                        // the remaining DiffQty.
                        if (item.Item.Symbol.SymbolType == SymbolType.Option &&
                            ((item.Item.BSType == 'B' &&
                             config.OBuyPriceStrategy == "MP") ||
                            (item.Item.BSType == 'S' &&
                             config.OSellPriceStrategy == "MP")))
                        {
                            var x = OrderInfo.FirstOrDefault(p => p.BatchSerialNo == item.BatchSerialNo);
                            // Skips items whose batch is not in OrderInfo and leaves their
                            // LastFillTime unchanged.
                            if (x == null)
                                continue;
                            x.Proxy.AppendFillOrderItem(item.Item, OrderPriceType.MarketOrder, 0.0d, 'A');
                        }
                        else
                        {
                            var y = OrderInfo.FirstOrDefault(p => p.BatchSerialNo == item.BatchSerialNo);
                            if (y != null)
                            {
                                y.Proxy.AppendFillOrderItem(item.Item, OrderPriceType.LimitOrder, GetPrice(item.Item.Symbol, item.Item.BSType, item.Item.DiffQty));
                            }
                        }

                        // Restarts the item's interval, so IsNeedWithdrawAndOrder returns false
                        // for it until OBuyWithdrawInterval or OSellWithdrawInterval seconds have
                        // passed.
                        item.LastFillTime = QuadeRia.Common.Helpers.DateTimeHelper.Now;
                    }
                }
                

                try
                {
                    //批量执行补单
                    if (!IsException)
                    {
                        foreach (var temp in OrderInfo)
                        {
                            temp.Proxy.CommitFillOrder(10000);
                        }
                    }
                }
                catch (Exception e)
                {
                    IsException = true;
                    // Rethrows the exception on the dispatcher through BeginInvoke, so it surfaces
                    // on the UI thread instead of the timer thread.
                    CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        throw e;
                    }));
                }
                finally
                {
                    // Releases the fill slot after the commit attempt, whether or not it threw.
                    IsFilling = false;
                }

            }

            //然后撤单
            {
                // Groups withdrawals by BatchSerialNo so each batch proxy gets one WithdrawOrder
                // call. Example: checked stale items in batches 7, 7 and 9 yield {7: [a, b], 9:
                // [c]}, giving two calls.
                Dictionary<Int64, List<BatchOrderProxyItemInfo>> withdrawItem = new Dictionary<long, List<BatchOrderProxyItemInfo>>();
                foreach (OptionStrategyProxyItem item in AllOrderProxyItems)
                {
                    // Uses the same interval test as the fill phase, so an item stamped by a fill
                    // on this tick is not withdrawn on the same tick.
                    if (item.IsChecked && IsNeedWithdrawAndOrder(item))
                    {
                        // Buy legs on a SurgedLimit symbol and sell legs on a DeclineLimit symbol
                        // are never withdrawn automatically; AutoFill applies the same rule to its
                        // first withdrawal.
                        if ((item.Item.Symbol.Status == SymbolStatus.SurgedLimit && item.Item.BSType == 'B') ||
                            (item.Item.Symbol.Status == SymbolStatus.DeclineLimit && item.Item.BSType == 'S'))
                        {
                            continue;
                        }
                        if (item.IsChecked)
                        {
                            if (withdrawItem.ContainsKey(item.BatchSerialNo))
                            {
                                withdrawItem[item.BatchSerialNo].Add(item.Item);
                            }
                            else
                            {
                                withdrawItem.Add(item.BatchSerialNo, new List<BatchOrderProxyItemInfo>() { item.Item });
                            }
                        }
                    }
                }

                
                
                try
                {
                    if (!IsException)
                    {
                        if (withdrawItem.Count > 0)
                        {
                            foreach (var key in withdrawItem.Keys)
                            {
                                var y = OrderInfo.FirstOrDefault(p => p.BatchSerialNo == key);
                                if (y != null)
                                {
                                    // Passes false as the second argument, as AutoFill does, where
                                    // the manual WithdrawOrder passes true.
                                    y.Proxy.WithdrawOrder(withdrawItem[key], false);
                                }
                            }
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
        }

        /// <summary>
        /// Returns true when more than the side's withdraw interval has passed since LastFillTime:
        /// OBuyWithdrawInterval seconds for 'B', OSellWithdrawInterval for 'S'. Example: an
        /// interval of 5 and a last fill 6 s ago gives 6000 &gt; 5000, so true; exactly 5 s gives
        /// false. Options and other symbols use the same interval, and any other side returns
        /// false.
        /// </summary>
        private bool IsNeedWithdrawAndOrder(OptionStrategyProxyItem item)
        {
            bool isWithDraw = false;
            if (item.Item.BSType == 'B')
            {
                if (item.Item.Symbol.SymbolType == SymbolType.Option)
                {
                    if ((QuadeRia.Common.Helpers.DateTimeHelper.Now - item.LastFillTime).TotalMilliseconds >
                            config.OBuyWithdrawInterval * 1000)
                    {
                        isWithDraw = true;
                        return isWithDraw;
                    }
                }
                if ((QuadeRia.Common.Helpers.DateTimeHelper.Now - item.LastFillTime).TotalMilliseconds >
                        config.OBuyWithdrawInterval * 1000)
                {
                    isWithDraw = true;
                }
            }
            else if (item.Item.BSType == 'S')
            {
                if (item.Item.Symbol.SymbolType == SymbolType.Option)
                {
                    if ((QuadeRia.Common.Helpers.DateTimeHelper.Now - item.LastFillTime).TotalMilliseconds >
                            config.OSellWithdrawInterval * 1000)
                    {
                        isWithDraw = true;
                        return isWithDraw;
                    }
                }
                if ((QuadeRia.Common.Helpers.DateTimeHelper.Now - item.LastFillTime).TotalMilliseconds >
                     config.OSellWithdrawInterval * 1000)
                {
                    isWithDraw = true;
                }
            }
            return isWithDraw;
        }

        //手动撤单
        public OrderResponse WithdrawOrder()
        {
            // Withdraws every checked item, grouped by BatchSerialNo, with no interval or
            // limit-status filter. The method returns null in every case.
            Dictionary<Int64, List<BatchOrderProxyItemInfo>> withdrawItem = new Dictionary<long, List<BatchOrderProxyItemInfo>>();
            foreach (OptionStrategyProxyItem item in AllOrderProxyItems)
            {
                if (item.IsChecked)
                {
                    if (withdrawItem.ContainsKey(item.BatchSerialNo))
                    {
                        withdrawItem[item.BatchSerialNo].Add(item.Item);
                    }
                    else
                    {
                        withdrawItem.Add(item.BatchSerialNo, new List<BatchOrderProxyItemInfo>() { item.Item });
                    }
                }
            }
            if (withdrawItem.Count > 0)
            {
                foreach (var key in withdrawItem.Keys)
                {
                    var y = OrderInfo.FirstOrDefault(p => p.BatchSerialNo == key);
                    if (y != null)
                    {
                        // Passes true where the automatic paths pass false.
                        y.Proxy.WithdrawOrder(withdrawItem[key], true);
                    }
                }
            }
            return null;
        }

        //补单
        public OrderANS FillOrder()
        {
            // Throws when no checked item can be filled. The message asks the user to pick a code
            // whose difference is above zero and whose pending quantity is zero.
            if (!AllOrderProxyItems.Any(x => x is OptionStrategyProxyItem && (x as OptionStrategyProxyItem).IsChecked && (x as OptionStrategyProxyItem).Item != null && (x as OptionStrategyProxyItem).Item.CanFillOrder()))
            {
                throw new Exception("请选择满足补单条件（差额大于零，并且挂单数量等于零）的证券代码");
            }

            OrderANS orderans = null;
            bool lockTaken = false;
            try
            {
                // If a timer tick or an auto-fill update is already filling, returns null without
                // placing anything.
                System.Threading.Monitor.Enter(canfillorderlock, ref lockTaken);
                if (IsFilling)
                    return orderans;
                else
                    IsFilling = true;
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(canfillorderlock);
            }
            
            try
            {
            //批量更新委托价格
            foreach (var temp in OrderInfo)
            {
                // Follows the same begin, append and commit sequence as TimerProc but without the
                // interval check, so every checked fillable item is sent now.
                temp.Proxy.BeginFillOrder();
            }
            
            foreach (OptionStrategyProxyItem item in AllOrderProxyItems)
            {
                if (item.IsChecked && item.Item != null && item.Item.CanFillOrder())
                {
                    if (item.Item.Symbol.SymbolType == SymbolType.Option &&
                            ((item.Item.BSType == 'B' &&
                             config.OBuyPriceStrategy == "MP") ||
                            (item.Item.BSType == 'S' &&
                             config.OSellPriceStrategy == "MP")))
                    {
                        var x = OrderInfo.FirstOrDefault(p => p.BatchSerialNo == item.BatchSerialNo);
                        if (x == null)
                            continue;
                        x.Proxy.AppendFillOrderItem(item.Item, OrderPriceType.MarketOrder, 0.0d, 'A');
                    }
                    else
                    {
                        var y = OrderInfo.FirstOrDefault(p => p.BatchSerialNo == item.BatchSerialNo);
                        if (y != null)
                        {
                            y.Proxy.AppendFillOrderItem(item.Item, OrderPriceType.LimitOrder, GetPrice(item.Item.Symbol, item.Item.BSType, item.Item.DiffQty));
                        }
                    }
                    
                    // Stamps the fill time, so if auto fill starts later its interval test counts
                    // from this manual fill.
                    item.LastFillTime = QuadeRia.Common.Helpers.DateTimeHelper.Now;
                }
            }
            
            try
            {
                //批量执行补单
                if (!IsException)
                {
                    // Skipped once IsException has latched from any earlier failure.
                    foreach (var temp in OrderInfo)
                    {
                        temp.Proxy.CommitFillOrder(10000);
                    }
                }
            }
            catch (Exception e)
            {
                IsException = true;
                // Errors are shown in a modal message box, and the method then continues normally.
                MessageBox.Show(e.Message, "警告", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            if (orderans != null && orderans.IsOrderAllSuccess == false)
            {
                foreach (OrderANSDetailItem item in orderans.OrderANSItems)
                {
                    if (item.ErrCode != Protocol.ErrorMessages.SUCCESS)
                    {

                        var x = AllOrderProxyItems.FirstOrDefault(p => {
                            OptionStrategyProxyItem y = p  as OptionStrategyProxyItem;
                            if (y == null || y.Item == null)
                            {
                                return false;
                            }
                            return y.Item.Symbol.ExchID == item.ExchID && y.Item.Symbol.TradeCode == item.StkID;
                        }) as OptionStrategyProxyItem;
                        if (x != null)
                        {
                            x.Status = '3';
                        }
                        
                    }
                    
                }
            }
            }
            finally
            {
                // The outer finally releases the fill slot even if building the batches throws.
                IsFilling = false;
            }
            return orderans;
        }
        //自动补单
        public void AutoFill(int timeout)
        {
            // Records the start time and the timeout in seconds that TimerProc compares against on
            // each tick.
            Now = QuadeRia.Common.Helpers.DateTimeHelper.Now;
            WithdrawTimeout = timeout;
            // Locks the buttons and check boxes first, so the selection withdrawn below is the one
            // the timer keeps working on.
            IsAutoFill = true;

            //执行第一次撤单
            Dictionary<Int64, List<BatchOrderProxyItemInfo>> withdrawItem = new Dictionary<long, List<BatchOrderProxyItemInfo>>();
            foreach (OptionStrategyProxyItem item in AllOrderProxyItems)
            {
                // Unlike TimerProc, this first withdrawal ignores withdraw intervals and takes
                // every checked item not excluded by the limit rule.
                if (item.IsChecked)
                {
                    if ((item.Item.Symbol.Status == SymbolStatus.SurgedLimit && item.Item.BSType == 'B') || 
                        (item.Item.Symbol.Status == SymbolStatus.DeclineLimit && item.Item.BSType == 'S'))
                    {
                        continue;
                    }
                    if (withdrawItem.ContainsKey(item.BatchSerialNo))
                    {
                        withdrawItem[item.BatchSerialNo].Add(item.Item);
                    }
                    else
                    {
                        withdrawItem.Add(item.BatchSerialNo, new List<BatchOrderProxyItemInfo>() { item.Item });
                    }
                }
            }
            
            // After this block the timer starts with a one-second first tick and period.
            // OrderTimer must already exist from an earlier Add to OrderInfo.
            if (withdrawItem.Count > 0)
            {
                foreach (var key in withdrawItem.Keys)
                {
                    var y = OrderInfo.FirstOrDefault(p => p.BatchSerialNo == key);
                    if (y != null)
                    {
                        y.Proxy.WithdrawOrder(withdrawItem[key], false);
                    }
                }
            }

            //开启自动补单
            OrderTimer.Change(1000, 1000);

        }

        /// <summary>
        /// Does the same teardown TimerProc does on timeout: the setter unlocks the check boxes and
        /// recomputes the buttons, then the timer is parked.
        /// </summary>
        public void StopAutoFill()
        {
            IsAutoFill = false;
            OrderTimer.Change(Timeout.Infinite, Timeout.Infinite);
        }
        public void Dispose()
        {
            foreach (OptionStrategyProxyInfo info in OrderInfo)
            {
                info.Dispose();
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged synchronously on the UI dispatcher, so setters called from the
        /// timer or proxy event threads block until the handlers return. The handler is checked
        /// again inside the delegate because subscribers can leave between the outer check and the
        /// dispatched call.
        /// </summary>
        private void OnPropertyChanged(string Name)
        {
            if (this.PropertyChanged != null)
            {
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    if (this.PropertyChanged != null)
                        this.PropertyChanged(this, new PropertyChangedEventArgs(Name));
                }));
            }
        }
        #endregion
    }
}
