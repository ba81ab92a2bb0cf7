/*
 * Draws a chart overlay of horizontal price levels (golden-ratio retracements) from three
 * user-placed anchors, and the connecting lines between those anchors. The constructor makes a
 * Canvas the graph's visual. Each Draw call maps the anchors from data space (bar index, price) to
 * pixels and clips the connecting legs to the plot area. It then projects seven ratio levels as
 * horizontal lines through the third anchor and labels each visible level. The four Path children
 * are kept across redraws, and the text labels are removed and rebuilt on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Cubic.Wizard;
using System.Windows.Controls;
using Cubic.CommonComponents;
using QuadeRia.Common.Utils;
using Cubic.TechnicalAnalysis.Graph;

namespace Cubic.TechnicalAnalysis.Graph
{
    public class GoldLagLinesGraph : GraphBase
    {
        protected Canvas Canvas { get; set; }

        public GoldLagLinesGraph()
        {
            GraphType = GraphType.GoldPriceLines;
            // Three anchors are used: Pos0 and Pos1 give the price swing that scales the levels,
            // and Pos2 sets where the base level sits.
            this.PositionCount = 3;
            Canvas = new Canvas();
            Canvas.SnapsToDevicePixels = true;
            Canvas.Visibility = Visibility.Visible;
            Canvas.Tag = this;
            Graph = Canvas;
        }


        public override void Draw(CanvasInfo info)
        {
            // Pos2 may still be null while the user is placing points; only the first leg is drawn
            // until it is set.
            if (Pos0 == null || Pos1 == null || info == null || DataContext == null)
                return;
            double top = info.YAxisInfo.Top;
            double perWidth = info.XAxisInfo.PerWidth;
            double yScale = info.YAxisInfo.TransPositionScale;
            double maxYValue = info.YAxisInfo.MaxYValue;
            Path path;
            Path path2;
            Path path3;
            Path path4;
            // Children 0 to 3 are fixed slots: first leg, second leg, solid base level, and dashed
            // other levels. Reusing them across redraws means only their Data changes; here path3
            // is only a scratch variable and is reassigned below.
            if (Canvas.Children.Count == 0)
            {
                path3 = new Path();
                path3.SnapsToDevicePixels = true;
                path3.Tag = this;
                path3.Stroke = LineColor;
                path3.StrokeThickness = LineWidth;
                path3.Cursor = Cursors.Hand;
                path = path3;
                Canvas.Children.Add(path);
            }
            else
            {
                path = Canvas.Children[0] as Path;
            }
            if (Canvas.Children.Count < 2)
            {
                var newPath = new Path();
                newPath.SnapsToDevicePixels = true;
                newPath.Tag = this;
                newPath.Stroke = LineColor;
                newPath.StrokeThickness = LineWidth;
                newPath.Cursor = Cursors.Hand;
                path2 = newPath;
                Canvas.Children.Add(path2);
            }
            else
            {
                path2 = Canvas.Children[1] as Path;
            }
            if (Canvas.Children.Count < 3)//100%线
            {
                var newPath = new Path();
                newPath.SnapsToDevicePixels = true;
                newPath.Tag = this;
                newPath.Stroke = LineColor;
                newPath.StrokeThickness = LineWidth;
                newPath.Cursor = Cursors.Hand;
                path3 = newPath;
                Canvas.Children.Add(path3);
            }
            else
            {
                path3 = Canvas.Children[2] as Path;
            }
            if (Canvas.Children.Count < 4)//水平线
            {
                var newPath = new Path();
                newPath.SnapsToDevicePixels = true;
                newPath.Tag = this;
                newPath.Stroke = LineColor;
                newPath.StrokeThickness = LineWidth;
                newPath.StrokeDashArray = new DoubleCollection { 2, 2 };
                newPath.Cursor = Cursors.Hand;
                path4 = newPath;
                Canvas.Children.Add(path4);
            }
            else
            {
                path4 = Canvas.Children[3] as Path;
            }
            // Anything after the four paths is a text label added by an earlier Draw, so they are
            // all dropped before new labels are added.
            Canvas.Children.RemoveRange(4, Canvas.Children.Count - 4);
            // Plot area in pixels: below the header and left of the Y axis, which is how the
            // clipping below keeps lines off both.
            Rect rect = new Rect(info.Rect.Left, info.YAxisInfo.HeaderHeight, info.Rect.Width - info.YAxisInfo.Width, info.Rect.Height - info.YAxisInfo.HeaderHeight);
            // X is centred in the bar's slot, and Y is inverted from price. For example,
            // Pos0.X=105, Start=100 and perWidth=8 give x=(5+0.5)*8=44.
            Point point = new Point((Pos0.X - DataContext.DataViewInfo.Start + 0.5) * perWidth, (maxYValue - Pos0.Y) * yScale + top);
            Point point2 = new Point((Pos1.X - DataContext.DataViewInfo.Start + 0.5) * perWidth, (maxYValue - Pos1.Y) * yScale + top);
            // Stays at (0,0) without Pos2; it is then neither drawn nor used by the level loop,
            // which returns first.
            var pos3 = new Point();
            if (Pos2 != null)
            {
                pos3 = new Point((Pos2.X - DataContext.DataViewInfo.Start + 0.5) * perWidth, (maxYValue - Pos2.Y) * yScale + top);
            }
            var anchorPoints = new List<Point>();
            anchorPoints.Add(point);
            anchorPoints.Add(point2);
            anchorPoints.Add(pos3);
            // Runs two legs (Pos0 to Pos1, Pos1 to Pos2) when Pos2 exists, otherwise only the
            // first; leg i goes to path for i=0 and path2 for i=1.
            for (var i = 0; i < (Pos2 != null ? anchorPoints.Count - 1 : anchorPoints.Count - 2); i++)
            {
                var tmpx1 = anchorPoints[i];
                var tmpx2 = anchorPoints[i + 1];
                var crossing = new Point();

                var crossings = new List<Point>();
               
                // Each leg is tested against all four edges of the plot rectangle, and only a
                // result of 1 is counted as a crossing here.
                if (DrawHelper.GetIntersection(tmpx1, tmpx2, rect.TopLeft, rect.TopRight, ref crossing) == 1)
                {
                    crossings.Add(new Point(crossing.X, crossing.Y));
                }
                if (DrawHelper.GetIntersection(tmpx1, tmpx2, rect.TopRight, rect.BottomRight, ref crossing) == 1)
                {
                    crossings.Add(new Point(crossing.X, crossing.Y));
                }
                if (DrawHelper.GetIntersection(tmpx1, tmpx2, rect.BottomLeft, rect.BottomRight, ref crossing) == 1)
                {
                    crossings.Add(new Point(crossing.X, crossing.Y));
                }
                if (DrawHelper.GetIntersection(tmpx1, tmpx2, rect.TopLeft, rect.BottomLeft, ref crossing) == 1)
                {
                    crossings.Add(new Point(crossing.X, crossing.Y));
                }

                // With one crossing, the end inside the rectangle is kept and the outside end is
                // moved to the edge, so the visible part stops at the border.
                if (crossings.Count == 1)//有一个交点
                {
                    if (rect.Contains(tmpx1))//头部在显示区内,使用尾部的点
                    {
                        tmpx2 = crossings[0];
                    }
                    else if (rect.Contains(tmpx2))
                    {
                        tmpx1 = crossings[0];
                    }
                }
                else if (crossings.Count >= 2)//有两个交点
                {
                    // With two crossings, both ends lie outside and the leg is replaced by the
                    // chord between the edge hits.
                    tmpx1 = crossings[0];
                    tmpx2 = crossings[1];
                }


                // A segment with no crossing and both ends outside is not drawn, and its path
                // geometry is cleared.
                if (crossings.Count > 0 || rect.Contains(tmpx1) || rect.Contains(tmpx2))
                {
                    if (i == 0)
                    {
                        path.Data = DrawHelper.DrawLine(tmpx1, tmpx2, LineColor, LineWidth, "").Data;
                    }
                    else
                    {
                        path2.Data = DrawHelper.DrawLine(tmpx1, tmpx2, LineColor, LineWidth, "").Data;
                    }
                }
                else
                {
                    if (i == 0)
                        path.Data = null;
                    else
                        path2.Data = null;
                }

            }
            // With no third anchor there are no levels, so the base and dashed level paths are
            // left as they are.
            if (Pos2 == null)
                return;
            // Level price = Pos2.Y - (Pos0.Y - Pos1.Y) * ratio, so ratio 0 passes through Pos2 and
            // ratio 1 is offset by the full swing.
            var levelRatios = new List<double>();
            levelRatios.Add(0);
            levelRatios.Add(0.191);
            levelRatios.Add(0.382);
            levelRatios.Add(0.5);
            levelRatios.Add(0.618);
            levelRatios.Add(0.809);
            levelRatios.Add(1);
          
            var segmentCollection = new PathSegmentCollection();
            // Cleared first so the base line disappears when its level falls outside the plot
            // area.
            path3.Data = null;
            for (var i = 0; i < levelRatios.Count; i++)
            {
                // For example, Pos0.Y=120, Pos1.Y=100 and Pos2.Y=110 give a swing of 20, so ratio
                // 0.382 maps to 110-7.64=102.36 and ratio 1 to 90.
                var temp1 = new Point(pos3.X, (maxYValue - (Pos2.Y - (Pos0.Y - Pos1.Y) * levelRatios[i])) * yScale + top);
                // A second point 5 px to the right only gives the intersection test a horizontal
                // direction through the level.
                var temp2 = new Point(temp1.X + 5, temp1.Y);
                var crossing = new Point();

                var crossings = new List<Point>();

                // Unlike the leg loop, a result of -1 is accepted too, because the level is a
                // short probe segment that must still meet the far edges.
                if (Math.Abs(DrawHelper.GetIntersection(temp1, temp2, rect.TopLeft, rect.TopRight, ref crossing)) == 1)
                {
                    crossings.Add(new Point(crossing.X, crossing.Y));
                }
                if (Math.Abs(DrawHelper.GetIntersection(temp1, temp2, rect.TopRight, rect.BottomRight, ref crossing)) == 1)
                {
                    crossings.Add(new Point(crossing.X, crossing.Y));
                }
                if (Math.Abs(DrawHelper.GetIntersection(temp1, temp2, rect.BottomLeft, rect.BottomRight, ref crossing)) == 1)
                {
                    crossings.Add(new Point(crossing.X, crossing.Y));
                }
                if (Math.Abs(DrawHelper.GetIntersection(temp1, temp2, rect.TopLeft, rect.BottomLeft, ref crossing)) == 1)
                {
                    crossings.Add(new Point(crossing.X, crossing.Y));
                }

                // Tolerant comparisons keep hits lying exactly on the border that rounding might
                // push just outside.
                var visibleCrossings = crossings.Where(x => Functions.GreatThenOrEqual(x.X, rect.Left) && Functions.LessThenOrEqual(x.X, rect.Right) && Functions.GreatThenOrEqual(x.Y, rect.Top) && Functions.LessThenOrEqual(x.Y, rect.Bottom)).ToList();

                // Only a level that crosses the plot area, giving two edge hits, is drawn and
                // labelled; levels above or below the visible price range are skipped.
                if (visibleCrossings.Count == 2) //有两个交点
                {
                    if (Functions.Equal(levelRatios[i], 0d))//100%水平线
                    {
                        // The figure starts at (0,0), but its first segment is unstroked, so only
                        // the line between the two edge points is painted.
                        path3.Data = new PathGeometry(new[] { new PathFigure(new Point(0, 0), new PathSegment[] { new LineSegment(visibleCrossings[0], false), new LineSegment(visibleCrossings[1], true) }, false) });
                        var textBlock = DrawHelper.DrawText(string.Format("BASE {0:N3}", Pos2.Y), new Point(0, 0), HorizontalAlignment.Left,
                                       VerticalAlignment.Top, LineColor, Brushes.Transparent, new FontFamily("Microsoft YaHei"), 12 * 1, FontWeights.Normal);
                        textBlock.Tag = this;
                        Canvas.SetLeft(textBlock, rect.Left + 5);
                        // Puts the label's bottom on the line, just above it, 5 px in from the
                        // left edge of the plot.
                        Canvas.SetTop(textBlock, visibleCrossings[0].Y - textBlock.DesiredSize.Height);
                        Canvas.Children.Add(textBlock);
                    }
                    else
                    {
                         // Each level adds an unstroked move and a stroked line, so all dashed
                         // levels share one figure yet appear as separate lines.
                         segmentCollection.Add(new LineSegment(visibleCrossings[0], false));
                         segmentCollection.Add(new LineSegment(visibleCrossings[1], true));
                         // Label reads percent then price; with the example above, ratio 0.382
                         // prints as 38.2% 102.360.
                         var textBlock = DrawHelper.DrawText(string.Format("{1:N1}% {0:N3}", Pos2.Y - (Pos0.Y - Pos1.Y) * levelRatios[i], levelRatios[i] * 100), new Point(0, 0), HorizontalAlignment.Left,
                                        VerticalAlignment.Top, LineColor, Brushes.Transparent, new FontFamily("Microsoft YaHei"), 12 * 1, FontWeights.Normal);
                         textBlock.Tag = this;
                         Canvas.SetLeft(textBlock, rect.Left + 5);
                         Canvas.SetTop(textBlock, visibleCrossings[0].Y - textBlock.DesiredSize.Height);
                         Canvas.Children.Add(textBlock);
                    }
                }
            }
            path4.Data = new PathGeometry(new[] { new PathFigure(new Point(0, 0), segmentCollection, false) });
        }
    }
}
