/*
 * Holds a fixed, in-code table of window entries. Each entry pairs a lookup Name with a Binary
 * file name and a Class name string. The constructor and every setter are private, so entries can
 * only come from the static initializer and cannot be changed after type initialization. Items
 * hands out a new List built by ToList on each read. Callers can add, remove or reorder their copy
 * without touching the shared table. They still receive the same Menu instances, but those cannot
 * be modified from outside. Nothing in this class looks entries up by Name, so callers search the
 * list themselves.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cubic.GlobalData
{
    /// <summary>
    /// 窗口配置列表。
    /// </summary>
    public sealed class Menu
    {
        /// <summary>
        /// Built once when the type is first used, and Items keeps this declaration order. Each
        /// Name appears once, but casing is mixed, for example "StocklightningOrder" next to
        /// "OptionLightningOrder", so exact-case matching must use the spelling shown. Many entries
        /// share one Binary; for example, "Cubic.OptionTradeWindow.dll" backs six entries that
        /// differ only in Class. Each non-empty Class starts with the Binary name minus ".dll".
        /// Several entries set Class to "", and SystemMonitor leaves it null. FilePath and
        /// Parameters are never assigned here, so they stay null for every entry. A consumer must
        /// handle empty, null and shared values.
        /// </summary>
        private static readonly List<Menu> items = new List<Menu>() {
            /* 指数行情 */
            new Menu() { Name = "MKTIndexTendencyChart", Binary = "Cubic.IndexBaseQuotationWindow.dll", Class = "Cubic.IndexBaseQuotationWindow.IndexTendencyView" },
            new Menu() { Name = "MKTIndexQuotation", Binary = "Cubic.IndexBaseQuotationWindow.dll", Class = "Cubic.IndexBaseQuotationWindow.IndexQuotationTable" },
            new Menu() { Name = "MKTIndexDetail", Binary = "Cubic.IndexBaseQuotationWindow.dll", Class = "Cubic.IndexBaseQuotationWindow.IndexKnockDetailWindow" },
 
            /* 股票行情 */
            new Menu() { Name = "MKTStockTendencyChart", Binary = "Cubic.StockBaseQuotationWindow.dll", Class = "Cubic.StockBaseQuotationWindow.StockPerformance" },
            new Menu() { Name = "MKTStockQuotation", Binary = "Cubic.StockBaseQuotationWindow.dll", Class = "Cubic.StockBaseQuotationWindow.StockQuotation" },
            new Menu() { Name = "MKTStockDetail", Binary = "Cubic.StockBaseQuotationWindow.dll", Class = "Cubic.StockBaseQuotationWindow.StockTicks" },

            /* 转股价格行情 */
            new Menu() { Name = "MKTTransferQuotation", Binary = "Cubic.MKTTransferQuotationWindow.dll", Class = "" },
 
            /* 期货行情 */
            new Menu() { Name = "MKTFutureTendencyChart", Binary = "Cubic.FutureBaseQuotationWindow.dll", Class = "Cubic.FutureBaseQuotationWindow.FutureTendency" },
            new Menu() { Name = "MKTFutureQuotation", Binary = "Cubic.FutureBaseQuotationWindow.dll", Class = "Cubic.FutureBaseQuotationWindow.FutureQuotationList" },
            new Menu() { Name = "MKTFutureDetail", Binary = "Cubic.FutureBaseQuotationWindow.dll", Class = "Cubic.FutureBaseQuotationWindow.FutureDetail" },

            /* 多合约行情表 */
            new Menu() { Name = "MKTMultiStockQuotation", Binary = "Cubic.MultiGoodsQuotationWindow.dll", Class = "Cubic.MultiGoodsQuotationWindow.MultiGoodsQuotationWindow" },

            /* 自定义行情表 */
            new Menu() { Name = "MKTCustomizeStockQuotation", Binary = "Cubic.SelfStockWindow.dll", Class = "Cubic.SelfStockWindow.DefaultWindow" },

            /* 板块行情 */
            new Menu() { Name = "MKTLagerQuotation", Binary = "Cubic.TreasuryStockWindow.dll", Class = "Cubic.TreasuryStockWindow.DefaultWindow" },

            /* 一篮子行情 */
            new Menu() { Name = "MKTCombineQuotation", Binary = "Cubic.CombinQuotationWindow.dll", Class = "Cubic.CombinQuotationWindow.DefaultWindow" },

            /* 技术统计 */
            new Menu() { Name = "MKTTechnicalAnalysis", Binary = "Cubic.TechnicalAnalysisWindow.dll", Class = "" },

            /* 监控中心 */
            new Menu() { Name = "MKTMonitoringMarket", Binary = "Cubic.MarketMonitorWindow.dll", Class = "Cubic.MarketMonitorWindow.MainWindow" },

            /* 选股精灵 */
            new Menu() { Name = "StockMastery", Binary = "Cubic.IntelligentizedStockSelectionWindow.dll", Class = "" },

            /* 股票简易下单 */
            new Menu() { Name = "StockSimpleOrder", Binary = "Cubic.StockSimpleOrderWindow.dll", Class = "" },

            /* 股票快捷下单 */
            new Menu() { Name = "StocklightningOrder", Binary = "Cubic.StockUCFastOrder.dll", Class = "" },

            /* 股票条件单下单 */
            new Menu() { Name = "StockPrerequisiteOrder", Binary = "Cubic.StockConditionOrderWindow.dll", Class = "Cubic.StockConditionOrderWindow.StockPrerequisiteOrder" },

            /* 股票二选一下单 */
            new Menu() { Name = "StockTwoSelectOneOrder", Binary = "Cubic.StockUCPickedOrderWindow.dll", Class = "Cubic.StockUCPickedOrderWindow.StockTwoSelectOneOrder" },

            /* 股票篮子下单 */
            new Menu() { Name = "StockBasketOrder", Binary = "Cubic.BasketOrderWindow.dll", Class = "" },

            /* ETF申赎 */
            new Menu() { Name = "RedemptionOrder", Binary = "Cubic.ETFPurchaseRedemptionWindow.dll", Class = "" },

            /* 开放式基金申购赎回 */
            new Menu() { Name = "FundApplyRedemptionOrder", Binary = "Cubic.FundApplyRedemWindow.dll", Class = "Cubic.FundApplyRedemWindow.FundApplyRedemptionWindow" },

            /* 股票$外汇簡易下單 */
            new Menu() { Name = "TransferSimpleOrder", Binary = "Cubic.TransferSimpleOrderWindow.dll", Class = "" },

            /* 逆回购 */
            new Menu() { Name = "RSOrder", Binary = "Cubic.StockSimpleOrderWindow.dll", Class = "Cubic.StockSimpleOrderWindow.RSOrder" },
            /* 净值申赎 */
            new Menu() { Name = "FundSplitMergeOrder", Binary = "Cubic.FundSplitMergeOrderWindow.dll", Class = "" },
            /* 期货简易下单 */
            new Menu() { Name = "FutureSimpleOrder", Binary = "Cubic.FutureSimpleOrderWindow.dll", Class = "Cubic.FutureSimpleOrderWindow.DefaultWindow" },
            /* 期货快捷下单 */
            new Menu() { Name = "FuturelightningOrder", Binary = "Cubic.FutureFastOrderWindow.dll", Class = "" },

            /* 期货预埋单下单 */
            new Menu() { Name = "FuturePrerequisiteOrder", Binary = "Cubic.FuturePrerequisiteOrderWindow.dll", Class = "Cubic.FuturePrerequisiteOrderWindow.DefaultWindow" },

            /* 期货二选一下单 */
            new Menu() { Name = "FutureTwoSelectOneOrder", Binary = "Cubic.FutureUCPickedOrderWindow.dll", Class = "Cubic.FutureUCPickedOrderWindow.FutureUCPickedOrder" },

            /* 股票组合下单 */
            new Menu() { Name = "GroupOrder", Binary = "Cubic.StockGroupOrderWindow.dll", Class = "" },

            /* 快捷键下单 */
            new Menu() { Name = "FastKeyboardOrder", Binary = "Cubic.StockShortCutOrderWindow.dll", Class = "Cubic.StockShortCutOrderWindow.StockShortCutOrder" },

            /* 策略下单 */
            new Menu() { Name = "StrategyOrder", Binary = "Cubic.StrategyTradeWindow.dll", Class = "" },

            /* 期权委托-期权行情 */
            new Menu() { Name = "MKTOptionTendencyChart", Binary = "Cubic.OptionQuotationWindow.dll", Class = "Cubic.OptionQuotationWindow.OptionTendencyWindow" },
            /* 期权委托-期权逐笔 */
            new Menu() { Name = "MKTOptionDetail", Binary = "Cubic.OptionQuotationWindow.dll", Class = "Cubic.OptionQuotationWindow.OptionTicks" },
            /* 期权委托-期权交易所持仓 */
            new Menu() { Name = "MKTOptionExchPosition", Binary = "Cubic.OptionQuotationWindow.dll", Class = "Cubic.OptionQuotationWindow.OptionExchPosition" },
            /* 期权委托-期权查询 */
            new Menu() { Name = "MKTOptionQuotation", Binary = "Cubic.OptionQuotationWindow.dll", Class = "Cubic.OptionQuotationWindow.OptionQuotation" },
            /* 期权委托-期权风险 */
            new Menu() { Name = "MKTOptionRisk", Binary = "Cubic.OptionQuotationWindow.dll", Class = "Cubic.OptionQuotationWindow.RiskMetricsWindow" },
            /* 期权委托-期权计算器 */
            new Menu() { Name = "MKTOptionCalcu", Binary = "Cubic.OptionQuotationWindow.dll", Class = "Cubic.OptionQuotationWindow.OptionPricingCalculation" },
            /* 期权委托-期权波动率指数 */
            new Menu() { Name = "MKTOptionVIX", Binary = "Cubic.OptionQuotationWindow.dll", Class = "Cubic.OptionQuotationWindow.OptionRealtimeVIXIndex" },

            /* 期权委托-期权简易下单 */
            new Menu() { Name = "OptionSimpleOrder", Binary = "Cubic.OptionTradeWindow.dll", Class = "Cubic.OptionTradeWindow.SimpleOrder" },

            /* 期权委托-期权基本策略下单 */
            new Menu() { Name = "OptionBasicStrategyOrder", Binary = "Cubic.OptionTradeWindow.dll", Class = "Cubic.OptionTradeWindow.BasicOptionStrategy" },

            /* 期权委托-期权证券冻结 */
            new Menu() { Name = "OptionBasicStockFrozenOrder", Binary = "Cubic.OptionTradeWindow.dll", Class = "Cubic.OptionTradeWindow.FrozenOrder" },
            /* 期权委托-期权行权 */
            new Menu() { Name = "OptionExecuteOrder", Binary = "Cubic.OptionTradeWindow.dll", Class = "Cubic.OptionTradeWindow.OptionExcuteOrder" },
            /* 期权委托-期权快捷下单 */
            new Menu() { Name = "OptionLightningOrder", Binary = "Cubic.OptionTradeWindow.dll", Class = "Cubic.OptionTradeWindow.OptionUCFastOrder" },
            /* 期权委托-期权备兑合约开仓 */
            new Menu() { Name = "OptionExeAgreement", Binary = "Cubic.OptionTradeWindow.dll", Class = "Cubic.OptionTradeWindow.OptionExeAgreement" },

            /* 综合查询 */
            new Menu() { Name = "GeneralQuery", Binary = "Cubic.GeneralQueryWindow.dll", Class = "Cubic.GeneralQueryWindow.GeneralQuery" },

            /* 信用委托-信用直接还款 */
            new Menu() { Name = "CreditReturnOrder", Binary = "Cubic.CreditOrderWindow.dll", Class = "Cubic.CreditOrderWindow.CreditReturnOrder" },
            /* 信用委托-信用担保品划转 */
            new Menu() { Name = "CreditAssureTransfer", Binary = "Cubic.CreditOrderWindow.dll", Class = "Cubic.CreditOrderWindow.CreditAssureTransfer" },

            /* 信息服务子系统-SET会员信息 */
            new Menu() { Name = "SETMemberInfo", Binary = "Cubic.RegeditWindow.dll", Class = "Cubic.RegeditWindow.DefaultWindow" },
            /* 信息服务子系统-SET账户管理 */
            new Menu() { Name = "SETAcctManager", Binary = "Cubic.AccountManage.dll", Class = "Cubic.AccountManage.SetAccount" },
            /* 信息服务子系统-账户管理 */
            new Menu() { Name = "ShowAccount", Binary = "Cubic.AccountManage.dll", Class = "Cubic.AccountManage.ShowAccount" },
            /* 信息服务子系统-账户管理 */
            new Menu() { Name = "ShowPBAccount", Binary = "Cubic.AccountManage.dll", Class = "Cubic.AccountManage.SetPBAccount" },
            /* 信息服务子系统-系统参数 */
            new Menu() { Name = "SETTradeParameter", Binary = "Cubic.TradeSettingWindow.dll", Class = "Cubic.TradeSettingWindow.DefaultWindow" },
            /* 信息服务子系统-期货标准佣金率 */
            new Menu() { Name = "FutureStdCommision", Binary = "Cubic.FoundSetting.dll", Class = "Cubic.FoundSetting.StandardFuturesCostsSetting" },
            /* 信息服务子系统-期货标准保证金率 */
            new Menu() { Name = "FutureStdMargin", Binary = "Cubic.FoundSetting.dll", Class = "Cubic.FoundSetting.FutureStdMarginSetting" },
            /* 信息服务子系统-股票标准交易费率 */
            new Menu() { Name = "StockStdTradingFee", Binary = "Cubic.FoundSetting.dll", Class = "Cubic.FoundSetting.StockStdTradingFeeSetting" },
            /* 信息服务子系统-密码管理 */
            new Menu() { Name = "AuthCodeManager", Binary = "Cubic.AuthcodeManagement.dll", Class = "Cubic.AuthcodeManagement.DefaultWindow" },
            /* 信息服务子系统-银证转帐 */
            new Menu() { Name = "BankTransfer", Binary = "Cubic.BankSecuritiesTransferWindow.dll", Class = "Cubic.BankSecuritiesTransferWindow.DefaultWindow" },
            /* 信息服务子系统-港股银证转帐 */
            new Menu() { Name = "TransHSDZJSCash", Binary = "Cubic.BankSecuritiesTransferWindow.dll", Class = "Cubic.BankSecuritiesTransferWindow.TransHSDZJSCashView" },
            /* 信息服务子系统-资产报表 */
            new Menu() { Name = "AssetReport", Binary = "Cubic.AssetReportWindow.dll", Class = "Cubic.AssetReportWindow.DefaultWindow" },
            /* 信息服务子系统-历史报表 */
            new Menu() { Name = "HisAssetReport", Binary = "Cubic.AssetReportWindow.dll", Class = "Cubic.AssetReportWindow.HistoryReportWindow" },

            /* 辅助应用-模拟报盘 */
            new Menu() { Name = "DefaultWindow2", Binary = "Cubic.DefaultWindow2.dll", Class = "" },
            /* 辅助应用-数据下载 */
            new Menu() { Name = "DataDownload", Binary = "Cubic.SymbolDataDownloadWindow.dll", Class = "" },
            /* 辅助应用-帐户数据同步 */
            new Menu() { Name = "AcctSync", Binary = "Cubic.AccoountSynchronizationWindow.dll", Class = "Cubic.AccoountSynchronizationWindow.DefaultWindow" },
            /* 辅助应用-测试窗口 */
            new Menu() { Name = "TESTWINDOW", Binary = "Cubic.TestWindow.dll", Class = "Cubic.TestWindow.TestMainWindow" },
            /* 辅助应用-系统个性化 */
            new Menu() { Name = "SETCustomerParameter", Binary = "Cubic.DesignWindow.dll", Class = "Cubic.DesignWindow.DefaultWindow" },
            /* 辅助应用-版本说明 */
            new Menu() { Name = "VersionExplain", Binary = "Cubic.VersionDescriptionWindow.dll", Class = "" },
            /* 辅助应用-免责声明 */
            new Menu() { Name = "SystemDeclare", Binary = "Cubic.DisclaimerWindow.dll", Class = "Cubic.DisclaimerWindow.DefaultWindow" },
            /* 辅助应用-系统监察 */
            new Menu() { Name = "SystemMonitor", Binary = "Cubic.SystemMonitorWindow.dll" },
            /* 辅助应用-权重下单 */
            new Menu() { Name = "StockRateGroupOrder", Binary = "Cubic.WeightGroupOrderWindow.dll", Class = "Cubic.WeightGroupOrderWindow.WeightGroupOrder" },
            /* 辅助应用-财富大掌柜 */
            new Menu() { Name = "MyApp", Binary = "Cubic.MyAppWindow.dll", Class = "Cubic.MyAppWindow.MyAppPanel" },

            /* 辅助应用-财富大掌柜Beta */
            new Menu() { Name = "MyAppBeta", Binary = "Cubic.MyAppWindow.dll", Class = "Cubic.MyAppWindow.MyApp2" },

            /* 辅助应用-应用中心 */
            new Menu() { Name = "AllApp", Binary = "Cubic.MyAppWindow.dll", Class = "Cubic.MyAppWindow.DefaultWindow" },
            /* 辅助应用-扩展应用 */
            new Menu() { Name = "ExtApp", Binary = "Cubic.MyAppWindow.dll", Class = "Cubic.MyAppWindow.ExtAppPanel" },

            /* 辅助应用-信用简易下单 */
            new Menu() { Name = "CreditSimpleOrder", Binary = "Cubic.CreditOrderWindow.dll", Class = "Cubic.CreditOrderWindow.CreditSimpleOrder" },
            /* 辅助应用-信用条件单下单 */
            new Menu() { Name = "CreditPrerequisiteOrder", Binary = "Cubic.StockConditionOrderWindow.dll", Class = "Cubic.StockConditionOrderWindow.CreditPrerequisiteOrder" },
            /* 辅助应用-信用二选一下单 */
            new Menu() { Name = "CreditTwoSelectOneOrder", Binary = "Cubic.StockUCPickedOrderWindow.dll", Class = "Cubic.StockUCPickedOrderWindow.CreditTwoSelectOneOrder" },

            /* 系统风控 */
            new Menu() { Name = "SystemMessage", Binary = "Cubic.CommonComponents.dll", Class = "Cubic.CommonComponents.RiskPrompt.RiskPromptBrief" },

            /* 账户组管理 */
            new Menu() { Name = "AcctGroupAdmin", Binary = "Cubic.AccountManage.dll", Class = "Cubic.AccountManage.SetAccountGroup" },
            /* 账户组股票下单 */
            new Menu() { Name = "AcctGroupStockOrder", Binary = "Cubic.StockSimpleOrderWindow.dll", Class = "Cubic.StockSimpleOrderWindow.GroupAccountOrderPlus" },

            /* 注册码管理 */
            new Menu() { Name = "SETRegManager", Binary = "Cubic.AccountManage.dll", Class = "Cubic.AccountManage.SETRegManagerView" },
            /* 预埋单管理 */
            new Menu() { Name = "PreOrderManager", Binary = "Cubic.StockSimpleOrderWindow.dll", Class = "Cubic.StockSimpleOrderWindow.PreOrderManagement" },
            /* 公告发送 */
            new Menu() { Name = "NoticeManager", Binary = "Cubic.RealTimeMessageWindows.dll", Class = "Cubic.RealTimeMessageWindows.RealTimeMessageEdit" },
 
        };

        /// <summary>
        /// 获取窗口列表。
        /// </summary>
        public static List<Menu> Items { get { return items.ToList(); } }

        /// <summary>
        /// 名称。
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 载入的二进制文件。
        /// </summary>
        public string Binary { get; private set; }

        /// <summary>
        /// 载入类。
        /// </summary>
        public string Class { get; private set; }

        /// <summary>
        /// 路径。
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// 参数。
        /// </summary>
        public string Parameters { get; private set; }

        /// <summary>
        /// 构造器。
        /// </summary>
        private Menu() { }
    }

}
