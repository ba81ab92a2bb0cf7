/*
 * Draws a bar whose width is the control's rendered width times a rate, and shows that rate as a
 * whole percentage. A rate change and a resize each recompute the bar, so it stays in step with
 * both.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Cubic.WeightGroupOrderWindow
{
    /// <summary>
    /// ProgressTool.xaml 的交互逻辑
    /// </summary>
    public partial class ProgressTool : UserControl
    {
        /// <summary>
        /// On each rate change the bar and text are rewritten: for example, rate 0.456 at width 200
        /// gives a bar 91.2 wide and the text "46%".
        /// </summary>
        public static readonly DependencyProperty LengthRateProperty
            = DependencyProperty.Register("LengthRate", typeof(double), typeof(ProgressTool),
                                         new FrameworkPropertyMetadata(
                                              (double)0,
                                              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                              (x, y) =>
                                              {
                                                  var pt = (x as ProgressTool);
                                                  pt.rect.Width = pt.Length * pt.LengthRate;
                                                  pt.tb.Text = Math.Round(pt.LengthRate * 100, 0) + "%";
                                              }
                                         )
                                     );

        public ProgressTool()
        {
            InitializeComponent();
            // The callback fires only when the value changes from the default 0, so the starting
            // text is written here.
            tb.Text = "0%";
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            // Length stays 0 until the first render, so a rate set earlier only takes visible
            // effect when the bar is recomputed here.
            Length = sizeInfo.NewSize.Width;
            rect.Width = Length * LengthRate;
            base.OnRenderSizeChanged(sizeInfo);
        }

        public double LengthRate
        {
            get
            {
                return (double)this.GetValue(LengthRateProperty);
            }
            set
            {
                this.SetValue(LengthRateProperty, value);
            }
        }

        public double Length
        {
            get;
            private set;
        }
    }
}
