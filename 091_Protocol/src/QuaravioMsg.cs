/*
 * Defines serializable message classes, each bound to its own MSGCODE, for a common query reply, a
 * fund account query and reply, a login request and reply, and a position query request. Each
 * class's static constructor fills its field tag list once, with the tags from GetBaseFieldTags
 * first and the class's own tags after them. Each property reads or writes the StaticFields slot
 * whose index equals both its place in that list and its DataMember Order. The login reply nests
 * two levels of repeating groups: account items, each with its own list of registration items,
 * whose slots count from 0 because they register no base tags.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

#region CommonQueryCode
/**
 * 本文件由工具直接从协议导出，请不要修改本文件。
 * 直接修改本文件将导致修改内容不易维护，无法更新协议，建议修改协议文件后，重新导出。
 */



namespace Protocol
{
	/// <summary>
	/// 功能描述: 应答: 通用查询应答
	/// </summary>
	[DataContract(Namespace = "http://trade.example/Protocol")]
	public sealed class GWQRYCommonQueryANS : BusinessMessage<GWQRYCommonQueryANS>
	{
		/// <summary>
		/// 消息号
		/// </summary>
		public const uint MSGCODE = 1069002;

		/// <summary>
		/// Registers the tag list that gives each StaticFields slot its meaning. The base tags come
		/// first, so this message's own fields begin at slot 5, as the getters below assume.
		/// </summary>
		static GWQRYCommonQueryANS()
		{
			// Locking the list's SyncRoot makes the Count test and both AddRange calls one step
			// for any other code that locks the same root.
			lock (Component<GWQRYCommonQueryANS>.FieldTagNums.SyncRoot)
			{
				// Adds tags only to an empty list; a list that is already filled is left alone, so
				// the base and message tags are never added twice.
				if (Component<GWQRYCommonQueryANS>.FieldTagNums.Count == 0)
				{
					//  添加父类标识号
					Component<GWQRYCommonQueryANS>.FieldTagNums.AddRange(BusinessMessage<GWQRYCommonQueryANS>.GetBaseFieldTags());

					//  添加本消息包的标识号
					Component<GWQRYCommonQueryANS>.FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.QueryCode,  // 5, 请求码, 可使用请求码+序号(2位)作为特殊控制方式, 例如09100101强制重新加载系统参数，09100102不加载
						FieldNumbers.ResultID,  // 6, 请求类ID, 请求类型_合作方ID_内部客户号, C-D-NNNNNNNN, 极简ID压缩比7,000,000:1
						ReserveFieldNumbers.DynamicComponent,
					});
				}
			}
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		public GWQRYCommonQueryANS() : base(MSGCODE) { }
		/// <summary>
		/// Returns a new, empty instance of this concrete class, built by the public constructor,
		/// so it carries MSGCODE 1069002 like any other instance.
		/// </summary>
		protected override object NewObject() { return new GWQRYCommonQueryANS(); }

		/// <summary>
		/// 请求码, 可使用请求码+序号(2位)作为特殊控制方式, 例如09100101强制重新加载系统参数，09100102不加载
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public StringField QueryCode
		{
			// The cast expects slot 5 to hold a StringField; a slot holding any other field type
			// throws InvalidCastException here, and a null slot casts to null.
			get { return (StringField)StaticFields[5]; }
			// Scalar fields are written through SetStaticFieldValue, while the DynamicComponent
			// below is assigned to its slot directly. The index 5 must stay in step with the Order
			// value and with the field's place in the tag list.
			set { SetStaticFieldValue(5, value); }
		}

		/// <summary>
		/// 请求类ID, 请求类型_合作方ID_内部客户号, C-D-NNNNNNNN, 极简ID压缩比7,000,000:1
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public StringField ResultID
		{
			// Slot 6 pairs with FieldNumbers.ResultID, the second tag added after the base tags in
			// the static constructor.
			get { return (StringField)StaticFields[6]; }
			set { SetStaticFieldValue(6, value); }
		}

