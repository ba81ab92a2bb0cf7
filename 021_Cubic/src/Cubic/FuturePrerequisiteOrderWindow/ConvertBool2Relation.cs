/*
 * Binds a checkbox-style boolean to a condition's relation object: an And instance reads as true
 * and anything else as false, and writing back creates a new And for true or a new Or for false.
 * As a XAML markup extension it hands out a fresh converter for each use.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;
using System.Windows;

namespace Cubic.FuturePrerequisiteOrderWindow
{
    public  class ConvertBool2Relation:MarkupExtension,IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new ConvertBool2Relation();
        }

        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return DependencyProperty.UnsetValue;


            // The test is on the exact runtime type, so a subclass of And would read as false.
            if (value.GetType() == typeof(And))
                return true;
            else
                return false;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return DependencyProperty.UnsetValue;

            if ((bool)value)
                return  new  And();
            else
                return new Or();        
        }

        #endregion
    }
}
