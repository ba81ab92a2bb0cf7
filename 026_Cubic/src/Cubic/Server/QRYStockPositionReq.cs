using System;

namespace Cubic.Server
{
    /// <summary>
    /// Code 2013 requests the stock positions of one account. The reply is QRYStockPositionAns.
    /// </summary>
    public class QRYStockPositionReq : MessageBase
    {
        /// <summary>
        /// 消息号 2013:账户股票持仓查询请求
        /// </summary>
        public const UInt32 MSGCODE = 2013;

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
        /// The MsgCode is fixed at 2013.
        /// </summary>
        public QRYStockPositionReq()
            : base(MSGCODE)
        {
        }
    }
}
