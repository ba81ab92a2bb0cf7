/*
 * Shows an enum value by the Name of its [Display] attribute in one-way bindings; ConvertBack is
 * not supported.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Reflection;
using System.Windows.Data;

namespace QuadeRia.Common.Converters
{
    /// <summary>
    /// Shows an enum value by the Name of its [Display] attribute, else by its name.
    /// </summary>
    public class EnumDisplayConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;
            // A non-enum value, or an enum value with no field of that name (such as combined
            // flags or an undefined number), finds no field and falls back to ToString.
            FieldInfo field = value.GetType().IsEnum ? value.GetType().GetField(value.ToString()) : null;
            var display = field == null ? null : (DisplayAttribute)Attribute.GetCustomAttribute(field, typeof(DisplayAttribute));
            return display != null ? display.GetName() : value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
