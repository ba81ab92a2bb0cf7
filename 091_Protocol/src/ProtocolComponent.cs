/*
 * Defines message components for a trading protocol: account credit figures, account binding
 * details for credit transfer orders and for options, client machine details, and two components
 * that each wrap a repeating group of items. Each component and each group item type fills
 * FieldTagNums once in its static constructor, under a lock and only while the list is empty. Each
 * also exposes typed properties that read and write fixed slots of StaticFields by index. For
 * every field, its slot index, the position of its tag in the list and its DataMember Order value
 * are the same number. A new field therefore needs all three extended at the same position. Group
 * components nest a Group type and its GroupItem type, and the item type registers its own field
 * tags the same way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using QUABETRO;


namespace Protocol
{
	using System.Runtime.Serialization;
	using System;
	
	
	/// <summary>
	/// A flat component of fourteen credit figures in slots 0 to 13: one Int64Field account
	/// identifier followed by thirteen DoubleField amounts. EmitDefaultValue=false on every member
	/// makes DataContractSerializer leave out a member whose value is still the type's default, so
	/// an unset field does not appear in the serialized form.
	/// </summary>
	[DataContract(Namespace="http://trading.example/Protocol")]
	public sealed class AccountCreditInfo : Component<AccountCreditInfo>
	{
		/// <summary>
		/// Identifies the component itself rather than any of its fields; this value is not in
		/// FieldTagNums, which lists only the fourteen field tags.
		/// </summary>
		public static readonly Tag TAGNUM = (Tag)(FieldNumbers.AccountCreditInfo);
		/// <summary>
		/// The runtime runs a static constructor once per type before first use, so the tag
		/// registration below happens before any instance exists.
		/// </summary>
		static AccountCreditInfo()
		{
			// Locking the collection's SyncRoot keeps this fill from interleaving with any other
			// code that takes the same lock on FieldTagNums.
			lock((FieldTagNums as ICollection).SyncRoot)
			{
				// Fills only an empty list; entries already present are kept and nothing is
				// appended, so no tag is listed twice.
				if (FieldTagNums.Count == 0)
				{
					// Tag order is slot order: AttachInternalAcctId is first and read from
					// StaticFields[0], MaxTotalCreditAmt second and read from StaticFields[1],
					// CreditShareAmt fourteenth and read from StaticFields[13].
					FieldTagNums.AddRange(new List<ushort>()
					                      	{                      	
					                      		FieldNumbers.AttachInternalAcctId,
					                      		FieldNumbers.MaxTotalCreditAmt,
					                      		FieldNumbers.MaxCreditCashAmt,
					                      		FieldNumbers.MaxCreditShareAmt,
					                      		FieldNumbers.PreviousCreditCashAmt,
					                      		FieldNumbers.CurrentCreditCashAmt,
					                      		FieldNumbers.CurrentCreditFrozenAmt,
					                      		FieldNumbers.CreditCashInterest,
					                      		FieldNumbers.CreditShareInterest,
					                      		FieldNumbers.CreditCashFee,
					                      		FieldNumbers.CreditShareFee,
					                      		FieldNumbers.TdReturnCreditCashAmt,
					                      		FieldNumbers.TdCreditCashAmt,
					                      		FieldNumbers.CreditShareAmt
					                      	});
				}
			}
		}
		
		/// <summary>
		/// The only constructor; it passes TAGNUM to the base, so every instance, including those
		/// made by NewObject, carries the same tag.
		/// </summary>
		public AccountCreditInfo() : base(TAGNUM)
		{
		}
		
		/// <summary>
		/// Hands the base class a fresh, empty instance of this concrete type, built through the
		/// public constructor so that it carries TAGNUM.
		/// </summary>
		override protected object NewObject()
		{
			return new AccountCreditInfo();
		}
		
		
		/// <summary>
		///所属内部账户
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=0)]
		public Int64Field AttachInternalAcctId
		{
			// Casts whatever slot 0 holds to Int64Field; a value of another type stored in that
			// slot makes this cast throw at run time.
			get { return (Int64Field) this.StaticFields[0]; }
			// Writes through SetStaticFieldValue rather than assigning the slot directly, unlike
			// the group setters further down.
			set {base.SetStaticFieldValue(0, value);}
		}
		
		
		/// <summary>
		///最大可用信用额度
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=1)]
		public DoubleField MaxTotalCreditAmt
		{
			get { return (DoubleField) this.StaticFields[1]; }
			set {base.SetStaticFieldValue(1, value);}
		}
		
		
		/// <summary>
		///最大可用信用额度_资金
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=2)]
		public DoubleField MaxCreditCashAmt
		{
			get { return (DoubleField) this.StaticFields[2]; }
			set {base.SetStaticFieldValue(2, value);}
		}
		
		
		/// <summary>
		///最大可用信用额度_股票
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=3)]
		public DoubleField MaxCreditShareAmt
		{
			get { return (DoubleField) this.StaticFields[3]; }
			set {base.SetStaticFieldValue(3, value);}
		}
		
		
		/// <summary>
		///上个交易日信用资金
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=4)]
		public DoubleField PreviousCreditCashAmt
		{
			get { return (DoubleField) this.StaticFields[4]; }
			set {base.SetStaticFieldValue(4, value);}
		}
		
		
		/// <summary>
		///本交易日信用资金
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=5)]
		public DoubleField CurrentCreditCashAmt
		{
			get { return (DoubleField) this.StaticFields[5]; }
			set {base.SetStaticFieldValue(5, value);}
		}
		
		
		/// <summary>
		///本交易日信用资金冻结
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=6)]
		public DoubleField CurrentCreditFrozenAmt
		{
			get { return (DoubleField) this.StaticFields[6]; }
			set {base.SetStaticFieldValue(6, value);}
		}
		
		
		/// <summary>
		///累计信用资金利息
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=7)]
		public DoubleField CreditCashInterest
		{
			get { return (DoubleField) this.StaticFields[7]; }
			set {base.SetStaticFieldValue(7, value);}
		}
		
		
		/// <summary>
		///累计信用证券利息
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=8)]
		public DoubleField CreditShareInterest
		{
			get { return (DoubleField) this.StaticFields[8]; }
			set {base.SetStaticFieldValue(8, value);}
		}
		
		
		/// <summary>
		///累计信用资金使用费
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=9)]
		public DoubleField CreditCashFee
		{
			get { return (DoubleField) this.StaticFields[9]; }
			set {base.SetStaticFieldValue(9, value);}
		}
		
		
		/// <summary>
		///累计信用证券使用费
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=10)]
		public DoubleField CreditShareFee
		{
			get { return (DoubleField) this.StaticFields[10]; }
			set {base.SetStaticFieldValue(10, value);}
		}
		
		
		/// <summary>
		///转期返回_信用资金
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=11)]
		public DoubleField TdReturnCreditCashAmt
		{
			get { return (DoubleField) this.StaticFields[11]; }
			set {base.SetStaticFieldValue(11, value);}
		}
		
		
		/// <summary>
		///转期资金_信用资金
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=12)]
		public DoubleField TdCreditCashAmt
		{
			get { return (DoubleField) this.StaticFields[12]; }
			set {base.SetStaticFieldValue(12, value);}
		}
		
		
		/// <summary>
		///累计信用证券累计买入金额（非debug）
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=13)]
		public DoubleField CreditShareAmt
		{
			// Slot 13 is the last one used, matching the fourteenth and final tag; a new field
			// would take slot 14, Order 14 and a tag appended at the end of the list.
			get { return (DoubleField) this.StaticFields[13]; }
			set {base.SetStaticFieldValue(13, value);}
		}
		
	}
}
namespace Protocol
{
	using System.Runtime.Serialization;
	using System;
	
	
	/// <summary>
	/// Binds an order to an account through an Int64Field internal account identifier and three
	/// StringField codes in slots 0 to 3. Its tag list and property layout are the same as
	/// AccountOptionInfo's; only TAGNUM tells the two apart.
	/// </summary>
	[DataContract(Namespace="http://trading.example/Protocol")]
	public sealed class CreditAssureTransferOrderInfo : Component<CreditAssureTransferOrderInfo>
	{
		public static readonly Tag TAGNUM = (Tag)(FieldNumbers.CreditAssureTransferOrderInfo);
		static CreditAssureTransferOrderInfo()
		{
			lock((FieldTagNums as ICollection).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					// The first entry is the same FieldNumbers member that AccountCreditInfo lists
					// first, so one field number can appear in several components, each time at
					// that component's own slot.
					FieldTagNums.AddRange(new List<ushort>()
					                      	{                      	
					                      		FieldNumbers.AttachInternalAcctId,
					                      		FieldNumbers.AttachAcctId,
					                      		FieldNumbers.AttachRegId,
					                      		FieldNumbers.AttachDeskId
					                      	});
				}
			}
		}
		
		public CreditAssureTransferOrderInfo() : base(TAGNUM)
		{
		}
		
		override protected object NewObject()
		{
			return new CreditAssureTransferOrderInfo();
		}
		
		
		/// <summary>
		///所属内部账户
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=0)]
		public Int64Field AttachInternalAcctId
		{
			get { return (Int64Field) this.StaticFields[0]; }
			set {base.SetStaticFieldValue(0, value);}
		}
		
		
		/// <summary>
		///资金账户代码
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=1)]
		public StringField AttachAcctId
		{
			get { return (StringField) this.StaticFields[1]; }
			set {base.SetStaticFieldValue(1, value);}
		}
		
		
		/// <summary>
		///报单席位代码
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=2)]
		public StringField AttachRegId
		{
			get { return (StringField) this.StaticFields[2]; }
			set {base.SetStaticFieldValue(2, value);}
		}
		
		
		/// <summary>
		///报单设备ID（前端设备代码）
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=3)]
		public StringField AttachDeskId
		{
			get { return (StringField) this.StaticFields[3]; }
			set {base.SetStaticFieldValue(3, value);}
		}
		
	}
}
namespace Protocol
{
	using System.Runtime.Serialization;
	using System;
	
	
	/// <summary>
	/// Holds the four account binding fields of CreditAssureTransferOrderInfo, in the same slots
	/// and order, under its own TAGNUM.
	/// </summary>
	[DataContract(Namespace="http://trading.example/Protocol")]
	public sealed class AccountOptionInfo : Component<AccountOptionInfo>
	{
		public static readonly Tag TAGNUM = (Tag)(FieldNumbers.AccountOptionInfo);
		static AccountOptionInfo()
		{
			lock((FieldTagNums as ICollection).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(new List<ushort>()
					                      	{                      	
					                      		FieldNumbers.AttachInternalAcctId,
					                      		FieldNumbers.AttachAcctId,
					                      		FieldNumbers.AttachRegId,
					                      		FieldNumbers.AttachDeskId
					                      	});
				}
			}
		}
		
		public AccountOptionInfo() : base(TAGNUM)
		{
		}
		
		override protected object NewObject()
		{
			return new AccountOptionInfo();
		}
		
		
		/// <summary>
		///所属内部账户
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=0)]
		public Int64Field AttachInternalAcctId
		{
			get { return (Int64Field) this.StaticFields[0]; }
			set {base.SetStaticFieldValue(0, value);}
		}
		
		
		/// <summary>
		///资金账户代码
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=1)]
		public StringField AttachAcctId
		{
			get { return (StringField) this.StaticFields[1]; }
			set {base.SetStaticFieldValue(1, value);}
		}
		
		
		/// <summary>
		///报单席位代码
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=2)]
		public StringField AttachRegId
		{
			get { return (StringField) this.StaticFields[2]; }
			set {base.SetStaticFieldValue(2, value);}
		}
		
		
		/// <summary>
		///报单设备ID（前端设备代码
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=3)]
		public StringField AttachDeskId
		{
			get { return (StringField) this.StaticFields[3]; }
			set {base.SetStaticFieldValue(3, value);}
		}
		
	}
}
namespace Protocol
{
	using System.Runtime.Serialization;
	using System;
	
	
	/// <summary>
	/// Carries seven StringField details of the client machine and connection in slots 0 to 6, in
	/// tag order; every value, including addresses and the serial number, is held as a string.
	/// </summary>
	[DataContract(Namespace="http://trading.example/Protocol")]
	public sealed class ClientConnInfo : Component<ClientConnInfo>
	{
		public static readonly Tag TAGNUM = (Tag)(FieldNumbers.ClientConnInfo);
		static ClientConnInfo()
		{
			lock((FieldTagNums as ICollection).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					// Version is the seventh tag and so maps to slot 6, the last slot used below.
					FieldTagNums.AddRange(new List<ushort>()
					                      	{                      	
					                      		FieldNumbers.ClientIP,
					                      		FieldNumbers.ClientMAC,
					                      		FieldNumbers.ClientHD,
					                      		FieldNumbers.ClientExtranetIP,
					                      		FieldNumbers.ComputerName,
					                      		FieldNumbers.VolumeSerialNumber,
					                      		FieldNumbers.Version
					                      	});
				}
			}
		}
		
		public ClientConnInfo() : base(TAGNUM)
		{
		}
		
		override protected object NewObject()
		{
			return new ClientConnInfo();
		}
		
		
		/// <summary>
		///本地IP信息
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=0)]
		public StringField ClientIP
		{
			get { return (StringField) this.StaticFields[0]; }
			set {base.SetStaticFieldValue(0, value);}
		}
		
		
		/// <summary>
		///本地MAC信息
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=1)]
		public StringField ClientMAC
		{
			get { return (StringField) this.StaticFields[1]; }
			set {base.SetStaticFieldValue(1, value);}
		}
		
		
		/// <summary>
		///本地硬盘信息
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=2)]
		public StringField ClientHD
		{
			get { return (StringField) this.StaticFields[2]; }
			set {base.SetStaticFieldValue(2, value);}
		}
		
		
		/// <summary>
		///本地外网IP
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=3)]
		public StringField ClientExtranetIP
		{
			get { return (StringField) this.StaticFields[3]; }
			set {base.SetStaticFieldValue(3, value);}
		}
		
		
		/// <summary>
		///计算机名
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=4)]
		public StringField ComputerName
		{
			get { return (StringField) this.StaticFields[4]; }
			set {base.SetStaticFieldValue(4, value);}
		}
		
		
		/// <summary>
		///卷序列号
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=5)]
		public StringField VolumeSerialNumber
		{
			get { return (StringField) this.StaticFields[5]; }
			set {base.SetStaticFieldValue(5, value);}
		}
		
		
		/// <summary>
		/// Slot 6 pairs with the last tag in the list above and has the same serialization settings
		/// as the fields that carry summaries.
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=6)]
		public StringField Version
		{
			get { return (StringField) this.StaticFields[6]; }
			set {base.SetStaticFieldValue(6, value);}
		}
		
	}
}
namespace Protocol
{
	using System.Runtime.Serialization;
	using System;
	
	
	/// <summary>
	/// A component whose only field, slot 0, holds a repeating group instead of a scalar. Its
	/// TAGNUM comes from FieldNumbers.ClientUsedInfo, while its one registered field tag is
	/// FieldNumbers.ClientUsedInfos, the same member the nested group uses as its own TAGNUM; this
	/// ties the slot to the group stored in it.
	/// </summary>
	[DataContract(Namespace="http://trading.example/Protocol")]
	public sealed class ClientUsedInfo : Component<ClientUsedInfo>
	{
		public static readonly Tag TAGNUM = (Tag)(FieldNumbers.ClientUsedInfo);
		static ClientUsedInfo()
		{
			lock((FieldTagNums as ICollection).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(new List<ushort>()
					                      	{                      	
					                      		FieldNumbers.ClientUsedInfos
					                      	});
				}
			}
		}
		
		public ClientUsedInfo() : base(TAGNUM)
		{
		}
		
		override protected object NewObject()
		{
			return new ClientUsedInfo();
		}
		
		
		[DataMember(EmitDefaultValue=false, Order=0)]
		public ClientUsedInfos ClientUsedInfosGroup
		{
			get { return (ClientUsedInfos) this.StaticFields[0]; }
			// Assigns the slot directly instead of calling SetStaticFieldValue as the scalar
			// setters do, so nothing that method does for a value happens here; the getter casts
			// the slot back to ClientUsedInfos.
			set { this.StaticFields[0] = value; }
		}
		/// <summary>
		/// Group type nested in the component; the generic argument to Group makes
		/// ClientUsedInfosItem the type of its entries.
		/// </summary>
		[DataContract(Namespace="http://trading.example/Protocol")]
		
		public sealed class ClientUsedInfos : Group<ClientUsedInfos.ClientUsedInfosItem>
		{
			/// <summary>
			/// The group's tag, equal to the single entry in the enclosing component's tag list.
			/// </summary>
			public static readonly Tag TAGNUM = (Tag)(FieldNumbers.ClientUsedInfos);
			/// <summary>
			/// Creating an item during this type's initialization runs ClientUsedInfosItem's static
			/// constructor. The constructor below reads TAGNUM, a static field of this type, which
			/// forces that initialization, so the item's tags are registered before any group is
			/// built.
			/// </summary>
			private static ClientUsedInfosItem item = new ClientUsedInfosItem();
			public ClientUsedInfos():base(TAGNUM)
			{
			}
			
			override protected object NewObject()
			{
				return new ClientUsedInfos();
			}
			/// <summary>
			/// One entry of the group with five fields in slots 0 to 4: two StringField names, two
			/// Int64Field values and an Int32Field count.
			/// </summary>
			[DataContract(Namespace="http://trading.example/Protocol")]
			public sealed class ClientUsedInfosItem : GroupItem<ClientUsedInfosItem>
			{
				/// <summary>
				/// Fills FieldTagNums, as seen from the item type, with the same lock and empty
				/// check as the components.
				/// </summary>
				static ClientUsedInfosItem()
				{
					lock((FieldTagNums as ICollection).SyncRoot)
					{
					if (FieldTagNums.Count == 0)
					{
					// Five tags in slot order: CubicRelation is slot 0 and TotalCount, fifth, maps
					// to StaticFields[4].
					FieldTagNums.AddRange(new List<ushort>()
					                      	{                      	
					                      		FieldNumbers.CubicRelation,
					                      		FieldNumbers.funcName,
					                      		FieldNumbers.CreateTime,
					                      		FieldNumbers.RunTime,
					                      		FieldNumbers.TotalCount
					                      	});
					}
					}
				}
				
				/// <summary>
				///交易点名称
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=0)]
				public StringField CubicRelation
				{
					get { return (StringField) this.StaticFields[0]; }
					set {base.SetStaticFieldValue(0, value);}
				}
				
				
				/// <summary>
				///功能名称
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=1)]
				public StringField funcName
				{
					get { return (StringField) this.StaticFields[1]; }
					set {base.SetStaticFieldValue(1, value);}
				}
				
				
				/// <summary>
				///执行日期
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=2)]
				public Int64Field CreateTime
				{
					get { return (Int64Field) this.StaticFields[2]; }
					set {base.SetStaticFieldValue(2, value);}
				}
				
				
				/// <summary>
				///执行毫秒数
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=3)]
				public Int64Field RunTime
				{
					get { return (Int64Field) this.StaticFields[3]; }
					set {base.SetStaticFieldValue(3, value);}
				}
				
				
				/// <summary>
				///次数
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=4)]
				public Int32Field TotalCount
				{
					// Slot 4 is read as Int32Field, unlike the Int64Field slots 2 and 3, so an
					// Int64Field stored there would make this cast throw.
					get { return (Int32Field) this.StaticFields[4]; }
					set {base.SetStaticFieldValue(4, value);}
				}
				/// <summary>
				/// TAGNUM is not declared in the item class; C# name lookup searches its base
				/// classes first and then the enclosing ClientUsedInfos, whose tag is used if no
				/// base class supplies one.
				/// </summary>
				public ClientUsedInfosItem():base(TAGNUM)
				{
				}
				
				/// <summary>
				/// Returns a fresh item, the same way the component and group types supply new
				/// instances of themselves.
				/// </summary>
				override protected object NewObject()
				{
					return new ClientUsedInfosItem();
				}
			}
		}
	}
}
namespace Protocol
{
	using System.Runtime.Serialization;
	using System;
	
	
	/// <summary>
	/// Same shape as ClientUsedInfo: one slot holding a repeating group, here of
	/// LoginClientDealInfosItem entries, with the component's single field tag equal to the group's
	/// TAGNUM.
	/// </summary>
	[DataContract(Namespace="http://trading.example/Protocol")]
	public sealed class LoginClientDealInfo : Component<LoginClientDealInfo>
	{
		public static readonly Tag TAGNUM = (Tag)(FieldNumbers.LoginClientDealInfo);
		static LoginClientDealInfo()
		{
			lock((FieldTagNums as ICollection).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(new List<ushort>()
					                      	{                      	
					                      		FieldNumbers.LoginClientDealInfos
					                      	});
				}
			}
		}
		
		public LoginClientDealInfo() : base(TAGNUM)
		{
		}
		
		override protected object NewObject()
		{
			return new LoginClientDealInfo();
		}
		
		
		[DataMember(EmitDefaultValue=false, Order=0)]
		public LoginClientDealInfos LoginClientDealInfosGroup
		{
			get { return (LoginClientDealInfos) this.StaticFields[0]; }
			// Stores the group straight into slot 0, bypassing SetStaticFieldValue, as
			// ClientUsedInfosGroup does.
			set { this.StaticFields[0] = value; }
		}
		[DataContract(Namespace="http://trading.example/Protocol")]
		
		public sealed class LoginClientDealInfos : Group<LoginClientDealInfos.LoginClientDealInfosItem>
		{
			public static readonly Tag TAGNUM = (Tag)(FieldNumbers.LoginClientDealInfos);
			/// <summary>
			/// As in ClientUsedInfos, building one item while this type initializes runs
			/// LoginClientDealInfosItem's static constructor before the group constructor's read of
			/// TAGNUM completes.
			/// </summary>
			private static LoginClientDealInfosItem item = new LoginClientDealInfosItem();
			public LoginClientDealInfos():base(TAGNUM)
			{
			}
			
			override protected object NewObject()
			{
				return new LoginClientDealInfos();
			}
			/// <summary>
			/// Each entry carries three StringField values in slots 0 to 2; ErrCode is held as a
			/// StringField, not as a numeric field.
			/// </summary>
			[DataContract(Namespace="http://trading.example/Protocol")]
			public sealed class LoginClientDealInfosItem : GroupItem<LoginClientDealInfosItem>
			{
				static LoginClientDealInfosItem()
				{
					lock((FieldTagNums as ICollection).SyncRoot)
					{
					if (FieldTagNums.Count == 0)
					{
					// Three tags in slot order: AuthCode maps to slot 0, ErrCode to slot 1 and
					// ErrMsg to slot 2.
					FieldTagNums.AddRange(new List<ushort>()
					                      	{                      	
					                      		FieldNumbers.AuthCode,
					                      		FieldNumbers.ErrCode,
					                      		FieldNumbers.ErrMsg
					                      	});
					}
					}
				}
				
				/// <summary>
				///账号类型（授权编码）
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=0)]
				public StringField AuthCode
				{
					get { return (StringField) this.StaticFields[0]; }
					set {base.SetStaticFieldValue(0, value);}
				}
				
				
				/// <summary>
				///错误码
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=1)]
				public StringField ErrCode
				{
					get { return (StringField) this.StaticFields[1]; }
					set {base.SetStaticFieldValue(1, value);}
				}
				
				
				/// <summary>
				///错误信息
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=2)]
				public StringField ErrMsg
				{
					get { return (StringField) this.StaticFields[2]; }
					set {base.SetStaticFieldValue(2, value);}
				}
				/// <summary>
				/// Resolves TAGNUM by the same lookup as ClientUsedInfosItem, falling back to the
				/// enclosing LoginClientDealInfos tag if no base class declares one.
				/// </summary>
				public LoginClientDealInfosItem():base(TAGNUM)
				{
				}
				
				/// <summary>
				/// Supplies the base class with a fresh item of this concrete type, built through
				/// the constructor above.
				/// </summary>
				override protected object NewObject()
				{
					return new LoginClientDealInfosItem();
				}
			}
		}
	}
}
