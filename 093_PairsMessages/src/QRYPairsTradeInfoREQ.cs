/*
 * Defines the pairs-trade information query request, a message with no fields of its own beyond
 * those the BusinessMessage base supplies.
 */
using System;
using System.Collections.Generic;
using QUABETRO;
using Protocol;

namespace PairsMessages
{
    /// <summary>
    /// (10036001) 配对交易信息查询请求
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = Constant.NAMESPACE)]
    public sealed class QRYPairsTradeInfoREQ : Protocol.BusinessMessage<QRYPairsTradeInfoREQ>
    {
        public const UInt32 MSGCODE = 10036001u;

        static QRYPairsTradeInfoREQ()
        {
            // Only the base field tags go into the tag list, once, under its lock and while the
            // list is empty.
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                }
            }
        }

        public QRYPairsTradeInfoREQ() : base(MSGCODE) { }
        protected override object NewObject() { return new QRYPairsTradeInfoREQ(); }
    }
}
