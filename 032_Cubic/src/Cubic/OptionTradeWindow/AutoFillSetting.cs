/*
 * A settings window for the option-strategy buy and sell price strategies and their withdraw
 * intervals. A caller assigns Config before the window is first activated. OnFirstActived then
 * copies the four values into dependency properties that bind two-way, so the view edits them
 * directly. The OK command sets IsSave and closes the window, while Cancel clears it and closes.
 * When the window is disposed after OK, OnDispose writes the four values back into Config and
 * calls ConfigTool.SaveUserConfig. If Config is null, nothing is loaded or saved.
 */
using Cubic.Wizard;
using System;
using System.Windows;
using Cubic.Wizard.Helpers;
using Cubic.Config;
using QuadeRia.Common.Helpers;

namespace Cubic.OptionTradeWindow
{
    /// <summary>
    /// 期权策略 设置界面
    /// </summary>
    public class AutoFillSetting : WindowBase
    {
        /// <summary>
        /// Must be set before the window is first activated. Values are read from it only in
        /// OnFirstActived, so an assignment made later is never loaded into the view.
        /// </summary>
        internal OptionStategyConfig Config;
        /// <summary>
        /// Defaults to null and binds two-way by default. The Journal flag lets WPF navigation keep
        /// its value.
        /// </summary>
        public static readonly DependencyProperty OBuyPriceStrategyInfoProperty = DependencyProperty.Register("OBuyPriceStrategyInfo", typeof(string), typeof(AutoFillSetting), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public string OBuyPriceStrategyInfo
        {
            get { return (string)GetValue(OBuyPriceStrategyInfoProperty); }
            set { SetValue(OBuyPriceStrategyInfoProperty, value); }
        }

        public event PropertyChangedHandler OBuyPriceStrategyInfoChanged;

        public static readonly DependencyProperty OSellPriceStrategyInfoProperty = DependencyProperty.Register("OSellPriceStrategyInfo", typeof(string), typeof(AutoFillSetting), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public string OSellPriceStrategyInfo
        {
            get { return (string)GetValue(OSellPriceStrategyInfoProperty); }
            set { SetValue(OSellPriceStrategyInfoProperty, value); }
        }

        public event PropertyChangedHandler OSellPriceStrategyInfoChanged;

        /// <summary>
        /// Defaults to 0, so the interval reads 0 when no Config was supplied.
        /// </summary>
        public static readonly DependencyProperty OBuyWithdrawIntervalProperty = DependencyProperty.Register("OBuyWithdrawInterval", typeof(int), typeof(AutoFillSetting), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public int OBuyWithdrawInterval
        {
            get { return (int)GetValue(OBuyWithdrawIntervalProperty); }
            set { SetValue(OBuyWithdrawIntervalProperty, value); }
        }

        public event PropertyChangedHandler OBuyWithdrawIntervalChanged;

        public static readonly DependencyProperty OSellWithdrawIntervalProperty = DependencyProperty.Register("OSellWithdrawInterval", typeof(int), typeof(AutoFillSetting), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public int OSellWithdrawInterval
        {
            get { return (int)GetValue(OSellWithdrawIntervalProperty); }
            set { SetValue(OSellWithdrawIntervalProperty, value); }
        }

        public event PropertyChangedHandler OSellWithdrawIntervalChanged;

        /// <summary>
        /// Defaults to 1. Unlike the other four values, Mode is neither loaded from nor written to
        /// Config here.
        /// </summary>
        public static readonly DependencyProperty ModeProperty = DependencyProperty.Register("Mode", typeof(int), typeof(AutoFillSetting), new FrameworkPropertyMetadata(1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public int Mode
        {
            get { return (int)GetValue(ModeProperty); }
            set { SetValue(ModeProperty, value); }
        }

        /// <summary>
        /// Stays false until the OK command runs. OnDispose reads it to decide whether to save.
        /// </summary>
        bool IsSave { get; set; }


        public AutoFillSetting()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("OptionStrategy/AutoFillSetting.xaml", UriKind.Relative));
            // The buttons get their default commands only after the layout is loaded. Each getter
            // builds a new ControlCommand, so these are the instances the view uses.
            OKButton = DefaultOKButtonCommand;
            CancelButton = DefaultCancelButtonCommand;
        }

        /// <summary>
        /// Runs once, after the base activation, and fills the fields from Config. Without a
        /// Config, the dependency-property defaults stay in place.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            if (Config != null)
            {
                OBuyPriceStrategyInfo = Config.OBuyPriceStrategy;
                OSellPriceStrategyInfo = Config.OSellPriceStrategy;
                OBuyWithdrawInterval = Config.OBuyWithdrawInterval;
                OSellWithdrawInterval = Config.OSellWithdrawInterval;
            }
        }

        /// <summary>
        /// Saving happens here rather than in the OK command. The edited values reach the stored
        /// config only when a window closed with OK is disposed.
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();
            if (Config != null && IsSave)
            {
                Config.OBuyPriceStrategy = OBuyPriceStrategyInfo;
                Config.OSellPriceStrategy = OSellPriceStrategyInfo;
                Config.OBuyWithdrawInterval = OBuyWithdrawInterval;
                Config.OSellWithdrawInterval = OSellWithdrawInterval;
                // Config has already received all four values by this call, so the saved config
                // carries the edits.
                ConfigTool.SaveUserConfig(Config);
            }
        }

        public static readonly DependencyProperty OKButtonProperty = DependencyProperty.Register("OKButton", typeof(IControlCommand), typeof(AutoFillSetting), new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));

        public IControlCommand OKButton
        {
            get { return (IControlCommand)GetValue(OKButtonProperty); }
            set { SetValue(OKButtonProperty, value); }
        }

        /// <summary>
        /// Each read creates a fresh command. Running it marks the edits for saving before closing,
        /// and that order matters because OnDispose checks IsSave.
        /// </summary>
        public IControlCommand DefaultOKButtonCommand
        {
            get
            {
                const string propertyName = "DefaultOKButtonCommand";
                return new ControlCommand(cc =>
                {
                    IsSave = true;
                    Window.Close();
                }, name: propertyName);
            }
        }

        public static readonly DependencyProperty CancelButtonProperty = DependencyProperty.Register("CancelButton", typeof(IControlCommand), typeof(AutoFillSetting), new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));

        public IControlCommand CancelButton
        {
            get { return (IControlCommand)GetValue(CancelButtonProperty); }
            set { SetValue(CancelButtonProperty, value); }
        }

        /// <summary>
        /// Clears IsSave before closing, so OnDispose skips writing and the edits are dropped.
        /// </summary>
        public IControlCommand DefaultCancelButtonCommand
        {
            get
            {
                const string propertyName = "CancelButton";
                return new ControlCommand(cc =>
                {
                    IsSave = false;
                    Window.Close();
                }, name: propertyName);
            }
        }

    }
}
