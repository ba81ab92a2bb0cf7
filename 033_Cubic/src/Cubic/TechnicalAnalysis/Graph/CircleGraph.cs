/*
 * Draws a circle centred on the first anchor that passes through the second. While the graph is
 * selected, it also draws the radius between them. Draw maps both anchors to pixels, builds an
 * EllipseGeometry and flattens it into a PathGeometry, so a radius figure can be added to the same
 * geometry. The Path is made once in the constructor and shown through Graph.
 */
using System;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Input;

using QuadeRia.Common.Utils;

namespace Cubic.TechnicalAnalysis.Graph
{
    /// <summary>
    /// 圆
    /// </summary>
    public class CircleGraph : GraphBase
    {
        #region 属性

        protected Path Path { get; set; }

        #endregion

        #region 构造函数

        public CircleGraph()
        {
            this.GraphType = GraphType.Circle;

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

            Point pt0 = new Point((this.Pos0.X - this.DataContext.DataViewInfo.Start + 0.5) * perWidth, (maxValue - this.Pos0.Y) * scale + top);
            Point pt1 = new Point((this.Pos1.X - this.DataContext.DataViewInfo.Start + 0.5) * perWidth, (maxValue - this.Pos1.Y) * scale + top);

            //1.求圆
            double Dis = Math.Sqrt(Math.Pow(pt1.X - pt0.X, 2) + Math.Pow(pt1.Y - pt0.Y, 2));
            // The radius is the pixel distance between the two anchors: with pt0=(0,0) and
            // pt1=(3,4) it is 5, so the circle spans 10 px.
            var path = new EllipseGeometry(pt0, Dis, Dis);

            // Flattening turns the curve into a PathGeometry, whose Figures collection can take
            // the extra radius line below.
            var path1 = path.GetFlattenedPathGeometry();

            if (IsSelected)//画选择了的，在外面包
            {
                Point pt2 = new Point((this.Pos0.X - this.DataContext.DataViewInfo.Start + 0.5) * perWidth, (maxValue - this.Pos0.Y) * scale + top);
                Point pt3 = new Point((this.Pos1.X - this.DataContext.DataViewInfo.Start + 0.5) * perWidth, (maxValue - this.Pos1.Y) * scale + top);

                // The figure is left open and unfilled, so it draws only a stroke from the centre
                // to the second anchor and leaves the circle's inside empty.
                PathFigure pathFigure = new PathFigure();
                pathFigure.StartPoint = pt2;   //设置路径起点坐标
                pathFigure.IsClosed = false;
                pathFigure.IsFilled = false;
                pathFigure.Segments.Add(new LineSegment(pt3, true));
                path1.Figures.Add(pathFigure);
            }

            Path.Data = path1;

            Path.Visibility = Visibility.Visible;
        }

        #endregion
    }
}
