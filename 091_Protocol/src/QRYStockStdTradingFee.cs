/*
 * Defines the request and answer pair for reading stock trading fee rows. The request adds no
 * fields of its own. The answer returns a repeating group whose rows hold an exchange code, a
 * stock type, a trade type, a buy/sell direction and a commission rate. Each message and the row
 * type fill an ordered tag list once in a static constructor, and their properties index
 * StaticFields in that order. The request uses code 11021 and the answer uses 11022.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// 查询标准交易手续费比例
    /// </summary>
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class QRYStockStdTradingFeeREQ : BusinessMessage<QRYStockStdTradingFeeREQ>
    {
        /// <summary>
        /// Fills the tag list once, under the SyncRoot lock and only while the list is empty.
        /// Because nothing is appended after the base tags, the request carries only the base
        /// fields.
        /// </summary>
        static QRYStockStdTradingFeeREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16>() {  });
                }
            }
        }

        /// <summary>
        /// Passes MSGCODE 11021 to the base constructor; the matching answer uses 11022.
        /// </summary>
        public QRYStockStdTradingFeeREQ()
            : base(MSGCODE)
        {
        }

        protected override object NewObject()
        {
            return new QRYStockStdTradingFeeREQ();
        }

        /// <summary>
        /// 请求值	Y		
        ///  		
        /// MsgCode(2)	+	QRYStockStdTradingFeeREQ
        /// Sender (10)	+	
        /// </summary>
        public const UInt32 MSGCODE = 11021;

    }

    /// <summary>
    /// Pairs with QRYStockStdTradingFeeREQ under MSGCODE 11022 and holds a single group in slot 5.
    /// </summary>
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class QRYStockStdTradingFeeANS : BusinessMessage<QRYStockStdTradingFeeANS>
    {
        static QRYStockStdTradingFeeANS()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // Appends the single group tag after the base tags. The group property reads
                    // slot 5, so inserting another tag ahead of this one would mean moving that
                    // slot.
                    FieldTagNums.AddRange(new List<UInt16>() { Protocol.FieldNumbers.StockStdTradingFeeInfo });
                }
            }
        }

        public QRYStockStdTradingFeeANS()
            : base(MSGCODE)
        {
        }

        protected override object NewObject()
        {
            return new QRYStockStdTradingFeeANS();
        }

        /// <summary>
        /// 返回值	Y		
        ///  		
        /// MsgCode(2)	+	QRYStockStdTradingFeeANS
        /// Sender (10)	+	
        /// StockStdTradingFeeInfo (200)	+	
        /// </summary>
        public const UInt32 MSGCODE = 11022;

        /// <summary>
        /// 股票标准交易手续费 (Protocol.FieldNumbers.StockStdTradingFeeInfo)
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public StockStdTradingFeeInfo StockStdTradingFeeInfoGroup
        {
            // The cast throws InvalidCastException if slot 5 holds another type. With
            // EmitDefaultValue false, DataContractSerializer omits a group that holds its default
            // value.
            get { return (StockStdTradingFeeInfo)StaticFields[5]; }
            set { StaticFields[5] = value; }
        }

        /// <summary>
        /// 股票标准交易手续费 (200)
        /// </summary>
        [DataContract(Namespace = "http://hts.example/Protocol")]
        public sealed class StockStdTradingFeeInfo : Group<StockStdTradingFeeInfo.StockStdTradingFeeInfoItem>
        {
            /// <summary>
            /// Uses the same field number the answer appends to its tag list, and each row passes
            /// it to its base constructor as well.
            /// </summary>
            public static readonly Tag TAGNUM = (Tag)Protocol.FieldNumbers.StockStdTradingFeeInfo;

            #region Group Items
            /// <summary>
            /// Instantiating a row here runs the row type's static constructor, so its tag list is
            /// filled no later than the group's static initialization.
            /// </summary>
            private static StockStdTradingFeeInfoItem item = new StockStdTradingFeeInfoItem();

            /// <summary>
            /// 股票标准交易手续费 (200)
            /// </summary>
            [DataContract(Namespace = "http://hts.example/Protocol")]
            public sealed class StockStdTradingFeeInfoItem : GroupItem<StockStdTradingFeeInfoItem>
            {
                static StockStdTradingFeeInfoItem()
                {
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            // Rows have no base tags, so slot equals position: ExchID reads 0,
                            // StkType 1, TradeType 2, BSType 3 and CommisionRate 4. DataMember
                            // Order uses the same numbers.
                            FieldTagNums.AddRange(new List<UInt16>() { Protocol.FieldNumbers.ExchID, Protocol.FieldNumbers.StkType, Protocol.FieldNumbers.TradeType, Protocol.FieldNumbers.BSType, Protocol.FieldNumbers.CommisionRate });
                        }
                    }
                }

                /// <summary>
                /// 交易所ID (Protocol.FieldNumbers.ExchID)
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 0)]
                public CharField ExchID
                {
                    get { return (CharField)StaticFields[0]; }
                    set { base.SetStaticFieldValue(0, value); }
                }

                /// <summary>
                /// 股票类别 (8)
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 1)]
                public StringField StkType
                {
                    get { return (StringField)StaticFields[1]; }
                    set { base.SetStaticFieldValue(1, value); }
                }

                /// <summary>
                /// 交易板块 (8)
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 2)]
                public StringField TradeType
                {
                    get { return (StringField)StaticFields[2]; }
                    set { base.SetStaticFieldValue(2, value); }
                }

                /// <summary>
                /// 买卖方向 (Protocol.FieldNumbers.BSType)
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 3)]
                public CharField BSType
                {
                    get { return (CharField)StaticFields[3]; }
                    set { base.SetStaticFieldValue(3, value); }
                }

                /// <summary>
                /// 佣金比例 (Protocol.FieldNumbers.CommisionRate)
                /// </summary>
                [DataMember(EmitDefaultValue = false, Order = 4)]
                public DoubleField CommisionRate
                {
                    get { return (DoubleField)StaticFields[4]; }
                    set { base.SetStaticFieldValue(4, value); }
                }

                /// <summary>
                /// Builds each row under the group's TAGNUM instead of a message code.
                /// </summary>
                public StockStdTradingFeeInfoItem()
                    : base(StockStdTradingFeeInfo.TAGNUM)
                {
                }

                protected override object NewObject()
                {
                    return new StockStdTradingFeeInfoItem();
                }
            }

            #endregion
            /// <summary>
            /// Builds the group under TAGNUM, matching the tag the answer message lists for it.
            /// </summary>
            public StockStdTradingFeeInfo()
                : base(TAGNUM)
            {
            }

            /// <summary>
            /// Returns a new group of this exact type on every call.
            /// </summary>
            protected override object NewObject()
            {
                return new StockStdTradingFeeInfo();
            }
        }
    }
}
