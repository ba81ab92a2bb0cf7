/*
 * Defines the pairs-trade information query answer as a three-level nested structure: the message
 * holds one group of trade records, and each record holds twelve scalar fields plus three
 * subgroups for share holdings, batch serial numbers and pair groupings. Every level follows one
 * pattern: properties read and write numbered StaticFields slots, and a static constructor fills
 * that level's tag list once, in slot order. A group's static item field makes its item type
 * initialize, items are built with their enclosing group's tag, and each class's NewObject yields
 * a fresh empty instance of that class.
 */
using System;
using System.Collections.Generic;
using QUABETRO;
using Protocol;

namespace PairsMessages
{
    /// <summary>
    /// (10036002) 配对交易信息查询应答
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = Constant.NAMESPACE)]
    public sealed class QRYPairsTradeInfoANS : Protocol.BusinessMessage<QRYPairsTradeInfoANS>
    {
        /// <summary>
        /// The parameterless constructor hands this code to the base, so each instance carries it.
        /// </summary>
        public const UInt32 MSGCODE = 10036002u;

        /// <summary>
        /// The only field beyond the base ones: slot 5 matches the single tag the static
        /// constructor appends after the base tags, and the group is assigned straight into its
        /// slot rather than through SetStaticFieldValue.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)] public QRYPairsTradeInfoANS.PairsTradeInfos PairsTradeInfosGroup { get { return (QRYPairsTradeInfoANS.PairsTradeInfos)StaticFields[5]; } set { StaticFields[5] = value; } }

        /// <summary>
        /// Top-level repeating group of trade records; the Group base receives this group's tag and
        /// holds PairsTradeInfosItem elements.
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute(Namespace = Constant.NAMESPACE)]
        public sealed class PairsTradeInfos : Group<PairsTradeInfos.PairsTradeInfosItem>
        {
            public static readonly Tag TAGNUM = FieldNumbers.PairsTradeInfos;
            /// <summary>
            /// Creating one item during this type's initialization runs PairsTradeInfosItem's
            /// static constructor; since the group constructor reads TAGNUM from the same
            /// initializer, the item's tag list is filled before any group exists. The three
            /// subgroup types are not touched here and initialize on their own first use.
            /// </summary>
            private static PairsTradeInfosItem item = new PairsTradeInfosItem();

            public PairsTradeInfos() : base(TAGNUM) { }
            protected override object NewObject() { return new PairsTradeInfos(); }

            /// <summary>
            /// One trade record: twelve scalar fields in slots 0 to 11 and three subgroups in slots
            /// 12 to 14, with no base tags ahead of them.
            /// </summary>
            [System.Runtime.Serialization.DataContractAttribute(Namespace = Constant.NAMESPACE)]
            public sealed class PairsTradeInfosItem : GroupItem<PairsTradeInfosItem>
            {
                /// <summary>
                /// Each index equals its DataMember Order and its position in this item's static
                /// tag list; keep all three aligned when a field is added.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)] public Int32Field ArbitrageNo { get { return (Int32Field)StaticFields[0]; } set { SetStaticFieldValue(0, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)] public Int16Field ArbitrageType { get { return (Int16Field)StaticFields[1]; } set { SetStaticFieldValue(1, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)] public Int16Field ArbitrageStatus { get { return (Int16Field)StaticFields[2]; } set { SetStaticFieldValue(2, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)] public Int32Field PairsNo { get { return (Int32Field)StaticFields[3]; } set { SetStaticFieldValue(3, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)] public StringField PairsName { get { return (StringField)StaticFields[4]; } set { SetStaticFieldValue(4, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)] public Int64Field StockInternalAcctId { get { return (Int64Field)StaticFields[5]; } set { SetStaticFieldValue(5, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)] public Int64Field CreditInternalAcctId { get { return (Int64Field)StaticFields[6]; } set { SetStaticFieldValue(6, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 7)] public Int64Field OrderQty { get { return (Int64Field)StaticFields[7]; } set { SetStaticFieldValue(7, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 8)] public DoubleField OpenSpread { get { return (DoubleField)StaticFields[8]; } set { SetStaticFieldValue(8, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 9)] public DoubleField CloseSpread { get { return (DoubleField)StaticFields[9]; } set { SetStaticFieldValue(9, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 10)] public Int64Field CreateTime { get { return (Int64Field)StaticFields[10]; } set { SetStaticFieldValue(10, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 11)] public Int64Field CloseBeginTime { get { return (Int64Field)StaticFields[11]; } set { SetStaticFieldValue(11, value); } }
                /// <summary>
                /// The three subgroups fill slots 12 to 14, matching the last three tags of this
                /// item's tag list, and like the top-level group they are stored straight into
                /// their slots.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 12)] public QRYPairsTradeInfoANS.PairsTradeInfos.PairsTradeInfosItem.PairsTradeShareHoldings PairsTradeShareHoldingsGroup { get { return (QRYPairsTradeInfoANS.PairsTradeInfos.PairsTradeInfosItem.PairsTradeShareHoldings)StaticFields[12]; } set { StaticFields[12] = value; } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 13)] public QRYPairsTradeInfoANS.PairsTradeInfos.PairsTradeInfosItem.PairsTradeBatchSerialNos PairsTradeBatchSerialNosGroup { get { return (QRYPairsTradeInfoANS.PairsTradeInfos.PairsTradeInfosItem.PairsTradeBatchSerialNos)StaticFields[13]; } set { StaticFields[13] = value; } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 14)] public QRYPairsTradeInfoANS.PairsTradeInfos.PairsTradeInfosItem.PairsTradePairsGroups PairsTradePairsGroupsGroup { get { return (QRYPairsTradeInfoANS.PairsTradeInfos.PairsTradeInfosItem.PairsTradePairsGroups)StaticFields[14]; } set { StaticFields[14] = value; } }

                /// <summary>
                /// Share-holding rows of one trade record; each element carries twelve fields in
                /// slots 0 to 11.
                /// </summary>
                [System.Runtime.Serialization.DataContractAttribute(Namespace = Constant.NAMESPACE)]
                public sealed class PairsTradeShareHoldings : Group<PairsTradeShareHoldings.PairsTradeShareHoldingsItem>
                {
                    public static readonly Tag TAGNUM = FieldNumbers.PairsTradeShareHoldings;
                    /// <summary>
                    /// Same purpose as in the enclosing group: it makes
                    /// PairsTradeShareHoldingsItem's tag list get filled by the time this subgroup
                    /// type is first constructed.
                    /// </summary>
                    private static PairsTradeShareHoldingsItem item = new PairsTradeShareHoldingsItem();

                    public PairsTradeShareHoldings() : base(TAGNUM) { }
                    protected override object NewObject() { return new PairsTradeShareHoldings(); }

                    /// <summary>
                    /// Its constructor passes the PairsTradeShareHoldings tag, tying these items to
                    /// this subgroup rather than to the record that holds it.
                    /// </summary>
                    [System.Runtime.Serialization.DataContractAttribute(Namespace = Constant.NAMESPACE)]
                    public sealed class PairsTradeShareHoldingsItem : GroupItem<PairsTradeShareHoldingsItem>
                    {
                        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)] public Int64Field InternalAcctId { get { return (Int64Field)StaticFields[0]; } set { SetStaticFieldValue(0, value); } }
                        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)] public CharField ExchID { get { return (CharField)StaticFields[1]; } set { SetStaticFieldValue(1, value); } }
                        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)] public StringField StkID { get { return (StringField)StaticFields[2]; } set { SetStaticFieldValue(2, value); } }
                        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)] public CharField BSType { get { return (CharField)StaticFields[3]; } set { SetStaticFieldValue(3, value); } }
                        /// <summary>
                        /// Uses FieldNumbers.PairsGroup, the same tag and Int32Field type as the
                        /// PairsGroup field of PairsTradePairsGroupsItem.
                        /// </summary>
                        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)] public Int32Field PairsGroup { get { return (Int32Field)StaticFields[4]; } set { SetStaticFieldValue(4, value); } }
                        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)] public Int64Field ShouldQty { get { return (Int64Field)StaticFields[5]; } set { SetStaticFieldValue(5, value); } }
                        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)] public Int64Field PreviousQty { get { return (Int64Field)StaticFields[6]; } set { SetStaticFieldValue(6, value); } }
                        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 7)] public DoubleField PreviousCost { get { return (DoubleField)StaticFields[7]; } set { SetStaticFieldValue(7, value); } }
                        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 8)] public DoubleField YDBuyFee { get { return (DoubleField)StaticFields[8]; } set { SetStaticFieldValue(8, value); } }
                        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 9)] public DoubleField YDSellFee { get { return (DoubleField)StaticFields[9]; } set { SetStaticFieldValue(9, value); } }
                        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 10)] public StringField OpenOrderTypeDetailFlag { get { return (StringField)StaticFields[10]; } set { SetStaticFieldValue(10, value); } }
                        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 11)] public StringField CloseOrderTypeDetailFlag { get { return (StringField)StaticFields[11]; } set { SetStaticFieldValue(11, value); } }

                        static PairsTradeShareHoldingsItem()
                        {
                            // Fills this item's tag list under its SyncRoot lock and only while
                            // empty, listing the twelve tags in slot order 0 to 11.
                            lock (FieldTagNums.SyncRoot)
                            {
                                if (FieldTagNums.Count == 0)
                                {
                                    FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.InternalAcctId, FieldNumbers.ExchID, FieldNumbers.StkID, FieldNumbers.BSType, FieldNumbers.PairsGroup, FieldNumbers.ShouldQty, FieldNumbers.PreviousQty, FieldNumbers.PreviousCost, FieldNumbers.YDBuyFee, FieldNumbers.YDSellFee, FieldNumbers.OpenOrderTypeDetailFlag, FieldNumbers.CloseOrderTypeDetailFlag });
                                }
                            }
                        }

                        public PairsTradeShareHoldingsItem() : base(PairsTradeShareHoldings.TAGNUM) { }
                        protected override object NewObject() { return new PairsTradeShareHoldingsItem(); }
                    }
                }

                /// <summary>
                /// Subgroup of single-field items, each holding one batch serial number.
                /// </summary>
                [System.Runtime.Serialization.DataContractAttribute(Namespace = Constant.NAMESPACE)]
                public sealed class PairsTradeBatchSerialNos : Group<PairsTradeBatchSerialNos.PairsTradeBatchSerialNosItem>
                {
                    public static readonly Tag TAGNUM = FieldNumbers.PairsTradeBatchSerialNos;
                    /// <summary>
                    /// Makes PairsTradeBatchSerialNosItem's static constructor run before this
                    /// subgroup type is first constructed.
                    /// </summary>
                    private static PairsTradeBatchSerialNosItem item = new PairsTradeBatchSerialNosItem();

                    public PairsTradeBatchSerialNos() : base(TAGNUM) { }
                    protected override object NewObject() { return new PairsTradeBatchSerialNos(); }

                    [System.Runtime.Serialization.DataContractAttribute(Namespace = Constant.NAMESPACE)]
                    public sealed class PairsTradeBatchSerialNosItem : GroupItem<PairsTradeBatchSerialNosItem>
                    {
                        /// <summary>
                        /// The item's only slot, 0, matching the one tag in its static tag list.
                        /// </summary>
                        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)] public Int64Field BatchSerialNo { get { return (Int64Field)StaticFields[0]; } set { SetStaticFieldValue(0, value); } }

                        static PairsTradeBatchSerialNosItem()
                        {
                            // One tag only, added while the list is empty, so later runs leave it
                            // as it is.
                            lock (FieldTagNums.SyncRoot)
                            {
                                if (FieldTagNums.Count == 0)
                                {
                                    FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.BatchSerialNo });
                                }
                            }
                        }

                        public PairsTradeBatchSerialNosItem() : base(PairsTradeBatchSerialNos.TAGNUM) { }
                        protected override object NewObject() { return new PairsTradeBatchSerialNosItem(); }
                    }
                }

                /// <summary>
                /// Subgroup whose items each pair an OrigSerialNo with a PairsGroup value.
                /// </summary>
                [System.Runtime.Serialization.DataContractAttribute(Namespace = Constant.NAMESPACE)]
                public sealed class PairsTradePairsGroups : Group<PairsTradePairsGroups.PairsTradePairsGroupsItem>
                {
                    public static readonly Tag TAGNUM = FieldNumbers.PairsTradePairsGroups;
                    /// <summary>
                    /// Makes PairsTradePairsGroupsItem's tag list get filled before this subgroup
                    /// type is first constructed.
                    /// </summary>
                    private static PairsTradePairsGroupsItem item = new PairsTradePairsGroupsItem();

                    public PairsTradePairsGroups() : base(TAGNUM) { }
                    protected override object NewObject() { return new PairsTradePairsGroups(); }

                    [System.Runtime.Serialization.DataContractAttribute(Namespace = Constant.NAMESPACE)]
                    public sealed class PairsTradePairsGroupsItem : GroupItem<PairsTradePairsGroupsItem>
                    {
                        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)] public Int64Field OrigSerialNo { get { return (Int64Field)StaticFields[0]; } set { SetStaticFieldValue(0, value); } }
                        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)] public Int32Field PairsGroup { get { return (Int32Field)StaticFields[1]; } set { SetStaticFieldValue(1, value); } }

                        static PairsTradePairsGroupsItem()
                        {
                            // The two tags follow slots 0 and 1, OrigSerialNo then PairsGroup; the
                            // empty check keeps them from being added twice.
                            lock (FieldTagNums.SyncRoot)
                            {
                                if (FieldTagNums.Count == 0)
                                {
                                    FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.OrigSerialNo, FieldNumbers.PairsGroup });
                                }
                            }
                        }

                        public PairsTradePairsGroupsItem() : base(PairsTradePairsGroups.TAGNUM) { }
                        protected override object NewObject() { return new PairsTradePairsGroupsItem(); }
                    }
                }

                static PairsTradeInfosItem()
                {
                    // Fifteen tags: the twelve scalar fields followed by the three subgroup tags,
                    // matching slots 0 to 14, so a new field or subgroup needs the next slot and
                    // the next position here.
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.ArbitrageNo, FieldNumbers.ArbitrageType, FieldNumbers.ArbitrageStatus, FieldNumbers.PairsNo, FieldNumbers.PairsName, FieldNumbers.StockInternalAcctId, FieldNumbers.CreditInternalAcctId, FieldNumbers.OrderQty, FieldNumbers.OpenSpread, FieldNumbers.CloseSpread, FieldNumbers.CreateTime, FieldNumbers.CloseBeginTime, FieldNumbers.PairsTradeShareHoldings, FieldNumbers.PairsTradeBatchSerialNos, FieldNumbers.PairsTradePairsGroups });
                        }
                    }
                }

                /// <summary>
                /// Items carry the PairsTradeInfos tag, tying them to the top-level group.
                /// </summary>
                public PairsTradeInfosItem() : base(PairsTradeInfos.TAGNUM) { }
                protected override object NewObject() { return new PairsTradeInfosItem(); }
            }
        }

        static QRYPairsTradeInfoANS()
        {
            // Base tags come first, then the single PairsTradeInfos tag for slot 5, added only
            // while the list is empty.
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.PairsTradeInfos });
                }
            }
        }

        public QRYPairsTradeInfoANS() : base(MSGCODE) { }
        /// <summary>
        /// Returns a new empty answer of this exact type for the base class's NewObject hook.
        /// </summary>
        protected override object NewObject() { return new QRYPairsTradeInfoANS(); }
    }
}
