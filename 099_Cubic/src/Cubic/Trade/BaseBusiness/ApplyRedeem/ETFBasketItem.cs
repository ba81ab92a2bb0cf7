/*
 * Represents one constituent row of an ETF apply/redeem basket and publishes every visible change
 * through INotifyPropertyChanged. The constructor resolves the symbol and position record, then
 * derives quantities and the cash-replacement amount from the constituent and the owning basket.
 * The basket calls the internal refresh, order-update and auto-fill methods to drive the row's
 * check, quantity and status flags. Once an order item reports completion, the row is unchecked
 * and its checkbox locked. Because IsChecked and OrderQty setters silently ignore writes while
 * their enable flags are false, the order in which these flags are set matters throughout.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Cubic.Account;
using Cubic.Account.Position;
using Cubic.Quotation;
using static Cubic.Quotation.ETFSymbol;
using Cubic.Trade;
using Cubic.Trade.Helpers;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using DateTimeHelper = QuadeRia.Common.Helpers.DateTimeHelper;

namespace Cubic.Trade.BaseBusiness.ApplyRedeem
{
    /// <summary>
    /// Raised for invalid basket constituents. The constructors are internal, so only this assembly
    /// creates it.
    /// </summary>
    public class ETFBasketException : Exception
    {
        internal ETFBasketException() : base() { }
        internal ETFBasketException(String message) : base(message) { }
        internal ETFBasketException(String message, Exception innerException) : base(message, innerException) { }
    }

    public class ETFBasketItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing value for ApplyCashReplaceAmt, recomputed by UpdateApplyCashReplaceAmt from
        /// ReplaceFlag.
        /// </summary>
        private Double applyCashReplaceAmt = 0;

        //缺口量
        private Int64 gapQty = 0;

        private bool isChecked = true;

        //是否可勾选
        private bool isCheckedChangeEnable = true;

        //是否允许修改委托数量
        private bool isAllowQtyModify = true;

        private Int64 canSubscriptQty = 0;
        private String priceStrategy;
        private Int64 orderQty = 0;
        private Nullable<Double> lastOrderPrice = null;
        private Char status = '0';
        private String itemStatus = "N";
        private Double price;
        public Int64 executeQty = 0;

        //委托指令
        private BatchOrderProxyItemInfo item = null;
        private readonly Constituent Constituent = null;
        private readonly ETFBasket Basket = null;
        /// <summary>
        /// Starts at construction time and is the reference point for the withdraw-interval test in
        /// IsNeedWithdrawAndOrder.
        /// </summary>
        internal DateTime LastFillTime = DateTimeHelper.Now;

        /// <summary>
        /// Snapshot of IsCheckedChangeEnable taken by BeginAutoFill and restored by EndAutoFill.
        /// Every path that permanently disables checking also clears it, so EndAutoFill cannot
        /// re-enable a locked row.
        /// </summary>
        private Boolean IsCheckEnableCache = false;

        /// <summary>
        /// 替代标志
        /// </summary>
        public Char ReplaceFlag { get; private set; }

        /// <summary>
        /// Per-basket quantity from the constituent; RefreshQty multiplies it by the basket count.
        /// </summary>
        public Int32 ExecuteBaseQty { get; private set; }

        /// <summary>
        /// 申赎替代金额
        /// </summary>
        public Double BaseApplyCashReplaceAmt { get; private set; }

        /// <summary>
        /// 溢价比例
        /// </summary>
        public Double PremiumRate { get; private set; }

        /// <summary>
        /// 成分股
        /// </summary>
        public SymbolBase Symbol { get; private set; }

        /// <summary>
        /// 头寸
        /// </summary>
        public SPositionRecord SPosition { get; private set; }

        /// <summary>
        /// 替代金额
        /// </summary>
        public Double ApplyCashReplaceAmt
        {
            get { return this.applyCashReplaceAmt; }
            private set
            {
                if (this.applyCashReplaceAmt == value) { return; }

                this.applyCashReplaceAmt = value;
                this.OnPropertyChanged("ApplyCashReplaceAmt");
            }
        }

        /// <summary>
        /// 缺口量（现金替代）
        /// </summary>
        public Int64 GapQty
        {
            get { return this.gapQty; }
            private set
            {
                if (this.gapQty == value) { return; }

                this.gapQty = value;
                this.OnPropertyChanged("GapQty");
            }
        }

        /// <summary>
        /// 可申购量
        /// </summary>
        public Int64 CanSubscriptQty
        {
            get { return this.canSubscriptQty; }
            private set
            {
                if (this.canSubscriptQty == value) { return; }

                this.canSubscriptQty = value;
                this.OnPropertyChanged("CanSubscriptQty");
            }
        }

        /// <summary>
        /// 是否下单
        /// </summary>
        public Boolean IsChecked
        {
            get { return this.isChecked; }
            set
            {
                // Writes are dropped while checking is disabled, so callers that lock a row must
                // clear IsChecked before clearing IsCheckedChangeEnable. There is no equality
                // check, so every accepted write recalculates the basket's expected amount.
                if (!this.IsCheckedChangeEnable) { return; }
                this.isChecked = value;
                this.Basket.UpdateExpectedAmt();
                this.OnPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// 价格生成策略
        /// </summary>
        public String PriceStrategy
        {
            get { return this.priceStrategy; }
            set
            {
                if (this.priceStrategy == value) { return; }

                this.priceStrategy = value;
                // The strategy price depends on the strategy name, so the price is recomputed
                // immediately.
                this.RefreshPrice();
                this.OnPropertyChanged("PriceStrategy");
            }
        }

        /// <summary>
        /// 委托数量
        /// </summary>
        public Int64 OrderQty
        {
            get { return this.orderQty; }
            set
            {
                // Writes are dropped once quantity modification is disallowed, which also stops
                // RefreshQty from overwriting the quantity after that point.
                if (!this.IsAllowQtyModify) { return; }
                this.orderQty = value;
                this.OnPropertyChanged("OrderQty");
            }
        }

        public Boolean IsCheckedChangeEnable
        {
            get { return this.isCheckedChangeEnable; }
            internal set
            {
                if (this.isCheckedChangeEnable == value) { return; }
                this.isCheckedChangeEnable = value;
                this.OnPropertyChanged("IsCheckedChangeEnable");
            }
        }

        /// <summary>
        /// 委托价格
        /// </summary>
        public Double Price
        {
            get { return this.price; }
            private set
            {
                this.price = value;
                this.OnPropertyChanged("Price");
            }
        }

        /// <summary>
        /// 委托成交数量,赎回添加先的单子
        /// </summary>
        public Int64 ExecuteQty
        {
            get { return this.executeQty; }
            private set
            {
                if (this.executeQty == value) { return; }

                this.executeQty = value;
                this.OnPropertyChanged("ExecuteQty");
            }
        }

        /// <summary>
        /// 是否允许修改委托量
        /// </summary>
        public Boolean IsAllowQtyModify
        {
            get { return this.isAllowQtyModify; }
            private set
            {
                if (this.isAllowQtyModify == value) { return; }

                this.isAllowQtyModify = value;
                this.OnPropertyChanged("IsAllowQtyModify");
            }
        }

        /// <summary>
        /// 最后的委托价格
        /// </summary>
        public Nullable<Double> LastOrderPrice
        {
            get { return this.lastOrderPrice; }
            private set
            {
                this.lastOrderPrice = value;
                this.OnPropertyChanged("LastOrderPrice");
            }
        }

        /// <summary>
        /// 明细委托指令
        /// </summary>
        public BatchOrderProxyItemInfo Item
        {
            get { return this.item; }
            internal set
            {
                this.item = value;
                if (this.item != null)
                {
                    // Takes the most recent record by OrderTime, skipping records whose StatusCode
                    // is "NF". If none qualify, LastOrderPrice keeps its previous value.
                    var oldFirstRecord = this.item.Records.OrderByDescending(x => x.OrderTime).FirstOrDefault(x => x.StatusCode != "NF");

                    if (oldFirstRecord != null) //最后的委托价格
                    {
                        this.LastOrderPrice = (Double)oldFirstRecord.OrderPrice;
                    }
                    if (this.item.IsComplete) //全部成交
                    {
                        // IsChecked is cleared before IsCheckedChangeEnable, because the IsChecked
                        // setter ignores writes once changes are disabled.
                        this.IsChecked = false;
                        this.IsCheckedChangeEnable = false;
                        this.IsCheckEnableCache = false;
                        this.Status = '2';
                    }
                    else
                    {
                        // A pending item freezes the order quantity but leaves the checkbox
                        // usable.
                        this.IsAllowQtyModify = false;
                        this.Status = '1';
                    }
                }
                // Raised even when the item is set to null, in which case no flags change.
                this.OnPropertyChanged("Item");
            }
        }

        /// <summary>
        /// 篮子状态
        /// </summary>
        public Char Status
        {
            get { return this.status; }
            internal set
            {
                if (this.status == value) { return; }
                this.status = value;
                this.OnPropertyChanged("Status");
            }
        }

        public String ItemStatus
        {
            get { return this.itemStatus; }
            internal set
            {
                if (this.itemStatus != value)
                {
                    this.itemStatus = value;
                    this.OnPropertyChanged("ItemStatus");
                }
            }
        }

        /// <summary>
        /// 委托数量是否锁定
        /// </summary>
        private Boolean IsOrderQtyLock
        {
            get
            {
                // Constituents with replace flag '2', '3' or '4' never get an editable order
                // quantity.
                return this.ReplaceFlag == '2' || this.ReplaceFlag == '3' || this.ReplaceFlag == '4';
            }
        }

        internal ETFBasketItem(ETFBasket btab, Constituent constituent)
        {
            if (btab == null) { throw new ArgumentNullException("btab"); }
            // A zero execute quantity is allowed only for replace flag '2'.
            if (constituent != null && constituent.ReplaceFlag != '2' && constituent.ExecuteQty == 0) { throw new ETFBasketException(String.Format("清单里的{0}执行数量不能为0！", constituent.StkName)); }
            // The quotation lookup key is the exchange id concatenated with the stock id.
            var symbol = QuotationCenter.QuotCenter.GetSymbol(constituent.ExchID + constituent.StkID);

            if (symbol == null) { throw new ETFBasketException(String.Format("无法取得商品{0}行情", constituent.StkID)); }

            // Basket must be assigned before any IsChecked write below, because that setter calls
            // back into the basket.
            this.Basket = btab;

            this.Symbol = symbol;
            this.ExecuteBaseQty = constituent.ExecuteQty;
            this.SPosition = (btab.CNAcctID.Account.Position as SAcctPosition).GetRecord(this.Symbol.Code, this.Symbol.ExchID);
            // Position events are followed only when the basket updates quantities; Dispose
            // removes the handler under the same condition.
            if (this.Basket.IsUpdateQty)
            {
                this.SPosition.PositionChanged += new EventHandler<PositionChangeArgs>(this.SPosition_PositionChanged);
            }

            this.Constituent = constituent;
            this.ReplaceFlag = this.Constituent.ReplaceFlag;
            this.PremiumRate = this.Constituent.PremiumRate;
            this.BaseApplyCashReplaceAmt = this.Constituent.ApplyCashReplaceAmt;

            // RefreshQty must run before UpdateApplyCashReplaceAmt, because flag '1' prices the
            // GapQty it computes.
            this.RefreshQty();
            this.UpdateApplyCashReplaceAmt();

            if (this.IsOrderQtyLock)
            {
                // OrderQty is zeroed while modification is still allowed, and then modification is
                // frozen; reversing these two lines would leave the quantity unchanged.
                this.OrderQty = 0;
                this.IsAllowQtyModify = false;
                this.IsChecked = false;
                this.IsCheckedChangeEnable = false;
                this.IsCheckEnableCache = false;
            }
        }

        private void SPosition_PositionChanged(Object sender, PositionChangeArgs e)
        {
            // Quotation-only position changes do not affect quantities and are ignored.
            if (!e.IsOnlyQuotation) { this.RefreshQty(); }
        }

        internal void RefreshPrice()
        {
            // The strategy price takes the current OrderQty into account, so it can change after
            // quantities are refreshed. Only the first tuple element is used.
            this.Price = (Double)OrderPrice.GetStrategyPrice(this.Symbol, this.PriceStrategy, this.Basket.BSType, this.OrderQty).Item1;
        }

        internal void RefreshQty()
        {
            // Example: a base quantity of 100 and a basket quantity of 3 give ExecuteQty 300.
            // Locked rows stop here, so their CanSubscriptQty, GapQty and OrderQty are not
            // recomputed.
            this.ExecuteQty = this.ExecuteBaseQty * this.Basket.BasketQty;
            if (this.IsOrderQtyLock) { return; }
            this.CanSubscriptQty = ETFHelper.GetConstituentCanSubscriptQty(this.Constituent, this.Basket.CNAcctID.Account as SAccountInfo);
            if (this.ReplaceFlag == '0' || this.ReplaceFlag == '1' || this.Symbol.ExchID == '1' && this.ReplaceFlag == '3')
            {
                // The gap is the shortfall against the subscribable quantity, floored at zero. For
                // example, 300 executed minus 120 subscribable gives 180.
                this.GapQty = Math.Max(0, this.ExecuteQty - this.CanSubscriptQty);
            }
            else { this.GapQty = 0; }

            var orderQty = 0L;
            // Strategy '0' sizes against the usable position, and strategy '1' rounds the
            // shortfall up to a buyable lot. Any other strategy yields 0.
            switch (this.Basket.QtyStrategy)
            {
                case '0':
                    orderQty = OrderQtyHelper.AdjustSellOrderQty(this.ExecuteQty, this.SPosition.UsableQty, this.Symbol.LowBuyQtyLimit);
                    break;
                case '1':
                    orderQty = OrderQtyHelper.RoundBuyQty(Math.Max(0, this.ExecuteQty - this.CanSubscriptQty), this.Symbol, QtyType.Ceiling);
                    break;
            }

            // The result is clamped to be non-negative, and the setter still ignores it if
            // quantity modification has been frozen.
            this.OrderQty = Math.Max(orderQty, 0);
        }

        internal void RefreshState()
        {
            // A suspended symbol is unchecked and locked, and its cache is cleared so EndAutoFill
            // keeps it locked.
            if (this.Symbol.Status == SymbolStatus.Suspension) { this.IsChecked = false; this.IsCheckedChangeEnable = false; this.IsCheckEnableCache = false; }

            if (this.Basket.IsOrder) { this.IsAllowQtyModify = false; }

            if (this.Item != null && this.Item.IsComplete)
            {
                this.IsChecked = false;
                this.IsCheckedChangeEnable = false;
                this.IsCheckEnableCache = false;
                this.Status = '2';
            }
        }

        /// <summary>
        /// Requires Item to be set, because the auto-set strategy is applied to its DiffQty. A
        /// BSType other than 'B' or 'S' returns 0.
        /// </summary>
        internal Double GetAutoFillPrice()
        {
            if (this.Basket.BSType == 'B') { return (Double)OrderPrice.GetStrategyPrice(this.Symbol, ARItem.AutoSet.BuypriceStrategy, 'B', this.Item.DiffQty).Item1; }
            if (this.Basket.BSType == 'S') { return (Double)OrderPrice.GetStrategyPrice(this.Symbol, ARItem.AutoSet.SellpriceStrategy, 'S', this.Item.DiffQty).Item1; }
            return 0;
        }

        internal Boolean IsNeedWithdrawAndOrder()
        {
            Boolean isNeed = false;
            if (this.Item != null)
            {
                // The interval is in seconds and is compared in milliseconds. For example, an
                // interval of 5 becomes 5000 ms, so 6 seconds since LastFillTime returns true.
                if (this.Basket.BSType == 'B') { isNeed = (DateTimeHelper.Now - this.LastFillTime).TotalMilliseconds > ARItem.AutoSet.BuyWithdrawInterval * 1000; }
                else if (this.Basket.BSType == 'S') { isNeed = (DateTimeHelper.Now - this.LastFillTime).TotalMilliseconds > ARItem.AutoSet.SellWithdrawInterval * 1000; }
            }

            return isNeed;
        }

        /// <summary>
        /// The branches are tried in order, so the first matching condition sets the status and the
        /// order price. The completion check that follows overrides any of them with status '2'.
        /// </summary>
        internal void OrderInfoUpdate(OrderRecordBase record)
        {
            if (this.Item.SplitOrderIsFaild())
            {
                this.Status = '3';
                // Clearing the last price here lets the row show no price for a failed split
                // order.
                this.LastOrderPrice = null;
            }
            else if (this.Item != null && this.Item.CanWithdrawOrder(true))
            {
                this.LastOrderPrice = (Double)record.OrderPrice;
                this.Status = '4';
            }
            else if (this.Item != null && this.Item.CanFillOrder())
            {
                this.LastOrderPrice = (Double)record.OrderPrice;
                this.Status = '5';
            }
            else
            {
                this.Status = '1';
            }

            if (this.Item != null && this.Item.IsComplete) //全部成交
            {
                this.IsChecked = false;
                this.IsCheckedChangeEnable = false;
                this.IsCheckEnableCache = false;
                this.Status = '2';
            }
        }

        internal void BeginAutoFill()
        {
            // Must be paired with EndAutoFill. Auto-fill code may toggle IsCheckedChangeEnable
            // freely in between.
            this.IsCheckEnableCache = this.IsCheckedChangeEnable;
        }

        internal void EndAutoFill()
        {
            this.IsCheckedChangeEnable = this.IsCheckEnableCache;
        }

        internal void Dispose()
        {
            // A new delegate over the same method and target compares equal, so this removes the
            // handler added in the constructor.
            if (this.Basket.IsUpdateQty) { this.SPosition.PositionChanged -= new EventHandler<PositionChangeArgs>(this.SPosition_PositionChanged); }
        }

        internal void UpdateApplyCashReplaceAmt()
        {
            // Example for flag '1': gap 180 × close 10 × (1 + 0.1) = 1980. For flag '3': base 500
            // × 1.1 × basket quantity 3 = 1650. All other flags take the base amount times the
            // basket quantity, with no premium.
            switch (this.ReplaceFlag)
            {
                case '1':
                    this.ApplyCashReplaceAmt = this.GapQty * this.Symbol.ClosePrice * (1 + this.PremiumRate);
                    break;
                case '3':
                    this.ApplyCashReplaceAmt = this.BaseApplyCashReplaceAmt * (1 + this.PremiumRate) * this.Basket.BasketQty;
                    break;
                default:
                    this.ApplyCashReplaceAmt = this.BaseApplyCashReplaceAmt * this.Basket.BasketQty;
                    break;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(String name)
        {
            if (this.PropertyChanged != null)
            {
                // Notifications are marshalled through the common dispatcher. Subscribers are
                // checked again inside the callback, because they may detach before it runs.
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    if (this.PropertyChanged != null)
                    {
                        this.PropertyChanged(this, new PropertyChangedEventArgs(name));
                    }
                }), new Object[0]);
            }
        }
    }
}
