/*
 * Shows the user's trade settings in a popup window, lets bindings edit them through dependency
 * properties, and writes them back to the user config when OK is pressed. The constructor loads
 * the XAML, creates an empty sound list, sets the OK and Cancel commands and fills the buy and
 * sell price strategy lists. The config node is fetched only on first activation, and Init copies
 * it into the properties. OK runs SaveConfig, which copies the properties back into that same
 * config object, saves it and closes the window. Cancel only closes, so nothing is written.
 */
using System;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using QuadeRia.Common.Helpers;

namespace Cubic.TradeSettingWindow
{
    /// <summary>
    /// 默认弹出式窗口
    /// </summary>
    public class DefaultWindow : Cubic.Wizard.WindowBase
    {
        /// <summary>
        /// User trade settings node, filled on first activation. Init reads from it and SaveConfig
        /// writes into it. Both do nothing while it is null, which is the case before activation or
        /// when no node was found.
        /// </summary>
        private Config.User.TradeSetting MyConfig;

        #region 依赖属性和通知属性

        #region AudioList

        /// <summary>
        /// 声音下拉框的配置列表
        /// </summary>
        public ObservableCollection<AudioInfo> AudioList
        {
            get { return (ObservableCollection<AudioInfo>)GetValue(AudioListProperty); }
            set { SetValue(AudioListProperty, value); }
        }

        /// <summary>
        /// AudioList - 依赖属性
        /// </summary>
        public static readonly DependencyProperty AudioListProperty =
            DependencyProperty.Register("AudioList", typeof(ObservableCollection<AudioInfo>),
                                        typeof(DefaultWindow),
                                        new FrameworkPropertyMetadata(null,
                                         FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                         FrameworkPropertyMetadataOptions.Journal,
                                        DefaultPropertyChangedCallback));
        /// <summary>
        /// Declared for AudioList alongside its property; no code here raises it.
        /// </summary>
        public event Cubic.Wizard.PropertyChangedHandler AudioListChanged;

        #endregion // AudioList

        #region BuyAreaFlag

        /// <summary>
        /// 左边 - 买入区域, 操作区域 对应选中的枚举，被选中则为枚举，1= 操作区域有效，2 = 买入区有效，3 = 都有效
        /// </summary>
        public char BuyAreaFlag
        {
            // Defaults to a space character until Init copies BuyAreaCategory from the config.
            // SaveConfig writes the current char back unchanged, whatever value the bindings left.
            get { return (char)GetValue(BuyAreaFlagProperty); }
            set { SetValue(BuyAreaFlagProperty, value); }
        }

        /// <summary>
        /// BuyAreaFlag - 依赖属性
        /// </summary>
        public static readonly DependencyProperty BuyAreaFlagProperty =
            DependencyProperty.Register("BuyAreaFlag", typeof(char),
                                        typeof(DefaultWindow),
                                        new FrameworkPropertyMetadata(' ',
                                         FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                         FrameworkPropertyMetadataOptions.Journal,
                                        DefaultPropertyChangedCallback));
        public event Cubic.Wizard.PropertyChangedHandler BuyAreaFlagChanged;
        #endregion // BuyAreaFlag

        #region SellAreaFlag

        /// <summary>
        /// 左边 - 卖出区域, 操作区域 对应选中的枚举，被选中则为枚举，1= 操作区域有效，2 = 买入区有效，3 = 都有效
        /// </summary>
        public char SellAreaFlag
        {
            // Same pattern as BuyAreaFlag. Defaults to a space until Init loads SellAreaCategory,
            // and SaveConfig stores it back as is.
            get { return (char)GetValue(SellAreaFlagProperty); }
            set { SetValue(SellAreaFlagProperty, value); }
        }

        /// <summary>
        /// SellAreaFlag - 依赖属性
        /// </summary>
        public static readonly DependencyProperty SellAreaFlagProperty =
            DependencyProperty.Register("SellAreaFlag", typeof(char),
                                        typeof(DefaultWindow),
                                        new FrameworkPropertyMetadata(' ',
                                         FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                         FrameworkPropertyMetadataOptions.Journal,
                                        DefaultPropertyChangedCallback));
        public event Cubic.Wizard.PropertyChangedHandler SellAreaFlagChanged;
        #endregion // SellAreaFlag

