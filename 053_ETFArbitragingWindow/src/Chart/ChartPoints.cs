using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ETFArbitragingWindow.Chart
{
    /// <summary>
    /// 套利价位: the knock points of the arbitrage orders shown on the chart.
    /// </summary>
    public class ArbitragingPoints : ObservableCollection<KnockPoint>
    {
    }

    /// <summary>
    /// 机会价位: the points where an arbitrage chance was seen.
    /// </summary>
    public class OpportunePoints : ObservableCollection<KnockPoint>
    {
    }

    /// <summary>
    /// Places an ExecutionButton on each arbitrage point of the host (ChartHost.OnRender re-arranges it).
    /// </summary>
    public class ArbitragingPanel : Canvas
    {
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            var host = DataContext as ChartHost;
            Children.Clear();
            if (host != null && host.ArbitragingPoints != null)
            {
                foreach (var point in host.ArbitragingPoints)
                {
                    Point p;
                    if (ChartPointHelper.TryGetPosition(host, point, out p))
                    {
                        var button = new ExecutionButton { Width = 8, Height = 8, ToolTip = point.KnockPrice };
                        SetLeft(button, p.X - 4);
                        SetTop(button, p.Y - 4);
                        Children.Add(button);
                    }
                }
            }
            return base.ArrangeOverride(arrangeSize);
        }
    }

    /// <summary>
    /// Draws the chance points of the host: up points in the rise colour, the others in the fall colour.
    /// </summary>
    public class OpportunePanel : FrameworkElement
    {
        protected override void OnRender(DrawingContext drawingContext)
        {
            var host = DataContext as ChartHost;
            if (host == null || host.OpportunePoints == null)
                return;
            foreach (var point in host.OpportunePoints)
            {
                Point p;
                if (ChartPointHelper.TryGetPosition(host, point, out p))
                {
                    var pen = point.UDFlag ? host.ChartInfo.RisePen : host.ChartInfo.FallPen;
                    drawingContext.DrawEllipse(pen.Brush, pen, p, 3, 3);
                }
            }
        }
    }

    internal static class ChartPointHelper
    {
        /// <summary>
        /// The point's place: x from the first axis time not before KnockTime, y from KnockPrice
        /// against the data middle, as DataChart draws its lines.
        /// </summary>
        internal static bool TryGetPosition(ChartHost host, KnockPoint point, out Point position)
        {
            position = new Point();
            if (host.ChartInfo == null || host.MyChartData == null || host.ChartInfo.XAxisInfo.TimeValue == null)
                return false;
            int index = host.ChartInfo.XAxisInfo.TimeValue.FindIndex(t => t >= point.KnockTime);
            if (index < 0)
                return false;
            position = new Point(index * host.ChartInfo.XAxisInfo.PerWidth + host.ChartInfo.XAxisInfo.Left,
                host.ChartInfo.YAxisInfo.MidHeight + (host.MyChartData.Middle - point.KnockPrice) * host.ChartInfo.YAxisInfo.PerValueOfHeight);
            return true;
        }
    }
}
