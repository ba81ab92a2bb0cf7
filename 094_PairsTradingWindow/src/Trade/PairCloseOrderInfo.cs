/*
 * Bundles the child orders for closing a pairs trade together with per-side totals for display.
 * The constructor copies the given items and gives each a price strategy from the order process's
 * Pair: the buy strategy for 'B' items, the sell strategy for others, or "AT" when there is no
 * Pair. It also accumulates per-side counts and quantity-times-price amounts. Frozen passes
 * through to each child item.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cubic.Quotation;
using Cubic.Account;

namespace PairsTradingWindow.Trade
{
    public class PairCloseOrderInfo : NotifyObject
    {
        #region 属性

        private double _totalBuyAmt;

        /// <summary>
        /// 买入总金额
        /// </summary>
        public double TotalBuyAmt
        {
            get { return _totalBuyAmt; }
            set
            {
                // Notification is skipped when the value is unchanged, using exact double
                // comparison.
                if (_totalBuyAmt == value) return;
                _totalBuyAmt = value;
                OnPropertyChanged("TotalBuyAmt");
            }
        }

        private double _totalSellAmt;

        /// <summary>
        /// 卖出总金额
        /// </summary>
        public double TotalSellAmt
        {
            get { return _totalSellAmt; }
            set
            {
                if (_totalSellAmt == value) return;
                _totalSellAmt = value;
                OnPropertyChanged("TotalSellAmt");
            }
        }

        private int _buyQty;

        /// <summary>
        /// 买入条数
        /// </summary>
        public int BuyQty
        {
            get { return _buyQty; }
            set
            {
                if (_buyQty == value) return;
                _buyQty = value;
                OnPropertyChanged("BuyQty");
            }
        }

        private int _sellQty;

        /// <summary>
        /// 卖出条数
        /// </summary>
        public int SellQty
        {
            get { return _sellQty; }
            set
            {
                if (_sellQty == value) return;
                _sellQty = value;
                OnPropertyChanged("SellQty");
            }
        }

        /// <summary>
        /// 买入价格策略（AT,N-10,10）
        /// </summary>
        public string BPriceStrategy
        {
            get { return _bPriceStrategy; }
            set
            {
                if (_bPriceStrategy == value)
                {
                    return;
                }
                _bPriceStrategy = value;
                OnPropertyChanged("BPriceStrategy");
            }
        }

        /// <summary>
        /// 卖出价格策略（AT,N-10,10）
        /// </summary>
        public string SPriceStrategy
        {
            get { return _sPriceStrategy; }
            set
            {
                if (_sPriceStrategy == value)
                {
                    return;
                }
                _sPriceStrategy = value;
                OnPropertyChanged("SPriceStrategy");
            }
        }

        /// <summary>
        /// These are defaults for this object's own strategy properties; the constructor sets only
        /// the items' PriceStrategy, not these.
        /// </summary>
        private string _bPriceStrategy = "AT";
        private string _sPriceStrategy = "AT";
        #endregion

        /// <summary>
        /// 组合单
        /// </summary>
        public PairOrderProcess OrderProcess { get; private set; }

        /// <summary>
        /// 子单
        /// </summary>
        public ReadOnlyCollection<PairCloseOrderInfoItem> OrderItems
        {
            // Each get returns a new read-only wrapper over the live list, so callers cannot add
            // or remove children.
            get { return orderItems.AsReadOnly(); }
        }

        readonly List<PairCloseOrderInfoItem> orderItems = new List<PairCloseOrderInfoItem>();

        /// <summary>
        /// Both orderprocess and items must be non-null, or the loop throws. Example: a buy of 100
        /// at 10.5 and a sell of 200 at 8 give BuyQty 1, TotalBuyAmt 1050, SellQty 1 and
        /// TotalSellAmt 1600.
        /// </summary>
        internal PairCloseOrderInfo(PairOrderProcess orderprocess, List<PairCloseOrderInfoItem> items)
        {
            OrderProcess = orderprocess;

            foreach (var item in items)
            {
                orderItems.Add(item);

                // Any BSType other than 'B' is treated as a sell.
                if (item.BSType == 'B')
                {
                    item.PriceStrategy = orderprocess.Pair != null ? orderprocess.Pair.BPriceStrategy : "AT";
                    BuyQty += 1;
                    TotalBuyAmt += (item.OrderQty * item.OrderPrice);
                }
                else
                {
                    item.PriceStrategy = orderprocess.Pair != null ? orderprocess.Pair.SPriceStrategy : "AT";
                    SellQty += 1;
                    TotalSellAmt += (item.OrderPrice * item.OrderQty);
                }
            }
        }

        /// <summary>
        /// Calls Frozen on each child in list order; this object keeps no frozen state of its own.
        /// </summary>
        internal void Frozen()
        {
            foreach (PairCloseOrderInfoItem item in orderItems)
            {
                item.Frozen();
            }
        }
    }
}
