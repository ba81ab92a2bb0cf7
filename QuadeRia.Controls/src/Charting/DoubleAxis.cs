/*
 * Value axis placed in a Chart: GetRange turns the finite data minimum and maximum that the Chart
 * passes in into the plotted range, and OnRender asks the parent Chart for that same range and
 * draws dashed grid lines labelled with their values. Because the Chart calls GetRange when its
 * series work out their range too, the axis, its labels and the lines share one scale.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace QuadeRia.Controls.Charting
{
    /// <summary>
    /// Value axis of a Chart: gives the range its series are plotted in (the data range with a
    /// margin) and draws grid lines with their values along the left edge.
    /// </summary>
    public class DoubleAxis : FrameworkElement
    {
        /// <summary>
        /// Number of intervals, not lines: the loop in OnRender draws Lines + 1 = 6 lines, one at
        /// each edge.
        /// </summary>
        private const int Lines = 5;

        public static readonly DependencyProperty ForegroundProperty =
            DependencyProperty.Register("Foreground", typeof(Brush), typeof(DoubleAxis),
                new FrameworkPropertyMetadata(Brushes.Gray, FrameworkPropertyMetadataOptions.AffectsRender));

        public Brush Foreground
        {
            get { return (Brush)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        /// <summary>
        /// Widens the range by 5% of its span on each side, e.g. min 10, max 20 gives margin 0.5,
        /// low 9.5, high 20.5; with min == max the margin is 0 and Chart.GetRange raises high to
        /// low + 1.
        /// </summary>
        public virtual void GetRange(double min, double max, out double low, out double high)
        {
            double margin = (max - min) * 0.05;
            low = min - margin;
            high = max + margin;
        }

        protected override void OnRender(DrawingContext dc)
        {
            // Only a direct visual child of a Chart draws; GetRange returns false when no series
            // has a finite value, and then nothing is drawn.
            var chart = VisualTreeHelper.GetParent(this) as Chart;
            double low, high;
            int count;
            if (chart == null || !chart.GetRange(out low, out high, out count))
            {
                return;
            }
            var pen = new Pen(Foreground, 0.5) { DashStyle = DashStyles.Dash };
            for (int i = 0; i <= Lines; i++)
            {
                // Lines run top to bottom while values run high to low, e.g. low 0, high 10, i = 1
                // gives y = ActualHeight / 5 and label 8.
                double y = ActualHeight * i / Lines;
                double value = high - (high - low) * i / Lines;
                dc.DrawLine(pen, new Point(0, y), new Point(ActualWidth, y));
                var text = new FormattedText(value.ToString("0.###", CultureInfo.CurrentCulture), CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight, new Typeface("Arial"), 10, Foreground);
                // Each label sits just above its line, clamped so the top label (y = 0) starts at
                // 0 and the bottom one stays inside the area.
                dc.DrawText(text, new Point(2, System.Math.Min(System.Math.Max(0, y - text.Height), ActualHeight - text.Height)));
            }
        }
    }

    /// <summary>A value axis whose range is symmetrical around zero, for spreads and differences.</summary>
    public class SymmetricalDoubleAxis : DoubleAxis
    {
        public override void GetRange(double min, double max, out double low, out double high)
        {
            // Spans the larger magnitude plus 5% each way, e.g. min -3, max 2 gives high 3.15, low
            // -3.15; all-zero data gives 0 and 0, which Chart.GetRange turns into 0 to 1.
            high = System.Math.Max(System.Math.Abs(min), System.Math.Abs(max)) * 1.05;
            low = -high;
        }
    }
}
