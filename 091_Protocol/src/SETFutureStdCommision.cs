/*
 * Defines the request and answer pair for setting one futures fee entry. The request carries the
 * same columns as a query row, but as plain message fields rather than inside a group, and adds
 * UpdateFlag at the end. The answer adds nothing beyond the base tags. Each class fills its
 * ordered tag list once in its static constructor, and the request's properties read slots 5 to 15
 * in the order its eleven tags are appended. The codes are 11017 for the request and 11018 for the
 * answer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// 设置标准期货手续费比例
    /// </summary>
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class SETFutureStdCommisionREQ : BusinessMessage<SETFutureStdCommisionREQ>
    {
        /// <summary>
        /// Fills the list once, under the SyncRoot lock and only when the list is empty: base tags
        /// first, then the eleven fee tags ending with UpdateFlag.
        /// </summary>
        static SETFutureStdCommisionREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // A tag's position after the base tags sets its slot. ExchID comes first and
                    // reads slot 5, and UpdateFlag, the eleventh, reads 5 + 10 = 15. Reordering
                    // this list without renumbering the properties would make them read the wrong
                    // fields.
                    FieldTagNums.AddRange(new List<UInt16>() { Protocol.FieldNumbers.ExchID, Protocol.FieldNumbers.F_productId, Protocol.FieldNumbers.sortSerial, Protocol.FieldNumbers.FeeType, Protocol.FieldNumbers.OpenCloseRate, Protocol.FieldNumbers.OpenCloseFee, Protocol.FieldNumbers.CloseTodayRate, Protocol.FieldNumbers.CloseTodayFee, Protocol.FieldNumbers.DeliveryRate, Protocol.FieldNumbers.DeliveryFee, Protocol.FieldNumbers.UpdateFlag });
                }
            }
        }

        /// <summary>
        /// Passes MSGCODE 11017 to the base constructor.
        /// </summary>
        public SETFutureStdCommisionREQ()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// Gives the base class a new instance of this exact type on each call.
        /// </summary>
        protected override object NewObject()
        {
            return new SETFutureStdCommisionREQ();
        }

        /// <summary>
        /// 请求值	Y		
        ///  		
        /// MsgCode(2)	+	SETFutureStdCommisionREQ
        /// Sender (10)	+	
        /// ExchID (1)	+	
        /// OpEntrust (4)	+	
        /// SetBit (1)	+	
        /// DiskCode (1)	+	
        /// ExchID (1)	+	
        /// F_productId (6)	+	
        /// sortSerial (4)	+	
        /// FeeType (1)	+	
        /// OpenCloseRate (8)	+	
        /// OpenCloseFee (8)	+	
        /// CloseTodayRate (8)	+	
        /// CloseTodayFee (8)	+	
        /// DeliveryRate (8)	+	
        /// DeliveryFee (8)	+	
        /// UpdateFlag (1)	+	
        /// </summary>
        public const UInt32 MSGCODE = 11017;

        /// <summary>
        /// 交易所ID (Protocol.FieldNumbers.ExchID)
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public CharField ExchID
        {
            // Every property here uses a DataMember Order equal to its slot, so
            // DataContractSerializer writes them in tag order. EmitDefaultValue false leaves out
            // any field that holds its default value.
            get { return (CharField)StaticFields[5]; }
            set { base.SetStaticFieldValue(5, value); }
        }

        /// <summary>
        /// 产品ID (6)
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public StringField F_productId
        {
            get { return (StringField)StaticFields[6]; }
            set { base.SetStaticFieldValue(6, value); }
        }

        /// <summary>
        /// 次序号 (Protocol.FieldNumbers.sortSerial)
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 7)]
        public Int32Field sortSerial
        {
            get { return (Int32Field)StaticFields[7]; }
            set { base.SetStaticFieldValue(7, value); }
        }

        /// <summary>
        /// 收费方式 (Protocol.FieldNumbers.FeeType)
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 8)]
        public CharField FeeType
        {
            get { return (CharField)StaticFields[8]; }
            set { base.SetStaticFieldValue(8, value); }
        }

        /// <summary>
        /// 开仓手续费比例 (Protocol.FieldNumbers.OpenCloseRate)
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 9)]
        public DoubleField OpenCloseRate
        {
            // The rate and fixed-fee members pair up: opening or closing in slots 9 and 10,
            // closing today in 11 and 12, and delivery in 13 and 14.
            get { return (DoubleField)StaticFields[9]; }
            set { base.SetStaticFieldValue(9, value); }
        }

        /// <summary>
        /// 固定开平仓手续费 (Protocol.FieldNumbers.OpenCloseFee)
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 10)]
        public DoubleField OpenCloseFee
        {
            get { return (DoubleField)StaticFields[10]; }
            set { base.SetStaticFieldValue(10, value); }
        }

        /// <summary>
        /// 平今比例 (Protocol.FieldNumbers.CloseTodayRate)
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 11)]
        public DoubleField CloseTodayRate
        {
            get { return (DoubleField)StaticFields[11]; }
            set { base.SetStaticFieldValue(11, value); }
        }

        /// <summary>
        /// 固定平今手续费 (Protocol.FieldNumbers.CloseTodayFee)
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 12)]
        public DoubleField CloseTodayFee
        {
            get { return (DoubleField)StaticFields[12]; }
            set { base.SetStaticFieldValue(12, value); }
        }

        /// <summary>
        /// 交割比例 (Protocol.FieldNumbers.DeliveryRate)
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 13)]
        public DoubleField DeliveryRate
        {
            get { return (DoubleField)StaticFields[13]; }
            set { base.SetStaticFieldValue(13, value); }
        }

        /// <summary>
        /// 固定交割手续费 (Protocol.FieldNumbers.DeliveryFee)
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 14)]
        public DoubleField DeliveryFee
        {
            get { return (DoubleField)StaticFields[14]; }
            set { base.SetStaticFieldValue(14, value); }
        }

        /// <summary>
        /// 比例表标志 (Protocol.FieldNumbers.UpdateFlag)
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 15)]
        public CharField UpdateFlag
        {
            // UpdateFlag is the one field this request adds beyond the columns of a query answer
            // row, and it sits in slot 15.
            get { return (CharField)StaticFields[15]; }
            set { base.SetStaticFieldValue(15, value); }
        }
    }

    /// <summary>
    /// Pairs with the set request under MSGCODE 11018 and carries no fields beyond the base ones.
    /// </summary>
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class SETFutureStdCommisionANS : BusinessMessage<SETFutureStdCommisionANS>
    {
        static SETFutureStdCommisionANS()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // The empty list appends nothing, so the base tags make up the whole list.
                    FieldTagNums.AddRange(new List<UInt16>() {  });
                }
            }
        }

        public SETFutureStdCommisionANS()
            : base(MSGCODE)
        {
        }

        protected override object NewObject()
        {
            return new SETFutureStdCommisionANS();
        }

        /// <summary>
        /// 返回值	Y		
        ///  		
        /// MsgCode(2)	+	SETFutureStdCommisionANS
        /// Sender (10)	+	
        /// </summary>
        public const UInt32 MSGCODE = 11018;

    }
}
