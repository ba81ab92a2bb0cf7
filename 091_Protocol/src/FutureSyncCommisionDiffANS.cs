/*
 * Declares the message with code 35008, which holds one repeating group whose items each carry
 * twelve fields: an account id, exchange and stock ids, a fee type, a hedge flag, open/close,
 * close-today and delivery rates and fees, and a last-modify time. The message, the group and the
 * item type each register their tag numbers once per type, in a static list shared by all
 * instances. Values sit in the base StaticFields slots. Scalar properties cast a slot on read and
 * write through SetStaticFieldValue, while the group property stores the group object itself.
 * DataMember attributes give DataContractSerializer the same order and leave out members still at
 * their default.
 */
using QUABETRO;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Protocol
{
    /// <summary>
    /// Message FutureSyncCommisionDiffANS
    /// </summary>
    [DataContract(Namespace = @"http://hts.dorsanex.com/Protocol")]
    public sealed class FutureSyncCommisionDiffANS : BusinessMessage<FutureSyncCommisionDiffANS>
    {
        /// <summary>
        /// Message code of FutureSyncCommisionDiffANS
        /// </summary>
        public const uint MSGCODE = 35008U;
        /// <summary>
        /// Runs once before the type is first used and fills the tag list that every instance
        /// shares through Component&lt;FutureSyncCommisionDiffANS&gt;.
        /// </summary>
        static FutureSyncCommisionDiffANS()
        {
            // Locks on the list's SyncRoot through the non-generic ICollection interface, so other
            // code that locks the same root cannot work on the list while tags are appended.
            lock (((System.Collections.ICollection)Component<FutureSyncCommisionDiffANS>.FieldTagNums).SyncRoot)
            {
                // Tags are appended only while the list is still empty, so a list that is already
                // filled is left as it is and no tag appears twice.
                if (Component<FutureSyncCommisionDiffANS>.FieldTagNums.Count == 0)
                {
                    // Base tags are appended before the message's own tag, so the own tag always
                    // sits after every base tag in the list.
                    Component<FutureSyncCommisionDiffANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // The only own tag is the group's tag, the same FieldNumbers value the nested
                    // group casts into its TAGNUM.
                    Component<FutureSyncCommisionDiffANS>.FieldTagNums.AddRange(new List<ushort> {FieldNumbers.FutureSyncCommisionDiffInfo});
                }
            }
        }
        /// <summary>
        /// Construtor of FutureSyncCommisionDiffANS
        /// </summary>
        public FutureSyncCommisionDiffANS()
            : base(FutureSyncCommisionDiffANS.MSGCODE)
        {
        }
        /// <summary>
        /// Create new object
        /// </summary>
        /// <returns>New object</returns>
        protected override object NewObject()
        {
            // Gives the base class a fresh, empty instance of this sealed type; nothing is copied
            // from the current object.
            return new FutureSyncCommisionDiffANS();
        }
        /// <summary>
        /// Field FutureSyncCommisionDiffInfoGroup;
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public FutureSyncCommisionDiffANS.FutureSyncCommisionDiffInfo FutureSyncCommisionDiffInfoGroup
        {
            // Returns the object in slot 5 cast to the group class: an empty slot gives null, and
            // a slot holding another type makes the cast throw InvalidCastException.
            get { return (FutureSyncCommisionDiffANS.FutureSyncCommisionDiffInfo)this.StaticFields[5]; }
            // Unlike the scalar setters, this puts the group object itself in the slot, so later
            // changes made to that same group instance show through this message.
            set { this.StaticFields[5] = value; }
        }
        /// <summary>
        /// FutureSyncCommisionDiffInfo group of FutureSyncCommisionDiffANS
        /// </summary>
        [DataContract(Namespace = @"http://hts.dorsanex.com/Protocol")]
        public sealed class FutureSyncCommisionDiffInfo : Group<FutureSyncCommisionDiffInfo.FutureSyncCommisionDiffInfoItem>
        {
            public FutureSyncCommisionDiffInfo()
                : base(TAGNUM)
            {
            }

            /// <summary>
            /// Factory override that returns a new, empty group of this type.
            /// </summary>
            protected override object NewObject()
            {
                return new FutureSyncCommisionDiffInfo();
            }
            /// <summary>
            /// Hides the base TAGNUM with this group's tag. Static initializers run in textual
            /// order, so this value is set before the item field below is built, and the item
            /// constructor reads it.
            /// </summary>
            public new static readonly QUABETRO.Tag TAGNUM = (QUABETRO.Tag)FieldNumbers.FutureSyncCommisionDiffInfo;
            /// <summary>
            /// Building one item while the group type initialises also runs the item's static
            /// constructor, so the item tag list is filled by the time the group type is ready.
            /// </summary>
            private static FutureSyncCommisionDiffInfo.FutureSyncCommisionDiffInfoItem item = new FutureSyncCommisionDiffInfo.FutureSyncCommisionDiffInfoItem();
            /// <summary>
            /// FutureSyncCommisionDiffInfoItem item of FutureSyncCommisionDiffInfo
            /// </summary>
            [DataContract(Namespace = @"http://hts.dorsanex.com/Protocol")]
            public sealed class FutureSyncCommisionDiffInfoItem : GroupItem<FutureSyncCommisionDiffANS.FutureSyncCommisionDiffInfo.FutureSyncCommisionDiffInfoItem>
            {
                /// <summary>
                /// Fills the item's own shared tag list once, with the same lock and empty check
                /// the message uses; item tags are not preceded by base tags.
                /// </summary>
                static FutureSyncCommisionDiffInfoItem()
                {
                    lock (((System.Collections.ICollection)Component<FutureSyncCommisionDiffANS.FutureSyncCommisionDiffInfo.FutureSyncCommisionDiffInfoItem>.FieldTagNums).SyncRoot)
                    {
                        if (Component<FutureSyncCommisionDiffANS.FutureSyncCommisionDiffInfo.FutureSyncCommisionDiffInfoItem>.FieldTagNums.Count == 0)
                        {
                            // Each tag's position here matches the StaticFields index and the
                            // DataMember Order of its property below, from InternalAcctId at 0 to
                            // LastModifyTime at 11. Keep the list order and those indices in step
                            // when a field is added or moved.
                            Component<FutureSyncCommisionDiffANS.FutureSyncCommisionDiffInfo.FutureSyncCommisionDiffInfoItem>.FieldTagNums.AddRange(new List<ushort> {FieldNumbers.InternalAcctId, FieldNumbers.ExchID, FieldNumbers.StkID, FieldNumbers.FeeType, FieldNumbers.F_hedgeFlag, FieldNumbers.OpenCloseRate, FieldNumbers.OpenCloseFee, FieldNumbers.CloseTodayRate, FieldNumbers.CloseTodayFee, FieldNumbers.DeliveryRate, FieldNumbers.DeliveryFee, FieldNumbers.LastModifyTime});
                        }
                    }
                }
                /// <summary>
                /// Field InternalAcctId;
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 0)]
                public QUABETRO.Int64Field InternalAcctId
                {
                    get
                    {
                        // Casts slot 0 to Int64Field. The setter writes through
                        // SetStaticFieldValue<long>, and its type argument names the value type
                        // that goes with the field class.
                        return (QUABETRO.Int64Field)this.StaticFields[0];
                    }
                    set
                    {
                        this.SetStaticFieldValue<long>(0, value);
                    }
                }
                /// <summary>
                /// Field ExchID;
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 1)]
                public QUABETRO.CharField ExchID
                {
                    get
                    {
                        return (QUABETRO.CharField)this.StaticFields[1];
                    }
                    set
                    {
                        // A CharField slot is written with the char type argument.
                        this.SetStaticFieldValue<char>(1, value);
                    }
                }
                /// <summary>
                /// Field StkID;
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 2)]
                public QUABETRO.StringField StkID
                {
                    get
                    {
                        return (QUABETRO.StringField)this.StaticFields[2];
                    }
                    set
                    {
                        // StkID is a StringField at slot 2 here; in the other groups of this
                        // program it sits at 3 or at 1.
                        this.SetStaticFieldValue<string>(2, value);
                    }
                }
                /// <summary>
                /// Field FeeType;
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 3)]
                public QUABETRO.CharField FeeType
                {
                    get
                    {
                        return (QUABETRO.CharField)this.StaticFields[3];
                    }
                    set
                    {
                        this.SetStaticFieldValue<char>(3, value);
                    }
                }
                /// <summary>
                /// Field F_hedgeFlag;
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 4)]
                public QUABETRO.StringField F_hedgeFlag
                {
                    get
                    {
                        return (QUABETRO.StringField)this.StaticFields[4];
                    }
                    set
                    {
                        // F_hedgeFlag is a StringField, so it is written with the string type
                        // argument, unlike ExchID and FeeType, which use char.
                        this.SetStaticFieldValue<string>(4, value);
                    }
                }
                /// <summary>
                /// Field OpenCloseRate;
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 5)]
                public QUABETRO.DoubleField OpenCloseRate
                {
                    get
                    {
                        return (QUABETRO.DoubleField)this.StaticFields[5];
                    }
                    set
                    {
                        // The six rate and fee slots, 5 to 10, are all DoubleField and are written
                        // with the double type argument.
                        this.SetStaticFieldValue<double>(5, value);
                    }
                }
                /// <summary>
                /// Field OpenCloseFee;
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 6)]
                public QUABETRO.DoubleField OpenCloseFee
                {
                    get
                    {
                        return (QUABETRO.DoubleField)this.StaticFields[6];
                    }
                    set
                    {
                        this.SetStaticFieldValue<double>(6, value);
                    }
                }
                /// <summary>
                /// Field CloseTodayRate;
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 7)]
                public QUABETRO.DoubleField CloseTodayRate
                {
                    get
                    {
                        return (QUABETRO.DoubleField)this.StaticFields[7];
                    }
                    set
                    {
                        this.SetStaticFieldValue<double>(7, value);
                    }
                }
                /// <summary>
                /// Field CloseTodayFee;
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 8)]
                public QUABETRO.DoubleField CloseTodayFee
                {
                    get
                    {
                        return (QUABETRO.DoubleField)this.StaticFields[8];
                    }
                    set
                    {
                        this.SetStaticFieldValue<double>(8, value);
                    }
                }
                /// <summary>
                /// Field DeliveryRate;
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 9)]
                public QUABETRO.DoubleField DeliveryRate
                {
                    get
                    {
                        return (QUABETRO.DoubleField)this.StaticFields[9];
                    }
                    set
                    {
                        this.SetStaticFieldValue<double>(9, value);
                    }
                }
                /// <summary>
                /// Field DeliveryFee;
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 10)]
                public QUABETRO.DoubleField DeliveryFee
                {
                    get
                    {
                        return (QUABETRO.DoubleField)this.StaticFields[10];
                    }
                    set
                    {
                        this.SetStaticFieldValue<double>(10, value);
                    }
                }
                /// <summary>
                /// Field LastModifyTime;
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 11)]
                public QUABETRO.Int64Field LastModifyTime
                {
                    get
                    {
                        return (QUABETRO.Int64Field)this.StaticFields[11];
                    }
                    set
                    {
                        // LastModifyTime is kept as a long in slot 11, the last index this item
                        // uses.
                        this.SetStaticFieldValue<long>(11, value);
                    }
                }

                /// <summary>
                /// Each item is built with the enclosing group's TAGNUM, not with a tag of its own.
                /// </summary>
                public FutureSyncCommisionDiffInfoItem()
                    : base(FutureSyncCommisionDiffANS.FutureSyncCommisionDiffInfo.TAGNUM)
                {
                }

                protected override object NewObject()
                {
                    // Returns a new, empty item, in the same way the group and the message
                    // override NewObject.
                    return new FutureSyncCommisionDiffInfo.FutureSyncCommisionDiffInfoItem();
                }
            }
        }
    }
}
