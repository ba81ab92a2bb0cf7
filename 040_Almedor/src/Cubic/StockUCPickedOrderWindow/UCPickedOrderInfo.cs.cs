/*
 * Holds one picked order for data binding: an account, a symbol and two order legs, plus editing,
 * status and caution flags. Each leg has a side, a detail flag, an order price, a trigger price, a
 * market-price flag, a quantity and a mark. Every setter stores its value and then calls
 * OnPropertyChanged with the property's name, so a bound view can refresh that field. Condition1
 * and Condition2 are read-only texts built from the trigger prices and the symbol's decimal count.
 * Each new instance takes the next number from a shared static counter as its OrderKey.
 */
using System;
using System.ComponentModel;
using Cubic.Trade;
using Cubic.Quotation;

namespace Cubic.StockUCPickedOrderWindow
{
    public class UCPickedOrderInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by all instances and incremented only in the constructor, so the first object
        /// built gets key 0, the next gets 1, and so on.
        /// </summary>
        private static int Num = 0;
        public UCPickedOrderInfo()
        {
            // Post-increment hands out the current counter value before bumping it, so keys start
            // at 0. The assignment goes through the OrderKey setter, which raises PropertyChanged,
            // but no handler can be attached yet inside the constructor.
            this.OrderKey = Num++;
        }

        private bool isEditing=false;
        public bool IsEditing
        {
            set
            {
                this.isEditing = value;
                OnPropertyChanged("IsEditing");
            }
            get
            {
                return this.isEditing;
            }
        }

        private int _orderKey;
        /// <summary>
        /// Each instance starts with a distinct key, but this public setter can overwrite it, so
        /// keys stay distinct only while callers leave them alone.
        /// </summary>
        public int OrderKey
        {
            get
            {
                return _orderKey;
            }
            set
            {
                this._orderKey = value;
                OnPropertyChanged("OrderKey");
            }
        }


        private Cubic.Trade.CNAcctID acctID;
        public Cubic.Trade.CNAcctID AcctID
        {
            get { return this.acctID; }
            set
            {
                this.acctID = value;
                OnPropertyChanged("AcctID");
            }
        }

        private Cubic.Quotation.SymbolBase symbol;
        /// <summary>
        /// Its Decimal value sets how many decimals the two condition texts show.
        /// </summary>
        public Cubic.Quotation.SymbolBase Symbol
        {
            get { return this.symbol; }
            set
            {
                this.symbol = value;
                OnPropertyChanged("Symbol");
            }
        }

        /// <summary>
        /// Builds a standard numeric format specifier from the symbol's decimal count. With no
        /// symbol it is "N0", and a Decimal of 2 gives "N2", which prints 1234.5 as 1,234.50 under
        /// a culture that groups digits with commas.
        /// </summary>
        private string FormatString
        {
            get
            {
                if (this.Symbol == null)
                    return "N0";
                else
                    return string.Format("N{0}", this.Symbol.Decimal);             
            }
        }






        #region  组合条件1

        private char _bSType1;
        public char BSType1
        {
            get { return this._bSType1; }
            set
            {
                this._bSType1 = value;
                OnPropertyChanged("BSType1");
            }
        }

        private string _OrderTypeDetailFlag1;
        public string OrderTypeDetailFlag1
        {
            get
            {
                return _OrderTypeDetailFlag1;
            }
            set
            {
                this._OrderTypeDetailFlag1 = value;
                OnPropertyChanged("OrderTypeDetailFlag1");
            }
        }

        private double _orderPrice1;
        public double OrderPrice1
        {
            get { return this._orderPrice1; }
            set
            {
                this._orderPrice1 = value;
                OnPropertyChanged("OrderPrice1");
            }
        }       

        private double _Price1;     // 用于与现价比较的价格
        /// <summary>
        /// Besides Price1, this setter also raises Condition1, because Condition1 has no setter and
        /// is computed from this value. Without that extra notification, a bound condition text
        /// would keep showing the old number.
        /// </summary>
        public double Price1
        {
            get { return this._Price1; }
            set
            {
                this._Price1 = value;
                OnPropertyChanged("Condition1");
                OnPropertyChanged("Price1");
            }
        }

