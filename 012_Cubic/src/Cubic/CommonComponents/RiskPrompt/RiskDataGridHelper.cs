/*
 * Builds DataGrid text columns from the RISKCOLUMN rows of one risk type; Risk220501View uses it
 * before it fills its table. Each column binds one way to its row's DICTNAME in upper case, so the
 * column names of the bound table must match in upper case. Header, width, format, optional
 * converter and text alignment all come from the same row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using QuadeRia.Common.Database;
using Cubic.Business.Converters;
using Cubic.GlobalInfo;

namespace Cubic.CommonComponents.RiskPrompt
{
    public class RiskDataGridHelper
    {
        public static void SetDataGrid(DataGrid datagrid, string riskType)
        {
            List<RISKCOLUMN> infos;
            using (GlobalContext.UserContext.UserDB.GetConnection())
            {
                // ToList reads the rows inside the using block while the connection is held. If no
                // rows are found, the grid is left unchanged.
                infos = RISKCOLUMN.Records.Where(x => x.MSGTYPE == riskType).ToList();
            }
            if (infos == null || infos.Count == 0)
            {
                return;
            }
            foreach (var item in infos)
            {
                // Rows with DISPLAYFLAG "1" produce no column; any other value, null included,
                // shows the column.
                if (item.DISPLAYFLAG != "1")
                {
                    DataGridTextColumn column = new DataGridTextColumn();
                    column.Header = item.DISPLAYNAME;
                    // DICTNAME and ALIGNMODE are upper-cased, so a shown row with either field
                    // null throws NullReferenceException.
                    column.Width = GetDefaultWidth(item.DICTNAME.ToUpper());
                    Binding binding = new Binding(item.DICTNAME.ToUpper());
                    binding.Mode = BindingMode.OneWay;
                    if (!string.IsNullOrWhiteSpace(item.DISPLAYFORMAT))
                    {
                        binding.StringFormat = item.DISPLAYFORMAT;
                    }
                    column.Binding = binding;

                    if (!string.IsNullOrWhiteSpace(item.GLOBALCONSTNAME))
                    {
                        // The converter is set on the same Binding object already assigned to the
                        // column, so it still takes effect.
                        binding.Converter = new GlobalConstConverter { GlobalConstName = item.GLOBALCONSTNAME };
                    }

                    System.Windows.Style style = new System.Windows.Style();
                    // GeneralTextBrush is looked up from the application's main window; the
                    // as-cast yields null if that resource is not a SolidColorBrush.
                    System.Windows.Media.SolidColorBrush brush = System.Windows.Application.Current.MainWindow.FindResource("GeneralTextBrush") as System.Windows.Media.SolidColorBrush;
                    style.Setters.Add(new System.Windows.Setter { Property = System.Windows.Controls.TextBlock.ForegroundProperty, Value = brush });
                    if (item.ALIGNMODE.ToUpper() == "LEFT")
                    {
                        style.Setters.Add(new System.Windows.Setter { Property = System.Windows.Controls.TextBlock.TextAlignmentProperty, Value = System.Windows.TextAlignment.Left });
                    }
                    else if (item.ALIGNMODE.ToUpper() == "CENTER")
                    {
                        style.Setters.Add(new System.Windows.Setter { Property = System.Windows.Controls.TextBlock.TextAlignmentProperty, Value = System.Windows.TextAlignment.Center });
                    }
                    else
                    {
                        // Any ALIGNMODE other than LEFT or CENTER, compared case-insensitively
                        // through ToUpper, aligns right.
                        style.Setters.Add(new System.Windows.Setter { Property = System.Windows.Controls.TextBlock.TextAlignmentProperty, Value = System.Windows.TextAlignment.Right });
                    }
                    column.ElementStyle = style;
                    datagrid.Columns.Add(column);
                }
            }
        }

        /// <summary>
        /// Column width for an upper-cased field name: "ACCTID" gives 100, "POSITIONTYPEDESC" gives
        /// 80 and anything else gives 200. For example, "acctId" becomes "ACCTID" in SetDataGrid
        /// and gets 100.
        /// </summary>
        public static double GetDefaultWidth(string dictName)
        {
            if (dictName == "ACCTID")
            {
                return 100;
            }
            else if (dictName == "POSITIONTYPEDESC")
            {
                return 80;
            }
            else
            {
                return 200;
            }
        }
    }
}
