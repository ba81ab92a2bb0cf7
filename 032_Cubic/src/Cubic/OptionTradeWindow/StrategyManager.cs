using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cubic.Trade;
using Cubic.Wizard;

namespace Cubic.OptionTradeWindow
{
    /// <summary>
    /// Holds the running strategy-order proxies of the process, grouped by arbitrage number, and
    /// sends new strategy orders through OptionStrategyProxyInfo.
    /// </summary>
    internal class StrategyManager
    {
        private static StrategyManager instance;

        public static event EventHandler<StrategyChangedEventArgs> ProxyStrategyChanged;

        public static StrategyManager GetInstance()
        {
            return instance ?? (instance = new StrategyManager());
        }

        public ObservableCollection<OptionProxyInfo> ProxyInfoItems { get; set; }

        /// <summary>
        /// Sends each order (input, arbitrage number, strategy id, arbitrage status).
        /// </summary>
        internal void GroupOrder(List<Tuple<OrderInput, int, string, int>> inputs, WindowBase wb)
        {
            foreach (var input in inputs)
                Order(input.Item1, input.Item2, input.Item3, input.Item4, wb);
        }

        /// <summary>
        /// Sends one strategy order (a new strategy has no arbitrage number yet) and files its proxy
        /// under the entry of its arbitrage number.
        /// </summary>
        internal OptionProxyInfo Order(OrderInput input, int? arbitrageNo, string strategyId, int? arbitrageStatus, WindowBase wb)
        {
            // Earlier batches are read before this one is sent, so it is filed once.
            if (ProxyInfoItems == null)
                ProxyInfoItems = DataManager.GetProxyData();
            var proxy = new OptionStrategyProxyInfo(input, arbitrageNo, strategyId, arbitrageStatus, wb);
            var info = ProxyInfoItems.FirstOrDefault(p => p.ArbitrageNo == proxy.ArbitrageNo);
            if (info == null)
            {
                info = new OptionProxyInfo();
                ProxyInfoItems.Add(info);
            }
            info.OrderInfo.Add(proxy);
            ProxyStrategyChanged?.Invoke(this, new StrategyChangedEventArgs(info));
            return info;
        }
    }

    public class StrategyChangedEventArgs : EventArgs
    {
        public StrategyChangedEventArgs(OptionProxyInfo proxyInfo)
        {
            ProxyInfo = proxyInfo;
        }

        public OptionProxyInfo ProxyInfo { get; private set; }
    }
}
