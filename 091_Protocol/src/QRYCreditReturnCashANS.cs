/*
 * Defines an answer message that carries a repeating group of credit return cash log records. The
 * outer class fills its shared tag list once, with the base tags and then the group tag, and
 * exposes the group object at slot 5. The nested group is tagged with
 * FieldNumbers.CreditReturnCashLogInfo. Each of its items fills its own list of eleven tags, and
 * each tag's position is both the StaticFields index and the DataMember Order of the item property
 * for that slot.
 */
namespace Protocol
{
    using QUABETRO;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
    public sealed class QRYCreditReturnCashANS : BusinessMessage<QRYCreditReturnCashANS>
    {
        /// <summary>
        /// The code of this message; the constructor passes it to the base.
        /// </summary>
        public const uint MSGCODE = 0xf62e;

        /// <summary>
        /// Runs once for this closed generic type, and its list is kept apart from the lists of
        /// other message types.
        /// </summary>
        static QRYCreditReturnCashANS()
        {
            // Locking SyncRoot keeps any other code that takes the same lock from seeing the list
            // half filled.
            lock (((ICollection) Component<QRYCreditReturnCashANS>.FieldTagNums).SyncRoot)
            {
                // Filling only while the list is empty means a second pass cannot duplicate tags.
                if (Component<QRYCreditReturnCashANS>.FieldTagNums.Count == 0)
                {
                    Component<QRYCreditReturnCashANS>.FieldTagNums.AddRange(BusinessMessage<QRYCreditReturnCashANS>.GetBaseFieldTags());
                    // The message adds only the group tag, after the base tags. The group property
                    // reads its slot at index 5.
                    Component<QRYCreditReturnCashANS>.FieldTagNums.AddRange(new ushort[] { 
                        FieldNumbers.CreditReturnCashLogInfo
                     });
                }
            }
        }

        /// <summary>
        /// Builds an empty message stamped with MSGCODE.
        /// </summary>
        public QRYCreditReturnCashANS() : base(MSGCODE)
        {
        }

        /// <summary>
        /// Returns a fresh, empty instance of this exact type to code working through the base.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYCreditReturnCashANS();
        }

        /// <summary>
        /// When the group is null, the serializer leaves this member out because of
        /// EmitDefaultValue=false.
        /// </summary>
        [DataMember(Order=5, EmitDefaultValue=false)]
        public CreditReturnCashLogInfo CreditReturnCashLogInfoGroup
        {
            get
            {
                // Casts the object held in slot 5. A slot holding another type makes this throw
                // InvalidCastException.
                return (CreditReturnCashLogInfo) this.StaticFields[5];
            }
            set
            {
                // Stores the group object directly in the slot. Only the scalar properties go
                // through SetStaticFieldValue.
                this.StaticFields[5] = value;
            }
        }

