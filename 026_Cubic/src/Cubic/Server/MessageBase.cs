using System;

namespace Cubic.Server
{
    /// <summary>
    /// 客户监控发送的消息类。
    /// </summary>
    public class MessageBase
    {
        #region members
        /// <summary>
        /// 消息代码
        /// </summary>
        public UInt32 MsgCode { get; set; }

        /// <summary>
        /// 请求流水，用于追踪
        /// </summary>
        public Int64 RequestID { get; set; }

        /// <summary>
        /// 失败响应
        /// </summary>
        public ErrorMessage ErrorMessage { get; set; }
        #endregion

        /// <summary>
        /// Each subclass passes its own MSGCODE constant, so the code matches the type from
        /// construction on.
        /// </summary>
        public MessageBase(UInt32 msgCode)
        {
            MsgCode = msgCode;
        }
    }

    /// <summary>
    /// 通用响应类消息。
    /// </summary>
    public class CommonResponse : MessageBase
    {
        /// <summary>
        /// 消息号 0:通用响应;
        /// </summary>
        public const UInt32 MSGCODE = 0;
        /// <summary>
        /// Code 0 marks a generic response.
        /// </summary>
        public CommonResponse()
        :base(MSGCODE)
        {
        }
    }

}
