/*
 * Converts a bound SymbolBase to true when its IsInAllGroupFlag is false. It also serves as a XAML
 * markup extension that hands out one shared converter instance.
 */
using System;
using System.Windows.Markup;
using System.Windows.Data;
using Cubic.Quotation;
using System.Globalization;

namespace Cubic.QuotationComponents
{
    class SymbolSelfGroupConvertToBool : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// This shared instance is returned by every ProvideValue call.
        /// </summary>
        private static SymbolSelfGroupConvertToBool obj = new SymbolSelfGroupConvertToBool();

        private SymbolSelfGroupConvertToBool() { 
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null input, or any value that is not a SymbolBase, yields false.
            bool issetting = false;
            var symbol = value as SymbolBase;
            if (symbol != null)
            {
                issetting = !symbol.IsInAllGroupFlag;
            }

            return issetting;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns the bound value unchanged; it is not mapped back to a symbol.
            return value;
        }

        #endregion

        #region MarkupExtension Members

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return obj;
        }

        #endregion
    }
}
