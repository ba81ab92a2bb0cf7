/*
 * Defines the request for a bank transfer, carrying eight fields in slots 5 through 12. Its static
 * constructor registers the base tags and then these eight tags, once, under the tag list's lock.
 * Each property reads or writes the slot whose index matches its tag's position after the base
 * tags, and its DataMember Order uses the same number.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;


namespace Protocol
{
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class TRDBankTransOrderREQ : BusinessMessage<TRDBankTransOrderREQ>
	{
		/// <summary>
		/// This code pairs with TRDBankTransOrderANS (47002), and the constructor hands it to the
		/// base.
		/// </summary>
		public new const uint MSGCODE = 47001;

		static TRDBankTransOrderREQ()
		{
			lock (FieldTagNums.SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(BusinessMessage<TRDBankTransOrderREQ>.GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>()
					{
						FieldNumbers.InternalAcctId,
						FieldNumbers.CurrencyID,
						FieldNumbers.BankID,
						FieldNumbers.BankName,
						FieldNumbers.SaveFetchFlag,
						FieldNumbers.BankPwd,
						FieldNumbers.AcctPwd,
						FieldNumbers.TransferAmt,
					});
				}
			}
		}

		public TRDBankTransOrderREQ()
			: base(MSGCODE)
		{ }


		/// <summary>
		/// Lets the generic base create a fresh, empty instance of this concrete sealed type.
		/// </summary>
		protected override object NewObject()
		{
			return new TRDBankTransOrderREQ();
		}

		[DataMember(EmitDefaultValue = false, Order = 5)]
		public Int64Field InternalAcctId
		{
			get
			{
				return (Int64Field)this.StaticFields[5];
			}
			set
			{
				this.SetStaticFieldValue(5, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 6)]
		public StringField CurrencyID
		{
			get
			{
				return (StringField)this.StaticFields[6];
			}
			set
			{
				this.SetStaticFieldValue(6, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 7)]
		public StringField BankID
		{
			get
			{
				return (StringField)this.StaticFields[7];
			}
			set
			{
				this.SetStaticFieldValue(7, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 8)]
		public StringField BankName
		{
			get
			{
				return (StringField)this.StaticFields[8];
			}
			set
			{
				this.SetStaticFieldValue(8, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 9)]
		public Int16Field SaveFetchFlag
		{
			get
			{
				return (Int16Field)this.StaticFields[9];
			}
			set
			{
				this.SetStaticFieldValue(9, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 10)]
		public StringField BankPwd
		{
			get
			{
				return (StringField)this.StaticFields[10];
			}
			set
			{
				this.SetStaticFieldValue(10, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 11)]
		public StringField AcctPwd
		{
			get
			{
				return (StringField)this.StaticFields[11];
			}
			set
			{
				this.SetStaticFieldValue(11, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 12)]
		public DoubleField TransferAmt
		{
			// TransferAmt is the eighth appended tag, so it lands in slot 5 + 7 = 12, the last
			// slot this request uses.
			get
			{
				return (DoubleField)this.StaticFields[12];
			}
			set
			{
				this.SetStaticFieldValue(12, value);
			}
		}

	}
}
