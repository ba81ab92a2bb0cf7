/*
 * Defines the request message with code 86011. It has no fields of its own, so its static
 * constructor fills the tag list with the base tags only, once, under the list's lock.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;

namespace Protocol
{
	[DataContract(Namespace="http://hts.example/Protocol")]
	public sealed class QRYStkIndexREQ : BusinessMessage<QRYStkIndexREQ>
	{
	
		public const uint MSGCODE = 86011U;
		
		static QRYStkIndexREQ()
		{
			lock (Component<QRYStkIndexREQ>.FieldTagNums.SyncRoot)
			{
			  	if (Component<QRYStkIndexREQ>.FieldTagNums.Count == 0)
			  	{
					Component<QRYStkIndexREQ>.FieldTagNums.AddRange(BusinessMessage<QRYStkIndexREQ>.GetBaseFieldTags());
				
					// The list is empty, so nothing is appended after the base tags.
					Component<QRYStkIndexREQ>.FieldTagNums.AddRange(new List<ushort>
					{
					});
				}
			}
		}
		
		public QRYStkIndexREQ(): base(MSGCODE)
		{
		}
		
		protected override object NewObject()
		{
			return new QRYStkIndexREQ();
		}
	}
}
