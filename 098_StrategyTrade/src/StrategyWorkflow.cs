/*
 * Extends Workflow with a history of trades made across repeated runs and an optional
 * WorkflowLoopStrategy that decides whether to loop and can change trigger prices on each pass.
 * AddHisTradeInfo records trades and hands the newest to the loop strategy. OnEndLoop appends a
 * null after each pass, so the history reads as trades split by pass markers. When a loop strategy
 * is set, IsLoopable defers to it and the base loop counter is not advanced. OnStart advances the
 * strategy on repeat passes and pushes its trigger prices into each StrategyActivity. Reset clears
 * the history and the loop strategy before the base reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using StrategyTrade.Interfaces;

namespace StrategyTrade
{
    /// <summary>
    /// 策略类工作流
    /// </summary>
    [DataContract]
    public sealed class StrategyWorkflow : Workflow
    {
        /// <summary>
        /// Run-time history only; it is left out of serialization and rebuilt in OnDeserialized.
        /// </summary>
        List<TradeInfo> _HisTradeInfos = new List<TradeInfo>();

        #region 属性

        /// <summary>
        /// 策略过程中的历史成交记录
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public List<TradeInfo> HisTradeInfos
        {
            get { return _HisTradeInfos; }
            private set { _HisTradeInfos = value; }
        }

        WorkflowLoopStrategy _LoopStrategy;
        /// <summary>
        /// 工作流多次执行情况下循环器
        /// </summary>
        [XmlIgnore]
        [DataMember(EmitDefaultValue = false, Order = 110)]
        public WorkflowLoopStrategy LoopStrategy
        {
            get { return _LoopStrategy; }
            set
            {
                _LoopStrategy = value;
            }
        }

        /// <summary>
        /// 指示是否可以继续跑循环
        /// </summary>
        [IgnoreDataMember]
        [XmlIgnore]
        public override bool IsLoopable
        {
            get
            {
                // With no loop strategy, the count-based rule of Workflow decides.
                if (this.LoopStrategy == null)
                    return base.IsLoopable;

                if (Root == null) return false;
                // An empty root sequence never loops, whatever the loop strategy reports.
                if (Root is Sequence && (Root as Sequence).Activities.Count == 0)
                {
                    return false;
                }

                return this.LoopStrategy.IsLoopable;
            }
        }
        #endregion

        #region 重载方法

        ///<inheritdoc/>
        ///万能构造方式
        public StrategyWorkflow() { }

        /// <summary>
        /// 初始化类型
        /// </summary>
        public StrategyWorkflow(Activity rootActivity)
            : base(rootActivity)
        { }
        #endregion

        protected override void OnDeserialized(StreamingContext context)
        {
            base.OnDeserialized(context);
            // Deserialization runs no field initializers, and this member is not part of the
            // contract, so without this line the list would be null.
            HisTradeInfos = new List<TradeInfo>();
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Only repeat passes get new trigger prices, because IsInLoopProcess is false on the
            // first run; Workflow_DoWork clears it again after OnStart returns.
            if (this.IsInLoopProcess && this.LoopStrategy != null)
            {
                // When Next returns false, no trigger price changes, but the pass still runs.
                if (this.LoopStrategy.Next())
                {
                    // 要对所有的StrategyActivity都起作用
                    foreach (StrategyActivity strategyActivity in Root.GetNextChildActivity<StrategyActivity>())
                    {
                        double triggerPrice = this.LoopStrategy.GetTriggerPrice(strategyActivity.Strategy);
                        // A NaN or non-positive price keeps the current trigger: 0 or NaN changes
                        // nothing, while 12.5 sets the trigger and reapplies parameters through
                        // OnSetParameters.
                        if(double.IsNaN(triggerPrice) == false &&  triggerPrice > 0)
                        {
                            strategyActivity.Strategy.TriggerPrice = triggerPrice;
                            strategyActivity.Strategy.OnSetParameters();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 为该工作流添加一次成交成功记录
        /// </summary>
        /// <param name="info">成交记录</param>
        public void AddHisTradeInfo(TradeInfo info)
        {
            // Null entries and entries already in the list are dropped, so the null markers come
            // only from OnEndLoop.
            if (info == null || HisTradeInfos.Contains(info))
                return;

            HisTradeInfos.Add(info);
            if (this.LoopStrategy != null)
            {
                // The loop strategy always sees the entry just added.
                this.LoopStrategy.LatestTradeInfo = HisTradeInfos[HisTradeInfos.Count - 1];
            }
        }

        ///<inheritdoc/>加入一条空的None的记录
        protected override void OnEndLoop()
        {
            // With no LoopStrategy set, the base advances the loop count/iterator so that
            // IsLoopable can turn false.
            HisTradeInfos.Add(null);
            // With a loop strategy, the iterator is not advanced, so looping ends only when
            // LoopStrategy.IsLoopable turns false.
            if (this.LoopStrategy == null)
                base.OnEndLoop();
        }

        ///<inheritdoc/>
        public override void Reset()
        {
            // 清空成交历史
            HisTradeInfos.Clear();
            // The loop strategy is reset along with the history, so the next Start begins its
            // sequence from the start.
            if (this.LoopStrategy != null)
            {
                // 重置循环策略
                this.LoopStrategy.Reset();
            }
            // Runs last, so the base sets Initialized, zeroes the iterator and rebuilds the worker
            // after this class's state is cleared.
            base.Reset();
        }
    }
}
