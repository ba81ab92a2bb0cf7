/*
 * Defines request message 1069001, which carries two string fields and a dynamic component. The
 * static constructor fills this type's shared tag list once, with the base tags first and then the
 * three tags below. The properties then read and write StaticFields slots 5 to 7 in that same
 * order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	[DataContract(Namespace = "http://hts.vendor.example/Protocol")]
	public sealed class GWQRYCommonQueryREQ : BusinessMessage<global::Protocol.GWQRYCommonQueryREQ>
	{
		public GWQRYCommonQueryREQ() : base(MSGCODE) {}

		public const uint MSGCODE = 1069001;

		static GWQRYCommonQueryREQ()
		{
			// The lock and the Count check leave an already filled list alone, so the tags are
			// never appended twice.
			lock(Component<GWQRYCommonQueryREQ>.FieldTagNums.SyncRoot)
			{
				if(Component<GWQRYCommonQueryREQ>.FieldTagNums.Count == 0)
				{
					Component<GWQRYCommonQueryREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
					Component<GWQRYCommonQueryREQ>.FieldTagNums.AddRange(new List<ushort>()
					{
						FieldNumbers.QueryCode,
						FieldNumbers.ResultID,
						ReserveFieldNumbers.DynamicComponent
					});
				}
			}
		}

		protected override object NewObject()
		{
			return new GWQRYCommonQueryREQ();
		}


		#region public properties

		[DataMember(EmitDefaultValue = false, Order = 5)]
		public StringField QueryCode
		{
			get { return StaticFields[5] as StringField; }
			set { SetStaticFieldValue(5, value); }
		}

		[DataMember(EmitDefaultValue = false, Order = 6)]
		public StringField ResultID
		{
			get { return StaticFields[6] as StringField; }
			set { SetStaticFieldValue(6, value); }
		}

		[DataMember(EmitDefaultValue = false, Order = 7)]
		public DynamicComponent DynamicComponent
		{
			get { return StaticFields[7] as DynamicComponent; }
			// Unlike the string setters, this one puts the object straight into slot 7 instead of
			// calling SetStaticFieldValue.
			set { StaticFields[7] = value; }
		}
		
		#endregion

	}
}
