/*
 * Draws a two-point arc tool as one WPF Path. The constructor builds the Path and exposes it as
 * Graph. Each Draw maps both stored data positions to screen pixels and replaces the Path's
 * geometry with a single elliptical arc. Nothing changes until both positions, the canvas info and
 * the data context exist.
 */
using System;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;
using QuadeRia.Common.Utils;

namespace Cubic.TechnicalAnalysis.Graph
{
    public class CircleaArcGraph : GraphBase
    {
        #region 构建函数
        public CircleaArcGraph()
            : base()
        {
            GraphType = Cubic.TechnicalAnalysis.Graph.GraphType.CircleaArc;
            PositionCount = 2;
            Path = new Path();
            Path.UseLayoutRounding = true;
            Path.SnapsToDevicePixels = true;
            Path.Cursor = Cursors.Hand;
            // Tag links the shape back to this graph object.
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

            // X is the bar index relative to the first visible bar, plus half a bar to reach the
            // bar's centre; Y is measured down from the axis maximum, so larger values sit higher.
            Point pos0 = new Point((Pos0.X - DataContext.DataViewInfo.Start + 0.5) * perWidth, ((maxYValue - Pos0.Y) * transPositionScale + top));
            Point pos1 = new Point((Pos1.X - DataContext.DataViewInfo.Start + 0.5) * perWidth, ((maxYValue - Pos1.Y) * transPositionScale + top));

            //处理第二个坐标
            Point p2 = new Point(
                Functions.LessThenOrEqual((pos1.X - pos0.X) * (pos1.Y - pos0.Y), 0) ? pos0.X : (pos1.X + (pos1.X - pos0.X)),
                Functions.LessThenOrEqual((pos1.X - pos0.X) * (pos1.Y - pos0.Y), 0) ? (pos1.Y + (pos1.Y - pos0.Y)) : pos0.Y);
            // The arc ends at p2, which is pos0 reflected past pos1 along one axis. When the
            // offsets dx and dy have the same sign, p2 is (pos1.X+dx, pos0.Y); otherwise it is
            // (pos0.X, pos1.Y+dy). The radii equal |dx| and |dy|, so the chord is a full diameter
            // and the arc is half an ellipse. For example, pos0 (0,0) and pos1 (10,20) give p2
            // (20,0) with radii 10 by 20.
            Size size = new Size(Math.Abs(pos1.X - pos0.X), Math.Abs(pos1.Y - pos0.Y));

            PathGeometry pg = new PathGeometry();
            PathFigure pf = new PathFigure
            {
                StartPoint = pos0,
                IsClosed = false
            };
            // The small-arc flag and the counterclockwise sweep pick which half ellipse through
            // the chord is drawn.
            pf.Segments.Add(new ArcSegment(p2, size, 0, false, SweepDirection.Counterclockwise, true));
            pg.Figures.Add(pf);
            RectangleGeometry rg = new RectangleGeometry(rect);

            Path.Data = pg;
            Path.Visibility = Visibility.Visible;


        }
        #endregion
    }
}
