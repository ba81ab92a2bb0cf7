/*
 * A settings dialog for fast order entry, whose bindable properties mirror fields of a UCFastOrder
 * config's SplitSetting, TileOrderSetting and TouchedOrderSetting sections. The constructor loads
 * the XAML, wires the OK and Cancel commands, and sets the caption and IsFuture from the
 * FastOrderType. On first activation GetInitInfoFromConfig copies the config into the properties
 * and only then hooks the RandomSplitType handler. OK writes the properties back into the same
 * config object, raises SettingSave with it and closes, while Cancel only closes. Nothing here
 * assigns MyConfig, so the caller must set it before the window is first activated.
 */
using System;
using System.Windows;
using QuadeRia.Common.Helpers;
using Cubic.Wizard;
using QuadeRia.Common;
using Cubic.Business;
using Cubic.TradeComponents.Config;

namespace Cubic.TradeComponents
{
    /// <summary>
    /// FastOrderSetting
    /// </summary>
    public class FastOrderSetting : WindowBase
    {

        #region Properties

        /// <summary>
        /// 全价下单
        /// </summary>
        public static readonly DependencyProperty AllPriceOrderProperty = DependencyProperty.Register("AllPriceOrder", typeof(bool?), typeof(FastOrderSetting), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Each property below wraps a dependency property registered with BindsTwoWayByDefault, so
        /// bindings push user edits back without an explicit Mode, and with Journal; the getter
        /// unboxes GetValue, so the registered type and the cast must stay in step.
        /// </summary>
        public bool? AllPriceOrder
        {
            get { return (bool?)GetValue(AllPriceOrderProperty); }
            set { SetValue(AllPriceOrderProperty, value); }
        }
        public event PropertyChangedHandler AllPriceOrderChanged;

        /// <summary>
        /// 5档挂单
        /// </summary>
        public static readonly DependencyProperty BS5PriceOrderProperty = DependencyProperty.Register("BS5PriceOrder", typeof(bool?), typeof(FastOrderSetting), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public bool? BS5PriceOrder
        {
            get { return (bool?)GetValue(BS5PriceOrderProperty); }
            set { SetValue(BS5PriceOrderProperty, value); }
        }
        public event PropertyChangedHandler BS5PriceOrderChanged;

        /// <summary>
        /// 有效报单（无数量）
        /// </summary>
        public static readonly DependencyProperty ValidDelegateProperty = DependencyProperty.Register("ValidDelegate", typeof(bool?), typeof(FastOrderSetting), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public bool? ValidDelegate
        {
            get { return (bool?)GetValue(ValidDelegateProperty); }
            set { SetValue(ValidDelegateProperty, value); }
        }
        public event PropertyChangedHandler ValidDelegateChanged;

        /// <summary>
        /// 有效报单（无价格）
        /// </summary>
        public static readonly DependencyProperty ValidDelegateNoNumProperty = DependencyProperty.Register("ValidDelegateNoNum", typeof(bool?), typeof(FastOrderSetting), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public bool? ValidDelegateNoNum
        {
            get { return (bool?)GetValue(ValidDelegateNoNumProperty); }
            set { SetValue(ValidDelegateNoNumProperty, value); }
        }
        public event PropertyChangedHandler ValidDelegateNoNumChanged;

        /// <summary>
        /// 市价报
        /// </summary>
        public static readonly DependencyProperty MarketPriceOrderProperty = DependencyProperty.Register("MarketPriceOrder", typeof(bool?), typeof(FastOrderSetting), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Nullable, unlike the plain bool LimitPriceOrder; GetTouchedPriceOrderMode treats null
        /// the same as false.
        /// </summary>
        public bool? MarketPriceOrder
        {
            get { return (bool?)GetValue(MarketPriceOrderProperty); }
            set
            {
                SetValue(MarketPriceOrderProperty, value);
            }
        }
        public event PropertyChangedHandler MarketPriceOrderChanged;

        /// <summary>
        /// 限价报
        /// </summary>
        public static readonly DependencyProperty LimitPriceOrderProperty = DependencyProperty.Register("LimitPriceOrder", typeof(bool), typeof(FastOrderSetting), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Read only when MarketPriceOrder is not true, and both of its values then map to the
        /// limit mode.
        /// </summary>
        public bool LimitPriceOrder
        {
            get { return (bool)GetValue(LimitPriceOrderProperty); }
            set
            {
                SetValue(LimitPriceOrderProperty, value);
            }
        }
        public event PropertyChangedHandler LimitPriceOrderChanged;

        /// <summary>
        /// 拆单策略,默认按张数拆分
        /// </summary>
        public static readonly DependencyProperty SplitStrategyProperty = DependencyProperty.Register("SplitStrategy", typeof(int), typeof(FastOrderSetting), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Copied to and from MyConfig.SplitSetting only when that section is not null; the int
        /// passes through unchanged in both directions.
        /// </summary>
        public int SplitStrategy
        {
            get { return (int)GetValue(SplitStrategyProperty); }
            set { SetValue(SplitStrategyProperty, value); }
        }
        public event PropertyChangedHandler SplitStrategyChanged;

        /// <summary>
        /// 按固定张数拆分
        /// </summary>
        public static readonly DependencyProperty AutoSplitQtyProperty = DependencyProperty.Register("AutoSplitQty", typeof(int), typeof(FastOrderSetting), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Loaded and saved with SplitSetting.AutoSplitQty; without a SplitSetting it keeps its
        /// registered default of 0.
        /// </summary>
        public int AutoSplitQty
        {
            get { return (int)GetValue(AutoSplitQtyProperty); }
            set { SetValue(AutoSplitQtyProperty, value); }
        }
        public event PropertyChangedHandler AutoSplitQtyChanged;

        /// <summary>
        /// 随机拆分方式,默认当日持仓的百分比
        /// </summary>
        public static readonly DependencyProperty RandomSplitTypeProperty = DependencyProperty.Register("RandomSplitType", typeof(int), typeof(FastOrderSetting), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Once OnFirstActived has hooked the handler, a raised RandomSplitTypeChanged recomputes
        /// RandomSplitMax, replacing whatever max was there before.
        /// </summary>
        public int RandomSplitType
        {
            get { return (int)GetValue(RandomSplitTypeProperty); }
            set { SetValue(RandomSplitTypeProperty, value); }
        }
        public event PropertyChangedHandler RandomSplitTypeChanged;

        /// <summary>
        /// 张数最小
        /// </summary>
        public static readonly DependencyProperty RandomSplitMinProperty = DependencyProperty.Register("RandomSplitMin", typeof(int), typeof(FastOrderSetting), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public int RandomSplitMin
        {
            get { return (int)GetValue(RandomSplitMinProperty); }
            set { SetValue(RandomSplitMinProperty, value); }
        }
        public event PropertyChangedHandler RandomSplitMinChanged;

        /// <summary>
        /// 张数最大
        /// </summary>
        public static readonly DependencyProperty RandomSplitMaxProperty = DependencyProperty.Register("RandomSplitMax", typeof(int), typeof(FastOrderSetting), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Written both by the config load and by the RandomSplitType handler; SaveSetting stores
        /// whatever value is here when OK runs.
        /// </summary>
        public int RandomSplitMax
        {
            get { return (int)GetValue(RandomSplitMaxProperty); }
            set { SetValue(RandomSplitMaxProperty, value); }
        }
        public event PropertyChangedHandler RandomSplitMaxChanged;

        /// <summary>
        /// 挂单间隔
        /// </summary>
        public static readonly DependencyProperty TileIntervalProperty = DependencyProperty.Register("TileInterval", typeof(int), typeof(FastOrderSetting), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// TileInterval and TileTicks are synced only when MyConfig.TileOrderSetting exists;
        /// otherwise they stay at 0 and are never written back.
        /// </summary>
        public int TileInterval
        {
            get { return (int)GetValue(TileIntervalProperty); }
            set { SetValue(TileIntervalProperty, value); }
        }
        public event PropertyChangedHandler TileIntervalChanged;

        /// <summary>
        /// 挂单偏移
        /// </summary>
        public static readonly DependencyProperty TileTicksProperty = DependencyProperty.Register("TileTicks", typeof(int), typeof(FastOrderSetting), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public int TileTicks
        {
            get { return (int)GetValue(TileTicksProperty); }
            set { SetValue(TileTicksProperty, value); }
        }
        public event PropertyChangedHandler TileTicksChanged;

        /// <summary>
        /// 有效价偏移
        /// </summary>
        public static readonly DependencyProperty TouchedTicksProperty = DependencyProperty.Register("TouchedTicks", typeof(int), typeof(FastOrderSetting), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Synced together with the touched price mode, and only when MyConfig.TouchedOrderSetting
        /// exists.
        /// </summary>
        public int TouchedTicks
        {
            get { return (int)GetValue(TouchedTicksProperty); }
            set { SetValue(TouchedTicksProperty, value); }
        }
        public event PropertyChangedHandler TouchedTicksChanged;

        /// <summary>
        /// 是否为期货
        /// </summary>
        public static readonly DependencyProperty IsFutureProperty = DependencyProperty.Register("IsFuture", typeof(bool), typeof(FastOrderSetting), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Set in the constructor to true for every FastOrderType except Stock.
        /// </summary>
        public bool IsFuture
        {
            get { return (bool)GetValue(IsFutureProperty); }
            set { SetValue(IsFutureProperty, value); }
        }
        public event PropertyChangedHandler IsFutureChanged;

        /// <summary>
        /// 保存设置到Config
        /// </summary>
        internal event SaveSettingHandler SettingSave;

        /// <summary>
        /// The config object this dialog edits in place: read on first activation, written on OK,
        /// and passed to SettingSave listeners.
        /// </summary>
        internal Config.UCFastOrder MyConfig;

        /// <summary>
        /// Set only on the runtime path of the constructor; in design mode or off the main thread
        /// it keeps its default value.
        /// </summary>
        internal FastOrderType FastOrderType;
        #endregion



        #region Ctor

        public FastOrderSetting(FastOrderType fot)
        {
            // The XAML is loaded before the early return, so the visual tree exists even when the
            // runtime setup below is skipped.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("FastOrderSetting.xaml", UriKind.Relative));
            // In the designer or off the main thread the constructor stops here, so the commands,
            // FastOrderType, IsFuture and Caption are left unset.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }

            // Each read of DefaultOKButtonCommand or DefaultCancelButtonCommand builds a new
            // ControlCommand; the instances stored here are the ones the buttons use.
            this.OKButton = DefaultOKButtonCommand;
            this.CancelButton = DefaultCancelButtonCommand;
            this.FastOrderType = fot;

            string fotName = string.Empty;
            // Stock and Future get their own label, and every other FastOrderType value falls to
            // the default label.
            switch (this.FastOrderType)
            {
                case FastOrderType.Stock:
                    fotName = "现货";
                    break;
                case FastOrderType.Future:
                    fotName = "期货";
                    break;
                default:
                    fotName = "期权";
                    break;
            }

            // Only Stock gives false. For example, fot = Future gives true, and a value taking the
            // default branch also gives true.
            this.IsFuture = this.FastOrderType != FastOrderType.Stock;
            // The caption is the label chosen above followed by a fixed suffix.
            this.Caption = string.Format("{0}闪电下单设置", fotName);
        }
        #endregion


        #region 重写函数

        /// <summary>
        /// The config is read here rather than in the constructor, so MyConfig can be assigned
        /// after construction, as long as that happens before the first activation.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            this.GetInitInfoFromConfig();

            // Subscribed after the config load, so the RandomSplitType assignment made during
            // loading does not reach this handler, and the RandomSplitMax just loaded is kept.
            this.RandomSplitTypeChanged += FastOrderSetting_RandomSplitTypeChanged;
        }

        private void FastOrderSetting_RandomSplitTypeChanged()
        {
            // Type 0 resets the max to the config's default max quantity, but only when
            // SplitSetting exists; with SplitSetting null the max is left as it is. Any other type
            // sets a fixed max of 50.
            if(RandomSplitType == 0)
            {
                if (MyConfig.SplitSetting != null)
                {
                    RandomSplitMax = MyConfig.GetDefaultRandomSplitMaxQty();
                }
            }
            else
            {
                RandomSplitMax = 50;
            }
        }

        #endregion

        /// <summary>
        /// Market wins only when MarketPriceOrder is true. Traced: Market=true with Limit=true
        /// gives market; Market=null or false gives limit whether LimitPriceOrder is true or false.
        /// </summary>
        private UCTouchedPriceOrderMode GetTouchedPriceOrderMode()
        {
            UCTouchedPriceOrderMode mode = UCTouchedPriceOrderMode.LimitPriceOrder;
            if(this.MarketPriceOrder.GetValueOrDefault(false) && this.MarketPriceOrder != null)
            {
                mode = UCTouchedPriceOrderMode.MarketPriceOrder;
            }
            else if(this.LimitPriceOrder)
            {
                mode = UCTouchedPriceOrderMode.LimitPriceOrder;
            }

            return mode;
        }

        /// <summary>
        /// Only ever sets a flag to true and does not clear the other flag; a mode value that
        /// matches neither case changes nothing.
        /// </summary>
        private void SetTouchedPriceOrderMode(UCTouchedPriceOrderMode value)
        {
            if(value == UCTouchedPriceOrderMode.MarketPriceOrder)
            {
                this.MarketPriceOrder = true;
            }
            else if(value == UCTouchedPriceOrderMode.LimitPriceOrder)
            {
                this.LimitPriceOrder = true;
            }
        }

        #region 配置交互

        /// <summary>
        /// Each config section is copied only if present; a null section leaves its properties at
        /// their current values, which on first activation are the registered defaults.
        /// </summary>
        private void GetInitInfoFromConfig()
        {
            if (this.MyConfig != null)
            {
                if (this.MyConfig.SplitSetting != null)
                {
                    SplitStrategy = this.MyConfig.SplitSetting.SplitStrategy;
                    AutoSplitQty = this.MyConfig.SplitSetting.AutoSplitQty;
                    RandomSplitType = this.MyConfig.SplitSetting.RandomSplitType;
                    RandomSplitMin = this.MyConfig.SplitSetting.RandomSplitMinQty;
                    RandomSplitMax = this.MyConfig.SplitSetting.RandomSplitMaxQty;
                }

                if (this.MyConfig.TileOrderSetting != null)
                {
                    TileInterval = this.MyConfig.TileOrderSetting.TileInterval;
                    TileTicks = this.MyConfig.TileOrderSetting.TileTicks;
                }

                if (this.MyConfig.TouchedOrderSetting != null)
                {
                    // The stored int is cast straight to the enum, so a value that matches neither
                    // mode leaves both flags unchanged, and on save it comes back as
                    // LimitPriceOrder.
                    SetTouchedPriceOrderMode((UCTouchedPriceOrderMode)this.MyConfig.TouchedOrderSetting.TouchedPriceOrderMode);
                    TouchedTicks = this.MyConfig.TouchedOrderSetting.TouchedTicks;
                }
            }
        }

        /// <summary>
        /// Mirrors GetInitInfoFromConfig field for field and writes into the existing MyConfig
        /// sections; a null section is skipped, and nothing is created for it.
        /// </summary>
        private void SaveSetting()
        {
            if (this.MyConfig != null)
            {
                if (this.MyConfig.SplitSetting != null)
                {
                    this.MyConfig.SplitSetting.SplitStrategy = SplitStrategy;
                    this.MyConfig.SplitSetting.AutoSplitQty = AutoSplitQty;
                    this.MyConfig.SplitSetting.RandomSplitMaxQty = RandomSplitMax;
                    this.MyConfig.SplitSetting.RandomSplitMinQty = RandomSplitMin;
                    this.MyConfig.SplitSetting.RandomSplitType = RandomSplitType;
                }

                if (this.MyConfig.TileOrderSetting != null)
                {
                    this.MyConfig.TileOrderSetting.TileInterval = TileInterval;
                    this.MyConfig.TileOrderSetting.TileTicks = TileTicks;
                }

                if (this.MyConfig.TouchedOrderSetting != null)
                {
                    // Collapses the two flags into one int, with null or conflicting flags
                    // resolved as in GetTouchedPriceOrderMode.
                    this.MyConfig.TouchedOrderSetting.TouchedPriceOrderMode = (int)GetTouchedPriceOrderMode();
                    this.MyConfig.TouchedOrderSetting.TouchedTicks = TouchedTicks;
                }

            }
        }

        #endregion

        #region 命令响应

        /// <summary>
        /// 确定
        /// </summary>
        public IControlCommand OKButton
        {
            get { return (IControlCommand)GetValue(OKButtonProperty); }
            set { SetValue(OKButtonProperty, value); }
        }
        /// <summary>
        /// Registered with no default value, so it is null until the constructor assigns the
        /// default command.
        /// </summary>
        public static readonly DependencyProperty OKButtonProperty = DependencyProperty.Register("OKButton", typeof(IControlCommand), typeof(FastOrderSetting), new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        /// <summary>
        /// 取消
        /// </summary>
        public IControlCommand CancelButton
        {
            get { return (IControlCommand)GetValue(CancelButtonProperty); }
            set { SetValue(CancelButtonProperty, value); }
        }
        public static readonly DependencyProperty CancelButtonProperty = DependencyProperty.Register("CancelButton", typeof(IControlCommand), typeof(FastOrderSetting), new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        /// <summary>
        /// The action saves first, then raises SettingSave, then closes, so listeners receive
        /// MyConfig only after the dialog's values have been written into it.
        /// </summary>
        public IControlCommand DefaultOKButtonCommand
        {
            get
            {
                string commandID = "DefaultOKButtonCommand";
                return new ControlCommand((cc) =>
                {
                    SaveSetting();
                    // The edited config object is passed as the first argument, with empty event
                    // args.
                    this.SettingSave(this.MyConfig, EventArgs.Empty);
                    Close();
                }, null, false, commandID);
            }
        }

        /// <summary>
        /// Closes without calling SaveSetting, so MyConfig keeps its earlier values and SettingSave
        /// is not raised.
        /// </summary>
        public IControlCommand DefaultCancelButtonCommand
        {
            get
            {
                string commandID = "DefaultCancelButtonCommand";
                return new ControlCommand((cc) =>
                {
                    Close();
                }, null, false, commandID);
            }
        }

        #endregion
    }
}
