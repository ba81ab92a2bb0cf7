/*
 * Starts the client. It shows the splash screen and stops if another instance in the same
 * directory holds the lock file. It then either runs the upgrade through AutoUpdate or calls
 * Cubic.Program.Main directly, and releases the lock when that returns. State passes through two
 * AppDomain data slots: SpeedUpService skips the instance check, the upgrade and the splash, and
 * CloseWelcomeFlag, once true, makes a thread-pool poller close the splash on the UI dispatcher.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Threading;
using UpgradeUtilities;

namespace Cubic.Loader
{
    internal class Program
    {
        public const string CloseWelcomeFlag = "CloseWelcomeFlag";

        /// <summary>
        /// Path of this loader's assembly; Upgrade starts it again as a new process once the
        /// upgrade module itself has been replaced.
        /// </summary>
        private static string _exeFile = typeof(Program).Assembly.Location;

        private static string _splashScreenFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CustomizeResource\\Welcome.png");
        /// <summary>
        /// Created when the type is initialised, but the PNG is read only when Open runs;
        /// ShowSplashScreen reuses this one instance every time.
        /// </summary>
        private static SplashScreen _splashScreen = new SplashScreen(_splashScreenFile);
        #region 检测配置是否通过管理工具可以升级
        /// <summary>
        /// 检测配置,
        /// 返回值:
        ///     为真,可以更新
        ///     为假,不能更新
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool NeedToUpgrade()
        {
            // In speed-up mode the config file is never read and no upgrade is attempted.
            if (!IsSpeedUp())
            {
                bool autoUpgradeByManageTool = GetUpgradeEnabledFromConfig();
                //允许升级
                if (autoUpgradeByManageTool)
                {
                    return true;
                }//不允许升级
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断配置文件,返回是否需要升级
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool GetUpgradeEnabledFromConfig()
        {
            string configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpgradeConfig.xml");
            bool upgradeEnabled = false;
            if (!File.Exists(configPath))
            {
                return upgradeEnabled;
            }
            try
            {
                string s = File.ReadAllText(configPath, Encoding.UTF8);
                // Both the match and bool.Parse ignore case, so <enabled>TRUE</enabled> yields
                // true; a missing file, a missing tag or any read error leaves the result false.
                Match match = Regex.Match(s, @"<Enabled>(True|False)</Enabled>", RegexOptions.IgnoreCase);
                if (match.Success)
                {
                    return bool.Parse(match.Groups[1].Value);
                }
                return upgradeEnabled;
            }
            catch
            {
                return upgradeEnabled;
            }
        }
        #endregion

        #region 显示欢迎画面,由更新程序决定何时关闭
        /// <summary>
        /// 显示欢迎画面,当CloseWelcomeFlag为false时不显示
        /// 否则显示欢迎画面,并在CloseWelcomeFlag为真时关闭
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerNonUserCode]
        internal static void ShowSplashScreen()
        {
            if (!IsSpeedUp())
            {
                // Only an explicit false suppresses the splash; null (never set) or true opens it,
                // and with true already set the poller closes it almost at once.
                object oData = AppDomain.CurrentDomain.GetData(CloseWelcomeFlag);
                //不允许使用欢迎界面,值为 false
                if (oData != null && !(bool)oData)
                {
                    return;
                }
                _splashScreen.Open();
                CheckCloseSplashScreen();
            }
        }

        /// <summary>
        ///  当CloseWelcomeFlag为false时,将其清空
        ///  后台每100毫秒检查一次,当CloseWelcomeFlag为真时关闭欢迎界面
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerNonUserCode]
        private static void CheckCloseSplashScreen()
        {
            object objOff = AppDomain.CurrentDomain.GetData(CloseWelcomeFlag);
            if (objOff != null && !(bool)objOff)
            {
                AppDomain.CurrentDomain.SetData(CloseWelcomeFlag, null);
            }
            // Captured on the calling thread before queuing: the splash window belongs to this
            // thread and DestroyWindow only works from its creating thread, so Close is posted
            // back here.
            var dispatcher = Dispatcher.CurrentDispatcher;
            System.Threading.ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    // Polls until the flag becomes true; if nothing ever sets it, the worker keeps
                    // polling and the splash stays open.
                    while (true)
                    {
                        object oData = AppDomain.CurrentDomain.GetData(CloseWelcomeFlag);
                        if (oData != null && (bool)oData)
                        {
                            // The close runs only when the captured thread pumps its dispatcher,
                            // at Loaded priority.
                            dispatcher.BeginInvoke(new Action(delegate
                            {
                                _splashScreen.Close();
                            }), DispatcherPriority.Loaded);
                            break;
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(100);
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }

            });
        }

        #endregion

        #region 升级和启动方法

        /// <summary>
        /// 升级方法,调用升级模块升级
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Upgrade(string[] args)
        {
            AutoUpdate autoUpdate = new AutoUpdate();
            UpgradeReport report = autoUpdate.UpdateFrameworkAndBasicApps();
            // Any result but NoUpgrade takes this branch, including Failed: AutoUpdate's error
            // path returns Failed with UpgradeModuleUpgraded false, so the splash is shown and the
            // application still starts.
            if (report.Result != UpgradeResult.NoUpgrade)
            {
                if (report.UpgradeModuleUpgraded)
                {
                    // The loader is relaunched without the command-line arguments, and this
                    // process returns to Main without starting the application.
                    Process p = new Process();
                    p.StartInfo.FileName = _exeFile;
                    p.Start();
                }
                else
                {
                    // Reuses the same SplashScreen instance, whose window class is already
                    // registered after the first Open.
                    ShowSplashScreen();
                    StartApplication(args);
                }
            }
            else
            {
                StartApplication(args);
            }
        }

        /// <summary>
        /// 启动主程序的方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerNonUserCode]
        private static void StartApplication(string[] args)
        {
            // Runs the application's entry point in this process and thread; control returns only
            // after it ends.
            Cubic.Program.Main(args);
        }
        #endregion

        #region 涉及到加速过程的
        /// <summary>
        /// 判断是否加速中，当SpeedUpService数据为真时返回真
        /// </summary>
        [DebuggerNonUserCode]
        internal static bool IsSpeedUp()
        {
            // Absent means not speeding up; a stored value must be a bool for the cast.
            object oData = AppDomain.CurrentDomain.GetData("SpeedUpService");
            return oData != null && (bool)oData;
        }
        #endregion

        #region 已经有同一个程序在运行程序,的判断方法
        //若检测到文件不能打开为真,说明文件独占
        private static bool AppAlreadyRunning()
        {
            // The lock file sits beside the entry assembly, so the one-instance rule applies per
            // install directory.
            string lockFile = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location), "lockfile.tmp");
            try
            {
                // A stream opened this way shares only read access, so a second instance asking
                // for ReadWrite fails here; any exception, not just a sharing conflict, counts as
                // an instance already running.
                LockFileStream = new FileStream(lockFile, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                return false;
            }
            catch (Exception)
            {
                // Lets the poller close the splash that Main already opened before the message box
                // appears.
                AppDomain.CurrentDomain.SetData(CloseWelcomeFlag, true);
                MessageBox.Show("同一目录下不允许开启多个客户端程序！", "错误", MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                return true;
            }
        }


        /// <summary>
        /// Held open for the whole run to keep the lock; Dispose releases it.
        /// </summary>
        private static FileStream LockFileStream = null;
        #endregion

        [DebuggerNonUserCode]
        [STAThread]
        private static void Main(string[] args)
        {
            // Opened before the instance check, so a rejected second instance also shows the
            // splash until the lock check sets the flag.
            ShowSplashScreen();
            if (!IsSpeedUp() && AppAlreadyRunning())
            {
                return;
            }
            if (NeedToUpgrade())
            {
                Upgrade(args);
            }
            else
            {
                StartApplication(args);
            }
            // Runs after the application's Main returns, releasing the lock file so another
            // instance can start.
            Dispose();
        }

        static void Dispose()
        {

            if (LockFileStream != null)
            {
                LockFileStream.Dispose();
                LockFileStream = null;
            }
        }

    }
}
