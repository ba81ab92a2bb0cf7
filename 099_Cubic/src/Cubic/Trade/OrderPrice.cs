/*
 * Computes a limit price and an expected trade amount for an order from a symbol's quote data:
 * last trade, previous close, or up to ten levels of bid/ask price and quantity. The static part
 * turns a two-letter strategy code or a one-character market flag into a price, walking the order
 * book when the amount must reflect depth. OrderPrice instances are built only through the Create*
 * factories, which set the inputs and then call Initialize. Market and strategy instances
 * subscribe to the symbol's Update event through a weakly referencing wrapper and recompute on
 * every quote. Freeze or Dispose ends that subscription.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Cubic.Quotation;
using Cubic.Trade;

using QuadeRia.Common;

namespace Cubic.Trade
{
    public class OrderPrice : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Maps each one-character market flag to a ConstMktFlag; GetPrice looks a flag up here and
        /// passes the entry's PriceStrategy to GetStrategyPrice. 'N' is the latest trade, '0'..'4'
        /// sell levels one to five, '5'..'9' buy levels one to five.
        /// </summary>
        private static readonly Dictionary<char, ConstMktFlag> _ConstMktPrice = new Dictionary<char,ConstMktFlag>();
        public static Dictionary<char, ConstMktFlag> ConstMktPrice
        {
            // Builds a new dictionary on every read, so callers that add or remove keys leave the
            // static table unchanged.
            get { return _ConstMktPrice.ToDictionary(x => x.Key, x => x.Value); }
        }


        #region static init
        /// <summary>
        /// Fills the flag table once per AppDomain, before any static member of OrderPrice is first
        /// used.
        /// </summary>
        static OrderPrice()
        {
            _ConstMktPrice['N'] = new ConstMktFlag("NP", 'N', "最新成交价");
            _ConstMktPrice['0'] = new ConstMktFlag("S1", '0', "卖一价格");
            _ConstMktPrice['1'] = new ConstMktFlag("S2", '1', "卖二价格");
            _ConstMktPrice['2'] = new ConstMktFlag("S3", '2', "卖三价格");
            _ConstMktPrice['3'] = new ConstMktFlag("S4", '3', "卖四价格");
            _ConstMktPrice['4'] = new ConstMktFlag("S5", '4', "卖五价格");
            _ConstMktPrice['5'] = new ConstMktFlag("B1", '5', "买一价格");
            _ConstMktPrice['6'] = new ConstMktFlag("B2", '6', "买二价格");
            _ConstMktPrice['7'] = new ConstMktFlag("B3", '7', "买三价格");
            _ConstMktPrice['8'] = new ConstMktFlag("B4", '8', "买四价格");
            _ConstMktPrice['9'] = new ConstMktFlag("B5", '9', "买五价格");
        }

        #region

        /// <param name="pricestrategy">"NP"为成交价, "PC"为昨收盘价, "MP"为有对手价取对手价,无则用最新价</param>
        public static Tuple<ExDouble, ExDouble> GetStrategyPrice(SymbolBase symbol, string pricestrategy, char BSType, long orderqty = 0, int offsetTicks = 0)
        {
            // Works on the result of symbol.Clone() and returns (price, expected amount). The
            // price comes from the strategy, falls back to deeper book levels and then the last
            // price when zero, is moved by offsetTicks and clamped to the order price limits. The
            // amount is Price * orderqty * ContractTimes unless a depth walk already produced one.
            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }

            if (pricestrategy == null)
            {
                throw new ArgumentNullException("pricestrategy");
            }

            // Only the length is checked here; a two-character code that matches no case and does
            // not start with 'B' or 'S' leaves the price at zero, and the last price is used
            // instead.
            if (pricestrategy.Length != 2)
            {
                throw new ArgumentException("pricestrategy");
            }

            // If Clone does not yield a SymbolBase, an ArgumentNullException is thrown under the
            // name "Symbol".
            var Symbol = symbol.Clone() as SymbolBase;
            if (Symbol == null)
            {
                throw new ArgumentNullException("Symbol");
            }

            ExDouble Price = 0.0;

            ExDouble ExpecetAmount = 0.0;

            switch (pricestrategy)
            {
                case "NP"://成交价
                    {
                        Price = Symbol.KnockPrice;
                    }
                    break;

                case "PC":
                    {
                        Price = Symbol.ClosePrice;
                    }
                    break;

                case "MP":
                    {
                        // For futures and non-standard commodities the MP strategy takes the last
                        // price and leaves the switch at once, without looking at either side of
                        // the book.
                        if (Symbol.SymbolType == SymbolType.Future ||
                            Symbol.SymbolType == SymbolType.NonStandardCommodity)
                        {
                            Price = Symbol.GetLastPrice();
                            break;
                        }

                        // A buyer takes the level-one sell price and a seller the level-one buy
                        // price; any other BSType leaves Price at zero for the fallback below.
                        if (BSType == 'B')
                        {
                            Price = Symbol.GetBidAsk(1).SellPrice;
                        }
                        else if (BSType == 'S')
                        {
                            Price = Symbol.GetBidAsk(1).BuyPrice;
                        }
                    }
                    break;

                case "ST":
                    {
                        // The depth walk here runs only for a buy, and only for its expected
                        // amount; the price itself is MaxOrderPrice or the level-one ask. A sell
                        // leaves ExpecetAmount at zero, so it is later computed from the price.
                        if (BSType == 'B')
                        {
                            var tmpPrice = GetBidAskPrice(Symbol, BSType, orderqty);

                            // When MaxOrderPrice equals exactly 99999.999, the level-one sell
                            // price is used in place of MaxOrderPrice.
                            var _price = Symbol.MaxOrderPrice == 99999.999 ? Symbol.GetBidAsk(1).SellPrice : Symbol.MaxOrderPrice;							
                            Price = _price;
                            ExpecetAmount = tmpPrice.Item2;
                        }
                        else
                        {
                            var _price = Symbol.MaxOrderPrice == 99999.999 ? Symbol.GetBidAsk(1).BuyPrice : Symbol.MaxOrderPrice;
                            Price = _price;
                        }
                    }
                    break;

                case "ZT":
                    {
                        // Mirror of ST: a sell walks the bid side for its amount, and
                        // MinOrderPrice is used unless it is exactly 0.0, in which case the
                        // level-one buy price is used.
                        if (BSType == 'S')
                        {
                            var tmpPrice = GetBidAskPrice(Symbol, BSType, orderqty);

                            var _price = Symbol.MinOrderPrice == 0.0 ? Symbol.GetBidAsk(1).BuyPrice : Symbol.MinOrderPrice;							
                            Price = _price;
                            ExpecetAmount = tmpPrice.Item2;
                        }
                        else
                        {
                            var _price = Symbol.MinOrderPrice == 0.0 ? Symbol.GetBidAsk(1).SellPrice : Symbol.MinOrderPrice;
                            Price = _price;
                        }
                    }
                    break;

                case "AT":
                    {
                        // Price is the last book level the depth walk filled from, so a large
                        // order can be priced beyond level one.
                        var tmpPrice = GetBidAskPrice(Symbol, BSType, orderqty);

                        Price = tmpPrice.Item1;
                        ExpecetAmount = tmpPrice.Item2;
                    }
                    break;

                default:
                    {
                        // The second character is taken as a level number, e.g. "B3" reads
                        // GetBidAsk(3).BuyPrice and "S2" reads GetBidAsk(2).SellPrice. "ST" never
                        // reaches here because it has its own case.
                        if (pricestrategy[0] == 'B')
                        {
                            Price = Symbol.GetBidAsk(pricestrategy[1] - '0').BuyPrice;
                        }
                        else
                        {
                            #region 卖方向
                            if (pricestrategy[0] == 'S')
                            {
                                Price = Symbol.GetBidAsk(pricestrategy[1] - '0').SellPrice;
                            }
                            #endregion
                        }
                    }
                    break;
            }

            #region 五档没有数据
            // A zero price means the chosen level had no quote; the fallback below searches other
            // levels before the last price.
            if (Price == 0.0)
            {
                if (pricestrategy == "AT")
                {
                    if (BSType == 'B')
                    {
                        // AT scans from level 10 down to level 1, so the deepest level with a
                        // non-zero opposite-side price wins.
                        for (int i = 10; i > 0; i--)
                        {
                            Price = Symbol.GetBidAsk(i).SellPrice;
                            if (Price != 0.0)
                            {
                                break;
                            }
                        }
                    }

                    else if (BSType == 'S')
                    {
                        for (int i = 10; i > 0; i--)
                        {
                            Price = Symbol.GetBidAsk(i).BuyPrice;
                            if (Price != 0.0)
                            {
                                break;
                            }
                        }
                    }
                }

                else if (pricestrategy[0] == 'B')
                {
                    // E.g. "B3" with an empty third bid tries level 2, then level 1; deeper levels
                    // are never tried.
                    for (int i = pricestrategy[1] - '0'; i > 0; i--)
                    {
                        Price = Symbol.GetBidAsk(i).BuyPrice;
                        if (Price != 0.0)
                        {
                            break;
                        }
                    }
                }
                else if (pricestrategy[0] == 'S' && pricestrategy != "ST")
                {
                    // ST is excluded explicitly because it also starts with 'S'; NP, PC, MP and ZT
                    // match neither branch and go straight to the last price.
                    for (int i = pricestrategy[1] - '0'; i > 0; i--)
                    {
                        Price = Symbol.GetBidAsk(i).SellPrice;
                        if (Price != 0.0)
                        {
                            break;
                        }
                    }
                }

                // Last resort for every strategy; if this is also zero, Price stays zero and so
                // does the amount.
                if (Price == 0.0)
                {
                    Price = Symbol.GetLastPrice();                    
                }
            }
            #endregion

            // Example: price 10.00, OrderPriceUnit 0.01, offsetTicks 3 gives 10.03 for a buy. The
            // cap applies only when MaxOrderPrice is positive, and it applies even with no offset.
            if (BSType == 'B')
            {
                Price = Price + Symbol.OrderPriceUnit * offsetTicks;
                if (Price > Symbol.MaxOrderPrice && Symbol.MaxOrderPrice > 0.0)
                {
                    Price = Symbol.MaxOrderPrice;
                }
            }
            else if (BSType == 'S')
            {
                Price = Price - Symbol.OrderPriceUnit * offsetTicks;
                // The floor is applied on every sell, so a MinOrderPrice of 0.0 lets any
                // non-negative price through. A depth-walk amount already set is not adjusted for
                // the offset.
                if (Price < Symbol.MinOrderPrice)
                {
                    Price = Symbol.MinOrderPrice;
                }
            }

            #region 期望金额
            // Example: price 10.03, orderqty 200, ContractTimes 1 gives 2006. A zero orderqty
            // always yields zero here.
            if (ExpecetAmount == 0.0)
            {
                ExpecetAmount = Price * orderqty * Symbol.ContractTimes;
            }
            #endregion

            return new Tuple<ExDouble, ExDouble>(Price, ExpecetAmount);
        }

        /// <summary>
        /// Fills orderqty against the opposite side, levels 1 to 10, skipping levels whose price or
        /// quantity is not positive, and returns the last level price used with the summed cost.
        /// Example buy of 300 with S1 10.00x100, S2 10.01x100, ContractTimes 1: 1000 + 1001, then
        /// 100 left at 10.01 adds 1001, so the result is (10.01, 3002). Any BSType other than 'B'
        /// or 'S' returns (0, 0).
        /// </summary>
        private static Tuple<ExDouble, ExDouble> GetBidAskPrice(SymbolBase symbol, char BSType, long orderqty)
        {
            ExDouble tmpltc = 0.0;
            ExDouble tmpExpect = 0.0;
            ///卖档位价格
            if (BSType == 'B')
            {
                long tempOrderqty = orderqty;
                for (int i = 1; i <= 10; i++)
                {
                    var quoDataItem = symbol.GetBidAsk(i);
                    ExDouble price = quoDataItem.SellPrice;//报单价格
                    long vol = quoDataItem.SellQualtity;//档位可使用数量
                    if (price > 0.0 && vol > 0)
                    {
                        tmpltc = price;
                        tmpExpect += price * symbol.ContractTimes * (tempOrderqty > vol ? vol : tempOrderqty);
                        if (tempOrderqty > vol)
                        {
                            tempOrderqty = tempOrderqty - vol;
                        }
                        else
                        {
                            tempOrderqty = 0;
                            break;
                        }
                    }
                }
                // Quantity beyond the listed depth is charged at the last filled level, or at the
                // last trade price if no level could be used.
                if (tempOrderqty > 0)
                {
                    if (tmpltc != 0.0)
                    {
                        tmpExpect = tmpExpect + tmpltc * symbol.ContractTimes * tempOrderqty;
                    }
                    else
                    {
                        tmpltc = symbol.GetLastPrice();
                        tmpExpect = tmpExpect + tmpltc * symbol.ContractTimes * tempOrderqty;
                    }
                }
            }
            ///买档位价格
            else if (BSType == 'S')
            {
                long tempOrderqty = orderqty;
                for (int i = 1; i <= 10; i++)
                {
                    var quoDataItem = symbol.GetBidAsk(i);
                    ExDouble price = quoDataItem.BuyPrice;
                    long vol = quoDataItem.BuyQualtity;
                    if (price > 0.0 && vol > 0)
                    {
                        tmpltc = price;
                        tmpExpect += price * symbol.ContractTimes * (tempOrderqty > vol ? vol : tempOrderqty);
                        if (tempOrderqty > vol)
                        {
                            tempOrderqty = tempOrderqty - vol;
                        }
                        else
                        {
                            tempOrderqty = 0;
                            break;
                        }
                    }
                }
                if (tempOrderqty > 0)
                {
                    if (tmpltc != 0.0)
                    {
                        tmpExpect = tmpExpect + tmpltc * symbol.ContractTimes * tempOrderqty;
                    }
                    else
                    {
                        tmpltc = symbol.GetLastPrice();
                        tmpExpect = tmpExpect + tmpltc * symbol.ContractTimes * tempOrderqty;
                    }
                }
            }

            return new Tuple<ExDouble, ExDouble>(tmpltc, tmpExpect);
        }

        /// <summary>
        /// Returns a single price for a flag: 0.0 for a null symbol, the given price (or the last
        /// price if it is not positive) for the limit flag, a strategy price for a known market
        /// flag, and the last price otherwise.
        /// </summary>
        public static double GetPrice(SymbolBase symbol, char mktflag, double orderprice, char bstype)
        {
            if (symbol == null)
            {
                return 0.0;
            }

            double price = 0.0;
            if (mktflag == NorraBex.Trade.LimitOrderFalg)
            {
                if (orderprice > 0)
                {
                    price = orderprice;
                }
                else
                {
                    price = symbol.GetLastPrice();
                }
            }
            else
            {
                // No quantity or offset is passed, so only the price part of the strategy result
                // is meaningful here.
                if (_ConstMktPrice.ContainsKey(mktflag))
                {
                    price = GetStrategyPrice(symbol, _ConstMktPrice[mktflag].PriceStrategy, bstype).Item1;
                }
                else
                {
                    price = symbol.GetLastPrice();
                }
            }

            return price;
        }
        #endregion

        /// <summary>
        /// Price is set before OrderQty so the amount computed by the OrderQty setter already uses
        /// it; Initialize then runs a final Update or freezes.
        /// </summary>
        public static OrderPrice CreateLimitOrderPrice(double price, SymbolBase symbol, bool isFrozen = false, long orderQty = 0, char bstype = 'B')
        {
            var orderPrice = new OrderPrice(PriceType.LimitOrder, symbol);
            orderPrice.Price = price;
            orderPrice.OrderQty = orderQty;
            orderPrice.BSType = bstype;
            orderPrice.Initialize(isFrozen);

            return orderPrice;
        }

        /// <param name="mktFlag">参考OrderFlag中定义的常量市价关键字</param>
        public static OrderPrice CreateMktOrderPrice(char mktFlag, SymbolBase symbol, bool isFrozen = false, long orderQty = 0, char bstype = 'B')
        {
            // MktFlag is stored but not used in pricing; Update always computes the amount with
            // the MP strategy and leaves Price at its default of zero.
            var orderPrice = new OrderPrice(PriceType.MktOrder, symbol);
            orderPrice.MktFlag = mktFlag;
            orderPrice.OrderQty = orderQty;
            orderPrice.BSType = bstype;
            orderPrice.Initialize(isFrozen);

            return orderPrice;
        }

        /// <summary>
        /// OffsetTicks is set after OrderQty and BSType, so any Update those setters trigger runs
        /// with zero offset; the Update in Initialize uses the real offset.
        /// </summary>
        public static OrderPrice CreateStrategyOrderPrice(string priceStrategy, int offsetTicks, SymbolBase symbol, bool isFrozen = false, long orderQty = 0, char bstype = 'B')
        {
            var orderPrice = new OrderPrice(PriceType.StrategyOrder, symbol);
            orderPrice.PriceStrategy = priceStrategy;
            orderPrice.OrderQty = orderQty;
            orderPrice.BSType = bstype;
            orderPrice.OffsetTicks = offsetTicks;
            orderPrice.Initialize(isFrozen);

            return orderPrice;
        }
        #endregion

        #region members

        #region properties
        /// <summary>
        /// Selects which branch Update, Symbol_Update and Clone take; set once in the constructor.
        /// </summary>
        public PriceType Type { get; private set; }

        public char MktFlag { get; private set; }

        public string PriceStrategy { get; private set; }

        public int OffsetTicks { get; private set; }

        /// <summary>
        /// Set only by the factories and by Update; the setter raises PropertyChanged only when the
        /// value actually changes.
        /// </summary>
        private ExDouble price = 0.0;
        public ExDouble Price
        {
            get { return price; }
            private set
            {
                if (price == value)
                {
                    return;
                }
                price = value;
                OnPropertyChanged("Price");
            }
        }

        private ExDouble expectAmount = 0.0;
        public ExDouble ExpectAmount
        {
            get { return expectAmount; }
            private set
            {
                if (expectAmount == value)
                {
                    return;
                }
                expectAmount = value;
                OnPropertyChanged("ExpectAmount");
            }
        }

        private char _BSType = 'B';
        public char BSType
        {
            get { return _BSType; }
            set
            {
                // A frozen instance ignores changes to the side silently; otherwise the price and
                // amount are recomputed before the BSType notification is raised.
                if (IsFrozen)
                {
                    return;
                }

                if(_BSType == value)
                {
                    return;
                }
                _BSType = value;
                Update();
                OnPropertyChanged("BSType");
            }
        }

        private long orderQty;
        public long OrderQty
        {
            get { return orderQty; }
            set
            {
                // Ignored when frozen. A changed quantity recomputes first, so Price and
                // ExpectAmount notifications are raised before OrderQty.
                if (IsFrozen)
                {
                    return;
                }
                
                if(orderQty == value)
                {
                    return;
                }
                orderQty = value;
                Update();
                OnPropertyChanged("OrderQty");
            }
        }

        public SymbolBase Symbol { get; private set; }

        public bool IsFrozen { get; private set; }
        #endregion

        #region EventWrapper
        /// <summary>
        /// Keeps the symbol subscription from holding the OrderPrice alive: the symbol's event
        /// references this wrapper, and the wrapper references the OrderPrice only weakly.
        /// </summary>
        private class EventWrapper : IDisposable
        {
            private SymbolBase Symbol = null;

            private WeakReference Price = null;

            public EventWrapper(SymbolBase symbol, OrderPrice price)
            {
                Symbol = symbol;
                Price = new WeakReference(price);

                Symbol.Update += Symbol_Update;
            }

            void Symbol_Update(object sender, UpdateEventArgs e)
            {
                // Once the OrderPrice has been collected, the next quote update unsubscribes the
                // wrapper.
                var tempPrice = Price.Target as OrderPrice;
                if (tempPrice != null)
                {
                    tempPrice.Symbol_Update(sender, e);
                }
                else
                {
                    Dispose();
                }
            }

            public void Dispose()
            {
                // Nulling Symbol makes a second Dispose a no-op.
                if (Symbol != null)
                {
                    Symbol.Update -= Symbol_Update;
                    Symbol = null;
                }
            }
        }
        #endregion
        #endregion

        private OrderPrice(PriceType type, SymbolBase symbol)
        {
            // Private so every instance goes through a factory and is initialized after its inputs
            // are set.
            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }

            Type = type;

            Symbol = symbol;
            IsFrozen = false;            
        }

        private void Initialize(bool isFrozen)
        {
            // Only market and strategy prices follow the quotes; a limit price is fixed and only
            // its amount changes when OrderQty changes.
            if (!isFrozen)
            {
                switch (Type)
                {
                    case PriceType.MktOrder:
                    case PriceType.StrategyOrder:
                        Wrapper = new EventWrapper(Symbol, this);
                        break;
                    case PriceType.LimitOrder:
                        break;
                    default:
                        break;
                }
                Update();
            }
            else
            {
                Freeze();
            }
        }

        /// <summary>
        /// Recomputes from the current inputs and quotes, raising change notifications through the
        /// private setters; it does not check IsFrozen itself.
        /// </summary>
        private void Update()
        {
            switch (Type)
            {
                case PriceType.MktOrder:
                    {
                        ExpectAmount = GetStrategyPrice(Symbol, "MP", BSType, OrderQty).Item2;
                    }
                    break;

                case PriceType.LimitOrder:
                    {
                        ExpectAmount = Price * OrderQty * Symbol.ContractTimes;
                    }
                    break;

                case PriceType.StrategyOrder:
                    {
                        var result = GetStrategyPrice(Symbol, PriceStrategy, BSType, OrderQty, OffsetTicks);
                        Price = result.Item1;
                        ExpectAmount = result.Item2;
                    }
                    break;
            }
        }

        private void Symbol_Update(object sender, UpdateEventArgs e)
        {           
            // Limit orders have nothing that depends on quotes, so updates are ignored for them.
            switch (Type)
            {
                case PriceType.MktOrder:
                case PriceType.StrategyOrder:
                    {
                        Update();
                    }
                    break;
                case PriceType.LimitOrder:
                    break;
            }
        }

        /// <summary>
        /// Idempotent; runs one last Update so the frozen values reflect the current quotes, then
        /// drops the subscription so they stay fixed.
        /// </summary>
        public void Freeze()
        {
            if (IsFrozen)
            {
                return;
            }
            IsFrozen = true;
            Update();
            if (Wrapper != null)
            {
                Wrapper.Dispose();
                Wrapper = null;
            }
        }

        /// <summary>
        /// The copy is always unfrozen and recomputed from current quotes, so market and strategy
        /// prices may differ from this instance's; a Type outside the three cases returns null.
        /// </summary>
        public OrderPrice Clone()
        {
            OrderPrice result = null;
            switch (Type)
            {
                case PriceType.LimitOrder:
                    {
                        result = CreateLimitOrderPrice(Price, Symbol, false, OrderQty, BSType);
                        break;
                    }
                case PriceType.MktOrder:
                    {
                        result = CreateMktOrderPrice(MktFlag, Symbol, false, OrderQty, BSType);
                        break;
                    }
                case PriceType.StrategyOrder:
                    {
                        result = CreateStrategyOrderPrice(PriceStrategy, OffsetTicks, Symbol, false, OrderQty, BSType);
                        break;
                    }
            }
            return result;
        }

        /// <summary>
        /// Non-null only for an unfrozen market or strategy instance after Initialize.
        /// </summary>
        private EventWrapper Wrapper = null;
        #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }	
        #endregion


        #region IDisposable Members

        /// <summary>
        /// Stops quote-driven updates but does not set IsFrozen, so the OrderQty and BSType setters
        /// still recompute.
        /// </summary>
        public void Dispose()
        {
            if (Wrapper != null)
            {
                Wrapper.Dispose();
                Wrapper = null;
            }
        }

        #endregion

        /// <summary>
        /// Performs the same unsubscription as Dispose if the instance is collected without being
        /// disposed.
        /// </summary>
        ~OrderPrice()
        {
            if (Wrapper != null)
            {
                Wrapper.Dispose();
                Wrapper = null;
            }
        }
    }
}
