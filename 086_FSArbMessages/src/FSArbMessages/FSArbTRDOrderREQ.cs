/*
 * Defines the order request message 10021001. It carries account ids, arbitrage, batch and basket
 * identifiers, order and update flags, channel and source, close prices and expected amounts and
 * fees, two repeating groups, and the exchange, future exchange and quantity fields. Each
 * top-level property maps to one slot of StaticFields from 5 to 30, and the static constructor
 * appends the 26 matching tags after the base tags in the same order. One group carries order
 * lines with ten fields each, and the other carries per-stock should-quantities with three. The
 * item classes register their own tags, without base tags, in their own static constructors.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace FSArbMessages
{
    /// <summary>
    /// (10021001) FSArbTRDOrder下单请求
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
    public sealed class FSArbTRDOrderREQ : Protocol.BusinessMessage<FSArbTRDOrderREQ>
    {
        public const UInt32 MSGCODE = 10021001u;

        /// <summary>
        /// DataMember Order equals the slot number on every property, and EmitDefaultValue = false
        /// leaves default-valued members out of the DataContract output.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)] public Int64Field FutureInternalAcctId { get { return (Int64Field)StaticFields[5]; } set { SetStaticFieldValue(5, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)] public Int64Field StockInternalAcctId { get { return (Int64Field)StaticFields[6]; } set { SetStaticFieldValue(6, value); } }
        /// <summary>
        /// ArbitrageNo is 32-bit, while the account ids and BatchSerialNo around it are 64-bit.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 7)] public Int32Field ArbitrageNo { get { return (Int32Field)StaticFields[7]; } set { SetStaticFieldValue(7, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 8)] public Int64Field BatchSerialNo { get { return (Int64Field)StaticFields[8]; } set { SetStaticFieldValue(8, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 9)] public StringField BasketId { get { return (StringField)StaticFields[9]; } set { SetStaticFieldValue(9, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 10)] public StringField BasketName { get { return (StringField)StaticFields[10]; } set { SetStaticFieldValue(10, value); } }
        /// <summary>
        /// FutureStkID is a string, while FutureExchID in slot 28 is a single character.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 11)] public StringField FutureStkID { get { return (StringField)StaticFields[11]; } set { SetStaticFieldValue(11, value); } }
        /// <summary>
        /// OrderFlag, UpdateFlag, Channel and Source in slots 12 to 16 are CharField values, with
        /// ArbitrageStatus, an Int16Field, between OrderFlag and UpdateFlag.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 12)] public CharField OrderFlag { get { return (CharField)StaticFields[12]; } set { SetStaticFieldValue(12, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 13)] public Int16Field ArbitrageStatus { get { return (Int16Field)StaticFields[13]; } set { SetStaticFieldValue(13, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 14)] public CharField UpdateFlag { get { return (CharField)StaticFields[14]; } set { SetStaticFieldValue(14, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 15)] public CharField Channel { get { return (CharField)StaticFields[15]; } set { SetStaticFieldValue(15, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 16)] public CharField Source { get { return (CharField)StaticFields[16]; } set { SetStaticFieldValue(16, value); } }
        /// <summary>
        /// Slots 17 to 24 are all DoubleField values: the close price difference, the basket and
        /// index prices, the expected amounts and fees, and FactCost.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 17)] public DoubleField CloseBasicPriceDiff { get { return (DoubleField)StaticFields[17]; } set { SetStaticFieldValue(17, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 18)] public DoubleField CloseBasketPrice { get { return (DoubleField)StaticFields[18]; } set { SetStaticFieldValue(18, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 19)] public DoubleField CloseIndexPrice { get { return (DoubleField)StaticFields[19]; } set { SetStaticFieldValue(19, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 20)] public DoubleField ExpectedCloseAmt { get { return (DoubleField)StaticFields[20]; } set { SetStaticFieldValue(20, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 21)] public DoubleField ExpectedFutureCloseFee { get { return (DoubleField)StaticFields[21]; } set { SetStaticFieldValue(21, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 22)] public DoubleField ExpectedSellAmt { get { return (DoubleField)StaticFields[22]; } set { SetStaticFieldValue(22, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 23)] public DoubleField ExpectedStkSellFee { get { return (DoubleField)StaticFields[23]; } set { SetStaticFieldValue(23, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 24)] public DoubleField FactCost { get { return (DoubleField)StaticFields[24]; } set { SetStaticFieldValue(24, value); } }
        /// <summary>
        /// The two group slots, 25 and 26, are stored directly rather than through
        /// SetStaticFieldValue.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 25)] public FSArbTRDOrderREQ.FSArbOrderDetails FSArbOrderDetailsGroup { get { return (FSArbTRDOrderREQ.FSArbOrderDetails)StaticFields[25]; } set { StaticFields[25] = value; } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 26)] public FSArbTRDOrderREQ.FSStockShouldQtyGroup FSStockShouldQtyGroupGroup { get { return (FSArbTRDOrderREQ.FSStockShouldQtyGroup)StaticFields[26]; } set { StaticFields[26] = value; } }
        /// <summary>
        /// ExchID, FutureExchID, OrderQty and convertQty come after the groups, in slots 27 to 30,
        /// and their tags sit at the same late positions in the static tag list.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 27)] public CharField ExchID { get { return (CharField)StaticFields[27]; } set { SetStaticFieldValue(27, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 28)] public CharField FutureExchID { get { return (CharField)StaticFields[28]; } set { SetStaticFieldValue(28, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 29)] public Int64Field OrderQty { get { return (Int64Field)StaticFields[29]; } set { SetStaticFieldValue(29, value); } }
        /// <summary>
        /// convertQty is 32-bit, while OrderQty in slot 29 is 64-bit.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 30)] public Int32Field convertQty { get { return (Int32Field)StaticFields[30]; } set { SetStaticFieldValue(30, value); } }

        /// <summary>
        /// Repeating group of order lines, parameterised by its nested item type.
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
        public sealed class FSArbOrderDetails : Group<FSArbOrderDetails.FSArbOrderDetailsItem>
        {
            /// <summary>
            /// Tag for the order-line group; each FSArbOrderDetailsItem passes the same tag to its
            /// base.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.FSArbOrderDetails;
            /// <summary>
            /// Created during this type's initialization after TAGNUM is assigned, so the item
            /// constructor's read of FSArbOrderDetails.TAGNUM sees the real tag; creating it also
            /// triggers the item's static constructor.
            /// </summary>
            private static FSArbOrderDetailsItem item = new FSArbOrderDetailsItem();

            public FSArbOrderDetails() : base(TAGNUM) { }
            protected override object NewObject() { return new FSArbOrderDetails(); }

            [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
            public sealed class FSArbOrderDetailsItem : GroupItem<FSArbOrderDetailsItem>
            {
                /// <summary>
                /// Ten per-line slots, 0 to 9, each with a DataMember Order equal to its slot.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)] public StringField RegID { get { return (StringField)StaticFields[0]; } set { SetStaticFieldValue(0, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)] public CharField ExchID { get { return (CharField)StaticFields[1]; } set { SetStaticFieldValue(1, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)] public StringField StkID { get { return (StringField)StaticFields[2]; } set { SetStaticFieldValue(2, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)] public CharField BSType { get { return (CharField)StaticFields[3]; } set { SetStaticFieldValue(3, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)] public CharField OCFlag { get { return (CharField)StaticFields[4]; } set { SetStaticFieldValue(4, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)] public Int64Field OrderQty { get { return (Int64Field)StaticFields[5]; } set { SetStaticFieldValue(5, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)] public DoubleField OrderPrice { get { return (DoubleField)StaticFields[6]; } set { SetStaticFieldValue(6, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 7)] public CharField MktOrderFlag { get { return (CharField)StaticFields[7]; } set { SetStaticFieldValue(7, value); } }
                /// <summary>
                /// F_hedgeFlag is a string slot, while the other flags, BSType, OCFlag and
                /// MktOrderFlag, are single characters.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 8)] public StringField F_hedgeFlag { get { return (StringField)StaticFields[8]; } set { SetStaticFieldValue(8, value); } }
                /// <summary>
                /// ByPatchSerialNo is the 64-bit slot 9, the last field of a line.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 9)] public Int64Field ByPatchSerialNo { get { return (Int64Field)StaticFields[9]; } set { SetStaticFieldValue(9, value); } }

                /// <summary>
                /// The item's tag list is filled once, under its SyncRoot lock, and only while it
                /// is empty.
                /// </summary>
                static FSArbOrderDetailsItem()
                {
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            // Ten tags, one per slot in the same order; for example, MktOrderFlag
                            // is eighth and reads slot 7.
                            FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.RegID, FieldNumbers.ExchID, FieldNumbers.StkID, FieldNumbers.BSType, FieldNumbers.OCFlag, FieldNumbers.OrderQty, FieldNumbers.OrderPrice, FieldNumbers.MktOrderFlag, FieldNumbers.F_hedgeFlag, FieldNumbers.ByPatchSerialNo });
                        }
                    }
                }

                /// <summary>
                /// An order line is built with the group's tag, not a tag of its own.
                /// </summary>
                public FSArbOrderDetailsItem() : base(FSArbOrderDetails.TAGNUM) { }
                protected override object NewObject() { return new FSArbOrderDetailsItem(); }
            }
        }

        /// <summary>
        /// Repeating group of per-stock should-quantity rows, parameterised by its nested item
        /// type.
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
        public sealed class FSStockShouldQtyGroup : Group<FSStockShouldQtyGroup.FSStockShouldQtyGroupItem>
        {
            /// <summary>
            /// Tag for the should-quantity group, reused by each of its items.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.FSStockShouldQtyGroup;
            /// <summary>
            /// Same ordering rule as in FSArbOrderDetails: TAGNUM is set before this item is built,
            /// and building it runs the item's static constructor.
            /// </summary>
            private static FSStockShouldQtyGroupItem item = new FSStockShouldQtyGroupItem();

            public FSStockShouldQtyGroup() : base(TAGNUM) { }
            protected override object NewObject() { return new FSStockShouldQtyGroup(); }

            [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
            public sealed class FSStockShouldQtyGroupItem : GroupItem<FSStockShouldQtyGroupItem>
            {
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)] public CharField ExchID { get { return (CharField)StaticFields[0]; } set { SetStaticFieldValue(0, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)] public StringField StkID { get { return (StringField)StaticFields[1]; } set { SetStaticFieldValue(1, value); } }
                /// <summary>
                /// ShouldQty is 64-bit, like OrderQty in the order lines.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)] public Int64Field ShouldQty { get { return (Int64Field)StaticFields[2]; } set { SetStaticFieldValue(2, value); } }

                static FSStockShouldQtyGroupItem()
                {
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            // Three tags for slots 0, 1 and 2, with no base tags.
                            FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.ExchID, FieldNumbers.StkID, FieldNumbers.ShouldQty });
                        }
                    }
                }

                public FSStockShouldQtyGroupItem() : base(FSStockShouldQtyGroup.TAGNUM) { }
                protected override object NewObject() { return new FSStockShouldQtyGroupItem(); }
            }
        }

        static FSArbTRDOrderREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                // The list is filled only while it is empty, inside the SyncRoot lock, so the
                // emptiness check and the 26 appends cannot interleave with another fill that
                // takes the same lock.
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // Positions after the base tags line up with slots starting at 5: the 21st
                    // tag, FSArbOrderDetails, is slot 25, and the 26th and last, convertQty, is
                    // slot 30.
                    FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.FutureInternalAcctId, FieldNumbers.StockInternalAcctId, FieldNumbers.ArbitrageNo, FieldNumbers.BatchSerialNo, FieldNumbers.BasketId, FieldNumbers.BasketName, FieldNumbers.FutureStkID, FieldNumbers.OrderFlag, FieldNumbers.ArbitrageStatus, FieldNumbers.UpdateFlag, FieldNumbers.Channel, FieldNumbers.Source, FieldNumbers.CloseBasicPriceDiff, FieldNumbers.CloseBasketPrice, FieldNumbers.CloseIndexPrice, FieldNumbers.ExpectedCloseAmt, FieldNumbers.ExpectedFutureCloseFee, FieldNumbers.ExpectedSellAmt, FieldNumbers.ExpectedStkSellFee, FieldNumbers.FactCost, FieldNumbers.FSArbOrderDetails, FieldNumbers.FSStockShouldQtyGroup, FieldNumbers.ExchID, FieldNumbers.FutureExchID, FieldNumbers.OrderQty, FieldNumbers.convertQty });
                }
            }
        }

        /// <summary>
        /// The constructor hands MSGCODE to the base class; NewObject returns a blank instance of
        /// this exact type for the base class.
        /// </summary>
        public FSArbTRDOrderREQ() : base(MSGCODE) { }
        protected override object NewObject() { return new FSArbTRDOrderREQ(); }
    }
}