        private char _MktPrice1;
        public char MktPrice1
        {
            get { return this._MktPrice1; }
            set
            {
                this._MktPrice1 = value;
                OnPropertyChanged("MktPrice1");
            }
        }

        private long _orderQty1;
        public long OrderQty1
        {
            get { return this._orderQty1; }
            set
            {
                this._orderQty1 = value;
                OnPropertyChanged("OrderQty1");
            }
        }

        private string _Mark1;
        public string Mark1
        {
            get { return this._Mark1; }
            set
            {
                this._Mark1 = value;
                OnPropertyChanged("Mark1");
            }
        }

        #endregion

        #region  组合条件2


        private char _bSType2;
        public char BSType2
        {
            get { return this._bSType2; }
            set
            {
                this._bSType2 = value;
                OnPropertyChanged("BSType2");
            }
        }

        private string _OrderTypeDetailFlag2;
        public string OrderTypeDetailFlag2
        {
            get
            {
                return _OrderTypeDetailFlag2;
            }
            set
            {
                this._OrderTypeDetailFlag2 = value;
                OnPropertyChanged("OrderTypeDetailFlag2");
            }
        }

        private double _orderPrice2;
        public double OrderPrice2
        {
            get { return this._orderPrice2; }
            set
            {
                this._orderPrice2 = value;
                OnPropertyChanged("OrderPrice2");
            }
        }

        private double _Price2;     // 用于与现价比较的价格
        /// <summary>
        /// Raises Condition2 as well, for the same reason Price1 raises Condition1.
        /// </summary>
        public double Price2
        {
            get { return this._Price2; }
            set
            {
                this._Price2 = value;
                OnPropertyChanged("Condition2");
                OnPropertyChanged("Price2");
            }
        }

        private char _MktPrice2;
        public char MktPrice2
        {
            get { return this._MktPrice2; }
            set
            {
                this._MktPrice2 = value;
                OnPropertyChanged("MktPrice2");
            }
        }

        private long _orderQty2;
        public long OrderQty2
        {
            get { return this._orderQty2; }
            set
            {
                this._orderQty2 = value;
                OnPropertyChanged("OrderQty2");
            }
        }

        private string _Mark2;
        public string Mark2
        {
            get { return this._Mark2; }
            set
            {
                this._Mark2 = value;
                OnPropertyChanged("Mark2");
            }
        }

        #endregion

        private bool _Status=false;
        public bool Status
        {
            get { return this._Status; }
            set
            {
                this._Status = value;
                OnPropertyChanged("Status");
            }
        }

        private bool caution=false;
        public bool Caution
        {
            get { return this.caution; }
            set
            {
                this.caution = value;
                OnPropertyChanged("Caution");
            }
        }

        /// <summary>
        /// Rebuilds the text on every read by splicing the format specifier into a composite
        /// placeholder. With Price1 = 12.5 and Symbol.Decimal = 2, the placeholder becomes {0:N2}
        /// and the result is 现价&gt;=12.50.
        /// </summary>
        public string Condition1
        {
            get { return string.Format("现价>={0:" + this.FormatString + "}",Price1); }
        }

        /// <summary>
        /// Built the same way as Condition1, but with &lt;= and Price2. With no symbol the price is
        /// rounded to a whole number, so 9.6 shows as 现价&lt;=10.
        /// </summary>
        public string Condition2
        {
            get { return string.Format("现价<={0:" + this.FormatString + "}", Price2); }
        }



        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter calls this with a literal property name, which must match the bound
        /// property for the view to refresh. The null check skips the call when no handler is
        /// attached, since invoking a null delegate would throw NullReferenceException.
        /// </summary>
        public void OnPropertyChanged(string Name)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(Name));
            }
        }
    }
}
