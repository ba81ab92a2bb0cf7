/*
 * Describes a failed request from its ResponseItem and the target service. ErrorCode and
 * ErrorMessage walk the same chain of checks, so code and text usually match. No response gives -1
 * with the timeout text, and a transport failure gives the response's own code and message. A
 * missing package or message gives -2, a server error block gives its code and text, and anything
 * else gives 0.
 */
using System;
using Protocol;
using Cubic.Connection;

namespace Cubic
{
    public class RequestException : Exception
    {
        public ResponseItem ResponseItem { get; private set; }
        public NorraBex.Service Service { get; private set; }
        public string ErrorCode
        {
            get
            {
                if (ResponseItem == null)
                {
                    return "-1";
                }
                else if (!ResponseItem.IsSuccess)
                {
                    return ResponseItem.ErrorCode.ToString();
                }
                else if (ResponseItem.Package == null || ResponseItem.Package.Message == null)
                {
                    return "-2";
                }
                else if (ResponseItem.Package.Message.ErrorMessage != null
                    && ResponseItem.Package.Message.ErrorMessage.ErrCode != null)
                {
                    // The code branch needs only ErrCode and the text branch needs only ErrMsg. A
                    // block with ErrCode set but ErrMsg null therefore reports the server's code
                    // together with the unknown-error text.
                    return ResponseItem.Package.Message.ErrorMessage.ErrCode.ToString();
                }
                else
                {
                    return "0";
                }
            }
        }
        public string ErrorMessage
        {
            get
            {
                if (ResponseItem == null)
                {
                    return "通讯超时";
                }
                else if (!ResponseItem.IsSuccess)
                {
                    return ResponseItem.ErrorMessage;
                }
                else if (ResponseItem.Package == null || ResponseItem.Package.Message == null)
                {
                    return "接收的数据包格式不正确";
                }
                else if (ResponseItem.Package.Message.ErrorMessage != null
                    && ResponseItem.Package.Message.ErrorMessage.ErrMsg != null)
                {
                    return ResponseItem.Package.Message.ErrorMessage.ErrMsg.ToString();
                }
                else
                {
                    return "未知的错误";
                }
            }
        }

        public RequestException(ResponseItem ri, NorraBex.Service service, Exception innerException = null)
            : base(string.Empty, innerException)
        {
            Service = service;
            ResponseItem = ri;
        }


        /// <summary>
        /// Built from both properties as "[code] text", while the base message stays empty.
        /// </summary>
        public override string Message
        {
            get
            {
                return string.Format("[{0}] {1}", ErrorCode, ErrorMessage);
            }
        }
    }
}
