/*
 * Declares the message with code 35012, which carries one repeating group whose items each hold an
 * auth code, a group name, an exchange id, a stock id and an Int32 sequence number. The message,
 * the group and the item each set up their tag numbers once per type, in a static list shared by
 * all instances. The group object is kept whole in slot 5 of the message. Item values sit in slots
 * 0 to 4, which are read by a cast and written through SetStaticFieldValue.
 */
using QUABETRO;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Protocol
{
    /// <summary>
    /// Message QRYSelfStockItemsANS
    /// </summary>
    [DataContract(Namespace = @"http://hts.dorsanex.com/Protocol")]
    public sealed class QRYSelfStockItemsANS : BusinessMessage<QRYSelfStockItemsANS>
    {
        /// <summary>
        /// Message code of QRYSelfStockItemsANS
        /// </summary>
        public const uint MSGCODE = 35012U;
        /// <summary>
        /// Runs once per type and fills the list shared through
        /// Component&lt;QRYSelfStockItemsANS&gt;, under a lock on its SyncRoot.
        /// </summary>
        static QRYSelfStockItemsANS()
        {
            lock (((System.Collections.ICollection)Component<QRYSelfStockItemsANS>.FieldTagNums).SyncRoot)
            {
                // The empty check keeps tags from being appended to a list that is already filled.
                if (Component<QRYSelfStockItemsANS>.FieldTagNums.Count == 0)
                {
                    Component<QRYSelfStockItemsANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // After the base tags, the only own tag is the group's tag, the same
                    // FieldNumbers value the nested group uses for TAGNUM.
                    Component<QRYSelfStockItemsANS>.FieldTagNums.AddRange(new List<ushort> {FieldNumbers.QrySelfStockItems});
                }
            }
        }
        /// <summary>
        /// Construtor of QRYSelfStockItemsANS
        /// </summary>
        public QRYSelfStockItemsANS()
            : base(QRYSelfStockItemsANS.MSGCODE)
        {
        }
        /// <summary>
        /// Create new object
        /// </summary>
        /// <returns>New object</returns>
        protected override object NewObject()
        {
            // Returns a new, empty message; no field values are copied.
            return new QRYSelfStockItemsANS();
        }
        /// <summary>
        /// Field QrySelfStockItemsGroup;
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public QRYSelfStockItemsANS.QrySelfStockItems QrySelfStockItemsGroup
        {
            // Casts slot 5 to the group class: null if the slot is empty, and InvalidCastException
            // if it holds another type.
            get { return (QRYSelfStockItemsANS.QrySelfStockItems)this.StaticFields[5]; }
            // Stores the group object itself rather than a value, so changes to that instance
            // after assignment are seen through the message.
            set { this.StaticFields[5] = value; }
        }
        /// <summary>
        /// QrySelfStockItems group of QRYSelfStockItemsANS
        /// </summary>
        [DataContract(Namespace = @"http://hts.dorsanex.com/Protocol")]
        public sealed class QrySelfStockItems : Group<QrySelfStockItems.QrySelfStockItemsItem>
        {
            /// <summary>
            /// Passes this group's TAGNUM to the base Group constructor.
            /// </summary>
            public QrySelfStockItems()
                : base(TAGNUM)
            {
            }

            protected override object NewObject()
            {
                return new QrySelfStockItems();
            }
            /// <summary>
            /// Hides the base TAGNUM. It is declared before the item field, so it is already set
            /// when that item's constructor reads it during static initialization.
            /// </summary>
            public new static readonly QUABETRO.Tag TAGNUM = (QUABETRO.Tag)FieldNumbers.QrySelfStockItems;
            /// <summary>
            /// Creating this item while the group type initialises also runs the item's static
            /// constructor, so the item tags are registered by then.
            /// </summary>
            private static QrySelfStockItems.QrySelfStockItemsItem item = new QrySelfStockItems.QrySelfStockItemsItem();
            /// <summary>
            /// QrySelfStockItemsItem item of QrySelfStockItems
            /// </summary>
            [DataContract(Namespace = @"http://hts.dorsanex.com/Protocol")]
            public sealed class QrySelfStockItemsItem : GroupItem<QRYSelfStockItemsANS.QrySelfStockItems.QrySelfStockItemsItem>
            {
                /// <summary>
                /// Registers the item's tags once, without base tags, under the same lock and empty
                /// check as the message.
                /// </summary>
                static QrySelfStockItemsItem()
                {
                    lock (((System.Collections.ICollection)Component<QRYSelfStockItemsANS.QrySelfStockItems.QrySelfStockItemsItem>.FieldTagNums).SyncRoot)
                    {
                        if (Component<QRYSelfStockItemsANS.QrySelfStockItems.QrySelfStockItemsItem>.FieldTagNums.Count == 0)
                        {
                            // List positions match the properties' slots and DataMember Order:
                            // AuthCode 0, GroupName 1, ExchID 2, StkID 3, SequenceNo 4.
                            Component<QRYSelfStockItemsANS.QrySelfStockItems.QrySelfStockItemsItem>.FieldTagNums.AddRange(new List<ushort> {FieldNumbers.AuthCode, FieldNumbers.GroupName, FieldNumbers.ExchID, FieldNumbers.StkID, FieldNumbers.SequenceNo});
                        }
                    }
                }
                /// <summary>
                /// Field AuthCode;
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 0)]
                public QUABETRO.StringField AuthCode
                {
                    get
                    {
                        return (QUABETRO.StringField)this.StaticFields[0];
                    }
                    set
                    {
                        // String-valued slots are written with the string type argument; ExchID
                        // below uses char.
                        this.SetStaticFieldValue<string>(0, value);
                    }
                }
                /// <summary>
                /// Field GroupName;
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 1)]
                public QUABETRO.StringField GroupName
                {
                    get
                    {
                        return (QUABETRO.StringField)this.StaticFields[1];
                    }
                    set
                    {
                        this.SetStaticFieldValue<string>(1, value);
                    }
                }
                /// <summary>
                /// Field ExchID;
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 2)]
                public QUABETRO.CharField ExchID
                {
                    get
                    {
                        return (QUABETRO.CharField)this.StaticFields[2];
                    }
                    set
                    {
                        this.SetStaticFieldValue<char>(2, value);
                    }
                }
                /// <summary>
                /// Field StkID;
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 3)]
                public QUABETRO.StringField StkID
                {
                    get
                    {
                        return (QUABETRO.StringField)this.StaticFields[3];
                    }
                    set
                    {
                        this.SetStaticFieldValue<string>(3, value);
                    }
                }
                /// <summary>
                /// Field SequenceNo;
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 4)]
                public QUABETRO.Int32Field SequenceNo
                {
                    get
                    {
                        return (QUABETRO.Int32Field)this.StaticFields[4];
                    }
                    set
                    {
                        // SequenceNo is the only Int32Field here and is written with the int type
                        // argument.
                        this.SetStaticFieldValue<int>(4, value);
                    }
                }

                /// <summary>
                /// The item takes the enclosing group's TAGNUM rather than a tag of its own.
                /// </summary>
                public QrySelfStockItemsItem()
                    : base(QRYSelfStockItemsANS.QrySelfStockItems.TAGNUM)
                {
                }

                protected override object NewObject()
                {
                    // Returns a new, empty item of this type.
                    return new QrySelfStockItems.QrySelfStockItemsItem();
                }
            }
        }
    }
}
