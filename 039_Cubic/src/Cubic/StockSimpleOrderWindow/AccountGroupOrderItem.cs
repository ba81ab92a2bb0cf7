/*
 * Represents one basket (group) order for display and control. It either rebuilds an existing
 * batch from the server by its serial number or sends a new batch from a list of order items, and
 * keeps one detail row per batch item in DataSource. Both paths route the batch proxy's update and
 * state events into UpdateStatus, which recomputes each row's status codes, the completed flag and
 * which buttons are enabled. Withdraw and fill act only on selected rows. Automatic
 * withdraw-and-fill runs on a background thread that loops once per second until stopped or timed
 * out, and a ManualResetEvent ends that loop and also blocks manual fills while it runs.
 * OrderImplementation turns outgoing orders into a group trade request and is given to the proxy
 * as its send function.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using QuadeRia.Common;
using QuadeRia.Common.Core;
using QuadeRia.Common.Helpers;
using Cubic.Account;
using Cubic.Account.Position;
using Cubic.Business;
using Cubic.BusinessDialog;
using Cubic.Connection;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.Trade;
using Cubic.Trade.ViewInterface;
using Cubic.Wizard;
using QUABETRO;
using Protocol;

namespace Cubic.StockSimpleOrderWindow
{
    /// <summary>
    /// 组合篮子委托项
    /// </summary>
    public class AccountGroupOrderItem : AccountGroupBase
    {


        /// <summary>
        /// 新建委托的标的
        /// </summary>
        private List<OrderItem> OrderItems;

        /// <summary>
        /// 委托明细数据源
        /// </summary>
        private ObservableCollection<AccountGroupOrderItemDetail> dataSource = null;

        /// <summary>
        /// 委托明细显示的数据源
        /// </summary>
        private ObservableCollection<AccountGroupOrderItemDetail> displayDataSource = null;
        /// <summary>
        /// Proxy for the whole batch, through which every withdraw and fill goes. The reload
        /// constructor creates it at once, while the new-order constructor leaves it null until
        /// SendOrder builds one.
        /// </summary>
        private BatchOrderProxyMgr BatchOrderProxy
        {
            get;
            set;
        }

        /// <summary>
        /// 订阅代理
        /// </summary>
        SubscribeProxy subscribeProxy = new SubscribeProxy(new SymbolField[]{
                                                        SymbolField.BuyPrice1,
                                                        SymbolField.SellPrice1,
                                                        SymbolField.KnockPrice
                                                });

        /// <summary>
        /// 自动撤补池锁
        /// </summary>
        ManualResetEvent autoWithdrawFillLock = new ManualResetEvent(true);

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="item">服务端当前已有的委托数据</param>
        /// <param name="orderNo">委托序号</param>
        public AccountGroupOrderItem(QRYGroupOrderANS.GroupOrderInfo.GroupOrderInfoItem item, int orderNo)
        {
            this.OrderName = item.BasketName;
            this.OrderNo = orderNo;
            this.DataSource = new ObservableCollection<AccountGroupOrderItemDetail>();
            this.ItemName = item.BasketName + " (" + orderNo + ")";
            this.OrderTime = ((long)item.OrderTime).ToDateTime();
            // The proxy is created and its handlers attached before ReloadInit, so any update
            // raised while reloading already reaches UpdateStatus.
            this.BatchOrderProxy = new BatchOrderProxyMgr();

            this.BatchOrderProxy.OrderItemUpdate += BatchOrderProxy_OrderItemUpdate;
            this.BatchOrderProxy.StateChanged += BatchOrderProxy_StateChanged;

            // Restores the batch by the server's serial number and hands OrderImplementation to
            // the proxy as its order-sending function.
            this.BatchOrderProxy.ReloadInit(item.BatchSerialNo, OrderImplementation);
            if (this.BatchOrderProxy.OrderItemInfos != null && this.BatchOrderProxy.OrderItemInfos.Count > 0)
            {
                // The basket's Symbol and BsType come from the first item only; with mixed items
                // the header shows just that first symbol and direction.
                this.Symbol = this.BatchOrderProxy.OrderItemInfos.First().Symbol;
                this.subscribeProxy.SubscribeAsync(this.Symbol);
                this.BsType = this.BatchOrderProxy.OrderItemInfos.First().BSType;
                foreach (BatchOrderProxyItemInfo batchOrderProxyItemInfo in this.BatchOrderProxy.OrderItemInfos)
                {
                    // Null entries are skipped, so DataSource can have fewer rows than
                    // OrderItemInfos.
                    if (batchOrderProxyItemInfo != null)
                    {
                        this.DataSource.Add(new AccountGroupOrderItemDetail(batchOrderProxyItemInfo.Symbol, batchOrderProxyItemInfo));
                    }
                }
            }

            // Recomputes statuses and buttons once, so the loaded rows show their state without
            // waiting for a proxy event.
            this.OnExecuteStateChanged();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="orderItems">委托明细集</param>
        /// <param name="orderNo">委托序号</param>
        public AccountGroupOrderItem(List<OrderItem> orderItems, string orderName, int orderNo)
        {
            // No proxy and no rows are created here; rows appear only after SendOrder succeeds.
            // The symbol is looked up by joining exchange id and stock id, the same key form
            // FillOrder matches positions against.
            if (orderItems != null && orderItems.Count > 0)
            {
                var firstItem = orderItems.First();
                this.Symbol = QuotationCenter.QuotCenter.GetSymbol(firstItem.ExchID + firstItem.StkID);
                this.subscribeProxy.SubscribeAsync(this.Symbol);
                this.BsType = firstItem.BSType;
            }
            this.OrderNo = orderNo;
            this.OrderName = orderName;
            this.ItemName = orderName + " (" + orderNo.ToString() + ")";
            // Kept only so SendOrder can hand them to the new proxy.
            this.OrderItems = orderItems;
            this.DataSource = new ObservableCollection<AccountGroupOrderItemDetail>();

            // DataSource is still empty here, so in UpdateStatus Any(not complete) is false,
            // IsCompleted becomes true and every button is disabled until SendOrder adds rows and
            // a proxy event recomputes.
            this.OnExecuteStateChanged();
        }

        /// <summary>
        /// 委托明细数据源
        /// </summary>
        public ObservableCollection<AccountGroupOrderItemDetail> DataSource
        {
            get { return this.dataSource; }
            internal set
            {
                // Like the other setters below, this raises a change notification only when the
                // value actually differs; assigning the same collection again does nothing.
                if (this.dataSource != value)
                {
                    this.dataSource = value;
                    this.OnPropertyChanged("DataSource");
                }
            }
        }

        /// <summary>
        /// 委托明细显示的数据源
        /// </summary>
        public ObservableCollection<AccountGroupOrderItemDetail> DisplayDataSource
        {
            get { return this.displayDataSource; }
            internal set
            {
                if (this.displayDataSource != value)
                {
                    this.displayDataSource = value;
                    this.OnPropertyChanged("DisplayDataSource");
                }
            }
        }

        DateTime orderTime;

        /// <summary>
        /// 委托时间
        /// </summary>
        public DateTime OrderTime
        {
            get { return this.orderTime; }
            internal set
            {
                if (this.orderTime != value)
                {
                    this.orderTime = value;
                    this.OnPropertyChanged("OrderTime");
                }
            }
        }

        /// <summary>
        /// 发送委托包
        /// </summary>
        /// <returns></returns>
        public bool SendOrder(WindowBase window)
        {
            // Replaces any existing proxy with one built from OrderItems. The literal 50 and
            // Timeout.Long are passed through unchanged, and the confirmation object is tied to
            // the calling window.
            this.BatchOrderProxy = new BatchOrderProxyMgr(this.OrderItems, 50, Cubic.Connection.Timeout.Long, new CommonTradeConfirmation(window), OrderImplementation);

            // An error proxy with a message throws. An error proxy with no message falls through
            // and makes the method return false.
            if (this.BatchOrderProxy.IsErrorProxy && !string.IsNullOrWhiteSpace(this.BatchOrderProxy.ErrorMsg))
            {
                throw new Exception(this.BatchOrderProxy.ErrorMsg);
            }

            if (!this.BatchOrderProxy.IsErrorProxy)
            {
                // Handlers are attached only after the proxy has been built, so events raised
                // during its construction do not reach UpdateStatus.
                this.BatchOrderProxy.OrderItemUpdate += BatchOrderProxy_OrderItemUpdate;
                this.BatchOrderProxy.StateChanged += this.BatchOrderProxy_StateChanged;
                // The first answer must exist and must be a group trade answer; otherwise an
                // exception is thrown before any row is added.
                if (this.BatchOrderProxy.FirstOrderANS == null || this.BatchOrderProxy.FirstOrderANS.OrderANSMessage == null)
                {
                    throw new Exception("没有收到委托应答!");
                }
                var now = DateTimeHelper.Now;
                var message = this.BatchOrderProxy.FirstOrderANS.OrderANSMessage as GroupTRDTradeOrderANS;
                if (message == null)
                {
                    throw new Exception("应答消息异常!");
                }
                // Rows are added only after all the answer checks pass, and null item infos are
                // skipped.
                foreach (var batchOrderProxyItemInfo in this.BatchOrderProxy.OrderItemInfos)
                {
                    if (batchOrderProxyItemInfo != null)
                    {
                        this.DataSource.Add(new AccountGroupOrderItemDetail(batchOrderProxyItemInfo.Symbol, batchOrderProxyItemInfo));
                    }
                }
            }

            // Because an error with a message already threw, false is returned only for an error
            // proxy without a message.
            return !this.BatchOrderProxy.IsErrorProxy;
        }

        /// <summary>
        /// 撤单
        /// </summary>
        public void WidthdrawOrder()
        {
            // Every exception in the block, including the missing-proxy case, ends in the same
            // generic message box, and the details are not shown.
            try
            {
                //当前进行的委托必须是查询回来的委托
                if (this.BatchOrderProxy == null)
                {
                    throw new Exception("无委托代理");
                }
                if (this.DataSource != null)
                {
                    // Collects the proxy items of the selected rows only. Rows marked complete
                    // were deselected by UpdateStatus, so they never appear here.
                    List<BatchOrderProxyItemInfo> list = new List<BatchOrderProxyItemInfo>();
                    foreach (var item in DataSource)
                    {
                        if (item.IsSelected)
                            list.Add(item.BatchOrderProxyItemInfo);
                    }

                    if (list == null)
                    {
                        throw new Exception("无撤单的项目");
                    }

                    // Manual withdraw passes true as the second argument, while the automatic loop
                    // passes false.
                    this.BatchOrderProxy.WithdrawOrder(list, true);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("撤单异常");
            }
        }

        /// <summary>
        /// 补单
        /// </summary>
        public void FillOrder(WindowBase window)
        {
            // WaitOne(0) checks the event without blocking. While the automatic loop holds it
            // reset, a manual fill returns here silently.
            if (!this.autoWithdrawFillLock.WaitOne(0))
            {
                return;
            }

            var orders = new List<OrderItem>();

            foreach (var item in this.DataSource.Where(x => x.IsSelected).ToList())
            {
                // Finds the position whose exchange id plus stock id equals the symbol's server
                // code. The result may be null when no position matches.
                var position = item.BatchOrderProxyItemInfo.AcctID.Account.Position.Positions.FirstOrDefault(x => x.ExchID + x.StkID == item.Symbol.ServerCode) as SPositionRecord;
                long qty = 0;
                // Buys round DiffQty with RoundBuyQty. Sells of a Stock whose TradeType is "A0"
                // are adjusted against the usable position, or 0 with no position, and the
                // symbol's LowBuyQtyLimit. Any other sell uses DiffQty as is.
                if (item.BatchOrderProxyItemInfo.BSType == TradeCode.BUY)
                {
                    qty = OrderQtyHelper.RoundBuyQty(item.BatchOrderProxyItemInfo.DiffQty, item.Symbol);
                }
                else if (item.Symbol.SymbolType == SymbolType.Stock && item.Symbol.TradeType == "A0")
                {
                    qty = OrderQtyHelper.AdjustSellOrderQty(item.BatchOrderProxyItemInfo.DiffQty, position == null ? 0 : position.UsableQty, item.Symbol.LowBuyQtyLimit);
                }
                else
                {
                    qty = item.BatchOrderProxyItemInfo.DiffQty;
                }

                // Items whose quantity comes out as zero are dropped, so a selection can yield an
                // empty list, which still goes to confirmation.
                if (qty != 0)
                {
                    // The price comes from GetPrice with the raw DiffQty, not the adjusted qty
                    // used for OrderQty.
                    orders.Add(new OrderItem()
                    {
                        InternalAcctId = item.BatchOrderProxyItemInfo.AcctID.Account.InternalAcctId,
                        StkID = item.Symbol.TradeCode,
                        BSType = item.BatchOrderProxyItemInfo.BSType,
                        ExchID = item.Symbol.ExchID,
                        OrderPrice = (ExDouble)(double)GetPrice(item.BatchOrderProxyItemInfo.Symbol, item.BatchOrderProxyItemInfo.BSType, item.BatchOrderProxyItemInfo.DiffQty),
                        MktOrderFlag = NorraBex.Trade.LimitOrderFalg,
                        OrderQty = qty,
                        RegID = item.BatchOrderProxyItemInfo.AcctID.Account.GetMainRegIDByExchID(item.Symbol.ExchID),
                        OrderTypeFlag = "0",
                        OrderTypeDetailFlag = "00",
                    });
                }
            }

            // This input feeds the confirmation step only. On SentOrder, FillOrderForAuto appends
            // and commits fills through the batch proxy from the selected rows.
            OrderInput input = new OrderInput();
            input.BatchFlag = '1';
            input.OrderList = orders;

            var orderValidator = new CommonTradeConfirmation(window);
            var result = orderValidator.TradeConfirmation(input);
            if (result == ConfirmResult.SentOrder)
            {
                this.FillOrderForAuto();
            }

        }
        /// <summary>
        /// 自动补单流程中补单动作（不会判断补单无成交，包括自动补撤中的补动作）
        /// </summary>
        private void FillOrderForAuto()
        {
            // BeginFillOrder opens a fill batch that AppendFillOrderItem adds to and
            // CommitFillOrder sends. Begin runs even when there are no rows, in which case nothing
            // is committed.
            this.BatchOrderProxy.BeginFillOrder();

            if (this.DataSource != null && this.DataSource.Count > 0)
            {
                foreach (var item in DataSource)
                {
                    // Only selected rows whose item can still be filled are appended. Stamping
                    // LastFillTime restarts the interval that IsNeedWithdraw measures.
                    if (item.IsSelected && item.BatchOrderProxyItemInfo != null && item.BatchOrderProxyItemInfo.CanFillOrder())
                    {
                        double price = GetPrice(item.BatchOrderProxyItemInfo.Symbol, item.BatchOrderProxyItemInfo.BSType, item.BatchOrderProxyItemInfo.DiffQty);
                        this.BatchOrderProxy.AppendFillOrderItem(item.BatchOrderProxyItemInfo, OrderPriceType.LimitOrder, price);
                        item.LastFillTime = DateTimeHelper.Now;
                    }
                }

                // The literal 10000 is passed through to the commit unchanged.
                var orderANS = this.BatchOrderProxy.CommitFillOrder(10000);

                //更新未提交的委托为失败状态
                if (orderANS != null && !orderANS.IsOrderAllSuccess)
                {
                    foreach (var item in orderANS.OrderANSItems)
                    {
                        if (item.ErrCode != ErrorMessages.SUCCESS)
                        {
                            var vm = this.DataSource.FirstOrDefault(x => x.BatchOrderProxyItemInfo != null
                                                                    && x.BatchOrderProxyItemInfo.Symbol.ExchID == item.ExchID
                                                                    && x.BatchOrderProxyItemInfo.Symbol.TradeCode == item.StkID
                                                                    && x.BatchOrderProxyItemInfo.AcctID.Account.InternalAcctId == item.InternalAcctId
                                                                    );
                            if (vm != null)
                            {
                                vm.Status = '3';
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Backing flag for IsAutoWithdrawFill. It is set from both the UI thread and the
        /// background loop.
        /// </summary>
        bool isAutoWithdrawFill = false;

        /// <summary>
        /// 是否自动撤补中
        /// </summary>
        public bool IsAutoWithdrawFill
        {
            get { return this.isAutoWithdrawFill; }
            // The button refresh runs on every assignment, even when the value is unchanged. Auto
            // mode takes priority, then completion, then the normal rules.
            internal set
            {
                if (this.isAutoWithdrawFill != value)
                {
                    this.isAutoWithdrawFill = value;
                    this.OnPropertyChanged("IsAutoWithdrawFill");
                }

                if (this.isAutoWithdrawFill)
                    this.SetAutoWithdrawFillButtonStatus();
                else if (this.IsCompleted)
                    this.SetAllButtonUnable();
                else
                    this.SetNormalButtonStatus();
            }
        }

        /// <summary>
        /// 设置全部按键正常状态
        /// </summary>
        private void SetNormalButtonStatus()
        {
            // Same rule as the last branch of UpdateStatus. For example, one fillable row and no
            // withdrawable row gives Fill true, Withdraw false, Auto true and Stop false. With
            // neither, only Stop is enabled.
            this.FillEnable = this.DataSource.Any(x => x.BatchOrderProxyItemInfo != null && x.BatchOrderProxyItemInfo.CanFillOrder());
            this.WithdrawEnable = this.DataSource.Any(x => x.BatchOrderProxyItemInfo != null && x.BatchOrderProxyItemInfo.CanWithdrawOrder(true));
            this.AutoWithdrawFillEnable = this.FillEnable || this.WithdrawEnable;
            this.StopAutoWithdrawFillEnable = !this.AutoWithdrawFillEnable;
        }

        /// <summary>
        /// 设置关闭状态
        /// </summary>
        private void SetAllButtonUnable()
        {
            this.WithdrawEnable = false;
            this.FillEnable = false;
            this.AutoWithdrawFillEnable = false;
            this.StopAutoWithdrawFillEnable = false;
        }

        /// <summary>
        /// 设置开始按键状态
        /// </summary>
        private void SetAutoWithdrawFillButtonStatus()
        {
            this.WithdrawEnable = false;
            this.FillEnable = false;
            this.AutoWithdrawFillEnable = false;
            this.StopAutoWithdrawFillEnable = true;
        }

        /// <summary>
        /// 自动撤补
        /// </summary>
        /// <param name="timeout"></param>
        public void AutoFillOrder(int timeout)
        {
            // Timeout is in seconds, since it is multiplied by 1000 before being compared with
            // elapsed milliseconds. Zero becomes 60. A negative value is kept and stops the loop
            // at the first check, about one second in.
            if (timeout == 0)
            {
                timeout = 60;
            }
            try
            {
                //设置自动撤补中按键状态
                this.IsAutoWithdrawFill = true;

                Thread thread = new Thread(() =>
                    {
                        // Resetting marks the loop as running. FillOrder's zero-wait check then
                        // fails, and a later Set from StopFillWithdrawOrder ends the loop at its
                        // next wait.
                        this.autoWithdrawFillLock.Reset();//标记为锁定
                        var beginTime = DateTimeHelper.Now;
                        try
                        {
                            while (true)
                            {
                                // The one-second wait serves as both the pacing between passes and
                                // the stop signal. A Set during the wait exits the loop at once.
                                if (this.autoWithdrawFillLock.WaitOne(1000))
                                {
                                    break;
                                }

                                //超时退出
                                if ((DateTimeHelper.Now - beginTime).TotalMilliseconds > timeout * 1000)
                                {
                                    this.StopFillWithdrawOrder();//停止自动撤补
                                    break;
                                }
                                // Each pass withdraws the stale orders first and then fills the
                                // selected rows at fresh strategy prices.
                                this.AutoWithdrawOrder();
                                this.FillOrderForAuto();
                            }
                        }
                        catch (Exception ex)
                        {
                            // On any error the event is set and the flag cleared, so manual fill
                            // works again and the buttons leave auto mode.
                            this.autoWithdrawFillLock.Set();//标记为开放
                            this.IsAutoWithdrawFill = false; //设置为非自动撤补中
                            LogHelper.LogErrMsg("自动撤补异常:{0}", ex.ToString());
                        }
                    });

                //线程执行自动撤补动作
                thread.Start();
            }
            catch (Exception ex)
            {
                // Covers only the button switch and thread creation and start. Errors inside the
                // worker are handled by its own catch.
                LogHelper.LogErrMsg(ex);
            }
        }

        /// <summary>
        /// 撤单操作
        /// </summary>
        private void AutoWithdrawOrder()
        {
            // Selected rows past their buy or sell interval are withdrawn, except buys while the
            // symbol is PreOpen and sells while it is Closing. WithdrawOrder is called even with
            // an empty list.
            var withdrawList = new List<BatchOrderProxyItemInfo>();
            if (this.DataSource != null && this.DataSource.Count > 0)
            {
                foreach (var item in DataSource)
                {
                    if (item.IsSelected && this.IsNeedWithdraw(item))
                    {
                        //开盘集合竞价阶段不撤单
                        if (item.BatchOrderProxyItemInfo.Symbol.Status == SymbolStatus.PreOpen && item.BatchOrderProxyItemInfo.BSType == TradeCode.BUY)
                        {
                            
                        }
                        //收盘集合竞价阶段不撤单
                        else if(item.BatchOrderProxyItemInfo.Symbol.Status == SymbolStatus.Closing && item.BatchOrderProxyItemInfo.BSType == TradeCode.SELL)
                        {

                        }
                        else
                        {
                            withdrawList.Add(item.BatchOrderProxyItemInfo);
                        }
                    }
                }

                this.BatchOrderProxy.WithdrawOrder(withdrawList, false);
            }
        }

        /// <summary>
        /// 是否需要撤补
        /// </summary>
        /// <param name="detailItem"></param>
        /// <returns></returns>
        private bool IsNeedWithdraw(AccountGroupOrderItemDetail detailItem)
        {
            // Measures the time since the row's LastFillTime against BuyInterval for buys and
            // SellInterval for everything else. With the default of 3, a row qualifies once more
            // than 3000 ms have passed since its last fill.
            bool result = false;

            if (detailItem.BatchOrderProxyItemInfo.BSType == TradeCode.BUY)
            {
                var intervalTime = DateTimeHelper.Now - detailItem.LastFillTime;
                if (intervalTime.TotalMilliseconds > this.BuyInterval * 1000)
                {
                    result = true;
                }
            }
            else
            {
                if ((DateTimeHelper.Now - detailItem.LastFillTime).TotalMilliseconds > this.SellInterval * 1000)
                {
                    result = true;
                }
            }

            return result;
        }


        /// <summary>
        /// 停止自动撤补
        /// </summary>
        public void StopFillWithdrawOrder()
        {
            // Setting the event ends the background loop at its next wait and lets FillOrder run
            // again. The loop itself calls this method on timeout.
            this.autoWithdrawFillLock.Set();//标记为开放
            this.IsAutoWithdrawFill = false;//设置为非自动撤补中
        }

        /// <summary>
        /// 获取委托价格
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="bstype"></param>
        /// <returns></returns>
        private double GetPrice(SymbolBase sb, char bstype, long qty)
        {
            // Buys use BuyPriceStrategy and sells use SellPriceStrategy, taking Item1 of the
            // strategy result. Any other direction returns 0.
            double price = 0;
            if (bstype == TradeCode.BUY)
            {
                price = (double)OrderPrice.GetStrategyPrice(sb, this.BuyPriceStrategy, bstype, qty).Item1;
            }
            else if (bstype == TradeCode.SELL)
            {
                price = (double)OrderPrice.GetStrategyPrice(sb, this.SellPriceStrategy, bstype, qty).Item1;
            }
            return price;
        }

        /// <summary>
        /// Derived in UpdateStatus: true when no row is left incomplete, which includes having no
        /// rows at all.
        /// </summary>
        bool isCompleted = false;

        /// <summary>
        /// 是否完成
        /// </summary>
        public bool IsCompleted
        {
            get { return this.isCompleted; }
            set
            {
                if (this.isCompleted != value)
                {
                    this.isCompleted = value;
                    this.OnPropertyChanged("IsCompleted");
                }
            }
        }

        string property;

        /// <summary>
        /// 委托属性
        /// </summary>
        public string Property
        {
            get { return this.property; }
            internal set
            {
                if (this.property != value)
                {
                    this.property = value;
                    this.OnPropertyChanged("Property");
                }
            }
        }

        /// <summary>
        /// FillEnable, WithdrawEnable, AutoWithdrawFillEnable and StopAutoWithdrawFillEnable are
        /// set together, either by UpdateStatus or by the three button helpers.
        /// </summary>
        bool fillEnable;

        /// <summary>
        /// 补单按键可用
        /// </summary>
        public bool FillEnable
        {
            get { return this.fillEnable; }
            internal set
            {
                if (this.fillEnable != value)
                {
                    this.fillEnable = value;
                    this.OnPropertyChanged("FillEnable");
                }
            }
        }


        bool withdrawEnable;

        /// <summary>
        /// 撤单按键可用
        /// </summary>
        public bool WithdrawEnable
        {
            get { return this.withdrawEnable; }
            internal set
            {
                if (this.withdrawEnable != value)
                {
                    this.withdrawEnable = value;
                    this.OnPropertyChanged("WithdrawEnable");
                }
            }
        }


        bool autoWithdrawFillEnable;

        /// <summary>
        /// 开始自动撤补
        /// </summary>
        public bool AutoWithdrawFillEnable
        {
            get { return this.autoWithdrawFillEnable; }
            internal set
            {
                if (this.autoWithdrawFillEnable != value)
                {
                    this.autoWithdrawFillEnable = value;
                    this.OnPropertyChanged("AutoWithdrawFillEnable");
                }
            }
        }

        bool stopAutoWithdrawFillEnable;

        /// <summary>
        /// 停止自动撤补可用
        /// </summary>
        public bool StopAutoWithdrawFillEnable
        {
            get { return this.stopAutoWithdrawFillEnable; }
            internal set
            {
                if (this.stopAutoWithdrawFillEnable != value)
                {
                    this.stopAutoWithdrawFillEnable = value;
                    this.OnPropertyChanged("StopAutoWithdrawFillEnable");
                }
            }
        }

        SymbolBase symbol;

        public SymbolBase Symbol
        {
            get { return this.symbol; }
            internal set
            {
                if (this.symbol != value)
                {
                    this.symbol = value;
                    this.OnPropertyChanged("Symbol");
                }
            }
        }

        char bsType;

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char BsType
        {
            get { return this.bsType; }
            internal set
            {
                if (this.bsType != value)
                {
                    this.bsType = value;
                    this.OnPropertyChanged("BsType");
                }
            }
        }

        /// <summary>
        /// Buy and sell strategies start from the same price type constant. GetPrice reads them on
        /// each fill.
        /// </summary>
        string buyPriceStrategy = NorraBex.PriceType.AT;

        /// <summary>
        /// 买入价格策略
        /// </summary>
        public string BuyPriceStrategy
        {
            get { return this.buyPriceStrategy; }
            internal set
            {
                if (this.buyPriceStrategy != value)
                {
                    this.buyPriceStrategy = value;
                    this.OnPropertyChanged("BuyPriceStrategy");
                }
            }
        }

        string sellPriceStrategy = NorraBex.PriceType.AT;

        /// <summary>
        /// 卖出价格策略
        /// </summary>
        public string SellPriceStrategy
        {
            get { return this.sellPriceStrategy; }
            internal set
            {
                if (this.sellPriceStrategy != value)
                {
                    this.sellPriceStrategy = value;
                    this.OnPropertyChanged("SellPriceStrategy");
                }
            }
        }

        /// <summary>
        /// Seconds. IsNeedWithdraw multiplies this by 1000 before comparing it with elapsed
        /// milliseconds.
        /// </summary>
        int buyInterval = 3;//默认3秒

        /// <summary>
        /// 买入间隔
        /// </summary>
        public int BuyInterval
        {
            get { return this.buyInterval; }
            internal set
            {
                if (this.buyInterval != value)
                {
                    this.buyInterval = value;
                    this.OnPropertyChanged("BuyInterval");
                }
            }
        }


        int sellInterval = 3;//默认3秒

        /// <summary>
        /// 卖出间隔
        /// </summary>
        public int SellInterval
        {
            get { return this.sellInterval; }
            internal set
            {
                if (this.sellInterval != value)
                {
                    this.sellInterval = value;
                    this.OnPropertyChanged("SellInterval");
                }
            }
        }


        private bool isShowUnknocked = false;

        /// <summary>
        /// 是否展示已完成的委托 true: 展示； false：不展示
        /// </summary>
        public bool IsShowUnknocked
        {
            get { return isShowUnknocked; }
            set
            {
                if (this.isShowUnknocked != value)
                {
                    isShowUnknocked = value;
                    this.OnPropertyChanged("IsShowUnknocked");
                }
            }
        }

        /// <summary>
        /// State changes and item updates both lead to the same full recompute in UpdateStatus.
        /// </summary>
        private void BatchOrderProxy_StateChanged(object sender, StateChangedEventArgs e)
        {
            this.OnExecuteStateChanged();
        }
        /// <summary>
        /// 委托状态改变事件
        /// </summary>
        private void BatchOrderProxy_OrderItemUpdate(object sender, OrderItemUpdateEventArgs e)
        {
            this.OnExecuteStateChanged();
        }

        private void OnExecuteStateChanged()
        {
            this.UpdateStatus();
        }

        /// <summary>
        /// Every row is reclassified on each call. Split failure comes first, then fillable ('5'),
        /// then withdrawable ('4'), otherwise '1'. A complete item then overrides the status with
        /// '2'.
        /// </summary>
        private void UpdateStatus()
        {
            if (this.DataSource != null)
            {
                foreach (var item in this.DataSource)
                {
                    //识别服务器自己生成的未报委托
                    if (item.BatchOrderProxyItemInfo.SplitOrderIsFaild())//最高优先级
                    {
                        // Checked before the other cases, so a split failure shows '3'/"F" even
                        // when the item could also be filled or withdrawn.
                        item.Status = '3';
                        item.ItemStatus = "F";
                    }
                    else if (item.BatchOrderProxyItemInfo != null && item.BatchOrderProxyItemInfo.CanFillOrder())
                    {
                        // Fillable outranks withdrawable, so an item that allows both shows
                        // '5'/"F".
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

                    // A complete item is deselected and locked, which removes it from every
                    // selected-row action: withdraw, fill and the automatic loop.
                    if (item.BatchOrderProxyItemInfo.IsComplete)
                    {
                        item.IsSelected = false;
                        item.IsEnableSelected = false;
                        item.Status = '2';
                    }
                }

                // For example, with two rows where one is complete, Any finds the incomplete one
                // and IsCompleted stays false. With every row complete, or no rows, it becomes
                // true.
                if (this.DataSource.Any(x => !x.BatchOrderProxyItemInfo.IsComplete) == false)
                {
                    this.IsCompleted = true;
                }
                else
                {
                    this.IsCompleted = false;
                }

                if (this.IsCompleted)
                {
                    // Clearing the flag runs its setter, which already disables every button
                    // because IsCompleted is true. This does not set the event, so a running loop
                    // continues until stopped or timed out.
                    this.IsAutoWithdrawFill = false;
                    this.FillEnable = false;
                    this.WithdrawEnable = false;
                    this.AutoWithdrawFillEnable = false;
                    this.StopAutoWithdrawFillEnable = false;
                }
                else if (this.IsAutoWithdrawFill)
                {
                    this.FillEnable = false;
                    this.WithdrawEnable = false;
                    this.AutoWithdrawFillEnable = false;
                    this.StopAutoWithdrawFillEnable = true;
                }
                else
                {
                    // Same rules as SetNormalButtonStatus: Auto is enabled when any row can fill
                    // or withdraw, and Stop is enabled otherwise.
                    this.FillEnable = this.DataSource.Any(x => x.BatchOrderProxyItemInfo != null && x.BatchOrderProxyItemInfo.CanFillOrder());
                    this.WithdrawEnable = this.DataSource.Any(x => x.BatchOrderProxyItemInfo != null && x.BatchOrderProxyItemInfo.CanWithdrawOrder(true));
                    this.AutoWithdrawFillEnable = this.FillEnable || this.WithdrawEnable;
                    this.StopAutoWithdrawFillEnable = !this.AutoWithdrawFillEnable;
                }
            }
        }

        /// <summary>
        /// Builds one group trade request for the basket, using OrderName as the basket id. Items
        /// with zero quantity are skipped and not counted.
        /// </summary>
        internal OrderANS OrderImplementation(OrderInput input, Cubic.Connection.Timeout timeout)
        {
            GroupTRDTradeOrderREQ request = new GroupTRDTradeOrderREQ();

            request.OrderMode = input.OrderMode;
            request.BasketId = this.OrderName;
            request.BatchSerialNo = input.BatchSerialNo;
            request.Channel = NorraBex.Trade.Channel;
            request.Source = NorraBex.Trade.Source;
            request.OrderMode = input.OrderMode;
            request.GroupOrderDetailsGroup = new GroupTRDTradeOrderREQ.GroupOrderDetails();
            int count = 0;
            if (input.OrderList != null)
            {
                foreach (var item in input.OrderList)
                {
                    if (item.OrderQty != 0)
                    {
                        count++;
                        var orderDetailsItem = new GroupTRDTradeOrderREQ.GroupOrderDetails.GroupOrderDetailsItem()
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
                            OrderPrice = (double)(double)item.OrderPrice,
                            OrderQty = item.OrderQty,
                            OrderTypeDetailFlag = item.OrderTypeDetailFlag,
                            OrderTypeFlag = item.OrderTypeFlag,
                            RegID = item.RegID,
                            StkID = item.StkID,
                            StopPrice = (double)item.StopPrice,
                        };

                        request.GroupOrderDetailsGroup.Items.Add(orderDetailsItem);
                    }
                }
            }

            // A null response returns an OrderANS with default fields and leaves OrderTime
            // unchanged.
            var serverMessage = ConnectionHelper.Request<GroupTRDTradeOrderANS>(ConnectionCenter.ConnCenter, NorraBex.Service.ConstService.Trade, request, timeout);
            OrderANS orderANS = new OrderANS();
            if (serverMessage != null)
            {
                orderANS.OrderANSMessage = serverMessage;
                orderANS.BatchSerialNo = serverMessage.BatchSerialNo;
                orderANS.FailCount = serverMessage.FailCount;
                orderANS.SuccessCount = serverMessage.SuccessCount;
                // Counts only the non-zero items sent. For example, five items with one of zero
                // quantity give count 4, so a SuccessCount of 4 yields true.
                orderANS.IsOrderAllSuccess = count == serverMessage.SuccessCount;
                // A response without an error message is treated as SUCCESS.
                if (serverMessage.ErrorMessage != null)
                {
                    orderANS.ErrCode = serverMessage.ErrorMessage.ErrCode;
                    orderANS.ErrMsg = serverMessage.ErrorMessage.ErrMsg;
                }
                else
                {
                    orderANS.ErrCode = ErrorMessages.SUCCESS;
                }

                if (serverMessage.GroupTradeOrderDetailsGroup != null)
                {
                    foreach (var item in serverMessage.GroupTradeOrderDetailsGroup)
                    {
                        OrderANSDetailItem detail = new OrderANSDetailItem();
                        detail.BSType = item.BSType;
                        detail.ErrCode = item.ErrCode;
                        detail.ErrMsg = item.ErrMsg;
                        detail.ExchID = item.ExchID;
                        detail.InternalAcctId = item.InternalAcctId;
                        detail.MktOrderFlag = item.MktOrderFlag;
                        detail.OCFlag = item.OCFlag;
                        detail.OrderPrice = (double)item.OrderPrice;
                        detail.OrderQty = item.OrderQty;
                        // The order time is copied only when positive; otherwise the detail keeps
                        // its default.
                        if (item.OrderTime > 0)
                        {
                            detail.OrderTime = ((long)item.OrderTime).ToDateTime();
                        }
                        detail.RegID = item.RegID;
                        detail.SerialNo = item.SerialNo;
                        detail.StkID = item.StkID;
                        orderANS.OrderANSItems.Add(detail);
                    }
                }

                // Updates the header's OrderTime from each response, so it shows the latest send,
                // including fills.
                this.OrderTime = ((long)serverMessage.OrderTime).ToDateTime();
            }
            return orderANS;
        }

        /// <summary>
        /// Disposes every detail row, then unsubscribes the symbol subscribed in the constructor,
        /// then runs the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            if (this.DataSource != null)
            {
                foreach (var item in this.DataSource)
                {
                    item.Dispose();
                }
            }

            if (this.subscribeProxy != null)
            {
                this.subscribeProxy.UnSubscribe(this.Symbol);
            }

            base.Dispose();
        }
    }
}
