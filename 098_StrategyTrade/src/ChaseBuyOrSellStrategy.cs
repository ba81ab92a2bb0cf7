/*
 * Joins a chase-buy leg and a chase-sell leg under one combo, so a price that breaks above an
 * upper bound buys and a price that breaks below a lower bound sells. The constructor creates both
 * legs and registers them as children. Initialize then offers one of two parameter sets: fixed
 * price bounds when the combo stands alone, or tick offsets from the previous strategy's fill when
 * it is chained. OnSetParameters copies each combo parameter onto the matching leg before the base
 * class runs. Each time Initialize runs, it copies the combo's OCFlag onto both legs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Formula;

namespace StrategyTrade
{
    /// <summary>
    /// 追买卖策略
    /// </summary>
    [DataContract]
    public class ChaseBuyOrSellStrategy : ComboTradeStrategy
    {
        #region 属性

        /// <summary>
        /// 追买子策略
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 500)]
        [XmlElement]
        public ChaseBuyStrategy ChaseBuy { get; set; }

        /// <summary>
        /// 追卖子策略
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 510)]
        [XmlElement]
        public ChaseSellStrategy ChaseSell { get; set; }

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
                // Builds a new list on every read, with the combo's own parameters first and the
                // execution parameters after them, so edits to the returned list reach neither
                // source.
                var list = new List<ScriptParameter>();
                list.AddRange(_Parameters);
                list.AddRange(Execution.Parameters);
                return list;
            }
        }
        #endregion

        /// <summary>
        /// 构造函数
        /// 追买卖策略
        /// </summary>
        public ChaseBuyOrSellStrategy()
        {
            Name = "追买追卖";
            // These are the standalone defaults; Initialize switches the quantity to KnockQuantity
            // when the combo follows another strategy.
            Execution.QuantityStrategy.Type = QuantityStrategyType.FixQuantity;
            Execution.WithdrawStrategy.Type = WithdrawStrategyType.Manual;
            ChaseBuy = new ChaseBuyStrategy();
            ChaseSell = new ChaseSellStrategy();
            // The legs are created once and also kept in ChaseBuy and ChaseSell, so
            // OnSetParameters writes to the same objects that run as children.
            Children.Add(ChaseBuy);
            Children.Add(ChaseSell);
        }

        /// <summary>
        /// 初始化触发条件
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // Each leg fixes its own buy or sell side in its constructor, so the combo drops the
            // BSFlag parameter after base.Initialize.
            RemoveScriptParameter("BSFlag");
            // Runs after base.Initialize, so both legs open or close according to the combo's
            // current flag.
            ChaseBuy.OCFlag = ChaseSell.OCFlag = OCFlag;
            if (PrevStrategy == null)
            {
                // Bounds put back with the combo keep their values (AddScriptParameter too).
                bool putBack = _Parameters.Exists(x => x.Name == "UpPrice");
                AddScriptParameter(new ScriptParameter("UpPrice", "上限价格", ScriptParameterType.NUMBER, 0, null, OCFlag == "O" ? "当最新价高于此价格，会开多头仓" : "当最新价高于此价格，会平多头仓"));
                AddScriptParameter(new ScriptParameter("DownPrice", "下限价格", ScriptParameterType.NUMBER, 0, null, OCFlag == "O" ? "当最新价低于此价格，会开空头仓" : "当最新价低于此价格，会平空头仓"));
                var symbol = StrategyTradeCenter.Quotation.GetSymbol(StkID);
                if (symbol != null && !putBack)
                {
                    // Example: TriggerPrice 100 and OrderPriceUnit 0.5 give UpPrice 105 and
                    // DownPrice 95; a TriggerPrice of 3 would give DownPrice 0 instead of -2.
                    this.SetParameterValue("UpPrice", TriggerPrice + 10 * symbol.OrderPriceUnit);
                    this.SetParameterValue("DownPrice", Math.Max(0, TriggerPrice - 10 * symbol.OrderPriceUnit));
                }
            }
            else
            {
                // When chained after another strategy, the combo trades the filled quantity, and
                // its legs trigger at offsets from the fill price instead of at fixed prices.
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
                                                       OCFlag == "O" ? "触发价=[成交均价]+[下限价差]。当最新价低于触发价时，会开空头仓" : "触发价=[成交均价]+[下限价差]。当最新价低于触发价时，会平空头仓"));
            }
        }

        /// <summary>
        /// 设置策略参数并且初始化触发条件
        /// </summary>
        public override void OnSetParameters()
        {
            foreach (var parameter in Parameters)
            {
                // UpPrice and DownPrice become the TriggerPrice of one leg each, and UpTicks and
                // DownTicks become that leg's KnockTicks; every other parameter, such as the
                // execution settings, goes to both legs.
                if (parameter.Name == "UpPrice")
                {
                    ChaseBuy.SetParameterValue("TriggerPrice", parameter.Value);
                }
                else if (parameter.Name == "DownPrice")
                {
                    ChaseSell.SetParameterValue("TriggerPrice", parameter.Value);
                }
                else if (parameter.Name == "UpTicks")
                {
                    ChaseBuy.SetParameterValue("KnockTicks", parameter.Value);
                }
                else if (parameter.Name == "DownTicks")
                {
                    ChaseSell.SetParameterValue("KnockTicks", parameter.Value);
                }
                else
                {
                    ChaseBuy.SetParameterValue(parameter.Name, parameter.Value);
                    ChaseSell.SetParameterValue(parameter.Name, parameter.Value);
                }
            }
            // Runs last, after both legs already hold the new values.
            base.OnSetParameters();
        }
    }
}
