/*
 * Defines a request message that carries one account id. Its static constructor registers the base
 * tags and then this message's single tag, once, under the tag list's lock, and the property reads
 * and writes slot 5 of the inherited StaticFields array.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;


namespace Protocol
{
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class QRYStockPositionREQ : BusinessMessage<QRYStockPositionREQ>
	{
		public new const uint MSGCODE = 61001;

		static QRYStockPositionREQ()
		{
			lock (FieldTagNums.SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(BusinessMessage<QRYStockPositionREQ>.GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>()
					{
						FieldNumbers.InternalAcctId,
					});
				}
			}
		}

		public QRYStockPositionREQ()
			: base(MSGCODE)
		{ }


		protected override object NewObject()
		{
			return new QRYStockPositionREQ();
		}

		[DataMember(EmitDefaultValue = false, Order = 5)]
		public Int64Field InternalAcctId
		{
			get
			{
				// Slot 5 pairs with the first tag appended after the base tags, so the tag list
				// and the slot indices must be kept in step when fields are added.
				return (Int64Field)this.StaticFields[5];
			}
			set
			{
				this.SetStaticFieldValue(5, value);
			}
		}
	}
}
