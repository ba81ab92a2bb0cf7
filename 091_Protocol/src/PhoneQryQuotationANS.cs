/*
 * Defines the reply message for a quote query: message code 88000009, whose only own field is a
 * repeating group of quote entries. Each entry holds one security's prices, five numbered sell and
 * buy price/quantity levels, day statistics and flags. Static constructors fill the per-type tag
 * lists kept by Component<T> once, while those lists are still empty. The properties read and
 * write StaticFields slots whose indexes follow the order of those lists. The group's static item
 * instance makes the item type's static constructor run when the group type initializes, and that
 * constructor also records which entry tags are required.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// Passing the concrete type to BusinessMessage&lt;T&gt; gives
    /// Component&lt;PhoneQryQuotationANS&gt; its own static tag lists, separate from every other
    /// message class.
    /// </summary>
    [DataContract(Namespace = Component.NAMESPACE)]
    public sealed class PhoneQryQuotationANS : BusinessMessage<PhoneQryQuotationANS>
    {
        /////////////////////////////////////////////
        //MSGCODE 088000009   是否需要响应服务器	是
        //简要说明	查询行情应答
        public new const uint MSGCODE = 88000009;

        #region fields of message
        /// <summary>
        /// Slot 5 and DataMember order 5 are used together, and the static constructor appends this
        /// group's tag right after the base tags. The setter stores the group straight into the
        /// slot, unlike the item fields below, which call SetStaticFieldValue. EmitDefaultValue =
        /// false leaves the member out of serialized output when it holds its default value.
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public PhoneQuotationDetails PhoneQuotationDetailsGroup { get { return (PhoneQuotationDetails)StaticFields[5]; } set { StaticFields[5] = value; } }
        #endregion

        /// <summary>
        /// Runs once for this closed type. The lock on SyncRoot and the Count == 0 test mean tags
        /// are appended only while the list is empty, so a list already filled is not given
        /// duplicate tags.
        /// </summary>
        static PhoneQryQuotationANS()
        {
            lock (Component<PhoneQryQuotationANS>.FieldTagNums.SyncRoot)
            {
                if (Component<PhoneQryQuotationANS>.FieldTagNums.Count == 0)
                {
                    // Base tags are appended before this message's own tag, so reversing the two
                    // AddRange calls would move FieldNumbers.PhoneQuotationDetails to a different
                    // list position.
                    Component<PhoneQryQuotationANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<PhoneQryQuotationANS>.FieldTagNums.AddRange(new List<ushort>() {
                        FieldNumbers.PhoneQuotationDetails
                    });
                }
            }
        }

        /// <summary>
        /// MSGCODE hides the base constant through new, and this value, 88000009, is what every
        /// instance hands to the base constructor.
        /// </summary>
        public PhoneQryQuotationANS() : base(MSGCODE)
        { }

        /// <summary>
        /// Factory override that yields a fresh PhoneQryQuotationANS of the concrete type, built
        /// through the constructor above.
        /// </summary>
        protected override object NewObject()
        {
            return new PhoneQryQuotationANS();
        }

        #region support class PhoneQuotationDetails
        /// <summary>
        /// Repeating group keyed by TAGNUM, whose elements are PhoneQuotationDetailsItem entries.
        /// </summary>
        [DataContract(Namespace = Component.NAMESPACE)]
        public sealed class PhoneQuotationDetails : Group<PhoneQuotationDetails.PhoneQuotationDetailsItem>
        {
            /// <summary>
            /// The group's tag. The nested item constructor reuses it, so items and their group
            /// share one tag number.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.PhoneQuotationDetails;
            /// <summary>
            /// Creating this instance while the group type initializes makes C# run the item's
            /// static constructor at that point. The item's tag list and required-tag list are
            /// therefore filled as soon as the group type is initialized.
            /// </summary>
            private static readonly PhoneQuotationDetailsItem item = new PhoneQuotationDetailsItem();
            public PhoneQuotationDetails() : base(TAGNUM) { }

            /// <summary>
            /// Factory override that returns an empty group bound to TAGNUM by the constructor.
            /// </summary>
            protected override object NewObject()
            {
                return new PhoneQuotationDetails();
            }

            #region support class PhoneQuotationDetailsItem 组
            /// <summary>
            /// One quote entry. In the shown code, each field's slot number, its DataMember order
            /// and its tag's position in FieldTagNums agree, from ExchID at 0 to OccurTime at 39,
            /// so a new field needs the same index in all three places.
            /// </summary>
            [DataContract(Namespace = Component.NAMESPACE)]
            public sealed class PhoneQuotationDetailsItem : GroupItem<PhoneQuotationDetailsItem>
            {
                #region fields of group item
                /// <summary>
                /// Item fields write through SetStaticFieldValue rather than assigning StaticFields
                /// directly. EmitDefaultValue = false drops members holding their default value
                /// from serialized output.
                /// </summary>
                [DataMember(Order = 0, EmitDefaultValue = false)]
                public CharField ExchID { get { return (CharField)StaticFields[0]; } set { SetStaticFieldValue(0, value); } }
                [DataMember(Order = 1, EmitDefaultValue = false)]
                public StringField StkID { get { return (StringField)StaticFields[1]; } set { SetStaticFieldValue(1, value); } }
                [DataMember(Order = 2, EmitDefaultValue = false)]
                public StringField StkName { get { return (StringField)StaticFields[2]; } set { SetStaticFieldValue(2, value); } }
                [DataMember(Order = 3, EmitDefaultValue = false)]
                public DoubleField KnockPrice { get { return (DoubleField)StaticFields[3]; } set { SetStaticFieldValue(3, value); } }
                /// <summary>
                /// Sell levels 1 to 5 put prices at slots 4 to 8 and quantities at slots 9 to 13.
                /// Level n's price is at slot 3 + n and its quantity at slot 8 + n, so level 2 uses
                /// slots 5 and 10.
                /// </summary>
                [DataMember(Order = 4, EmitDefaultValue = false)]
                public DoubleField SellPrice1 { get { return (DoubleField)StaticFields[4]; } set { SetStaticFieldValue(4, value); } }
                [DataMember(Order = 5, EmitDefaultValue = false)]
                public DoubleField SellPrice2 { get { return (DoubleField)StaticFields[5]; } set { SetStaticFieldValue(5, value); } }
                [DataMember(Order = 6, EmitDefaultValue = false)]
                public DoubleField SellPrice3 { get { return (DoubleField)StaticFields[6]; } set { SetStaticFieldValue(6, value); } }
                [DataMember(Order = 7, EmitDefaultValue = false)]
                public DoubleField SellPrice4 { get { return (DoubleField)StaticFields[7]; } set { SetStaticFieldValue(7, value); } }
                [DataMember(Order = 8, EmitDefaultValue = false)]
                public DoubleField SellPrice5 { get { return (DoubleField)StaticFields[8]; } set { SetStaticFieldValue(8, value); } }
                /// <summary>
                /// Quantities are Int64Field, while the matching prices are DoubleField.
                /// </summary>
                [DataMember(Order = 9, EmitDefaultValue = false)]
                public Int64Field SellQty1 { get { return (Int64Field)StaticFields[9]; } set { SetStaticFieldValue(9, value); } }
                [DataMember(Order = 10, EmitDefaultValue = false)]
                public Int64Field SellQty2 { get { return (Int64Field)StaticFields[10]; } set { SetStaticFieldValue(10, value); } }
                [DataMember(Order = 11, EmitDefaultValue = false)]
                public Int64Field SellQty3 { get { return (Int64Field)StaticFields[11]; } set { SetStaticFieldValue(11, value); } }
                [DataMember(Order = 12, EmitDefaultValue = false)]
                public Int64Field SellQty4 { get { return (Int64Field)StaticFields[12]; } set { SetStaticFieldValue(12, value); } }
                [DataMember(Order = 13, EmitDefaultValue = false)]
                public Int64Field SellQty5 { get { return (Int64Field)StaticFields[13]; } set { SetStaticFieldValue(13, value); } }
                /// <summary>
                /// Buy levels mirror the sell block ten slots later: level n's price is at 13 + n
                /// and its quantity at 18 + n, so buy level 5 uses slots 18 and 23.
                /// </summary>
                [DataMember(Order = 14, EmitDefaultValue = false)]
                public DoubleField BuyPrice1 { get { return (DoubleField)StaticFields[14]; } set { SetStaticFieldValue(14, value); } }
                [DataMember(Order = 15, EmitDefaultValue = false)]
                public DoubleField BuyPrice2 { get { return (DoubleField)StaticFields[15]; } set { SetStaticFieldValue(15, value); } }
                [DataMember(Order = 16, EmitDefaultValue = false)]
                public DoubleField BuyPrice3 { get { return (DoubleField)StaticFields[16]; } set { SetStaticFieldValue(16, value); } }
                [DataMember(Order = 17, EmitDefaultValue = false)]
                public DoubleField BuyPrice4 { get { return (DoubleField)StaticFields[17]; } set { SetStaticFieldValue(17, value); } }
                [DataMember(Order = 18, EmitDefaultValue = false)]
                public DoubleField BuyPrice5 { get { return (DoubleField)StaticFields[18]; } set { SetStaticFieldValue(18, value); } }
                [DataMember(Order = 19, EmitDefaultValue = false)]
                public Int64Field BuyQty1 { get { return (Int64Field)StaticFields[19]; } set { SetStaticFieldValue(19, value); } }
                [DataMember(Order = 20, EmitDefaultValue = false)]
                public Int64Field BuyQty2 { get { return (Int64Field)StaticFields[20]; } set { SetStaticFieldValue(20, value); } }
                [DataMember(Order = 21, EmitDefaultValue = false)]
                public Int64Field BuyQty3 { get { return (Int64Field)StaticFields[21]; } set { SetStaticFieldValue(21, value); } }
                [DataMember(Order = 22, EmitDefaultValue = false)]
                public Int64Field BuyQty4 { get { return (Int64Field)StaticFields[22]; } set { SetStaticFieldValue(22, value); } }
                [DataMember(Order = 23, EmitDefaultValue = false)]
                public Int64Field BuyQty5 { get { return (Int64Field)StaticFields[23]; } set { SetStaticFieldValue(23, value); } }
                [DataMember(Order = 24, EmitDefaultValue = false)]
                public DoubleField HighPrice { get { return (DoubleField)StaticFields[24]; } set { SetStaticFieldValue(24, value); } }
                [DataMember(Order = 25, EmitDefaultValue = false)]
                public DoubleField Lowprice { get { return (DoubleField)StaticFields[25]; } set { SetStaticFieldValue(25, value); } }
                /// <summary>
                /// TradesCount is the only Int32Field in the item; the other counts and volumes are
                /// Int64Field.
                /// </summary>
                [DataMember(Order = 26, EmitDefaultValue = false)]
                public Int32Field TradesCount { get { return (Int32Field)StaticFields[26]; } set { SetStaticFieldValue(26, value); } }
                [DataMember(Order = 27, EmitDefaultValue = false)]
                public DoubleField KnockAmt { get { return (DoubleField)StaticFields[27]; } set { SetStaticFieldValue(27, value); } }
                [DataMember(Order = 28, EmitDefaultValue = false)]
                public Int64Field KnockQty { get { return (Int64Field)StaticFields[28]; } set { SetStaticFieldValue(28, value); } }
                [DataMember(Order = 29, EmitDefaultValue = false)]
                public Int64Field ExchTotalKnockQty { get { return (Int64Field)StaticFields[29]; } set { SetStaticFieldValue(29, value); } }
                [DataMember(Order = 30, EmitDefaultValue = false)]
                public DoubleField ExchTotalKnockAmt { get { return (DoubleField)StaticFields[30]; } set { SetStaticFieldValue(30, value); } }
                [DataMember(Order = 31, EmitDefaultValue = false)]
                public DoubleField Closeprice { get { return (DoubleField)StaticFields[31]; } set { SetStaticFieldValue(31, value); } }
                [DataMember(Order = 32, EmitDefaultValue = false)]
                public DoubleField OpenPrice { get { return (DoubleField)StaticFields[32]; } set { SetStaticFieldValue(32, value); } }
                [DataMember(Order = 33, EmitDefaultValue = false)]
                public Int64Field TotalCirculatingShare { get { return (Int64Field)StaticFields[33]; } set { SetStaticFieldValue(33, value); } }
                /// <summary>
                /// SuspendedFlag and ExchID are the two CharField members of the item.
                /// </summary>
                [DataMember(Order = 34, EmitDefaultValue = false)]
                public CharField SuspendedFlag { get { return (CharField)StaticFields[34]; } set { SetStaticFieldValue(34, value); } }
                [DataMember(Order = 35, EmitDefaultValue = false)]
                public Int64Field TotalIssueQty { get { return (Int64Field)StaticFields[35]; } set { SetStaticFieldValue(35, value); } }
                [DataMember(Order = 36, EmitDefaultValue = false)]
                public DoubleField PERatio { get { return (DoubleField)StaticFields[36]; } set { SetStaticFieldValue(36, value); } }
                [DataMember(Order = 37, EmitDefaultValue = false)]
                public Int64Field InnerVolume { get { return (Int64Field)StaticFields[37]; } set { SetStaticFieldValue(37, value); } }
                [DataMember(Order = 38, EmitDefaultValue = false)]
                public Int64Field OuterVolume { get { return (Int64Field)StaticFields[38]; } set { SetStaticFieldValue(38, value); } }
                /// <summary>
                /// OccurTime, the last slot at index 39, is not in the required list built by the
                /// static constructor.
                /// </summary>
                [DataMember(Order = 39, EmitDefaultValue = false)]
                public Int64Field OccurTime { get { return (Int64Field)StaticFields[39]; } set { SetStaticFieldValue(39, value); } }
                #endregion

                #region constructor
                /// <summary>
                /// Passes the enclosing group's TAGNUM, so each item carries the group tag rather
                /// than a tag of its own.
                /// </summary>
                public PhoneQuotationDetailsItem() : base(TAGNUM) { }
                #endregion

                /// <summary>
                /// Factory override that yields a new empty item of this concrete type.
                /// </summary>
                protected override object NewObject()
                {
                    return new PhoneQuotationDetailsItem();
                }

                #region static
                /// <summary>
                /// Fills both static tag lists under one lock on FieldTagNums.SyncRoot, and each
                /// list has its own Count == 0 guard.
                /// </summary>
                static PhoneQuotationDetailsItem()
                {
                    lock (Component<PhoneQuotationDetailsItem>.FieldTagNums.SyncRoot)
                    {
                        if (Component<PhoneQuotationDetailsItem>.FieldTagNums.Count == 0)
                        {
                            // List order follows the slot indexes above: FieldNumbers.ExchID first
                            // for slot 0 through FieldNumbers.OccurTime last for slot 39, forty
                            // tags in all.
                            Component<PhoneQuotationDetailsItem>.FieldTagNums.AddRange(new List<ushort>() {
                                FieldNumbers.ExchID,
                                FieldNumbers.StkID,
                                FieldNumbers.StkName,
                                FieldNumbers.KnockPrice,
                                FieldNumbers.SellPrice1,
                                FieldNumbers.SellPrice2,
                                FieldNumbers.SellPrice3,
                                FieldNumbers.SellPrice4,
                                FieldNumbers.SellPrice5,
                                FieldNumbers.SellQty1,
                                FieldNumbers.SellQty2,
                                FieldNumbers.SellQty3,
                                FieldNumbers.SellQty4,
                                FieldNumbers.SellQty5,
                                FieldNumbers.BuyPrice1,
                                FieldNumbers.BuyPrice2,
                                FieldNumbers.BuyPrice3,
                                FieldNumbers.BuyPrice4,
                                FieldNumbers.BuyPrice5,
                                FieldNumbers.BuyQty1,
                                FieldNumbers.BuyQty2,
                                FieldNumbers.BuyQty3,
                                FieldNumbers.BuyQty4,
                                FieldNumbers.BuyQty5,
                                FieldNumbers.HighPrice,
                                FieldNumbers.Lowprice,
                                FieldNumbers.TradesCount,
                                FieldNumbers.KnockAmt,
                                FieldNumbers.KnockQty,
                                FieldNumbers.ExchTotalKnockQty,
                                FieldNumbers.ExchTotalKnockAmt,
                                FieldNumbers.Closeprice,
                                FieldNumbers.OpenPrice,
                                FieldNumbers.TotalCirculatingShare,
                                FieldNumbers.SuspendedFlag,
                                FieldNumbers.TotalIssueQty,
                                FieldNumbers.PERatio,
                                FieldNumbers.InnerVolume,
                                FieldNumbers.OuterVolume,
                                FieldNumbers.OccurTime
                            });
                        }

                        // Marks 34 of the 40 tags as required. ExchID, StkID, KnockPrice,
                        // KnockAmt, KnockQty and OccurTime are left out, so StkName is required
                        // even though the two fields before it are not.
                        if (Component<PhoneQuotationDetailsItem>.StaticRequireFieldTagNums.Count == 0)
                        {
                            // FieldTagNums is appended to, but this list is replaced by a new
                            // List, so its contents are exactly the tags written here.
                            Component<PhoneQuotationDetailsItem>.StaticRequireFieldTagNums = new List<ushort>(){
                                FieldNumbers.StkName,
                                FieldNumbers.SellPrice1,
                                FieldNumbers.SellPrice2,
                                FieldNumbers.SellPrice3,
                                FieldNumbers.SellPrice4,
                                FieldNumbers.SellPrice5,
                                FieldNumbers.SellQty1,
                                FieldNumbers.SellQty2,
                                FieldNumbers.SellQty3,
                                FieldNumbers.SellQty4,
                                FieldNumbers.SellQty5,
                                FieldNumbers.BuyPrice1,
                                FieldNumbers.BuyPrice2,
                                FieldNumbers.BuyPrice3,
                                FieldNumbers.BuyPrice4,
                                FieldNumbers.BuyPrice5,
                                FieldNumbers.BuyQty1,
                                FieldNumbers.BuyQty2,
                                FieldNumbers.BuyQty3,
                                FieldNumbers.BuyQty4,
                                FieldNumbers.BuyQty5,
                                FieldNumbers.HighPrice,
                                FieldNumbers.Lowprice,
                                FieldNumbers.TradesCount,
                                FieldNumbers.ExchTotalKnockQty,
                                FieldNumbers.ExchTotalKnockAmt,
                                FieldNumbers.Closeprice,
                                FieldNumbers.OpenPrice,
                                FieldNumbers.TotalCirculatingShare,
                                FieldNumbers.SuspendedFlag,
                                FieldNumbers.TotalIssueQty,
                                FieldNumbers.PERatio,
                                FieldNumbers.InnerVolume,
                                FieldNumbers.OuterVolume
                            };
                        }
                    }
                }
                #endregion
            }
            #endregion
        }
        #endregion
    }
}
