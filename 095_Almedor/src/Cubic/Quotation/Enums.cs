using System;
using System.ComponentModel.DataAnnotations;

namespace Cubic.Quotation
{
    /// <summary>
    /// Numbering starts at 1, so default(ChartCategory), which is 0, matches no named period and
    /// can flag an unset category.
    /// </summary>
    public enum ChartCategory : uint
    {
        Tick = 1,
        Second = 2,
        Minute = 3,
        Daily = 4,
        Weekly = 5,
        Monthly = 6,
        Quarterly = 7,
        Yearly = 8
    }

    /// <summary>
    /// Each market is identified by a three-character code string.
    /// </summary>
    internal static class MarketCode
    {
        internal const String CN_StockL1 = "Q01";//沪深A股一档行情数据
        internal const String CN_StockL2 = "Q02";//沪深A股二档行情数据
        internal const String CN_Hongkong = "Q0H";//香港股票行情数据
        internal const String CN_FFuture = "QFF";//中金所金融期货
        internal const String CN_SFuture = "QSF";//上期所期货市场
        internal const String CN_DFuture = "QDF";//大商所商品期货
        internal const String CN_ZFuture = "QZF";//郑商所商品期货
        internal const String CN_SOption = "QOS";//上交所期权
        internal const String CN_FOption = "QOF";//深交所权证、期权
        internal const String CN_Combo = "QCI";//期货套利合约行情数据
        internal const String CN_Transfer = "QNQ";//转板合约转板信息
    }

    /// <summary>
    /// 市场状态
    /// </summary>
    public enum MarketStatus : byte
    {
        /// <summary>
        /// 闭市
        /// </summary>
        Closed = 0,
        /// <summary>
        /// 清算
        /// </summary>
        Cleared = 1,
        /// <summary>
        /// 开市
        /// </summary>
        Open,
        /// <summary>
        /// 未开市
        /// </summary>
        NotOpen
    }

    /// <summary>
    /// IGroup uses the value 3 and Option uses 4; stored values depend on these numbers staying
    /// fixed.
    /// </summary>
    public enum SymbolType : ushort
    {
        Stock = 0,
        Index = 1,
        Future = 2,
        IGroup = 3,
        Option = 4,
        /// <summary>
        /// 场外(柜台)产品
        /// </summary>
        OTC = 5,
        /// <summary>
        /// 非标准商品(现货)
        /// </summary>
        NonStandardCommodity = 6,
        /// <summary>
        /// 可交换债 (exchangeable bond; 038 skips it)
        /// </summary>
        EB = 7,
        /// <summary>
        /// 基金 (014 uses it)
        /// </summary>
        Fund = 8,
    }

    /// <summary>
    /// Normal is 0, so a default SymbolStatus reads as normal trading.
    /// </summary>
    public enum SymbolStatus : ushort
    {
        [Display(Name = "")]
        Normal = 0,
        [Display(Name = "涨停")]
        SurgedLimit = 1,
        [Display(Name = "跌停")]
        DeclineLimit = 2,
        [Display(Name = "停牌")]
        Suspension = 3,
        [Display(Name = "开盘前")]
        PreOpen = 4,
        [Display(Name = "收盘")]
        Closing = 5,
        NoUpDown_UnlimitedBuy = 6,
        NoUpDown_UnlimitedSell = 7,
    }

