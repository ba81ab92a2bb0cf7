/*
 * Formats a price from a multi-binding to the decimal places of its symbol, with special outputs
 * for several cases. The first value is the price, and the layout of the rest decides how the
 * decimal count is found. Two values take a SymbolBase or a symbol code; three take a code plus a
 * char, or a count plus a SymbolBase. Some cases return "-" or the raw price instead, and a PLUS
 * parameter adds a leading + to non-negative prices.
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
    /// 价格转换类
    /// </summary>
    public class ConverterPrice : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// When true and at least two values are bound, a null second value makes Convert return
        /// null instead of formatting with zero decimals.
        /// </summary>
        private bool _returnNullIfSymbolIsNull;

        public bool ReturnNullIfSymbolIsNull
        {
            get
            {
                return _returnNullIfSymbolIsNull;
            }
            set
            {
                _returnNullIfSymbolIsNull = value;
            }
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Each markup use gets a fresh instance carrying ReturnNullIfSymbolIsNull as set in
            // XAML.
            return new ConverterPrice() { ReturnNullIfSymbolIsNull = this.ReturnNullIfSymbolIsNull };
        }

        public ConverterPrice()
        {
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object result = null;

            if (values != null && values.Length > 1)
            {
                // With two or more values, a price that is null or a reference type other than
                // string is rejected. A single-value call skips this check.
                if (values[0] == null || (!(values[0] is string) && !values[0].GetType().IsValueType))
                {
                    return null;
                }
                else if (ReturnNullIfSymbolIsNull && values[1] == null)
                {
                    return null;
                }
            }

            // Stays 0 when no symbol supplies a count, giving whole-number output such as 1,234
            // for 1234.4.
            int dec = 0;

            if (values != null)
            {
                if (values.Length == 2)
                {
                    if (values[1] != null && values[1] is SymbolBase)
                    {
                        var symbol = values[1] as SymbolBase;
                        if (symbol != null)
                        {
                            dec = symbol.Decimal;
                            //如果是二级市场证券，并且没有成交。即：最新价为0
                            if (symbol.SuspendedFlag == 'T' && symbol.KnockPrice.Equals(0))
                            {
                                // A symbol with SuspendedFlag 'T' and zero KnockPrice shows "-"
                                // unless the parameter is VISIBLE (in any letter case). With
                                // VISIBLE, the price is formatted normally.
                                if (parameter == null || parameter.ToString().ToUpper() != "VISIBLE")
                                {
                                    return "-";
                                }

                            }
                            //如果是总貌指数，最高、最低价格为“-”
                            if (parameter != null && (symbol.Type == "A1" || symbol.Type == "A6" || symbol.ExchID == '5') && (parameter.ToString() == "H" || parameter.ToString() == "L"))
                            {
                                return "-";
                            }
                        }
                        else
                        {
                            if (parameter != null && parameter.ToString().ToUpper() == "PLUS")
                            {
                                double tempValue = 0.0;
                                if (double.TryParse(values[0].ToString(), out tempValue) && tempValue.GreatThenOrEqual(0))
                                {
                                    return string.Format("+{0}", values[0].ToString());
                                }
                            }

                            return values[0];
                        }
                    }
                    else if (values[1] != null && values[1] is string)
                    {
                        // A string second value is treated as a symbol code, and a resolved symbol
                        // only supplies its decimal count. An unresolved code returns the raw
                        // price unformatted, prefixed with + under PLUS when it parses as
                        // non-negative, so 3.2 becomes +3.2.
                        var symbol = QuotationCenter.QuotCenter.GetSymbol(values[1] as string);
                        if (symbol != null)
                        {
                            dec = symbol.Decimal;
                        }
                        else
                        {
                            if (parameter != null && parameter.ToString().ToUpper() == "PLUS")
                            {
                                double tempValue = 0.0;
                                if (double.TryParse(values[0].ToString(), out tempValue) && tempValue.GreatThenOrEqual(0))
                                {
                                    return string.Format("+{0}", values[0].ToString());
                                }
                            }

                            return values[0];
                        }
                    }
                }
                else if (values.Length == 3)
                {
                    if (values[1] != null && values[2] != null && values[1] is string && values[2] is char)
                    {
                        // The lookup key is the third value's char followed by the second value's
                        // string; an unknown symbol returns the raw price.
                        var symbol = QuotationCenter.QuotCenter.GetSymbol(values[2].ToString() + (values[1] as string));
                        if (symbol != null)
                        {
                            dec = symbol.Decimal;
                        }
                        else
                        {
                            return values[0];
                        }
                    }
                    if (values[1] != null && values[2] != null && values[2] is SymbolBase)
                    {
                        var count = 0L;
                        // Here the second value is a count. If it is zero or does not parse as a
                        // long, the cell shows "-" whatever the price.
                        long.TryParse(values[1].ToString(), out count);
                        if (count == 0)
                        {
                            return "-";
                        }
                        SymbolBase temp = values[2] as SymbolBase;
                        if (temp != null)
                        {
                            dec = temp.Decimal;
                        }
                        else
                        {
                            return values[0];
                        }
                    }
                }
                else if (values.Length == 1)
                {
                    result = values[0];
                }
            }

            // Example: dec 2 gives {0:N2}, so 1234.5 formats as 1,234.50 under the current
            // culture.
            string priceFormat = "{0:N" + dec.ToString() + "}";

            if (values != null && values.Length >= 1)
            {
                double price;
                if (values[0] != null && values[0] is string)
                {
                    // A string price that does not parse, such as "--", is passed through
                    // unchanged.
                    if (!double.TryParse(values[0] as string, out price))
                    {
                        return values[0];
                    }
                }
                else
                {
                    price = System.Convert.ToDouble(values[0]);
                }

                result = string.Format(priceFormat, price);

                // The sign test uses the numeric price, so PLUS turns 0 into +0.00 as well as
                // prefixing positive values.
                if (parameter != null && parameter.ToString().ToUpper() == "PLUS" && price.GreatThenOrEqual(0))
                {
                    result = string.Format("+{0}", result);
                }
            }

            // Null comes back for a null or empty values array, since neither formatting branch
            // runs.
            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
