/*
 * Draws a straight line through two anchors that runs across the whole plot area. Draw maps the
 * anchors to pixels and intersects the line they define with each of the four edges of the plot
 * rectangle. When exactly two of the hits fall inside the rectangle, it draws between those hits.
 * The Path is created once in the constructor and reached through Graph; Draw rewrites only its
 * stroke, data and visibility.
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
    /// 直线
    /// 横向线 单点、竖线 单点
    /// </summary>
    public class BeelineGraph : GraphBase
    {
        #region 属性

        protected Path Path { get; set; }

        #endregion

        #region 构造函数

        public BeelineGraph()
        {
            this.GraphType = GraphType.Beeline;
            
            PositionCount = 2;
            
            Path = new Path();
            Path.UseLayoutRounding = true;
            Path.SnapsToDevicePixels = true;
            Path.Cursor = Cursors.Hand;
            Path.Tag = this;

            this.Graph = Path;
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

            //如果起止两点之间只有很少的数据，会出现很短的线段
            Point pStart = new Point((this.Pos0.X - this.DataContext.DataViewInfo.Start + 0.5) * perWidth, (maxValue - this.Pos0.Y) * scale + top);
            Point pEnd = new Point((this.Pos1.X - this.DataContext.DataViewInfo.Start + 0.5) * perWidth, (maxValue - this.Pos1.Y) * scale + top);

            // When both anchors land on the same pixel, the line has no direction. Nudging pEnd by
            // 0.001 in Y makes it a vertical line through that point, so the edge intersections
            // can still be found.
            if (pStart == pEnd)
            {
                pEnd.Y += 0.001;
            }
            // The plot rectangle starts below the Y-axis header and leaves out the Y-axis width on
            // the right, so the line is clipped to the chart body only.
            Rect rect = new Rect(info.Rect.Left, info.YAxisInfo.HeaderHeight, info.Rect.Width - info.YAxisInfo.Width, info.Rect.Height - info.YAxisInfo.HeaderHeight);
            //绘图相交的点
            Point hitPoint = new Point();
            List<Point> lstPt = new List<Point>();
            // Only a result whose absolute value is 1 counts as a hit. hitPoint is reused for
            // every edge, so each hit is copied into the list straight away.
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
            // Keeps only the hits whose coordinates lie within the rectangle's bounds, using the
            // Functions comparisons.
            lstPt = lstPt.Where(x => Functions.GreatThenOrEqual(x.X, rect.Left) && Functions.LessThenOrEqual(x.X, rect.Right) && Functions.GreatThenOrEqual(x.Y, rect.Top) && Functions.LessThenOrEqual(x.Y, rect.Bottom)).ToList();


            // Two hits become the visible endpoints. No hits means the line misses the plot area,
            // so it is hidden. Any other count, such as a corner counted twice, leaves the line
            // drawn between the two anchors.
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
