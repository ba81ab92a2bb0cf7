using System;
using System.Collections.Generic;

namespace Cubic.Server
{
    /// <summary>
    /// 委托指令批复应答消息。
    /// </summary>
    public class TradeOrderANS : MessageBase
    {
        /// <summary>
        /// 消息号 2002:股指委托批复应答
        /// </summary>
        public const UInt32 MSGCODE = 2002;

        /// <summary>
        /// 批次流水号
        /// </summary>
        public Int64 BatchSerialNo { get; set; }

        /// <summary>
        /// Holds one entry per order in the batch, each carrying its own error code and fill
        /// figures.
        /// </summary>
        public List<OrderItemANS> OrderItems { get; set; }

        /// <summary>
        /// The MsgCode is fixed at 2002.
        /// </summary>
        public TradeOrderANS()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// ErrCode and ErrMsg are plain strings here rather than an ErrorMessage, so each order
        /// reports its own result.
        /// </summary>
        public class OrderItemANS
        {
            /// <summary>
            /// 委托流水号
            /// </summary>
            public Int64 SerialNo { get; set; }
            /// <summary>
            /// 委托数量
            /// </summary>
            public Int64 OrderQty { get; set; }

            /// <summary>
            /// Per-order result code.
            /// </summary>
            public string ErrCode { get; set; }

            /// <summary>
            /// Text that goes with ErrCode.
            /// </summary>
            public string ErrMsg { get; set; }
            /// <summary>
            /// 成功数量
            /// </summary>
            public Int64 KnockQty { get; set; }
            /// <summary>
            /// 成功金额
            /// </summary>
            public Double KnockAmt { get; set; }

            /// <summary>
            /// 均价
            /// </summary>
            public Double KnockAvgPrice { get; set; }
        }
    }
}
