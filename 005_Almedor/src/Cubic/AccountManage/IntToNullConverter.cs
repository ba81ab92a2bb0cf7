/*
 * Shows an int of zero as an empty field and turns blank input back into zero, for two-way
 * bindings.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows;
using System.Windows.Controls;

namespace Cubic.AccountManage
{
    /// <summary>
    /// 0和空文本类型
    /// </summary>
    [MarkupExtensionReturnType(typeof(IValueConverter))]
    [ValueConversion(typeof(int), typeof(object))]
    public class IntToNullConverter : MarkupExtension, IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // For example, 5 stays 5 while 0 becomes null; a non-int value throws on the cast.
            int result=(int)value;
            if (result==0)
                return null;
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null input throws on ToString. Blank or whitespace text gives 0, and non-numeric
            // text makes int.Parse throw FormatException.
            string str = value.ToString();
            if (string.IsNullOrWhiteSpace(str))
                return 0;
            return int.Parse( str);
        }

        #endregion

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new IntToNullConverter();
        }
    }


}
