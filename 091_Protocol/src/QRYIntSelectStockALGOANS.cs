/*
 * Defines a nested reply message: the top-level answer holds one repeating group, and each entry
 * of that group carries a type, a name and a second repeating group whose entries carry a type, an
 * ID, a name and a description. Each level's static constructor registers its tag numbers once,
 * under a lock, into the tag list kept under Component for that type. Each property reads or
 * writes the StaticFields slot whose index matches its tag's position in that list. Groups are
 * built with their own tag, and items are built with the tag of the group that holds them.
 */
namespace Protocol
{
    using QUABETRO;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Threading;

    /// <summary>
    /// The DataMember Order on each property equals the slot index it uses, so data-contract member
    /// order follows the registered tag order.
    /// </summary>
    [DataContract(Namespace="http://messages.example/Protocol")]
    public sealed class QRYIntSelectStockALGOANS : BusinessMessage<QRYIntSelectStockALGOANS>
    {
        /// <summary>
        /// Message code handed to the base constructor; every instance made by the parameterless
        /// constructor carries 64002.
        /// </summary>
        public const uint MSGCODE = 64002;

        /// <summary>
        /// Fills the tag list with the base message tags first and then the single group tag, so
        /// the group follows the base entries in the order the slot index 5 below relies on.
        /// </summary>
        static QRYIntSelectStockALGOANS()
        {
            bool lockTaken = false;
            // Monitor.Enter with a ref flag sets lockTaken only once the lock is held, so the
            // finally block releases it only when it was really acquired, even if entering throws.
            try
            {
                Monitor.Enter(((ICollection) Component<QRYIntSelectStockALGOANS>.FieldTagNums).SyncRoot, ref lockTaken);
                // The Count == 0 test stops a second pass from appending the same tags again if
                // the list is already filled.
                if (Component<QRYIntSelectStockALGOANS>.FieldTagNums.Count == 0)
                {
                    Component<QRYIntSelectStockALGOANS>.FieldTagNums.AddRange(BusinessMessage<QRYIntSelectStockALGOANS>.GetBaseFieldTags());
                    Component<QRYIntSelectStockALGOANS>.FieldTagNums.AddRange(new List<ushort> { FieldNumbers.IntSelectStockGroup });
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(((ICollection) Component<QRYIntSelectStockALGOANS>.FieldTagNums).SyncRoot);
                }
            }
        }

        public QRYIntSelectStockALGOANS() : base(MSGCODE)
        {
        }

        /// <summary>
        /// Returns a fresh instance of this exact type, so code in the base class that calls
        /// NewObject gets the concrete answer rather than a base type.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYIntSelectStockALGOANS();
        }

        /// <summary>
        /// Slot 5 holds the whole group object: the setter stores it directly instead of going
        /// through SetStaticFieldValue, and the getter casts it back, so a slot holding some other
        /// type throws InvalidCastException on read while null is returned as null.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=5)]
        public IntSelectStockGroup IntSelectStockGroupGroup
        {
            get
            {
                return (IntSelectStockGroup) this.StaticFields[5];
            }
            set
            {
                this.StaticFields[5] = value;
            }
        }

        /// <summary>
        /// Repeating group of IntSelectStockGroupItem entries, identified by TAGNUM.
        /// </summary>
        [DataContract(Namespace="http://messages.example/Protocol")]
        public sealed class IntSelectStockGroup : Group<QRYIntSelectStockALGOANS.IntSelectStockGroup.IntSelectStockGroupItem>
        {
            /// <summary>
            /// Tag of this group; every item constructor passes this same tag, tying each item to
            /// the group that holds it.
            /// </summary>
            public static readonly Tag TAGNUM = ((Tag) FieldNumbers.IntSelectStockGroup);
            /// <summary>
            /// Building this instance runs the item type's static constructor, so the item's tag
            /// list is filled by the time this group's static fields are initialized.
            /// </summary>
            private static QRYIntSelectStockALGOANS.IntSelectStockGroup.IntSelectStockGroupItem item = new QRYIntSelectStockALGOANS.IntSelectStockGroup.IntSelectStockGroupItem();

            public IntSelectStockGroup() : base(TAGNUM)
            {
            }

            protected override object NewObject()
            {
                return new QRYIntSelectStockALGOANS.IntSelectStockGroup();
            }

