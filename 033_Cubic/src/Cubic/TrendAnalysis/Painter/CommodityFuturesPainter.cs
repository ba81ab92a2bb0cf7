/*
 * Adds nothing of its own; every drawing step comes unchanged from IStockPainter.
 */
using System.Windows;

namespace Cubic.TrendAnalysis.Painter
{
    public class CommodityFuturesPainter : IStockPainter
    {
    }
}
