/*
 * Declares request and answer message classes, each a BusinessMessage that carries a fixed numeric
 * message code and a static list of field tags. Each static constructor fills FieldTagNums once.
 * For the message classes, the base tags go in first and the class's own tags follow. Typed
 * properties read and write StaticFields slots in the same order as those tags. Repeating data is
 * modelled as a nested Group of GroupItem rows; each row has its own tag list, numbers its slots
 * from 0 and is built with its parent group's tag. Each NewObject gives the base classes a fresh,
 * empty instance of the concrete type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using DMP = QUABETRO;
namespace Protocol
{
	[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class QRYThirdSystemInfoANS : BusinessMessage<QRYThirdSystemInfoANS>
	{
		/// <summary>
		/// Passed to the base constructor by every instance, so each object of this type carries
		/// code 19062.
		/// </summary>
		public const uint MSGCODE = 19062;
		static QRYThirdSystemInfoANS()
		{
			// Locks the list's SyncRoot and fills the list only while it is empty, so the base
			// tags and this class's tags are appended at most once and never doubled.
			lock (((ICollection)FieldTagNums).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					// Base tags are added before this class's own tags; the group property below
					// reads slot 5 for the one tag appended on the next line.
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort> { FieldNumbers.ThirdSystemInfo });
				}
			}
		}
		/// <summary>
		/// Every instance gets MSGCODE here, whether a caller creates it or NewObject does.
		/// </summary>
		public QRYThirdSystemInfoANS()
			: base(MSGCODE)
		{
		}
		/// <summary>
		/// Returns a new, empty instance of this concrete type; its code is set by the constructor,
		/// and no field values are carried over.
		/// </summary>
		protected override object NewObject()
		{
			return new QRYThirdSystemInfoANS();
		}
		/// <summary>
		/// With EmitDefaultValue set to false, the group is left out of data-contract output while
		/// its slot is null. The Order value equals the slot index that the getter and setter use.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public ThirdSystemInfo ThirdSystemInfoGroup
		{
			get
			{
				return (ThirdSystemInfo)StaticFields[5];
			}
			set
			{
				// Writes the slot directly, unlike the scalar field properties elsewhere in this
				// file, which store through SetStaticFieldValue.
				StaticFields[5] = value;
			}
		}

		#region Message 组构成
		[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
		public sealed class ThirdSystemInfo : DMP.Group<ThirdSystemInfo.ThirdSystemInfoItem>
		{
			/// <summary>
			/// Tag number of the whole group, taken from FieldNumbers. Every item in the group is
			/// also constructed with it, so the rows and the group share one tag.
			/// </summary>
			public static readonly DMP.Tag TAGNUM = (DMP.Tag)FieldNumbers.ThirdSystemInfo;
			public ThirdSystemInfo()
				: base(TAGNUM)
			{
			}
			/// <summary>
			/// Creating one item when the group type initializes runs the item type's static
			/// constructor, and that constructor fills the item's tag list.
			/// </summary>
			private static ThirdSystemInfoItem item = new ThirdSystemInfoItem();
			protected override object NewObject()
			{
				return new ThirdSystemInfo();
			}

			[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
			public sealed class ThirdSystemInfoItem : DMP.GroupItem<ThirdSystemInfoItem>
			{
				/// <summary>
				/// Items add no base tags, so their slots count from 0 in the order of this list.
				/// ThirdSystemId is slot 0, and NextDayOrderControlTime, the fourteenth tag, is
				/// slot 13.
				/// </summary>
				static ThirdSystemInfoItem()
				{
					lock (((ICollection)FieldTagNums).SyncRoot)
					{
						if (FieldTagNums.Count == 0)
						{
							FieldTagNums.AddRange(new List<ushort> {
                                FieldNumbers.ThirdSystemId,
                                FieldNumbers.ThirdSystemName,
                                FieldNumbers.memo,
                                FieldNumbers.ChangeTradeUnitFlag,
                                FieldNumbers.ProcessTime,
                                FieldNumbers.FutMultiAttributRegFlag,
                                FieldNumbers.PrevTradeDate,
                                FieldNumbers.TradeDate,
                                FieldNumbers.CreditDetailReturnFlag,
                                FieldNumbers.CreditStkAcctFlag,
                                FieldNumbers.SupportAttributeList,
                                FieldNumbers.PublicParaValue,
                                FieldNumbers.TradeControlTime,
                                FieldNumbers.NextDayOrderControlTime
                            });
						}
					}
				}
				/// <summary>
				/// A row is built with its parent group's tag, not with a message code.
				/// </summary>
				public ThirdSystemInfoItem()
					: base(ThirdSystemInfo.TAGNUM)
				{
				}
				/// <summary>
				/// Each item property casts its StaticFields slot to the field type. An unset slot
				/// reads as null and, because EmitDefaultValue is false, is skipped on output.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 0)]
				public DMP.StringField ThirdSystemId
				{
					get { return (DMP.StringField)StaticFields[0]; }
					set { SetStaticFieldValue(0, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 1)]
				public DMP.StringField ThirdSystemName
				{
					get { return (DMP.StringField)StaticFields[1]; }
					set { SetStaticFieldValue(1, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 2)]
				public DMP.StringField memo
				{
					get { return (DMP.StringField)StaticFields[2]; }
					set { SetStaticFieldValue(2, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 3)]
				public DMP.CharField ChangeTradeUnitFlag
				{
					get { return (DMP.CharField)StaticFields[3]; }
					set { SetStaticFieldValue(3, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 4)]
				public DMP.StringField ProcessTime
				{
					get { return (DMP.StringField)StaticFields[4]; }
					set { SetStaticFieldValue(4, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 5)]
				public DMP.CharField FutMultiAttributRegFlag
				{
					get { return (DMP.CharField)StaticFields[5]; }
					set { SetStaticFieldValue(5, value); }
				}
				/// <summary>
				/// PrevTradeDate and TradeDate are Int32Field, while the neighbouring flags are
				/// CharField or Int16Field. If a slot holds a different field type, the getter's
				/// cast throws.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 6)]
				public DMP.Int32Field PrevTradeDate
				{
					get { return (DMP.Int32Field)StaticFields[6]; }
					set { SetStaticFieldValue(6, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 7)]
				public DMP.Int32Field TradeDate
				{
					get { return (DMP.Int32Field)StaticFields[7]; }
					set { SetStaticFieldValue(7, value); }
				}
				/// <summary>
				/// The two credit flags in slots 8 and 9 are Int16Field, not the CharField used for
				/// the flags in slots 3 and 5.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 8)]
				public DMP.Int16Field CreditDetailReturnFlag
				{
					get { return (DMP.Int16Field)StaticFields[8]; }
					set { SetStaticFieldValue(8, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 9)]
				public DMP.Int16Field CreditStkAcctFlag
				{
					get { return (DMP.Int16Field)StaticFields[9]; }
					set { SetStaticFieldValue(9, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 10)]
				public DMP.StringField SupportAttributeList
				{
					get { return (DMP.StringField)StaticFields[10]; }
					set { SetStaticFieldValue(10, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 11)]
				public DMP.StringField PublicParaValue
				{
					get { return (DMP.StringField)StaticFields[11]; }
					set { SetStaticFieldValue(11, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 12)]
				public DMP.StringField TradeControlTime
				{
					get { return (DMP.StringField)StaticFields[12]; }
					set { SetStaticFieldValue(12, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 13)]
				public DMP.StringField NextDayOrderControlTime
				{
					get { return (DMP.StringField)StaticFields[13]; }
					set { SetStaticFieldValue(13, value); }
				}

				/// <summary>
				/// Returns a fresh row with every slot unset.
				/// </summary>
				protected override object NewObject()
				{
					return new ThirdSystemInfoItem();
				}
			}
		}
		#endregion
	}

	// --- 查询银商转账参数 BEGIN ---
	/// <summary>
	/// 查询银商转账参数 客户端发送消息体,查询系统中的银行转账参数
	/// </summary>
	[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class QRYBankTransferParaREQ : BusinessMessage<QRYBankTransferParaREQ>
	{
		/// <summary>
		/// Request code 19071; the matching answer class below uses 19072.
		/// </summary>
		public const uint MSGCODE = 19071;
		static QRYBankTransferParaREQ()
		{
			lock (((ICollection)FieldTagNums).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					// AddRange with an empty list adds nothing, so this request holds only the
					// base tags and declares no properties of its own.
					FieldTagNums.AddRange(new List<ushort> { });
				}
			}
		}
		public QRYBankTransferParaREQ()
			: base(MSGCODE)
		{
		}
		/// <summary>
		/// Returns a new empty request carrying code 19071.
		/// </summary>
		protected override object NewObject()
		{
			return new QRYBankTransferParaREQ();
		}
	}

	/// <summary>
	/// 查询银商转账参数 系统返回消息体,返回系统中的银行转账参数
	/// </summary>
	[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class QRYBankTransferParaANS : BusinessMessage<QRYBankTransferParaANS>
	{
		public const uint MSGCODE = 19072;
		static QRYBankTransferParaANS()
		{
			lock (((ICollection)FieldTagNums).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					// BankTransferParas is the only tag this answer adds, and the group property
					// reads it through slot 5.
					FieldTagNums.AddRange(new List<ushort> { FieldNumbers.BankTransferParas });
				}
			}
		}
		public QRYBankTransferParaANS()
			: base(MSGCODE)
		{
		}
		protected override object NewObject()
		{
			return new QRYBankTransferParaANS();
		}
		/// <summary>
		/// As in the other answer, the group is omitted from output while slot 5 is null.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public BankTransferParas BankTransferParasGroup
		{
			get
			{
				return (BankTransferParas)StaticFields[5];
			}
			set
			{
				StaticFields[5] = value;
			}
		}

		#region Message 组构成
		[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
		public sealed class BankTransferParas : DMP.Group<BankTransferParas.BankTransferParasItem>
		{
			/// <summary>
			/// The group tag comes from FieldNumbers.BankTransferParas and is handed to each
			/// BankTransferParasItem.
			/// </summary>
			public static readonly DMP.Tag TAGNUM = (DMP.Tag)FieldNumbers.BankTransferParas;
			public BankTransferParas()
				: base(TAGNUM)
			{
			}
			/// <summary>
			/// Constructing one item here runs BankTransferParasItem's static constructor, which
			/// fills its three-tag list.
			/// </summary>
			private static BankTransferParasItem item = new BankTransferParasItem();
			protected override object NewObject()
			{
				return new BankTransferParas();
			}

			[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
			public sealed class BankTransferParasItem : DMP.GroupItem<BankTransferParasItem>
			{
				static BankTransferParasItem()
				{
					lock (((ICollection)FieldTagNums).SyncRoot)
					{
						if (FieldTagNums.Count == 0)
						{
							// Three tags give slots 0 to 2. ThirdSystemId uses the same
							// FieldNumbers tag as in the third-system item, but it sits in this
							// class's own list.
							FieldTagNums.AddRange(new List<ushort> {
                                FieldNumbers.ThirdSystemId,
                                FieldNumbers.BankID,
                                FieldNumbers.BankPwdCheckFlag
                            });
						}
					}
				}
				public BankTransferParasItem()
					: base(BankTransferParas.TAGNUM)
				{
				}
				[DataMember(EmitDefaultValue = false, Order = 0)]
				public DMP.StringField ThirdSystemId
				{
					get { return (DMP.StringField)StaticFields[0]; }
					set { SetStaticFieldValue(0, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 1)]
				public DMP.StringField BankID
				{
					get { return (DMP.StringField)StaticFields[1]; }
					set { SetStaticFieldValue(1, value); }
				}
				/// <summary>
				/// BankPwdCheckFlag is an Int16Field in slot 2, the third tag in the list.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 2)]
				public DMP.Int16Field BankPwdCheckFlag
				{
					get { return (DMP.Int16Field)StaticFields[2]; }
					set { SetStaticFieldValue(2, value); }
				}

				protected override object NewObject()
				{
					return new BankTransferParasItem();
				}
			}
		}
		#endregion
	}
	// --- 查询银商转账参数 END ---

	// --- 设置多账户信息 BEGIN ---
	/// <summary>
	/// 设置多账户信息 客户端发送消息体,新增多账户信息时的请求,推送账户信息
	/// </summary>
	[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class SETMultiAccountREQ : BusinessMessage<SETMultiAccountREQ>
	{
		/// <summary>
		/// Code 30001 for this request; it carries its account rows in one AccountInfo group.
		/// </summary>
		public const uint MSGCODE = 30001;
		static SETMultiAccountREQ()
		{
			lock (((ICollection)FieldTagNums).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					// The AccountInfo group tag is appended after the base tags and is read
					// through slot 5.
					FieldTagNums.AddRange(new List<ushort> { FieldNumbers.AccountInfo });
				}
			}
		}
		public SETMultiAccountREQ()
			: base(MSGCODE)
		{
		}
		protected override object NewObject()
		{
			return new SETMultiAccountREQ();
		}
		/// <summary>
		/// Like the other group properties, this setter assigns slot 5 directly.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public AccountInfo AccountInfoGroup
		{
			get
			{
				return (AccountInfo)StaticFields[5];
			}
			set
			{
				StaticFields[5] = value;
			}
		}

		#region Message 组构成
		[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
		public sealed class AccountInfo : DMP.Group<AccountInfo.AccountInfoItem>
		{
			public static readonly DMP.Tag TAGNUM = (DMP.Tag)FieldNumbers.AccountInfo;
			public AccountInfo()
				: base(TAGNUM)
			{
			}
			/// <summary>
			/// Creating this item runs AccountInfoItem's static constructor, so its ten-tag list is
			/// filled.
			/// </summary>
			private static AccountInfoItem item = new AccountInfoItem();
			protected override object NewObject()
			{
				return new AccountInfo();
			}

			[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
			public sealed class AccountInfoItem : DMP.GroupItem<AccountInfoItem>
			{
				static AccountInfoItem()
				{
					lock (((ICollection)FieldTagNums).SyncRoot)
					{
						if (FieldTagNums.Count == 0)
						{
							// Ten tags give slots 0 to 9, so the last one, AttachInternalAcctId,
							// maps to slot 9.
							FieldTagNums.AddRange(new List<ushort> {
                                FieldNumbers.InternalAcctId,
                                FieldNumbers.AcctID,
                                FieldNumbers.CurrencyID,
                                FieldNumbers.ThirdSystemId,
                                FieldNumbers.TradePwd,
                                FieldNumbers.AcctAttribute,
                                FieldNumbers.AcctName,
                                FieldNumbers.UpdateFlag,
                                FieldNumbers.SequenceNo,
                                FieldNumbers.AttachInternalAcctId // 资金账户关联关联关系
                            });
						}
					}
				}
				public AccountInfoItem()
					: base(AccountInfo.TAGNUM)
				{
				}
				/// <summary>
				/// InternalAcctId is an Int64Field in slot 0, a wider type than the Int32Field
				/// SequenceNo in slot 8.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 0)]
				public DMP.Int64Field InternalAcctId
				{
					get { return (DMP.Int64Field)StaticFields[0]; }
					set { SetStaticFieldValue(0, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 1)]
				public DMP.StringField AcctID
				{
					get { return (DMP.StringField)StaticFields[1]; }
					set { SetStaticFieldValue(1, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 2)]
				public DMP.StringField CurrencyID
				{
					get { return (DMP.StringField)StaticFields[2]; }
					set { SetStaticFieldValue(2, value); }
				}
				/// <summary>
				/// ThirdSystemId is slot 3 here, while it is slot 0 in the other two item classes;
				/// each class keeps its own numbering.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 3)]
				public DMP.StringField ThirdSystemId
				{
					get { return (DMP.StringField)StaticFields[3]; }
					set { SetStaticFieldValue(3, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 4)]
				public DMP.StringField TradePwd
				{
					get { return (DMP.StringField)StaticFields[4]; }
					set { SetStaticFieldValue(4, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 5)]
				public DMP.CharField AcctAttribute
				{
					get { return (DMP.CharField)StaticFields[5]; }
					set { SetStaticFieldValue(5, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 6)]
				public DMP.StringField AcctName
				{
					get { return (DMP.StringField)StaticFields[6]; }
					set { SetStaticFieldValue(6, value); }
				}
				/// <summary>
				/// UpdateFlag is a CharField in slot 7, matching the eighth tag in the list.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 7)]
				public DMP.CharField UpdateFlag
				{
					get { return (DMP.CharField)StaticFields[7]; }
					set { SetStaticFieldValue(7, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 8)]
				public DMP.Int32Field SequenceNo
				{
					get { return (DMP.Int32Field)StaticFields[8]; }
					set { SetStaticFieldValue(8, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 9)]
				public DMP.Int64Field AttachInternalAcctId // 资金账户关联关联关系
				{
					get { return (DMP.Int64Field)StaticFields[9]; }
					set { SetStaticFieldValue(9, value); }
				}

				/// <summary>
				/// Returns a new empty account row that has the AccountInfo group tag.
				/// </summary>
				protected override object NewObject()
				{
					return new AccountInfoItem();
				}
			}
		}
		#endregion
	}
	// --- 设置多账户信息 END ---

	// --- 修改账户交易密码 BEGIN ---
	/// <summary>
	/// 修改账户交易密码 客户端发送消息体,修改账户交易密码请求
	/// </summary>
	[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class SETAccountPwdREQ : BusinessMessage<SETAccountPwdREQ>
	{
		/// <summary>
		/// Request code 30015; the answer uses 30016.
		/// </summary>
		public const uint MSGCODE = 30015;
		static SETAccountPwdREQ()
		{
			lock (((ICollection)FieldTagNums).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					// Seven tags follow the base tags and give slots 5 to 11. InternalAcctId is
					// slot 5, and NewPassword, the third tag in this list, is 5 + 2 = slot 7.
					FieldTagNums.AddRange(new List<ushort> {
                        FieldNumbers.InternalAcctId,
                        FieldNumbers.OldPassword,
                        FieldNumbers.NewPassword,
                        FieldNumbers.RegID,
                        FieldNumbers.ExchID,
                        FieldNumbers.ActionFlag,
                        FieldNumbers.UpdateFlag
                    });
				}
			}
		}
		public SETAccountPwdREQ()
			: base(MSGCODE)
		{
		}
		protected override object NewObject()
		{
			return new SETAccountPwdREQ();
		}
		/// <summary>
		/// The scalar properties here store through SetStaticFieldValue, and their getters cast the
		/// slot directly.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public DMP.Int64Field InternalAcctId
		{
			get { return (DMP.Int64Field)StaticFields[5]; }
			set { SetStaticFieldValue(5, value); }
		}
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public DMP.StringField OldPassword
		{
			get { return (DMP.StringField)StaticFields[6]; }
			set { SetStaticFieldValue(6, value); }
		}
		[DataMember(EmitDefaultValue = false, Order = 7)]
		public DMP.StringField NewPassword
		{
			get { return (DMP.StringField)StaticFields[7]; }
			set { SetStaticFieldValue(7, value); }
		}
		/// <summary>
		/// RegID is a StringField in slot 8, the fourth of this class's own tags.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 8)]
		public DMP.StringField RegID
		{
			get { return (DMP.StringField)StaticFields[8]; }
			set { SetStaticFieldValue(8, value); }
		}
		/// <summary>
		/// ExchID, ActionFlag and UpdateFlag are CharField values in slots 9 to 11.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 9)]
		public DMP.CharField ExchID
		{
			get { return (DMP.CharField)StaticFields[9]; }
			set { SetStaticFieldValue(9, value); }
		}
		[DataMember(EmitDefaultValue = false, Order = 10)]
		public DMP.CharField ActionFlag
		{
			get { return (DMP.CharField)StaticFields[10]; }
			set { SetStaticFieldValue(10, value); }
		}
		/// <summary>
		/// UpdateFlag is the last tag and uses slot 11, so a tag appended after it would take slot
		/// 12 and need a matching Order value.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 11)]
		public DMP.CharField UpdateFlag
		{
			get { return (DMP.CharField)StaticFields[11]; }
			set { SetStaticFieldValue(11, value); }
		}
	}

	/// <summary>
	/// 修改账户交易密码 系统返回消息体,修改账户交易密码应答
	/// </summary>
	[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class SETAccountPwdANS : BusinessMessage<SETAccountPwdANS>
	{
		/// <summary>
		/// Answer code 30016, one above the request's 30015.
		/// </summary>
		public const uint MSGCODE = 30016;
		static SETAccountPwdANS()
		{
			lock (((ICollection)FieldTagNums).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					// No tags of its own are added, so the answer holds only the base tags.
					FieldTagNums.AddRange(new List<ushort> { });
				}
			}
		}
		public SETAccountPwdANS()
			: base(MSGCODE)
		{
		}
		/// <summary>
		/// Returns a new empty answer carrying code 30016.
		/// </summary>
		protected override object NewObject()
		{
			return new SETAccountPwdANS();
		}
	}
	// --- 修改账户交易密码 END ---

}
