/*
 * Tracks one symbol's position on one side of a pairs trade. It combines yesterday's carried
 * quantity, cost and fees with today's order items to derive current and usable quantity, cost
 * price, market value and profit figures. Each input change runs Update, which recomputes
 * everything from the full set of order items and then raises DataUpdate. The triggering changes
 * are construction, SetShouldQty, AddOrderItem, an item's OrderItemUpdate, and a symbol update
 * touching KnockPrice or AccuredInterest. BSType 'B' treats buys as opening, and any other value
 * treats sells as opening.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cubic.Account;
using Cubic.Quotation;
using Cubic.Trade;
using Cubic;

namespace PairsTradingWindow.Trade
{
    public class OrderProcessPositionRecord : NotifyObject
    {
        #region 属性

        /// <summary>
        /// 账户
        /// </summary>
        public AccountInfo Account { get; private set; }
        /// <summary>
        /// 标的
        /// </summary>
        public SymbolBase Symbol { get; private set; }

        /// <summary>
        /// BS级别
        /// </summary>
        public char BSType { get; private set; }

        /// <summary>
        /// 主1/2
        /// </summary>
        public int PairsGroup { get; private set; }

        public string OpenOrderTypeDetailFlag { get; internal set; }

        public string CloseOrderTypeDetailFlag { get; internal set; }
        /// <summary>
        /// ShouldQty is the target quantity; Update derives DiffQty from it as ShouldQty minus
        /// CurrentQty.
        /// </summary>
        private long shouldQty;

        /// <summary>
        /// 应配数量
        /// </summary>
        public long ShouldQty { get { return shouldQty; } private set { shouldQty = value; OnPropertyChanged("ShouldQty"); } }
        /// <summary>
        /// Update sets CurrentQty to PreviousQty plus opening fills minus closing fills.
        /// </summary>
        private long currentQty;

        /// <summary>
        /// 当前持仓(包含昨仓)
        /// </summary>
        public long CurrentQty { get { return currentQty; } internal set { currentQty = value; OnPropertyChanged("CurrentQty"); } }

        /// <summary>
        /// 昨持仓数量
        /// </summary>
        public long PreviousQty { get; internal set; }

        private long diffQty;

        /// <summary>
        /// 差量
        /// </summary>
        public long DiffQty { get { return diffQty; } internal set { diffQty = value; OnPropertyChanged("DiffQty"); } }
        /// <summary>
        /// TdOrderQty is a running net of original order sizes: AddOrderItem adds same-side orders
        /// and subtracts opposite-side ones. Update never recomputes it, so it reflects each
        /// order's size when that item was added.
        /// </summary>
        private long tdOrderQty;

        /// <summary>
        /// 当日委托总量
        /// </summary>
        public long TdOrderQty { get { return tdOrderQty; } internal set { tdOrderQty = value; OnPropertyChanged("TdOrderQty"); } }

        private double marketValue;
        /// <summary>
        /// 持仓市值
        /// </summary>
        public double MarketValue { get { return marketValue; } internal set { marketValue = value; OnPropertyChanged("MarketValue"); } }

        private double costValue;
        /// <summary>
        /// 持仓成本
        /// </summary>
        public double CostValue { get { return costValue; } internal set { costValue = value; OnPropertyChanged("CostValue"); } }

        private double realtimeCostPrice;

        /// <summary>
        /// 实时成本价
        /// </summary>
        public double RealtimeCostPrice { get { return realtimeCostPrice; } internal set { realtimeCostPrice = value; OnPropertyChanged("RealtimeCostPrice"); } }

        /// <summary>
        /// 昨仓持仓成本价
        /// </summary>
        public double PreviousCost { get; private set; }

        private double creditCashInterest;
        /// <summary>
        /// 融资利息费
        /// </summary>
        public double CreditCashInterest { get { return creditCashInterest; } internal set { creditCashInterest = value; OnPropertyChanged("CreditCashInterest"); } }

        private double creditShareInterest;
        /// <summary>
        /// 融券息费
        /// </summary>
        public double CreditShareInterest { get { return creditShareInterest; } internal set { creditShareInterest = value; OnPropertyChanged("CreditShareInterest"); } }

        private double totalOpenFee;
        /// <summary>
        /// 开仓交易费用总额
        /// </summary>
        public double TotalOpenFee { get { return totalOpenFee; } internal set { totalOpenFee = value; OnPropertyChanged("TotalOpenFee"); } }
        /// <summary>
        /// 昨买入审费用
        /// </summary>
        public double YDBuyFee { get; private set; }
        private double totalCloseFee;
        /// <summary>
        /// 平仓交易费用总额
        /// </summary>
        public double TotalCloseFee { get { return totalCloseFee; } internal set { totalCloseFee = value; OnPropertyChanged("TotalCloseFee"); } }
        /// <summary>
        /// 昨卖出审费用
        /// </summary>
        public double YDSellFee { get; private set; }
        private double realTimePnl;
        /// <summary>
        /// 实时盈亏
        /// </summary>
        public double RealTimePnl { get { return realTimePnl; } internal set { realTimePnl = value; OnPropertyChanged("RealTimePnl"); } }
        private double floatPnl;
        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public double FloatPnl { get { return floatPnl; } private set { floatPnl = value; OnPropertyChanged("FloatPnl"); } }

        private double realizedIncome;

        /// <summary>
        /// 已实现收益
        /// </summary>
        public double RealizedIncome
        {
            get { return realizedIncome; }
            internal set
            {
                realizedIncome = value;
                OnPropertyChanged("RealizedIncome");
            }
        }

        private long usableQty;

        /// <summary>
        /// 可用数量
        /// </summary>
        public long UsableQty { get { return usableQty; } private set { usableQty = value; OnPropertyChanged("UsableQty"); } }

        /// <summary>
        /// Holds every order item fed in for this symbol. Because it is a set, adding the same item
        /// twice keeps one copy, yet AddOrderItem still adjusts TdOrderQty and subscribes again.
        /// </summary>
        private readonly HashSet<OrderDetailItem> OrderItems = new HashSet<OrderDetailItem>();

        /// <summary>
        /// Fixed at construction. It is false only for a 'B' record whose symbol has
        /// StkDeliveryDays above 0, in which case today's bought quantity is not counted as usable.
        /// </summary>
        private readonly bool IsCanCloseTdUsableQty;
        #endregion

        protected OrderProcessPositionRecord() { }

        internal OrderProcessPositionRecord(AccountInfo account, SymbolBase symbol, char _BSType, int pairsgroup, long shouldqty,
            long previousQty = 0, double previousCost = 0, double _YDBuyFee = 0, double _YDSellFee = 0)
        {
            Account = account;
            Symbol = symbol;
            BSType = _BSType;
            PairsGroup = pairsgroup;
            ShouldQty = shouldqty;
            PreviousQty = previousQty;
            PreviousCost = previousCost;
            YDBuyFee = _YDBuyFee;
            YDSellFee = _YDSellFee;

            if (BSType == 'B' && Symbol.StkDeliveryDays > 0)//买入且交割日大于0时,当日买入的无法当日卖出
            {
                IsCanCloseTdUsableQty = false;
            }
            else
            {
                IsCanCloseTdUsableQty = true;
            }

            // Init and Update both go to the same handler, which filters by changed field.
            Symbol.Init += Symbol_Update;
            Symbol.Update += Symbol_Update;
            // Computes the first figures from the carried-over values alone, since no order items
            // exist yet; nothing can be subscribed to DataUpdate at this point.
            Update();
        }

        /// <summary>
        /// Changes only the target; Update reruns so DiffQty follows.
        /// </summary>
        internal void SetShouldQty(long shouldqty)
        {
            ShouldQty = shouldqty;
            Update();
        }

        /// <summary>
        /// Stores the item, adjusts TdOrderQty by its original order size, subscribes so later
        /// fills trigger Update, and recomputes at once. Example: with BSType 'B', a buy of 500
        /// then a sell of 200 leaves TdOrderQty at 300.
        /// </summary>
        internal void AddOrderItem(OrderDetailItem item)
        {
            if (item == null) return;
            lock (OrderItems)
            {
                OrderItems.Add(item);
            }
            if (item.ItemInfo.BSType == BSType)
            {
                TdOrderQty += item.ItemInfo.OrigOrderQty;
            }
            else
            {
                TdOrderQty -= item.ItemInfo.OrigOrderQty;
            }
            item.ItemInfo.OrderItemUpdate += ItemInfo_OrderItemUpdate;
            Update();
        }

        /// <summary>
        /// 更新事件(不是属性更新，是记录级别的价格，费用或者持仓变动)
        /// </summary>
        internal event Action DataUpdate;

        private void OnDataUpdate()
        {
            var eh = DataUpdate;
            if (eh != null)
            {
                eh();
            }
        }

        /// <summary>
        /// Any change to the order item triggers a full recompute; the event arguments are not
        /// examined.
        /// </summary>
        void ItemInfo_OrderItemUpdate(object sender, OrderItemUpdateEventArgs e)
        {
            Update();
        }

        void Symbol_Update(object sender, UpdateEventArgs e)
        {
            // Only these two fields cause a recompute; other quote changes are ignored.
            if (e.UpdateFields.Any(x => x == SymbolField.KnockPrice || x == SymbolField.AccuredInterest))
            {
                Update();
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        private void Update()
        {
            // knockOutOrderQty is the net filled quantity (opening minus closing), while
            // knockoutCurrentQty and knockouttotalamt cover opening fills only.
            long knockOutOrderQty = 0;
            double knockouttotalamt = 0;
            long knockoutCurrentQty = 0;

            double tdbuyfee = 0;
            double tdsellfee = 0;

            // On the closing side, knockOutBSQty sums original order sizes, and knockBSQty and
            // knockBSamt sum filled quantity and amount.
            long knockOutBSQty = 0;
            long knockBSQty = 0;
            double knockBSamt = 0;

            // Same-side fills open and raise the position; opposite-side fills close and lower it.
            // Fees are split by actual buy/sell side, not by open/close.
            // The set is read under the same lock AddOrderItem takes, as quote updates come on
            // another thread.
            lock (OrderItems)
            foreach (OrderDetailItem item in OrderItems)
            {
                if (item.ItemInfo.BSType == BSType)
                {
                    knockOutOrderQty += item.ItemInfo.TotalKnockQty;
                    knockouttotalamt += item.ItemInfo.TotalKnockAmt;
                    knockoutCurrentQty += item.ItemInfo.TotalKnockQty;
                }
                else//平仓单
                {
                    knockOutOrderQty -= item.ItemInfo.TotalKnockQty;
                    knockOutBSQty += item.ItemInfo.OrigOrderQty;
                    knockBSQty += item.ItemInfo.TotalKnockQty;
                    knockBSamt += item.ItemInfo.TotalKnockAmt;
                }

                if (item.ItemInfo.BSType == 'B')
                {
                    tdbuyfee += item.ItemInfo.TotalCommission;
                }
                else
                {
                    tdsellfee += item.ItemInfo.TotalCommission;
                }
            }

            // Example: PreviousQty 1000 with 300 opened and 200 closed gives CurrentQty 1100; with
            // ShouldQty 1500, DiffQty is 400.
            CurrentQty = PreviousQty + knockOutOrderQty;

            // DiffQty goes negative when the position exceeds the target.
            DiffQty = ShouldQty - CurrentQty;

            //可用数量 = 昨持仓 - 当日平仓委托量 + (当日可平时)当日开仓成交量
            UsableQty = PreviousQty - knockOutBSQty + (IsCanCloseTdUsableQty ? knockoutCurrentQty : 0);

            //多方: 买入为开仓，卖出为平仓
            if (BSType == 'B')
            {
                // Each fee total adds yesterday's fee for that trade side to today's commissions.
                // Example for a 'B' record: YDBuyFee 5 plus today's buy commissions of 3 gives
                // TotalOpenFee 8.
                TotalOpenFee = YDBuyFee + tdbuyfee;
                TotalCloseFee = YDSellFee + tdsellfee;
            }
            //空方: 卖出为开仓，买入为平仓
            else
            {
                // For a non-'B' record the sell side is the opening side, so yesterday's and
                // today's sell fees make up TotalOpenFee.
                TotalOpenFee = YDSellFee + tdsellfee;
                TotalCloseFee = YDBuyFee + tdbuyfee;
            }

            //实时成本价=(昨持仓价格*昨持仓量+当日成交价格*当日成交量)/(当日成交量+昨持仓数量)
            //实际当天没有成交量+没有之前持仓，那么实时成本价就是0
            RealtimeCostPrice = (knockoutCurrentQty + PreviousQty == 0) ? 0 : (PreviousQty * PreviousCost + knockouttotalamt) / (knockoutCurrentQty + PreviousQty);
            // The cost price averages opening quantity only, so closing fills do not move it.
            // Example: PreviousQty 1000 at 10.0 plus 300 bought for 3150 gives 13150/1300 ≈
            // 10.115, and CurrentQty 1100 then gives CostValue ≈ 11126.9.
            CostValue = CurrentQty * RealtimeCostPrice;
            // The valuation price adds the symbol's accrued interest to its last price.
            double lastprice = Symbol.GetLastPrice() + Symbol.AccuredInterest;
            // For 'B', MarketValue and FloatPnl rise with price, and RealizedIncome is closing
            // proceeds minus the closed filled quantity at the current cost price. Example: 200
            // sold for 2200 at cost 10.115 gives about 176.9.
            if (BSType == 'B')
            {
                MarketValue = lastprice * CurrentQty;
                FloatPnl = (lastprice - RealtimeCostPrice) * CurrentQty;
                RealizedIncome = (knockBSamt - knockBSQty * RealtimeCostPrice);
            }
            else
            {
                // On the selling side the signs flip: FloatPnl is positive when price falls below
                // cost, and realized income is the cost of the closed quantity minus the buy-back
                // amount.
                FloatPnl = (RealtimeCostPrice - lastprice) * CurrentQty;
                RealizedIncome = -(knockBSamt - knockBSQty * RealtimeCostPrice);
            }

            // RealTimePnl nets floating and realized profit against both fee totals and both
            // interest charges. DataUpdate fires afterward so OrderProcessPosition re-sums using
            // the final values.
            RealTimePnl = FloatPnl + RealizedIncome - TotalOpenFee - TotalCloseFee - CreditCashInterest - CreditShareInterest;
            OnDataUpdate();
        }

    }
}
