/*
 * Routed event arguments carrying a Validate flag and the old and new values; every property has a
 * public setter, so any handler on the route can change them.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using QuadeRia.Common.Helpers;

namespace Cubic.Wizard
{
    /// <summary>
    /// 条目验证逻辑，用于功能按钮与输入框的交互
    /// </summary>
    public class ItemValidateArgs : RoutedEventArgs
    {
        public ItemValidateArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }

        public Boolean Validate { get; set; }
        public Object OldValue { get; set; }

        public Object NewValue { get; set; }

    }
}
