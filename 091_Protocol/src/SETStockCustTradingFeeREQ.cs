/*
 * Defines request message 32023, which sets stock trading-fee values directly on the message. It
 * holds the account id, the five fields ExchID through CommisionRate that open an
 * AcctStockStdTradingFeeInfo item, and an UpdateFlag; the item's ValueType is not included. The
 * seven tags follow the base tags in the same order as slots 5 to 11.
 */
using System;
using System.Collections.Generic;

using QUABETRO;

namespace Protocol
{
    [System.Runtime.Serialization.DataContract(Namespace="http://hts.vendor.example/Protocol")]
    public sealed class SETStockCustTradingFeeREQ : BusinessMessage<SETStockCustTradingFeeREQ>
    {
        /// <summary>
        /// Message code 32023, next after the stock fee answer's 32022.
        /// </summary>
        public const uint MSGCODE = 32023;

        static SETStockCustTradingFeeREQ()
        {
            lock (Component<SETStockCustTradingFeeREQ>.FieldTagNums.SyncRoot)
            {
                // The seven tags are appended only while the list is empty, under its SyncRoot.
                if (Component<SETStockCustTradingFeeREQ>.FieldTagNums.Count == 0)
                {
                    Component<SETStockCustTradingFeeREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // Order matches the slots below: InternalAcctId at 5 through UpdateFlag at 11.
                    Component<SETStockCustTradingFeeREQ>.FieldTagNums.AddRange(new List<UInt16>() {
                        FieldNumbers.InternalAcctId,
                        FieldNumbers.ExchID,
                        FieldNumbers.StkType,
                        FieldNumbers.TradeType,
                        FieldNumbers.BSType,
                        FieldNumbers.CommisionRate,
                        FieldNumbers.UpdateFlag });
                }
            }
        }

        public SETStockCustTradingFeeREQ()
            : base(MSGCODE)
        {
        }

        protected override object NewObject()
        {
            return new SETStockCustTradingFeeREQ();
        }


        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=5)]
        public Int64Field InternalAcctId
        {
            get { return (Int64Field)StaticFields[5]; }
            set { SetStaticFieldValue(5, value); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=6)]
        public CharField ExchID
        {
            get { return (CharField)StaticFields[6]; }
            set { SetStaticFieldValue(6, value); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=7)]
        public StringField StkType
        {
            get { return (StringField)StaticFields[7]; }
            set { SetStaticFieldValue(7, value); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=8)]
        public StringField TradeType
        {
            get { return (StringField)StaticFields[8]; }
            set { SetStaticFieldValue(8, value); }
        }

        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=9)]
        public CharField BSType
        {
            get { return (CharField)StaticFields[9]; }
            set { SetStaticFieldValue(9, value); }
        }

        /// <summary>
        /// Slot 10 and the message's only DoubleField.
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=10)]
        public DoubleField CommisionRate
        {
            get { return (DoubleField)StaticFields[10]; }
            set { SetStaticFieldValue(10, value); }
        }

        /// <summary>
        /// Last slot, 11, a CharField.
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order=11)]
        public CharField UpdateFlag
        {
            get { return (CharField)StaticFields[11]; }
            set { SetStaticFieldValue(11, value); }
        }
    }
}
