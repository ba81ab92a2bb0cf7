using System;
using System.Windows;
using System.Windows.Controls;

namespace Cubic.TechnicalAnalysis
{
    /// <summary>
    /// Holds the drawing state of one chart canvas: colours, target canvas, drawing context,
    /// drawing rectangle and axis geometry.
    /// </summary>
    public class CanvasInfo : ICloneable
    {
        #region Property

        #region 基本设置

        /// <summary>
        /// 画板的样式
        /// </summary>
        public TechnicalAnalysicCanvasColor Colors { get; set; }

        #endregion

        #region 图形绘制区信息

        /// <summary>
        /// 画板区
        /// </summary>
        public Canvas Canvas { get; set; }

        /// <summary>
        /// 画板线程的绘图上下文
        /// </summary>
        public DrawingContextProxy DrawingContext { get; set; }

        /// <summary>
        /// 画板绘图区范围
        /// </summary>
        public Rect Rect { get; set; }

        #endregion

        #region Axis

        /// <summary>
        /// X坐标的基本信息
        /// </summary>
        public XAxisInfo XAxisInfo { get; private set; }

        /// <summary>
        /// Y坐标的基本信息
        /// </summary>
        public YAxisInfo YAxisInfo { get; private set; }
        #endregion

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public CanvasInfo()
        {
            // All instances start out sharing the single static DefaultColors object. Changing a
            // brush on it before cloning affects every CanvasInfo that still holds it.
            Colors = TechnicalAnalysicCanvasColor.DefaultColors;
            XAxisInfo = new XAxisInfo();
            YAxisInfo = new YAxisInfo();
        }

        public object Clone()
        {
            // MemberwiseClone copies Canvas, DrawingContext and Rect as they are, so the clone
            // draws onto the same canvas and context.
            CanvasInfo otherInfo = this.MemberwiseClone() as CanvasInfo;
            // The axis and colour objects are cloned separately so the copy can change its own
            // layout and brushes. Apart from the y-axis labels, their members are still copied shallowly.
            otherInfo.XAxisInfo = this.XAxisInfo.Clone() as XAxisInfo;
            otherInfo.YAxisInfo = this.YAxisInfo.Clone() as YAxisInfo;
            otherInfo.Colors = this.Colors.Clone() as TechnicalAnalysicCanvasColor;
            return otherInfo;
        }
    }

    /// <summary>
    /// Horizontal axis geometry. Right is derived from Left + Width, so it cannot be set directly.
    /// </summary>
    public class XAxisInfo : ICloneable
    {
        /// <summary>
        /// X轴的高度
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// X轴的左边起点
        /// </summary>
        public double Left { get; set; }

        /// <summary>
        /// X轴的长度
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// X轴的右边起点
        /// </summary>
        public double Right { get { return Left + Width; } }

        /// <summary>
        /// X轴的平均到每条数据上的长度
        /// </summary>
        public double PerWidth { get; set; }

        /// <summary>
        /// X轴所表示数据条数
        /// </summary>
        public int DataCount { get; set; }

        /// <summary>
        /// X轴所表示时间单元数
        /// </summary>
        public int UnitCount { get; set; }

        public XAxisInfo()
        {

        }

        /// <summary>
        /// A shallow copy is enough here because every member is a value type.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }

    /// <summary>
    /// Vertical axis geometry and labelling. Bottom is derived from Top + Height.
    /// </summary>
    public class YAxisInfo : ICloneable
    {
        /// <summary>
        /// Y轴的最大值
        /// </summary>
        public double MaxYValue { get; set; }

        /// <summary>
        /// Y轴的最小值
        /// </summary>
        public double MinYValue { get; set; }

        /// <summary>
        /// Y轴绘图比例
        /// </summary>
        public double DrawScale { get; set; }

        /// <summary>
        /// 数据保留小数位
        /// </summary>
        public int Scale { get; set; }

        /// <summary>
        /// Y轴参考线的数量
        /// </summary>
        public double TransPositionScale { get; set; }

        /// <summary>
        /// Y轴参考线标注
        /// </summary>
        public string ValueFormat { get; set; }

        /// <summary>
        /// Y轴参考线标注
        /// </summary>
        public System.Collections.Generic.Dictionary<int, string> Labels { get; private set; }

        /// <summary>
        /// 图表顶部一行文字需要预留的高度
        /// </summary>
        public double HeaderHeight { get; set; }

        /// <summary>
        /// 顶部需要留出的空间
        /// </summary>
        public double TopFreeSpace { get; set; }

        /// <summary>
        /// 底部需要留出的空间
        /// </summary>
        public double BottomFreeSpace { get; set; }

        /// <summary>
        /// Y周的左边起点
        /// </summary>
        public double Left { get; set; }

        /// <summary>
        /// Y轴的长度
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// Y轴的高度
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// Y轴的顶边起点
        /// </summary>
        public double Top { get; set; }

        /// <summary>
        /// Y轴的下边起点
        /// </summary>
        public double Bottom { get { return Top + Height; } }

        /// <summary>
        /// Y轴的平均到每条数据上的长度
        /// </summary>
        public double PerHeight { get; set; }

        /// <summary>
        /// Y轴所表示Y轴行数
        /// </summary>
        public int UnitCount { get; set; }

        public YAxisInfo()
        {
            // Labels is created once here and has a private setter. A MemberwiseClone of this
            // object shares the same dictionary with the original, so Clone gives the copy its own.
            this.Labels = new System.Collections.Generic.Dictionary<int, string>();
            // DrawScale starts at 1 and 2 units of space are reserved at both the top and the
            // bottom until layout code changes them.
            this.DrawScale = 1;
            this.TopFreeSpace = 2;
            this.BottomFreeSpace = 2;
        }

        public object Clone()
        {
            YAxisInfo other = this.MemberwiseClone() as YAxisInfo;
            other.Labels = new System.Collections.Generic.Dictionary<int, string>(this.Labels);
            return other;
        }
    }
}
