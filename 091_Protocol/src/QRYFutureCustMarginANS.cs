/*
 * Defines the answer to a customer futures margin query. After the base message fields it carries
 * a single repeating group whose items hold exchange, product, fee type, margin rate and amount,
 * and related settings. The message fills its tag list once with the base tags plus the group tag,
 * and its one property uses slot 5. The item type lists its thirteen tags without base tags, and
 * its properties use slots 0 to 12 in that order. Items are constructed with the group's tag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	/// <summary>
	/// 客户期货保证金查询,Business Define Name:QRYFutureCustMarginANS
	/// 域ID列表，域ID信息查看FieldNumbers.cs
	/// 组域ID列表，组域ID信息查看FieldNumbers.cs
	/// </summary>
	[DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
	public sealed class QRYFutureCustMarginANS : BusinessMessage<QRYFutureCustMarginANS>
	{
		static QRYFutureCustMarginANS()
		{
			// The lock and the empty check mean the tag list is filled only once; a list that
			// already has entries is left alone.
			lock (((ICollection)Component<QRYFutureCustMarginANS>.FieldTagNums).SyncRoot)
			{
				if (Component<QRYFutureCustMarginANS>.FieldTagNums.Count == 0)
				{
					Component<QRYFutureCustMarginANS>.FieldTagNums.AddRange(BusinessMessage<QRYFutureCustMarginANS>.GetBaseFieldTags());
					Component<QRYFutureCustMarginANS>.FieldTagNums.AddRange(new List<ushort>{FieldNumbers.AcctMarginInfo});
				}
			}
		}

		public QRYFutureCustMarginANS()
			: base(MSGCODE)
		{ }

		protected override object NewObject()
		{
			return new QRYFutureCustMarginANS();
		}

		/// <summary>
		/// 消息代码，消息码对应BusinessConfiger.xml中的消息定义。
		/// 消息类型：服务端应答消息
		/// 客户期货保证金查询
		/// </summary>
		public new const uint MSGCODE = 32012;

		/// <summary>
		/// 账户期货保证金信息,域内容：AcctMarginInfoItem列表
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public AcctMarginInfo AcctMarginInfoGroup
		{
			get { return (AcctMarginInfo)this.StaticFields[5]; }
			// The group goes into slot 5 by plain assignment rather than through
			// SetStaticFieldValue. With EmitDefaultValue = false, a null group is left out of the
			// serialized message.
			set { this.StaticFields[5] = value; }
		}

		#region
		/// <summary>
		/// 账户期货保证金信息,域内容：AcctMarginInfoItem列表
		/// </summary>
		[DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
		public sealed class AcctMarginInfo : Group<AcctMarginInfo.AcctMarginInfoItem>
		{
			/// <summary>
			/// The group passes its TAGNUM to the base, and each AcctMarginInfoItem passes the same
			/// tag, so both are built with FieldNumbers.AcctMarginInfo.
			/// </summary>
			public AcctMarginInfo()
				: base(TAGNUM)
			{ }

			protected override object NewObject()
			{
				return new AcctMarginInfo();
			}

			public static readonly Tag TAGNUM = FieldNumbers.AcctMarginInfo;
			/// <summary>
			/// Declared after TAGNUM because static initializers run in textual order and the item
			/// constructor reads AcctMarginInfo.TAGNUM. If the two were swapped, the item would be
			/// built while TAGNUM still held its default. Building the item also runs the item's
			/// static constructor.
			/// </summary>
			private static AcctMarginInfoItem item = new AcctMarginInfoItem();

			#region AcctMarginInfoItem
			/// <summary>
			/// 账户期货保证金信息,域内容：
			/// </summary>
			[DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
			public sealed class AcctMarginInfoItem : GroupItem<AcctMarginInfoItem>
			{
				static AcctMarginInfoItem()
				{
					lock (((ICollection)Component<AcctMarginInfoItem>.FieldTagNums).SyncRoot)
					{
						if (Component<AcctMarginInfoItem>.FieldTagNums.Count == 0)
						{
							// Thirteen tags with no base tags, so slots run from 0 to 12: ExchID
							// is slot 0 and BSType is slot 12. The first six tags match, in the
							// same order, the fields SETFutureCustMarginREQ sends.
							Component<AcctMarginInfoItem>.FieldTagNums.AddRange(new List<ushort>{FieldNumbers.ExchID,FieldNumbers.F_productId,FieldNumbers.sortSerial,FieldNumbers.FeeType,FieldNumbers.MarginRate,FieldNumbers.MarginAmt,FieldNumbers.ValueType,FieldNumbers.StkID,FieldNumbers.F_hedgeFlag,FieldNumbers.LastModifyTime,FieldNumbers.HedgingMarginRate,FieldNumbers.ArbMarginRate,FieldNumbers.BSType});
						}
					}
				}

				public AcctMarginInfoItem()
					: base(AcctMarginInfo.TAGNUM)
				{ }

				protected override object NewObject()
				{
					return new AcctMarginInfoItem();
				}

				/// <summary>
				/// 交易所标识,域内容：值列表见数值描述，若为null则表示该字段无值
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 0)]
				public CharField ExchID
				{
					get { return (CharField)this.StaticFields[0]; }
					set { this.SetStaticFieldValue<char>(0, value); }
				}

				/// <summary>
				/// 产品ID,域内容：长度<=32，若为null则表示该字段无值
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 1)]
				public StringField F_productId
				{
					get { return (StringField)this.StaticFields[1]; }
					set { this.SetStaticFieldValue<string>(1, value); }
				}

				/// <summary>
				/// 同收取方式下排序序号,域内容：数值-2147483648至2147483647，若为null则表示该字段无值
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 2)]
				public Int32Field sortSerial
				{
					get { return (Int32Field)this.StaticFields[2]; }
					set { this.SetStaticFieldValue<int>(2, value); }
				}

				/// <summary>
				/// 收取方式,域内容：BusinessDictionary.XML对应map： map.feeType, one of enum { 金额,比率 }，若为null则表示该字段无值
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 3)]
				public CharField FeeType
				{
					get { return (CharField)this.StaticFields[3]; }
					set { this.SetStaticFieldValue<char>(3, value); }
				}

				/// <summary>
				/// 保证金比率,域内容：数值1.7E-307至1.7E+308，若为null则表示该字段无值
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 4)]
				public DoubleField MarginRate
				{
					// MarginRate and MarginAmt sit side by side in slots 4 and 5. FeeType in slot
					// 3 has amount and rate as its documented values, matching these two fields.
					get { return (DoubleField)this.StaticFields[4]; }
					set { this.SetStaticFieldValue<double>(4, value); }
				}

				/// <summary>
				/// 保证金金额,域内容：数值1.7E-307至1.7E+308，若为null则表示该字段无值
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 5)]
				public DoubleField MarginAmt
				{
					get { return (DoubleField)this.StaticFields[5]; }
					set { this.SetStaticFieldValue<double>(5, value); }
				}

				/// <summary>
				/// 价格属性,域内容：BusinessDictionary.XML对应map： map.productPriceRatio, -2 非Q1的所缺行情 -1 委托价格属性 1 最新价*1 2 最新价*2 3 最新价*3 4 最新价*4 5 最新价*5 6 最新价*6 7 最新价*7 8 最新价*8 9 最新价*9 10 前结算价格*1 20 前结算价格*2 30 前结算价格*3 40 前结算价格*4 50 前结算价格*5 60 前结算价格*6 70 前结算价格*7 80 前结算价格*8 90 前结算价格*9 10 昨结算价格*0.1 20 昨结算价格*0.2 30 昨结算价格*0.3 40 昨结算价格*0.4 50 昨结算价格*0.5 60 昨结算价格*0.6 70 昨结算价格*0.7 80 昨结算价格*0.8 90 昨结算价格*0.9 10 结算价格*0.01 20 结算价格*0.02 30 结算价格*0.03 40 结算价格*0.04 50 结算价格*0.05，若为null则表示该字段无值
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 6)]
				public Int16Field ValueType
				{
					// ValueType is the only Int16Field in the item, and its setter passes a short,
					// so stored values range from -32768 to 32767.
					get { return (Int16Field)this.StaticFields[6]; }
					set { this.SetStaticFieldValue<short>(6, value); }
				}

				/// <summary>
				/// 类型 ,域内容：长度<=32，若为null则表示该字段无值
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 7)]
				public StringField StkID
				{
					get { return (StringField)this.StaticFields[7]; }
					set { this.SetStaticFieldValue<string>(7, value); }
				}

				/// <summary>
				/// 投机套保标识,域内容：长度<=32，若为null则表示该字段无值
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 8)]
				public StringField F_hedgeFlag
				{
					get { return (StringField)this.StaticFields[8]; }
					set { this.SetStaticFieldValue<string>(8, value); }
				}

				/// <summary>
				/// 最后修改时间,域内容：数值9223372036854775807以内的非负整数，若为null则表示该字段无值
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 9)]
				public Int64Field LastModifyTime
				{
					get { return (Int64Field)this.StaticFields[9]; }
					// long names the same type as Int64 in the other Int64 setters, so this field
					// is stored like them.
					set { this.SetStaticFieldValue<long>(9, value); }
				}

				/// <summary>
				/// 对冲保证金比例,域内容：数值1.7E-307至1.7E+308，若为null则表示该字段无值
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 10)]
				public DoubleField HedgingMarginRate
				{
					get { return (DoubleField)this.StaticFields[10]; }
					set { this.SetStaticFieldValue<double>(10, value); }
				}

				/// <summary>
				/// 套利保证金比例,域内容：数值1.7E-307至1.7E+308，若为null则表示该字段无值
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 11)]
				public DoubleField ArbMarginRate
				{
					get { return (DoubleField)this.StaticFields[11]; }
					set { this.SetStaticFieldValue<double>(11, value); }
				}

				/// <summary>
				/// 买卖方向,域内容：BusinessDictionary.XML对应map： map.BSType, one of enum { 买 = 卖 = }，若为null则表示该字段无值
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 12)]
				public CharField BSType
				{
					// BSType is the last tag appended in the static constructor, so it takes the
					// last slot, 12.
					get { return (CharField)this.StaticFields[12]; }
					set { this.SetStaticFieldValue<char>(12, value); }
				}
			}
			#endregion
		}
		#endregion
	}
}
