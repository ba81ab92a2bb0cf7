namespace Cubic.TrendAnalysis
{
    /// <summary>
    /// Custom is last. Its ordinal is 2 only while this order is kept.
    /// </summary>
    public enum AxisXMode
    {
        /// <summary>
        /// 股票
        /// </summary>
        Stock,
        /// <summary>
        /// 期货
        /// </summary>
        Future,

        /// <summary>
        /// 自定义
        /// </summary>
        Custom

    }

    public enum AxisYType
    {
        //价格轴
        Price,
        //常规轴
        Normal
    }

    /// <summary>
    /// 控制轴的位置
    /// 在Layout里使用
    /// </summary>
    public enum AxisPositionMode
    {
        /// <summary>
        /// Lower-case names. Any code that parses these names as text must match this exact case.
        /// </summary>
        absolute,
        relative
    }
}
