/*
 * Wraps one CPositionRecord for display in the credit account view. The constructor first lets
 * PositionRecord store the record, then resolves Symbol through the quotation center. Refresh
 * copies each figure from the wrapped record into its own property. Every setter compares against
 * the stored value and calls OnPropertyChanged only on a change, so a Refresh over unchanged data
 * raises no notifications and one changed figure raises exactly one.
 */
using Cubic.Account.Position;
using Cubic.AssetReportWindow.Current.Position;
using Cubic.Business;
using Cubic.Quotation;

namespace Cubic.AssetReportWindow.Current.Accounts.Credit
{
    /// <summary>
    /// CRecord
    /// </summary>
    public sealed class CRecord : PositionRecord<CPositionRecord>
    {
        #region RealTimePositionQty

        /// <summary>
        /// All these figures stay zero until the first Refresh, since the constructor sets only
        /// Symbol.
        /// </summary>
        private long realTimePositionQty;
        /// <summary>
        /// The setter is private, so only Refresh changes it. The string passed to
        /// OnPropertyChanged must stay spelled exactly as the property name, since it names what
        /// changed.
        /// </summary>
        public long RealTimePositionQty { get { return realTimePositionQty; } private set { if (realTimePositionQty != value) { realTimePositionQty = value; OnPropertyChanged("RealTimePositionQty"); } } }

        #endregion RealTimePositionQty

        #region UsableQty

        private long usableQty;
        public long UsableQty { get { return usableQty; } private set { if (usableQty != value) { usableQty = value; OnPropertyChanged("UsableQty"); } } }

        #endregion UsableQty

        #region MarketValue

        private double marketValue;
        /// <summary>
        /// Doubles are compared with exact inequality, so any difference counts as a change and
        /// raises a notification, even one in the last bit of a recomputed price.
        /// </summary>
        public double MarketValue { get { return marketValue; } private set { if (marketValue != value) { marketValue = value; OnPropertyChanged("MarketValue"); } } }

        #endregion MarketValue

        #region CreditAssureRateStkValue

        private double creditAssureRateStkValue;
        public double CreditAssureRateStkValue { get { return creditAssureRateStkValue; } private set { if (creditAssureRateStkValue != value) { creditAssureRateStkValue = value; OnPropertyChanged("CreditAssureRateStkValue"); } } }

        #endregion CreditAssureRateStkValue

        #region RealtimeCostPrice

        private double realtimeCostPrice;
        public double RealtimeCostPrice { get { return realtimeCostPrice; } private set { if (realtimeCostPrice != value) { realtimeCostPrice = value; OnPropertyChanged("RealtimeCostPrice"); } } }

        #endregion RealtimeCostPrice

        #region NewPrice

        private double newPrice;
        public double NewPrice { get { return newPrice; } private set { if (newPrice != value) { newPrice = value; OnPropertyChanged("NewPrice"); } } }

        #endregion NewPrice

        #region FloatPnl

        private double floatPnl;
        public double FloatPnl { get { return floatPnl; } private set { if (floatPnl != value) { floatPnl = value; OnPropertyChanged("FloatPnl"); } } }

        #endregion FloatPnl

        #region RealizedIncome

        private double realizedIncome;
        public double RealizedIncome { get { return realizedIncome; } private set { if (realizedIncome != value) { realizedIncome = value; OnPropertyChanged("RealizedIncome"); } } }

        #endregion RealizedIncome

        #region TdOpeningQty

        private long tdOpeningQty;
        public long TdOpeningQty { get { return tdOpeningQty; } private set { if (tdOpeningQty != value) { tdOpeningQty = value; OnPropertyChanged("TdOpeningQty"); } } }

        #endregion TdOpeningQty

        #region TdTotalOpenAmt

        private double tdTotalOpenAmt;
        public double TdTotalOpenAmt { get { return tdTotalOpenAmt; } private set { if (tdTotalOpenAmt != value) { tdTotalOpenAmt = value; OnPropertyChanged("TdTotalOpenAmt"); } } }

        #endregion TdTotalOpenAmt

        #region OpenAvgPrice

        private double openAvgPrice;
        public double OpenAvgPrice { get { return openAvgPrice; } private set { if (openAvgPrice != value) { openAvgPrice = value; OnPropertyChanged("OpenAvgPrice"); } } }

        #endregion OpenAvgPrice

