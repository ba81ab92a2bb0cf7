/*
 * Holds one arbitrage group for the option order window: a group number and a bindable list of
 * per-leg orders. Assigning either property raises PropertyChanged so that a bound view refreshes;
 * items added to or removed from the list are reported by the collection's own change events, not
 * by this class.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Cubic.OptionTradeWindow
{
    /// <summary>
    /// 期权下单明细数据类
    /// </summary>
    public class DetailInfo : INotifyPropertyChanged
    {
        #region 变量
        //套利组号
        private int arbitrageNo;

        /// <summary>
        /// Starts as an empty collection, so OrderList is not null unless a caller assigns null.
        /// </summary>
        private ObservableCollection<StockOrderInfo> info = new ObservableCollection<StockOrderInfo>();
        #endregion

        #region 属性

        /// <summary>
        /// 套利组号
        /// </summary>
        public int ArbitrageNo
        {
            get { return arbitrageNo; }
            set
            {
                arbitrageNo = value;
                // Raised on every assignment, even when the new value equals the old one.
                NotifyPropertyChanged("ArbitrageNo");
            }
        }

        public ObservableCollection<StockOrderInfo> OrderList
        {
            get { return info; }
            set
            {
                info = value;
                NotifyPropertyChanged("OrderList");
            }
        }


        #endregion

        #region INotifyPropertyChanged 成员

        private PropertyChangedEventHandler propertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { propertyChanged += value; }
            remove { propertyChanged -= value; }
        }

        /// <summary>
        /// The parameter info is the changed property's name and hides the collection field of the
        /// same name; with no subscribers the call does nothing.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }
}
