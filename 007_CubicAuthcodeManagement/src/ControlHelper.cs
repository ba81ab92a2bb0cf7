/*
 * Helpers that walk the WPF visual and logical trees. RefreshDataGridRowTemplate toggles the edit
 * state of every cell in one row. It reaches each cell through GetJustCell, which finds the row's
 * cells presenter with the depth-first GetVisualChild. TryFindParent climbs upward through
 * GetParentObject until it meets an ancestor of the requested type, or returns null at the root.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cubic.AuthcodeManagement
{
    /// <summary>
    /// 控件帮助
    /// </summary>
    public class ControlHelper
    {
        //刷新DataGrid指定行 
        public static void RefreshDataGridRowTemplate(DataGrid dataGrid, int rowIndex)
        {
            int count = dataGrid.Columns.Count;
            for (int j = 0; j < count; j++)
            {
                DataGridCell cell = GetJustCell(dataGrid, rowIndex, j);
                if (cell != null)
                {
                    // Flipping IsEditing swaps each cell between its display and editing
                    // templates, so calling the method twice restores the original state.
                    cell.IsEditing = !cell.IsEditing;
                }
            }
        }

        public static DataGridCell GetJustCell(DataGrid dataGrid, int rowIndex, int cellIndex)
        {
            // The container is null when the row has not been generated, for example when it is
            // scrolled out under virtualization. GetVisualChild then returns null, and so does
            // this method.
            DataGridRow rowContainer = dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex) as DataGridRow;
            System.Windows.Controls.Primitives.DataGridCellsPresenter presenter = GetVisualChild<System.Windows.Controls.Primitives.DataGridCellsPresenter>(rowContainer);
            if (presenter == null)
                return null;

            return (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(cellIndex);
        }

        /// <summary>
        /// The search is depth-first and the first match wins. Each child is tested, then its whole
        /// subtree is searched before the next sibling, so child order decides which match is
        /// returned.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            //遍历可视化树 
            T child = default(T);
            if (parent == null)
                return default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        /// <summary>
        /// 查找父类对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="child"></param>
        /// <returns></returns>
        [System.Diagnostics.DebuggerStepThrough]
        public static T TryFindParent<T>(DependencyObject child) where T : class
        {
            //get parent item
            DependencyObject parentObject = GetParentObject(child);

            if (parentObject == null && child is Grid)
            {
                parentObject = (child as Grid).Parent;
            }
            // Null here means the top of the tree was reached without finding a T.
            if (parentObject == null)
                return null;
            //we've reached the end of the tree
            //check if the parent matches the type we're looking for
            if (parentObject is T)
                return parentObject as T;
            else
                //use recursion to proceed with next level
                return TryFindParent<T>(parentObject);
        }

        [System.Diagnostics.DebuggerStepThrough]
        public static DependencyObject GetParentObject(DependencyObject child)
        {
            if (child == null) return null;

            // Content elements are not Visuals, so VisualTreeHelper is not used for them. Their
            // parent comes from ContentOperations, then from the logical Parent.
            ContentElement contentElement = child as ContentElement;
            DependencyObject parent = null;
            if (contentElement != null)
            {
                parent = ContentOperations.GetParent(contentElement);
                if (parent != null) return parent;
                FrameworkContentElement fce = contentElement as FrameworkContentElement;
                return fce != null ? fce.Parent : null;
            }
            parent = VisualTreeHelper.GetParent(child);
            // When there is no visual parent, the logical parent of a FrameworkElement is used
            // instead.
            if (parent == null && child is FrameworkElement)
            {
                return (child as FrameworkElement).Parent;
            }
            return parent;
        }
    }
}
