/*
 * Defines answer message 32016, whose own content is one repeating group, AcctCommisionInfo; each
 * item in that group carries fourteen commission fields for a product. Each type's static
 * constructor fills the tag list that Component<T> keeps for that type. It does this once and
 * under a lock. The outer message puts the base tags ahead of its group tag, and the item lists
 * only its own fields. Properties read and write StaticFields by position, so each index has to
 * follow the tag order. Items are built with the group's tag, which ties them to the group.
 */
using System;
using System.Collections.Generic;

using QUABETRO;

namespace Protocol
{
    [System.Runtime.Serialization.DataContract(Namespace="http://hts.vendor.example/Protocol")]
    public sealed class QRYFutureCustCommisionANS : BusinessMessage<QRYFutureCustCommisionANS>
    {
        /// <summary>
        /// Message code given to the base constructor; QRYFutureCustCommisionREQ uses the next
        /// lower code, 32015.
        /// </summary>
        public const uint MSGCODE = 32016;

        static QRYFutureCustCommisionANS()
        {
            // Component<T> is generic, so each message type has its own tag list. Because the
            // count is checked inside the lock, the tags are added only while the list is still
            // empty and are never appended twice.
            lock (Component<QRYFutureCustCommisionANS>.FieldTagNums.SyncRoot)
            {
                if (Component<QRYFutureCustCommisionANS>.FieldTagNums.Count == 0)
                {
                    // Base tags go in first, so the group's tag comes after them in this list.
                    Component<QRYFutureCustCommisionANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<QRYFutureCustCommisionANS>.FieldTagNums.AddRange(new List<UInt16>() {
                        FieldNumbers.AcctCommisionInfo });
                }
            }
        }

        public QRYFutureCustCommisionANS()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// Gives the base class a new, empty object of this concrete type when it needs one.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYFutureCustCommisionANS();
        }


        /// <summary>
        /// EmitDefaultValue = false makes DataContractSerializer leave the member out while it is
        /// null. Order 5 puts it after members with lower Order values.
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=5)]
        public AcctCommisionInfo AcctCommisionInfoGroup
        {
            // A null slot casts to null, so an answer without the group reads as null here. A slot
            // holding some other type throws InvalidCastException.
            get { return (AcctCommisionInfo)StaticFields[5]; }
            // Writes the slot directly instead of going through SetStaticFieldValue, which the
            // scalar fields below use.
            set { StaticFields[5] = value; }
        }


        [System.Runtime.Serialization.DataContract(Namespace="http://hts.vendor.example/Protocol")]
        public sealed class AcctCommisionInfo : Group<AcctCommisionInfo.AcctCommisionInfoItem>
        {
            /// <summary>
            /// Tag for this group; every item constructor below passes this same tag.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)FieldNumbers.AcctCommisionInfo;

            /// <summary>
            /// Creating one item while this group type initializes makes the item type's static
            /// constructor run first, so the item's tag list is already filled.
            /// </summary>
            private static AcctCommisionInfoItem item = new AcctCommisionInfoItem();

            public AcctCommisionInfo()
                : base(TAGNUM)
            {
            }

            protected override object NewObject()
            {
                return new AcctCommisionInfo();    
            }


            [System.Runtime.Serialization.DataContract(Namespace="http://hts.vendor.example/Protocol")]
            public sealed class AcctCommisionInfoItem : GroupItem<AcctCommisionInfoItem>
            {
                /// <summary>
                /// Items add no base tags, so the fourteen tags start at position 0. Their order
                /// matches the indexes used by the properties, from ExchID at 0 to LastModifyTime
                /// at 13.
                /// </summary>
                static AcctCommisionInfoItem()
                {
                    lock (Component<AcctCommisionInfoItem>.FieldTagNums.SyncRoot)
                    {
                        if (Component<AcctCommisionInfoItem>.FieldTagNums.Count == 0)
                        {
                            Component<AcctCommisionInfoItem>.FieldTagNums.AddRange(new List<UInt16>() {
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
                            FieldNumbers.ValueType,
                            FieldNumbers.StkID,
                            FieldNumbers.F_hedgeFlag,
                            FieldNumbers.LastModifyTime });
                        }
                    }
                }

                /// <summary>
                /// Slot index and DataMember Order are the same number for every item field.
                /// Inserting a tag into the list means renumbering both for every later field.
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=0)]
                public CharField ExchID
                {
                    get { return (CharField)StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }

                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=1)]
                public StringField F_productId
                {
                    get { return (StringField)StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }

                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=2)]
                public Int32Field sortSerial
                {
                    get { return (Int32Field)StaticFields[2]; }
                    set { SetStaticFieldValue(2, value); }
                }

                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=3)]
                public CharField FeeType
                {
                    get { return (CharField)StaticFields[3]; }
                    set { SetStaticFieldValue(3, value); }
                }

                /// <summary>
                /// The six values from OpenCloseRate to DeliveryFee are all DoubleField and fill
                /// slots 4 to 9 in rate/fee pairs.
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=4)]
                public DoubleField OpenCloseRate
                {
                    get { return (DoubleField)StaticFields[4]; }
                    set { SetStaticFieldValue(4, value); }
                }

                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=5)]
                public DoubleField OpenCloseFee
                {
                    get { return (DoubleField)StaticFields[5]; }
                    set { SetStaticFieldValue(5, value); }
                }

                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=6)]
                public DoubleField CloseTodayRate
                {
                    get { return (DoubleField)StaticFields[6]; }
                    set { SetStaticFieldValue(6, value); }
                }

                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=7)]
                public DoubleField CloseTodayFee
                {
                    get { return (DoubleField)StaticFields[7]; }
                    set { SetStaticFieldValue(7, value); }
                }

                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=8)]
                public DoubleField DeliveryRate
                {
                    get { return (DoubleField)StaticFields[8]; }
                    set { SetStaticFieldValue(8, value); }
                }

                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=9)]
                public DoubleField DeliveryFee
                {
                    get { return (DoubleField)StaticFields[9]; }
                    set { SetStaticFieldValue(9, value); }
                }

                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=10)]
                public Int16Field ValueType
                {
                    get { return (Int16Field)StaticFields[10]; }
                    set { SetStaticFieldValue(10, value); }
                }

                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=11)]
                public StringField StkID
                {
                    get { return (StringField)StaticFields[11]; }
                    set { SetStaticFieldValue(11, value); }
                }

                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=12)]
                public StringField F_hedgeFlag
                {
                    get { return (StringField)StaticFields[12]; }
                    set { SetStaticFieldValue(12, value); }
                }

                /// <summary>
                /// Last slot, 13, and the only Int64Field in the item.
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=13)]
                public Int64Field LastModifyTime
                {
                    get { return (Int64Field)StaticFields[13]; }
                    set { SetStaticFieldValue(13, value); }
                }

                /// <summary>
                /// Items pass the group's tag rather than a tag of their own, so each item is built
                /// with the AcctCommisionInfo tag.
                /// </summary>
                public AcctCommisionInfoItem() : base(AcctCommisionInfo.TAGNUM) 
                {
                }

                /// <summary>
                /// Returns a new, empty item of this type for the base class.
                /// </summary>
                protected override object NewObject()
                {
                    return new AcctCommisionInfoItem();    
                }
            }
        }
    }
}
