/*
 * Shows tracking-analysis chart data supplied through the ChartData dependency property and
 * exports its items to an Excel workbook. The constructor loads the XAML markup and then creates
 * the export command, which can only run while ChartData has at least one item. On execution the
 * user picks a target file. The code writes one worksheet with a header row and then one row of
 * formatted text per item, saves the package into the chosen file, and shows a confirmation
 * message.
 */
using System.Collections.Generic;
using System;
using System.Windows.Controls;
using System.Windows;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using Cubic.CombinQuotationWindow.Models;
using Cubic.Wizard;
using Microsoft.Win32;
using OfficeOpenXml;
using System.IO;

namespace Cubic.CombinQuotationWindow
{
    /// <summary>
    /// ReferenceInfo.xaml 的交互逻辑
    /// </summary>
    public class ReferenceInfo : WindowBase
    {
        /// <summary>
        /// Header texts for row 1 of the export. Their order must match the order of the per-item
        /// values built in exportToExcel, because both are written by position into columns 1 to n.
        /// </summary>
        private static string[] _exportColumnHeaders = new[]
        {
"日期",
"组合价格",
"指数价格",
"价格偏差",
"价格偏差率(%)",
"组合涨跌(%)",
"指数涨跌(%)",
"涨跌偏差(%)",
"涨跌偏差率(%)"
        };

        /// <summary>
        /// Binds two-way by default and is journaled. Changes are routed through ControlBase's
        /// default property-changed callback.
        /// </summary>
        public static readonly DependencyProperty ChartDataProperty =
            DependencyProperty.Register("ChartData",
            typeof(TrackingAnalysisChartData), typeof(ReferenceInfo),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// The constructor assigns a DelegateCommand here, so replacing this value also replaces
        /// the export behaviour.
        /// </summary>
        public static readonly DependencyProperty ExportToExcelCommandProperty =
            DependencyProperty.Register("ExportToExcelCommand", typeof(System.Windows.Input.ICommand), typeof(ReferenceInfo),
                new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        public ReferenceInfo()
        {
            // Loads the markup for this instance from a relative URI resolved by XamlHelper.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("ReferenceInfo.xaml", UriKind.Relative));

            initCommands();
        }

        private void initCommands()
        {
            // canExportToExcel serves as the can-execute check, so the command is disabled while
            // there is nothing to export.
            ExportToExcelCommand = new DelegateCommand(exportToExcel, canExportToExcel);
        }

        private void exportToExcel()
        {
            // The default file name ends with the current date as yyyyMMdd and the time as HHmmss,
            // joined by an underscore, so repeated exports get distinct names.
            SaveFileDialog sd = new SaveFileDialog()
            {
                InitialDirectory = @"C:\",
                Title = "请选择您要导出文件的位置",
                DefaultExt = "xlsx",
                FileName = string.Format("参考数据_{0}_{1}",
                    DateTime.Now.ToString("yyyyMMdd"),
                    DateTime.Now.ToString("HHmmss")),
                Filter = "Excel(*.xlsx;*.xls)文件|*.xlsx;*.xls",
                AddExtension = true
            };

            bool? result = sd.ShowDialog();
            // Continues only when the dialog result is true. A cancelled dialog returns false or
            // null, and nothing is written.
            if (result.GetValueOrDefault() && sd.ValidateNames)
            {
                // FileMode.Create overwrites an existing file with the same name. The package is
                // saved into this stream rather than to a path.
                using (var fsFile = new FileStream(sd.FileName, FileMode.Create))
                {
                    using (var package = new ExcelPackage())
                    {
                        var ws = package.Workbook.Worksheets.Add("参考信息");

                        // Worksheet cells are 1-based, so header i goes into column i, and the
                        // array is read at i - 1.
                        for (int i = 1; i <= _exportColumnHeaders.Length; i++)
                        {
                            ws.Cells[1, i].Value = _exportColumnHeaders[i - 1];
                        }
                        int row = 2;
                        foreach (var item in ChartData.Items)
                        {
                            // Values are stored as formatted strings, not numbers. N2 gives two
                            // decimals with group separators, and P2 multiplies by 100 and adds a
                            // percent sign, so 0.0123 becomes about "1.23%". Null rates become
                            // empty cells.
                            List<string> stringDatas = new List<string>()
                            {
                                item.DateTime.ToLongDateString(),
                                item.Price.ToString("N2"),
                                item.IndexPrice.ToString("N2"),
                                item.DifferenceOfPrice.ToString("N2"),
                                item.DifferenceRateOfPrice.HasValue
                                    ? item.DifferenceRateOfPrice.Value.ToString("P2")
                                    : string.Empty,
                                item.DiffRate.ToString("P2"),
                                item.IndexDiffRate.ToString("P2"),
                                item.DifferenceOfDiffRate.ToString("P2"),
                                item.DifferenceRateOfDiffRate.HasValue
                                    ? item.DifferenceRateOfDiffRate.Value.ToString("P2")
                                    : string.Empty
                            };
                            for (int i = 1; i <= stringDatas.Count; i++)
                            {
                                ws.Cells[row, i].Value = stringDatas[i - 1];
                            }
                            row++;
                        }
                        package.SaveAs(fsFile);
                    }
                }

                // Runs after both using blocks have closed the package and the file, with the main
                // window as owner.
                MessageBox.Show(Application.Current.MainWindow, "数据导出成功。",
                    Caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Returns false for null ChartData, null Items or an empty Items list, and true otherwise.
        /// </summary>
        private bool canExportToExcel()
        {
            if (ChartData == null
                || ChartData.Items == null
                || ChartData.Items.Count == 0)
            {
                return false;
            }
            return true;
        }

        public TrackingAnalysisChartData ChartData
        {
            get { return (TrackingAnalysisChartData)GetValue(ChartDataProperty); }
            set { SetValue(ChartDataProperty, value); }
        }
        public event PropertyChangedHandler ChartDataChanged;

        public System.Windows.Input.ICommand ExportToExcelCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(ExportToExcelCommandProperty); }
            set { SetValue(ExportToExcelCommandProperty, value); }
        }
    }
}