            /// <summary>
            /// One entry of the outer group; it registers no base tags, so its fields sit at slots
            /// 0 to 2 instead of starting at 5 like the message.
            /// </summary>
            [DataContract(Namespace="http://messages.example/Protocol")]
            public sealed class IntSelectStockGroupItem : GroupItem<QRYIntSelectStockALGOANS.IntSelectStockGroup.IntSelectStockGroupItem>
            {
                /// <summary>
                /// Registers the three item tags in slot order: type at 0, name at 1, inner group
                /// at 2, with the same lock and empty-list check as the message.
                /// </summary>
                static IntSelectStockGroupItem()
                {
                    bool lockTaken = false;
                    try
                    {
                        Monitor.Enter(((ICollection) Component<QRYIntSelectStockALGOANS.IntSelectStockGroup.IntSelectStockGroupItem>.FieldTagNums).SyncRoot, ref lockTaken);
                        if (Component<QRYIntSelectStockALGOANS.IntSelectStockGroup.IntSelectStockGroupItem>.FieldTagNums.Count == 0)
                        {
                            Component<QRYIntSelectStockALGOANS.IntSelectStockGroup.IntSelectStockGroupItem>.FieldTagNums.AddRange(new List<ushort> { FieldNumbers.IntSelectStockType, FieldNumbers.IntSelectStockName, FieldNumbers.IntSelectStockAlgoGroup });
                        }
                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            Monitor.Exit(((ICollection) Component<QRYIntSelectStockALGOANS.IntSelectStockGroup.IntSelectStockGroupItem>.FieldTagNums).SyncRoot);
                        }
                    }
                }

                /// <summary>
                /// Scalar fields here go through SetStaticFieldValue with a generic type that
                /// matches the field class, int for Int32Field and string for StringField.
                /// </summary>
                [DataMember(EmitDefaultValue=false, Order=0)]
                public Int32Field IntSelectStockType
                {
                    get
                    {
                        return (Int32Field) this.StaticFields[0];
                    }
                    set
                    {
                        base.SetStaticFieldValue<int>(0, value);
                    }
                }

                [DataMember(EmitDefaultValue=false, Order=1)]
                public StringField IntSelectStockName
                {
                    get
                    {
                        return (StringField) this.StaticFields[1];
                    }
                    set
                    {
                        base.SetStaticFieldValue<string>(1, value);
                    }
                }

                /// <summary>
                /// The inner group at slot 2 is stored and read as an object, like the top-level
                /// group, rather than through SetStaticFieldValue.
                /// </summary>
                [DataMember(EmitDefaultValue=false, Order=2)]
                public IntSelectStockAlgoGroup IntSelectStockAlgoGroupGroup
                {
                    get
                    {
                        return (IntSelectStockAlgoGroup) this.StaticFields[2];
                    }
                    set
                    {
                        this.StaticFields[2] = value;
                    }
                }

                /// <summary>
                /// Items take the outer group's TAGNUM rather than a tag of their own.
                /// </summary>
                public IntSelectStockGroupItem() : base(QRYIntSelectStockALGOANS.IntSelectStockGroup.TAGNUM)
                {
                }

                protected override object NewObject()
                {
                    return new QRYIntSelectStockALGOANS.IntSelectStockGroup.IntSelectStockGroupItem();
                }

                /// <summary>
                /// Second-level group nested inside each outer item, so every outer entry can hold
                /// its own list of these entries.
                /// </summary>
                [DataContract(Namespace="http://messages.example/Protocol")]
                public sealed class IntSelectStockAlgoGroup : Group<QRYIntSelectStockALGOANS.IntSelectStockGroup.IntSelectStockGroupItem.IntSelectStockAlgoGroup.IntSelectStockAlgoGroupItem>
                {
                    /// <summary>
                    /// Same tag number the outer item registers for its slot 2, so the group's own
                    /// tag and the slot it fills agree.
                    /// </summary>
                    public static readonly Tag TAGNUM = ((Tag) FieldNumbers.IntSelectStockAlgoGroup);
                    /// <summary>
                    /// As with the outer group, building this instance runs the inner item's static
                    /// constructor and fills its tag list.
                    /// </summary>
                    private static QRYIntSelectStockALGOANS.IntSelectStockGroup.IntSelectStockGroupItem.IntSelectStockAlgoGroup.IntSelectStockAlgoGroupItem item = new QRYIntSelectStockALGOANS.IntSelectStockGroup.IntSelectStockGroupItem.IntSelectStockAlgoGroup.IntSelectStockAlgoGroupItem();

