/*
 * Defines the answer message for a futures position query (code 61006) and its two repeating
 * groups: one for futures positions and one for futures-option positions. Each type's static
 * constructor fills its ordered field-tag list once, under a lock. Each typed property then casts
 * or stores the StaticFields slot whose index is that field's place in the list. The message holds
 * whole group objects in two slots, and each group's rows are instances of its nested item type.
 */
#region Using Directives

using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;
#endregion

namespace Protocol
{
// 期货持仓查询
[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
public sealed class QRYFuturePositionANS : BusinessMessage<QRYFuturePositionANS>
{
    /// <summary>
    /// Message code that the parameterless constructor passes to the base class; it is what tells
    /// this answer type apart from other messages.
    /// </summary>
    public const uint MSGCODE = 61006;
    static QRYFuturePositionANS()
    {
	// Taking the list's SyncRoot lock keeps two threads from filling the tag list at the same
	// time.
	lock(FieldTagNums.SyncRoot)
	{	
		// Tags are added only while the list is empty, so the list is filled at most once and
		// keeps the order it was first given.
		if(FieldTagNums.Count == 0)
		{
			// Base tags go in first and the two group tags after them. The properties below use
			// slots 5 and 6, matching their DataMember Order, so reordering these calls would
			// change which slot each property reads.
			FieldTagNums.AddRange (GetBaseFieldTags ());
			FieldTagNums.AddRange (
				new List<ushort> { 
					FieldNumbers.FuturePositionGroup,
					FieldNumbers.OptionFutPositionGroup,
				}
			);
		}
	}
    }

    /// <summary>
    /// Sends MSGCODE to the base constructor, so every instance carries code 61006.
    /// </summary>
    public QRYFuturePositionANS() : base(MSGCODE){}

    /// <summary>
    /// Returns a new, empty instance of this exact type to the base class.
    /// </summary>
    protected override object NewObject()
    {
        return new QRYFuturePositionANS();
    } 

    // 期货持仓
    [DataMember(EmitDefaultValue = false, Order = 5)]
    public FuturePositionGroup FuturePositionGroupGroup
    {
        // The cast goes through object. An empty slot gives null, and a slot holding a different
        // type throws InvalidCastException here.
        get { return (FuturePositionGroup)(object)StaticFields[5]; }
        // Stores the group object straight into slot 5, while the item types below go through
        // SetStaticFieldValue.
        set { StaticFields[5] = value; }
    }
    // 期货期权持仓
    [DataMember(EmitDefaultValue = false, Order = 6)]
    public OptionFutPositionGroup OptionFutPositionGroupGroup
    {
        // Same pattern as the futures group, using slot 6 for the futures-option group.
        get { return (OptionFutPositionGroup)(object)StaticFields[6]; }
        set { StaticFields[6] = value; }
    }

/// <summary>
/// Repeating group of futures position rows, tagged with the FuturePositionGroup field number; its
/// rows are FuturePositionGroupItem.
/// </summary>
[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
public sealed class FuturePositionGroup :  Group<FuturePositionGroup.FuturePositionGroupItem> 
{ 
    /// <summary>
    /// Tag shared by the group and by each of its items, since the item constructor passes this
    /// same value.
    /// </summary>
    public static readonly Tag TAGNUM = (Tag)FieldNumbers.FuturePositionGroup;
    public FuturePositionGroup() : base(TAGNUM){}
    /// <summary>
    /// Returns a new, empty group of this type to the base class.
    /// </summary>
    protected override object NewObject()
    {
        return new FuturePositionGroup();
    }
    /// <summary>
    /// Building an item when this group type is first set up runs the item's static constructor, so
    /// the item's tag list is filled before any row is used.
    /// </summary>
    static FuturePositionGroupItem item = new FuturePositionGroupItem();

    /// <summary>
    /// One futures position row; its properties map one-to-one onto the tag list built in its
    /// static constructor.
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class FuturePositionGroupItem : GroupItem<FuturePositionGroupItem>
    {
	static FuturePositionGroupItem()
	{
		// Same lock-and-fill-once pattern as the message; the item list starts with the first row
		// field, not with base tags.
		lock(FieldTagNums.SyncRoot)
		{	
			if(FieldTagNums.Count == 0)
			{
				// Each entry's position is its slot index. The 27 entries fill slots 0 to 26; for
				// example, LastModifyTime is the 27th entry and is read from slot 26. Inserting a
				// tag here shifts every later property.
				FieldTagNums.AddRange
				(
					new List<ushort> { 
						FieldNumbers.AcctID,
						FieldNumbers.ExchID,
						FieldNumbers.StkID,
						FieldNumbers.RegID,
						FieldNumbers.BSType,
						FieldNumbers.F_hedgeFlag,
						FieldNumbers.StkName,
						FieldNumbers.PreviousCostAmt,
						FieldNumbers.PreviousQty,
						FieldNumbers.YDCloseFrozenQty,
						FieldNumbers.MarginUsedAmt,
						FieldNumbers.CurrentQty,
						FieldNumbers.YDUsableQty,
						FieldNumbers.TDCloseFrozenQty,
						FieldNumbers.TDTotalCloseAmt,
						FieldNumbers.TDTotalCloseFee,
						FieldNumbers.TDTotalCloseQty,
						FieldNumbers.TDTotalOpenAmt,
						FieldNumbers.TDTotalOpenFee,
						FieldNumbers.TDTotalOpenQty,
						FieldNumbers.TdOpeningQty,
						FieldNumbers.TotalPnL,
						FieldNumbers.TDUsableQty,
						FieldNumbers.TDOpenAvgPrice,
						FieldNumbers.TDCloseAvgPrice,
						FieldNumbers.FIFOCost,
						FieldNumbers.LastModifyTime,
					}    
				);
			}
		}
	}

    /// <summary>
    /// Rows carry the group's tag, not a tag of their own.
    /// </summary>
    public FuturePositionGroupItem() : base(FuturePositionGroup.TAGNUM){}

    /// <summary>
    /// Returns a new, empty row to the base class.
    /// </summary>
    protected override object NewObject()
    {
        return new FuturePositionGroupItem();
    }

    // 用户ID
    [DataMember(EmitDefaultValue = false, Order = 0)]
    public StringField AcctID
    {
        // Slot 0 holds the first entry of the tag list, AcctID.
        get { return (StringField)StaticFields[0]; }
        set { SetStaticFieldValue(0, value);}
    }
    // 交易所ID
    [DataMember(EmitDefaultValue = false, Order = 1)]
    public CharField ExchID
    {
        get { return (CharField)StaticFields[1]; }
        set { SetStaticFieldValue(1, value);}
    }
    // 证券ID
    [DataMember(EmitDefaultValue = false, Order = 2)]
    public StringField StkID
    {
        get { return (StringField)StaticFields[2]; }
        set { SetStaticFieldValue(2, value);}
    }
    // 股东账号
    [DataMember(EmitDefaultValue = false, Order = 3)]
    public StringField RegID
    {
        // RegID sits in slot 3 here but in slot 1 in the futures-option row, so slot numbers
        // cannot be copied between the two row types.
        get { return (StringField)StaticFields[3]; }
        set { SetStaticFieldValue(3, value);}
    }
    // 买卖标志
    [DataMember(EmitDefaultValue = false, Order = 4)]
    public CharField BSType
    {
        get { return (CharField)StaticFields[4]; }
        set { SetStaticFieldValue(4, value);}
    }
    // 投保标志
    [DataMember(EmitDefaultValue = false, Order = 5)]
    public StringField F_hedgeFlag
    {
        get { return (StringField)StaticFields[5]; }
        set { SetStaticFieldValue(5, value);}
    }
    // 证券名称
    [DataMember(EmitDefaultValue = false, Order = 6)]
    public StringField StkName
    {
        get { return (StringField)StaticFields[6]; }
        set { SetStaticFieldValue(6, value);}
    }
    // 昨日持仓成本
    [DataMember(EmitDefaultValue = false, Order = 7)]
    public DoubleField PreviousCostAmt
    {
        // PreviousCostAmt comes before PreviousQty in this row, which is the reverse of the
        // futures-option row, where PreviousQty is slot 7 and PreviousCostAmt slot 17.
        get { return (DoubleField)StaticFields[7]; }
        set { SetStaticFieldValue(7, value);}
    }
    // 昨日持仓量
    [DataMember(EmitDefaultValue = false, Order = 8)]
    public Int64Field PreviousQty
    {
        get { return (Int64Field)StaticFields[8]; }
        set { SetStaticFieldValue(8, value);}
    }
    // 昨日平仓冻结数量
    [DataMember(EmitDefaultValue = false, Order = 9)]
    public Int64Field YDCloseFrozenQty
    {
        get { return (Int64Field)StaticFields[9]; }
        set { SetStaticFieldValue(9, value);}
    }
    // 保证金占用
    [DataMember(EmitDefaultValue = false, Order = 10)]
    public DoubleField MarginUsedAmt
    {
        // MarginUsedAmt is slot 10 here, directly after the yesterday quantities; the
        // futures-option row keeps it at slot 21.
        get { return (DoubleField)StaticFields[10]; }
        set { SetStaticFieldValue(10, value);}
    }
    // 今日持仓
    [DataMember(EmitDefaultValue = false, Order = 11)]
    public Int64Field CurrentQty
    {
        get { return (Int64Field)StaticFields[11]; }
        set { SetStaticFieldValue(11 , value);}
    }
    // 昨日持仓可平数量
    [DataMember(EmitDefaultValue = false, Order = 12)]
    public Int64Field YDUsableQty
    {
        // YDUsableQty and TDUsableQty (slot 22) split the usable quantity into yesterday and
        // today, where the futures-option row has a single UsableQty.
        get { return (Int64Field)StaticFields[12]; }
        set { SetStaticFieldValue(12 , value);}
    }
    // 今日平仓冻结数量
    [DataMember(EmitDefaultValue = false, Order = 13)]
    public Int64Field TDCloseFrozenQty
    {
        get { return (Int64Field)StaticFields[13]; }
        set { SetStaticFieldValue(13 , value);}
    }
    // 日内总平仓金额
    [DataMember(EmitDefaultValue = false, Order = 14)]
    public DoubleField TDTotalCloseAmt
    {
        get { return (DoubleField)StaticFields[14]; }
        set { SetStaticFieldValue(14 , value);}
    }
    // 日内总平仓费用
    [DataMember(EmitDefaultValue = false, Order = 15)]
    public DoubleField TDTotalCloseFee
    {
        get { return (DoubleField)StaticFields[15]; }
        set { SetStaticFieldValue(15 , value);}
    }
    // 日内总平仓量
    [DataMember(EmitDefaultValue = false, Order = 16)]
    public Int64Field TDTotalCloseQty
    {
        get { return (Int64Field)StaticFields[16]; }
        set { SetStaticFieldValue(16 , value);}
    }
    // 日内总开仓金额
    [DataMember(EmitDefaultValue = false, Order = 17)]
    public DoubleField TDTotalOpenAmt
    {
        get { return (DoubleField)StaticFields[17]; }
        set { SetStaticFieldValue(17 , value);}
    }
    // 日内总开仓费用
    [DataMember(EmitDefaultValue = false, Order = 18)]
    public DoubleField TDTotalOpenFee
    {
        get { return (DoubleField)StaticFields[18]; }
        set { SetStaticFieldValue(18, value);}
    }
    // 日内总开仓量
    [DataMember(EmitDefaultValue = false, Order = 19)]
    public Int64Field TDTotalOpenQty
    {
        get { return (Int64Field)StaticFields[19]; }
        set { SetStaticFieldValue(19 , value);}
    }
    // 今日开仓持仓量
    [DataMember(EmitDefaultValue = false, Order = 20)]
    public Int64Field TdOpeningQty
    {
        // TdOpeningQty is a separate slot from TDTotalOpenQty (slot 19); each must be set on its
        // own.
        get { return (Int64Field)StaticFields[20]; }
        set { SetStaticFieldValue(20 , value);}
    }
    // 总损益
    [DataMember(EmitDefaultValue = false, Order = 21)]
    public DoubleField TotalPnL
    {
        get { return (DoubleField)StaticFields[21]; }
        set { SetStaticFieldValue(21, value);}
    }
    // 日内总可平张数
    [DataMember(EmitDefaultValue = false, Order = 22)]
    public Int64Field TDUsableQty
    {
        get { return (Int64Field)StaticFields[22]; }
        set { SetStaticFieldValue(22, value);}
    }
    // 开仓均价
    [DataMember(EmitDefaultValue = false, Order = 23)]
    public DoubleField TDOpenAvgPrice
    {
        get { return (DoubleField)StaticFields[23]; }
        set { SetStaticFieldValue(23, value);}
    }
    // 平仓均价
    [DataMember(EmitDefaultValue = false, Order = 24)]
    public DoubleField TDCloseAvgPrice
    {
        get { return (DoubleField)StaticFields[24]; }
        set { SetStaticFieldValue(24, value);}
    }
    // FIFO成本
    [DataMember(EmitDefaultValue = false, Order = 25)]
    public DoubleField FIFOCost
    {
        // FIFOCost is only in this row type; the futures-option row has no slot for it.
        get { return (DoubleField)StaticFields[25]; }
        set { SetStaticFieldValue(25, value);}
    }
    // 最后修改时间
    [DataMember(EmitDefaultValue = false, Order = 26)]
    public Int64Field LastModifyTime
    {
        // Slot 26 is the last entry of the 27-tag list; a new field would take slot 27 and must be
        // added at the end of the list as well.
        get { return (Int64Field)StaticFields[26]; }
        set { SetStaticFieldValue(26, value);}
    }
    }
}

/// <summary>
/// Repeating group of futures-option position rows, tagged with the OptionFutPositionGroup field
/// number and filled with OptionFutPositionGroupItem rows.
/// </summary>
[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
public sealed class OptionFutPositionGroup :  Group<OptionFutPositionGroup.OptionFutPositionGroupItem> 
{ 
    /// <summary>
    /// Shared by this group and its rows through the item constructor.
    /// </summary>
    public static readonly Tag TAGNUM = (Tag)FieldNumbers.OptionFutPositionGroup;
    public OptionFutPositionGroup() : base(TAGNUM){}
    protected override object NewObject()
    {
        return new OptionFutPositionGroup();
    }
    /// <summary>
    /// As with the futures group, this static instance forces the row type's static constructor to
    /// run when the group type is set up.
    /// </summary>
    static OptionFutPositionGroupItem item = new OptionFutPositionGroupItem();

    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class OptionFutPositionGroupItem : GroupItem<OptionFutPositionGroupItem>
    {
	static OptionFutPositionGroupItem()
	{
		lock(FieldTagNums.SyncRoot)
		{	
			if(FieldTagNums.Count == 0)
			{
				// The list has 24 entries for slots 0 to 23. Its order differs from the futures
				// row, for example RegID is second and the cost and price fields come near the
				// end.
				FieldTagNums.AddRange
				(
					new List<ushort> { 
						FieldNumbers.AcctID,
						FieldNumbers.RegID,
						FieldNumbers.ExchID,
						FieldNumbers.StkID,
						FieldNumbers.BSType,
						FieldNumbers.F_hedgeFlag,
						FieldNumbers.StkName,
						FieldNumbers.PreviousQty,
						FieldNumbers.CurrentQty,
						FieldNumbers.UsableQty,
						FieldNumbers.TDCloseFrozenQty,
						FieldNumbers.TDTotalOpenQty,
						FieldNumbers.TDTotalCloseQty,
						FieldNumbers.TDTotalOpenAmt,
						FieldNumbers.TDTotalCloseAmt,
						FieldNumbers.TDTotalOpenFee,
						FieldNumbers.TDTotalCloseFee,
						FieldNumbers.PreviousCostAmt,
						FieldNumbers.PostCostAmt,
						FieldNumbers.SettlementPrice,
						FieldNumbers.PrevSettlementPrice,
						FieldNumbers.MarginUsedAmt,
						FieldNumbers.TotalPnL,
						FieldNumbers.LastModifyTime,
					}    
				);
			}
		}
	}

    /// <summary>
    /// Rows are tagged with the futures-option group's tag.
    /// </summary>
    public OptionFutPositionGroupItem() : base(OptionFutPositionGroup.TAGNUM){}

    protected override object NewObject()
    {
        return new OptionFutPositionGroupItem();
    }

    // 用户ID
    [DataMember(EmitDefaultValue = false, Order = 0)]
    public StringField AcctID
    {
        get { return (StringField)StaticFields[0]; }
        set { SetStaticFieldValue(0, value);}
    }
    // 股东账号
    [DataMember(EmitDefaultValue = false, Order = 1)]
    public StringField RegID
    {
        // Slot 1 here, unlike slot 3 for RegID in the futures row.
        get { return (StringField)StaticFields[1]; }
        set { SetStaticFieldValue(1, value);}
    }
    // 交易所ID
    [DataMember(EmitDefaultValue = false, Order = 2)]
    public CharField ExchID
    {
        get { return (CharField)StaticFields[2]; }
        set { SetStaticFieldValue(2, value);}
    }
    // 证券ID
    [DataMember(EmitDefaultValue = false, Order = 3)]
    public StringField StkID
    {
        get { return (StringField)StaticFields[3]; }
        set { SetStaticFieldValue(3, value);}
    }
    // 买卖标志
    [DataMember(EmitDefaultValue = false, Order = 4)]
    public CharField BSType
    {
        get { return (CharField)StaticFields[4]; }
        set { SetStaticFieldValue(4, value);}
    }
    // 投保标志
    [DataMember(EmitDefaultValue = false, Order = 5)]
    public StringField F_hedgeFlag
    {
        get { return (StringField)StaticFields[5]; }
        set { SetStaticFieldValue(5, value);}
    }
    // 证券名称
    [DataMember(EmitDefaultValue = false, Order = 6)]
    public StringField StkName
    {
        get { return (StringField)StaticFields[6]; }
        set { SetStaticFieldValue(6, value);}
    }
    // 昨日持仓
    [DataMember(EmitDefaultValue = false, Order = 7)]
    public Int64Field PreviousQty
    {
        get { return (Int64Field)StaticFields[7]; }
        set { SetStaticFieldValue(7, value);}
    }
    // 今日持仓
    [DataMember(EmitDefaultValue = false, Order = 8)]
    public Int64Field CurrentQty
    {
        get { return (Int64Field)StaticFields[8]; }
        set { SetStaticFieldValue(8, value);}
    }
    // 可用数量
    [DataMember(EmitDefaultValue = false, Order = 9)]
    public Int64Field UsableQty
    {
        // One usable quantity in slot 9, not split into yesterday and today as in the futures row.
        get { return (Int64Field)StaticFields[9]; }
        set { SetStaticFieldValue(9, value);}
    }
    // 平仓冻结数量
    [DataMember(EmitDefaultValue = false, Order = 10)]
    public Int64Field TDCloseFrozenQty
    {
        get { return (Int64Field)StaticFields[10]; }
        set { SetStaticFieldValue(10, value);}
    }
    // 当日开仓量
    [DataMember(EmitDefaultValue = false, Order = 11)]
    public Int64Field TDTotalOpenQty
    {
        get { return (Int64Field)StaticFields[11]; }
        set { SetStaticFieldValue(11, value);}
    }
    // 当日平仓量
    [DataMember(EmitDefaultValue = false, Order = 12)]
    public Int64Field TDTotalCloseQty
    {
        get { return (Int64Field)StaticFields[12]; }
        set { SetStaticFieldValue(12, value);}
    }
    // 当日开仓金额
    [DataMember(EmitDefaultValue = false, Order = 13)]
    public DoubleField TDTotalOpenAmt
    {
        get { return (DoubleField)StaticFields[13]; }
        set { SetStaticFieldValue(13, value);}
    }
    // 当日平仓金额
    [DataMember(EmitDefaultValue = false, Order = 14)]
    public DoubleField TDTotalCloseAmt
    {
        get { return (DoubleField)StaticFields[14]; }
        set { SetStaticFieldValue(14, value);}
    }
    // 当日开仓费用
    [DataMember(EmitDefaultValue = false, Order = 15)]
    public DoubleField TDTotalOpenFee
    {
        get { return (DoubleField)StaticFields[15]; }
        set { SetStaticFieldValue(15, value);}
    }
    // 当日平仓费用
    [DataMember(EmitDefaultValue = false, Order = 16)]
    public DoubleField TDTotalCloseFee
    {
        get { return (DoubleField)StaticFields[16]; }
        set { SetStaticFieldValue(16, value);}
    }
    // 昨日持仓成本
    [DataMember(EmitDefaultValue = false, Order = 17)]
    public DoubleField PreviousCostAmt
    {
        get { return (DoubleField)StaticFields[17]; }
        set { SetStaticFieldValue(17, value);}
    }
    // 成本
    [DataMember(EmitDefaultValue = false, Order = 18)]
    public DoubleField PostCostAmt
    {
        // PostCostAmt, SettlementPrice and PrevSettlementPrice (slots 18 to 20) exist only in this
        // row type.
        get { return (DoubleField)StaticFields[18]; }
        set { SetStaticFieldValue(18, value);}
    }
    // 结算价
    [DataMember(EmitDefaultValue = false, Order = 19)]
    public DoubleField SettlementPrice
    {
        get { return (DoubleField)StaticFields[19]; }
        set { SetStaticFieldValue(19, value);}
    }
    // 昨结算价
    [DataMember(EmitDefaultValue = false, Order = 20)]
    public DoubleField PrevSettlementPrice
    {
        get { return (DoubleField)StaticFields[20]; }
        set { SetStaticFieldValue(20, value);}
    }
    // 保证金占用
    [DataMember(EmitDefaultValue = false, Order = 21)]
    public DoubleField MarginUsedAmt
    {
        get { return (DoubleField)StaticFields[21]; }
        set { SetStaticFieldValue(21, value);}
    }
    // 总损益
    [DataMember(EmitDefaultValue = false, Order = 22)]
    public DoubleField TotalPnL
    {
        get { return (DoubleField)StaticFields[22]; }
        set { SetStaticFieldValue(22, value);}
    }
    // 最后修改时间
    [DataMember(EmitDefaultValue = false, Order = 23)]
    public Int64Field LastModifyTime
    {
        get { return (Int64Field)StaticFields[23]; }
        // Slot 23 is the last of the 24 tags registered above.
        set { SetStaticFieldValue(23, value);}
    }
    }
}

}
}
