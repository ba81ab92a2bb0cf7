/*
 * Turns an order type code into a Chinese display label for one-way WPF bindings. ProvideValue
 * returns a new converter, so the class can be used directly as a markup extension in XAML.
 * ConvertBack throws NotSupportedException, so it cannot serve two-way bindings.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace PairsTradingWindow.Converter
{
    class OrderTypeToDisplayConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new OrderTypeToDisplayConverter();
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null and any code not listed below both show as an empty string.
            if (value == null)
            {
                return string.Empty;
            }
            // Matching is done on ToString(), so any value whose text is one of these codes is
            // converted.
            switch (value.ToString())
            {
                case "00":
                    return "普通";
                case "10":
                    return "信用";
                case "11":
                    return "融资";
                case "12":
                    return "融券";
                case "13":
                    return "买券还券";
                case "14":
                    return "卖券还款";
                default:
                    return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
