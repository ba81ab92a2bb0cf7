using System.Windows;
using Cubic.Quotation;



namespace Cubic.TrendAnalysis.DataInfos
{
    /// <summary>
    /// 数据信息
    /// </summary>
    public interface DInfo
    {
        /// <summary>
        /// 初始化
        /// </summary>
        void InitInfo();
        /// <summary>
        /// 总高度像素数
        /// </summary>
        double Height { get; }
        /// <summary>
        /// canvs里Left位置
        /// </summary>
        double Left { get; }
        /// <summary>
        /// canvs里的Right位置
        /// </summary>
        double Right { get; }
        /// <summary>
        /// x轴单位宽度
        /// </summary>
        double XAxisWidth { get; }
        /// <summary>
        /// 总宽度像素数
        /// </summary>
        double Width { get; }
        /// <summary>
        /// 每天的总点数 
        /// </summary>
        int MinutePerday { get; }
    }
}
