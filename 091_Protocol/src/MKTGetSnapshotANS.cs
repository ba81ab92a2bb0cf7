/*
 * Defines the answer message with code 80078, which carries market snapshot rows through three
 * nested types: the message, a repeating group, and one row type for the group's entries. Static
 * constructors fill each type's tag list once, under a lock on that list. A tag's position in its
 * list is the StaticFields slot its property reads and writes. Each row exposes 81 typed fields:
 * last trade and session totals, ten bid and ask price and quantity levels, error code and
 * message, and a few per-market values. A second list marks 50 of those tags as required.
 */
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// Top-level answer message, tied to wire code MSGCODE through its constructor; its body holds
    /// a single repeating group of snapshot rows, reached through SnapshotDetailGroup at field slot
    /// 5. The DataContract namespace and the DataMember Order values on its members decide how the
    /// data-contract serializer names and orders them. Changing either changes the serialized form
    /// that other readers of this contract receive.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class MKTGetSnapshotANS : BusinessMessage<MKTGetSnapshotANS>
    {

         /// <summary>
         /// Message code 80078 for this answer type. The new modifier hides the MSGCODE inherited
         /// from the base, so code holding a reference typed as the base sees the base constant,
         /// while this class and its constructor use 80078. Because it is a const, its value is
         /// compiled into every caller that names it, so changing it means rebuilding those callers
         /// as well.
         /// </summary>
         public new const uint                    MSGCODE = 80078U;
         
         /// <summary>
         /// The runtime runs this once, before the first instance is created or any static member
         /// is used, so the tag list is complete before the base constructor runs for the first
         /// message. It registers the base message's tags and then the snapshot group tag. Order
         /// matters because fields are addressed by slot, and SnapshotDetailGroup reads the fixed
         /// slot 5, so anything that changes what sits ahead of the group tag must keep that slot
         /// in step.
         /// </summary>
         static MKTGetSnapshotANS()
         {
             // List<T> exposes SyncRoot only through the non-generic ICollection interface, hence
             // the cast. Holding this lock turns the empty check and both AddRange calls into one
             // step for every thread that locks the same object. Without it, two threads could
             // both see an empty list and each append the full set, leaving every tag listed
             // twice.
             lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
             {
                 // Fills the list only while it is empty. If it already holds anything, whether
                 // from an earlier run or filled elsewhere, nothing is added, so the list never
                 // gains a second copy of these tags. For example, with ten tags already present
                 // the count is ten, the branch is skipped, and the list stays at ten.
                 if (FieldTagNums.Count == 0)
                 {
                     // Base message tags go first so that their positions, and therefore their
                     // StaticFields slots, come ahead of the body field. The group tag added next
                     // lands directly after the last of them.
                     FieldTagNums.AddRange(GetBaseFieldTags());
                     // The message's only body field is the snapshot group. It is registered by
                     // the same FieldNumbers.SnapshotDetail value that the nested group casts into
                     // its TAGNUM, so the group object and its slot in the message refer to one
                     // tag.
                     FieldTagNums.AddRange(new List<ushort>() {FieldNumbers.SnapshotDetail
});
                 }
             }
         }

         /// <summary>
         /// Creates an answer stamped with MSGCODE by passing 80078 to the base. The snapshot group
         /// slot holds whatever the base puts there until SnapshotDetailGroup is assigned. Because
         /// the static constructor has already run by this point, the base sees a filled tag list.
         /// </summary>
         public MKTGetSnapshotANS()
             : base(MSGCODE)
         { }
         
         /// <summary>
         /// Factory override that hands the generic base a new object of this exact type. It builds
         /// through the public constructor, so the result carries MSGCODE and none of this
         /// instance's field values; it is a fresh message, not a copy.
         /// </summary>
         protected override object NewObject()
         {
             // Returned as object, so a caller must cast it back to MKTGetSnapshotANS to reach the
             // typed properties.
             return new MKTGetSnapshotANS();
         }

         
         /// <summary>
         /// MKTGetSnapshotANS.SanpshotDetail
         /// </summary>
         [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
         public MKTGetSnapshotANS.SnapshotDetail SnapshotDetailGroup { get { return (MKTGetSnapshotANS.SnapshotDetail)this.StaticFields[5]; } set { StaticFields[5] = value;  } }
         
         #region MKTGetSnapshotANS.SanpshotDetail
         /// <summary>
         /// MKTGetSnapshotANS.SanpshotDetail
         /// </summary>
         [System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
         public sealed  class SnapshotDetail : Group<SnapshotDetail.SnapshotDetailItem>
         {
             /// <summary>
             /// Creates an empty group keyed by TAGNUM. Reading TAGNUM forces this class's static
             /// field initializers to run first. That also constructs the static item, which runs
             /// SnapshotDetailItem's static constructor, so by the time the first group exists the
             /// row tag lists are filled.
             /// </summary>
             public SnapshotDetail()
             : base(TAGNUM)
             { }

             /// <summary>
             /// Like the message's override, it hands back a fresh SnapshotDetail built through the
             /// constructor. The new group shares TAGNUM but holds none of this group's entries.
             /// </summary>
             protected override object NewObject()
             {
                 // Returned as object; the caller casts it back to SnapshotDetail.
                 return new SnapshotDetail();
             }

             /// <summary>
             /// Tag of the repeating group, converted once from FieldNumbers.SnapshotDetail, the
             /// same number the message registers for its body slot. The group constructor and
             /// every row constructor pass it to their base, so group and rows share one tag. It
             /// must stay declared above the static item below, because static field initializers
             /// run in the order they are written.
             /// </summary>
             public static readonly Tag TAGNUM = (Tag)FieldNumbers.SnapshotDetail;
             /// <summary>
             /// Static row built while the group's static fields initialize. Building it first runs
             /// SnapshotDetailItem's static constructor, which fills the row tag lists; the row
             /// constructor then reads SnapshotDetail.TAGNUM. Since TAGNUM is declared above, it
             /// already holds the group tag at that moment. If this line moved above TAGNUM, the
             /// row would be built while TAGNUM still held its default value.
             /// </summary>
             private static SnapshotDetailItem item = new SnapshotDetailItem();
         
             #region SnapshotDetailItem
         
             /// <summary>
             /// One snapshot row in the group. Each of its 81 properties uses one number for both
             /// its StaticFields index and its DataMember Order, running from QuotationSource at 0
             /// to TradingPhaseStatus at 80. That number matches the property's tag position in the
             /// list built below, so serializer order and slot layout follow the same sequence.
             /// </summary>
             [System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
             public sealed  class SnapshotDetailItem : GroupItem<SnapshotDetailItem>
             {
                /// <summary>
                /// Runs once, before the first row is created or a static member is used, and
                /// prepares two lists: the ordered set of every tag a row can carry, and the subset
                /// marked as required. Both are built inside one lock, so a thread that takes the
                /// same lock never sees the tag list filled while the required list is still empty.
                /// </summary>
                static SnapshotDetailItem()
                 {
                     // Same SyncRoot pattern as the message: the cast reaches the ICollection
                     // SyncRoot of this class's tag list. The empty check, the fill and the
                     // required-list setup all happen under it as one step for threads that lock
                     // the same object.
                     lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
                     {
                     // Adds the tags only when the list is empty, so a repeat run, or a list
                     // already filled elsewhere, leaves it unchanged instead of doubling all 81
                     // entries.
                     if(FieldTagNums.Count == 0)
                     {
                         // The order of this list is the slot layout of a row: a tag's zero-based
                         // position is the StaticFields index its property uses. For example,
                         // StkID sits third, at position 2, and the StkID property reads
                         // StaticFields[2]; BuyPrice1 is at 34 and SellQty10 at 73. Inserting,
                         // removing or reordering a tag shifts the index of every tag after it, so
                         // the matching properties and their Order values must change with it.
                         FieldTagNums.AddRange(new List<ushort>(){FieldNumbers.QuotationSource
, FieldNumbers.SnapshotFlag
, FieldNumbers.StkID
, FieldNumbers.OccurTime
, FieldNumbers.KnockTime
, FieldNumbers.ExchID
, FieldNumbers.KnockPrice
, FieldNumbers.knockAvgPrice
, FieldNumbers.KnockQty
, FieldNumbers.DiffPrice
, FieldNumbers.DiffRate
, FieldNumbers.IOPV
, FieldNumbers.TotalBuyQty
, FieldNumbers.BuyAvgPrice
, FieldNumbers.TotalSellQty
, FieldNumbers.SellAvgPrice
, FieldNumbers.TradesCount
, FieldNumbers.ExchTotalKnockQty
, FieldNumbers.KnockAmt
, FieldNumbers.ExchTotalKnockAmt
, FieldNumbers.TotalBuyDiffQty
, FieldNumbers.TotalSellDiffQty
, FieldNumbers.BuyPrice
, FieldNumbers.SellPrice
, FieldNumbers.VolumeDiff
, FieldNumbers.InnerVolume
, FieldNumbers.OuterVolume
, FieldNumbers.NotDefineVolume
, FieldNumbers.TradeProperties
, FieldNumbers.VolumeRate
, FieldNumbers.HighPrice
, FieldNumbers.Lowprice
, FieldNumbers.SequenceNo
, FieldNumbers.TickSequenceNo
, FieldNumbers.BuyPrice1
, FieldNumbers.BuyPrice2
, FieldNumbers.BuyPrice3
, FieldNumbers.BuyPrice4
, FieldNumbers.BuyPrice5
, FieldNumbers.BuyPrice6
, FieldNumbers.BuyPrice7
, FieldNumbers.BuyPrice8
, FieldNumbers.BuyPrice9
, FieldNumbers.BuyPrice10
, FieldNumbers.SellPrice1
, FieldNumbers.SellPrice2
, FieldNumbers.SellPrice3
, FieldNumbers.SellPrice4
, FieldNumbers.SellPrice5
, FieldNumbers.SellPrice6
, FieldNumbers.SellPrice7
, FieldNumbers.SellPrice8
, FieldNumbers.SellPrice9
, FieldNumbers.SellPrice10
, FieldNumbers.BuyQty1
, FieldNumbers.BuyQty2
, FieldNumbers.BuyQty3
, FieldNumbers.BuyQty4
, FieldNumbers.BuyQty5
, FieldNumbers.BuyQty6
, FieldNumbers.BuyQty7
, FieldNumbers.BuyQty8
, FieldNumbers.BuyQty9
, FieldNumbers.BuyQty10
, FieldNumbers.SellQty1
, FieldNumbers.SellQty2
, FieldNumbers.SellQty3
, FieldNumbers.SellQty4
, FieldNumbers.SellQty5
, FieldNumbers.SellQty6
, FieldNumbers.SellQty7
, FieldNumbers.SellQty8
, FieldNumbers.SellQty9
, FieldNumbers.SellQty10
, FieldNumbers.ErrCode
, FieldNumbers.ErrMsg
, FieldNumbers.OpenPosition
, FieldNumbers.PositDiff
, FieldNumbers.BuyAutoCostPrice
, FieldNumbers.SellAutoCostPrice
, FieldNumbers.TradingPhaseStatus
});
                     }

                     // Reading Count requires StaticRequireFieldTagNums to already hold a list
                     // when this constructor runs. The check leaves a required list that already
                     // has entries as it is, so the list below is assigned only the first time,
                     // still under the same lock as the tag list.
                     if (StaticRequireFieldTagNums.Count == 0)
                     {
                         // Names 50 of the 81 tags as required: StkID through TickSequenceNo, plus
                         // only the first five bid and ask price and quantity levels.
                         // QuotationSource, SnapshotFlag, OccurTime, IOPV, levels six to ten,
                         // ErrCode, ErrMsg, OpenPosition, PositDiff, BuyAutoCostPrice,
                         // SellAutoCostPrice and TradingPhaseStatus stay optional. The field is
                         // pointed at a new list instead of being filled in place, so any
                         // reference already taken to the old empty list still sees it empty.
                         StaticRequireFieldTagNums = new List<ushort>()
                         {
                             FieldNumbers.StkID
, FieldNumbers.KnockTime
, FieldNumbers.ExchID
, FieldNumbers.KnockPrice
, FieldNumbers.knockAvgPrice
, FieldNumbers.KnockQty
, FieldNumbers.DiffPrice
, FieldNumbers.DiffRate
, FieldNumbers.TotalBuyQty
, FieldNumbers.BuyAvgPrice
, FieldNumbers.TotalSellQty
, FieldNumbers.SellAvgPrice
, FieldNumbers.TradesCount
, FieldNumbers.ExchTotalKnockQty
, FieldNumbers.KnockAmt
, FieldNumbers.ExchTotalKnockAmt
, FieldNumbers.TotalBuyDiffQty
, FieldNumbers.TotalSellDiffQty
, FieldNumbers.BuyPrice
, FieldNumbers.SellPrice
, FieldNumbers.VolumeDiff
, FieldNumbers.InnerVolume
, FieldNumbers.OuterVolume
, FieldNumbers.NotDefineVolume
, FieldNumbers.TradeProperties
, FieldNumbers.VolumeRate
, FieldNumbers.HighPrice
, FieldNumbers.Lowprice
, FieldNumbers.SequenceNo
, FieldNumbers.TickSequenceNo
, FieldNumbers.BuyPrice1
, FieldNumbers.BuyPrice2
, FieldNumbers.BuyPrice3
, FieldNumbers.BuyPrice4
, FieldNumbers.BuyPrice5
, FieldNumbers.SellPrice1
, FieldNumbers.SellPrice2
, FieldNumbers.SellPrice3
, FieldNumbers.SellPrice4
, FieldNumbers.SellPrice5
, FieldNumbers.BuyQty1
, FieldNumbers.BuyQty2
, FieldNumbers.BuyQty3
, FieldNumbers.BuyQty4
, FieldNumbers.BuyQty5
, FieldNumbers.SellQty1
, FieldNumbers.SellQty2
, FieldNumbers.SellQty3
, FieldNumbers.SellQty4
, FieldNumbers.SellQty5
                         };
                     }
                     }
                 }

                 /// <summary>
                 /// Creates an empty row tagged with the group's TAGNUM, the same tag the group
                 /// itself carries. This class's static constructor has run before this point, so
                 /// the tag lists are ready. Reading SnapshotDetail.TAGNUM also initializes the
                 /// group's statics if that has not happened yet, which builds the group's static
                 /// row through this same constructor.
                 /// </summary>
                 public SnapshotDetailItem()
                 : base(SnapshotDetail.TAGNUM)
                 { }

                 /// <summary>
                 /// Factory override for rows: returns a new SnapshotDetailItem built through the
                 /// constructor, so it carries TAGNUM and none of this row's field values.
                 /// </summary>
                 protected override object NewObject()
                 {
                     // Returned as object; the caller casts it back to SnapshotDetailItem to reach
                     // the typed fields.
                     return new SnapshotDetailItem();
                 }
             
                 
                 /// <summary>
                 /// 行情数据源（Tag5262）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 0)]
                 public  QUABETRO.StringField QuotationSource { get { return (QUABETRO.StringField)this.StaticFields[0]; } set { SetStaticFieldValue(0, value); } }
                 
                 /// <summary>
                 /// 快照类型（Tag5406）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 1)]
                 public  QUABETRO.StringField SnapshotFlag { get { return (QUABETRO.StringField)this.StaticFields[1]; } set { SetStaticFieldValue(1, value); } }
                 
                 /// <summary>
                 /// 证券代码（Tag65228）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 2)]
                 public  QUABETRO.StringField StkID { get { return (QUABETRO.StringField)this.StaticFields[2]; } set { SetStaticFieldValue(2, value); } }
                 
                 /// <summary>
                 /// 委托进入交易主机时间（Tag60）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 3)]
                 public  QUABETRO.Int64Field OccurTime { get { return (QUABETRO.Int64Field)this.StaticFields[3]; } set { SetStaticFieldValue(3, value); } }
                 
                 /// <summary>
                 /// 成交单文件中的成交时间（Tag5410）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 4)]
                 public  QUABETRO.Int64Field KnockTime { get { return (QUABETRO.Int64Field)this.StaticFields[4]; } set { SetStaticFieldValue(4, value); } }
                 
                 /// <summary>
                 /// 交易市场代码 (大写字母)（Tag5015）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
                 public  QUABETRO.CharField ExchID { get { return (QUABETRO.CharField)this.StaticFields[5]; } set { SetStaticFieldValue(5, value); } }
                 
                 /// <summary>
                 /// 最近成交价（Tag8）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 6)]
                 public  QUABETRO.DoubleField KnockPrice { get { return (QUABETRO.DoubleField)this.StaticFields[6]; } set { SetStaticFieldValue(6, value); } }
                 
                 /// <summary>
                 /// 成交均价（Tag15316）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 7)]
                 public  QUABETRO.DoubleField knockAvgPrice { get { return (QUABETRO.DoubleField)this.StaticFields[7]; } set { SetStaticFieldValue(7, value); } }
                 
                 /// <summary>
                 /// 最近成交量（Tag5194）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 8)]
                 public  QUABETRO.Int64Field KnockQty { get { return (QUABETRO.Int64Field)this.StaticFields[8]; } set { SetStaticFieldValue(8, value); } }
                 
                 /// <summary>
                 /// 现手成交价格（Tag5195）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 9)]
                 public  QUABETRO.DoubleField DiffPrice { get { return (QUABETRO.DoubleField)this.StaticFields[9]; } set { SetStaticFieldValue(9, value); } }
                 
                 /// <summary>
                 /// 涨跌比例（Tag5196）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 10)]
                 public  QUABETRO.DoubleField DiffRate { get { return (QUABETRO.DoubleField)this.StaticFields[10]; } set { SetStaticFieldValue(10, value); } }
                 
                 /// <summary>
                 /// IOPV净值（Tag24136）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 11)]
                 public  QUABETRO.DoubleField IOPV { get { return (QUABETRO.DoubleField)this.StaticFields[11]; } set { SetStaticFieldValue(11, value); } }
                 
                 /// <summary>
                 /// 委托买入总量（Tag30079）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 12)]
                 public  QUABETRO.Int64Field TotalBuyQty { get { return (QUABETRO.Int64Field)this.StaticFields[12]; } set { SetStaticFieldValue(12, value); } }
                 
                 /// <summary>
                 /// 加权平均委买价（Tag30081）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 13)]
                 public  QUABETRO.DoubleField BuyAvgPrice { get { return (QUABETRO.DoubleField)this.StaticFields[13]; } set { SetStaticFieldValue(13, value); } }
                 
                 /// <summary>
                 /// 委托卖出总量（Tag30080）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 14)]
                 public  QUABETRO.Int64Field TotalSellQty { get { return (QUABETRO.Int64Field)this.StaticFields[14]; } set { SetStaticFieldValue(14, value); } }
                 
                 /// <summary>
                 /// 加权平均委卖价（Tag30082）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 15)]
                 public  QUABETRO.DoubleField SellAvgPrice { get { return (QUABETRO.DoubleField)this.StaticFields[15]; } set { SetStaticFieldValue(15, value); } }
                 
                 /// <summary>
                 /// 成交笔数（Tag5235）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 16)]
                 public  QUABETRO.Int32Field TradesCount { get { return (QUABETRO.Int32Field)this.StaticFields[16]; } set { SetStaticFieldValue(16, value); } }
                 
                 /// <summary>
                 /// 成交总量（Tag5032）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 17)]
                 public  QUABETRO.Int64Field ExchTotalKnockQty { get { return (QUABETRO.Int64Field)this.StaticFields[17]; } set { SetStaticFieldValue(17, value); } }
                 
                 /// <summary>
                 /// 成交金额（Tag5197）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 18)]
                 public  QUABETRO.DoubleField KnockAmt { get { return (QUABETRO.DoubleField)this.StaticFields[18]; } set { SetStaticFieldValue(18, value); } }
                 
                 /// <summary>
                 /// 成交总金额（Tag5034）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 19)]
                 public  QUABETRO.DoubleField ExchTotalKnockAmt { get { return (QUABETRO.DoubleField)this.StaticFields[19]; } set { SetStaticFieldValue(19, value); } }
                 
                 /// <summary>
                 /// 买入委托成交量（Tag7980）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 20)]
                 public  QUABETRO.Int64Field TotalBuyDiffQty { get { return (QUABETRO.Int64Field)this.StaticFields[20]; } set { SetStaticFieldValue(20, value); } }
                 
                 /// <summary>
                 /// 卖出委托成交量（Tag7981）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 21)]
                 public  QUABETRO.Int64Field TotalSellDiffQty { get { return (QUABETRO.Int64Field)this.StaticFields[21]; } set { SetStaticFieldValue(21, value); } }
                 
                 /// <summary>
                 /// 委托买入加权平均价（Tag5035）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 22)]
                 public  QUABETRO.DoubleField BuyPrice { get { return (QUABETRO.DoubleField)this.StaticFields[22]; } set { SetStaticFieldValue(22, value); } }
                 
                 /// <summary>
                 /// 委托卖出加权平均价（Tag5036）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 23)]
                 public  QUABETRO.DoubleField SellPrice { get { return (QUABETRO.DoubleField)this.StaticFields[23]; } set { SetStaticFieldValue(23, value); } }
                 
                 /// <summary>
                 /// 委买卖总委差量（Tag5207）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 24)]
                 public  QUABETRO.Int64Field VolumeDiff { get { return (QUABETRO.Int64Field)this.StaticFields[24]; } set { SetStaticFieldValue(24, value); } }
                 
                 /// <summary>
                 /// 内盘（Tag5201）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 25)]
                 public  QUABETRO.Int64Field InnerVolume { get { return (QUABETRO.Int64Field)this.StaticFields[25]; } set { SetStaticFieldValue(25, value); } }
                 
                 /// <summary>
                 /// 外盘（Tag5202）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 26)]
                 public  QUABETRO.Int64Field OuterVolume { get { return (QUABETRO.Int64Field)this.StaticFields[26]; } set { SetStaticFieldValue(26, value); } }
                 
                 /// <summary>
                 /// 无定义内外盘（Tag5205）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 27)]
                 public  QUABETRO.Int64Field NotDefineVolume { get { return (QUABETRO.Int64Field)this.StaticFields[27]; } set { SetStaticFieldValue(27, value); } }
                 
                 /// <summary>
                 /// 集合竞价标识（Tag5210）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 28)]
                 public  QUABETRO.StringField TradeProperties { get { return (QUABETRO.StringField)this.StaticFields[28]; } set { SetStaticFieldValue(28, value); } }
                 
                 /// <summary>
                 /// 量比（tag7984）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 29)]
                 public  QUABETRO.DoubleField VolumeRate { get { return (QUABETRO.DoubleField)this.StaticFields[29]; } set { SetStaticFieldValue(29, value); } }
                 
                 /// <summary>
                 /// 最高价（tag5212）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 30)]
                 public  QUABETRO.DoubleField HighPrice { get { return (QUABETRO.DoubleField)this.StaticFields[30]; } set { SetStaticFieldValue(30, value); } }
                 
                 /// <summary>
                 /// 最低价（tag5213）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 31)]
                 public  QUABETRO.DoubleField Lowprice { get { return (QUABETRO.DoubleField)this.StaticFields[31]; } set { SetStaticFieldValue(31, value); } }
                 
                 /// <summary>
                 /// 序列号（Tag5218）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 32)]
                 public  QUABETRO.Int32Field SequenceNo { get { return (QUABETRO.Int32Field)this.StaticFields[32]; } set { SetStaticFieldValue(32, value); } }
                 
                 /// <summary>
                 /// 序列号（Tag5061）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 33)]
                 public  QUABETRO.Int32Field TickSequenceNo { get { return (QUABETRO.Int32Field)this.StaticFields[33]; } set { SetStaticFieldValue(33, value); } }
                 
                 /// <summary>
                 /// 买一价（Tag10）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 34)]
                 public  QUABETRO.DoubleField BuyPrice1 { get { return (QUABETRO.DoubleField)this.StaticFields[34]; } set { SetStaticFieldValue(34, value); } }
                 
                 /// <summary>
                 /// 买二价（Tag5278）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 35)]
                 public  QUABETRO.DoubleField BuyPrice2 { get { return (QUABETRO.DoubleField)this.StaticFields[35]; } set { SetStaticFieldValue(35, value); } }
                 
                 /// <summary>
                 /// 买三价（Tag5279）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 36)]
                 public  QUABETRO.DoubleField BuyPrice3 { get { return (QUABETRO.DoubleField)this.StaticFields[36]; } set { SetStaticFieldValue(36, value); } }
                 
                 /// <summary>
                 /// 买四价（Tag5280）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 37)]
                 public  QUABETRO.DoubleField BuyPrice4 { get { return (QUABETRO.DoubleField)this.StaticFields[37]; } set { SetStaticFieldValue(37, value); } }
                 
                 /// <summary>
                 /// 买五价（Tag5281）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 38)]
                 public  QUABETRO.DoubleField BuyPrice5 { get { return (QUABETRO.DoubleField)this.StaticFields[38]; } set { SetStaticFieldValue(38, value); } }
                 
                 /// <summary>
                 /// 买六价（Tag15321）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 39)]
                 public  QUABETRO.DoubleField BuyPrice6 { get { return (QUABETRO.DoubleField)this.StaticFields[39]; } set { SetStaticFieldValue(39, value); } }
                 
                 /// <summary>
                 /// 买七价（Tag15322）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 40)]
                 public  QUABETRO.DoubleField BuyPrice7 { get { return (QUABETRO.DoubleField)this.StaticFields[40]; } set { SetStaticFieldValue(40, value); } }
                 
                 /// <summary>
                 /// 买八价（Tag15323）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 41)]
                 public  QUABETRO.DoubleField BuyPrice8 { get { return (QUABETRO.DoubleField)this.StaticFields[41]; } set { SetStaticFieldValue(41, value); } }
                 
                 /// <summary>
                 /// 买九价（Tag15324）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 42)]
                 public  QUABETRO.DoubleField BuyPrice9 { get { return (QUABETRO.DoubleField)this.StaticFields[42]; } set { SetStaticFieldValue(42, value); } }
                 
                 /// <summary>
                 /// 买十价（Tag15325）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 43)]
                 public  QUABETRO.DoubleField BuyPrice10 { get { return (QUABETRO.DoubleField)this.StaticFields[43]; } set { SetStaticFieldValue(43, value); } }
                 
                 /// <summary>
                 /// 卖一价（Tag18）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 44)]
                 public  QUABETRO.DoubleField SellPrice1 { get { return (QUABETRO.DoubleField)this.StaticFields[44]; } set { SetStaticFieldValue(44, value); } }
                 
                 /// <summary>
                 /// 卖二价（Tag5286）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 45)]
                 public  QUABETRO.DoubleField SellPrice2 { get { return (QUABETRO.DoubleField)this.StaticFields[45]; } set { SetStaticFieldValue(45, value); } }
                 
                 /// <summary>
                 /// 卖三价（Tag5287）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 46)]
                 public  QUABETRO.DoubleField SellPrice3 { get { return (QUABETRO.DoubleField)this.StaticFields[46]; } set { SetStaticFieldValue(46, value); } }
                 
                 /// <summary>
                 /// 卖四价（Tag5288）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 47)]
                 public  QUABETRO.DoubleField SellPrice4 { get { return (QUABETRO.DoubleField)this.StaticFields[47]; } set { SetStaticFieldValue(47, value); } }
                 
                 /// <summary>
                 /// 卖五价（Tag5289）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 48)]
                 public  QUABETRO.DoubleField SellPrice5 { get { return (QUABETRO.DoubleField)this.StaticFields[48]; } set { SetStaticFieldValue(48, value); } }
                 
                 /// <summary>
                 /// 卖六价（Tag15321）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 49)]
                 public  QUABETRO.DoubleField SellPrice6 { get { return (QUABETRO.DoubleField)this.StaticFields[49]; } set { SetStaticFieldValue(49, value); } }
                 
                 /// <summary>
                 /// 卖七价（Tag15322）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 50)]
                 public  QUABETRO.DoubleField SellPrice7 { get { return (QUABETRO.DoubleField)this.StaticFields[50]; } set { SetStaticFieldValue(50, value); } }
                 
                 /// <summary>
                 /// 卖八价（Tag15323）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 51)]
                 public  QUABETRO.DoubleField SellPrice8 { get { return (QUABETRO.DoubleField)this.StaticFields[51]; } set { SetStaticFieldValue(51, value); } }
                 
                 /// <summary>
                 /// 卖九价（Tag15324）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 52)]
                 public  QUABETRO.DoubleField SellPrice9 { get { return (QUABETRO.DoubleField)this.StaticFields[52]; } set { SetStaticFieldValue(52, value); } }
                 
                 /// <summary>
                 /// 卖十价（Tag15325）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 53)]
                 public  QUABETRO.DoubleField SellPrice10 { get { return (QUABETRO.DoubleField)this.StaticFields[53]; } set { SetStaticFieldValue(53, value); } }
                 
                 /// <summary>
                 /// 买一量（Tag9501）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 54)]
                 public  QUABETRO.Int64Field BuyQty1 { get { return (QUABETRO.Int64Field)this.StaticFields[54]; } set { SetStaticFieldValue(54, value); } }
                 
                 /// <summary>
                 /// 买二量（Tag5294）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 55)]
                 public  QUABETRO.Int64Field BuyQty2 { get { return (QUABETRO.Int64Field)this.StaticFields[55]; } set { SetStaticFieldValue(55, value); } }
                 
                 /// <summary>
                 /// 买三量（Tag5295）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 56)]
                 public  QUABETRO.Int64Field BuyQty3 { get { return (QUABETRO.Int64Field)this.StaticFields[56]; } set { SetStaticFieldValue(56, value); } }
                 
                 /// <summary>
                 /// 买四量（Tag5296）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 57)]
                 public  QUABETRO.Int64Field BuyQty4 { get { return (QUABETRO.Int64Field)this.StaticFields[57]; } set { SetStaticFieldValue(57, value); } }
                 
                 /// <summary>
                 /// 买五量（Tag5297）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 58)]
                 public  QUABETRO.Int64Field BuyQty5 { get { return (QUABETRO.Int64Field)this.StaticFields[58]; } set { SetStaticFieldValue(58, value); } }
                 
                 /// <summary>
                 /// 买六量（Tag15331）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 59)]
                 public  QUABETRO.Int64Field BuyQty6 { get { return (QUABETRO.Int64Field)this.StaticFields[59]; } set { SetStaticFieldValue(59, value); } }
                 
                 /// <summary>
                 /// 买七量（Tag15332）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 60)]
                 public  QUABETRO.Int64Field BuyQty7 { get { return (QUABETRO.Int64Field)this.StaticFields[60]; } set { SetStaticFieldValue(60, value); } }
                 
                 /// <summary>
                 /// 买八量（Tag15333）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 61)]
                 public  QUABETRO.Int64Field BuyQty8 { get { return (QUABETRO.Int64Field)this.StaticFields[61]; } set { SetStaticFieldValue(61, value); } }
                 
                 /// <summary>
                 /// 买九量（Tag15334）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 62)]
                 public  QUABETRO.Int64Field BuyQty9 { get { return (QUABETRO.Int64Field)this.StaticFields[62]; } set { SetStaticFieldValue(62, value); } }
                 
                 /// <summary>
                 /// 买十量（Tag15335）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 63)]
                 public  QUABETRO.Int64Field BuyQty10 { get { return (QUABETRO.Int64Field)this.StaticFields[63]; } set { SetStaticFieldValue(63, value); } }
                 
                 /// <summary>
                 /// 卖一量（Tag19）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 64)]
                 public  QUABETRO.Int64Field SellQty1 { get { return (QUABETRO.Int64Field)this.StaticFields[64]; } set { SetStaticFieldValue(64, value); } }
                 
                 /// <summary>
                 /// 卖二量（Tag5302）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 65)]
                 public  QUABETRO.Int64Field SellQty2 { get { return (QUABETRO.Int64Field)this.StaticFields[65]; } set { SetStaticFieldValue(65, value); } }
                 
                 /// <summary>
                 /// 卖三量（Tag5303）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 66)]
                 public  QUABETRO.Int64Field SellQty3 { get { return (QUABETRO.Int64Field)this.StaticFields[66]; } set { SetStaticFieldValue(66, value); } }
                 
                 /// <summary>
                 /// 卖四量（Tag5304）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 67)]
                 public  QUABETRO.Int64Field SellQty4 { get { return (QUABETRO.Int64Field)this.StaticFields[67]; } set { SetStaticFieldValue(67, value); } }
                 
                 /// <summary>
                 /// 卖五量（Tag5305）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 68)]
                 public  QUABETRO.Int64Field SellQty5 { get { return (QUABETRO.Int64Field)this.StaticFields[68]; } set { SetStaticFieldValue(68, value); } }
                 
                 /// <summary>
                 /// 卖六量（Tag15341）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 69)]
                 public  QUABETRO.Int64Field SellQty6 { get { return (QUABETRO.Int64Field)this.StaticFields[69]; } set { SetStaticFieldValue(69, value); } }
                 
                 /// <summary>
                 /// 卖七量（Tag15342）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 70)]
                 public  QUABETRO.Int64Field SellQty7 { get { return (QUABETRO.Int64Field)this.StaticFields[70]; } set { SetStaticFieldValue(70, value); } }
                 
                 /// <summary>
                 /// 卖八量（Tag15343）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 71)]
                 public  QUABETRO.Int64Field SellQty8 { get { return (QUABETRO.Int64Field)this.StaticFields[71]; } set { SetStaticFieldValue(71, value); } }
                 
                 /// <summary>
                 /// 卖九量（Tag15344）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 72)]
                 public  QUABETRO.Int64Field SellQty9 { get { return (QUABETRO.Int64Field)this.StaticFields[72]; } set { SetStaticFieldValue(72, value); } }
                 
                 /// <summary>
                 /// 卖十量（Tag15345）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 73)]
                 public  QUABETRO.Int64Field SellQty10 { get { return (QUABETRO.Int64Field)this.StaticFields[73]; } set { SetStaticFieldValue(73, value); } }
                 
                 /// <summary>
                 /// 错误码（Tag5001）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 74)]
                 public  QUABETRO.StringField ErrCode { get { return (QUABETRO.StringField)this.StaticFields[74]; } set { SetStaticFieldValue(74, value); } }
                 
                 /// <summary>
                 /// 错误描述（Tag5002）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 75)]
                 public  QUABETRO.StringField ErrMsg { get { return (QUABETRO.StringField)this.StaticFields[75]; } set { SetStaticFieldValue(75, value); } }
                 
                 /// <summary>
                 /// 持仓量（Tag5330），部分市场上有此业务定义，请据实际情况屏蔽此域
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 76)]
                 public  QUABETRO.Int64Field OpenPosition { get { return (QUABETRO.Int64Field)this.StaticFields[76]; } set { SetStaticFieldValue(76, value); } }
                 
                 /// <summary>
                 /// 持仓量变化（Tag5331），部分市场上有此业务定义，请据实际情况屏蔽此域
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 77)]
                 public  QUABETRO.Int64Field PositDiff { get { return (QUABETRO.Int64Field)this.StaticFields[77]; } set { SetStaticFieldValue(77, value); } }
                 
                 /// <summary>
                 /// 买入理论成本价（Tag30026）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 78)]
                 public  QUABETRO.DoubleField BuyAutoCostPrice { get { return (QUABETRO.DoubleField)this.StaticFields[78]; } set { SetStaticFieldValue(78, value); } }
                 
                 /// <summary>
                 /// 卖出理论成交价（Tag30027）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 79)]
                 public  QUABETRO.DoubleField SellAutoCostPrice { get { return (QUABETRO.DoubleField)this.StaticFields[79]; } set { SetStaticFieldValue(79, value); } }
                 
                 /// <summary>
                 /// 市场交易阶段当前状态（Tag30025）
                 /// </summary>
                 [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 80)]
                 public  QUABETRO.CharField TradingPhaseStatus { get { return (QUABETRO.CharField)this.StaticFields[80]; } set { SetStaticFieldValue(80, value); } }
                 
             }
             #endregion
         }
         #endregion
    }
}
