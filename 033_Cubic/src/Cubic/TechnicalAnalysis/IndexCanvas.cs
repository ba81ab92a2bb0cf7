/*
 * Draws one indicator in its own pane under the K-line chart. Each render copies the X axis from
 * ParentCanvasInfo so the indicator's bars line up with the main chart, fits a Y axis of its own
 * between the indicator's minimum and maximum, hands that geometry to the IndexRender and keeps it
 * in DrawnInfo so mouse moves can turn a height back into a value. The pane owns one reference to
 * its IndexRender, taken when Index is set and given back when it is replaced, cleared or
 * disposed. A click toggles selection and deselects the other panes in the same panel.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cubic.Wizard;
using Formula;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;

namespace Cubic.TechnicalAnalysis
{
    /// <summary>
    /// A sub-pane of TechnicalAnalysic under the K-line chart: draws one indicator on the chart's
    /// X axis with a Y axis of its own, shows its name, is selected by a click and closed by its
    /// close button.
    /// </summary>
    public class IndexCanvas : ControlBase
    {
        /// <summary>
        /// Holds the one reference this pane owns; null while no indicator is shown.
        /// </summary>
        private IndexRender Render;
        /// <summary>
        /// Geometry of the last complete render; it stays null when a render stops early, and
        /// OnMouseMove then leaves CursorYValue unchanged.
        /// </summary>
        private CanvasInfo DrawnInfo;

        /// <summary>
        /// Raised by the close button; the owner removes the pane.
        /// </summary>
        public event EventHandler Closed;

        public IndexCanvas()
        {
            // The button sits in the top-right corner, over the 16-high header row where the
            // indicator's name is drawn.
            var close = new Button { Content = "×", Width = 16, Height = 16, Padding = new Thickness(0), HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Top };
            close.Click += (s, e) => { if (Closed != null) Closed(this, EventArgs.Empty); };
            // The transparent background makes the whole pane hit-testable, so clicks and mouse
            // moves anywhere in it reach the handlers below.
            Content = new Grid { Background = Brushes.Transparent, Children = { close } };
            // The indicator is moved to the new context before the pane is redrawn.
            FormulaDataContextChanged += () => { if (Index != null && FormulaDataContext != null) Index.SetParentDataContext(FormulaDataContext); Refresh(); };
        }

        /// <summary>
        /// The indicator shown; setting it replaces the one shown before.
        /// </summary>
        public Index Index
        {
            get { return Render == null ? null : Render.Index; }
            set
            {
                // Releasing gives back this pane's reference; when the count reaches zero the
                // render releases its line renders and its index.
                if (Render != null)
                    Render.Release();
                // A new render starts with a count of zero, so the AddRef below makes this pane
                // its one owner.
                Render = value == null ? null : new IndexRender(value);
                if (Render != null)
                {
                    Render.AddRef();
                    // A context that was set before the indicator is passed on here, because the
                    // context-change handler only reaches an indicator that already exists.
                    if (FormulaDataContext != null)
                        value.SetParentDataContext(FormulaDataContext);
                }
                Refresh();
            }
        }

        public static readonly DependencyProperty FormulaDataContextProperty = DependencyProperty.Register("FormulaDataContext", typeof(FormulaDataContext), typeof(IndexCanvas),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public FormulaDataContext FormulaDataContext
        {
            get { return (FormulaDataContext)GetValue(FormulaDataContextProperty); }
            set { SetValue(FormulaDataContextProperty, value); }
        }
        public event PropertyChangedHandler FormulaDataContextChanged;

        /// <summary>
        /// The K-line chart's geometry, whose X axis this pane follows.
        /// </summary>
        public static readonly DependencyProperty ParentCanvasInfoProperty = DependencyProperty.Register("ParentCanvasInfo", typeof(CanvasInfo), typeof(IndexCanvas),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        public CanvasInfo ParentCanvasInfo
        {
            get { return (CanvasInfo)GetValue(ParentCanvasInfoProperty); }
            set { SetValue(ParentCanvasInfoProperty, value); }
        }

        public static readonly DependencyProperty CanvasColorsProperty = DependencyProperty.Register("CanvasColors", typeof(TechnicalAnalysicCanvasColor), typeof(IndexCanvas),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        public TechnicalAnalysicCanvasColor CanvasColors
        {
            get { return (TechnicalAnalysicCanvasColor)GetValue(CanvasColorsProperty); }
            set { SetValue(CanvasColorsProperty, value); }
        }

        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(IndexCanvas),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
        /// <summary>
        /// A selected pane gets the next indicator chosen instead of a new pane.
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        public static readonly DependencyProperty CursorYValueProperty = DependencyProperty.Register("CursorYValue", typeof(double), typeof(IndexCanvas),
            new FrameworkPropertyMetadata(0.0));
        /// <summary>
        /// The indicator value at the mouse's height.
        /// </summary>
        public double CursorYValue
        {
            get { return (double)GetValue(CursorYValueProperty); }
            set { SetValue(CursorYValueProperty, value); }
        }

        public void Refresh()
        {
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Nothing is drawn in the designer or off the UI thread.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
                return;
            var rect = new Rect(RenderSize);
            // This border is drawn before any early return, so a selected pane shows its focus
            // line even when nothing can be plotted.
            drawingContext.DrawRectangle(Brushes.Transparent, IsSelected && CanvasColors != null ? new Pen(CanvasColors.FocusLineColor, 1) : null, rect);
            DrawnInfo = null;
            if (Render == null || FormulaDataContext == null || FormulaDataContext.DataView == null || ParentCanvasInfo == null)
                return;
            var info = new CanvasInfo();
            if (CanvasColors != null)
                info.Colors = CanvasColors;
            info.Rect = rect;
            info.DrawingContext = new DrawingContextProxy(drawingContext, RenderSize);
            // Copying the main chart's X axis puts each indicator value under its K-line bar.
            info.XAxisInfo.Left = ParentCanvasInfo.XAxisInfo.Left;
            info.XAxisInfo.Width = ParentCanvasInfo.XAxisInfo.Width;
            info.XAxisInfo.DataCount = ParentCanvasInfo.XAxisInfo.DataCount;
            info.XAxisInfo.UnitCount = ParentCanvasInfo.XAxisInfo.UnitCount;
            info.XAxisInfo.PerWidth = ParentCanvasInfo.XAxisInfo.PerWidth;
            info.YAxisInfo.Width = ParentCanvasInfo.YAxisInfo.Width;
            // The Y axis is as wide as the main chart's and sits against this pane's right edge.
            info.YAxisInfo.Left = rect.Right - info.YAxisInfo.Width;
            info.YAxisInfo.HeaderHeight = 16;
            info.YAxisInfo.TopFreeSpace = 5;
            info.YAxisInfo.BottomFreeSpace = 5;
            info.YAxisInfo.Scale = 1;
            // The plot starts at 16 header plus 5 free space, so at 21; in a 100-high pane the
            // height below is 100 - 21 - 5 = 74.
            info.YAxisInfo.Top = info.YAxisInfo.HeaderHeight + info.YAxisInfo.TopFreeSpace;
            var brush = info.Colors.AxisTextColor ?? Brushes.Gray;
            // The name is drawn before the value checks, so it shows even when the indicator has
            // no values.
            DrawText(drawingContext, Index.Name, new Point(2, 0), info.Colors.Foreground ?? brush);
            double max = Render.MaxValue, min = Render.MinValue;
            double height = rect.Height - info.YAxisInfo.Top - info.YAxisInfo.BottomFreeSpace;
            // NaN means no line has a finite value; a pane too short for header and margins draws
            // nothing more.
            if (double.IsNaN(max) || double.IsNaN(min) || height <= 0)
                return;
            info.YAxisInfo.MaxYValue = max;
            info.YAxisInfo.MinYValue = min;
            // A flat indicator, where max equals min, gets a scale of 0, and OnMouseMove then
            // skips the readout rather than divide by zero.
            info.YAxisInfo.Height = max == min ? 1 : height;
            // Pixels per unit: a 74-high plot with max 10 and min 0 gives 7.4.
            info.YAxisInfo.TransPositionScale = max == min ? 0 : height / (max - min);
            Render.CanvasInfo = info;
            Render.Draw(info, OverlieMode.ByYValue);
            // The max and min labels go at the top and bottom of the Y axis, with two decimals
            // each.
            DrawText(drawingContext, max.ToString("f2"), new Point(info.YAxisInfo.Left + 2, info.YAxisInfo.Top), brush);
            DrawText(drawingContext, min.ToString("f2"), new Point(info.YAxisInfo.Left + 2, info.YAxisInfo.Bottom - 12), brush);
            // Stored only once drawing has finished, for OnMouseMove.
            DrawnInfo = info;
        }

        private static void DrawText(DrawingContext drawingContext, string text, Point origin, Brush brush)
        {
            // Null text becomes empty; every label uses 11-point Arial and the current culture.
            drawingContext.DrawText(new FormattedText(text ?? string.Empty, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 11, brush), origin);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // Only IndexCanvas siblings in the same panel are deselected; other children are left
            // alone.
            var panel = Parent as Panel;
            if (panel != null)
                foreach (var sibling in panel.Children)
                    if (sibling is IndexCanvas && sibling != this)
                        (sibling as IndexCanvas).IsSelected = false;
            // Because this toggles, a second click on the selected pane deselects it.
            IsSelected = !IsSelected;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (DrawnInfo == null || DrawnInfo.YAxisInfo.TransPositionScale == 0)
                return;
            // Reverses the mapping used by the render: with max 10, top 21 and scale 7.4, a mouse
            // at Y 58 gives 10 - 37 / 7.4 = 5.
            CursorYValue = DrawnInfo.YAxisInfo.MaxYValue - (e.GetPosition(this).Y - DrawnInfo.YAxisInfo.Top) / DrawnInfo.YAxisInfo.TransPositionScale;
        }

        public override void OnDispose()
        {
            // Setting Index to null releases this pane's reference to its render.
            Index = null;
            base.OnDispose();
        }
    }
}
