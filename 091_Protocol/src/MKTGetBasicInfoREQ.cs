/*
 * Defines the request message with code 80055, which carries a quotation source and two int64
 * version numbers. The static constructor registers its field tags under a lock. Each property
 * reads or writes the StaticFields slot whose index equals its DataMember Order, so slot index and
 * serialization order line up.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using D = global::QUABETRO;

namespace Protocol
{
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class MKTGetBasicInfoREQ: BusinessMessage<MKTGetBasicInfoREQ>
	{
		public const uint MSGCODE = 80055;
		/// <summary>
		/// The Count check leaves an already filled tag list untouched, so the base tags and this
		/// message's three tags are each added at most once. Base tags go first, then
		/// QuotationSource and the two version numbers in slot order 5 to 7.
		/// </summary>
		static MKTGetBasicInfoREQ()
		{
			lock (D.Component<MKTGetBasicInfoREQ>.FieldTagNums.SyncRoot)
			{
				if (D.Component<MKTGetBasicInfoREQ>.FieldTagNums.Count == 0)
				{
					D.Component<MKTGetBasicInfoREQ>.FieldTagNums.AddRange(BusinessMessage<MKTGetBasicInfoREQ>.GetBaseFieldTags());
					D.Component<MKTGetBasicInfoREQ>.FieldTagNums.AddRange(new List<ushort> { FieldNumbers.QuotationSource, FieldNumbers.StockBasicInfoStaticVer, FieldNumbers.StockBasicInfoDynamicVer});
				}
			}
		}
		
		public MKTGetBasicInfoREQ () : base(MKTGetBasicInfoREQ.MSGCODE) { }
		protected override object NewObject() { return new MKTGetBasicInfoREQ(); }
		
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public D::StringField QuotationSource
		{
			get { return (D::StringField) this.StaticFields[5];  }
			set { this.SetStaticFieldValue(5, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public D::Int64Field StockBasicInfoStaticVer
		{
			get { return (D::Int64Field) this.StaticFields[6];  }
			set { this.SetStaticFieldValue(6, value); }
		}
		
		[DataMember(EmitDefaultValue = false, Order = 7)]
		public D::Int64Field StockBasicInfoDynamicVer
		{
			get { return (D::Int64Field) this.StaticFields[7];  }
			set { this.SetStaticFieldValue(7, value); }
		}
	}
}
