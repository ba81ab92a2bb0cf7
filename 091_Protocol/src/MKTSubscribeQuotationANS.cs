/*
 * Defines the answer message for a quotation subscription: a sealed business message whose 76
 * quote values (sequence numbers, exchange and security identifiers, ten buy and ten sell price
 * and quantity levels, trade totals, extremes, positions and timing) are typed views over slots of
 * the base class's StaticFields store. The static constructor runs before first use and registers
 * the field tag numbers: base tags plus these 76 in FieldTagNums, and the same 76 in
 * StaticRequireFieldTagNums. Each property reads its slot with a cast and writes through
 * SetStaticFieldValue, using an index equal to its DataMember Order, from 5 to 80. NewObject gives
 * the generic base a fresh instance of this concrete type.
 */
using QUABETRO;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Protocol
{
    /// <summary>
    /// The contract namespace becomes the XML namespace of every serialized member. The class is
    /// sealed, so no subclass can add slots or members that would collide with indices 5 to 80.
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class MKTSubscribeQuotationANS : BusinessMessage<MKTSubscribeQuotationANS>
    {
        //行情应答类型
        public const uint MSGCODE = 0x138E2/*80098*/;

        /// <summary>
        /// The runtime runs a static constructor at most once per type, before the first instance
        /// is created or any static member is used, so the tag lists are filled before any
        /// MKTSubscribeQuotationANS is built or serialized.
        /// </summary>
        static MKTSubscribeQuotationANS()
        {
            // The lock uses the list's SyncRoot through the non-generic ICollection interface, so
            // this block is serialized against any other code that locks the same SyncRoot while
            // it reads or fills the tag list.
            lock (((ICollection)FieldTagNums).SyncRoot)
            {
                // The emptiness check keeps the list from being filled twice: if entries are
                // already present, nothing is added and no tag appears twice. The whole fill, base
                // tags and this message's own tags, happens inside this one branch.
                if (FieldTagNums.Count == 0)
                {
                    // Base tags are added first, so in FieldTagNums they come before this
                    // message's tags. AddRange keeps the order it is given, so a later reader of
                    // the list sees the base tags and then the 76 below, in that order.
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // These 76 tags follow the same sequence as the properties below, from
                    // SequenceNo at slot 5 to TradingPhaseStatus at slot 80. A new field has to be
                    // added here, in the required list, and as a property with a matching index
                    // and Order.
                    FieldTagNums.AddRange(new List<ushort>()
                    {
                        FieldNumbers.SequenceNo,//行情记录序号
                        FieldNumbers.TickSequenceNo,//行情序列号
                        FieldNumbers.ExchID,//市场代码 A-上交所 B-深交所 
                        FieldNumbers.StkID,//证券代码
                        FieldNumbers.OccurTime,//时间
                        FieldNumbers.BuyPrice1,//买入价1
                        FieldNumbers.BuyPrice2,//买入价2
                        FieldNumbers.BuyPrice3,//买入价3
                        FieldNumbers.BuyPrice4,//买入价4
                        FieldNumbers.BuyPrice5,//买入价5
                        FieldNumbers.BuyPrice6,//买入价6
                        FieldNumbers.BuyPrice7,//买入价7
                        FieldNumbers.BuyPrice8,//买入价8
                        FieldNumbers.BuyPrice9,//买入价9
                        FieldNumbers.BuyPrice10,//买入价10
                        FieldNumbers.SellPrice1,//卖出价1
                        FieldNumbers.SellPrice2,//卖出价2
                        FieldNumbers.SellPrice3,//卖出价3
                        FieldNumbers.SellPrice4,//卖出价4
                        FieldNumbers.SellPrice5,//卖出价5
                        FieldNumbers.SellPrice6,//卖出价6
                        FieldNumbers.SellPrice7,//卖出价7
                        FieldNumbers.SellPrice8,//卖出价8
                        FieldNumbers.SellPrice9,//卖出价9
                        FieldNumbers.SellPrice10,//卖出价10
                        FieldNumbers.BuyQty1,//买入量1
                        FieldNumbers.BuyQty2,//买入量2
                        FieldNumbers.BuyQty3,//买入量3
                        FieldNumbers.BuyQty4,//买入量4
                        FieldNumbers.BuyQty5,//买入量5
                        FieldNumbers.BuyQty6,//买入量6
                        FieldNumbers.BuyQty7,//买入量7
                        FieldNumbers.BuyQty8,//买入量8
                        FieldNumbers.BuyQty9,//买入量9
                        FieldNumbers.BuyQty10,//买入量10
                        FieldNumbers.SellQty1,//卖出量1
                        FieldNumbers.SellQty2,//卖出量2
                        FieldNumbers.SellQty3,//卖出量3
                        FieldNumbers.SellQty4,//卖出量4
                        FieldNumbers.SellQty5,//卖出量5
                        FieldNumbers.SellQty6,//卖出量6
                        FieldNumbers.SellQty7,//卖出量7
                        FieldNumbers.SellQty8,//卖出量8
                        FieldNumbers.SellQty9,//卖出量9
                        FieldNumbers.SellQty10,//卖出量10
                        FieldNumbers.KnockPrice,//成交价
                        FieldNumbers.KnockQty,//成交量
                        FieldNumbers.TotalBuyQty,//委托买入总量
                        FieldNumbers.TotalSellQty,//委托卖出总量
                        FieldNumbers.BuyAvgPrice,//加权平均委买价格
                        FieldNumbers.SellAvgPrice,//加权平均委卖价格
                        FieldNumbers.TotalBuyDiffQty,//买入委托总增减（正买负卖）
                        FieldNumbers.TotalSellDiffQty,//卖出委托总增减（正买负卖）
                        FieldNumbers.VolumeDiff,//增减（正买负卖）
                        FieldNumbers.VolumeRate,//增减比（正买负卖）
                        FieldNumbers.DiffPrice,//涨跌
                        FieldNumbers.DiffRate,//涨幅（正买负卖）
                        FieldNumbers.IOPV,//净值估值
                        FieldNumbers.TradesCount,//成交笔数
                        FieldNumbers.ExchTotalKnockQty,//总成交数量
                        FieldNumbers.KnockAmt,//总成交金额
                        FieldNumbers.ExchTotalKnockAmt,//交易所总成交金额
                        FieldNumbers.InnerVolume,//内盘量
                        FieldNumbers.OuterVolume,//外盘量
                        FieldNumbers.NotDefineVolume,//不明确成交量
                        FieldNumbers.TradeProperties,//成交性质(T ,F, B. S, E,I,X)
                        FieldNumbers.HighPrice,//最高价
                        FieldNumbers.Lowprice,//最低价
                        FieldNumbers.OpenPosition,//持仓量
                        FieldNumbers.PositDiff,//持仓差
                        FieldNumbers.BuyAutoCostPrice,//买入参考价格
                        FieldNumbers.SellAutoCostPrice,//卖出参考价格
                        FieldNumbers.KnockTime,//本档最近成交时间
                        FieldNumbers.knockAvgPrice,//成交均价
                        FieldNumbers.QuotReceiveTime,//行情处理ices服务器时间
                        FieldNumbers.TradingPhaseStatus,//交易阶段状态
                    });
                }

                // This append sits outside the emptiness check but still inside the lock, so it is
                // not guarded against an earlier fill. It adds the same 76 tags as the list above,
                // but no base tags, so every field this message adds is in the required set.
                StaticRequireFieldTagNums.AddRange(new List<ushort>()
                {
                    FieldNumbers.SequenceNo,//行情记录序号
                    FieldNumbers.TickSequenceNo,//行情序列号
                    FieldNumbers.ExchID,//市场代码 A-上交所 B-深交所 
                    FieldNumbers.StkID,//证券代码
                    FieldNumbers.OccurTime,//时间
                    FieldNumbers.BuyPrice1,//买入价1
                    FieldNumbers.BuyPrice2,//买入价2
                    FieldNumbers.BuyPrice3,//买入价3
                    FieldNumbers.BuyPrice4,//买入价4
                    FieldNumbers.BuyPrice5,//买入价5
                    FieldNumbers.BuyPrice6,//买入价6
                    FieldNumbers.BuyPrice7,//买入价7
                    FieldNumbers.BuyPrice8,//买入价8
                    FieldNumbers.BuyPrice9,//买入价9
                    FieldNumbers.BuyPrice10,//买入价10
                    FieldNumbers.SellPrice1,//卖出价1
                    FieldNumbers.SellPrice2,//卖出价2
                    FieldNumbers.SellPrice3,//卖出价3
                    FieldNumbers.SellPrice4,//卖出价4
                    FieldNumbers.SellPrice5,//卖出价5
                    FieldNumbers.SellPrice6,//卖出价6
                    FieldNumbers.SellPrice7,//卖出价7
                    FieldNumbers.SellPrice8,//卖出价8
                    FieldNumbers.SellPrice9,//卖出价9
                    FieldNumbers.SellPrice10,//卖出价10
                    FieldNumbers.BuyQty1,//买入量1
                    FieldNumbers.BuyQty2,//买入量2
                    FieldNumbers.BuyQty3,//买入量3
                    FieldNumbers.BuyQty4,//买入量4
                    FieldNumbers.BuyQty5,//买入量5
                    FieldNumbers.BuyQty6,//买入量6
                    FieldNumbers.BuyQty7,//买入量7
                    FieldNumbers.BuyQty8,//买入量8
                    FieldNumbers.BuyQty9,//买入量9
                    FieldNumbers.BuyQty10,//买入量10
                    FieldNumbers.SellQty1,//卖出量1
                    FieldNumbers.SellQty2,//卖出量2
                    FieldNumbers.SellQty3,//卖出量3
                    FieldNumbers.SellQty4,//卖出量4
                    FieldNumbers.SellQty5,//卖出量5
                    FieldNumbers.SellQty6,//卖出量6
                    FieldNumbers.SellQty7,//卖出量7
                    FieldNumbers.SellQty8,//卖出量8
                    FieldNumbers.SellQty9,//卖出量9
                    FieldNumbers.SellQty10,//卖出量10
                    FieldNumbers.KnockPrice,//成交价
                    FieldNumbers.KnockQty,//成交量
                    FieldNumbers.TotalBuyQty,//委托买入总量
                    FieldNumbers.TotalSellQty,//委托卖出总量
                    FieldNumbers.BuyAvgPrice,//加权平均委买价格
                    FieldNumbers.SellAvgPrice,//加权平均委卖价格
                    FieldNumbers.TotalBuyDiffQty,//买入委托总增减（正买负卖）
                    FieldNumbers.TotalSellDiffQty,//卖出委托总增减（正买负卖）
                    FieldNumbers.VolumeDiff,//增减（正买负卖）
                    FieldNumbers.VolumeRate,//增减比（正买负卖）
                    FieldNumbers.DiffPrice,//涨跌
                    FieldNumbers.DiffRate,//涨幅（正买负卖）
                    FieldNumbers.IOPV,//净值估值
                    FieldNumbers.TradesCount,//成交笔数
                    FieldNumbers.ExchTotalKnockQty,//总成交数量
                    FieldNumbers.KnockAmt,//总成交金额
                    FieldNumbers.ExchTotalKnockAmt,//交易所总成交金额
                    FieldNumbers.InnerVolume,//内盘量
                    FieldNumbers.OuterVolume,//外盘量
                    FieldNumbers.NotDefineVolume,//不明确成交量
                    FieldNumbers.TradeProperties,//成交性质(T ,F, B. S, E,I,X)
                    FieldNumbers.HighPrice,//最高价
                    FieldNumbers.Lowprice,//最低价
                    FieldNumbers.OpenPosition,//持仓量
                    FieldNumbers.PositDiff,//持仓差
                    FieldNumbers.BuyAutoCostPrice,//买入参考价格
                    FieldNumbers.SellAutoCostPrice,//卖出参考价格
                    FieldNumbers.KnockTime,//本档最近成交时间
                    FieldNumbers.knockAvgPrice,//成交均价
                    FieldNumbers.QuotReceiveTime,//行情处理ices服务器时间
                    FieldNumbers.TradingPhaseStatus,//交易阶段状态
                });
            }
        }

        /// <summary>
        /// Every instance passes MSGCODE to the base, which is 0x138E2: 1×65536 + 3×4096 + 8×256 +
        /// 14×16 + 2 = 80098. The same code therefore travels with instances made here, through
        /// NewObject, and through a deserializer that calls this constructor.
        /// </summary>
        public MKTSubscribeQuotationANS()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// 行情记录序号
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public Int32Field SequenceNo
        {
            // Each getter in this class follows the same pattern: it reads the shared slot and
            // casts it. A null slot gives null. A slot holding a different field type throws
            // InvalidCastException, so the slot index and the declared field type must agree.
            get { return (Int32Field)StaticFields[5]; }
            // Each setter passes the same index to SetStaticFieldValue. With EmitDefaultValue
            // false, a member left null is not written by the DataContract serializer, so a field
            // that was never set does not appear in the output.
            set { SetStaticFieldValue(5, value); }
        }


        /// <summary>
        /// 行情序列号
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public Int32Field TickSequenceNo
        {
            // This is one of only three Int32Field members, with SequenceNo and TradesCount. Any
            // value outside the 32-bit signed range cannot be stored in this slot.
            get { return (Int32Field)StaticFields[6]; }
            set { SetStaticFieldValue(6, value); }
        }

        /// <summary>
        /// 市场代码 A-上交所 B-深交所 
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 7)]
        public CharField ExchID
        {
            // A CharField holds a single character, like TradingPhaseStatus at slot 80. Codes of
            // more than one character would need a StringField, as StkID and TradeProperties use.
            get { return (CharField)StaticFields[7]; }
            set { SetStaticFieldValue(7, value); }
        }


        /// <summary>
        /// 证券代码
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 8)]
        public StringField StkID
        {
            // The security code is kept as a string, not a number, so a code with leading zeros
            // keeps its full text.
            get { return (StringField)StaticFields[8]; }
            set { SetStaticFieldValue(8, value); }
        }


        /// <summary>
        ///  时间
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 9)]
        public Int64Field OccurTime
        {
            // The time is stored as a 64-bit integer, not as a DateTime, so callers convert it to
            // and from their own time type. KnockTime and QuotReceiveTime use the same Int64 form.
            get { return (Int64Field)StaticFields[9]; }
            set { SetStaticFieldValue(9, value); }
        }


        /// <summary>
        /// 买入价1
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 10)]
        public DoubleField BuyPrice1
        {
            // This starts ten buy price levels at slots 10 to 19. Level n sits at slot 9 + n, so
            // BuyPrice7 is slot 16. Prices are DoubleField, so they follow binary floating-point
            // rounding.
            get { return (DoubleField)StaticFields[10]; }
            set { SetStaticFieldValue(10, value); }
        }


        /// <summary>
        /// 买入价2
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 11)]
        public DoubleField BuyPrice2
        {
            get { return (DoubleField)StaticFields[11]; }
            set { SetStaticFieldValue(11, value); }
        }


        /// <summary>
        /// 买入价3
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 12)]
        public DoubleField BuyPrice3
        {
            get { return (DoubleField)StaticFields[12]; }
            set { SetStaticFieldValue(12, value); }
        }


        /// <summary>
        /// 买入价4
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 13)]
        public DoubleField BuyPrice4
        {
            get { return (DoubleField)StaticFields[13]; }
            set { SetStaticFieldValue(13, value); }
        }


        /// <summary>
        /// 买入价5
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 14)]
        public DoubleField BuyPrice5
        {
            // Slot 14 is level 5. The levels are separate fields, not an array, so code that walks
            // the book has to name each property or compute the slot by the rule above.
            get { return (DoubleField)StaticFields[14]; }
            set { SetStaticFieldValue(14, value); }
        }


        /// <summary>
        /// 买入价6
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 15)]
        public DoubleField BuyPrice6
        {
            get { return (DoubleField)StaticFields[15]; }
            set { SetStaticFieldValue(15, value); }
        }


        /// <summary>
        /// 买入价7
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 16)]
        public DoubleField BuyPrice7
        {
            get { return (DoubleField)StaticFields[16]; }
            set { SetStaticFieldValue(16, value); }
        }


        /// <summary>
        /// 买入价8
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 17)]
        public DoubleField BuyPrice8
        {
            get { return (DoubleField)StaticFields[17]; }
            set { SetStaticFieldValue(17, value); }
        }


        /// <summary>
        /// 买入价9
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 18)]
        public DoubleField BuyPrice9
        {
            get { return (DoubleField)StaticFields[18]; }
            set { SetStaticFieldValue(18, value); }
        }


        /// <summary>
        /// 买入价10
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 19)]
        public DoubleField BuyPrice10
        {
            // BuyPrice10 at slot 19 is the last buy price. The sell prices start right after it,
            // so the two sides sit in neighbouring, non-overlapping ranges.
            get { return (DoubleField)StaticFields[19]; }
            set { SetStaticFieldValue(19, value); }
        }


        /// <summary>
        /// 卖出价1
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 20)]
        public DoubleField SellPrice1
        {
            // Ten sell price levels take slots 20 to 29, with level n at slot 19 + n. For example,
            // SellPrice3 is 19 + 3 = 22, which matches its Order.
            get { return (DoubleField)StaticFields[20]; }
            set { SetStaticFieldValue(20, value); }
        }


        /// <summary>
        /// 卖出价2
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 21)]
        public DoubleField SellPrice2
        {
            get { return (DoubleField)StaticFields[21]; }
            set { SetStaticFieldValue(21, value); }
        }


        /// <summary>
        /// 卖出价3
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 22)]
        public DoubleField SellPrice3
        {
            get { return (DoubleField)StaticFields[22]; }
            set { SetStaticFieldValue(22, value); }
        }


        /// <summary>
        /// 卖出价4
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 23)]
        public DoubleField SellPrice4
        {
            get { return (DoubleField)StaticFields[23]; }
            set { SetStaticFieldValue(23, value); }
        }


        /// <summary>
        /// 卖出价5
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 24)]
        public DoubleField SellPrice5
        {
            get { return (DoubleField)StaticFields[24]; }
            set { SetStaticFieldValue(24, value); }
        }


        /// <summary>
        /// 卖出价6
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 25)]
        public DoubleField SellPrice6
        {
            get { return (DoubleField)StaticFields[25]; }
            set { SetStaticFieldValue(25, value); }
        }


        /// <summary>
        /// 卖出价7
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 26)]
        public DoubleField SellPrice7
        {
            get { return (DoubleField)StaticFields[26]; }
            set { SetStaticFieldValue(26, value); }
        }


        /// <summary>
        /// 卖出价8
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 27)]
        public DoubleField SellPrice8
        {
            get { return (DoubleField)StaticFields[27]; }
            set { SetStaticFieldValue(27, value); }
        }


        /// <summary>
        /// 卖出价9
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 28)]
        public DoubleField SellPrice9
        {
            get { return (DoubleField)StaticFields[28]; }
            set { SetStaticFieldValue(28, value); }
        }


        /// <summary>
        /// 卖出价10
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 29)]
        public DoubleField SellPrice10
        {
            // SellPrice10 closes the price block at slot 29. The quantity blocks that follow use
            // Int64Field, not DoubleField, so the levels pair a floating-point price with an
            // integer quantity.
            get { return (DoubleField)StaticFields[29]; }
            set { SetStaticFieldValue(29, value); }
        }


        /// <summary>
        /// 买入量1
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 30)]
        public Int64Field BuyQty1
        {
            // Ten buy quantity levels take slots 30 to 39, with level n at slot 29 + n. BuyQty1
            // pairs with BuyPrice1 at slot 10: the two slots differ by 20 at every level.
            get { return (Int64Field)StaticFields[30]; }
            set { SetStaticFieldValue(30, value); }
        }


        /// <summary>
        /// 买入量2
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 31)]
        public Int64Field BuyQty2
        {
            get { return (Int64Field)StaticFields[31]; }
            set { SetStaticFieldValue(31, value); }
        }


        /// <summary>
        /// 买入量3
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 32)]
        public Int64Field BuyQty3
        {
            get { return (Int64Field)StaticFields[32]; }
            set { SetStaticFieldValue(32, value); }
        }


        /// <summary>
        /// 买入量4
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 33)]
        public Int64Field BuyQty4
        {
            get { return (Int64Field)StaticFields[33]; }
            set { SetStaticFieldValue(33, value); }
        }


        /// <summary>
        /// 买入量5
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 34)]
        public Int64Field BuyQty5
        {
            get { return (Int64Field)StaticFields[34]; }
            set { SetStaticFieldValue(34, value); }
        }


        /// <summary>
        /// 买入量6
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 35)]
        public Int64Field BuyQty6
        {
            get { return (Int64Field)StaticFields[35]; }
            set { SetStaticFieldValue(35, value); }
        }


        /// <summary>
        /// 买入量7
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 36)]
        public Int64Field BuyQty7
        {
            get { return (Int64Field)StaticFields[36]; }
            set { SetStaticFieldValue(36, value); }
        }


        /// <summary>
        /// 买入量8
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 37)]
        public Int64Field BuyQty8
        {
            get { return (Int64Field)StaticFields[37]; }
            set { SetStaticFieldValue(37, value); }
        }


        /// <summary>
        /// 买入量9
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 38)]
        public Int64Field BuyQty9
        {
            get { return (Int64Field)StaticFields[38]; }
            set { SetStaticFieldValue(38, value); }
        }


        /// <summary>
        /// 买入量10
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 39)]
        public Int64Field BuyQty10
        {
            get { return (Int64Field)StaticFields[39]; }
            set { SetStaticFieldValue(39, value); }
        }


        /// <summary>
        /// 卖出量1
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 40)]
        public Int64Field SellQty1
        {
            // Ten sell quantity levels take slots 40 to 49, with level n at slot 39 + n. For
            // example, SellQty10 is 49, and SellQty1 is 20 slots after SellPrice1 at slot 20.
            get { return (Int64Field)StaticFields[40]; }
            set { SetStaticFieldValue(40, value); }
        }


        /// <summary>
        /// 卖出量2
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 41)]
        public Int64Field SellQty2
        {
            get { return (Int64Field)StaticFields[41]; }
            set { SetStaticFieldValue(41, value); }
        }


        /// <summary>
        /// 卖出量3
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 42)]
        public Int64Field SellQty3
        {
            get { return (Int64Field)StaticFields[42]; }
            set { SetStaticFieldValue(42, value); }
        }


        /// <summary>
        /// 卖出量4
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 43)]
        public Int64Field SellQty4
        {
            get { return (Int64Field)StaticFields[43]; }
            set { SetStaticFieldValue(43, value); }
        }


        /// <summary>
        /// 卖出量5
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 44)]
        public Int64Field SellQty5
        {
            get { return (Int64Field)StaticFields[44]; }
            set { SetStaticFieldValue(44, value); }
        }


        /// <summary>
        /// 卖出量6
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 45)]
        public Int64Field SellQty6
        {
            get { return (Int64Field)StaticFields[45]; }
            set { SetStaticFieldValue(45, value); }
        }


        /// <summary>
        /// 卖出量7
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 46)]
        public Int64Field SellQty7
        {
            get { return (Int64Field)StaticFields[46]; }
            set { SetStaticFieldValue(46, value); }
        }


        /// <summary>
        /// 卖出量8
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 47)]
        public Int64Field SellQty8
        {
            get { return (Int64Field)StaticFields[47]; }
            set { SetStaticFieldValue(47, value); }
        }


        /// <summary>
        /// 卖出量9
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 48)]
        public Int64Field SellQty9
        {
            get { return (Int64Field)StaticFields[48]; }
            set { SetStaticFieldValue(48, value); }
        }


        /// <summary>
        /// 卖出量10
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 49)]
        public Int64Field SellQty10
        {
            // Slot 49 ends the order-book block. From here on, each slot holds a single scalar
            // statistic, not one of the ten levels.
            get { return (Int64Field)StaticFields[49]; }
            set { SetStaticFieldValue(49, value); }
        }


        /// <summary>
        /// 成交价
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 50)]
        public DoubleField KnockPrice
        {
            // The last trade price is a double, and the matching quantity at slot 51 is an Int64,
            // the same price and quantity pairing as the book levels.
            get { return (DoubleField)StaticFields[50]; }
            set { SetStaticFieldValue(50, value); }
        }


        /// <summary>
        /// 成交量
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 51)]
        public Int64Field KnockQty
        {
            get { return (Int64Field)StaticFields[51]; }
            set { SetStaticFieldValue(51, value); }
        }

        /// <summary>
        /// 委托买入总量
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 52)]
        public Int64Field TotalBuyQty
        {
            // The total buy and sell order quantities at slots 52 and 53 are Int64, so totals well
            // above the 32-bit range still fit.
            get { return (Int64Field)StaticFields[52]; }
            set { SetStaticFieldValue(52, value); }
        }


        /// <summary>
        /// 委托卖出总量
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 53)]
        public Int64Field TotalSellQty
        {
            get { return (Int64Field)StaticFields[53]; }
            set { SetStaticFieldValue(53, value); }
        }


        /// <summary>
        /// 加权平均委买价格
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 54)]
        public DoubleField BuyAvgPrice
        {
            // The weighted average prices at slots 54 and 55 are doubles. The properties only
            // store what the sender supplies; no averaging is done in this class.
            get { return (DoubleField)StaticFields[54]; }
            set { SetStaticFieldValue(54, value); }
        }


        /// <summary>
        /// 加权平均委卖价格
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 55)]
        public DoubleField SellAvgPrice
        {
            get { return (DoubleField)StaticFields[55]; }
            set { SetStaticFieldValue(55, value); }
        }


        /// <summary>
        /// 买入委托总增减（正买负卖）
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 56)]
        public Int64Field TotalBuyDiffQty
        {
            // The change quantities at slots 56 to 58 are signed Int64 values, so negative values
            // can be stored. The sign meaning is set by the sender, not computed here.
            get { return (Int64Field)StaticFields[56]; }
            set { SetStaticFieldValue(56, value); }
        }


        /// <summary>
        /// 卖出委托总增减（正买负卖）
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 57)]
        public Int64Field TotalSellDiffQty
        {
            get { return (Int64Field)StaticFields[57]; }
            set { SetStaticFieldValue(57, value); }
        }


        /// <summary>
        /// 增减（正买负卖）
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 58)]
        public Int64Field VolumeDiff
        {
            get { return (Int64Field)StaticFields[58]; }
            set { SetStaticFieldValue(58, value); }
        }


        /// <summary>
        /// 增减比（正买负卖）
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 59)]
        public DoubleField VolumeRate
        {
            // The ratio is a double, unlike the integer change at slot 58. The class does no
            // division, so a zero base on the sender's side shows up only as whatever value was
            // sent.
            get { return (DoubleField)StaticFields[59]; }
            set { SetStaticFieldValue(59, value); }
        }


        /// <summary>
        /// 涨跌
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 60)]
        public DoubleField DiffPrice
        {
            // The price change and change rate at slots 60 and 61 are stored values, not computed
            // from KnockPrice or from any other field in this message.
            get { return (DoubleField)StaticFields[60]; }
            set { SetStaticFieldValue(60, value); }
        }


        /// <summary>
        /// 涨幅（正买负卖）
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 61)]
        public DoubleField DiffRate
        {
            get { return (DoubleField)StaticFields[61]; }
            set { SetStaticFieldValue(61, value); }
        }


        /// <summary>
        /// 净值估值
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 62)]
        public DoubleField IOPV
        {
            // This value is stored as a double at slot 62 and is independent of the price fields;
            // nothing in this class fills it in.
            get { return (DoubleField)StaticFields[62]; }
            set { SetStaticFieldValue(62, value); }
        }


        /// <summary>
        /// 成交笔数
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 63)]
        public Int32Field TradesCount
        {
            // The trade count is Int32, while the quantity totals around it are Int64, so a count
            // above 2,147,483,647 cannot be stored in this slot.
            get { return (Int32Field)StaticFields[63]; }
            set { SetStaticFieldValue(63, value); }
        }


        /// <summary>
        /// 总成交数量
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 64)]
        public Int64Field ExchTotalKnockQty
        {
            // The exchange total quantity is Int64. The two amount fields at slots 65 and 66 that
            // follow are doubles, so very large amounts lose precision in their low digits.
            get { return (Int64Field)StaticFields[64]; }
            set { SetStaticFieldValue(64, value); }
        }


        /// <summary>
        /// 总成交金额
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 65)]
        public DoubleField KnockAmt
        {
            // KnockAmt and ExchTotalKnockAmt are separate slots, 65 and 66. The class does not
            // check that they agree; each holds only what was set.
            get { return (DoubleField)StaticFields[65]; }
            set { SetStaticFieldValue(65, value); }
        }


        /// <summary>
        /// 交易所总成交金额
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 66)]
        public DoubleField ExchTotalKnockAmt
        {
            get { return (DoubleField)StaticFields[66]; }
            set { SetStaticFieldValue(66, value); }
        }


        /// <summary>
        /// 内盘量
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 67)]
        public Int64Field InnerVolume
        {
            // The inner, outer and unclassified volumes at slots 67 to 69 are separate Int64
            // slots. Nothing here makes them add up to any total quantity.
            get { return (Int64Field)StaticFields[67]; }
            set { SetStaticFieldValue(67, value); }
        }


        /// <summary>
        /// 外盘量
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 68)]
        public Int64Field OuterVolume
        {
            get { return (Int64Field)StaticFields[68]; }
            set { SetStaticFieldValue(68, value); }
        }


        /// <summary>
        /// 不明确成交量
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 69)]
        public Int64Field NotDefineVolume
        {
            get { return (Int64Field)StaticFields[69]; }
            set { SetStaticFieldValue(69, value); }
        }


        /// <summary>
        /// 成交性质(T ,F, B. S, E,I,X)
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 70)]
        public StringField TradeProperties
        {
            // The trade property is a StringField, not a CharField like ExchID, so the value can
            // carry more than one character. The letters it may hold are not checked here.
            get { return (StringField)StaticFields[70]; }
            set { SetStaticFieldValue(70, value); }
        }


        /// <summary>
        /// 最高价
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 71)]
        public DoubleField HighPrice
        {
            // The high and low prices take slots 71 and 72. The DataMember carries no Name, so the
            // serialized element name is the property name itself.
            get { return (DoubleField)StaticFields[71]; }
            set { SetStaticFieldValue(71, value); }
        }


        /// <summary>
        /// 最低价
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 72)]
        public DoubleField Lowprice
        {
            // The lower-case p in Lowprice is part of the wire name. Renaming the property changes
            // the serialized element and breaks agreement with existing senders or readers.
            get { return (DoubleField)StaticFields[72]; }
            set { SetStaticFieldValue(72, value); }
        }


        /// <summary>
        /// 持仓量
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 73)]
        public Int64Field OpenPosition
        {
            // The position and position change at slots 73 and 74 are Int64, so PositDiff can hold
            // a negative change.
            get { return (Int64Field)StaticFields[73]; }
            set { SetStaticFieldValue(73, value); }
        }


        /// <summary>
        /// 持仓差
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 74)]
        public Int64Field PositDiff
        {
            get { return (Int64Field)StaticFields[74]; }
            set { SetStaticFieldValue(74, value); }
        }


        /// <summary>
        /// 买入参考价格
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 75)]
        public DoubleField BuyAutoCostPrice
        {
            // The two reference prices at slots 75 and 76 are doubles, like the other price slots,
            // and are set only by whoever builds the message.
            get { return (DoubleField)StaticFields[75]; }
            set { SetStaticFieldValue(75, value); }
        }


        /// <summary>
        /// 卖出参考价格
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 76)]
        public DoubleField SellAutoCostPrice
        {
            get { return (DoubleField)StaticFields[76]; }
            set { SetStaticFieldValue(76, value); }
        }


        /// <summary>
        /// 本档最近成交时间
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 77)]
        public Int64Field KnockTime
        {
            // The last trade time on this level is Int64, the same form as OccurTime, so callers
            // convert it the same way.
            get { return (Int64Field)StaticFields[77]; }
            set { SetStaticFieldValue(77, value); }
        }


        /// <summary>
        /// 成交均价
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 78)]
        public DoubleField knockAvgPrice
        {
            // The lower-case k in knockAvgPrice also appears in the tag name
            // FieldNumbers.knockAvgPrice and in the serialized element name, so renaming it breaks
            // the match in both places.
            get { return (DoubleField)StaticFields[78]; }
            set { SetStaticFieldValue(78, value); }
        }


        /// <summary>
        /// 行情处理ices服务器时间
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 79)]
        public Int64Field QuotReceiveTime
        {
            // The receive time is a separate Int64 slot from OccurTime, so a quote carries both
            // the time it happened and the time the server handled it.
            get { return (Int64Field)StaticFields[79]; }
            set { SetStaticFieldValue(79, value); }
        }


        /// <summary>
        /// 交易阶段状态
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 80)]
        public CharField TradingPhaseStatus
        {
            // Slot 80 is the highest index used. A new field would take index and Order 81, and
            // would also need its tag added to both lists in the static constructor.
            get { return (CharField)StaticFields[80]; }
            set { SetStaticFieldValue(80, value); }
        }
        
        
        /// <summary>
        /// The generic base gets new instances of the concrete type through this override. It goes
        /// through the public constructor, so the new object carries MSGCODE and an empty set of
        /// values.
        /// </summary>
        protected override object NewObject()
        {
            // A new instance is returned on each call; nothing is shared with the current instance
            // except what the type holds in static storage.
            return new MKTSubscribeQuotationANS();
        }
    }
}
