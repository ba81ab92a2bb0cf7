/*
 * Holds one row of an option quotation grid, keyed by exercise price and an optional end date,
 * with a call symbol, a put symbol and four grid column widths. Each settable property except
 * ExecPrice raises PropertyChanged only when its value actually changes, so bound views refresh
 * without redundant notifications. SetCNOSymbol sends a symbol to the call or put slot by its flag
 * and keeps whichever symbol filled that slot first.
 */
using Cubic.Business;
using Cubic.Quotation;
using System;
using System.ComponentModel;
using System.Windows;

namespace Cubic.OptionQuotationWindow
{
    public class OptionQuotationData : INotifyPropertyChanged
    {
        /// <summary>
        /// Null when the row is built without an end date.
        /// </summary>
        private DateTime? endDate;

        public DateTime? EndDate
        {
            get { return endDate; }
            set
            {
                if (endDate != value)
                {
                    endDate = value;
                    OnPropertyChanged(nameof(EndDate));
                }
            }
        }

        /// <summary>
        /// A plain auto-property that raises no notification, so changing it after construction
        /// does not update bindings.
        /// </summary>
        public double ExecPrice { get; set; }

        private CNOSymbol _callSymbol;
        public CNOSymbol CallSymbol
        {
            get { return _callSymbol; }
            set
            {
                if (_callSymbol != value)
                {
                    _callSymbol = value;
                    OnPropertyChanged(nameof(CallSymbol));
                }
            }
        }

        private CNOSymbol _putSymbol;
        public CNOSymbol PutSymbol
        {
            get { return _putSymbol; }
            set
            {
                if (_putSymbol != value)
                {
                    _putSymbol = value;
                    OnPropertyChanged(nameof(PutSymbol));
                }
            }
        }

        /// <summary>
        /// A star width of 0 gives the column no share of the remaining grid space until a nonzero
        /// rate is set; for example, 1* beside 3* splits the space one quarter to three quarters.
        /// </summary>
        private GridLength _callDeltaWidthRate = new GridLength(0, GridUnitType.Star);
        public GridLength CallDeltaWidthRate
        {
            get { return _callDeltaWidthRate; }
            set
            {
                if (_callDeltaWidthRate != value)
                {
                    _callDeltaWidthRate = value;
                    OnPropertyChanged(nameof(CallDeltaWidthRate));
                }
            }
        }

        private GridLength _callKnockQtyWidthRate = new GridLength(0, GridUnitType.Star);
        public GridLength CallKnockQtyWidthRate
        {
            get { return _callKnockQtyWidthRate; }
            set
            {
                if (_callKnockQtyWidthRate != value)
                {
                    _callKnockQtyWidthRate = value;
                    OnPropertyChanged(nameof(CallKnockQtyWidthRate));
                }
            }
        }


        private GridLength _putDeltaWidthRate = new GridLength(0, GridUnitType.Star);
        public GridLength PutDeltaWidthRate
        {
            get { return _putDeltaWidthRate; }
            set
            {
                if (_putDeltaWidthRate != value)
                {
                    _putDeltaWidthRate = value;
                    OnPropertyChanged(nameof(PutDeltaWidthRate));
                }
            }
        }

        private GridLength _putKnockQtyWidthRate = new GridLength(0, GridUnitType.Star);
        public GridLength PutKnockQtyWidthRate
        {
            get { return _putKnockQtyWidthRate; }
            set
            {
                if (_putKnockQtyWidthRate != value)
                {
                    _putKnockQtyWidthRate = value;
                    OnPropertyChanged(nameof(PutKnockQtyWidthRate));
                }
            }
        }


        /// <summary>
        /// Callシンボルか、Putシンボルのどっちかに値を設定する
        /// </summary>
        public void SetCNOSymbol(CNOSymbol cnoSymbol)
        {
            // cnoSymbol must not be null, because its flag is read before any check. Any flag
            // other than 'C' goes to the put slot. The null checks keep the first symbol assigned
            // to each side and silently ignore later ones.
            if (cnoSymbol.OptionCPFlag == 'C')
            {
                if (CallSymbol == null)
                {
                    CallSymbol = cnoSymbol;
                }
            }
            else
            {
                if (PutSymbol == null)
                {
                    PutSymbol = cnoSymbol;
                }
            }
        }

        internal OptionQuotationData(double execprice, DateTime? endDate = null)
        {
            this.ExecPrice = execprice;
            // This goes through the property setter, but no handler can be attached yet during
            // construction, so it only stores the value.
            EndDate = endDate;
        }

        /// <summary>
        /// Leaves ExecPrice at 0 and EndDate null.
        /// </summary>
        internal OptionQuotationData()
        {
        }

        bool isJustPrice;
        public bool IsJustPrice
        {
            get { return isJustPrice; }
            // Only code in this assembly can mark a row as the just price.
            internal set
            {
                if(isJustPrice != value)
                {
                    isJustPrice = value;
                    OnPropertyChanged(nameof(IsJustPrice));
                }
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null-conditional invoke skips raising when nothing is subscribed. The method is
        /// virtual, so subclasses can override it.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
