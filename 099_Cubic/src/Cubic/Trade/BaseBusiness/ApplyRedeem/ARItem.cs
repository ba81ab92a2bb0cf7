/*
 * Tracks one account's ETF creation and redemption for one ETF. The constructor subscribes to
 * quotes for the ETF's target symbol and builds the base basket. It hooks position-change events
 * on that basket's items and on the target's own position record, then starts an order-record
 * query. Quote updates recompute the buy and sell strategy prices, and position changes rerun
 * UpdateQty to refresh the creatable, redeemable, gap and cash figures. Apply, redeem, fill and
 * sell orders share one path: build an OrderInput, optionally confirm it on the dispatcher, then
 * send it to TradeCenter. Dispose releases the subscription, the query tool and the handlers.
 */
using QuadeRia.Common;
using Cubic.Account;
using Cubic.Account.Position;
using Cubic.Connection;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.Trade.Helpers;
using Cubic.Trade.Tools;
using Cubic.Trade.ViewInterface;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Threading;

namespace Cubic.Trade.BaseBusiness.ApplyRedeem
{
    /// <summary>
    /// ETF申赎`查询单 (和`Ｑ``闪嗽≡叫匈Y料Y方格Y合)
    /// </summary>
    public sealed class ARItem : INotifyPropertyChanged
    {
        //======================================================
        // 常量
        //======================================================

        /// <summary>
        /// ETF篮子自动编制设置
        /// </summary>
        public static readonly ETFBasketAutoSet AutoSet = new ETFBasketAutoSet();

        /// <summary>
        /// 确认窗口接口类
        /// </summary>
        public static Cubic.Trade.ViewInterface.IBasketTradeConfirmation IBasketTradeConfirmation;

        /// <summary>
        /// 委托确认接口
        /// </summary>
        public Cubic.Trade.ViewInterface.ITradeConfirmation ITradeConfirmation;

        //======================================================
        // 构造
        //======================================================

        public ARItem(CNAcctID acctid, ETFSymbol etfsymbol)
        {
            // The default unit count is written to the field rather than the property, so no
            // basket is modified and no notification is raised while the object is still being
            // built.
            _ARQty = GlobalContext.UserContext.CommonAmountSetting.ETFARAmountSetting.DefaultAmount;
            this.recordList = new RWObservableCollection<OrderRecordBase>();
            this.basketItems = new RWObservableCollection<ETFBasket>();
            // SubscribeFields is a static array, so it is already initialized when the instance
            // constructor passes it to the proxy.
            this.SP = new SubscribeProxy(SubscribeFields);

            // etfsymbol is checked before acctid, so when both are null the ETF message is the one
            // thrown.
            if (etfsymbol == null) { throw new ETFBasketException("ETF商品不存在"); }
            if (acctid == null) { throw new AcctIDException("资金帐号不存在"); }

            // The filter delegate reads Symbol, which is still unset here; Symbol is assigned
            // further down, before Request is called.
            this.SQueryTool = new RecordQueryTool(RecordQueryCondition);

            this.ETFSymbol = etfsymbol;
            this.CNAcctID = acctid;

            // These are copied once from the ETF symbol, and their private auto-setters raise no
            // change notification.
            CreationRedemptionUnit = this.ETFSymbol.CreationRedemptionUnit;
            SettlementCashAmt = this.ETFSymbol.SettlementCashAmt;
            EstimateCashComponent = this.ETFSymbol.EstimateSettlementCashAmt;
            MaxCashRatio = this.ETFSymbol.MaxCashRatio;

            // The quote symbol is looked up by the ETF's TargetCode, while the error message
            // reports the ETF's own Code.
            Symbol = QuotationCenter.QuotCenter.GetSymbol(this.ETFSymbol.TargetCode);
            if (Symbol == null)
            {
                throw new ETFBasketException(string.Format("无法取得ETF商品{0}", ETFSymbol.Code));
            }

            //订阅
            SP.Init += SP_Update;
            // The same handler serves both the initial snapshot and later updates.
            SP.Update += SP_Update;
            SP.SubscribeAsync(Symbol);
            // A direct call seeds the strategy prices at once; passing Symbol as the sender lets
            // the identity check in SP_Update pass. At this point GapQty and SellOrderQty are
            // still 0.
            SP_Update(Symbol, null);

            // 创建基本篮子
            BasketTab = new ETFBasket(
                this.CNAcctID.Account.InternalAcctId, this.ETFSymbol, '0', "AT", 'B', ARQty, 12, "篮子信息", true);
            // The base basket uses flag '0', side 'B', the current ARQty and a last argument of
            // true, unlike the fill and sell baskets. Its delete button is hidden.
            BasketTab.ShowDeleteButton = false;
            this.BasketItems.Add(BasketTab);
            // When the base basket completes, the handler removes it from BasketItems and disposes
            // it.
            BasketTab.BasketAllCompleteEvent += BasketTab_BasketRemoveEvent;

            //订阅持仓变化消息
            lock (((System.Collections.ICollection)BasketTab.AllBasketItems).SyncRoot)
            {
                // Iteration runs under the collection's SyncRoot, the same lock Dispose takes when
                // it detaches these handlers.
                foreach (ETFBasketItem item in BasketTab.AllBasketItems)
                {
                    item.SPosition.PositionChanged += SPositionRecordPositionChanged;
                }
            }

            // Request runs first, and then the placeholder list created above is replaced by the
            // tool's own list, which raises a RecordList notification.
            this.SQueryTool.Request(this.CNAcctID);
            RecordList = SQueryTool.RecordList;

            // This is the position record of the target symbol itself; its UsableQty later feeds
            // SellUsedQty.
            this.SPositionRecord = (this.CNAcctID.Account.Position as SAcctPosition).GetRecord(Symbol.Code, Symbol.ExchID, null);
            this.SPositionRecord.PositionChanged += SPositionRecordPositionChanged;

            // IsInitialized is set last because UpdateQty returns early until then. UpdateQty
            // needs SPositionRecord, the account and the ETF symbol, which are all in place by
            // now.
            this.IsInitialized = true;
            this.UpdateQty();
        }

