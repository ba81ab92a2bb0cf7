/*
 * Models one ETF basket for subscription or redemption trading. It builds one item per ETF
 * constituent, leaving out constituents whose ReplaceFlag is '5' or '6', subscribes to quotes for
 * them, and keeps an expected amount while the basket is still being edited. Order turns the
 * checked items into a batch order sent through BatchOrderProxy, using OrderImplementation to
 * build and send the request. From then on, proxy events recompute the traded and untraded amounts
 * and which fill or withdraw actions are available. AutoFill starts a background loop that
 * withdraws and refills checked items on each tick; a timeout or StopAutoFill ends it, and
 * canfillorderlock plus IsFilling keep it apart from a manual FillOrder.
 */
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.Account.Position;
using Cubic.Connection;
using Cubic.Quotation;
using Cubic.Trade.ViewInterface;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Timeout = Cubic.Connection.Timeout;
using System;
using QUABETRO;
using Protocol;

namespace Cubic.Trade.BaseBusiness.ApplyRedeem
{
    /// <summary>
    /// Bindable basket state. The expected usage is construct, optionally ModifyData, then Order,
    /// then FillOrder, WithdrawOrder or AutoFill/StopAutoFill, and finally Dispose.
    /// </summary>
    public class ETFBasket : INotifyPropertyChanged
    {
        private long basketQty;
        private char _BSType;
        private string priceStrategy;
        private long batchSerialNo;
        private double expectedAmt;
        private double knockAmt;
        private double unKnockAmt;
        private double knockRatio;
        private DateTime? orderTime;
        /// <summary>
        /// Counted over AllBasketItems, so it includes items hidden from BasketItems when only
        /// running items are shown.
        /// </summary>
        public int SelectCount
        {
            get
            {
                return AllBasketItems.Count(x => x.IsChecked);
            }
        }

        private bool showDeleteButton = true;
        /// <summary>
        /// IsOrder hides the button once an order succeeds, and IsAllComplete shows it again when
        /// the basket finishes.
        /// </summary>
        public bool ShowDeleteButton
        {
            get
            {
                return showDeleteButton;
            }
            set
            {
                showDeleteButton = value;
                OnPropertyChanged("ShowDeleteButton");
            }
        }

        public CNAcctID CNAcctID { get; private set; }

        public string BasketName { get; private set; }

        public SymbolBase BasketSymbol { get; private set; }

        public bool IsUpdateQty { get; private set; }

        /// <summary>
        /// Start time of the current auto-fill run; TimerProc measures WithdrawTimeout from this
        /// value.
        /// </summary>
        private DateTime Now;

        /// <summary>
        /// Auto-fill limit in seconds; TimerProc multiplies it by 1000 before comparing it with
        /// elapsed milliseconds.
        /// </summary>
        private int WithdrawTimeout;

        private bool isOrder;

        private bool isFillEnable;

        private bool isWithdrawEnable;

        private bool isAutoFillEnable;

        private bool isStopAutoFillEnble;

        private bool isAutoFill;

        private bool isAllComplete;

        /// <summary>
        /// Starts as true, so BasketItems initially returns RunningItems rather than every item.
        /// </summary>
        private bool isOnlyShowRunning = true;

        public event EventHandler<ETFBasketEventArgs> BasketAllCompleteEvent;

        /// <summary>
        /// Copies the delegate to a local before the null check, so a handler removed between the
        /// check and the call cannot cause a null invocation.
        /// </summary>
        private void OnBasketAllComplete()
        {
            EventHandler<ETFBasketEventArgs> handler = BasketAllCompleteEvent;
            if (handler != null)
            {
                handler(this, new ETFBasketEventArgs(this));
            }
        }

        /// <summary>
        /// Also raises "BasketItems", because that getter picks its collection from this flag and
        /// bound views must re-read it.
        /// </summary>
        public bool IsOnlyShowRunning
        {
            get
            {
                return isOnlyShowRunning;
            }
            set
            {
                if (isOnlyShowRunning == value)
                {
                    return;
                }
                isOnlyShowRunning = value;
                OnPropertyChanged("IsOnlyShowRunning");
                OnPropertyChanged("BasketItems");
            }
        }

        public long BasketQty
        {
            get
            {
                return basketQty;
            }
            private set
            {
                basketQty = value;
                OnPropertyChanged("BasketQty");
            }
        }

        public char BSType
        {
            get
            {
                return _BSType;
            }
            private set
            {
                _BSType = value;
                OnPropertyChanged("BSType");
            }
        }

        public string PriceStrategy
        {
            get
            {
                return priceStrategy;
            }
            private set
            {
                priceStrategy = value;
                OnPropertyChanged("PriceStrategy");
            }
        }

        public long BatchSerialNo
        {
            get
            {
                return batchSerialNo;
            }
            private set
            {
                batchSerialNo = value;
                OnPropertyChanged("BatchSerialNo");
            }
        }

        public double ExpectedAmt
        {
            get
            {
                return expectedAmt;
            }
            private set
            {
                expectedAmt = value;
                OnPropertyChanged("ExpectedAmt");
            }
        }

        public double KnockAmt
        {
            get
            {
                return knockAmt;
            }
            private set
            {
                knockAmt = value;
                OnPropertyChanged("KnockAmt");
            }
        }

        public double UnKnockAmt
        {
            get
            {
                return unKnockAmt;
            }
            private set
            {
                unKnockAmt = value;
                OnPropertyChanged("UnKnockAmt");
            }
        }

        public double KnockRatio
        {
            get
            {
                return knockRatio;
            }
            private set
            {
                knockRatio = value;
                OnPropertyChanged("KnockRatio");
            }
        }

