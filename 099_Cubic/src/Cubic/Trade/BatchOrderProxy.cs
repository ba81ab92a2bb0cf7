/*
 * Submits one batch of orders, or rebuilds one from existing order records, and keeps per-item
 * totals up to date as order records change. Each order serial number the server returns is mapped
 * to the original order item in SerialNoToOrderItemDic. The record tool's filter, RecordQueryFunc,
 * accepts only records whose OrigSerialNo is already in that map, so AddSerialNo must register a
 * serial before its records count. Each accepted record change reruns UpdateOrderItemInfo for its
 * BatchOrderProxyItemInfo, which raises OrderItemUpdate and moves State to '1' or, once every
 * tracked item is complete, to '2'. Follow-up fill orders go through BeginFillOrder, then
 * AppendFillOrderItem, then CommitFillOrder.
 */
using QuadeRia.Common;
using QuadeRia.Common.Helpers;

using Cubic.Connection;
using Cubic.Trade.Tools;
using Cubic.Trade.ViewInterface;

using Protocol;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;

using Timeout = Cubic.Connection.Timeout;

namespace Cubic.Trade
{
    /// <summary>
    /// 批量下单代理对象
    /// 用于保存批量下单信息，及汇总查询情况
    /// </summary>
    public class BatchOrderProxy : IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// Adapts the trade center's OrderResponse into an OrderANS and returns null when the
        /// response is null. Detail rows are added in the response's order, and FirstSentNewOrder
        /// and SendFillOrder pair them by index with the submitted order list.
        /// </summary>
        public static readonly Func<OrderInput, Cubic.Connection.Timeout, OrderANS> DefaultOrderFunc = (x, t) =>
        {
            OrderResponse response =
                Cubic.Trade.TradeCenter.TraCenter.Order(x, t);
            OrderANS ans = null;
            if (response != null)
            {
                ans = new OrderANS();
                ans.IsOrderAllSuccess = response.IsOrderAllSuccess;
                if (response.TRDTradeOrderANS != null)
                {
                    ans.OrderANSMessage = response.TRDTradeOrderANS;
                    ans.BatchSerialNo = response.TRDTradeOrderANS.BatchSerialNo;
                    ans.FailCount = response.TRDTradeOrderANS.FailCount;
                    ans.SuccessCount = response.TRDTradeOrderANS.SuccessCount;
                    // When the answer carries no ErrorMessage, ErrCode and ErrMsg keep their
                    // defaults.
                    if (response.TRDTradeOrderANS.ErrorMessage != null)
                    {
                        ans.ErrCode = response.TRDTradeOrderANS.ErrorMessage.ErrCode;
                        ans.ErrMsg = response.TRDTradeOrderANS.ErrorMessage.ErrMsg;
                    }

                    if (response.TRDTradeOrderANS.TradeOrderDetailsGroup != null)
                    {
                        foreach (Protocol.TRDTradeOrderANS.TradeOrderDetails.TradeOrderDetailsItem item in
                            response.TRDTradeOrderANS.TradeOrderDetailsGroup)
                        {
                            ans.OrderANSItems.Add(new OrderANSDetailItem(item));
                        }
                    }
                }
            }
            return ans;
        };

        /// <summary>
        /// 委托回报分组
        /// </summary>
        public static readonly Func<List<OrderRecordBase>, List<Tuple<OrderItem, List<OrderRecordBase>>>> DefaultRearrangeRecordFunc = records =>
        {
            List<Tuple<OrderItem, List<OrderRecordBase>>> ret = new List<Tuple<OrderItem, List<OrderRecordBase>>>();
            // Only records with ByPatchSerialNo 0 are grouped here; merged records are mapped
            // afterwards by the restore constructor. Example: two records for the same account,
            // side, exchange, stock, flags and price, with quantities 100 and 200, become one
            // OrderItem with OrderQty 300, paired with both records.
            var keygroup =
                records.Where(x => x.ByPatchSerialNo == 0)
                .GroupBy(x => new
                {
                    x.InternalAcctId, x.BSType, x.ExchID, 
                    x.StkId, x.OCFlag, x.RegID, 
                    x.OrderPrice, x.MktOrderFlag, x.OrderTypeFlag, x.OrderTypeDetailFlag
                });

            foreach (var listgroup in keygroup)
            {
                OrderItem item =
                    new Cubic.Trade.OrderItem()
                    {
                        InternalAcctId = listgroup.Key.InternalAcctId,
                        ByPatchSerialNo = 0,
                        RegID = listgroup.Key.RegID,
                        BSType = listgroup.Key.BSType,
                        OCFlag = listgroup.Key.OCFlag,
                        ExchID = listgroup.Key.ExchID,
                        StkID = listgroup.Key.StkId,
                        OrderTypeFlag = listgroup.Key.OrderTypeFlag,
                        OrderTypeDetailFlag = listgroup.Key.OrderTypeDetailFlag,
                        MktOrderFlag = listgroup.Key.MktOrderFlag,
                        OrderPrice = listgroup.Key.OrderPrice,
                        OrderQty = listgroup.Sum(x => x.OrderQty)
                    };
                // Each group's records are copied into a new list so the result does not depend on
                // the LINQ grouping.
                ret.Add(new Tuple<OrderItem, List<OrderRecordBase>>(item, new List<OrderRecordBase>(listgroup.ToList())));
            }
            return ret;   
        };

