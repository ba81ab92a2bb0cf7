using System.Windows;
using System.Windows.Media;

using QuadeRia.Common.Utils;
using QUABETRO;
using Formula;

namespace Cubic.TechnicalAnalysis.Graph
{
    /// <summary>
    /// Base for every chart drawing tool. Subclasses set GraphType and PositionCount in their
    /// constructors and expose one FrameworkElement through Graph that Draw updates in place.
    /// </summary>
    public abstract class GraphBase
    {
        #region 属性

        /// <summary>
        /// 标识
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 图形类型
        /// </summary>
        public GraphType GraphType { get; set; }

        /// <summary>
        /// 品种ID
        /// </summary>
        public string SymbolID { get; set; }

        /// <summary>
        /// 指标名
        /// </summary>
        public string IndexName { get; set; }

        /// <summary>
        /// 当前周期
        /// </summary>
        public Period Period { get; set; }

        /// <summary>
        /// 点的个数
        /// </summary>
        public int PositionCount { get; protected set; }

        /// <summary>
        /// 位置点0
        /// </summary>
        public GraphicLinePosition Pos0 { get; set; }

        /// <summary>
        /// 位置点1
        /// </summary>
        public GraphicLinePosition Pos1 { get; set; }

        /// <summary>
        /// 位置点2
        /// </summary>
        public GraphicLinePosition Pos2 { get; set; }

        /// <summary>
        /// 是否已经选中
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// 选择点位置
        /// </summary>
        public int SelectedPos { get; set; }

        /// <summary>
        /// 是否为默认风格
        /// </summary>
        public bool IsDefaultStyle { get; set; }

        /// <summary>
        /// 线型
        /// </summary>
        public GraphicLineType LineType { get; set; }

        /// <summary>
        /// 颜色
        /// </summary>
        public Brush LineColor { get; set; }

        /// <summary>
        /// 线宽
        /// </summary>
        public double LineWidth { get; set; }

        /// <summary>
        /// 返回实际绘制的UIElement
        /// </summary>
        public FrameworkElement Graph { get; protected set; }

        /// <summary>
        /// 图形化处理的数据集
        /// </summary>
        public FormulaDataContext DataContext { get; set; }

        #endregion

        #region 构造函数

        /// <summary>
        /// New tools start with no anchor points, default line type, yellow stroke and width 1;
        /// subclasses override PositionCount.
        /// </summary>
        public GraphBase()
        {
            PositionCount = 0;
            LineType = GraphicLineType.Default;
            LineColor = Brushes.Yellow;
            LineWidth = 1.0;
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// Draw returns without changes when an anchor, the canvas info or the data context is
        /// missing, so the element keeps its last geometry.
        /// </summary>
        public abstract void Draw(CanvasInfo info);

        #endregion
    }
}
