/*
 * Holds one leg of a pair close order. The constructor looks up the account's position record for
 * the symbol, maps the opening order type flag to its closing counterpart and reads the symbol's
 * credit flags. Each quote event that carries bid/ask data reprices OrderPrice through the
 * strategy price lookup, using PriceStrategy, side and quantity. OnOrderTypeDetailFlagChanged
 * rebuilds Memo from the flag, side, position and credit flags whenever the flag is assigned.
 * Frozen copies the current values into a new PairOrderItem held in RealOrderItem, so later price
 * ticks do not alter that snapshot.
 */
using System;
using System.Linq;
using Cubic.Quotation;
using Cubic.Account.Position;
using Cubic.Account;
using Cubic.Trade;
using QuadeRia.Common;
using Cubic.Business;

namespace PairsTradingWindow.Trade
{
    /// <summary>
    /// 套利柜台策略平仓单个合约信息
    /// </summary>
    public class PairCloseOrderInfoItem : NotifyObject
    {
        //报单 
        internal PairCloseOrderInfoItem(Cubic.Account.AccountInfo account,
            Cubic.Quotation.SymbolBase symbol, long orderqty, char bstype, int group, string openordertypedetailflag)
        {
            this.Symbol = symbol;
            this.OrderQty = orderqty;
            this.BSType = bstype;
            this.Group = group;

            this.Account = account;
            // Only SAccountInfo and CAccountInfo accounts get a position record. For any other
            // account type Position stays null, and the `is` checks in the memo rules then skip
            // the sell-side quantity comparison.
            if (account is Cubic.Account.SAccountInfo)
            {
                this.Position = (this.Account.Position as Cubic.Account.Position.SAcctPosition).GetRecord(Symbol.Code, Symbol.ExchID);
            }
            else if (account is Cubic.Account.CAccountInfo)
            {
                this.Position = (this.Account.Position as Cubic.Account.Position.CAcctPosition).GetRecord(Symbol.Code, Symbol.ExchID, null, 'B');
            }

            this.OrderTypeDetailFlag = openordertypedetailflag;
            // Flags other than "11" and "12" are kept as given. "11" becomes "14" and "12" becomes
            // "13". Each reassignment goes through the setter, which reruns the memo check.
            if (openordertypedetailflag == "11")
            {
                this.OrderTypeDetailFlag = "14";
            }
            if (openordertypedetailflag == "12")
            {
                this.OrderTypeDetailFlag = "13";
            }


            // The credit flags are filled only after the memo checks above have run, so the "14"
            // and "13" checks saw both flags as false. The memo is recomputed once the flags
            // are set.
            var cs = BusinessCenter.AccountCenter.CreditSymbols.Where(x => x.Symbol == Symbol).GroupBy(x => x.Symbol).FirstOrDefault();
            // When no credit entry matches the symbol, GroupBy followed by FirstOrDefault yields
            // null. Both flags then stay false, so "14" and "13" orders keep their credit
            // warnings.
            if (cs != null)
            {
                // A flag is true when at least one matching credit entry carries 0 in that field.
                // For example, entries with CreditCashFlag values 1 and 0 give true.
                this.CreditCashFlag = cs.Any(x => x.CreditCashFlag == 0);
                this.CreditShareFlag = cs.Any(x => x.CreditShareFlag == 0);
            }
            OnOrderTypeDetailFlagChanged();


            // Init and Update share one handler. The direct UpdateInfo call below prices the item
            // even if no quote event has arrived yet.
            this.Symbol.Init += Symbol_Update;

            this.Symbol.Update += Symbol_Update;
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
            // takes the current strategy, side and quantity, and here only a bid/ask event or a
            // PriceStrategy change reruns it.
            this.OrderPrice = (double)Cubic.Trade.OrderPrice.GetStrategyPrice(Symbol, priceStrategy, BSType, OrderQty).Item1;
        }


