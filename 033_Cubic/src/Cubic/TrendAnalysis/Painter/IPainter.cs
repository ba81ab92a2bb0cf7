/*
 * Contract for painting a trend chart onto a WPF DrawingContext: curves, pillars and the X axis,
 * plus converting between vertical pixel positions and price or volume values. Each draw call
 * takes the canvas info and a data proxy.
 */
using System.Windows;
using System.Windows.Media;

namespace Cubic.TrendAnalysis.Painter
{
    public interface IPainter
    {
        bool IsDrawBottom { get; set; }
        void DrawCurve(CanvasInfo canvasInfo, DrawingDataProxy dataProxy, DrawingContext drawingContext);
        void DrawPillar(CanvasInfo canvasInfo, DrawingDataProxy dataProxy, DrawingContext drawingContext);
        double GetPointPrice(double relateivHeight, CanvasInfo canvasInfo);
        double GetPointValumn(int relateivHeight, int height, DrawingDataProxy dataProxy);
        string GetPointValumnTxt(double relateivHeight, double height, DrawingDataProxy dataProxy);
        void DrawXAxis(double width, double height, CanvasInfo canvasInfo, DrawingDataProxy dataProxy, DrawingContext drawingContext);
        double GetRelativePosition(double price, double height, DrawingDataProxy Data);
    }
}
