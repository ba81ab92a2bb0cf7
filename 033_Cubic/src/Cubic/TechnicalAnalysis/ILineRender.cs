/*
 * A renderable line reports its value range, draws itself, and hit-tests points.
 */
using System.Windows;
using Formula;

namespace Cubic.TechnicalAnalysis
{
    public interface ILineRender
    {
        double MaxValue { get; }
        double MinValue { get; }
        void Draw(CanvasInfo info);
        LineBase HitTest(Point p);
    }

}
