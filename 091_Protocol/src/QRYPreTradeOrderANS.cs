/*
 * Declares a message type, identified by MSGCODE, that carries one repeating group, PreOrders,
 * whose items each hold eleven typed fields. The static constructors fill the ordered tag-number
 * lists for the message and for the item type, each under a lock and only while the list is empty.
 * Properties read and write slots of StaticFields by fixed index. In the item, each index equals
 * the position of its tag in the registration list, so reordering one without the other misaligns
 * every later field.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class QRYPreTradeOrderANS : BusinessMessage<QRYPreTradeOrderANS>
    {
        /// <summary>
        /// Passed to the base constructor by the public constructor, so every instance built
        /// through it carries this code.
        /// </summary>
        public const uint MSGCODE = 0x000088C8U;

        /// <summary>
        /// Runs once before first use of the type. Component&lt;T&gt; is a generic type, so this
        /// list belongs to this message type alone. The Count check keeps the tags from being
        /// appended twice if the list is already filled, and the lock serializes with any other
        /// code that locks the same SyncRoot.
        /// </summary>
        static QRYPreTradeOrderANS()
        {
            lock (Component<QRYPreTradeOrderANS>.FieldTagNums.SyncRoot)
            {
                if (Component<QRYPreTradeOrderANS>.FieldTagNums.Count == 0)
                {
                    // Base tags go in first and PreOrders is appended after them, so this
                    // message's only tag of its own comes last.
                    Component<QRYPreTradeOrderANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<QRYPreTradeOrderANS>.FieldTagNums.AddRange(new List<ushort>()
                                                                             {
                                                                                 FieldNumbers.PreOrders,
                                                                             });
                }
            }
        }

        public QRYPreTradeOrderANS()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// With EmitDefaultValue false, DataContractSerializer omits this member while it is null.
        /// Order 5 is the same number as the slot index used below.
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public PreOrders PreOrdersGroup
        {
            // An explicit cast: an empty (null) slot gives null, while a slot holding another type
            // throws InvalidCastException.
            get { return (PreOrders) StaticFields[5]; }
            // Unlike the scalar item fields, the group object is stored straight into its slot
            // rather than through SetStaticFieldValue.
            set { StaticFields[5] = value; }
        }

        /// <summary>
        /// Returns a fresh, empty instance built through the public constructor, so MSGCODE is
        /// applied to it.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYPreTradeOrderANS();
        }

        [DataContract(Namespace = "http://hts.example/Protocol")]
        public sealed class PreOrders : Group<PreOrders.PreOrdersItem>
        {
            /// <summary>
            /// Read by both the group constructor and the nested item constructor, so a group and
            /// its items share one tag.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)FieldNumbers.PreOrders;

            public PreOrders()
                : base(TAGNUM)
            {
            }

            /// <summary>
            /// Static initializers run in textual order, so TAGNUM is already set when this builds
            /// an item whose constructor reads it. Moving this line above TAGNUM would give that
            /// item the default Tag. Building the instance also forces PreOrdersItem's static
            /// constructor to run and register its tags.
            /// </summary>
            static PreOrders.PreOrdersItem item = new PreOrdersItem();

            protected override object NewObject()
            {
                return new PreOrders();
            }

            [DataContract(Namespace = "http://hts.example/Protocol")]
            public sealed class PreOrdersItem : GroupItem<PreOrdersItem>
            {
                /// <summary>
                /// Registers eleven tags with no base tags in front, so a tag's position is its
                /// property slot: OccurTime at 0 through memo at 10.
                /// </summary>
                static PreOrdersItem()
                {
                    lock (Component<PreOrdersItem>.FieldTagNums.SyncRoot)
                    {
                        if (Component<PreOrdersItem>.FieldTagNums.Count == 0)
                        {
                            Component<PreOrdersItem>.FieldTagNums.AddRange(new List<ushort>()
                                                                               {
                                                                                   FieldNumbers.OccurTime,
                                                                                   FieldNumbers.StkID,
                                                                                   FieldNumbers.StkName, 
                                                                                   FieldNumbers.BSType,
                                                                                   FieldNumbers.OrderPrice,
                                                                                   FieldNumbers.OrderQty,
                                                                                   FieldNumbers.MktOrderFlag,
                                                                                   FieldNumbers.PreOrderStatus,
                                                                                   FieldNumbers.ExchID,
                                                                                   FieldNumbers.SerialNo,
                                                                                   FieldNumbers.memo
                                                                               });
                        }
                    }
                }

                /// <summary>
                /// TAGNUM here resolves to the enclosing group's static field, so every item is
                /// tagged as part of PreOrders.
                /// </summary>
                public PreOrdersItem() : base(TAGNUM)
                {
                }

                [DataMember(Order = 0, EmitDefaultValue = false)]
                public Int64Field OccurTime
                {
                    // The cast throws InvalidCastException if slot 0 was filled with anything
                    // other than an Int64Field.
                    get { return (Int64Field) StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }

                [DataMember(Order = 1, EmitDefaultValue = false)]
                public StringField StkID
                {
                    get { return (StringField) StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }

                [DataMember(Order = 2, EmitDefaultValue = false)]
                public StringField StkName
                {
                    get { return (StringField) StaticFields[2]; }
                    set { SetStaticFieldValue(2, value); }
                }

                [DataMember(Order = 3, EmitDefaultValue = false)]
                public CharField BSType
                {
                    get { return (CharField) StaticFields[3]; }
                    set { SetStaticFieldValue(3, value); }
                }

                [DataMember(Order = 4, EmitDefaultValue = false)]
                public DoubleField OrderPrice
                {
                    get { return (DoubleField) StaticFields[4]; }
                    set { SetStaticFieldValue(4, value); }
                }

                [DataMember(Order = 5, EmitDefaultValue = false)]
                public Int64Field OrderQty
                {
                    get { return (Int64Field) StaticFields[5]; }
                    set { SetStaticFieldValue(5, value); }
                }

                [DataMember(Order = 6, EmitDefaultValue = false)]
                public CharField MktOrderFlag
                {
                    get { return (CharField) StaticFields[6]; }
                    set { SetStaticFieldValue(6, value); }
                }

                [DataMember(Order = 7, EmitDefaultValue = false)]
                public CharField PreOrderStatus
                {
                    get { return (CharField) StaticFields[7]; }
                    set { SetStaticFieldValue(7, value); }
                }

                [DataMember(Order = 8, EmitDefaultValue = false)]
                public CharField ExchID
                {
                    get { return (CharField) StaticFields[8]; }
                    set { SetStaticFieldValue(8, value); }
                }

                [DataMember(Order = 9, EmitDefaultValue = false)]
                public Int64Field SerialNo
                {
                    get { return (Int64Field) StaticFields[9]; }
                    set { SetStaticFieldValue(9, value); }
                }

                [DataMember(Order = 10, EmitDefaultValue = false)]
                public StringField memo
                {
                    // Slot 10 is the last, matching the final tag in the list. A new field needs
                    // its tag appended there and a getter and setter on slot 11.
                    get { return (StringField) StaticFields[10]; }
                    set { SetStaticFieldValue(10, value); }
                }

                protected override object NewObject()
                {
                    return new PreOrdersItem();
                }
            }
        }
    }


}