        #region KnockAreaFlag

        /// <summary>
        /// 左边 - 成交区域, 操作区域 对应选中的枚举，被选中则为枚举，1= 操作区域有效，2 = 买入区有效，3 = 都有效
        /// </summary>
        public char KnockAreaFlag
        {
            // Same pattern as BuyAreaFlag. Defaults to a space until Init loads KnockAreaCategory,
            // and SaveConfig stores it back as is.
            get { return (char)GetValue(KnockAreaFlagProperty); }
            set { SetValue(KnockAreaFlagProperty, value); }
        }

        /// <summary>
        /// KnockAreaFlag - 依赖属性
        /// </summary>
        public static readonly DependencyProperty KnockAreaFlagProperty =
            DependencyProperty.Register("KnockAreaFlag", typeof(char),
                                        typeof(DefaultWindow),
                                        new FrameworkPropertyMetadata(' ',
                                         FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                         FrameworkPropertyMetadataOptions.Journal,
                                        DefaultPropertyChangedCallback));
        public event Cubic.Wizard.PropertyChangedHandler KnockAreaFlagChanged;

        #endregion // KnockAreaFlag

        #region 买入价格策略

        /// <summary>
        /// 买入价格策略 Items
        /// </summary>
        public ObservableCollection<PriceStrategy> BPriceStrategyItems
        {
            // Filled once in the constructor with 15 entries. Nothing here adds or removes entries
            // later.
            get { return (ObservableCollection<PriceStrategy>)GetValue(BPriceStrategyItemsProperty); }
            set { SetValue(BPriceStrategyItemsProperty, value); }
        }

        /// <summary>
        /// BPriceStrategyItems - 依赖属性
        /// </summary>
        public static readonly DependencyProperty BPriceStrategyItemsProperty =
            DependencyProperty.Register("BPriceStrategyItems", typeof(ObservableCollection<PriceStrategy>),
                                        typeof(DefaultWindow),
                                        new FrameworkPropertyMetadata(null,
                                         FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                         FrameworkPropertyMetadataOptions.Journal,
                                        DefaultPropertyChangedCallback));
        public event Cubic.Wizard.PropertyChangedHandler BPriceStrategyItemsChanged;

        /// <summary>
        /// 选中买入 价格策略
        /// </summary>
        public PriceStrategy BSelectPriceStrategy
        {
            // Init sets this from the stored key through PriceStrategy.GetPriceStrategy.
            // SaveConfig stores only its Key, or an empty string when nothing is selected.
            get { return (PriceStrategy)GetValue(BSelectPriceStrategyProperty); }
            set { SetValue(BSelectPriceStrategyProperty, value); }
        }

        /// <summary>
        /// BSelectPriceStrategy - 依赖属性
        /// </summary>
        public static readonly DependencyProperty BSelectPriceStrategyProperty =
            DependencyProperty.Register("BSelectPriceStrategy", typeof(PriceStrategy),
                                        typeof(DefaultWindow),
                                        new FrameworkPropertyMetadata(null,
                                         FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                         FrameworkPropertyMetadataOptions.Journal,
                                        DefaultPropertyChangedCallback));
        public event Cubic.Wizard.PropertyChangedHandler BSelectPriceStrategyChanged;
        #endregion // 买入价格策略

        #region 卖出价格策略

        /// <summary>
        /// 卖出价格策略 Items
        /// </summary>
        public ObservableCollection<PriceStrategy> SPriceStrategyItems
        {
            // Filled once in the constructor with the same 15 keys as the buy list, in a different
            // order.
            get { return (ObservableCollection<PriceStrategy>)GetValue(SPriceStrategyItemsProperty); }
            set { SetValue(SPriceStrategyItemsProperty, value); }
        }

        /// <summary>
        /// SPriceStrategyItems - 依赖属性
        /// </summary>
        public static readonly DependencyProperty SPriceStrategyItemsProperty =
            DependencyProperty.Register("SPriceStrategyItems", typeof(ObservableCollection<PriceStrategy>),
                                        typeof(DefaultWindow),
                                        new FrameworkPropertyMetadata(null,
                                         FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                         FrameworkPropertyMetadataOptions.Journal,
                                        DefaultPropertyChangedCallback));
        public event Cubic.Wizard.PropertyChangedHandler SPriceStrategyItemsChanged;

