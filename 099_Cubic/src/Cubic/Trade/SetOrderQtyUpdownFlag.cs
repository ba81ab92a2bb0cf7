namespace Cubic.Trade
{
    /// <summary>
    /// Direction for adjusting an order quantity, either up or down.
    /// </summary>
    public enum SetOrderQtyUpdownFlag
    {
        /// <summary>
        /// 上调
        /// </summary>
        UP=0,
        /// <summary>
        /// 下调
        /// </summary>
        Down=1
    }
}
