/*
 * Translates a price strategy id into its display name through GlobalConst.TransGlobalConstById.
 * The F_PriceStrategy table is used when the Parameter property is "F", and PriceStrategy
 * otherwise.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using Cubic.GlobalInfo;

namespace Cubic.Business.Converters
{
    /// <summary>
    /// 策略名转换
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class PriceStrategyNameConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // The Parameter property must be set in markup, since ProvideValue copies it and
            // Convert ignores its own parameter argument. FromType and TargetType default to
            // string.
            return new PriceStrategyNameConverter() { FromType = FromType ?? typeof(string), TargetType = TargetType ?? typeof(string), Parameter = this.Parameter };
        }
        /// <summary>
        /// 参数
        /// </summary>
        public object Parameter
        {
            get;
            set;
        }
        /// <summary>
        /// 目标类型
        /// </summary>
        public Type TargetType
        {
            get;
            set;
        }
        /// <summary>
        /// 原始类型
        /// </summary>
        public Type FromType
        {
            get;
            set;
        }
        /// <summary>
        /// 策略名转换
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string returnResult = string.Empty;
            // A null or empty id gives an empty string without any lookup.
            if (value != null && !string.IsNullOrEmpty(value.ToString()))
            {
                //来自快速区
                if (Parameter != null && Parameter.ToString() == "F")
                {
                    string tempResult = GlobalConst.TransGlobalConstById("F_PriceStrategy", value.ToString());
                    // A null or empty translation becomes an empty string, so the bound text is
                    // cleared rather than showing the id.
                    returnResult = string.IsNullOrEmpty(tempResult) ? string.Empty : tempResult;
                }
                else
                {
                    string tempResult = GlobalConst.TransGlobalConstById("PriceStrategy", value.ToString());
                    returnResult = string.IsNullOrEmpty(tempResult) ? string.Empty : tempResult;
                }
            }

            return returnResult;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unlike most converters here, ConvertBack passes the target value straight back to
            // the source instead of throwing.
            return value;
        }
    }
}
