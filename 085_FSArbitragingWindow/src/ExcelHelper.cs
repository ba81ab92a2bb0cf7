/*
 * Exports arbitrage data to .xlsx files with EPPlus: SaveToExcel writes a list of arbitrage
 * records as one flat table, and SaveDetailsToExcel lays out one arbitrage's summary line, futures
 * holdings and stock holdings as stacked blocks on a single sheet. Both open the target path with
 * FileMode.Create, build the workbook in memory and write it into that stream with SaveAs before
 * either using block closes. The private SetBorder and SetCellAlignment helpers style one row over
 * an inclusive column range and are used only by the detail export.
 */
using QuadeRia.Common.Collections.ObjectModel;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Windows;

namespace FSArbitragingWindow
{
    internal static class ExcelHelper
    {
        /// <summary>
        /// 列表导出excel
        /// </summary>
        /// <param name="excelpath">excel路径</param>
        /// <param name="dl">套利列表</param>
        internal static void SaveToExcel(string excelpath, ObservableCollection<FSArbitraging> dl)
        {
            // FileMode.Create creates the file or truncates an existing one right away, and the
            // workbook only reaches disk when SaveAs runs. An exception while filling cells skips
            // both SaveAs and the success message, which appears only after both using blocks have
            // disposed normally.
            using (var fs = new FileStream(excelpath, FileMode.Create))
            using (var package = new ExcelPackage())
            {
                // EPPlus addresses cells as [row, column] starting at 1, so row 1 holds these 25
                // headings and data starts at row 2.
                var worksheet = package.Workbook.Worksheets.Add("套利列表");
                //添加头部
                worksheet.Cells[1, 1].Value = "期货帐号";
                worksheet.Cells[1, 2].Value = "现货帐号";
                worksheet.Cells[1, 3].Value = "套利序号";
                worksheet.Cells[1, 4].Value = "套利状态";
                worksheet.Cells[1, 5].Value = "现货组合";
                worksheet.Cells[1, 6].Value = "期货合约";
                worksheet.Cells[1, 7].Value = "开仓时间";
                worksheet.Cells[1, 8].Value = "平仓时间";
                worksheet.Cells[1, 9].Value = "预期收益";
                worksheet.Cells[1, 10].Value = "预期年化收益率(%)";
                worksheet.Cells[1, 11].Value = "实时盈亏";
                worksheet.Cells[1, 12].Value = "实时年化收益率(%)";
                worksheet.Cells[1, 13].Value = "期货浮盈";
                worksheet.Cells[1, 14].Value = "现货浮盈";
                worksheet.Cells[1, 15].Value = "期货已实现盈亏";
                worksheet.Cells[1, 16].Value = "现货已实现盈亏";
                worksheet.Cells[1, 17].Value = "套利份数";
                worksheet.Cells[1, 18].Value = "对应合约手数";
                worksheet.Cells[1, 19].Value = "合约持仓数";
                worksheet.Cells[1, 20].Value = "现货需补足";
                worksheet.Cells[1, 21].Value = "现货零股";
                worksheet.Cells[1, 22].Value = "期货开仓";
                worksheet.Cells[1, 23].Value = "期货平仓";
                worksheet.Cells[1, 24].Value = "现货买入";
                worksheet.Cells[1, 25].Value = "现货卖出";

                // 设置样式 ---文本格式
                worksheet.Column(1).Style.Numberformat.Format = "@";
                // Together with column 1 above, columns 1, 2, 7 and 8 get the text format "@".
                // They receive account IDs and timestamps already turned into strings, and the
                // format keeps Excel from reading them as numbers or dates when they are edited.
                worksheet.Column(2).Style.Numberformat.Format = "@";
                worksheet.Column(7).Style.Numberformat.Format = "@";
                worksheet.Column(8).Style.Numberformat.Format = "@";



                //添加值
                var rowIndex = 0;
                // Each record becomes row rowIndex + 2, skipping the heading row: the first record
                // (rowIndex 0) goes to row 2, the third to row 4. An empty collection yields a
                // sheet with headings only.
                foreach (var item in dl)
                {
                    worksheet.Cells[rowIndex + 2, 1].Value = item.FutureAcctId;
                    worksheet.Cells[rowIndex + 2, 2].Value = item.StockAcctId;
                    // The arbitrage number is stored as a string, so the cell holds text rather
                    // than a number.
                    worksheet.Cells[rowIndex + 2, 3].Value = item.ArbitrageNo.ToString();
                    // Status codes are stored as the display text that TransGlobalConstById
                    // returns for the category "F_S_ArbitrageStatus" and the code's ToString
                    // value, not as the raw code.
                    worksheet.Cells[rowIndex + 2, 4].Value = Cubic.GlobalInfo.GlobalConst.TransGlobalConstById("F_S_ArbitrageStatus", item.ArbitrageStatus.ToString());
                    worksheet.Cells[rowIndex + 2, 5].Value = item.BasketName;
                    worksheet.Cells[rowIndex + 2, 6].Value = item.FutureStkId;
                    // A null open or close time is written as an empty string; otherwise the time
                    // is formatted to the second and stored as text in the text-formatted column.
                    worksheet.Cells[rowIndex + 2, 7].Value = item.CreateTime == null ? "" : item.CreateTime.Value.ToString("yyyy-MM-dd HH:mm:ss");
                    worksheet.Cells[rowIndex + 2, 8].Value = item.CloseBeginTime == null ? "" : item.CloseBeginTime.Value.ToString("yyyy-MM-dd HH:mm:ss");
                    // The money, rate and quantity columns receive raw values with no number
                    // format, so Excel shows them in General format.
                    worksheet.Cells[rowIndex + 2, 9].Value = item.ExpectedIncome;
                    worksheet.Cells[rowIndex + 2, 10].Value = item.ExpectedAnnualIncomeRate;
                    worksheet.Cells[rowIndex + 2, 11].Value = item.RealTimePL;
                    worksheet.Cells[rowIndex + 2, 12].Value = item.FactAnnualIncomeRate;
                    worksheet.Cells[rowIndex + 2, 13].Value = item.FutureGains;
                    worksheet.Cells[rowIndex + 2, 14].Value = item.StockGains;
                    worksheet.Cells[rowIndex + 2, 15].Value = item.FutureRealGains;
                    worksheet.Cells[rowIndex + 2, 16].Value = item.StockRealGains;
                    worksheet.Cells[rowIndex + 2, 17].Value = item.OrderQty;
                    worksheet.Cells[rowIndex + 2, 18].Value = item.ConvertQty;
                    worksheet.Cells[rowIndex + 2, 19].Value = item.FutureQty;
                    worksheet.Cells[rowIndex + 2, 20].Value = item.StockFillCount;
                    worksheet.Cells[rowIndex + 2, 21].Value = item.StockZeroCount;
                    worksheet.Cells[rowIndex + 2, 22].Value = Cubic.GlobalInfo.GlobalConst.TransGlobalConstById("F_S_OrderStatus", item.FutOpenStatus.ToString());
                    worksheet.Cells[rowIndex + 2, 23].Value = Cubic.GlobalInfo.GlobalConst.TransGlobalConstById("F_S_OrderStatus", item.FutCloseStatus.ToString());
                    worksheet.Cells[rowIndex + 2, 24].Value = Cubic.GlobalInfo.GlobalConst.TransGlobalConstById("F_S_OrderStatus", item.StkBuyStatus.ToString());
                    worksheet.Cells[rowIndex + 2, 25].Value = Cubic.GlobalInfo.GlobalConst.TransGlobalConstById("F_S_OrderStatus", item.StkSellStatus.ToString());
                    rowIndex++;
                }
                package.SaveAs(fs);
            }
            //完成提示
            MessageBox.Show("导出成功！", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// 导出详情
        /// </summary>
        /// <param name="excelPath">excel路径</param>
        /// <param name="arbiNo">套利序号</param>
        /// <param name="groupName">组合名称</param>
        /// <param name="convertQty">对应合约手数</param>
        /// <param name="orderQty">开仓份数</param>
        /// <param name="stockHoldings">现货持仓集合</param>
        /// <param name="futureHoldings">期货持仓集合</param>
        internal static void SaveDetailsToExcel(string excelPath, int arbiNo, string groupName, long convertQty, long orderQty, ManualSortedObservableCollection<FSArbStockHolding> stockHoldings, ObservableCollection<FSArbFutureHolding> futureHoldings)
        {
            // FileMode.Create behaves as it does in SaveToExcel, but no message is shown
            // afterwards, so any prompt is up to the caller.
            using (var fs = new FileStream(excelPath, FileMode.Create))
            using (var package = new ExcelPackage())
            {
                // Layout: row 1 summary, row 2 empty, row 3 futures heading, futures rows from row
                // 4, one empty row, the stock heading, then stock rows. Both tables share columns,
                // so column widths and the frozen area apply to both.
                var worksheet = package.Workbook.Worksheets.Add("持仓明细");
                //颜色
                var redColor = Color.FromArgb(0xff, 0x00, 0x00);
                // The three-argument Color.FromArgb takes red, green and blue with full opacity.
                // redColor and greenColor mark profit and loss signs, bColor and fColor style
                // heading rows, and blueColor and orginalColor mark positive and negative stock
                // holding deviations.
                var greenColor = Color.FromArgb(0x00, 0xff, 0x00);
                var bColor = Color.FromArgb(0x00, 0x1A, 0x45); //表头底色
                var fColor = Color.FromArgb(0xF5, 0xF5, 0xFF); //表头文本色
                var blueColor = Color.FromArgb(0x35, 0xa9, 0xed);
                var orginalColor = Color.FromArgb(0xf1, 0x69, 0x21);

                //添加头部
                worksheet.Cells[1, 1].Value = "套利序号：";
                worksheet.Cells[1, 2].Value = arbiNo;
                worksheet.Cells[1, 3].Value = "组合：";
                worksheet.Cells[1, 4].Value = groupName;
                worksheet.Cells[1, 5].Value = "对应合约手数：";
                worksheet.Cells[1, 6].Value = convertQty;
                worksheet.Cells[1, 7].Value = "开仓份数：";
                worksheet.Cells[1, 8].Value = orderQty;
                // The summary row is boxed and coloured like the table headings but keeps default
                // alignment, because SetCellAlignment is not called for it.
                SetBorder(worksheet, 1, 1, 8);
                worksheet.Cells[1, 1, 1, 8].Style.Font.Color.SetColor(fColor);
                worksheet.Cells[1, 1, 1, 8].Style.Fill.PatternType = ExcelFillStyle.Solid;
                worksheet.Cells[1, 1, 1, 8].Style.Fill.BackgroundColor.SetColor(bColor);



                #region 期货
                //添加表头
                worksheet.Cells[3, 1].Value = "序号";
                worksheet.Cells[3, 2].Value = "合约代码";
                worksheet.Cells[3, 3].Value = "合约名称";
                worksheet.Cells[3, 4].Value = "持仓数量";
                worksheet.Cells[3, 5].Value = "持仓市值";
                worksheet.Cells[3, 6].Value = "保证金占用";
                worksheet.Cells[3, 7].Value = "成本点数";
                worksheet.Cells[3, 8].Value = "最新点数";
                worksheet.Cells[3, 9].Value = "浮动盈亏";
                worksheet.Cells[3, 10].Value = "已实现盈亏";
                worksheet.Cells[3, 11].Value = "累计开仓费用";
                worksheet.Cells[3, 12].Value = "累计平仓费用";
                SetBorder(worksheet, 3, 1, 12);
                SetCellAlignment(worksheet, 3, 1, 12);
                worksheet.Cells[3, 1, 3, 12].Style.Font.Color.SetColor(fColor);
                worksheet.Cells[3, 1, 3, 12].Style.Fill.PatternType = ExcelFillStyle.Solid;
                worksheet.Cells[3, 1, 3, 12].Style.Fill.BackgroundColor.SetColor(bColor);

                //填充表身
                var i = 4; // 行数计数器
                // i is the next sheet row to write. With two futures rows, they land on rows 4 and
                // 5 and i ends at 6, the first empty row after the table.
                foreach (var item in futureHoldings)
                {
                    worksheet.Cells[i, 1].Value = item.No;
                    worksheet.Cells[i, 2].Value = item.StkId;
                    worksheet.Cells[i, 3].Value = item.Name;
                    // A row whose No is "合计" is treated as the total line: its quantity, cost
                    // points and latest points cells are left empty, while the value columns are
                    // still filled.
                    if (item.No != "合计")
                    {
                        worksheet.Cells[i, 4].Value = item.CurrentQty;
                    }
                    worksheet.Cells[i, 5].Value = item.MarketValue;
                    worksheet.Cells[i, 6].Value = item.Despoit;
                    if (item.No != "合计")
                    {
                        worksheet.Cells[i, 7].Value = item.FutureCostPrice;
                        worksheet.Cells[i, 8].Value = item.NewPrice;
                    }
                    worksheet.Cells[i, 9].Value = item.FloatFL;
                    // Positive floating profit is drawn in red and negative in green, while zero
                    // keeps the default font colour. Realized profit below follows the same rule.
                    if (item.FloatFL > 0)
                    {
                        worksheet.Cells[i, 9].Style.Font.Color.SetColor(redColor);
                    }
                    else if (item.FloatFL < 0)
                    {
                        worksheet.Cells[i, 9].Style.Font.Color.SetColor(greenColor);
                    }

                    worksheet.Cells[i, 10].Value = item.RealizedIncome;
                    if (item.RealizedIncome > 0)
                    {
                        worksheet.Cells[i, 10].Style.Font.Color.SetColor(redColor);
                    }
                    else if (item.RealizedIncome < 0)
                    {
                        worksheet.Cells[i, 10].Style.Font.Color.SetColor(greenColor);
                    }
                    worksheet.Cells[i, 11].Value = item.TotalOpenFee;
                    worksheet.Cells[i, 12].Value = item.TotalCloseFee;
                    // Every cell of the row gets its own thin box and right alignment, so borders
                    // appear only where rows were written.
                    SetBorder(worksheet, i, 1, 12);
                    SetCellAlignment(worksheet, i, 1, 12, ExcelHorizontalAlignment.Right);
                    i++;
                }
                // 设置数字样式
                worksheet.Cells[4, 4, i, 4].Style.Numberformat.Format = "#,##0";
                // Together with the column-4 format above, these formats run from row 4 through i,
                // one row past the last futures row. Quantity uses thousands separators with no
                // decimals, and market value, margin and latest points (5, 6, 8) use one decimal.
                // Columns 9 to 12 use two decimals, while column 7, cost points, keeps General.
                worksheet.Cells[4, 5, i, 6].Style.Numberformat.Format = "#,##0.0";
                worksheet.Cells[4, 8, i, 8].Style.Numberformat.Format = "#,##0.0";
                worksheet.Cells[4, 9, i, 12].Style.Numberformat.Format = "#,##0.00";
                #endregion

                #region 现货
                //留空一行
                i += 1;
                // After the futures loop, i already points at an empty row, and the extra step
                // leaves it blank. With two futures rows, row 6 stays empty and the stock heading
                // goes to row 7. With no futures rows, row 4 is empty and the heading is row 5.
                var headerRow = i;
                //添加表头
                worksheet.Cells[i, 1].Value = "序号";
                worksheet.Cells[i, 2].Value = "证券代码";
                worksheet.Cells[i, 3].Value = "证券名称";
                worksheet.Cells[i, 4].Value = "目标数量";
                worksheet.Cells[i, 5].Value = "持仓数量";
                worksheet.Cells[i, 6].Value = "可卖数量";
                worksheet.Cells[i, 7].Value = "持仓偏差";
                worksheet.Cells[i, 8].Value = "持仓市值";
                worksheet.Cells[i, 9].Value = "持仓成本";
                worksheet.Cells[i, 10].Value = "成本价格";
                worksheet.Cells[i, 11].Value = "最新价格";
                worksheet.Cells[i, 12].Value = "浮动盈亏";
                worksheet.Cells[i, 13].Value = "已实现盈亏";
                worksheet.Cells[i, 14].Value = "累计买入费用";
                worksheet.Cells[i, 15].Value = "累计卖出费用";
                SetBorder(worksheet, i, 1, 15);
                SetCellAlignment(worksheet, i, 1, 15);
                worksheet.Cells[i, 1, i, 15].Style.Font.Color.SetColor(fColor);
                worksheet.Cells[i, 1, i, 15].Style.Fill.PatternType = ExcelFillStyle.Solid;
                worksheet.Cells[i, 1, i, 15].Style.Fill.BackgroundColor.SetColor(bColor);

                //填充表身
                i += 1; // 行数计数器
                // Stock rows start right below the heading, and i again ends one past the last
                // written row.
                foreach (var item in stockHoldings)
                {
                    worksheet.Cells[i, 1].Value = item.No;
                    worksheet.Cells[i, 2].Value = item.StkId;
                    worksheet.Cells[i, 3].Value = item.Name;
                    // For the "合计" total line, target, held and sellable quantities are left
                    // empty.
                    if (item.No != "合计")
                    {
                        worksheet.Cells[i, 4].Value = item.ShouldQty;
                        worksheet.Cells[i, 5].Value = item.CurrentQty;
                        worksheet.Cells[i, 6].Value = item.SellQty;
                    }
                    // Column 7 shows a dash for the total line and for a zero deviation. Any other
                    // deviation is written as a number, in blueColor when positive and
                    // orginalColor when negative.
                    if (item.No == "合计")
                    {
                        worksheet.Cells[i, 7].Value = "—";
                    }
                    else
                    {
                        if (item.DiffQty == 0)
                        {
                            worksheet.Cells[i, 7].Value = "—";
                        }
                        else
                        {
                            worksheet.Cells[i, 7].Value = item.DiffQty;
                            if (item.DiffQty > 0)
                            {
                                worksheet.Cells[i, 7].Style.Font.Color.SetColor(blueColor);
                            }
                            else if (item.DiffQty < 0)
                            {
                                worksheet.Cells[i, 7].Style.Font.Color.SetColor(orginalColor);
                            }
                        }
                    }
                    worksheet.Cells[i, 8].Value = item.MarketValue;
                    worksheet.Cells[i, 9].Value = item.PositionAmt;
                    if (item.No != "合计")
                    {
                        worksheet.Cells[i, 10].Value = item.CostPrice;
                        worksheet.Cells[i, 11].Value = item.NewPrice;
                    }

                    // Same sign colouring as the futures table: red for positive, green for
                    // negative, default for zero.
                    worksheet.Cells[i, 12].Value = item.FloatFL;
                    if (item.FloatFL > 0)
                    {
                        worksheet.Cells[i, 12].Style.Font.Color.SetColor(redColor);
                    }
                    else if (item.FloatFL < 0)
                    {
                        worksheet.Cells[i, 12].Style.Font.Color.SetColor(greenColor);
                    }
                    worksheet.Cells[i, 13].Value = item.RealizedIncome;
                    if (item.RealizedIncome > 0)
                    {
                        worksheet.Cells[i, 13].Style.Font.Color.SetColor(redColor);
                    }
                    else if (item.RealizedIncome < 0)
                    {
                        worksheet.Cells[i, 13].Style.Font.Color.SetColor(greenColor);
                    }
                    worksheet.Cells[i, 14].Value = item.TotalBuyFee;
                    worksheet.Cells[i, 15].Value = item.TotalSellFee;
                    SetBorder(worksheet, i, 1, 15);
                    SetCellAlignment(worksheet, i, 1, 15, ExcelHorizontalAlignment.Right);
                    i++;
                }
                // 设置数字样式
                worksheet.Cells[headerRow + 1, 4, i, 7].Style.Numberformat.Format = "#,##0";
                // With the quantity format above, these formats cover rows headerRow + 1 through
                // i. Quantities and deviation (4 to 7) are whole numbers with separators, and dash
                // cells stay text. Cost and latest price (10, 11) get three decimals, and value,
                // cost, profit and fee columns (8, 9, 12 to 15) get two.
                worksheet.Cells[headerRow + 1, 10, i, 11].Style.Numberformat.Format = "#,##0.000";
                worksheet.Cells[headerRow + 1, 8, i, 9].Style.Numberformat.Format = "#,##0.00";
                worksheet.Cells[headerRow + 1, 12, i, 15].Style.Numberformat.Format = "#,##0.00";
                #endregion

                //设置列宽
                worksheet.Column(1).Width = 12;
                // Widths are set once for columns 1 to 15, including column 1 above, and serve
                // both tables because they share columns; fifteen columns cover the wider stock
                // table.
                worksheet.Column(2).Width = 12;
                worksheet.Column(3).Width = 15;
                worksheet.Column(4).Width = 15;
                worksheet.Column(5).Width = 16;
                worksheet.Column(6).Width = 15;
                worksheet.Column(7).Width = 12;
                worksheet.Column(8).Width = 18;
                worksheet.Column(9).Width = 18;
                worksheet.Column(10).Width = 15;
                worksheet.Column(11).Width = 15;
                worksheet.Column(12).Width = 15;
                worksheet.Column(13).Width = 15;
                worksheet.Column(14).Width = 15;
                worksheet.Column(15).Width = 15;
                //冻结表头
                var freezeRow = futureHoldings.Count + 7;  // 找到冻结的行
                // freezeRow is the futures count plus 7, and FreezePanes keeps every row above it
                // and columns 1 to 3 in place while scrolling. With two futures rows, freezeRow is
                // 9, fixing rows 1 to 8 and columns A to C.
                worksheet.View.FreezePanes(freezeRow, 4);  // 从该行第4列冻结
                package.SaveAs(fs);
            }
        }

        /// <summary>
        /// 设置表格边框
        /// </summary>
        /// <param name="workSheet">sheet表</param>
        /// <param name="row">行</param>
        /// <param name="startCol">起始列</param>
        /// <param name="endCol">结束列</param>
        private static void SetBorder(ExcelWorksheet workSheet, int row, int startCol, int endCol)
        {
            // Loops from startCol to endCol inclusive and boxes each cell separately with a thin
            // border in one fixed colour. A start column past the end column does nothing.
            for (int i = startCol; i <= endCol; i++)
            {
                workSheet.Cells[row, i].Style.Border.BorderAround(ExcelBorderStyle.Thin, Color.FromArgb(0x47, 0x41, 0x41));
            }
        }
        /// <summary>
        /// 设置对齐方式
        /// </summary>
        /// <param name="workSheet">表格</param>
        /// <param name="row">行</param>
        /// <param name="startCol">起始列</param>
        /// <param name="endCol">终止列</param>
        /// <param name="hAlign">水平对齐</param>
        private static void SetCellAlignment(ExcelWorksheet workSheet, int row, int startCol, int endCol, ExcelHorizontalAlignment hAlign = ExcelHorizontalAlignment.Center)
        {
            // Sets the horizontal alignment of each cell from startCol to endCol inclusive;
            // without an hAlign argument the cells are centred.
            for (int i = startCol; i <= endCol; i++)
            {
                workSheet.Cells[row, i].Style.HorizontalAlignment = hAlign;
            }
        }
    }
}
