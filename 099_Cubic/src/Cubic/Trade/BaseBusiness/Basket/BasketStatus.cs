namespace Cubic.Trade.BaseBusiness.Basket
{
    /// <summary>
    /// 篮子状态
    /// </summary>
    internal enum BasketStatus
    {
        /// <summary>
        /// 新建
        /// </summary>
        New = (byte)'0',
        /// <summary>
        /// 下单执行 从控制台点击执行按钮
        /// </summary>
        Execute = (byte)'1',
        /// <summary>
        /// 全成
        /// </summary>
        FullFill = (byte)'2',
        /// <summary>
        /// 下单失败:部分执行成功(指存在部分成功部分失败的下单，如拆单)，或者成功下单，但所有执行都未成功
        /// </summary>
        OrderFail = (byte)'3',
        /// <summary>
        /// 下单成功完成 指下单全部成功
        /// </summary>
        OrderFinished = (byte)'4',
        /// <summary>
        /// 回报完成
        /// </summary>
        WithDrawFinished = (byte)'5'
    }
}
