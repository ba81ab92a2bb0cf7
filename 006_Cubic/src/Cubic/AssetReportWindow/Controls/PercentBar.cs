/*
 * Turns a Value-to-MaxValue ratio into two star-sized grid widths, PercentWidth for the filled
 * part and BlankWidth for the rest. Changing Value or MaxValue runs Refresh, which rewrites both
 * widths together. The static constructor points the default style key at this type, so the
 * control's look comes from a theme style keyed by PercentBar.
 */
using System.Windows;
using System.Windows.Controls;
using Cubic.AssetReportWindow.Core;
using Cubic.AssetReportWindow.Components;
using Cubic.Wizard;
using static QuadeRia.Controls.InputComboBox;
using Cubic.AssetReportWindow.History.Quotation;
using Cubic.GlobalInfo;
using Cubic.CommonComponents;
using QuadeRia.Common.Helpers;

namespace Cubic.AssetReportWindow.Controls
{
    public class PercentBar : ContentControl
    {
        public static readonly DependencyProperty PercentWidthProperty = DependencyProperty.Register("PercentWidth", typeof(GridLength), typeof(PercentBar),
            new UIPropertyMetadata(new GridLength(0, GridUnitType.Star)));
        /// <summary>
        /// The defaults 0* and 1* give an empty bar before any value is set.
        /// </summary>
        public static readonly DependencyProperty BlankWidthProperty = DependencyProperty.Register("BlankWidth", typeof(GridLength), typeof(PercentBar),
           new UIPropertyMetadata(new GridLength(1, GridUnitType.Star)));
        /// <summary>
        /// Only Value and MaxValue have change callbacks, so a PercentWidth or BlankWidth set
        /// directly is overwritten by the next Value or MaxValue change.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register("MaxValue", typeof(double), typeof(PercentBar),
            new UIPropertyMetadata(0.0, (o, e) =>
            {
                var s = o as PercentBar;
                if (s != null)
                {
                    s.Refresh();
                }
            }));
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(PercentBar),
            new UIPropertyMetadata(0.0, (o, e) =>
            {
                var s = o as PercentBar;
                if (s != null)
                {
                    s.Refresh();
                }
            }));


        /// <summary>
        /// 标识百分比的宽度
        /// </summary>
        public GridLength PercentWidth
        {
            get { return (GridLength)GetValue(PercentWidthProperty); }
            set { SetValue(PercentWidthProperty, value); }
        }

        /// <summary>
        /// 表示空白的宽度
        /// </summary>
        public GridLength BlankWidth
        {
            get { return (GridLength)GetValue(BlankWidthProperty); }
            set { SetValue(BlankWidthProperty, value); }
        }

        /// <summary>
        /// 标识比率的分母
        /// </summary>
        public double MaxValue
        {
            get { return (double)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        /// <summary>
        /// 标识比率的分子
        /// </summary>
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        /// <summary>
        /// Without this override the control would use the ContentControl style instead of looking
        /// up one keyed by PercentBar.
        /// </summary>
        static PercentBar()
        {
            FrameworkElement.DefaultStyleKeyProperty
                .OverrideMetadata(typeof(PercentBar), 
                    new FrameworkPropertyMetadata(typeof(PercentBar)));
        }

        private void Refresh()
        {
            // NaN, zero or negative input on either side shows an empty bar, which also keeps the
            // division below from ever using a zero or negative denominator.
            if (double.IsNaN(MaxValue) ||
                double.IsNaN(Value) ||
                MaxValue <= 0 ||
                Value <= 0)
            {
                PercentWidth = new GridLength(0, GridUnitType.Pixel);
                BlankWidth = new GridLength(1, GridUnitType.Star);
            }
            else if (Value >= MaxValue)
            {
                // A value at or above the maximum fills the whole bar, so overflowing values are
                // clamped.
                PercentWidth = new GridLength(1, GridUnitType.Star);
                BlankWidth = new GridLength(0, GridUnitType.Pixel);
            }
            else
            {
                // The filled star is scaled against a 1* blank, so the filled share is
                // Value/MaxValue; for Value 30 and MaxValue 120 this gives 30/90 ≈ 0.333* against
                // 1*, which is 0.333/1.333 = 25%.
                PercentWidth = new GridLength(Value / (MaxValue - Value), GridUnitType.Star);
                BlankWidth = new GridLength(1, GridUnitType.Star);
            }

        }
    }
}
