using System;
using System.Windows;
using System.Windows.Input;

namespace QuadeRia.Common.Controls
{
    /// <summary>
    /// Makes an element a focus scope that remembers the element last focused inside it, so focus
    /// can go back there when the scope itself receives it again.
    /// </summary>
    public static class FocusScopeHelper
    {
        private static readonly DependencyProperty IsFocusScopeProperty =
            DependencyProperty.RegisterAttached("IsFocusScope", typeof(bool), typeof(FocusScopeHelper), new PropertyMetadata(false, OnIsFocusScopeChanged));

        private static readonly DependencyProperty ActiveElementProperty =
            DependencyProperty.RegisterAttached("ActiveElement", typeof(WeakReference), typeof(FocusScopeHelper));

        public static void SetIsFocusScope(DependencyObject element, bool value)
        {
            element.SetValue(IsFocusScopeProperty, value);
        }

        /// <summary>
        /// Focuses the element last focused inside scope; false when there is none that can take
        /// focus now.
        /// </summary>
        public static bool SetFocusOnActiveElementInScope(UIElement scope)
        {
            WeakReference reference = (WeakReference)scope.GetValue(ActiveElementProperty);
            UIElement element = reference == null ? null : reference.Target as UIElement;
            if (element == null || !element.IsVisible || !scope.IsAncestorOf(element))
            {
                return false;
            }
            return element.Focus();
        }

        private static void OnIsFocusScopeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UIElement element = d as UIElement;
            if (element == null)
            {
                return;
            }
            FocusManager.SetIsFocusScope(element, (bool)e.NewValue);
            element.RemoveHandler(UIElement.GotKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(OnGotKeyboardFocus));
            // The element remembered so far is kept, so a scope unloaded and loaded again (a tab
            // page shown again) still returns focus to it.
            if ((bool)e.NewValue)
            {
                element.AddHandler(UIElement.GotKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(OnGotKeyboardFocus), true);
            }
        }

        private static void OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            DependencyObject scope = (DependencyObject)sender;
            if (e.NewFocus is UIElement && e.NewFocus != sender)
            {
                scope.SetValue(ActiveElementProperty, new WeakReference(e.NewFocus));
            }
        }
    }
}
