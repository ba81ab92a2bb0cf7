/*
 * Repeats a whole combination of strategies a set number of times and prices each child strategy
 * on every pass. OnConstruct resets the counter and builds the Count, IteratePriceType and Ticks
 * parameters, and OnSetParameters validates and stores them. Next advances the counter.
 * GetTriggerPrice prices a child from one of three bases: the latest quote, the fill held in
 * LatestTradeInfo or the child's own fixed trigger. Unlike LoopStrategy, it holds no wrapped
 * strategy and needs at least two runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Formula;
using StrategyTrade.Interfaces;

namespace StrategyTrade
{
    [DataContract]
    public class WorkflowLoopStrategy : SpecialStrategy
    {
        /// <summary>
        /// Each value is the character code of the first letter of the matching parameter option;
        /// here 'K' means the fill price.
        /// </summary>
        public enum IterateType
        {
            NewPrice = 78/*'N'*/,
            KnockPrice = 75/*'K'*/,
            FixPrice = 70/*'F'*/
        }

        private int _Count;
        private IterateType _IteratePriceType;
        private int _Ticks;

        #region 属性
        /// <summary>
        /// 参数列表
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public override List<ScriptParameter> Parameters
        {
            get
            {
                return _Parameters;
            }
        }

        /// <summary>
        /// 循环次数
        /// </summary>
        [XmlAttribute]
        [DataMember(EmitDefaultValue = false, Order = 210)]
        public int Count
        {
            get { return _Count; }
            set
            {
                _Count = value;
                OnPropertyChanged("Count");
            }
        }
        /// <summary>
        /// 迭代价格基础
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 220)]
        [XmlAttribute]
        public IterateType IteratePriceType
        {
            get { return _IteratePriceType; }
            set
            {
                _IteratePriceType = value;
                OnPropertyChanged("IteratePriceType");
            }
        }
        /// <summary>
        /// 价差
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 230)]
        [XmlAttribute]
        public int Ticks
        {
            get { return _Ticks; }
            set
            {
                _Ticks = value;
                OnPropertyChanged("Ticks");
            }
        }

        [XmlIgnore]
        [IgnoreDataMember]
        public TradeInfo LatestTradeInfo { get; internal set; }

        [IgnoreDataMember]
        public bool IsLoopable
        {
            // Tests whether runs remain without advancing the counter, unlike Next.
            get { return Count > iterator; }
        }
        /// <summary>
        /// 迭代器
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        private int iterator = 1;
        #endregion

        #region 构造函数
        public WorkflowLoopStrategy()
        {
            Name = "组合循环";
            IteratePriceType = IterateType.NewPrice;
        }
        #endregion

        #region 虚方法
        /// <summary>
        /// 构造执行是初始化
        /// </summary>
        protected override internal void OnConstruct()
        {
            base.OnConstruct();
            iterator = 1;
            // Replaces the parameters with defaults: two runs, the latest price as the base, and 0
            // ticks.
            _Parameters = new List<ScriptParameter>() 
                { 
                    new ScriptParameter("Count", "执行次数", ScriptParameterType.NUMBER, 2d, null,"循环执行策略的次数"),
                    new ScriptParameter("IteratePriceType", "迭代价格", ScriptParameterType.LIST, "N", new List<object>(){"N-最新价", "K-成交价", "F-固定价"},"循环执行时每次执行的价格基础"),
                    new ScriptParameter("Ticks", "价差", ScriptParameterType.NUMBER, 0,null,"触发价格 = 迭代价格 + 价差 * 最小单位") 
                };
        }


        public override void OnSetParameters()
        {
            base.OnSetParameters();
            var count = (int)Math.Round(this.GetParameterValue("Count", 0.0));
            // A value that rounds to 1 or less, or to more than 5000, throws.
            if (count > 1 && count <= 5000)
            {
                Count = count;
            }
            else
            {
                throw new TradeStrategyException("循环执行策略的次数应该设置为2-5000次之间");
            }
            Ticks = (int)Math.Round(this.GetParameterValue("Ticks", 0.0));
            var iterateType = this.GetParameterValue<string>("IteratePriceType", null);
            // The first character of the chosen option picks the type; for example, "F-固定价" gives
            // 'F', FixPrice.
            IteratePriceType = (IterateType)iterateType[0];

        }
        public bool Next()
        {
            // Returns the comparison before incrementing: with Count 2, the first call returns
            // true and the second returns false.
            return Count > iterator++;
        }

        /// <summary>
        /// 计算下一个子策略的触发价格
        /// </summary>
        /// <returns></returns>
        public double GetTriggerPrice(TradeStrategy ts)
        {
            if (ts == null)
            {
                return Double.NaN;
            }
            var symbol = StrategyTradeCenter.Quotation.GetSymbol(LatestTradeInfo.StkId);
            // An unknown symbol, like a null child, yields NaN instead of a price.
            if (symbol == null)
            {
                return Double.NaN;
            }
            double triggerPrice = Double.NaN;
            switch (IteratePriceType)
            {
                case IterateType.NewPrice:
                    // The child's IntervalTicks adds to the loop Ticks: a last price of 5.00, unit
                    // 0.01, Ticks 2 and IntervalTicks 3 give 5.05.
                    triggerPrice = symbol.KnockPrice + symbol.OrderPriceUnit * (Ticks + ts.IntervalTicks);
                    break;
                case IterateType.KnockPrice:
                    triggerPrice = LatestTradeInfo.KnockPrice + symbol.OrderPriceUnit * (Ticks + ts.IntervalTicks);
                    break;
                case IterateType.FixPrice:
                    // The fixed base ignores IntervalTicks and shifts the child's own trigger: a
                    // trigger of 20, unit 0.05 and Ticks 2 give 20.1.
                    triggerPrice = ts.TriggerPrice + symbol.OrderPriceUnit * Ticks;
                    break;
            }
            return Math.Round(triggerPrice, symbol.Decimal);
        }


        protected override internal void Reset()
        {
            // The counter returns to 1 before the base reset.
            iterator = 1;
            base.Reset();
        }

        public override object Clone()
        {
            var strategy = base.Clone() as WorkflowLoopStrategy;
            strategy._Parameters.AddRange(_Parameters.Select(x => x.Clone() as ScriptParameter));
            strategy.IteratePriceType = IteratePriceType;
            strategy.Ticks = Ticks;
            strategy.Count = Count;
            strategy.iterator = iterator;
            // The copy starts without a fill, so it needs a new LatestTradeInfo before
            // GetTriggerPrice is called.
            strategy.LatestTradeInfo = null;
            return strategy;
        }
        #endregion
    }
}
