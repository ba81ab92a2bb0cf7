/*
 * Lets a pair of radio buttons edit one ConditionMode value, with the binding parameter naming
 * which button this is: "GE" and "LE" form one pair, "A" and "O" the other. Convert checks the
 * button whose mode is current. ConvertBack maps a checked button to its own mode and an unchecked
 * one to its partner's. A value and parameter from different pairs yield UnsetValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Cubic.FuturePrerequisiteOrderWindow.Converter
{
    public class ConverterBool2ConditionMode : MarkupExtension, IValueConverter
    {

        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null)
                return DependencyProperty.UnsetValue;

            // value must be a boxed ConditionMode, since the cast throws otherwise. A parameter
            // from the other pair, for example And with "GE", falls through to UnsetValue.
            if ((ConditionMode)value == ConditionMode.GradeAndeEqual)
            {
                if (parameter.ToString() == "GE")
                    return true;
                else if (parameter.ToString() == "LE")
                    return false;
            }
            else if ((ConditionMode)value == ConditionMode.LessAndEqual)
            {
                if (parameter.ToString() == "GE")
                    return false;
                else if (parameter.ToString() == "LE")
                    return true;
            }
            else if ((ConditionMode)value == ConditionMode.And)
            {
                if (parameter.ToString() == "A")
                    return true;
                else if (parameter.ToString() == "O")
                    return false;
            }
            else if ((ConditionMode)value == ConditionMode.Or)
            {
                if (parameter.ToString() == "A")
                    return false;
                else if (parameter.ToString() == "O")
                    return true;
            }

            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null)
                return DependencyProperty.UnsetValue;

            // Unchecking a button selects the other mode of its pair, so ConvertBack(false, "GE")
            // returns LessAndEqual and both buttons of a pair resolve to the same mode.
            if ((bool)value)
            {
                if (parameter.ToString() == "GE")
                    return ConditionMode.GradeAndeEqual;
                else if (parameter.ToString() == "LE")
                    return ConditionMode.LessAndEqual;
                else if (parameter.ToString() == "A")
                    return ConditionMode.And;
                else if (parameter.ToString() == "O")
                    return ConditionMode.Or;
            }
            else
            {
                if (parameter.ToString() == "GE")
                    return ConditionMode.LessAndEqual;
                else if (parameter.ToString() == "LE")
                    return ConditionMode.GradeAndeEqual;
                else if (parameter.ToString() == "A")
                    return ConditionMode.Or;
                else if (parameter.ToString() == "O")
                    return ConditionMode.And;
            }

            // Reached only for a parameter outside the four known codes.
            return DependencyProperty.UnsetValue;
        }

        #endregion

        /// <summary>
        /// A new instance for each XAML use, so the converter can be written inline as a markup
        /// extension.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new ConverterBool2ConditionMode();
        }
    }
}
