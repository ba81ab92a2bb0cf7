/*
 * Shows a settings window that loads sixteen batch-order values from the user config node
 * BatchOrderConfig and can write them back. The values are eight string strategy values and eight
 * int withdraw intervals, each a buy and sell pair for the prefixes S, F, C and O. On first
 * activation the values are copied from Config into dependency properties that bind two-way by
 * default. OK sets IsSave and closes the window; Cancel clears IsSave and closes it. OnDispose
 * copies the properties back into the same Config object and saves it only when Config was found
 * and IsSave is true. Saving therefore depends on OnFirstActived having filled Config and on a
 * command having set IsSave before OnDispose runs.
 */
using System;
using System.Windows;

using Cubic.Config;
using Cubic.Trade.BaseBusiness.BatchOrder.GroupOrder;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;

namespace Cubic.StockGroupOrderWindow
{
    /// <summary>
    /// Interaction logic for AutoFillSetting.xaml
    /// </summary>
    public class AutoFillSetting : WindowBase
    {
        #region 构造函数

        /// <summary>
        /// 初始化一个<see cref="AutoFillSetting"/>类型的实例
        /// </summary>
        public AutoFillSetting()
        {
            // The class is not partial, so there is no generated InitializeComponent;
            // LoadComponent loads the markup through a relative URI built by XamlHelper and builds
            // the controls declared there on this instance.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("AutoFillSetting.xaml", UriKind.Relative));

            #region 设置默认命令

            // Each read of DefaultOKButtonCommand builds a new ControlCommand, so this stores one
            // instance in the OKButton dependency property for the markup to use. Replacing
            // OKButton later also drops the line that sets IsSave, and saving on dispose then
            // depends on the new command setting it.
            OKButton = DefaultOKButtonCommand;
            // Same pattern as OKButton. The stored command clears IsSave, so closing through it
            // leaves the user config untouched.
            CancelButton = DefaultCancelButtonCommand;

            #endregion
        }

        #endregion

        #region 属性声明

        /// <summary>
        /// Gate for saving in OnDispose. It starts false, is set true only by the OK command and is
        /// set back to false by Cancel. If the window closes without either command running, it
        /// stays false and nothing is written.
        /// </summary>
        private bool IsSave { get; set; }
        /// <summary>
        /// Filled in OnFirstActived, mutated in OnDispose and passed whole to SaveUserConfig. It is
        /// null until OnFirstActived runs and stays null if the lookup yields nothing, and null
        /// disables both loading and saving. Because the field is public, any object assigned here
        /// before OnDispose is the one that gets saved.
        /// </summary>
        public BatchOrderConfig Config = null;

        #region SBuyPriceStrategyInfo

