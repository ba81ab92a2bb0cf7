/*
 * Exception type with internal constructors, so only its own assembly can raise it while any
 * caller may catch it.
 */
namespace TradeDay
{
    using System;

    public class TradeDayException : Exception
    {
        internal TradeDayException()
        {
        }

        internal TradeDayException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Keeps the underlying failure as InnerException.
        /// </summary>
        internal TradeDayException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
