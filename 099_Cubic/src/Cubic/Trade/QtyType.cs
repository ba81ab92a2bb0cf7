namespace Cubic.Trade
{
    /// <summary>
    /// Rounding rule applied to an order quantity; Ceiling is the default value.
    /// </summary>
    public enum QtyType
    {
        /// <summary>
        /// 向上取整
        /// </summary>
        Ceiling=0,
        /// <summary>
        /// 向下取整
        /// </summary>
        Floor,
        /// <summary>
        /// 四舍五入
        /// </summary>
        Round,
        /// <summary>
        /// 按股(不取整)
        /// </summary>
        Share
    }
}
