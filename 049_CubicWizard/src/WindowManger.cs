/*
 * Tracks the application's WPF group windows and display settings through static state shared by
 * all callers. A scaling setup computes an inverse device transform on small effective screens,
 * and later sizing code divides by it. Screen locking hides each active group window without an
 * MDI parent, the main window and any other visible native window of this process, and remembers
 * each one so unlock can restore it. Registering an active window toggles its hotkeys and resets
 * trigger caches of groups with no open window. Saved window state can be captured and replayed to
 * recreate windows through the registered window creator.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;
using WF = System.Windows.Forms;

namespace Cubic.Wizard
{
    /// <summary>
    /// 窗体状态信息
    /// </summary>
    public class WindowStateInfo
    {
        /// <summary>
        /// 窗体唯一值
        /// </summary>
        public string WindowKey { get; set; }
        /// <summary>
        /// 工作区域
        /// </summary>
        public Rect WorkingArea { get; set; }
        /// <summary>
        /// 左侧坐标
        /// </summary>
        public int Left { get; set; }
        /// <summary>
        /// 顶部坐标
        /// </summary>
        public int Top { get; set; }
        /// <summary>
        /// 窗体大小
        /// </summary>
        public Size Size { get; set; }
        /// <summary>
        /// 窗体状态
        /// </summary>
        public WindowState WindowState { get; set; }
        /// <summary>
        /// 窗体是否是MDI窗口
        /// </summary>
        public bool IsMDI { get; set; }
    }
    /// <summary>
    /// 窗体管理器
    /// </summary>
    public class WindowManager : DependencyObject
    {
        /// <summary>
        /// Effective screen size, after dividing by the scale, below which InitializeWindowsSetting
        /// switches to its compensating transform.
        /// </summary>
        private static Size MinScreenSize = new Size(1024, 768);
        /// <summary>
        /// 当前激活的窗口列表
        /// </summary>
        public static List<GroupWindow> ActivedWindows { get; internal set; }
        /// <summary>
        /// 模式窗口列表
        /// </summary>
        public static List<GroupWindow> DialogWindows { get; internal set; }
        /// <summary>
        /// 主窗口
        /// </summary>
        public static Window MainWindow
        {
            get;
            set;
        }

        /// <summary>
        /// Host for MDI windows; RestoreWindowState uses it both to show MDI windows and to check
        /// whether one is already active.
        /// </summary>
        public static MDIClient MDIClient { get; set; }
        /// <summary>
        /// Factory used by RestoreWindowState; while it is null, no window is recreated.
        /// </summary>
        public static IWindowCreator WindowCreator { get; set; }
        /// <summary>
        /// True between LockScreen and UnLockScreen; both check it under the same lock, so repeated
        /// calls are no-ops.
        /// </summary>
        public static bool IsLockScreen { get; private set; }
        /// <summary>
        /// Current process id, cached once so the enumeration in LockScreen can recognise this
        /// process's windows.
        /// </summary>
        private static readonly int ProcessId;
        /// <summary>
        /// 显示隐藏的窗口
        /// </summary>
        private static List<Tuple<GroupWindow, Visibility>> HiddenWindows = new List<Tuple<GroupWindow, Visibility>>();
        /// <summary>
        /// 显示隐藏的其他窗口
        /// </summary>
        private static List<IntPtr> OtherWindows = new List<IntPtr>();
        /// <summary>
        /// 当前窗口DPI设置
        /// </summary>
        public static Matrix TransformToDevice { get; private set; }
        /// <summary>
        /// 缩放转换
        /// </summary>
        public static Transform LayoutTransform { get; private set; }
        /// <summary>
        /// 自动缩放比例
        /// </summary>
        public static WF.AutoScaleMode AutoScaleMode { get; private set; }

        /// <summary>
        /// Win32 call that marks the process as DPI-aware, invoked only from the scaling branch of
        /// InitializeWindowsSetting.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetProcessDPIAware", SetLastError = true)]
        private static extern bool SetProcessDPIAware();

        /// <summary>
        /// Starts with empty window lists, an identity device matrix, a 1:1 layout scale and DPI
        /// auto-scaling, which stay in effect unless InitializeWindowsSetting replaces them.
        /// </summary>
        static WindowManager()
        {
            ActivedWindows = new List<GroupWindow>();
            DialogWindows = new List<GroupWindow>();
            ProcessId = Process.GetCurrentProcess().Id;
            LayoutTransform = new ScaleTransform(1, 1);
            TransformToDevice = new Matrix(1, 0, 0, 1, 0, 0);
            AutoScaleMode = WF.AutoScaleMode.Dpi;
        }

        /// <summary>
        /// 设置窗口初始大小
        /// </summary>
        public static void InitializeWindowsSetting(Window window)
        {
            // Returns early for a null window or one not yet attached to a presentation source,
            // leaving the defaults unchanged.
            if (window == null)
                return;
            var hwndSource = PresentationSource.FromVisual(window);
            if (hwndSource == null)
                return;
            //设置转换方法
            var transformToDevice = hwndSource.CompositionTarget.TransformToDevice;
            var screen = WF.Screen.FromHandle((PresentationSource.FromVisual(window) as HwndSource).Handle);
            // Because && binds tighter than ||, the branch runs either when the scale differs from
            // 1 and the scaled width is under 1024, or when the scaled height alone is under 768.
            // A 1920×1080 screen at 150% gives 1280×720, and 720 is under 768. The matrix is then
            // inverted to about 0.667, which becomes both TransformToDevice and the layout scale,
            // and WinForms auto-scaling is turned off.
            if ((Math.Round(transformToDevice.M11, 2) != 1 || Math.Round(transformToDevice.M22, 2) != 1) &&
                screen.Bounds.Width / transformToDevice.M11 < MinScreenSize.Width ||
                screen.Bounds.Height / transformToDevice.M22 < MinScreenSize.Height)
            {
                transformToDevice.Invert();
                TransformToDevice = transformToDevice;
                LayoutTransform = new ScaleTransform(transformToDevice.M11, transformToDevice.M22);
                AutoScaleMode = WF.AutoScaleMode.None;
                //设置程序支持高DPI显示
                if (Environment.OSVersion.Version.Major >= 6)
                {
                    // Called only on Windows major version 6 or later, where this API exists.
                    SetProcessDPIAware();
                }
            }
        }

        /// <summary>
        /// 锁定界面，让指定窗口弹出来，并显示在最上层
        /// </summary>
        public static void LockScreen()
        {
            // Shares one lock with UnLockScreen so locking and unlocking cannot interleave.
            lock (((System.Collections.ICollection)HiddenWindows).SyncRoot)
            {
                if (IsLockScreen)
                    return;
                //显示和隐藏窗口
                HiddenWindows.Clear();
                OtherWindows.Clear();
                // Only active windows without an MDI parent are hidden, each saved with its prior
                // visibility so unlock can restore it exactly.
                foreach (GroupWindow window in ActivedWindows)
                {
                    if (window.MDIParent == null)
                    {
                        HiddenWindows.Add(new Tuple<GroupWindow, Visibility>(window, window.Visibility));
                        window.Visibility = Visibility.Hidden;
                    }
                }
                // MainWindow must be set before locking.
                MainWindow.Visibility = Visibility.Hidden;
                //WindowsAPI
                API.EnumWindows((hWnd, lParam) =>
                {
                    try
                    {
                        // Each visible top-level native window owned by this process is hidden
                        // with ShowWindow command 0 (SW_HIDE) and recorded for unlock.
                        if (API.IsWindowVisible(hWnd))
                        {
                            int processId;
                            API.GetWindowThreadProcessId((IntPtr)hWnd, out processId);
                            if (processId == ProcessId)
                            {
                                IntPtr handle = (IntPtr)hWnd;
                                API.ShowWindow(handle, 0);
                                OtherWindows.Add(handle);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one window is logged and enumeration goes on, since the
                        // callback still returns true.
                        LogHelper.LogErrMsg(ex, "枚举窗口时出错！{0}", hWnd);
                    }

                    return true;
                }, 0);//遍历桌面

                IsLockScreen = true;
            }
        }
        /// <summary>
        /// 解锁界面，让指定窗口回复原来状态
        /// </summary>
        public static void UnLockScreen()
        {
            lock (((System.Collections.ICollection)HiddenWindows).SyncRoot)
            {
                if (!IsLockScreen)
                    return;
                // The main window is shown first, then each group window gets its saved visibility
                // back, then the recorded native windows are shown with ShowWindow command 5
                // (SW_SHOW).
                MainWindow.Visibility = Visibility.Visible;
                //显示和隐藏窗口
                foreach (var tp in HiddenWindows)
                    tp.Item1.Visibility = tp.Item2;
                foreach (var handle in OtherWindows)
                {
                    try
                    {
                        API.ShowWindow(handle, 5);
                    }
                    catch (Exception ex) { LogHelper.LogErrMsg(ex, "恢复窗口时出错！,{0}", handle); }
                }
                // Lists are cleared and the flag reset so a later LockScreen starts fresh.
                HiddenWindows.Clear();
                OtherWindows.Clear();
                IsLockScreen = false;
            }
        }
        /// <summary>
        /// 设置窗体为激活状态
        /// </summary>
        public static void AddActiveWindow(GroupWindow window)
        {
            lock (ActivedWindows)
            {
                // Duplicate registrations are ignored, so hotkeys are enabled only once per
                // window; the Content is cast with as, so content that is not a WindowBase is
                // passed as null.
                var gwi = ActivedWindows.FirstOrDefault(x => (x == window));
                if (gwi == null)
                {
                    ActivedWindows.Add(window);
                    HotkeyCenter.EnableWindowHotkeys(window.Content as WindowBase);
                }
            }
        }
        /// <summary>
        /// 释放掉指定窗口
        /// </summary>
        public static void RemoveActiveWindow(GroupWindow window)
        {
            lock (ActivedWindows)
            {
                // Removing a window refreshes the trigger caches, so a group whose last window has
                // gone loses its cached values.
                var gwi = ActivedWindows.FirstOrDefault(x => (x == window));
                if (gwi != null)
                {
                    ActivedWindows.Remove(gwi);
                    RefreshTriggerCache();
                    HotkeyCenter.DisableWindowHotkeys(window.Content as WindowBase);
                }
            }
        }
        /// <summary>
        /// 刷新触发器分组缓存
        /// </summary>
        public static void RefreshTriggerCache()
        {
            // Keys are copied with ToList because entries are reassigned inside the loop. With
            // groups A and B cached and only an A window active, B's cache is replaced by an empty
            // dictionary while the key B stays.
            foreach (var group in TriggerManager.GlobalTriggerManager.TirggerCaches.Keys.ToList())
            {
                if (ActivedWindows.Count(x => x.Group == group) <= 0)
                {
                    TriggerManager.GlobalTriggerManager.TirggerCaches[group] = new Dictionary<string, object>();
                }
            }
        }
        /// <summary>
        /// 获取窗体状态
        /// </summary>
        public static WindowStateInfo GetWindowStateInfo(GroupWindow window)
        {
            // A null window yields null rather than an empty state.
            if (window == null)
                return null;
            WindowStateInfo info = new WindowStateInfo();
            info.WindowKey = window.WindowKey;
            info.WorkingArea = window.WorkingArea;
            info.IsMDI = (window.MDIParent != null);
            info.WindowState = window.WindowState;
            var rect = window.GetWindowRect();
            // The position is truncated to whole units.
            info.Left = (int)rect.Left;
            info.Top = (int)rect.Top;
            info.Size = rect.Size;
            // For a minimized or maximized window the current rectangle is not its normal
            // placement, so RestoreBounds is used, divided by the device matrix: with M11 about
            // 0.667, a restore width of 900 is stored as 1350.
            if (info.WindowState != WindowState.Normal)
            {
                info.Size = new Size(window.RestoreBounds.Size.Width / TransformToDevice.M11,
                    window.RestoreBounds.Size.Height / TransformToDevice.M22);
                info.Left = (int)(window.RestoreBounds.Left / TransformToDevice.M11);
                info.Top = (int)(window.RestoreBounds.Top / TransformToDevice.M22);
            }
            return info;
        }
        /// <summary>
        /// 通过窗体状态创建窗体
        /// </summary>
        public static GroupWindow RestoreWindowState(WindowStateInfo wsi, String parameters = null, Boolean repeatCreate = false)
        {
            GroupWindow gw = null;
            //设置初始值
            Rect rc = new Rect(wsi.Left, wsi.Top, wsi.Size.Width, wsi.Size.Height);
            //创建窗口
            if (gw == null && !String.IsNullOrEmpty(wsi.WindowKey) && WindowCreator != null)
            {
                // Recreation needs a non-empty WindowKey and a registered WindowCreator; without
                // them the method returns null.
                WindowBase wb = WindowCreator.CreateWindowByKey(wsi.WindowKey, parameters, repeatCreate);
                if (wb == null)
                    return null;
                // Non-MDI windows, and MDI windows restored while another MDI window is active,
                // start minimized without taking activation; an MDI window restored while none is
                // active starts in its saved state.
                if (!wsi.IsMDI || MDIClient.ActivedWindow != null)
                {
                    wb.ShowActivated = false;
                    wb.WindowStartState = WindowState.Minimized;
                }
                else
                    wb.WindowStartState = wsi.WindowState;
                //显示窗口
                if (wb != null)
                {
                    // MDI windows are shown inside MDIClient and others as standalone windows,
                    // both at the saved rectangle.
                    if (wsi.IsMDI)
                        wb.ShowMDI(MDIClient, rc);
                    else
                        wb.Show(null, false, rc);

                    gw = wb.Window;
                    // When the saved state is Maximized but the window started in another state, a
                    // one-shot Activated handler detaches itself and applies Maximized at Loaded
                    // priority. For example, a maximized non-MDI window starts Minimized and is
                    // maximized on its first activation.
                    if (wb.WindowStartState != wsi.WindowState && wsi.WindowState == WindowState.Maximized)
                    {
                        //第一次显示后是普通状态，设置窗口位置后，再修改窗口状态
                        EventHandler window_actived = null;
                        window_actived = (sender, e) =>
                        {
                            var win = sender as Window;
                            if (win == null)
                                return;
                            win.Activated -= window_actived;
                            win.Dispatcher.BeginInvoke(new Action(() =>
                           {
                               win.WindowState = wsi.WindowState;
                           }), DispatcherPriority.Loaded);
                        };
                        gw.Activated += window_actived;
                    }
                    // 将后台和渲染优先级的调度工作立即处理，使窗口把布局内容和大小显示出来
                    WPFApplication.DoEvents(DispatcherPriority.Background);
                    // Activation on show is switched back on once the queued background work has
                    // run.
                    gw.ShowActivated = true;
                }
            }
            if (gw == null || wsi == null)
                return null;
            return gw;
        }
    }
}
