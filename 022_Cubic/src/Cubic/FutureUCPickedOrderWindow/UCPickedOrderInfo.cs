/*
 * Represents one picked order row, grouping a symbol, an account, two conditions and check, edit
 * and caution flags for a bound view. Each instance takes a sequence number from a counter shared
 * by the class. Setting SymbolID also resolves the matching symbol from the quotation center. Each
 * setter raises PropertyChanged so the view can refresh.
 */
using System.ComponentModel;
using Cubic.Quotation;
using Cubic.Trade;
using Cubic.GlobalInfo;


namespace Cubic.FutureUCPickedOrderWindow
{
    public class UCPickedOrderInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by every instance; it counts constructor calls for the life of the process.
        /// </summary>
        static  int _uniqueCode = 0;

        public UCPickedOrderInfo()
        {
            First_Condition = new FirstCondition();
            Second_Condition = new SecondCondition();
            // Post-increment, so the first row gets 0, the next 1, and so on.
            UniqueCode = _uniqueCode++;
            // New rows start with Caution switched on.
            Caution = true;
        }

        private bool isEditing;
        public bool IsEditing
        {
            get { return isEditing; }
            set
            {
                isEditing = value;
                OnPropertyChanged("IsEditing");
            }
        }

        private int _UniqueCode;
        public int UniqueCode
        {
            get { return _UniqueCode; }
            set
            {
                _UniqueCode = value;
                OnPropertyChanged("UniqueCode");
            }
        }

        private string _SymbolID;
        public string SymbolID
        {
            get
            {
                return _SymbolID;
            }
            set
            {
                // Assigning the same ID again skips both the notification and the symbol lookup.
                if (_SymbolID != value)
                {
                    _SymbolID = value;

                    // This notification fires before _Symbol is updated, so a handler that reads
                    // Symbol at this point still sees the previous symbol.
                    OnPropertyChanged("SymbolID");
                    // Writes the backing field directly rather than the Symbol setter, so no
                    // "Symbol" notification is raised for this change.
                    _Symbol = QuotationCenter.QuotCenter.GetSymbol(_SymbolID);
                }

            }
        }

        private SymbolBase _Symbol;
        public SymbolBase Symbol
        {
            get
            {
                return _Symbol;
            }
            set
            {
                // Setting Symbol directly leaves SymbolID unchanged, so the two can point at
                // different instruments.
                _Symbol = value;
                OnPropertyChanged("Symbol");
            }
        }

        private CNAcctID acctID;
        public CNAcctID AcctID
        {
            get
            {
                return acctID;
            }
            set
            {
                acctID = value;
                OnPropertyChanged("AcctID");
            }
        }

        private FirstCondition _First_Condition;
        public FirstCondition First_Condition
        {
            get
            {
                return _First_Condition;
            }
            set
            {
                // Only replacing the whole object is announced here; changes inside a condition
                // are raised by the condition object itself.
                _First_Condition = value;
                OnPropertyChanged("First_Condition");
            }
        }

        private SecondCondition _Second_Condition;
        public SecondCondition Second_Condition
        {
            get
            {
                return _Second_Condition;
            }
            set
            {
                _Second_Condition = value;
                OnPropertyChanged("Second_Condition");
            }
        }

        private bool _IsChecked;
        public bool IsChecked
        {
            get
            {
                return this._IsChecked;
            }
            set
            {
                this._IsChecked = value;
                this.OnPropertyChanged("IsChecked");
            }
        }

        private bool _Caution;
        public bool Caution
        {
            get
            {
                return _Caution;
            }
            set
            {
                _Caution = value;
                OnPropertyChanged("Caution");
            }
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// PropertyChanged事件触发
        /// </summary>
        public void OnPropertyChanged(string Name)
        {
            // With no subscribers the event field is null, and the call does nothing.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(Name));
            }
        }
        #endregion 
    }
}
