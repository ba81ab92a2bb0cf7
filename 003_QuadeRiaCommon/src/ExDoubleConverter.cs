/*
 * Converts values between ExDouble and string, double or int for System.ComponentModel type
 * conversion. CanConvertFrom and CanConvertTo accept the same three types. ConvertFrom reduces
 * each input to a double and wraps it in an ExDouble. ConvertTo unwraps an ExDouble into the
 * requested type. No state is kept between calls.
 */
using System;
using System.ComponentModel;

namespace QuadeRia.Common
{
    /// <summary>
    /// 提供<see cref="ExDouble"/>类型转换到其他类型的功能。
    /// </summary>
    public class ExDoubleConverter : TypeConverter
    {
        /// <summary>
        /// 该类型转换器是否支持将提供的类型转换为目标类型。
        /// </summary>
        /// <param name="context">一个 ITypeDescriptorContext，它提供格式化上下文。</param>
        /// <param name="sourceType">一个 Type，它表示要转换的类型。</param>
        /// <returns>如果可以转换该类型，则为 true；否则为 false。</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string) || sourceType == typeof(double) || sourceType == typeof(int)) return true;
            return false;
        }

        /// <summary>
        /// 将给定值对象转换为目标对象类型。
        /// </summary>
        /// <param name="context">一个 ITypeDescriptorContext，它提供格式化上下文。</param>
        /// <param name="culture">要使用的当前区域性。</param>
        /// <param name="value">表示要转换的值的 Object。</param>
        /// <returns>表示所转换的值的 Object。</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            double result = 0;
            if (value == null) return result;
            if (value is string)
            {
                // TryParse uses the current thread culture and sets result to 0 when parsing
                // fails, so "abc" converts to an ExDouble of 0.
                if (!Double.TryParse(value as string, out result))
                {
                }
            }
            else if (value is double)
            {
                result = (double)value;
            }
            else if (value is int)
            {
                // The int passes through ExDouble.Parse and an explicit cast back to double, and
                // is then wrapped again below.
                result = (double)ExDouble.Parse((int)value);
            }
            // Every non-null input ends here as an ExDouble made from result, including inputs of
            // unlisted types, which keep result at 0.
            return (ExDouble)result;
        }

        /// <summary>
        /// ConvertTo 方法确定该类型转换器能否将指定值转换为指定的类型。
        /// </summary>
        /// <param name="context">一个 ITypeDescriptorContext，它提供格式化上下文。</param>
        /// <param name="destinationType">一个 Type，它表示要转换到的类型。</param>
        /// <returns>如果可以转换成指定类型，则为 true；否则为 false。</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string) || destinationType == typeof(double) || destinationType == typeof(int)) return true;
            return false;
        }

        /// <summary>
        /// 将给定值对象转换为目标对象类型。
        /// </summary>
        /// <param name="context">一个 ITypeDescriptorContext，它提供格式化上下文。</param>
        /// <param name="culture">要使用的当前区域性。</param>
        /// <param name="value">要转换的值。</param>
        /// <param name="destinationType">要将值转换成的 Type。</param>
        /// <returns>转换后的值。</returns>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            object result = null;
            // A null value or any value that is not an ExDouble returns null instead of throwing.
            if (value == null || !(value is ExDouble)) return result;
            ExDouble p = (ExDouble)value;
            if (destinationType == typeof(string))
            {
                result = p.ToString();
            }
            else if (destinationType == typeof(double))
            {
                result = p.Value;
            }
            else if (destinationType == typeof(int))
            {
                // A null format provider is passed, so how the value becomes an int is decided
                // inside ExDouble.ToInt32.
                result = p.ToInt32(null);
            }
            // A destination type other than string, double or int matches no branch and returns
            // null.
            return result;
        }
    }
}
