/*
 * Defines request message 32021. Its only own field is the 64-bit InternalAcctId, which follows
 * the base tags in this type's tag list.
 */
using System;
using System.Collections.Generic;

using QUABETRO;

namespace Protocol
{
    [System.Runtime.Serialization.DataContract(Namespace="http://hts.vendor.example/Protocol")]
    public sealed class QRYStockCustTradingFeeREQ : BusinessMessage<QRYStockCustTradingFeeREQ>
    {
        public const uint MSGCODE = 32021;

        static QRYStockCustTradingFeeREQ()
        {
            lock (Component<QRYStockCustTradingFeeREQ>.FieldTagNums.SyncRoot)
            {
                // The tags are added only while the list is empty, under its SyncRoot, so a repeat
                // fill adds nothing.
                if (Component<QRYStockCustTradingFeeREQ>.FieldTagNums.Count == 0)
                {
                    Component<QRYStockCustTradingFeeREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<QRYStockCustTradingFeeREQ>.FieldTagNums.AddRange(new List<UInt16>() {
                        FieldNumbers.InternalAcctId });
                }
            }
        }

        public QRYStockCustTradingFeeREQ()
            : base(MSGCODE)
        {
        }

        protected override object NewObject()
        {
            return new QRYStockCustTradingFeeREQ();
        }


        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=5)]
        public Int64Field InternalAcctId
        {
            // Slot 5 matches DataMember Order 5. If the slot has not been set, the cast yields
            // null.
            get { return (Int64Field)StaticFields[5]; }
            set { SetStaticFieldValue(5, value); }
        }
    }
}
