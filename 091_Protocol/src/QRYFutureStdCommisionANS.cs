/*
 * Describes the answer message that returns a repeating group of futures fee rows. Each row holds
 * an exchange code, a product id, a sort number, a fee type and three rate and fixed-fee pairs:
 * opening or closing, closing today, and delivery. The message and its row type each fill an
 * ordered tag list once in a static constructor. Their typed properties then read and write
 * StaticFields slots in that same order. The message keeps the whole group in one slot, and each
 * row is built with the group's tag number.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// 查询标准期货手续费比例
    /// </summary>
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class QRYFutureStdCommisionANS : BusinessMessage<QRYFutureStdCommisionANS>
    {
        /// <summary>
        /// Runs once, before the type is first used. Under the lock on the list's SyncRoot it fills
        /// the list only while the list is empty, so the base tags come first and the group tag
        /// follows. A list that is already filled is left as it is and never gets the tags appended
        /// twice.
        /// </summary>
        static QRYFutureStdCommisionANS()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // This is the only tag the message adds. The group property below reads slot
                    // 5, so any tag inserted ahead of this one would mean renumbering that slot.
                    FieldTagNums.AddRange(new List<UInt16>() { Protocol.FieldNumbers.StdFutureCommisionInfo });
                }
            }
        }

        /// <summary>
        /// Passes MSGCODE (11016) to the base constructor, so each new instance is built for that
        /// message code.
        /// </summary>
        public QRYFutureStdCommisionANS()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// Lets the base class create an instance of this exact type, returning a new object on
        /// every call.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYFutureStdCommisionANS();
        }

        /// <summary>
        /// 返回值	Y		
        ///  		
        /// MsgCode(2)	+	QRYFutureStdCommisionANS
        /// Sender (10)	+	
        /// StdFutureCommisionInfo (400)	+	
        /// </summary>
        public const UInt32 MSGCODE = 11016;

        /// <summary>
        /// 期货标准手续费 (Protocol.FieldNumbers.StdFutureCommisionInfo)
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public StdFutureCommisionInfo StdFutureCommisionInfoGroup
        {
            // The cast throws InvalidCastException if slot 5 holds another type. The setter writes
            // the slot through the indexer, while the row fields use SetStaticFieldValue. With
            // EmitDefaultValue false, DataContractSerializer leaves out a group that holds its
            // default value.
            get { return (StdFutureCommisionInfo)StaticFields[5]; }
            set { StaticFields[5] = value; }
        }

        /// <summary>
        /// 期货标准手续费 (400)
        /// </summary>
        [DataContract(Namespace = "http://hts.example/Protocol")]
        public sealed class StdFutureCommisionInfo : Group<StdFutureCommisionInfo.StdFutureCommisionInfoItem>
        {
            /// <summary>
            /// The group field number cast to Tag. It is the same number the answer message appends
            /// to its tag list, and both the group and each row pass it to their base constructors.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)Protocol.FieldNumbers.StdFutureCommisionInfo;

            #region Group Items
            /// <summary>
            /// Creating this instance during the group's static initialization runs the row type's
            /// static constructor, so the row tag list is filled no later than this point.
            /// </summary>
            private static StdFutureCommisionInfoItem item = new StdFutureCommisionInfoItem();

            /// <summary>
            /// 期货标准手续费 (400)
            /// </summary>
            [DataContract(Namespace = "http://hts.example/Protocol")]
            public sealed class StdFutureCommisionInfoItem : GroupItem<StdFutureCommisionInfoItem>
            {
                /// <summary>
                /// Fills the row's tag list under the same lock-and-empty-check rule as the
                /// message. Rows have no base tags, so each property reads the slot equal to its
                /// tag's position: ExchID is first and reads 0, and FeeType is fourth and reads 3.
                /// </summary>
                static StdFutureCommisionInfoItem()
                {
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            FieldTagNums.AddRange(new List<UInt16>() { Protocol.FieldNumbers.ExchID, Protocol.FieldNumbers.F_productId, Protocol.FieldNumbers.sortSerial, Protocol.FieldNumbers.FeeType, Protocol.FieldNumbers.OpenCloseRate, Protocol.FieldNumbers.OpenCloseFee, Protocol.FieldNumbers.CloseTodayRate, Protocol.FieldNumbers.CloseTodayFee, Protocol.FieldNumbers.DeliveryRate, Protocol.FieldNumbers.DeliveryFee });
                        }
                    }
                }

                /// <summary>
                /// 交易所ID (Protocol.FieldNumbers.ExchID)
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 0)]
                public CharField ExchID
                {
                    // The getter casts the slot to the declared field type, and the setter writes
                    // the same index through SetStaticFieldValue, so each pair must keep matching
                    // indices.
                    get { return (CharField)StaticFields[0]; }
                    set { base.SetStaticFieldValue(0, value); }
                }

                /// <summary>
                /// 产品ID (6)
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 1)]
                public StringField F_productId
                {
                    get { return (StringField)StaticFields[1]; }
                    set { base.SetStaticFieldValue(1, value); }
                }

                /// <summary>
                /// 次序号 (Protocol.FieldNumbers.sortSerial)
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 2)]
                public Int32Field sortSerial
                {
                    get { return (Int32Field)StaticFields[2]; }
                    set { base.SetStaticFieldValue(2, value); }
                }

                /// <summary>
                /// 收费方式 (Protocol.FieldNumbers.FeeType)
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 3)]
                public CharField FeeType
                {
                    get { return (CharField)StaticFields[3]; }
                    set { base.SetStaticFieldValue(3, value); }
                }

                /// <summary>
                /// 开仓手续费比例 (Protocol.FieldNumbers.OpenCloseRate)
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 4)]
                public DoubleField OpenCloseRate
                {
                    // The rate and fixed-fee members come in pairs: opening or closing in slots 4
                    // and 5, closing today in 6 and 7, and delivery in 8 and 9.
                    get { return (DoubleField)StaticFields[4]; }
                    set { base.SetStaticFieldValue(4, value); }
                }

                /// <summary>
                /// 固定开平仓手续费 (Protocol.FieldNumbers.OpenCloseFee)
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 5)]
                public DoubleField OpenCloseFee
                {
                    get { return (DoubleField)StaticFields[5]; }
                    set { base.SetStaticFieldValue(5, value); }
                }

                /// <summary>
                /// 平今比例 (Protocol.FieldNumbers.CloseTodayRate)
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 6)]
                public DoubleField CloseTodayRate
                {
                    get { return (DoubleField)StaticFields[6]; }
                    set { base.SetStaticFieldValue(6, value); }
                }

                /// <summary>
                /// 固定平今手续费 (Protocol.FieldNumbers.CloseTodayFee)
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 7)]
                public DoubleField CloseTodayFee
                {
                    get { return (DoubleField)StaticFields[7]; }
                    set { base.SetStaticFieldValue(7, value); }
                }

                /// <summary>
                /// 交割比例 (Protocol.FieldNumbers.DeliveryRate)
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 8)]
                public DoubleField DeliveryRate
                {
                    get { return (DoubleField)StaticFields[8]; }
                    set { base.SetStaticFieldValue(8, value); }
                }

                /// <summary>
                /// 固定交割手续费 (Protocol.FieldNumbers.DeliveryFee)
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 9)]
                public DoubleField DeliveryFee
                {
                    get { return (DoubleField)StaticFields[9]; }
                    set { base.SetStaticFieldValue(9, value); }
                }

                /// <summary>
                /// Passes the group's TAGNUM rather than a message code, so a row is built under
                /// the same tag number as the group that holds it.
                /// </summary>
                public StdFutureCommisionInfoItem()
                    : base(StdFutureCommisionInfo.TAGNUM)
                {
                }

                protected override object NewObject()
                {
                    return new StdFutureCommisionInfoItem();
                }
            }

            #endregion
            /// <summary>
            /// Builds the group under TAGNUM, the number the answer message appends to its own tag
            /// list.
            /// </summary>
            public StdFutureCommisionInfo()
                : base(TAGNUM)
            {
            }

            protected override object NewObject()
            {
                return new StdFutureCommisionInfo();
            }
        }
    }
}
