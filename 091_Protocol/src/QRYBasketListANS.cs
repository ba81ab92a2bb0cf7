/*
 * Defines the query-basket answer, code 83004. It has one Int32 limit field and a repeating group
 * of baskets, and each basket item in turn holds a repeating group of stock rows. Every level has
 * a static constructor that fills its field-tag list once under a lock, and each property maps to
 * a fixed slot in StaticFields. The message list starts with the base tags, while the two item
 * lists hold only their own tags, so message slots begin at 5 and item slots at 0. Each item
 * constructor passes the tag of the group that encloses it.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	///<Summary>
	///查询篮子应答
	///Query basket response message.
	///</Summary>
	[DataContract(Namespace = "http://protocol.example/Protocol")]
	public sealed class QRYBasketListANS : BusinessMessage<QRYBasketListANS>
	{
		public const uint MSGCODE = 83004;

		/// <summary>
		/// Locking the list's SyncRoot and checking for an empty list means the tags are appended
		/// only once; a list that already has entries is left unchanged.
		/// </summary>
		static QRYBasketListANS()
		{
			lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					// The base tags go first, ahead of the tags for this type's own fields in
					// slots 5 and 6.
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>
					{
						FieldNumbers.ComboCreatationLimit,
						FieldNumbers.BasketInfo,
					});
				}
			}
		}

		public QRYBasketListANS()
			: base(MSGCODE)
		{
		}


		protected override object NewObject()
		{
			return new QRYBasketListANS();
		}

		#region Field

		///<Summary>
		///Int32
		///交易所单次组合限额/赎回限额
		///</Summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public Int32Field ComboCreatationLimit
		{
			// Casting the slot's content to Int32Field throws InvalidCastException if the slot
			// holds another field type, so slot 5 must stay paired with this type.
			get { return (Int32Field)StaticFields[5]; }
			set {SetStaticFieldValue(5, value); }
		}


		/// <summary>
		/// The basket group lives in slot 6. Unlike the scalar fields, its setter writes the slot
		/// directly instead of going through SetStaticFieldValue.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public BasketInfo BasketInfoGroup
		{
			get { return (BasketInfo)StaticFields[6]; }
			set { StaticFields[6] = value; }
		}

	/// <summary>
	/// Repeating group of baskets, keyed by the BasketInfo tag; each entry is a BasketInfoItem.
	/// </summary>
	[DataContract(Namespace = "http://protocol.example/Protocol")]
	public sealed class BasketInfo : Group<BasketInfo.BasketInfoItem>
	{
		public static readonly Tag TAGNUM = FieldNumbers.BasketInfo;

		/// <summary>
		/// Building this instance while the group type initializes makes the item's static
		/// constructor run, so the item's tag list is already filled by then.
		/// </summary>
		private static BasketInfoItem item = new BasketInfoItem();

		public BasketInfo()
			: base(TAGNUM)
		{
		}

		protected override object NewObject()
		{
			return new BasketInfo();
		}


		#region GroupItem
		[DataContract(Namespace = "http://protocol.example/Protocol")]
		public sealed class BasketInfoItem: GroupItem<BasketInfoItem>
		{
			/// <summary>
			/// The item tag list holds no base tags, so these nine tags follow, in the same order,
			/// the slots 0 to 8 used below.
			/// </summary>
			static BasketInfoItem()
			{
				lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
				{
					if (FieldTagNums.Count == 0)
					{
						FieldTagNums.AddRange(new List<ushort>
						{
							FieldNumbers.ExchID,
							FieldNumbers.BasketCustomID,
							FieldNumbers.BasketCustomName,
							FieldNumbers.BasketId,
							FieldNumbers.ExchStkCount,
							FieldNumbers.ContractTimes,
							FieldNumbers.IndexExchId,
							FieldNumbers.IndexID,
							FieldNumbers.BasketList2,
						});
					}
				}
			}

			///<Summary>
			///输出篮子Exchange
			///请求为空时缺省返回所有篮子数据
			///</Summary>
			[DataMember(EmitDefaultValue = false, Order = 0)]
			public CharField ExchID
			{
				get { return (CharField)StaticFields[0]; }
				set {SetStaticFieldValue(0, value); }
			}


			///<Summary>
			///客户自定义ID
			///</Summary>
			[DataMember(EmitDefaultValue = false, Order = 1)]
			public StringField BasketCustomID
			{
				get { return (StringField)StaticFields[1]; }
				set {SetStaticFieldValue(1, value); }
			}


			///<Summary>
			///客户自定义名称
			///</Summary>
			[DataMember(EmitDefaultValue = false, Order = 2)]
			public StringField BasketCustomName
			{
				get { return (StringField)StaticFields[2]; }
				set {SetStaticFieldValue(2, value); }
			}


			///<Summary>
			///String(10)
			///请求篮子的ID
			///</Summary>
			[DataMember(EmitDefaultValue = false, Order = 3)]
			public StringField BasketId
			{
				get { return (StringField)StaticFields[3]; }
				set {SetStaticFieldValue(3, value); }
			}


			///<Summary>
			///Int32
			///本次篮子股票数量
			///</Summary>
			[DataMember(EmitDefaultValue = false, Order = 4)]
			public Int32Field ExchStkCount
			{
				get { return (Int32Field)StaticFields[4]; }
				set {SetStaticFieldValue(4, value); }
			}


			///<Summary>
			///Int32
			///Contract times
			///指数合约倍数
			///</Summary>
			[DataMember(EmitDefaultValue = false, Order = 5)]
			public Int32Field ContractTimes
			{
				get { return (Int32Field)StaticFields[5]; }
				set {SetStaticFieldValue(5, value); }
			}


			///<Summary>
			///标的指数Exchange
			///</Summary>
			[DataMember(EmitDefaultValue = false, Order = 6)]
			public CharField IndexExchId
			{
				get { return (CharField)StaticFields[6]; }
				set {SetStaticFieldValue(6, value); }
			}


			///<Summary>
			///String(10)
			///生成标的
			///本次添加的标的指数ID
			///</Summary>
			[DataMember(EmitDefaultValue = false, Order = 7)]
			public StringField IndexID
			{
				get { return (StringField)StaticFields[7]; }
				set {SetStaticFieldValue(7, value); }
			}


			/// <summary>
			/// Slot 8 holds the nested stock-row group, which is assigned straight into
			/// StaticFields like the outer group.
			/// </summary>
			[DataMember(EmitDefaultValue = false, Order = 8)]
			public BasketList2 BasketList2Group
			{
				get { return (BasketList2)StaticFields[8]; }
				set { StaticFields[8] = value; }
			}

		/// <summary>
		/// TAGNUM here resolves to BasketInfo.TAGNUM, the enclosing group's tag, so every basket
		/// item is tagged with the group it belongs to.
		/// </summary>
		public BasketInfoItem()
			: base(TAGNUM)
		{
		}

		protected override object NewObject()
		{
			return new BasketInfoItem();
		}

	/// <summary>
	/// This group is declared inside BasketInfoItem and lists the stocks of one basket. It is
	/// tagged with BasketList2, and its entries are BasketList2Item.
	/// </summary>
	[DataContract(Namespace = "http://protocol.example/Protocol")]
	public sealed class BasketList2 : Group<BasketList2.BasketList2Item>
	{
		public static readonly Tag TAGNUM = FieldNumbers.BasketList2;

		/// <summary>
		/// Serves the same purpose as the item instance in BasketInfo: it forces BasketList2Item's
		/// tag list to be built.
		/// </summary>
		private static BasketList2Item item = new BasketList2Item();

		public BasketList2()
			: base(TAGNUM)
		{
		}

		protected override object NewObject()
		{
			return new BasketList2();
		}


		#region GroupItem
		[DataContract(Namespace = "http://protocol.example/Protocol")]
		public sealed class BasketList2Item: GroupItem<BasketList2Item>
		{
			static BasketList2Item()
			{
				lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
				{
					if (FieldTagNums.Count == 0)
					{
						// These eight tags follow the order of slots 0 to 7 below. BasketId
						// appears at row level here as well as at basket level.
						FieldTagNums.AddRange(new List<ushort>
						{
							FieldNumbers.BasketId,
							FieldNumbers.StkExchID,
							FieldNumbers.StkID,
							FieldNumbers.StkName,
							FieldNumbers.ExecuteQty,
							FieldNumbers.WeightRate,
							FieldNumbers.Beta,
							FieldNumbers.PlateName,
						});
					}
				}
			}

			///<Summary>
			///String(10)
			///篮子ID
			///</Summary>
			[DataMember(EmitDefaultValue = false, Order = 0)]
			public StringField BasketId
			{
				get { return (StringField)StaticFields[0]; }
				set {SetStaticFieldValue(0, value); }
			}


			///<Summary>
			///Exch点
			///</Summary>
			[DataMember(EmitDefaultValue = false, Order = 1)]
			public CharField StkExchID
			{
				get { return (CharField)StaticFields[1]; }
				set {SetStaticFieldValue(1, value); }
			}


			///<Summary>
			///String(10)
			///股票ID
			///</Summary>
			[DataMember(EmitDefaultValue = false, Order = 2)]
			public StringField StkID
			{
				get { return (StringField)StaticFields[2]; }
				set {SetStaticFieldValue(2, value); }
			}


			///<Summary>
			///String(20)
			///股票简称
			///</Summary>
			[DataMember(EmitDefaultValue = false, Order = 3)]
			public StringField StkName
			{
				get { return (StringField)StaticFields[3]; }
				set {SetStaticFieldValue(3, value); }
			}


			///<Summary>
			///Int32
			///股票数量
			///</Summary>
			[DataMember(EmitDefaultValue = false, Order = 4)]
			public Int32Field ExecuteQty
			{
				get { return (Int32Field)StaticFields[4]; }
				set {SetStaticFieldValue(4, value); }
			}


			///<Summary>
			///Double
			///权重比例
			///</Summary>
			[DataMember(EmitDefaultValue = false, Order = 5)]
			public DoubleField WeightRate
			{
				get { return (DoubleField)StaticFields[5]; }
				set {SetStaticFieldValue(5, value); }
			}


			///<Summary>
			///Double
			///Beta
			///</Summary>
			[DataMember(EmitDefaultValue = false, Order = 6)]
			public DoubleField Beta
			{
				get { return (DoubleField)StaticFields[6]; }
				set {SetStaticFieldValue(6, value); }
			}


			///<Summary>
			///String(24)
			///板块名称
			///</Summary>
			[DataMember(EmitDefaultValue = false, Order = 7)]
			public StringField PlateName
			{
				get { return (StringField)StaticFields[7]; }
				set {SetStaticFieldValue(7, value); }
			}

		/// <summary>
		/// TAGNUM here is BasketList2.TAGNUM, the tag of the nearest enclosing type, not
		/// BasketInfo's.
		/// </summary>
		public BasketList2Item()
			: base(TAGNUM)
		{
		}

		/// <summary>
		/// Each group and item type overrides NewObject to return a blank instance of its own type,
		/// so base-class code that calls it gets the concrete type.
		/// </summary>
		protected override object NewObject()
		{
			return new BasketList2Item();
		}
		}
		#endregion
	}
		}
		#endregion
	}
	#endregion

	}
}
