/*
 * Defines the answer message that carries an internal account id and seven amount fields. The
 * static constructor appends base tags, then eight own tags in the same order as slots 5 to 12.
 * Each property reads and writes its slot through a typed cast. The id is an Int64Field, and every
 * amount is a DoubleField.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://vendor.example/Protocol")]
    public sealed class QRYReturnSwapFundANS :
        BusinessMessage<QRYReturnSwapFundANS>
    {
        #region Message Custom Code
        public const uint MSGCODE = 72018;
        #endregion Message Custom Code

        /// <summary>
        /// Fills the tag list under its SyncRoot lock only when it is empty, so repeated
        /// initialization paths cannot add the eight tags twice.
        /// </summary>
        static QRYReturnSwapFundANS()
        {
            lock (((ICollection)Component<QRYReturnSwapFundANS>.FieldTagNums).SyncRoot)
            {
                if (Component<QRYReturnSwapFundANS>.FieldTagNums.Count == 0)
                {
                    // Add base component field tags
                    Component<QRYReturnSwapFundANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // Add current component field tags
                    Component<QRYReturnSwapFundANS>.FieldTagNums.AddRange(new List<ushort>(){
                        FieldNumbers.InternalAcctId,
                        FieldNumbers.UsableAmt,
                        FieldNumbers.rsMarginAmt, 
                        FieldNumbers.rsMarginUsedAmt, 
                        FieldNumbers.rsLendCashAmt,
                        FieldNumbers.rsLendCashUsedAmt,
                        FieldNumbers.rsMarginUsableAmt,
                        FieldNumbers.rsLendCashUsableAmt});
                }
            }
        }

        /// <summary>
        /// Passes MSGCODE 72018 to the base. QRYReturnSwapFundREQ in this document uses 72017 and
        /// carries the same InternalAcctId field in slot 5.
        /// </summary>
        public QRYReturnSwapFundANS()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// Factory override returning a blank instance of this sealed type.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYReturnSwapFundANS();
        }

        #region Field and Component Property

        #region InternalAcctId
        /// <summary>
        /// 内部账号
        /// </summary>
        [DataMemberAttribute(Order = 5, EmitDefaultValue = false)]
        public Int64Field InternalAcctId
        {
            get
            {
                // DataMember Order 5 matches the slot, and DataContractSerializer emits members
                // sorted by Order, so the serialized sequence follows the slot sequence.
                return ((Int64Field)this.StaticFields[5]);
            }
            set
            {
                this.SetStaticFieldValue(5, value);
            }
        }
        #endregion InternalAcctId

        #region UsableAmt
        /// <summary>
        /// 可用资金
        /// </summary>
        [DataMemberAttribute(Order = 6, EmitDefaultValue = false)]
        public DoubleField UsableAmt
        {
            get
            {
                // EmitDefaultValue false on each member means a null field is left out of the
                // serialized data instead of being written as nil.
                return ((DoubleField)this.StaticFields[6]);
            }
            set
            {
                this.SetStaticFieldValue(6, value);
            }
        }
        #endregion UsableAmt

        #region rsMarginAmt
        /// <summary>
        /// 融资融券标的证券担保品资产折合交易总金额
        /// </summary>
        [DataMemberAttribute(Order = 7, EmitDefaultValue = false)]
        public DoubleField rsMarginAmt
        {
            get
            {
                return ((DoubleField)this.StaticFields[7]);
            }
            set
            {
                this.SetStaticFieldValue(7, value);
            }
        }
        #endregion rsMarginAmt
        #region rsMarginUsedAmt
        /// <summary>
        /// Has no summary of its own. It sits between rsMarginAmt and rsLendCashAmt in slot 8,
        /// matching its place in the tag list.
        /// </summary>
        [DataMemberAttribute(Order = 8, EmitDefaultValue = false)]
        public DoubleField rsMarginUsedAmt
        {
            get
            {
                return ((DoubleField)this.StaticFields[8]);
            }
            set
            {
                this.SetStaticFieldValue(8, value);
            }
        }
        #endregion rsMarginUsedAmt
        #region rsLendCashAmt
        /// <summary>
        /// 融资融券可融资金
        /// </summary>
        [DataMemberAttribute(Order = 9, EmitDefaultValue = false)]
        public DoubleField rsLendCashAmt
        {
            get
            {
                return ((DoubleField)this.StaticFields[9]);
            }
            set
            {
                this.SetStaticFieldValue(9, value);
            }
        }
        #endregion rsLendCashAmt
        #region rsLendCashUsedAmt
        /// <summary>
        /// Slot 10 and Order 10 correspond to the sixth of this class's own tags in the static
        /// constructor.
        /// </summary>
        [DataMemberAttribute(Order = 10, EmitDefaultValue = false)]
        public DoubleField rsLendCashUsedAmt
        {
            get
            {
                return ((DoubleField)this.StaticFields[10]);
            }
            set
            {
                this.SetStaticFieldValue(10, value);
            }
        }
        #endregion rsLendCashUsedAmt
        #region rsMarginUsableAmt
        /// <summary>
        /// 融资融券标的证券担保品可用资产折合交易总金额
        /// </summary>
        [DataMemberAttribute(Order = 11, EmitDefaultValue = false)]
        public DoubleField rsMarginUsableAmt
        {
            get
            {
                return ((DoubleField)this.StaticFields[11]);
            }
            set
            {
                this.SetStaticFieldValue(11, value);
            }
        }
        #endregion rsMarginUsableAmt
        #region rsLendCashUsableAmt
        /// <summary>
        /// 融资融券责任内可用资金
        /// </summary>
        [DataMemberAttribute(Order = 12, EmitDefaultValue = false)]
        public DoubleField rsLendCashUsableAmt
        {
            get
            {
                // Slot 12 is the last slot; a new field would take tag position nine, slot 13 and
                // Order 13.
                return ((DoubleField)this.StaticFields[12]);
            }
            set
            {
                this.SetStaticFieldValue(12, value);
            }
        }
        #endregion rsLendCashUsableAmt

        #endregion Field and Component Property
    }
}
