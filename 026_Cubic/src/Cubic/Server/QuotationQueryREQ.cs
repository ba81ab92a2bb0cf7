using System;

namespace Cubic.Server
{
    /// <summary>
    /// 行情查询请求消息。
    /// </summary>
    /// <remarks>
    /// 通过行情查询请求消息，可以获取逐笔、快照和委托队列消息。
    /// </remarks>
    public class QuotationQueryREQ : MessageBase
    {
        /// <summary>
        /// 消息号 1000:行情快照查询请求
        /// </summary>
        public const UInt32 MSGCODE = 1000;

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
        /// Code 1000. The QuotType value selects which response messages follow: 1001/1002, 1003,
        /// or 1009/1010.
        /// </summary>
        public QuotationQueryREQ()
            : base(MSGCODE)
        {
        }
    }
}
