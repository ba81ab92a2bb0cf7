/*
 * Translates a bound value into the DisplayName of the matching entry in the global constant list
 * named by GlobalConstName. ProvideValue hands XAML a fresh instance carrying the markup's
 * settings, with FromType and TargetType defaulting to string when unset.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using QuadeRia.Common.Converters;
using Cubic.GlobalInfo;

namespace Cubic.Business.Converters
{
    /// <summary>
    /// 全局值转换器
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class GlobalConstConverter : MarkupExtension, IValueConverter, IConvertGroupItem
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new GlobalConstConverter() { FromType = FromType ?? typeof(string), TargetType = TargetType ?? typeof(string), Parameter = this.Parameter, GlobalConstName = GlobalConstName };
        }
        /// <summary>
        /// 全局值转换
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only GlobalConstName is read here. The Parameter, FromType and TargetType properties
            // and the parameter argument do not affect the result.
            object returnResult = value;
            // Without a GlobalConstName, or for a null value, the input passes through unchanged.
            // Once a name is set, a value with no matching entry becomes an empty string.
            if (value != null && !string.IsNullOrWhiteSpace(GlobalConstName))
            {
                // The key is value.ToString(), so an int 1 and the string "1" find the same entry.
                GlobalConst global = GlobalConst.GetGlobalConst(GlobalConstName, value.ToString());
                if (global != null)
                {
                    returnResult = global.DisplayName;
                }
                else
                {
                    returnResult = string.Empty;
                }
            }

            return returnResult;
        }
        //反向转换方法没有写
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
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
        /// 原始类型
        /// </summary>
        public Type FromType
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
        ///全局常量名称GlobalConstName
        /// </summary>
        public string GlobalConstName
        {
            get;
            set;
        }
    }
}
