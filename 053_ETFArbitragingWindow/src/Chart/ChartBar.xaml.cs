/*
 * Draws the static grid of the chart panel from geometry held in the bound ChartHost's ChartInfo:
 * a border rectangle, three vertical lines that split the plot into quarters, a horizontal line at
 * the vertical midpoint, and evenly spaced horizontal lines above and below it. All coordinates
 * are read here, not computed; ChartHost.ArrangeOverride fills XAxisInfo and YAxisInfo, so the
 * drawing only matches the current size after an arrange pass. Nothing is drawn until both
 * ChartHost and its ChartInfo are set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ETFArbitragingWindow.Chart
{
    /// <summary>
    /// ChartBar.xaml 的交互逻辑
    /// </summary>
    public partial class ChartBar : UserControl
    {
        #region 公共属性
        /// <summary>
        /// K线表对象
        /// </summary>
        public static readonly DependencyProperty ChartHostProperty = DependencyProperty.Register("ChartHost", typeof(ChartHost), typeof(ChartBar), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// KChartHost
        /// </summary>
        public ChartHost ChartHost
        {
            get { return (ChartHost)GetValue(ChartHostProperty); }
            set { SetValue(ChartHostProperty, value); }
        }
        #endregion

        #region 构造函数
        public ChartBar()
        {
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Runs whenever the visual is invalidated, which ChartHost.OnRender does right after
        /// requesting a new arrange.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            // Without a host or its ChartInfo there is no geometry, for example before the binding
            // has supplied ChartHost, so the control renders empty.
            if (ChartHost == null || ChartHost.ChartInfo == null)
            {
                return;
            }

            //绘制矩形区域 
            //区域上边框
            DrawingHelper.DrawLine
                (
                    new Point(ChartHost.ChartInfo.XAxisInfo.Left, ChartHost.ChartInfo.YAxisInfo.Top),
                    new Point(ChartHost.ChartInfo.XAxisInfo.Right, ChartHost.ChartInfo.YAxisInfo.Top),
                    ChartHost.ChartInfo.CommonPen,
                    drawingContext
                );
            //区域下边框
            DrawingHelper.DrawLine
                (
                    new Point(ChartHost.ChartInfo.XAxisInfo.Left, ChartHost.ChartInfo.YAxisInfo.Bottom),
                    new Point(ChartHost.ChartInfo.XAxisInfo.Right, ChartHost.ChartInfo.YAxisInfo.Bottom),
                    ChartHost.ChartInfo.CommonPen,
                    drawingContext
                );
            //区域左边框
            DrawingHelper.DrawLine
                (
                    new Point(ChartHost.ChartInfo.XAxisInfo.Left, ChartHost.ChartInfo.YAxisInfo.Top),
                    new Point(ChartHost.ChartInfo.XAxisInfo.Left, ChartHost.ChartInfo.YAxisInfo.Bottom),
                    ChartHost.ChartInfo.CommonPen,
                    drawingContext
                );
            //区域右边框
            DrawingHelper.DrawLine
                (
                    new Point(ChartHost.ChartInfo.XAxisInfo.Right, ChartHost.ChartInfo.YAxisInfo.Top),
                    new Point(ChartHost.ChartInfo.XAxisInfo.Right, ChartHost.ChartInfo.YAxisInfo.Bottom),
                    ChartHost.ChartInfo.CommonPen,
                    drawingContext
                );

            //将横坐标像四等分
            double per = ChartHost.ChartInfo.XAxisInfo.Width / 4;
            // per is truncated to whole pixels before multiplying, so the three lines sit on
            // integer offsets. With Width 481, per is 120.25 and the lines fall at Left+120, +240
            // and +360, which leaves the last quarter one pixel wider. Only i = 1..3 are drawn
            // because the left and right borders already cover both ends.
            for (int i = 1; i < 4; i++)
            {
                DrawingHelper.DrawLine
                    (
                        new Point((ChartHost.ChartInfo.XAxisInfo.Left + i * (int)per), ChartHost.ChartInfo.YAxisInfo.Top),
                        new Point((ChartHost.ChartInfo.XAxisInfo.Left + i * (int)per), ChartHost.ChartInfo.YAxisInfo.Bottom),
                        ChartHost.ChartInfo.CommonPen,
                        drawingContext
                    );
            }

            //绘制横坐标
            DrawingHelper.DrawLine
                (
                    new Point(ChartHost.ChartInfo.XAxisInfo.Left, ChartHost.ChartInfo.YAxisInfo.MidHeight),
                    new Point(ChartHost.ChartInfo.XAxisInfo.Right, ChartHost.ChartInfo.YAxisInfo.MidHeight),
                    ChartHost.ChartInfo.CommonPen,
                    drawingContext
                );

            // Lines are drawn in mirrored pairs at MidHeight ± i·PerHeight for i from 1 to Count/2
            // − 1, using integer division. With Count 10 and PerHeight 20 the pairs sit 20, 40, 60
            // and 80 px from the middle. The step at 100 px is left out because it lands on the
            // top and bottom borders that ChartHost.ArrangeOverride sets when Count is even and
            // nothing was clamped, giving ten bands in all. These lines use YAxisPen rather than
            // CommonPen.
            for (int i = 1; i < ChartHost.ChartInfo.YAxisInfo.Count / 2; i++)
            {
                double top = ChartHost.ChartInfo.YAxisInfo.MidHeight - i * ChartHost.ChartInfo.YAxisInfo.PerHeight;
                double bottom = ChartHost.ChartInfo.YAxisInfo.MidHeight + i * ChartHost.ChartInfo.YAxisInfo.PerHeight;

                DrawingHelper.DrawLine
                    (
                        new Point(ChartHost.ChartInfo.XAxisInfo.Left, top),
                        new Point(ChartHost.ChartInfo.XAxisInfo.Right, top),
                        ChartHost.ChartInfo.YAxisPen,
                        drawingContext
                    );

                DrawingHelper.DrawLine
                (
                    new Point(ChartHost.ChartInfo.XAxisInfo.Left, bottom),
                    new Point(ChartHost.ChartInfo.XAxisInfo.Right, bottom),
                    ChartHost.ChartInfo.YAxisPen,
                    drawingContext
                );
            }

            base.OnRender(drawingContext);
        }
    }
}
