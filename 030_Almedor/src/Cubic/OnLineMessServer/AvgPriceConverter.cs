/*
 * Formats an online message's average fill price as text for WPF binding: four decimals when the
 * symbol's market code is QOF or QOS, and three otherwise. Because ProvideValue returns a new
 * instance, XAML can use the converter inline without a resource entry.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using Cubic.Quotation;

namespace Cubic.OnLineMessServer
{
    /// <summary>
    /// 当金额小数点后，是3位还是4位
    /// </summary>
    public class AvgPriceConverter : MarkupExtension ,IValueConverter
    {
        public override object ProvideValue(System.IServiceProvider serviceProvider)
        {
            return new AvgPriceConverter();
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any value that is not an OnLineMessage, null included, yields null.
            if (!(value is OnLineMessage)) return null;
            OnLineMessage message = value as OnLineMessage;
            if (message == null) return null;
       
            // The lookup key is the exchange ID joined directly to the stock ID. An unknown symbol
            // returns null, so the target shows nothing.
            SymbolBase symbol =
                           QuotationCenter.QuotCenter.GetSymbol(message.ExchID+message.StkID);
            if (symbol == null)
                return null;
            if (symbol.Market.Code == "QOF" || symbol.Market.Code == "QOS")
            {
                return string.Format("{0:N4}", message.KnockAvgPrice);
            }
            else
            {
                return string.Format("{0:N3}", message.KnockAvgPrice);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The conversion is one-way only, so two-way bindings must not use this converter.
            throw new NotSupportedException();
        }
    }
}
