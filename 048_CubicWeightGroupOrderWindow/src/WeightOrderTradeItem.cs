/*
 * Tracks one weighted group (basket) order and drives its trading after submission. A batch order
 * proxy is either created by SendOrder or reloaded from a batch serial number. Initiate mirrors
 * the proxy's items into detail rows. From then on, every proxy StateChanged or OrderItemUpdate
 * event recomputes row status, button availability and the buy/sell completion ratios. Users can
 * withdraw or fill selected rows by hand, or start a background loop that repeatedly withdraws
 * stale rows and refills them until everything completes, the loop is stopped, or its time limit
 * passes. The master row list and the ManualResetEvent are the state shared between the UI thread,
 * the proxy callbacks and that loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Cubic.Trade;
using Cubic.Business;
using Cubic.Quotation;
using Cubic.Account;
using Cubic.Account.Position;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;
using Cubic.Wizard;
using Cubic.Trade.ViewInterface;
using System.Threading;

namespace Cubic.WeightGroupOrderWindow
{
    /// <summary>
    /// Dispose releases each detail row and detaches this item from its proxy's events before
    /// disposing the proxy.
    /// </summary>
    public class WeightOrderTradeItem : NotifyObjectBase, IControlTemplateItem, IDisposable
    {
        /// <summary>
        /// Start time of the current auto withdraw-fill run; the loop compares the elapsed time
        /// since this value against its timeout.
        /// </summary>
        private DateTime Now;
        /// <summary>
        /// Backing fields for the four button flags, recomputed by UpdateStatus, the
        /// Set...ButtonStatus helpers and the IsAutoFill / IsAutoWithdrawFill setters.
        /// </summary>
        private bool fillEnalbe;
        private bool withdrawEnable;
        private bool autoWithdrawFillEnable;
        private bool stopAutoWithdrawFillEnable;
        private bool isSelectedAll;
        private bool isCompleted;
        private double buyCompleteRate; //买入成交金额占比
        private double sellCompleteRate; //卖出成交金额占比
        private bool isShowUnknocked; //是否显示未成交的项，默认是false
        /// <summary>
        /// Collection exposed for display: either the master list itself or a filtered copy of it,
        /// depending on IsShowUnknocked.
        /// </summary>
        private ObservableCollection<WeightOrderTradeDetail> _weightOrderTradeDetails; //显示的项
        private bool isAutoFill; //自动补单进行中
        private bool isAutoWithdrawFill; //自动撤补单进行中
        /// <summary>
        /// Master list with one row per non-null proxy item. Status, rates, withdraw and fill all
        /// work on this list, never on the displayed one.
        /// </summary>
        private ObservableCollection<WeightOrderTradeDetail> weightOrderTradeDetails = new ObservableCollection<WeightOrderTradeDetail>();
        private DateTime orderTime;
        /// <summary>
        /// Per instance stop signal: Set from this item (completion or stop) ends this item's auto
        /// loop, and a new loop of this item Resets it.
        /// </summary>
        private ManualResetEvent autoWithdrawFillLock = new ManualResetEvent(false);

        /// <summary>
        /// 普通批量委托构造
        /// </summary>
        public WeightOrderTradeItem(string itemName, string groupName, string accountId, Tuple<char, string, string> strategy,
            double calAmount, double amountRate, List<OrderItem> orderItems)
        {
            // Builds an item that is not yet sent: BatchOrderProxy stays null until SendOrder
            // creates it, and no rows exist until then.
            this.GroupName = groupName;
            this.ItemName = itemName;
            this.OrderItems = orderItems;
            this.OrderTime = DateTimeHelper.Now;
            this.AccountID = accountId;
            this.Strategy = strategy;
            this.CalAmount = calAmount;
            this.AmountRate = amountRate;
            // Display starts as the master instance itself, so rows added later by Initiate appear
            // without reassigning the property.
            this.WeightOrderTradeDetails = weightOrderTradeDetails;
            // The field is already false, so the setter sees no change and runs no filter.
            this.IsShowUnknocked = false;
        }

        /// <summary>
        /// Sent as BasketId in every group request; the reload constructor leaves it unset.
        /// </summary>
        private string GroupName
        {
            get;
            set;
        }

        /// <summary>
        /// Set only by the reload constructor from its batchSerialNo argument.
        /// </summary>
        private long BatchSerialNo//批委托的流水号，batchOrderProxy返回值
        {
            get;
            set;
        }

        /// <summary>
        /// Reload constructor: rebuilds an already submitted batch from its serial number instead
        /// of sending new orders.
        /// </summary>
        public WeightOrderTradeItem(string acctId, string itemName, long batchSerialNo, double calAmount, double amountRate,
            Tuple<char, string, string> strategy, DateTime orderTime)
        {
            WeightOrderTradeDetails = weightOrderTradeDetails;
            this.AccountID = acctId;
            this.ItemName = itemName;
            this.BatchSerialNo = batchSerialNo;
            this.CalAmount = calAmount;
            this.AmountRate = amountRate;
            this.Strategy = strategy;
            this.OrderTime = orderTime;
            this.IsShowUnknocked = false;

            //查询委托信息
            this.BatchOrderProxy = new BatchOrderProxyMgr();
            // Handlers are attached before ReloadInit. Initiate runs after it because it reads the
            // proxy's OrderItemInfos to build the rows.
            this.BatchOrderProxy.OrderItemUpdate += new EventHandler<OrderItemUpdateEventArgs>(BatchOrderProxy_OrderItemUpdate);
            this.BatchOrderProxy.StateChanged += new EventHandler<StateChangedEventArgs>(BatchOrderProxy_StateChanged);
            // Passes OrderImplementation, the method that turns an OrderInput into a group trade
            // request, as the proxy's order delegate.
            this.BatchOrderProxy.ReloadInit(batchSerialNo, this.OrderImplementation);
            this.Initiate();
        }

        private BatchOrderProxyMgr BatchOrderProxy
        {
            get;
            set;
        }

        /// <summary>
        /// Sends the real orders. It throws if the proxy reports an error, if no first answer
        /// arrives, or if the answer is not a GroupTRDTradeOrderANS. On success the rows are built
        /// by Initiate.
        /// </summary>
        public void SendOrder(WindowBase window)//发送真实委托
        {
            this.BatchOrderProxy = new BatchOrderProxyMgr(this.OrderItems, 16, Connection.Timeout.Long,
                       new WeightOrderConfirm(window, false), this.OrderImplementation);

            // The check comes before subscribing, so a failed proxy gets no handlers, though the
            // property still references it.
            if (this.BatchOrderProxy.IsErrorProxy)
            {
                throw new Exception(this.BatchOrderProxy.ErrorMsg);
            }

            this.BatchOrderProxy.OrderItemUpdate += new EventHandler<OrderItemUpdateEventArgs>(BatchOrderProxy_OrderItemUpdate);
            this.BatchOrderProxy.StateChanged += new EventHandler<StateChangedEventArgs>(BatchOrderProxy_StateChanged);
            if (this.BatchOrderProxy.FirstOrderANS == null || this.BatchOrderProxy.FirstOrderANS.OrderANSMessage == null)
            {
                throw new Exception("没有收到委托应答!");
            }
            var ans = BatchOrderProxy.FirstOrderANS.OrderANSMessage as Protocol.GroupTRDTradeOrderANS;
            if (ans == null)
            {
                throw new Exception("应答消息异常!");
            }
            // The server's order time replaces the local time set in the first constructor.
            this.OrderTime = DateTimeHelper.ToDateTime((long)ans.OrderTime);

            this.Initiate();
        }

        /// <summary>
        /// Copies the price strategies and tick offsets from config; GetPrice later adds or
        /// subtracts the offsets. Each call appends a row, selected by default, for every non-null
        /// proxy item, then computes status and rates once.
        /// </summary>
        private void Initiate()
        {
            this.BuyStrategy = WeightOrderManager.config.BuyPriceStrategy;
            this.SellStrategy = WeightOrderManager.config.SellPriceStrategy;
            this.BuyWithUnit = WeightOrderManager.config.BuyWithUnit;
            this.SellWithUnit = WeightOrderManager.config.SellWithUnit;
            foreach (BatchOrderProxyItemInfo item in this.BatchOrderProxy.OrderItemInfos)
            {
                if (item != null)
                {
                    weightOrderTradeDetails.Add(new WeightOrderTradeDetail(item.Symbol)
                    {
                        BatchOrderProxyItemInfo = item,
                        IsSelected = true,
                    });
                }
            }
            OnExecuteStateChanged();
        }

        /// <summary>
        /// Both proxy events funnel into the same recompute of status and rates.
        /// </summary>
        private void BatchOrderProxy_StateChanged(object sender, StateChangedEventArgs e)
        {
            OnExecuteStateChanged();
        }

        private void BatchOrderProxy_OrderItemUpdate(object sender, OrderItemUpdateEventArgs e)
        {
            OnExecuteStateChanged();
        }

        /// <summary>
        /// Status runs before rates; both walk the master list.
        /// </summary>
        private void OnExecuteStateChanged()
        {
            UpdateStatus();
            UpdateCompletedRate();
        }

        /// <summary>
        /// Classifies each row in priority order: failed split (Status '3', "F"), fillable ('5',
        /// "F"), withdrawable ('4', "W"), otherwise ('1', "N"). Then it derives the item-wide
        /// completion and button flags.
        /// </summary>
        private void UpdateStatus()
        {
            foreach (var item in weightOrderTradeDetails)
            {
                if (item.BatchOrderProxyItemInfo.SplitOrderIsFaild())
                {
                    item.Status = '3';
                    item.ItemStatus = "F";
                }
                else if (item.BatchOrderProxyItemInfo != null && item.BatchOrderProxyItemInfo.CanFillOrder())
                {
                    item.Status = '5';
                    item.ItemStatus = "F";
                }
                else if (item.BatchOrderProxyItemInfo != null && item.BatchOrderProxyItemInfo.CanWithdrawOrder(true))
                {
                    item.Status = '4';
                    item.ItemStatus = "W";
                }
                else
                {
                    item.Status = '1';
                    item.ItemStatus = "N";
                }
                // Completion overrides the earlier branches: a row that is complete ends with
                // Status '2' and is deselected and locked, whatever its fill or withdraw state.
                if (item.BatchOrderProxyItemInfo.IsComplete)
                {
                    item.IsSelected = false;
                    item.IsEnableSelected = false;
                    item.Status = '2';
                }
            }
            // True when no row is incomplete; an empty master list therefore counts as completed.
            IsCompleted = weightOrderTradeDetails.Any(x => !x.BatchOrderProxyItemInfo.IsComplete) == false;
            if (IsCompleted)
            {
                IsAutoWithdrawFill = false;
                FillEnable = false;
                WithdrawEnable = false;
                AutoWithdrawFillEnable = false;
                StopAutoWithdrawFillEnable = false;
                // Signals the auto withdraw-fill loop, whose WaitOne then returns true and ends
                // the loop.
                autoWithdrawFillLock.Set();
            }
            else
            {
                // While the auto loop runs, only the stop button stays available.
                if (IsAutoWithdrawFill)
                {
                    FillEnable = false;
                    WithdrawEnable = false;
                    AutoWithdrawFillEnable = false;
                    StopAutoWithdrawFillEnable = true;
                }
                else
                {
                    FillEnable = this.weightOrderTradeDetails.Any(x => x.BatchOrderProxyItemInfo != null && x.BatchOrderProxyItemInfo.CanFillOrder());
                    WithdrawEnable = this.weightOrderTradeDetails.Any(x => x.BatchOrderProxyItemInfo != null && x.BatchOrderProxyItemInfo.CanWithdrawOrder(true));
                    AutoWithdrawFillEnable = true;
                    stopAutoWithdrawFillEnable = !AutoWithdrawFillEnable;
                }
            }
        }

        /// <summary>
        /// Per side, adds the traded amount to an estimate for the untraded quantity: remaining qty
        /// times GetPrice. The rate is traded divided by that total. Example: buy traded 6000,
        /// remaining 200 shares priced at 20 gives 4000, so the rate is 6000 / 10000 = 0.6.
        /// </summary>
        private void UpdateCompletedRate()
        {
            double buyKnockAmt = 0;
            double sellKnockAmt = 0;
            double unBuyKnockAmt = 0;
            double unSellKnockAmt = 0;
            foreach (var item in weightOrderTradeDetails)
            {
                // Any BSType other than 'B' is summed as a sell here, while the rate block below
                // looks for 'S' explicitly.
                if (item.BatchOrderProxyItemInfo.BSType == 'B')
                {
                    buyKnockAmt += item.BatchOrderProxyItemInfo.TotalKnockAmt;
                    if (!item.BatchOrderProxyItemInfo.IsComplete)
                    {
                        // The quantity is OrigOrderQty minus TotalKnockQty, while UnKnockQty is
                        // only the quantity handed to the price strategy lookup.
                        unBuyKnockAmt += (item.BatchOrderProxyItemInfo.OrigOrderQty - item.BatchOrderProxyItemInfo.TotalKnockQty)
                            * GetPrice(item.BatchOrderProxyItemInfo.Symbol, item.BatchOrderProxyItemInfo.BSType, item.BatchOrderProxyItemInfo.UnKnockQty);
                    }
                }
                else
                {
                    sellKnockAmt += item.BatchOrderProxyItemInfo.TotalKnockAmt;
                    if (!item.BatchOrderProxyItemInfo.IsComplete)
                    {
                        unSellKnockAmt += (item.BatchOrderProxyItemInfo.OrigOrderQty - item.BatchOrderProxyItemInfo.TotalKnockQty)
                            * GetPrice(item.BatchOrderProxyItemInfo.Symbol, item.BatchOrderProxyItemInfo.BSType, item.BatchOrderProxyItemInfo.UnKnockQty);
                    }
                }
            }

            //更新成交比利
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                // The sums are computed on the calling thread. Only the property assignments, and
                // so their change notifications, run on the dispatcher thread.
                if (weightOrderTradeDetails.Any(x => x.BatchOrderProxyItemInfo.BSType == 'B'))
                {
                    var buyAmt = buyKnockAmt + unBuyKnockAmt;
                    if (weightOrderTradeDetails.Any(x => x.BatchOrderProxyItemInfo.BSType == 'B'
                        && !x.BatchOrderProxyItemInfo.IsComplete))
                    {
                        // The zero guard keeps the rate at 0 instead of dividing by zero, for
                        // example when every price comes back 0 and nothing has traded.
                        BuyCompleteRate = Functions.Equal(buyAmt, 0) ? 0 : buyKnockAmt / buyAmt;//已完成的买入金额/所有买入金额
                    }
                    else
                    {
                        // When every buy row is complete the rate is exactly 1, regardless of the
                        // amounts.
                        BuyCompleteRate = 1;
                    }
                }
                else
                {
                    // No buy rows at all shows 0, not 1.
                    BuyCompleteRate = 0;
                }
                if (weightOrderTradeDetails.Any(x => x.BatchOrderProxyItemInfo.BSType == 'S'))
                {
                    var sellAmt = sellKnockAmt + unSellKnockAmt;
                    if (weightOrderTradeDetails.Any(x => x.BatchOrderProxyItemInfo.BSType == 'S'
                        && !x.BatchOrderProxyItemInfo.IsComplete))
                    {
                        SellCompleteRate = Functions.Equal(sellAmt, 0) ? 0 : sellKnockAmt / sellAmt;//已完成的卖出金额/所有卖出金额
                    }
                    else
                    {
                        SellCompleteRate = 1;
                    }
                }
                else
                {
                    SellCompleteRate = 0;
                }
            }));
        }

        /// <summary>
        /// Like the other flags here, the setter raises PropertyChanged only when the value
        /// actually changes.
        /// </summary>
        public bool FillEnable//补单是否可用
        {
            get
            {
                return fillEnalbe;
            }
            set
            {
                if (fillEnalbe != value)
                {
                    fillEnalbe = value;
                    OnPropertyChanged("FillEnable");
                }
            }
        }

        public bool WithdrawEnable//撤单是否可用
        {
            get
            {
                return withdrawEnable;
            }
            set
            {
                if (withdrawEnable != value)
                {
                    withdrawEnable = value;
                    OnPropertyChanged("WithdrawEnable");
                }
            }
        }

        public bool AutoWithdrawFillEnable//自动撤补是否可用
        {
            get
            {
                return autoWithdrawFillEnable;
            }
            set
            {
                if (autoWithdrawFillEnable != value)
                {
                    autoWithdrawFillEnable = value;
                    OnPropertyChanged("AutoWithdrawFillEnable");
                }
            }
        }

        public bool StopAutoWithdrawFillEnable//停止自动撤补是否可用
        {
            get
            {
                return stopAutoWithdrawFillEnable;
            }
            set
            {
                if (stopAutoWithdrawFillEnable != value)
                {
                    stopAutoWithdrawFillEnable = value;
                    OnPropertyChanged("StopAutoWithdrawFillEnable");
                }
            }
        }

        /// <summary>
        /// Only checking propagates: setting true selects every row, completed ones included.
        /// Setting false leaves each row's selection as it is.
        /// </summary>
        public bool IsSelectedAll
        {
            get
            {
                return isSelectedAll;
            }
            set
            {
                if (isSelectedAll != value)
                {
                    isSelectedAll = value;
                    OnPropertyChanged("IsSelectedAll");
                    this.OnIsSelectedAllChanged();
                }
            }
        }

        private void OnIsSelectedAllChanged()
        {
            if (isSelectedAll)
            {
                foreach (var item in this.weightOrderTradeDetails)
                {
                    item.IsSelected = true;
                }
            }
        }

        public bool IsCompleted
        {
            get
            {
                return isCompleted;
            }
            set
            {
                if (isCompleted != value)
                {
                    isCompleted = value;
                    OnPropertyChanged("IsCompleted");
                }
            }
        }

        public double BuyCompleteRate//买入成交金额占比
        {
            get
            {
                return buyCompleteRate;
            }
            set
            {
                if (buyCompleteRate != value)
                {
                    buyCompleteRate = value;
                    OnPropertyChanged("BuyCompleteRate");
                }
            }
        }

        public double SellCompleteRate//卖出成交金额占比
        {
            get
            {
                return sellCompleteRate;
            }
            set
            {
                if (sellCompleteRate != value)
                {
                    sellCompleteRate = value;
                    OnPropertyChanged("SellCompleteRate");
                }
            }
        }

        /// <summary>
        /// Toggling rebuilds the displayed collection through OnIsShowUnknockedChanged.
        /// </summary>
        public bool IsShowUnknocked//是否显示未成交的项，默认是false
        {
            get
            {
                return isShowUnknocked;
            }
            set
            {
                if (isShowUnknocked != value)
                {
                    isShowUnknocked = value;
                    OnPropertyChanged("IsShowUnknocked");
                    this.OnIsShowUnknockedChanged();
                }
            }
        }

        //显示的项
        private void OnIsShowUnknockedChanged()
        {
            // The filtered view is a snapshot copy. Rows that complete later stay visible, and the
            // copy is not updated, until the flag is toggled again. Turning the flag off shows the
            // master list again.
            if (IsShowUnknocked)
            {
                WeightOrderTradeDetails = new ObservableCollection<WeightOrderTradeDetail>(weightOrderTradeDetails.Where(x => !x.BatchOrderProxyItemInfo.IsComplete));
            }
            else
            {
                WeightOrderTradeDetails = weightOrderTradeDetails;
            }
        }

        /// <summary>
        /// Button states are recomputed on every assignment, even when the value is unchanged. A
        /// running auto withdraw-fill takes precedence over the plain fill state.
        /// </summary>
        public bool IsAutoFill//自动补单进行中
        {
            get
            {
                return isAutoFill;
            }
            set
            {
                if (isAutoFill != value)
                {
                    isAutoFill = value;
                    OnPropertyChanged("IsAutoFill");
                }
                // Inside the auto loop FillOrder sets this flag, and this branch keeps the stop
                // button enabled instead of disabling everything.
                if (isAutoWithdrawFill)
                {
                    SetAutoWithdrawFillButtonStatus();
                }
                else
                {
                    if (isAutoFill)
                    {
                        this.SetAllButtonUnable();
                    }
                    else
                    {
                        this.SetNormalButtonStatus();
                    }
                }
            }
        }

        /// <summary>
        /// Same rules as the non-auto branch of UpdateStatus: fill and withdraw are enabled only if
        /// some row allows them, auto is enabled, and stop is disabled.
        /// </summary>
        private void SetNormalButtonStatus()
        {
            FillEnable = this.weightOrderTradeDetails.Any(x => x.BatchOrderProxyItemInfo != null
                                                                   && x.BatchOrderProxyItemInfo.CanFillOrder());
            WithdrawEnable = this.weightOrderTradeDetails.Any(x => x.BatchOrderProxyItemInfo != null
                                                                   && x.BatchOrderProxyItemInfo.CanWithdrawOrder(true));
            AutoWithdrawFillEnable = true;
            StopAutoWithdrawFillEnable = !AutoWithdrawFillEnable;
        }

        /// <summary>
        /// Used while a manual fill is in progress, so no other action can start.
        /// </summary>
        private void SetAllButtonUnable()
        {
            WithdrawEnable = false;
            FillEnable = false;
            AutoWithdrawFillEnable = false;
            StopAutoWithdrawFillEnable = false;
        }

        /// <summary>
        /// Only the stop button is active while the auto loop runs.
        /// </summary>
        private void SetAutoWithdrawFillButtonStatus()
        {
            WithdrawEnable = false;
            FillEnable = false;
            AutoWithdrawFillEnable = false;
            StopAutoWithdrawFillEnable = true;
        }
        /// <summary>
        /// Assigned from the background loop thread as well as the UI. Every assignment reapplies
        /// the matching button set.
        /// </summary>
        public bool IsAutoWithdrawFill//自动撤补单进行中
        {
            get
            {
                return isAutoWithdrawFill;
            }
            set
            {
                if (isAutoWithdrawFill != value)
                {
                    isAutoWithdrawFill = value;
                    OnPropertyChanged("IsAutoWithdrawFill");
                }
                if (isAutoWithdrawFill)
                {
                    SetAutoWithdrawFillButtonStatus();
                }
                else
                {
                    SetNormalButtonStatus();
                }
            }
        }

        /// <summary>
        /// Unsubscribing with new delegate instances works because delegate equality compares
        /// target and method.
        /// </summary>
        public void Dispose()
        {
            foreach (var item in weightOrderTradeDetails)
            {
                item.Dispose();
            }
            if (this.BatchOrderProxy != null)
            {
                this.BatchOrderProxy.OrderItemUpdate -= new EventHandler<OrderItemUpdateEventArgs>(BatchOrderProxy_OrderItemUpdate);
                this.BatchOrderProxy.StateChanged -= new EventHandler<StateChangedEventArgs>(BatchOrderProxy_StateChanged);
                this.BatchOrderProxy.Dispose();
            }
        }

        public string AccountID
        {
            get;
            set;
        }

        public string ItemName
        {
            get;
            set;
        }

        public List<OrderItem> OrderItems
        {
            get;
            set;
        }

        public Tuple<char, string, string> Strategy
        {
            get;
            set;
        }

        public double CalAmount
        {
            get;
            set;
        }

        public double AmountRate
        {
            get;
            set;
        }

        public string BuyStrategy
        {
            get;
            set;
        }

        public string SellStrategy
        {
            get;
            set;
        }

        public int BuyWithUnit
        {
            get;
            set;
        }

        public int SellWithUnit
        {
            get;
            set;
        }

        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the same instance is set again, so
        /// the view rebinds each time.
        /// </summary>
        public ObservableCollection<WeightOrderTradeDetail> WeightOrderTradeDetails
        {
            get
            {
                return _weightOrderTradeDetails;
            }
            set
            {
                _weightOrderTradeDetails = value;
                OnPropertyChanged("WeightOrderTradeDetails");
            }
        }

        public DateTime OrderTime
        {
            get
            {
                return orderTime;
            }
            set
            {
                if (orderTime != value)
                {
                    orderTime = value;
                    OnPropertyChanged("OrderTime");
                }
            }
        }

        /// <summary>
        /// Builds a GroupTRDTradeOrderREQ from the input and this item's strategy, rate, amount and
        /// basket. It sends the request to the trade service and maps the answer into an OrderANS.
        /// A null answer yields an OrderANS with only default values.
        /// </summary>
        internal OrderANS OrderImplementation(OrderInput input, Connection.Timeout timeout)
        {
            Protocol.GroupTRDTradeOrderREQ groupRequest = new Protocol.GroupTRDTradeOrderREQ();
            // Only the first element of the Strategy tuple is sent.
            groupRequest.QtyStrategy = this.Strategy.Item1;
            groupRequest.OrderMode = input.OrderMode;
            groupRequest.BasketId = this.GroupName;
            groupRequest.BatchSerialNo = input.BatchSerialNo;
            groupRequest.Channel = NorraBex.Trade.Channel;
            groupRequest.Source = NorraBex.Trade.Source;
            groupRequest.OrderMode = input.OrderMode;
            groupRequest.rate = this.AmountRate;
            groupRequest.TotalAmt = this.CalAmount;
            groupRequest.GroupOrderDetailsGroup = new Protocol.GroupTRDTradeOrderREQ.GroupOrderDetails();
            int orderRealCount = 0;
            if (input.OrderList != null)
            {
                foreach (OrderItem item in input.OrderList)
                {
                    // Zero-quantity orders are neither sent nor counted in orderRealCount.
                    if (item.OrderQty == 0)
                    {
                        continue;
                    }
                    orderRealCount++;
                    var detailItem = new Protocol.GroupTRDTradeOrderREQ.GroupOrderDetails.GroupOrderDetailsItem()
                    {
                        BSType = item.BSType,
                        ByPatchSerialNo = item.ByPatchSerialNo,
                        CompactId = item.CompactId,
                        ExchID = item.ExchID,
                        F_hedgeFlag = (string)item.HedgeFlag,
                        F_MatchCondition = item.F_MatchCondition,
                        F_OrderPriceType = item.F_OrderPriceType,
                        MktOrderFlag = item.MktOrderFlag,
                        InternalAcctId = item.InternalAcctId,
                        OCFlag = item.OCFlag,
                        OrderPrice = (double)item.OrderPrice,
                        OrderQty = item.OrderQty,
                        OrderTypeDetailFlag = item.OrderTypeDetailFlag,
                        OrderTypeFlag = item.OrderTypeFlag,
                        RegID = item.RegID,
                        StkID = item.StkID,
                        StopPrice = item.StopPrice,

                    };
                    groupRequest.GroupOrderDetailsGroup.Items.Add(detailItem);
                }
            }
            // A synchronous request to the trade service, bounded by the caller's timeout.
            Protocol.GroupTRDTradeOrderANS ans = Connection.ConnectionHelper.Request<Protocol.GroupTRDTradeOrderANS>(Connection.ConnectionCenter.ConnCenter,
                        NorraBex.Service.ConstService.Trade, groupRequest, timeout);
            OrderANS result = new OrderANS();
            if (ans != null)
            {
                result.OrderANSMessage = ans;
                result.BatchSerialNo = ans.BatchSerialNo;
                result.FailCount = ans.FailCount;
                result.SuccessCount = ans.SuccessCount;
                // All-success means every non-zero order succeeded. Example: 5 inputs, one with
                // quantity 0, gives 4 sent; a SuccessCount of 4 makes this true.
                result.IsOrderAllSuccess = orderRealCount == ans.SuccessCount;
                if (ans.ErrorMessage != null)
                {
                    result.ErrCode = ans.ErrorMessage.ErrCode;
                    result.ErrMsg = ans.ErrorMessage.ErrMsg;
                }
                else
                {
                    // A missing ErrorMessage is treated as success.
                    result.ErrCode = Protocol.ErrorMessages.SUCCESS;
                }
                if (ans.GroupTradeOrderDetailsGroup != null)
                {
                    foreach (Protocol.GroupTRDTradeOrderANS.GroupTradeOrderDetails.GroupTradeOrderDetailsItem item in ans.GroupTradeOrderDetailsGroup)
                    {
                        var detailItem = new OrderANSDetailItem()
                        {
                            BSType = item.BSType,
                            ErrCode = item.ErrCode,
                            ErrMsg = item.ErrMsg,
                            ExchID = item.ExchID,
                            InternalAcctId = item.InternalAcctId,
                            MktOrderFlag = item.MktOrderFlag,
                            OCFlag = item.OCFlag,
                            OrderPrice = (double)item.OrderPrice,
                            OrderQty = item.OrderQty,
                            RegID = item.RegID,
                            SerialNo = item.SerialNo,
                            StkID = item.StkID
                        };
                        // A non-positive server time leaves the detail's OrderTime at its default.
                        if (item.OrderTime > 0)
                        {
                            detailItem.OrderTime = DateTimeHelper.ToDateTime((long)item.OrderTime);
                        }
                        result.OrderANSItems.Add(detailItem);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 不用等下单应答，直接撤单 
        /// </summary>
        public OrderResponse WithdrawOrder()
        {
            // Only SendOrder or the reload constructor creates the proxy, so an unsent item has
            // nothing to withdraw.
            if (this.BatchOrderProxy == null)
            {
                throw new Exception("无委托代理");
            }
            List<BatchOrderProxyItemInfo> Items = new List<BatchOrderProxyItemInfo>();
            foreach (WeightOrderTradeDetail item in weightOrderTradeDetails)
            {
                if (item.IsSelected)
                {
                    Items.Add(item.BatchOrderProxyItemInfo);
                }
            }
            if (Items == null)
            {
                throw new Exception("无撤单的项目");
            }
            // Passes true, the same flag UpdateStatus gives to CanWithdrawOrder.
            return BatchOrderProxy.WithdrawOrder(Items, true);
        }

        /// <summary>
        /// 补单
        /// </summary>
        public OrderANS FillOrder(WindowBase window, bool autoFill = true)//补单 用于手动补单和自动补单
        {
            this.IsAutoFill = true;
            OrderANS ans = null;
            try
            {
                // BeginFillOrder, then AppendFillOrderItem per row, then CommitFillOrder bracket
                // one fill submission on the proxy.
                this.BatchOrderProxy.BeginFillOrder();
                List<OrderItem> orderItems = new List<OrderItem>();
                foreach (var item in weightOrderTradeDetails)
                {
                    if (item.IsSelected && item.BatchOrderProxyItemInfo != null && item.BatchOrderProxyItemInfo.CanFillOrder())
                    {
                        // The OrderItems built here only feed the confirmation dialog. The proxy
                        // itself receives rows and prices in the second pass, with no quantity.
                        if (!autoFill)//手动补单追加订单信息
                        {
                            // The position is matched by concatenating ExchID and StkID against
                            // the symbol's ServerCode. Without a match, the usable quantity for a
                            // sell counts as 0.
                            var record = item.BatchOrderProxyItemInfo.AcctID.Account.Position.Positions.FirstOrDefault(x => x.ExchID + x.StkID == item.Symbol.ServerCode) as SPositionRecord;
                            long orderQty = 0;
                            if (item.BatchOrderProxyItemInfo.BSType == 'B')
                            {
                                // Buy quantity is DiffQty rounded for the symbol and the user's
                                // quantity type. Sell quantity is adjusted against the usable
                                // position and the minimum limit quantity.
                                orderQty = Cubic.Trade.OrderQtyHelper.RoundBuyQty(item.BatchOrderProxyItemInfo.DiffQty, item.Symbol, UserHelper.GetQtyType());
                            }
                            else
                            {
                                orderQty = OrderQtyHelper.AdjustSellOrderQty(
                                            item.BatchOrderProxyItemInfo.DiffQty, record != null ? record.UsableQty : 0,
                                            item.Symbol.MinLimitOrderQty);
                            }
                            orderItems.Add(new OrderItem()
                            {
                                InternalAcctId = item.BatchOrderProxyItemInfo.AcctID.Account.InternalAcctId,
                                StkID = item.Symbol.TradeCode,
                                BSType = item.BatchOrderProxyItemInfo.BSType,
                                ExchID = item.Symbol.ExchID,
                                PriceStrategy = item.BatchOrderProxyItemInfo.BSType == 'B' ? WeightOrderManager.config.BuyPriceStrategy : WeightOrderManager.config.SellPriceStrategy,
                                OrderPrice = GetPrice(item.BatchOrderProxyItemInfo.Symbol, item.BatchOrderProxyItemInfo.BSType, item.BatchOrderProxyItemInfo.DiffQty),
                                MktOrderFlag = NorraBex.Trade.LimitOrderFalg,
                                OrderQty = orderQty,
                                RegID = item.BatchOrderProxyItemInfo.AcctID.Account.GetMainRegIDByExchID(item.Symbol.ExchID),
                                OrderTypeFlag = "0",
                                OrderTypeDetailFlag = "00",
                            });
                        }
                    }
                }
                if (!autoFill)
                {
                    var confirm = new WeightOrderConfirm(window, true);
                    OrderInput input = new OrderInput();
                    input.BatchFlag = '1';
                    input.OrderList = orderItems;
                    var result = confirm.TradeConfirmation(input);
                    if (result == ConfirmResult.Cancel)
                    {
                        // On cancel the method returns null before any fill is committed; finally
                        // also clears IsAutoFill.
                        this.IsAutoFill = false;
                        return null;
                    }
                    // Reloads config after confirmation; GetPrice in the next loop reads the
                    // strategies from WeightOrderManager.config.
                    WeightOrderManager.GetNodeInUSerConfig();//获取userconfig中系统配置的信息
                }
                foreach (var item in weightOrderTradeDetails)
                {
                    if (item.IsSelected && item.BatchOrderProxyItemInfo != null && item.BatchOrderProxyItemInfo.CanFillOrder())
                    {
                        double price = GetPrice(item.BatchOrderProxyItemInfo.Symbol, item.BatchOrderProxyItemInfo.BSType,
                            item.BatchOrderProxyItemInfo.DiffQty);
                        // Each fill is appended as a market order type, carrying the strategy
                        // price from GetPrice.
                        this.BatchOrderProxy.AppendFillOrderItem(item.BatchOrderProxyItemInfo, OrderPriceType.MarketOrder, price);
                        // IsNeedWithdraw times the next automatic withdraw of this row from this
                        // stamp.
                        item.LastFillTime = DateTimeHelper.Now;//上次补单时间戳更新
                    }
                }
                ans = BatchOrderProxy.CommitFillOrder(10000);
                // Failed answer items are matched back to rows by exchange and trade code and
                // marked Status '3'. The next UpdateStatus call can overwrite that status.
                if (ans != null && !ans.IsOrderAllSuccess)
                {
                    foreach (OrderANSDetailItem item in ans.OrderANSItems)
                    {
                        if (item.ErrCode != Protocol.ErrorMessages.SUCCESS)
                        {
                            var record = weightOrderTradeDetails.FirstOrDefault(x => x != null && x.BatchOrderProxyItemInfo != null
                                                                            && x.BatchOrderProxyItemInfo.Symbol.ExchID == item.ExchID && x.BatchOrderProxyItemInfo.Symbol.TradeCode == item.StkID);
                            if (record != null)
                            {
                                record.Status = '3';
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.LogErrMsg(e);
                // The exception is logged and rethrown; finally still resets IsAutoFill.
                throw e;
            }
            finally
            {
                this.IsAutoFill = false;
            }
            return ans;
        }

        /// <summary>
        /// 根据链接以及策略获取当前单项的委托价格
        /// </summary>
        private double GetPrice(SymbolBase sb, char bstype, long qty)
        {
            double price = 0;
            if (bstype == 'B')
            {
                price = OrderPrice.GetStrategyPrice(sb, WeightOrderManager.config.BuyPriceStrategy,
                    bstype, qty).Item1 + this.BuyWithUnit * (double)sb.OrderPriceUnit;
            }
            else if (bstype == 'S')
            {
                price = OrderPrice.GetStrategyPrice(sb, WeightOrderManager.config.SellPriceStrategy,
                    bstype, qty).Item1 - this.SellWithUnit * (double)sb.OrderPriceUnit;
            }
            return price;
        }

        /// <summary>
        /// Starts the background withdraw-fill loop, with timeout in seconds. Each turn waits up to
        /// one second for the stop signal and ends on it or on timeout; otherwise it withdraws
        /// stale rows and refills the selected fillable ones. Example: timeout 60 allows roughly
        /// sixty turns.
        /// </summary>
        public void AutoFillWithdrawOrder(int timeout)
        {
            System.Threading.Thread thr = null;
            try
            {
                // Set before the thread starts, so the buttons switch to auto mode immediately.
                IsAutoWithdrawFill = true;
                //1.自动成交控制时间
                WeightOrderManager.GetNodeInUSerConfig();//获取userconfig中系统配置的信息
                // The elapsed-time check inside the loop measures from this timestamp.
                Now = DateTimeHelper.Now;

                thr = new System.Threading.Thread(new ThreadStart(() =>
                {
                    // Clears any earlier Set, such as from a previous completion, so the new loop
                    // does not exit at once.
                    autoWithdrawFillLock.Reset();
                    try
                    {
                        while (true)
                        {
                            // WaitOne doubles as the one-second pacing delay; it returns true only
                            // once Set has been called.
                            if (autoWithdrawFillLock.WaitOne(1 * 1000))
                            {
                                IsAutoWithdrawFill = false;
                                break;
                            }
                            var nowDatetime = DateTimeHelper.Now;
                            if ((nowDatetime - Now).TotalMilliseconds > (timeout * 1000))
                            {
                                IsAutoWithdrawFill = false;
                                break;
                            }
                            AutoWithdrawOrder();
                            // A null window with the default autoFill true skips the confirmation
                            // dialog. Because isAutoWithdrawFill is true, the IsAutoFill setter
                            // keeps the auto button layout.
                            FillOrder(null);
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception ends the loop and is only logged; nothing reaches the
                        // thread that started it.
                        IsAutoWithdrawFill = false;
                        LogHelper.LogErrMsg("自动撤补异常:{0}", e.ToString());
                    }
                }));

                thr.Start();
            }
            catch (Exception e)
            {
                // This catch covers only creating and starting the thread, not the loop itself.
                LogHelper.LogErrMsg(e);
                throw e;
            }
        }

        /// <summary>
        /// 自动撤单
        /// </summary>
        private void AutoWithdrawOrder()
        {
            List<BatchOrderProxyItemInfo> willWithdrawProxyItems = new List<BatchOrderProxyItemInfo>();
            foreach (var detailItem in weightOrderTradeDetails)
            {
                if (detailItem.IsSelected && IsNeedWithdraw(detailItem))
                {
                    if (!(detailItem.BatchOrderProxyItemInfo.Symbol.Status == SymbolStatus.NoUpDown_UnlimitedBuy
                         && detailItem.BatchOrderProxyItemInfo.BSType == 'B'))
                    {
                        if (!(detailItem.BatchOrderProxyItemInfo.Symbol.Status == SymbolStatus.NoUpDown_UnlimitedSell && detailItem.BatchOrderProxyItemInfo.BSType == 'S'))
                        {
                            willWithdrawProxyItems.Add(detailItem.BatchOrderProxyItemInfo);
                        }
                    }
                }
            }
            // Passes false, unlike the manual WithdrawOrder, which passes true.
            BatchOrderProxy.WithdrawOrder(willWithdrawProxyItems, false);
        }

        /// <summary>
        /// Compares the time since LastFillTime with the side's interval in seconds. Example:
        /// BuyWithdrawInterval 30 and a last fill 31 s ago gives true. Any non-'B' row uses the
        /// sell interval.
        /// </summary>
        private bool IsNeedWithdraw(WeightOrderTradeDetail detailItem)//超过设置的指定时间
        {
            bool isNeedWithdraw = false;
            if (detailItem.BatchOrderProxyItemInfo.BSType == 'B')
            {
                var span = DateTimeHelper.Now - detailItem.LastFillTime;
                if (span.TotalMilliseconds > (WeightOrderManager.config.BuyWithdrawInterval * 1000))
                {
                    isNeedWithdraw = true;
                }
            }
            else
            {
                if ((DateTimeHelper.Now - detailItem.LastFillTime).TotalMilliseconds > (WeightOrderManager.config.SellWithdrawInterval * 1000))//当卖出时间超过设置时间时
                {
                    isNeedWithdraw = true;
                }
            }
            return isNeedWithdraw;
        }

        /// <summary>
        /// Set makes the loop's next WaitOne return true and exit. Clearing the flag right away
        /// restores the normal buttons without waiting for the loop.
        /// </summary>
        public void StopFillWithdrawOrder()
        {
            autoWithdrawFillLock.Set();
            IsAutoWithdrawFill = false;
        }
    }
}
