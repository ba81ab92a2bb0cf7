namespace Cubic.Trade.BaseBusiness.Basket
{
    /// <summary>
    /// 篮子类型
    /// </summary>
    internal enum EBasketType
    {
        /// <summary>
        /// 中证200
        /// </summary>
        Exchange = (byte)'0',
        /// <summary>
        /// 券商
        /// </summary>
        Broker = (byte)'1',
        /// <summary>
        /// 客户
        /// </summary>
        Customer = (byte)'2',
    }
}