        /// <summary>
        /// Starts at '0'. The code sets '1' while work is open or partly accepted, '2' when all
        /// tracked items complete, and '3' when the first submission had no successes.
        /// </summary>
        private char state = '0';
        /// <summary>
        /// Every record accepted through AddRecord, used to tell a first sighting from a repeat;
        /// duplicates are decided by OrderRecordBase's own equality.
        /// </summary>
        private readonly HashSet<OrderRecordBase> AllRecords = new HashSet<OrderRecordBase>();
        /// <summary>
        /// Maps each order serial number to the original OrderItem it belongs to. It also acts as
        /// the record filter, and writes go through a double check under the dictionary's
        /// ICollection.SyncRoot.
        /// </summary>
        private readonly Dictionary<long, OrderItem> SerialNoToOrderItemDic = new Dictionary<long, OrderItem>();
        /// <summary>
        /// Latest answer detail per original item; later submissions overwrite earlier entries for
        /// the same item.
        /// </summary>
        private readonly Dictionary<OrderItem, OrderANSDetailItem> OrderItemANSMsg = new Dictionary<OrderItem, OrderANSDetailItem>();
        /// <summary>
        /// Keyed by the original, unsplit OrderItem, so all split pieces and fill orders of one
        /// item roll up into one info object.
        /// </summary>
        private readonly Dictionary<OrderItem, BatchOrderProxyItemInfo> OrderItemInfoDic = new Dictionary<OrderItem, BatchOrderProxyItemInfo>();
        /// <summary>
        /// Fill orders staged between BeginFillOrder and CommitFillOrder, each info with the price
        /// to use.
        /// </summary>
        private readonly Dictionary<BatchOrderProxyItemInfo, PriceItem> FillOrderItemDic = new Dictionary<BatchOrderProxyItemInfo, PriceItem>();

        /// <summary>
        /// 下单方法
        /// </summary>
        private readonly Func<OrderInput, Timeout, OrderANS> OrderFunc;

        /// <summary>
        /// Handed to every BatchOrderProxyItemInfo this proxy creates.
        /// </summary>
        private readonly FillType filltype;

        /// <summary>
        /// 委托模式
        /// </summary>
        private readonly int OrderMode;

        /// <summary>
        /// 原始委托条目
        /// </summary>
        private readonly List<OrderItem> OrderItems;

        /// <summary>
        /// 状态改变事件
        /// </summary>
        public event EventHandler<StateChangedEventArgs> StateChanged;

        /// <summary>
        /// 委托条目状态改变事件
        /// </summary>
        public event EventHandler<OrderItemUpdateEventArgs> OrderItemUpdate;

        /// <summary>
        /// 当前状态
        /// </summary>
        public char State
        {
            get
            {
                return state;
            }
            private set
            {
                // StateChanged fires only on a real change, so setting '1' repeatedly raises
                // nothing after the first time.
                if (state != value)
                {
                    var oldState = state;
                    state = value;
                    OnStateChanged(oldState, state);
                }
            }
        }

        /// <summary>
        /// Number of tracked item infos not yet complete. It is incremented whenever an info is
        /// added and decremented in UpdateOrderItemInfo on the update where an item first reports
        /// complete; reaching 0 sets State to '2'.
        /// </summary>
        private int OrderItemInfoCount;
        /// <summary>
        /// 回报查询工具
        /// </summary>
        private readonly MultiAcctRecordTool RecordQueryTool;

        /// <summary>
        /// 是否全部下单成功
        /// </summary>
        public bool IsOrderAllSuccess { get; private set; }

        /// <summary>
        /// 是否错误代理
        /// </summary>
        public bool IsErrorProxy { get; private set; }

        /// <summary>
        /// 错误代码
        /// </summary>
        public string ErrorCode { get; private set; }

        /// <summary>
        /// 错误消息
        /// </summary>
        public string ErrorMsg { get; private set; }

        /// <summary>
        /// 委托回报
        /// </summary>
        public ReadOnlyCollection<OrderRecordBase> Records
        {
            get
            {
                // Returns a read-only snapshot copy of the set, so later records do not appear in
                // a list already handed out.
                return AllRecords.ToList().AsReadOnly();
            }
        }

        /// <summary>
        /// 逐个委托错误
        /// </summary>
        public ReadOnlyCollection<OrderANSDetailItem> ANSMsgList
        {
            get
            {
                // One entry per original item, holding the last answer detail received for it.
                return OrderItemANSMsg.Values.ToList().AsReadOnly();
            }
        }

        /// <summary>
        /// 批量委托条目集合
        /// </summary>
        public ObservableCollection<BatchOrderProxyItemInfo> OrderItemInfos { get; private set; }

        /// <summary>
        /// 首次下单应答
        /// </summary>
        public OrderANS FirstOrderANS { get; private set; }

        /// <summary>
        /// 批量委托号
        /// </summary>
        public long BatchSerialNo { get; private set; }

        /// <summary>
        /// 基础构造函数
        /// </summary>
        /// <param name="orderfunc">委托函数</param>
        /// <param name="_filltype">补单方式</param>
        private BatchOrderProxy(Func<OrderInput, Timeout, OrderANS> orderfunc, FillType _filltype)
        {
            OrderItemInfos = new RWObservableCollection<BatchOrderProxyItemInfo>();
            // RecordQueryFunc is the filter, so the tool only reports records whose serial numbers
            // this proxy has registered.
            RecordQueryTool = new MultiAcctRecordTool(RecordQueryFunc);
            RecordQueryTool.RecordChgEvent += RecordQueryTool_RecordChgEvent;
            // A null order function falls back to DefaultOrderFunc.
            OrderFunc = orderfunc ?? DefaultOrderFunc;
            filltype = _filltype;
        }

