/*
 * Defines a query request that adds only a 64-bit internal account id to the base fields. The
 * static constructor registers the base tags once and then this one tag, and the property keeps
 * the id in slot 5.
 */
using QUABETRO;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Protocol {
	//* 17006. *QRYOptionStockCustMarginREQ
	[DataContractAttribute(Namespace= "http://hts.dorsanex.com/Protocol")]
	public sealed class QRYOptionStockCustMarginREQ : BusinessMessage<QRYOptionStockCustMarginREQ> {
		public const uint MSGCODE = 32035;
		static QRYOptionStockCustMarginREQ() {
			// Tags are added only while this type's own static list is empty, under a lock on its
			// SyncRoot, so they are never duplicated.
			lock (((System.Collections.ICollection)Component<QRYOptionStockCustMarginREQ>.FieldTagNums).SyncRoot) {
				if (Component<QRYOptionStockCustMarginREQ>.FieldTagNums.Count == 0) {
					Component<QRYOptionStockCustMarginREQ>.FieldTagNums.AddRange(BusinessMessage<QRYOptionStockCustMarginREQ>.GetBaseFieldTags());
					Component<QRYOptionStockCustMarginREQ>.FieldTagNums.AddRange(new List<ushort>(){FieldNumbers.InternalAcctId});
				}
			}
		}
		public QRYOptionStockCustMarginREQ()
            : 
			base(MSGCODE) {
		}
        protected override object NewObject() {
            return new QRYOptionStockCustMarginREQ();
        }

        //* 国债期货-保证金（收取率）查询-求国债期货保证金（收取率）查询接口
        [DataMemberAttribute(EmitDefaultValue = false, Order= 5)]
        public Int64Field InternalAcctId {
			get {
				// Slot 5 equals DataMember Order 5. A null value is omitted on serialization
				// because EmitDefaultValue is false.
				return (Int64Field)StaticFields[5];
			}
			set {
				SetStaticFieldValue(5, value);
			}
		}
	
		}
}
