/*
 * Starts the desktop program. Main calls Initialize, then StartApplication, then Uninitialize, in
 * that order. Initialize names the main thread, adds a native library folder to the process Path
 * and starts logging. StartApplication runs the logon window until the last window closes.
 * Uninitialize then stops the server context and, outside speed-up mode, unloads connections and
 * logging. IsSpeedUp reads a flag from AppDomain data; Initialize and Uninitialize both check it,
 * so logging is started and torn down together.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.IO;
using System.Reflection;
using Cubic.LoginProxy;
using System.Runtime.CompilerServices;
using System.Threading;
using QuadeRia.Common.Helpers;

namespace Cubic
{
    public class Program
    {
        [STAThread, DebuggerNonUserCode]
        public static void Main(string[] args)
        {
            if (!Initialize())
            {
                return;
            }
            // app.Run blocks until the application shuts down, so Uninitialize only runs after the
            // last window has closed.
            StartApplication();
            Uninitialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining), DebuggerNonUserCode]
        static bool Initialize()
        {
            // 设置当前线程/应用程序域的名称
            if (String.IsNullOrEmpty(Thread.CurrentThread.Name))
            {
                Thread.CurrentThread.Name = "主线程";
            }
            String path = Environment.GetEnvironmentVariable("Path");
            // Picks the subfolder next to the entry assembly by pointer size: 8 bytes gives Amd64,
            // and any other size gives Win32.
            path = path + ";" + Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), IntPtr.Size == 8 ? "Amd64" : "Win32");
            // Only this process's Path is changed, so native DLLs loaded later by name can be
            // found in that folder.
            Environment.SetEnvironmentVariable("Path", path, EnvironmentVariableTarget.Process);
            // 初始化日志模块:LogHelper
            if (!Program.IsSpeedUp())
            {
                LogHelper.LogName = "Cubic";
                LogHelper.Initialize(LogHelper.LogName);
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining), DebuggerNonUserCode]
        static void Uninitialize()
        {
            // The server context is stopped in every mode, even when speed-up mode skipped the
            // logging setup.
            Cubic.Server.ServerContext.Stop();
            if (!Program.IsSpeedUp())
            {
                Cubic.Connection.ConnectionCenter.Unload();
                LogHelper.Unintialize();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining), DebuggerNonUserCode]
        static void StartApplication()
        {
            App app = new App();
            app.InitialApp();

            // The process ends once every window is closed, not only the logon window.
            app.ShutdownMode = ShutdownMode.OnLastWindowClose;
            LogonWindow window = new LogonWindow();
            window.WindowStartupLocation = WindowStartupLocation.Manual;
            app.Run(window);
        }

        [DebuggerNonUserCode]
        internal static Boolean IsSpeedUp()
        {
            Object temp = AppDomain.CurrentDomain.GetData("SpeedUpService");
            // If the SpeedUpService slot was never set, the result is false.
            return temp != null && (Boolean)temp;
        }
    }
}
