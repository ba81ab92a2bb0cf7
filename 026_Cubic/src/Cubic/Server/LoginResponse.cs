using System;

namespace Cubic.Server
{
    /// <summary>
    /// 登入响应消息。
    /// </summary>
    public class LoginResponse : MessageBase
    {
        /// <summary>
        /// 消息号 2:登入应答
        /// </summary>
        public const UInt32 MSGCODE = 2;
        /// <summary>
        /// Code 2 is the reply to LoginRequest.
        /// </summary>
        public LoginResponse()
        :base(MSGCODE)
        {
        }
    }
}
