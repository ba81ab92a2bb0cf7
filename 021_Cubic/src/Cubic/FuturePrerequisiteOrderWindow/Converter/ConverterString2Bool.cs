/*
 * Maps the buy/sell code to a boolean for a toggle-style control: "B" is true and "S" is false.
 * Writing back gives the matching one-letter string.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;
using System.Windows;

namespace Cubic.FuturePrerequisiteOrderWindow.Converter
{
    public class ConverterString2Bool : MarkupExtension, IValueConverter
    {

        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return DependencyProperty.UnsetValue;

            // Comparing ToString results lets a char 'B', as in BSType, match as well as a string.
            // Any other code yields UnsetValue.
            if (value.ToString() == "B")
                return true;
            else if (value.ToString() == "S")
                return false;

            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return DependencyProperty.UnsetValue;

            if ((bool)value)
                return "B";
            else
                return "S";
        }

        #endregion

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new ConverterString2Bool();
        }
    }
}
