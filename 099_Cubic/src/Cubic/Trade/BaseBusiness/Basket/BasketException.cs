/*
 * Exception type for basket errors; its internal constructors let only this assembly raise it,
 * though any caller can catch it.
 */
using System;

namespace Cubic.Trade.BaseBusiness.Basket
{
    /// <summary>
    /// 篮子异常。
    /// </summary>
    public class BasketException : Exception
    {
        internal BasketException() { }
        internal BasketException(string message) : base(message) { }
        internal BasketException(string message, Exception innerException) : base(message, innerException) { }
    }
}
