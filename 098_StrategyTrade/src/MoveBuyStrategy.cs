/*
 * A buy-only limit-price strategy triggered by FloatDownPrice; the direction parameter is removed
 * because the side is fixed.
 */
using System;
using System.Xml.Serialization;

using Formula;
using StrategyTrade.Interfaces;

namespace StrategyTrade
{
    /// <summary>
    /// 移动买策略处理类
    /// </summary>
    public class MoveBuyStrategy : LimitPriceStrategy
    {
        #region 构造 初始化

        public MoveBuyStrategy()
            : base()
        {
            this.Name = "移动买";
            this.BSFlag = TradeDirection.Buy;
            Trigger.Type = TriggerStrategyType.FloatDownPrice;
        }

        public override void Initialize()
        {
            base.Initialize();
            this.RemoveScriptParameter(Strategy.PARMNAME_BSFlag);
            // The trigger type is set again after base.Initialize so it stays FloatDownPrice after
            // initialization.
            Trigger.Type = TriggerStrategyType.FloatDownPrice; 
        }

        #endregion
    }
}
