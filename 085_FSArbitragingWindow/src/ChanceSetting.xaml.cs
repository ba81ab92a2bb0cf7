/*
 * Edits the arbitrage trading settings in a dialog: the open and close flags and values, the combo
 * error flags and texts, and two order alert sounds. On first activation, Init copies these from
 * GlobalInfo.Config into the dependency properties, which the XAML binds two-way, and into
 * AudioList. The OK command checks that every enabled sound has a path, then SaveConfig writes the
 * values back to the same config objects, saves the config and closes the window. Cancel closes
 * the window without writing anything back, so edits made in the dialog are dropped.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Controls.Primitives;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;

namespace FSArbitragingWindow
{
    /// <summary>
    /// ChanceSetting.xaml 的交互逻辑
    /// </summary>
    public class ChanceSetting : WindowBase
    {
        /// <summary>
        /// Holds one AudioInfo per alert sound: the open-order sound first, then the close-order
        /// sound. The list is created empty in the constructor and filled only by Init, and
        /// SaveConfig later finds each entry by its ConfigItem.
        /// </summary>
        public static readonly DependencyProperty AudioListProperty = DependencyProperty.Register("AudioList", typeof(ObservableCollection<AudioInfo>), typeof(ChanceSetting), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public ObservableCollection<AudioInfo> AudioList
        {
            get { return (ObservableCollection<AudioInfo>)GetValue(AudioListProperty); }
            set { SetValue(AudioListProperty, value); }
        }
        /// <summary>
        /// Starts as 'M' and stays so until Init copies the configured open flag. The value is
        /// copied back unchanged by SaveConfig.
        /// </summary>
        public static readonly DependencyProperty OpenFlagProperty = DependencyProperty.Register("OpenFlag", typeof(char), typeof(ChanceSetting), new FrameworkPropertyMetadata('M', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public char OpenFlag
        {
            get { return (char)GetValue(OpenFlagProperty); }
            set { SetValue(OpenFlagProperty, value); }
        }
        /// <summary>
        /// Open value edited by the dialog. It is 0 until Init loads it from the ArbitragingTrade
        /// config.
        /// </summary>
        public static readonly DependencyProperty OpenValueProperty = DependencyProperty.Register("OpenValue", typeof(double), typeof(ChanceSetting), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public double OpenValue
        {
            get { return (double)GetValue(OpenValueProperty); }
            set { SetValue(OpenValueProperty, value); }
        }
        /// <summary>
        /// Close-side counterpart of OpenFlag, with the same 'M' default and the same load and save
        /// path.
        /// </summary>
        public static readonly DependencyProperty CloseFlagProperty = DependencyProperty.Register("CloseFlag", typeof(char), typeof(ChanceSetting), new FrameworkPropertyMetadata('M', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public char CloseFlag
        {
            get { return (char)GetValue(CloseFlagProperty); }
            set { SetValue(CloseFlagProperty, value); }
        }
        /// <summary>
        /// Close-side counterpart of OpenValue, defaulting to 0 until Init runs.
        /// </summary>
        public static readonly DependencyProperty CloseValueProperty = DependencyProperty.Register("CloseValue", typeof(double), typeof(ChanceSetting), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public double CloseValue
        {
            get { return (double)GetValue(CloseValueProperty); }
            set { SetValue(CloseValueProperty, value); }
        }
        /// <summary>
        /// Loaded from and saved to ComboSetting, not ArbitragingTrade. It stays false if that
        /// config section is null.
        /// </summary>
        public static readonly DependencyProperty ErrorFlagProperty = DependencyProperty.Register("ErrorFlag", typeof(bool), typeof(ChanceSetting), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public bool ErrorFlag
        {
            get { return (bool)GetValue(ErrorFlagProperty); }
            set { SetValue(ErrorFlagProperty, value); }
        }
        public static readonly DependencyProperty ErrorRateFlagProperty = DependencyProperty.Register("ErrorRateFlag", typeof(bool), typeof(ChanceSetting), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public bool ErrorRateFlag
        {
            get { return (bool)GetValue(ErrorRateFlagProperty); }
            set { SetValue(ErrorRateFlagProperty, value); }
        }
        /// <summary>
        /// Text that goes with ErrorFlag. It starts empty and also comes from ComboSetting.
        /// </summary>
        public static readonly DependencyProperty ErrorContentProperty = DependencyProperty.Register("ErrorContent", typeof(string), typeof(ChanceSetting), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public string ErrorContent
        {
            get { return (string)GetValue(ErrorContentProperty); }
            set { SetValue(ErrorContentProperty, value); }
        }
        public static readonly DependencyProperty ErrorRateContentProperty = DependencyProperty.Register("ErrorRateContent", typeof(string), typeof(ChanceSetting), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public string ErrorRateContent
        {
            get { return (string)GetValue(ErrorRateContentProperty); }
            set { SetValue(ErrorRateContentProperty, value); }
        }
        /// <summary>
        /// The XAML is loaded by relative path rather than through InitializeComponent. AudioList
        /// is created here so that Init and the bindings always have a collection and never see
        /// null.
        /// </summary>
        public ChanceSetting()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("Components\\ChanceSetting.xaml", UriKind.Relative));
            AudioList = new ObservableCollection<AudioInfo>();
        }
        /// <summary>
        /// Config values are loaded on first activation, not in the constructor, so the bound
        /// fields show defaults until the window is first activated.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            Init();
        }
        /// <summary>
        /// Each config section is guarded on its own. If ArbitragingTrade is null but ComboSetting
        /// exists, the error settings still load while the flags keep their defaults and AudioList
        /// stays empty.
        /// </summary>
        private void Init()
        {
            if (GlobalInfo.Config != null && GlobalInfo.Config.ArbitragingSetting != null && GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade != null)
            {
                OpenFlag = GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade.OpenFlag;
                OpenValue = GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade.OpenValue;
                CloseFlag = GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade.CloseFlag;
                CloseValue = GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade.CloseValue;
                // Each AudioInfo receives the config audio object itself, plus copies of IsEnabled
                // and AudioPath that the dialog edits. SaveConfig matches that config object to
                // write the edits back.
                AudioList.Add(new AudioInfo(GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade.OrderAudio.OpenOrderAudio)
                {
                    AudioName = "开仓提醒音效",
                    IsEnabled = GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade.OrderAudio.OpenOrderAudio.IsEnabled,
                    Path = GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade.OrderAudio.OpenOrderAudio.AudioPath
                });
                AudioList.Add(new AudioInfo(GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade.OrderAudio.CloseOrderAudio)
                {
                    AudioName = "平仓提醒音效",
                    IsEnabled = GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade.OrderAudio.CloseOrderAudio.IsEnabled,
                    Path = GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade.OrderAudio.CloseOrderAudio.AudioPath
                });
            }
            if (GlobalInfo.Config != null && GlobalInfo.Config.ArbitragingSetting != null && GlobalInfo.Config.ArbitragingSetting.ComboSetting != null)
            {
                ErrorFlag = GlobalInfo.Config.ArbitragingSetting.ComboSetting.ErrorFlag;
                ErrorRateFlag = GlobalInfo.Config.ArbitragingSetting.ComboSetting.ErrorRateFlag;
                ErrorContent = GlobalInfo.Config.ArbitragingSetting.ComboSetting.ErrorContent;
                ErrorRateContent = GlobalInfo.Config.ArbitragingSetting.ComboSetting.ErrorRateContent;
            }
        }
        /// <summary>
        /// Mirror of Init: it writes the properties to the same config sections under the same null
        /// guards, then persists the whole config.
        /// </summary>
        private void SaveConfig()
        {
            if (GlobalInfo.Config != null && GlobalInfo.Config.ArbitragingSetting != null && GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade != null)
            {
                GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade.OpenFlag = OpenFlag;
                GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade.OpenValue = OpenValue;
                GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade.CloseFlag = CloseFlag;
                GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade.CloseValue = CloseValue;
                // Finds the list entry whose ConfigItem is the open-order audio config object. If
                // no entry matches, as when Init skipped the trade section, the stored sound
                // settings are left untouched.
                AudioInfo openAudioInfo = AudioList.FirstOrDefault(x => x.ConfigItem == GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade.OrderAudio.OpenOrderAudio);
                if (openAudioInfo != null)
                {
                    GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade.OrderAudio.OpenOrderAudio.IsEnabled = openAudioInfo.IsEnabled;
                    GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade.OrderAudio.OpenOrderAudio.AudioPath = openAudioInfo.Path;
                }
                AudioInfo closeAudioInfo = AudioList.FirstOrDefault(x => x.ConfigItem == GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade.OrderAudio.CloseOrderAudio);
                if (closeAudioInfo != null)
                {
                    GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade.OrderAudio.CloseOrderAudio.IsEnabled = closeAudioInfo.IsEnabled;
                    GlobalInfo.Config.ArbitragingSetting.ArbitragingTrade.OrderAudio.CloseOrderAudio.AudioPath = closeAudioInfo.Path;
                }
            }
            if (GlobalInfo.Config != null && GlobalInfo.Config.ArbitragingSetting != null && GlobalInfo.Config.ArbitragingSetting.ComboSetting != null)
            {
                GlobalInfo.Config.ArbitragingSetting.ComboSetting.ErrorFlag = ErrorFlag;
                GlobalInfo.Config.ArbitragingSetting.ComboSetting.ErrorRateFlag = ErrorRateFlag;
                GlobalInfo.Config.ArbitragingSetting.ComboSetting.ErrorContent = ErrorContent;
                GlobalInfo.Config.ArbitragingSetting.ComboSetting.ErrorRateContent = ErrorRateContent;
            }
            // Save runs even when neither section was written, so an unchanged config is still
            // persisted.
            GlobalInfo.Config.Save();
        }
        /// <summary>
        /// A new ControlCommand is built on each read of this property. It runs validation, saving
        /// and closing in that order.
        /// </summary>
        public IControlCommand OKButtonCommand
        {
            get
            {
                string name = "DefaultOKButtonCommand";
                return new ControlCommand(cc =>
                {
                    // Validation comes before SaveConfig, so nothing is written while any check
                    // fails. For example, if the close sound is enabled with an empty path, an
                    // error box appears, the method returns, and the window stays open with the
                    // user's edits intact.
                    foreach (AudioInfo audio in AudioList)
                    {
                        if (audio.IsEnabled)
                        {
                            if (string.IsNullOrEmpty(audio.Path))
                            {
                                MessageBox.Show("开启音效后请同时设置对应的音频文件路径！", "错误", MessageBoxButton.OK, MessageBoxImage.Error);
                                return;
                            }
                        }
                    }
                    // Reached only when every enabled sound has a non-empty path. Disabled sounds
                    // may keep an empty path.
                    SaveConfig();
                    Window.Close();
                }, null, false, name);
            }
        }
        /// <summary>
        /// Closes without calling SaveConfig. GlobalInfo.Config keeps its earlier values, because
        /// the dialog edited only its own properties and the AudioInfo copies.
        /// </summary>
        public IControlCommand CancelButtonCommand
        {
            get
            {
                string name = "CancelButtonCommand";
                return new ControlCommand(cc =>
                {
                    Window.Close();
                }, null, false, name);
            }
        }
    }
}
