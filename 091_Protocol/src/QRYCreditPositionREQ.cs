/*
 * Defines the credit position query request, a message that carries one internal account id. It
 * registers its field tags once for the type and keeps the id in field slot 5 under message code
 * 61003.
 */
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
	/// <summary>
	///  查询信用持仓信息
	/// </summary>
	[global::System.Runtime.Serialization.DataContractAttribute(
		Namespace = "http://hts.example/Protocol")]
	public sealed class QRYCreditPositionREQ : BusinessMessage<QRYCreditPositionREQ>
	{
		/// <summary>
		/// 报文编码
		/// </summary>
		public const uint MSGCODE = 61003u;

		static QRYCreditPositionREQ()
		{
			lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
			{
                // Fills the tag list only while it is empty: base tags first, then InternalAcctId,
                // so the tags are never appended twice.
                if (FieldTagNums.Count == 0)
				{
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort> {
						FieldNumbers.InternalAcctId
					});
				}
			}
		}

		public QRYCreditPositionREQ() : base(MSGCODE)
		{
		}

		#region Overrides of Message<T>

		protected override object NewObject()
		{
			return new QRYCreditPositionREQ();
		}

		#endregion

		/// <summary> 
		/// 内部账户号
		/// </summary> 
		[global::System.Runtime.Serialization.DataMemberAttribute(Order = 5, IsRequired = false, EmitDefaultValue = false)]
		public Int64Field InternalAcctId
		{
			get
			{
				return (Int64Field)StaticFields[5];
			}
			set
			{
				SetStaticFieldValue<long>(5, value);
			}
		}
	}
}
