/*
 * Runs a market of combo symbols that does not subscribe basic info. It loads all its symbols with
 * one QRYBasketBasicInfoREQ at initialization and again whenever the market is cleared. Each
 * answer updates the market times, the trade day and both info versions. Each listed item then
 * updates the matching ComboSymbol, or a new ComboSymbol is created and added.
 */
using System;
using System.Linq;
using QuadeRia.Common.Helpers;
using Cubic.Connection;
using Protocol;

namespace Cubic.Quotation
{
    /// <summary>
    /// 组合市场
    /// </summary>
    internal partial class ComboMarket : CNMarketBase
    {
        internal ComboMarket(NorraBex.Service connectionservice, string MarketCode, string marketName)
            : base(connectionservice, MarketCode, marketName)
        {
            //组合市场不用主动订阅.
            SubscribeBasicInfoFlag = false;
        }

        internal override void Initialize()
        {

            try
            {
                // Base setup runs first, then the symbols load and the signal subscription starts;
                // any failure is logged with the market code and rethrown.
                base.Initialize();

                ReloadComboSymbols(Timeout.Short);
                SubscribeSignal();
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex, "初始化市场[{0}]信息异常", Code);
                throw;
            }
        }
        /// <summary>
        /// Queries basket basic info with the versions held, writes the server's versions back
        /// through the refs and updates market times and trade day. Throws when there is no answer
        /// or the answer is a failure.
        /// </summary>
        /// <summary>
        /// 从服务器重新取得全部组合的基本资料, 更新已有的组合合约并加入新的
        /// </summary>
        internal void ReloadComboSymbols(Timeout timeout)
        {
            // Both versions start at zero for the query; the answer's versions reach the market's
            // properties only after GetBasketBasicInfoAndUpdate returns.
            long staticVersion = 0, dynamicVersion = 0;
            var ans = GetBasketBasicInfoAndUpdate(ref staticVersion, ref dynamicVersion);
            StaticVersion = staticVersion;
            DynamicVersion = dynamicVersion;
            foreach (var item in ans.ComboBasicInfoGroup.Items)
            {
                // A symbol that exists but isn't a ComboSymbol yields null here, so a new
                // ComboSymbol is added for the same code.
                var symbol = GetSymbol(item.StkID) as ComboSymbol;
                if (symbol != null)
                {
                    symbol.UpdateComboBaseInfo(item);
                }
                else
                {
                    // A new symbol is filled before Add, so it joins the market with its basic
                    // info already set.
                    symbol = new ComboSymbol(this, item.StkID, item.StkName);
                    symbol.UpdateComboBaseInfo(item);
                    Add(symbol);
                }
            }
        }

        protected QRYBasketBasicInfoANS GetBasketBasicInfoAndUpdate(ref long staticVersion, ref long dynamicVersion)
        {
            QRYBasketBasicInfoREQ request = new QRYBasketBasicInfoREQ();
            request.StockBasicInfoStaticVer = staticVersion;
            request.StockBasicInfoDynamicVer = dynamicVersion;

            QRYBasketBasicInfoANS ans = ConnectionHelper.Request<QRYBasketBasicInfoANS>(ConnectionCenter.ConnCenter, ConnectionService, request, Timeout.Long);
            // A missing or failed answer throws, leaving the versions and market times unchanged.
            if (ans == null || ConnectionHelper.ResponseFailed(ans))
            {
                throw new Exception("市场行情异常");
            }
            staticVersion = ans.StockBasicInfoStaticVer;
            dynamicVersion = ans.StockBasicInfoDynamicVer;

            //更新市场属性信息
            MarketTime = ans.MarketTime;
            MarketQuotationChartTimes = ans.MarketQuotationChartTimes;
            TradeDay = DateTimeHelper.ToDate((int)(long)ans.TradeDay);
            // This is logged before the caller stores the versions, so the first pair is the
            // answer's and the second is the market's earlier values.
            LogHelper.LogDebugMsg("同步查询市场 {0} - {1} 基本信息 StaticVersion：{2} DynamicVersion {3} 最新 StaticVersion：{4} 最新 DynamicVersion {5}",
                                                Code, MarketName, staticVersion, dynamicVersion, StaticVersion, DynamicVersion);
            return ans;
        }


        protected override void OnClear(MKTSubscribeTradeStatusANS.MKTClearStockInfos infos)
        {
            // Symbols are reloaded before each one is cleared, so baskets new in the answer are
            // cleared too; the loop walks a copy of the values.
            ReloadComboSymbols(Timeout.Short);
            foreach (SymbolBase symbol in Symbols.Values.ToList())
            {
                symbol.OnClear(null);
            }
            base.OnClear(infos);
        }

        /// <summary>组合相关协议市场不支持 由具体实现创建对应的对象。</summary>
        protected override CNSymbol CreateNewSymbol(string stktype, string tradetype,
                                                    char exchid, string servercode, string stkname)
        {
            //组合品种
            return new ComboSymbol(this, servercode, stkname);
        }

    }
}
