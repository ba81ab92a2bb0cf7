/*
 * Two plain data classes for binding, each implementing INotifyPropertyChanged: StockOrderInfo
 * holds the fields of one order, and DetailInfo holds counts, amounts and names plus an observable
 * list of StockOrderInfo items. Every property setter stores its value in a backing field and then
 * raises PropertyChanged with the property's own name. No validation or computation happens here;
 * callers fill the objects and bound views read them back.
 */
using Cubic;
using Cubic.Business;
using Cubic.GlobalInfo;
using QuadeRia.Common;

namespace FSArbitragingWindow
{
    /// <summary>
    /// Each setter raises PropertyChanged even when the new value equals the old one, so listeners
    /// see an event for every assignment and not only for real changes.
    /// </summary>
    public class StockOrderInfo : System.ComponentModel.INotifyPropertyChanged
    {
        private Cubic.Trade.AcctIDBase acctID;
        public Cubic.Trade.AcctIDBase AcctID
        {
            get
            {
                return acctID;
            }

            set
            {
                acctID = value;
                // The field is assigned before the event fires, so a handler that reads AcctID
                // inside the callback already gets the new value; the string passed must match the
                // property name exactly or bound views will not refresh.
                NotifyPropertyChanged("AcctID");
            }
        }

        private Cubic.Quotation.SymbolBase symbol;
       
        public Cubic.Quotation.SymbolBase Symbol
        {
            get
            {
                return symbol;
            }

            set
            {
                symbol = value;
                NotifyPropertyChanged("Symbol");
            }
        }

        private long ordQty;
        public long OrdQty
        {
            get
            {
                return ordQty;
            }

            set
            {
                ordQty = value;
                NotifyPropertyChanged("OrdQty");
            }
        }

        private char mktOrderFlag;
        public char MktOrderFlag
        {
            get
            {
                return mktOrderFlag;
            }

            set
            {
                mktOrderFlag = value;
                NotifyPropertyChanged("MktOrderFlag");
            }
        }

        /// <summary>
        /// OrderPrice holds the price as an ExDouble, while the separate Price property further
        /// down stores only a single char, so the two are not interchangeable.
        /// </summary>
        private ExDouble orderPrice;
        public ExDouble OrderPrice
        {
            get
            {
                return orderPrice;
            }

            set
            {
                orderPrice = value;
                NotifyPropertyChanged("OrderPrice");
            }
        }

        private char _BSType;
        public char BSType
        {
            get
            {
                return _BSType;
            }

            set
            {
                _BSType = value;
                NotifyPropertyChanged("BSType");
            }
        }

        private char _OCFlag;
        public char OCFlag
        {
            get
            {
                return _OCFlag;
            }

            set
            {
                _OCFlag = value;
                NotifyPropertyChanged("OCFlag");
            }
        }

        /// <summary>
        /// Despite its name, this property is typed char, not a number, and its backing field
        /// follows the underscore naming used by BSType and OCFlag.
        /// </summary>
        private char _Price;
        public char Price
        {
            get
            {
                return _Price;
            }

            set
            {
                _Price = value;
                NotifyPropertyChanged("Price");
            }
        }

        private string priceStrategy;
        public string PriceStrategy
        {
            get
            {
                return priceStrategy;
            }

            set
            {
                priceStrategy = value;
                NotifyPropertyChanged("PriceStrategy");
            }
        }


        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged; 

        /// <summary>
        /// Raises PropertyChanged only when at least one handler is subscribed; with no subscribers
        /// the call does nothing, so setters work the same whether or not a view is attached.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        } 
    }

    /// <summary>
    /// Groups summary figures with the orders they belong to; OrderList starts as an empty
    /// collection so callers can add to it without creating one first.
    /// </summary>
    public class DetailInfo : System.ComponentModel.INotifyPropertyChanged
    {
        private int arbitragingNo;
        public int ArbitragingNo
        {
            get
            {
                return arbitragingNo;
            }

            set
            {
                arbitragingNo = value;
                NotifyPropertyChanged("ArbitragingNo");
            }
        }

        private string basketName;
        public string BasketName
        {
            get
            {
                return basketName;
            }

            set
            {
                basketName = value;
                NotifyPropertyChanged("BasketName");
            }
        }

        private string futureStkId;
        public string FutureStkId
        {
            get
            {
                return futureStkId;
            }

            set
            {
                futureStkId = value;
                NotifyPropertyChanged("FutureStkId");
            }
        }

        /// <summary>
        /// Each count is an int and each amount a double, and every one is set on its own; nothing
        /// in this class derives one from another or from the contents of OrderList.
        /// </summary>
        private int closeCount;
        public int CloseCount
        {
            get
            {
                return closeCount;
            }

            set
            {
                closeCount = value;
                NotifyPropertyChanged("CloseCount");
            }
        }

        private double closeAmt;
        public double CloseAmt
        {
            get
            {
                return closeAmt;
            }

            set
            {
                closeAmt = value;
                NotifyPropertyChanged("CloseAmt");
            }
        }

        private int sellCount;
        public int SellCount
        {
            get
            {
                return sellCount;
            }

            set
            {
                sellCount = value;
                NotifyPropertyChanged("SellCount");
            }
        }

        private double sellAmt;
        public double SellAmt
        {
            get
            {
                return sellAmt;
            }

            set
            {
                sellAmt = value;
                NotifyPropertyChanged("SellAmt");
            }
        }

        private int buyCount;
        public int BuyCount
        {
            get
            {
                return buyCount;
            }

            set
            {
                buyCount = value;
                NotifyPropertyChanged("BuyCount");
            }
        }

        private double buyAmt;
        public double BuyAmt
        {
            get
            {
                return buyAmt;
            }

            set
            {
                buyAmt = value;
                NotifyPropertyChanged("BuyAmt");
            }
        }

        /// <summary>
        /// The field is named info, the same as the parameter of NotifyPropertyChanged below.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<StockOrderInfo> info = new
       System.Collections.ObjectModel.ObservableCollection<StockOrderInfo>();

        public System.Collections.ObjectModel.ObservableCollection<StockOrderInfo> OrderList
        {
            get { return info; }
            // Replacing the collection raises PropertyChanged for OrderList, but adding or
            // removing items on the existing collection raises only that collection's own
            // CollectionChanged. Assigning null is accepted, and the getter then returns null.
            set
            {
                info = value;
                NotifyPropertyChanged("OrderList");
            }
        }  

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The string parameter info hides the collection field of the same name, so inside this
        /// method info always means the property name and never the order list.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }
    }  
}