		/// <summary>
		/// ReserveFieldNumbers.DynamicComponent
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 7)]
		public DynamicComponent DynamicComponent
		{
			// Slot 7 is the ReserveFieldNumbers.DynamicComponent entry, the last tag in this
			// message's list.
			get { return (DynamicComponent)StaticFields[7]; }
			// Stored by direct assignment to the slot, bypassing SetStaticFieldValue.
			set { StaticFields[7] = value; }
		}
    }

	/// <summary>
	/// 功能描述: 请求: 查询第三方系统预约资金账户
	/// </summary>
	[DataContract(Namespace = "http://trade.example/Protocol")]
	public sealed class GWQRYReturnSwapFundREQ : BusinessMessage<GWQRYReturnSwapFundREQ>
	{
		/// <summary>
		/// 消息号
		/// </summary>
		public const uint MSGCODE = 1069003;

		/// <summary>
		/// Same registration pattern: base tags first, then InternalAcctId, AcctID, CurrencyID and
		/// ThirdSystemId at slots 5 to 8.
		/// </summary>
		static GWQRYReturnSwapFundREQ()
		{
			lock (Component<GWQRYReturnSwapFundREQ>.FieldTagNums.SyncRoot)
			{
				if (Component<GWQRYReturnSwapFundREQ>.FieldTagNums.Count == 0)
				{
					//  添加父类标识号
					Component<GWQRYReturnSwapFundREQ>.FieldTagNums.AddRange(BusinessMessage<GWQRYReturnSwapFundREQ>.GetBaseFieldTags());

					//  添加本消息包的标识号
					Component<GWQRYReturnSwapFundREQ>.FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.InternalAcctId,  // 5, 内部客户号, HTS系统内客户账户的唯一号
						FieldNumbers.AcctID,  // 6, 账户编号
						FieldNumbers.CurrencyID,  // 7, 货币ID
						FieldNumbers.ThirdSystemId,  // 8, 系统类型, 详见每系统详单
					});
				}
			}
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		public GWQRYReturnSwapFundREQ() : base(MSGCODE) { }
		/// <summary>
		/// Gives a fresh request with MSGCODE 1069003 and no field values set.
		/// </summary>
		protected override object NewObject() { return new GWQRYReturnSwapFundREQ(); }

		/// <summary>
		/// 内部客户号, HTS系统内客户账户的唯一号
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public Int64Field InternalAcctId
		{
			// The reply keeps this same field at slot 6, not 5. Slot numbers belong to each
			// class's own list and cannot be carried over from one message to another.
			get { return (Int64Field)StaticFields[5]; }
			set { SetStaticFieldValue(5, value); }
		}

		/// <summary>
		/// 账户编号
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public StringField AcctID
		{
			get { return (StringField)StaticFields[6]; }
			set { SetStaticFieldValue(6, value); }
		}

		/// <summary>
		/// 货币ID
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 7)]
		public StringField CurrencyID
		{
			// CurrencyID is slot 7 in this request but slot 8 in the reply, because ThirdSystemId
			// moves to the front there.
			get { return (StringField)StaticFields[7]; }
			set { SetStaticFieldValue(7, value); }
		}

		/// <summary>
		/// 系统类型, 详见每系统详单
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 8)]
		public StringField ThirdSystemId
		{
			// ThirdSystemId comes last in this request but first in the reply; only each class's
			// list order decides its slot.
			get { return (StringField)StaticFields[8]; }
			set { SetStaticFieldValue(8, value); }
		}
    }

	/// <summary>
	/// 功能描述: 应答: 查询第三方系统预约资金账户
	/// </summary>
	[DataContract(Namespace = "http://trade.example/Protocol")]
	public sealed class GWQRYReturnSwapFundANS : BusinessMessage<GWQRYReturnSwapFundANS>
	{
		/// <summary>
		/// 消息号
		/// </summary>
		public const uint MSGCODE = 1069004;

		/// <summary>
		/// Registers 11 tags after the base ones, filling slots 5 through 15. The seven amounts
		/// from UsableAmt at slot 9 to rsLendCashUsableAmt at slot 15 are all DoubleField.
		/// </summary>
		static GWQRYReturnSwapFundANS()
		{
			lock (Component<GWQRYReturnSwapFundANS>.FieldTagNums.SyncRoot)
			{
				if (Component<GWQRYReturnSwapFundANS>.FieldTagNums.Count == 0)
				{
					//  添加父类标识号
					Component<GWQRYReturnSwapFundANS>.FieldTagNums.AddRange(BusinessMessage<GWQRYReturnSwapFundANS>.GetBaseFieldTags());

					//  添加本消息包的标识号
					Component<GWQRYReturnSwapFundANS>.FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.ThirdSystemId,  // 5, 系统类型, 详见每系统详单
						FieldNumbers.InternalAcctId,  // 6, 内部客户号, HTS系统内客户账户的唯一号
						FieldNumbers.AcctID,  // 7, 账户编号
						FieldNumbers.CurrencyID,  // 8, 货币ID
						FieldNumbers.UsableAmt,  // 9, 可用资金
						FieldNumbers.rsMarginAmt,  // 10, 融资额度
						FieldNumbers.rsMarginUsedAmt,  // 11, 已用融资额度
						FieldNumbers.rsLendCashAmt,  // 12, 融券额度
						FieldNumbers.rsLendCashUsedAmt,  // 13, 已用融券额度
						FieldNumbers.rsMarginUsableAmt,  // 14, 融资额度可用
						FieldNumbers.rsLendCashUsableAmt,  // 15, 融券额度可用
					});
				}
			}
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		public GWQRYReturnSwapFundANS() : base(MSGCODE) { }
		/// <summary>
		/// Uses MSGCODE 1069004, one above the matching request's 1069003.
		/// </summary>
		protected override object NewObject() { return new GWQRYReturnSwapFundANS(); }

		/// <summary>
		/// 系统类型, 详见每系统详单
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public StringField ThirdSystemId
		{
			get { return (StringField)StaticFields[5]; }
			set { SetStaticFieldValue(5, value); }
		}

		/// <summary>
		/// 内部客户号, HTS系统内客户账户的唯一号
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public Int64Field InternalAcctId
		{
			get { return (Int64Field)StaticFields[6]; }
			set { SetStaticFieldValue(6, value); }
		}

		/// <summary>
		/// 账户编号
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 7)]
		public StringField AcctID
		{
			get { return (StringField)StaticFields[7]; }
			set { SetStaticFieldValue(7, value); }
		}

		/// <summary>
		/// 货币ID
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 8)]
		public StringField CurrencyID
		{
			get { return (StringField)StaticFields[8]; }
			set { SetStaticFieldValue(8, value); }
		}

		/// <summary>
		/// 可用资金
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 9)]
		public DoubleField UsableAmt
		{
			// Worked example: UsableAmt is the fifth tag added after the base tags, so it sits at
			// list position 5 + 4 = 9 and in StaticFields[9], matching Order = 9. With
			// EmitDefaultValue = false, DataContractSerializer leaves the member out while the
			// property returns null.
			get { return (DoubleField)StaticFields[9]; }
			set { SetStaticFieldValue(9, value); }
		}

		/// <summary>
		/// 融资额度
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 10)]
		public DoubleField rsMarginAmt
		{
			get { return (DoubleField)StaticFields[10]; }
			set { SetStaticFieldValue(10, value); }
		}

		/// <summary>
		/// 已用融资额度
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 11)]
		public DoubleField rsMarginUsedAmt
		{
			get { return (DoubleField)StaticFields[11]; }
			set { SetStaticFieldValue(11, value); }
		}

		/// <summary>
		/// 融券额度
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 12)]
		public DoubleField rsLendCashAmt
		{
			get { return (DoubleField)StaticFields[12]; }
			set { SetStaticFieldValue(12, value); }
		}

		/// <summary>
		/// 已用融券额度
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 13)]
		public DoubleField rsLendCashUsedAmt
		{
			// Each total, used and usable amount has its own slot. Nothing in this class derives
			// one amount from another, so every amount a sender wants transmitted must be set
			// separately.
			get { return (DoubleField)StaticFields[13]; }
			set { SetStaticFieldValue(13, value); }
		}

		/// <summary>
		/// 融资额度可用
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 14)]
		public DoubleField rsMarginUsableAmt
		{
			get { return (DoubleField)StaticFields[14]; }
			set { SetStaticFieldValue(14, value); }
		}

		/// <summary>
		/// 融券额度可用
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 15)]
		public DoubleField rsLendCashUsableAmt
		{
			// Slot 15 is the last slot, so a new field added to this reply would take slot 16 and
			// Order 16 and be appended to the tag list.
			get { return (DoubleField)StaticFields[15]; }
			set { SetStaticFieldValue(15, value); }
		}
    }

	/// <summary>
	/// 功能描述: 请求: QEI用户登录
	/// </summary>
	[DataContract(Namespace = "http://trade.example/Protocol")]
	sealed public class GWOptIdLoginREQ : BusinessMessage<GWOptIdLoginREQ>
	{
		/// <summary>
		/// 消息号
		/// </summary>
		public const uint MSGCODE = 1069005;

		/// <summary>
		/// Registers the login request's four tags at slots 5 to 8: system type, login mode, login
		/// ID and password.
		/// </summary>
		static GWOptIdLoginREQ()
		{
			lock (Component<GWOptIdLoginREQ>.FieldTagNums.SyncRoot)
			{
				if (Component<GWOptIdLoginREQ>.FieldTagNums.Count == 0)
				{
					//  添加父类标识号
					Component<GWOptIdLoginREQ>.FieldTagNums.AddRange(BusinessMessage<GWOptIdLoginREQ>.GetBaseFieldTags());

					//  添加本消息包的标识号
					Component<GWOptIdLoginREQ>.FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.ThirdSystemId,  // 5, 系统类型, 详见每系统详单
						FieldNumbers.LoginMode,  // 6, 登录方式, P:密码|B:生物识别
						FieldNumbers.LoginID,  // 7, 登录账号
						FieldNumbers.LoginPwd,  // 8, 登录密码, 请求时需要密文
					});
				}
			}
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		public GWOptIdLoginREQ() : base(MSGCODE) { }
		protected override object NewObject() { return new GWOptIdLoginREQ(); }

		/// <summary>
		/// 系统类型, 详见每系统详单
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public StringField ThirdSystemId
		{
			get { return (StringField)StaticFields[5]; }
			set { SetStaticFieldValue(5, value); }
		}

		/// <summary>
		/// 登录方式, P:密码|B:生物识别
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public CharField LoginMode
		{
			// A CharField holds a single character, so the login mode is a one-letter code rather
			// than a string.
			get { return (CharField)StaticFields[6]; }
			set { SetStaticFieldValue(6, value); }
		}

		/// <summary>
		/// 登录账号
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 7)]
		public StringField LoginID
		{
			get { return (StringField)StaticFields[7]; }
			set { SetStaticFieldValue(7, value); }
		}

		/// <summary>
		/// 登录密码, 请求时需要密文
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 8)]
		public StringField LoginPwd
		{
			get { return (StringField)StaticFields[8]; }
			set { SetStaticFieldValue(8, value); }
		}
    }

	/// <summary>
	/// 功能描述: 应答: QEI用户登录
	/// </summary>
	[DataContract(Namespace = "http://trade.example/Protocol")]
	sealed public class GWOptIdLoginANS : BusinessMessage<GWOptIdLoginANS>
	{
		/// <summary>
		/// 消息号
		/// </summary>
		public const uint MSGCODE = 1069006;

		/// <summary>
		/// The reply lists only two tags after the base ones: ThirdSystemId at slot 5 and the
		/// AccountItems group at slot 6.
		/// </summary>
		static GWOptIdLoginANS()
		{
			lock (Component<GWOptIdLoginANS>.FieldTagNums.SyncRoot)
			{
				if (Component<GWOptIdLoginANS>.FieldTagNums.Count == 0)
				{
					//  添加父类标识号
					Component<GWOptIdLoginANS>.FieldTagNums.AddRange(BusinessMessage<GWOptIdLoginANS>.GetBaseFieldTags());

					//  添加本消息包的标识号
					Component<GWOptIdLoginANS>.FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.ThirdSystemId,  // 5, 系统类型, 详见每系统详单
						FieldNumbers.AccountItems,  // 6, 账户信息组
					});
				}
			}
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		public GWOptIdLoginANS() : base(MSGCODE) { }
		protected override object NewObject() { return new GWOptIdLoginANS(); }

		/// <summary>
		/// 系统类型, 详见每系统详单
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public StringField ThirdSystemId
		{
			get { return (StringField)StaticFields[5]; }
			set { SetStaticFieldValue(5, value); }
		}

		/// <summary>
		/// 账户信息组, 该组字段是AccountItems组.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public AccountItems AccountItemsGroup
		{
			get { return (AccountItems)StaticFields[6]; }
			// The whole group object goes straight into slot 6 without SetStaticFieldValue, the
			// same way the DynamicComponent slot is handled in the common query reply.
			set { StaticFields[6] = value; }
		}

		/// <summary>
		/// 账户信息内层, 该字段是AccountItems组内的自定义类型字段.
		/// </summary>
		[DataContract(Namespace = "http://trade.example/Protocol")]
		public sealed class AccountItems : Group<AccountItems.AccountItemsItem>
		{
			/// <summary>
			/// 账户信息内层中定义的Tag.
			/// </summary>
			public static readonly Tag TAGNUM = FieldNumbers.AccountItems;

			/// <summary>
			/// 账户信息内层的构造函数.
			/// </summary>
			public AccountItems() : base(TAGNUM) { }
			/// <summary>
			/// Returns a new empty group bound to FieldNumbers.AccountItems through TAGNUM.
			/// </summary>
			protected override object NewObject() { return new AccountItems(); }

			/// <summary>
			/// Creating one item while this class initialises forces AccountItemsItem's static
			/// constructor to run, so the item tag list is registered once the group type is in
			/// use.
			/// </summary>
			static AccountItemsItem item = new AccountItemsItem();

			/// <summary>
			/// 账户信息项内层, 该字段是AccountItems组内的组项字段.
			/// </summary>
			[DataContract(Namespace = "http://trade.example/Protocol")]
			public sealed class AccountItemsItem : GroupItem<AccountItemsItem>
			{
				/// <summary>
				/// Group items add no base tags, so their own fields start at slot 0; AcctID
				/// through RegistrationItems fill slots 0 to 4.
				/// </summary>
				static AccountItemsItem()
				{
					lock (Component<AccountItemsItem>.FieldTagNums.SyncRoot)
					{
						if (Component<AccountItemsItem>.FieldTagNums.Count == 0)
						{
							// Positions 0 to 4 in this list must match the StaticFields indexes
							// and Order values of the five properties below.
							Component<AccountItemsItem>.FieldTagNums.AddRange(new List<ushort>
							{
								FieldNumbers.AcctID,  // 0, 账户编号
								FieldNumbers.AcctName,  // 1, 用户名称
								FieldNumbers.AcctAttribute,  // 2, 账户属性
								FieldNumbers.CurrencyID,  // 3, 货币ID
								FieldNumbers.RegistrationItems,  // 4, 报盘信息组
							});
						}
					}
				}

				/// <summary>
				/// 账户编号
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 0)]
				public StringField AcctID
				{
					// AcctID is slot 0 inside an item, while the top-level messages in this file
					// hold it at slot 5 or later.
					get { return (StringField)StaticFields[0]; }
					set { SetStaticFieldValue(0, value); }
				}

				/// <summary>
				/// 用户名称
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 1)]
				public StringField AcctName
				{
					get { return (StringField)StaticFields[1]; }
					set { SetStaticFieldValue(1, value); }
				}

				/// <summary>
				/// 账户属性
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 2)]
				public CharField AcctAttribute
				{
					// AcctAttribute is a single character, unlike the string account ID and name
					// beside it.
					get { return (CharField)StaticFields[2]; }
					set { SetStaticFieldValue(2, value); }
				}

				/// <summary>
				/// 货币ID
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 3)]
				public StringField CurrencyID
				{
					get { return (StringField)StaticFields[3]; }
					set { SetStaticFieldValue(3, value); }
				}

				/// <summary>
				/// 报盘信息组, 该组字段是RegistrationItems组.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 4)]
				public RegistrationItems RegistrationItemsGroup
				{
					get { return (RegistrationItems)StaticFields[4]; }
					// Each account item holds its own RegistrationItems group, giving the second
					// level of nesting; like the outer group, it is assigned to the slot directly.
					set { StaticFields[4] = value; }
				}

				/// <summary>
				/// 账户信息项内层的构造函数.
				/// </summary>
				public AccountItemsItem() : base(AccountItems.TAGNUM) { }
				/// <summary>
				/// Built by the public constructor, so each new item carries AccountItems.TAGNUM,
				/// the group's tag, rather than one of its own.
				/// </summary>
				protected override object NewObject() { return new AccountItemsItem(); }

				/// <summary>
				/// 报盘信息列表内层, 该字段是RegistrationItems组内的自定义类型字段.
				/// </summary>
				[DataContract(Namespace = "http://trade.example/Protocol")]
				public sealed class RegistrationItems : Group<RegistrationItems.RegistrationItemsItem>
				{
					/// <summary>
					/// 报盘信息列表内层中定义的Tag.
					/// </summary>
					public static readonly Tag TAGNUM = FieldNumbers.RegistrationItems;

					/// <summary>
					/// 报盘信息列表内层的构造函数.
					/// </summary>
					public RegistrationItems() : base(TAGNUM) { }
					/// <summary>
					/// Returns a new empty registration group bound to
					/// FieldNumbers.RegistrationItems.
					/// </summary>
					protected override object NewObject() { return new RegistrationItems(); }

					/// <summary>
					/// Like the outer group's static item, this forces RegistrationItemsItem's tag
					/// list to be filled when the group type initialises.
					/// </summary>
					static RegistrationItemsItem item = new RegistrationItemsItem();

					/// <summary>
					/// 报盘信息列表项内层, 该字段是RegistrationItems组内的组项字段.
					/// </summary>
					[DataContract(Namespace = "http://trade.example/Protocol")]
					public sealed class RegistrationItemsItem : GroupItem<RegistrationItemsItem>
					{
						static RegistrationItemsItem()
						{
							lock (Component<RegistrationItemsItem>.FieldTagNums.SyncRoot)
							{
								if (Component<RegistrationItemsItem>.FieldTagNums.Count == 0)
								{
									// Registers six tags at slots 0 to 5; no base tags come before
									// them, for the same reason as in the outer item.
									Component<RegistrationItemsItem>.FieldTagNums.AddRange(new List<ushort>
									{
										FieldNumbers.ExchID,  // 0, 交易来源
										FieldNumbers.RegID,  // 1, 托管单元编号
										FieldNumbers.RegName,  // 2, 席位名
										FieldNumbers.DeskId,  // 3, 交易桌ID
										FieldNumbers.F_hedgeFlag,  // 4, 投保标志
										FieldNumbers.MainRegFlag,  // 5, 报盘ID是否主报盘
									});
								}
							}
						}

						/// <summary>
						/// 交易来源
						/// </summary>
						[DataMember(EmitDefaultValue = false, Order = 0)]
						public CharField ExchID
						{
							// ExchID is a one-character field, so each trading source is one
							// letter.
							get { return (CharField)StaticFields[0]; }
							set { SetStaticFieldValue(0, value); }
						}

						/// <summary>
						/// 托管单元编号
						/// </summary>
						[DataMember(EmitDefaultValue = false, Order = 1)]
						public StringField RegID
						{
							get { return (StringField)StaticFields[1]; }
							set { SetStaticFieldValue(1, value); }
						}

						/// <summary>
						/// 席位名
						/// </summary>
						[DataMember(EmitDefaultValue = false, Order = 2)]
						public StringField RegName
						{
							get { return (StringField)StaticFields[2]; }
							set { SetStaticFieldValue(2, value); }
						}

						/// <summary>
						/// 交易桌ID
						/// </summary>
						[DataMember(EmitDefaultValue = false, Order = 3)]
						public StringField DeskId
						{
							get { return (StringField)StaticFields[3]; }
							set { SetStaticFieldValue(3, value); }
						}

						/// <summary>
						/// 投保标志
						/// </summary>
						[DataMember(EmitDefaultValue = false, Order = 4)]
						public StringField F_hedgeFlag
						{
							// F_hedgeFlag is a StringField, not a CharField, so it may hold more
							// than one character.
							get { return (StringField)StaticFields[4]; }
							set { SetStaticFieldValue(4, value); }
						}

						/// <summary>
						/// 报盘ID是否主报盘
						/// </summary>
						[DataMember(EmitDefaultValue = false, Order = 5)]
						public Int16Field MainRegFlag
						{
							// MainRegFlag is a 16-bit integer field, not a boolean, so the
							// main-registration marker travels as a number.
							get { return (Int16Field)StaticFields[5]; }
							set { SetStaticFieldValue(5, value); }
						}

						/// <summary>
						/// 报盘信息列表项内层的构造函数.
						/// </summary>
						public RegistrationItemsItem() : base(RegistrationItems.TAGNUM) { }
						/// <summary>
						/// Returns a new empty registration item, tagged with
						/// RegistrationItems.TAGNUM by the public constructor.
						/// </summary>
						protected override object NewObject() { return new RegistrationItemsItem(); }
					}
				}
			}
		}
	}

	/// <summary>
	/// 功能描述: 请求: 查询联名仓
	/// </summary>
	[DataContract(Namespace = "http://trade.example/Protocol")]
	public sealed class GWQRYSplitLOFPositionREQ : BusinessMessage<GWQRYSplitLOFPositionREQ>
	{
		/// <summary>
		/// 消息号
		/// </summary>
		public const uint MSGCODE = 1069007;

		/// <summary>
		/// Registers AcctID, CurrencyID and ThirdSystemId at slots 5 to 7. Unlike the fund account
		/// request, it carries no InternalAcctId.
		/// </summary>
		static GWQRYSplitLOFPositionREQ()
		{
			lock (Component<GWQRYSplitLOFPositionREQ>.FieldTagNums.SyncRoot)
			{
				if (Component<GWQRYSplitLOFPositionREQ>.FieldTagNums.Count == 0)
				{
					//  添加父类标识号
					Component<GWQRYSplitLOFPositionREQ>.FieldTagNums.AddRange(BusinessMessage<GWQRYSplitLOFPositionREQ>.GetBaseFieldTags());

					//  添加本消息包的标识号
					Component<GWQRYSplitLOFPositionREQ>.FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.AcctID,  // 5, 账户编号
						FieldNumbers.CurrencyID,  // 6, 货币ID
						FieldNumbers.ThirdSystemId,  // 7, 系统类型, 详见每系统详单
					});
				}
			}
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		public GWQRYSplitLOFPositionREQ() : base(MSGCODE) { }
		/// <summary>
		/// Gives a fresh request with MSGCODE 1069007 and no field values set.
		/// </summary>
		protected override object NewObject() { return new GWQRYSplitLOFPositionREQ(); }

		/// <summary>
		/// 账户编号
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public StringField AcctID
		{
			// AcctID takes slot 5 here because it is the first tag after the base ones in this
			// class's list.
			get { return (StringField)StaticFields[5]; }
			set { SetStaticFieldValue(5, value); }
		}

		/// <summary>
		/// 货币ID
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public StringField CurrencyID
		{
			get { return (StringField)StaticFields[6]; }
			set { SetStaticFieldValue(6, value); }
		}

		/// <summary>
		/// 系统类型, 详见每系统详单
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 7)]
		public StringField ThirdSystemId
		{
			// Slot 7 is the last one registered, so a new field here would take slot 8, Order 8
			// and the next place in the tag list.
			get { return (StringField)StaticFields[7]; }
			set { SetStaticFieldValue(7, value); }
		}
    }
}
#endregion
