/*
 * Joins a chase-buy leg and a low-buy leg, so the combo buys either when the price breaks above an
 * upper bound or when it falls below a lower bound. The constructor creates and registers both
 * legs. Initialize looks up the symbol once and uses its type and OCFlag to pick the hint texts.
 * It then offers fixed bounds when the combo stands alone, or tick offsets from the previous fill
 * when it is chained. OnSetParameters sends UpPrice and UpTicks to the chase-buy leg, DownPrice
 * and DownTicks to the low-buy leg, and everything else to both, then calls the base class.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Formula;

namespace StrategyTrade
{
    /// <summary>
    /// 低买或追买策略
    /// </summary>
    [DataContract]
    public class LowBuyOrChaseBuyStrategy : ComboTradeStrategy
    {
        #region 属性
        /// <summary>
        /// 追买子策略
        /// </summary>
        [XmlElement]
        [DataMember(EmitDefaultValue = false, Order = 500)]
        public ChaseBuyStrategy ChaseBuy { get; set; }

        /// <summary>
        /// 低买子策略
        /// </summary>
        [XmlElement]
        [DataMember(EmitDefaultValue = false, Order = 510)]
        public LowBuyStrategy LowBuy { get; set; }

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
                // Each read builds a new list from the combo parameters followed by the execution
                // parameters.
                var list = new List<ScriptParameter>();
                list.AddRange(_Parameters);
                list.AddRange(Execution.Parameters);
                return list;
            }
        }
        #endregion

        /// <summary>
        /// 构造函数
        /// The low buy or chase buy strategy.
        /// </summary>
        public LowBuyOrChaseBuyStrategy()
        {
            Name = "低买追买";
            // These are the standalone defaults; a chained combo switches to KnockQuantity in
            // Initialize.
            Execution.QuantityStrategy.Type = QuantityStrategyType.FixQuantity;
            Execution.WithdrawStrategy.Type = WithdrawStrategyType.Manual;
            ChaseBuy = new ChaseBuyStrategy();
            LowBuy = new LowBuyStrategy();
            // ChaseBuy is added before LowBuy, and the properties and Children hold the same two
            // objects.
            Children.Add(ChaseBuy);
            Children.Add(LowBuy);
        }

        /// <summary>
        /// 初始化触发条件
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // Both legs are buys set by their constructors, so the combo's BSFlag parameter is
            // removed.
            RemoveScriptParameter("BSFlag");
            LowBuy.OCFlag = ChaseBuy.OCFlag = OCFlag;
            // Fetched once for both branches; a null symbol selects the plain buy hints and, when
            // the combo stands alone, skips the default bounds.
            var symbol = StrategyTradeCenter.Quotation.GetSymbol(StkID);
            if (PrevStrategy == null)
            {
                string hintUpstr;
                string hintDownstr;
                // For futures and options, the hints describe opening or closing a long position,
                // chosen by OCFlag; for every other symbol type they describe a buy.
                if (symbol != null &&
                    (symbol.SymbolType == SymbolType.Future ||
                    symbol.SymbolType == SymbolType.Option))
                {
                    if(OCFlag == "O")
                    {
                        hintUpstr = string.Format("当最新价高于此价格，会开多头仓");
                        hintDownstr = string.Format("当最新价低于此价格，会开多头仓");
                    }
                    else
                    {
                        hintUpstr = string.Format("当最新价高于此价格，会平多头仓");
                        hintDownstr = string.Format("当最新价低于此价格，会平多头仓");
                    }
                }
                else
                {
                    hintUpstr = string.Format("当最新价高于此价格，会追买");
                    hintDownstr = string.Format("当最新价低于此价格，会追买");
                }
        
                // Bounds put back with the combo keep their values (AddScriptParameter too).
                bool putBack = _Parameters.Exists(x => x.Name == "UpPrice");
                AddScriptParameter(new ScriptParameter("UpPrice",
                                                       "上限价格",
                                                       ScriptParameterType.NUMBER,
                                                       0,
                                                       null,
                                                       hintUpstr));
                AddScriptParameter(new ScriptParameter("DownPrice",
                                                       "下限价格",
                                                       ScriptParameterType.NUMBER,
                                                       0,
                                                       null,
                                                       hintDownstr));
                // Example: TriggerPrice 8 and OrderPriceUnit 0.01 give UpPrice 8.1 and DownPrice
                // 7.9; the lower bound never goes below 0.
                if (symbol != null && !putBack)
                {
                    this.SetParameterValue("UpPrice", TriggerPrice + 10 * symbol.OrderPriceUnit);
                    this.SetParameterValue("DownPrice", Math.Max(0, TriggerPrice - 10 * symbol.OrderPriceUnit));
                }
            }
            else
            {
                // When chained, the legs trade the filled quantity and trigger at tick offsets
                // from the fill price.
                Execution.QuantityStrategy.Type = QuantityStrategyType.KnockQuantity;
                string hintUpstr;
                string hintDownstr;
                if(symbol != null &&
                    (symbol.SymbolType == SymbolType.Future ||
                    symbol.SymbolType == SymbolType.Option))
                {
                    if(OCFlag == "O")
                    {
                        hintUpstr = string.Format("触发价=[成交均价]+[上限价差]。当最新价高于触发价时，会开多头仓");
                        hintDownstr = string.Format("触发价=[成交均价]+[下限价差]。当最新价低于触发价时，会开多头仓");
                    }
                    else
                    {
                        hintUpstr = string.Format("触发价=[成交均价]+[上限价差]。当最新价高于触发价时，会平多头仓");
                        hintDownstr = string.Format("触发价=[成交均价]+[下限价差]。当最新价低于触发价时，会平多头仓");
                    }
                }
                else
                {
                    hintUpstr = string.Format("触发价=[成交均价]+[上限价差]。当最新价高于触发价时，会以市价买入");
                    hintDownstr = string.Format("触发价=[成交均价]+[下限价差]。当最新价低于触发价时，会以触发价买入");
                }
                // The up offset defaults to 10 ticks above the fill, and the down offset to 10
                // ticks below it.
                AddScriptParameter(new ScriptParameter("UpTicks",
                                                       "上限价差",
                                                       ScriptParameterType.NUMBER,
                                                       10d,
                                                       null,
                                                       hintUpstr));
                AddScriptParameter(new ScriptParameter("DownTicks",
                                                       "下限价差",
                                                       ScriptParameterType.NUMBER,
                                                       -10d,
                                                       null,
                                                       hintDownstr));
            }
        }

        /// <summary>
        /// 设置参数
        /// </summary>
        public override void OnSetParameters()
        {
            foreach (var item in Parameters)
            {
                // UpPrice becomes the chase-buy trigger and DownPrice the low-buy trigger.
                if (item.Name == "UpPrice")
                {
                    ChaseBuy.SetParameterValue("TriggerPrice", item.Value);
                }
                else if (item.Name == "DownPrice")//低成本
                {
                    LowBuy.SetParameterValue("TriggerPrice", item.Value);
                }
                else if (item.Name == "UpTicks")
                {
                    ChaseBuy.SetParameterValue("KnockTicks", item.Value);
                }
                else if (item.Name == "DownTicks")//低成本
                {
                    LowBuy.SetParameterValue("KnockTicks", item.Value);
                }
                else
                {
                    // Parameters with no leg-specific mapping go to both legs.
                    ChaseBuy.SetParameterValue(item.Name, item.Value);
                    LowBuy.SetParameterValue(item.Name, item.Value);
                }
            }
            // The base class runs after both legs are updated.
            base.OnSetParameters();
        }
    }
}