        public DateTime? OrderTime
        {
            get
            {
                return orderTime;
            }
            private set
            {
                orderTime = value;
                OnPropertyChanged("OrderTime");
            }
        }

        /// <summary>
        /// Starts at '0'; Order sets it to '1' once a basket order succeeds, and IsAllComplete sets
        /// it to '2'.
        /// </summary>
        private char status = '0';

        public char Status
        {
            get
            {
                return status;
            }
            private set
            {
                status = value;
                OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// Becomes true only in Order after at least one success. Order returns early while it is
        /// true, and UpdateExpectedAmt stops recalculating once it is set.
        /// </summary>
        public bool IsOrder
        {
            get
            {
                return isOrder;
            }
            private set
            {
                isOrder = value;
                if (value)
                {
                    ShowDeleteButton = false;
                }
                OnPropertyChanged("IsOrder");
            }
        }

        private bool allSelect = true;
        /// <summary>
        /// Setting this pushes the value into every item's IsChecked, including items not shown in
        /// BasketItems.
        /// </summary>
        public bool AllSelect
        {
            get
            {
                return allSelect;
            }
            set
            {
                allSelect = value;
                foreach (var bi in AllBasketItems)
                {
                    bi.IsChecked = AllSelect;
                }
                OnPropertyChanged("AllSelect");
            }
        }

        public bool IsFillEnable
        {
            get
            {
                return isFillEnable;
            }
            private set
            {
                isFillEnable = value;
                OnPropertyChanged("IsFillEnable");
            }
        }

        public bool IsWithdrawEnable
        {
            get
            {
                return isWithdrawEnable;
            }
            private set
            {
                isWithdrawEnable = value;
                OnPropertyChanged("IsWithdrawEnable");
            }
        }

        public bool IsAutoFillEnable
        {
            get
            {
                return isAutoFillEnable;
            }
            private set
            {
                isAutoFillEnable = value;
                OnPropertyChanged("IsAutoFillEnable");
            }
        }

        public bool IsStopAutoFillEnble
        {
            get
            {
                return isStopAutoFillEnble;
            }
            private set
            {
                isStopAutoFillEnble = value;
                OnPropertyChanged("IsStopAutoFillEnble");
            }
        }

        /// <summary>
        /// Turning auto fill on disables manual fill and withdraw and starts each item's own
        /// auto-fill mode. Turning it off ends that mode and calls RefreshInfo to restore the fill
        /// and withdraw flags, which RefreshInfo does not touch while auto fill is on.
        /// </summary>
        public bool IsAutoFill
        {
            get
            {
                return isAutoFill;
            }
            private set
            {
                isAutoFill = value;
                if (isAutoFill)
                {
                    IsAutoFillEnable = false;
                    IsStopAutoFillEnble = true;
                    IsFillEnable = false;
                    IsWithdrawEnable = false;
                    foreach (var bi in AllBasketItems)
                    {
                        bi.BeginAutoFill();
                    }
                }
                else
                {
                    IsAutoFillEnable = true;
                    IsStopAutoFillEnble = false;
                    foreach (var bi in AllBasketItems)
                    {
                        bi.EndAutoFill();
                    }
                    RefreshInfo();
                }
                OnPropertyChanged("IsAutoFill");
            }
        }

        /// <summary>
        /// 表示全部成功
        /// </summary>
        public bool IsAllComplete
        {
            get
            {
                return isAllComplete;
            }
            // The order of steps matters here: StopAutoFill sets IsAutoFill to false, and that
            // setter turns IsAutoFillEnable back on, so the next line has to disable it again
            // after the call. The event is raised last, once the basket is fully locked down.
            private set
            {
                isAllComplete = value;
                if (value)
                {
                    Status = '2';
                    ShowDeleteButton = true;
                    AllSelect = false;
                    IsFillEnable = false;
                    IsWithdrawEnable = false;
                    StopAutoFill();
                    IsAutoFillEnable = false;
                    IsStopAutoFillEnble = false;
                    OnBasketAllComplete();
                }
                OnPropertyChanged("IsAllComplete");
            }
        }

        /// <summary>
        /// Returns either the full list or the running subset, depending on IsOnlyShowRunning.
        /// </summary>
        public ObservableCollection<ETFBasketItem> BasketItems
        {
            get
            {
                if (!IsOnlyShowRunning)
                {
                    return AllBasketItems;
                }
                else
                {
                    return RunningItems;
                }
            }
        }

        public BatchOrderProxy Proxy { get; private set; }

        /// <summary>
        /// Maps each constituent symbol to its item so that quote updates and order updates can
        /// find it. Dictionary.Add throws if two constituents resolve to the same symbol.
        /// </summary>
        private readonly Dictionary<SymbolBase, ETFBasketItem> BasketStockMap = new Dictionary<SymbolBase, ETFBasketItem>();

        /// <summary>
        /// Holds every item for the basket's whole lifetime. Reordering, expected-amount sums and
        /// Dispose lock on its SyncRoot.
        /// </summary>
        internal ObservableCollection<ETFBasketItem> AllBasketItems = new RWObservableCollection<ETFBasketItem>();

        /// <summary>
        /// Filled with a copy of AllBasketItems after InitBasket. Items leave it after ordering
        /// when they have no order info or their order is complete, and it is only changed through
        /// the dispatcher.
        /// </summary>
        private ObservableCollection<ETFBasketItem> RunningItems;

        public ETFSymbol ETFSymbol { get; private set; }

        public int OrderMode { get; private set; }

        public char QtyStrategy { get; private set; }

        /// <summary>
        /// Unsignaled while auto fill runs. StopAutoFill sets it, and TimerProc's WaitOne then
        /// returns true and the loop exits.
        /// </summary>
        private ManualResetEvent autoWithdrawFillLock = new ManualResetEvent(false);
        private Thread thread;

        /// <summary>
        /// Read atomically by CallAutoFillExceptionHandler and cleared by StopAutoFill.
        /// </summary>
        private Action<Exception> AutoFillExceptionHandler;

        /// <summary>
        /// Subscription for the ETF symbol itself; InitBasket starts it asynchronously.
        /// </summary>
        private readonly SubscribeProxy BaseketSP = new SubscribeProxy(new SymbolField[] { CUSTSymbolFields.TradableIOPVRefer });

        /// <summary>
        /// Batch subscription for all constituent symbols. Both its Init and Update callbacks are
        /// routed to SP_Update.
        /// </summary>
        private readonly SubscribeProxy SymbolSP = new SubscribeProxy(new SymbolField[] { CUSTSymbolFields.SecurityTradingStatus,
            CUSTSymbolFields.TradableIOPVRefer, CUSTSymbolFields.ReplaceFlagRefer, CUSTSymbolFields.UpdateMk });

        /// <summary>
        /// Throws ETFBasketException when the account is not a CNAcctID or the ETF cannot be
        /// resolved, and rethrows if the constituent subscription fails. The basket is fully built
        /// and its items sorted before the constructor returns.
        /// </summary>
        internal ETFBasket(long internalacctid, ETFSymbol etfsymbol, char qstry, string pricestry, char bstype, long qty, int ordermode, string displayname, bool isUpdateQty = false)
        {
            CNAcctID = TradeCenter.TraCenter.GetAcctID(internalacctid) as CNAcctID;
            if (CNAcctID == null)
            {
                throw new ETFBasketException("资金帐号不存在");
            }

            IsUpdateQty = isUpdateQty;
            BasketName = displayname;
            PriceStrategy = pricestry;
            BSType = bstype;
            QtyStrategy = qstry;
            BasketQty = qty;
            OrderMode = ordermode;

            // A type pattern never matches null, so a null etfsymbol goes to the default branch
            // and throws as an unsupported type.
            switch (etfsymbol)
            {
                case ETFSymbol etf:
                    InitBasket(etf);
                    break;
                default:
                    throw new ETFBasketException("不支持的商品类型");
            }
            // Created after InitBasket so that it copies the complete constituent list.
            RunningItems = new RWObservableCollection<ETFBasketItem>(AllBasketItems);
            #region 批量订阅
            List<SymbolBase> sblist = new List<SymbolBase>();
            foreach (var item in AllBasketItems)
            {
                sblist.Add(item.Symbol);
            }
            SymbolSP.Init = SymbolSP.Update = SP_Update;
            // If the constituent subscription fails, the ETF symbol subscription is released first
            // and the original exception is then rethrown.
            try
            {
                SymbolSP.Subscribe(sblist, Timeout.Short);
            }
            catch
            {
                if (BaseketSP != null && !BaseketSP.IsDisposed)
                {
                    BaseketSP.Dispose();
                    BaseketSP = null;
                }
                throw;
            }
            #endregion
            // Items are subscribed and priced before the sums are computed, so the first expected
            // amount uses current quotes.
            UpdateExpectedAmt();
            foreach (var item in AllBasketItems)
            {
                item.RefreshPrice();
                item.RefreshState();
            }
            // OrderByDescending on a bool puts items whose check state can still change ahead of
            // locked ones, and keeps the original order within each group. The collection is
            // cleared and refilled under its SyncRoot.
            lock (((ICollection)AllBasketItems).SyncRoot)
            {
                var temp = AllBasketItems.OrderByDescending(x => x.IsCheckedChangeEnable).ToList();
                AllBasketItems.Clear();
                foreach (var item in temp)
                {
                    AllBasketItems.Add(item);
                }
            }
            // RunningItems gets the same reordering on the dispatcher thread, matching how every
            // other RunningItems change in this class is made.
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                var tempRunningItems = RunningItems.OrderByDescending(x => x.IsCheckedChangeEnable).ToList();
                RunningItems.Clear();
                foreach (var item in tempRunningItems)
                {
                    RunningItems.Add(item);
                }
                return;
            }));
        }

