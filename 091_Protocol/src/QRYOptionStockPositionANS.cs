/*
 * Defines the answer message with code 61008, whose single payload is a repeating group of stock
 * position rows. The message registers the base tags plus the group tag, and exposes the group
 * through slot 5 of StaticFields. The nested group type is keyed by the group tag. The row type
 * registers its own 27 field tags with no base tags, then exposes them as typed properties in
 * slots 0 to 26. The row constructor passes the group's tag, so rows and group share one tag
 * number.
 */
namespace Protocol
{
	using QUABETRO;
	using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

	/// <summary>
	/// QRYOptionStockPositionANS 查询股票持仓应答 
	/// </summary>
	[DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
	public sealed class QRYOptionStockPositionANS : BusinessMessage<QRYOptionStockPositionANS>
	{
		/// <summary>
		/// 消息编码
		/// </summary>
		public const UInt32 MSGCODE = 61008;
	
		static QRYOptionStockPositionANS()
		{
			// The Count check under SyncRoot fills the tag list only while it is empty, so the
			// base tags come first and then the group tag, and nothing is added twice.
			lock (FieldTagNums.SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<UInt16> 
					{
					  FieldNumbers.OptionStockPositionGroup
			  		});
				}
			}
		}
		/// <summary>
		/// Fixes the message code to 61008 for every instance through the base constructor.
		/// </summary>
		public QRYOptionStockPositionANS()
			: base(MSGCODE)
		{
		   
		}

		protected override object NewObject()
        {
            return new QRYOptionStockPositionANS();
        }

