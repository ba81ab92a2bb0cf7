/*
 * Shortens positive long values for display by keeping only their last eleven decimal digits;
 * everything else binds as null.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace Cubic.BasketOrderWindow
{
    public class ConvertNum2short : MarkupExtension, IValueConverter
    {
        public ConvertNum2short() { }
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new ConvertNum2short();
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            long? ret = null;
            // Only a boxed long passes this check, so an int or a string yields null, as do zero
            // and negatives.
            if (value != null && value is long)
            {
                long tmp = (long)value;
                if (tmp > 0)
                {
                    // Example: 123456789012345 becomes 56789012345.
                    ret = tmp % 100000000000;
                }
            }
            return ret;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is handed back unchanged.
            return value;
        }
    }
}
