/*
 * Wraps one option position record and exposes seventeen of its figures as notifying properties,
 * plus a quotation symbol looked up once at construction. Each Refresh copies the record's current
 * values into these properties, and only the ones that differ raise PropertyChanged under their
 * exact property name. OPositionSummary walks these rows and adds up each row's TdTotalOpenFee and
 * TdTotalCloseFee. Its fee total therefore reflects what the rows held at their last Refresh, so
 * the rows must be refreshed before the summary for that total to be current.
 */
using Cubic.Account.Position;
using Cubic.AssetReportWindow.Current.Asset;
using Cubic.AssetReportWindow.Current.Position;
using Cubic.Business;
using Cubic.Quotation;

namespace Cubic.AssetReportWindow.Current.Accounts.Option
{
    /// <summary>
    /// View model over one option position record; Refresh copies the record's figures into
    /// properties that raise change notifications.
    /// </summary>
    public sealed class ORecord : PositionRecord<OPositionRecord>
    {
        /// <summary>
        /// Backing fields start at 0. The first Refresh therefore raises a notification for every
        /// figure the record reports as nonzero, and none for figures that are zero.
        /// </summary>
        private long realTimePositionQty;
        private long usableQty;
        private long assureUsedQty;
        private double realtimeCostPrice;
        private double newPrice;
        private double floatPnl;
        private double exercisePnl;
        private double realizedIncome;
        private double marginUsedAmt;
        private long tdTotalOpenQty;
        private double openAvgPrice;
        private double tDTotalOpenAmt;
        private double tdTotalOpenFee;
        private double tdTotalCloseAmt;
        private long tdTotalCloseQty;
        private double closeAvgtPrice;
        private double tdTotalCloseFee;

        public long RealTimePositionQty
        {
            // Getters return the last copied value and never read the record, so the values stay
            // fixed between Refresh calls even if the record changes meanwhile.
            get { return realTimePositionQty; }
            // Every setter skips equal values so an unchanged figure raises no PropertyChanged and
            // bound cells are not redrawn on each refresh.
            private set
            {
                if (realTimePositionQty == value)
                {
                    return;
                }
                realTimePositionQty = value;
                // The field is stored before notifying, so a handler that reads the property back
                // gets the new value.
                OnPropertyChanged("RealTimePositionQty");
            }
        }

        public long UsableQty
        {
            get { return usableQty; }
            private set
            {
                if (usableQty == value)
                {
                    return;
                }
                usableQty = value;
                OnPropertyChanged("UsableQty");
            }
        }

        public long AssureUsedQty
        {
            get { return assureUsedQty; }
            private set
            {
                if (assureUsedQty == value)
                {
                    return;
                }
                assureUsedQty = value;
                OnPropertyChanged("AssureUsedQty");
            }
        }

        /// <summary>
        /// Double equality is exact here, so even a tiny difference in cost price counts as a
        /// change and notifies.
        /// </summary>
        public double RealtimeCostPrice
        {
            get { return realtimeCostPrice; }
            private set
            {
                if (realtimeCostPrice == value)
                {
                    return;
                }
                realtimeCostPrice = value;
                OnPropertyChanged("RealtimeCostPrice");
            }
        }

        public double NewPrice
        {
            get { return newPrice; }
            private set
            {
                if (newPrice == value)
                {
                    return;
                }
                newPrice = value;
                OnPropertyChanged("NewPrice");
            }
        }

        public double FloatPnl
        {
            get { return floatPnl; }
            private set
            {
                if (floatPnl == value)
                {
                    return;
                }
                floatPnl = value;
                OnPropertyChanged("FloatPnl");
            }
        }

        public double ExercisePnl
        {
            get { return exercisePnl; }
            private set
            {
                if (exercisePnl == value)
                {
                    return;
                }
                exercisePnl = value;
                OnPropertyChanged("ExercisePnl");
            }
        }

        public double RealizedIncome
        {
            get { return realizedIncome; }
            private set
            {
                if (realizedIncome == value)
                {
                    return;
                }
                realizedIncome = value;
                OnPropertyChanged("RealizedIncome");
            }
        }

        public double MarginUsedAmt
        {
            get { return marginUsedAmt; }
            private set
            {
                if (marginUsedAmt == value)
                {
                    return;
                }
                marginUsedAmt = value;
                OnPropertyChanged("MarginUsedAmt");
            }
        }

        public long TdTotalOpenQty
        {
            get { return tdTotalOpenQty; }
            private set
            {
                if (tdTotalOpenQty == value)
                {
                    return;
                }
                tdTotalOpenQty = value;
                OnPropertyChanged("TdTotalOpenQty");
            }
        }