        /// <summary>
        /// 买卖参数
        /// </summary>
        public static readonly DependencyProperty SBuyPriceStrategyInfoProperty = DependencyProperty.Register("SBuyPriceStrategyInfo",
            typeof(string), typeof(AutoFillSetting),
            new FrameworkPropertyMetadata(default(string),
                FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 买卖参数
        /// </summary>
        public string SBuyPriceStrategyInfo
        {
            // Metadata is Journal plus BindsTwoWayByDefault, so a binding in the markup without an
            // explicit Mode writes edits back into this property; that is how user input reaches
            // OnDispose. The default is null, so without a Config the value starts empty.
            get { return (string)GetValue(SBuyPriceStrategyInfoProperty); }
            // Assignment goes through SetValue, so the registered
            // ControlBase.DefaultPropertyChangedCallback and any bound control see every change,
            // including the ones OnFirstActived makes when loading.
            set { SetValue(SBuyPriceStrategyInfoProperty, value); }
        }

        /// <summary>
        /// 买卖参数改变事件
        /// </summary>
        public event PropertyChangedHandler SBuyPriceStrategyInfoChanged;

        #endregion // SBuyPriceStrategyInfo结束

        #region SSellPriceStrategyInfo

        /// <summary>
        /// 买卖参数
        /// </summary>
        public static readonly DependencyProperty SSellPriceStrategyInfoProperty = DependencyProperty.Register("SSellPriceStrategyInfo",
            typeof(string), typeof(AutoFillSetting),
            new FrameworkPropertyMetadata(default(string),
                FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 买卖参数
        /// </summary>
        public string SSellPriceStrategyInfo
        {
            // Same metadata as SBuyPriceStrategyInfo. Buy and sell are separate properties, and
            // each maps one-to-one to the BatchOrderConfig member of the matching name in
            // OnFirstActived and OnDispose.
            get { return (string)GetValue(SSellPriceStrategyInfoProperty); }
            set { SetValue(SSellPriceStrategyInfoProperty, value); }
        }

        /// <summary>
        /// 买卖参数改变事件
        /// </summary>
        public event PropertyChangedHandler SSellPriceStrategyInfoChanged;

        #endregion // SSellPriceStrategyInfo结束

        #region FBuyPriceStrategyInfo

        /// <summary>
        /// 买卖参数
        /// </summary>
        public static readonly DependencyProperty FBuyPriceStrategyInfoProperty = DependencyProperty.Register("FBuyPriceStrategyInfo",
            typeof(string), typeof(AutoFillSetting),
            new FrameworkPropertyMetadata(default(string),
                FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 买卖参数
        /// </summary>
        public string FBuyPriceStrategyInfo
        {
            // The F pair follows the same rules: Config.FBuyPriceStrategy is copied in on first
            // activation and copied back from this value only on a saving dispose.
            get { return (string)GetValue(FBuyPriceStrategyInfoProperty); }
            set { SetValue(FBuyPriceStrategyInfoProperty, value); }
        }

        /// <summary>
        /// 买卖参数改变事件
        /// </summary>
        public event PropertyChangedHandler FBuyPriceStrategyInfoChanged;

        #endregion // FBuyPriceStrategyInfo结束

        #region FSellPriceStrategyInfo

        /// <summary>
        /// 买卖参数
        /// </summary>
        public static readonly DependencyProperty FSellPriceStrategyInfoProperty = DependencyProperty.Register("FSellPriceStrategyInfo",
            typeof(string), typeof(AutoFillSetting),
            new FrameworkPropertyMetadata(default(string),
                FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 买卖参数
        /// </summary>
        public string FSellPriceStrategyInfo
        {
            get { return (string)GetValue(FSellPriceStrategyInfoProperty); }
            set { SetValue(FSellPriceStrategyInfoProperty, value); }
        }

        /// <summary>
        /// 买卖参数改变事件
        /// </summary>
        public event PropertyChangedHandler FSellPriceStrategyInfoChanged;

        #endregion // FSellPriceStrategyInfo结束

        #region CBuyPriceStrategyInfo

        /// <summary>
        /// 买卖参数
        /// </summary>
        public static readonly DependencyProperty CBuyPriceStrategyInfoProperty = DependencyProperty.Register("CBuyPriceStrategyInfo",
            typeof(string), typeof(AutoFillSetting),
            new FrameworkPropertyMetadata(default(string),
                FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 买卖参数
        /// </summary>
        public string CBuyPriceStrategyInfo
        {
            // The C pair keeps the same one-to-one mapping with CBuyPriceStrategy and
            // CSellPriceStrategy.
            get { return (string)GetValue(CBuyPriceStrategyInfoProperty); }
            set { SetValue(CBuyPriceStrategyInfoProperty, value); }
        }

        /// <summary>
        /// 买卖参数改变事件
        /// </summary>
        public event PropertyChangedHandler CBuyPriceStrategyInfoChanged;

        #endregion // CBuyPriceStrategyInfo结束

        #region CSellPriceStrategyInfo

        /// <summary>
        /// 买卖参数
        /// </summary>
        public static readonly DependencyProperty CSellPriceStrategyInfoProperty = DependencyProperty.Register("CSellPriceStrategyInfo",
            typeof(string), typeof(AutoFillSetting),
            new FrameworkPropertyMetadata(default(string),
                FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 买卖参数
        /// </summary>
        public string CSellPriceStrategyInfo
        {
            get { return (string)GetValue(CSellPriceStrategyInfoProperty); }
            set { SetValue(CSellPriceStrategyInfoProperty, value); }
        }

        /// <summary>
        /// 买卖参数改变事件
        /// </summary>
        public event PropertyChangedHandler CSellPriceStrategyInfoChanged;

        #endregion // CSellPriceStrategyInfo结束

        #region OBuyPriceStrategyInfo

        /// <summary>
        /// 买卖参数
        /// </summary>
        public static readonly DependencyProperty OBuyPriceStrategyInfoProperty = DependencyProperty.Register("OBuyPriceStrategyInfo",
            typeof(string), typeof(AutoFillSetting),
            new FrameworkPropertyMetadata(default(string),
                FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 买卖参数
        /// </summary>
        public string OBuyPriceStrategyInfo
        {
            // The O pair maps to OBuyPriceStrategy and OSellPriceStrategy in the same way.
            get { return (string)GetValue(OBuyPriceStrategyInfoProperty); }
            set { SetValue(OBuyPriceStrategyInfoProperty, value); }
        }

        /// <summary>
        /// 买卖参数改变事件
        /// </summary>
        public event PropertyChangedHandler OBuyPriceStrategyInfoChanged;

        #endregion // OBuyPriceStrategyInfo结束

        #region OSellPriceStrategyInfo

        /// <summary>
        /// 买卖参数
        /// </summary>
        public static readonly DependencyProperty OSellPriceStrategyInfoProperty = DependencyProperty.Register("OSellPriceStrategyInfo",
            typeof(string), typeof(AutoFillSetting),
            new FrameworkPropertyMetadata(default(string),
                FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 买卖参数
        /// </summary>
        public string OSellPriceStrategyInfo
        {
            get { return (string)GetValue(OSellPriceStrategyInfoProperty); }
            set { SetValue(OSellPriceStrategyInfoProperty, value); }
        }

        /// <summary>
        /// 买卖参数改变事件
        /// </summary>
        public event PropertyChangedHandler OSellPriceStrategyInfoChanged;

        #endregion // OSellPriceStrategyInfo结束

        #region SBuyWithdrawInterval

        /// <summary>
        /// 撤单间隔
        /// </summary>
        public static readonly DependencyProperty SBuyWithdrawIntervalProperty = DependencyProperty.Register("SBuyWithdrawInterval",
            typeof(int), typeof(AutoFillSetting),
            new FrameworkPropertyMetadata(default(int),
                FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 撤单间隔
        /// </summary>
        public int SBuyWithdrawInterval
        {
            // The interval properties are ints with default(int), so without a Config every
            // interval starts at 0. If a bound control passes text that cannot convert to int, the
            // WPF binding leaves this value unchanged, so the last valid int is what OnDispose
            // saves.
            get { return (int)GetValue(SBuyWithdrawIntervalProperty); }
            // No range check happens here: negative or very large ints are stored and, after OK,
            // saved exactly as given.
            set { SetValue(SBuyWithdrawIntervalProperty, value); }
        }

        /// <summary>
        /// 撤单间隔改变事件
        /// </summary>
        public event PropertyChangedHandler SBuyWithdrawIntervalChanged;

        #endregion // SBuyWithdrawInterval结束

        #region SSellWithdrawInterval

        /// <summary>
        /// 撤单间隔
        /// </summary>
        public static readonly DependencyProperty SSellWithdrawIntervalProperty = DependencyProperty.Register("SSellWithdrawInterval",
            typeof(int), typeof(AutoFillSetting),
            new FrameworkPropertyMetadata(default(int),
                FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 撤单间隔
        /// </summary>
        public int SSellWithdrawInterval
        {
            // Same metadata and default of 0 as SBuyWithdrawInterval; only the config member it
            // maps to differs.
            get { return (int)GetValue(SSellWithdrawIntervalProperty); }
            set { SetValue(SSellWithdrawIntervalProperty, value); }
        }

        /// <summary>
        /// 撤单间隔改变事件
        /// </summary>
        public event PropertyChangedHandler SSellWithdrawIntervalChanged;

        #endregion // SSellWithdrawInterval结束

        #region FBuyWithdrawInterval

        /// <summary>
        /// 撤单间隔
        /// </summary>
        public static readonly DependencyProperty FBuyWithdrawIntervalProperty = DependencyProperty.Register("FBuyWithdrawInterval",
            typeof(int), typeof(AutoFillSetting),
            new FrameworkPropertyMetadata(default(int),
                FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 撤单间隔
        /// </summary>
        public int FBuyWithdrawInterval
        {
            get { return (int)GetValue(FBuyWithdrawIntervalProperty); }
            set { SetValue(FBuyWithdrawIntervalProperty, value); }
        }

        /// <summary>
        /// 撤单间隔改变事件
        /// </summary>
        public event PropertyChangedHandler FBuyWithdrawIntervalChanged;

        #endregion // FBuyWithdrawInterval结束

        #region FSellWithdrawInterval

        /// <summary>
        /// 撤单间隔
        /// </summary>
        public static readonly DependencyProperty FSellWithdrawIntervalProperty = DependencyProperty.Register("FSellWithdrawInterval",
            typeof(int), typeof(AutoFillSetting),
            new FrameworkPropertyMetadata(default(int),
                FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 撤单间隔
        /// </summary>
        public int FSellWithdrawInterval
        {
            // The F, C and O interval properties follow the same load and save path as the S pair.
            get { return (int)GetValue(FSellWithdrawIntervalProperty); }
            set { SetValue(FSellWithdrawIntervalProperty, value); }
        }

        /// <summary>
        /// 撤单间隔改变事件
        /// </summary>
        public event PropertyChangedHandler FSellWithdrawIntervalChanged;

        #endregion // FSellWithdrawInterval结束

        #region CBuyWithdrawInterval

        /// <summary>
        /// 撤单间隔
        /// </summary>
        public static readonly DependencyProperty CBuyWithdrawIntervalProperty = DependencyProperty.Register("CBuyWithdrawInterval",
            typeof(int), typeof(AutoFillSetting),
            new FrameworkPropertyMetadata(default(int),
                FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 撤单间隔
        /// </summary>
        public int CBuyWithdrawInterval
        {
            get { return (int)GetValue(CBuyWithdrawIntervalProperty); }
            set { SetValue(CBuyWithdrawIntervalProperty, value); }
        }

        /// <summary>
        /// 撤单间隔改变事件
        /// </summary>
        public event PropertyChangedHandler CBuyWithdrawIntervalChanged;

        #endregion // CBuyWithdrawInterval结束

        #region CSellWithdrawInterval

        /// <summary>
        /// 撤单间隔
        /// </summary>
        public static readonly DependencyProperty CSellWithdrawIntervalProperty = DependencyProperty.Register("CSellWithdrawInterval",
            typeof(int), typeof(AutoFillSetting),
            new FrameworkPropertyMetadata(default(int),
                FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 撤单间隔
        /// </summary>
        public int CSellWithdrawInterval
        {
            get { return (int)GetValue(CSellWithdrawIntervalProperty); }
            set { SetValue(CSellWithdrawIntervalProperty, value); }
        }

        /// <summary>
        /// 撤单间隔改变事件
        /// </summary>
        public event PropertyChangedHandler CSellWithdrawIntervalChanged;

        #endregion // CSellWithdrawInterval结束

        #region OBuyWithdrawInterval

        /// <summary>
        /// 撤单间隔
        /// </summary>
        public static readonly DependencyProperty OBuyWithdrawIntervalProperty = DependencyProperty.Register("OBuyWithdrawInterval",
            typeof(int), typeof(AutoFillSetting),
            new FrameworkPropertyMetadata(default(int),
                FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 撤单间隔
        /// </summary>
        public int OBuyWithdrawInterval
        {
            get { return (int)GetValue(OBuyWithdrawIntervalProperty); }
            set { SetValue(OBuyWithdrawIntervalProperty, value); }
        }

        /// <summary>
        /// 撤单间隔改变事件
        /// </summary>
        public event PropertyChangedHandler OBuyWithdrawIntervalChanged;

        #endregion // OBuyWithdrawInterval结束

        #region OSellWithdrawInterval

        /// <summary>
        /// 撤单间隔
        /// </summary>
        public static readonly DependencyProperty OSellWithdrawIntervalProperty = DependencyProperty.Register("OSellWithdrawInterval",
            typeof(int), typeof(AutoFillSetting),
            new FrameworkPropertyMetadata(default(int),
                FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 撤单间隔
        /// </summary>
        public int OSellWithdrawInterval
        {
            get { return (int)GetValue(OSellWithdrawIntervalProperty); }
            set { SetValue(OSellWithdrawIntervalProperty, value); }
        }

        /// <summary>
        /// 撤单间隔改变事件
        /// </summary>
        public event PropertyChangedHandler OSellWithdrawIntervalChanged;

        #endregion // OSellWithdrawInterval结束
        #endregion
        #region 函数实现

        /// <summary>
        /// Loading happens in this override, not in the constructor, so all sixteen properties hold
        /// their defaults (null and 0) until the window is activated. The base implementation runs
        /// before Config is read.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // The out argument replaces the Config field with whatever GetNodeInUserConfig
            // assigns. A null result leaves every property at its default and also makes OnDispose
            // skip saving.
            ConfigTool.GetNodeInUserConfig<BatchOrderConfig>(out Config);
            if (Config != null)
            {
                // Each assignment goes through the dependency property setter, so bound controls
                // update and the change callback runs once for each of the sixteen values.
                SBuyPriceStrategyInfo = Config.SBuyPriceStrategy;
                SSellPriceStrategyInfo = Config.SSellPriceStrategy;
                FBuyPriceStrategyInfo = Config.FBuyPriceStrategy;
                FSellPriceStrategyInfo = Config.FSellPriceStrategy;
                CBuyPriceStrategyInfo = Config.CBuyPriceStrategy;
                CSellPriceStrategyInfo = Config.CSellPriceStrategy;
                OBuyPriceStrategyInfo = Config.OBuyPriceStrategy;
                OSellPriceStrategyInfo = Config.OSellPriceStrategy;

                // Example: if Config holds SBuyWithdrawInterval 3, the window shows 3. If the user
                // edits it to 5 and presses OK, OnDispose writes 5 back. After Cancel, the config
                // keeps 3.
                SBuyWithdrawInterval = Config.SBuyWithdrawInterval;
                SSellWithdrawInterval = Config.SSellWithdrawInterval;
                FBuyWithdrawInterval = Config.FBuyWithdrawInterval;
                FSellWithdrawInterval = Config.FSellWithdrawInterval;
                CBuyWithdrawInterval = Config.CBuyWithdrawInterval;
                CSellWithdrawInterval = Config.CSellWithdrawInterval;
                OBuyWithdrawInterval = Config.OBuyWithdrawInterval;
                OSellWithdrawInterval = Config.OSellWithdrawInterval;
            }
        }

        /// <summary>
        /// The base dispose runs first, and the values are copied out afterwards. The write-back
        /// needs both a loaded Config and IsSave true; if either is missing, no member is changed
        /// and SaveUserConfig is not called.
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();
            // Config is null when OnFirstActived never ran or the lookup returned nothing, and
            // IsSave is false after Cancel or any other close. Both cases skip the whole block.
            if (Config != null && IsSave)
            {
                //记录默认买卖参数
                Config.SBuyPriceStrategy = SBuyPriceStrategyInfo;
                // This mirrors the assignments in OnFirstActived member for member. Each writes a
                // distinct member, so the order does not matter, but all of them must happen
                // before SaveUserConfig below.
                Config.SSellPriceStrategy = SSellPriceStrategyInfo;
                Config.FBuyPriceStrategy = FBuyPriceStrategyInfo;
                Config.FSellPriceStrategy = FSellPriceStrategyInfo;
                Config.CBuyPriceStrategy = CBuyPriceStrategyInfo;
                Config.CSellPriceStrategy = CSellPriceStrategyInfo;
                Config.OBuyPriceStrategy = OBuyPriceStrategyInfo;
                Config.OSellPriceStrategy = OSellPriceStrategyInfo;

                //记录默认撤单间隔
                Config.SBuyWithdrawInterval = SBuyWithdrawInterval;
                // The int intervals are copied back unchanged. A value that never loaded from
                // config stays at 0 here only when Config was non-null, because the null case
                // never reaches this block.
                Config.SSellWithdrawInterval = SSellWithdrawInterval;
                Config.FBuyWithdrawInterval = FBuyWithdrawInterval;
                Config.FSellWithdrawInterval = FSellWithdrawInterval;
                Config.CBuyWithdrawInterval = CBuyWithdrawInterval;
                Config.CSellWithdrawInterval = CSellWithdrawInterval;
                Config.OBuyWithdrawInterval = OBuyWithdrawInterval;
                Config.OSellWithdrawInterval = OSellWithdrawInterval;

                // The whole Config node is persisted, so BatchOrderConfig members outside these
                // sixteen are saved with whatever values the object holds at this point.
                ConfigTool.SaveUserConfig(Config);
            }
        }
        #endregion

        #region Command

        #region OKButton

        /// <summary>
        /// The command property has no default value, so it is null until the constructor assigns
        /// DefaultOKButtonCommand. ControlBase.DefaultControlCommandChangedCallback runs whenever
        /// it is replaced.
        /// </summary>
        public static readonly DependencyProperty OKButtonProperty = DependencyProperty.Register("OKButton",
            typeof(IControlCommand), 
            typeof(AutoFillSetting),
            new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        public IControlCommand OKButton
        {
            get { return (IControlCommand)GetValue(OKButtonProperty); }
            set
            {
                // The setter only calls SetValue. Bindings and markup set dependency properties
                // without going through this wrapper, so logic added here would not run for them.
                SetValue(OKButtonProperty, value);
            }
        }

        /// <summary>
        /// 默认的确定按钮命令
        /// </summary>
        public IControlCommand DefaultOKButtonCommand
        {
            // The getter builds a fresh command on every read, so two reads give two different
            // objects. The instance the window actually uses is the one stored in OKButton.
            get
            {
                // Passed as the command's name argument; it has no effect on the action below.
                var name = "DefaultOKButtonCommand";

                var commandDefaultOK = new ControlCommand(
                    cc =>
                    {
                        // The flag is set before Window.Close, so it is already true if closing
                        // leads to OnDispose. In the reverse order, a dispose triggered during
                        // Close would see false and skip the save.
                        IsSave = true;
                        // Window comes from the base class. Closing it is the only step after
                        // setting the flag, and the edited values are read later, in OnDispose.
                        Window.Close();
                    },
                    null,
                    false,
                    name);

                return commandDefaultOK;
            }
        }

        #endregion

        #region CancelButton

        /// <summary>
        /// Same registration pattern as OKButtonProperty: no default value, and the same
        /// ControlBase change callback.
        /// </summary>
        public static readonly DependencyProperty CancelButtonProperty = DependencyProperty.Register("CancelButton",
            typeof(IControlCommand), 
            typeof(AutoFillSetting),
            new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        public IControlCommand CancelButton
        {
            get { return (IControlCommand)GetValue(CancelButtonProperty); }
            set
            {
                // Like the OKButton setter, this only calls SetValue; assignments from markup or
                // bindings do not go through it.
                SetValue(CancelButtonProperty, value);
            }
        }

        /// <summary>
        /// 默认的取消按钮命令
        /// </summary>
        public IControlCommand DefaultCancelButtonCommand
        {
            // Like DefaultOKButtonCommand, each read returns a new ControlCommand. The constructor
            // stores one of them in CancelButton.
            get
            {
                var name = "CancelButton";

                var commandDefaultCancel = new ControlCommand(
                    cc =>
                    {
                        // Clears the flag even if it was set earlier, so OnDispose skips saving
                        // and Config keeps the values loaded in OnFirstActived.
                        IsSave = false;
                        // The window closes the same way as after OK; only the IsSave value
                        // differs, and that decides whether OnDispose saves.
                        Window.Close();
                    },
                    null,
                    false,
                    name);

                return commandDefaultCancel;
            }
        }

        #endregion

        #endregion
    }
}
