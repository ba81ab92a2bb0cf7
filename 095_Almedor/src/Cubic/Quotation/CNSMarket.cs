/*
 * Builds the stock market's symbols from STOCKBASEINFO records through the CNMarket base, and
 * writes symbols back to that table one market at a time. LoadSymbol turns a record into a symbol
 * that CreateNewSymbol chooses: a TransferSymbol for QNQ, otherwise a CNSSymbol.
 * UpdateBaseInfoCache does the reverse mapping, so a reload gives back the same values. Initialize
 * runs the base setup, collects the transfer symbols from Symbols and then loads the ETF list.
 * LoadETFSymbols asks the server for ETFs newer than the highest cached version and replaces the
 * ETFINFO table only when the answer has items; otherwise it uses the cached rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLToolkit.Data.Linq;
using Cubic.Connection;
using Protocol;
using QuadeRia.Common.Database;
using QuadeRia.Common.Helpers;

namespace Cubic.Quotation
{
    /// <summary>
    /// 股票市场 (Q01/Q02/Q0H/QNQ): stocks from STOCKBASEINFO; the transfer market QNQ holds
    /// TransferSymbols; the ETF creation/redemption codes come from MKTGetETFListREQ (80023),
    /// cached in ETFINFO by the stock basic-info version.
    /// </summary>
    internal class CNSMarket : CNMarket<STOCKBASEINFO>
    {
        /// <summary>
        /// Rebuilt under its own lock by LoadETFSymbols; holds only ETFs whose TargetCode is found
        /// by this market's GetSymbol.
        /// </summary>
        internal readonly List<ETFSymbol> ETFSymbols = new List<ETFSymbol>();
        /// <summary>
        /// Filled from Symbols in Initialize with the TransferSymbol instances, which
        /// CreateNewSymbol creates only when Code is QNQ.
        /// </summary>
        internal readonly List<TransferSymbol> TransferSymbols = new List<TransferSymbol>();

        internal CNSMarket(NorraBex.Service connectionservice, string MarketCode, string marketName)
            : base(connectionservice, MarketCode, marketName, "STOCKBASEINFO")
        {
        }

        internal override void Initialize()
        {
            // Symbols is read right after this call, so the base initialization has to run first.
            base.Initialize();
            lock (TransferSymbols)
            {
                TransferSymbols.Clear();
                TransferSymbols.AddRange(Symbols.Values.OfType<TransferSymbol>());
            }
            // If the ETF load throws, the error is logged and initialization still completes; an
            // exception before the rebuild step leaves the previous ETFSymbols in place.
            try
            {
                LoadETFSymbols();
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex, "初始化市场[{0}]ETF信息异常", Code);
            }
        }

        private void LoadETFSymbols()
        {
            List<ETFINFO> infos;
            // Reads all cached ETFINFO rows while a pooled connection is held; the using block
            // disposes the connection before the server request is sent.
            using (DBConnection conn = QuotationCenter.ConnectionPool.GetConnection())
            {
                infos = ETFINFO.Records.ToList();
            }
            var req = new MKTGetETFListREQ();
            // Sends the highest cached version, or 0 when the cache is empty; for example, rows at
            // versions 5 and 7 send 7.
            req.StockBasicInfoStaticVer = infos.Count == 0 ? 0 : infos.Max(x => x.StockBasicInfoStaticVer);
            var ans = ConnectionHelper.Request<MKTGetETFListANS>(ConnectionCenter.ConnCenter, ConnectionService, req, Timeout.Long);
            // Only a non-empty answer replaces the cache; with no items, infos still holds the
            // cached rows and the symbols are built from those.
            if (ans.ETFListGroup != null && ans.ETFListGroup.Items.Count > 0)
            {
                // Every new row is stamped with the answer's StockBasicInfoStaticVer, so the next
                // request sends that version. PrevTradeDate is cast to int before ToDate.
                infos = ans.ETFListGroup.Items.Select(x => new ETFINFO
                {
                    ServerCode = x.FundID,
                    StkName = x.FundName,
                    TargetCode = x.StkID,
                    LocalExchCashId = x.LocalExchCashId,
                    OtherExchCashId = x.OtherExchCashId,
                    CreationRedemptionUnit = x.CreationRedemptionUnit,
                    EstimateSettlementCashAmt = x.ETFEstimateSettlementCashAmt,
                    SettlementCashAmt = x.ETFSettlementCashAmt,
                    MaxCashRatio = x.MaxCashRatio,
                    CreationFlag = x.CreationFlag,
                    RedemFlag = x.RedemptionFlag,
                    PrevTradeDate = ((int)x.PrevTradeDate).ToDate(),
                    NAVperCU = x.NAVperCU,
                    NAV = x.NAV,
                    TotalAmt = x.TotalAmount,
                    ETFType = x.ETFType,
                    LocalExchStkCount = x.LocalExchStkCount,
                    OtherExchStkCount = x.OtherExchStkCount,
                    ComponentStockQty = x.ComponentStockQty,
                    ExternalTotalAmount = x.ExternalTotalAmount,
                    StockBasicInfoStaticVer = ans.StockBasicInfoStaticVer
                }).ToList();
                using (DBConnection conn = QuotationCenter.ConnectionPool.GetConnection())
                {
                    // The delete and all inserts share one transaction, so the table is replaced
                    // as a whole.
                    conn.BeginTransaction();
                    ETFINFO.Records.Delete();
                    foreach (ETFINFO info in infos)
                    {
                        info.Insert();
                    }
                    conn.CommitTransaction();
                }
            }
            lock (ETFSymbols)
            {
                ETFSymbols.Clear();
                // ETFs whose TargetCode is not a symbol of this market are skipped; GetSymbol is
                // called again below to copy the target's ExchID.
                foreach (ETFINFO info in infos.Where(x => GetSymbol(x.TargetCode) != null))
                {
                    ETFSymbols.Add(new ETFSymbol(this, info.ServerCode, info.StkName)
                    {
                        TargetCode = info.TargetCode,
                        CreationRedemptionUnit = info.CreationRedemptionUnit,
                        SettlementCashAmt = info.SettlementCashAmt,
                        EstimateSettlementCashAmt = info.EstimateSettlementCashAmt,
                        ETFType = info.ETFType,
                        ExternalTotalAmount = info.ExternalTotalAmount,
                        MaxCashRatio = info.MaxCashRatio,
                        NAVperCU = info.NAVperCU,
                        ExchID = GetSymbol(info.TargetCode).ExchID
                    });
                }
            }
            // Raised after every reload, including one served from the cache; nothing is raised
            // when QuotCenter is null.
            QuotationCenter.QuotCenter?.OnETFSymbolReloadEvent();
        }

        /// <summary>
        /// Both versions are the maximum over this market's cached rows; they are 0 when the cache
        /// is null or has no rows for Code.
        /// </summary>
        protected override void GetInfoVersion(out long staticinfoversion, out long dynamicinfoversion)
        {
            var mine = BaseInfoCache == null ? new List<STOCKBASEINFO>() : BaseInfoCache.Where(IsThisMarket).ToList();
            staticinfoversion = mine.Count == 0 ? 0 : mine.Max(x => x.StaticInfoVersion);
            dynamicinfoversion = mine.Count == 0 ? 0 : mine.Max(x => x.DynamicInfoVersion);
        }

        protected override bool IsThisMarket(STOCKBASEINFO record)
        {
            // A null record never matches; otherwise the record's MarketCode must equal this
            // market's Code.
            return record != null && record.MarketCode == Code;
        }

        /// <summary>
        /// A null record gives null. Otherwise every stored field is copied onto a new symbol,
        /// which is then marked IsInitBasicInformation.
        /// </summary>
        protected override CNSymbol LoadSymbol(STOCKBASEINFO sbi)
        {
            if (sbi == null)
                return null;
            CNSymbol stk = CreateNewSymbol(sbi.Type, sbi.TradeType, sbi.ExchID, sbi.ServerCode, sbi.StkName);
            stk.Type = sbi.Type;
            stk.TradeType = sbi.TradeType;
            stk.TransferType = sbi.TransferType;
            stk.IndustryType = sbi.IndustryType;
            // DateTime.MinValue in the table means no date and becomes null here;
            // UpdateBaseInfoCache writes null back as MinValue.
            stk.BegingDate = sbi.BeginDate == DateTime.MinValue ? new DateTime?() : sbi.BeginDate;
            stk.EndDate = sbi.EndDate == DateTime.MinValue ? new DateTime?() : sbi.EndDate;
            stk.OrderPriceUnit = sbi.OrderPriceUnit;
            stk.Decimal = sbi.Decimal;
            stk.TradeUnit = sbi.TradeUnit;
            stk.ConvertQty = sbi.ConvertQty;
            stk.TradeStatus = sbi.TradeStatus;
            stk.StkOrderStatus = sbi.StkOrderStatus;
            stk.SuspendedFlag = sbi.SuspendedFlag;
            stk.LowBuyQtyLimit = sbi.LowBuyQtyLimit;
            stk.LowSellQtyLimit = sbi.LowSellQtyLimit;
            stk.HighBuyQtyLimit = sbi.HighBuyQtyLimit;
            stk.HighSellQtyLimit = sbi.HighSellQtyLimit;
            stk.MaxLimitOrderQty = sbi.MaxLimitOrderQty;
            stk.MinLimitOrderQty = sbi.MinLimitOrderQty;
            stk.MaxMarketOrderQty = sbi.MaxMarketOrderQty;
            stk.MinMarketOrderQty = sbi.MinMarketOrderQty;
            stk.TotalCirculatingShare = sbi.TotalCirculatingShare;
            stk.TotalIssueQty = sbi.TotalIssueQty;
            stk.StkDeliveryDays = sbi.StkDeliveryDays;
            stk.RepurchaseDay = sbi.RepurchaseDay;
            stk.AccountDate = sbi.AccountDate == DateTime.MinValue ? new DateTime?() : sbi.AccountDate;
            // The list is never null: "A,B" gives ["A","B"], and a null or empty value gives one
            // empty entry, which string.Join writes back as "".
            stk.AbbrNames = (sbi.AbbrNames ?? string.Empty).Split(',').ToList();
            stk.ProductID = sbi.ProductID;
            // ContractTimes is at least 1, so a stored 0 or a negative value loads as 1.
            stk.ContractTimes = Math.Max(1, sbi.ContractTimes);
            stk.UpdateSymbolType();
            stk.MaxOrderPrice = sbi.MaxOrderPrice;
            stk.MinOrderPrice = sbi.MinOrderPrice;
            stk.ClosePrice = sbi.ClosePrice;
            stk.OpenPrice = sbi.OpenPrice;
            stk.PreExchTotalKnockQty = sbi.PreExchTotalKnockQty;
            stk.PreExchTotalKnockAmt = sbi.PreExchTotalKnockAmt;
            stk.PreOpenPosition = sbi.PreOpenPosition;
            stk.AccuredInterest = sbi.AccuredInterest;
            stk.PreSettlementPrice = sbi.PreSettlementPrice;
            stk.SettlementPrice = sbi.SettlementPrice;
            stk.ContractSerialNo = sbi.ContractSerialNo;
            stk.MarketTime = sbi.MarketTime;
            stk.MarketQuotationChartTimes = sbi.MarketQuotationChartTimes;
            stk.IsInitBasicInformation = true;
            return stk;
        }

        /// <summary>
        /// Deletes this market's rows and inserts one per symbol, stamped with the given versions
        /// and TradeDay, in one transaction. A null conn does nothing, and null symbols leave the
        /// market with no rows.
        /// </summary>
        protected override void UpdateBaseInfoCache(DBConnection conn, IEnumerable<SymbolBase> symbols, long staticVersion, long dynamicVersion)
        {
            if (conn == null)
                return;
            conn.BeginTransaction();
            conn.SetCommand("delete from StockBaseInfo where MarketCode = @MarketCode", conn.Parameter("@MarketCode", Code)).ExecuteNonQuery();
            if (symbols != null)
            {
                // The foreach casts each SymbolBase to CNSymbol, so an element of another type
                // throws InvalidCastException before the commit.
                foreach (CNSymbol o in symbols)
                {
                    new STOCKBASEINFO
                    {
                        // LowBuyQtyLimit, LowSellQtyLimit and HighSellQtyLimit are cast to int
                        // when written.
                        ServerCode = o.ServerCode, StkName = o.Name, AbbrNames = string.Join(",", o.AbbrNames), MarketCode = Code,
                        ExchID = o.ExchID, Type = o.Type, TradeType = o.TradeType, TransferType = o.TransferType, IndustryType = o.IndustryType,
                        BeginDate = o.BegingDate ?? DateTime.MinValue, EndDate = o.EndDate ?? DateTime.MinValue,
                        OrderPriceUnit = o.OrderPriceUnit, Decimal = o.Decimal, TradeUnit = o.TradeUnit, TradeStatus = o.TradeStatus,
                        SuspendedFlag = o.SuspendedFlag, LowBuyQtyLimit = (int)o.LowBuyQtyLimit, LowSellQtyLimit = (int)o.LowSellQtyLimit,
                        HighBuyQtyLimit = o.HighBuyQtyLimit, HighSellQtyLimit = (int)o.HighSellQtyLimit,
                        MaxLimitOrderQty = o.MaxLimitOrderQty, MinLimitOrderQty = o.MinLimitOrderQty,
                        MaxMarketOrderQty = o.MaxMarketOrderQty, MinMarketOrderQty = o.MinMarketOrderQty,
                        TotalCirculatingShare = o.TotalCirculatingShare, AccuredInterest = o.AccuredInterest,
                        PreExchTotalKnockQty = o.PreExchTotalKnockQty, PreExchTotalKnockAmt = o.PreExchTotalKnockAmt,
                        PreSettlementPrice = o.PreSettlementPrice, SettlementPrice = o.SettlementPrice, TotalIssueQty = o.TotalIssueQty,
                        ConvertQty = o.ConvertQty, ContractTimes = o.ContractTimes, StkOrderStatus = o.StkOrderStatus,
                        MarketTime = o.MarketTime, MarketQuotationChartTimes = o.MarketQuotationChartTimes, TradeDay = TradeDay,
                        MaxOrderPrice = o.MaxOrderPrice, MinOrderPrice = o.MinOrderPrice, ClosePrice = o.ClosePrice, OpenPrice = o.OpenPrice,
                        PreOpenPosition = o.PreOpenPosition, AccountDate = o.AccountDate ?? DateTime.MinValue,
                        ContractSerialNo = o.ContractSerialNo, ProductID = o.ProductID, StkDeliveryDays = o.StkDeliveryDays,
                        RepurchaseDay = o.RepurchaseDay, StaticInfoVersion = staticVersion, DynamicInfoVersion = dynamicVersion
                    }.Insert();
                }
            }
            conn.CommitTransaction();
        }

        /// <summary>
        /// Only the market code decides the type; the type, trade type and exchange arguments are
        /// not used here.
        /// </summary>
        protected override CNSymbol CreateNewSymbol(string stktype, string tradetype, char exchid, string servercode, string stkname)
        {
            if (Code == "QNQ")
            {
                return new TransferSymbol(this, servercode, stkname);
            }
            return new CNSSymbol(this, servercode, stkname);
        }
    }
}
