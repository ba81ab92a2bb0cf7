using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace FSArbitragingWindow
{
    public class ControlHelper
    {
        /// <summary>
        /// 刷新DataGrid中某一行的模板。
        /// DataGrid有时候修改某一行的某列的值，不能更改，只有该行的所有列重新加载时才能正确绑定
        /// </summary>
        /// <param name="dataGrid">rowIndex所在的DataGrid实例</param>
        /// <param name="rowIndex">需要进行刷新的行号</param>
        public static void RefreshDataGridRowTemplate(DataGrid dataGrid, int rowIndex)
        {
            //遍历列，对该行的每个单元格进行刷新
            int columnsCount = dataGrid.Columns.Count;
            // Each column is handled separately; cells that are not realized are skipped, so a
            // partly scrolled row is only partly refreshed.
            for (int columnIndex = 0; columnIndex < columnsCount; columnIndex++)
            {
                DataGridCell rowToRefresh = GetJustCell(dataGrid, rowIndex, columnIndex);
                if (rowToRefresh == null)
                    continue;
                // Flipping IsEditing makes the cell switch templates, which forces its bindings to
                // be rebuilt; flipping it back leaves the cell in the edit mode it had before.
                rowToRefresh.IsEditing = !rowToRefresh.IsEditing;
                rowToRefresh.IsEditing = !rowToRefresh.IsEditing;
            }
        }

        /// <summary>
        /// 根据行列索引获取具体的单元格
        /// </summary>
        /// <param name="dataGrid"></param>
        /// <param name="rowIndex"></param>
        /// <param name="cellIndex"></param>
        /// <returns></returns>
        public static DataGridCell GetJustCell(DataGrid dataGrid, int rowIndex, int cellIndex)
        {
            // ContainerFromIndex returns null for a virtualized row; GetVisualChild then returns
            // null and so does this method.
            DataGridRow rowContainer = dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex) as DataGridRow;
            System.Windows.Controls.Primitives.DataGridCellsPresenter presenter = GetVisualChild<System.Windows.Controls.Primitives.DataGridCellsPresenter>(rowContainer);
            if (presenter == null)
                return null;
            // try to get the cell but it may possibly be virtualized 
            return (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(cellIndex);
        }


        //获取可视化子控件
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);

            if (parent == null)
            {
                return default(T);
            }
            int numOfChildren = VisualTreeHelper.GetChildrenCount(parent);

            for (int i = 0; i < numOfChildren; i++)
            {
                // Depth-first search: each child's subtree is searched fully before its next
                // sibling, so the first match in that order wins.
                Visual vChild = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = vChild as T;
                if (child == null)
                    child = GetVisualChild<T>(vChild);
                if (child != null)
                    break;
            }
            return child;
        }

        /// <summary>
        /// 遍历寻找对应的可视化父类
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="child"></param>
        /// <returns></returns>
        [System.Diagnostics.DebuggerStepThrough]
        public static T TryFindParent<T>(DependencyObject child) where T : class
        {
            //get parent item
            DependencyObject parentObject = GetParentObject(child);
            // A Grid with no visual or content parent can still have a logical Parent, so that is
            // tried before giving up.
            if ((parentObject == null) && (child is Grid))
                parentObject = (child as Grid).Parent;
            //we’ve reached the end of the tree
            if (parentObject == null) return null;

            //check if the parent matches the type we’re looking for
            T parent = parentObject as T;
            // The starting element is never matched, only its ancestors; recursion ends when an
            // ancestor has no parent.
            if (parent != null)
                return parent;
            else
                //use recursion to proceed with next level
                return TryFindParent<T>(parentObject);
        }
        /// <summary>
        /// 返回指定子节点可视话树中的父级元素
        /// </summary>
        /// <param name="child"></param>
        /// <returns></returns>
        [System.Diagnostics.DebuggerStepThrough]
        public static DependencyObject GetParentObject(DependencyObject child)
        {
            if (child == null)
                return null;
            ContentElement contentElement = child as ContentElement;
            DependencyObject dependencyObject = null;
            // Content elements are not Visuals, so VisualTreeHelper cannot be used on them; the
            // content parent is tried first, then the logical parent.
            if (contentElement != null)
            {
                dependencyObject = ContentOperations.GetParent(contentElement);
                if (dependencyObject != null)
                    return dependencyObject;
                FrameworkContentElement frameworkContentElement = contentElement as FrameworkContentElement;
                if (frameworkContentElement == null)
                    return null;
                return frameworkContentElement.Parent;
            }
            else
            {
                dependencyObject = VisualTreeHelper.GetParent(child);
                // When there is no visual parent, a FrameworkElement falls back to its logical
                // parent.
                if (dependencyObject == null && child is FrameworkElement)
                    return (child as FrameworkElement).Parent;
                return dependencyObject;
            } 
        }
    }
}