        /// <summary>
        /// Resolves the ETF's TargetCode to a quote symbol and throws if none is found. It then
        /// creates an item for each constituent that is kept, copying the basket's price strategy
        /// into it and registering it in both AllBasketItems and BasketStockMap.
        /// </summary>
        private void InitBasket(ETFSymbol etfsymbol)
        {
            ETFSymbol = etfsymbol;
            BasketSymbol = QuotationCenter.QuotCenter.GetSymbol(etfsymbol.TargetCode);
            if (BasketSymbol == null)
            {
                throw new ETFBasketException(string.Format("无法取得ETF商品{0}", etfsymbol.TargetCode));
            }

            BaseketSP.SubscribeAsync(BasketSymbol, null, 0);
            foreach (var c in etfsymbol.Constituents.Where(x => x.ReplaceFlag != '5' && x.ReplaceFlag != '6').ToList())
            {
                ETFBasketItem bitem = new ETFBasketItem(this, c);
                bitem.PriceStrategy = PriceStrategy;
                AllBasketItems.Add(bitem);
                BasketStockMap.Add(bitem.Symbol, bitem);
            }
        }

        /// <summary>
        /// Sending callback handed to BatchOrderProxyCreator, which calls it with the prepared
        /// OrderInput. It copies each order into the request and accumulates TotalAmt as qty ×
        /// price; for example, 100 @ 10.5 plus 200 @ 3 gives 1050 + 600 = 1650.
        /// </summary>
        private OrderANS OrderImplementation(OrderInput input, Timeout timeout)
        {
            //下单
            var req = new BasketTRDTradeOrderREQ();
            req.BasketId = ETFSymbol.ServerCode;
            req.BSType = BSType;
            req.BatchSerialNo = input.BatchSerialNo;
            req.Channel = NorraBex.Trade.Channel;
            req.Source = NorraBex.Trade.Source;
            req.OrderMode = input.OrderMode;
            req.QtyStrategy = QtyStrategy;
            req.BasketOrderDetailsGroup = new BasketTRDTradeOrderREQ.BasketOrderDetails();
            var orderCount = 0;
            // A null OrderList sends a request with no details and leaves orderCount at 0.
            if (input.OrderList != null)
                foreach (var oi in input.OrderList)
                {
                    orderCount++;
                    var item = new BasketTRDTradeOrderREQ.BasketOrderDetails.BasketOrderDetailsItem
                    {
                        BSType = oi.BSType
                        ,
                        ByPatchSerialNo = oi.ByPatchSerialNo
                        ,
                        ExchID = oi.ExchID
                        ,
                        MktOrderFlag = oi.MktOrderFlag
                        ,
                        InternalAcctId = oi.InternalAcctId
                        ,
                        OrderPrice = (double)oi.OrderPrice
                        ,
                        OrderQty = oi.OrderQty
                        ,
                        OrderTypeDetailFlag = oi.OrderTypeDetailFlag
                        ,
                        OrderTypeFlag = oi.OrderTypeFlag
                        ,
                        RegID = oi.RegID
                        ,
                        StkID = oi.StkID
                    };
                    req.BasketOrderDetailsGroup.Items.Add(item);
                    req.TotalAmt = (double)req.TotalAmt + (double)((ExDouble)oi.OrderQty * oi.OrderPrice);
                }

            //发送下单请求
            var ans = ConnectionHelper.Request<BasketTRDTradeOrderANS>(ConnectionCenter.ConnCenter, NorraBex.Service.ConstService.Trade, req, timeout);
            var result = new OrderANS();
            // When no answer arrives, an OrderANS with default values is returned.
            if (ans != null)
            {
                result.OrderANSMessage = ans;
                result.BatchSerialNo = ans.BatchSerialNo;
                result.FailCount = ans.FailCount;
                result.SuccessCount = ans.SuccessCount;
                // True only when the server's SuccessCount equals the number of details sent; a
                // partial success leaves it false.
                result.IsOrderAllSuccess = orderCount == ans.SuccessCount;

                if (ans.ErrorMessage != null)
                {
                    result.ErrCode = ans.ErrorMessage.ErrCode;
                    result.ErrMsg = ans.ErrorMessage.ErrMsg;
                }
                else
                {
                    result.ErrCode = ErrorMessages.SUCCESS;
                }

                if (ans.BasketTradeOrderDetailsGroup != null)
                {
                    foreach (var oi in (Group<BasketTRDTradeOrderANS.BasketTradeOrderDetails.BasketTradeOrderDetailsItem>)ans.BasketTradeOrderDetailsGroup)
                    {
                        OrderANSDetailItem item = new OrderANSDetailItem();
                        item.BSType = oi.BSType;
                        item.ErrCode = oi.ErrCode;
                        item.ErrMsg = oi.ErrMsg;
                        item.ExchID = oi.ExchID;
                        item.InternalAcctId = oi.InternalAcctId;
                        item.MktOrderFlag = oi.MktOrderFlag;
                        item.OrderPrice = oi.OrderPrice;
                        item.OrderQty = oi.OrderQty;
                        // An OrderTime of zero or less leaves the detail's OrderTime unset instead
                        // of converting it.
                        if (oi.OrderTime > 0)
                        {
                            item.OrderTime = DateTimeHelper.ToDateTime(oi.OrderTime);
                        }
                        item.RegID = oi.RegID;
                        item.SerialNo = oi.SerialNo;
                        item.StkID = oi.StkID;

                        result.OrderANSItems.Add(item);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Recomputes the totals on every state change. When the proxy state is '2', it unchecks
        /// and locks every item and marks the basket complete, which also stops auto fill.
        /// </summary>
        private void Proxy_StateChanged(object arg1, StateChangedEventArgs arg2)
        {
            RefreshInfo();
            if (Proxy.State == '2')
            {
                AllSelect = false;
                foreach (var item in AllBasketItems)
                {
                    item.IsCheckedChangeEnable = false;
                }
                IsAllComplete = true;
            }
        }

        /// <summary>
        /// Refreshes the totals, then removes the updated symbol's item from the running view once
        /// its order info is missing or complete. The removal is done on the dispatcher thread.
        /// </summary>
        private void Proxy_OrderItemUpdate(object o , OrderItemUpdateEventArgs arg)
        {
            RefreshInfo();
            ETFBasketItem bi = null;
            if (BasketStockMap.TryGetValue(arg.OrderItem.Symbol, out bi))
            {
                if (bi.Item == null || bi.Item.IsComplete)
                {
                    CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                    {
                        RunningItems.Remove(bi);
                    }));
                }
            }
        }

        /// <summary>
        /// Recomputes traded and untraded amounts and item statuses from the order info. Each item
        /// takes the first match among split-order failure ('3'), fillable ('5'), withdrawable
        /// ('4') and nothing pending ('1'), and a completed item is then overridden to '2'. Items
        /// without order info are skipped.
        /// </summary>
        private void RefreshInfo()
        {
            ExDouble knockAmt = 0;
            ExDouble unknockAmt = 0;
            bool isfillenable = false;
            bool iswithdrawenable = false;
            foreach (var bi in AllBasketItems)
            {
                if (bi.Item != null)
                {
                    knockAmt += bi.Item.TotalKnockAmt;
                    // Untraded value is the remaining quantity times the last price, and only for
                    // incomplete orders; for example, 1000 ordered with 400 traded at 5.0 gives
                    // 3000.
                    unknockAmt += bi.Item.IsComplete ? 0 : (bi.Item.OrigOrderQty - bi.Item.TotalKnockQty) * bi.Symbol.GetLastPrice();

                    //有下单失败项目可以补单，单独
                    if (bi.Item.SplitOrderIsFaild())
                    {
                        bi.Status = '3';
                        bi.ItemStatus = "F";
                        isfillenable = true;
                    }
                    else if (bi.Item.CanFillOrder())
                    {
                        //有可补单可撤单
                        bi.Status = '5';
                        bi.ItemStatus = "F";
                        isfillenable = true;
                    }
                    else if (bi.Item.CanWithdrawOrder(true))
                    {
                        //有可撤单
                        bi.Status = '4';
                        bi.ItemStatus = "W";
                        iswithdrawenable = true;
                    }
                    else
                    {
                        //有明细，不需要撤补单
                        bi.Status = '1';
                        bi.ItemStatus = "N";
                    }
                    if (bi.Item.IsComplete)
                    {
                        bi.Status = '2';
                    }
                }
            }
            UnKnockAmt = unknockAmt;
            KnockAmt = knockAmt;
            // A ratio of traded value to traded plus untraded value, e.g. 3000 traded and 1000
            // untraded gives 0.75. It is set to 0 when both are zero, so there is no division by
            // zero.
            KnockRatio = (UnKnockAmt + KnockAmt) == 0 ? 0 : KnockAmt / (UnKnockAmt + KnockAmt);
            // While auto fill runs or after completion, the IsAutoFill and IsAllComplete setters
            // own these flags, so they are left unchanged here.
            if (!IsAutoFill && !IsAllComplete)
            {
                IsFillEnable = isfillenable;
                IsWithdrawEnable = iswithdrawenable;
            }
        }

        /// <summary>
        /// Held for a whole TimerProc tick and for the whole of FillOrder, so a manual fill and an
        /// auto-fill pass never run at the same time.
        /// </summary>
        private readonly object canfillorderlock = new object();

        /// <summary>
        /// Set during a fill pass; FillOrder returns null straight away while it is set, and
        /// TimerProc skips the fill step.
        /// </summary>
        private bool IsFilling;

        /// <summary>
        /// Auto-fill loop running on its own thread. Reset clears any signal left by an earlier
        /// StopAutoFill, so a new run does not exit at once.
        /// </summary>
        private void TimerProc(object state)
        {
            autoWithdrawFillLock.Reset();
            while (true)
            {
                // The lock is taken before the one-second wait, so a manual FillOrder can wait up
                // to one tick for this lock.
                lock (canfillorderlock)
                {
                    try
                    {
                        try
                        {
                            // Returns true only when StopAutoFill has signaled; a plain one-second
                            // timeout continues the tick.
                            if (autoWithdrawFillLock.WaitOne(1000))
                            {
                                break;
                            }
                            var now = DateTimeHelper.Now;
                            // For example, with WithdrawTimeout = 60 the run stops on the first
                            // tick more than 60000 ms after AutoFill was called.
                            if ((now - Now).TotalMilliseconds > WithdrawTimeout * 1000)
                            {
                                //超时直接停止
                                StopAutoFill();
                                break;
                            }
                            //如果此时在下自动处理的单子（可能是勾选项改变引起的)，则此间隔不再补单
                            if (!IsFilling)
                            {
                                //先补单
                                AutoFillProcess();
                            }
                            //再撤单
                            AutoWithdrawProcess();
                        }
                        catch (Exception e)
                        {
                            //系统错误则停止这个ETF篮子的补单
                            StopAutoFill();
                            LogHelper.LogErrMsg(e);
                        }
                    }
                    finally
                    {
                        // Cleared on every tick, including ticks that throw, so a failure cannot
                        // leave FillOrder blocked by a stale flag.
                        IsFilling = false;
                    }
                }
            }
        }

        /// <summary>
        /// 自动补单的过程
        /// </summary>
        private void AutoFillProcess()
        {
            IsFilling = true;
            Proxy.BeginFillOrder();
            foreach (var bi in AllBasketItems)
            {
                if (bi.IsChecked && bi.Item != null && bi.Item.CanFillOrder() && bi.IsNeedWithdrawAndOrder())
                {
                    Proxy.AppendFillOrderItem(bi.Item, OrderPriceType.LimitOrder, bi.GetAutoFillPrice(), ' ');
                    bi.LastFillTime = DateTimeHelper.Now;
                }
            }
            Proxy.CommitFillOrder(10000);
            IsFilling = false;
        }

        /// <summary>
        /// 自动撤单过程
        /// 
        /// </summary>
        private void AutoWithdrawProcess()
        {
           var withdrawlist = GetWithdrawItems(true);

           if (withdrawlist.Count > 0)
           {
                Proxy.WithdrawOrder(withdrawlist, false);
           }
        }

        /// <summary>
        /// 找出所有勾选的可撤单的item
        /// </summary>
        /// <returns></returns>
        private List<BatchOrderProxyItemInfo> GetWithdrawItems(bool isAutoFill)
        {
            List<BatchOrderProxyItemInfo> result = new List<BatchOrderProxyItemInfo>();
            foreach (var bi in AllBasketItems)
            {
                if (bi.IsChecked)
                {
                    if(isAutoFill)
                    {
                        // In auto mode a checked item is withdrawn only if it is due for re-order
                        // and can be withdrawn. It is also skipped when the symbol is SurgedLimit on
                        // a buy basket or DeclineLimit on a sell basket.
                        if (bi.IsNeedWithdrawAndOrder() && bi.Item.CanWithdrawOrder(!isAutoFill) && !(bi.Symbol.Status == SymbolStatus.SurgedLimit && BSType == 'B') && !(bi.Symbol.Status == SymbolStatus.DeclineLimit && BSType == 'S'))
                        {
                            result.Add(bi.Item);
                        }
                    }
                    else
                    {
                        result.Add(bi.Item);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reprices the item for the updated symbol and recomputes the expected total, even when
        /// the sender is not one of the basket's symbols.
        /// </summary>
        private void SP_Update(object sender, UpdateEventArgs e)
        {
            var symbol = sender as SymbolBase;
            ETFBasketItem item = null;
            if (symbol != null && BasketStockMap.TryGetValue(symbol, out item))
            {
                item.RefreshPrice();
                // Only updates carrying ClosePrice recompute the item's cash replacement amount.
                if (e.UpdateFields.Contains(SymbolField.ClosePrice))
                {
                    item.UpdateApplyCashReplaceAmt();
                }
            }
            UpdateExpectedAmt();
        }

        /// <summary>
        /// Sums the strategy amount (Item2) of every checked item at its own OrderQty, under the
        /// collection lock. It does nothing once the basket is ordered, because Order then fixes
        /// ExpectedAmt to the submitted total.
        /// </summary>
        internal void UpdateExpectedAmt()
        {
            if (!IsOrder)
            {
                double ea = 0;
                lock (((ICollection)AllBasketItems).SyncRoot)
                {
                    foreach (var bi in AllBasketItems)
                    {
                        if (bi.IsChecked)
                        {
                            ea = ea + OrderPrice.GetStrategyPrice(bi.Symbol, bi.PriceStrategy, BSType, bi.OrderQty, 0).Item2;
                        }
                    }
                }
                ExpectedAmt = ea;
            }
        }

        /// <summary>
        /// CompareExchange with null for both the value and the comparand only performs an atomic
        /// read of the field. The handler runs on the thread pool so the fill path is not blocked,
        /// and any exception it throws is logged.
        /// </summary>
        private void CallAutoFillExceptionHandler(Exception e)
        {
            var autofillexceptionhandler = Interlocked.CompareExchange(ref AutoFillExceptionHandler, null, null);
            if (autofillexceptionhandler != null)
            {
                ThreadPool.QueueUserWorkItem(x =>
                {
                    try
                    {
                        autofillexceptionhandler(e);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogErrMsg("ETF篮子自动撤补异常处理异常 {0}", ex.ToString());
                    }
                });
            }
        }

        /// <summary>
        /// Null arguments leave the matching setting unchanged. A new quantity or quantity strategy
        /// recalculates every item's quantity and cash replacement amount, a new price strategy is
        /// copied into every item, and a new BSType on its own does not refresh the items.
        /// </summary>
        public void ModifyData(char? bstype = null, long? basketqty = null, char? qtystrategy = null, string pricestrategycode = null)
        {
            if (bstype != null)
            {
                BSType = (char)bstype;
            }
            if (basketqty != null || qtystrategy != null)
            {
                if (qtystrategy != null)
                {
                    QtyStrategy = (char)qtystrategy;
                }
                if (basketqty != null)
                {
                    BasketQty = (long)basketqty;
                }
                foreach (var bi in AllBasketItems)
                {
                    bi.RefreshQty();
                    bi.UpdateApplyCashReplaceAmt();
                }
            }
            if (pricestrategycode != null)
            {
                PriceStrategy = pricestrategycode;
                foreach (var bi in AllBasketItems)
                {
                    bi.PriceStrategy = PriceStrategy;
                }
            }
        }

        /// <summary>
        /// Returns null when the basket is already ordered or the user declines the confirmation.
        /// Otherwise it returns the proxy's first answer, which may be null. The basket switches to
        /// ordered state only when that answer reports at least one success.
        /// </summary>
        public OrderANS Order(params object[] param)
        {
            if (IsOrder)
            {
                return null;
            }
            OrderANS result = null;

            #region 构造Order Items
            var totalamt = (double)0;
            List<OrderItem> items = new List<OrderItem>();
            foreach (var bi in AllBasketItems)
            {
                // Checked items with zero quantity are left out of the order entirely.
                if (bi.IsChecked && bi.OrderQty != 0)
                {
                    OrderItem oi = new OrderItem();
                    oi.InternalAcctId = CNAcctID.Account.InternalAcctId;
                    oi.StkID = bi.Symbol.TradeCode;
                    oi.BSType = BSType;
                    oi.ExchID = bi.Symbol.ExchID;
                    // The price is taken from the item's strategy; the basket quantity is what is
                    // passed to GetStrategyPrice here.
                    oi.OrderPrice = OrderPrice.GetStrategyPrice(bi.Symbol, bi.PriceStrategy, BSType, BasketQty, 0).Item1;
                    oi.MktOrderFlag = ' ';
                    oi.OrderQty = bi.OrderQty;
                    oi.RegID = CNAcctID.Account.GetMainRegIDByExchID(bi.Symbol.ExchID, null);
                    oi.OrderTypeFlag = "0";
                    oi.OrderTypeDetailFlag = "00";
                    oi.PriceStrategy = bi.PriceStrategy;

                    totalamt = totalamt + ((ExDouble)oi.OrderQty * oi.OrderPrice);

                    items.Add(oi);
                    bi.LastFillTime = DateTimeHelper.Now;
                }
            }
            // Throws instead of sending an empty batch.
            if (items.Count == 0)
            {
                throw new Exception("没有可下单的条目");
            }
            #endregion
            // Counts passed to the confirmation: for example, 50 items with 45 orderable gives
            // tqty 50, sqty 45 and usqty 5.
            int tqty = AllBasketItems.Count;
            int sqty = items.Count;
            int usqty = tqty - sqty;
            //先尝试拆单，能拆分的就拆分
            bool issplitorder = OrderInput.TrySplitOrder(items);
            if (ARItem.IBasketTradeConfirmation != null)
            {
                bool confirmresult = false;
                // After splitting, the split count is the number of distinct original orders that
                // produced child orders.
                int splititemcount = issplitorder ? items.Where(x => x.OrigOrderItem != null).GroupBy(x => x.OrigOrderItem).Count() : 0;
                // Runs the confirmation on the dispatcher thread. The result is inverted, so true
                // here means the user declined.
                CommonDispatcher.Dispatcher.Invoke(new Action(() => confirmresult = !ARItem.IBasketTradeConfirmation.TradeConfirmation(new BasketTradeConfirmationInfo(tqty, sqty, usqty, issplitorder, splititemcount, items), param)));
                if (confirmresult)
                {
                    return null;
                }
            }

            #region 发送委托
            // The proxy calls OrderImplementation to send the first batch; FirstOrderANS holds
            // that call's answer.
            var proxy = BatchOrderProxy.BatchOrderProxyCreator(
                items, OrderMode, null, Cubic.Connection.Timeout.Long
                , OrderImplementation, FillType.Type1
                );
            #endregion

            #region 发送委托
            if (proxy != null)
            {
                result = proxy.FirstOrderANS;
                if (!proxy.IsErrorProxy && proxy.FirstOrderANS != null)
                {
                    if (proxy.FirstOrderANS.SuccessCount != null && proxy.FirstOrderANS.SuccessCount > 0)
                    {
                        this.Proxy = proxy;
                        this.OnPropertyChanged("Proxy");

                        BatchSerialNo = proxy.FirstOrderANS.BatchSerialNo;
                        IsAutoFillEnable = true;
                        IsOrder = true;
                        ExpectedAmt = totalamt;
                        var ans = proxy.FirstOrderANS.OrderANSMessage as BasketTRDTradeOrderANS;
                        if (ans != null)
                        {
                            OrderTime = DateTimeHelper.ToDateTime(ans.OrderTime);
                            Status = '1';
                        }
                    }
                }
            }
            // After success it subscribes to proxy events and links each item to its order info by
            // symbol. It locks unchecked items, removes running items without order info, then
            // checks for completion straight away in case every order already finished.
            if (IsOrder)
            {
                Proxy.StateChanged += Proxy_StateChanged;
                Proxy.OrderItemUpdate += Proxy_OrderItemUpdate;


                foreach (var item in AllBasketItems)
                {
                    item.Item = Proxy.OrderItemInfos.FirstOrDefault(x => x.Symbol == item.Symbol);

                    //对没有勾选的明细关闭其改变显示
                    if(!item.IsChecked)
                    {
                        item.IsCheckedChangeEnable = false;
                    }
                }

                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {//将没有没有明细的都移除
                    var runitems = RunningItems.Where(x => x.Item == null).ToList();
                    if (runitems != null)
                    {
                        foreach (var item in runitems)
                        {
                            RunningItems.Remove(item);
                        }
                    }
                }));

                                RefreshInfo();
                if (Proxy.State == '2')
                {
                    AllSelect = false;
                    foreach (var item in AllBasketItems)
                    {
                        item.IsCheckedChangeEnable = false;
                    }
                    IsAllComplete = true;
                }

            }
            if (result != null)
            {
                return result;
            }

            #endregion
            return null;
        }

        /// <summary>
        /// Withdraws every checked item through Proxy with the flag set to true, and returns null
        /// when nothing is checked. Proxy is only set after a successful Order.
        /// </summary>
        public OrderResponse WithdrawOrder()
        {
            List<BatchOrderProxyItemInfo> itemlist = new List<BatchOrderProxyItemInfo>();
            foreach (var bi in AllBasketItems)
            {
                if (bi.IsChecked)
                {
                    itemlist.Add(bi.Item);
                }
            }
            if (itemlist.Count > 0)
            {
                return Proxy.WithdrawOrder(itemlist, true);
            }
            return null;
        }

        /// <summary>
        /// Manual fill. It returns null while a fill is running or when the user declines, and
        /// returns the commit result otherwise. Failures are logged and passed to the auto-fill
        /// exception handler, and null is then returned.
        /// </summary>
        public OrderANS FillOrder()
        {
            if (IsFilling)
            {
                return null;
            }
            lock (canfillorderlock)
            {
                OrderANS result = null;
                try
                {
                    // The fill price strategy comes from the shared auto settings for the basket's
                    // side, not from each item's own strategy.
                    var price = BSType == 'B' ? ARItem.AutoSet.BuypriceStrategy : ARItem.AutoSet.SellpriceStrategy;

                    #region 构造Order Items
                    // This list only feeds the confirmation dialog. The actual fill below is built
                    // with AppendFillOrderItem, which prices each item from its DiffQty.
                    List<OrderItem> items = new List<OrderItem>();
                    foreach (var bi in AllBasketItems)
                    {
                        if (bi.IsChecked && bi.Item != null && bi.Item.CanFillOrder())
                        {
                            long qty = 0;
                            if (BSType == 'B')
                            {
                                // Buy quantities are rounded up from the item's remaining DiffQty.
                                // Sell quantities are adjusted against the usable position and the
                                // symbol's lot limit.
                                qty = OrderQtyHelper.RoundBuyQty(bi.Item.DiffQty, bi.Symbol, QtyType.Ceiling, null);
                            }
                            else
                            {
                                qty = OrderQtyHelper.AdjustSellOrderQty(bi.OrderQty, bi.SPosition.UsableQty, bi.Symbol.LowBuyQtyLimit);
                            }
                            OrderItem oi = new OrderItem();
                            oi.InternalAcctId = CNAcctID.Account.InternalAcctId;
                            oi.StkID = bi.Symbol.TradeCode;
                            oi.BSType = BSType;
                            oi.ExchID = bi.Symbol.ExchID;
                            oi.OrderPrice = OrderPrice.GetStrategyPrice(bi.Symbol, price, BSType, BasketQty, 0).Item1;
                            oi.MktOrderFlag = ' ';
                            oi.OrderQty = qty;
                            oi.RegID = CNAcctID.Account.GetMainRegIDByExchID(bi.Symbol.ExchID, null);
                            oi.OrderTypeFlag = "0";
                            oi.OrderTypeDetailFlag = "00";
                            oi.PriceStrategy = price;

                            items.Add(oi);
                        }
                    }
                    #endregion
                    if (ARItem.IBasketTradeConfirmation != null)
                    {
                        bool confirmresult = false;
                        CommonDispatcher.Dispatcher.Invoke(new Action(() => confirmresult = !ARItem.IBasketTradeConfirmation.TradeConfirmation(new BasketTradeConfirmationInfo(AllBasketItems.Count, items.Count, AllBasketItems.Count - items.Count, false, 0, items), null, true, false)));
                        if (confirmresult)
                        {
                            return null;
                        }
                    }
                    IsFilling = true;

                    #region 开始补单，结束后会引发合并
                    Proxy.BeginFillOrder();
                    List<ETFBasketItem> ftlist = new List<ETFBasketItem>();

                    foreach (var bi in AllBasketItems)
                    {
                        if (bi.IsChecked && bi.Item != null && bi.Item.CanFillOrder())
                        {
                            bi.LastFillTime = DateTimeHelper.Now;
                            ftlist.Add(bi);
                            Proxy.AppendFillOrderItem(bi.Item, OrderPriceType.LimitOrder,
                                OrderPrice.GetStrategyPrice(bi.Symbol, BSType == 'B' ? ARItem.AutoSet.BuypriceStrategy : ARItem.AutoSet.SellpriceStrategy, BSType, bi.Item.DiffQty, 0).Item1, ' ');
                        }
                    }
                    result = Proxy.CommitFillOrder(10000);
                    // Response items are matched to ftlist by index, and only when the counts
                    // agree. Each item whose response is not SUCCESS is marked '3'.
                    if (result != null && !result.IsOrderAllSuccess && ftlist.Count == result.OrderANSItems.Count)
                    {
                        for (int i = 0; i < ftlist.Count; i++)
                        {
                            if (result.OrderANSItems[i].ErrCode != ErrorMessages.SUCCESS)
                            {
                                ftlist[i].Status = '3';
                            }
                        }
                    }
                    #endregion
                }
                catch (Exception e)
                {
                    LogHelper.LogErrMsg($"ETF篮子补单发生错误{e}");
                    CallAutoFillExceptionHandler(e);

                }
                finally
                {
                    IsFilling = false;
                }
                return result;
            }
        }

        /// <summary>
        /// Does nothing unless auto fill is enabled, which Order turns on after a successful
        /// submission. It records the start time and timeout, switches item auto fill on, runs one
        /// withdraw pass straight away, and then starts TimerProc on a new thread.
        /// </summary>
        public void AutoFill(int timeout, Action<Exception> autoFillExceptionHandler)
        {
            if (!IsAutoFillEnable)
            {
                return;
            }
            Now = DateTimeHelper.Now;
            WithdrawTimeout = timeout;
            IsAutoFill = true;

            //先走一遍撤单流程
            var withdrawlist = GetWithdrawItems(true);

            if (withdrawlist.Count > 0)
            {
                Proxy.WithdrawOrder(withdrawlist, false);
            }
            thread = new Thread(TimerProc);
            thread.Start();
        }

        /// <summary>
        /// Can be called from TimerProc itself, including while it holds the lock. Setting the
        /// event makes the loop exit at its next WaitOne.
        /// </summary>
        public void StopAutoFill()
        {
            AutoFillExceptionHandler = null;
            IsAutoFill = false;
            autoWithdrawFillLock.Set();
        }

        /// <summary>
        /// Stops auto fill first so that the loop ends, then releases both subscriptions, the proxy
        /// if an order was placed, and every item under the collection lock.
        /// </summary>
        public void Dispose()
        {
            StopAutoFill();
            if (!BaseketSP.IsDisposed)
            {
                BaseketSP.Dispose();
            }
            if (!SymbolSP.IsDisposed)
            {
                SymbolSP.Dispose();
            }
            if (Proxy != null)
            {
                Proxy.Dispose();
            }

            lock (((ICollection)AllBasketItems).SyncRoot)
            {
                foreach (var i in AllBasketItems)
                {
                    i.Dispose();
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event synchronously on the dispatcher thread. The handler is checked again
        /// there because subscribers may have detached before the dispatched call runs.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(name));
                    }
                }));
            }
        }
    }
}
