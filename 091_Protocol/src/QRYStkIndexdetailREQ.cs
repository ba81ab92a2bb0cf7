/*
 * Defines the request message with code 86015, which has AuthCode, IndexExchId and IndexID as
 * plain fields and no repeating group. Its static constructor appends these three tags after the
 * base tags once, and the properties map them to StaticFields slots 5, 6 and 7 in that order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;

namespace Protocol
{
	[DataContract(Namespace="http://hts.example/Protocol")]
	public sealed class QRYStkIndexdetailREQ : BusinessMessage<QRYStkIndexdetailREQ>
	{
	
		public const uint MSGCODE = 86015U;
		
		static QRYStkIndexdetailREQ()
		{
			lock (Component<QRYStkIndexdetailREQ>.FieldTagNums.SyncRoot)
			{
			  	if (Component<QRYStkIndexdetailREQ>.FieldTagNums.Count == 0)
			  	{
					Component<QRYStkIndexdetailREQ>.FieldTagNums.AddRange(BusinessMessage<QRYStkIndexdetailREQ>.GetBaseFieldTags());
				
					Component<QRYStkIndexdetailREQ>.FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.AuthCode, FieldNumbers.IndexExchId, FieldNumbers.IndexID, 
					});
				}
			}
		}
		
		public QRYStkIndexdetailREQ(): base(MSGCODE)
		{
		}
		
		protected override object NewObject()
		{
			return new QRYStkIndexdetailREQ();
		}
		
		[DataMember(Order=5, EmitDefaultValue=false)]
		public QUABETRO.StringField AuthCode
		{
			get { return (QUABETRO.StringField)StaticFields[5]; }
			// Like the other two fields here, this is written through SetStaticFieldValue rather
			// than stored into the slot directly.
			set	{ SetStaticFieldValue(5, value); }
		}
		
		[DataMember(Order=6, EmitDefaultValue=false)]
		public QUABETRO.CharField IndexExchId
		{
			// IndexExchId is a CharField and IndexID a StringField, the same field types that the
			// IndexGroup items of QRYStkIndexANS use.
			get { return (QUABETRO.CharField)StaticFields[6]; }
			set	{ SetStaticFieldValue(6, value); }
		}
		
		[DataMember(Order=7, EmitDefaultValue=false)]
		public QUABETRO.StringField IndexID
		{
			get { return (QUABETRO.StringField)StaticFields[7]; }
			set	{ SetStaticFieldValue(7, value); }
		}
	}
}
