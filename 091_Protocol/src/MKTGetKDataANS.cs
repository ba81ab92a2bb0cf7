/*
 * Defines the answer message that carries K-data records. It has a fixed set of query fields
 * (quotation source, stock id, action flag, an integer parameter, begin and end dates, and a tick
 * sequence number). It also has a repeating group whose items each hold a sequence number, time,
 * open/high/low/close prices, volume, amounts and a few optional values. Each class registers its
 * field tags once in a static constructor, and its properties read and write numbered StaticFields
 * slots laid out in the same order as those tags. The message keeps one KDataDetail2 group in slot
 * 12, and that group's KDataDetail2Item entries are tagged with the group's own TAGNUM.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
    [System.Runtime.Serialization.DataContract(Namespace = CompInfo.CUST_NAMESPACE)]
    public sealed class MKTGetKDataANS : BusinessMessage<MKTGetKDataANS>
    {
        /// <summary>
        /// Passed to BusinessMessage by the constructor, so every instance of this answer carries
        /// this code.
        /// </summary>
        public const UInt32 MSGCODE = 0x138D8;
        /// <summary>
        /// Component&lt;MKTGetKDataANS&gt; is a distinct closed generic type, so this tag list
        /// belongs to this message alone. The lock on SyncRoot plus the Count == 0 test stop the
        /// list from being filled twice if the block runs again or two threads race.
        /// </summary>
        static MKTGetKDataANS()
        {
            lock (Component<MKTGetKDataANS>.FieldTagNums.SyncRoot)
            {
                if (Component<MKTGetKDataANS>.FieldTagNums.Count == 0)
                {
                    // Base tags go first, then the body tags. The body list follows the same order
                    // as property slots 5 to 12 below, so a new field needs both a tag here and a
                    // property with the next slot and Order.
                    Component<MKTGetKDataANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<MKTGetKDataANS>.FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.QuotationSource,
						FieldNumbers.StkID,
						FieldNumbers.ActionFlag,
						FieldNumbers.IntParam,
						FieldNumbers.BeginDate,
						FieldNumbers.EndDate,
						FieldNumbers.TickSequenceNo,
						FieldNumbers.KDataDetail2
					});
                }
            }
        }
        /// <summary>
        /// Every instance is built with MSGCODE, so the code cannot differ between instances of
        /// this class.
        /// </summary>
        public MKTGetKDataANS()
            : base(MSGCODE)
        {

        }
        /// <summary>
        /// Produces a new, empty instance of this concrete type; nothing from the current message
        /// is copied into it.
        /// </summary>
        protected override object NewObject()
        {
            return new MKTGetKDataANS();
        }

        #region Body Fields
        /// <summary>
        /// Each body property uses a StaticFields slot equal to its Order value. EmitDefaultValue =
        /// false makes the data-contract serializer leave the member out when it is null.
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
        public QUABETRO.StringField QuotationSource
        {
            get
            {
                // The as-cast yields null when the slot is empty or holds a field of another type,
                // so callers check for null before reading a value.
                return StaticFields[5] as QUABETRO.StringField;
            }
            set
            {
                // Scalar setters go through SetStaticFieldValue; only the group property at slot
                // 12 writes its StaticFields slot directly.
                SetStaticFieldValue(5, value);
            }
        }
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 6)]
        public QUABETRO.StringField StkID
        {
            get
            {
                return StaticFields[6] as QUABETRO.StringField;
            }
            set
            {
                SetStaticFieldValue(6, value);
            }
        }
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 7)]
        public QUABETRO.CharField ActionFlag
        {
            get
            {
                return StaticFields[7] as QUABETRO.CharField;
            }
            set
            {
                SetStaticFieldValue(7, value);
            }
        }
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 8)]
        public QUABETRO.Int32Field IntParam
        {
            get
            {
                return StaticFields[8] as QUABETRO.Int32Field;
            }
            set
            {
                SetStaticFieldValue(8, value);
            }
        }
        /// <summary>
        /// BeginDate and EndDate are Int64Field values, 64-bit integers rather than formatted date
        /// strings.
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 9)]
        public QUABETRO.Int64Field BeginDate
        {
            get
            {
                return StaticFields[9] as QUABETRO.Int64Field;
            }
            set
            {
                SetStaticFieldValue(9, value);
            }
        }
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 10)]
        public QUABETRO.Int64Field EndDate
        {
            get
            {
                return StaticFields[10] as QUABETRO.Int64Field;
            }
            set
            {
                SetStaticFieldValue(10, value);
            }
        }
        /// <summary>
        /// This message-level TickSequenceNo lives in slot 11. It is separate from the item-level
        /// TickSequenceNo in slot 12 of each KDataDetail2Item.
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 11)]
        public QUABETRO.Int32Field TickSequenceNo
        {
            get
            {
                return StaticFields[11] as QUABETRO.Int32Field;
            }
            set
            {
                SetStaticFieldValue(11, value);
            }
        }
        /// <summary>
        /// Holds the repeating group of detail records. Unlike the scalar fields, the setter stores
        /// the value straight into slot 12 without calling SetStaticFieldValue.
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 12)]
        public KDataDetail2 KDataDetail2Group
        {
            get
            {
                return StaticFields[12] as KDataDetail2;
            }
            set
            {
                StaticFields[12] = value;
            }
        }
        #endregion

        #region KDataDetail2 class
        /// <summary>
        /// Repeating group of KDataDetail2Item entries, identified by the KDataDetail2 tag that
        /// closes the message's tag list.
        /// </summary>
        [System.Runtime.Serialization.DataContract(Namespace = CompInfo.CUST_NAMESPACE)]
        public sealed class KDataDetail2 : Group<KDataDetail2.KDataDetail2Item>
        {
            /// <summary>
            /// Shared by the group and by every item, because KDataDetail2Item's constructor passes
            /// this same tag to its base.
            /// </summary>
            public static readonly QUABETRO.Tag TAGNUM = (QUABETRO.Tag)FieldNumbers.KDataDetail2;
            /// <summary>
            /// Initialising this static field constructs one item, which runs KDataDetail2Item's
            /// static constructor. The group constructor reads TAGNUM and so triggers this type's
            /// initialisation, which means the item's tag lists are filled as soon as the first
            /// group is built.
            /// </summary>
            private static KDataDetail2Item item = new KDataDetail2Item();
            public KDataDetail2()
                : base(TAGNUM)
            {
            }
            /// <summary>
            /// Returns a new, empty group of the same type.
            /// </summary>
            protected override object NewObject()
            {
                return new KDataDetail2();
            }

            #region KDataDetail2Item class
            [System.Runtime.Serialization.DataContract(Namespace = CompInfo.CUST_NAMESPACE)]
            public sealed class KDataDetail2Item : GroupItem<KDataDetail2Item>
            {
                /// <summary>
                /// Fills two lists once under a single lock: FieldTagNums with all 13 item tags in
                /// slot order 0 to 12, and StaticRequireFieldTagNums with the tags every item is
                /// required to carry.
                /// </summary>
                static KDataDetail2Item()
                {
                    lock (Component<KDataDetail2Item>.FieldTagNums.SyncRoot)
                    {
                        if (Component<KDataDetail2Item>.FieldTagNums.Count == 0)
                        {
                            Component<KDataDetail2Item>.FieldTagNums.AddRange(new List<ushort> {
								  FieldNumbers.SequenceNo,
								  FieldNumbers.KnockTime,
								  FieldNumbers.Closeprice,
								  FieldNumbers.HighPrice,
								  FieldNumbers.Lowprice,
								  FieldNumbers.OpenPrice,
								  FieldNumbers.TotalVolume,
								  FieldNumbers.TotalKnockAmt,
								  FieldNumbers.knockAvgPrice,
								  FieldNumbers.IOPV,
								  FieldNumbers.OpenPosition,
								  FieldNumbers.SettlementPrice,
								  FieldNumbers.TickSequenceNo
							});
                        }

                        // The required list is replaced by a new list rather than appended to, and
                        // only while it is empty. It names 10 of the 13 tags; IOPV,
                        // SettlementPrice and TickSequenceNo are the three left out.
                        if (Component<KDataDetail2Item>.StaticRequireFieldTagNums.Count == 0)
                        {
                            Component<KDataDetail2Item>.StaticRequireFieldTagNums =
                                new List<ushort> {
								  FieldNumbers.SequenceNo,
								  FieldNumbers.KnockTime,
								  FieldNumbers.Closeprice,
								  FieldNumbers.HighPrice,
								  FieldNumbers.Lowprice,
								  FieldNumbers.OpenPrice,
								  FieldNumbers.TotalVolume,
								  FieldNumbers.TotalKnockAmt,
								  FieldNumbers.knockAvgPrice,
								  FieldNumbers.OpenPosition
								};
                        }
                    }
                }

                #region Body Fields
                /// <summary>
                /// Item slots start at 0 because the item adds no base tags. Slot number, Order and
                /// position in FieldTagNums are kept equal for all 13 fields.
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 0)]
                public QUABETRO.Int32Field SequenceNo
                {
                    get
                    {
                        return StaticFields[0] as QUABETRO.Int32Field;
                    }
                    set
                    {
                        SetStaticFieldValue(0, value);
                    }
                }
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 1)]
                public QUABETRO.Int64Field KnockTime
                {
                    get
                    {
                        return StaticFields[1] as QUABETRO.Int64Field;
                    }
                    set
                    {
                        SetStaticFieldValue(1, value);
                    }
                }
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 2)]
                public QUABETRO.DoubleField Closeprice
                {
                    get
                    {
                        return StaticFields[2] as QUABETRO.DoubleField;
                    }
                    set
                    {
                        SetStaticFieldValue(2, value);
                    }
                }
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 3)]
                public QUABETRO.DoubleField HighPrice
                {
                    get
                    {
                        return StaticFields[3] as QUABETRO.DoubleField;
                    }
                    set
                    {
                        SetStaticFieldValue(3, value);
                    }
                }
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 4)]
                public QUABETRO.DoubleField Lowprice
                {
                    get
                    {
                        return StaticFields[4] as QUABETRO.DoubleField;
                    }
                    set
                    {
                        SetStaticFieldValue(4, value);
                    }
                }
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
                public QUABETRO.DoubleField OpenPrice
                {
                    get
                    {
                        return StaticFields[5] as QUABETRO.DoubleField;
                    }
                    set
                    {
                        SetStaticFieldValue(5, value);
                    }
                }
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 6)]
                public QUABETRO.Int64Field TotalVolume
                {
                    get
                    {
                        return StaticFields[6] as QUABETRO.Int64Field;
                    }
                    set
                    {
                        SetStaticFieldValue(6, value);
                    }
                }
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 7)]
                public QUABETRO.DoubleField TotalKnockAmt
                {
                    get
                    {
                        return StaticFields[7] as QUABETRO.DoubleField;
                    }
                    set
                    {
                        SetStaticFieldValue(7, value);
                    }
                }
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 8)]
                public QUABETRO.DoubleField knockAvgPrice
                {
                    get
                    {
                        return StaticFields[8] as QUABETRO.DoubleField;
                    }
                    set
                    {
                        SetStaticFieldValue(8, value);
                    }
                }
                /// <summary>
                /// IOPV is one of the three tags absent from the required list.
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 9)]
                public QUABETRO.DoubleField IOPV
                {
                    get
                    {
                        return StaticFields[9] as QUABETRO.DoubleField;
                    }
                    set
                    {
                        SetStaticFieldValue(9, value);
                    }
                }
                /// <summary>
                /// Sits between IOPV and SettlementPrice, yet unlike them it is in the required
                /// list.
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 10)]
                public QUABETRO.Int64Field OpenPosition
                {
                    get
                    {
                        return StaticFields[10] as QUABETRO.Int64Field;
                    }
                    set
                    {
                        SetStaticFieldValue(10, value);
                    }
                }
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 11)]
                public QUABETRO.DoubleField SettlementPrice
                {
                    get
                    {
                        return StaticFields[11] as QUABETRO.DoubleField;
                    }
                    set
                    {
                        SetStaticFieldValue(11, value);
                    }
                }
                /// <summary>
                /// Last slot, 12, matching the thirteenth tag in FieldTagNums; it is not in the
                /// required list.
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 12)]
                public QUABETRO.Int32Field TickSequenceNo
                {
                    get
                    {
                        return StaticFields[12] as QUABETRO.Int32Field;
                    }
                    set
                    {
                        SetStaticFieldValue(12, value);
                    }
                }
                #endregion
                /// <summary>
                /// Items are tagged with the group's TAGNUM rather than a tag of their own.
                /// </summary>
                public KDataDetail2Item()
                    : base(KDataDetail2.TAGNUM)
                {
                }
                /// <summary>
                /// Returns a new, empty item of the same type.
                /// </summary>
                protected override object NewObject()
                {
                    return new KDataDetail2Item();
                }
            }
            #endregion
        }
        #endregion

    }
}
