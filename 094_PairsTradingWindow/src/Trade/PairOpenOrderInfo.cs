/*
 * Builds both legs of a pair open order from a SymbolPair and a direction. Forward buys every
 * Group1 item and sells every Group2 item; any other direction does the reverse, and each item is
 * tagged with group 1 or 2 by its source. After the items are created, each takes the pair's buy
 * or sell price strategy according to its side. Setting OrderQty rescales every item and reruns
 * its risk check. Frozen snapshots all items, and Dispose detaches their quote handlers.
 */
using System;
using System.Collections.Generic;
using Cubic.Account;
using Cubic.Account.Position;
using Cubic.Business;
using Cubic.Quotation;
using Cubic.Trade;
using QuadeRia.Common;
using Cubic.BusinessDialog;

namespace PairsTradingWindow.Trade
{
    /// <summary>
    /// 套利柜台策略开仓订单组，套利两边的所有单子
    /// </summary>
    public class PairOpenOrderInfo : NotifyObject, IDisposable
    {
        internal PairOpenOrderInfo(Entity.SymbolPair pair, Entity.OperateDirection direction)
        {
            if (pair == null)
            {
                throw new ArgumentNullException("pair");
            }
            this.Pair = pair;
            this.Direction = direction;

            // Any direction other than Forward takes the reverse branch, where Group2 items are
            // added first. The order of OrderItems therefore follows the direction.
            if (Direction == Entity.OperateDirection.Forward)
            {
                foreach (Entity.SymbolGroupItem item in Pair.Group1)
                {
                    // Each item starts with a multiplier of 1, so its quantity equals the group
                    // item's ExecuteQty until OrderQty is set.
                    orderItems.Add(new PairOpenOrderInfoItem(item.Symbol, item.ExecuteQty, 'B', 1, 1));
                }
                foreach (Entity.SymbolGroupItem item in Pair.Group2)
                {
                    orderItems.Add(new PairOpenOrderInfoItem(item.Symbol, item.ExecuteQty, 'S', 1, 2));
                }
            }
            else
            {
                //SymbolB买入
                foreach (Entity.SymbolGroupItem item in Pair.Group2)
                {
                    orderItems.Add(new PairOpenOrderInfoItem(item.Symbol, item.ExecuteQty, 'B', 1, 2));
                }
                //SymbolA卖出
                foreach (Entity.SymbolGroupItem item in Pair.Group1)
                {
                    orderItems.Add(new PairOpenOrderInfoItem(item.Symbol, item.ExecuteQty, 'S', 1, 1));
                }
            }

            foreach (PairOpenOrderInfoItem item in orderItems)
            {
                // Strategies are taken from the pair, not from this object's BPriceStrategy and
                // SPriceStrategy, which start at "AT" and are not pushed to the items here.
                item.PriceStrategy = item.BSType == 'B' ? pair.BPriceStrategy : pair.SPriceStrategy;
            }
        }

        #region 公开属性

        public Entity.SymbolPair Pair { get; private set; }

        /// <summary>
        /// 委托项
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<PairOpenOrderInfoItem> OrderItems
        {
            get
            {
                // AsReadOnly wraps the live list, so callers can see items being added but cannot
                // add or remove any themselves.
                return orderItems.AsReadOnly();
            }
        }

        /// <summary>
        /// 方向
        /// </summary>
        public Entity.OperateDirection Direction { get; private set; }

        private readonly List<PairOpenOrderInfoItem> orderItems = new List<PairOpenOrderInfoItem>();

        #endregion

        /// <summary>
        /// 委托数量
        /// </summary>
        public int OrderQty
        {
            get { return orderQty; }
            set
            {
                // The value becomes each item's multiplier with no range check. For example,
                // OrderQty 3 on an item with ExecuteQty 200 gives 600. The field starts at 1,
                // matching the multiplier the items were built with.
                orderQty = value;

                foreach (var i in orderItems)
                {
                    i.UpdateOrderQty(orderQty);
                    // RiskCheck runs after the quantity update, so its position comparison uses
                    // the new quantity.
                    i.RiskCheck();
                }
                this.OnPropertyChanged("OrderQty");
            }
        }

        private int orderQty = 1;

        public Cubic.Account.SAccountInfo SAccount
        {
            get
            {
                return sAccount;
            }
            set
            {
                sAccount = value;
                this.OnPropertyChanged("SAccount");
            }
        }
        private Cubic.Account.SAccountInfo sAccount;

        public Cubic.Account.CAccountInfo CAccount
        {
            get
            {
                return cAccount;
            }
            set
            {
                cAccount = value;
                this.OnPropertyChanged("CAccount");
            }
        }
        private Cubic.Account.CAccountInfo cAccount;

        private string _bPriceStrategy = "AT";
        /// <summary>
        /// 买价格策略
        /// </summary>
        public string BPriceStrategy
        {
            get
            {
                return _bPriceStrategy;
            }
            set
            {
                if (_bPriceStrategy == value)
                {
                    return;
                }
                _bPriceStrategy = value;
                this.OnPropertyChanged("BPriceStrategy");
            }
        }

        private string _sPriceStrategy = "AT";
        /// <summary>
        /// 卖价格策略
        /// </summary>
        public string SPriceStrategy
        {
            get
            {
                return _sPriceStrategy;
            }
            set
            {
                if (_sPriceStrategy == value)
                {
                    return;
                }

                _sPriceStrategy = value;

                this.OnPropertyChanged("SPriceStrategy");
            }
        }

        /// <summary>
        /// 冻结:使用上次操作的值或者默认值，而不是实时连接值的变化
        /// </summary>
        internal void Frozen()
        {
            foreach (PairOpenOrderInfoItem item in orderItems)
            {
                item.Frozen();
            }
        }

        public void Dispose()
        {
            // Disposing each item removes its handler from its symbol's Init and Update events.
            foreach (var orderItem in this.OrderItems)
            {
                orderItem.Dispose();
            }
        }
    }
}
