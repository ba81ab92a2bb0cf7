/*
 * Defines a request message with code 0x00102CD9, one below GWQRYFutureSyncMarginANS. Its five
 * fields are the same as those of GWQRYFutureSyncCommisionREQ: an Int64Field InternalAcctId and
 * the StringFields AcctID, CurrencyID, ThirdSystemId and GrantExchList. The static constructor
 * locks the list's SyncRoot and appends the base tags and then these five, but only while the list
 * is empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class GWQRYFutureSyncMarginREQ : BusinessMessage<GWQRYFutureSyncMarginREQ>
	{
		public const uint MSGCODE = 0x00102CD9;
		static GWQRYFutureSyncMarginREQ()
		{
			lock (FieldTagNums.SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.InternalAcctId,
						FieldNumbers.AcctID,
						FieldNumbers.CurrencyID,
						FieldNumbers.ThirdSystemId,
						FieldNumbers.GrantExchList,
					});
				}
			}
		}
		public GWQRYFutureSyncMarginREQ() : base(MSGCODE) {}
		protected override object NewObject() { return new GWQRYFutureSyncMarginREQ(); }
		
		#region Field Tags
		#region Base Fields
		#endregion
		
		#region Namespace Fields
		[DataMember(EmitDefaultValue = false, Order = 5)] 
		public Int64Field InternalAcctId
		{
			// Slots 5 to 9 follow both the tag order in the static constructor and the DataMember
			// Order values. A new field must keep all three in step.
			get { return (Int64Field) StaticFields[5]; }
			set { SetStaticFieldValue(5, value); }
		}
		[DataMember(EmitDefaultValue = false, Order = 6)] 
		public StringField AcctID
		{
			get { return (StringField) StaticFields[6]; }
			set { SetStaticFieldValue(6, value); }
		}
		[DataMember(EmitDefaultValue = false, Order = 7)] 
		public StringField CurrencyID
		{
			get { return (StringField) StaticFields[7]; }
			set { SetStaticFieldValue(7, value); }
		}
		[DataMember(EmitDefaultValue = false, Order = 8)] 
		public StringField ThirdSystemId
		{
			get { return (StringField) StaticFields[8]; }
			set { SetStaticFieldValue(8, value); }
		}
		[DataMember(EmitDefaultValue = false, Order = 9)] 
		public StringField GrantExchList
		{
			get { return (StringField) StaticFields[9]; }
			set { SetStaticFieldValue(9, value); }
		}
		#endregion
		#endregion
	}
}
