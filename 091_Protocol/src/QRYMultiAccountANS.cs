/*
 * Defines answer message 31006, which has three levels. The message holds one MultiAccount group
 * in slot 5, each MultiAccountItem in that group holds thirteen values for one account plus a
 * MultiRegistration group, and each MultiRegistrationItem holds an exchange ID and a registration
 * ID. Every level has a static constructor that fills its tag list once under its SyncRoot lock,
 * and its properties index StaticFields by each tag's position in that list. Items are tied to
 * their group by passing the group's TAGNUM to the base constructor.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// Answer 31006 to QRYMultiAccountREQ: one item of real-time figures per account, with its registrations.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class QRYMultiAccountANS : BusinessMessage<QRYMultiAccountANS>
    {
        public const uint MSGCODE = 31006;

        /// <summary>
        /// Holds the whole group object; the setter assigns the slot directly, as the other
        /// group-valued property in this message does.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=5)] public QRYMultiAccountANS.MultiAccount MultiAccountGroup { get { return (QRYMultiAccountANS.MultiAccount)this.StaticFields[5]; } set { this.StaticFields[5] = value; } }

        /// <summary>
        /// A repeating group whose items each describe one account; its tag is
        /// FieldNumbers.MultiAccount, the single tag the message adds after its base tags.
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class MultiAccount : Group<MultiAccount.MultiAccountItem>
        {
            /// <summary>
            /// Converted from the field number to a Tag; the group constructor and every
            /// MultiAccountItem constructor pass this value, which links the items to this group.
            /// </summary>
            public static readonly Tag TAGNUM = FieldNumbers.MultiAccount;
            private static MultiAccountItem item = new MultiAccountItem();

            public MultiAccount() : base(TAGNUM) { }
            /// <summary>
            /// Gives the base class a new empty group of this exact type.
            /// </summary>
            protected override object NewObject() { return new MultiAccount(); }

            [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class MultiAccountItem : GroupItem<MultiAccountItem>
            {
                /// <summary>
                /// Item slots start at 0 because MultiAccountItem's tag list has no base tags; each
                /// index must equal the tag's position in the list built below, e.g. InternalAcctId
                /// is the second tag, so it reads slot 1.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=0)] public QUABETRO.Int64Field LastModifyTime { get { return (Int64Field)this.StaticFields[0]; } set { this.SetStaticFieldValue(0, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=1)] public QUABETRO.Int64Field InternalAcctId { get { return (Int64Field)this.StaticFields[1]; } set { this.SetStaticFieldValue(1, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=2)] public QUABETRO.DoubleField CurrentAmt { get { return (DoubleField)this.StaticFields[2]; } set { this.SetStaticFieldValue(2, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=3)] public QUABETRO.DoubleField YdMarginUsedAmt { get { return (DoubleField)this.StaticFields[3]; } set { this.SetStaticFieldValue(3, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=4)] public QUABETRO.DoubleField UsableAmt { get { return (DoubleField)this.StaticFields[4]; } set { this.SetStaticFieldValue(4, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=5)] public QUABETRO.DoubleField TradeFrozenAmt { get { return (DoubleField)this.StaticFields[5]; } set { this.SetStaticFieldValue(5, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=6)] public QUABETRO.DoubleField NeedSettleAmt { get { return (DoubleField)this.StaticFields[6]; } set { this.SetStaticFieldValue(6, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=7)] public QUABETRO.DoubleField RepoAmt { get { return (DoubleField)this.StaticFields[7]; } set { this.SetStaticFieldValue(7, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=8)] public QUABETRO.DoubleField PremiumAmt { get { return (DoubleField)this.StaticFields[8]; } set { this.SetStaticFieldValue(8, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=9)] public QUABETRO.DoubleField T2ExtraUsableAmt { get { return (DoubleField)this.StaticFields[9]; } set { this.SetStaticFieldValue(9, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=10)] public QUABETRO.DoubleField ClosePNL { get { return (DoubleField)this.StaticFields[10]; } set { this.SetStaticFieldValue(10, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=11)] public QUABETRO.DoubleField MarginUsedAmt { get { return (DoubleField)this.StaticFields[11]; } set { this.SetStaticFieldValue(11, value); } }
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=12)] public QUABETRO.DoubleField RealRiskDegree { get { return (DoubleField)this.StaticFields[12]; } set { this.SetStaticFieldValue(12, value); } }
                /// <summary>
                /// Slot 13 belongs to the last tag, FieldNumbers.MultiRegistration, so the nested
                /// registrations follow the thirteen single values.
                /// </summary>
                [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=13)] public QRYMultiAccountANS.MultiAccount.MultiAccountItem.MultiRegistration MultiRegistrationGroup { get { return (QRYMultiAccountANS.MultiAccount.MultiAccountItem.MultiRegistration)this.StaticFields[13]; } set { this.StaticFields[13] = value; } }

                /// <summary>
                /// Nested group of the exchange registrations of the enclosing account item, tagged
                /// FieldNumbers.MultiRegistration.
                /// </summary>
                [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.com/Protocol")]
                public sealed class MultiRegistration : Group<MultiRegistration.MultiRegistrationItem>
                {
                    public static readonly Tag TAGNUM = FieldNumbers.MultiRegistration;
                    private static MultiRegistrationItem item = new MultiRegistrationItem();

                    public MultiRegistration() : base(TAGNUM) { }
                    protected override object NewObject() { return new MultiRegistration(); }

                    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.com/Protocol")]
                    public sealed class MultiRegistrationItem : GroupItem<MultiRegistrationItem>
                    {
                        /// <summary>
                        /// ExchID is a single character field and RegID is a string, in slots 0 and
                        /// 1, matching the two tags added below.
                        /// </summary>
                        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=0)] public QUABETRO.CharField ExchID { get { return (CharField)this.StaticFields[0]; } set { this.SetStaticFieldValue(0, value); } }
                        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false,Order=1)] public QUABETRO.StringField RegID { get { return (StringField)this.StaticFields[1]; } set { this.SetStaticFieldValue(1, value); } }

                        /// <summary>
                        /// The Count check under the lock fills the list only while it is empty, so
                        /// the two tags are never added twice.
                        /// </summary>
                        static MultiRegistrationItem()
                        {
                            lock (FieldTagNums.SyncRoot)
                            {
                                if (FieldTagNums.Count == 0)
                                {
                                    FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.ExchID, FieldNumbers.RegID });
                                }
                            }
                        }

                        /// <summary>
                        /// Passes the parent group's tag rather than one of its own, so each
                        /// registration item is identified by the MultiRegistration tag.
                        /// </summary>
                        public MultiRegistrationItem() : base(MultiRegistration.TAGNUM) { }
                        protected override object NewObject() { return new MultiRegistrationItem(); }
                    }
                }

                /// <summary>
                /// Lists fourteen tags in slot order 0 to 13; a new field's tag belongs at the end
                /// with its property on slot 14, because inserting a tag in the middle would move
                /// every later field to another slot.
                /// </summary>
                static MultiAccountItem()
                {
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.LastModifyTime, FieldNumbers.InternalAcctId, FieldNumbers.CurrentAmt, FieldNumbers.YdMarginUsedAmt, FieldNumbers.UsableAmt, FieldNumbers.TradeFrozenAmt, FieldNumbers.NeedSettleAmt, FieldNumbers.RepoAmt, FieldNumbers.PremiumAmt, FieldNumbers.T2ExtraUsableAmt, FieldNumbers.ClosePNL, FieldNumbers.MarginUsedAmt, FieldNumbers.RealRiskDegree, FieldNumbers.MultiRegistration });
                        }
                    }
                }

                /// <summary>
                /// Passes MultiAccount.TAGNUM, so account items belong to the MultiAccount group.
                /// </summary>
                public MultiAccountItem() : base(MultiAccount.TAGNUM) { }
                protected override object NewObject() { return new MultiAccountItem(); }
            }
        }

        /// <summary>
        /// Adds the base tags first, in slots 0 to 4, then the group tag, which lands in slot 5,
        /// where MultiAccountGroup reads it.
        /// </summary>
        static QRYMultiAccountANS()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16> { FieldNumbers.MultiAccount });
                }
            }
        }

        /// <summary>
        /// MSGCODE 31006 goes to the base constructor, so every new answer carries its message
        /// code.
        /// </summary>
        public QRYMultiAccountANS() : base(MSGCODE) { }
        protected override object NewObject() { return new QRYMultiAccountANS(); }
    }
}
