/*
 * Bindable grid row holding a display number and the quote symbol shown in it.
 */
using QuadeRia.Common;
using System.Linq.Expressions;

namespace Cubic.QuotationComponents
{
    public class SymbolModel : NotifyObjectBase
    {
        private int? _no;

        public int? NO
        {
            get
            {
                return _no;
            }
            // Notifies on every set, even when the value is unchanged.
            set
            {
                _no = value;

                OnPropertyChanged(() => this.NO);
            }
        }

        private Quotation.SymbolBase _symbol;

        public Quotation.SymbolBase Symbol
        {
            get
            {
                return _symbol;
            }
            set
            {
                // Only a different instance raises a change, so reassigning the same symbol to its
                // row causes no refresh.
                if (object.ReferenceEquals(_symbol, value) == false)
                {
                    _symbol = value;
                    OnPropertyChanged("Symbol");
                }
            }
        }
    }
}
