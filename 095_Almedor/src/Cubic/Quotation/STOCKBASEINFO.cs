/*
 * Maps one row of the StockBaseInfo table to an object for BLToolkit data access, with one public
 * property per column. The row key is the pair ServerCode plus MarketCode, and validation
 * attributes mark which key columns must be filled and how long the server code may be. The class
 * derives from ModelBase with itself as the type argument. Its column set is close to the futures
 * model but not the same.
 */
using System;
using QuadeRia.Common.Database;
using BLToolkit.Validation;
using BLToolkit.DataAccess;

namespace Cubic.Quotation
{
    /// <summary>
    /// The table name is given explicitly, so the mapping targets StockBaseInfo rather than the
    /// upper-case class name.
    /// </summary>
    [TableName(Name = "StockBaseInfo")]
    internal class STOCKBASEINFO : ModelBase<STOCKBASEINFO>
    {
        /// <summary>
        /// Key part with order 0. It must be present and at most 7 characters long to pass
        /// BLToolkit validation.
        /// </summary>
        [Required]
        [MaxLength(7)]
        [PrimaryKey(0)]
        public string ServerCode { get; set; }
        public string StkName { get; set; }
        public string AbbrNames { get; set; }
        /// <summary>
        /// Key part with order 1. It is required but not length-limited. A ServerCode may repeat
        /// across rows when the MarketCode differs.
        /// </summary>
        [Required]
        [PrimaryKey(1)]
        public string MarketCode { get; set; }
        public char ExchID { get; set; }
        public string Type { get; set; }
        public string TradeType { get; set; }
        /// <summary>
        /// This column is present only on the stock model.
        /// </summary>
        public string TransferType { get; set; }
        public string IndustryType { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        public double OrderPriceUnit { get; set; }
        public int Decimal { get; set; }
        public int TradeUnit { get; set; }
        public char TradeStatus { get; set; }
        public char SuspendedFlag { get; set; }
        public int LowBuyQtyLimit { get; set; }
        public int LowSellQtyLimit { get; set; }
        public long HighBuyQtyLimit { get; set; }
        public int HighSellQtyLimit { get; set; }
        public int MaxLimitOrderQty { get; set; }
        public int MinLimitOrderQty { get; set; }
        public int MaxMarketOrderQty { get; set; }
        public int MinMarketOrderQty { get; set; }
        public long TotalCirculatingShare { get; set; }
        public double AccuredInterest { get; set; }
        public long PreExchTotalKnockQty { get; set; }
        public double PreExchTotalKnockAmt { get; set; }
        public double PreSettlementPrice { get; set; }
        public double SettlementPrice { get; set; }
        public long TotalIssueQty { get; set; }
        public int ConvertQty { get; set; }
        public int ContractTimes { get; set; }
        /// <summary>
        /// A single-character column present only on the stock model.
        /// </summary>
        public char StkOrderStatus { get; set; }
        public string MarketTime { get; set; }
        public string MarketQuotationChartTimes { get; set; }
        public DateTime TradeDay { get; set; }
        public double MaxOrderPrice { get; set; }
        public double MinOrderPrice { get; set; }
        public double ClosePrice { get; set; }
        public double OpenPrice { get; set; }
        public long PreOpenPosition { get; set; }
        public DateTime AccountDate { get; set; }
        public int ContractSerialNo { get; set; }
        public string ProductID { get; set; }
        public int StkDeliveryDays { get; set; }
        public int RepurchaseDay { get; set; }
        public long StaticInfoVersion { get; set; }
        public long DynamicInfoVersion { get; set; }
    }
}
