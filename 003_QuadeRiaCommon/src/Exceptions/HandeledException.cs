/*
 * Declares an exception whose only constructor forwards a message and inner exception to
 * Exception.
 */
using System;

namespace QuadeRia.Common.Exceptions
{
    public class HandeledException : Exception
    {
        public HandeledException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
