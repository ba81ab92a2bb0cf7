/*
 * Shows upgrade warnings as a modal box with one OK button, passing caption and message in
 * MessageBox.Show's order.
 */
using System.Windows;

namespace UpgradeUtilities
{
    /// <summary>
    /// 升级模块的提示框
    /// </summary>
    internal static class MyMessageBox
    {
        public static MessageBoxResult ShowDialog(string caption, string message)
        {
            return MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }
}
