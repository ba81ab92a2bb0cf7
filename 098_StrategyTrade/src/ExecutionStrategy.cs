/*
 * Places and follows the order for one triggered trade. Start or Execute picks the quantity and
 * price, either from the trigger or from the quantity and price strategies, sends the order, and
 * on success hands it to the withdraw strategy. The withdraw strategy's Knocked, Finishied and
 * Canceled events come back here. On Finishied the fills are recorded and Execute runs again for
 * the remainder, until no quantity is left and Finishied is raised to listeners. TradeStrategy and
 * TriggerInfo must be set before Start, because every order step reads both.
 */
namespace StrategyTrade
{
    using Formula;
    using StrategyTrade.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [DataContract]
    public class ExecutionStrategy : DetailStrategyBase
    {
        /// <summary>
        /// KnockQty and KnockPrice are the displayed fill figures. OnSetParameters and Start preset
        /// them from the order values, then they track the Real fields once fills arrive.
        /// </summary>
        private long _KnockQty;
        private double _KnockPrice;
        private System.DateTime _FinishiedTime;
        private long _OrderQty;
        private double _OrderPrice;
        private PriceStrategy _PriceStrategy;
        private QuantityStrategy _QuantityStrategy;
        /// <summary>
        /// Cumulative fill quantity reported by the withdraw strategy; Execute subtracts it from
        /// the trigger quantity to size the next order.
        /// </summary>
        private long _RealKnockQty;
        private double _RealKnockPrice;
        /// <summary>
        /// Sum of quantities of every order that was accepted, added to in Execute after each
        /// success.
        /// </summary>
        private long _RealOrderQty;
        private StrategyTriggerInfo _TriggerInfo;
        private WithdrawStrategy _WithdrawStrategy;
        /// <summary>
        /// 已完成
        /// </summary>
        public event EventHandler<TradeStrategy.TradeInfoEventArgs> Finishied;
        /// <summary>
        /// 已撤销
        /// </summary>
        public event EventHandler<TradeStrategy.TradeInfoEventArgs> Canceled;
        /// <summary>
        /// 已成交
        /// </summary>
        public event EventHandler<TradeStrategy.TradeInfoEventArgs> Knocked;
        /// <summary>
        /// 参数改变时
        /// </summary>
        public event EventHandler ParametersChanged;

        /// <summary>
        /// Defaults: price from the trigger price plus ticks, a fixed quantity, and manual
        /// withdrawal. Each setter also links the sub-strategy back to this object.
        /// </summary>
        public ExecutionStrategy()
        {
            this.PriceStrategy = new PriceStrategy { Type = PriceStrategyType.TriggerPriceAndTicks };
            this.QuantityStrategy = new QuantityStrategy { Type = QuantityStrategyType.FixQuantity };
            this.WithdrawStrategy = new WithdrawStrategy { Type = WithdrawStrategyType.Manual};
        }

        /// <summary>
        /// Sub-strategies are cloned so the copy does not share them, and the trigger and parent
        /// links are cleared, leaving the copy unattached until it is given a parent.
        /// </summary>
        public override object Clone()
        {
            ExecutionStrategy strategy = base.Clone() as ExecutionStrategy;
            strategy.PriceStrategy = this.PriceStrategy.Clone() as PriceStrategy;
            strategy.QuantityStrategy = this.QuantityStrategy.Clone() as QuantityStrategy;
            strategy.WithdrawStrategy = this.WithdrawStrategy.Clone() as WithdrawStrategy;
            strategy.TriggerInfo = null;
            strategy.TradeStrategy = null;
            return strategy;
        }

        public void Initialize()
        {
            this.PriceStrategy.Initialize();
            this.QuantityStrategy.Initialize();
        }

