/*
 * Defines the answer message for account assets. The message is made of the base message's fields,
 * a ThirdSystemId string and one repeating group, and each group item holds AcctID, CurrencyID,
 * fifteen numeric amounts and an integer Flag. The message class and the item class each fill
 * their static FieldTagNums list once, under a lock. Properties read and write StaticFields by
 * fixed index, and each index matches the property's DataMember Order. The items share the group's
 * tag through GroupAccountAsset2.TAGNUM. The group's static item field forces the item's tag list
 * to be built as soon as the group type initializes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class GWQRYAccountAssetANS : BusinessMessage<GWQRYAccountAssetANS>
    {
        /// <summary>
        /// Code passed to the base constructor, so every instance built with the public constructor
        /// is stamped with this message code.
        /// </summary>
        public const uint MSGCODE = 1062002;

        /// <summary>
        /// Runs once per type, before first use, and registers the tags this message carries in the
        /// shared FieldTagNums list.
        /// </summary>
        static GWQRYAccountAssetANS()
        {
            // The list's SyncRoot is the lock, so a concurrent reader or filler that locks the
            // same root cannot see a half-filled list.
            lock ( ((ICollection)FieldTagNums).SyncRoot )
            {
                // An already filled list is left untouched, which keeps tags from being added
                // twice.
                if ( FieldTagNums.Count == 0 )
                {
                    // The base tags go in first and this message's two tags after them, in the
                    // same order as the slot indices 5 and 6 used by the properties below.
                    FieldTagNums.AddRange( BusinessMessage<GWQRYAccountAssetANS>.GetBaseFieldTags() );
                    FieldTagNums.AddRange( new List<ushort>()
                    {
                        FieldNumbers.ThirdSystemId,
                        FieldNumbers.GroupAccountAsset2
                    } );
                }
            }
        }

        /// <summary>
        /// Gives a new message only its message code. Every field slot is left as the base class
        /// sets it up.
        /// </summary>
        public GWQRYAccountAssetANS() : 
            base(MSGCODE)
        {
        }

        /// <summary>
        /// 创建新的对象
        /// </summary>
        /// <returns>对象</returns>
        protected override object NewObject()
        {
            // Factory override that hands back a fresh, empty instance of this concrete type
            // rather than of the generic base.
            return new GWQRYAccountAssetANS();
        }

        /// <summary>
        /// Slot 5 is the first slot after the base message's fields. The index, the DataMember
        /// Order and the tag's place in FieldTagNums have to change together.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public StringField ThirdSystemId
        {
            get
            {
                // A hard cast, so a slot that holds some other field type throws
                // InvalidCastException instead of returning null.
                return (StringField)this.StaticFields[5];
            }
            set
            {
                this.SetStaticFieldValue<string>(5, value);
            }
        }

        /// <summary>
        /// With EmitDefaultValue false, a null group is left out of the serialized data instead of
        /// being written as an empty element.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public GroupAccountAsset2 GroupAccountAsset2Group
        {
            get
            {
                return (GroupAccountAsset2)this.StaticFields[6];
            }
            set
            {
                // Stores the group object straight into slot 6. Unlike the scalar properties, it
                // does not go through SetStaticFieldValue.
                this.StaticFields[6] = value;
            }
        }

        [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class GroupAccountAsset2 : Group<GroupAccountAsset2.GroupAccountAsset2Item>
        {
            /// <summary>
            /// Shared by the group and by every item it contains. The item constructor passes this
            /// same value to its base.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.GroupAccountAsset2;

            public GroupAccountAsset2()
                : base(TAGNUM)
            {
            }

            /// <summary>
            /// 创建新的对象
            /// </summary>
            /// <returns>对象</returns>
            protected override object NewObject()
            {
                return new GroupAccountAsset2();
            }

            /// <summary>
            /// Building one item while the group type initializes makes the item's static
            /// constructor run, so the item's tag list is already filled when the first group is
            /// used.
            /// </summary>
            private static GroupAccountAsset2Item item = new GroupAccountAsset2Item();

            [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class GroupAccountAsset2Item : GroupItem<GroupAccountAsset2Item>
            {
                /// <summary>
                /// Fills the item's tag list in slot order: AcctID is at 0 and Flag is at 16,
                /// seventeen tags in all. Each property below reads the slot at the position of its
                /// tag in this list.
                /// </summary>
                static GroupAccountAsset2Item()
                {
                    lock ( ((ICollection)FieldTagNums).SyncRoot )
                    {
                        if ( FieldTagNums.Count == 0 )
                        {
                            FieldTagNums.AddRange( new List<ushort>()
                            {
                                FieldNumbers.AcctID,
                                FieldNumbers.CurrencyID,
                                FieldNumbers.CurrentAmt,
                                FieldNumbers.UsableAmt,
                                FieldNumbers.MarginUsedAmt,
                                FieldNumbers.TradeFrozenAmt,
                                FieldNumbers.CurrentAmtForAsset,
                                FieldNumbers.CurrentStkValue,
                                FieldNumbers.ProfitAndLoss,
                                FieldNumbers.CashMovementAmt,
                                FieldNumbers.ClosePNL,
                                FieldNumbers.YdMarginUsedAmt,
                                FieldNumbers.T2ExtraUsableAmt,
                                FieldNumbers.RiskDegree,
                                FieldNumbers.RealRiskDegree,
                                FieldNumbers.AssetsTotalValue,
                                FieldNumbers.Flag
                            } );
                        }
                    }
                }

                /// <summary>
                /// Slot 0 comes first in the item. Inserting a new tag ahead of it would shift
                /// every later index and every Order value.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 0)]
                public StringField AcctID
                {
                    get
                    {
                        return (StringField)this.StaticFields[0];
                    }
                    set
                    {
                        this.SetStaticFieldValue<string>(0, value);
                    }
                }

                [DataMember(EmitDefaultValue = false, Order = 1)]
                public StringField CurrencyID
                {
                    get
                    {
                        return (StringField)this.StaticFields[1];
                    }
                    set
                    {
                        this.SetStaticFieldValue<string>(1, value);
                    }
                }

                /// <summary>
                /// From slot 2 up to slot 15 every property is a DoubleField and is written through
                /// SetStaticFieldValue&lt;double&gt;.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 2)]
                public DoubleField CurrentAmt
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[2];
                    }
                    set
                    {
                        this.SetStaticFieldValue<double>(2, value);
                    }
                }

                [DataMember(EmitDefaultValue = false, Order = 3)]
                public DoubleField UsableAmt
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[3];
                    }
                    set
                    {
                        this.SetStaticFieldValue<double>(3, value);
                    }
                }

                [DataMember(EmitDefaultValue = false, Order = 4)]
                public DoubleField MarginUsedAmt
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[4];
                    }
                    set
                    {
                        this.SetStaticFieldValue<double>(4, value);
                    }
                }

                [DataMember(EmitDefaultValue = false, Order = 5)]
                public DoubleField TradeFrozenAmt
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[5];
                    }
                    set
                    {
                        this.SetStaticFieldValue<double>(5, value);
                    }
                }

                [DataMember(EmitDefaultValue = false, Order = 6)]
                public DoubleField CurrentAmtForAsset
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[6];
                    }
                    set
                    {
                        this.SetStaticFieldValue<double>(6, value);
                    }
                }

                [DataMember(EmitDefaultValue = false, Order = 7)]
                public DoubleField CurrentStkValue
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[7];
                    }
                    set
                    {
                        this.SetStaticFieldValue<double>(7, value);
                    }
                }

                [DataMember(EmitDefaultValue = false, Order = 8)]
                public DoubleField ProfitAndLoss
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[8];
                    }
                    set
                    {
                        this.SetStaticFieldValue<double>(8, value);
                    }
                }

                [DataMember(EmitDefaultValue = false, Order = 9)]
                public DoubleField CashMovementAmt
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[9];
                    }
                    set
                    {
                        this.SetStaticFieldValue<double>(9, value);
                    }
                }

                [DataMember(EmitDefaultValue = false, Order = 10)]
                public DoubleField ClosePNL
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[10];
                    }
                    set
                    {
                        this.SetStaticFieldValue<double>(10, value);
                    }
                }

                [DataMember(EmitDefaultValue = false, Order = 11)]
                public DoubleField YdMarginUsedAmt
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[11];
                    }
                    set
                    {
                        this.SetStaticFieldValue<double>(11, value);
                    }
                }

                [DataMember(EmitDefaultValue = false, Order = 12)]
                public DoubleField T2ExtraUsableAmt
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[12];
                    }
                    set
                    {
                        this.SetStaticFieldValue<double>(12, value);
                    }
                }

                [DataMember(EmitDefaultValue = false, Order = 13)]
                public DoubleField RiskDegree
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[13];
                    }
                    set
                    {
                        this.SetStaticFieldValue<double>(13, value);
                    }
                }

                [DataMember(EmitDefaultValue = false, Order = 14)]
                public DoubleField RealRiskDegree
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[14];
                    }
                    set
                    {
                        this.SetStaticFieldValue<double>(14, value);
                    }
                }

                [DataMember(EmitDefaultValue = false, Order = 15)]
                public DoubleField AssetsTotalValue
                {
                    get
                    {
                        return (DoubleField)this.StaticFields[15];
                    }
                    set
                    {
                        this.SetStaticFieldValue<double>(15, value);
                    }
                }

                /// <summary>
                /// The only integer slot in the item. It is cast to Int32Field, so it cannot be
                /// read as a DoubleField.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 16)]
                public Int32Field Flag
                {
                    get
                    {
                        return (Int32Field)this.StaticFields[16];
                    }
                    set
                    {
                        this.SetStaticFieldValue<int>(16, value);
                    }
                }

                /// <summary>
                /// Ties the item to the group's tag instead of a tag of its own.
                /// </summary>
                public GroupAccountAsset2Item()
                    : base(GroupAccountAsset2.TAGNUM)
                {
                }
                /// <summary>
                /// Factory override that returns a new, empty item of this type.
                /// </summary>
                protected override object NewObject()
                {
                    return new GroupAccountAsset2Item();
                }
            }
        }

    }
}
