using System;
using System.Windows;
using Cubic.Quotation;
using QuadeRia.Common;

namespace Cubic.QuotationComponents
{
    /// <summary>
    /// One row of the option T-board: the call and the put of one strike and expiry, with the
    /// widths of their volume and delta bars. A row built empty separates two months.
    /// </summary>
    public class TQuotesData : NotifyObjectBase
    {
        public TQuotesData()
        {
        }

        public TQuotesData(double execPrice, DateTime? endDate)
        {
            ExecPrice = execPrice;
            EndDate = endDate;
        }

        public double ExecPrice { get; private set; }

        public DateTime? EndDate { get; private set; }

        private CNOSymbol _CallSymbol;
        public CNOSymbol CallSymbol
        {
            get { return _CallSymbol; }
            set { _CallSymbol = value; OnPropertyChanged("CallSymbol"); }
        }

        private CNOSymbol _PutSymbol;
        public CNOSymbol PutSymbol
        {
            get { return _PutSymbol; }
            set { _PutSymbol = value; OnPropertyChanged("PutSymbol"); }
        }

        /// <summary>
        /// The strike closest to the underlying's price.
        /// </summary>
        private bool _IsJustPrice;
        public bool IsJustPrice
        {
            get { return _IsJustPrice; }
            set { _IsJustPrice = value; OnPropertyChanged("IsJustPrice"); }
        }

        private GridLength _CallKnockQtyWidthRate;
        public GridLength CallKnockQtyWidthRate
        {
            get { return _CallKnockQtyWidthRate; }
            set { _CallKnockQtyWidthRate = value; OnPropertyChanged("CallKnockQtyWidthRate"); }
        }

        private GridLength _CallDeltaWidthRate;
        public GridLength CallDeltaWidthRate
        {
            get { return _CallDeltaWidthRate; }
            set { _CallDeltaWidthRate = value; OnPropertyChanged("CallDeltaWidthRate"); }
        }

        private GridLength _PutKnockQtyWidthRate;
        public GridLength PutKnockQtyWidthRate
        {
            get { return _PutKnockQtyWidthRate; }
            set { _PutKnockQtyWidthRate = value; OnPropertyChanged("PutKnockQtyWidthRate"); }
        }

        private GridLength _PutDeltaWidthRate;
        public GridLength PutDeltaWidthRate
        {
            get { return _PutDeltaWidthRate; }
            set { _PutDeltaWidthRate = value; OnPropertyChanged("PutDeltaWidthRate"); }
        }

        /// <summary>
        /// Puts the option on its side of the row: 'P' is the put, anything else the call.
        /// </summary>
        public void SetCNOSymbol(CNOSymbol symbol)
        {
            if (symbol.OptionCPFlag == 'P')
                PutSymbol = symbol;
            else
                CallSymbol = symbol;
        }
    }
}
