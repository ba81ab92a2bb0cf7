using System;

namespace Cubic.Server
{
    /// <summary>
    /// 行情订阅请求消息。
    /// </summary>
    public class QuotationSubscribeREQ : MessageBase
    {
        /// <summary>
        /// 消息号 1008:行情订阅
        /// </summary>
        public const UInt32 MSGCODE = 1008;

        /// <summary>
        /// 订阅标志
        /// </summary>
        /// <remarks>
        /// 0：订阅消息，行情消息 1:取消订阅 110:订阅消息，不需要取行情消息
        /// </remarks>
        public int SubscribeFlag { get; set; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        /// <remarks>
        /// 0:默认 1: 上海 2：深圳 3：中金的SSE现货市场 4：中金的CF期货市场
        /// </remarks>
        public Char ExchId { get; set; }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string StkId { get; set; }

        /// <summary>
        /// 请求行情类型
        /// </summary>
        /// <remarks>
        /// 0:快照请求（1001 和 1002处理）1:逐笔（1003处理）39:量价委托队列（1009,1010处理）
        /// </remarks>
        public char QuotType { get; set; }

        /// <summary>
        /// Code 1008. SubscribeFlag 0 subscribes with quote data, 1 unsubscribes, and 110
        /// subscribes without quote data.
        /// </summary>
        public QuotationSubscribeREQ()
            : base(MSGCODE)
        {
        }
    }
}
