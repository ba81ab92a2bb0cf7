/*
 * Maps a GraphType value to a new instance of the matching drawing tool. Each supported case calls
 * that class's constructor, which sets its GraphType, PositionCount and Path. Any value without a
 * case leaves graph unset, so the method returns null and callers must check for it. A new object
 * is created on every call.
 */
using System.Windows;

namespace Cubic.TechnicalAnalysis.Graph
{
    /// <summary>
    /// 图形工厂
    /// </summary>
    public static class GraphFactory
    {
        /// <summary>
        /// 创建Graph
        /// </summary>
        /// <returns></returns>
        public static GraphBase CreateGraph(GraphType type)
        {
            GraphBase graph = null;
            // Every case builds a fresh object, so two calls with the same type never share an
            // instance or its Path.
            switch (type)
            {
                case GraphType.Segment://线段
                    graph = new SegmentGraph();
                    break;
                case GraphType.Beeline://直线
                    graph = new BeelineGraph();
                    break;
                case GraphType.ArrowHead://箭头
                    graph = new ArrowHeadGraph();
                    break;
                case GraphType.Radial://射线
                    graph = new RadialGraph();
                    break;
                case GraphType.PriceChannel://价格通道线
                    graph = new PriceChannelGraph();
                    break;
                case GraphType.ParallelLine://平行直线
                    graph = new ParallelLineGraph();
                    break;
                case GraphType.Circle://圆
                    graph = new CircleGraph();
                    break;
                case GraphType.CircumCircle://圆外切线
                    graph = new CircumCircleGraph();
                    break;
                case GraphType.CircleaArc://圆内切弧
                    graph = new CircleaArcGraph();
                    break;
                case GraphType.GoldPriceLines://黄金价位线
                    graph = new GoldPriceLinesGraph();
                    break;
                case GraphType.GoldLagLines://黄金滞后线
                    graph = new GoldLagLinesGraph();
                    break;
            }
            return graph;
        }
    }
}
