/*
 * Defines the request message with code 80025, which carries a flag, a fund ID and an int64 static
 * version. Its static constructor fills the tag list once under a lock, base tags first. Each
 * property reads or writes the StaticFields slot equal to its DataMember Order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using D = global::QUABETRO;

namespace Protocol
{
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class MKTGetETFCodeDetailsREQ: BusinessMessage<MKTGetETFCodeDetailsREQ>
	{
		public const uint MSGCODE = 80025;
		static MKTGetETFCodeDetailsREQ()
		{
			lock (D.Component<MKTGetETFCodeDetailsREQ>.FieldTagNums.SyncRoot)
			{
				if (D.Component<MKTGetETFCodeDetailsREQ>.FieldTagNums.Count == 0)
				{
					D.Component<MKTGetETFCodeDetailsREQ>.FieldTagNums.AddRange(BusinessMessage<MKTGetETFCodeDetailsREQ>.GetBaseFieldTags());
					// These tags follow the order of slots 5 to 7. This message registers no
					// required tags of its own.
					D.Component<MKTGetETFCodeDetailsREQ>.FieldTagNums.AddRange(new List<ushort> { FieldNumbers.Flag, FieldNumbers.FundID, FieldNumbers.StockBasicInfoStaticVer});
				}
			}
		}
		
		public MKTGetETFCodeDetailsREQ () : base(MKTGetETFCodeDetailsREQ.MSGCODE) { }
		protected override object NewObject() { return new MKTGetETFCodeDetailsREQ(); }
		
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public D::Int32Field Flag
		{
			get { return (D::Int32Field) this.StaticFields[5];  }
			set { this.SetStaticFieldValue(5, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public D::StringField FundID
		{
			get { return (D::StringField) this.StaticFields[6];  }
			set { this.SetStaticFieldValue(6, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 7)]
		public D::Int64Field StockBasicInfoStaticVer
		{
			get { return (D::Int64Field) this.StaticFields[7];  }
			set { this.SetStaticFieldValue(7, value); }
		}
	}
}
