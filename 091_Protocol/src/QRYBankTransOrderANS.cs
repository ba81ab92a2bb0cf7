/*
 * Defines an answer message that carries a repeating group of bank transfer order records. The
 * outer class fills its shared tag list once, with the base tags first and then the group tag, and
 * exposes the group object through slot 5 of StaticFields. The nested group class is tagged with
 * FieldNumbers.BankTransOrder. Each of its items fills its own list of fourteen tags, and each
 * tag's position is both the StaticFields index and the DataMember Order of the item property for
 * that slot. Every property reads and writes its value through StaticFields.
 */
namespace Protocol
{
    using QUABETRO;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// The contract namespace qualifies the serialized element names, and the nested group and item
    /// types declare the same URI, so all elements of one message share it.
    /// </summary>
    [DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
    public sealed class QRYBankTransOrderANS : BusinessMessage<QRYBankTransOrderANS>
    {
        /// <summary>
        /// Being a const, the value is copied into any assembly that references it when that
        /// assembly is built, so changing it means rebuilding those callers.
        /// </summary>
        public const uint MSGCODE = 0x105ba;

        /// <summary>
        /// Runs once for this closed generic type before first use.
        /// Component&lt;QRYBankTransOrderANS&gt;.FieldTagNums is a static of that exact
        /// instantiation, so this list is shared by every instance of this message and kept apart
        /// from the lists of other message types.
        /// </summary>
        static QRYBankTransOrderANS()
        {
            // The lock on the list's SyncRoot keeps any other code that takes the same lock from
            // seeing the list while it is half filled.
            lock (((ICollection) Component<QRYBankTransOrderANS>.FieldTagNums).SyncRoot)
            {
                // The list is filled only while it is empty, so tags are never added twice and the
                // list stays at the base tags plus one.
                if (Component<QRYBankTransOrderANS>.FieldTagNums.Count == 0)
                {
                    Component<QRYBankTransOrderANS>.FieldTagNums.AddRange(BusinessMessage<QRYBankTransOrderANS>.GetBaseFieldTags());
                    // The message adds a single tag of its own, the group tag, after the base
                    // tags. The group property below reads that tag's slot at index 5.
                    Component<QRYBankTransOrderANS>.FieldTagNums.AddRange(new ushort[] { FieldNumbers.BankTransOrder });
                }
            }
        }

        /// <summary>
        /// Builds an empty message stamped with MSGCODE.
        /// </summary>
        public QRYBankTransOrderANS() : base(MSGCODE)
        {
        }

        /// <summary>
        /// Gives code working through the base type a fresh, empty instance of this exact subclass
        /// rather than of the base.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYBankTransOrderANS();
        }

        /// <summary>
        /// With EmitDefaultValue=false the DataContractSerializer leaves this member out when the
        /// group is null. Order 5 places it after any members with lower Order values.
        /// </summary>
        [DataMember(Order=5, EmitDefaultValue=false)]
        public BankTransOrder BankTransOrderGroup
        {
            get
            {
                // Casts whatever object sits in slot 5. A slot holding some other type makes this
                // throw InvalidCastException.
                return (BankTransOrder) this.StaticFields[5];
            }
            set
            {
                // Stores the group object itself in the slot. The scalar properties instead go
                // through SetStaticFieldValue.
                this.StaticFields[5] = value;
            }
        }

        /// <summary>
        /// The repeating group. Its items are BankTransOrderItem instances, and the group and every
        /// item are built with the same TAGNUM.
        /// </summary>
        [DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
        public sealed class BankTransOrder : Group<BankTransOrder.BankTransOrderItem>
        {
            /// <summary>
            /// The group constructor passes this tag to its base, and so does each item
            /// constructor, so a group and its items share one tag value.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag) FieldNumbers.BankTransOrder;
            /// <summary>
            /// Because this field is created when the group type's statics are initialized, which
            /// happens no later than the first read of TAGNUM, BankTransOrderItem's static
            /// constructor runs and fills the item tag list before any group is built.
            /// </summary>
            private static BankTransOrderItem item = new BankTransOrderItem();

            public BankTransOrder() : base(TAGNUM)
            {
            }

            /// <summary>
            /// Returns an empty group of this exact nested type, for callers that reach it through
            /// the base.
            /// </summary>
            protected override object NewObject()
            {
                return new QRYBankTransOrderANS.BankTransOrder();
            }

            [DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
            public sealed class BankTransOrderItem : GroupItem<QRYBankTransOrderANS.BankTransOrder.BankTransOrderItem>
            {
                /// <summary>
                /// Unlike the message, items add no base tags. Their list holds only the fourteen
                /// item tags, so ContractNo sits at position 0 and memo at position 13.
                /// </summary>
                static BankTransOrderItem()
                {
                    // Uses the same SyncRoot locking pattern as the message's static constructor,
                    // applied to the item type's own list.
                    lock (((ICollection) Component<QRYBankTransOrderANS.BankTransOrder.BankTransOrderItem>.FieldTagNums).SyncRoot)
                    {
                        if (Component<QRYBankTransOrderANS.BankTransOrder.BankTransOrderItem>.FieldTagNums.Count == 0)
                        {
                            // Each property below uses a StaticFields index equal to its tag's
                            // position in this list, and its DataMember Order has the same number.
                            // For example, OrderTime is third in the list, so it uses index 2 and
                            // Order 2. Adding or moving a tag changes the slot numbers that the
                            // properties rely on.
                            Component<QRYBankTransOrderANS.BankTransOrder.BankTransOrderItem>.FieldTagNums.AddRange(new ushort[] { FieldNumbers.ContractNo, FieldNumbers.OrigSerialNo, FieldNumbers.OrderTime, FieldNumbers.InternalAcctId, FieldNumbers.CurrencyID, FieldNumbers.SaveFetchFlag, FieldNumbers.Sponsor, FieldNumbers.BankID, FieldNumbers.BankName, FieldNumbers.BankAcctID, FieldNumbers.BankBalance, FieldNumbers.orderAmt, FieldNumbers.TransStatus, FieldNumbers.memo });
                        }
                    }
                }

                /// <summary>
                /// An item carries its group's tag rather than a tag of its own.
                /// </summary>
                public BankTransOrderItem() : base(QRYBankTransOrderANS.BankTransOrder.TAGNUM)
                {
                }

                protected override object NewObject()
                {
                    return new QRYBankTransOrderANS.BankTransOrder.BankTransOrderItem();
                }

                /// <summary>
                /// The properties are declared out of index order. Serialization follows the Order
                /// value, and the slot follows the index, not the position in the source. The
                /// setter stores this value through SetStaticFieldValue typed as long.
                /// </summary>
                [DataMember(Order=2, EmitDefaultValue=false)]
                public Int64Field OrderTime
                {
                    get
                    {
                        return (Int64Field) this.StaticFields[2];
                    }
                    set
                    {
                        this.SetStaticFieldValue<long>(2, value);
                    }
                }

                /// <summary>
                /// Sixth tag, so it uses slot 5. The value is stored as a short.
                /// </summary>
                [DataMember(Order=5, EmitDefaultValue=false)]
                public Int16Field SaveFetchFlag
                {
                    get
                    {
                        return (Int16Field) this.StaticFields[5];
                    }
                    set
                    {
                        this.SetStaticFieldValue<short>(5, value);
                    }
                }

                /// <summary>
                /// Last of the fourteen tags, so it uses slot 13 and has the highest Order. The
                /// serializer omits it when it holds its default.
                /// </summary>
                [DataMember(Order=13, EmitDefaultValue=false)]
                public StringField memo
                {
                    get
                    {
                        return (StringField) this.StaticFields[13];
                    }
                    set
                    {
                        this.SetStaticFieldValue<string>(13, value);
                    }
                }

                /// <summary>
                /// BankName and BankAcctID sit at positions 8 and 9, right after BankID at 7, as in
                /// the tag list.
                /// </summary>
                [DataMember(Order=8, EmitDefaultValue=false)]
                public StringField BankName
                {
                    get
                    {
                        return (StringField) this.StaticFields[8];
                    }
                    set
                    {
                        this.SetStaticFieldValue<string>(8, value);
                    }
                }

                [DataMember(Order=9, EmitDefaultValue=false)]
                public StringField BankAcctID
                {
                    get
                    {
                        return (StringField) this.StaticFields[9];
                    }
                    set
                    {
                        this.SetStaticFieldValue<string>(9, value);
                    }
                }

                /// <summary>
                /// Fourth tag, stored at slot 3 as a long.
                /// </summary>
                [DataMember(Order=3, EmitDefaultValue=false)]
                public Int64Field InternalAcctId
                {
                    get
                    {
                        return (Int64Field) this.StaticFields[3];
                    }
                    set
                    {
                        this.SetStaticFieldValue<long>(3, value);
                    }
                }

                [DataMember(Order=7, EmitDefaultValue=false)]
                public StringField BankID
                {
                    get
                    {
                        return (StringField) this.StaticFields[7];
                    }
                    set
                    {
                        this.SetStaticFieldValue<string>(7, value);
                    }
                }

                /// <summary>
                /// BankBalance and orderAmt are both stored through SetStaticFieldValue typed as
                /// double, at slots 10 and 11.
                /// </summary>
                [DataMember(Order=10, EmitDefaultValue=false)]
                public DoubleField BankBalance
                {
                    get
                    {
                        return (DoubleField) this.StaticFields[10];
                    }
                    set
                    {
                        this.SetStaticFieldValue<double>(10, value);
                    }
                }

                /// <summary>
                /// Second tag, so it uses slot 1.
                /// </summary>
                [DataMember(Order=1, EmitDefaultValue=false)]
                public Int64Field OrigSerialNo
                {
                    get
                    {
                        return (Int64Field) this.StaticFields[1];
                    }
                    set
                    {
                        this.SetStaticFieldValue<long>(1, value);
                    }
                }

                [DataMember(Order=4, EmitDefaultValue=false)]
                public StringField CurrencyID
                {
                    get
                    {
                        return (StringField) this.StaticFields[4];
                    }
                    set
                    {
                        this.SetStaticFieldValue<string>(4, value);
                    }
                }

                /// <summary>
                /// Seventh tag, stored at slot 6 as a short, between SaveFetchFlag at 5 and BankID
                /// at 7.
                /// </summary>
                [DataMember(Order=6, EmitDefaultValue=false)]
                public Int16Field Sponsor
                {
                    get
                    {
                        return (Int16Field) this.StaticFields[6];
                    }
                    set
                    {
                        this.SetStaticFieldValue<short>(6, value);
                    }
                }

                /// <summary>
                /// First tag in the item list, so it uses slot 0 and is serialized first.
                /// </summary>
                [DataMember(Order=0, EmitDefaultValue=false)]
                public StringField ContractNo
                {
                    get
                    {
                        return (StringField) this.StaticFields[0];
                    }
                    set
                    {
                        this.SetStaticFieldValue<string>(0, value);
                    }
                }

                [DataMember(Order=11, EmitDefaultValue=false)]
                public DoubleField orderAmt
                {
                    get
                    {
                        return (DoubleField) this.StaticFields[11];
                    }
                    set
                    {
                        this.SetStaticFieldValue<double>(11, value);
                    }
                }

                /// <summary>
                /// Thirteenth tag, stored at slot 12 as a short, just before memo.
                /// </summary>
                [DataMember(Order=12, EmitDefaultValue=false)]
                public Int16Field TransStatus
                {
                    get
                    {
                        return (Int16Field) this.StaticFields[12];
                    }
                    set
                    {
                        this.SetStaticFieldValue<short>(12, value);
                    }
                }
            }
        }
    }
}
