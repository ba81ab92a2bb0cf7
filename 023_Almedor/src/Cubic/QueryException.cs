/*
 * Exception that carries a separate code and message; its Message always reads "[code] message",
 * so code "E1" with text "failed" gives "[E1] failed", and the base message stays empty.
 */
using System;
using Protocol;
using Cubic.Connection;

namespace Cubic
{
    public class QueryException : Exception
    {
        public string ErrorCode { get; private set; }
        public string ErrorMessage { get; private set; }

        public QueryException(string errCode, string errMessage, Exception innerException = null)
            : base(string.Empty, innerException)
        {
            ErrorCode = errCode;
            ErrorMessage = errMessage;
        }

        public override string Message
        {
            get
            {
                return string.Format("[{0}] {1}", ErrorCode, ErrorMessage);
            }
        }
    }
}
