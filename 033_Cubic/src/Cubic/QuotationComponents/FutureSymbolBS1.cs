/*
 * Shows buy/sell information for one futures contract and opens order windows from it. Setting
 * SymbolId triggers a lookup in the quotation center. The symbol it finds becomes Symbol and is
 * subscribed through a SubscribeProxy, whose callbacks run on the UI dispatcher and recompute
 * WidthRate from the inner and outer volumes. The user configuration supplies the buy, sell and
 * knock area flags, and a market-status push resets the widths when the symbol's market closes.
 * The constructor hooks the configuration and market events, OnFirstActived starts tracking the
 * symbol, and OnDispose unhooks both and disposes the subscription.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using Cubic.Business;
using Cubic.Config;
using Cubic.Config.User;
using Cubic.Quotation;
using Cubic.Wizard;

namespace Cubic.QuotationComponents
{
    /// <summary>
    /// 期货类品种买卖组件1
    /// </summary>
    public class FutureSymbolBS1 : WindowBase
    {
        #region <<=========================静态构造函数=========================>>

        /// <summary>
        /// 静态构造函数
        /// </summary>
        static FutureSymbolBS1()
        {

        }

        #endregion

        #region 申明
        /// <summary>
        /// WidthRate 依赖属性
        /// </summary>
        public static readonly DependencyProperty WidthRateProperty =
            DependencyProperty.Register("WidthRate", typeof(GridLength),
                typeof(FutureSymbolBS1),
                new FrameworkPropertyMetadata(new GridLength(0, GridUnitType.Star),
                    FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    DefaultPropertyChangedCallback));

        /// <summary>
        /// Star-sized width bound two-way: 1* when no ratio is available, otherwise
        /// InnerVolume/OuterVolume as a star value.
        /// </summary>
        public GridLength WidthRate
        {
            get { return (GridLength)GetValue(WidthRateProperty); }
            set { SetValue(WidthRateProperty, value); }
        }

        public event PropertyChangedHandler WidthRateChanged;

        /// <summary>
        /// WidthRate1 依赖属性
        /// </summary>
        public static readonly DependencyProperty WidthRate1Property =
            DependencyProperty.Register("WidthRate1", typeof(GridLength),
                typeof(FutureSymbolBS1),
                new FrameworkPropertyMetadata(new GridLength(0, GridUnitType.Star),
                    FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    DefaultPropertyChangedCallback));

        /// <summary>
        /// Second star width; within this class only the market-closed branch writes it, setting it
        /// to 0*.
        /// </summary>
        public GridLength WidthRate1
        {
            get { return (GridLength)GetValue(WidthRate1Property); }
            set { SetValue(WidthRate1Property, value); }
        }

        public event PropertyChangedHandler WidthRate1Changed;


        /// <summary>
        /// Quote fields requested for the subscribed symbol. Being static, the array is initialized
        /// before the instance field SP that receives it.
        /// </summary>
        static private SymbolField[] SubscribeFields = new SymbolField[]
		{
			SymbolField.PreSettlementPrice,
			SymbolField.DiffRate,
			SymbolField.TradingPhaseStatus,
			SymbolField.OuterVolume,
			SymbolField.InnerVolume,
            SymbolField.TotalKnockQty
		};

        /// <summary>
        /// 用户配置
        /// </summary>
        SaleCategory MyConfig = null;

        /// <summary>
        /// SubscribeProxy
        /// </summary>
        SubscribeProxy SP = new SubscribeProxy(SubscribeFields);

        /// <summary>
        /// BuyAreaFlag 依赖属性
        /// </summary>
        public static readonly DependencyProperty BuyAreaFlagProperty =
            DependencyProperty.Register("BuyAreaFlag", typeof(char),
                typeof(FutureSymbolBS1),
                new FrameworkPropertyMetadata(' ',
                    FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    DefaultPropertyChangedCallback));

        /// <summary>
        /// Copied from the user configuration's BuyAreaCategory; it holds a space until the
        /// configuration has been read.
        /// </summary>
        public char BuyAreaFlag
        {
            get { return (char)GetValue(BuyAreaFlagProperty); }
            set { SetValue(BuyAreaFlagProperty, value); }
        }

        public event PropertyChangedHandler BuyAreaFlagChanged;

        /// <summary>
        /// SellAreaFlag 依赖属性
        /// </summary>
        public static readonly DependencyProperty SellAreaFlagProperty =
            DependencyProperty.Register("SellAreaFlag", typeof(char),
                typeof(FutureSymbolBS1),
                new FrameworkPropertyMetadata(' ',
                    FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    DefaultPropertyChangedCallback));

        public char SellAreaFlag
        {
            get { return (char)GetValue(SellAreaFlagProperty); }
            set { SetValue(SellAreaFlagProperty, value); }
        }

        public event PropertyChangedHandler SellAreaFlagChanged;

        /// <summary>
        /// KnockAreaFlag 依赖属性
        /// </summary>
        public static readonly DependencyProperty KnockAreaFlagProperty =
            DependencyProperty.Register("KnockAreaFlag", typeof(char),
                typeof(FutureSymbolBS1),
                new FrameworkPropertyMetadata(' ',
                    FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    DefaultPropertyChangedCallback));

        public char KnockAreaFlag
        {
            get { return (char)GetValue(KnockAreaFlagProperty); }
            set { SetValue(KnockAreaFlagProperty, value); }
        }

        public event PropertyChangedHandler KnockAreaFlagChanged;

        //------------外部属性-------------------------------------

        /// <summary>
        /// 品种代码，支持在配置文件中配色
        /// </summary>
        public static readonly DependencyProperty SymbolIdProperty =
         DependencyProperty.Register("SymbolId", typeof(string),
             typeof(FutureSymbolBS1),
             new FrameworkPropertyMetadata(null,
                 FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                 DefaultPropertyChangedCallback));

        /// <summary>
        /// 品种代码，支持在配置文件中配色
        /// </summary>
        [AutoTrigger("SymbolID")]
        public string SymbolId
        {
            get { return (string)GetValue(SymbolIdProperty); }
            set { SetValue(SymbolIdProperty, value); }
        }
        /// <summary>
        /// 品种代码，支持在配置文件中配色
        /// </summary>
        public event PropertyChangedHandler SymbolIdChanged;

        /// <summary>
        /// 品种数据
        /// </summary>
        public static readonly DependencyProperty SymbolProperty =
         DependencyProperty.Register("Symbol", typeof(SymbolBase),
             typeof(FutureSymbolBS1),
             new FrameworkPropertyMetadata(null,
                 FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                 DefaultPropertyChangedCallback));

        /// <summary>
        /// 品种数据
        /// </summary>
        public SymbolBase Symbol
        {
            get { return (SymbolBase)GetValue(SymbolProperty); }
            set { SetValue(SymbolProperty, value); }
        }
        /// <summary>
        /// 品种数据
        /// </summary>
        public event PropertyChangedHandler SymbolChanged;

        /// <summary>
        /// 买
        /// </summary>
        public ICommand BuyOrder
        {
            // Each read of this property builds a new command. The command's double parameter goes
            // unchanged into OrderWindow.Show, along with the symbol's ServerCode and the buy
            // area.
            get
            {
                return new DelegateCommand<double>(cc =>
                {
                    // With no resolved symbol the command does nothing.
                    if (Symbol != null)
                    {
                        OrderWindow.Show(Symbol.ServerCode, cc, false, BSArea.BuyArea, this);
                    }
                });
            }
        }

        /// <summary>
        /// 卖
        /// </summary>
        public ICommand SellOrder
        {
            get
            {
                // Same as BuyOrder except that the window is opened for BSArea.SellArea.
                return new DelegateCommand<double>(cc =>
                {
                    if (Symbol != null)
                    {
                        OrderWindow.Show(Symbol.ServerCode, cc, false, BSArea.SellArea, this);
                    }
                });
            }
        }

        /// <summary>
        /// 开
        /// </summary>
        public ICommand KnockOrder
        {
            get
            {
                return new DelegateCommand<double>(cc =>
                {
                    if (Symbol != null)
                    {
                        OrderWindow.Show(Symbol.ServerCode, cc, false, BSArea.BuyArea, this);
                    }
                });
            }
        }

        #endregion

        #region <<---------------------生命周期管理-------------------------->>

        /// <summary>
        /// 构造函数
        /// </summary>
        public FutureSymbolBS1()
        {
            // The XAML is loaded before the early returns, so the visual tree exists even in the
            // designer or off the main thread.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("FutureSymbolBS1.xaml", UriKind.Relative));

            if (ViewHelper.IsInDesignMode)
                return;

            // Off the main thread the instance is left unconfigured: MyConfig stays null and no
            // market handler is attached. That is why later code checks MyConfig for null.
            if (!ApplicaionHelper.IsInMainThread)
            {
                return;
            }

            // Fills MyConfig from the SaleCategory node of the user configuration; its
            // PropertyChanged then keeps the three area flags in step.
            ConfigTool.GetNodeInUserConfig(out MyConfig);
            MyConfig.PropertyChanged += MyConfig_PropertyChanged;

            //市场状态推送
            Cubic.Quotation.QuotationCenter.QuotCenter.MarketStatusChangedEvent += Market_MarketStatusChangedEvent;

        }

        /// <summary>
        /// 用户配置属性修改通知
        /// </summary>
        private void MyConfig_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any configuration property change recopies all three flags, not just the one that
            // changed.
            if (MyConfig != null)
            {
                this.BuyAreaFlag = MyConfig.BuyAreaCategory;
                this.SellAreaFlag = MyConfig.SellAreaCategory;
                this.KnockAreaFlag = MyConfig.KnockAreaCategory;
            }
        }

        /// <summary>
        /// 首次代激活状态
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();

            // Tracking starts only on first activation; the direct call below handles whatever
            // SymbolId already held before the handler was attached.
            this.SymbolIdChanged += SymbolBS5_SymbolIdChanged;
            this.SymbolBS5_SymbolIdChanged();

            // Initial copy of the flags, because MyConfig_PropertyChanged only reacts to later
            // changes.
            if (MyConfig != null)
            {
                this.BuyAreaFlag = MyConfig.BuyAreaCategory;
                this.SellAreaFlag = MyConfig.SellAreaCategory;
                this.KnockAreaFlag = MyConfig.KnockAreaCategory;
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();
            // MyConfig is null when the constructor returned early.
            if (MyConfig != null)
                MyConfig.PropertyChanged -= MyConfig_PropertyChanged;

            if (SP != null && !SP.IsDisposed)
            {
                // SP is set to null after disposal, so a repeated OnDispose skips this block
                // through the null check.
                SP.Dispose(); SP = null;
            }
            //市场状态推送
            Cubic.Quotation.QuotationCenter.QuotCenter.MarketStatusChangedEvent -= Market_MarketStatusChangedEvent;
        }

        /// <summary>
        /// 监听SymbolId变化，根据contractNumber查询Symbol
        /// </summary>
        void SymbolBS5_SymbolIdChanged()
        {
            // Three cases follow: a different non-null symbol is switched to, a null result clears
            // the state, and the same symbol again leaves everything untouched.
            var symb = BusinessCenter.QuotationCenter.GetSymbol(this.SymbolId);

            // Reference comparison, so resolving the current symbol again keeps the existing
            // subscription. When switching, UnSubscribeAll runs first so the previous symbol's
            // updates stop before Symbol changes.
            if (symb != null && symb != Symbol)
            {
                //清理以前
                SP.UnSubscribeAll();

                Symbol = symb;

                if (Symbol != null)
                {
                    // The width is reset to 1* until the first Init or Update callback computes
                    // the volume ratio.
                    WidthRate = new GridLength(1, GridUnitType.Star);
                    // Init and Update both route into SP_Update, so the initial snapshot and later
                    // pushes share one ratio calculation.
                    SP.Init = (s, e) => SP_Update(s, e);
                    SP.Update = (s, e) => SP_Update(s, e);
                    // Results come back only through the Init and Update delegates assigned just
                    // above.
                    SP.SubscribeAsync(this.Symbol);
                }
            }

            // This is checked separately from the block above, so the clearing also runs when
            // Symbol was already null.
            if (symb == null)
            {
                //清理以前
                SP.UnSubscribeAll();
                Symbol = null;
                WidthRate = new GridLength(1, GridUnitType.Star);
            }
        }

        /// <summary>
        /// 市场状态推送
        /// </summary>
        void Market_MarketStatusChangedEvent(object sender, MarketStatusChangedArgs e)
        {
            // Dispatcher.Invoke runs the lambda on the dispatcher thread and waits for it, so the
            // width properties are only set on that thread.
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                // The loop body always leaves on its first pass; return and break both just end
                // the lambda. For example, a symbol on market A receiving a push for market B hits
                // the break and nothing changes.
                do
                {
                    if (Symbol == null)
                    {
                        return;
                    }

                    if (Symbol.Market != e.Market)
                    {
                        break;
                    }

                    // Only the Closed status changes the widths; any other status leaves them as
                    // they were.
                    if (e.Market.Status == MarketStatus.Closed)
                    {
                        // A closed market yields WidthRate 1* and WidthRate1 0*.
                        WidthRate = new GridLength(1, GridUnitType.Star);
                        WidthRate1 = new GridLength(0, GridUnitType.Star);
                    }

                    break;
                }
                while (true);

            }));
        }

        /// <summary>
        /// 重写消息路由
        /// </summary>
        public override void OnTrigger(TriggerInfo source, string name, object value)
        {
            //过滤非期货类合约
            if (name == "SymbolID" && value != null)
            {
                // Only SymbolID triggers with a non-null value are filtered; the value is resolved
                // through its string form.
                var symbol = BusinessCenter.QuotationCenter.GetSymbol(value.ToString());
                // A resolved symbol that is not a future drops the trigger. A value that resolves
                // to null still reaches the base routing.
                if( symbol != null && symbol.SymbolType != SymbolType.Future) return;
            }
            base.OnTrigger(source, name, value);
        }

        //推送回来数据刷新

        private void SymbolCallback(Cubic.Quotation.SymbolBase symb)
        {
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                // Callbacks for any symbol other than the current Symbol are ignored, for example
                // updates from a symbol that SymbolId has since replaced.
                if (Symbol != symb)
                {
                    return;
                }

                if (Symbol.OuterVolume != 0)
                {
                    // Adding 0.0 makes the division floating point even for integral volumes. For
                    // example, 300 inner over 200 outer gives a 1.5* width.
                    this.WidthRate = new GridLength(((Symbol.InnerVolume) + 0.0) / Symbol.OuterVolume, GridUnitType.Star);
                }
                else
                {
                    // A zero OuterVolume would mean dividing by zero, so the width falls back to
                    // 1*.
                    WidthRate = new GridLength(1, GridUnitType.Star);
                }

            }));
        }

        void SP_Update(object sender, UpdateEventArgs e)
        {
            // The sender is taken as the updated symbol; a sender that is not a SymbolBase becomes
            // null here.
            SymbolCallback(sender as SymbolBase);
        }

        #endregion

    }
}
