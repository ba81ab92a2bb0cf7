/*
 * Defines the request and answer pair for setting one stock trading fee entry. The request carries
 * exchange code, stock type, trade type, buy/sell direction, commission rate and UpdateFlag as
 * plain message fields in slots 5 to 10. Those slots follow the order in which its static
 * constructor appends the tags after the base ones. The answer adds no fields. The codes are 11023
 * for the request and 11024 for the answer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// 设置标准交易手续费比例
    /// </summary>
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class SETStockStdTradingFeeREQ : BusinessMessage<SETStockStdTradingFeeREQ>
    {
        /// <summary>
        /// Fills the tag list once, under the SyncRoot lock and only when the list is empty, so the
        /// tags are never appended twice.
        /// </summary>
        static SETStockStdTradingFeeREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // Slot follows position after the base tags: ExchID reads slot 5, and
                    // UpdateFlag, sixth here, reads 5 + 5 = 10.
                    FieldTagNums.AddRange(new List<UInt16>() { Protocol.FieldNumbers.ExchID, Protocol.FieldNumbers.StkType, Protocol.FieldNumbers.TradeType, Protocol.FieldNumbers.BSType, Protocol.FieldNumbers.CommisionRate, Protocol.FieldNumbers.UpdateFlag });
                }
            }
        }

        /// <summary>
        /// Passes MSGCODE 11023 to the base constructor.
        /// </summary>
        public SETStockStdTradingFeeREQ()
            : base(MSGCODE)
        {
        }

        protected override object NewObject()
        {
            return new SETStockStdTradingFeeREQ();
        }

        /// <summary>
        /// 请求值	Y		
        ///  		
        /// MsgCode(2)	+	SETStockStdTradingFeeREQ
        /// Sender (10)	+	
        /// ExchID (1)	+	
        /// OpEntrust (4)	+	
        /// SetBit (1)	+	
        /// DiskCode (1)	+	
        /// ExchID (1)	+	
        /// StkType (8)	+	
        /// TradeType (8)	+	
        /// BSType (1)	+	
        /// CommisionRate (8)	+	
        /// UpdateFlag (1)	+	
        /// </summary>
        public const UInt32 MSGCODE = 11023;

        /// <summary>
        /// 交易所ID (Protocol.FieldNumbers.ExchID)
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public CharField ExchID
        {
            // Each getter casts its slot to the declared field type and throws
            // InvalidCastException on a mismatch. Each setter writes the same index through
            // SetStaticFieldValue.
            get { return (CharField)StaticFields[5]; }
            set { base.SetStaticFieldValue(5, value); }
        }

        /// <summary>
        /// 股票类别
        /// (8)
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public StringField StkType
        {
            get { return (StringField)StaticFields[6]; }
            set { base.SetStaticFieldValue(6, value); }
        }

        /// <summary>
        /// 交易板块 (8)
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 7)]
        public StringField TradeType
        {
            get { return (StringField)StaticFields[7]; }
            set { base.SetStaticFieldValue(7, value); }
        }

        /// <summary>
        /// 买卖方向 (Protocol.FieldNumbers.BSType)
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 8)]
        public CharField BSType
        {
            get { return (CharField)StaticFields[8]; }
            set { base.SetStaticFieldValue(8, value); }
        }

        /// <summary>
        /// 佣金比例 (Protocol.FieldNumbers.CommisionRate)
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 9)]
        public DoubleField CommisionRate
        {
            // CommisionRate is the only DoubleField in this request, held in slot 9.
            get { return (DoubleField)StaticFields[9]; }
            set { base.SetStaticFieldValue(9, value); }
        }

        /// <summary>
        /// 比例表标志 (Protocol.FieldNumbers.UpdateFlag)
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 10)]
        public CharField UpdateFlag
        {
            get { return (CharField)StaticFields[10]; }
            set { base.SetStaticFieldValue(10, value); }
        }
    }

    /// <summary>
    /// Pairs with the stock fee set request under MSGCODE 11024 and holds only the base fields.
    /// </summary>
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class SETStockStdTradingFeeANS : BusinessMessage<SETStockStdTradingFeeANS>
    {
        static SETStockStdTradingFeeANS()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // The empty list appends nothing beyond the base tags.
                    FieldTagNums.AddRange(new List<UInt16>() {  });
                }
            }
        }

        public SETStockStdTradingFeeANS()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// Returns a new answer of this exact type on each call.
        /// </summary>
        protected override object NewObject()
        {
            return new SETStockStdTradingFeeANS();
        }

        /// <summary>
        /// 返回值	Y		
        ///  		
        /// MsgCode(2)	+	SETStockStdTradingFeeANS
        /// Sender (10)	+	
        /// </summary>
        public const UInt32 MSGCODE = 11024;

    }
}
