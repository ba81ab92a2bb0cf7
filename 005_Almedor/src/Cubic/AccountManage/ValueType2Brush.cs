/*
 * Picks a Style from a one-character flag: '0' selects the "StyleNonEnalbe" resource and any other
 * character selects "StyleEnalbe". It follows the same pattern as Delete2Brush but keeps its own
 * static cache of resolved Styles.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows;
using System.Windows.Controls;

namespace Cubic.AccountManage
{
    [MarkupExtensionReturnType(typeof(IValueConverter))]
    [ValueConversion(typeof(Char), typeof(Style))]
    public class ValueType2Brush : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Created on the first Convert call and then shared by every instance of this converter.
        /// </summary>
        public static ValueTypeBrushes Brushes;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new ValueType2Brush();
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
           

            if (Brushes==null)
                Brushes = new ValueTypeBrushes();
            // Expects a boxed char; null or any other type throws on this cast.
            char v = (char)value;
            if (v == '0')
                return Brushes.NonEnalbeStyle;
          
            return Brushes.NormalStyle;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// Created standalone as a FrameworkElement, so its TryFindResource resolves the keys through
    /// application and theme resources.
    /// </summary>
    public class ValueTypeBrushes : FrameworkElement
    {
        public Style _NormalBrush;

       

        private Style _NonEnalbeBrush;

        public Style NormalStyle
        {
            get
            {
                // A null result is not remembered, so a missing resource is looked up again on
                // each read.
                if (_NormalBrush == null)
                    _NormalBrush = TryFindResource("StyleEnalbe") as Style;
                return _NormalBrush;
            }
        }

        public Style NonEnalbeStyle
        {
            get
            {
                if (_NonEnalbeBrush == null)
                    _NonEnalbeBrush = TryFindResource("StyleNonEnalbe") as Style;
                return _NonEnalbeBrush;
            }
        }
    }
}
