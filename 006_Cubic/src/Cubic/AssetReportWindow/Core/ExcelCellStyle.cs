/*
 * Supplies the fill colour, font size, row height, boldness and horizontal alignment used when
 * writing report cells through EPPlus. Three fixed styles cover type summaries, position headers
 * and assets by default. A static map gives each of four account types its own background colour.
 * Callers ask GetStyle for an account type and get either the mapped style or the default. Every
 * instance is built once during static initialisation and then shared.
 */
using System.Collections.Generic;
using System.Drawing;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace Cubic.AssetReportWindow.Core
{
    public sealed class ExcelCellStyle
    {
        /// <summary>
        /// Keyed by the AccountTypeInfo instances themselves and filled only by the static
        /// constructor. That constructor runs after the field initialisers, so the map already
        /// exists when it is filled.
        /// </summary>
        private readonly static Dictionary<AccountTypeInfo, ExcelCellStyle> StyleMap =
            new Dictionary<AccountTypeInfo, ExcelCellStyle>();

        public readonly static ExcelCellStyle TypeSummaryStyle =
            new ExcelCellStyle(Color.LightYellow, 14, 25, true, ExcelHorizontalAlignment.Left);
        public readonly static ExcelCellStyle DefaultAssetStyle =
            new ExcelCellStyle(Color.White, 12, 20, true, ExcelHorizontalAlignment.Left);
        public readonly static ExcelCellStyle PositionHeaderStyle =
            new ExcelCellStyle(Color.LightGreen, 11, 15, true, ExcelHorizontalAlignment.Center);
        static ExcelCellStyle()
        {
            StyleMap[AccountTypeInfo.SAccount] =
                new ExcelCellStyle(Color.LightBlue, 12, 20, true, ExcelHorizontalAlignment.Left);
            StyleMap[AccountTypeInfo.FAccount] =
                new ExcelCellStyle(Color.LightPink, 12, 20, true, ExcelHorizontalAlignment.Left);
            StyleMap[AccountTypeInfo.CAccount] =
                new ExcelCellStyle(Color.Orange, 12, 20, true, ExcelHorizontalAlignment.Left);
            StyleMap[AccountTypeInfo.OAccount] =
                new ExcelCellStyle(Color.Violet, 12, 20, true, ExcelHorizontalAlignment.Left);
        }

        public static ExcelCellStyle GetStyle(AccountTypeInfo typeinfo)
        {
            ExcelCellStyle style;
            // A null type, or one not among the four mapped types, falls back to
            // DefaultAssetStyle, so callers never receive null.
            return typeinfo == null || !StyleMap.TryGetValue(typeinfo, out style) ? DefaultAssetStyle : style;
        }

        public Color backgroundColor { get; private set; }
        public int fontSize { get; private set; }
        public int rowHeight { get; private set; }
        public bool fontBold { get; private set; }
        /// <summary>
        /// Unlike the other properties, this setter is public. Because instances are shared, a
        /// change here is seen by every caller holding the same style.
        /// </summary>
        public ExcelHorizontalAlignment HorizontalAlignment { get; set; }

        private ExcelCellStyle(Color bg, int fs, int rh, bool fb = true, ExcelHorizontalAlignment horizontalAlignment = ExcelHorizontalAlignment.Center)
        {
            this.backgroundColor = bg;
            this.fontSize = fs;
            this.rowHeight = rh;
            this.fontBold = fb;
            this.HorizontalAlignment = horizontalAlignment;
        }
    }
}
