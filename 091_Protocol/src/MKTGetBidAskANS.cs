/*
 * Defines the answer message with code 80066, which carries a quotation source string and a
 * repeating group of per-symbol rows, each holding ten buy and ten sell price and quantity levels
 * plus totals. The static constructor of each message or row class fills that class's FieldTagNums
 * tag list once. Each property then reads or writes one fixed slot of StaticFields, and the slot
 * number always equals the property's DataMember Order. The outer message keeps the whole group
 * object in slot 6. Each SymbolBidAskItem row has 53 slots, numbered 0 to 52, running from a
 * sequence number through the price and quantity levels to totals and volume figures.
 */
using System;
using System.Collections.Generic;
using QUABETRO;
using System.Runtime.Serialization;

namespace Protocol
{
    /// <summary>
    /// Marked for DataContractSerializer, so only members tagged DataMember are serialized, and
    /// they are written in ascending Order.
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class MKTGetBidAskANS : BusinessMessage<MKTGetBidAskANS>
    {
        /// <summary>
        /// Message code passed to the base constructor by the parameterless constructor below. The
        /// matching request class in this document uses 80065.
        /// </summary>
        public const uint MSGCODE = 80066;
        /// <summary>
        /// Runs once before the type is first used. It builds the tag list with the base tags
        /// first, then QuotationSource and SymbolBidAsk, which match the properties at slots 5 and
        /// 6 below.
        /// </summary>
        static MKTGetBidAskANS()
        {
            // Casts to the non-generic ICollection to reach SyncRoot. Any other code that locks on
            // the same SyncRoot while filling this list cannot interleave its additions with this
            // block.
            lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
            {
                // Adds tags only when the list is empty, so a list that already holds entries is
                // left untouched and no tag is added twice.
                if (FieldTagNums.Count == 0)
                {
                    // Base tags go in first so that this message's own two tags follow them, in
                    // the same order as the properties at slots 5 and 6.
                    FieldTagNums.AddRange(GetBaseFieldTags());
                   
                    // Only two tags are added here; the trailing comma in the initializer adds no
                    // extra entry.
                    FieldTagNums.AddRange(new List<UInt16>
                    {
                        FieldNumbers.QuotationSource,
FieldNumbers.SymbolBidAsk,

                    });
                }
            }
        }

        /// <summary>
        /// Passes MSGCODE to the base, so every instance built here, including those from
        /// NewObject, carries code 80066.
        /// </summary>
        public MKTGetBidAskANS()
            : base(MSGCODE)
        {
        }
        #region "数据字段"

       
        /// <summary>
        /// With EmitDefaultValue false, the serializer leaves this member out whenever the getter
        /// returns null.
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public StringField QuotationSource
        {
            // The cast returns null when the slot is empty. It throws InvalidCastException if the
            // slot holds an object that is not a StringField.
            get { return (StringField)StaticFields[5]; }
            // Goes through SetStaticFieldValue with the value cast to Field<String>, as every
            // scalar setter in this document does, rather than writing the slot directly.
            set { SetStaticFieldValue(5, (Field<String>)value); }
        }

        /// <summary>
        /// Exposes the whole repeating group as one object in slot 6; the rows themselves live
        /// inside the SymbolBidAsk instance.
        /// </summary>
        [DataMember(Order = 6, EmitDefaultValue = false)]
        public SymbolBidAsk SymbolBidAskGroup
        {
            // The cast returns null if slot 6 was never filled, so callers reading rows must
            // handle a missing group.
            get { return (SymbolBidAsk)StaticFields[6]; }
            // Unlike the scalar setters, this one stores the group object straight into slot 6 and
            // bypasses SetStaticFieldValue, so assigning null simply empties the slot.
            set { StaticFields[6] = value; }
        }
        #endregion
        /// <summary>
        /// Overrides the base hook to produce a fresh MKTGetBidAskANS of this exact type. Its
        /// constructor sets code 80066, and its slots stay unset until filled.
        /// </summary>
        protected override object NewObject()
        {
            return new MKTGetBidAskANS();
        }
#region "子类"
        
        /// <summary>
        /// Repeating-group container whose item type is SymbolBidAskItem, serialized under the same
        /// data contract namespace as the outer message.
        /// </summary>
        [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class SymbolBidAsk : Group<SymbolBidAsk.SymbolBidAskItem>
        {
            /// <summary>
            /// Group tag taken from FieldNumbers.SymbolBidAsk. This is the same number the outer
            /// message lists in its tag list, and each row's constructor reuses it too.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)FieldNumbers.SymbolBidAsk;
            private static SymbolBidAskItem item = new SymbolBidAskItem();


            /// <summary>
            /// Hands TAGNUM to the Group base, so every group instance is identified by the
            /// SymbolBidAsk field number.
            /// </summary>
            public SymbolBidAsk() : base (SymbolBidAsk.TAGNUM) 
            {
            }

            /// <summary>
            /// Returns a new empty SymbolBidAsk for the base class, carrying the same TAGNUM as
            /// every other instance.
            /// </summary>
            protected override object NewObject()
            {
                return new SymbolBidAsk();
            }

            /// <summary>
            /// One row of the group. Its 53 properties map one-to-one onto slots 0 to 52, and each
            /// slot number equals the property's DataMember Order.
            /// </summary>
            [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class SymbolBidAskItem : GroupItem<SymbolBidAskItem>
            {
                /// <summary>
                /// Unlike the message classes, this list gets no base tags, so the row's own tags
                /// start at position 0.
                /// </summary>
                static SymbolBidAskItem()
                {
                    // Uses the same SyncRoot lock and empty-list check as the outer message, so
                    // the row tags are added only if the list is still empty.
                    lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            // Each tag's position in this list matches the slot its property
                            // reads. For example, SequenceNo is first and uses slot 0, and
                            // VolumeRate is the 53rd entry and uses slot 52. Inserting or
                            // reordering an entry without moving the slot numbers would put the
                            // two out of step.
                            FieldTagNums.AddRange(new List<UInt16>
                            {
								FieldNumbers.SequenceNo,
                                FieldNumbers.ExchID,
                                FieldNumbers.StkID, 
                                FieldNumbers.OccurTime, 
                                FieldNumbers.KnockPrice, 
                                FieldNumbers.BuyPrice1, 
                                FieldNumbers.BuyPrice2, 
                                FieldNumbers.BuyPrice3, 
                                FieldNumbers.BuyPrice4, 
                                FieldNumbers.BuyPrice5, 
                                FieldNumbers.BuyPrice6, 
                                FieldNumbers.BuyPrice7, 
                                FieldNumbers.BuyPrice8, 
                                FieldNumbers.BuyPrice9, 
                                FieldNumbers.BuyPrice10, 
                                FieldNumbers.SellPrice1, 
                                FieldNumbers.SellPrice2, 
                                FieldNumbers.SellPrice3, 
                                FieldNumbers.SellPrice4, 
                                FieldNumbers.SellPrice5, 
                                FieldNumbers.SellPrice6, 
                                FieldNumbers.SellPrice7, 
                                FieldNumbers.SellPrice8, 
                                FieldNumbers.SellPrice9, 
                                FieldNumbers.SellPrice10, 
                                FieldNumbers.BuyQty1, 
                                FieldNumbers.BuyQty2, 
                                FieldNumbers.BuyQty3, 
                                FieldNumbers.BuyQty4, 
                                FieldNumbers.BuyQty5, 
                                FieldNumbers.BuyQty6, 
                                FieldNumbers.BuyQty7, 
                                FieldNumbers.BuyQty8, 
                                FieldNumbers.BuyQty9, 
                                FieldNumbers.BuyQty10, 
                                FieldNumbers.SellQty1, 
                                FieldNumbers.SellQty2, 
                                FieldNumbers.SellQty3, 
                                FieldNumbers.SellQty4, 
                                FieldNumbers.SellQty5, 
                                FieldNumbers.SellQty6, 
                                FieldNumbers.SellQty7, 
                                FieldNumbers.SellQty8, 
                                FieldNumbers.SellQty9, 
                                FieldNumbers.SellQty10, 
                                FieldNumbers.TotalBuyQty, 
                                FieldNumbers.TotalSellQty, 
                                FieldNumbers.BuyAvgPrice, 
                                FieldNumbers.SellAvgPrice, 
                                FieldNumbers.TotalBuyDiffQty, 
                                FieldNumbers.TotalSellDiffQty, 
                                FieldNumbers.VolumeDiff, 
                                FieldNumbers.VolumeRate, 
                                
                            });
                        }
                    }
                }
                #region "数据字段"
                /// <summary>
                /// Slot 0, read as a 32-bit integer; the serializer omits it when the getter
                /// returns null.
                /// </summary>
                [DataMember(Order = 0, EmitDefaultValue = false)]
                public Int32Field SequenceNo
                {
                    get { return (Int32Field)StaticFields[0]; }
                    set { SetStaticFieldValue(0, (Field<Int32>)value); }
                }



                /// <summary>
                /// Slot 1, held as a single Char rather than a string.
                /// </summary>
                [DataMember(Order = 1, EmitDefaultValue = false)]
                    public CharField ExchID
                {
                    get { return (CharField)StaticFields[1]; }
                    set { SetStaticFieldValue(1, (Field<Char>)value); }
                }

                /// <summary>
                /// Slot 2, a string field; it is the row-level counterpart of the StkID that the
                /// request message sends in its slot 6.
                /// </summary>
                [DataMember(Order = 2, EmitDefaultValue = false)]
                    public StringField StkID
                {
                    get { return (StringField)StaticFields[2]; }
                    set { SetStaticFieldValue(2, (Field<String>)value); }
                }

                /// <summary>
                /// Slot 3, a 64-bit integer field, so its values have the full Int64 range.
                /// </summary>
                [DataMember(Order = 3, EmitDefaultValue = false)]
                    public Int64Field OccurTime
                {
                    get { return (Int64Field)StaticFields[3]; }
                    set { SetStaticFieldValue(3, (Field<Int64>)value); }
                }

                /// <summary>
                /// Slot 4, the last single field before the price levels begin.
                /// </summary>
                [DataMember(Order = 4, EmitDefaultValue = false)]
                    public DoubleField KnockPrice
                {
                    get { return (DoubleField)StaticFields[4]; }
                    set { SetStaticFieldValue(4, (Field<Double>)value); }
                }

                /// <summary>
                /// Buy price levels take slots 5 to 14, with BuyPriceN at slot 4 + N. For example,
                /// BuyPrice7 sits at slot 11.
                /// </summary>
                [DataMember(Order = 5, EmitDefaultValue = false)]
                    public DoubleField BuyPrice1
                {
                    get { return (DoubleField)StaticFields[5]; }
                    set { SetStaticFieldValue(5, (Field<Double>)value); }
                }

                [DataMember(Order = 6, EmitDefaultValue = false)]
                    public DoubleField BuyPrice2
                {
                    get { return (DoubleField)StaticFields[6]; }
                    set { SetStaticFieldValue(6, (Field<Double>)value); }
                }

                [DataMember(Order = 7, EmitDefaultValue = false)]
                    public DoubleField BuyPrice3
                {
                    get { return (DoubleField)StaticFields[7]; }
                    set { SetStaticFieldValue(7, (Field<Double>)value); }
                }

                [DataMember(Order = 8, EmitDefaultValue = false)]
                    public DoubleField BuyPrice4
                {
                    get { return (DoubleField)StaticFields[8]; }
                    set { SetStaticFieldValue(8, (Field<Double>)value); }
                }

                [DataMember(Order = 9, EmitDefaultValue = false)]
                    public DoubleField BuyPrice5
                {
                    get { return (DoubleField)StaticFields[9]; }
                    set { SetStaticFieldValue(9, (Field<Double>)value); }
                }

                [DataMember(Order = 10, EmitDefaultValue = false)]
                    public DoubleField BuyPrice6
                {
                    get { return (DoubleField)StaticFields[10]; }
                    set { SetStaticFieldValue(10, (Field<Double>)value); }
                }

                [DataMember(Order = 11, EmitDefaultValue = false)]
                    public DoubleField BuyPrice7
                {
                    get { return (DoubleField)StaticFields[11]; }
                    set { SetStaticFieldValue(11, (Field<Double>)value); }
                }

                [DataMember(Order = 12, EmitDefaultValue = false)]
                    public DoubleField BuyPrice8
                {
                    get { return (DoubleField)StaticFields[12]; }
                    set { SetStaticFieldValue(12, (Field<Double>)value); }
                }

                [DataMember(Order = 13, EmitDefaultValue = false)]
                    public DoubleField BuyPrice9
                {
                    get { return (DoubleField)StaticFields[13]; }
                    set { SetStaticFieldValue(13, (Field<Double>)value); }
                }

                /// <summary>
                /// Last buy price level, at slot 14 = 4 + 10; the next slot starts the sell prices.
                /// </summary>
                [DataMember(Order = 14, EmitDefaultValue = false)]
                    public DoubleField BuyPrice10
                {
                    get { return (DoubleField)StaticFields[14]; }
                    set { SetStaticFieldValue(14, (Field<Double>)value); }
                }

                /// <summary>
                /// Sell price levels take slots 15 to 24, with SellPriceN at slot 14 + N. For
                /// example, SellPrice3 sits at slot 17.
                /// </summary>
                [DataMember(Order = 15, EmitDefaultValue = false)]
                    public DoubleField SellPrice1
                {
                    get { return (DoubleField)StaticFields[15]; }
                    set { SetStaticFieldValue(15, (Field<Double>)value); }
                }

                [DataMember(Order = 16, EmitDefaultValue = false)]
                    public DoubleField SellPrice2
                {
                    get { return (DoubleField)StaticFields[16]; }
                    set { SetStaticFieldValue(16, (Field<Double>)value); }
                }

                [DataMember(Order = 17, EmitDefaultValue = false)]
                    public DoubleField SellPrice3
                {
                    get { return (DoubleField)StaticFields[17]; }
                    set { SetStaticFieldValue(17, (Field<Double>)value); }
                }

                [DataMember(Order = 18, EmitDefaultValue = false)]
                    public DoubleField SellPrice4
                {
                    get { return (DoubleField)StaticFields[18]; }
                    set { SetStaticFieldValue(18, (Field<Double>)value); }
                }

                [DataMember(Order = 19, EmitDefaultValue = false)]
                    public DoubleField SellPrice5
                {
                    get { return (DoubleField)StaticFields[19]; }
                    set { SetStaticFieldValue(19, (Field<Double>)value); }
                }

                [DataMember(Order = 20, EmitDefaultValue = false)]
                    public DoubleField SellPrice6
                {
                    get { return (DoubleField)StaticFields[20]; }
                    set { SetStaticFieldValue(20, (Field<Double>)value); }
                }

                [DataMember(Order = 21, EmitDefaultValue = false)]
                    public DoubleField SellPrice7
                {
                    get { return (DoubleField)StaticFields[21]; }
                    set { SetStaticFieldValue(21, (Field<Double>)value); }
                }

                [DataMember(Order = 22, EmitDefaultValue = false)]
                    public DoubleField SellPrice8
                {
                    get { return (DoubleField)StaticFields[22]; }
                    set { SetStaticFieldValue(22, (Field<Double>)value); }
                }

                [DataMember(Order = 23, EmitDefaultValue = false)]
                    public DoubleField SellPrice9
                {
                    get { return (DoubleField)StaticFields[23]; }
                    set { SetStaticFieldValue(23, (Field<Double>)value); }
                }

                /// <summary>
                /// Last sell price level, at slot 24 = 14 + 10; the next slot starts the
                /// quantities.
                /// </summary>
                [DataMember(Order = 24, EmitDefaultValue = false)]
                    public DoubleField SellPrice10
                {
                    get { return (DoubleField)StaticFields[24]; }
                    set { SetStaticFieldValue(24, (Field<Double>)value); }
                }

                /// <summary>
                /// Buy quantities switch from Double to Int64 fields and take slots 25 to 34, with
                /// BuyQtyN at slot 24 + N. For example, BuyQty5 sits at slot 29.
                /// </summary>
                [DataMember(Order = 25, EmitDefaultValue = false)]
                    public Int64Field BuyQty1
                {
                    get { return (Int64Field)StaticFields[25]; }
                    set { SetStaticFieldValue(25, (Field<Int64>)value); }
                }

                [DataMember(Order = 26, EmitDefaultValue = false)]
                    public Int64Field BuyQty2
                {
                    get { return (Int64Field)StaticFields[26]; }
                    set { SetStaticFieldValue(26, (Field<Int64>)value); }
                }

                [DataMember(Order = 27, EmitDefaultValue = false)]
                    public Int64Field BuyQty3
                {
                    get { return (Int64Field)StaticFields[27]; }
                    set { SetStaticFieldValue(27, (Field<Int64>)value); }
                }

                [DataMember(Order = 28, EmitDefaultValue = false)]
                    public Int64Field BuyQty4
                {
                    get { return (Int64Field)StaticFields[28]; }
                    set { SetStaticFieldValue(28, (Field<Int64>)value); }
                }

                [DataMember(Order = 29, EmitDefaultValue = false)]
                    public Int64Field BuyQty5
                {
                    get { return (Int64Field)StaticFields[29]; }
                    set { SetStaticFieldValue(29, (Field<Int64>)value); }
                }

                [DataMember(Order = 30, EmitDefaultValue = false)]
                    public Int64Field BuyQty6
                {
                    get { return (Int64Field)StaticFields[30]; }
                    set { SetStaticFieldValue(30, (Field<Int64>)value); }
                }

                [DataMember(Order = 31, EmitDefaultValue = false)]
                    public Int64Field BuyQty7
                {
                    get { return (Int64Field)StaticFields[31]; }
                    set { SetStaticFieldValue(31, (Field<Int64>)value); }
                }

                [DataMember(Order = 32, EmitDefaultValue = false)]
                    public Int64Field BuyQty8
                {
                    get { return (Int64Field)StaticFields[32]; }
                    set { SetStaticFieldValue(32, (Field<Int64>)value); }
                }

                [DataMember(Order = 33, EmitDefaultValue = false)]
                    public Int64Field BuyQty9
                {
                    get { return (Int64Field)StaticFields[33]; }
                    set { SetStaticFieldValue(33, (Field<Int64>)value); }
                }

                /// <summary>
                /// Last buy quantity level, at slot 34 = 24 + 10.
                /// </summary>
                [DataMember(Order = 34, EmitDefaultValue = false)]
                    public Int64Field BuyQty10
                {
                    get { return (Int64Field)StaticFields[34]; }
                    set { SetStaticFieldValue(34, (Field<Int64>)value); }
                }

                /// <summary>
                /// Sell quantities take slots 35 to 44, with SellQtyN at slot 34 + N. For example,
                /// SellQty10 sits at slot 44.
                /// </summary>
                [DataMember(Order = 35, EmitDefaultValue = false)]
                    public Int64Field SellQty1
                {
                    get { return (Int64Field)StaticFields[35]; }
                    set { SetStaticFieldValue(35, (Field<Int64>)value); }
                }

                [DataMember(Order = 36, EmitDefaultValue = false)]
                    public Int64Field SellQty2
                {
                    get { return (Int64Field)StaticFields[36]; }
                    set { SetStaticFieldValue(36, (Field<Int64>)value); }
                }

                [DataMember(Order = 37, EmitDefaultValue = false)]
                    public Int64Field SellQty3
                {
                    get { return (Int64Field)StaticFields[37]; }
                    set { SetStaticFieldValue(37, (Field<Int64>)value); }
                }

                [DataMember(Order = 38, EmitDefaultValue = false)]
                    public Int64Field SellQty4
                {
                    get { return (Int64Field)StaticFields[38]; }
                    set { SetStaticFieldValue(38, (Field<Int64>)value); }
                }

                [DataMember(Order = 39, EmitDefaultValue = false)]
                    public Int64Field SellQty5
                {
                    get { return (Int64Field)StaticFields[39]; }
                    set { SetStaticFieldValue(39, (Field<Int64>)value); }
                }

                [DataMember(Order = 40, EmitDefaultValue = false)]
                    public Int64Field SellQty6
                {
                    get { return (Int64Field)StaticFields[40]; }
                    set { SetStaticFieldValue(40, (Field<Int64>)value); }
                }

                [DataMember(Order = 41, EmitDefaultValue = false)]
                    public Int64Field SellQty7
                {
                    get { return (Int64Field)StaticFields[41]; }
                    set { SetStaticFieldValue(41, (Field<Int64>)value); }
                }

                [DataMember(Order = 42, EmitDefaultValue = false)]
                    public Int64Field SellQty8
                {
                    get { return (Int64Field)StaticFields[42]; }
                    set { SetStaticFieldValue(42, (Field<Int64>)value); }
                }

                [DataMember(Order = 43, EmitDefaultValue = false)]
                    public Int64Field SellQty9
                {
                    get { return (Int64Field)StaticFields[43]; }
                    set { SetStaticFieldValue(43, (Field<Int64>)value); }
                }

                [DataMember(Order = 44, EmitDefaultValue = false)]
                    public Int64Field SellQty10
                {
                    get { return (Int64Field)StaticFields[44]; }
                    set { SetStaticFieldValue(44, (Field<Int64>)value); }
                }

                /// <summary>
                /// Slots 45 and 46 hold the buy and sell totals as Int64 fields. The code does not
                /// compute them from the ten level quantities; they are set like any other field.
                /// </summary>
                [DataMember(Order = 45, EmitDefaultValue = false)]
                    public Int64Field TotalBuyQty
                {
                    get { return (Int64Field)StaticFields[45]; }
                    set { SetStaticFieldValue(45, (Field<Int64>)value); }
                }

                [DataMember(Order = 46, EmitDefaultValue = false)]
                    public Int64Field TotalSellQty
                {
                    get { return (Int64Field)StaticFields[46]; }
                    set { SetStaticFieldValue(46, (Field<Int64>)value); }
                }

                /// <summary>
                /// Slots 47 and 48 switch back to Double for the buy and sell average prices.
                /// </summary>
                [DataMember(Order = 47, EmitDefaultValue = false)]
                    public DoubleField BuyAvgPrice
                {
                    get { return (DoubleField)StaticFields[47]; }
                    set { SetStaticFieldValue(47, (Field<Double>)value); }
                }

                [DataMember(Order = 48, EmitDefaultValue = false)]
                    public DoubleField SellAvgPrice
                {
                    get { return (DoubleField)StaticFields[48]; }
                    set { SetStaticFieldValue(48, (Field<Double>)value); }
                }

                /// <summary>
                /// Slots 49 and 50 are Int64 fields set independently of the totals above, and
                /// nothing here links their values.
                /// </summary>
                [DataMember(Order = 49, EmitDefaultValue = false)]
                    public Int64Field TotalBuyDiffQty
                {
                    get { return (Int64Field)StaticFields[49]; }
                    set { SetStaticFieldValue(49, (Field<Int64>)value); }
                }

                [DataMember(Order = 50, EmitDefaultValue = false)]
                    public Int64Field TotalSellDiffQty
                {
                    get { return (Int64Field)StaticFields[50]; }
                    set { SetStaticFieldValue(50, (Field<Int64>)value); }
                }

                /// <summary>
                /// Slot 51 is an Int64 field and slot 52 is a Double, so the two volume figures use
                /// different numeric types.
                /// </summary>
                [DataMember(Order = 51, EmitDefaultValue = false)]
                    public Int64Field VolumeDiff
                {
                    get { return (Int64Field)StaticFields[51]; }
                    set { SetStaticFieldValue(51, (Field<Int64>)value); }
                }

                /// <summary>
                /// Final slot 52, matching the 53rd and last tag in the static list.
                /// </summary>
                [DataMember(Order = 52, EmitDefaultValue = false)]
                    public DoubleField VolumeRate
                {
                    get { return (DoubleField)StaticFields[52]; }
                    set { SetStaticFieldValue(52, (Field<Double>)value); }
                }

                #endregion
                /// <summary>
                /// Each row passes the group's TAGNUM to its base, so rows and their container
                /// share the SymbolBidAsk field number.
                /// </summary>
                public SymbolBidAskItem(): base(SymbolBidAsk.TAGNUM)
                {
                }
                /// <summary>
                /// Returns a new empty row for the base class, with all 53 slots unset.
                /// </summary>
                protected override object NewObject()
                {
                    return new SymbolBidAskItem();
                }
            }
        }
        #endregion
    }
}
