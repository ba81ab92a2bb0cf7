/*
 * Maps a ThirdSystemId to its ThirdSystemName by searching ThirdSystemInfo.ThirdSystemInfos for
 * the first entry whose id equals the value's text.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Linq;


using QuadeRia.Common.Utils;
using QuadeRia.Common.Helpers;
using Cubic.GlobalInfo;

namespace Cubic.Business.Converters
{
    /// <summary>
    /// 根据ThirdSystemId来返回ThirdSystem名称的转换器
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class ConverterThirdSystemId : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new ConverterThirdSystemId();
        }
        /// <summary>
        /// 转换方法
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string returnResult = string.Empty;

            // Null, blank and unknown ids all produce an empty string, never null, so the bound
            // text is cleared.
            if (value != null && !string.IsNullOrWhiteSpace(value.ToString()))
            {
                // The match is an exact, case-sensitive string comparison. The list is scanned on
                // every conversion, so the cost grows with the number of entries.
                var thirdSystem = ThirdSystemInfo.ThirdSystemInfos.FirstOrDefault(x => x.ThirdSystemId == value.ToString());
                if (thirdSystem != null)
                {
                    returnResult = thirdSystem.ThirdSystemName;
                }
            }

            return returnResult;
        }
        //反向转换方法没有写
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
