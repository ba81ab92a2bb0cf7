/*
 * Draws a ray that starts at the first anchor and runs through the second to the edge of the plot
 * area. Draw maps the anchors to pixels and intersects their line with the four edges of the plot
 * rectangle. It keeps the hits inside the rectangle, then drops those that lie behind the start
 * point. What remains decides the endpoints: one hit extends the ray from the start, two hits give
 * both ends, and none hides the Path. The Path is built once in the constructor and shown through
 * Graph.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Input;

using QuadeRia.Common.Utils;

namespace Cubic.TechnicalAnalysis.Graph
{
    /// <summary>
    /// 射线
    /// </summary>
    public class RadialGraph : GraphBase
    {
        #region 属性

        protected Path Path { get; set; }

        #endregion

        #region 构造函数

        public RadialGraph()
        {
            this.GraphType = GraphType.Radial;

            PositionCount = 2;

            Path = new Path();
            Path.UseLayoutRounding = true;
            Path.SnapsToDevicePixels = true;
            Path.Cursor = Cursors.Hand;
            Path.Tag = this;

            Graph = Path;
        }

        #endregion

        #region 公共方法

        public override void Draw(CanvasInfo info)
        {
            if (this.Pos0 == null || this.Pos1 == null || info == null || this.DataContext == null)
            {
                return;
            }

            Path.Stroke = LineColor;
            Path.StrokeThickness = LineWidth;

            double top = info.YAxisInfo.Top;
            double perWidth = info.XAxisInfo.PerWidth;
            double scale = info.YAxisInfo.TransPositionScale;
            double maxValue = info.YAxisInfo.MaxYValue;

            // Kept at full precision, like the other tools. Equal anchors are still possible,
            // and the nudge below handles that.
            Point pStart = new Point((this.Pos0.X - this.DataContext.DataViewInfo.Start + 0.5) * perWidth, (maxValue - this.Pos0.Y) * scale + top);
            Point pEnd = new Point((this.Pos1.X - this.DataContext.DataViewInfo.Start + 0.5) * perWidth, (maxValue - this.Pos1.Y) * scale + top);
            // Equal anchors would give the ray no direction. The 0.001 nudge in Y makes it point
            // straight down the screen.
            if (pStart == pEnd)
            {
                pEnd.Y += 0.001;
            }
            // The clipping area is the chart body, between the Y-axis header and the Y-axis strip
            // on the right.
            Rect rect = new Rect(info.Rect.Left, info.YAxisInfo.HeaderHeight, info.Rect.Width - info.YAxisInfo.Width, info.Rect.Height - info.YAxisInfo.HeaderHeight);

            //绘图相交的点
            Point hitPoint = new Point();
            List<Point> lstPt = new List<Point>();
            // Only a result whose absolute value is 1 is a hit. Each hit is copied because
            // hitPoint is reused for every edge.
            if (Math.Abs(DrawHelper.GetIntersection(pStart, pEnd, rect.TopLeft, rect.TopRight, ref hitPoint)) == 1)
            {
                lstPt.Add(new Point(hitPoint.X, hitPoint.Y));
            }
            if (Math.Abs(DrawHelper.GetIntersection(pStart, pEnd, rect.TopRight, rect.BottomRight, ref hitPoint)) == 1)
            {
                lstPt.Add(new Point(hitPoint.X, hitPoint.Y));
            }
            if (Math.Abs(DrawHelper.GetIntersection(pStart, pEnd, rect.BottomLeft, rect.BottomRight, ref hitPoint)) == 1)
            {
                lstPt.Add(new Point(hitPoint.X, hitPoint.Y));
            }
            if (Math.Abs(DrawHelper.GetIntersection(pStart, pEnd, rect.TopLeft, rect.BottomLeft, ref hitPoint)) == 1)
            {
                lstPt.Add(new Point(hitPoint.X, hitPoint.Y));
            }
            // First filter: keeps only the hits inside the rectangle's bounds, using the Functions
            // comparisons.
            lstPt = lstPt.Where(x => Functions.GreatThenOrEqual(x.X, rect.Left) && Functions.LessThenOrEqual(x.X, rect.Right) && Functions.GreatThenOrEqual(x.Y, rect.Top) && Functions.LessThenOrEqual(x.Y, rect.Bottom)).ToList();

            // Second filter: on each axis, drops a hit that lies on the opposite side of pStart
            // from pEnd, leaving only hits ahead of the ray. For example, with pStart=(10,10),
            // pEnd=(20,10) and a 0-100 rectangle, the hits are (100,10) and (0,10); (0,10) is
            // dropped because it lies left of pStart while the ray points right.
            lstPt = lstPt.Where(x =>
                (!(Functions.GreatThen(pEnd.X, pStart.X) && Functions.LessThen(x.X, pStart.X))) &&
                (!(Functions.GreatThen(pEnd.Y, pStart.Y) && Functions.LessThen(x.Y, pStart.Y))) &&
                (!(Functions.LessThen(pEnd.X, pStart.X) && Functions.GreatThen(x.X, pStart.X))) &&
                (!(Functions.LessThen(pEnd.Y, pStart.Y) && Functions.GreatThen(x.Y, pStart.Y)))
            ).ToList();

            // One hit ahead means the start lies inside the plot area, so the ray runs from pStart
            // to that edge; in the example, pEnd becomes (100,10). This case then falls through
            // the checks below and is drawn.
            if (lstPt.Count == 1)
            {
                pEnd = lstPt[0];
            }
            // Two hits ahead mean the start is outside the plot area and the ray crosses it, so
            // the two hits become the ends. No hits means the ray never enters the area. Any other
            // count keeps the original anchors.
            if (lstPt.Count == 2)
            {
                pStart = lstPt[0];
                pEnd = lstPt[1];
            }
            else if (lstPt.Count == 0)
            {
                Path.Visibility = Visibility.Hidden;
                return;
            }

            Path.Data = DrawHelper.DrawLine(pStart, pEnd, Brushes.Yellow).Data;

            Path.Visibility = Visibility.Visible;
        }

        #endregion
    }
}
