/*
 * Shows or hides a DataGrid's 交易密码 column from an attached int property. Setting StrategyColumns
 * on a grid queues work on its dispatcher: the value 1 shows the column, and any other value hides
 * it.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Cubic.AuthcodeManagement
{
    public class PassWordMotifyGridHelper : DependencyObject
    {
        /// <summary>
        /// No default is given, so an unset grid reads 0. The callback runs only when the new value
        /// differs from the old one.
        /// </summary>
        public static readonly DependencyProperty StrategyColumnsProperty =
            DependencyProperty.RegisterAttached("StrategyColumns", typeof(int), typeof(PassWordMotifyGridHelper), new UIPropertyMetadata((AttachedValue, _MotifyMethodType) =>
            {
                var DataGrid = AttachedValue as DataGrid;
                // Deferred to Loaded priority so that columns declared in XAML exist before their
                // headers are searched.
                DataGrid.Dispatcher.BeginInvoke(() =>
                    {
                        var count = DataGrid.Columns.Count;
                        if (DataGrid.Columns != null)
                        {
                            // Compares the new value's string form, so only the int 1 shows the
                            // column; for example, 0 or 2 takes the hiding branch.
                            if (_MotifyMethodType.NewValue.ToString() == "1")
                            {
                                // The first column whose header text matches wins; a grid without
                                // that header is left unchanged.
                                var columnpass = DataGrid.Columns.FirstOrDefault(w => w.Header.ToString() == "交易密码");
                                if (columnpass != null)
                                {
                                    columnpass.Visibility = Visibility.Visible;
                                }
                            }
                            else
                            {
                                var columnpass = DataGrid.Columns.FirstOrDefault(w => w.Header.ToString() == "交易密码");
                                if (columnpass != null)
                                {
                                    columnpass.Visibility = Visibility.Hidden;
                                }
                            }
                        }
                    }, System.Windows.Threading.DispatcherPriority.Loaded);
            }));

        public static int GetStrategyColumns(DependencyObject obj)
        {
            return (int)obj.GetValue(StrategyColumnsProperty);
        }
        public static void SetStrategyColumns(DependencyObject obj, int value)
        {
            obj.SetValue(StrategyColumnsProperty, value);
        }
    }
}
