/*
 * Draws a price channel: a line through the first two anchors and, once a third anchor is set, two
 * parallel lines at equal distances on either side of it. Draw maps the anchors to pixels and
 * builds up to three offsets. Each offset shifts the base line, which is then clipped to the plot
 * rectangle, and every line with exactly two edge hits adds that pair to one point list. The list
 * is drawn through DrawHelper.ConnectLineSegment. The Path is hidden when no line reaches the plot
 * area.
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
    /*
    * 1.一个通道需要三个点，任意两点为一平行线，另一个点确定其平行线
    * 2.绘制平行线时，需要考虑是否绘制在画图区域内
     */

    /// <summary>
    /// 价格通道线
    /// </summary>
    public class PriceChannelGraph : GraphBase
    {
        #region 属性

        protected Path Path { get; set; }

        #endregion

        #region 构造函数

        public PriceChannelGraph()
        {
            this.GraphType = GraphType.PriceChannel;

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
            // Anchors that fall on the same pixel would give the line no direction. Moving pEnd's
            // twin pt1 by 0.001 in Y makes the line vertical.
            if (pt0 == pt1)
            {
                pt1.Y += 0.001;
            }
            // Lines are clipped to the chart body, which sits below the Y-axis header and to the
            // left of the Y-axis strip.
            Rect rect = new Rect(info.Rect.Left, info.YAxisInfo.HeaderHeight, info.Rect.Width - info.YAxisInfo.Width, info.Rect.Height - info.YAxisInfo.HeaderHeight);

            List<Point> lstSum = new List<Point>();
            List<Point> lstOffset = new List<Point>() { new Point(0, 0) };//点0为参考

            //有两个平行线
            if (this.Pos2 != null)
            {
                Point pt2 = new Point((this.Pos2.X - this.DataContext.DataViewInfo.Start + 0.5) * perWidth, (maxValue - this.Pos2.Y) * scale + top);
                // The two offsets are opposite: one moves the base line through pt2, and the other
                // moves it the same distance the other way. For example, with pt1=(100,50) and
                // pt2=(100,80), the offsets are (0,30) and (0,-30), which give lines at 30 px
                // below and above the base line.
                lstOffset.Add(new Point((pt2.X - pt1.X), (pt2.Y - pt1.Y)));
                lstOffset.Add(new Point((pt1.X - pt2.X), (pt1.Y - pt2.Y)));
            }

            //绘图相交的点
            Point hitPoint = new Point();

            foreach (var item in lstOffset)
            {
                // Point is a value type, so these copies can be shifted without changing pt0 and
                // pt1 for the next offset.
                Point tmpPt0 = pt0;
                Point tmpPt1 = pt1;

                tmpPt0.Offset(item.X, item.Y);
                tmpPt1.Offset(item.X, item.Y);

                List<Point> lstPt = new List<Point>();
                // A hit counts only when the absolute result is 1. hitPoint is shared across the
                // four edge tests, so each hit is copied at once.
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
                // Keeps only the hits whose coordinates lie within the rectangle's bounds, using
                // the Functions comparisons.
                lstPt = lstPt.Where(x => Functions.GreatThenOrEqual(x.X, rect.Left) && Functions.LessThenOrEqual(x.X, rect.Right) && Functions.GreatThenOrEqual(x.Y, rect.Top) && Functions.LessThenOrEqual(x.Y, rect.Bottom)).ToList();
                // Only lines with exactly two remaining hits are kept, so each one adds a single
                // start/end pair to lstSum.
                if (lstPt.Count == 2)
                {
                    lstSum.AddRange(lstPt);
                }
            }
            // With no qualifying line, the Path is hidden so that old geometry does not stay on
            // screen.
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