        /// <summary>
        /// Quantity is the trigger's quantity minus what has already filled, for example 10 ordered
        /// with 4 filled gives 6; without a trigger quantity the quantity strategy decides. If
        /// nothing is left and the parent allows only one order, the execution counts as finished
        /// and the existing order is returned. A NaN price means a market order, while any other
        /// price at or below zero throws before anything is sent.
        /// </summary>
        protected OrderBase Execute()
        {
            long qty = 0;
            if (this.TriggerInfo.OrderQty != null)
            {
                qty = this.TriggerInfo.OrderQty.Value - this.RealKnockQty;
            }
            else
            {
                qty = this.QuantityStrategy.GetOrderQty();
            }
            if ((qty <= 0L) && (!this.TradeStrategy.AllowMultiOrders))
            {
                this.RaiseFinishiedEvent();
                return this.TradeStrategy.Order;
            }
            double price = double.NaN;
            if (this.TriggerInfo.OrderPrice != null)
            {
                price = this.TriggerInfo.OrderPrice.Value;
            }
            else
            {
                price = this.PriceStrategy.GetOrderPrice();
            }
            if (!double.IsNaN(price) && (price <= 0.0))
            {
                throw new TradeStrategyException("价格策略执行有误, 委托价格非法（大于涨停价或者小于跌停价）");
            }
            this.OrderPrice = price;
            return this.Execute(this.TriggerInfo.StkId, this.TriggerInfo.BSFlag, this.TriggerInfo.OCFlag, price, qty);
        }

        /// <summary>
        /// Sends one order, with up to six attempts because the loop condition allows five more
        /// after the first. Each attempt ends the loop on success, cancellation, an exception, or
        /// when the user declines to resend; only a failed order that the user chooses to resend
        /// loops again.
        /// </summary>
        private OrderBase Execute(string stkId, string bsFlag, string ocFlag, double price, long qty)
        {
            // An empty stock id falls back to the symbol of the parent's data source.
            if (string.IsNullOrWhiteSpace(stkId))
            {
                stkId = this.TradeStrategy.DataContext.DataSource.StkID;
            }
            this.TradeStrategy.DataContext.LogHelper.LogDebugMsg("ExecutionStrategy.Execute({0}, {1}, {2}, {3}, {4})", new object[] { stkId, bsFlag, ocFlag, price, qty });
            SymbolInfoBase symbol = StrategyTradeCenter.Quotation.GetSymbol(stkId);
            // The open/close flag is kept only for futures and options; for any other symbol it is
            // cleared, and an empty flag is sent as '\0'.
            if ((symbol.SymbolType != SymbolType.Future) && (symbol.SymbolType != SymbolType.Option))
            {
                ocFlag = string.Empty;
            }
            bool orderConfirm = this.TradeStrategy.OrderConfirm;
            // With multiple orders allowed, each call creates a new order object; otherwise the
            // parent's single order is reused.
            OrderBase order = this.TradeStrategy.AllowMultiOrders ? StrategyTradeCenter.OrderManagerFactory.CreateOrder(this.TradeStrategy) : this.TradeStrategy.Order;
            int retriesLeft = 5;
            do
            {
                try
                {
                    // bsFlag must be non-empty because only its first character is sent.
                    order.Order(this.TriggerInfo.BarNum, this.TradeStrategy.Account, symbol.ServerCode, bsFlag[0], (int)qty, double.IsNaN(price) ? StrategyTrade.Interfaces.OrderPriceType.MarketOrder : StrategyTrade.Interfaces.OrderPriceType.LimitOrder, price, 'A', string.IsNullOrWhiteSpace(ocFlag) ? '\0' : ocFlag[0], orderConfirm, 0x1388);
                    // Order confirmation is requested on the first attempt only, so a retry
                    // resends without asking again.
                    orderConfirm = false;
                    // A canceled order pauses the parent strategy, so the loop ends without
                    // retrying.
                    if (order.IsOrderCanceled)
                    {
                        this.TradeStrategy.Pause(false);
                        StrategyTradeCenter.MessageBox.ShowInformation("因为委托被取消，策略将暂停执行", "提示信息");
                        break;
                    }
                }
                catch (Exception exception)
                {
                    // Any exception while ordering is logged and pauses the parent; it is not
                    // rethrown.
                    StrategyDataContext.GetStrategyDataContext(this.TradeStrategy.DataContext).LogHelper.LogErrMsg(exception, "策略下单异常：{0}", new object[] { exception.Message });
                    this.TradeStrategy.Pause(false);
                    StrategyTradeCenter.MessageBox.ShowInformation(string.Format("策略下单异常，策略将暂停执行。\r\n失败原因：{0}", exception.Message), "提示信息");
                    break;
                }
                if (!order.IsOrderSuccess)
                {
                    string message = string.Join("", order.GetErrors().Select<TradeError, string>(x => (x.ErrCode + ":" + x.ErrMsg + "\r\n")));
                    // Declining the resend ends the loop, and a second prompt decides whether the
                    // parent is paused. Both prompts default to No.
                    if (MessageBoxBase.MessageBoxResult.No == StrategyTradeCenter.MessageBox.ShowConfirm(string.Format("策略委托失败,是否重新发送委托？\r\n错误信息:\r\n{0}", message), "警告信息", MessageBoxBase.ConfirmType.YesNo, new MessageBoxBase.MessageBoxResult?(MessageBoxBase.MessageBoxResult.No)))
                    {
                        if (MessageBoxBase.MessageBoxResult.Yes == StrategyTradeCenter.MessageBox.ShowConfirm("是否暂停策略？", "确认信息", MessageBoxBase.ConfirmType.YesNo, new MessageBoxBase.MessageBoxResult?(MessageBoxBase.MessageBoxResult.No)))
                        {
                            this.TradeStrategy.Pause(false);
                        }
                        break;
                    }
                }
                if (order.IsOrderSuccess)
                {
                    break;
                }
            }
            while (retriesLeft-- > 0);
            if (order.IsOrderSuccess == true)
            {
                // Handlers are removed before being added so that repeated Execute calls, one per
                // remainder order, never attach them twice.
                this.RealOrderQty += qty;
                this.WithdrawStrategy.OrderInfo.BSFlag = bsFlag;
                this.WithdrawStrategy.OrderInfo.OCFlag = ocFlag;
                this.WithdrawStrategy.OrderInfo.OrderPrice = price;
                this.WithdrawStrategy.OrderInfo.OrderQty = qty;
                this.WithdrawStrategy.Canceled -= new EventHandler<WithdrawStrategy.OrderInfoEventArgs>(this.WithdrawStrategy_Canceled);
                this.WithdrawStrategy.Canceled += new EventHandler<WithdrawStrategy.OrderInfoEventArgs>(this.WithdrawStrategy_Canceled);
                this.WithdrawStrategy.Finishied -= new EventHandler<WithdrawStrategy.OrderInfoEventArgs>(this.WithdrawStrategy_Finishied);
                this.WithdrawStrategy.Finishied += new EventHandler<WithdrawStrategy.OrderInfoEventArgs>(this.WithdrawStrategy_Finishied);
                this.WithdrawStrategy.Knocked -= new EventHandler<WithdrawStrategy.OrderInfoEventArgs>(this.WithdrawStrategy_Knocked);
                this.WithdrawStrategy.Knocked += new EventHandler<WithdrawStrategy.OrderInfoEventArgs>(this.WithdrawStrategy_Knocked);
                // The withdraw strategy now watches this order and reports fills, completion or
                // cancellation through the handlers above.
                this.WithdrawStrategy.Start(order);
            }
            return order;
        }

