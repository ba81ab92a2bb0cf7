/*
 * Shows a live five-level buy and sell quote for one symbol and turns clicks on its price levels
 * into orders. After the window is first activated, each SymbolId change resolves a symbol,
 * cancels the previous subscription and subscribes the fields in SubscribeFields through SP. Every
 * update is marshalled to the dispatcher, and only the symbol currently shown may change
 * WidthRate. Area flags come from the user config node loaded in the constructor, and OnDispose
 * releases the subscription and both handlers the constructor attached.
 */
using System.Windows;
using Cubic.Wizard;
using System.Windows.Input;
using System;
using Cubic.Quotation;
using QuadeRia.Common.Commands;
using Cubic.Business;
using Cubic.Config.User;
using Cubic.Config;
using QuadeRia.Common.Helpers;
using QuadeRia.Common;

namespace Cubic.QuotationComponents
{
    /// <summary>
    /// SymbolBS5.xaml 的交互逻辑
    /// </summary>
    public partial class SymbolBS5 : WindowBase
    {
        #region MyConfig

        /// <summary>
        /// Filled by the constructor; it stays null in design mode or off the main thread, which is
        /// why every reader checks it for null first.
        /// </summary>
        private SaleCategory MyConfig;

        #endregion

        #region 成员 / SubscribeProxy & SubscribeFields

        /// <summary>
        /// Built by an instance initializer that reads the static SubscribeFields; static fields
        /// are initialized before any instance exists, so the array is ready even though it is
        /// declared below.
        /// </summary>
        private SubscribeProxy SP = new SubscribeProxy(SubscribeFields);

