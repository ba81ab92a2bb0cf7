/*
 * Draws one or more value series as polylines over a gridded plot, with labelled Y axes on both
 * sides, in a WPF control. ArrangeOverride runs first and lays out the regions in CanvasInfo.
 * OnRender then works in a fixed order: it derives the segment grid from the control height
 * (InitializeBaseInfo), draws the frame and grid, and stops if there is no data. Otherwise it
 * computes the value range (InitializeDataInfo), then draws labels and curves. In Price mode the Y
 * axis is mirrored around the first series' close price at the vertical midpoint, while Normal
 * mode runs linearly from top to bottom. The fields filled during rendering are reused by mouse
 * moves, which turn the cursor height into a value in DisplayText.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.Wizard;

namespace Cubic.TrendAnalysis
{
    /// <summary>
    /// UniversalCanvas.xaml 的交互逻辑
    /// </summary>
    public partial class UniversalCanvas
    {
        #region 基础数据
        /// <summary>
        /// Filled by DrawingHelper.FigureHeightInfo on each render and 0 before the first one;
        /// OnRender draws no data while it is below 1.
        /// </summary>
        private int SegCount = 0;//阶数
        private double SegHeight = 0;//阶距
        /// <summary>
        /// Pixel span that a value range is mapped onto, equal to SegCount times SegHeight
        /// truncated to int, e.g. 8 segments of 30.7 give 8 * 30 = 240.
        /// </summary>
        private int ValidHeight = 0; //画数据的范围
        //window的中间位置
        private int Midpoint = 0;
        /// <summary>
        /// ValueOfPoint and PointOfValue are reciprocals set together in InitializeDataInfo;
        /// ValueOfPoint drives the Price-mode labels and the mouse readout.
        /// </summary>
        private double ValueOfPoint = 0; //单位像素代表的值，像素代表的价格
        private double PointOfValue = 0; //单位价格，占有的像素
        #endregion

        #region 具体内容
        /// <summary>
        /// Set by InitializeDataInfo; DrawingData reads _DiffValue and _Minimum only in absolute
        /// mode.
        /// </summary>
        private double _DiffValue, _Maximum, _Minimum;//每个Y轴的具体范围数
        #endregion

        public UniversalCanvas()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Computes the plotted value range and the pixel/value ratios. It needs a non-empty
        /// DataSource and a ValidHeight already set by InitializeBaseInfo, which OnRender ensures
        /// by calling it after the data check.
        /// </summary>
        private void InitializeDataInfo()
        {
            // Start from opposite extremes so the first series always replaces both bounds.
            _Maximum = double.MinValue;
            _Minimum = double.MaxValue;
            if (AxisPositionMode == AxisPositionMode.relative)
            {
                foreach (var item in this.DataSource)
                {
                    if (item.Maximum > _Maximum)
                    {
                        _Maximum = item.Maximum;
                    }
                    if (item.Minimum < _Minimum)
                    {
                        _Minimum = item.Minimum;
                    }
                }
                // Price mode widens the range symmetrically around the first close price using the
                // larger deviation plus 10%, e.g. close 10, max 12, min 9 gives a deviation of 2 *
                // 1.1 = 2.2, so the range is 7.8 to 12.2 and the close sits exactly at the
                // midpoint.
                if (this.AxisYType == AxisYType.Price)
                {
                    double price = this.DataSource[0].ClosePrice;
                    if (Math.Abs(_Maximum - price) >= Math.Abs(_Minimum - price))
                    {
                        double value = (_Maximum - price) * 1.1;
                        _Maximum = price + value;
                        _Minimum = price - value;
                    }
                    else
                    {
                        double value = (price - _Minimum) * 1.1;
                        _Maximum = price + value;
                        _Minimum = price - value;
                    }
                }
            }
            else
            {
                // Absolute mode takes the range of the first series only and ignores the others.
                _Maximum = DataSource[0].Maximum;
                _Minimum = DataSource[0].Minimum;
            }
            _DiffValue = _Maximum - _Minimum;
            // This is double division, so an equal maximum and minimum makes PointOfValue infinite
            // and ValueOfPoint 0 instead of throwing.
            PointOfValue = ValidHeight / _DiffValue;
            ValueOfPoint = _DiffValue / ValidHeight;
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitializeBaseInfo()
        {
            // Both values come back through ref, derived from the full control height.
            DrawingHelper.FigureHeightInfo(ActualHeight, ref SegCount, ref SegHeight);

            // SegHeight is truncated before multiplying, so this can be smaller than
            // GetValidHeight, which keeps the fraction.
            ValidHeight = SegCount * (int)SegHeight;
            // Taken from the full ActualHeight, including any X axis band that ArrangeOverride
            // reserves below the plot.
            Midpoint = (int)(ActualHeight / 2.0);
        }

        //画图所需要的配置属性
        public static readonly DependencyProperty CanvasInfoProperty = DependencyProperty.Register(
            "CanvasInfo", typeof (CanvasInfo), typeof (UniversalCanvas),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                          ControlBase.DefaultPropertyChangedCallback));

        //画图所需要的配置属性
        public CanvasInfo CanvasInfo
        {
            get { return (CanvasInfo)GetValue(CanvasInfoProperty); }
            set { SetValue(CanvasInfoProperty, value); }
        }

        public event PropertyChangedHandler CanvasInfoChanged;

        /// <summary>
        /// 当有Invalidate的时候，就会执行OnRender。
        /// </summary>
        public void OnRender()
        {
            // Only marks the visual dirty; WPF calls the DrawingContext override later, not during
            // this call.
            InvalidateVisual();
        }

        /// <summary>
        /// Unlike ValidHeight this keeps the fractional segment height, e.g. 8 * 30.7 = 245.6
        /// instead of 240.
        /// </summary>
        public double GetValidHeight()
        {
            return SegCount * SegHeight;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            try
            {
                // Nothing is drawn in the designer or from a non-UI thread.
                if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
                {
                    return;
                }
                // Below 10 pixels in either direction the grid would be meaningless, so the
                // control is left blank.
                if (ActualWidth < 10 || ActualHeight < 10)
                {
                    return;
                }
                // Must run first, because the grid, labels and data scaling all read SegCount,
                // SegHeight and Midpoint.
                InitializeBaseInfo();

                // The frame and grid are drawn before the data check so an empty chart still shows
                // them. They rely on CanvasInfo from ArrangeOverride, and a failure here lands in
                // the catch below.
                DrawingYAxisLine(drawingContext);

                //网线-竖
                DrawingVerticalLine(drawingContext);

                //基础数据出错
                if (DataSource == null || (DataSource != null && DataSource.Count == 0) || SegCount < 1)
                {
                    // Leaves only the empty frame and grid on screen.
                    return;
                }

                //具体数据初始化
                InitializeDataInfo();
                //数值
                DrawingYAxisText(drawingContext);
                // The same property also decides whether ArrangeOverride reserves a 22 pixel band
                // at the bottom.
                if (AxisXVisiblity == Visibility.Visible)
                {
                    DrawingXAxis();
                }

                DrawingData(drawingContext);
            }
            catch (Exception ex)
            {
                // Any drawing error is logged and swallowed, so whatever was drawn before it stays
                // for this frame.
                LogHelper.LogErrMsg(String.Format("UniversalCanvas OnRender Exception:{0}", ex));

            }
        }

        /// <summary>
        /// 画竖线
        /// </summary>
        /// <param name="drawingContext"></param>
        private void DrawingVerticalLine(DrawingContext drawingContext)
        {
            if (AxisYType == AxisYType.Price)
            {
                // Splits the plot width into four columns and draws lines at their left edges,
                // e.g. Left 55 and width 400 give x = 55, 155, 255 and 355. The right edge is left
                // to the border rectangle.
                double width = CanvasInfo.XAxisInfo.Width / 4;
                for (int i = 0; i < 4; i++)
                {
                    DrawingHelper.DrawLine(
                        new Point(width * i + CanvasInfo.XAxisInfo.Left, CanvasInfo.YAxisInfo.Height),
                        new Point(width * i + CanvasInfo.XAxisInfo.Left, 0), drawingContext, CanvasInfo.BackgroundLine);
                }
            }
            // Same four columns as Price mode; any other AxisYType value gets no vertical lines.
            if (AxisYType == AxisYType.Normal)
            {
                double width = CanvasInfo.XAxisInfo.Width / 4;
                for (int i = 0; i < 4; i++)
                {
                    DrawingHelper.DrawLine(
                        new Point(width * i + CanvasInfo.XAxisInfo.Left, CanvasInfo.YAxisInfo.Height),
                        new Point(width * i + CanvasInfo.XAxisInfo.Left, 0), drawingContext, CanvasInfo.BackgroundLine);
                }
            }
        }

        /// <summary>
        /// Draws the plot border, then the horizontal grid: mirrored around Midpoint in Price mode,
        /// or evenly spaced from the top otherwise.
        /// </summary>
        private void DrawingYAxisLine(DrawingContext drawingContext)
        {
            //边框
            DrawingHelper.DrawingRect(CanvasInfo.NormalPen, new Rect(CanvasInfo.XAxisInfo.Left, CanvasInfo.YAxisInfo.Top, (CanvasInfo.XAxisInfo.Width), CanvasInfo.YAxisInfo.Height), drawingContext);
            //网线 横
            if (AxisYType == AxisYType.Price)
            {
                // The solid midline marks the reference close price that the Price-mode labels and
                // curves are centred on.
                DrawingHelper.DrawLine(new Point(CanvasInfo.XAxisInfo.Left, Midpoint),
                                               new Point(CanvasInfo.XAxisInfo.Right, Midpoint), drawingContext, CanvasInfo.NormalPen);

                // The bound is exclusive, e.g. SegCount 8 draws i = 1 to 3, which gives six dotted
                // lines around the midline.
                for (int i = 1; i < SegCount / 2; i++)
                {
                    double top = Midpoint - i * SegHeight;
                    double bottom = Midpoint + i * SegHeight;

                    DrawingHelper.DrawLine(new Point(CanvasInfo.XAxisInfo.Left, top),
                                                   new Point(CanvasInfo.XAxisInfo.Right, top), drawingContext, CanvasInfo.DotLinePen);
                    DrawingHelper.DrawLine(new Point(CanvasInfo.XAxisInfo.Left, bottom),
                                                   new Point(CanvasInfo.XAxisInfo.Right, bottom), drawingContext, CanvasInfo.DotLinePen);
                }
            }
            else
            {
                // Lines at SegHeight, 2*SegHeight and so on from the top, one fewer than SegCount,
                // because the border supplies the outer edges.
                for (int i = 1; i < SegCount; i++)
                {
                    double top = SegHeight * i;
                    DrawingHelper.DrawLine(new Point(CanvasInfo.XAxisInfo.Left, top),
                                                   new Point(CanvasInfo.XAxisInfo.Right, top), drawingContext, CanvasInfo.DotLinePen);
                }
            }
        }

        /// <summary>
        /// 画y轴的数值
        /// </summary>
        /// <param name="drawingContext"></param>
        private void DrawingYAxisText(DrawingContext drawingContext)
        {
            if (AxisYType == AxisYType.Price)
            {
                // Builds a fixed-point format from the first series' Decimal value, e.g. 2 gives
                // "F2".
                string format = "F" + DataSource[0].Decimal.ToString();
                double price = DataSource[0].ClosePrice;
                DrawingHelper.DrawYAxisText(price.ToString(format),
                    new Point(CanvasInfo.XAxisInfo.Left, Midpoint), CanvasInfo.Colors.ZeroTextColor, drawingContext, true);
                DrawingHelper.DrawYAxisText(DataSource[0].ClosePrice.ToString(format),
                    new Point(CanvasInfo.XAxisInfo.Right, Midpoint), CanvasInfo.Colors.ZeroTextColor, drawingContext, false);
                // Unlike the grid loop this bound is inclusive, so SegCount 8 also labels the
                // outermost rows at ±4 segments.
                for (int i = 1; i <= SegCount / 2; i++)
                {
                    double verticalInterval = i * SegHeight;
                    double top = Midpoint - verticalInterval;
                    double bottom = Midpoint + verticalInterval;

                    // Labels come from the pixel offset times ValueOfPoint, e.g. close 10,
                    // SegHeight 30 and ValueOfPoint 0.01 give 10.30 above and 9.70 below at i = 1.
                    double upValue = DataSource[0].ClosePrice + verticalInterval * ValueOfPoint;
                    double downValue = DataSource[0].ClosePrice - verticalInterval * ValueOfPoint;

                    DrawingHelper.DrawYAxisText(upValue.ToString(format),
                        new Point(CanvasInfo.XAxisInfo.Left, top), CanvasInfo.Colors.UpColor, drawingContext, true);
                    DrawingHelper.DrawYAxisText(downValue.ToString(format), new Point(CanvasInfo.XAxisInfo.Left, bottom), CanvasInfo.Colors.DownColor,
                        drawingContext, true);

                    DrawingHelper.DrawYAxisText(upValue.ToString(format), new Point(CanvasInfo.XAxisInfo.Right, top), CanvasInfo.Colors.UpColor,
                        drawingContext, false);
                    DrawingHelper.DrawYAxisText(downValue.ToString(format),
                        new Point(CanvasInfo.XAxisInfo.Right, bottom), CanvasInfo.Colors.DownColor, drawingContext, false);
                }

            }
            else
            {
                if (DataSource == null || DataSource.Count == 0 || SegCount == 0)
                {
                    return;
                }
                //一般获取的都是DataSource[0]的值，
                //理论上所有在一个UniversalCanvas控件中的golddata指标都是同样的规则，都是同一个计数周期，同一个长度，同样的radio值
                UniversalInfo item = DataSource[0];
                // Step per segment from the first series' own range, not _Maximum/_Minimum, e.g.
                // range 0 to 100 over 4 segments gives 25.
                double value = (item.Maximum - item.Minimum) / SegCount;
                string format = "F" + DataSource[0].Decimal.ToString();
                for (int i = 0; i <= SegCount; i++)
                {
                    // Labels run from the maximum at y = 0 down to the minimum at the bottom row,
                    // e.g. 100, 75, 50, 25, 0.
                    double xnum = item.Maximum - i * value;
                    double y = i * SegHeight;
                    DrawingHelper.DrawYAxisText(xnum.ToString(format), new Point(CanvasInfo.XAxisInfo.Left, y), CanvasInfo.Colors.UpColor, drawingContext, true);
                    DrawingHelper.DrawYAxisText(xnum.ToString(format),
                        new Point(CanvasInfo.XAxisInfo.Right, y), CanvasInfo.Colors.UpColor, drawingContext, false);
                }
            }
        }

        /// <summary>
        /// 产品的X轴
        /// </summary>
        private void DrawingXAxis()
        {
        }

        /// <summary>
        /// 画数据
        /// </summary>
        /// <param name="drawingContext"></param>
        private void DrawingData(DrawingContext drawingContext)
        {
            // Builds and draws one polyline per series that has data; series with null or empty
            // Datas are skipped.
            foreach (var universalInfo in DataSource)
            {
                if (universalInfo.Datas != null && universalInfo.Datas.Count > 0)
                {
                    // Spacing uses the series' Count, not Datas.Count, so fewer values than Count
                    // leaves the curve short of the right edge, e.g. width 400 and Count 4 give
                    // 100 pixels per point.
                    double xinterval = CanvasInfo.XAxisInfo.Width / universalInfo.Count;
                    double diffValue = 0;
                    double price = 0;
                    //AxisPositionMode.relative:每个universalInfo，都有自己的最大，最小价格
                    //AxisPositionMode.absolute:都是DataSource[0].Close价格
                    if (AxisPositionMode == AxisPositionMode.relative)
                    {
                        // In relative mode each series is scaled by its own spread, not by the
                        // widened _DiffValue that the Price-mode labels use.
                        diffValue = universalInfo.Maximum - universalInfo.Minimum;
                        price = universalInfo.ClosePrice;
                    }
                    else
                    {
                        diffValue = _DiffValue;
                        price = DataSource[0].ClosePrice;
                    }
                    // A zero spread gives a factor of 0, so every Price-mode point falls on
                    // Midpoint instead of dividing by zero.
                    double pointOfValue = diffValue == 0 ? 0 : ValidHeight / diffValue;
                    List<Point> points = new List<Point>();
                    if (AxisYType == AxisYType.Price)
                    {
                        // Price mode prepends a point at the left edge for the open price, so the
                        // curve starts from the opening level.
                        var start = new Point();
                        start.X = CanvasInfo.XAxisInfo.Left;
                        start.Y = Midpoint + ((price - universalInfo.OpenPrice) * pointOfValue);
                        points.Add(start);
                    }

                    for (int i = 0; i < universalInfo.Datas.Count; i++)
                    {
                        var point = new Point();
                        // YAxisInfo.Width equals XAxisInfo.Left after ArrangeOverride, so point i
                        // sits at the end of its slot, e.g. 55 + 4 * 100 = 455, the right edge.
                        point.X = CanvasInfo.YAxisInfo.Width + (i + 1) * xinterval;
                        // Values above the reference price give a smaller y and so plot above the
                        // midline, e.g. Midpoint 150, price 10, value 10.5 and factor 48 give y =
                        // 126.
                        point.Y = Midpoint + ((price - universalInfo.Datas[i]) * pointOfValue);
                        points.Add(point);
                    }
                    if (AxisYType == AxisYType.Normal)
                    {
                        // Normal mode discards the price-mode points and measures up from the
                        // bottom of the plot area, starting at the curve's own minimum in relative
                        // mode and at _Minimum otherwise. Its start point repeats
                        // the first value on the left edge.
                        points.Clear();
                        double minimum = AxisPositionMode == AxisPositionMode.relative ? universalInfo.Minimum : _Minimum;
                        var start = new Point();
                        start.X = CanvasInfo.XAxisInfo.Left;
                        // For example, plot height 300, minimum 0, factor 2.4 and value 50 give y
                        // = 300 - 120 = 180.
                        start.Y = (CanvasInfo.YAxisInfo.Height -
                                   (universalInfo.Datas[0] - minimum) * pointOfValue);
                        points.Add(start);
                        for (int i = 0; i < universalInfo.Datas.Count; i++)
                        {
                            var point = new Point();
                            point.X = CanvasInfo.YAxisInfo.Width + (i + 1) * xinterval;
                            point.Y = (CanvasInfo.YAxisInfo.Height -
                                       (universalInfo.Datas[i] - minimum) * pointOfValue);
                            points.Add(point);
                        }
                    }
                    // ActualHeight is passed along with the points; the Price-mode and Normal-mode
                    // lists are both drawn by this same call.
                    DrawingHelper.DrawPriceCurve(points, true, null, universalInfo.ColorPen, ActualHeight, drawingContext);
                }
            }
        }

        /// <summary>
        /// Lays out CanvasInfo on each arrange, creating it if absent, so it exists before OnRender
        /// reads it. A 55 pixel label column is reserved on each side.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            if (CanvasInfo == null)
            {
                CanvasInfo = new CanvasInfo();
            }
            var rect = new Rect(arrangeBounds);
            CanvasInfo.Rect = rect;
            CanvasInfo.YAxisInfo.Width = 55;
            CanvasInfo.XAxisInfo.Left = CanvasInfo.YAxisInfo.Width;
            // Both label columns are subtracted, e.g. a width of 500 leaves 500 - 110 = 390 for
            // the plot, clamped at 0 for narrow controls.
            CanvasInfo.XAxisInfo.Width = CanvasInfo.Rect.Width - CanvasInfo.YAxisInfo.Width * 2;
            if (CanvasInfo.XAxisInfo.Width < 0)
            {
                CanvasInfo.XAxisInfo.Width = 0;
            }
            CanvasInfo.XAxisInfo.Height = AxisXVisiblity == Visibility.Visible ? 22 : 0;
            // The plot height is what remains above the optional X axis band, e.g. 300 - 22 = 278
            // when the axis is visible.
            CanvasInfo.YAxisInfo.Height = CanvasInfo.Rect.Height - CanvasInfo.XAxisInfo.Height;

            return base.ArrangeOverride(arrangeBounds);
        }

        //X轴计算的方式，数据源的绝对值，比如请k线数据，起始值[绝对值，1.08]
        //相对值，比如请分时数据，开始值[相对值，0]，这样除了 0x929的服务器不认识，不容易识别外还有就是针对请求服务器处理不方便
        //分时请求数据，是[绝对值，前一日收盘价]
        public static readonly DependencyProperty AxisPositionModeProperty = DependencyProperty.Register(
            "AxisPositionMode", typeof(AxisPositionMode), typeof(UniversalCanvas),
            new FrameworkPropertyMetadata(AxisPositionMode.absolute, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                          ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Relative mode takes the range over all series and scales each curve by its own spread;
        /// absolute mode uses the first series' range and close price for every curve.
        /// </summary>
        public AxisPositionMode AxisPositionMode
        {
            get { return (AxisPositionMode)GetValue(AxisPositionModeProperty); }
            set { SetValue(AxisPositionModeProperty, value); }
        }

        public event PropertyChangedHandler AxisPositionModeChanged;

        //Y轴计算的方式 "price，normal方式"，或者自定义方式
        public static readonly DependencyProperty AxisYTypeProperty = DependencyProperty.Register(
            "AxisYType", typeof(AxisYType), typeof(UniversalCanvas),
            new FrameworkPropertyMetadata(AxisYType.Price, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                          ControlBase.DefaultPropertyChangedCallback));

        //Y轴计算的方式 "price，normal方式"，或者自定义方式
        public AxisYType AxisYType
        {
            // Price centres the axis on the first series' close price at Midpoint; Normal maps
            // values linearly with the maximum at the top.
            get { return (AxisYType)GetValue(AxisYTypeProperty); }
            set { SetValue(AxisYTypeProperty, value); }
        }

        public event PropertyChangedHandler AxisYTypeChanged;

        //这个是在界面上画图用的所有数据格式
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(
            "DataSource", typeof(List<UniversalInfo>), typeof(UniversalCanvas),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                          ControlBase.DefaultPropertyChangedCallback));

        //这个是在界面上画图用的所有数据格式
        public List<UniversalInfo> DataSource
        {
            // The first entry is the reference series: its close price, Decimal and range drive
            // the labels, and OnRender draws no data when the list is null or empty.
            get { return (List<UniversalInfo>)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        public event PropertyChangedHandler DataSourceChanged;

        /// <summary>
        /// X轴是否可见
        /// </summary>
        public static readonly DependencyProperty AxisXVisiblityProperty = DependencyProperty.Register(
            "AxisXVisiblity", typeof(Visibility), typeof(UniversalCanvas),
            new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                          ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// x轴是否可见
        /// </summary>
        public Visibility AxisXVisiblity
        {
            // Visible reserves the 22 pixel band in ArrangeOverride and makes OnRender call
            // DrawingXAxis.
            get { return (Visibility)GetValue(AxisXVisiblityProperty); }
            set { SetValue(AxisXVisiblityProperty, value); }
        }

        public event PropertyChangedHandler AxisXVisiblityChanged;

        /// <summary>
        /// X轴展示模式，不是日期就是整数
        /// </summary>
        public static readonly DependencyProperty AxisXModeProperty = DependencyProperty.Register(
            "AxisXMode", typeof(AxisXMode), typeof(UniversalCanvas),
            new FrameworkPropertyMetadata(AxisXMode.Stock, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                          ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// X轴展示模式，不是日期就是整数
        /// </summary>
        public AxisXMode AxisXMode
        {
            get { return (AxisXMode)GetValue(AxisXModeProperty); }
            set { SetValue(AxisXModeProperty, value); }
        }

        public event PropertyChangedHandler AxisXModeChanged;

        /// <summary>
        /// X轴底部数字显示
        /// </summary>
        public static readonly DependencyProperty ShowBottomProperty = DependencyProperty.Register(
            "ShowBottom", typeof(bool), typeof(UniversalCanvas),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                          ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// X轴底部数字显示
        /// </summary>
        public bool ShowBottom
        {
            get { return (bool)GetValue(ShowBottomProperty); }
            set { SetValue(ShowBottomProperty, value); }
        }

        public event PropertyChangedHandler ShowBottomChanged;

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            // Converts to control coordinates so the hit test below compares against the
            // CanvasInfo regions.
            var t = e.GetPosition(this);
            OnPreviewMouseMove(t);
        }

        private void OnPreviewMouseMove(Point point)
        {
            // Updates only while the cursor is inside the plot and the first series has a non-zero
            // Count; elsewhere DisplayText keeps its last value.
            if (CanvasInfo != null &&
                point.X > CanvasInfo.XAxisInfo.Left &&
                point.X < CanvasInfo.XAxisInfo.Right &&
                point.Y > CanvasInfo.YAxisInfo.Top &&
                point.Y < CanvasInfo.YAxisInfo.Bottom && DataSource != null && DataSource.Count > 0 && DataSource[0].Count != 0)
            {
                // Inverts the Price-mode mapping with the ValueOfPoint from the last render and a
                // truncated y, always formatted with two decimals, e.g. close 10, Midpoint 150, y
                // 120.7 and ValueOfPoint 0.01 give "10.30".
                DisplayText = string.Format("{0:F2}",
                                            DataSource[0].ClosePrice + ((Midpoint - (int)point.Y) * ValueOfPoint));
            }
        }

        /// <summary>
        /// 展示数据
        /// </summary>
        public static readonly DependencyProperty DisplayTextProperty = DependencyProperty.Register(
            "DisplayText", typeof(string), typeof(UniversalCanvas),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                          ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 展示数据
        /// </summary>
        public string DisplayText
        {
            get { return (string)GetValue(DisplayTextProperty); }
            set { SetValue(DisplayTextProperty, value); }
        }

        public event PropertyChangedHandler DisplayTextChanged;

        public static readonly DependencyProperty CursorYValueProperty = DependencyProperty.Register(
            "CursorYValue", typeof(double), typeof(UniversalCanvas),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                          ControlBase.DefaultPropertyChangedCallback));

        public double CursorYValue
        {
            get { return (double)GetValue(CursorYValueProperty); }
            set { SetValue(CursorYValueProperty, value); }
        }

        public event PropertyChangedHandler CursorYValueChanged;

        protected override void OnWindowSkinsChanged(object sender, ThemeChangedArgs e)
        {
            base.OnWindowSkinsChanged(sender, e);
            if (CanvasInfo != null)
            {
                // CanvasInfo refreshes its own skin state before the redraw is requested, so the
                // next OnRender draws with it.
                CanvasInfo.OnSkinChanged();
            }
            InvalidateVisual();
        }
    }
}
