/*
 * Represents one leg of a pair open order. It stores symbol, side, group tag and a base quantity,
 * reads the symbol's credit flags, and reprices OrderPrice on each quote event that carries
 * bid/ask data. OrderQty can only be set through UpdateOrderQty, as ExecuteBaseQty times a
 * multiplier. Account, Position, OrderTypeDetailFlag and IsNoRegIdRisk are set from outside, and
 * RiskCheck then writes the first failing rule into Memo. Frozen copies the current values into
 * PairOrderItem, and Dispose unsubscribes from the symbol's events.
 */
using System;
using System.Linq;
using Cubic.Account.Position;
using Cubic.Business;
using Cubic.Quotation;
using Cubic.Trade;
using QuadeRia.Common;

namespace PairsTradingWindow.Trade
{
    /// <summary>
    /// 套利单项订单信息
    /// </summary>
    public class PairOpenOrderInfoItem : NotifyObject, IDisposable
    {
        internal PairOpenOrderInfoItem(SymbolBase symbol, long executebaseqty, char bstype, long qty, int group)
        {
            Symbol = symbol;
            ExecuteBaseQty = executebaseqty;
            BSType = bstype;
            Group = group;

            //查询融资融券标的信息
            var c = BusinessCenter.AccountCenter.CreditSymbols.Where(x => x.Symbol == this.Symbol).GroupBy(x => x.Symbol).FirstOrDefault();
            if (c != null)
            {
                CreditCashFlag = c.Any(x => x.CreditCashFlag == 0);
                CreditShareFlag = c.Any(x => x.CreditShareFlag == 0);
            }

            // The quantity is set before UpdateInfo, so the first price lookup uses it.
            // PairOpenOrderInfo passes a multiplier of 1 here.
            UpdateOrderQty(qty);

            Symbol.Init += Symbol_Update;
            Symbol.Update += Symbol_Update;
            UpdateInfo();

        }

        /// <summary>
        /// 价格改变
        /// </summary>
        private void Symbol_Update(object sender, UpdateEventArgs e)
        {
            // Messages without bid/ask content are ignored, so only quote changes trigger a
            // reprice.
            if (e.Message.Contains(CNSymbol.Message_BidAsk))
            {
                UpdateInfo();
            }
        }

        /// <summary>
        /// 更新计算
        /// </summary>
        private void UpdateInfo()
        {
            // Item1 of the tuple returned by the strategy lookup is cast to double. The lookup
            // receives the current strategy, side and quantity.
            this.OrderPrice = (double)Cubic.Trade.OrderPrice.GetStrategyPrice(Symbol, priceStrategy, BSType, OrderQty).Item1;
        }

        /// <summary>
        /// 根据传入的比例系数，重新计算下单数量
        /// </summary>
        internal void UpdateOrderQty(long qty)
        {
            // For example, ExecuteBaseQty 100 with qty 5 gives 500. The price is not recomputed
            // here, so OrderPrice reflects the last looked-up quantity until the next bid/ask
            // event or strategy change.
            OrderQty = ExecuteBaseQty * qty;
        }

        /// <summary>
        /// 快照一下
        /// </summary>
        internal void Frozen()
        {
            // Account must be assigned before this runs, because InternalAcctId and the
            // registration id are read from it. OrderTypeFlag is "0" only for detail flag "00" and
            // "1" for everything else, including null.
            this.PairOrderItem = new PairsTradingWindow.Trade.PairOrderItem()
            {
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
                Group = this.Group,
            };

        }

        #region 公开属性
        /// <summary>
        /// 委托报单
        /// </summary>
        public OrderItem PairOrderItem
        {
            get { return _pairOrderItems; }
            set
            {
                // The comparison is by reference, so a freshly built snapshot always replaces the
                // old one and notifies.
                if (_pairOrderItems == value)
                {
                    return;
                }

                _pairOrderItems = value;
                this.OnPropertyChanged("PairOrderItem");
            }
        }
        private OrderItem _pairOrderItems;

