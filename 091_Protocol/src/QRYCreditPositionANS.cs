/*
 * Defines the answer message with code 61004, which carries a repeating group of credit position
 * records, each item holding 27 typed fields: account, exchange and stock identifiers, plus
 * quantity, amount, fee and profit values. Each type fills its field tag list once, in its static
 * constructor, into the per-type Component<T>.FieldTagNums list. Each field is exposed as a
 * property over a fixed StaticFields slot. The message keeps the group in slot 5, and both the
 * group and every item are constructed with the group's TAGNUM. Initializing the group type
 * constructs an item, which runs the item's static constructor first, so the item's tag list is
 * filled before the group is used.
 */
namespace Protocol
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using QUABETRO;
    using System.Collections;

    /// <summary>
    /// The namespace given here is part of the data contract, so both sides of a
    /// DataContractSerializer exchange must use the same value for members to match.
    /// </summary>
    [DataContractAttribute(Namespace = "http://hts.dorsanex.example/Protocol")]
    public sealed class QRYCreditPositionANS : BusinessMessage<QRYCreditPositionANS>
    {
        /// <summary>
        /// Passed to the base constructor by every instance; 61004 identifies this answer type, and
        /// the position request in the same namespace uses 61005.
        /// </summary>
        public const UInt32 MSGCODE = 61004;
        
        /// <summary>
        /// Runs once, before the type is first used. FieldTagNums belongs to the closed generic
        /// Component&lt;QRYCreditPositionANS&gt;, so all instances of this message share it. The
        /// base tags go in first and the group tag after them, and the Count == 0 check inside the
        /// lock stops the list from being filled a second time.
        /// </summary>
        static QRYCreditPositionANS()
        {
            Object _lock = null;
            // Locking the list's own SyncRoot serializes this fill with any other code that locks
            // the same object while reading or changing the list.
            lock (_lock = ((ICollection)Component<QRYCreditPositionANS>.FieldTagNums).SyncRoot)
            {
                if (Component<QRYCreditPositionANS>.FieldTagNums.Count == 0)
                {
                    Component<QRYCreditPositionANS>.FieldTagNums.AddRange(GetBaseFieldTags());

                    Component<QRYCreditPositionANS>.FieldTagNums.AddRange
                        (new List<ushort>()
                            {
                                FieldNumbers.CreditPositionGroup,
                            }
                        );
                }
            }
        }
        public QRYCreditPositionANS()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// Returns a new, empty instance of the concrete type for the generic base; the nested
        /// group and item types override it in the same way.
        /// </summary>
        protected override Object NewObject()
        {
            return new QRYCreditPositionANS();
        }

        /// <summary>
        /// EmitDefaultValue = false leaves the group out of the serialized output while it is null.
        /// Order 5 matches the StaticFields index used in the accessors, so the two should change
        /// together.
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public CreditPositionGroup CreditPositionGroupGroup
        {
            // The cast yields null for an empty slot and throws InvalidCastException if the slot
            // holds an object of another type.
            get { return (CreditPositionGroup)StaticFields[5]; }
            // Assigns the slot directly, whereas the item properties write through
            // SetStaticFieldValue.
            set { StaticFields[5] = value; }
        }

        /// <summary>
        /// Group Class
        /// </summary>
        [DataContractAttribute(Namespace = "http://hts.dorsanex.example/Protocol")]
        public sealed class CreditPositionGroup : Group<CreditPositionGroup.CreditPositionGroupItem>
        {
            public CreditPositionGroup()
                : base(TAGNUM)
            {
            }

            protected override object NewObject()
            {
                return new CreditPositionGroup();
            }

            /// <summary>
            /// Must stay declared above item. Static field initializers run in text order, and
            /// constructing item reads TAGNUM, so moving TAGNUM below item would pass it at its
            /// default value into the item's base constructor.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)FieldNumbers.CreditPositionGroup;
            /// <summary>
            /// This initializer constructs an item while the group type is being initialized. That
            /// first runs CreditPositionGroupItem's static constructor, so the item's tag list is
            /// filled by the time the group type is ready.
            /// </summary>
            static CreditPositionGroupItem item = new CreditPositionGroupItem();

            /// <summary>
            /// sub message Class
            /// </summary>
            [DataContractAttribute(Namespace = "http://hts.dorsanex.example/Protocol")]
            public sealed class CreditPositionGroupItem : GroupItem<CreditPositionGroupItem>
            {
                /// <summary>
                /// Unlike the message, no base field tags are added here, so once filled the list
                /// holds exactly these 27 tags. Their order mirrors the property indices: AcctID is
                /// first and uses index 0, and LastModifyTime is 27th and uses index 26. A new
                /// field's tag and its property index should therefore be added in the same
                /// position.
                /// </summary>
                static CreditPositionGroupItem()
                {
                    Object _lock = null;
                    lock (_lock = ((ICollection)Component<CreditPositionGroupItem>.FieldTagNums).SyncRoot)
                    {
                        if (Component<CreditPositionGroupItem>.FieldTagNums.Count == 0)
                        {
                            Component<CreditPositionGroupItem>.FieldTagNums.AddRange
                                (new List<ushort>()
                                    {
                                        FieldNumbers.AcctID,
                                        FieldNumbers.ExchID,
                                        FieldNumbers.StkID,
                                        FieldNumbers.RegID,
                                        FieldNumbers.BSType,
                                        FieldNumbers.StkName,
                                        FieldNumbers.PreviousCostAmt,
                                        FieldNumbers.PreviousQty,
                                        FieldNumbers.CurrentQty,
                                        FieldNumbers.UsableQty,
                                        FieldNumbers.TDOpenQty,
                                        FieldNumbers.TDTotalCloseAmt,
                                        FieldNumbers.TDTotalCloseFee,
                                        FieldNumbers.TDTotalCloseQty,
                                        FieldNumbers.TDTotalOpenAmt,
                                        FieldNumbers.TDTotalOpenFee,
                                        FieldNumbers.TDTotalOpenQty,
                                        FieldNumbers.TDCloseFrozenQty,
                                        FieldNumbers.TotalPnL,
                                        FieldNumbers.ExceptFrozenQty,
                                        FieldNumbers.UnCirculatingShareQty,
                                        FieldNumbers.NeedSettleQty,
                                        FieldNumbers.TdOpeningQty,
                                        FieldNumbers.CurrentCreditUsedQty,
                                        FieldNumbers.CurrentCreditCostAmt,
                                        FieldNumbers.CurrentCreditCashAmt,
                                        FieldNumbers.LastModifyTime,
                                    }
                                );
                        }
                    }
                }

                /// <summary>
                /// Item setters go through SetStaticFieldValue rather than writing the array
                /// directly. Getters only cast the slot, so an unset slot reads as null.
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
                public StringField AcctID
                {
                    get { return (StringField)StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }

                [DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
                public CharField ExchID
                {
                    get { return (CharField)StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }

                [DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
                public StringField StkID
                {
                    get { return (StringField)StaticFields[2]; }
                    set { SetStaticFieldValue(2, value); }
                }

                [DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
                public StringField RegID
                {
                    get { return (StringField)StaticFields[3]; }
                    set { SetStaticFieldValue(3, value); }
                }

                [DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
                public CharField BSType
                {
                    get { return (CharField)StaticFields[4]; }
                    set { SetStaticFieldValue(4, value); }
                }

                [DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
                public StringField StkName
                {
                    get { return (StringField)StaticFields[5]; }
                    set { SetStaticFieldValue(5, value); }
                }

                /// <summary>
                /// Amount and fee values such as this one use DoubleField; counts, starting with
                /// PreviousQty at index 7, use Int64Field.
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
                public DoubleField PreviousCostAmt
                {
                    get { return (DoubleField)StaticFields[6]; }
                    set { SetStaticFieldValue(6, value); }
                }

                [DataMemberAttribute(EmitDefaultValue = false, Order = 7)]
                public Int64Field PreviousQty
                {
                    get { return (Int64Field)StaticFields[7]; }
                    set { SetStaticFieldValue(7, value); }
                }

                [DataMemberAttribute(EmitDefaultValue = false, Order = 8)]
                public Int64Field CurrentQty
                {
                    get { return (Int64Field)StaticFields[8]; }
                    set { SetStaticFieldValue(8, value); }
                }

                [DataMemberAttribute(EmitDefaultValue = false, Order = 9)]
                public Int64Field UsableQty
                {
                    get { return (Int64Field)StaticFields[9]; }
                    set { SetStaticFieldValue(9, value); }
                }

                [DataMemberAttribute(EmitDefaultValue = false, Order = 10)]
                public Int64Field TDOpenQty
                {
                    get { return (Int64Field)StaticFields[10]; }
                    set { SetStaticFieldValue(10, value); }
                }

                [DataMemberAttribute(EmitDefaultValue = false, Order = 11)]
                public DoubleField TDTotalCloseAmt
                {
                    get { return (DoubleField)StaticFields[11]; }
                    set { SetStaticFieldValue(11, value); }
                }

                [DataMemberAttribute(EmitDefaultValue = false, Order = 12)]
                public DoubleField TDTotalCloseFee
                {
                    get { return (DoubleField)StaticFields[12]; }
                    set { SetStaticFieldValue(12, value); }
                }

                [DataMemberAttribute(EmitDefaultValue = false, Order = 13)]
                public Int64Field TDTotalCloseQty
                {
                    get { return (Int64Field)StaticFields[13]; }
                    set { SetStaticFieldValue(13, value); }
                }

                [DataMemberAttribute(EmitDefaultValue = false, Order = 14)]
                public DoubleField TDTotalOpenAmt
                {
                    get { return (DoubleField)StaticFields[14]; }
                    set { SetStaticFieldValue(14, value); }
                }

                [DataMemberAttribute(EmitDefaultValue = false, Order = 15)]
                public DoubleField TDTotalOpenFee
                {
                    get { return (DoubleField)StaticFields[15]; }
                    set { SetStaticFieldValue(15, value); }
                }

                [DataMemberAttribute(EmitDefaultValue = false, Order = 16)]
                public Int64Field TDTotalOpenQty
                {
                    get { return (Int64Field)StaticFields[16]; }
                    set { SetStaticFieldValue(16, value); }
                }

                [DataMemberAttribute(EmitDefaultValue = false, Order = 17)]
                public Int64Field TDCloseFrozenQty
                {
                    get { return (Int64Field)StaticFields[17]; }
                    set { SetStaticFieldValue(17, value); }
                }

                [DataMemberAttribute(EmitDefaultValue = false, Order = 18)]
                public DoubleField TotalPnL
                {
                    get { return (DoubleField)StaticFields[18]; }
                    set { SetStaticFieldValue(18, value); }
                }

                [DataMemberAttribute(EmitDefaultValue = false, Order = 19)]
                public Int64Field ExceptFrozenQty
                {
                    get { return (Int64Field)StaticFields[19]; }
                    set { SetStaticFieldValue(19, value); }
                }

                [DataMemberAttribute(EmitDefaultValue = false, Order = 20)]
                public Int64Field UnCirculatingShareQty
                {
                    get { return (Int64Field)StaticFields[20]; }
                    set { SetStaticFieldValue(20, value); }
                }

                [DataMemberAttribute(EmitDefaultValue = false, Order = 21)]
                public Int64Field NeedSettleQty
                {
                    get { return (Int64Field)StaticFields[21]; }
                    set { SetStaticFieldValue(21, value); }
                }

                [DataMemberAttribute(EmitDefaultValue = false, Order = 22)]
                public Int64Field TdOpeningQty
                {
                    get { return (Int64Field)StaticFields[22]; }
                    set { SetStaticFieldValue(22, value); }
                }

                [DataMemberAttribute(EmitDefaultValue = false, Order = 23)]
                public Int64Field CurrentCreditUsedQty
                {
                    get { return (Int64Field)StaticFields[23]; }
                    set { SetStaticFieldValue(23, value); }
                }

                [DataMemberAttribute(EmitDefaultValue = false, Order = 24)]
                public DoubleField CurrentCreditCostAmt
                {
                    get { return (DoubleField)StaticFields[24]; }
                    set { SetStaticFieldValue(24, value); }
                }

                [DataMemberAttribute(EmitDefaultValue = false, Order = 25)]
                public DoubleField CurrentCreditCashAmt
                {
                    get { return (DoubleField)StaticFields[25]; }
                    set { SetStaticFieldValue(25, value); }
                }

                /// <summary>
                /// Stored as an Int64Field like the quantity fields, in the last slot, index 26.
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 26)]
                public Int64Field LastModifyTime
                {
                    get { return (Int64Field)StaticFields[26]; }
                    set { SetStaticFieldValue(26, value); }
                }

                /// <summary>
                /// Items are built with the enclosing group's TAGNUM, not with a tag of their own.
                /// </summary>
                public CreditPositionGroupItem()
                    : base(TAGNUM)
                {
                }

                protected override Object NewObject()
                {
                    return new CreditPositionGroupItem();
                }
            }
        }
    }
}
