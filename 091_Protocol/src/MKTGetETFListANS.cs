/*
 * Defines answer message 80024, which carries an ETF list: an Int64 version field in slot 5 and a
 * repeating ETFList group in slot 6, where each item holds 22 typed fields. Every property reads
 * and writes a numbered slot of the inherited StaticFields store. Each slot number matches both
 * the DataMember Order and the position of its tag in the tag list that the static constructor
 * builds, so the three must be changed together. Static constructors fill the tag lists under a
 * lock before any instance is built. The nested item type also records a second list of required
 * tags.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
    #region Message API
    /// <summary>
    /// 获取etf列表应答
    /// </summary>
    [System.Runtime.Serialization.DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
    public sealed class MKTGetETFListANS : BusinessMessage<MKTGetETFListANS>
    {
        /// <summary>
        /// 获取etf列表应答
        /// </summary>
        public const uint MSGCODE = 80024u;

        /// <summary>
        /// 静态函数初始化
        /// </summary>
        static MKTGetETFListANS()
        {
            // The tag list is inherited shared state, so it is locked on its own SyncRoot. This
            // stops two threads that touch different message types at the same time from
            // interleaving their AddRange calls.
            lock (FieldTagNums.SyncRoot)
            {
                // Tags are added only while the list is empty, and a list that already holds
                // entries is left as it is. If this guard were removed, the base tags would be
                // appended a second time, and every position after them would shift.
                if (FieldTagNums.Count == 0)
                {
                    // The base tags go first, so the message-specific tags that follow land after
                    // them. StockBasicInfoStaticVer then sits at slot 5 and ETFList at slot 6,
                    // which lines up with the accessor indexes below.
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // The order here must match the StaticFields indexes and the DataMember Order
                    // values. If a tag is inserted before StockBasicInfoStaticVer, it shifts that
                    // field to slot 6 and leaves the accessors pointing at the wrong slot.
                    FieldTagNums.AddRange(new ushort[] {
                    	FieldNumbers.StockBasicInfoStaticVer,
                    	FieldNumbers.ETFList,
                    });
                }
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public MKTGetETFListANS():base(MSGCODE)
        {
        }

        #region Override Interface
        /// <summary>
        /// 实现基类的NewObject方法
        /// </summary>
        /// <returns></returns>
        protected override object NewObject()
        {
            // Returns a blank instance of this exact message type through the base class hook. Its
            // code comes from the parameterless constructor, which passes MSGCODE.
            return new MKTGetETFListANS();
        }
        #endregion

        #region Fields
        /// <summary>
        /// 证券基本信息静态文件版本号 证券基本信息静态文件版本号
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=5)]
        public Int64Field StockBasicInfoStaticVer
        {
            // The cast returns null when the slot is empty. It throws InvalidCastException if the
            // slot ever holds a field object of another type.
            get { return (Int64Field)StaticFields[5]; }
            // Scalar writes go through the typed SetStaticFieldValue helper with System.Int64, not
            // through a direct slot assignment.
            set { SetStaticFieldValue<System.Int64>(5, value); }
        }
        #endregion
    
        #region Group Fields
        /// <summary>
        /// ETF列表	
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=6)]
        public ETFList ETFListGroup
        {
            // Returns the whole group object held in slot 6, whose tag is the same
            // FieldNumbers.ETFList value that ETFList.TAGNUM holds. The result is null if no group
            // has been set.
            get { return (ETFList)StaticFields[6]; }
            // Unlike the scalar setter, the group is stored straight into the slot, so the message
            // holds the very object the caller passed.
            set { StaticFields[6] = value; }
        }
        #endregion

        /// <summary>
        /// ETF列表	group fields define
        /// </summary>
        [System.Runtime.Serialization.DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
        public sealed class ETFList : Group<ETFList.ETFListItem>
        {
            /// <summary>
            /// Every list is created with the ETFList tag, so the group identifies itself by the
            /// same number that the parent message registers for slot 6.
            /// </summary>
            public ETFList():base(TAGNUM) {}
            /// <summary>
            /// 实现基类的NewObject方法
            /// </summary>
            /// <returns></returns>
            protected override object NewObject()
            {
                return new ETFList();
            }
            /// <summary>
            /// Tag值
            /// </summary>
            public readonly static Tag TAGNUM = FieldNumbers.ETFList;
            /// <summary>
            /// Static field initializers run in textual order, so TAGNUM is already set when this
            /// item's constructor reads it. Moving this line above TAGNUM would build the item with
            /// TAGNUM's default value. Creating the item also forces ETFListItem's static
            /// constructor to run during ETFList's type initialization.
            /// </summary>
            private static ETFListItem item = new ETFListItem();

            /// <summary>
            /// ETF列表	item define
            /// </summary>
            [System.Runtime.Serialization.DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
            public sealed class ETFListItem : GroupItem<ETFListItem>
            {
                static ETFListItem()
                {
                    // The item keeps its own tag lists, so it takes the same kind of lock as the
                    // parent message before filling them.
                    lock (FieldTagNums.SyncRoot)
                    {
                        // The item has no base tags, so its first tag is slot 0. FundMarketID at
                        // position 0 through ExternalTotalAmount at position 21 match the 22
                        // accessor indexes below.
                        if (FieldTagNums.Count == 0)
                        {
                    		FieldTagNums.AddRange(new ushort[] {
                    			FieldNumbers.FundMarketID,
                    			FieldNumbers.FundID,
                    			FieldNumbers.StkID,
                    			FieldNumbers.FundName,
                    			FieldNumbers.LocalExchCashId,
                    			FieldNumbers.OtherExchCashId,
                    			FieldNumbers.CreationRedemptionUnit,
                    			FieldNumbers.ETFEstimateSettlementCashAmt,
                    			FieldNumbers.ETFSettlementCashAmt,
                    			FieldNumbers.MaxCashRatio,
                    			FieldNumbers.CreationFlag,
                    			FieldNumbers.RedemptionFlag,
                    			FieldNumbers.TradeDate,
                    			FieldNumbers.PrevTradeDate,
                    			FieldNumbers.NAVperCU,
                    			FieldNumbers.NAV,
                    			FieldNumbers.TotalAmount,
                    			FieldNumbers.ETFType,
                    			FieldNumbers.LocalExchStkCount,
                    			FieldNumbers.OtherExchStkCount,
                    			FieldNumbers.ComponentStockQty,
                    			FieldNumbers.ExternalTotalAmount,
                    		});
                        }
                        // A second list, named for required tags, is built in the same locked
                        // block. It is built only while that list is still empty.
                        if (StaticRequireFieldTagNums.Count == 0)
                        {
                    		// Holds 21 of the 22 item tags in the same order, leaving out only
                    		// OtherExchCashId. It replaces the list object instead of appending to
                    		// it.
                    		StaticRequireFieldTagNums = new List<ushort>(new ushort[] {
                    			FieldNumbers.FundMarketID,
                    			FieldNumbers.FundID,
                    			FieldNumbers.StkID,
                    			FieldNumbers.FundName,
                    			FieldNumbers.LocalExchCashId,
                    			FieldNumbers.CreationRedemptionUnit,
                    			FieldNumbers.ETFEstimateSettlementCashAmt,
                    			FieldNumbers.ETFSettlementCashAmt,
                    			FieldNumbers.MaxCashRatio,
                    			FieldNumbers.CreationFlag,
                    			FieldNumbers.RedemptionFlag,
                    			FieldNumbers.TradeDate,
                    			FieldNumbers.PrevTradeDate,
                    			FieldNumbers.NAVperCU,
                    			FieldNumbers.NAV,
                    			FieldNumbers.TotalAmount,
                    			FieldNumbers.ETFType,
                    			FieldNumbers.LocalExchStkCount,
                    			FieldNumbers.OtherExchStkCount,
                    			FieldNumbers.ComponentStockQty,
                    			FieldNumbers.ExternalTotalAmount,
                    		});
                        }
                    }
                }

                #region Item Fields
                /// <summary>
                /// 基金市场 品种主表中获得信息--基金市场
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=0)]
                public CharField FundMarketID
                {
                    get { return (CharField)StaticFields[0]; }
                    // Char, String, Int32 and Double accessors all follow one pattern: the getter
                    // casts the slot to the matching field class, and the setter passes the
                    // matching CLR type to SetStaticFieldValue.
                    set { SetStaticFieldValue<System.Char>(0, value); }
                }
                /// <summary>
                /// 基金代码 品种主表中获得信息--基金代码
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=1)]
                public StringField FundID
                {
                    get { return (StringField)StaticFields[1]; }
                    set { SetStaticFieldValue<System.String>(1, value); }
                }
                /// <summary>
                /// 证券代码 品种主表中获得信息--证券代码
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=2)]
                public StringField StkID
                {
                    get { return (StringField)StaticFields[2]; }
                    set { SetStaticFieldValue<System.String>(2, value); }
                }
                /// <summary>
                /// 证券名称 品种主表中获得信息--证券名称
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=3)]
                public StringField FundName
                {
                    get { return (StringField)StaticFields[3]; }
                    set { SetStaticFieldValue<System.String>(3, value); }
                }
                /// <summary>
                /// 本交易所代码 品种主表中获得信息--现金替代20文件中的交易所编号
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=4)]
                public StringField LocalExchCashId
                {
                    get { return (StringField)StaticFields[4]; }
                    set { SetStaticFieldValue<System.String>(4, value); }
                }
                /// <summary>
                /// 外交易所代码 品种主表中获得信息--现金替代20文件中的交易所编号
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=5)]
                public StringField OtherExchCashId
                {
                    get { return (StringField)StaticFields[5]; }
                    set { SetStaticFieldValue<System.String>(5, value); }
                }
                /// <summary>
                /// 最小申购（赎回）份数 品种主表中获得信息--最小申购（赎回）份数，默认0
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=6)]
                public Int32Field CreationRedemptionUnit
                {
                    get { return (Int32Field)StaticFields[6]; }
                    set { SetStaticFieldValue<System.Int32>(6, value); }
                }
                /// <summary>
                /// ETF预估现金差额（元） 当日预估现金差额=单个基金份额T-5、T-4、T-3、T-2、T-1日公告的IOPV的均值×一篮子组合证券成份中的现金替代总额+单个基金份额T日公告的IOPV×一篮子组合证券成份中的现金替代总额+一篮子组合证券成份中的现金差额。T日IOPV需尽量接近T日收盘时的IOPV。单只ETF申购（赎回）该产品1倍最小申赎单位遵循基本交易规则的情况下，预计支付（收取）的差额，对于限制退补款额的产品，计算预估退补款额
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=7)]
                public DoubleField ETFEstimateSettlementCashAmt
                {
                    // The cash amounts are plain doubles, so the value sent is exactly what the
                    // sender placed in the field, with no rounding on this side.
                    get { return (DoubleField)StaticFields[7]; }
                    set { SetStaticFieldValue<System.Double>(7, value); }
                }
                /// <summary>
                /// ETF结算现金差额（元） 当日结算现金差额=单个基金份额在T日公告的现金差额×一篮子组合证券成份中的现金替代总额+一篮子组合证券成份中的现金差额；
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=8)]
                public DoubleField ETFSettlementCashAmt
                {
                    get { return (DoubleField)StaticFields[8]; }
                    set { SetStaticFieldValue<System.Double>(8, value); }
                }
                /// <summary>
                /// 最大现金替代比例 若为限制现金替代产品，则取值为0-1 的相应比例；若为不允许现金替代产品，则填0；若为未限制现金替代产品，则为默认值0。
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=9)]
                public DoubleField MaxCashRatio
                {
                    get { return (DoubleField)StaticFields[9]; }
                    set { SetStaticFieldValue<System.Double>(9, value); }
                }
                /// <summary>
                /// 当前是否可以申购 0-不可以申购 1-可以申购
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=10)]
                public Int32Field CreationFlag
                {
                    // The creation and redemption flags are Int32 fields rather than bools, so
                    // values other than 0 and 1 can still be stored and sent.
                    get { return (Int32Field)StaticFields[10]; }
                    set { SetStaticFieldValue<System.Int32>(10, value); }
                }
                /// <summary>
                /// 当前是否可以赎回 0-不可以赎回 1-允许赎回
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=11)]
                public Int32Field RedemptionFlag
                {
                    get { return (Int32Field)StaticFields[11]; }
                    set { SetStaticFieldValue<System.Int32>(11, value); }
                }
                /// <summary>
                /// 交易日期 当前系统的交易日期
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=12)]
                public Int32Field TradeDate
                {
                    get { return (Int32Field)StaticFields[12]; }
                    // Trade dates travel as Int32 numbers, not as DateTime values, so any date
                    // formatting or parsing happens outside this class.
                    set { SetStaticFieldValue<System.Int32>(12, value); }
                }
                /// <summary>
                /// 昨交易日期 当前一天日期
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=13)]
                public Int32Field PrevTradeDate
                {
                    get { return (Int32Field)StaticFields[13]; }
                    set { SetStaticFieldValue<System.Int32>(13, value); }
                }
                /// <summary>
                /// 上计算日基金单位资产净值 上交日公告的NAVperCU
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=14)]
                public DoubleField NAVperCU
                {
                    get { return (DoubleField)StaticFields[14]; }
                    set { SetStaticFieldValue<System.Double>(14, value); }
                }
                /// <summary>
                /// 上计算日基金资产净值 上交日公告的NAV
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=15)]
                public DoubleField NAV
                {
                    get { return (DoubleField)StaticFields[15]; }
                    set { SetStaticFieldValue<System.Double>(15, value); }
                }
                /// <summary>
                /// 上计算日基金份额总额 上交日公告的TotalAmount
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=16)]
                public DoubleField TotalAmount
                {
                    get { return (DoubleField)StaticFields[16]; }
                    set { SetStaticFieldValue<System.Double>(16, value); }
                }
                /// <summary>
                /// ETF类型 本交易所ETF:通过本交易所进行组合证券篮子申报和现金替代支付等结算操作的ETF
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=17)]
                public StringField ETFType
                {
                    get { return (StringField)StaticFields[17]; }
                    set { SetStaticFieldValue<System.String>(17, value); }
                }
                /// <summary>
                /// 本交易所成份券数量 ETF对应的"内部成份股"成份证券只数
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=18)]
                public Int32Field LocalExchStkCount
                {
                    get { return (Int32Field)StaticFields[18]; }
                    set { SetStaticFieldValue<System.Int32>(18, value); }
                }
                /// <summary>
                /// 非本交易所成份券数量 ETF对应的"外部成份股"成份证券只数
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=19)]
                public Int32Field OtherExchStkCount
                {
                    get { return (Int32Field)StaticFields[19]; }
                    set { SetStaticFieldValue<System.Int32>(19, value); }
                }
                /// <summary>
                /// etf成份券总数 etf成份券总数
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=20)]
                public Int32Field ComponentStockQty
                {
                    get { return (Int32Field)StaticFields[20]; }
                    set { SetStaticFieldValue<System.Int32>(20, value); }
                }
                /// <summary>
                /// 非本交易所预估金额 非本交易所预估金额
                /// </summary>
                [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=21)]
                public DoubleField ExternalTotalAmount
                {
                    get { return (DoubleField)StaticFields[21]; }
                    set { SetStaticFieldValue<System.Double>(21, value); }
                }
                #endregion

                /// <summary>
                /// Each item is tagged with the enclosing ETFList.TAGNUM, the same tag that the
                /// group itself uses.
                /// </summary>
                public ETFListItem() : base(TAGNUM) {}
                /// <summary>
                /// Returns a blank item, which gives the base item class a way to make new
                /// instances of this exact type.
                /// </summary>
                protected override object NewObject() {return new ETFListItem();}
            }
        }
    }
    #endregion

}
