/*
 * Maps a pair of bound codes to a display name for a multi-binding. The first value picks which
 * GlobalConst table to search, and the second is the key looked up in it. A recognised first code
 * returns the found entry's text, or an empty string if nothing is found. Any other first code
 * passes the second value through unchanged.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows;
using Cubic.GlobalInfo;

namespace Cubic.AccountManage.Converter
{
    [MarkupExtensionReturnType(typeof(IValueConverter))]
    [ValueConversion(typeof(string),typeof(string))]
    class ProductIDToDisplayNameConverter : MarkupExtension, IMultiValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new ProductIDToDisplayNameConverter();
        }

        /// <summary>
        /// Needs at least two bound values, since a shorter array throws IndexOutOfRangeException.
        /// A null in either slot yields an empty string before any lookup.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values[0] == null||values[1]==null)
                return string.Empty;

            string firstCode = values[0].ToString();
            string secondCode=values[1].ToString();
            GlobalConst item = null;

            // For example, values "S" and "X" search the "S_F_productId" table for "X". Values "Q"
            // and "123" match no case and fall through to return "123".
            switch (firstCode)
            {
                case "D":
                    item = GlobalConst.GetGlobalConst("D_F_productId", secondCode);
                    if (item != null)
                        return item.ToString();
                    return string.Empty;
                case "S":
                    item = GlobalConst.GetGlobalConst("S_F_productId", secondCode);
                    if (item != null)
                        return item.ToString();
                    return string.Empty;
                case "Z":
                    item = GlobalConst.GetGlobalConst("Z_F_productId", secondCode);
                    if (item != null)
                        return item.ToString();
                    return string.Empty;
                case "F":
                    item = GlobalConst.GetGlobalConst("F_productId", secondCode);
                    if (item != null)
                        return item.ToString();
                    return string.Empty;
            }

            return secondCode;
        }

        /// <summary>
        /// Conversion is one-way; any attempt to push a value back through this converter throws.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