        protected internal override DetailStrategyBase GetParent()
        {
            return this.TradeStrategy;
        }

        /// <summary>
        /// Runs only while the execution has not finished; Reset clears FinishiedTime back to
        /// MinValue, and RaiseFinishiedEvent sets it. Sub-strategies refresh first, so the order
        /// and fill figures below read their updated values.
        /// </summary>
        public override void OnSetParameters()
        {
            if (this.FinishiedTime <= System.DateTime.MinValue)
            {
                base.OnSetParameters();
                this.PriceStrategy.OnSetParameters();
                this.QuantityStrategy.OnSetParameters();
                this.WithdrawStrategy.OnSetParameters();
                if ((this.PriceStrategy.Type != PriceStrategyType.None))
                {
                    // Strategy values take priority. The trigger's values are used only when the
                    // strategy type is None.
                    this.KnockPrice = this.OrderPrice = this.PriceStrategy.OrderPrice;
                }
                else if ((this.TriggerInfo != null) && (this.TriggerInfo.OrderPrice.HasValue))
                {
                    this.KnockPrice = this.OrderPrice = this.TriggerInfo.OrderPrice.Value;
                }
                if (this.QuantityStrategy.Type != QuantityStrategyType.None)
                {
                    this.KnockQty = this.OrderQty = this.QuantityStrategy.OrderQty;
                }
                else if ((this.TriggerInfo != null) && (this.TriggerInfo.OrderQty.HasValue))
                {
                    this.KnockQty = this.OrderQty = this.TriggerInfo.OrderQty.Value;
                }
                if (ParametersChanged != null)
                {
                    // Raised with null arguments.
                    ParametersChanged(this, null);
                }
            }
        }

