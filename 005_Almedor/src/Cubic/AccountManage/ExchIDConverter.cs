/*
 * Turns an exchange code character into its display text by searching one of two StaticInfo code
 * lists. It uses the stock list when the converter parameter is "tradingFee" and the general list
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows;

namespace Cubic.AccountManage
{
    [MarkupExtensionReturnType(typeof(IValueConverter))]
    [ValueConversion(typeof(Char), typeof(string))]
    public class ExchIDConverter : MarkupExtension, IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;
             List<CodeOrName> orders = null;
            if (parameter!=null&&parameter.ToString() == "tradingFee")
                orders = StaticInfo.StockExchIDs;
            else
                orders=StaticInfo.ExchIDs;
             // A non-char value throws here. The first entry with a matching Code wins, so
             // duplicate codes show the earlier entry.
             char code = (char)value;
            CodeOrName result = orders.Where(x => x.Code == code).FirstOrDefault();

             // UnsetValue makes the binding fall back to its FallbackValue or the target's default
             // instead of showing text.
             if (result == null)
                return DependencyProperty.UnsetValue;
             return result.Display;
        }

        /// <summary>
        /// Returning UnsetValue writes nothing back to the source.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }

        #endregion

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new ExchIDConverter();
        }
    }
}
