/*
 * Exposes quotation data from the shared QuotationCenter to the strategy trading layer through the
 * QuotationBase and SymbolInfoBase abstractions. QuotationImpl resolves a server code through the
 * static QuotCenter instance and wraps the result in a SymbolInfoImpl. That wrapper keeps a
 * reference to the symbol and forwards every property read to it. Callers therefore see whatever
 * the symbol holds at read time, not values copied when the wrapper was built. Only SymbolType
 * needs a translation between the two libraries' enums.
 */
using System;
using StrategyTrade;
using StrategyTrade.Interfaces;
using static Cubic.Quotation.QuotationCenter;

namespace Cubic.TradeComponents.StrategyTrades.Interfaces
{
    class QuotationImpl:QuotationBase
    {
        public override SymbolInfoBase GetSymbol(string serverCode)
        {
            // A new wrapper is created on every call, so two lookups of the same code give
            // distinct SymbolInfoImpl objects over the same symbol. The lookup result is wrapped
            // as is, with no null check here.
            return new SymbolInfoImpl(Cubic.Quotation.QuotationCenter.QuotCenter.GetSymbol(serverCode));
        }
    }

    class SymbolInfoImpl : SymbolInfoBase
    {
        /// <summary>
        /// This is the source for every property below. The constructor sets it once and nothing in
        /// this class replaces it.
        /// </summary>
        Cubic.Quotation.SymbolBase Symbol;

        public SymbolInfoImpl(Cubic.Quotation.SymbolBase symbol)
        {
            this.Symbol = symbol;
        }

        #region 成员属性

        public override string ServerCode
        {
            get { return this.Symbol.ServerCode; }
        }

        /// <summary>
        /// The wrapped property is spelled ExchID. The char value is returned exactly as the symbol
        /// stores it.
        /// </summary>
        public override char ExchId
        {
            get { return this.Symbol.ExchID; }
        }

        public override double KnockPrice
        {
            get { return this.Symbol.KnockPrice; }
        }

        /// <summary>
        /// This is an int property read from the symbol, not the System.Decimal type, even though
        /// the name matches.
        /// </summary>
        public override int Decimal
        {
            get { return this.Symbol.Decimal; }
        }

        /// <summary>
        /// The price step and the order price bounds pass through unchanged. This wrapper applies
        /// no rounding or clamping.
        /// </summary>
        public override double OrderPriceUnit
        {
            get { return this.Symbol.OrderPriceUnit; }
        }

        public override double MaxOrderPrice
        {
            get { return this.Symbol.MaxOrderPrice; }
        }

        public override double MinOrderPrice
        {
            get { return this.Symbol.MinOrderPrice; }
        }

        #region Buy and Sell 价格集合

        #region 买价

        /// <summary>
        /// The bid side has ten levels, BuyPrice1 through BuyPrice10. Each reads the matching
        /// symbol property directly, with no reordering or validation.
        /// </summary>
        public override double BuyPrice1
        {
            get
            {
                return Symbol.BuyPrice1;
            }
        }

        public override double BuyPrice2
        {
            get
            {
                return Symbol.BuyPrice2;
            }
        }

        public override double BuyPrice3
        {
            get
            {
                return Symbol.BuyPrice3;
            }
        }

        public override double BuyPrice4
        {
            get
            {
                return Symbol.BuyPrice4;
            }
        }

        public override double BuyPrice5
        {
            get
            {
                return Symbol.BuyPrice5;
            }
        }

        public override double BuyPrice6
        {
            get
            {
                return Symbol.BuyPrice6;
            }
        }

        public override double BuyPrice7
        {
            get
            {
                return Symbol.BuyPrice7;
            }
        }

        public override double BuyPrice8
        {
            get
            {
                return Symbol.BuyPrice8;
            }
        }

        public override double BuyPrice9
        {
            get
            {
                return Symbol.BuyPrice9;
            }
        }

        public override double BuyPrice10
        {
            get
            {
                return Symbol.BuyPrice10;
            }
        }

        #endregion

        #region 卖价