        /// <summary>
        /// 卖出选中价格策略
        /// </summary>
        public PriceStrategy SSelectPriceStrategy
        {
            // Loaded and saved like BSelectPriceStrategy, but from and to the SPriceStrategy
            // config value.
            get { return (PriceStrategy)GetValue(SSelectPriceStrategyProperty); }
            set { SetValue(SSelectPriceStrategyProperty, value); }
        }

        /// <summary>
        /// SSelectPriceStrategy - 依赖属性
        /// </summary>
        public static readonly DependencyProperty SSelectPriceStrategyProperty =
            DependencyProperty.Register("SSelectPriceStrategy", typeof(PriceStrategy),
                                        typeof(DefaultWindow),
                                        new FrameworkPropertyMetadata(null,
                                         FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                         FrameworkPropertyMetadataOptions.Journal,
                                        DefaultPropertyChangedCallback));
        public event Cubic.Wizard.PropertyChangedHandler SSelectPriceStrategyChanged;
        #endregion // 卖出价格策略

        #region 委托确认

        /// <summary>
        /// 委托确认
        /// </summary>
        public bool IsDelegationConfirm
        {
            // Mirrors TradeWindow.IsGeneralTradingDelegationConfirm. It is false until Init runs.
            get { return (bool)GetValue(IsDelegationConfirmProperty); }
            set { SetValue(IsDelegationConfirmProperty, value); }
        }

        /// <summary>
        /// IsDelegationConfirm - 依赖属性
        /// </summary>
        public static readonly DependencyProperty IsDelegationConfirmProperty =
            DependencyProperty.Register("IsDelegationConfirm", typeof(bool),
                                        typeof(DefaultWindow),
                                        new FrameworkPropertyMetadata(false,
                                         FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                         FrameworkPropertyMetadataOptions.Journal,
                                        DefaultPropertyChangedCallback));
        public event Cubic.Wizard.PropertyChangedHandler IsDelegationConfirmChanged;
        #endregion // 委托确认

        #region 报价单位

        /// <summary>
        /// Mirrors the nullable BasicTrade.QtyType. Init maps a missing value to 0, and SaveConfig
        /// always writes a value back. So a config with no QtyType ends up with 0 after OK unless
        /// the flag was changed.
        /// </summary>
        public int QtyTypeFlag
        {
            get { return (int)GetValue(QtyTypeFlagProperty); }
            set { SetValue(QtyTypeFlagProperty, value); }
        }

        /// <summary>
        /// The default is 0, the same value Init uses when the config has no QtyType.
        /// </summary>
        public static readonly DependencyProperty QtyTypeFlagProperty =
            DependencyProperty.Register("QtyTypeFlag", typeof(int),
                                        typeof(DefaultWindow),
                                        new FrameworkPropertyMetadata(0,
                                         FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                         FrameworkPropertyMetadataOptions.Journal,
                                        DefaultPropertyChangedCallback));
        public event Cubic.Wizard.PropertyChangedHandler QtyTypeFlagChanged;
        #endregion // 报价单位
       
        #region 发送委托后是否清空输入位置的代码和数量

        /// <summary>
        /// 发送委托后是否清空输入位置的代码和数量
        /// </summary>
        public bool IsRemoveInfoAfterSentOrder
        {
            // Mirrors TradeWindow.IsRemoveInfoAfterSentOrder. It is false until Init runs.
            get { return (bool)GetValue(IsRemoveInfoAfterSentOrderProperty); }
            set { SetValue(IsRemoveInfoAfterSentOrderProperty, value); }
        }

        /// <summary>
        /// IsRemoveInfoAfterSentOrder - 依赖属性
        /// </summary>
        public static readonly DependencyProperty IsRemoveInfoAfterSentOrderProperty =
            DependencyProperty.Register("IsRemoveInfoAfterSentOrder", typeof(bool),
                                        typeof(DefaultWindow),
                                        new FrameworkPropertyMetadata(false,
                                         FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                         FrameworkPropertyMetadataOptions.Journal,
                                        DefaultPropertyChangedCallback));
        public event Cubic.Wizard.PropertyChangedHandler IsRemoveInfoAfterSentOrderChanged;
        #endregion // 发送委托后是否清空输入位置的代码和数量
        #endregion // 依赖属性和通知属性

