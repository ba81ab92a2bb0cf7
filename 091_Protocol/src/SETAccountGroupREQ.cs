/*
 * Defines the request for code 30021, which sends an update flag, an account group id, a group
 * name, an account attribute and a repeating group of accounts. Each row pairs an internal account
 * id with a sequence number. Scalar fields sit in StaticFields slots 5 to 8 and the group in slot
 * 9, while row fields sit in slots 0 and 1. The message and row static constructors register their
 * tags once under a lock, and the group's static row instance triggers the row registration.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class SETAccountGroupREQ : BusinessMessage<SETAccountGroupREQ>
    {
        /// <summary>
        /// Request code; SETAccountGroupANS uses the next code, 30022.
        /// </summary>
        public const uint MSGCODE = 30021;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=5)] public QUABETRO.CharField UpdateFlag { get { return (CharField)this.StaticFields[5]; } set { this.SetStaticFieldValue(5, value); } }

        /// <summary>
        /// Both this request and SETAccountGroupANS carry AcctGroupId, but here it is in slot 6 and
        /// in the reply it is in slot 5.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=6)] public QUABETRO.Int64Field AcctGroupId { get { return (Int64Field)this.StaticFields[6]; } set { this.SetStaticFieldValue(6, value); } }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=7)] public QUABETRO.StringField GroupName { get { return (StringField)this.StaticFields[7]; } set { this.SetStaticFieldValue(7, value); } }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=8)] public QUABETRO.CharField AcctAttribute { get { return (CharField)this.StaticFields[8]; } set { this.SetStaticFieldValue(8, value); } }

        /// <summary>
        /// The group setter writes slot 9 directly instead of going through SetStaticFieldValue;
        /// the getter's cast needs a GroupAccount or null there.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=9)] public Protocol.SETAccountGroupREQ.GroupAccount GroupAccountGroup { get { return (Protocol.SETAccountGroupREQ.GroupAccount)this.StaticFields[9]; } set { this.StaticFields[9] = value; } }


        [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class GroupAccount : Group<GroupAccount.GroupAccountItem>
        {
            public static readonly Tag TAGNUM = FieldNumbers.GroupAccount;
            /// <summary>
            /// Building a row while the group type initializes runs the row static constructor, so
            /// the row tags are listed by then.
            /// </summary>
            private static GroupAccountItem item = new GroupAccountItem();

            public GroupAccount() : base(TAGNUM) { }
            protected override object NewObject() { return new GroupAccount(); }

            [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class GroupAccountItem : GroupItem<GroupAccountItem>
            {
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=0)] public QUABETRO.Int64Field InternalAcctId { get { return (Int64Field)this.StaticFields[0]; } set { this.SetStaticFieldValue(0, value); } }

                /// <summary>
                /// Slot 1 and Order 1 match the second entry, SequenceNo, in the row's tag list.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=1)] public QUABETRO.Int32Field SequenceNo { get { return (Int32Field)this.StaticFields[1]; } set { this.SetStaticFieldValue(1, value); } }


                static GroupAccountItem()
                {
                    lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
                    {
                        // Only an empty list is filled, so this code never appends the two row
                        // tags a second time.
                        if (FieldTagNums.Count == 0)
                        {
                            FieldTagNums.AddRange(new List<UInt16>
                            {
                                FieldNumbers.InternalAcctId,
                                FieldNumbers.SequenceNo
                            });
                        }
                    }
                }

                /// <summary>
                /// Rows take the group's tag, GroupAccount.TAGNUM, in place of a message code of
                /// their own.
                /// </summary>
                public GroupAccountItem() : base(GroupAccount.TAGNUM) { }
                protected override object NewObject() { return new GroupAccountItem(); }
            }
        }

        static SETAccountGroupREQ()
        {
            lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    // Base tags come first, then the five message tags in the same order as slots
                    // 5 to 9.
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16>
                    {
                        FieldNumbers.UpdateFlag,
                        FieldNumbers.AcctGroupId,
                        FieldNumbers.GroupName,
                        FieldNumbers.AcctAttribute,
                        FieldNumbers.GroupAccount
                    });
                }
            }
        }

        public SETAccountGroupREQ() : base(MSGCODE) { }
        protected override object NewObject() { return new SETAccountGroupREQ(); }
    }
}
