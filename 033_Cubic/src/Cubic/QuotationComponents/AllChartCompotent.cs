/*
 * Shows one of two charts for a symbol in a single content slot, either the trend (tick) chart for
 * the Time mode or the technical analysis chart for every minute, day, week, month and year mode.
 * ViewMode selects the chart: its change handler sets SymbolId and, for technical modes, the
 * matching period on the chosen chart before assigning it to FrameContent. The handler is first
 * attached and run on first activation, so the initial content follows the default Time mode.
 * Return, the F5 command and Escape switch ViewMode, and OnDispose releases both charts.
 */
using System;
using Cubic.Wizard;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using System.Xaml;
using System.Windows;
using System.Windows.Input;
using Cubic.TrendAnalysis;
using Cubic.TechnicalAnalysis;

namespace Cubic.QuotationComponents
{
    public class AllChartCompotent : WindowBase
    {
        public AllChartCompotent()
        {
            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("AllChartCompotent.xaml", UriKind.Relative));
            // In the designer or off the main thread the constructor stops here, so both chart
            // fields and MinKSwitchCommand stay null; OnDispose and OnVisualParentChanged test for
            // null for this reason.
            if (QuadeRia.Common.Helpers.ViewHelper.IsInDesignMode || !QuadeRia.Common.ApplicaionHelper.IsInMainThread)
                return;
            tickchar = new TrendAnalysis.TrendAnalysis();
            technicalAnalysic = new TechnicalAnalysis.TechnicalAnalysic();
            technicalAnalysic.CanShowContextMenu = false;
            technicalAnalysic.IsShowQuickIndicatorsBar = true;
            SymbolIdChanged += AllChartCompotent_SymbolIdChanged;
            MinKSwitchCommand = new DelegateCommand(MinKSwitch);
            PreviewKeyDown += AllChartCompotent_PreviewKeyDown;
            Loaded += AllChartCompotent_Loaded;
        }