        /// <summary>
        /// The ask side mirrors the bid side. SellPrice1 through SellPrice10 map one to one onto
        /// the symbol's fields.
        /// </summary>
        public override double SellPrice1
        {
            get
            {
                return Symbol.SellPrice1;
            }
        }

        public override double SellPrice2
        {
            get
            {
                return Symbol.SellPrice2;
            }
        }

        public override double SellPrice3
        {
            get
            {
                return Symbol.SellPrice3;
            }
        }

        public override double SellPrice4
        {
            get
            {
                return Symbol.SellPrice4;
            }
        }

        public override double SellPrice5
        {
            get
            {
                return Symbol.SellPrice5;
            }
        }

        public override double SellPrice6
        {
            get
            {
                return Symbol.SellPrice6;
            }
        }

        public override double SellPrice7
        {
            get
            {
                return Symbol.SellPrice7;
            }
        }

        public override double SellPrice8
        {
            get
            {
                return Symbol.SellPrice8;
            }
        }

        public override double SellPrice9
        {
            get
            {
                return Symbol.SellPrice9;
            }
        }

        public override double SellPrice10
        {
            get
            {
                return Symbol.SellPrice10;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// 品种类型
        /// </summary>
        public override SymbolType SymbolType
        {
            get {
                // The quotation enum is translated to the strategy enum case by name, so Future
                // becomes Future and Option becomes Option. Any value other than Stock, Future or
                // Option takes the default branch and is reported as Stock.
                switch (Symbol.SymbolType)
                {
                    case Cubic.Quotation.SymbolType.Stock:
                        return SymbolType.Stock;
                    case Cubic.Quotation.SymbolType.Future:
                        return SymbolType.Future;
                    case Cubic.Quotation.SymbolType.Option:
                        return SymbolType.Option;
                    default:
                        return SymbolType.Stock;
                }
            }
        }

        /// <summary>
        /// 买入组合套利多腿限价量_高
        /// </summary>
        public override long HighBuyQtyLimit
        {
            // The four high and low buy and sell limits are long values forwarded unchanged. No
            // relation between the low and high values is enforced here.
            get { return this.Symbol.HighBuyQtyLimit; }
        }
        
        /// <summary>
        /// 卖出出组合套利多腿限价量_高
        /// </summary>
        public override long HighSellQtyLimit
        {
            get { return this.Symbol.HighSellQtyLimit; }
        }

        /// <summary>
        /// 买入组合套利多腿限价量_低
        /// </summary>
        public override long LowBuyQtyLimit
        {
            get { return this.Symbol.LowBuyQtyLimit; }
        }
        /// <summary>
        /// 卖出出组合套利多腿限价量_低
        /// </summary>
        public override long LowSellQtyLimit
        {
            get { return this.Symbol.LowSellQtyLimit; }
        }

        #region 限价单与市价单下单数量，  常用判断阀值

        /// <summary>
        /// 限价单书屋数量上限
        /// </summary>
        public override int MaxLimitOrderQty
        {
            // Unlike the long multi-leg limits above, the per-order quantity bounds are typed int
            // in this class.
            get { return this.Symbol.MaxLimitOrderQty; }
        }
        /// <summary>
        /// 市价单最大下单数量
        /// </summary>
        public override int MaxMarketOrderQty
        {
            get { return this.Symbol.MaxMarketOrderQty; }
        }
        /// <summary>
        /// 限价单最小下单数量
        /// </summary>
        public override int MinLimitOrderQty
        {
            // The minimums pair with MaxLimitOrderQty and MaxMarketOrderQty to give the allowed
            // quantity range for each order type.
            get { return this.Symbol.MinLimitOrderQty; }
        }
        /// <summary>
        /// 市价单最小下单数量
        /// </summary>
        public override int MinMarketOrderQty
        {
            // Like every property here, this reads the symbol afresh on each access, so a later
            // change to the symbol's limit shows up on the next read.
            get { return this.Symbol.MinMarketOrderQty; }
        }

        #endregion

        #endregion
    }
}
