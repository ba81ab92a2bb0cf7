/*
 * Formats a quantity for display from a multi-binding. The first binding is the quantity. An
 * optional second binding (a symbol or a symbol key), or second and third bindings (a code string
 * and an exchange char), find the symbol whose ConvertQty serves as the lot size. The quantity is
 * first turned into lots, then scaled to 万 or 亿 and formatted as text. Non-numeric strings are
 * passed through, and null inputs give null.
 */
using System;
using System.Linq;
using Cubic.Quotation;
using QuadeRia.Common.Utils;
using QuadeRia.Common.Converters;
using QuadeRia.Common.Helpers;
using System.Windows.Markup;
using System.Windows.Data;

namespace Cubic.Business.Converters
{
    /// <summary>
    /// 总量格式转换器
    /// 数值大于等于1M，且小于100M  显示为x万
    /// 数值大于等于100M     显示为x.xx亿
    /// 其他原格式转换
    /// </summary>
    public class ConverterTotalQty : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// When this is true, a null second binding gives null before any scaling.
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
            // The markup flag is copied onto the new instance, so each use gets its own converter
            // with the setting from XAML.
            return new ConverterTotalQty() { ReturnNullIfSymbolIsNull = this.ReturnNullIfSymbolIsNull };
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object result = null;
            string unit = string.Empty;          

            if(values != null)
            {
                // Returns null only when every binding is null.
                bool allNull = values.All(value => value == null);
                // An empty array also counts as all null, because All is true over no elements.
                if (allNull)
                    return null;
            }

            if (values != null && values.Length > 1)
            {
                // With two or more bindings, a null quantity gives null, and so does one that is
                // neither a string nor a value type. With a single binding this check is skipped.
                if (values[0] == null || (!(values[0] is string) && values[0] != null && !values[0].GetType().IsValueType))
                {
                    return null;
                }
                else if (ReturnNullIfSymbolIsNull && values[1] == null)
                {
                    return null;
                }
            }

            // ConvertQty is the lot size. While it is 0, the value is not divided into lots.
            int lotSize = 0;
         
            if (values != null)
            {
                if (values.Length == 2)
                {
                    // A SymbolBase binding supplies the lot size directly. A string binding is
                    // looked up as a symbol key in the quotation center, and an unknown key leaves
                    // the lot size at 0.
                    if (values[1] != null && values[1] is SymbolBase)
                    {
                        var symbol = values[1] as SymbolBase;
                        if (symbol != null)
                        {
                            lotSize = symbol.ConvertQty;                            
                        }
                    }
                    else if (values[1] != null && values[1] is string)
                    {
                        var symbol = QuotationCenter.QuotCenter.GetSymbol(values[1] as string);
                        if (symbol != null)
                        {
                           lotSize = symbol.ConvertQty;
                        }
                    }
                }
                else if (values.Length == 3)
                {
                    if (values[1] != null && values[2] != null && values[1] is string && values[2] is char)
                    {
                        // The exchange char is put before the code to form the lookup key, so 'A'
                        // and "123" look up "A123".
                        var symbol = QuotationCenter.QuotCenter.GetSymbol(values[2].ToString() + (values[1] as string));
                        if (symbol != null)
                        {
                            lotSize = symbol.ConvertQty;                          
                        }
                    }
                }
                else if (values.Length == 1)
                {
                    result = values[0];                   
                }
            }

            double price;
            if (values!=null && values.Length >= 1)
            {
                if (values[0] != null && values[0] is string)
                {
                    // A string that does not parse as a number is returned as given, with no lot
                    // or unit scaling.
                    if (!double.TryParse(values[0] as string, out price))
                    {
                        return values[0];
                    }
                }
                else
                {
                    price = System.Convert.ToDouble(values[0]);
                }

                // With a lot size of 100, 2,500,000 becomes 25,000 lots and 50 becomes 1. A value
                // of 0.5 stays 0.5, because only magnitudes of at least 1 are raised to one lot.
                if (lotSize != 0)
                {
                    //此时的total值已经是手为单位
                    if (Math.Abs(price) >= lotSize)
                    {
                        //大于1手
                        price = price / lotSize;
                    }
                    else if (Math.Abs(price) >= 1)
                    {
                        //大于0股小于1手
                        //默认按1手计算
                        if (price > 0)
                        {
                            price = 1;
                        }
                        else if (price < 0)
                        {
                            price = -1;
                        }
                    }
                }

                //大于等于1M
                if (Math.Abs(price).GreatThen(1000000d) || Math.Abs(price).DoubleEqual(1000000d))
                {
                    //大于等于100M
                    if (Math.Abs(price).GreatThen(100000000d) || Math.Abs(price).DoubleEqual(100000000d))
                    {
                        // For example, 150,000,000 becomes 1.5 and shows as "1.50亿".
                        price /= 100000000d;
                        unit = "亿";
                    }
                    else
                    {
                        // For example, 3,456,789 becomes 345.6789 and shows as "346万".
                        price /= 10000d;
                        unit = "万";
                    }
                }

                // Hundred-million values keep two decimals. Ten-thousand values and plain values
                // are rounded to whole numbers.
                if ("亿".Equals(unit))
                {
                    // Both formats use the current culture's group separators, because
                    // string.Format is given no provider and the culture argument is not used.
                    result = string.Format("{0:N2}", price) + unit;
                }
                else
                {
                    result = string.Format("{0:N0}", price) + unit;
                }
            }

            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting back gives null for any input.
            return null;
        }
    }
}
