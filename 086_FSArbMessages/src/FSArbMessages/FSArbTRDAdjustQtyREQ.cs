/*
 * Defines the request message 10021003 for adjusting quantities. It carries account ids, arbitrage
 * and batch numbers, basket, exchange and future identifiers, status, buy/sell type, quantities
 * and a repeating group of per-stock order lines. Every top-level property reads and writes one
 * slot of StaticFields, numbered 5 to 18, and the static constructor appends the fourteen matching
 * tags after the base tags in the same order. The nested group holds items whose five properties
 * use slots 0 to 4; their tags are registered the same way, but without base tags. No setup call
 * is needed, because the static constructors run before first use.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace FSArbMessages
{
    /// <summary>
    /// (10021003) FSArbTRDAdjustQty 调整数量请求
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
    public sealed class FSArbTRDAdjustQtyREQ : Protocol.BusinessMessage<FSArbTRDAdjustQtyREQ>
    {
        public const UInt32 MSGCODE = 10021003u;

        /// <summary>
        /// Every property here has a DataMember Order equal to its slot number, and
        /// EmitDefaultValue = false makes the DataContract serializer skip any property whose value
        /// is its type's default.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)] public Int64Field FutureInternalAcctId { get { return (Int64Field)StaticFields[5]; } set { SetStaticFieldValue(5, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)] public Int64Field StockInternalAcctId { get { return (Int64Field)StaticFields[6]; } set { SetStaticFieldValue(6, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 7)] public Int32Field ArbitrageNo { get { return (Int32Field)StaticFields[7]; } set { SetStaticFieldValue(7, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 8)] public Int64Field BatchSerialNo { get { return (Int64Field)StaticFields[8]; } set { SetStaticFieldValue(8, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 9)] public StringField BasketId { get { return (StringField)StaticFields[9]; } set { SetStaticFieldValue(9, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 10)] public StringField BasketName { get { return (StringField)StaticFields[10]; } set { SetStaticFieldValue(10, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 11)] public CharField ExchID { get { return (CharField)StaticFields[11]; } set { SetStaticFieldValue(11, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 12)] public CharField FutureExchID { get { return (CharField)StaticFields[12]; } set { SetStaticFieldValue(12, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 13)] public StringField FutureStkID { get { return (StringField)StaticFields[13]; } set { SetStaticFieldValue(13, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 14)] public Int16Field ArbitrageStatus { get { return (Int16Field)StaticFields[14]; } set { SetStaticFieldValue(14, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 15)] public CharField BSType { get { return (CharField)StaticFields[15]; } set { SetStaticFieldValue(15, value); } }
        /// <summary>
        /// OrderQty is a 64-bit field while convertQty in the next slot is 32-bit, so values
        /// carried in convertQty must fit in Int32.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 16)] public Int64Field OrderQty { get { return (Int64Field)StaticFields[16]; } set { SetStaticFieldValue(16, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 17)] public Int32Field convertQty { get { return (Int32Field)StaticFields[17]; } set { SetStaticFieldValue(17, value); } }
        /// <summary>
        /// The group slot is assigned directly, not through SetStaticFieldValue as the scalar slots
        /// are.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 18)] public FSArbTRDAdjustQtyREQ.FSArbAdjustQtyDetails FSArbAdjustQtyDetailsGroup { get { return (FSArbTRDAdjustQtyREQ.FSArbAdjustQtyDetails)StaticFields[18]; } set { StaticFields[18] = value; } }

        [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
        public sealed class FSArbAdjustQtyDetails : Group<FSArbAdjustQtyDetails.FSArbAdjustQtyDetailsItem>
        {
            /// <summary>
            /// Shared tag: each item passes it to its base constructor too.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.FSArbAdjustQtyDetails;
            /// <summary>
            /// This static initializer creates one item, which runs the item type's static
            /// constructor; it comes after TAGNUM, so the item constructor's read of
            /// FSArbAdjustQtyDetails.TAGNUM sees the assigned value during this type's
            /// initialization.
            /// </summary>
            private static FSArbAdjustQtyDetailsItem item = new FSArbAdjustQtyDetailsItem();

            public FSArbAdjustQtyDetails() : base(TAGNUM) { }
            protected override object NewObject() { return new FSArbAdjustQtyDetails(); }

            [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
            public sealed class FSArbAdjustQtyDetailsItem : GroupItem<FSArbAdjustQtyDetailsItem>
            {
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)] public StringField RegID { get { return (StringField)StaticFields[0]; } set { SetStaticFieldValue(0, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)] public CharField ExchID { get { return (CharField)StaticFields[1]; } set { SetStaticFieldValue(1, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)] public StringField StkID { get { return (StringField)StaticFields[2]; } set { SetStaticFieldValue(2, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)] public Int64Field OrderQty { get { return (Int64Field)StaticFields[3]; } set { SetStaticFieldValue(3, value); } }
                /// <summary>
                /// OrderPrice is the only floating-point slot in an item.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)] public DoubleField OrderPrice { get { return (DoubleField)StaticFields[4]; } set { SetStaticFieldValue(4, value); } }

                static FSArbAdjustQtyDetailsItem()
                {
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            // Five tags in the order of slots 0 to 4; unlike the message, the item
                            // adds no base tags.
                            FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.RegID, FieldNumbers.ExchID, FieldNumbers.StkID, FieldNumbers.OrderQty, FieldNumbers.OrderPrice });
                        }
                    }
                }

                public FSArbAdjustQtyDetailsItem() : base(FSArbAdjustQtyDetails.TAGNUM) { }
                protected override object NewObject() { return new FSArbAdjustQtyDetailsItem(); }
            }
        }

        static FSArbTRDAdjustQtyREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                // The empty check under the SyncRoot lock keeps the list from being filled twice.
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // Fourteen tags, matching slots 5 to 18 in order; for example, BasketId is the
                    // fifth tag here and reads slot 9, since 5 + 4 = 9.
                    FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.FutureInternalAcctId, FieldNumbers.StockInternalAcctId, FieldNumbers.ArbitrageNo, FieldNumbers.BatchSerialNo, FieldNumbers.BasketId, FieldNumbers.BasketName, FieldNumbers.ExchID, FieldNumbers.FutureExchID, FieldNumbers.FutureStkID, FieldNumbers.ArbitrageStatus, FieldNumbers.BSType, FieldNumbers.OrderQty, FieldNumbers.convertQty, FieldNumbers.FSArbAdjustQtyDetails });
                }
            }
        }

        /// <summary>
        /// MSGCODE goes to the base constructor; NewObject below returns a blank instance of this
        /// type to the base class.
        /// </summary>
        public FSArbTRDAdjustQtyREQ() : base(MSGCODE) { }
        protected override object NewObject() { return new FSArbTRDAdjustQtyREQ(); }
    }
}
