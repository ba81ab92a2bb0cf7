/*
 * Defines the request and answer messages for registration lookup, trade- and account-password
 * checks and a cash-transfer query, each a sealed BusinessMessage with its own message code. Each
 * type's static constructor fills FieldTagNums with the base tags and then its own tags, in the
 * same order as the typed properties' slot indices. The properties read and write those slots in
 * StaticFields, so list position, slot index and DataMember Order must stay aligned. The
 * registration answer also carries a repeating group, GWRegistration, whose items follow the same
 * pattern with no base tags, starting at slot 0.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /********************************************************
     *查询注册请求（主体）
     *
     ********************************************************/
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class GWQRYRegistrationREQ : BusinessMessage<GWQRYRegistrationREQ>
	{
		/// <summary>
		/// Message code passed to the base constructor; every instance of this request carries it.
		/// </summary>
		public	const	uint	MSGCODE	=	1031005;

		// 静态构造函数
		static GWQRYRegistrationREQ()
		{
			// Locking on the list's SyncRoot keeps concurrent type initialisation from
			// interleaving appends to FieldTagNums.
			lock (FieldTagNums.SyncRoot)
			{
				// Tags are appended only while the list is empty, so a list that already holds
				// tags is left as it is instead of getting duplicates.
				if (FieldTagNums.Count == 0)
				{
					// The base tags go first; the tags below follow them, which is why this type's
					// own slots start at index 5 instead of 0.
					FieldTagNums.AddRange(GetBaseFieldTags());
					// The order here sets the slot order: AcctID is the first added tag and is
					// read from slot 5, TradePwd from 6, CurrencyID from 7 and ThirdSystemId from
					// 8, matching each DataMember Order.
					FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.AcctID,                        // 资金账号
						FieldNumbers.TradePwd,                      // 交易密码
						FieldNumbers.CurrencyID,                    // 币种
						FieldNumbers.ThirdSystemId,					// 系统代码
					});
				}
			}
		}

		// 构造函数
		public	GWQRYRegistrationREQ()
            : base(MSGCODE)
        {	
        }

		/// <summary>
		/// Returns a fresh instance of this concrete type to the generic base, which cannot
		/// construct the derived type on its own.
		/// </summary>
		protected override object NewObject()
		{
			return new GWQRYRegistrationREQ();
		}

		/*******************************************
		 * 属性域的定义，属性方法中通过索引值来读写属性
		*******************************************/
		/// 资金账号
		[DataMember(Order = 5, EmitDefaultValue = false)]
        public StringField AcctID
		{
			// The cast throws InvalidCastException if the slot holds a field of another type; a
			// null slot is returned as null.
			get { return (StringField) StaticFields[5];}
			// Writes go through SetStaticFieldValue instead of assigning the array directly.
			set { SetStaticFieldValue(5,value); }
		}
		
		/// 交易密码
		[DataMember(Order = 6, EmitDefaultValue = false)]
		public StringField TradePwd
		{
			get { return (StringField) StaticFields[6]; }
			set { SetStaticFieldValue(6, value); }
		}
		
		/// 币种
		[DataMember(Order = 7, EmitDefaultValue = false)]
		public StringField CurrencyID
		{
			get { return (StringField) StaticFields[7]; }
			set { SetStaticFieldValue(7, value); }
		}
		
		/// 系统代码（由系统同步适配器进行指定）
		[DataMember(Order = 8, EmitDefaultValue = false)]
		public StringField ThirdSystemId
		{
			get { return (StringField) StaticFields[8];}
			set { SetStaticFieldValue(8, value); }
		}
    }
    /********************************************************
     *查询注册回报（主体）
     *
     ********************************************************/
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class GWQRYRegistrationANS : BusinessMessage<GWQRYRegistrationANS>
	{
		/// <summary>
		/// Answer counterpart of GWQRYRegistrationREQ, with its own message code.
		/// </summary>
		public	const	uint	MSGCODE	=	1031006;

		// 静态构造函数
		static GWQRYRegistrationANS()
		{
			lock (FieldTagNums.SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					// Eight tags after the base tags, mapped to slots 5 through 12 in this order;
					// GWRegistration sits last, in slot 12, and holds the repeating group instead
					// of a scalar.
					FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.ThirdSystemId,					// 系统代码
						FieldNumbers.AcctID,                        // 资金账号
						FieldNumbers.CurrencyID,					// 币种
						FieldNumbers.AcctName,                      // 资金账户名称
						FieldNumbers.UsableAmt,                     // 可用资金
						FieldNumbers.CurrentAmt,                    // 账户余额
						FieldNumbers.AcctAttribute,                 // 账户属性
						FieldNumbers.GWRegistration,                // 账户股东组成员
					});
				}
			}
		}

		// 构造函数
		public	GWQRYRegistrationANS()
			: base(MSGCODE)
		{     
		}

		/// <summary>
		/// Same factory override as in the request, returning this answer type.
		/// </summary>
		protected override object NewObject()
		{
			return new GWQRYRegistrationANS();
		}
		
		/*******************************************
		 * 属性域的定义，属性方法中通过索引值来读写属性
		*******************************************/

		/// 系统代码
		[DataMember(Order = 5, EmitDefaultValue = false)]
		public StringField ThirdSystemId
		{
			// In this answer ThirdSystemId comes first, at slot 5, unlike the request, where it is
			// the last slot at 8; slot indices are per type and are not shared between messages.
			get { return (StringField) StaticFields[5];}
			set { SetStaticFieldValue(5, value); }
		}

		/// 资金账号
		[DataMember(Order = 6, EmitDefaultValue = false)]
		public StringField AcctID
		{
			get { return (StringField) StaticFields[6];}
			set { SetStaticFieldValue(6, value); }
		}

		/// 币种 
		[DataMember(Order = 7, EmitDefaultValue = false)]
		public StringField CurrencyID
		{
			get { return (StringField)StaticFields[7]; }
			set { SetStaticFieldValue(7, value); }
		}

		/// 资金账户名称
		[DataMember(Order = 8, EmitDefaultValue = false)]
        public StringField AcctName
		{
			get { return (StringField) StaticFields[8];}
			set { SetStaticFieldValue(8, value); }
		}
		
		/// 可用资金
		[DataMember(Order = 9, EmitDefaultValue = false)]
		public DoubleField UsableAmt
		{
			// Money amounts are carried as DoubleField, so values are binary floating point, not
			// decimal.
			get { return (DoubleField) StaticFields[9];}
			set { SetStaticFieldValue(9, value); }
		}
		
		/// 账户余额
		[DataMember(Order = 10, EmitDefaultValue = false)]
		public DoubleField CurrentAmt
		{
			get { return (DoubleField) StaticFields[10];}
			set { SetStaticFieldValue(10, value); }
		}
		/// 账户属性
		[DataMember(Order = 11, EmitDefaultValue = false)]
		public CharField AcctAttribute
		{
			// A single character flag, CharField, unlike the string-typed identifiers around it.
			get { return (CharField) StaticFields[11]; }
			set { SetStaticFieldValue(11, value); }
		}
		/// 账户股东组成员列表
		[DataMember(Order = 12, EmitDefaultValue = false)]
		public GWRegistration GWRegistrationGroup
		{
			// Slot 12 holds the whole group object; callers get back null when no group has been
			// set.
			get { return (GWRegistration) StaticFields[12]; }
			// The group is stored by assigning the array slot directly, while the scalar
			// properties go through SetStaticFieldValue.
			set { StaticFields[12] = value; }
		}
        /**************************************
         * Type:	GWRegistration
		 * Info:	账户股东组成员
         * Date:	2/15/2019
		 ***************************************/
        [DataContract(Namespace = "http://hts.example/Protocol")]
        public sealed class GWRegistration : Group<GWRegistration.GWRegistrationItem>
        {
            /// <summary>
            /// The group's tag is the same FieldNumbers.GWRegistration value that the answer lists
            /// in position 12, which ties the group to that slot.
            /// </summary>
            public	static	readonly Tag	TAGNUM	= FieldNumbers.GWRegistration;
			private static GWRegistrationItem item = new GWRegistrationItem();

			/// <summary>
			/// Passes TAGNUM so the group reports the tag under which it appears in the parent
			/// message.
			/// </summary>
			public GWRegistration()
                : base(TAGNUM)
            {
            }
            
			/// <summary>
			/// Returns a new empty group, used as a factory in the same way as the message types.
			/// </summary>
			protected override object NewObject()
			{
				return new GWRegistration();
			}
			
		    [DataContract(Namespace = "http://hts.example/Protocol")]
            public sealed class GWRegistrationItem : GroupItem<GWRegistrationItem>
            {
				/// <summary>
				/// Item tags are set up once per item type under the same lock-and-empty-check
				/// pattern as the messages.
				/// </summary>
				static GWRegistrationItem()
                {
                    lock (FieldTagNums.SyncRoot)
                    {
                        if (FieldTagNums.Count == 0)
                        {
                            // No base tags are added for items, so the seven tags map to slots 0
                            // through 6 in this order, ExchID at 0 up to MainRegFlag at 6.
                            FieldTagNums.AddRange(new List<ushort>
                            {
                                FieldNumbers.ExchID,
								FieldNumbers.RegID,
								FieldNumbers.RegName,
                                FieldNumbers.StkValue,
								FieldNumbers.DeskId,					// 席位号
								FieldNumbers.F_hedgeFlag,               // 投机保值标志
								FieldNumbers.MainRegFlag,				// 主股东标志
                            });
                        }
                    }
                }
			
			/*******************************************
			 * 属性域的定义，属性方法中通过索引值来读写属性
			*******************************************/
			/// 交易所代码
			[DataMember(Order = 0, EmitDefaultValue = false)]
			public CharField ExchID
			{
				// Exchange code is a CharField here, as in the other messages in this namespace,
				// while RegID is a string.
				get { return (CharField) StaticFields[0];}
				set { SetStaticFieldValue(0,value); }
			}
			/// 股东号
			[DataMember(Order = 1, EmitDefaultValue = false)]
			public StringField RegID
			{
				get { return (StringField) StaticFields[1];}
				set { SetStaticFieldValue(1,value); }
			}
			/// 股东名称
			[DataMember(Order = 2, EmitDefaultValue = false)]
			public StringField RegName
			{
				get { return (StringField) StaticFields[2];}
				set { SetStaticFieldValue(2,value); }
			}
			/// 市值
			[DataMember(Order = 3, EmitDefaultValue = false)]
			public DoubleField StkValue
			{
				get { return (DoubleField) StaticFields[3];}
				set { SetStaticFieldValue(3,value); }
			}
			/// 席位号
			[DataMember(Order = 4, EmitDefaultValue = false)]
			public StringField DeskId
			{
				get { return (StringField) StaticFields[4];}
				set { SetStaticFieldValue(4,value); }
			}
			/// 保值投机标志
			[DataMember(Order = 5, EmitDefaultValue = false)]
			public StringField F_hedgeFlag
			{
				// F_hedgeFlag is typed as a StringField here, while the other single-flag fields
				// in this namespace are CharField.
				get { return (StringField) StaticFields[5];}
				set { SetStaticFieldValue(5,value); }
			}
			/// 主股东标志
			[DataMember(Order = 6, EmitDefaultValue = false)]
			public Int16Field MainRegFlag
			{
				// MainRegFlag is a 16-bit integer field, not a character flag like ExchID.
				get { return (Int16Field) StaticFields[6]; }
				set { SetStaticFieldValue(6, value); }
			}

				/// <summary>
				/// Each item is built with the parent group's tag, so items and their group share
				/// FieldNumbers.GWRegistration.
				/// </summary>
				public GWRegistrationItem()
					: base(GWRegistration.TAGNUM)
				{
				}

				/// <summary>
				/// Factory for a single empty item of the group.
				/// </summary>
				protected override object NewObject()
				{
					return new GWRegistrationItem();
				}
			}
		}
	}
    /********************************************************
     *检测交易密码请求（主体)
     *
     ********************************************************/
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class GWCHECKTradePwdREQ : BusinessMessage<GWCHECKTradePwdREQ>
	{
		/// <summary>
		/// Message code for the trade-password check request; the password answer defined further
		/// down carries its own code.
		/// </summary>
		public	const	uint	MSGCODE	=	1031021;

		// 静态构造函数
		static GWCHECKTradePwdREQ()
		{
			lock (FieldTagNums.SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					// Four tags after the base tags, giving ExchID slot 5, RegID 6, TradePwd 7 and
					// ThirdSystemId 8.
					FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.ExchID,                        // 交易所代码
						FieldNumbers.RegID,                         // 股东号
						FieldNumbers.TradePwd,                      // 交易密码
						FieldNumbers.ThirdSystemId,					// 系统代码
					});
				}
			}
		}

		// 构造函数
		public	GWCHECKTradePwdREQ()
            : base(MSGCODE)
        {	
        }

		protected override object NewObject()
		{
			return new GWCHECKTradePwdREQ();
		}

		/*******************************************
		 * 属性域的定义，属性方法中通过索引值来读写属性
		*******************************************/
		/// 交易所代码
		[DataMember(Order = 5, EmitDefaultValue = false)]
		public CharField ExchID
		{
			// Per-exchange lookup: this request identifies the holder by exchange code and RegID,
			// not by AcctID as the registration query does.
			get { return (CharField) StaticFields[5];}
			set { SetStaticFieldValue(5,value); }
		}
		/// 股东号
		[DataMember(Order = 6, EmitDefaultValue = false)]
        public StringField RegID
		{
			get { return (StringField) StaticFields[6];}
			set { SetStaticFieldValue(6,value); }
		}
		/// 交易密码
		[DataMember(Order = 7, EmitDefaultValue = false)]
		public StringField TradePwd
		{
			get { return (StringField) StaticFields[7];}
			set { SetStaticFieldValue(7,value); }
		}
		
		/// 系统代码（由系统同步适配器进行指定）
		[DataMember(Order = 8, EmitDefaultValue = false)]
		public StringField ThirdSystemId
		{
			get { return (StringField) StaticFields[8];}
			set { SetStaticFieldValue(8, value); }
		}
    }
    /********************************************************
     *检查账户密码请求（主体）
     *
     ********************************************************/
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class GWCHECKAcctPwdREQ : BusinessMessage<GWCHECKAcctPwdREQ>
	{
		/// <summary>
		/// Message code for the account-password check request.
		/// </summary>
		public	const	uint	MSGCODE	=	1031025;

		// 静态构造函数
		static GWCHECKAcctPwdREQ()
		{
			lock (FieldTagNums.SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					// AcctPwd takes slot 7 here, in the same position that TradePwd occupies in
					// the trade-password request.
					FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.AcctID,                        // 资金账号
						FieldNumbers.CurrencyID,                    // 币种
						FieldNumbers.AcctPwd,						// 账户密码
						FieldNumbers.ThirdSystemId,					// 系统代码
					});
				}
			}
		}

		// 构造函数
		public	GWCHECKAcctPwdREQ()
            : base(MSGCODE)
        {	
        }

		protected override object NewObject()
		{
			return new GWCHECKAcctPwdREQ();
		}

		/*******************************************
		 * 属性域的定义，属性方法中通过索引值来读写属性
		*******************************************/
		/// 资金账号
		[DataMember(Order = 5, EmitDefaultValue = false)]
        public StringField AcctID
		{
			get { return (StringField) StaticFields[5];}
			set { SetStaticFieldValue(5,value); }
		}

		/// 币种
		[DataMember(Order = 6, EmitDefaultValue = false)]
		public StringField CurrencyID
		{
			get { return (StringField)StaticFields[6]; }
			set { SetStaticFieldValue(6, value); }
		}

		/// 账户密码
		[DataMember(Order = 7, EmitDefaultValue = false)]
		public StringField AcctPwd
		{
			// Account password, kept in its own field, separate from TradePwd.
			get { return (StringField)StaticFields[7]; }
			set { SetStaticFieldValue(7, value); }
		}
		
		/// 系统代码（由系统同步适配器进行指定）
		[DataMember(Order = 8, EmitDefaultValue = false)]
		public StringField ThirdSystemId
		{
			get { return (StringField) StaticFields[8];}
			set { SetStaticFieldValue(8, value); }
		}
    }
    /********************************************************
     *账户密码或交易密码回报（主体）
     *
     ********************************************************/
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class GWTradePwdANS : BusinessMessage<GWTradePwdANS>
	{
		/// <summary>
		/// Message code of the password answer, which carries fields from both check requests: the
		/// account fields and the exchange and RegID fields.
		/// </summary>
		public	const	uint	MSGCODE	=	1031026;

		// 静态构造函数
		static GWTradePwdANS()
		{
			lock (FieldTagNums.SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					// Eight tags in slots 5 through 12; ThirdSystemId leads as in the registration
					// answer, and ActionFlag, NewPassword and PwdStatus take the last three slots,
					// 10, 11 and 12.
					FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.ThirdSystemId,					// 系统代码
						FieldNumbers.AcctID,                        // 资金账号
						FieldNumbers.CurrencyID,                    // 币种
						FieldNumbers.ExchID,                        // 交易所代码
						FieldNumbers.RegID,                         // 股东号
						FieldNumbers.ActionFlag,                    // 操作类型
						FieldNumbers.NewPassword,                   // 新密码
						FieldNumbers.PwdStatus,                     // 密码状态
					});
				}
			}
		}

		// 构造函数
		public	GWTradePwdANS()
			: base(MSGCODE)
		{     
		}

		protected override object NewObject()
		{

			// Returns a new answer of this type for the base factory.
			return new GWTradePwdANS();
		}

		/*******************************************
		 * 属性域的定义，属性方法中通过索引值来读写属性
		*******************************************/

		/// 系统代码
		[DataMember(Order = 5, EmitDefaultValue = false)]
		public StringField ThirdSystemId
		{
			// Slot 5 here is ThirdSystemId, while the check requests put it at slot 8, so code
			// that copies fields between these messages must go through the properties rather than
			// raw indices.
			get { return (StringField) StaticFields[5];}
			set { SetStaticFieldValue(5, value); }
		}

		/// 资金账号
		[DataMember(Order = 6, EmitDefaultValue = false)]
        public StringField AcctID
		{
			get { return (StringField) StaticFields[6];}
			set { SetStaticFieldValue(6, value); }
		}

		/// 币种 
		[DataMember(Order = 7, EmitDefaultValue = false)]
		public StringField CurrencyID
		{
			get { return (StringField)StaticFields[7]; }
			set { SetStaticFieldValue(7, value); }
		}

		/// 交易所代码
		[DataMember(Order = 8, EmitDefaultValue = false)]
		public CharField ExchID
		{
			get { return (CharField) StaticFields[8];}
			set { SetStaticFieldValue(8, value); }
		}
		
		/// 股东号
		[DataMember(Order = 9, EmitDefaultValue = false)]
		public StringField RegID
		{
			get { return (StringField) StaticFields[9];}
			set { SetStaticFieldValue(9, value); }
		}
		
		/// 操作类型
		[DataMember(Order = 10, EmitDefaultValue = false)]
		public CharField ActionFlag
		{
			// ActionFlag and PwdStatus are CharField, so each holds a single character code.
			get { return (CharField) StaticFields[10];}
			set { SetStaticFieldValue(10, value); }
		}
		/// 新密码
		[DataMember(Order = 11, EmitDefaultValue = false)]
		public StringField NewPassword
		{
			get { return (StringField) StaticFields[11]; }
			set { SetStaticFieldValue(11, value); }
		}
		/// 密码状态
		[DataMember(Order = 12, EmitDefaultValue = false)]
		public CharField PwdStatus
		{
			get { return (CharField) StaticFields[12]; }
			set { SetStaticFieldValue(12, value); }
		}
    }
    /********************************************************
     *查询资管转账请求（主体）
     *
     ********************************************************/
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class GWQRYTransJSCashREQ : BusinessMessage<GWQRYTransJSCashREQ>
	{
		/// <summary>
		/// Message code for the cash-transfer query request.
		/// </summary>
		public	const	uint	MSGCODE	=	1031091;

		// 静态构造函数
		static GWQRYTransJSCashREQ()
		{
			lock (FieldTagNums.SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					// InternalAcctId comes first, in slot 5, ahead of AcctID, shifting AcctID to 6
					// compared with the registration request.
					FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.InternalAcctId,                // 内部账户
						FieldNumbers.AcctID,                        // 资金账号
						FieldNumbers.CurrencyID,                    // 币种
						FieldNumbers.ThirdSystemId,					// 系统代码
					});
				}
			}
		}

		// 构造函数
		public	GWQRYTransJSCashREQ()
            : base(MSGCODE)
        {	
        }

		protected override object NewObject()
		{
			return new GWQRYTransJSCashREQ();
		}

		/*******************************************
		 * 属性域的定义，属性方法中通过索引值来读写属性
		*******************************************/
		/// 内部账户
		[DataMember(Order = 5, EmitDefaultValue = false)]
		public Int64Field InternalAcctId
		{
			// Internal account id is a 64-bit integer field, unlike the string-typed AcctID next
			// to it.
			get { return (Int64Field) StaticFields[5];}
			set { SetStaticFieldValue(5,value); }
		}
		/// 资金账号
		[DataMember(Order = 6, EmitDefaultValue = false)]
        public StringField AcctID
		{
			get { return (StringField)StaticFields[6]; }
			set { SetStaticFieldValue(6,value); }
		}
		/// 币种
		[DataMember(Order = 7, EmitDefaultValue = false)]
		public StringField CurrencyID
		{
			get { return (StringField)StaticFields[7]; }
			set { SetStaticFieldValue(7, value); }
		}
		/// 系统代码（由系统同步适配器进行指定）
		[DataMember(Order = 8, EmitDefaultValue = false)]
		public StringField ThirdSystemId
		{
			// Same ThirdSystemId slot, 8, as in the other requests here, because it is the fourth
			// added tag each time.
			get { return (StringField) StaticFields[8];}
			set { SetStaticFieldValue(8, value); }
		}
    }
}
