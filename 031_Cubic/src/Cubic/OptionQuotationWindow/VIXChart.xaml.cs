/*
 * Plots intraday VIX values as a minute-by-minute line and tracks the mouse with crosshair lines
 * and time and value labels. DrawVIX trims or pads the input to the market session through
 * ProcessDataByTime, turns it into one value per session minute through FillGap and
 * CreateDataDict, and loads the result into VIXUniversalInfo, which the ClosePriceChart child then
 * renders. The control draws only its border and time axis itself, using the layout that
 * ArrangeOverride stores in CanvasInfo. Mouse handlers map the pointer's x to a session minute and
 * a data index, and its y to a value between the curve's padded minimum and maximum. CanvasInfo
 * must be laid out before the mouse code runs, since every position comes from its axis sizes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Cubic.TrendAnalysis;
using Cubic.Wizard;

using QuadeRia.Common;
using QuadeRia.Common.Helpers;

namespace Cubic.OptionQuotationWindow {
    public partial class VIXChart : ControlBase {
        #region 依赖属性声明

        /// <summary>
        /// Every property below is registered to bind two-way by default and reports changes
        /// through ControlBase.DefaultPropertyChangedCallback.
        /// </summary>
        public static readonly DependencyProperty CanvasInfoProperty = DependencyProperty.Register("CanvasInfo", typeof (CanvasInfo),
                                                                                                  typeof (VIXChart),
                                                                                                  new FrameworkPropertyMetadata(
                                                                                                      default (CanvasInfo), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                                                                      ControlBase.DefaultPropertyChangedCallback));

        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(
            "DataSource", typeof (List<UniversalInfo>), typeof (VIXChart),
            new FrameworkPropertyMetadata(
                default (List<UniversalInfo>),
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        public static readonly DependencyProperty LabelVisibilityProperty = DependencyProperty.Register("LabelVisibility", typeof (Visibility),
                                                                                                        typeof (VIXChart),
                                                                                                        new FrameworkPropertyMetadata(Visibility.Collapsed,
                                                                                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                                                                                                      DefaultPropertyChangedCallback));

        public static readonly DependencyProperty FocusLineVisibilityProperty = DependencyProperty.Register(
            "FocusLineVisibility", typeof (Visibility),
            typeof (VIXChart),
            new FrameworkPropertyMetadata(
                Visibility.Collapsed,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        public static readonly DependencyProperty LabelTimeProperty = DependencyProperty.Register("LabelTime", typeof (string), typeof (VIXChart),
                                                                                                  new FrameworkPropertyMetadata(
                                                                                                      default (string),
                                                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                                                                      DefaultPropertyChangedCallback));

        public static readonly DependencyProperty VIXValueProperty = DependencyProperty.Register(
            "VIXValue", typeof (double), typeof (VIXChart),
            new FrameworkPropertyMetadata(
                0d,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        public static readonly DependencyProperty LabelPriceProperty = DependencyProperty.Register(
            "LabelPrice", typeof (string), typeof (VIXChart),
            new FrameworkPropertyMetadata(
                default (string),
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        public static readonly DependencyProperty ModeProperty = DependencyProperty.Register(
            "Mode", typeof (char), typeof (VIXChart),
            new FrameworkPropertyMetadata(
                ' ',
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        public static readonly DependencyProperty OccurTimeProperty = DependencyProperty.Register(
            "OccurTime", typeof (string), typeof (VIXChart),
            new FrameworkPropertyMetadata(
                default (string),
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        #endregion

        #region 字段声明
        /// <summary>
        /// Holds the list last passed to DrawVIX; being static, it is shared by every VIXChart
        /// instance.
        /// </summary>
        private static List<VIXData> VIXDrawingData;
        /// <summary>
        /// The one series this chart owns; DrawVIX fills it in place and the constructor puts it
        /// into DataSource, so DataSource[0] refers to it.
        /// </summary>
        private UniversalInfo VIXUniversalInfo = new UniversalInfo();
        /// <summary>
        /// Labels drawn evenly spaced along the time axis; their positions come from their index,
        /// not from the times they show.
        /// </summary>
        private List<string> StockTimeList = new List<string>() { "09:30", "10:30", "11:30", "14:00", "15:00"};
        /// <summary>
        /// Number of minute slots across the x axis, used both as the series length given to
        /// SetUniversalInfo and for the pixels-per-minute scale.
        /// </summary>
        private int minutesPerDay = 242;
        /// <summary>
        /// Last pointer position from OnMouseMove; the double-click handler reads this rather than
        /// the click's own position.
        /// </summary>
        private Point MousePoint;
        /// <summary>
        /// Toggled by double-click; OnMouseMove shows the focus lines only while this is true.
        /// </summary>
        private bool ShowAxisLine = false;
        private int TimeValue;
        #endregion

        #region 公共属性
        public CanvasInfo CanvasInfo {
            get { return (CanvasInfo)GetValue(CanvasInfoProperty); }
            set { SetValue(CanvasInfoProperty, value); }
        }

        public event PropertyChangedHandler CanvasInfoChanged;

        Rect RenderRect { get; set; }

        public List<UniversalInfo> DataSource {
            get { return (List<UniversalInfo>)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        public event PropertyChangedHandler DataSourceChanged;

        public Visibility LabelVisibility {
            get { return (Visibility)GetValue(LabelVisibilityProperty); }
            set { SetValue(LabelVisibilityProperty, value); }
        }

        public event PropertyChangedHandler LabelVisibilityChanged;

        public Visibility FocusLineVisibility {
            get { return (Visibility)GetValue(FocusLineVisibilityProperty); }
            set { SetValue(FocusLineVisibilityProperty, value); }
        }

        public event PropertyChangedHandler FocusLineVisibilityChanged;

        public string LabelTime {
            get { return (string)GetValue(LabelTimeProperty); }
            set { SetValue(LabelTimeProperty, value); }
        }

        public event PropertyChangedHandler LabelTimeChanged;

        public double VIXValue {
            get { return (double)GetValue(VIXValueProperty); }
            set { SetValue(VIXValueProperty, value); }
        }

        public event PropertyChangedHandler VIXValueChanged;

        public string LabelPrice {
            get { return (string)GetValue(LabelPriceProperty); }
            set { SetValue(LabelPriceProperty, value); }
        }

        public event PropertyChangedHandler LabelPriceChanged;

        public char Mode {
            get { return (char)GetValue(ModeProperty); }
            set { SetValue(ModeProperty, value); }
        }

        public event PropertyChangedHandler ModeChanged;

        public string OccurTime {
            get { return (string)GetValue(OccurTimeProperty); }
            set { SetValue(OccurTimeProperty, value); }
        }

        public event PropertyChangedHandler OccurTimeChanged;

        #endregion

        #region 构造
        /// <summary>
        /// Skips creating CanvasInfo and DataSource in the designer or off the main thread, which
        /// leaves both at their defaults there.
        /// </summary>
        public VIXChart() {
            InitializeComponent();
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
                return;
            CanvasInfo = new CanvasInfo();
            DataSource = new List<UniversalInfo>();
            DataSource.Add(VIXUniversalInfo);
        }
        #endregion

        #region 方法
        /// <summary>
        /// An empty list returns at once and leaves any existing curve on screen. The y range is
        /// padded by 10% of the spread on each side, e.g. max 20 and min 10 give high 21 and low 9,
        /// so the line never touches the plot edges.
        /// </summary>
        public void DrawVIX(List<VIXData> vixDataInfo) {
            if (vixDataInfo.Count == 0)
                return;
            VIXDrawingData = vixDataInfo;
            // Trimming and padding must run before FillGap, because FillGap sizes its minute grid
            // from the last remaining point.
            List<VIXData> series = ProcessDataByTime(vixDataInfo);
            List<double> vixList = FillGap(series);
            double max = vixList.Max();
            double min = vixList.Min();
            double high = max + (max - min) * 0.1;
            double low = min - (max - min) * 0.1;
            VIXUniversalInfo.SetUniversalInfo("VIX(%)", 30, 30, minutesPerDay, 2, high, low, null, CanvasInfo.CombinLinePen, vixList);
            // The child chart is re-rendered explicitly, since VIXUniversalInfo is changed in
            // place rather than replaced.
            ClosePriceChart.OnRender();
        }

        /// <summary>
        /// Reads the first element without a null check, so callers must pass a non-empty list, as
        /// DrawVIX does.
        /// </summary>
        private List<VIXData> ProcessDataByTime(List<VIXData> vixDataInfo) {
            List<VIXData> rst = new List<VIXData>();
            VIXData firstData = vixDataInfo.FirstOrDefault();
            DateTime startTime = VIXParameter.MarketTimes[(int)status.open];
            DateTime closeTime = VIXParameter.MarketTimes[(int)status.close];
            DateTime firstDataTime = firstData.OccurTime;
            // If data starts after the open, one synthetic point per whole minute is added from
            // the open onward, each carrying the first value. For example, an open of 09:30 and a
            // first point at 09:33 add 09:30, 09:31 and 09:32.
            if (firstDataTime > startTime) {
                TimeSpan ts = firstDataTime - startTime;
                int span = (int)ts.TotalMinutes;
                for (int i = 0; i < span; i++) {
                    DateTime t = startTime.AddMinutes(i);
                    rst.Add(new VIXData() { OccurTime = t, VIXValue = firstData.VIXValue });
                }
                // In this branch only the close bound is applied; the synthetic points already
                // cover the time before the first real point.
                foreach (var data in vixDataInfo) {
                    if (data.OccurTime <= closeTime) {
                        rst.Add(data);
                    }
                }
            } else {
                // Otherwise points before the open or after the close are dropped.
                foreach (var data in vixDataInfo) {
                    if (data.OccurTime >= startTime && data.OccurTime <= closeTime) {
                        rst.Add(data);
                    }
                }
            }
            return rst;
        }

        /// <summary>
        /// Builds one value per session minute up to the last point's time and returns them in
        /// minute order; an empty input gives an empty list.
        /// </summary>
        List<double> FillGap(List<VIXData> vixDataInfo) {
            var lastData = vixDataInfo.LastOrDefault();
            if (lastData == null) {
                return new List<double>();
            }
            var dict = CreateDataDict(lastData.OccurTime);
            foreach (var data in vixDataInfo) {
                // Keys use hour*100+minute, e.g. 10:05 becomes 1005, matching the keys from
                // CreateDataDict; points at minutes outside the grid are ignored and a later point
                // at the same minute overwrites an earlier one.
                int time = data.OccurTime.Hour * 100 + data.OccurTime.Minute;
                if (dict.ContainsKey(time)) {
                    dict[time] = data.VIXValue;
                }
            }
            // Minutes with no point carry forward the previous minute's value, walking left to
            // right so runs of gaps fill in turn: [5, null, null, 6] becomes [5, 5, 5, 6].
            var list = dict.Values.ToList();
            for (int i = 0; i < list.Count - 1; i++) {
                double? price = list[i];
                if (price == null) continue;
                if (list[i + 1] == null) {
                    list[i + 1] = list[i];
                }
            }
            return list.Select(x => x.Value).ToList();
        }

        /// <summary>
        /// Builds the session minute grid as keys with null values. The first span runs from
        /// MarketTimes[0] to MarketTimes[1], or only up to lastTime if that is earlier. The second
        /// span, from MarketTimes[2] to lastTime, is added only when lastTime falls after
        /// MarketTimes[2].
        /// </summary>
        static Dictionary<int, double?> CreateDataDict(DateTime lastTime) {
            Dictionary<int, double?> dict = new Dictionary<int, double?>();
            DateTime startTime = VIXParameter.MarketTimes[0];
            DateTime endTime = VIXParameter.MarketTimes[1];
            TimeSpan deffSec = lastTime - endTime;
            if (deffSec.TotalSeconds < 0) {
                endTime = lastTime;
            }
            TimeSpan ts = endTime - startTime;
            int span = (int)ts.TotalMinutes;
            // The loop is inclusive, so both end minutes get a slot; keys already present are
            // skipped, which keeps the grid free of duplicates.
            for (int i = 0; i <= span; i++) {
                DateTime t = startTime.AddMinutes(i);
                int time = t.Hour * 100 + t.Minute;
                if (!dict.ContainsKey(time)) {
                    dict.Add(time, null);
                }
            }
            startTime = VIXParameter.MarketTimes[2];
            TimeSpan tsSec = lastTime - startTime;
            if (tsSec.TotalSeconds > 0) {
                endTime = lastTime;
                ts = endTime - startTime;
                span = (int)ts.TotalMinutes;
                for (int i = 0; i <= span; i++) {
                    DateTime t = startTime.AddMinutes(i);
                    int time = t.Hour * 100 + t.Minute;
                    if (!dict.ContainsKey(time)) {
                        dict.Add(time, null);
                    }
                }
            }
            return dict;
        }

        /// <summary>
        /// Does nothing when no series has been loaded; otherwise it empties the series and redraws
        /// the child chart.
        /// </summary>
        public void Clear() {
            if (VIXUniversalInfo.Datas != null) {
                VIXUniversalInfo.Clear();
                ClosePriceChart.OnRender();
            }
        }

        #endregion

        #region 覆盖重写
        /// <summary>
        /// The layout is recomputed on every arrange pass so that axis sizes follow the control's
        /// current size before any drawing or mouse handling reads them.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeBounds) {
            if (!IsInDesignTime) {
                RenderRect = new Rect(arrangeBounds);
                RefreshCanvasInfo();
            }
            return base.ArrangeOverride(arrangeBounds);
        }

        /// <summary>
        /// Reserves 55 pixels for a value axis on each side and 18 pixels above and below the plot.
        /// For example, a 600×300 control gives an x axis 490 wide starting at 55 and a y axis 264
        /// high starting at 18.
        /// </summary>
        private void RefreshCanvasInfo() {
            if (CanvasInfo == null) CanvasInfo = new CanvasInfo();
            CanvasInfo.Rect = RenderRect;
            CanvasInfo.YAxisInfo.Width = 55;
            CanvasInfo.XAxisInfo.Left = CanvasInfo.YAxisInfo.Width;
            CanvasInfo.XAxisInfo.Width = CanvasInfo.Rect.Width - CanvasInfo.YAxisInfo.Width * 2;
            CanvasInfo.XAxisInfo.Height = 18;
            CanvasInfo.YAxisInfo.Top = 18;
            CanvasInfo.YAxisInfo.Height = this.RenderRect.Height - CanvasInfo.YAxisInfo.Top - CanvasInfo.XAxisInfo.Height;
        }

        /// <summary>
        /// Draws only the border and the time axis; the VIX line itself is drawn by
        /// ClosePriceChart. Errors are logged and then rethrown wrapped, so they still propagate.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext) {
            try {
                if (CanvasInfo != null && ActualHeight > 1 && ActualWidth > 1) {
                    DrawingHelper.DrawingRect(CanvasInfo.NormalPen, new Rect(0, 0, ActualWidth, ActualHeight), drawingContext);
                    DrawingAxisX(drawingContext);
                }
            } catch (Exception ex) {
                LogHelper.LogErrMsg(ex);
                throw new Exception(string.Format("期权VIX曲线OnRender异常", ex.Message), ex);
            }
        }

        private void DrawingAxisX(DrawingContext drawingContext) {
            DrawingHelper.DrawLine(new Point(0, ActualHeight - CanvasInfo.XAxisInfo.Height), new Point(ActualWidth, ActualHeight - CanvasInfo.XAxisInfo.Height), drawingContext, CanvasInfo.NormalPen);
            // Spacing divides the axis width into Count-1 gaps so the first label sits at the axis
            // start and the last at its end; a 490-pixel axis with five labels gives a step of
            // 122.5.
            double lableStep = (CanvasInfo.XAxisInfo.Width / (StockTimeList.Count - 1));
            for (int i = 0; i < StockTimeList.Count; i++) {
                DrawingHelper.DrawingAxisXText(StockTimeList[i], new Point(CanvasInfo.XAxisInfo.Left + i * lableStep, ActualHeight - CanvasInfo.XAxisInfo.Height + 2), CanvasInfo.Colors.AxisTextColor, drawingContext);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            MousePoint = e.GetPosition(this);

            // Leaving the plot area hides both the focus lines and the labels; inside it, the
            // label is always shown but the lines appear only if a double-click has turned them
            // on.
            if (MousePoint.X < CanvasInfo.XAxisInfo.Left || MousePoint.X > CanvasInfo.XAxisInfo.Right || MousePoint.Y < CanvasInfo.YAxisInfo.Top ||
                MousePoint.Y > CanvasInfo.YAxisInfo.Bottom) {
                FocusLineVisibility = Visibility.Collapsed;
                LabelVisibility = Visibility.Collapsed;
                return;
            }
            FocusLineVisibility = ShowAxisLine ? Visibility.Visible : Visibility.Collapsed;
            LabelVisibility = Visibility.Visible;
            SetFocusLinePosition();
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e) {
            base.OnMouseDoubleClick(e);
            // Toggling only happens inside the plot area and only once the series has data.
            if (MousePoint.X > CanvasInfo.XAxisInfo.Left && MousePoint.X < CanvasInfo.XAxisInfo.Right && MousePoint.Y < CanvasInfo.YAxisInfo.Bottom && MousePoint.Y > CanvasInfo.YAxisInfo.Top && DataSource != null &&
                DataSource[0].Count > 0) {
                ShowAxisLine = !ShowAxisLine;
                FocusLineVisibility = ShowAxisLine ? Visibility.Visible : Visibility.Collapsed;
                SetFocusLinePosition();
            }
        }

        private void SetFocusLinePosition() {
            try {
                // Axis widths of 10 pixels or less are skipped. Errors while positioning are
                // logged and swallowed so mouse movement never throws.
                if (CanvasInfo.XAxisInfo.Width > 10) MousePositionChanged();
            } catch (Exception ex) {
                LogHelper.LogMsg(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Maps the pointer to a time, a data value and a price, then moves the focus lines and
        /// labels. The left half of the axis counts minutes from MarketTimes[0] and the right half
        /// from MarketTimes[2]. With a 484-pixel axis (0.5 min per pixel), dx 100 gives
        /// MarketTimes[0]+50 min and dx 300 gives MarketTimes[2]+29 min.
        /// </summary>
        private void MousePositionChanged() {
            double interval = minutesPerDay / CanvasInfo.XAxisInfo.Width;
            double dXBetween = (CanvasInfo.XAxisInfo.Width) / 2;
            double dx = MousePoint.X - CanvasInfo.XAxisInfo.Left;
            double minuteOffset = Math.Ceiling(dx * interval);
            DateTime time = VIXParameter.MarketTimes[0].AddMinutes(minuteOffset);
            if (dx >= dXBetween) {
                double timex = (dx - dXBetween) * interval;
                time = VIXParameter.MarketTimes[2].AddMinutes(timex);
            }
            OccurTime = time.ToShortTimeString();
            LabelTime = time.ToShortTimeString();

            // The data index scales the pointer's offset by the series Count over the axis width,
            // rounded up.
            int i = (int)Math.Ceiling((MousePoint.X - CanvasInfo.XAxisInfo.Left) * VIXUniversalInfo.Count / CanvasInfo.XAxisInfo.Width);
            double txtLeft = minuteOffset;

            // When the pointer lies past the loaded data, VIXValue keeps its last value and
            // txtLeft becomes the minute where the data ends, so the vertical line stops at the
            // end of the curve instead of following the pointer.
            if (VIXUniversalInfo.Datas != null && i < VIXUniversalInfo.Datas.Count) {
                VIXValue = VIXUniversalInfo.Datas[i];
            } else {
                double width = VIXUniversalInfo.Datas.Count * CanvasInfo.XAxisInfo.Width /
                               VIXUniversalInfo.Count;
                txtLeft = interval * width;
            }

            double minTemp = VIXUniversalInfo.Minimum;
            double maxTemp = VIXUniversalInfo.Maximum;
            // txtTop is the pointer's height above the bottom of the plot, which is then
            // interpolated linearly between Minimum and Maximum. With a valid height of 200, a top
            // of 18 and Y at 118, txtTop is 100, so the label shows the midpoint of the range.
            double txtTop = ClosePriceChart.GetValidHeight() - MousePoint.Y + CanvasInfo.YAxisInfo.Top;
            LabelPrice = string.Format("{0:N2}", minTemp + ((maxTemp - minTemp) * txtTop) / ClosePriceChart.GetValidHeight());
            double oneWidth = CanvasInfo.XAxisInfo.Width / minutesPerDay;
            XFocusLine.Margin = new Thickness(CanvasInfo.XAxisInfo.Left, MousePoint.Y - CanvasInfo.YAxisInfo.Top - 0.5, CanvasInfo.YAxisInfo.Width, 0);
            YFocusLine.Margin = new Thickness(CanvasInfo.XAxisInfo.Left + (oneWidth * txtLeft) - 0.5, 0, 0, 0);
            // The time label stays centred on the pointer's minute even when the vertical line is
            // clamped to the end of the data.
            TimeLabel.Margin = new Thickness(CanvasInfo.XAxisInfo.Left + oneWidth * minuteOffset - TimeLabel.ActualWidth / 2, 0, 0, 0);
            PriceVolumnLabel.Margin = new Thickness(CanvasInfo.XAxisInfo.Right, MousePoint.Y - CanvasInfo.YAxisInfo.Top - PriceVolumnLabel.Height / 2, 0, 0);
        }

        /// <summary>
        /// CanvasInfo refreshes its colours first so that the new series pen and focus line strokes
        /// pick up the new theme; the child chart is then redrawn with the new pen.
        /// </summary>
        protected override void OnWindowSkinsChanged(object sender, ThemeChangedArgs e) {
            base.OnWindowSkinsChanged(sender, e);
            if (CanvasInfo != null)
                CanvasInfo.OnSkinChanged();
            InvalidateVisual();
            VIXUniversalInfo.ColorPen = new Pen(CanvasInfo.Colors.CombinLineBrush, 1);
            ClosePriceChart.OnRender();
            XFocusLine.Stroke = CanvasInfo.Colors.FocusLineColor;
            YFocusLine.Stroke = CanvasInfo.Colors.FocusLineColor;
        }
        #endregion
    }
}
