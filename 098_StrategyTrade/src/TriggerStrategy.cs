/*
 * A single trigger-condition step owned by a TradeStrategy, which watches bar data and raises
 * Triggered once its condition is met. Its Type chooses the condition: a fixed price, a price
 * trailing up or down by a number of ticks, or an offset from the previous strategy's fill price.
 * Settings arrive as ScriptParameters and are copied into TriggerPrice and Ticks by
 * OnSetParameters, which then derives the expected price snapped to the symbol's price unit.
 * OnTick compares each bar with that expected price; for the float types it may first move it.
 * After firing, IsTriggered blocks further checks until Initialize or Reset clears it.
 */
using Formula;
using StrategyTrade.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using StrategyTrade;
using System.Xml.Serialization;


namespace StrategyTrade {
    #region 预触发价
    [DataContract]
    public class TriggerStrategy : DetailStrategyBase {

        /// <summary>
        /// Type saved by ConvertToFixPriceType so RestorePriceType can switch back; null means no
        /// conversion is pending.
        /// </summary>
        private TriggerStrategyType? _OldType;

        /// <summary>
        /// 触发价格类型
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 100)]
        [XmlAttribute]
        public TriggerStrategyType Type {
            get { return _Type; }
            // Besides storing the type, the setter rewrites Name to the matching display label; a
            // value not listed leaves Name as it was. It does not recompute the expected price.
            set {
                _Type = value;
                switch (_Type) {
                    case TriggerStrategyType.FixPrice:
                        this.Name = "固定价格";
                        break;
                    case TriggerStrategyType.FloatDownPrice:
                        this.Name = "向下浮动";
                        break;
                    case TriggerStrategyType.FloatUpPrice:
                        this.Name = "向上浮动";
                        break;
                    case TriggerStrategyType.KnockPrice:
                        this.Name = "成交价格";
                        break;
                    case TriggerStrategyType.Script:
                        this.Name = "脚本";
                        break;
                    case TriggerStrategyType.Timer:
                        this.Name = "定时";
                        break;
                }
                this.OnPropertyChanged("Type");
            }
        }

        [IgnoreDataMember]
        [XmlIgnore]
        public override List<ScriptParameter> Parameters {
            // Returns only the parameters the current Type reads, as a new list built on every
            // read; Script and unlisted types get an empty list.
            get {
                switch (Type) {
                    case TriggerStrategyType.FixPrice:
                        return this._Parameters.Where(x => x.Name == "TriggerPrice").ToList();
                    case TriggerStrategyType.FloatUpPrice:
                        return this._Parameters.Where(x => x.Name == "TriggerPrice" || x.Name == "FloatTicks").ToList();
                    case TriggerStrategyType.FloatDownPrice:
                        return this._Parameters.Where(x => x.Name == "TriggerPrice" || x.Name == "FloatTicks").ToList();
                    case TriggerStrategyType.KnockPrice:
                        return this._Parameters.Where(x => x.Name == "KnockTicks").ToList();
                    case TriggerStrategyType.Timer:
                        return this._Parameters.Where(x => x.Name == "StartTime" || x.Name == "EndTime" || x.Name == "Interval").ToList();
                    default:
                        break;
                }
                return new List<ScriptParameter>();
            }
        }
        
        TriggerStrategyType _Type;

        double _ExpectPrice;

        /// <summary>
        /// 预期价格
        /// </summary>
        [XmlAttribute]
        [DataMember(EmitDefaultValue = false, Order=110)]
        public double ExpectPrice {
            // Rounded to three decimals on read; the backing field keeps the full value.
            get { return Math.Round(_ExpectPrice, 3); }
            set {
                
                // Ignored for KnockPrice and Script, whose expected price is derived from the
                // previous strategy's fill. For the accepted types it keeps the expected price,
                // TriggerPrice and the TriggerPrice parameter equal.
                if (this.Type == TriggerStrategyType.FixPrice
                    || this.Type == TriggerStrategyType.FloatDownPrice 
                    || this.Type == TriggerStrategyType.FloatUpPrice
                    || this.Type == TriggerStrategyType.Timer) {
                    _ExpectPrice = value;
                    this.TriggerPrice = value;
                    this.SetParameterValue("TriggerPrice", value);
                    this.OnPropertyChanged("ExpectPrice");
                }
            }
        }

        
        double _TriggerPrice;

        [XmlAttribute]
        [DataMember(EmitDefaultValue = false, Order = 120)]
        public virtual double TriggerPrice {
            get { return Math.Round(_TriggerPrice, 3) ; }

            set {
                // A negative price throws before anything is stored, so the old value stays.
                if (value < 0)
                    throw new TradeStrategyException("触发价格不能小于零");
                // The owner recomputes its interval ticks only on a real change, but the
                // property-changed notice is raised every time.
                if (_TriggerPrice != value) {
                    _TriggerPrice = value;
                    if(this.TradeStrategy!=null)
                        TradeStrategy.CalcIntervalTicks();
                }
                    
                this.OnPropertyChanged("TriggerPrice");
            }
        }

        int _Ticks;
        /// <summary>
        /// 浮动跳数
        /// </summary>
        [XmlAttribute]
        [DataMember(EmitDefaultValue = false, Order = 130)] 
        public int Ticks {
            get { return _Ticks; }
            // Each assignment recomputes the expected price; for KnockPrice the ticks become the
            // offset from the previous fill, while the float types use Ticks only inside OnTick.
            set {
                _Ticks = value;
                CalcExpectPrice();
                this.OnPropertyChanged("Ticks");
            }
        }

        bool _IsGreaterThan;

        /// <summary>
        /// 对比模式
        /// </summary>
        [XmlAttribute]
        [DataMember(EmitDefaultValue = false, Order = 140)]
        public bool IsGreaterThan {
            get { return _IsGreaterThan; }
            set {
                _IsGreaterThan = value;
                this.OnPropertyChanged("IsGreaterThan");
            }
        }

        /// <summary>
        /// Once true, OnTick returns at once; only Initialize, Reset or a direct set clears it.
        /// </summary>
        bool _IsTriggered;

        [IgnoreDataMember]
        [XmlIgnore]
        public bool IsTriggered{
            get { return _IsTriggered; }
            set {
                _IsTriggered = value;
                this.OnPropertyChanged("IsTriggered");
            }
        }

        DateTime _TriggeredTime;

        [XmlIgnore]
        [IgnoreDataMember]
        public DateTime TriggeredTime{
            get { return _TriggeredTime; }
            set {
                _TriggeredTime = value;
                this.OnPropertyChanged("TriggeredTime");}
        }

        /// <summary>
        /// 所有者
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public TradeStrategy TradeStrategy {
            get;
            // Owning strategy, set within the assembly; while it is null, symbol lookups, tick
            // checks and interval recalculation are skipped.
            internal set;
        }

        public event EventHandler ExpectPriceChanged;
        public event EventHandler<TriggerEventArgs> Triggered;

        public TriggerStrategy() {
            this.IsTriggered = false;
        }

        protected internal override void OnConstruct() {
            base.OnConstruct();
            // The parameter names here must match the strings used by Parameters, OnSetParameters,
            // ExpectPrice and OnTick, or lookups fall back to their defaults.
            this._Parameters = new List<ScriptParameter>() {
                 new ScriptParameter("TriggerPrice", "触发价格", ScriptParameterType.NUMBER, 0.0) 
                ,new ScriptParameter("FloatTicks", "浮动价差", ScriptParameterType.NUMBER, 10.0)
                ,new ScriptParameter("KnockTicks", "成交价格价差", ScriptParameterType.NUMBER, 10.0, null,
                        "触发价格 = 前一个策略成交价格 + 【成交价格价差】* 最小单位")
                ,new ScriptParameter("StartTime", "起始时间", ScriptParameterType.TIMEHHMM, "09:30")
                ,new ScriptParameter("EndTime", "结束时间", ScriptParameterType.TIMEHHMM, "15:30")
                ,new ScriptParameter("Interval", "时间间隔", ScriptParameterType.NUMBER, "30", null,
                    "单位：秒")
            };
        }

        /// <summary>
        /// Reads the backing field first so the change test at the end sees the raw value before
        /// any rounding or snapping.
        /// </summary>
        public override void OnSetParameters() {
            var oldTriggerPrice = this._TriggerPrice;

            switch (this.Type) {
                case TriggerStrategyType.FixPrice:
                    this.TriggerPrice = this.GetParameterValue("TriggerPrice", 0.0);
                    break;
                case TriggerStrategyType.FloatUpPrice:
                case TriggerStrategyType.FloatDownPrice:
                    this.TriggerPrice = this.GetParameterValue("TriggerPrice", 0.0);
                    // The tick count is rounded to an integer; Math.Round uses banker's rounding,
                    // so 2.5 becomes 2 and 3.5 becomes 4.
                    this.Ticks = (int)Math.Round(this.GetParameterValue("FloatTicks", 0.0));
                    break;
                case TriggerStrategyType.KnockPrice:
                    // Setting Ticks runs CalcExpectPrice, which pulls TriggerPrice from the
                    // previous strategy's fill.
                    this.Ticks = (int)Math.Round(this.GetParameterValue("KnockTicks", 0.0));
                    break;
                case TriggerStrategyType.Timer:
                    this.TriggerPrice = this.GetParameterValue("TriggerPrice", 0.0);
                    break;
                default:
                    break;
            }

            var symbol = TradeStrategy == null ? null : StrategyTradeCenter.Quotation.GetSymbol(TradeStrategy.StkID);
            if (symbol != null) {
                // Snaps the price to a whole multiple of the order unit, then to the symbol's
                // decimals: 10.037 with unit 0.01 gives 1003.7, rounded to 1004, giving 10.04.
                TriggerPrice = Math.Round(Math.Round(TriggerPrice / symbol.OrderPriceUnit) * symbol.OrderPriceUnit, symbol.Decimal);
                this.SetParameterValue("TriggerPrice", TriggerPrice);
            }

            // Run after snapping so the expected price starts from the snapped trigger price.
            this.CalcExpectPrice();

            if (oldTriggerPrice != this._TriggerPrice && this.TradeStrategy != null) {
                // Reached only when the price changed and the step is attached to a strategy.
                this.TradeStrategy.CalcIntervalTicks();
            }
        }

        /// <summary>
        /// Clears the trigger and recomputes the expected price; for KnockPrice this picks up the
        /// previous strategy's current fill.
        /// </summary>
        public virtual void Initialize() {
            this.IsTriggered = false;
            CalcExpectPrice();
        }

        /// <summary>
        /// Parameters are cloned one by one so the copy can be edited apart from the original. Type
        /// is set before TriggerPrice and Ticks because the Ticks setter's CalcExpectPrice depends
        /// on it.
        /// </summary>
        public override object Clone() {
            var result = base.Clone() as TriggerStrategy;
            result._Parameters = new List<ScriptParameter>();
            result._Parameters.AddRange(_Parameters.Select(x=>x.Clone() as ScriptParameter));
            result.Type = Type;
            result.TriggerPrice = TriggerPrice;
            result.Ticks = Ticks;
            return result;
        }

        protected internal override DetailStrategyBase GetParent() {
            return this.TradeStrategy;
        }

        protected internal override void Reset() {
            base.Reset();
            this.IsTriggered = false;
            // DateTime.MinValue marks that the step has not fired.
            this.TriggeredTime = DateTime.MinValue;
        }

        /// <summary>
        /// 将成交价格策略转化为固定价格策略
        /// </summary>
        public virtual void ConvertToFixPriceType() {
            // Saved for every type, so a later RestorePriceType on a non-knock step reassigns the
            // same type.
            this._OldType = Type;
            switch (Type) {
                case TriggerStrategyType.KnockPrice:
                    Type = TriggerStrategyType.FixPrice;
                    // Reassigns the current expected price now that the type is FixPrice, so the
                    // setter accepts it and pins TriggerPrice and its parameter to the
                    // knock-derived value.
                    ExpectPrice = this.ExpectPrice;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 恢复策略原类型
        /// </summary>
        public virtual void RestorePriceType() {
            if (this._OldType != null) {
                this.Type = this._OldType.Value;
                // For KnockPrice the setter ignores this, so the value pinned during conversion
                // stays until something recomputes it.
                this.ExpectPrice = this.ExpectPrice;
            }
            this._OldType = null;
        }

        public override void OnTick(int barNum) {
            try {

                if (IsTriggered
                    || this.TradeStrategy == null 
                    || this.TradeStrategy.DataContext == null
                    || this.TradeStrategy.DataContext.DataSource == null)
                    return;
                var bars = this.TradeStrategy.DataContext.DataSource;

                // A negative index counts from the end: -1 with 100 bars selects bar 99.
                if (barNum < 0)
                    barNum = bars.Count + barNum;

                var lineData = bars[barNum];
                var symbol = StrategyTradeCenter.Quotation.GetSymbol(this.TradeStrategy.StkID);

                switch (Type) {
                    case TriggerStrategyType.FixPrice:
                    case TriggerStrategyType.KnockPrice:
                        
                        // Fixed and knock prices fire on the close crossing the expected price in
                        // the direction IsGreaterThan gives; Timer and Script are not checked
                        // here.
                        if (IsGreaterThan && lineData.Close >= ExpectPrice)
                            RaiseTriggerEvent(barNum, new StrategyTriggerInfo { TriggerPrice = this.ExpectPrice });
                        else if (!IsGreaterThan && lineData.Close <= ExpectPrice)
                            RaiseTriggerEvent(barNum, new StrategyTriggerInfo { TriggerPrice = this.ExpectPrice });
                        break;
                    case TriggerStrategyType.FloatUpPrice:
                        if (symbol != null) {
                            // Trailing upward: a close more than Ticks units above the expected
                            // price drags it up to close minus Ticks units. With expected 10.00, 5
                            // ticks and unit 0.01, a close of 10.08 exceeds 10.05 and sets it to
                            // 10.03. The field is written directly, so TriggerPrice is unchanged
                            // and the owner is told through RaiseTriggerPriceChanged.
                            if (lineData.Close > ExpectPrice + this.Ticks * symbol.OrderPriceUnit) {
                                _ExpectPrice = lineData.Close - this.Ticks * symbol.OrderPriceUnit;
                                this.SetParameterValue("TriggerPrice", this._ExpectPrice);
                                this.TradeStrategy.RaiseTriggerPriceChanged();
                            } else if (lineData.Close <= ExpectPrice) {
                                // Fires on a pullback to the expected price only if the previous
                                // or current high was above it; Math.Max makes the first bar
                                // compare with itself.
                                var prevBar = bars[Math.Max(0, barNum - 1)];
                                if (prevBar.High > ExpectPrice || lineData.High > ExpectPrice) {
                                    RaiseTriggerEvent(barNum, new StrategyTriggerInfo() { TriggerPrice = this.ExpectPrice });
                                }
                            }
                        }
                        break;
                    case TriggerStrategyType.FloatDownPrice:
                        if (symbol != null) {
                            // Mirror of the upward case: with expected 10.00, 5 ticks and unit
                            // 0.01, a close of 9.92 falls below 9.95 and moves the expected price
                            // to 9.97.
                            if (lineData.Close < ExpectPrice - this.Ticks * symbol.OrderPriceUnit) {
                                _ExpectPrice = lineData.Close + this.Ticks * symbol.OrderPriceUnit;
                                this.SetParameterValue("TriggerPrice", this._ExpectPrice);

                                this.TradeStrategy.RaiseTriggerPriceChanged();
                            } else if (lineData.Close >= ExpectPrice) {
                                var prevBar = bars[Math.Max(0, barNum - 1)];
                                if (prevBar.Low < ExpectPrice || lineData.Low < ExpectPrice) {
                                    RaiseTriggerEvent(barNum, new StrategyTriggerInfo() { TriggerPrice = this.ExpectPrice });
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex) {
                // Any failure is logged with the strategy name and rethrown to the caller.
                TradeStrategy.DataContext.LogHelper.LogErrMsg(ex,"策略[{0}]处理逐笔信息发生异常，原因：{1}", TradeStrategy.Name, ex.Message);
                Trace.WriteLine(string.Format("策略[{0}]处理逐笔信息发生异常，原因：{1}", TradeStrategy.Name, ex.Message));
                throw ex;
            }
        }

        /// <summary>
        /// 计算预期触发价格
        /// </summary>
        private void CalcExpectPrice() {
            var symbol = TradeStrategy == null ? null : StrategyTradeCenter.Quotation.GetSymbol(TradeStrategy.StkID);

            switch (this.Type) {
                case TriggerStrategyType.FixPrice:
                    this._ExpectPrice = this.TriggerPrice;
                    break;
                case TriggerStrategyType.FloatUpPrice:
                case TriggerStrategyType.FloatDownPrice:
                    this._ExpectPrice = this.TriggerPrice;
                    break;
                case TriggerStrategyType.KnockPrice:
                    // Without an owner or a previous strategy, the expected price keeps its old
                    // value. Otherwise it is the fill plus Ticks units: a fill of 10.00 with 10
                    // ticks and unit 0.01 gives 10.10.
                    if (this.TradeStrategy != null && this.TradeStrategy.PrevStrategy != null) {
                        this.TriggerPrice = this.TradeStrategy.PrevStrategy.TradeInfo.KnockPrice;
                        if (symbol != null) {
                            this._ExpectPrice = this.TradeStrategy.PrevStrategy.TradeInfo.KnockPrice + this._Ticks * symbol.OrderPriceUnit;
                        }
                    }
                    break;
                default:
                    break;
            }
            if (symbol != null) {
                // Same tick snapping as in OnSetParameters, applied to every type when the symbol
                // is known.
                this._ExpectPrice = Math.Round(Math.Round(this._ExpectPrice / symbol.OrderPriceUnit) * symbol.OrderPriceUnit, symbol.Decimal);
            }

            // Raises only the property-changed notice; the ExpectPriceChanged event is separate.
            this.OnPropertyChanged("ExpectPrice");
        }

        /// <summary>
        /// 触发预期价格改变事件
        /// </summary>
        protected void RaiseExpectPriceChanged() {
            // Invokes subscribers with empty arguments; nothing happens with no subscribers.
            if (this.ExpectPriceChanged != null)
                this.ExpectPriceChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// 触发触发价
        /// </summary>
        /// <param name="info"></param>
        protected void RaiseTriggerEvent(int barNum, StrategyTriggerInfo info) {
            // The time comes from the trade center's clock. IsTriggered is set before handlers
            // run, so later ticks are ignored even while a handler is still working.
            this.TriggeredTime = StrategyTradeCenter.DateTimeHelper.Now;
            this.IsTriggered = true;
            info.TriggeredTime = this.TriggeredTime;
            info.BarNum = barNum;
            if (this.Triggered != null) {
                this.Triggered(this, new TriggerEventArgs(info));
            }
        }

    }

    /// <summary>
    /// Carries the trigger details, including fire time and bar index, to Triggered subscribers.
    /// </summary>
    public class TriggerEventArgs : EventArgs { 
            
        /// <summary>
        /// Set once in the constructor and read-only outside this class.
        /// </summary>
        public StrategyTriggerInfo Info { get; private set; }
        public TriggerEventArgs(StrategyTriggerInfo info) {
            this.Info = info;
        }
    }

    #endregion
}
