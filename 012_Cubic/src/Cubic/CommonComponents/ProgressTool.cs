/*
 * A progress bar window that turns a fractional rate into a bar width and a percentage label.
 * LengthRate is the input, and RectWidth and Text are the outputs. The constructor hooks the
 * window's own LengthRateChanged event, so each rate change recomputes both outputs from the width
 * cached in the private length field. A resize refreshes only the width, from the same field.
 * ProgressBrush is a separate colour setting.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;

namespace Cubic.CommonComponents
{
    /// <summary>
    /// Interaction logic for ProgressTool.xaml
    /// </summary>
    public class ProgressTool : WindowBase
    {
        public ProgressTool()
        {
            // The markup is loaded at run time from a relative URI, not through a generated
            // InitializeComponent, so the XAML file name has to stay in step with this string.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("ProgressTool.xaml", UriKind.Relative));
            LengthRateChanged += new PropertyChangedHandler(ProgressTool_LengthRateChanged);
        }

        /// <summary>
        /// Holds the last rendered width. It stays 0 until the first layout pass, so a rate set
        /// before then gives a RectWidth of 0 until OnRenderSizeChanged runs.
        /// </summary>
        private double length;

        /// <summary>
        /// Recomputes both outputs from the current rate. For example, a width of 200 with a rate
        /// of 0.25 gives RectWidth 50, and Text shows 25.00 with the culture's percent sign. The
        /// rate is not clamped, so 1.5 on 200 gives 300.
        /// </summary>
        void ProgressTool_LengthRateChanged()
        {
            RectWidth = length * LengthRate;

            Text = string.Format("{0:P2}", LengthRate);

        }

        /// <summary>
        /// Only the width is recomputed here, because the percentage text does not depend on size.
        /// The new width is stored first so that later rate changes use it.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {                  
            length = sizeInfo.NewSize.Width;                      

            RectWidth = length * LengthRate;

            base.OnRenderSizeChanged(sizeInfo);
        }

        #region LengthRate(依赖属性)

        /// <summary>
        /// 实际比率
        /// </summary>
        public double LengthRate
        {
            get
            {
                return (double)base.GetValue(ProgressTool.LengthRateProperty);
            }
            set
            {
                base.SetValue(ProgressTool.LengthRateProperty, value);
            }
        }

        /// <summary>
        /// Defaults to 0.0 and binds two-way by default.
        /// </summary>
        public static readonly DependencyProperty LengthRateProperty =
             DependencyProperty.Register("LengthRate", typeof(double), typeof(ProgressTool),
             new FrameworkPropertyMetadata(
                 0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                 ControlBase.DefaultPropertyChangedCallback));


        /// <summary>
        /// 实际比率
        /// </summary>
        public event PropertyChangedHandler LengthRateChanged;

        #endregion

        #region Text(依赖属性)

        /// <summary>
        /// 文本显示
        /// </summary>
        public string Text
        {
            get
            {
                return (string)base.GetValue(ProgressTool.TextProperty);
            }
            set
            {
                base.SetValue(ProgressTool.TextProperty, value);
            }
        }

        /// <summary>
        /// The default "0%" has no decimals, unlike the P2 text the handler writes, so the first
        /// rate change alters the format as well as the value.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
             DependencyProperty.Register("Text", typeof(string), typeof(ProgressTool),
             new FrameworkPropertyMetadata(
                 "0%", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                 ControlBase.DefaultPropertyChangedCallback));


        /// <summary>
        /// 文本显示
        /// </summary>
        public event PropertyChangedHandler TextChanged;

        #endregion

        #region RectWidth(依赖属性)

        public double RectWidth
        {
            get
            {
                return (double)base.GetValue(ProgressTool.RectWidthProperty);
            }
            set
            {
                base.SetValue(ProgressTool.RectWidthProperty, value);
            }
        }

        /// <summary>
        /// Written by this class from length times LengthRate, so a value set from outside is
        /// overwritten on the next resize or rate change.
        /// </summary>
        public static readonly DependencyProperty RectWidthProperty =
             DependencyProperty.Register("RectWidth", typeof(double), typeof(ProgressTool),
             new FrameworkPropertyMetadata(
                 0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                 ControlBase.DefaultPropertyChangedCallback));


        public event PropertyChangedHandler RectWidthChanged;

        #endregion

        #region ProgressBrush(依赖属性)

        public Brush ProgressBrush
        {
            get
            {
                return (Brush)base.GetValue(ProgressTool.ProgressBrushProperty);
            }
            set
            {
                base.SetValue(ProgressTool.ProgressBrushProperty, value);
            }
        }

        /// <summary>
        /// Defaults to Brushes.AliceBlue.
        /// </summary>
        public static readonly DependencyProperty ProgressBrushProperty =
             DependencyProperty.Register("ProgressBrush", typeof(Brush), typeof(ProgressTool),
             new FrameworkPropertyMetadata(
                 Brushes.AliceBlue, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                 ControlBase.DefaultPropertyChangedCallback));


        /// <summary>
        /// 设施颜色
        /// </summary>
        public event PropertyChangedHandler ProgressBrushChanged;

        #endregion
    }
}
