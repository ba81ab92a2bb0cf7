/*
 * Hosts a chart built from several layered child controls and owns the shared geometry they draw
 * from. The control sets itself as its own DataContext, so the XAML children can bind to its
 * dependency properties: ChartInfo, the data series, the price points, the mouse position and the
 * index. Each arrange pass recomputes ChartInfo's axis layout and value-to-pixel scales from the
 * available size and MyChartData, and the children read those fields when they render. Mouse
 * movement maps the pointer's X position to an index into the first data series. A theme change or
 * an explicit OnRender call re-arranges the control and invalidates every layer.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuadeRia.Common;

namespace ETFArbitragingWindow.Chart
{
    /// <summary>
    /// ChartHost.xaml 的交互逻辑
    /// </summary>
    public partial class ChartHost : UserControl
    {
        #region 公共属性
        /// <summary>
        /// K线图信息
        /// </summary>
        public static readonly DependencyProperty ChartInfoProperty = DependencyProperty.Register("ChartInfo", typeof(ChartInfo), typeof(ChartHost), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, (x, y) => { }));
        /// <summary>
        /// K线图信息
        /// </summary>
        public ChartInfo ChartInfo
        {
            get { return (ChartInfo)GetValue(ChartInfoProperty); }
            set { SetValue(ChartInfoProperty, value); }
        }

        /// <summary>
        /// K线数据
        /// </summary>
        public static readonly DependencyProperty MyChartDataProperty = DependencyProperty.Register("MyChartData", typeof(ChartData), typeof(ChartHost), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// K线数据
        /// </summary>
        public ChartData MyChartData
        {
            get { return (ChartData)GetValue(MyChartDataProperty); }
            set { SetValue(MyChartDataProperty, value); }
        }

        /// <summary>
        /// 敲定价位
        /// </summary>
        public static readonly DependencyProperty KnockPointProperty = DependencyProperty.Register("KnockPoint", typeof(KnockPoint), typeof(ChartHost), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// 敲定价位
        /// </summary>
        public KnockPoint KnockPoint
        {
            get { return (KnockPoint)GetValue(KnockPointProperty); }
            set { SetValue(KnockPointProperty, value); }
        }

        /// <summary>
        /// 套利价位
        /// </summary>
        public static readonly DependencyProperty ArbitragingPointsProperty = DependencyProperty.Register("ArbitragingPoints", typeof(ArbitragingPoints), typeof(ChartHost), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// 套利价位
        /// </summary>
        public ArbitragingPoints ArbitragingPoints
        {
            get { return (ArbitragingPoints)GetValue(ArbitragingPointsProperty); }
            set { SetValue(ArbitragingPointsProperty, value); }
        }

        /// <summary>
        /// 机会价位
        /// </summary>
        public static readonly DependencyProperty OpportunePointsProperty = DependencyProperty.Register("OpportunePoints", typeof(OpportunePoints), typeof(ChartHost), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// 机会价位
        /// </summary>
        public OpportunePoints OpportunePoints
        {
            get { return (OpportunePoints)GetValue(OpportunePointsProperty); }
            set { SetValue(OpportunePointsProperty, value); }
        }

        /// <summary>
        /// 鼠标点坐标
        /// </summary>
        public static readonly DependencyProperty MousePointProperty = DependencyProperty.Register("MousePoint", typeof(Point), typeof(ChartHost), new FrameworkPropertyMetadata(new Point(0, 0), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// 鼠标点坐标
        /// </summary>
        public Point MousePoint
        {
            get { return (Point)GetValue(MousePointProperty); }
            set { SetValue(MousePointProperty, value); }
        }

        /// <summary>
        /// 鼠标所有在点的时间
        /// </summary>
        public static readonly DependencyProperty TimeValueProperty = DependencyProperty.Register("TimeValue", typeof(int), typeof(ChartHost), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// 鼠标所有在点的时间
        /// </summary>
        public int TimeValue
        {
            get { return (int)GetValue(TimeValueProperty); }
            set { SetValue(TimeValueProperty, value); }
        }
        #endregion

        #region 构造函数
        public ChartHost()
        {
            // Set before InitializeComponent so bindings declared in the XAML resolve against this
            // control's own properties.
            DataContext = this;
            InitializeComponent();
            // The mouse and theme handlers use ChartInfo without a null check, so it is created
            // here instead of being left to a binding.
            ChartInfo = new ChartInfo();

            Loaded += new RoutedEventHandler(ChartHost_Loaded);
            Unloaded += new RoutedEventHandler(ChartHost_Unloaded);
        }

        /// <summary>
        /// Detaching on unload stops the application-wide ThemesChanged event from keeping a
        /// reference to this control and redrawing it while it is out of the tree.
        /// </summary>
        private void ChartHost_Unloaded(object sender, RoutedEventArgs e)
        {
            WPFApplication.Current.ThemesChanged -= new EventHandler<ThemeChangedArgs>(Current_ThemesChanged);
        }

        private void ChartHost_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing before adding keeps exactly one subscription, even when Loaded fires more
            // than once as the control is removed and re-added.
            WPFApplication.Current.ThemesChanged -= new EventHandler<ThemeChangedArgs>(Current_ThemesChanged);
            WPFApplication.Current.ThemesChanged += new EventHandler<ThemeChangedArgs>(Current_ThemesChanged);
        }

        private void Current_ThemesChanged(object sender, ThemeChangedArgs e)
        {
            ChartInfo.GetBrush();
            OnRender();
        }

        protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            MousePoint = e.GetPosition(this);
            // Per is slots per pixel (240 / plot width), so the pointer's offset from the plot's
            // left edge scales to a slot index, rounded up. With a plot 480 px wide, Per is 0.5,
            // and a pointer 101 px right of Left gives ceil(50.5) = 51. A pointer left of the plot
            // gives a negative value, which is handled below.
            int i = (int)Math.Ceiling((MousePoint.X - ChartInfo.XAxisInfo.Left) * ChartInfo.XAxisInfo.Per);
            // The index is held within the first series of MyChartData. Missing data, no series
            // or an empty series gives 0.
            if (i < 0 || MyChartData == null || MyChartData.Datas.Count == 0 || MyChartData.Datas[0].Datas.Count == 0)
            {
                i = 0;
            }
            else if (i >= MyChartData.Datas[0].Datas.Count)
            {
                i = MyChartData.Datas[0].Datas.Count - 1;
            }    
            // TimeValue receives the clamped index, not a time, so it stays within 0 to Count − 1
            // of the first series.
            TimeValue = i;           
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            helpLayer1.ShowLabel = Visibility.Collapsed;
            base.OnMouseLeave(e);
        }
        #endregion

        #region 界面设置
        /// <summary>
        /// ArrangeOverride
        /// </summary>
        /// <param name="arrangeBounds"></param>
        /// <returns></returns>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            // ChartInfo is a two-way bindable property and can be replaced with null; in that case
            // layout is skipped.
            if (ChartInfo != null)
            {
                ChartInfo.Rect = new Rect(new Size()
                 {
                     Width = arrangeBounds.Width
                         ,
                     Height = arrangeBounds.Height
                 }
                );

                // A fixed 55 px is reserved on each side. The plot starts at 55 and its width is
                // the total minus 110, so a 590 px wide control gives a 480 px plot, with PerWidth
                // 2 px per slot across the 240 slots and Per 0.5.
                ChartInfo.YAxisInfo.Width = 55;
                ChartInfo.XAxisInfo.Left = ChartInfo.YAxisInfo.Width;
                ChartInfo.XAxisInfo.Width = ChartInfo.Rect.Width - ChartInfo.YAxisInfo.Width * 2;
                ChartInfo.XAxisInfo.PerWidth = ChartInfo.XAxisInfo.Width / 240;

                // A control 110 px wide or less gives a zero or negative plot width. Per is then
                // set to 0, so OnMouseMove always yields index 0.
                if (ChartInfo.XAxisInfo.Width > 0)
                {
                    ChartInfo.XAxisInfo.Per = 240 / ChartInfo.XAxisInfo.Width;
                }
                else
                {
                    ChartInfo.XAxisInfo.Per = 0;
                }

                // DrawingHelper.FigureHeightInfo writes the grid row count and row height into
                // YAxisInfo through ref, working from the height minus 2 px. CalculateHeight is
                // Count × PerHeight, the span that the value scale below maps onto.
                DrawingHelper.FigureHeightInfo(arrangeBounds.Height - 2, ref ChartInfo.YAxisInfo.Count, ref ChartInfo.YAxisInfo.PerHeight);
                ChartInfo.YAxisInfo.CalculateHeight = ChartInfo.YAxisInfo.Count * ChartInfo.YAxisInfo.PerHeight;
                ChartInfo.YAxisInfo.MidHeight = (int)(arrangeBounds.Height / 2);
                ChartInfo.YAxisInfo.Height = arrangeBounds.Height;

                // The grid is centred on MidHeight using integer math: height 300, Count 10 and
                // PerHeight 20 give MidHeight 150, top 50 and bottom 250. Top and bottom are then
                // clamped to the control's bounds.
                int top = ChartInfo.YAxisInfo.MidHeight - ChartInfo.YAxisInfo.PerHeight * ChartInfo.YAxisInfo.Count / 2;
                int bottom = ChartInfo.YAxisInfo.MidHeight + ChartInfo.YAxisInfo.PerHeight * ChartInfo.YAxisInfo.Count / 2;

                if (top < 0)
                {
                    top = 0;
                }
                if (bottom > arrangeBounds.Height)
                {
                    bottom = (int)arrangeBounds.Height;
                }

                ChartInfo.YAxisInfo.Top = top;
                ChartInfo.YAxisInfo.Bottom = bottom;

                // Missing data or a MaxDiff of zero means there is no value range. Both scales
                // become 0 so nothing divides by zero.
                if (MyChartData == null || MyChartData.MaxDiff == 0)
                {
                    ChartInfo.YAxisInfo.PerValueOfHeight = 0;
                    ChartInfo.YAxisInfo.PerHeightOfValue = 0;
                }
                else
                {
                    // units is the smallest price step for the data's decimal places, so Decimal 3
                    // gives 0.001. The half-range MaxDiff is raised to at least one step per grid
                    // row above the middle: with Count 10, inttendedUnits is 0.005, so a MaxDiff
                    // of 0.002 becomes 0.005. This write-back changes MyChartData itself.
                    double units = 1 / Math.Pow(10.0, MyChartData.Decimal);
                    double inttendedUnits = units * (ChartInfo.YAxisInfo.Count / 2);
                    if (inttendedUnits > MyChartData.MaxDiff)
                    {
                        MyChartData.MaxDiff = inttendedUnits;
                    }
                    //求坐标真正应用的高度和数据的比值
                    ChartInfo.YAxisInfo.PerValueOfHeight = ChartInfo.YAxisInfo.CalculateHeight / (MyChartData.MaxDiff * 2);
                    // The two scales are reciprocals over the full range of ±MaxDiff.
                    // CalculateHeight 200 and MaxDiff 0.005 give 20000 px per unit of value and
                    // 0.00005 of value per pixel.
                    ChartInfo.YAxisInfo.PerHeightOfValue = MyChartData.MaxDiff * 2 / ChartInfo.YAxisInfo.CalculateHeight;
                }
            }

            return base.ArrangeOverride(arrangeBounds);
        }
        #endregion

        #region 绘制界面
        /// <summary>
        /// 绘制界面
        /// </summary>
        public void OnRender()
        {
            // InvalidateArrange makes the next layout pass rerun ArrangeOverride, so the layers
            // invalidated below redraw from fresh geometry. arbitragingPanel1 is re-arranged,
            // while the other layers are only repainted.
            InvalidateArrange();
            myChartBar.InvalidateVisual();
            myDataChart.InvalidateVisual();
            arbitragingPanel1.InvalidateArrange();
            myOpportunePanel.InvalidateVisual();
        }
        #endregion
    }
}
