/*
 * Defines request message 12025, whose one own field is the OpenLoginClientDetails group at slot
 * 5. That group holds OpenLoginClientDetailsItem entries with fifteen fields. The last of these is
 * a nested AcctInfo group of AcctInfoItem entries with seven fields. Each message, item and nested
 * item fills its tag list in a static constructor, once and under a lock. Each property maps its
 * DataMember Order to the StaticFields slot of the same number. In the item classes, that number
 * is also the tag's position in the list, and items are built with their group's TAGNUM.
 */
using System;
using System.Collections.Generic;
using QUABETRO;
using System.Runtime.Serialization;

namespace Protocol
{
    [DataContract(Namespace = "http://messaging.example/Protocol")]
    public sealed class OpenLoginClientREQ : BusinessMessage<OpenLoginClientREQ>
    {
        /// <summary>
        /// The answer type OpenLoginClientANS uses the next code, 12026.
        /// </summary>
        public const uint MSGCODE = 12025;
        static OpenLoginClientREQ()
        {
            // Base tags go in before this message's group tag, under the list's lock and only
            // while the list is still empty, so the list is filled a single time.
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(BusinessMessage<OpenLoginClientREQ>.GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16>
                    {
                        FieldNumbers.OpenLoginClientDetails,
                    });
                }
            }
        }

        public OpenLoginClientREQ() : base(MSGCODE)
        {
        }

        /// <summary>
        /// Returns a new request whose constructor has already applied MSGCODE, so NewObject
        /// produces this concrete type.
        /// </summary>
        protected override Object NewObject()
        {
            return new OpenLoginClientREQ();
        }

        /// <summary>
        /// EmitDefaultValue is false, so the group is left out of serialized output while it holds
        /// its default value, such as null.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public OpenLoginClientDetails OpenLoginClientDetailsGroup
        {
            get { return (OpenLoginClientDetails) StaticFields[5]; }
            // The group object is stored directly in slot 5, without SetStaticFieldValue, unlike
            // the string and char fields of the items below.
            set { StaticFields[5] = value; }
        }


        /// <summary>
        /// Repeating group of OpenLoginClientDetailsItem entries, identified by the
        /// OpenLoginClientDetails tag that each item also passes to its own base constructor.
        /// </summary>
        [DataContract(Namespace = "http://messaging.example/Protocol")]
        public sealed class OpenLoginClientDetails : Group<OpenLoginClientDetails.OpenLoginClientDetailsItem>
        {
            /// <summary>
            /// Static and readonly, so the group constructor and each item constructor read the
            /// same tag value.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.OpenLoginClientDetails;

            public OpenLoginClientDetails() : base(TAGNUM)
            {
            }

            /// <summary>
            /// Returns a new group of this concrete type, built with TAGNUM.
            /// </summary>
            protected override Object NewObject()
            {
                return new OpenLoginClientDetails();
            }

            /// <summary>
            /// Its initializer builds one item, which runs the item class's static constructor and
            /// fills the item tag list before this field holds a value.
            /// </summary>
            private static OpenLoginClientDetailsItem item = new OpenLoginClientDetailsItem();

            /// <summary>
            /// One entry of the group, with its fifteen fields held at slots 0 to 14.
            /// </summary>
            [DataContract(Namespace = "http://messaging.example/Protocol")]
            public sealed class OpenLoginClientDetailsItem : GroupItem<OpenLoginClientDetailsItem>
            {
                static OpenLoginClientDetailsItem()
                {
                    // Unlike the message, the item adds no base tags. The first tag therefore sits
                    // at position 0 and lines up with AuthCode at slot 0. The list is filled once,
                    // under its lock, while empty.
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            // Listed in the same order as the properties' slot numbers, from
                            // AuthCode at 0 to AcctInfo at 14; keep both in step when adding or
                            // moving a field.
                            FieldTagNums.AddRange(new List<UInt16>
                            {
                                FieldNumbers.AuthCode,
                                FieldNumbers.LoginID,
                                FieldNumbers.LoginPwd,
                                FieldNumbers.LoginName,
                                FieldNumbers.Email,
                                FieldNumbers.MobilePhone,
                                FieldNumbers.Telephone,
                                FieldNumbers.Address,
                                FieldNumbers.LoginQuestion,
                                FieldNumbers.LoginAnswer,
                                FieldNumbers.PreReserveMsg,
                                FieldNumbers.BranchId,
                                FieldNumbers.FirstLoginModifyPwdFlag,
                                FieldNumbers.AuthSign,
                                FieldNumbers.AcctInfo,
                            });
                        }
                    }
                }

                /// <summary>
                /// Each scalar property casts its slot to the declared field type on read and
                /// writes through SetStaticFieldValue. An unset field is left out of serialized
                /// output.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 0)]
                public StringField AuthCode
                {
                    get { return (StringField) StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 1)]
                public StringField LoginID
                {
                    get { return (StringField) StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 2)]
                public StringField LoginPwd
                {
                    get { return (StringField) StaticFields[2]; }
                    set { SetStaticFieldValue(2, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 3)]
                public StringField LoginName
                {
                    get { return (StringField) StaticFields[3]; }
                    set { SetStaticFieldValue(3, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 4)]
                public StringField Email
                {
                    get { return (StringField) StaticFields[4]; }
                    set { SetStaticFieldValue(4, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 5)]
                public StringField MobilePhone
                {
                    get { return (StringField) StaticFields[5]; }
                    set { SetStaticFieldValue(5, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 6)]
                public StringField Telephone
                {
                    get { return (StringField) StaticFields[6]; }
                    set { SetStaticFieldValue(6, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 7)]
                public StringField Address
                {
                    get { return (StringField) StaticFields[7]; }
                    set { SetStaticFieldValue(7, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 8)]
                public StringField LoginQuestion
                {
                    get { return (StringField) StaticFields[8]; }
                    set { SetStaticFieldValue(8, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 9)]
                public StringField LoginAnswer
                {
                    get { return (StringField) StaticFields[9]; }
                    set { SetStaticFieldValue(9, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 10)]
                public StringField PreReserveMsg
                {
                    get { return (StringField) StaticFields[10]; }
                    set { SetStaticFieldValue(10, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 11)]
                public StringField BranchId
                {
                    get { return (StringField) StaticFields[11]; }
                    set { SetStaticFieldValue(11, value); }
                }

                /// <summary>
                /// FirstLoginModifyPwdFlag and AuthSign are the CharField values, at slots 12 and
                /// 13; the earlier slots all hold strings.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 12)]
                public CharField FirstLoginModifyPwdFlag
                {
                    get { return (CharField) StaticFields[12]; }
                    set { SetStaticFieldValue(12, value); }
                }

                [DataMember(EmitDefaultValue = false, Order = 13)]
                public CharField AuthSign
                {
                    get { return (CharField) StaticFields[13]; }
                    set { SetStaticFieldValue(13, value); }
                }

                /// <summary>
                /// The nested AcctInfo group sits at slot 14, the last tag in the item's list. Like
                /// the message-level group, it is assigned straight into its slot.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 14)]
                public AcctInfo AcctInfoGroup
                {
                    get { return (AcctInfo) StaticFields[14]; }
                    set { StaticFields[14] = value; }
                }

                /// <summary>
                /// Passes the group's TAGNUM rather than a tag of its own, so each item is built
                /// with the OpenLoginClientDetails tag.
                /// </summary>
                public OpenLoginClientDetailsItem() : base(OpenLoginClientDetails.TAGNUM)
                {
                }

                /// <summary>
                /// Returns a new item of this concrete type.
                /// </summary>
                protected override Object NewObject()
                {
                    return new OpenLoginClientDetailsItem();
                }

                /// <summary>
                /// Nested repeating group of AcctInfoItem entries inside one details item, keyed by
                /// the AcctInfo tag.
                /// </summary>
                [DataContract(Namespace = "http://messaging.example/Protocol")]
                public sealed class AcctInfo : Group<AcctInfo.AcctInfoItem>
                {
                    /// <summary>
                    /// Shared by the group constructor and by each AcctInfoItem constructor.
                    /// </summary>
                    public static readonly Tag TAGNUM = FieldNumbers.AcctInfo;

                    public AcctInfo() : base(TAGNUM)
                    {
                    }

                    protected override Object NewObject()
                    {
                        return new AcctInfo();
                    }

                    /// <summary>
                    /// Building one AcctInfoItem here runs that class's static constructor, which
                    /// fills its seven-tag list.
                    /// </summary>
                    private static AcctInfoItem item = new AcctInfoItem();

                    /// <summary>
                    /// One entry of the nested group, with seven fields at slots 0 to 6: four
                    /// strings, a char, a 32-bit field and a 64-bit field.
                    /// </summary>
                    [DataContract(Namespace = "http://messaging.example/Protocol")]
                    public sealed class AcctInfoItem : GroupItem<AcctInfoItem>
                    {
                        static AcctInfoItem()
                        {
                            // Filled once under the list's lock while it is empty. With no base
                            // tags, AcctID at position 0 matches slot 0 and AttachInternalAcctId
                            // at 6 matches slot 6.
                            lock (FieldTagNums.SyncRoot)
                            {
                                if (FieldTagNums.Count == 0)
                                {
                                    FieldTagNums.AddRange(new List<UInt16>
                                    {
                                        FieldNumbers.AcctID,
                                        FieldNumbers.CurrencyID,
                                        FieldNumbers.ThirdSystemId,
                                        FieldNumbers.AcctAttribute,
                                        FieldNumbers.AcctName,
                                        FieldNumbers.SequenceNo,
                                        FieldNumbers.AttachInternalAcctId,
                                    });
                                }
                            }
                        }

                        [DataMember(EmitDefaultValue = false, Order = 0)]
                        public StringField AcctID
                        {
                            get { return (StringField) StaticFields[0]; }
                            set { SetStaticFieldValue(0, value); }
                        }

                        [DataMember(EmitDefaultValue = false, Order = 1)]
                        public StringField CurrencyID
                        {
                            get { return (StringField) StaticFields[1]; }
                            set { SetStaticFieldValue(1, value); }
                        }

                        [DataMember(EmitDefaultValue = false, Order = 2)]
                        public StringField ThirdSystemId
                        {
                            get { return (StringField) StaticFields[2]; }
                            set { SetStaticFieldValue(2, value); }
                        }

                        [DataMember(EmitDefaultValue = false, Order = 3)]
                        public CharField AcctAttribute
                        {
                            get { return (CharField) StaticFields[3]; }
                            set { SetStaticFieldValue(3, value); }
                        }

                        [DataMember(EmitDefaultValue = false, Order = 4)]
                        public StringField AcctName
                        {
                            get { return (StringField) StaticFields[4]; }
                            set { SetStaticFieldValue(4, value); }
                        }

                        /// <summary>
                        /// SequenceNo and AttachInternalAcctId are the only numeric fields here: an
                        /// Int32Field at slot 5 and an Int64Field at slot 6.
                        /// </summary>
                        [DataMember(EmitDefaultValue = false, Order = 5)]
                        public Int32Field SequenceNo
                        {
                            get { return (Int32Field) StaticFields[5]; }
                            set { SetStaticFieldValue(5, value); }
                        }

                        [DataMember(EmitDefaultValue = false, Order = 6)]
                        public Int64Field AttachInternalAcctId
                        {
                            get { return (Int64Field) StaticFields[6]; }
                            set { SetStaticFieldValue(6, value); }
                        }

                        /// <summary>
                        /// Tagged with AcctInfo.TAGNUM, the nested group's tag, not the outer
                        /// details tag.
                        /// </summary>
                        public AcctInfoItem() : base(AcctInfo.TAGNUM)
                        {
                        }

                        /// <summary>
                        /// Returns a new AcctInfoItem of this concrete type.
                        /// </summary>
                        protected override Object NewObject()
                        {
                            return new AcctInfoItem();
                        }
                    }
                }
            }
        }
    }
}
