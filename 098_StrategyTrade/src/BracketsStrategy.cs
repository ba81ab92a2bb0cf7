/*
 * Pairs a stop-profit child and a stop-loss child into one combo order with an upper and a lower
 * bound. Initialize picks the trade direction opposite to the previous strategy (Sell when there
 * is none) and copies the direction and open/close flag to both children. It then adds either
 * absolute price bounds (standalone) or tick offsets (chained). OnSetParameters routes each bound
 * to the child that owns that side, which depends on the direction, and hands every other
 * parameter to both children.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using StrategyTrade.Interfaces;
using Formula;

namespace StrategyTrade
{
    /// <summary>
    /// 括号单策略
    /// </summary>
    [DataContract]
    public class BracketsStrategy : ComboTradeStrategy
    {
        #region 属性

        /// <summary>
        /// 止损策略实现对象
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 500)]
        [XmlElement]
        public StopLossStrategy StopLoss { get; set; }

        /// <summary>
        /// 止盈策略实现对象
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 510)]
        [XmlElement]
        public StopBenefitStrategy StopBenefit { get; set; }

        /// <summary>
        /// Builds a fresh list on every get, merging the combo's own parameters with those of
        /// Execution; changing the returned list does not change the strategy.
        /// </summary>
        [IgnoreDataMember]
        [XmlIgnore]
        public override List<ScriptParameter> Parameters
        {
            get
            {
                List<ScriptParameter> temp = new List<ScriptParameter>();
                temp.AddRange(_Parameters);
                temp.AddRange(Execution.Parameters);
                return temp;
            }
        }
        #endregion

        #region 构造 初始化

        public BracketsStrategy()
            : base()
        {
            this.Name = "括号单";
            // Defaults are fixed quantity and manual withdrawal; Initialize switches quantity to
            // KnockQuantity when the strategy is chained.
            Execution.QuantityStrategy.Type = QuantityStrategyType.FixQuantity;
            Execution.WithdrawStrategy.Type = WithdrawStrategyType.Manual;
            StopBenefit = new StopBenefitStrategy();
            StopLoss = new StopLossStrategy();
            // Stop-profit is added before stop-loss; both are held in the properties and in
            // Children.
            this.Children.Add(StopBenefit);
            this.Children.Add(StopLoss);
        }

        public override void Initialize()
        {
            // GetSymbol may return null; each use below checks it first.
            SymbolInfoBase symbol = StrategyTradeCenter.Quotation.GetSymbol(this.StkID);
            if (PrevStrategy != null)
            {
                // Only futures and options refuse to follow a closing strategy; for other symbol
                // types, or an unknown symbol, chaining is allowed.
                if (symbol != null && (symbol.SymbolType == SymbolType.Future || symbol.SymbolType == SymbolType.Option))
                {
                    if (PrevStrategy.OCFlag == Strategy.OCFlagClose)
                    {
                        throw new TradeStrategyException("括号单策略暂不能应用于其他平仓策略");
                    }
                }
            }
            // No previous strategy, or a previous buy, gives Sell; a previous sell gives Buy. The
            // direction is decided before base.Initialize is called.
            BSFlag = (PrevStrategy == null || PrevStrategy.BSFlag == TradeDirection.Buy) ? TradeDirection.Sell : TradeDirection.Buy;  
            base.Initialize();
            StopBenefit.BSFlag = (StopLoss.BSFlag = BSFlag);

            // Children are kept in step with the combo; OnSetParameters repeats this because
            // BSFlag may change.
            StopBenefit.OCFlag = (StopLoss.OCFlag = OCFlag);

            if (PrevStrategy == null)
            {
                ///上限价格 = @TriggerPrice +@N * @OrderPriceUnit；
                ///下限价格 = @TriggerPrice - @N * @OrderPriceUnit；
                this.AddScriptParameter(new ScriptParameter("UpPrice", "上限价格", ScriptParameterType.PRICE, symbol == null ? 0 : this.TriggerPrice + 10 * symbol.OrderPriceUnit, null, string.Empty));
                // Defaults are ten price units around the trigger, with the lower one floored at
                // zero. Trigger 5.00 with unit 0.01 gives 5.10 and 4.90, and trigger 0.05 gives a
                // lower bound of 0. Without a symbol, both bounds are 0.
                this.AddScriptParameter(new ScriptParameter("DownPrice", "下限价格", ScriptParameterType.PRICE, symbol == null ? 0 : Math.Max(0, this.TriggerPrice - 10 * symbol.OrderPriceUnit), null, string.Empty));
            }
            else
            {
                ///第二张时机单，数量取前一张单子的委托数量
                Execution.QuantityStrategy.Type = QuantityStrategyType.KnockQuantity;
                ///上限价格 = @单笔成交均价 +@N * @OrderPriceUnit；
                ///下限价格 = @单笔成交均价 - @N * @OrderPriceUnit；
                this.AddScriptParameter(new ScriptParameter("UpTicks", "上限价差", ScriptParameterType.NUMBER, 10.0, null, string.Empty));
                // Offsets are entered as positive tick counts; OnSetParameters makes DownTicks
                // negative before passing it on.
                this.AddScriptParameter(new ScriptParameter("DownTicks", "下限价差", ScriptParameterType.NUMBER, 10.0, null, string.Empty));
            }
        }

        /// <summary>
        /// 设置脚本参数值
        /// </summary>
        public override void OnSetParameters()
        {
            // The direction comes from the BSFlag parameter when present; otherwise the current
            // value is kept.
            BSFlag = this.GetParameterValue<string>(Strategy.PARMNAME_BSFlag, BSFlag);
            StopBenefit.BSFlag = (StopLoss.BSFlag = BSFlag);
            StopBenefit.OCFlag = (StopLoss.OCFlag = OCFlag);

            foreach (ScriptParameter parameter in Parameters)
            {
                // For Sell, UpPrice goes to stop-profit and DownPrice to stop-loss; for Buy the
                // sides swap. Example: selling with bounds 5.10 and 4.90 gives stop-profit 5.10
                // and stop-loss 4.90.
                if (parameter.Name == "UpPrice")
                {
                    if (BSFlag == TradeDirection.Sell)
                    {
                        this.StopBenefit.SetParameterValue(Strategy.PARMNAME_TriggerPrice, parameter.Value);
                    }
                    else
                    {
                        this.StopLoss.SetParameterValue(Strategy.PARMNAME_TriggerPrice, parameter.Value);
                    }
                }
                else if (parameter.Name == "DownPrice")
                {
                    if (BSFlag == TradeDirection.Sell)
                    {
                        this.StopLoss.SetParameterValue(Strategy.PARMNAME_TriggerPrice, parameter.Value);
                    }
                    else
                    {
                        this.StopBenefit.SetParameterValue(Strategy.PARMNAME_TriggerPrice, parameter.Value);
                    }
                }
                else if (parameter.Name == "UpTicks")
                {
                    if (BSFlag == TradeDirection.Sell)
                    {
                        // UpTicks is passed unchanged, so its sign is whatever was entered.
                        this.StopBenefit.SetParameterValue<double>(Strategy.PARMNAME_KnockTicks, (double)parameter.Value);
                    }
                    else
                    {
                        this.StopLoss.SetParameterValue<double>(Strategy.PARMNAME_KnockTicks, (double)parameter.Value);
                    }
                }
                else if (parameter.Name == "DownTicks")
                {
                    if (BSFlag == TradeDirection.Sell)
                    {
                        // DownTicks is always made negative: whether 10 or -10 was entered, the
                        // child receives -10.
                        this.StopLoss.SetParameterValue<double>(Strategy.PARMNAME_KnockTicks, -1.0 * Math.Abs((double)parameter.Value));
                    }
                    else
                    {
                        this.StopBenefit.SetParameterValue<double>(Strategy.PARMNAME_KnockTicks, -1.0 * Math.Abs((double)parameter.Value));
                    }
                }
                else
                {
                    // Any other parameter is shared by both children.
                    this.StopLoss.SetParameterValue(parameter.Name, parameter.Value);
                    this.StopBenefit.SetParameterValue(parameter.Name, parameter.Value);
                }
            }
            // The base runs last, after the children hold their values.
            base.OnSetParameters();
        }

        #endregion
    }
}