        /// <summary>
        /// 标的
        /// </summary>
        public SymbolBase Symbol { get; private set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char BSType { get; private set; }
        #endregion

        #region 单项订单信息

        public string OrderTypeDetailFlag
        {
            get
            {
                return _orderTypeDetailFlag;
            }
            set
            {
                // Assigning the flag does not run RiskCheck. Callers run it themselves, as
                // PairOpenOrderInfo does after changing the quantity.
                _orderTypeDetailFlag = value;
                this.OnPropertyChanged("OrderTypeDetailFlag");
            }
        }
        private string _orderTypeDetailFlag;

        public void RiskCheck()
        {
            // Rules run in order, and the first failing one sets Memo and returns, so at most one
            // message shows; if none fails, Memo stays empty. For example, a "12" order on a
            // symbol without CreditShareFlag and with IsNoRegIdRisk true shows only the credit
            // message.
            Memo = string.Empty;
            if ("00".Equals(OrderTypeDetailFlag) || "10".Equals(OrderTypeDetailFlag))
            {
                //市价 或融券需要检查是否有持仓
                if (BSType == 'S')
                {
                    if (this.Position is Cubic.Account.Position.CPositionRecord)
                    {
                        var r = this.Position as Cubic.Account.Position.CPositionRecord;
                        // A null Position, or one of another type, skips these checks. Equal
                        // quantities pass.
                        if (r.UsableQty < OrderQty)
                        {
                            Memo = "持仓数量不足";
                            return;
                        }
                    }

                    if (this.Position is Cubic.Account.Position.SPositionRecord)
                    {
                        var r = this.Position as Cubic.Account.Position.SPositionRecord;
                        if (r.UsableQty < OrderQty)
                        {
                            Memo = "持仓数量不足";
                            return;
                        }
                    }
                }
            }
            //如果也是融资 也是融券
            if ("10".Equals(OrderTypeDetailFlag) && (!CreditCashFlag && !CreditShareFlag))
            {
                Memo = "产品必须是融资或融券标的";
                return;
            }

            //委托类型是融资买入  标的不是融资标的
            if ("11".Equals(OrderTypeDetailFlag) && !CreditCashFlag)
            {
                Memo = "非融资标的";
                return;
            }

            //委托类型是融券卖出  标的不是融券标的
            if ("12".Equals(OrderTypeDetailFlag) && !CreditShareFlag)
            {
                Memo = "非融券标的";
                return;
            }
            //没有账户对应的股东
            if (IsNoRegIdRisk)
            {
                Memo = "无法找到账户对应的股东！";
                return;
            }
        }
        #endregion

        #region 持仓
        public Cubic.Account.Position.PositionRecordBase Position
        {
            get
            {
                return this._position;
            }
            set
            {
                // The comparison is by reference, so only a different record object raises the
                // notification.
                if (this._position == value)
                {
                    return;
                }
                this._position = value;
                this.OnPropertyChanged("Position");
            }
        }
        private Cubic.Account.Position.PositionRecordBase _position;
        #endregion

        /// <summary>
        /// 账号
        /// </summary>
        public Cubic.Account.AccountInfo Account
        {
            get { return account; }
            // There is no equality check, so every assignment notifies, even with the same
            // account.
            set
            {
                account = value;
                this.OnPropertyChanged("Account");
            }
        }
        private Cubic.Account.AccountInfo account;

        #region 下单信息


        private string priceStrategy = "AT";
        /// <summary>
        /// 委托价格策略
        /// </summary>
        public string PriceStrategy
        {
            get
            {
                return priceStrategy;
            }
            set
            {
                // Assigning the same strategy again skips both the reprice and the notification.
                if (priceStrategy == value)
                {
                    return;
                }
                priceStrategy = value;
                UpdateInfo();
                this.OnPropertyChanged("PriceStrategy");
            }
        }

        public double OrderPrice
        {
            get { return _orderPrice; }
            set
            {
                _orderPrice = value;
                this.OnPropertyChanged("OrderPrice");
            }
        }
        private double _orderPrice = 0;


        public long OrderQty
        {
            get { return orderQty; }
            private set
            {
                orderQty = value;
                this.OnPropertyChanged("OrderQty");
            }
        }
        private long orderQty = 0;
        #endregion

        /// <summary>
        /// 标签
        /// </summary>
        internal readonly int Group;



        #region 融资融券信息

        public bool CreditShareFlag
        {
            get
            {
                return _creditShareFlag;
            }
            internal set
            {
                _creditShareFlag = value;
                this.OnPropertyChanged("CreditShareFlag");
            }
        }
        private bool _creditShareFlag;

        public bool CreditCashFlag
        {
            get
            {
                return _creditCashFlag;
            }
            internal set
            {
                _creditCashFlag = value;
                this.OnPropertyChanged("CreditCashFlag");
            }
        }
        private bool _creditCashFlag;

        #endregion

        /// <summary>
        /// 提示信息
        /// </summary>
        public string Memo
        {
            get { return this._memo; }
            set
            {
                if (this._memo == value)
                {
                    return;
                }
                this._memo = value;
                this.OnPropertyChanged("Memo");
            }
        }
        private string _memo;

        /// <summary>
        /// 成交基础数量
        /// </summary>
        private readonly long ExecuteBaseQty;


        public bool IsNoRegIdRisk { get; set; }

        /// <summary>
        /// Removes the handler from both events the constructor subscribed, so the symbol no longer
        /// calls into this item after disposal.
        /// </summary>
        public void Dispose()
        {
            this.Symbol.Update -= Symbol_Update;
            this.Symbol.Init -= Symbol_Update;
        }
    }
}
