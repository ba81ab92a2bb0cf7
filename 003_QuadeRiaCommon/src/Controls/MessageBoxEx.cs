using System;
using System.Linq;
using System.Windows;

namespace QuadeRia.Common.Controls
{
    public static class MessageBoxEx
    {
        /// <summary>
        /// Shows a WPF message box on the main thread, from any thread, owned by the application's
        /// active window when there is one.
        /// </summary>
        public static MessageBoxResult ShowWPF(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            MessageBoxResult result = defaultResult;
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                Window owner = Application.Current == null ? null
                    : Application.Current.Windows.OfType<Window>().FirstOrDefault(x => x.IsActive);
                result = owner == null
                    ? MessageBox.Show(messageBoxText, caption, button, icon, defaultResult, options)
                    : MessageBox.Show(owner, messageBoxText, caption, button, icon, defaultResult, options);
            }));
            return result;
        }
    }
}
