/* ExcelHelper:
 *   设置行列样式(SetRangeStyle)
 *   设置行列分组(WorkWithGroups)
 */
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace Cubic.AssetReportWindow.Core
{
    internal static class ExcelHelper
    {
        /// <summary>
        /// 设置样式
        /// </summary>
        /// <param name="sheet">需修改的Sheet</param>
        /// <param name="sRow">起始行坐标</param>
        /// <param name="sCol">起始列坐标</param>
        /// <param name="eRow">终止行坐标</param>
        /// <param name="eCol">终止列坐标</param>
        /// <param name="cellstyle">样式</param>
        internal static void SetRangeStyle(ExcelWorksheet sheet, int sRow, int sCol, int eRow, int eCol, ExcelCellStyle cellstyle)
        {
            if (cellstyle == null)
            {
                throw new System.ArgumentNullException("cellstyle");
            }

            // Rows and columns are inclusive at both ends, and bold text with a solid fill is
            // always applied, whatever cellstyle holds.
            ExcelStyle styleHeader = sheet.Cells[sRow, sCol, eRow, eCol].Style;
            styleHeader.Font.Bold = true;
            // The solid pattern must be set before the background colour, because EPPlus rejects a
            // fill colour when no pattern type is set.
            styleHeader.Fill.PatternType = ExcelFillStyle.Solid;
            //background color
            styleHeader.Fill.BackgroundColor.SetColor(cellstyle.backgroundColor);
            //alignment
            styleHeader.HorizontalAlignment = cellstyle.HorizontalAlignment;
            //font size
            styleHeader.Font.Size = cellstyle.fontSize;
            //height
            for (int i = sRow; i <= eRow; i++)
                sheet.Row(i).Height = cellstyle.rowHeight;
        }

        /// <summary>
        /// 设置分组
        /// </summary>
        /// <param name="sheet">需修改的Sheet</param>
        /// <param name="bRow">起始行坐标</param>
        /// <param name="eRow">终止行坐标</param>
        /// <param name="Level">分组等级</param>
        internal static void WorkWithGroups(ExcelWorksheet sheet, int bRow, int eRow, int Level)
        {
            sheet.OutLineApplyStyle = false;
            // The summary row is placed below each group, so the collapse control sits after the
            // grouped rows.
            sheet.OutLineSummaryBelow = true;
            // Each row in the inclusive range gets the same level and is marked collapsed; for
            // example, bRow 3, eRow 5 and Level 1 put rows 3 to 5 into one level-1 group.
            for (int i = bRow; i <= eRow; i++)
            {
                sheet.Row(i).OutlineLevel = Level;
                sheet.Row(i).Collapsed = true;
            }
        }
    }
}
