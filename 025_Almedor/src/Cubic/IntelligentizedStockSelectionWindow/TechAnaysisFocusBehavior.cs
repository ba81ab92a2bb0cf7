/*
 * Keeps a focus range on a TechnicalAnalysic chart that ends at EndDate and spans Interval data
 * points. Changing either property, or the chart raising DataSourceLoaded, runs
 * UpdateTechAnaysisFocus, which calls SetFocus only when both values are set. SetFocus finds the
 * end point, has the chart select the range through SelectFocusRange and exposes the chosen points
 * through FocusedPoints for binding.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;

using Cubic.TechnicalAnalysis;
using Formula;

using System.Windows.Interactivity;

namespace Cubic.IntelligentizedStockSelectionWindow
{
    public class TechAnaysisFocusBehavior : Behavior<TechnicalAnalysic>
    {
        public TechAnaysisFocusBehavior()
        {
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // Recomputes the focus whenever the chart loads data, since indices found for an
            // earlier data source no longer apply.
            this.AssociatedObject.DataSourceLoaded += AssociatedObject_DataSourceLoaded;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
        }

        #region EndDateProperty

        /// <summary>
        /// End of the focus range; the default DateTime counts as unset and blocks any focus
        /// update.
        /// </summary>
        public static readonly DependencyProperty EndDateProperty =
            DependencyProperty.Register("EndDate",
                                        typeof(DateTime),
                                        typeof(TechAnaysisFocusBehavior),
                                        new UIPropertyMetadata(OnEndDateChanged));

        public DateTime EndDate
        {
            get { return (DateTime)GetValue(EndDateProperty); }
            set { SetValue(EndDateProperty, value); }
        }

        private static void OnEndDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TechAnaysisFocusBehavior instance = (TechAnaysisFocusBehavior)d;

            instance.UpdateTechAnaysisFocus();
        }
        #endregion

        #region IntervalProperty

        /// <summary>
        /// Number of points to focus, counting back from the end point; zero or less blocks
        /// updates.
        /// </summary>
        public static readonly DependencyProperty IntervalProperty =
                   DependencyProperty.Register("Interval",
                                               typeof(int),
                                               typeof(TechAnaysisFocusBehavior),
                                               new UIPropertyMetadata(OnIntervalChanged));

        public int Interval
        {
            get { return (int)GetValue(IntervalProperty); }
            set { SetValue(IntervalProperty, value); }
        }

        private static void OnIntervalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TechAnaysisFocusBehavior instance = (TechAnaysisFocusBehavior)d;

            instance.UpdateTechAnaysisFocus();
        }
        #endregion

        #region FocusedPointsProperty

        /// <summary>
        /// Output written by SetFocus: a new collection of the focused points, or null when fewer
        /// than two points were found.
        /// </summary>
        public static readonly DependencyProperty FocusedPointsProperty =
                   DependencyProperty.Register("FocusedPoints",
                                               typeof(ObservableCollection<LineData>),
                                               typeof(TechAnaysisFocusBehavior),
                                               new UIPropertyMetadata(OnFocusedPointsChanged));

        public ObservableCollection<LineData> FocusedPoints
        {
            get { return (ObservableCollection<LineData>)GetValue(FocusedPointsProperty); }
            set { SetValue(FocusedPointsProperty, value); }
        }

        private static void OnFocusedPointsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion

        void AssociatedObject_DataSourceLoaded(object sender, Formula.LineDataSourceEventArgs e)
        {
            UpdateTechAnaysisFocus();
        }

        protected void UpdateTechAnaysisFocus()
        {
            if (this.AssociatedObject == null)
            {
                return;
            }
            if (this.Interval <= 0 || this.EndDate == default(DateTime))
            {
                return;
            }

            this.SetFocus(this.EndDate, this.Interval);
        }

        /// <summary>
        /// Takes its inputs as arguments rather than reading EndDate and Interval, and does not
        /// check their values.
        /// </summary>
        public void SetFocus(DateTime focusEndDateTime, int focusedPointsCount)
        {
            TechnicalAnalysic technicalAnalysic = this.AssociatedObject;
            if (technicalAnalysic == null)
            {
                return;
            }

            // With no data or an empty source nothing is selected and FocusedPoints keeps its
            // previous value.
            if (technicalAnalysic.DataSource != null &&
                technicalAnalysic.DataSource.Count > 0)
            {
                int last = technicalAnalysic.DataSource.Count;

                int focusEndIndex = -1;
                int focusStartIndex = -1;

                // Scanning from the end, the first hit is the highest index whose DateTime is not
                // after focusEndDateTime; if none qualifies, focusEndIndex stays -1.
                for (int i = last - 1; i >= 0; i--)
                {
                    if (technicalAnalysic.DataSource[i].DateTime <= focusEndDateTime)
                    {
                        focusEndIndex = i;
                        break;
                    }
                }

                if (focusEndIndex > 0)
                {
                    // Example: end index 7 and count 5 give start 3, so points 3 to 7 are focused.
                    focusStartIndex = focusEndIndex - focusedPointsCount + 1;

                    // Clamps when the count exceeds the points available: end index 2 with count 5
                    // gives -2, raised to 0.
                    if (focusStartIndex < 0) focusStartIndex = 0;

                }

                // Runs for every non-empty source, including when no end point was found and both
                // indices are -1.
                technicalAnalysic.SelectFocusRange(focusStartIndex, focusEndIndex);

                // Needs at least two points; a count of 1 makes start equal end and clears
                // FocusedPoints.
                if (focusStartIndex >= 0 &&
                    focusStartIndex < focusEndIndex)
                {
                    ObservableCollection<LineData> focusPoints = new ObservableCollection<LineData>();
                    for (int i = focusStartIndex; i <= focusEndIndex; i++)
                    {
                        focusPoints.Add(technicalAnalysic.DataSource[i]);
                    }

                    this.FocusedPoints = focusPoints;

                }
                else
                {
                    this.FocusedPoints = null;
                }
            }
        }
    }
}
