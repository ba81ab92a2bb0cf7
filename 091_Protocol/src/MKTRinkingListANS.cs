/*
 * Defines answer message 81092, which carries a flag, an exchange list, a type and a serial number
 * range, plus a repeated group of quote rows with 24 typed fields each. Each class fills its field
 * tag list once, in a static constructor. Every property reads or writes the StaticFields slot
 * whose index equals its DataMember Order. The message's own properties use slots 5 to 10, after
 * the tags from GetBaseFieldTags. Each row registers no base tags, so its properties use slots 0
 * to 23. The nested RLQuotGroup holds the rows and sits in message slot 10.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;
using Protocol;

namespace Protocol 
{
	#region MKTRinkingListANS
	/// <summary>
	///P0957:龙虎榜流水数据 [81092] MKTRinkingListANS
	/// </summary>
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class MKTRinkingListANS : BusinessMessage<MKTRinkingListANS>
	{
		/// <summary>
		/// The message code passed to the base constructor, so every instance built here or by
		/// NewObject carries 81092.
		/// </summary>
		public const uint MSGCODE = 81092;
		/// <summary>
		/// Fills the tag list for this message type: the base tags first, then the six own tags, in
		/// the order of the slots the properties below read.
		/// </summary>
		static MKTRinkingListANS()
		{
			// Locking the collection's SyncRoot serializes the fill with any other code holding
			// that lock. The Count check leaves a list that already has entries untouched, so tags
			// are not added twice.
			lock(((System.Collections.ICollection)FieldTagNums).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
						FieldTagNums.AddRange(GetBaseFieldTags());
						// The positions here line up with the properties: Flag is slot 5, ExchList
						// 6, RinkType 7, BeginSN 8, EndSN 9 and the group tag 10, so keep both in
						// the same order when adding a field.
						FieldTagNums.AddRange(new List<ushort>()
						{
							FieldNumbers.Flag,
							FieldNumbers.ExchList,
							FieldNumbers.RinkType,
							FieldNumbers.BeginSN,
							FieldNumbers.EndSN,
							FieldNumbers.RLQuotGroup
						});

				}
			}
		}

		/// <summary>
		/// Passes MSGCODE to the base so the new message is stamped 81092.
		/// </summary>
		public MKTRinkingListANS() : base( MSGCODE) { }
		/// <summary>
		/// Builds a fresh instance through the parameterless constructor, so the generic base gets
		/// a new MKTRinkingListANS that already has the same message code.
		/// </summary>
		protected override object NewObject()
		{
			return new MKTRinkingListANS();
		}
				#region Public Properties
		/// <summary>
        ///取数方式(1- 流水取数，2- 统计取数)
        /// </summary>
		[DataMember(Order = 5, EmitDefaultValue = false)]
		public Int32Field Flag
		{
			get
			{
				// Reads slot 5 and casts it to Int32Field; a value of another field type in that
				// slot would throw InvalidCastException.
				return (Int32Field)(StaticFields[5]);
			}
			set
			{
				// Scalar setters write through SetStaticFieldValue rather than assigning the slot
				// directly.
				this.SetStaticFieldValue(5, value);
			}
		}

		/// <summary>
        ///上榜营业部序列(依据龙虎榜确定，包含所有买卖营业部，格式:链字段列表A+链字段列表B+…，逗号前的字母表示表号，链字段列表包含了所有买卖营业部流水和统计数据的代码) 
        /// </summary>
		[DataMember(Order = 6, EmitDefaultValue = false)]
		public StringField ExchList
		{
			get
			{
				return (StringField)(StaticFields[6]);
			}
			set
			{
				this.SetStaticFieldValue(6, value);
			}
		}

		/// <summary>
        ///龙虎榜类型
        /// </summary>
		[DataMember(Order = 7, EmitDefaultValue = false)]
		public Int32Field RinkType
		{
			get
			{
				return (Int32Field)(StaticFields[7]);
			}
			set
			{
				this.SetStaticFieldValue(7, value);
			}
		}

		/// <summary>
        ///开始流水号(default value:1) 
        /// </summary>
		[DataMember(Order = 8, EmitDefaultValue = false)]
		public Int32Field BeginSN
		{
			get
			{
				return (Int32Field)(StaticFields[8]);
			}
			set
			{
				this.SetStaticFieldValue(8, value);
			}
		}

		/// <summary>
        ///结束流水号(default value:1500) 
        /// </summary>
		[DataMember(Order = 9, EmitDefaultValue = false)]
		public Int32Field EndSN
		{
			get
			{
				return (Int32Field)(StaticFields[9]);
			}
			set
			{
				this.SetStaticFieldValue(9, value);
			}
		}

		/// <summary>
		/// With EmitDefaultValue false, the serializer skips this member while the group is null,
		/// so a message with no group omits it.
		/// </summary>
		[DataMember(Order = 10, EmitDefaultValue = false)]
		public RLQuotGroup RLQuotGroupGroup
		{
			get
			{
				return (RLQuotGroup)(StaticFields[10]);
			}
			set
			{
				// The group object is put into slot 10 directly, not through SetStaticFieldValue
				// as the scalar setters do.
				StaticFields[10] = value;
			}
		}
		#endregion
		#region 组
		/// <summary>
		///组[10]
		/// </summary>
		[DataContract(Namespace = "http://hts.example/Protocol")]
		public sealed class RLQuotGroup : Group<RLQuotGroup.RLQuotGroupItem>
		{
			/// <summary>
			/// Uses the same FieldNumbers.RLQuotGroup tag that the message lists last, and the
			/// group's constructor hands it to the base.
			/// </summary>
			public static readonly Tag TAGNUM = FieldNumbers.RLQuotGroup;
			public RLQuotGroup()
				: base(TAGNUM) { }
			/// <summary>
			/// Returns a new, empty group so the base can create instances of this exact type.
			/// </summary>
			protected override object NewObject()
			{
				return new RLQuotGroup();
			}
			/// <summary>
			/// Constructing an item while RLQuotGroup initializes its statics makes
			/// RLQuotGroupItem's static constructor run, which fills the row tag list.
			/// </summary>
			private static RLQuotGroupItem item = new RLQuotGroupItem();
			/// <summary>
			///项
			/// </summary>
			[DataContract(Namespace = "http://hts.example/Protocol")]
			public sealed class RLQuotGroupItem : GroupItem<RLQuotGroupItem>
			{
				/// <summary>
				/// Registers the 24 row tags without base tags, so StkID is slot 0 and TotalSellQty
				/// slot 23, the same indices the properties below use.
				/// </summary>
				static RLQuotGroupItem()
				{
					// Same lock and empty check as the message: the row list is filled only while
					// it is still empty.
					lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
					{
						if (FieldTagNums.Count == 0)
						{
							FieldTagNums.AddRange(new List<ushort>()
							{
								FieldNumbers.StkID,
								FieldNumbers.ExchID,
								FieldNumbers.StkName,
								FieldNumbers.DiffPrice,
								FieldNumbers.DiffRate,
								FieldNumbers.KnockPrice,
								FieldNumbers.BuyPrice1,
								FieldNumbers.SellPrice1,
								FieldNumbers.KnockQty,
								FieldNumbers.Closeprice,
								FieldNumbers.OpenPrice,
								FieldNumbers.HighPrice,
								FieldNumbers.Lowprice,
								FieldNumbers.ExchTotalKnockQty,
								FieldNumbers.ExchTotalKnockAmt,
								FieldNumbers.PrevTotalMktKnockQty,
								FieldNumbers.PrevTotalMktKnockAmt,
								FieldNumbers.MaxOrderPrice,
								FieldNumbers.MinOrderPrice,
								FieldNumbers.VolumeRate,
								FieldNumbers.OuterVolume,
								FieldNumbers.InnerVolume,
								FieldNumbers.TotalBuyQty,
								FieldNumbers.TotalSellQty
							});
						}
					}
				}
				#region Public Properties
		/// <summary>
        ///合约代码 
        /// </summary>
		[DataMember(Order = 0, EmitDefaultValue = false)]
		public StringField StkID
		{
			get
			{
				// Slot 0 pairs with the first registered tag, StkID; StockListItem orders these
				// differently and puts ExchID first.
				return (StringField)(StaticFields[0]);
			}
			set
			{
				this.SetStaticFieldValue(0, value);
			}
		}

		/// <summary>
        ///证券市场 @see:ExchID
        /// </summary>
		[DataMember(Order = 1, EmitDefaultValue = false)]
		public CharField ExchID
		{
			get
			{
				return (CharField)(StaticFields[1]);
			}
			set
			{
				this.SetStaticFieldValue(1, value);
			}
		}

		/// <summary>
        ///合约名称 
        /// </summary>
		[DataMember(Order = 2, EmitDefaultValue = false)]
		public StringField StkName
		{
			get
			{
				return (StringField)(StaticFields[2]);
			}
			set
			{
				this.SetStaticFieldValue(2, value);
			}
		}

		/// <summary>
        ///偏离价值
        /// </summary>
		[DataMember(Order = 3, EmitDefaultValue = false)]
		public DoubleField DiffPrice
		{
			get
			{
				// Prices and rates are DoubleField, while quantities such as KnockQty at slot 8
				// are Int64Field, so each getter's cast must match the wrapper stored in its slot.
				return (DoubleField)(StaticFields[3]);
			}
			set
			{
				this.SetStaticFieldValue(3, value);
			}
		}

		/// <summary>
        ///偏离率(表值，9.5432%，应传送9.5432）
        /// </summary>
		[DataMember(Order = 4, EmitDefaultValue = false)]
		public DoubleField DiffRate
		{
			get
			{
				return (DoubleField)(StaticFields[4]);
			}
			set
			{
				this.SetStaticFieldValue(4, value);
			}
		}

		/// <summary>
        ///成交均价 
        /// </summary>
		[DataMember(Order = 5, EmitDefaultValue = false)]
		public DoubleField KnockPrice
		{
			get
			{
				return (DoubleField)(StaticFields[5]);
			}
			set
			{
				this.SetStaticFieldValue(5, value);
			}
		}

		/// <summary>
        ///申买价1 
        /// </summary>
		[DataMember(Order = 6, EmitDefaultValue = false)]
		public DoubleField BuyPrice1
		{
			get
			{
				return (DoubleField)(StaticFields[6]);
			}
			set
			{
				this.SetStaticFieldValue(6, value);
			}
		}

		/// <summary>
        ///申卖价1 
        /// </summary>
		[DataMember(Order = 7, EmitDefaultValue = false)]
		public DoubleField SellPrice1
		{
			get
			{
				return (DoubleField)(StaticFields[7]);
			}
			set
			{
				this.SetStaticFieldValue(7, value);
			}
		}

		/// <summary>
        ///成交量
        /// </summary>
		[DataMember(Order = 8, EmitDefaultValue = false)]
		public Int64Field KnockQty
		{
			get
			{
				// Quantities use Int64Field, so volumes beyond the Int32 range still fit.
				return (Int64Field)(StaticFields[8]);
			}
			set
			{
				this.SetStaticFieldValue(8, value);
			}
		}

		/// <summary>
        ///今收盘 
        /// </summary>
		[DataMember(Order = 9, EmitDefaultValue = false)]
		public DoubleField Closeprice
		{
			get
			{
				return (DoubleField)(StaticFields[9]);
			}
			set
			{
				this.SetStaticFieldValue(9, value);
			}
		}

		/// <summary>
        ///今开盘
        /// </summary>
		[DataMember(Order = 10, EmitDefaultValue = false)]
		public DoubleField OpenPrice
		{
			get
			{
				return (DoubleField)(StaticFields[10]);
			}
			set
			{
				this.SetStaticFieldValue(10, value);
			}
		}

		/// <summary>
        ///最高价
        /// </summary>
		[DataMember(Order = 11, EmitDefaultValue = false)]
		public DoubleField HighPrice
		{
			get
			{
				return (DoubleField)(StaticFields[11]);
			}
			set
			{
				this.SetStaticFieldValue(11, value);
			}
		}

		/// <summary>
        ///最低价 
        /// </summary>
		[DataMember(Order = 12, EmitDefaultValue = false)]
		public DoubleField Lowprice
		{
			get
			{
				return (DoubleField)(StaticFields[12]);
			}
			set
			{
				this.SetStaticFieldValue(12, value);
			}
		}

		/// <summary>
        ///交易所总成交数量
        /// </summary>
		[DataMember(Order = 13, EmitDefaultValue = false)]
		public Int64Field ExchTotalKnockQty
		{
			get
			{
				// This count sits at slot 13 as a whole number, while its amount partner
				// ExchTotalKnockAmt at slot 14 is a double.
				return (Int64Field)(StaticFields[13]);
			}
			set
			{
				this.SetStaticFieldValue(13, value);
			}
		}

		/// <summary>
        ///交易所总成交合约价值 
        /// </summary>
		[DataMember(Order = 14, EmitDefaultValue = false)]
		public DoubleField ExchTotalKnockAmt
		{
			get
			{
				return (DoubleField)(StaticFields[14]);
			}
			set
			{
				this.SetStaticFieldValue(14, value);
			}
		}

		/// <summary>
        ///交易所前日总成交数量 
        /// </summary>
		[DataMember(Order = 15, EmitDefaultValue = false)]
		public Int64Field PrevTotalMktKnockQty
		{
			get
			{
				return (Int64Field)(StaticFields[15]);
			}
			set
			{
				this.SetStaticFieldValue(15, value);
			}
		}

		/// <summary>
        ///交易所前日总成交合约价值 
        /// </summary>
		[DataMember(Order = 16, EmitDefaultValue = false)]
		public DoubleField PrevTotalMktKnockAmt
		{
			get
			{
				return (DoubleField)(StaticFields[16]);
			}
			set
			{
				this.SetStaticFieldValue(16, value);
			}
		}

		/// <summary>
        ///申买上限价 
        /// </summary>
		[DataMember(Order = 17, EmitDefaultValue = false)]
		public DoubleField MaxOrderPrice
		{
			get
			{
				return (DoubleField)(StaticFields[17]);
			}
			set
			{
				this.SetStaticFieldValue(17, value);
			}
		}

		/// <summary>
        ///申买下限价 
        /// </summary>
		[DataMember(Order = 18, EmitDefaultValue = false)]
		public DoubleField MinOrderPrice
		{
			get
			{
				return (DoubleField)(StaticFields[18]);
			}
			set
			{
				this.SetStaticFieldValue(18, value);
			}
		}

		/// <summary>
        ///量比 
        /// </summary>
		[DataMember(Order = 19, EmitDefaultValue = false)]
		public DoubleField VolumeRate
		{
			get
			{
				return (DoubleField)(StaticFields[19]);
			}
			set
			{
				this.SetStaticFieldValue(19, value);
			}
		}

		/// <summary>
        ///外盘 
        /// </summary>
		[DataMember(Order = 20, EmitDefaultValue = false)]
		public Int64Field OuterVolume
		{
			get
			{
				return (Int64Field)(StaticFields[20]);
			}
			set
			{
				this.SetStaticFieldValue(20, value);
			}
		}

		/// <summary>
        ///内盘 
        /// </summary>
		[DataMember(Order = 21, EmitDefaultValue = false)]
		public Int64Field InnerVolume
		{
			get
			{
				return (Int64Field)(StaticFields[21]);
			}
			set
			{
				this.SetStaticFieldValue(21, value);
			}
		}

		/// <summary>
        ///买总量 
        /// </summary>
		[DataMember(Order = 22, EmitDefaultValue = false)]
		public Int64Field TotalBuyQty
		{
			get
			{
				return (Int64Field)(StaticFields[22]);
			}
			set
			{
				this.SetStaticFieldValue(22, value);
			}
		}

		/// <summary>
        ///卖总量 
        /// </summary>
		[DataMember(Order = 23, EmitDefaultValue = false)]
		public Int64Field TotalSellQty
		{
			get
			{
				return (Int64Field)(StaticFields[23]);
			}
			set
			{
				// Slot 23 is the last one and matches the last registered tag; a new row field
				// would take slot 24, with its tag appended at the end of the list.
				this.SetStaticFieldValue(23, value);
			}
		}
		#endregion
				public RLQuotGroupItem()
        : base(TAGNUM)
    {
    }
				/// <summary>
				/// Returns a new, empty row so the base can create rows of this type.
				/// </summary>
				protected override object NewObject()
				{
					return new RLQuotGroupItem();
				}
			}
		}
		#endregion

	}
	#endregion

}
