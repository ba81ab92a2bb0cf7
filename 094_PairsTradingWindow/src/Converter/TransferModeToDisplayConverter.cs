/*
 * Turns a PairTransferOrderInfoItem plus a string key passed as the converter parameter into a
 * Visibility, deciding whether the element tagged with that key is shown for the item. Any value
 * that is not such an item, and any item in AddPosition mode, gives Collapsed whatever the key.
 * ProvideValue returns a fresh instance, so the converter can be written inline in XAML as a
 * markup extension.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using PairsTradingWindow.Trade;

namespace PairsTradingWindow.Converter
{
    class TransferModeToDisplayConverter : MarkupExtension, IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value is PairTransferOrderInfoItem)
            {
                var strValue = value as PairTransferOrderInfoItem;
                // A null parameter becomes an empty key, which matches none of the cases below.
                var curKeyStr = (parameter == null ? "" : parameter.ToString());

                if(strValue!=null)
                {
                    if(strValue.TransferMode==TransferMode.AddPosition)
                    {
                        return Visibility.Collapsed;
                    }
                    else if (curKeyStr == "00" || curKeyStr == "10")
                    {
                        // Keys "00" and "10" are shown for every mode except AddPosition, which
                        // the check above has already excluded.
                        return Visibility.Visible;
                    }
                    else if (strValue.TransferMode == TransferMode.SubPosition)
                    {
                        // SubPosition pairs key "13" with buy legs and "14" with sell legs: a sell
                        // item with key "13" is Collapsed, and with "14" it is Visible.
                        if (strValue.BSType == 'B' && curKeyStr == "13")
                        {
                            return Visibility.Visible;
                        }
                        else if (strValue.BSType == 'S' && curKeyStr == "14")
                        {
                            return Visibility.Visible;
                        }
                        return Visibility.Collapsed;
                    }
                    else if (strValue.TransferMode ==TransferMode.NewOpen)
                    {
                        // NewOpen uses key "11" for 'B' and "12" for 'S'; any other key or side,
                        // and any mode not named here, gives Collapsed.
                        if (strValue.BSType == 'B' && curKeyStr =="11")
                        {
                            return Visibility.Visible;
                        }
                        else if (strValue.BSType == 'S' && curKeyStr =="12")
                        {
                            return Visibility.Visible;
                        }
                        return Visibility.Collapsed;
                    }
                    else
                    {
                        return Visibility.Collapsed;
                    }
                }
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Display only; converting back is not supported.
            throw new NotSupportedException();
        }

        #endregion

        #region MarkupExtension Members

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new TransferModeToDisplayConverter();
        }

        #endregion
    }
}
