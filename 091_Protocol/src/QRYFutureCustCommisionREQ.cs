/*
 * Defines request message 32015. Its only own field is the 64-bit InternalAcctId, which is
 * appended after the base tags in this type's tag list.
 */
using System;
using System.Collections.Generic;

using QUABETRO;

namespace Protocol
{
    [System.Runtime.Serialization.DataContract(Namespace="http://hts.vendor.example/Protocol")]
    public sealed class QRYFutureCustCommisionREQ : BusinessMessage<QRYFutureCustCommisionREQ>
    {
        public const uint MSGCODE = 32015;

        static QRYFutureCustCommisionREQ()
        {
            lock (Component<QRYFutureCustCommisionREQ>.FieldTagNums.SyncRoot)
            {
                // The list is filled only while empty, under its SyncRoot, so InternalAcctId is
                // not appended twice.
                if (Component<QRYFutureCustCommisionREQ>.FieldTagNums.Count == 0)
                {
                    Component<QRYFutureCustCommisionREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<QRYFutureCustCommisionREQ>.FieldTagNums.AddRange(new List<UInt16>() {
                        FieldNumbers.InternalAcctId });
                }
            }
        }

        public QRYFutureCustCommisionREQ()
            : base(MSGCODE)
        {
        }

        protected override object NewObject()
        {
            return new QRYFutureCustCommisionREQ();
        }


        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=5)]
        public Int64Field InternalAcctId
        {
            // Uses slot 5, the same number as the DataMember Order. If the slot is unset, the cast
            // returns null.
            get { return (Int64Field)StaticFields[5]; }
            set { SetStaticFieldValue(5, value); }
        }
    }
}
