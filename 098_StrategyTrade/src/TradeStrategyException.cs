/*
 * Exception type for strategy trading, adding no members beyond the base constructors.
 */
using System;

namespace StrategyTrade
{
    public class TradeStrategyException : System.Exception 
    {
        public TradeStrategyException()
        {
        }

        public TradeStrategyException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Internal, so only this assembly can wrap an inner exception.
        /// </summary>
        internal TradeStrategyException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

    }
}
