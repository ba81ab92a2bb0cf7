/*
 * Defines request message 1062021, whose answer is 1062022 above. The static constructor appends
 * five tags after the base tags. The properties map them to slots 5 to 9 in that order: four
 * strings and one char field.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	[DataContract(Namespace = "http://hts.vendor.example/Protocol")]
	public sealed class GWQRYOptionStockPositionREQ : BusinessMessage<global::Protocol.GWQRYOptionStockPositionREQ>
	{
		public GWQRYOptionStockPositionREQ() : base(MSGCODE) {}

		public const uint MSGCODE = 1062021;

		static GWQRYOptionStockPositionREQ()
		{
			// The tag list is filled only while it is empty. The order of tags here is the order
			// of the property slots.
			lock(Component<GWQRYOptionStockPositionREQ>.FieldTagNums.SyncRoot)
			{
				if(Component<GWQRYOptionStockPositionREQ>.FieldTagNums.Count == 0)
				{
					Component<GWQRYOptionStockPositionREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
					Component<GWQRYOptionStockPositionREQ>.FieldTagNums.AddRange(new List<ushort>()
					{
						FieldNumbers.AcctID,
						FieldNumbers.StkID,
						FieldNumbers.BSType,
						FieldNumbers.ThirdSystemId,
						FieldNumbers.RegID
					});
				}
			}
		}

		protected override object NewObject()
		{
			return new GWQRYOptionStockPositionREQ();
		}


		#region public properties

		/// <summary>
		/// The slot index matches the DataMember Order. Reordering one without the other breaks the
		/// pairing.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public StringField AcctID
		{
			get { return StaticFields[5] as StringField; }
			set { SetStaticFieldValue(5, value); }
		}

		[DataMember(EmitDefaultValue = false, Order = 6)]
		public StringField StkID
		{
			get { return StaticFields[6] as StringField; }
			set { SetStaticFieldValue(6, value); }
		}

		/// <summary>
		/// BSType is a CharField, unlike the string fields around it.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 7)]
		public CharField BSType
		{
			get { return StaticFields[7] as CharField; }
			set { SetStaticFieldValue(7, value); }
		}

		[DataMember(EmitDefaultValue = false, Order = 8)]
		public StringField ThirdSystemId
		{
			get { return StaticFields[8] as StringField; }
			set { SetStaticFieldValue(8, value); }
		}

		[DataMember(EmitDefaultValue = false, Order = 9)]
		public StringField RegID
		{
			get { return StaticFields[9] as StringField; }
			set { SetStaticFieldValue(9, value); }
		}
		
		#endregion

	}
}
