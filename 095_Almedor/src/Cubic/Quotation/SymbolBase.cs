/*
 * Keeps one tradable symbol's quote data in an object array indexed by SymbolField, and exposes it
 * through typed properties. Most setters go through UpdateField, which stores a value and raises
 * PropertyChanged only when it differs from the stored one. The setters for the price limits, the
 * latest price and the suspended flag also recompute Status. The class shares chart and tick
 * objects per symbol under locks, counting references so callers can share them, and raises the
 * Update and SimulateUpdate events only after basic information has been marked loaded. It tracks
 * subscription proxies and records which message keys are already subscribed, so it can build
 * subscribe and unsubscribe requests for only the keys that change. It also reads market time
 * strings into minute lists and uses them to measure idle periods between trading sessions.
 */
namespace Cubic.Quotation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Messages = Protocol;
    using System.Threading;
    using System.Diagnostics;
    using QuadeRia.Common.Helpers;
    using System.ComponentModel;
    using QuadeRia.Common.Utils;
    using QuadeRia.Common;
    using QUABETRO;

    public abstract partial class SymbolBase : INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// Becomes true only as the last step of InitDefaultValue, and SetStatus returns at once
        /// while it is false. This matters because SetStatus unboxes SuspendedFlag with a char
        /// cast. When MaxOrderPrice is assigned first during default setup, the SuspendedFlag slot
        /// is still null, so computing the status then would fail.
        /// </summary>
        private bool IsInitialized;

        /// <summary>
        /// 基础信息是否已初始化
        /// </summary>
        protected internal bool IsInitBasicInformation;

        #region Field

        /// <summary>
        /// 字段长度
        /// </summary>
        internal static readonly int FieldCount;

        /// <summary>
        /// 字段类型字典
        /// </summary>
        private static readonly Dictionary<SymbolField, SymbolFieldTypeAttribute> FieldToMessage;

        /// <summary>
        /// 字段值
        /// </summary>
        protected readonly object[] _Fields;

        /// <summary>
        /// 取得字段类型
        /// </summary>
        /// <param name="messages"></param>
        /// <returns></returns>
        internal abstract SymbolField[] GetFields(string[] messages);

        /// <summary>
        /// 取得字段属性
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        protected object this[SymbolField column]
        {
            get
            {
                // Converts the enum to its uint index and reads through the virtual uint indexer,
                // so an override of that indexer also applies to every property getter built on
                // this one.
                return this[(uint)column];
            }
        }

        /// <summary>
        /// 按索引取得字段
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        internal virtual object this[uint column]
        {
            // Reads the array slot directly, so the column must be below FieldCount. A slot that
            // was never assigned returns null.
            get
            {
                return this._Fields[column];
            }
            // Writes the slot without raising PropertyChanged; code that needs change notification
            // goes through UpdateField instead.
            set
            {
                this._Fields[column] = value;
            }
        }

        /// <summary>
        /// 更新字段。
        /// 本方法仅在当前值与传入值不等时更新字段。
        /// </summary>
        /// <param name="field"></param>
        /// <param name="value"></param>
        protected void UpdateField(SymbolField field, object value)
        {
            // object.Equals compares the boxed values by content, so setting a price to the value
            // it already holds raises nothing. Boxed values of different types never compare
            // equal: a slot holding 0L compared with an int 0 counts as a change. The typed
            // setters keep each slot's type fixed, which is what makes this comparison meaningful.
            if (!object.Equals(this._Fields[(uint)field], value))
            {
                // Writes through the virtual indexer instead of straight into _Fields, so a
                // subclass override of the setter sees every update.
                this[(uint)field] = value;
                // The notification name is the enum member's name, for example
                // SymbolField.KnockPrice gives "KnockPrice". Bindings refresh only when a
                // property's name matches its field's name.
                this.OnPropertyChanged(field.ToString());
            }
        }

        #endregion

        #region 构造

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="market">市场</param>
        /// <param name="serverCode">服务器代码（首位为交易所）</param>
        /// <param name="name">名称</param>
        protected SymbolBase(MarketBase market, string serverCode, string name)
        {
            // Every slot starts as null. InitDefaultValue must then fill the value-type slots,
            // because their getters unbox and fail on null.
            this._Fields = new object[FieldCount];
            this.Market = market;
            this.ServerCode = serverCode;
            // With an empty server code, Code stays null and the ExchID slot is left unset.
            if (serverCode.Length > 0)
            {
                // The first character is the exchange id and the rest is the code. For a server
                // code "X12345", ExchID is 'X' and Code is "12345". ExchID goes through
                // UpdateField, while Code is written straight into its slot.
                this.ExchID = serverCode[0];
                this.Code = serverCode.Substring(1);
            }
            // The Name setter stores null as an empty string and raises PropertyChanged("Name").
            this.Name = name;
            this.IsCanOrderBS = true;
            // Runs last in the constructor, so that every typed getter has a value of the right
            // type to unbox from here on.
            this.InitDefaultValue();
        }

        /// <summary>
        /// 初始化字段默认值
        /// </summary>
        private void InitDefaultValue()
        {
            // Slots not assigned here start as null: Type, TradeType, TransferType, BegingDate,
            // EndDate, KnockTime, OccurTime, TrackIndexID and TradeProperties. Their getters
            // return null rather than unboxing.
            this.IsInitBasicInformation = false;
            // Both collections start out empty, not null, so AbbrName and code reading ExtendInfos
            // can use them right after construction.
            this.ExtendInfos = new Dictionary<string, object>();
            this.AbbrNames = new List<string>();
            this.IndustryType = "";
            this.MaxOrderPrice = 0d;
            this.MinOrderPrice = 0d;
            this.ClosePrice = 0d;
            this.OpenPrice = 0d;
            this.OrderPriceUnit = 0d;
            this.TradeUnit = 0;
            // Char fields start as a space, except StkOrderStatus, which starts as 'T'.
            this.TradeStatus = ' ';
            this.SuspendedFlag = ' ';
            this.LowBuyQtyLimit = 0L;
            this.LowSellQtyLimit = 0L;
            this.HighBuyQtyLimit = 0L;
            this.HighSellQtyLimit = 0L;
            this.MaxLimitOrderQty = 0;
            this.MinLimitOrderQty = 0;
            this.MaxMarketOrderQty = 0;
            this.MinMarketOrderQty = 0;
            this.TotalCirculatingShare = 0L;
            this.AccuredInterest = 0d;
            this.PreExchTotalKnockQty = 0L;
            this.PreExchTotalKnockAmt = 0d;
            this.PreSettlementPrice = 0d;
            this.OpenPosition = 0L;
            this.PreOpenPosition = 0L;
            this.TotalIssueQty = 0L;
            this.ConvertQty = 0;
            this.Decimal = 0;
            // The contract multiplier starts at 1, while the other numeric fields here start at 0.
            this.ContractTimes = 1;
            // Starts at int.MinValue rather than 0, unlike every other integer default here.
            this.ContractSerialNo = int.MinValue;
            this.SettlementPrice = 0d;
            // Stores DateTime.MinValue, not null, so AccountDate returns a value from the start.
            // The other date slots left out of this method return null.
            this.AccountDate = DateTime.MinValue;
            this.ProductID = null;
            this.StkDeliveryDays = 0;
            this.RepurchaseDay = 0;
            // Sets the tick index back to -1, the same value as the field initializer.
            this.tickSequence = -1;
            this.KnockPrice = 0d;
            this.KnockQty = 0L;
            this.Diff = 0d;
            this.DiffRate = 0d;
            this.IOPV = 0d;
            this.KnockAvgPrice = 0d;
            this.TrackIndexProfit = 0d;
            this.ImitateIndexProfit = 0d;
            this.TradingPhaseStatus = ' ';
            this.SellAutoCostPrice = 0d;
            this.TotalBuyQty = 0L;
            this.BuyAvgPrice = 0d;
            this.TotalSellQty = 0L;
            this.SellAvgPrice = 0d;
            this.TradesCount = 0L;
            this.TotalKnockQty = 0L;
            this.KnockAmt = 0d;
            this.TotalKnockAmt = 0d;
            this.TotalBuyQtyDiff = 0L;
            this.TotalSellQtyDiff = 0L;
            this.VolumeDiff = 0L;
            this.VolumeRate = 0d;
            this.InnerVolume = 0L;
            this.OuterVolume = 0L;
            this.NotDefineVolume = 0L;
            this.HighPrice = 0d;
            this.LowPrice = 0d;
            this.PositDiff = 0L;
            // Unlike the other char fields, this one starts as 'T'.
            this.StkOrderStatus = 'T';
            this.sequenceNo = -1;
            this.BuyPrice1 = 0d;
            this.BuyPrice2 = 0d;
            this.BuyPrice3 = 0d;
            this.BuyPrice4 = 0d;
            this.BuyPrice5 = 0d;
            this.BuyPrice6 = 0d;
            this.BuyPrice7 = 0d;
            this.BuyPrice8 = 0d;
            this.BuyPrice9 = 0d;
            this.BuyPrice10 = 0d;
            this.BuyQty1 = 0L;
            this.BuyQty2 = 0L;
            this.BuyQty3 = 0L;
            this.BuyQty4 = 0L;
            this.BuyQty5 = 0L;
            this.BuyQty6 = 0L;
            this.BuyQty7 = 0L;
            this.BuyQty8 = 0L;
            this.BuyQty9 = 0L;
            this.BuyQty10 = 0L;
            this.SellPrice1 = 0d;
            this.SellPrice2 = 0d;
            this.SellPrice3 = 0d;
            this.SellPrice4 = 0d;
            this.SellPrice5 = 0d;
            this.SellPrice6 = 0d;
            this.SellPrice7 = 0d;
            this.SellPrice8 = 0d;
            this.SellPrice9 = 0d;
            this.SellPrice10 = 0d;
            this.SellQty1 = 0L;
            this.SellQty2 = 0L;
            this.SellQty3 = 0L;
            this.SellQty4 = 0L;
            this.SellQty5 = 0L;
            this.SellQty6 = 0L;
            this.SellQty7 = 0L;
            this.SellQty8 = 0L;
            this.SellQty9 = 0L;
            this.SellQty10 = 0L;
            // From here on, SetStatus works. Status itself keeps its default enum value until one
            // of the four status-related setters is called after construction.
            this.IsInitialized = true;
        }

        #endregion

        #region 事件

        /// <summary>
        /// Backing delegate for Init. The custom add and remove below update it without a lock.
        /// </summary>
        private EventHandler<UpdateEventArgs> _Init;
        /// <summary>
        /// 初始化事件
        /// </summary>
        public event EventHandler<UpdateEventArgs> Init
        {
            // Compare-and-swap loop. It reads the current delegate, builds a combined one, and
            // stores it only if the field still holds what was read. Otherwise it retries with the
            // newer value, so handlers added at the same time from two threads are both kept.
            add
            {
                EventHandler<UpdateEventArgs> comparand;
                EventHandler<UpdateEventArgs> current = this._Init;
                do
                {
                    comparand = current;
                    // Delegate.Combine returns a new delegate and leaves the old one untouched.
                    // Combining with a null current value yields the handler alone.
                    EventHandler<UpdateEventArgs> withHandler = (EventHandler<UpdateEventArgs>)Delegate.Combine(comparand, value);
                    // CompareExchange returns the value the field held before the call. When that
                    // equals comparand, the swap took place and the loop ends.
                    current = Interlocked.CompareExchange<EventHandler<UpdateEventArgs>>(ref this._Init, withHandler, comparand);
                }
                while (current != comparand);
            }
            // Same compare-and-swap loop as add. Delegate.Remove drops the last matching
            // occurrence, and removing a handler that is not present leaves the list as it was.
            remove
            {
                EventHandler<UpdateEventArgs> comparand;
                EventHandler<UpdateEventArgs> current = this._Init;
                do
                {
                    comparand = current;
                    EventHandler<UpdateEventArgs> withoutHandler = (EventHandler<UpdateEventArgs>)Delegate.Remove(comparand, value);
                    current = Interlocked.CompareExchange<EventHandler<UpdateEventArgs>>(ref this._Init, withoutHandler, comparand);
                }
                while (current != comparand);
            }
        }

        /// <summary>
        /// 触发初始化事件
        /// </summary>
        protected void raiseInit(UpdateEventArgs UEA)
        {
            // Init is raised whenever handlers exist, whatever the state of
            // IsInitBasicInformation, unlike Update and SimulateUpdate.
            if (this._Init != null)
            {
                this._Init(this, UEA);
            }
        }

        /// <summary>
        /// Backing delegate for Update, kept with the same lock-free add and remove loops as Init.
        /// </summary>
        private EventHandler<UpdateEventArgs> _Update;
        /// <summary>
        /// 更新事件
        /// </summary>
        public event EventHandler<UpdateEventArgs> Update
        {
            // Same retry loop as the Init accessor: the combined delegate is stored only if
            // _Update has not changed since it was read.
            add
            {
                EventHandler<UpdateEventArgs> comparand;
                EventHandler<UpdateEventArgs> current = this._Update;
                do
                {
                    comparand = current;
                    EventHandler<UpdateEventArgs> withHandler = (EventHandler<UpdateEventArgs>)Delegate.Combine(comparand, value);
                    current = Interlocked.CompareExchange<EventHandler<UpdateEventArgs>>(ref this._Update, withHandler, comparand);
                }
                while (current != comparand);
            }
            // Retry loop for removal. Removing a handler that was never added leaves _Update
            // unchanged.
            remove
            {
                EventHandler<UpdateEventArgs> comparand;
                EventHandler<UpdateEventArgs> current = this._Update;
                do
                {
                    comparand = current;
                    EventHandler<UpdateEventArgs> withoutHandler = (EventHandler<UpdateEventArgs>)Delegate.Remove(comparand, value);
                    current = Interlocked.CompareExchange<EventHandler<UpdateEventArgs>>(ref this._Update, withoutHandler, comparand);
                }
                while (current != comparand);
            }
        }

        /// <summary>
        /// 触发更新事件
        /// </summary>
        protected void raiseUpdate(UpdateEventArgs UEA)
        {
            // Updates are raised only after IsInitBasicInformation is set. Any raised earlier are
            // dropped, not queued, so subscribers first hear of the symbol once its basic
            // information is loaded.
            if (this._Update != null && IsInitBasicInformation)
            {
                this._Update(this, UEA);
            }
        }
        #endregion

        #region SimulateUpdate模拟更新
        /// <summary>
        /// 模拟更新事件
        /// 订阅品种行情将触发该事件
        /// 该模拟行情更新是与真实的Update分离的
        /// </summary>
        private EventHandler<UpdateEventArgs> _SimulateUpdate;
        /// <summary>
        /// 模拟更新事件
        /// </summary>
        public event EventHandler<UpdateEventArgs> SimulateUpdate
        {
            // Same compare-and-swap add as Init, applied to _SimulateUpdate.
            add
            {
                EventHandler<UpdateEventArgs> comparand;
                EventHandler<UpdateEventArgs> current = this._SimulateUpdate;
                do
                {
                    comparand = current;
                    EventHandler<UpdateEventArgs> withHandler = (EventHandler<UpdateEventArgs>)Delegate.Combine(comparand, value);
                    current = Interlocked.CompareExchange<EventHandler<UpdateEventArgs>>(ref this._SimulateUpdate, withHandler, comparand);
                }
                while (current != comparand);
            }
            // Same compare-and-swap remove as Init, applied to _SimulateUpdate.
            remove
            {
                EventHandler<UpdateEventArgs> comparand;
                EventHandler<UpdateEventArgs> current = this._SimulateUpdate;
                do
                {
                    comparand = current;
                    EventHandler<UpdateEventArgs> withoutHandler = (EventHandler<UpdateEventArgs>)Delegate.Remove(comparand, value);
                    current = Interlocked.CompareExchange<EventHandler<UpdateEventArgs>>(ref this._SimulateUpdate, withoutHandler, comparand);
                }
                while (current != comparand);
            }
        }
        /// <summary>
        /// 模拟更新触发
        /// </summary>
        /// <param name="UEA"></param>
        protected void RaiseSimulateUpdate(UpdateEventArgs UEA)
        {
            // Has the same gate as raiseUpdate but its own handler list, so handlers on Update
            // never see simulated updates and the reverse holds too.
            if (this._SimulateUpdate != null && IsInitBasicInformation)
            {
                this._SimulateUpdate(this, UEA);
            }
        }
        #endregion

        #region Remove事件

        /// <summary>
        /// Backing delegate for Remove; it uses the plain EventHandler type because the event
        /// carries no data.
        /// </summary>
        private EventHandler _Remove;
        /// <summary>
        /// 删除事件
        /// </summary>
        public event EventHandler Remove
        {
            // Lock-free add using the same compare-and-swap retry as the other events.
            add
            {
                EventHandler comparand;
                EventHandler current = this._Remove;
                do
                {
                    comparand = current;
                    EventHandler withHandler = (EventHandler)Delegate.Combine(comparand, value);
                    current = Interlocked.CompareExchange<EventHandler>(ref this._Remove, withHandler, comparand);
                }
                while (current != comparand);
            }
            // Lock-free remove using the same compare-and-swap retry as the other events.
            remove
            {
                EventHandler comparand;
                EventHandler current = this._Remove;
                do
                {
                    comparand = current;
                    EventHandler withoutHandler = (EventHandler)Delegate.Remove(comparand, value);
                    current = Interlocked.CompareExchange<EventHandler>(ref this._Remove, withoutHandler, comparand);
                }
                while (current != comparand);
            }
        }
        /// <summary>
        /// 引发删除事件
        /// </summary>
        internal void raiseRemove()
        {
            // Passes EventArgs.Empty, so handlers learn only which symbol was removed, through the
            // sender argument.
            if (this._Remove != null)
            {
                this._Remove(this, EventArgs.Empty);
            }
        }
        #endregion

        /// <summary>
        /// 最新分时索引
        /// </summary>
        protected int tickSequence = -1;

        /// <summary>
        /// Read-only view of tickSequence for the assembly. Subclasses change the field directly.
        /// </summary>
        internal int TickSequence { get { return this.tickSequence; } }

        /// <summary>
        /// 最新推送序列
        /// </summary>
        protected int sequenceNo = -1;

        /// <summary>
        /// Read-only view of sequenceNo; it starts at -1 and is reset to -1 in InitDefaultValue.
        /// </summary>
        internal int SequenceNo { get { return sequenceNo; } }

        #region Header

        /// <summary>
        /// 市场
        /// </summary>
        public MarketBase Market { get; protected set; }

        /// <summary>
        /// 代码，行情和交易相同
        /// </summary>
        public string Code
        {
            // Uses `as string`, so a slot that was never assigned reads as null rather than
            // throwing.
            get { return this._Fields[(uint)SymbolField.Code] as string; }
            // Writes the slot directly, with no PropertyChanged, unlike Name and the
            // UpdateField-based setters.
            internal set { this._Fields[(uint)SymbolField.Code] = value; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return this._Fields[(uint)SymbolField.Name] as string; }
            internal set
            {
                // Null is stored as an empty string. The notification is raised on every
                // assignment, even when the name is unchanged.
                this._Fields[(uint)SymbolField.Name] = value ?? string.Empty;
                this.OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// 简写，第一个简写
        /// </summary>
        public string AbbrName
        {
            get
            {
                // Returns the first abbreviation, or an empty string when the list is empty.
                if (AbbrNames.Count > 0)
                {
                    return AbbrNames[0];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// 简写集合（〖沪深三种语言格式〗）
        /// </summary>
        /// <remarks>数据来源于行情</remarks>
        public List<string> AbbrNames { get; internal set; }

        /// <summary>
        /// 服务器代码（服务端去掉前缀后的真实行情）
        /// </summary>
        /// <remarks>数据来源于行情，【只读属性】</remarks>
        public string ServerCode { get; protected set; }

        /// <summary>
        /// 交易代码(文华)
        /// </summary>
        /// <remarks>Code[1..],文华</remarks>
        public virtual string TradeCode
        {
            get
            {
                // Defaults to the code without the exchange character; a subclass can override it.
                return this.Code;
            }
        }

        /// <summary>
        /// 行情代码(文华)
        /// </summary>
        /// <remarks>ServerCode[1..],文华</remarks>
        public virtual string QuotationCode
        {
            get
            {
                // Defaults to the full server code, including its leading exchange character.
                return this.ServerCode;
            }
        }

        /// <summary>
        /// 产品（都不是）因为子类里会被重载
        /// </summary>
        /// <remarks>用于判断商品所属的子类</remarks>
        public virtual SymbolType SymbolType { get; internal set; }

        /// <summary>
        /// 是否可以委托（目前只在Connection订阅使用到）
        /// </summary>
        public virtual bool IsCanOrderBS { get; internal set; }

        /// <summary>
        /// 涨跌停状态枚举
        /// </summary>
        private SymbolStatus status;

        /// <summary>
        /// 涨跌停状态枚举
        /// </summary>
        public virtual SymbolStatus Status
        {
            get
            {
                return this.status;
            }
            protected internal set
            {
                // Notifies on every assignment, even an unchanged one. Since SetStatus assigns
                // Status each time it runs, every call to a status-related setter after
                // initialization raises PropertyChanged("Status").
                this.status = value;
                this.OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// 交易所
        /// </summary>
        public virtual char ExchID
        {
            // Unboxes with a char cast, so the slot must already hold a char; the constructor sets
            // it only when the server code is not empty.
            get { return (char)this[SymbolField.ExchID]; }
            internal set { this.UpdateField(SymbolField.ExchID, value); }
        }

        /// <summary>
        /// 类型
        /// </summary>
        public virtual string Type
        {
            // Unassigned by default, so this reads as null until a value is set.
            get { return this[SymbolField.Type] as string; }
            internal set { this.UpdateField(SymbolField.Type, value); }
        }

        /// <summary>
        /// 商品类型（Security-Category-Subclass）
        /// </summary>
        public virtual string TradeType
        {
            // `as string` gives null while the slot is unassigned.
            get { return this[SymbolField.TradeType] as string; }
            internal set { this.UpdateField(SymbolField.TradeType, value); }
        }

        /// <summary>
        /// 转让类型
        /// </summary>
        public virtual string TransferType
        {
            // `as string` gives null while the slot is unassigned.
            get { return this[SymbolField.TransferType] as string; }
            internal set { this.UpdateField(SymbolField.TransferType, value); }
        }

        /// <summary>
        /// 行业类型
        /// </summary>
        public virtual string IndustryType
        {
            get
            {
                // Starts as an empty string rather than null, because InitDefaultValue assigns "".
                return this[SymbolField.IndustryType] as string;
            }
            internal set
            {
                this.UpdateField(SymbolField.IndustryType, value);
            }
        }


        #endregion.

        #region 静态行情

        /// <summary>
        /// 最高委托价
        /// </summary>
        public virtual double MaxOrderPrice
        {
            // Stores the value, then calls SetStatus even when UpdateField found no change, so the
            // status is always recomputed from the current limits and latest price.
            get { return (double)this[SymbolField.MaxOrderPrice]; }
            internal set { this.UpdateField(SymbolField.MaxOrderPrice, value); this.SetStatus(); }
        }

        /// <summary>
        /// 最低委托价
        /// </summary>
        public virtual double MinOrderPrice
        {
            // Changing the lower limit can move Status to or from DeclineLimit, so SetStatus runs
            // after the store.
            get { return (double)this[SymbolField.MinOrderPrice]; }
            internal set { this.UpdateField(SymbolField.MinOrderPrice, value); this.SetStatus(); }
        }

        /// <summary>
        /// 昨收盘价（昨结算价）
        /// </summary>
        public virtual double ClosePrice
        {
            // Plain stored value; nothing here derives Diff or DiffRate from it.
            get { return (double)this[SymbolField.ClosePrice]; }
            internal set { this.UpdateField(SymbolField.ClosePrice, value); }
        }

        /// <summary>
        /// 开盘价（期货就是今结算价）
        /// </summary>
        public virtual double OpenPrice
        {
            get { return (double)this[SymbolField.OpenPrice]; }
            internal set { this.UpdateField(SymbolField.OpenPrice, value); }
        }

        /// <summary>
        /// 开始日期
        /// </summary>
        public virtual DateTime? BegingDate
        {
            // `as DateTime?` returns null both for an empty slot and for a slot holding any
            // non-DateTime value.
            get { return this[SymbolField.BegingDate] as DateTime?; }
            internal set { this.UpdateField(SymbolField.BegingDate, value); }
        }

        /// <summary>
        /// 截止日期
        /// </summary>
        public virtual DateTime? EndDate
        {
            get { return this[SymbolField.EndDate] as DateTime?; }
            internal set { this.UpdateField(SymbolField.EndDate, value); }
        }

        /// <summary>
        /// 距离到期日天数
        /// </summary>
        public int Enddays
        {
            get
            {
                // A null EndDate gives 0 days.
                if (this.EndDate != null)
                {
                    // TimeSpan.Days truncates toward zero, and the result is clamped at 0. For an
                    // EndDate three whole days after Market.TradeDay this gives 3. For an end date
                    // already past it gives 0. A gap of 2 days and 9 hours gives 2.
                    return Math.Max(0, (this.EndDate.Value - Market.TradeDay).Days);
                }
                return 0;
            }
        }

        /// <summary>
        /// 委托价格基点
        /// </summary>
        public virtual double OrderPriceUnit
        {
            // GetOrderPriceUnit returns this value by default, so it sets the step size in
            // GetPriceByOrderPriceUnit.
            get { return (double)this[SymbolField.OrderPriceUnit]; }
            internal set { this.UpdateField(SymbolField.OrderPriceUnit, value); }
        }

        /// <summary>
        /// 小数位数
        /// </summary>
        public virtual int Decimal
        {
            // GetRealTimeDecimal falls back to this value when the price unit has no fractional
            // part.
            get { return (int)this[SymbolField.Decimal]; }
            internal set { this.UpdateField(SymbolField.Decimal, value); }
        }

        /// <summary>
        /// 最新持仓量
        /// </summary>
        public virtual long OpenPosition
        {
            // Open interest starts at 0L; the long cast requires the slot to hold a boxed long.
            get { return (long)this[SymbolField.OpenPosition]; }
            internal set { this.UpdateField(SymbolField.OpenPosition, value); }
        }

        /// <summary>
        /// 交易单位
        /// </summary>
        public virtual int TradeUnit
        {
            // The int cast requires a boxed int. Assigning a long through UpdateField is
            // impossible because the setter is typed int.
            get { return (int)this[SymbolField.TradeUnit]; }
            internal set { this.UpdateField(SymbolField.TradeUnit, value); }
        }

        /// <summary>
        /// 交易状态
        /// </summary>
        public virtual char TradeStatus
        {
            // Starts as a space in InitDefaultValue; the char cast requires the slot to hold a
            // char.
            get { return (char)this[SymbolField.TradeStatus]; }
            internal set { this.UpdateField(SymbolField.TradeStatus, value); }
        }

        /// <summary>
        /// 深圳市场委托方式
        /// </summary>
        public virtual char StkOrderStatus
        {
            // Starts as 'T' in InitDefaultValue, unlike the other char fields.
            get { return (char)this[SymbolField.StkOrderStatus]; }
            internal set { this.UpdateField(SymbolField.StkOrderStatus, value); }
        }

        /// <summary>
        /// 停牌标识
        /// </summary>
        public virtual char SuspendedFlag
        {
            get { return (char)this[SymbolField.SuspendedFlag]; }
            // SetStatus treats the value 'T' as suspended. That check is made before any price
            // comparison.
            internal set { this.UpdateField(SymbolField.SuspendedFlag, value); this.SetStatus(); }
        }

        /// <summary>
        /// 最低买量
        /// </summary>
        public virtual long LowBuyQtyLimit
        {
            get { return (long)this[SymbolField.LowBuyQtyLimit]; }
            internal set { this.UpdateField(SymbolField.LowBuyQtyLimit, value); }
        }

        /// <summary>
        /// 最低卖量
        /// </summary>
        public virtual long LowSellQtyLimit
        {
            get { return (long)this[SymbolField.LowSellQtyLimit]; }
            internal set { this.UpdateField(SymbolField.LowSellQtyLimit, value); }
        }

        /// <summary>
        /// 最高买量
        /// </summary>
        public virtual long HighBuyQtyLimit
        {
            get { return (long)this[SymbolField.HighBuyQtyLimit]; }
            internal set { this.UpdateField(SymbolField.HighBuyQtyLimit, value); }
        }

        /// <summary>
        /// 最高卖量
        /// </summary>
        public virtual long HighSellQtyLimit
        {
            get { return (long)this[SymbolField.HighSellQtyLimit]; }
            internal set { this.UpdateField(SymbolField.HighSellQtyLimit, value); }
        }

        /// <summary>
        /// 最大限价委托数量
        /// </summary>
        public virtual int MaxLimitOrderQty
        {
            // The four order-quantity limits below are ints, while the buy and sell quantity
            // limits above are longs.
            get { return (int)this[SymbolField.MaxLimitOrderQty]; }
            internal set { this.UpdateField(SymbolField.MaxLimitOrderQty, value); }
        }

        /// <summary>
        /// 最小限价委托数量
        /// </summary>
        public virtual int MinLimitOrderQty
        {
            get { return (int)this[SymbolField.MinLimitOrderQty]; }
            internal set { this.UpdateField(SymbolField.MinLimitOrderQty, value); }
        }

        /// <summary>
        /// 最大市价委托数量
        /// </summary>
        public virtual int MaxMarketOrderQty
        {
            get { return (int)this[SymbolField.MaxMarketOrderQty]; }
            internal set { this.UpdateField(SymbolField.MaxMarketOrderQty, value); }
        }

        /// <summary>
        /// 最小市价委托数量
        /// </summary>
        public virtual int MinMarketOrderQty
        {
            get { return (int)this[SymbolField.MinMarketOrderQty]; }
            internal set { this.UpdateField(SymbolField.MinMarketOrderQty, value); }
        }

        /// <summary>
        /// 总流通股本
        /// </summary>
        public virtual long TotalCirculatingShare
        {
            get { return (long)this[SymbolField.TotalCirculatingShare]; }
            internal set { this.UpdateField(SymbolField.TotalCirculatingShare, value); }
        }

        /// <summary>
        /// 每百元累计的债券利息
        /// </summary>
        public virtual double AccuredInterest
        {
            get { return (double)this[SymbolField.AccuredInterest]; }
            internal set { this.UpdateField(SymbolField.AccuredInterest, value); }
        }

        /// <summary>
        /// 交易所上一交易日成交量
        /// </summary>
        public virtual long PreExchTotalKnockQty
        {
            get { return (long)this[SymbolField.PreExchTotalKnockQty]; }
            internal set { this.UpdateField(SymbolField.PreExchTotalKnockQty, value); }
        }

        /// <summary>
        /// 交易所上一交易日成交额
        /// </summary>
        public virtual double PreExchTotalKnockAmt
        {
            get { return (double)this[SymbolField.PreExchTotalKnockAmt]; }
            internal set { this.UpdateField(SymbolField.PreExchTotalKnockAmt, value); }
        }

        /// <summary>
        /// 昨持仓量
        /// </summary>
        public virtual long PreOpenPosition
        {
            get { return (long)this[SymbolField.PreOpenPosition]; }
            internal set { this.UpdateField(SymbolField.PreOpenPosition, value); }
        }

        /// <summary>
        /// 权证的初始发行数量
        /// </summary>
        public virtual long TotalIssueQty
        {
            get { return (long)this[SymbolField.TotalIssueQty]; }
            internal set { this.UpdateField(SymbolField.TotalIssueQty, value); }
        }

        /// <summary>
        /// 转换比例
        /// </summary>
        public virtual int ConvertQty
        {
            get { return (int)this[SymbolField.ConvertQty]; }
            internal set { this.UpdateField(SymbolField.ConvertQty, value); }
        }

        /// <summary>
        /// 合约乘数
        /// </summary>
        public virtual int ContractTimes
        {
            // Starts at 1 in InitDefaultValue.
            get { return (int)this[SymbolField.ContractTimes]; }
            internal set { this.UpdateField(SymbolField.ContractTimes, value); }
        }

        /// <summary>
        /// 昨日结算
        /// </summary>
        public virtual double PreSettlementPrice
        {
            get { return (double)this[SymbolField.PreSettlementPrice]; }
            internal set { this.UpdateField(SymbolField.PreSettlementPrice, value); }
        }

        /// <summary>
        /// 结算价
        /// </summary>
        public virtual double SettlementPrice
        {
            get { return (double)this[SymbolField.SettlementPrice]; }
            internal set { this.UpdateField(SymbolField.SettlementPrice, value); }
        }

        /// <summary>
        /// 同品种序号
        /// </summary>
        public virtual int ContractSerialNo
        {
            // Starts at int.MinValue in InitDefaultValue.
            get { return (int)this[SymbolField.ContractSerialNo]; }
            internal set { this.UpdateField(SymbolField.ContractSerialNo, value); }
        }

        /// <summary>
        /// 清算日（T+0）
        /// </summary>
        public virtual DateTime? AccountDate
        {
            // The nullable cast accepts both null and a boxed DateTime. Unlike the `as` getters,
            // it fails if the slot holds any other type.
            get { return (DateTime?)this[SymbolField.AccountDate]; }
            internal set { this.UpdateField(SymbolField.AccountDate, value); }
        }

        /// <summary>
        /// 产品代码（权证的主代码）
        /// </summary>
        public virtual string ProductID
        {
            // Explicitly set to null in InitDefaultValue, so this reads null until a value
            // arrives.
            get { return this[SymbolField.ProductID] as string; }
            internal set { this.UpdateField(SymbolField.ProductID, value); }
        }

        /// <summary>
        /// 跟踪的指数代码
        /// </summary>
        public virtual string TrackIndexID
        {
            // Never assigned in InitDefaultValue, so it reads null until set.
            get { return this[SymbolField.TrackIndexID] as string; }
            internal set { this.UpdateField(SymbolField.TrackIndexID, value); }
        }

        /// <summary>
        /// 交收日数
        /// </summary>
        public int StkDeliveryDays
        {
            // Not virtual, so subclasses cannot change how it is read.
            get { return (int)this[SymbolField.StkDeliveryDays]; }
            internal set { this.UpdateField(SymbolField.StkDeliveryDays, value); }
        }

        /// <summary>
        /// 逆回购期限
        /// </summary>
        public int RepurchaseDay
        {
            // Not virtual; it starts at 0 in InitDefaultValue.
            get { return (int)this[SymbolField.RepurchaseDay]; }
            internal set { this.UpdateField(SymbolField.RepurchaseDay, value); }
        }

        /// <summary>
        /// 行情市场交易时间（只用作与服务器进行对时）
        /// </summary>
        public string MarketTime { get; set; }

        /// <summary>
        /// 推送给客户端K线图刷新时间段，只推送这个时间段的K线刷新（为常用周期）
        /// </summary>
        public string MarketQuotationChartTimes { get; set; }

        #endregion

        #region 动态行情

        /// <summary>
        /// 更新时间
        /// </summary>
        public virtual DateTime? KnockTime
        {
            // Left null by InitDefaultValue, so it has no value until the first assignment.
            get { return this[SymbolField.KnockTime] as DateTime?; }
            internal set { this.UpdateField(SymbolField.KnockTime, value); }
        }

        /// <summary>
        /// 最新价
        /// </summary>
        public virtual double KnockPrice
        {
            get { return (double)this[SymbolField.KnockPrice]; }
            // The latest price takes part in the limit comparisons, so Status is recomputed after
            // each assignment.
            internal set { this.UpdateField(SymbolField.KnockPrice, value); this.SetStatus(); }
        }

        /// <summary>
        /// 最新成交金额（期货是成交额）
        /// </summary>
        public virtual double KnockAmt
        {
            get { return (double)this[SymbolField.KnockAmt]; }
            internal set { this.UpdateField(SymbolField.KnockAmt, value); }
        }

        /// <summary>
        /// 最新量
        /// </summary>
        public virtual long KnockQty
        {
            get { return (long)this[SymbolField.KnockQty]; }
            internal set { this.UpdateField(SymbolField.KnockQty, value); }
        }

        /// <summary>
        /// 涨跌值
        /// </summary>
        public virtual double Diff
        {
            get { return (double)this[SymbolField.Diff]; }
            internal set { this.UpdateField(SymbolField.Diff, value); }
        }

        /// <summary>
        /// 涨跌幅
        /// </summary>
        public virtual double DiffRate
        {
            get { return (double)this[SymbolField.DiffRate]; }
            internal set { this.UpdateField(SymbolField.DiffRate, value); }
        }

        /// <summary>
        /// 本基金份额净值估算值
        /// </summary>
        public virtual double IOPV
        {
            get { return (double)this[SymbolField.IOPV]; }
            internal set { this.UpdateField(SymbolField.IOPV, value); }
        }

        /// <summary>
        /// 卖出自动成本价
        /// </summary>
        public double SellAutoCostPrice
        {
            // Not virtual, unlike most quote properties.
            get { return (double)this[SymbolField.SellAutoCostPrice]; }
            internal set { this.UpdateField(SymbolField.SellAutoCostPrice, value); }
        }

        /// <summary>
        /// 笔数
        /// </summary>
        public virtual long TradesCount
        {
            get { return (long)this[SymbolField.TradesCount]; }
            internal set { this.UpdateField(SymbolField.TradesCount, value); }
        }

        /// <summary>
        /// 总成交量
        /// </summary>
        public virtual long TotalKnockQty
        {
            get { return (long)this[SymbolField.TotalKnockQty]; }
            internal set { this.UpdateField(SymbolField.TotalKnockQty, value); }
        }

        /// <summary>
        /// 成交总金额
        /// </summary>
        public virtual double TotalKnockAmt
        {
            get { return (double)this[SymbolField.TotalKnockAmt]; }
            internal set { this.UpdateField(SymbolField.TotalKnockAmt, value); }
        }

        /// <summary>
        /// 成交均价
        /// </summary>
        public virtual double KnockAvgPrice
        {
            get { return (double)this[SymbolField.KnockAvgPrice]; }
            internal set { this.UpdateField(SymbolField.KnockAvgPrice, value); }
        }

        /// <summary>
        /// 内盘
        /// </summary>
        public virtual long InnerVolume
        {
            get { return (long)this[SymbolField.InnerVolume]; }
            internal set { this.UpdateField(SymbolField.InnerVolume, value); }
        }

        /// <summary>
        /// 外盘
        /// </summary>
        public virtual long OuterVolume
        {
            get { return (long)this[SymbolField.OuterVolume]; }
            internal set { this.UpdateField(SymbolField.OuterVolume, value); }
        }

        /// <summary>
        /// 无成交
        /// </summary>
        public virtual long NotDefineVolume
        {
            get { return (long)this[SymbolField.NotDefineVolume]; }
            internal set { this.UpdateField(SymbolField.NotDefineVolume, value); }
        }

        /// <summary>
        /// 最高价
        /// </summary>
        public virtual double HighPrice
        {
            get { return (double)this[SymbolField.HighPrice]; }
            internal set { this.UpdateField(SymbolField.HighPrice, value); }
        }

        /// <summary>
        /// 最低价
        /// </summary>
        public virtual double LowPrice
        {
            get { return (double)this[SymbolField.LowPrice]; }
            internal set { this.UpdateField(SymbolField.LowPrice, value); }
        }

        /// <summary>
        /// 持仓差仓差
        /// </summary>
        public virtual long PositDiff
        {
            get { return (long)this[SymbolField.PositDiff]; }
            internal set { this.UpdateField(SymbolField.PositDiff, value); }
        }

        /// <summary>
        /// 跟踪指数涨跌幅
        /// </summary>
        public virtual double TrackIndexProfit
        {
            get { return (double)this[SymbolField.TrackIndexProfit]; }
            internal set { this.UpdateField(SymbolField.TrackIndexProfit, value); }
        }

        /// <summary>
        /// 模拟指数涨跌幅
        /// </summary>
        public virtual double ImitateIndexProfit
        {
            get { return (double)this[SymbolField.ImitateIndexProfit]; }
            internal set { this.UpdateField(SymbolField.ImitateIndexProfit, value); }
        }

        /// <summary>
        /// 交易性质
        /// </summary>
        public virtual string TradeProperties
        {
            // The direct string cast accepts null, so an unassigned slot reads as null.
            get { return (string)this[SymbolField.TradeProperties]; }
            internal set { this.UpdateField(SymbolField.TradeProperties, value); }
        }

        /// <summary>
        /// TradingPhaseStatus----即时行情行情出现“集合竞价”、“开市集合竞价”等
        /// </summary>
        public virtual char TradingPhaseStatus
        {
            // Starts as a space in InitDefaultValue.
            get { return (char)this[SymbolField.TradingPhaseStatus]; }
            internal set { this.UpdateField(SymbolField.TradingPhaseStatus, value); }
        }

        /// <summary>
        /// 行情时间
        /// </summary>
        public virtual DateTime? OccurTime
        {
            // Left null by InitDefaultValue, so it reads null until the first quote sets it.
            get { return this[SymbolField.OccurTime] as DateTime?; }
            internal set { this.UpdateField(SymbolField.OccurTime, value); }
        }

        /// <summary>
        /// 委买价格1
        /// </summary>
        public virtual double BuyPrice1
        {
            // Each of the ten bid and ask levels has its own price slot and quantity slot.
            // GetBidAsk reads them back as one bid price, bid quantity, ask price and ask quantity
            // per level.
            get { return (double)this[SymbolField.BuyPrice1]; }
            internal set { this.UpdateField(SymbolField.BuyPrice1, value); }
        }

        /// <summary>
        /// 委买价格2
        /// </summary>
        public virtual double BuyPrice2
        {
            get { return (double)this[SymbolField.BuyPrice2]; }
            internal set { this.UpdateField(SymbolField.BuyPrice2, value); }
        }

        /// <summary>
        /// 委买价格3
        /// </summary>
        public virtual double BuyPrice3
        {
            get { return (double)this[SymbolField.BuyPrice3]; }
            internal set { this.UpdateField(SymbolField.BuyPrice3, value); }
        }

        /// <summary>
        /// 委买价格4
        /// </summary>
        public virtual double BuyPrice4
        {
            get { return (double)this[SymbolField.BuyPrice4]; }
            internal set { this.UpdateField(SymbolField.BuyPrice4, value); }
        }

        /// <summary>
        /// 委买价格5
        /// </summary>
        public virtual double BuyPrice5
        {
            get { return (double)this[SymbolField.BuyPrice5]; }
            internal set { this.UpdateField(SymbolField.BuyPrice5, value); }
        }

        /// <summary>
        /// 委买价格6
        /// </summary>
        public virtual double BuyPrice6
        {
            get { return (double)this[SymbolField.BuyPrice6]; }
            internal set { this.UpdateField(SymbolField.BuyPrice6, value); }
        }

        /// <summary>
        /// 委买价格7
        /// </summary>
        public virtual double BuyPrice7
        {
            get { return (double)this[SymbolField.BuyPrice7]; }
            internal set { this.UpdateField(SymbolField.BuyPrice7, value); }
        }

        /// <summary>
        /// 委买价格8
        /// </summary>
        public virtual double BuyPrice8
        {
            get { return (double)this[SymbolField.BuyPrice8]; }
            internal set { this.UpdateField(SymbolField.BuyPrice8, value); }
        }

        /// <summary>
        /// 委买价格9
        /// </summary>
        public virtual double BuyPrice9
        {
            get { return (double)this[SymbolField.BuyPrice9]; }
            internal set { this.UpdateField(SymbolField.BuyPrice9, value); }
        }

        /// <summary>
        /// 委买价格10
        /// </summary>
        public virtual double BuyPrice10
        {
            get { return (double)this[SymbolField.BuyPrice10]; }
            internal set { this.UpdateField(SymbolField.BuyPrice10, value); }
        }

        /// <summary>
        /// 委卖价格1
        /// </summary>
        public virtual double SellPrice1
        {
            get { return (double)this[SymbolField.SellPrice1]; }
            internal set { this.UpdateField(SymbolField.SellPrice1, value); }
        }

        /// <summary>
        /// 委卖价格2
        /// </summary>
        public virtual double SellPrice2
        {
            get { return (double)this[SymbolField.SellPrice2]; }
            internal set { this.UpdateField(SymbolField.SellPrice2, value); }
        }

        /// <summary>
        /// 委卖价格3
        /// </summary>
        public virtual double SellPrice3
        {
            get { return (double)this[SymbolField.SellPrice3]; }
            internal set { this.UpdateField(SymbolField.SellPrice3, value); }
        }

        /// <summary>
        /// 委卖价格4
        /// </summary>
        public virtual double SellPrice4
        {
            get { return (double)this[SymbolField.SellPrice4]; }
            internal set { this.UpdateField(SymbolField.SellPrice4, value); }
        }

        /// <summary>
        /// 委卖价格5
        /// </summary>
        public virtual double SellPrice5
        {
            get { return (double)this[SymbolField.SellPrice5]; }
            internal set { this.UpdateField(SymbolField.SellPrice5, value); }
        }

        /// <summary>
        /// 委卖价格6
        /// </summary>
        public virtual double SellPrice6
        {
            get { return (double)this[SymbolField.SellPrice6]; }
            internal set { this.UpdateField(SymbolField.SellPrice6, value); }
        }

        /// <summary>
        /// 委卖价格7
        /// </summary>
        public virtual double SellPrice7
        {
            get { return (double)this[SymbolField.SellPrice7]; }
            internal set { this.UpdateField(SymbolField.SellPrice7, value); }
        }

        /// <summary>
        /// 委卖价格8
        /// </summary>
        public virtual double SellPrice8
        {
            get { return (double)this[SymbolField.SellPrice8]; }
            internal set { this.UpdateField(SymbolField.SellPrice8, value); }
        }

        /// <summary>
        /// 委卖价格9
        /// </summary>
        public virtual double SellPrice9
        {
            get { return (double)this[SymbolField.SellPrice9]; }
            internal set { this.UpdateField(SymbolField.SellPrice9, value); }
        }

        /// <summary>
        /// 委卖价格10
        /// </summary>
        public virtual double SellPrice10
        {
            get { return (double)this[SymbolField.SellPrice10]; }
            internal set { this.UpdateField(SymbolField.SellPrice10, value); }
        }

        /// <summary>
        /// 委买数量1
        /// </summary>
        public virtual long BuyQty1
        {
            // The quantity slots hold longs; they start as 0L in InitDefaultValue.
            get { return (long)this[SymbolField.BuyQty1]; }
            internal set { this.UpdateField(SymbolField.BuyQty1, value); }
        }

        /// <summary>
        /// 委买数量2
        /// </summary>
        public virtual long BuyQty2
        {
            get { return (long)this[SymbolField.BuyQty2]; }
            internal set { this.UpdateField(SymbolField.BuyQty2, value); }
        }

        /// <summary>
        /// 委买数量3
        /// </summary>
        public virtual long BuyQty3
        {
            get { return (long)this[SymbolField.BuyQty3]; }
            internal set { this.UpdateField(SymbolField.BuyQty3, value); }
        }

        /// <summary>
        /// 委买数量4
        /// </summary>
        public virtual long BuyQty4
        {
            get { return (long)this[SymbolField.BuyQty4]; }
            internal set { this.UpdateField(SymbolField.BuyQty4, value); }
        }

        /// <summary>
        /// 委买数量5
        /// </summary>
        public virtual long BuyQty5
        {
            get { return (long)this[SymbolField.BuyQty5]; }
            internal set { this.UpdateField(SymbolField.BuyQty5, value); }
        }

        /// <summary>
        /// 委买数量6
        /// </summary>
        public virtual long BuyQty6
        {
            get { return (long)this[SymbolField.BuyQty6]; }
            internal set { this.UpdateField(SymbolField.BuyQty6, value); }
        }

        /// <summary>
        /// 委买数量7
        /// </summary>
        public virtual long BuyQty7
        {
            get { return (long)this[SymbolField.BuyQty7]; }
            internal set { this.UpdateField(SymbolField.BuyQty7, value); }
        }

        /// <summary>
        /// 委买数量8
        /// </summary>
        public virtual long BuyQty8
        {
            get { return (long)this[SymbolField.BuyQty8]; }
            internal set { this.UpdateField(SymbolField.BuyQty8, value); }
        }

        /// <summary>
        /// 委买数量9
        /// </summary>
        public virtual long BuyQty9
        {
            get { return (long)this[SymbolField.BuyQty9]; }
            internal set { this.UpdateField(SymbolField.BuyQty9, value); }
        }

        /// <summary>
        /// 委买数量10
        /// </summary>
        public virtual long BuyQty10
        {
            get { return (long)this[SymbolField.BuyQty10]; }
            internal set { this.UpdateField(SymbolField.BuyQty10, value); }
        }

        /// <summary>
        /// 委卖数量1
        /// </summary>
        public virtual long SellQty1
        {
            get { return (long)this[SymbolField.SellQty1]; }
            internal set { this.UpdateField(SymbolField.SellQty1, value); }
        }

        /// <summary>
        /// 委卖数量2
        /// </summary>
        public virtual long SellQty2
        {
            get { return (long)this[SymbolField.SellQty2]; }
            internal set { this.UpdateField(SymbolField.SellQty2, value); }
        }

        /// <summary>
        /// 委卖数量3
        /// </summary>
        public virtual long SellQty3
        {
            get { return (long)this[SymbolField.SellQty3]; }
            internal set { this.UpdateField(SymbolField.SellQty3, value); }
        }

        /// <summary>
        /// 委卖数量4
        /// </summary>
        public virtual long SellQty4
        {
            get { return (long)this[SymbolField.SellQty4]; }
            internal set { this.UpdateField(SymbolField.SellQty4, value); }
        }

        /// <summary>
        /// 委卖数量5
        /// </summary>
        public virtual long SellQty5
        {
            get { return (long)this[SymbolField.SellQty5]; }
            internal set { this.UpdateField(SymbolField.SellQty5, value); }
        }

        /// <summary>
        /// 委卖数量6
        /// </summary>
        public virtual long SellQty6
        {
            get { return (long)this[SymbolField.SellQty6]; }
            internal set { this.UpdateField(SymbolField.SellQty6, value); }
        }

        /// <summary>
        /// 委卖数量7
        /// </summary>
        public virtual long SellQty7
        {
            get { return (long)this[SymbolField.SellQty7]; }
            internal set { this.UpdateField(SymbolField.SellQty7, value); }
        }

        /// <summary>
        /// 委卖数量8
        /// </summary>
        public virtual long SellQty8
        {
            get { return (long)this[SymbolField.SellQty8]; }
            internal set { this.UpdateField(SymbolField.SellQty8, value); }
        }

        /// <summary>
        /// 委卖数量9
        /// </summary>
        public virtual long SellQty9
        {
            get { return (long)this[SymbolField.SellQty9]; }
            internal set { this.UpdateField(SymbolField.SellQty9, value); }
        }

        /// <summary>
        /// 委卖数量10
        /// </summary>
        public virtual long SellQty10
        {
            get { return (long)this[SymbolField.SellQty10]; }
            internal set { this.UpdateField(SymbolField.SellQty10, value); }
        }

        /// <summary>
        /// 总委买量的增减
        /// </summary>
        public virtual long TotalBuyQtyDiff
        {
            // Stored as sent; nothing here computes this difference from the totals.
            get { return (long)this[SymbolField.TotalBuyQtyDiff]; }
            internal set { this.UpdateField(SymbolField.TotalBuyQtyDiff, value); }
        }

        /// <summary>
        /// 总委卖量的增减
        /// </summary>
        public virtual long TotalSellQtyDiff
        {
            get { return (long)this[SymbolField.TotalSellQtyDiff]; }
            internal set { this.UpdateField(SymbolField.TotalSellQtyDiff, value); }
        }

        /// <summary>
        /// 成交增幅
        /// </summary>
        public virtual long VolumeDiff
        {
            get { return (long)this[SymbolField.VolumeDiff]; }
            internal set { this.UpdateField(SymbolField.VolumeDiff, value); }
        }

        /// <summary>
        /// 成交增幅％
        /// </summary>
        public virtual double VolumeRate
        {
            get { return (double)this[SymbolField.VolumeRate]; }
            internal set { this.UpdateField(SymbolField.VolumeRate, value); }
        }

        /// <summary>
        /// 委买总量
        /// </summary>
        public virtual long TotalBuyQty
        {
            get { return (long)this[SymbolField.TotalBuyQty]; }
            internal set { this.UpdateField(SymbolField.TotalBuyQty, value); }
        }

        /// <summary>
        /// 委买均价
        /// </summary>
        public virtual double BuyAvgPrice
        {
            get { return (double)this[SymbolField.BuyAvgPrice]; }
            internal set { this.UpdateField(SymbolField.BuyAvgPrice, value); }
        }

        /// <summary>
        /// 委卖总量
        /// </summary>
        public virtual long TotalSellQty
        {
            get { return (long)this[SymbolField.TotalSellQty]; }
            internal set { this.UpdateField(SymbolField.TotalSellQty, value); }
        }

        /// <summary>
        /// 委卖均价
        /// </summary>
        public virtual double SellAvgPrice
        {
            get { return (double)this[SymbolField.SellAvgPrice]; }
            internal set { this.UpdateField(SymbolField.SellAvgPrice, value); }
        }

        #endregion.

        #region 扩展行情

        /// <summary>
        /// 扩展行情
        /// </summary>
        /// <remarks>扩展行情推送不规律或需要扩展的可以扔这里</remarks>
        public Dictionary<string, object> ExtendInfos { get; protected set; }

        #endregion.

        #region 色色标志

        bool isSelfStockFlag;

        /// <summary>
        /// 潜意识反映是否属于自选股
        /// </summary>
        public bool IsSelfStockFlag
        {
            get
            {
                return this.isSelfStockFlag;
            }
            set
            {
                // Notifies on every assignment, with no equality check, unlike UpdateField.
                this.isSelfStockFlag = value;
                this.OnPropertyChanged("IsSelfStockFlag");
            }
        }

        bool isInAllGroupFlag;

        /// <summary>
        /// 潜意识反映是否属于自选股
        /// </summary>
        public bool IsInAllGroupFlag
        {
            get
            {
                return this.isInAllGroupFlag;
            }
            set
            {
                // Notifies on every assignment, with no equality check, unlike UpdateField.
                this.isInAllGroupFlag = value;
                this.OnPropertyChanged("IsInAllGroupFlag");
            }
        }

        #endregion.

        /// <summary>
        /// 绑定源（实盘分离中的一个类）
        /// </summary>
        /// <remarks>LSCombineItem 两者引用相同，避免转换</remarks>
        /// <remarks>前期版本遗留下来的，其实意义不大了</remarks>
        public SymbolBase BindingSource
        {
            // Returns the symbol itself, so binding to BindingSource and binding to the symbol
            // reach the same object.
            get { return this; }
        }

        /// <summary>
        /// 取得K线数据
        /// </summary>
        public virtual ChartBase GetCharts(ChartParameter Parameter, Cubic.Connection.Timeout timeout = Cubic.Connection.Timeout.Short)
        {
            // Scans the cache under the _Charts lock for a chart that is not disposed and whose
            // parameters equal the request.
            lock (_Charts)
            {
                foreach (ChartBase chart in _Charts)
                {
                    if (!chart.IsDisposed && chart.Parameter.Equals(Parameter))
                    {
                        // Locks the chart and checks again, because it may have been disposed
                        // between the unlocked check and taking the lock.
                        lock (chart)
                        {
                            if (chart.IsDisposed)
                            {
                                continue;
                            }
                            else if (chart.InitCallbacks == null)
                            {
                                // Each returned chart carries one more reference; the caller gives
                                // it back through EndChart.
                                chart.AddReference();
                                return chart;
                            }
                        }
                        Stopwatch sw = new Stopwatch();
                        sw.Start();

                        // The chart is still initializing, so this spins until it finishes or the
                        // timeout, taken as milliseconds from the Timeout value, runs out. The
                        // _Charts lock stays held while waiting, so other chart requests on this
                        // symbol wait too.
                        while (chart.InitCallbacks != null && sw.ElapsedMilliseconds < (int)timeout)
                        {
                            // 消除阻塞
                            ApplicaionHelper.DoEvent();
                        }
                        sw.Stop();

                        lock (chart)
                        {
                            // If the chart is still not ready after the wait, or was disposed
                            // meanwhile, the scan stops and a new chart is requested below.
                            if (chart.IsDisposed || chart.InitCallbacks != null)
                            {
                                break;
                            }
                            chart.AddReference();
                            return chart;
                        }
                    }
                }
            }
            // Reached when no usable cached chart was found. Passing a null callback makes the
            // request synchronous, with the given timeout.
            return this.CreateCharts(Parameter, null, timeout);
        }

        /// <summary>
        /// 取得K线数据
        /// </summary>
        public virtual void BeginChart(ChartParameter Parameter, ChartCallback callback)
        {
            // With no callback there is no way to deliver the result, so nothing is requested.
            if (callback == null) { return; } // 取得数据的对象不能为空

            lock (_Charts)
            {
                // 遍历已建立的K线对象列表
                foreach (ChartBase chart in _Charts)
                {
                    // 在对象尚未被释放，且对象的构造参数与本次请求参数相同则进行引用
                    if (!chart.IsDisposed && chart.Parameter.Equals(Parameter))
                    {
                        // Takes a reference for this request as soon as a matching chart is found,
                        // before the disposed check under the chart lock.
                        chart.AddReference();
                        lock (chart)
                        {
                            if (chart.IsDisposed)
                            {
                                continue;
                            }

                            // 如已初始化，直接调用回调函数
                            if (chart.InitCallbacks == null)
                            {
                                // The chart is ready, so the callback runs on a thread-pool thread
                                // rather than the caller's. Exceptions it throws are logged and go
                                // no further.
                                ThreadPool.QueueUserWorkItem(x =>
                                {
                                    try
                                    {
                                        callback(new ChartResponse(this, Parameter, chart), null);
                                    }
                                    catch (Exception ex)
                                    {
                                        LogHelper.LogErrMsg("异步请求K线对象回调异常 {0}", ex.ToString());
                                    }
                                });
                                return; // 如已初始化直接返回
                            }
                            else // 没有初始化则将回调函数加入初始化回调列表
                            {
                                // The chart is still loading, so the callback joins its pending
                                // list and runs when the first response arrives.
                                chart.InitCallbacks.Add(callback);
                                return;
                            }
                        }

                    }
                }
            }

            // Local copies for the wrapper below to capture.
            SymbolBase symbol = this;
            ChartParameter param = Parameter;
            // Wrapper passed to CreateCharts. Under the chart lock it takes a snapshot of the
            // pending callbacks and sets InitCallbacks to null, which marks the chart ready for
            // GetCharts and later BeginChart calls. It adds this request's own callback last, then
            // calls all of them outside the lock. With two callbacks already pending, they run in
            // order and this request's runs third.
            ChartCallback Callback = (x, err) =>
            {
                if (x != null && x.Chart != null)
                {
                    List<ChartCallback> list;
                    lock (x.Chart)
                    {
                        // 如果回报中包含K线对象则进行转储
                        list = x.Chart.InitCallbacks.ToList();
                        x.Chart.InitCallbacks = null;
                        // 本次请求的参数也加入回报端列表
                        if (callback != null)
                        {
                            list.Add(callback);
                        }
                    }
                    // 属性空间全部回报一次
                    list.ForEach(cb => cb(x, err));

                    // When the response carries an error, every callback is told first, and then
                    // the chart is ended.
                    if (err != null)
                    {
                        x.Chart.EndChart();
                    }
                }
            };
            // The asynchronous path uses the PrettyLong timeout rather than the caller-chosen one
            // used by GetCharts.
            symbol.CreateCharts(param, Callback, Cubic.Connection.Timeout.PrettyLong);
        }

        /// <summary>
        /// 关闭K线请求
        /// 用于上层释放K线对象
        /// </summary>
        /// <param name="chart"></param>
        public virtual void EndChart(ChartBase chart)
        {
            // A null chart is ignored.
            if (chart == null) { return; }

            // Gives the reference back before taking the _Charts lock.
            chart.ReleaseReference();

            lock (_Charts)
            {
                // The chart leaves the cache once its count reaches zero or below. Until then,
                // other holders keep finding it through GetCharts and BeginChart.
                if (chart.ReferenceCount <= 0)
                {
                    _Charts.Remove(chart);
                }
            }
        }

        /// <summary>
        /// 移除K线对象
        /// 当K线对象被最终释放时会自动疲劳自身
        /// </summary>
        /// <param name="chart"></param>
        protected internal void RemoveChart(ChartBase chart)
        {
            // Removes the chart from the cache whatever its reference count is, unlike EndChart.
            lock (_Charts)
            {
                _Charts.Remove(chart);
            }
        }


        /// <summary>
        /// 取得逐笔对象
        /// </summary>
        public virtual TickBase GetTicks(int pageSize, Cubic.Connection.Timeout timeout = Cubic.Connection.Timeout.Short)
        {
            // Fast path: an existing tick object is shared, with one more reference for this
            // caller.
            lock (TickLock)
            {
                if (this.Ticks != null)
                {
                    this.Ticks.AddReference();
                    return this.Ticks;
                }
            }

            TickBase created = null;
            // Creation happens outside TickLock, so a slow creation does not block other callers.
            // Two threads can therefore both create an object here.
            if (this.Ticks == null)
            {
                created = this.CreateTicks(pageSize);
            }

            lock (TickLock)
            {
                // If another thread stored its object first, that object wins and ours is dropped.
                // All callers then share one instance.
                if (this.Ticks == null)
                {
                    this.Ticks = created;
                }
                // If CreateTicks returned null and no other thread stored one, the method returns
                // null without adding a reference.
                if (this.Ticks != null)
                {
                    this.Ticks.AddReference();
                }

                return this.Ticks;
            }
        }

        /// <summary>
        /// 取得逐笔对象异步调用
        /// </summary>
        public virtual void GetTicksAsync(int pageSize, Action<TickBase> callback)
        {
            // A null callback throws on the calling thread before any work is queued.
            if (callback == null)
                throw new ArgumentNullException("callback");

            ThreadPool.QueueUserWorkItem(obj =>
            {

                try
                {
                    // 已有对象之间回调
                    lock (TickLock)
                    {
                        // The existing object is passed to the callback with one reference added
                        // for it, just like the synchronous path.
                        if (this.Ticks != null)
                        {
                            this.Ticks.AddReference();
                            callback(this.Ticks);
                            return;
                        }
                    }

                    // 当前无逐笔对象则创建新的
                    TickBase created = null;
                    if (this.Ticks == null)
                    {
                        // Created outside the lock, as in GetTicks, so several callers may build
                        // objects at the same time.
                        created = this.CreateTicks(pageSize);
                    }

                    // 优先保证属性分时对象
                    lock (TickLock)
                    {
                        if (this.Ticks == null)
                        {
                            this.Ticks = created;
                        }
                        if (this.Ticks != null)
                        {
                            this.Ticks.AddReference();
                        }

                        // The callback runs while TickLock is held. It must not wait on another
                        // thread that needs TickLock, or neither thread can go on.
                        callback(this.Ticks);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, including one thrown by the callback, is logged here, and the
                    // callback is not called again.
                    LogHelper.LogErrMsg("异步取得逐笔对象异常 {0}", ex.ToString());
                }
            });
        }

        /// <summary>
        /// 移除逐笔对象
        /// 当逐笔对象被最终释放时会自动疲劳自身
        /// </summary>
        /// <param name="tick"></param>
        internal void RemoveTicks(TickBase tick)
        {
            lock (this.TickLock)
            {
                // Clears Ticks only if it still refers to the given object, so releasing an old
                // tick object never drops a newer one stored after it.
                Interlocked.CompareExchange<TickBase>(ref this.Ticks, null, tick);
            }
        }

        /// <summary>
        /// 逐笔对象
        /// </summary>
        protected TickBase Ticks;

        /// <summary>
        /// 逐笔对象同步锁
        /// </summary>
        protected readonly object TickLock = new object();

        /// <summary>
        /// 商品下K线缓存
        /// </summary>
        protected readonly HashSet<ChartBase> _Charts = new HashSet<ChartBase>();

        #region 行情静态方法

        /// <summary>
        /// 静态构造函数
        /// </summary>
        static SymbolBase()
        {
            // Runs once, before the first use of the type. It fills FieldToMessage and FieldCount,
            // which every instance needs to size its slot array.
            FieldToMessage = new Dictionary<SymbolField, SymbolFieldTypeAttribute>();

            Type symbolfield = typeof(SymbolField);
            Array fields = Enum.GetValues(symbolfield);
            // FieldCount is the number of SymbolField values. Every value cast to uint must be
            // below it for the slot indexing to stay in bounds.
            FieldCount = fields.Length;

            foreach (SymbolField field in fields)
            {
                // Reads the SymbolFieldTypeAttribute on the enum member of the same name through
                // reflection, including inherited attribute types.
                SymbolFieldTypeAttribute sfta = Attribute.GetCustomAttribute(symbolfield.GetField(field.ToString()), typeof(SymbolFieldTypeAttribute), true) as SymbolFieldTypeAttribute;
                // Fields without the attribute are left out of the map, so QueryFieldMessage finds
                // no message type for them.
                if (sfta != null)
                {
                    FieldToMessage[field] = sfta;
                }
            }
        }

        /// <summary>
        /// 按消息类型取得所有属于同类消息类型的基本字段（"G"/"H"/"X"）
        /// T类型默认取得所有类型字段
        /// </summary>
        /// <returns></returns>
        internal static List<SymbolField> GetSymbolField<T>() where T : SymbolFieldTypeAttribute
        {
            // 如果没有指定实型则返回所有合法字段成
            if (typeof(T) == typeof(SymbolFieldTypeAttribute))
            {
                // The base attribute type asks for every field that has any attribute.
                return FieldToMessage.Keys.ToList();
            }
            else
            {
                // `is T` also matches subclasses of T. The result follows the dictionary's
                // enumeration order.
                return FieldToMessage.Where(x => x.Value is T).Select(x => x.Key).ToList();
            }
        }

        /// <summary>
        /// 按照字段类型取得对应的消息类型
        /// </summary>
        /// <returns></returns>
        internal static string QueryFieldMessage(SymbolField Field)
        {
            SymbolFieldTypeAttribute sfta;

            // Looks up the message type recorded for the field by the static constructor.
            if (FieldToMessage.TryGetValue(Field, out sfta))
            {
                return sfta.FieldTypeMessage;
            }
            // An unmapped field is logged as a warning and yields an empty string, which the
            // overload below removes.
            LogHelper.LogWarnMsg("找不到字段对应的消息类型{0}", Field.ToString());
            return string.Empty;
        }

        /// <summary>
        /// 按照字段类型取得对应的消息类型
        /// </summary>
        /// <returns></returns>
        internal static string[] QueryFieldMessage(IEnumerable<SymbolField> fields)
        {
            // An empty sequence throws ArgumentNullException too, not only null.
            if (fields == null || !fields.Any())
                throw new ArgumentNullException("fields");

            // The set removes duplicates: three fields sharing one message type give one entry.
            // The order of the returned array is not fixed.
            HashSet<string> messages = new HashSet<string>();
            // 循环查表，取得消息类型
            foreach (SymbolField i in fields)
            {
                messages.Add(SymbolBase.QueryFieldMessage(i));
            }

            // Removes the empty strings returned for unmapped fields, along with any blank message
            // types.
            messages.RemoveWhere(string.IsNullOrWhiteSpace);

            return messages.ToArray();
        }

        #endregion.

        #region 行情

        /// <summary>
        /// 请求行情
        /// </summary>
        public abstract bool GetQuotation(Cubic.Connection.Timeout timeout = Cubic.Connection.Timeout.Short);

        /// <summary>
        /// 请求盘口
        /// </summary>
        public abstract bool GetBidAsks(Cubic.Connection.Timeout timeout = Cubic.Connection.Timeout.Short);

        /// <summary>请求快照（全部字段）</summary>
        protected abstract void BeginInitAll();

        /// <summary>以快照应答初始化全部字段</summary>
        internal abstract bool InitAllResponse(Cubic.Connection.ResponseItem Response);

        /// <summary>创建K线数据集</summary>
        protected abstract ChartBase CreateCharts(ChartParameter parameter, ChartCallback callback = null,
            Cubic.Connection.Timeout timeout = Cubic.Connection.Timeout.Long);

        /// <summary>创建逐笔数据集</summary>
        protected abstract TickBase CreateTicks(int pageSize);

        /// <summary>把时间对齐到线图周期的K线时间</summary>
        public abstract DateTime Dock(ChartParameter param, DateTime dt);

        /// <summary>商品当前是否在交易时段</summary>
        public abstract bool IsOpened();

        /// <summary>市场监控是否在开市时段</summary>
        public abstract bool IsMarketMonitorOpened();

        /// <summary>交易日内的逻辑分钟转为时间</summary>
        public abstract DateTime TransLogicMinute(ChartParameter param, DateTime day, int logicMinute);

        /// <summary>一个交易日的交易分钟数</summary>
        public abstract int GetTotalMinutes();

        /// <summary>时间转为交易日内的逻辑分钟</summary>
        public abstract int GetLogicMinute(ChartParameter param, DateTime dateTime);

        /// <summary>交易日内的逻辑秒转为时间</summary>
        public abstract DateTime TransLogicSecond(ChartParameter param, DateTime day, int logicSecond);

        /// <summary>时间转为交易日内的逻辑秒</summary>
        public abstract int GetLogicSecond(ChartParameter param, DateTime dateTime);

        /// <summary>
        /// 取得买一到买十卖一到卖十的盘口商品，传入参数1-10
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public virtual BidAskItem GetBidAsk(int index)
        {
            // Index 1 means level 1. For example, 1 reads BuyPrice1, BuyQty1, SellPrice1 and
            // SellQty1 together.
            switch (index)
            {
                case 1: return new BidAskItem(this.BuyPrice1, this.BuyQty1, this.SellPrice1, this.SellQty1);
                case 2: return new BidAskItem(this.BuyPrice2, this.BuyQty2, this.SellPrice2, this.SellQty2);
                case 3: return new BidAskItem(this.BuyPrice3, this.BuyQty3, this.SellPrice3, this.SellQty3);
                case 4: return new BidAskItem(this.BuyPrice4, this.BuyQty4, this.SellPrice4, this.SellQty4);
                case 5: return new BidAskItem(this.BuyPrice5, this.BuyQty5, this.SellPrice5, this.SellQty5);
                case 6: return new BidAskItem(this.BuyPrice6, this.BuyQty6, this.SellPrice6, this.SellQty6);
                case 7: return new BidAskItem(this.BuyPrice7, this.BuyQty7, this.SellPrice7, this.SellQty7);
                case 8: return new BidAskItem(this.BuyPrice8, this.BuyQty8, this.SellPrice8, this.SellQty8);
                case 9: return new BidAskItem(this.BuyPrice9, this.BuyQty9, this.SellPrice9, this.SellQty9);
                case 10: return new BidAskItem(this.BuyPrice10, this.BuyQty10, this.SellPrice10, this.SellQty10);
            }

            // Any index outside 1 to 10, including 0, throws.
            throw new ArgumentOutOfRangeException("index");
        }

        #endregion.

        /// <summary>
        /// 买一到卖一的报价包装类
        /// </summary>
        public struct BidAskItem
        {
            /// <summary>
            /// Values are copied when the item is built, so later quote updates do not change an
            /// item already returned.
            /// </summary>
            public readonly double BuyPrice;
            public readonly long BuyQualtity;
            public readonly double SellPrice;
            public readonly long SellQualtity;

            /// <summary>
            /// Internal, so only this assembly creates items; outside code only reads them.
            /// </summary>
            internal BidAskItem(double setBuyPrice, long setBuyQualtity, double setSellPrice, long setSellQualtity)
            {
                this.BuyPrice = setBuyPrice;
                this.BuyQualtity = setBuyQualtity;
                this.SellPrice = setSellPrice;
                this.SellQualtity = setSellQualtity;
            }
        }

        #region 推送相关

        /// <summary>
        ///  已转储的订阅KEY，在REQUEST指令上的转储应该在这一层独立出来。
        ///  订阅的内置指令就是行情的KEY指令，模拟器的KEY是行情的KEY+商品自身的KEY
        /// </summary>
        private readonly HashSet<string> subscribeFlag = new HashSet<string>();

        internal Cubic.Connection.SubscribeItemEx[] GetSubscribeItem(SubscribeProxy sp)
        {
            // Stays null when the proxy gives no messages or all of them are already subscribed.
            Cubic.Connection.SubscribeItemEx[] Request = null;
            // 按照订阅代理的要求取得订阅商品列表
            string[] message = sp.GetSubscribeMessages(this);
            // The messages the proxy wants are filtered against subscribeFlag, so only keys not
            // yet recorded become requests. Recording the keys is left to AddSubscribe.
            if (message != null)
            {
                // 去重处理（已经转储的key值不再准许转储）
                message = message.Where(x => !this.subscribeFlag.Contains(x)).ToArray();
                // 如果按key开始订阅，
                if (message.Any())
                {
                    // Formats only the new keys. For example, with A already recorded and the
                    // proxy asking for A and B, only B is requested.
                    Request = this.OnSubscribeFormat(message);
                }
            }
            return Request;
        }

        /// <summary>
        /// 增加订阅代理
        /// </summary>
        internal virtual bool AddSubscribe(SubscribeProxy sp, bool preview = false)
        {
            // The Subscribes lock guards Subscribes, PreSubscribes and subscribeFlag together.
            lock (this.Subscribes)
            {
                // A disposed proxy is refused with an exception before any set changes.
                if (sp.IsDisposed) { throw new ObjectDisposedException("订阅代理已经释放，不允许加入商品的代理列表集合。"); }
                // A preview proxy goes only into PreSubscribes and records no keys. HashSet.Add
                // returns false if it was already there.
                if (preview)
                {
                    return this.PreSubscribes.Add(sp);
                }

                string[] key = sp.GetSubscribeMessages(this);
                // A proxy with no messages for this symbol is not added, and false is returned.
                if (key == null)
                {
                    return false;
                }

                // 已订阅代理的转储指令
                foreach (string k in key)
                {
                    // Records every key the proxy uses. Keys already present stay as they are.
                    this.subscribeFlag.Add(k);
                }
                // 待订阅删除以前的缓存
                this.PreSubscribes.Remove(sp);
                // 加入模拟订阅中
                return this.Subscribes.Add(sp);
            }
        }

        /// <summary>
        /// 取消订阅代理，如果没有代理订阅商品，则抛出个取消订阅的指令，否则本次取消返回NULL
        /// </summary>
        internal virtual Cubic.Connection.SubscribeItemEx[] RemoveSubscribe(SubscribeProxy proxy)
        {
            // Works out which recorded keys no remaining proxy needs, formats them as unsubscribe
            // items and removes them from subscribeFlag, all under one lock.
            lock (this.Subscribes)
            {
                Cubic.Connection.SubscribeItemEx[] result = null;

                // 已有订阅的转储KEY列表
                HashSet<string> message = new HashSet<string>();

                // 移除退订（真实行情）的订阅者
                // 移除模拟订阅
                this.Subscribes.Remove(proxy);
                // The proxy is taken out of both sets, so removing a proxy that is in only one of
                // them works the same way.
                this.PreSubscribes.Remove(proxy);

                // 取剩余订阅（真实行情的订阅）
                foreach (SubscribeProxy sp in this.Subscribes)
                {
                    // Keys still needed by remaining real subscribers.
                    string[] x = sp.GetSubscribeMessages(this);
                    if (x != null)
                        foreach (string k in x)
                            message.Add(k);
                }

                // 取剩余订阅（模拟行情的订阅）
                foreach (SubscribeProxy sp in this.PreSubscribes)
                {
                    // Preview proxies also keep their keys alive, although AddSubscribe never
                    // records keys for them.
                    string[] x = sp.GetSubscribeMessages(this);
                    if (x != null)
                        foreach (string k in x)
                            message.Add(k);
                }

                // 只做出退订（disable）的动作，保留订阅(enable)的指令结果
                List<string> unSubscribeKeys = this.subscribeFlag.Where(x => !message.Contains(x)).ToList();
                // For example, with recorded keys A and B and a remaining proxy that still needs
                // A, only B is unsubscribed and removed. If every key is still needed, the method
                // returns null.
                if (unSubscribeKeys.Count > 0)
                {
                    // The unsubscribe items are built before the keys are removed from
                    // subscribeFlag.
                    result = OnUnsubscribeFormat(unSubscribeKeys.ToArray());
                    // 剔除已经取消订阅（即将取消订阅）的转储标记
                    unSubscribeKeys.ForEach(x => this.subscribeFlag.Remove(x));
                }

                return result;
            }
        }

        /// <summary>
        /// 订阅格式化（子类可以按照特定行情的方式进行格式化，实现父类抽象类方法，转换成子类具体的行情订阅指令）
        /// </summary>
        protected Cubic.Connection.SubscribeItemEx[] OnSubscribeFormat(string[] message)
        {
            // Each message becomes one item holding the key from GetSubscribeKey, the market code
            // and this symbol's broadcast callback.
            return message.Select(x => new Cubic.Connection.SubscribeItemEx(GetSubscribeKey(x), Market.Code, this.BroadcastQuotationCallback)).ToArray();
        }

        /// <summary>
        /// 反订阅格式化（子类可以按照特定行情的方式进行格式化，实现父类抽象类方法，转换成子类具体的行情订阅指令）
        /// </summary>
        protected Cubic.Connection.SubscribeItemEx[] OnUnsubscribeFormat(string[] message)
        {
            // Builds items in the same way as OnSubscribeFormat. Whether they subscribe or
            // unsubscribe depends on the caller.
            return message.Select(x => new Cubic.Connection.SubscribeItemEx(GetSubscribeKey(x), Market.Code, this.BroadcastQuotationCallback)).ToArray();
        }

        /// <summary>
        /// 生成订阅指令Key，本类实现父类的抽象方法
        /// 应该放在商品子类层处理
        /// </summary>
        protected virtual string GetSubscribeKey(string subscribemessage)
        {
            // The base class gives no key, so every item built by the two format methods carries a
            // null key unless a subclass overrides this.
            return null;
        }

        /// <summary>
        /// 广播行情分发器，商品层的回调方法
        /// （订阅使用）
        /// </summary>
        /// <param name="item"></param>
        protected virtual void BroadcastQuotationCallback(Cubic.Connection.BroadcastItem item)
        {

        }

        /// <summary>
        /// 释放所有订阅代理的释放
        /// </summary>
        protected internal virtual void ReleaseSubscribeResource()
        {
            lock (this.Subscribes)
            {
                // Goes through a copy, so the set can change during UnSubscribe calls without
                // breaking the loop. Monitor locks are re-entrant, so calls back into this symbol
                // on the same thread do not block.
                foreach (SubscribeProxy proxy in this.Subscribes.ToList())
                {
                    proxy.UnSubscribe(this);
                }

                // Only Subscribes is cleared; PreSubscribes and subscribeFlag keep their contents.
                this.Subscribes.Clear();
            }
        }

        #endregion

        /// <summary>
        /// 订阅商品的代理订阅集合
        /// </summary>
        protected readonly HashSet<SubscribeProxy> Subscribes = new HashSet<SubscribeProxy>();

        /// <summary>
        /// 假订阅商品的代理订阅集合
        /// </summary>
        protected readonly HashSet<SubscribeProxy> PreSubscribes = new HashSet<SubscribeProxy>();

        #region PVAnalysis

        /// <summary>
        /// 取得价量分析统计表数据
        /// </summary>
        public PVAnalysis PVAnalysis(DateTime date, Cubic.Connection.Timeout timeout)
        {
            // The request carries the market code, the full server code with its exchange prefix,
            // and the date in the integer form given by DateTimeHelper.DateToInt.
            Messages.MKTGetPVAnalysisDataREQ REQ = new Messages.MKTGetPVAnalysisDataREQ();
            REQ.QuotationSource = this.Market.Code;
            REQ.StkID = this.ServerCode;
            REQ.TradeDate = DateTimeHelper.DateToInt(date);

            // Blocks until a response arrives or the timeout ends. A null response makes the
            // method return null.
            Cubic.Connection.ResponseItem RI = Cubic.Connection.ConnectionCenter.ConnCenter.Request(this.Market.ConnectionService, REQ, timeout);
            if (RI != null)
            {
                return this.PriceVolumeAnalysis(RI);
            }
            return null;
        }

        /// <summary>
        /// 取得价量数据
        /// </summary>
        /// <param name="date"></param>
        /// <param name="callback"></param>
        public virtual void PVAnalysis(DateTime date, Action<PVAnalysis> callback)
        {
            // Builds the same request as the synchronous overload.
            Messages.MKTGetPVAnalysisDataREQ REQ = new Messages.MKTGetPVAnalysisDataREQ();
            REQ.QuotationSource = this.Market.Code;
            REQ.StkID = this.ServerCode;
            REQ.TradeDate = DateTimeHelper.DateToInt(date);

            // With a null callback, the request is still sent but the result is thrown away.
            // Otherwise the callback runs only when the response parses to a non-null result, so a
            // failed request never reaches it.
            Cubic.Connection.ConnectionCenter.ConnCenter.RequestAsync(this.Market.ConnectionService, REQ, callback == null ? null : x =>
            {
                if (x != null && callback != null)
                {
                    PVAnalysis pva = this.PriceVolumeAnalysis(x);
                    if (pva != null)
                    {
                        callback(pva);
                    }
                }
            }, Cubic.Connection.Timeout.None); // 请求异步是为模拟开发环境的异步环境。
        }

        /// <summary>
        /// 将包解析为价量结构
        /// </summary>
        private PVAnalysis PriceVolumeAnalysis(Cubic.Connection.ResponseItem RI)
        {
            // A missing, failed or empty response gives null, which both PVAnalysis overloads
            // treat as no result.
            if (RI == null || !RI.IsSuccess || RI.Package == null)
            {
                return null;
            }

            // A message of any other type leaves ANS null, and control falls through to the empty
            // result.
            Messages.MKTGetPVAnalysisDataANS ANS = RI.Package.Message as Messages.MKTGetPVAnalysisDataANS;
            if (ANS != null && ANS.PVAnalysisDataGroup != null)
            {
                // Maps each knock price to its exchange total quantity. ToDictionary throws if two
                // entries share a price.
                return new PVAnalysis(this, ANS.PVAnalysisDataGroup.ToDictionary(x => (double)x.KnockPrice, x => (long)x.ExchTotalKnockQty));
            }

            // A successful response without data gives an empty analysis rather than null.
            return new PVAnalysis(this, new Dictionary<double, long>());
        }

        #endregion

        #region 清算 设置商品为结算状态

        /// <summary>
        /// The base class does nothing when a symbol is cleared for settlement; subclasses override
        /// it.
        /// </summary>
        internal virtual void OnClear(Messages.MKTSubscribeTradeStatusANS.MKTClearStockInfos.MKTClearStockInfosItem item)
        {

        }

        #endregion

        #region Update Symbol Type

        /// <summary>
        /// 更新商品类型，当商品信息读取完毕后才能更新
        /// </summary>
        internal virtual void UpdateSymbolType()
        {
        }

        #endregion.

        #region INotifyPropertyChanged Members

        /// <summary>
        /// 属性改变事件UI层对通知相应字段变更做出反应
        /// 写这个事件是因为在窗口记录订阅对象时要实时更新订阅获取到的静态属性数据
        /// 如果要做到继续上层窗体的静态维护还是维护公共信息然后反射获取
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// 属性改变事件触发器
        /// </summary>
        /// <param name="propertyname">属性字段</param>
        protected void OnPropertyChanged(string propertyname)
        {
            // Copies the handler to a local first, so a handler removed between the check and the
            // call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyname));
        }

        /// <summary>
        /// 基于静态数据更新涨跌停状态
        /// </summary>

        private void SetStatus()
        {
            // While the defaults are being set, the status is not computed.
            if (!this.IsInitialized)
                return;

            // Checks are made in order: suspension first, then the upper limit, then the lower
            // limit, and otherwise Normal. A suspended symbol reads as Suspension even when its
            // price sits at a limit.
            if (SuspendedFlag == 'T')
            {
                this.Status = SymbolStatus.Suspension;
                return;
            }
            // For example, with MaxOrderPrice 11.00 and KnockPrice 11.00, Functions.Equal reports
            // a match and Status becomes SurgedLimit.
            if (Functions.Equal(KnockPrice, MaxOrderPrice))
            {
                this.Status = SymbolStatus.SurgedLimit;
                return;
            }
            // Reached only when the price is not at the upper limit; a match with the lower limit
            // gives DeclineLimit.
            if (Functions.Equal(KnockPrice, MinOrderPrice))
            {
                this.Status = SymbolStatus.DeclineLimit;
                return;
            }
            // Assigned even when the status is already Normal, and the Status setter notifies
            // again each time.
            this.Status = SymbolStatus.Normal;
        }
        #endregion

        /// <summary>
        /// 取得当前汇率，主要针对中国香港股票市场
        /// </summary>
        public virtual double GetExchRate(bool isBuyDirection)
        {
            // The base rate is 1 in both directions, so prices are used unchanged.
            return 1d;
        }
        /// <summary>
        /// 返回实时价格
        /// </summary>
        public abstract double GetLastPrice();

        /// <summary>
        /// 返回上一个价格
        /// </summary>
        public abstract double GetPreviousPrice();

        /// <summary>
        /// 检测委托价格是否合法，对具体品种应该各自实现
        /// </summary>
        /// <param name="price"></param>
        /// <returns></returns>
        public abstract bool IsValidPrice(double price);

        /// <summary>
        /// 获得最小变价基点
        /// </summary>
        public virtual double GetOrderPriceUnit(bool upwardDirection, double price)
        {
            // The base ignores both the direction and the price, giving one fixed step.
            return this.OrderPriceUnit;
        }

        /// <summary>
        /// 根据落在最小变价的基点数量获取目标价格，搜寻价格，
        /// </summary>
        public virtual double GetPriceByOrderPriceUnit(double price, int interval, bool isUpwardDirection)
        {
            // Zero or negative intervals return the price as it is.
            if (interval <= 0)
                return price;

            // Moves one step at a time and asks for the step size at the current price each time,
            // so an override whose tick size depends on price applies the right size at each step.
            // With unit 0.01, price 10.00 and interval 3 upward, the result is 10.03, within
            // floating-point rounding.
            for (int i = 0; i < interval; i++)
            {
                if (isUpwardDirection)
                {
                    price += this.GetOrderPriceUnit(isUpwardDirection, price);
                }
                else
                {
                    price -= this.GetOrderPriceUnit(isUpwardDirection, price);
                }
            }


            return price;
        }

        /// <summary>
        /// 获取实际小数点位数。其中上证50ETF和红筹股的计算方式和其他不同，理论上港股和ADR同
        /// </summary>
        /// <param name="orderPriceUnit">传进来的OrderPriceUnit有时是double类型的整数</param>
        public virtual int GetRealTimeDecimal(double orderPriceUnit)
        {
            //OrderPriceUnit Decimal Example
            //1 0 1
            //0.1 1 1.1
            //0.01 2 1.12
            //0.001 3 1.123
            //0.0001 4 1.1234
            //0.05 2 50
            //0.05 2 125.25
            string[] oArr = orderPriceUnit.ToString().Split('.');
            // No fractional part in the text, for example a unit of 1 formatted as "1", falls back
            // to the Decimal property.
            if (oArr.Length == 1)
                return this.Decimal;
            // Counts the digits after the point. 0.05 formats as "0.05" and gives 2, and 0.001
            // gives 3.
            return oArr[1].Length;
        }

        /// <summary>
        /// 分钟周期推送的时间段列表
        /// </summary>
        private List<Tuple<int, int>> cacheMarketQuotationChartTimes;

        /// <summary>
        /// 取得推送分钟周期行情时间范围
        /// </summary>
        /// <returns></returns>
        public List<Tuple<int, int>> GetMarketQuotationChartTimes()
        {
            // The list is rebuilt whenever it is null or empty, so a source string that yields no
            // pairs is parsed again on every call.
            if (this.cacheMarketQuotationChartTimes == null || this.cacheMarketQuotationChartTimes.Count == 0)
            {
                // The cache is assigned before parsing. If int.Parse throws, the cache stays empty
                // and the next call tries again.
                this.cacheMarketQuotationChartTimes = new List<Tuple<int, int>>();
                string times = this.MarketQuotationChartTimes;

                // 关联市场数据
                if (string.IsNullOrWhiteSpace(times))
                {
                    // Falls back to the market-wide string when the symbol has none of its own.
                    times = this.Market.MarketQuotationChartTimes;
                }

                if (!string.IsNullOrWhiteSpace(times))
                {
                    // Splits on '|' and '^' and parses each piece as an int. For example,
                    // "930^1130|1300^1500" gives 930, 1130, 1300 and 1500. A piece that is not a
                    // number throws FormatException.
                    List<int> items = times.Split('|', '^').Select(int.Parse).ToList();

                    // An odd count adds no pairs at all.
                    if (items != null && ((items.Count % 2) == 0))//交易时间必须成对出现
                    {
                        int count = items.Count;
                        for (int i = 0; i < count; i += 2)
                        {
                            // Pairs neighbouring values: the example gives (930, 1130) and (1300,
                            // 1500).
                            this.cacheMarketQuotationChartTimes.Add(new Tuple<int, int>(items[i], items[i + 1]));
                        }
                    }
                }
            }

            // Returns the cached list itself, so callers that change it change the cache.
            return this.cacheMarketQuotationChartTimes;
        }

        /// <summary>
        /// 市场交易时间分割点列表
        /// </summary>
        private List<int> cacheMarketTime;
        /// <summary>
        /// 取得市场交易时间列表
        /// </summary>
        /// <returns></returns>
        public List<int> GetMarketTime()
        {
            // 读市场交易时间
            if (this.cacheMarketTime == null || this.cacheMarketTime.Count == 0)
            {
                // Same caching rule as GetMarketQuotationChartTimes: the list is rebuilt while
                // empty, and it is assigned before parsing.
                this.cacheMarketTime = new List<int>();
                string times = this.MarketTime;
                // 读对应商品的关联的市场数据
                if (string.IsNullOrWhiteSpace(times))
                {
                    // The market-wide string is used when the symbol has no time string of its
                    // own.
                    times = this.Market.MarketTime;
                }

                if (!string.IsNullOrWhiteSpace(times))
                {
                    // Same splitting as the chart-times parser. No pair check is made here, and
                    // every value is kept in order.
                    IEnumerable<int> items = times.Split('|', '^').Select(int.Parse);
                    foreach (int i in items)
                    {
                        this.cacheMarketTime.Add(i);
                    }
                }
            }
            // Callers share this list; the two sleep properties read it in pairs starting at index
            // 0.
            return this.cacheMarketTime;
        }

        /// <summary>
        /// 最近的睡眠时间
        /// </summary>
        public TimeSpan LatestSleepPeriod
        {
            get
            {
                // 将交易时间转换为对应日期时间
                List<DateTime> dt = this.GetMarketTime().Select(x =>
                {
                    // Turns each hhmm value into a time on the market's trade day. For example,
                    // 930 gives 9:30, since 930 / 100 is 9 and 930 % 100 is 30.
                    DateTime date = Market.TradeDay;
                    return new DateTime(date.Year, Market.TradeDay.Month, Market.TradeDay.Day, x / 100, x % 100, 0);
                }).ToList();

                // Before the first time point, the result is the time left until it.
                if (this.Market.Now < dt[0])
                {
                    return dt[0] - this.Market.Now;
                }

                // After the last time point, TimeSpan.MaxValue is returned.
                if (this.Market.Now > dt[dt.Count - 1])
                {
                    return TimeSpan.MaxValue;
                }

                // Even i starts a session [open, close], and odd i starts the break before the
                // next open. With 930, 1130, 1300 and 1500, a time of 12:00 falls in the break at
                // i = 1, and the full break of 1 hour 30 minutes is returned.
                for (int i = 0; i < dt.Count - 1; i++)
                {
                    if (((i % 2) == 1) //奇数节点
                        && (this.Market.Now > dt[i]) && (this.Market.Now < dt[i + 1]))
                    {
                        return dt[i + 1] - dt[i];
                    }

                    if (((i % 2) == 0) //偶数节点
                        && (this.Market.Now >= dt[i]) && (this.Market.Now <= dt[i + 1]))
                    {
                        // Inside a session, both ends included, there is no sleep period. For
                        // example, 11:30 matches at i = 0.
                        return TimeSpan.Zero;
                    }
                }

                // Reached when no segment matched.
                return TimeSpan.Zero;
            }
        }

        /// <summary>
        /// 最近的休息时间
        /// </summary>
        public TimeSpan LatestSleepWait
        {
            get
            {
                // Builds the same trade-day times as LatestSleepPeriod.
                List<DateTime> dt = this.GetMarketTime().Select(x =>
                {
                    DateTime date = Market.TradeDay;
                    return new DateTime(date.Year, Market.TradeDay.Month, Market.TradeDay.Day, x / 100, x % 100, 0);
                }).ToList();

                // 没开盘
                if (this.Market.Now < dt[0])
                {
                    // Time left until the first open.
                    return dt[0] - this.Market.Now;
                }

                // 收盘
                if (this.Market.Now > dt[dt.Count - 1])
                {
                    // After the last close there is nothing to wait for, so TimeSpan.MaxValue is
                    // returned.
                    return TimeSpan.MaxValue;
                }

                for (int i = 0; i < dt.Count - 1; i++)
                {
                    if (((i % 2) == 1) //奇数节点
                        && (this.Market.Now > dt[i]) && (this.Market.Now < dt[i + 1]))
                    {
                        // Unlike LatestSleepPeriod, this returns the time left in the break: at
                        // 12:00 with the next open at 13:00, it returns 1 hour.
                        return dt[i + 1] - this.Market.Now;
                    }

                    if (((i % 2) == 0) //偶数节点
                        && (this.Market.Now >= dt[i]) && (this.Market.Now <= dt[i + 1]))
                    {
                        // At any time inside a session, ends included, the wait is zero.
                        return TimeSpan.Zero;
                    }
                }
                // 拟合出错
                return TimeSpan.Zero;
            }
        }

        /// <summary>
        /// 克隆商品
        /// </summary>
        public abstract object Clone();

        /// <summary>
        /// Formats as the code and the name separated by one space. A null Code gives an empty
        /// first part.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} {1}", this.Code, this.Name);
        }
    }
}
