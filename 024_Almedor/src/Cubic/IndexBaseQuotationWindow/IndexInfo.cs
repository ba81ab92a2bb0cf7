/*
 * Holds a checked flag and a symbol for one list row, raising PropertyChanged after each
 * assignment so bound views refresh; setters notify even when the new value equals the old.
 */
namespace Cubic.IndexBaseQuotationWindow
{
    using System.ComponentModel;
    using Cubic.Quotation;

    public class IndexInfo : INotifyPropertyChanged
    {
        private bool isCheck;
        public event PropertyChangedEventHandler PropertyChanged;
        private Cubic.Quotation.SymbolBase symbol;

        public bool IsCheck
        {
            get
            {
                return this.isCheck;
            }
            set
            {
                this.isCheck = value;
                // The string passed must match the property name exactly, or bindings on IsCheck
                // won't refresh.
                this.NotifyPropertyChanged("IsCheck");
            }
        }

        public Cubic.Quotation.SymbolBase Symbol
        {
            get
            {
                return this.symbol;
            }
            set
            {
                this.symbol = value;
                this.NotifyPropertyChanged("Symbol");
            }
        }
        /// <summary>
        /// With no subscribers the event is null and nothing is raised.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
