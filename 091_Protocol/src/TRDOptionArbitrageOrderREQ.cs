/*
 * Defines message type 40015: ten message-level fields, the last of which is a repeating group of
 * detail items with 15 fields each. It follows the same pattern as the other message. The static
 * constructors register tags into a per-type list once. The properties map each field to a fixed
 * StaticFields slot. DataMember Order equals that slot, so the serializer writes members in slot
 * order and omits unset ones. The group and its items share one TAGNUM built from the group's
 * field number.
 */
namespace Protocol
{
using QUABETRO;
using System.Collections.Generic;
using System.Runtime.Serialization;

    /// <summary>
    /// Sealed message class; the properties hide same-named base members with new so callers get
    /// typed field objects.
    /// </summary>
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class TRDOptionArbitrageOrderREQ : BusinessMessage<TRDOptionArbitrageOrderREQ>
    {
        // Declaration of message code
        public const uint MSGCODE = 40015;

        /// <summary>
        /// Builds the tag list once per type before the first instance or static access.
        /// </summary>
        static TRDOptionArbitrageOrderREQ()
        {
            // Locks the list's SyncRoot so concurrent initializations cannot both append.
            lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
            {
                // Skips filling when tags are already present, so these tags are added at most
                // once by this code.
                if (FieldTagNums.Count == 0)
                {
                    // Base tags come first, followed by this message's own tags.
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // Ten tags pair in order with slots 5 through 14: ArbitrageNo at 5 through
                    // OptionArbOrderDetails at 14.
                    FieldTagNums.AddRange(new List<ushort>()
                    { 
                            FieldNumbers.ArbitrageNo, 
                            FieldNumbers.StrategyId, 
                            FieldNumbers.ArbitrageStatus, 
                            FieldNumbers.BatchSerialNo, 
                        FieldNumbers.OrderQty, 
                        FieldNumbers.InternalAcctId, 
                        FieldNumbers.Source, 
                        FieldNumbers.Channel, 
                        FieldNumbers.OrderMode, 
                        FieldNumbers.OptionArbOrderDetails
                    });
                }
            }
        }

        /// <summary>
        /// Hands the message code to the base so each new instance carries 40015.
        /// </summary>
        public TRDOptionArbitrageOrderREQ()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// Returns a new, empty instance with this message code, built through the public
        /// constructor.
        /// </summary>
        protected override object NewObject()
        {
            return new TRDOptionArbitrageOrderREQ();
        }

        /// <summary>
        /// ArbitrageNo Field
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public new Int32Field ArbitrageNo
        {
            // Slot 5, an Int32Field.
            get { return (Int32Field)StaticFields[5]; }
            set { SetStaticFieldValue(5, value); }
        }

        /// <summary>
        /// StrategyId Field
        /// </summary>
        [DataMember(Order = 6, EmitDefaultValue = false)]
        public new StringField StrategyId
        {
            // StrategyId, slot 6, is a StringField.
            get { return (StringField)StaticFields[6]; }
            set { SetStaticFieldValue(6, value); }
        }

        /// <summary>
        /// ArbitrageStatus Field
        /// </summary>
        [DataMember(Order = 7, EmitDefaultValue = false)]
        public new Int16Field ArbitrageStatus
        {
            // ArbitrageStatus, slot 7, is an Int16Field.
            get { return (Int16Field)StaticFields[7]; }
            set { SetStaticFieldValue(7, value); }
        }

        /// <summary>
        /// BatchSerialNo Field
        /// </summary>
        [DataMember(Order = 8, EmitDefaultValue = false)]
        public new Int64Field BatchSerialNo
        {
            // BatchSerialNo is slot 8 here but slot 6 in the other message.
            get { return (Int64Field)StaticFields[8]; }
            set { SetStaticFieldValue(8, value); }
        }

        /// <summary>
        /// OrderQty Field
        /// </summary>
        [DataMember(Order = 9, EmitDefaultValue = false)]
        public new Int64Field OrderQty
        {
            // OrderQty (slot 9) and InternalAcctId (slot 10) are message-level here, while the
            // other message carries them per item.
            get { return (Int64Field)StaticFields[9]; }
            set { SetStaticFieldValue(9, value); }
        }

        /// <summary>
        /// InternalAcctId Field
        /// </summary>
        [DataMember(Order = 10, EmitDefaultValue = false)]
        public new Int64Field InternalAcctId
        {
            get { return (Int64Field)StaticFields[10]; }
            set { SetStaticFieldValue(10, value); }
        }

        /// <summary>
        /// Source Field
        /// </summary>
        [DataMember(Order = 11, EmitDefaultValue = false)]
        public new CharField Source
        {
            // Source and Channel, slots 11 and 12, are CharField values.
            get { return (CharField)StaticFields[11]; }
            set { SetStaticFieldValue(11, value); }
        }

        /// <summary>
        /// Channel Field
        /// </summary>
        [DataMember(Order = 12, EmitDefaultValue = false)]
        public new CharField Channel
        {
            get { return (CharField)StaticFields[12]; }
            set { SetStaticFieldValue(12, value); }
        }

        /// <summary>
        /// OrderMode Field
        /// </summary>
        [DataMember(Order = 13, EmitDefaultValue = false)]
        public new Int32Field OrderMode
        {
            // OrderMode, slot 13, is an Int32Field.
            get { return (Int32Field)StaticFields[13]; }
            set { SetStaticFieldValue(13, value); }
        }

        /// <summary>
        /// OptionArbOrderDetails Group
        /// </summary>
        [DataMember(Order = 14, EmitDefaultValue = false)]
        public new OptionArbOrderDetails OptionArbOrderDetailsGroup
        {
            // The repeating group sits in slot 14, the final slot, and is read back with a cast to
            // the nested group type.
            get { return (OptionArbOrderDetails)StaticFields[14]; }
            // Stored by writing StaticFields[14] directly rather than through SetStaticFieldValue
            // as the scalar setters do.
            set { StaticFields[14] = value; }
        }

        /// <summary>
        /// Repeating group of detail items, typed through Group&lt;T&gt; so each element is an
        /// OptionArbOrderDetailsItem.
        /// </summary>
        [DataContract(Namespace = "http://hts.example/Protocol")]
        public sealed class OptionArbOrderDetails : Group<OptionArbOrderDetails.OptionArbOrderDetailsItem>
        {
            /// <summary>
            /// One tag used both by the group constructor and by every item constructor.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)FieldNumbers.OptionArbOrderDetails;

            /// <summary>
            /// Builds an empty group tagged with TAGNUM.
            /// </summary>
            public OptionArbOrderDetails() : base(TAGNUM)
            {
            }

            /// <summary>
            /// Initializing this static field creates one item as part of this group type's static
            /// initialization, which runs the item's static constructor and fills its tag list.
            /// </summary>
            private static OptionArbOrderDetailsItem item = new OptionArbOrderDetailsItem();

            /// <summary>
            /// Returns a new, empty group of this exact type.
            /// </summary>
            protected override object NewObject()
            {
                return new OptionArbOrderDetails();
            }

            /// <summary>
            /// One element of the group, with its own slot numbering that starts at 0.
            /// </summary>
            [DataContract(Namespace = "http://hts.example/Protocol")]
            public sealed class OptionArbOrderDetailsItem : GroupItem<OptionArbOrderDetailsItem>
            {
                /// <summary>
                /// Registers the 15 item tags once per item type, without base tags, so slots run
                /// from 0 to 14.
                /// </summary>
                static OptionArbOrderDetailsItem()
                {
                    // Uses the list belonging to Component<OptionArbOrderDetailsItem> and locks
                    // its SyncRoot for the same reason as the message.
                    lock (((System.Collections.ICollection)Component<OptionArbOrderDetailsItem>.FieldTagNums).SyncRoot)
                    {
                        // Fills the list only when it is empty.
                        if (Component<OptionArbOrderDetailsItem>.FieldTagNums.Count == 0)
                        {
                            // Position in this list fixes each property's slot: RegID is 0 and
                            // OptionUsedAssureFlag is 14.
                            Component<OptionArbOrderDetailsItem>.FieldTagNums.AddRange(new List<ushort>()
                            { 
                                FieldNumbers.RegID, 
                                FieldNumbers.F_hedgeFlag, 
                                FieldNumbers.ExchID, 
                                FieldNumbers.StkID, 
                                FieldNumbers.BSType, 
                                FieldNumbers.OCFlag, 
                                FieldNumbers.MktOrderFlag, 
                                FieldNumbers.OrderTypeFlag, 
                                FieldNumbers.OrderTypeDetailFlag, 
                                FieldNumbers.OrderPrice, 
                                FieldNumbers.ByPatchSerialNo, 
                                FieldNumbers.F_MatchCondition, 
                                FieldNumbers.F_OrderPriceType, 
                                FieldNumbers.StopPrice, 
                                FieldNumbers.OptionUsedAssureFlag
                            });
                        }
                    }
                }

                /// <summary>
                /// Items take the group's TAGNUM, tying them to their enclosing group.
                /// </summary>
                public OptionArbOrderDetailsItem()
                    : base(TAGNUM)
                {
                }

                /// <summary>
                /// Returns a new, empty item of this exact type.
                /// </summary>
                protected override object NewObject()
                {
                    return new OptionArbOrderDetailsItem();
                }

                /// <summary>
                /// RegID Field
                /// </summary>
                [DataMember(Order = 0, EmitDefaultValue = false)]
                public new StringField RegID
                {
                    // Slot 0; RegID comes first here, unlike the other item, where it is slot 4.
                    get { return (StringField)StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }

                /// <summary>
                /// F_hedgeFlag Field
                /// </summary>
                [DataMember(Order = 1, EmitDefaultValue = false)]
                public new StringField F_hedgeFlag
                {
                    // F_hedgeFlag, slot 1, is a StringField.
                    get { return (StringField)StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }

                /// <summary>
                /// ExchID Field
                /// </summary>
                [DataMember(Order = 2, EmitDefaultValue = false)]
                public new CharField ExchID
                {
                    // ExchID is slot 2 in this item.
                    get { return (CharField)StaticFields[2]; }
                    set { SetStaticFieldValue(2, value); }
                }

                /// <summary>
                /// StkID Field
                /// </summary>
                [DataMember(Order = 3, EmitDefaultValue = false)]
                public new StringField StkID
                {
                    get { return (StringField)StaticFields[3]; }
                    set { SetStaticFieldValue(3, value); }
                }

                /// <summary>
                /// BSType Field
                /// </summary>
                [DataMember(Order = 4, EmitDefaultValue = false)]
                public new CharField BSType
                {
                    // BSType, OCFlag and MktOrderFlag occupy slots 4 to 6 as CharField values.
                    get { return (CharField)StaticFields[4]; }
                    set { SetStaticFieldValue(4, value); }
                }

                /// <summary>
                /// OCFlag Field
                /// </summary>
                [DataMember(Order = 5, EmitDefaultValue = false)]
                public new CharField OCFlag
                {
                    get { return (CharField)StaticFields[5]; }
                    set { SetStaticFieldValue(5, value); }
                }

                /// <summary>
                /// MktOrderFlag Field
                /// </summary>
                [DataMember(Order = 6, EmitDefaultValue = false)]
                public new CharField MktOrderFlag
                {
                    get { return (CharField)StaticFields[6]; }
                    set { SetStaticFieldValue(6, value); }
                }

                /// <summary>
                /// OrderTypeFlag Field
                /// </summary>
                [DataMember(Order = 7, EmitDefaultValue = false)]
                public new StringField OrderTypeFlag
                {
                    // OrderTypeFlag and OrderTypeDetailFlag, slots 7 and 8, are StringField
                    // values.
                    get { return (StringField)StaticFields[7]; }
                    set { SetStaticFieldValue(7, value); }
                }

                /// <summary>
                /// OrderTypeDetailFlag Field
                /// </summary>
                [DataMember(Order = 8, EmitDefaultValue = false)]
                public new StringField OrderTypeDetailFlag
                {
                    get { return (StringField)StaticFields[8]; }
                    set { SetStaticFieldValue(8, value); }
                }

                /// <summary>
                /// OrderPrice Field
                /// </summary>
                [DataMember(Order = 9, EmitDefaultValue = false)]
                public new DoubleField OrderPrice
                {
                    // OrderPrice, slot 9, is a DoubleField.
                    get { return (DoubleField)StaticFields[9]; }
                    set { SetStaticFieldValue(9, value); }
                }

                /// <summary>
                /// ByPatchSerialNo Field
                /// </summary>
                [DataMember(Order = 10, EmitDefaultValue = false)]
                public new Int64Field ByPatchSerialNo
                {
                    // ByPatchSerialNo, slot 10, is an Int64Field.
                    get { return (Int64Field)StaticFields[10]; }
                    set { SetStaticFieldValue(10, value); }
                }

                /// <summary>
                /// F_MatchCondition Field
                /// </summary>
                [DataMember(Order = 11, EmitDefaultValue = false)]
                public new StringField F_MatchCondition
                {
                    // F_MatchCondition and F_OrderPriceType are slots 11 and 12.
                    get { return (StringField)StaticFields[11]; }
                    set { SetStaticFieldValue(11, value); }
                }

                /// <summary>
                /// F_OrderPriceType Field
                /// </summary>
                [DataMember(Order = 12, EmitDefaultValue = false)]
                public new StringField F_OrderPriceType
                {
                    get { return (StringField)StaticFields[12]; }
                    set { SetStaticFieldValue(12, value); }
                }

                /// <summary>
                /// StopPrice Field
                /// </summary>
                [DataMember(Order = 13, EmitDefaultValue = false)]
                public new DoubleField StopPrice
                {
                    // StopPrice, slot 13, is a DoubleField.
                    get { return (DoubleField)StaticFields[13]; }
                    set { SetStaticFieldValue(13, value); }
                }

                /// <summary>
                /// OptionUsedAssureFlag Field
                /// </summary>
                [DataMember(Order = 14, EmitDefaultValue = false)]
                public new Int16Field OptionUsedAssureFlag
                {
                    // OptionUsedAssureFlag is the last slot, 14, matching the 15th and final
                    // registered tag, and is an Int16Field.
                    get { return (Int16Field)StaticFields[14]; }
                    set { SetStaticFieldValue(14, value); }
                }
            }
        }
    }
}
