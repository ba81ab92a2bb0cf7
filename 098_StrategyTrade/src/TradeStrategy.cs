/*
 * Models one tradable strategy that waits for a trigger condition, places and follows orders
 * through an execution part, and keeps its parameters and results serializable for both
 * DataContract and Xml. The usual order of calls is construct, SetDataContext, Initialize (fills
 * blank flags and moves to Prepared), then Start (arms the trigger and moves to Listening). OnTick
 * sends each bar to the trigger while listening, or to the execution once triggered. A firing
 * trigger calls Execute. Knocked, Canceled and Finishied events from the execution update the
 * shared TradeInfo, HisTradeInfos and StrategyState, and a loop strategy can restart the cycle.
 * Through PrevStrategy, a strategy in a combo subscribes to the previous strategy's events and
 * refreshes its own parameters whenever that one changes, trades or finishes.
 */
using Formula;
using StrategyTrade.Interfaces;
using static StrategyTrade.StrategyTradeCenter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace StrategyTrade
{
    #region 适用于Xml序列化的交易策略类
    /// <summary>
    /// KnownType lists the derived strategies so a DataContractSerializer can read them back
    /// through a TradeStrategy-typed member such as PrevStrategy.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ComboTradeStrategy))]
    [KnownType(typeof(LimitPriceStrategy))]
    [KnownType(typeof(ScriptStrategy))]
    public class TradeStrategy : DetailStrategyBase
    {
        /// <summary>
        /// Name under which a StrategyActivity leaves its strategy in the workflow context.
        /// </summary>
        public const string PARMNAME_LatestTradeStrategy = "LatestTradeStrategy";

        /// <summary>
        /// Both flags start empty, and Initialize fills them only while they are blank, so a value
        /// that was read back or set earlier is kept.
        /// </summary>
        private string _BSFlag = string.Empty;
        private string _OCFlag = string.Empty;

        /// <summary>
        /// 策略数据上下文
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public Formula.FormulaDataContext DataContext { get; protected set; }
        /// <summary>
        /// 上一个交易策略（此属性只在服务端处理，客户端无须保存）
        /// </summary>
        [XmlIgnore]
        [DataMember(Order = 10, EmitDefaultValue = false)]
        public virtual TradeStrategy PrevStrategy
        {
            get
            {
                return _PrevStrategy;
            }
            set
            {
                // OnPrevStrategyChanged subscribes to the new previous strategy. An earlier
                // previous strategy stays subscribed until it next raises an event, and then the
                // PrevStrategy_* handlers detach it because it is no longer the current sender.
                _PrevStrategy = value;
                OnPrevStrategyChanged();
                OnPropertyChanged("PrevStrategy");
            }
        }

        /// <summary>
        /// 授权码
        /// </summary>
        [XmlAttribute]
        [DataMember(Order = 20, EmitDefaultValue = false)]
        public virtual string AuthCode
        {
            get
            {
                return _AuthCode;
            }
            set
            {
                _AuthCode = value;
                OnPropertyChanged("AuthCode");
            }
        }

        /// <summary>
        /// 分单编号
        /// </summary>
        [XmlAttribute]
        [DataMember(Order = 30, EmitDefaultValue = false)]
        public long DetailNo { get { return _DetailNo; } set { _DetailNo = value; OnPropertyChanged("DetailNo"); } }
        /// <summary>
        /// 组合序号（此属性只在服务端处理，客户端无须保存）
        /// </summary>
        [XmlAttribute]
        [DataMember(Order = 40, EmitDefaultValue = false)]
        public long ComboNo { get { return _ComboNo; } set { _ComboNo = value; OnPropertyChanged("ComboNo"); } }
        /// <summary>
        /// 投资标的代码
        /// </summary>
        [XmlAttribute]
        [DataMember(Order = 50, EmitDefaultValue = false)]
        public virtual string StkID { get { return _StkID; } set { _StkID = value; OnPropertyChanged("StkID"); } }
        /// <summary>
        /// 投资账户
        /// </summary>
        [XmlAttribute]
        [DataMember(Order = 60, EmitDefaultValue = false)]
        public long AcctId
        {
            get { return _AcctId; }
            set
            {
                _AcctId = value;
                OnPropertyChanged("AcctId");
            }
        }
        /// <summary>
        /// 触发主体
        /// </summary>
        [DataMember(Order = 70, EmitDefaultValue = false)]
        [XmlAttribute]
        public TriggerMode TriggerMode
        {
            get { return _TriggerMode; }
            set
            {
                _TriggerMode = value;
                OnPropertyChanged("TriggerMode");
            }
        }

        /// <summary>
        /// 允许交易
        /// </summary>
        // Written when false too: the preset classes' constructors allow trading, so an absent
        // value would put a paused strategy back allowed.
        [DataMember(Order = 80)]
        [XmlAttribute]
        public virtual bool AllowTrade
        {
            get { return _AllowTrade; }
            set
            {
                // Pausing a strategy that is executing asks the user first. Answering No leaves
                // the value unchanged. Pause(true) stops the execution and withdraws its orders,
                // sets the state back to Listening and then sets AllowTrade = false, which
                // re-enters this setter without prompting because the state is no longer
                // Triggered.
                if (StrategyState == StrategyState.Triggered)
                {
                    if (MessageBoxBase.MessageBoxResult.Yes != MessageBox.ShowConfirm("策略已触发执行，暂停策略会自动撤单,是否继续？", "警告信息", MessageBoxBase.ConfirmType.YesNo,
                        MessageBoxBase.MessageBoxResult.No))
                        return;
                    Pause(true);
                }
                // The value passed in is stored after Pause, so this assignment decides the final
                // value even though Pause has already written false.
                _AllowTrade = value;
                OnPropertyChanged("AllowTrade");
                OnPropertyChanged("StateText");
            }
        }

        /// <summary>
        /// 允许多开单
        /// </summary>
        [DataMember(Order = 85, EmitDefaultValue = false)]
        [XmlAttribute]
        public virtual bool AllowMultiOrders
        {
            get { return _AllowMultiOrders; }
            set
            {
                _AllowMultiOrders = value;
                OnPropertyChanged("AllowMultiOrders");
            }
        }
        /// <summary>
        /// 当前状态（此属性只在服务端处理，客户端无须保存）
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public StrategyState StrategyState
        {
            get { return _StrategyState; }
            protected internal set
            {
                _StrategyState = value;
                // StateChanged subscribers run before the StrategyState and StateText property
                // notifications go out.
                if (StateChanged != null)
                    StateChanged(this, EventArgs.Empty);
                OnPropertyChanged("StrategyState");
                OnPropertyChanged("StateText");
            }
        }

        private TradeStrategy _PrevStrategy;
        private string _AuthCode;
        private long _DetailNo;
        private long _ComboNo;
        protected string _StkID;
        private long _AcctId;
        private TriggerMode _TriggerMode;
        private bool _AllowTrade;
        private bool _AllowMultiOrders;
        private StrategyState _StrategyState;

        /// <summary>
        /// 状态改变事件
        /// </summary>
        public event EventHandler StateChanged;

        /// <summary>
        /// 真实执行委托动作前是否需要确认
        /// </summary>
        [XmlAttribute]
        [DataMember(Order = 90, EmitDefaultValue = false)]
        public virtual bool OrderConfirm
        {
            get { return _OrderConfirm; }
            set
            {
                _OrderConfirm = value;
                OnPropertyChanged("OrderConfirm");
            }
        }
        /// <summary>
        /// 触发事件
        /// </summary>
        public event EventHandler<TriggerEventArgs> Triggered;
        /// <summary>
        /// 成交完成事件
        /// </summary>
        public event EventHandler Finishied;
        /// <summary>
        /// 处理完一次指令
        /// </summary>
        public event EventHandler<TradeInfoEventArgs> OneLoopFinishied;
        /// <summary>
        /// 委托撤销事件
        /// </summary>
        public event EventHandler<TradeInfoEventArgs> Canceled;
        /// <summary>
        /// 有成交事件
        /// </summary>
        public event EventHandler<TradeInfoEventArgs> Knocked;
        /// <summary>
        /// 参数改变事件
        /// </summary>
        public event EventHandler ParametersChanged;
        private bool _OrderConfirm;
        private AccountBase _Account;
        private object _InvokeControl;
        /// <summary>
        /// 投资账户
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public virtual AccountBase Account
        {
            get { return _Account; }
            set
            {
                _Account = value;
                OnPropertyChanged("Account");
            }
        }

        /// <summary>
        /// UI线程
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public virtual object InvokeControl
        {
            get { return _InvokeControl; }
            set { _InvokeControl = value; OnPropertyChanged("InvokeControl"); }
        }
        /// <summary>
        /// 策略类型定义信息
        /// </summary>
        [XmlElement]
        [DataMember(Order = 100, EmitDefaultValue = false)]
        public virtual StrategyTypeInfo TypeInfo
        {
            get { return _StrategyTypeInfo; }
            set { _StrategyTypeInfo = value; OnPropertyChanged("StrategyTypeInfo"); }
        }
        protected StrategyTypeInfo _StrategyTypeInfo;

        /// <summary>
        /// 交易方向B买S卖
        /// </summary>
        [DataMember(Order = 110, EmitDefaultValue = false)]
        [XmlAttribute]
        public string BSFlag
        {
            get { return _BSFlag; }
            set
            {
                _BSFlag = value;
                // TradeInfo.BSFlag mirrors the flag so trade records carry the direction. The
                // parameter list is left alone while reading back, so stored parameters are not
                // overwritten with values that are only half restored.
                TradeInfo.BSFlag = _BSFlag;
                if (!InDeserialzing)
                    SetParameterValue<string>("BSFlag", _BSFlag);
                OnPropertyChanged("BSFlag");
            }
        }

        /// <summary>
        /// 开平仓
        /// </summary>
        [DataMember(Order = 120, EmitDefaultValue = false)]
        [XmlAttribute]
        public string OCFlag
        {
            get { return _OCFlag; }
            set
            {
                _OCFlag = value;
                TradeInfo.OCFlag = _OCFlag;
                OnPropertyChanged("OCFlag");
            }
        }

        /// <summary>
        /// 触发表达式的值（或计算公式的值）
        /// </summary>
        [DataMember(Order = 130, EmitDefaultValue = false)]
        [XmlIgnore]
        public virtual double TriggerPrice
        {
            get
            {
                // Rounded to three decimals for display and storage, e.g. an expected price of
                // 12.34567 reads as 12.346.
                return Math.Round(Trigger.ExpectPrice, 3);
            }
            set
            {
                // Once the strategy has fired or completed, the trigger price is frozen, and later
                // writes are silently ignored.
                if ((StrategyState == StrategyState.Triggered) || (StrategyState == StrategyState.Finished))
                    return;
                if (Trigger != null)
                    Trigger.ExpectPrice = value;
                OnPropertyChanged("TriggerPrice");
            }
        }

        /// <summary>
        /// 基准价格的参考对象，无参考对象将使用预期价
        /// </summary>
        [DataMember(Order = 140, EmitDefaultValue = false)]
        [XmlAttribute]
        public BasePriceType BasePriceType
        {
            get { return _BasePriceType; }
            set
            {
                _BasePriceType = value;
                // Changing the reference price recomputes IntervalTicks from the current trigger
                // price and the symbol's latest price.
                CalcIntervalTicks();
                OnPropertyChanged("BasePriceType");
            }
        }
        private BasePriceType _BasePriceType;

        /// <summary>
        /// 相对于触发价格的最小变动跳数
        /// </summary>
        [DataMember(Order = 150, EmitDefaultValue = false)]
        [XmlAttribute]
        public int IntervalTicks
        {
            get { return _IntervalTicks; }
            set
            {
                _IntervalTicks = value;
                OnPropertyChanged("IntervalTicks");
            }
        }
        private int _IntervalTicks = 0;

        /// <summary>
        /// 是否为循环策略
        /// </summary>
        public bool IsLoopable
        {
            get
            {
                // Only the first LoopStrategy counts. AddSpecialStrategy keeps at most one of them
                // in the list.
                var loopStrategy = SpecialStrategies.OfType<LoopStrategy>().FirstOrDefault();
                return loopStrategy != null && loopStrategy.IsLoopable;
            }
        }

        /// <summary>
        /// 触发方式（表达式或脚本）
        /// </summary>
        [DataMember(Order = 160, EmitDefaultValue = false)]
        [XmlElement]
        public virtual TriggerStrategy Trigger
        {
            get
            {
                return _Trigger;
            }
            set
            {
                // A null value is ignored, so after construction Trigger always holds some
                // trigger.
                if (value == null)
                    return;
                // CheckNewDetailStrategy throws for a state or trigger type that is not allowed,
                // before anything is replaced.
                if (!InDeserialzing)
                    CheckNewDetailStrategy(value);
                // The new trigger takes over the comparison direction of the one it replaces,
                // except while reading back, where the stored value is kept.
                if ((_Trigger != null) && (!InDeserialzing))
                    value.IsGreaterThan = _Trigger.IsGreaterThan;
                _Trigger = value;
                _Trigger.TradeStrategy = this;
                // When the strategy is already listening, the new trigger is wired and initialized
                // at once. Removing a handler before adding it keeps a single subscription if the
                // same handler is already attached.
                if (StrategyState == StrategyState.Listening)
                {
                    _Trigger.Triggered -= Trigger_Triggered;
                    _Trigger.Triggered += Trigger_Triggered;
                    _Trigger.ExpectPriceChanged -= Trigger_ExpectPriceChanged;
                    _Trigger.ExpectPriceChanged += Trigger_ExpectPriceChanged;
                    _Trigger.Initialize();
                }
                // Parameters are pushed only once a symbol exists, and not while it is read back (a
                // combo's legs come later). OnSetParameters throws if the state is Triggered or Finished.
                if (!string.IsNullOrWhiteSpace(StkID) && !InDeserialzing)
                    OnSetParameters();
                OnPropertyChanged("Trigger");
                OnPropertyChanged("TriggerPrice");
            }
        }
        protected TriggerStrategy _Trigger;

        /// <summary>
        /// 特殊策略
        /// </summary>
        [XmlArray]
        [DataMember(Order = 170, EmitDefaultValue = false)]
        public List<SpecialStrategy> SpecialStrategies
        {
            get { return _SpecialStrategies; }
            set
            {
                _SpecialStrategies = value;
                OnPropertyChanged("SpecialStrategies");
            }
        }
        private List<SpecialStrategy> _SpecialStrategies;

        /// <summary>
        /// 执行方式
        /// </summary>
        [DataMember(Order = 180, EmitDefaultValue = false)]
        [XmlElement]
        public ExecutionStrategy Execution
        {
            get
            {
                return _Execution;
            }
            set
            {
                // A null value is ignored. The old execution's ParametersChanged handler is
                // removed first, so a replaced execution can no longer update this strategy's
                // TradeInfo.
                if (value == null)
                    return;
                if (_Execution != null)
                {
                    _Execution.ParametersChanged -= _Execution_ParametersChanged;
                }
                _Execution = value;
                _Execution.TradeStrategy = this;
                _Execution.ParametersChanged += _Execution_ParametersChanged;
                OnPropertyChanged("Execution");
            }
        }
        protected ExecutionStrategy _Execution;

        private void _Execution_ParametersChanged(object sender, EventArgs e)
        {
            // Only changes from the current execution are copied into TradeInfo.
            if (sender == Execution)
                RefreshTradeInfo();
        }

        #region 不需序列化的属性
        /// <summary>
        /// 当前状态描述
        /// </summary>
        [IgnoreDataMember]
        [XmlIgnore]
        public string StateText
        {
            get
            {
                // A paused strategy always shows as paused, whatever its state.
                if (!AllowTrade)
                    return "暂停";
                switch (StrategyState)
                {
                    case StrategyState.Unprepared:
                        return "未就绪";
                    case StrategyState.Prepared:
                        return "就绪";
                    case StrategyState.Listening:
                        return "未触发";
                    case StrategyState.Triggered:
                        return "执行中";
                    case StrategyState.Finished:
                        return "已完成";
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// 当前策略和细分策略全部参数
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public override List<ScriptParameter> Parameters
        {
            // A new list is built on every read, in this order: the strategy's own parameters,
            // then the trigger's, then the execution's. Adding to the returned list does not
            // change any of the sources, and names that occur in more than one part appear more
            // than once.
            get
            {
                List<ScriptParameter> ls = new List<ScriptParameter>();
                ls.AddRange(_Parameters);
                if (Trigger != null)
                    ls.AddRange(Trigger.Parameters);
                if (Execution != null)
                    ls.AddRange(Execution.Parameters);
                return ls;
            }
        }

        /// <summary>
        /// 历史成交数据
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public List<TradeInfo> HisTradeInfos
        {
            get { return _HisTradeInfos; }
            private set
            {
                _HisTradeInfos = value;
                OnPropertyChanged("HisTradeInfos");
            }
        }
        private List<TradeInfo> _HisTradeInfos;

        /// <summary>
        /// 当前成交信息
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public TradeInfo TradeInfo
        {
            get { return _TradeInfo; }
            protected set
            {
                _TradeInfo = value;
                OnPropertyChanged("TradeInfo");
            }
        }
        private TradeInfo _TradeInfo;
        /// <summary>
        /// 委托单
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public OrderBase Order
        {
            get { return _Order; }
            set
            {
                _Order = value;
                OnPropertyChanged("Order");
            }
        }
        private OrderBase _Order;
        #endregion

        /// <summary>
        /// 占位
        /// </summary>
        public TradeStrategy()
        {
            // After construction DetailNo and ComboNo are -1, trading is allowed, orders need
            // confirmation, the trigger is a fixed-price trigger and an empty ExecutionStrategy is
            // attached. StkID is still empty here, so the Trigger setter does not push parameters
            // yet.
            AuthCode = null;
            ComboNo = -1;
            DetailNo = -1;
            AllowTrade = true;
            OrderConfirm = true;
            SpecialStrategies = new List<SpecialStrategy>();
            Trigger = new TriggerStrategy() { Type = TriggerStrategyType.FixPrice };
            BasePriceType = BasePriceType.None;
            IntervalTicks = 0;
            Execution = new ExecutionStrategy();
        }

        /// <summary>
        /// 类型初始化
        /// </summary>
        protected internal override void OnConstruct()
        {
            // Creates the per-instance collections, a fresh TradeInfo and an order bound to this
            // strategy through the order factory.
            base.OnConstruct();
            HisTradeInfos = new List<TradeInfo>();
            _Parameters = new List<ScriptParameter>();
            TradeInfo = new TradeInfo();
            Order = OrderManagerFactory.CreateOrder(this);
        }

        /// <summary>
        /// 复制出另一个策略实例
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // The copy is forced to Prepared before its Trigger is assigned, because that setter
            // calls CheckNewDetailStrategy, which throws for Triggered or Finished.
            TradeStrategy x = (base.Clone() as TradeStrategy);
            x._StrategyState = StrategyState.Prepared;
            // Trigger, execution, special strategies and parameters are cloned one by one, so
            // changing the copy's parts leaves the source untouched. A null part on the source is
            // skipped by the copy's setter.
            x.Execution = Execution == null ? null : Execution.Clone() as ExecutionStrategy;
            x.Trigger = Trigger == null ? null : Trigger.Clone() as TriggerStrategy;
            x.SpecialStrategies = new List<SpecialStrategy>(SpecialStrategies.Select(m => m.Clone() as SpecialStrategy));
            x.PrevStrategy = null;
            x.HisTradeInfos = new List<TradeInfo>();
            x._Parameters.AddRange(_Parameters.Select(m => m.Clone() as ScriptParameter));
            x.DataContext = null;
            x.StrategyState = StrategyState.Prepared;
            // The copy gets its own order object, and all its event lists are emptied, so
            // subscribers to the source get no events from the copy.
            x.Order = OrderManagerFactory.CreateOrder(x);
            x.Triggered = null;
            x.Finishied = null;
            x.OneLoopFinishied = null;
            x.Canceled = null;
            x.Knocked = null;
            x.ParametersChanged = null;
            x.StateChanged = null;
            x.StrategyState = StrategyState.Prepared;
            return x;
        }

        /// <summary>
        /// 数据上下文
        /// </summary>
        /// <param name="fdc"></param>
        public virtual void SetDataContext(FormulaDataContext fdc)
        {
            // OnTick reads both the logger and the bar source from this context, so it must be set
            // before the first tick.
            DataContext = fdc;
        }

        protected virtual void AddScriptParameter(ScriptParameter sp)
        {
            // Inserts by name or updates an existing entry: if a parameter with the same name
            // exists, only its Value is replaced and the existing object stays in the list.
            var sp1 = _Parameters.FirstOrDefault(x => x.Name == sp.Name);
            if (sp1 == null)
            {
                _Parameters.Add(sp);
            }
            else
            {
                sp1.Value = sp.Value;
            }
        }

        protected virtual void RemoveScriptParameter(string name)
        {
            // Removes every parameter with that name. An unknown name does nothing.
            _Parameters.RemoveAll(x => x.Name == name);
        }

        #region 方法
        /// <summary>
        /// 初始化模型
        /// </summary>
        public virtual void Initialize()
        {
            // The symbol lookup may return null (unknown or empty StkID). Each rule below treats a
            // null symbol as "not a future or option".
            var si = StrategyTradeCenter.Quotation.GetSymbol(StkID);
            if (string.IsNullOrWhiteSpace(OCFlag))
                OCFlag = ((TypeInfo == null) || (TypeInfo.Flag == 1)) ? "O" : "C";
            if (string.IsNullOrWhiteSpace(BSFlag))
            {
                // For futures and options in a combo, the direction follows the previous leg: the
                // same open/close flag keeps its direction, and a different one reverses it. E.g.
                // previous "O"/"B" and this one "C" gives "S".
                if ((PrevStrategy != null) && (si != null) && ((si.SymbolType == SymbolType.Future) || (si.SymbolType == SymbolType.Option)))
                {
                    if (PrevStrategy.OCFlag == OCFlag)
                        BSFlag = PrevStrategy.BSFlag;
                    else
                        BSFlag = PrevStrategy.BSFlag == "B" ? "S" : "B";
                }
            }
            // If no direction was derived, futures and options default to buy, and other symbols
            // take buy or sell from TypeInfo.Flag the same way OCFlag does.
            if (string.IsNullOrWhiteSpace(BSFlag))
            {
                if (si != null && ((si.SymbolType == SymbolType.Future) || (si.SymbolType == SymbolType.Option)))
                    BSFlag = "B";
                else
                    BSFlag = ((TypeInfo == null) || (TypeInfo.Flag == 1)) ? "B" : "S";
            }
            // The direction becomes an editable list parameter only when there is no type info or
            // the symbol is a future or option. AddScriptParameter updates an existing BSFlag
            // entry in place, so repeated calls do not add copies.
            if (TypeInfo == null || ((si != null) && ((si.SymbolType == SymbolType.Future) || (si.SymbolType == SymbolType.Option))))
                AddScriptParameter(new ScriptParameter("BSFlag", "买卖方向", ScriptParameterType.LIST, BSFlag, new List<object> { "B-买入", "S-卖出" }, string.Empty));
            if (Trigger != null)
                Trigger.Initialize();
            if (Execution != null)
                Execution.Initialize();
            // Prepared is set last, after both parts are initialized.
            StrategyState = StrategyState.Prepared;
        }

        /// <summary>
        /// 保存新的子策略
        /// </summary>
        public virtual void CheckNewDetailStrategy(DetailStrategyBase detailStrategy)
        {
            if (detailStrategy == null) return;
            // Detail strategies cannot change while the strategy is executing or after it has
            // finished. This check runs before any type-specific rule.
            if ((StrategyState == StrategyState.Finished) || (StrategyState == StrategyState.Triggered))
                throw new TradeStrategyException("当前状态不允许修改细分策略");
            if (detailStrategy is TriggerStrategy)
            {
                TriggerStrategy ts = detailStrategy as TriggerStrategy;
                // A trigger on the previous leg's traded price needs a previous strategy, so it is
                // rejected on a standalone strategy. Timer triggers are always rejected.
                if (PrevStrategy == null && ts.Type == TriggerStrategyType.KnockPrice)
                    throw new TradeStrategyException("必须在组合策略中才能使用成交价格触发策略");
                if (ts.Type == TriggerStrategyType.Timer)
                    throw new TradeStrategyException("暂不支持定时触发策略");
            }
            else if (detailStrategy is SpecialStrategy)
            {
                // Loop and price strategies are accepted with no further checks. Other special
                // strategies fall through and are accepted as well.
                if (detailStrategy is LoopStrategy)
                    return;
            }
            else if (detailStrategy is PriceStrategy)
            {
                return;
            }
            else if (detailStrategy is QuantityStrategy)
            {
                var qs = detailStrategy as QuantityStrategy;
                // The traded-quantity rule, like the traded-price trigger, needs a previous leg.
                if (qs.Type == QuantityStrategyType.KnockQuantity && PrevStrategy == null)
                    throw new TradeStrategyException("必须在组合策略中才能使用成交数量策略");
            }
        }

        /// <summary>
        /// 添加特殊策略
        /// </summary>
        /// <param name="specialStrategy"></param>
        public virtual void AddSpecialStrategy(SpecialStrategy specialStrategy, bool replace = false)
        {
            // Only LoopStrategy is handled. Any other special strategy is ignored without an
            // error.
            if (specialStrategy == null) return;
            if (specialStrategy is LoopStrategy)
            {
                // An existing loop is kept unless replace is true, and a replacement removes every
                // old loop before the new one is added.
                if (SpecialStrategies.OfType<LoopStrategy>().Count() > 0 && !replace) return;
                SpecialStrategies.RemoveAll(x => x is LoopStrategy);
                SpecialStrategies.Add(specialStrategy);
                OnPropertyChanged("IsLoopable");
            }
        }

        /// <summary>
        /// 刷新参数
        /// </summary>
        public virtual void Refresh()
        {
            SetParameters();
        }

        protected virtual void SetParameters()
        {
            // Pushes account, name and symbol into TradeInfo, lets the trigger and execution
            // recompute, copies their results back, and then raises ParametersChanged. In a combo
            // that event makes the next strategy Refresh, so changes flow down the chain of legs.
            TradeInfo.Account = Account;
            TradeInfo.StrategyName = Name;
            TradeInfo.StkId = StkID;
            if (Trigger != null)
                Trigger.OnSetParameters();
            if (Execution != null)
                Execution.OnSetParameters();
            RefreshTradeInfo();
            if (ParametersChanged != null)
                ParametersChanged(this, EventArgs.Empty);
            OnPropertyChanged("TriggerPrice");
        }

        private void RefreshTradeInfo()
        {
            // Copies the trigger's expected price and the execution's order and traded figures
            // into TradeInfo. PriceStrategy is read directly, so the execution must already have
            // one.
            if (Trigger != null)
                TradeInfo.TriggerPrice = Trigger.ExpectPrice;
            if (Execution != null)
            {
                TradeInfo.OrderPrice = Execution.OrderPrice;
                TradeInfo.OrderPriceText = Execution.PriceStrategy.OrderPriceText;
                TradeInfo.OrderQty = Execution.OrderQty;
                TradeInfo.KnockPrice = Execution.KnockPrice;
                TradeInfo.KnockQty = Execution.KnockQty;
            }
        }

        public override void OnSetParameters()
        {
            // Parameter edits are rejected while the strategy is executing or after it has
            // finished, before the base or the detail strategies see them.
            if (StrategyState == StrategyState.Triggered)
                throw new TradeStrategyException("策略已被触发执行，不允许修改参数");
            if (StrategyState == StrategyState.Finished)
                throw new TradeStrategyException("策略已执行完成，不允许修改参数");
            base.OnSetParameters();
            SetParameters();
        }

        /// <summary>
        /// 设置基准价格
        /// </summary>
        public virtual void SetBasePriceType(BasePriceType basePriceType)
        {
            // The BasePriceType setter already recalculates, so IntervalTicks is computed twice
            // with the same inputs.
            BasePriceType = basePriceType;
            CalcIntervalTicks();
        }

        internal void CalcIntervalTicks()
        {
            // Only NewPrice is calculated. With None, any other type, or an unknown symbol,
            // IntervalTicks keeps its current value.
            if (BasePriceType == BasePriceType.None) return;
            var si = StrategyTradeCenter.Quotation.GetSymbol(StkID);
            if (si == null) return;
            switch (BasePriceType)
            {
                case BasePriceType.NewPrice:
                    {
                        // The tick count is the distance from the latest traded price to the
                        // expected price in price units. E.g. expected 10.05, latest 10.00, unit
                        // 0.01 gives 5, and a price below the latest gives a negative count.
                        // Math.Round rounds a midpoint to even, so 2.5 ticks becomes 2.
                        if (Trigger != null)
                            IntervalTicks = (int)Math.Round((Trigger.ExpectPrice - si.KnockPrice) / si.OrderPriceUnit, 0);
                        else
                            IntervalTicks = (int)Math.Round((TriggerPrice - si.KnockPrice) / si.OrderPriceUnit, 0);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// 策略开始监听
        /// </summary>
        public virtual void Start()
        {
            // Locking on the instance keeps Start and Stop from running at the same time. A
            // strategy that is already listening is left as it is.
            lock (this)
            {
                if (StrategyState == StrategyState.Listening)
                    return;
                if (Trigger != null)
                {
                    Trigger.Triggered -= Trigger_Triggered;
                    Trigger.Triggered += Trigger_Triggered;
                    Trigger.ExpectPriceChanged -= Trigger_ExpectPriceChanged;
                    Trigger.ExpectPriceChanged += Trigger_ExpectPriceChanged;
                    Trigger.Initialize();
                    // Arming converts the trigger to a fixed-price type and the quantity to a
                    // fixed-quantity type. Stop turns both back with RestorePriceType and
                    // RestoreQuantityType.
                    Trigger.ConvertToFixPriceType();
                }
                if (Execution != null && Execution.QuantityStrategy != null)
                {
                    Execution.QuantityStrategy.ConvertToFixQuantityType();
                }
                StrategyState = StrategyState.Listening;
            }
        }

        protected internal override void Reset()
        {
            // Clears the trade history, sets the state back to Prepared with a fresh TradeInfo,
            // resets the trigger, execution and every special strategy, and recomputes parameters
            // before the base reset.
            HisTradeInfos.Clear();
            Clear();
            foreach (var spec in SpecialStrategies)
            {
                spec.Reset();
            }
            base.Reset();
        }

        private void Clear()
        {
            // Prepared is set before Refresh, so SetParameters runs against a strategy that is not
            // executing.
            StrategyState = StrategyState.Prepared;
            TradeInfo = new TradeInfo();
            Reset(Trigger);
            Reset(Execution);
            Refresh();
        }

        /// <summary>
        /// 暂停（主动暂停时更改状态）
        /// </summary>
        protected internal virtual void Pause(bool withdraw = false)
        {
            // Only an executing strategy is rolled back: the execution stops (withdrawing orders
            // if asked), the trigger is cleared and its handlers are attached again, and the state
            // returns to Listening so it can fire again once trading is allowed. In every case
            // AllowTrade ends as false.
            if (StrategyState == StrategyState.Triggered)
            {
                if (Execution != null) Execution.Stop(withdraw);
                if (Trigger != null)
                {
                    Trigger.IsTriggered = false;
                    Trigger.Triggered -= Trigger_Triggered;
                    Trigger.Triggered += Trigger_Triggered;
                    Trigger.ExpectPriceChanged -= Trigger_ExpectPriceChanged;
                    Trigger.ExpectPriceChanged += Trigger_ExpectPriceChanged;
                }
                this.StrategyState = StrategyState.Listening;
            }
            AllowTrade = false;
        }

        /// <summary>
        /// 停止策略
        /// </summary>
        public virtual void Stop(bool withdraw = false)
        {
            lock (this)
            {
                // Detaches from the trigger and the execution and stops the execution, but leaves
                // StrategyState unchanged. The execution's Knocked handler stays attached.
                if (Trigger != null)
                {
                    Trigger.RestorePriceType();
                    Trigger.Triggered -= Trigger_Triggered;
                    Trigger.ExpectPriceChanged -= Trigger_ExpectPriceChanged;
                }
                if (Execution != null)
                {
                    Execution.QuantityStrategy.RestoreQuantityType();
                    Execution.Finishied -= Execution_Finishied;
                    Execution.Canceled -= Execution_Canceled;
                    Execution.Stop(withdraw);
                }
            }
        }

        public virtual bool OnTick(int barNum = -1, bool isShift = false, string stkId = "")
        {
            // A negative barNum counts back from the end of the data source, e.g. with 100 bars,
            // -1 becomes 99, the last bar.
            DataContext.LogHelper.LogDebugMsg("TradeStrategy.OnTick({0}, {1}, {2})", barNum, isShift, stkId);
            var dataSource = DataContext.DataSource;
            if (barNum < 0)
            {
                barNum = dataSource.Count + barNum;
            }
            // While listening and allowed to trade, ticks go to the trigger. Once triggered, they
            // go to the execution. Any other state ignores the tick, and the method returns true
            // in every case.
            if (StrategyState == StrategyState.Listening && AllowTrade && (!Trigger.IsTriggered))
            {
                Trigger.OnTick(barNum);
            }
            else if (StrategyState == StrategyState.Triggered && Trigger.IsTriggered)
            {
                Execution.OnTick(barNum);
            }
            return true;
        }

        public virtual bool OnTimer(int barNum = -1)
        {
            // A timer tick is handled exactly like a quote tick on the given bar, with no symbol.
            DataContext.LogHelper.LogDebugMsg("TradeStrategy.OnTimer");
            return OnTick(barNum);
        }

        /// <summary>
        /// 交易执行
        /// </summary>
        /// <returns></returns>
        public virtual OrderBase Execute(StrategyTriggerInfo sti)
        {
            // The state becomes Triggered first, so parameter edits made during execution are
            // rejected.
            StrategyState = StrategyState.Triggered;
            TradeInfo.StkId = sti.StkId;
            TradeInfo.TriggerPrice = sti.TriggerPrice;
            TradeInfo.TriggeredTime = sti.TriggeredTime;
            // Direction and open/close flags given in the trigger info win. Blank ones take the
            // strategy's own flags, and the trigger info object itself is filled in.
            if (string.IsNullOrWhiteSpace(sti.BSFlag))
                sti.BSFlag = BSFlag;
            if (string.IsNullOrWhiteSpace(sti.OCFlag))
                sti.OCFlag = OCFlag;
            TradeInfo.OrderBarNum = sti.BarNum;
            TradeInfo.BSFlag = sti.BSFlag;
            TradeInfo.OCFlag = sti.OCFlag;
            Execution.Initialize();
            // Handlers are removed before being added, so they stay single even when Execute runs
            // again in a loop.
            Execution.Finishied -= Execution_Finishied;
            Execution.Finishied += Execution_Finishied;
            Execution.Knocked -= Execution_Knocked;
            Execution.Knocked += Execution_Knocked;
            Execution.Canceled -= Execution_Canceled;
            Execution.Canceled += Execution_Canceled;
            Execution.TriggerInfo = sti;
            // The order price and quantity are read only after Start, once the execution has
            // worked them out.
            var order = Execution.Start();
            TradeInfo.OrderPrice = Execution.OrderPrice;
            TradeInfo.OrderQty = Execution.OrderQty;
            return order;
        }

        /// <summary>
        /// 触发价格被改变
        /// </summary>
        public void RaiseTriggerPriceChanged()
        {
            // Trigger price changes are ignored for any state whose enum value is above Listening.
            if (StrategyState > StrategyState.Listening)
                return;
            OnPropertyChanged("TriggerPrice");
            SetParameters();
        }
        private void Trigger_ExpectPriceChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("TriggerPrice");
        }

        private void Trigger_Triggered(object sender, TriggerEventArgs e)
        {
            try
            {
                // Detaching first makes one arming fire at most once. Pause or Start attaches the
                // handlers again.
                Trigger.Triggered -= Trigger_Triggered;
                Trigger.ExpectPriceChanged -= Trigger_ExpectPriceChanged;
                // Subscribers hear about the trigger before any order is placed.
                if (Triggered != null)
                    Triggered(this, e);
                Execute(e.Info);
            }
            catch (Exception)
            {
                // On failure the strategy is paused with withdrawal and the exception is passed
                // on. If a Triggered subscriber threw, the state is not yet Triggered, so Pause
                // only clears AllowTrade.
                Pause(true);
                throw;
            }
        }

        protected virtual void OnKnocked(TradeInfo ti)
        {
            // A fill updates only the order price and quantity here. The traded figures are copied
            // when the pass finishes.
            TradeInfo.OrderPrice = ti.OrderPrice;
            TradeInfo.OrderQty = ti.OrderQty;
        }

        protected virtual void OnFinishied(TradeInfo ti)
        {
            TradeInfo.FinishiedTime = ti.FinishiedTime;
            TradeInfo.OrderPrice = ti.OrderPrice;
            TradeInfo.OrderQty = ti.OrderQty;
            TradeInfo.KnockQty = ti.KnockQty;
            TradeInfo.KnockPrice = ti.KnockPrice;
            // A clone of TradeInfo goes into the history, so later changes to TradeInfo do not
            // change the entry.
            HisTradeInfos.Add(TradeInfo.Clone() as TradeInfo);
        }

        private void Execution_Knocked(object sender, TradeInfoEventArgs e)
        {
            // The strategy's own record is updated before outside Knocked subscribers run.
            OnKnocked(e.Info);
            if (Knocked != null)
                Knocked(this, new TradeInfoEventArgs(e.Info));
        }

        private void Execution_Canceled(object sender, TradeInfoEventArgs e)
        {
            // A cancellation stops the execution without withdrawing, reports an empty TradeInfo,
            // and ends the strategy as Finished, even when a loop strategy is present.
            Execution.Stop(false);
            if (Canceled != null)
                Canceled(this, new TradeInfoEventArgs(new TradeInfo()));
            StrategyState = StrategyState.Finished;
        }

        /// <summary>
        /// Runs when one pass of the execution completes. It stops the execution, records the pass
        /// in HisTradeInfos and raises OneLoopFinishied. If a loop strategy is present and Next()
        /// returns true, the strategy is cleared, given the loop's trigger price and restarted, and
        /// it returns before Finishied is raised. Finishied is raised and the state becomes
        /// Finished only when no loop strategy is present or the loop has ended. A combo runs it
        /// when the pass of the child that carries its trade completes.
        /// </summary>
        protected void Execution_Finishied(object sender, TradeInfoEventArgs e)
        {
            // Stopping without withdrawal keeps the orders that have already been placed.
            Execution.Stop(false);
            OnFinishied(e.Info);
            if (OneLoopFinishied != null)
                OneLoopFinishied(this, new TradeInfoEventArgs(TradeInfo));
            var loopStrategy = SpecialStrategies.OfType<LoopStrategy>().FirstOrDefault();
            if (loopStrategy != null)
            {
                if (loopStrategy.Next())
                {
                    //重新初始化
                    Clear();
                    TriggerPrice = loopStrategy.GetTriggerPrice();
                    Start();
                    return;
                }
                else
                {
                    // When the loop ends, TradeInfo sums all passes and averages the price
                    // weighted by quantity. E.g. 100 at 10 and 50 at 11 give quantity 150 and
                    // price (1000 + 550) / 150 = 10.333. If nothing traded, KnockPrice keeps the
                    // last pass's value.
                    TradeInfo.OrderQty = HisTradeInfos.Sum(x => x.OrderQty);
                    TradeInfo.KnockQty = HisTradeInfos.Sum(x => x.KnockQty);
                    if (TradeInfo.KnockQty != 0)
                        TradeInfo.KnockPrice = HisTradeInfos.Sum(x => x.KnockPrice * x.KnockQty) / TradeInfo.KnockQty;
                }
            }
            if (Finishied != null)
                Finishied(this, EventArgs.Empty);
            StrategyState = StrategyState.Finished;
        }

        /// <summary>
        /// All three previous-strategy hooks do the same Refresh. They are virtual so a subclass
        /// can react to each case on its own.
        /// </summary>
        protected internal virtual void OnPrevStrategyParamChanged()
        {
            Refresh();
        }

        protected internal virtual void OnPrevStrategyFinishied()
        {
            Refresh();
        }

        protected internal virtual void OnPrevStrategyKnocked()
        {
            Refresh();
        }

        protected internal virtual void OnPrevStrategyChanged()
        {
            // Subscribes to the new previous strategy's parameter, fill and finish events.
            // Removing each handler before adding it keeps one subscription when the same strategy
            // is set again.
            if (PrevStrategy != null)
            {
                PrevStrategy.ParametersChanged -= PrevStrategy_ParametersChanged;
                PrevStrategy.ParametersChanged += PrevStrategy_ParametersChanged;
                PrevStrategy.Knocked -= PrevStrategy_Knocked;
                PrevStrategy.Knocked += PrevStrategy_Knocked;
                PrevStrategy.Finishied -= PrevStrategy_Finishied;
                PrevStrategy.Finishied += PrevStrategy_Finishied;
            }
        }

        private void PrevStrategy_Knocked(object sender, TradeInfoEventArgs e)
        {
            // Events from any strategy that is no longer PrevStrategy make this handler
            // unsubscribe itself from that sender instead of refreshing.
            if (sender == PrevStrategy)
                OnPrevStrategyKnocked();
            else (sender as TradeStrategy).Knocked -= PrevStrategy_Knocked;
        }

        private void PrevStrategy_Finishied(object sender, EventArgs e)
        {
            if (sender == PrevStrategy)
                OnPrevStrategyFinishied();
            else (sender as TradeStrategy).Finishied -= PrevStrategy_Finishied;
        }

        private void PrevStrategy_ParametersChanged(object sender, EventArgs e)
        {
            if (sender == PrevStrategy)
                OnPrevStrategyParamChanged();
            else (sender as TradeStrategy).ParametersChanged -= PrevStrategy_ParametersChanged;
        }

        /// <summary>
        /// Carries one TradeInfo reference to event subscribers. The reference can only be set
        /// through the constructor.
        /// </summary>
        public class TradeInfoEventArgs : EventArgs
        {
            public TradeInfo Info { get; private set; }
            public TradeInfoEventArgs(TradeInfo info)
            {
                Info = info;
            }
        }

        /// <summary>
        /// Adds nothing to the base disposal.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion
    }
    #endregion
}
