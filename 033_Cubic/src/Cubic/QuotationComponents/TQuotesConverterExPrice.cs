/*
 * Formats an option quote row's exercise price as text for WPF bindings. The number of decimals
 * comes from the row's call symbol, or from its put symbol when there is no call. As a markup
 * extension it can be named inline in XAML, and each use gets a new instance.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows;
using System.Globalization;
using System.Windows.Markup;
using Cubic.Quotation;

namespace Cubic.QuotationComponents
{
    public class TQuotesConverterExPrice : MarkupExtension, IValueConverter
    {
        public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // A null source returns UnsetValue, so the binding uses its fallback or default value.
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            if (value is TQuotesData)
            {
                TQuotesData data = value as TQuotesData;

                int decimalCount = 0;
                if (data.CallSymbol == null && data.PutSymbol == null)
                {
                    return null;
                }

                if (data.CallSymbol != null)
                {
                    decimalCount = data.CallSymbol.Decimal;
                }
                else if (data.PutSymbol != null)
                {
                    decimalCount = data.PutSymbol.Decimal;
                }

                // A decimalCount of 2 builds the format "{0:F2}", so an ExecPrice of 3.5 is shown
                // as "3.50".
                return string.Format("{0:F" + decimalCount + "}", data.ExecPrice);
            }

            return null;
        }

        public override Object ProvideValue(IServiceProvider serviceProvider)
        {
            return new TQuotesConverterExPrice();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Conversion runs one way only, so bindings that use this converter must not write
            // back.
            throw new NotImplementedException();
        }

    }
}
