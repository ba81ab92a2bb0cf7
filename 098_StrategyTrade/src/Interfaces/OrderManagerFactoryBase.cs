/*
 * Abstract factory that builds an order manager bound to a given strategy.
 */
namespace StrategyTrade.Interfaces
{
	public abstract class OrderManagerFactoryBase
	{
		public abstract OrderManagerBase CreateOrderManager(TradeStrategy strategy);
	}
}
