/*
 * Defines three tagged business messages for a query protocol: a stock delivery order answer (code
 * 1060012), a new stock allotment info request (1060015) and its answer (1060016). Each message
 * type fills a static, per-type list of field tag numbers once, in its static constructor, with
 * the base tags first and its own tags after. Its typed properties read and write fixed
 * StaticFields slots whose indices follow that list. The two answers each carry a repeating group;
 * the group's items have their own tag list, starting at slot 0, and carry the group's tag.
 * DataContract attributes let the same shape pass through DataContractSerializer, with each Order
 * matching the slot index.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;
namespace Protocol
{
    /// <summary>
    /// Answer message holding a query string and a repeating group of delivery order rows; its two
    /// own fields sit in StaticFields slots 5 and 6.
    /// </summary>
    [DataContract(Namespace="http://trading.example/Protocol")]
    public sealed class GWQRYStockDeliveryOrderANS : BusinessMessage<GWQRYStockDeliveryOrderANS>
    {
        /// <summary>
        /// The code of this message; the constructor passes it to the base.
        /// </summary>
        public const uint MSGCODE = 1060012u;

        /// <summary>
        /// Runs once per type before first use and builds the tag list in
        /// Component&lt;GWQRYStockDeliveryOrderANS&gt;.FieldTagNums, a static list specific to this
        /// type argument.
        /// </summary>
        static GWQRYStockDeliveryOrderANS()
        {
            // Locks through the list's ICollection.SyncRoot, so code synchronizing on the same
            // root cannot see the list half filled.
            lock (((ICollection)QUABETRO.Component<GWQRYStockDeliveryOrderANS>.FieldTagNums).SyncRoot)
            {
                // Appends only while the list is empty, so if it has already been filled the tags
                // are not added a second time and slot positions stay as they were.
                if (QUABETRO.Component<GWQRYStockDeliveryOrderANS>.FieldTagNums.Count == 0)
                {
                    // Base tags go first and the own properties start at slot 5; putting own tags
                    // ahead of the base ones would shift every index.
                    QUABETRO.Component<GWQRYStockDeliveryOrderANS>.FieldTagNums.AddRange(BusinessMessage<GWQRYStockDeliveryOrderANS>.GetBaseFieldTags());
                    // Order here is QueryPostStr then StockDeliveryOrder, matching the getters on
                    // slots 5 and 6; a new field would be appended here and take the next slot, 7.
                    QUABETRO.Component<GWQRYStockDeliveryOrderANS>.FieldTagNums.AddRange(new List<ushort> { FieldNumbers.QueryPostStr, FieldNumbers.StockDeliveryOrder });
                }
            }
        }

        /// <summary>
        /// Builds an empty message stamped with MSGCODE.
        /// </summary>
        public GWQRYStockDeliveryOrderANS()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// Factory hook for the base class: returns a new, empty message of this exact type rather
        /// than a copy of this one.
        /// </summary>
        protected override object NewObject()
        {
            return new GWQRYStockDeliveryOrderANS();
        }

        /// <summary>
        /// EmitDefaultValue=false makes DataContractSerializer skip this member while it holds its
        /// default value, and Order 5 keeps the serialized order in step with the slot index.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public StringField QueryPostStr
        {
            get { return (StringField)this.StaticFields[5]; }
            set { base.SetStaticFieldValue(5, value); }
        }

        /// <summary>
        /// Exposes the repeating group stored in slot 6; the getter casts whatever the slot holds
        /// to the group type.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public GWQRYStockDeliveryOrderANS.StockDeliveryOrder StockDeliveryOrderGroup
        {
            get { return (GWQRYStockDeliveryOrderANS.StockDeliveryOrder)this.StaticFields[6]; }
            // Unlike the scalar setters, the group is stored by assigning the slot directly
            // instead of going through SetStaticFieldValue.
            set { this.StaticFields[6] = value; }
        }

        /// <summary>
        /// Repeating group of delivery order rows, identified by the StockDeliveryOrder tag number;
        /// each row is a StockDeliveryOrderItem.
        /// </summary>
        [DataContract(Namespace="http://trading.example/Protocol")]
        public sealed class StockDeliveryOrder : Group<GWQRYStockDeliveryOrderANS.StockDeliveryOrder.StockDeliveryOrderItem>
        {
            /// <summary>
            /// Tag shared by the group and by each of its items, because the item constructor
            /// passes this same value to its base.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag) FieldNumbers.StockDeliveryOrder;
            /// <summary>
            /// Creating this instance during the group type's static initialization also runs the
            /// item's static constructor, so the row tag list is filled by the time TAGNUM has
            /// first been read.
            /// </summary>
            private static GWQRYStockDeliveryOrderANS.StockDeliveryOrder.StockDeliveryOrderItem item = new GWQRYStockDeliveryOrderANS.StockDeliveryOrder.StockDeliveryOrderItem();

            /// <summary>
            /// Passes TAGNUM, so the group reports the StockDeliveryOrder tag.
            /// </summary>
            public StockDeliveryOrder()
                : base(TAGNUM)
            {
            }

            protected override object NewObject()
            {
                return new GWQRYStockDeliveryOrderANS.StockDeliveryOrder();
            }

            /// <summary>
            /// One delivery order row with 26 fields in slots 0 to 25; its tag list has no base
            /// tags in front, so its slots start at 0.
            /// </summary>
            [DataContract(Namespace="http://trading.example/Protocol")]
            public sealed class StockDeliveryOrderItem : GroupItem<GWQRYStockDeliveryOrderANS.StockDeliveryOrder.StockDeliveryOrderItem>
            {
                /// <summary>
                /// Uses the same once-only, locked fill as the message's static constructor, but
                /// for the per-row tag list.
                /// </summary>
                static StockDeliveryOrderItem()
                {
                    lock (((ICollection)QUABETRO.Component<GWQRYStockDeliveryOrderANS.StockDeliveryOrder.StockDeliveryOrderItem>.FieldTagNums).SyncRoot)
                    {
                        if (QUABETRO.Component<GWQRYStockDeliveryOrderANS.StockDeliveryOrder.StockDeliveryOrderItem>.FieldTagNums.Count == 0)
                        {
                            // Each tag's position in this list equals the slot its property uses;
                            // for example, KnockQty is the eleventh entry and reads slot 10, so
                            // keep the list and the property indices in step when editing either.
                            QUABETRO.Component<GWQRYStockDeliveryOrderANS.StockDeliveryOrder.StockDeliveryOrderItem>.FieldTagNums.AddRange(new List<ushort> 
                            {
                                FieldNumbers.ThirdSystemId,
                                FieldNumbers.OrderTime,
                                FieldNumbers.ReckoningTime,
                                FieldNumbers.AcctID,
                                FieldNumbers.ExchID,
                                FieldNumbers.RegID,
                                FieldNumbers.StkID,
                                FieldNumbers.StkName,
                                FieldNumbers.ContractNo,
                                FieldNumbers.BSType,
                                FieldNumbers.KnockQty,
                                FieldNumbers.KnockPrice,
                                FieldNumbers.Commission,
                                FieldNumbers.ReckoningAmt,
                                FieldNumbers.KnockTime,
                                FieldNumbers.KnockAmt,
                                FieldNumbers.StampTax,
                                FieldNumbers.TradetransFee,
                                FieldNumbers.ReckoningFee,
                                FieldNumbers.TransRuleFee,
                                FieldNumbers.HandlingFee,
                                FieldNumbers.StkMngFee,
                                FieldNumbers.VentureFee,
                                FieldNumbers.ExchtransFee,
                                FieldNumbers.BriefId,
                                FieldNumbers.BriefDesc
                            });
                        }
                    }
                }

                /// <summary>
                /// Rows pass the group's TAGNUM to the base rather than a tag of their own.
                /// </summary>
                public StockDeliveryOrderItem()
                    : base(GWQRYStockDeliveryOrderANS.StockDeliveryOrder.TAGNUM)
                {
                }

                protected override object NewObject()
                {
                    return new GWQRYStockDeliveryOrderANS.StockDeliveryOrder.StockDeliveryOrderItem();
                }

                /// <summary>
                /// First row field; times such as OrderTime and ReckoningTime are carried as
                /// Int64Field values, text as StringField, and ExchID and BSType as CharField.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 0)]
                public StringField ThirdSystemId
                {
                    get { return (StringField)this.StaticFields[0]; }
                    set { base.SetStaticFieldValue(0, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 1)]
                public Int64Field OrderTime
                {
                    get { return (Int64Field)this.StaticFields[1]; }
                    set { base.SetStaticFieldValue(1, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 2)]
                public Int64Field ReckoningTime
                {
                    get { return (Int64Field)this.StaticFields[2]; }
                    set { base.SetStaticFieldValue(2, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 3)]
                public StringField AcctID
                {
                    get { return (StringField)this.StaticFields[3]; }
                    set { base.SetStaticFieldValue(3, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 4)]
                public CharField ExchID
                {
                    get { return (CharField)this.StaticFields[4]; }
                    set { base.SetStaticFieldValue(4, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 5)]
                public StringField RegID
                {
                    get { return (StringField)this.StaticFields[5]; }
                    set { base.SetStaticFieldValue(5, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 6)]
                public StringField StkID
                {
                    get { return (StringField)this.StaticFields[6]; }
                    set { base.SetStaticFieldValue(6, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 7)]
                public StringField StkName
                {
                    get { return (StringField)this.StaticFields[7]; }
                    set { base.SetStaticFieldValue(7, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 8)]
                public StringField ContractNo
                {
                    get { return (StringField)this.StaticFields[8]; }
                    set { base.SetStaticFieldValue(8, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 9)]
                public CharField BSType
                {
                    get { return (CharField)this.StaticFields[9]; }
                    set { base.SetStaticFieldValue(9, value); }
                }

                /// <summary>
                /// Quantity is an integral Int64Field. Price, amounts and fees in slots 11 to 23
                /// are DoubleField, except KnockTime in slot 14, which is an Int64Field.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 10)]
                public Int64Field KnockQty
                {
                    get { return (Int64Field)this.StaticFields[10]; }
                    set { base.SetStaticFieldValue(10, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 11)]
                public DoubleField KnockPrice
                {
                    get { return (DoubleField)this.StaticFields[11]; }
                    set { base.SetStaticFieldValue(11, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 12)]
                public DoubleField Commission
                {
                    get { return (DoubleField)this.StaticFields[12]; }
                    set { base.SetStaticFieldValue(12, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 13)]
                public DoubleField ReckoningAmt
                {
                    get { return (DoubleField)this.StaticFields[13]; }
                    set { base.SetStaticFieldValue(13, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 14)]
                public Int64Field KnockTime
                {
                    get { return (Int64Field)this.StaticFields[14]; }
                    set { base.SetStaticFieldValue(14, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 15)]
                public DoubleField KnockAmt
                {
                    get { return (DoubleField)this.StaticFields[15]; }
                    set { base.SetStaticFieldValue(15, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 16)]
                public DoubleField StampTax
                {
                    get { return (DoubleField)this.StaticFields[16]; }
                    set { base.SetStaticFieldValue(16, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 17)]
                public DoubleField TradetransFee
                {
                    get { return (DoubleField)this.StaticFields[17]; }
                    set { base.SetStaticFieldValue(17, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 18)]
                public DoubleField ReckoningFee
                {
                    get { return (DoubleField)this.StaticFields[18]; }
                    set { base.SetStaticFieldValue(18, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 19)]
                public DoubleField TransRuleFee
                {
                    get { return (DoubleField)this.StaticFields[19]; }
                    set { base.SetStaticFieldValue(19, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 20)]
                public DoubleField HandlingFee
                {
                    get { return (DoubleField)this.StaticFields[20]; }
                    set { base.SetStaticFieldValue(20, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 21)]
                public DoubleField StkMngFee
                {
                    get { return (DoubleField)this.StaticFields[21]; }
                    set { base.SetStaticFieldValue(21, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 22)]
                public DoubleField VentureFee
                {
                    get { return (DoubleField)this.StaticFields[22]; }
                    set { base.SetStaticFieldValue(22, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 23)]
                public DoubleField ExchtransFee
                {
                    get { return (DoubleField)this.StaticFields[23]; }
                    set { base.SetStaticFieldValue(23, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 24)]
                public StringField BriefId
                {
                    get { return (StringField)this.StaticFields[24]; }
                    set { base.SetStaticFieldValue(24, value); }
                }

                /// <summary>
                /// Last row slot, 25; a new row field would take slot 26 and be appended at the end
                /// of the row tag list.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 25)]
                public StringField BriefDesc
                {
                    get { return (StringField)this.StaticFields[25]; }
                    set { base.SetStaticFieldValue(25, value); }
                }
            }
        }
    }

    /// <summary>
    /// Request for new stock allotment information; its eight own fields occupy slots 5 to 12 in
    /// the order of the tag list below.
    /// </summary>
    [DataContract(Namespace="http://trading.example/Protocol")]
    public sealed class GWQRYNewStkAllotInfoREQ : BusinessMessage<GWQRYNewStkAllotInfoREQ>
    {
        /// <summary>
        /// The code of this message; the constructor passes it to the base.
        /// </summary>
        public const uint MSGCODE = 1060015u;

        /// <summary>
        /// Builds the request's tag list once, under the list's own lock, with base tags first, as
        /// the answer types do.
        /// </summary>
        static GWQRYNewStkAllotInfoREQ()
        {
            lock (((ICollection)QUABETRO.Component<GWQRYNewStkAllotInfoREQ>.FieldTagNums).SyncRoot)
            {
                if (QUABETRO.Component<GWQRYNewStkAllotInfoREQ>.FieldTagNums.Count == 0)
                {
                    QUABETRO.Component<GWQRYNewStkAllotInfoREQ>.FieldTagNums.AddRange(BusinessMessage<GWQRYNewStkAllotInfoREQ>.GetBaseFieldTags());
                    // These eight tags map one for one onto slots 5 to 12 in this order, from
                    // AcctID at 5 through ContractNo at 12.
                    QUABETRO.Component<GWQRYNewStkAllotInfoREQ>.FieldTagNums.AddRange(new List<ushort> 
                    {
                        FieldNumbers.AcctID,
                        FieldNumbers.CurrencyID,
                        FieldNumbers.ThirdSystemId,
                        FieldNumbers.TradePwd,
                        FieldNumbers.BeginDate,
                        FieldNumbers.EndDate,
                        FieldNumbers.StkID,
                        FieldNumbers.ContractNo
                    });
                }
            }
        }

        /// <summary>
        /// Stamps the request with MSGCODE 1060015; the matching answer below uses 1060016.
        /// </summary>
        public GWQRYNewStkAllotInfoREQ()
            : base(MSGCODE)
        {
        }

        protected override object NewObject()
        {
            return new GWQRYNewStkAllotInfoREQ();
        }

        [DataMember(EmitDefaultValue = false, Order = 5)]
        public StringField AcctID
        {
            get { return (StringField)this.StaticFields[5]; }
            set { base.SetStaticFieldValue(5, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 6)]
        public StringField CurrencyID
        {
            get { return (StringField)this.StaticFields[6]; }
            set { base.SetStaticFieldValue(6, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 7)]
        public StringField ThirdSystemId
        {
            get { return (StringField)this.StaticFields[7]; }
            set { base.SetStaticFieldValue(7, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 8)]
        public StringField TradePwd
        {
            get { return (StringField)this.StaticFields[8]; }
            set { base.SetStaticFieldValue(8, value); }
        }

        /// <summary>
        /// BeginDate and EndDate are carried as Int64Field values; the code sets no bounds or
        /// ordering between them.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 9)]
        public Int64Field BeginDate
        {
            get { return (Int64Field)this.StaticFields[9]; }
            set { base.SetStaticFieldValue(9, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 10)]
        public Int64Field EndDate
        {
            get { return (Int64Field)this.StaticFields[10]; }
            set { base.SetStaticFieldValue(10, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 11)]
        public StringField StkID
        {
            get { return (StringField)this.StaticFields[11]; }
            set { base.SetStaticFieldValue(11, value); }
        }

        /// <summary>
        /// Last own slot of the request, 12; a new request field would be appended after ContractNo
        /// in the tag list and take slot 13.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 12)]
        public StringField ContractNo
        {
            get { return (StringField)this.StaticFields[12]; }
            set { base.SetStaticFieldValue(12, value); }
        }
    }

    /// <summary>
    /// Answer to the allotment request; it holds only a repeating group of allotment rows, in slot
    /// 5.
    /// </summary>
    [DataContract(Namespace="http://trading.example/Protocol")]
    public sealed class GWQRYNewStkAllotInfoANS : BusinessMessage<GWQRYNewStkAllotInfoANS>
    {
        /// <summary>
        /// The code of this message; the constructor passes it to the base.
        /// </summary>
        public const uint MSGCODE = 1060016u;

        static GWQRYNewStkAllotInfoANS()
        {
            lock (((ICollection)QUABETRO.Component<GWQRYNewStkAllotInfoANS>.FieldTagNums).SyncRoot)
            {
                if (QUABETRO.Component<GWQRYNewStkAllotInfoANS>.FieldTagNums.Count == 0)
                {
                    QUABETRO.Component<GWQRYNewStkAllotInfoANS>.FieldTagNums.AddRange(BusinessMessage<GWQRYNewStkAllotInfoANS>.GetBaseFieldTags());
                    // Only one own tag, so the group at slot 5 is the single field after the base
                    // tags.
                    QUABETRO.Component<GWQRYNewStkAllotInfoANS>.FieldTagNums.AddRange(new List<ushort> { FieldNumbers.NewStkAllotInfo });
                }
            }
        }

        public GWQRYNewStkAllotInfoANS()
            : base(MSGCODE)
        {
        }

        protected override object NewObject()
        {
            return new GWQRYNewStkAllotInfoANS();
        }

        [DataMember(EmitDefaultValue = false, Order = 5)]
        public GWQRYNewStkAllotInfoANS.NewStkAllotInfo NewStkAllotInfoGroup
        {
            get { return (GWQRYNewStkAllotInfoANS.NewStkAllotInfo)this.StaticFields[5]; }
            // Stored by direct slot assignment, as the delivery order group is.
            set { this.StaticFields[5] = value; }
        }

        /// <summary>
        /// Group of allotment rows tagged with NewStkAllotInfo; its items reuse this TAGNUM.
        /// </summary>
        [DataContract(Namespace="http://trading.example/Protocol")]
        public sealed class NewStkAllotInfo : Group<GWQRYNewStkAllotInfoANS.NewStkAllotInfo.NewStkAllotInfoItem>
        {
            public static readonly Tag TAGNUM = (Tag) FieldNumbers.NewStkAllotInfo;
            /// <summary>
            /// Building this instance runs the row type's static constructor, which fills its tag
            /// list, once the group's static fields are initialized by the first read of TAGNUM.
            /// </summary>
            private static GWQRYNewStkAllotInfoANS.NewStkAllotInfo.NewStkAllotInfoItem item = new GWQRYNewStkAllotInfoANS.NewStkAllotInfo.NewStkAllotInfoItem();

            public NewStkAllotInfo()
                : base(TAGNUM)
            {
            }

            protected override object NewObject()
            {
                return new GWQRYNewStkAllotInfoANS.NewStkAllotInfo();
            }

            [DataContract(Namespace="http://trading.example/Protocol")]
            public sealed class NewStkAllotInfoItem : GroupItem<GWQRYNewStkAllotInfoANS.NewStkAllotInfo.NewStkAllotInfoItem>
            {
                /// <summary>
                /// Fills the row tag list once, with no base tags, so row slots run from 0 to 10.
                /// </summary>
                static NewStkAllotInfoItem()
                {
                    lock (((ICollection)QUABETRO.Component<GWQRYNewStkAllotInfoANS.NewStkAllotInfo.NewStkAllotInfoItem>.FieldTagNums).SyncRoot)
                    {
                        if (QUABETRO.Component<GWQRYNewStkAllotInfoANS.NewStkAllotInfo.NewStkAllotInfoItem>.FieldTagNums.Count == 0)
                        {
                            // Entry position equals the property's slot: AcctID at 0, AllotCount
                            // as the tenth entry at slot 9, and OccurTime last at 10.
                            QUABETRO.Component<GWQRYNewStkAllotInfoANS.NewStkAllotInfo.NewStkAllotInfoItem>.FieldTagNums.AddRange(new List<ushort> 
                            {
                                FieldNumbers.AcctID,
                                FieldNumbers.CurrencyID,
                                FieldNumbers.ThirdSystemId,
                                FieldNumbers.ExchID,
                                FieldNumbers.RegID,
                                FieldNumbers.StkID,
                                FieldNumbers.StkName,
                                FieldNumbers.ContractNo,
                                FieldNumbers.BeginAllotCode,
                                FieldNumbers.AllotCount,
                                FieldNumbers.OccurTime
                            });
                        }
                    }
                }

                public NewStkAllotInfoItem()
                    : base(GWQRYNewStkAllotInfoANS.NewStkAllotInfo.TAGNUM)
                {
                }

                /// <summary>
                /// Returns an empty row for the base class to use, not a copy of this one.
                /// </summary>
                protected override object NewObject()
                {
                    return new GWQRYNewStkAllotInfoANS.NewStkAllotInfo.NewStkAllotInfoItem();
                }

                [DataMember(EmitDefaultValue = false, Order = 0)]
                public StringField AcctID
                {
                    get { return (StringField)this.StaticFields[0]; }
                    set { base.SetStaticFieldValue(0, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 1)]
                public StringField CurrencyID
                {
                    get { return (StringField)this.StaticFields[1]; }
                    set { base.SetStaticFieldValue(1, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 2)]
                public StringField ThirdSystemId
                {
                    get { return (StringField)this.StaticFields[2]; }
                    set { base.SetStaticFieldValue(2, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 3)]
                public CharField ExchID
                {
                    get { return (CharField)this.StaticFields[3]; }
                    set { base.SetStaticFieldValue(3, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 4)]
                public StringField RegID
                {
                    get { return (StringField)this.StaticFields[4]; }
                    set { base.SetStaticFieldValue(4, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 5)]
                public StringField StkID
                {
                    get { return (StringField)this.StaticFields[5]; }
                    set { base.SetStaticFieldValue(5, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 6)]
                public StringField StkName
                {
                    get { return (StringField)this.StaticFields[6]; }
                    set { base.SetStaticFieldValue(6, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 7)]
                public StringField ContractNo
                {
                    get { return (StringField)this.StaticFields[7]; }
                    set { base.SetStaticFieldValue(7, value); }
                }

                /// <summary>
                /// BeginAllotCode is held as text, while AllotCount below is the only Int32Field in
                /// these messages.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 8)]
                public StringField BeginAllotCode
                {
                    get { return (StringField)this.StaticFields[8]; }
                    set { base.SetStaticFieldValue(8, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 9)]
                public Int32Field AllotCount
                {
                    get { return (Int32Field)this.StaticFields[9]; }
                    set { base.SetStaticFieldValue(9, value); }
                }

                /// <summary>
                /// Last row slot, 10; a new row field would go after OccurTime in the tag list and
                /// take slot 11.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 10)]
                public Int64Field OccurTime
                {
                    get { return (Int64Field)this.StaticFields[10]; }
                    set { base.SetStaticFieldValue(10, value); }
                }
            }
        }
    }
}
