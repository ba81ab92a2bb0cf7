/*
 * Declares a request message, identified by MSGCODE, that carries five scalar header fields and a
 * repeating OrderDetails group whose items each hold twenty-two typed fields. The static
 * constructors fill per-type tag lists once under a lock. The message list is the base tags
 * followed by six of its own, and the item list is twenty-two tags with nothing in front. Getters
 * cast the StaticFields slot at a fixed index, and setters store through SetStaticFieldValue,
 * except for the group, which is assigned to its slot directly. Slot indices follow the order of
 * the appended tags, so the two must change together.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class TRDTradeOrderREQ : BusinessMessage<TRDTradeOrderREQ>
    {
        /// <summary>
        /// Handed to the base constructor by the public constructor below, so each instance built
        /// that way is stamped with this code.
        /// </summary>
        public const uint MSGCODE = 0x00009C41U;

        /// <summary>
        /// Runs once before the type is first used. The Count check means a list that is already
        /// filled is left as it is, rather than getting the six tags appended again after the base
        /// tags.
        /// </summary>
        static TRDTradeOrderREQ()
        {
            lock (Component<TRDTradeOrderREQ>.FieldTagNums.SyncRoot)
            {
                if (Component<TRDTradeOrderREQ>.FieldTagNums.Count == 0)
                {
                    // The base tags always lead. The message's own tags are added after them in a
                    // fixed order.
                    Component<TRDTradeOrderREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // Order here runs BatchFlag, BatchSerialNo, Source, Channel, OrderMode,
                    // OrderDetails, matching slots 5 through 10 of the properties below.
                    Component<TRDTradeOrderREQ>.FieldTagNums.AddRange(new List<ushort>()
                                                                          {
                                                                              FieldNumbers.BatchFlag,
                                                                              FieldNumbers.BatchSerialNo,
                                                                              FieldNumbers.Source,
                                                                              FieldNumbers.Channel,
                                                                              FieldNumbers.OrderMode,
                                                                              FieldNumbers.OrderDetails
                                                                          });
                }
            }
        }

        public TRDTradeOrderREQ()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// Order 5 equals the slot index, and EmitDefaultValue false makes DataContractSerializer
        /// skip the member while it is null.
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public CharField BatchFlag
        {
            // An explicit cast, so an unset slot gives null and a slot of another field type
            // throws InvalidCastException.
            get { return (CharField)StaticFields[5]; }
            set { SetStaticFieldValue(5, value); }
        }

        [DataMember(Order = 6, EmitDefaultValue = false)]
        public Int64Field BatchSerialNo
        {
            get { return (Int64Field)StaticFields[6]; }
            set { SetStaticFieldValue(6, value); }
        }

        [DataMember(Order = 7, EmitDefaultValue = false)]
        public CharField Source
        {
            get { return (CharField)StaticFields[7]; }
            set { SetStaticFieldValue(7, value); }
        }

        [DataMember(Order = 8, EmitDefaultValue = false)]
        public CharField Channel
        {
            get { return (CharField)StaticFields[8]; }
            set { SetStaticFieldValue(8, value); }
        }

        /// <summary>
        /// Of the message's header fields, only this one is an Int32Field, so a value written as
        /// another field type fails on the cast when read back.
        /// </summary>
        [DataMember(Order = 9, EmitDefaultValue = false)]
        public Int32Field OrderMode
        {
            get { return (Int32Field)StaticFields[9]; }
            set { SetStaticFieldValue(9, value); }
        }

        /// <summary>
        /// Slot 10 holds the group itself, which in turn holds zero or more OrderDetailsItem
        /// entries.
        /// </summary>
        [DataMember(Order = 10, EmitDefaultValue = false)]
        public OrderDetails OrderDetailsGroup
        {
            get { return (OrderDetails)StaticFields[10]; }
            // Assigned straight into the slot, bypassing SetStaticFieldValue, which every scalar
            // setter in this file uses.
            set { StaticFields[10] = value; }
        }

        /// <summary>
        /// Supplies a new, empty message of this exact type built through the public constructor,
        /// so MSGCODE is applied.
        /// </summary>
        protected override object NewObject()
        {
            return new TRDTradeOrderREQ();
        }

        [DataContract(Namespace = "http://hts.example/Protocol")]
        public sealed class OrderDetails : Group<OrderDetails.OrderDetailsItem>
        {
            /// <summary>
            /// Shared by the group constructor and the nested item constructor, so the group and
            /// every item it contains carry the same tag.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)FieldNumbers.OrderDetails;

            public OrderDetails()
                : base(TAGNUM)
            {
            }

            /// <summary>
            /// Static initializers run in textual order, so TAGNUM is set before this builds an
            /// item whose constructor reads it. Placing this above TAGNUM would tag the item with
            /// the default value. Building it also triggers OrderDetailsItem's static constructor,
            /// so the item tag list is filled once the group type is initialized.
            /// </summary>
            static OrderDetails.OrderDetailsItem item = new OrderDetailsItem();

            protected override object NewObject()
            {
                return new OrderDetails();
            }

            [DataContract(Namespace = "http://hts.example/Protocol")]
            public sealed class OrderDetailsItem : GroupItem<OrderDetailsItem>
            {
                /// <summary>
                /// Fills the item's tag list once, under the same lock-and-empty-check pattern as
                /// the message, with no base tags in front.
                /// </summary>
                static OrderDetailsItem()
                {
                    lock (Component<OrderDetailsItem>.FieldTagNums.SyncRoot)
                    {
                        if (Component<OrderDetailsItem>.FieldTagNums.Count == 0)
                        {
                            // Twenty-two tags, from InternalAcctId at position 0 to TargetRegId at
                            // position 21. Each position is the slot index of the property with
                            // the same name, so inserting a tag shifts every later field.
                            Component<OrderDetailsItem>.FieldTagNums.AddRange(new List<ushort>()
                                                                              {
                                                                                  FieldNumbers.InternalAcctId,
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
                                                                                  FieldNumbers.OrderQty,
                                                                                  FieldNumbers.ByPatchSerialNo,
                                                                                  FieldNumbers.F_MatchCondition,
                                                                                  FieldNumbers.F_OrderPriceType,
                                                                                  FieldNumbers.StopPrice,
                                                                                  FieldNumbers.CompactId,
                                                                                  FieldNumbers.OptionUsedAssureFlag,
                                                                                  FieldNumbers.FollowUniqUserId,
                                                                                  FieldNumbers.AppointNo,
                                                                                  FieldNumbers.TargetDeskId,
                                                                                  FieldNumbers.TargetRegId
                                                                              });
                        }
                    }
                }

                /// <summary>
                /// TAGNUM resolves to the enclosing OrderDetails group's tag.
                /// </summary>
                public OrderDetailsItem()
                    : base(TAGNUM)
                {
                }

                [DataMember(Order = 0, EmitDefaultValue = false)]
                public Int64Field InternalAcctId
                {
                    get { return (Int64Field)StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }

                [DataMember(Order = 1, EmitDefaultValue = false)]
                public StringField RegID
                {
                    get { return (StringField)StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }

                /// <summary>
                /// Stored as a StringField, although ExchID in the next slot is a single CharField.
                /// Values must be set with the matching field type or the getter's cast fails.
                /// </summary>
                [DataMember(Order = 2, EmitDefaultValue = false)]
                public StringField F_hedgeFlag
                {
                    get { return (StringField)StaticFields[2]; }
                    set { SetStaticFieldValue(2, value); }
                }

                /// <summary>
                /// A CharField holds one character per value, unlike the StringField StkID that
                /// follows it.
                /// </summary>
                [DataMember(Order = 3, EmitDefaultValue = false)]
                public CharField ExchID
                {
                    get { return (CharField)StaticFields[3]; }
                    set { SetStaticFieldValue(3, value); }
                }

                [DataMember(Order = 4, EmitDefaultValue = false)]
                public StringField StkID
                {
                    get { return (StringField)StaticFields[4]; }
                    set { SetStaticFieldValue(4, value); }
                }

                [DataMember(Order = 5, EmitDefaultValue = false)]
                public CharField BSType
                {
                    get { return (CharField)StaticFields[5]; }
                    set { SetStaticFieldValue(5, value); }
                }

                [DataMember(Order = 6, EmitDefaultValue = false)]
                public CharField OCFlag
                {
                    get { return (CharField)StaticFields[6]; }
                    set { SetStaticFieldValue(6, value); }
                }

                [DataMember(Order = 7, EmitDefaultValue = false)]
                public CharField MktOrderFlag
                {
                    get { return (CharField)StaticFields[7]; }
                    set { SetStaticFieldValue(7, value); }
                }

                [DataMember(Order = 8, EmitDefaultValue = false)]
                public StringField OrderTypeFlag
                {
                    get { return (StringField)StaticFields[8]; }
                    set { SetStaticFieldValue(8, value); }
                }

                [DataMember(Order = 9, EmitDefaultValue = false)]
                public StringField OrderTypeDetailFlag
                {
                    get { return (StringField)StaticFields[9]; }
                    set { SetStaticFieldValue(9, value); }
                }

                /// <summary>
                /// Price fields in this item, this one and StopPrice at slot 15, are DoubleField,
                /// while quantities and serial numbers are Int64Field.
                /// </summary>
                [DataMember(Order = 10, EmitDefaultValue = false)]
                public DoubleField OrderPrice
                {
                    get { return (DoubleField)StaticFields[10]; }
                    set { SetStaticFieldValue(10, value); }
                }

                [DataMember(Order = 11, EmitDefaultValue = false)]
                public Int64Field OrderQty
                {
                    get { return (Int64Field)StaticFields[11]; }
                    set { SetStaticFieldValue(11, value); }
                }

                /// <summary>
                /// Slot 12 matches ByPatchSerialNo, the thirteenth tag in the registration list.
                /// </summary>
                [DataMember(Order = 12, EmitDefaultValue = false)]
                public Int64Field ByPatchSerialNo
                {
                    get { return (Int64Field)StaticFields[12]; }
                    set { SetStaticFieldValue(12, value); }
                }

                [DataMember(Order = 13, EmitDefaultValue = false)]
                public StringField F_MatchCondition
                {
                    get { return (StringField)StaticFields[13]; }
                    set { SetStaticFieldValue(13, value); }
                }

                [DataMember(Order = 14, EmitDefaultValue = false)]
                public StringField F_OrderPriceType
                {
                    get { return (StringField)StaticFields[14]; }
                    set { SetStaticFieldValue(14, value); }
                }

                [DataMember(Order = 15, EmitDefaultValue = false)]
                public DoubleField StopPrice
                {
                    get { return (DoubleField)StaticFields[15]; }
                    set { SetStaticFieldValue(15, value); }
                }

                [DataMember(Order = 16, EmitDefaultValue = false)]
                public StringField CompactId
                {
                    get { return (StringField)StaticFields[16]; }
                    set { SetStaticFieldValue(16, value); }
                }

                /// <summary>
                /// The only Int16Field in the item, so the setter needs an Int16Field value for the
                /// getter's cast to succeed.
                /// </summary>
                [DataMember(Order = 17, EmitDefaultValue = false)]
                public Int16Field OptionUsedAssureFlag
                {
                    get { return (Int16Field)StaticFields[17]; }
                    set { SetStaticFieldValue(17, value); }
                }

                [DataMember(Order = 18, EmitDefaultValue = false)]
                public StringField FollowUniqUserId
                {
                    get { return (StringField)StaticFields[18]; }
                    set { SetStaticFieldValue(18, value); }
                }

                [DataMember(Order = 19, EmitDefaultValue = false)]
                public StringField AppointNo
                {
                    get { return (StringField)StaticFields[19]; }
                    set { SetStaticFieldValue(19, value); }
                }

                [DataMember(Order = 20, EmitDefaultValue = false)]
                public StringField TargetDeskId
                {
                    get { return (StringField)StaticFields[20]; }
                    set { SetStaticFieldValue(20, value); }
                }

                /// <summary>
                /// Slot 21 is the last, matching the final registered tag. A new field must be
                /// appended to the list and given slot 22.
                /// </summary>
                [DataMember(Order = 21, EmitDefaultValue = false)]
                public StringField TargetRegId
                {
                    get { return (StringField)StaticFields[21]; }
                    set { SetStaticFieldValue(21, value); }
                }

                /// <summary>
                /// Returns a new, empty item through the public constructor, so it carries the
                /// group's TAGNUM.
                /// </summary>
                protected override object NewObject()
                {
                    return new OrderDetailsItem();
                }
            }
        }
    }
}
