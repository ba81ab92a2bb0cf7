/*
 * Defines a request message with code 0x00102CDB, one below GWQRYFutureSyncCommisionANS. It
 * carries an Int64Field InternalAcctId and four StringFields after the base tags. The static
 * constructor locks the list's SyncRoot and appends the base tags and then its five own tags, but
 * only when the list is empty. Each property reads and writes a fixed slot from 5 to 9 that equals
 * its DataMember Order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class GWQRYFutureSyncCommisionREQ : BusinessMessage<GWQRYFutureSyncCommisionREQ>
	{
		public const uint MSGCODE = 0x00102CDB;
		static GWQRYFutureSyncCommisionREQ()
		{
			lock (FieldTagNums.SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					// This order lines up with the slots below, from InternalAcctId at 5 to
					// GrantExchList at 9. Keep the list in step with those slot numbers and Orders
					// whenever a field is added.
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
		public GWQRYFutureSyncCommisionREQ() : base(MSGCODE) {}
		protected override object NewObject() { return new GWQRYFutureSyncCommisionREQ(); }
		
		#region Field Tags
		#region Base Fields
		#endregion
		
		#region Namespace Fields
		[DataMember(EmitDefaultValue = false, Order = 5)] 
		public Int64Field InternalAcctId
		{
			// InternalAcctId is the only Int64Field here; the other four are StringFields.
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
