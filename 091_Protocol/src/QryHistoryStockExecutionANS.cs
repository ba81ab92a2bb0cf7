/*
 * Declares a message with code 72010 whose only field of its own is one repeating group,
 * QryHistoryStockExecutionDetails, and each item of that group carries nine typed fields from
 * KnockTime to OrigSerialNo. The message, the group item and their static constructors each fill a
 * static tag list once, under a lock, and only while that list is still empty. Group and item both
 * use the group's TAGNUM, so every item is tied to this group's tag. The NewObject overrides give
 * the base types a fresh instance of each exact sealed type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Collections;

using QUABETRO;
using Protocol;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class QryHistoryStockExecutionANS : BusinessMessage<QryHistoryStockExecutionANS>
    {
        /// <summary>
        /// Passed to the base constructor, so each instance made through the public constructor
        /// carries this code.
        /// </summary>
        public const uint MSGCODE = 72010;

        /// <summary>
        /// With EmitDefaultValue = false the group is left out of the serialized data while it is
        /// null; the Order value is the same number as the slot the property uses.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 5)]
        public QryHistoryStockExecutionDetails QryHistoryStockExecutionDetailsGroup
        {
            get { return (QryHistoryStockExecutionDetails)this.StaticFields[5]; }
            // Unlike the item properties, this setter stores straight into the slot instead of
            // calling SetStaticFieldValue.
            set { this.StaticFields[5] = value; }
        }

        /// <summary>
        /// Fills the tag list that every instance of this message type shares, once, when the type
        /// is first used.
        /// </summary>
        static QryHistoryStockExecutionANS()
        {
            // The list is static on Component<QryHistoryStockExecutionANS>, so the lock on its
            // SyncRoot serializes this fill with any other code that locks the same root.
            lock (((ICollection)Component<QryHistoryStockExecutionANS>.FieldTagNums).SyncRoot)
            {
                // Skips the fill if the list already has entries, so the tags are never appended
                // twice.
                if (Component<QryHistoryStockExecutionANS>.FieldTagNums.Count == 0)
                {
                    // Base tags are appended first, so the message's own group tag comes after all
                    // of them in the list.
                    Component<QryHistoryStockExecutionANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<QryHistoryStockExecutionANS>.FieldTagNums.AddRange(new List<ushort>
                    {
                        FieldNumbers.QryHistoryStockExecutionDetails
                    });
                }
            }
        }

        public QryHistoryStockExecutionANS()
            : base(MSGCODE)
        {
        }
        /// <summary>
        /// Returns a new, empty instance of this exact sealed type for the base class to use.
        /// </summary>
        protected override object NewObject()
        {
            return new QryHistoryStockExecutionANS();
        }

        /// <summary>
        /// Repeating group whose items are QryHistoryStockExecutionDetailsItem; its tag is the same
        /// FieldNumbers value the message lists for its group field.
        /// </summary>
        [DataContract(Namespace = "http://hts.example/Protocol")]
        public sealed class QryHistoryStockExecutionDetails : Group<QryHistoryStockExecutionDetails.QryHistoryStockExecutionDetailsItem>
        {
            /// <summary>
            /// Read by the group constructor and by every item constructor, so the group and its
            /// items share one tag.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)FieldNumbers.QryHistoryStockExecutionDetails;
            /// <summary>
            /// Building an item while this type's static fields are set up runs the item's static
            /// constructor, no later than the first read of TAGNUM.
            /// </summary>
            private static QryHistoryStockExecutionDetailsItem item = new QryHistoryStockExecutionDetailsItem();
            public QryHistoryStockExecutionDetails()
                : base(TAGNUM)
            {
            }
            protected override object NewObject()
            {
                return new QryHistoryStockExecutionDetails();
            }
            /// <summary>
            /// One row of the group; for all nine properties the slot index, the DataMember Order
            /// and the position in the tag list are equal, from KnockTime at 0 to OrigSerialNo at
            /// 8.
            /// </summary>
            [DataContract(Namespace = "http://hts.example/Protocol")]
            public sealed class QryHistoryStockExecutionDetailsItem : GroupItem<QryHistoryStockExecutionDetailsItem>
            {
                /// <summary>
                /// Fills the item's tag list and its required-tag list, each only while still
                /// empty, both under the tag list's SyncRoot.
                /// </summary>
                static QryHistoryStockExecutionDetailsItem()
                {
                    lock (((ICollection)FieldTagNums).SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            // The order here sets each tag's position, which must stay in step
                            // with the slot indices the properties below use.
                            FieldTagNums.AddRange(new List<ushort>
                            {
                                FieldNumbers.KnockTime
                                ,FieldNumbers.ExchID
                                ,FieldNumbers.StkID
                                ,FieldNumbers.StkName
                                ,FieldNumbers.BSType
                                ,FieldNumbers.KnockQty
                                ,FieldNumbers.KnockPrice
                                ,FieldNumbers.KnockAmt
                                ,FieldNumbers.OrigSerialNo
                            });
                        }
                        // The required list is replaced rather than appended to, leaving StkName
                        // as its single entry; none of the other eight tags is in it.
                        if (StaticRequireFieldTagNums.Count == 0)
                        {
                            StaticRequireFieldTagNums = new List<ushort>
                            {
                                FieldNumbers.StkName
                            };
                        }

                    }
                }
                /// <summary>
                /// Each getter casts its slot to the property's field type, so an object of another
                /// type in that slot makes the getter throw InvalidCastException.
                /// </summary>
                [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 0)]
                public Int64Field KnockTime
                {
                    get { return (Int64Field)StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }
                [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 1)]
                public CharField ExchID
                {
                    get { return (CharField)StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }
                [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 2)]
                public StringField StkID
                {
                    get { return (StringField)StaticFields[2]; }
                    set { SetStaticFieldValue(2, value); }
                }
                [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 3)]
                public StringField StkName
                {
                    get { return (StringField)StaticFields[3]; }
                    set { SetStaticFieldValue(3, value); }
                }
                [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 4)]
                public CharField BSType
                {
                    get { return (CharField)StaticFields[4]; }
                    set { SetStaticFieldValue(4, value); }
                }
                [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 5)]
                public Int64Field KnockQty
                {
                    get { return (Int64Field)StaticFields[5]; }
                    set { SetStaticFieldValue(5, value); }
                }
                [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 6)]
                public DoubleField KnockPrice
                {
                    get { return (DoubleField)StaticFields[6]; }
                    set { SetStaticFieldValue(6, value); }
                }
                [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 7)]
                public DoubleField KnockAmt
                {
                    get { return (DoubleField)StaticFields[7]; }
                    set { SetStaticFieldValue(7, value); }
                }
                [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 8)]
                public Int64Field OrigSerialNo
                {
                    get { return (Int64Field)StaticFields[8]; }
                    set { SetStaticFieldValue(8, value); }
                }

                /// <summary>
                /// The item passes the group's TAGNUM to its base, not a tag of its own.
                /// </summary>
                public QryHistoryStockExecutionDetailsItem()
                    : base(QryHistoryStockExecutionDetails.TAGNUM)
                {
                }
                protected override object NewObject()
                {
                    return new QryHistoryStockExecutionDetailsItem();
                }
            }
        }
    }
}
