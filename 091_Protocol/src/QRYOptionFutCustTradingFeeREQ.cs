/*
 * Defines a query request carrying only a 64-bit internal account id on top of the base fields.
 * The static constructor fills this type's own tag list once, base tags first, and the property
 * reads and writes the id at slot 5.
 */
using QUABETRO;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Protocol {
	//* 17011. *QRYOptionFutCustTradingFeeREQ
	[DataContractAttribute(Namespace= "http://hts.dorsanex.com/Protocol")]
	public sealed class QRYOptionFutCustTradingFeeREQ : BusinessMessage<QRYOptionFutCustTradingFeeREQ> {
		public const uint MSGCODE = 32039;
		/// <summary>
		/// The lock and the empty check keep the tags from being appended a second time to this
		/// type's static list.
		/// </summary>
		static QRYOptionFutCustTradingFeeREQ() {
			lock (((System.Collections.ICollection)Component<QRYOptionFutCustTradingFeeREQ>.FieldTagNums).SyncRoot) {
				if (Component<QRYOptionFutCustTradingFeeREQ>.FieldTagNums.Count == 0) {
					Component<QRYOptionFutCustTradingFeeREQ>.FieldTagNums.AddRange(BusinessMessage<QRYOptionFutCustTradingFeeREQ>.GetBaseFieldTags());
					Component<QRYOptionFutCustTradingFeeREQ>.FieldTagNums.AddRange(new List<ushort>(){FieldNumbers.InternalAcctId});
				}
			}
		}
		public QRYOptionFutCustTradingFeeREQ()
            : 
			base(MSGCODE) {
		}
        protected override object NewObject() {
            return new QRYOptionFutCustTradingFeeREQ();
        }

        //* 国债期货-手续费（收取率）查询-求国债期货手续费（收取率）查询接口
        [DataMemberAttribute(EmitDefaultValue = false, Order= 5)]
        public Int64Field InternalAcctId {
			get {
				// Slot 5 matches DataMember Order 5. With EmitDefaultValue false, a null account
				// id is omitted when serialized.
				return (Int64Field)StaticFields[5];
			}
			set {
				SetStaticFieldValue(5, value);
			}
		}
	
		}
}
