/*
 * Holds the reply to an order request: a success flag, batch number, optional counts, error code
 * and text, the message, and per-item details. A new instance starts not all successful with an
 * empty list.
 */
using System.Collections.Generic;
using QUABETRO;

namespace Cubic.Trade
{
    /// <summary>
    /// 委托应答明细对象
    /// </summary>
    public sealed class OrderANS
    {
        public OrderANS()
        {
            IsOrderAllSuccess = false;
            OrderANSItems = new List<OrderANSDetailItem>();
        }

        /// <summary>
        /// 表示委托是否全部成功
        /// </summary>
        public bool IsOrderAllSuccess { get; set; }

        public long BatchSerialNo { get; set; }

        public int? FailCount { get; set; }

        public int? SuccessCount { get; set; }

        public string ErrCode { get; set; }

        public string ErrMsg { get; set; }

        public IMessage OrderANSMessage { get; set; }

        /// <summary>
        /// Callers fill this list but cannot replace it.
        /// </summary>
        public List<OrderANSDetailItem> OrderANSItems { get; private set; }
    }
}
