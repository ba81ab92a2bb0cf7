/*
 * Represents one row of a batch order template: a symbol, account, direction, open/close flag,
 * quantity, price strategy and order-type flags, plus a price and amount derived from the
 * strategy. Changing the direction, price strategy or quantity calls UpdateInfo, which gets a
 * price and amount from OrderPrice.GetStrategyPrice. It then raises OrderInfoChanged so the owner
 * can re-sum its totals. The other setters only raise PropertyChanged, and UpdateInfo is public so
 * an owner can also re-price the row when quotes change.
 */
using System;
using System.Linq;
using Cubic.Quotation;
using QuadeRia.Common;
using Cubic.Connection;
using QuadeRia.Common.Helpers;
using Cubic.Account;
 

namespace Cubic.Trade.BaseBusiness.BatchOrder
{
    /// <summary>
    /// 批量下单模板单项
    /// </summary>
    public class BatchOrderTemplateItem : NotifyObjectBase, IDisposable
    {
        /// <summary>
        /// 批量下单模板
        /// </summary>
        public BatchOrderTemplateItem(SymbolBase symbol, AccountInfo account, char bsType, char ocFlag, long orderQty, string priceStrategy, string orderTypeFlag = "0", string orderTypeDetailFlag = "00")
        {
            // The order of assignment matters. BSType and OrderQty are set while PriceStrategy is
            // still null, so their UpdateInfo calls return early, and setting PriceStrategy last
            // prices the row once with the final quantity. No handler is attached yet, so no
            // OrderInfoChanged goes out here. A null or blank priceStrategy leaves OrderPrice and
            // OrderAmt at 0.
            this.Symbol = symbol;
            this.AccountInfo = account;
            this.BSType = bsType;
            this.OCFlag = ocFlag;
            this.OrderQty = orderQty;
            this.PriceStrategy = priceStrategy;
            this.OrderTypeFlag = orderTypeFlag;
            this.OrderTypeDetailFlag = orderTypeDetailFlag;
        }

        /// <summary>
        /// 标的数据变更事件
        /// </summary>
        void Symbol_Update(object sender, UpdateEventArgs e)
        {
            // Re-prices only on messages containing the bid/ask marker; other update kinds are
            // ignored.
            if (e.Message.Contains(CNSymbol.Message_BidAsk))
            {
                UpdateInfo();
            }
        }

        /// <summary>
        /// 更新委托量
        /// 1.交易方向变更
        /// 2.委托策略变更
        /// 3.行情变更
        /// </summary>
        public void UpdateInfo()
        {
            // A blank strategy leaves the previous price and amount in place.
            if (string.IsNullOrWhiteSpace(this.PriceStrategy))
            {
                return;
            }
            // Priced from the current symbol, strategy, direction and quantity. The first tuple
            // item becomes OrderPrice and the second becomes OrderAmt, which the owning template
            // sums by direction.
            var priceInfo = Cubic.Trade.OrderPrice.GetStrategyPrice(this.Symbol, PriceStrategy, this.BSType, this.OrderQty, 0);
            this.OrderPrice = (double)priceInfo.Item1;
            this.OrderAmt = (double)priceInfo.Item2;
        }

        /// <summary>
        /// 标的
        /// </summary>
        private SymbolBase symbol;
        /// <summary>
        /// 标的
        /// </summary>
        public SymbolBase Symbol
        {
            get
            {
                return symbol;
            }
            set
            {
                // A new symbol only raises PropertyChanged; it does not call UpdateInfo or raise
                // OrderInfoChanged.
                if (symbol != value)
                {
                    symbol = value;
                    this.OnPropertyChanged("Symbol");
                }
            }
        }

        /// <summary>
        /// 交易账户
        /// </summary>
        private AccountInfo accountInfo;
        /// <summary>
        /// 交易账户
        /// </summary>
        public AccountInfo AccountInfo
        {
            get
            {
                return accountInfo;
            }
            set
            {
                if (accountInfo != value)
                {
                    accountInfo = value;
                    this.OnPropertyChanged("AccountInfo");
                }
            }
        }

