/*
 * Graphic types for chart drawing, from None at 0 through lines, channels, circles and
 * golden-section lines, numbered in declaration order.
 */
namespace Cubic.TechnicalAnalysis.Graph
{
    public enum GraphType
    {
        None,
        Delete,
        Segment,
        Beeline,
        ArrowHead,
        Radial,
        PriceChannel,
        ParallelLine,
        Circle,
        CircumCircle,
        CircleaArc,

        /// <summary>
        /// 黄金分割线
        /// </summary>
        GoldPriceLines,
        GoldLagLines

    }
}
