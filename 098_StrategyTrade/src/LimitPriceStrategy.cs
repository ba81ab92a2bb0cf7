/*
 * Defines a price-triggered order and four variants with a fixed side, which the combo strategies
 * use as legs. The base class reads the buy/sell flag from its parameters and decides whether the
 * trigger fires above or below the price, unless IsGreaterThan is set. Each variant removes the
 * BSFlag parameter and, after the base class has run, forces its own comparison direction. The
 * KnownType list lets data-contract serialization read and write these variants wherever a
 * LimitPriceStrategy is declared.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using StrategyTrade.Interfaces;
namespace StrategyTrade
{
    /// <summary>
    /// 限价策略
    /// </summary>
    [DataContract]
    [KnownType(typeof(StopBenefitStrategy))]
    [KnownType(typeof(HighSellStrategy))]
    [KnownType(typeof(LowBuyStrategy))]
    [KnownType(typeof(ChaseBuyStrategy))]
    [KnownType(typeof(MoveBuyStrategy))]
    [KnownType(typeof(StopLossStrategy))]
    [KnownType(typeof(ChaseSellStrategy))]
    [KnownType(typeof(MoveSellStrategy))]
    public class LimitPriceStrategy : TradeStrategy
    {
        #region 属性

        /// <summary>
        /// 是否大于触发价格
        /// </summary>
        [XmlElement]
        [DataMember(EmitDefaultValue = false, Order = 500)]
        public bool? IsGreaterThan { get; set; }
        #endregion

        #region 构造函数
        /// <summary>
        /// 限价策略构造函数
        /// </summary>
        public LimitPriceStrategy()
        {
            Name = "限价单";
            // Standalone defaults: fire at a fixed price and order at the trigger price plus
            // ticks; Initialize changes the trigger and quantity when the order follows another
            // strategy.
            Trigger.Type = TriggerStrategyType.FixPrice;
            Execution.PriceStrategy.Type = PriceStrategyType.TriggerPriceAndTicks;
            Execution.QuantityStrategy.Type = QuantityStrategyType.FixQuantity;
            Execution.WithdrawStrategy.Type = WithdrawStrategyType.Manual;
        }
        #endregion

        #region 方法
        /// <summary>
        /// 初始化触发方式
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            if (PrevStrategy != null)
            {
                // In a chain, the trigger follows the previous strategy's fill price and the
                // quantity follows its filled quantity.
                Trigger.Type = TriggerStrategyType.KnockPrice;
                Execution.QuantityStrategy.Type = QuantityStrategyType.KnockQuantity;
            }
        }

        public override void OnSetParameters()
        {
            base.OnSetParameters();
            // The current BSFlag is the fallback, so variants that removed the parameter keep the
            // side set in their constructor.
            BSFlag = this.GetParameterValue("BSFlag", BSFlag);
            //当时实例化对象的时候决定大于小于关系,如果上层指定,那肯定就上层优先
            if (!this.IsGreaterThan.HasValue)
            {
                // With no explicit IsGreaterThan, a buy ("B") gets false and any other flag gets
                // true.
                Trigger.IsGreaterThan = BSFlag != "B";
            }
            else
            {
                Trigger.IsGreaterThan = IsGreaterThan.Value; 
            }
        }
        #endregion
    }
    #region
    /// <summary>
    /// 低买策略
    /// </summary>
    public class LowBuyStrategy : LimitPriceStrategy
    {
        public LowBuyStrategy()
        {
            Name = "低买";
            BSFlag = "B";
        }
        public override void Initialize()
        {
            base.Initialize();
            // The side is fixed at "B" in the constructor, so the parameter is not offered.
            RemoveScriptParameter("BSFlag");
        }

        public override void OnSetParameters()
        {
            base.OnSetParameters();
            // Set after base.OnSetParameters, so a low buy compares below its trigger whatever
            // IsGreaterThan holds.
            Trigger.IsGreaterThan = false;
        }

    }
    /// <summary>
    /// 追买策略
    /// </summary>
    public class ChaseBuyStrategy : LimitPriceStrategy
    {
        public ChaseBuyStrategy()
        {
            Name = "追买";
            BSFlag = "B";
        }

        public override void Initialize()
        {
            base.Initialize();
            RemoveScriptParameter("BSFlag");
        }
        public override void OnSetParameters()
        {
            base.OnSetParameters();
            // A chase buy fires when the price rises above its trigger, replacing the base class
            // choice for a buy.
            Trigger.IsGreaterThan = true;
        }
    }

    /// <summary>
    /// 高卖策略
    /// </summary>
    public class HighSellStrategy : LimitPriceStrategy
    {
        public HighSellStrategy()
        {
            Name = "高卖";
            BSFlag = "S";
        }
        public override void Initialize()
        {
            base.Initialize();
            RemoveScriptParameter("BSFlag");
        }
        public override void OnSetParameters()
        {
            base.OnSetParameters();
            // A high sell fires above its trigger, which matches the base class choice for a sell,
            // but here it holds regardless of IsGreaterThan.
            Trigger.IsGreaterThan = true;
        }
    }
    /// <summary>
    /// 追卖策略
    /// </summary>
    public class ChaseSellStrategy : LimitPriceStrategy
    {
        public ChaseSellStrategy()
        {
            Name = "追卖";
            BSFlag = "S";
        }
        public override void Initialize()
        {
            base.Initialize();
            RemoveScriptParameter("BSFlag");
        }
        public override void OnSetParameters()
        {
            base.OnSetParameters();
            // A chase sell fires when the price drops below its trigger.
            Trigger.IsGreaterThan = false;
        }
    }
    #endregion

}
