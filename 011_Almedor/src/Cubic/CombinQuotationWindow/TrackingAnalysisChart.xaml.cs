/*
 * Hosts three stacked charts (price, diff and difference-of-diff) in a window and holds their
 * shared state as two-way dependency properties. Handlers attached to the ChartDataChanged and
 * CurrentVisibleChartsChanged events keep the window in step with that state. A new chart data set
 * resets the current item and rebuilds the list of dates. A new set of visibility flags resizes
 * and shows or hides each chart's grid row.
 */
namespace Cubic.CombinQuotationWindow
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;

    using Cubic.CombinQuotationWindow.Models;
    using Cubic.Wizard;

    public partial class TrackingAnalysisChart : WindowBase
    {
        /// <summary>
        /// Bit flags, so values combine. For example PriceChart|DiffChart = 3, and All = 7.
        /// </summary>
        [Flags]
        public enum VisibleCharts
        {
            PriceChart = 1,
            DiffChart = 2,
            DifferenceOfDiffChart = 4,
            All = PriceChart | DiffChart | DifferenceOfDiffChart
        }

        public static readonly DependencyProperty ChartDataProperty =
            DependencyProperty.Register(
                "ChartData",
                typeof(TrackingAnalysisChartData),
                typeof(TrackingAnalysisChart),
                new FrameworkPropertyMetadata(
                    null,
                    FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// The handlers are attached after InitializeComponent because the visibility handler uses
        /// the named rows and charts that it creates.
        /// </summary>
        public TrackingAnalysisChart()
        {
            this.InitializeComponent();

            this.ChartDataChanged += this.TrackingAnalysisChart_ChartDataChanged;

            this.CurrentVisibleChartsChanged += this.TrackingAnalysis_CurrentVisibleChartsChanged;
        }

        /// <summary>
        /// Tests each flag by masking. Visible rows keep star weights 5, 3 and 2, and hidden rows
        /// get weight 0 and are collapsed. With All, the rows split the height 50%/30%/20%. With
        /// PriceChart|DiffChart = 3, the mask 3 &amp; 4 = 0 hides the third row, so the remaining
        /// two take 5/8 and 3/8.
        /// </summary>
        private void TrackingAnalysis_CurrentVisibleChartsChanged()
        {
            if ((this.CurrentVisibleCharts & VisibleCharts.PriceChart) == VisibleCharts.PriceChart)
            {
                this.PriceChartRow.Height = new GridLength(5, GridUnitType.Star);
                this.priceChart.Visibility = Visibility.Visible;
            }
            else
            {
                this.PriceChartRow.Height = new GridLength(0, GridUnitType.Star);
                this.priceChart.Visibility = Visibility.Collapsed;
            }

            if ((this.CurrentVisibleCharts & VisibleCharts.DiffChart) == VisibleCharts.DiffChart)
            {
                this.DiffChartRow.Height = new GridLength(3, GridUnitType.Star);
                this.diffChart.Visibility = Visibility.Visible;
            }
            else
            {
                this.DiffChartRow.Height = new GridLength(0, GridUnitType.Star);
                this.diffChart.Visibility = Visibility.Collapsed;
            }

            if ((this.CurrentVisibleCharts & VisibleCharts.DifferenceOfDiffChart) == VisibleCharts.DifferenceOfDiffChart)
            {
                this.DifferenceOfDiffChartRow.Height = new GridLength(2, GridUnitType.Star);
                this.differenceOfDiffChart.Visibility = Visibility.Visible;
            }
            else
            {
                this.DifferenceOfDiffChartRow.Height = new GridLength(0, GridUnitType.Star);
                this.differenceOfDiffChart.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Clears the selected item first, so no item from the previous data set stays current.
        /// </summary>
        private void TrackingAnalysisChart_ChartDataChanged()
        {
            CurrentChartItem = null;
            if (ChartData != null && ChartData.Items != null)
            {
                // Builds a new list with one DateTime per item, in item order and with duplicates
                // kept. If the data or its Items is null, AllDays becomes null rather than an
                // empty list.
                AllDays = ChartData.Items.Select(i => i.DateTime).ToList();
            }
            else
            {
                AllDays = null;
            }
        }

        public TrackingAnalysisChartData ChartData
        {
            get { return (TrackingAnalysisChartData)GetValue(ChartDataProperty); }
            set { SetValue(ChartDataProperty, value); }
        }
        public event PropertyChangedHandler ChartDataChanged;

        public static readonly DependencyProperty CurrentChartItemProperty =
            DependencyProperty.Register(
                "CurrentChartItem",
                typeof(TrackingAnalysisChartItemData),
                typeof(TrackingAnalysisChart),
                new FrameworkPropertyMetadata(
                    null,
                    FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    ControlBase.DefaultPropertyChangedCallback));
        public TrackingAnalysisChartItemData CurrentChartItem
        {
            get { return (TrackingAnalysisChartItemData)GetValue(CurrentChartItemProperty); }
            set { SetValue(CurrentChartItemProperty, value); }
        }
        public event PropertyChangedHandler CurrentChartItemChanged;

        /// <summary>
        /// Defaults to 60, with journaling and two-way binding like the other properties.
        /// </summary>
        public static readonly DependencyProperty DaysCountProperty =
            DependencyProperty.Register(
                "DaysCount",
                typeof(int),
                typeof(TrackingAnalysisChart),
                new FrameworkPropertyMetadata(60, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        public int DaysCount
        {
            get { return (int)GetValue(DaysCountProperty); }
            set { SetValue(DaysCountProperty, value); }
        }
        public event PropertyChangedHandler DaysCountChanged;

        /// <summary>
        /// Defaults to All. Row sizes change only in the visibility handler, so until it runs they
        /// are whatever the markup sets.
        /// </summary>
        public static readonly DependencyProperty CurrentVisibleChartsProperty =
            DependencyProperty.Register(
                "CurrentVisibleCharts",
                typeof(VisibleCharts),
                typeof(TrackingAnalysisChart),
                new FrameworkPropertyMetadata(VisibleCharts.All, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        public VisibleCharts CurrentVisibleCharts
        {
            get { return (VisibleCharts)GetValue(CurrentVisibleChartsProperty); }
            set { SetValue(CurrentVisibleChartsProperty, value); }
        }
        public event PropertyChangedHandler CurrentVisibleChartsChanged;

        /// <summary>
        /// Derived from ChartData by the data-change handler, although it is declared two-way
        /// bindable.
        /// </summary>
        public static readonly DependencyProperty AllDaysProperty =
            DependencyProperty.Register(
                "AllDays",
                typeof(List<DateTime>),
                typeof(TrackingAnalysisChart),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        public List<DateTime> AllDays
        {
            get { return (List<DateTime>)GetValue(AllDaysProperty); }
            set { SetValue(AllDaysProperty, value); }
        }
        public event PropertyChangedHandler AllDaysChanged;
    }
}
