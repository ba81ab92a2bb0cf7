/*
 * Draws date labels on a strip 16 pixels tall. It uses the same x formula as LineSeries, so each
 * label sits under the point of its day when the series have as many items as Days has dates.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace QuadeRia.Controls.Charting
{
    /// <summary>
    /// Date axis under the charts: labels the days that the series above plot, spread the same way
    /// (first day at the left edge, last at the right), showing at most LabelCount dates.
    /// </summary>
    public class NDayAxis : FrameworkElement
    {
        public static readonly DependencyProperty DaysProperty =
            DependencyProperty.Register("Days", typeof(IList<DateTime>), typeof(NDayAxis),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty LabelCountProperty =
            DependencyProperty.Register("LabelCount", typeof(int), typeof(NDayAxis),
                new FrameworkPropertyMetadata(5, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty ForegroundProperty =
            DependencyProperty.Register("Foreground", typeof(Brush), typeof(NDayAxis),
                new FrameworkPropertyMetadata(Brushes.Gray, FrameworkPropertyMetadataOptions.AffectsRender));

        public IList<DateTime> Days
        {
            get { return (IList<DateTime>)GetValue(DaysProperty); }
            set { SetValue(DaysProperty, value); }
        }

        public int LabelCount
        {
            get { return (int)GetValue(LabelCountProperty); }
            set { SetValue(LabelCountProperty, value); }
        }

        public Brush Foreground
        {
            get { return (Brush)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            // Asks for no width of its own and a fixed 16-pixel height for the tick and text.
            return new Size(0, 16);
        }

        protected override void OnRender(DrawingContext dc)
        {
            IList<DateTime> days = Days;
            if (days == null || days.Count == 0 || LabelCount < 1)
            {
                return;
            }
            // There are never more labels than dates, so the indices below do not repeat.
            int labels = Math.Min(LabelCount, days.Count);
            for (int i = 0; i < labels; i++)
            {
                // Spreads labels from the first to the last date with integer division: 10 days
                // and 5 labels give indices 0, 2, 4, 6, 9.
                int index = labels > 1 ? (days.Count - 1) * i / (labels - 1) : 0;
                // A single date is centred, as LineSeries does with one item.
                double x = days.Count > 1 ? ActualWidth * index / (days.Count - 1) : ActualWidth / 2;
                var text = new FormattedText(days[index].ToString("MM-dd", CultureInfo.CurrentCulture), CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight, new Typeface("Arial"), 10, Foreground);
                // Each label gets a 3-pixel tick at the top, with the text just below it.
                dc.DrawLine(new Pen(Foreground, 1), new Point(x, 0), new Point(x, 3));
                // The text is centred on its tick but pushed back inside the left and right edges.
                dc.DrawText(text, new Point(Math.Min(Math.Max(0, x - text.Width / 2), ActualWidth - text.Width), 3));
            }
        }
    }
}
