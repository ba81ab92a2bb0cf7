/*
 * Virtual futures symbol that stands in for whichever concrete futures symbol is assigned as its
 * target. Assigning a target unhooks the old target's Update, Init and PropertyChanged events and
 * re-raises the new target's events as its own. It also moves every current subscriber and
 * pre-subscriber from the old target to the new one. While a target is set, trade code, quotation
 * code, column values, symbol type, order permission and status are read from and written to the
 * target. With no target, these fall back to the base symbol. Type and TradeType are always kept
 * on this object.
 */
using System;
using System.ComponentModel;
using System.Linq;
using QuadeRia.Common.Helpers;

namespace Cubic.Quotation
{
    public class CNFVirtualSymbol : CNFSymbol
    {
        /// <summary>
        /// Null until the market assigns a target, and it may be replaced later as the mapped
        /// contract changes.
        /// </summary>
        private CNFSymbol targetSymbol;
        public CNFSymbol TargetSymbol
        {
            get
            {
                return targetSymbol;
            }
            internal set
            {
                // Assigning the same target again returns early, so no resubscription or
                // PropertyChanged notification happens.
                if (targetSymbol == value)
                {
                    return;
                }
                lock (Subscribes)
                {
                    // Both lists are copied once, so the same subscribers that are unsubscribed
                    // from the old target are resubscribed against the new one.
                    var subscribes = Subscribes.ToList();
                    var presubscribes = PreSubscribes.ToList();

                    // On the first assignment there is no old target, so nothing is unsubscribed
                    // and the subscribers are only subscribed below.
                    if (targetSymbol != null)
                    {
                        targetSymbol.Update -= TargetSymbol_Update;
                        targetSymbol.Init -= TargetSymbol_Init;
                        targetSymbol.PropertyChanged -= TargetSymbol_PropertyChanged;
                        foreach (var item in subscribes)
                        {
                            try
                            {
                                // Connection exceptions are ignored and other errors are only
                                // logged, so one failing subscriber does not stop the rest of the
                                // loop.
                                item.UnSubscribe(this);
                            }
                            catch (Connection.ConnectionExceptionBase)
                            {
                            }
                            catch (Exception exp)
                            {
                                LogHelper.LogErrMsg(exp, "连续月关联商品更新，解除订阅信息失败。代码：{0}，名称：{1}", ServerCode, Name);
                            }
                        }
                        foreach (var item in presubscribes)
                        {
                            try
                            {
                                item.UnSubscribe(this);
                            }
                            catch (Connection.ConnectionExceptionBase)
                            {
                            }
                            catch (Exception exp)
                            {
                                LogHelper.LogErrMsg(exp, "连续月关联商品更新，解除订阅信息失败。代码：{0}，名称：{1}", ServerCode, Name);
                            }
                        }
                    }
                    // The field is switched only after the old target is fully unhooked, so no
                    // event from the old target is forwarded after this point.
                    targetSymbol = value;
                    // Assigning null leaves the symbol unsubscribed and makes every delegating
                    // property fall back to the base values.
                    if (targetSymbol != null)
                    {
                        targetSymbol.Update += TargetSymbol_Update;
                        targetSymbol.Init += TargetSymbol_Init;
                        targetSymbol.PropertyChanged += TargetSymbol_PropertyChanged;
                        foreach (var item in subscribes)
                        {
                            try
                            {
                                // Subscription is started without waiting for it, so data for the
                                // new target may arrive after the setter has returned.
                                item.SubscribeAsync(this);
                            }
                            catch (Connection.ConnectionExceptionBase)
                            {
                            }
                            catch (Exception exp)
                            {
                                LogHelper.LogErrMsg(exp, "连续月关联商品更新，解除订阅信息失败。代码：{0}，名称：{1}", ServerCode, Name);
                            }
                        }
                        foreach (var item in presubscribes)
                        {
                            try
                            {
                                item.SubscribeAsync(this);
                            }
                            catch (Connection.ConnectionExceptionBase)
                            {
                            }
                            catch (Exception exp)
                            {
                                LogHelper.LogErrMsg(exp, "连续月关联商品更新，解除订阅信息失败。代码：{0}，名称：{1}", ServerCode, Name);
                            }
                        }
                    }
                }
                // Raised outside the lock, and only when the target actually changed.
                OnPropertyChanged("TargetSymbol");
            }
        }

