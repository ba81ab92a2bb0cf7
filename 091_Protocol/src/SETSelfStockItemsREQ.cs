/*
 * Declares the message with code 35013, which carries an original group name, a group name, an
 * update flag character and a repeating group of exchange-id and stock-id pairs. The message and
 * the item type each register their tags once per type, in a static list shared by all instances.
 * Scalar values and the group object sit in StaticFields slots 5 to 8. Item values sit in slots 0
 * and 1.
 */
using QUABETRO;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Protocol
{
    /// <summary>
    /// Message SETSelfStockItemsREQ
    /// </summary>
    [DataContract(Namespace = @"http://hts.dorsanex.com/Protocol")]
    public sealed class SETSelfStockItemsREQ : BusinessMessage<SETSelfStockItemsREQ>
    {
        /// <summary>
        /// Message code of SETSelfStockItemsREQ
        /// </summary>
        public const uint MSGCODE = 35013U;
        /// <summary>
        /// Runs once per type and fills the shared tag list under a lock on its SyncRoot; an
        /// already filled list is left alone.
        /// </summary>
        static SETSelfStockItemsREQ()
        {
            lock (((System.Collections.ICollection)Component<SETSelfStockItemsREQ>.FieldTagNums).SyncRoot)
            {
                if (Component<SETSelfStockItemsREQ>.FieldTagNums.Count == 0)
                {
                    Component<SETSelfStockItemsREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // The own tags follow the base tags in the order of slots 5 to 8:
                    // OriGroupName, GroupName, UpdateFlag, then the group tag that the nested
                    // group uses for its TAGNUM.
                    Component<SETSelfStockItemsREQ>.FieldTagNums.AddRange(new List<ushort> {FieldNumbers.OriGroupName, FieldNumbers.GroupName, FieldNumbers.UpdateFlag, FieldNumbers.SetSelfStockItemsGroup});
                }
            }
        }
        /// <summary>
        /// Construtor of SETSelfStockItemsREQ
        /// </summary>
        public SETSelfStockItemsREQ()
            : base(SETSelfStockItemsREQ.MSGCODE)
        {
        }
        /// <summary>
        /// Create new object
        /// </summary>
        /// <returns>New object</returns>
        protected override object NewObject()
        {
            // Returns a new, empty message; nothing is copied.
            return new SETSelfStockItemsREQ();
        }
        /// <summary>
        /// Field OriGroupName;
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public QUABETRO.StringField OriGroupName
        {
            get
            {
                return (QUABETRO.StringField)this.StaticFields[5];
            }
            set
            {
                // OriGroupName and GroupName both use the string type argument, in separate slots
                // 5 and 6.
                this.SetStaticFieldValue<string>(5, value);
            }
        }
        /// <summary>
        /// Field GroupName;
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public QUABETRO.StringField GroupName
        {
            get
            {
                return (QUABETRO.StringField)this.StaticFields[6];
            }
            set
            {
                this.SetStaticFieldValue<string>(6, value);
            }
        }
        /// <summary>
        /// Field UpdateFlag;
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 7)]
        public QUABETRO.CharField UpdateFlag
        {
            get
            {
                return (QUABETRO.CharField)this.StaticFields[7];
            }
            set
            {
                // UpdateFlag is a single character, written with the char type argument.
                this.SetStaticFieldValue<char>(7, value);
            }
        }
        /// <summary>
        /// Field SetSelfStockItemsGroup;
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 8)]
        public SETSelfStockItemsREQ.SetSelfStockItemsGroup SetSelfStockItemsGroupGroup
        {
            // The property carries the extra suffix Group because the nested class already has the
            // name SetSelfStockItemsGroup. It casts slot 8 to that class and gives null for an
            // empty slot.
            get { return (SETSelfStockItemsREQ.SetSelfStockItemsGroup)this.StaticFields[8]; }
            // Stores the group object itself, so later changes to that instance show through this
            // message.
            set { this.StaticFields[8] = value; }
        }
        /// <summary>
        /// SetSelfStockItemsGroup group of SETSelfStockItemsREQ
        /// </summary>
        [DataContract(Namespace = @"http://hts.dorsanex.com/Protocol")]
        public sealed class SetSelfStockItemsGroup : Group<SetSelfStockItemsGroup.SetSelfStockItemsGroupItem>
        {
            /// <summary>
            /// Passes this group's TAGNUM to the base Group constructor.
            /// </summary>
            public SetSelfStockItemsGroup()
                : base(TAGNUM)
            {
            }

            protected override object NewObject()
            {
                return new SetSelfStockItemsGroup();
            }
            /// <summary>
            /// Hides the base TAGNUM. It is set before the item field below, because static
            /// initializers run in textual order, and the item constructor reads it.
            /// </summary>
            public new static readonly QUABETRO.Tag TAGNUM = (QUABETRO.Tag)FieldNumbers.SetSelfStockItemsGroup;
            /// <summary>
            /// Building one item during group initialisation also runs the item's static
            /// constructor, so the item tags are registered by then.
            /// </summary>
            private static SetSelfStockItemsGroup.SetSelfStockItemsGroupItem item = new SetSelfStockItemsGroup.SetSelfStockItemsGroupItem();
            /// <summary>
            /// SetSelfStockItemsGroupItem item of SetSelfStockItemsGroup
            /// </summary>
            [DataContract(Namespace = @"http://hts.dorsanex.com/Protocol")]
            public sealed class SetSelfStockItemsGroupItem : GroupItem<SETSelfStockItemsREQ.SetSelfStockItemsGroup.SetSelfStockItemsGroupItem>
            {
                /// <summary>
                /// Registers the two item tags once, with no base tags, under the same lock and
                /// empty check as the message.
                /// </summary>
                static SetSelfStockItemsGroupItem()
                {
                    lock (((System.Collections.ICollection)Component<SETSelfStockItemsREQ.SetSelfStockItemsGroup.SetSelfStockItemsGroupItem>.FieldTagNums).SyncRoot)
                    {
                        if (Component<SETSelfStockItemsREQ.SetSelfStockItemsGroup.SetSelfStockItemsGroupItem>.FieldTagNums.Count == 0)
                        {
                            // ExchID sits first and StkID second, matching slots 0 and 1 and their
                            // DataMember Order.
                            Component<SETSelfStockItemsREQ.SetSelfStockItemsGroup.SetSelfStockItemsGroupItem>.FieldTagNums.AddRange(new List<ushort> {FieldNumbers.ExchID, FieldNumbers.StkID});
                        }
                    }
                }
                /// <summary>
                /// Field ExchID;
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 0)]
                public QUABETRO.CharField ExchID
                {
                    get
                    {
                        return (QUABETRO.CharField)this.StaticFields[0];
                    }
                    set
                    {
                        // ExchID is a CharField and is written with char.
                        this.SetStaticFieldValue<char>(0, value);
                    }
                }
                /// <summary>
                /// Field StkID;
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 1)]
                public QUABETRO.StringField StkID
                {
                    get
                    {
                        return (QUABETRO.StringField)this.StaticFields[1];
                    }
                    set
                    {
                        // StkID is a StringField and is written with string.
                        this.SetStaticFieldValue<string>(1, value);
                    }
                }

                /// <summary>
                /// The item is built with the enclosing group's TAGNUM.
                /// </summary>
                public SetSelfStockItemsGroupItem()
                    : base(SETSelfStockItemsREQ.SetSelfStockItemsGroup.TAGNUM)
                {
                }

                protected override object NewObject()
                {
                    // Returns a new, empty item of this type.
                    return new SetSelfStockItemsGroup.SetSelfStockItemsGroupItem();
                }
            }
        }
    }
}
