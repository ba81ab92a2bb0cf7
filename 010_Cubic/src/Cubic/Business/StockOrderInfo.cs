/*
 * Carries the fields of one stock order as a bindable object: account, symbol, price, quantity,
 * market-order flag, side, order type detail, open/close flag and price strategy. Only OrderPrice
 * and PriceStrategy raise PropertyChanged; the other auto-properties change without notifying.
 * Each notification is wrapped in an Action and passed to CommonDispatcher.Dispatcher.Invoke
 * instead of calling the handlers directly.
 */
using System;
using System.ComponentModel;
using QuadeRia.Common;
using Cubic.Quotation;
using Cubic.Trade;

namespace Cubic.Business
{
    public class StockOrderInfo : INotifyPropertyChanged
    {
        public AcctIDBase AcctID { get; set; }
        public SymbolBase Symbol { get; set; }
        /// <summary>
        /// Public backing field of OrderPrice; assigning it directly skips the change notification
        /// that the property setter raises.
        /// </summary>
        public ExDouble orderPrice;
        public long OrdQty { get; set; }
        public char MktOrderFlag { get; set; }
        
        public ExDouble OrderPrice {
            get
            {
                return this.orderPrice;
            }
            set
            {
                this.orderPrice = value;
                OnPropertyChanged("OrderPrice");
            }
        }
        public char BSType { get; set; }
        public string OrderTypeDetailFlag { get; set; }
        public char OCFlag { get; set; }
        public char Price { get; set; }
        private string priceStrategy;
        public string PriceStrategy {
            get
            {
                return this.priceStrategy;
            }
            set
            {
                this.priceStrategy = value;
                OnPropertyChanged("PriceStrategy");
            }
        }

        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            if (this.PropertyChanged != null)
            {
                // The handler check is repeated inside the action because subscribers can detach
                // between the outer check and the moment the action runs; the empty array passes
                // no arguments to the parameterless Action.
                CommonDispatcher.Dispatcher.Invoke(
                new Action(() =>
                {
                    if (this.PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(name));
                    }
                }),
                    new object[0]);
            }
        }
        #endregion
    }
}
