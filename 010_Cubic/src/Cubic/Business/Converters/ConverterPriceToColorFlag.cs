/*
 * Maps a bound price and its instrument to a one-letter color flag for quote cells. Convert checks
 * the price's type and parses it to a double, then resolves a SymbolBase from the other bindings,
 * either directly or by looking a code up in QuotationCenter. The price is then tested against the
 * symbol in a fixed order: the no-trade case, the order price limits, and the previous price. The
 * first test that matches decides the flag, and any path that finds no symbol gives "A".
 */
using System;
using Cubic.Quotation;
using QuadeRia.Common;
using QuadeRia.Common.Utils;
using QuadeRia.Common.Converters;
using QuadeRia.Common.Helpers;
using System.Windows.Markup;
using System.Windows.Data;

namespace Cubic.Business.Converters
{
    /// <summary>
    /// 根据价格及涨跌停板信息返回价格颜色类标志
    /// </summary>
    public class ConverterPriceToColorFlag : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// A new instance is returned for every markup use, and the converter keeps no state, so
        /// bindings share nothing.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new ConverterPriceToColorFlag();
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns a color flag: "A" for flat or unknown, "U" for up, "D" for down, "M" for at
            // or above the max order price, and "L" for at or below the min order price. The
            // bindings take the same shapes as in ConverterPrice.
            string result = "A";
            double price = 0.0;

            if (values != null && values.Length > 1)
            {
                if (values[0] == null || (!(values[0] is string) && !values[0].GetType().IsValueType))
                {
                    return result;
                }
            }
            // Only a null parameter or "1" computes a color. Any other parameter always gives "A".
            if (parameter == null || parameter.ToString() == "1")
            {
                // With a single binding this block is skipped, price stays 0.0 and no symbol is
                // resolved below, so the result is "A".
                if (values != null && values.Length > 1)
                {
                    // This repeats the earlier type check. If values[0] is null here, GetType
                    // throws.
                    if (!(values[0] is string) && !values[0].GetType().IsValueType)
                    {
                        return result;
                    }
                    if (values[0] is string)
                    {
                        if (!double.TryParse(values[0] as string, out price))
                        {
                            return result;
                        }
                    }
                    else
                    {
                        price = System.Convert.ToDouble(values[0]);
                    }
                }
                if (values != null)
                {
                    SymbolBase symbol = null;
                    if (values.Length == 2)
                    {
                        if (values[1] != null && values[1] is SymbolBase)
                        {
                            symbol = values[1] as SymbolBase;
                        }
                        else if (values[1] != null && values[1] is string)
                        {
                            // The string is looked up as a full code. A code that is not found
                            // leaves symbol null and the flag stays "A".
                            symbol = QuotationCenter.QuotCenter.GetSymbol(values[1] as string);
                        }
                    }
                    else if (values.Length == 3)
                    {
                        if (values[1] != null && values[2] != null && values[1] is string && values[2] is char)
                        {
                            // The key is the exchange char followed by the stock code, as in
                            // ConverterPrice. In this shape values[2] is a char, so the SymbolBase
                            // branch below does not run.
                            symbol = QuotationCenter.QuotCenter.GetSymbol(values[2].ToString() + (values[1] as string));
                        }
                        if (values[1] != null && values[2] != null && values[2] is SymbolBase)
                        {
                            var count = 0L;
                            long.TryParse(values[1].ToString(), out count);
                            if (count == 0)
                            {
                                // A zero or unparsable count means nothing traded, so the flag is
                                // neutral.
                                return "A";
                            }
                            symbol = values[2] as SymbolBase;
                        }
                    }
                    if (symbol != null)
                    {
                        //如果是二级市场证券，并且没有成交。即：最新价为0
                        if (symbol.SuspendedFlag == 'T' && symbol.KnockPrice.Equals(0))
                        {
                            // This test comes first, so an untraded 'T' symbol is neutral even
                            // when its price would meet a limit.
                            result = "A";
                        }
                        else if ((ExDouble)price >= symbol.MaxOrderPrice && price > 0)
                        {
                            // The limit tests run before the up and down tests, so a price at a
                            // limit gets "M" or "L" rather than "U" or "D". For example, with
                            // MaxOrderPrice 11.00 and a previous price of 10.00, a price of 11.00
                            // gives "M". The price > 0 guard keeps a zero price, such as an
                            // unparsed one, out of both limit cases.
                            result = "M";
                        }
                        else if ((ExDouble)price <= symbol.MinOrderPrice && price > 0)
                        {
                            result = "L";
                        }
                        else if ((ExDouble)price > symbol.GetPreviousPrice())
                        {
                            // Only prices strictly between the two limits reach this test. A price
                            // equal to the previous price falls through to "A".
                            result = "U";
                        }
                        else if ((ExDouble)price < symbol.GetPreviousPrice())
                        {
                            result = "D";
                        }
                        else
                        {
                            result = "A";
                        }
                    }
                }
            }
            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