        /// <summary>
        /// 初始化批量委托代理，进行首次下单
        /// </summary>
        /// <param name="orderitems">初始待委托条目</param>
        /// <param name="ordermode">委托模式</param>
        /// <param name="timeout">超时时间</param>
        /// <param name="orderfunc">委托函数</param>
        private BatchOrderProxy(System.Collections.Generic.List<OrderItem> orderitems, int ordermode, Timeout timeout,
            Func<OrderInput, Timeout, OrderANS> orderfunc, FillType _filltype)
            : this(orderfunc, _filltype)
        {
            // A null or empty item list throws BatchOrderProxyException before anything is sent.
            if (orderitems == null || orderitems.Count == 0)
                throw new BatchOrderProxyException("下单数据不能为空");
            OrderItems = orderitems;
            OrderMode = ordermode;
            // Splitting may attach an OrigOrderItem to pieces; such pieces are tracked below under
            // that original item.
            OrderInput.TrySplitOrder(orderitems);
            orderitems.RemoveAll(x => x == null);
            if (orderitems != null)
            {
                foreach (OrderItem item in orderitems)
                {
                    // Every account in the batch is registered with the query tool, including
                    // accounts of pieces whose info fails to build.
                    RecordQueryTool.Add(item.InternalAcctId);
                    // Unsplit items get an info keyed by themselves; split pieces share one info
                    // keyed by their OrigOrderItem, created for the first piece and skipped for
                    // the rest.
                    if (item.OrigOrderItem == null)
                    {
                        if (!OrderItemInfoDic.ContainsKey(item))
                        {
                            BatchOrderProxyItemInfo info =
                                null;
                            // An item whose info constructor throws is logged and skipped for
                            // tracking, but it still stays in orderitems and is sent below.
                            try
                            {
                                info = new BatchOrderProxyItemInfo(item, filltype,
                                    OrderFunc, OrderMode);
                            }
                            catch (Exception ex)
                            {
                                LogHelper.LogErrMsg(ex);
                                continue;
                            }
                            Interlocked.Increment(ref OrderItemInfoCount);
                            OrderItemInfoDic.Add(item, info);
                            OrderItemInfos.Add(info);
                            // Orders an info sends by itself are reported through SentOrder so
                            // their serial numbers get mapped too.
                            info.SentOrder += OrderItemInfo_SentOrder;
                        }
                    }
                    else
                    {
                        if (!OrderItemInfoDic.ContainsKey(item.OrigOrderItem))
                        {
                            BatchOrderProxyItemInfo info =
                                null;
                            try
                            {
                                info = new BatchOrderProxyItemInfo(item.OrigOrderItem, filltype,
                                    OrderFunc, OrderMode);
                            }
                            catch (Exception ex)
                            {
                                LogHelper.LogErrMsg(ex);
                                continue;
                            }
                            Interlocked.Increment(ref OrderItemInfoCount);
                            OrderItemInfoDic.Add(item.OrigOrderItem, info);
                            OrderItemInfos.Add(info);
                            info.SentOrder += OrderItemInfo_SentOrder;
                        }
                    }
                }
                // BatchSerialNo is still 0 here, so the first submission carries no batch number
                // and the answer supplies it.
                OrderInput input = OrderInputCreator();
                input.OrderList = orderitems;
                // FirstSentNewOrder throws on a null answer, so FirstOrderANS is non-null once
                // this line returns.
                FirstOrderANS = FirstSentNewOrder(input, timeout);
                if (FirstOrderANS != null)
                    BatchSerialNo = FirstOrderANS.BatchSerialNo;

                // Every info gets the batch number so orders it sends later join the same batch.
                foreach (BatchOrderProxyItemInfo info in OrderItemInfos)
                {
                    if (info != null)
                        info.BatchSerialNo = BatchSerialNo;
                }
            }
            // Example: five items with three accepted gives IsOrderAllSuccess false, SuccessCount
            // 3 and State '1'; with none accepted, State becomes '3' and the first error code and
            // message are kept.
            if (FirstOrderANS != null && FirstOrderANS.IsOrderAllSuccess)
            {
                State = '1';
                IsOrderAllSuccess = true;
            }
            else
            {
                if (FirstOrderANS.ErrCode != null)
                {
                    ErrorCode = FirstOrderANS.ErrCode.ToString();
                    ErrorMsg = FirstOrderANS.ErrMsg;
                }

                if (FirstOrderANS.SuccessCount == null ||
                    FirstOrderANS.SuccessCount == 0)
                    State = '3';
                else
                    State = '1';

                IsOrderAllSuccess = false;
            }
        }

        /// <summary>
        /// 错误代理构造函数
        /// </summary>
        /// <param name="errcode">错误码</param>
        /// <param name="errmsg">错误消息</param>
        private BatchOrderProxy(string errcode, string errmsg)
        {
            // This constructor does not chain to the base constructor, so OrderItemInfos,
            // RecordQueryTool, OrderFunc and OrderItems stay null and State stays '0'. It is
            // created when the confirmation dialog does not return SentOrder.
            ErrorCode = errcode;
            ErrorMsg = errmsg;
            IsErrorProxy = true;
            IsOrderAllSuccess = false;
        }

