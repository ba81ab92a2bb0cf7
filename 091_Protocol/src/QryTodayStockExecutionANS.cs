/*
 * Declares a message with code 72008 whose only field of its own is the repeating group
 * QryTodayStockExecutionDetails, with items of nine typed fields from KnockTime to OrigSerialNo.
 * The item's tags, slots, Order values and single required tag, StkName, are the same as in
 * QryHistoryStockExecutionANS, so a change to one row layout needs the same change in the other.
 * Each static tag list is filled once, under a lock, only while empty. Group and items share the
 * group's TAGNUM, and NewObject overrides give the base types fresh instances of each sealed type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Collections;

using QUABETRO;
using Protocol;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class QryTodayStockExecutionANS : BusinessMessage<QryTodayStockExecutionANS>
    {
        /// <summary>
        /// Passed to the base constructor, so every instance built through the public constructor
        /// carries this code.
        /// </summary>
        public const uint MSGCODE = 72008;

        /// <summary>
        /// While the group is null it is left out of the serialized data, since EmitDefaultValue is
        /// false; Order 5 equals the slot number used below.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 5)]
        public QryTodayStockExecutionDetails QryTodayStockExecutionDetailsGroup
        {
            get { return (QryTodayStockExecutionDetails)this.StaticFields[5]; }
            // This setter writes the slot directly, where the item properties call
            // SetStaticFieldValue.
            set { this.StaticFields[5] = value; }
        }

        /// <summary>
        /// Fills the tag list that all instances of this message type share, once, when the type is
        /// first used.
        /// </summary>
        static QryTodayStockExecutionANS()
        {
            // The lock on the static list's SyncRoot serializes this fill with any other code
            // locking the same root.
            lock (((ICollection)Component<QryTodayStockExecutionANS>.FieldTagNums).SyncRoot)
            {
                // Leaves a list that already has entries untouched, so the tags are not appended a
                // second time.
                if (Component<QryTodayStockExecutionANS>.FieldTagNums.Count == 0)
                {
                    // Base tags go first, so the message's own group tag follows all of them in
                    // the list.
                    Component<QryTodayStockExecutionANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<QryTodayStockExecutionANS>.FieldTagNums.AddRange(new List<ushort>
                    {
                        FieldNumbers.QryTodayStockExecutionDetails
                    });
                }
            }
        }

        public QryTodayStockExecutionANS()
            : base(MSGCODE)
        {
        }
        /// <summary>
        /// Returns a new, empty instance of this exact sealed type for the base class.
        /// </summary>
        protected override object NewObject()
        {
            return new QryTodayStockExecutionANS();
        }

        /// <summary>
        /// Repeating group whose items are QryTodayStockExecutionDetailsItem; its tag is the same
        /// FieldNumbers value the message lists for its group field.
        /// </summary>
        [DataContract(Namespace = "http://hts.example/Protocol")]
        public sealed class QryTodayStockExecutionDetails : Group<QryTodayStockExecutionDetails.QryTodayStockExecutionDetailsItem>
        {
            /// <summary>
            /// Read by the group constructor and by each item constructor, so the group and its
            /// items share one tag.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)FieldNumbers.QryTodayStockExecutionDetails;
            /// <summary>
            /// Creating an item while this type's static fields are set up runs the item's static
            /// constructor, no later than the first read of TAGNUM.
            /// </summary>
            private static QryTodayStockExecutionDetailsItem item = new QryTodayStockExecutionDetailsItem();
            public QryTodayStockExecutionDetails()
                : base(TAGNUM)
            {
            }
            protected override object NewObject()
            {
                return new QryTodayStockExecutionDetails();
            }
            /// <summary>
            /// One row of the group; the slot index, DataMember Order and tag-list position agree
            /// for all nine properties, KnockTime at 0 through OrigSerialNo at 8.
            /// </summary>
            [DataContract(Namespace = "http://hts.example/Protocol")]
            public sealed class QryTodayStockExecutionDetailsItem : GroupItem<QryTodayStockExecutionDetailsItem>
            {
                /// <summary>
                /// Fills the item's tag list and required-tag list, each only while empty, under
                /// the tag list's SyncRoot.
                /// </summary>
                static QryTodayStockExecutionDetailsItem()
                {
                    lock (((ICollection)FieldTagNums).SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            // The position of each tag here must stay in step with the slot index
                            // its property uses below.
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
                        // The required list is replaced, not appended to, and only while empty, so
                        // StkName is its one entry.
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
                /// Each getter casts its slot to the property's field type, so a slot holding
                /// another type makes the getter throw InvalidCastException.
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
                /// The item hands the group's TAGNUM to its base rather than a tag of its own.
                /// </summary>
                public QryTodayStockExecutionDetailsItem()
                    : base(QryTodayStockExecutionDetails.TAGNUM)
                {
                }
                protected override object NewObject()
                {
                    return new QryTodayStockExecutionDetailsItem();
                }
            }
        }
    }
}
