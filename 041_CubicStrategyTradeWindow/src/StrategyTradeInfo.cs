/*
 * Holds one symbol's identity, a selection flag and a strategy trade control, and raises change
 * notifications through the inherited OnPropertyChanged whenever a property is set. SymbolFullName
 * is computed rather than stored, so the SymbolCode and SymbolName setters also announce it.
 */
using System;
using QuadeRia.Common;
using System.Windows.Threading;
using Cubic.QuotationComponents;
using Cubic.TradeComponents;

namespace Cubic.StrategyTradeWindow
{
    public class StrategyTradeInfo : NotifyObjectBase
    {

        private string _SymbolID;
        public string SymbolID
        {
            get { return _SymbolID; }
            set 
            {
                _SymbolID = value;
                // Notification fires on every assignment, even when the new value equals the old
                // one; the other setters behave the same way.
                this.OnPropertyChanged("SymbolID");
            }
        }

        private string _SymbolCode;
        public string SymbolCode
        {
            get { return _SymbolCode; }
            set 
            {
                _SymbolCode = value;
                this.OnPropertyChanged("SymbolCode");
                // SymbolFullName has no setter, so this is its only notice that the code part
                // changed.
                this.OnPropertyChanged("SymbolFullName");
            }
        }

        private string _SymbolName;
        public string SymbolName
        {
            get { return _SymbolName; }
            set 
            {
                _SymbolName = value;
                this.OnPropertyChanged("SymbolName");
                this.OnPropertyChanged("SymbolFullName");
            }
        }

        public string SymbolFullName
        {
            // Code "600000" and name "Bank" give "600000-Bank"; a null part formats as empty, so a
            // missing name gives "600000-".
            get { return String.Format("{0}-{1}", SymbolCode, SymbolName); }
        }

        private global::Cubic.TradeComponents.StrategyTrade _StrategyTradeControl;
        public global::Cubic.TradeComponents.StrategyTrade StrategyTradeControl
        {
            get { return _StrategyTradeControl; }
            set 
            {
                // The reference is stored as given, and null is accepted.
                _StrategyTradeControl = value;
                this.OnPropertyChanged("StrategyTradeControl");
            }
        }

        private bool _IsSelected;
        public bool IsSelected
        {
            get { return _IsSelected; }
            set 
            {
                _IsSelected = value;
                this.OnPropertyChanged("IsSelected");
            }
        }
    }
}
