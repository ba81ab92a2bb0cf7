/*
 * Builds the direction label for an order row: buy, sell, or adjust-out text, then for open-close
 * flags O, C or A a comma and open, close or auto text. Values that are not StockOrderInfo yield
 * an empty string. The 'T' label depends on the static GlobalInfo.IsAdjustOnly flag that
 * ConfirmMultiOrder sets.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Data;
using System.Globalization;
using FSArbMessages;

namespace FSArbitragingWindow
{
    /// <summary>
    /// 单据信息bsflag转换
    /// </summary>
    public class FSArbTranferBSFlagConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            StringBuilder sb = new StringBuilder();
            StockOrderInfo info = value as StockOrderInfo;
            if (info != null)
            {
                // A 'T' order gets text only while IsAdjustOnly is 'Y'. Otherwise it has no
                // direction text, so a closing 'T' order shows just ",平仓".
                if (info.BSType == 'B') sb.Append("买入");
                else if (info.BSType == 'S') sb.Append("卖出");
                else if (info.BSType == 'T' && GlobalInfo.IsAdjustOnly == 'Y') sb.Append("仅调出");
                if (info.OCFlag == 'O' || info.OCFlag == 'C' || info.OCFlag == 'A')
                {
                    sb.Append(",");
                    switch (info.OCFlag)
                    {
                        case 'O': sb.Append("开仓"); break;
                        case 'C': sb.Append("平仓"); break;
                        case 'A': sb.Append("自动"); break;
                    }
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// The conversion only works one way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

}
