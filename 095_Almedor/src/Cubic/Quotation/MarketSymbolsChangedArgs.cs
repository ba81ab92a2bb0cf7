/*
 * Event data for a symbol change in a market, holding the market, the affected symbol and the kind
 * of change. Only this assembly can construct it.
 */
using System;

namespace Cubic.Quotation
{

    public class MarketSymbolsChangedArgs : EventArgs
    {
        public MarketBase Market { get; private set; }
        public SymbolBase Symbol { get; private set; }
        public ChangeType ChangeType { get; private set; }

        internal MarketSymbolsChangedArgs(MarketBase market, SymbolBase symbol, ChangeType type)
        {
            this.Market = market;
            this.Symbol = symbol;
            this.ChangeType = type;
        }
    }
}
