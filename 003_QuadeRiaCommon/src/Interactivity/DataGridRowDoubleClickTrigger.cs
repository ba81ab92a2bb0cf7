/*
 * Runs the trigger's attached actions when the left mouse button is double-clicked over a row of
 * the DataGrid; double-clicks whose visual ancestors include no DataGridRow, such as those on
 * headers or empty space, do nothing.
 */
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;

namespace QuadeRia.Common.Interactivity
{
    public class DataGridRowDoubleClickTrigger : TriggerBase<DataGrid>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            base.AssociatedObject.MouseLeftButtonDown +=
                 new MouseButtonEventHandler(AssociatedObject_MouseLeftButtonDown);
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
             base.AssociatedObject.MouseLeftButtonDown -=
                 new MouseButtonEventHandler(AssociatedObject_MouseLeftButtonDown);
        }

        private void AssociatedObject_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // ClickCount is 2 on the second press of a double-click; a third quick press reports 3
            // and is ignored.
            if (e.ClickCount != 2) return;
            DependencyObject obj = (DependencyObject)e.OriginalSource;
            // Walks visual parents from the clicked element until a DataGridRow is found or the
            // tree root is passed.
            while (obj != null)
            {
                if (obj is DataGridRow)
                {
                    break;
                }
                obj = VisualTreeHelper.GetParent(obj);
            }
            if (obj != null)
            {
                // A null parameter is passed, so actions get neither the row nor its item.
                this.InvokeActions(null); 
            }
        }
    }
}
