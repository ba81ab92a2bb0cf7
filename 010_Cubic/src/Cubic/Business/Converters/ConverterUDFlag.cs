/*
 * Reduces a bound number or numeric string to "U" when it is above zero, "D" when below zero and
 * "A" otherwise. The assembly attribute below lets XAML reach every converter in this namespace
 * through one XML namespace.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using QuadeRia.Common;
using QuadeRia.Common.Utils;

// XAML that other parts load at run time names these converters as business:X.
[assembly: XmlnsDefinition("http://www.torvalix.com/GUI/Business", "Cubic.Business.Converters")]

namespace Cubic.Business.Converters
{
    /// <summary>
    /// 价格升降符号转换器
    /// </summary>
    public class ConverterUDFlag : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new ConverterUDFlag();
        }

        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                // Null leaves the target unset. Every other unusable input, such as a reference
                // object or a non-numeric string, falls back to "A".
                return DependencyProperty.UnsetValue;
            }

            string result = "A";
            double price = 0.0;
            if ((!(value is string) && !value.GetType().IsValueType))
            {
                return result;
            }
            if (value is string)
            {
                if (!double.TryParse(value as string, out price))
                {
                    return result;
                }
            }
            else
            {
                price = System.Convert.ToDouble(value);
            }

            // The comparisons use ExDouble rather than the plain double operators. For example,
            // "-1.5" parses to -1.5 and yields "D".
            if ((ExDouble)price > 0d)
            {
                result = "U";
            }
            else if ((ExDouble)price < 0d)
            {
                result = "D";
            }
            else
            {
                result = "A";
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
