/*
 * Defines a query request whose only field beyond the base tags is a 64-bit internal account id.
 * The static constructor registers the base tags once, then that one tag, and the property maps
 * the id to slot 5, the first slot after the base fields.
 */
using QUABETRO;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Protocol {
	//* 17002. *QRYOptionFutCustMarginREQ
	[DataContractAttribute(Namespace= "http://hts.dorsanex.com/Protocol")]
	public sealed class QRYOptionFutCustMarginREQ : BusinessMessage<QRYOptionFutCustMarginREQ> {
		public const uint MSGCODE = 32031;
		static QRYOptionFutCustMarginREQ() {
			lock (((System.Collections.ICollection)Component<QRYOptionFutCustMarginREQ>.FieldTagNums).SyncRoot) {
				if (Component<QRYOptionFutCustMarginREQ>.FieldTagNums.Count == 0) {
					Component<QRYOptionFutCustMarginREQ>.FieldTagNums.AddRange(BusinessMessage<QRYOptionFutCustMarginREQ>.GetBaseFieldTags());
					Component<QRYOptionFutCustMarginREQ>.FieldTagNums.AddRange(new List<ushort>(){FieldNumbers.InternalAcctId});
				}
			}
		}
		public QRYOptionFutCustMarginREQ()
            : 
			base(MSGCODE) {
		}
        protected override object NewObject() {
            return new QRYOptionFutCustMarginREQ();
        }

        //* 国债期货-保证金（收取率）查询-求国债期货保证金（收取率）查询接口
        [DataMemberAttribute(EmitDefaultValue = false, Order= 5)]
        public Int64Field InternalAcctId {
			get {
				// Slot index and DataMember Order are both 5, and the setter writes through
				// SetStaticFieldValue rather than assigning the slot directly.
				return (Int64Field)StaticFields[5];
			}
			set {
				SetStaticFieldValue(5, value);
			}
		}
	
		}
}
