/*
 * Defines a request message with four StringFields, AcctID, CurrencyID, ThirdSystemId and BankID,
 * which follow the shared base fields. The static constructor locks the tag list's SyncRoot and
 * fills the list only while it is empty, so the tags are never appended twice. The instance
 * constructor stamps every message with MSGCODE.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class GWQRYAccountFetchUsableAmtREQ : BusinessMessage<GWQRYAccountFetchUsableAmtREQ>
	{
		public const uint MSGCODE = 0x00102CDD;
		static GWQRYAccountFetchUsableAmtREQ()
		{
			lock (FieldTagNums.SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					// Base tags are appended first. The four own fields then follow in the same
					// order as the Order values 5 to 8 and the slots their properties use below.
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.AcctID,
						FieldNumbers.CurrencyID,
						FieldNumbers.ThirdSystemId,
						FieldNumbers.BankID,
					});
				}
			}
		}
		public GWQRYAccountFetchUsableAmtREQ() : base(MSGCODE) {}
		protected override object NewObject() { return new GWQRYAccountFetchUsableAmtREQ(); }
		
		#region Field Tags
		#region Base Fields
		#endregion
		
		#region Namespace Fields
		[DataMember(EmitDefaultValue = false, Order = 5)] 
		public StringField AcctID
		{
			get { return (StringField) StaticFields[5]; }
			set { SetStaticFieldValue(5, value); }
		}
		[DataMember(EmitDefaultValue = false, Order = 6)] 
		public StringField CurrencyID
		{
			get { return (StringField) StaticFields[6]; }
			set { SetStaticFieldValue(6, value); }
		}
		[DataMember(EmitDefaultValue = false, Order = 7)] 
		public StringField ThirdSystemId
		{
			get { return (StringField) StaticFields[7]; }
			set { SetStaticFieldValue(7, value); }
		}
		[DataMember(EmitDefaultValue = false, Order = 8)] 
		public StringField BankID
		{
			get { return (StringField) StaticFields[8]; }
			set { SetStaticFieldValue(8, value); }
		}
		#endregion
		#endregion
	}
}
