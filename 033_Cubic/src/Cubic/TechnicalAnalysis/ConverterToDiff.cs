/*
 * Produces the change figures for the bar under a chart cursor: price difference, percentage
 * change, amplitude and turnover rate, chosen by the converter parameter. The second bound value
 * must be the TechnicalAnalysic. The cursor bar's close, high, low and volume come from its
 * CursorLineData, and the reference close comes from FocusedDataSource. Any exception or unmatched
 * case yields DependencyProperty.UnsetValue, so the binding falls back instead of showing a
 * figure.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Markup;
using Cubic.GlobalInfo;
using QuadeRia.Common;

namespace Cubic.TechnicalAnalysis
{
    internal class ConverterToDiff : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (values == null)
                {
                    return DependencyProperty.UnsetValue;
                }

                // values[0] is only checked for null and is never read; the chart itself arrives
                // as values[1].
                if (values.Length == 2 && values[0] != null && values[1] is TechnicalAnalysic)
                {
                    TechnicalAnalysic ta = values[1] as TechnicalAnalysic;
                    // With view start 0 and cursor 0, the index computed below would be -1, so
                    // this case returns early.
                    if (ta.DataView.Start == 0 && ta.CursorXValue == 0)
                    {
                        return DependencyProperty.UnsetValue;
                    }

                    //当前收盘价
                    double closeprice = ta.CursorLineData.Close;
                    if (ta.DataSource.Count == 0)
                    {
                        return DependencyProperty.UnsetValue;
                    }
                    double yeserdayclose = 0.0;
                    // With one focused bar, that bar's own close is the reference. With none, the
                    // reference stays 0: DIFFRATE and AMPLITUDE then return "0%", and DIFF returns
                    // the full close.
                    if (ta.FocusedDataSource.Count == 1)
                    {
                        yeserdayclose = ta.FocusedDataSource[0].Close;
                    }
                    else if (ta.FocusedDataSource.Count > 1)
                    {
                        // The reference is the bar just before the cursor. Start 10 and
                        // CursorXValue 5 give index 14; with only 12 focused bars, the index is
                        // pulled back to 10, the second-to-last bar.
                        int index = ta.DataView.Start + ta.CursorXValue - 1;
                        if (index >= ta.FocusedDataSource.Count)
                        {
                            index = ta.FocusedDataSource.Count - 2;
                        }
                        yeserdayclose = ta.FocusedDataSource[index].Close;
                    }

                    // A null parameter makes ToString throw, and the catch turns that into
                    // UnsetValue. A name other than these four also ends in UnsetValue.
                    if (parameter.ToString() == "DIFF")
                    {
                        double diff = closeprice - yeserdayclose;
                        // Decimal sets the number of places: close 10.5, reference 10 and Decimal
                        // 2 give "0.50".
                        return string.Format("{0:F" + ta.DetailInfoSymbol.Decimal + "}", diff);
                    }
                    else if (parameter.ToString() == "DIFFRATE")
                    { 
                        double diff = closeprice - yeserdayclose;
                        string retString = string.Empty;
                        if (yeserdayclose == 0)
                        {
                            retString = "0%";
                        }
                        else
                        {
                            retString = string.Format("{0:P2}", diff / yeserdayclose);
                        }

                        return retString;
                    }
                    else if (parameter.ToString() == "AMPLITUDE")
                    {
                        if (yeserdayclose == 0)
                        {
                            return "0%";
                        }

                        double highLowDis = Math.Abs(ta.CursorLineData.High - ta.CursorLineData.Low);
                        // The cursor bar's range is measured against the reference close. High 11,
                        // low 10 and reference 10 give 0.1, which is shown as ten percent with two
                        // decimals.
                        return string.Format("{0:P2}", highLowDis / yeserdayclose);
                    }
                    else if (parameter.ToString() == "TURNOVERRATE")
                    {
                        //换手率=成交量/流通股本
                        if (ta.DetailInfoSymbol.TotalCirculatingShare == 0.0)
                        {
                            return "0%";
                        }

                        return string.Format("{0:P2}", ta.CursorLineData.Vol / ta.DetailInfoSymbol.TotalCirculatingShare);
                    }
                }
            }
            catch (Exception)
            { 
            }
            return DependencyProperty.UnsetValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new ConverterToDiff();
        }
    }
}
