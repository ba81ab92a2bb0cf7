/*
 * Defines the answer message with code 80092, which carries one security's basic information as 64
 * typed field objects stored in numbered slots of the BusinessMessage base. Each property reads
 * its slot from StaticFields with an as-cast and writes it through SetStaticFieldValue. Each uses
 * the same number as its DataMember Order, so the slot, the serialized position and the accessor
 * stay tied together. The static constructor runs once and, under a lock on the inherited
 * FieldTagNums list, registers the base tags, then this message's 64 tags, then the 60 tags it
 * requires.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using QUABETRO;
using System.Runtime.Serialization;


namespace Protocol
{
    #region MKTSubscribeBasicInfoANS

    /// <summary>
    /// As a data contract, only the DataMember properties below are serialized, in ascending Order
    /// from 5 to 68, after any members the base contract contributes. Because EmitDefaultValue is
    /// false, a property whose value is null is left out of the output rather than written as null.
    /// </summary>
    [DataContract(Namespace = "http://trading.example/Protocol")]
    public sealed class MKTSubscribeBasicInfoANS : BusinessMessage<MKTSubscribeBasicInfoANS>
    {
        #region private methods
        /// <summary>
        /// Builds the new object through the public constructor, so the instance it returns already
        /// carries MSGCODE. Being protected, it is reachable from the class hierarchy but not from
        /// outside callers.
        /// </summary>
        protected override object NewObject()
        {
            return new MKTSubscribeBasicInfoANS();
        }
        #endregion

        #region message declaration

        /// <summary>
        /// Passed to the base constructor, so every instance of this class is stamped with 80092;
        /// changing the number changes the code every new object carries.
        /// </summary>
        public const uint MSGCODE = 80092; //消息码号

        #endregion

        #region constructors

        /// <summary>
        /// Forwards MSGCODE to the base and sets none of the 64 properties, so a new message holds
        /// only what the base constructor establishes until setters run.
        /// </summary>
        public MKTSubscribeBasicInfoANS()
            : base(MSGCODE)
        {
        }
        #endregion

        #region static constructor

        /// <summary>
        /// Runs at most once per application domain, before the first instance is created or a
        /// static member is touched. It fills two tag tables: every field tag the message can hold,
        /// and the subset it requires.
        /// </summary>
        static MKTSubscribeBasicInfoANS()
        {
            // Locks on the SyncRoot of the inherited FieldTagNums list, so other code taking the
            // same lock never sees the list half filled. The required-tag append below also runs
            // inside this lock.
            lock (((ICollection)FieldTagNums).SyncRoot)
            {
                // The list is filled only while it is still empty, so an already populated list is
                // left as it is and this block never adds its tags twice.
                if (FieldTagNums.Count == 0)
                {
                    // Base tags go in first, so this class's tags follow them in the list rather
                    // than preceding them.
                    FieldTagNums.AddRange(BusinessMessage<MKTSubscribeBasicInfoANS>.GetBaseFieldTags());

                    // These 64 tags follow the same sequence as the properties, QuotationSource at
                    // slot 5 through StkOrderStatus at slot 68, one tag per property. A property
                    // added to the class gets its tag appended here too.
                    FieldTagNums.AddRange(new List<ushort>() 
                {
                       FieldNumbers.QuotationSource,FieldNumbers.ActionFlag,FieldNumbers.StockBasicInfoStaticVer,FieldNumbers.StockBasicInfoDynamicVer,FieldNumbers.TradeTimeZone,FieldNumbers.ExchIDEx,FieldNumbers.ExchID,
                    FieldNumbers.StkID,FieldNumbers.UserOwnerID,FieldNumbers.StkName,FieldNumbers.StkType,FieldNumbers.TradeType,FieldNumbers.StkIndustryType,
                    FieldNumbers.BeginDate,FieldNumbers.OrderPriceUnit,FieldNumbers.Decimal,FieldNumbers.TradeUnit,FieldNumbers.TradeStatus,FieldNumbers.SuspendedFlag,
                    FieldNumbers.LowBuyQtyLimit,FieldNumbers.LowSellQtyLimit,FieldNumbers.HighBuyQtyLimit,FieldNumbers.HighSellQtyLimit,
                    FieldNumbers.TotalCirculatingShare,FieldNumbers.AccuredInterest,FieldNumbers.PrevTotalMktKnockQty,FieldNumbers.PrevTotalMktKnockAmt,FieldNumbers.TotalIssueQty,FieldNumbers.convertQty,
                    FieldNumbers.MarketTime,FieldNumbers.TradeDay,FieldNumbers.MaxOrderPrice,FieldNumbers.MinOrderPrice,FieldNumbers.Closeprice,FieldNumbers.OpenPrice,FieldNumbers.EndDate,FieldNumbers.AccountDate,
                    FieldNumbers.OpenPosition,FieldNumbers.PreOpenPosition,FieldNumbers.ContractTimes,FieldNumbers.ContractSerialNo,FieldNumbers.PreSettlementPrice,FieldNumbers.SettlementPrice,
                    FieldNumbers.TotalQty,FieldNumbers.IndexName,FieldNumbers.TrackIndexID,FieldNumbers.F_productId,FieldNumbers.StkDeliveryDays,
                    FieldNumbers.MaxLimitOrderQty,FieldNumbers.MinLimitOrderQty,FieldNumbers.MaxMarketOrderQty,FieldNumbers.MinMarketOrderQty,
                    FieldNumbers.F_MappingContractId,FieldNumbers.RepurchaseDay,FieldNumbers.OptionCPFlag,FieldNumbers.ExecPrice,
                    FieldNumbers.BasicStkId,FieldNumbers.OptionType,FieldNumbers.HV,FieldNumbers.BigMarginFlag,FieldNumbers.FundApplyRedemptionPrice,FieldNumbers.MarketMarkerQty,FieldNumbers.TransferType ,FieldNumbers.StkOrderStatus
                });
                }

                // initialize required field numbers
                List<ushort> staticRequired = Component<MKTSubscribeBasicInfoANS>.StaticRequireFieldTagNums;
                // Appends 60 of the 64 tags as required. BigMarginFlag, FundApplyRedemptionPrice,
                // MarketMarkerQty and TransferType are left out and so are optional, while
                // StkOrderStatus, last in the field list, is required. This append sits outside
                // the empty-list check, so it runs whenever the static constructor does.
                staticRequired.AddRange(new List<ushort>() { FieldNumbers.QuotationSource,FieldNumbers.ActionFlag,FieldNumbers.StockBasicInfoStaticVer,FieldNumbers.StockBasicInfoDynamicVer,FieldNumbers.TradeTimeZone,FieldNumbers.ExchIDEx, FieldNumbers.ExchID,
                    FieldNumbers.StkID,FieldNumbers.UserOwnerID,FieldNumbers.StkName,FieldNumbers.StkType,FieldNumbers.TradeType,FieldNumbers.StkIndustryType,
                    FieldNumbers.BeginDate,FieldNumbers.OrderPriceUnit,FieldNumbers.Decimal,FieldNumbers.TradeUnit,FieldNumbers.TradeStatus,FieldNumbers.SuspendedFlag,
                    FieldNumbers.LowBuyQtyLimit,FieldNumbers.LowSellQtyLimit,FieldNumbers.HighBuyQtyLimit,FieldNumbers.HighSellQtyLimit,
                    FieldNumbers.TotalCirculatingShare,FieldNumbers.AccuredInterest,FieldNumbers.PrevTotalMktKnockQty,FieldNumbers.PrevTotalMktKnockAmt,FieldNumbers.TotalIssueQty,FieldNumbers.convertQty,
                    FieldNumbers.MarketTime,FieldNumbers.TradeDay,FieldNumbers.MaxOrderPrice,FieldNumbers.MinOrderPrice,FieldNumbers.Closeprice,FieldNumbers.OpenPrice,FieldNumbers.EndDate,FieldNumbers.AccountDate,
                    FieldNumbers.OpenPosition,FieldNumbers.PreOpenPosition,FieldNumbers.ContractTimes,FieldNumbers.ContractSerialNo,FieldNumbers.PreSettlementPrice,FieldNumbers.SettlementPrice,
                    FieldNumbers.TotalQty,FieldNumbers.IndexName,FieldNumbers.TrackIndexID,FieldNumbers.F_productId,FieldNumbers.StkDeliveryDays,
                    FieldNumbers.MaxLimitOrderQty,FieldNumbers.MinLimitOrderQty,FieldNumbers.MaxMarketOrderQty,FieldNumbers.MinMarketOrderQty,
                    FieldNumbers.F_MappingContractId,FieldNumbers.RepurchaseDay,FieldNumbers.OptionCPFlag,FieldNumbers.ExecPrice,
                    FieldNumbers.BasicStkId,FieldNumbers.OptionType,FieldNumbers.HV,FieldNumbers.StkOrderStatus });
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// 行情来源
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public StringField QuotationSource
        {
            // The as-cast yields null when slot 5 is empty or holds a field object of another
            // class, so callers check for null before reading. Every property here uses one number
            // for both its slot and its Order; a new property would take the next free pair, 69.
            get { return this.StaticFields[5] as StringField; }
            // Assignment goes through the base's SetStaticFieldValue rather than writing the array
            // directly, using the same slot number as the getter.
            set { this.SetStaticFieldValue(5, value); }
        }

        /// <summary>
        /// 操作方式,0-清理缓存,1-正常接收
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public CharField ActionFlag
        {
            // A CharField of the required set; a null result means the flag slot was never filled,
            // which is distinct from any character it could hold.
            get { return this.StaticFields[6] as CharField; }
            set { this.SetStaticFieldValue(6, value); }
        }

        /// <summary>
        /// 股票静态代码数据库版本号
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 7)]
        public Int64Field StockBasicInfoStaticVer
        {
            // Slots 7 and 8 both hold Int64Field objects. If their indices were swapped, neither
            // getter would return null; the two versions would silently trade places.
            get { return this.StaticFields[7] as Int64Field; }
            set { this.SetStaticFieldValue(7, value); }
        }

        /// <summary>
        /// 股票动态代码数据库版本号
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 8)]
        public Int64Field StockBasicInfoDynamicVer
        {
            get { return this.StaticFields[8] as Int64Field; }
            // Writes slot 8; it stays paired with the getter above and must not reuse slot 7.
            set { this.SetStaticFieldValue(8, value); }
        }

        /// <summary>
        /// 交易时间段明细
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 9)]
        public StringField TradeTimeZone
        {
            // A null here drops TradeTimeZone from serialized output, because EmitDefaultValue is
            // false; an empty string object would still be written.
            get { return this.StaticFields[9] as StringField; }
            set { this.SetStaticFieldValue(9, value); }
        }

        /// <summary>
        /// 交易所全称
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 10)]
        public StringField ExchIDEx
        {
            // The two exchange fields differ in type: slot 10 holds a StringField and slot 11 a
            // CharField. Each getter returns null if the other's field class ends up in its slot.
            get { return this.StaticFields[10] as StringField; }
            set { this.SetStaticFieldValue(10, value); }
        }

        /// <summary>
        /// 交易所
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 11)]
        public CharField ExchID
        {
            get { return this.StaticFields[11] as CharField; }
            set { this.SetStaticFieldValue(11, value); }
        }

        /// <summary>
        /// 证券代码
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 12)]
        public StringField StkID
        {
            // StkID is among the required tags registered by the static constructor.
            get { return this.StaticFields[12] as StringField; }
            set { this.SetStaticFieldValue(12, value); }
        }

        /// <summary>
        /// 用户符号
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 13)]
        public StringField UserOwnerID
        {
            get { return this.StaticFields[13] as StringField; }
            set { this.SetStaticFieldValue(13, value); }
        }

        /// <summary>
        /// 证券名称
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 14)]
        public StringField StkName
        {
            get { return this.StaticFields[14] as StringField; }
            set { this.SetStaticFieldValue(14, value); }
        }

        /// <summary>
        /// 证券类型
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 15)]
        public StringField StkType
        {
            get { return this.StaticFields[15] as StringField; }
            set { this.SetStaticFieldValue(15, value); }
        }

        /// <summary>
        /// 交易分类标记，用于区分证券交易分类
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 16)]
        public StringField TradeType
        {
            get { return this.StaticFields[16] as StringField; }
            set { this.SetStaticFieldValue(16, value); }
        }

        /// <summary>
        /// 行业分类
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 17)]
        public StringField StkIndustryType
        {
            get { return this.StaticFields[17] as StringField; }
            set { this.SetStaticFieldValue(17, value); }
        }

        /// <summary>
        /// 上市日期，记录证券上市的第1天日期，例如：证券上市首日为2001年10月10日，则该字段记录值为20011010
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 18)]
        public Int64Field BeginDate
        {
            // Because the value follows the year-month-day layout shown above, numeric order
            // equals date order: 20011010 is less than 20311015, so dates compare directly as
            // integers.
            get { return this.StaticFields[18] as Int64Field; }
            set { this.SetStaticFieldValue(18, value); }
        }

        /// <summary>
        /// 报价/申报价格单位
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 19)]
        public DoubleField OrderPriceUnit
        {
            get { return this.StaticFields[19] as DoubleField; }
            set { this.SetStaticFieldValue(19, value); }
        }

        /// <summary>
        /// 证券小数精度
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 20)]
        public Int32Field Decimal
        {
            // The property named Decimal hides the System.Decimal type name for simple-name lookup
            // inside this class, so code here needing the numeric type writes decimal or
            // System.Decimal.
            get { return this.StaticFields[20] as Int32Field; }
            set { this.SetStaticFieldValue(20, value); }
        }

        /// <summary>
        /// 报价/申报单位
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 21)]
        public Int32Field TradeUnit
        {
            get { return this.StaticFields[21] as Int32Field; }
            set { this.SetStaticFieldValue(21, value); }
        }

        /// <summary>
        /// 交易状态
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 22)]
        public CharField TradeStatus
        {
            // TradeStatus and SuspendedFlag sit in adjacent slots 22 and 23, both as CharField, so
            // an index mix-up between them returns the wrong flag instead of null.
            get { return this.StaticFields[22] as CharField; }
            set { this.SetStaticFieldValue(22, value); }
        }

        /// <summary>
        /// 停牌标记
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 23)]
        public CharField SuspendedFlag
        {
            get { return this.StaticFields[23] as CharField; }
            set { this.SetStaticFieldValue(23, value); }
        }

        /// <summary>
        /// 限价单买数量门槛
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 24)]
        public Int64Field LowBuyQtyLimit
        {
            // Slots 24 to 27 hold the four buy and sell quantity limits, all as Int64Field. Like
            // the adjacent version slots, a wrong index here goes unnoticed at runtime.
            get { return this.StaticFields[24] as Int64Field; }
            set { this.SetStaticFieldValue(24, value); }
        }

        /// <summary>
        /// 限价单卖数量门槛
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 25)]
        public Int64Field LowSellQtyLimit
        {
            get { return this.StaticFields[25] as Int64Field; }
            set { this.SetStaticFieldValue(25, value); }
        }

        /// <summary>
        /// 限价单买数量上限
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 26)]
        public Int64Field HighBuyQtyLimit
        {
            get { return this.StaticFields[26] as Int64Field; }
            set { this.SetStaticFieldValue(26, value); }
        }

        /// <summary>
        /// 限价单卖数量上限
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 27)]
        public Int64Field HighSellQtyLimit
        {
            get { return this.StaticFields[27] as Int64Field; }
            set { this.SetStaticFieldValue(27, value); }
        }

        /// <summary>
        /// 全流通总股本
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 28)]
        public Int64Field TotalCirculatingShare
        {
            get { return this.StaticFields[28] as Int64Field; }
            set { this.SetStaticFieldValue(28, value); }
        }

        /// <summary>
        /// 债券应计利息
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 29)]
        public DoubleField AccuredInterest
        {
            // With no Name set on DataMember, the serialized member name is the property name as
            // spelled. Renaming AccuredInterest therefore changes what goes on the wire as well as
            // the code.
            get { return this.StaticFields[29] as DoubleField; }
            set { this.SetStaticFieldValue(29, value); }
        }

        /// <summary>
        /// 上一交易日累计成交数量
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 30)]
        public Int64Field PrevTotalMktKnockQty
        {
            // PrevTotalMktKnockQty is an Int64Field, while the amount in slot 31 is a DoubleField;
            // the quantity and amount pair is read through different field classes.
            get { return this.StaticFields[30] as Int64Field; }
            set { this.SetStaticFieldValue(30, value); }
        }

        /// <summary>
        /// 上一交易日累计成交金额
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 31)]
        public DoubleField PrevTotalMktKnockAmt
        {
            get { return this.StaticFields[31] as DoubleField; }
            set { this.SetStaticFieldValue(31, value); }
        }

        /// <summary>
        /// 上市总股数
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 32)]
        public Int64Field TotalIssueQty
        {
            get { return this.StaticFields[32] as Int64Field; }
            set { this.SetStaticFieldValue(32, value); }
        }

        /// <summary>
        /// 可转换股数
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 33)]
        public Int32Field convertQty
        {
            // Lowercase convertQty is serialized under exactly that name. It is an Int32Field,
            // unlike TotalIssueQty in slot 32, which is an Int64Field.
            get { return this.StaticFields[33] as Int32Field; }
            set { this.SetStaticFieldValue(33, value); }
        }

        /// <summary>
        /// 市场时间
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 34)]
        public StringField MarketTime
        {
            // MarketTime is held as a StringField, unlike the Int64Field dates around it, so it
            // cannot be compared numerically the way TradeDay can.
            get { return this.StaticFields[34] as StringField; }
            set { this.SetStaticFieldValue(34, value); }
        }

        /// <summary>
        /// 交易日
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 35)]
        public Int64Field TradeDay
        {
            get { return this.StaticFields[35] as Int64Field; }
            set { this.SetStaticFieldValue(35, value); }
        }

        /// <summary>
        /// 最高委托价
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 36)]
        public DoubleField MaxOrderPrice
        {
            // MaxOrderPrice and MinOrderPrice occupy adjacent DoubleField slots 36 and 37; no
            // check here keeps the maximum above the minimum.
            get { return this.StaticFields[36] as DoubleField; }
            set { this.SetStaticFieldValue(36, value); }
        }

        /// <summary>
        /// 最低委托价
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 37)]
        public DoubleField MinOrderPrice
        {
            get { return this.StaticFields[37] as DoubleField; }
            set { this.SetStaticFieldValue(37, value); }
        }

        /// <summary>
        /// 收盘价
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 38)]
        public DoubleField Closeprice
        {
            // Closeprice keeps its lowercase p, and that spelling is also its serialized member
            // name and its FieldNumbers tag name.
            get { return this.StaticFields[38] as DoubleField; }
            set { this.SetStaticFieldValue(38, value); }
        }

        /// <summary>
        /// 开盘价
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 39)]
        public DoubleField OpenPrice
        {
            get { return this.StaticFields[39] as DoubleField; }
            set { this.SetStaticFieldValue(39, value); }
        }

        /// <summary>
        /// 到期日，记录投资品种的本息到期或本金到期的日期，例如：国债发行日期为2001年10月15日，到期日为2031年10月15日，则该字段记录值为 20311015
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 40)]
        public Int64Field EndDate
        {
            // Under the year-month-day layout, 20311015 minus 20011015 is 300000, not a day count,
            // so durations need conversion to real dates before subtracting.
            get { return this.StaticFields[40] as Int64Field; }
            set { this.SetStaticFieldValue(40, value); }
        }

        /// <summary>
        /// 债券付息日
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 41)]
        public Int64Field AccountDate
        {
            get { return this.StaticFields[41] as Int64Field; }
            set { this.SetStaticFieldValue(41, value); }
        }

        /// <summary>
        /// 持仓量
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 42)]
        public Int64Field OpenPosition
        {
            // OpenPosition and PreOpenPosition are adjacent Int64Field slots 42 and 43, a
            // same-type pair like the versions at slots 7 and 8.
            get { return this.StaticFields[42] as Int64Field; }
            set { this.SetStaticFieldValue(42, value); }
        }

        /// <summary>
        /// 昨持仓量
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 43)]
        public Int64Field PreOpenPosition
        {
            get { return this.StaticFields[43] as Int64Field; }
            set { this.SetStaticFieldValue(43, value); }
        }

        /// <summary>
        /// 合约乘数
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 44)]
        public Int32Field ContractTimes
        {
            // ContractTimes and ContractSerialNo share the Int32Field class in slots 44 and 45.
            get { return this.StaticFields[44] as Int32Field; }
            set { this.SetStaticFieldValue(44, value); }
        }

        /// <summary>
        /// 合约系列号
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 45)]
        public Int32Field ContractSerialNo
        {
            get { return this.StaticFields[45] as Int32Field; }
            set { this.SetStaticFieldValue(45, value); }
        }

        /// <summary>
        /// 昨结算价
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 46)]
        public DoubleField PreSettlementPrice
        {
            // PreSettlementPrice in slot 46 and SettlementPrice in slot 47 are both DoubleField;
            // setting one leaves the other unchanged.
            get { return this.StaticFields[46] as DoubleField; }
            set { this.SetStaticFieldValue(46, value); }
        }

        /// <summary>
        /// 结算价
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 47)]
        public DoubleField SettlementPrice
        {
            get { return this.StaticFields[47] as DoubleField; }
            set { this.SetStaticFieldValue(47, value); }
        }

        /// <summary>
        /// 总数量
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 48)]
        public Int32Field TotalQty
        {
            // TotalQty is an Int32Field, while the position quantities in slots 42 and 43 are
            // Int64Field.
            get { return this.StaticFields[48] as Int32Field; }
            set { this.SetStaticFieldValue(48, value); }
        }

        /// <summary>
        /// 指数名
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 49)]
        public StringField IndexName
        {
            get { return this.StaticFields[49] as StringField; }
            set { this.SetStaticFieldValue(49, value); }
        }

        /// <summary>
        /// 跟踪指数代码
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 50)]
        public StringField TrackIndexID
        {
            // TrackIndexID is a separate StringField from IndexName in slot 49; the two are set
            // independently.
            get { return this.StaticFields[50] as StringField; }
            set { this.SetStaticFieldValue(50, value); }
        }

        /// <summary>
        /// 基金产品简码
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 51)]
        public StringField F_productId
        {
            get { return this.StaticFields[51] as StringField; }
            set { this.SetStaticFieldValue(51, value); }
        }

        /// <summary>
        /// T+N 交易日
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 52)]
        public Int16Field StkDeliveryDays
        {
            // StkDeliveryDays is one of three Int16Field slots, together with RepurchaseDay at 58
            // and BigMarginFlag at 64.
            get { return this.StaticFields[52] as Int16Field; }
            set { this.SetStaticFieldValue(52, value); }
        }

        /// <summary>
        /// 最大限价单数量
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 53)]
        public Int32Field MaxLimitOrderQty
        {
            // Slots 53 to 56 hold the limit and market order quantity bounds as Int32Field. They
            // are separate from the Int64Field limits in slots 24 to 27, and the two groups are
            // not cross-checked here.
            get { return this.StaticFields[53] as Int32Field; }
            set { this.SetStaticFieldValue(53, value); }
        }

        /// <summary>
        /// 最小限价单数量
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 54)]
        public Int32Field MinLimitOrderQty
        {
            get { return this.StaticFields[54] as Int32Field; }
            set { this.SetStaticFieldValue(54, value); }
        }

        /// <summary>
        /// 最大市价单数量
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 55)]
        public Int32Field MaxMarketOrderQty
        {
            get { return this.StaticFields[55] as Int32Field; }
            set { this.SetStaticFieldValue(55, value); }
        }

        /// <summary>
        /// 最小市价单数量
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 56)]
        public Int32Field MinMarketOrderQty
        {
            get { return this.StaticFields[56] as Int32Field; }
            set { this.SetStaticFieldValue(56, value); }
        }

        /// <summary>
        /// 映射合约代码
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 57)]
        public StringField F_MappingContractId
        {
            // F_MappingContractId is serialized under that exact name, underscore and prefix
            // included, as is F_productId in slot 51.
            get { return this.StaticFields[57] as StringField; }
            set { this.SetStaticFieldValue(57, value); }
        }

        /// <summary>
        /// 回购期限
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 58)]
        public Int16Field RepurchaseDay
        {
            get { return this.StaticFields[58] as Int16Field; }
            set { this.SetStaticFieldValue(58, value); }
        }

        /// <summary>
        /// 认购认沽标志
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 59)]
        public CharField OptionCPFlag
        {
            // OptionCPFlag in slot 59 and OptionType in slot 62 are both CharField and both
            // required.
            get { return this.StaticFields[59] as CharField; }
            set { this.SetStaticFieldValue(59, value); }
        }

        /// <summary>
        /// 行权价
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 60)]
        public DoubleField ExecPrice
        {
            // ExecPrice is a required DoubleField.
            get { return this.StaticFields[60] as DoubleField; }
            set { this.SetStaticFieldValue(60, value); }
        }

        /// <summary>
        /// 基础证券代码
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 61)]
        public StringField BasicStkId
        {
            get { return this.StaticFields[61] as StringField; }
            set { this.SetStaticFieldValue(61, value); }
        }

        /// <summary>
        /// 行权方式
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 62)]
        public CharField OptionType
        {
            get { return this.StaticFields[62] as CharField; }
            set { this.SetStaticFieldValue(62, value); }
        }

        /// <summary>
        /// 历史波动率
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 63)]
        public DoubleField HV
        {
            // HV is a DoubleField in slot 63 and is the last required tag before the four optional
            // ones.
            get { return this.StaticFields[63] as DoubleField; }
            set { this.SetStaticFieldValue(63, value); }
        }

        /// <summary>
        /// 大边保证金标志
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 64)]
        public Int16Field BigMarginFlag
        {
            // BigMarginFlag is not among the required tags, so a message without it still has
            // every required tag.
            get { return this.StaticFields[64] as Int16Field; }
            set { this.SetStaticFieldValue(64, value); }
        }

        /// <summary>
        /// 申赎基准净值
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 65)]
        public DoubleField FundApplyRedemptionPrice
        {
            // FundApplyRedemptionPrice is optional. Left null, it is omitted from serialized
            // output because EmitDefaultValue is false.
            get { return this.StaticFields[65] as DoubleField; }
            set { this.SetStaticFieldValue(65, value); }
        }

        /// <summary>
        /// 做市商持仓量
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 66)]
        public Int32Field MarketMarkerQty
        {
            // MarketMarkerQty is an optional Int32Field; its spelling is its serialized member
            // name and its tag name.
            get { return this.StaticFields[66] as Int32Field; }
            set { this.SetStaticFieldValue(66, value); }
        }

        /// <summary>
        /// 转托管类型
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 67)]
        public StringField TransferType
        {
            // TransferType is the last optional field. It is a StringField, so null and an empty
            // string serialize differently.
            get { return this.StaticFields[67] as StringField; }
            set { this.SetStaticFieldValue(67, value); }
        }

        /// <summary>
        /// 委托状态
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 68)]
        public CharField StkOrderStatus
        {
            // Slot 68 is the highest slot used. StkOrderStatus is the only field after the four
            // optional ones that the static constructor lists as required.
            get { return this.StaticFields[68] as CharField; }
            set { this.SetStaticFieldValue(68, value); }
        }
          #endregion
    }

    #endregion
}
