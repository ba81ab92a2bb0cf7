/*
 * An upper chart layer exposes only the Y-value range it spans.
 */
namespace Cubic.TechnicalAnalysis
{
    public interface IUpperLayer
    {
        double MaxYValue { get; }
        double MinYValue { get; }
    }
}
