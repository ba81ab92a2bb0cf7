/*
 * Code-behind for a WPF window that collects stock-selection query parameters and exposes them to
 * its XAML as dependency properties. The constructor first loads the markup, then fills three
 * option lists: day counts and bar counts, both from 20 to 100 in steps of 10, and bar periods of
 * 1, 5, 15, 30 and 60 minutes. Matching int properties hold the chosen entry's Value, with
 * defaults of 20, 60 and 1. Two command properties let the host supply the query and
 * show-parameters actions. DictType pairs each numeric Value with the label shown for it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using QuadeRia.Common.Helpers;
using Cubic.IntelligentizedStockSelectionWindow.Models;
using Cubic.Wizard;
using System.Collections.ObjectModel;

namespace Cubic.IntelligentizedStockSelectionWindow
{
    /// <summary>
    /// All of the window's state lives in dependency properties, so XAML bindings and the host
    /// window read and write it through GetValue and SetValue rather than through fields.
    /// </summary>
    public class QueryParametersPanelAI : WindowBase
    {
        /// <summary>
        /// Each instance builds its own option collections, because the registered default for
        /// every collection property is null.
        /// </summary>
        public QueryParametersPanelAI()
        {
            // The markup is loaded before any collection is assigned, so XAML bindings created
            // here see the lists arrive through dependency-property change notification rather
            // than finding them already set.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("QueryParametersPanelAI.xaml", UriKind.Relative));

            // Daily options: Value is a count of days and Name is its label, so the entry with
            // Value 30 is shown as "30日". SelectedSearchIntervalForDaily defaults to 20, which
            // matches the first entry.
            AvailableSearchIntervals = new ObservableCollection<DictType>();
            AvailableSearchIntervals.Add(new DictType(){ Value = 20, Name = "20日"});
            AvailableSearchIntervals.Add(new DictType(){ Value = 30, Name = "30日"});
            AvailableSearchIntervals.Add(new DictType(){ Value = 40, Name = "40日"});
            AvailableSearchIntervals.Add(new DictType(){ Value = 50, Name = "50日"});
            AvailableSearchIntervals.Add(new DictType(){ Value = 60, Name = "60日"});
            AvailableSearchIntervals.Add(new DictType(){ Value = 70, Name = "70日"});
            AvailableSearchIntervals.Add(new DictType(){ Value = 80, Name = "80日"});
            AvailableSearchIntervals.Add(new DictType(){ Value = 90, Name = "90日"});
            AvailableSearchIntervals.Add(new DictType(){ Value = 100, Name = "100日"});


            // Minute options reuse the same numbers, but the labels count bars ("根线") instead of
            // days. SelectedSearchIntervalForMinute defaults to 60, which matches the fifth entry.
            AvailableSearchIntervalsForMinute = new ObservableCollection<DictType>();
            AvailableSearchIntervalsForMinute.Add(new DictType(){ Value = 20, Name = "20根线"});
            AvailableSearchIntervalsForMinute.Add(new DictType(){ Value = 30, Name = "30根线"});
            AvailableSearchIntervalsForMinute.Add(new DictType(){ Value = 40, Name = "40根线"});
            AvailableSearchIntervalsForMinute.Add(new DictType(){ Value = 50, Name = "50根线"});
            AvailableSearchIntervalsForMinute.Add(new DictType(){ Value = 60, Name = "60根线"});
            AvailableSearchIntervalsForMinute.Add(new DictType(){ Value = 70, Name = "70根线"});
            AvailableSearchIntervalsForMinute.Add(new DictType(){ Value = 80, Name = "80根线"});
            AvailableSearchIntervalsForMinute.Add(new DictType(){ Value = 90, Name = "90根线"});
            AvailableSearchIntervalsForMinute.Add(new DictType(){ Value = 100, Name = "100根线"});

            

            // Bar periods in minutes; for example, Value 15 is labelled "15分线".
            // SelectedSearchTarget defaults to 1, which matches the first entry.
            AvailableSearchTargets = new ObservableCollection<DictType>();
            AvailableSearchTargets.Add(new DictType() { Value = 1, Name = "1分线"});
            AvailableSearchTargets.Add(new DictType() { Value = 5, Name = "5分线"});
            AvailableSearchTargets.Add(new DictType() { Value = 15, Name = "15分线"});
            AvailableSearchTargets.Add(new DictType() { Value = 30, Name = "30分线"});
            AvailableSearchTargets.Add(new DictType() { Value = 60, Name = "60分线"});
            
        }

        #region QueryStocksCommand
        /// <summary>
        /// Registered with ControlBase.DefaultControlCommandChangedCallback and no default value,
        /// so the property stays null until the host binds or assigns a command.
        /// </summary>
        public static readonly DependencyProperty QueryStocksCommandProperty =
            DependencyProperty.Register("QueryStocksCommand", typeof(ICommand), typeof(QueryParametersPanelAI),
                                        new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        public ICommand QueryStocksCommand
        {
            get { return (ICommand)GetValue(QueryStocksCommandProperty); }
            set { SetValue(QueryStocksCommandProperty, value); }
        }
        #endregion

        #region ShowQueryPamametersCommand
        /// <summary>
        /// Registered the same way as QueryStocksCommand, under the name
        /// ShowQueryPamametersCommand; a binding must use that exact spelling to resolve.
        /// </summary>
        public static readonly DependencyProperty ShowQueryPamametersCommandProperty =
            DependencyProperty.Register("ShowQueryPamametersCommand", typeof(ICommand), typeof(QueryParametersPanelAI),
                                        new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        public ICommand ShowQueryPamametersCommand
        {
            get { return (ICommand)GetValue(ShowQueryPamametersCommandProperty); }
            set { SetValue(ShowQueryPamametersCommandProperty, value); }
        }
        #endregion

        

        #region CurrentAlgorithm
        /// <summary>
        /// BindsTwoWayByDefault means a binding written without a Mode pushes changes made in the
        /// window back to its source. Journal asks WPF to keep the value in navigation journal
        /// entries. The default is null.
        /// </summary>
        public static readonly DependencyProperty CurrentAlgorithmProperty = DependencyProperty.Register(
            "CurrentAlgorithm", typeof(Algorithm), typeof(QueryParametersPanelAI),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// A property returns null until a binding or caller supplies an Algorithm, so readers must
        /// handle the unset case.
        /// </summary>
        public Algorithm CurrentAlgorithm
        {
            get { return (Algorithm)GetValue(CurrentAlgorithmProperty); }
            set { SetValue(CurrentAlgorithmProperty, value); }
        }

        public event PropertyChangedHandler CurrentAlgorithmChanged;

        #endregion

        #region DrawedLine

        /// <summary>
        /// Uses the same two-way, journaled, null-default metadata as CurrentAlgorithm, but holds a
        /// Line instead.
        /// </summary>
        public static readonly DependencyProperty DrawedLineProperty = DependencyProperty.Register(
            "DrawedLine", typeof(Line), typeof(QueryParametersPanelAI),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public Line DrawedLine
        {
            get { return (Line)GetValue(DrawedLineProperty); }
            set { SetValue(DrawedLineProperty, value); }
        }

        public event PropertyChangedHandler DrawedLineChanged;

        #endregion

        #region AvailableSearchIntervals
        /// <summary>
        /// Although it is registered as two-way, the constructor replaces the null default with a
        /// new collection for each instance. Because the type is ObservableCollection, adding to or
        /// removing from it updates bound lists without any property change being raised.
        /// </summary>
        public static readonly DependencyProperty AvailableSearchIntervalsProperty = DependencyProperty.Register(
            "AvailableSearchIntervals", typeof(ObservableCollection<DictType>), typeof(QueryParametersPanelAI),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public ObservableCollection<DictType> AvailableSearchIntervals
        {
            get { return (ObservableCollection<DictType>)GetValue(AvailableSearchIntervalsProperty); }
            set { SetValue(AvailableSearchIntervalsProperty, value); }
        }

        public event PropertyChangedHandler AvailableSearchIntervalsChanged;
        #endregion

        #region AvailableSearchIntervalsForMinute
        /// <summary>
        /// This is kept apart from the daily list so the day and bar labels can differ while the
        /// numbers stay the same.
        /// </summary>
        public static readonly DependencyProperty AvailableSearchIntervalsForMinuteProperty = DependencyProperty.Register(
            "AvailableSearchIntervalsForMinute", typeof(ObservableCollection<DictType>), typeof(QueryParametersPanelAI),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public ObservableCollection<DictType> AvailableSearchIntervalsForMinute
        {
            get { return (ObservableCollection<DictType>)GetValue(AvailableSearchIntervalsForMinuteProperty); }
            set { SetValue(AvailableSearchIntervalsForMinuteProperty, value); }
        }

        public event PropertyChangedHandler AvailableSearchIntervalsForMinuteChanged;
        #endregion

        #region SelectedSearchIntervalForDaily
        /// <summary>
        /// This holds a plain int equal to a DictType.Value, not the DictType itself. A value that
        /// is not in the list, such as 25, matches no entry in AvailableSearchIntervals.
        /// </summary>
        public static readonly DependencyProperty SelectedSearchIntervalForDailyProperty =
            DependencyProperty.Register("SelectedSearchIntervalForDaily", typeof(int), typeof(QueryParametersPanelAI),
                                        new FrameworkPropertyMetadata(20, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public int SelectedSearchIntervalForDaily
        {
            get { return (int)GetValue(SelectedSearchIntervalForDailyProperty); }
            set { SetValue(SelectedSearchIntervalForDailyProperty, value); }
        }

        public event PropertyChangedHandler SelectedSearchIntervalForDailyChanged;
        #endregion

        #region SelectedSearchIntervalForMinute
        /// <summary>
        /// The default of 60 is the bar count selected in the minute list when the window opens; it
        /// is independent of the daily default of 20.
        /// </summary>
        public static readonly DependencyProperty SelectedSearchIntervalForMinuteProperty =
            DependencyProperty.Register("SelectedSearchIntervalForMinute", typeof(int), typeof(QueryParametersPanelAI),
                                        new FrameworkPropertyMetadata(60, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public int SelectedSearchIntervalForMinute
        {
            get { return (int)GetValue(SelectedSearchIntervalForMinuteProperty); }
            set { SetValue(SelectedSearchIntervalForMinuteProperty, value); }
        }

        public event PropertyChangedHandler SelectedSearchIntervalForMinuteChanged;


        #endregion

        #region DatumDate
        /// <summary>
        /// The metadata default is read from DateTimeHelper.Now once, when the static field is
        /// initialised. Every instance that never sets DatumDate therefore shares that single
        /// moment. For example, a window opened two hours after the type loads still defaults to
        /// the earlier time.
        /// </summary>
        public static readonly DependencyProperty DatumDateProperty =
            DependencyProperty.Register("DatumDate", typeof(DateTime), typeof(QueryParametersPanelAI),
                                        new FrameworkPropertyMetadata(DateTimeHelper.Now, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Callers that need the current date at open time must assign this explicitly instead of
        /// relying on the default.
        /// </summary>
        public DateTime DatumDate
        {
            get { return (DateTime)GetValue(DatumDateProperty); }
            set { SetValue(DatumDateProperty, value); }
        }

        public event PropertyChangedHandler DatumDateChanged;
        #endregion

        #region AvailableSearchTargets
        /// <summary>
        /// The constructor fills this with the five minute periods. Only the Value of each entry is
        /// tracked, through SelectedSearchTarget.
        /// </summary>
        public static readonly DependencyProperty AvailableSearchTargetsProperty = DependencyProperty.Register(
            "AvailableSearchTargets", typeof(ObservableCollection<DictType>), typeof(QueryParametersPanelAI),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public ObservableCollection<DictType> AvailableSearchTargets
        {
            get { return (ObservableCollection<DictType>)GetValue(AvailableSearchTargetsProperty); }
            set { SetValue(AvailableSearchTargetsProperty, value); }
        }

        public event PropertyChangedHandler AvailableSearchTargetsChanged;
        #endregion

        #region SelectedSearchTarget
        /// <summary>
        /// The default of 1 corresponds to the 1-minute period, the first entry in
        /// AvailableSearchTargets.
        /// </summary>
        public static readonly DependencyProperty SelectedSearchTargetProperty =
            DependencyProperty.Register("SelectedSearchTarget", typeof(int), typeof(QueryParametersPanelAI),
                                        new FrameworkPropertyMetadata(1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// The value is a period in minutes taken from AvailableSearchTargets.Value; for example,
        /// 30 selects the 30-minute bars labelled "30分线".
        /// </summary>
        public int SelectedSearchTarget
        {
            get { return (int)GetValue(SelectedSearchTargetProperty); }
            set { SetValue(SelectedSearchTargetProperty, value); }
        }

        /// <summary>
        /// Like the other PropertyChangedHandler events on this class, it is only declared here and
        /// is not invoked anywhere in this file.
        /// </summary>
        public event PropertyChangedHandler SelectedSearchTargetChanged;
        #endregion




    }

    /// <summary>
    /// 数据字典
    /// </summary>
    public class DictType
    {

        /// <summary>
        /// 数值部分
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }


    }
}
