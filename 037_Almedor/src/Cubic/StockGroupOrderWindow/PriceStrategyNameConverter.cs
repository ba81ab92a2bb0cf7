/*
 * Turns a price strategy id plus a one-letter kind flag into a display name for multi-bindings,
 * looking the id up in a global constant table chosen by the flag. Used as a markup extension, it
 * gives XAML a fresh converter that copies Parameter and defaults an unset FromType or TargetType
 * to string. Conversion runs one way only.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using Cubic.GlobalInfo;
using System.Windows.Controls;
using Cubic.StockGroupOrderWindow;
using Cubic.Trade;
using Cubic.Quotation;

namespace Cubic.StockGroupOrderWindow
{
    /// <summary>
    /// 价格策略名称显示转化器
    /// </summary>
     [ValueConversion(typeof(string), typeof(string))]
    public class PriceStrategyNameConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// 获取Converter
        /// </summary>
        /// <param name="serviceProvider">serviceProvider</param>
        /// <returns>object</returns>
         public override object ProvideValue(IServiceProvider serviceProvider)
         {
             return new PriceStrategyNameConverter()
             {
                 FromType = this.FromType ?? typeof(string),
                 TargetType = this.TargetType ?? typeof(string),
                 Parameter = Parameter
             };
         }

         public object Parameter { get; set; }

         public Type TargetType { get; set; }

         public Type FromType { get; set; }  
        #region IMultiValueConverter 成员

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string s = string.Empty;
            // Anything other than exactly two values with a non-null id yields an empty string
            // rather than an exception.
            if (values != null && values.Count() == 2 && values[0] != null)
            {
                // Flags "F" and "O" both read the F_PriceStrategy table; any other flag, including
                // a null one, falls through to the PriceStrategy table.
                if (values[1] != null && values[1].ToString() == "F")
                {
                    var name = GlobalConst.TransGlobalConstById("F_PriceStrategy", values[0].ToString());
                    // Null, blank or whitespace-only names are normalised to an empty string.
                    s = string.IsNullOrWhiteSpace(name) ? string.Empty : name;
                }
                else if (values[1] != null && values[1].ToString() == "O")
                {
                   var name = GlobalConst.TransGlobalConstById("F_PriceStrategy", values[0].ToString());
                    s = string.IsNullOrWhiteSpace(name) ? string.Empty : name;
                }
                else
                {
                    var name = GlobalConst.TransGlobalConstById("PriceStrategy", values[0].ToString());
                    s = string.IsNullOrWhiteSpace(name) ? string.Empty : name;
                }
            }
            return s;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // ConvertBack always throws, so bindings that use this converter must not write back
            // to their source.
            throw new NotSupportedException();
        }

        #endregion
    }
}
