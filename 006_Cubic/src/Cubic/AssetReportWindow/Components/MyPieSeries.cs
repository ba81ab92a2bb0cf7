/*
 * Adds one style-typed dependency property, ActualLegendItemStyle, to the charting library's pie
 * series, registered without metadata, so it has no default value and no change callback.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;

namespace Cubic.AssetReportWindow.Components
{
    public sealed class MyPieSeries : PieSeries
    {
        public Style ActualLegendItemStyle
        {
            get { return GetValue(ActualLegendItemStyleProperty) as Style; }
            set { SetValue(ActualLegendItemStyleProperty, value); }
        }

        public static readonly DependencyProperty ActualLegendItemStyleProperty = DependencyProperty.Register("ActualLegendItemStyle", typeof(Style), typeof(MyPieSeries), null);
    }
}