        [DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
        public sealed class CreditReturnCashLogInfo : Group<CreditReturnCashLogInfo.CreditReturnCashLogInfoItem>
        {
            /// <summary>
            /// The tag for the group. The group constructor and each item constructor both pass it
            /// to their base.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag) FieldNumbers.CreditReturnCashLogInfo;
            /// <summary>
            /// Being created while the group type's statics are initialized, which happens no later
            /// than the first read of TAGNUM, this instance runs the item's static constructor so
            /// the item tag list is filled before any group exists.
            /// </summary>
            private static CreditReturnCashLogInfoItem item = new CreditReturnCashLogInfoItem();

            public CreditReturnCashLogInfo() : base(TAGNUM)
            {
            }

            /// <summary>
            /// Returns an empty group of this exact nested type.
            /// </summary>
            protected override object NewObject()
            {
                return new QRYCreditReturnCashANS.CreditReturnCashLogInfo();
            }

            [DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
            public sealed class CreditReturnCashLogInfoItem : GroupItem<QRYCreditReturnCashANS.CreditReturnCashLogInfo.CreditReturnCashLogInfoItem>
            {
                /// <summary>
                /// The item list holds no base tags, only the eleven item tags, so InternalAcctId
                /// sits at position 0 and ErrMsg at position 10.
                /// </summary>
                static CreditReturnCashLogInfoItem()
                {
                    lock (((ICollection) Component<QRYCreditReturnCashANS.CreditReturnCashLogInfo.CreditReturnCashLogInfoItem>.FieldTagNums).SyncRoot)
                    {
                        if (Component<QRYCreditReturnCashANS.CreditReturnCashLogInfo.CreditReturnCashLogInfoItem>.FieldTagNums.Count == 0)
                        {
                            // Each property below uses a StaticFields index equal to its tag's
                            // position in this list, with a DataMember Order of the same number.
                            // For example, OccurTime is seventh, so it uses index 6. Reordering
                            // this list changes which slot each property reads.
                            Component<QRYCreditReturnCashANS.CreditReturnCashLogInfo.CreditReturnCashLogInfoItem>.FieldTagNums.AddRange(new ushort[] { FieldNumbers.InternalAcctId, FieldNumbers.AuthCode, FieldNumbers.LoginID, FieldNumbers.AssetsCash, FieldNumbers.FactAssetsCash, FieldNumbers.OrigSerialNo, FieldNumbers.OccurTime, FieldNumbers.ContractNo, FieldNumbers.StatusCode, FieldNumbers.ErrCode, FieldNumbers.ErrMsg });
                        }
                    }
                }

                /// <summary>
                /// Items are built with the group's tag rather than a tag of their own.
                /// </summary>
                public CreditReturnCashLogInfoItem() : base(QRYCreditReturnCashANS.CreditReturnCashLogInfo.TAGNUM)
                {
                }

                protected override object NewObject()
                {
                    return new QRYCreditReturnCashANS.CreditReturnCashLogInfo.CreditReturnCashLogInfoItem();
                }

                /// <summary>
                /// The properties are declared out of index order. The index decides the slot and
                /// Order decides the serialization position. This value is stored as a long.
                /// </summary>
                [DataMember(Order=6, EmitDefaultValue=false)]
                public Int64Field OccurTime
                {
                    get
                    {
                        return (Int64Field) this.StaticFields[6];
                    }
                    set
                    {
                        this.SetStaticFieldValue<long>(6, value);
                    }
                }

                /// <summary>
                /// Fifth tag, stored as a double at slot 4, right after AssetsCash at 3.
                /// </summary>
                [DataMember(Order=4, EmitDefaultValue=false)]
                public DoubleField FactAssetsCash
                {
                    get
                    {
                        return (DoubleField) this.StaticFields[4];
                    }
                    set
                    {
                        this.SetStaticFieldValue<double>(4, value);
                    }
                }

                /// <summary>
                /// Sixth tag, so it uses slot 5.
                /// </summary>
                [DataMember(Order=5, EmitDefaultValue=false)]
                public Int64Field OrigSerialNo
                {
                    get
                    {
                        return (Int64Field) this.StaticFields[5];
                    }
                    set
                    {
                        this.SetStaticFieldValue<long>(5, value);
                    }
                }

                /// <summary>
                /// Last tag, so it uses slot 10 and has the highest Order. It is omitted from
                /// output when null.
                /// </summary>
                [DataMember(Order=10, EmitDefaultValue=false)]
                public StringField ErrMsg
                {
                    get
                    {
                        return (StringField) this.StaticFields[10];
                    }
                    set
                    {
                        this.SetStaticFieldValue<string>(10, value);
                    }
                }

                /// <summary>
                /// ErrCode sits at slot 9, between StatusCode at 8 and ErrMsg at 10, as in the tag
                /// list.
                /// </summary>
                [DataMember(Order=9, EmitDefaultValue=false)]
                public StringField ErrCode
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

                [DataMember(Order=3, EmitDefaultValue=false)]
                public DoubleField AssetsCash
                {
                    get
                    {
                        return (DoubleField) this.StaticFields[3];
                    }
                    set
                    {
                        this.SetStaticFieldValue<double>(3, value);
                    }
                }

                /// <summary>
                /// Second tag, so it uses slot 1, and it is stored as a string.
                /// </summary>
                [DataMember(Order=1, EmitDefaultValue=false)]
                public StringField AuthCode
                {
                    get
                    {
                        return (StringField) this.StaticFields[1];
                    }
                    set
                    {
                        this.SetStaticFieldValue<string>(1, value);
                    }
                }

                /// <summary>
                /// First tag, so it uses slot 0 and is serialized first.
                /// </summary>
                [DataMember(Order=0, EmitDefaultValue=false)]
                public Int64Field InternalAcctId
                {
                    get
                    {
                        return (Int64Field) this.StaticFields[0];
                    }
                    set
                    {
                        this.SetStaticFieldValue<long>(0, value);
                    }
                }

                /// <summary>
                /// Third tag, stored as a string at slot 2.
                /// </summary>
                [DataMember(Order=2, EmitDefaultValue=false)]
                public StringField LoginID
                {
                    get
                    {
                        return (StringField) this.StaticFields[2];
                    }
                    set
                    {
                        this.SetStaticFieldValue<string>(2, value);
                    }
                }

                [DataMember(Order=8, EmitDefaultValue=false)]
                public StringField StatusCode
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

                /// <summary>
                /// Eighth tag, so it uses slot 7, just before StatusCode.
                /// </summary>
                [DataMember(Order=7, EmitDefaultValue=false)]
                public StringField ContractNo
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
            }
        }
    }
}
