/*
 * Declares the abstract order manager that a TradeStrategy is given at construction and uses to
 * place and withdraw orders. It exposes the resulting errors, order items and overall state.
 * Subclasses implement Order, Withdraw and the query members, and call the protected raise helpers
 * so subscribers learn of StateChanged and OrderItemUpdate.
 */
using System;
using System.Collections.Generic;

namespace StrategyTrade.Interfaces
{
    public abstract class OrderManagerBase : IDisposable
    {
        protected TradeStrategy TradeStrategy;
		public event Action<OrderManagerBase> StateChanged;
		public event Action<OrderItemBase> OrderItemUpdate;

        public OrderManagerBase(TradeStrategy strategy)
        {
            this.TradeStrategy = strategy;
        }

		protected void RaiseStateChangedEvent(OrderManagerBase sender)
		{
			// Raising does nothing when no handler is subscribed.
			if (StateChanged != null)
			{
				StateChanged(sender);
			}
		}

		protected void RaiseOrderItemUpdateEvent(OrderItemBase oib)
		{
			if (OrderItemUpdate != null)
			{
				OrderItemUpdate(oib);
			}
		}

		/// <summary>
		/// Does nothing here; subclasses may override it.
		/// </summary>
		public virtual void Dispose()
		{
		}

        public abstract void Order(int barNum, AccountBase account, string serverCode, char bsFlag, long orderQty, OrderPriceType opt, double price, char marketOrderFlag, char ocFlag, bool confirm, int timeout);

		public abstract IEnumerable<TradeError> GetErrors();
		public abstract IEnumerable<OrderItemBase> GetOrderItems();

		public abstract bool IsOrderSuccess { get; }
		public abstract bool IsOrderCanceled { get; }

		public abstract OrderState State { get; }

		public abstract void Withdraw();
    }
}
