/*
 * Wraps one FPositionRecord as a snapshot of the values FPosition exports. Each value is cached in
 * a field behind a private setter that raises a property change only when the value differs.
 * Refresh is the only writer, copying every value from the wrapped record, and the properties read
 * zero until it runs. The quote symbol is fetched once in the constructor.
 */
using Cubic.Account.Position;
using Cubic.AssetReportWindow.Current.Position;
using Cubic.Business;
using Cubic.Quotation;

namespace Cubic.AssetReportWindow.Current.Accounts.Future
{
    public sealed class FRecord:    PositionRecord<FPositionRecord>
    {
        #region 字段

        /// <summary>
        /// All fields start at zero. FPosition.AddRecord wraps only records with a positive
        /// quantity, but this cached copy still reads zero until the first Refresh.
        /// </summary>
        private long            realTimePositionQty;
        private long            usableQty;
        private double          marginUsedAmt;
        private double          realTimePnl;
        private double          closePnl;
        private long            tdTotalOpenQty;
        private double          openAvgPrice;
        private double          tdTotalOpenFee;
        private long            tdTotalCloseQty;
        private double          closeAvgtPrice;
        private double          tdTotalCloseFee;
        private double          marketValue;

        #endregion

        #region 属性

        public long RealTimePositionQty
        {
            get { return realTimePositionQty; }
            private set
            {
                // Unchanged values are skipped, so repeated refreshes with no new data raise no
                // PropertyChanged.
                if (realTimePositionQty == value) return;

                this.realTimePositionQty = value;
                OnPropertyChanged("RealTimePositionQty");
            }
        }

        public long UsableQty
        {
            get { return usableQty; }
            private set
            {
                if (usableQty == value) return;

                this.usableQty = value;
                OnPropertyChanged("UsableQty");
            }
        }

        public double MarginUsedAmt
        {
            get { return marginUsedAmt; }
            private set
            {
                if (marginUsedAmt == value) return;

                this.marginUsedAmt = value;
                OnPropertyChanged("MarginUsedAmt");
            }
        }

        public double RealTimePnl
        {
            get { return realTimePnl; }
            private set
            {
                // The check is exact for doubles, so a difference in the last digit still raises a
                // notification. FPosition's table exports this value to two decimals.
                if (realTimePnl == value) return;

                this.realTimePnl = value;
                OnPropertyChanged("RealTimePnl");
            }
        }

        public double ClosePnl
        {
            get { return closePnl; }
            private set
            {
                if (closePnl == value) return;

                this.closePnl = value;
                OnPropertyChanged("ClosePnl");
            }
        }

        public long TdTotalOpenQty
        {
            get { return tdTotalOpenQty; }
            private set
            {
                if (tdTotalOpenQty == value) return;

                this.tdTotalOpenQty = value;
                OnPropertyChanged("TdTotalOpenQty");
            }
        }

        public double OpenAvgPrice
        {
            get { return openAvgPrice; }
            private set
            {
                if (openAvgPrice == value) return;

                this.openAvgPrice = value;
                OnPropertyChanged("OpenAvgPrice");
            }
        }

        public double TdTotalOpenFee
        {
            get { return tdTotalOpenFee; }
            private set
            {
                // FPositionSummary sums the wrapped record's own TdTotalOpenFee rather than this
                // cached copy, so the two can differ until the next Refresh.
                if (tdTotalOpenFee == value) return;

                this.tdTotalOpenFee = value;
                OnPropertyChanged("TdTotalOpenFee");
            }
        }

        public long TdTotalCloseQty
        {
            get { return tdTotalCloseQty; }
            private set
            {
                if (tdTotalCloseQty == value) return;

                this.tdTotalCloseQty = value;
                OnPropertyChanged("TdTotalCloseQty");
            }
        }

        public double CloseAvgtPrice
        {
            get { return closeAvgtPrice; }
            private set
            {
                if (closeAvgtPrice == value) return;

                this.closeAvgtPrice = value;
                OnPropertyChanged("CloseAvgtPrice");
            }
        }

        public double TdTotalCloseFee
        {
            get { return tdTotalCloseFee; }
            private set
            {
                if (tdTotalCloseFee == value) return;

                this.tdTotalCloseFee = value;
                OnPropertyChanged("TdTotalCloseFee");
            }
        }

        public double MarketValue
        {
            get { return marketValue; }
            private set
            {
                // This is exported as the last column, to two decimals. Refresh copies it right
                // after ClosePnl, ahead of the quantity and price fields.
                if (marketValue == value) return;

                this.marketValue = value;
                OnPropertyChanged("MarketValue");
            }
        }

        /// <summary>
        /// This is null when the quotation centre has no match, and FPosition's export does not
        /// read it.
        /// </summary>
        public SymbolBase Symbol { get; private set; }

        #endregion

        #region 构造方法

        internal FRecord(    FPositionRecord    record)           :   base(record)
        {
            // The key is ExchID followed directly by StkID with no separator, the same form
            // FORecord uses.
            this.Symbol =   BusinessCenter.QuotationCenter.GetSymbol(record.ExchID + record.StkID);
        }

        #endregion

        /// <summary>
        /// Copies the twelve cached values in a fixed order. Notifications fire in this order, and
        /// only for values that changed.
        /// </summary>
        public override void Refresh()
        {
            this.RealTimePositionQty    =   this.record.RealTimePositionQty;
            this.UsableQty              =   this.record.UsableQty;
            this.MarginUsedAmt          =   this.record.MarginUsedAmt;
            this.RealTimePnl            =   this.record.RealTimePnl;
            this.ClosePnl               =   this.record.ClosePnl;
            this.MarketValue            =   this.record.MarketValue;
            this.TdTotalOpenQty         =   this.record.TdTotalOpenQty;
            this.OpenAvgPrice           =   this.record.OpenAvgPrice;
            this.TdTotalOpenFee         =   this.record.TdTotalOpenFee;
            this.TdTotalCloseQty        =   this.record.TdTotalCloseQty;
            this.CloseAvgtPrice         =   this.record.CloseAvgtPrice;
            this.TdTotalCloseFee        =   this.record.TdTotalCloseFee;
        }
    }
}
