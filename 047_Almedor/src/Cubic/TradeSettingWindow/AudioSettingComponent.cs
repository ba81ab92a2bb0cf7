/*
 * A WPF window for choosing and previewing a WAV sound. It holds an enabled flag, a display name
 * and a file path as dependency properties that bind two-way by default. The constructor loads the
 * XAML, then stores the default select and listen commands. The select command writes the chosen
 * file into AudioPath, and the listen command reads AudioPath to play it, so the two commands
 * share only that property.
 */
using System;
using System.IO;
using System.Media;
using Cubic.GlobalInfo;
using Microsoft.Win32;
using System.Windows;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;

namespace Cubic.TradeSettingWindow
{
    /// <summary>
    /// AudioSettingComponent.xaml 的交互逻辑
    /// </summary>
    /// <summary>
    /// 声音设置控件
    /// </summary>
    public class AudioSettingComponent : WindowBase
    {
        /// <summary>
        /// 声音启用/禁用依赖属性对象
        /// </summary>
        public static readonly DependencyProperty IsAudioEnabledProperty = DependencyProperty.Register("IsAudioEnabled", typeof(bool), typeof(AudioSettingComponent), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 声音启用/禁用属性
        /// </summary>
        public bool IsAudioEnabled
        {
            // The metadata default is true, so sound counts as enabled until a binding or caller
            // sets it to false.
            get { return (bool)GetValue(IsAudioEnabledProperty); }
            set { SetValue(IsAudioEnabledProperty, value); }
        }

        /// <summary>
        /// 声音启用/禁用属性值变更的事件定义
        /// </summary>
        public event PropertyChangedHandler IsAudioEnabledChanged;

        /// <summary>
        /// 声音名称依赖属性
        /// </summary>
        public static readonly DependencyProperty AudioNameProperty = DependencyProperty.Register("AudioName", typeof(string), typeof(AudioSettingComponent), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 声音名称属性
        /// </summary>
        public string AudioName
        {
            // Neither command reads or writes AudioName; only bindings or callers change it from
            // its null default.
            get { return (string)GetValue(AudioNameProperty); }
            set { SetValue(AudioNameProperty, value); }
        }

        /// <summary>
        /// 声音名称成员属性值变更的事件定义
        /// </summary>
        public event PropertyChangedHandler AudioNameChanged;

        /// <summary>
        /// 声音路径依赖属性
        /// </summary>
        public static readonly DependencyProperty AudioPathProperty = DependencyProperty.Register("AudioPath", typeof(string), typeof(AudioSettingComponent), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 声音路径属性
        /// </summary>
        public string AudioPath
        {
            // This is the state the two commands share: the select command writes the full file
            // path here, and the listen command reads it.
            get { return (string)GetValue(AudioPathProperty); }
            set { SetValue(AudioPathProperty, value); }
        }

        /// <summary>
        /// 声音路径成员属性值变更的事件定义
        /// </summary>
        public event PropertyChangedHandler AudioPathChanged;

        /// <summary>
        /// 构造函数
        /// </summary>
        public AudioSettingComponent()
        {
            // The markup is loaded onto this instance before the commands are assigned. Each
            // default command getter builds a new ControlCommand, so these two lines store one
            // instance per window until a caller or binding replaces it.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("AudioSettingComponent.xaml", UriKind.Relative));
            SelectAudio = DefaultSelectAudioCommand;
            ListenAudio = DefaultListenAudioCommand;
        }

        /// <summary>
        /// 选择声音命令依赖属性
        /// </summary>
        public static readonly DependencyProperty SelectAudioProperty = DependencyProperty.Register("SelectAudio", typeof(IControlCommand), typeof(AudioSettingComponent), new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        /// <summary>
        /// 选择声音命令
        /// </summary>
        public IControlCommand SelectAudio
        {
            // The property has no default value in its metadata, so it reads null until the
            // constructor stores DefaultSelectAudioCommand.
            get { return (IControlCommand)GetValue(SelectAudioProperty); }
            set { SetValue(SelectAudioProperty, value); }
        }

        /// <summary>
        /// 系统默认的声音选择对话框打开命令实现
        /// </summary>
        public IControlCommand DefaultSelectAudioCommand
        {
            get
            {
                // The key is passed to ControlCommand together with the null and false arguments
                // as they stand.
                const string key = "DefaultSelectAudioCommand";
                return new ControlCommand(cc =>
                                          {
                                              OpenFileDialog openFileDialog = new OpenFileDialog();
                                              // GetFullPath turns the combined path into an
                                              // absolute one. For example, an ExecutionPath of
                                              // C:\App gives C:\App\Sound as the folder the dialog
                                              // opens in.
                                              openFileDialog.InitialDirectory = Path.GetFullPath(Path.Combine(GlobalContext.ExecutionPath, "Sound"));
                                              openFileDialog.DefaultExt = ".wav";
                                              // Only .wav files are offered, which matches the
                                              // listen command's SoundPlayer, since it plays WAV
                                              // audio.
                                              openFileDialog.Filter = "声音文件 (.wav)|*.wav";
                                              var isOk = openFileDialog.ShowDialog();
                                              // ShowDialog returns a nullable bool that is true
                                              // only when the user confirms a file. Cancelling or
                                              // closing the dialog leaves AudioPath unchanged.
                                              if (isOk == true && isOk != null)
                                              {
                                                  // Setting the dependency property pushes the full
                                                  // path to any two-way bound source. AudioName is not
                                                  // touched.
                                                  AudioPath = openFileDialog.FileName;
                                              }
                                          }, null, false, key);
            }
        }

        /// <summary>
        /// 试听声音命令依赖属性
        /// </summary>
        public static readonly DependencyProperty ListenAudioProperty = DependencyProperty.Register("ListenAudio", typeof(IControlCommand), typeof(AudioSettingComponent), new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        /// <summary>
        /// 试听声音属性
        /// </summary>
        public IControlCommand ListenAudio
        {
            get { return (IControlCommand)GetValue(ListenAudioProperty); }
            set { SetValue(ListenAudioProperty, value); }
        }

        /// <summary>
        /// 系统默认的试听声音命令实现
        /// </summary>
        public IControlCommand DefaultListenAudioCommand
        {
            get
            {
                // Like the select command, each read of this getter creates a fresh command, and
                // the constructor reads it once.
                const string key = "DefaultListenAudioCommand";
                return new ControlCommand(cc =>
                                          {
                                              // A null, empty or whitespace-only path plays
                                              // nothing and logs nothing.
                                              if (string.IsNullOrWhiteSpace(AudioPath))
                                              {
                                                  return;
                                              }

                                              // The player is created from the current AudioPath
                                              // at the moment the command runs. A later change to
                                              // the path therefore takes effect on the next run.
                                              using (SoundPlayer sp = new SoundPlayer(AudioPath))
                                              {
                                                  try
                                                  {
                                                      // Failures raised by Play, such as a missing file or
                                                      // a file that is not valid WAV, are logged instead
                                                      // of being thrown to the caller.
                                                      sp.Play();
                                                  }
                                                  catch (Exception ex)
                                                  {
                                                      LogHelper.LogErrMsg(ex);
                                                  }
                                              }
                                          }, null, false, key);
            }
        }
    }
}
