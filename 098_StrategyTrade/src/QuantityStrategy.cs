/*
 * Decides how many units an execution strategy's order asks for: a fixed or split quantity typed
 * by the user, the account's usable position, or what the previous strategy actually filled.
 * OrderQty is mirrored in the "OrderQty" script parameter, and its setter snaps buy-side values
 * down to whole lots of at least one lot. OnSetParameters refreshes OrderQty after editing, while
 * GetOrderQty gives the quantity still to be placed by subtracting what has already been filled.
 * ConvertToFixQuantityType and RestoreQuantityType work as a pair: the first freezes a dynamic
 * type into a fixed number, the second puts the saved type back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Formula;
using StrategyTrade.Interfaces;

namespace StrategyTrade
{
    /// <summary>
    /// 委托数量策略
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class QuantityStrategy : DetailStrategyBase
    {
        #region Properties

        /// <summary>
        /// Type saved by ConvertToFixQuantityType; null means no conversion is waiting to be
        /// undone.
        /// </summary>
        private QuantityStrategyType? _OldType = null;

        private QuantityStrategyType _Type;

        /// <summary>
        /// 类型
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 110), System.Xml.Serialization.XmlAttribute]
        public QuantityStrategyType Type
        {
            get { return this._Type; }
            set
            {
                this._Type = value;
                // Keeps Name as the display label of the current mode; unlisted values leave Name
                // unchanged.
                switch (this._Type)
                {
                    case QuantityStrategyType.None:
                        this.Name = "------";
                        break;
                    case QuantityStrategyType.FixQuantity:
                        this.Name = "固定数量";
                        break;
                    case QuantityStrategyType.HoldQuantity:
                        this.Name = "持仓数量";
                        break;
                    case QuantityStrategyType.KnockQuantity:
                        this.Name = "成交数量";
                        break;
                    case QuantityStrategyType.SplitQuantity:
                        this.Name = "拆单数量";
                        break;
                }

                this.OnPropertyChanged("Type");
            }
        }

        private long _OrderQty;

        /// <summary>
        /// 委托数量
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 120), System.Xml.Serialization.XmlAttribute]
        public long OrderQty
        {
            get
            {
                // The parameter is stored as a double, and the cast to long drops any fraction:
                // 150.9 becomes 150.
                this._OrderQty = (long)this.GetParameterValue<double>("OrderQty", this._OrderQty);
                return this._OrderQty;
            }
            internal set
            {
                // Only buy orders are rounded to lots; sells and strategies without a trade
                // strategy store the value as given. For a buy, the quotation must know the StkID,
                // because the symbol is used directly.
                if (this.ExecutionStrategy != null && this.ExecutionStrategy.TradeStrategy != null && this.ExecutionStrategy.TradeStrategy.BSFlag == "B")
                {
                    var tradePosition = this.ExecutionStrategy.TradeStrategy;
                    var symbol = StrategyTradeCenter.Quotation.GetSymbol(tradePosition.StkID);
                    // Futures and options use exchange order-size units that depend on the price
                    // mode; all other symbols use the minimum buy lot.
                    if (symbol.SymbolType == SymbolType.Future || symbol.SymbolType == SymbolType.Option)
                    {
                        if (this.ExecutionStrategy.PriceStrategy != null
                            && this.ExecutionStrategy.PriceStrategy.Type == PriceStrategyType.MarketPrice)
                        {
                            // Rounds down to a whole number of units but never below one. Example:
                            // value 7 with unit 5 gives floor(1.4)=1, so 5.
                            this._OrderQty = (int)Math.Max(1, Math.Floor((double)value / symbol.MinMarketOrderQty)) * symbol.MinMarketOrderQty;
                        }
                        else
                        {
                            this._OrderQty = (int)Math.Max(1, Math.Floor((double)value / symbol.MinLimitOrderQty)) * symbol.MinLimitOrderQty;
                        }
                    }
                    else
                    {
                        // Example: 250 with lot 100 gives floor(2.5)=2, so 200; 50 or 0 gives 0
                        // lots, raised to one lot of 100.
                        this._OrderQty = (int)Math.Max(1, Math.Floor((double)value / symbol.LowBuyQtyLimit)) * symbol.LowBuyQtyLimit;
                    }
                }
                else
                {
                    this._OrderQty = value;
                }

                // Writes the rounded value back so the parameter and the getter see the same
                // quantity.
                this.SetParameterValue<double>("OrderQty", this._OrderQty);
                this.OnPropertyChanged("OrderQty");
            }
        }

        /// <summary>
        /// 动态参数
        /// </summary>
        [System.Xml.Serialization.XmlIgnore, System.Runtime.Serialization.IgnoreDataMember]
        public override List<ScriptParameter> Parameters
        {
            get
            {
                switch (this.Type)
                {
                    // Fixed and split modes both edit only OrderQty; SplitCounts is never exposed
                    // by this getter, and the other modes expose nothing.
                    case QuantityStrategyType.FixQuantity:
                        return this._Parameters.Where(x => x.Name == "OrderQty").ToList<ScriptParameter>();
                    case QuantityStrategyType.SplitQuantity:
                        return this._Parameters.Where(x => x.Name == "OrderQty").ToList<ScriptParameter>();
                    default:
                        return new List<ScriptParameter>();
                }
            }
        }

        /// <summary>
        /// 执行策略
        /// </summary>
        [System.Xml.Serialization.XmlIgnore, System.Runtime.Serialization.IgnoreDataMember]
        public ExecutionStrategy ExecutionStrategy { get; internal set; }

        #endregion

        public QuantityStrategy()
        {
            // Parameters are created in the constructor, so every instance has both entries before
            // any Type is chosen.
            this._Parameters = new List<ScriptParameter>(new[] {
                new ScriptParameter("OrderQty", "委托数量", ScriptParameterType.Quantity, 0.0, null, ""),
                new ScriptParameter("SplitCounts", "拆单方案", ScriptParameterType.LIST, 0, null, "")
            });
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public virtual void Initialize()
        {
            // Without an ExecutionStrategy there is no symbol, and the default below falls through
            // to 100.
            var symbol = this.ExecutionStrategy == null ? null : StrategyTradeCenter.Quotation.GetSymbol(this.ExecutionStrategy.TradeStrategy.StkID);
            if (symbol != null && symbol.SymbolType == SymbolType.Option && this._Parameters != null)
            {
                foreach (var pr in this._Parameters)
                {
                    // For options, every parameter gets this description label.
                    pr.SetDescription("非备兑");
                }
            }

            // A quantity is filled in only when none is set, so a positive user value is kept.
            if (this.OrderQty <= 0)
            {
                if (symbol != null)
                {
                    if (symbol.SymbolType == SymbolType.Future || symbol.SymbolType == SymbolType.Option)
                    {
                        // Futures and options default to one contract; through the setter a buy is
                        // then snapped to one order unit.
                        this.OrderQty = 1;
                        return;
                    }
                }

                // Used for unknown symbols and for all other symbol types; on the buy side the
                // setter rounds it to the buy lot.
                this.OrderQty = 100;
            }
        }

        public override void OnSetParameters()
        {
            base.OnSetParameters();

            switch (this.Type)
            {
                case QuantityStrategyType.KnockQuantity:
                    // Without a previous strategy the existing OrderQty is kept.
                    if (this.ExecutionStrategy != null && this.ExecutionStrategy.TradeStrategy != null
                        && this.ExecutionStrategy.TradeStrategy.PrevStrategy != null)
                    {
                        // Takes the previous strategy's filled quantity; the setter may round it
                        // to lots on the buy side.
                        this.OrderQty = this.ExecutionStrategy.TradeStrategy.PrevStrategy.TradeInfo.KnockQty;
                    }
                    break;
                case QuantityStrategyType.HoldQuantity:
                    // ExecutionStrategy and its TradeStrategy are used without checks here, so
                    // they must be set for HoldQuantity.
                    var symbol = StrategyTradeCenter.Quotation.GetSymbol(this.ExecutionStrategy.TradeStrategy.StkID);
                    if (symbol != null)
                    {
                        var tradePosition = this.ExecutionStrategy.TradeStrategy;
                        var account = this.ExecutionStrategy.TradeStrategy.Account;
                        // Looks up the account position by the exchange's default registration id,
                        // the stock and the buy/sell flag.
                        var accPosition = account.GetPosition(account.GetDefaultRegId(symbol.ExchId), tradePosition.StkID, tradePosition.BSFlag);
                        // No position means zero; on the buy side the setter then raises this to
                        // one lot.
                        this.OrderQty = accPosition == null ? 0 : accPosition.UsableQty;
                    }
                    break;
                case QuantityStrategyType.FixQuantity:
                case QuantityStrategyType.SplitQuantity:
                    // Re-reads the edited parameter and passes it through the setter, so buy
                    // quantities are rounded to lots.
                    this.OrderQty = (long)this.GetParameterValue("OrderQty", 0.0);
                    break;
            }

            // Raised even when no branch changed OrderQty, so bound views always refresh after an
            // edit.
            this.OnPropertyChanged("OrderQty");
        }

        public override object Clone()
        {
            var pq = base.Clone() as QuantityStrategy;

            // Parameters are cloned individually so the copy can be edited independently.
            pq._Parameters.AddRange(this._Parameters.Select(x => x.Clone() as ScriptParameter));
            // Through the setter, so the clone's Name follows its Type.
            pq.Type = this.Type;

            // Copied to the field to skip the setter's lot rounding and parameter write.
            pq._OrderQty = this._OrderQty;
            return pq;
        }

        protected internal override DetailStrategyBase GetParent()
        {
            return this.ExecutionStrategy;
        }

        /// <summary>
        /// 转换为固定数量
        /// </summary>
        public virtual void ConvertToFixQuantityType()
        {
            // The type is saved even for Fixed and Split, so RestoreQuantityType always has a
            // value to put back.
            this._OldType = this.Type;
            switch (this.Type)
            {
                case QuantityStrategyType.FixQuantity:
                    break;
                case QuantityStrategyType.HoldQuantity:
                    // The quantity is computed before Type changes because GetOrderQty dispatches
                    // on the current Type; it is the remaining quantity, not the full one.
                    this.OrderQty = this.GetOrderQty();
                    this.Type = QuantityStrategyType.FixQuantity;
                    break;
                case QuantityStrategyType.KnockQuantity:
                    this.OrderQty = this.GetOrderQty();
                    this.Type = QuantityStrategyType.FixQuantity;
                    break;
                // Split quantities are already fixed numbers, so they are left unchanged.
                case QuantityStrategyType.SplitQuantity:
                    break;
            }
        }

        /// <summary>
        /// 恢复类型
        /// </summary>
        public virtual void RestoreQuantityType()
        {
            if (this._OldType.HasValue)
            {
                // Only the type is restored; OrderQty keeps the value set during conversion.
                this.Type = this._OldType.Value;
            }

            // Cleared so a second restore does nothing.
            this._OldType = null;
        }

        /// <summary>
        /// 获取当前策略委托数量
        /// </summary>
        /// <returns></returns>
        public virtual long GetOrderQty()
        {
            switch (this.Type)
            {
                case QuantityStrategyType.FixQuantity:
                    // Remaining quantity: OrderQty 500 with 200 already filled gives 300. The
                    // result is not clamped at zero.
                    return this.OrderQty - this.ExecutionStrategy.RealKnockQty;
                case QuantityStrategyType.HoldQuantity:
                    var symbol = StrategyTradeCenter.Quotation.GetSymbol(this.ExecutionStrategy.TradeStrategy.StkID);
                    if (symbol == null)
                        return 0;
                    var tradePosition = this.ExecutionStrategy.TradeStrategy;
                    var account = this.ExecutionStrategy.TradeStrategy.Account;
                    // Same position lookup as OnSetParameters, but live: usable quantity minus the
                    // filled quantity, or 0 if there is no symbol or position.
                    var accPosition = account.GetPosition(account.GetDefaultRegId(symbol.ExchId), tradePosition.StkID, tradePosition.BSFlag);
                    if (accPosition != null)
                        return accPosition.UsableQty - this.ExecutionStrategy.RealKnockQty;
                    else
                        return 0;
                case QuantityStrategyType.KnockQuantity:
                    return this.OrderQty - this.ExecutionStrategy.RealKnockQty;
                // Split orders report nothing to place through this method.
                case QuantityStrategyType.SplitQuantity:
                    return 0;
                default:
                    return 0;
            }
        }
    }
}
