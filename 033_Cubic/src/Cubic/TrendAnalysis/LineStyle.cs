/*
 * Two line drawing styles: a plain line or a filled area.
 */
namespace Cubic.TrendAnalysis
{
    public enum LineStyle
    {
        Normal,
        Area
    }
}
