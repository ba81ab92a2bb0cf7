/*
 * Row item for the transfer quotation list: holds a row number and the symbol shown, raising
 * change notifications through the base class so bound views refresh.
 */
using Cubic.Quotation;
using QuadeRia.Common;
using System.Windows;

namespace Cubic.QuotationComponents
{
    public class TransferQuotationModel : NotifyObjectBase
    {
        private int? _no;
        public int? NO
        {
            get { return _no; }
            set
            {
                _no = value;
                OnPropertyChanged(() => NO);
            }
        }

        private TransferSymbol _symbol;
        public TransferSymbol Symbol
        {
            get { return _symbol; }
            set
            {
                // Unlike NO, which notifies on every set, Symbol notifies only when the reference
                // changes.
                if (_symbol != value)
                {
                    _symbol = value;
                    OnPropertyChanged("Symbol");
                }
            }
        }
    }
}
