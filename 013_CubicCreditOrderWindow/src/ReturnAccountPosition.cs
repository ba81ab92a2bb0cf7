/*
 * Pairs a buy position record and a sell position record for one symbol into a bindable row. The
 * default close quantity is the smaller of the two usable quantities, floored at zero; setting
 * CloseQty or IsChecked raises PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Cubic.Account.Position;
using Cubic.Quotation;

namespace Cubic.CreditOrderWindow
{
    public class ReturnAccountPosition:INotifyPropertyChanged
    {
        public CPositionRecord BPositionRecord { get; private set; }

        public CPositionRecord SPositionRecord { get; private set; }
        /// <summary>
        /// 商品代碼
        /// </summary>
        public SymbolBase Symbol { get; private set; }

        private long closeQty = 0;
        public long CloseQty {
            get { return closeQty; }
            set {
                // The notification fires on every set, even when the value is unchanged.
                closeQty = value;
                this.OnPropertyChanged("CloseQty");
            }
        
        }

        /// <summary>
        /// Rows start selected.
        /// </summary>
        private bool isChecked = true;

        public bool IsChecked
        {
            get { return isChecked; }
            set {
                isChecked = value;
                this.OnPropertyChanged("IsChecked");
            }
        }

        internal ReturnAccountPosition(SymbolBase symbol, CPositionRecord bPositionRecord,CPositionRecord sPositionRecord) {
            this.Symbol = symbol;
            this.BPositionRecord = bPositionRecord;
            this.SPositionRecord = sPositionRecord;

            // Quantity both sides can close, for example buy usable 5 and sell usable 3 give 3; a
            // negative minimum becomes 0. Both records must be non-null.
            var qty = Math.Min(this.BPositionRecord.UsableQty, this.SPositionRecord.UsableQty);
            this.CloseQty = Math.Max(qty, 0);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // The local copy keeps a handler removed between the check and the call from causing a
            // null invocation.
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
