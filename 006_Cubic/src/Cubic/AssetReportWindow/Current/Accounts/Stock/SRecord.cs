/*
 * Mirrors one stock position record as a row of sixteen notifying figures, plus a quotation symbol
 * found at construction. SPosition creates these rows, inserting each at the front of its list,
 * and refreshes them under a lock on that list. GetExportTable reads the copied figures,
 * formatting quantities with N0, amounts with N2, prices with N3, and the latest price with the
 * symbol's decimal count. Rows are matched to source records through Record, so SPosition's
 * duplicate check and removal depend on the wrapped record, not on these copied values.
 */
using Cubic.Account.Position;
using Cubic.AssetReportWindow.Current.Asset;
using Cubic.AssetReportWindow.Current.Position;
using Cubic.Business;
using Cubic.Quotation;

namespace Cubic.AssetReportWindow.Current.Accounts.Stock
{
    /// <summary>
    /// View model over one stock position record; amounts are taken from each source field's
    /// SettleValue.
    /// </summary>
    public sealed class SRecord : PositionRecord<SPositionRecord>
    {
        /// <summary>
        /// All figures stay 0 until the first Refresh. A row exported before then shows zeros
        /// everywhere except the ID and name, which GetExportTable reads straight from the record.
        /// </summary>
        private long realTimePositionQty;
        private long usableQty;
        private double marketValue;
        private double realtimeCostPrice;
        private double newPrice;
        private double floatPnl;
        private double realizedIncome;
        private double tdTotalOpenAmt;
        private long tdTotalOpenQty;
        private double openAvgPrice;
        /// <summary>
        /// Neither fee total is among the columns SPosition.GetExportTable writes, so these two are
        /// not part of the export.
        /// </summary>
        private double tdTotalOpenFee;
        private double tdTotalCloseAmt;
        private long tdTotalCloseQty;
        private double closeAvgtPrice;
        private double tdTotalCloseFee;
        /// <summary>
        /// Quantity still waiting to settle; it appears in the export's last column.
        /// </summary>
        private long needSettleQty;

        /// <summary>
        /// This copy does not decide whether the row exists. SPosition.AddRecord and
        /// SAccount.UpdateRecord test the source record's quantities, so a row can be added or
        /// removed before its own figures are refreshed.
        /// </summary>
        public long RealTimePositionQty
        {
            get { return realTimePositionQty; }
            private set
            {
                if (realTimePositionQty == value)
                {
                    return;
                }
                realTimePositionQty = value;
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

        /// <summary>
        /// Market value, floating P&amp;L, realized P&amp;L and both fee totals are read from
        /// SettleValue; the open and close amounts and prices are read directly from the record.
        /// </summary>
        public double MarketValue
        {
            get { return marketValue; }
            private set
            {
                if (marketValue == value)
                {
                    return;
                }
                // Exported in the sixth column with N2; for example, 1234.5 becomes "1,234.50"
                // under an en-US culture.
                marketValue = value;
                OnPropertyChanged("MarketValue");
            }
        }

        public double RealtimeCostPrice
        {
            get { return realtimeCostPrice; }
            private set
            {
                if (realtimeCostPrice == value)
                {
                    return;
                }
                // Exported with N3, so 10.12345 shows as 10.123.
                realtimeCostPrice = value;
                OnPropertyChanged("RealtimeCostPrice");
            }
        }

        /// <summary>
        /// Exported with as many decimals as Symbol.Decimal gives; for example, a Decimal of 2
        /// builds the format "N2", and 8.5 shows as "8.50".
        /// </summary>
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

        public double TdTotalOpenAmt
        {
            get { return tdTotalOpenAmt; }
            private set
            {
                if (tdTotalOpenAmt == value)
                {
                    return;
                }
                tdTotalOpenAmt = value;
                OnPropertyChanged("TdTotalOpenAmt");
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
        /// Exported in the last column with N0. A nonzero value here is enough on its own for
        /// SPosition.AddRecord to accept the source record, even when every other quantity it
        /// checks is zero.
        /// </summary>
        public long NeedSettleQty
        {
            get { return needSettleQty; }
            private set
            {
                if (needSettleQty == value)
                {
                    return;
                }
                needSettleQty = value;
                OnPropertyChanged("NeedSettleQty");
            }
        }

        /// <summary>
        /// Set only in the constructor, so later Refresh calls do not repeat the lookup, and a
        /// symbol missing at creation stays null.
        /// </summary>
        public SymbolBase Symbol { get; private set; }

        /// <summary>
        /// The symbol is looked up once when the row is created, by exchange ID followed by stock
        /// ID; it can be null, and the export then uses a default price format.
        /// </summary>
        internal SRecord(SPositionRecord record) : base(record)
        {
            // A null ExchID or StkID adds nothing to the key, since string concatenation treats
            // null as empty.
            this.Symbol = BusinessCenter.QuotationCenter.GetSymbol(record.ExchID + record.StkID);
        }

        /// <summary>
        /// Every field is reassigned on each refresh, but only the fields whose value changed raise
        /// a notification.
        /// </summary>
        public override void Refresh()
        {
            // SPosition.Refresh calls this while holding the lock on its records list, so a
            // refresh never overlaps an insert, a removal or an export of that list.
            RealTimePositionQty = record.RealTimePositionQty;
            UsableQty = record.UsableQty;
            MarketValue = record.MarketValue;
            RealtimeCostPrice = record.RealtimeCostPrice;
            NewPrice = record.NewPrice;
            FloatPnl = record.FloatPnl;
            RealizedIncome = record.RealizedIncome;
            // NeedSettleQty is copied before the open and close figures, unlike its place in the
            // field list. This changes only the order in which notifications are raised.
            NeedSettleQty = record.NeedSettleQty;
            TdTotalOpenAmt = record.TdTotalOpenAmt;
            TdTotalOpenQty = record.TdTotalOpenQty;
            TdTotalOpenFee = record.TdTotalOpenFee;
            OpenAvgPrice = record.OpenAvgPrice;
            TdTotalCloseAmt = record.TdTotalCloseAmt;
            TdTotalCloseQty = record.TdTotalCloseQty;
            TdTotalCloseFee = record.TdTotalCloseFee;
            CloseAvgtPrice = record.CloseAvgtPrice;
        }
    }
}
