/*
 * Wraps one OPositionRecord as a snapshot that raises change notifications, caching every value
 * that the FO export and summary read. Values change only when Refresh copies them from the
 * wrapped record. Each setter is private and compares the old and new value, so a refresh that
 * finds nothing new raises no events. The quote symbol is looked up once at construction and is
 * not refreshed afterwards.
 */
using Cubic.Account.Position;
using Cubic.Business;
using Cubic.Quotation;
using Cubic.AssetReportWindow.Current.Position;

namespace Cubic.AssetReportWindow.Current.Accounts.Future
{
    public sealed class FORecord            :   PositionRecord<OPositionRecord>
    {
        #region 字段

        /// <summary>
        /// These snapshot fields, one per property, stay at zero from construction until the first
        /// Refresh, so a wrapper exported before any refresh shows zeros.
        /// </summary>
        private long            realTimePositionQty;
        private long            usableQty;
        private long            assureUsedQty;
        private double          realtimeCostPrice;
        private double          newPrice;
        private double          floatPnl;
        private double          exercisePnl;
        private double          realizedIncome;
        private double          marginUsedAmt;
        private long            tdTotalOpenQty;
        private double          openAvgPrice;
        private double          tDTotalOpenAmt;
        private double          tdTotalOpenFee;
        private double          tdTotalCloseAmt;
        private long            tdTotalCloseQty;
        private double          closeAvgtPrice;
        private double          tdTotalCloseFee;

        #endregion

        #region 属性

        public long RealTimePositionQty
        {
            get { return realTimePositionQty; }
            private set
            {
                // The equality check suppresses PropertyChanged when a refresh brings back an
                // unchanged value.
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

        public long AssureUsedQty
        {
            get { return assureUsedQty; }
            private set
            {
                if (assureUsedQty == value) return;

                this.assureUsedQty = value;
                OnPropertyChanged("AssureUsedQty");
            }
        }

        public double RealtimeCostPrice
        {
            get { return realtimeCostPrice; }
            private set
            {
                // For double properties the check is exact: a change of any size raises a
                // notification, and a NaN, which never equals itself, would raise on every
                // refresh.
                if (realtimeCostPrice == value) return;

                this.realtimeCostPrice = value;
                OnPropertyChanged("RealtimeCostPrice");
            }
        }

        public double NewPrice
        {
            get { return newPrice; }
            private set
            {
                // The raw double is kept here without rounding; the export applies the symbol's
                // decimal count, or plain "N" when Symbol is null.
                if (newPrice == value) return;

                this.newPrice = value;
                OnPropertyChanged("NewPrice");
            }
        }

        public double FloatPnl
        {
            get { return floatPnl; }
            private set
            {
                if (floatPnl == value) return;

                this.floatPnl = value;
                OnPropertyChanged("FloatPnl");
            }
        }

        public double ExercisePnl
        {
            get { return exercisePnl; }
            private set
            {
                if (exercisePnl == value) return;

                this.exercisePnl = value;
                OnPropertyChanged("ExercisePnl");
            }
        }

        public double RealizedIncome
        {
            get { return realizedIncome; }
            private set
            {
                if (realizedIncome == value) return;

                this.realizedIncome = value;
                OnPropertyChanged("RealizedIncome");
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

        public double TDTotalOpenAmt
        {
            get { return tDTotalOpenAmt; }
            private set
            {
                if (tDTotalOpenAmt == value) return;

                this.tDTotalOpenAmt = value;
                OnPropertyChanged("TDTotalOpenAmt");
            }
        }

        public double TdTotalOpenFee
        {
            get { return tdTotalOpenFee; }
            private set
            {
                // This is not a column in FOPosition's export. FOPositionSummary adds it to
                // TdTotalCloseFee for each record: an open fee of 5.2 and a close fee of 3.1
                // contribute 8.3 to TdTotalFee.
                if (tdTotalOpenFee == value) return;

                this.tdTotalOpenFee = value;
                OnPropertyChanged("TdTotalOpenFee");
            }
        }

        public double TdTotalCloseAmt
        {
            get { return tdTotalCloseAmt; }
            private set
            {
                if (tdTotalCloseAmt == value) return;

                this.tdTotalCloseAmt = value;
                OnPropertyChanged("TdTotalCloseAmt");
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
                // This is the second half of each record's fee contribution in FOPositionSummary,
                // which reads it from this cache rather than from the wrapped record.
                if (tdTotalCloseFee == value) return;

                this.tdTotalCloseFee = value;
                OnPropertyChanged("TdTotalCloseFee");
            }
        }

        /// <summary>
        /// This can be null when the quotation centre has no symbol for the key, and FOPosition's
        /// export checks for that before it reads Decimal.
        /// </summary>
        public SymbolBase Symbol { get; private set; }

        #endregion

        #region 构造方法

        internal FORecord(    OPositionRecord    record)           :   base(record)
        {
            // The lookup key is the exchange id followed directly by the stock id, with no
            // separator: ExchID "A" and StkID "B1" give "AB1".
            this.Symbol =   BusinessCenter.QuotationCenter.GetSymbol(record.ExchID + record.StkID);
        }

        #endregion

        /// <summary>
        /// Copies all seventeen cached values from the wrapped record in a fixed order. Each setter
        /// raises only for a value that differs, so listeners get one notification per changed
        /// property, in this order.
        /// </summary>
        public override void Refresh()
        {
            this.RealTimePositionQty    =   this.record.RealTimePositionQty;
            this.UsableQty              =   this.record.UsableQty;
            this.AssureUsedQty          =   this.record.AssureUsedQty;
            this.RealtimeCostPrice      =   this.record.RealtimeCostPrice;
            this.NewPrice               =   this.record.NewPrice;
            this.FloatPnl               =   this.record.FloatPnl;
            this.ExercisePnl            =   this.record.ExercisePnl;
            this.RealizedIncome         =   this.record.RealizedIncome;
            this.MarginUsedAmt          =   this.record.MarginUsedAmt;
            this.TDTotalOpenAmt         =   this.record.TDTotalOpenAmt;
            this.TdTotalOpenQty         =   this.record.TdTotalOpenQty;
            this.TdTotalOpenFee         =   this.record.TdTotalOpenFee;
            this.OpenAvgPrice           =   this.record.OpenAvgPrice;
            this.TdTotalCloseAmt        =   this.record.TdTotalCloseAmt;
            this.TdTotalCloseQty        =   this.record.TdTotalCloseQty;
            this.TdTotalCloseFee        =   this.record.TdTotalCloseFee;
            this.CloseAvgtPrice         =   this.record.CloseAvgtPrice;
        }
    }
}
