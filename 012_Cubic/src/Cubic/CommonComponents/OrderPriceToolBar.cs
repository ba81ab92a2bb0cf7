/*
 * A WPF price-entry control for orders: the user types a numeric price or picks a market-price
 * type from a popup, and the control exposes the result as Price together with MktOrderFlg.
 * DisplayPrice is the hub. SetPrice, the popups, the arrow keys and the spin buttons all write
 * text into it, and OrderPrice_DisplayPriceChanged turns that text back into Price and
 * MktOrderFlg. OrderPrice_PriceChanged and OrderPrice_MktOrderFlgChanged push outside changes back
 * into the text. Setting SymbolID loads the security's price limits, decimals and market-price
 * choices, and starts a quote subscription whose first update may fill in a configured default
 * strategy price. The limits feed both the up/down stepping and the validation message for
 * DisplayPrice.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

using Cubic.Business;
using Cubic.Config;
using Cubic.Config.User;
using Cubic.Connection;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.Trade;
using Cubic.Wizard;

using QuadeRia.Common;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;
using QuadeRia.Controls;

namespace Cubic.CommonComponents
{
    /// <summary>
    /// 委托价格组件
    /// </summary>
    [DisplayName("委托价格组件")]
    public class OrderPriceToolBar : WindowBase
    {
        #region * DependencyProperty
        
        /// <summary>
        /// A string of the form "6.3"; SetPrice and OnLostKeyboardFocus take only its last
        /// character as the decimal count, so "6.3" formats 12.5 as "12.500". InitSymbolInfo
        /// rewrites it from the symbol's Decimal, and OrderPrice_SymbolIDChanged restores "6.3"
        /// when no symbol resolves.
        /// </summary>
        public static readonly DependencyProperty NumberFormatProperty =
            DependencyProperty.Register("NumberFormat", typeof(string), typeof(OrderPriceToolBar),
            new FrameworkPropertyMetadata("6.3", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 数据显示格式
        /// </summary>
        public string NumberFormat
        {
            get { return (string)GetValue(NumberFormatProperty); }
            set { SetValue(NumberFormatProperty, value); }
        }
        public event PropertyChangedHandler NumberFormatChanged;

        /// <summary>
        /// 数字显示输入框
        /// </summary>
        public MaskedTextBox Input { get; set; }

        /// <summary>
        /// Like Input, found by name in OnApplyTemplate and null until the template is applied;
        /// Errors and FocusInput check Input for null for that reason.
        /// </summary>
        public NumericUpDown UpDown { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public static readonly DependencyProperty BSTypeProperty =
            DependencyProperty.Register("BSType", typeof(char), typeof(OrderPriceToolBar),
            new FrameworkPropertyMetadata('\0', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char BSType
        {
            // Picks which configured strategy SP_Update applies: 'B' uses BPriceStrategy, 'S' uses
            // SPriceStrategy, and the default '\0' or any other value applies none.
            get { return (char)GetValue(BSTypeProperty); }
            set { SetValue(BSTypeProperty, value); }
        }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public event PropertyChangedHandler BSTypeChanged;

        /// <summary>
        /// 当前选择的市价方式
        /// </summary>
        internal static readonly DependencyProperty SelectedMarketPriceProperty =
            DependencyProperty.Register("SelectedMarketPrice", typeof(MarketPrice), typeof(OrderPriceToolBar),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 当前选择的市价方式
        /// </summary>
        [DesignVisible(true)]
        [DisplayName("市价类型")]
        [Description("当前选择的市价类型")]
        internal MarketPrice SelectedMarketPrice
        {
            // Only a hand-off slot: the popups write their choice into it through a OneWayToSource
            // binding, and OrderPrice_SelectedMarketPriceChanged copies it into DisplayPrice and
            // then resets it to null, so picking the same entry again is still a change.
            get { return (MarketPrice)GetValue(SelectedMarketPriceProperty); }
            set { SetValue(SelectedMarketPriceProperty, value); }
        }
        /// <summary>
        /// 当前选择的市价方式改变。
        /// </summary>
        public event PropertyChangedHandler SelectedMarketPriceChanged;

        /// <summary>
        /// 委托价格
        /// </summary>
        public static readonly DependencyProperty PriceProperty =
            DependencyProperty.Register("Price", typeof(double), typeof(OrderPriceToolBar),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 委托价格
        /// </summary>
        [Category("输入输出")]
        [DesignVisible(true)]
        [DisplayName("价格")]
        [Description("选择的市价方式，或输入的价格")]
        [AutoTrigger("OrderPrice", AutoTriggerMode.TwoWay)]
        public double Price
        {
            // Set to 0 by OrderPrice_DisplayPriceChanged whenever a market-price type is chosen,
            // so a zero Price has to be read together with MktOrderFlg.
            get { return (double)GetValue(PriceProperty); }
            set
            {
                SetValue(PriceProperty, value);
            }
        }
        /// <summary>
        /// 委托价格改变
        /// </summary>
        public event PropertyChangedHandler PriceChanged;



        /// <summary>
        /// 市价类型
        /// </summary>
        public static readonly DependencyProperty MktOrderFlgProperty =
            DependencyProperty.Register("MktOrderFlg", typeof(char), typeof(OrderPriceToolBar),
            new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 市价类型
        /// </summary>
        [Category("输出")]
        [DesignVisible(true)]
        [DisplayName("市价类型")]
        [Description("选择的市价方式")]
        [ReadOnly(true)]
        public char MktOrderFlg
        {
            // A space means a plain numeric price; any other character is a market-price type key,
            // taken either from a MarketPrice Key or from the parsed entry text in
            // OrderPrice_DisplayPriceChanged.
            get { return (char)GetValue(MktOrderFlgProperty); }
            set
            {
                SetValue(MktOrderFlgProperty, value);
            }
        }
        /// <summary>
        /// 市价类型改变
        /// </summary>
        public event PropertyChangedHandler MktOrderFlgChanged;

        /// <summary>
        /// 市价类型选项是否隐藏
        /// </summary>
        public static readonly DependencyProperty IsHideMarketFlagProperty =
            DependencyProperty.Register("IsHideMarketFlag", typeof(bool), typeof(OrderPriceToolBar),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Read only inside InitSymbolInfo; when true, the exchange-specific market types are left
        /// out and MarketPriceList keeps just the three constant entries. A later change takes
        /// effect at the next symbol change.
        /// </summary>
        public bool IsHideMarketFlag
        {
            get { return (bool)GetValue(IsHideMarketFlagProperty); }
            set { SetValue(IsHideMarketFlagProperty, value); }
        }
        public event PropertyChangedHandler IsHideMarketFlagChanged;

        /// <summary>
        /// 默认市价
        /// </summary>
        public ICommand MarketPriceCommand
        {
            get
            {
                // Each get builds a new command object, but they all share the single
                // MktPriceWindow created on first use; OpenButton keeps the first button passed as
                // the parameter.
                return new DelegateCommand<Button>(x =>
                {
                    if (x == null)
                    {
                        return;
                    }
                    // An empty MarketPriceList means no symbol is loaded, because
                    // OrderPrice_SymbolIDChanged clears it in that case, so the popup is not
                    // shown.
                    if (MarketPriceList.Count == 0)
                    {
                        return;
                    }
                    if (MktPriceWindow == null)
                    {
                        MktPriceWindow = new MarketPricePopupWindow();
                        MktPriceWindow.IsReuse = true;
                        MktPriceWindow.OpenButton = x;
                        MktPriceWindow.OwnerWindow = this.Window;
                        MktPriceWindow.Result = this.SelectedMarketPrice;
                        // OneWayToSource carries the popup's Result into SelectedMarketPrice only,
                        // so resetting SelectedMarketPrice to null does not flow back into the
                        // popup.
                        Binding b = new Binding("SelectedMarketPrice");
                        b.Source = this;
                        b.Mode = BindingMode.OneWayToSource;
                        MktPriceWindow.SetBinding(MarketPricePopupWindow.ResultProperty, b);
                    }
                    MktPriceWindow.MarketPriceList = null;//这里原来是没有的，会造成listBox没有刷新的问题。
                    MktPriceWindow.MarketPriceList = MarketPriceList;
                    MktPriceWindow.Show();
                });
            }
        }

        /// <summary>
        /// 默认策略指令
        /// </summary>
        public ICommand StrategyPriceCommand
        {
            get
            {
                // Same flow as MarketPriceCommand but with its own popup and StrategyPriceList.
                // That list is filled once in the constructor from every ConstMktPrice entry and
                // is not cleared on symbol changes.
                return new DelegateCommand<Button>(x =>
                {
                    if (x == null)
                    {
                        return;
                    }
                    if (StrategyPriceList.Count == 0)
                    {
                        return;
                    }
                    if (StrategyPriceWindow == null)
                    {
                        StrategyPriceWindow = new MarketPricePopupWindow();
                        StrategyPriceWindow.IsReuse = true;
                        StrategyPriceWindow.OpenButton = x;
                        StrategyPriceWindow.OwnerWindow = this.Window;
                        StrategyPriceWindow.Result = this.SelectedMarketPrice;
                        Binding b = new Binding("SelectedMarketPrice");
                        b.Source = this;
                        b.Mode = BindingMode.OneWayToSource;
                        StrategyPriceWindow.SetBinding(MarketPricePopupWindow.ResultProperty, b);
                    }
                    this.StrategyPriceWindow.MarketPriceList = null;//这里原来是没有的，会造成listBox没有刷新的问题。
                    this.StrategyPriceWindow.MarketPriceList = StrategyPriceList;
                    this.StrategyPriceWindow.Show();
                });
            }
        }

        public static readonly DependencyProperty UpDnBtnVisibilityProperty =
            DependencyProperty.Register("UpDnBtnVisibility", typeof(Visibility), typeof(OrderPriceToolBar),
            new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));
        public Visibility UpDnBtnVisibility
        {
            get { return (Visibility)GetValue(UpDnBtnVisibilityProperty); }
            set { SetValue(UpDnBtnVisibilityProperty, value); }
        }
        public event PropertyChangedHandler UpDnBtnVisibilityChanged;

        /// <summary>
        /// 现价
        /// </summary>
        public ICommand NowPriceCommand
        {
            get
            {
                // Requests the quotation with a short timeout before reading KnockPrice, then
                // writes it through SetPrice, which clears any market type. A SymbolID that
                // QuotationCenter cannot resolve leaves the price unchanged, and a NaN KnockPrice
                // is ignored by SetPrice.
                return new DelegateCommand<Button>(x =>
                {
                    SymbolBase sb = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
                    if (sb == null)
                    {
                        return;
                    }
                    sb.GetQuotation(Timeout.Short);
                    SetPrice(sb.KnockPrice);
                    FocusInput();
                });
            }
        }

        /// <summary>
        /// 个股BS
        /// </summary>
        public ICommand DetailCommand
        {
            get
            {
                // The detail window is created once and reused. Its SymbolId follows this
                // control's SymbolID through a OneWay binding, so later symbol changes reach it
                // without recreating the window.
                return new DelegateCommand<Button>(x =>
                {
                    if (string.IsNullOrWhiteSpace(this.SymbolID))
                    {
                        return;
                    }
                    if (this.SymbolBSWindow == null)
                    {
                        this.SymbolBSWindow = new DetailSymbolBS();
                        this.SymbolBSWindow.ClickPrice = price =>
                        {
                            // A clicked price goes through SetPrice, which clears the market type
                            // and updates the text, and the text then sets Price.
                            SetPrice(price);
                        };
                        this.SymbolBSWindow.IsReuse = true;
                        this.SymbolBSWindow.OpenButton = x;
                        this.SymbolBSWindow.OwnerWindow = this.Window;
                        Binding b = new Binding("SymbolID");
                        b.Source = this;
                        b.Mode = BindingMode.OneWay;
                        this.SymbolBSWindow.SetBinding(DetailSymbolBS.SymbolIdProperty, b);
                    }
                    this.SymbolBSWindow.Show();
                });
            }
        }

        /// <summary>
        /// 涨停价
        /// </summary>
        public static readonly DependencyProperty MaxOrderPriceProperty =
            DependencyProperty.Register("MaxOrderPrice", typeof(double), typeof(OrderPriceToolBar),
            new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 涨停价
        /// </summary>
        [DesignVisible(true)]
        [DisplayName("涨停价")]
        [Description("当前证券的涨停价")]
        public double MaxOrderPrice
        {
            // NaN, the default, means no upper limit is known; OnIncrease and OnValidateProperty
            // test for NaN before comparing, and SetPrice ignores a NaN passed by
            // UseMaxMinOrderPriceCommand.
            get { return (double)GetValue(MaxOrderPriceProperty); }
            set { SetValue(MaxOrderPriceProperty, value); }
        }
        public event PropertyChangedHandler MaxOrderPriceChanged;

        /// <summary>
        /// 跌停价
        /// </summary>
        public static readonly DependencyProperty MinOrderPriceProperty =
            DependencyProperty.Register("MinOrderPrice", typeof(double), typeof(OrderPriceToolBar),
            new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));
        [DesignVisible(true)]
        [DisplayName("跌停价")]
        [Description("当前证券的跌停价")]
        public double MinOrderPrice
        {
            // NaN means no lower limit is known; it is handled the same way as MaxOrderPrice in
            // OnDecrease, OnValidateProperty and SetPrice.
            get { return (double)GetValue(MinOrderPriceProperty); }
            set { SetValue(MinOrderPriceProperty, value); }
        }
        public event PropertyChangedHandler MinOrderPriceChanged;

        /// <summary>
        /// 按钮可用性
        /// </summary>
        public static readonly DependencyProperty IsUpDnBtnEnabledProperty =
            DependencyProperty.Register("IsUpDnBtnEnabled", typeof(bool), typeof(OrderPriceToolBar),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));
        public bool IsUpDnBtnEnabled
        {
            get { return (bool)GetValue(IsUpDnBtnEnabledProperty); }
            set { SetValue(IsUpDnBtnEnabledProperty, value); }
        }
        public event PropertyChangedHandler IsUpDnBtnEnabledChanged;

        /// <summary>
        /// 按钮可用性
        /// </summary>
        public static readonly DependencyProperty IsMarketBtnEnabledProperty =
            DependencyProperty.Register("IsMarketBtnEnabled", typeof(bool), typeof(OrderPriceToolBar),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));
        public bool IsMarketBtnEnabled
        {
            get { return (bool)GetValue(IsMarketBtnEnabledProperty); }
            set { SetValue(IsMarketBtnEnabledProperty, value); }
        }
        public event PropertyChangedHandler IsMarketBtnEnabledChanged;

        #region * IncreaseCommand

        /// <summary>
        /// Routed commands shared by all instances. InitializeCommands binds the Up and Down keys
        /// of MaskedTextBox to them, and this class handles them when they route up to an
        /// OrderPriceToolBar.
        /// </summary>
        public static RoutedCommand IncreaseCommand;
        public static RoutedCommand DecreaseCommand;
        /// <summary>
        /// Runs once from the static constructor. The key gestures are registered on the
        /// MaskedTextBox class rather than on this control, so Up or Down in any MaskedTextBox
        /// raises these commands. They route from the text box up to the enclosing
        /// OrderPriceToolBar, whose class binding calls OnIncrease or OnDecrease.
        /// </summary>
        private static void InitializeCommands()
        {
            IncreaseCommand = new RoutedCommand();
            CommandManager.RegisterClassCommandBinding(typeof(OrderPriceToolBar),
                new CommandBinding(IncreaseCommand, OnIncrease));
            CommandManager.RegisterClassInputBinding(typeof(MaskedTextBox),
                new InputBinding(IncreaseCommand, new KeyGesture(Key.Up)));
            DecreaseCommand = new RoutedCommand();
            CommandManager.RegisterClassCommandBinding(typeof(OrderPriceToolBar),
                new CommandBinding(DecreaseCommand, OnDecrease));
            CommandManager.RegisterClassInputBinding(typeof(MaskedTextBox),
                new InputBinding(DecreaseCommand, new KeyGesture(Key.Down)));
        }

        private static void OnIncrease(object sender, ExecutedRoutedEventArgs e)
        {
            // In a class-level handler, sender is the toolbar whose binding caught the command, so
            // the cast recovers the instance to step.
            OrderPriceToolBar control = sender as OrderPriceToolBar;
            if (control == null)
            {
                return;
            }
            control.OnIncrease();
        }
        private static void OnDecrease(object sender, ExecutedRoutedEventArgs e)
        {
            OrderPriceToolBar control = sender as OrderPriceToolBar;
            if (control == null)
            {
                return;
            }
            control.OnDecrease();
        }
        /// <summary>
        /// Registered with handledEventsToo, so spin-button events reach here even after the
        /// NumericUpDown marks them handled; any mode other than Decrement counts as an increase.
        /// </summary>
        private static void OnUpDown(object sender, NumericUpDown.RoutedUpDownEventArgs e)
        {
            OrderPriceToolBar control = sender as OrderPriceToolBar;
            if (control != null)
            {
                if (e.OpMode == NumericUpDown.OpMode.Decrement)
                {
                    control.OnDecrease();
                }
                else
                {
                    control.OnIncrease();
                }
            }
        }

        #endregion

        /// <summary>
        /// The text shown in Input: either a number or a market-price entry text in the "{strategy}
        /// - {name}" form built in the constructor and InitSymbolInfo. Each change goes through
        /// OrderPrice_DisplayPriceChanged, which derives Price and MktOrderFlg from it.
        /// </summary>
        public static readonly DependencyProperty DisplayPriceProperty =
            DependencyProperty.Register("DisplayPrice", typeof(string), typeof(OrderPriceToolBar),
            new FrameworkPropertyMetadata("0", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));
        public string DisplayPrice
        {
            get { return (string)GetValue(DisplayPriceProperty); }
            set
            {
                SetValue(DisplayPriceProperty, value);
            }
        }
        public event PropertyChangedHandler DisplayPriceChanged;

        /// <summary>
        /// 涨停价/跌停价
        /// </summary>
        public ICommand UseMaxMinOrderPriceCommand
        {
            get
            {
                // The parameter "up", in any case and with surrounding spaces, selects
                // MaxOrderPrice; any other non-empty string, such as "Down" or "x", selects
                // MinOrderPrice. A NaN limit is dropped by SetPrice, but Input is still focused.
                return new DelegateCommand<string>(x =>
                {
                    if (string.IsNullOrEmpty(x))
                    {
                        return;
                    }
                    if (x.Trim().ToLower() == "up")
                    {
                        SetPrice(MaxOrderPrice);
                    }
                    else
                    {
                        SetPrice(MinOrderPrice);
                    }
                    FocusInput();
                });
            }
        }
        #region * SymbolIDProperty
        
        /// <summary>
        /// Changing SymbolID drives the whole per-security setup through
        /// OrderPrice_SymbolIDChanged.
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty =
            DependencyProperty.Register("SymbolID", typeof(string), typeof(OrderPriceToolBar),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 证券代码
        /// </summary>
        [Category("输入")]
        [DesignVisible(true)]
        [DisplayName("证券代码")]
        [Description("当前的证券代码")]
        [AutoTrigger("SymbolID", AutoTriggerMode.TwoWay)]
        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }
        public event PropertyChangedHandler SymbolIDChanged;
        #endregion

        /// <summary>
        /// 上下控件可见性
        /// </summary>
        public static readonly DependencyProperty NumericUpDownVisibilityProperty =
            DependencyProperty.Register("NumericUpDownVisibility", typeof(Visibility), typeof(OrderPriceToolBar),
            new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));
        public Visibility NumericUpDownVisibility
        {
            get { return (Visibility)GetValue(NumericUpDownVisibilityProperty); }
            set { SetValue(NumericUpDownVisibilityProperty, value); }
        }
        public event PropertyChangedHandler NumericUpDownVisibilityChanged;

        /// <summary>
        /// 现价可见性
        /// </summary>
        public static readonly DependencyProperty IsNowPriceButtonShowProperty =
            DependencyProperty.Register("IsNowPriceButtonShow", typeof(Visibility), typeof(OrderPriceToolBar),
            new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));
        public Visibility IsNowPriceButtonShow
        {
            get { return (Visibility)GetValue(IsNowPriceButtonShowProperty); }
            set { SetValue(IsNowPriceButtonShowProperty, value); }
        }
        public event PropertyChangedHandler IsNowPriceButtonShowChanged;

        /// <summary>
        /// 默认价可见性
        /// </summary>
        public static readonly DependencyProperty IsMarketPriceButtonShowProperty =
            DependencyProperty.Register("IsMarketPriceButtonShow", typeof(Visibility), typeof(OrderPriceToolBar),
            new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));
        public Visibility IsMarketPriceButtonShow
        {
            get { return (Visibility)GetValue(IsMarketPriceButtonShowProperty); }
            set { SetValue(IsMarketPriceButtonShowProperty, value); }
        }
        public event PropertyChangedHandler IsMarketPriceButtonShowChanged;

        public static readonly DependencyProperty IsStrategyPriceButtonShowProperty =
            DependencyProperty.Register("IsStrategyPriceButtonShow", typeof(Visibility), typeof(OrderPriceToolBar),
            new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));
        public Visibility IsStrategyPriceButtonShow
        {
            get { return (Visibility)GetValue(IsStrategyPriceButtonShowProperty); }
            set { SetValue(IsStrategyPriceButtonShowProperty, value); }
        }
        public event PropertyChangedHandler IsStrategyPriceButtonShowChanged;

        /// <summary>
        /// 个股买卖按钮可见性
        /// </summary>
        public static readonly DependencyProperty IsDetailButtonShowProperty =
            DependencyProperty.Register("IsDetailButtonShow", typeof(Visibility), typeof(OrderPriceToolBar),
            new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));
        public Visibility IsDetailButtonShow
        {
            get { return (Visibility)GetValue(IsDetailButtonShowProperty); }
            set { SetValue(IsDetailButtonShowProperty, value); }
        }
        public event PropertyChangedHandler IsDetailButtonShowChanged;

        /// <summary>
        /// 按钮是否允许点击
        /// </summary>
        public static readonly DependencyProperty ButtonEnabledProperty =
            DependencyProperty.Register("ButtonEnabled", typeof(bool), typeof(OrderPriceToolBar),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// OrderPrice_SymbolIDChanged sets this true when a new symbol resolves and false when it
        /// does not.
        /// </summary>
        public bool ButtonEnabled
        {
            get { return (bool)GetValue(ButtonEnabledProperty); }
            set { SetValue(ButtonEnabledProperty, value); }
        }
        public event PropertyChangedHandler ButtonEnabledChanged;

        #endregion

        #region * Variables

        /// <summary>
        /// The resolved security that SP is subscribed to. SP_Update drops updates from any other
        /// symbol, and OnIncrease and OnDecrease step by zero while it is null.
        /// </summary>
        private SymbolBase CurrentSymbol;
        /// <summary>
        /// Rebuilt by InitSymbolInfo for each symbol and cleared when no symbol resolves. It is
        /// also the table that turns MktOrderFlg back into display text.
        /// </summary>
        internal readonly List<MarketPrice> MarketPriceList = new List<MarketPrice>();
        /// <summary>
        /// Filled in the constructor from all ConstMktPrice entries; feeds only the strategy popup.
        /// </summary>
        internal readonly List<MarketPrice> StrategyPriceList = new List<MarketPrice>();
        /// <summary>
        /// User configuration filled once in the constructor; its BPriceStrategy and SPriceStrategy
        /// strings choose the default price SP_Update applies.
        /// </summary>
        private PriceStrategy PriceStrategy;
        private DetailSymbolBS SymbolBSWindow;
        private MarketPricePopupWindow MktPriceWindow;
        private MarketPricePopupWindow StrategyPriceWindow;
        /// <summary>
        /// Set around internal writes, namely Price = 0 for market types and SetPrice(0) in
        /// InitSymbolInfo, so OnValidateProperty skips the limit check for the DisplayPrice changes
        /// those writes cause.
        /// </summary>
        private bool IsSelfChanged;
        /// <summary>
        /// The quote fields the subscription asks for; SP_Update reacts only to the arrival of the
        /// first update, not to which field changed.
        /// </summary>
        private static readonly SymbolField[] SubscribeFields = { SymbolField.BuyPrice1, 
                                                                SymbolField.SellPrice1,
                                                                SymbolField.BuyQty1,
                                                                SymbolField.SellQty1,
                                                                SymbolField.VBNData,
                                                                SymbolField.OBNData
                                                              };
        /// <summary>
        /// One proxy per control, reused across symbols: OrderPrice_SymbolIDChanged unsubscribes
        /// all before subscribing the new symbol, and OnDispose disposes it and sets it to null.
        /// </summary>
        private SubscribeProxy SP = new SubscribeProxy(SubscribeFields);
        #endregion Variables

        #region * Constructors

        static OrderPriceToolBar()
        {
            InitializeCommands();
            // handledEventsToo is true, so spin events already marked handled still reach
            // OnUpDown.
            EventManager.RegisterClassHandler(typeof(OrderPriceToolBar), NumericUpDown.UpDownEvent, new NumericUpDown.RoutedUpDownEventHandler(OnUpDown), true);

            // Must be assigned here, before any instance exists, because the instance constructor
            // iterates ConstMktPrice and InitSymbolInfo indexes it by 'N', '0' and '5'.
            ConstMktPrice = OrderPrice.ConstMktPrice;
        }

        private void SP_Update(object sender, UpdateEventArgs e)
        {
            // The body is posted to the common dispatcher because it reads and writes this
            // control's dependency properties, which belong to the UI thread.
            QuadeRia.Common.CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                // The control can be disposed between the update and the dispatched call;
                // OnDispose sets SP to null, so going on would reach SP.Init on a null proxy.
                if (IsDisposed)
                {
                    return;
                }
                SymbolBase symbol = sender as SymbolBase;
                // An update from a symbol other than CurrentSymbol is left over from a previous
                // SymbolID and is ignored.
                if (symbol == null || symbol != this.CurrentSymbol)
                {
                    return;
                }
                // Only the first update counts: the subscription is dropped and its Init callback
                // cleared, so the default strategy price is applied at most once per symbol.
                if (this.SP != null && !this.SP.IsDisposed)
                {
                    SP.UnSubscribeAll();
                }
                SP.Init = null;
                //策略报价收到返回后
                if (this.Price == new ExDouble(0) && this.MktOrderFlg == ' ')
                {
                    //如果委托价为空默认的策略价不为空则刷新委托价格。
                    if (this.BSType == 'B')
                    {
                        // A blank strategy string for the side means no default. The first item of
                        // GetStrategyPrice's result is the price, cast to double and applied
                        // through SetPrice, which also keeps the market type a space.
                        if (!string.IsNullOrWhiteSpace(this.PriceStrategy.BPriceStrategy))
                        {
                            SetPrice((double)OrderPrice.GetStrategyPrice(symbol, PriceStrategy.BPriceStrategy, this.BSType, 0, 0).Item1);
                        }
                    }
                    else if (this.BSType == 'S')
                    {
                        if (!string.IsNullOrWhiteSpace(this.PriceStrategy.SPriceStrategy))
                        {
                            SetPrice((double)OrderPrice.GetStrategyPrice(symbol, PriceStrategy.SPriceStrategy, this.BSType, 0, 0).Item1);
                        }
                    }
                }
            }));
        }
        #endregion Constructors

        #region * Properties

        /// <summary>
        /// 交易市场常量字典
        /// </summary>
        public static readonly Dictionary<char, ConstMktFlag> ConstMktPrice;

        /// <summary>
        /// Once the template has supplied Input, errors are read from Input; before that, from the
        /// control itself.
        /// </summary>
        public override ReadOnlyObservableCollection<ValidationError> Errors
        {
            get
            {
                if (Input != null)
                {
                    return Validation.GetErrors(Input);
                }
                else
                {
                    return Validation.GetErrors(this);
                }
            }
        }

        #endregion

        #region * Private Methods

        /// <summary>
        /// 初始化
        /// </summary>
        public OrderPriceToolBar()
        {
            // The XAML is loaded first, then the change handlers are attached. ConfigTool fills
            // PriceStrategy through its out argument.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("OrderPriceToolBar.xaml", UriKind.Relative));
            this.SelectedMarketPriceChanged += OrderPrice_SelectedMarketPriceChanged;
            this.SymbolIDChanged += OrderPrice_SymbolIDChanged;
            this.DisplayPriceChanged += OrderPrice_DisplayPriceChanged;
            this.PriceChanged += OrderPrice_PriceChanged;
            this.MktOrderFlgChanged += OrderPrice_MktOrderFlgChanged;
            ConfigTool.GetNodeInUserConfig(out PriceStrategy);
            IsSupportDataValidation = true;

            // Every constant entry becomes a choice whose Key is its MktFlag and whose text is
            // "{PriceStrategy} - {DisplayName}", in the dictionary's enumeration order.
            foreach (var item in ConstMktPrice)
            {
                StrategyPriceList.Add(new MarketPrice() { Key = item.Value.MktFlag, Value = string.Format("{0} - {1}", item.Value.PriceStrategy, item.Value.DisplayName) });
            }
        }
        /// <summary>
        /// Closes the detail window and disposes the subscription proxy; both fields are then null,
        /// so a second call skips them.
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();
            if (this.SymbolBSWindow != null)
            {
                this.SymbolBSWindow.Close();
                this.SymbolBSWindow = null;
            }
            if (this.SP != null && !this.SP.IsDisposed)
            {
                this.SP.Dispose();
                this.SP = null;
            }
        }

        /// <summary>
        /// When the flag is set from outside while Input does not have keyboard focus, the matching
        /// entry text is shown. A space, or a key not found in MarketPriceList, leaves the text as
        /// it is.
        /// </summary>
        private void OrderPrice_MktOrderFlgChanged()
        {
            if (Keyboard.FocusedElement != Input && MktOrderFlg != ' ')
            {
                MarketPrice mktprice = MarketPriceList.FirstOrDefault(x => x.Key == MktOrderFlg);
                if (mktprice != null)
                {
                    DisplayPrice = mktprice.Value;
                }
            }
        }

        /// <summary>
        /// Keeps the text in step with a Price set from outside. While Input has focus and the user
        /// is editing by keyboard, the text is not overwritten. A NaN Price is ignored.
        /// </summary>
        private void OrderPrice_PriceChanged()
        {
            if (!double.IsNaN(this.Price))
            {
                if (Keyboard.FocusedElement != Input && MktOrderFlg == ' ')
                {
                    // Re-entry ends here: DisplayPriceChanged sets Price from the text, this
                    // handler calls SetPrice with the same value, and SetPrice leaves DisplayPrice
                    // alone when the parsed value already matches.
                    SetPrice(Price);
                }
                else if (Keyboard.FocusedElement != Input && MktOrderFlg != ' ')
                {
                    // A market type set while Price changes shows that type's entry text rather
                    // than the zero price.
                    MarketPrice mktprice = MarketPriceList.FirstOrDefault(x => x.Key == MktOrderFlg);
                    if (mktprice != null)
                    {
                        DisplayPrice = mktprice.Value;
                    }
                }
                else if (Keyboard.FocusedElement == Input && MktOrderFlg == ' ' && Input != null && !Input.IsKeyBoardEdit)
                {
                    // Focused Input with no pending keyboard edit, for example right after a
                    // button put the price in, is reformatted like the unfocused case.
                    SetPrice(Price);
                }
            }
        }
        

        private void OrderPrice_DisplayPriceChanged()
        {
            // Numeric text, for example "10.5", sets Price to 10.5 and clears the market type.
            // Non-numeric text with no pending popup choice, such as entry text written back by
            // OrderPrice_MktOrderFlgChanged, changes neither Price nor MktOrderFlg.
            double price;
            if (double.TryParse(this.DisplayPrice, out price))
            {
                this.Price = price;
                this.MktOrderFlg = ' ';
            }
            else if (this.SelectedMarketPrice != null)
            {
                // A key that is one of the constant flags is used as the flag directly; other
                // entries come from the exchange list and their flag is read back from the entry
                // text.
                if (ConstMktPrice.ContainsKey(SelectedMarketPrice.Key))
                {
                    this.MktOrderFlg = SelectedMarketPrice.Key;
                }
                else
                {
                    // An empty parse result leaves no market type; otherwise the first character
                    // of the parsed text becomes MktOrderFlg.
                    string parsed = QuadeRia.Common.Utils.Functions.ParseId(SelectedMarketPrice.Value);
                    if (string.IsNullOrEmpty(parsed))
                    {
                        this.MktOrderFlg = ' ';
                    }
                    else
                    {
                        this.MktOrderFlg = QuadeRia.Common.Utils.Functions.ParseId(SelectedMarketPrice.Value)[0];
                    }
                }
                // A market order carries Price 0. IsSelfChanged keeps validation quiet for the
                // DisplayPrice write that OrderPrice_PriceChanged may make in response.
                this.IsSelfChanged = true;
                this.Price = 0;
                this.IsSelfChanged = false;
            }
            // Resetting IsKeyBoardEdit after each text change lets OrderPrice_PriceChanged
            // reformat a focused Input again on the next outside Price change.
            if (Input != null)
            {
                Input.IsKeyBoardEdit = false;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Input and UpDown exist only after this runs; code before it sees them as null.
            Input = this.GetElementByName<MaskedTextBox>("Input");
            UpDown = this.GetElementByName<NumericUpDown>("UpDown");
        }

        private void OrderPrice_SymbolIDChanged()
        {
            // On a new, resolvable symbol, the setup order sets the default price (order price,
            // then configured strategy price, then 0).
            SymbolBase sb = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
            if (sb != null && this.CurrentSymbol != sb)
            {
                //设置价格默认为 （委托价格）-> 配置文件的（策略价格）-> 0
                ButtonEnabled = true;
                // The old subscription is dropped before InitSymbolInfo and the new subscription,
                // and CurrentSymbol changes before subscribing, so a late update from the old
                // symbol fails the check in SP_Update.
                this.SP.UnSubscribeAll();
                InitSymbolInfo(sb);

                this.CurrentSymbol = sb;
                // Init is set before SubscribeAsync so the first update can reach SP_Update.
                this.SP.Init = SP_Update;
                this.SP.SubscribeAsync(sb);
            }
            else
            {
                // Any other case, including an empty or unknown code, unsubscribes, disables the
                // buttons, empties the market choices and returns limits and format to their
                // defaults.
                this.SP.UnSubscribeAll();
                this.CurrentSymbol = null;
                ButtonEnabled = false;
                //清空所有市价数据
                MarketPriceList.Clear();
                this.MaxOrderPrice = this.MinOrderPrice = double.NaN;
                this.NumberFormat = "6.3";
            }
        }

        public void InitSymbolInfo(SymbolBase sb)
        {
            //初始化组件
            this.MaxOrderPrice = sb.MaxOrderPrice;
            this.MinOrderPrice = sb.MinOrderPrice;
            // NumberFormat gets the symbol's decimals: Decimal 2 gives "6.2", so prices show two
            // places; ExchID '5' gives "7.2"; a negative Decimal falls back to "6.0".
            if (sb.ExchID == '5')
            {
                NumberFormat = "7." + sb.Decimal;
            }
            else if (sb.Decimal >= 0)
            {
                NumberFormat = "6." + sb.Decimal;
            }
            else
            {
                NumberFormat = "6.0";
            }

            // The list always starts with the constant entries 'N', '0' and '5', in that order.
            // Indexing ConstMktPrice throws KeyNotFoundException if one of these keys is absent.
            MarketPriceList.Clear();
            ConstMktFlag defMkt = ConstMktPrice['N'];
            MarketPriceList.Add(new MarketPrice() { Key = defMkt.MktFlag, Value = string.Format("{0} - {1}", defMkt.PriceStrategy, defMkt.DisplayName) });
            defMkt = ConstMktPrice['0'];
            MarketPriceList.Add(new MarketPrice() { Key = defMkt.MktFlag, Value = string.Format("{0} - {1}", defMkt.PriceStrategy, defMkt.DisplayName) });
            defMkt = ConstMktPrice['5'];
            MarketPriceList.Add(new MarketPrice() { Key = defMkt.MktFlag, Value = string.Format("{0} - {1}", defMkt.PriceStrategy, defMkt.DisplayName) });

            if (!IsHideMarketFlag)
            {
                // Each exchange-specific type uses the first character of its InteriorId as the
                // key and "InteriorId - DisplayName" as the text; for an InteriorId of "A1", the
                // key is 'A'.
                var arrMktPrice = GlobalInfo.GlobalConst.GetGlobalConstDataList(GlobalConst.TransGlobalConstById("Exch_Mkt", sb.ExchID.ToString()));
                IEnumerable<MarketPrice> mktPrices = arrMktPrice.Select(x => new MarketPrice() { Key = x.InteriorId[0], Value = x.InteriorId + " - " + x.DisplayName });
                if (mktPrices != null)
                {
                    foreach (var mktPrice in mktPrices)
                    {
                        MarketPriceList.Add(mktPrice);
                    }
                }
            }

            // Resets the price to 0 and clears the market type for the new symbol; the text
            // changes only if it does not already parse to 0. IsSelfChanged keeps validation from
            // flagging the reset against the new limits.
            this.IsSelfChanged = true;
            SetPrice(0);
            this.IsSelfChanged = false;
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();
        }

        private void PopupWindow_Closed(object sender, RoutedEventArgs e)
        {
            // Returns focus to the input once a popup closes.
            FocusInput();
        }

        /// <summary>
        /// 增加一个最小价格单位
        /// </summary>
        private void OnIncrease()
        {
            // Non-numeric text, that is a market-type entry, cannot be stepped. Example: "10.00"
            // with a unit of 0.01 from GetOrderPriceUnit becomes 10.01.
            double price;
            if (double.TryParse(DisplayPrice, out price))
            {
                if (this.CurrentSymbol != null)
                {
                    price += this.CurrentSymbol.GetOrderPriceUnit(true, price);
                }
                // A step past the limit is dropped rather than clamped: with MaxOrderPrice 10.00
                // and text "10.00", 10.01 is above it per GreatThen and the price stays 10.00.
                if (!double.IsNaN(this.MaxOrderPrice))
                {
                    if (Functions.GreatThen(price, MaxOrderPrice))
                    {
                        return;
                    }
                }
                SetPrice(price);
            }
        }

        /// <summary>
        /// 减少一个最小价格单位
        /// </summary>
        private void OnDecrease()
        {
            // Same as OnIncrease but subtracting the unit for the current price. A step below
            // MinOrderPrice is dropped without change.
            double price;
            if (double.TryParse(DisplayPrice, out price))
            {
                if (this.CurrentSymbol != null)
                {
                    price -= this.CurrentSymbol.GetOrderPriceUnit(false, price);
                }
                if (!double.IsNaN(this.MinOrderPrice))
                {
                    if (Functions.GreatThen(MinOrderPrice, price))
                    {
                        return;
                    }
                }
                // A result that is not above zero becomes 0. With no lower limit, "0.01" minus a
                // unit of 0.01 gives 0, and rounding noise below zero also ends at 0.
                if (!Functions.GreatThen(price, 0d))
                {
                    price = 0;
                }
                SetPrice(price);
            }
        }

        /// <summary>
        /// 设置价格
        /// </summary>
        private void SetPrice(double price)
        {
            // A NaN, such as an unknown limit, is ignored before the market type is touched.
            // Otherwise the price always becomes a plain one, since MktOrderFlg is cleared.
            if (double.IsNaN(price))
            {
                return;
            }
            this.MktOrderFlg = ' ';
            double displayPrice;
            // Writing only when the text differs stops the loop with
            // OrderPrice_DisplayPriceChanged and OrderPrice_PriceChanged. Example: NumberFormat
            // "6.2" and price 10.5 give "F2" and the text "10.50".
            if (!double.TryParse(this.DisplayPrice, out displayPrice) || !ExDoubleHelper.Equality(displayPrice, price))
            {
                DisplayPrice = price.ToString("F" + this.NumberFormat.Substring(this.NumberFormat.Length - 1));
            }
        }

        private void FocusInput()
        {
            if (Input != null)
            {
                // Queued on the dispatcher instead of called directly, so the focus change runs
                // after the current command or event handler has returned.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    Input.Focus();
                }));
            }
        }

        /// <summary>
        /// Numeric text is reformatted from Price with the current decimals, so "10.5" under "6.2"
        /// becomes "10.50". Market-type text is left as it is.
        /// </summary>
        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            double price;
            if (double.TryParse(this.DisplayPrice, out price))
            {
                DisplayPrice = this.Price.ToString("F" + this.NumberFormat.Substring(this.NumberFormat.Length - 1));
            }
            base.OnLostKeyboardFocus(e);
        }

        /// <summary>
        /// Null or empty choices return at once, which also absorbs the re-entry caused by the
        /// reset to null below.
        /// </summary>
        private void OrderPrice_SelectedMarketPriceChanged()
        {
            if (this.SelectedMarketPrice == null || string.IsNullOrEmpty(this.SelectedMarketPrice.Value))
            {
                return;
            }
            // DisplayPrice is assigned before SelectedMarketPrice is cleared because
            // OrderPrice_DisplayPriceChanged reads SelectedMarketPrice to derive MktOrderFlg from
            // non-numeric text.
            this.DisplayPrice = this.SelectedMarketPrice.Value;
            this.SelectedMarketPrice = null;
        }
        #endregion

        /// <summary>
        /// Only DisplayPrice changes not made internally are checked against the limits; all other
        /// properties go to the base validation.
        /// </summary>
        protected override string OnValidateProperty(string propName)
        {
            if (propName == "DisplayPrice" && !this.IsSelfChanged)
            {
                //当小键盘获得焦点表示当前在编辑，此时不应显示错误信息。
                if (ControlBase.KeyboardFocusWithin(Input)) { return string.Empty; }

                // Non-numeric market-type text passes. Numbers above MaxOrderPrice or below
                // MinOrderPrice, per GreatThen, return a message showing the limit with three
                // decimals, whatever NumberFormat says.
                double price;
                if (double.TryParse(this.DisplayPrice, out price))
                {
                    if (!double.IsNaN(MaxOrderPrice) && Functions.GreatThen(price, this.MaxOrderPrice))
                    {
                        return string.Format("不能高于涨停价：{0}", this.MaxOrderPrice.ToString("f3"));
                    }
                    if (!double.IsNaN(MinOrderPrice) && Functions.GreatThen(this.MinOrderPrice, price))
                    {
                        return string.Format("不能低于跌停价：{0}", this.MinOrderPrice.ToString("f3"));
                    }
                }
            }
            return base.OnValidateProperty(propName);
        }
    }

}
