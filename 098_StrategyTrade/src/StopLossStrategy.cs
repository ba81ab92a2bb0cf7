/*
 * A limit-price order whose side is opposite to the previous strategy in the chain, or Sell when
 * standalone. When standalone it also offers a direction list. OnSetParameters sets the price
 * comparison and the KnockTicks sign the opposite way to the stop-profit order.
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
    /// 止损策略处理类。
    /// 当买进的商品下跌的时候，为了应对风险确保一定的盈利， 就必须进行止损，及时处理亏损。
    /// </summary>
    public class StopLossStrategy : LimitPriceStrategy
    {
        #region 构造 初始化

        public StopLossStrategy()
            : base()
        {
            Name = "止损";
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
                        throw new TradeStrategyException("止损策略暂不能应用于其他平仓策略");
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
            /////和TrggerPrice价比较来触发策略，B[大于等于],S[小于等于]
            BSFlag = this.GetParameterValue<string>(Strategy.PARMNAME_BSFlag, BSFlag);
            // Buy uses the greater-than comparison. KnockTicks (default 10) becomes -10 for Sell
            // and +10 for Buy; an entered 5 on Sell becomes -5.
            this.IsGreaterThan = (BSFlag == TradeDirection.Buy);
            ///穿透MAX时候，即发生了止损
            this.SetParameterValue(PARMNAME_KnockTicks,
                ((BSFlag == TradeDirection.Sell) ? -1 : 1) 
                * Math.Abs(this.GetParameterValue<double>(PARMNAME_KnockTicks, 10)));
            base.OnSetParameters();
        }

        #endregion
    }
}