        //======================================================
        // 字段
        //======================================================

        /// <summary>
        /// 申赎`复数
        /// </summary>
        private long _ARQty;

        //---------------------------------------------
        // 商品
        //---------------------------------------------

        public int CreationRedemptionUnit { get; private set; }

        public double SettlementCashAmt { get; private set; }

        public double EstimateCashComponent { get; private set; }

        public Cubic.Quotation.SymbolBase Symbol
        {
            get { return this.symbol; }
            private set { this.symbol = value; OnPropertyChanged("Symbol"); }
        }
        private Cubic.Quotation.SymbolBase symbol;

        //---------------------------------------------
        // 申赎
        //---------------------------------------------

        private AR _ARType;
        private AR ARType
        {
            get { return _ARType; }
            set { _ARType = value; OnPropertyChanged("ARType"); }
        }

        public char ARFlag
        {
            // Reading gives 'A' only for Apply; every other state reads as 'R'.
            get { return ARType == AR.Apply ? 'A' : 'R'; }

            set
            {
                // Any character other than 'A' selects Redeem, so 'X' is stored as Redeem and then
                // reads back as 'R'.
                if (value == 'A')
                {
                    ARType = AR.Apply;
                }
                else
                {
                    ARType = AR.Redeem;
                }

                OnPropertyChanged("ARFlag");
            }
        }

        public long ARQty
        {
            get
            {
                return _ARQty;
            }

            set
            {
                // An unchanged value returns at once, so the baskets are not rewritten and no
                // notification is raised.
                if (_ARQty == value)
                {
                    return;
                }

                _ARQty = value;

                foreach (var plan in BasketItems)
                {
                    // Only baskets that have not been ordered yet take the new unit count; baskets
                    // already ordered keep their quantity.
                    if (!plan.IsOrder)
                    {
                        plan.ModifyData(null, _ARQty, null, null);
                    }
                }

                // Cash and gap figures depend on ARQty, so they are recomputed before the change
                // is announced.
                UpdateQty();

                OnPropertyChanged("ARQty");
            }
        }

