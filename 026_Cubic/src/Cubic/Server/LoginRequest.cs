using System;

namespace Cubic.Server
{
    /// <summary>
    /// 登入 
    /// </summary>
    public class LoginRequest : Cubic.Server.MessageBase
    {
        /// <summary>
        /// 消息号 1:登入
        /// </summary>
        public const UInt32 MSGCODE = 1;

        /// <summary>
        /// 登入账户
        /// </summary>
        public string LoginID { get; set; }
        
        /// <summary>
        /// 登入密码
        /// </summary> 
        public string LoginPwd { get; set; }
        
        /// <summary>
        /// The MSGCODE of 1 is what Messages.Parse switches on to deserialize this type.
        /// </summary>
        public LoginRequest()
        :base(MSGCODE)
        {
        }
    }
}
