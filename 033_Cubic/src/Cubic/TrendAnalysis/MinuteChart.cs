/*
 * Base class and two concrete panes of the intraday chart, which all draw through an IPainter and
 * a DrawingDataProxy. On each render a pane clones the window-wide CanvasInfo, sets the clone's Y
 * axis to start at 0 and span the pane's own height, stores it as PaneInfo and lets the subclass
 * draw into it: the price pane draws the curve, the volume pane the bars. A mouse move inside the
 * X range of PaneInfo asks the subclass to turn the height into DisplayText, and leaving the pane
 * clears it. Callers set Painter, CanvasInfo and DrawingDataProxy, then call OnRender to schedule
 * a redraw.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Cubic.TrendAnalysis.Painter;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;

namespace Cubic.TrendAnalysis
{
    /// <summary>
    /// A pane of the intraday chart. It draws through the painter on its own copy of the window's
    /// CanvasInfo, whose Y axis is the pane's height, and gives the value under the mouse as DisplayText.
    /// </summary>
    public abstract class MinuteChart : ControlBase
    {
        /// <summary>
        /// The geometry of the last render, read again when the mouse moves.
        /// </summary>
        protected CanvasInfo PaneInfo;

        /// <summary>
        /// Geometry shared by the whole window; each render works on a clone of it and never on
        /// this object.
        /// </summary>
        public static readonly DependencyProperty CanvasInfoProperty =
            DependencyProperty.Register("CanvasInfo", typeof(CanvasInfo), typeof(MinuteChart),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                    ControlBase.DefaultPropertyChangedCallback));

        public CanvasInfo CanvasInfo
        {
            get { return (CanvasInfo)GetValue(CanvasInfoProperty); }
            set { SetValue(CanvasInfoProperty, value); }
        }

        public event PropertyChangedHandler CanvasInfoChanged;

        /// <summary>
        /// Handed to the painter as it is; the price pane also uses it to format prices.
        /// </summary>
        public static readonly DependencyProperty DrawingDataProxyProperty =
            DependencyProperty.Register("DrawingDataProxy", typeof(DrawingDataProxy), typeof(MinuteChart),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                    ControlBase.DefaultPropertyChangedCallback));

        public DrawingDataProxy DrawingDataProxy
        {
            get { return (DrawingDataProxy)GetValue(DrawingDataProxyProperty); }
            set { SetValue(DrawingDataProxyProperty, value); }
        }

        public event PropertyChangedHandler DrawingDataProxyChanged;

        public static readonly DependencyProperty PainterProperty =
            DependencyProperty.Register("Painter", typeof(IPainter), typeof(MinuteChart),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                    ControlBase.DefaultPropertyChangedCallback));

        public IPainter Painter
        {
            get { return (IPainter)GetValue(PainterProperty); }
            set { SetValue(PainterProperty, value); }
        }

        public event PropertyChangedHandler PainterChanged;

        public static readonly DependencyProperty DisplayTextProperty =
            DependencyProperty.Register("DisplayText", typeof(string), typeof(MinuteChart),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                    ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// The price or volume under the mouse; empty while the mouse is outside the plot area.
        /// </summary>
        public string DisplayText
        {
            get { return (string)GetValue(DisplayTextProperty); }
            set { SetValue(DisplayTextProperty, value); }
        }

        public event PropertyChangedHandler DisplayTextChanged;

        /// <summary>
        /// Same as setting Painter; while it is null the pane draws nothing and DisplayText stays
        /// empty.
        /// </summary>
        public void SetPainter(IPainter painter)
        {
            this.Painter = painter;
        }

        /// <summary>
        /// Only invalidates; the drawing happens in the next render pass.
        /// </summary>
        public void OnRender()
        {
            this.InvalidateVisual();
        }

        /// <summary>
        /// Called only from the render pass, once Painter and CanvasInfo are known to be non-null,
        /// with this pane's own geometry.
        /// </summary>
        protected abstract void Draw(CanvasInfo paneInfo, DrawingContext drawingContext);

        /// <summary>
        /// Called only while Painter and PaneInfo are set and the mouse X lies inside the plot; y
        /// is in this pane's coordinates.
        /// </summary>
        protected abstract string GetDisplayText(double y);

        protected override void OnRender(DrawingContext drawingContext)
        {
            try
            {
                // Nothing is drawn in the designer or off the UI thread.
                if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
                    return;
                if (this.Painter == null || this.CanvasInfo == null)
                    return;
                // With Top 0 and the pane's actual height, the copy describes this pane alone
                // before DrawingHelper.FigureHeightInfo is applied to it.
                var info = this.CanvasInfo.Clone() as CanvasInfo;
                info.YAxisInfo.Top = 0;
                info.YAxisInfo.Height = this.ActualHeight;
                DrawingHelper.FigureHeightInfo(info);
                // Stored before drawing, so mouse moves read the latest geometry even if drawing
                // then throws.
                this.PaneInfo = info;
                Draw(info, drawingContext);
            }
            catch (Exception exp)
            {
                // Errors are logged and not rethrown, so an exception never leaves OnRender.
                LogHelper.LogErrMsg(string.Format("{0} OnRender Exception:{1}", GetType().Name, exp.Message));
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var point = e.GetPosition(this);
            // Only the X range is checked; a Y outside the plot is still passed to GetDisplayText.
            if (this.Painter == null || this.PaneInfo == null || point.X < PaneInfo.XAxisInfo.Left || point.X > PaneInfo.XAxisInfo.Right)
                DisplayText = null;
            else
                DisplayText = GetDisplayText(point.Y);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            DisplayText = null;
        }

        protected override void OnWindowSkinsChanged(object sender, ThemeChangedArgs e)
        {
            base.OnWindowSkinsChanged(sender, e);
            // Schedules a redraw after a skin change.
            this.OnRender();
        }
    }

    /// <summary>
    /// The price pane: the painter's price curve; the mouse reads a price.
    /// </summary>
    public class MinutePriceChart : MinuteChart
    {
        protected override void Draw(CanvasInfo paneInfo, DrawingContext drawingContext)
        {
            this.Painter.DrawCurve(paneInfo, this.DrawingDataProxy, drawingContext);
        }

        protected override string GetDisplayText(double y)
        {
            var price = this.Painter.GetPointPrice(y, this.PaneInfo);
            // Without a proxy the price is shown with two decimals, so 12.3456 reads 12.35.
            return this.DrawingDataProxy == null ? price.ToString("F2") : this.DrawingDataProxy.GetFormatValue(price);
        }

        /// <summary>
        /// The Y within this pane at which the price is drawn.
        /// </summary>
        public double GetRelativePosition(double price)
        {
            // Without a painter the pane's bottom edge is returned.
            if (this.Painter == null)
                return this.ActualHeight;
            return this.Painter.GetRelativePosition(price, this.ActualHeight, this.DrawingDataProxy);
        }
    }

    /// <summary>
    /// The volume pane: the painter's volume bars; the mouse reads a volume.
    /// </summary>
    public class MinuteVolumeChart : MinuteChart
    {
        protected override void Draw(CanvasInfo paneInfo, DrawingContext drawingContext)
        {
            this.Painter.DrawPillar(paneInfo, this.DrawingDataProxy, drawingContext);
        }

        protected override string GetDisplayText(double y)
        {
            // The conversion uses the pane's actual height, not PaneInfo.
            return this.Painter.GetPointValumnTxt(y, this.ActualHeight, this.DrawingDataProxy);
        }
    }
}
