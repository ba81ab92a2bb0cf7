/*
 * Defines request message 64001, which has no fields of its own. Its static constructor fills the
 * tag list once with only the base tags, and NewObject returns a fresh instance of this type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;


namespace Protocol
{
	[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class QRYIntSelectStockALGOREQ: BusinessMessage<QRYIntSelectStockALGOREQ>
	{
		public const uint MSGCODE = 64001;
		static QRYIntSelectStockALGOREQ()
		{
			lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					// The list is empty, so this call adds no tags.
					FieldTagNums.AddRange(new List<UInt16>
					{
					});
				}
			}
		}
		
		public QRYIntSelectStockALGOREQ() : base(MSGCODE)
		{}
		
		protected override object NewObject()
		{
			return new QRYIntSelectStockALGOREQ();
		}
	}

}
