/*
 * Draws a three-point circumscribed-circle tool as one WPF Path. While the third point is missing,
 * or while the graph is selected, the segments joining the placed points are clipped to the plot
 * area. With only two points, those clipped segments are the whole drawing. Once three points
 * exist, the circle through their screen positions is computed and flattened into a PathGeometry,
 * and the clipped triangle edges are appended when selected. The Path is created once in the
 * constructor; each draw changes only its Data and Visibility.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;
using QuadeRia.Common.Utils;

namespace Cubic.TechnicalAnalysis.Graph
{
    public class CircumCircleGraph : GraphBase
    {
        #region 构建函数
        public CircumCircleGraph()
            : base()
        {
            GraphType = Cubic.TechnicalAnalysis.Graph.GraphType.CircumCircle;
            PositionCount = 3;
            Path = new Path();
            Path.UseLayoutRounding = true;
            Path.SnapsToDevicePixels = true;
            Path.Cursor = Cursors.Hand;
            Path.Tag = this;
            Graph = Path;
        }
        #endregion

        #region 属性
        protected Path Path
        {
            get;
            set;
        }
        #endregion

        #region 绘制
        public override void Draw(CanvasInfo info)
        {
            if (Pos0 == null || Pos1 == null || info == null || DataContext == null)
            {
                return;
            }

            Path.Stroke = LineColor;
            Path.StrokeThickness = LineWidth;

            //获取一些基础信息
            double top = info.YAxisInfo.Top;
            double perWidth = info.XAxisInfo.PerWidth;
            double transPositionScale = info.YAxisInfo.TransPositionScale;
            double maxYValue = info.YAxisInfo.MaxYValue;

            Rect rect = new Rect(info.Rect.Left, info.YAxisInfo.HeaderHeight, info.Rect.Width - info.YAxisInfo.Width, info.Rect.Height - info.YAxisInfo.HeaderHeight);

            List<Point> points = new List<Point>();

            // Outline segments are built while the third point is being placed and, when selected,
            // to show the triangle through the three points.
            if (Pos2 == null || IsSelected)
            {
                List<Point> positions = new List<Point>();
                positions.Add(new Point((Pos0.X - DataContext.DataViewInfo.Start + 0.5) * perWidth, ((maxYValue - Pos0.Y) * transPositionScale + top)));
                positions.Add(new Point((Pos1.X - DataContext.DataViewInfo.Start + 0.5) * perWidth, ((maxYValue - Pos1.Y) * transPositionScale + top)));
                if (Pos2 != null)
                {
                    positions.Add(new Point((Pos2.X - DataContext.DataViewInfo.Start + 0.5) * perWidth, ((maxYValue - Pos2.Y) * transPositionScale + top)));
                    // Repeating Pos0 closes the outline, giving edges 0-1, 1-2 and 2-0.
                    positions.Add(new Point((Pos0.X - DataContext.DataViewInfo.Start + 0.5) * perWidth, ((maxYValue - Pos0.Y) * transPositionScale + top)));
                }

                for (int i = 0; i < positions.Count - 1; i++)
                {
                    Point pos0 = positions[i];
                    Point pos1 = positions[i + 1];
                    Point pos = new Point();

                    List<Point> positions2 = new List<Point>();

                    // Each side of the plot rectangle is tested in turn; only a return of 1 from
                    // GetIntersection counts as a crossing, with the point written into pos.
                    if (DrawHelper.GetIntersection(pos0, pos1, rect.TopLeft, rect.TopRight, ref pos) == 1)
                    {
                        positions2.Add(new Point(pos.X, pos.Y));
                    }
                    if (DrawHelper.GetIntersection(pos0, pos1, rect.TopRight, rect.BottomRight, ref pos) == 1)
                    {
                        positions2.Add(new Point(pos.X, pos.Y));
                    }
                    if (DrawHelper.GetIntersection(pos0, pos1, rect.BottomLeft, rect.BottomRight, ref pos) == 1)
                    {
                        positions2.Add(new Point(pos.X, pos.Y));
                    }
                    if (DrawHelper.GetIntersection(pos0, pos1, rect.TopLeft, rect.BottomLeft, ref pos) == 1)
                    {
                        positions2.Add(new Point(pos.X, pos.Y));
                    }

                    // With one crossing, the end lying outside is replaced by the crossing. With
                    // two or more, the segment passes through the area, so the first two crossings
                    // become its ends.
                    if (positions2.Count == 1)
                    {
                        //如果有一个点在区域内
                        if (rect.Contains(pos0))
                        {
                            pos1 = positions2[0];
                        }
                        else if (rect.Contains(pos1))
                        {
                            pos0 = positions2[0];
                        }
                    }
                    else if (positions2.Count >= 2)
                    {
                        pos0 = positions2[0];
                        pos1 = positions2[1];
                    }

                    // A segment with no crossing is kept only when one of its ends lies inside.
                    // Points grows in pairs, one start and one end per kept segment.
                    if (positions2.Count != 0 || rect.Contains(pos0) || rect.Contains(pos1))
                    {
                        points.Add(pos0);
                        points.Add(pos1);
                    }
                }

                
            }

            if (Pos2 == null)
            {
               // Nothing falls in the plot area, so the shape is hidden rather than left showing
               // old geometry.
               if (points.Count == 0)
                {
                    Path.Visibility = Visibility.Hidden;
                    return;
                }

                // Only the helper Path's geometry is taken; this Path keeps its own stroke and
                // thickness.
                Path path2 = DrawHelper.ConnectLineSegment(points, Brushes.Yellow, 1);
                Path.Data = path2.Data;
                Path.Visibility = Visibility.Visible;
                return;
            }

            //开始绘制
            Point center = new System.Windows.Point();
            double r = 0;
            //计算圆心以及半径
            {
                Point pos0 = new Point((Pos0.X - DataContext.DataViewInfo.Start + 0.5) * perWidth, ((maxYValue - Pos0.Y) * transPositionScale + top));
                Point pos1 = new Point((Pos1.X - DataContext.DataViewInfo.Start + 0.5) * perWidth, ((maxYValue - Pos1.Y) * transPositionScale + top));
                Point pos2 = new Point((Pos2.X - DataContext.DataViewInfo.Start + 0.5) * perWidth, ((maxYValue - Pos2.Y) * transPositionScale + top));

                // Finds the circumcentre with pos0 as origin: (a1,b1) and (a2,b2) are the other
                // points' offsets, and the centre solves both perpendicular-bisector equations.
                // For example, offsets (2,0) and (0,2) give a denominator of 8, a centre offset of
                // (1,1) and r = √2. Collinear points make the denominator zero, so the results
                // become infinite or NaN.
                double a1, a2, b1, b2;

                a1 = pos1.X - pos0.X;
                b1 = pos1.Y - pos0.Y;
                a2 = pos2.X - pos0.X;
                b2 = pos2.Y - pos0.Y;

                center.X = ((-a2 * a2 * b1 + b1 * b1 * b2 + a1 * a1 * b2 - b1 * b2 * b2) / (2 * a1 * b2 - 2 * a2 * b1) + pos0.X);
                center.Y = ((a1 * a2 * a2 + a1 * b2 * b2 - a1 * a1 * a2 - a2 * b1 * b1) / (2 * a1 * b2 - 2 * a2 * b1) + pos0.Y);
                r = Math.Sqrt(Math.Pow(center.X - pos0.X, 2) + Math.Pow(center.Y - pos0.Y, 2));
            }
            
            
            EllipseGeometry eg = new EllipseGeometry(center, r, r);
            // Flattening turns the circle into polyline figures, so further figures can be
            // appended to the same geometry.
            PathGeometry pg = eg.GetFlattenedPathGeometry();
            

            if (points.Count > 0)
            {
                PathFigure pf = new PathFigure();
                pf.StartPoint = points[0];
                pf.IsClosed = false;
                pf.IsFilled = false;
                // Each pair is one clipped segment: an unstroked move to its start, then a stroked
                // line to its end, so separate segments are never joined.
                for (int i = 0; i < points.Count - 1; i += 2)
                {
                    pf.Segments.Add(new LineSegment(points[i], false));
                    pf.Segments.Add(new LineSegment(points[i + 1], true));

                }

                pg.Figures.Add(pf);
            }

            Path.Data = pg;
            Path.Visibility = Visibility.Visible;

        }
        #endregion
    }
}
