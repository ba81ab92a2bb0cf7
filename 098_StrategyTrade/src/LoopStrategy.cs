/*
 * Repeats a wrapped trade strategy a set number of times and computes the trigger price for each
 * repeat. OnConstruct resets the counter and builds the Count, IteratePriceType and Ticks
 * parameters. OnSetParameters validates these parameters and copies them into properties. Next
 * advances the counter between runs, and GetTriggerPrice prices the next run from one of three
 * bases: the latest quote, the wrapped strategy's fill or the previous strategy's fill. Reset and
 * OnConstruct both return the counter to 1.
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
    public class LoopStrategy : SpecialStrategy
    {
        #region 属性
        [XmlIgnore]
        [DataMember(EmitDefaultValue = false, Order = 210)]
        public TradeStrategy TradeStrategy { get; protected set; }
        /// <summary>
        /// 参数列表
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public override List<ScriptParameter> Parameters
        {
            get { return _Parameters; }
        }
        /// <summary>
        /// 循环次数
        /// </summary>
        [XmlAttribute]
        [DataMember(EmitDefaultValue = false, Order = 220)]
        public int Count
        {
            set
            {
                _Count = value;
                OnPropertyChanged("Count");
            }
            get { return _Count; }
        }
        /// <summary>
        /// 迭代价格基础
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 230)]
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
        [DataMember(EmitDefaultValue = false, Order = 240)]
        [XmlAttribute]
        public int Ticks
        {
            set
            {
                _Ticks = value;
                OnPropertyChanged("Ticks");
            }
            get { return _Ticks; }
        }
        [IgnoreDataMember]
        public bool IsLoopable
        {
            // Checks whether runs remain without advancing the counter, unlike Next.
            get { return Count > iterator; }
        }
        /// <summary>
        /// 迭代器
        /// </summary>
        [IgnoreDataMember]
        [XmlIgnore]
        private int iterator = 1;
        #endregion

        #region 构造函数
        public LoopStrategy(TradeStrategy ts)
        {
            Name = "循环";
            IteratePriceType = IterateType.NewPrice;
            // The wrapped strategy supplies the symbol, the fill and the previous strategy that
            // GetTriggerPrice and OnSetParameters read.
            TradeStrategy = ts;
        } 
        #endregion

        #region 重载方法
        /// <summary>
        /// 构造执行是初始化
        /// </summary>
        protected override internal void OnConstruct()
        {
            base.OnConstruct();
            iterator = 1;
            // Replaces any existing parameters with defaults: two runs, the latest price as the
            // base, and 10 ticks.
            _Parameters = new List<ScriptParameter>()
                               {
                                   new ScriptParameter("Count", "执行次数", ScriptParameterType.NUMBER, 2d, null, "循环执行策略的次数"),
                                   new ScriptParameter("IteratePriceType", "迭代价格",ScriptParameterType.LIST,"N", new List<object>(){"N-最新价","L-成交价","K-最近成交价"}, "循环执行时每次执行的价格基础"),
                                   new ScriptParameter("Ticks", "价差", ScriptParameterType.NUMBER, 10d, null, "触发价格 = 迭代价格 + 价差 * 最小单位")
                               };
        }


        /// <summary>
        /// 复制一份至原型上
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            LoopStrategy strategy = base.Clone() as LoopStrategy;
            // Adds a separate copy of each parameter to the clone's list.
            strategy._Parameters.AddRange(_Parameters.Select(x => x.Clone() as ScriptParameter));
            strategy.IteratePriceType = IteratePriceType;
            strategy.Ticks = Ticks;
            strategy.Count = Count;
            // The counter is carried over, so a clone made mid-loop continues from the same run.
            strategy.iterator = iterator;
            return strategy;
        }
        protected override internal void Reset()
        {
            iterator = 1;
            base.Reset();
        }
        /// <summary>
        /// 设置参数
        /// </summary>
        public override void OnSetParameters()
        {
            base.OnSetParameters();
            var count = (int)Math.Round(this.GetParameterValue("Count", 0.0));
            // Accepts 1 to 5000 runs after rounding; for example, 2.6 becomes 3, while 0 or 5001
            // throws.
            if (count > 0 && count <= 5000)
            {
                Count = count;
            }
            else
            {
                throw new TradeStrategyException("循环执行策略的次数应该设置为1-5000次之间");
            }
            Ticks = (int)Math.Round(this.GetParameterValue("Ticks", 0.0));
            var iterateType = this.GetParameterValue<string>("IteratePriceType", null);
            // The value must be a non-empty string whose first character picks the type; for
            // example, "N-最新价" gives 'N', which is 78, NewPrice.
            IteratePriceType = (IterateType)iterateType[0];
            // The 'L' base reads the previous strategy's fill, so the wrapped strategy must follow
            // another one.
            if (IteratePriceType == IterateType.KnockPrice && TradeStrategy.PrevStrategy == null)
            {
                throw new TradeStrategyException("必须在组合策略中才能使用成交价格的迭代方式");
            }
        }
        /// <summary>
        /// 判断是否循环,如果是计数+1
        /// </summary>
        public bool Next()
        {
            // Compares before incrementing: with Count 3 it returns true, true, then false, so the
            // strategy runs Count times including the first run.
            return Count > iterator++;
        }


        /// <summary>
        /// 计算下一个触发价格
        /// 触发价格 = 迭代价格 + 价差 * 最小单位
        /// </summary>
        /// <returns></returns>
        public double GetTriggerPrice()
        {
            var triggerPrice = double.NaN;
            var symbol = StrategyTradeCenter.Quotation.GetSymbol(TradeStrategy.StkID);
            switch (IteratePriceType)
            {
                case IterateType.NewPrice:
                    // Example: a last price of 10.00, OrderPriceUnit 0.01 and Ticks 10 give 10.10,
                    // which is then rounded to the symbol's decimal places.
                    triggerPrice = symbol.KnockPrice + symbol.OrderPriceUnit * Ticks;
                    break;
                case IterateType.LastestKnockPrice:
                    triggerPrice = TradeStrategy.TradeInfo.KnockPrice + symbol.OrderPriceUnit * Ticks;
                    break;
                case IterateType.KnockPrice:
                    triggerPrice = TradeStrategy.PrevStrategy.TradeInfo.KnockPrice + symbol.OrderPriceUnit * Ticks;
                    break;
            }
            // A type outside the three cases leaves the price as NaN, and rounding keeps it NaN.
            return Math.Round(triggerPrice, symbol.Decimal);
        }


        #endregion

        #region 字段

        private int _Count;
        private IterateType _IteratePriceType;
        private int _Ticks;

        public enum IterateType
        {
            NewPrice = 78/*'N'*/,
            KnockPrice = 76/*'L'*/,
            LastestKnockPrice = 75/*'K'*/

        }
        #endregion



    }
}
