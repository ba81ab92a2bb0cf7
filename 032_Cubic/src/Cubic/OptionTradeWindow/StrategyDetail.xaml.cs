/*
 * Lists arbitrage strategies (StrategyInfo) and the order proxies (OptionProxyInfo) kept by the
 * shared StrategyManager, and lets the user expand rows, close selected strategies and drive the
 * selected proxy. On first activation it reads the withdraw timeout from global config, fills
 * StrategyItems from the static StrategyInfo.StrategyInfos through the QueryFunc filter, and
 * attaches to the manager's proxy collection, loading it if it is empty. The static events
 * StrategyInfo.StrategyChanged and StrategyManager.ProxyStrategyChanged are subscribed in the
 * constructor and removed in OnDispose. Between those two points they keep the list and the
 * selected proxy in step with changes made elsewhere. CloseCommand builds one closing order per
 * selected strategy from its first one or two option records, subtracting quantity still unfilled
 * in a running proxy item. It confirms those orders in a dialog and then hands them to the
 * manager's GroupOrder.
 */
namespace Cubic.OptionTradeWindow
{
    using Cubic.Config.Parameter;
    using QuadeRia.Common.Commands;
    using QuadeRia.Common.Helpers;
    using Cubic.Account;
    using Cubic.Config;
    using Cubic.Quotation;
    using Cubic.Trade;
    using Cubic.Wizard;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    public partial class StrategyDetail : WindowBase
    {
        /// <summary>
        /// Every property here registers the same DefaultPropertyChangedCallback and binds two-way
        /// by default, so XAML bindings write back without an explicit Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty IsExpandProperty = DependencyProperty.Register("IsExpand", typeof(bool), typeof(StrategyDetail), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public static readonly DependencyProperty StrategyItemsProperty = 
            DependencyProperty.Register("StrategyItems", typeof(ObservableCollection<StrategyInfo>), typeof(StrategyDetail), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public static readonly DependencyProperty SelectedStrategyProperty = 
            DependencyProperty.Register("SelectedStrategy", typeof(StrategyInfo), typeof(StrategyDetail), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        /// <summary>
        /// Starts false. The constructor hooks IsAllSelectChanged to a handler that copies this
        /// value onto the IsSelected flag of every listed strategy.
        /// </summary>
        public static readonly DependencyProperty IsAllSelectProperty = DependencyProperty.Register("IsAllSelect", typeof(bool), typeof(StrategyDetail), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public static readonly DependencyProperty IsAvailableProperty = DependencyProperty.Register("IsAvailable", typeof(bool), typeof(StrategyDetail), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        /// <summary>
        /// Starts Visible. StrategyDetail_CollectionChanged is the only place that sets it to
        /// Collapsed, when the proxy collection becomes empty.
        /// </summary>
        public static readonly DependencyProperty OrderInfoVisibleProperty = 
            DependencyProperty.Register("OrderInfoVisible", typeof(Visibility), typeof(StrategyDetail), new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public static readonly DependencyProperty StrategyOrderProxysProperty = 
            DependencyProperty.Register("StrategyOrderProxys", typeof(ObservableCollection<OptionProxyInfo>), typeof(StrategyDetail), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public static readonly DependencyProperty SelectedOrderProxyProperty = 
            DependencyProperty.Register("SelectedOrderProxy", typeof(OptionProxyInfo), typeof(StrategyDetail), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public static readonly DependencyProperty IsProxyItemTabSelectedProperty = DependencyProperty.Register("IsProxyItemTabSelected", typeof(bool), typeof(StrategyDetail), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public static readonly DependencyProperty SelectedStrategyItemProperty = DependencyProperty.Register("SelectedStrategyItem", typeof(StrategyInfo), typeof(StrategyDetail), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        /// <summary>
        /// Starts true. CompleteSetting copies it onto the selected proxy's IsOnlyShowRunning.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(StrategyDetail), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        /// <summary>
        /// Starts true. While true, QueryFunc hides strategies whose ArbitrageStatus is 4 or
        /// higher, and item_PropertyChanged drops a listed strategy once its status becomes 4.
        /// </summary>
        public static readonly DependencyProperty IsFinishedProperty = DependencyProperty.Register("IsFinished", typeof(bool), typeof(StrategyDetail), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        /// <summary>
        /// Filled from WithdrawSetting in OnFirstActived and passed to the selected proxy by the
        /// AutoFill command.
        /// </summary>
        public static readonly DependencyProperty WithdrawTimeoutProperty = DependencyProperty.Register("WithdrawTimeout", typeof(int), typeof(StrategyDetail), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        /// <summary>
        /// Singleton taken in the constructor. Its ProxyInfoItems collection outlives this window:
        /// GetProxy reuses it, and OnDispose clears it after disposing its proxies.
        /// </summary>
        private StrategyManager Manager;

        public bool IsExpand
        {
            get { return (bool) base.GetValue(IsExpandProperty); }
            set { base.SetValue(IsExpandProperty, value); }
        }

        public ObservableCollection<StrategyInfo> StrategyItems
        {
            get { return (ObservableCollection<StrategyInfo>) base.GetValue(StrategyItemsProperty); }
            set { base.SetValue(StrategyItemsProperty, value); }
        }

        public StrategyInfo SelectedStrategy
        {
            get { return (StrategyInfo) base.GetValue(SelectedStrategyProperty); }
            set { base.SetValue(SelectedStrategyProperty, value); }
        }

        public bool IsAllSelect
        {
            get { return (bool) base.GetValue(IsAllSelectProperty); }
            set { base.SetValue(IsAllSelectProperty, value); }
        }

        public event PropertyChangedHandler IsAllSelectChanged;

        public bool IsAvailable
        {
            get { return (bool) base.GetValue(IsAvailableProperty); }
            set { base.SetValue(IsAvailableProperty, value); }
        }

        public Visibility OrderInfoVisible
        {
            get { return (Visibility) base.GetValue(OrderInfoVisibleProperty); }
            set { base.SetValue(OrderInfoVisibleProperty, value); }
        }

        public ObservableCollection<OptionProxyInfo> StrategyOrderProxys
        {
            get { return (ObservableCollection<OptionProxyInfo>) base.GetValue(StrategyOrderProxysProperty); }
            set { base.SetValue(StrategyOrderProxysProperty, value); }
        }

        public OptionProxyInfo SelectedOrderProxy
        {
            get { return (OptionProxyInfo) base.GetValue(SelectedOrderProxyProperty); }
            set { base.SetValue(SelectedOrderProxyProperty, value); }
        }

        public event PropertyChangedHandler SelectedOrderProxyChanged;

        public bool IsProxyItemTabSelected
        {
            get { return (bool) base.GetValue(IsProxyItemTabSelectedProperty); }
            set { base.SetValue(IsProxyItemTabSelectedProperty, value); }
        }

        public event PropertyChangedHandler IsProxyItemTabSelectedChanged;

        public StrategyInfo SelectedStrategyItem
        {
            get { return (StrategyInfo) base.GetValue(SelectedStrategyProperty); }
            set { base.SetValue(SelectedStrategyProperty, value); }
        }

        public bool IsChecked
        {
            get { return (bool) base.GetValue(IsCheckedProperty); }
            set { base.SetValue(IsCheckedProperty, value); }
        }

        public bool IsFinished
        {
            get { return (bool) base.GetValue(IsFinishedProperty); }
            set { base.SetValue(IsFinishedProperty, value); }
        }

        public int WithdrawTimeout
        {
            get { return (int) base.GetValue(WithdrawTimeoutProperty); }
            set { base.SetValue(WithdrawTimeoutProperty, value); }
        }

        /// <summary>
        /// The XAML is loaded first so that named elements such as datagrid exist before any
        /// command touches them. StrategyItems starts as an empty collection, so a StrategyChanged
        /// event arriving before first activation has somewhere to go. OnFirstActived clears the
        /// list again before filling it.
        /// </summary>
        public StrategyDetail()
        {
            Application.LoadComponent(this, QuadeRia.Common.Helpers.XamlHelper.GetRelativeUri("StrategyDetail.xaml", UriKind.Relative));
            this.StrategyItems = new ObservableCollection<StrategyInfo>();
            // Both events are static, so they hold a reference to this window until OnDispose
            // unsubscribes.
            StrategyManager.ProxyStrategyChanged += new EventHandler<StrategyChangedEventArgs>(this.StrategyManager_ProxyStrategyChanged);
            StrategyInfo.StrategyChanged += new EventHandler<StrategyInfoChangedEventArgs>(this.StrategyInfo_StrategyChanged);
            this.IsAllSelectChanged += new PropertyChangedHandler(this.StrategyDetail_IsAllSelectChanged);
            this.Manager = StrategyManager.GetInstance();
        }

        /// <summary>
        /// Pushes the header checkbox state onto each listed item. With an empty list it does
        /// nothing.
        /// </summary>
        private void StrategyDetail_IsAllSelectChanged()
        {
            foreach (StrategyInfo info in this.StrategyItems)
            {
                info.IsSelected = this.IsAllSelect;
            }
        }

        /// <summary>
        /// Runs once, the first time the window is activated. It loads settings, rebuilds the
        /// strategy list, then attaches the proxy collection through GetProxy.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // The setting arrives through an out parameter, and its WithdrawTimeout is copied into
            // the dependency property for later AutoFill calls.
            Cubic.Config.ConfigTool.GetNodeInGloabalParaConfig<WithdrawSetting>(out WithdrawSetting withdrawSetting);
            this.WithdrawTimeout = withdrawSetting.WithdrawTimeout;
            ReadOnlyCollection<StrategyInfo> strategyInfos = StrategyInfo.StrategyInfos;
            // Clearing first keeps strategies that StrategyInfo_StrategyChanged added before
            // activation from appearing twice.
            this.StrategyItems.Clear();
            if (strategyInfos.Count > 0)
            {
                foreach (StrategyInfo info in strategyInfos)
                {
                    if (this.QueryFunc(info))
                    {
                        this.StrategyItems.Add(info);
                        // Each accepted item is watched so that a status change can remove it from
                        // the list.
                        info.PropertyChanged += new PropertyChangedEventHandler(this.item_PropertyChanged);
                    }
                }
            }
            this.GetProxy();
        }

        /// <summary>
        /// Listens to every property of every subscribed strategy. Only a change of ArbitrageStatus
        /// to exactly 4, while IsFinished is true, removes the sender. The handler itself stays
        /// attached to the removed item.
        /// </summary>
        private void item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if ((e.PropertyName == "ArbitrageStatus") && (((StrategyInfo) sender).ArbitrageStatus == 4) && this.IsFinished)
            {
                this.StrategyItems.Remove((StrategyInfo) sender);
            }
            // Checked after any item change, not only after a removal. Once the list is empty the
            // select-all flag is reset, so the header box does not stay checked over nothing.
            if (this.StrategyItems.Count == 0)
            {
                this.IsAllSelect = false;
            }
        }

        /// <summary>
        /// Disposes every strategy in the static StrategyInfos, not only the ones listed here, and
        /// every proxy in the shared collection.
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();
            ReadOnlyCollection<StrategyInfo> strategyInfos = StrategyInfo.StrategyInfos;
            foreach (StrategyInfo info in strategyInfos)
            {
                info.Dispose();
            }
            if (this.StrategyOrderProxys != null)
            {
                foreach (OptionProxyInfo proxy in this.StrategyOrderProxys)
                {
                    proxy.Dispose();
                }
                // Removing with a freshly built delegate works because delegates compare equal
                // when both target and method match.
                this.StrategyOrderProxys.CollectionChanged -= new NotifyCollectionChangedEventHandler(this.StrategyDetail_CollectionChanged);
                // The disposed proxies are let go, so the next window and the next order reload them.
                this.Manager.ProxyInfoItems = null;
            }
            // Unhooking the static events is what lets this window be collected and stop reacting
            // to strategy changes.
            StrategyManager.ProxyStrategyChanged -= new EventHandler<StrategyChangedEventArgs>(this.StrategyManager_ProxyStrategyChanged);
            StrategyInfo.StrategyChanged -= new EventHandler<StrategyInfoChangedEventArgs>(this.StrategyInfo_StrategyChanged);
        }

        /// <summary>
        /// Reuses the manager's collection when it already holds proxies. Otherwise it loads one
        /// from DataManager.GetProxyData, or creates an empty collection if that returns null, and
        /// stores the result back on the manager. A non-null but empty collection is therefore
        /// reloaded on each call.
        /// </summary>
        private void GetProxy()
        {
            ObservableCollection<OptionProxyInfo> proxyInfoItems = null;
            if ((this.Manager.ProxyInfoItems == null) || (this.Manager.ProxyInfoItems.Count == 0))
            {
                this.Manager.ProxyInfoItems = proxyInfoItems = DataManager.GetProxyData();
                if (proxyInfoItems == null)
                {
                    this.Manager.ProxyInfoItems = proxyInfoItems = new ObservableCollection<OptionProxyInfo>();
                }
            }
            else
            {
                proxyInfoItems = this.Manager.ProxyInfoItems;
            }
            this.StrategyOrderProxys = proxyInfoItems;
            // An empty collection does not collapse the order area here. It keeps its current
            // value until the collection changes.
            if (this.StrategyOrderProxys.Count > 0)
            {
                this.OrderInfoVisible = Visibility.Visible;
            }
            // From now on, every add or remove on the shared collection re-evaluates
            // OrderInfoVisible.
            this.StrategyOrderProxys.CollectionChanged += new NotifyCollectionChangedEventHandler(this.StrategyDetail_CollectionChanged);
        }

        /// <summary>
        /// Shows the order area when at least one proxy exists and collapses it when none remain.
        /// </summary>
        private void StrategyDetail_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.StrategyOrderProxys.Count > 0)
            {
                this.OrderInfoVisible = Visibility.Visible;
            }
            else
            {
                this.OrderInfoVisible = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// ChangedType 'A' adds the strategy and subscribes to it directly. Any other type only
        /// copies the new ArbitrageStatus onto the listed strategy with the same ArbitrageNo.
        /// Strategies not in the list are ignored.
        /// </summary>
        private void StrategyInfo_StrategyChanged(object sender, StrategyInfoChangedEventArgs e)
        {
            if (e.ChangedType == 'A')
            {
                this.StrategyItems.Add(e.Strategy);
                e.Strategy.PropertyChanged += new PropertyChangedEventHandler(this.item_PropertyChanged);
            }
            else
            {
                StrategyInfo info = this.StrategyItems.FirstOrDefault<StrategyInfo>(p => p.ArbitrageNo == e.Strategy.ArbitrageNo);
                if (info != null)
                {
                    info.ArbitrageStatus = e.Strategy.ArbitrageStatus;
                }
            }
        }

        /// <summary>
        /// Raised when the manager moves to another proxy. It brings the proxy tab forward and
        /// selects that proxy.
        /// </summary>
        private void StrategyManager_ProxyStrategyChanged(object sender, StrategyChangedEventArgs e)
        {
            this.IsProxyItemTabSelected = true;
            this.SelectedOrderProxy = e.ProxyInfo;
        }

        /// <summary>
        /// Each read of the property builds a new ControlCommand. Executing it flips IsExpand and
        /// applies the new state to every Expander in the grid and to the details pane of that
        /// expander's row.
        /// </summary>
        public IControlCommand ExpandCommand
        {
            get
            {
                return new ControlCommand(delegate (ControlCommand cc) {
                    this.IsExpand = !this.IsExpand;
                    IEnumerable<Expander> source = this.datagrid.EnumWPFChildObject<Expander>(false, true);
                    if (source != null)
                    {
                        foreach (Expander expander in source)
                        {
                            DataGridRow row = this.FindVisualParent<DataGridRow>(expander);
                            row.DetailsVisibility = this.IsExpand ? Visibility.Visible : Visibility.Collapsed;
                            expander.IsExpanded = this.IsExpand;
                        }
                    }
                }, null, false);
            }
        }

        /// <summary>
        /// Keeps the row details in step when a single expander is opened by hand.
        /// </summary>
        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            DataGridRow row = this.FindVisualParent<DataGridRow>(sender as Expander);
            row.DetailsVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Mirror of Expander_Expanded for closing.
        /// </summary>
        private void Expander_Collapsed(object sender, RoutedEventArgs e)
        {
            DataGridRow row = this.FindVisualParent<DataGridRow>(sender as Expander);
            row.DetailsVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Climbs the visual tree one VisualTreeHelper.GetParent step at a time and returns the
        /// nearest ancestor of type T. It starts from the parent, so the child itself is never
        /// returned. Reaching the root gives default(T), which is null for these reference types.
        /// </summary>
        public T FindVisualParent<T>(DependencyObject child) where T: DependencyObject
        {
            DependencyObject parent = VisualTreeHelper.GetParent(child);
            if (parent == null)
            {
                return default(T);
            }
            T local = parent as T;
            if (local != null)
            {
                return local;
            }
            return this.FindVisualParent<T>(parent);
        }

        /// <summary>
        /// With IsFinished false, every strategy passes. With it true, only ArbitrageStatus below 4
        /// passes: status 3 is kept, while 4 and 5 are rejected.
        /// </summary>
        public bool QueryFunc(StrategyInfo info)
        {
            bool passes = true;
            if (this.IsFinished)
            {
                passes = info.ArbitrageStatus < 4;
            }
            return passes;
        }

        /// <summary>
        /// Climbs from the clicked element to its DataGridRow. Clicks that reach no row, such as on
        /// a header, leave originalSource null and do nothing.
        /// </summary>
        public ICommand DataGridDoubleClickCommand
        {
            get
            {
                return new DelegateCommand<DataGrid, MouseButtonEventArgs>(delegate (DataGrid s, MouseButtonEventArgs e) {
                    DependencyObject originalSource = (DependencyObject) e.OriginalSource;
                    while ((originalSource != null) && !(originalSource is DataGridRow))
                    {
                        originalSource = ViewHelper.GetParentObject(originalSource);
                    }
                    if (originalSource != null)
                    {
                        // The selection comes from the grid's SelectedItem, not from the row that
                        // was climbed to.
                        this.SelectedStrategyItem = s.SelectedItem as StrategyInfo;
                        // The row's expander is the visible expander whose parent row is the
                        // clicked row.
                        DataGridRow row = (DataGridRow) originalSource;
                        IEnumerable<Expander> source = this.datagrid.EnumWPFChildObject<Expander>(false, true);
                        Expander expander = (source == null) ? null : source.FirstOrDefault<Expander>(x => this.FindVisualParent<DataGridRow>(x) == row);
                        if (expander == null)
                        {
                            return;
                        }
                        // Flips the row details and then matches the expander to them. A row
                        // without a visible expander is left unchanged by the return above.
                        row.DetailsVisibility = (row.DetailsVisibility == Visibility.Collapsed) ? Visibility.Visible : Visibility.Collapsed;
                        expander.IsExpanded = row.DetailsVisibility == Visibility.Visible;
                    }
                });
            }
        }

        /// <summary>
        /// Works only on strategies whose IsSelected flag is set; with none selected it shows a
        /// prompt and stops.
        /// </summary>
        public IControlCommand CloseCommand
        {
            get
            {
                return new ControlCommand(delegate (ControlCommand cc) {
                    List<StrategyInfo> selected = this.StrategyItems.Where<StrategyInfo>(p => p.IsSelected).ToList<StrategyInfo>();
                    if (selected.Count < 1)
                    {
                        MessageBox.Show("请选择要平仓的套利", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                    else
                    {
                        // unclosableNos collects the ArbitrageNo of every selected strategy with
                        // status 4. closeOrders gets one entry per selected strategy with status 1
                        // or higher other than 4. Strategies with status 0 or below land in
                        // neither list.
                        List<int> unclosableNos = new List<int>();
                        List<Tuple<OrderInput, int, string, int>> closeOrders = new List<Tuple<OrderInput, int, string, int>>();
                        foreach (StrategyInfo info in selected)
                        {
                            if (info.ArbitrageStatus == 4)
                            {
                                unclosableNos.Add(info.ArbitrageNo);
                            }
                            else if (info.ArbitrageStatus >= 1)
                            {
                                // One OrderInput per strategy, carrying up to two legs. Building
                                // it reads OptionRecords[0], so the strategy needs at least one
                                // record.
                                OrderInput item = new OrderInput {
                                    OrderMode = 16
                                };
                                // The closing side reverses the record's BSFlag: a 'B' record
                                // gives an 'S' order, and anything else gives 'B'. RegID is the
                                // account's main registration for the record's exchange.
                                OrderItem oi = new OrderItem {
                                    OrderTypeFlag = "2",
                                    OrderTypeDetailFlag = "20",
                                    InternalAcctId = info.AccountInfo.InternalAcctId,
                                    BSType = info.OptionRecords[0].BSFlag.Equals('B') ? 'S' : 'B',
                                    RegID = info.AccountInfo.GetMainRegIDByExchID(info.OptionRecords[0].Symbol.ExchID, null),
                                    ExchID = info.OptionRecords[0].Symbol.ExchID
                                };
                                // Statuses 1 to 3 close only what is not still pending in a
                                // running proxy item. For example, CurrentQty 10 with an
                                // UnKnockQty of 3 orders 7. Statuses above 4 close the full
                                // CurrentQty.
                                if (info.ArbitrageStatus < 4)
                                {
                                    long unfilledQty = this.GetNeedQty(info.ArbitrageNo, info.OptionRecords[0].Symbol.Code);
                                    oi.OrderQty = info.OptionRecords[0].CurrentQty - unfilledQty;
                                }
                                else
                                {
                                    oi.OrderQty = info.OptionRecords[0].CurrentQty;
                                }
                                oi.StkID = info.OptionRecords[0].Symbol.TradeCode;
                                oi.OCFlag = 'C';
                                oi.OptionUsedAssureFlag = (short) info.OptionRecords[0].OptionUsedAssureFlag;
                                // A leg with zero or negative quantity is left out. The OrderInput
                                // is still queued even if it ends up with no legs.
                                if (oi.OrderQty > 0L)
                                {
                                    item.OrderList.Add(oi.ToRealPriceItem());
                                }
                                // A second leg is built only when a second record exists. Records
                                // after the second are not used.
                                if (info.OptionRecords.Count > 1)
                                {
                                    OrderItem bi = new OrderItem {
                                        OrderTypeFlag = "2",
                                        OrderTypeDetailFlag = "20",
                                        InternalAcctId = info.AccountInfo.InternalAcctId,
                                        BSType = info.OptionRecords[1].BSFlag.Equals('B') ? 'S' : 'B',
                                        RegID = info.AccountInfo.GetMainRegIDByExchID(info.OptionRecords[1].Symbol.ExchID, null),
                                        ExchID = info.OptionRecords[1].Symbol.ExchID
                                    };
                                    if (info.ArbitrageStatus < 4)
                                    {
                                        long unfilledQty = this.GetNeedQty(info.ArbitrageNo, info.OptionRecords[1].Symbol.Code);
                                        bi.OrderQty = info.OptionRecords[1].CurrentQty - unfilledQty;
                                    }
                                    else
                                    {
                                        bi.OrderQty = info.OptionRecords[1].CurrentQty;
                                    }
                                    bi.StkID = info.OptionRecords[1].Symbol.TradeCode;
                                    bi.OCFlag = 'C';
                                    bi.OptionUsedAssureFlag = (short) info.OptionRecords[1].OptionUsedAssureFlag;
                                    if (bi.OrderQty > 0L)
                                    {
                                        item.OrderList.Add(bi.ToRealPriceItem());
                                    }
                                }
                                // Each tuple holds the order, the ArbitrageNo, the StrategyID and
                                // the constant 2.
                                closeOrders.Add(new Tuple<OrderInput, int, string, int>(item, info.ArbitrageNo, info.StrategyID, 2));
                            }
                        }
                        // The count of unclosable strategies is compared with all listed
                        // strategies, not with the selected ones. For example, with 5 listed and 2
                        // selected both at status 4, 2 < 5 gives the OK/Cancel prompt. After OK,
                        // closeOrders is empty, so nothing more happens.
                        if (unclosableNos.Count > 0)
                        {
                            if (unclosableNos.Count < this.StrategyItems.Count)
                            {
                                // The unclosable numbers are joined with "、" for the prompt text.
                                string arbitrageNos = string.Join<int>("、", unclosableNos.ToArray());
                                if (MessageBox.Show($"{$"套利号{arbitrageNos}"}不能进行平仓", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
                                {
                                    return;
                                }
                            }
                            else if (unclosableNos.Count == this.StrategyItems.Count)
                            {
                                MessageBox.Show("没有可用的策略进行平仓", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                return;
                            }
                        }
                        if (closeOrders.Count > 0)
                        {
                            try
                            {
                                // The tuples are copied into a new list before the dialog gets it.
                                // The OrderInput objects inside them are the same references.
                                List<Tuple<OrderInput, int, string, int>> confirmInput = new List<Tuple<OrderInput, int, string, int>>();
                                foreach (Tuple<OrderInput, int, string, int> tuple in closeOrders)
                                {
                                    confirmInput.Add(new Tuple<OrderInput, int, string, int>(tuple.Item1, tuple.Item2, tuple.Item3, tuple.Item4));
                                }
                                ConfirmStrategyOrder order = new ConfirmStrategyOrder {
                                    Input = confirmInput,
                                    Mode = 1
                                };
                                // Sending happens only if the dialog reports IsSuccess. It then
                                // passes the dialog's Input to GroupOrder and clears the selection
                                // of the strategies that were sent.
                                order.ShowDialog(this, null);
                                if (!order.IsSuccess)
                                {
                                    return;
                                }
                                this.Manager.GroupOrder(order.Input, this);
                                foreach (StrategyInfo strategy in selected)
                                {
                                    strategy.IsSelected = false;
                                }
                            }
                            catch (Exception exception)
                            {
                                // A failure in the dialog or in GroupOrder is shown in a message
                                // box instead of escaping the command.
                                MessageBox.Show(exception.Message, "创建下单代理失败", MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                            // Reached after success or after an exception, but not after a
                            // cancelled dialog, because that returns from inside the try.
                            this.IsProxyItemTabSelected = true;
                            this.OrderInfoVisible = Visibility.Visible;
                        }
                    }
                }, null, false);
            }
        }

        /// <summary>
        /// Only a non-null proxy whose IsAllComplete is true is removed. Removal fires
        /// CollectionChanged, which may collapse the order area, and the proxy is disposed
        /// afterwards.
        /// </summary>
        public ICommand DeleteGroupProxyInfoCommand
        {
            get
            {
                return new DelegateCommand<OptionProxyInfo>(delegate (OptionProxyInfo cc) {
                    if ((cc != null) && cc.IsAllComplete)
                    {
                        this.StrategyOrderProxys.Remove(cc);
                        cc.Dispose();
                    }
                });
            }
        }

        /// <summary>
        /// Recomputes the header flag from the items: true when all are selected, false when any is
        /// not. An empty or null list leaves it as it is.
        /// </summary>
        public IControlCommand IsCheckedCommmand
        {
            get
            {
                return new ControlCommand(delegate (ControlCommand cc) {
                    if ((this.StrategyItems != null) && (this.StrategyItems.Count > 0))
                    {
                        if (this.StrategyItems.All<StrategyInfo>(p => p.IsSelected))
                        {
                            this.IsAllSelect = true;
                        }
                        if (this.StrategyItems.Any<StrategyInfo>(p => p.IsSelected == false))
                        {
                            this.IsAllSelect = false;
                        }
                    }
                }, null, false);
            }
        }

        /// <summary>
        /// Rebuilds the list from the static StrategyInfos using the current IsFinished filter in
        /// QueryFunc.
        /// </summary>
        public IControlCommand IsFinishCommand
        {
            get
            {
                return new ControlCommand(delegate (ControlCommand cc) {
                    ReadOnlyCollection<StrategyInfo> onlys = StrategyInfo.StrategyInfos;
                    this.StrategyItems.Clear();
                    if (onlys.Count > 0)
                    {
                        foreach (StrategyInfo info in onlys)
                        {
                            if (this.QueryFunc(info))
                            {
                                this.StrategyItems.Add(info);
                            }
                        }
                    }
                }, null, false);
            }
        }

        /// <summary>
        /// This and the following proxy commands do nothing when no proxy is selected. Otherwise
        /// they forward to the matching OptionProxyInfo method; the trailing string names the
        /// command.
        /// </summary>
        public IControlCommand WithdrawOrder
        {
            get
            {
                return new ControlCommand(delegate (ControlCommand cc) {
                    if (this.SelectedOrderProxy != null)
                    {
                        this.SelectedOrderProxy.WithdrawOrder();
                    }
                }, null, false, "WithdrawOrder");
            }
        }

        public IControlCommand FillOrder
        {
            get
            {
                return new ControlCommand(delegate (ControlCommand cc) {
                    if (this.SelectedOrderProxy != null)
                    {
                        this.SelectedOrderProxy.FillOrder();
                    }
                }, null, false, "FillOrder");
            }
        }

        public IControlCommand AutoFill
        {
            get
            {
                return new ControlCommand(delegate (ControlCommand cc) {
                    if (this.SelectedOrderProxy != null)
                    {
                        // Uses the timeout loaded from WithdrawSetting on first activation. It is
                        // 0 until then.
                        this.SelectedOrderProxy.AutoFill(this.WithdrawTimeout);
                    }
                }, null, false, "AutoFill");
            }
        }

        public IControlCommand StopAutoFill
        {
            get
            {
                return new ControlCommand(delegate (ControlCommand cc) {
                    if (this.SelectedOrderProxy != null)
                    {
                        this.SelectedOrderProxy.StopAutoFill();
                    }
                }, null, false, "StopAutoFill");
            }
        }

        public IControlCommand AutoFillSetting
        {
            get
            {
                return new ControlCommand(delegate (ControlCommand cc) {
                    if (this.SelectedOrderProxy != null)
                    {
                        // Passes this window to the proxy's AutoFillSetting call.
                        this.SelectedOrderProxy.AutoFillSetting(this);
                    }
                }, null, false, "AutoFillSetting");
            }
        }

        /// <summary>
        /// Copies IsChecked onto the selected proxy's IsOnlyShowRunning.
        /// </summary>
        public IControlCommand CompleteSetting
        {
            get
            {
                return new ControlCommand(delegate (ControlCommand cc) {
                    if (this.SelectedOrderProxy != null)
                    {
                        if (this.IsChecked)
                        {
                            this.SelectedOrderProxy.IsOnlyShowRunning = true;
                        }
                        else
                        {
                            this.SelectedOrderProxy.IsOnlyShowRunning = false;
                        }
                    }
                }, null, false, "CompleteSetting");
            }
        }

        /// <summary>
        /// Returns the unfilled quantity for one leg of one arbitrage. It takes the first proxy
        /// with a matching ArbitrageNo and the first running item whose order StkId equals the
        /// given code, and returns that item's UnKnockQty. When there are no proxies or no match it
        /// returns 0, so the caller closes the full CurrentQty.
        /// </summary>
        public long GetNeedQty(int arbitrageNo, string stkID)
        {
            long unfilledQty = 0L;
            if (this.StrategyOrderProxys.Count > 0)
            {
                OptionProxyInfo info = this.StrategyOrderProxys.FirstOrDefault<OptionProxyInfo>(p => p.ArbitrageNo == arbitrageNo);
                if (info != null)
                {
                    // Each running item is treated as an OptionStrategyProxyItem to reach its
                    // order Item.
                    OptionStrategyProxyItemBase runningItem = info.RunningItems.FirstOrDefault<OptionStrategyProxyItemBase>(p => (p as OptionStrategyProxyInfo.OptionStrategyProxyItem).Item.StkId == stkID);
                    if (runningItem != null)
                    {
                        unfilledQty = ((OptionStrategyProxyInfo.OptionStrategyProxyItem) runningItem).Item.UnKnockQty;
                    }
                }
            }
            return unfilledQty;
        }
    }
}
