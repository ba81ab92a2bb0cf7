/*
 * Marks the DataGrid row of whichever item is bound to EditingObject. When EditingObject changes,
 * the property callback clears ThemeHelper.IsDataGridRowOnModifyFlagProperty on the previous
 * item's row and sets it on the new item's row. This way the behavior keeps the flag on at most
 * the current editing row.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Cubic.Wizard;



namespace Cubic.CombinQuotationWindow
{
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
            DependencyProperty.Register("EditingObject", typeof(object), typeof(HighlightDataGridRowOnEditingBehavior), new UIPropertyMetadata(null, onEditingObjectPropertyChanged));
        /// <summary>
        /// The static change callback forwards to the instance overload of the same name on the
        /// behavior that owns the property.
        /// </summary>
        public static void onEditingObjectPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as HighlightDataGridRowOnEditingBehavior).onEditingObjectPropertyChanged(e);
        }
        public  void onEditingObjectPropertyChanged( DependencyPropertyChangedEventArgs e)
        {
            // ContainerFromItem returns null when no row is generated for the item, such as one
            // scrolled out under virtualization. The flag is then left untouched for that item.
            if (e.OldValue != null)
            {
                var oldContainer = AssociatedObject.ItemContainerGenerator.ContainerFromItem(e.OldValue) as DataGridRow;
                if (oldContainer != null)
                {
                    oldContainer.SetValue(ThemeHelper.IsDataGridRowOnModifyFlagProperty, false);
                }
            }

            if (e.NewValue != null)
            {
                var newContainer = AssociatedObject.ItemContainerGenerator.ContainerFromItem(e.NewValue) as DataGridRow;
                if (newContainer != null)
                {
                    newContainer.SetValue(ThemeHelper.IsDataGridRowOnModifyFlagProperty, true);
                }
            }
        }
	}
}
