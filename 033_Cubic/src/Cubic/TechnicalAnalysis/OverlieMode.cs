/*
 * Two overlay modes: aligning by Y value or by percentage.
 */
namespace Cubic.TechnicalAnalysis
{
    public enum OverlieMode
    {
        ByYValue,
        ByPercent
    }
}
