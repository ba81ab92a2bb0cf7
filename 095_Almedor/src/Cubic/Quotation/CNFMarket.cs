/*
 * Keeps the symbol list of one futures market in step with a local FUTUREBASEINFO table. Cached
 * rows become symbols through LoadSymbol, and UpdateBaseInfoCache writes the full symbol set back
 * to the table. GetInfoVersion reads the highest cached version numbers for this market.
 * CreateNewSymbol chooses the symbol class from the type code. A CNFVirtualSymbol is tied to its
 * target contract through MappingContractId only after the base class has loaded or refreshed the
 * symbols, so the target can be found no matter where it sits in the load order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeRia.Common.Database;
using NorraBex;
using QuadeRia.Common.Helpers;
namespace Cubic.Quotation
{
    using BLToolkit.Data;
    /// <summary>
    /// Futures variant of CNMarket, bound to FUTUREBASEINFO rows; it adds the virtual-to-target
    /// contract links on top of the generic market behaviour.
    /// </summary>
    internal class CNFMarket : CNMarket<FUTUREBASEINFO>
    {
        /// <summary>
        /// The base class gets the cache table name "FUTUREBASEINFO" along with the connection
        /// service, market code and name.
        /// </summary>
        internal CNFMarket(NorraBex.Service connectionservice, string MarketCode, string marketName)
            : base(connectionservice, MarketCode, marketName, "FUTUREBASEINFO")
        {

        }

        internal override void Initialize()
        {
            try
            {
                // The base initialization runs first, so Symbols holds every contract before any
                // virtual symbol looks for its target.
                base.Initialize();
                //关联目标产品
                foreach (CNFVirtualSymbol item in Symbols.Values.Where(x => x is CNFVirtualSymbol))
                {
                    // A target found by GetSymbol that is not a CNFSymbol turns into null through
                    // the `as` cast, so the virtual symbol is left with no target.
                    item.TargetSymbol = GetSymbol(item.MappingContractId) as CNFSymbol;
                }
            }
            catch (Exception ex)
            {
                // The failure is logged with this market's code, then rethrown unchanged so the
                // caller still sees it.
                LogHelper.LogErrMsg(ex, "初始化市场[{0}]信息异常", Code);
                throw;
            }
        }


        protected override void GetInfoVersion(out long staticinfoversion, out long dynamicinfoversion)
        {
            if (BaseInfoCache != null && BaseInfoCache.Count > 0)
            {
                // Rows from other markets count as 0 in the Max, so only this market's rows
                // matter; for example, rows for this market with versions 3 and 5 plus another
                // market's row with 9 give 5.
                staticinfoversion = BaseInfoCache.Max(x => x.MarketCode == Code ? x.StaticInfoVersion : 0);//公共基本信息版本号
                dynamicinfoversion = BaseInfoCache.Max(x => x.MarketCode == Code ? x.DynamicInfoVersion : 0);//行情基本信息版本号
                return;
            }
            // A null or empty cache reports version 0 for both values.
            staticinfoversion = 0;
            dynamicinfoversion = 0;
        }

        protected override bool IsThisMarket(FUTUREBASEINFO record)
        {
            // A null record never belongs to any market.
            if (record == null)
                return false;
            return record.MarketCode == Code;
        }

        protected override CNSymbol LoadSymbol(FUTUREBASEINFO sbi)
        {
            if (sbi == null)
                return null;
            // CreateNewSymbol returns null for an unknown type code, so the row is skipped and
            // null is returned.
            CNFSymbol stk = CreateNewSymbol(sbi.Type, sbi.TradeType, sbi.ExchID, sbi.ServerCode, sbi.StkName) as CNFSymbol;
            if (stk == null)
                return null;
            //更新名称
            if (!string.Equals(stk.Name, sbi.StkName, StringComparison.Ordinal))
            {
                stk.Name = sbi.StkName;
            }
            stk.Type = sbi.Type;
            stk.TradeType = sbi.TradeType;
            stk.IndustryType = sbi.IndustryType;
            // DateTime.MinValue marks a missing date in the table, and here it becomes null;
            // UpdateBaseInfoCache does the reverse when writing.
            stk.BegingDate = sbi.BeginDate == DateTime.MinValue ? new DateTime?() : sbi.BeginDate;
            stk.EndDate = sbi.EndDate == DateTime.MinValue ? new DateTime?() : sbi.EndDate;
            stk.OrderPriceUnit = sbi.OrderPriceUnit;
            stk.Decimal = sbi.Decimal;
            stk.TradeUnit = sbi.TradeUnit;
            stk.ConvertQty = sbi.ConvertQty;
            stk.TradeStatus = sbi.TradeStatus;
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
            // Inverse of the comma join used when saving; an empty string gives a list with one
            // empty entry.
            stk.AbbrNames = sbi.AbbrNames.Split(',').ToList();
            stk.ProductID = sbi.ProductID;
            // ContractTimes is raised to at least 1, so a stored 0 or negative value loads as 1.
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
            stk.SuspendedFlag = sbi.SuspendedFlag;
            stk.MappingContractId = sbi.MappingContractId;
            stk.TrackIndexID = sbi.TrackIndexID;
            stk.MarketTime = sbi.MarketTime;
            stk.MarketQuotationChartTimes = sbi.MarketQuotationChartTimes;
            // Marks the symbol as filled from a complete basic-information row.
            stk.IsInitBasicInformation = true;
            return stk;
        }

        /// <summary>
        /// Replaces every cached row of this market with the given symbols, all inside one
        /// transaction; with a null connection nothing is written.
        /// </summary>
        protected override void UpdateBaseInfoCache(DBConnection conn, IEnumerable<SymbolBase> symbols, long staticVersion, long dynamicVersion)
        {
            if (conn == null)
                return;
            // The delete and all inserts sit in one transaction, so they commit together at the
            // end.
            conn.BeginTransaction();
            //删除整个市场的产品信息，然后再全部插入
            conn.SetCommand("delete from FUTUREBASEINFO where MarketCode = @MarketCode", conn.Parameter("@MarketCode", Code)).ExecuteNonQuery();
            //再插入缓存
            if (symbols != null)
            {
                // Each column maps to the parameter of the same name, which the loop below fills
                // for every symbol.
                string sqlinserttrans = @"
INSERT INTO [FUTUREBASEINFO]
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
[MaxOrderPrice],
[MinOrderPrice],
[ClosePrice],
[OpenPrice],
[PreOpenPosition],
[AccountDate],
[ContractSerialNo],
[ProductID],
[StkDeliveryDays],
[RepurchaseDay],
[StaticInfoVersion],
[DynamicInfoVersion],
[MappingContractId],
[TrackIndexID],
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
@MaxOrderPrice,
@MinOrderPrice,
@ClosePrice,
@OpenPrice,
@PreOpenPosition,
@AccountDate,
@ContractSerialNo,
@ProductID,
@StkDeliveryDays,
@RepurchaseDay,
@StaticInfoVersion,
@DynamicInfoVersion,
@MappingContractId,
@TrackIndexID,
@MarketTime,
@MarketQuotationChartTimes
)";
                // The parameter set is built once from a blank FUTUREBASEINFO and the command is
                // prepared a single time; each pass of the loop only changes the parameter values
                // and runs it again.
                conn.SetCommand(sqlinserttrans, conn.CreateParameters(new FUTUREBASEINFO())).Prepare();
                // Each item is cast to CNFSymbol, so the collection must hold only CNFSymbol
                // instances; any other type throws InvalidCastException while the transaction is
                // still open.
                foreach (CNFSymbol o in symbols)
                {
                    //插入记录
                    conn.Parameter("@MarketCode").Value = Code;
                    conn.Parameter("@ServerCode").Value = o.ServerCode;
                    conn.Parameter("@ExchID").Value = o.ExchID;
                    conn.Parameter("@StkName").Value = o.Name;
                    // Joined with commas so that LoadSymbol can split the names back into a list.
                    conn.Parameter("@AbbrNames").Value = string.Join(",", o.AbbrNames);
                    conn.Parameter("@Type").Value = o.Type;
                    conn.Parameter("@TradeType").Value = o.TradeType;
                    conn.Parameter("@IndustryType").Value = o.IndustryType;
                    // A null date is stored as DateTime.MinValue, which LoadSymbol reads back as
                    // null.
                    conn.Parameter("@BeginDate").Value = o.BegingDate ?? DateTime.MinValue;
                    conn.Parameter("@EndDate").Value = o.EndDate ?? DateTime.MinValue;
                    conn.Parameter("@OrderPriceUnit").Value = o.OrderPriceUnit;
                    conn.Parameter("@Decimal").Value = o.Decimal;
                    conn.Parameter("@TradeUnit").Value = o.TradeUnit;
                    conn.Parameter("@TradeStatus").Value = o.TradeStatus;
                    conn.Parameter("@SuspendedFlag").Value = o.SuspendedFlag;
                    conn.Parameter("@LowBuyQtyLimit").Value = o.LowBuyQtyLimit;
                    conn.Parameter("@LowSellQtyLimit").Value = o.LowSellQtyLimit;
                    conn.Parameter("@HighBuyQtyLimit").Value = o.HighBuyQtyLimit;
                    conn.Parameter("@HighSellQtyLimit").Value = o.HighSellQtyLimit;
                    conn.Parameter("@MaxLimitOrderQty").Value = o.MaxLimitOrderQty;
                    conn.Parameter("@MinLimitOrderQty").Value = o.MinLimitOrderQty;
                    conn.Parameter("@MaxMarketOrderQty").Value = o.MaxMarketOrderQty;
                    conn.Parameter("@MinMarketOrderQty").Value = o.MinMarketOrderQty;
                    conn.Parameter("@TotalCirculatingShare").Value = o.TotalCirculatingShare;
                    conn.Parameter("@AccuredInterest").Value = o.AccuredInterest;
                    conn.Parameter("@PreExchTotalKnockQty").Value = o.PreExchTotalKnockQty;
                    conn.Parameter("@PreExchTotalKnockAmt").Value = o.PreExchTotalKnockAmt;
                    conn.Parameter("@PreSettlementPrice").Value = o.PreSettlementPrice;
                    conn.Parameter("@SettlementPrice").Value = o.SettlementPrice;
                    conn.Parameter("@TotalIssueQty").Value = o.TotalIssueQty;
                    conn.Parameter("@ConvertQty").Value = o.ConvertQty;
                    conn.Parameter("@ContractTimes").Value = o.ContractTimes;
                    // Every row receives the same static and dynamic versions, and GetInfoVersion
                    // later reads these back as the per-market maximum.
                    conn.Parameter("@StaticInfoVersion").Value = staticVersion;
                    conn.Parameter("@MaxOrderPrice").Value = o.MaxOrderPrice;
                    conn.Parameter("@MinOrderPrice").Value = o.MinOrderPrice;
                    conn.Parameter("@ClosePrice").Value = o.ClosePrice;
                    conn.Parameter("@OpenPrice").Value = o.OpenPrice;
                    conn.Parameter("@PreOpenPosition").Value = o.PreOpenPosition;
                    conn.Parameter("@AccountDate").Value = o.AccountDate ?? DateTime.MinValue;
                    conn.Parameter("@ContractSerialNo").Value = o.ContractSerialNo;
                    conn.Parameter("@ProductID").Value = o.ProductID;
                    conn.Parameter("@StkDeliveryDays").Value = o.StkDeliveryDays;
                    conn.Parameter("@RepurchaseDay").Value = o.RepurchaseDay;
                    conn.Parameter("@DynamicInfoVersion").Value = dynamicVersion;
                    conn.Parameter("@MappingContractId").Value = o.MappingContractId;
                    conn.Parameter("@TrackIndexID").Value = o.TrackIndexID;
                    conn.Parameter("@MarketTime").Value = o.MarketTime;
                    conn.Parameter("@MarketQuotationChartTimes").Value = o.MarketQuotationChartTimes;
                    conn.ExecuteNonQuery();
                }
            }
            // Commits only when all inserts succeed; with null symbols the commit leaves this
            // market with no cached rows.
            conn.CommitTransaction();
        }

        protected override CNSymbol CreateNewSymbol(string stktype, string tradetype, char exchid, string servercode, string stkname)
        {
            // Type code "FC" gives a virtual contract, which needs a target link, and "F1" gives
            // an ordinary futures contract.
            if (stktype == "FC")
            {
                return new CNFVirtualSymbol(this, servercode, stkname);
            }
            else if (stktype == "F1")
            {
                return new CNFSymbol(this, servercode, stkname);
            }
            else
            {
                // Unknown type codes are logged with the server code, type and trade type, and no
                // symbol is created.
                LogHelper.LogWarnMsg("商品代码不是已知的期货类型,servercode={0},stktype={1},tradetype={2},",
                    servercode, stktype, tradetype);
                return null;
            }
        }

        protected override SymbolBase UpdateSymbolBasicInfo(Protocol.MKTSubscribeBasicInfoANS ans)
        {
            // The base class applies the answer first; the virtual link is then set again because
            // the update may have changed MappingContractId.
            SymbolBase sb = base.UpdateSymbolBasicInfo(ans);
            CNFVirtualSymbol cv = sb as CNFVirtualSymbol;
            if (cv != null)
            {
                // Same lookup as in Initialize; a target that is not a CNFSymbol leaves
                // TargetSymbol null.
                cv.TargetSymbol = GetSymbol(cv.MappingContractId) as CNFSymbol;
            }
            return sb;
        }
    }
}