        /// <summary>
        /// Stop runs before the sub-strategies reset, so their handlers are detached first.
        /// RealKnockQty returns to zero, and the next Execute therefore sizes the order as if
        /// nothing had filled.
        /// </summary>
        protected internal override void Reset()
        {
            base.Reset();
            this.Stop(false);
            base.Reset(this.PriceStrategy);
            base.Reset(this.QuantityStrategy);
            base.Reset(this.WithdrawStrategy);
            this.RealKnockQty = 0L;
            this.RealKnockPrice = 0.0;
            this.RealOrderQty = 0L;
            this.FinishiedTime = System.DateTime.MinValue;
        }

        internal void RaiseCanceledEvent()
        {
            if (Canceled != null)
            {
                // Listeners receive an empty TradeInfo, not the order figures.
                Canceled(this, new TradeStrategy.TradeInfoEventArgs(new TradeInfo()));
            }
        }

        protected void RaiseKnockedEvent()
        {
            if (Knocked != null)
            {
                Knocked(this, new TradeStrategy.TradeInfoEventArgs(new TradeInfo
                {
                    OrderPrice = this.OrderPrice,
                    OrderQty = this.OrderQty,
                    KnockPrice = this.RealKnockPrice,
                    KnockQty = this.RealKnockQty
                }));
            }
        }

        /// <summary>
        /// Freezes KnockQty at the real filled quantity and stamps the finish time, which also
        /// stops later OnSetParameters calls from overwriting the figures.
        /// </summary>
        internal void RaiseFinishiedEvent()
        {
            this.KnockQty = this.RealKnockQty;
            this.FinishiedTime = StrategyTradeCenter.DateTimeHelper.Now;
            if (Finishied != null)
            {
                Finishied(this, new TradeStrategy.TradeInfoEventArgs(new TradeInfo()
                {
                    FinishiedTime = this.FinishiedTime,
                    OrderPrice = this.OrderPrice,
                    OrderQty = this.OrderQty,
                    KnockPrice = this.KnockPrice,
                    KnockQty = this.RealKnockQty
                }));
            }
        }

        /// <summary>
        /// The withdraw strategy is ticked only once the parent's order has succeeded.
        /// </summary>
        public override void OnTick(int barNum)
        {
            base.OnTick(barNum);
            OrderBase order = this.TradeStrategy.Order;
            if ((order != null) && order.IsOrderSuccess)
            {
                this.WithdrawStrategy.OnTick(barNum);
            }
        }

        /// <summary>
        /// Clears the displayed fill figures and the sent quantity, but not RealKnockQty. Execute
        /// then subtracts any fills that are still recorded.
        /// </summary>
        public OrderBase Start()
        {
            this.KnockQty = 0L;
            this.KnockPrice = 0.0;
            this.RealOrderQty = 0L;
            if (this.PriceStrategy.Type != PriceStrategyType.None)
            {
                // As in OnSetParameters, a price strategy of any type other than None overrides
                // the trigger price.
                this.OrderPrice = this.PriceStrategy.OrderPrice;
            }
            else if ((this.TriggerInfo != null) && (this.TriggerInfo.OrderPrice != null))
            {
                this.OrderPrice = this.TriggerInfo.OrderPrice.Value;
            }
            if (this.QuantityStrategy.Type != QuantityStrategyType.None)
            {
                this.OrderQty = this.QuantityStrategy.OrderQty;
            }
            else if ((this.TriggerInfo != null) && (this.TriggerInfo.OrderQty.HasValue))
            {
                this.OrderQty = this.TriggerInfo.OrderQty.Value;
            }
            return this.Execute();
        }

