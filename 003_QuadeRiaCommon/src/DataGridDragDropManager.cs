/*
 * Tracks the press, the move past the system drag distance and the drop on one DataGrid, and moves
 * the dragged item from its old index to the drop position. Only drags that start in this grid are
 * accepted. DragDropHelper finds the item and the index and edits the items.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuadeRia.Common.Interactivity.DragDrop;

namespace QuadeRia.Common
{
    /// <summary>
    /// Lets the user reorder the rows of a DataGrid by dragging them; the items (of type T) are
    /// moved in the grid's ItemsSource.
    /// </summary>
    public class DataGridDragDropManager<T> where T : class
    {
        private readonly DataGrid dataGrid;
        /// <summary>
        /// Set on each press; the move test measures from this point.
        /// </summary>
        private Point startPoint;
        private T draggingItem;

        public DataGridDragDropManager(DataGrid dataGrid)
        {
            this.dataGrid = dataGrid;
            // Without AllowDrop the grid raises no DragOver or Drop.
            dataGrid.AllowDrop = true;
            dataGrid.PreviewMouseLeftButtonDown += DataGrid_PreviewMouseLeftButtonDown;
            dataGrid.PreviewMouseMove += DataGrid_PreviewMouseMove;
            dataGrid.DragOver += DataGrid_DragOver;
            dataGrid.Drop += DataGrid_Drop;
        }

        private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            startPoint = e.GetPosition(dataGrid);
            // The row item under the pointer, as T. A header, an empty area or another type gives
            // null, and no drag starts.
            draggingItem = DragDropHelper.GetDataObjectFromItemsControl(dataGrid, startPoint) as T;
        }

        private void DataGrid_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (draggingItem == null || e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            Vector diff = e.GetPosition(dataGrid) - startPoint;
            // A move under the minimum on both axes stays a click.
            if (System.Math.Abs(diff.X) < SystemParameters.MinimumHorizontalDragDistance
                && System.Math.Abs(diff.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }
            DraggingData data = new DraggingData { SourceItemsControl = dataGrid, Data = draggingItem };
            // Cleared before DoDragDrop, which blocks until the drag ends, so moves after it do
            // not start a second drag.
            draggingItem = null;
            System.Windows.DragDrop.DoDragDrop(dataGrid, data, DragDropEffects.Move);
        }

        private void DataGrid_DragOver(object sender, DragEventArgs e)
        {
            DraggingData data = e.Data.GetData(typeof(DraggingData)) as DraggingData;
            // Drags from other controls get the no-drop cursor.
            e.Effects = data != null && data.SourceItemsControl == dataGrid ? DragDropEffects.Move : DragDropEffects.None;
            e.Handled = true;
        }

        private void DataGrid_Drop(object sender, DragEventArgs e)
        {
            DraggingData data = e.Data.GetData(typeof(DraggingData)) as DraggingData;
            T item = data == null ? null : data.Data as T;
            if (item == null || data.SourceItemsControl != dataGrid)
            {
                return;
            }
            int insertIndex = DragDropHelper.FindInsertionIndex(dataGrid, e);
            int oldIndex = dataGrid.Items.IndexOf(item);
            // An item no longer in the grid's items is not moved.
            if (oldIndex < 0)
            {
                return;
            }
            // Removing the row first shifts every later index down by one.
            if (oldIndex < insertIndex)
            {
                // Example: the item at 1 dropped at index 4 is inserted at 3, just before the row
                // that was at 4.
                insertIndex--;
            }
            DragDropHelper.RemoveItem(dataGrid, oldIndex);
            DragDropHelper.AddItem(dataGrid, item, insertIndex);
            dataGrid.SelectedItem = item;
            e.Handled = true;
        }
    }
}
