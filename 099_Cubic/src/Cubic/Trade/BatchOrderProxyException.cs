/*
 * Public exception type that outside code can catch but only this assembly can construct.
 */
namespace Cubic.Trade
{
    using System;

    public class BatchOrderProxyException : Exception
    {
        internal BatchOrderProxyException()
        {
        }

        internal BatchOrderProxyException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the causing exception reachable through InnerException.
        /// </summary>
        internal BatchOrderProxyException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
