/*
 * Defines a reply message for a batch of trade orders: batch-level counts and serial number, plus
 * a repeating group with one entry per order. Static constructors build each type's tag list once.
 * The message list is the base tags followed by BatchSerialNo, FailCount, SuccessCount and the
 * group tag. The entry list has twenty-four tags whose positions 0 to 23 match the entry property
 * slots and DataMember Order values. Properties read and write inherited StaticFields slots by
 * fixed index and cast the stored object to the declared field type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class TRDTradeOrderANS : BusinessMessage<TRDTradeOrderANS>
    {
        /// <summary>
        /// The code of this message; the constructor passes it to the base.
        /// </summary>
        public const UInt32 MSGCODE = 40002;
        /// <summary>
        /// Runs once for this closed type and fills its tag list only if it is empty. This keeps
        /// the tag order equal to the slot order used by the properties below.
        /// </summary>
        static TRDTradeOrderANS()
        {
            // The lock on SyncRoot keeps a concurrent filler of the same list from interleaving
            // tags with this one.
            lock (Component<Protocol.TRDTradeOrderANS>.FieldTagNums.SyncRoot)
            {
                if (Component<Protocol.TRDTradeOrderANS>.FieldTagNums.Count == 0)
                {
                    // Base tags first; the four tags appended next line up with slots 5, 6, 7 and
                    // 8 in the order BatchSerialNo, FailCount, SuccessCount, group.
                    Component<Protocol.TRDTradeOrderANS>.FieldTagNums.AddRange(BusinessMessage<Protocol.TRDTradeOrderANS>.GetBaseFieldTags());
	                Component<Protocol.TRDTradeOrderANS>.FieldTagNums.AddRange(new List<ushort>{ FieldNumbers.BatchSerialNo, FieldNumbers.FailCount, FieldNumbers.SuccessCount, FieldNumbers.TradeOrderDetails, });
                }
            }
        }
        /// <summary>
        /// Passes MSGCODE, which tags every instance as this reply type.
        /// </summary>
        public TRDTradeOrderANS() : base(MSGCODE)
        {
        }
        /// <summary>
        /// Lets the base create a new, empty reply of this exact type.
        /// </summary>
        protected override object NewObject() { return new TRDTradeOrderANS();}
        /// <summary>
        /// Slot 5 and Order 5 correspond to the first tag appended after the base tags.
        /// EmitDefaultValue false omits the member when it is null.
        /// </summary>
        [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 5)]
        public Int64Field BatchSerialNo
        {
            // Goes through SetStaticFieldValue with the slot index; only the group slot below
            // bypasses it.
            set { SetStaticFieldValue(5, value); }
            get { return (Int64Field)StaticFields[5]; }
        }
        /// <summary>
        /// FailCount and SuccessCount are 32-bit fields, while BatchSerialNo above is 64-bit; the
        /// getter casts must keep those exact types.
        /// </summary>
        [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 6)]
        public Int32Field FailCount
        {
            set { SetStaticFieldValue(6, value); }
            get { return (Int32Field)StaticFields[6]; }
        }
        [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 7)]
        public Int32Field SuccessCount
        {
            set { SetStaticFieldValue(7, value); }
            get { return (Int32Field)StaticFields[7]; }
        }
        /// <summary>
        /// Slot 8 holds the whole repeating group as one object; a reply with no entries can leave
        /// it null and have it omitted when serialized.
        /// </summary>
        [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 8)]
        public TradeOrderDetails TradeOrderDetailsGroup
        {
            // Assigns the group straight into slot 8 without SetStaticFieldValue.
            set { StaticFields[8] = value; }
            // Returns null when no group was set; any non-group object in slot 8 makes the cast
            // throw.
            get { return (TradeOrderDetails)StaticFields[8]; }
        }
        [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class TradeOrderDetails : Group<TradeOrderDetails.TradeOrderDetailsItem>
        {
            /// <summary>
            /// Hands the group's tag to the base so the repeating block is identified by it.
            /// </summary>
            public TradeOrderDetails() : base(TAGNUM)
            {
            }
            protected override object NewObject() { return new TradeOrderDetails(); }
            /// <summary>
            /// Declared before item so that, in text-order static initialization, it holds its real
            /// value when item's constructor passes it to the base.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)FieldNumbers.TradeOrderDetails;
            /// <summary>
            /// Creating this one item during the group's type initialization also triggers the
            /// item's static constructor, which fills the entry tag list.
            /// </summary>
            private static TradeOrderDetailsItem item = new TradeOrderDetailsItem();
            [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class TradeOrderDetailsItem : GroupItem<TradeOrderDetailsItem>
            {
                /// <summary>
                /// Entries contribute no base tags, so their slot numbers start at 0 and follow
                /// this list exactly.
                /// </summary>
                static TradeOrderDetailsItem()
                {
                    lock (Component<Protocol.TRDTradeOrderANS.TradeOrderDetails.TradeOrderDetailsItem>.FieldTagNums.SyncRoot)
                    {
                        // An already filled list is left alone, which prevents duplicate tags if
                        // the list was populated first.
                        if (Component<Protocol.TRDTradeOrderANS.TradeOrderDetails.TradeOrderDetailsItem>.FieldTagNums.Count == 0)
                        {
            	            // Twenty-four tags, one per slot 0 to 23. For example, StopPrice is
            	            // the twenty-first tag and is read from slot 20, and TargetRegId is
            	            // the last and sits in slot 23. Inserting a tag anywhere but the end
            	            // would require shifting every later slot index and Order.
            	            Component<Protocol.TRDTradeOrderANS.TradeOrderDetails.TradeOrderDetailsItem>.FieldTagNums.AddRange(new List<ushort>{ FieldNumbers.SerialNo, FieldNumbers.ErrCode, FieldNumbers.ErrMsg, FieldNumbers.ExchID, FieldNumbers.RegID, FieldNumbers.InternalAcctId, FieldNumbers.OrderQty, FieldNumbers.StkID, FieldNumbers.BSType, FieldNumbers.OCFlag, FieldNumbers.MktOrderFlag, FieldNumbers.OrderTypeFlag, FieldNumbers.OrderTypeDetailFlag, FieldNumbers.OrderPrice, FieldNumbers.OrderTime, FieldNumbers.ByPatchSerialNo, FieldNumbers.StatusCode, FieldNumbers.OccurTime, FieldNumbers.F_MatchCondition, FieldNumbers.F_OrderPriceType, FieldNumbers.StopPrice, FieldNumbers.AppointNo, FieldNumbers.TargetDeskId, FieldNumbers.TargetRegId, });
                        }
                    }
                }
                /// <summary>
                /// Slot 0 and Order 0 match SerialNo's place as the first entry tag.
                /// </summary>
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 0)]
                public Int64Field SerialNo
                {
                    set { SetStaticFieldValue(0, value); }
                    get { return (Int64Field)StaticFields[0]; }
                }
                /// <summary>
                /// ErrCode and ErrMsg sit in slots 1 and 2, so each order entry carries its own
                /// error values next to its serial number.
                /// </summary>
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 1)]
                public StringField ErrCode
                {
                    set { SetStaticFieldValue(1, value); }
                    get { return (StringField)StaticFields[1]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 2)]
                public StringField ErrMsg
                {
                    set { SetStaticFieldValue(2, value); }
                    get { return (StringField)StaticFields[2]; }
                }
                /// <summary>
                /// ExchID is a CharField here, as in the cancel request entry, though its slot
                /// index differs between the two messages.
                /// </summary>
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 3)]
                public CharField ExchID
                {
                    set { SetStaticFieldValue(3, value); }
                    get { return (CharField)StaticFields[3]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 4)]
                public StringField RegID
                {
                    set { SetStaticFieldValue(4, value); }
                    get { return (StringField)StaticFields[4]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 5)]
                public Int64Field InternalAcctId
                {
                    set { SetStaticFieldValue(5, value); }
                    get { return (Int64Field)StaticFields[5]; }
                }
                /// <summary>
                /// OrderQty is in slot 6 here but in slot 13 of the cancel request entry; the index
                /// is per type and cannot be shared between them.
                /// </summary>
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 6)]
                public Int64Field OrderQty
                {
                    set { SetStaticFieldValue(6, value); }
                    get { return (Int64Field)StaticFields[6]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 7)]
                public StringField StkID
                {
                    set { SetStaticFieldValue(7, value); }
                    get { return (StringField)StaticFields[7]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 8)]
                public CharField BSType
                {
                    set { SetStaticFieldValue(8, value); }
                    get { return (CharField)StaticFields[8]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 9)]
                public CharField OCFlag
                {
                    set { SetStaticFieldValue(9, value); }
                    get { return (CharField)StaticFields[9]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 10)]
                public CharField MktOrderFlag
                {
                    set { SetStaticFieldValue(10, value); }
                    get { return (CharField)StaticFields[10]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 11)]
                public StringField OrderTypeFlag
                {
                    set { SetStaticFieldValue(11, value); }
                    get { return (StringField)StaticFields[11]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 12)]
                public StringField OrderTypeDetailFlag
                {
                    set { SetStaticFieldValue(12, value); }
                    get { return (StringField)StaticFields[12]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 13)]
                public DoubleField OrderPrice
                {
                    set { SetStaticFieldValue(13, value); }
                    get { return (DoubleField)StaticFields[13]; }
                }
                /// <summary>
                /// OrderTime and OccurTime (slots 14 and 17) are both 64-bit fields and must keep
                /// that type for the getter casts to succeed.
                /// </summary>
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 14)]
                public Int64Field OrderTime
                {
                    set { SetStaticFieldValue(14, value); }
                    get { return (Int64Field)StaticFields[14]; }
                }
                /// <summary>
                /// Slot 15 matches ByPatchSerialNo's sixteenth position in the entry tag list.
                /// </summary>
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 15)]
                public Int64Field ByPatchSerialNo
                {
                    set { SetStaticFieldValue(15, value); }
                    get { return (Int64Field)StaticFields[15]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 16)]
                public StringField StatusCode
                {
                    set { SetStaticFieldValue(16, value); }
                    get { return (StringField)StaticFields[16]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 17)]
                public Int64Field OccurTime
                {
                    set { SetStaticFieldValue(17, value); }
                    get { return (Int64Field)StaticFields[17]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 18)]
                public StringField F_MatchCondition
                {
                    set { SetStaticFieldValue(18, value); }
                    get { return (StringField)StaticFields[18]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 19)]
                public StringField F_OrderPriceType
                {
                    set { SetStaticFieldValue(19, value); }
                    get { return (StringField)StaticFields[19]; }
                }
                /// <summary>
                /// Slot 20 is the second DoubleField in the entry, after OrderPrice in slot 13.
                /// </summary>
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 20)]
                public DoubleField StopPrice
                {
                    set { SetStaticFieldValue(20, value); }
                    get { return (DoubleField)StaticFields[20]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 21)]
                public StringField AppointNo
                {
                    set { SetStaticFieldValue(21, value); }
                    get { return (StringField)StaticFields[21]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 22)]
                public StringField TargetDeskId
                {
                    set { SetStaticFieldValue(22, value); }
                    get { return (StringField)StaticFields[22]; }
                }
                /// <summary>
                /// Last slot, 23, matching the last tag in the entry list; a new field would take
                /// slot 24 and Order 24.
                /// </summary>
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 23)]
                public StringField TargetRegId
                {
                    set { SetStaticFieldValue(23, value); }
                    get { return (StringField)StaticFields[23]; }
                }
                /// <summary>
                /// Items reuse the group's TAGNUM, so reading it here also forces the group type to
                /// initialize if it has not already.
                /// </summary>
                public TradeOrderDetailsItem() : base(TradeOrderDetails.TAGNUM)
                {
                }
                /// <summary>
                /// Supplies the base with a new, empty entry of this exact type.
                /// </summary>
                protected override object NewObject() { return new TradeOrderDetailsItem(); }
            }
        }
    }
}
