/*
 * Describes the answer for an executed bank transfer as sixteen typed fields, each registered as a
 * tag and reached through a numbered slot of the inherited StaticFields array. The static
 * constructor fills the tag list once, under its lock, with the base tags first and this message's
 * tags after them. The properties then index slots 5 through 20 in that same order. Each
 * DataMember Order equals its slot index, so serialization follows the tag order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;


namespace Protocol
{
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class TRDBankTransExecutionANS : BusinessMessage<TRDBankTransExecutionANS>
	{
		/// <summary>
		/// The new modifier hides the inherited MSGCODE, so code that reads the constant through
		/// the base type sees the base value, while the constructor passes this one, 47004, to the
		/// base.
		/// </summary>
		public new const uint MSGCODE = 47004;

		static TRDBankTransExecutionANS()
		{
			// Taking the lock and checking Count keep the tag list from being appended twice.
			lock (FieldTagNums.SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(BusinessMessage<TRDBankTransExecutionANS>.GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>()
					{
						FieldNumbers.OrderTime,
						FieldNumbers.OrigSerialNo,
						FieldNumbers.ContractNo,
						FieldNumbers.BankSerialNo,
						FieldNumbers.Sponsor,
						FieldNumbers.InternalAcctId,
						FieldNumbers.CurrencyID,
						FieldNumbers.BankID,
						FieldNumbers.BankName,
						FieldNumbers.BankAcctID,
						FieldNumbers.SaveFetchFlag,
						FieldNumbers.orderAmt,
						FieldNumbers.KnockTime,
						FieldNumbers.BankBalance,
						FieldNumbers.TransStatus,
						FieldNumbers.memo,
					});
				}
			}
		}

		public TRDBankTransExecutionANS()
			: base(MSGCODE)
		{ }


		protected override object NewObject()
		{
			return new TRDBankTransExecutionANS();
		}

		/// <summary>
		/// With EmitDefaultValue = false the data contract serializer skips this member when it
		/// holds its default value, and Order fixes its position in the output.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public Int64Field OrderTime
		{
			get
			{
				// The cast expects the slot to hold an Int64Field, and a value of another field
				// type stored here would fail at runtime.
				return (Int64Field)this.StaticFields[5];
			}
			set
			{
				this.SetStaticFieldValue(5, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 6)]
		public Int64Field OrigSerialNo
		{
			get
			{
				return (Int64Field)this.StaticFields[6];
			}
			set
			{
				this.SetStaticFieldValue(6, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 7)]
		public StringField ContractNo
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
		public Int64Field BankSerialNo
		{
			get
			{
				return (Int64Field)this.StaticFields[8];
			}
			set
			{
				this.SetStaticFieldValue(8, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 9)]
		public Int16Field Sponsor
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
		public Int64Field InternalAcctId
		{
			get
			{
				return (Int64Field)this.StaticFields[10];
			}
			set
			{
				this.SetStaticFieldValue(10, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 11)]
		public StringField CurrencyID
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
		public StringField BankID
		{
			get
			{
				return (StringField)this.StaticFields[12];
			}
			set
			{
				this.SetStaticFieldValue(12, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 13)]
		public StringField BankName
		{
			get
			{
				return (StringField)this.StaticFields[13];
			}
			set
			{
				this.SetStaticFieldValue(13, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 14)]
		public StringField BankAcctID
		{
			get
			{
				return (StringField)this.StaticFields[14];
			}
			set
			{
				this.SetStaticFieldValue(14, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 15)]
		public Int16Field SaveFetchFlag
		{
			get
			{
				return (Int16Field)this.StaticFields[15];
			}
			set
			{
				this.SetStaticFieldValue(15, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 16)]
		public DoubleField orderAmt
		{
			get
			{
				// orderAmt and BankBalance use DoubleField, so these amounts are binary
				// floating-point values rather than decimals.
				return (DoubleField)this.StaticFields[16];
			}
			set
			{
				this.SetStaticFieldValue(16, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 17)]
		public Int64Field KnockTime
		{
			get
			{
				return (Int64Field)this.StaticFields[17];
			}
			set
			{
				this.SetStaticFieldValue(17, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 18)]
		public DoubleField BankBalance
		{
			get
			{
				return (DoubleField)this.StaticFields[18];
			}
			set
			{
				this.SetStaticFieldValue(18, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 19)]
		public Int16Field TransStatus
		{
			get
			{
				return (Int16Field)this.StaticFields[19];
			}
			set
			{
				this.SetStaticFieldValue(19, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 20)]
		public StringField memo
		{
			get
			{
				// memo is the sixteenth appended tag, so its slot is 5 + 15 = 20, the highest slot
				// this message uses.
				return (StringField)this.StaticFields[20];
			}
			set
			{
				this.SetStaticFieldValue(20, value);
			}
		}
	}
}
