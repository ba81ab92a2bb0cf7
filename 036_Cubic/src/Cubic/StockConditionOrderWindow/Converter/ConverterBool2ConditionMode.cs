/*
 * Converts a ConditionMode to a bool for a pair of options chosen by the converter parameter:
 * "GE"/"LE" for the two comparison modes and "A"/"O" for And/Or. Convert returns true only when
 * the parameter names the current mode. ConvertBack maps true to the named mode and false to the
 * other mode of that pair. ProvideValue lets XAML use the class as a markup extension.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Cubic.StockConditionOrderWindow.Converter
{
    public class ConverterBool2ConditionMode : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value or parameter gives UnsetValue, so the binding target receives no bool.
            if (value == null || parameter == null) return DependencyProperty.UnsetValue;
            // The unboxing cast expects a ConditionMode. A parameter from the other pair, for
            // example mode And with "GE", matches no branch and falls through to UnsetValue.
            if ((ConditionMode) value == ConditionMode.GradeAndeEqual)
            {
                if (parameter.ToString() == "GE") return true;
                if (parameter.ToString() == "LE") return false;
            }
            else if ((ConditionMode) value == ConditionMode.LessAndEqual)
            {
                if (parameter.ToString() == "GE") return false;
                if (parameter.ToString() == "LE") return true;
            }
            else if ((ConditionMode) value == ConditionMode.And)
            {
                if (parameter.ToString() == "A") return true;
                if (parameter.ToString() == "O") return false;
            }
            else if ((ConditionMode) value == ConditionMode.Or)
            {
                if (parameter.ToString() == "A") return false;
                if (parameter.ToString() == "O") return true;
            }
            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null) return DependencyProperty.UnsetValue;
            // Passing false picks the opposite mode of the pair: "GE" with false gives
            // LessAndEqual.
            if ((bool) value)
            {
                if (parameter.ToString() == "GE") return ConditionMode.GradeAndeEqual;
                if (parameter.ToString() == "LE") return ConditionMode.LessAndEqual;
                if (parameter.ToString() == "A") return ConditionMode.And;
                if (parameter.ToString() == "O") return ConditionMode.Or;
            }
            else
            {
                if (parameter.ToString() == "GE") return ConditionMode.LessAndEqual;
                if (parameter.ToString() == "LE") return ConditionMode.GradeAndeEqual;
                if (parameter.ToString() == "A") return ConditionMode.Or;
                if (parameter.ToString() == "O") return ConditionMode.And;
            }
            // This is reached only for a parameter other than the four keys.
            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Each use in XAML gets a new converter instance.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new ConverterBool2ConditionMode();
        }
    }
}
