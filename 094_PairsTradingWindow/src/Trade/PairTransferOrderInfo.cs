/*
 * Gathers the order lines of one paired transfer process, together with buy and sell totals,
 * quantities and per-side price strategies, and reports changes to each of these. The constructor
 * gives every incoming line a price strategy before storing it in a private list: the pair's buy
 * or sell strategy according to the line's side, or "AT" when the process has no pair. Callers
 * read the lines only through a read-only view. Frozen asks each line to build its real order from
 * its current values, so the orders reflect line prices and flags as they stand at the time of the
 * call.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cubic.Account;
using Cubic.Quotation;
using Cubic.Trade;

namespace PairsTradingWindow.Trade
{
    /// <summary>
    /// 表示匹配调仓过程订单信息。
    /// </summary>
    public class PairTransferOrderInfo : NotifyObject
    {
        /// <summary>
        /// Only the constructor fills this list, and no member adds or removes lines afterwards.
        /// OrderItems wraps this same list in a new read-only view on each read.
        /// </summary>
        private readonly List<PairTransferOrderInfoItem> orderItems = new List<PairTransferOrderInfoItem>();

        private double totalBuyAmt;
        private double totalSellAmt;
        private double buyQty;
        private double sellQty;
        /// <summary>
        /// Both side strategies start at "AT", the same default that each line uses.
        /// </summary>
        private string _bPriceStrategy = "AT";
        private string _sPriceStrategy = "AT";

        /// <summary>
        /// 获取匹配订单过程。
        /// </summary>
        public PairOrderProcess OrderProcess { get; private set; }

        /// <summary>
        /// 获取匹配订单价格信息。
        /// </summary>
        public ReadOnlyCollection<PairTransferOrderInfoItem> OrderItems
        {
            get
            {
                return this.orderItems.AsReadOnly();
            }
        }

        /// <summary>
        /// 获取或设置匹配订单买入总金额
        /// </summary>
        public double TotalBuyAmt
        {
            get
            {
                return this.totalBuyAmt;
            }
            set
            {
                this.totalBuyAmt = value;
                this.OnPropertyChanged("TotalBuyAmt");
            }
        }

        /// <summary>
        /// 获取或设置匹配订单卖出总金额
        /// </summary>
        public double TotalSellAmt
        {
            get
            {
                return this.totalSellAmt;
            }
            set
            {
                this.totalSellAmt = value;
                this.OnPropertyChanged("TotalSellAmt");
            }
        }

        /// <summary>
        /// 获取或设置买入总数量。
        /// </summary>
        public double BuyQty
        {
            get
            {
                return this.buyQty;
            }
            set
            {
                this.buyQty = value;
                this.OnPropertyChanged("BuyQty");
            }
        }

        /// <summary>
        /// 获取或设置卖出总数量。
        /// </summary>
        public double SellQty
        {
            get
            {
                return this.sellQty;
            }
            set
            {
                this.sellQty = value;
                this.OnPropertyChanged("SellQty");
            }
        }

        /// <summary>
        /// 获取或设置买方价格策略。
        /// </summary>
        public string BPriceStrategy
        {
            get
            {
                return this._bPriceStrategy;
            }
            set
            {
                // Unchanged values return without notifying. Changing a side strategy here does
                // not touch existing lines, which took their strategy from the pair at
                // construction.
                if (this._bPriceStrategy == value)
                    return;
                this._bPriceStrategy = value;

                this.OnPropertyChanged("BPriceStrategy");
            }
        }

        /// <summary>
        /// 获取或设置卖方价格策略。
        /// </summary>
        public string SPriceStrategy
        {
            get
            {
                return this._sPriceStrategy;
            }
            set
            {
                if (this._sPriceStrategy == value)
                    return;
                this._sPriceStrategy = value;

                this.OnPropertyChanged("SPriceStrategy");
            }
        }

        /// <summary>
        /// 初始化 PairTransferOrderInfo 类的新实例。
        /// </summary>
        internal PairTransferOrderInfo(PairOrderProcess orderprocess, List<PairTransferOrderInfoItem> items)
        {
            // The process is dereferenced once per item, so a null process throws
            // NullReferenceException when items is non-empty; with an empty list it is simply
            // stored.
            this.OrderProcess = orderprocess;

            foreach (var item in items)
            {
                if (orderprocess.Pair == null)
                {
                    item.PriceStrategy = "AT";
                }
                else
                {
                    // A 'B' line takes Pair.BPriceStrategy and any other side code takes
                    // Pair.SPriceStrategy. When the value differs from the line's current
                    // strategy, the line's PriceStrategy setter recomputes its OrderPrice.
                    item.PriceStrategy = item.BSType == 'B' ? orderprocess.Pair.BPriceStrategy : orderprocess.Pair.SPriceStrategy;
                }
                this.orderItems.Add(item);
            }
        }

        /// <summary>
        /// 冻结。
        /// </summary>
        internal void Frozen()
        {
            // Each line replaces its RealOrderItem with a newly built order, so calling this again
            // rebuilds every order from the lines' latest values.
            foreach (var item in this.orderItems)
            {
                item.Frozen();
            }
        }
    }
}