        /// <summary>
        /// 最大可申购Unit
        /// </summary>
        public long CanSubscriptQty
        {
            get { return this.canSubscriptQty; }
            private set { this.canSubscriptQty = value; OnPropertyChanged("CanSubscriptQty"); }
        }
        private long canSubscriptQty;

        /// <summary>
        /// 最大可赎回Unit
        /// </summary>
        public long CanRedeemUnit
        {
            get { return this.canRedeemUnit; }
            private set { this.canRedeemUnit = value; OnPropertyChanged("CanRedeemUnit"); }
        }
        private long canRedeemUnit;

        /// <summary>
        /// 最大可赎回数量
        /// </summary>
        public long CanRedeemQty
        {
            get { return this.canRedeemQty; }
            private set { this.canRedeemQty = value; OnPropertyChanged("CanRedeemQty"); }
        }
        private long canRedeemQty;

        public double MaxCashRatio
        {
            get { return this.maxCashRatio; }
            private set { this.maxCashRatio = value; OnPropertyChanged("MaxCashRatio"); }
        }
        private double maxCashRatio;

        public double StrategyPriceB
        {
            get { return this.strategyPriceB; }
            private set { this.strategyPriceB = value; OnPropertyChanged("StrategyPriceB"); }
        }
        private double strategyPriceB;

        /// <summary>
        /// 缺口数量
        /// </summary>
        public long GapQty
        {
            get { return this.gapQty; }
            // Negative values are clamped to 0, so a surplus shows as no gap.
            private set { this.gapQty = Math.Max(0, value); OnPropertyChanged("GapQty"); }
        }
        private long gapQty;

        public double StrategyPriceS
        {
            get { return this.strategyPriceS; }
            private set { this.strategyPriceS = value; OnPropertyChanged("StrategyPriceS"); }
        }
        private double strategyPriceS;

        public long SellUsedQty
        {
            get { return this.sellUsedQty; }
            set { this.sellUsedQty = value; OnPropertyChanged("SellUsedQty"); }
        }
        private long sellUsedQty;

        public long SellOrderQty
        {
            get
            {
                // Example: with UsableQty 150000, ARQty 2 and a unit of 100000, the result is
                // min(150000, 200000) = 150000. Nothing is raised when the inputs change.
                return Math.Min(this.SellUsedQty, this.ARQty * this.ETFSymbol.CreationRedemptionUnit);
            }
        }

        /// <summary>
        ///为赎回方便，增加的St_Price字段
        /// </summary>
        public double StrategyPrice
        {
            get
            {
                // The price is chosen by the current ARType; no notification is raised for this
                // derived value.
                return this.ARType == AR.Apply ?
                    this.StrategyPriceB : this.StrategyPriceS;
            }
        }

        public long TotalQty
        {
            get { return this.totalQty; }
            private set { this.totalQty = value; OnPropertyChanged("TotalQty"); }
        }
        private long totalQty;

        public double RequiredUsableAmt
        {
            get { return requiredUsableAmt; }
            // Negative amounts are clamped to 0.
            private set { requiredUsableAmt = Math.Max(0, value); OnPropertyChanged("RequiredUsableAmt"); }
        }
        private double requiredUsableAmt;

        public double ApplyCashReplaceTotalAmt
        {
            get { return this.applyCashReplaceTotalAmt; }
            private set { this.applyCashReplaceTotalAmt = value; OnPropertyChanged("ApplyCashReplaceTotalAmt"); }
        }
        private double applyCashReplaceTotalAmt;

        //---------------------------------------------
        // 查询
        //---------------------------------------------

        public ObservableCollection<OrderRecordBase> RecordList
        {
            get { return this.recordList; }

            private set
            {
                this.recordList = value;
                OnPropertyChanged("RecordList");
            }
        }

        private ObservableCollection<OrderRecordBase> recordList;

        //---------------------------------------------
        // 篮子
        //---------------------------------------------

