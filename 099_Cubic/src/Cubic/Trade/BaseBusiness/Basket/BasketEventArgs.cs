/*
 * Carries the basket tab involved in a basket event; only this assembly can construct it.
 */
using System;

namespace Cubic.Trade.BaseBusiness.Basket
{
    public class BasketEventArgs : EventArgs
    {
        public BasketTab Basket
        {
            get;
            private set;
        }

        internal BasketEventArgs(BasketTab basket)
        {
            Basket = basket;
        }
    }
}
