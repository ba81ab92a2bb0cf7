/*
 * Models one order line of a paired transfer: an account, a symbol, a side, target and current
 * quantities, and a price strategy from which an order price is derived. The constructor adjusts
 * the order-type flag according to the transfer direction, reads credit flags from the account
 * center's credit symbol list, subscribes to the symbol's Init and Update events and computes a
 * first price. After that, bid/ask updates and strategy changes recompute OrderPrice through
 * UpdateInfo. Frozen copies the current values into a PairOrderItem held as RealOrderItem. Dispose
 * detaches the symbol handlers; while they stay attached, the symbol's events keep reaching this
 * line.
 */
using System;
using System.Linq;
using Cubic.Account;
using Cubic.Business;
using Cubic.Quotation;
using Cubic.Trade;

namespace PairsTradingWindow.Trade
{
    /// <summary>
    /// 表示匹配调仓过程订单信息项。
    /// </summary>
    public class PairTransferOrderInfoItem : NotifyObject
    {
        /// <summary>
        /// This is set only by Frozen and stays null until then.
        /// </summary>
        private Cubic.Trade.OrderItem realOrderItem;

        private string _orderTypeDetailFlag;
        private bool _canChangeOrderType;
        private Cubic.Account.AccountInfo account;
        private Cubic.Account.Position.PositionRecordBase position;
        /// <summary>
        /// Defaults to "AT", so the constructor's first UpdateInfo prices with that strategy unless
        /// the strategy is changed later.
        /// </summary>
        private string priceStrategy = "AT";
        private double orderPrice;
        private TransferMode transferMode = TransferMode.AddPosition;
        private bool creditShareFlag;
        private bool creditCashFlag;

        /// <summary>
        /// Set once in the constructor and copied into the Group of the order that Frozen builds.
        /// </summary>
        internal readonly int Group;

        /// <summary>
        /// 获取真实订单对象。
        /// </summary>
        public Cubic.Trade.OrderItem RealOrderItem
        {
            get
            {
                return this.realOrderItem;
            }
            private set
            {
                this.realOrderItem = value;
                this.OnPropertyChanged("RealOrderItem");
            }
        }

        /// <summary>
        /// 获取交易品种。
        /// </summary>
        public Cubic.Quotation.SymbolBase Symbol { get; private set; }

        /// <summary>
        /// 获取买卖类别。
        /// </summary>
        public char BSType { get; private set; }

        /// <summary>
        /// 获取或设置订单执行类型。
        /// </summary>
        public string OrderTypeDetailFlag
        {
            get
            {
                return this._orderTypeDetailFlag;
            }
            set
            {
                this._orderTypeDetailFlag = value;
                this.OnPropertyChanged("OrderTypeDetailFlag");
            }
        }

        /// <summary>
        /// 获取或设置一个值，该值表示是否可更改订单类型。
        /// </summary>
        public bool CanChangeOrderType
        {
            get
            {
                return this._canChangeOrderType;
            }
            set
            {
                if (this._canChangeOrderType == value)
                    return;
                this._canChangeOrderType = value;

                this.OnPropertyChanged("CanChangeOrderType");
            }
        }

        /// <summary>
        /// 获取或设置交易账户。
        /// </summary>
        public Cubic.Account.AccountInfo Account
        {
            get
            {
                return this.account;
            }
            set
            {
                this.account = value;
                this.OnPropertyChanged("Account");
            }
        }

        /// <summary>
        /// 获取或设置交易账户中的投资账户持仓信息。
        /// </summary>
        public Cubic.Account.Position.PositionRecordBase Position
        {
            get
            {
                return this.position;
            }
            set
            {
                if (this.position == value)
                    return;
                this.position = value;
                this.OnPropertyChanged("Position");
            }
        }

        /// <summary>
        /// 获取或设置下单价格策略。
        /// </summary>
        public string PriceStrategy
        {
            get
            {
                return this.priceStrategy;
            }
            set
            {
                // An unchanged value returns with no recalculation. A new value recomputes
                // OrderPrice before raising this notification, so listeners see the OrderPrice
                // change first.
                if (this.priceStrategy == value)
                    return;
                this.priceStrategy = value;
                this.UpdateInfo();
                this.OnPropertyChanged("PriceStrategy");
            }
        }

        /// <summary>
        /// 获取下单价格。
        /// </summary>
        public double OrderPrice
        {
            get
            {
                return this.orderPrice;
            }
            set
            {
                this.orderPrice = value;
                this.OnPropertyChanged("OrderPrice");
            }
        }

        /// <summary>
        /// 获取目标下单数量。
        /// </summary>
        public long OrderQty { get; private set; }

        /// <summary>
        /// 获取调仓该品种的当前下单数量(debug:减仓操作完成之后，沪市现券股份数量除以100会出现计算误差,临时修改字段)
        /// </summary>
        public long ShouldQty { get; private set; }

