/*
 * Two graphic line styles, Default at 0 and Line1 at 1.
 */
namespace Cubic.TechnicalAnalysis.Graph
{
    public enum GraphicLineType
    {
        Default,
        Line1
    }
}