        /// <summary>
        /// 快照一下
        /// </summary>
        internal void Frozen()
        {
            // Each call builds a new PairOrderItem, so an earlier snapshot is replaced rather than
            // edited. OrderTypeFlag is "0" only for detail flag "00"; any other value, including
            // null, gives "1". The registration id comes from the account for the symbol's
            // exchange.
            this.RealOrderItem = new PairsTradingWindow.Trade.PairOrderItem()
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

        #region 下单相关属性
        /// <summary>
        /// 委托单
        /// </summary>
        public OrderItem RealOrderItem
        {
            get { return _realOrderItem; }
            // The private setter means only Frozen replaces the snapshot from inside this class.
            private set
            {
                _realOrderItem = value;
                this.OnPropertyChanged("RealOrderItem");
            }
        }
        private OrderItem _realOrderItem;

        /// <summary>
        /// 委托类型
        /// </summary>
        public string OrderTypeDetailFlag
        {
            get { return _orderTypeDetailFlag; }
            set
            {
                _orderTypeDetailFlag = value;
                // Memo is recomputed before the flag's change notification, so a listener reacting
                // to OrderTypeDetailFlag already sees the matching Memo.
                OnOrderTypeDetailFlagChanged();
                this.OnPropertyChanged("OrderTypeDetailFlag");
            }
        }


        private string _orderTypeDetailFlag;

        private void OnOrderTypeDetailFlagChanged()
        {
            // Memo starts empty and each later rule overwrites it, so when several rules apply the
            // last one wins. For example, a "10" sell short of position on a symbol with neither
            // credit flag ends with the credit message, not the shortage message.
            Memo = string.Empty;
            if ("00".Equals(OrderTypeDetailFlag) || "10".Equals(OrderTypeDetailFlag))
            {
                //市价 或融券需要检查是否有持仓
                if (BSType == 'S')
                {
                    if (this.Position is Cubic.Account.Position.CPositionRecord)
                    {
                        var r = this.Position as Cubic.Account.Position.CPositionRecord;
                        // For example, UsableQty 300 against OrderQty 500 sets the shortage
                        // message, while equal quantities pass.
                        if (r.UsableQty < OrderQty)
                        {
                            Memo = "持仓数量不足";
                        }
                    }

                    // Both type checks run independently. A record matching neither type leaves
                    // the position rule silent.
                    if (this.Position is Cubic.Account.Position.SPositionRecord)
                    {
                        var r = this.Position as Cubic.Account.Position.SPositionRecord;
                        if (r.UsableQty < OrderQty)
                        {
                            Memo = "持仓数量不足";
                        }
                    }
                }
            }
            //如果也是融资 也是融券
            if ("10".Equals(OrderTypeDetailFlag) && (!CreditCashFlag && !CreditShareFlag))
            {
                Memo = "产品必须是融资或融券标的";
            }

            //委托类型是融资买入  标的不是融资标的
            if ("14".Equals(OrderTypeDetailFlag) && !CreditCashFlag)
            {
                Memo = "非融资标的";
            }

            //委托类型是融券卖出  标的不是融券标的
            if ("13".Equals(OrderTypeDetailFlag) && !CreditShareFlag)
            {
                Memo = "非融券标的";
            }
        }

        #endregion

        /// <summary>
        /// 证券
        /// </summary>
        public SymbolBase Symbol { get; private set; }

        /// <summary>
        /// 内部账号
        /// </summary>
        public Cubic.Account.AccountInfo Account { get; private set; }

        /// <summary>
        /// 方向
        /// </summary>
        public char BSType { get; private set; }

        /// <summary>
        /// 委托价格
        /// </summary>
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

        /// <summary>
        /// 标签
        /// </summary>
        internal readonly int Group;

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


        /// <summary>
        /// 委托数量
        /// </summary>
        public long OrderQty { get; private set; }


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



        #region 可用持仓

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
        /// 提示信息
        /// </summary>
        public string Memo
        {
            get { return this._memo; }
            set
            {
                // Equal strings, including two nulls, skip the notification. The first memo check
                // turns the initial null into an empty string.
                if (this._memo == value)
                {
                    return;
                }
                this._memo = value;
                this.OnPropertyChanged("Memo");
            }
        }
        private string _memo;
    }
}
