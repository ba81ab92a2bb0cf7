/*
 * Works out the order price for an execution strategy from one of several modes: a fixed price,
 * the market, a chosen order-book level, or the trigger price shifted by a number of ticks.
 * OnConstruct creates the three editable parameters, Parameters exposes only the one the current
 * Type uses, and OnSetParameters copies edited values back into the fields and snaps OrderPrice to
 * the symbol's price grid. GetOrderPrice recomputes the price from live quotation data when the
 * order is placed. It returns NaN for market orders and -1 when the trade strategy, its data
 * source or the symbol is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Formula;
using StrategyTrade.Interfaces;

namespace StrategyTrade
{
    /// <summary>
    /// 委托价格策略
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class PriceStrategy : DetailStrategyBase
    {
        /// <summary>
        /// Backing field for Type; only the setter writes it, so Name is kept in step with it.
        /// </summary>
        private PriceStrategyType _Type;

        /// <summary>
        /// 类型
        /// </summary>
        [System.Xml.Serialization.XmlAttribute, System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 110)]
        public PriceStrategyType Type
        {
            get { return this._Type; }
            set
            {
                this._Type = value;
                // Sets Name to the display label of the mode; an enum value not listed here leaves
                // Name as it was.
                switch (this._Type)
                {
                    case PriceStrategyType.None:
                        this.Name = "------";
                        break;
                    case PriceStrategyType.BidAskPrice:
                        this.Name = "盘口价";
                        break;
                    case PriceStrategyType.FixPrice:
                        this.Name = "固定价";
                        break;
                    case PriceStrategyType.MarketPrice:
                        this.Name = "市价";
                        break;
                    case PriceStrategyType.TriggerPriceAndTicks:
                        this.Name = "触发价";
                        break;
                }

                this.OnPropertyChanged("Type");
            }
        }

        /// <summary>
        /// 参数信息
        /// </summary>
        [System.Xml.Serialization.XmlIgnore, System.Runtime.Serialization.IgnoreDataMember]
        public override List<ScriptParameter> Parameters
        {
            get
            {
                // Filters the shared parameter list down to the single entry the current mode
                // edits, so None and MarketPrice show no parameters; the returned list is new each
                // call, but its items are the stored parameter objects.
                switch (this.Type)
                {
                    case PriceStrategyType.FixPrice:
                        return this._Parameters.Where(x => x.Name == "OrderPrice").ToList<ScriptParameter>();
                    case PriceStrategyType.TriggerPriceAndTicks:
                        return this._Parameters.Where(x => x.Name == "Ticks").ToList<ScriptParameter>();
                    case PriceStrategyType.BidAskPrice:
                        return this._Parameters.Where(x => x.Name == "BidAsk").ToList<ScriptParameter>();
                    default:
                        return new List<ScriptParameter>();
                }
            }
        }

        /// <summary>
        /// Cached order price; the getter refreshes it from the "OrderPrice" parameter, which takes
        /// priority over this field.
        /// </summary>
        private double _OrderPrice;

        /// <summary>
        /// 委托价
        /// </summary>
        [System.Xml.Serialization.XmlAttribute, System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 120)]
        public double OrderPrice
        {
            get
            {
                // Uses the field as fallback, so a missing parameter keeps the last known price
                // instead of resetting it.
                this._OrderPrice = this.GetParameterValue("OrderPrice", this._OrderPrice);

                // Returned as stored; snapping to the symbol's tick grid and Decimal happens where
                // the price is set or used.
                return this._OrderPrice;
            }
            // Keeps field and parameter equal, and also notifies OrderPriceText because that text
            // is derived from the price.
            internal set
            {
                this._OrderPrice = value;
                this.SetParameterValue("OrderPrice", value);
                this.OnPropertyChanged("OrderPrice");
                this.OnPropertyChanged("OrderPriceText");
            }
        }

        /// <summary>
        /// 委托价文本
        /// </summary>
        [System.Xml.Serialization.XmlIgnore, System.Runtime.Serialization.IgnoreDataMember]
        public string OrderPriceText
        {
            get
            {
                // Without an ExecutionStrategy there is no symbol, so the text falls into the
                // non-option branch.
                var symbol = this.ExecutionStrategy == null ? null : StrategyTradeCenter.Quotation.GetSymbol(this.ExecutionStrategy.TradeStrategy.StkID);

                // Options get a suffix: IOC for market orders, GFD for every other mode.
                if (symbol != null && symbol.SymbolType == SymbolType.Option)
                {
                    if (this.Type == PriceStrategyType.MarketPrice)
                        return string.Format("{0}(IOC)", this.Name);
                    else if (this.Type == PriceStrategyType.BidAskPrice)
                        return "盘口" + this.BidAsk + "(GFD)";
                    else
                    {
                        // Covers FixPrice and TriggerPriceAndTicks, which both show the stored
                        // numeric price.
                        var price = this.OrderPrice;
                        return price.ToString() + "(GFD)";
                    }
                }
                else
                {
                    if (this.Type == PriceStrategyType.MarketPrice)
                        return this.Name;
                    else if (this.Type == PriceStrategyType.BidAskPrice)
                        return "盘口" + this.BidAsk;
                    else
                        return this.OrderPrice.ToString();
                }
            }
        }

        /// <summary>
        /// Ticks is not mirrored into the parameter list; OnSetParameters reads it from the "Ticks"
        /// parameter instead.
        /// </summary>
        private int _Ticks;

        /// <summary>
        /// 档位
        /// </summary>
        [System.Xml.Serialization.XmlAttribute, System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 130)]
        public int Ticks
        {
            get
            {
                return this._Ticks;
            }
            set
            {
                this._Ticks = value;
                this.OnPropertyChanged("Ticks");
            }
        }


        /// <summary>
        /// Holds one of the five level markers offered by the BidAsk parameter; GetOrderPrice
        /// matches it by exact string.
        /// </summary>
        private string _BidAsk;

        /// <summary>
        /// 盘口价
        /// </summary>
        [System.Xml.Serialization.XmlAttribute, System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 140)]
        public string BidAsk
        {
            get
            {
                return this._BidAsk;
            }
            set { this._BidAsk = value; this.OnPropertyChanged("BidAsk"); }
        }

        /// <summary>
        /// 执行策略
        /// </summary>
        [System.Xml.Serialization.XmlIgnore, System.Runtime.Serialization.IgnoreDataMember]
        public ExecutionStrategy ExecutionStrategy { get; internal set; }


        protected internal override void OnConstruct()
        {
            // Runs the base setup first so the defaults below are applied on top of it.
            base.OnConstruct();

            // Defaults to level ① so BidAskPrice mode has a valid level before the user edits
            // anything.
            this.BidAsk = "①";
            // All three parameters exist in every mode; Parameters hides the ones the current Type
            // does not use. The Ticks description states the rule used later: order price =
            // trigger price + ticks × price unit.
            this._Parameters = new List<ScriptParameter>(new[] {
                new ScriptParameter("OrderPrice", "委托价格", ScriptParameterType.NUMBER, 0.0, null, string.Empty),
                new ScriptParameter("Ticks", "委托价差档位", ScriptParameterType.NUMBER, 0.0, null, "委托价格=触发价格+委托价差档位*最小单位"),
                new ScriptParameter("BidAsk", "委托盘口价", ScriptParameterType.LIST, "①", new List<object>() { "①", "②", "③", "④", "⑤" }, "委托时使用的盘口价格")
            });
        }

        protected internal override DetailStrategyBase GetParent()
        {
            // Links this detail strategy to its owning execution strategy for the base class.
            return this.ExecutionStrategy;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public virtual void Initialize()
        { }

        /// <summary>
        /// 设置参数信息后发生
        /// </summary>
        public override void OnSetParameters()
        {
            base.OnSetParameters();

            // None has no price to compute, so the fields and change notification are skipped.
            if (this.Type == PriceStrategyType.None)
            {
                return;
            }

            var price = this.OrderPrice;

            // The symbol is needed both for tick arithmetic and for the final snap to the price
            // grid.
            var symbol = this.ExecutionStrategy == null ? null : StrategyTradeCenter.Quotation.GetSymbol(this.ExecutionStrategy.TradeStrategy.StkID);

            switch (this.Type)
            {
                case PriceStrategyType.FixPrice:
                    // Writes the field directly, bypassing the setter; the notification at the end
                    // of the method covers this path.
                    this._OrderPrice = this.GetParameterValue("OrderPrice", 0.0);
                    break;
                case PriceStrategyType.MarketPrice:
                    if (this.ExecutionStrategy != null && this.ExecutionStrategy.TradeStrategy != null)
                    {
                        // Market and bid/ask modes only carry the trigger price as a display
                        // value; the real price is taken at order time by GetOrderPrice.
                        this.OrderPrice = this.ExecutionStrategy.TradeStrategy.TriggerPrice;
                    }

                    break;
                case PriceStrategyType.BidAskPrice:
                    // Copies the chosen level from the parameter into the BidAsk property used by
                    // GetOrderPrice and OrderPriceText.
                    this.BidAsk = this.GetParameterValue<string>("BidAsk", null);
                    if (this.ExecutionStrategy != null && this.ExecutionStrategy.TradeStrategy != null)
                    {
                        this.OrderPrice = this.ExecutionStrategy.TradeStrategy.TriggerPrice;
                    }
                    break;
                case PriceStrategyType.TriggerPriceAndTicks:
                    // The parameter is a double, so it is rounded to whole ticks: 2.6 becomes 3.
                    this.Ticks = (int)Math.Round(this.GetParameterValue("Ticks", 0.0));


                    if (this.ExecutionStrategy != null && this.ExecutionStrategy.TradeStrategy != null && symbol != null)
                    {
                        // Example: trigger price 10.00, Ticks 3, unit 0.01 gives 10.03; a negative
                        // Ticks moves the price below the trigger price.
                        this.OrderPrice = this.ExecutionStrategy.TradeStrategy.TriggerPrice + this.Ticks * symbol.OrderPriceUnit;
                    }

                    break;
            }


            // NaN is skipped because it would pass through the rounding unchanged.
            if (symbol != null && !double.IsNaN(this.OrderPrice))
            {
                // Snaps to the nearest multiple of the price unit and then trims float noise to
                // Decimal digits. Example: 10.034 with unit 0.01 and Decimal 2 becomes
                // round(1003.4)=1003, so 10.03.
                this.OrderPrice = Math.Round(Math.Round(this.OrderPrice / symbol.OrderPriceUnit) * symbol.OrderPriceUnit, symbol.Decimal);
            }

            // Raised again because the FixPrice branch changed the field without going through the
            // setter.
            this.OnPropertyChanged("OrderPrice");
        }

        /// <summary>
        /// 第X次Tick时发生
        /// </summary>
        public override void OnTick(int barNum)
        {
        }

        public override object Clone()
        {
            // The base clone supplies the object; the lines below copy the state this class adds.
            var pr = base.Clone() as PriceStrategy;

            // Parameters are cloned one by one, so editing the copy does not change this
            // instance's parameter objects.
            pr._Parameters.AddRange(this._Parameters.Select(x => x.Clone() as ScriptParameter));
            // Goes through the setter so the clone's Name matches its Type.
            pr.Type = this.Type;

            // Copied to the field to avoid the setter's parameter write and change events.
            pr._OrderPrice = this._OrderPrice;

            pr.BidAsk = this.BidAsk;

            pr.Ticks = this.Ticks;
            return pr;
        }

        /// <summary>
        /// 获取策略委托价
        /// </summary>
        /// <returns></returns>
        public virtual double GetOrderPrice()
        {
            // ExecutionStrategy itself must be set; only the trade strategy and its data context
            // and data source are checked here.
            if (this.ExecutionStrategy.TradeStrategy == null || this.ExecutionStrategy.TradeStrategy.DataContext == null || this.ExecutionStrategy.TradeStrategy.DataContext.DataSource == null)
            {
                return -1.0;
            }

            var symbol = StrategyTradeCenter.Quotation.GetSymbol(this.ExecutionStrategy.TradeStrategy.StkID);

            if (symbol == null)
            {
                return -1;
            }

            // Stays -1 for None or any other mode not handled below.
            double price = -1;

            switch (this.Type)
            {
                case PriceStrategyType.FixPrice:
                    price = this.OrderPrice;
                    break;
                case PriceStrategyType.MarketPrice:
                    // NaN marks a market order for the caller and survives the rounding step
                    // below.
                    price = double.NaN;
                    break;
                case PriceStrategyType.TriggerPriceAndTicks:
                    // Uses the recorded trigger price when a trigger has fired, otherwise the last
                    // traded price. Example: last price 5.00, Ticks -2, unit 0.01 gives 4.98.
                    if (this.ExecutionStrategy.TriggerInfo == null)
                    {
                        price = symbol.KnockPrice + this.Ticks * symbol.OrderPriceUnit;
                    }
                    else
                    {
                        price = this.ExecutionStrategy.TriggerInfo.TriggerPrice + this.Ticks * symbol.OrderPriceUnit;
                    }

                    break;
                case PriceStrategyType.BidAskPrice:
                    // Fallback when BidAsk matches none of the five markers.
                    price = symbol.KnockPrice;

                    // A buy ("B") is priced against the ask side of the book so it can match; any
                    // other flag is priced against the bid side.
                    if (this.ExecutionStrategy.TradeStrategy.BSFlag == "B")
                    {
                        if (this.BidAsk == "①")
                        {
                            price = symbol.SellPrice1;
                        }
                        else if (this.BidAsk == "②")
                        {
                            price = symbol.SellPrice2;
                        }
                        else if (this.BidAsk == "③")
                        {
                            price = symbol.SellPrice3;
                        }
                        else if (this.BidAsk == "④")
                        {
                            price = symbol.SellPrice4;
                        }
                        else if (this.BidAsk == "⑤")
                        {
                            price = symbol.SellPrice5;
                        }
                    }
                    else
                    {
                        if (this.BidAsk == "①")
                        {
                            price = symbol.BuyPrice1;
                        }
                        else if (this.BidAsk == "②")
                        {
                            price = symbol.BuyPrice2;
                        }
                        else if (this.BidAsk == "③")
                        {
                            price = symbol.BuyPrice3;
                        }
                        else if (this.BidAsk == "④")
                        {
                            price = symbol.BuyPrice4;
                        }
                        else if (this.BidAsk == "⑤")
                        {
                            price = symbol.BuyPrice5;
                        }
                    }

                    break;
            }

            // The symbol was already checked above, so every computed price is snapped to the
            // price grid here.
            if (symbol != null)
            {
                price = Math.Round(Math.Round(price / symbol.OrderPriceUnit) * symbol.OrderPriceUnit, symbol.Decimal);
            }

            return price;
        }
    }
}
