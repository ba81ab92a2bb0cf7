namespace StrategyTrade
{
    using Formula;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// KnownType lists the concrete sub-strategy types that DataContract serialization may meet in
    /// Child and Children; a new sub-strategy type stored there must be added here or
    /// deserialization fails.
    /// </summary>
    [KnownType(typeof(ChaseOrHighSellStrategy))]
    [KnownType(typeof(ChaseBuyOrSellStrategy))]
    [DataContract]
    [KnownType(typeof(BracketsStrategy))]
    [KnownType(typeof(LowBuyOrChaseBuyStrategy))]
    [KnownType(typeof(LowBuyHighSellStrategy))]
    public class ComboTradeStrategy : TradeStrategy
    {
        private TradeStrategy _Child;
        private List<TradeStrategy> _Children = new List<TradeStrategy>();

        public ComboTradeStrategy()
        {
        }

        /// <summary>
        /// Deserialization skips the field initializer; AllowTrade, a base member read first,
        /// copies its value to Children.
        /// </summary>
        protected internal override void OnConstruct()
        {
            base.OnConstruct();
            this._Children = new List<TradeStrategy>();
        }

        /// <summary>
        /// The base is initialized before the children, so the children never run ahead of the
        /// parent's own state.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            if ((this.Children != null) && (this.Children.Count > 0))
            {
                this.Children.ForEach(x => x.Initialize());
            }
        }

        public override void OnSetParameters()
        {
            base.OnSetParameters();
            if ((this.Children != null) && (this.Children.Count > 0))
            {
                this.Children.ForEach(x => x.OnSetParameters());
            }
        }

        /// <summary>
        /// With children present the tick goes to each child (once one has triggered, to it
        /// alone) and this returns false without calling the base, so the combo never acts on a
        /// tick itself. With a null or empty list it behaves like a plain strategy.
        /// </summary>
        public override bool OnTick(int barNum, bool isShift, string stkId = "")
        {
            if ((this.Children != null) && (this.Children.Count > 0))
            {
                this.Children.ForEach(x => { if (this.StrategyState != StrategyState.Triggered || x == this.Child) x.OnTick(barNum, isShift, stkId); });
                return false;
            }
            return base.OnTick(barNum, isShift, stkId);
        }

        /// <summary>
        /// Same rule as OnTick: with children the combo never handles timer events itself.
        /// </summary>
        public override bool OnTimer(int barNum)
        {
            if ((this.Children != null) && (this.Children.Count > 0))
            {
                return false;
            }
            return base.OnTimer(barNum);
        }

        public override void Refresh()
        {
        }

        /// <summary>
        /// Children receive the data context before the base does, which is the reverse of the
        /// order in Initialize and OnSetParameters.
        /// </summary>
        public override void SetDataContext(FormulaDataContext parent)
        {
            if ((this.Children != null) && (this.Children.Count > 0))
            {
                this.Children.ForEach(x => x.SetDataContext(parent));
            }
            base.SetDataContext(parent);
        }

        /// <summary>
        /// The combo listens (its activity passes ticks on only then), and so do its children;
        /// the first child to trigger makes the combo's one trade (Child_Triggered).
        /// </summary>
        public override void Start()
        {
            base.Start();
            if ((this.Children != null) && (this.Children.Count > 0))
            {
                this.Children.ForEach(x => x.Start());
                this.Children.ForEach(x => { x.Triggered -= Child_Triggered; x.Triggered += Child_Triggered; });
            }
        }

        /// <summary>
        /// The child that triggers carries the combo's trade: the other children are no longer
        /// ticked (OnTick), the combo is triggered with the child's TradeInfo, and finishes as a
        /// plain strategy does when the child's execution completes, or pauses when the child
        /// does (Child_StateChanged).
        /// </summary>
        private void Child_Triggered(object sender, TriggerEventArgs e)
        {
            this.Child = sender as TradeStrategy;
            this.TradeInfo = this.Child.TradeInfo;
            this.Child.OneLoopFinishied -= Execution_Finishied;
            this.Child.OneLoopFinishied += Execution_Finishied;
            this.Child.StateChanged -= Child_StateChanged;
            this.Child.StateChanged += Child_StateChanged;
            this.StrategyState = StrategyState.Triggered;
        }

        /// <summary>
        /// The child back to Listening while the combo is triggered has paused itself (its order
        /// canceled, or its execution failed): the combo pauses as a plain strategy does, so its
        /// children listen again when trading is allowed again.
        /// </summary>
        private void Child_StateChanged(object sender, EventArgs e)
        {
            if ((this.Child.StrategyState == StrategyState.Listening) && (this.StrategyState == StrategyState.Triggered))
            {
                this.Pause();
            }
        }

        /// <summary>
        /// The combo's trade is its child's: pausing the combo pauses (and withdraws) the child.
        /// </summary>
        protected internal override void Pause(bool withdraw = false)
        {
            this.Child.Pause(withdraw);
            base.Pause(withdraw);
        }

        /// <summary>
        /// A bound put back with the combo (read back from its workflow) keeps its value: its
        /// children trade on it.
        /// </summary>
        protected override void AddScriptParameter(ScriptParameter sp)
        {
            if (!this._Parameters.Exists(x => x.Name == sp.Name))
            {
                base.AddScriptParameter(sp);
            }
        }

        /// <summary>
        /// The child whose trigger made the combo's trade (Child_Triggered); serialized at Order
        /// 300.
        /// </summary>
        [XmlElement]
        [DataMember(Order = 300, EmitDefaultValue = false)]
        public virtual TradeStrategy Child
        {
            get
            {
                return this._Child;
            }
            set
            {
                this._Child = value;
                this.OnPropertyChanged("Child");
            }
        }

        [XmlArray]
        [DataMember(Order = 310, EmitDefaultValue = false)]
        public virtual List<TradeStrategy> Children
        {
            get
            {
                return this._Children;
            }
            set
            {
                this._Children = value;
                this.OnPropertyChanged("Children");
            }
        }

        /// <summary>
        /// This and the following overridden setters all copy the value to every child.
        /// </summary>
        [IgnoreDataMember, XmlAttribute]
        public override bool AllowTrade
        {
            get
            {
                return base.AllowTrade;
            }
            set
            {
                base.AllowTrade = value;
                foreach (TradeStrategy child in this.Children)
                {
                    child.AllowTrade = value;
                }
            }
        }

        [XmlAttribute, IgnoreDataMember]
        public override string AuthCode
        {
            get
            {
                return base.AuthCode;
            }
            set
            {
                base.AuthCode = value;
                foreach (TradeStrategy child in this.Children)
                {
                    child.AuthCode = value;
                }
            }
        }

        [XmlAttribute, IgnoreDataMember]
        public override StrategyTrade.Interfaces.AccountBase Account
        {
            get
            {
                return base.Account;
            }
            set
            {
                base.Account = value;
                foreach (TradeStrategy child in this.Children)
                {
                    child.Account = value;
                }
            }
        }

        [XmlIgnore, IgnoreDataMember]
        public override object InvokeControl
        {
            get
            {
                return base.InvokeControl;
            }
            set
            {
                base.InvokeControl = value;
                foreach (TradeStrategy child in this.Children)
                {
                    child.InvokeControl = value;
                }
            }
        }

        /// <summary>
        /// Returns a new list each call: the combo's own parameters first, then each child's
        /// parameters in list order. Adding items to the result does not change any strategy.
        /// </summary>
        [IgnoreDataMember, XmlIgnore]
        public override List<ScriptParameter> Parameters
        {
            get
            {
                List<ScriptParameter> list = new List<ScriptParameter>();
                list.AddRange(this._Parameters);
                foreach (TradeStrategy strategy in this.Children)
                {
                    list.AddRange(strategy.Parameters);
                }
                return list;
            }
        }

        [IgnoreDataMember, XmlAttribute]
        public override bool OrderConfirm
        {
            get
            {
                return base.OrderConfirm;
            }
            set
            {
                base.OrderConfirm = value;
                foreach (TradeStrategy child in this.Children)
                {
                    child.OrderConfirm = value;
                }
            }
        }

        [XmlIgnore, IgnoreDataMember]
        public override TradeStrategy PrevStrategy
        {
            get
            {
                return base.PrevStrategy;
            }
            set
            {
                base.PrevStrategy = value;
                foreach (TradeStrategy child in this.Children)
                {
                    child.PrevStrategy = value;
                }
            }
        }

        [IgnoreDataMember, XmlAttribute]
        public override string StkID
        {
            get
            {
                return base.StkID;
            }
            set
            {
                base.StkID = value;
                foreach (TradeStrategy child in this.Children)
                {
                    child.StkID = value;
                }
            }
        }
    }
}