        /// <summary>
        /// 获取调仓该品种的执行方向。
        /// </summary>
        public TransferMode TransferMode
        {
            get { return this.transferMode; }
            set
            {
                if (this.transferMode == value)
                    return;
                this.transferMode = value;
                this.OnPropertyChanged("TransferMode");
            }
        }

        /// <summary>
        /// 可否转为担保品或现金
        /// </summary>
        public bool CreditShareFlag
        {
            get
            {
                return this.creditShareFlag;
            }
            internal set
            {
                this.creditShareFlag = value;
                this.OnPropertyChanged("CreditShareFlag");
            }
        }

        /// <summary>
        /// 可否转为担保品或现金
        /// </summary>
        public bool CreditCashFlag
        {
            get
            {
                return this.creditCashFlag;
            }
            internal set
            {
                this.creditCashFlag = value;
                this.OnPropertyChanged("CreditCashFlag");
            }
        }

        /// <summary>
        /// 初始化 PairTransferOrderInfoItem 类的新实例。
        /// </summary>
        internal PairTransferOrderInfoItem(AccountInfo account, SymbolBase symbol, long orderqty, char bstype, int group, TransferMode transferMode, string openOrderTypeDetailFlag, long shouldQty)
        {
            this.Account = account;
            this.Symbol = symbol;

            this.OrderQty = orderqty;
            this.BSType = bstype;
            this.Group = group;

            this.TransferMode = transferMode;

            this.OrderTypeDetailFlag = openOrderTypeDetailFlag;

            // Only AddPosition lines allow the order type to be changed. Every other mode locks
            // it.
            if (transferMode != TransferMode.AddPosition)
            {
                this.CanChangeOrderType = false;

                // Flags are remapped only for SubPosition: "11" becomes "14" and "12" becomes
                // "13". Any other flag, or any other non-add mode, keeps the flag as given.
                if (openOrderTypeDetailFlag == "11" && transferMode == TransferMode.SubPosition) this.OrderTypeDetailFlag = "14";
                if (openOrderTypeDetailFlag == "12" && transferMode == TransferMode.SubPosition) this.OrderTypeDetailFlag = "13";
            }
            else
            {
                this.CanChangeOrderType = true;
            }

            this.ShouldQty = shouldQty;

            // Picks the credit-symbol records whose Symbol equals this one; grouping by that same
            // symbol yields at most one group, holding all the matches. When nothing matches, both
            // credit flags stay false.
            var creditsymbol = BusinessCenter.AccountCenter.CreditSymbols.Where(x => x.Symbol == this.Symbol).GroupBy(x => x.Symbol).FirstOrDefault();
            if (creditsymbol != null)
            {
                // Each flag is true when any matching record has the corresponding field equal to
                // 0.
                this.CreditCashFlag = creditsymbol.Any(x => x.CreditCashFlag == 0);
                this.CreditShareFlag = creditsymbol.Any(x => x.CreditShareFlag == 0);
            }

            // One handler serves both events and reacts only to messages that contain the bid/ask
            // marker.
            this.Symbol.Init += this.Symbol_Update;
            this.Symbol.Update += this.Symbol_Update;

            // This call must come after Symbol, BSType and OrderQty are assigned, because the
            // price lookup reads them together with PriceStrategy.
            this.UpdateInfo();
        }

        private void Symbol_Update(object sender, UpdateEventArgs e)
        {
            if (e.Message.Contains(CNSymbol.Message_BidAsk))
            {
                this.UpdateInfo();
            }
        }

        private void UpdateInfo()
        {
            // Only the first element of the tuple returned by GetStrategyPrice is kept, and the
            // final argument is passed as 0.
            this.OrderPrice = Cubic.Trade.OrderPrice.GetStrategyPrice(this.Symbol, this.PriceStrategy, this.BSType, this.OrderQty, 0).Item1;
        }

        /// <summary>
        /// 释放资源。
        /// </summary>
        public void Dispose()
        {
            // Removes the two subscriptions added in the constructor; without this, later symbol
            // events keep calling UpdateInfo on this line.
            this.Symbol.Update -= this.Symbol_Update;
            this.Symbol.Init -= this.Symbol_Update;
        }

        internal void Frozen()
        {
            // Takes a snapshot of the current fields. OrderTypeFlag is "0" when the detail flag is
            // "00" and "1" for anything else, so for example "14" gives "1". RegID is looked up
            // from the account for the symbol's exchange, and MktOrderFlag is a blank character.
            this.RealOrderItem = new PairOrderItem
            {
                Group = this.Group,
                BSType = this.BSType,
                ExchID = this.Symbol.ExchID,
                StkID = this.Symbol.Code,
                OrderQty = this.OrderQty,
                OrderPrice = this.OrderPrice,
                OrderTypeDetailFlag = this.OrderTypeDetailFlag,
                OrderTypeFlag = this.OrderTypeDetailFlag == "00" ? "0" : "1",
                InternalAcctId = this.Account.InternalAcctId,
                RegID = this.Account.GetMainRegIDByExchID(this.Symbol.ExchID),
                MktOrderFlag = ' ',
            };
        }
    }
}
