/*
 * Draws a line through two anchors across the plot area and, when a third anchor is set, a
 * parallel copy that passes through it. Draw maps the anchors to pixels and builds a list of
 * offsets: zero for the base line, plus the shift from the second anchor to the third. It moves
 * the line by each offset, clips each copy to the plot rectangle, and gathers the pairs of edge
 * hits. All pairs are drawn as one Path through DrawHelper.ConnectLineSegment. The Path is hidden
 * when no copy crosses the plot area.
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
    /// 平行线
    /// 两点一条平行线
    /// </summary>
    public class ParallelLineGraph : GraphBase
    {
        #region 属性

        protected Path Path { get; set; }

        #endregion

        #region 构造函数

        public ParallelLineGraph()
        {
            this.GraphType = GraphType.ParallelLine;

            PositionCount = 3;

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

            //如果起止两点之间只有很少的数据，会出现很短的线段
            Point pt0 = new Point((this.Pos0.X - this.DataContext.DataViewInfo.Start + 0.5) * perWidth, (maxValue - this.Pos0.Y) * scale + top);
            Point pt1 = new Point((this.Pos1.X - this.DataContext.DataViewInfo.Start + 0.5) * perWidth, (maxValue - this.Pos1.Y) * scale + top);
            // Equal pixel anchors would leave the line without a direction. The 0.001 nudge in Y
            // turns it into a vertical line.
            if (pt0 == pt1)
            {
                pt1.Y += 0.001;
            }
            // The clipping area is the chart body: it starts below the Y-axis header and leaves
            // out the Y-axis width.
            Rect rect = new Rect(info.Rect.Left, info.YAxisInfo.HeaderHeight, info.Rect.Width - info.YAxisInfo.Width, info.Rect.Height - info.YAxisInfo.HeaderHeight);

            List<Point> lstSum = new List<Point>();
            List<Point> lstOffset = new List<Point>() { new Point(0, 0) };//点0为参考

            //有两个平行线
            if (this.Pos2 != null)
            {
                Point pt2 = new Point((this.Pos2.X - this.DataContext.DataViewInfo.Start + 0.5) * perWidth, (maxValue - this.Pos2.Y) * scale + top);
                // The second offset is the shift from pt1 to pt2, so the moved line passes through
                // pt2 and stays parallel to pt0-pt1. For example, with pt1=(100,50) and
                // pt2=(100,80), the offset is (0,30) and the copy sits 30 px lower.
                lstOffset.Add(new Point((pt2.X - pt1.X), (pt2.Y - pt1.Y)));
            }

            //绘图相交的点
            Point hitPoint = new Point();

            foreach (var item in lstOffset)
            {
                // Point is a struct, so these are copies. Offset moves only the copies, and pt0
                // and pt1 stay the same for the next offset.
                Point tmpPt0 = pt0;
                Point tmpPt1 = pt1;

                tmpPt0.Offset(item.X, item.Y);
                tmpPt1.Offset(item.X, item.Y);

                List<Point> lstPt = new List<Point>();
                // Only a result whose absolute value is 1 is taken as a hit. Each hit is copied
                // out because hitPoint is reused for every edge.
                if (Math.Abs(DrawHelper.GetIntersection(tmpPt0, tmpPt1, rect.TopLeft, rect.TopRight, ref hitPoint)) == 1)
                {
                    lstPt.Add(new Point(hitPoint.X, hitPoint.Y));
                }
                if (Math.Abs(DrawHelper.GetIntersection(tmpPt0, tmpPt1, rect.TopRight, rect.BottomRight, ref hitPoint)) == 1)
                {
                    lstPt.Add(new Point(hitPoint.X, hitPoint.Y));
                }
                if (Math.Abs(DrawHelper.GetIntersection(tmpPt0, tmpPt1, rect.BottomLeft, rect.BottomRight, ref hitPoint)) == 1)
                {
                    lstPt.Add(new Point(hitPoint.X, hitPoint.Y));
                }
                if (Math.Abs(DrawHelper.GetIntersection(tmpPt0, tmpPt1, rect.TopLeft, rect.BottomLeft, ref hitPoint)) == 1)
                {
                    lstPt.Add(new Point(hitPoint.X, hitPoint.Y));
                }
                // Keeps only the hits that lie within the rectangle's bounds, using the Functions
                // comparisons.
                lstPt = lstPt.Where(x => Functions.GreatThenOrEqual(x.X, rect.Left) && Functions.LessThenOrEqual(x.X, rect.Right) && Functions.GreatThenOrEqual(x.Y, rect.Top) && Functions.LessThenOrEqual(x.Y, rect.Bottom)).ToList();
                // A copy adds to the drawing only when exactly two hits remain. Copies that miss
                // the area or produce another count are skipped, while the other copy can still be
                // drawn.
                if (lstPt.Count == 2)
                {
                    lstSum.AddRange(lstPt);
                }
            }
            // lstSum holds consecutive pairs of hits, one pair per visible line. If no line
            // qualified, the Path is hidden instead of keeping stale geometry.
            if (lstSum.Count > 0)
            {
                Path.Data = DrawHelper.ConnectLineSegment(lstSum, Brushes.Yellow).Data;
                Path.Visibility = Visibility.Visible;
            }
            else
            {
                Path.Visibility = Visibility.Hidden;
            }
        }

        #endregion
    }
}
