/*
 * Draws horizontal price-ratio lines from one chosen point. Each rate multiplies the point's
 * value, and the resulting level is drawn across the plot area with a text label. A Canvas holds
 * the drawing: its first two children are a solid Path for the rate-1 base line and a dashed Path
 * for every other level, and all later children are labels rebuilt on each Draw. A level whose
 * line does not cross the plot rectangle gets neither a line nor a label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;
using QuadeRia.Common.Utils;
using System.Windows.Controls;

namespace Cubic.TechnicalAnalysis.Graph
{
    public class GoldPriceLinesGraph : GraphBase
    {
        #region 构建函数
        public GoldPriceLinesGraph()
            : base()
        {
            GraphType = Cubic.TechnicalAnalysis.Graph.GraphType.GoldPriceLines;
            PositionCount = 1;
            Canvas = new Canvas();
            Canvas.SnapsToDevicePixels = true;
            Canvas.Visibility = Visibility.Visible;
            Canvas.Tag = this;
            Graph = Canvas;
        }
        #endregion

        #region 属性
        protected Canvas Canvas
        {
            get;
            set;
        }
        #endregion

        #region 绘制
        public override void Draw(CanvasInfo info)
        {
            if (Pos0 == null || info == null || DataContext == null)
            {
                return;
            }

            

            //获取一些基础信息
            double top = info.YAxisInfo.Top;
            double perWidth = info.XAxisInfo.PerWidth;
            double transPositionScale = info.YAxisInfo.TransPositionScale;
            double maxYValue = info.YAxisInfo.MaxYValue;

            // Only pos0.X is used below; each level is a horizontal line whose Y comes from its
            // scaled value.
            Point pos0 = new Point((Pos0.X - DataContext.DataViewInfo.Start + 0.5) * perWidth, ((maxYValue - Pos0.Y) * transPositionScale + top));
            Rect rect = new Rect(info.Rect.Left, info.YAxisInfo.HeaderHeight, info.Rect.Width - info.YAxisInfo.Width, info.Rect.Height - info.YAxisInfo.HeaderHeight);

            Path pathMain = null;
            Path pathLine = null;

            // The first draw creates the two Paths; stroke colour, width and the 2-on, 2-off dash
            // are set only here.
            if (Canvas.Children.Count == 0)
            {
                //主线
                pathMain = new Path();
                pathMain.SnapsToDevicePixels = true;
                pathMain.Tag = this;
                pathMain.Stroke = LineColor;
                pathMain.StrokeThickness = LineWidth;
                pathMain.Cursor = Cursors.Hand;

                pathLine = new Path();
                pathLine.SnapsToDevicePixels = true;
                pathLine.Tag = this;
                pathLine.Stroke = LineColor;
                pathLine.StrokeThickness = LineWidth;
                pathLine.StrokeDashArray = new DoubleCollection()
                {
                    2, 2
                };
                pathLine.Cursor = Cursors.Hand;

                Canvas.Children.Add(pathMain);
                Canvas.Children.Add(pathLine);
            }
            else
            {
                pathMain = Canvas.Children[0] as Path;
                pathLine = Canvas.Children[1] as Path;
                // Labels from the previous draw follow the two Paths and are removed before new
                // ones are added, so the Paths stay at indexes 0 and 1.
                Canvas.Children.RemoveRange(2, Canvas.Children.Count - 2);
            }

            List<double> rates = new List<double>()
            {
                0.191,
                0.236,
                0.382,
                0.5,
                0.618,
                0.809,
                1,
                1.191,
                1.382,
                1.5,
                1.618,
                1.809,
                2
            };
        
            PathSegmentCollection pathSegmentCollection = new PathSegmentCollection();
            // Cleared first so the base line disappears when the rate-1 level misses the plot
            // area.
            pathMain.Data = null;
            for (int i = 0; i < rates.Count; i++)
            {
                double value = rates[i];

                // The level value is Pos0.Y times the rate, mapped with the same Y formula as
                // pos0. The second point, 5 pixels to the right, only gives the line its
                // horizontal direction for the edge tests.
                Point pos = new Point(pos0.X, ((maxYValue - Pos0.Y * value) * transPositionScale + top));
                Point pos2 = new Point(pos.X + 5, pos.Y);
                Point p = new Point();
                List<Point> points = new List<Point>();
                // Returns of both 1 and -1 are taken as a crossing.
                if (Math.Abs(DrawHelper.GetIntersection(pos, pos2, rect.TopLeft, rect.TopRight, ref p)) == 1)
                {
                    points.Add(new Point(p.X, p.Y));
                }
                if (Math.Abs(DrawHelper.GetIntersection(pos, pos2, rect.TopRight, rect.BottomRight, ref p)) == 1)
                {
                    points.Add(new Point(p.X, p.Y));
                }
                if (Math.Abs(DrawHelper.GetIntersection(pos, pos2, rect.BottomLeft, rect.BottomRight, ref p)) == 1)
                {
                    points.Add(new Point(p.X, p.Y));
                }
                if (Math.Abs(DrawHelper.GetIntersection(pos, pos2, rect.TopLeft, rect.BottomLeft, ref p)) == 1)
                {
                    points.Add(new Point(p.X, p.Y));
                }

                // Crossings outside the rectangle, using inclusive bounds, are dropped. A level is
                // drawn only when exactly two remain, normally the left and right edge hits.
                points = new List<Point>(points.Where(x => Functions.GreatThenOrEqual(x.X, rect.Left) && Functions.LessThenOrEqual(x.X, rect.Right) && Functions.GreatThenOrEqual(x.Y, rect.Top) && Functions.LessThenOrEqual(x.Y, rect.Bottom)));

                if (points.Count == 2)
                {
                    if (Functions.Equal(rates[i], 1))
                    {
                        PathFigure pf = new PathFigure();
                        // The figure starts at the origin, but the first segment is an unstroked
                        // move, so the line runs only between the two edge points.
                        pf.StartPoint = new Point(0, 0);
                        pf.Segments.Add(new LineSegment(points[0], false));
                        pf.Segments.Add(new LineSegment(points[1], true));
                        pathMain.Data = new PathGeometry(new List<PathFigure>() { pf });

                        TextBlock tb = DrawHelper.DrawText(string.Format("BASE {0:N3}", Pos0.Y * value), new Point(0, 0), System.Windows.HorizontalAlignment.Left, VerticalAlignment.Top, LineColor, Brushes.Transparent, new FontFamily("Microsoft YaHei"), 12, FontWeights.Normal);
                        tb.Tag = this;
                        Canvas.SetLeft(tb, rect.Left + 5);
                        // The label sits 5 pixels right of the plot's left edge and is raised by
                        // its DesiredSize height so its bottom meets the line.
                        Canvas.SetTop(tb, points[0].Y - tb.DesiredSize.Height);
                        Canvas.Children.Add(tb);
                    }
                    else
                    {
                        pathSegmentCollection.Add(new LineSegment(points[0], false));
                        pathSegmentCollection.Add(new LineSegment(points[1], true));

                        // The label shows the rate as a percent with one decimal, then the level;
                        // for example, base 100 and rate 0.618 give 61.8% and 61.800.
                        TextBlock tb = DrawHelper.DrawText(string.Format("{1:N1}% {0:N3}", Pos0.Y * value, value * 100), new Point(0, 0), System.Windows.HorizontalAlignment.Left, VerticalAlignment.Top, LineColor, Brushes.Transparent, new FontFamily("Microsoft YaHei"), 12, FontWeights.Normal);
                        tb.Tag = this;
                        Canvas.SetLeft(tb, rect.Left + 5);
                        Canvas.SetTop(tb, points[0].Y - tb.DesiredSize.Height);
                        Canvas.Children.Add(tb);
                    }

                }

            }


            // All non-base levels share one dashed figure, which is hidden when none of them
            // crossed the plot.
            pathLine.Data = new PathGeometry(new List<PathFigure>() { new PathFigure(new Point(0, 0), pathSegmentCollection, false) });
            pathLine.Visibility = pathSegmentCollection.Count > 0 ? Visibility.Visible : Visibility.Hidden;
            // The Canvas is hidden only when neither Path is Visible; pathMain's Visibility is not
            // set in this method.
            if (pathMain.Visibility == Visibility.Visible || pathLine.Visibility == Visibility.Visible)
            {
                Canvas.Visibility = Visibility.Visible;
            }
            else
            {
                Canvas.Visibility = Visibility.Hidden;
            }
        }
        #endregion
    }
}
