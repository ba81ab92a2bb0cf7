/*
 * Defines the answer message with code 0x2720, which carries a repeating group of login client
 * account entries. The static constructors register field tag numbers for each type. The message
 * registers the base tags plus the group tag. Each entry registers ten tags, in the same order as
 * the slot indices its typed properties read and write. DataContract attributes give the same
 * shape a serialized form, and unset members are left out of it.
 */
using System.Collections;
using System.Collections.Generic;
using QUABETRO;
using System.Runtime.Serialization;

namespace Protocol
{
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class QRYLoginClientAccountANS : BusinessMessage<QRYLoginClientAccountANS>
	{
		/// <summary>
		/// One above QRYLoginClientAccountREQ.MSGCODE (0x271F); the parameterless constructor hands
		/// it to the base.
		/// </summary>
		public const uint MSGCODE = 0x2720;

		static QRYLoginClientAccountANS()
		{
			// Locks the shared tag list and checks Count, so tags are appended only while the list
			// is still empty; a later pass sees Count above zero and adds nothing, so no tag is
			// listed twice.
			lock (((ICollection)Component<QRYLoginClientAccountANS>.FieldTagNums).SyncRoot)
			{
				if (Component<QRYLoginClientAccountANS>.FieldTagNums.Count == 0)
				{
					// Base tags go first and the group tag after them; the group property uses
					// slot 5, the same number as its DataMember Order.
					Component<QRYLoginClientAccountANS>.FieldTagNums.AddRange(GetBaseFieldTags());
					Component<QRYLoginClientAccountANS>.FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.LoginClientAccounts
					});
				}
			}
		}

		public QRYLoginClientAccountANS()
			: base(MSGCODE)
		{
		}

		protected override object NewObject()
		{
			return new QRYLoginClientAccountANS();
		}


		/// <summary>
		/// Stored straight into slot 5 rather than through SetStaticFieldValue, as the scalar
		/// fields are; with EmitDefaultValue = false it is left out of serialized output while
		/// null.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public LoginClientAccounts LoginClientAccountsGroup
		{
			get { return (LoginClientAccounts)StaticFields[5]; }
			set { StaticFields[5] = value; }
		}


		#region Nested type: LoginClientAccounts

		/// <summary>
		/// LoginClientAccounts 
		/// </summary>
		[DataContract(Namespace = "http://hts.example/Protocol")]
		public sealed class LoginClientAccounts : Group<LoginClientAccounts.LoginClientAccountsItem>
		{
			public static readonly Tag TAGNUM = (Tag)FieldNumbers.LoginClientAccounts;

			/// <summary>
			/// Static fields initialize in textual order, so TAGNUM is already set when this entry
			/// is built, and building it runs the entry type's static constructor; moved above
			/// TAGNUM, the entry would be built with an unset tag.
			/// </summary>
			private static LoginClientAccountsItem item = new LoginClientAccountsItem();

			public LoginClientAccounts()
				: base(TAGNUM)
			{
			}

			protected override object NewObject()
			{
				return new LoginClientAccounts();
			}

			/// <summary>
			/// LoginClientAccountsItem
			/// </summary>
			[DataContract(Namespace = "http://hts.example/Protocol")]
			public sealed class LoginClientAccountsItem : GroupItem<LoginClientAccountsItem>
			{
				/// <summary>
				/// Each tag's position in this list equals the slot its property uses, e.g.
				/// SequenceNo is eighth and reads slot 7; keep the two in step when adding or
				/// reordering fields.
				/// </summary>
				static LoginClientAccountsItem()
				{
					lock (((ICollection)Component<LoginClientAccountsItem>.FieldTagNums).SyncRoot)
					{
						if (Component<LoginClientAccountsItem>.FieldTagNums.Count == 0)
						{
							Component<LoginClientAccountsItem>.FieldTagNums.AddRange(new List<ushort>
							{
								FieldNumbers.InternalAcctId,
								FieldNumbers.AcctID,
								FieldNumbers.ThirdSystemId,
								FieldNumbers.CurrencyID,
								FieldNumbers.TradePwd,
								FieldNumbers.AcctName,
								FieldNumbers.AcctAttribute,
								FieldNumbers.SequenceNo,
								FieldNumbers.LastModifyTime,
								FieldNumbers.AttachInternalAcctId
							});
						}
					}
				}

				[DataMember(EmitDefaultValue = false, Order = 0)]
				public Int64Field InternalAcctId
				{
					get { return (Int64Field)StaticFields[0]; }
					set { SetStaticFieldValue(0, value); }
				}


				[DataMember(EmitDefaultValue = false, Order = 1)]
				public StringField AcctID
				{
					get { return (StringField)StaticFields[1]; }
					set { SetStaticFieldValue(1, value); }
				}


				[DataMember(EmitDefaultValue = false, Order = 2)]
				public StringField ThirdSystemId
				{
					get { return (StringField)StaticFields[2]; }
					set { SetStaticFieldValue(2, value); }
				}


				[DataMember(EmitDefaultValue = false, Order = 3)]
				public StringField CurrencyID
				{
					get { return (StringField)StaticFields[3]; }
					set { SetStaticFieldValue(3, value); }
				}


				[DataMember(EmitDefaultValue = false, Order = 4)]
				public StringField TradePwd
				{
					get { return (StringField)StaticFields[4]; }
					set { SetStaticFieldValue(4, value); }
				}


				[DataMember(EmitDefaultValue = false, Order = 5)]
				public StringField AcctName
				{
					get { return (StringField)StaticFields[5]; }
					set { SetStaticFieldValue(5, value); }
				}


				[DataMember(EmitDefaultValue = false, Order = 6)]
				public CharField AcctAttribute
				{
					get { return (CharField)StaticFields[6]; }
					set { SetStaticFieldValue(6, value); }
				}


				[DataMember(EmitDefaultValue = false, Order = 7)]
				public Int32Field SequenceNo
				{
					get { return (Int32Field)StaticFields[7]; }
					set { SetStaticFieldValue(7, value); }
				}


				[DataMember(EmitDefaultValue = false, Order = 8)]
				public Int64Field LastModifyTime
				{
					get { return (Int64Field)StaticFields[8]; }
					set { SetStaticFieldValue(8, value); }
				}


				[DataMember(EmitDefaultValue = false, Order = 9)]
				public Int64Field AttachInternalAcctId
				{
					get { return (Int64Field)StaticFields[9]; }
					set { SetStaticFieldValue(9, value); }
				}

				/// <summary>
				/// TAGNUM resolves to the enclosing LoginClientAccounts.TAGNUM, so every entry
				/// carries the group's tag.
				/// </summary>
				public LoginClientAccountsItem()
					: base(TAGNUM)
				{
				}

				protected override object NewObject()
				{
					return new LoginClientAccountsItem();
				}
			}
		}

		#endregion
	}
}
