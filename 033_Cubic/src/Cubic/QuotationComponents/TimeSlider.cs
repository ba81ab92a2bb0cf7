/*
 * Drives a WPF slider that picks one minute of a trading day and keeps its tick marks, thumb label
 * and selected-time value in sync. ChangeLabel fills TimeDic with one DateTime per slider step for
 * the current TickType, then calls OnSizeChanged to lay out the tick rectangles and labels, which
 * in turn calls GetUsableTime to set SelectionEnd and the width of the selection bar. A
 * DispatcherTimer, alive only while the control is loaded, re-runs GetUsableTime every 30 seconds
 * so the reachable range grows as the clock moves. ValueChanged clamps the thumb to SelectionEnd,
 * and releasing the mouse copies the chosen slot into SelectedTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Input;
using System.Resources;
using System.Windows.Threading;
using Cubic.Quotation;
using Cubic.Wizard;

namespace Cubic.QuotationComponents
{
    /// <summary>
    /// Slider whose integer Value is a key into TimeDic; key 1 is the first minute slot, which is
    /// why SelectionStart is fixed at 1.
    /// </summary>
    public class TimeSlider : System.Windows.Controls.Slider
    {
        #region 变量

        /// <summary>
        /// Created in Loaded and dropped in Unloaded, so at most one timer ticks per loaded
        /// instance.
        /// </summary>
        private DispatcherTimer timer;
        /// <summary>
        /// Template parts "PART_Selection" and "TrackBackground"; both stay null until
        /// OnApplyTemplate runs, and the width update is skipped while either is null.
        /// </summary>
        private Rectangle RecSelection;
        private Border BackBorder;
        public static readonly DependencyProperty TicksBrushProperty = DependencyProperty.Register(
        "TicksBrush", typeof(Brush), typeof(TimeSlider),
        new FrameworkPropertyMetadata(Brushes.White,
        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
        FrameworkPropertyMetadataOptions.Journal));

        /// <summary>
        /// Holds the template's "Thumb" part; OnSizeChanged treats a null value as "template not
        /// applied yet" and does nothing.
        /// </summary>
        public static readonly DependencyProperty ThumbBarProperty =
        DependencyProperty.RegisterAttached("ThumbBar", typeof(LabelThumb), typeof(TimeSlider), new FrameworkPropertyMetadata(null,
        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
        FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// Selects the minute table: 'F' gives 271 slots, 'G' gives 331, and any other character
        /// gives 241. Changing it rebuilds the table and the layout through
        /// TickTypePropertyCallback.
        /// </summary>
        public static readonly DependencyProperty TickTypeProperty = DependencyProperty.Register(
        "TickType", typeof(char), typeof(TimeSlider), new FrameworkPropertyMetadata('S',
        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
       FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(TickTypePropertyCallback)));
        /// <summary>
        /// The DateTime.Now default is evaluated once, when the property is registered, so every
        /// instance that never sets it starts from that same moment.
        /// </summary>
        public static readonly DependencyProperty SelectedTimeProperty = DependencyProperty.Register(
"SelectedTime", typeof(DateTime), typeof(TimeSlider), new FrameworkPropertyMetadata(DateTime.Now,
FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
FrameworkPropertyMetadataOptions.Journal));

        /// <summary>
        /// Delegate list behind the SelectedTimeChanged event; the custom add and remove accessors
        /// write to it directly.
        /// </summary>
        private PropertyChangedHandler sd;
        /// <summary>
        /// Time1 to Time7 carry the text for the tick labels; ChangeLabel overwrites them whenever
        /// the table is rebuilt.
        /// </summary>
        public static readonly DependencyProperty Time1Property = DependencyProperty.Register(
"Time1", typeof(string), typeof(TimeSlider), new FrameworkPropertyMetadata(null,
        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
        FrameworkPropertyMetadataOptions.Journal));
        public static readonly DependencyProperty Time2Property = DependencyProperty.Register(
"Time2", typeof(string), typeof(TimeSlider), new FrameworkPropertyMetadata(null,
        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
        FrameworkPropertyMetadataOptions.Journal));
        public static readonly DependencyProperty Time3Property = DependencyProperty.Register(
"Time3", typeof(string), typeof(TimeSlider), new FrameworkPropertyMetadata(null,
        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
        FrameworkPropertyMetadataOptions.Journal));
        public static readonly DependencyProperty Time4Property = DependencyProperty.Register(
"Time4", typeof(string), typeof(TimeSlider), new FrameworkPropertyMetadata(null,
        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
        FrameworkPropertyMetadataOptions.Journal));
        public static readonly DependencyProperty Time5Property = DependencyProperty.Register(
"Time5", typeof(string), typeof(TimeSlider), new FrameworkPropertyMetadata(null,
        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
        FrameworkPropertyMetadataOptions.Journal));
        public static readonly DependencyProperty Time6Property = DependencyProperty.Register(
"Time6", typeof(string), typeof(TimeSlider), new FrameworkPropertyMetadata(null,
        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
        FrameworkPropertyMetadataOptions.Journal));
        public static readonly DependencyProperty Time7Property = DependencyProperty.Register(
"Time7", typeof(string), typeof(TimeSlider), new FrameworkPropertyMetadata(null,
        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
        FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// When false, GetUsableTime opens the selection to the full table length. When true, it
        /// stops at the last slot that is not later than now. It also decides whether a mouse
        /// release keeps the date of SelectedTime.
        /// </summary>
        public static readonly DependencyProperty IsClearProperty = DependencyProperty.Register(
"IsClear", typeof(bool), typeof(TimeSlider), new FrameworkPropertyMetadata(false,
        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
        FrameworkPropertyMetadataOptions.Journal));
        /// <summary>
        /// SetToLastUsable adds a fixed closing time to this value, so it is expected to hold the
        /// trading date at midnight.
        /// </summary>
        public static readonly DependencyProperty TradeDayProperty = DependencyProperty.Register(
"TradeDay", typeof(DateTime), typeof(TimeSlider), new FrameworkPropertyMetadata(DateTime.Now,
        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
        FrameworkPropertyMetadataOptions.Journal));
        public static readonly DependencyProperty SymbolProperty = DependencyProperty.Register(
"Symbol", typeof(Cubic.Quotation.SymbolBase), typeof(TimeSlider), new FrameworkPropertyMetadata(null,
        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
        FrameworkPropertyMetadataOptions.Journal));
        #endregion
        #region 构造函数
        /// <summary>
        /// 静态构造函数
        /// </summary>
        static TimeSlider()
        {
            // Makes WPF look up the default template by this type rather than by Slider, which is
            // where the named parts read in OnApplyTemplate come from.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Cubic.QuotationComponents.TimeSlider), new FrameworkPropertyMetadata(typeof(Cubic.QuotationComponents.TimeSlider)));
        }
        public TimeSlider()
            : base()
        {
            this.ValueChanged += new RoutedPropertyChangedEventHandler<double>(TimeSlider_ValueChanged);

            // TimeDic keys start at 1, so the selection range starts there too.
            this.SelectionStart = 1.0;
            // The timer is tied to the visual tree: Loaded starts it and Unloaded stops it, so a
            // control that is removed and then re-added gets a fresh timer.
            this.Loaded += new RoutedEventHandler(TimeSlider_Loaded);
            this.Unloaded += new RoutedEventHandler(TimeSlider_Unloaded);
        }
        #endregion
        #region 函数


        /// <summary>
        /// 手工设置时间
        /// </summary>
        /// <param name="currentTime"></param>
        public void SetSelectedTime(DateTime currentTime)
        {
            // SelectedTime is set even if no slot matches; in that case Value is left where it
            // was.
            SelectedTime = currentTime;

            if (TimeDic != null && TimeDic.Count > 0)
            {
                // Keys run from 1 to Count, matching how ChangeLabel fills the table. Times are
                // compared as short time strings, so only hour and minute matter. For example,
                // 10:30:45 on any date matches the 10:30 slot.
                for (int i = 1; i <= TimeDic.Count; i++)
                {
                    DateTime temp = TimeDic[i];
                    if (temp.ToShortTimeString() == SelectedTime.ToShortTimeString())
                    {
                        this.Value = i;
                    }
                }
            }
        }
        /// <summary>
        /// 控件卸载
        /// </summary>
        void TimeSlider_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing before dropping the reference keeps a stopped timer from calling back
            // into an unloaded control.
            if (timer != null)
            {
                timer.Tick -= new EventHandler(timer_Elapsed);
                timer.Stop();
                timer = null;
            }
        }
        /// <summary>
        /// 控件加载
        /// </summary>
        void TimeSlider_Loaded(object sender, RoutedEventArgs e)
        {
            if (timer == null)
            {
                timer = new DispatcherTimer();
                timer.Tick += new EventHandler(timer_Elapsed);
                // Every 30 seconds the reachable range is recomputed from DateTime.Now.
                timer.Interval = new TimeSpan(0, 0, 0, 30);
                timer.Start();
            }
        }
        /// <summary>
        /// 系统完成加载
        /// </summary>
        public override void EndInit()
        {
            base.EndInit();
        }
        /// <summary>
        /// 时间控制器
        /// </summary>
        void timer_Elapsed(object sender, EventArgs e)
        {
            // The timer only recomputes SelectionEnd and the bar width; it does not move Value or
            // SelectedTime.
            GetUsableTime();
        }

        /// <summary>
        /// 隔离开市与看盘的设置
        /// </summary>
        public void ApplyUsableTime()
        {
            // Rebuilds TimeDic first, and that rebuild already runs GetUsableTime through
            // OnSizeChanged. The steps below then recompute SelectionEnd from the clock regardless
            // of IsClear.
            ChangeLabel(this);
            int key = 0;

            // Counts entries from 0, so when the first future slot is reached the counter equals
            // the key of the slot before it. For example, if slot 61 is the first one after now,
            // SelectionEnd becomes 60. If even the first slot is in the future, SelectionEnd
            // becomes 0.
            foreach (var value in TimeDic)
            {
                if (value.Value > DateTime.Now)
                {
                    SelectionEnd = key;
                    break;
                }
                key++;
            }
            // When every slot is already past, the loop never breaks and never assigns a value, so
            // the full length is set here: 241 for 'S', 331 for 'G' and 271 for any other type.
            if (TimeDic.Values.Last() < DateTime.Now)
            {
                if (TickType == 'S')
                {
                    SelectionEnd = 241;
                }
                else if (TickType == 'G')
                {
                    SelectionEnd = 331;
                }
                else
                {
                    SelectionEnd = 271;
                }
            }
            if (RecSelection != null && BackBorder != null)
            {
                if (this.Maximum == 0)
                {
                    RecSelection.Width = 0;
                }
                else
                {
                    // The bar is scaled by the fraction of the range that can be reached. For
                    // example, a 400-pixel track with SelectionEnd 120 and Maximum 240 gives a
                    // 200-pixel bar. The zero check above prevents a division by zero.
                    RecSelection.Width = BackBorder.ActualWidth * SelectionEnd / this.Maximum;
                }
            }
            // Moving Value raises ValueChanged, which refreshes the thumb label; SelectedTime then
            // follows the slot that was landed on.
            this.Value = SelectionEnd;

            if (TimeDic.Keys.Contains((int)Value))
            {
                SelectedTime = TimeDic[(int)Value];
            }
        }
        /// <summary>
        /// 获取可用的时间控件
        /// </summary>
        private void GetUsableTime()
        {
            // Does nothing on an empty table, which avoids First and Last throwing on an empty
            // sequence.
            if (TimeDic != null && TimeDic.Count > 0)
            {
                // Before the first slot, only slot 1 is reachable, unlike ApplyUsableTime, which
                // gives 0 in the same case.
                if (TimeDic.Values.First() > DateTime.Now)
                {

                    SelectionEnd = 1;
                }
                else if (TimeDic.Values.Last() < DateTime.Now)
                {
                    // After the last slot, the whole table is reachable.
                    SelectionEnd = TimeDic.Keys.LastOrDefault();
                }
                else
                {
                    // Within the session, the same zero-based count as in ApplyUsableTime picks
                    // the last slot that is not later than now.
                    int key = 0;

                    foreach (var value in TimeDic)
                    {
                        if (value.Value > DateTime.Now)
                        {
                            SelectionEnd = key;
                            break;
                        }
                        key++;
                    }
                }
                // Without IsClear, the time-based value computed above is replaced by the full
                // length: 241 for 'S', 331 for 'G' and 271 for any other type.
                if (!IsClear)
                {
                    if (TickType == 'S')
                    {
                        SelectionEnd = 241;
                    }
                    else if (TickType == 'G')
                    {
                        SelectionEnd = 331;
                    }
                    else
                    {
                        SelectionEnd = 271;
                    }
                }
                // Same width rule as in ApplyUsableTime: track width times SelectionEnd over
                // Maximum, or 0 when Maximum is 0.
                if (RecSelection != null && BackBorder != null)
                {
                    if (this.Maximum == 0)
                    {
                        RecSelection.Width = 0;
                    }
                    else
                    {
                        RecSelection.Width = BackBorder.ActualWidth * SelectionEnd / this.Maximum;
                    }
                }
            }
        }
        /// <summary>
        /// 设置模板
        /// </summary>
        public override void OnApplyTemplate()
        {
            // Every part is read with "as", so a missing or differently typed element comes back
            // as null rather than throwing.
            ThumbBar = this.GetTemplateChild("Thumb") as LabelThumb;
            LbTime1 = this.GetTemplateChild("time1") as Label;
            LbTime2 = this.GetTemplateChild("time2") as Label;
            LbTime3 = this.GetTemplateChild("time3") as Label;
            LbTime4 = this.GetTemplateChild("time4") as Label;
            LbTime5 = this.GetTemplateChild("time5") as Label;
            LbTime6 = this.GetTemplateChild("time6") as Label;
            LbTime7 = this.GetTemplateChild("time7") as Label;
            Rt1 = this.GetTemplateChild("rect1") as Rectangle;
            Rt2 = this.GetTemplateChild("rect2") as Rectangle;
            Rt3 = this.GetTemplateChild("rect3") as Rectangle;
            Rt4 = this.GetTemplateChild("rect4") as Rectangle;
            Rt5 = this.GetTemplateChild("rect5") as Rectangle;
            Rt6 = this.GetTemplateChild("rect6") as Rectangle;
            Rt7 = this.GetTemplateChild("rect7") as Rectangle;
            // The selection bar and the track are fetched so the bar width can be set in
            // proportion to SelectionEnd.
            RecSelection = this.GetTemplateChild("PART_Selection") as Rectangle;
            BackBorder = this.GetTemplateChild("TrackBackground") as Border;
            // Runs after the parts are known, so the rebuild and layout inside ChangeLabel can
            // reach the tick rectangles and labels.
            ChangeLabel(this);
            base.OnApplyTemplate();
        }

        /// <summary>
        /// Tick labels and tick marks taken from the template. OnSizeChanged positions indexes 2,
        /// 4, 6 and 7 and only shows or hides 3; the others keep their template placement.
        /// </summary>
        Label LbTime1 { get; set; }
        Label LbTime2 { get; set; }
        Label LbTime3 { get; set; }
        Label LbTime4 { get; set; }
        Label LbTime5 { get; set; }
        Label LbTime6 { get; set; }
        Label LbTime7 { get; set; }
        Rectangle Rt1 { get; set; }
        Rectangle Rt2 { get; set; }
        Rectangle Rt3 { get; set; }
        Rectangle Rt4 { get; set; }
        Rectangle Rt5 { get; set; }
        Rectangle Rt6 { get; set; }
        Rectangle Rt7 { get; set; }
        /// <summary>
        /// 界面发生变化
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            // Uses the new width because ActualWidth may not yet reflect it while this override
            // runs.
            OnSizeChanged(sizeInfo.NewSize.Width);
            base.OnRenderSizeChanged(sizeInfo);
        }

        /// <summary>
        /// 判断宽度
        /// </summary>
        /// <param name="width"></param>
        private void OnSizeChanged(double width)
        {
            // Returns while no template has been applied; once ThumbBar is set, the code below
            // expects every Rt and LbTime part to be present.
            if (ThumbBar == null)
            {
                return;
            }
            // In the 'F' layout, the 270 minute steps are split evenly across the width. The ticks
            // sit at 15, 75, 195 and 255 steps, which in the table are 9:30, 10:30, 14:00 and
            // 15:00. For example, a 540-pixel width gives 2 pixels per step, so Rt2 sits at 30
            // pixels.
            if (TickType == 'F')
            {
                Rt6.Visibility = System.Windows.Visibility.Visible;
                Rt7.Visibility = System.Windows.Visibility.Visible;
                LbTime6.Visibility = System.Windows.Visibility.Visible;
                LbTime7.Visibility = System.Windows.Visibility.Visible;
                Rt3.Visibility = System.Windows.Visibility.Visible;
                LbTime3.Visibility = System.Windows.Visibility.Visible;

                double threetength = width / 270;
                Rt2.Margin = new System.Windows.Thickness(threetength * 15, 0, 0, 0);
                Rt4.Margin = new System.Windows.Thickness(threetength * 75, 0, 0, 0);
                Rt6.Margin = new System.Windows.Thickness(threetength * 195, 0, 0, 0);
                Rt7.Margin = new System.Windows.Thickness(threetength * 255, 0, 0, 0);

                LbTime2.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                // Each label is shifted left by half its width so its centre lines up with its
                // tick.
                LbTime2.Margin = new System.Windows.Thickness(threetength * 15 - LbTime2.ActualWidth / 2, 0, 0, 0);
                LbTime4.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                LbTime4.Margin = new System.Windows.Thickness(threetength * 75 - LbTime4.ActualWidth / 2, 0, 0, 0);
                LbTime6.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                LbTime6.Margin = new System.Windows.Thickness(threetength * 195 - LbTime6.ActualWidth / 2, 0, 0, 0);
                LbTime7.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                LbTime7.Margin = new System.Windows.Thickness(threetength * 255 - LbTime7.ActualWidth / 2, 0, 0, 0);

            }
            else if (TickType == 'G')
            {
                Rt6.Visibility = System.Windows.Visibility.Visible;
                LbTime6.Visibility = System.Windows.Visibility.Visible;
                Rt7.Visibility = System.Windows.Visibility.Visible;
                LbTime7.Visibility = System.Windows.Visibility.Visible;
                Rt3.Visibility = System.Windows.Visibility.Hidden;
                LbTime3.Visibility = System.Windows.Visibility.Hidden;

                // In the 'G' layout, 330 steps are spread over the width. The ticks at 60, 150,
                // 210 and 270 steps fall on 10:30, 12:00, 14:00 and 15:00, matching the Time2,
                // Time4, Time6 and Time7 texts. The third tick is hidden.
                double threetength = width / 330;
                Rt2.Margin = new System.Windows.Thickness(threetength * 60, 0, 0, 0);
                LbTime2.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                LbTime2.Margin = new System.Windows.Thickness(threetength * 60 - LbTime2.ActualWidth / 2, 0, 0, 0);
                Rt4.Margin = new System.Windows.Thickness(threetength * 150, 0, 0, 0);
                LbTime4.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                LbTime4.Margin = new System.Windows.Thickness(threetength * 150 - LbTime4.ActualWidth / 2, 0, 0, 0);
                Rt6.Margin = new System.Windows.Thickness(threetength * 210, 0, 0, 0);
                LbTime6.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                LbTime6.Margin = new System.Windows.Thickness(threetength * 210 - LbTime6.ActualWidth / 2, 0, 0, 0);
                Rt7.Margin = new System.Windows.Thickness(threetength * 270, 0, 0, 0);
                LbTime7.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                LbTime7.Margin = new System.Windows.Thickness(threetength * 270 - LbTime7.ActualWidth / 2, 0, 0, 0);
            }
            else
            {
                // The default layout has 240 steps, so 10:30 (step 60) sits at one quarter of the
                // width and 14:00 (step 180) at three quarters. Ticks 6 and 7 are hidden.
                Rt3.Visibility = System.Windows.Visibility.Visible;
                LbTime3.Visibility = System.Windows.Visibility.Visible;
                Rt6.Visibility = System.Windows.Visibility.Hidden;
                Rt7.Visibility = System.Windows.Visibility.Hidden;
                LbTime6.Visibility = System.Windows.Visibility.Hidden;
                LbTime7.Visibility = System.Windows.Visibility.Hidden;
                Rt2.Margin = new System.Windows.Thickness(width / 4, 0, 0, 0);
                Rt4.Margin = new System.Windows.Thickness(width / 4 * 3, 0, 0, 0);
                LbTime2.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                LbTime2.Margin = new System.Windows.Thickness(width / 4 - LbTime2.ActualWidth / 2, 0, 0, 0);
                LbTime4.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                LbTime4.Margin = new System.Windows.Thickness(width / 4 * 3 - LbTime4.ActualWidth / 2, 0, 0, 0);
            }
            // Layout changes also recompute the reachable range and rescale the bar to the new
            // track width.
            GetUsableTime();
        }

        public Brush TicksBrush
        {
            get
            {
                return (Brush)GetValue(TicksBrushProperty);
            }
            set
            {
                SetValue(TicksBrushProperty, value);
            }
        }

        /// <summary>
        /// Thumb
        /// </summary>
        public LabelThumb ThumbBar
        {
            get { return (LabelThumb)GetValue(ThumbBarProperty); }
            set { SetValue(ThumbBarProperty, value); }
        }
        /// <summary>
        /// Plain wrapper; changes go through TickTypePropertyCallback, which rebuilds the table and
        /// the layout.
        /// </summary>
        public char TickType
        {
            get { return (char)GetValue(TickTypeProperty); }
            set { SetValue(TickTypeProperty, value); }
        }
        /// <summary>
        /// 控件横坐标类别改变
        /// </summary>
        private static void TickTypePropertyCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TimeSlider).ChangeLabel(d as TimeSlider);

        }
        /// <summary>
        /// 根据类别修改控件横坐标
        /// </summary>
        private void ChangeLabel(TimeSlider slider)
        {
            // Clears the existing entries before refilling, so keys from a longer table, such as
            // 'G' with 331 slots, don't remain after switching to a shorter one.
            TimeDic.Clear();
            char a = slider.TickType;
            // For 'F', slots 1 to 136 run 9:15 to 11:30 one minute apart, and slots 137 to 271 run
            // 13:01 to 15:15. For example, slot 137 gives 13:01 plus 0 minutes. DateTime.Parse
            // with only a time fills in the current date, so every slot is a time on today's date.
            if (a == 'F')
            {
                slider.Time1 = "9:15";
                slider.Time2 = "9:30";
                slider.Time4 = "10:30";
                slider.Time3 = "11:30";
                slider.Time6 = "14:00";
                slider.Time7 = "15:00";
                slider.Time5 = "15:15";
                DateTime timeone = DateTime.Parse("9:15");
                for (int i = 1; i <= 271; i++)
                {
                    if (i <= 136)
                    {
                        DateTime timestart = DateTime.Parse("9:15");
                        DateTime timsum = timestart.AddMinutes(i - 1);
                        TimeDic[i] = timsum;
                    }
                    else
                    {
                        DateTime timestart = DateTime.Parse("13:01");
                        DateTime timsum = timestart.AddMinutes(i - 136 - 1);
                        TimeDic[i] = timsum;
                    }
                }
            }
            else if (a == 'G')
            {
                slider.Time1 = "9:30";
                slider.Time2 = "10:30";
                slider.Time4 = "12:00";
                slider.Time6 = "14:00";
                slider.Time7 = "15:00";
                slider.Time5 = "16:00";
                // For 'G', slots 1 to 151 run 9:30 to 12:00, and slots 152 to 331 run 13:01 to
                // 16:00. For example, slot 331 gives 13:01 plus 179 minutes, which is 16:00.
                for (int i = 1; i <= 331; i++)
                {
                    if (i <= 151)
                    {
                        DateTime timestart = DateTime.Parse("9:30");
                        DateTime timsum = timestart.AddMinutes(i - 1);
                        TimeDic[i] = timsum;
                    }
                    else
                    {
                        DateTime timestart = DateTime.Parse("13:01");
                        DateTime timsum = timestart.AddMinutes(i - 151 - 1);
                        TimeDic[i] = timsum;
                    }
                }
            }
            else
            {
                slider.Time1 = "9:30";
                slider.Time2 = "10:30";
                slider.Time3 = "11:30";
                slider.Time4 = "14:00";
                slider.Time5 = "15:00";
                // For any other type, slots 1 to 121 run 9:30 to 11:30, and slots 122 to 241 run
                // 13:01 to 15:00. Time6 and Time7 are not set here, so they keep whatever text
                // they had before.
                for (int i = 1; i <= 241; i++)
                {
                    if (i <= 121)
                    {
                        DateTime timestart = DateTime.Parse("9:30");
                        DateTime timsum = timestart.AddMinutes(i - 1);
                        TimeDic[i] = timsum;
                    }
                    else
                    {
                        DateTime timestart = DateTime.Parse("13:01");
                        DateTime timsum = timestart.AddMinutes(i - 121 - 1);
                        TimeDic[i] = timsum;
                    }
                }
            }
            // Uses the current ActualWidth so the tick positions match the new table without
            // waiting for a resize.
            OnSizeChanged(ActualWidth);
        }
        /// <summary>
        /// 控件值改变
        /// </summary>
        private void TimeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Value is truncated to an int key. A fractional or out-of-range value that is not a
            // key leaves the label unchanged.
            if (ThumbBar != null && TimeDic != null)
            {
                if (TimeDic.Keys.Contains((int)this.Value))
                {
                    ThumbBar.Label.Content = TimeDic[(int)this.Value].ToShortTimeString();
                }
            }
            // Keeps the thumb from passing the last reachable slot. Setting Value here raises this
            // handler again with the clamped value, which then updates the label.
            if (this.Value > SelectionEnd)
            {
                this.Value = SelectionEnd;
            }

        }
        /// <summary>
        /// 鼠标左键释放
        /// </summary>
        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // The selection is committed on release, not on every drag step, so SelectedTime
            // changes once per gesture.
            int key = (int)this.Value;
            if (TimeDic.Keys.Contains((int)this.Value))
            {
                if (IsClear)
                {
                    SelectedTime = TimeDic[key];
                }
                else
                {
                    // Keeps the date already in SelectedTime and swaps in the slot's hour and
                    // minute by formatting both and parsing them back. For example, a SelectedTime
                    // at 9:40 combined with slot 10:30 gives 10:30 on the same date.
                    SelectedTime = DateTime.Parse(SelectedTime.ToShortDateString() + " " + TimeDic[key].ToShortTimeString());
                }
            }
            base.OnPreviewMouseLeftButtonUp(e);

        }
        /// <summary>
        /// 当前选择的时间
        /// </summary>

        public DateTime SelectedTime
        {
            get { return (DateTime)GetValue(SelectedTimeProperty); }
            set { SetValue(SelectedTimeProperty, value); }
        }
        /// <summary>
        /// 时间改变事件
        /// </summary>
        public event PropertyChangedHandler SelectedTimeChanged
        {
            // Subscribers are only stored in sd; raising the event depends on code that reads sd.
            add { sd += value; }
            remove { sd -= value; }
        }

        /// <summary>
        /// 界面显示的第一个时间
        /// </summary>
        public string Time1
        {
            get { return (string)GetValue(Time1Property); }
            set { SetValue(Time1Property, value); }
        }
        /// <summary>
        /// 界面显示的第二个时间
        /// </summary>
        public string Time2
        {
            get { return (string)GetValue(Time2Property); }
            set { SetValue(Time2Property, value); }
        }
        /// <summary>
        /// 界面显示的第三个时间
        /// </summary>
        public string Time3
        {
            get { return (string)GetValue(Time3Property); }
            set { SetValue(Time3Property, value); }
        }
        /// <summary>
        /// 界面显示的第四个时间
        /// </summary>
        public string Time4
        {
            get { return (string)GetValue(Time4Property); }
            set { SetValue(Time4Property, value); }
        }
        /// <summary>
        /// 界面显示的第五个时间
        /// </summary>
        public string Time5
        {
            get { return (string)GetValue(Time5Property); }
            set { SetValue(Time5Property, value); }
        }
        /// <summary>
        /// 界面显示的第六个时间
        /// </summary>
        public string Time6
        {
            get { return (string)GetValue(Time6Property); }
            set { SetValue(Time6Property, value); }
        }
        /// <summary>
        /// 界面显示的第七个时间
        /// </summary>
        public string Time7
        {
            get { return (string)GetValue(Time7Property); }
            set { SetValue(Time7Property, value); }
        }
        /// <summary>
        /// 是否包含未来时间
        /// </summary>
        public bool IsClear
        {
            get { return (bool)GetValue(IsClearProperty); }
            set { SetValue(IsClearProperty, value); }
        }
        /// <summary>
        /// 交易日期
        /// </summary>
        public DateTime TradeDay
        {
            get { return (DateTime)GetValue(TradeDayProperty); }
            set { SetValue(TradeDayProperty, value); }
        }
        /// <summary>
        /// 数据提供者
        /// </summary>
        public Cubic.Quotation.SymbolBase Symbol
        {
            get { return (Cubic.Quotation.SymbolBase)GetValue(SymbolProperty); }
            set { SetValue(SymbolProperty, value); }
        }
        public void SetToLastUsable()
        {
            // First jumps to the current end of the range and picks up that slot's time. Without
            // IsClear, the end and the time are then replaced by the close of the session.
            this.Value = SelectionEnd;
            int key = (int)this.Value;

            if (TimeDic.Keys.Contains((int)this.Value))
            {
                SelectedTime = TimeDic[key];

            }
            if (!IsClear)
            {
                if (TickType == 'F')
                {
                    // If TradeDay is at midnight, adding 915 minutes gives 15:15, the last 'F'
                    // slot. The 16-hour and 15-hour offsets below likewise give 16:00 for 'G' and
                    // 15:00 for the default table.
                    SelectedTime = TradeDay.AddMinutes(915);
                    SelectionEnd = 271;
                }
                else if (TickType == 'G')
                {
                    SelectedTime = TradeDay.AddHours(16);
                    SelectionEnd = 331;
                }
                else
                {
                    SelectedTime = TradeDay.AddHours(15);
                    SelectionEnd = 241;
                }
            }

            this.Value = SelectionEnd;
            // Called directly because ValueChanged does not fire when Value is already equal to
            // SelectionEnd, and the thumb label still needs refreshing. The null event args are
            // never read by the handler.
            TimeSlider_ValueChanged(this, null);


        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Left and Right are marked handled in the bubbling pass, so later handlers that skip
            // handled input don't act on them.
            if (e.Key == Key.Left || e.Key == Key.Right)
            {
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // The same keys are also marked handled in the tunnelling pass, before any bubbling
            // handler sees them.
            if (e.Key == Key.Left || e.Key == Key.Right)
            {
                e.Handled = true;
            }
            base.OnPreviewKeyDown(e);
        }

        #endregion

        /// <summary>
        /// 时间字典
        /// </summary>
        private Dictionary<int, DateTime> TimeDic = new Dictionary<int, DateTime>();
    }
}