        /// <summary>
        /// 从已委托数据恢复代理构造函数
        /// </summary>
        /// <param name="batchSerialNo">批量委托号</param>
        /// <param name="orderfunc">委托函数</param>
        /// <remarks>
        /// 限用于当前session的委托数据
        /// </remarks>
        private BatchOrderProxy(long batchSerialNo, Func<OrderInput, Timeout, OrderANS> orderfunc, FillType _filltype,
            Func<List<OrderRecordBase>, List<Tuple<OrderItem, List<OrderRecordBase>>>> rearrangerecordfunc = null)
            : this(orderfunc,_filltype)
        {
            // A restored batch starts as State '1' with IsOrderAllSuccess true; the original
            // answers are not looked up.
            BatchSerialNo = batchSerialNo;
            State = '1';
            OrderItems = new List<OrderItem>();
            IsOrderAllSuccess = true;
            // Restricts the query tool to this batch number from the start.
            RecordQueryTool.BatchSerialNo = batchSerialNo;
            var recordList =
                Cubic.Trade.TradeCenter.TraCenter.GetOrderRecordByFunc(x => x.BatchSerialNo == batchSerialNo);
            if (recordList == null || recordList.Count == 0)
                throw new BatchOrderProxyException(string.Format("根据批量委托号{0} 查询相关回报数据失败。", batchSerialNo))
                {};
            // The mode is taken from the first record found, and all records of the batch are
            // assumed to share it.
            OrderMode = recordList.FirstOrDefault().OrderMode;
            // Throws when the grouping yields nothing, so a restored proxy has at least one
            // original item.
            var rec = (rearrangerecordfunc ?? DefaultRearrangeRecordFunc).Invoke(recordList);
            if (rec == null || rec.Any() == false)
                throw new BatchOrderProxyException(string.Format("根据批量委托号{0} 恢复原始委托信息失败。", batchSerialNo))
                { };

            //先处理本地委托，确定原始委托号
            foreach (var item in rec)
            {
                // Each group's item is added to OrderItems even when its info fails to build, but
                // then none of its serial numbers are mapped.
                RecordQueryTool.Add(item.Item1.InternalAcctId);
                OrderItems.Add(item.Item1);
                BatchOrderProxyItemInfo info =
                    null;
                try
                {
                    info = new BatchOrderProxyItemInfo(item.Item1, filltype,
                        OrderFunc, OrderMode);
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg(ex);
                }

                if (info != null)
                {
                    info.BatchSerialNo = batchSerialNo;
                    OrderItemInfoDic.Add(item.Item1, info);
                    Interlocked.Increment(ref OrderItemInfoCount);
                    OrderItemInfos.Add(info);
                    foreach (OrderRecordBase orderrecord in item.Item2)
                    {
                        // Mapping through AddSerialNo also makes the first serial of the group the
                        // item's ByPatchSerialNo and loads any record already held for it.
                        AddSerialNo(orderrecord.OrigSerialNo, item.Item1);
                    }

                    info.SentOrder += OrderItemInfo_SentOrder;
                }
            }

            //再处理以批量合并的委托
            foreach (var orderrecord in recordList.OrderBy(x=>x.AcctID).ThenBy(x=>x.OrigSerialNo))
            {
                if (orderrecord.ByPatchSerialNo != 0)
                {
                    // The indexer throws KeyNotFoundException when the serial named by
                    // ByPatchSerialNo was not mapped in the first pass.
                    AddSerialNo(orderrecord.OrigSerialNo, SerialNoToOrderItemDic[orderrecord.ByPatchSerialNo]);
                }
            }
        }

        /// <summary>
        /// 添加撤单成员
        /// </summary>
        /// <param name="proxyItemInfo"></param>
        /// <param name="item"></param>
        /// <param name="orderRecords"></param>
        public void AddRecallItem(BatchOrderProxyItemInfo proxyItemInfo, OrderItem item, List<OrderRecordBase> orderRecords)
        {
            // Returns without adding anything when the batch already holds an item with the same
            // stock, exchange and side.
            if (OrderItems.Any(p => p.StkID == item.StkID && p.ExchID == item.ExchID && p.BSType == item.BSType))
                return;
            OrderItems.Add(item);
            OrderItemInfoDic.Add(item, proxyItemInfo);
            OrderItemInfos.Add(proxyItemInfo);
            Interlocked.Increment(ref OrderItemInfoCount);
            foreach (OrderRecordBase record in orderRecords)
            {
                // Zero serials are not mapped, and the check is repeated inside the lock so two
                // threads cannot add the same key.
                if (record.OrigSerialNo != 0 && !SerialNoToOrderItemDic.ContainsKey(record.OrigSerialNo))
                {
                    bool entered = false;
                    try
                    {
                        Monitor.Enter((SerialNoToOrderItemDic as ICollection).SyncRoot, ref entered);
                        if (!SerialNoToOrderItemDic.ContainsKey(record.OrigSerialNo))
                        {
                            SerialNoToOrderItemDic.Add(record.OrigSerialNo, item);
                        }
                    }
                    finally
                    {
                        if (entered)
                            Monitor.Exit((SerialNoToOrderItemDic as ICollection).SyncRoot);
                    }
                }
                //复制委托中的委托号
                BatchOrderProxyItemInfo info = null;
                if (OrderItemInfoDic.TryGetValue(item, out info))
                {
                    bool entered = false;
                    try
                    {
                        Monitor.Enter(info.SerialNoList, ref entered);
                        info.SerialNoList.Add(record.OrigSerialNo);
                    }
                    finally
                    {
                        if (entered)
                            Monitor.Exit(info.SerialNoList);
                    }
                    //串号为空则串联
                    if (item.ByPatchSerialNo == 0)
                        item.ByPatchSerialNo = record.OrigSerialNo;
                }
                // Records passed in here go straight into the info's RecordList and are not added
                // to AllRecords.
                proxyItemInfo.RecordList.Add(record);
            }
        }

        /// <summary>
        /// 执行首次委托
        /// </summary>
        /// <param name="input">委托数据输入</param>
        /// <param name="timeout">超时时间</param>
        /// <returns>返回委托应答</returns>
        private OrderANS FirstSentNewOrder(OrderInput input, Timeout timeout)
        {
            // Answers are paired with OrderList by position, so the counts must match or a
            // BatchOrderProxyException is thrown.
            input.BatchFlag = '1';
            OrderANS orderans = OrderFunc.Invoke(input, timeout);
            if (orderans == null)
                throw new BatchOrderProxyException("首次下单应答为空");
            else if (orderans.OrderANSItems.Count != input.OrderList.Count)
                throw new BatchOrderProxyException("下单应答与下单条目数量不相等");

            HashSet<OrderItem> resultset = new HashSet<OrderItem>();
            for (int i = 0; i < input.OrderList.Count; i++)
            {
                OrderANSDetailItem detail = orderans.OrderANSItems[i];
                // A rejected piece still has its original item kept with its error detail. An
                // accepted piece is kept only when it got a non-zero serial, which is then mapped
                // to the original item.
                if (detail.ErrCode != ErrorMessages.SUCCESS)
                {
                    // Example: an item split into two pieces accepted as serials 101 and 102 maps
                    // both serials to the original item, and OrderItemANSMsg keeps the detail for
                    // 102.
                    OrderItem item = input.OrderList[i].OrigOrderItem ?? input.OrderList[i];
                    resultset.Add(item);
                    OrderItemANSMsg[item] = detail;
                }
                else
                {
                    OrderItem item = input.OrderList[i].OrigOrderItem ?? input.OrderList[i];
                    if (detail.SerialNo != 0)
                    {
                        resultset.Add(item);
                        AddSerialNo(detail.SerialNo, item);
                    }
                    OrderItemANSMsg[item] = detail;
                }
            }
            // Replaces the input's list with the distinct original items that failed or received a
            // serial; the caller's orderitems list object is not changed.
            input.OrderList = resultset.ToList();
            return orderans;
        }