        /// <summary>
        /// Escape only acts when a technical mode is showing: it returns to Time and marks the key
        /// handled so the base window never sees it. In Time mode Escape falls through to the base
        /// handling.
        /// </summary>
        protected override void OnWindowPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                if (ViewMode != ChartMode.Time)
                {
                    ViewMode = ChartMode.Time;
                    e.Handled = true;
                    return;
                }
            }
            base.OnWindowPreviewKeyDown(e);
        }

        void AllChartCompotent_Loaded(object sender, RoutedEventArgs e)
        {
            Focus();
        }

        /// <summary>
        /// Return toggles between the two chart kinds: Time goes to Day, and any other mode, for
        /// example Week, goes back to Time. The event is not marked handled, so it keeps routing.
        /// </summary>
        void AllChartCompotent_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (ViewMode == ChartMode.Time)
                    ViewMode = ChartMode.Day;
                else
                    ViewMode = ChartMode.Time;
            }
        }

        /// <summary>
        /// Only the trend chart is updated here; the technical chart receives the symbol when the
        /// view mode handler next runs.
        /// </summary>
        void AllChartCompotent_SymbolIdChanged()
        {
            tickchar.SymbolID = SymbolId;
        }

        [AutoTrigger("SymbolID")]
        public string SymbolId
        {
            get { return (string)GetValue(SymbolIdProperty); }
            set { SetValue(SymbolIdProperty, value); }
        }

        /// <summary>
        /// Defaults to null, binds two-way unless a binding says otherwise, and is kept in
        /// navigation journal entries.
        /// </summary>
        public static readonly DependencyProperty SymbolIdProperty =
            DependencyProperty.Register("SymbolId", typeof(string), typeof(AllChartCompotent),
                 new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                    ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Declared with new, so it hides any inherited event of the same name.
        /// </summary>
        public new event PropertyChangedHandler SymbolIdChanged;

        /// <summary>
        /// The handler is attached here rather than in the constructor, and is then called once so
        /// the content matches the current ViewMode.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            ViewModeChanged += AllChartCompotent_ViewModeChanged;
            AllChartCompotent_ViewModeChanged();
            // The walk starts at Parent, so this window itself is skipped, and the F5 binding goes
            // only on the nearest WindowBase ancestor found in the logical tree.
            for (object parent = Parent; parent != null; parent = (parent as FrameworkElement).Parent)
            {
                if (parent is WindowBase)
                {
                    WindowBase wb = (parent as WindowBase);
                    wb.InputBindings.Add(new KeyBinding(MinKSwitchCommand, Key.F5, ModifierKeys.None));
                    break;
                }
            }
        }

        /// <summary>
        /// Each chart is disposed and its field set to null, so a second call skips it. Clearing
        /// FrameContent also drops the reference to whichever chart was shown.
        /// </summary>
        public override void OnDispose()
        {
            if (tickchar != null)
            {
                tickchar.OnDispose();
                tickchar = null;
            }
            if (technicalAnalysic != null)
            {
                technicalAnalysic.OnDispose();
                technicalAnalysic = null;
            }
            FrameContent = null;
            base.OnDispose();
        }

        TechnicalAnalysic technicalAnalysic;

        void technicalAnalysic_PeriodChanged()
        {
            // Maps the technical chart's period back to a view mode; any period not listed leaves
            // ViewMode unchanged.
            switch (technicalAnalysic.Period)
            {
                case Formula.Period.Minute:
                    ViewMode = ChartMode.Onemin;
                    break;
                case Formula.Period.Minute5:
                    ViewMode = ChartMode.Fivemin;
                    break;
                case Formula.Period.Minute15:
                    ViewMode = ChartMode.Fifteenmin;
                    break;
                case Formula.Period.Minute30:
                    ViewMode = ChartMode.Thirtymin;
                    break;
                case Formula.Period.Minute60:
                    ViewMode = ChartMode.Sixtymin;
                    break;
                case Formula.Period.Day:
                    ViewMode = ChartMode.Day;
                    break;
                case Formula.Period.Week:
                    ViewMode = ChartMode.Week;
                    break;
                case Formula.Period.Month:
                    ViewMode = ChartMode.Month;
                    break;
                case Formula.Period.Year:
                    ViewMode = ChartMode.Year;
                    break;
            }
        }

        private object frameContent;
        /// <summary>
        /// A plain property with change notification rather than a dependency property; the
        /// reference check means assigning the chart that is already shown raises no notification.
        /// </summary>
        public object FrameContent
        {
            get { return frameContent; }
            set
            {
                if (frameContent != value)
                {
                    frameContent = value;
                    OnPropertyChanged("FrameContent");
                }
            }
        }

        /// <summary>
        /// Defaults to Time, so a new window shows the trend chart after first activation. Like
        /// SymbolId, it binds two-way by default and is journaled.
        /// </summary>
        public static readonly DependencyProperty ViewModeProperty =
            DependencyProperty.Register("ViewMode", typeof(ChartMode), typeof(AllChartCompotent),
            new FrameworkPropertyMetadata(ChartMode.Time,
               FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
               ControlBase.DefaultPropertyChangedCallback));

        public new ChartMode ViewMode
        {
            get { return (ChartMode)GetValue(ViewModeProperty); }
            set { SetValue(ViewModeProperty, value); }
        }

        public new event PropertyChangedHandler ViewModeChanged;

        TrendAnalysis.TrendAnalysis tickchar;

        /// <summary>
        /// Each technical mode reuses the single technical chart: the symbol is set first, then the
        /// period, then the chart is shown. For example, Fifteenmin sets Period to Minute15 and
        /// FrameContent to technicalAnalysic. A mode not listed here leaves the slot empty.
        /// </summary>
        void AllChartCompotent_ViewModeChanged()
        {
            if (ViewMode == ChartMode.Time)
            {
                tickchar.SymbolID = SymbolId;
                // The technical chart's detail window is closed before switching away, so it does
                // not stay open while the trend chart is shown.
                technicalAnalysic.CloseDetailWindow();
                FrameContent = tickchar;
            }
            else if (ViewMode == ChartMode.Onemin)
            {
                technicalAnalysic.SymbolID = SymbolId;
                technicalAnalysic.Period = Formula.Period.Minute;
                FrameContent = technicalAnalysic;
            }
            else if (ViewMode == ChartMode.Fivemin)
            {
                technicalAnalysic.SymbolID = SymbolId;
                technicalAnalysic.Period = Formula.Period.Minute5;
                FrameContent = technicalAnalysic;
            }
            else if (ViewMode == ChartMode.Fifteenmin)
            {
                technicalAnalysic.SymbolID = SymbolId;
                technicalAnalysic.Period = Formula.Period.Minute15;
                FrameContent = technicalAnalysic;
            }
            else if (ViewMode == ChartMode.Thirtymin)
            {
                technicalAnalysic.SymbolID = SymbolId;
                technicalAnalysic.Period = Formula.Period.Minute30;
                FrameContent = technicalAnalysic;
            }
            else if (ViewMode == ChartMode.Sixtymin)
            {
                technicalAnalysic.SymbolID = SymbolId;
                technicalAnalysic.Period = Formula.Period.Minute60;
                FrameContent = technicalAnalysic;
            }
            else if (ViewMode == ChartMode.Day)
            {
                technicalAnalysic.SymbolID = SymbolId;
                technicalAnalysic.Period = Formula.Period.Day;
                FrameContent = technicalAnalysic;
            }
            else if (ViewMode == ChartMode.Week)
            {
                technicalAnalysic.SymbolID = SymbolId;
                technicalAnalysic.Period = Formula.Period.Week;
                FrameContent = technicalAnalysic;
            }
            else if (ViewMode == ChartMode.Month)
            {
                technicalAnalysic.SymbolID = SymbolId;
                technicalAnalysic.Period = Formula.Period.Month;
                FrameContent = technicalAnalysic;
            }
            else if (ViewMode == ChartMode.Year)
            {
                technicalAnalysic.SymbolID = SymbolId;
                technicalAnalysic.Period = Formula.Period.Year;
                FrameContent = technicalAnalysic;
            }
            else
            {
                FrameContent = null;
            }
        }

        /// <summary>
        /// Any change of visual parent closes the technical chart's detail window; the null check
        /// covers the designer path and the time after disposal.
        /// </summary>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);
            if (technicalAnalysic != null)
                technicalAnalysic.CloseDetailWindow();
        }

        /// <summary>
        /// Created in the constructor and bound to F5 on the ancestor window in OnFirstActived.
        /// </summary>
        public ICommand MinKSwitchCommand
        {
            get { return (ICommand)GetValue(MinKSwitchCommandProperty); }
            set { SetValue(MinKSwitchCommandProperty, value); }
        }

        public static readonly DependencyProperty MinKSwitchCommandProperty =
            DependencyProperty.Register("MinKSwitchCommand", typeof(ICommand), typeof(AllChartCompotent), new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        /// <summary>
        /// Same toggle as the Return key: Time goes to Day, and every other mode goes back to Time.
        /// </summary>
        void MinKSwitch()
        {
            if (ViewMode == ChartMode.Time)
                ViewMode = ChartMode.Day;
            else
                ViewMode = ChartMode.Time;
        }
    }
}
