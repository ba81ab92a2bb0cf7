/*
 * Event data naming the market whose status changed; only this assembly can construct it.
 */
using System;

namespace Cubic.Quotation
{

    public class MarketStatusChangedArgs : EventArgs
    {
        public MarketBase Market { get; private set; }

        internal MarketStatusChangedArgs(MarketBase market)
        {
            this.Market = market;
        }
    }
}
