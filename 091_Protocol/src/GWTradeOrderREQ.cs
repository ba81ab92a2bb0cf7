/*
 * Defines an order request message with code 1040001. It carries nine scalar header fields (basket
 * and order flags, source, channel, auth code, resend flag, order mode, third-system id and login
 * id) and a repeating group in which each item describes one order. An item holds the account,
 * security, price, quantity, futures and option settings, plus a dynamic component. Each static
 * constructor fills its type's tag list once, under a lock, and the properties index StaticFields
 * in the order the tags were added: the message uses slots 5 to 14 and each item uses slots 0 to
 * 40. The group's static item field runs the item's static constructor when the group type
 * initializes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	/// <summary>
	/// 下单请求 [1040001]
	/// </summary>
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class GWTradeOrderREQ : BusinessMessage<GWTradeOrderREQ>
	{
		/// <summary>
		/// 下单 1040001
		/// </summary>
		public const uint MSGCODE = 1040001;

		// StaticConstructor
		static GWTradeOrderREQ()
		{
			// Locking on the list's ICollection.SyncRoot keeps concurrent initializers from both
			// finding the list empty and adding every tag twice.
			lock(((System.Collections.ICollection)FieldTagNums).SyncRoot)
			{
				// The list is filled only while empty, so an already populated list keeps its tags
				// and nothing is appended.
				if(FieldTagNums.Count == 0)
				{
					// Base tags come first, and the ten tags added after them map in order to
					// slots 5 to 14, from BasketFlag at 5 to GWTradeOrderDetailsGroup at 14.
					// Inserting a tag in the middle shifts every later slot, so the property
					// indexes below would have to move with it.
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>(){
		/* 22113 */		FieldNumbers.BasketFlag,
		/* 22114 */		FieldNumbers.OrderFlag,
		/* 8325 */		FieldNumbers.Source,
		/* 3406 */		FieldNumbers.Channel,
		/* 2255 */		FieldNumbers.AuthCode,
		/* 8463 */		FieldNumbers.ReSendFlag,
		/* 8475 */		FieldNumbers.OrderMode,
		/* 21041 */		FieldNumbers.ThirdSystemId,
		/* 1230 */		FieldNumbers.LoginID,
		/* 824 */		FieldNumbers.GWTradeOrderDetails,
					});
				}
			}
		}

		// Constructor
		public GWTradeOrderREQ() : base(MSGCODE)
		{
		}
		
		/// <summary>
		/// NewObject
		/// </summary>
		protected override object NewObject()
		{
			// Returns a new, empty GWTradeOrderREQ, which the constructor stamps with MSGCODE
			// 1040001.
			return new GWTradeOrderREQ();
		}

		#region Fields

		/// <summary>
		/// 篮子交易标志 N-非篮子交易 Y-篮子交易
		/// 22113
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=5)]
		public CharField BasketFlag {
			// The cast returns null while slot 5 is empty and throws InvalidCastException if the
			// slot holds something other than a CharField.
			get { return (CharField)StaticFields[5]; }
			set { base.SetStaticFieldValue(5, value); }
		}

		/// <summary>
		/// 单委托与篮子下委托标志,标志为Y时Msg_Head中的BatchSerialNo需要保持一致。
		/// S-单委托
		/// B-篮子内委托
		/// 
		/// "22114"
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=6)]
		public CharField OrderFlag {
			// A CharField holds a single character, so the flag values in the summary are each one
			// letter long.
			get { return (CharField)StaticFields[6]; }
			set { base.SetStaticFieldValue(6, value); }
		}

		/// <summary>
		/// 委托来源  
		/// 8325
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=7)]
		public CharField Source {
			get { return (CharField)StaticFields[7]; }
			set { base.SetStaticFieldValue(7, value); }
		}

		/// <summary>
		/// 渠道信息 HTS=0,Account=1,SMS=2,TEL=3,FAX=4,PDA=5,WIFI=6,TGT=7,WWW=8,WAP=9
		/// 3406
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=8)]
		public CharField Channel {
			get { return (CharField)StaticFields[8]; }
			set { base.SetStaticFieldValue(8, value); }
		}

		/// <summary>
		/// 交易短信验证码 可选项
		/// 2255
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=9)]
		public StringField AuthCode {
			get { return (StringField)StaticFields[9]; }
			set { base.SetStaticFieldValue(9, value); }
		}

		/// <summary>
		/// 重发标志
		/// 8463
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=10)]
		public CharField ReSendFlag {
			get { return (CharField)StaticFields[10]; }
			set { base.SetStaticFieldValue(10, value); }
		}

		/// <summary>
		/// 通用委托委托方式 1-终端委托 2-电话委托 3-override 4-智能委托 5-通用委托超级报盘线路
		/// 8475
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=11)]
		public Int32Field OrderMode {
			// Unlike the neighbouring flags, this one is an Int32Field, so the mode is stored as a
			// number and not as a character.
			get { return (Int32Field)StaticFields[11]; }
			set { base.SetStaticFieldValue(11, value); }
		}

		/// <summary>
		/// 厂商标识 标识是那些第三方访问系统
		/// 21041
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=12)]
		public StringField ThirdSystemId {
			get { return (StringField)StaticFields[12]; }
			set { base.SetStaticFieldValue(12, value); }
		}

		/// <summary>
		/// 会话ID 用户登录成功以后的会话ID  厂商登录成功以后的会话ID      
		/// 1230
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=13)]
		public StringField LoginID {
			get { return (StringField)StaticFields[13]; }
			set { base.SetStaticFieldValue(13, value); }
		}

		/// <summary>
		/// 委托信息
		/// 824
		/// </summary>
		[DataMember(EmitDefaultValue=false, Order=14)]
		public GWTradeOrderDetails GWTradeOrderDetailsGroup {
			// Returns null until a group has been assigned, so callers must set the group before
			// adding order items through it.
			get { return (GWTradeOrderDetails)StaticFields[14]; }
			// The group is placed straight into slot 14, bypassing SetStaticFieldValue, which
			// every scalar field here uses.
			set { StaticFields[14] =  value; }
		}


		#endregion


		//GWTradeOrderDetails
		/// <summary>
		/// 委托信息
		/// 824
		/// </summary>
		[DataContract(Namespace="http://hts.example/Protocol")]
		public sealed class GWTradeOrderDetails	: Group<GWTradeOrderREQ.GWTradeOrderDetails.GWTradeOrderDetailsItem>
		{
			/// <summary>
			/// TAGNUM
			/// </summary>
			public static readonly Tag TAGNUM = (Tag)FieldNumbers.GWTradeOrderDetails;
		
			// Constructor
			public GWTradeOrderDetails() : base(TAGNUM)
			{
			}
			
			/// <summary>
			/// NewObject
			/// </summary>
			protected override object NewObject()
			{
				// Returns a new, empty group, which the constructor labels with TAGNUM, the
				// GWTradeOrderDetails field number.
				return new GWTradeOrderREQ.GWTradeOrderDetails();
			}
			
			/// <summary>
			/// Creating this instance while the group type initializes runs
			/// GWTradeOrderDetailsItem's static constructor, so the item's 41-entry tag list is
			/// built once the group type is in use.
			/// </summary>
			private static GWTradeOrderREQ.GWTradeOrderDetails.GWTradeOrderDetailsItem item = new GWTradeOrderREQ.GWTradeOrderDetails.GWTradeOrderDetailsItem();
	
			/// <summary>
			/// One order inside the group. Its 41 properties use slots 0 to 40 in the order of the
			/// tags its static constructor adds, for example InternalAcctId (1825) at 0, StkID
			/// (1699) at 11, OrderQty (1618) at 14 and DynamicComponent (106) at 40.
			/// </summary>
			[DataContract(Namespace = "http://hts.example/Protocol")]
			public sealed class GWTradeOrderDetailsItem : GroupItem<GWTradeOrderREQ.GWTradeOrderDetails.GWTradeOrderDetailsItem>
			{
				// StaticConstructor
				static GWTradeOrderDetailsItem()
				{
					lock(((System.Collections.ICollection)FieldTagNums).SyncRoot)
					{
						if(FieldTagNums.Count == 0)
						{
							// No base tags come first here, so slot 0 is InternalAcctId.
							// BatchSerialNo, listed with no number beside it, is the seventh entry
							// and takes slot 6. The last entry comes from ReserveFieldNumbers
							// rather than FieldNumbers and backs the DynamicComponent property.
							FieldTagNums.AddRange(new List<ushort>(){
				/* 1825 */		FieldNumbers.InternalAcctId,
				/* 1824 */		FieldNumbers.AcctID,
				/* 2275 */		FieldNumbers.CurrencyID,
				/* 1827 */		FieldNumbers.TradePwd,
				/* 1693 */		FieldNumbers.BSType,
				/* 1541 */		FieldNumbers.OrigSerialNo,
								FieldNumbers.BatchSerialNo,
				/* 140 */		FieldNumbers.SerialNo,
				/* 1711 */		FieldNumbers.ContractNo,
				/* 1770 */		FieldNumbers.ExchID,
				/* 990 */		FieldNumbers.RegID,
				/* 1699 */		FieldNumbers.StkID,
				/* 1846 */		FieldNumbers.OCFlag,
				/* 1617 */		FieldNumbers.OrderPrice,
				/* 1618 */		FieldNumbers.OrderQty,
				/* 1723 */		FieldNumbers.MktOrderFlag,
				/* 1845 */		FieldNumbers.OrderTypeFlag,
				/* 1847 */		FieldNumbers.OrderTypeDetailFlag,
				/* 1768 */		FieldNumbers.StkType,
				/* 1769 */		FieldNumbers.TradeType,
				/* 441 */		FieldNumbers.ByPatchSerialNo,
				/* 8460 */		FieldNumbers.StatusCode,
				/* 1692 */		FieldNumbers.OccurTime,
				/* 1708 */		FieldNumbers.ContractTimes,
				/* 1593 */		FieldNumbers.OrderTime,
				/* 1619 */		FieldNumbers.convertQty,
				/* 1586 */		FieldNumbers.DeskId,
				/* 15393 */		FieldNumbers.F_hedgeFlag,
				/* 15457 */		FieldNumbers.F_MatchCondition,
				/* 16043 */		FieldNumbers.F_OrderPriceType,
				/* 16121 */		FieldNumbers.StopPrice,
				/* 16133 */		FieldNumbers.CreationRedemptionUnit,
				/* 21035 */		FieldNumbers.CompactId,
				/* 21031 */		FieldNumbers.OptionUsedAssureFlag,
				/* 21032 */		FieldNumbers.UsableFrozenQty,
				/* 21033 */		FieldNumbers.OptionCPFlag,
				/* 20039 */		FieldNumbers.ExtendAttribute,
				/* 8517 */		FieldNumbers.AppointNo,
				/* 21167 */		FieldNumbers.TargetDeskId,
				/* 21166 */		FieldNumbers.TargetRegId,
				/* 106 */		ReserveFieldNumbers.DynamicComponent,
							});
						}
					}
				}
				
				#region Fields

				/// <summary>
				/// 内部客户代码 1825
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=0)]
				public Int64Field InternalAcctId {
					get { return (Int64Field)StaticFields[0]; }
					// Scalar fields in this item are written through SetStaticFieldValue, while
					// DynamicComponent at slot 40 is assigned straight into its slot.
					set { base.SetStaticFieldValue(0, value); }
				}

				/// <summary>
				/// 客户代码 1824
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=1)]
				public StringField AcctID {
					get { return (StringField)StaticFields[1]; }
					set { base.SetStaticFieldValue(1, value); }
				}

				/// <summary>
				/// 币种 2275
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=2)]
				public StringField CurrencyID {
					get { return (StringField)StaticFields[2]; }
					set { base.SetStaticFieldValue(2, value); }
				}

				/// <summary>
				/// 交易密码 1827
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=3)]
				public StringField TradePwd {
					get { return (StringField)StaticFields[3]; }
					set { base.SetStaticFieldValue(3, value); }
				}

				/// <summary>
				/// 买卖类别
				/// 1693
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=4)]
				public CharField BSType {
					get { return (CharField)StaticFields[4]; }
					set { base.SetStaticFieldValue(4, value); }
				}

				/// <summary>
				/// 原委托编号 1541
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=5)]
				public Int64Field OrigSerialNo {
					// OrigSerialNo, BatchSerialNo and SerialNo at slots 5, 6 and 7 are all
					// Int64Field values, so the cast in each getter expects that type.
					get { return (Int64Field)StaticFields[5]; }
					set { base.SetStaticFieldValue(5, value); }
				}

				/// <summary>
				/// 成交回报编号 原委托在交易所的合同号
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=6)]
				public Int64Field BatchSerialNo {
					// BatchSerialNo is at slot 6 because it is the seventh tag in the static list,
					// between OrigSerialNo and SerialNo.
					get { return (Int64Field)StaticFields[6]; }
					set { base.SetStaticFieldValue(6, value); }
				}

				/// <summary>
				/// 委托编号
				/// 140
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=7)]
				public Int64Field SerialNo {
					get { return (Int64Field)StaticFields[7]; }
					set { base.SetStaticFieldValue(7, value); }
				}

				/// <summary>
				/// 委托合同序号 保留项          1711
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=8)]
				public StringField ContractNo {
					get { return (StringField)StaticFields[8]; }
					set { base.SetStaticFieldValue(8, value); }
				}

				/// <summary>
				/// 市场代码
				/// 1770
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=9)]
				public CharField ExchID {
					// ExchID is a one-character CharField, while RegID at slot 10 is a
					// StringField, so a market code longer than one character can go only into
					// RegID.
					get { return (CharField)StaticFields[9]; }
					set { base.SetStaticFieldValue(9, value); }
				}

				/// <summary>
				/// 货币单位120 港币121 美元122 日元123 新加坡元124 欧元125 瑞士法郎126 英镑127 加拿大元m1 人民币m2 欧元m3 澳门币m4 韩元
				/// 990
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=10)]
				public StringField RegID {
					get { return (StringField)StaticFields[10]; }
					set { base.SetStaticFieldValue(10, value); }
				}

				/// <summary>
				/// 证券代码
				/// 1699
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=11)]
				public StringField StkID {
					get { return (StringField)StaticFields[11]; }
					set { base.SetStaticFieldValue(11, value); }
				}

				/// <summary>
				/// 开平仓标志 保留项           1846
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=12)]
				public CharField OCFlag {
					get { return (CharField)StaticFields[12]; }
					set { base.SetStaticFieldValue(12, value); }
				}

				/// <summary>
				/// 委托价格
				/// 1617
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=13)]
				public DoubleField OrderPrice {
					get { return (DoubleField)StaticFields[13]; }
					set { base.SetStaticFieldValue(13, value); }
				}

				/// <summary>
				/// 委托数量 以买入/卖出/申购/质押/减持/赎回数量为准
				/// 1618
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=14)]
				public Int64Field OrderQty {
					// The quantity is an Int64Field, while convertQty at slot 25 and
					// CreationRedemptionUnit at slot 31 are Int32Field values, so each getter's
					// cast must match the type stored in its slot.
					get { return (Int64Field)StaticFields[14]; }
					set { base.SetStaticFieldValue(14, value); }
				}

				/// <summary>
				/// 市价委托设置项
				/// 1723
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=15)]
				public CharField MktOrderFlag {
					get { return (CharField)StaticFields[15]; }
					set { base.SetStaticFieldValue(15, value); }
				}

				/// <summary>
				/// 委托类型标识 
				/// 期货业务 FCNR 期转现
				/// 
				/// 1845
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=16)]
				public StringField OrderTypeFlag {
					get { return (StringField)StaticFields[16]; }
					set { base.SetStaticFieldValue(16, value); }
				}

				/// <summary>
				/// 股东帐号子类型 欧股当中使用        1847
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=17)]
				public StringField OrderTypeDetailFlag {
					// OrderTypeDetailFlag at slot 17 is the entry for tag 1847 and directly
					// follows OrderTypeFlag, tag 1845, as in the static list.
					get { return (StringField)StaticFields[17]; }
					set { base.SetStaticFieldValue(17, value); }
				}

				/// <summary>
				/// 证券类型
				/// 1768
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=18)]
				public StringField StkType {
					get { return (StringField)StaticFields[18]; }
					set { base.SetStaticFieldValue(18, value); }
				}

				/// <summary>
				/// 交易方式 交易方式     保留项          
				/// 1769
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=19)]
				public StringField TradeType {
					get { return (StringField)StaticFields[19]; }
					set { base.SetStaticFieldValue(19, value); }
				}

				/// <summary>
				/// 篮子号 批量委托编号             441
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=20)]
				public Int64Field ByPatchSerialNo {
					// ByPatchSerialNo is tag 441 at slot 20 and holds an Int64 value.
					get { return (Int64Field)StaticFields[20]; }
					set { base.SetStaticFieldValue(20, value); }
				}

				/// <summary>
				/// 状态代码
				/// 8460
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=21)]
				public StringField StatusCode {
					get { return (StringField)StaticFields[21]; }
					set { base.SetStaticFieldValue(21, value); }
				}

				/// <summary>
				/// 发生时间戳
				/// 1692
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=22)]
				public Int64Field OccurTime {
					get { return (Int64Field)StaticFields[22]; }
					set { base.SetStaticFieldValue(22, value); }
				}

				/// <summary>
				/// 回答次数
				/// 1708
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=23)]
				public Int32Field ContractTimes {
					// ContractTimes is a 32-bit count, unlike the 64-bit timestamps OccurTime and
					// OrderTime at slots 22 and 24.
					get { return (Int32Field)StaticFields[23]; }
					set { base.SetStaticFieldValue(23, value); }
				}

				/// <summary>
				/// 委托时间戳
				/// 1593
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=24)]
				public Int64Field OrderTime {
					get { return (Int64Field)StaticFields[24]; }
					set { base.SetStaticFieldValue(24, value); }
				}

				/// <summary>
				/// 转股数量 交纳的红股数量       1619
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=25)]
				public Int32Field convertQty {
					// The lower-case name stays as it is. The getter throws InvalidCastException
					// if slot 25 holds anything other than an Int32Field.
					get { return (Int32Field)StaticFields[25]; }
					set { base.SetStaticFieldValue(25, value); }
				}

				/// <summary>
				/// 委托台ID
				/// 1586
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=26)]
				public StringField DeskId {
					get { return (StringField)StaticFields[26]; }
					set { base.SetStaticFieldValue(26, value); }
				}

				/// <summary>
				/// 投机套保标志 期货下单。1=投机，2=套利，3=套保
				/// 15393
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=27)]
				public StringField F_hedgeFlag {
					// The futures settings F_hedgeFlag, F_MatchCondition and F_OrderPriceType at
					// slots 27 to 29 are strings, so the numeric codes in their summaries are
					// carried as text.
					get { return (StringField)StaticFields[27]; }
					set { base.SetStaticFieldValue(27, value); }
				}

				/// <summary>
				/// 触发条件 期货下单。
				/// 15457
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=28)]
				public StringField F_MatchCondition {
					get { return (StringField)StaticFields[28]; }
					set { base.SetStaticFieldValue(28, value); }
				}

				/// <summary>
				/// 上期下单类型 1-限价委托，2-次日限价委托，3-市价剩余转限价到次日，4-市价剩余转限价不留存，5-即成剩余撤销，6-市价全成或全撤
				/// 16043
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=29)]
				public StringField F_OrderPriceType {
					get { return (StringField)StaticFields[29]; }
					set { base.SetStaticFieldValue(29, value); }
				}

				/// <summary>
				/// 触发价格
				/// 16121
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=30)]
				public DoubleField StopPrice {
					// StopPrice, like OrderPrice at slot 13, is a DoubleField, so prices are held
					// as binary floating-point values.
					get { return (DoubleField)StaticFields[30]; }
					set { base.SetStaticFieldValue(30, value); }
				}

				/// <summary>
				/// 申购赎回份逄 标准券数量除以此单位
				/// 16133
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=31)]
				public Int32Field CreationRedemptionUnit {
					get { return (Int32Field)StaticFields[31]; }
					set { base.SetStaticFieldValue(31, value); }
				}

				/// <summary>
				/// 合同ID
				/// 21035
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=32)]
				public StringField CompactId {
					get { return (StringField)StaticFields[32]; }
					set { base.SetStaticFieldValue(32, value); }
				}

				/// <summary>
				/// 备兑锁定标志 0-普通备兑锁定 1-优先备兑锁定
				/// 期权的备兑锁定，当客户持有相应的标的物、并且卖出相应的认购期权后，该标志可以指定将认购期权对应的备兑标的物是先锁定、还是后锁定，实质是让最初几笔锁定的标的物是给认购还是给认沽使用
				/// 21031
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=33)]
				public Int16Field OptionUsedAssureFlag {
					// OptionUsedAssureFlag is the only Int16Field in the item, so a value above
					// 32767 does not fit in it.
					get { return (Int16Field)StaticFields[33]; }
					set { base.SetStaticFieldValue(33, value); }
				}

				/// <summary>
				/// 在途或冻结可用数量
				/// 21032
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=34)]
				public Int64Field UsableFrozenQty {
					get { return (Int64Field)StaticFields[34]; }
					set { base.SetStaticFieldValue(34, value); }
				}

				/// <summary>
				/// C-开仓 P-平仓
				/// 21033
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=35)]
				public CharField OptionCPFlag {
					// OptionCPFlag is a single-character CharField at slot 35.
					get { return (CharField)StaticFields[35]; }
					set { base.SetStaticFieldValue(35, value); }
				}

				/// <summary>
				/// 扩展属性
				/// 20039
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=36)]
				public StringField ExtendAttribute {
					get { return (StringField)StaticFields[36]; }
					set { base.SetStaticFieldValue(36, value); }
				}

				/// <summary>
				/// 指定序号 用户指定序号
				/// 8517
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=37)]
				public StringField AppointNo {
					get { return (StringField)StaticFields[37]; }
					set { base.SetStaticFieldValue(37, value); }
				}

				/// <summary>
				/// 目标股东台号
				/// 21167
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=38)]
				public StringField TargetDeskId {
					get { return (StringField)StaticFields[38]; }
					set { base.SetStaticFieldValue(38, value); }
				}

				/// <summary>
				/// 目标股东代码所属市场 不能和股东台号同时出现
				/// 21166
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=39)]
				public StringField TargetRegId {
					// TargetRegId takes slot 39, the last string slot before the dynamic
					// component.
					get { return (StringField)StaticFields[39]; }
					set { base.SetStaticFieldValue(39, value); }
				}

				/// <summary>
				/// 动态域
				/// 106
				/// </summary>
				[DataMember(EmitDefaultValue=false, Order=40)]
				public DynamicComponent DynamicComponent {
					// The cast gives null until a DynamicComponent has been assigned to slot 40.
					get { return (DynamicComponent)StaticFields[40]; }
					// The component is stored straight into slot 40, bypassing
					// SetStaticFieldValue.
					set { StaticFields[40] =  value; }
				}

				#endregion
		
				// Constructor
				public GWTradeOrderDetailsItem() : base(GWTradeOrderREQ.GWTradeOrderDetails.TAGNUM)
				{
				}
				
				/// <summary>
				/// NewObject
				/// </summary>
				protected override object NewObject()
				{
					// Returns a new, empty item, built with the group's TAGNUM, so every order
					// item carries the GWTradeOrderDetails field number.
					return new GWTradeOrderREQ.GWTradeOrderDetails.GWTradeOrderDetailsItem();
				}
			}
		}
	}
}
