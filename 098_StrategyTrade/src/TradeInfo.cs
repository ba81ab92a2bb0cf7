/*
 * Holds the state of one trade as it moves from trigger through order to fill and finish, as a
 * bindable object whose setters each store a value and raise PropertyChanged. The event uses the
 * same compare-and-swap subscription loop as the strategy type info, and OnPropertyChanged is the
 * single path every setter takes to notify listeners. Price properties keep the raw double and
 * round only when read, so listeners see three decimals while the stored value keeps full
 * precision. Clone returns a shallow copy of the whole object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Threading;

using StrategyTrade.Interfaces;

namespace StrategyTrade
{
    public class TradeInfo : INotifyPropertyChanged, ICloneable
    {
        private PropertyChangedEventHandler PropertyChanged_Handler;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler eOriginalDelegate;
                object objFromMethod;
                do
                {
                    // Retry until the swap lands on an unchanged field, so a subscriber added
                    // concurrently by another thread is not overwritten.
                    eOriginalDelegate = PropertyChanged_Handler;
                    PropertyChangedEventHandler eCombinedDelegate = (PropertyChangedEventHandler)System.Delegate.Combine(eOriginalDelegate, value);
                    objFromMethod = Interlocked.CompareExchange(ref PropertyChanged_Handler, eCombinedDelegate, eOriginalDelegate);
                } while (objFromMethod != eOriginalDelegate);
            }
            remove
            {
                PropertyChangedEventHandler eOriginalDelegate;
                object objFromMethod;
                do
                {
                    eOriginalDelegate = PropertyChanged_Handler;
                    // Removal mirrors the add loop; the field returns to null when the last
                    // handler is removed.
                    PropertyChangedEventHandler eCombinedDelegate = (PropertyChangedEventHandler)System.Delegate.Remove(eOriginalDelegate, value);
                    objFromMethod = Interlocked.CompareExchange(ref PropertyChanged_Handler, eCombinedDelegate, eOriginalDelegate);
                } while (objFromMethod != eOriginalDelegate);
            }
        }

        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged_Handler != null)
            {
                PropertyChanged_Handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private int _OrderBarNum;
        public int OrderBarNum
        {
            get { return _OrderBarNum; }
            set { _OrderBarNum = value; OnPropertyChanged("OrderBarNum"); }
        }
        private AccountBase _Account;
        public AccountBase Account
        {
            get { return _Account; }
            set { _Account = value; OnPropertyChanged("Account"); }
        }

        private string _StrategyName;
        public string StrategyName
        {
            get { return _StrategyName; }
            set { _StrategyName = value; OnPropertyChanged("StrategyName");}
        }

        private string _StkId;
        public string StkId
        {
            get { return _StkId; }
            set { _StkId = value; OnPropertyChanged("StkId"); }
        }

        private double _TriggerPrice;
        public double TriggerPrice
        {
            // Rounded on each read only: setting 12.34567 stores that value, and the getter
            // returns 12.346; Math.Round's default rounds exact midpoints to the even digit.
            get { return Math.Round(_TriggerPrice,3); }
            set { _TriggerPrice = value; OnPropertyChanged("TriggerPrice"); }
        }
        
        private DateTime _TriggeredTime;
        public DateTime TriggeredTime
        {
            get { return _TriggeredTime; }
            set { _TriggeredTime = value; OnPropertyChanged("TriggeredTime"); }
        }

        private double _OrderPrice;
        public double OrderPrice
        {
            get { return Math.Round(_OrderPrice,3); }
            set 
            { 
                // OrderPriceText is stored separately and is not computed from OrderPrice, yet
                // listeners are also told to re-read it whenever the order price is set.
                _OrderPrice = value; 
                OnPropertyChanged("OrderPrice");
                OnPropertyChanged("OrderPriceText");
            }
        }

        private string _OrderPriceText;
        public string OrderPriceText
        {
            get { return _OrderPriceText; }
            set { _OrderPriceText = value; OnPropertyChanged("OrderPriceText"); }
        }

        private long _OrderQty;
        public long OrderQty
        {
            get { return _OrderQty; }
            set { _OrderQty = value; OnPropertyChanged("OrderQty"); }
        }

        private DateTime _OrderTime;
        public DateTime OrderTime
        {
            get { return _OrderTime; }
            set { _OrderTime = value; OnPropertyChanged("OrderTime"); }
        }

        private double _KnockPrice;
        public double KnockPrice
        {
            // Same read-time rounding to three decimals as the trigger and order prices.
            get { return Math.Round(_KnockPrice,3); }
            set { _KnockPrice = value; OnPropertyChanged("KnockPrice"); }
        }

        private long _KnockQty;
        public long KnockQty
        {
            get { return _KnockQty; }
            set { _KnockQty = value; OnPropertyChanged("KnockQty"); }
        }

        private string _BSFlag;
        public string BSFlag
        {
            get { return _BSFlag; }
            set { _BSFlag = value; OnPropertyChanged("BSFlag"); }
        }

        private string _OCFlag;
        public string OCFlag
        {
            get { return _OCFlag; }
            set { _OCFlag = value; OnPropertyChanged("OCFlag"); }
        }

        private DateTime _FinishiedTime;
        public DateTime FinishiedTime
        {
            get { return _FinishiedTime; }
            set { _FinishiedTime = value; OnPropertyChanged("FinishiedTime"); }
        }

        /// <summary>
        /// MemberwiseClone copies every field as is: reference fields such as Account point to the
        /// same object, and the copied handler field means the clone starts with the same
        /// PropertyChanged subscribers as the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }

}
