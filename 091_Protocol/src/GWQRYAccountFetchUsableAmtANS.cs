/*
 * Defines an answer message with a single DoubleField, FetchUsableAmt, placed after the shared
 * base fields. The static constructor fills the type's tag list only once, and every instance is
 * built with MSGCODE, which is one above the request class's 0x00102CDD.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class GWQRYAccountFetchUsableAmtANS : BusinessMessage<GWQRYAccountFetchUsableAmtANS>
	{
		public const uint MSGCODE = 0x00102CDE;
		static GWQRYAccountFetchUsableAmtANS()
		{
			lock (FieldTagNums.SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.FetchUsableAmt,
					});
				}
			}
		}
		public GWQRYAccountFetchUsableAmtANS() : base(MSGCODE) {}
		protected override object NewObject() { return new GWQRYAccountFetchUsableAmtANS(); }
		
		#region Field Tags
		#region Base Fields
		#endregion
		
		#region Namespace Fields
		[DataMember(EmitDefaultValue = false, Order = 5)] 
		public DoubleField FetchUsableAmt
		{
			// Slot 5 is the same number as the DataMember Order. The cast throws if the slot holds
			// some other field type.
			get { return (DoubleField) StaticFields[5]; }
			set { SetStaticFieldValue(5, value); }
		}
		#endregion
		#endregion
	}
}
