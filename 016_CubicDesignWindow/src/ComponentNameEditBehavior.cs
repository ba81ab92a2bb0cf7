using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using Cubic.Wizard;

namespace Cubic.DesignWindow
{
    /// <summary>
    /// Ends the rename of a window in the list: losing focus or pressing Return sets the item's
    /// IsReadOnly back, which makes DefaultWindow check the new name.
    /// </summary>
    public class ComponentNameEditBehavior : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.LostFocus += EndEdit;
            AssociatedObject.KeyDown += AssociatedObject_KeyDown;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.LostFocus -= EndEdit;
            AssociatedObject.KeyDown -= AssociatedObject_KeyDown;
        }

        private void AssociatedObject_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                EndEdit(sender, e);
            }
        }

        private void EndEdit(object sender, RoutedEventArgs e)
        {
            var ci = AssociatedObject.DataContext as ComponentInfo;
            if (ci != null && !ci.IsReadOnly)
            {
                ci.IsReadOnly = true;
            }
        }
    }
}