        public ObservableCollection<ETFBasket> BasketItems
        {
            get { return this.basketItems; }

            private set
            {
                this.basketItems = value;
                OnPropertyChanged("BasketItems");
            }
        }
        private ObservableCollection<ETFBasket> basketItems;

        public ETFBasket BasketTab { get; private set; }

        //---------------------------------------------
        // 其他
        //---------------------------------------------

        private readonly Cubic.Quotation.ETFSymbol ETFSymbol;

        private readonly CNAcctID CNAcctID;

        private readonly RecordQueryTool SQueryTool;

        private readonly SPositionRecord SPositionRecord;

        private SubscribeProxy SP;

        private bool IsInitialized;

        //======================================================
        // 方法
        //======================================================

        /// <summary>
        /// 申購/赎回委托
        /// </summary>
        public OrderResponse Order()
        {
            if (ARType == AR.Apply)
            {
                return SentOrder(OrderType.Apply);
            }
            else
            {
                return SentOrder(OrderType.Redeem);
            }
        }

        /// <summary>
        /// 撤销委托
        /// </summary>
        public OrderResponse FundWithdrawOrder(OrderRecordBase record, Timeout timeout = Timeout.Short)
        {
            // A null record returns null without calling TradeCenter.
            if (null == record)
            {
                return null;
            }

            // Only records held in this item's filtered RecordList are withdrawn; any other record
            // returns null.
            if (RecordList.Contains(record))
            {
                return TradeCenter.TraCenter.WithdrawOrder(record, timeout, true);
            }

            return null;
        }

        public OrderResponse FundWithdrawOrder(IEnumerable<OrderRecordBase> records, Timeout timeout = Timeout.Short)
        {
            if (null == records)
            {
                return null;
            }

            // The input is filtered down to records in RecordList; if none match, no request is
            // sent and null is returned.
            var requests = new List<OrderRecordBase>();

            foreach (var record in records)
            {
                if (RecordList.Contains(record))
                {
                    requests.Add(record);
                }
            }

            if (requests.Count > 0)
            {
                return TradeCenter.TraCenter.WithdrawOrder(requests, timeout, true);
            }

            return null;
        }

        public OrderResponse FundWithdrawOrder(Timeout timeout = Timeout.Short)
        {
            // Every record currently in RecordList is passed, including when the list is empty.
            return TradeCenter.TraCenter.WithdrawOrder(this.RecordList, timeout, true);
        }

        /// <summary>
        /// 补足篮子委托
        /// </summary>
        public OrderResponse OrderFill(double orderprice, long orderqty)
        {
            // The caller's price and quantity are used as given and apply to the target symbol,
            // not the ETF trade code.
            return SentOrder(OrderType.Fill, orderprice, orderqty);
        }

        /// <summary>
        /// 卖出篮子委托
        /// </summary>
        public OrderResponse OrderSell(double orderprice, long orderqty)
        {
            return SentOrder(OrderType.Sell, orderprice, orderqty);
        }

        /// <summary>
        /// 增加补足篮子
        /// </summary>
        public ETFBasket AddFillBasket()
        {
            // A fill basket uses flag '1' and side 'B', and it is named by GetNewGroupName, e.g.
            // 补足(1).
            var basket = new ETFBasket(
                this.CNAcctID.Account.InternalAcctId, this.ETFSymbol, '1', "AT", 'B',
                this.ARQty, 12, GetNewGroupName("补足"), false);

            // The exception is thrown before the completion handler is attached and before the
            // basket is added, so BasketItems stays unchanged.
            if (basket.AllBasketItems.Count == 0)
            {
                throw new Exception("篮子内没有可交易的商品！");
            }

            basket.BasketAllCompleteEvent += BasketTab_BasketRemoveEvent;
            BasketItems.Add(basket);
            return basket;
        }

        /// <summary>
        /// 增加卖出篮子
        /// </summary>
        public ETFBasket AddSellBasket()
        {
            // A sell basket uses flag '0' and side 'S', with the current ARQty.
            var basket = new ETFBasket(
                this.CNAcctID.Account.InternalAcctId, this.ETFSymbol, '0', "AT", 'S', this.ARQty, 12, this.GetNewGroupName("卖出"), false);

            if (basket.AllBasketItems.Count == 0)
            {
                throw new Exception("篮子内没有可交易的商品！");
            }

            basket.BasketAllCompleteEvent += BasketTab_BasketRemoveEvent;
            BasketItems.Add(basket);
            return basket;
        }

