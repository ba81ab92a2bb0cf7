/*
 * Shows a call/put quote board for a set of options: apart from blank separator rows in
 * multi-month mode, each row pairs the options that share an expiry and strike, with bar widths
 * scaled to traded quantity and delta, and the strike nearest the underlying's price is flagged.
 * SelectedOptionsChangedHandler rebuilds the rows under the collection's SyncRoot lock, then
 * re-resolves and resubscribes the underlying and resubscribes all selected options.
 * OptionSubscribeProxyUpdateHandler then routes each pushed option quote back into its row under
 * the same lock, and both paths finish with UpdateQtyRate. Order, chart and key actions work on
 * SelectedOptionQuotationData. The constructor installs default commands that callers may replace
 * through the command properties. Configuration and the option setting are read only on first
 * activation, where the rebuild handler is also attached and run once; OnDispose releases both
 * subscription proxies and the config listener.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Cubic.Business;
using Cubic.Config;
using Cubic.Config.User;
using Cubic.CommonComponents;
using Cubic.Quotation;
using Cubic.Wizard;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;
using Cubic.GlobalInfo;

namespace Cubic.OptionQuotationWindow
{
    /// <summary>
    /// OptionQuotation.xaml 的交互逻辑
    /// </summary>
    public class OptionQuotation : WindowBase
    {
        #region 从配置文件来的信息

        /// <summary>
        /// User configuration node, filled by ConfigTool in OnFirstActived; it stays null before
        /// then, which is why LoadConfig and OnDispose check it.
        /// </summary>
        private SaleCategory MyConfig;

        #endregion

        #region 依赖属性

        /// <summary>
        /// Chooses between one-expiry and multi-expiry layout; SelectedOptionsChangedHandler reads
        /// it on each rebuild to pick the sort order, whether rows carry an end date, and whether
        /// blank rows separate months.
        /// </summary>
        public static readonly DependencyProperty IsMultiMonthProperty = DependencyProperty.Register(
            "IsMultiMonth", 
            typeof(bool), 
            typeof(OptionQuotation), 
            new FrameworkPropertyMetadata(
                false, 
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, 
                ControlBase.DefaultPropertyChangedCallback));

        public bool IsMultiMonth
        {
            get { return (bool)GetValue(IsMultiMonthProperty); }
            set { SetValue(IsMultiMonthProperty, value); }
        }

        public event PropertyChangedHandler IsMultiMonthChanged;

        #endregion

        #region 对应底层资讯

        /// <summary>
        /// Underlying of the displayed options, resolved from the first selected option with a
        /// non-null BasicStk; the rebuild replaces it only when a different object arrives, and
        /// each replacement moves _underlyingSubscribeProxy to it.
        /// </summary>
        private SymbolBase _underlyingSymbol;

        public SymbolBase UnderlyingSymbol
        {
            get { return _underlyingSymbol; }
            set
            {
                // Re-setting the same object raises no PropertyChanged.
                if (_underlyingSymbol == value)
                {
                    return;
                }

                _underlyingSymbol = value;
                OnPropertyChanged("UnderlyingSymbol");
            }
        } 

        /// <summary>
        /// 标的代码 entered on the view: the board lists that underlying's options.
        /// </summary>
        public string UnderlyingID
        {
            // Reads back from the resolved underlying, not from the last value written, so it
            // stays null until a rebuild has found an underlying for the chosen options.
            get { return UnderlyingSymbol == null ? null : UnderlyingSymbol.ServerCode; }
            // Selects every CNOSymbol in the quotation center whose BasicStkId equals the value;
            // an ID matching nothing yields an empty list, which SelectedOptionsChangedHandler
            // treats like no selection and clears the board.
            set { SelectedOptions = QuotationCenter.QuotCenter.AllSymbols.OfType<CNOSymbol>().Where(x => x.BasicStkId == value).ToList(); }
        }

        #endregion

        #region 选中的选择权
		
        /// <summary>
		/// Identifies the <see cref="SelectedOptions"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SelectedOptionsProperty = DependencyProperty.Register(
			"SelectedOptions", 
			typeof(List<CNOSymbol>), 
			typeof(OptionQuotation), 
			new FrameworkPropertyMetadata(
				null, 
				FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, 
				ControlBase.DefaultPropertyChangedCallback));

		/// <summary>
		/// Raw option list behind the board, in any order; the rebuild sorts and groups a copy and
		/// leaves this list as given.
		/// </summary>
		public List<CNOSymbol> SelectedOptions
		{
			get { return (List<CNOSymbol>)GetValue(SelectedOptionsProperty); }
			set { SetValue(SelectedOptionsProperty, value); }
		}

		/// <summary>
		/// OnFirstActived attaches the rebuild handler to this event.
		/// </summary>
		public event PropertyChangedHandler SelectedOptionsChanged;

        /// <summary>
        /// Identifies the <see cref="SelectedOptionQuotationData"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedOptionQuotationDataProperty = DependencyProperty.Register("SelectedOptionQuotationData", typeof(OptionQuotationData), typeof(OptionQuotation), new PropertyMetadata());

        /// <summary>
        /// Row the order and chart commands act on; each of them returns without acting while it is
        /// null.
        /// </summary>
        public OptionQuotationData SelectedOptionQuotationData
        {
            get { return (OptionQuotationData)GetValue(SelectedOptionQuotationDataProperty); }
            set { this.SetValue(SelectedOptionQuotationDataProperty, value); }
        }

        /// <summary>
        /// The buy, sell and knock area flags are copied from MyConfig by LoadConfig and refreshed
        /// whenever the config raises PropertyChanged.
        /// </summary>
        private char _buyAreaFlag;

        public char BuyAreaFlag
        {
            get { return _buyAreaFlag; }
            set
            {
                if (_buyAreaFlag == value)
                {
                    return;
                }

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
                {
                    return;
                }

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
                {
                    return;
                }

                _konckAreaFlag = value;
                OnPropertyChanged("KnockAreaFlag");
            }
        } 
	
        #endregion

        #region OptionQuotationDatas

        /// <summary>
        /// Rows shown on the board, in sort order; SelectedOptionsChangedHandler and
        /// OptionSubscribeProxyUpdateHandler lock its ICollection.SyncRoot while they change it.
        /// </summary>
        private ObservableCollection<OptionQuotationData> _tQuotesDatas = new ObservableCollection<OptionQuotationData>();

        public ObservableCollection<OptionQuotationData> OptionQuotationDatas
        {
            get { return this._tQuotesDatas; }
            set
            {
                // Replacing the collection also replaces the object both handlers lock on.
                if (this._tQuotesDatas == value)
                {
                    return;
                }

                this._tQuotesDatas = value;
                this.OnPropertyChanged("OptionQuotationDatas");
            }
        }
        #endregion

        #region ClosestExecPrice

        /// <summary>
        /// 最接近大盤價的履約價
        /// </summary>
        private double _closestExecPrice;

        /// <summary>
        /// Strike with the smallest distance to the underlying's ClosePrice, or 0 when there is no
        /// underlying or no rows; recomputed on every rebuild but not on quote updates.
        /// </summary>
        public double ClosestExecPrice
        {
            get { return _closestExecPrice; }
            set
            {
                if (_closestExecPrice == value)
                {
                    return;
                }

                _closestExecPrice = value;
                OnPropertyChanged("ClosestExecPrice");
            }
        }
        #endregion

        #region 選擇權設定值

        /// <summary>
        /// Taken once from QuotationCenter on first activation; this class only exposes it.
        /// </summary>
        private OptionSetting _optionSetting;

        public OptionSetting OptionSetting
        {
            get { return _optionSetting; }
            set
            {
                if (this._optionSetting == value)
                {
                    return;
                }

                this._optionSetting = value;
                this.OnPropertyChanged("OptionSetting");
            }
        }
        #endregion


        #region FirstCNOSymbol

        /// <summary>
        /// 第一个選擇權
        /// </summary>
        private CNOSymbol firstCNOSymbol;

        /// <summary>
        /// First element of SelectedOptions as given, taken before sorting, so it need not be the
        /// lowest strike or the nearest expiry.
        /// </summary>
        public CNOSymbol FirstCNOSymbol
        {
            get { return this.firstCNOSymbol; }
            set
            {
                if (this.firstCNOSymbol == value)
                {
                    return;
                }

                this.firstCNOSymbol = value;
                this.OnPropertyChanged("FirstCNOSymbol");
            }
        }
        #endregion

        #region CallSymbolDoubleClickCommand

        /// <summary>
        /// Identifies the <see cref="CallSymbolDoubleClickCommand"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CallSymbolDoubleClickCommandProperty = DependencyProperty.Register(
            "CallSymbolDoubleClickCommand",
            typeof(ICommand),
            typeof(OptionQuotation),
            new FrameworkPropertyMetadata(
                ControlBase.DefaultControlCommandChangedCallback
                ));

        /// <summary>
        /// The grid's mouse handler executes whatever command is stored here for call-side cells;
        /// the constructor puts DefaultCallSymbolDoubleClickCommand in it.
        /// </summary>
        public ICommand CallSymbolDoubleClickCommand
        {
            get { return (ICommand)GetValue(CallSymbolDoubleClickCommandProperty); }
            set { SetValue(CallSymbolDoubleClickCommandProperty, value); }
        } 
        #endregion

        #region DefaultCallSymbolDoubleClickCommand

        /// <summary>
        /// Builds a new command object on every read; the constructor reads it once and stores that
        /// instance.
        /// </summary>
        public ICommand DefaultCallSymbolDoubleClickCommand
        {
            get {
                return new DelegateCommand<object, MouseButtonEventArgs>((s, e) =>
                {
                    // Skips events another handler has already marked handled.
                    if (e.Handled)
                    {
                        return;
                    }

                    // Nothing to chart when no row is selected or the selected row has no call.
                    if (SelectedOptionQuotationData == null || SelectedOptionQuotationData.CallSymbol == null)
                    {
                        return;
                    }

                    // Opens the chart window for the call, passing the hosting Window.
                    SymbolTendencyWindow.Show(SelectedOptionQuotationData.CallSymbol, Window);
                });
            }
        }
        #endregion

        #region PutSymbolDoubleClickCommand

        /// <summary>
        /// Identifies the <see cref="PutSymbolDoubleClickCommand"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PutSymbolDoubleClickCommandProperty = DependencyProperty.Register(
            "PutSymbolDoubleClickCommand",
            typeof(ICommand),
            typeof(OptionQuotation),
            new FrameworkPropertyMetadata(
                ControlBase.DefaultControlCommandChangedCallback
                ));

        public ICommand PutSymbolDoubleClickCommand
        {
            get { return (ICommand)GetValue(PutSymbolDoubleClickCommandProperty); }
            set { SetValue(PutSymbolDoubleClickCommandProperty, value); }
        } 
        #endregion

        #region DefaultPutSymbolDoubleClickCommand

        /// <summary>
        /// Mirror of DefaultCallSymbolDoubleClickCommand for the put side of the selected row.
        /// </summary>
        public ICommand DefaultPutSymbolDoubleClickCommand
        {
            get
            {
                return new DelegateCommand<object, MouseButtonEventArgs>((s, e) =>
                {
                    if (e.Handled)
                    {
                        return;
                    }

                    if (SelectedOptionQuotationData == null || SelectedOptionQuotationData.PutSymbol == null)
                    {
                        return;
                    }

                    SymbolTendencyWindow.Show(SelectedOptionQuotationData.PutSymbol, Window);
                });
            }
        }
        #endregion

        #region CallKnockOrder

        /// <summary>
        /// Identifies the <see cref="CallKnockOrder"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CallKnockOrderProperty = DependencyProperty.Register(
            "CallKnockOrder",
            typeof(ICommand),
            typeof(OptionQuotation),
            new FrameworkPropertyMetadata(
                ControlBase.DefaultControlCommandChangedCallback
                ));

        /// <summary>
        /// Order commands take the price as their double parameter and pass it straight to
        /// OrderWindow.Show together with the selected row's call or put and the area.
        /// </summary>
        public ICommand CallKnockOrder
        {
            get { return (ICommand)GetValue(CallKnockOrderProperty); }
            set { SetValue(CallKnockOrderProperty, value); }
        } 
        #endregion

        #region DefaultCallKnockOrder

        /// <summary>
        /// Opens an order window in the knock area for the selected row's call at the given price;
        /// with no row or no call it does nothing.
        /// </summary>
        public ICommand DefaultCallKnockOrder
        {
            get
            {
                return new DelegateCommand<double>(cc =>
                {
                    if (SelectedOptionQuotationData == null)
                    {
                        return;
                    }

                    if (SelectedOptionQuotationData.CallSymbol != null)
                    {
                        OrderWindow.Show(
                            SelectedOptionQuotationData.CallSymbol.ServerCode,
                            cc,
                            true,
                            BSArea.KnockArea,
                            this);
                    }
                });
            }
        }
        #endregion

        #region PutKnockOrder

        /// <summary>
        /// Identifies the <see cref="PutKnockOrder"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PutKnockOrderProperty = DependencyProperty.Register(
            "PutKnockOrder",
            typeof(ICommand),
            typeof(OptionQuotation),
            new FrameworkPropertyMetadata(
                ControlBase.DefaultControlCommandChangedCallback
                ));

        public ICommand PutKnockOrder
        {
            get { return (ICommand)GetValue(PutKnockOrderProperty); }
            set { SetValue(PutKnockOrderProperty, value); }
        } 
        #endregion

        #region DefaultPutKnockOrder

        /// <summary>
        /// Same as DefaultCallKnockOrder, but for the selected row's put.
        /// </summary>
        public ICommand DefaultPutKnockOrder
        {
            get
            {
                return new DelegateCommand<double>(cc =>
                {
                    if (SelectedOptionQuotationData == null)
                    {
                        return;
                    }

                    if (SelectedOptionQuotationData.PutSymbol != null)
                    {
                        OrderWindow.Show(
                            SelectedOptionQuotationData.PutSymbol.ServerCode,
                            cc,
                            true,
                            BSArea.KnockArea,
                            this);
                    }
                });
            }
        }
        #endregion

        #region CallBuyOrder

        /// <summary>
        /// Identifies the <see cref="CallBuyOrder"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CallBuyOrderProperty = DependencyProperty.Register(
            "CallBuyOrder",
            typeof(ICommand),
            typeof(OptionQuotation),
            new FrameworkPropertyMetadata(
                ControlBase.DefaultControlCommandChangedCallback
                ));

        public ICommand CallBuyOrder
        {
            get { return (ICommand)GetValue(CallBuyOrderProperty); }
            set { SetValue(CallBuyOrderProperty, value); }
        } 
        #endregion

        #region DefaultCallBuyOrder

        /// <summary>
        /// Same pattern as DefaultCallKnockOrder, but in the buy area.
        /// </summary>
        public ICommand DefaultCallBuyOrder
        {
            get
            {
                return new DelegateCommand<double>(cc =>
                {
                    if (SelectedOptionQuotationData == null)
                    {
                        return;
                    }

                    if (SelectedOptionQuotationData.CallSymbol != null)
                    {
                        OrderWindow.Show(
                            SelectedOptionQuotationData.CallSymbol.ServerCode,
                            cc,
                            true,
                            BSArea.BuyArea,
                            this);
                    }
                });
            }
        }

        #endregion

        #region CallSellOrder

        /// <summary>
        /// Identifies the <see cref="CallSellOrder"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CallSellOrderProperty = DependencyProperty.Register(
            "CallSellOrder",
            typeof(ICommand),
            typeof(OptionQuotation),
            new FrameworkPropertyMetadata(
                ControlBase.DefaultControlCommandChangedCallback
                ));

        public ICommand CallSellOrder
        {
            get { return (ICommand)GetValue(CallSellOrderProperty); }
            set { SetValue(CallSellOrderProperty, value); }
        } 
        #endregion

        #region DefaultCallSellOrder

        /// <summary>
        /// Call order in the sell area, with the same null checks.
        /// </summary>
        public ICommand DefaultCallSellOrder
        {
            get
            {
                return new DelegateCommand<double>(cc =>
                {
                    if (SelectedOptionQuotationData == null)
                    {
                        return;
                    }

                    if (SelectedOptionQuotationData.CallSymbol != null)
                    {
                        OrderWindow.Show(
                             SelectedOptionQuotationData.CallSymbol.ServerCode,
                             cc,
                             true,
                             BSArea.SellArea,
                             this);
                    }
                });
            }
        }

        #endregion

        #region PutBuyOrder

        /// <summary>
        /// Identifies the <see cref="PutBuyOrder"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PutBuyOrderProperty = DependencyProperty.Register(
            "PutBuyOrder",
            typeof(ICommand),
            typeof(OptionQuotation),
            new FrameworkPropertyMetadata(
                ControlBase.DefaultControlCommandChangedCallback
                ));

        public ICommand PutBuyOrder
        {
            get { return (ICommand)GetValue(PutBuyOrderProperty); }
            set { SetValue(PutBuyOrderProperty, value); }
        } 
        #endregion

        #region DefaultPutBuyOrder

        /// <summary>
        /// Put order in the buy area; does nothing when the row has no put.
        /// </summary>
        public ICommand DefaultPutBuyOrder
        {
            get
            {
                return new DelegateCommand<double>(cc =>
                {
                    if (SelectedOptionQuotationData == null)
                    {
                        return;
                    }

                    if (SelectedOptionQuotationData.PutSymbol != null)
                    {
                        OrderWindow.Show(
                            SelectedOptionQuotationData.PutSymbol.ServerCode,
                            cc,
                            true,
                            BSArea.BuyArea,
                            this);
                    }
                });
            }
        }
        #endregion

        #region PutSellOrder

        /// <summary>
        /// Identifies the <see cref="PutSellOrder"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PutSellOrderProperty = DependencyProperty.Register(
            "PutSellOrder",
            typeof(ICommand),
            typeof(OptionQuotation),
            new FrameworkPropertyMetadata(
                ControlBase.DefaultControlCommandChangedCallback
                ));

        public ICommand PutSellOrder
        {
            get { return (ICommand)GetValue(PutSellOrderProperty); }
            set { SetValue(PutSellOrderProperty, value); }
        } 
        #endregion

        #region DefaultPutSellOrder

        /// <summary>
        /// Put order in the sell area; does nothing when the row has no put.
        /// </summary>
        public ICommand DefaultPutSellOrder
        {
            get
            {
                return new DelegateCommand<double>(cc =>
                {
                    if (SelectedOptionQuotationData == null)
                    {
                        return;
                    }

                    if (SelectedOptionQuotationData.PutSymbol != null)
                    {
                        OrderWindow.Show(
                             SelectedOptionQuotationData.PutSymbol.ServerCode,
                             cc,
                             true,
                             BSArea.SellArea,
                             this);
                    }
                });
            }
        }
        #endregion

        #region SubscribeProxy

        /// <summary>
        /// Represents the target stocks under monitoring.
        /// </summary>
        private SubscribeProxy _underlyingSubscribeProxy = new SubscribeProxy(new[] {
            SymbolField.SellPrice1,
            SymbolField.BuyPrice1,
            SymbolField.KnockPrice,
            SymbolField.KnockQty
            });

        /// <summary>
        /// Carries the selected options' quotes for the same four fields; its Init and Update both
        /// go to OptionSubscribeProxyUpdateHandler, while this class attaches no handlers to the
        /// underlying proxy.
        /// </summary>
        private SubscribeProxy _optionsSubscribeProxy = new SubscribeProxy(new[] {
            SymbolField.SellPrice1,
            SymbolField.BuyPrice1,
            SymbolField.KnockPrice,
            SymbolField.KnockQty
            });

        #endregion

        #region Constructor

        /// <summary>
        /// Loads the XAML first, since the grid named Dg is looked up afterwards; then it wires the
        /// option feed and installs the default commands, which a caller may overwrite later
        /// through the command properties.
        /// </summary>
        public OptionQuotation()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("OptionQuotation.xaml", UriKind.Relative));
            // Init and Update share one handler, so the first snapshot and later pushes reach the
            // rows the same way.
            _optionsSubscribeProxy.Init = OptionSubscribeProxyUpdateHandler;
            _optionsSubscribeProxy.Update = OptionSubscribeProxyUpdateHandler;

            this.CallSymbolDoubleClickCommand = this.DefaultCallSymbolDoubleClickCommand;
            this.PutSymbolDoubleClickCommand = this.DefaultPutSymbolDoubleClickCommand;

            this.CallBuyOrder = this.DefaultCallBuyOrder;
            this.CallSellOrder = this.DefaultCallSellOrder;
            this.CallKnockOrder = this.DefaultCallKnockOrder;
            this.PutBuyOrder = this.DefaultPutBuyOrder;
            this.PutSellOrder = this.DefaultPutSellOrder;
            this.PutKnockOrder = this.DefaultPutKnockOrder;

            // These grid handlers are attached once and never detached in this class.
            var dataGrid = GetElementByName<DataGrid>("Dg");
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
            // Climbs from the clicked element to its DataGridCell; clicks on headers or empty grid
            // space have no cell and are ignored.
            var cell = e.OriginalSource is DependencyObject ? ((DependencyObject)e.OriginalSource).TryFindParentWPF<DataGridCell>() : null;
            if (cell == null)
                return;
            // IndexOf works on the Columns collection, whose order stays fixed when the user drags
            // columns, so the split below follows the declared column order.
            int column = ((DataGrid)sender).Columns.IndexOf(cell.Column);
            // Index 5 is the dividing column and runs no command: a click in column 2 runs the
            // call command, a click in column 7 the put command.
            ICommand command = column < 5 ? CallSymbolDoubleClickCommand : column > 5 ? PutSymbolDoubleClickCommand : null;
            // Sender and event arguments are handed over packed in an object array.
            if (command != null)
                command.Execute(new object[] { sender, e });
        }

        /// <summary>
        /// Enter on the grid opens the chart for the selected row's call only; there is no keyboard
        /// path to the put chart here.
        /// </summary>
        void dataGrid_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key != Key.Return)
            {
                return;
            }

            if (SelectedOptionQuotationData == null)
            {
                return;
            }

            // e.Handled is never set, so Enter still reaches the grid's own key handling after the
            // chart opens.
            if (SelectedOptionQuotationData.CallSymbol != null)
            {
                SymbolTendencyWindow.Show(SelectedOptionQuotationData.CallSymbol, Window);
            }
        }

        #endregion

        #region Life Circle

        /// <summary>
        /// Setup waits for first activation rather than the constructor; the rebuild handler is
        /// attached only here, so a selection made earlier is picked up by the direct call at the
        /// end.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();

            //加载配置，监听配置发生变化
            ConfigTool.GetNodeInUserConfig(out MyConfig);
            // The listener is attached before LoadConfig so later config edits keep the flags
            // current; OnDispose detaches it.
            MyConfig.PropertyChanged += MyConfig_PropertyChanged;
            LoadConfig();

            //获取选择权的设置参数
            OptionSetting = QuotationCenter.QuotCenter.OptionSetting;

            this.SelectedOptionsChanged += SelectedOptionsChangedHandler;
            // Builds the board for whatever SelectedOptions already holds, since it may have been
            // set before the handler was attached.
            this.SelectedOptionsChangedHandler();
        }

        /// <summary>
        /// 用户界面重新加载后执行，适用于引用其他用户界面的事件绑定
        /// </summary>
        protected override void OnResourceLoaded()
        {
            // Merges a theme dictionary keyed by OptionListWindow's full type name plus
            // ResourceKey into both Resources and DynamicResource: plain keys one by one, merged
            // dictionaries by reference.
            if (Resources != null)
            {
                var key = typeof(OptionListWindow).FullName + "_" + ResourceKey;
                var resource = ThemeManager.FindResourceDictionaryByKey(key);
                if (resource != null)
                {
                    foreach (var item in resource.Keys)
                    {
                        Resources.Add(item, resource[item]);
                        DynamicResource.Add(item, resource[item]);
                    }

                    foreach (ResourceDictionary mergeResource in resource.MergedDictionaries)
                    {
                        Resources.MergedDictionaries.Add(mergeResource);
                        DynamicResource.MergedDictionaries.Add(mergeResource);
                    }
                }
            }
        }
        #endregion

        #region Handler

        /// <summary>
        /// Rebuilds the whole board from SelectedOptions: rows under the lock, then the underlying,
        /// the closest strike, bar widths, option resubscription and the near-the-money flag, in
        /// that order; UpdateQtyRate needs the finished rows, and IsJustPrice needs the final
        /// UnderlyingSymbol.
        /// </summary>
        private void SelectedOptionsChangedHandler()
        {
            // Shares the lock with OptionSubscribeProxyUpdateHandler, so a quote update cannot
            // look up rows while the list is half rebuilt.
            lock (((ICollection)OptionQuotationDatas).SyncRoot)
            {
                //每次都先清空资料
                OptionQuotationDatas.Clear();

                // Null or empty selection: stop the underlying feed, zero the derived values and
                // return before the later steps, leaving the board empty.
                if (SelectedOptions == null || !SelectedOptions.Any())
                {
                    _underlyingSubscribeProxy.UnSubscribeAll();
                    UnderlyingSymbol = null;
                    ClosestExecPrice = 0;
                    return;
                }
                // Taken from the unsorted list.
                this.FirstCNOSymbol = SelectedOptions.FirstOrDefault();
                //寻找用户选择的数据
                var selectedOptions = IsMultiMonth ?
                                            SelectedOptions.OrderBy(x => x.EndDate).ThenBy(x => x.ExecPrice).ToList() :
                                            SelectedOptions.OrderBy(x => x.ExecPrice).ToList();
                //寻找同履约价但不同类型的资料
                var grps = selectedOptions.GroupBy(x => new { x.EndDate, x.ExecPrice });
                // Groups come out in the order their first member appears, so rows follow the sort
                // above. The key is always end date plus strike, even in single-month mode: a 2.5
                // strike listed for two months gives two rows, both with strike 2.5 and no end
                // date.
                foreach (var grp in grps)
                {
                    OptionQuotationData optionQuotationData;
                    if (IsMultiMonth)
                    {
                        // The row takes its strike and end date from the first group member that
                        // has an end date.
                        var symbol = grp.FirstOrDefault(x => x.EndDate != null);
                       optionQuotationData = new OptionQuotationData(symbol.ExecPrice, symbol.EndDate);
                    }
                    else
                    {
                       // Single-month rows are built with a null end date.
                       optionQuotationData = new OptionQuotationData(grp.FirstOrDefault().ExecPrice, null);
                    }
                    
                    foreach (var symbol in grp)
                    {
                        // Each member of the group is handed to the same row.
                        optionQuotationData.SetCNOSymbol(symbol);
                    }
                    //跨月需要加一行空数据
                    if (IsMultiMonth && OptionQuotationDatas.Count > 1
                        && OptionQuotationDatas[OptionQuotationDatas.Count - 1].EndDate != null && optionQuotationData.EndDate != null
                        && OptionQuotationDatas[OptionQuotationDatas.Count - 1].EndDate.Value.Month != optionQuotationData.EndDate.Value.Month)
                    {
                        // A blank row goes in when the last row's month differs from this row's;
                        // the check needs at least two rows already and compares Month numbers
                        // only. With rows Mar 2.4 and Mar 2.5 in place, an Apr 2.4 row is preceded
                        // by one blank row.
                        OptionQuotationDatas.Add(new OptionQuotationData());
                    }
                    OptionQuotationDatas.Add(optionQuotationData);
                }
            }

            //寻找底层资产
            var underlyingSymbol = SelectedOptions.Select(x => x.BasicStk).FirstOrDefault(x => !ReferenceEquals(x, null));
            // Reference comparison: the underlying is resubscribed only when a different object
            // arrives. The closest strike is recomputed on every rebuild of the rows.
            if (!ReferenceEquals(UnderlyingSymbol, underlyingSymbol))
            {
                // The old underlying's feed is dropped before the field changes, even when the new
                // value is null.
                _underlyingSubscribeProxy.UnSubscribeAll();

                UnderlyingSymbol = underlyingSymbol;

                //如果有对应的已属订阅列表
				if (UnderlyingSymbol != null)
				{
					// Subscribes asynchronously; the ClosePrice and last price read below come
					// from the symbol as it stands now.
					_underlyingSubscribeProxy.SubscribeAsync(UnderlyingSymbol);
				}                
            }
                if (UnderlyingSymbol != null && OptionQuotationDatas.Count > 0)
                {
                    // OrderBy is stable, so on a tie the earlier row wins. Example: ClosePrice
                    // 2.52 with strikes 2.45, 2.50 and 2.55 gives distances 0.07, 0.02 and 0.03,
                    // so 2.50 is chosen.
                    ClosestExecPrice = OptionQuotationDatas.OrderBy(x => Math.Abs(x.ExecPrice - UnderlyingSymbol.ClosePrice)).FirstOrDefault().ExecPrice;
                }
                else
                {
                    ClosestExecPrice = 0;
                }

            // Runs after the rows exist so bar widths start from the current quantities and
            // deltas.
            UpdateQtyRate();

            // The whole option set is dropped and subscribed again, so the feed matches the new
            // selection even when it shrank.
            _optionsSubscribeProxy.UnSubscribeAll();
            _optionsSubscribeProxy.SubscribeAsync(this.SelectedOptions.ToArray());

            //当底层安全一旦被取得，选出其中与大盘价最相近的行权价，并将其圈选，增加使用者的可视效果
            if (UnderlyingSymbol != null)
            {
                // Uses the last price here, unlike the ClosePrice used for ClosestExecPrice, so
                // the two can point at different strikes.
                double underlyingPrice = UnderlyingSymbol.GetLastPrice();
                double minDiff = Double.MaxValue;
                double minExecPrice = 0;
                // First pass clears every flag and finds the nearest strike; with no rows both
                // loops do nothing.
                foreach (OptionQuotationData item in OptionQuotationDatas)
                {
                    item.IsJustPrice = false;
                    // Strict less-than keeps the first of equally close strikes.
                    if (Math.Abs(item.ExecPrice - underlyingPrice) < minDiff)
                    {
                        minDiff = Math.Abs(item.ExecPrice - underlyingPrice);
                        minExecPrice = item.ExecPrice;
                    }
                }

                // Every row with that strike is flagged, so in multi-month mode the same strike is
                // marked in each month.
                foreach (OptionQuotationData item in OptionQuotationDatas)
                {
                    if (Functions.Equal(item.ExecPrice, minExecPrice))
                    {
                        item.IsJustPrice = true;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the three area flags; does nothing before OnFirstActived has filled MyConfig.
        /// </summary>
        private void LoadConfig()
        {
            if (MyConfig != null)
            {
                this.BuyAreaFlag = MyConfig.BuyAreaCategory;
                this.SellAreaFlag = MyConfig.SellAreaCategory;
                this.KnockAreaFlag = MyConfig.KnockAreaCategory;
            }
        }

        /// <summary>
        /// Reloads all three flags on any config property change, whatever its name.
        /// </summary>
        private void MyConfig_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            LoadConfig();
        }

        /// <summary>
        /// Receives both the initial snapshot and later pushes from the option proxy; anything that
        /// is not a CNOSymbol is ignored.
        /// </summary>
        private void OptionSubscribeProxyUpdateHandler(object o, UpdateEventArgs updateEventArgs)
        {
            var symbol = o as CNOSymbol;

            if (symbol == null)
            {
                return;
            }

            // Same lock as the rebuild, so the lookup sees either the old rows or the complete new
            // ones.
            lock (((ICollection)OptionQuotationDatas).SyncRoot)
            {
                // The row is found by strike and expiry: the first row whose call or put has the
                // same strike and end date receives the update.
                var opd = OptionQuotationDatas.FirstOrDefault(x =>
                                (x.CallSymbol != null && symbol.ExecPrice == x.CallSymbol.ExecPrice && symbol.EndDate == x.CallSymbol.EndDate)
                              || (x.PutSymbol != null && symbol.ExecPrice == x.PutSymbol.ExecPrice && symbol.EndDate == x.PutSymbol.EndDate));
                // An update matching no row changes no row, but the bar widths are still
                // recomputed below.
                if (opd != null)
                {
                    // The pushed symbol is handed to the matched row.
                    opd.SetCNOSymbol(symbol);
                }

                // Widths depend on the maximum over all rows, so one quote change can resize every
                // bar on its side.
                UpdateQtyRate();
            }
        }

        /// <summary>
        /// Sizes each row's quantity and delta bars as star widths relative to the largest value on
        /// that side. A star of r/(1-r), where r = value/max, takes fraction r of a space shared
        /// with a 1* sibling. Example: max quantity 400 and quantity 100 give r = 0.25 and
        /// 0.25/0.75 ≈ 0.333*, a quarter of the width.
        /// </summary>
        private void UpdateQtyRate()
        {
            // Empty board: nothing to size, and Max below would throw on an empty sequence.
            if (OptionQuotationDatas.Count <= 0)
            {
                return;
            }
            // Call bars are sized only when no row has a put without a call; rows with neither
            // side pass this test.
            if (OptionQuotationDatas.All(x => x.CallSymbol != null || x.PutSymbol == null))
            {
                var max = OptionQuotationDatas.Where(x => x.CallSymbol != null).Select(x => x.CallSymbol.KnockQty).Max();
                // Delta is compared by absolute value, so negative deltas size the same as
                // positive ones.
                var maxT = OptionQuotationDatas.Where(x => x.CallSymbol != null).Select(x => Math.Abs(x.CallSymbol.Delta)).Max();
                foreach (var optionQuotationData in OptionQuotationDatas.Where(x => x.CallSymbol != null))
                {
                    // r = 1 for the largest row, and max = 0 when nothing traded; both would
                    // divide by zero, so they get 1000*, a bar filling nearly the whole width.
                    if (max == 0 || (1 - 1.0 * optionQuotationData.CallSymbol.KnockQty / max) <= 0)
                    {
                        optionQuotationData.CallKnockQtyWidthRate = new GridLength(1000, GridUnitType.Star);
                    }
                    else
                    {
                        optionQuotationData.CallKnockQtyWidthRate = new GridLength(1.0 * optionQuotationData.CallSymbol.KnockQty / max / (1 - 1.0 * optionQuotationData.CallSymbol.KnockQty / max), GridUnitType.Star);
                    }

                    if (maxT == 0 || (1 - 1.0 * Math.Abs(optionQuotationData.CallSymbol.Delta) / maxT) <= 0)
                    {
                        optionQuotationData.CallDeltaWidthRate = new GridLength(1000, GridUnitType.Star);
                    }
                    else
                    {
                        optionQuotationData.CallDeltaWidthRate = new GridLength(1.0 * Math.Abs(optionQuotationData.CallSymbol.Delta) / maxT / (1 - 1.0 * Math.Abs(optionQuotationData.CallSymbol.Delta) / maxT), GridUnitType.Star);
                    }
                }
            }

            // Mirror condition for puts: sized only when no row has a call without a put.
            if (OptionQuotationDatas.All(x => x.PutSymbol != null || x.CallSymbol == null))
            {
                var max = OptionQuotationDatas.Where(x => x.PutSymbol != null).Select(x => x.PutSymbol.KnockQty).Max();
                var maxT = OptionQuotationDatas.Where(x => x.PutSymbol != null).Select(x => Math.Abs(x.PutSymbol.Delta)).Max();
                foreach (var optionQuotationData in OptionQuotationDatas.Where(x => x.PutSymbol != null))
                {
                    // Same formula and 1000* cap as the call side.
                    if (max == 0 || (1 - 1.0 * optionQuotationData.PutSymbol.KnockQty / max) <= 0)
                    {
                        optionQuotationData.PutKnockQtyWidthRate = new GridLength(1000, GridUnitType.Star);
                    }
                    else
                    {
                        optionQuotationData.PutKnockQtyWidthRate = new GridLength(1.0 * optionQuotationData.PutSymbol.KnockQty / max / (1 - 1.0 * optionQuotationData.PutSymbol.KnockQty / max), GridUnitType.Star);
                    }

                    if (maxT == 0 || (1 - 1.0 * Math.Abs(optionQuotationData.PutSymbol.Delta) / maxT) <= 0)
                    {
                        optionQuotationData.PutDeltaWidthRate = new GridLength(1000, GridUnitType.Star);
                    }
                    else
                    {
                        optionQuotationData.PutDeltaWidthRate = new GridLength(1.0 * Math.Abs(optionQuotationData.PutSymbol.Delta) / maxT / (1 - 1.0 * Math.Abs(optionQuotationData.PutSymbol.Delta) / maxT), GridUnitType.Star);
                    }
                }
            }
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Disposes each proxy once and drops the reference, so a second call finds null and skips
        /// it; the config listener attached in OnFirstActived is detached last.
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

            //如果发布了订阅配置发生变化的监听，就取消它
            if (MyConfig != null)
            {
                MyConfig.PropertyChanged -= MyConfig_PropertyChanged;
            }
        }

        #endregion
    }
}
