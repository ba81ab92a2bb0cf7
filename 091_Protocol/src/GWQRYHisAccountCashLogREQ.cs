/*
 * Defines request message 1062011, which pairs with answer 1062012 above. The static constructor
 * appends six tags after the base tags. The properties map those six tags to StaticFields slots 5
 * to 10 in the same order: four strings followed by two Int64 date fields. Each setter goes
 * through SetStaticFieldValue.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	[DataContract(Namespace = "http://hts.vendor.example/Protocol")]
	public sealed class GWQRYHisAccountCashLogREQ : BusinessMessage<global::Protocol.GWQRYHisAccountCashLogREQ>
	{
		public GWQRYHisAccountCashLogREQ() : base(MSGCODE) {}

		public const uint MSGCODE = 1062011;

		static GWQRYHisAccountCashLogREQ()
		{
			// The lock plus the empty-list check fill the tag list only once. The order here fixes
			// the slot numbers used by the properties.
			lock(Component<GWQRYHisAccountCashLogREQ>.FieldTagNums.SyncRoot)
			{
				if(Component<GWQRYHisAccountCashLogREQ>.FieldTagNums.Count == 0)
				{
					Component<GWQRYHisAccountCashLogREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
					Component<GWQRYHisAccountCashLogREQ>.FieldTagNums.AddRange(new List<ushort>()
					{
						FieldNumbers.AcctID,
						FieldNumbers.TradePwd,
						FieldNumbers.ThirdSystemId,
						FieldNumbers.CurrencyID,
						FieldNumbers.BeginDate,
						FieldNumbers.EndDate
					});
				}
			}
		}

		protected override object NewObject()
		{
			return new GWQRYHisAccountCashLogREQ();
		}


		#region public properties

		/// <summary>
		/// The slot index equals the DataMember Order. Inserting a tag above means renumbering
		/// every later property.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public StringField AcctID
		{
			get { return StaticFields[5] as StringField; }
			set { SetStaticFieldValue(5, value); }
		}

		[DataMember(EmitDefaultValue = false, Order = 6)]
		public StringField TradePwd
		{
			get { return StaticFields[6] as StringField; }
			set { SetStaticFieldValue(6, value); }
		}

		[DataMember(EmitDefaultValue = false, Order = 7)]
		public StringField ThirdSystemId
		{
			get { return StaticFields[7] as StringField; }
			set { SetStaticFieldValue(7, value); }
		}

		[DataMember(EmitDefaultValue = false, Order = 8)]
		public StringField CurrencyID
		{
			get { return StaticFields[8] as StringField; }
			set { SetStaticFieldValue(8, value); }
		}

		/// <summary>
		/// BeginDate and EndDate are Int64Field, so the getters return null if a slot holds another
		/// field type.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 9)]
		public Int64Field BeginDate
		{
			get { return StaticFields[9] as Int64Field; }
			set { SetStaticFieldValue(9, value); }
		}

		[DataMember(EmitDefaultValue = false, Order = 10)]
		public Int64Field EndDate
		{
			get { return StaticFields[10] as Int64Field; }
			set { SetStaticFieldValue(10, value); }
		}
		
		#endregion

	}
}
