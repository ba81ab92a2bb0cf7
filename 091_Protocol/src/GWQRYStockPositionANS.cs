/*
 * Defines the answer message with code 1060002, whose body is ThirdSystemId plus a repeating group
 * of per-security position rows. The outer static constructor registers the base tags, then
 * ThirdSystemId and the StockPosition group tag. The group's slot holds a StockPosition object
 * rather than a scalar field. StockPosition is a Group of StockPositionItem rows, and the group
 * and each row are built with the same TAGNUM. Each row type registers its own 22 tags from slot
 * 0, with no base tags, plus a required subset of 15, both under one lock. Changing the row layout
 * means keeping the tag list, the required list, the indices and the Order values in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol {
    [DataContract(Namespace = "http://protocol.example/Protocol")]
    public sealed class GWQRYStockPositionANS : BusinessMessage<GWQRYStockPositionANS> {

        public const uint MSGCODE = 1060002;

        /// <summary>
        /// Runs once per closed type. The lock and the empty check stop a second append if
        /// FieldTagNums for this type is already filled.
        /// </summary>
        static GWQRYStockPositionANS() {
            lock (((ICollection)Component<GWQRYStockPositionANS>.FieldTagNums).SyncRoot) {
                if (Component<GWQRYStockPositionANS>.FieldTagNums.Count == 0) {
                    Component<GWQRYStockPositionANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // Only two tags follow the base ones: ThirdSystemId maps to slot 5, and
                    // StockPosition maps to slot 6, the slot the StockPositionGroup property
                    // reads.
                    Component<GWQRYStockPositionANS>.FieldTagNums.AddRange(new List<UInt16>() {
                        FieldNumbers.ThirdSystemId,
                        FieldNumbers.StockPosition,
                    });
                }
            }
        }

        public GWQRYStockPositionANS() : base(MSGCODE) { }

        protected override object NewObject() {
            return new GWQRYStockPositionANS();
        }

        [DataMember(EmitDefaultValue = false, Order = 5)]
        public StringField ThirdSystemId
        {
            get { return (StringField)StaticFields[5]; }
            set { SetStaticFieldValue(5, (Field<String>)value); }
        }
        
        /// <summary>
        /// Serialized like the scalar fields, but its value is the whole nested group, so
        /// EmitDefaultValue = false leaves out a null group.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public StockPosition StockPositionGroup
        {
            // Casts the slot to the nested group type. If the slot is empty this returns null, so
            // code adding rows has to check for the group or create it first.
            get { return (StockPosition)StaticFields[6]; }
            // Assigns the group object straight into slot 6, instead of going through
            // SetStaticFieldValue as the scalar setters do.
            set { StaticFields[6] = value; }
        }

        #region - StockPosition -
        /// <summary>
        /// A repeating group whose tag is FieldNumbers.StockPosition, the same tag listed in the
        /// outer message, so the outer slot for that tag holds this object.
        /// </summary>
        [DataContract(Namespace = "http://protocol.example/Protocol")]
        public sealed class StockPosition : Group<StockPosition.StockPositionItem> {
            /// <summary>
            /// Used by the group constructor and by every StockPositionItem constructor below,
            /// which ties the rows to their group tag.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.StockPosition;

            [DataContract(Namespace = "http://protocol.example/Protocol")]
            public sealed class StockPositionItem : GroupItem<StockPositionItem> {
                /// <summary>
                /// Registers the row's tags. Unlike the message classes, it does not add
                /// GetBaseFieldTags, so the first tag, AcctID, maps to slot 0.
                /// </summary>
                static StockPositionItem() {
                    lock (((ICollection)Component<StockPosition.StockPositionItem>.FieldTagNums).SyncRoot) {
                        if (Component<StockPosition.StockPositionItem>.FieldTagNums.Count == 0) {
                            // The order of this list sets the slot indices used below: AcctID is
                            // 0, ExchID 1, and so on through PaidRightsQty at 21.
                            Component<StockPosition.StockPositionItem>.FieldTagNums.AddRange(new List<UInt16>() {
                                FieldNumbers.AcctID,
                                FieldNumbers.ExchID,
                                FieldNumbers.RegID,
                                FieldNumbers.StkID,
                                FieldNumbers.StkName,
                                FieldNumbers.PreviousQty,
                                FieldNumbers.CurrentQty,
                                FieldNumbers.UsableQty,
                                FieldNumbers.UnCirculatingShareQty,
                                FieldNumbers.TDCloseFrozenQty,
                                FieldNumbers.TDOpenQty,
                                FieldNumbers.ExceptFrozenQty,
                                FieldNumbers.CostPrice,
                                FieldNumbers.NewPrice,
                                FieldNumbers.CurrentStkValue,
                                FieldNumbers.FloatPnL,
                                FieldNumbers.PreviousIncome,
                                FieldNumbers.PreviousCost,
                                FieldNumbers.TdFrozenAssureQty,
                                FieldNumbers.YdFrozenAssureQty,
                                FieldNumbers.RightsQty,
                                FieldNumbers.PaidRightsQty,
                            });
                        }
                        // Filled under the same lock as the field list, so both lists are set up
                        // together. It is replaced with a new list rather than appended to.
                        if (Component<StockPosition.StockPositionItem>.StaticRequireFieldTagNums.Count == 0) {
                            // 15 of the 22 tags are required. The string and char fields, and all
                            // Int64 fields except UnCirculatingShareQty, are in this list; all six
                            // DoubleFields and UnCirculatingShareQty are left out.
                            Component<StockPosition.StockPositionItem>.StaticRequireFieldTagNums = new List<UInt16>() {
                                FieldNumbers.AcctID,
                                FieldNumbers.ExchID,
                                FieldNumbers.RegID,
                                FieldNumbers.StkID,
                                FieldNumbers.StkName,
                                FieldNumbers.PreviousQty,
                                FieldNumbers.CurrentQty,
                                FieldNumbers.UsableQty,
                                FieldNumbers.TDCloseFrozenQty,
                                FieldNumbers.TDOpenQty,
                                FieldNumbers.ExceptFrozenQty,
                                FieldNumbers.TdFrozenAssureQty,
                                FieldNumbers.YdFrozenAssureQty,
                                FieldNumbers.RightsQty,
                                FieldNumbers.PaidRightsQty,
                            };
                        }
                    }
                }

                /// <summary>
                /// Order here starts at 0 and matches the slot index, as in the outer message but
                /// without its offset of 5.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 0)]
                public StringField AcctID
                {
                    get { return (StringField)StaticFields[0]; }
                    set { SetStaticFieldValue(0, (Field<String>)value); }
                }

                /// <summary>
                /// ExchID holds a single Char, so its slot holds a CharField and is set through
                /// Field&lt;Char&gt;.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 1)]
                public CharField ExchID
                {
                    get { return (CharField)StaticFields[1]; }
                    set { SetStaticFieldValue(1, (Field<Char>)value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 2)]
                public StringField RegID
                {
                    get { return (StringField)StaticFields[2]; }
                    set { SetStaticFieldValue(2, (Field<String>)value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 3)]
                public StringField StkID
                {
                    get { return (StringField)StaticFields[3]; }
                    set { SetStaticFieldValue(3, (Field<String>)value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 4)]
                public StringField StkName
                {
                    get { return (StringField)StaticFields[4]; }
                    set { SetStaticFieldValue(4, (Field<String>)value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 5)]
                public Int64Field PreviousQty
                {
                    get { return (Int64Field)StaticFields[5]; }
                    set { SetStaticFieldValue(5, (Field<Int64>)value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 6)]
                public Int64Field CurrentQty
                {
                    get { return (Int64Field)StaticFields[6]; }
                    set { SetStaticFieldValue(6, (Field<Int64>)value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 7)]
                public Int64Field UsableQty
                {
                    get { return (Int64Field)StaticFields[7]; }
                    set { SetStaticFieldValue(7, (Field<Int64>)value); }
                }

                /// <summary>
                /// UnCirculatingShareQty is the only Int64 row field missing from the required
                /// list, so a row may lack it.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 8)]
                public Int64Field UnCirculatingShareQty
                {
                    get { return (Int64Field)StaticFields[8]; }
                    set { SetStaticFieldValue(8, (Field<Int64>)value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 9)]
                public Int64Field TDCloseFrozenQty
                {
                    get { return (Int64Field)StaticFields[9]; }
                    set { SetStaticFieldValue(9, (Field<Int64>)value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 10)]
                public Int64Field TDOpenQty
                {
                    get { return (Int64Field)StaticFields[10]; }
                    set { SetStaticFieldValue(10, (Field<Int64>)value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 11)]
                public Int64Field ExceptFrozenQty
                {
                    get { return (Int64Field)StaticFields[11]; }
                    set { SetStaticFieldValue(11, (Field<Int64>)value); }
                }

                /// <summary>
                /// Slots 12 to 17 are the Double fields, and none of them are in the required list.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 12)]
                public DoubleField CostPrice
                {
                    get { return (DoubleField)StaticFields[12]; }
                    set { SetStaticFieldValue(12, (Field<Double>)value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 13)]
                public DoubleField NewPrice
                {
                    get { return (DoubleField)StaticFields[13]; }
                    set { SetStaticFieldValue(13, (Field<Double>)value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 14)]
                public DoubleField CurrentStkValue
                {
                    get { return (DoubleField)StaticFields[14]; }
                    set { SetStaticFieldValue(14, (Field<Double>)value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 15)]
                public DoubleField FloatPnL
                {
                    get { return (DoubleField)StaticFields[15]; }
                    set { SetStaticFieldValue(15, (Field<Double>)value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 16)]
                public DoubleField PreviousIncome
                {
                    get { return (DoubleField)StaticFields[16]; }
                    set { SetStaticFieldValue(16, (Field<Double>)value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 17)]
                public DoubleField PreviousCost
                {
                    get { return (DoubleField)StaticFields[17]; }
                    set { SetStaticFieldValue(17, (Field<Double>)value); }
                }

                /// <summary>
                /// Slots 18 to 21 return to Int64 and are all required. They come after the Double
                /// block, so inserting a field above them shifts these indices and Orders.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 18)]
                public Int64Field TdFrozenAssureQty
                {
                    get { return (Int64Field)StaticFields[18]; }
                    set { SetStaticFieldValue(18, (Field<Int64>)value); }
                }
                
                [DataMember(EmitDefaultValue = false, Order = 19)]
                public Int64Field YdFrozenAssureQty
                {
                    get { return (Int64Field)StaticFields[19]; }
                    set { SetStaticFieldValue(19, (Field<Int64>)value); }
                }
                
                [DataMember(EmitDefaultValue = false, Order = 20)]
                public Int64Field RightsQty
                {
                    get { return (Int64Field)StaticFields[20]; }
                    set { SetStaticFieldValue(20, (Field<Int64>)value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 21)]
                public Int64Field PaidRightsQty
                {
                    get { return (Int64Field)StaticFields[21]; }
                    set { SetStaticFieldValue(21, (Field<Int64>)value); }
                }

                /// <summary>
                /// Passes the group's TAGNUM to the base, not a tag of the row's own.
                /// </summary>
                public StockPositionItem() : base(TAGNUM) { }
                /// <summary>
                /// Lets the base create further rows of this type.
                /// </summary>
                protected override object NewObject() {
                    return new StockPositionItem();
                }
            }

            /// <summary>
            /// Built with the same TAGNUM as its rows.
            /// </summary>
            public StockPosition() : base(TAGNUM) { }
            protected override object NewObject() {
                return new StockPosition();
            }
            /// <summary>
            /// Constructing one here makes StockPositionItem's static constructor, and so both row
            /// tag lists, run no later than this static field is initialized.
            /// </summary>
            private static StockPositionItem item = new StockPositionItem();
        }
        #endregion - StockPosition -
    }
}
