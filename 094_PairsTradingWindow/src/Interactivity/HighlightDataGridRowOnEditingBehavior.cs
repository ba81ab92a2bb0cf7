/*
 * Marks the DataGrid row of whichever item is bound to EditingObject. When the property changes,
 * the row of the previous item has ThemeHelper's modify flag cleared and the row of the new item
 * has it set. Either side is skipped when its value is null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Cubic.Wizard;

namespace PairsTradingWindow.Interactivity
{
    // ReSharper disable once CheckNamespace
    public class HighlightDataGridRowOnEditingBehavior : Behavior<DataGrid>
    {
      
        protected override void OnAttached()
        {
            base.OnAttached();
        }

        
        protected override void OnDetaching()
        {
            base.OnDetaching();
        }

        public object EditingObject
        {
            get { return GetValue(EditingObjectProperty); }
            set { SetValue(EditingObjectProperty, value); }
        }


        public static readonly DependencyProperty EditingObjectProperty =
            DependencyProperty.Register("EditingObject", typeof(object), typeof(HighlightDataGridRowOnEditingBehavior),
                                        new UIPropertyMetadata(null, onEditingObjectPropertyChanged));


        /// <summary>
        /// WPF calls this static callback with the owning behavior as d, and it forwards to the
        /// instance overload of the same name.
        /// </summary>
        public static void onEditingObjectPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as HighlightDataGridRowOnEditingBehavior).onEditingObjectPropertyChanged(e);
        }

        public void onEditingObjectPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != null)
            {
                // ContainerFromItem returns null when no row has been generated for the item, for
                // example when it is scrolled out of a virtualized grid; such a row is simply not
                // updated.
                var old = AssociatedObject.ItemContainerGenerator.ContainerFromItem(e.OldValue) as DataGridRow;
                if (old != null)
                {
                    old.SetValue(ThemeHelper.IsDataGridRowOnModifyFlagProperty, false);
                }
            }

            if (e.NewValue != null)
            {
                var @new = AssociatedObject.ItemContainerGenerator.ContainerFromItem(e.NewValue) as DataGridRow;
                if (@new != null)
                {
                    @new.SetValue(ThemeHelper.IsDataGridRowOnModifyFlagProperty, true);
                }
            }
        }

    }
}
