/*
 * Maps one row of the FutureBaseInfo table to an object, one public property per column, for
 * BLToolkit data access. A row is identified by the pair ServerCode plus MarketCode. BLToolkit
 * validation attributes on those two key properties mark them as required, and cap the server
 * code's length. The class derives from ModelBase with itself as the type argument.
 */
using System;
using QuadeRia.Common.Database;
using BLToolkit.Validation;
using BLToolkit.DataAccess;

namespace Cubic.Quotation
{
    /// <summary>
    /// The table name is set explicitly, so the mapping uses FutureBaseInfo rather than the
    /// upper-case class name.
    /// </summary>
    [TableName(Name = "FutureBaseInfo")]
    internal class FUTUREBASEINFO : ModelBase<FUTUREBASEINFO>
    {
        /// <summary>
        /// First part of the composite primary key (order 0). When BLToolkit validation runs, a
        /// missing value or one longer than 7 characters fails it.
        /// </summary>
        [Required]
        [MaxLength(7)]
        [PrimaryKey(0)]
        public string ServerCode { get; set; }
        public string StkName { get; set; }
        public string AbbrNames { get; set; }
        /// <summary>
        /// Second key part (order 1). It is required but has no length cap. Two rows may share a
        /// ServerCode as long as their MarketCode differs.
        /// </summary>
        [Required]
        [PrimaryKey(1)]
        public string MarketCode { get; set; }
        public char ExchID { get; set; }
        public string Type { get; set; }
        public string TradeType { get; set; }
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
        public string MappingContractId { get; set; }//映射合约
        /// <summary>
        /// This column and MappingContractId exist only on the futures model. The stock model has
        /// TransferType and StkOrderStatus instead.
        /// </summary>
        public string TrackIndexID { get; set; }
    }
}
