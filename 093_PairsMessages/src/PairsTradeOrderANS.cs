/*
 * Defines the pairs-trade order answer message: seven top-level fields plus a repeating detail
 * group whose items each carry twelve per-order fields. Each property reads or writes one numbered
 * slot of the base class's StaticFields, and the static constructors fill the matching tag lists
 * in the same order as the properties, with base tags first for the message. The group's static
 * item field makes the item type initialize, and each class supplies NewObject to produce a fresh
 * empty instance of its own exact type.
 */
using System;
using System.Collections.Generic;
using QUABETRO;
using Protocol;

namespace PairsMessages
{
    /// <summary>
    /// (10031002) 配对交易下单应答
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = Constant.NAMESPACE)]
    public sealed class PairsTradeOrderANS : Protocol.BusinessMessage<PairsTradeOrderANS>
    {
        /// <summary>
        /// The parameterless constructor hands this code to the base, so every instance is built
        /// with it.
        /// </summary>
        public const UInt32 MSGCODE = 10031002u;

        /// <summary>
        /// Slot index, DataMember Order and position among the tags appended in the static
        /// constructor agree for each of slots 5 to 11; keep all three in step when adding or
        /// moving a field.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)] public Int32Field ArbitrageNo { get { return (Int32Field)StaticFields[5]; } set { SetStaticFieldValue(5, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)] public Int64Field BatchSerialNo { get { return (Int64Field)StaticFields[6]; } set { SetStaticFieldValue(6, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 7)] public Int32Field SuccessCount { get { return (Int32Field)StaticFields[7]; } set { SetStaticFieldValue(7, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 8)] public Int32Field FailCount { get { return (Int32Field)StaticFields[8]; } set { SetStaticFieldValue(8, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 9)] public Int64Field CreateTime { get { return (Int64Field)StaticFields[9]; } set { SetStaticFieldValue(9, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 10)] public Int64Field CloseBeginTime { get { return (Int64Field)StaticFields[10]; } set { SetStaticFieldValue(10, value); } }
        /// <summary>
        /// The detail group is assigned straight into slot 11, whereas the scalar fields go through
        /// SetStaticFieldValue.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 11)] public PairsTradeOrderANS.ParisTradeOrderANSDetails ParisTradeOrderANSDetailsGroup { get { return (PairsTradeOrderANS.ParisTradeOrderANSDetails)StaticFields[11]; } set { StaticFields[11] = value; } }

        /// <summary>
        /// Repeating detail group: the Group base is built with this group's tag and holds
        /// ParisTradeOrderANSDetailsItem elements.
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute(Namespace = Constant.NAMESPACE)]
        public sealed class ParisTradeOrderANSDetails : Group<ParisTradeOrderANSDetails.ParisTradeOrderANSDetailsItem>
        {
            public static readonly Tag TAGNUM = FieldNumbers.ParisTradeOrderANSDetails;
            /// <summary>
            /// Creating one item while this type initializes runs the item's static constructor,
            /// and the group constructor reads TAGNUM from the same initializer, so the item's tag
            /// list is filled before any group is built.
            /// </summary>
            private static ParisTradeOrderANSDetailsItem item = new ParisTradeOrderANSDetailsItem();

            public ParisTradeOrderANSDetails() : base(TAGNUM) { }
            protected override object NewObject() { return new ParisTradeOrderANSDetails(); }

            /// <summary>
            /// One order row; its constructor passes the enclosing group's TAGNUM rather than a tag
            /// of its own, so each item is tied to this group.
            /// </summary>
            [System.Runtime.Serialization.DataContractAttribute(Namespace = Constant.NAMESPACE)]
            public sealed class ParisTradeOrderANSDetailsItem : GroupItem<ParisTradeOrderANSDetailsItem>
            {
                /// <summary>
                /// Item slots start at 0 because the item's tag list holds only its own twelve
                /// tags, with no base tags in front.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)] public Int64Field SerialNo { get { return (Int64Field)StaticFields[0]; } set { SetStaticFieldValue(0, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)] public Int64Field InternalAcctId { get { return (Int64Field)StaticFields[1]; } set { SetStaticFieldValue(1, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)] public StringField RegID { get { return (StringField)StaticFields[2]; } set { SetStaticFieldValue(2, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)] public CharField ExchID { get { return (CharField)StaticFields[3]; } set { SetStaticFieldValue(3, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)] public StringField StkID { get { return (StringField)StaticFields[4]; } set { SetStaticFieldValue(4, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)] public CharField BSType { get { return (CharField)StaticFields[5]; } set { SetStaticFieldValue(5, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)] public Int64Field OrderQty { get { return (Int64Field)StaticFields[6]; } set { SetStaticFieldValue(6, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 7)] public DoubleField OrderPrice { get { return (DoubleField)StaticFields[7]; } set { SetStaticFieldValue(7, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 8)] public CharField MktOrderFlag { get { return (CharField)StaticFields[8]; } set { SetStaticFieldValue(8, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 9)] public Int64Field OrderTime { get { return (Int64Field)StaticFields[9]; } set { SetStaticFieldValue(9, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 10)] public StringField ErrCode { get { return (StringField)StaticFields[10]; } set { SetStaticFieldValue(10, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 11)] public StringField ErrMsg { get { return (StringField)StaticFields[11]; } set { SetStaticFieldValue(11, value); } }

                static ParisTradeOrderANSDetailsItem()
                {
                    // Fills the item's tag list under its SyncRoot lock and only while it is
                    // empty, in slot order 0 to 11, so a list that already holds tags is left
                    // unchanged.
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.SerialNo, FieldNumbers.InternalAcctId, FieldNumbers.RegID, FieldNumbers.ExchID, FieldNumbers.StkID, FieldNumbers.BSType, FieldNumbers.OrderQty, FieldNumbers.OrderPrice, FieldNumbers.MktOrderFlag, FieldNumbers.OrderTime, FieldNumbers.ErrCode, FieldNumbers.ErrMsg });
                        }
                    }
                }

                public ParisTradeOrderANSDetailsItem() : base(ParisTradeOrderANSDetails.TAGNUM) { }
                protected override object NewObject() { return new ParisTradeOrderANSDetailsItem(); }
            }
        }

        /// <summary>
        /// Base field tags go in first, then the seven tags for slots 5 to 11 in order; the Count
        /// check means a list already filled is not appended to a second time.
        /// </summary>
        static PairsTradeOrderANS()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.ArbitrageNo, FieldNumbers.BatchSerialNo, FieldNumbers.SuccessCount, FieldNumbers.FailCount, FieldNumbers.CreateTime, FieldNumbers.CloseBeginTime, FieldNumbers.ParisTradeOrderANSDetails });
                }
            }
        }

        public PairsTradeOrderANS() : base(MSGCODE) { }
        /// <summary>
        /// Returns a new empty message of this exact type for the base class's NewObject hook.
        /// </summary>
        protected override object NewObject() { return new PairsTradeOrderANS(); }
    }
}