        public DefaultWindow()
        {
            // The XAML is loaded first, and the properties below are set afterwards. Because they
            // are dependency properties, bindings declared in the XAML pick up the new values as
            // they are assigned.
            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("DefaultWindow.xaml", UriKind.Relative));

            // Created empty here so that Init can call Add without a null check. The registered
            // default is null, so Add would throw without this line.
            AudioList = new ObservableCollection<AudioInfo>();

            // Each read of DefaultOKButtonCommand builds a new ControlCommand, so one instance is
            // taken here and kept in the property.
            this.OKButton = DefaultOKButtonCommand;
            this.CancelButton = DefaultCancelButtonCommand;

            //填充 买入价格策略
            ObservableCollection<PriceStrategy> BItems = new ObservableCollection<PriceStrategy>();
            // The buy list starts with the empty key, which matches what SaveConfig stores when no
            // strategy is selected. Then come S1–S5, B1–B5 and the four special prices.
            BItems.Add(PriceStrategy.GetPriceStrategy(""));
            BItems.Add(PriceStrategy.GetPriceStrategy("S1"));
            BItems.Add(PriceStrategy.GetPriceStrategy("S2"));
            BItems.Add(PriceStrategy.GetPriceStrategy("S3"));
            BItems.Add(PriceStrategy.GetPriceStrategy("S4"));
            BItems.Add(PriceStrategy.GetPriceStrategy("S5"));
            BItems.Add(PriceStrategy.GetPriceStrategy("B1"));
            BItems.Add(PriceStrategy.GetPriceStrategy("B2"));
            BItems.Add(PriceStrategy.GetPriceStrategy("B3"));
            BItems.Add(PriceStrategy.GetPriceStrategy("B4"));
            BItems.Add(PriceStrategy.GetPriceStrategy("B5"));
            //成交价
            BItems.Add(PriceStrategy.GetPriceStrategy("ST"));
            //最新价
            BItems.Add(PriceStrategy.GetPriceStrategy("ZT"));
            //昨收价
            BItems.Add(PriceStrategy.GetPriceStrategy("PC"));
            //最新价减一价位价
            BItems.Add(PriceStrategy.GetPriceStrategy("NP"));

            // Assigned only after the whole list is built. Bindings then see one change to a full
            // list.
            this.BPriceStrategyItems = BItems;


            //填充 卖出价格策略
            ObservableCollection<PriceStrategy> SItems = new ObservableCollection<PriceStrategy>();
            // The sell list also starts with the empty key, but B1–B5 come before S1–S5, the
            // reverse of the buy list. It has 15 entries like the buy list.
            SItems.Add(PriceStrategy.GetPriceStrategy(""));

            SItems.Add(PriceStrategy.GetPriceStrategy("B1"));
            SItems.Add(PriceStrategy.GetPriceStrategy("B2"));
            SItems.Add(PriceStrategy.GetPriceStrategy("B3"));
            SItems.Add(PriceStrategy.GetPriceStrategy("B4"));
            SItems.Add(PriceStrategy.GetPriceStrategy("B5"));

            SItems.Add(PriceStrategy.GetPriceStrategy("S1"));
            SItems.Add(PriceStrategy.GetPriceStrategy("S2"));
            SItems.Add(PriceStrategy.GetPriceStrategy("S3"));
            SItems.Add(PriceStrategy.GetPriceStrategy("S4"));
            SItems.Add(PriceStrategy.GetPriceStrategy("S5"));

            //成交价
            SItems.Add(PriceStrategy.GetPriceStrategy("ST"));
            //最新价
            SItems.Add(PriceStrategy.GetPriceStrategy("ZT"));
            //昨收价
            SItems.Add(PriceStrategy.GetPriceStrategy("PC"));
            //最新价减一价位价
            SItems.Add(PriceStrategy.GetPriceStrategy("NP"));

