/*
 * Draws an arrow from the first anchor to the second as a single Path. Draw maps both anchors to
 * canvas pixels, adds a short shaft-end point and two barbs set 25 degrees either side of the
 * shaft, and passes the point list to DrawHelper.ConnectLineSegment. The constructor builds the
 * Path once and exposes it through Graph, with Tag pointing back to this object, so Draw only
 * refreshes stroke, geometry and visibility and can be called again after each view change.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Input;

namespace Cubic.TechnicalAnalysis.Graph
{
    /// <summary>
    /// 箭头
    /// </summary>
    public class ArrowHeadGraph : GraphBase
    {
        #region 属性

        protected Path Path { get; set; }

        #endregion

        #region 构造函数

        public ArrowHeadGraph()
        {
            this.GraphType = GraphType.ArrowHead;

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
            //详见：http://baike.baidu.com/view/878681.htm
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

            // X counts bars from the first visible one, and the +0.5 puts the point in the middle
            // of its bar; Y is flipped so that larger values sit higher. For example, with
            // Pos0.X=105, Start=100 and perWidth=8, X=(5+0.5)*8=44; with maxValue=50, Y=40,
            // scale=2 and top=10, Y=30.
            Point pt0 = new Point((this.Pos0.X - this.DataContext.DataViewInfo.Start + 0.5) * perWidth, (maxValue - this.Pos0.Y) * scale + top);
            Point pt1 = new Point((this.Pos1.X - this.DataContext.DataViewInfo.Start + 0.5) * perWidth, (maxValue - this.Pos1.Y) * scale + top);

            List<Point> lst = new List<Point>() { pt0, pt1 };

            //点2和点1位置
            double length = 10;
            double w = Math.Sqrt(Math.Pow(pt1.X - pt0.X, 2) + Math.Pow(pt1.Y - pt0.Y, 2));
            // pt2 lies 10 px back from the tip pt1 along the shaft toward pt0. For pt0=(0,0) and
            // pt1=(100,0): w=100, so pt2=(90,0).
            Point pt2 = new Point()
            {
                X = pt1.X - (pt1.X - pt0.X) * (length / w),
                Y = pt1.Y - (pt1.Y - pt0.Y) * (length / w),
            };

            double Angle1 = Math.PI * 25 / 180;
            // pt3 is pt2 rotated 25 degrees about pt1. Continuing the example, pt3 is about
            // (90.94, 4.23), and pt4 below is its mirror at about (90.94, -4.23).
            Point pt3 = new Point()
            {
                X = pt1.X + (pt2.X - pt1.X) * Math.Cos(Angle1) + (pt2.Y - pt1.Y) * Math.Sin(Angle1),
                Y = pt1.Y + (pt2.Y - pt1.Y) * Math.Cos(Angle1) - (pt2.X - pt1.X) * Math.Sin(Angle1),
            };

            // Points go into the list in pairs that share pt1: the shaft pt0-pt1, then the barbs
            // pt1-pt3 and pt1-pt4.
            lst.Add(pt1);
            lst.Add(pt3);

            double Angle2 = -Math.PI * 25 / 180;
            Point pt4 = new Point()
            {
                X = pt1.X + (pt2.X - pt1.X) * Math.Cos(Angle2) + (pt2.Y - pt1.Y) * Math.Sin(Angle2),
                Y = pt1.Y + (pt2.Y - pt1.Y) * Math.Cos(Angle2) - (pt2.X - pt1.X) * Math.Sin(Angle2),
            };

            lst.Add(pt1);
            lst.Add(pt4);

            Path.Data = DrawHelper.ConnectLineSegment(lst).Data;

            Path.Visibility = Visibility.Visible;
        }

        #endregion
    }
}
