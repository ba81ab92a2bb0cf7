/*
 * Defines the set request with code 0x2721, carrying a repeating group whose entries each describe
 * one login client account. The message registers the base tags plus the group tag, and the group
 * sits in slot 5. Each entry registers twelve tags, from AuthCode to UpdateFlag, in the same order
 * as the slot indices 0 to 11 used by its properties. The entry resembles the
 * QRYLoginClientAccountANS entry but adds AuthCode, PasswordFlag and UpdateFlag and drops
 * LastModifyTime.
 */
using System.Collections;
using System.Collections.Generic;
using QUABETRO;
using System.Runtime.Serialization;

namespace Protocol
{
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class SETLoginClientAccountREQ : BusinessMessage<SETLoginClientAccountREQ>
	{
		public const uint MSGCODE = 0x2721;

		static SETLoginClientAccountREQ()
		{
			// Fill-once guard: the tags are appended only while the shared list is empty, under
			// its SyncRoot lock.
			lock (((ICollection)Component<SETLoginClientAccountREQ>.FieldTagNums).SyncRoot)
			{
				if (Component<SETLoginClientAccountREQ>.FieldTagNums.Count == 0)
				{
					// Order matters: base tags first, then the group tag whose value the property
					// at slot 5 holds.
					Component<SETLoginClientAccountREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
					Component<SETLoginClientAccountREQ>.FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.SetLoginClientAccountInfo
					});
				}
			}
		}

		public SETLoginClientAccountREQ()
			: base(MSGCODE)
		{
		}

		protected override object NewObject()
		{
			return new SETLoginClientAccountREQ();
		}


		/// <summary>
		/// The getter is a plain cast, so null comes back as null, but a slot holding another type
		/// would throw InvalidCastException; the setter writes the slot directly instead of using
		/// SetStaticFieldValue.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public SetLoginClientAccountInfo SetLoginClientAccountInfoGroup
		{
			get { return (SetLoginClientAccountInfo)StaticFields[5]; }
			set { StaticFields[5] = value; }
		}


		#region Nested type: SetLoginClientAccountInfo

		/// <summary>
		/// SetLoginClientAccountInfo 
		/// </summary>
		[DataContract(Namespace = "http://hts.example/Protocol")]
		public sealed class SetLoginClientAccountInfo : Group<SetLoginClientAccountInfo.SetLoginClientAccountInfoItem>
		{
			public static readonly Tag TAGNUM = (Tag)FieldNumbers.SetLoginClientAccountInfo;

			/// <summary>
			/// Initialized after TAGNUM because static initializers run in textual order; building
			/// it also runs the entry type's static constructor.
			/// </summary>
			private static SetLoginClientAccountInfoItem item = new SetLoginClientAccountInfoItem();

			public SetLoginClientAccountInfo()
				: base(TAGNUM)
			{
			}

			protected override object NewObject()
			{
				return new SetLoginClientAccountInfo();
			}

			/// <summary>
			/// SetLoginClientAccountInfoItem
			/// </summary>
			[DataContract(Namespace = "http://hts.example/Protocol")]
			public sealed class SetLoginClientAccountInfoItem : GroupItem<SetLoginClientAccountInfoItem>
			{
				static SetLoginClientAccountInfoItem()
				{
					lock (((ICollection)Component<SetLoginClientAccountInfoItem>.FieldTagNums).SyncRoot)
					{
						if (Component<SetLoginClientAccountInfoItem>.FieldTagNums.Count == 0)
						{
							// List position equals property slot: AuthCode is first at slot 0,
							// UpdateFlag is twelfth at slot 11.
							Component<SetLoginClientAccountInfoItem>.FieldTagNums.AddRange(new List<ushort>
							{
								FieldNumbers.AuthCode,
								FieldNumbers.InternalAcctId,
								FieldNumbers.AcctID,
								FieldNumbers.CurrencyID,
								FieldNumbers.TradePwd,
								FieldNumbers.PasswordFlag,
								FieldNumbers.ThirdSystemId,
								FieldNumbers.AcctAttribute,
								FieldNumbers.AcctName,
								FieldNumbers.SequenceNo,
								FieldNumbers.AttachInternalAcctId,
								FieldNumbers.UpdateFlag
							});
						}
					}
				}

				[DataMember(EmitDefaultValue = false, Order = 0)]
				public StringField AuthCode
				{
					get { return (StringField)StaticFields[0]; }
					set { SetStaticFieldValue(0, value); }
				}


				[DataMember(EmitDefaultValue = false, Order = 1)]
				public Int64Field InternalAcctId
				{
					get { return (Int64Field)StaticFields[1]; }
					set { SetStaticFieldValue(1, value); }
				}


				[DataMember(EmitDefaultValue = false, Order = 2)]
				public StringField AcctID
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


				/// <summary>
				/// PasswordFlag at slot 5 pushes ThirdSystemId to slot 6, while the answer entry
				/// keeps ThirdSystemId at slot 2, so fields cannot be copied between the two entry
				/// types by slot index.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 5)]
				public CharField PasswordFlag
				{
					get { return (CharField)StaticFields[5]; }
					set { SetStaticFieldValue(5, value); }
				}


				[DataMember(EmitDefaultValue = false, Order = 6)]
				public StringField ThirdSystemId
				{
					get { return (StringField)StaticFields[6]; }
					set { SetStaticFieldValue(6, value); }
				}


				[DataMember(EmitDefaultValue = false, Order = 7)]
				public CharField AcctAttribute
				{
					get { return (CharField)StaticFields[7]; }
					set { SetStaticFieldValue(7, value); }
				}


				[DataMember(EmitDefaultValue = false, Order = 8)]
				public StringField AcctName
				{
					get { return (StringField)StaticFields[8]; }
					set { SetStaticFieldValue(8, value); }
				}


				[DataMember(EmitDefaultValue = false, Order = 9)]
				public Int32Field SequenceNo
				{
					get { return (Int32Field)StaticFields[9]; }
					set { SetStaticFieldValue(9, value); }
				}


				[DataMember(EmitDefaultValue = false, Order = 10)]
				public Int64Field AttachInternalAcctId
				{
					get { return (Int64Field)StaticFields[10]; }
					set { SetStaticFieldValue(10, value); }
				}


				[DataMember(EmitDefaultValue = false, Order = 11)]
				public CharField UpdateFlag
				{
					get { return (CharField)StaticFields[11]; }
					set { SetStaticFieldValue(11, value); }
				}

				/// <summary>
				/// TAGNUM here is the enclosing SetLoginClientAccountInfo.TAGNUM, so each entry
				/// shares the group's tag.
				/// </summary>
				public SetLoginClientAccountInfoItem()
					: base(TAGNUM)
				{
				}

				protected override object NewObject()
				{
					return new SetLoginClientAccountInfoItem();
				}
			}
		}

		#endregion
	}
}
