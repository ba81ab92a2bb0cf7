/*
 * Formats a quantity for display in a WPF multi-binding. The first bound value is the quantity,
 * given as a number or a numeric string. The optional second value is a SymbolBase, or a symbol
 * code that is looked up through QuotationCenter.QuotCenter. The symbol's ConvertQty divides the
 * quantity into lots, and large results are then shortened with a 万 or 亿 suffix and returned as
 * text. Each markup use creates a fresh converter that carries ReturnNullIfSymbolIsNull, and
 * conversion only runs one way.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;
using Cubic.Quotation;
using QuadeRia.Common.Utils;

namespace Cubic.QuotationComponents
{
    public class ConverterTotalQty : MarkupExtension, IMultiValueConverter
    {
        #region declare

        /// <summary>
        /// Set from markup. When true, a binding with two or more values whose second value is null
        /// gives null instead of an undivided figure.
        /// </summary>
        private bool _returnNullIfSymbolIsNull;        

        #endregion

        #region implement

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Each markup use gets its own instance, copying the flag that was set on this markup
            // object.
            return new ConverterTotalQty() { ReturnNullIfSymbolIsNull = this.ReturnNullIfSymbolIsNull };
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            object retVal = null;
            string strUnit = string.Empty;

            if (values != null)
            {
                // An empty array also stays "null" here, so an empty or all-null binding shows
                // nothing.
                bool isNull = true;
                foreach (var v in values)
                {
                    if (v != null)
                    {
                        isNull = false;
                    }
                }

                if (isNull)
                {
                    return null;
                }
            }

            if (values != null && values.Length > 1)
            {
                if (values[0] == null || (!(values[0] is string) && (values[0] != null && !values[0].GetType().IsValueType)))
                {
                    return null;
                }

                if (ReturnNullIfSymbolIsNull && values[1] == null)
                {
                    return null;
                }
            }

            int convertQty = 0;
            // The divisor is read only when exactly two values are bound. With one value, or with
            // three or more, convertQty stays 0 and the quantity is not divided.
            if (values != null && values.Length == 2)
            {
                if (values[1] != null && values[1] is SymbolBase)
                {
                    SymbolBase symbol = values[1] as SymbolBase;
                    if (symbol != null)
                    {
                        convertQty = symbol.ConvertQty;
                    }
                }
                else if (values[1] != null && values[1] is string)
                {
                    SymbolBase symbol = QuotationCenter.QuotCenter.GetSymbol(values[1] as string);
                    if (symbol != null)
                    {
                        convertQty = symbol.ConvertQty;
                    }
                }
            }

            double value;
            if (values != null && values.Length >= 1)
            {
                if (values[0] != null && values[0] is string)
                {
                    // A string that is not a number is passed back unchanged instead of being
                    // formatted.
                    if (!double.TryParse(values[0] as string, out value))
                    {
                        return values[0];
                    }
                }
                else
                {
                    value = System.Convert.ToDouble(values[0]);
                }

                // When convertQty is 0, value is kept as is. Otherwise it is divided, e.g.
                // 2,500,000 with convertQty 100 gives 25,000; a nonzero quantity below one lot
                // counts as one lot (1 or -1).
                value = convertQty == 0 ? value : Math.Abs(value) >= convertQty ? value / convertQty : Math.Abs(value) >= 1 ? Math.Sign(value) : value;

                // Results of at least one million get a unit. 2,500,000 becomes 250 and prints as
                // "250万". 123,456,789 becomes 1.23456789 and prints with two decimals as "1.23亿".
                // Smaller values print as whole numbers with group separators, for example
                // "25,000".
                if (Functions.GreatThen(Math.Abs(value), 1000000) || Functions.DoubleEqual(Math.Abs(value), 1000000))
                {
                    if (Functions.GreatThen(Math.Abs(value), 100000000) || Functions.DoubleEqual(Math.Abs(value), 100000000))
                    {
                        value = value / 100000000;
                        strUnit = "亿";
                    }
                    else
                    {
                        value = value / 10000;
                        strUnit = "万";
                    }
                }

                if ("亿".Equals(strUnit))
                {
                    retVal = string.Format("{0:N2}", value) + strUnit;
                }
                else
                {
                    retVal = string.Format("{0:N0}", value) + strUnit;
                }
            }

            return retVal;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion is one way, so no source values are rebuilt from the displayed text.
            return null;
        }
        #endregion

        #region Property

        public bool ReturnNullIfSymbolIsNull
        {
            get { return _returnNullIfSymbolIsNull; }
            set { _returnNullIfSymbolIsNull = value; }
        }
        #endregion
    }
}
