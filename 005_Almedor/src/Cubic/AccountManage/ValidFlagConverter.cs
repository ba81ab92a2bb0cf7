/*
 * Renders a one-character flag as status text: 'Y' gives "通过" and every other character gives
 * "未通过".
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows;

namespace Cubic.AccountManage
{
    [MarkupExtensionReturnType(typeof(IValueConverter))]
    [ValueConversion(typeof(Char), typeof(string))]
    public class ValidFlagConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new ValidFlagConverter();
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed char, so null or a string throws. The comparison is
            // case-sensitive, so 'y' does not count as 'Y'.
            char c = (char)value;
            if (c == 'Y')
                return "通过";
            else
                return "未通过";
        }

        /// <summary>
        /// Display only; converting back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
