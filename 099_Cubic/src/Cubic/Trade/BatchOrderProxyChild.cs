/*
 * Tracks one batch of orders after they are sent. It maps each order serial number back to the
 * order item it came from, gathers the matching order records into per-item info objects, and lets
 * the caller withdraw or re-send (fill) items. Record changes arrive from a multi-account query
 * tool, which uses RecordQueryFunc as its filter and gets its accounts in Init. Answers to sends
 * made by item infos arrive through their SentOrder events. Fill orders need the call order
 * BeginFillOrder, then AppendFillOrderItem per item, then CommitFillOrder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using QuadeRia.Common;
using Cubic.Connection;
using Protocol;
using QuadeRia.Common.Helpers;
namespace Cubic.Trade
{
    /// <summary>
    /// 批量委托代理，用于批量委托操作
    /// <para>以委托列表为蓝本，包含单个委托的<see cref="BatchOrderProxyItemInfo"/>。</para>
    /// <para>定义了批量委托的状态和操作方式</para>
    /// </summary>
    public class BatchOrderProxyChild   
    {
        #region Event
        /// <summary>
        /// State changed event.
        /// </summary>                                                                                    
        public event EventHandler<StateChangedEventArgs> StateChanged;

        /// <summary>
        /// Order item update event.
        /// </summary>
        public event EventHandler<OrderItemUpdateEventArgs> OrderItemUpdate;

        /// <summary>
        /// Serial number added event.
        /// </summary>
        internal event EventHandler<AddSerialNoEventArgs> AddSerialNo;
        #endregion

        #region Private Data Members

        /// <summary>
        /// Backing field for State; it changes only through the State setter, so every change
        /// raises StateChanged.
        /// </summary>
        private Char state;

        /// <summary>
        /// Sends an order input and returns its answer; SendFillOrder calls it, and the constructor
        /// rejects null.
        /// </summary>
        private Func<OrderInput, Timeout, OrderANS> OrderFunc;   

        /// <summary>
        /// Reports record add, update and other changes for the accounts added in Init, keeping
        /// only records that RecordQueryFunc accepts.
        /// </summary>
        private Tools.MultiAcctRecordTool RecordQueryTool;                                                            

        /// <summary>
        /// Copied into each OrderInput built by OrderInputCreator.
        /// </summary>
        private Int32 OrderMode;

        /// <summary>
        /// 大批次号
        /// </summary>
        internal Int64 BatchSerialNo=0;     

        /// <summary>
        /// 临时存储委托条目，用于操作可被拆分单条明细的委托内容
        /// </summary>
        private List<OrderItem> OrderItems;

        /// <summary>
        /// 临时存储委托响应回报中对应的条目处理异常信息
        /// </summary>
        private Dictionary<OrderItem, OrderANSDetailItem> OrderItemANSMsg;

        /// <summary>
        /// 所有涉及到此大批次的委托流水集合
        /// </summary>
        private HashSet<OrderRecordBase> AllRecords;    

        /// <summary>
        /// 委托流水号对应的料单字典
        /// </summary>
        private Dictionary<Int64,OrderItem> SerialNoToOrderItemDic;

        /// <summary>
        /// 委托料单对应的状态浏览字典
        /// </summary>
        private Dictionary<OrderItem, BatchOrderProxyItemInfo> OrderItemInfoDic;

        /// <summary>
        /// 临时保存需要补单的委托料单及价格
        /// </summary>
        private Dictionary<BatchOrderProxyItemInfo, PriceItem> FillOrderItemDic;

        /// <summary>
        /// 多单状态计数器
        /// </summary>
        private Int32 OrderItemInfoCount=0;

        /// <summary>
        /// 已计入完成的条目
        /// </summary>
        private HashSet<BatchOrderProxyItemInfo> FilledItemInfos = new HashSet<BatchOrderProxyItemInfo>();

        #endregion

        #region Public Data Members
        public char State
        {
            get
            {
                return state; 
            }
            private set
            {
                // Assigning the same value again raises no event, so handlers see only real
                // transitions, such as a change to '2' when every item has been counted as filled.
                if (state != value)
                {
                    char oldstate = this.state;
                    this.state = value;
                    OnStateChanged(oldstate, this.state);
                }
            }
        }
    
        /// <summary>
        /// 与大批次有关系的委托记录
        /// </summary>
        public ReadOnlyCollection<OrderRecordBase> Records
        {
            get
            {
                // Returns a snapshot. Records added later do not appear in a list already handed
                // out.
                return AllRecords.ToList().AsReadOnly();
            }
        }

        /// <summary>
        /// 全部处理成功
        /// </summary>
        public Boolean IsOrderAllSuccess { get; private set; }

        /// <summary>
        /// 批次状态请求/响应错误号
        /// </summary>
        public String ErrorCode { get; private set; }

        /// <summary>
        /// 批次状态请求/响应错误信息
        /// </summary>
        public String ErrorMsg { get; private set; }

        /// <summary>
        /// 大批次所有条目操作代理
        /// </summary>
        public ObservableCollection<BatchOrderProxyItemInfo> OrderItemInfos { get; private set; }

        #endregion

        #region Init
        /// <summary>
        /// 初始化准备提交的大批次合同流水
        /// </summary>
        /// <param name="orderitems">待下单的委托条目列表</param>
        /// <param name="ordermode">下单方式</param>
        /// <param name="_OrderFunc">下单方法</param>
        internal BatchOrderProxyChild(List<OrderItem> orderitems, Int32 ordermode, Int64 batchSerialNo, Dictionary<Int64, OrderItem> _SerialNoToOrderItemDic, Dictionary<OrderItem, BatchOrderProxyItemInfo> _OrderItemInfoDic, Func<OrderInput, Timeout, OrderANS> _OrderFunc)
        {
            // The check runs before any other field is set, so a null sender leaves no half-built
            // object.
            if (_OrderFunc == null)
                throw new ArgumentNullException("_OrderFunc");
            else
                OrderFunc = _OrderFunc;

                        
            this.OrderItems = orderitems;
            this.OrderMode = ordermode;
            this.BatchSerialNo = batchSerialNo;
            // OrderItemInfos is filled in Init, one entry per distinct info object.
            this.OrderItemInfos = new RWObservableCollection<BatchOrderProxyItemInfo>();
            this.AllRecords = new HashSet<OrderRecordBase>();
            this.SerialNoToOrderItemDic = new Dictionary<Int64, OrderItem>();
            this.OrderItemANSMsg = new Dictionary<OrderItem, OrderANSDetailItem>();
            this.OrderItemInfoDic = new Dictionary<OrderItem, BatchOrderProxyItemInfo>();
            this.FillOrderItemDic = new Dictionary<BatchOrderProxyItemInfo, PriceItem>();

            // The change handler is attached before Init adds accounts, so records reported while
            // accounts are being added still reach AddRecord or UpdateRecord.
            this.RecordQueryTool = new Tools.MultiAcctRecordTool(RecordQueryFunc);
            this.RecordQueryTool.RecordChgEvent += RecordQueryTool_RecordChgEvent;
            Init(_SerialNoToOrderItemDic, _OrderItemInfoDic);
        }

        /// <summary>
        /// Stores the caller's dictionaries by reference, replacing the empty ones made in the
        /// constructor. Serial numbers added later by OrderItemInfo_SentOrder or SendFillOrder
        /// therefore show up in the caller's dictionary as well.
        /// </summary>
        private void Init(Dictionary<Int64, OrderItem> _SerialNoToOrderItemDic, Dictionary<OrderItem, BatchOrderProxyItemInfo> _OrderItemInfoDic)
        {
            

            //拷贝委托条目
            this.SerialNoToOrderItemDic = _SerialNoToOrderItemDic;
            this.OrderItemInfoDic = _OrderItemInfoDic;
           
            foreach (OrderItem oi in SerialNoToOrderItemDic.Values)
            {
                // Null items are skipped, so a serial number mapped to null adds no account.
                if (oi != null)
                    RecordQueryTool.Add(oi.InternalAcctId);
            }

            // Each distinct info is counted once in OrderItemInfoCount. With 3 infos the counter
            // starts at 3, and UpdateOrderItemInfo counts it down to 0.
            foreach (var itemInfo in OrderItemInfoDic.Values)
            {
                if (!OrderItemInfos.Contains(itemInfo))
                {
                    OrderItemInfoCount++;
                    OrderItemInfos.Add(itemInfo);
                    // Links each info's own sends back to this batch, so their answers get mapped
                    // to serial numbers and records.
                    itemInfo.SentOrder += OrderItemInfo_SentOrder;
                }
            }
        }
        #endregion

        #region Private Method
        private void RecordQueryTool_RecordChgEvent(object sender, RecordChgEventArgs e)
        {
            // 'A' adds a record and 'U' updates one; every other state code is routed to
            // DeleteRecord.
            if (e.State == 'A')
            {
                AddRecord(e.Record);
            }
            else if (e.State == 'U')
            {
                UpdateRecord(e.Record);
            }
            else
            {
                DeleteRecord(e.Record);
            }
        }

        private void UpdateRecord(OrderRecordBase orb)
        {
            if (orb != null)
            {
                // Records whose OrigSerialNo is not mapped are ignored. A mapped item must also
                // have an entry in OrderItemInfoDic, or the indexer throws KeyNotFoundException.
                if (SerialNoToOrderItemDic.ContainsKey(orb.OrigSerialNo))
                {
                    OrderItem key = SerialNoToOrderItemDic[orb.OrigSerialNo];
                    UpdateOrderItemInfo(OrderItemInfoDic[key], orb);
                }
            }
        }

        private void AddRecord(OrderRecordBase orb)
        {
            if (orb != null)
            {
                // HashSet.Add returns false for a record already held, so a record reported twice
                // is attached to its item only once. An unmapped record is still kept in
                // AllRecords, but it is not attached to any item.
                if (this.AllRecords.Add(orb))
                {
                    OrderItem item;
                    if (SerialNoToOrderItemDic.TryGetValue(orb.OrigSerialNo, out item))
                    {
                        OrderItemInfoDic[item].RecordList.Add(orb);
                        UpdateOrderItemInfo(OrderItemInfoDic[item], orb);
                        // Raised only for newly added, mapped records. The handler receives the
                        // serial number and its original order item.
                        OnAddSerialNo(orb.OrigSerialNo, item);
                    }
                }
            }
        }

        private void UpdateOrderItemInfo(BatchOrderProxyItemInfo item, OrderRecordBase record)
        {
            // The batch-level OrderItemUpdate event is raised before the info itself updates, so
            // handlers of this event still see the info's previous totals.
            OnOrderItemUpdate(item, record);
            item.OnOrderItemUpdate(record);



            // The counter drops when an item's knocked quantity equals its original quantity;
            // each item is counted only once.
            if (item.TotalKnockQty == item.OrigOrderQty && FilledItemInfos.Add(item))
            {
                OrderItemInfoCount--;
                if (OrderItemInfoCount == 0)
                    State = '2';
            }
        }

        private void DeleteRecord(OrderRecordBase orb)
        { }


        /// <summary>
        /// Accepts a record only when it is non-null, its BatchSerialNo is nonzero, and that value
        /// is a key of SerialNoToOrderItemDic. A record with BatchSerialNo 0 is always rejected.
        /// </summary>
        private Boolean RecordQueryFunc(OrderRecordBase orderrecord)
        {
            Boolean accepted = false;
            if (orderrecord != null)
            {                
                if (orderrecord.BatchSerialNo != 0)
                {
                    if (SerialNoToOrderItemDic.Keys.Contains(orderrecord.BatchSerialNo))
                    {
                        accepted = true;
                    }
                }
            }
            return accepted;
        }

        /// <summary>
        /// Handles an answer to a send made by an info object. Each new serial number in the answer
        /// is mapped to that info's OrderItem, and any record already known to TradeCenter is added
        /// at once, so it does not have to wait for the query tool.
        /// </summary>
        private void OrderItemInfo_SentOrder(object sender, SentOrderEventArgs e)
        {
            if (sender != null && sender is BatchOrderProxyItemInfo)
            {
                BatchOrderProxyItemInfo item = sender as BatchOrderProxyItemInfo;
                if (e.OrderANS != null)
                {
                    foreach (OrderANSDetailItem ansitem in e.OrderANS.OrderANSItems)
                    {
                        // Null details and serial numbers that are already mapped are skipped, so
                        // repeated answers cannot make Dictionary.Add throw.
                        if (ansitem != null && !SerialNoToOrderItemDic.ContainsKey(ansitem.SerialNo))
                        {
                            SerialNoToOrderItemDic.Add(ansitem.SerialNo, item.OrderItem);
                            OrderRecordBase orb = TradeCenter.TraCenter.GetOrderRecordBySerialNo(ansitem.SerialNo);
                            if (orb != null)
                            {
                                AddRecord(orb);
                            }
                        }
                    }
                }
            }
        }
     
        #endregion

        #region Protected Method

        private void OnStateChanged(char OldState, char NewState)
        {
            if (StateChanged != null)
            {
                this.StateChanged(this, new StateChangedEventArgs(OldState, NewState));
            }
        }

       
        private void OnAddSerialNo(Int64 serialNo, OrderItem item)
        {
            if (AddSerialNo != null)
                AddSerialNo(this, new AddSerialNoEventArgs(serialNo, item));
        }

        private void OnOrderItemUpdate(BatchOrderProxyItemInfo item, OrderRecordBase record)
        {
            if (OrderItemUpdate != null)
                OrderItemUpdate(this, new OrderItemUpdateEventArgs(item, record));
        }

        #endregion

        #region Methods

        /// <summary>
        /// 构造委托输入，自动填充漏掉的信息
        /// </summary>
        /// <returns></returns>
        private OrderInput OrderInputCreator()
        {
            // Each fill send gets a fresh input. BatchFlag '1' overrides the constructor's default
            // '0', and the mode and batch serial number tie the send to this batch.
            var input = new OrderInput();
            //下单前重置下单批次标识，方式，批次流水号
            input.BatchFlag = '1';
            input.OrderMode = this.OrderMode;
            input.BatchSerialNo = this.BatchSerialNo;
            return input;
        }

        /// <summary>
        /// Splits on '^' and drops blank parts. For example, "12^^34^ " gives ["12", "34"], and a
        /// null or whitespace string gives an empty list.
        /// </summary>
        private List<String> SplitSerialNo(String SerialNo)
        {
            var result = new List<String>();
            if (!String.IsNullOrWhiteSpace(SerialNo))
            {
                var temp = SerialNo.Split(new Char[] { '^' });
                if (temp != null)
                {
                    foreach (var serial in temp)
                    {
                        if (!String.IsNullOrWhiteSpace(serial))
                            result.Add(serial);
                    }
                }
            }
            return result;
        }


        private void SendFillOrder(OrderInput input, Dictionary<OrderItem, BatchOrderProxyItemInfo> itemdic)
        {
            // Splitting replaces OrderList in place, so from here on each position may hold a
            // piece of one queued item. The answer details are matched to these pieces by index.
            input.TrySplitOrder();

            var ans = OrderFunc(input, Cubic.Connection.Timeout.Short);
            if (ans == null)
            {
                throw new BatchOrderProxyException("未收到委托应答，无法继续操作。");
            }


            // Example: one queued item of 250 with a buy limit of 100 becomes 3 lines, so the
            // answer must hold exactly 3 details, or the method throws before recording anything.
            if (ans.OrderANSItems.Count != input.OrderList.Count)
            {
                throw new BatchOrderProxyException("下单应答与下单条目数量不相等");
            }
            else
            {

                for (var i = 0; i < input.OrderList.Count; i++)
                {
                    var ansitem = ans.OrderANSItems[i];
                    if (ansitem.ErrCode != ErrorMessages.SUCCESS)
                    {
                        // A split piece points back through OrigOrderItem to the item that is a
                        // key of itemdic; an unsplit item is that key itself. The itemdic indexer
                        // throws if neither is a key.
                        var tempOrderItem = input.OrderList[i].OrigOrderItem ?? input.OrderList[i];
                        OrderItemANSMsg[itemdic[tempOrderItem].OrderItem] = ansitem;
                    }
                    else
                    {
                        var tempOrderItem = input.OrderList[i].OrigOrderItem ?? input.OrderList[i];
                        // A successful detail with serial number 0, or one whose item is not in
                        // itemdic, is skipped entirely, and no answer is stored for it.
                        // SerialNoToOrderItemDic.Add throws if the serial number is already
                        // mapped.
                        if (ansitem.SerialNo != 0 && itemdic.ContainsKey(tempOrderItem))
                        {
                            SerialNoToOrderItemDic.Add(ansitem.SerialNo, itemdic[tempOrderItem].OrderItem);
                            OrderRecordBase orb = TradeCenter.TraCenter.GetOrderRecordBySerialNo(ansitem.SerialNo);
                            if (orb != null)
                            {
                                AddRecord(orb);
                            }
                            OrderItemANSMsg[itemdic[tempOrderItem].OrderItem] = ansitem;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Releases the record query tool; after this the batch gets no further record updates.
        /// </summary>
        public void Dispose()
        {
            if (RecordQueryTool != null)
            {
                RecordQueryTool.Dispose();
            }
        }
        /// <summary>
        /// 对大批次的所有条目进行撤单操作
        /// </summary>
        public OrderResponse WithdrawAllOrder(int millisecondsTimeout = 5000)
        {
            if (OrderItemInfos != null)
            {
                List<OrderRecordBase> orderrecords = new List<OrderRecordBase>();
                // Only records for which IsCanWithdraw(true) holds are collected. An item's
                // ErrorMsg is cleared only if it has at least one such record, so items with
                // nothing to withdraw keep their last message.
                foreach (var item in OrderItemInfos)
                {
                    bool hasWithdrawable = false;
                    foreach (var record in item.RecordList)
                    {
                        if (record.IsCanWithdraw(true))
                        {
                            hasWithdrawable = true;
                            orderrecords.Add(record);
                        }
                    }
                    if (hasWithdrawable) item.ErrorMsg = string.Empty;
                }

                // All collected records go to TradeCenter in one call with the short timeout, even
                // when the list is empty.
                return TradeCenter.TraCenter.WithdrawOrder(orderrecords, Cubic.Connection.Timeout.Short,true);
            }
            return null;
        }

        public void BeginFillOrder()
        {
            // Starts a new fill queue, dropping anything appended since the last commit.
            FillOrderItemDic.Clear();
        }

        public void AppendFillOrderItem(BatchOrderProxyItemInfo item, OrderPriceType pricetype, double price = 0.0, char mktOrderFlg = ' ')
        {
            // Infos that do not belong to this batch are ignored. Appending the same info twice
            // before a commit makes Dictionary.Add throw.
            if (item != null && OrderItemInfos.Contains(item))
            {
                FillOrderItemDic.Add(item, new PriceItem(pricetype, price, mktOrderFlg));
            }
        }

        /// <summary>
        /// 根据补单队列进行补单
        /// </summary>
        public void CommitFillOrder()
        {
            // Each queued info is converted with its PriceItem. Results that are null or have a
            // quantity of 0 or less are left out, and itemdic maps each sent item back to its info
            // for SendFillOrder.
            if (FillOrderItemDic.Count > 0)
            {
                var input = OrderInputCreator();
                Dictionary<OrderItem, BatchOrderProxyItemInfo> itemdic = new Dictionary<OrderItem, BatchOrderProxyItemInfo>();
                foreach (var fillitem in FillOrderItemDic)
                {
                    OrderItem item = fillitem.Key.ToFillOrderItem(fillitem.Value);
                    if (item != null && item.OrderQty > 0)
                    {
                        //每次下单清除委托说明
                        fillitem.Key.ErrorMsg = string.Empty;
                        input.OrderList.Add(item);
                        itemdic.Add(item, fillitem.Key);
                    }
                }

                SendFillOrder(input, itemdic);
            }
            // If SendFillOrder throws, this line is not reached and the queue keeps its entries; a
            // successful commit empties it.
            FillOrderItemDic.Clear();
        }
        #endregion
    }

    /// <summary>
    /// Price choice for one queued fill item: price type, price (default 0.0) and flag (default '
    /// '), all fixed at construction.
    /// </summary>
    public class PriceItem
    {
        public OrderPriceType PriceType { get; private set; }

        public double Price { get; private set; }

        /// <summary>
        /// 现货市价委托标识
        /// </summary>
        public Char MktOrderFlg { get; private set; }

        public PriceItem(OrderPriceType pricetype, double price = 0.0, char mktOrderFlg = ' ')
        {
            PriceType = pricetype;
            Price = price;
            MktOrderFlg = mktOrderFlg;
        }
    }

    /// <summary>
    /// Carries the info and the record that caused it to change; raised before the info applies the
    /// record.
    /// </summary>
    public class OrderItemUpdateEventArgs : EventArgs
    {

        public BatchOrderProxyItemInfo OrderItem { get; private set; }

        public OrderRecordBase OrderRecord { get; private set; }

        internal OrderItemUpdateEventArgs(BatchOrderProxyItemInfo orderitem, OrderRecordBase orderrecord)
        {
            this.OrderItem = orderitem;
            this.OrderRecord = orderrecord;
        }
    }



    /// <summary>
    /// Passed by an info's SentOrder event; OrderANS carries the answer whose details
    /// OrderItemInfo_SentOrder maps to serial numbers.
    /// </summary>
    internal class SentOrderEventArgs : EventArgs
    {
        internal char OrderFlag { get; private set; }
        internal OrderANS OrderANS { get; private set; }
        internal SentOrderEventArgs(char flag, OrderANS ans)
        {
            this.OrderFlag = flag;
            this.OrderANS = ans;
        }
    }   
 }
