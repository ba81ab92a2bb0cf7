/*
 * Runs a user-written trading script as a trade strategy. CompileScript builds a fresh Script
 * environment from ScriptText and seeds it with the trigger price, order flags and an order
 * manager before compiling. Lifecycle calls such as Initialize, Start, Stop, OnTick and OnTimer
 * push current values into the script and invoke its function of the same name while it is valid.
 * TriggerPrice, OrderQty and OrderPrice are shared in both directions: setters write the script
 * variable, and getters read it back with the stored field as the fallback.
 */
using Formula;
using StrategyTrade.ScriptObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace StrategyTrade
{
    /// <summary>
    /// 扩展的脚本交易策略
    /// </summary>
    [DataContract]
    public class ScriptStrategy : TradeStrategy, IDisposable
    {
        /// <summary>
        /// Write this only through the Script property, which pairs every stored script with AddRef
        /// and Release.
        /// </summary>
        private Script _Script = null;

        /// <summary>
        /// 脚本编写者版权
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [IgnoreDataMember]
        public string Copyright { get => Script == null ? string.Empty : Script.Copyright; }

        /// <summary>
        /// 脚本外链
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [IgnoreDataMember]
        public string Link { get => Script == null ? string.Empty : Script.Link; }

        /// <summary>
        /// 脚本版本标识
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [IgnoreDataMember]
        public string Version { get => Script == null ? string.Empty : Script.Version; }

        /// <summary>
        /// 脚本功能介绍
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [IgnoreDataMember]
        public string Description { get => Script == null ? string.Empty : Script.Description; }

        /// <summary>
        /// 是否使用数量相关策略
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [IgnoreDataMember]
        public bool UseQuantityStrategy { get; protected set; }

        /// <summary>
        /// 是否使用价格相关策略
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [IgnoreDataMember]
        public bool UsePriceStrategy { get; protected set; }

        /// <summary>
        /// 脚本变量，用户设置
        /// </summary>
        [System.Xml.Serialization.XmlElement]
        [DataMember(Order = 110, EmitDefaultValue = false)]
        public string ScriptText { get; set; }

        /// <summary>
        /// 脚本执行环境
        /// </summary>
        [IgnoreDataMember]
        [System.Xml.Serialization.XmlIgnore]
        private Script Script
        {
            get => _Script;
            // Assigning a different script releases the old one, adds a reference to the new one
            // and raises a change notification. Assigning the same instance does nothing, so its
            // count is never raised twice.
            set
            {
                if (_Script != value)
                {
                    if (_Script != null)
                    {
                        _Script.Release();
                    }
                    _Script = value;
                    if (_Script != null)
                    {
                        _Script.AddRef();
                    }
                    OnPropertyChanged("Script");
                }
            }
        }

        /// <summary>
        /// 脚本编译错误信息
        /// </summary>

        [IgnoreDataMember]
        [System.Xml.Serialization.XmlIgnore]
        public string CompileErrorInfo
        {
            get
            {
                // Returns the parser's accumulated error text, or an empty string when nothing has
                // been compiled.
                if (Script != null && Script.Parser != null)
                {
                    return Script.Parser.ErrorInfo.ToString();
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// 脚本编号
        /// </summary>
        [DataMember(Order = 120, EmitDefaultValue = false)]
        [System.Xml.Serialization.XmlAttribute]
        public int Flag { get; private set; }

        /// <summary>
        /// 可交易物类型
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        [DataMember(Order = 130, EmitDefaultValue = false)]
        public SymbolType SymbolType { get; private set; }

        /// <summary>
        /// 获取参数数组
        /// </summary>
        public override List<ScriptParameter> Parameters
        {
            get
            {
                // A new list is built on each read from three sources in order: the strategy's own
                // parameters, then the script's, then the execution's. Duplicate names are not
                // merged.
                var list = new List<ScriptParameter>();
                list.AddRange(_Parameters);
                if (Script != null) list.AddRange(Script.Parameters);
                if (Execution != null) list.AddRange(Execution.Parameters);
                return list;
            }
        }

        /// <summary>
        /// 触发价
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        [DataMember(Order = 140, EmitDefaultValue = false)]
        public override double TriggerPrice
        {
            get
            {
                // Reads the script's TriggerPrice back into the field, using the field as the
                // default, and rounds to 3 decimals, so 10.12345 reads as 10.123.
                _TriggerPrice = GetVariable<double>("TriggerPrice", _TriggerPrice);
                return Math.Round(_TriggerPrice, 3);
            }
            set
            {
                // The field is always updated. When a script exists, the script variable is also
                // written and the script's OnControl runs before the tick interval is
                // recalculated.
                _TriggerPrice = value;
                if (Script != null)
                {
                    Script.SetVariable("TriggerPrice", value);
                    OnControl();
                }
                CalcIntervalTicks();
                OnPropertyChanged("TriggerPrice");
            }
        }

        /// <summary>
        /// 委托数量变量（如果使用程序控制买入时用到此变量）
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        [DataMember(Order = 150, EmitDefaultValue = false)]
        public double OrderQty
        {
            get
            {
                if (Script != null)
                {
                    // The cast assumes the script holds a double. The value is rounded to whole
                    // units with banker's rounding, so 99.6 reads as 100 but 2.5 reads as 2.
                    _OrderQty = (double)Script.GetVariable("OrderQty", _OrderQty);
                }
                return Math.Round(_OrderQty, 0);
            }
            set
            {
                _OrderQty = value;
                if (Script != null)
                {
                    Script.SetVariable("OrderQty", value);
                }

                OnPropertyChanged("OrderQty");
            }
        }

        /// <summary>
        /// 委托价格变量（如果使用程序控制买入时用到此变量）
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        [DataMember(Order = 160, EmitDefaultValue = false)]
        public double OrderPrice
        {
            get
            {
                if (Script != null)
                {
                    // Rounded to 3 decimals, the same way as TriggerPrice.
                    _OrderPrice = (double)Script.GetVariable("OrderPrice", _OrderPrice);
                }
                return Math.Round(_OrderPrice, 3);
            }
            set
            {
                _OrderPrice = value;
                if (Script != null)
                {
                    Script.SetVariable("OrderPrice", value);
                }
                OnPropertyChanged("OrderPrice");
            }
        }

        /// <summary>
        /// This is always null and assignments are ignored; CheckNewDetailStrategy also refuses
        /// trigger strategies, so a script strategy never has one.
        /// </summary>
        public override TriggerStrategy Trigger
        {
            get => null;
            set { }
        }

        /// <summary>
        /// Starts with trigger-price-plus-ticks pricing, fixed quantity and manual withdrawal, and
        /// Initialize later sets price and quantity types to None unless the script enables them.
        /// No script is compiled here, so CompileScript has to run after ScriptText is set.
        /// </summary>
        public ScriptStrategy(string name, int flag, SymbolType symbolType)
        {
            Name = name;
            Flag = flag;
            SymbolType = symbolType;
            ScriptOrderManager = new SOrderManager(this);

            Execution.PriceStrategy.Type = PriceStrategyType.TriggerPriceAndTicks;
            Execution.QuantityStrategy.Type = QuantityStrategyType.FixQuantity;
            Execution.WithdrawStrategy.Type = WithdrawStrategyType.Manual;
        }

        /// <summary>
        /// Neither the order manager nor the script environment is a data member, so both are
        /// rebuilt after deserialization, and the script is recompiled from ScriptText.
        /// </summary>
        protected override void OnDeserialized(StreamingContext context)
        {
            base.OnDeserialized(context);
            ScriptOrderManager = new SOrderManager(this);
            CompileScript();
        }

        public override object Clone()
        {
            // The copy gets its own order manager bound to itself and compiles its own script. The
            // field is cleared directly, not through Script, so Release is not called on whatever
            // reference the copy carried.
            var ss = base.Clone() as ScriptStrategy;
            ss._Script = null;
            ss.ScriptOrderManager = new SOrderManager(ss);
            ss.CompileScript();
            return ss;
        }

        /// <summary>
        /// Adds the parameter to the script, or copies only Value onto an existing parameter of the
        /// same name. Before a script exists the call is ignored and the parameter is not kept.
        /// </summary>
        protected override void AddScriptParameter(ScriptParameter sp)
        {
            if (Script == null) return;
            var parameter = Script.Parameters.FirstOrDefault(x => x.Name == sp.Name);
            if (parameter == default)
            {
                Script.Parameters.Add(sp);
            }
            else
            {
                parameter.Value = sp.Value;
            }
        }

        protected override void RemoveScriptParameter(string name)
        {
            if (Script == null) return;
            // Removes every script parameter with that name.
            Script.Parameters.RemoveAll(x => x.Name == name);
        }

        /// <summary>
        /// 设置脚本参数值
        /// </summary>
        /// <param name="name">参数名</param>
        /// <param name="value">参数值</param>
        public void SetParameterValue<T>(string name, T value)
        {
            if (Script == null) return;
            Script.SetParameterValue(name, value);
        }

        /// <summary>
        /// 获取参数值
        /// </summary>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public override T GetParameterValue<T>(string name, T defValue = default)
        {
            // Before compilation this returns defValue without consulting the base lookup.
            if (Script == null) return defValue;
            return base.GetParameterValue<T>(name, defValue);
        }

        /// <summary>
        /// 获取脚本变量值
        /// </summary>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        private T GetVariable<T>(string name, T defValue = default)
        {
            if (Script == null) return defValue;
            // The cast to T throws InvalidCastException if the stored value is another type; for
            // example, a boxed int does not unbox to double.
            return (T)Script.GetVariable(name, defValue);
        }

        /// <summary>
        /// 初始化脚本执行环境
        /// </summary>
        private void InitScriptEnvironment()
        {
            // Every compile starts from a new Script, and assigning it through the property
            // releases the previous environment. TriggerPrice and OCFlag are seeded before
            // SetScript compiles the text.
            Script = new Script();
            Script.SetVariable("TriggerPrice", TriggerPrice);
            Script.SetVariable("OCFlag", OCFlag);
            // The handler is attached to the new instance each time, so handlers do not pile up on
            // one script across recompiles.
            Script.ParameterSet += Script_ParameterSet;

            // For futures and options, BSFlag becomes an editable list parameter with buy and sell
            // choices; other symbol types get it as a plain variable.
            if (SymbolType == SymbolType.Future || SymbolType == SymbolType.Option)
            {
                AddScriptParameter(new ScriptParameter("BSFlag", "买卖方向", ScriptParameterType.LIST, BSFlag, new List<object>() { "B-买入", "S-卖出" }, string.Empty));
            }
            else
            {
                Script.SetVariable("BSFlag", BSFlag);
            }

            // Scripts place orders through this OrderManager variable, which reaches SendOrder.
            Script.SetVariable("OrderManager", ScriptOrderManager);

            // SetDataContext repeats this link whenever the strategy's own context changes.
            Script.SetParentDataContext(DataContext);
        }

        /// <summary>
        /// 脚本控制策略参数
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        private void Script_ParameterSet(string name, object value)
        {
            // A null value or a blank name is ignored. Names are compared case-insensitively after
            // trimming, so " usepricestrategy " matches. A known name with a non-bool value falls
            // through to the warning, just like an unknown name.
            if (value == null || string.IsNullOrWhiteSpace(name)) return;
            name = name.Trim();
            if (string.Compare(name, "UsePriceStrategy", true) == 0 && value is bool)
            {
                UsePriceStrategy = (bool)value;
                // Enabling the option seeds the script's OrderPrice with the current value;
                // disabling it leaves the variable as it is.
                if (UsePriceStrategy)
                {
                    Script.SetVariable("OrderPrice", OrderPrice);
                }
            }
            else if (string.Compare(name, "UseQuantityStrategy", true) == 0 && value is bool)
            {
                UseQuantityStrategy = (bool)value;
                if (UseQuantityStrategy)
                {
                    Script.SetVariable("OrderQty", OrderQty);
                }
            }
            else if (string.Compare(name, "AllowMultiOrders", true) == 0 && value is bool)
            {
                AllowMultiOrders = (bool)value;
            }
            else
            {
                Script.Parser.Warning(string.Format("不能识别的策略脚本参数{0}", name), -1, -1);
            }
        }

        /// <summary>
        /// 编译脚本
        /// </summary>
        public bool CompileScript()
        {
            // A blank ScriptText returns false and leaves any existing Script in place. Otherwise
            // the environment is rebuilt before compiling, even if SetScript then fails, and
            // SetScript's result is returned.
            if (string.IsNullOrWhiteSpace(ScriptText)) return false;
            InitScriptEnvironment();
            return Script.SetScript(ScriptText);
        }

        /// <summary>
        /// 脚本是否有效
        /// </summary>
        /// <returns></returns>
        public bool IsValid()
        {
            return Script != null && Script.IsValid();
        }

        public override void SetDataContext(FormulaDataContext fdc)
        {
            base.SetDataContext(fdc);
            if (Script != null)
            {
                Script.SetParentDataContext(DataContext);
            }
        }

        /// <summary>
        /// 控制脚本
        /// </summary>
        protected void OnControl()
        {
            // Runs the script's OnControl only when a valid script exists, passing -1 as the other
            // lifecycle hooks do.
            if (IsValid()) Script.CallFunction("OnControl", -1);
        }

        /// <summary>
        /// 初始化，数据计算前调用
        /// </summary>
        public override void Initialize()
        {
            // Price and quantity types fall back to None when the script has not enabled them.
            // When they are enabled and a previous strategy exists, they switch to
            // TriggerPriceAndTicks and KnockQuantity; otherwise the existing types stay.
            base.Initialize();

            if (!UsePriceStrategy)
            {
                Execution.PriceStrategy.Type = PriceStrategyType.None;
            }
            else if (PrevStrategy != null)
            {
                Execution.PriceStrategy.Type = PriceStrategyType.TriggerPriceAndTicks;
            }

            if (!UseQuantityStrategy)
            {
                Execution.QuantityStrategy.Type = QuantityStrategyType.None;
            }
            else if (PrevStrategy != null)
            {
                Execution.QuantityStrategy.Type = QuantityStrategyType.KnockQuantity;
            }

            // Script work here and in OnSetParameters is skipped when no script has been compiled.
            if (Script != null)
            {
                // Current values and parameter values are pushed in before OnInitialized runs, so
                // the script sees them there.
                Script.SetVariable("TriggerPrice", TriggerPrice);
                Script.SetVariable("BSFlag", BSFlag);
                Script.SetVariable("OCFlag", OCFlag);
                Script.SetParameterValues();
            }
            if (IsValid())
            {
                Script.CallFunction("OnInitialized", -1);
            }

            OnPropertyChanged("TriggerPrice");
        }

        /// <summary>
        /// 参数设置
        /// </summary>
        public override void OnSetParameters()
        {
            // Parameter values are applied and the script's OnSetParameters runs first. The
            // strategy then reads TriggerPrice, BSFlag, OCFlag and OrderQty back, so any values
            // the script changed take effect.
            base.OnSetParameters();

            if (Script != null) Script.SetParameterValues();

            if (IsValid())
            {
                Script.CallFunction("OnSetParameters", -1);
            }

            // Assigning TriggerPrice goes through its setter, which writes the script variable,
            // runs OnControl and recalculates the interval. OrderQty passes through an int cast,
            // so 12.7 becomes 12.
            TriggerPrice = GetParameterValue("TriggerPrice", TriggerPrice);
            BSFlag = GetParameterValue("BSFlag", BSFlag);
            OCFlag = GetParameterValue("OCFlag", OCFlag);
            OrderQty = (int)GetParameterValue("OrderQty", OrderQty);
        }

        /// <summary>
        /// 设置策略参数
        /// </summary>
        protected override void SetParameters()
        {
            // TradeInfo receives the rounded trigger price, read from the script, before the base
            // class sets its parameters.
            TradeInfo.TriggerPrice = TriggerPrice;
            base.SetParameters();
        }

        public ScriptObjects.SOrderManager ScriptOrderManager
        {
            get => _ScriptOrderManager;
            set
            {
                _ScriptOrderManager = value;
                OnPropertyChanged("ScriptOrderManager");
            }
        }
        private double _TriggerPrice;
        private double _OrderQty;
        private double _OrderPrice;
        private ScriptObjects.SOrderManager _ScriptOrderManager;

        /// <summary>
        /// 执行委托
        /// </summary>
        /// <param name="barNum"></param>
        /// <param name="serverCode"></param>
        /// <param name="bsFlag"></param>
        /// <param name="ocFlag"></param>
        /// <param name="orderPrice"></param>
        /// <param name="orderQty"></param>
        internal StrategyTrade.Interfaces.OrderBase SendOrder(int barNum, string serverCode, string bsFlag,  string ocFlag,  double orderPrice, int orderQty)
        {
            // Builds a trigger record and executes it. If the quotation service knows serverCode,
            // its ServerCode and KnockPrice are used; otherwise the raw code and the strategy's
            // TriggerPrice are used. The record replaces Execution.TriggerInfo.
            var symbol = StrategyTradeCenter.Quotation.GetSymbol(serverCode);
            Execution.TriggerInfo = new StrategyTriggerInfo()
            {
                StkId = symbol == null ? serverCode : symbol.ServerCode,
                BarNum = barNum,
                BSFlag = bsFlag,
                OCFlag = ocFlag,
                TriggeredTime = StrategyTradeCenter.DateTimeHelper.Now,
                TriggerPrice = symbol == null ? TriggerPrice : symbol.KnockPrice,
                OrderPrice = orderPrice,
                OrderQty = orderQty
            };

            return Execute(Execution.TriggerInfo);
        }
        /// <summary>
        /// 开始策略
        /// </summary>
        public override void Start()
        {
            // Locks on the instance, and a repeated Start while already Listening returns before
            // OnStarted runs again. This strategy is registered as the ScriptStrategy of the
            // script's strategy data context before OnStarted is called.
            lock (this)
            {
                if (StrategyState == StrategyState.Listening)
                {
                    return;
                }
                StrategyState = StrategyState.Listening;
                if (Script != null)
                {
                    var sfdc = StrategyDataContext.GetStrategyDataContext(Script.DataContext);
                    sfdc.ScriptStrategy = this;
                }
                if (IsValid()) Script.CallFunction("OnStarted", -1);
            }
        }

        /// <summary>
        /// 停止策略
        /// </summary>
        /// <param name="withdraw"></param>
        public override void Stop(bool withdraw = false)
        {
            // There is no state check here, so OnStoped runs on every call while the script is
            // valid. The registration made by Start is then cleared and the state returns to
            // Prepared.
            lock (this)
            {
                if (IsValid()) Script.CallFunction("OnStoped", -1);
                if (Script != null)
                {
                    var sfdc = StrategyDataContext.GetStrategyDataContext(Script.DataContext);
                    sfdc.ScriptStrategy = null;
                }

                StrategyState = StrategyState.Prepared;
            }
        }

        /// <summary>
        /// 处理Tick和K线Step事件
        /// </summary>
        public override bool OnTick(int barNum = -1, bool isShift = false, string stkId = "")
        {
            // Acts only while Listening and trading is allowed, but always returns true. The price
            // and quantity strategies refresh OrderPrice and OrderQty before the script runs, so
            // it sees current values.
            if (StrategyState == StrategyState.Listening && AllowTrade)
            {
                if (UsePriceStrategy)
                {
                    OrderPrice = Execution.PriceStrategy.GetOrderPrice();
                }

                if (UseQuantityStrategy)
                {
                    OrderQty = Execution.QuantityStrategy.GetOrderQty();
                }

                if (IsValid())
                {
                    // In NextBar mode the script runs on the previous bar, and only when the bar
                    // shifts; in IntraBar mode it runs on every tick for the current bar.
                    if (isShift && TriggerMode == TriggerMode.NextBar)
                    {
                        Script.CallFunction("OnTick", barNum - 1, stkId, null);
                    }
                    else if (TriggerMode == TriggerMode.IntraBar)
                    {
                        Script.CallFunction("OnTick", barNum, stkId, null);
                    }
                }

                OnPropertyChanged("TriggerPrice");
            }

            return true;
        }

        /// <summary>
        /// 定时事件触发
        /// </summary>
        public override bool OnTimer(int barNum = -1)
        {
            // Unlike OnTick, this also runs in the Triggered state, and it passes barNum to the
            // script's OnTimer unchanged whatever the trigger mode.
            if (StrategyState == StrategyState.Listening || StrategyState == StrategyState.Triggered)
            {
                if (AllowTrade)
                {
                    if (UsePriceStrategy)
                    {
                        OrderPrice = Execution.PriceStrategy.GetOrderPrice();
                    }

                    if (UseQuantityStrategy)
                    {
                        OrderQty = Execution.QuantityStrategy.GetOrderQty();
                    }

                    if (IsValid())
                    {
                        Script.CallFunction("OnTimer", barNum);
                    }

                    OnPropertyChanged("TriggerPrice");
                }
            }

            return true;
        }

        /// <summary>
        /// 触发策略重置
        /// </summary>
        protected internal override void Reset()
        {
            // The script's own state is reset before the base strategy resets.
            if (Script != null) Script.Reset();
            base.Reset();
        }

        /// <summary>
        /// 添加具体关联策略验证
        /// </summary>
        /// <param name="detailStrategy"></param>
        public override void CheckNewDetailStrategy(DetailStrategyBase detailStrategy)
        {
            // After the base checks, any trigger strategy is refused. A price or quantity strategy
            // whose type is not None is refused unless the script enabled that kind, and each
            // refusal throws TradeStrategyException.
            base.CheckNewDetailStrategy(detailStrategy);
            if (detailStrategy is TriggerStrategy)
            {
                throw new TradeStrategyException("扩展的脚本策略不能使用其他触发策略");
            }
            else if (detailStrategy is PriceStrategy)
            {
                if (!UsePriceStrategy && (detailStrategy as PriceStrategy).Type != PriceStrategyType.None)
                {
                    throw new TradeStrategyException("当前交易策略不需要使用价格策略");
                }
            }
            else if (detailStrategy is QuantityStrategy)
            {
                if (!UseQuantityStrategy && (detailStrategy as QuantityStrategy).Type != QuantityStrategyType.None)
                {
                    throw new TradeStrategyException("当前交易策略不需要使用数量策略");
                }
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public override void Dispose()
        {
            // Detaches this strategy from the script's strategy data context, then drops the
            // script through the property so that it is released.
            var sfdc = Script == null ? null : StrategyDataContext.GetStrategyDataContext(Script.DataContext);
            if (sfdc != null) sfdc.ScriptStrategy = null;

            if (Script != null) Script = null;
        }
    }
}
