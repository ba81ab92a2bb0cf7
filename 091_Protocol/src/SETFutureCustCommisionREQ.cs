/*
 * Defines request message 32017, which carries one set of futures commission values directly on
 * the message rather than in a group. It holds the account id, then the ten fields that open an
 * AcctCommisionInfo item, ExchID through DeliveryFee, with the same field types, and finally an
 * UpdateFlag. The static constructor appends these twelve tags after the base tags, once and under
 * a lock. The properties use slots 5 to 16 in the same order as the tags.
 */
using System;
using System.Collections.Generic;

using QUABETRO;

namespace Protocol
{
    [System.Runtime.Serialization.DataContract(Namespace="http://hts.vendor.example/Protocol")]
    public sealed class SETFutureCustCommisionREQ : BusinessMessage<SETFutureCustCommisionREQ>
    {
        /// <summary>
        /// Message code 32017, next after the futures commission answer's 32016.
        /// </summary>
        public const uint MSGCODE = 32017;

        static SETFutureCustCommisionREQ()
        {
            // Per-type tag list; the lock and the empty check make sure the twelve tags are
            // appended only once.
            lock (Component<SETFutureCustCommisionREQ>.FieldTagNums.SyncRoot)
            {
                if (Component<SETFutureCustCommisionREQ>.FieldTagNums.Count == 0)
                {
                    Component<SETFutureCustCommisionREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // Same order as the slot indexes below: InternalAcctId at 5, ExchID at 6, and
                    // so on up to UpdateFlag at 16.
                    Component<SETFutureCustCommisionREQ>.FieldTagNums.AddRange(new List<UInt16>() {
                        FieldNumbers.InternalAcctId,
                        FieldNumbers.ExchID,
                        FieldNumbers.F_productId,
                        FieldNumbers.sortSerial,
                        FieldNumbers.FeeType,
                        FieldNumbers.OpenCloseRate,
                        FieldNumbers.OpenCloseFee,
                        FieldNumbers.CloseTodayRate,
                        FieldNumbers.CloseTodayFee,
                        FieldNumbers.DeliveryRate,
                        FieldNumbers.DeliveryFee,
                        FieldNumbers.UpdateFlag });
                }
            }
        }

        public SETFutureCustCommisionREQ()
            : base(MSGCODE)
        {
        }

        protected override object NewObject()
        {
            return new SETFutureCustCommisionREQ();
        }


        /// <summary>
        /// First of this message's own slots, 5, right after the base fields.
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=5)]
        public Int64Field InternalAcctId
        {
            get { return (Int64Field)StaticFields[5]; }
            set { SetStaticFieldValue(5, value); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=6)]
        public CharField ExchID
        {
            get { return (CharField)StaticFields[6]; }
            set { SetStaticFieldValue(6, value); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=7)]
        public StringField F_productId
        {
            get { return (StringField)StaticFields[7]; }
            set { SetStaticFieldValue(7, value); }
        }

        /// <summary>
        /// Int32Field here, the same type as sortSerial in the answer item.
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=8)]
        public Int32Field sortSerial
        {
            get { return (Int32Field)StaticFields[8]; }
            set { SetStaticFieldValue(8, value); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=9)]
        public CharField FeeType
        {
            get { return (CharField)StaticFields[9]; }
            set { SetStaticFieldValue(9, value); }
        }

        /// <summary>
        /// Slots 10 to 15 hold the six DoubleField rate and fee values, paired as rate then fee.
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=10)]
        public DoubleField OpenCloseRate
        {
            get { return (DoubleField)StaticFields[10]; }
            set { SetStaticFieldValue(10, value); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=11)]
        public DoubleField OpenCloseFee
        {
            get { return (DoubleField)StaticFields[11]; }
            set { SetStaticFieldValue(11, value); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=12)]
        public DoubleField CloseTodayRate
        {
            get { return (DoubleField)StaticFields[12]; }
            set { SetStaticFieldValue(12, value); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=13)]
        public DoubleField CloseTodayFee
        {
            get { return (DoubleField)StaticFields[13]; }
            set { SetStaticFieldValue(13, value); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=14)]
        public DoubleField DeliveryRate
        {
            get { return (DoubleField)StaticFields[14]; }
            set { SetStaticFieldValue(14, value); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=15)]
        public DoubleField DeliveryFee
        {
            get { return (DoubleField)StaticFields[15]; }
            set { SetStaticFieldValue(15, value); }
        }

        /// <summary>
        /// Last slot, 16. UpdateFlag and InternalAcctId are the two fields here that the answer
        /// item does not carry.
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=16)]
        public CharField UpdateFlag
        {
            get { return (CharField)StaticFields[16]; }
            set { SetStaticFieldValue(16, value); }
        }
    }
}