        internal CNFVirtualSymbol(CNFMarket market, string serverCode, string name)
            : base(market, serverCode, name)
        {
            // Basic information counts as loaded from construction on, because the real data comes
            // from the target.
            IsInitBasicInformation = true;
        }

        /// <summary>
        /// Every property change of the target is re-raised under the same name, so bindings on
        /// this symbol refresh too.
        /// </summary>
        private void TargetSymbol_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        private void TargetSymbol_Init(object sender, UpdateEventArgs e)
        {
            raiseInit(e);
        }

        private void TargetSymbol_Update(object sender, UpdateEventArgs e)
        {
            raiseUpdate(e);
        }

        public override string TradeCode
        {
            get
            {
                if (TargetSymbol != null)
                {
                    return TargetSymbol.TradeCode;
                }
                return null;
            }
        }
        /// <summary>
        /// Returns the target's ServerCode, not the target's QuotationCode, so quotes are requested
        /// under the concrete contract's server code.
        /// </summary>
        public override string QuotationCode
        {
            get
            {
                if (TargetSymbol != null)
                {
                    return TargetSymbol.ServerCode;
                }
                return null;
            }
        }

        /// <summary>
        /// Column reads and writes go to the target when one is set, so a write through this symbol
        /// changes the target's data.
        /// </summary>
        internal override object this[uint column]
        {
            get
            {
                if (TargetSymbol == null)
                {
                    return base[column];
                }
                return TargetSymbol[column];
            }
            set
            {
                if (TargetSymbol == null)
                {
                    base[column] = value;
                }
                else
                {
                    TargetSymbol[column] = value;
                }
            }
        }

        private string type;
        /// <summary>
        /// Kept locally and not taken from the target, so the virtual symbol keeps its own type
        /// after a target change.
        /// </summary>
        public override string Type
        {
            get
            {
                return type;
            }
            internal set
            {
                type = value;
            }
        }

        private string tradeType;
        /// <summary>
        /// The inherited UpdateSymbolType reads this local TradeType. Through the overridden
        /// setters below, though, it writes SymbolType and IsCanOrderBS onto the target when one is
        /// set.
        /// </summary>
        public override string TradeType
        {
            get
            {
                return tradeType;
            }
            internal set
            {
                tradeType = value;
            }
        }

        /// <summary>
        /// Reads and writes go to the target when present, so the target and this symbol always
        /// report the same value.
        /// </summary>
        public override SymbolType SymbolType
        {
            get
            {
                if (TargetSymbol != null)
                {
                    return TargetSymbol.SymbolType;
                }
                return base.SymbolType;
            }
            internal set
            {
                if (TargetSymbol != null)
                {
                    TargetSymbol.SymbolType = value;
                }
                else
                {
                    base.SymbolType = value;
                }
            }
        }
        public override bool IsCanOrderBS
        {
            get
            {
                if (TargetSymbol != null)
                {
                    return TargetSymbol.IsCanOrderBS;
                }
                return base.IsCanOrderBS;
            }
            internal set
            {
                if (TargetSymbol != null)
                {
                    TargetSymbol.IsCanOrderBS = value;
                }
                else
                {
                    base.IsCanOrderBS = value;
                }
            }
        }
        public override SymbolStatus Status
        {
            get
            {
                if (TargetSymbol != null)
                {
                    return TargetSymbol.Status;
                }
                return base.Status;
            }
            protected internal set
            {
                if (TargetSymbol != null)
                {
                    TargetSymbol.Status = value;
                }
                else
                {
                    base.Status = value;
                }
            }
        }
    }
}
