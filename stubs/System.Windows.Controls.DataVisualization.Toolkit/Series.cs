// Stand-in for the series of the WPF Toolkit's charts (System.Windows.Controls.DataVisualization.Toolkit,
// not served): items with an independent value (category or slice name) and a dependent value
// (number), read through bindings, drawn by the Chart that holds them (006 AssetReportWindow, 027 MarketPieChart).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Data;

namespace System.Windows.Controls.DataVisualization.Charting
{
    public abstract class Series : Control
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(object), typeof(Series));

        /// <summary>
        /// Title is only stored here: the Chart draws no legend entry from it. For a column series,
        /// the WPF Toolkit shows it in the chart's legend.
        /// </summary>
        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        internal Chart Owner { get; set; }

        protected static void OnChartDataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Series)d).Redraw();
        }

        protected void Redraw()
        {
            if (Owner != null)
            {
                Owner.InvalidateVisual();
            }
        }
    }

    public abstract class DataPointSeries : Series
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(DataPointSeries), new PropertyMetadata(null, OnChartDataChanged));
        public static readonly DependencyProperty DataPointStyleProperty =
            DependencyProperty.Register("DataPointStyle", typeof(Style), typeof(DataPointSeries), new PropertyMetadata(null, OnChartDataChanged));

        private static readonly DependencyProperty EvaluatedProperty =
            DependencyProperty.RegisterAttached("Evaluated", typeof(object), typeof(DataPointSeries));

        private Binding _independentValueBinding;
        private Binding _dependentValueBinding;

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public Style DataPointStyle
        {
            get { return (Style)GetValue(DataPointStyleProperty); }
            set { SetValue(DataPointStyleProperty, value); }
        }

        public Binding IndependentValueBinding
        {
            get { return _independentValueBinding; }
            set { _independentValueBinding = value; Redraw(); }
        }

        public Binding DependentValueBinding
        {
            get { return _dependentValueBinding; }
            set { _dependentValueBinding = value; Redraw(); }
        }

        public string IndependentValuePath
        {
            get { return _independentValueBinding == null ? null : _independentValueBinding.Path.Path; }
            set { IndependentValueBinding = value == null ? null : new Binding(value); }
        }

        public string DependentValuePath
        {
            get { return _dependentValueBinding == null ? null : _dependentValueBinding.Path.Path; }
            set { DependentValueBinding = value == null ? null : new Binding(value); }
        }

        /// <summary>Each item's independent and dependent value; without a binding the item itself.</summary>
        internal List<Tuple<object, double>> GetPoints()
        {
            var points = new List<Tuple<object, double>>();
            if (ItemsSource != null)
            {
                foreach (object item in ItemsSource)
                {
                    object dependent = Evaluate(_dependentValueBinding, item);
                    double value = dependent == null ? 0 : Convert.ToDouble(dependent);
                    points.Add(Tuple.Create(Evaluate(_independentValueBinding, item), value));
                }
            }
            return points;
        }

        private static object Evaluate(Binding binding, object item)
        {
            if (binding == null)
            {
                return item;
            }
            var target = new DependencyObject();
            // Only Path, Converter and ConverterParameter carry over to this binding, so settings
            // such as FallbackValue or ConverterCulture on the given binding are not applied. The
            // WPF Toolkit binds each data point with the binding as given.
            BindingOperations.SetBinding(target, EvaluatedProperty, new Binding
            {
                Path = binding.Path,
                Converter = binding.Converter,
                ConverterParameter = binding.ConverterParameter,
                Source = item
            });
            return target.GetValue(EvaluatedProperty);
        }
    }

    public class ColumnSeries : DataPointSeries
    {
    }

    public class PieSeries : DataPointSeries
    {
    }
}
