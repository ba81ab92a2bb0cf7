/*
 * Tracks one order line of a batch. It keeps the original order item and accumulates fill,
 * withdrawal and outstanding quantities, whose setters are internal to the assembly. It also
 * decides whether another order for the remainder may be sent. FillOrder builds an OrderInput
 * stamped with OrderMode and BatchSerialNo, gets a quantity- and price-adjusted item from
 * ToFillOrderItem, sends it through the injected order function and raises SentOrder. RecordList
 * and SerialNoList hold returned order records and serial numbers, and their status codes drive
 * CanFillOrder, IsWithdrawing and SplitOrderIsFaild. Property changes are posted to a dispatcher
 * rather than raised inline.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Cubic.Account.Position;
using Cubic.Connection;
using Cubic.Quotation;

namespace Cubic.Trade
{
    /// <summary>
    /// 代理委托项目类
    /// </summary>
    public class BatchOrderProxyItemInfo : INotifyPropertyChanged
    {
        #region Private Fileds
        
        /// <summary>
        /// 委托函数
        /// </summary>
        private readonly Func<OrderInput, Timeout, OrderANS> OrderFunc;
        /// <summary>
        /// 标志列表
        /// </summary>
        private readonly Dictionary<string, object> Flag = new Dictionary<string, object>();
        /// <summary>
        /// 原始下单对象
        /// </summary>
        internal readonly OrderItem OrderItem;
        /// <summary>
        /// 委托方式
        /// </summary>
        private readonly int OrderMode;
        /// <summary>
        /// 批量委托流水号
        /// </summary>
        internal long BatchSerialNo;
        /// <summary>
        /// 交易申报类型：false一次全额申报,true允许申报多次有效买入申报
        /// </summary>
        private readonly FillType filltype;
        /// <summary>
        /// 连接锁
        /// </summary>
        public readonly object SyncRoot = new object();

        #endregion

        #region Public Properties

        /// <summary>
        /// 交易类型
        /// </summary>
        public string OrderTypeFlag { get; private set; }
        /// <summary>
        /// 交易类型明细
        /// </summary>
        public string OrderTypeDetailFlag { get; private set; }
        /// <summary>
        /// 交易账户
        /// </summary>
        public AcctIDBase AcctID { get; private set; }
        /// <summary>
        /// 股东代码
        /// </summary>
        public string RegID { get; private set; }
        /// <summary>
        /// 交易所
        /// </summary>
        public char ExchID { get; private set; }
        /// <summary>
        /// 交易商品
        /// </summary>
        public string StkId { get; private set; }
        /// <summary>
        /// 交易商品
        /// </summary>
        public SymbolBase Symbol { get; private set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char BSType { get; private set; }
        /// <summary>
        /// 开平方向
        /// </summary>
        public char OCFlag { get; private set; }
        /// <summary>
        /// 原始委托数量
        /// </summary>
        public long OrigOrderQty { get; private set; }
        /// <summary>
        /// 原始委托单
        /// </summary>
        public OrderItem OrigOrderItem 
        {
            // Null when the second constructor was used, since only the first one sets OrderItem;
            // otherwise gives the result of OrderItem.Clone(), which ToFillOrderItem then edits in
            // place.
            get 
            {
                return OrderItem == null ? null : OrderItem.Clone();
            }
        }

        /// <summary>
        /// 累计成交均价(包含佣金)
        /// </summary>
        double knockAvgPrice;
        /// <summary>
        /// Average fill price; like the other quantity properties below, its setter is internal so
        /// outside callers can only read it.
        /// </summary>
        public double KnockAvgPrice
        {
            get { return this.knockAvgPrice; }
            internal set
            {
                // Exact equality on doubles: writing the same value again raises no
                // PropertyChanged, so listeners only hear about real changes.
                if (knockAvgPrice == value)
                    return;
                knockAvgPrice = value;
                OnPropertyChanged("KnockAvgPrice");
            }
        }

        /// <summary>
        /// 累计成交金额(不包含佣金)
        /// </summary>
        double totalKnockAmt;
        /// <summary>
        /// Filled amount kept separate from commission; KnockAvgPrice is documented as including
        /// commission while this total excludes it.
        /// </summary>
        public double TotalKnockAmt
        {
            get { return this.totalKnockAmt; }
            internal set
            {
                if (totalKnockAmt == value)
                    return;
                totalKnockAmt = value;
                OnPropertyChanged("TotalKnockAmt");
            }
        }

        /// <summary>
        /// 累计佣金
        /// </summary>
        double totalCommission;
        public double TotalCommission
        {
            get { return this.totalCommission; }
            internal set
            {
                if (totalCommission == value)
                    return;
                totalCommission = value;
                OnPropertyChanged("TotalCommission");
            }
        }

        /// <summary>
        /// 累计撤单数量
        /// </summary>
        long withdrawQty;
        public long WithdrawQty
        {
            // Getter returns the backing field directly with no locking, as do the other quantity
            // getters here.
            get { return this.withdrawQty; }
            internal set
            {
                if (withdrawQty == value)
                    return;
                withdrawQty = value;
                OnPropertyChanged("WithdrawQty");
            }
        }

        /// <summary>
        /// 未成交数量
        /// </summary>
        long unKnockQty;
        /// <summary>
        /// Quantity sent but not yet filled; CanFillOrder, IsComplete and ToFillOrderItem all treat
        /// a nonzero value as still in flight.
        /// </summary>
        public long UnKnockQty
        {
            get { return this.unKnockQty; }
            internal set
            {
                if (unKnockQty == value)
                    return;
                unKnockQty = value;
                OnPropertyChanged("UnKnockQty");
            }
        }

        /// <summary>
        /// 剩余未成交数量
        /// </summary>
        long diffQty;
        /// <summary>
        /// Starts equal to the original order quantity in the first constructor.
        /// </summary>
        public long DiffQty
        {
            get { return this.diffQty; }
            internal set
            {
                if (diffQty == value)
                    return;
                diffQty = value;
                OnPropertyChanged("DiffQty");
            }
        }

        /// <summary>
        /// 累计成交数量
        /// </summary>
        long totalKnockQty;
        /// <summary>
        /// Compared against OrigOrderQty to decide completion and to compute the remaining quantity
        /// to send.
        /// </summary>
        public long TotalKnockQty
        {
            get { return this.totalKnockQty; }
            internal set
            {
                if (totalKnockQty == value)
                    return;
                totalKnockQty = value;
                OnPropertyChanged("TotalKnockQty");
            }
        }
        
        /// <summary>
        /// 累计委托数量
        /// </summary>
        long totalOrderQty;
        public long TotalOrderQty
        {
            get { return this.totalOrderQty; }
            internal set
            {
                if (totalOrderQty == value)
                    return;
                totalOrderQty = value;
                OnPropertyChanged("TotalOrderQty");
            }
        }

        /// <summary>
        /// 错误提示
        /// </summary>
        string errorMsg;
        /// <summary>
        /// Unlike the numeric properties, this setter always notifies, even for an unchanged value,
        /// so FillOrder clearing it before each send always produces an event.
        /// </summary>
        public string ErrorMsg
        {
            get { return this.errorMsg; }
            internal set
            {
                errorMsg = value;
                OnPropertyChanged("ErrorMsg");
            }
        }

        /// <summary>
        /// 委单记录类集合
        /// </summary>
        internal readonly HashSet<OrderRecordBase> RecordList = new HashSet<OrderRecordBase>();
        
        /// <summary>
        /// 委单记录类集合
        /// </summary>
        public ReadOnlyCollection<OrderRecordBase> Records
        {
            get
            {
                // Returns a snapshot list of the hash set, so later record changes do not show up
                // in the returned collection; element order is whatever the set yields.
                return RecordList.ToList().AsReadOnly();
            }
        }

        /// <summary>
        /// 是否正在撤单
        /// </summary>
        public bool IsWithdrawing
        {
            get
            {
                lock (RecordList)
                {
                    // True only when no record has status NI, NS or EP and at least one has status
                    // DI; an empty RecordList gives false.
                    var withdrawing = !RecordList.Any(y => y.StatusCode == "NI" || y.StatusCode == "NS" || y.StatusCode == "EP")
                        && RecordList.Any(x => x.StatusCode == "DI");
                    return withdrawing;
                }
            }
        }

        /// <summary>
        /// 是否已完成交易
        /// </summary>
        public bool IsComplete
        {
            get
            {
                // Symbol is never null here because both constructors throw when the symbol lookup
                // fails.
                if (BSType == 'B')
                {
                    if (filltype == FillType.FillOrKill)
                    {
                        return TotalKnockQty >= OrigOrderQty && UnKnockQty == 0;
                    }
                    else
                    {
                        // Non-fill-or-kill buys also count as complete once the unfilled remainder
                        // is below one buy lot, e.g. OrigOrderQty 1050, LowBuyQtyLimit 100,
                        // TotalKnockQty 1000: 1000 > 950, so complete when UnKnockQty is 0,
                        // matching ToFillOrderItem rounding 50 down to 0.
                        return (TotalKnockQty > OrigOrderQty - Symbol.LowBuyQtyLimit || TotalKnockQty >= OrigOrderQty) && UnKnockQty == 0;
                    }
                }
                else
                {
                    // Sells, and fill-or-kill buys, need the full original quantity filled with
                    // nothing outstanding.
                    return TotalKnockQty >= OrigOrderQty && UnKnockQty == 0;
                }
            }
        }

        /// <summary>
        /// 委托流水集合
        /// </summary>
        internal readonly HashSet<long> SerialNoList = new HashSet<long>();
        /// <summary>
        /// 委托返回项目更新事件
        /// </summary>
        public event EventHandler<OrderItemUpdateEventArgs> OrderItemUpdate;

        #endregion 

        #region Constructor

        /// <summary>
        /// 通过委托单的初始化
        /// </summary>
        /// <param name="item">委托单</param>
        /// <param name="_filltype">交易申报类型：false一次全额申报,true允许申报多次有效买入申报</param>
        /// <param name="orderfunc">下单委托</param>
        public BatchOrderProxyItemInfo(OrderItem item, FillType _filltype, Func<OrderInput, Timeout, OrderANS> orderfunc, int ordermode = 0)
        {
            // Rejects a missing order function up front, since FillOrder invokes it without a null
            // check.
            if (orderfunc == null)
            {
                throw new ArgumentNullException("orderfunc");
            }
            OrderFunc = orderfunc;
            // Symbol key is the exchange char followed by the stock code, concatenated as strings.
            Symbol = QuotationCenter.QuotCenter.GetSymbol(string.Concat(item.ExchID, item.StkID));
            if (Symbol == null)
            {
                throw new BatchOrderProxyException(string.Format("找不到对应的商品{0}{1}", item.ExchID, item.StkID));
            }
            filltype = _filltype;
            OrderMode = ordermode;
            AcctID = TradeCenter.TraCenter.GetAcctID(item.InternalAcctId);
            OrderTypeFlag = item.OrderTypeFlag;
            OrderTypeDetailFlag = item.OrderTypeDetailFlag;
            BSType = item.BSType;
            ExchID = item.ExchID;
            OCFlag = item.OCFlag;
            // Runs while PropertyChanged has no subscribers, so the DiffQty notification does
            // nothing here.
            DiffQty = OrigOrderQty = item.OrderQty;
            RegID = item.RegID;
            StkId = item.StkID;
            OrderItem = item;
        }

        /// <summary>
        /// 通过委托单的初始化
        /// </summary>
        /// <param name="internalAcctId">投资者账户</param>
        /// <param name="stkId">证券代码</param>
        /// <param name="bsType">买卖方向</param>
        /// <param name="exchId">交易所</param>
        /// <param name="ocFlag">开平方向</param>
        /// <param name="orderQty">委托数量</param>
        public BatchOrderProxyItemInfo(long internalAcctId, string stkId, char bsType, char exchId, char ocFlag, long orderQty)
        {
            // This constructor sets no order function, original order item, fill type or order
            // mode, so those keep their defaults.
            AcctID = TradeCenter.TraCenter.GetAcctID(internalAcctId);
            BSType = bsType;
            ExchID = exchId;
            OCFlag = ocFlag;
            OrigOrderQty = orderQty;
            StkId = stkId;
            Symbol = QuotationCenter.QuotCenter.GetSymbol(string.Concat(exchId, stkId));
            if (Symbol == null)
            {
                throw new BatchOrderProxyException(string.Format("找不到对应的商品{0}{1}", exchId, stkId));
            }
            // A nonzero serial number with no matching record is never counted by CanFillOrder, so
            // it returns false until a record with OrigSerialNo long.MinValue appears;
            // SplitOrderIsFaild skips it and, absent other entries, returns true.
            SerialNoList.Add(long.MinValue);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// 清除已委托未成交
        /// </summary>
        /// <returns></returns>
        public OrderResponse WithdrawOrder()
        {
            // Withdraws every non-null record that passes IsCanWithdraw(true), the same test
            // CanWithdrawOrder(true) applies, using a short timeout.
            return TradeCenter.TraCenter.WithdrawOrder(RecordList.Where(x => x != null && x.IsCanWithdraw(true)), Timeout.Short, true);
        }

        /// <summary>
        /// 挂委托
        /// </summary>
        /// <param name="pricetype">价格类型</param>
        /// <param name="price">委托价格</param>
        /// <param name="mktOrderFlg">市价转限标志</param>
        /// <returns></returns>
        public OrderANS FillOrder(OrderPriceType pricetype, double price = 0, char mktOrderFlg = ' ')
        {
            // Convenience overload; the price defaults to 0 and the market flag to a blank char.
            var priceitem = new PriceItem(pricetype, price, mktOrderFlg);
            return FillOrder(priceitem);
        }

        /// <summary>
        /// 挂委托
        /// </summary>
        /// <param name="priceitem">价格项</param>
        /// <returns></returns>
        public OrderANS FillOrder(PriceItem priceitem)
        {
            // A fresh input is created per call so each send carries the current BatchSerialNo.
            var orderinput = OrderInputCreator();
            var orderitem = ToFillOrderItem(priceitem);
            // Returns null without sending when no price item was given, CanFillOrder is false, or
            // lot or position adjustment leaves nothing to order.
            if (orderitem == null || orderitem.OrderQty <= 0)
            {
                return null;
            }
            orderinput.OrderList.Add(orderitem);
            // Splitting is attempted after the single adjusted item is added and before sending.
            orderinput.TrySplitOrder();
            // Cleared before the blocking send so a message from an earlier attempt does not
            // linger.
            ErrorMsg = string.Empty;
            var response = OrderFunc(orderinput, Timeout.Short);
            if (response == null)
            {
                // A null reply is treated as fatal and surfaces as BatchOrderProxyException
                // instead of a null return, which is reserved for nothing to send.
                throw new BatchOrderProxyException("未收到委托应答，无法继续操作。");
            }
            // Listeners get flag 'N' with the reply before it is returned to the caller.
            OnSentOrder('N', response);
            return response;
        }

        /// <summary>
        /// 是否已经委托未成交
        /// </summary>
        /// <returns></returns>
        public bool CanFillOrder()
        {
            // Counts serial numbers that block nothing: zero entries always count, and a nonzero
            // one counts only when a record with that OrigSerialNo exists and its status is
            // neither DI nor NI.
            List<long> slist = new List<long>();
            List<long> list;
            // Copies the set under its lock so the loop below does not run over a set being
            // changed.
            lock (SerialNoList)
            {
                list = SerialNoList.ToList();
            }
            foreach (var ss in list)
            {
                if (ss != 0)
                {
                    var r = RecordList.FirstOrDefault(x => x.OrigSerialNo == ss);
                    if (r != null)
                    {
                        if (r.StatusCode != "DI" && r.StatusCode != "NI")
                        {
                            slist.Add(ss);
                        }
                    }
                }
                else
                {
                    slist.Add(ss);
                }
            }
            // Every serial must count, nothing may be outstanding and quantity must remain, e.g.
            // SerialNoList {0}, UnKnockQty 0, TotalKnockQty 300 of 1000 gives true; an empty set
            // passes the count check.
            return slist.Count() == SerialNoList.Count && UnKnockQty == 0 && OrigOrderQty > TotalKnockQty;
        }

        /// <summary>
        /// 是否可以撤单
        /// </summary>
        /// <returns>true:可以撤单</returns>
        public bool CanWithdrawOrder(bool isManualWithdraw)
        {
            // False when RecordList is empty; the flag is passed straight to each record's
            // IsCanWithdraw.
            return RecordList.Any(x => x != null && x.IsCanWithdraw(isManualWithdraw));
        }

        /// <summary>
        /// 拆单是否失败
        /// </summary>
        /// <returns></returns>
        public bool SplitOrderIsFaild()
        {
            List<long> list;
            lock (SerialNoList)
            {
                list = SerialNoList.ToList();
            }
            
            // Zero serials and serials with no matching record are skipped; the first matched
            // record whose status is not NF gives false.
            foreach (var ss in list)
            {
                if (ss != 0)
                {
                    var r = RecordList.FirstOrDefault(x => x.OrigSerialNo == ss);
                    if (r != null)
                    {
                        if (r.StatusCode != "NF")
                        {
                            return false;
                        }
                    }
                }

            }
            // With no contradicting record, true only when at least one serial number exists, so
            // an empty set gives false.
            return list != null? list.Count() > 0 : false;
        }
        
        /// <summary>
        /// 添加标记
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool AddFlag(string key, object value)
        {
            // Null or blank keys are refused rather than throwing.
            if (string.IsNullOrWhiteSpace(key))
            {
                return false;
            }
            // Existing keys are not overwritten; EditFlag is the way to change a value.
            if (Flag.ContainsKey(key))
            {
                return false;
            }
            Flag.Add(key, value);
            return true;
        }

        /// <summary>
        /// 清除对应的标志
        /// </summary>
        /// <param name="key"></param>
        public void RemoveFlag(string key)
        {
            // A null key makes Dictionary.Remove throw ArgumentNullException; a missing key is
            // ignored.
            Flag.Remove(key);
        }

        /// <summary>
        /// 获取对应的标志
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public object GetFlag(string key)
        {
            object value;
            // A missing key leaves value null, so absent and stored-null flags look the same; a
            // null key throws.
            Flag.TryGetValue(key, out value);
            return value;
        }

        /// <summary>
        /// 编辑对应的标志
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool EditFlag(string key, object value)
        {
            // Only existing keys can be edited, the mirror of AddFlag's duplicate rule.
            if (!Flag.ContainsKey(key))
            {
                return false;
            }
            Flag[key] = value;
            return true;
        }

        #endregion

        #region Internal Method

        /// <summary>
        /// 转成委托参数格式
        /// </summary>
        /// <returns></returns>
        internal OrderItem ToFillOrderItem(PriceItem priceitem)
        {
            if (priceitem == null)
            {
                return null;
            }
            // Shares CanFillOrder's gate, so nothing is built while orders are outstanding or the
            // line is filled.
            if (!CanFillOrder())
            {
                return null;
            }
            var orderitem = OrigOrderItem;
            // Remaining quantity is original minus filled minus outstanding, e.g. 1000 - 600 - 150
            // = 250.
            orderitem.OrderQty = OrigOrderQty - TotalKnockQty - UnKnockQty;
            if (BSType == 'B')
            {
                //买方向时调整委托数量
                long fga = 0;
                // A zero lot size would make the modulo divide by zero, so fga stays 0 and the
                // quantity is left as is.
                if (Symbol.LowBuyQtyLimit != 0)
                {
                    fga = orderitem.OrderQty % Symbol.LowBuyQtyLimit;
                }
                if (filltype == FillType.FillOrKill)
                {
                    //一次全额
                    if (fga > 0)
                    {
                        // Fill-or-kill rounds up to a whole lot: remaining 250, lot 100 gives fga
                        // 50 and 250 - 50 + 100 = 300; otherwise it rounds down to 200, and a
                        // remainder of 50 becomes 0.
                        orderitem.OrderQty = orderitem.OrderQty - fga + Symbol.LowBuyQtyLimit;
                    }
                }
                else
                {
                    //有效多次，
                    orderitem.OrderQty = orderitem.OrderQty - fga;
                }
            }
            else
            {
                //卖方向的需要根据可用数量调整委托数量
                var acctpos = AcctID.Account.Position as SAcctPosition;
                // If the position is not an SAcctPosition or holds no record for this stock, the
                // sell quantity is sent unadjusted; otherwise OrderQtyHelper caps it by usable
                // quantity and MinLimitOrderQty.
                if (acctpos != null)
                {
                    var r = acctpos.GetRecord(orderitem.StkID, orderitem.ExchID) as PositionRecordBase;
                    if (r != null)
                    {
                        var usableqty = r.UsableQty;
                        orderitem.OrderQty = OrderQtyHelper.AdjustSellOrderQty(orderitem.OrderQty, usableqty, Symbol.MinLimitOrderQty);
                    }
                }
            }

            // Limit orders clear the market flag and market orders zero the price; any other price
            // type keeps the price and flag copied from the original item.
            if (priceitem.PriceType == OrderPriceType.LimitOrder)
            {
                //限价委托
                orderitem.OrderPrice = priceitem.Price;
                orderitem.MktOrderFlag = ' ';
            }
            else if (priceitem.PriceType == OrderPriceType.MarketOrder)
            {
                //市价委托
                orderitem.MktOrderFlag = priceitem.MktOrderFlg;
                orderitem.OrderPrice = 0;
            }
            return orderitem;
        }

        /// <summary>
        /// 创建下单类
        /// </summary>
        /// <returns></returns>
        private OrderInput OrderInputCreator()
        {
            // OrderMode is fixed at construction, while BatchSerialNo is an internal mutable field
            // read at the moment of each send.
            return new OrderInput
            {
                OrderMode = OrderMode,
                BatchSerialNo = BatchSerialNo
            };
        }

        #endregion 

        #region Event

        /// <summary>
        /// 属性服务
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 属性更新
        /// </summary>
        /// <param name="name"></param>
        protected void OnPropertyChanged(string name)
        {
            // Skips dispatching when nobody listens; otherwise the event is posted asynchronously,
            // so handlers run after the setter has already returned.
            if (PropertyChanged != null)
            {
                QuadeRia.Common.CommonDispatcher.Dispatcher.BeginInvoke(() =>
                {
                    // Handler is read again inside the posted action because subscribers may
                    // change between posting and running.
                    var handler = PropertyChanged;
                    if (handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs(name));
                    }
                });
            }            
        }

        /// <summary>
        /// 发送委托
        /// </summary>
        internal event EventHandler<SentOrderEventArgs> SentOrder;

        /// <summary>
        /// 发送委托
        /// </summary>
        /// <param name="flag">标志,N挂委托，W强制停止交易，L挂委托失败（包括拆单失败）</param>
        /// <param name="response">委托应答对象</param>
        void OnSentOrder(char flag, OrderANS response)
        {
            // Raised synchronously on the calling thread; the local copy keeps the null check and
            // the call on the same delegate.
            var handler = SentOrder;
            if (handler != null)
            {
                handler(this, new SentOrderEventArgs(flag, response));
            }
        }

        /// <summary>
        /// 委托返回更新
        /// </summary>
        /// <param name="record"></param>
        internal void OnOrderItemUpdate(OrderRecordBase record)
        {
            // Raised synchronously, passing both this line and the record that changed.
            var handler = OrderItemUpdate;
            if (handler != null)
            {
                handler(this, new OrderItemUpdateEventArgs(this, record));
            }
        }

        #endregion

    }
}
