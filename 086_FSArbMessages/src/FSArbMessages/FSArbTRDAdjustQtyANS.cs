/*
 * Defines the reply message 10021004 for a quantity adjustment: an arbitrage number, a stock sell
 * status and a repeating group of per-stock detail rows. Each top-level property maps to a slot of
 * StaticFields, slots 5 to 7, and the static constructor registers the tags in that same order
 * after the base tags. The nested group class and its item class follow the same pattern, and the
 * item holds its own slots 0 to 4.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace FSArbMessages
{
    /// <summary>
    /// (10021004) FSArbTRDAdjustQty 调整数量应答
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
    public sealed class FSArbTRDAdjustQtyANS : Protocol.BusinessMessage<FSArbTRDAdjustQtyANS>
    {
        public const UInt32 MSGCODE = 10021004u;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)] public Int32Field ArbitrageNo { get { return (Int32Field)StaticFields[5]; } set { SetStaticFieldValue(5, value); } }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)] public Int16Field StkSellStatus { get { return (Int16Field)StaticFields[6]; } set { SetStaticFieldValue(6, value); } }
        /// <summary>
        /// Unlike the scalar properties, the group setter stores the value straight into the slot
        /// rather than going through SetStaticFieldValue.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 7)] public FSArbTRDAdjustQtyANS.FSArbAdjustQtyANSDetails FSArbAdjustQtyANSDetailsGroup { get { return (FSArbTRDAdjustQtyANS.FSArbAdjustQtyANSDetails)StaticFields[7]; } set { StaticFields[7] = value; } }

        [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
        public sealed class FSArbAdjustQtyANSDetails : Group<FSArbAdjustQtyANSDetails.FSArbAdjustQtyANSDetailsItem>
        {
            /// <summary>
            /// The group uses this tag, and so does every item in it, through the item constructor.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.FSArbAdjustQtyANSDetails;
            /// <summary>
            /// Declared after TAGNUM, so when this initializer builds an item and the item
            /// constructor reads FSArbAdjustQtyANSDetails.TAGNUM during this type's initialization,
            /// the tag is already assigned; creating the item also runs the item's static
            /// constructor.
            /// </summary>
            private static FSArbAdjustQtyANSDetailsItem item = new FSArbAdjustQtyANSDetailsItem();

            public FSArbAdjustQtyANSDetails() : base(TAGNUM) { }
            protected override object NewObject() { return new FSArbAdjustQtyANSDetails(); }

            [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
            public sealed class FSArbAdjustQtyANSDetailsItem : GroupItem<FSArbAdjustQtyANSDetailsItem>
            {
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)] public Int64Field SerialNo { get { return (Int64Field)StaticFields[0]; } set { SetStaticFieldValue(0, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)] public CharField ExchID { get { return (CharField)StaticFields[1]; } set { SetStaticFieldValue(1, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)] public StringField StkID { get { return (StringField)StaticFields[2]; } set { SetStaticFieldValue(2, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)] public Int64Field OrderQty { get { return (Int64Field)StaticFields[3]; } set { SetStaticFieldValue(3, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)] public StringField ErrCode { get { return (StringField)StaticFields[4]; } set { SetStaticFieldValue(4, value); } }

                static FSArbAdjustQtyANSDetailsItem()
                {
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            // Items get no base tags; the five tags line up with slots 0 to 4 of
                            // the properties above.
                            FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.SerialNo, FieldNumbers.ExchID, FieldNumbers.StkID, FieldNumbers.OrderQty, FieldNumbers.ErrCode });
                        }
                    }
                }

                /// <summary>
                /// Items are built with the group's tag, not one of their own.
                /// </summary>
                public FSArbAdjustQtyANSDetailsItem() : base(FSArbAdjustQtyANSDetails.TAGNUM) { }
                protected override object NewObject() { return new FSArbAdjustQtyANSDetailsItem(); }
            }
        }

        static FSArbTRDAdjustQtyANS()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // Three tags follow the base tags, in the order of slots 5, 6 and 7.
                    FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.ArbitrageNo, FieldNumbers.StkSellStatus, FieldNumbers.FSArbAdjustQtyANSDetails });
                }
            }
        }

        public FSArbTRDAdjustQtyANS() : base(MSGCODE) { }
        protected override object NewObject() { return new FSArbTRDAdjustQtyANS(); }
    }
}
