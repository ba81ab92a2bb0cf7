/*
 * Pressing Enter in the attached TextBox pushes its Text to the binding source immediately,
 * without waiting for the binding's normal update trigger. The KeyDown handler is added on attach
 * and removed on detach.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Input;

namespace PairsTradingWindow
{
    public class TextBoxUpdateBindingOnEnterKeyDownBehavior : Behavior<TextBox>
    {
    protected override void OnAttached()
    {
    base.OnAttached();
    AssociatedObject.KeyDown += AssociatedObject_KeyDown;    
    }

    protected override void OnDetaching()
    {
    base.OnDetaching();
    AssociatedObject.KeyDown -= AssociatedObject_KeyDown;
    }

    void AssociatedObject_KeyDown(object sender, KeyEventArgs e)
    {
    if (e.Key == Key.Enter)
    {
    var exp = AssociatedObject.GetBindingExpression(TextBox.TextProperty);

    // With no binding on Text there is nothing to push, so Enter is ignored.
    if (exp != null)
    exp.UpdateSource();
    }
    }
    }
}
