/*
 * Maps a batch status value to a brush for WPF bindings by comparing the value's string form, so
 * "0", "1" and "2" match whatever type holds them. As a markup extension it can be used inline in
 * XAML without a resource entry.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Markup;

namespace Cubic.BasketOrderWindow
{
    public class ConvertBatchStatus2Color : MarkupExtension, IValueConverter
    {
        public ConvertBatchStatus2Color() { }
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new ConvertBatchStatus2Color();
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value or any other status falls through to this new brush, which has no
            // colour set.
            SolidColorBrush ret = new SolidColorBrush();
            if (value != null)
            {
                if (value.ToString() == "0")
                {
                    ret = Brushes.Orange;
                }
                else if (value.ToString() == "1")
                {
                    ret = Brushes.Sienna;
                }
                else if (value.ToString() == "2")
                {
                    ret = Brushes.Gold;
                }
            }
            return ret;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way binding is supported; converting a brush back to a status throws.
            throw new NotImplementedException();
        }
    }
}
