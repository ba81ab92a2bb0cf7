/*
 * Chooses the caption for the strategy parameter input from the bound BasketTab, labelling it as a
 * total amount for some strategies and as a number of units otherwise.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using Cubic.Trade.BaseBusiness.Basket;

namespace Cubic.BasketOrderWindow
{
    public class ConvertStrategyParaTextType : MarkupExtension, IValueConverter
    {
        public ConvertStrategyParaTextType() { }
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new ConvertStrategyParaTextType();
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string ret = null;
            BasketTab bt = value as BasketTab;
            if (bt != null)
            {
                // Strategy codes are compared as chars, so '2', '3' and '4' take the total-amount
                // label and every other code takes the units label.
                if (bt.BasketStrategy == '2' || bt.BasketStrategy == '3' || bt.BasketStrategy == '4')
                {
                    ret = "总金额：";
                }
                else
                {
                    ret = "份数：";
                }
            }
            else
            {
                // Anything that is not a BasketTab, null included, also gets the units label.
                ret = "份数：";
            }
            return ret;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
