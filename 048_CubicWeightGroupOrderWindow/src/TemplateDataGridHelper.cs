/*
 * Makes a DataGrid's weight column ready for typing. Once the attached flag is set on a DataGrid,
 * its BeginningEdit event is hooked, and starting an edit on any row switches that row's cell
 * under the header "权重" into edit mode. Focus then moves into the cell's TextBox with all its text
 * selected. SetCellControlFocus does this work and can also be called directly with a row.
 */
using QuadeRia.Common.Helpers;
using System.Windows;
using System.Linq;
using System.Windows.Controls;

namespace Cubic.WeightGroupOrderWindow
{
    
    public class TemplateDataGridHelper
    {
        /// <summary>
        /// The change callback subscribes the handler on every change of the value, whatever the
        /// new value is, and it casts the target to DataGrid, so the property belongs on a
        /// DataGrid.
        /// </summary>
        public static readonly DependencyProperty IsFocusTextBoxProperty = DependencyProperty.RegisterAttached("IsFocusTextBox", typeof(bool), typeof(TemplateDataGridHelper), new UIPropertyMetadata(false, (x, y) =>
        {
            DataGrid dg = x as DataGrid;
            dg.BeginningEdit += dataGrid_BeginningEdit;
        }));

        public static bool GetIsFocusTextBox(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsFocusTextBoxProperty);
        }

        public static void SetIsFocusTextBox(DependencyObject obj, bool value)
        {
            obj.SetValue(IsFocusTextBoxProperty, value);
        }

        private static void dataGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            SetCellControlFocus(e.Row);
        }

        public static void SetCellControlFocus(DataGridRow dataGridRow)
        {
            var cell = (dataGridRow.EnumWPFChildObject<DataGridCell>(false, true)).ToList();
            if (cell != default(object))
            {
                // The cell is found by its column header text, so the header must read exactly
                // "权重".
                var weightCell = cell.FirstOrDefault(x => x.Column.Header != null && x.Column.Header.ToString() == "权重");
                if (weightCell != default(object))
                {
                    weightCell.IsEditing = true;
                    weightCell.Focus();
                    // UpdateLayout lets the cell build its editing content so the TextBox lookup
                    // below can find it.
                    weightCell.UpdateLayout();
                    var textBox = weightCell.EnumWPFChildObject<TextBox>(false, true).FirstOrDefault();
                    if (textBox != default(object))
                    {
                        textBox.Focus();
                        textBox.SelectAll();
                    }
                }
            }
        }
    }
}
