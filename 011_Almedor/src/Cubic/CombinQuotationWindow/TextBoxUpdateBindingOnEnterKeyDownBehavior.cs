/*
 * While attached, pressing Enter in the TextBox pushes its current Text through the Text binding
 * to the source right away, whatever the binding's UpdateSourceTrigger. With no binding on Text,
 * the handler does nothing. The KeyDown handler is added on attach and removed on detach.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Cubic.CombinQuotationWindow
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
            if (e.Key == Key.Return)
            {
                var bingding = AssociatedObject.GetBindingExpression(TextBox.TextProperty);
                if (bingding != null)
                {
                    bingding.UpdateSource();
                }
            }
        }		
	}
}
