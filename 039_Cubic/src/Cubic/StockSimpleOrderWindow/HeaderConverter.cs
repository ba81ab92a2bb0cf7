/*
 * Turns a buy/sell character into a column header label: 'B' gives the available-funds text, any
 * other character gives the sellable-quantity text, and null gives null. As a MarkupExtension it
 * can be used inline in XAML, with each use getting a new instance. ConvertBack returns
 * UnsetValue, so bindings never write a value back.
 */
using System;
using System.Xaml;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using QuadeRia.Common;
using Cubic.Trade;
using System.Windows.Controls;
using Cubic.Quotation;

namespace Cubic.StockSimpleOrderWindow
{
    public class HeaderConverter : MarkupExtension, IValueConverter
    {
       

        public object Convert(object value, Type targetType, object parameter,
           System.Globalization.CultureInfo culture)
        {
            if (value == null) return null;
            if ((char)value == 'B')
            {
                return "可用资金";
            }
            else
            {
                 return "可卖数量";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter,
           System.Globalization.CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
       
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new HeaderConverter();
        }
    }
}
