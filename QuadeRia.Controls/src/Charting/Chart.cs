using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace QuadeRia.Controls.Charting
{
    /// <summary>
    /// Plot area of a line chart (011 TrackingAnalysisChart, 094 HistoricalSpreadAnalysisChart): its
    /// axes and series are children laid over each other on the whole area; the series share the
    /// value range that the chart's first axis gives.
    /// </summary>
    public class Chart : Panel
    {
        /// <summary>Axes are children of the chart; this lets XAML add them by property element.</summary>
        public UIElementCollection Axes
        {
            get { return Children; }
        }

        /// <summary>Series are children of the chart; this lets XAML add them by property element.</summary>
        public UIElementCollection Series
        {
            get { return Children; }
        }

        internal DoubleAxis Axis
        {
            get { return Children.OfType<DoubleAxis>().FirstOrDefault(); }
        }

        /// <summary>The lowest and highest value of all series and the largest item count.</summary>
        internal void GetDataRange(out double min, out double max, out int count)
        {
            min = double.MaxValue;
            max = double.MinValue;
            count = 0;
            foreach (var series in Children.OfType<LineSeries>())
            {
                List<double> values = series.GetValues();
                count = System.Math.Max(count, values.Count);
                foreach (double v in values.Where(v => !double.IsNaN(v) && !double.IsInfinity(v)))
                {
                    min = System.Math.Min(min, v);
                    max = System.Math.Max(max, v);
                }
            }
        }

        /// <summary>The value range to plot: the axis's range, or the data range without an axis.</summary>
        internal bool GetRange(out double low, out double high, out int count)
        {
            double min, max;
            GetDataRange(out min, out max, out count);
            if (min > max)
            {
                low = high = 0;
                return false;
            }
            DoubleAxis axis = Axis;
            if (axis != null)
            {
                axis.GetRange(min, max, out low, out high);
            }
            else
            {
                low = min;
                high = max;
            }
            if (high <= low)
            {
                high = low + 1;
            }
            return true;
        }

        internal void Redraw()
        {
            foreach (UIElement child in Children)
            {
                child.InvalidateVisual();
            }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            foreach (UIElement child in Children)
            {
                child.Measure(availableSize);
            }
            return new Size();
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            foreach (UIElement child in Children)
            {
                child.Arrange(new Rect(finalSize));
            }
            return finalSize;
        }
    }
}
