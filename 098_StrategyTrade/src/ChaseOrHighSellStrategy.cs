/*
 * Combines a high-sell child on the upper bound and a chase-sell child on the lower bound into one
 * order. Because the sides are fixed by the child types, Initialize removes the BSFlag parameter
 * and copies the open/close flag to both children. It also picks hint texts by symbol type and
 * flag, and adds absolute bounds when standalone or signed tick offsets when chained.
 * OnSetParameters maps each bound to one fixed child regardless of direction and copies all other
 * parameters to both.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using StrategyTrade.Interfaces;
using static StrategyTrade.Strategy;
using Formula;

namespace StrategyTrade
{
    /// <summary>
    ///  追卖高卖策略
    /// </summary>
    [DataContract]
    public class ChaseOrHighSellStrategy : ComboTradeStrategy
    {
        #region 属性

        /// <summary>
        /// 卖追卖策略实现对象
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 500)]
        [XmlElement]
        public ChaseSellStrategy ChaseSell { get; set; }

        /// <summary>
        /// 卖高卖策略实现对象
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 510)]
        [XmlElement]
        public HighSellStrategy HighSell { get; set; }

        /// <summary>
        /// A new merged list of the combo's own and Execution's parameters is built on each get.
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

        public ChaseOrHighSellStrategy()
            : base()
        {
            this.Name = "追卖高卖";
            Execution.QuantityStrategy.Type = QuantityStrategyType.FixQuantity;
            // Fixed quantity and manual withdrawal are the defaults; chaining switches quantity to
            // KnockQuantity.
            Execution.WithdrawStrategy.Type = WithdrawStrategyType.Manual;
            HighSell = new HighSellStrategy();
            ChaseSell = new ChaseSellStrategy();
            this.Children.Add(HighSell);
            this.Children.Add(ChaseSell);
        }

        public override void Initialize()
        {
            base.Initialize();
            // The direction parameter is removed after base.Initialize has run, since the child
            // types decide the sides.
            this.RemoveScriptParameter(Strategy.PARMNAME_BSFlag);

            // Both children open or close like the combo.
            ChaseSell.OCFlag = (HighSell.OCFlag = OCFlag);

            SymbolInfoBase symbol = StrategyTradeCenter.Quotation.GetSymbol(this.StkID);
            if (PrevStrategy == null)
            {
                ///上限价格 = @TriggerPrice +@N * @OrderPriceUnit；
                ///下限价格 = @TriggerPrice - @N * @OrderPriceUnit；
                string upComment = string.Empty,
                    downComment = string.Empty;
                // symbol may be null here, so the default band is set only when the symbol exists.
                if (symbol != null && (symbol.SymbolType == SymbolType.Future ||
                    symbol.SymbolType == SymbolType.Option))
                {
                    // For futures and options, the hint names the position effect (open or close a
                    // short); other symbols just say high sell or chase sell.
                    if (OCFlag == OCFlagOpen)
                    {
                        upComment = string.Format("当最新价高于触发价时，会开空头仓[高卖]");
                        downComment = string.Format("当最新价低于触发价时，会开空头仓[追卖]");
                    }
                    else
                    {
                        upComment = string.Format("当最新价高于此价格，会平空头仓[高卖]");
                        downComment = string.Format("当最新价低于此价格，会平空头仓[追卖]");
                    }
                }
                else
                {
                    upComment = string.Format("当最新价高于此价格，会高卖");
                    downComment = string.Format("当最新价低于此价格，会追卖");
                }
                // Bounds put back with the combo keep their values (AddScriptParameter too).
                bool putBack = _Parameters.Exists(x => x.Name == "UpPrice");
                // Both bounds are added with a placeholder of 0; real defaults are filled in
                // below.
                this.AddScriptParameter(new ScriptParameter("UpPrice", "上限价格", ScriptParameterType.PRICE, 0, null, upComment));
                this.AddScriptParameter(new ScriptParameter("DownPrice", "下限价格", ScriptParameterType.PRICE, 0, null, downComment));

                // Defaults are written only for a known symbol on a first initialization, so
                // values a user already set survive.
                if (symbol != null && !putBack)
                {
                    ///默认价格为当前价格，上限为10个最小变动跳数，下限为-10个最小变动跳数
                    SetParameterValue("UpPrice", this.TriggerPrice + 10 * symbol.OrderPriceUnit);
                    // The defaults sit ten price units on either side, with the lower bound
                    // floored at zero: trigger 8.00 with unit 0.01 gives 8.10 and 7.90.
                    SetParameterValue("DownPrice", Math.Max(0, this.TriggerPrice - 10 * symbol.OrderPriceUnit));
                }
            }
            else
            {
                ///第一张时机单，数量取委托数量
                Execution.QuantityStrategy.Type = QuantityStrategyType.KnockQuantity;
                ///上限价格 = @单笔成交均价 +@N * @OrderPriceUnit；
                ///下限价格 = @单笔成交均价 - @N * @OrderPriceUnit；
                string upComment = string.Empty,
                    downComment = string.Empty;
                if (symbol != null && (symbol.SymbolType == SymbolType.Future ||
                    symbol.SymbolType == SymbolType.Option))
                {
                    if (OCFlag == OCFlagOpen)
                    {
                        upComment = string.Format("触发价=[成交均价]+[上限价差]。当最新价高于触发价时，会开空头仓[高卖]。");
                        downComment = string.Format("触发价=[成交均价]+[下限价差]。当最新价低于触发价时，会开空头仓[追卖]。");
                    }
                    else
                    {
                        upComment = string.Format("触发价=[成交均价]+[上限价差]。当最新价高于触发价时，会平空头仓[高卖]。");
                        downComment = string.Format("触发价=[成交均价]+[下限价差]。当最新价低于触发价时，会平空头仓[追卖]。");
                    }
                }
                else
                {
                    upComment = string.Format("触发价=[成交均价]+[上限价差]。当最新价高于触发价时，会高卖。");
                    downComment = string.Format("触发价=[成交均价]+[下限价差]。当最新价低于触发价时，会追卖。");
                }
                // Offsets are stored already signed, +10 for the upper side and -10 for the lower,
                // and reach the children unchanged.
                this.AddScriptParameter(new ScriptParameter("UpTicks", "上限价差", ScriptParameterType.NUMBER,10.0, null, OCFlag == OCFlagOpen ? "" : ""));
                this.AddScriptParameter(new ScriptParameter("DownTicks","下限价差", ScriptParameterType.NUMBER,-10.0, null, OCFlag == OCFlagOpen ? "" : ""));
            }
        }

        /// <summary>
        /// 设置脚本参数值
        /// </summary>
        public override void OnSetParameters()
        {
            foreach (ScriptParameter parameter in Parameters)
            {
                if (parameter.Name == "UpPrice")
                {
                    // UpPrice and UpTicks always go to the high-sell child, and DownPrice and
                    // DownTicks to the chase-sell child.
                    this.HighSell.SetParameterValue("TriggerPrice", parameter.Value);
                }
                else if (parameter.Name == "DownPrice")
                {
                    this.ChaseSell.SetParameterValue("TriggerPrice", parameter.Value);
                }
                else if (parameter.Name == "UpTicks")
                {
                    this.HighSell.SetParameterValue("KnockTicks", parameter.Value);
                }
                else if (parameter.Name == "DownTicks")
                {
                    // No sign is forced here, so a positive DownTicks entered by hand stays
                    // positive.
                    this.ChaseSell.SetParameterValue("KnockTicks", parameter.Value);
                }
                else
                {
                    // Every other parameter is copied to both children.
                    this.ChaseSell.SetParameterValue(parameter.Name, parameter.Value);
                    this.HighSell.SetParameterValue(parameter.Name, parameter.Value);
                }
            }
            // The base runs after the children are updated.
            base.OnSetParameters();
        }

        #endregion
    }
}
