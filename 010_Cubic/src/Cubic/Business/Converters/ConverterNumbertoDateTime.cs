/*
 * Turns a bound long or int into date text using DateTimeHelper: long values go through ToDateTime
 * and int values through ToDate. A converter parameter, if given, is used as the DateTime format
 * string. Without one, long values give the long date form and int values the short date form. Any
 * other input type, and any conversion error, yields null after the error is logged.
 */
using System;
using System.Windows.Markup;
using System.Windows.Data;
using QuadeRia.Common.Helpers;

namespace Cubic.Business.Converters
{
    /// <summary>
    /// //传入的int型装换成DateTime类型
    /// </summary>
    public class ConverterNumbertoDateTime : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new ConverterNumbertoDateTime();
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string formate = string.Empty;
            if (parameter != null)
            {
                // The parameter is used verbatim as a standard or custom format string, for
                // example yyyy-MM-dd.
                formate = parameter.ToString();
            }

            if (value is long)
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(formate))
                    {
                        // ToLongDateString and ToString(format) use the thread's current culture,
                        // not the culture argument passed to Convert.
                        return DateTimeHelper.ToDateTime((long)value).ToLongDateString();
                    }
                    else
                    {
                        return DateTimeHelper.ToDateTime((long)value).ToString(formate);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg("long型转化为DateTime异常 {0}", ex.Message.ToString());
                    return null;
                }
            }
            else if (value is int)
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(formate))
                    {
                        return DateTimeHelper.ToDate((int)value).ToShortDateString();
                    }
                    else
                    {
                        return DateTimeHelper.ToDate((int)value).ToString(formate);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg("int型转化为DateTime异常 {0}", ex.Message.ToString());
                    return null;
                }
            }

            // A boxed value of any other type, such as a string or a DateTime, is not converted at
            // all.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