        #region TdTotalOpenQty

        private long tdTotalOpenQty;
        public long TdTotalOpenQty { get { return tdTotalOpenQty; } private set { if (tdTotalOpenQty != value) { tdTotalOpenQty = value; OnPropertyChanged("TdTotalOpenQty"); } } }

        #endregion TdTotalOpenQty

        #region TdTotalOpenFee

        private double tdTotalOpenFee;
        public double TdTotalOpenFee { get { return tdTotalOpenFee; } private set { if (tdTotalOpenFee != value) { tdTotalOpenFee = value; OnPropertyChanged("TdTotalOpenFee"); } } }

        #endregion TdTotalOpenFee

        #region TdTotalCloseAmt

        private double tdTotalCloseAmt;
        public double TdTotalCloseAmt { get { return tdTotalCloseAmt; } private set { if (tdTotalCloseAmt != value) { tdTotalCloseAmt = value; OnPropertyChanged("TdTotalCloseAmt"); } } }

        #endregion TdTotalCloseAmt

        #region TdTotalCloseQty

        private long tdTotalCloseQty;
        public long TdTotalCloseQty { get { return tdTotalCloseQty; } private set { if (tdTotalCloseQty != value) { tdTotalCloseQty = value; OnPropertyChanged("TdTotalCloseQty"); } } }

        #endregion TdTotalCloseQty

        #region CloseAvgtPrice

        private double closeAvgtPrice;
        /// <summary>
        /// The name CloseAvgtPrice, spelled as it is, appears in the property, the notification
        /// string and the Refresh assignment; a rename must change all three.
        /// </summary>
        public double CloseAvgtPrice { get { return closeAvgtPrice; } private set { if (closeAvgtPrice != value) { closeAvgtPrice = value; OnPropertyChanged("CloseAvgtPrice"); } } }

        #endregion CloseAvgtPrice

        #region TdTotalCloseFee

        private double tdTotalCloseFee;
        public double TdTotalCloseFee { get { return tdTotalCloseFee; } private set { if (tdTotalCloseFee != value) { tdTotalCloseFee = value; OnPropertyChanged("TdTotalCloseFee"); } } }

        #endregion TdTotalCloseFee

        /// <summary>
        /// 标的
        /// </summary>
        public SymbolBase Symbol { get; private set; }

        #region .ctor

        /// <summary>
        /// base(record) runs before this body, so a null record throws ArgumentNullException in
        /// PositionRecord before record.ExchID is read here.
        /// </summary>
        internal CRecord(CPositionRecord record)
            : base(record)
        {
            // The lookup key is the two codes joined as strings with no separator, ExchID first.
            // Symbol is set once here, and Refresh does not update it.
            Symbol = BusinessCenter.QuotationCenter.GetSymbol(record.ExchID + record.StkID);
        }

        #endregion .ctor

        #region public methods

        /// <summary>
        /// 刷新
        /// </summary>
        public override void Refresh()
        {
            // Each line reads one field of the wrapped record and passes it to the matching
            // setter. No assignment depends on another, so the order only decides the order in
            // which change notifications are raised.
            this.RealTimePositionQty = record.RealTimePositionQty;
            this.UsableQty = record.UsableQty;
            this.MarketValue = record.MarketValue;
            this.CreditAssureRateStkValue = record.CreditAssureRateStkValue;
            this.RealtimeCostPrice = record.RealtimeCostPrice;
            this.NewPrice = record.NewPrice;
            this.FloatPnl = record.FloatPnl;
            this.RealizedIncome = record.RealizedIncome;
            this.TdOpeningQty = record.TdOpeningQty;
            this.TdTotalOpenAmt = record.TdTotalOpenAmt;
            this.TdTotalOpenQty = record.TdTotalOpenQty;
            this.TdTotalOpenFee = record.TdTotalOpenFee;
            // OpenAvgPrice and CloseAvgtPrice are copied from the record as given, not computed
            // here from the amount and quantity totals.
            this.OpenAvgPrice = record.OpenAvgPrice;
            this.TdTotalCloseAmt = record.TdTotalCloseAmt;
            this.TdTotalCloseQty = record.TdTotalCloseQty;
            this.TdTotalCloseFee = record.TdTotalCloseFee;
            this.CloseAvgtPrice = record.CloseAvgtPrice;
        }

        #endregion public methods
    }
}