            this.SPriceStrategyItems = SItems;
        }

        /// <summary>
        /// The config is read here rather than in the constructor. This means loading happens only
        /// when the window is first activated, and after the base class has run its own
        /// first-activation step.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();

            // Fetches the user trade settings node into MyConfig. If the call leaves it null, Init
            // and SaveConfig both do nothing.
            Config.ConfigTool.GetNodeInUserConfig(out MyConfig);
            Init();
        }

        /// <summary>
        /// Copies each config value into its dependency property. It adds to AudioList without
        /// clearing it, so it relies on being called once per window, which the single call in
        /// OnFirstActived provides.
        /// </summary>
        private void Init()
        {
            if (MyConfig != null)
            {
                BuyAreaFlag = MyConfig.BasicTrade.SaleCategory.BuyAreaCategory;
                SellAreaFlag = MyConfig.BasicTrade.SaleCategory.SellAreaCategory;
                KnockAreaFlag = MyConfig.BasicTrade.SaleCategory.KnockAreaCategory;
                BSelectPriceStrategy = PriceStrategy.GetPriceStrategy(MyConfig.BasicTrade.PriceStrategy.BPriceStrategy);
                SSelectPriceStrategy = PriceStrategy.GetPriceStrategy(MyConfig.BasicTrade.PriceStrategy.SPriceStrategy);
                IsDelegationConfirm = MyConfig.BasicTrade.TradeWindow.IsGeneralTradingDelegationConfirm;
                IsRemoveInfoAfterSentOrder = MyConfig.BasicTrade.TradeWindow.IsRemoveInfoAfterSentOrder;
                // Each AudioInfo keeps its config item as ConfigItem, which SaveConfig uses to
                // find it again. IsEnabled and Path are set on the AudioInfo, so the window edits
                // those and the config item changes only in SaveConfig. The knock sound goes in at
                // index 0 and the failure sound at index 1.
                AudioList.Add(new AudioInfo(MyConfig.BasicTrade.OrderAudio.OrderKnockAudio) { AudioName = "委托成交", IsEnabled = MyConfig.BasicTrade.OrderAudio.OrderKnockAudio.IsEnabled, Path = MyConfig.BasicTrade.OrderAudio.OrderKnockAudio.AudioPath });//0
                AudioList.Add(new AudioInfo(MyConfig.BasicTrade.OrderAudio.OrderFailedAudio) { AudioName = "委托失败", IsEnabled = MyConfig.BasicTrade.OrderAudio.OrderFailedAudio.IsEnabled, Path = MyConfig.BasicTrade.OrderAudio.OrderFailedAudio.AudioPath });//1
                // A null QtyType becomes 0. For example, a config with QtyType unset shows flag 0,
                // and one with QtyType = 2 shows 2.
                QtyTypeFlag = MyConfig.BasicTrade.QtyType.HasValue ? MyConfig.BasicTrade.QtyType.Value : 0;
            }
        }

        /// <summary>
        /// Writes every edited value back into the same MyConfig object and then persists the whole
        /// node. If the config was never loaded, it returns early and nothing is saved.
        /// </summary>
        private void SaveConfig()
        {
            if (MyConfig == null)
                return;

            MyConfig.BasicTrade.SaleCategory.BuyAreaCategory = BuyAreaFlag;
            MyConfig.BasicTrade.SaleCategory.SellAreaCategory = SellAreaFlag;
            MyConfig.BasicTrade.SaleCategory.KnockAreaCategory = KnockAreaFlag;
            // A null selection is stored as an empty key. The empty-key entry at the top of each
            // list maps back to that value.
            MyConfig.BasicTrade.PriceStrategy.BPriceStrategy = BSelectPriceStrategy == null ? "" : BSelectPriceStrategy.Key;
            MyConfig.BasicTrade.PriceStrategy.SPriceStrategy = SSelectPriceStrategy == null ? "" : SSelectPriceStrategy.Key;
            MyConfig.BasicTrade.TradeWindow.IsGeneralTradingDelegationConfirm = IsDelegationConfirm;
            MyConfig.BasicTrade.TradeWindow.IsRemoveInfoAfterSentOrder = IsRemoveInfoAfterSentOrder;
            // The matching entry is found by comparing ConfigItem with the config item using ==,
            // not by list position. Reordering AudioList therefore doesn't change which setting is
            // updated. If no entry matches, that sound's stored settings stay as they were.
            var OrderKnockAudio = AudioList.FirstOrDefault(x => x.ConfigItem == MyConfig.BasicTrade.OrderAudio.OrderKnockAudio);
            if (OrderKnockAudio != null)
            {
                MyConfig.BasicTrade.OrderAudio.OrderKnockAudio.IsEnabled = OrderKnockAudio.IsEnabled;
                MyConfig.BasicTrade.OrderAudio.OrderKnockAudio.AudioPath = OrderKnockAudio.Path;
            }
            // Same lookup as for the knock sound, against the OrderFailedAudio item added second
            // in Init.
            var OrderFailedAudio = AudioList.FirstOrDefault(x => x.ConfigItem == MyConfig.BasicTrade.OrderAudio.OrderFailedAudio);
            if (OrderFailedAudio != null)
            {
                MyConfig.BasicTrade.OrderAudio.OrderFailedAudio.IsEnabled = OrderFailedAudio.IsEnabled;
                MyConfig.BasicTrade.OrderAudio.OrderFailedAudio.AudioPath = OrderFailedAudio.Path;
            }
            // Always assigned, so after a save QtyType holds a value even if it was null before.
            MyConfig.BasicTrade.QtyType = QtyTypeFlag;
            // Persists the updated node. Everything above changes only the in-memory object.
            Config.ConfigTool.SaveUserConfig(MyConfig);
        }

        #region IWindow

        #region OKButton

        /// <summary>
        /// It has no default value, so it stays null until the constructor assigns
        /// DefaultOKButtonCommand. Changes go through DefaultControlCommandChangedCallback.
        /// </summary>
        public Cubic.Wizard.IControlCommand OKButton
        {
            get { return (Cubic.Wizard.IControlCommand)GetValue(OKButtonProperty); }
            set { SetValue(OKButtonProperty, value); }
        }

        /// <summary>
        /// OKButton - 依赖属性
        /// </summary>
        public static readonly DependencyProperty OKButtonProperty =
            DependencyProperty.Register("OKButton", typeof(Cubic.Wizard.IControlCommand),
                                        typeof(DefaultWindow),
                                         new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));

        /// <summary>
        /// Every read returns a new command whose action saves and then closes. The constructor
        /// reads it once, so the stored OKButton is a single instance.
        /// </summary>
        public Cubic.Wizard.IControlCommand DefaultOKButtonCommand
        {
            get
            {
                string name = "DefaultOKButtonCommand";
                return new Cubic.Wizard.ControlCommand((cc) =>
                {
                    // Settings are written before Window.Close. When MyConfig is null, SaveConfig
                    // returns at once and the window still closes.
                    SaveConfig();
                    Window.Close();
                }, null, false, name);
            }
        }

        #endregion

        #region CancelButton

        /// <summary>
        /// Like OKButton, it is null until the constructor assigns DefaultCancelButtonCommand.
        /// </summary>
        public Cubic.Wizard.IControlCommand CancelButton
        {
            get { return (Cubic.Wizard.IControlCommand)GetValue(CancelButtonProperty); }
            set { SetValue(CancelButtonProperty, value); }
        }

        /// <summary>
        /// CancelButton - 依赖属性
        /// </summary>
        public static readonly DependencyProperty CancelButtonProperty =
            DependencyProperty.Register("CancelButton", typeof(Cubic.Wizard.IControlCommand),
                                        typeof(DefaultWindow),
                                         new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));

        /// <summary>
        /// Every read returns a new command that only closes the window. It never calls SaveConfig,
        /// so edits made in the window are not written to MyConfig or saved.
        /// </summary>
        public Cubic.Wizard.IControlCommand DefaultCancelButtonCommand
        {
            get
            {
                string name = "DefaultCancelButtonCommand";
                return new Cubic.Wizard.ControlCommand((cc) =>
                {
                    Window.Close();
                }, null, false, name);
            }
        }

        #endregion // CancelButton

        #endregion // IWindow
    }
}
