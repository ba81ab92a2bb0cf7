/*
 * Holds the state for a window that charts a Combo's daily tracking analysis: which of three
 * sub-charts are visible, how many days to cover, and the computed chart data. Changes to Combo or
 * DaysCount lead to calculateTrackingAnalysisChartData, which reads the inputs on the UI thread,
 * builds the data on a background task with TrackingAnalysisChartHelper.GenerateChart, and passes
 * the result back through CommonDispatcher. The three Show flags are kept in step with the
 * CurrentVisibleCharts bit flags, and the handlers keep at least one of them true. The
 * calculationVersion counter lets the most recently started calculation win over older ones.
 */
using System;
using System.Linq;
using System.Windows;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.CombinQuotationWindow.Models;
using Cubic.Wizard;
using System.Threading.Tasks;

namespace Cubic.CombinQuotationWindow
{
    /// <summary>
    /// HistoryDailyChart.xaml 的互動邏輯
    /// </summary>
    public class HistoryDailyChart : WindowBase
    {
        public HistoryDailyChart()
        {
            // Loads the markup into this instance before any handler is attached, so bindings
            // exist by the time the first change event is handled.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("Chart/HistoryDailyChart.xaml", UriKind.Relative));

            // Combo and DaysCount changes lead to recalculation; the three Show flags only update
            // CurrentVisibleCharts and never recalculate.
            this.ComboChanged += new PropertyChangedHandler(HistoryDailyChart_ComboChanged);
            this.ShowPriceChartChanged += new PropertyChangedHandler(HistoryDailyChart_ShowPriceChartChanged);
            this.ShowDiffChartChanged += new PropertyChangedHandler(HistoryDailyChart_ShowDiffChartChanged);
            this.ShowDifferenceOfDiffChartChanged += new PropertyChangedHandler(HistoryDailyChart_ShowDifferenceOfDiffChartChanged);
            this.DaysCountChanged += new PropertyChangedHandler(HistoryDailyChart_DaysCountChanged);
        }

        /// <summary>
        /// A new day count needs new data, because DaysCount is passed as the days argument to
        /// GenerateChart.
        /// </summary>
        void HistoryDailyChart_DaysCountChanged()
        {
            calculateTrackingAnalysisChartData();
        }

        void HistoryDailyChart_ShowPriceChartChanged()
        {
            // Guard against hiding the last visible chart. For example, if only the price chart is
            // shown and the user unchecks it, ShowPriceChart is set back to true and the method
            // returns without touching CurrentVisibleCharts, so PriceChart stays set.
            if (!this.ShowPriceChart && !this.ShowDiffChart && !this.ShowDifferenceOfDiffChart)
            {
                this.ShowPriceChart = true;
                return;
            }
            if (this.ShowPriceChart)
            {
                this.CurrentVisibleCharts |= TrackingAnalysisChart.VisibleCharts.PriceChart;
            }
            else
            {
                // Clears the PriceChart bit.
                this.CurrentVisibleCharts ^= TrackingAnalysisChart.VisibleCharts.PriceChart;
            }
        }

        void HistoryDailyChart_ShowDiffChartChanged()
        {
            // Same last-chart guard as in the price handler, here restoring ShowDiffChart.
            if (!this.ShowPriceChart && !this.ShowDiffChart && !this.ShowDifferenceOfDiffChart)
            {
                this.ShowDiffChart = true;
                return;
            }
            if (this.ShowDiffChart)
            {
                this.CurrentVisibleCharts |= TrackingAnalysisChart.VisibleCharts.DiffChart;
            }
            else
            {
                this.CurrentVisibleCharts ^= TrackingAnalysisChart.VisibleCharts.DiffChart;
            }
        }

        void HistoryDailyChart_ShowDifferenceOfDiffChartChanged()
        {
            // Same last-chart guard, here restoring ShowDifferenceOfDiffChart.
            if (!this.ShowPriceChart && !this.ShowDiffChart && !this.ShowDifferenceOfDiffChart)
            {
                this.ShowDifferenceOfDiffChart = true;
                return;
            }
            if (this.ShowDifferenceOfDiffChart)
            {
                this.CurrentVisibleCharts |= TrackingAnalysisChart.VisibleCharts.DifferenceOfDiffChart;
            }
            else
            {
                this.CurrentVisibleCharts ^= TrackingAnalysisChart.VisibleCharts.DifferenceOfDiffChart;
            }
        }



