using System;

namespace Cubic.Server
{
    /// <summary>
    /// 委托订阅请求消息。
    /// </summary>
    public class TradeOrderSubscribeREQ : MessageBase
    {
        /// <summary>
        /// 消息号 2003:委托订阅
        /// </summary>
        public const UInt32 MSGCODE = 2003;

        /// <summary>
        /// 批次流水号
        /// </summary>
        public Int64 BatchSerialNo { get; set; }

        /// <summary>
        /// Code 2003 subscribes to updates for one order batch.
        /// </summary>
        public TradeOrderSubscribeREQ()
            : base(MSGCODE)
        {
        }
    }
}
