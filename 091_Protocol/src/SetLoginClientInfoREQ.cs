/*
 * Defines the request with code 0x271D, which sends UpdateFlag, NewPassword and a repeating group
 * of login client info entries. The message registers the base tags and then these three tags.
 * They match property slots 5, 6 and 7. Each entry registers nine tags in the same order as its
 * slots 0 to 8. The scalar properties are set through SetStaticFieldValue. The group is stored in
 * its slot directly.
 */
using System.Collections;
using System.Collections.Generic;
using QUABETRO;
using System.Runtime.Serialization;

namespace Protocol
{
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class SetLoginClientInfoREQ : BusinessMessage<SetLoginClientInfoREQ>
	{
		public const uint MSGCODE = 0x271D;

		static SetLoginClientInfoREQ()
		{
			lock (((ICollection)Component<SetLoginClientInfoREQ>.FieldTagNums).SyncRoot)
			{
				if (Component<SetLoginClientInfoREQ>.FieldTagNums.Count == 0)
				{
					// The three tags follow slot order: UpdateFlag is slot 5, NewPassword slot 6
					// and the group slot 7.
					Component<SetLoginClientInfoREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
					Component<SetLoginClientInfoREQ>.FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.UpdateFlag,
						FieldNumbers.NewPassword,
						FieldNumbers.SetLoginClientInfo
					});
				}
			}
		}

		public SetLoginClientInfoREQ()
			: base(MSGCODE)
		{
		}

		protected override object NewObject()
		{
			return new SetLoginClientInfoREQ();
		}


		[DataMember(EmitDefaultValue = false, Order = 5)]
		public CharField UpdateFlag
		{
			get { return (CharField)StaticFields[5]; }
			set { SetStaticFieldValue(5, value); }
		}


		[DataMember(EmitDefaultValue = false, Order = 6)]
		public StringField NewPassword
		{
			get { return (StringField)StaticFields[6]; }
			set { SetStaticFieldValue(6, value); }
		}


		[DataMember(EmitDefaultValue = false, Order = 7)]
		public SetLoginClientInfo SetLoginClientInfoGroup
		{
			get { return (SetLoginClientInfo)StaticFields[7]; }
			// Direct slot write, unlike the two scalar properties above; the getter's cast returns
			// null when no group was set.
			set { StaticFields[7] = value; }
		}


		#region Nested type: SetLoginClientInfo

		/// <summary>
		/// SetLoginClientInfo 
		/// </summary>
		[DataContract(Namespace = "http://hts.example/Protocol")]
		public sealed class SetLoginClientInfo : Group<SetLoginClientInfo.SetLoginClientInfoItem>
		{
			public static readonly Tag TAGNUM = (Tag)FieldNumbers.SetLoginClientInfo;

			/// <summary>
			/// TAGNUM is declared first, so it is already assigned when this entry is built during
			/// static initialization.
			/// </summary>
			private static SetLoginClientInfoItem item = new SetLoginClientInfoItem();

			public SetLoginClientInfo()
				: base(TAGNUM)
			{
			}

			protected override object NewObject()
			{
				return new SetLoginClientInfo();
			}

			/// <summary>
			/// SetLoginClientInfoItem
			/// </summary>
			[DataContract(Namespace = "http://hts.example/Protocol")]
			public sealed class SetLoginClientInfoItem : GroupItem<SetLoginClientInfoItem>
			{
				static SetLoginClientInfoItem()
				{
					lock (((ICollection)Component<SetLoginClientInfoItem>.FieldTagNums).SyncRoot)
					{
						if (Component<SetLoginClientInfoItem>.FieldTagNums.Count == 0)
						{
							// List position equals property slot, e.g. memo is fourth at slot 3
							// and PermitFlag ninth at slot 8; change both together.
							Component<SetLoginClientInfoItem>.FieldTagNums.AddRange(new List<ushort>
							{
								FieldNumbers.AuthCode,
								FieldNumbers.LoginID,
								FieldNumbers.AcctIdNum,
								FieldNumbers.memo,
								FieldNumbers.ClientType,
								FieldNumbers.ExpireDate,
								FieldNumbers.PermissionStatus,
								FieldNumbers.AuthCodeType,
								FieldNumbers.PermitFlag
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
				public StringField LoginID
				{
					get { return (StringField)StaticFields[1]; }
					set { SetStaticFieldValue(1, value); }
				}


				[DataMember(EmitDefaultValue = false, Order = 2)]
				public Int16Field AcctIdNum
				{
					get { return (Int16Field)StaticFields[2]; }
					set { SetStaticFieldValue(2, value); }
				}


				[DataMember(EmitDefaultValue = false, Order = 3)]
				public StringField memo
				{
					get { return (StringField)StaticFields[3]; }
					set { SetStaticFieldValue(3, value); }
				}


				[DataMember(EmitDefaultValue = false, Order = 4)]
				public Int16Field ClientType
				{
					get { return (Int16Field)StaticFields[4]; }
					set { SetStaticFieldValue(4, value); }
				}


				/// <summary>
				/// Carried as a 64-bit integer field, unlike the string-typed fields here.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 5)]
				public Int64Field ExpireDate
				{
					get { return (Int64Field)StaticFields[5]; }
					set { SetStaticFieldValue(5, value); }
				}


				[DataMember(EmitDefaultValue = false, Order = 6)]
				public Int16Field PermissionStatus
				{
					get { return (Int16Field)StaticFields[6]; }
					set { SetStaticFieldValue(6, value); }
				}


				[DataMember(EmitDefaultValue = false, Order = 7)]
				public CharField AuthCodeType
				{
					get { return (CharField)StaticFields[7]; }
					set { SetStaticFieldValue(7, value); }
				}


				[DataMember(EmitDefaultValue = false, Order = 8)]
				public CharField PermitFlag
				{
					get { return (CharField)StaticFields[8]; }
					set { SetStaticFieldValue(8, value); }
				}

				/// <summary>
				/// Uses the enclosing SetLoginClientInfo.TAGNUM, so the group and its entries share
				/// one tag.
				/// </summary>
				public SetLoginClientInfoItem()
					: base(TAGNUM)
				{
				}

				protected override object NewObject()
				{
					return new SetLoginClientInfoItem();
				}
			}
		}

		#endregion
	}
}
