/*
 * Declares an answer message with no fields of its own: the appended tag list is empty, so only
 * the base tags are registered, and the instance carries code 47002, one above
 * TRDBankTransOrderREQ's 47001.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;


namespace Protocol
{
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class TRDBankTransOrderANS : BusinessMessage<TRDBankTransOrderANS>
	{
		public new const uint MSGCODE = 47002;

		static TRDBankTransOrderANS()
		{
			lock (FieldTagNums.SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(BusinessMessage<TRDBankTransOrderANS>.GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>()
					{
					});
				}
			}
		}

		public TRDBankTransOrderANS()
			: base(MSGCODE)
		{ }


		protected override object NewObject()
		{
			return new TRDBankTransOrderANS();
		}


	}
}
