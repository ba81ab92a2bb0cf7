/*
 * Supplies the strategy engine with OrderManagerImpl instances, one per call, each bound to the
 * given strategy.
 */
using StrategyTrade.Interfaces;

namespace Cubic.TradeComponents.StrategyTrades.Interfaces
{
  class OrderManagerFactoryImpl : OrderFactoryBase
  {
    public override OrderBase CreateOrder(global::StrategyTrade.TradeStrategy strategy)
    {
      return new OrderManagerImpl(strategy);
    }
  }
}
