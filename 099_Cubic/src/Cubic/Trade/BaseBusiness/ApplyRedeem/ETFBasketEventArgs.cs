/*
 * Event data that carries one ETF basket; only code in the same assembly can create it.
 */
using System;

namespace Cubic.Trade.BaseBusiness.ApplyRedeem
{
    public class ETFBasketEventArgs : EventArgs
    {
        /// <summary>
        /// 篮子
        /// </summary>
        public ETFBasket Basket { get; private set; }

        internal ETFBasketEventArgs(ETFBasket basket)
        {
            Basket = basket;
        }
    }
}
