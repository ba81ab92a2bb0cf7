/*
 * Defines a flat request that sets one contract's margin for an account. It carries the account
 * id, exchange, contract, sort position, fee type, two margin rates, a margin amount and an update
 * flag. The static constructor registers the base tags and then these nine tags, listed in the
 * same order as their slots. Each property maps one typed field to a fixed StaticFields index from
 * 5 to 13, and writes go through SetStaticFieldValue.
 */
using QUABETRO;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Protocol {
	//* 17008. *SETOptionStockCustMarginREQ
	[DataContractAttribute(Namespace= "http://hts.dorsanex.com/Protocol")]
	public sealed class SETOptionStockCustMarginREQ : BusinessMessage<SETOptionStockCustMarginREQ> {
		public const uint MSGCODE = 32037;
		static SETOptionStockCustMarginREQ() {
			// This type's static tag list is filled once under a lock on its SyncRoot, and only
			// while it is empty, so repeated initialization adds nothing.
			lock (((System.Collections.ICollection)Component<SETOptionStockCustMarginREQ>.FieldTagNums).SyncRoot) {
				if (Component<SETOptionStockCustMarginREQ>.FieldTagNums.Count == 0) {
					Component<SETOptionStockCustMarginREQ>.FieldTagNums.AddRange(BusinessMessage<SETOptionStockCustMarginREQ>.GetBaseFieldTags());
					Component<SETOptionStockCustMarginREQ>.FieldTagNums.AddRange(new List<ushort>(){FieldNumbers.InternalAcctId
									, FieldNumbers.ExchID
									, FieldNumbers.F_productId
									, FieldNumbers.sortSerial
									, FieldNumbers.FeeType
									, FieldNumbers.MarginRate1
									, FieldNumbers.MarginRate2
									, FieldNumbers.MarginAmt
									, FieldNumbers.UpdateFlag});
				}
			}
		}
		/// <summary>
		/// Sends MSGCODE to the base constructor so each new instance carries this message code.
		/// </summary>
		public SETOptionStockCustMarginREQ()
            : 
			base(MSGCODE) {
		}
        /// <summary>
        /// Supplies a fresh, empty instance of this exact type to the base class.
        /// </summary>
        protected override object NewObject() {
            return new SETOptionStockCustMarginREQ();
        }

        //* 国债期货-保证金（收取率）设置-求国债期货保证金（收取率）设置接口
        [DataMemberAttribute(EmitDefaultValue = false, Order= 5)]
        public Int64Field InternalAcctId {
			// Slot 5 is the first of this message's own fields, and each later property takes the
			// next slot with an equal DataMember Order.
			get {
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
        public DoubleField MarginRate1 {
			// With two rates, MarginRate1 at 10 and MarginRate2 at 11, MarginAmt and UpdateFlag
			// sit one slot higher than in the futures set request.
			get {
				return (DoubleField)StaticFields[10];
			}
			set {
				SetStaticFieldValue(10, value);
			}
		}
					
        //* 空头保证金
        [DataMemberAttribute(EmitDefaultValue = false, Order= 11)]
        public DoubleField MarginRate2 {
			get {
				return (DoubleField)StaticFields[11];
			}
			set {
				SetStaticFieldValue(11, value);
			}
		}
					
        [DataMemberAttribute(EmitDefaultValue = false, Order= 12)]
        public DoubleField MarginAmt {
			get {
				return (DoubleField)StaticFields[12];
			}
			set {
				SetStaticFieldValue(12, value);
			}
		}
					
        [DataMemberAttribute(EmitDefaultValue = false, Order= 13)]
        public CharField UpdateFlag {
			// UpdateFlag is the final slot and tag. Adding a field means slot 14, Order 14 and a
			// tag appended after UpdateFlag. A null flag is skipped on serialization because
			// EmitDefaultValue is false.
			get {
				return (CharField)StaticFields[13];
			}
			set {
				SetStaticFieldValue(13, value);
			}
		}
					
		}
}
