/*
 * Defines the request and answer pair for today's K-data. The request names a quotation source and
 * a stock, and bounds the records with StartSeqNo and EndSeqNo. The answer carries the source and
 * stock and returns the records in a TodayKDataDetail group of TodayKDataDetailItem entries. Each
 * type registers its field tags once in a static constructor under a lock, and its properties read
 * and write StaticFields slots numbered in that tag order. The items use the same nine slots,
 * names and field types as slots 0 to 8 of the KDataDetail2 items, but here every item tag is
 * required.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
    [System.Runtime.Serialization.DataContract(Namespace = CompInfo.CUST_NAMESPACE)]
    public sealed class MKTGetTodayKDataREQ : BusinessMessage<MKTGetTodayKDataREQ>
    {
        /// <summary>
        /// Request code. The answer below uses 0x138DE, so the two directions carry different
        /// codes.
        /// </summary>
        public const UInt32 MSGCODE = 0x138D3;

        static MKTGetTodayKDataREQ()
        {
            // The Count == 0 check inside the lock means a second run of this block, or another
            // thread racing it, adds nothing.
            lock (Component<MKTGetTodayKDataREQ>.FieldTagNums.SyncRoot)
            {
                if (Component<MKTGetTodayKDataREQ>.FieldTagNums.Count == 0)
                {
                    // Base tags first, then the four body tags in slot order 5 to 8.
                    Component<MKTGetTodayKDataREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<MKTGetTodayKDataREQ>.FieldTagNums.AddRange(new List<ushort>
					{
                        FieldNumbers.QuotationSource,
                        FieldNumbers.StkID,
                        FieldNumbers.StartSeqNo,
                        FieldNumbers.EndSeqNo
					});
                }
            }
        }
        public MKTGetTodayKDataREQ()
            : base(MSGCODE)
        {

        }
        protected override object NewObject()
        {
            return new MKTGetTodayKDataREQ();
        }

        #region Body Fields
        /// <summary>
        /// Slot number equals Order for each body property. With EmitDefaultValue = false, a null
        /// field is omitted when the message is serialized by the data-contract serializer.
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
        public QUABETRO.StringField QuotationSource
        {
            get
            {
                // The as-cast returns null when the slot is empty or holds a different field type.
                return StaticFields[5] as QUABETRO.StringField;
            }
            set
            {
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
        /// <summary>
        /// StartSeqNo and EndSeqNo are independent Int32 fields; this class does not enforce any
        /// ordering between them.
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 7)]
        public QUABETRO.Int32Field StartSeqNo
        {
            get
            {
                return StaticFields[7] as QUABETRO.Int32Field;
            }
            set
            {
                SetStaticFieldValue(7, value);
            }
        }
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 8)]
        public QUABETRO.Int32Field EndSeqNo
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
        #endregion

    }

    [System.Runtime.Serialization.DataContract(Namespace = CompInfo.CUST_NAMESPACE)]
    public sealed class MKTGetTodayKDataANS : BusinessMessage<MKTGetTodayKDataANS>
    {
        /// <summary>
        /// Answer code, different from the request's 0x138D3.
        /// </summary>
        public const UInt32 MSGCODE = 0x138DE;
        static MKTGetTodayKDataANS()
        {
            // Registers the base tags, then QuotationSource, StkID and the group tag, matching
            // slots 5 to 7.
            lock (Component<MKTGetTodayKDataANS>.FieldTagNums.SyncRoot)
            {
                if (Component<MKTGetTodayKDataANS>.FieldTagNums.Count == 0)
                {
                    Component<MKTGetTodayKDataANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<MKTGetTodayKDataANS>.FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.QuotationSource,
						FieldNumbers.StkID,
                        FieldNumbers.TodayKDataDetail
					});
                }
            }
        }
        public MKTGetTodayKDataANS()
            : base(MSGCODE)
        {

        }
        protected override object NewObject()
        {
            return new MKTGetTodayKDataANS();
        }

        #region Body Fields
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
        public QUABETRO.StringField QuotationSource
        {
            get
            {
                return StaticFields[5] as QUABETRO.StringField;
            }
            set
            {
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
        /// <summary>
        /// Slot 7 holds the detail group. The setter assigns StaticFields directly, bypassing the
        /// SetStaticFieldValue call the scalar fields use.
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 7)]
        public TodayKDataDetail TodayKDataDetailGroup
        {
            get
            {
                return StaticFields[7] as TodayKDataDetail;
            }
            set
            {
                StaticFields[7] = value;
            }
        }
        #endregion

        #region TodayKDataDetail class
        /// <summary>
        /// Repeating group identified by the TodayKDataDetail tag; its items carry the same tag
        /// through their constructor.
        /// </summary>
        [System.Runtime.Serialization.DataContract(Namespace = CompInfo.CUST_NAMESPACE)]
        public sealed class TodayKDataDetail : Group<TodayKDataDetail.TodayKDataDetailItem>
        {
            public static readonly QUABETRO.Tag TAGNUM = (QUABETRO.Tag)FieldNumbers.TodayKDataDetail;
            /// <summary>
            /// Building this instance during type initialisation runs TodayKDataDetailItem's static
            /// constructor. Since the group constructor reads TAGNUM, the item's tag lists are
            /// filled by the time the first group exists.
            /// </summary>
            private static TodayKDataDetailItem item = new TodayKDataDetailItem();
            public TodayKDataDetail()
                : base(TAGNUM)
            {
            }
            protected override object NewObject()
            {
                return new TodayKDataDetail();
            }

            #region TodayKDataDetailItem class
            [System.Runtime.Serialization.DataContract(Namespace = CompInfo.CUST_NAMESPACE)]
            public sealed class TodayKDataDetailItem : GroupItem<TodayKDataDetailItem>
            {
                /// <summary>
                /// Both lists receive the same nine tags, so every item field counts as required.
                /// An optional field would be added to FieldTagNums only.
                /// </summary>
                static TodayKDataDetailItem()
                {
                    lock (Component<TodayKDataDetailItem>.FieldTagNums.SyncRoot)
                    {
                        if (Component<TodayKDataDetailItem>.FieldTagNums.Count == 0)
                        {
                            Component<TodayKDataDetailItem>.FieldTagNums.AddRange(new List<ushort> {
								  FieldNumbers.SequenceNo,
								  FieldNumbers.KnockTime,
								  FieldNumbers.Closeprice,
								  FieldNumbers.HighPrice,
								  FieldNumbers.Lowprice,
								  FieldNumbers.OpenPrice,
								  FieldNumbers.TotalVolume,
								  FieldNumbers.TotalKnockAmt,
								  FieldNumbers.knockAvgPrice
							});
                        }

                        // The required list is swapped for a new one only while it is empty, so
                        // the first assignment sticks and later runs change nothing.
                        if (Component<TodayKDataDetailItem>.StaticRequireFieldTagNums.Count == 0)
                        {
                            Component<TodayKDataDetailItem>.StaticRequireFieldTagNums =
                                new List<ushort> {
								  FieldNumbers.SequenceNo,
								  FieldNumbers.KnockTime,
								  FieldNumbers.Closeprice,
								  FieldNumbers.HighPrice,
								  FieldNumbers.Lowprice,
								  FieldNumbers.OpenPrice,
								  FieldNumbers.TotalVolume,
								  FieldNumbers.TotalKnockAmt,
								  FieldNumbers.knockAvgPrice
								};
                        }
                    }
                }

                #region Body Fields
                /// <summary>
                /// Slots start at 0 because items carry no base tags. Slot number, Order and tag
                /// position are kept equal for all nine fields.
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
                /// <summary>
                /// Last of the nine slots. The property keeps the same lower-case first letter as
                /// the FieldNumbers constant it pairs with.
                /// </summary>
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
                #endregion
                /// <summary>
                /// Passes the group's TAGNUM, so items and their group share one tag.
                /// </summary>
                public TodayKDataDetailItem()
                    : base(TodayKDataDetail.TAGNUM)
                {
                }
                /// <summary>
                /// Returns a new, empty item of the same type.
                /// </summary>
                protected override object NewObject()
                {
                    return new TodayKDataDetailItem();
                }
            }
            #endregion
        }
        #endregion
    }
}