        /// <summary>
        /// Defaults to true, which matches CurrentVisibleCharts defaulting to PriceChart; the other
        /// two flags default to false.
        /// </summary>
        public static readonly DependencyProperty ShowPriceChartProperty =
            DependencyProperty.Register("ShowPriceChart", typeof(bool), typeof(HistoryDailyChart), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public bool ShowPriceChart
        {
            get { return (bool)GetValue(ShowPriceChartProperty); }
            set { SetValue(ShowPriceChartProperty, value); }
        }

        public event PropertyChangedHandler ShowPriceChartChanged;


        public static readonly DependencyProperty ShowDiffChartProperty =
            DependencyProperty.Register("ShowDiffChart", typeof(bool), typeof(HistoryDailyChart), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public bool ShowDiffChart
        {
            get { return (bool)GetValue(ShowDiffChartProperty); }
            set { SetValue(ShowDiffChartProperty, value); }
        }

        public event PropertyChangedHandler ShowDiffChartChanged;


        public static readonly DependencyProperty ShowDifferenceOfDiffChartProperty =
            DependencyProperty.Register("ShowDifferenceOfDiffChart", typeof(bool), typeof(HistoryDailyChart), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public bool ShowDifferenceOfDiffChart
        {
            get { return (bool)GetValue(ShowDifferenceOfDiffChartProperty); }
            set { SetValue(ShowDifferenceOfDiffChartProperty, value); }
        }

        public event PropertyChangedHandler ShowDifferenceOfDiffChartChanged;


        public static readonly DependencyProperty ComboProperty =
    DependencyProperty.Register("Combo", typeof(Combo), typeof(HistoryDailyChart), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public Combo Combo
        {
            get { return (Combo)GetValue(ComboProperty); }
            set { SetValue(ComboProperty, value); }
        }

        public event PropertyChangedHandler ComboChanged;

        void HistoryDailyChart_ComboChanged()
        {
            // A null Combo clears the data at once. Bumping the version makes any task still
            // running discard its result when it finishes.
            if (this.Combo == null)
            {
                this.calculationVersion++;
                this.TrackingAnalysisChartData = null;
                return;
            }
            calculateTrackingAnalysisChartData();
        }

        private int calculationVersion;

        /// <summary>
        /// Recomputes the chart data for the current Combo and DaysCount without blocking the UI
        /// thread.
        /// </summary>
        void calculateTrackingAnalysisChartData()
        {
            // Incremented even on the early return below, so an empty Combo also invalidates any
            // calculation still in flight.
            this.calculationVersion++;
            if (this.Combo == null || this.Combo.Items == null || this.Combo.Items.Count == 0)
            {
                this.TrackingAnalysisChartData = null;
                return;
            }

            // Dependency properties can only be read on the thread that owns the object, so every
            // input is copied into locals here before the task starts. ToList takes a separate
            // list, so later edits to Combo.Items do not reach the running task.
            var index = this.Combo.TargetIndexSymbol;
            var items = this.Combo.Items.ToList();
            var ct = this.Combo.ContractTimes;
            var days = this.DaysCount;
            // Each task captures its own version number. For example, a Combo change starts task A
            // with version 1 and a DaysCount change then starts task B with version 2; if A
            // finishes last, 1 does not equal 2 and its data is dropped.
            var version = this.calculationVersion;

            // Clears the old chart right away, so stale data is not shown while the new data is
            // computed.
            this.TrackingAnalysisChartData = null;

            // Every change to the combo or to DaysCount starts a new task. When two tasks overlap,
            // only the one started last sets the data.
            Task.Factory.StartNew(() =>
            {
                // The try covers both the generation and the hand-off to the UI thread, so a
                // failure in either one is caught below.
                try
                {
                    var data = TrackingAnalysisChartHelper.GenerateChart(index, items, days, ct, 1);

                    // Invoke runs the check and the assignment on the UI thread, the same thread
                    // that increments calculationVersion, so the comparison sees the latest count.
                    CommonDispatcher.Dispatcher.Invoke(() =>
                    {
                        if (version == this.calculationVersion)
                            this.TrackingAnalysisChartData = data;
                    });
                }
                catch (Exception err)
                {
                    // BeginInvoke queues the rethrow on the UI thread and does not wait for it.
                    CommonDispatcher.Dispatcher.BeginInvoke(() =>
                    {
                        throw err;// 強制顯示錯誤,否則在這邊的錯誤只有 debug 會印出來
                    });
                }

            });
        }

        /// <summary>
        /// Set only from the UI thread: directly, or through the dispatcher once a background
        /// calculation finishes. A null value means there is no data yet or no Combo to chart.
        /// </summary>
        public static readonly DependencyProperty TrackingAnalysisChartDataProperty =
            DependencyProperty.Register("TrackingAnalysisChartData", typeof(TrackingAnalysisChartData), typeof(HistoryDailyChart), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public TrackingAnalysisChartData TrackingAnalysisChartData
        {
            get { return (TrackingAnalysisChartData)GetValue(TrackingAnalysisChartDataProperty); }
            set { SetValue(TrackingAnalysisChartDataProperty, value); }
        }

        public event PropertyChangedHandler TrackingAnalysisChartDataChanged;


        /// <summary>
        /// A bit-flag combination of PriceChart, DiffChart and DifferenceOfDiffChart that mirrors
        /// the three Show properties.
        /// </summary>
        public static readonly DependencyProperty CurrentVisibleChartsProperty =
            DependencyProperty.Register("CurrentVisibleCharts", typeof(TrackingAnalysisChart.VisibleCharts), typeof(HistoryDailyChart), new FrameworkPropertyMetadata(TrackingAnalysisChart.VisibleCharts.PriceChart, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public TrackingAnalysisChart.VisibleCharts CurrentVisibleCharts
        {
            get { return (TrackingAnalysisChart.VisibleCharts)GetValue(CurrentVisibleChartsProperty); }
            set { SetValue(CurrentVisibleChartsProperty, value); }
        }

        public event PropertyChangedHandler CurrentVisibleChartsChanged;


        /// <summary>
        /// Defaults to 60 and is passed unchanged to GenerateChart as the number of days.
        /// </summary>
        public static readonly DependencyProperty DaysCountProperty =
    DependencyProperty.Register("DaysCount", typeof(int), typeof(HistoryDailyChart), new FrameworkPropertyMetadata(60, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public int DaysCount
        {
            get { return (int)GetValue(DaysCountProperty); }
            set { SetValue(DaysCountProperty, value); }
        }

        public event PropertyChangedHandler DaysCountChanged;
    }
}
