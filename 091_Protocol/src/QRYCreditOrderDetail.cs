/*
 * Defines the request and answer messages of a credit contract history query. The request carries
 * an account id, a begin and end date, a credit flag and a query type in slots 5 to 9. The answer
 * carries a single repeating group in slot 5, and each item of that group holds 31 fields.
 * Messages register the base tags before their own, while the group item registers only its own
 * tags and numbers its slots from 0. In every class here, a property's slot index and its
 * DataMember Order are the same number.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    using FieldNum = System.UInt16;
    using elem = System.UInt16;
    using MsgType = System.UInt32;
    using GroupType = QUABETRO.Tag;
    using FieldType = QUABETRO.Tag;

    /// <summary>
    /// 查询融资融券历史合约明细
    /// </summary>
    [DataContractAttribute(Namespace = "http://hts.example/Protocol")]
    public sealed class QRYCreditOrderDetailREQ : BusinessMessage<QRYCreditOrderDetailREQ>
    {
        /// <summary>
        /// The request uses 72001 and the answer below uses 72002.
        /// </summary>
        public const MsgType MSGCODE = 72001;

        static QRYCreditOrderDetailREQ()
        {
            // The cast is needed because List<T> implements SyncRoot explicitly for ICollection;
            // holding the lock keeps concurrent appends out while the list is filled.
            lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
            {
                // An already filled list is skipped, so the base and own tags are appended only
                // once.
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // Five own tags in this order; the properties map them to slots 5 to 9, from
                    // InternalAcctId at 5 through QueryType at 9.
                    FieldTagNums.AddRange(new List<FieldNum>()
				    {
                        FieldNumbers.InternalAcctId,
                        FieldNumbers.BeginDate,
                        FieldNumbers.EndDate,
                        FieldNumbers.CreditFlag,
                        FieldNumbers.QueryType
				    });
                }
            }
        }

        /// <summary>
        /// The message code goes to the base constructor, so every new instance carries 72001.
        /// </summary>
        public QRYCreditOrderDetailREQ() : base(MSGCODE) { }

        /// <summary>
        /// Lets the generic base create a new instance of this exact type rather than of the base.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYCreditOrderDetailREQ();
        }
        #region 字段定义 StaticFields

        #region 字段 静态分配/地址为5-99 InternalAcctId

        [DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public Int64Field InternalAcctId
        {
            // The getter casts slot 5 to Int64Field and throws if the slot holds another kind of
            // field; the setter writes the same slot.
            get { return (Int64Field)this.StaticFields[5]; }
            set { this.SetStaticFieldValue<Int64>(5, value); }
        }

        #endregion

        #region 字段 静态分配/地址为5-99 BeginDate

        [DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
        public Int64Field BeginDate
        {
            // BeginDate uses slot 6 and is held as a 64-bit integer, like EndDate in slot 7.
            get { return (Int64Field)this.StaticFields[6]; }
            set { this.SetStaticFieldValue<Int64>(6, value); }
        }

        #endregion

        #region 字段 静态分配/地址为5-99 EndDate

        [DataMemberAttribute(EmitDefaultValue = false, Order = 7)]
        public Int64Field EndDate
        {
            get { return (Int64Field)this.StaticFields[7]; }
            set { this.SetStaticFieldValue<Int64>(7, value); }
        }

        #endregion

        #region 字段 静态分配/地址为5-99 CreditFlag

        [DataMemberAttribute(EmitDefaultValue = false, Order = 8)]
        public Int16Field CreditFlag
        {
            // CreditFlag is a 16-bit integer field, so the setter's type argument is Int16 to
            // match the Int16Field cast in the getter.
            get { return (Int16Field)this.StaticFields[8]; }
            set { this.SetStaticFieldValue<Int16>(8, value); }
        }

        #endregion

        #region 字段 静态分配/地址为5-99 QueryType

        [DataMemberAttribute(EmitDefaultValue = false, Order = 9)]
        public CharField QueryType
        {
            // QueryType is a single character in slot 9, the last of the request's slots.
            get { return (CharField)this.StaticFields[9]; }
            set { this.SetStaticFieldValue<char>(9, value); }
        }

        #endregion

        #endregion
    }



    /// <summary>
    /// 查询融资融券历史合约明细
    /// </summary>
    [DataContractAttribute(Namespace = "http://hts.example/Protocol")]
    public sealed class QRYCreditOrderDetailANS : BusinessMessage<QRYCreditOrderDetailANS>
    {
        /// <summary>
        /// Answer code, one above the request's 72001.
        /// </summary>
        public const MsgType MSGCODE = 72002;

        static QRYCreditOrderDetailANS()
        {
            lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // The group is the answer's only own tag, and its rows are reached through the
                    // property in slot 5.
                    FieldTagNums.AddRange(new List<FieldNum>()
				    {
					FieldNumbers.CreditOrderDetailReturnGroup
				    });
                }
            }
        }

        public QRYCreditOrderDetailANS() : base(MSGCODE) { }

        /// <summary>
        /// Creates a fresh answer of this exact type for the generic base.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYCreditOrderDetailANS();
        }

        #region 静态字段 StaticFields

        #region 字段 静态分配/地址为5-99 CreditOrderDetailReturnGroup

        /// <summary>
        /// With EmitDefaultValue false, the data contract serializer leaves this member out when
        /// the group is null.
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public CreditOrderDetailReturnGroup CreditOrderDetailReturnGroupGroup
        {
            // The getter casts slot 5 back to the nested group type and throws if the slot holds
            // something else.
            get { return (CreditOrderDetailReturnGroup)this.StaticFields[5]; }
            // Unlike the scalar fields, this setter puts the group object into slot 5 directly
            // instead of going through SetStaticFieldValue.
            set { StaticFields[5] = value; }
        }

        #region 组 CreditOrderDetailReturnGroup
        /// <summary>
        /// Nested group type whose rows are CreditOrderDetailReturnGroupItem instances; the group
        /// and each of its items are identified by the same tag, TAGNUM.
        /// </summary>
        [DataContractAttribute(Namespace = "http://hts.example/Protocol")]
        public sealed class CreditOrderDetailReturnGroup : Group<CreditOrderDetailReturnGroup.CreditOrderDetailReturnGroupItem>
        {
            /// <summary>
            /// The group's tag comes from FieldNumbers.CreditOrderDetailReturnGroup, the same
            /// number the answer registers as its own tag.
            /// </summary>
            public static readonly GroupType TAGNUM = (GroupType)FieldNumbers.CreditOrderDetailReturnGroup;
            /// <summary>
            /// Initializing this field creates an item while the group type is initialized, which
            /// runs the item's static constructor and fills the item tag list.
            /// </summary>
            private static CreditOrderDetailReturnGroupItem item = new CreditOrderDetailReturnGroupItem();

            /// <summary>
            /// Passes TAGNUM to the base, so a group carries the tag the answer registered for slot
            /// 5.
            /// </summary>
            public CreditOrderDetailReturnGroup() : base(TAGNUM) { }

            /// <summary>
            /// Creates a new group of this exact type for the generic base.
            /// </summary>
            protected override object NewObject()
            {
                return new CreditOrderDetailReturnGroup();
            }

            #region 组项
            /// <summary>
            /// One row of the group, with 31 fields in slots 0 to 30.
            /// </summary>
            [DataContractAttribute(Namespace = "http://hts.example/Protocol")]
            public sealed class CreditOrderDetailReturnGroupItem : GroupItem<CreditOrderDetailReturnGroupItem>
            {
                static CreditOrderDetailReturnGroupItem()
                {
                    // The same locking as in the messages: the cast reaches SyncRoot through
                    // ICollection, and the lock guards the append.
                    lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
                    {
                        // A list that already has entries is left as it is, so the 31 tags are
                        // appended only once.
                        if (FieldTagNums.Count == 0)
                        {
                            // Unlike the messages, no base tags are prepended, so the first tag
                            // takes slot 0. Each tag's position here equals the slot index of its
                            // property below: InternalAcctId is at position 0, CreditFlag at 7 and
                            // CompactId at 30. Inserting a tag in the middle would leave every
                            // later hard-coded index out of step with this list.
                            FieldTagNums.AddRange(new List<FieldNum>
					        {
					        FieldNumbers.InternalAcctId,
					        FieldNumbers.OrderTime,
					        FieldNumbers.OrigSerialNo,
					        FieldNumbers.ExchID,
					        FieldNumbers.RegID,
					        FieldNumbers.StkID,
					        FieldNumbers.ContractNo,
					        FieldNumbers.CreditFlag,
					        FieldNumbers.CreditCashAmt,
					        FieldNumbers.ReturnCreditCashAmt,
					        FieldNumbers.UnReturnCreditCashAmt,
					        FieldNumbers.CreditCashQty,
					        FieldNumbers.CreditCashInterest,
					        FieldNumbers.ReturnCreditCashInterest,
					        FieldNumbers.UnReturnCreditCashInterest,
					        FieldNumbers.CreditShareAmt,
					        FieldNumbers.CreditShareQty,
					        FieldNumbers.ReturnCreditShareQty,
					        FieldNumbers.UnReturnCreditShareQty,
					        FieldNumbers.CreditShareFee,
					        FieldNumbers.ReturnCreditShareFee,
					        FieldNumbers.UnReturnCreditShareFee,
					        FieldNumbers.knockAvgPrice,
					        FieldNumbers.KnockQty,
					        FieldNumbers.CloseTime,
					        FieldNumbers.EndTime,
					        FieldNumbers.CreditCashIntRate,
					        FieldNumbers.CreditShareIntRate,
					        FieldNumbers.TradeFee,
					        FieldNumbers.ReturnTradeFee,
					        FieldNumbers.CompactId
                            });
                        }
                    }
                }

                #region 组项 字段定义

                #region 组项 字段 InternalAcctId

                /// <summary>
                /// Slot 0 holds this row's account id, the first tag in the item list.
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
                public Int64Field InternalAcctId
                {
                    get { return (Int64Field)this.StaticFields[0]; }
                    set { SetStaticFieldValue<Int64>(0, value); }
                }

                #endregion

                #region 组项 字段 OrderTime

                /// <summary>
                /// OrderTime in slot 1 is stored as a 64-bit integer.
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
                public Int64Field OrderTime
                {
                    get { return (Int64Field)this.StaticFields[1]; }
                    set { SetStaticFieldValue<Int64>(1, value); }
                }

                #endregion

                #region 组项 字段 OrigSerialNo

                [DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
                public Int64Field OrigSerialNo
                {
                    get { return (Int64Field)this.StaticFields[2]; }
                    set { SetStaticFieldValue<Int64>(2, value); }
                }

                #endregion

                #region 组项 字段 ExchID

                /// <summary>
                /// ExchID is a single character in slot 3, while RegID, StkID and ContractNo in
                /// slots 4 to 6 are strings.
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
                public CharField ExchID
                {
                    get { return (CharField)this.StaticFields[3]; }
                    set { SetStaticFieldValue<char>(3, value); }
                }

                #endregion

                #region 组项 字段 RegID

                /// <summary>
                /// RegID is written with SetStaticFieldValue&lt;string&gt; to match the StringField
                /// cast in the getter.
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
                public StringField RegID
                {
                    get { return (StringField)this.StaticFields[4]; }
                    set { SetStaticFieldValue<string>(4, value); }
                }

                #endregion

                #region 组项 字段 StkID

                [DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
                public StringField StkID
                {
                    get { return (StringField)this.StaticFields[5]; }
                    set { SetStaticFieldValue<string>(5, value); }
                }

                #endregion

                #region 组项 字段 ContractNo

                [DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
                public StringField ContractNo
                {
                    get { return (StringField)this.StaticFields[6]; }
                    set { SetStaticFieldValue<string>(6, value); }
                }

                #endregion

                #region 组项 字段 CreditFlag

                /// <summary>
                /// CreditFlag uses Int16 in the setter to match the Int16Field cast, the same field
                /// kind as the request's CreditFlag, which sits in slot 8 there rather than 7.
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 7)]
                public Int16Field CreditFlag
                {
                    get { return (Int16Field)this.StaticFields[7]; }
                    set { SetStaticFieldValue<Int16>(7, value); }
                }

                #endregion

                #region 组项 字段 CreditCashAmt

                /// <summary>
                /// Slots 8 to 10 hold CreditCashAmt, ReturnCreditCashAmt and UnReturnCreditCashAmt
                /// as doubles.
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 8)]
                public DoubleField CreditCashAmt
                {
                    get { return (DoubleField)this.StaticFields[8]; }
                    set { SetStaticFieldValue<double>(8, value); }
                }

                #endregion

                #region 组项 字段 ReturnCreditCashAmt

                [DataMemberAttribute(EmitDefaultValue = false, Order = 9)]
                public DoubleField ReturnCreditCashAmt
                {
                    get { return (DoubleField)this.StaticFields[9]; }
                    set { SetStaticFieldValue<double>(9, value); }
                }

                #endregion

                #region 组项 字段 UnReturnCreditCashAmt

                [DataMemberAttribute(EmitDefaultValue = false, Order = 10)]
                public DoubleField UnReturnCreditCashAmt
                {
                    get { return (DoubleField)this.StaticFields[10]; }
                    set { SetStaticFieldValue<double>(10, value); }
                }

                #endregion

                #region 组项 字段 CreditCashQty

                /// <summary>
                /// CreditCashQty in slot 11 is a 64-bit integer, unlike the double amounts around
                /// it.
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 11)]
                public Int64Field CreditCashQty
                {
                    get { return (Int64Field)this.StaticFields[11]; }
                    set { SetStaticFieldValue<Int64>(11, value); }
                }

                #endregion

                #region 组项 字段 CreditCashInterest

                [DataMemberAttribute(EmitDefaultValue = false, Order = 12)]
                public DoubleField CreditCashInterest
                {
                    get { return (DoubleField)this.StaticFields[12]; }
                    set { SetStaticFieldValue<double>(12, value); }
                }

                #endregion

                #region 组项 字段 ReturnCreditCashInterest

                [DataMemberAttribute(EmitDefaultValue = false, Order = 13)]
                public DoubleField ReturnCreditCashInterest
                {
                    get { return (DoubleField)this.StaticFields[13]; }
                    set { SetStaticFieldValue<double>(13, value); }
                }

                #endregion

                #region 组项 字段 UnReturnCreditCashInterest

                [DataMemberAttribute(EmitDefaultValue = false, Order = 14)]
                public DoubleField UnReturnCreditCashInterest
                {
                    get { return (DoubleField)this.StaticFields[14]; }
                    set { SetStaticFieldValue<double>(14, value); }
                }

                #endregion

                #region 组项 字段 CreditShareAmt

                [DataMemberAttribute(EmitDefaultValue = false, Order = 15)]
                public DoubleField CreditShareAmt
                {
                    get { return (DoubleField)this.StaticFields[15]; }
                    set { SetStaticFieldValue<double>(15, value); }
                }

                #endregion

                #region 组项 字段 CreditShareQty

                /// <summary>
                /// Slots 16 to 18 hold share quantities as 64-bit integers, while the fees in slots
                /// 19 to 21 go back to doubles.
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 16)]
                public Int64Field CreditShareQty
                {
                    get { return (Int64Field)this.StaticFields[16]; }
                    set { SetStaticFieldValue<Int64>(16, value); }
                }

                #endregion

                #region 组项 字段 ReturnCreditShareQty

                [DataMemberAttribute(EmitDefaultValue = false, Order = 17)]
                public Int64Field ReturnCreditShareQty
                {
                    get { return (Int64Field)this.StaticFields[17]; }
                    set { SetStaticFieldValue<Int64>(17, value); }
                }

                #endregion

                #region 组项 字段 UnReturnCreditShareQty

                [DataMemberAttribute(EmitDefaultValue = false, Order = 18)]
                public Int64Field UnReturnCreditShareQty
                {
                    get { return (Int64Field)this.StaticFields[18]; }
                    set { SetStaticFieldValue<Int64>(18, value); }
                }

                #endregion

                #region 组项 字段 CreditShareFee

                [DataMemberAttribute(EmitDefaultValue = false, Order = 19)]
                public DoubleField CreditShareFee
                {
                    get { return (DoubleField)this.StaticFields[19]; }
                    set { SetStaticFieldValue<double>(19, value); }
                }

                #endregion

                #region 组项 字段 ReturnCreditShareFee

                [DataMemberAttribute(EmitDefaultValue = false, Order = 20)]
                public DoubleField ReturnCreditShareFee
                {
                    get { return (DoubleField)this.StaticFields[20]; }
                    set { SetStaticFieldValue<double>(20, value); }
                }

                #endregion

                #region 组项 字段 UnReturnCreditShareFee

                [DataMemberAttribute(EmitDefaultValue = false, Order = 21)]
                public DoubleField UnReturnCreditShareFee
                {
                    get { return (DoubleField)this.StaticFields[21]; }
                    set { SetStaticFieldValue<double>(21, value); }
                }

                #endregion

                #region 组项 字段 knockAvgPrice

                /// <summary>
                /// The property name keeps the lower-case k of FieldNumbers.knockAvgPrice; renaming
                /// it would change the serialized member name, since no Name is set on the
                /// attribute.
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 22)]
                public DoubleField knockAvgPrice
                {
                    get { return (DoubleField)this.StaticFields[22]; }
                    set { SetStaticFieldValue<double>(22, value); }
                }

                #endregion

                #region 组项 字段 KnockQty

                [DataMemberAttribute(EmitDefaultValue = false, Order = 23)]
                public Int64Field KnockQty
                {
                    get { return (Int64Field)this.StaticFields[23]; }
                    set { SetStaticFieldValue<Int64>(23, value); }
                }

                #endregion

                #region 组项 字段 CloseTime

                /// <summary>
                /// CloseTime and EndTime in slots 24 and 25 are 64-bit integers, like OrderTime.
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 24)]
                public Int64Field CloseTime
                {
                    get { return (Int64Field)this.StaticFields[24]; }
                    set { SetStaticFieldValue<Int64>(24, value); }
                }

                #endregion

                #region 组项 字段 EndTime

                [DataMemberAttribute(EmitDefaultValue = false, Order = 25)]
                public Int64Field EndTime
                {
                    get { return (Int64Field)this.StaticFields[25]; }
                    set { SetStaticFieldValue<Int64>(25, value); }
                }

                #endregion

                #region 组项 字段 CreditCashIntRate

                /// <summary>
                /// The rates in slots 26 and 27 and the fees in slots 28 and 29 are doubles.
                /// </summary>
                [DataMemberAttribute(EmitDefaultValue = false, Order = 26)]
                public DoubleField CreditCashIntRate
                {
                    get { return (DoubleField)this.StaticFields[26]; }
                    set { SetStaticFieldValue<double>(26, value); }
                }

                #endregion

                #region 组项 字段 CreditShareIntRate

                [DataMemberAttribute(EmitDefaultValue = false, Order = 27)]
                public DoubleField CreditShareIntRate
                {
                    get { return (DoubleField)this.StaticFields[27]; }
                    set { SetStaticFieldValue<double>(27, value); }
                }

                #endregion

                #region 组项 字段 TradeFee

                [DataMemberAttribute(EmitDefaultValue = false, Order = 28)]
                public DoubleField TradeFee
                {
                    get { return (DoubleField)this.StaticFields[28]; }
                    set { SetStaticFieldValue<double>(28, value); }
                }

                #endregion

                #region 组项 字段 ReturnTradeFee

                [DataMemberAttribute(EmitDefaultValue = false, Order = 29)]
                public DoubleField ReturnTradeFee
                {
                    get { return (DoubleField)this.StaticFields[29]; }
                    set { SetStaticFieldValue<double>(29, value); }
                }

                #endregion

                #region 组项 字段 CompactId

                [DataMemberAttribute(EmitDefaultValue = false, Order = 30)]
                public StringField CompactId
                {
                    // Slot 30 is the last position in the item list, which makes this the 31st
                    // field of a row.
                    get { return (StringField)this.StaticFields[30]; }
                    set { SetStaticFieldValue<string>(30, value); }
                }

                #endregion

                #endregion

                /// <summary>
                /// Items pass the group's TAGNUM to their base rather than a tag of their own,
                /// which ties each row to its group.
                /// </summary>
                public CreditOrderDetailReturnGroupItem() : base(CreditOrderDetailReturnGroup.TAGNUM) { }
                /// <summary>
                /// Creates a new item of this exact type for the generic base.
                /// </summary>
                protected override object NewObject()
                {
                    return new CreditOrderDetailReturnGroupItem();
                }
            }
            #endregion

        }
        #endregion

        #endregion

        #endregion
    }
}
