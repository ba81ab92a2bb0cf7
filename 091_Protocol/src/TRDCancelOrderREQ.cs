/*
 * Defines a cancel request message whose body is one repeating group of order entries, each entry
 * carrying up to fifteen typed fields. Static constructors build each type's ordered tag list: the
 * message appends its single group tag after the tags the base supplies, and the entry lists its
 * own fifteen tags with no base tags. Every property reads and writes an inherited StaticFields
 * slot by a fixed index. For each entry field, the tag's position in the list, the slot index and
 * the DataMember Order are the same number, so all three must change together.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class TRDCancelOrderREQ : BusinessMessage<TRDCancelOrderREQ>
    {
        /// <summary>
        /// The code of this message; the constructor passes it to the base.
        /// </summary>
        public const UInt32 MSGCODE = 40003;
        /// <summary>
        /// Runs once for this closed type and fills the shared tag list that describes the
        /// message's fields, base tags first and then the group tag.
        /// </summary>
        static TRDCancelOrderREQ()
        {
            // Locking on the list's SyncRoot serializes this fill with any other code that locks
            // the same object.
            lock (Component<Protocol.TRDCancelOrderREQ>.FieldTagNums.SyncRoot)
            {
                // Fills the list only when it is still empty, so a list that is already populated
                // does not get a second copy of every tag.
                if (Component<Protocol.TRDCancelOrderREQ>.FieldTagNums.Count == 0)
                {
                    // Base tags go in before this message's own tag; with the group tag appended
                    // last, the order of the list follows the slot order.
                    Component<Protocol.TRDCancelOrderREQ>.FieldTagNums.AddRange(BusinessMessage<Protocol.TRDCancelOrderREQ>.GetBaseFieldTags());
	                Component<Protocol.TRDCancelOrderREQ>.FieldTagNums.AddRange(new List<ushort>{ FieldNumbers.CancelOrderDetails, });
                }
            }
        }
        public TRDCancelOrderREQ() : base(MSGCODE)
        {
        }
        /// <summary>
        /// Gives the base a fresh, empty instance of this exact sealed type, rather than of the
        /// generic base.
        /// </summary>
        protected override object NewObject() { return new TRDCancelOrderREQ();}
        /// <summary>
        /// Slot 5 and Order 5 hold the group. With EmitDefaultValue false, a null group is left out
        /// when serialized, and IsRequired false lets a payload without it still deserialize.
        /// </summary>
        [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 5)]
        public CancelOrderDetails CancelOrderDetailsGroup
        {
            // Stores the group object in slot 5 directly instead of going through
            // SetStaticFieldValue as the scalar fields below do.
            set { StaticFields[5] = value; }
            // The cast of an empty slot yields null; a slot holding any other type throws
            // InvalidCastException.
            get { return (CancelOrderDetails)StaticFields[5]; }
        }
        [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class CancelOrderDetails : Group<CancelOrderDetails.CancelOrderDetailsItem>
        {
            /// <summary>
            /// Passes the group's tag so the base knows which tag this repeating group is written
            /// under.
            /// </summary>
            public CancelOrderDetails() : base(TAGNUM)
            {
            }
            protected override object NewObject() { return new CancelOrderDetails(); }
            /// <summary>
            /// Declared above item on purpose: static initializers run in text order, so TAGNUM is
            /// already set when item's constructor reads it. Swapping the two lines would hand that
            /// first item the default Tag value.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)FieldNumbers.CancelOrderDetails;
            /// <summary>
            /// Building one item while this type initializes also runs the item's static
            /// constructor, so the entry tag list is filled before any group is used.
            /// </summary>
            private static CancelOrderDetailsItem item = new CancelOrderDetailsItem();
            [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class CancelOrderDetailsItem : GroupItem<CancelOrderDetailsItem>
            {
                /// <summary>
                /// Entries add no base tags, so slot i maps straight to the i-th tag in the list
                /// below.
                /// </summary>
                static CancelOrderDetailsItem()
                {
                    lock (Component<Protocol.TRDCancelOrderREQ.CancelOrderDetails.CancelOrderDetailsItem>.FieldTagNums.SyncRoot)
                    {
                        if (Component<Protocol.TRDCancelOrderREQ.CancelOrderDetails.CancelOrderDetailsItem>.FieldTagNums.Count == 0)
                        {
            	            // The order of this list must match the slot indices 0 to 14 of the
            	            // properties below. For example, OrderPrice is the thirteenth tag and
            	            // lives in slot 12, and BatchSerialNo is the fifteenth and lives in
            	            // slot 14.
            	            Component<Protocol.TRDCancelOrderREQ.CancelOrderDetails.CancelOrderDetailsItem>.FieldTagNums.AddRange(new List<ushort>{ FieldNumbers.InternalAcctId, FieldNumbers.OrigSerialNo, FieldNumbers.ExchID, FieldNumbers.ContractNo, FieldNumbers.RegID, FieldNumbers.StkID, FieldNumbers.F_hedgeFlag, FieldNumbers.BSType, FieldNumbers.OCFlag, FieldNumbers.MktOrderFlag, FieldNumbers.OrderTypeFlag, FieldNumbers.OrderTypeDetailFlag, FieldNumbers.OrderPrice, FieldNumbers.OrderQty, FieldNumbers.BatchSerialNo, });
                        }
                    }
                }
                /// <summary>
                /// Slot 0 and Order 0 match InternalAcctId's position as the first tag in the entry
                /// list.
                /// </summary>
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 0)]
                public Int64Field InternalAcctId
                {
                    // Scalar fields are written through SetStaticFieldValue with their slot index,
                    // unlike the group slot on the message.
                    set { SetStaticFieldValue(0, value); }
                    get { return (Int64Field)StaticFields[0]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 1)]
                public Int64Field OrigSerialNo
                {
                    set { SetStaticFieldValue(1, value); }
                    get { return (Int64Field)StaticFields[1]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 2)]
                public CharField ExchID
                {
                    set { SetStaticFieldValue(2, value); }
                    get { return (CharField)StaticFields[2]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 3)]
                public StringField ContractNo
                {
                    set { SetStaticFieldValue(3, value); }
                    get { return (StringField)StaticFields[3]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 4)]
                public StringField RegID
                {
                    set { SetStaticFieldValue(4, value); }
                    get { return (StringField)StaticFields[4]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 5)]
                public StringField StkID
                {
                    set { SetStaticFieldValue(5, value); }
                    get { return (StringField)StaticFields[5]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 6)]
                public StringField F_hedgeFlag
                {
                    set { SetStaticFieldValue(6, value); }
                    get { return (StringField)StaticFields[6]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 7)]
                public CharField BSType
                {
                    set { SetStaticFieldValue(7, value); }
                    get { return (CharField)StaticFields[7]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 8)]
                public CharField OCFlag
                {
                    set { SetStaticFieldValue(8, value); }
                    get { return (CharField)StaticFields[8]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 9)]
                public CharField MktOrderFlag
                {
                    set { SetStaticFieldValue(9, value); }
                    get { return (CharField)StaticFields[9]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 10)]
                public StringField OrderTypeFlag
                {
                    set { SetStaticFieldValue(10, value); }
                    get { return (StringField)StaticFields[10]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 11)]
                public StringField OrderTypeDetailFlag
                {
                    set { SetStaticFieldValue(11, value); }
                    get { return (StringField)StaticFields[11]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 12)]
                public DoubleField OrderPrice
                {
                    // Slot 12 holds a DoubleField; writing any other field type here would make
                    // the getter's cast throw.
                    set { SetStaticFieldValue(12, value); }
                    get { return (DoubleField)StaticFields[12]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 13)]
                public Int64Field OrderQty
                {
                    set { SetStaticFieldValue(13, value); }
                    get { return (Int64Field)StaticFields[13]; }
                }
                [DataMember(EmitDefaultValue = false, IsRequired = false, Order = 14)]
                public Int64Field BatchSerialNo
                {
                    set { SetStaticFieldValue(14, value); }
                    get { return (Int64Field)StaticFields[14]; }
                }
                /// <summary>
                /// Items carry the enclosing group's tag, not one of their own, so every entry is
                /// tagged the same as its group.
                /// </summary>
                public CancelOrderDetailsItem() : base(CancelOrderDetails.TAGNUM)
                {
                }
                protected override object NewObject() { return new CancelOrderDetailsItem(); }
            }
        }
    }
}
