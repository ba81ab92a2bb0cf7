/*
 * Clips a WPF canvas of strategy bars to the plot area below the Y-axis header, and defines routed
 * event arguments that carry a WorkflowUI.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Cubic.TechnicalAnalysis;


namespace Cubic.TradeComponents.StrategyTrades
{
    /// <summary>
    /// 策略Bars的Canvas
    /// </summary>
    public class StrategyBarsCanvas : Canvas
    {
        /// <summary>
        /// 画布信息
        /// </summary>
        public CanvasInfo CanvasInfo { get; set; }

        protected override Geometry GetLayoutClip(Size layoutSlotSize)
        {
            // Uses the default clip when there is no canvas info or the canvas is shorter than the
            // header, since the height below would be negative and Rect rejects that.
            if (CanvasInfo == null || CanvasInfo.Rect.Height < CanvasInfo.YAxisInfo.HeaderHeight)
                return base.GetLayoutClip(layoutSlotSize);
            // For example, height 300 and header 20 give a clip from y=20 with height 280,
            // spanning the X-axis width.
            Rect rect = new Rect(CanvasInfo.XAxisInfo.Left, CanvasInfo.YAxisInfo.HeaderHeight, CanvasInfo.XAxisInfo.Width, CanvasInfo.Rect.Height - CanvasInfo.YAxisInfo.HeaderHeight);
            return new RectangleGeometry(rect);
        }
    }

    class WorkflowUIEventArgs : RoutedEventArgs
    {
        public WorkflowUI WorkflowUI { get; private set; }

        public WorkflowUIEventArgs(WorkflowUI workflow, RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
            this.WorkflowUI = workflow;
        }
    }
}
