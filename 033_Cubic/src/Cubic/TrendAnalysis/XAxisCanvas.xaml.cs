/*
 * Draws the X axis of a trend chart and shows or hides a time label as the mouse moves. Drawing is
 * handed to an IPainter, which gets the control's actual size, the CanvasInfo layout and the
 * DrawingDataProxy. Until a painter is set through Painter or SetPainter, nothing is drawn. The
 * parameterless OnRender and a skin change both invalidate the visual, so WPF then calls
 * OnRender(DrawingContext). A handler wired in the constructor updates the label's visibility when
 * MousePoint changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Cubic.TrendAnalysis.Painter;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;

namespace Cubic.TrendAnalysis
{
    /// <summary>
    /// XAxisCanvas.xaml 的交互逻辑
    /// </summary>
    public partial class XAxisCanvas : ControlBase
    {
        /// <summary>
        /// Two-way by default, so a binding to MousePoint writes back without naming a Mode. None
        /// of the four properties here sets AffectsRender, so changing one does not repaint the
        /// control by itself.
        /// </summary>
        public static readonly DependencyProperty MousePointProperty =
            DependencyProperty.Register("MousePoint", typeof(Point), typeof(XAxisCanvas),
                new FrameworkPropertyMetadata(new Point(0, 0), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                    ControlBase.DefaultPropertyChangedCallback));

        public Point MousePoint
        {
            get
            {
                return (Point)GetValue(MousePointProperty);
            }
            set
            {
                SetValue(MousePointProperty, value);
            }
        }

        public event PropertyChangedHandler MousePointChanged;

        public static readonly DependencyProperty CanvasInfoProperty =
            DependencyProperty.Register("CanvasInfo", typeof(CanvasInfo), typeof(XAxisCanvas),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                    ControlBase.DefaultPropertyChangedCallback));

        public CanvasInfo CanvasInfo
        {
            get
            {
                return ((CanvasInfo)GetValue(CanvasInfoProperty));
            }
            set
            {
                SetValue(CanvasInfoProperty, value);
            }
        }

        public event PropertyChangedHandler CanvasInfoChanged;

        public static readonly DependencyProperty PainterProperty =
            DependencyProperty.Register("Painter", typeof(IPainter), typeof(XAxisCanvas),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                    ControlBase.DefaultPropertyChangedCallback));

        public IPainter Painter
        {
            get
            {
                return ((IPainter)GetValue(PainterProperty));
            }
            set
            {
                SetValue(PainterProperty, value);
            }
        }

        public event PropertyChangedHandler PainterChanged;

        public XAxisCanvas()
        {
            InitializeComponent();
            // Sends MousePointChanged events to the label-visibility handler for the life of the
            // control.
            this.MousePointChanged += XAxisCanvas_MousePointChanged;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            try
            {
                // Skips drawing in the designer and on any thread but the main one, which leaves
                // the surface empty for that pass.
                if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
                {
                    return;
                }
                if (this.Painter == null)
                {
                    return;
                }
                this.Painter.DrawXAxis(this.ActualWidth, this.ActualHeight,
                    this.CanvasInfo, this.DrawingDataProxy, drawingContext);
            }
            catch (Exception exp)
            {
                // Only the message is logged and nothing is rethrown; the pass keeps whatever the
                // painter drew before the exception.
                LogHelper.LogErrMsg(string.Format("XAxisCanvas OnRender Exception:{0}", exp.Message));
            }
        }

        public void SetPainter(IPainter painter)
        {
            // Sets the Painter dependency property, the same as assigning Painter directly; no
            // repaint is requested here.
            this.Painter = painter;
        }

        void XAxisCanvas_MousePointChanged()
        {
            // The plot region runs across from the Y axis width to the X axis right edge and down
            // from the Y axis top to its bottom. For example, with YAxisInfo.Width 50 and
            // XAxisInfo.Right 800, X = 40 or X = 810 hides the label.
            if (MousePoint.X < CanvasInfo.YAxisInfo.Width || MousePoint.X > CanvasInfo.XAxisInfo.Right
                || MousePoint.Y < CanvasInfo.YAxisInfo.Top || MousePoint.Y > CanvasInfo.YAxisInfo.Bottom)
            {
                // Writes Visibility only when it differs from the target value.
                if (TimeLabel.Visibility != System.Windows.Visibility.Collapsed)
                {
                    TimeLabel.Visibility = System.Windows.Visibility.Collapsed;
                }
                return;
            }
            // Inside the region, the label shows only when a chart proxy exists and its data
            // source is checked. A missing proxy at either level counts as unchecked.
            if (this.DrawingDataProxy != null && this.DrawingDataProxy.ChartProxy != null
            && this.DrawingDataProxy.ChartProxy.IsDataSourceChecked)
            {
                if (TimeLabel.Visibility != System.Windows.Visibility.Visible)
                {
                    TimeLabel.Visibility = System.Windows.Visibility.Visible;
                }
            }
            else
            {
                if (TimeLabel.Visibility != System.Windows.Visibility.Collapsed)
                {
                    TimeLabel.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        public void OnRender()
        {
            // Schedules a render pass instead of drawing now, so several calls before layout lead
            // to one OnRender(DrawingContext).
            this.InvalidateVisual();
        }

        protected override void OnWindowSkinsChanged(object sender, QuadeRia.Common.ThemeChangedArgs e)
        {
            base.OnWindowSkinsChanged(sender, e);
            // Repaints the axis after the base class has handled the skin change.
            this.OnRender();
        }

        public static readonly DependencyProperty DrawingDataProxyProperty =
            DependencyProperty.Register("DrawingDataProxy", typeof(DrawingDataProxy), typeof(XAxisCanvas),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                    ControlBase.DefaultPropertyChangedCallback));

        public DrawingDataProxy DrawingDataProxy
        {
            get
            {
                return ((DrawingDataProxy)GetValue(DrawingDataProxyProperty));
            }
            set
            {
                SetValue(DrawingDataProxyProperty, value);
            }
        }

        public event PropertyChangedHandler DrawingDataProxyChanged;
    }
}
