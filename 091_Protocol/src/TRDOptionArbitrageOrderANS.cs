/*
 * Defines message type 40016: a set of fixed message fields followed by a repeating group whose
 * items each carry 21 fields. The message, the group and the item each register their field tags
 * once, in their static constructor or static field initializer. After that, the typed properties
 * read and write slots of StaticFields by fixed index. Each property's DataMember Order equals its
 * slot index, so the DataContract serializer writes members in slot order. It also skips unset
 * members, because EmitDefaultValue is false. The group and its items are built with the same
 * TAGNUM.
 */
namespace Protocol
{
using QUABETRO;
using System.Collections.Generic;
using System.Runtime.Serialization;

    /// <summary>
    /// Sealed message class; the new modifier on each property hides a same-named member of the
    /// generic base, so code holding this exact type gets these typed accessors.
    /// </summary>
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class TRDOptionArbitrageOrderANS : BusinessMessage<TRDOptionArbitrageOrderANS>
    {
        // Declaration of message code
        public const uint MSGCODE = 40016;

        /// <summary>
        /// Runs once per type before first use and builds the shared tag list that the indexed
        /// properties below rely on.
        /// </summary>
        static TRDOptionArbitrageOrderANS()
        {
            // Locks the list's SyncRoot, so two threads initializing at once cannot interleave
            // their AddRange calls on the same list.
            lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
            {
                // Only fills an empty list; if tags are already present it leaves them alone, so
                // this code never appends the same tags twice.
                if (FieldTagNums.Count == 0)
                {
                    // Base tags go first, and the message's own tags are appended after them.
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // These eight tags line up in order with the properties' slots 5 through 12
                    // (ArbitrageNo at 5 … OptionArbTradeOrderDetails at 12). Inserting a tag
                    // mid-list without renumbering the properties breaks that pairing.
                    FieldTagNums.AddRange(new List<ushort>()
                    { 
                            FieldNumbers.ArbitrageNo, 
                            FieldNumbers.BatchSerialNo, 
                            FieldNumbers.ArbitrageStatus, 
                            FieldNumbers.CreateTime, 
                            FieldNumbers.CloseBeginTime, 
                            FieldNumbers.FailCount, 
                        FieldNumbers.SuccessCount, 
                        FieldNumbers.OptionArbTradeOrderDetails
                    });
                }
            }
        }

        /// <summary>
        /// Passes the message code to the base so every instance built here carries 40016.
        /// </summary>
        public TRDOptionArbitrageOrderANS()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// Returns a new, empty instance built through the public constructor, so it also carries
        /// this message code rather than a base-class default.
        /// </summary>
        protected override object NewObject()
        {
            return new TRDOptionArbitrageOrderANS();
        }

        /// <summary>
        /// ArbitrageNo Field
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public new Int32Field ArbitrageNo
        {
            // Slot 5 holds the first message-specific field; the cast assumes the slot was filled
            // with an Int32Field.
            get { return (Int32Field)StaticFields[5]; }
            // Scalar fields are stored through SetStaticFieldValue rather than by writing the
            // array directly.
            set { SetStaticFieldValue(5, value); }
        }

        /// <summary>
        /// BatchSerialNo Field
        /// </summary>
        [DataMember(Order = 6, EmitDefaultValue = false)]
        public new Int64Field BatchSerialNo
        {
            // In this message BatchSerialNo sits at slot 6; the request message keeps it at slot
            // 8, so slots are per type and not shared.
            get { return (Int64Field)StaticFields[6]; }
            set { SetStaticFieldValue(6, value); }
        }

        /// <summary>
        /// ArbitrageStatus Field
        /// </summary>
        [DataMember(Order = 7, EmitDefaultValue = false)]
        public new Int16Field ArbitrageStatus
        {
            // ArbitrageStatus is an Int16Field, narrower than the other counters here.
            get { return (Int16Field)StaticFields[7]; }
            set { SetStaticFieldValue(7, value); }
        }

        /// <summary>
        /// CreateTime Field
        /// </summary>
        [DataMember(Order = 8, EmitDefaultValue = false)]
        public new Int64Field CreateTime
        {
            // CreateTime and CloseBeginTime are held as Int64Field values, slots 8 and 9.
            get { return (Int64Field)StaticFields[8]; }
            set { SetStaticFieldValue(8, value); }
        }

        /// <summary>
        /// CloseBeginTime Field
        /// </summary>
        [DataMember(Order = 9, EmitDefaultValue = false)]
        public new Int64Field CloseBeginTime
        {
            get { return (Int64Field)StaticFields[9]; }
            set { SetStaticFieldValue(9, value); }
        }

        /// <summary>
        /// FailCount Field
        /// </summary>
        [DataMember(Order = 10, EmitDefaultValue = false)]
        public new Int32Field FailCount
        {
            // FailCount (slot 10) and SuccessCount (slot 11) are separate Int32Field slots;
            // nothing here keeps them in step with the number of group items.
            get { return (Int32Field)StaticFields[10]; }
            set { SetStaticFieldValue(10, value); }
        }

        /// <summary>
        /// SuccessCount Field
        /// </summary>
        [DataMember(Order = 11, EmitDefaultValue = false)]
        public new Int32Field SuccessCount
        {
            get { return (Int32Field)StaticFields[11]; }
            set { SetStaticFieldValue(11, value); }
        }

        /// <summary>
        /// OptionArbTradeOrderDetails Group
        /// </summary>
        [DataMember(Order = 12, EmitDefaultValue = false)]
        public new OptionArbTradeOrderDetails OptionArbTradeOrderDetailsGroup
        {
            // The repeating group occupies the last slot, 12, and is read back with a cast to the
            // nested group type.
            get { return (OptionArbTradeOrderDetails)StaticFields[12]; }
            // Unlike the scalar setters, the group is placed straight into StaticFields[12]
            // without going through SetStaticFieldValue.
            set { StaticFields[12] = value; }
        }

        /// <summary>
        /// Repeating group of order detail items, typed through Group&lt;T&gt; so each element is
        /// an OptionArbTradeOrderDetailsItem.
        /// </summary>
        [DataContract(Namespace = "http://hts.example/Protocol")]
        public sealed class OptionArbTradeOrderDetails : Group<OptionArbTradeOrderDetails.OptionArbTradeOrderDetailsItem>
        {
            /// <summary>
            /// Tag shared by the group and by every item, since the item constructor passes this
            /// same TAGNUM to its base.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)FieldNumbers.OptionArbTradeOrderDetails;

            /// <summary>
            /// Builds an empty group tagged with TAGNUM.
            /// </summary>
            public OptionArbTradeOrderDetails() : base(TAGNUM)
            {
            }

            /// <summary>
            /// Initializing this static field constructs one item when this group type's statics
            /// are initialized, which triggers the item's static constructor and fills the item tag
            /// list.
            /// </summary>
            private static OptionArbTradeOrderDetailsItem item = new OptionArbTradeOrderDetailsItem();

            /// <summary>
            /// Returns a new, empty group of this exact type.
            /// </summary>
            protected override object NewObject()
            {
                return new OptionArbTradeOrderDetails();
            }

            /// <summary>
            /// One element of the group; its fields live in its own StaticFields slots, numbered
            /// from 0.
            /// </summary>
            [DataContract(Namespace = "http://hts.example/Protocol")]
            public sealed class OptionArbTradeOrderDetailsItem : GroupItem<OptionArbTradeOrderDetailsItem>
            {
                /// <summary>
                /// Runs once per item type and registers the 21 item tags; no base tags are added,
                /// so slot numbering starts at 0.
                /// </summary>
                static OptionArbTradeOrderDetailsItem()
                {
                    // Names the list through Component<OptionArbTradeOrderDetailsItem>, the list
                    // for this item type, and locks its SyncRoot for the same reason as the
                    // message.
                    lock (((System.Collections.ICollection)Component<OptionArbTradeOrderDetailsItem>.FieldTagNums).SyncRoot)
                    {
                        // Only the first initialization that sees an empty list fills it.
                        if (Component<OptionArbTradeOrderDetailsItem>.FieldTagNums.Count == 0)
                        {
                            // Order matters: SerialNo is slot 0 and StopPrice is slot 20, and each
                            // property below reads the slot matching its tag's position here.
                            Component<OptionArbTradeOrderDetailsItem>.FieldTagNums.AddRange(new List<ushort>()
                            { 
                                FieldNumbers.SerialNo, 
                                FieldNumbers.ErrCode, 
                                FieldNumbers.ErrMsg, 
                                FieldNumbers.ExchID, 
                                FieldNumbers.RegID, 
                                FieldNumbers.InternalAcctId, 
                                FieldNumbers.OrderQty, 
                                FieldNumbers.StkID, 
                                FieldNumbers.BSType, 
                                FieldNumbers.OCFlag, 
                                FieldNumbers.MktOrderFlag, 
                                FieldNumbers.OrderTypeFlag, 
                                FieldNumbers.OrderTypeDetailFlag, 
                                FieldNumbers.OrderPrice, 
                                FieldNumbers.OrderTime, 
                                FieldNumbers.ByPatchSerialNo, 
                                FieldNumbers.StatusCode, 
                                FieldNumbers.OccurTime, 
                                FieldNumbers.F_MatchCondition, 
                                FieldNumbers.F_OrderPriceType, 
                                FieldNumbers.StopPrice
                            });
                        }
                    }
                }

                /// <summary>
                /// Each item is built with the group's TAGNUM, linking it to its enclosing group.
                /// </summary>
                public OptionArbTradeOrderDetailsItem()
                    : base(TAGNUM)
                {
                }

                /// <summary>
                /// Returns a new, empty item of this exact type.
                /// </summary>
                protected override object NewObject()
                {
                    return new OptionArbTradeOrderDetailsItem();
                }

                /// <summary>
                /// SerialNo Field
                /// </summary>
                [DataMember(Order = 0, EmitDefaultValue = false)]
                public new Int64Field SerialNo
                {
                    // Slot 0 is the first item field, because the item list has no base tags in
                    // front of it.
                    get { return (Int64Field)StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }

                /// <summary>
                /// ErrCode Field
                /// </summary>
                [DataMember(Order = 1, EmitDefaultValue = false)]
                public new StringField ErrCode
                {
                    // ErrCode and ErrMsg, slots 1 and 2, are both StringField values.
                    get { return (StringField)StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }

                /// <summary>
                /// ErrMsg Field
                /// </summary>
                [DataMember(Order = 2, EmitDefaultValue = false)]
                public new StringField ErrMsg
                {
                    get { return (StringField)StaticFields[2]; }
                    set { SetStaticFieldValue(2, value); }
                }

                /// <summary>
                /// ExchID Field
                /// </summary>
                [DataMember(Order = 3, EmitDefaultValue = false)]
                public new CharField ExchID
                {
                    // ExchID is slot 3 here, while in the request item the same field is slot 2.
                    get { return (CharField)StaticFields[3]; }
                    set { SetStaticFieldValue(3, value); }
                }

                /// <summary>
                /// RegID Field
                /// </summary>
                [DataMember(Order = 4, EmitDefaultValue = false)]
                public new StringField RegID
                {
                    get { return (StringField)StaticFields[4]; }
                    set { SetStaticFieldValue(4, value); }
                }

                /// <summary>
                /// InternalAcctId Field
                /// </summary>
                [DataMember(Order = 5, EmitDefaultValue = false)]
                public new Int64Field InternalAcctId
                {
                    // InternalAcctId and OrderQty (slots 5 and 6) are Int64Field values.
                    get { return (Int64Field)StaticFields[5]; }
                    set { SetStaticFieldValue(5, value); }
                }

                /// <summary>
                /// OrderQty Field
                /// </summary>
                [DataMember(Order = 6, EmitDefaultValue = false)]
                public new Int64Field OrderQty
                {
                    get { return (Int64Field)StaticFields[6]; }
                    set { SetStaticFieldValue(6, value); }
                }

                /// <summary>
                /// StkID Field
                /// </summary>
                [DataMember(Order = 7, EmitDefaultValue = false)]
                public new StringField StkID
                {
                    get { return (StringField)StaticFields[7]; }
                    set { SetStaticFieldValue(7, value); }
                }

                /// <summary>
                /// BSType Field
                /// </summary>
                [DataMember(Order = 8, EmitDefaultValue = false)]
                public new CharField BSType
                {
                    // BSType, OCFlag and MktOrderFlag occupy slots 8 to 10 and are all CharField
                    // values.
                    get { return (CharField)StaticFields[8]; }
                    set { SetStaticFieldValue(8, value); }
                }

                /// <summary>
                /// OCFlag Field
                /// </summary>
                [DataMember(Order = 9, EmitDefaultValue = false)]
                public new CharField OCFlag
                {
                    get { return (CharField)StaticFields[9]; }
                    set { SetStaticFieldValue(9, value); }
                }

                /// <summary>
                /// MktOrderFlag Field
                /// </summary>
                [DataMember(Order = 10, EmitDefaultValue = false)]
                public new CharField MktOrderFlag
                {
                    get { return (CharField)StaticFields[10]; }
                    set { SetStaticFieldValue(10, value); }
                }

                /// <summary>
                /// OrderTypeFlag Field
                /// </summary>
                [DataMember(Order = 11, EmitDefaultValue = false)]
                public new StringField OrderTypeFlag
                {
                    get { return (StringField)StaticFields[11]; }
                    set { SetStaticFieldValue(11, value); }
                }

                /// <summary>
                /// OrderTypeDetailFlag Field
                /// </summary>
                [DataMember(Order = 12, EmitDefaultValue = false)]
                public new StringField OrderTypeDetailFlag
                {
                    get { return (StringField)StaticFields[12]; }
                    set { SetStaticFieldValue(12, value); }
                }

                /// <summary>
                /// OrderPrice Field
                /// </summary>
                [DataMember(Order = 13, EmitDefaultValue = false)]
                public new DoubleField OrderPrice
                {
                    // OrderPrice, slot 13, is a DoubleField.
                    get { return (DoubleField)StaticFields[13]; }
                    set { SetStaticFieldValue(13, value); }
                }

                /// <summary>
                /// OrderTime Field
                /// </summary>
                [DataMember(Order = 14, EmitDefaultValue = false)]
                public new Int64Field OrderTime
                {
                    // OrderTime, slot 14, is stored as an Int64Field.
                    get { return (Int64Field)StaticFields[14]; }
                    set { SetStaticFieldValue(14, value); }
                }

                /// <summary>
                /// ByPatchSerialNo Field
                /// </summary>
                [DataMember(Order = 15, EmitDefaultValue = false)]
                public new Int64Field ByPatchSerialNo
                {
                    // ByPatchSerialNo is slot 15 in this item but slot 10 in the request item.
                    get { return (Int64Field)StaticFields[15]; }
                    set { SetStaticFieldValue(15, value); }
                }

                /// <summary>
                /// StatusCode Field
                /// </summary>
                [DataMember(Order = 16, EmitDefaultValue = false)]
                public new StringField StatusCode
                {
                    // StatusCode, slot 16, is a StringField.
                    get { return (StringField)StaticFields[16]; }
                    set { SetStaticFieldValue(16, value); }
                }

                /// <summary>
                /// OccurTime Field
                /// </summary>
                [DataMember(Order = 17, EmitDefaultValue = false)]
                public new Int64Field OccurTime
                {
                    // OccurTime, slot 17, is an Int64Field.
                    get { return (Int64Field)StaticFields[17]; }
                    set { SetStaticFieldValue(17, value); }
                }

                /// <summary>
                /// F_MatchCondition Field
                /// </summary>
                [DataMember(Order = 18, EmitDefaultValue = false)]
                public new StringField F_MatchCondition
                {
                    // F_MatchCondition and F_OrderPriceType are slots 18 and 19, kept as
                    // StringField values.
                    get { return (StringField)StaticFields[18]; }
                    set { SetStaticFieldValue(18, value); }
                }

                /// <summary>
                /// F_OrderPriceType Field
                /// </summary>
                [DataMember(Order = 19, EmitDefaultValue = false)]
                public new StringField F_OrderPriceType
                {
                    get { return (StringField)StaticFields[19]; }
                    set { SetStaticFieldValue(19, value); }
                }

                /// <summary>
                /// StopPrice Field
                /// </summary>
                [DataMember(Order = 20, EmitDefaultValue = false)]
                public new DoubleField StopPrice
                {
                    // StopPrice is the last slot, 20, matching the 21st and final tag registered
                    // for this item.
                    get { return (DoubleField)StaticFields[20]; }
                    set { SetStaticFieldValue(20, value); }
                }
            }
        }
    }
}
