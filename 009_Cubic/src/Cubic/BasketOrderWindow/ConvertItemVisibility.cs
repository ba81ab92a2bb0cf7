/*
 * Shows an element only when the bound value's string form is one of the entries in the converter
 * parameter, where entries are separated by '^'; a missing value or parameter collapses it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Cubic.BasketOrderWindow
{
    public class ConvertItemVisibility : MarkupExtension, IValueConverter
    {
        public ConvertItemVisibility() { }
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new ConvertItemVisibility();
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility ret = Visibility.Collapsed;
            if (value != null && parameter != null)
            {
                // For example, parameter "0^2" with value 2 gives Visible, while value 1 gives
                // Collapsed; matching is exact and case-sensitive.
                string[] vlist = parameter.ToString().Split('^');
                if (vlist != null)
                {
                    ret = vlist.Contains(value.ToString()) ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            return ret;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