    /// <summary>
    /// 证券字段
    /// </summary>
    public enum SymbolField : uint
    {
        /// <summary>
        /// Members marked BaseInfoField run from 0 to 43.
        /// </summary>
        [BaseInfoField]
        /// <summary>
        /// 品种代码
        /// </summary>
        Code = 0,
        [BaseInfoField]
        /// <summary>
        /// 品种名称
        /// </summary>
        Name = 1,
        [BaseInfoField]
        /// <summary>
        /// 市场代码
        /// </summary>
        ExchID = 2,
        [BaseInfoField]
        /// <summary>
        /// 证券类别
        /// </summary>
        Type = 3,
        [BaseInfoField]
        /// <summary>
        /// 交易类型
        /// </summary>
        TradeType,
        [BaseInfoField]
        /// <summary>
        /// 转板类型
        /// </summary>
        TransferType,
        [BaseInfoField]
        /// <summary>
        /// 所处行业
        /// </summary>
        IndustryType,
        [BaseInfoField]
        /// <summary>
        /// 当日最高申报价格
        /// </summary>
        MaxOrderPrice,
        [BaseInfoField]
        /// <summary>
        /// 当日最低申报价格
        /// </summary>
        MinOrderPrice,
        [BaseInfoField]
        /// <summary>
        /// 昨日收盘价
        /// </summary>
        ClosePrice,
        [BaseInfoField]
        /// <summary>
        /// 今天开盘价
        /// </summary>
        OpenPrice,
        [BaseInfoField]
        /// <summary>
        /// 上市日期
        /// </summary>
        BegingDate,
        [BaseInfoField]
        /// <summary>
        /// 退市日期
        /// </summary>
        EndDate,
        [BaseInfoField]
        /// <summary>
        /// 交易所规定证券价格单位
        /// </summary>
        OrderPriceUnit,
        [BaseInfoField]
        /// <summary>
        /// 交易所规定价格小数位数
        /// </summary>
        Decimal,
        [BaseInfoField]
        /// <summary>
        /// 昨日持仓量
        /// </summary>
        OpenPosition,
        [BaseInfoField]
        /// <summary>
        /// 交易所规定证券交易数量单位
        /// </summary>
        TradeUnit,
        [BaseInfoField]
        /// <summary>
        /// 证券交易状态
        /// </summary>
        TradeStatus,
        [BaseInfoField]
        /// <summary>
        /// 证券委托板块状态
        /// </summary>
        StkOrderStatus,
        [BaseInfoField]
        /// <summary>
        /// 是否停牌
        /// </summary>
        SuspendedFlag,
        [BaseInfoField]
        /// <summary>
        /// 下限买入数量
        /// </summary>
        LowBuyQtyLimit,
        [BaseInfoField]
        /// <summary>
        /// 下限卖出数量
        /// </summary>
        LowSellQtyLimit,
        [BaseInfoField]
        /// <summary>
        /// 上限买入数量
        /// </summary>
        HighBuyQtyLimit,
        [BaseInfoField]
        /// <summary>
        /// 上限卖出数量
        /// </summary>
        HighSellQtyLimit,
        [BaseInfoField]
        /// <summary>
        /// 流通股本
        /// </summary>
        TotalCirculatingShare,
        [BaseInfoField]
        /// <summary>
        /// 债券类固收品种的应计利息
        /// </summary>
        AccuredInterest,
        [BaseInfoField]
        /// <summary>
        /// 盘前成交总手
        /// </summary>
        PreExchTotalKnockQty,
        [BaseInfoField]
        /// <summary>
        /// 盘前成交总金额
        /// </summary>
        PreExchTotalKnockAmt,
        [BaseInfoField]
        /// <summary>
        /// 期货的昨日收盘后持仓量
        /// </summary>
        PreOpenPosition,
        [BaseInfoField]
        /// <summary>
        /// 可转股债券的发行量
        /// </summary>
        TotalIssueQty,
        [BaseInfoField]
        /// <summary>
        /// 可转股债券的未转股余额
        /// </summary>
        ConvertQty,
        [BaseInfoField]
        /// <summary>
        /// 合约乘数
        /// </summary>
        ContractTimes,
        [BaseInfoField]
        /// <summary>
        /// 昨日结算价
        /// </summary>
        PreSettlementPrice,
        [BaseInfoField]
        /// <summary>
        /// 结算价格
        /// </summary>
        SettlementPrice,
        [BaseInfoField]
        /// <summary>
        /// 期权合约序列号
        /// </summary>
        ContractSerialNo,
        [BaseInfoField]
        /// <summary>
        /// 行权日T日
        /// </summary>
        AccountDate,
        [BaseInfoField]
        /// <summary>
        /// 品种编码 编码方式与股票的行业分类相同，适用于现货、期货相同货代品种的数据对比
        /// </summary>
        ProductID,
        [BaseInfoField]
        /// <summary>
        /// 跟踪的指数idnames
        /// </summary>
        TrackIndexID,
        [BaseInfoField]
        /// <summary>
        /// 实物交收期限 
        /// </summary>
        StkDeliveryDays,
        [BaseInfoField]
        /// <summary>
        /// 回购期
        /// </summary>
        RepurchaseDay,
        [BaseInfoField]
        /// <summary>
        /// 交易、跨市场转托管、跨市场对转单笔委托限价申报的最大数量
        /// </summary>
        MaxLimitOrderQty,
        [BaseInfoField]
        /// <summary>
        /// 交易、跨市场转托管、跨市场对转单笔委托限价申报的最小数量
        /// </summary>
        MinLimitOrderQty,
        [BaseInfoField]
        /// <summary>
        /// 交易、跨市场转托管、跨市场对转单笔委托市价申报的最大数量
        /// </summary>
        MaxMarketOrderQty,
        [BaseInfoField]
        /// <summary>
        /// 交易、跨市场转托管、跨市场对转单笔委托市价申报的最小数量
        /// </summary>
        MinMarketOrderQty,
        /// <summary>
        /// Tick fields run from KnockTime (44) to TradingPhaseStatus (66).
        /// </summary>
        [TickField]
        /// <summary>
        /// 时间分组（格式：YYYYMMDDHH24MISS）
        /// </summary>
        KnockTime,
        [TickField]
        /// <summary>
        /// 成交价格
        /// </summary>
        KnockPrice,
        [TickField]
        /// <summary>
        /// 成交数量
        /// </summary>
        KnockQty,
        /// <summary>
        /// The meaning depends on the instrument kind. For a security, with a last price of 10.50
        /// and a previous close of 10.00, Diff is 0.50.
        /// </summary>
        [TickField]
        /// <summary>
        /// 期货的开盘价跌幅；证券的最新价-昨日收盘价
        /// </summary>
        Diff,
        /// <summary>
        /// For a security, with a last price of 10.50 and a previous close of 10.00, DiffRate is
        /// 0.05.
        /// </summary>
        [TickField]
        /// <summary>
        /// 期货的开盘价涨跌幅；证券的（最新价-昨日收盘价）/昨日收盘价
        /// </summary>
        DiffRate,
        [TickField]
        /// <summary>
        /// 基金IOPV基金份额参考净值
        /// </summary>
        IOPV,
        /// <summary>
        /// Only the codes 1, 2 and 3 are defined for this field.
        /// </summary>
        [TickField]
        /// <summary>
        /// 交易特征（1-内盘成交 2-外盘成交 3-未定义成交）
        /// </summary>
        TradeProperties,
        [TickField]
        /// <summary>
        /// 成交笔数
        /// </summary>
        TradesCount,
        [TickField]
        /// <summary>
        /// 累计成交数量
        /// </summary>
        TotalKnockQty,
        [TickField]
        /// <summary>
        /// 成交金额
        /// </summary>
        KnockAmt,
        [TickField]
        /// <summary>
        /// 累计成交金额
        /// </summary>
        TotalKnockAmt,
        [TickField]
        /// <summary>
        /// 成交均价
        /// </summary>
        KnockAvgPrice,
        /// <summary>
        /// For example, if the five bid quantities sum to 900 and the five ask quantities sum to
        /// 600, the difference is 300.
        /// </summary>
        [TickField]
        /// <summary>
        /// 买量差额＝∑五档委买数量－∑五档委卖数量
        /// </summary>
        TotalBuyQtyDiff,
        [TickField]
        /// <summary>
        /// 卖量差额
        /// </summary>
        TotalSellQtyDiff,
        [TickField]
        /// <summary>
        /// 内含字段（仅集中竞价交易阶段才有效）
        /// </summary>
        PositDiff,
        [TickField]
        /// <summary>
        /// 内盘量
        /// </summary>
        InnerVolume,
        [TickField]
        /// <summary>
        /// 外盘量
        /// </summary>
        OuterVolume,
        [TickField]
        /// <summary>
        /// 不确定方向
        /// </summary>
        NotDefineVolume,
        [TickField]
        /// <summary>
        /// 最高价
        /// </summary>
        HighPrice,
        [TickField]
        /// <summary>
        /// 最低价
        /// </summary>
        LowPrice,
        [TickField]
        /// <summary>
        /// 跟踪指数成分证券的涨跌程度
        /// </summary>
        TrackIndexProfit,
        [TickField]
        /// <summary>
        /// 模拟计算涨跌幅
        /// </summary>
        ImitateIndexProfit,
        [TickField]
        /// <summary>
        /// 交易阶段状态
        /// </summary>
        TradingPhaseStatus,
        /// <summary>
        /// Order-book fields run from OccurTime (67) to VolumeRate (113).
        /// </summary>
        [BidAskField]
        /// <summary>
        /// 买卖时间（YYYYMMDDHH24MISS)
        /// </summary>
        OccurTime,
        /// <summary>
        /// The ten bid prices are consecutive: BuyPrice1 is 68 and BuyPrice10 is 77. Keeping levels
        /// adjacent lets level n be reached as BuyPrice1 + (n - 1).
        /// </summary>
        [BidAskField]
        /// <summary>
        /// 买一委托价格
        /// </summary>
        BuyPrice1,
        [BidAskField]
        /// <summary>
        /// 买二委托价格
        /// </summary>
        BuyPrice2,
        [BidAskField]
        /// <summary>
        /// 买三委托价格
        /// </summary>
        BuyPrice3,
        [BidAskField]
        /// <summary>
        /// 买四委托价格
        /// </summary>
        BuyPrice4,
        [BidAskField]
        /// <summary>
        /// 买五委托价格
        /// </summary>
        BuyPrice5,
        [BidAskField]
        /// <summary>
        /// 买六委托价格
        /// </summary>
        BuyPrice6,
        [BidAskField]
        /// <summary>
        /// 买七委托价格
        /// </summary>
        BuyPrice7,
        [BidAskField]
        /// <summary>
        /// 买八委托价格
        /// </summary>
        BuyPrice8,
        [BidAskField]
        /// <summary>
        /// 买九委托价格
        /// </summary>
        BuyPrice9,
        [BidAskField]
        /// <summary>
        /// 买十委托价格
        /// </summary>
        BuyPrice10,
        /// <summary>
        /// Ask prices span 78 to 87, exactly ten above the matching bid price.
        /// </summary>
        [BidAskField]
        /// <summary>
        /// 卖一申报价格
        /// </summary>
        SellPrice1,
        [BidAskField]
        /// <summary>
        /// 卖二申报价格
        /// </summary>
        SellPrice2,
        [BidAskField]
        /// <summary>
        /// 卖三申报价格
        /// </summary>
        SellPrice3,
        [BidAskField]
        /// <summary>
        /// 卖四申报价格
        /// </summary>
        SellPrice4,
        [BidAskField]
        /// <summary>
        /// 卖五申报价格
        /// </summary>
        SellPrice5,
        [BidAskField]
        /// <summary>
        /// 卖六申报价格
        /// </summary>
        SellPrice6,
        [BidAskField]
        /// <summary>
        /// 卖七申报价格
        /// </summary>
        SellPrice7,
        [BidAskField]
        /// <summary>
        /// 卖八申报价格
        /// </summary>
        SellPrice8,
        [BidAskField]
        /// <summary>
        /// 卖九申报价格
        /// </summary>
        SellPrice9,
        [BidAskField]
        /// <summary>
        /// 卖十申报价格
        /// </summary>
        SellPrice10,
        /// <summary>
        /// Bid quantities span 88 to 97, so BuyQtyN equals BuyPriceN + 20.
        /// </summary>
        [BidAskField]
        /// <summary>
        /// 买一数量
        /// </summary>
        BuyQty1,
        [BidAskField]
        /// <summary>
        /// 买二数量
        /// </summary>
        BuyQty2,
        [BidAskField]
        /// <summary>
        /// 买三数量
        /// </summary>
        BuyQty3,
        [BidAskField]
        /// <summary>
        /// 买四数量
        /// </summary>
        BuyQty4,
        [BidAskField]
        /// <summary>
        /// 买五数量
        /// </summary>
        BuyQty5,
        [BidAskField]
        /// <summary>
        /// 买六数量
        /// </summary>
        BuyQty6,
        [BidAskField]
        /// <summary>
        /// 买七数量
        /// </summary>
        BuyQty7,
        [BidAskField]
        /// <summary>
        /// 买八数量
        /// </summary>
        BuyQty8,
        [BidAskField]
        /// <summary>
        /// 买九数量
        /// </summary>
        BuyQty9,
        [BidAskField]
        /// <summary>
        /// 买十数量
        /// </summary>
        BuyQty10,
        /// <summary>
        /// Ask quantities span 98 to 107, so SellQtyN equals SellPriceN + 20.
        /// </summary>
        [BidAskField]
        /// <summary>
        /// 卖一数量
        /// </summary>
        SellQty1,
        [BidAskField]
        /// <summary>
        /// 卖二数量
        /// </summary>
        SellQty2,
        [BidAskField]
        /// <summary>
        /// 卖三数量
        /// </summary>
        SellQty3,
        [BidAskField]
        /// <summary>
        /// 卖四数量
        /// </summary>
        SellQty4,
        [BidAskField]
        /// <summary>
        /// 卖五数量
        /// </summary>
        SellQty5,
        [BidAskField]
        /// <summary>
        /// 卖六数量
        /// </summary>
        SellQty6,
        [BidAskField]
        /// <summary>
        /// 卖七数量
        /// </summary>
        SellQty7,
        [BidAskField]
        /// <summary>
        /// 卖八数量
        /// </summary>
        SellQty8,
        [BidAskField]
        /// <summary>
        /// 卖九数量
        /// </summary>
        SellQty9,
        [BidAskField]
        /// <summary>
        /// 卖十数量
        /// </summary>
        SellQty10,
        [BidAskField]
        /// <summary>
        /// 买入总量
        /// </summary>
        TotalBuyQty,
        [BidAskField]
        /// <summary>
        /// 买入均价
        /// </summary>
        BuyAvgPrice,
        [BidAskField]
        /// <summary>
        /// 卖出总量
        /// </summary>
        TotalSellQty,
        [BidAskField]
        /// <summary>
        /// 卖出均价
        /// </summary>
        SellAvgPrice,
        /// <summary>
        /// For example, a total bid volume of 300 and a total ask volume of 100 give 200.
        /// </summary>
        [BidAskField]
        /// <summary>
        /// 委托量差=委买总量-委卖总量
        /// </summary>
        VolumeDiff,
        /// <summary>
        /// For example, a total bid volume of 300 and a total ask volume of 100 give (300 - 100) /
        /// (300 + 100) = 50%.
        /// </summary>
        [BidAskField]
        /// <summary>
        /// 委比=(委买总量-委卖总量)/（委买总量+委卖总量）?100%
        /// </summary>
        VolumeRate,
        /// <summary>
        /// 隐含卖价
        /// </summary>
        AskImpliedPrice,
        /// <summary>
        /// 隐含卖量
        /// </summary>
        AskImpliedVolume,
        /// <summary>
        /// 隐含买价
        /// </summary>
        BidImpliedPrice,
        /// <summary>
        /// 隐含买量
        /// </summary>
        BidImpliedVolume,
        /// <summary>
        /// 历史波动率
        /// </summary>
        HistoryVolatilityRate,
        /// <summary>
        /// 委买笔数
        /// </summary>
        VBNData,
        /// <summary>
        /// 委卖笔数
        /// </summary>
        OBNData,
        /// <summary>
        /// 期权行情 (032's option list subscribes it)
        /// </summary>
        OptionMarket,
        /// <summary>
        /// 单笔涨幅
        /// </summary>
        CurrentSpean,
        /// <summary>
        /// 预计开盘数量
        /// </summary>
        IEPVol,
        /// <summary>
        /// 买入实时引用
        /// </summary>
        ExePricePrice,
        /// <summary>
        /// 买入可成交
        /// </summary>
        MaxPostion,
        /// <summary>
        /// 卖出实时引用
        /// </summary>
        ExePricePriceS,
        /// <summary>
        /// 卖出可成交
        /// </summary>
        MaxPostionS,
        /// <summary>
        /// 014 (每日信息) 订阅的字段
        /// </summary>
        ImbalanceQty,
        /// <summary>
        /// 014 (每日信息) 订阅的字段
        /// </summary>
        OverBoundRate,
        /// <summary>
        /// 014 (每日信息) 订阅的字段
        /// </summary>
        FMC,
        /// <summary>
        /// 卖出自动成本价(均价 卖出)
        /// </summary>
        SellAutoCostPrice,
        /// <summary>
        /// 分时走势数据
        /// </summary>
        TrendData,
        /// <summary>
        /// 静态数据
        /// </summary>
        StaticVariable,
    }
}