        /// <summary>
        /// Handlers are detached before the withdraw strategy stops, so no event it raises while
        /// stopping reaches this object.
        /// </summary>
        public void Stop(bool withdraw = false)
        {
            this.WithdrawStrategy.Canceled -= new EventHandler<WithdrawStrategy.OrderInfoEventArgs>(this.WithdrawStrategy_Canceled);
            this.WithdrawStrategy.Finishied -= new EventHandler<WithdrawStrategy.OrderInfoEventArgs>(this.WithdrawStrategy_Finishied);
            this.WithdrawStrategy.Knocked -= new EventHandler<WithdrawStrategy.OrderInfoEventArgs>(this.WithdrawStrategy_Knocked);
            this.WithdrawStrategy.Stop(withdraw);
        }

        /// <summary>
        /// Fill totals come from the order report: total quantity and average price so far.
        /// </summary>
        private void WithdrawStrategy_Knocked(object sender, WithdrawStrategy.OrderInfoEventArgs e)
        {
            this.KnockQty = this.RealKnockQty = e.OII.TotalKnockQty;
            this.KnockPrice = this.RealKnockPrice = e.OII.KnockAvgPrice;
            this.RaiseKnockedEvent();
        }

        /// <summary>
        /// Once the withdraw strategy reports the order done, the fills are recorded and Execute
        /// runs again. It sends an order for any remaining trigger quantity, or raises Finishied
        /// when none is left.
        /// </summary>
        private void WithdrawStrategy_Finishied(object sender, WithdrawStrategy.OrderInfoEventArgs e)
        {
            this.KnockQty = this.RealKnockQty = this.WithdrawStrategy.OrderInfo.KnockQty;
            this.KnockPrice = this.RealKnockPrice = this.WithdrawStrategy.OrderInfo.KnockPrice;
            this.WithdrawStrategy.Stop(false);
            this.Execute();
        }

        /// <summary>
        /// Cancellation stops watching the order and forwards Canceled to listeners.
        /// </summary>
        private void WithdrawStrategy_Canceled(object sender, WithdrawStrategy.OrderInfoEventArgs e)
        {
            this.Stop(false);
            this.RaiseCanceledEvent();
        }

        [XmlElement]
        [DataMember(Order=100, EmitDefaultValue=false)]
        public QuantityStrategy QuantityStrategy
        {
            get
            {
                return this._QuantityStrategy;
            }
            set
            {
                // Null is ignored. Replacement is refused once the parent has triggered, except
                // while deserializing.
                if (value != null)
                {
                    if (!this.InDeserialzing && ((this.TradeStrategy != null) && (this.TradeStrategy.StrategyState == StrategyState.Triggered)))
                    {
                        throw new TradeStrategyException("策略已经触发执行，不能修改数量策略");
                    }
                    this._QuantityStrategy = value;
                    this._QuantityStrategy.ExecutionStrategy = this;
                    if (this.TradeStrategy != null)
                    {
                        // Parameters are recomputed only when a parent is attached, because
                        // OnSetParameters works through it.
                        this.OnSetParameters();
                    }
                    this.OnPropertyChanged("QuantityStrategy");
                }
            }
        }

        [XmlElement]
        [DataMember(Order=110, EmitDefaultValue=false)]
        public PriceStrategy PriceStrategy
        {
            get
            {
                return this._PriceStrategy;
            }
            set
            {
                if (value != null)
                {
                    if (!this.InDeserialzing && ((this.TradeStrategy != null) && (this.TradeStrategy.StrategyState == StrategyState.Triggered)))
                    {
                        throw new TradeStrategyException("策略已经触发执行，不能修改价格策略");
                    }
                    this._PriceStrategy = value;
                    this._PriceStrategy.ExecutionStrategy = this;
                    if (this.TradeStrategy != null)
                    {
                        this.OnSetParameters();
                    }
                    this.OnPropertyChanged("PriceStrategy");
                }
            }
        }