                    public IntSelectStockAlgoGroup() : base(TAGNUM)
                    {
                    }

                    protected override object NewObject()
                    {
                        return new QRYIntSelectStockALGOANS.IntSelectStockGroup.IntSelectStockGroupItem.IntSelectStockAlgoGroup();
                    }

                    /// <summary>
                    /// Leaf entry with four scalar fields and no further nesting.
                    /// </summary>
                    [DataContract(Namespace="http://messages.example/Protocol")]
                    public sealed class IntSelectStockAlgoGroupItem : GroupItem<QRYIntSelectStockALGOANS.IntSelectStockGroup.IntSelectStockGroupItem.IntSelectStockAlgoGroup.IntSelectStockAlgoGroupItem>
                    {
                        /// <summary>
                        /// Registers IntSelectStockType again at this level as slot 0, so that tag
                        /// number appears both on each outer item and on each inner item; ID, name
                        /// and description follow at slots 1 to 3.
                        /// </summary>
                        static IntSelectStockAlgoGroupItem()
                        {
                            bool lockTaken = false;
                            try
                            {
                                Monitor.Enter(((ICollection) Component<QRYIntSelectStockALGOANS.IntSelectStockGroup.IntSelectStockGroupItem.IntSelectStockAlgoGroup.IntSelectStockAlgoGroupItem>.FieldTagNums).SyncRoot, ref lockTaken);
                                if (Component<QRYIntSelectStockALGOANS.IntSelectStockGroup.IntSelectStockGroupItem.IntSelectStockAlgoGroup.IntSelectStockAlgoGroupItem>.FieldTagNums.Count == 0)
                                {
                                    Component<QRYIntSelectStockALGOANS.IntSelectStockGroup.IntSelectStockGroupItem.IntSelectStockAlgoGroup.IntSelectStockAlgoGroupItem>.FieldTagNums.AddRange(new List<ushort> { FieldNumbers.IntSelectStockType, FieldNumbers.SelectStockID, FieldNumbers.SelectStockName, FieldNumbers.SelectStockDesc });
                                }
                            }
                            finally
                            {
                                if (lockTaken)
                                {
                                    Monitor.Exit(((ICollection) Component<QRYIntSelectStockALGOANS.IntSelectStockGroup.IntSelectStockGroupItem.IntSelectStockAlgoGroup.IntSelectStockAlgoGroupItem>.FieldTagNums).SyncRoot);
                                }
                            }
                        }

                        [DataMember(EmitDefaultValue=false, Order=0)]
                        public Int32Field IntSelectStockType
                        {
                            get
                            {
                                return (Int32Field) this.StaticFields[0];
                            }
                            set
                            {
                                base.SetStaticFieldValue<int>(0, value);
                            }
                        }

                        [DataMember(EmitDefaultValue=false, Order=1)]
                        public Int32Field SelectStockID
                        {
                            get
                            {
                                return (Int32Field) this.StaticFields[1];
                            }
                            set
                            {
                                base.SetStaticFieldValue<int>(1, value);
                            }
                        }

                        [DataMember(EmitDefaultValue=false, Order=2)]
                        public StringField SelectStockName
                        {
                            get
                            {
                                return (StringField) this.StaticFields[2];
                            }
                            set
                            {
                                base.SetStaticFieldValue<string>(2, value);
                            }
                        }

                        /// <summary>
                        /// Last slot, 3; a new field would append its tag to the static list and
                        /// use index 4 in its getter, setter and Order.
                        /// </summary>
                        [DataMember(EmitDefaultValue=false, Order=3)]
                        public StringField SelectStockDesc
                        {
                            get
                            {
                                return (StringField) this.StaticFields[3];
                            }
                            set
                            {
                                base.SetStaticFieldValue<string>(3, value);
                            }
                        }

                        /// <summary>
                        /// Like the outer item, built with the tag of the group that holds it.
                        /// </summary>
                        public IntSelectStockAlgoGroupItem() : base(QRYIntSelectStockALGOANS.IntSelectStockGroup.IntSelectStockGroupItem.IntSelectStockAlgoGroup.TAGNUM)
                        {
                        }

                        protected override object NewObject()
                        {
                            return new QRYIntSelectStockALGOANS.IntSelectStockGroup.IntSelectStockGroupItem.IntSelectStockAlgoGroup.IntSelectStockAlgoGroupItem();
                        }
                    }
                }
            }
        }
    }
}
