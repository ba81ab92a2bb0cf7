/*
 * Makes an element visible only when the bound value is a char equal to 'O', 'C' or 'A'. Every
 * other value, including null and strings such as "O", collapses it.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using QuadeRia.Common.Utils;
using QuadeRia.Common.Converters;
using QuadeRia.Common.Helpers;
using Cubic.Trade;
using Cubic.Account;

namespace Cubic.Business.Converters
{
    public class ConverterOCFlagToVisibility : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new ConverterOCFlagToVisibility();
        }

        public ConverterOCFlagToVisibility()
        {
        }

        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value is char)
            {
                char flag = (char)value;
                // The comparison is case-sensitive, so 'o' collapses. Collapsed rather than Hidden
                // means the element also gives up its layout space.
                if (flag == 'O' || flag == 'C' || flag == 'A')
                {
                    return Visibility.Visible;
                }
            }

            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
