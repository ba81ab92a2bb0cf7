/*
 * Option market that builds its symbols from OPTIONBASEINFO cache records and writes them back to
 * that table. GetInfoVersion reports the highest static and dynamic versions stored for this
 * market's code, and IsThisMarket filters records by that code. LoadSymbol turns each matching
 * record into a CNOSymbol. UpdateBaseInfoCache replaces all of this market's rows in one
 * transaction, stamping every row with the given versions. Dates absent on the symbol are stored
 * as DateTime.MinValue and turned back into null on load, and abbreviations are stored
 * comma-joined and split on load.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cubic.Quotation
{
    class CNOMarket : CNMarket<OPTIONBASEINFO>
    {
        internal CNOMarket(NorraBex.Service connectionservice, string MarketCode, string marketName)
			: base(connectionservice, MarketCode, marketName, "OPTIONBASEINFO")
        {
        }

		/// <summary>
		/// Both versions come out 0 when the cache is null or empty, which reads as having nothing
		/// cached.
		/// </summary>
		protected override void GetInfoVersion(out long staticinfoversion, out long dynamicinfoversion)
		{
			if (BaseInfoCache != null && BaseInfoCache.Count > 0)
			{
				// Rows of other markets count as 0, so with rows (A, 5) and (B, 9) for market A
				// the result is 5. If no row belongs to this market, the result is 0.
				staticinfoversion = BaseInfoCache.Max(x=> x.MarketCode == Code ? x.StaticInfoVersion : 0);
				dynamicinfoversion = BaseInfoCache.Max(x=>x.MarketCode == Code ? x.DynamicInfoVersion : 0);
			}
			else
			{
				staticinfoversion = 0;
				dynamicinfoversion = 0;
			}
		}

		protected override bool IsThisMarket(OPTIONBASEINFO record)
		{
			// A null record never belongs to any market.
			if(record == null)
			{
				return false;
			}

			return record.MarketCode == Code;
		}

		protected override CNSymbol LoadSymbol(OPTIONBASEINFO sbi)
		{
			if(sbi == null)
			{
				return null;
			}

			// CreateNewSymbol below always returns a CNOSymbol, so the cast yields null only if
			// that override changes.
			var symbol = CreateNewSymbol(sbi.Type, sbi.TradeType, sbi.ExchID, sbi.ServerCode, sbi.StkName) as CNOSymbol;
			if(symbol != null)
			{
                // The name is assigned only when it differs.
                if (!String.Equals(symbol.Name, sbi.StkName))
                {
                    symbol.Name = sbi.StkName;
                }
                symbol.Type = sbi.Type;
				symbol.TradeType = sbi.TradeType;
				symbol.IndustryType = sbi.IndustryType;
				// DateTime.MinValue is the stored marker for "no date", so it becomes null on the
				// symbol. UpdateBaseInfoCache writes null back as MinValue.
				symbol.BegingDate = (sbi.BeginDate == DateTime.MinValue ? null : sbi.BeginDate);
				symbol.EndDate = (sbi.EndDate == DateTime.MinValue ? null : sbi.EndDate);
				symbol.OrderPriceUnit = sbi.OrderPriceUnit;
				symbol.Decimal = sbi.Decimal;
				symbol.TradeUnit = sbi.TradeUnit;
				symbol.ConvertQty = sbi.ConvertQty;
				symbol.TradeStatus = sbi.TradeStatus;
				symbol.LowBuyQtyLimit = sbi.LowBuyQtyLimit;
				symbol.LowSellQtyLimit = sbi.LowSellQtyLimit;
				symbol.HighBuyQtyLimit = sbi.HighBuyQtyLimit;
				symbol.HighSellQtyLimit = sbi.HighSellQtyLimit;
				symbol.MaxLimitOrderQty = sbi.MaxLimitOrderQty;
				symbol.MinLimitOrderQty = sbi.MinLimitOrderQty;
				symbol.MaxMarketOrderQty = sbi.MaxMarketOrderQty;
				symbol.MinMarketOrderQty = sbi.MinMarketOrderQty;
				symbol.TotalCirculatingShare = sbi.TotalCirculatingShare;
				symbol.TotalIssueQty = sbi.TotalIssueQty;
				symbol.StkDeliveryDays = sbi.StkDeliveryDays;
				symbol.AccountDate = (sbi.AccountDate == DateTime.MinValue ? null : sbi.AccountDate);
				// A null AbbrNames leaves the symbol's existing list untouched.
				if(sbi.AbbrNames!=null)
				{
					// Inverse of the comma join in UpdateBaseInfoCache. For example, "ab,cd"
					// becomes two entries, and an empty string becomes one empty entry.
					symbol.AbbrNames = sbi.AbbrNames.Split(',').ToList();
				}
				symbol.ProductID = sbi.ProductID;
				// Clamped to at least 1, so a stored 0 or a negative value becomes 1.
				symbol.ContractTimes = Math.Max(1, sbi.ContractTimes);
				symbol.OptionCPFlag = sbi.OptionCPFlag;
				symbol.ExecPrice = sbi.ExecPrice;
				symbol.BasicStkId = sbi.BasicStkId;
				symbol.OptionType = sbi.OptionType;
				// Called after Type, TradeType and the other descriptive fields are assigned and
				// before the price fields.
				symbol.UpdateSymbolType();

				symbol.MaxOrderPrice = sbi.MaxOrderPrice;
				symbol.MinOrderPrice = sbi.MinOrderPrice;
				symbol.ClosePrice = sbi.ClosePrice;
				symbol.OpenPrice = sbi.OpenPrice;
				symbol.PreExchTotalKnockQty = sbi.PreExchTotalKnockQty;
				symbol.PreExchTotalKnockAmt = sbi.PreExchTotalKnockAmt;
				symbol.PreOpenPosition = sbi.PreOpenPosition;
				symbol.AccuredInterest = sbi.AccuredInterest;
				symbol.PreSettlementPrice = sbi.PreSettlementPrice;
				symbol.SettlementPrice = sbi.SettlementPrice;
				symbol.ContractSerialNo = sbi.ContractSerialNo;
				symbol.HV = sbi.HV;
				symbol.SuspendedFlag = sbi.SuspendedFlag;
				symbol.MarketTime = sbi.MarketTime;
                symbol.MarketQuotationChartTimes = sbi.MarketQuotationChartTimes;
				// Set last, so the symbol is flagged as initialised only after every field has
				// been copied.
				symbol.IsInitBasicInformation = true;
			}

			return symbol;
		}

        /// <summary>
        /// A null connection returns without touching the table. With a connection, this market's
        /// rows are deleted and rewritten inside one transaction, so readers see either the old set
        /// or the new set.
        /// </summary>
        protected override void UpdateBaseInfoCache(QuadeRia.Common.Database.DBConnection conn, IEnumerable<SymbolBase> symbols, long staticVersion, long dynamicVersion)
        {
            if (conn == null)
            {
                return;
            }

            conn.BeginTransaction();

            // Only rows with this market's code are removed, so other markets sharing the table
            // keep their cache.
            conn.SetCommand(@"delete from OPTIONBASEINFO where MarketCode = @MarketCode",
                    conn.Parameter("@MarketCode", Code)).ExecuteNonQuery();

            // A null symbol sequence still commits the delete, leaving this market with no cached
            // rows.
            if (symbols != null)
            {
                var sql = @"
INSERT INTO [OPTIONBASEINFO]
(
[ServerCode],
[StkName],
[AbbrNames],
[MarketCode],
[ExchID],
[Type],
[TradeType],
[IndustryType],
[BeginDate],
[EndDate],
[OrderPriceUnit],
[Decimal],
[TradeUnit],
[TradeStatus],
[SuspendedFlag],
[LowBuyQtyLimit],
[LowSellQtyLimit],
[HighBuyQtyLimit],
[HighSellQtyLimit],
[MaxLimitOrderQty],
[MinLimitOrderQty],
[MaxMarketOrderQty],
[MinMarketOrderQty],
[TotalCirculatingShare],
[AccuredInterest],
[PreExchTotalKnockQty],
[PreExchTotalKnockAmt],
[PreSettlementPrice],
[SettlementPrice],
[TotalIssueQty],
[ConvertQty],
[ContractTimes],
[OptionCPFlag],
[ExecPrice],
[BasicStkId],
[OptionType],
[MaxOrderPrice],
[MinOrderPrice],
[ClosePrice],
[OpenPrice],
[PreOpenPosition],
[AccountDate],
[ContractSerialNo],
[ProductID],
[StkDeliveryDays],
[HV],
[StaticInfoVersion],
[DynamicInfoVersion],
[MarketTime],
[MarketQuotationChartTimes]
) VALUES (
@ServerCode,
@StkName,
@AbbrNames,
@MarketCode,
@ExchID,
@Type,
@TradeType,
@IndustryType,
@BeginDate,
@EndDate,
@OrderPriceUnit,
@Decimal,
@TradeUnit,
@TradeStatus,
@SuspendedFlag,
@LowBuyQtyLimit,
@LowSellQtyLimit,
@HighBuyQtyLimit,
@HighSellQtyLimit,
@MaxLimitOrderQty,
@MinLimitOrderQty,
@MaxMarketOrderQty,
@MinMarketOrderQty,
@TotalCirculatingShare,
@AccuredInterest,
@PreExchTotalKnockQty,
@PreExchTotalKnockAmt,
@PreSettlementPrice,
@SettlementPrice,
@TotalIssueQty,
@ConvertQty,
@ContractTimes,
@OptionCPFlag,
@ExecPrice,
@BasicStkId,
@OptionType,
@MaxOrderPrice,
@MinOrderPrice,
@ClosePrice,
@OpenPrice,
@PreOpenPosition,
@AccountDate,
@ContractSerialNo,
@ProductID,
@StkDeliveryDays,
@HV,
@StaticInfoVersion,
@DynamicInfoVersion,
@MarketTime,
@MarketQuotationChartTimes
)";
                // The command is built and prepared once, with parameters created from a blank
                // record. Each loop pass then only overwrites parameter values and executes the
                // command again.
                conn.SetCommand(sql, conn.CreateParameters(new OPTIONBASEINFO())).Prepare();
                foreach (var item in symbols)
                {
                    var symbol = item as CNOSymbol;
                    // Every parameter is reassigned on each pass, so no value carries over from
                    // the previous symbol.
                    conn.Parameter("@MarketCode").Value = Code;
                    conn.Parameter("@ServerCode").Value = symbol.ServerCode;
                    conn.Parameter("@ExchID").Value = symbol.ExchID;
                    conn.Parameter("@StkName").Value = symbol.Name;
                    // Joined with commas to match the split in LoadSymbol.
                    conn.Parameter("@AbbrNames").Value = String.Join(",", symbol.AbbrNames);
                    conn.Parameter("@Type").Value = symbol.Type;
                    conn.Parameter("@TradeType").Value = symbol.TradeType;
                    conn.Parameter("@IndustryType").Value = symbol.IndustryType;
                    // Null dates are written as DateTime.MinValue, which LoadSymbol reads back as
                    // null.
                    conn.Parameter("@BeginDate").Value = symbol.BegingDate ?? DateTime.MinValue;
                    conn.Parameter("@EndDate").Value = symbol.EndDate ?? DateTime.MinValue;
                    conn.Parameter("@OrderPriceUnit").Value = symbol.OrderPriceUnit;
                    conn.Parameter("@Decimal").Value = symbol.Decimal;
                    conn.Parameter("@TradeUnit").Value = symbol.TradeUnit;
                    conn.Parameter("@TradeStatus").Value = symbol.TradeStatus;
                    conn.Parameter("@SuspendedFlag").Value = symbol.SuspendedFlag;
                    conn.Parameter("@LowBuyQtyLimit").Value = symbol.LowBuyQtyLimit;
                    conn.Parameter("@LowSellQtyLimit").Value = symbol.LowSellQtyLimit;
                    conn.Parameter("@HighBuyQtyLimit").Value = symbol.HighBuyQtyLimit;
                    conn.Parameter("@HighSellQtyLimit").Value = symbol.HighSellQtyLimit;
                    conn.Parameter("@MaxLimitOrderQty").Value = symbol.MaxLimitOrderQty;
                    conn.Parameter("@MinLimitOrderQty").Value = symbol.MinLimitOrderQty;
                    conn.Parameter("@MaxMarketOrderQty").Value = symbol.MaxMarketOrderQty;
                    conn.Parameter("@MinMarketOrderQty").Value = symbol.MinMarketOrderQty;
                    conn.Parameter("@TotalCirculatingShare").Value = symbol.TotalCirculatingShare;
                    conn.Parameter("@AccuredInterest").Value = symbol.AccuredInterest;
                    conn.Parameter("@PreExchTotalKnockQty").Value = symbol.PreExchTotalKnockQty;
                    conn.Parameter("@PreExchTotalKnockAmt").Value = symbol.PreExchTotalKnockAmt;
                    conn.Parameter("@PreSettlementPrice").Value = symbol.PreSettlementPrice;
                    conn.Parameter("@SettlementPrice").Value = symbol.SettlementPrice;
                    conn.Parameter("@TotalIssueQty").Value = symbol.TotalIssueQty;
                    conn.Parameter("@ConvertQty").Value = symbol.ConvertQty;
                    conn.Parameter("@ContractTimes").Value = symbol.ContractTimes;
                    conn.Parameter("@OptionCPFlag").Value = symbol.OptionCPFlag;
                    conn.Parameter("@ExecPrice").Value = symbol.ExecPrice;
                    conn.Parameter("@BasicStkId").Value = symbol.BasicStkId;
                    conn.Parameter("@OptionType").Value = symbol.OptionType;
                    // Every row gets the same static and dynamic version, which GetInfoVersion
                    // later reads back as the maximum for this market.
                    conn.Parameter("@StaticInfoVersion").Value = staticVersion;
                    conn.Parameter("@MaxOrderPrice").Value = symbol.MaxOrderPrice;
                    conn.Parameter("@MinOrderPrice").Value = symbol.MinOrderPrice;
                    conn.Parameter("@ClosePrice").Value = symbol.ClosePrice;
                    conn.Parameter("@OpenPrice").Value = symbol.OpenPrice;
                    conn.Parameter("@PreOpenPosition").Value = symbol.PreOpenPosition;
                    conn.Parameter("@AccountDate").Value = symbol.AccountDate ?? DateTime.MinValue;
                    conn.Parameter("@ContractSerialNo").Value = symbol.ContractSerialNo;
                    conn.Parameter("@ProductID").Value = symbol.ProductID;
                    conn.Parameter("@StkDeliveryDays").Value = symbol.StkDeliveryDays;
                    conn.Parameter("@HV").Value = symbol.HV;
                    conn.Parameter("@DynamicInfoVersion").Value = dynamicVersion;
                    conn.Parameter("@MarketTime").Value = symbol.MarketTime;
                    conn.Parameter("@MarketQuotationChartTimes").Value = symbol.MarketQuotationChartTimes;
                    conn.ExecuteNonQuery();
                }
            }

            // Deletes and inserts become visible together here.
            conn.CommitTransaction();
        }

        /// <summary>
        /// The stock type, trade type and exchange arguments are ignored. Every record becomes a
        /// CNOSymbol with this market, server code and name.
        /// </summary>
        protected override CNSymbol CreateNewSymbol(string stktype, string tradetype, char exchid, string servercode, string stkname)
        {
            return new CNOSymbol(this, servercode, stkname);
        }
    }
}
