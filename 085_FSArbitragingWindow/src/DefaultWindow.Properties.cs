/*
 * Declares the window's bindable state as WPF dependency properties: source lists, current
 * selections, query filters, enable flags and layout sizes. Each has a typed CLR wrapper, and all
 * except Status and the merge command have a matching Changed event. Every value property is
 * registered two-way by default with ControlBase.DefaultPropertyChangedCallback. GetProducts fills
 * Products from the quotation center and selects IF. GetComboList then rebuilds ComboSymbolList
 * from the custom combos that track TargetSymbolID, using SelectProduct and FutureList, so those
 * values and ComboSymbolList itself must be set before it runs.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Cubic.CombinQuotationWindow.Models;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.Wizard;

namespace FSArbitragingWindow
{
    /// <summary>
    /// 主界面的依赖属性和变更事件（XAML 绑定的列表、选择和开关）
    /// </summary>
    public partial class DefaultWindow
    {
        /// <summary>
        /// Holds only KnockPrice. It is static and readonly, so one array is shared by every window
        /// instance.
        /// </summary>
        private static readonly SymbolField[] subscribeFields = { SymbolField.KnockPrice };

        private Point StartPoint;
        private Point EndPoint;
        private int oldIndex;
        private int newIndex;
        private ComboSetting comboSetting;

        /// <summary>
        /// The setter is private, so only DefaultWindow code can replace the manager; other code in
        /// the assembly can only read it.
        /// </summary>
        internal OrderManager Managaer { get; private set; }

        /// <summary>
        /// This property differs from the rest. It uses the command change callback instead of
        /// DefaultPropertyChangedCallback, and it is not two-way by default. It also has no CLR
        /// wrapper or Changed event, so code reaches it only through GetValue and SetValue with
        /// this field. The default is null.
        /// </summary>
        public static readonly DependencyProperty MergeArbitrageCommandProperty = DependencyProperty.Register("MergeArbitrageCommand", typeof(ICommand), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, ControlBase.DefaultControlCommandChangedCallback));

        /// <summary>
        /// The name passed to Register must match the CLR property name so XAML and bindings can
        /// find it. Registering the same name twice on DefaultWindow throws. The default is null,
        /// as for every collection property here, so no instance exists until GetProducts assigns
        /// one.
        /// </summary>
        public static readonly DependencyProperty ProductsProperty = DependencyProperty.Register("Products", typeof(ObservableCollection<string>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(ObservableCollection<string>), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>股指期货品种（可选的 SelectProduct）</summary>
        public ObservableCollection<string> Products
        {
            // The wrapper only forwards to GetValue and SetValue. XAML and bindings call SetValue
            // directly, so any logic placed here would be skipped; react to changes in the
            // registered callback instead.
            get { return (ObservableCollection<string>)GetValue(ProductsProperty); }
            set { SetValue(ProductsProperty, value); }
        }

        public event PropertyChangedHandler ProductsChanged;

        /// <summary>
        /// 组合列表：跟踪当前标的指数的组合（IF 时含两个沪深300代码的组合），各带期货合约列表
        /// </summary>
        private void GetComboList()
        {
            // Each old combo is disposed before the list is cleared. ComboSymbolList must already
            // hold a collection here, because its registered default is null and Clear is called
            // on it.
            foreach (Combo combo in ComboSymbolList)
            {
                combo.Dispose();
            }
            ComboSymbolList.Clear();
            // A null cache leaves the list empty, but CalculateSize below still runs.
            var cacheData = CustomComboSymbol.CustomComboSymbols;
            if (cacheData != null)
            {
                // && binds tighter than ||. A combo matches when its target server code equals
                // TargetSymbolID, or when SelectProduct is IF and the code is one of the two fixed
                // codes. With SelectProduct IC, only the first test can match. String == compares
                // ordinally, so case matters.
                foreach (CustomComboSymbol item in cacheData.Where(p => p.TargetIndexSymbol.ServerCode == this.TargetSymbolID
                    || this.SelectProduct == "IF" && (p.TargetIndexSymbol.ServerCode == "0000300" || p.TargetIndexSymbol.ServerCode == "1399300")))
                {
                    // Each match becomes a new Combo and is given the value FutureList holds now.
                    // Call this method again after FutureList is replaced for the new list to
                    // reach the combos.
                    Combo combo = DataService.convertFromCustomComboSymbolToCombo(item);
                    combo.FutureItems = this.FutureList;
                    ComboSymbolList.Add(combo);
                }
            }
            // Runs after every rebuild, including one that added nothing.
            CalculateSize();
        }

        /// <summary>
        /// 品种列表：中金所未到期合约的品种，默认选 IF
        /// </summary>
        private void GetProducts()
        {
            // A new collection replaces the old instance. It keeps contracts whose exchange id is
            // 'F', whose EndDate is today or later (a contract ending today still counts), that
            // are not CNFVirtualSymbol and that have a ProductID. Ids are upper-cased before
            // Distinct, so 'if', 'IF' and 'ic' give 'IC' and 'IF', sorted.
            this.Products = new ObservableCollection<string>(QuotationCenter.QuotCenter.AllSymbols
                .Where(x => x.ExchID == 'F' && DateTime.Now.Date <= x.EndDate && !(x is CNFVirtualSymbol) && !string.IsNullOrEmpty(x.ProductID))
                .Select(x => x.ProductID.ToUpperInvariant()).Distinct().OrderBy(x => x));
            // Set to IF whether or not IF is in the new list. GetComboList uses this value to
            // decide whether the two fixed-code combos are included.
            this.SelectProduct = "IF";
        }

        /// <summary>
        /// As with every collection here, Add and Remove on the current instance raise only
        /// collection notifications. The registered callback runs only when a different instance is
        /// set.
        /// </summary>
        public static readonly DependencyProperty ArbitragingListProperty = DependencyProperty.Register("ArbitragingList", typeof(ObservableCollection<FSArbitraging>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(ObservableCollection<FSArbitraging>), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>套利单</summary>
        public ObservableCollection<FSArbitraging> ArbitragingList
        {
            // SetValue rejects a value that is not an ObservableCollection<FSArbitraging>, so this
            // cast cannot fail on a non-null value.
            get { return (ObservableCollection<FSArbitraging>)GetValue(ArbitragingListProperty); }
            set { SetValue(ArbitragingListProperty, value); }
        }

        public event PropertyChangedHandler ArbitragingListChanged;

        /// <summary>
        /// The default is null. Because it is two-way by default, a binding that writes back a new
        /// collection replaces this value without Mode=TwoWay in XAML.
        /// </summary>
        public static readonly DependencyProperty ArbStockHoldingProperty = DependencyProperty.Register("ArbStockHolding", typeof(ObservableCollection<FSArbStockHolding>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(ObservableCollection<FSArbStockHolding>), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>现货持仓</summary>
        public ObservableCollection<FSArbStockHolding> ArbStockHolding
        {
            get { return (ObservableCollection<FSArbStockHolding>)GetValue(ArbStockHoldingProperty); }
            set { SetValue(ArbStockHoldingProperty, value); }
        }

        public event PropertyChangedHandler ArbStockHoldingChanged;

        /// <summary>
        /// A separate property from ArbStockHolding. The two share no instance unless code assigns
        /// the same one to both.
        /// </summary>
        public static readonly DependencyProperty ArbFutureHoldingProperty = DependencyProperty.Register("ArbFutureHolding", typeof(ObservableCollection<FSArbFutureHolding>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(ObservableCollection<FSArbFutureHolding>), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>期货持仓</summary>
        public ObservableCollection<FSArbFutureHolding> ArbFutureHolding
        {
            get { return (ObservableCollection<FSArbFutureHolding>)GetValue(ArbFutureHoldingProperty); }
            set { SetValue(ArbFutureHoldingProperty, value); }
        }

        public event PropertyChangedHandler ArbFutureHoldingChanged;

        public static readonly DependencyProperty BatchSerialListProperty = DependencyProperty.Register("BatchSerialList", typeof(ObservableCollection<FSArbBatchSerialNo>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(ObservableCollection<FSArbBatchSerialNo>), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>套利批次</summary>
        public ObservableCollection<FSArbBatchSerialNo> BatchSerialList
        {
            get { return (ObservableCollection<FSArbBatchSerialNo>)GetValue(BatchSerialListProperty); }
            set { SetValue(BatchSerialListProperty, value); }
        }

        public event PropertyChangedHandler BatchSerialListChanged;

        /// <summary>
        /// Has the same element type as CacheProxy, but the two are independent values that both
        /// start as null.
        /// </summary>
        public static readonly DependencyProperty ArbitragingOrderProxysProperty = DependencyProperty.Register("ArbitragingOrderProxys", typeof(ObservableCollection<OrderProxyInfo>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(ObservableCollection<OrderProxyInfo>), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>委托代理</summary>
        public ObservableCollection<OrderProxyInfo> ArbitragingOrderProxys
        {
            get { return (ObservableCollection<OrderProxyInfo>)GetValue(ArbitragingOrderProxysProperty); }
            set { SetValue(ArbitragingOrderProxysProperty, value); }
        }

        public event PropertyChangedHandler ArbitragingOrderProxysChanged;

        /// <summary>
        /// Starts as null, like ArbitragingOrderProxys. Moving items between the two collections is
        /// up to the code that fills them.
        /// </summary>
        public static readonly DependencyProperty CacheProxyProperty = DependencyProperty.Register("CacheProxy", typeof(ObservableCollection<OrderProxyInfo>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(ObservableCollection<OrderProxyInfo>), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>缓存的委托代理</summary>
        public ObservableCollection<OrderProxyInfo> CacheProxy
        {
            get { return (ObservableCollection<OrderProxyInfo>)GetValue(CacheProxyProperty); }
            set { SetValue(CacheProxyProperty, value); }
        }

        public event PropertyChangedHandler CacheProxyChanged;

        /// <summary>
        /// Two-way by default, so a selector bound here writes the user's choice back without extra
        /// XAML settings. Null means nothing is selected.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(FSArbitraging), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(FSArbitraging), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>选中的套利单</summary>
        public FSArbitraging SelectedItem
        {
            get { return (FSArbitraging)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public event PropertyChangedHandler SelectedItemChanged;

        /// <summary>
        /// Registered with no coercion or validation callback, so any OrderProxyInfo can be set
        /// here, whether or not it is in one of the proxy lists.
        /// </summary>
        public static readonly DependencyProperty SelectedOrderProxyProperty = DependencyProperty.Register("SelectedOrderProxy", typeof(OrderProxyInfo), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(OrderProxyInfo), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>选中的委托代理</summary>
        public OrderProxyInfo SelectedOrderProxy
        {
            get { return (OrderProxyInfo)GetValue(SelectedOrderProxyProperty); }
            set { SetValue(SelectedOrderProxyProperty, value); }
        }

        public event PropertyChangedHandler SelectedOrderProxyChanged;

        /// <summary>
        /// Holds an ArbitragingInfo, a different type from SelectedItem's FSArbitraging, so the two
        /// selections are tracked separately.
        /// </summary>
        public static readonly DependencyProperty SelectedArbitragingProperty = DependencyProperty.Register("SelectedArbitraging", typeof(ArbitragingInfo), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(ArbitragingInfo), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>选中的套利机会</summary>
        public ArbitragingInfo SelectedArbitraging
        {
            get { return (ArbitragingInfo)GetValue(SelectedArbitragingProperty); }
            set { SetValue(SelectedArbitragingProperty, value); }
        }

        public event PropertyChangedHandler SelectedArbitragingChanged;

        /// <summary>
        /// GetComboList compares this value ordinally with each custom combo's
        /// TargetIndexSymbol.ServerCode, so it must use the same form and case as the server codes.
        /// </summary>
        public static readonly DependencyProperty TargetSymbolIDProperty = DependencyProperty.Register("TargetSymbolID", typeof(string), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(string), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>标的指数代码</summary>
        public string TargetSymbolID
        {
            get { return (string)GetValue(TargetSymbolIDProperty); }
            set { SetValue(TargetSymbolIDProperty, value); }
        }

        public event PropertyChangedHandler TargetSymbolIDChanged;

        /// <summary>
        /// No coercion ties this symbol object to TargetSymbolID; each one is set independently.
        /// </summary>
        public static readonly DependencyProperty TargetSymbolProperty = DependencyProperty.Register("TargetSymbol", typeof(SymbolBase), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(SymbolBase), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>标的指数</summary>
        public SymbolBase TargetSymbol
        {
            get { return (SymbolBase)GetValue(TargetSymbolProperty); }
            set { SetValue(TargetSymbolProperty, value); }
        }

        public event PropertyChangedHandler TargetSymbolChanged;

        public static readonly DependencyProperty ComboSymbolIDProperty = DependencyProperty.Register("ComboSymbolID", typeof(string), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(string), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>组合代码</summary>
        public string ComboSymbolID
        {
            get { return (string)GetValue(ComboSymbolIDProperty); }
            set { SetValue(ComboSymbolIDProperty, value); }
        }

        public event PropertyChangedHandler ComboSymbolIDChanged;

        /// <summary>
        /// The only value property without a Changed event. Its changes reach listeners only
        /// through the registered callback and bindings.
        /// </summary>
        public static readonly DependencyProperty StatusProperty = DependencyProperty.Register("Status", typeof(string), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(string), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>查询的套利状态(F_S_ArbitrageStatus 的内部值)</summary>
        public string Status
        {
            get { return (string)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }

        /// <summary>
        /// Kept apart from ComboSymbolID, so changing the query filter does not change the current
        /// combo code, and the reverse also holds.
        /// </summary>
        public static readonly DependencyProperty ComboSymbolID1Property = DependencyProperty.Register("ComboSymbolID1", typeof(string), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(string), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>查询的组合代码</summary>
        public string ComboSymbolID1
        {
            get { return (string)GetValue(ComboSymbolID1Property); }
            set { SetValue(ComboSymbolID1Property, value); }
        }

        public event PropertyChangedHandler ComboSymbolID1Changed;

        public static readonly DependencyProperty FutureSymbolIDProperty = DependencyProperty.Register("FutureSymbolID", typeof(string), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(string), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>期货合约代码</summary>
        public string FutureSymbolID
        {
            get { return (string)GetValue(FutureSymbolIDProperty); }
            set { SetValue(FutureSymbolIDProperty, value); }
        }

        public event PropertyChangedHandler FutureSymbolIDChanged;

        /// <summary>
        /// Kept apart from FutureSymbolID in the same way as ComboSymbolID1 is kept apart from
        /// ComboSymbolID.
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID", typeof(string), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(string), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>查询的期货合约代码</summary>
        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }

        public event PropertyChangedHandler SymbolIDChanged;

        /// <summary>
        /// GetComboList changes this instance in place with Dispose, Clear and Add rather than
        /// assigning a new one. Bound views therefore update through collection notifications,
        /// while the property callback does not run.
        /// </summary>
        public static readonly DependencyProperty ComboSymbolListProperty = DependencyProperty.Register("ComboSymbolList", typeof(ObservableCollection<Combo>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(ObservableCollection<Combo>), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>组合列表</summary>
        public ObservableCollection<Combo> ComboSymbolList
        {
            get { return (ObservableCollection<Combo>)GetValue(ComboSymbolListProperty); }
            set { SetValue(ComboSymbolListProperty, value); }
        }

        public event PropertyChangedHandler ComboSymbolListChanged;

        public static readonly DependencyProperty SelectedComboProperty = DependencyProperty.Register("SelectedCombo", typeof(Combo), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(Combo), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>选中的组合</summary>
        public Combo SelectedCombo
        {
            get { return (Combo)GetValue(SelectedComboProperty); }
            set { SetValue(SelectedComboProperty, value); }
        }

        public event PropertyChangedHandler SelectedComboChanged;

        /// <summary>
        /// A plain string that starts as null. Nothing in this registration checks its format
        /// against ComboSymbolList.
        /// </summary>
        public static readonly DependencyProperty ComboIndexProperty = DependencyProperty.Register("ComboIndex", typeof(string), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(string), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>组合顺序（服务器代码以|连接）</summary>
        public string ComboIndex
        {
            get { return (string)GetValue(ComboIndexProperty); }
            set { SetValue(ComboIndexProperty, value); }
        }

        public event PropertyChangedHandler ComboIndexChanged;

        /// <summary>
        /// Read by GetComboList and handed to every combo it builds, so assign it before calling
        /// that method.
        /// </summary>
        public static readonly DependencyProperty FutureListProperty = DependencyProperty.Register("FutureList", typeof(ObservableCollection<SymbolBase>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(ObservableCollection<SymbolBase>), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>期货合约</summary>
        public ObservableCollection<SymbolBase> FutureList
        {
            get { return (ObservableCollection<SymbolBase>)GetValue(FutureListProperty); }
            set { SetValue(FutureListProperty, value); }
        }

        public event PropertyChangedHandler FutureListChanged;

        public static readonly DependencyProperty SourceSymbolsProperty = DependencyProperty.Register("SourceSymbols", typeof(ObservableCollection<SymbolBase>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(ObservableCollection<SymbolBase>), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>组合数据源</summary>
        public ObservableCollection<SymbolBase> SourceSymbols
        {
            get { return (ObservableCollection<SymbolBase>)GetValue(SourceSymbolsProperty); }
            set { SetValue(SourceSymbolsProperty, value); }
        }

        public event PropertyChangedHandler SourceSymbolsChanged;

        /// <summary>
        /// Status holds a string while this list holds GlobalConst items; these registrations do
        /// not link the two.
        /// </summary>
        public static readonly DependencyProperty StatusListProperty = DependencyProperty.Register("StatusList", typeof(ObservableCollection<GlobalConst>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(ObservableCollection<GlobalConst>), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>套利状态</summary>
        public ObservableCollection<GlobalConst> StatusList
        {
            get { return (ObservableCollection<GlobalConst>)GetValue(StatusListProperty); }
            set { SetValue(StatusListProperty, value); }
        }

        public event PropertyChangedHandler StatusListChanged;

        /// <summary>
        /// Products holds upper-cased ids and GetComboList compares this value with "IF" ordinally,
        /// so a value chosen from Products matches while a lower-case one never does.
        /// </summary>
        public static readonly DependencyProperty SelectProductProperty = DependencyProperty.Register("SelectProduct", typeof(string), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(string), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>选中的期货品种</summary>
        public string SelectProduct
        {
            get { return (string)GetValue(SelectProductProperty); }
            set { SetValue(SelectProductProperty, value); }
        }

        public event PropertyChangedHandler SelectProductChanged;

        /// <summary>
        /// Holds a collection of account ids, not a single one, and starts as null like the other
        /// lists.
        /// </summary>
        public static readonly DependencyProperty StockAcctIDProperty = DependencyProperty.Register("StockAcctID", typeof(ObservableCollection<long>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(ObservableCollection<long>), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>现货账户</summary>
        public ObservableCollection<long> StockAcctID
        {
            get { return (ObservableCollection<long>)GetValue(StockAcctIDProperty); }
            set { SetValue(StockAcctIDProperty, value); }
        }

        public event PropertyChangedHandler StockAcctIDChanged;

        public static readonly DependencyProperty FutureAcctIDProperty = DependencyProperty.Register("FutureAcctID", typeof(ObservableCollection<long>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(ObservableCollection<long>), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>期货账户</summary>
        public ObservableCollection<long> FutureAcctID
        {
            get { return (ObservableCollection<long>)GetValue(FutureAcctIDProperty); }
            set { SetValue(FutureAcctIDProperty, value); }
        }

        public event PropertyChangedHandler FutureAcctIDChanged;

        /// <summary>
        /// Like every bool property here, it defaults to false until code or a binding sets it.
        /// </summary>
        public static readonly DependencyProperty IsStockAvailableProperty = DependencyProperty.Register("IsStockAvailable", typeof(bool), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(bool), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>现货可下单</summary>
        public bool IsStockAvailable
        {
            // GetValue returns an object; the cast unboxes it, and the bool default makes sure a
            // value is always present.
            get { return (bool)GetValue(IsStockAvailableProperty); }
            set { SetValue(IsStockAvailableProperty, value); }
        }

        public event PropertyChangedHandler IsStockAvailableChanged;

        public static readonly DependencyProperty IsFutureAvailableProperty = DependencyProperty.Register("IsFutureAvailable", typeof(bool), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(bool), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>期货可下单</summary>
        public bool IsFutureAvailable
        {
            get { return (bool)GetValue(IsFutureAvailableProperty); }
            set { SetValue(IsFutureAvailableProperty, value); }
        }

        public event PropertyChangedHandler IsFutureAvailableChanged;

        public static readonly DependencyProperty IsOpenAvailableProperty = DependencyProperty.Register("IsOpenAvailable", typeof(bool), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(bool), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>可开仓</summary>
        public bool IsOpenAvailable
        {
            get { return (bool)GetValue(IsOpenAvailableProperty); }
            set { SetValue(IsOpenAvailableProperty, value); }
        }

        public event PropertyChangedHandler IsOpenAvailableChanged;

        public static readonly DependencyProperty IsCloseAvailableProperty = DependencyProperty.Register("IsCloseAvailable", typeof(bool), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(bool), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>可平仓</summary>
        public bool IsCloseAvailable
        {
            get { return (bool)GetValue(IsCloseAvailableProperty); }
            set { SetValue(IsCloseAvailableProperty, value); }
        }

        public event PropertyChangedHandler IsCloseAvailableChanged;

        public static readonly DependencyProperty IsDetailAvailableProperty = DependencyProperty.Register("IsDetailAvailable", typeof(bool), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(bool), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>可看明细</summary>
        public bool IsDetailAvailable
        {
            get { return (bool)GetValue(IsDetailAvailableProperty); }
            set { SetValue(IsDetailAvailableProperty, value); }
        }

        public event PropertyChangedHandler IsDetailAvailableChanged;

        public static readonly DependencyProperty IsProxyItemTabSelectedProperty = DependencyProperty.Register("IsProxyItemTabSelected", typeof(bool), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(bool), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>委托页选中</summary>
        public bool IsProxyItemTabSelected
        {
            get { return (bool)GetValue(IsProxyItemTabSelectedProperty); }
            set { SetValue(IsProxyItemTabSelectedProperty, value); }
        }

        public event PropertyChangedHandler IsProxyItemTabSelectedChanged;

        /// <summary>
        /// Starts as false, so the unfinished-only filter is off until the user or code turns it
        /// on.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(bool), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>只显示未完成</summary>
        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public event PropertyChangedHandler IsCheckedChanged;

        /// <summary>
        /// A flag stored on the window only. Setting it does not by itself change any item in the
        /// bound lists.
        /// </summary>
        public static readonly DependencyProperty IsAllSelectProperty = DependencyProperty.Register("IsAllSelect", typeof(bool), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(bool), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>全选</summary>
        public bool IsAllSelect
        {
            get { return (bool)GetValue(IsAllSelectProperty); }
            set { SetValue(IsAllSelectProperty, value); }
        }

        public event PropertyChangedHandler IsAllSelectChanged;

        /// <summary>
        /// The four open and close flags are independent booleans. Nothing in their registrations
        /// keeps at least one of a pair true.
        /// </summary>
        public static readonly DependencyProperty OpenSFlagProperty = DependencyProperty.Register("OpenSFlag", typeof(bool), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(bool), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>开仓含现货</summary>
        public bool OpenSFlag
        {
            get { return (bool)GetValue(OpenSFlagProperty); }
            set { SetValue(OpenSFlagProperty, value); }
        }

        public event PropertyChangedHandler OpenSFlagChanged;

        public static readonly DependencyProperty OpenFFlagProperty = DependencyProperty.Register("OpenFFlag", typeof(bool), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(bool), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>开仓含期货</summary>
        public bool OpenFFlag
        {
            get { return (bool)GetValue(OpenFFlagProperty); }
            set { SetValue(OpenFFlagProperty, value); }
        }

        public event PropertyChangedHandler OpenFFlagChanged;

        public static readonly DependencyProperty CloseSFlagProperty = DependencyProperty.Register("CloseSFlag", typeof(bool), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(bool), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>平仓含现货</summary>
        public bool CloseSFlag
        {
            get { return (bool)GetValue(CloseSFlagProperty); }
            set { SetValue(CloseSFlagProperty, value); }
        }

        public event PropertyChangedHandler CloseSFlagChanged;

        public static readonly DependencyProperty CloseFFlagProperty = DependencyProperty.Register("CloseFFlag", typeof(bool), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(bool), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>平仓含期货</summary>
        public bool CloseFFlag
        {
            get { return (bool)GetValue(CloseFFlagProperty); }
            set { SetValue(CloseFFlagProperty, value); }
        }

        public event PropertyChangedHandler CloseFFlagChanged;

        /// <summary>
        /// Defaults to 0. Because the type is int, a bound text box whose input cannot be converted
        /// leaves the value as it was.
        /// </summary>
        public static readonly DependencyProperty WithdrawTimeoutProperty = DependencyProperty.Register("WithdrawTimeout", typeof(int), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(int), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>撤单超时（秒）</summary>
        public int WithdrawTimeout
        {
            get { return (int)GetValue(WithdrawTimeoutProperty); }
            set { SetValue(WithdrawTimeoutProperty, value); }
        }

        public event PropertyChangedHandler WithdrawTimeoutChanged;

        /// <summary>
        /// Stored separately from ArbitragingOrderProxys.Count; nothing in this registration keeps
        /// the two in step.
        /// </summary>
        public static readonly DependencyProperty ProxyItemCountProperty = DependencyProperty.Register("ProxyItemCount", typeof(int), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(int), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>委托代理个数</summary>
        public int ProxyItemCount
        {
            get { return (int)GetValue(ProxyItemCountProperty); }
            set { SetValue(ProxyItemCountProperty, value); }
        }

        public event PropertyChangedHandler ProxyItemCountChanged;

        /// <summary>
        /// An int index that defaults to 0. Like the other ints, it is two-way by default.
        /// </summary>
        public static readonly DependencyProperty QuotationAnalysisIndexProperty = DependencyProperty.Register("QuotationAnalysisIndex", typeof(int), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(int), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>行情分析选择的标的</summary>
        public int QuotationAnalysisIndex
        {
            get { return (int)GetValue(QuotationAnalysisIndexProperty); }
            set { SetValue(QuotationAnalysisIndexProperty, value); }
        }

        public event PropertyChangedHandler QuotationAnalysisIndexChanged;

        /// <summary>
        /// default(Visibility) is Visible, so order info starts shown; Collapsed or Hidden must be
        /// set explicitly.
        /// </summary>
        public static readonly DependencyProperty OrderInfoVisibleProperty = DependencyProperty.Register("OrderInfoVisible", typeof(Visibility), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(Visibility), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>委托信息可见</summary>
        public Visibility OrderInfoVisible
        {
            get { return (Visibility)GetValue(OrderInfoVisibleProperty); }
            set { SetValue(OrderInfoVisibleProperty, value); }
        }

        public event PropertyChangedHandler OrderInfoVisibleChanged;

        /// <summary>
        /// Layout sizes default to 0 until code or a binding sets them. An element whose Height or
        /// Width is bound to 0 takes no space.
        /// </summary>
        public static readonly DependencyProperty FHeightProperty = DependencyProperty.Register("FHeight", typeof(double), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(double), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>自定义标的高度</summary>
        public double FHeight
        {
            get { return (double)GetValue(FHeightProperty); }
            set { SetValue(FHeightProperty, value); }
        }

        public event PropertyChangedHandler FHeightChanged;

        /// <summary>
        /// Same zero default as FHeight; this width is set independently of SWidth.
        /// </summary>
        public static readonly DependencyProperty CWidthProperty = DependencyProperty.Register("CWidth", typeof(double), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(double), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>组合区宽度</summary>
        public double CWidth
        {
            get { return (double)GetValue(CWidthProperty); }
            set { SetValue(CWidthProperty, value); }
        }

        public event PropertyChangedHandler CWidthChanged;

        /// <summary>
        /// Defaults to 0 like the other sizes. SetValue rejects values that are not doubles, so the
        /// cast in the getter holds.
        /// </summary>
        public static readonly DependencyProperty SWidthProperty = DependencyProperty.Register("SWidth", typeof(double), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(default(double), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>现货区宽度</summary>
        public double SWidth
        {
            get { return (double)GetValue(SWidthProperty); }
            set { SetValue(SWidthProperty, value); }
        }

        public event PropertyChangedHandler SWidthChanged;
    }
}
