/*
 * Multi-value converter that turns a price strategy id (values[0]) and a kind character
 * (values[1]) into a display name from the global constant tables: kind 'F' uses F_PriceStrategy
 * and every other kind uses PriceStrategy. As a markup extension it can be created inline in XAML,
 * and ConvertBack throws, so it is usable only in one-way bindings.
 */
using System;
using System.Windows.Markup;
using System.Windows.Data;
using System.Windows;
using System.Globalization;
using Cubic.GlobalInfo;



namespace FSArbitragingWindow
{
    internal class PriceStrategyNameConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Example: values {2, 'F'} looks up id "2" in F_PriceStrategy, while {2, 'S'} looks it up
        /// in PriceStrategy.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string priceStrategyName = string.Empty;
            // Anything other than exactly two bound values yields an empty name instead of
            // throwing.
            if (values == null || values.Length != 2)
            {
                return priceStrategyName;
            }
            // A kind that is not yet set (the unset placeholder) or not a char also gives an empty
            // name.
            if (values[0] == null || !(values[1] is char))
            {
                return priceStrategyName;
            }
            char type = (char)values[1];
            string priceStrategy = values[0].ToString();
            if (type == 'F')//期货
            {
                string priceStrategyNameValue = GlobalConst.TransGlobalConstById("F_PriceStrategy", priceStrategy);
                // An empty lookup result becomes an empty string, so the binding never receives
                // null.
                priceStrategyName = string.IsNullOrEmpty(priceStrategyNameValue) ? string.Empty : priceStrategyNameValue;
            }
            else
            {
                string priceStrategyNameValue = GlobalConst.TransGlobalConstById("PriceStrategy", priceStrategy);
                priceStrategyName = string.IsNullOrEmpty(priceStrategyNameValue) ? string.Empty : priceStrategyNameValue;
            }
            return priceStrategyName;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns a fresh converter on each markup use, so no shared resource instance is needed.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new PriceStrategyNameConverter();
        }
    }
}
