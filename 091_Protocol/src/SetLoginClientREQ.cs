/*
 * Defines request message 12027, carrying one SetLoginClientDetails group at slot 5 whose
 * SetLoginClientDetailsItem entries have fourteen fields. Through BranchId the item fields match
 * the OpenLoginClientREQ item. After that come AuthSign and a char UpdateFlag, with no
 * FirstLoginModifyPwdFlag and no nested account group. Static constructors fill each tag list once
 * under a lock. Each property reads and writes the StaticFields slot equal to its DataMember
 * Order.
 */
using System;
using System.Collections.Generic;
using QUABETRO;
using System.Runtime.Serialization;

namespace Protocol
{
    [DataContract(Namespace = "http://messaging.example/Protocol")]
    public sealed class SetLoginClientREQ : BusinessMessage<SetLoginClientREQ>
    {
        /// <summary>
        /// The answer type SetLoginClientANS uses the next code, 12028.
        /// </summary>
        public const uint MSGCODE = 12027;
        static SetLoginClientREQ()
        {
            // Base tags go in before this message's group tag, only while the list is empty and
            // under its lock.
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(BusinessMessage<SetLoginClientREQ>.GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16>
                    {
                        FieldNumbers.SetLoginClientDetails,
                    });
                }
            }
        }

        public SetLoginClientREQ() : base(MSGCODE)
        {
        }

        /// <summary>
        /// Returns a new request of this concrete type, with MSGCODE already applied by its
        /// constructor.
        /// </summary>
        protected override Object NewObject()
        {
            return new SetLoginClientREQ();
        }

        [DataMember(EmitDefaultValue = false, Order = 5)]
        public SetLoginClientDetails SetLoginClientDetailsGroup
        {
            get { return (SetLoginClientDetails) StaticFields[5]; }
            // The group is placed directly in slot 5; the item scalars below go through
            // SetStaticFieldValue instead.
            set { StaticFields[5] = value; }
        }


        /// <summary>
        /// Repeating group of SetLoginClientDetailsItem entries, identified by the
        /// SetLoginClientDetails tag.
        /// </summary>
        [DataContract(Namespace = "http://messaging.example/Protocol")]
        public sealed class SetLoginClientDetails : Group<SetLoginClientDetails.SetLoginClientDetailsItem>
        {
            /// <summary>
            /// Read by the group constructor and by each item constructor, so the group and its
            /// items carry one tag.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.SetLoginClientDetails;

            public SetLoginClientDetails() : base(TAGNUM)
            {
            }

            protected override Object NewObject()
            {
                return new SetLoginClientDetails();
            }

            /// <summary>
            /// Creating one item here runs the item's static constructor, which fills its
            /// fourteen-tag list.
            /// </summary>
            private static SetLoginClientDetailsItem item = new SetLoginClientDetailsItem();

            [DataContract(Namespace = "http://messaging.example/Protocol")]
            public sealed class SetLoginClientDetailsItem : GroupItem<SetLoginClientDetailsItem>
            {
                static SetLoginClientDetailsItem()
                {
                    // With no base tags, list position equals property slot: AuthCode is 0,
                    // AuthSign is 12 and UpdateFlag is 13. The list is filled once, under its
                    // lock, while empty.
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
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
                                FieldNumbers.AuthSign,
                                FieldNumbers.UpdateFlag,
                            });
                        }
                    }
                }

                /// <summary>
                /// Each property casts its slot to the declared field type when read and writes
                /// through SetStaticFieldValue. It is left out of serialized output while it holds
                /// its default value.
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
                /// AuthSign takes slot 12 here, one lower than in the open-login item, because no
                /// FirstLoginModifyPwdFlag precedes it.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 12)]
                public CharField AuthSign
                {
                    get { return (CharField) StaticFields[12]; }
                    set { SetStaticFieldValue(12, value); }
                }

                /// <summary>
                /// UpdateFlag, in the last slot, 13, is a CharField with no counterpart in the
                /// open-login item.
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 13)]
                public CharField UpdateFlag
                {
                    get { return (CharField) StaticFields[13]; }
                    set { SetStaticFieldValue(13, value); }
                }

                /// <summary>
                /// Uses the group's TAGNUM, so each item is built with the SetLoginClientDetails
                /// tag.
                /// </summary>
                public SetLoginClientDetailsItem() : base(SetLoginClientDetails.TAGNUM)
                {
                }

                /// <summary>
                /// Returns a new item of this concrete type.
                /// </summary>
                protected override Object NewObject()
                {
                    return new SetLoginClientDetailsItem();
                }
            }
        }
    }
}
