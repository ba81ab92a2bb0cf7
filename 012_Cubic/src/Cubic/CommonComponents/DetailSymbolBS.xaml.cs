/*
 * Draws order-book proportion bars for one quotation symbol. SymbolId is looked up as a symbol,
 * which is subscribed through a proxy for the fields in SubscribeFields. Inner and outer volume
 * and the order-book quantities become the star-sized GridLength properties WidthRate through
 * WidthRate10. On first activation or a symbol change, the previous subscription is dropped, a
 * template key is chosen by symbol type, the widths are reset, the new symbol is subscribed, and
 * one redraw runs at once. Later proxy updates pass through SP_Update to SymbolCallback, which
 * runs on the common dispatcher and ignores updates for a symbol that is no longer current. A
 * Cleared status on the current symbol's market restores the reset widths, the buy and sell area
 * flags mirror the user's SaleCategory config, and OnDispose releases the proxy and the market
 * status handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Cubic.Config.User;

using Cubic;
using Cubic.Quotation;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Utils;

namespace Cubic.CommonComponents
{
    /// <summary>
    /// DetailSymbolBS.xaml 的交互逻辑
    /// </summary>
    public class DetailSymbolBS : FloatingWindow
    {
        /// <summary>
        /// These fields cover last/close/volume, inner and outer volume, five price and quantity
        /// levels each side, and status. The ratio bar and the depth bars read these quantities.
        /// </summary>
        private static Quotation.SymbolField[] SubscribeFields = new Quotation.SymbolField[]
        {
            SymbolField.Code,
            SymbolField.Name,
            SymbolField.KnockPrice,
            SymbolField.ClosePrice,
            SymbolField.TotalKnockQty,
            SymbolField.InnerVolume,
            SymbolField.OuterVolume,
            SymbolField.SellPrice1,
            SymbolField.SellQty1,
            SymbolField.SellPrice2,
            SymbolField.SellQty2,
            SymbolField.SellPrice3,
            SymbolField.SellQty3,
            SymbolField.SellPrice4,
            SymbolField.SellQty4,
            SymbolField.SellPrice5,
            SymbolField.SellQty5,
            SymbolField.BuyPrice1,
            SymbolField.BuyQty1,
            SymbolField.BuyPrice2,
            SymbolField.BuyQty2,
            SymbolField.BuyPrice3,
            SymbolField.BuyQty3,
            SymbolField.BuyPrice4,
            SymbolField.BuyQty4,
            SymbolField.BuyPrice5,
            SymbolField.BuyQty5,
            SymbolField.TradeStatus,
        };

        /// <summary>
        /// The single subscription proxy for this control. It is re-pointed at each new symbol with
        /// UnSubscribeAll and SubscribeAsync rather than rebuilt, and OnDispose disposes it and
        /// sets it to null.
        /// </summary>
        private SubscribeProxy SP = new SubscribeProxy(SubscribeFields);

        /// <summary>
        /// WidthRate holds the inner-to-outer volume ratio as a star GridLength, so it can size a
        /// grid column or row directly. It defaults to 0* until a symbol is attached.
        /// </summary>
        public static readonly DependencyProperty WidthRateProperty = DependencyProperty.Register(
            "WidthRate",
            typeof(GridLength),
            typeof(DetailSymbolBS),
            new FrameworkPropertyMetadata(
                new GridLength(0, GridUnitType.Star),
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        public GridLength WidthRate
        {
            get { return (GridLength)this.GetValue(WidthRateProperty); }
            set { this.SetValue(WidthRateProperty, value); }
        }

        /// <summary>
        /// WidthRate1 to WidthRate10 share one pattern and default to 0*. For stocks they hold the
        /// ten depth levels, WidthRate1 to WidthRate5 being SellQty5 down to SellQty1 and
        /// WidthRate6 to WidthRate10 being BuyQty1 up to BuyQty5. For futures and options only
        /// WidthRate1 (buy), WidthRate2 (sell) and WidthRate3 (fixed 1*) are written.
        /// </summary>
        public static readonly DependencyProperty WidthRate1Property = DependencyProperty.Register(
            "WidthRate1",
            typeof(GridLength),
            typeof(DetailSymbolBS),
            new FrameworkPropertyMetadata(
                new GridLength(0, GridUnitType.Star),
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        public GridLength WidthRate1
        {
            get { return (GridLength)this.GetValue(WidthRate1Property); }
            set { this.SetValue(WidthRate1Property, value); }
        }

        public static readonly DependencyProperty WidthRate2Property = DependencyProperty.Register(
            "WidthRate2",
            typeof(GridLength),
            typeof(DetailSymbolBS),
            new FrameworkPropertyMetadata(
                new GridLength(0, GridUnitType.Star),
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        public GridLength WidthRate2
        {
            get { return (GridLength)this.GetValue(WidthRate2Property); }
            set { this.SetValue(WidthRate2Property, value); }
        }

        public static readonly DependencyProperty WidthRate3Property = DependencyProperty.Register(
            "WidthRate3", 
            typeof(GridLength), 
            typeof(DetailSymbolBS),
            new FrameworkPropertyMetadata(
                new GridLength(0, GridUnitType.Star),
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        public GridLength WidthRate3
        {
            get { return (GridLength)this.GetValue(WidthRate3Property); }
            set { this.SetValue(WidthRate3Property, value); }
        }

        public static readonly DependencyProperty WidthRate4Property = DependencyProperty.Register(
            "WidthRate4",
            typeof(GridLength),
            typeof(DetailSymbolBS),
            new FrameworkPropertyMetadata(
                new GridLength(0, GridUnitType.Star),
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        public GridLength WidthRate4
        {
            get { return (GridLength)this.GetValue(WidthRate4Property); }
            set { this.SetValue(WidthRate4Property, value); }
        }

        public static readonly DependencyProperty WidthRate5Property = DependencyProperty.Register(
            "WidthRate5",
            typeof(GridLength),
            typeof(DetailSymbolBS),
            new FrameworkPropertyMetadata(
                new GridLength(0, GridUnitType.Star),
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        public GridLength WidthRate5
        {
            get { return (GridLength)this.GetValue(WidthRate5Property); }
            set { this.SetValue(WidthRate5Property, value); }
        }

        public static readonly DependencyProperty WidthRate6Property = DependencyProperty.Register(
            "WidthRate6",
            typeof(GridLength),
            typeof(DetailSymbolBS),
            new FrameworkPropertyMetadata(
                new GridLength(0, GridUnitType.Star),
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        public GridLength WidthRate6
        {
            get { return (GridLength)this.GetValue(WidthRate6Property); }
            set { this.SetValue(WidthRate6Property, value); }
        }

        public static readonly DependencyProperty WidthRate7Property = DependencyProperty.Register(
            "WidthRate7",
            typeof(GridLength),
            typeof(DetailSymbolBS),
            new FrameworkPropertyMetadata(
                new GridLength(0, GridUnitType.Star),
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        public GridLength WidthRate7
        {
            get { return (GridLength)this.GetValue(WidthRate7Property); }
            set { this.SetValue(WidthRate7Property, value); }
        }

        public static readonly DependencyProperty WidthRate8Property = DependencyProperty.Register(
            "WidthRate8",
            typeof(GridLength),
            typeof(DetailSymbolBS),
            new FrameworkPropertyMetadata(
                new GridLength(0, GridUnitType.Star),
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        public GridLength WidthRate8
        {
            get { return (GridLength)this.GetValue(WidthRate8Property); }
            set { this.SetValue(WidthRate8Property, value); }
        }

        public static readonly DependencyProperty WidthRate9Property = DependencyProperty.Register(
            "WidthRate9",
            typeof(GridLength),
            typeof(DetailSymbolBS),
            new FrameworkPropertyMetadata(
                new GridLength(0, GridUnitType.Star),
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        public GridLength WidthRate9
        {
            get { return (GridLength)this.GetValue(WidthRate9Property); }
            set { this.SetValue(WidthRate9Property, value); }
        }

        /// <summary>
        /// Last depth slot. For stocks it carries BuyQty5, and futures and options never write it,
        /// so it keeps the 0* set at symbol change.
        /// </summary>
        public static readonly DependencyProperty WidthRate10Property = DependencyProperty.Register(
            "WidthRate10",
            typeof(GridLength),
            typeof(DetailSymbolBS),
            new FrameworkPropertyMetadata(
                new GridLength(0, GridUnitType.Star),
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        public GridLength WidthRate10
        {
            get { return (GridLength)this.GetValue(WidthRate10Property); }
            set { this.SetValue(WidthRate10Property, value); }
        }

        #region DPs
        /// <summary>
        /// Char flags copied from the user's SaleCategory config. Their default is a space until
        /// OnFirstActived reads the config.
        /// </summary>
        public static readonly DependencyProperty BuyAreaFlagProperty = DependencyProperty.Register(
            "BuyAreaFlag",
            typeof(char),
            typeof(DetailSymbolBS),
            new FrameworkPropertyMetadata(
                ' ',
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        public static readonly DependencyProperty SellAreaFlagProperty = DependencyProperty.Register(
            "SellAreaFlag",
            typeof(char),
            typeof(DetailSymbolBS),
            new FrameworkPropertyMetadata(
                ' ',
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));
        #endregion

        /// <summary>
        /// Backing delegate for BuyAreaFlagChanged. The add and remove accessors only combine into
        /// and out of this field.
        /// </summary>
        private PropertyChangedHandler pv;

        public char BuyAreaFlag
        {
            get
            {
                return (char)this.GetValue(BuyAreaFlagProperty);
            }
            set
            {
                this.SetValue(BuyAreaFlagProperty, value);
            }
        }

        public event PropertyChangedHandler BuyAreaFlagChanged
        {
            add { pv += value; }
            remove { pv -= value; }
        }

        /// <summary>
        /// Backing delegate for SellAreaFlagChanged, kept the same way as pv.
        /// </summary>
        private PropertyChangedHandler pw;

        public char SellAreaFlag
        {
            get 
            {
                return (char)this.GetValue(SellAreaFlagProperty);
            }
            set
            {
                this.SetValue(SellAreaFlagProperty, value);
            } 
        }

        public event PropertyChangedHandler SellAreaFlagChanged
        {
            add { pw += value; }
            remove { pw -= value; }
        }

        /// <summary>
        /// The XAML is loaded by relative URI rather than through a generated InitializeComponent,
        /// then two handlers are attached. The market status handler is on a shared quotation
        /// center, so it outlives this control unless OnDispose detaches it.
        /// </summary>
        public DetailSymbolBS()
        {
            Application.LoadComponent(this, QuadeRia.Common.Helpers.XamlHelper.GetRelativeUri("DetailSymbolBS.xaml", UriKind.Relative));
            // Added through the SymbolIdChanged accessor, this handler is stored in px alongside
            // any external subscribers.
            SymbolIdChanged += new PropertyChangedHandler(DetailSymbolBS_SymbolIdChanged);
            Quotation.QuotationCenter.QuotCenter.MarketStatusChangedEvent += new EventHandler<MarketStatusChangedArgs>(Market_MarketStatusChangedEvent);
        }

        /// <summary>
        /// Tears down in a fixed order. The proxy is disposed only if it exists and is not already
        /// disposed, so a second call skips that block. The SimulateUpdate callback is cleared so
        /// the proxy no longer refers back to SP_Update. The market handler is removed last.
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();
            if (SP != null && !SP.IsDisposed)
            {
                SP.Dispose();
                // Clearing the delegate drops the proxy's reference to this control's method after
                // disposal.
                SP.SimulateUpdate = null;
                SP = null;
            }
            // A new delegate instance still removes the earlier one, because delegates compare
            // equal by target and method.
            Quotation.QuotationCenter.QuotCenter.MarketStatusChangedEvent -= new EventHandler<MarketStatusChangedArgs>(Market_MarketStatusChangedEvent);
        }

        #region 初始化
        /// <summary>
        /// Runs once, on first activation. The config node must be read before the flags are set,
        /// and the symbol is attached last, so that a SymbolId bound before activation is
        /// subscribed now.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // GetNodeInUserConfig fills MyConfig through the out parameter. Everything below in
            // this method, and MyConfig_PropertyChanged, reads that instance.
            Config.ConfigTool.GetNodeInUserConfig<SaleCategory>(out this.MyConfig);
            // Config changes are followed from here on. The handler is not detached in OnDispose.
            MyConfig.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(MyConfig_PropertyChanged); 
            BuyAreaFlag = MyConfig.BuyAreaCategory;
            SellAreaFlag = MyConfig.SellAreaCategory;
            // Called directly because the SymbolId may have been set before activation. If it
            // resolves to the symbol already held, the call returns early.
            DetailSymbolBS_SymbolIdChanged();
        }

        /// <summary>
        /// SaleCategory node from the user config, assigned in OnFirstActived. It stays null before
        /// first activation.
        /// </summary>
        private Config.User.SaleCategory MyConfig;

        /// <summary>
        /// Any property change on the config node copies both categories again, whichever property
        /// actually changed. Re-assigning an unchanged value is harmless.
        /// </summary>
        void MyConfig_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            BuyAreaFlag = MyConfig.BuyAreaCategory;
            SellAreaFlag = MyConfig.SellAreaCategory;
        }
        #endregion

        /// <summary>
        /// Switches the control to the symbol named by SymbolId. Unknown ids and repeats of the
        /// current symbol are ignored, so duplicate change notifications cost nothing. Otherwise
        /// the steps run in order: drop the old subscriptions, store the symbol, choose the
        /// template, reset all widths, wire the callbacks, subscribe, and draw once.
        /// </summary>
        void DetailSymbolBS_SymbolIdChanged()
        {
            // A null result means SymbolId is unknown to the quotation center, or null itself. In
            // that case the current symbol and subscription are kept.
            var symb = Business.BusinessCenter.QuotationCenter.GetSymbol(SymbolId);

            if (symb == null || symb == this.Symbol)
            {
                return;
            }

            // Unsubscribing before Symbol changes keeps updates for the old symbol out. Any that
            // are still queued are dropped by the check in SymbolCallback.
            SP.UnSubscribeAll(); 
            Symbol = symb;

            // Reads the new Symbol, so it must come after the assignment above.
            SetGoodsType();

            // Reset state: 1* for the volume ratio and 0* for every depth bar. Old bars therefore
            // disappear until fresh data is drawn, and a depth level stays at 0* whenever the
            // maximum quantity is zero.
            WidthRate = new GridLength(1, GridUnitType.Star);
            WidthRate1 = new GridLength(0, GridUnitType.Star);
            WidthRate2 = new GridLength(0, GridUnitType.Star);
            WidthRate3 = new GridLength(0, GridUnitType.Star);
            WidthRate4 = new GridLength(0, GridUnitType.Star);
            WidthRate5 = new GridLength(0, GridUnitType.Star);
            WidthRate6 = new GridLength(0, GridUnitType.Star);
            WidthRate7 = new GridLength(0, GridUnitType.Star);
            WidthRate8 = new GridLength(0, GridUnitType.Star);
            WidthRate9 = new GridLength(0, GridUnitType.Star);
            WidthRate10 = new GridLength(0, GridUnitType.Star);

            //请求订阅
            SP.Init = SP_Update;
            // SP.Init and SP.SimulateUpdate both route to SP_Update, so initial data and later
            // updates take the same redraw path.
            SP.SimulateUpdate = SP_Update;
            // The subscription is asynchronous, so data may arrive after the direct SymbolCallback
            // below.
            SP.SubscribeAsync(symb);

            // Draws at once from whatever values the symbol already holds, without waiting for the
            // subscription.
            SymbolCallback(symb);
        }

        /// <summary>
        /// Raised by the shared quotation center, possibly off the UI thread, so the body is
        /// marshalled through the common dispatcher.
        /// </summary>
        void Market_MarketStatusChangedEvent(object sender, MarketStatusChangedArgs e)
        {
            // Invoke waits until the dispatcher has run the action, so the caller blocks while the
            // properties are set.
            QuadeRia.Common.CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                // Acts only when three conditions hold together: a symbol is attached, its market
                // is the one reported, and that market is now Cleared. Other statuses and other
                // markets leave the bars as they are.
                if (this.Symbol != null && this.Symbol.Market == e.Market && e.Market.Status == MarketStatus.Cleared)
                {
                    WidthRate = new GridLength(1, GridUnitType.Star);
                    WidthRate1 = new GridLength(0, GridUnitType.Star);
                    WidthRate2 = new GridLength(0, GridUnitType.Star);
                    WidthRate3 = new GridLength(0, GridUnitType.Star);
                    WidthRate4 = new GridLength(0, GridUnitType.Star);
                    WidthRate5 = new GridLength(0, GridUnitType.Star);
                    WidthRate6 = new GridLength(0, GridUnitType.Star);
                    WidthRate7 = new GridLength(0, GridUnitType.Star);
                    WidthRate8 = new GridLength(0, GridUnitType.Star);
                    WidthRate9 = new GridLength(0, GridUnitType.Star);
                    WidthRate10 = new GridLength(0, GridUnitType.Star);
                }
            }));
        }

        /// <summary>
        /// Recomputes the star widths from the symbol's current quantities on the common
        /// dispatcher. Stocks use five levels on each side, while futures and options use only the
        /// first level. Other symbol types change nothing.
        /// </summary>
        void SymbolCallback(SymbolBase symb)
        {
            QuadeRia.Common.CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                // Drops calls for a symbol other than the current one, such as a late update from
                // a subscription replaced in DetailSymbolBS_SymbolIdChanged.
                if (this.Symbol != symb)
                    return;

                // The maximum over all ten levels is the scale for every bar, so the deepest level
                // gets the widest bar.
                if (Symbol.SymbolType == SymbolType.Stock) //股票
                {
                    //买卖占比
                    if (Symbol.OuterVolume != 0)
                    {
                        // Ratio of inner to outer volume. For example, inner 300 and outer 200
                        // give 1.5*. When outer volume is zero, stocks get 0*, whereas futures and
                        // options get 1*.
                        WidthRate = new GridLength((Symbol.InnerVolume + 0.0) / Symbol.OuterVolume, GridUnitType.Star);
                    }
                    else
                    { WidthRate = new GridLength(0, GridUnitType.Star); }

                    //盘口最大量
                    var all = Math.Max(Symbol.SellQty1,
                                Math.Max(Symbol.SellQty2,
                                Math.Max(Symbol.SellQty3,
                                Math.Max(Symbol.SellQty4,
                                Math.Max(Symbol.SellQty5,
                                Math.Max(Symbol.BuyQty1,
                                Math.Max(Symbol.BuyQty2,
                                Math.Max(Symbol.BuyQty3,
                                Math.Max(Symbol.BuyQty4,
                                Symbol.BuyQty5)))))))));

                    // If all ten quantities are zero, the level widths are left as they were,
                    // which is 0* right after a symbol change.
                    if (all != 0)
                    {
                        //委买委卖进度
                        if (1 - (Symbol.SellQty5 + 0.0) / all > 0)
                        {
                            // Let p be SellQty5 divided by all. The star value is p / (1 - p), and
                            // against a 1* sibling it takes exactly share p. For example, with all
                            // = 800 and SellQty5 = 200, p = 0.25, giving 0.25 / 0.75 = 0.333*.
                            WidthRate1 = new GridLength((Symbol.SellQty5 + 0.0) / all / (1 - ((Symbol.SellQty5 + 0.0) / all)), GridUnitType.Star);
                        }
                        else
                        {
                            // Reached when this level equals the maximum, so p = 1 and p / (1 - p)
                            // would divide by zero. 1000* stands in as a very large weight, so the
                            // bar fills nearly the whole row.
                            WidthRate1 = new GridLength(1000, GridUnitType.Star);
                        }

                        if (1 - (Symbol.SellQty4 + 0.0) / all > 0)
                        {
                            WidthRate2 = new GridLength((Symbol.SellQty4 + 0.0) / all / (1 - ((Symbol.SellQty4 + 0.0) / all)), GridUnitType.Star);
                        }
                        else
                        {
                            WidthRate2 = new GridLength(1000, GridUnitType.Star);
                        }

                        if (1 - (Symbol.SellQty3 + 0.0) / all > 0)
                        {
                            WidthRate3 = new GridLength((Symbol.SellQty3 + 0.0) / all / (1 - ((Symbol.SellQty3 + 0.0) / all)), GridUnitType.Star);
                        }
                        else
                        {
                            WidthRate3 = new GridLength(1000, GridUnitType.Star);
                        }

                        if (1 - (Symbol.SellQty2 + 0.0) / all > 0)
                        {
                            WidthRate4 = new GridLength((Symbol.SellQty2 + 0.0) / all / (1 - ((Symbol.SellQty2 + 0.0) / all)), GridUnitType.Star);
                        }
                        else
                        {
                            WidthRate4 = new GridLength(1000, GridUnitType.Star);
                        }

                        if (1 - (Symbol.SellQty1 + 0.0) / all > 0)
                        {
                            WidthRate5 = new GridLength((Symbol.SellQty1 + 0.0) / all / (1 - ((Symbol.SellQty1 + 0.0) / all)), GridUnitType.Star);
                        }
                        else
                        {
                            WidthRate5 = new GridLength(1000, GridUnitType.Star);
                        }

                        // The buy side starts here. WidthRate6 to WidthRate10 run from BuyQty1 to
                        // BuyQty5, mirroring the sell side, which ran from level 5 down to level
                        // 1.
                        if (1 - (Symbol.BuyQty1 + 0.0) / all > 0)
                        {
                            WidthRate6 = new GridLength((Symbol.BuyQty1 + 0.0) / all / (1 - ((Symbol.BuyQty1 + 0.0) / all)), GridUnitType.Star);
                        }
                        else
                        {
                            WidthRate6 = new GridLength(1000, GridUnitType.Star);
                        }

                        if (1 - (Symbol.BuyQty2 + 0.0) / all > 0)
                        {
                            WidthRate7 = new GridLength((Symbol.BuyQty2 + 0.0) / all / (1 - ((Symbol.BuyQty2 + 0.0) / all)), GridUnitType.Star);
                        }
                        else
                        {
                            WidthRate7 = new GridLength(1000, GridUnitType.Star);
                        }

                        if (1 - (Symbol.BuyQty3 + 0.0) / all > 0)
                        {
                            WidthRate8 = new GridLength((Symbol.BuyQty3 + 0.0) / all / (1 - ((Symbol.BuyQty3 + 0.0) / all)), GridUnitType.Star);
                        }
                        else
                        {
                            WidthRate8 = new GridLength(1000, GridUnitType.Star);
                        }

                        if (1 - (Symbol.BuyQty4 + 0.0) / all > 0)
                        {
                            WidthRate9 = new GridLength((Symbol.BuyQty4 + 0.0) / all / (1 - ((Symbol.BuyQty4 + 0.0) / all)), GridUnitType.Star);
                        }
                        else
                        {
                            WidthRate9 = new GridLength(1000, GridUnitType.Star);
                        }

                        if (1 - (Symbol.BuyQty5 + 0.0) / all > 0)
                        {
                            WidthRate10 = new GridLength((Symbol.BuyQty5 + 0.0) / all / (1 - ((Symbol.BuyQty5 + 0.0) / all)), GridUnitType.Star);
                        }
                        else
                        {
                            WidthRate10 = new GridLength(1000, GridUnitType.Star);
                        }
                    }
                }
                else if (Symbol.SymbolType == SymbolType.Future)//期货
                {
                    // Same ratio as for stocks, except that a zero outer volume gives 1* here
                    // instead of 0*.
                    if (Symbol.OuterVolume != 0)
                    {
                        WidthRate = new GridLength((Symbol.InnerVolume + 0.0) / Symbol.OuterVolume, GridUnitType.Star);
                    }
                    else
                    {
                        WidthRate = new GridLength(1, GridUnitType.Star);
                    }
                    // Only the first level is drawn, scaled by the larger of the two first-level
                    // quantities. For example, BuyQty1 = 50 and SellQty1 = 100 give all = 100.
                    var all = Math.Max(Symbol.BuyQty1, Symbol.SellQty1);

                    if (all != 0)
                    {
                        // Continuing the example, the buy side has p = 0.5, which gives 1*.
                        if (1 - (Symbol.BuyQty1 + 0.0) / all > 0)
                        {
                            WidthRate1 = new GridLength((Symbol.BuyQty1 + 0.0) / all / (1 - ((Symbol.BuyQty1 + 0.0) / all)), GridUnitType.Star);
                        }
                        else
                        {
                            // The larger side always lands here with p = 1 and gets 1000*. In the
                            // example, that side is the sell quantity of 100.
                            WidthRate1 = new GridLength(1000, GridUnitType.Star);
                        }

                        if (1 - (Symbol.SellQty1 + 0.0) / all > 0)
                        {
                            WidthRate2 = new GridLength((Symbol.SellQty1 + 0.0) / all / (1 - ((Symbol.SellQty1 + 0.0) / all)), GridUnitType.Star);
                        }
                        else
                        {
                            WidthRate2 = new GridLength(1000, GridUnitType.Star);
                        }
                    }

                    // Set unconditionally, even when both quantities are zero.
                    WidthRate3 = new GridLength(1, GridUnitType.Star);
                }
                else if (Symbol.SymbolType == SymbolType.Option)//期权
                {
                    // Options use the same first-level-only layout and the same fallbacks as
                    // futures.
                    if (Symbol.OuterVolume != 0)
                    {
                        WidthRate = new GridLength((Symbol.InnerVolume + 0.0) / Symbol.OuterVolume, GridUnitType.Star);
                    }
                    else
                    {
                        WidthRate = new GridLength(1, GridUnitType.Star);
                    }

                    // Scale for the two first-level bars. When it is zero, WidthRate1 and
                    // WidthRate2 are not touched.
                    var all = Math.Max(Symbol.BuyQty1, Symbol.SellQty1);

                    if (all != 0)
                    {
                        if (1 - (Symbol.BuyQty1 + 0.0) / all > 0)
                        {
                            WidthRate1 = new GridLength((Symbol.BuyQty1 + 0.0) / all / (1 - ((Symbol.BuyQty1 + 0.0) / all)), GridUnitType.Star);
                        }
                        else
                        {
                            WidthRate1 = new GridLength(1000, GridUnitType.Star);
                        }

                        if (1 - (Symbol.SellQty1 + 0.0) / all > 0)
                        {
                            WidthRate2 = new GridLength((Symbol.SellQty1 + 0.0) / all / (1 - ((Symbol.SellQty1 + 0.0) / all)), GridUnitType.Star);
                        }
                        else
                        {
                            WidthRate2 = new GridLength(1000, GridUnitType.Star);
                        }
                    }

                    WidthRate3 = new GridLength(1, GridUnitType.Star);
                }
            }));
        }

        /// <summary>
        /// Proxy callback for both the initial data and later updates. The sender is cast to
        /// SymbolBase so that SymbolCallback can compare it with the current symbol.
        /// </summary>
        void SP_Update(object sender, UpdateEventArgs e)
        {
            SymbolCallback(sender as SymbolBase);
        }

        #region SymbolId 适用证券ID
        /// <summary>
        /// Setting this property drives a symbol switch through DetailSymbolBS_SymbolIdChanged,
        /// which is registered on SymbolIdChanged in the constructor. The attribute arguments are
        /// kept as written.
        /// </summary>
        [AutoTrigger("SymbolID", AutoTriggerMode.TwoWay)]
        public string SymbolId
        {
            get
            {
                return (string)this.GetValue(SymbolIdProperty);
            }
            set
            {
                this.SetValue(SymbolIdProperty, value);
            }
        }

        /// <summary>
        /// Defaults to null. A null or unknown id resolves to no symbol and leaves the control
        /// unchanged.
        /// </summary>
        public static readonly DependencyProperty SymbolIdProperty = DependencyProperty.Register(
            "SymbolId",
            typeof(string),
            typeof(DetailSymbolBS),
            new FrameworkPropertyMetadata(
                null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Backing delegate for SymbolIdChanged. It holds the constructor's own handler plus any
        /// external subscribers.
        /// </summary>
        private PropertyChangedHandler px;
        public event PropertyChangedHandler SymbolIdChanged
        {
            add { px += value; }
            remove { px -= value; }
        }
        #endregion

        #region Symbol 适用证券
        /// <summary>
        /// The symbol currently shown. It is assigned only in DetailSymbolBS_SymbolIdChanged, and
        /// SymbolCallback compares incoming updates against it.
        /// </summary>
        public Quotation.SymbolBase Symbol
        {
            get
            {
                return (Quotation.SymbolBase)this.GetValue(SymbolProperty);
            }
            set
            {
                this.SetValue(SymbolProperty, value);
            }
        }

        public static readonly DependencyProperty SymbolProperty = DependencyProperty.Register(
            "Symbol",
            typeof(Quotation.SymbolBase),
            typeof(DetailSymbolBS),
            new FrameworkPropertyMetadata(
                null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Every read returns a new command instance. Executing it forwards the clicked price to
        /// ClickPrice, and does nothing while ClickPrice is unset.
        /// </summary>
        public System.Windows.Input.ICommand ClickPriceCommand
        {
            get
            {
                return new DelegateCommand<double>(cc =>
                {
                    if (ClickPrice != null)
                    {
                        ClickPrice(cc);
                    }
                });
            }
        }

        #endregion

        #region 设置委托
        //设置委托
        void SetGoodsType()
        {
            // A null Symbol leaves TemplateKey unchanged. The only call in this class comes right
            // after a non-null symbol is stored.
            if (this.Symbol != null)
            {
                switch (this.Symbol.SymbolType)
                {
                    case SymbolType.Stock:
                        this.TemplateKey = "StockBS5";//股票
                        break;
                    case SymbolType.Future:
                        this.TemplateKey = "FutureBS1";//期货
                        break;
                    case SymbolType.Option:
                        this.TemplateKey = "OptionBS1";//期权
                        break;
                    // Any symbol type without its own case falls back to the five-level stock
                    // template.
                    default:
                        this.TemplateKey = "StockBS5";
                        break;
                }
            }
        }

        /// <summary>
        /// Receives prices from ClickPriceCommand. It is internal, so only code in this assembly
        /// can assign it.
        /// </summary>
        internal Action<double> ClickPrice;
        #endregion
    }
}
