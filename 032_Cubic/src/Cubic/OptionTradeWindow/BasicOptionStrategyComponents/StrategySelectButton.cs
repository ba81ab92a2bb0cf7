/*
 * A radio button for picking a strategy that switches its Background and ContentBackground between
 * two brush pairs as its checked state changes. Checking binds them to the EnabledTrue brushes and
 * unchecking binds them to the EnabledFalse brushes. Each binding is one-way to this button's own
 * properties, so later edits to those brushes show at once. StrategyName and StrategyMonitorText
 * hold text with no change handling in this class.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Cubic.OptionTradeWindow.BasicOptionStrategyComponents
{
    class StrategySelectButton : RadioButton
    {
        /// <summary>
        /// Target of the bindings set on check and uncheck. A value set here directly is replaced
        /// at the next change of checked state.
        /// </summary>
        public static readonly DependencyProperty ContentBackgroundProperty = DependencyProperty.Register(
            "ContentBackground", typeof(Brush), typeof(StrategySelectButton), new UIPropertyMetadata(null));

        public Brush ContentBackground
        {
            get { return (Brush)GetValue(ContentBackgroundProperty); }
            set { SetValue(ContentBackgroundProperty, value); }
        }

        public static readonly DependencyProperty ContentBackgroundEnabledTrueProperty = DependencyProperty.Register(
            "ContentBackgroundEnabledTrue", typeof(Brush), typeof(StrategySelectButton), new UIPropertyMetadata(null));

        public Brush ContentBackgroundEnabledTrue
        {
            get { return (Brush)GetValue(ContentBackgroundEnabledTrueProperty); }
            set { SetValue(ContentBackgroundEnabledTrueProperty, value); }
        }

        public static readonly DependencyProperty ContentBackgroundEnabledFalseProperty = DependencyProperty.Register(
            "ContentBackgroundEnabledFalse", typeof(Brush), typeof(StrategySelectButton), new UIPropertyMetadata(null));

        public Brush ContentBackgroundEnabledFalse
        {
            get { return (Brush)GetValue(ContentBackgroundEnabledFalseProperty); }
            set { SetValue(ContentBackgroundEnabledFalseProperty, value); }
        }

        public static readonly DependencyProperty BackgroundEnabledTrueProperty = DependencyProperty.Register(
            "BackgroundEnabledTrue", typeof(Brush), typeof(StrategySelectButton), new UIPropertyMetadata(null));

        public Brush BackgroundEnabledTrue
        {
            get { return (Brush)GetValue(BackgroundEnabledTrueProperty); }
            set { SetValue(BackgroundEnabledTrueProperty, value); }
        }

        public static readonly DependencyProperty BackgroundEnabledFalseProperty = DependencyProperty.Register(
            "BackgroundEnabledFalse", typeof(Brush), typeof(StrategySelectButton), new UIPropertyMetadata(null));

        public Brush BackgroundEnabledFalse
        {
            get { return (Brush)GetValue(BackgroundEnabledFalseProperty); }
            set { SetValue(BackgroundEnabledFalseProperty, value); }
        }

        public static readonly DependencyProperty StrategyNameProperty = DependencyProperty.Register(
            "StrategyName", typeof(string), typeof(StrategySelectButton), new UIPropertyMetadata(null));

        public string StrategyName
        {
            get { return (string)GetValue(StrategyNameProperty); }
            set { SetValue(StrategyNameProperty, value); }
        }

        public static readonly DependencyProperty StrategyMonitorTextProperty = DependencyProperty.Register(
           "StrategyMonitorText", typeof(string), typeof(StrategySelectButton), new UIPropertyMetadata(null));

        public string StrategyMonitorText
        {
            get { return (string)GetValue(StrategyMonitorTextProperty); }
            set { SetValue(StrategyMonitorTextProperty, value); }
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            // SetBinding replaces any earlier binding or local value on Background, so a
            // Background set from outside lasts only until the checked state next changes.
            var abinding = new Binding("BackgroundEnabledTrue");
            abinding.Source = this;
            abinding.Mode = BindingMode.OneWay;
            SetBinding(BackgroundProperty, abinding);
            var newcontentback = new Binding("ContentBackgroundEnabledTrue");
            newcontentback.Source = this;
            newcontentback.Mode = BindingMode.OneWay;
            SetBinding(ContentBackgroundProperty, newcontentback); 
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            // In a radio group, checking another button unchecks this one, and that path ends here
            // and restores the EnabledFalse brushes.
            base.OnUnchecked(e);
            SetUnchecked(); 
        }

        private void SetUnchecked()
        {
            // The same pattern as OnChecked but bound to the EnabledFalse brushes, so editing
            // those brushes later restyles an unchecked button immediately.
            var abinding = new Binding("BackgroundEnabledFalse");
            abinding.Source = this;
            abinding.Mode = BindingMode.OneWay;
            SetBinding(BackgroundProperty, abinding);
            var newcontentback = new Binding("ContentBackgroundEnabledFalse");
            newcontentback.Source = this;
            newcontentback.Mode = BindingMode.OneWay;
            SetBinding(ContentBackgroundProperty, newcontentback); 
        }

        public StrategySelectButton()
        {
            // IsChecked already defaults to false, so this assignment raises no Unchecked event.
            // SetUnchecked is called directly so the EnabledFalse bindings are in place from the
            // start.
            IsChecked = false;
            SetUnchecked();
        }
    }
}
