/*
 * Shows an option chain as one row per strike, pairing the call and put contracts that share that
 * strike, and opens order windows for the selected row. When OptionSymbols changes,
 * OnOptionSymbolsChanged clears the rows and quote subscriptions, rebuilds the rows in ascending
 * strike order, subscribes the symbols again and picks the strike nearest the underlying's last
 * price. Six order commands default to handlers that open OrderWindow for the selected row's call
 * or put in the buy, sell or knock area, and each can be replaced through its dependency property.
 * The area flags come from the user config node and are reloaded whenever that node changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Cubic.Wizard;
using Cubic.Business;
using Cubic.Config;
using Cubic.Config.User;
using Cubic.Quotation;
using QuadeRia.Common.Commands;
using Cubic.CommonComponents;
using QuadeRia.Common.Helpers;

namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
    /// <summary>
    /// OptionListComponent.xaml 的交互逻辑
    /// </summary>
    public class OptionListComponent : WindowBase
    {
        /// <summary>
        /// 期权列表SymbolBase源
        /// </summary>
        public List<CNOSymbol> OptionSymbols
        {
            get { return (List<CNOSymbol>)GetValue(OptionSymbolsProperty); }
            set { SetValue(OptionSymbolsProperty, value); }
        }

        /// <summary>
        /// OnFirstActived attaches the parameterless OnOptionSymbolsChanged to this event, so each
        /// new symbol list rebuilds the rows.
        /// </summary>
        public event PropertyChangedHandler OptionSymbolsChanged;

        /// <summary>
        /// 欧式期权一字段交易列表
        /// </summary>
        public ObservableCollection<OptionListData> OptionDatas
        {
            // The view binds to these rows. The constructor gives it an empty collection, and
            // OnOptionSymbolsChanged clears and refills that same instance instead of replacing
            // it.
            get { return (ObservableCollection<OptionListData>)GetValue(OptionDatasProperty); }
            set { SetValue(OptionDatasProperty, value); }
        }

        public event PropertyChangedHandler OptionDatasChanged;

        /// <summary>
        /// This is the row whose call and put contracts the default order commands act on.
        /// </summary>
        public OptionListData SelectedOptionData
        {
            get { return (OptionListData)GetValue(SelectedOptionDataProperty); }
            set { SetValue(SelectedOptionDataProperty, value); }
        }

        public event PropertyChangedHandler SelectedOptionDataChanged;

        /// <summary>
        /// 离正股最新价最近的执行价
        /// </summary>
        public double ClosestExecPrice
        {
            get { return _closestExecPrice; }
            set
            {
                // The same-value guard skips the notification, so rebuilding a chain that lands on
                // the same strike does not notify listeners again.
                if (_closestExecPrice == value)
                    return;
                _closestExecPrice = value;
                OnPropertyChanged("ClosestExecPrice");
            }
        }
        private double _closestExecPrice;

        /// <summary>
        /// The user config node is fetched in OnFirstActived and stays null until the component is
        /// first activated, which is why LoadConfig and OnDispose check it.
        /// </summary>
        private SaleCategory MyConfig;

        /// <summary>
        /// The quote subscription for the listed contracts is limited to the minimum order price,
        /// maximum order price and option market fields. It is emptied on every rebuild and on
        /// dispose.
        /// </summary>
        private SubscribeProxy _subscribe = new SubscribeProxy(new SymbolField[] { SymbolField.MinOrderPrice, SymbolField.MaxOrderPrice, SymbolField.OptionMarket });

        /// <summary>
        /// XAML设置买区
        /// </summary>
        public char BuyAreaFlag
        {
            get
            {
                return _buyAreaFlag;
            }
            set
            {
                // LoadConfig reapplies all flags on any config change, so this guard keeps
                // unchanged flags from raising PropertyChanged.
                if (_buyAreaFlag == value)
                    return;

                _buyAreaFlag = value;
                OnPropertyChanged("BuyAreaFlag");
            }
        }
        private char _buyAreaFlag;

        /// <summary>
        /// xaml设置卖区
        /// </summary>
        public char SellAreaFlag
        {
            get
            {
                return _sellAreaFlag;
            }
            set
            {
                if (_sellAreaFlag == value)
                    return;

                _sellAreaFlag = value;
                OnPropertyChanged("SellAreaFlag");
            }
        }
        private char _sellAreaFlag;

        /// <summary>
        /// XAML设置敲入区
        /// </summary>
        public char KnockAreaFlag
        {
            get
            {
                return _konckAreaFlag;
            }
            set
            {
                if (_konckAreaFlag == value)
                    return;

                _konckAreaFlag = value;
                OnPropertyChanged("KnockAreaFlag");
            }
        }

        /// <summary>
        /// 认购-->敲入
        /// </summary>
        public ICommand CallKnockOrder
        {
            get { return (ICommand)GetValue(CallKnockOrderProperty); }
            set { SetValue(CallKnockOrderProperty, value); }
        }

        /// <summary>
        /// 默认认购-->敲入
        /// </summary>
        public ICommand DefaultCallKnockOrder
        {
            get
            {
                // Each read of this property builds a new command, and the constructor reads it
                // once. The command parameter is passed as the second argument of
                // OrderWindow.Show. The window opens only when the selected row has a call
                // contract, so a strike listed only with a put does nothing.
                return new DelegateCommand<double>((cc) =>
                {
                    if (SelectedOptionData.CallSymbol != null)
                    {
                        OrderWindow.Show(SelectedOptionData.CallSymbol.ServerCode, cc,
                            true, BSArea.KnockArea,
                            this, TradeType.StockOrder);
                    }
                });
            }
        }

        private char _konckAreaFlag;

        /// <summary>
        /// 认沽-->敲入
        /// </summary>
        public ICommand PutKnockOrder
        {
            get { return (ICommand)GetValue(PutKnockOrderProperty); }
            set { SetValue(PutKnockOrderProperty, value); }
        }

        /// <summary>
        /// 默认认沽-->敲入
        /// </summary>
        public ICommand DefaultPutKnockOrder
        {
            get
            {
                return new DelegateCommand<double>((cc) =>
                {
                    // A row built from a strike that has only a call contract has a null
                    // PutSymbol, so no window opens for it.
                    if (SelectedOptionData.PutSymbol != null)
                    {
                        OrderWindow.Show(SelectedOptionData.PutSymbol.ServerCode, cc,
                            true, BSArea.KnockArea,
                            this, TradeType.StockOrder);
                    }
                });
            }
        }

        /// <summary>
        /// 认购-->买入
        /// </summary>
        public ICommand CallBuyOrder
        {
            get { return (ICommand)GetValue(CallBuyOrderProperty); }
            set { SetValue(CallBuyOrderProperty, value); }
        }

        /// <summary>
        /// 默认认购-->买入
        /// </summary>
        public ICommand DefaultCallBuyOrder
        {
            get
            {
                // This differs from DefaultCallKnockOrder only in opening the window in the buy
                // area.
                return new DelegateCommand<double>((cc) =>
                {
                    if (SelectedOptionData.CallSymbol != null)
                    {
                        OrderWindow.Show(SelectedOptionData.CallSymbol.ServerCode, cc,
                            true, BSArea.BuyArea,
                            this, TradeType.StockOrder);
                    }
                });
            }
        }

        /// <summary>
        /// 认购-->卖出
        /// </summary>
        public ICommand CallSellOrder
        {
            get { return (ICommand)GetValue(CallSellOrderProperty); }
            set { SetValue(CallSellOrderProperty, value); }
        }

        /// <summary>
        /// 默认认购-->卖出
        /// </summary>
        public ICommand DefaultCallSellOrder
        {
            get
            {
                return new DelegateCommand<double>((cc) =>
                {
                    if (SelectedOptionData.CallSymbol != null)
                    {
                        OrderWindow.Show(SelectedOptionData.CallSymbol.ServerCode, cc,
                           true, BSArea.SellArea,
                            this, TradeType.StockOrder);
                    }
                });
            }
        }

        /// <summary>
        /// 认沽-->买入
        /// </summary>
        public ICommand PutBuyOrder
        {
            get { return (ICommand)GetValue(PutBuyOrderProperty); }
            set { SetValue(PutBuyOrderProperty, value); }
        }

        /// <summary>
        /// 默认认沽-->买入
        /// </summary>
        public ICommand DefaultPutBuyOrder
        {
            get
            {
                return new DelegateCommand<double>((cc) =>
                {
                    // The put buy, put sell and put knock handlers share one null check on the
                    // selected row's put contract and differ only in the area argument.
                    if (SelectedOptionData.PutSymbol != null)
                    {
                        OrderWindow.Show(SelectedOptionData.PutSymbol.ServerCode, cc,
                            true, BSArea.BuyArea,
                            this, TradeType.StockOrder);
                    }
                });
            }
        }

        /// <summary>
        /// 认沽-->卖出
        /// </summary>
        public ICommand PutSellOrder
        {
            get { return (ICommand)GetValue(PutSellOrderProperty); }
            set { SetValue(PutSellOrderProperty, value); }
        }

        /// <summary>
        /// 默认认沽-->卖出
        /// </summary>
        public ICommand DefaultPutSellOrder
        {
            get
            {
                return new DelegateCommand<double>((cc) =>
                {
                    if (SelectedOptionData.PutSymbol != null)
                    {
                        OrderWindow.Show(SelectedOptionData.PutSymbol.ServerCode, cc,
                            true, BSArea.SellArea,
                            this, TradeType.StockOrder);
                    }
                });
            }
        }

        public OptionListComponent()
        {
            // The XAML is loaded first, and the assignments that follow run afterwards, so they
            // take effect over values of the same properties set in the XAML.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("BasicOptionStrategyComponents\\OptionListComponent.xaml", UriKind.Relative));

            // OnOptionSymbolsChanged calls Clear on this collection, so it must exist before the
            // component is first activated.
            OptionDatas = new ObservableCollection<OptionListData>();
            // The default handlers are installed through the dependency properties, so a binding
            // or a caller can substitute its own command for any of the six actions.
            CallBuyOrder = DefaultCallBuyOrder;
            CallSellOrder = DefaultCallSellOrder;
            CallKnockOrder = DefaultCallKnockOrder;

            PutBuyOrder = DefaultPutBuyOrder;
            PutSellOrder = DefaultPutSellOrder;
            PutKnockOrder = DefaultPutKnockOrder;
        }

        /// <summary>
        /// This property binds two-way by default, so a binding writes changes made here back to
        /// its source. The three data properties share ControlBase.DefaultPropertyChangedCallback
        /// as their change callback.
        /// </summary>
        public static readonly DependencyProperty OptionSymbolsProperty =
    DependencyProperty.Register("OptionSymbols",
    typeof(List<CNOSymbol>), typeof(OptionListComponent),
    new FrameworkPropertyMetadata(null,
    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
    FrameworkPropertyMetadataOptions.Journal,
    ControlBase.DefaultPropertyChangedCallback));

        public static readonly DependencyProperty OptionDatasProperty =
    DependencyProperty.Register("OptionDatas",
    typeof(ObservableCollection<OptionListData>), typeof(OptionListComponent),
    new FrameworkPropertyMetadata(null,
    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
    FrameworkPropertyMetadataOptions.Journal,
    ControlBase.DefaultPropertyChangedCallback));

        public static readonly DependencyProperty SelectedOptionDataProperty =
            DependencyProperty.Register("SelectedOptionData",
        typeof(OptionListData), typeof(OptionListComponent),
        new FrameworkPropertyMetadata(null,
        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
        FrameworkPropertyMetadataOptions.Journal,
        ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// The six command properties register only
        /// ControlBase.DefaultControlCommandChangedCallback with no default value, so they stay
        /// null until the constructor assigns them.
        /// </summary>
        public static readonly DependencyProperty CallKnockOrderProperty =
            DependencyProperty.Register("CallKnockOrder",
        typeof(ICommand), typeof(OptionListComponent),
        new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        public static readonly DependencyProperty PutKnockOrderProperty =
            DependencyProperty.Register("PutKnockOrder",
        typeof(ICommand), typeof(OptionListComponent),
        new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        public static readonly DependencyProperty CallBuyOrderProperty =
            DependencyProperty.Register("CallBuyOrder",
        typeof(ICommand), typeof(OptionListComponent),
        new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        public static readonly DependencyProperty CallSellOrderProperty =
            DependencyProperty.Register("CallSellOrder",
        typeof(ICommand), typeof(OptionListComponent),
        new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        public static readonly DependencyProperty PutBuyOrderProperty =
            DependencyProperty.Register("PutBuyOrder",
        typeof(ICommand), typeof(OptionListComponent),
        new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        public static readonly DependencyProperty PutSellOrderProperty =
            DependencyProperty.Register("PutSellOrder",
        typeof(ICommand), typeof(OptionListComponent),
        new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        /// <summary>
        /// 期权列表SymbolBase源变化
        /// </summary>
        private void OnOptionSymbolsChanged()
        {
            // The rebuild starts from no rows and no subscriptions, so a null source leaves the
            // component empty and with nothing subscribed.
            OptionDatas.Clear();
            _subscribe.UnSubscribeAll();
            if (OptionSymbols == null)
                return;

            // Sorting before grouping yields rows in ascending strike order. For example, the
            // symbols call 2.6, put 2.5 and call 2.5 become the rows (2.5, call, put) and (2.6,
            // call, no put). Within one strike, FirstOrDefault keeps the first call and the first
            // put in list order, so later duplicates are dropped.
            foreach (var item in OptionSymbols.OrderBy(x => x.ExecPrice).GroupBy(x => x.ExecPrice))
            {
                OptionListData od = new OptionListData();
                od.ExecPrice = item.Key;
                od.CallSymbol = item.FirstOrDefault(x => x.OptionCPFlag == 'C');
                od.PutSymbol = item.FirstOrDefault(x => x.OptionCPFlag == 'P');

                OptionDatas.Add(od);
            }

            //订阅
            _subscribe.SubscribeAsync(OptionSymbols.ToArray());

            if (OptionSymbols != null)
            {
                //取正股
                SymbolBase sb = OptionSymbols.Select(x => x.BasicStk).FirstOrDefault(x => x != null);

                // This picks the row whose strike is nearest the underlying's last price. For
                // example, strikes 2.5, 2.6 and 2.7 with a last price of 2.63 give distances of
                // 0.13, 0.03 and 0.07, so 2.6 is selected. On equal distances the lower strike
                // wins, because OrderBy is stable and the rows are already ascending. Without an
                // underlying the value is 0.
                if (sb != null)
                    ClosestExecPrice = OptionDatas.OrderBy(x => Math.Abs(x.ExecPrice - sb.GetLastPrice()))
                    .FirstOrDefault().ExecPrice;
                else
                    ClosestExecPrice = 0;
            }
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();

            // This fetches the user config node, listens for its changes and applies it once, all
            // before the symbol list is first processed.
            ConfigTool.GetNodeInUserConfig(out this.MyConfig);
            this.MyConfig.PropertyChanged += MyConfig_PropertyChanged;
            this.LoadConfig();

            // The handler is hooked for later OptionSymbols changes and then run once, so symbols
            // assigned before first activation are processed too.
            this.OptionSymbolsChanged += OnOptionSymbolsChanged;
            OnOptionSymbolsChanged();
        }

        /// <summary>
        /// 资源加载后,合并资源
        /// </summary>
        protected override void OnResourceLoaded()
        {
            if (this.Resources != null)
            {
                // The theme dictionary key joins OptionListWindow's full type name with this
                // component's ResourceKey, so the component takes its themed resources under that
                // window's name.
                string key = typeof(OptionListWindow).FullName + "_" + this.ResourceKey;
                ResourceDictionary rd = ThemeManager.FindResourceDictionaryByKey(key);
                if (rd != null)
                {
                    foreach (var rKey in rd.Keys)
                    {
                        // Each entry goes into both Resources and DynamicResource. Merged
                        // dictionaries are attached to both whole rather than copied entry by
                        // entry.
                        this.Resources.Add(rKey, rd[rKey]);
                        this.DynamicResource.Add(rKey, rd[rKey]);
                    }

                    foreach (ResourceDictionary targetRd in rd.MergedDictionaries)
                    {
                        this.Resources.MergedDictionaries.Add(targetRd);
                        this.DynamicResource.MergedDictionaries.Add(targetRd);
                    }
                }
            }
        }

        private void LoadConfig()
        {
            // Before OnFirstActived fetches the node this is null, and the three flags keep their
            // current values.
            if (this.MyConfig != null)
            {
                this.BuyAreaFlag = this.MyConfig.BuyAreaCategory;
                this.SellAreaFlag = this.MyConfig.SellAreaCategory;
                this.KnockAreaFlag = this.MyConfig.KnockAreaCategory;
            }
        }

        private void MyConfig_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any config property change reloads all three flags, and the setters drop the ones
            // that did not change.
            this.LoadConfig();
        }

        public override void OnDispose()
        {
            base.OnDispose();

            // This releases the quote subscriptions and, when config was loaded, detaches the
            // handler so the config object no longer refers to this component.
            _subscribe.UnSubscribeAll();

            if (this.MyConfig != null)
                this.MyConfig.PropertyChanged -= MyConfig_PropertyChanged;
        }
    }
}
