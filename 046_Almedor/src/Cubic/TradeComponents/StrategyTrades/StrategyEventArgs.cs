using System.Windows;
using global::StrategyTrade;

namespace Cubic.TradeComponents.StrategyTrades
{
    /// <summary>
    /// A strategy bar's routed event (closed, state or refresh changed) with its strategy.
    /// </summary>
    public class StrategyEventArgs : RoutedEventArgs
    {
        public TradeStrategy Strategy { get; private set; }

        public StrategyActivity StrategyActivity { get; private set; }

        public StrategyEventArgs(TradeStrategy strategy, StrategyActivity activity, RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
            this.Strategy = strategy;
            this.StrategyActivity = activity;
        }
    }
}
