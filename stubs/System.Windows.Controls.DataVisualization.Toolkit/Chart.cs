// Stand-in for Chart of the WPF Toolkit (System.Windows.Controls.DataVisualization.Toolkit, not
// served): holds its Series and draws them, the pie series as a pie with a legend and the column
// series as bars grouped by independent value (006 AssetReportWindow PieChart and ColumnChart, 027 MarketPieChart).
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace System.Windows.Controls.DataVisualization.Charting
{
    [ContentProperty("Series")]
    public class Chart : Control
    {
        private static readonly Brush[] Palette = { Brushes.SteelBlue, Brushes.Orange, Brushes.SeaGreen, Brushes.IndianRed, Brushes.MediumPurple, Brushes.Goldenrod };

        private readonly System.Collections.Generic.List<Series> _logical = new System.Collections.Generic.List<Series>();

        public Chart()
        {
            Series = new ObservableCollection<Series>();
            Series.CollectionChanged += OnSeriesChanged;
        }

        public ObservableCollection<Series> Series { get; private set; }

        protected override IEnumerator LogicalChildren
        {
            get { return _logical.GetEnumerator(); }
        }

        private void OnSeriesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (Series series in _logical.Except(Series).ToList())
            {
                series.Owner = null;
                RemoveLogicalChild(series);
                _logical.Remove(series);
            }
            foreach (Series series in Series.Except(_logical).ToList())
            {
                // As logical children the series find the resources that SetResourceReference names.
                series.Owner = this;
                AddLogicalChild(series);
                _logical.Add(series);
            }
            InvalidateVisual();
        }

        internal static Brush FillOf(DataPointSeries series, int index)
        {
            for (Style style = series.DataPointStyle; style != null; style = style.BasedOn)
            {
                Setter background = style.Setters.OfType<Setter>().FirstOrDefault(s => s.Property == BackgroundProperty);
                if (background != null && background.Value is Brush)
                {
                    return (Brush)background.Value;
                }
            }
            return Palette[index % Palette.Length];
        }

        private FormattedText Text(object value)
        {
            return new FormattedText(Convert.ToString(value, CultureInfo.CurrentCulture), CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight, new Typeface("Arial"), 11, Foreground ?? Brushes.Black);
        }

        /// <summary>
        /// Draws straight in OnRender, with no template, title or value axis. When any PieSeries is
        /// present, only the first one is drawn and every ColumnSeries is left out, whereas the WPF
        /// Toolkit chart lays out all its series.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            dc.DrawRectangle(Background ?? Brushes.Transparent, null, new Rect(RenderSize));
            PieSeries pie = Series.OfType<PieSeries>().FirstOrDefault();
            if (pie != null)
            {
                DrawPie(dc, pie);
            }
            else
            {
                DrawColumns(dc);
            }
        }

        private void DrawPie(DrawingContext dc, PieSeries series)
        {
            var points = series.GetPoints();
            double total = points.Sum(p => Math.Max(0, p.Item2));
            double radius = Math.Min(ActualWidth * 0.6, ActualHeight) / 2 - 4;
            if (total <= 0 || radius <= 0)
            {
                return;
            }
            var center = new Point(radius + 4, ActualHeight / 2);
            double angle = -Math.PI / 2;
            for (int i = 0; i < points.Count; i++)
            {
                double sweep = Math.Max(0, points[i].Item2) / total * 2 * Math.PI;
                // Slice colours come only from this fixed palette, by index. The pie's
                // DataPointStyle is not read, unlike the WPF Toolkit, where a Background set in
                // that style applies to the slices.
                Brush fill = Palette[i % Palette.Length];
                if (sweep >= 2 * Math.PI - 1e-9)
                {
                    dc.DrawEllipse(fill, null, center, radius, radius);
                }
                else if (sweep > 0)
                {
                    var geometry = new StreamGeometry();
                    using (StreamGeometryContext ctx = geometry.Open())
                    {
                        ctx.BeginFigure(center, true, true);
                        ctx.LineTo(center + radius * new Vector(Math.Cos(angle), Math.Sin(angle)), false, false);
                        ctx.ArcTo(center + radius * new Vector(Math.Cos(angle + sweep), Math.Sin(angle + sweep)),
                            new Size(radius, radius), 0, sweep > Math.PI, SweepDirection.Clockwise, false, false);
                    }
                    dc.DrawGeometry(fill, null, geometry);
                }
                angle += sweep;
                // Legend: a colour square and the independent value, one line per slice.
                double y = 4 + i * 16;
                dc.DrawRectangle(fill, null, new Rect(2 * radius + 16, y + 2, 10, 10));
                dc.DrawText(Text(points[i].Item1), new Point(2 * radius + 30, y));
            }
        }

        private void DrawColumns(DrawingContext dc)
        {
            var columns = Series.OfType<ColumnSeries>().ToList();
            var data = columns.Select(s => s.GetPoints()).ToList();
            var categories = data.SelectMany(d => d.Select(p => p.Item1)).Distinct().ToList();
            double max = data.SelectMany(d => d.Select(p => p.Item2)).DefaultIfEmpty(0).Max();
            const double labelHeight = 16;
            double plotHeight = ActualHeight - labelHeight;
            if (categories.Count == 0 || max <= 0 || plotHeight <= 0)
            {
                return;
            }
            double slot = ActualWidth / categories.Count;
            double barWidth = slot * 0.8 / columns.Count;
            for (int c = 0; c < categories.Count; c++)
            {
                for (int s = 0; s < columns.Count; s++)
                {
                    var point = data[s].FirstOrDefault(p => Equals(p.Item1, categories[c]));
                    // Zero and negative values draw no bar here, and the columns get no legend.
                    // The WPF Toolkit draws negative columns below its axis.
                    if (point == null || point.Item2 <= 0)
                    {
                        continue;
                    }
                    double height = plotHeight * point.Item2 / max;
                    dc.DrawRectangle(FillOf(columns[s], s), null,
                        new Rect(c * slot + slot * 0.1 + s * barWidth, plotHeight - height, barWidth, height));
                }
                FormattedText label = Text(categories[c]);
                dc.DrawText(label, new Point(c * slot + (slot - label.Width) / 2, plotHeight + 1));
            }
        }
    }
}
