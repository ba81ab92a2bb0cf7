using System;

namespace Cubic.Server
{
    /// <summary>
    /// 委托删除请求消息。
    /// </summary>
    public class TradeCancelOrderREQ : MessageBase
    {
        /// <summary>
        /// 消息号 2004:委托取消
        /// </summary>
        public const UInt32 MSGCODE = 2004;

        /// <summary>
        /// 批次流水号
        /// </summary>
        public Int64 BatchSerialNo { get; set; }

        /// <summary>
        /// 买卖标志
        /// </summary>
        /// <remarks>
        /// 1：买 2：卖
        /// </remarks>
        public Char BSFlag { get; set; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        /// <remarks>
        /// 1: 上海 2：深圳 3：中金的SSE现货市场 4：中金的CF期货市场
        /// </remarks>
        public Char ExchId { get; set; }
        /// <summary>
        /// 证券代码
        /// </summary>
        public string StkId { get; set; }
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
        /// Code 2004. It cancels by batch serial number together with the side, security and
        /// account.
        /// </summary>
        public TradeCancelOrderREQ()
            : base(MSGCODE)
        {
        }
    }
}