        public void Dispose()
        {
            // The proxy is disposed only once, guarded by IsDisposed.
            if (this.SP != null && !this.SP.IsDisposed)
            {
                this.SP.Dispose();
            }

            // Only the base basket's items had position handlers attached, so only they are
            // detached here, under the same lock.
            lock (((System.Collections.ICollection)BasketTab.AllBasketItems).SyncRoot)
            {
                foreach (ETFBasketItem item in BasketTab.AllBasketItems)
                {
                    item.SPosition.PositionChanged -= SPositionRecordPositionChanged;
                }
            }

            foreach (var item in BasketItems)
            {
                if (null != item)
                {
                    // The completion handler is detached before the basket is disposed.
                    item.BasketAllCompleteEvent -= this.BasketTab_BasketRemoveEvent;

                    item.Dispose();
                }
            }

            // The target's own position record and the query tool are released last.
            this.SPositionRecord.PositionChanged -= SPositionRecordPositionChanged;
            this.SQueryTool.Dispose();
        }

        //========================================================
        // 内部事件处理
        //========================================================

        /// <summary>
        /// 篮子完成处理
        /// </summary>
        private void BasketTab_BasketRemoveEvent(object o, ETFBasketEventArgs agrs)
        {
            // Invoke runs synchronously on the common dispatcher, so the raising code waits until
            // the basket is unhooked, removed and disposed.
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                agrs.Basket.BasketAllCompleteEvent -= this.BasketTab_BasketRemoveEvent;

                this.BasketItems.Remove(agrs.Basket);

                agrs.Basket.Dispose();
            }));
        }

        //========================================================
        // 内部方法
        //========================================================
        /// <summary>
        /// 当前商品的委托、成交的查询条件
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        private bool RecordQueryCondition(OrderRecordBase record)
        {
            if (record != null)
            {
                // OrderMode 10 is the same mode GetOrderInput sets, so this matches orders this
                // class sends on the target symbol.
                if (record.OrderMode == 10 && record.StkId == this.Symbol.Code)
                {
                    // Only buy and sell records pass; apply and redeem records with 'A' or 'R' are
                    // excluded.
                    if (record.BSType == 'B' || record.BSType == 'S')
                    {
                        if (record.ExchID == this.Symbol.ExchID)
                        {
                            // Only records with unfilled quantity pass, so the list holds
                            // outstanding orders.
                            return record.UnKnockQty > 0;
                        }
                    }
                }
            }
            // A null record, or any failed test, is filtered out.
            return false;
        }

        /// <summary>
        /// 获取新的篮子名称
        /// </summary>
        private string GetNewGroupName(string firstname)
        {
            var index = 1;
            var NewGroupName = string.Format(firstname + "({0})", index);
            // Example: if 补足(1) and 补足(2) exist, the result is 补足(3). If only 补足(2) exists, 补足(1)
            // is reused.
            while (BasketItems.Any(o => o.BasketName == NewGroupName))
            {
                index++;
                NewGroupName = string.Format(firstname + "({0})", index);
            }
            return NewGroupName;
        }

        /// <summary>
        /// 更新申赎可输入数量
        /// </summary>
        private void UpdateQty()
        {
            // Events raised during construction are ignored until the constructor sets
            // IsInitialized.
            if (!this.IsInitialized)
            {
                return;
            }

            this.TotalQty = ETFHelper.GetCanSellBasketQty(
                this.ETFSymbol, this.CNAcctID.Account as SAccountInfo);

            var t1 = ETFHelper.GetCanSubscriptQtyAndRequiredUsableAmt(
                this.ETFSymbol, this.CNAcctID.Account as SAccountInfo);

            // A null tuple from the helper is treated as nothing creatable and no cash required.
            if (t1 != null)
            {
                this.CanSubscriptQty = t1.Item1;
                this.RequiredUsableAmt = t1.Item2;
            }
            else
            {
                this.CanSubscriptQty = 0;
                this.RequiredUsableAmt = 0;
            }

            // The cash-replacement total is computed for the current ARQty, with true as the last
            // argument.
            this.ApplyCashReplaceTotalAmt = ETFHelper.GetApplyCashReplaceTotalAmt(
                this.ETFSymbol, this.CNAcctID.Account as SAccountInfo, this.ARQty, true);

            var t2 = ETFHelper.GetCanRedeemUnitQty(
                this.ETFSymbol, this.CNAcctID.Account as SAccountInfo);

            // A null tuple is treated as nothing redeemable.
            if (t2 != null)
            {
                this.CanRedeemUnit = t2.Item1;
                this.CanRedeemQty = t2.Item2;
            }
            else
            {
                this.CanRedeemUnit = 0;
                this.CanRedeemQty = 0;
            }

            this.SellUsedQty = this.SPositionRecord.UsableQty;
            // Example: with ARQty 3, a unit of 100000 and CanRedeemQty 250000, the gap is 50000.
            // With CanRedeemQty 400000 the raw value is -100000, which the setter clamps to 0. A
            // new gap only reaches StrategyPriceB on the next quote update.
            this.GapQty = this.ARQty *
                this.ETFSymbol.CreationRedemptionUnit - this.CanRedeemQty;
        }

        /// <summary>
        /// 转化为委托单类
        /// </summary>
        private OrderInput GetOrderInput(OrderType ordertype, double orderprice, long orderqty)
        {
            var orderInput = new OrderInput();

            // Mode 10 is what RecordQueryCondition matches when it selects this item's records.
            orderInput.OrderMode = 10;

            var item = new OrderItem();

            item.InternalAcctId = this.CNAcctID.Account.InternalAcctId;

            item.MktOrderFlag = ' ';

            // The registration ID is chosen by the target Symbol's exchange in every case, even
            // though apply and redeem orders carry the ETF's own exchange.
            item.RegID = this.CNAcctID.Account.GetMainRegIDByExchID(Symbol.ExchID, null);

            switch (ordertype)
            {
                case OrderType.Apply:

                    // 申購
                    item.OrderTypeFlag = "0";
                    item.OrderTypeDetailFlag = "03";  //ETF申購
                    item.BSType = 'A';
                    // Apply and redeem send ARQty as the quantity, a fixed price of 1 and detail
                    // flag 03 on the ETF trade code; the caller's price and quantity are ignored.
                    item.OrderQty = this.ARQty;
                    item.ExchID = this.ETFSymbol.ExchID;
                    item.OrderPrice = 1;
                    item.StkID = this.ETFSymbol.TradeCode;

                    break;

                case OrderType.Redeem:

                    // 赎回
                    item.OrderTypeFlag = "0";
                    item.OrderTypeDetailFlag = "03";  //ETF赎回
                    item.BSType = 'R';
                    item.OrderQty = this.ARQty;
                    item.ExchID = this.ETFSymbol.ExchID;
                    item.StkID = this.ETFSymbol.TradeCode;
                    item.OrderPrice = 1;

                    break;

                case OrderType.Fill:

                    //补足篮子
                    item.OrderTypeFlag = "0";
                    item.OrderTypeDetailFlag = "00"; //非ETF申赎
                    // Fill and sell orders use the caller's price and quantity on the target
                    // symbol, with detail flag 00.
                    item.OrderQty = orderqty;
                    item.OrderPrice = orderprice;
                    item.BSType = 'B';
                    item.ExchID = this.Symbol.ExchID;
                    item.StkID = this.Symbol.TradeCode;

                    break;

                case OrderType.Sell:

                    // 卖出篮子
                    item.OrderTypeFlag = "0";
                    item.OrderTypeDetailFlag = "00"; //非ETF申赎
                    item.OrderQty = orderqty;
                    item.OrderPrice = orderprice;
                    item.BSType = 'S';
                    item.ExchID = this.Symbol.ExchID;
                    item.StkID = this.Symbol.TradeCode;

                    break;

                default:
                    // Any other type leaves the item with only the common fields set.
                    break;
            }

            orderInput.OrderList.Add(item);
            // TrySplitOrder runs after the single item is added, so any splitting applies to that
            // item.
            orderInput.TrySplitOrder();
            return orderInput;
        }

        /// <summary>
        /// 是否调用TradeCenter表态类进行委托
        /// </summary>
        private OrderResponse SentOrder(
            OrderType ordertype, double orderprice = double.MinValue, long orderqty = long.MinValue)
        {
            // For apply and redeem the MinValue defaults are passed along but are not read by
            // GetOrderInput.
            var neworderinput = GetOrderInput(ordertype, orderprice, orderqty);

            if (this.ITradeConfirmation != null)
            {
                // The result starts as Cancel, so only an explicit SentOrder from the confirmation
                // lets the order through.
                ConfirmResult confirmres = ConfirmResult.Cancel;

                // Invoke blocks until the confirmation returns, so confirmres is set before it is
                // tested.
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    confirmres = this.ITradeConfirmation.TradeConfirmation(neworderinput);
                }));

                if (confirmres != ConfirmResult.SentOrder)
                {
                    return null;
                }
            }

            // With no confirmation interface set, the order is sent directly.
            return TradeCenter.TraCenter.Order(neworderinput);
        }

        /// <summary>
        /// 行情通知
        /// </summary>
        private void SP_Update(object o, UpdateEventArgs e)
        {
            var symbol = o as SymbolBase;

            // Updates for any other symbol are ignored.
            if (symbol != this.Symbol)
            {
                return;
            }

            // The buy price is sized by GapQty and the sell price by SellOrderQty; Item1 of each
            // result is cast to double.
            this.StrategyPriceB = (double)Cubic.Trade.OrderPrice.GetStrategyPrice(
                this.Symbol, "AT", 'B', this.GapQty, 0).Item1;
            this.StrategyPriceS = (double)Cubic.Trade.OrderPrice.GetStrategyPrice(
                this.Symbol, "AT", 'S', this.SellOrderQty, 0).Item1;
        }

        /// <summary>
        /// 商品持仓变化通知
        /// </summary>
        private void SPositionRecordPositionChanged(object sender, PositionChangeArgs e)
        {
            // Changes that only reflect quotes are skipped; only real position changes trigger a
            // recount.
            if (e.IsOnlyQuotation)
            {
                return;
            }

            this.UpdateQty();
        }

        //========================================================
        // INotifyPropertyChanged
        //========================================================

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            // Setters raise this even when the value is unchanged.
            if (this.PropertyChanged != null)
            {
                // Notifications are posted asynchronously at Normal priority. Subscribers are
                // checked again inside the action because they may detach before it runs.
                CommonDispatcher.Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        if (this.PropertyChanged != null)
                        {
                            this.PropertyChanged(this, new PropertyChangedEventArgs(name));
                        }
                    }),
                    DispatcherPriority.Normal);
            }
        }

        //========================================================
        // 常量
        //========================================================

        private static readonly Cubic.Quotation.SymbolField[] SubscribeFields = new Cubic.Quotation.SymbolField[]
        {
            Cubic.Quotation.SymbolField.ClosePrice,
            Cubic.Quotation.SymbolField.TradeStatus,
            Cubic.Quotation.SymbolField.AccuredInterest,
            Cubic.Quotation.SymbolField.SellPrice1,
            Cubic.Quotation.SymbolField.BuyPrice1,
            Cubic.Quotation.SymbolField.SellQty1,
            Cubic.Quotation.SymbolField.BuyQty1,
            Cubic.Quotation.SymbolField.AskImpliedPrice,
            Cubic.Quotation.SymbolField.AskImpliedVolume,
            Cubic.Quotation.SymbolField.BidImpliedPrice,
            Cubic.Quotation.SymbolField.BidImpliedVolume,
            Cubic.Quotation.SymbolField.HistoryVolatilityRate
        };
    }
}
