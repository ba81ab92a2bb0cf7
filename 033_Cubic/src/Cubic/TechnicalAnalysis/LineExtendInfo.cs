/*
 * Holds the brush that a technical indicator line is drawn with; it has no logic of its own.
 */
using System.Windows.Media;
using Formula;
using QuadeRia.Common.Utils;
using System.Windows;

namespace Cubic.TechnicalAnalysis
{
    /// <summary>
    /// 指标线的颜色信息
    /// </summary>
    public class LineExtendInfo
    {
        /// <summary>
        /// 线的颜色
        /// </summary>
        public Brush Color
        {
            get;
            set;
        }
    }
}
