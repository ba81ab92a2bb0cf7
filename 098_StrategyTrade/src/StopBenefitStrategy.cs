/*
 * A limit-price order whose side is opposite to the previous strategy in the chain, or Sell when
 * standalone. When standalone it also offers a direction list. OnSetParameters then sets the price
 * comparison and the KnockTicks sign from that direction.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Formula;
using StrategyTrade.Interfaces;
using static StrategyTrade.Strategy;

namespace StrategyTrade
{
    /// <summary>
    /// 止盈策略处理类。
    /// 止盈是指价格上升时获取利润的方式
    /// </summary>
    public class StopBenefitStrategy : LimitPriceStrategy
    {
        #region 构造 初始化

        public StopBenefitStrategy()
            : base()
        {
            Name = "止盈";
        }

        public override void Initialize()
        {
            SymbolInfoBase symbol = StrategyTradeCenter.Quotation.GetSymbol(this.StkID);
            if (PrevStrategy != null)
            {
                // Futures and options refuse to follow a closing strategy.
                if (symbol.SymbolType == SymbolType.Future || symbol.SymbolType == SymbolType.Option)
                {
                    if (PrevStrategy.OCFlag == Strategy.OCFlagClose) 
                    {
                        throw new TradeStrategyException("止盈策略暂不能应用于其他平仓策略");
                    }
                }
            }
            // No previous strategy, or a previous buy, gives Sell; a previous sell gives Buy.
            BSFlag = (PrevStrategy == null || PrevStrategy.BSFlag == TradeDirection.Buy) ? TradeDirection.Sell : TradeDirection.Buy;  
            base.Initialize();

            if (PrevStrategy == null)
            {
                this.AddScriptParameter(new ScriptParameter(
                    Strategy.PARMNAME_BSFlag,
                    "买卖方向",
                    ScriptParameterType.LIST, 
                    BSFlag,
                    new List<object> { "B-买入", "S-卖出" },
                    string.Empty));
            }
        }

        public override void OnSetParameters()
        {
            ///和TrggerPrice价比较来触发策略，B[大于等于],S[小于等于]
            BSFlag = this.GetParameterValue<string>(Strategy.PARMNAME_BSFlag, BSFlag);
            // Sell uses the greater-than comparison against the trigger price; Buy uses the other
            // one.
            this.IsGreaterThan = (BSFlag == TradeDirection.Sell);
            // KnockTicks (default 10) takes its sign from the side: Sell gives +10 and Buy gives
            // -10, and an entered -5 on Sell becomes +5.
            this.SetParameterValue(Strategy.PARMNAME_KnockTicks,
                 ((BSFlag == TradeDirection.Sell) ? 1 : -1) 
                 * Math.Abs(this.GetParameterValue<double>(PARMNAME_KnockTicks, 10)));
            base.OnSetParameters();
        }

        #endregion
    }
}
