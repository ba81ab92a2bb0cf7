/*
 * Maps the strategy engine's information, error and confirm requests onto WPF message boxes, each
 * run through StrategyTradeCenter.Dispatcher.Invoke, so the calling thread waits for the user's
 * answer. ShowConfirm converts the engine's confirm type and default into WPF values, then maps
 * the clicked button back into the engine's result.
 */
using System;
using System.Windows;
using StrategyTrade;
using StrategyTrade.Interfaces;

namespace Cubic.TradeComponents.StrategyTrades.Interfaces
{
    /// <summary>
    /// Shows the strategy engine's messages and questions as message boxes on the dispatcher's
    /// thread.
    /// </summary>
    class MessageBoxImpl : MessageBoxBase
    {
        public override void ShowInformation(string content, string caption)
        {
            Show(content, caption, MessageBoxButton.OK, MessageBoxImage.Asterisk, System.Windows.MessageBoxResult.OK);
        }

        public override void ShowError(string content, string caption)
        {
            Show(content, caption, MessageBoxButton.OK, MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
        }

        public override MessageBoxResult ShowConfirm(string content, string caption, ConfirmType ct, MessageBoxResult? defaultResult)
        {
            // Only YesNo and YesNoCancel get their own buttons; any other ConfirmType shows a
            // single OK button.
            MessageBoxButton button = ct == ConfirmType.YesNo ? MessageBoxButton.YesNo : ct == ConfirmType.YesNoCancel ? MessageBoxButton.YesNoCancel : MessageBoxButton.OK;
            System.Windows.MessageBoxResult result = Show(content, caption, button, MessageBoxImage.Question, ToWindows(defaultResult ?? MessageBoxResult.None));
            switch (result)
            {
                case System.Windows.MessageBoxResult.Yes:
                    return MessageBoxResult.Yes;
                case System.Windows.MessageBoxResult.No:
                    return MessageBoxResult.No;
                case System.Windows.MessageBoxResult.Cancel:
                    return MessageBoxResult.Cancel;
                default:
                    // Any other answer, such as OK or None, falls back to the caller's default, or
                    // to None when no default was given. For example, a plain OK confirm with
                    // default Yes returns Yes when clicked.
                    return defaultResult ?? MessageBoxResult.None;
            }
        }

        /// <summary>
        /// Only Yes, No and Cancel carry over. Any other value becomes None, so the box then has no
        /// preset default button.
        /// </summary>
        private static System.Windows.MessageBoxResult ToWindows(MessageBoxResult result)
        {
            switch (result)
            {
                case MessageBoxResult.Yes:
                    return System.Windows.MessageBoxResult.Yes;
                case MessageBoxResult.No:
                    return System.Windows.MessageBoxResult.No;
                case MessageBoxResult.Cancel:
                    return System.Windows.MessageBoxResult.Cancel;
                default:
                    return System.Windows.MessageBoxResult.None;
            }
        }

        private static System.Windows.MessageBoxResult Show(string content, string caption, MessageBoxButton button, MessageBoxImage image, System.Windows.MessageBoxResult defaultResult)
        {
            // The lambda captures the arguments so the box is built on the dispatcher's thread,
            // and Invoke's return is cast back to the WPF result.
            Func<System.Windows.MessageBoxResult> show = () => MessageBox.Show(content, caption, button, image, defaultResult);
            return (System.Windows.MessageBoxResult)StrategyTradeCenter.Dispatcher.Invoke(show);
        }
    }
}