        /// <summary>
        /// Requested for each subscribed symbol: both volumes, TradeStatus, KnockPrice, HighPrice
        /// and five price and quantity levels on each side.
        /// </summary>
        private static SymbolField[] SubscribeFields = new SymbolField[]{
                SymbolField.InnerVolume,
                SymbolField.OuterVolume,
                SymbolField.TradeStatus,
                SymbolField.KnockPrice,
                SymbolField.HighPrice,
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

        #region 成员 / WidthRate
        
        /// <summary>
        /// Star-sized ratio of inner to outer volume, set by SymbolCallback; it starts at 0* and
        /// returns to 1* when the symbol changes, is cleared, or its market opens.
        /// </summary>
        public GridLength WidthRate
        {
            get
            {
                return (GridLength)GetValue(WidthRateProperty);
            }
            set
            {
                SetValue(WidthRateProperty, value);
            }
        }

        public static readonly DependencyProperty WidthRateProperty = DependencyProperty.Register("WidthRate", typeof(GridLength), typeof(SymbolBS5), new FrameworkPropertyMetadata(new GridLength(0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public event PropertyChangedHandler WidthRateChanged;

        #endregion

        #region 成员 / BuyAreaFlag

        public char BuyAreaFlag
        {
            get
            {
                return (char)GetValue(BuyAreaFlagProperty);
            }
            set
            {
                SetValue(BuyAreaFlagProperty, value);
            }
        }

        /// <summary>
        /// Written into BSType when a buy price is clicked with OrderputPrice on; stays a space
        /// until the config supplies BuyAreaCategory.
        /// </summary>
        public static readonly DependencyProperty BuyAreaFlagProperty = DependencyProperty.Register("BuyAreaFlag", typeof(char), typeof(SymbolBS5), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public event PropertyChangedHandler BuyAreaFlagChanged;

        #endregion

        #region 成员 / SellAreaFlag

        public char SellAreaFlag
        {
            get
            {
                return (char)GetValue(SellAreaFlagProperty);
            }
            set
            {
                SetValue(SellAreaFlagProperty, value);
            }
        }

        /// <summary>
        /// Sell-side counterpart of BuyAreaFlag, copied from SellAreaCategory.
        /// </summary>
        public static readonly DependencyProperty SellAreaFlagProperty = DependencyProperty.Register("SellAreaFlag", typeof(char), typeof(SymbolBS5), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public event PropertyChangedHandler SellAreaFlagChanged;

        #endregion

        #region 成员 / KnockAreaFlag

        public char KnockAreaFlag
        {
            get
            {
                return (char)GetValue(KnockAreaFlagProperty);
            }
            set
            {
                SetValue(KnockAreaFlagProperty, value);
            }
        }

        /// <summary>
        /// Knock-side counterpart of BuyAreaFlag, copied from KnockAreaCategory.
        /// </summary>
        public static readonly DependencyProperty KnockAreaFlagProperty = DependencyProperty.Register("KnockAreaFlag", typeof(char), typeof(SymbolBS5), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public event PropertyChangedHandler KnockAreaFlagChanged;

        #endregion

        #region 构造函数 & 初始化 & 销毁

        public SymbolBS5()
        {
            //加载XAML相关的代码
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("SymbolBS5.xaml", UriKind.Relative));

            //避免在XAML编辑器中调用了该控件的代码
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                // Returning here leaves MyConfig null and attaches neither the config nor the
                // market handler.
                return;
            }

            // The out parameter fills MyConfig; both handlers attached below are detached again in
            // OnDispose.
            ConfigTool.GetNodeInUserConfig(out MyConfig);
            MyConfig.PropertyChanged += MyConfig_PropertyChanged;

            QuotationCenter.QuotCenter.MarketStatusChangedEvent += Market_MarketStatusChangedEvent;
        }

        /// <summary>
        /// Any config property change recopies all three flags, not only the one that changed.
        /// </summary>
        void MyConfig_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (MyConfig != null)
            {
                this.BuyAreaFlag = MyConfig.BuyAreaCategory;
                this.SellAreaFlag = MyConfig.SellAreaCategory;
                this.KnockAreaFlag = MyConfig.KnockAreaCategory;
            }
        }
        
        /// <summary>
        /// Subscription starts on activation, not in the constructor: the handler is attached, then
        /// called once so a SymbolId set before activation is resolved and subscribed.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            
            SymbolIdChanged += new PropertyChangedHandler(SymbolBS5_SymbolIdChanged);
            
            SymbolBS5_SymbolIdChanged();

            // Copies the initial config values, since MyConfig_PropertyChanged only runs when a
            // config property later changes.
            if (MyConfig != null)
            {
                this.BuyAreaFlag = MyConfig.BuyAreaCategory;
                this.SellAreaFlag = MyConfig.SellAreaCategory;
                this.KnockAreaFlag = MyConfig.KnockAreaCategory;
            }
        }

        /// <summary>
        /// SP is disposed at most once and the reference dropped; the config and market handlers
        /// are then detached so neither source keeps calling into this window.
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();

            if (SP != null && !SP.IsDisposed)
            {
                SP.Dispose();
                SP = null;
            }

            if (MyConfig != null)
            {
                MyConfig.PropertyChanged -= MyConfig_PropertyChanged;
            }

            QuotationCenter.QuotCenter.MarketStatusChangedEvent -= Market_MarketStatusChangedEvent;
        }

        #endregion
        
        #region 成员 / SymbolId

        [AutoTrigger("SymbolID", AutoTriggerMode.OneWay)]
        public string SymbolId
        {
            get
            {
                return (string)GetValue(SymbolIdProperty);
            }
            set
            {
                SetValue(SymbolIdProperty, value);
            }
        }

        public static readonly DependencyProperty SymbolIdProperty = DependencyProperty.Register("SymbolId", typeof(string), typeof(SymbolBS5), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public event PropertyChangedHandler SymbolIdChanged;
        
        /// <summary>
        /// Re-resolving the same symbol changes nothing; a different symbol swaps the subscription;
        /// an id that resolves to no symbol clears the view.
        /// </summary>
        private void SymbolBS5_SymbolIdChanged()
        {
            var symbol = Business.BusinessCenter.QuotationCenter.GetSymbol(this.SymbolId);

            if (symbol != null && symbol != this.Symbol)
            {
                //取消上一个代码的订阅
                SP.UnSubscribeAll();

                this.Symbol = symbol;
                this.WidthRate = new GridLength(1, GridUnitType.Star);

                // Init and SimulateUpdate both route to SP_Update, so the ratio is recomputed from
                // either callback.
                SP.Init = SP_Update;
                SP.SimulateUpdate = SP_Update;
                // Updates for the new symbol arrive asynchronously; SymbolCallback drops any that
                // no longer match Symbol.
                SP.SubscribeAsync(Symbol);
            }

            //Symbol不存在取消订阅 
            if (symbol == null)
            {
                // Clearing Symbol makes late callbacks from the old subscription fail the match in
                // SymbolCallback.
                SP.UnSubscribeAll();
                this.Symbol = null;
                this.WidthRate = new GridLength(1, GridUnitType.Star);
            }
        }

        private void Market_MarketStatusChangedEvent(object sender, MarketStatusChangedArgs e)
        {
            // Invoke runs the check on the shared dispatcher and waits for it, since Symbol and
            // WidthRate are dependency properties.
            CommonDispatcher.Dispatcher.Invoke(new Action(delegate
            {
                // Only an opening of the shown symbol's own market resets the ratio; other markets
                // and statuses are ignored.
                if (this.Symbol != null && this.Symbol.Market == e.Market)
                {
                    if (e.Market.Status == MarketStatus.Open)
                    {
                        this.WidthRate = new GridLength(1, GridUnitType.Star);
                    }
                }
            }));
        }

        /// <summary>
        /// A SymbolID trigger whose id resolves to a non-Stock symbol stops here and never reaches
        /// the base handler; null values, unresolved ids and other trigger names pass through.
        /// </summary>
        public override void OnTrigger(Cubic.Wizard.TriggerInfo source, string name, object value)
        {
            //过滤不是交易币对的触发
            if (name == "SymbolID" && value != null)
            {
                var symbol = Business.BusinessCenter.QuotationCenter.GetSymbol(value.ToString());

                if (symbol != null && symbol.SymbolType != SymbolType.Stock)
                {
                    return;
                }
            }

            base.OnTrigger(source, name, value);
        }

        #endregion

        #region 成员 / Symbol

        public SymbolBase Symbol
        {
            get
            {
                return (SymbolBase)GetValue(SymbolProperty);
            }
            set
            {
                SetValue(SymbolProperty, value);
            }
        }

        public static readonly DependencyProperty SymbolProperty = DependencyProperty.Register("Symbol", typeof(SymbolBase), typeof(SymbolBS5), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public event PropertyChangedHandler SymbolChanged;

        /// <summary>
        /// A null symb falls back to Symbol; any other symbol is dropped, so a stale subscription
        /// cannot overwrite the current ratio.
        /// </summary>
        private void SymbolCallback(SymbolBase symb)
        {
            CommonDispatcher.Dispatcher.Invoke(new Action(
               delegate
               {
                   var current = symb ?? Symbol;
                   if (current == null || current != Symbol)
                   {
                       return;
                   }

                   if (current.OuterVolume != 0)
                   {
                       // Adding 0d makes the division floating point; inner 300 and outer 200 give
                       // 1.5*, inner 0 gives 0*.
                       this.WidthRate = new GridLength((current.InnerVolume + 0d) / current.OuterVolume, GridUnitType.Star);
                   }
                   else
                   {
                       // With zero outer volume an even 1* is used instead of dividing by zero.
                       this.WidthRate = new GridLength(1, GridUnitType.Star);
                   }
               }));
        }

        private void SP_Update(object sender, UpdateEventArgs e)
        {
            SymbolCallback(sender as SymbolBase);
        }

        #endregion

        #region 成员 / 命令 BuyOrder

        public ICommand BuyOrder
        {
            get
            {
                // Each get builds a new command whose parameter is the clicked price. With
                // OrderputPrice on, it writes Price and BSType instead of opening a window;
                // otherwise it opens an order window for the current symbol, and does nothing when
                // no symbol is set.
                return new DelegateCommand<double>(cc =>
                    {
                        if (OrderputPrice)
                        {
                            this.Price = cc;
                            this.BSType = this.BuyAreaFlag;

                        }
                        else if (Symbol!=null)
                        {
                            OrderWindow.Show(Symbol.ServerCode, cc, false, BSArea.BuyArea, this);
                        }
                    }
                    );
            }
        }

        #endregion

        #region 成员 / 命令 SellOrder

        public ICommand SellOrder
        {
            get
            {
                // Same flow as BuyOrder, using SellAreaFlag and BSArea.SellArea.
                return new DelegateCommand<double>(

                       cc =>
                       {
                           if (OrderputPrice)
                           {
                               this.Price = cc;
                               this.BSType = this.SellAreaFlag;

                           }
                           else if (Symbol != null)
                           {
                               OrderWindow.Show(Symbol.ServerCode, cc, false, BSArea.SellArea, this);
                           }

                       });
            }
        }

        #endregion

        #region 成员 / 命令 KnockOrder

        public ICommand KnockOrder
        {
            get
            {
                // Same flow as BuyOrder, using KnockAreaFlag and BSArea.KnockArea.
                return new DelegateCommand<double>(

                       cc =>
                       {
                           if (OrderputPrice)
                           {
                               this.Price = cc;
                               this.BSType = this.KnockAreaFlag;

                           }
                           else if (Symbol != null)
                           {
                               OrderWindow.Show(Symbol.ServerCode, cc, false, BSArea.KnockArea, this);
                           }

                       });
            }
        }

        #endregion


        #region 成员 / OrderputPrice

        /// <summary>
        /// Selects what the three order commands do: true writes Price and BSType, false opens
        /// OrderWindow.
        /// </summary>
        public bool OrderputPrice
        {
            get { return (bool)GetValue(OrderputPriceProperty); }
            set { SetValue(OrderputPriceProperty, value); }
        }

        //依赖属性的定义
        public static readonly DependencyProperty OrderputPriceProperty = DependencyProperty.Register("OrderputPrice", typeof(bool), typeof(SymbolBS5), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        //属性变更的事件
        public event PropertyChangedHandler OrderputPriceChanged;

        #endregion

        #region 成员 / Price

        /// <summary>
        /// Written by the order commands while OrderputPrice is true; nothing in this class reads
        /// it.
        /// </summary>
        public double Price
        {
            get { return (double)GetValue(PriceProperty); }
            set { SetValue(PriceProperty, value); }
        }

        //依赖属性的定义
        public static readonly DependencyProperty PriceProperty = DependencyProperty.Register("Price", typeof(double), typeof(SymbolBS5), new FrameworkPropertyMetadata(0.00000, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        //属性变更的事件
        public event PropertyChangedHandler PriceChanged;

        #endregion

        #region 成员 / BSType

        /// <summary>
        /// Starts as 'B' and then takes the area flag of whichever order command ran last.
        /// </summary>
        public char BSType
        {
            get { return (char)GetValue(BSTypeProperty); }
            set { SetValue(BSTypeProperty, value); }
        }

        //依赖属性的定义
        public static readonly DependencyProperty BSTypeProperty = DependencyProperty.Register("BSType", typeof(char), typeof(SymbolBS5), new FrameworkPropertyMetadata('B', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        //属性变更的事件
        public event PropertyChangedHandler BSTypeChanged;

        #endregion

    }
}