        public double OpenAvgPrice
        {
            get { return openAvgPrice; }
            private set
            {
                if (openAvgPrice == value)
                {
                    return;
                }
                openAvgPrice = value;
                OnPropertyChanged("OpenAvgPrice");
            }
        }

        /// <summary>
        /// This property is spelled with an upper-case TD, unlike its Td neighbours. The
        /// notification string and the Refresh assignment use the same spelling, so any binding
        /// must use it too.
        /// </summary>
        public double TDTotalOpenAmt
        {
            get { return tDTotalOpenAmt; }
            private set
            {
                if (tDTotalOpenAmt == value)
                {
                    return;
                }
                tDTotalOpenAmt = value;
                OnPropertyChanged("TDTotalOpenAmt");
            }
        }

        /// <summary>
        /// This is one of the two per-row values OPositionSummary adds up. For example, open fee
        /// 5.0 and close fee 3.0 on one row, plus 2.0 and 0 on another, give a summary TdTotalFee
        /// of 10.0.
        /// </summary>
        public double TdTotalOpenFee
        {
            get { return tdTotalOpenFee; }
            private set
            {
                if (tdTotalOpenFee == value)
                {
                    return;
                }
                tdTotalOpenFee = value;
                OnPropertyChanged("TdTotalOpenFee");
            }
        }

        public double TdTotalCloseAmt
        {
            get { return tdTotalCloseAmt; }
            private set
            {
                if (tdTotalCloseAmt == value)
                {
                    return;
                }
                tdTotalCloseAmt = value;
                OnPropertyChanged("TdTotalCloseAmt");
            }
        }

        public long TdTotalCloseQty
        {
            get { return tdTotalCloseQty; }
            private set
            {
                if (tdTotalCloseQty == value)
                {
                    return;
                }
                tdTotalCloseQty = value;
                OnPropertyChanged("TdTotalCloseQty");
            }
        }

        /// <summary>
        /// The property name is passed to OnPropertyChanged as a literal string, so renaming the
        /// property means changing that string too or bindings stop updating.
        /// </summary>
        public double CloseAvgtPrice
        {
            get { return closeAvgtPrice; }
            private set
            {
                if (closeAvgtPrice == value)
                {
                    return;
                }
                closeAvgtPrice = value;
                OnPropertyChanged("CloseAvgtPrice");
            }
        }

        public double TdTotalCloseFee
        {
            get { return tdTotalCloseFee; }
            private set
            {
                if (tdTotalCloseFee == value)
                {
                    return;
                }
                tdTotalCloseFee = value;
                OnPropertyChanged("TdTotalCloseFee");
            }
        }

        /// <summary>
        /// Assigned only in the constructor, so Refresh never repeats the lookup, and a row whose
        /// symbol was not found keeps a null Symbol.
        /// </summary>
        public SymbolBase Symbol { get; private set; }

        /// <summary>
        /// The symbol key is exchange ID followed by stock ID, joined with no separator; Symbol may
        /// stay null if the lookup finds nothing.
        /// </summary>
        internal ORecord(OPositionRecord record)
            : base(record)
        {
            // String concatenation treats a null ExchID or StkID as empty, so the key is then just
            // the other ID.
            this.Symbol = BusinessCenter.QuotationCenter.GetSymbol(record.ExchID + record.StkID);
        }


        /// <summary>
        /// Only copies values already held by the source record; no figure is worked out here, so
        /// whatever the record reports is what gets shown.
        /// </summary>
        public override void Refresh()
        {
            // Notifications are raised in the order of these assignments, one for each figure that
            // changed in this pass.
            RealTimePositionQty = record.RealTimePositionQty;
            UsableQty = record.UsableQty;
            AssureUsedQty = record.AssureUsedQty;
            RealtimeCostPrice = record.RealtimeCostPrice;
            NewPrice = record.NewPrice;
            FloatPnl = record.FloatPnl;
            ExercisePnl = record.ExercisePnl;
            RealizedIncome = record.RealizedIncome;
            MarginUsedAmt = record.MarginUsedAmt;
            // The open amount is copied before the open quantity, which differs from the field
            // order. This affects only the order in which notifications are raised.
            TDTotalOpenAmt = record.TDTotalOpenAmt;
            TdTotalOpenQty = record.TdTotalOpenQty;
            // The two fee figures are copied here, and OPositionSummary.Refresh reads them from
            // the rows. Running the summary before this pass would total the previous values.
            TdTotalOpenFee = record.TdTotalOpenFee;
            OpenAvgPrice = record.OpenAvgPrice;
            TdTotalCloseAmt = record.TdTotalCloseAmt;
            TdTotalCloseQty = record.TdTotalCloseQty;
            TdTotalCloseFee = record.TdTotalCloseFee;
            CloseAvgtPrice = record.CloseAvgtPrice;
        }
    }
}
