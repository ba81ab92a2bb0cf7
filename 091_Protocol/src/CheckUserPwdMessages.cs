/*
 * Defines request and answer message classes for account login, option exercise agreements and
 * credit stock queries, with each answer's code one more than its request's. Every class keeps its
 * values in StaticFields slots from its base class, and its properties read and write those slots
 * by index. Each class fills FieldTagNums once, in a static constructor, so the order of tags in
 * that list must agree with the slot indexes the properties use. Repeating records are built as a
 * Group subtype whose items are GroupItem subtypes, each item with its own tag list starting at
 * slot 0. The data contract attributes let DataContractSerializer write the same objects, leaving
 * out members that are still null.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol {
    #region CubicAccountLoginREQ
    /// <summary>
    /// Login request carrying a single AccountLoginGroup in slot 5; the data contract namespace
    /// sets the XML namespace its members are serialized under.
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class CubicAccountLoginREQ : BusinessMessage<CubicAccountLoginREQ> {

        /// <summary>
        /// Repeating group for the login request whose items are AccountLoginGroupItem records;
        /// both the group and its items are constructed with the TAGNUM declared below.
        /// </summary>
        [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class AccountLoginGroup : Group<AccountLoginGroup.AccountLoginGroupItem> {
            /// <summary>
            /// One login record holding an account id, a trade password and certificate data in
            /// slots 0 through 5.
            /// </summary>
            [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class AccountLoginGroupItem : GroupItem<AccountLoginGroupItem> {
                /// <summary>
                /// The runtime runs a static constructor at most once, before the type is first
                /// used. The Count check keeps the six tags from being appended again if the list
                /// already has entries, and the lock serializes that check-and-fill with any other
                /// code that locks the same SyncRoot.
                /// </summary>
                static AccountLoginGroupItem() {
                    lock (((ICollection)FieldTagNums).SyncRoot) {
                        if (FieldTagNums.Count == 0) {
                            // Each tag's position in this list is the slot its property uses:
                            // InternalAcctId is at position 0 and is read from StaticFields[0],
                            // and CertificateExtendText is at position 5 and uses slot 5. Adding
                            // or reordering a tag here means changing the matching property index
                            // as well.
                            FieldTagNums.AddRange(new List<ushort>{
                                FieldNumbers.InternalAcctId,
                                FieldNumbers.TradePwd,
                                FieldNumbers.CertificateType,
                                FieldNumbers.CertificatePwd,
                                FieldNumbers.CertificateText,
                                FieldNumbers.CertificateExtendText});
                        }
                    }
                }
                /// <summary>
                /// EmitDefaultValue false makes DataContractSerializer skip the member while it is
                /// null, so unset fields are left out of the output; Order sets the sequence in
                /// which members are written.
                /// </summary>
                [DataMember(Order = 0, EmitDefaultValue = false)]
                public Int64Field InternalAcctId {
                    // If slot 0 holds a field of another type, the cast throws
                    // InvalidCastException, so the slot's field type must stay Int64Field.
                    get { return (Int64Field)this.StaticFields[0]; }
                    // Scalar properties write through SetStaticFieldValue; the group properties on
                    // the messages assign the array slot directly instead.
                    set { SetStaticFieldValue(0, value); }
                }
                [DataMember(Order = 1, EmitDefaultValue = false)]
                public StringField TradePwd {
                    get { return (StringField)this.StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }
                [DataMember(Order = 2, EmitDefaultValue = false)]
                public Int16Field CertificateType {
                    get { return (Int16Field)this.StaticFields[2]; }
                    set { SetStaticFieldValue(2, value); }
                }
                [DataMember(Order = 3, EmitDefaultValue = false)]
                public StringField CertificatePwd {
                    get { return (StringField)this.StaticFields[3]; }
                    set { SetStaticFieldValue(3, value); }
                }
                [DataMember(Order = 4, EmitDefaultValue = false)]
                public StringField CertificateText {
                    get { return (StringField)this.StaticFields[4]; }
                    set { SetStaticFieldValue(4, value); }
                }
                [DataMember(Order = 5, EmitDefaultValue = false)]
                public StringField CertificateExtendText {
                    get { return (StringField)this.StaticFields[5]; }
                    set { SetStaticFieldValue(5, value); }
                }

                /// <summary>
                /// Items are constructed with the enclosing group's TAGNUM rather than with a tag
                /// of their own.
                /// </summary>
                public AccountLoginGroupItem()
                    : base(AccountLoginGroup.TAGNUM) {
                }

                /// <summary>
                /// Lets the generic base create a new, empty item of this concrete type.
                /// </summary>
                protected override object NewObject() {
                    return new AccountLoginGroupItem();
                }
            }

            /// <summary>
            /// The same FieldNumbers.AccountLoginGroup value is listed in the message's tag list,
            /// which ties this group to the message slot that holds it.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)FieldNumbers.AccountLoginGroup;
            /// <summary>
            /// Initializing this static field creates an item when the group type is initialized,
            /// which runs the item's static constructor at that point and fills the item's tag
            /// list.
            /// </summary>
            private static AccountLoginGroupItem item = new AccountLoginGroupItem();
            public AccountLoginGroup()
                : base(TAGNUM) {
            }
            protected override object NewObject() {
                return new AccountLoginGroup();
            }
        }

        /// <summary>
        /// Methcode of the method
        /// </summary>
        public const uint MSGCODE = 32081;

        /// <summary>
        /// The message's tag list puts the base tags from GetBaseFieldTags first and the single
        /// group tag after them. The property below reads the group from slot 5, so the group tag's
        /// position in this list has to match that index.
        /// </summary>
        static CubicAccountLoginREQ() {
            lock (((ICollection)FieldTagNums).SyncRoot) {
                if (FieldTagNums.Count == 0) {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort>{FieldNumbers.AccountLoginGroup});
                }
            }
        }

        /// <summary>
        /// Each instance passes MSGCODE 32081 to the base, so callers never set the message code
        /// themselves.
        /// </summary>
        public CubicAccountLoginREQ() : base(MSGCODE) { }
        protected override object NewObject() {
            return new CubicAccountLoginREQ();
        }

        /// <summary>
        /// Order 5 matches slot index 5, and because of EmitDefaultValue the group is left out of
        /// the serialized output while it is null.
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public AccountLoginGroup AccountLoginGroupGroup {
            get { return (AccountLoginGroup)this.StaticFields[5]; }
            // Assigns the slot directly instead of calling SetStaticFieldValue as the scalar
            // properties do.
            set { StaticFields[5] = value; }
        }

    }
    #endregion
    #region CubicAccountLoginANS
    /// <summary>
    /// Login answer with code 32082, one more than the request's 32081; its results come back as
    /// items of an AccountLoginANSGroup in slot 5.
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class CubicAccountLoginANS : BusinessMessage<CubicAccountLoginANS> {

        [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class AccountLoginANSGroup : Group<AccountLoginANSGroup.AccountLoginANSGroupItem> {
            [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class AccountLoginANSGroupItem : GroupItem<AccountLoginANSGroupItem> {
                /// <summary>
                /// Uses the same once-only, locked fill as the request item, here with the six
                /// answer tags.
                /// </summary>
                static AccountLoginANSGroupItem() {
                    lock (((ICollection)FieldTagNums).SyncRoot) {
                        if (FieldTagNums.Count == 0) {
                            // Slot order is InternalAcctId 0, ValidFlag 1, ErrMsg 2, SignFlag 3,
                            // ForwardURL 4 and ExtendAttribute 5, and each property below reads
                            // the index at its own position.
                            FieldTagNums.AddRange(new List<ushort>{
                                FieldNumbers.InternalAcctId,
                                FieldNumbers.ValidFlag,
                                FieldNumbers.ErrMsg,
                                FieldNumbers.SignFlag,
                                FieldNumbers.ForwardURL,
                                FieldNumbers.ExtendAttribute});
                        }
                    }
                }
                /// <summary>
                /// As in the request item, the account id is in slot 0, so both login item types
                /// read it from the same index.
                /// </summary>
                [DataMember(Order = 0, EmitDefaultValue = false)]
                public Int64Field InternalAcctId {
                    get { return (Int64Field)this.StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }
                [DataMember(Order = 1, EmitDefaultValue = false)]
                public CharField ValidFlag {
                    get { return (CharField)this.StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }
                [DataMember(Order = 2, EmitDefaultValue = false)]
                public StringField ErrMsg {
                    get { return (StringField)this.StaticFields[2]; }
                    set { SetStaticFieldValue(2, value); }
                }
                [DataMember(Order = 3, EmitDefaultValue = false)]
                public CharField SignFlag {
                    get { return (CharField)this.StaticFields[3]; }
                    set { SetStaticFieldValue(3, value); }
                }
                [DataMember(Order = 4, EmitDefaultValue = false)]
                public StringField ForwardURL {
                    get { return (StringField)this.StaticFields[4]; }
                    set { SetStaticFieldValue(4, value); }
                }
                [DataMember(Order = 5, EmitDefaultValue = false)]
                public StringField ExtendAttribute {
                    get { return (StringField)this.StaticFields[5]; }
                    set { SetStaticFieldValue(5, value); }
                }

                public AccountLoginANSGroupItem()
                    : base(AccountLoginANSGroup.TAGNUM) {
                }

                protected override object NewObject() {
                    return new AccountLoginANSGroupItem();
                }
            }

            public static readonly Tag TAGNUM = (Tag)FieldNumbers.AccountLoginANSGroup;
            /// <summary>
            /// As in the request group, constructing this item during type initialization runs
            /// AccountLoginANSGroupItem's static constructor.
            /// </summary>
            private static AccountLoginANSGroupItem item = new AccountLoginANSGroupItem();
            public AccountLoginANSGroup()
                : base(TAGNUM) {
            }
            protected override object NewObject() {
                return new AccountLoginANSGroup();
            }
        }

        /// <summary>
        /// Methcode of the method
        /// </summary>
        public const uint MSGCODE = 32082;

        /// <summary>
        /// Fills the answer's tag list with the base tags and then the AccountLoginANSGroup tag,
        /// which the property below reads from slot 5.
        /// </summary>
        static CubicAccountLoginANS() {
            lock (((ICollection)FieldTagNums).SyncRoot) {
                if (FieldTagNums.Count == 0) {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort>{FieldNumbers.AccountLoginANSGroup});
                }
            }
        }

        public CubicAccountLoginANS() : base(MSGCODE) { }
        protected override object NewObject() {
            return new CubicAccountLoginANS();
        }

        [DataMember(Order = 5, EmitDefaultValue = false)]
        public AccountLoginANSGroup AccountLoginANSGroupGroup {
            get { return (AccountLoginANSGroup)this.StaticFields[5]; }
            // Writes the slot directly, as the request's group property does.
            set { StaticFields[5] = value; }
        }

    }
    #endregion
    #region SetOptionExeAgreementREQ
    /// <summary>
    /// Option exercise agreement request that has flat fields instead of a group: eight scalar
    /// values follow the base tags in slots 5 through 12.
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class SetOptionExeAgreementREQ : BusinessMessage<SetOptionExeAgreementREQ> {

        /// <summary>
        /// Methcode of the method
        /// </summary>
        public const uint MSGCODE = 32083;

        static SetOptionExeAgreementREQ() {
            lock (((ICollection)FieldTagNums).SyncRoot) {
                if (FieldTagNums.Count == 0) {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // The tags map to slots in this order: ActionFlag 5, InternalAcctId 6,
                    // AppointNo 7, ExchID 8, StkID 9, StrategyId 10, ParValue 11 and OrderQty 12.
                    // A tag appended at the end would take slot 13 and would need a property
                    // reading index 13.
                    FieldTagNums.AddRange(new List<ushort>{
                        FieldNumbers.ActionFlag,
                        FieldNumbers.InternalAcctId,
                        FieldNumbers.AppointNo,
                        FieldNumbers.ExchID,
                        FieldNumbers.StkID,
                        FieldNumbers.StrategyId,
                        FieldNumbers.ParValue,
                        FieldNumbers.OrderQty
                    });
                }
            }
        }

        /// <summary>
        /// Request code 32083; the matching answer below uses 32084.
        /// </summary>
        public SetOptionExeAgreementREQ() : base(MSGCODE) { }
        protected override object NewObject() {
            return new SetOptionExeAgreementREQ();
        }

        /// <summary>
        /// 一签或者弃签
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public CharField ActionFlag {
            // Slot 5 has to hold a CharField because ActionFlag is the first tag after the base
            // ones; a different field type there makes this cast throw.
            get { return (CharField)this.StaticFields[5]; }
            set { SetStaticFieldValue(5, value); }
        }
        /// <summary>
        /// 内部帐户ID
        /// </summary>
        [DataMember(Order = 6, EmitDefaultValue = false)]
        public Int64Field InternalAcctId {
            // InternalAcctId is in slot 6 here but in slot 0 in the group items, so indexes are
            // specific to each class.
            get { return (Int64Field)this.StaticFields[6]; }
            set { SetStaticFieldValue(6, value); }
        }
        /// <summary>
        /// 指定单号
        /// </summary>
        [DataMember(Order = 7, EmitDefaultValue = false)]
        public StringField AppointNo {
            get { return (StringField)this.StaticFields[7]; }
            set { SetStaticFieldValue(7, value); }
        }
        /// <summary>
        /// 市场代码
        /// </summary>
        [DataMember(Order = 8, EmitDefaultValue = false)]
        public CharField ExchID {
            get { return (CharField)this.StaticFields[8]; }
            set { SetStaticFieldValue(8, value); }
        }
        /// <summary>
        /// 股票代码
        /// </summary>
        [DataMember(Order = 9, EmitDefaultValue = false)]
        public StringField StkID {
            get { return (StringField)this.StaticFields[9]; }
            set { SetStaticFieldValue(9, value); }
        }
        /// <summary>
        /// 期权策略代码
        /// </summary>
        [DataMember(Order = 10, EmitDefaultValue = false)]
        public StringField StrategyId {
            get { return (StringField)this.StaticFields[10]; }
            set { SetStaticFieldValue(10, value); }
        }
        /// <summary>
        /// 期权面值
        /// </summary>
        [DataMember(Order = 11, EmitDefaultValue = false)]
        public DoubleField ParValue {
            // ParValue is stored as a DoubleField, and OrderQty in the next slot is an Int64Field.
            get { return (DoubleField)this.StaticFields[11]; }
            set { SetStaticFieldValue(11, value); }
        }
        /// <summary>
        /// 期权单数量
        /// </summary>
        [DataMember(Order = 12, EmitDefaultValue = false)]
        public Int64Field OrderQty {
            // OrderQty is the last slot this message uses, index 12.
            get { return (Int64Field)this.StaticFields[12]; }
            set { SetStaticFieldValue(12, value); }
        }

    }
    #endregion
    #region SetOptionExeAgreementANS
    /// <summary>
    /// Answer with no fields of its own; its tag list holds only the base tags, so any content
    /// travels through members of the base class.
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class SetOptionExeAgreementANS : BusinessMessage<SetOptionExeAgreementANS> {

        /// <summary>
        /// Methcode of the method
        /// </summary>
        public const uint MSGCODE = 32084;

        static SetOptionExeAgreementANS() {
            lock (((ICollection)FieldTagNums).SyncRoot) {
                if (FieldTagNums.Count == 0) {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // Adding an empty list leaves the tag list identical to what GetBaseFieldTags
                    // returned.
                    FieldTagNums.AddRange(new List<ushort>{});
                }
            }
        }

        /// <summary>
        /// Answer code 32084 is 32083 plus one, following the same pairing as the login messages.
        /// </summary>
        public SetOptionExeAgreementANS() : base(MSGCODE) { }
        protected override object NewObject() {
            return new SetOptionExeAgreementANS();
        }


    }
    #endregion
    #region QryCreditStksREQ
    /// <summary>
    /// Credit stock query request with code 35001; it carries a group of account ids in slot 5.
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class QryCreditStksREQ : BusinessMessage<QryCreditStksREQ> {

        [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class CreditStksQryAcctGroup : Group<CreditStksQryAcctGroup.CreditStksQryAcctGroupItem> {
            /// <summary>
            /// Each item holds one internal account id in slot 0, so a query for several accounts
            /// carries one item per account.
            /// </summary>
            [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class CreditStksQryAcctGroupItem : GroupItem<CreditStksQryAcctGroupItem> {
                static CreditStksQryAcctGroupItem() {
                    lock (((ICollection)FieldTagNums).SyncRoot) {
                        if (FieldTagNums.Count == 0) {
                            // This list has a single tag, so index 0 is the only slot this item's
                            // properties use.
                            FieldTagNums.AddRange(new List<ushort>{
                                FieldNumbers.InternalAcctId});
                        }
                    }
                }
                [DataMember(Order = 0, EmitDefaultValue = false)]
                public Int64Field InternalAcctId {
                    get { return (Int64Field)this.StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }

                public CreditStksQryAcctGroupItem()
                    : base(CreditStksQryAcctGroup.TAGNUM) {
                }

                protected override object NewObject() {
                    return new CreditStksQryAcctGroupItem();
                }
            }

            public static readonly Tag TAGNUM = (Tag)FieldNumbers.CreditStksQryAcctGroup;
            /// <summary>
            /// Constructing this item during type initialization runs CreditStksQryAcctGroupItem's
            /// static constructor, which fills the one-tag list.
            /// </summary>
            private static CreditStksQryAcctGroupItem item = new CreditStksQryAcctGroupItem();
            public CreditStksQryAcctGroup()
                : base(TAGNUM) {
            }
            protected override object NewObject() {
                return new CreditStksQryAcctGroup();
            }
        }

        /// <summary>
        /// Methcode of the method
        /// </summary>
        public const uint MSGCODE = 35001;

        static QryCreditStksREQ() {
            lock (((ICollection)FieldTagNums).SyncRoot) {
                if (FieldTagNums.Count == 0) {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // The base tags come first and the group tag follows, matching the slot 5 read
                    // by CreditStksQryAcctGroupGroup.
                    FieldTagNums.AddRange(new List<ushort>{FieldNumbers.CreditStksQryAcctGroup});
                }
            }
        }

        public QryCreditStksREQ() : base(MSGCODE) { }
        protected override object NewObject() {
            return new QryCreditStksREQ();
        }

        /// <summary>
        /// The group sits in slot 5, as in the other messages that carry a group.
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public CreditStksQryAcctGroup CreditStksQryAcctGroupGroup {
            get { return (CreditStksQryAcctGroup)this.StaticFields[5]; }
            set { StaticFields[5] = value; }
        }

    }
    #endregion
    #region QryCreditStksANS
    /// <summary>
    /// Credit stock answer with code 35002, one more than the query's 35001; it returns per-stock
    /// records in a CreditStksGroup.
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class QryCreditStksANS : BusinessMessage<QryCreditStksANS> {

        [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class CreditStksGroup : Group<CreditStksGroup.CreditStksGroupItem> {
            [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class CreditStksGroupItem : GroupItem<CreditStksGroupItem> {
                /// <summary>
                /// Fills the eleven-tag list once under the lock, using the same pattern as the
                /// other items.
                /// </summary>
                static CreditStksGroupItem() {
                    lock (((ICollection)FieldTagNums).SyncRoot) {
                        if (FieldTagNums.Count == 0) {
                            // The tags are in slot order: ThirdSystemId 0, ExchID 1, StkID 2,
                            // StkName 3, InternalAcctId 4, followed by three flag and rate pairs
                            // at 5 and 6, 7 and 8, and 9 and 10.
                            FieldTagNums.AddRange(new List<ushort>{
                                FieldNumbers.ThirdSystemId,
                                FieldNumbers.ExchID,
                                FieldNumbers.StkID,
                                FieldNumbers.StkName,
                                FieldNumbers.InternalAcctId,
                                FieldNumbers.CreditCashFlag,
                                FieldNumbers.CreditCashMarginRate,
                                FieldNumbers.CreditShareFlag,
                                FieldNumbers.CreditShareMarginRate,
                                FieldNumbers.CreditAssureFlag,
                                FieldNumbers.CreditAssureRate});
                        }
                    }
                }
                /// <summary>
                /// In this item the account id is in slot 4, not slot 0 as in the login and query
                /// items, so indexes are not shared between item types.
                /// </summary>
                [DataMember(Order = 0, EmitDefaultValue = false)]
                public StringField ThirdSystemId {
                    get { return (StringField)this.StaticFields[0]; }
                    set { SetStaticFieldValue(0, value); }
                }
                [DataMember(Order = 1, EmitDefaultValue = false)]
                public CharField ExchID {
                    get { return (CharField)this.StaticFields[1]; }
                    set { SetStaticFieldValue(1, value); }
                }
                [DataMember(Order = 2, EmitDefaultValue = false)]
                public StringField StkID {
                    get { return (StringField)this.StaticFields[2]; }
                    set { SetStaticFieldValue(2, value); }
                }
                [DataMember(Order = 3, EmitDefaultValue = false)]
                public StringField StkName {
                    get { return (StringField)this.StaticFields[3]; }
                    set { SetStaticFieldValue(3, value); }
                }
                [DataMember(Order = 4, EmitDefaultValue = false)]
                public Int64Field InternalAcctId {
                    get { return (Int64Field)this.StaticFields[4]; }
                    set { SetStaticFieldValue(4, value); }
                }
                /// <summary>
                /// Each flag is an Int16Field, and its rate is a DoubleField at the next index; for
                /// example, CreditCashFlag is slot 5 and CreditCashMarginRate is slot 6.
                /// </summary>
                [DataMember(Order = 5, EmitDefaultValue = false)]
                public Int16Field CreditCashFlag {
                    get { return (Int16Field)this.StaticFields[5]; }
                    set { SetStaticFieldValue(5, value); }
                }
                [DataMember(Order = 6, EmitDefaultValue = false)]
                public DoubleField CreditCashMarginRate {
                    get { return (DoubleField)this.StaticFields[6]; }
                    set { SetStaticFieldValue(6, value); }
                }
                [DataMember(Order = 7, EmitDefaultValue = false)]
                public Int16Field CreditShareFlag {
                    get { return (Int16Field)this.StaticFields[7]; }
                    set { SetStaticFieldValue(7, value); }
                }
                [DataMember(Order = 8, EmitDefaultValue = false)]
                public DoubleField CreditShareMarginRate {
                    get { return (DoubleField)this.StaticFields[8]; }
                    set { SetStaticFieldValue(8, value); }
                }
                [DataMember(Order = 9, EmitDefaultValue = false)]
                public Int16Field CreditAssureFlag {
                    get { return (Int16Field)this.StaticFields[9]; }
                    set { SetStaticFieldValue(9, value); }
                }
                /// <summary>
                /// This is the last slot, index 10; a tag appended to the list would become slot
                /// 11.
                /// </summary>
                [DataMember(Order = 10, EmitDefaultValue = false)]
                public DoubleField CreditAssureRate {
                    get { return (DoubleField)this.StaticFields[10]; }
                    set { SetStaticFieldValue(10, value); }
                }

                /// <summary>
                /// Like the other items, this one is constructed with its enclosing group's TAGNUM.
                /// </summary>
                public CreditStksGroupItem()
                    : base(CreditStksGroup.TAGNUM) {
                }

                protected override object NewObject() {
                    return new CreditStksGroupItem();
                }
            }

            public static readonly Tag TAGNUM = (Tag)FieldNumbers.CreditStksGroup;
            /// <summary>
            /// Creating an item here runs CreditStksGroupItem's static constructor when the group
            /// type is initialized.
            /// </summary>
            private static CreditStksGroupItem item = new CreditStksGroupItem();
            public CreditStksGroup()
                : base(TAGNUM) {
            }
            protected override object NewObject() {
                return new CreditStksGroup();
            }
        }

        /// <summary>
        /// Methcode of the method
        /// </summary>
        public const uint MSGCODE = 35002;

        static QryCreditStksANS() {
            lock (((ICollection)FieldTagNums).SyncRoot) {
                if (FieldTagNums.Count == 0) {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // Adds the single CreditStksGroup tag after the base tags, in the position
                    // that CreditStksGroupGroup reads as slot 5.
                    FieldTagNums.AddRange(new List<ushort>{FieldNumbers.CreditStksGroup});
                }
            }
        }

        public QryCreditStksANS() : base(MSGCODE) { }
        protected override object NewObject() {
            return new QryCreditStksANS();
        }

        [DataMember(Order = 5, EmitDefaultValue = false)]
        public CreditStksGroup CreditStksGroupGroup {
            get { return (CreditStksGroup)this.StaticFields[5]; }
            // Assigns slot 5 directly rather than through SetStaticFieldValue, as the other group
            // properties do.
            set { StaticFields[5] = value; }
        }

    }
    #endregion
}