        /// <summary>
        /// 回报数据变化事件
        /// </summary>
        /// <param name="sender">QueryTool</param>
        /// <param name="e">变化事件</param>
        void RecordQueryTool_RecordChgEvent(object sender, RecordChgEventArgs e)
        {
            // The first record event fixes the tool's batch number when it was not set yet.
            if (RecordQueryTool != null)
            {
                if (RecordQueryTool.BatchSerialNo == null)
                    RecordQueryTool.BatchSerialNo = e.Record.BatchSerialNo;
            }

            // An 'A' record that AddRecord has already seen is handled as an update instead. 'U'
            // updates, and any other state goes to DeleteRecord.
            if (e.State == 'A')
            {
                if (!AddRecord(e.Record))
                    UpdateRecord(e.Record);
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

        /// <summary>
        /// Records with OrigSerialNo 0, null records and records whose serial is not yet mapped are
        /// all rejected.
        /// </summary>
        private bool RecordQueryFunc(OrderRecordBase orderrecord)
        {
            bool result = false;
            if (orderrecord != null && orderrecord.OrigSerialNo != 0)
            {
                if (SerialNoToOrderItemDic.ContainsKey(orderrecord.OrigSerialNo))
                    result = true;
            }
            return result;
        }

        /// <summary>
        /// 更新委托信息
        /// </summary>
        /// <param name="orb"></param>
        private void UpdateRecord(OrderRecordBase orb)
        {
            OrderItem orderitem;
            // Totals are recomputed from the records already in the info's RecordList; this method
            // does not add the changed record to that list.
            if (orb != null && SerialNoToOrderItemDic.TryGetValue(orb.OrigSerialNo, out orderitem))
            {
                BatchOrderProxyItemInfo info;
                OrderItemInfoDic.TryGetValue(orderitem, out info);
                UpdateOrderItemInfo(info, orb);
            }
        }

        /// <summary>
        /// 添加委托数据
        /// </summary>
        /// <param name="orb"></param>
        private bool AddRecord(OrderRecordBase orb)
        {
            bool result = false;
            lock (AllRecords)
            {
                // HashSet.Add returns true only the first time a record is seen, which tells the
                // event handler whether to fall back to UpdateRecord.
                result = AllRecords.Add(orb);
            }
            //加入明细表
            OrderItem item;
            BatchOrderProxyItemInfo detailinfo;
            // A record whose serial is not mapped still enters AllRecords but joins no info's
            // RecordList.
            if (result && SerialNoToOrderItemDic.TryGetValue(orb.OrigSerialNo, out item)
                && OrderItemInfoDic.TryGetValue(item, out detailinfo))
            {
                detailinfo.RecordList.Add(orb);
                UpdateOrderItemInfo(detailinfo, orb);
            }

            return result;
        }

        /// <summary>
        /// 删除委托数据
        /// </summary>
        /// <param name="orb"></param>
        private void DeleteRecord(OrderRecordBase orb)
        {
        }

        /// <summary>
        /// 更新委托条目
        /// </summary>
        /// <param name="item">委托条目信息</param>
        /// <param name="orderrecord">申报数据</param>
        private void UpdateOrderItemInfo(BatchOrderProxyItemInfo item, OrderRecordBase orderrecord)
        {
            // A null info, as when an item's info failed to build, is ignored.
            if (item == null)
                return;

            lock (item.SyncRoot)
            {
                // A completed item is frozen: later records change neither its totals nor
                // OrderItemInfoCount.
                if (item.IsComplete)
                    return;
                long vWithDrawQty = 0,
                    vTotalKnockQty = 0 ,
                    vUnKnockQty = 0,
                    vTotalOrderQty = 0;
                double vTotalKnockAmt = 0,
                    vKnockAvgPrice = 0,
                    vTotalCommission = 0;

                // Totals are rebuilt from scratch over all records each time, so repeated updates
                // for the same record do not double count.
                foreach (var dt in item.RecordList)
                {
                    vTotalOrderQty += dt.OrderQty;
                    vWithDrawQty += dt.WithdrawQty;
                    vTotalKnockQty += dt.TotalKnockQty;
                    vUnKnockQty += dt.UnKnockQty;
                    vTotalKnockAmt = (double)((ExDouble)vTotalKnockAmt + dt.TotalKnockAmt);
                    vTotalCommission = (double)((ExDouble)vTotalCommission + dt.TotalCommission);
                    // Accumulates price times knocked quantity, which is divided by the total
                    // below. Example: 100 at 10.0 plus 300 at 10.4 gives 4120 / 400 = 10.3.
                    vKnockAvgPrice = (double)((ExDouble)vKnockAvgPrice + dt.KnockAvgPrice * (ExDouble)dt.TotalKnockQty);
                }

                item.TotalOrderQty = vTotalOrderQty;
                item.WithdrawQty = vWithDrawQty;
                item.TotalKnockQty = vTotalKnockQty;
                item.UnKnockQty = vUnKnockQty;
                // Example: OrigOrderQty 500 with 400 knocked gives DiffQty 100.
                item.DiffQty = item.OrigOrderQty - vTotalKnockQty;
                item.TotalKnockAmt = vTotalKnockAmt;
                item.TotalCommission = vTotalCommission;
                item.KnockAvgPrice = vTotalKnockQty == 0 ? 0 : vKnockAvgPrice / vTotalKnockQty;
                // The record's error message is copied only for status codes NF and DF.
                if (orderrecord.StatusCode == "NF" ||
                    orderrecord.StatusCode == "DF")
                {
                    item.ErrorMsg = orderrecord.ErrMsg;
                }
                // The proxy's listeners run before the item's own update, and IsComplete is read
                // only after the item has processed the record.
                this.OnOrderItemUpdate(item, orderrecord);
                item.OnOrderItemUpdate(orderrecord);
                if (!item.IsComplete)
                {
                    State = '1';
                }
                else if (Interlocked.Decrement(ref OrderItemInfoCount) == 0)
                {
                    State = '2';
                }
            }
        }

        /// <summary>
        /// 状态改变事件
        /// </summary>
        /// <param name="OldState">老状态</param>
        /// <param name="NewState">新状态</param>
        private void OnStateChanged(char OldState, char NewState)
        {
            // Raised synchronously on the changing thread; from UpdateOrderItemInfo this happens
            // while the item's SyncRoot is held.
            if (StateChanged != null)
                StateChanged(this, new StateChangedEventArgs(OldState, NewState));
        }

        /// <summary>
        /// 委托条目更新事件
        /// </summary>
        /// <param name="item">委托条目</param>
        /// <param name="record">申报数据</param>
        private void OnOrderItemUpdate(BatchOrderProxyItemInfo item,
            OrderRecordBase record)
        {
            if (OrderItemUpdate != null)
                OrderItemUpdate(this, new OrderItemUpdateEventArgs(item, record));
        }

        /// <summary>
        /// 委托输入数据构造
        /// </summary>
        /// <returns></returns>
        private OrderInput OrderInputCreator()
        {
            // Uses the current BatchSerialNo, so fill orders built from it are sent under the same
            // batch.
            return new OrderInput()
            {
                BatchFlag = '1',
                OrderMode = OrderMode,
                BatchSerialNo = BatchSerialNo,
            };
        }

        private const char split_char = '^';
        /// <summary>
        /// 分隔委托主、附属委托号
        /// </summary>
        /// <param name="SerialNo"></param>
        /// <returns></returns>
        private System.Collections.Generic.List<string> SplitSerialNo(string SerialNo)
        {
            System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
            if (!string.IsNullOrWhiteSpace(SerialNo))
            {
                var items = SerialNo.Split(new char[] { split_char });
                if (items != null)
                {
                    foreach (var item in items)
                    {
                        if (!string.IsNullOrWhiteSpace(item))
                            result.Add(item);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 添加委托号与委托条目映射
        /// </summary>
        /// <param name="serialNo"></param>
        /// <param name="orderitem"></param>
        private void AddSerialNo(long serialNo, OrderItem orderitem)
        {
            // Zero and already-known serials are ignored entirely: no list entry, no
            // ByPatchSerialNo change and no record fetch.
            if (serialNo != 0 && !SerialNoToOrderItemDic.ContainsKey(serialNo))
            {
                bool entered = false;
                try
                {
                    Monitor.Enter((SerialNoToOrderItemDic as ICollection).SyncRoot, ref entered);
                    if (!SerialNoToOrderItemDic.ContainsKey(serialNo))
                    {
                        SerialNoToOrderItemDic.Add(serialNo, orderitem);
                    }
                }
                finally
                {
                    if (entered)
                        Monitor.Exit((SerialNoToOrderItemDic as ICollection).SyncRoot);
                }

                BatchOrderProxyItemInfo info = null;
                // An item without an info still gets its serial mapped, but no serial list entry.
                if (OrderItemInfoDic.TryGetValue(orderitem, out info))
                {
                    bool entered1 = false;
                    try
                    {
                        Monitor.Enter(info.SerialNoList, ref entered1);
                        info.SerialNoList.Add(serialNo);
                    }
                    finally
                    {
                        if (entered1)
                            Monitor.Exit(info.SerialNoList);
                    }

                    // The first serial registered for an item becomes its ByPatchSerialNo, so
                    // later serials leave it as it is.
                    if (orderitem.ByPatchSerialNo == 0)
                        orderitem.ByPatchSerialNo = serialNo;
                }
                //是新单则查询并添加记录
                var orderRecord = TradeCenter.TraCenter.GetOrderRecordBySerialNo(serialNo);
                if (orderRecord != null)
                    AddRecord(orderRecord);
            }
        }

        /// <summary>
        /// 批量委托提交指定条目，并添加到字典中
        /// </summary>
        /// <param name="input">委托数据</param>
        /// <param name="itemdic">已委托数据条目</param>
        /// <param name="timeout">超时时间</param>
        /// <returns>委托应答数据</returns>
        private OrderANS SendFillOrder(OrderInput input, Dictionary<OrderItem, BatchOrderProxyItemInfo> itemdic, Timeout timeout = Timeout.Short)
        {
            // Fill orders may be split again; answers are then paired with the split list by
            // position.
            input.TrySplitOrder();

            OrderANS orderans = OrderFunc.Invoke(input, timeout);
            if (orderans == null)
            {
                throw new BatchOrderProxyException("未收到委托应答，无法继续操作。");
            }
            else if (orderans.OrderANSItems.Count != input.OrderList.Count)
            {
                throw new BatchOrderProxyException("下单应答与下单条目数量不相等");
            }
            else
            {
                //存储委托号与对应委托条目的键值
                for (int i = 0; i < input.OrderList.Count; i++)
                {
                    OrderANSDetailItem detail = orderans.OrderANSItems[i];
                    if (detail.ErrCode != ErrorMessages.SUCCESS)
                    {
                        OrderItem item = input.OrderList[i].OrigOrderItem ?? input.OrderList[i];
                        // itemdic is keyed by the submitted fill items, so a piece's OrigOrderItem
                        // must be one of them or the indexer throws. The error is stored against
                        // the info's original item.
                        OrderItemANSMsg[itemdic[item].OrderItem] = detail;
                    }
                    else
                    {
                        OrderItem item = input.OrderList[i].OrigOrderItem ?? input.OrderList[i];
                        BatchOrderProxyItemInfo targetItemInfo;
                        if (detail.SerialNo != 0 && itemdic.TryGetValue(item, out targetItemInfo))
                        {
                            // Mapping the serial to the info's original item makes the fill
                            // order's records roll up into the same info.
                            AddSerialNo(detail.SerialNo, targetItemInfo.OrderItem);
                            OrderItemANSMsg[targetItemInfo.OrderItem] = detail;
                        }
                    }
                }
            }
            return orderans;
        }

        /// <summary>
        /// 委托条目下单了新委托
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">参数</param>
        private void OrderItemInfo_SentOrder(object sender, SentOrderEventArgs e)
        {
            // Only successful answers with serials not yet mapped are registered, all under the
            // sending info's item.
            if (sender != null && sender is BatchOrderProxyItemInfo)
            {
                BatchOrderProxyItemInfo item = sender as BatchOrderProxyItemInfo;
                if (e.OrderANS != null)
                {
                    foreach (var ansitem in e.OrderANS.OrderANSItems)
                    {
                        if (ansitem != null &&
                            ansitem.ErrCode == ErrorMessages.SUCCESS &&
                            !SerialNoToOrderItemDic.ContainsKey(ansitem.SerialNo))
                        {
                            AddSerialNo(ansitem.SerialNo, item.OrderItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 撤消所有委托中的委托条目
        /// </summary>
        /// <returns></returns>
        public OrderResponse WithdrawAllOrder()
        {
            // Returns null only when OrderItemInfos is null, as in an error proxy; otherwise the
            // collected list is sent, even when it is empty.
            if (OrderItemInfos != null)
            {
                List<OrderRecordBase> orderrecords = new List<OrderRecordBase>();
                bool ismsg = false;
                foreach (var item in OrderItemInfos)
                {
                    ismsg = false;
                    foreach (var record in item.RecordList)
                    {
                        if (record.IsCanWithdraw(true))
                        {
                            ismsg = true;
                            orderrecords.Add(record);
                        }
                    }
                    // ErrorMsg is cleared only on items that had at least one withdrawable record.
                    if (ismsg) item.ErrorMsg = string.Empty;
                }
                return TradeCenter.TraCenter.WithdrawOrder(orderrecords, Timeout.Short, true);
            }
            return null;
        }

        /// <summary>
        /// 撤消条目明细中的委托
        /// </summary>
        /// <param name="orderitems">条目明细</param>
        /// <param name="isManual">是否手动撤单</param>
        /// <returns></returns>
        public OrderResponse WithdrawOrder(IEnumerable<BatchOrderProxyItemInfo> orderitems, bool isManual)
        {
            List<OrderRecordBase> orderrecords = new List<OrderRecordBase>();
            if (orderitems != null)
            {
                foreach (var orderitem in orderitems)
                {
                    // Infos that belong to another proxy are skipped. Every matching info has its
                    // ErrorMsg cleared even when none of its records can be withdrawn.
                    if (orderitem != null &&
                        this.OrderItemInfos.Contains(orderitem) &&
                        orderitem.RecordList != null)
                    {
                        orderitem.ErrorMsg = string.Empty;
                        foreach (var orderrecord in orderitem.RecordList)
                        {
                            if (orderrecord != null && orderrecord.IsCanWithdraw(isManual))
                            {
                                orderrecords.Add(orderrecord);
                            }
                        }
                    }
                }
            }
            return TradeCenter.TraCenter.WithdrawOrder(orderrecords, Timeout.Short, isManual);
        }

        /// <summary>
        /// 委托集暂存器
        /// </summary>
        public void BeginFillOrder()
        {
            // Drops anything staged but not committed.
            FillOrderItemDic.Clear();
        }

        /// <summary>
        /// 追加委托条目
        /// </summary>
        /// <param name="item">委托信息</param>
        /// <param name="price">委托价格</param>
        public void AppendFillOrderItem(BatchOrderProxyItemInfo item, OrderPriceType pricetype, double price = 0, char mktOrderFlg = ' ')
        {
            // Null or foreign infos are ignored. Appending the same info twice before a commit
            // makes Dictionary.Add throw ArgumentException.
            if (item != null && OrderItemInfos.Contains(item))
            {
                FillOrderItemDic.Add(item, new PriceItem(pricetype, price, mktOrderFlg));
            }
        }

        /// <summary>
        /// 提交委托集
        /// </summary>
        /// <param name="millisecondsTimeout">超时时间</param>
        /// <returns>委托应答数据，无可提交条目时返回null</returns>
        public OrderANS CommitFillOrder(int millisecondsTimeout = 10 * 1000)
        {
            OrderANS orderans = null;
            try
            {
                // With nothing staged, null is returned without sending.
                if (FillOrderItemDic.Count > 0)
                {
                    OrderInput input = OrderInputCreator();
                    Dictionary<OrderItem, BatchOrderProxyItemInfo> dic =
                        new Dictionary<OrderItem, BatchOrderProxyItemInfo>();
                    foreach (var kv in FillOrderItemDic)
                    {
                        // Infos whose fill item is null or has no quantity left are skipped, and
                        // only included infos have their ErrorMsg cleared.
                        OrderItem orderitem = kv.Key.ToFillOrderItem(kv.Value);
                        if (orderitem != null && orderitem.OrderQty > 0)
                        {
                            kv.Key.ErrorMsg = string.Empty;
                            input.OrderList.Add(orderitem);
                            dic.Add(orderitem, kv.Key);
                        }
                    }
                    // When every staged info was skipped, null is returned, and the finally block
                    // still clears the staging.
                    if (input.OrderList == null || input.OrderList.Count == 0)
                        return null;
                    orderans = SendFillOrder(input, dic);
                }
            }
            finally
            {
                // The staging is emptied on success, early return and exception alike, so every
                // commit starts a fresh BeginFillOrder cycle.
                FillOrderItemDic.Clear();
            }
            return orderans;
        }

        /// <summary>
        /// 批量委托默认选择委托条目的方法
        /// </summary>
        /// <param name="selectfunc">选择函数</param>
        /// <returns></returns>
        public List<BatchOrderProxyItemInfo> SelectOrderItem(Func<BatchOrderProxyItemInfo, bool> selectfunc)
        {
            // Returns an empty list when OrderItemInfos is null, as in an error proxy.
            List<BatchOrderProxyItemInfo> results = new List<BatchOrderProxyItemInfo>(0);
            if (OrderItemInfos != null)
            {
                var sel = OrderItemInfos.Where(selectfunc);
                if (sel != null)
                {
                    results = sel.ToList();
                }
            }
            return results;
        }

        /// <summary>
        /// 根据条件筛选子委托集
        /// </summary>
        /// <param name="selectfunc"></param>
        /// <returns></returns>
        public BatchOrderProxyChild SelectOrderItemToProxyItem(Func<BatchOrderProxyItemInfo, bool> selectfunc)
        {
            // For each selected info, copies every serial mapped to its OrderItem, plus the info
            // itself, keyed the same way as this proxy's own dictionaries.
            Dictionary<long, OrderItem> targetDic = new Dictionary<long, OrderItem>();
            Dictionary<OrderItem, BatchOrderProxyItemInfo> infoDic =
                new Dictionary<OrderItem, BatchOrderProxyItemInfo>();
            foreach (var item in this.OrderItemInfos)
            {
                if (selectfunc(item))
                {
                    var result = SerialNoToOrderItemDic.Where(x => x.Value == item.OrderItem);
                    if (result != null)
                    {
                        foreach (var pair in result)
                        {
                            targetDic.Add(pair.Key, pair.Value);
                        }
                    }
                    infoDic.Add(item.OrderItem, item);
                }
            }

            // The child shares this proxy's item list, mode, batch number and order function.
            BatchOrderProxyChild result1 =
                new BatchOrderProxyChild(OrderItems, OrderMode,
                    BatchSerialNo, targetDic, infoDic, OrderFunc);

            // Serials the child registers flow back here, so their records also update this
            // proxy's totals.
            result1.AddSerialNo += Item_AddSerialNo;
            
            return result1;
        }

        /// <summary>
        /// 子委托代理可能会添加新委托条目，
        /// 需要添加到代理中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Item_AddSerialNo(object sender,AddSerialNoEventArgs e)
        {
            // AddSerialNo checks for existing keys again, so this early check only avoids taking
            // the lock.
            if (!SerialNoToOrderItemDic.ContainsKey(e.SerialNo))
            {
                this.AddSerialNo(e.SerialNo, e.OrderItem);
            }
        }

        /// <summary>
        /// 实现IDispose接口
        /// </summary>
        public void Dispose()
        {
            // Releases only the record query tool; it is null in an error proxy.
            if (RecordQueryTool != null)
            {
                RecordQueryTool.Dispose();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            if (this.PropertyChanged != null)
                CommonDispatcher.Dispatcher.BeginInvoke(
                    new Action(() => 
                    {
                        if (this.PropertyChanged != null)
                            this.PropertyChanged(this, new PropertyChangedEventArgs(name));
                    }),
                    System.Windows.Threading.DispatcherPriority.Normal);
        }

        /// <summary>
        /// 用于创建批量委托代理
        /// </summary>
        /// <param name="itc">新单确认窗口</param>
        /// <param name="orderitems">委托条目</param>
        /// <param name="oderdemode">委托模式</param>
        /// <param name="timeout">下单超时时间</param>
        /// <param name="orderfunc">委托函数</param>
        /// <returns></returns>
        public static BatchOrderProxy BatchOrderProxyCreator(System.Collections.Generic.List<OrderItem> orderitems,
            int oderdemode = 0, ITradeConfirmation itc = null, Timeout timeout = Timeout.Short,
            Func<OrderInput, Timeout, OrderANS> orderfunc = null, FillType _filltype = FillType.Type1)
        {
            // The input built here is only shown to the confirmation dialog, which therefore sees
            // the split order list.
            BatchOrderProxy result = null;
            OrderInput input = new OrderInput();
            input.BatchFlag = '1';
            input.OrderMode = oderdemode;
            input.OrderList = orderitems;
            OrderInput.TrySplitOrder(orderitems);
            if (itc != null)
            {
                ConfirmResult confirmResult = ConfirmResult.Cancel;

                //因新单确认本初始化在工作线程，必须委托到UI线程
                //否则会发生死锁
                CommonDispatcher.Dispatcher.Invoke(new Action
                    (() => confirmResult = itc.TradeConfirmation(input))
                    , new object[0]);

                // Any result other than SentOrder produces an error proxy with empty code and
                // message and IsErrorProxy set, and nothing is sent.
                if (confirmResult == ConfirmResult.SentOrder)
                {
                    result = new BatchOrderProxy(orderitems, oderdemode, timeout,orderfunc,_filltype);
                }
                else
                {
                    result = new BatchOrderProxy("","");
                }
            }
            else
            {
                // Without a confirmation dialog the batch is sent at once, and
                // BatchOrderProxyException from the constructor reaches the caller.
                result = new BatchOrderProxy(orderitems, oderdemode, timeout,orderfunc,_filltype);
            }
            return result;
        }

        /// <summary>
        /// 根据批量委托号从已委托数据恢复批量委托代理
        /// </summary>
        /// <param name="batchSerialNo">批量委托号</param>
        /// <returns></returns>
        public static BatchOrderProxy BatchOrderProxyCreator(long batchSerialNo, 
            Func<OrderInput, Timeout, OrderANS> orderfunc = null, FillType _filltype = FillType.Type1,
            Func<List<OrderRecordBase>, List<Tuple<OrderItem, List<OrderRecordBase>>>> rearrangerecordfunc = null)
        {
            // Throws BatchOrderProxyException when the trade center holds no records for the batch
            // number or the records cannot be grouped into items.
            return new BatchOrderProxy(batchSerialNo, orderfunc,_filltype,rearrangerecordfunc);
        }
    }
}