        /// <summary>
        /// 开平标识
        /// </summary>
        private char ocFlag;
        public char OCFlag
        {
            get
            {
                return ocFlag;
            }
            set
            {
                if (ocFlag != value)
                {
                    ocFlag = value;
                    this.OnPropertyChanged("OCFlag");
                }
            }
        }

        /// <summary>
        /// 交易方向
        /// </summary>
        private char bsType;
        public char BSType
        {
            get
            {
                return bsType;
            }
            set
            {
                if (bsType != value)
                {
                    bsType = value;
                    // This notifies "BsType" rather than the property name "BSType", so bindings
                    // to BSType do not refresh.
                    this.OnPropertyChanged("BsType");
                    // Re-pricing runs before the event is raised, so a handler that sums amounts
                    // sees the amount for the new direction.
                    UpdateInfo();
                    if (this.OrderInfoChanged != null)
                    {
                        this.OrderInfoChanged();
                    }
                }
            }
        }

        /// <summary>
        /// 委托价格
        /// </summary>
        private double orderPrice;
        public double OrderPrice
        {
            get
            {
                return orderPrice;
            }
            set
            {
                if (orderPrice != value)
                {
                    orderPrice = value;
                    this.OnPropertyChanged("OrderPrice");
                }
            }
        }

        /// <summary>
        /// 委托成交金额
        /// </summary>
        private double orderAmt;
        public double OrderAmt
        {
            get
            {
                return orderAmt;
            }
            // Only code in the same assembly can set the amount; in this class, UpdateInfo does
            // so.
            internal set
            {
                if (orderAmt != value)
                {
                    orderAmt = value;
                    this.OnPropertyChanged("OrderAmt");
                }
            }
        }

        /// <summary>
        /// 委托类型（委托属性（普通委托（限价委托/市价委托）/条件单预埋/约定式报价））
        /// </summary>
        private string orderTypeFlag;
        public string OrderTypeFlag
        {
            get
            {
                return orderTypeFlag;
            }
            set
            {
                if (orderTypeFlag != value)
                {
                    orderTypeFlag = value;
                    this.OnPropertyChanged("OrderTypeFlag");
                }
            }
        }

        /// <summary>
        /// 委托类型详细（大宗交易/指定/备兑）
        /// </summary>
        private string orderTypeDetailFlag;
        public string OrderTypeDetailFlag
        {
            get
            {
                return orderTypeDetailFlag;
            }
            set
            {
                if (orderTypeDetailFlag != value)
                {
                    orderTypeDetailFlag = value;
                    this.OnPropertyChanged("OrderTypeDetailFlag");
                }
            }
        }

        /// <summary>
        /// 价格策略
        /// </summary>
        private string priceStrategy;
        /// <summary>
        /// 标的价格策略
        /// MP市价成交
        /// AT买一
        /// SC卖一
        /// A5对手
        /// N5最近5档均价
        /// </summary>
        public string PriceStrategy
        {
            get
            {
                return priceStrategy;
            }
            set
            {
                if (priceStrategy != value)
                {
                    priceStrategy = value;
                    this.OnPropertyChanged("PriceStrategy");
                    // Same order as for BSType: price first, then the change event.
                    UpdateInfo();
                    if (this.OrderInfoChanged != null)
                    {
                        this.OrderInfoChanged();
                    }
                }
            }
        }

        /// <summary>
        /// 委托数量
        /// </summary>
        private long orderQty;
        /// <summary>
        /// 委托数量
        /// </summary>
        public long OrderQty
        {
            get
            {
                return orderQty;
            }
            set
            {
                // Setting the same quantity again does nothing. A new quantity re-prices the row,
                // since the amount depends on it, and then notifies the owner.
                if (orderQty != value)
                {
                    orderQty = value;
                    this.OnPropertyChanged("OrderQty");
                    UpdateInfo();
                    if (this.OrderInfoChanged != null)
                    {
                        this.OrderInfoChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Carries no arguments, so handlers read the row themselves; the template attaches one on
        /// add and detaches it on delete and dispose.
        /// </summary>
        public event Action OrderInfoChanged;

        public void Dispose()
        {
        }
    }
}
