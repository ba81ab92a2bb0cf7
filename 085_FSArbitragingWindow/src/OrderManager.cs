/*
 * Process-wide manager for the window's order state. It holds observable collections for order
 * proxies, arbitrage units and batch numbers, and hands order grouping and input building to a new
 * BasketOrder for each request. GetInstance creates the single instance lazily and overwrites its
 * content on every call. Pause and Resume flip IsPause flags. ArbStockHolding and ArbFutureHolding
 * are not created in the constructor and stay null until a caller assigns them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cubic.Trade;
using Cubic.Wizard;
using Cubic.Business;
using QuadeRia.Common;
using FSArbMessages;
using System;
namespace FSArbitragingWindow
{
    public class OrderManager
    {
        internal ObservableCollection<ArbitragingOrderProxyInfo> OrderProxyInfoItems { get; set; }
        internal ObservableCollection<OrderProxyInfo> ProxyInfoItems { get; set; }

        internal ObservableCollection<FSArbitraging> ArbitragingList { get; set; }
        internal ObservableCollection<FSArbStockHolding> ArbStockHolding { get; set; }
        internal ObservableCollection<FSArbFutureHolding> ArbFutureHolding { get; set; }
        internal ObservableCollection<FSArbBatchSerialNo> ArbBatchSerialNo { get; set; }
        internal ObservableCollection<OrderProxyInfo> CacheProxy { get; set; }

        private WindowBase content;
        static OrderManager instance;

        /// <summary>
        /// The private constructor forces creation through GetInstance.
        /// </summary>
        private OrderManager()
        {
            OrderProxyInfoItems = new ObservableCollection<ArbitragingOrderProxyInfo>();
            ProxyInfoItems = new ObservableCollection<OrderProxyInfo>();
            ArbitragingList = new ObservableCollection<FSArbitraging>();
            ArbBatchSerialNo = new ObservableCollection<FSArbBatchSerialNo>();

            CacheProxy = new ObservableCollection<OrderProxyInfo>();
        }

        //如果instance为空，则创建新的实例，并为实例设置content
        internal static OrderManager GetInstance(WindowBase content = null)
        {
            if (instance == null)
            {
                instance = new OrderManager();
            }

            // Runs on every call, so calling GetInstance without an argument resets content to
            // null.
            instance.content = content;
            return instance;
        }
        internal void Resume()
        {
            foreach (OrderProxyInfo item in ProxyInfoItems)
            {
                //Tree中节点
                item.IsPause = false;
            }
            // Resume clears the flag on arbitrage units as well as proxy items.
            foreach (FSArbitraging item in ArbitragingList)
            {
                //套利单元
                item.IsPause = false;
            }
        }
        /// <summary>
        /// Sets IsPause only on proxy items; arbitrage units keep their current flag.
        /// </summary>
        internal void Pause()
        {
            foreach (OrderProxyInfo item in ProxyInfoItems)
            {
                //Tree中节点
                item.IsPause = true;
            }
        }

        /// <summary>
        /// 订单的整合
        /// </summary>
        /// <param name="req"></param>
        /// <param name="t"></param>
        /// <param name="showDialog"></param>
        /// <returns></returns>
        internal Tuple<OrderProxyInfo, FSArbTRDTradeOrderANS> GroupOrder(FSArbTRDOrderREQ req, OrderTypeInfo t, bool showDialog = true)
        {
            // A fresh BasketOrder is made for each call, and showDialog is passed through
            // unchanged.
            return new BasketOrder().GroupOrder(req, t, showDialog);
        }
        /// <summary>
        /// Groups each request with its own BasketOrder and dialogs turned off. Results keep the
        /// order of req, and an empty list gives an empty result.
        /// </summary>
        internal List<Tuple<OrderProxyInfo, FSArbTRDTradeOrderANS>> GroupOrder(List<FSArbTRDOrderREQ> req, OrderTypeInfo t)
        {
            List<Tuple<OrderProxyInfo, FSArbTRDTradeOrderANS>> orders = new List<Tuple<OrderProxyInfo, FSArbTRDTradeOrderANS>>();
            if (req.Count > 0)
            {
                foreach (var item in req)
                {
                    var basket = new BasketOrder();
                    orders.Add(basket.GroupOrder(item, t, false));
                }
            }
            return orders;
        }

        /// <summary>
        /// Builds order input through a new BasketOrder without grouping the request.
        /// </summary>
        internal OrderInput GetOrderInput(FSArbTRDOrderREQ req)
        {
            return new BasketOrder().GetOrderInput(req);
        }
    }
}
