/*
 * Defines the 62004 answer message, whose only field beyond the base ones is a repeating group of
 * order and fill reports. The message's static constructor registers the base tags and then the
 * group's tag, and the group property reads and writes slot 5 of StaticFields. Each group item
 * registers 26 field tags in a fixed order. The position of each tag in that order is the
 * StaticFields index its typed property uses, so the tag list and the property indexes must be
 * changed together. Items are built with the group's tag number.
 */
#pragma warning disable 1591
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	/// <summary>
	/// 委托回报和资金回报
	/// </summary>
	[DataContract(Namespace = Const.ProtocolNamespace)]
	public sealed class QRYNoOrderKnockExecutionANS : BusinessMessage<QRYNoOrderKnockExecutionANS>
	{
		public const uint MSGCODE = 62004;
		
		/// <summary>
		/// Tags are appended only while the list is empty, under a lock on its SyncRoot. The list
		/// therefore ends up holding the base tags followed by the group tag just once.
		/// </summary>
		static QRYNoOrderKnockExecutionANS()
		{
			List<ushort> temp;

			lock (((ICollection)FieldTagNums).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					// The group tag goes after the base tags; it is the same FieldNumbers value
					// that the nested group converts into its TAGNUM.
					temp = new List<ushort> { FieldNumbers.AcctNoOrderKnockGroup };
					FieldTagNums.AddRange(temp);
				}
			}
		}

		/// <summary>
		/// Passes message code 62004 to the base constructor for every instance.
		/// </summary>
		public QRYNoOrderKnockExecutionANS() : base(MSGCODE) { }

		/// <summary>
		/// Returns a new, empty instance of this exact sealed type rather than of the generic base.
		/// </summary>
		protected override object NewObject()
		{
			return new QRYNoOrderKnockExecutionANS();
		}



		/// <summary>
		/// 多委托回报组
		/// </summary>
		[DataMember(Order = 5, EmitDefaultValue = false)]
		public AcctNoOrderKnockGroup AcctNoOrderKnockGroupGroup
		{
			// The getter casts slot 5 to the group type, so a stored value of any other type makes
			// the cast throw, while null passes through. The setter stores the value directly
			// instead of using SetStaticFieldValue as the item fields do. Slot 5 matches
			// DataMember Order 5; keep the two equal.
			get { return (AcctNoOrderKnockGroup)StaticFields[5]; }
			set { StaticFields[5] = value; }
		}


		#region Groups

		/// <summary>
		/// 委托回报
		/// </summary>
		[DataContract(Namespace = Const.ProtocolNamespace)]
		public sealed class AcctNoOrderKnockGroup : Group<AcctNoOrderKnockGroup.AcctNoOrderKnockGroupItem>
		{
			/// <summary>
			/// Passes TAGNUM so the group is identified by the same number that the parent message
			/// registers.
			/// </summary>
			public AcctNoOrderKnockGroup() : base(TAGNUM) { }

			protected override object NewObject()
			{
				return new AcctNoOrderKnockGroup();
			}

			/// <summary>
			/// Converted from the FieldNumbers constant with an explicit cast to Tag; the group and
			/// each of its items are constructed with it.
			/// </summary>
			public static readonly Tag TAGNUM = (Tag)FieldNumbers.AcctNoOrderKnockGroup;
			private static AcctNoOrderKnockGroupItem item = new AcctNoOrderKnockGroupItem();

			#region GroupItems

			[DataContract(Namespace = Const.ProtocolNamespace)]
			public sealed class AcctNoOrderKnockGroupItem : GroupItem<AcctNoOrderKnockGroupItem>
			{
				/// <summary>
				/// Fills the item's own tag list once, using the same lock and empty-check pattern
				/// as the message.
				/// </summary>
				static AcctNoOrderKnockGroupItem()
				{
					List<ushort> temp;

					lock (((ICollection)FieldTagNums).SyncRoot)
					{
						if (FieldTagNums.Count == 0)
						{
							// Order matters: a tag's position in this list equals the StaticFields
							// index its property uses. For example, KnockPrice is the sixth entry
							// and its property reads and writes index 5 as a DoubleField, while
							// SequenceNo is the 26th entry and uses index 25.
							temp = new List<ushort> { FieldNumbers.ContractNo,
								 FieldNumbers.ExchID,
								 FieldNumbers.BSType,
								 FieldNumbers.RegID,
								 FieldNumbers.KnockCode,
								 FieldNumbers.KnockPrice,
								 FieldNumbers.KnockTime,
								 FieldNumbers.StkID,
								 FieldNumbers.StkName,
								 FieldNumbers.OCFlag,
								 FieldNumbers.StatusCode,
								 FieldNumbers.memo,
								 FieldNumbers.KnockAmt,
								 FieldNumbers.KnockQty,
								 FieldNumbers.ReckoningAmt,
								 FieldNumbers.ReportType,
								 FieldNumbers.OccurTime,
								 FieldNumbers.F_MatchCondition,
								 FieldNumbers.F_OrderPriceType,
								 FieldNumbers.StopPrice,
								 FieldNumbers.OrderTypeFlag,
								 FieldNumbers.OrderTypeDetailFlag,
								 FieldNumbers.OptionUsedAssureFlag,
								 FieldNumbers.Commission,
								 FieldNumbers.F_hedgeFlag,
								 FieldNumbers.SequenceNo,
							};
							FieldTagNums.AddRange(temp);
						}
					}
				}

				/// <summary>
				/// 合同号
				/// </summary>
				[DataMember(Order = 0, EmitDefaultValue = false)]
				public StringField ContractNo
				{
					// The getter casts the stored slot to the field class. The setter goes through
					// SetStaticFieldValue with the underlying type, here string, so each
					// property's generic argument must match its field class.
					get { return (StringField)StaticFields[0]; }
					set { SetStaticFieldValue<string>(0, value); }
				}

				/// <summary>
				/// 交易所
				/// </summary>
				[DataMember(Order = 1, EmitDefaultValue = false)]
				public CharField ExchID
				{
					get { return (CharField)StaticFields[1]; }
					// Char-valued slots such as this one, BSType, OCFlag and ReportType are
					// written with SetStaticFieldValue<char>.
					set { SetStaticFieldValue<char>(1, value); }
				}

				/// <summary>
				/// 买卖方向
				/// 买卖方向
				/// 买‘B’，卖‘S’
				/// </summary>
				[DataMember(Order = 2, EmitDefaultValue = false)]
				public CharField BSType
				{
					get { return (CharField)StaticFields[2]; }
					set { SetStaticFieldValue<char>(2, value); }
				}

				/// <summary>
				/// 报单号
				/// </summary>
				[DataMember(Order = 3, EmitDefaultValue = false)]
				public StringField RegID
				{
					get { return (StringField)StaticFields[3]; }
					set { SetStaticFieldValue<string>(3, value); }
				}

				/// <summary>
				/// 成交编号
				/// </summary>
				[DataMember(Order = 4, EmitDefaultValue = false)]
				public StringField KnockCode
				{
					get { return (StringField)StaticFields[4]; }
					set { SetStaticFieldValue<string>(4, value); }
				}

				/// <summary>
				/// 成交价格
				/// </summary>
				[DataMember(Order = 5, EmitDefaultValue = false)]
				public DoubleField KnockPrice
				{
					get { return (DoubleField)StaticFields[5]; }
					// Double-valued slots (KnockPrice, KnockAmt, ReckoningAmt, StopPrice,
					// Commission) are written with SetStaticFieldValue<double>.
					set { SetStaticFieldValue<double>(5, value); }
				}

				/// <summary>
				/// 成交时间
				/// </summary>
				[DataMember(Order = 6, EmitDefaultValue = false)]
				public Int64Field KnockTime
				{
					get { return (Int64Field)StaticFields[6]; }
					// KnockTime, KnockQty and OccurTime are 64-bit slots and are written as long.
					set { SetStaticFieldValue<long>(6, value); }
				}

				/// <summary>
				/// 股票代码
				/// </summary>
				[DataMember(Order = 7, EmitDefaultValue = false)]
				public StringField StkID
				{
					get { return (StringField)StaticFields[7]; }
					set { SetStaticFieldValue<string>(7, value); }
				}

				/// <summary>
				/// 股票名称
				/// </summary>
				[DataMember(Order = 8, EmitDefaultValue = false)]
				public StringField StkName
				{
					get { return (StringField)StaticFields[8]; }
					set { SetStaticFieldValue<string>(8, value); }
				}

				/// <summary>
				/// 开平标志（开仓:0  平仓:1  平今仓:2  平昨仓:3）
				/// </summary>
				[DataMember(Order = 9, EmitDefaultValue = false)]
				public CharField OCFlag
				{
					get { return (CharField)StaticFields[9]; }
					set { SetStaticFieldValue<char>(9, value); }
				}

				/// <summary>
				/// 状态
				/// </summary>
				[DataMember(Order = 10, EmitDefaultValue = false)]
				public StringField StatusCode
				{
					get { return (StringField)StaticFields[10]; }
					set { SetStaticFieldValue<string>(10, value); }
				}

				/// <summary>
				/// 提示信息
				/// </summary>
				[DataMember(Order = 11, EmitDefaultValue = false)]
				public StringField memo
				{
					get { return (StringField)StaticFields[11]; }
					set { SetStaticFieldValue<string>(11, value); }
				}

				/// <summary>
				/// 成交金额
				/// </summary>
				[DataMember(Order = 12, EmitDefaultValue = false)]
				public DoubleField KnockAmt
				{
					get { return (DoubleField)StaticFields[12]; }
					set { SetStaticFieldValue<double>(12, value); }
				}

				/// <summary>
				/// 成交数量
				/// </summary>
				[DataMember(Order = 13, EmitDefaultValue = false)]
				public Int64Field KnockQty
				{
					get { return (Int64Field)StaticFields[13]; }
					set { SetStaticFieldValue<long>(13, value); }
				}

				/// <summary>
				/// 清算款金额
				/// </summary>
				[DataMember(Order = 14, EmitDefaultValue = false)]
				public DoubleField ReckoningAmt
				{
					get { return (DoubleField)StaticFields[14]; }
					set { SetStaticFieldValue<double>(14, value); }
				}

				/// <summary>
				/// 委托回报类型
				/// 说明：表示返回数据的委托变化
				/// 1：报单回报
				/// 2：成交回报
				/// 3：等待
				/// 4：清算款回报
				/// </summary>
				[DataMember(Order = 15, EmitDefaultValue = false)]
				public CharField ReportType
				{
					// ReportType is a CharField, so its codes are the characters '1' to '4', not
					// integers.
					get { return (CharField)StaticFields[15]; }
					set { SetStaticFieldValue<char>(15, value); }
				}

				/// <summary>
				/// 发生时间
				/// </summary>
				[DataMember(Order = 16, EmitDefaultValue = false)]
				public Int64Field OccurTime
				{
					get { return (Int64Field)StaticFields[16]; }
					set { SetStaticFieldValue<long>(16, value); }
				}

				/// <summary>
				/// 报价服务器传过来的成交条件
				/// </summary>
				[DataMember(Order = 17, EmitDefaultValue = false)]
				public StringField F_MatchCondition
				{
					get { return (StringField)StaticFields[17]; }
					set { SetStaticFieldValue<string>(17, value); }
				}

				/// <summary>
				/// 报价单元传过来的报价价格类型：
				/// 市价委托: A[On Open Price]、B[On Close Price]、C[Any Price]、D[Best Price]
				/// 限价委托: J[Limit Price] M、M[Last Price]、N[Next Price]、O[Inner Price]、P[New Price]
				/// </summary>
				[DataMember(Order = 18, EmitDefaultValue = false)]
				public StringField F_OrderPriceType
				{
					get { return (StringField)StaticFields[18]; }
					set { SetStaticFieldValue<string>(18, value); }
				}

				/// <summary>
				/// 止损单止损价
				/// </summary>
				[DataMember(Order = 19, EmitDefaultValue = false)]
				public DoubleField StopPrice
				{
					get { return (DoubleField)StaticFields[19]; }
					set { SetStaticFieldValue<double>(19, value); }
				}

				/// <summary>
				/// 施压委托类型标识：'0'表示非施压委托；'1'表示施压委托。
				/// </summary>
				[DataMember(Order = 20, EmitDefaultValue = false)]
				public StringField OrderTypeFlag
				{
					// OrderTypeFlag and OrderTypeDetailFlag are string slots even though their
					// codes are single characters such as '0' or '1'.
					get { return (StringField)StaticFields[20]; }
					set { SetStaticFieldValue<string>(20, value); }
				}

				/// <summary>
				/// 操作方式。
				/// 例如，施压委托与强行平仓为同时存在时，
				/// '0'表示用户自主操作，交投将委托全部施压出去
				/// '1'表示交投有限度的施压减仓，比如服务器设踢5手，施压出去4手；
				/// </summary>
				[DataMember(Order = 21, EmitDefaultValue = false)]
				public StringField OrderTypeDetailFlag
				{
					get { return (StringField)StaticFields[21]; }
					set { SetStaticFieldValue<string>(21, value); }
				}

				/// <summary>
				/// 组合持仓表示
				/// </summary>
				[DataMember(Order = 22, EmitDefaultValue = false)]
				public Int16Field OptionUsedAssureFlag
				{
					// This is the only 16-bit slot, and it is written as short.
					get { return (Int16Field)StaticFields[22]; }
					set { SetStaticFieldValue<short>(22, value); }
				}

				/// <summary>
				/// 手续费
				/// </summary>
				[DataMember(Order = 23, EmitDefaultValue = false)]
				public DoubleField Commission
				{
					get { return (DoubleField)StaticFields[23]; }
					set { SetStaticFieldValue<double>(23, value); }
				}

				/// <summary>
				/// 投机套保
				/// </summary>
				[DataMember(Order = 24, EmitDefaultValue = false)]
				public StringField F_hedgeFlag
				{
					get { return (StringField)StaticFields[24]; }
					set { SetStaticFieldValue<string>(24, value); }
				}

				/// <summary>
				/// This is the last entry in the tag list, at index 25, and the only Int32 slot,
				/// written as int.
				/// </summary>
				[DataMember(Order = 25, EmitDefaultValue = false)]
				public Int32Field SequenceNo
				{
					get { return (Int32Field)StaticFields[25]; }
					set { SetStaticFieldValue<int>(25, value); }
				}
				

				/// <summary>
				/// Items carry the enclosing group's TAGNUM, not a tag of their own.
				/// </summary>
				public AcctNoOrderKnockGroupItem() : base(AcctNoOrderKnockGroup.TAGNUM) { }

				protected override object NewObject()
				{
					// Returns a fresh item of this type, empty until its properties are set.
					return new AcctNoOrderKnockGroupItem();
				}
			}

			#endregion
		}
		#endregion
	}
}
#pragma warning restore 1591
