/*
 * Draws one polyline per series from ItemsSource, reading each item's value through the property
 * named by ValuePath or by converting the item itself. The value range and x spacing come from the
 * parent Chart, which combines all its series, so a data change in one series asks the chart to
 * redraw every child. Subscribing to the collection's change notifications keeps the line in step
 * with added or removed items.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace QuadeRia.Controls.Charting
{
    /// <summary>
    /// A line through the values of ItemsSource (read by ValuePath, or the items themselves), the
    /// items spread evenly over the chart's width in their order.
    /// </summary>
    public class LineSeries : FrameworkElement
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(LineSeries),
                new FrameworkPropertyMetadata(null, OnItemsSourceChanged));
        public static readonly DependencyProperty ValuePathProperty =
            DependencyProperty.Register("ValuePath", typeof(string), typeof(LineSeries),
                new FrameworkPropertyMetadata(null, OnDataChanged));
        public static readonly DependencyProperty StrokeProperty =
            DependencyProperty.Register("Stroke", typeof(Brush), typeof(LineSeries),
                new FrameworkPropertyMetadata(Brushes.DodgerBlue, FrameworkPropertyMetadataOptions.AffectsRender));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public string ValuePath
        {
            get { return (string)GetValue(ValuePathProperty); }
            set { SetValue(ValuePathProperty, value); }
        }

        public Brush Stroke
        {
            get { return (Brush)GetValue(StrokeProperty); }
            set { SetValue(StrokeProperty, value); }
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var series = (LineSeries)d;
            // Unhooking the old collection stops its changes from redrawing this series after it
            // is replaced.
            var oldItems = e.OldValue as INotifyCollectionChanged;
            if (oldItems != null)
            {
                oldItems.CollectionChanged -= series.OnItemsChanged;
            }
            var newItems = e.NewValue as INotifyCollectionChanged;
            if (newItems != null)
            {
                newItems.CollectionChanged += series.OnItemsChanged;
            }
            series.Redraw();
        }

        private static void OnDataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((LineSeries)d).Redraw();
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Redraw();
        }

        /// <summary>The value range is shared by the chart's series, so all of them are redrawn.</summary>
        private void Redraw()
        {
            // Nothing happens when the series is not a direct visual child of a Chart.
            var chart = VisualTreeHelper.GetParent(this) as Chart;
            if (chart != null)
            {
                chart.Redraw();
            }
        }

        internal List<double> GetValues()
        {
            var values = new List<double>();
            if (ItemsSource == null)
            {
                return values;
            }
            foreach (object item in ItemsSource)
            {
                object value = item;
                if (item != null && !string.IsNullOrEmpty(ValuePath))
                {
                    // ValuePath is looked up by name on each item through TypeDescriptor.
                    PropertyDescriptor property = TypeDescriptor.GetProperties(item)[ValuePath];
                    value = property == null ? null : property.GetValue(item);
                }
                // Null items, a missing property and a null property value all become NaN, which
                // breaks the line at that point.
                values.Add(value == null ? double.NaN : System.Convert.ToDouble(value));
            }
            return values;
        }

        protected override void OnRender(DrawingContext dc)
        {
            var chart = VisualTreeHelper.GetParent(this) as Chart;
            double low, high;
            int count;
            // Nothing is drawn without a Chart parent or when no series has a finite value.
            if (chart == null || !chart.GetRange(out low, out high, out count))
            {
                return;
            }
            List<double> values = GetValues();
            var geometry = new StreamGeometry();
            using (StreamGeometryContext ctx = geometry.Open())
            {
                bool started = false;
                for (int i = 0; i < values.Count; i++)
                {
                    // A NaN ends the current figure; the next real value begins a new one, leaving
                    // a gap.
                    if (double.IsNaN(values[i]))
                    {
                        started = false;
                        continue;
                    }
                    // x uses the chart's largest item count, not this series' own, so a shorter
                    // series ends before the right edge; e.g. count 5, width 400 and i 2 give x
                    // 200. A single item sits in the middle.
                    double x = count > 1 ? ActualWidth * i / (count - 1) : ActualWidth / 2;
                    // Higher values go up: low 10, high 20, height 100 and value 15 give y 50;
                    // high maps to 0 and low to the bottom.
                    double y = ActualHeight * (high - values[i]) / (high - low);
                    if (started)
                    {
                        ctx.LineTo(new Point(x, y), true, false);
                    }
                    else
                    {
                        // Figures are neither filled nor closed, so only the stroke shows.
                        ctx.BeginFigure(new Point(x, y), false, false);
                        started = true;
                    }
                }
            }
            // Freezing makes the geometry read-only before it is handed to the drawing context.
            geometry.Freeze();
            dc.DrawGeometry(null, new Pen(Stroke, 1), geometry);
        }
    }
}
