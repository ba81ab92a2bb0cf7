/*
 * Defines the reply message for code 31002, which carries an internal account id and a repeating
 * group of bank account rows. Each row holds a bank id, a bank name, a bank account id and a
 * one-character pwdCheckFlag. Typed properties read and write numbered slots in StaticFields.
 * Static constructors on the message and on the row class each register the matching field tags
 * once, under a lock. Each row is built with the group's tag rather than a message code.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class QRYBankAccountANS : BusinessMessage<QRYBankAccountANS>
    {
        /// <summary>
        /// Message code for this reply, one above the code 31001 used by QRYBankAccountREQ.
        /// </summary>
        public const uint MSGCODE = 31002;

        /// <summary>
        /// Slot numbers for this message start at 5, and each one equals the DataMember Order; the
        /// static constructor appends the tags in the same order after the base tags, so keep slot,
        /// Order and tag list in step when adding a field.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=5)] public QUABETRO.Int64Field InternalAcctId { get { return (Int64Field)this.StaticFields[5]; } set { this.SetStaticFieldValue(5, value); } }

        /// <summary>
        /// Unlike the scalar fields, the setter stores the group straight into slot 6 instead of
        /// going through SetStaticFieldValue; the getter casts, so the slot must hold this group
        /// type or null, or the cast throws.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=6)] public Protocol.QRYBankAccountANS.GroupBankAccountANS GroupBankAccountANSGroup { get { return (Protocol.QRYBankAccountANS.GroupBankAccountANS)this.StaticFields[6]; } set { this.StaticFields[6] = value; } }


        [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class GroupBankAccountANS : Group<GroupBankAccountANS.GroupBankAccountANSItem>
        {
            public static readonly Tag TAGNUM = FieldNumbers.GroupBankAccountANS;
            /// <summary>
            /// Constructing a row here runs the row class's static constructor while the group type
            /// initializes, so the row tag list is already filled by then.
            /// </summary>
            private static GroupBankAccountANSItem item = new GroupBankAccountANSItem();

            public GroupBankAccountANS() : base(TAGNUM) { }
            protected override object NewObject() { return new GroupBankAccountANS(); }

            [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class GroupBankAccountANSItem : GroupItem<GroupBankAccountANSItem>
            {
                /// <summary>
                /// Row slots start at 0 because the row's static constructor adds no base tags
                /// ahead of its own four.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=0)] public QUABETRO.StringField BankID { get { return (StringField)this.StaticFields[0]; } set { this.SetStaticFieldValue(0, value); } }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=1)] public QUABETRO.StringField BankName { get { return (StringField)this.StaticFields[1]; } set { this.SetStaticFieldValue(1, value); } }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=2)] public QUABETRO.StringField BankAcctID { get { return (StringField)this.StaticFields[2]; } set { this.SetStaticFieldValue(2, value); } }

                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=3)] public QUABETRO.CharField pwdCheckFlag { get { return (CharField)this.StaticFields[3]; } set { this.SetStaticFieldValue(3, value); } }


                static GroupBankAccountANSItem()
                {
                    // Locking the list's SyncRoot and checking that it is empty means the tags are
                    // added only once, even if the list was already filled by another path.
                    lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            FieldTagNums.AddRange(new List<UInt16>
                            {
                                FieldNumbers.BankID,
                                FieldNumbers.BankName,
                                FieldNumbers.BankAcctID,
                                FieldNumbers.pwdCheckFlag
                            });
                        }
                    }
                }

                /// <summary>
                /// Rows carry the group's tag rather than a message code of their own.
                /// </summary>
                public GroupBankAccountANSItem() : base(GroupBankAccountANS.TAGNUM) { }
                protected override object NewObject() { return new GroupBankAccountANSItem(); }
            }
        }

        static QRYBankAccountANS()
        {
            lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    // Base tags come first, then this message's two tags follow in slot order.
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16>
                    {
                        FieldNumbers.InternalAcctId,
                        FieldNumbers.GroupBankAccountANS
                    });
                }
            }
        }

        public QRYBankAccountANS() : base(MSGCODE) { }
        protected override object NewObject() { return new QRYBankAccountANS(); }
    }
}
