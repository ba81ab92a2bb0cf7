/*
 * Two WPF value converters that XAML can use inline as markup extensions, plus a few enums, a
 * settings-save delegate and a null-check helper. Int2String turns an integer-parsable value into
 * grouped digits and shows the converter parameter in place of zero. TwoFlags2Flag takes the first
 * non-blank string from a multi-binding. Each ProvideValue returns a new instance, so XAML gets a
 * converter object without declaring it as a resource. Neither converter does real
 * back-conversion.
 */
using System;
using System.Windows.Markup;
using System.Windows.Data;
using System.Windows;
using System.Globalization;

namespace Cubic.TradeComponents
{
    class Int2String : MarkupExtension, IValueConverter
    {
        public Int2String()
        { }

        /// <summary>
        /// Values come through ToString and int.TryParse. For example, 1234567 becomes "1,234,567"
        /// under en-US formatting, and 0 returns the parameter as it stands, which may be null.
        /// Text such as "abc" or "1.5" fails to parse and is returned as the text itself.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // UnsetValue tells the binding engine that there is no value, so for null input the
            // binding falls back to its FallbackValue or the property default.
            object ret = DependencyProperty.UnsetValue;
            if (value == null)
                return ret;
            int i = 0;
            if (int.TryParse(value.ToString(), out i))
            {
                if (i != 0)
                    ret = i.ToString("N0");
                else
                    ret = parameter;
            }
            else
                ret = value.ToString();

            return ret;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new Int2String();
        }
    }

    public class TwoFlags2Flag : MarkupExtension, IMultiValueConverter
    {
        public TwoFlags2Flag()
        { }

        /// <summary>
        /// Non-string and null entries are skipped. For example, {null, 5, "  ", "Buy"} yields
        /// "Buy", and input with no non-blank string yields an empty string.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string ret = string.Empty;
            if (values != null)
            {
                foreach (var v in values)
                {
                    if (v == null || !(v is string))
                        continue;
                    string vstr = v as string;
                    if (!string.IsNullOrWhiteSpace(vstr))
                    {
                        ret = vstr;
                        break;
                    }
                }
            }

            return ret;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // A null result means no source values are pushed back.
            return null;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new TwoFlags2Flag();
        }
    }

    [Serializable]
    public enum StrategyTradeShowMode
    {
        Trade = 0,
        Thumbnail = 1
    }

    [Serializable]
    public enum FastOrderType : byte
    {
        Stock = 0,
        Future = 1,
        Option = 2,
    }

    enum AddOrSet
    {
        Set = 0,
        Add = 1
    }

    internal delegate void SaveSettingHandler(Config.UCFastOrder config, EventArgs e);

    enum OrderMode
    {
        GeneralOrder = 0x01,
        TouchOrder = 0x02
    }

    static class ObjectExtensions
    {
        /// <summary>
        /// True when the object is not null.
        /// </summary>
        public static bool IsNotNull(this object obj)
        {
            return obj != null;
        }
    }
}
