/*
 * Defines the answer to the historical fund account query, message code 68002, which returns two
 * repeating groups: one of balance snapshots and one of position snapshots. Each group type is
 * tagged with its own field number and holds items whose constructor reuses that group tag. Each
 * item type fills its own tag list once in a static constructor, without base tags, and exposes
 * typed fields by slot index in the same order as that list. The message itself registers the base
 * tags plus the two group tags, and stores the groups in slots 5 and 6.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	/// <summary>
	/// 历史资金账户应答
	/// </summary>
	[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class QRYHisAssetInfoANS :BusinessMessage<QRYHisAssetInfoANS>
	{
		/// <summary>
		/// Message code passed to the base constructor; the matching request type uses 68001.
		/// </summary>
		public const uint MSGCODE = 68002u;

	#region constructors
		public QRYHisAssetInfoANS():base(MSGCODE)
		{
		}
		
        /// <summary>
        /// Returns a new instance of this message type built by the constructor, not a copy of this
        /// one's fields.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYHisAssetInfoANS();
        }
	#endregion
		/// <summary>
		/// 历史资金余额
		/// </summary>
		[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
		public sealed class HisAcctAssetGroup : Group<HisAcctAssetGroup.HisAcctAssetGroupItem>
		{
			/// <summary>
			/// 组标记
			/// </summary>
			public static readonly Tag TAGNUM = FieldNumbers.HisAcctAssetGroup;

			/// <summary>
			/// 组初始化
			/// </summary>
			public HisAcctAssetGroup() : base(TAGNUM) { }

            /// <summary>
            /// Returns a fresh group of the same type, carrying the same tag set by the
            /// constructor.
            /// </summary>
            protected override object NewObject()
            {
                return new HisAcctAssetGroup();
            }
		
			/// <summary>
			/// Creating this instance runs the item type's static constructor, so the item tag list
			/// is filled no later than when this group type's static fields are initialized.
			/// </summary>
			private static HisAcctAssetGroupItem item = new HisAcctAssetGroupItem();
			/// <summary>
			/// HisAcctAssetGroup 的成员
			/// </summary>
			[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class HisAcctAssetGroupItem : GroupItem<HisAcctAssetGroupItem>
			{
				/// <summary>
				/// Fills the item's tag list with only the five balance fields, no base message
				/// tags, in slot order 0 to 4; the lock and empty check stop a second fill.
				/// </summary>
				static HisAcctAssetGroupItem()
				{
					#region 初始化和注册中性头的字段标记到通用池
					lock ((FieldTagNums as System.Collections.ICollection).SyncRoot)
					{
						if (FieldTagNums.Count == 0)
						{
							FieldTagNums.AddRange(new List<ushort>()
							{
								FieldNumbers.OccurTime,FieldNumbers.CurrentAmt,FieldNumbers.MarginUsedAmt,FieldNumbers.StkValue,FieldNumbers.UsableAmt,
							});
						}
					}
					#endregion
				}
				/// <summary>
				/// 时间
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 0)]
				public Int64Field OccurTime
				{
					// Slot 0 holds the time as an Int64Field; the cast throws InvalidCastException
					// if the slot holds any other field type.
					get { return (Int64Field)StaticFields[0]; }
					// Setting goes through SetStaticFieldValue with the same slot index, which
					// stays equal to the DataMember Order and to the tag's place in the list.
					set { SetStaticFieldValue(0, value); }
				}
				/// <summary>
				/// 当前余额
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 1)]
				public DoubleField CurrentAmt
				{
					// Balance fields in slots 1 to 4 are DoubleField values, unlike the Int64Field
					// time in slot 0.
					get { return (DoubleField)StaticFields[1]; }
					set { SetStaticFieldValue(1, value); }
				}
				/// <summary>
				/// 保证金占用
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 2)]
				public DoubleField MarginUsedAmt
				{
					get { return (DoubleField)StaticFields[2]; }
					set { SetStaticFieldValue(2, value); }
				}
				/// <summary>
				/// 市值
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 3)]
				public DoubleField StkValue
				{
					get { return (DoubleField)StaticFields[3]; }
					set { SetStaticFieldValue(3, value); }
				}
				/// <summary>
				/// 可用资金
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 4)]
				public DoubleField UsableAmt
				{
					get { return (DoubleField)StaticFields[4]; }
					set { SetStaticFieldValue(4, value); }
				}
			
				/// <summary>
				/// 组成员初始化
				/// </summary>
				public HisAcctAssetGroupItem() : base(TAGNUM) { }

                /// <summary>
                /// Returns a new balance item; its constructor passes the enclosing group's TAGNUM,
                /// so every item carries the group's tag.
                /// </summary>
                protected override object NewObject()
                {
                    return new HisAcctAssetGroupItem();
                }
			}
		}

		/// <summary>
		/// 历史持仓组
		/// </summary>
		[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
		public sealed class HisAcctPositionGroup : Group<HisAcctPositionGroup.HisAcctPositionGroupItem>
		{
			/// <summary>
			/// 组标记
			/// </summary>
			public static readonly Tag TAGNUM = FieldNumbers.HisAcctPositionGroup;

			/// <summary>
			/// 组初始化
			/// </summary>
			public HisAcctPositionGroup() : base(TAGNUM) { }

            /// <summary>
            /// Returns a fresh position group carrying the HisAcctPositionGroup tag.
            /// </summary>
            protected override object NewObject()
            {
                return new HisAcctPositionGroup();
            }
		
			/// <summary>
			/// As with the balance group, creating this instance forces the position item's static
			/// constructor to run and fill its 17-entry tag list.
			/// </summary>
			private static HisAcctPositionGroupItem item = new HisAcctPositionGroupItem();
			/// <summary>
			/// HisAcctPositionGroup 的成员
			/// </summary>
			[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class HisAcctPositionGroupItem : GroupItem<HisAcctPositionGroupItem>
			{
				/// <summary>
				/// Registers seventeen position tags in slot order 0 to 16, keeping each field's
				/// place in this list, its slot index and its DataMember Order the same.
				/// </summary>
				static HisAcctPositionGroupItem()
				{
					#region 初始化和注册中性头的字段标记到通用池
					lock ((FieldTagNums as System.Collections.ICollection).SyncRoot)
					{
						if (FieldTagNums.Count == 0)
						{
							FieldTagNums.AddRange(new List<ushort>()
							{
								FieldNumbers.OccurTime,FieldNumbers.ExchID,FieldNumbers.RegID,FieldNumbers.StkID,FieldNumbers.StkName,FieldNumbers.BSType,FieldNumbers.CurrentQty,FieldNumbers.UsableQty,FieldNumbers.TDTotalOpenQty,FieldNumbers.TDTotalCloseQty,FieldNumbers.TDTotalOpenAmt,FieldNumbers.TDTotalCloseAmt,FieldNumbers.TDTotalOpenFee,FieldNumbers.TDTotalCloseFee,FieldNumbers.MarginUsedAmt,FieldNumbers.F_hedgeFlag,FieldNumbers.StkValue,
							});
						}
					}
					#endregion
				}
				/// <summary>
				/// 时间
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 0)]
				public Int64Field OccurTime
				{
					get { return (Int64Field)StaticFields[0]; }
					set { SetStaticFieldValue(0, value); }
				}
				/// <summary>
				/// 市场标识
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 1)]
				public CharField ExchID
				{
					// The market identifier is a single CharField, while RegID and StkID in slots
					// 2 and 3 are strings.
					get { return (CharField)StaticFields[1]; }
					set { SetStaticFieldValue(1, value); }
				}
				/// <summary>
				/// 证券代码
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 2)]
				public StringField RegID
				{
					get { return (StringField)StaticFields[2]; }
					set { SetStaticFieldValue(2, value); }
				}
				/// <summary>
				/// 证券ID
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 3)]
				public StringField StkID
				{
					get { return (StringField)StaticFields[3]; }
					set { SetStaticFieldValue(3, value); }
				}
				/// <summary>
				/// 证券名称
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 4)]
				public StringField StkName
				{
					get { return (StringField)StaticFields[4]; }
					set { SetStaticFieldValue(4, value); }
				}
				/// <summary>
				/// 买卖类型
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 5)]
				public CharField BSType
				{
					// BSType is also a CharField; quantities in slots 6 to 9 are Int64Field, and
					// amounts and fees in slots 10 to 13 are DoubleField.
					get { return (CharField)StaticFields[5]; }
					set { SetStaticFieldValue(5, value); }
				}
				/// <summary>
				/// 当前持仓
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 6)]
				public Int64Field CurrentQty
				{
					get { return (Int64Field)StaticFields[6]; }
					set { SetStaticFieldValue(6, value); }
				}
				/// <summary>
				/// 可用持仓
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 7)]
				public Int64Field UsableQty
				{
					get { return (Int64Field)StaticFields[7]; }
					set { SetStaticFieldValue(7, value); }
				}
				/// <summary>
				/// 当日累计开仓数量
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 8)]
				public Int64Field TDTotalOpenQty
				{
					get { return (Int64Field)StaticFields[8]; }
					set { SetStaticFieldValue(8, value); }
				}
				/// <summary>
				/// 当日累计平仓数量
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 9)]
				public Int64Field TDTotalCloseQty
				{
					get { return (Int64Field)StaticFields[9]; }
					set { SetStaticFieldValue(9, value); }
				}
				/// <summary>
				/// 当天累计开仓金额
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 10)]
				public DoubleField TDTotalOpenAmt
				{
					get { return (DoubleField)StaticFields[10]; }
					set { SetStaticFieldValue(10, value); }
				}
				/// <summary>
				/// 当天累计平仓金额
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 11)]
				public DoubleField TDTotalCloseAmt
				{
					get { return (DoubleField)StaticFields[11]; }
					set { SetStaticFieldValue(11, value); }
				}
				/// <summary>
				/// 当天累计开仓费用
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 12)]
				public DoubleField TDTotalOpenFee
				{
					get { return (DoubleField)StaticFields[12]; }
					set { SetStaticFieldValue(12, value); }
				}
				/// <summary>
				/// 当天累计平仓费用
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 13)]
				public DoubleField TDTotalCloseFee
				{
					get { return (DoubleField)StaticFields[13]; }
					set { SetStaticFieldValue(13, value); }
				}
				/// <summary>
				/// 保证金占用
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 14)]
				public DoubleField MarginUsedAmt
				{
					// MarginUsedAmt and StkValue sit in slots 14 and 16 here but in slots 2 and 3
					// of the balance item, so the same tag maps to a different slot in each item
					// type.
					get { return (DoubleField)StaticFields[14]; }
					set { SetStaticFieldValue(14, value); }
				}
				/// <summary>
				/// 投机对冲标志
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 15)]
				public StringField F_hedgeFlag
				{
					// The hedge flag is a StringField, not a CharField like ExchID and BSType.
					get { return (StringField)StaticFields[15]; }
					set { SetStaticFieldValue(15, value); }
				}
				/// <summary>
				/// 市值
				/// </summary>
				[DataMember(EmitDefaultValue = false,Order = 16)]
				public DoubleField StkValue
				{
					get { return (DoubleField)StaticFields[16]; }
					set { SetStaticFieldValue(16, value); }
				}
			
				/// <summary>
				/// 组成员初始化
				/// </summary>
				public HisAcctPositionGroupItem() : base(TAGNUM) { }

                /// <summary>
                /// Returns a new position item, which takes the position group's tag through its
                /// constructor.
                /// </summary>
                protected override object NewObject()
                {
                    return new HisAcctPositionGroupItem();
                }
			}
		}

		
        /// <summary>
        /// Registers the base message tags, then the two group tags in the order of slots 5 and 6
        /// used by the group properties.
        /// </summary>
        static QRYHisAssetInfoANS()
        {
            #region 初始化和注册中性头的字段标记到通用池
            // The SyncRoot lock and empty check mean the list is filled only once.
            lock ((FieldTagNums as System.Collections.ICollection).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(BusinessMessage<QRYHisAssetInfoANS>.GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort>()
                    {
                        FieldNumbers.HisAcctAssetGroup,FieldNumbers.HisAcctPositionGroup,
                    });
                }
            }
            #endregion
        }

		///<summary>
		///历史资金余额
		///</summary>
		[DataMember(EmitDefaultValue = false,Order = 5)]
		public HisAcctAssetGroup HisAcctAssetGroupGroup{ get { return (HisAcctAssetGroup)StaticFields[5]; } set { StaticFields[5]= value; } }

		///<summary>
		///历史持仓组
		///</summary>
		[DataMember(EmitDefaultValue = false,Order = 6)]
		public HisAcctPositionGroup HisAcctPositionGroupGroup{ get { return (HisAcctPositionGroup)StaticFields[6]; } set { StaticFields[6]= value; } }

	}
}
