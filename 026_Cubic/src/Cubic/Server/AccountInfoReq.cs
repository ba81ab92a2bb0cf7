using System;

namespace Cubic.Server
{
    /// <summary>
    /// 账户资金查询请求
    /// </summary>
    public class AccountInfoReq : MessageBase
    {
        /// <summary>
        /// 消息号 2011:账户资金查询请求
        /// </summary>
        public const UInt32 MSGCODE = 2011;

        /// <summary>
        /// 资金账户
        /// </summary>
        /// <remarks>
        /// 例如：01234567
        /// </remarks>
        public string AcctId { get; set; }
        /// <summary>
        /// 账户属性
        /// </summary>
        /// <remarks>
        /// 0：投机 1：套期保值 2：套利
        /// </remarks>
        public Char AcctAttribute { get; set; }

        /// <summary>
        /// Code 2011. The reply is AccountInfoAns.
        /// </summary>
        public AccountInfoReq()
            : base(MSGCODE)
        {
        }
    }
}
