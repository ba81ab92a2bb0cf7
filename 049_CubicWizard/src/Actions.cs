/*
 * Supplies ready-made Action delegates for window handling. One closes every non-null window that
 * WindowManager reports as active. The other asks the user to confirm and closes
 * WindowManager.MainWindow only when OK is chosen. Each getter returns a new lambda, so nothing
 * runs until the caller invokes it.
 */
namespace Cubic.Wizard
{
    using System;
    using System.Windows;

    /// <summary>
    /// 预置动作。
    /// </summary>
    public static class Actions
    {
        /// <summary>
        /// 关闭所有窗口。
        /// </summary>
        public static Action CloseAllWindow
        {
            get
            {
                return () =>
                    {
                        foreach (var window in WindowManager.ActivedWindows)
                        {
                            if (window != null)
                            {
                                window.Close();
                            }
                        }
                    };
            }
        }

        /// <summary>
        /// 退出系统。
        /// </summary>
        public static Action ExitSystem
        {
            get
            {
                return () =>
                    {
                        MessageBoxResult result = MessageBox.Show("确认关闭窗口？", "关闭窗口", MessageBoxButton.OKCancel, MessageBoxImage.Question);
                        // Choosing Cancel or dismissing the dialog leaves the main window open.
                        if (result == MessageBoxResult.OK)
                        {
                            WindowManager.MainWindow.Close();
                        }
                    };
            }
        }
    }
}
