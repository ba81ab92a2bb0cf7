/*
 * Wraps a SymbolBase with two boolean flags that notify listeners through PropertyChanged when
 * they are set; the symbol is fixed once constructed.
 */
using System.ComponentModel;
using Cubic.Quotation;

namespace Cubic.QuotationComponents
{
    public class CreditSymbol : INotifyPropertyChanged
    {
        private bool creditShareFlag;
        private bool creditCashFlag;        

        public SymbolBase Symbol
        {
            get;
            private set;
        }

        public bool CreditShareFlag
        {
            get
            {
                return creditShareFlag;
            }
            // Only code in this assembly can set the flag, and every set raises the event, even if
            // the value is unchanged.
            internal set
            {
                creditShareFlag = value;
                OnPropertyChanged("CreditShareFlag");
            }
        }

        public bool CreditCashFlag
        {
            get
            {
                return creditCashFlag;
            }
            internal set
            {
                creditCashFlag = value;
                OnPropertyChanged("CreditCashFlag");
            }
        }

        /// <summary>
        /// The internal constructor means instances are created inside this assembly.
        /// </summary>
        internal CreditSymbol(SymbolBase symbol)
        {
            Symbol = symbol;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // With no subscribers, the event is null and nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
