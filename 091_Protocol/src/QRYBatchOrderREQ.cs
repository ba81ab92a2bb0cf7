/*
 * Defines the batch order query request message, which carries no fields of its own: its static
 * constructor fills the tag list with only the base tags, and each instance gets MSGCODE.
 */
#pragma warning disable 1591
using System.Collections;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	/// <summary>
	/// 委托批量查询
	/// </summary>
	[DataContract(Namespace = Const.ProtocolNamespace)]
	public sealed class QRYBatchOrderREQ : BusinessMessage<QRYBatchOrderREQ>
	{
		public const uint MSGCODE = 63001;
		
		static QRYBatchOrderREQ()
		{
			lock (((ICollection)FieldTagNums).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
				}
			}
		}

		public QRYBatchOrderREQ() : base(MSGCODE) { }

		protected override object NewObject()
		{
			return new QRYBatchOrderREQ();
		}
	}
}
#pragma warning restore 1591
