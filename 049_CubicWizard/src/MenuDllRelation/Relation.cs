namespace MenuDllRelation
{
    /// <summary>
    /// 插件标识符定义类
    /// </summary>
    public static class Relation
    {
        /// <summary>
        /// 示例示窗口
        /// </summary>
        public static readonly string DefaultWindow2 = "DefaultWindow2";

        /// <summary>
        /// 客户信息设置
        /// </summary>
        public static readonly string SETMemberInfo = "SETMemberInfo";
        
        /// <summary>
        /// 帐户设置
        /// </summary>
        public static readonly string SETAcctManager = "SETAcctManager";

        /// <summary>
        /// 帐户设置
        /// </summary>
        public static readonly string ShowAcctManager = "ShowAccount";

        /// <summary>
        /// 帐户设置
        /// </summary>
        public static readonly string ShowPBAcctManager = "ShowPBAccount";

        /// <summary>
        /// 交易参数设置
        /// </summary>
        public static readonly string SETTradeParameter = "SETTradeParameter";

        /// <summary>
        /// 指数分时
        /// </summary>
        public static readonly string MKTIndexTendencyChart = "MKTIndexTendencyChart";

        /// <summary>
        /// 指数行情
        /// </summary>
        public static readonly string MKTIndexQuotation = "MKTIndexQuotation";

        /// <summary>
        /// 指数详情
        /// </summary>
        public static readonly string MKTIndexDetail = "MKTIndexDetail";

        /// <summary>
        /// 个股分时
        /// </summary>
        public static readonly string MKTStockTendencyChart = "MKTStockTendencyChart";

        /// <summary>
        /// 股票行情
        /// </summary>
        public static readonly string MKTStockQuotation = "MKTStockQuotation";

        /// <summary>
        /// 股票详情
        /// </summary>
        public static readonly string MKTStockDetail = "MKTStockDetail";

        /// <summary>
        /// 期货分时
        /// </summary>
        public static readonly string MKTFutureTendencyChart = "MKTFutureTendencyChart";

        /// <summary>
        /// 期货行情
        /// </summary>
        public static readonly string MKTFutureQuotation = "MKTFutureQuotation";

        /// <summary>
        /// 期货详情
        /// </summary>
        public static readonly string MKTFutureDetail = "MKTFutureDetail";

        /// <summary>
        /// 期权分时
        /// </summary>
        public static readonly string MKTOptionTendencyChart = "MKTOptionTendencyChart";

        /// <summary>
        /// 期权行情
        /// </summary>
        public static readonly string MKTOptionQuotation = "MKTOptionQuotation";

        /// <summary>
        /// 期权详情
        /// </summary>
        public static readonly string MKTOptionDetail = "MKTOptionDetail";

        /// <summary>
        /// 期权希腊值
        /// </summary>
        public static readonly string MKTOptionRisk = "MKTOptionRisk";

        /// <summary>
        /// 期权交易所持仓
        /// </summary>
        public static readonly string MKTOptionExchPosition = "MKTOptionExchPosition";

        /// <summary>
        /// 期权恐慌指数
        /// </summary>
        public static readonly string MKTOptionVIX = "MKTOptionVIX";

        /// <summary>
        /// 自选股控件
        /// </summary>
        public static readonly string MKTMultiStockQuotation = "MKTMultiStockQuotation";

        /// <summary>
        /// 自定义行情
        /// </summary>
        public static readonly string MKTCustomizeStockQuotation = "MKTCustomizeStockQuotation";

        /// <summary>
        /// 个股查询
        /// </summary>
        public static readonly string MKTLagerQuotation = "MKTLagerQuotation";

        /// <summary>
        /// 组合查询
        /// </summary>
        public static readonly string MKTCombineQuotation = "MKTCombineQuotation";

        /// <summary>
        /// 技术分析
        /// </summary>
        public static readonly string MKTTechnicalAnalysis = "MKTTechnicalAnalysis";

        /// <summary>
        /// 监控中心
        /// </summary>
        public static readonly string MKTMonitoringMarket = "MKTMonitoringMarket";

        /// <summary>
        /// 普通委托
        /// </summary>
        public static readonly string StockSimpleOrder = "StockSimpleOrder";

        /// <summary>
        /// 闪电委托
        /// </summary>
        public static readonly string StocklightningOrder = "StocklightningOrder";

        /// <summary>
        /// 条件委托
        /// </summary>
        public static readonly string StockPrerequisiteOrder = "StockPrerequisiteOrder";

        /// <summary>
        /// 转帐委托
        /// </summary>
        public static readonly string TransferSimpleOrder = "TransferSimpleOrder";

        /// <summary>
        /// 委托二选一
        /// </summary>
        public static readonly string StockTwoSelectOneOrder = "StockTwoSelectOneOrder";

        /// <summary>
        /// 委托篮子
        /// </summary>
        public static readonly string StockBasketOrder = "StockBasketOrder";

        /// <summary>
        /// 委托申赎管理
        /// </summary>
        public static readonly string RedemptionOrder = "RedemptionOrder";

        /// <summary>
        /// 股票套利/阶梯委托
        /// </summary>
        public static readonly string StrategyOrder = "StrategyOrder";

        /// <summary>
        /// 期权备兑策略
        /// </summary>
        public static readonly string OptionBasicStrategyOrder = "OptionBasicStrategyOrder";

        /// <summary>
        /// 普通委托
        /// </summary>
        public static readonly string FutureSimpleOrder = "FutureSimpleOrder";

        /// <summary>
        /// 闪电委托
        /// </summary>
        public static readonly string FuturelightningOrder = "FuturelightningOrder";

        /// <summary>
        /// 条件委托
        /// </summary>
        public static readonly string FuturePrerequisiteOrder = "FuturePrerequisiteOrder";

        /// <summary>
        /// 委托二选一
        /// </summary>
        public static readonly string FutureTwoSelectOneOrder = "FutureTwoSelectOneOrder";

        /// <summary>
        /// 普通委托
        /// </summary>
        public static readonly string OptionSimpleOrder = "OptionSimpleOrder";

        /// <summary>
        /// 闪电委托
        /// </summary>
        public static readonly string OptionLightningOrder = "OptionLightningOrder";

        /// <summary>
        /// 期权备兑冻结下单
        /// </summary>
        public static readonly string OptionBasicStockFrozenOrder = "OptionBasicStockFrozenOrder";

        /// <summary>
        /// 期权行权下单
        /// </summary>
        public static readonly string OptionExecuteOrder = "OptionExecuteOrder";

        /// <summary>
        /// 组合套保
        /// </summary>
        public static readonly string GroupOrder = "GroupOrder";

        /// <summary>
        /// 快捷键盘
        /// </summary>
        public static readonly string FastKeyboardOrder = "FastKeyboardOrder";

        /// <summary>
        /// 期货指数监控
        /// </summary>
        public static readonly string FutureStockMonitor = "FutureStockMonitor";

        /// <summary>
        /// 期货指数列口；
        /// </summary>
        public static readonly string FutureStockList = "FutureStockList";

        /// <summary>
        /// 委托查询
        /// </summary>
        public static readonly string OrderSearch = "OrderSearch";

        /// <summary>
        /// 客户端窗口设置
        /// </summary>
        public static readonly string CustomerWindows = "CustomerWindows";

        /// <summary>
        /// 客户端参数设置
        /// </summary>
        public static readonly string SETCustomerParameter = "SETCustomerParameter";

        /// <summary>
        /// 综合查询
        /// </summary>
        public static readonly string GeneralQuery = "GeneralQuery";

        /// <summary>
        /// 股票大师统计
        /// </summary>
        public static readonly string StockMastery = "StockMastery";

        /// <summary>
        /// 资产报表
        /// </summary>
        public static readonly string AssetReport = "AssetReport";

        /// <summary>
        /// 系统公告
        /// </summary>
        public static readonly string SystemDeclare = "SystemDeclare";

        /// <summary>
        /// 默认工作区
        /// </summary>
        public static readonly string MyApp = "MyApp";

        /// <summary>
        /// 默认工作区
        /// </summary>
        public static readonly string AllApp = "AllApp";

        /// <summary>
        /// 默认工作区
        /// </summary>
        public static readonly string ExtApp = "ExtApp";

        /// <summary>
        /// 默认工作区
        /// </summary>
        public static readonly string MyAppBeta = "MyAppBeta";

        /// <summary>
        /// 信用委托
        /// </summary>
        public static readonly string CreditSimpleOrder = "CreditSimpleOrder";

        /// <summary>
        /// 恒生电子转出 资金内转入
        /// </summary>
        public static readonly string TransHSDZJSCash = "TransHSDZJSCash";
    }
}
