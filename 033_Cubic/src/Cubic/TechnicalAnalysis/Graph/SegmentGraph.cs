/*
 * Draws a plain line segment between two anchors. Draw maps them to pixels by bar offset and
 * inverted value, then passes them straight to DrawHelper.DrawLine, with no clipping to the plot
 * area and no handling of equal points. The Path is created once in the constructor, exposed
 * through Graph and tagged with this object. Draw can be called again to refresh it.
 */
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Input;

namespace Cubic.TechnicalAnalysis.Graph
{
    /// <summary>
    /// 线段
    /// 起始点到结束点
    /// </summary>
    public class SegmentGraph : GraphBase
    {
        #region 属性

        protected Path Path { get; set; }

        #endregion

        #region 构造函数

        public SegmentGraph()
        {
            this.GraphType = GraphType.Segment;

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

            // X is the bar offset from DataViewInfo.Start plus half a bar, times perWidth. Y is
            // (maxValue - value) * scale + top, so larger values sit higher on screen.
            Point pt0 = new Point((this.Pos0.X - this.DataContext.DataViewInfo.Start + 0.5) * perWidth, (maxValue - this.Pos0.Y) * scale + top);
            Point pt1 = new Point((this.Pos1.X - this.DataContext.DataViewInfo.Start + 0.5) * perWidth, (maxValue - this.Pos1.Y) * scale + top);

            Path.Data = DrawHelper.DrawLine(pt0, pt1, Brushes.Yellow).Data;

            Path.Visibility = Visibility.Visible;
        }

        #endregion
    }
}
