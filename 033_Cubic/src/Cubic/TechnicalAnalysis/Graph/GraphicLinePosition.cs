/*
 * Holds one anchor point of a drawn tool. X is a data index that the graphs shift by
 * DataViewInfo.Start and scale by PerWidth, and Y is a value in Y-axis units.
 */
using System;
using System.Windows;

namespace Cubic.TechnicalAnalysis.Graph
{
    public class GraphicLinePosition
    {
        /// <summary>
        /// 时间
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// 坐标X
        /// </summary>
        public int X { get; set; }

        /// <summary>
        /// 坐标Y
        /// </summary>
        public double Y { get; set; }

        public GraphicLinePosition()
        { }

        #region 构造函数

        #endregion
    }
}
