/*
 * Holds the drawing settings of a WPF chart as a FrameworkElement: the X and Y axis descriptions,
 * the main rectangle, and brushes and frozen pens looked up from resources. The constructor fills
 * the X axis with one entry per minute of two time ranges and then calls GetBrush, so the pens are
 * built as soon as an instance exists. The brushes are dependency properties registered to bind
 * two-way by default. YAxisInfo is a plain holder of Y-axis scale and layout values that can be
 * copied with Clone.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace ETFArbitragingWindow.Chart
{
    /// <summary>
    /// 图表的属性
    /// </summary>
    public class ChartInfo:FrameworkElement
    {
        public ChartInfo()
        {
            XAxisInfo = new XAxisInfo();
            YAxisInfo = new YAxisInfo();
            //region 设置坐标刻度
            XAxisInfo.TimeValue = new List<DateTime>();

            // DateTime.Parse with only a time yields today's date at that time. The 121 steps
            // cover 9:30 through 11:30 inclusive.
            DateTime morningStart = DateTime.Parse("9:30");
            int i;
            for (i = 0; i < 121; i++)
            {
                XAxisInfo.TimeValue.Add(morningStart.AddMinutes(i));
            }
            // The second range starts at 13:01, not 13:00, and its 120 steps run to 15:00, giving
            // 241 entries in all. Indexes 120 and 121 are therefore 11:30 and 13:01.
            DateTime afternoonStart = DateTime.Parse("13:01");
            for (i = 0; i < 120; i++)
            {
                XAxisInfo.TimeValue.Add(afternoonStart.AddMinutes(i));
            }
            //endregion
            GetBrush();
        }
        /// <summary>
        /// These pens are assigned only in GetBrush, and each is frozen right after it is created.
        /// </summary>
        public Pen CommonPen { get; private set; }
        public Pen YAxisPen { get; private set; }
        public Pen RisePen { get; private set; }
        public Pen FallPen { get; private set; }
        public Pen ZeroPen { get; private set; }
        /// <summary>
        /// x坐标属性
        /// </summary>
        public XAxisInfo XAxisInfo
        {
            get { return (XAxisInfo)GetValue(XAxisInfoProperty); }
            set { SetValue(XAxisInfoProperty, value); }
        }
        /// <summary>
        /// The property is registered with a null default, and the constructor gives each instance
        /// its own XAxisInfo as a local value, so instances don't share one object.
        /// </summary>
        public static readonly DependencyProperty XAxisInfoProperty =
            DependencyProperty.Register("XAxisInfo", typeof(XAxisInfo), typeof(ChartInfo), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// y坐标属性
        /// </summary>
        public YAxisInfo YAxisInfo
        {
            get { return (YAxisInfo)GetValue(YAxisInfoProperty); }
            set { SetValue(YAxisInfoProperty, value); }
        }
        public static readonly DependencyProperty YAxisInfoProperty =
            DependencyProperty.Register("YAxisInfo", typeof(YAxisInfo), typeof(ChartInfo), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// 主画布
        /// </summary>
        public Rect Rect { get; set; }

        /// <summary>
        /// Builds the pens and copies brushes from resources by key. TryFindResource returns null
        /// for a missing key, and the as-cast also yields null for a resource that isn't a Brush.
        /// When this runs from the constructor the element has no parent yet, so only resources
        /// reachable without one are found. Calling it again later rebuilds every pen and reassigns
        /// the brushes.
        /// </summary>
        public void GetBrush()
        {
            Brush brush = TryFindResource("CommonBrush") as Brush;
            CommonPen = new Pen(brush, 1);
            // Freezing makes each pen immutable, which lets WPF skip change tracking and use it
            // from other threads.
            CommonPen.Freeze();
            // The Y-axis pen uses the same brush as CommonPen at half the width.
            YAxisPen = new Pen(brush, .5);
            YAxisPen.Freeze();
            // RisePen is built from the same brush and width as CommonPen, so the two draw
            // identically.
            RisePen = new Pen(brush, 1.0);
            RisePen.Freeze();
            Brush fallBrush = TryFindResource("FallBrush") as Brush;
            FallPen = new Pen(fallBrush, 1.0);
            FallPen.Freeze();
            // Assigning sets a local value on the dependency property, which takes precedence over
            // the default registered below (White here). The CommonBrush property is never set
            // here, and CommonPen does not read it.
            ForceLineBrush = TryFindResource("ForceLineBrush") as Brush;
            Brush zeroBrush = TryFindResource("ZeroBrush") as Brush;
            ZeroPen = new Pen(zeroBrush, 1.0);
            ZeroPen.Freeze();
            LabelBorderBrush = TryFindResource("LabelBorderBrush") as Brush;
            LabelBackground = TryFindResource("LabelBackground") as Brush;
            LabelForeground = TryFindResource("LabelForeground") as Brush;
        }
        /// <summary>
        /// 常规画笔
        /// </summary>
        public Brush CommonBrush
        {
            get { return (Brush)GetValue(CommonBrushProperty); }
            set { SetValue(CommonBrushProperty, value); }
        }
        /// <summary>
        /// Metadata defaults such as Brushes.Red are shared by every instance. The built-in Brushes
        /// are frozen, so one instance cannot alter the shared default.
        /// </summary>
        public static readonly DependencyProperty CommonBrushProperty =
            DependencyProperty.Register("CommonBrush", typeof(Brush), typeof(ChartInfo), new FrameworkPropertyMetadata(Brushes.Red, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// 强调线的画笔
        /// </summary>
        public Brush ForceLineBrush
        {
            get { return (Brush)GetValue(ForceLineBrushProperty); }
            set { SetValue(ForceLineBrushProperty, value); }
        }
        public static readonly DependencyProperty ForceLineBrushProperty =
            DependencyProperty.Register("ForceLineBrush", typeof(Brush), typeof(ChartInfo), new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// 标签边框的Brush
        /// </summary>
        public Brush LabelBorderBrush
        {
            get { return (Brush)GetValue(LabelBorderBrushProperty); }
            set { SetValue(LabelBorderBrushProperty, value); }
        }
        public static readonly DependencyProperty LabelBorderBrushProperty =
            DependencyProperty.Register("LabelBorderBrush", typeof(Brush), typeof(ChartInfo), new FrameworkPropertyMetadata(Brushes.Red, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// 标签背景色
        /// </summary>
        public Brush LabelBackground
        {
            get { return (Brush)GetValue(LabelBackgroundProperty); }
            set { SetValue(LabelBackgroundProperty, value); }
        }
        public static readonly DependencyProperty LabelBackgroundProperty =
            DependencyProperty.Register("LabelBackground", typeof(Brush), typeof(ChartInfo), new FrameworkPropertyMetadata(Brushes.Purple, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// 标签前色
        /// </summary>
        public Brush LabelForeground
        {
            get { return (Brush)GetValue(LabelForegroundProperty); }
            set { SetValue(LabelForegroundProperty, value); }
        }
        public static readonly DependencyProperty LabelForegroundProperty =
            DependencyProperty.Register("LabelForeground", typeof(Brush), typeof(ChartInfo), new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
    }
    /// <summary>
    /// 对于Y坐标画布的一些描述
    /// </summary>
    public class YAxisInfo : ICloneable
    {
        /// <summary>
        /// 每份像素高度
        /// </summary>
        public int PerHeight;
        /// <summary>
        /// 每份像素高度对应的价格差值
        /// </summary>
        public double PerHeightOfValue;
        /// <summary>
        /// 每份价格差值对应的像素高度差
        /// </summary>
        public double PerValueOfHeight;
        /// <summary>
        /// 总计份数
        /// </summary>
        public int Count;
        /// <summary>
        /// 总计计算像素高度
        /// </summary>
        public int CalculateHeight;
        /// <summary>
        /// 最大Y值
        /// </summary>
        public double MaxYValue { get; set; }
        /// <summary>
        /// 最小Y值
        /// </summary>
        public double MinYValue { get; set; }
        /// <summary>
        /// Y轴坐标文本格式
        /// </summary>
        public string ValueFormat { get; set; }
        /// <summary>
        /// Y轴画布 Left
        /// </summary>
        public double Left { get; set; }
        /// <summary>
        /// Y轴画布宽度
        /// </summary>
        public double Width { get; set; }
        /// <summary>
        /// Y轴画布高度
        /// </summary>
        public double Height { get; set; }
        /// <summary>
        /// Y轴画布 Top
        /// </summary>
        public double Top { get; set; }
        /// <summary>
        /// Y轴画布 Bottom
        /// </summary>
        public double Bottom { get; set; }
        /// <summary>
        /// Y轴中间
        /// </summary>
        public int MidHeight { get; set; }
        /// <summary>
        /// 克隆本身
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // MemberwiseClone copies every field and auto-property backing field. All of them are
            // value types or string, so changing the copy leaves the original unchanged.
            return MemberwiseClone();
        }
    }

}
