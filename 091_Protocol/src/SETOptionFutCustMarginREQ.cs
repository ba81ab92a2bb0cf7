/*
 * Defines a flat request that sets one contract's margin for an account. It carries the account
 * id, exchange, contract, sort position, fee type, one margin rate, a margin amount and an update
 * flag. The static constructor registers the base tags and then these eight tags in the same order
 * as the slots they use. Each property maps one typed field to a fixed StaticFields index from 5
 * to 12.
 */
using QUABETRO;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Protocol {
	//* 17004. *SETOptionFutCustMarginREQ
	[DataContractAttribute(Namespace= "http://hts.dorsanex.com/Protocol")]
	public sealed class SETOptionFutCustMarginREQ : BusinessMessage<SETOptionFutCustMarginREQ> {
		public const uint MSGCODE = 32033;
		static SETOptionFutCustMarginREQ() {
			// Each closed Component<T> owns its static tag list. The lock and the Count check make
			// sure the base tags and this message's tags are appended only once.
			lock (((System.Collections.ICollection)Component<SETOptionFutCustMarginREQ>.FieldTagNums).SyncRoot) {
				if (Component<SETOptionFutCustMarginREQ>.FieldTagNums.Count == 0) {
					Component<SETOptionFutCustMarginREQ>.FieldTagNums.AddRange(BusinessMessage<SETOptionFutCustMarginREQ>.GetBaseFieldTags());
					Component<SETOptionFutCustMarginREQ>.FieldTagNums.AddRange(new List<ushort>(){FieldNumbers.InternalAcctId
									, FieldNumbers.ExchID
									, FieldNumbers.F_productId
									, FieldNumbers.sortSerial
									, FieldNumbers.FeeType
									, FieldNumbers.MarginRate
									, FieldNumbers.MarginAmt
									, FieldNumbers.UpdateFlag});
				}
			}
		}
		/// <summary>
		/// Passes MSGCODE to the base so each instance carries this message code.
		/// </summary>
		public SETOptionFutCustMarginREQ()
            : 
			base(MSGCODE) {
		}
        /// <summary>
        /// Returns a new, empty instance of this concrete type for the base class.
        /// </summary>
        protected override object NewObject() {
            return new SETOptionFutCustMarginREQ();
        }

        //* 国债期货-保证金（收取率）设置-求国债期货保证金（收取率）设置接口
        [DataMemberAttribute(EmitDefaultValue = false, Order= 5)]
        public Int64Field InternalAcctId {
			get {
				// The message's own fields start at slot 5, and each later field takes the next
				// slot and Order, in the same sequence as the tags above.
				return (Int64Field)StaticFields[5];
			}
			set {
				SetStaticFieldValue(5, value);
			}
		}
					
        //* 交易所
        [DataMemberAttribute(EmitDefaultValue = false, Order= 6)]
        public CharField ExchID {
			get {
				return (CharField)StaticFields[6];
			}
			set {
				SetStaticFieldValue(6, value);
			}
		}
					
        //* 合约
        [DataMemberAttribute(EmitDefaultValue = false, Order= 7)]
        public StringField F_productId {
			get {
				return (StringField)StaticFields[7];
			}
			set {
				SetStaticFieldValue(7, value);
			}
		}
					
        //* 顺序
        [DataMemberAttribute(EmitDefaultValue = false, Order= 8)]
        public Int32Field sortSerial {
			get {
				return (Int32Field)StaticFields[8];
			}
			set {
				SetStaticFieldValue(8, value);
			}
		}
					
        //* 费用类型
        [DataMemberAttribute(EmitDefaultValue = false, Order= 9)]
        public CharField FeeType {
			get {
				return (CharField)StaticFields[9];
			}
			set {
				SetStaticFieldValue(9, value);
			}
		}
					
        //* 多头保证金
        [DataMemberAttribute(EmitDefaultValue = false, Order= 10)]
        public DoubleField MarginRate {
			// MarginRate is the only rate field here, while the stock variant uses MarginRate1 and
			// MarginRate2 and so shifts later slots by one.
			get {
				return (DoubleField)StaticFields[10];
			}
			set {
				SetStaticFieldValue(10, value);
			}
		}
					
        [DataMemberAttribute(EmitDefaultValue = false, Order= 11)]
        public DoubleField MarginAmt {
			get {
				return (DoubleField)StaticFields[11];
			}
			set {
				SetStaticFieldValue(11, value);
			}
		}
					
        /// <summary>
        /// UpdateFlag is at slot 12, the last slot and the last tag. A new field needs slot 13,
        /// Order 13 and a tag appended at the end. With EmitDefaultValue false, a null flag is not
        /// serialized.
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order= 12)]
        public CharField UpdateFlag {
			get {
				return (CharField)StaticFields[12];
			}
			set {
				SetStaticFieldValue(12, value);
			}
		}
					
		}
}
