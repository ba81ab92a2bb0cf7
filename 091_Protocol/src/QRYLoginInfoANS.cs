/*
 * Defines the answer message for a login-information query (code 12022). Its static constructor
 * registers the message's field tags once, and typed properties read and write fixed, indexed
 * field slots. Two nested repeating groups hold per-account entries and granted quote sources.
 * Field properties write through SetStaticFieldValue, while the two group properties assign their
 * slots directly. Each group's item type registers its own tag list the same way and is built with
 * its parent group's tag, so items are tied to the group that holds them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Protocol
{
	/// <summary>
	/// 查询登录信息应答
	/// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	sealed public class QRYLoginInfoANS : BusinessMessage<QRYLoginInfoANS>
	{
		/// <summary>
		/// Passed to the base by the parameterless constructor, so every instance of this type
		/// carries this code.
		/// </summary>
		public const uint MSGCODE = 12022;

		/// <summary>
		/// Runs once, before the type is first used, and fills the tag list: the base tags first,
		/// then this message's own tags in the order listed.
		/// </summary>
		static QRYLoginInfoANS()
		{
#region initialize tag numbers
			// Locks on the list's SyncRoot so that no other thread sees the list half filled. The
			// Count check leaves an already filled list untouched, so tags are never appended a
			// second time.
			lock((FieldTagNums as System.Collections.ICollection).SyncRoot)
			{
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
					// The properties below read slots 5 to 18 in this same order, LoginMode first
					// and GrantMarketGroup last. When adding or moving a tag, keep this list, the
					// StaticFields indices and the DataMember Order values in step.
					FieldTagNums.AddRange
					(
						new List<ushort>()
						{
							FieldNumbers.LoginMode,			//登录模式
							FieldNumbers.AuthCode,			//授权码
							FieldNumbers.LoginID,			//登录名
							FieldNumbers.PreReserveMsg,			//保留字
							FieldNumbers.AcctIdNum,			//登录队列序号
							FieldNumbers.AcctGroupNum,			//用户连续重复号
							FieldNumbers.SessionID,			//首次登录会话标识
							FieldNumbers.Service,			//业务代码
							FieldNumbers.QuotationSource,			//授权行情源
							FieldNumbers.SysTime,			//系统时间
							FieldNumbers.ClientType,			//交易客户端识别符
							FieldNumbers.LoginErrorCount,			//用户密码输错次数
							FieldNumbers.LoginMultiAccount,			//登录用户信息组
							FieldNumbers.GrantMarketGroup,			//授权行情商和业务组
						}
					);
				}
			}
#endregion
		}
	
		public QRYLoginInfoANS():base(MSGCODE)
		{
		}

		/// <summary>
		/// Returns a fresh, empty instance of this concrete type; no field values are copied from
		/// the current one.
		/// </summary>
		protected override object NewObject()
		{
			return new QRYLoginInfoANS();
		}
        
        /// <summary>
		/// 登录模式,
		/// Field清单中指定为CharField?并且是必须的
		/// </summary>
		[DataMember(Order = 5, EmitDefaultValue = false)]
		public QUABETRO.CharField LoginMode
		{
			// The explicit cast yields null when the slot is empty and throws InvalidCastException
			// if the slot holds some other field type.
			get { return (QUABETRO.CharField)StaticFields[5]; }
			// Writes go through SetStaticFieldValue rather than straight into the array, unlike
			// the two group properties further down.
			set { SetStaticFieldValue(5, value); }
		}
		
        /// <summary>
		/// 授权码,
		/// Field清单中指定为StringField?并且是必须的
		/// </summary>
		[DataMember(Order = 6, EmitDefaultValue = false)]
		public QUABETRO.StringField AuthCode
		{
			get { return (QUABETRO.StringField)StaticFields[6]; }
			set { SetStaticFieldValue(6, value); }
		}
		
        /// <summary>
		/// 登录名,
		/// Field清单中指定为StringField?并且是必须的
		/// </summary>
		[DataMember(Order = 7, EmitDefaultValue = false)]
		public QUABETRO.StringField LoginID
		{
			get { return (QUABETRO.StringField)StaticFields[7]; }
			set { SetStaticFieldValue(7, value); }
		}
		
        /// <summary>
		/// 保留字,
		/// Field清单中指定为StringField?并且是必须的
		/// </summary>
		[DataMember(Order = 8, EmitDefaultValue = false)]
		public QUABETRO.StringField PreReserveMsg
		{
			get { return (QUABETRO.StringField)StaticFields[8]; }
			set { SetStaticFieldValue(8, value); }
		}
		
        /// <summary>
		/// 登录队列序号,
		/// Field清单中指定为Int16Field?并且是必须的
		/// </summary>
		[DataMember(Order = 9, EmitDefaultValue = false)]
		public QUABETRO.Int16Field AcctIdNum
		{
			get { return (QUABETRO.Int16Field)StaticFields[9]; }
			set { SetStaticFieldValue(9, value); }
		}
		
        /// <summary>
		/// 用户连续重复号,
		/// Field清单中指定为Int16Field?并且是必须的
		/// </summary>
		[DataMember(Order = 10, EmitDefaultValue = false)]
		public QUABETRO.Int16Field AcctGroupNum
		{
			get { return (QUABETRO.Int16Field)StaticFields[10]; }
			set { SetStaticFieldValue(10, value); }
		}
		
        /// <summary>
		/// 首次登录会话标识,
		/// Field清单中指定为Int32Field?并且是必须的
		/// </summary>
		[DataMember(Order = 11, EmitDefaultValue = false)]
		public QUABETRO.Int32Field SessionID
		{
			// SessionID, Service and LoginErrorCount are Int32 slots, and SysTime is an Int64
			// slot; the stored field must match the cast or the getter throws.
			get { return (QUABETRO.Int32Field)StaticFields[11]; }
			set { SetStaticFieldValue(11, value); }
		}
		
        /// <summary>
		/// 业务代码,
		/// Field清单中指定为Int32Field?并且是必须的
		/// </summary>
		[DataMember(Order = 12, EmitDefaultValue = false)]
		public QUABETRO.Int32Field Service
		{
			get { return (QUABETRO.Int32Field)StaticFields[12]; }
			set { SetStaticFieldValue(12, value); }
		}
		
        /// <summary>
		/// 授权行情源,
		/// Field清单中指定为StringField?并且是必须的
		/// </summary>
		[DataMember(Order = 13, EmitDefaultValue = false)]
		public QUABETRO.StringField QuotationSource
		{
			get { return (QUABETRO.StringField)StaticFields[13]; }
			set { SetStaticFieldValue(13, value); }
		}
		
        /// <summary>
		/// 系统时间,
		/// Field清单中指定为Int64Field?并且是必须的
		/// </summary>
		[DataMember(Order = 14, EmitDefaultValue = false)]
		public QUABETRO.Int64Field SysTime
		{
			get { return (QUABETRO.Int64Field)StaticFields[14]; }
			set { SetStaticFieldValue(14, value); }
		}
		
        /// <summary>
		/// 交易客户端识别符,
		/// Field清单中指定为Int16Field?并且是必须的
		/// </summary>
		[DataMember(Order = 15, EmitDefaultValue = false)]
		public QUABETRO.Int16Field ClientType
		{
			get { return (QUABETRO.Int16Field)StaticFields[15]; }
			set { SetStaticFieldValue(15, value); }
		}
		
        /// <summary>
		/// 用户密码输错次数,
		/// Field清单中指定为Int32Field?并且是必须的
		/// </summary>
		[DataMember(Order = 16, EmitDefaultValue = false)]
		public QUABETRO.Int32Field LoginErrorCount
		{
			get { return (QUABETRO.Int32Field)StaticFields[16]; }
			set { SetStaticFieldValue(16, value); }
		}
		
        /// <summary>
		/// 登录用户信息组,
		/// Field清单中指定为LoginMultiAccount?并且是必须的
		/// </summary>
		[DataMember(Order = 17, EmitDefaultValue = false)]
		public LoginMultiAccount LoginMultiAccountGroup
		{
			get { return (LoginMultiAccount)StaticFields[17]; }
			// The group is stored in slot 17 by direct assignment, bypassing SetStaticFieldValue,
			// so whatever that method does for single fields is not applied to it.
			set { StaticFields[17] = value; }
		}
		
        /// <summary>
		/// 授权行情商和业务组,
		/// Field清单中指定为EGrantMarketGroup?并且是必须的
		/// </summary>
		[DataMember(Order = 18, EmitDefaultValue = false)]
		public GrantMarketGroup GrantMarketGroupGroup
		{
			// Same direct assignment for the second group, held in slot 18, the last slot of this
			// message.
			get { return (GrantMarketGroup)StaticFields[18]; }
			set { StaticFields[18] = value; }
		}
		

        /// <summary>
		/// 登录用户信息组
		/// </summary>
        [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
		sealed public class LoginMultiAccount : QUABETRO.Group<LoginMultiAccount.LoginMultiAccountItem>
		{
			/// <summary>
			/// Tag for the whole group, taken from the same FieldNumbers entry this message
			/// registers for slot 17. Both the group and each of its items are constructed with it.
			/// </summary>
			public static readonly QUABETRO.Tag TAGNUM = (QUABETRO.Tag)FieldNumbers.LoginMultiAccount;

			/// <summary>
			/// Building one item here forces the item type's static initialization, and so fills
			/// its tag list, when the group type initializes.
			/// </summary>
			static private LoginMultiAccountItem item = new LoginMultiAccountItem();
			public LoginMultiAccount():base(TAGNUM)
			{}

			/// <summary>
			/// Returns a new, empty group of this type; no items are carried over.
			/// </summary>
			protected override object NewObject()
			{
				return new LoginMultiAccount();
			}

			/// <summary>
			/// 登录用户信息组成员
			/// </summary>
			[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
			sealed public class LoginMultiAccountItem : QUABETRO.GroupItem<LoginMultiAccountItem>
			{			
				/// <summary>
				/// Fills the item's tag list once, using the same lock-and-check pattern as the
				/// message. No base tags are added, so the item's slots start at 0 rather than 5.
				/// </summary>
				static LoginMultiAccountItem()
				{
					#region initialize tag numbers
					lock((FieldTagNums as System.Collections.ICollection).SyncRoot)
					{
                        if (FieldTagNums.Count == 0)
                        {
                            FieldTagNums.AddRange
                            (
								new List<ushort>()
								{
									FieldNumbers.InternalAcctId,			//平台账户
									FieldNumbers.AcctID,			//登录账户
									FieldNumbers.ThirdSystemId,			//第三方账号
									FieldNumbers.CurrencyID,			//账户币种
									FieldNumbers.TradePwd,			//交易密码
									FieldNumbers.AcctName,			//登录账户姓名
									FieldNumbers.AcctAttribute,			//登录账户属性
									FieldNumbers.LastLoginValidFlag,			//上次登录有效标识
								}
							);
						}
					}
					#endregion
				}

				/// <summary>
				/// 平台账户,
				/// Field清单中指定为Int64Field?并且不是必须的
				/// </summary>
				[DataMember(Order = 0, EmitDefaultValue = false)]
				public QUABETRO.Int64Field InternalAcctId
				{
					// Item slots 0 to 7 follow the order of the tag list above, InternalAcctId
					// first and LastLoginValidFlag last.
					get { return (QUABETRO.Int64Field)StaticFields[0]; }
					set { SetStaticFieldValue(0, value); }
				}
				
				/// <summary>
				/// 登录账户,
				/// Field清单中指定为StringField?并且不是必须的
				/// </summary>
				[DataMember(Order = 1, EmitDefaultValue = false)]
				public QUABETRO.StringField AcctID
				{
					get { return (QUABETRO.StringField)StaticFields[1]; }
					set { SetStaticFieldValue(1, value); }
				}
				
				/// <summary>
				/// 第三方账号,
				/// Field清单中指定为StringField?并且不是必须的
				/// </summary>
				[DataMember(Order = 2, EmitDefaultValue = false)]
				public QUABETRO.StringField ThirdSystemId
				{
					get { return (QUABETRO.StringField)StaticFields[2]; }
					set { SetStaticFieldValue(2, value); }
				}
				
				/// <summary>
				/// 账户币种,
				/// Field清单中指定为StringField?并且不是必须的
				/// </summary>
				[DataMember(Order = 3, EmitDefaultValue = false)]
				public QUABETRO.StringField CurrencyID
				{
					get { return (QUABETRO.StringField)StaticFields[3]; }
					set { SetStaticFieldValue(3, value); }
				}
				
				/// <summary>
				/// 交易密码,
				/// Field清单中指定为StringField?并且不是必须的
				/// </summary>
				[DataMember(Order = 4, EmitDefaultValue = false)]
				public QUABETRO.StringField TradePwd
				{
					get { return (QUABETRO.StringField)StaticFields[4]; }
					set { SetStaticFieldValue(4, value); }
				}
				
				/// <summary>
				/// 登录账户姓名,
				/// Field清单中指定为StringField?并且不是必须的
				/// </summary>
				[DataMember(Order = 5, EmitDefaultValue = false)]
				public QUABETRO.StringField AcctName
				{
					get { return (QUABETRO.StringField)StaticFields[5]; }
					set { SetStaticFieldValue(5, value); }
				}
				
				/// <summary>
				/// 登录账户属性,
				/// Field清单中指定为CharField?并且不是必须的
				/// </summary>
				[DataMember(Order = 6, EmitDefaultValue = false)]
				public QUABETRO.CharField AcctAttribute
				{
					get { return (QUABETRO.CharField)StaticFields[6]; }
					set { SetStaticFieldValue(6, value); }
				}
				
				/// <summary>
				/// 上次登录有效标识,
				/// Field清单中指定为CharField?并且不是必须的
				/// </summary>
				[DataMember(Order = 7, EmitDefaultValue = false)]
				public QUABETRO.CharField LastLoginValidFlag
				{
					get { return (QUABETRO.CharField)StaticFields[7]; }
					set { SetStaticFieldValue(7, value); }
				}
				

				/// <summary>
				/// Each item is built with the parent group's tag rather than a tag of its own.
				/// </summary>
				public LoginMultiAccountItem():base(LoginMultiAccount.TAGNUM){}

				protected override object NewObject()
				{
					return new LoginMultiAccountItem();
				}
			}
		}

		

		/// <summary>
		/// 授权行情商和业务组
		/// </summary>
        [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
		sealed public class GrantMarketGroup : QUABETRO.Group<GrantMarketGroup.GrantMarketGroupItem>
		{
			/// <summary>
			/// Tag for the grant group, matching the FieldNumbers entry the message registers for
			/// slot 18.
			/// </summary>
			public static readonly QUABETRO.Tag TAGNUM = (QUABETRO.Tag)FieldNumbers.GrantMarketGroup;

			/// <summary>
			/// As in the account group, this instance forces the item type's static initialization
			/// when the group type initializes.
			/// </summary>
			static private GrantMarketGroupItem item = new GrantMarketGroupItem();
			public GrantMarketGroup():base(TAGNUM)
			{}

			protected override object NewObject()
			{
				return new GrantMarketGroup();
			}

			/// <summary>
			/// 授权行情商和业务组成员
			/// </summary>
			[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
			sealed public class GrantMarketGroupItem : QUABETRO.GroupItem<GrantMarketGroupItem>
			{			
				/// <summary>
				/// Registers three tags. QuotationSource and Service also appear among the
				/// message's own tags, but here they sit in item slots 0 and 2.
				/// </summary>
				static GrantMarketGroupItem()
				{
					#region initialize tag numbers
					lock((FieldTagNums as System.Collections.ICollection).SyncRoot)
					{
                        if (FieldTagNums.Count == 0)
                        {
                            FieldTagNums.AddRange
                            (
								new List<ushort>()
								{
									FieldNumbers.QuotationSource,			//授权行情源
									FieldNumbers.ExchName,			//交易所名
									FieldNumbers.Service,			//业务代码
								}
							);
						}
					}
					#endregion
				}

				/// <summary>
				/// 授权行情源,
				/// Field清单中指定为StringField?并且不是必须的
				/// </summary>
				[DataMember(Order = 0, EmitDefaultValue = false)]
				public QUABETRO.StringField QuotationSource
				{
					get { return (QUABETRO.StringField)StaticFields[0]; }
					set { SetStaticFieldValue(0, value); }
				}
				
				/// <summary>
				/// 交易所名,
				/// Field清单中指定为StringField?并且不是必须的
				/// </summary>
				[DataMember(Order = 1, EmitDefaultValue = false)]
				public QUABETRO.StringField ExchName
				{
					get { return (QUABETRO.StringField)StaticFields[1]; }
					set { SetStaticFieldValue(1, value); }
				}
				
				/// <summary>
				/// 业务代码,
				/// Field清单中指定为Int32Field?并且不是必须的
				/// </summary>
				[DataMember(Order = 2, EmitDefaultValue = false)]
				public QUABETRO.Int32Field Service
				{
					get { return (QUABETRO.Int32Field)StaticFields[2]; }
					set { SetStaticFieldValue(2, value); }
				}
				

				/// <summary>
				/// Like the account items, each item is built with its parent group's tag.
				/// </summary>
				public GrantMarketGroupItem():base(GrantMarketGroup.TAGNUM){}

				protected override object NewObject()
				{
					// Returns a fresh, empty item; nothing is copied from this one.
					return new GrantMarketGroupItem();
				}
			}
		}
}
}
