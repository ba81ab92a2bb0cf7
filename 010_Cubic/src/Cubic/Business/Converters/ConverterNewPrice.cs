/*
 * Formats a latest price to the decimal places of the symbol passed as the second bound value.
 * When the symbol's SuspendedFlag is 'T' and its KnockPrice is zero, the symbol's ClosePrice is
 * shown instead.
 */
using System;
using Cubic.Quotation;
using QuadeRia.Common.Utils;
using QuadeRia.Common.Converters;
using QuadeRia.Common.Helpers;
using System.Windows.Markup;
using System.Windows.Data;

namespace Cubic.Business.Converters
{
    /// <summary>
    /// 返回新价的价格类转换器（只返回概要内的价格）
    /// </summary>
    public class ConverterNewPrice : MarkupExtension, IMultiValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new ConverterNewPrice();
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // The second value must be a SymbolBase; otherwise null is returned and nothing is
                // formatted.
                if (values.Length != 2 || !(values[1] is SymbolBase))
                {
                    return null;
                }

                SymbolBase symbol = values[1] as SymbolBase;
                double newPrice = 0;

                //如果是二级市场证券，并且没有成交。即：最新价为0
                if (symbol.SuspendedFlag == 'T' && symbol.KnockPrice.Equals(0))
                {
                    newPrice = symbol.ClosePrice;
                }
                else
                {
                    // The first value is unboxed as a double, so an int or string price throws
                    // here; the catch below logs it and yields null.
                    newPrice = (double)values[0];
                }

                // Example: Decimal 2 and a price of 8 give {0:N2} and the text 8.00.
                string priceFormat = "{0:N" + symbol.Decimal + "}";
                return string.Format(priceFormat, newPrice);
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("ConverterNewPrice异常", ex.Message.ToString());
                return null;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
