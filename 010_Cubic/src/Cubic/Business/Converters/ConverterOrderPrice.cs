/*
 * Produces the price cell value for an order record. Limit orders show their OrderPrice; other
 * orders show the display name of their MktOrderFlag. That name is looked up in the global
 * constant list tied to the order's exchange.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Markup;
using System.Linq;

using QuadeRia.Common.Utils;
using QuadeRia.Common.Helpers;
using Cubic.Account;
using Cubic.Trade;
using Cubic.GlobalInfo;

namespace Cubic.Business.Converters
{
    /// <summary>
    /// 订单价格转换器—主要用于根特殊订单返回对应描述
    /// </summary>
    public class ConverterOrderPrice : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                //t_MktFlag表中InteriorId为' '的记录 价格为市价
                return ' ';
            }

            object result = null;
            var order = value as OrderRecordBase;
            if (order != null)
            {
                // OrderPrice is returned as is, not as text, so any formatting is left to the
                // binding.
                if (order.MktOrderFlag == NorraBex.Trade.LimitOrderFalg)
                {
                    result = order.OrderPrice;
                }
                else
                {
                    // TransGlobalConstById maps the exchange id to the name of the list to search.
                    // Entries are matched by InteriorId against the flag as a one-character
                    // string, and no match leaves the result null.
                    List<GlobalConst> consts = GlobalConst.GetGlobalConstDataList(GlobalConst.TransGlobalConstById("Exch_Mkt", order.ExchID.ToString()));
                    GlobalConst con = consts.FirstOrDefault(x => x.InteriorId == order.MktOrderFlag.ToString());
                    if (con != null)
                    {
                        result = con.DisplayName;
                    }
                }
            }

            // Null also comes back for any non-null value that is not an OrderRecordBase.
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new ConverterOrderPrice();
        }
    }
}
