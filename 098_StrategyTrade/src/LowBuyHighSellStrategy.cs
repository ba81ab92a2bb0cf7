/*
 * Joins a low-buy leg and a high-sell leg, so the combo buys when the price falls below a lower
 * bound and sells when it rises above an upper bound. The constructor creates both legs and
 * registers them as children. Initialize offers fixed price bounds when the combo stands alone, or
 * tick offsets from the previous fill when it is chained. OnSetParameters hands each combo
 * parameter to the matching leg before the base class runs. Both legs take the combo's OCFlag each
 * time Initialize runs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Formula;

namespace StrategyTrade
{
    /// <summary>
    /// 低买高卖策略
    /// </summary>
    [DataContract]
    public class LowBuyHighSellStrategy : ComboTradeStrategy
    {
        #region 属性
        /// <summary>
        /// 低买子策略
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 500)]
        [XmlElement]
        public LowBuyStrategy LowBuy { get; set; }

        /// <summary>
        /// 高卖子策略
        /// </summary>
        [XmlElement]
        [DataMember(EmitDefaultValue = false, Order = 510)]
        public HighSellStrategy HighSell { get; set; }


        /// <summary>
        /// 参数列表
        /// 虚方法在派生类中，返回此组合策略中的脚本参数列表
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public override List<ScriptParameter> Parameters
        {
            get
            {
                // Builds a fresh list on every read, with combo parameters before execution
                // parameters; edits to the list do not change the strategy.
                var list = new List<ScriptParameter>();
                list.AddRange(_Parameters);
                list.AddRange(Execution.Parameters);
                return list;
            }
        }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public LowBuyHighSellStrategy()
        {
            Name = "低买高卖";
            // These are the standalone defaults; Initialize switches to KnockQuantity when the
            // combo is chained.
            Execution.QuantityStrategy.Type = QuantityStrategyType.FixQuantity;
            Execution.WithdrawStrategy.Type = WithdrawStrategyType.Manual;
            HighSell = new HighSellStrategy();
            LowBuy = new LowBuyStrategy();
            // HighSell is registered before LowBuy, so it comes first in Children.
            Children.Add(HighSell);
            Children.Add(LowBuy);
        }

        /// <summary>
        /// 初始化触发条件
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // The legs fix their own sides, so the combo's BSFlag parameter is dropped after
            // base.Initialize.
            RemoveScriptParameter("BSFlag");
            // Copied after base.Initialize, so both legs use the combo's current open/close flag.
            LowBuy.OCFlag = HighSell.OCFlag = OCFlag;
            if (PrevStrategy == null)
            {
                // Bounds put back with the combo keep their values (AddScriptParameter too).
                bool putBack = _Parameters.Exists(x => x.Name == "UpPrice");
                // The bounds start at 0 and take the defaults set below only when the symbol has a
                // quote and the bounds were not already present.
                AddScriptParameter(new ScriptParameter("UpPrice",
                                                       "上限价格",
                                                       ScriptParameterType.NUMBER,
                                                       0,
                                                       null,
                                                       OCFlag == "O" ? "当最新价高于此价格，会开空头仓" : "当最新价高于此价格，会平空头仓"));
                AddScriptParameter(new ScriptParameter("DownPrice",
                                                       "下限价格",
                                                       ScriptParameterType.NUMBER,
                                                       0,
                                                       null,
                                                       OCFlag == "O" ? "当最新价低于此价格，会开多头仓" : "当最新价低于此价格，会平多头仓"));
                var symbol = StrategyTradeCenter.Quotation.GetSymbol(StkID);
                if (symbol != null && !putBack)
                {
                    // Defaults put the bounds 10 price units on each side of TriggerPrice, the lower
                    // one not under 0 (its leg's trigger refuses it); they stay at 0 when the symbol
                    // has no quote.
                    this.SetParameterValue("UpPrice", TriggerPrice + 10 * symbol.OrderPriceUnit);
                    // Example: TriggerPrice 50 and OrderPriceUnit 1 give UpPrice 60 and DownPrice
                    // 40.
                    this.SetParameterValue("DownPrice", Math.Max(0, TriggerPrice - 10 * symbol.OrderPriceUnit));
                }
            }
            else
            {
                // When following another strategy, the combo trades the filled quantity and the
                // legs trigger at tick offsets from the fill price; UpTicks defaults to 10 and
                // DownTicks to -10.
                Execution.QuantityStrategy.Type = QuantityStrategyType.KnockQuantity;
                AddScriptParameter(new ScriptParameter("UpTicks",
                                                       "上限价差",
                                                       ScriptParameterType.NUMBER,
                                                       10d,
                                                       null,
                                                       OCFlag == "O" ? "触发价=[成交均价]+[上限价差]。当最新价高于触发价时，会开多头仓" : "触发价=[成交均价]+[上限价差]。当最新价高于触发价时，会平多头仓"));
                AddScriptParameter(new ScriptParameter("DownTicks",
                                                       "下限价差",
                                                       ScriptParameterType.NUMBER,
                                                       -10d,
                                                       null,
                                                       OCFlag == "O" ? "触发价=[成交均价]+[下限价差]。当最新价低于触发价时，会开多头仓" : "触发价=[成交均价]+[下限价差]。当最新价低于触发价时，会平多头仓"));
            }
        }
        /// <summary>
        /// 设置策略参数并且初始化触发条件
        /// </summary>
        public override void OnSetParameters()
        {
            foreach (var parameter in Parameters)
            {
                // UpPrice becomes HighSell's trigger and DownPrice becomes LowBuy's; UpTicks and
                // DownTicks become their KnockTicks.
                if (parameter.Name == "UpPrice")//高成本
                {
                    HighSell.SetParameterValue("TriggerPrice", parameter.Value);
                }
                else if (parameter.Name == "DownPrice")//低成本
                {
                    LowBuy.SetParameterValue("TriggerPrice", parameter.Value);
                }
                else if (parameter.Name == "UpTicks")
                {
                    HighSell.SetParameterValue("KnockTicks", parameter.Value);
                }
                else if (parameter.Name == "DownTicks")//低成本
                {
                    LowBuy.SetParameterValue("KnockTicks", parameter.Value);
                }
                else
                {
                    // Any other parameter, including the execution settings, is given to both
                    // legs.
                    LowBuy.SetParameterValue(parameter.Name, parameter.Value);
                    HighSell.SetParameterValue(parameter.Name, parameter.Value);
                }
            }
            // Runs after the legs already have their values.
            base.OnSetParameters();
        }
    }
}
