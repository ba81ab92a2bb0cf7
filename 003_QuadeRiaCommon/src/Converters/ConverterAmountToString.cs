using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

// Runtime-loaded templates (032 StrategyDetailComponent) name these converters by this URI.
[assembly: XmlnsDefinition("http://www.torvalix.com/GUI/Common", "QuadeRia.Common.Converters")]

namespace QuadeRia.Common.Converters
{
    /// <summary>
    /// Shows an amount (a number, or text of one) in the number format given as parameter, e.g.
    /// "N0": 1234.5 gives "1,235". A value that is no number is shown as it is.
    /// </summary>
    public class ConverterAmountToString : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new ConverterAmountToString();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;
            double amount;
            if (!double.TryParse(System.Convert.ToString(value, CultureInfo.CurrentCulture), NumberStyles.Any, CultureInfo.CurrentCulture, out amount))
                return value;
            return amount.ToString(parameter as string, CultureInfo.CurrentCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
