/*
 * Defines a query response message that declares no scalar fields of its own, only four
 * independent repeating groups in StaticFields slots 5 to 8. Each nested group binds a group tag
 * to an item type. Each item's typed properties map slot indexes, equal to their DataMember Order,
 * onto Int, Char, String or Double field objects. Static constructors build each type's
 * FieldTagNums list once under a lock, and the message list appends its group tags after
 * GetBaseFieldTags(). Every group class keeps a static item instance, so initializing the group
 * type also runs its item's static constructor.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace FSArbMessages
{
    /// <summary>
    /// (10026002) FSArb 交提信息应答
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
    public sealed class QRYFSArbInfoANS : Protocol.BusinessMessage<QRYFSArbInfoANS>
    {
        /// <summary>
        /// The public constructor passes this code to the base, so new instances carry it.
        /// </summary>
        public const UInt32 MSGCODE = 10026002u;

        /// <summary>
        /// Slot 5 holds the first group. Like the other three group properties, its setter puts the
        /// object directly into StaticFields instead of calling SetStaticFieldValue, and its getter
        /// casts the slot back to the nested group type.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)] public QRYFSArbInfoANS.FSArbitragingInfos FSArbitragingInfosGroup { get { return (QRYFSArbInfoANS.FSArbitragingInfos)StaticFields[5]; } set { StaticFields[5] = value; } }
        /// <summary>
        /// Slot index and Order are both 6, as they are equal for every property in this file.
        /// Keeping them equal when editing keeps serialized order and slot layout in step.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)] public QRYFSArbInfoANS.FSArbStockHoldingInfos FSArbStockHoldingInfosGroup { get { return (QRYFSArbInfoANS.FSArbStockHoldingInfos)StaticFields[6]; } set { StaticFields[6] = value; } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 7)] public QRYFSArbInfoANS.FSArbFutureHoldingInfos FSArbFutureHoldingInfosGroup { get { return (QRYFSArbInfoANS.FSArbFutureHoldingInfos)StaticFields[7]; } set { StaticFields[7] = value; } }
        /// <summary>
        /// The property name is the group class name with "Group" appended, following the same
        /// pattern as the three properties above. With EmitDefaultValue false, a null group here is
        /// left out of DataContract output.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 8)] public QRYFSArbInfoANS.FSArbBatchSerialNoGroup FSArbBatchSerialNoGroupGroup { get { return (QRYFSArbInfoANS.FSArbBatchSerialNoGroup)StaticFields[8]; } set { StaticFields[8] = value; } }

        /// <summary>
        /// Group type bound to the FSArbitragingInfos tag; each of its items holds 33 values in
        /// slots 0 to 32.
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
        public sealed class FSArbitragingInfos : Group<FSArbitragingInfos.FSArbitragingInfosItem>
        {
            /// <summary>
            /// This tag is declared ahead of the static item below. The item's constructor reads
            /// it, and because initializers run in order, the item sees it already set.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.FSArbitragingInfos;
            /// <summary>
            /// Creating this instance during type initialization runs the item's static
            /// constructor. That happens before the first group constructor finishes reading
            /// TAGNUM, so the item tag list is filled before any group exists.
            /// </summary>
            private static FSArbitragingInfosItem item = new FSArbitragingInfosItem();

            /// <summary>
            /// Passes the group tag to Group, tying every instance of this collection to
            /// FieldNumbers.FSArbitragingInfos.
            /// </summary>
            public FSArbitragingInfos() : base(TAGNUM) { }
            protected override object NewObject() { return new FSArbitragingInfos(); }

            /// <summary>
            /// Row type of the group above; its properties cast StaticFields slots to the declared
            /// field types, so each slot must hold that exact type or be null.
            /// </summary>
            [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
            public sealed class FSArbitragingInfosItem : GroupItem<FSArbitragingInfosItem>
            {
                /// <summary>
                /// ArbitrageNo is slot 0 and matches the first entry of the tag list in the static
                /// constructor below.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)] public Int32Field ArbitrageNo { get { return (Int32Field)StaticFields[0]; } set { SetStaticFieldValue(0, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)] public Int16Field ArbitrageType { get { return (Int16Field)StaticFields[1]; } set { SetStaticFieldValue(1, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)] public Int16Field ArbitrageStatus { get { return (Int16Field)StaticFields[2]; } set { SetStaticFieldValue(2, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)] public Int64Field FutureInternalAcctId { get { return (Int64Field)StaticFields[3]; } set { SetStaticFieldValue(3, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)] public Int64Field StockInternalAcctId { get { return (Int64Field)StaticFields[4]; } set { SetStaticFieldValue(4, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)] public StringField BasketId { get { return (StringField)StaticFields[5]; } set { SetStaticFieldValue(5, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)] public StringField BasketName { get { return (StringField)StaticFields[6]; } set { SetStaticFieldValue(6, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 7)] public CharField ExchID { get { return (CharField)StaticFields[7]; } set { SetStaticFieldValue(7, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 8)] public CharField FutureExchID { get { return (CharField)StaticFields[8]; } set { SetStaticFieldValue(8, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 9)] public StringField FutureStkID { get { return (StringField)StaticFields[9]; } set { SetStaticFieldValue(9, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 10)] public Int64Field OrderQty { get { return (Int64Field)StaticFields[10]; } set { SetStaticFieldValue(10, value); } }
                /// <summary>
                /// The lower-case name is kept as is, like its tag constant
                /// FieldNumbers.convertQty. It is an Int32Field, while the neighbouring OrderQty is
                /// an Int64Field.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 11)] public Int32Field convertQty { get { return (Int32Field)StaticFields[11]; } set { SetStaticFieldValue(11, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 12)] public Int64Field CreateTime { get { return (Int64Field)StaticFields[12]; } set { SetStaticFieldValue(12, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 13)] public Int64Field CloseBeginTime { get { return (Int64Field)StaticFields[13]; } set { SetStaticFieldValue(13, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 14)] public Int16Field StkBuyStatus { get { return (Int16Field)StaticFields[14]; } set { SetStaticFieldValue(14, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 15)] public Int16Field StkSellStatus { get { return (Int16Field)StaticFields[15]; } set { SetStaticFieldValue(15, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 16)] public Int16Field FutOpenStatus { get { return (Int16Field)StaticFields[16]; } set { SetStaticFieldValue(16, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 17)] public Int16Field FutCloseStatus { get { return (Int16Field)StaticFields[17]; } set { SetStaticFieldValue(17, value); } }
                /// <summary>
                /// Slots 18 to 32 are all DoubleField values, fifteen in total, ending with
                /// FactTotalFee.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 18)] public DoubleField ExpectedIncome { get { return (DoubleField)StaticFields[18]; } set { SetStaticFieldValue(18, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 19)] public DoubleField ExpectedAnnualIncomeRate { get { return (DoubleField)StaticFields[19]; } set { SetStaticFieldValue(19, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 20)] public DoubleField FactIncome { get { return (DoubleField)StaticFields[20]; } set { SetStaticFieldValue(20, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 21)] public DoubleField FactAnnualIncomeRate { get { return (DoubleField)StaticFields[21]; } set { SetStaticFieldValue(21, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 22)] public DoubleField FactCost { get { return (DoubleField)StaticFields[22]; } set { SetStaticFieldValue(22, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 23)] public DoubleField FactBuyAmt { get { return (DoubleField)StaticFields[23]; } set { SetStaticFieldValue(23, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 24)] public DoubleField FactSellAmt { get { return (DoubleField)StaticFields[24]; } set { SetStaticFieldValue(24, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 25)] public DoubleField FactOpenAmt { get { return (DoubleField)StaticFields[25]; } set { SetStaticFieldValue(25, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 26)] public DoubleField FactCloseAmt { get { return (DoubleField)StaticFields[26]; } set { SetStaticFieldValue(26, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 27)] public DoubleField FactReplaceCash { get { return (DoubleField)StaticFields[27]; } set { SetStaticFieldValue(27, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 28)] public DoubleField FactStkBuyFee { get { return (DoubleField)StaticFields[28]; } set { SetStaticFieldValue(28, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 29)] public DoubleField FactStkSellFee { get { return (DoubleField)StaticFields[29]; } set { SetStaticFieldValue(29, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 30)] public DoubleField FactFutureOpenFee { get { return (DoubleField)StaticFields[30]; } set { SetStaticFieldValue(30, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 31)] public DoubleField FactFutureCloseFee { get { return (DoubleField)StaticFields[31]; } set { SetStaticFieldValue(31, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 32)] public DoubleField FactTotalFee { get { return (DoubleField)StaticFields[32]; } set { SetStaticFieldValue(32, value); } }

                /// <summary>
                /// Runs once per item type and registers the tags that the 33 slots use.
                /// </summary>
                static FSArbitragingInfosItem()
                {
                    lock (FieldTagNums.SyncRoot)
                    {
                        // The empty check under the lock keeps the list from gaining a second copy
                        // of the tags if it already has entries.
                        if (FieldTagNums.Count == 0)
                        {
                            // 33 tags in slot order. For example, convertQty is the twelfth entry
                            // and so matches slot 11, and FactTotalFee, the last, matches slot 32.
                            FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.ArbitrageNo, FieldNumbers.ArbitrageType, FieldNumbers.ArbitrageStatus, FieldNumbers.FutureInternalAcctId, FieldNumbers.StockInternalAcctId, FieldNumbers.BasketId, FieldNumbers.BasketName, FieldNumbers.ExchID, FieldNumbers.FutureExchID, FieldNumbers.FutureStkID, FieldNumbers.OrderQty, FieldNumbers.convertQty, FieldNumbers.CreateTime, FieldNumbers.CloseBeginTime, FieldNumbers.StkBuyStatus, FieldNumbers.StkSellStatus, FieldNumbers.FutOpenStatus, FieldNumbers.FutCloseStatus, FieldNumbers.ExpectedIncome, FieldNumbers.ExpectedAnnualIncomeRate, FieldNumbers.FactIncome, FieldNumbers.FactAnnualIncomeRate, FieldNumbers.FactCost, FieldNumbers.FactBuyAmt, FieldNumbers.FactSellAmt, FieldNumbers.FactOpenAmt, FieldNumbers.FactCloseAmt, FieldNumbers.FactReplaceCash, FieldNumbers.FactStkBuyFee, FieldNumbers.FactStkSellFee, FieldNumbers.FactFutureOpenFee, FieldNumbers.FactFutureCloseFee, FieldNumbers.FactTotalFee });
                        }
                    }
                }

                /// <summary>
                /// Items carry the enclosing group's tag rather than one of their own.
                /// </summary>
                public FSArbitragingInfosItem() : base(FSArbitragingInfos.TAGNUM) { }
                /// <summary>
                /// Gives the base a new empty item of this concrete type.
                /// </summary>
                protected override object NewObject() { return new FSArbitragingInfosItem(); }
            }
        }

        /// <summary>
        /// Group type bound to the FSArbStockHoldingInfos tag; each item holds 19 values in slots 0
        /// to 18.
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
        public sealed class FSArbStockHoldingInfos : Group<FSArbStockHoldingInfos.FSArbStockHoldingInfosItem>
        {
            /// <summary>
            /// Declared before the static item for the same reason as in the other groups: the item
            /// constructor reads it during type initialization.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.FSArbStockHoldingInfos;
            /// <summary>
            /// Forces the item's static constructor to run when this group type is initialized.
            /// </summary>
            private static FSArbStockHoldingInfosItem item = new FSArbStockHoldingInfosItem();

            /// <summary>
            /// Ties this collection to FieldNumbers.FSArbStockHoldingInfos.
            /// </summary>
            public FSArbStockHoldingInfos() : base(TAGNUM) { }
            protected override object NewObject() { return new FSArbStockHoldingInfos(); }

            /// <summary>
            /// Row type for stock holdings. Its slot positions are its own: ExchID is slot 2 here
            /// but slot 7 in the arbitrage info item, even though both use the same
            /// FieldNumbers.ExchID tag.
            /// </summary>
            [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
            public sealed class FSArbStockHoldingInfosItem : GroupItem<FSArbStockHoldingInfosItem>
            {
                /// <summary>
                /// ArbitrageNo is an Int32Field in slot 0 here, as in every item type in this file.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)] public Int32Field ArbitrageNo { get { return (Int32Field)StaticFields[0]; } set { SetStaticFieldValue(0, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)] public Int64Field StockInternalAcctId { get { return (Int64Field)StaticFields[1]; } set { SetStaticFieldValue(1, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)] public CharField ExchID { get { return (CharField)StaticFields[2]; } set { SetStaticFieldValue(2, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)] public StringField StkID { get { return (StringField)StaticFields[3]; } set { SetStaticFieldValue(3, value); } }
                /// <summary>
                /// ShouldQty and CurrentQty sit next to each other as Int64Field values in slots 4
                /// and 5.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)] public Int64Field ShouldQty { get { return (Int64Field)StaticFields[4]; } set { SetStaticFieldValue(4, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)] public Int64Field CurrentQty { get { return (Int64Field)StaticFields[5]; } set { SetStaticFieldValue(5, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)] public DoubleField CostPrice { get { return (DoubleField)StaticFields[6]; } set { SetStaticFieldValue(6, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 7)] public Int64Field BuyQty { get { return (Int64Field)StaticFields[7]; } set { SetStaticFieldValue(7, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 8)] public DoubleField BuyAmt { get { return (DoubleField)StaticFields[8]; } set { SetStaticFieldValue(8, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 9)] public DoubleField SellAmt { get { return (DoubleField)StaticFields[9]; } set { SetStaticFieldValue(9, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 10)] public Int64Field TodayBuyQty { get { return (Int64Field)StaticFields[10]; } set { SetStaticFieldValue(10, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 11)] public DoubleField TodayBuyAmt { get { return (DoubleField)StaticFields[11]; } set { SetStaticFieldValue(11, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 12)] public Int64Field TodaySellQty { get { return (Int64Field)StaticFields[12]; } set { SetStaticFieldValue(12, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 13)] public DoubleField TodaySellAmt { get { return (DoubleField)StaticFields[13]; } set { SetStaticFieldValue(13, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 14)] public DoubleField TotalBuyFee { get { return (DoubleField)StaticFields[14]; } set { SetStaticFieldValue(14, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 15)] public DoubleField TotalSellFee { get { return (DoubleField)StaticFields[15]; } set { SetStaticFieldValue(15, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 16)] public DoubleField ReplaceCash { get { return (DoubleField)StaticFields[16]; } set { SetStaticFieldValue(16, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 17)] public DoubleField RealizedIncome { get { return (DoubleField)StaticFields[17]; } set { SetStaticFieldValue(17, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 18)] public Int64Field LastKnockTime { get { return (Int64Field)StaticFields[18]; } set { SetStaticFieldValue(18, value); } }

                /// <summary>
                /// Registers the 19 tags for this item type once.
                /// </summary>
                static FSArbStockHoldingInfosItem()
                {
                    lock (FieldTagNums.SyncRoot)
                    {
                        // Adds tags only while the list is empty, so tags already present are not
                        // duplicated.
                        if (FieldTagNums.Count == 0)
                        {
                            // Tags in slot order, from ArbitrageNo for slot 0 to LastKnockTime for
                            // slot 18; the fifth entry, ShouldQty, matches slot 4.
                            FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.ArbitrageNo, FieldNumbers.StockInternalAcctId, FieldNumbers.ExchID, FieldNumbers.StkID, FieldNumbers.ShouldQty, FieldNumbers.CurrentQty, FieldNumbers.CostPrice, FieldNumbers.BuyQty, FieldNumbers.BuyAmt, FieldNumbers.SellAmt, FieldNumbers.TodayBuyQty, FieldNumbers.TodayBuyAmt, FieldNumbers.TodaySellQty, FieldNumbers.TodaySellAmt, FieldNumbers.TotalBuyFee, FieldNumbers.TotalSellFee, FieldNumbers.ReplaceCash, FieldNumbers.RealizedIncome, FieldNumbers.LastKnockTime });
                        }
                    }
                }

                /// <summary>
                /// Uses the enclosing group's tag as the item tag.
                /// </summary>
                public FSArbStockHoldingInfosItem() : base(FSArbStockHoldingInfos.TAGNUM) { }
                /// <summary>
                /// Gives the base a new empty stock holding item.
                /// </summary>
                protected override object NewObject() { return new FSArbStockHoldingInfosItem(); }
            }
        }

        /// <summary>
        /// Group type bound to the FSArbFutureHoldingInfos tag, with 19-slot items.
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
        public sealed class FSArbFutureHoldingInfos : Group<FSArbFutureHoldingInfos.FSArbFutureHoldingInfosItem>
        {
            /// <summary>
            /// Read by the item constructor during type initialization, so it stays declared before
            /// the static item.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.FSArbFutureHoldingInfos;
            /// <summary>
            /// Initializing this group type builds one item, which runs the item's static
            /// constructor and fills its tag list.
            /// </summary>
            private static FSArbFutureHoldingInfosItem item = new FSArbFutureHoldingInfosItem();

            /// <summary>
            /// Ties this collection to FieldNumbers.FSArbFutureHoldingInfos.
            /// </summary>
            public FSArbFutureHoldingInfos() : base(TAGNUM) { }
            protected override object NewObject() { return new FSArbFutureHoldingInfos(); }

            /// <summary>
            /// Row type for future holdings. It has the same 19-slot size as the stock holding
            /// item, but its slot layout is different.
            /// </summary>
            [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
            public sealed class FSArbFutureHoldingInfosItem : GroupItem<FSArbFutureHoldingInfosItem>
            {
                /// <summary>
                /// Slot 1 here is FutureInternalAcctId, where the stock holding item has
                /// StockInternalAcctId.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)] public Int32Field ArbitrageNo { get { return (Int32Field)StaticFields[0]; } set { SetStaticFieldValue(0, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)] public Int64Field FutureInternalAcctId { get { return (Int64Field)StaticFields[1]; } set { SetStaticFieldValue(1, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)] public CharField ExchID { get { return (CharField)StaticFields[2]; } set { SetStaticFieldValue(2, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)] public StringField StkID { get { return (StringField)StaticFields[3]; } set { SetStaticFieldValue(3, value); } }
                /// <summary>
                /// BSType is a CharField in slot 4. Every later property sits one slot higher than
                /// a position-by-position match with the stock holding item would give, up to
                /// TotalCloseFee at slot 16.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)] public CharField BSType { get { return (CharField)StaticFields[4]; } set { SetStaticFieldValue(4, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)] public Int64Field CurrentQty { get { return (Int64Field)StaticFields[5]; } set { SetStaticFieldValue(5, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)] public DoubleField FutureCostPrice { get { return (DoubleField)StaticFields[6]; } set { SetStaticFieldValue(6, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 7)] public Int64Field OpenQty { get { return (Int64Field)StaticFields[7]; } set { SetStaticFieldValue(7, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 8)] public DoubleField OpenAmt { get { return (DoubleField)StaticFields[8]; } set { SetStaticFieldValue(8, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 9)] public Int64Field CloseQty { get { return (Int64Field)StaticFields[9]; } set { SetStaticFieldValue(9, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 10)] public DoubleField CloseAmt { get { return (DoubleField)StaticFields[10]; } set { SetStaticFieldValue(10, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 11)] public Int64Field TodayOpenQty { get { return (Int64Field)StaticFields[11]; } set { SetStaticFieldValue(11, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 12)] public DoubleField TodayOpenAmt { get { return (DoubleField)StaticFields[12]; } set { SetStaticFieldValue(12, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 13)] public Int64Field TodayCloseQty { get { return (Int64Field)StaticFields[13]; } set { SetStaticFieldValue(13, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 14)] public DoubleField TodayCloseAmt { get { return (DoubleField)StaticFields[14]; } set { SetStaticFieldValue(14, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 15)] public DoubleField TotalOpenFee { get { return (DoubleField)StaticFields[15]; } set { SetStaticFieldValue(15, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 16)] public DoubleField TotalCloseFee { get { return (DoubleField)StaticFields[16]; } set { SetStaticFieldValue(16, value); } }
                /// <summary>
                /// RealizedIncome and LastKnockTime take slots 17 and 18 in both holding item
                /// types.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 17)] public DoubleField RealizedIncome { get { return (DoubleField)StaticFields[17]; } set { SetStaticFieldValue(17, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 18)] public Int64Field LastKnockTime { get { return (Int64Field)StaticFields[18]; } set { SetStaticFieldValue(18, value); } }

                /// <summary>
                /// Registers this item type's 19 tags once.
                /// </summary>
                static FSArbFutureHoldingInfosItem()
                {
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            // Tags in slot order; BSType is the fifth entry and so matches slot 4,
                            // and LastKnockTime, the last, matches slot 18.
                            FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.ArbitrageNo, FieldNumbers.FutureInternalAcctId, FieldNumbers.ExchID, FieldNumbers.StkID, FieldNumbers.BSType, FieldNumbers.CurrentQty, FieldNumbers.FutureCostPrice, FieldNumbers.OpenQty, FieldNumbers.OpenAmt, FieldNumbers.CloseQty, FieldNumbers.CloseAmt, FieldNumbers.TodayOpenQty, FieldNumbers.TodayOpenAmt, FieldNumbers.TodayCloseQty, FieldNumbers.TodayCloseAmt, FieldNumbers.TotalOpenFee, FieldNumbers.TotalCloseFee, FieldNumbers.RealizedIncome, FieldNumbers.LastKnockTime });
                        }
                    }
                }

                /// <summary>
                /// Tags items with the enclosing group's tag.
                /// </summary>
                public FSArbFutureHoldingInfosItem() : base(FSArbFutureHoldingInfos.TAGNUM) { }
                /// <summary>
                /// Gives the base a new empty future holding item.
                /// </summary>
                protected override object NewObject() { return new FSArbFutureHoldingInfosItem(); }
            }
        }

        /// <summary>
        /// Group type bound to the FSArbBatchSerialNoGroup tag; its items have only two slots.
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
        public sealed class FSArbBatchSerialNoGroup : Group<FSArbBatchSerialNoGroup.FSArbBatchSerialNoGroupItem>
        {
            /// <summary>
            /// Declared before the static item, because that item's constructor reads it while the
            /// type initializes.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.FSArbBatchSerialNoGroup;
            /// <summary>
            /// Creating this item runs its static constructor, which registers the two item tags.
            /// </summary>
            private static FSArbBatchSerialNoGroupItem item = new FSArbBatchSerialNoGroupItem();

            /// <summary>
            /// Ties this collection to FieldNumbers.FSArbBatchSerialNoGroup.
            /// </summary>
            public FSArbBatchSerialNoGroup() : base(TAGNUM) { }
            protected override object NewObject() { return new FSArbBatchSerialNoGroup(); }

            /// <summary>
            /// Two-slot row pairing an Int32Field ArbitrageNo with an Int64Field BatchSerialNo.
            /// </summary>
            [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
            public sealed class FSArbBatchSerialNoGroupItem : GroupItem<FSArbBatchSerialNoGroupItem>
            {
                /// <summary>
                /// Slot 0 is the first tag in the list below, and slot 1 is the second.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)] public Int32Field ArbitrageNo { get { return (Int32Field)StaticFields[0]; } set { SetStaticFieldValue(0, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)] public Int64Field BatchSerialNo { get { return (Int64Field)StaticFields[1]; } set { SetStaticFieldValue(1, value); } }

                /// <summary>
                /// Registers the two tags for this item type.
                /// </summary>
                static FSArbBatchSerialNoGroupItem()
                {
                    lock (FieldTagNums.SyncRoot)
                    {
                        // An already filled list is left unchanged, so the two tags are never
                        // appended twice.
                        if (FieldTagNums.Count == 0)
                        {
                            // The order must stay ArbitrageNo then BatchSerialNo to match slots 0
                            // and 1.
                            FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.ArbitrageNo, FieldNumbers.BatchSerialNo });
                        }
                    }
                }

                /// <summary>
                /// Uses the enclosing group's tag as the item tag.
                /// </summary>
                public FSArbBatchSerialNoGroupItem() : base(FSArbBatchSerialNoGroup.TAGNUM) { }
                /// <summary>
                /// Gives the base a new empty batch serial item.
                /// </summary>
                protected override object NewObject() { return new FSArbBatchSerialNoGroupItem(); }
            }
        }

        /// <summary>
        /// Builds the message-level tag list, which the four group properties rely on.
        /// </summary>
        static QRYFSArbInfoANS()
        {
            // Shares the once-only pattern of the item types: lock, then fill only while empty.
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    // Base tags are added first, so this type's own tags follow them, matching
                    // slots that start at 5.
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // Four group tags for slots 5 to 8, in the same order as the group properties
                    // above.
                    FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.FSArbitragingInfos, FieldNumbers.FSArbStockHoldingInfos, FieldNumbers.FSArbFutureHoldingInfos, FieldNumbers.FSArbBatchSerialNoGroup });
                }
            }
        }

        /// <summary>
        /// Passes MSGCODE to the base, so a default-constructed instance already has its message
        /// code.
        /// </summary>
        public QRYFSArbInfoANS() : base(MSGCODE) { }
        /// <summary>
        /// Gives the generic base a new empty instance of this concrete message type.
        /// </summary>
        protected override object NewObject() { return new QRYFSArbInfoANS(); }
    }
}
