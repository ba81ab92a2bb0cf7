/*
 * While ShowLabel is Visible, each render draws a vertical line at the host's current bar and a
 * label with that bar's value from the first data series, prefixed by its time when the x axis has
 * one.
 */
using System.Windows;
using System.Windows.Media;

namespace ETFArbitragingWindow.Chart.ChartBasic
{
    /// <summary>
    /// Help layer of ChartHost: a focus line at the mouse with a label of the time and value under
    /// it; ShowLabel hides it when the mouse leaves.
    /// </summary>
    public class HelpLayer : FrameworkElement
    {
        /// <summary>
        /// AffectsRender makes a change of ShowLabel redraw the layer.
        /// </summary>
        public static readonly DependencyProperty ShowLabelProperty = DependencyProperty.Register("ShowLabel", typeof(Visibility), typeof(HelpLayer),
            new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.AffectsRender));

        public Visibility ShowLabel
        {
            get { return (Visibility)GetValue(ShowLabelProperty); }
            set { SetValue(ShowLabelProperty, value); }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var host = DataContext as ChartHost;
            if (ShowLabel != Visibility.Visible || host == null || host.ChartInfo == null || host.MyChartData == null || host.MyChartData.Datas.Count == 0)
                return;
            var info = host.ChartInfo;
            var data = host.MyChartData.Datas[0].Datas;
            // A bar past the end of the series draws nothing.
            if (host.TimeValue >= data.Count)
                return;
            // The bar index maps to x as index × PerWidth + Left: bar 10 with PerWidth 2 and Left
            // 50 gives 70.
            double x = host.TimeValue * info.XAxisInfo.PerWidth + info.XAxisInfo.Left;
            DrawingHelper.DrawLine(new Point(x, info.YAxisInfo.Top), new Point(x, info.YAxisInfo.Bottom), new Pen(info.ForceLineBrush, 1), drawingContext);
            // Decimal sets the digits: with 2, a value of 3.14159 shows as 3.14.
            string text = data[host.TimeValue].ToString(string.Format("F{0}", host.MyChartData.Decimal));
            if (info.XAxisInfo.TimeValue != null && host.TimeValue < info.XAxisInfo.TimeValue.Count)
            {
                text = info.XAxisInfo.TimeValue[host.TimeValue].ToString("HH:mm") + " " + text;
            }
            DrawingHelper.DrawText(text, new Point(x, info.YAxisInfo.Top), info.LabelForeground, drawingContext);
        }
    }
}
