/*
 * Turns a price, an order-type flag and a symbol source into display text for a WPF multi-binding.
 * The symbol can come from a code string, an order record or a symbol object. When the flag
 * differs from NorraBex.Trade.LimitOrderFalg, the flag's display name is returned. That name is
 * looked up first in the global constant list named for the symbol's exchange, then in
 * OrderPrice.ConstMktPrice. Otherwise the price is formatted to the symbol's decimal places.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using QuadeRia.Common.Utils;
using QuadeRia.Common.Converters;
using QuadeRia.Common.Helpers;
using Cubic.Account;
using Cubic.Trade;
using Cubic.Quotation;
using Cubic.GlobalInfo;

namespace Cubic.Business.Converters
{
    public class ConverterCompositePrice : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Exactly three bound values are required: the price, a char flag, and something to
            // find the symbol from. Any other shape leaves the target unset rather than showing
            // text.
            if (values == null || values.Length != 3 || values[0] == null || values[1] == null || !(values[1] is char) || values[2] == null)
            {
                return System.Windows.DependencyProperty.UnsetValue;
            }

            SymbolBase symbol = null;
            if (values[2] is string)
            {
                symbol = QuotationCenter.QuotCenter.GetSymbol(values[2].ToString());
            }
            else if (values[2] is OrderRecordBase)
            {
                var order = values[2] as OrderRecordBase;
                // Order records carry the exchange id and stock id separately, so the lookup key
                // is the exchange id followed by the stock id.
                symbol = QuotationCenter.QuotCenter.GetSymbol(order.ExchID + order.StkId);
            }
            else if (values[2] is SymbolBase)
            {
                symbol = values[2] as SymbolBase;
            }

            if (symbol == null)
            {
                return System.Windows.DependencyProperty.UnsetValue;
            }

            if (values[1] != null && values[1] is char && (char)values[1] != NorraBex.Trade.LimitOrderFalg)
            {
                char mkt = (char)values[1];
                string exchMkt = string.Empty;
                GlobalConst market = GlobalConst.GetGlobalConst("Exch_Mkt", symbol.ExchID.ToString());
                if (market != null)
                {
                    exchMkt = market.DisplayName;
                }
                else
                {
                    // When the exchange has no Exch_Mkt entry, the display name of the first entry
                    // in the Exch_Mkt list is used as the list name instead.
                    exchMkt = GlobalConst.GetGlobalConstDataList("Exch_Mkt").FirstOrDefault().DisplayName;
                }
                GlobalConst mktFlag = GlobalConst.GetGlobalConst(exchMkt, mkt.ToString());
                if (mktFlag != null)
                {
                    return mktFlag.DisplayName;
                }

                ConstMktFlag mktPrice = null;
                if (OrderPrice.ConstMktPrice.TryGetValue(mkt, out mktPrice))
                {
                    return mktPrice.DisplayName;
                }
                // A flag found in neither place leaves the target unset instead of falling back to
                // the numeric price.
                return System.Windows.DependencyProperty.UnsetValue;
            }
            else
            {
                // Example: Decimal 3 and price 12.5 give the format {0:N3} and the text 12.500,
                // with group separators from the current culture.
                double price = System.Convert.ToDouble(values[0]);
                string priceFormat = "{0:N" + symbol.Decimal + "}";
                return string.Format(priceFormat, price);
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new ConverterCompositePrice();
        }
    }
}
