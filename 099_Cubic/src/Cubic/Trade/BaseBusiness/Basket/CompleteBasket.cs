/*
 * Holds one basket order as bindable objects: its account, identity, side, timing and amounts,
 * plus a list of stocks with order quantities. Every property setter stores the value and then
 * raises PropertyChanged, which is posted to CommonDispatcher.Dispatcher instead of being fired on
 * the setting thread. Most basket setters are internal, so only this assembly fills a basket in,
 * while StrategyName and both CompleteBasketStock properties are public.
 */
using System;
using System.ComponentModel;
using Cubic.Account;
using QuadeRia.Common;
using Cubic.Quotation;
using System.Collections.ObjectModel;
using Cubic.Trade.BaseBusiness;

namespace Cubic.Trade.BaseBusiness.Basket
{
    /// <summary>
    /// 完整篮子类。完整篮子类的属性值，可以直接立即获取。
    /// </summary>
    public sealed class CompleteBasket : INotifyPropertyChanged
    {
        public CNAcctID AcctID
        {
            get { return acctID; }
            // There is no equality check, so assigning the same value still raises
            // PropertyChanged.
            internal set { acctID = value; OnPropertyChanged("AcctID"); }
        }
        public string BasketId
        {
            get { return basketId; }
            internal set { basketId = value; OnPropertyChanged("BasketId"); }
        }
        public string BasketName
        {
            get { return basketName; }
            internal set { basketName = value; OnPropertyChanged("BasketName"); }
        }
        public long? BatchSerialNo
        {
            get { return batchSerialNo; }
            internal set
            {
                batchSerialNo = value;
                OnPropertyChanged("BatchSerialNo");
            }
        }
        public char BSType
        {
            get { return _BSType; }
            internal set { _BSType = value; OnPropertyChanged("BSType"); }
        }
        public double KnockAmt
        {
            get { return knockAmt; }
            internal set
            {
                knockAmt = value;
                OnPropertyChanged("KnockAmt");
            }
        }
        public DateTime OrderTime
        {
            get { return orderTime; }
            internal set { orderTime = value; OnPropertyChanged("OrderTime"); }
        }
        /// <summary>
        /// Unlike the other basket setters this one is public, so code outside the assembly can
        /// change the strategy name and still trigger a notification.
        /// </summary>
        public string StrategyName
        {
            get { return strategyName; }
            set { strategyName = value; OnPropertyChanged("StrategyName"); }
        }
        public double ExpectedAmt
        {
            get { return expectedAmt; }
            internal set
            {
                expectedAmt = value;
                OnPropertyChanged("ExpectedAmt");
            }
        }
        /// <summary>
        /// As an auto-property it raises no PropertyChanged when set, unlike its neighbours.
        /// </summary>
        public string StrategyParaText { get; internal set; }
        public ObservableCollection<CompleteBasketStock> Stocks
        {
            get { return stocks; }
            private set { stocks = value; OnPropertyChanged("Stocks"); }
        }
        /// <summary>
        /// Created with the object, so stocks can be added to Stocks without first assigning a
        /// collection.
        /// </summary>
        private ObservableCollection<CompleteBasketStock> stocks = new RWObservableCollection<CompleteBasketStock>();
        public void Dispose()
        {
        }
        bool IsHasDetail;

        /// <summary>
        /// 返回是否已有详细信息。
        /// </summary>
        public bool RequestDetail()
        {
            // Both branches return IsHasDetail, so the result is just the flag's current value,
            // false by default.
            if (!IsHasDetail)
                return false;
            return IsHasDetail;
        }

        #region INotifyPropertyChanged 成员
        CNAcctID acctID;
        char _BSType;
        double knockAmt;
        DateTime orderTime;
        double expectedAmt;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Checks for subscribers on the calling thread, then queues the raise with BeginInvoke so
        /// the setter does not wait for handlers; the handler is read again inside the queued
        /// action, so subscribers removed before it runs are skipped and a cleared event causes no
        /// null call.
        /// </summary>
        void OnPropertyChanged(string propertyname)
        {
            if (PropertyChanged != null)
                CommonDispatcher.Dispatcher.BeginInvoke(
                    new Action(() => { var pc = PropertyChanged; if (pc != null) pc(this, new PropertyChangedEventArgs(propertyname)); }));
        }
        string strategyName;


        string basketId, basketName;
        long? batchSerialNo;
        #endregion
    }
    /// <summary>
    /// 完整篮子股票类
    /// </summary>
    public class CompleteBasketStock : INotifyPropertyChanged
    {
        /// <summary>
        /// 股票
        /// </summary>
        public SymbolBase Stock
        {
            get { return stock; }
            // These setters are public, unlike most on CompleteBasket, so any code can change a
            // line's stock or quantity.
            set { stock = value; OnPropertyChanged("Stock"); }
        }
        SymbolBase stock;
        /// <summary>
        /// 股票委托数量
        /// </summary>
        public long OrderQty
        {
            get { return orderQty; }
            set { orderQty = value; OnPropertyChanged("OrderQty"); }
        }
        long orderQty;
        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Same queued raise as CompleteBasket, so each set posts its own notification.
        /// </summary>
        void OnPropertyChanged(string propertyname)
        {
            if (PropertyChanged != null)
                CommonDispatcher.Dispatcher.BeginInvoke(
                    new Action(() => { var pc = PropertyChanged; if (pc != null) pc(this, new PropertyChangedEventArgs(propertyname)); }));
        }
        #endregion
    }
}
