/*
 * Draws a price chart in OnRender from the data and layout of the bound ChartHost. It first draws
 * the Y-axis labels, then one polyline for each data series. Labels on the left show values around
 * the middle value, and labels on the right show the percentage change from it, with the middle
 * row at 0%. Rows above the midline use the rise pen's brush and rows below use the fall pen's
 * brush. Nothing is drawn until ChartHost, its chart data and its layout info are all set.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace ETFArbitragingWindow.Chart
{
    /// <summary>
    /// DataChart.xaml 的交互逻辑
    /// </summary>
    public partial class DataChart : UserControl
    {
        /// <summary>
        /// Binds two-way by default and is journaled; all values and geometry used in rendering are
        /// read through this host.
        /// </summary>
        public static readonly DependencyProperty ChartHostProperty = DependencyProperty.Register("ChartHost", typeof(ChartHost), typeof(DataChart), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        public ChartHost ChartHost
        {
            get { return (ChartHost)GetValue(ChartHostProperty); }
            set { SetValue(ChartHostProperty, value); }
        }
        public DataChart()
        {
            InitializeComponent();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            #region Draw axis character

            // If any of these pieces is missing, rendering stops, so a control with no host draws
            // nothing instead of hitting a null.
            if (ChartHost == null || ChartHost.MyChartData == null || ChartHost.ChartInfo == null)
            {
                return;
            }

            // Builds a fixed-point format such as "F3" when Decimal is 3, so the left-axis values
            // share the data's precision.
            string decimalStr = string.Format("F{0}", ChartHost.MyChartData.Decimal);

            //Middle
            DrawingHelper.DrawYAxisText(ChartHost.MyChartData.Middle.ToString(decimalStr), new Point(ChartHost.ChartInfo.XAxisInfo.Left, ChartHost.ChartInfo.YAxisInfo.MidHeight), ChartHost.ChartInfo.ZeroPen.Brush, drawingContext, true);
            DrawingHelper.DrawYAxisText("0%", new Point(ChartHost.ChartInfo.XAxisInfo.Right, ChartHost.ChartInfo.YAxisInfo.MidHeight), ChartHost.ChartInfo.ZeroPen.Brush, drawingContext, false);

            int up, down, pos;
            double dPos,dNeg,rate;
            // Draws Count/2 pairs of labels, one above and one below the midline each time. With
            // Count 8, up runs from 1 to 4, giving nine rows with the middle one; with an odd
            // Count such as 7, each side gets 3.
            for (up = 1; up < this.ChartHost.ChartInfo.YAxisInfo.Count / 2 + 1; up++)
            {
                pos = this.ChartHost.ChartInfo.YAxisInfo.MidHeight - up * this.ChartHost.ChartInfo.YAxisInfo.PerHeight;
                down = this.ChartHost.ChartInfo.YAxisInfo.MidHeight + up * this.ChartHost.ChartInfo.YAxisInfo.PerHeight;

                // A row's value is Middle plus its pixel offset times the value per pixel. For
                // example, Middle 10, PerHeight 20, PerHeightOfValue 0.01 and up 2 give 10.4.
                dPos = this.ChartHost.MyChartData.Middle + this.ChartHost.ChartInfo.YAxisInfo.PerHeight * this.ChartHost.ChartInfo.YAxisInfo.PerHeightOfValue * up;
                DrawingHelper.DrawYAxisText(dPos.ToString(decimalStr), new Point(this.ChartHost.ChartInfo.XAxisInfo.Left, pos), ChartHost.ChartInfo.RisePen.Brush, drawingContext, true);
                rate = 0;
                // A zero Middle leaves rate at 0 instead of dividing by zero.
                if (this.ChartHost.MyChartData.Middle != 0)
                {
                    rate=(dPos-this.ChartHost.MyChartData.Middle)/this.ChartHost.MyChartData.Middle;
                }
                DrawingHelper.DrawYAxisText(rate.ToString("P2"), new Point(this.ChartHost.ChartInfo.XAxisInfo.Right, pos), ChartHost.ChartInfo.RisePen.Brush, drawingContext, false);

                dNeg = this.ChartHost.MyChartData.Middle - this.ChartHost.ChartInfo.YAxisInfo.PerHeight * this.ChartHost.ChartInfo.YAxisInfo.PerHeightOfValue * up;
                DrawingHelper.DrawYAxisText(dNeg.ToString(decimalStr), new Point(this.ChartHost.ChartInfo.XAxisInfo.Left, down), ChartHost.ChartInfo.FallPen.Brush, drawingContext, true);
                rate = 0;
                if (this.ChartHost.MyChartData.Middle != 0)
                {
                    // Subtracts dNeg from Middle, so a fall is shown as a positive percentage:
                    // dNeg 9.6 with Middle 10 prints 4.00%.
                    rate = (this.ChartHost.MyChartData.Middle-dNeg) / this.ChartHost.MyChartData.Middle;
                }
                DrawingHelper.DrawYAxisText(rate.ToString("P2"), new Point(this.ChartHost.ChartInfo.XAxisInfo.Right, down), ChartHost.ChartInfo.FallPen.Brush, drawingContext, false);
            }

            #endregion

            #region data

            if (this.ChartHost.MyChartData != null && this.ChartHost.MyChartData.Datas.Count > 0)
            {
                List<Point> points=new List<Point>();
                foreach (LineData data in this.ChartHost.MyChartData.Datas)
                {
                    // One list is reused for every series, so it is cleared before each series'
                    // points are added.
                    points.Clear();
                    for (int i = 0; i < data.Datas.Count; i++)
                    {
                        // WPF's Y axis grows downward, so the offset is (Middle - value) *
                        // PerValueOfHeight, and a value above Middle lands above MidHeight.
                        dPos = (this.ChartHost.MyChartData.Middle - data.Datas[i]) * this.ChartHost.ChartInfo.YAxisInfo.PerValueOfHeight;
                        // Point i goes at Left + i * PerWidth, which spaces samples evenly by
                        // their index.
                        points.Add(new Point(
                            i * this.ChartHost.ChartInfo.XAxisInfo.PerWidth + this.ChartHost.ChartInfo.XAxisInfo.Left,
                            this.ChartHost.ChartInfo.YAxisInfo.MidHeight + dPos
                            ));
                    }
                    DrawingHelper.DrawPriceCurve(points, new Pen(data.Brush, 1), drawingContext);//这样一条线
                }
            }

            #endregion

            base.OnRender(drawingContext);
        }

        protected override Size MeasureOverride(Size constraint)
        {
            return base.MeasureOverride(constraint);
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            return base.ArrangeOverride(arrangeBounds);
        }
    }
}
