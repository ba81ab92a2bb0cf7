/*
 * Defines a message class that carries an account ID, trade password, currency, account attribute
 * and third-system ID as typed fields under message code 1062001U. The static constructor fills
 * the shared tag list once, with base tags first and these five after them. Each property then
 * reads or writes the StaticFields slot at that tag's position, so the slot number, the DataMember
 * Order and the list order are kept in step.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
	/// <summary>
	/// 查询资金账号资产请求
	/// </summary>
	[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class GWQRYAccountAssetREQ : BusinessMessage<GWQRYAccountAssetREQ>
	{
		public const uint MSGCODE = 1062001U;

		static GWQRYAccountAssetREQ()
		{
			lock (FieldTagNums.SyncRoot)
			{
				// Tags are added under the SyncRoot lock and only while the list is empty, so a
				// list that is already filled does not get a second copy. Because the base tags
				// come first, AcctID lands at slot 5, which matches its getter and its Order.
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort> 
												{
													FieldNumbers.AcctID,
													FieldNumbers.TradePwd,
													FieldNumbers.CurrencyID,
													FieldNumbers.AcctAttribute,
													FieldNumbers.ThirdSystemId,
												});
				}
			}
		}

		public GWQRYAccountAssetREQ()
			: base(MSGCODE)
		{
		}

		protected override object NewObject()
		{
			return new GWQRYAccountAssetREQ();
		}

		/// <summary>
		/// With EmitDefaultValue = false, this member is left out of DataContract output while it
		/// holds its default value.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public StringField AcctID
		{
			get { return (StringField)StaticFields[5]; }
			set { this.SetStaticFieldValue(5, value); }
		}

		[DataMember(EmitDefaultValue = false, Order = 6)]
		public StringField TradePwd
		{
			get { return (StringField)StaticFields[6]; }
			set { this.SetStaticFieldValue(6, value); }
		}

		[DataMember(EmitDefaultValue = false, Order = 7)]
		public StringField CurrencyID
		{
			get { return (StringField)StaticFields[7]; }
			set { this.SetStaticFieldValue(7, value); }
		}

		[DataMember(EmitDefaultValue = false, Order = 8)]
		public CharField AcctAttribute
		{
			get { return (CharField)StaticFields[8]; }
			set { this.SetStaticFieldValue(8, value); }
		}

		[DataMember(EmitDefaultValue = false, Order = 9)]
		public StringField  ThirdSystemId
		{
			get { return (StringField)StaticFields[9]; }
			set { this.SetStaticFieldValue(9, value); }
		}

	}
}
