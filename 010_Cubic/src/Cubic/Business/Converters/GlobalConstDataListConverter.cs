/*
 * Supplies a list of GlobalConst entries, named either by a bound string or by GlobalConstName. A
 * bound string takes precedence as the list name; any other value falls back to GlobalConstName.
 * Passing "1" as the converter parameter puts the entry from GlobalConst.GetBlankGlobalConst at
 * the head of the list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using QuadeRia.Common.Converters;
using QuadeRia.Common.Helpers;
using Cubic.GlobalInfo;

namespace Cubic.Business.Converters
{
    /// <summary>
    /// 全局常量List(支持多国语言)转换器
    /// </summary>
    [ValueConversion(typeof(string), typeof(List<GlobalConst>))]
    public class GlobalConstDataListConverter : MarkupExtension, IValueConverter, IConvertGroupItem
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Each markup use gets its own instance; FromType and TargetType default to string and
            // List<GlobalConst> when unset. Parameter is copied, but Convert reads its parameter
            // argument instead.
            return new GlobalConstDataListConverter()
            {
                FromType = FromType ?? typeof(string),
                TargetType = TargetType ?? typeof(List<GlobalConst>),
                Parameter = this.Parameter,
                GlobalConstName = GlobalConstName
            };
        }
        /// <summary>
        ///参数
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
        /// 全局常量名称GlobalConstName
        /// </summary>
        public string GlobalConstName
        {
            get;
            set;
        }
        /// <summary>
        /// 全局常量List(支持多国语言)转换器
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (ViewHelper.IsInDesignMode)
            {
                // In design mode the lookup is skipped and the target is left unset.
                return DependencyProperty.UnsetValue;
            }
            List<GlobalConst> returnResult = new List<GlobalConst>();
            // Non-string values, null included, are replaced by GlobalConstName; if that is blank
            // too, the result stays an empty list.
            if (!(value is string) && !string.IsNullOrWhiteSpace(GlobalConstName))
            {
                value = GlobalConstName;
            }
            if (value is string)
            {
                returnResult = GlobalConst.GetGlobalConstDataList(value as string);
            }
            string param = "0";
            if (parameter != null)
            {
                param = parameter.ToString();
            }
            // Only the exact text "1" adds the blank entry. For example, with no usable name and
            // parameter "1", the result is a one-item list holding just the blank entry.
            if (param == "1")
            {
                returnResult.Insert(0, GlobalConst.GetBlankGlobalConst());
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
