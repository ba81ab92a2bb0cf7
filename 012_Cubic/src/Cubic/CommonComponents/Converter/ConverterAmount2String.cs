/*
 * Formats an integer amount as text. Values of 10,000 or more become whole units of ten thousand
 * followed by 万, and smaller values get group separators. Null, or text that is not an int, gives
 * DependencyProperty.UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Cubic.CommonComponents.Converter
{
    public class ConverterAmount2String : MarkupExtension, IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object ret = DependencyProperty.UnsetValue;
            if (value == null)
            {
                return ret;
            }

            int intValue = -1;
            // Works on value.ToString(), so "12.5" or a number outside int range fails to parse.
            if (int.TryParse(value.ToString(), out intValue))
            {
                if (intValue >= 10000)
                {
                    // Integer division truncates, so 25,999 gives "2万". Negative values take the
                    // else branch, which formats with the current culture.
                    ret = string.Format("{0}万", (intValue / 10000));
                }
                else
                {
                    ret = string.Format("{0:N0}", intValue);
                }
            }
            
            return ret;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new ConverterAmount2String();
        }
    }
}