		[DataMember(EmitDefaultValue = false, Order = 5)]
		public QRYOptionStockPositionANS.OptionStockPositionGroup OptionStockPositionGroupGroup
        {
            get 
			{ 
				// Casting through object turns this into a runtime cast, letting the slot's
				// element type be converted to the group type without a compile-time conversion; a
				// slot holding another type throws InvalidCastException.
				return (QRYOptionStockPositionANS.OptionStockPositionGroup)(object)StaticFields[5]; 
			}

            set 
			{ 
 				// Unlike the row properties, this setter stores the value straight into the slot
 				// instead of going through SetStaticFieldValue.
 				StaticFields[5] = value;
			}
        }
		/// <summary>
		/// 会员股票持仓信息组
		/// </summary>
		[DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
		public sealed class OptionStockPositionGroup : Group<QRYOptionStockPositionANS.OptionStockPositionGroup.OptionStockPositionGroupItem>
		{
		    /// <summary>
		    /// The group is identified by the OptionStockPositionGroup field number, the same tag
		    /// the outer message registers in its tag list.
		    /// </summary>
		    public static readonly Tag TAGNUM = (Tag)FieldNumbers.OptionStockPositionGroup;

			private static OptionStockPositionGroupItem item = new OptionStockPositionGroupItem();

		    /// <summary>
		    /// Passing TAGNUM to the base ties each group instance to that tag.
		    /// </summary>
		    public OptionStockPositionGroup() : base(OptionStockPositionGroup.TAGNUM) { }

        	/// <summary>
        	/// Gives the base class a new empty group of this exact type.
        	/// </summary>
        	protected override object NewObject()
        	{
            	return new OptionStockPositionGroup();
        	}
			/// <summary>
			/// 会员股票持仓信息小组
			/// </summary>
			[DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
			public sealed class OptionStockPositionGroupItem : GroupItem<QRYOptionStockPositionANS.OptionStockPositionGroup.OptionStockPositionGroupItem>
			{
	        	/// <summary>
	        	/// Rows register only their own tags, not GetBaseFieldTags, so slots start at 0.
	        	/// The slot indices of the properties below follow this list's order, from AcctID
	        	/// at 0 to OptionUsedAssureFlag at 26, so reordering the list without renumbering
	        	/// the properties would pair slots with the wrong tags.
	        	/// </summary>
	        	static OptionStockPositionGroupItem()
				{
					lock (FieldTagNums.SyncRoot)
					{
						if (FieldTagNums.Count == 0)
						{
							// The trailing comma after the last tag is allowed by the collection
							// initializer and adds no element, so the list holds 27 tags.
							FieldTagNums.AddRange(new List<UInt16> 
							{
								FieldNumbers.AcctID,FieldNumbers.RegID,FieldNumbers.ExchID,FieldNumbers.StkID,FieldNumbers.BSType,FieldNumbers.StkName,FieldNumbers.PreviousQty,FieldNumbers.CurrentQty,FieldNumbers.UsableQty,FieldNumbers.TDCloseFrozenQty,FieldNumbers.AssureUsedQty,FieldNumbers.AssureOpeningQty,FieldNumbers.TDTotalOpenQty,FieldNumbers.TDTotalCloseQty,FieldNumbers.TDTotalOpenAmt,FieldNumbers.TDTotalCloseAmt,FieldNumbers.TDTotalOpenFee,FieldNumbers.TDTotalCloseFee,FieldNumbers.PreviousCostAmt,FieldNumbers.PostCostAmt,FieldNumbers.SettlementPrice,FieldNumbers.PrevSettlementPrice,FieldNumbers.MarginUsedAmt,FieldNumbers.TotalPnL,FieldNumbers.LastModifyTime,FieldNumbers.AssureTdCloseFrozenQty,FieldNumbers.OptionUsedAssureFlag,
							});
						}
					}
		        }

				/// <summary>
				/// Each row property casts its slot to the field type named in its signature and
				/// writes through SetStaticFieldValue; the DataMember Order equals the slot index.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 0)]
				public StringField AcctID
				{
				   get { return (StringField)StaticFields[0]; }
				   set { this.SetStaticFieldValue(0,value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 1)]
				public StringField RegID
				{
				   get { return (StringField)StaticFields[1]; }
				   set { this.SetStaticFieldValue(1,value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 2)]
				public CharField ExchID
				{
				   get { return (CharField)StaticFields[2]; }
				   set { this.SetStaticFieldValue(2,value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 3)]
				public StringField StkID
				{
				   get { return (StringField)StaticFields[3]; }
				   set { this.SetStaticFieldValue(3,value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 4)]
				public CharField BSType
				{
				   get { return (CharField)StaticFields[4]; }
				   set { this.SetStaticFieldValue(4,value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 5)]
				public StringField StkName
				{
				   get { return (StringField)StaticFields[5]; }
				   set { this.SetStaticFieldValue(5,value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 6)]
				public Int64Field PreviousQty
				{
				   get { return (Int64Field)StaticFields[6]; }
				   set { this.SetStaticFieldValue(6,value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 7)]
				public Int64Field CurrentQty
				{
				   get { return (Int64Field)StaticFields[7]; }
				   set { this.SetStaticFieldValue(7,value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 8)]
				public Int64Field UsableQty
				{
				   get { return (Int64Field)StaticFields[8]; }
				   set { this.SetStaticFieldValue(8,value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 9)]
				public Int64Field TDCloseFrozenQty
				{
				   get { return (Int64Field)StaticFields[9]; }
				   set { this.SetStaticFieldValue(9,value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 10)]
				public Int64Field AssureUsedQty
				{
				   get { return (Int64Field)StaticFields[10]; }
				   set { this.SetStaticFieldValue(10,value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 11)]
				public Int64Field AssureOpeningQty
				{
				   get { return (Int64Field)StaticFields[11]; }
				   set { this.SetStaticFieldValue(11,value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 12)]
				public Int64Field TDTotalOpenQty
				{
				   get { return (Int64Field)StaticFields[12]; }
				   set { this.SetStaticFieldValue(12,value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 13)]
				public Int64Field TDTotalCloseQty
				{
				   get { return (Int64Field)StaticFields[13]; }
				   set { this.SetStaticFieldValue(13,value); }
				}
				/// <summary>
				/// From slot 14 to slot 23 the fields are DoubleField, so amounts, fees, costs,
				/// prices and profit are carried as doubles.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 14)]
				public DoubleField TDTotalOpenAmt
				{
				   get { return (DoubleField)StaticFields[14]; }
				   set { this.SetStaticFieldValue(14,value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 15)]
				public DoubleField TDTotalCloseAmt
				{
				   get { return (DoubleField)StaticFields[15]; }
				   set { this.SetStaticFieldValue(15,value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 16)]
				public DoubleField TDTotalOpenFee
				{
				   get { return (DoubleField)StaticFields[16]; }
				   set { this.SetStaticFieldValue(16,value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 17)]
				public DoubleField TDTotalCloseFee
				{
				   get { return (DoubleField)StaticFields[17]; }
				   set { this.SetStaticFieldValue(17,value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 18)]
				public DoubleField PreviousCostAmt
				{
				   get { return (DoubleField)StaticFields[18]; }
				   set { this.SetStaticFieldValue(18,value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 19)]
				public DoubleField PostCostAmt
				{
				   get { return (DoubleField)StaticFields[19]; }
				   set { this.SetStaticFieldValue(19,value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 20)]
				public DoubleField SettlementPrice
				{
				   get { return (DoubleField)StaticFields[20]; }
				   set { this.SetStaticFieldValue(20,value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 21)]
				public DoubleField PrevSettlementPrice
				{
				   get { return (DoubleField)StaticFields[21]; }
				   set { this.SetStaticFieldValue(21,value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 22)]
				public DoubleField MarginUsedAmt
				{
				   get { return (DoubleField)StaticFields[22]; }
				   set { this.SetStaticFieldValue(22,value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 23)]
				public DoubleField TotalPnL
				{
				   get { return (DoubleField)StaticFields[23]; }
				   set { this.SetStaticFieldValue(23,value); }
				}
				/// <summary>
				/// LastModifyTime is held as a 64-bit integer field rather than a string.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 24)]
				public Int64Field LastModifyTime
				{
				   get { return (Int64Field)StaticFields[24]; }
				   set { this.SetStaticFieldValue(24,value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 25)]
				public Int64Field AssureTdCloseFrozenQty
				{
				   get { return (Int64Field)StaticFields[25]; }
				   set { this.SetStaticFieldValue(25,value); }
				}
				/// <summary>
				/// The last slot, 26, is the only Int16Field in the row.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 26)]
				public Int16Field OptionUsedAssureFlag
				{
				   get { return (Int16Field)StaticFields[26]; }
				   set { this.SetStaticFieldValue(26,value); }
				}

				/// <summary>
				/// Rows are built with the enclosing group's TAGNUM, not a tag of their own.
				/// </summary>
				public OptionStockPositionGroupItem() : base(OptionStockPositionGroup.TAGNUM) { }

				/// <summary>
				/// Returns a fresh row so the base class can create items of this exact type.
				/// </summary>
				protected override object NewObject()
				{
				    return new OptionStockPositionGroup.OptionStockPositionGroupItem();
				}
			}

		}
	}
}
