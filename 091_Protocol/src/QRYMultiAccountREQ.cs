/*
 * Defines the request for code 31005, which carries only a repeating group of accounts, each row
 * holding one internal account id. The message stores the group in slot 5 of StaticFields, and
 * each row stores its id in slot 0. The static constructors of the message and of the row class
 * each register their tags once. The group's static row instance makes sure the row tags are
 * registered once the group type is initialized.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class QRYMultiAccountREQ : BusinessMessage<QRYMultiAccountREQ>
    {
        public const uint MSGCODE = 31005;

        /// <summary>
        /// The setter puts the group straight into slot 5 without SetStaticFieldValue; the getter's
        /// cast throws if the slot holds anything other than an AccountInfoGroup or null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=5)] public Protocol.QRYMultiAccountREQ.AccountInfoGroup AccountInfoGroupGroup { get { return (Protocol.QRYMultiAccountREQ.AccountInfoGroup)this.StaticFields[5]; } set { this.StaticFields[5] = value; } }


        [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class AccountInfoGroup : Group<AccountInfoGroup.AccountInfoGroupItem>
        {
            public static readonly Tag TAGNUM = FieldNumbers.AccountInfoGroup;
            /// <summary>
            /// Constructing this row runs the row class's static constructor during group type
            /// initialization.
            /// </summary>
            private static AccountInfoGroupItem item = new AccountInfoGroupItem();

            public AccountInfoGroup() : base(TAGNUM) { }
            protected override object NewObject() { return new AccountInfoGroup(); }

            [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class AccountInfoGroupItem : GroupItem<AccountInfoGroupItem>
            {
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=0)] public QUABETRO.Int64Field InternalAcctId { get { return (Int64Field)this.StaticFields[0]; } set { this.SetStaticFieldValue(0, value); } }


                static AccountInfoGroupItem()
                {
                    lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            // A row lists one tag and no base tags, matching its single slot 0.
                            FieldTagNums.AddRange(new List<UInt16>
                            {
                                FieldNumbers.InternalAcctId
                            });
                        }
                    }
                }

                /// <summary>
                /// Each row is built with the group's tag, AccountInfoGroup.TAGNUM.
                /// </summary>
                public AccountInfoGroupItem() : base(AccountInfoGroup.TAGNUM) { }
                protected override object NewObject() { return new AccountInfoGroupItem(); }
            }
        }

        static QRYMultiAccountREQ()
        {
            lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    // The message's tag list is the base tags followed by the group tag alone.
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16>
                    {
                        FieldNumbers.AccountInfoGroup
                    });
                }
            }
        }

        public QRYMultiAccountREQ() : base(MSGCODE) { }
        protected override object NewObject() { return new QRYMultiAccountREQ(); }
    }
}
