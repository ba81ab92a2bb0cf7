/*
 * Shows a spread history chart for the pair held in CurrentEditor and exposes its data as bindable
 * dependency properties. calculateTrackingHistoryChartData rebuilds ChartData from
 * CurrentEditor.GetSpread(DaysCount). It runs on first activation, when DaysCountChanged is raised
 * and when RefreshCommand executes. When ChartDataChanged is raised, its handler clears the
 * selected CurrentChartItem and rebuilds AllDays from the items' trade days. This keeps ChartData,
 * CurrentChartItem and AllDays in step.
 */
using QuadeRia.Common.Helpers;
using QuadeRia.Controls.Charting;
using Cubic.Wizard;
using PairsTradingWindow.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace PairsTradingWindow.Component
{
    /// <summary>
    /// HistoricalSpreadAnalysisChart.xaml 的交互逻辑
    /// </summary>
    public partial class HistoricalSpreadAnalysisChart : WindowBase
    {
        /// <summary>
        /// ChartData holds the spread series the chart shows. It is null when there is no
        /// CurrentEditor, and calculateTrackingHistoryChartData replaces it with a new object
        /// rather than editing it in place.
        /// </summary>
        public static readonly DependencyProperty ChartDataProperty = DependencyProperty.Register("ChartData", typeof(TrackingHistoryChartData), typeof(HistoricalSpreadAnalysisChart), new FrameworkPropertyMetadata(
            null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        public TrackingHistoryChartData ChartData
        {
            get { return (TrackingHistoryChartData)GetValue(ChartDataProperty); }
            set { SetValue(ChartDataProperty, value); }
        }

        public event PropertyChangedHandler ChartDataChanged;

        /// <summary>
        /// CurrentChartItem is the selected point. The ChartDataChanged handler resets it to null,
        /// so a selection never outlives the data it came from.
        /// </summary>
        public static readonly DependencyProperty CurrentChartItemProperty = DependencyProperty.Register("CurrentChartItem", typeof(TrackingHistoryChartItemData), typeof(HistoricalSpreadAnalysisChart), new FrameworkPropertyMetadata(
            null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        public TrackingHistoryChartItemData CurrentChartItem
        {
            get { return (TrackingHistoryChartItemData)GetValue(CurrentChartItemProperty); }
            set { SetValue(CurrentChartItemProperty, value); }
        }

        public event PropertyChangedHandler CurrentChartItemChanged;

        /// <summary>
        /// DaysCount defaults to 60 and is the argument passed to CurrentEditor.GetSpread. The
        /// DaysCountChanged handler recomputes the chart when it changes.
        /// </summary>
        public static readonly DependencyProperty DaysCountProperty = DependencyProperty.Register("DaysCount", typeof(int), typeof(HistoricalSpreadAnalysisChart), new FrameworkPropertyMetadata(
            60, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        public int DaysCount
        {
            get { return (int)GetValue(DaysCountProperty); }
            set { SetValue(DaysCountProperty, value); }
        }

        public event PropertyChangedHandler DaysCountChanged;

        /// <summary>
        /// CurrentEditor supplies the spread data. When it is null, the chart data is cleared
        /// instead of computed.
        /// </summary>
        public static readonly DependencyProperty CurrentEditorProperty = DependencyProperty.Register("CurrentEditor", typeof(SymbolPairEditor), typeof(HistoricalSpreadAnalysisChart), new FrameworkPropertyMetadata(
            null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        public SymbolPairEditor CurrentEditor
        {
            get { return (SymbolPairEditor)GetValue(CurrentEditorProperty); }
            set { SetValue(CurrentEditorProperty, value); }
        }

        public event PropertyChangedHandler CurrentEditorChanged;


        /// <summary>
        /// AllDays is derived from ChartData, with one TradeDay per item in the order of
        /// ChartData.Items. It is null whenever ChartData or its Items is null.
        /// </summary>
        public static readonly DependencyProperty AllDaysProperty = DependencyProperty.Register("AllDays", typeof(List<DateTime>), typeof(HistoricalSpreadAnalysisChart), new FrameworkPropertyMetadata(
            null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        public List<DateTime> AllDays
        {
            get { return (List<DateTime>)GetValue(AllDaysProperty); }
            set { SetValue(AllDaysProperty, value); }
        }

        public event PropertyChangedHandler AllDaysChanged;

        public HistoricalSpreadAnalysisChart()
        {
            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("Component\\HistoricalSpreadAnalysisChart.xaml", UriKind.Relative));
            // Only ChartDataChanged and DaysCountChanged are handled here. The recomputation and
            // the AllDays rebuild both hang off these two handlers.
            this.ChartDataChanged += this.HistoricalSpreadAnalysisChart_ChartDataChanged;
            this.DaysCountChanged += this.HistoricalSpreadAnalysisChart_DaysCountChanged;
        }
        /// <summary>
        /// 第一次激活
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // The chart is built only once the window is first activated, after the base
            // activation has run.
            this.calculateTrackingHistoryChartData();
        }

        private void HistoricalSpreadAnalysisChart_DaysCountChanged()
        {
            this.calculateTrackingHistoryChartData();
        }

        public IControlCommand RefreshCommand
        {
            get
            {
                // Each read of RefreshCommand builds a new command. Executing it recomputes
                // ChartData from the current editor and DaysCount.
                return new ControlCommand(cc =>
                {
                    this.calculateTrackingHistoryChartData();
                }
                    );
            }
        }

        private void calculateTrackingHistoryChartData()
        {
            // With no editor, ChartData becomes null, and the ChartDataChanged handler maps a null
            // ChartData to a null AllDays.
            if (this.CurrentEditor == null)
            {
                this.ChartData = null;
            }
            else
            {
                // For example, with DaysCount at its default of 60, the result of GetSpread(60) is
                // wrapped in a new TrackingHistoryChartData.
                this.ChartData = new TrackingHistoryChartData(this.CurrentEditor.GetSpread(this.DaysCount));
            }
            
        }

        private void HistoricalSpreadAnalysisChart_ChartDataChanged()
        {
            // The selection is cleared first, because the previous item belongs to the replaced
            // data.
            this.CurrentChartItem = null;
            if (this.ChartData != null && this.ChartData.Items != null)
            {
                // For example, three items with trade days D1, D2 and D3 give an AllDays list of
                // [D1, D2, D3].
                AllDays = ChartData.Items.Select(i => i.TradeDay).ToList();
            }
            else
            {
                AllDays = null;
            }
            
        }
    }
}
