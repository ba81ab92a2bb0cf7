/*
 * Defines a response message with a fixed message code. Its scalar fields and one repeating detail
 * group are read and written through an indexed StaticFields slot table inherited from the generic
 * message base. Static constructors register the wire tag numbers in FieldTagNums. The message's
 * own tags are added after the base tags, in the same order as its slot indexes 5 to 12. The
 * nested group carries its own group tag and item type, and each item keeps ten per-row values in
 * slots 0 to 9 with a tag list of its own.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace FSArbMessages
{
    /// <summary>
    /// (10021002) FSArbTRDTrade下单应答
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
    public sealed class FSArbTRDTradeOrderANS : Protocol.BusinessMessage<FSArbTRDTradeOrderANS>
    {
        /// <summary>
        /// The public constructor below passes this code to the base, so every instance built that
        /// way carries it.
        /// </summary>
        public const UInt32 MSGCODE = 10021002u;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)] public Int32Field ArbitrageNo { get { return (Int32Field)StaticFields[5]; } set { SetStaticFieldValue(5, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)] public Int64Field BatchSerialNo { get { return (Int64Field)StaticFields[6]; } set { SetStaticFieldValue(6, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 7)] public Int32Field SuccessCount { get { return (Int32Field)StaticFields[7]; } set { SetStaticFieldValue(7, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 8)] public Int32Field FailCount { get { return (Int32Field)StaticFields[8]; } set { SetStaticFieldValue(8, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 9)] public Int16Field StkBuyStatus { get { return (Int16Field)StaticFields[9]; } set { SetStaticFieldValue(9, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 10)] public Int16Field StkSellStatus { get { return (Int16Field)StaticFields[10]; } set { SetStaticFieldValue(10, value); } }
        /// <summary>
        /// Unlike the scalar fields, the group setter stores the group object straight into slot 11
        /// rather than calling SetStaticFieldValue. The getter casts whatever is in that slot back
        /// to the nested group type, so a non-null object of another type there would throw
        /// InvalidCastException.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 11)] public FSArbTRDTradeOrderANS.FSArbTradeOrderANSDetails FSArbTradeOrderANSDetailsGroup { get { return (FSArbTRDTradeOrderANS.FSArbTradeOrderANSDetails)StaticFields[11]; } set { StaticFields[11] = value; } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 12)] public Int64Field CloseBeginTime { get { return (Int64Field)StaticFields[12]; } set { SetStaticFieldValue(12, value); } }

        [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
        public sealed class FSArbTradeOrderANSDetails : Group<FSArbTradeOrderANSDetails.FSArbTradeOrderANSDetailsItem>
        {
            /// <summary>
            /// Item constructors read this tag. It is declared before the static item field, and
            /// static field initializers run in textual order, so the tag already holds its value
            /// when that item is built.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.FSArbTradeOrderANSDetails;
            /// <summary>
            /// Building this instance during type initialization runs the item type's static
            /// constructor, which fills the item tag list.
            /// </summary>
            private static FSArbTradeOrderANSDetailsItem item = new FSArbTradeOrderANSDetailsItem();

            public FSArbTradeOrderANSDetails() : base(TAGNUM) { }
            protected override object NewObject() { return new FSArbTradeOrderANSDetails(); }

            [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
            public sealed class FSArbTradeOrderANSDetailsItem : GroupItem<FSArbTradeOrderANSDetailsItem>
            {
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)] public Int64Field SerialNo { get { return (Int64Field)StaticFields[0]; } set { SetStaticFieldValue(0, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)] public Int64Field InternalAcctId { get { return (Int64Field)StaticFields[1]; } set { SetStaticFieldValue(1, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)] public StringField RegID { get { return (StringField)StaticFields[2]; } set { SetStaticFieldValue(2, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)] public CharField ExchID { get { return (CharField)StaticFields[3]; } set { SetStaticFieldValue(3, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)] public StringField StkID { get { return (StringField)StaticFields[4]; } set { SetStaticFieldValue(4, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)] public CharField BSType { get { return (CharField)StaticFields[5]; } set { SetStaticFieldValue(5, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)] public Int64Field OrderQty { get { return (Int64Field)StaticFields[6]; } set { SetStaticFieldValue(6, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 7)] public DoubleField OrderPrice { get { return (DoubleField)StaticFields[7]; } set { SetStaticFieldValue(7, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 8)] public Int64Field OrderTime { get { return (Int64Field)StaticFields[8]; } set { SetStaticFieldValue(8, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 9)] public StringField ErrCode { get { return (StringField)StaticFields[9]; } set { SetStaticFieldValue(9, value); } }

                static FSArbTradeOrderANSDetailsItem()
                {
                    // The lock and the empty check mean the list is filled only while it has no
                    // entries, so a list that is already filled gets no duplicate tags.
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            // Ten tags in slot order: SerialNo matches slot 0, and ErrCode, the
                            // tenth entry, matches slot 9.
                            FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.SerialNo, FieldNumbers.InternalAcctId, FieldNumbers.RegID, FieldNumbers.ExchID, FieldNumbers.StkID, FieldNumbers.BSType, FieldNumbers.OrderQty, FieldNumbers.OrderPrice, FieldNumbers.OrderTime, FieldNumbers.ErrCode });
                        }
                    }
                }

                /// <summary>
                /// Items are tagged with the enclosing group's tag, not with a tag of their own.
                /// </summary>
                public FSArbTradeOrderANSDetailsItem() : base(FSArbTradeOrderANSDetails.TAGNUM) { }
                protected override object NewObject() { return new FSArbTradeOrderANSDetailsItem(); }
            }
        }

        static FSArbTRDTradeOrderANS()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    // Base tags go in first, and the message's own tags follow them, matching
                    // property slot indexes that begin at 5 for this type.
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // Eight tags for slots 5 to 12 in property order. The group tag is the seventh
                    // entry, matching slot 11 between StkSellStatus and CloseBeginTime.
                    FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.ArbitrageNo, FieldNumbers.BatchSerialNo, FieldNumbers.SuccessCount, FieldNumbers.FailCount, FieldNumbers.StkBuyStatus, FieldNumbers.StkSellStatus, FieldNumbers.FSArbTradeOrderANSDetails, FieldNumbers.CloseBeginTime });
                }
            }
        }

        public FSArbTRDTradeOrderANS() : base(MSGCODE) { }
        /// <summary>
        /// Gives the generic base a new empty instance of this concrete type.
        /// </summary>
        protected override object NewObject() { return new FSArbTRDTradeOrderANS(); }
    }
}
