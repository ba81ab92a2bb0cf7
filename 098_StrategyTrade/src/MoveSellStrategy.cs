/*
 * A sell-only limit-price strategy triggered by FloatUpPrice; the direction parameter is removed
 * because the side is fixed.
 */
using System;
using System.Xml.Serialization;

using Formula;
using StrategyTrade.Interfaces;

namespace StrategyTrade
{
    /// <summary>
    /// 移动卖策略处理类
    /// </summary>
    public class MoveSellStrategy : LimitPriceStrategy
    {
        #region 构造 初始化

        public MoveSellStrategy()
            : base()
        {
            this.Name = "移动卖";

            this.BSFlag = TradeDirection.Sell;
            Trigger.Type = TriggerStrategyType.FloatUpPrice;
        }

        public override void Initialize()
        {
            base.Initialize();
            this.RemoveScriptParameter(Strategy.PARMNAME_BSFlag);
            // The trigger type is set again after base.Initialize so it stays FloatUpPrice after
            // initialization.
            Trigger.Type = TriggerStrategyType.FloatUpPrice; 
        }

        #endregion
    }
}
