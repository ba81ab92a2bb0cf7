/*
 * Picks one of two shared Styles from a boolean flag for XAML bindings: true gives the
 * "StyleNonEnalbe" resource and false gives the "StyleEnalbe" one. Both Styles are resolved lazily
 * through a helper element and cached for reuse.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace Cubic.AccountManage
{
    [MarkupExtensionReturnType(typeof(IValueConverter))]
    [ValueConversion(typeof(char), typeof(Brush))]
    public class Delete2Brush : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Created on the first Convert call and shared by every converter instance, so all
        /// bindings reuse the same cached Styles.
        /// </summary>
        public static DeleteBrushes Brushes;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new Delete2Brush();
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (Brushes == null)
                Brushes = new DeleteBrushes();
            // The value must be a boxed bool; null or any other type throws here.
            bool v = (bool)value;
            if (v)
                return Brushes.NonEnalbeStyle;

            return Brushes.NormalStyle;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// Derives from FrameworkElement, which supplies TryFindResource. Because Convert creates it
    /// standalone, keys resolve beyond its own resources through application and theme resources.
    /// </summary>
    public class DeleteBrushes : FrameworkElement
    {
        public Style _NormalBrush;

       

        private Style _NonEnalbeBrush;

        public Style NormalStyle
        {
            get
            {
                // A missing resource leaves the field null, so the lookup is retried on every read
                // until it succeeds.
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
