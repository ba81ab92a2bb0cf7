/*
 * Lists the selected options in a grid of rows that pair a strike with its call and put, and keeps
 * the rows current from live quotes. On first activation it reads the user's config for the buy,
 * sell and knock area flags, then builds rows from SelectedOptions. Each rebuild, which also runs
 * on SelectedOptionsChanged, clears the grid, groups the options by expiry and strike, finds the
 * underlying symbol, marks the strike nearest its close price and resubscribes both quote proxies.
 * Each option quote the options proxy pushes is written to its matching row, and UpdateQtyRate
 * then rescales the knock-quantity and delta bars of every row. Rebuilds and quote updates both
 * lock the SyncRoot of TQuotesDatas. The Enter key, double-clicks and the order commands all act
 * on SelectedTQuotesData, opening the tendency window or the order window for its call or put.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interactivity;
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Converters;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;
using Cubic.Business;
using Cubic.Quotation;
using Cubic.Wizard;
using Cubic.Config;
using Cubic.Config.User;
using Cubic.CommonComponents;
using QuadeRia.Common.Core;

namespace Cubic.QuotationComponents
{
    /// <summary>
    /// TQuotes.xaml 的交互逻辑
    /// </summary>
    public class TQuotes : WindowBase
    {
        #region

        /// <summary>
        /// Strike of the row nearest the underlying's close price. Within this class it is set only
        /// during a rebuild: it is reset to 0 first and stays 0 when no underlying is found.
        /// </summary>
        private double _closestExecPrice;
        /// <summary>
        /// Starts empty so that UpdateQtyRate's Count check works before the first rebuild. A
        /// rebuild replaces this collection with a new one rather than refilling it.
        /// </summary>
        private ObservableCollection<TQuotesData> _tQuotesDatas = new ObservableCollection<TQuotesData>();

        /// <summary>
        /// Underlying of the selection: each rebuild clears it and then sets it to the first
        /// non-null BasicStk in SelectedOptions. Binds two-way by default.
        /// </summary>
        public static readonly DependencyProperty UnderlyingSymbolProperty =
            DependencyProperty.Register("UnderlyingSymbol", typeof(SymbolBase), typeof(TQuotes),
                                        new FrameworkPropertyMetadata(null,
                                                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                ControlBase.DefaultPropertyChangedCallback)
            );

        public double ClosestExecPrice
        {
            get { return _closestExecPrice; }
            set
            {
                if (_closestExecPrice == value)
                    return;
                _closestExecPrice = value;
                OnPropertyChanged("ClosestExecPrice");
            }
        }

        public SymbolBase UnderlyingSymbol
        {
            get
            {
                return (SymbolBase)GetValue(UnderlyingSymbolProperty);
            }
            set
            {
                SetValue(UnderlyingSymbolProperty, value);
            }
        }

        public event PropertyChangedHandler UnderlyingSymbolChanged;

        /// <summary>
        /// Options to show. A rebuild takes FirstCNOSymbol from the list in its given order and
        /// then sorts it, so the caller's order only decides which option comes first.
        /// </summary>
        public static readonly DependencyProperty SelectedOptionsProperty =
            DependencyProperty.Register("SelectedOptions", typeof(List<CNOSymbol>), typeof(TQuotes),
                                        new FrameworkPropertyMetadata(null,
                                                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                ControlBase.DefaultPropertyChangedCallback)
            );

        public List<CNOSymbol> SelectedOptions
        {
            get
            {
                return (List<CNOSymbol>)GetValue(SelectedOptionsProperty);
            }
            set
            {
                SetValue(SelectedOptionsProperty, value);
            }
        }

        /// <summary>
        /// OnFirstActived attaches the rebuild handler to this event.
        /// </summary>
        public event PropertyChangedHandler SelectedOptionsChanged;

        /// <summary>
        /// Chooses the row layout at rebuild time. When true, rows are sorted by expiry and then
        /// strike, options without an expiry are dropped, and blank rows split the months. When
        /// false, rows are sorted by strike and carry no expiry.
        /// </summary>
        public static readonly DependencyProperty IsMultiMonthProperty =
            DependencyProperty.Register("IsMultiMonth", typeof(bool), typeof(TQuotes),
                                        new FrameworkPropertyMetadata(false,
                                                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                ControlBase.DefaultPropertyChangedCallback)
            );

        public bool IsMultiMonth
        {
            get
            {
                return (bool)GetValue(IsMultiMonthProperty);
            }
            set
            {
                SetValue(IsMultiMonthProperty, value);
            }
        }

        public event PropertyChangedHandler IsMultiMonthChanged;

        /// <summary>
        /// Current row, read by the Enter key, the default double-click commands and every order
        /// command; while it is null all of them do nothing.
        /// </summary>
        public static readonly DependencyProperty SelectedTQuotesDataProperty =
            DependencyProperty.Register("SelectedTQuotesData", typeof(TQuotesData), typeof(TQuotes), new PropertyMetadata());

        public TQuotesData SelectedTQuotesData
        {
            get { return (TQuotesData)GetValue(SelectedTQuotesDataProperty); }
            set { SetValue(SelectedTQuotesDataProperty, value); }
        }

        /// <summary>
        /// The three area flags are copied from the user's SaleCategory config by LoadConfig and
        /// follow its changes while the window is open.
        /// </summary>
        private char _buyAreaFlag;
        public char BuyAreaFlag
        {
            get { return _buyAreaFlag; }
            set
            {
                if (_buyAreaFlag == value)
                    return;
                _buyAreaFlag = value;
                OnPropertyChanged("BuyAreaFlag");
            }
        }

        private char _sellAreaFlag;
        public char SellAreaFlag
        {
            get { return _sellAreaFlag; }
            set
            {
                if (_sellAreaFlag == value)
                    return;
                _sellAreaFlag = value;
                OnPropertyChanged("SellAreaFlag");
            }
        }

        private char _konckAreaFlag;
        public char KnockAreaFlag
        {
            get { return _konckAreaFlag; }
            set
            {
                if (_konckAreaFlag == value)
                    return;
                _konckAreaFlag = value;
                OnPropertyChanged("KnockAreaFlag");
            }
        }

        /// <summary>
        /// The setter raises PropertyChanged only for a different instance, so bindings see new
        /// rows because a rebuild assigns a fresh collection.
        /// </summary>
        public ObservableCollection<TQuotesData> TQuotesDatas
        {
            get { return _tQuotesDatas; }
            set
            {
                if (_tQuotesDatas == value)
                    return;
                _tQuotesDatas = value;
                OnPropertyChanged("TQuotesDatas");
            }
        }
        /// <summary>
        /// First option of SelectedOptions in the caller's order, taken before sorting. It is left
        /// unchanged when the selection is empty.
        /// </summary>
        private CNOSymbol firstCNOSymbol;
        public CNOSymbol FirstCNOSymbol
        {
            get { return firstCNOSymbol; }
            set
            {
                if (firstCNOSymbol == value)
                    return;
                firstCNOSymbol = value;
                OnPropertyChanged("FirstCNOSymbol");
            }
        }

        /// <summary>
        /// Delivers close, best sell, best buy and knock price for the underlying. It is subscribed
        /// during a rebuild, and this class attaches no Init or Update handler to it.
        /// </summary>
        private SubscribeProxy _underlyingSubscribeProxy = new SubscribeProxy(new[]
                                                                {
                                                                        SymbolField.ClosePrice,
                                                                        SymbolField.SellPrice1,
                                                                        SymbolField.BuyPrice1,
                                                                        SymbolField.KnockPrice
                                                                });
        /// <summary>
        /// Delivers the same four fields for every selected option. The constructor routes both its
        /// Init and its Update to OptionSubscribeProxyUpdateHandler.
        /// </summary>
        private SubscribeProxy _optionsSubscribeProxy = new SubscribeProxy(new[]
                                                                {
                                                                        SymbolField.ClosePrice,
                                                                        SymbolField.SellPrice1,
                                                                        SymbolField.BuyPrice1,
                                                                        SymbolField.KnockPrice
                                                                });

        #endregion

        /// <summary>
        /// Copied from QuotationCenter.QuotCenter.OptionSetting on first activation.
        /// </summary>
        private OptionSetting _optionSetting;
        public OptionSetting OptionSetting
        {
            get { return _optionSetting; }
            set
            {
                if (_optionSetting == value)
                    return;
                _optionSetting = value;
                OnPropertyChanged("OptionSetting");
            }
        }


        /// <summary>
        /// Loads the XAML, then wires the quote handlers, the default commands and the grid events.
        /// In design mode or off the main thread it stops after loading, so none of these are set
        /// up.
        /// </summary>
        public TQuotes()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("TQuote/TQuotes.xaml", UriKind.Relative));
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
                return;
            // The first snapshot and later pushes go through the same handler, so a row is filled
            // the same way in both cases.
            _optionsSubscribeProxy.Init = OptionSubscribeProxyUpdateHandler;
            _optionsSubscribeProxy.Update = OptionSubscribeProxyUpdateHandler;
            
            // Defaults are assigned through the dependency properties, so a binding or a later set
            // can replace any of them.
            CallSymbolDoubleClickCommand = DefaultCallSymbolDoubleClickCommand;
            PutSymbolDoubleClickCommand = DefaultPutSymbolDoubleClickCommand;

            CallBuyOrder = DefaultCallBuyOrder;
            CallSellOrder = DefaultCallSellOrder;
            CallKnockOrder = DefaultCallKnockOrder;

            PutBuyOrder = DefaultPutBuyOrder;
            PutSellOrder = DefaultPutSellOrder;
            PutKnockOrder = DefaultPutKnockOrder;
            // The grid must carry the name dataGrid in the XAML, because both handlers below are
            // attached to it.
            DataGrid dataGrid = this.GetElementByName<DataGrid>("dataGrid");
            dataGrid.PreviewKeyDown += dataGrid_PreviewKeyDown;
            dataGrid.MouseDoubleClick += dataGrid_MouseDoubleClick;
        }

        /// <summary>
        /// A double-click on the call columns (before the strike in the grid's Columns, wherever the
        /// user has moved them) runs CallSymbolDoubleClickCommand, on the put columns (after it)
        /// PutSymbolDoubleClickCommand.
        /// </summary>
        void dataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Walks up from the clicked element to its DataGridCell. A click outside any cell
            // finds none and is ignored.
            var cell = e.OriginalSource is DependencyObject ? ((DependencyObject)e.OriginalSource).TryFindParentWPF<DataGridCell>() : null;
            if (cell == null)
                return;
            int column = ((DataGrid)sender).Columns.IndexOf(cell.Column);
            // Index 4 itself runs nothing. For example, index 2 runs the call command and index 6
            // runs the put command.
            ICommand command = column < 4 ? CallSymbolDoubleClickCommand : column > 4 ? PutSymbolDoubleClickCommand : null;
            if (command != null)
                command.Execute(new object[] { sender, e });
        }

        void dataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter opens the tendency window for the selected row's call symbol, never its put.
            // The key is not marked handled, so the grid still gets its own Enter handling.
            if (e.Key == Key.Return)
            {
                var item = SelectedTQuotesData;
                if (item != null)
                {
                    SymbolTendencyWindow.Show(item.CallSymbol, Window);
                }
            }
        }

        #region 重写基类WindowBase

        /// <summary>
        /// Setup that needs the user config runs here on first activation, not in the constructor.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // Fills MyConfig with the user's SaleCategory node, then listens for its changes so
            // the area flags follow later edits.
            ConfigTool.GetNodeInUserConfig(out MyConfig);
            MyConfig.PropertyChanged += new PropertyChangedEventHandler(MyConfig_PropertyChanged);
            LoadConfig();
            OptionSetting = QuotationCenter.QuotCenter.OptionSetting;
            // The handler is attached before the direct call, so rebuilds also follow later
            // SelectedOptionsChanged raises. The call itself builds the grid from whatever
            // SelectedOptions already holds.
            SelectedOptionsChanged += TQuotes_SelectedOptionsChanged;
            TQuotes_SelectedOptionsChanged();
        }

        /// <summary>
        /// Rebuilds the grid from SelectedOptions. Under the lock it builds the rows, sets the
        /// underlying and the nearest strike, and swaps in the new collection. Afterwards it
        /// resizes the bars and subscribes every selected option, so quotes start filling the new
        /// rows.
        /// </summary>
        private void TQuotes_SelectedOptionsChanged()
        {
            // Shares its lock with OptionSubscribeProxyUpdateHandler, so a quote is not applied
            // while rows are being cleared and rebuilt.
            lock (((ICollection)TQuotesDatas).SyncRoot)
            {
                TQuotesDatas.Clear();
                _underlyingSubscribeProxy.UnSubscribeAll();
                UnderlyingSymbol = null;
                ClosestExecPrice = 0;
                // An empty or null selection returns here, leaving an empty grid, a null
                // UnderlyingSymbol and a ClosestExecPrice of 0.
                if (SelectedOptions == null || SelectedOptions.Count == 0)
                    return;
                FirstCNOSymbol = SelectedOptions.FirstOrDefault();
                // Sorting before grouping sets the row order: GroupBy yields groups in the order
                // their first element appears. Rows therefore come out by expiry and then strike,
                // or by strike alone.
                var cnoSymbols = IsMultiMonth
                                         ? SelectedOptions.OrderBy(x => x.EndDate).ThenBy(x => x.ExecPrice)
                                         : SelectedOptions.OrderBy(x => x.ExecPrice);

                var totesDatas = new ObservableCollection<TQuotesData>();

                // The key includes EndDate in both modes. In single-month mode, two expiries at
                // the same strike still give two rows, both created with a null expiry.
                foreach (var grouping in cnoSymbols.GroupBy(x => new { x.EndDate, x.ExecPrice }))
                {
                    TQuotesData quotesData;
                    if (IsMultiMonth)
                    {
                        // Every member of a group shares its EndDate, so a group without an expiry
                        // is skipped as a whole.
                        var cnoSymbol = grouping.FirstOrDefault(x => x.EndDate.HasValue);
                        if (cnoSymbol == null)
                            continue;

                        quotesData = new TQuotesData(cnoSymbol.ExecPrice, cnoSymbol.EndDate);
                    }
                    else
                    {
                        // A group is never empty, so this always finds an element.
                        var cnoSymbol = grouping.FirstOrDefault();
                        quotesData = new TQuotesData(cnoSymbol.ExecPrice, null);
                    }
                    // Every option in the group goes into the same row, so options with equal
                    // strike and expiry share one row.
                    foreach (var cnoSymbol in grouping)
                    {
                        quotesData.SetCNOSymbol(cnoSymbol);
                    }
                    // A blank TQuotesData row separates months when the last row's expiry month
                    // differs from this row's. The check runs only once two rows exist, and it
                    // compares the month number, not the year.
                    if (IsMultiMonth && totesDatas.Count > 1)
                    {
                        if (totesDatas[totesDatas.Count - 1].EndDate != null && quotesData.EndDate != null)
                        {
                            if (totesDatas[totesDatas.Count - 1].EndDate.Value.Month != quotesData.EndDate.Value.Month)
                            {
                                totesDatas.Add(new TQuotesData());
                            }
                        }
                    }
                    totesDatas.Add(quotesData);
                }

                // The underlying comes from the first selected option, in the caller's order, that
                // has a BasicStk.
                var basicStk = SelectedOptions.Select(x => x.BasicStk).FirstOrDefault(x => x != null);
                if (basicStk != null)
                {
                    UnderlyingSymbol = basicStk;
                    if (UnderlyingSymbol != null)
                        _underlyingSubscribeProxy.SubscribeAsync(UnderlyingSymbol);
                }
                if (UnderlyingSymbol != null && totesDatas.Count != 0)
                {
                    // Picks the row whose strike is nearest the underlying's ClosePrice at this
                    // moment. For a close of 2.63 and strikes 2.5, 2.6 and 2.7, the distances are
                    // 0.13, 0.03 and 0.07, so 2.6 wins; on a tie, the stable OrderBy keeps the
                    // earlier row.
                    var firstOrDefault = totesDatas.OrderBy(x => Math.Abs(x.ExecPrice - UnderlyingSymbol.ClosePrice)).FirstOrDefault();
                    if (firstOrDefault != null)
                        ClosestExecPrice = firstOrDefault.ExecPrice;
                }

                foreach (TQuotesData item in totesDatas)
                {
                    // Every row at that strike is flagged, which in multi-month mode means one row
                    // per expiry. The match uses Equal rather than ==.
                    item.IsJustPrice = item.ExecPrice.Equal(ClosestExecPrice);
                }

                // Assigned only once the collection is complete, so the grid gets all the rows in
                // one change.
                TQuotesDatas = totesDatas;
            }
            // Runs after the lock is released and before the options are subscribed, so the bars
            // are first sized from whatever quote data the options already carry.
            UpdateQtyRate();

            // Old option subscriptions are dropped before the new selection is subscribed; quotes
            // then arrive asynchronously through OptionSubscribeProxyUpdateHandler.
            _optionsSubscribeProxy.UnSubscribeAll();
            _optionsSubscribeProxy.SubscribeAsync(SelectedOptions.ToArray());
        }

        /// <summary>
        /// Pulls theme resources stored under OptionListWindow's full type name, joined to this
        /// window's ResourceKey with an underscore, and copies them into both Resources and
        /// DynamicResource.
        /// </summary>
        protected override void OnResourceLoaded()
        {
            if (Resources != null)
            {
                var DicKey = typeof(OptionListWindow).FullName + "_" + ResourceKey;
                ResourceDictionary resource = ThemeManager.FindResourceDictionaryByKey(DicKey);
                if (resource != null)
                {
                    // ResourceDictionary.Add throws if the key is already present, so this expects
                    // neither dictionary to hold these keys yet.
                    foreach (object c in resource.Keys)
                    {
                        Resources.Add(c, resource[c]);
                        DynamicResource.Add(c, resource[c]);
                    }
                    // The merged dictionaries are added by reference to both targets, not copied.
                    foreach (ResourceDictionary resourcedic in resource.MergedDictionaries)
                    {
                        Resources.MergedDictionaries.Add(resourcedic);
                        DynamicResource.MergedDictionaries.Add(resourcedic);
                    }
                }
            }
        }

        #endregion
        #region 参数设置

        /// <summary>
        /// User config node filled on first activation. It is null until then, and LoadConfig does
        /// nothing while it is null.
        /// </summary>
        SaleCategory MyConfig;

        /// <summary>
        /// 加载客户端配置文件参数
        /// </summary>
        private void LoadConfig()
        {
            if (MyConfig != null)
            {
                // Each setter raises PropertyChanged only when its flag actually changes.
                BuyAreaFlag = MyConfig.BuyAreaCategory;
                SellAreaFlag = MyConfig.SellAreaCategory;
                KnockAreaFlag = MyConfig.KnockAreaCategory;
            }
        }

        /// <summary>
        /// 参数改变处理方法
        /// </summary>
        private void MyConfig_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any config property change reloads all three flags, whichever property changed.
            LoadConfig();
        }

        #endregion

        #region 更新计算方法

        /// <summary>
        /// 报价订阅订阅行情推送事件
        /// </summary>
        /// <param name="o">每一个变化的对象</param>
        /// <param name="updateEventArgs">订阅变化参数</param>
        private void OptionSubscribeProxyUpdateHandler(object o, UpdateEventArgs updateEventArgs)
        {
            // Pushes for anything other than a CNOSymbol are ignored.
            var symbol = o as CNOSymbol;
            if (symbol == null)
                return;
            lock (((ICollection)TQuotesDatas).SyncRoot)
            {
                // An incoming quote is matched to a row by strike price and expiry together, so
                // with several months shown each expiry's row receives its own update. The
                // && binds tighter than ||, so each side is null-checked before its ExecPrice is
                // read.
                TQuotesData quotesData = TQuotesDatas.FirstOrDefault(x => x.CallSymbol != null && symbol.ExecPrice == x.CallSymbol.ExecPrice && symbol.EndDate == x.CallSymbol.EndDate || x.PutSymbol != null && symbol.ExecPrice == x.PutSymbol.ExecPrice && symbol.EndDate == x.PutSymbol.EndDate);
                // A quote with no matching row is dropped, such as one for an option whose group
                // was skipped for lacking an expiry. The bars are still recomputed.
                if (quotesData != null)
                    quotesData.SetCNOSymbol(symbol);
                // Every tick rescales the whole grid, because one row's quantity or delta can
                // change the maximum that all other rows are measured against.
                UpdateQtyRate();
            }
        }

        /// <summary>
        /// Sizes each row's knock-quantity and delta bars against the largest value in the same
        /// column, with calls and puts handled separately.
        /// </summary>
        private void UpdateQtyRate()
        {
            if (TQuotesDatas.Count <= 0)
                return;
            // Call bars are rescaled only when every non-separator row has a call symbol, because
            // the maximum and the loop both dereference CallSymbol. The month separator rows built
            // with the empty TQuotesData constructor are skipped.
            if (TQuotesDatas.All(x => x.CallSymbol != null || x.PutSymbol == null))
            {
                // Delta is taken as an absolute value, so negative deltas are measured by their
                // size.
                var maxKnockQty = TQuotesDatas.Where(x => x.CallSymbol != null).Select(x => x.CallSymbol.KnockQty).Max();
                var maxDelta = TQuotesDatas.Where(x => x.CallSymbol != null).Select(x => Math.Abs(x.CallSymbol.Delta)).Max();

                foreach (TQuotesData item in TQuotesDatas.Where(x => x.CallSymbol != null))
                {
                    // For a ratio r = value/max, the star width is r/(1-r); beside a 1* column
                    // that gives the bar a share of exactly r. With KnockQty 300 and max 1200, r =
                    // 0.25 and the width is 0.333*, and 0.333/1.333 = 0.25. The max row, where 1-r
                    // is 0, and a max of 0 both get 1000*, nearly the whole width; the double cast
                    // keeps integer quantities from truncating.
                    if (maxKnockQty == 0 || 1 - item.CallSymbol.KnockQty / (double)maxKnockQty <= 0)
                        item.CallKnockQtyWidthRate = new GridLength(1000, GridUnitType.Star);
                    else
                        item.CallKnockQtyWidthRate = new GridLength(item.CallSymbol.KnockQty / (double)maxKnockQty / (1 - item.CallSymbol.KnockQty / (double)maxKnockQty), GridUnitType.Star);

                    // Same scaling for delta: an absolute delta of 0.3 against a max of 0.6 gives
                    // r = 0.5 and a width of 1*.
                    if (maxDelta == 0 || 1 - Math.Abs(item.CallSymbol.Delta) / maxDelta <= 0)
                        item.CallDeltaWidthRate = new GridLength(1000, GridUnitType.Star);
                    else
                        item.CallDeltaWidthRate = new GridLength(Math.Abs(item.CallSymbol.Delta) / maxDelta / (1 - Math.Abs(item.CallSymbol.Delta) / maxDelta), GridUnitType.Star);
                }
            }
            // Put bars follow the same rule with the roles swapped: a row with a call but no put
            // blocks the put rescale.
            if (TQuotesDatas.All(x => x.PutSymbol != null || x.CallSymbol == null))
            {
                var maxKnockQty = TQuotesDatas.Where(x => x.PutSymbol != null).Select(x => x.PutSymbol.KnockQty).Max();
                var maxDelta = TQuotesDatas.Where(x => x.PutSymbol != null).Select(x => Math.Abs(x.PutSymbol.Delta)).Max();

                foreach (TQuotesData item in TQuotesDatas.Where(x => x.PutSymbol != null))
                {
                    if (maxKnockQty == 0 || 1 - item.PutSymbol.KnockQty / (double)maxKnockQty <= 0)
                        item.PutKnockQtyWidthRate = new GridLength(1000, GridUnitType.Star);
                    else
                        item.PutKnockQtyWidthRate = new GridLength(item.PutSymbol.KnockQty / (double)maxKnockQty / (1 - item.PutSymbol.KnockQty / (double)maxKnockQty), GridUnitType.Star);

                    if (maxDelta == 0 || 1 - Math.Abs(item.PutSymbol.Delta) / maxDelta <= 0)
                        item.PutDeltaWidthRate = new GridLength(1000, GridUnitType.Star);
                    else
                        item.PutDeltaWidthRate = new GridLength(Math.Abs(item.PutSymbol.Delta) / maxDelta / (1 - Math.Abs(item.PutSymbol.Delta) / maxDelta), GridUnitType.Star);
                }
            }
        }

        #endregion

        /// <summary>
        /// Disposes each quote proxy once and nulls its field, so a repeated OnDispose skips it.
        /// The config handler is removed so the config object no longer holds a reference to this
        /// window.
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();

            if (_optionsSubscribeProxy != null && !_optionsSubscribeProxy.IsDisposed)
            {
                _optionsSubscribeProxy.Dispose();
                _optionsSubscribeProxy = null;
            }

            if (_underlyingSubscribeProxy != null && !_underlyingSubscribeProxy.IsDisposed)
            {
                _underlyingSubscribeProxy.Dispose();
                _underlyingSubscribeProxy = null;
            }
            if (MyConfig != null)
            {
                MyConfig.PropertyChanged -= MyConfig_PropertyChanged;
            }
        }


        #region 命令

        /// <summary>
        /// 双击认购周要执行的动作
        /// </summary>
        public static readonly DependencyProperty CallSymbolDoubleClickCommandProperty
            = DependencyProperty.Register("CallSymbolDoubleClickCommand", typeof(ICommand), typeof(TQuotes), new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        /// <summary>
        /// Run by the grid's double-click handler for call-side columns; the constructor sets it to
        /// DefaultCallSymbolDoubleClickCommand.
        /// </summary>
        public ICommand CallSymbolDoubleClickCommand
        {
            get { return (ICommand)GetValue(CallSymbolDoubleClickCommandProperty); }
            set { SetValue(CallSymbolDoubleClickCommandProperty, value); }
        }

        /// <summary>
        /// Returns a new command on each read. It ignores events that are already handled and opens
        /// the tendency window for SelectedTQuotesData's call, rather than for the row under the
        /// clicked cell.
        /// </summary>
        public ICommand DefaultCallSymbolDoubleClickCommand
        {
            get
            {
                return new DelegateCommand<object, MouseButtonEventArgs>(
                        (s, e) =>
                        {
                            if (e.Handled)
                                return;
                            if (SelectedTQuotesData != null && SelectedTQuotesData.CallSymbol != null)
                            {
                                SymbolTendencyWindow.Show(SelectedTQuotesData.CallSymbol, Window);
                            }
                        });

            }
        }
        /// <summary>
        /// 双击认沽周要执行的动作
        /// </summary>
        public static readonly DependencyProperty PutSymbolDoubleClickCommandProperty
            = DependencyProperty.Register("PutSymbolDoubleClickCommand", typeof(ICommand), typeof(TQuotes), new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        /// <summary>
        /// Run by the grid's double-click handler for put-side columns; the constructor sets it to
        /// DefaultPutSymbolDoubleClickCommand.
        /// </summary>
        public ICommand PutSymbolDoubleClickCommand
        {
            get { return (ICommand)GetValue(PutSymbolDoubleClickCommandProperty); }
            set { SetValue(PutSymbolDoubleClickCommandProperty, value); }
        }

        /// <summary>
        /// Put counterpart of DefaultCallSymbolDoubleClickCommand; a selected row without a put
        /// does nothing.
        /// </summary>
        public ICommand DefaultPutSymbolDoubleClickCommand
        {
            get
            {
                return new DelegateCommand<object, MouseButtonEventArgs>(
                        (s, e) =>
                        {
                            if (e.Handled)
                                return;
                            if (SelectedTQuotesData != null && SelectedTQuotesData.PutSymbol != null)
                            {
                                SymbolTendencyWindow.Show(SelectedTQuotesData.PutSymbol, Window);
                            }
                        });
            }
        }

        /// <summary>
        /// 下认购权证成交订单
        /// </summary>
        public static readonly DependencyProperty CallKnockOrderProperty
            = DependencyProperty.Register("CallKnockOrder", typeof(ICommand), typeof(TQuotes), new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        /// <summary>
        /// The constructor sets this to DefaultCallKnockOrder, and a binding or setter can replace
        /// it.
        /// </summary>
        public ICommand CallKnockOrder
        {
            get { return (ICommand)GetValue(CallKnockOrderProperty); }
            set { SetValue(CallKnockOrderProperty, value); }
        }

        /// <summary>
        /// Passes the command parameter unchanged to OrderWindow.Show, along with the selected
        /// call's ServerCode and BSArea.BuyArea. Without a selected row or call symbol it does
        /// nothing.
        /// </summary>
        public ICommand DefaultCallKnockOrder
        {
            get
            {
                return new DelegateCommand<double>(
                        (cc) =>
                        {
                            if (SelectedTQuotesData == null)
                                return;
                            if (SelectedTQuotesData.CallSymbol != null)
                            {
                                OrderWindow.Show(SelectedTQuotesData.CallSymbol.ServerCode, cc, true, BSArea.BuyArea, this);
                            }
                        });
            }
        }

        /// <summary>
        /// 下认沽权证成交订单
        /// </summary>
        public static readonly DependencyProperty PutKnockOrderProperty
            = DependencyProperty.Register("PutKnockOrder", typeof(ICommand), typeof(TQuotes), new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        public ICommand PutKnockOrder
        {
            get { return (ICommand)GetValue(PutKnockOrderProperty); }
            set { SetValue(PutKnockOrderProperty, value); }
        }
        /// <summary>
        /// Same as DefaultCallKnockOrder, but uses the selected row's put.
        /// </summary>
        public ICommand DefaultPutKnockOrder
        {
            get
            {
                return new DelegateCommand<double>(
                        (cc) =>
                        {
                            if (SelectedTQuotesData == null)
                                return;
                            if (SelectedTQuotesData.PutSymbol != null)
                            {
                                OrderWindow.Show(SelectedTQuotesData.PutSymbol.ServerCode, cc, true, BSArea.BuyArea, this);
                            }
                        });
            }
        }

        /// <summary>
        ///下认购权证买入订单
        /// </summary>
        public static readonly DependencyProperty CallBuyOrderProperty
            = DependencyProperty.Register("CallBuyOrder", typeof(ICommand), typeof(TQuotes), new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        public ICommand CallBuyOrder
        {
            get { return (ICommand)GetValue(CallBuyOrderProperty); }
            set { SetValue(CallBuyOrderProperty, value); }
        }

        /// <summary>
        /// Opens the order window for the selected row's call, with the command parameter and
        /// BSArea.SellArea.
        /// </summary>
        public ICommand DefaultCallBuyOrder
        {
            get
            {
                return new DelegateCommand<double>(
                        (cc) =>
                        {
                            if (SelectedTQuotesData == null)
                                return;
                            if (SelectedTQuotesData.CallSymbol != null)
                            {
                                OrderWindow.Show(SelectedTQuotesData.CallSymbol.ServerCode, cc, true, BSArea.SellArea, this);
                            }
                        });
            }
        }

        /// <summary>
        ///下认购权证卖出订单
        /// </summary>
        public static readonly DependencyProperty CallSellOrderProperty
            = DependencyProperty.Register("CallSellOrder", typeof(ICommand), typeof(TQuotes), new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        public ICommand CallSellOrder
        {
            get { return (ICommand)GetValue(CallSellOrderProperty); }
            set { SetValue(CallSellOrderProperty, value); }
        }
        /// <summary>
        /// Makes the same OrderWindow.Show call as DefaultCallBuyOrder, also with BSArea.SellArea.
        /// </summary>
        public ICommand DefaultCallSellOrder
        {
            get
            {
                return new DelegateCommand<double>(
                        (cc) =>
                        {
                            if (SelectedTQuotesData == null)
                                return;
                            if (SelectedTQuotesData.CallSymbol != null)
                            {
                                OrderWindow.Show(SelectedTQuotesData.CallSymbol.ServerCode, cc, true, BSArea.SellArea, this);
                            }
                        });
            }
        }


        /// <summary>
        ///下认沽权证买入订单
        /// </summary>
        public static readonly DependencyProperty PutBuyOrderProperty
            = DependencyProperty.Register("PutBuyOrder", typeof(ICommand), typeof(TQuotes), new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        public ICommand PutBuyOrder
        {
            get { return (ICommand)GetValue(PutBuyOrderProperty); }
            set { SetValue(PutBuyOrderProperty, value); }
        }

        /// <summary>
        /// Put counterpart of DefaultCallBuyOrder; it reads the selected row's PutSymbol.
        /// </summary>
        public ICommand DefaultPutBuyOrder
        {
            get
            {
                return new DelegateCommand<double>(
                        (cc) =>
                        {
                            if (SelectedTQuotesData == null)
                                return;
                            if (SelectedTQuotesData.PutSymbol != null)
                            {
                                OrderWindow.Show(SelectedTQuotesData.PutSymbol.ServerCode, cc, true, BSArea.SellArea, this);
                            }
                        });
            }
        }

        /// <summary>
        ///下认沽权证卖出订单
        /// </summary>
        public static readonly DependencyProperty PutSellOrderProperty
            = DependencyProperty.Register("PutSellOrder", typeof(ICommand), typeof(TQuotes), new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        public ICommand PutSellOrder
        {
            get { return (ICommand)GetValue(PutSellOrderProperty); }
            set { SetValue(PutSellOrderProperty, value); }
        }
        /// <summary>
        /// Put counterpart of DefaultCallSellOrder; without a selected row or put it does nothing.
        /// </summary>
        public ICommand DefaultPutSellOrder
        {
            get
            {
                return new DelegateCommand<double>(
                        (cc) =>
                        {
                            if (SelectedTQuotesData == null)
                                return;
                            if (SelectedTQuotesData.PutSymbol != null)
                            {
                                OrderWindow.Show(SelectedTQuotesData.PutSymbol.ServerCode, cc, true, BSArea.SellArea, this);
                            }
                        });
            }
        }
        #endregion
    }
}
