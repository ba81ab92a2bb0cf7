/*
 * Shows a stock's five bid and five ask levels and turns their quantities, plus inner versus outer
 * volume, into star-sized GridLength weights for proportional bars in the markup loaded from
 * StockBS5.xaml. A symbol id, set directly or through the "SymbolID" trigger, is resolved to a
 * symbol. The control then subscribes a SubscribeProxy to a fixed field list, and every initial or
 * simulated update passes through SP_Update into SymbolCallback, which recomputes the weights on
 * the dispatcher. OnFirstActived picks the horizontal or vertical template, copies the buy, sell
 * and knock area flags from user configuration, and runs the symbol handler once. Market-open
 * notifications reset the bars. Three order commands open an order window for the current symbol
 * at a given price.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cubic.Account;
using Cubic.Business;
using Cubic.Config;
using Cubic.Config.User;
using Cubic.Connection;
using Cubic.Quotation;
using Cubic.Trade;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;
using QuadeRia.Controls;
using Cubic.GlobalInfo;
using QuadeRia.Common.Controls;
using System.Windows.Threading;

namespace Cubic.DiyComponents
{
    ///<summary>
    /// dm买卖五档
    /// </summary>
    public class StockBS5 : WindowBase
    {
        ///<summary>买卖区域配置</summary>
        SaleCategory MyConfig;

        #region Property WidthRate
        ///<summary>宽度权重</summary>
        public GridLength WidthRate
        {
            get { return (GridLength)GetValue(WidthRateProperty); }
            set { SetValue(WidthRateProperty, value); }
        }

        /// <summary>
        /// The event is declared alongside the property, but among these events only
        /// SymbolIdChanged gets a handler inside this class.
        /// </summary>
        public event PropertyChangedHandler WidthRateChanged;

        /// <summary>
        /// WidthRate holds the inner-to-outer volume ratio as a star weight. It starts at 1 star
        /// and goes back to 1 star whenever the symbol changes, the symbol is cleared, the symbol's
        /// market opens, or OuterVolume is 0.
        /// </summary>
        public static readonly DependencyProperty WidthRateProperty = DependencyProperty.Register("WidthRate", typeof(GridLength), typeof(StockBS5), new FrameworkPropertyMetadata(new GridLength(1, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        #endregion

        #region Property WidthRate1
        ///<summary>买定价1宽度权重</summary>
        public GridLength WidthRate1
        {
            get { return (GridLength)GetValue(WidthRate1Property); }
            set { SetValue(WidthRate1Property, value); }
        }

        public event PropertyChangedHandler WidthRate1Changed;

        /// <summary>
        /// The per-level weights start at 0 star, so a star column sized by one of them gets no
        /// width until SymbolCallback sees a nonzero quantity. WidthRate1 to WidthRate5 follow buy
        /// levels 1 to 5, and WidthRate6 to WidthRate10 follow sell levels 1 to 5 in the same
        /// order.
        /// </summary>
        public static readonly DependencyProperty WidthRate1Property = DependencyProperty.Register("WidthRate1", typeof(GridLength), typeof(StockBS5), new FrameworkPropertyMetadata(new GridLength(0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        #endregion

        #region Property WidthRate2
        ///<summary>买定价2宽度权重</summary>
        public GridLength WidthRate2
        {
            get { return (GridLength)GetValue(WidthRate2Property); }
            set { SetValue(WidthRate2Property, value); }
        }

        public event PropertyChangedHandler WidthRate2Changed;

        public static readonly DependencyProperty WidthRate2Property = DependencyProperty.Register("WidthRate2", typeof(GridLength), typeof(StockBS5), new FrameworkPropertyMetadata(new GridLength(0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        #endregion

        #region Property WidthRate3
        ///<summary>买定价3宽度权重</summary>
        public GridLength WidthRate3
        {
            get { return (GridLength)GetValue(WidthRate3Property); }
            set { SetValue(WidthRate3Property, value); }
        }

        public event PropertyChangedHandler WidthRate3Changed;

        public static readonly DependencyProperty WidthRate3Property = DependencyProperty.Register("WidthRate3", typeof(GridLength), typeof(StockBS5), new FrameworkPropertyMetadata(new GridLength(0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        #endregion

        #region Property WidthRate4
        ///<summary>买定价4宽度权重</summary>
        public GridLength WidthRate4
        {
            get { return (GridLength)GetValue(WidthRate4Property); }
            set { SetValue(WidthRate4Property, value); }
        }

        public event PropertyChangedHandler WidthRate4Changed;

        public static readonly DependencyProperty WidthRate4Property = DependencyProperty.Register("WidthRate4", typeof(GridLength), typeof(StockBS5), new FrameworkPropertyMetadata(new GridLength(0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        #endregion

        #region Property WidthRate5
        ///<summary>买定价5宽度权重</summary>
        public GridLength WidthRate5
        {
            get { return (GridLength)GetValue(WidthRate5Property); }
            set { SetValue(WidthRate5Property, value); }
        }

        public event PropertyChangedHandler WidthRate5Changed;

        public static readonly DependencyProperty WidthRate5Property = DependencyProperty.Register("WidthRate5", typeof(GridLength), typeof(StockBS5), new FrameworkPropertyMetadata(new GridLength(0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        #endregion

        #region Property WidthRate6
        ///<summary>卖定价1宽度权重</summary>
        public GridLength WidthRate6
        {
            get { return (GridLength)GetValue(WidthRate6Property); }
            set { SetValue(WidthRate6Property, value); }
        }

        public event PropertyChangedHandler WidthRate6Changed;

        public static readonly DependencyProperty WidthRate6Property = DependencyProperty.Register("WidthRate6", typeof(GridLength), typeof(StockBS5), new FrameworkPropertyMetadata(new GridLength(0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        #endregion

        #region Property WidthRate7
        ///<summary>卖定价2宽度权重</summary>
        public GridLength WidthRate7
        {
            get { return (GridLength)GetValue(WidthRate7Property); }
            set { SetValue(WidthRate7Property, value); }
        }

        public event PropertyChangedHandler WidthRate7Changed;

        public static readonly DependencyProperty WidthRate7Property = DependencyProperty.Register("WidthRate7", typeof(GridLength), typeof(StockBS5), new FrameworkPropertyMetadata(new GridLength(0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        #endregion

        #region Property WidthRate8
        ///<summary>卖定价3宽度权重</summary>
        public GridLength WidthRate8
        {
            get { return (GridLength)GetValue(WidthRate8Property); }
            set { SetValue(WidthRate8Property, value); }
        }

        public event PropertyChangedHandler WidthRate8Changed;

        public static readonly DependencyProperty WidthRate8Property = DependencyProperty.Register("WidthRate8", typeof(GridLength), typeof(StockBS5), new FrameworkPropertyMetadata(new GridLength(0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        #endregion

        #region Property WidthRate9
        ///<summary>卖定价4宽度权重</summary>
        public GridLength WidthRate9
        {
            get { return (GridLength)GetValue(WidthRate9Property); }
            set { SetValue(WidthRate9Property, value); }
        }

        public event PropertyChangedHandler WidthRate9Changed;

        public static readonly DependencyProperty WidthRate9Property = DependencyProperty.Register("WidthRate9", typeof(GridLength), typeof(StockBS5), new FrameworkPropertyMetadata(new GridLength(0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        #endregion

        #region Property WidthRate10
        ///<summary>卖定价5宽度权重</summary>
        public GridLength WidthRate10
        {
            get { return (GridLength)GetValue(WidthRate10Property); }
            set { SetValue(WidthRate10Property, value); }
        }

        public event PropertyChangedHandler WidthRate10Changed;

        public static readonly DependencyProperty WidthRate10Property = DependencyProperty.Register("WidthRate10", typeof(GridLength), typeof(StockBS5), new FrameworkPropertyMetadata(new GridLength(0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        #endregion

        #region Property BuyAreaFlag
        ///<summary>买入区域标志</summary>
        public char BuyAreaFlag
        {
            get { return (char)GetValue(BuyAreaFlagProperty); }
            set { SetValue(BuyAreaFlagProperty, value); }
        }

        public event PropertyChangedHandler BuyAreaFlagChanged;

        /// <summary>
        /// All three area flags start as a blank character. They get their real values from the
        /// user configuration in OnFirstActived and again whenever that configuration raises
        /// PropertyChanged.
        /// </summary>
        public static readonly DependencyProperty BuyAreaFlagProperty = DependencyProperty.Register("BuyAreaFlag", typeof(char), typeof(StockBS5), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        #endregion

        #region Property SellAreaFlag
        ///<summary>卖出区域标志</summary>
        public char SellAreaFlag
        {
            get { return (char)GetValue(SellAreaFlagProperty); }
            set { SetValue(SellAreaFlagProperty, value); }
        }

        public event PropertyChangedHandler SellAreaFlagChanged;

        public static readonly DependencyProperty SellAreaFlagProperty = DependencyProperty.Register("SellAreaFlag", typeof(char), typeof(StockBS5), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        #endregion

        #region Property KnockAreaFlag
        /// <summary>
        /// 撤单标志
        /// </summary>
        public char KnockAreaFlag
        {
            get { return (char)GetValue(KnockAreaFlagProperty); }
            set { SetValue(KnockAreaFlagProperty, value); }
        }

        public event PropertyChangedHandler KnockAreaFlagChanged;

        public static readonly DependencyProperty KnockAreaFlagProperty = DependencyProperty.Register("KnockAreaFlag", typeof(char), typeof(StockBS5), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        #endregion

        #region Property Orientation
        ///<summary>方向</summary>
        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public event PropertyChangedHandler OrientationChanged;

        /// <summary>
        /// Orientation is read in two places. At first activation it chooses the template key, and
        /// on every quote update it chooses between per-side and shared scaling in SymbolCallback.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(StockBS5), new FrameworkPropertyMetadata(Orientation.Horizontal, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        #endregion

        #region Property SymbolId
        ///<summary>合约代码</summary>
        [AutoTrigger("SymbolID", AutoTriggerMode.OneWay)]
        public string SymbolId
        {
            get { return (string)GetValue(SymbolIdProperty); }
            set { SetValue(SymbolIdProperty, value); }
        }

        public event PropertyChangedHandler SymbolIdChanged;

        /// <summary>
        /// A change of SymbolId runs StockBS5_SymbolIdChanged through the handler hooked in the
        /// constructor. The AutoTrigger attribute tags the property for the "SymbolID" trigger,
        /// which OnTrigger filters down to stock symbols.
        /// </summary>
        public static readonly DependencyProperty SymbolIdProperty = DependencyProperty.Register("SymbolId", typeof(string), typeof(StockBS5), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        #endregion

        #region Property Symbol
        ///<summary>合约</summary>
        public SymbolBase Symbol
        {
            get { return (SymbolBase)GetValue(SymbolProperty); }
            set { SetValue(SymbolProperty, value); }
        }

        public event PropertyChangedHandler SymbolChanged;

        /// <summary>
        /// Inside this class, Symbol is assigned only by StockBS5_SymbolIdChanged. SymbolCallback
        /// compares incoming updates against it by reference to drop data for a symbol that is no
        /// longer shown.
        /// </summary>
        public static readonly DependencyProperty SymbolProperty = DependencyProperty.Register("Symbol", typeof(SymbolBase), typeof(StockBS5), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        #endregion

        #region Field SubscribeFields
        /// <summary>
        /// This is the field set requested for every subscription: prices, five levels of bid and
        /// ask price and quantity, inner and outer volume for the ratio bar, and summary values. It
        /// is static and shared by all instances.
        /// </summary>
        private static readonly SymbolField[] SubscribeFields = new[]
            {
                SymbolField.KnockPrice,
                SymbolField.SettlementPrice,
                SymbolField.KnockAvgPrice,
                SymbolField.TotalKnockQty,
                SymbolField.OpenPosition,
                SymbolField.InnerVolume,
                SymbolField.OuterVolume,
                SymbolField.BuyPrice1,
                SymbolField.BuyPrice2,
                SymbolField.BuyPrice3,
                SymbolField.BuyPrice4,
                SymbolField.BuyPrice5,
                SymbolField.BuyQty1,
                SymbolField.BuyQty2,
                SymbolField.BuyQty3,
                SymbolField.BuyQty4,
                SymbolField.BuyQty5,
                SymbolField.SellPrice1,
                SymbolField.SellPrice2,
                SymbolField.SellPrice3,
                SymbolField.SellPrice4,
                SymbolField.SellPrice5,
                SymbolField.SellQty1,
                SymbolField.SellQty2,
                SymbolField.SellQty3,
                SymbolField.SellQty4,
                SymbolField.SellQty5
            };
        #endregion

        #region Field SP
        ///<summary>行情订阅代理</summary>
        SubscribeProxy SP = new SubscribeProxy(SubscribeFields);
        #endregion

        #region Constructor
        ///<summary>构造函数</summary>
        public StockBS5()
        {
            // The markup is loaded before the early return, so the designer and non-main-thread
            // construction still get the visual content, only without the wiring below.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("StockBS5.xaml", UriKind.Relative));

            // In design mode or off the main thread, the default commands and both event hooks are
            // skipped. The control then does not react to later SymbolId changes or to market
            // status events.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }

            // The default commands are stored in dependency properties, so a binding or a caller
            // can replace them. Each Default… getter builds a new DelegateCommand on every read.
            SellOrder = DefaultSellOrder;
            BuyOrder = DefaultBuyOrder;
            KnockOrder = DefaultKnockOrder;
            SymbolIdChanged += StockBS5_SymbolIdChanged;
            // This handler is removed again in OnDispose. The handler itself marshals its work to
            // the dispatcher.
            QuotationCenter.QuotCenter.MarketStatusChangedEvent += Market_MarketStatusChangedEvent;
        }

        /// <summary>
        /// MyConfig_PropertyChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MyConfig_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // All three flags are re-copied on any configuration property change, whichever
            // property name the event args carry.
            BuyAreaFlag = MyConfig.BuyAreaCategory;
            SellAreaFlag = MyConfig.SellAreaCategory;
            KnockAreaFlag = MyConfig.KnockAreaCategory;
        }
        #endregion

        /// <summary>
        /// 首次激活回调
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // In this class TemplateKey is set only here, at first activation. A later Orientation
            // change still alters the scaling in SymbolCallback but is not re-applied to the
            // template here.
            if (Orientation == Orientation.Horizontal)
            {
                TemplateKey = "HorizontalTemplate";
            }
            else if (Orientation == Orientation.Vertical)
            {
                TemplateKey = "VerticalTemplate";
            }
            // MyConfig is filled here and nowhere else in this class. That is why OnDispose
            // null-checks it: a control disposed before its first activation never receives a
            // configuration node.
            ConfigTool.GetNodeInUserConfig(out MyConfig);
            MyConfig.PropertyChanged += MyConfig_PropertyChanged;
            BuyAreaFlag = MyConfig.BuyAreaCategory;
            SellAreaFlag = MyConfig.SellAreaCategory;
            KnockAreaFlag = MyConfig.KnockAreaCategory;
            // The symbol handler is called directly so that a SymbolId assigned before first
            // activation, or while the change hook was not wired, is resolved and subscribed now.
            StockBS5_SymbolIdChanged();
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();
            // SP is nulled after disposal, so a repeated OnDispose call skips it. The IsDisposed
            // check also covers a proxy that was already disposed by other means.
            if (SP != null && !SP.IsDisposed)
            {
                SP.Dispose();
                SP = null;
            }

            if (MyConfig != null)
            {
                // This detaches the handler so the configuration node no longer calls back into a
                // disposed control.
                MyConfig.PropertyChanged -= MyConfig_PropertyChanged;
            }

            QuotationCenter.QuotCenter.MarketStatusChangedEvent -= Market_MarketStatusChangedEvent;
        }

        #region Func OnTrigger
        /// <summary>
        /// 触发
        /// </summary>
        /// <param name="source"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public override void OnTrigger(TriggerInfo source, string name, object value)
        {
            // Only a SymbolID trigger whose value resolves to a non-stock symbol is swallowed. An
            // unknown id, a null value or any other trigger name still reaches the base handler.
            if (name == "SymbolID" && value != null)
            {
                var symbol = BusinessCenter.QuotationCenter.GetSymbol(value.ToString());
                if (symbol != null)
                {
                    // Example: an id that resolves to a symbol whose SymbolType is not Stock
                    // returns here, so base.OnTrigger never sees it.
                    if (symbol.SymbolType != SymbolType.Stock)
                    {
                        return;
                    }
                }
            }
            base.OnTrigger(source, name, value);
        }
        #endregion

        #region Func StockBS5_SymbolIdChanged
        /// <summary>
        /// 代码变化
        /// </summary>
        private void StockBS5_SymbolIdChanged()
        {
            // Three outcomes. A resolved symbol that differs from Symbol causes a full
            // resubscribe. A failed lookup clears everything. The same symbol again leaves both
            // the subscription and the bars untouched.
            var symbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolId);
            if (symbol != null && symbol != Symbol)
            {
                //取消旧合约订阅
                SP.UnSubscribeAll();
                // Symbol is replaced only after the old subscriptions are dropped. Any late update
                // for the previous symbol then fails the Symbol != symb check in SymbolCallback
                // and is ignored.
                Symbol = symbol;
                //重置
                WidthRate = new GridLength(1, GridUnitType.Star);

                // The level weights are zeroed so the previous symbol's depth does not linger on
                // screen while the new subscription is pending.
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
                // Both the initial data callback and simulated updates go to SP_Update. The
                // callbacks are set before SubscribeAsync is called.
                SP.Init = new Action<object, UpdateEventArgs>(SP_Update);
                SP.SimulateUpdate = new Action<object, UpdateEventArgs>(SP_Update);
                // The subscription is asynchronous. The direct SymbolCallback call that follows
                // draws from the symbol's current values without waiting for the first push.
                SP.SubscribeAsync(Symbol);
                //初始化界面数据
                SymbolCallback(Symbol);
            }
            // When the id does not resolve, the control unsubscribes, restores the default weights
            // and finally clears Symbol. The Symbol != null checks in the order commands then stop
            // any order from opening.
            if (symbol == null)
            {
                //取消旧合约订阅
                SP.UnSubscribeAll();
                //初始化界面数据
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
                Symbol = null;
            }
        }
        #endregion

        /// <summary>
        /// 行情中心状态变成市场通知
        /// 解决最初打开为休市状态，后面进入交易时间买卖五档不刷新问题
        /// </summary>
        private void Market_MarketStatusChangedEvent(object sender, MarketStatusChangedArgs e)
        {
            // Invoke runs the body synchronously on CommonDispatcher's dispatcher. The dependency
            // properties are therefore written on that thread, whichever thread raised the event.
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                // Only an Open status for this symbol's own market matters; other markets and
                // other statuses are ignored.
                if (Symbol != null && Symbol.Market == e.Market)
                {
                    // The bars are only reset to their defaults here, not recomputed. The next
                    // quote update through SP_Update and SymbolCallback rebuilds them from fresh
                    // quantities.
                    if (e.Market.Status == MarketStatus.Open)
                    {
                        //重置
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
                }
            }));
        }

        /// <summary>
        /// 根据行情计算比例条
        /// </summary>
        /// <param name="symb"></param>
        private void SymbolCallback(SymbolBase symb)
        {
            // This runs for every pushed update via SP_Update and once directly after subscribing.
            // The body is marshalled to the dispatcher because it writes dependency properties.
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                // Updates for any symbol other than the one currently shown are dropped, for
                // example a late push from a subscription that StockBS5_SymbolIdChanged has
                // already released.
                if (Symbol != symb)
                {
                    return;
                }
                // Quantities are read from the object returned by Clone(). If that object is not a
                // SymbolBase, every weight keeps its previous value.
                SymbolBase symbolClone = Symbol.Clone() as SymbolBase;
                if (symbolClone != null)
                {

                    #region 计算买卖外盘比例条
                    // Example: InnerVolume 300 and OuterVolume 200 give a weight of 1.5 star. With
                    // OuterVolume 0 the ratio is undefined, so the weight falls back to 1 star.
                    if (symbolClone.OuterVolume != 0)
                    {
                        // Adding 0.0 forces floating-point division, so integral volumes are not
                        // truncated. Without it, 300 / 200 would come out as 1.
                        WidthRate = new GridLength((symbolClone.InnerVolume + 0.0) / symbolClone.OuterVolume, GridUnitType.Star);
                    }
                    else
                    {
                        WidthRate = new GridLength(1, GridUnitType.Star);
                    }
                    #endregion

                    if (Orientation == Orientation.Horizontal)
                    {
                        #region  计算买卖五档比例条
                        #region 买档
                        // The horizontal layout scales each side against its own largest level.
                        // The biggest buy level and the biggest sell level each reach full length
                        // independently of the other side.
                        long buyMaxQty = Math.Max(symbolClone.BuyQty1, Math.Max(symbolClone.BuyQty2,
                                          Math.Max(symbolClone.BuyQty3, Math.Max(symbolClone.BuyQty4, symbolClone.BuyQty5))));

                        long sellMaxQty = Math.Max(symbolClone.SellQty1, Math.Max(symbolClone.SellQty2,
                                          Math.Max(symbolClone.SellQty3, Math.Max(symbolClone.SellQty4, symbolClone.SellQty5))));
                        // If every buy quantity is 0, the maximum is 0. The buy weights then keep
                        // their previous values instead of being divided by zero.
                        if (buyMaxQty != 0)
                        {
                            // Each level's share is r = qty / max, and the weight is r / (1 - r).
                            // Next to a 1-star column that weight fills exactly fraction r,
                            // because w / (w + 1) = r. Example: BuyQty1 250 with a maximum of 1000
                            // gives r = 0.25 and a weight of 0.25 / 0.75 ≈ 0.333, and 0.333 /
                            // 1.333 = 0.25.
                            if ((1 - (symbolClone.BuyQty1 + 0.0) / buyMaxQty) > 0)
                            {
                                WidthRate1 = new GridLength(((symbolClone.BuyQty1 + 0.0) / buyMaxQty) / (1 - (symbolClone.BuyQty1 + 0.0) / buyMaxQty), GridUnitType.Star);
                            }
                            else
                            {
                                // Here r is 1 because this level holds the maximum quantity, so r
                                // / (1 - r) would divide by zero. 1000 star is used instead, which
                                // against a 1-star column fills 1000 / 1001, about 99.9%.
                                WidthRate1 = new GridLength(1000, GridUnitType.Star);
                            }

                            // Levels 2 to 5 use the same formula. A level with quantity 0 gets
                            // weight 0, and any level equal to the maximum gets 1000.
                            if ((1 - (symbolClone.BuyQty2 + 0.0) / buyMaxQty) > 0)
                            {
                                WidthRate2 = new GridLength(((symbolClone.BuyQty2 + 0.0) / buyMaxQty) / (1 - (symbolClone.BuyQty2 + 0.0) / buyMaxQty), GridUnitType.Star);
                            }
                            else
                            {
                                WidthRate2 = new GridLength(1000, GridUnitType.Star);
                            }

                            if ((1 - (symbolClone.BuyQty3 + 0.0) / buyMaxQty) > 0)
                            {
                                WidthRate3 = new GridLength(((symbolClone.BuyQty3 + 0.0) / buyMaxQty) / (1 - (symbolClone.BuyQty3 + 0.0) / buyMaxQty), GridUnitType.Star);
                            }
                            else
                            {
                                WidthRate3 = new GridLength(1000, GridUnitType.Star);
                            }

                            if ((1 - (symbolClone.BuyQty4 + 0.0) / buyMaxQty) > 0)
                            {
                                WidthRate4 = new GridLength(((symbolClone.BuyQty4 + 0.0) / buyMaxQty) / (1 - (symbolClone.BuyQty4 + 0.0) / buyMaxQty), GridUnitType.Star);
                            }
                            else
                            {
                                WidthRate4 = new GridLength(1000, GridUnitType.Star);
                            }

                            if ((1 - (symbolClone.BuyQty5 + 0.0) / buyMaxQty) > 0)
                            {
                                WidthRate5 = new GridLength(((symbolClone.BuyQty5 + 0.0) / buyMaxQty) / (1 - (symbolClone.BuyQty5 + 0.0) / buyMaxQty), GridUnitType.Star);
                            }
                            else
                            {
                                WidthRate5 = new GridLength(1000, GridUnitType.Star);
                            }
                        }
                        #endregion

                        #region 卖档
                        // The sell side mirrors the buy side with its own maximum, filling
                        // WidthRate6 to WidthRate10 from SellQty1 to SellQty5. If all sell
                        // quantities are 0, these weights also keep their previous values.
                        if (sellMaxQty != 0)
                        {

                            if ((1 - (symbolClone.SellQty1 + 0.0) / sellMaxQty) > 0)
                            {
                                WidthRate6 = new GridLength(((symbolClone.SellQty1 + 0.0) / sellMaxQty) / (1 - (symbolClone.SellQty1 + 0.0) / sellMaxQty), GridUnitType.Star);
                            }
                            else
                            {
                                WidthRate6 = new GridLength(1000, GridUnitType.Star);
                            }

                            if ((1 - (symbolClone.SellQty2 + 0.0) / sellMaxQty) > 0)
                            {
                                WidthRate7 = new GridLength(((symbolClone.SellQty2 + 0.0) / sellMaxQty) / (1 - (symbolClone.SellQty2 + 0.0) / sellMaxQty), GridUnitType.Star);
                            }
                            else
                            {
                                WidthRate7 = new GridLength(1000, GridUnitType.Star);
                            }

                            if ((1 - (symbolClone.SellQty3 + 0.0) / sellMaxQty) > 0)
                            {
                                WidthRate8 = new GridLength(((symbolClone.SellQty3 + 0.0) / sellMaxQty) / (1 - (symbolClone.SellQty3 + 0.0) / sellMaxQty), GridUnitType.Star);
                            }
                            else
                            {
                                WidthRate8 = new GridLength(1000, GridUnitType.Star);
                            }

                            if ((1 - (symbolClone.SellQty4 + 0.0) / sellMaxQty) > 0)
                            {
                                WidthRate9 = new GridLength(((symbolClone.SellQty4 + 0.0) / sellMaxQty) / (1 - (symbolClone.SellQty4 + 0.0) / sellMaxQty), GridUnitType.Star);
                            }
                            else
                            {
                                WidthRate9 = new GridLength(1000, GridUnitType.Star);
                            }

                            if ((1 - (symbolClone.SellQty5 + 0.0) / sellMaxQty) > 0)
                            {
                                WidthRate10 = new GridLength(((symbolClone.SellQty5 + 0.0) / sellMaxQty) / (1 - (symbolClone.SellQty5 + 0.0) / sellMaxQty), GridUnitType.Star);
                            }
                            else
                            {
                                WidthRate10 = new GridLength(1000, GridUnitType.Star);
                            }
                        }

                        #endregion
                        #endregion
                    }
                    else
                    {
                        // Any non-horizontal orientation takes one maximum over all ten levels, so
                        // buy and sell bars share a scale. Example: largest buy 400 and largest
                        // sell 800 give bsQty 800. The 400 buy level then gets r = 0.5 and weight
                        // 1, and only the 800 level gets 1000.
                        long bsQty = Math.Max(symbolClone.BuyQty1, Math.Max(symbolClone.BuyQty2, Math.Max(symbolClone.BuyQty3, Math.Max(symbolClone.BuyQty4,
                            Math.Max(symbolClone.BuyQty5, Math.Max(symbolClone.SellQty1, Math.Max(symbolClone.SellQty2, Math.Max(symbolClone.SellQty3,
                            Math.Max(symbolClone.SellQty4, symbolClone.SellQty5)))))))));
                        // When all ten quantities are 0, no level weight is touched, and
                        // WidthRate1 to WidthRate10 keep whatever they held before.
                        if (bsQty != 0)
                        {
                            // This is the same r / (1 - r) mapping as the horizontal branch, with
                            // bsQty as the shared denominator for all ten levels.
                            if ((1 - (symbolClone.BuyQty1 + 0.0) / bsQty) > 0)
                            {
                                WidthRate1 = new GridLength(((symbolClone.BuyQty1 + 0.0) / bsQty) / (1 - (symbolClone.BuyQty1 + 0.0) / bsQty), GridUnitType.Star);
                            }
                            else
                            {
                                WidthRate1 = new GridLength(1000, GridUnitType.Star);
                            }

                            if ((1 - (symbolClone.BuyQty2 + 0.0) / bsQty) > 0)
                            {
                                WidthRate2 = new GridLength(((symbolClone.BuyQty2 + 0.0) / bsQty) / (1 - (symbolClone.BuyQty2 + 0.0) / bsQty), GridUnitType.Star);
                            }
                            else
                            {
                                WidthRate2 = new GridLength(1000, GridUnitType.Star);
                            }

                            if ((1 - (symbolClone.BuyQty3 + 0.0) / bsQty) > 0)
                            {
                                WidthRate3 = new GridLength(((symbolClone.BuyQty3 + 0.0) / bsQty) / (1 - (symbolClone.BuyQty3 + 0.0) / bsQty), GridUnitType.Star);
                            }
                            else
                            {
                                WidthRate3 = new GridLength(1000, GridUnitType.Star);
                            }

                            if ((1 - (symbolClone.BuyQty4 + 0.0) / bsQty) > 0)
                            {
                                WidthRate4 = new GridLength(((symbolClone.BuyQty4 + 0.0) / bsQty) / (1 - (symbolClone.BuyQty4 + 0.0) / bsQty), GridUnitType.Star);
                            }
                            else
                            {
                                WidthRate4 = new GridLength(1000, GridUnitType.Star);
                            }

                            if ((1 - (symbolClone.BuyQty5 + 0.0) / bsQty) > 0)
                            {
                                WidthRate5 = new GridLength(((symbolClone.BuyQty5 + 0.0) / bsQty) / (1 - (symbolClone.BuyQty5 + 0.0) / bsQty), GridUnitType.Star);
                            }
                            else
                            {
                                WidthRate5 = new GridLength(1000, GridUnitType.Star);
                            }

                            if ((1 - (symbolClone.SellQty1 + 0.0) / bsQty) > 0)
                            {
                                WidthRate6 = new GridLength(((symbolClone.SellQty1 + 0.0) / bsQty) / (1 - (symbolClone.SellQty1 + 0.0) / bsQty), GridUnitType.Star);
                            }
                            else
                            {
                                WidthRate6 = new GridLength(1000, GridUnitType.Star);
                            }

                            if ((1 - (symbolClone.SellQty2 + 0.0) / bsQty) > 0)
                            {
                                WidthRate7 = new GridLength(((symbolClone.SellQty2 + 0.0) / bsQty) / (1 - (symbolClone.SellQty2 + 0.0) / bsQty), GridUnitType.Star);
                            }
                            else
                            {
                                WidthRate7 = new GridLength(1000, GridUnitType.Star);
                            }

                            if ((1 - (symbolClone.SellQty3 + 0.0) / bsQty) > 0)
                            {
                                WidthRate8 = new GridLength(((symbolClone.SellQty3 + 0.0) / bsQty) / (1 - (symbolClone.SellQty3 + 0.0) / bsQty), GridUnitType.Star);
                            }
                            else
                            {
                                WidthRate8 = new GridLength(1000, GridUnitType.Star);
                            }

                            if ((1 - (symbolClone.SellQty4 + 0.0) / bsQty) > 0)
                            {
                                WidthRate9 = new GridLength(((symbolClone.SellQty4 + 0.0) / bsQty) / (1 - (symbolClone.SellQty4 + 0.0) / bsQty), GridUnitType.Star);
                            }
                            else
                            {
                                WidthRate9 = new GridLength(1000, GridUnitType.Star);
                            }

                            if ((1 - (symbolClone.SellQty5 + 0.0) / bsQty) > 0)
                            {
                                WidthRate10 = new GridLength(((symbolClone.SellQty5 + 0.0) / bsQty) / (1 - (symbolClone.SellQty5 + 0.0) / bsQty), GridUnitType.Star);
                            }
                            else
                            {
                                WidthRate10 = new GridLength(1000, GridUnitType.Star);
                            }
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// 行情更新回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SP_Update(object sender, UpdateEventArgs e)
        {
            // Both the Init and the SimulateUpdate callbacks arrive here. The sender is treated as
            // the updated symbol, and a sender that is not a SymbolBase is passed on as null.
            SymbolCallback(sender as SymbolBase);
        }

        #region BuyOrder
        public ICommand BuyOrder
        {
            get { return (ICommand)GetValue(BuyOrderProperty); }
            set { SetValue(BuyOrderProperty, value); }
        }

        /// <summary>
        /// The metadata uses DefaultControlCommandChangedCallback. The constructor fills the
        /// property with DefaultBuyOrder unless it returned early.
        /// </summary>
        public static readonly DependencyProperty BuyOrderProperty = DependencyProperty.Register("BuyOrder", typeof(ICommand), typeof(StockBS5), new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));

        public ICommand DefaultBuyOrder
        {
            get
            {
                // The command parameter is the price as a double. It opens OrderWindow in the buy
                // area for the current symbol's ServerCode at that price. With Symbol null, for
                // example after an id failed to resolve, the command does nothing.
                return new DelegateCommand<double>(price =>
                {
                    if (Symbol != null)
                    {
                        OrderWindow.Show(Symbol.ServerCode, price, true, BSArea.BuyArea, this, TradeType.StockOrder);
                    }
                });
            }
        }
        #endregion

        #region SellOrder
        public ICommand SellOrder
        {
            get { return (ICommand)GetValue(SellOrderProperty); }
            set { SetValue(SellOrderProperty, value); }
        }

        public static readonly DependencyProperty SellOrderProperty = DependencyProperty.Register("SellOrder", typeof(ICommand), typeof(StockBS5), new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));

        public ICommand DefaultSellOrder
        {
            get
            {
                // This works like the buy command but opens the order window in the sell area.
                return new DelegateCommand<double>(price =>
                {
                    if (Symbol != null)
                    {
                        OrderWindow.Show(Symbol.ServerCode, price, true, BSArea.SellArea, this, TradeType.StockOrder);
                    }
                });
            }
        }
        #endregion

        #region KnockOrder
        public ICommand KnockOrder
        {
            get { return (ICommand)GetValue(KnockOrderProperty); }
            set { SetValue(KnockOrderProperty, value); }
        }

        public static readonly DependencyProperty KnockOrderProperty = DependencyProperty.Register("KnockOrder", typeof(ICommand), typeof(StockBS5), new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));

        public ICommand DefaultKnockOrder
        {
            get
            {
                // Same pattern with BSArea.KnockArea. All three commands pass true, this control
                // and TradeType.StockOrder to OrderWindow.Show.
                return new DelegateCommand<double>(price =>
                {
                    if (Symbol != null)
                    {
                        OrderWindow.Show(Symbol.ServerCode, price, true, BSArea.KnockArea, this, TradeType.StockOrder);
                    }
                });
            }
        }
        #endregion
    }
}
