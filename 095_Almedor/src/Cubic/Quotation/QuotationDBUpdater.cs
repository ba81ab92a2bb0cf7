/*
 * Registers the ordered SQL statements that build the quotation cache tables, once, in a static
 * constructor that runs when the type is first used. The CREATE TABLE statements cover stock,
 * future and option base information, the tick cache and ETF information, and ALTER TABLE
 * statements then add columns. Every statement goes through AddAction into the DBPartUpdater
 * action list keyed by this type. NeedPreserveData returns false for any table name.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using BLToolkit.DataAccess;
using QuadeRia.Common.Database;
using QuadeRia.Common.Exceptions;
using QuadeRia.Common.Helpers;

namespace Cubic.Quotation
{
    internal class QuotationDBUpdater : DBUpdater
    {
        /// <summary>
        /// Both entries are set before the first AddAction call, which gives this type a fresh,
        /// empty action list and a version of 0.
        /// </summary>
        static QuotationDBUpdater()
        {
            DBPartUpdater<QuadeRia.Common.Database.Database>.Actions[typeof(QuotationDBUpdater)] = new List<UpdateAction>();
            DBPartUpdater<QuadeRia.Common.Database.Database>.Versions[typeof(QuotationDBUpdater)] = 0;

            // The stock table is keyed on (ServerCode, MarketCode). FutureBaseInfo uses the same
            // column set, and OptionBaseInfo uses it too, minus RepurchaseDay.
            AddAction(@"CREATE TABLE StockBaseInfo(
ServerCode varchar(35) NOT NULL,
StkName varchar(20),
AbbrNames varchar(100),
MarketCode varchar(5) NOT NULL,
ExchID tinyint,
Type varchar(2),
TradeType varchar(2),
IndustryType varchar(10),
BeginDate datetime,
EndDate datetime,
OrderPriceUnit REAL,
Decimal int,
TradeUnit int,
TradeStatus tinyint,
SuspendedFlag tinyint,
LowBuyQtyLimit int,
LowSellQtyLimit int,
HighBuyQtyLimit bigint,
HighSellQtyLimit int,
MaxLimitOrderQty int,
MinLimitOrderQty int,
MaxMarketOrderQty int,
MinMarketOrderQty int,
TotalCirculatingShare bigint,
AccuredInterest REAL,
PreExchTotalKnockQty bigint,
PreExchTotalKnockAmt REAL,
PreSettlementPrice REAL,
SettlementPrice REAL,
TotalIssueQty bigint,
ConvertQty int,
ContractTimes int,

TradeDay datetime,
MaxOrderPrice REAL,
MinOrderPrice REAL,
ClosePrice REAL,
OpenPrice REAL,
PreOpenPosition bigint,
AccountDate datetime,
ContractSerialNo int,
ProductID varchar(8),
StkDeliveryDays int,
RepurchaseDay int,

StaticInfoVersion bigint,
DynamicInfoVersion bigint,

PRIMARY KEY (ServerCode, MarketCode)

);");
            
            // Same columns as StockBaseInfo plus MappingContractId. TrackIndexID, MarketTime and
            // MarketQuotationChartTimes are added later by ALTER statements.
            AddAction(@"CREATE TABLE FutureBaseInfo(
ServerCode varchar(35) NOT NULL,
StkName varchar(20),
AbbrNames varchar(100),
MarketCode varchar(5) NOT NULL,
ExchID tinyint,
Type varchar(2),
TradeType varchar(2),
IndustryType varchar(10),
BeginDate datetime,
EndDate datetime,
OrderPriceUnit REAL,
Decimal int,
TradeUnit int,
TradeStatus tinyint,
SuspendedFlag tinyint,
LowBuyQtyLimit int,
LowSellQtyLimit int,
HighBuyQtyLimit bigint,
HighSellQtyLimit int,
MaxLimitOrderQty int,
MinLimitOrderQty int,
MaxMarketOrderQty int,
MinMarketOrderQty int,
TotalCirculatingShare bigint,
AccuredInterest REAL,
PreExchTotalKnockQty bigint,
PreExchTotalKnockAmt REAL,
PreSettlementPrice REAL,
SettlementPrice REAL,
TotalIssueQty bigint,
ConvertQty int,
ContractTimes int,

TradeDay datetime,
MaxOrderPrice REAL,
MinOrderPrice REAL,
ClosePrice REAL,
OpenPrice REAL,
PreOpenPosition bigint,
AccountDate datetime,
ContractSerialNo int,
ProductID varchar(8),
StkDeliveryDays int,
RepurchaseDay int,

StaticInfoVersion bigint,
DynamicInfoVersion bigint,

MappingContractId varchar(35),

PRIMARY KEY (ServerCode, MarketCode)

);");

            // Keyed like the other base tables, matching the OPTIONBASEINFO model, which marks
            // ServerCode and MarketCode as primary key parts 0 and 1. The option-only columns are
            // OptionCPFlag, ExecPrice, BasicStkId, OptionType and HV.
            AddAction(
@"CREATE TABLE OptionBaseInfo(
ServerCode varchar(35) NOT NULL,
StkName varchar(20),
AbbrNames varchar(100),
MarketCode varchar(5) NOT NULL,
ExchID tinyint,
Type varchar(2),
TradeType varchar(2),
IndustryType varchar(10),
BeginDate datetime,
EndDate datetime,
OrderPriceUnit REAL,
Decimal int,
TradeUnit int,
TradeStatus tinyint,
SuspendedFlag tinyint,
LowBuyQtyLimit int,
LowSellQtyLimit int,
HighBuyQtyLimit bigint,
HighSellQtyLimit int,
MaxLimitOrderQty int,
MinLimitOrderQty int,
MaxMarketOrderQty int,
MinMarketOrderQty int,
TotalCirculatingShare bigint,
AccuredInterest REAL,
PreExchTotalKnockQty INT64,
PreExchTotalKnockAmt REAL,
PreSettlementPrice REAL,
SettlementPrice REAL,
TotalIssueQty bigint,
ConvertQty int,
ContractTimes int,
OptionCPFlag tinyint,
ExecPrice REAL,
BasicStkId varchar(35),
OptionType tinyint,

TradeDay datetime,
MaxOrderPrice REAL,
MinOrderPrice REAL,
ClosePrice REAL,
OpenPrice REAL,
PreOpenPosition bigint,
AccountDate datetime,
ContractSerialNo int,
ProductID varchar(8),
StkDeliveryDays int,
HV REAL,

StaticInfoVersion bigint,
DynamicInfoVersion bigint,

PRIMARY KEY (ServerCode, MarketCode)

);");

            // Tick rows are keyed on (ServerCode, Sequence), as in the TICKSCACHE model, so one
            // code can hold many ticks told apart by their sequence number.
            AddAction(@"CREATE TABLE TicksCache(
ServerCode varchar(7) NOT NULL,
Sequence int NOT NULL,
OccurTime datetime,
KnockPrice REAL,
DiffPrice REAL,
DiffRate REAL,
Volume bigint,
TotalVolume bigint,
Amount REAL,
InnerVolume bigint,
OutterVolume bigint,
PositDiff bigint,
TradeProperties string,
PRIMARY KEY (ServerCode, Sequence)
);");

            // An ALTER TABLE can only succeed once its table exists, so every ALTER here is
            // registered after the CREATE statement for the table it changes.
            AddAction("alter table FutureBaseInfo add TrackIndexID varchar（20）;");

            // ETFInfo is keyed on ServerCode alone, matching the single primary key declared on
            // the ETFINFO model.
            AddAction(@"
CREATE TABLE ETFInfo(
ServerCode varchar(35) NOT NULL,
StkName varchar(20),
TargetCode varchar(35),
LocalExchCashId varchar(35),
CreationRedemptionUnit int,
EstimateSettlementCashAmt REAL,
SettlementCashAmt REAL,
MaxCashRatio REAL,
CreationFlag int,
RedemFlag int,
PrevTradeDate datetime,
NAVperCU REAL,
NAV REAL,
TotalAmt REAL,
OtherExchCashId varchar(35),
ETFType varchar(35),
LocalExchStkCount bigint,
OtherExchStkCount bigint,
ComponentStockQty bigint,
ExternalTotalAmount REAL,
StockBasicInfoStaticVer bigint,
PRIMARY KEY (ServerCode)
);");

            AddAction("alter table StockBaseInfo add TransferType varchar（10）;");

            AddAction("alter table StockBaseInfo add StkOrderStatus tinyint;");

            AddAction("alter table StockBaseInfo add MarketTime varchar（100）;");

            AddAction("alter table StockBaseInfo add MarketQuotationChartTimes varchar（100）;");

            AddAction("alter table FutureBaseInfo add MarketTime varchar（100）;");

            AddAction("alter table FutureBaseInfo add MarketQuotationChartTimes varchar（100）;");

            // These two ALTERs add the MarketTime and MarketQuotationChartTimes columns that the
            // OPTIONBASEINFO model declares but the CREATE TABLE above leaves out.
            AddAction("alter table OptionBaseInfo add MarketTime varchar（100）;");

            AddAction("alter table OptionBaseInfo add MarketQuotationChartTimes varchar（100）;");

        }

        private static void AddAction(string sql)
        {
            DBPartUpdater<QuadeRia.Common.Database.Database>.AddUpdateAction(typeof(QuotationDBUpdater), sql);
        }

        /// <summary>
        /// The answer does not depend on tableName, so no table of this updater is reported as
        /// holding data to keep.
        /// </summary>
        public override bool NeedPreserveData(string tableName)
        {
            return false;
        }
    }
}