        [XmlElement]
        [DataMember(Order=120, EmitDefaultValue=false)]
        public WithdrawStrategy WithdrawStrategy
        {
            get
            {
                return this._WithdrawStrategy;
            }
            set
            {
                if (value != null)
                {
                    // The previous withdraw strategy is stopped before it is replaced, so it no
                    // longer acts on the order.
                    if (this._WithdrawStrategy != null)
                    {
                        this._WithdrawStrategy.Stop(false);
                    }
                    this._WithdrawStrategy = value;
                    this._WithdrawStrategy.ExecutionStrategy = this;
                    // If the parent has already triggered, Execute runs at once, so the new
                    // withdraw strategy gets an order to watch when that order succeeds.
                    if ((this.TradeStrategy != null) && (this.TradeStrategy.StrategyState == StrategyState.Triggered))
                    {
                        this.Execute();
                    }
                    if (this.TradeStrategy != null)
                    {
                        this.OnSetParameters();
                    }
                    this.OnPropertyChanged("WithdrawStrategy");
                }
            }
        }

        [XmlIgnore, IgnoreDataMember]
        public override List<ScriptParameter> Parameters
        {
            // The list is cleared and refilled from the price, quantity and withdraw strategies on
            // every read, so the same list object is returned with new contents each time.
            get
            {
                this._Parameters.Clear();
                this._Parameters.AddRange(this.PriceStrategy.Parameters);
                this._Parameters.AddRange(this.QuantityStrategy.Parameters);
                this._Parameters.AddRange(this.WithdrawStrategy.Parameters);
                return this._Parameters;
            }
        }

        [XmlIgnore, IgnoreDataMember]
        public StrategyTriggerInfo TriggerInfo
        {
            get
            {
                return this._TriggerInfo;
            }
            set
            {
                this._TriggerInfo = value;
                this.OnPropertyChanged("TriggerInfo");
            }
        }

        [IgnoreDataMember, XmlIgnore]
        public System.DateTime FinishiedTime
        {
            get
            {
                return this._FinishiedTime;
            }
            set
            {
                this._FinishiedTime = value;
                this.OnPropertyChanged("FinishiedTime");
            }
        }

        [XmlIgnore, IgnoreDataMember]
        public double KnockPrice
        {
            get
            {
                // Reads are rounded to three decimals while the stored value stays exact; for
                // example 10.12345 reads as 10.123. OrderPrice and RealKnockPrice do the same.
                return Math.Round(this._KnockPrice, 3);
            }
            set
            {
                this._KnockPrice = value;
                this.OnPropertyChanged("KnockPrice");
            }
        }

        [XmlIgnore, IgnoreDataMember]
        public long KnockQty
        {
            get
            {
                return this._KnockQty;
            }
            set
            {
                this._KnockQty = value;
                this.OnPropertyChanged("KnockQty");
            }
        }

        [XmlIgnore, IgnoreDataMember]
        public double OrderPrice
        {
            get
            {
                return Math.Round(this._OrderPrice, 3);
            }
            set
            {
                this._OrderPrice = value;
                this.OnPropertyChanged("OrderPrice");
            }
        }

        [IgnoreDataMember, XmlIgnore]
        public long OrderQty
        {
            get
            {
                return this._OrderQty;
            }
            set
            {
                this._OrderQty = value;
                this.OnPropertyChanged("OrderQty");
            }
        }

        [IgnoreDataMember, XmlIgnore]
        public long RealKnockQty
        {
            get
            {
                return this._RealKnockQty;
            }
            set
            {
                this._RealKnockQty = value;
                this.OnPropertyChanged("RealKnockQty");
            }
        }

        [XmlIgnore, IgnoreDataMember]
        public double RealKnockPrice
        {
            get
            {
                return Math.Round(this._RealKnockPrice, 3);
            }
            set
            {
                this._RealKnockPrice = value;
                this.OnPropertyChanged("RealKnockPrice");
            }
        }

        [IgnoreDataMember, XmlIgnore]
        public long RealOrderQty
        {
            get
            {
                return this._RealOrderQty;
            }
            set
            {
                this._RealOrderQty = value;
                this.OnPropertyChanged("RealOrderQty");
            }
        }

        [IgnoreDataMember, XmlIgnore]
        public TradeStrategy TradeStrategy { get; internal set; }
    }
}
