/*
 * Wraps a failed subscription response as an exception whose code and text are read from a
 * ResponseItem at the time they are asked for. ErrorCode and ErrorMessage walk the same chain of
 * checks, and Message joins them into one string.
 */
using System;
using Cubic.Connection;

namespace Cubic.Quotation
{
    public class SubscribeException:Exception
    {
        public ResponseItem ResponseItem { get; private set; }

        /// <summary>
        /// Checks run in order: no response gives "-1", a transport failure gives its own code, a
        /// missing package or message gives "-2", a server error code is passed on, and anything
        /// else gives "0".
        /// </summary>
        public string ErrorCode
        {
            get
            {
                if (ResponseItem == null) return "-1";
                if (!ResponseItem.IsSuccess)
                    return ResponseItem.ErrorCode.ToString();
                else if (ResponseItem.Package == null || ResponseItem.Package.Message == null)
                    return "-2"; //数据包格式不正确
                else if (ResponseItem.Package.Message.ErrorMessage != null && ResponseItem.Package.Message.ErrorMessage.ErrCode != null)
                    return ResponseItem.Package.Message.ErrorMessage.ErrCode;
                else
                    return "0"; //成功

            }
        }
        /// <summary>
        /// Follows the same branch order as ErrorCode, so each code pairs with its matching text.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                if (ResponseItem == null)
                    return "通讯超时";
                if (!ResponseItem.IsSuccess)
                    return ResponseItem.ErrorMessage;
                else if (ResponseItem.Package == null || ResponseItem.Package.Message == null)
                    return "接收的数据包格式不正确"; //数据包格式不正确
                else if (ResponseItem.Package.Message.ErrorMessage != null && ResponseItem.Package.Message.ErrorMessage.ErrMsg != null)
                    return ResponseItem.Package.Message.ErrorMessage.ErrMsg.ToString();
                else
                    return "未知的错误";

            }
        }
        public SubscribeException(ResponseItem ri, Exception innerException = null)
            : base(string.Empty, innerException)
        {
            ResponseItem = ri;
        }

        public SubscribeException(string message, Exception innerException = null)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// A response with no package reads as "[-2]" followed by the malformed-package text.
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
