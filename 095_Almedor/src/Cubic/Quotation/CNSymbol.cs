/*
 * Keeps the live quote state of one instrument in a Chinese market: last-trade (tick) fields, a
 * ten-level bid/ask book and base information, plus the mapping between clock times and
 * trading-session minutes. Data arrives by three paths: an asynchronous snapshot at start-up
 * (BeginInitAll, then InitAllResponse on the callback), synchronous pulls (GetQuotation,
 * GetBidAsks), and pushed messages (BroadcastQuotationCallback, UpdateBasicInfo). Each path takes
 * UpdateLock and accepts a message only if its sequence number is newer than the stored
 * tickSequence or sequenceNo, copies the fields, and then raises an event that carries one of the
 * shared UpdateEventArgs so listeners know which field group changed. OnClear resets all three
 * groups at close, and the second half of the class converts times to and from "logical" minutes
 * and seconds counted across the sessions returned by GetMarketTime to dock chart bar times.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;
using Cubic.Connection;
using Protocol;
using QUABETRO;
using System.Collections;
using QuadeRia.Common.Collections;
using System.Threading;
using Timeout = Cubic.Connection.Timeout;

namespace Cubic.Quotation
{
    /// <summary>
    /// 中国市场的合约商品
    /// </summary>
    public class CNSymbol : SymbolBase
    {
        /// <summary>
        /// 空商品
        /// </summary>
        public static new CNSymbol Empty = new CNSymbol(null, string.Empty, string.Empty);
        /// <summary>
        /// 逐笔信息
        /// </summary>
        public static readonly string Message_Tick =
            new TickFieldAttribute().FieldTypeMessage;
        /// <summary>
        /// Built once when the type loads, from the members tagged with TickFieldAttribute;
        /// UEA_Tick and GetFields both reuse this array.
        /// </summary>
        public static readonly SymbolField[] Fields_Tick = GetSymbolField<TickFieldAttribute>().ToArray();
        /// <summary>
        /// One instance is shared by every tick-group event raised by any CNSymbol, so no
        /// event-args object is allocated per update; GetFields also reads its UpdateFields.
        /// </summary>
        internal static readonly UpdateEventArgs UEA_Tick = new UpdateEventArgs(new[] { Message_Tick }, Fields_Tick);
        /// <summary>
        /// 五档盘口信息
        /// </summary>
        public static readonly string Message_BidAsk =
            new BidAskFieldAttribute().FieldTypeMessage;
        /// <summary>
        /// Collected once from the members tagged with BidAskFieldAttribute and shared through
        /// UEA_BidAsk.
        /// </summary>
        public static readonly SymbolField[] Fields_BidAsk = GetSymbolField<BidAskFieldAttribute>().ToArray();
        /// <summary>
        /// Shared args for every book-group event, in the same way as UEA_Tick.
        /// </summary>
        internal static readonly UpdateEventArgs UEA_BidAsk = new UpdateEventArgs(new[] { Message_BidAsk }, Fields_BidAsk);
        /// <summary>
        /// 基本资料
        /// </summary>
        public static readonly string Message_BaseInfo =
            new BaseInfoFieldAttribute().FieldTypeMessage;
        /// <summary>
        /// Collected once from the members tagged with BaseInfoFieldAttribute and shared through
        /// UEA_BaseInfo.
        /// </summary>
        public static readonly SymbolField[] Fields_BaseInfo = GetSymbolField<BaseInfoFieldAttribute>().ToArray();
        /// <summary>
        /// Shared args raised after base-information changes and after the base part of OnClear.
        /// </summary>
        internal static readonly UpdateEventArgs UEA_BaseInfo = new UpdateEventArgs(new[] { Message_BaseInfo }, Fields_BaseInfo);

        /// <summary>
        /// 更新行情数据时使用的锁
        /// </summary>
        protected object UpdateLock = new object();

        #region 公共接口

        /// <summary>
        /// 构造函数.
        /// </summary>
        /// <param name="market">商品所属市场.</param>
        /// <param name="serverCode">商品代码.</param>
        /// <param name="name">商品名称.</param>
        protected CNSymbol(CNMarketBase market, string serverCode, string name)
            : base(market, serverCode, name)
        {
            // Starting at -1 lets the first tick with any sequence number of 0 or more pass the
            // "newer than" checks; GetQuotation also reads -1 as "no tick has arrived yet" and
            // pulls one.
            tickSequence = -1;
        }

        /// <summary>
        /// Returns at once; the answer is applied on the connection callback through
        /// InitAllResponse, so the fields stay at their defaults until that callback runs.
        /// </summary>
        protected override void BeginInitAll()
        {
            MKTGetSnapshotREQ strREQ = new MKTGetSnapshotREQ();
            strREQ.QuotationSource = Market.Code;
            // The snapshot group holds a single item for this symbol's ServerCode only.
            strREQ.SnapshotSymbolGroup = new MKTGetSnapshotREQ.SnapshotSymbol();
            strREQ.SnapshotSymbolGroup.Items.Add(new MKTGetSnapshotREQ.SnapshotSymbol.SnapshotSymbolItem()
            {
                StkID = ServerCode
            });

            // The bool returned by InitAllResponse is discarded here, so a failed snapshot leaves
            // no trace beyond unchanged fields.
            ConnectionCenter.ConnCenter.RequestAsync(Market.ConnectionService, strREQ, x =>
            {
                InitAllResponse(x);
            });
        }

        /// <summary>
        /// Returns false only when the response is missing, failed or has no package; an answer of
        /// another message type or one with no detail group still returns true without changing
        /// anything.
        /// </summary>
        internal override bool InitAllResponse(ResponseItem Response)
        {
            if (Response == default(ResponseItem) || Response.IsSuccess == false || Response.Package == null)
            {
                return false;
            }

            MKTGetSnapshotANS ans = Response.Package.Message as MKTGetSnapshotANS;
            if (ans != null && ans.SnapshotDetailGroup != null)
            {
                IEnumerable<MKTGetSnapshotANS.SnapshotDetail.SnapshotDetailItem> items = ans.SnapshotDetailGroup.Items;
                // The answer is filtered to this symbol's code; if several matching items arrive,
                // each one is run through the sequence checks in order, so stale duplicates are
                // dropped.
                foreach (MKTGetSnapshotANS.SnapshotDetail.SnapshotDetailItem item in items.Where(x=>x.StkID == ServerCode))
                {
                    bool isUpdateSuccess = false;
                    // The lock covers only the compare-and-copy; the events below fire after it is
                    // released, so handlers that read this symbol do not run while UpdateLock is
                    // held.
                    lock (UpdateLock)
                    {
                        // A TickSequenceNo of 0 skips the ordering check and is always applied,
                        // resetting tickSequence to 0; e.g. with 57 stored, an item with 0 is
                        // applied and a later item with 1 is then accepted too.
                        if (item.TickSequenceNo == 0 || item.TickSequenceNo > tickSequence)
                        {
                            UpdateTick(item);
                            tickSequence = item.TickSequenceNo;
                            isUpdateSuccess = true;
                        }
                    }
                    if (isUpdateSuccess)
                    {
                        // The regular update is raised only once cumulative volume is nonzero,
                        // while the simulate update goes out for every accepted snapshot.
                        if (TotalKnockQty != 0)
                        {
                            raiseUpdate(UEA_Tick);
                        }
                        RaiseSimulateUpdate(UEA_Tick);
                    }

                    bool isUpdateSuccessBidAsk = false;
                    lock (UpdateLock)
                    {
                        // The book uses a strict "greater than" with no zero exemption, so a
                        // repeated SequenceNo is ignored.
                        if (item.SequenceNo > sequenceNo)
                        {
                            UpdateBidAsk(item);
                            sequenceNo = item.SequenceNo;
                            isUpdateSuccessBidAsk = true;
                        }
                    }
                    if (isUpdateSuccessBidAsk)
                    {
                        if (TotalKnockQty != 0)
                        {
                            // The snapshot's book is announced through raiseInit, while the tick
                            // half of the same snapshot uses raiseUpdate.
                            raiseInit(UEA_BidAsk);
                        }
                        RaiseSimulateUpdate(UEA_BidAsk);
                    }
                }
            }

            // True means only that a usable response arrived, not that any field changed.
            return true;
        }

        /// <summary>
        /// [INTERNAL] 创建K线数据集.
        /// 调整数据范围从目前可用(缓存或网络)的数据集合中，如果是历史数据，需要从服务器获取数据, 然后将此数据集合替代 OwnCharts->grid.
        /// </summary>
        /// <param name="parameter">统计分析的周期设置</param>
        /// <param name="callback">回调委托，如果有设置，则非阻塞模式，否则为阻塞模式</param>
        /// <param name="timeout">请求的超时时间，如果为NoWait，忽略回调设置</param>
        /// <returns>创建的K线数据集</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">周期类型 - (ChartCategory)不合法.</exception>
        protected override ChartBase CreateCharts(ChartParameter parameter, ChartCallback callback = null,
            Timeout timeout = Timeout.Long)
        {
            // The timer is disposed on every exit: directly on the early return, and in the
            // finally block on all other paths, including the callback return.
            ProcessTime process = new ProcessTime("CreateCharts", (int)timeout <= 0, 20);

            CNCharts i = default(CNCharts);
            // A null parameter returns null and registers nothing, so no reference is taken that
            // would need releasing.
            if (parameter == default(ChartParameter))
            {
                process.Dispose();
                return default(CNCharts);
            }

            // The chart takes a reference and joins _Charts before its data is loaded, so it is
            // tracked while the first page is fetched; the catch block undoes both steps.
            i = new CNCharts(this, parameter, null);
            i.AddReference();
            lock (_Charts)
            {
                _Charts.Add(i);
            }

            try
            {
                // Locking the chart keeps other users of the same instance out until the first
                // page request has been issued.
                lock (i)
                {
                    if (callback != null)
                    {
                        // Start -1 with a negative PageSize is passed for the first page; with a
                        // callback the chart is returned at once and the callback receives the
                        // result.
                        i.GetKDatas(-1, -(int) parameter.PageSize, callback, timeout);
                        return i;
                    }
                    else
                    {
                        i.GetKDatas(-1, -(int) parameter.PageSize, null, timeout);
                        // In blocking mode the data is already loaded, so the init callbacks are
                        // cleared.
                        i.InitCallbacks = null;
                    }
                }
            }
            catch (Exception)
            {
                // On failure the chart is removed from _Charts and its reference released before
                // the exception is rethrown with its original stack, so a failed chart is not left
                // registered.
                lock (_Charts)
                {
                    _Charts.Remove(i);
                }

                i.ReleaseReference();
                i = default(CNCharts);
                throw;
            }
            finally
            {
                process.Dispose();
            }

            return i;
        }

        /// <summary>
        /// 创建逐笔数据集.
        /// </summary>
        /// <param name="pageSize">第一次获取多少笔</param>
        /// <returns>逐笔行情</returns>
        protected override TickBase CreateTicks(int pageSize)
        {
            // Failures are logged and swallowed, so callers receive null rather than an exception
            // and must check for it.
            TickBase ticks = default(CNTicks);
            ProcessTime process = new ProcessTime("OnCreateTicks", false, 20);

            try
            {
                // The first page of pageSize ticks is requested while the CNTicks object is being
                // constructed, which is why construction is wrapped in the try.
                ticks = new CNTicks(this, null, pageSize);
            }
            catch (ConnectionExceptionBase cex)
            {
                // The connection-specific catch comes before the general one so connection errors
                // get their own log message.
                LogHelper.LogErrMsg(cex, "因为连线中心的错误导致获取逐笔明细失败。");
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex, "获取逐笔明细失败。");
            }
            finally
            {
                process.Dispose();
            }
            return ticks;
        }

        /// <summary>
        /// 获取行情快照
        /// </summary>
        /// <param name="timeout">超时</param>
        /// <returns></returns>
        public override bool GetQuotation(Timeout timeout = Timeout.Short)
        {
            // When the tick stream is subscribed and at least one tick has arrived (tickSequence
            // of 0 or more), the pushed data is taken as current and the method returns true
            // without a request.
            if (ConnectionCenter.ConnCenter.IsSubscribed(Market.ConnectionService,
                GetSubscribeKey(Message_Tick), Market.Code) && this.tickSequence >= 0)
            {
            }
            else
            {
                bool isSuccess = false;
                MKTGetQuotationREQ req = new MKTGetQuotationREQ();
                req.QuotationSource = Market.Code;
                req.StkID = ServerCode;
                req.Flag = 1;//1品种行情快照行情
                // Synchronous call that blocks the caller for up to the given timeout.
                ResponseItem Response = ConnectionCenter.ConnCenter.Request(Market.ConnectionService, req, timeout);
                if (Response != default(ResponseItem) && Response.IsSuccess && Response.Package != null)
                {
                    MKTGetQuotationANS ans = Response.Package.Message as MKTGetQuotationANS;
                    if (ans != null)
                    {
                        // Success means the answer held at least one item, even if that item turns
                        // out to be stale and is not applied.
                        if (ans.SymbolQuotationGroup != null && ans.SymbolQuotationGroup.Count > 0)
                        {
                            isSuccess = true;
                            bool isUpdateSuccess = false;
                            lock (UpdateLock)
                            {
                                // Only the first item is used, with a strict comparison; unlike
                                // the push and snapshot paths, a TickSequenceNo of 0 gets no
                                // exemption here.
                                if (ans.SymbolQuotationGroup.Items[0].TickSequenceNo > tickSequence)
                                {
                                    UpdateTick(ans.SymbolQuotationGroup.Items[0]);
                                    tickSequence = ans.SymbolQuotationGroup.Items[0].TickSequenceNo;
                                    isUpdateSuccess = true;
                                }
                            }
                            if (isUpdateSuccess)
                            {
                                // A pulled quote is announced through raiseInit, not raiseUpdate,
                                // and this event is raised after the lock has been released.
                                raiseInit(UEA_Tick);
                            }
                        }

                    }
                }

                return isSuccess;
            }
            return true;
        }

        /// <summary>
        /// 获取盘口数据
        /// </summary>
        /// <param name="timeout">超时</param>
        /// <returns></returns>
        public override bool GetBidAsks(Timeout timeout = Timeout.Short)
        {
            // The shortcut needs both a live book subscription and an OccurTime, which a pushed or
            // pulled book sets and OnClear clears; otherwise the book is requested even while
            // subscribed.
            if (ConnectionCenter.ConnCenter.IsSubscribed(Market.ConnectionService,
                GetSubscribeKey(Message_BidAsk), Market.Code))
            {
                if (this.OccurTime != null)
                {
                    return true;
                }
            }

            bool isSuccess = false;
            MKTGetBidAskREQ req = new MKTGetBidAskREQ();
            req.QuotationSource = Market.Code;
            req.StkID = ServerCode;
            // Synchronous request that blocks for up to the given timeout.
            ResponseItem Response = ConnectionCenter.ConnCenter.Request(Market.ConnectionService, req, timeout);
            if (Response != default(ResponseItem) && Response.IsSuccess && Response.Package != null)
            {
                MKTGetBidAskANS ans = Response.Package.Message as MKTGetBidAskANS;
                if (ans != null)
                {
                    if (ans.SymbolBidAskGroup != null && ans.SymbolBidAskGroup.Count > 0)
                    {
                        // As in GetQuotation, success reflects a non-empty answer, not whether the
                        // book was newer.
                        isSuccess = true;
                        MKTGetBidAskANS.SymbolBidAsk.SymbolBidAskItem item = ans.SymbolBidAskGroup.Items[0];
                        bool isUpdateSuccess = false;
                        lock (UpdateLock)
                        {
                            // Strict comparison: a book whose SequenceNo equals the stored one is
                            // ignored.
                            if (item.SequenceNo > sequenceNo)
                            {
                                UpdateBidAsk(item);
                                sequenceNo = item.SequenceNo;
                                isUpdateSuccess = true;
                            }
                        }
                        if (isUpdateSuccess)
                        {
                            // A pulled book is announced through raiseInit, after the lock is
                            // released.
                            raiseInit(UEA_BidAsk);
                        }
                    }

                }
            }

            return isSuccess;
        }


        /// <summary>
        /// 广播报价的回调处理.
        /// </summary>
        /// <param name="item"></param>
        protected override void BroadcastQuotationCallback(BroadcastItem item)
        {
            // Null items and messages of other types are dropped silently, so an unrelated
            // broadcast on the same channel does no harm.
            if (item == null || item.Package == null)
            {
                return;
            }

            MKTSubscribeQuotationANS ans = item.Package.Message as MKTSubscribeQuotationANS;
            if (ans == null)
            {
                return;
            }

            // The book is applied before the tick; each block logs and rethrows, so a failure in
            // the book part stops the tick part of the same message from being applied.
            try
            {
                bool isUpdateSuccess = false;
                lock (UpdateLock)
                {
                    // Strict sequence check for the book, with no zero exemption.
                    if (ans.SequenceNo > sequenceNo)
                    {
                        UpdateBidAsk(ans);
                        sequenceNo = ans.SequenceNo;
                        isUpdateSuccess = true;
                    }
                }
                if (isUpdateSuccess)
                {
                    // As in InitAllResponse, regular updates wait for nonzero volume while
                    // simulate updates always go out.
                    if (TotalKnockQty != 0)
                    {
                        raiseUpdate(UEA_BidAsk);
                    }
                    RaiseSimulateUpdate(UEA_BidAsk);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex, "处理商品[{0}]行情订阅推送的盘口信息发生异常", ServerCode);
                throw;
            }

            try
            {
                bool isUpdateSuccess = false;
                lock (UpdateLock)
                {
                    // A TickSequenceNo of 0 always passes, which lets the tick stream restart its
                    // numbering, e.g. after OnClear has set tickSequence to -1.
                    if (ans.TickSequenceNo == 0 || ans.TickSequenceNo > tickSequence)
                    {
                        UpdateTick(ans);
                        tickSequence = ans.TickSequenceNo;
                        isUpdateSuccess = true;
                    }
                }
                if (isUpdateSuccess)
                {
                    if (TotalKnockQty != 0)
                    {
                        raiseUpdate(UEA_Tick);
                    }
                    RaiseSimulateUpdate(UEA_Tick);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex, "处理商品[{0}]行情订阅推送的逐笔信息发生异常", ServerCode);
                throw;
            }
        }

        /// <summary>
        /// 使用订阅的消息类型获取此商品的谂于行情服务器的键值.
        /// </summary>
        /// <param name="subscribemessage">行情订阅消息类型.</param>
        /// <returns>字符串键值</returns>
        protected override string GetSubscribeKey(string subscribemessage)
        {
            // The parameter name is passed as the exception message.
            if (string.IsNullOrWhiteSpace(subscribemessage))
            {
                throw new ArgumentException("subscribemessage");
            }

            // Message codes are zero-padded to two characters and quotation codes left-padded with
            // '#' to ten; e.g. market "X", message "3", code "ABC" gives "X:03:#######ABC".
            return Market.Code + ":" + subscribemessage.PadLeft(2, '0') + ":" + QuotationCode.PadLeft(10, '#');
        }

        /// <summary>
        /// 清理收市行情
        /// </summary>
        /// <param name="item"></param>
        internal override void OnClear(MKTSubscribeTradeStatusANS.MKTClearStockInfos.MKTClearStockInfosItem item)
        {
            // The three field groups are cleared in separate lock sections, each followed by its
            // own event, so every listener sees its group already reset.
            lock (UpdateLock)
            {
                // Zeroing TotalKnockQty also means the update paths raise only simulate events
                // until new volume arrives.
                TotalKnockQty = 0;
                KnockPrice = 0;
                OccurTime = null;
                BuyPrice1 = 0;
                BuyPrice2 = 0;
                BuyPrice3 = 0;
                BuyPrice4 = 0;
                BuyPrice5 = 0;
                BuyPrice6 = 0;
                BuyPrice7 = 0;
                BuyPrice8 = 0;
                BuyPrice9 = 0;
                BuyPrice10 = 0;
                SellPrice1 = 0;
                SellPrice2 = 0;
                SellPrice3 = 0;
                SellPrice4 = 0;
                SellPrice5 = 0;
                SellPrice6 = 0;
                SellPrice7 = 0;
                SellPrice8 = 0;
                SellPrice9 = 0;
                SellPrice10 = 0;
                BuyQty1 = 0;
                BuyQty2 = 0;
                BuyQty3 = 0;
                BuyQty4 = 0;
                BuyQty5 = 0;
                BuyQty6 = 0;
                BuyQty7 = 0;
                BuyQty8 = 0;
                BuyQty9 = 0;
                BuyQty10 = 0;
                SellQty1 = 0;
                SellQty2 = 0;
                SellQty3 = 0;
                SellQty4 = 0;
                SellQty5 = 0;
                SellQty6 = 0;
                SellQty7 = 0;
                SellQty8 = 0;
                SellQty9 = 0;
                SellQty10 = 0;
                TotalBuyQty = 0;
                TotalSellQty = 0;
                TotalBuyQtyDiff = 0;
                TotalSellQtyDiff = 0;
                BuyAvgPrice = 0;
                SellAvgPrice = 0;
                VolumeRate = 0;
                VolumeDiff = 0;
                // With sequenceNo back at -1, the next pushed or pulled book with any sequence
                // number of 0 or more is accepted.
                sequenceNo = -1;
            }
            // Event errors are logged and swallowed so the later groups are still cleared, unlike
            // BroadcastQuotationCallback, which rethrows.
            try
            {
                raiseUpdate(UEA_BidAsk);
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex);
            }

            lock (UpdateLock)
            {
                // ClearTick also sets tickSequence back to -1, so the next tick is accepted
                // whatever its number.
                ClearTick();
            }
            try
            {
                raiseUpdate(UEA_Tick);
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex);
            }

            lock (UpdateLock)
            {
                // Open and settlement prices are always zeroed; the close and previous-day figures
                // are loaded only when an item is supplied, and a null item leaves them as they
                // were.
                OpenPrice = 0;
                SettlementPrice = 0;
                if (item != null)
                {
                    ClosePrice = item.Closeprice;
                    ContractSerialNo = item.ContractSerialNo;
                    MaxOrderPrice = item.MaxOrderPrice;
                    MinOrderPrice = item.MinOrderPrice;
                    PreOpenPosition = item.PreOpenPosition;
                    PreSettlementPrice = item.PreSettlementPrice;
                    PreExchTotalKnockAmt = item.PrevTotalMktKnockAmt;
                    PreExchTotalKnockQty = item.PrevTotalMktKnockQty;
                }
            }
            try
            {
                raiseUpdate(UEA_BaseInfo);
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex);
            }

            // Ticks is detached under TickLock with Interlocked.Exchange, so only one caller gets
            // the old instance, and it is cleared outside the lock.
            TickBase ticks = null;
            // 清空当天的逐笔历史，下次查询从新的固定大小一页开始
            lock (TickLock)
            {
                ticks = System.Threading.Interlocked.Exchange(ref Ticks, null);
            }
            if (ticks != null)
            {
                ticks.Clear();
            }

            // Raised last, after all three groups and the tick history have been reset.
            OnPropertyChanged("BindingSource");
        }
        /// <summary>
        /// 请求初始化逐笔，以及之后发生数据变化的时候触发。
        /// </summary>
        protected virtual void ClearTick()
        {
            // Callers hold UpdateLock (OnClear does). KnockAvgPrice, IOPV, SellAutoCostPrice,
            // OpenPosition and TradingPhaseStatus are not reset here and keep their last values.
            KnockPrice = 0;
            KnockTime = null;
            KnockQty = 0;
            Diff = 0;
            DiffRate = 0;
            TradesCount = 0;
            TotalKnockQty = 0;
            KnockAmt = 0;
            TotalKnockAmt = 0;
            InnerVolume = 0;
            OuterVolume = 0;
            NotDefineVolume = 0;
            TradeProperties = String.Empty;
            HighPrice = 0;
            LowPrice = 0;
            PositDiff = 0;
            tickSequence = -1;
        }

        /// <summary>
        /// 使用推送过来的行情订阅更新.
        /// </summary>
        /// <param name="item">推送消息.</param>
        protected virtual void UpdateTick(MKTSubscribeQuotationANS item)
        {
            // The value is truncated to int and combined with Market.TradeDay by
            // DateTimeHelper.AddTime; zero or less leaves the previous KnockTime in place.
            int nOccurTime = (int)item.KnockTime;
            if (nOccurTime > 0)
            {
                KnockTime = DateTimeHelper.AddTime(Market.TradeDay, nOccurTime);
            }

            KnockPrice = item.KnockPrice;//成交价
            KnockAvgPrice = item.knockAvgPrice;//成交均价
            KnockQty = item.KnockQty;//成交数量
            KnockAmt = item.KnockAmt;//成交金额
            Diff = item.DiffPrice;//近几笔价格差
            DiffRate = item.DiffRate;      //近几笔价格差百分比
            IOPV = item.IOPV;   //IOPV净值估值
            SellAutoCostPrice = item.SellAutoCostPrice;
            TradesCount = item.TradesCount;//成交笔数
            // The exchange cumulative volume copied here is what the callers test before they
            // raise regular updates.
            TotalKnockQty = item.ExchTotalKnockQty;//累计总成交量
            TotalKnockAmt = item.ExchTotalKnockAmt;//累计总成交额
            TotalBuyQtyDiff = item.TotalBuyDiffQty;  //总买盘数差量
            TotalSellQtyDiff = item.TotalSellDiffQty;  //总卖盘数差量
            InnerVolume = item.InnerVolume; //内盘余额
            OuterVolume = item.OuterVolume; // 外盘余额
            NotDefineVolume = item.NotDefineVolume;// 中盘余额 
            HighPrice = item.HighPrice; // 当日最高
            LowPrice = item.Lowprice;  //当日最低
            PositDiff = item.PositDiff; // 持仓差异
            OpenPosition = item.OpenPosition; // 持仓量
            TradeProperties = item.TradeProperties;

            // Callers hold UpdateLock and update tickSequence themselves after this returns.
            TradingPhaseStatus = item.TradingPhaseStatus;
        }

        /// <summary>
        /// 使用推送过来的行情订阅更新.
        /// </summary>
        /// <param name="item">推送消息.</param>
        protected virtual void UpdateTick(MKTGetSnapshotANS.SnapshotDetail.SnapshotDetailItem item)
        {
            // Same field set as the push overload, read from a snapshot detail item.
            int nOccurTime = (int)item.KnockTime;
            if (nOccurTime > 0)
            {
                KnockTime = DateTimeHelper.AddTime(Market.TradeDay, nOccurTime);
            }

            KnockPrice = item.KnockPrice;//成交价
            KnockAvgPrice = item.knockAvgPrice;//成交均价
            KnockQty = item.KnockQty;//成交数量
            KnockAmt = item.KnockAmt;//成交金额
            Diff = item.DiffPrice;//近几笔价格差
            DiffRate = item.DiffRate;      //近几笔价格差百分比
            IOPV = item.IOPV;   //IOPV净值估值
            SellAutoCostPrice = item.SellAutoCostPrice;
            TradesCount = item.TradesCount;//成交笔数
            TotalKnockQty = item.ExchTotalKnockQty;//累计总成交量
            TotalKnockAmt = item.ExchTotalKnockAmt;//累计总成交额
            TotalBuyQtyDiff = item.TotalBuyDiffQty;  //总买盘数差量
            TotalSellQtyDiff = item.TotalSellDiffQty;  //总卖盘数差量
            InnerVolume = item.InnerVolume; //内盘余额
            OuterVolume = item.OuterVolume; // 外盘余额
            NotDefineVolume = item.NotDefineVolume;// 中盘余额 
            HighPrice = item.HighPrice; // 当日最高
            LowPrice = item.Lowprice;  //当日最低
            PositDiff = item.PositDiff; // 持仓差异
            OpenPosition = item.OpenPosition; // 持仓量
            TradeProperties = item.TradeProperties;

            TradingPhaseStatus = item.TradingPhaseStatus;
        }

        /// <summary>
        /// 使用推送过来的行情订阅更新.
        /// </summary>
        /// <param name="item">推送消息.</param>
        protected virtual void UpdateTick(MKTGetQuotationANS.SymbolQuotation.SymbolQuotationItem item)
        {
            // This answer type supplies OccurTime, which is stored into KnockTime.
            int nOccurTime = (int)item.OccurTime;
            if (nOccurTime > 0)
            {
                KnockTime = DateTimeHelper.AddTime(Market.TradeDay, nOccurTime);
            }

            KnockPrice = item.KnockPrice;//成交价
            KnockQty = item.KnockQty;//成交数量
            KnockAmt = item.KnockAmt;//成交金额
            Diff = item.DiffPrice;//近几笔价格差
            DiffRate = item.DiffRate;      //近几笔价格差百分比
            IOPV = item.IOPV;   //IOPV净值估值
            SellAutoCostPrice = item.SellAutoCostPrice;
            TradesCount = item.TradesCount;//成交笔数
            TotalKnockQty = item.ExchTotalKnockQty;//累计总成交量
            TotalKnockAmt = item.ExchTotalKnockAmt;//累计总成交额
            // Read after the totals here, but the set of fields matches the other two tick
            // overloads.
            KnockAvgPrice = item.knockAvgPrice;//成交均价

            TotalBuyQtyDiff = item.TotalBuyDiffQty;  //总买盘数差量
            TotalSellQtyDiff = item.TotalSellDiffQty;  //总卖盘数差量
            InnerVolume = item.InnerVolume; //内盘余额
            OuterVolume = item.OuterVolume; // 外盘余额
            NotDefineVolume = item.NotDefineVolume;// 中盘余额 
            HighPrice = item.HighPrice; // 当日最高
            LowPrice = item.Lowprice;  //当日最低
            PositDiff = item.PositDiff; // 持仓差异
            OpenPosition = item.OpenPosition; // 持仓量
            TradeProperties = item.TradeProperties;
            TradingPhaseStatus = item.TradingPhaseStatus;
        }

        /// <summary>
        /// 使用推送过来的行情订阅更新.
        /// </summary>
        /// <param name="item"></param>
        public virtual void UpdateSymbolQuotationItem(MKTGetQuotationANS.SymbolQuotation.SymbolQuotationItem item)
        {
            // Unlike the other paths, raiseInit fires while UpdateLock is still held, and a
            // TickSequenceNo of 0 gets no exemption.
            lock (UpdateLock)
            {
                if (item.TickSequenceNo > tickSequence)
                {
                    UpdateTick(item);
                    this.tickSequence = item.TickSequenceNo;
                    raiseInit(UEA_Tick);
                }
            }
        }

        /// <summary>
        /// 使用推送过来的行情订阅更新.
        /// </summary>
        /// <param name="ans">推送消息.</param>
        protected virtual void UpdateBidAsk(MKTSubscribeQuotationANS ans)
        {
            // OccurTime stamps the book; a zero or negative value keeps the previous stamp, which
            // GetBidAsks uses to decide whether a pull is needed.
            int nOccurTime = (int)ans.OccurTime;
            if (nOccurTime > 0)
            {
                OccurTime = DateTimeHelper.AddTime(Market.TradeDay, nOccurTime);
            }

            // All ten levels on both sides are overwritten, so levels missing from the message
            // become whatever the message carries rather than keeping old values.
            BuyPrice1 = ans.BuyPrice1;
            BuyPrice2 = ans.BuyPrice2;
            BuyPrice3 = ans.BuyPrice3;
            BuyPrice4 = ans.BuyPrice4;
            BuyPrice5 = ans.BuyPrice5;
            BuyPrice6 = ans.BuyPrice6;
            BuyPrice7 = ans.BuyPrice7;
            BuyPrice8 = ans.BuyPrice8;
            BuyPrice9 = ans.BuyPrice9;
            BuyPrice10 = ans.BuyPrice10;
            SellPrice1 = ans.SellPrice1;
            SellPrice2 = ans.SellPrice2;
            SellPrice3 = ans.SellPrice3;
            SellPrice4 = ans.SellPrice4;
            SellPrice5 = ans.SellPrice5;
            SellPrice6 = ans.SellPrice6;
            SellPrice7 = ans.SellPrice7;
            SellPrice8 = ans.SellPrice8;
            SellPrice9 = ans.SellPrice9;
            SellPrice10 = ans.SellPrice10;
            BuyQty1 = ans.BuyQty1;
            BuyQty2 = ans.BuyQty2;
            BuyQty3 = ans.BuyQty3;
            BuyQty4 = ans.BuyQty4;
            BuyQty5 = ans.BuyQty5;
            BuyQty6 = ans.BuyQty6;
            BuyQty7 = ans.BuyQty7;
            BuyQty8 = ans.BuyQty8;
            BuyQty9 = ans.BuyQty9;
            BuyQty10 = ans.BuyQty10;
            SellQty1 = ans.SellQty1;
            SellQty2 = ans.SellQty2;
            SellQty3 = ans.SellQty3;
            SellQty4 = ans.SellQty4;
            SellQty5 = ans.SellQty5;
            SellQty6 = ans.SellQty6;
            SellQty7 = ans.SellQty7;
            SellQty8 = ans.SellQty8;
            SellQty9 = ans.SellQty9;
            SellQty10 = ans.SellQty10;

            // The totals and their differences come from the message as sent; nothing is
            // recomputed from the levels.
            TotalBuyQty = ans.TotalBuyQty;  //总买盘数量
            TotalSellQty = ans.TotalSellQty;  //总卖盘数量
            TotalBuyQtyDiff = ans.TotalBuyDiffQty;  //总买盘数差量
            TotalSellQtyDiff = ans.TotalSellDiffQty;  //总卖盘数差量

            BuyAvgPrice = ans.BuyAvgPrice;  //买盘均价
            SellAvgPrice = ans.SellAvgPrice;  //卖盘均价
            VolumeRate = ans.VolumeRate;//VolumeRate
            VolumeDiff = ans.VolumeDiff;
        }

        /// <summary>
        /// 使用推送过来的行情订阅更新.
        /// </summary>
        /// <param name="ans"></param>
        protected virtual void UpdateBidAsk(MKTGetBidAskANS.SymbolBidAsk.SymbolBidAskItem ans)
        {
            // Same mapping as the push overload, applied to a pulled book item.
            int nOccurTime = (int)ans.OccurTime;
            if (nOccurTime > 0)
            {
                OccurTime = DateTimeHelper.AddTime(Market.TradeDay, nOccurTime);
            }

            BuyPrice1 = ans.BuyPrice1;
            BuyPrice2 = ans.BuyPrice2;
            BuyPrice3 = ans.BuyPrice3;
            BuyPrice4 = ans.BuyPrice4;
            BuyPrice5 = ans.BuyPrice5;
            BuyPrice6 = ans.BuyPrice6;
            BuyPrice7 = ans.BuyPrice7;
            BuyPrice8 = ans.BuyPrice8;
            BuyPrice9 = ans.BuyPrice9;
            BuyPrice10 = ans.BuyPrice10;
            SellPrice1 = ans.SellPrice1;
            SellPrice2 = ans.SellPrice2;
            SellPrice3 = ans.SellPrice3;
            SellPrice4 = ans.SellPrice4;
            SellPrice5 = ans.SellPrice5;
            SellPrice6 = ans.SellPrice6;
            SellPrice7 = ans.SellPrice7;
            SellPrice8 = ans.SellPrice8;
            SellPrice9 = ans.SellPrice9;
            SellPrice10 = ans.SellPrice10;
            BuyQty1 = ans.BuyQty1;
            BuyQty2 = ans.BuyQty2;
            BuyQty3 = ans.BuyQty3;
            BuyQty4 = ans.BuyQty4;
            BuyQty5 = ans.BuyQty5;
            BuyQty6 = ans.BuyQty6;
            BuyQty7 = ans.BuyQty7;
            BuyQty8 = ans.BuyQty8;
            BuyQty9 = ans.BuyQty9;
            BuyQty10 = ans.BuyQty10;
            SellQty1 = ans.SellQty1;
            SellQty2 = ans.SellQty2;
            SellQty3 = ans.SellQty3;
            SellQty4 = ans.SellQty4;
            SellQty5 = ans.SellQty5;
            SellQty6 = ans.SellQty6;
            SellQty7 = ans.SellQty7;
            SellQty8 = ans.SellQty8;
            SellQty9 = ans.SellQty9;
            SellQty10 = ans.SellQty10;

            TotalBuyQty = ans.TotalBuyQty;  //总买盘数量
            TotalSellQty = ans.TotalSellQty;  //总卖盘数量
            TotalBuyQtyDiff = ans.TotalBuyDiffQty;  //总买盘数差量
            TotalSellQtyDiff = ans.TotalSellDiffQty;  //总卖盘数差量

            BuyAvgPrice = ans.BuyAvgPrice;  //买盘均价
            SellAvgPrice = ans.SellAvgPrice;  //卖盘均价
            VolumeRate = ans.VolumeRate;  //VolumeRate
            VolumeDiff = ans.VolumeDiff;
        }

        /// <summary>
        /// 使用推送过来的行情订阅更新.
        /// </summary>
        /// <param name="ans"></param>
        protected virtual void UpdateBidAsk(MKTGetSnapshotANS.SnapshotDetail.SnapshotDetailItem ans)
        {
            // Same mapping again, applied to a snapshot detail item during InitAllResponse.
            int nOccurTime = (int)ans.OccurTime;
            if (nOccurTime > 0)
            {
                OccurTime = DateTimeHelper.AddTime(Market.TradeDay, nOccurTime);
            }

            BuyPrice1 = ans.BuyPrice1;
            BuyPrice2 = ans.BuyPrice2;
            BuyPrice3 = ans.BuyPrice3;
            BuyPrice4 = ans.BuyPrice4;
            BuyPrice5 = ans.BuyPrice5;
            BuyPrice6 = ans.BuyPrice6;
            BuyPrice7 = ans.BuyPrice7;
            BuyPrice8 = ans.BuyPrice8;
            BuyPrice9 = ans.BuyPrice9;
            BuyPrice10 = ans.BuyPrice10;
            SellPrice1 = ans.SellPrice1;
            SellPrice2 = ans.SellPrice2;
            SellPrice3 = ans.SellPrice3;
            SellPrice4 = ans.SellPrice4;
            SellPrice5 = ans.SellPrice5;
            SellPrice6 = ans.SellPrice6;
            SellPrice7 = ans.SellPrice7;
            SellPrice8 = ans.SellPrice8;
            SellPrice9 = ans.SellPrice9;
            SellPrice10 = ans.SellPrice10;
            BuyQty1 = ans.BuyQty1;
            BuyQty2 = ans.BuyQty2;
            BuyQty3 = ans.BuyQty3;
            BuyQty4 = ans.BuyQty4;
            BuyQty5 = ans.BuyQty5;
            BuyQty6 = ans.BuyQty6;
            BuyQty7 = ans.BuyQty7;
            BuyQty8 = ans.BuyQty8;
            BuyQty9 = ans.BuyQty9;
            BuyQty10 = ans.BuyQty10;
            SellQty1 = ans.SellQty1;
            SellQty2 = ans.SellQty2;
            SellQty3 = ans.SellQty3;
            SellQty4 = ans.SellQty4;
            SellQty5 = ans.SellQty5;
            SellQty6 = ans.SellQty6;
            SellQty7 = ans.SellQty7;
            SellQty8 = ans.SellQty8;
            SellQty9 = ans.SellQty9;
            SellQty10 = ans.SellQty10;

            TotalBuyQty = ans.TotalBuyQty;  //总买盘数量
            TotalSellQty = ans.TotalSellQty;  //总卖盘数量
            TotalBuyQtyDiff = ans.TotalBuyDiffQty;  //总买盘数差量
            TotalSellQtyDiff = ans.TotalSellDiffQty;  //总卖盘数差量

            BuyAvgPrice = ans.BuyAvgPrice;  //买盘均价
            SellAvgPrice = ans.SellAvgPrice;  //卖盘均价
            VolumeRate = ans.VolumeRate;//VolumeRate
            VolumeDiff = ans.VolumeDiff;
        }

        /// <summary>
        /// 使用推送过来的基本资料订阅更新.
        /// </summary>
        /// <param name="ans">推送消息.</param>
        internal bool UpdateBasicInfo(MKTSubscribeBasicInfoANS ans)
        {

            // ActionFlag is a bit set: 0x02 applies the static part and 0x01 the dynamic part;
            // e.g. 3 applies both, static first, so the dynamic values of TrackIndexID,
            // TransferType and StkOrderStatus win.
            lock (UpdateLock)
            {
                // INSTALL
                if (((char) ans.ActionFlag & 0x02) == 0x02)
                {
                    UpdateStaticBasicInfo(ans);
                }

                // UPDATE
                if (((char) ans.ActionFlag & 0x01) == 0x01)
                {
                    UpdateDynamicBasicInfo(ans);
                }
            }//end lock

            // These run outside the lock and always after the update, even when neither bit was
            // set; the method always returns true.
            UpdateSymbolType(); // 根据商品基本信息更新商品相关信息
            OnPropertyChanged("BindingSource");
            raiseUpdate(UEA_BaseInfo);

            return true;
        }

        /// <summary>
        /// 使用推送过来的基本资料订阅更新.
        /// </summary>
        /// <param name="item">推送消息.</param>
        internal bool UpdateBasicInfo(MKTGetBasicInfoANS.SymbolBasicInfo.SymbolBasicInfoItem item)
        {
            lock (UpdateLock)
            {
                // INSTALL
                if (((char) item.ActionFlag & 0x02) == 0x02)
                {
                    UpdateStaticBasicInfo(item);
                }

                // UPDATE
                if (((char) item.ActionFlag & 0x01) == 0x01)
                {
                    UpdateDynamicBasicInfo(item);
                }

                // Only this overload marks base information as initialised, and it does so even
                // when neither flag bit was set.
                IsInitBasicInformation = true;
            }//end lock

            UpdateSymbolType(); // 根据商品基本信息更新商品相关信息
            OnPropertyChanged("BindingSource");
            raiseUpdate(UEA_BaseInfo);
            return true;
        }


        /// <summary>
        /// 使用推送过来的基本资料订阅更新.
        /// </summary>
        /// <param name="item">推送消息.</param>
        protected virtual void UpdateDynamicBasicInfo(MKTSubscribeBasicInfoANS item)
        {

            // Callers hold UpdateLock; this overload also copies TransferType, which the
            // query-answer overload leaves alone.
            MaxOrderPrice = item.MaxOrderPrice; //最大限价
            MinOrderPrice = item.MinOrderPrice; //最小限价
            ClosePrice = item.Closeprice; //收市价
            OpenPrice = item.OpenPrice; //开市价
            AccuredInterest = item.AccuredInterest; //权利金

            PreSettlementPrice = item.PreSettlementPrice; //上次结算价
            SettlementPrice = item.SettlementPrice; //结算价
            PreExchTotalKnockQty = item.PrevTotalMktKnockQty; //上次总成交量
            PreExchTotalKnockAmt = item.PrevTotalMktKnockAmt; //上次总成交金额
            PreOpenPosition = item.PreOpenPosition; //前持仓量
            ContractSerialNo = item.ContractSerialNo; //最新合约序号
            SuspendedFlag = item.SuspendedFlag; //停牌标志

            TrackIndexID = item.TrackIndexID;//跟踪的指数代码 如果品种是期货时，表示合约的交易品种代码，如果品种是股票时，表示订阅的指数的证券代码
            TransferType = item.TransferType; //交割类型
            StkOrderStatus = item.StkOrderStatus;  //品种交易状态
        }

        /// <summary>
        /// 使用推送过来的基本资料订阅更新.
        /// </summary>
        /// <param name="item">推送消息.</param>
        protected virtual void UpdateDynamicBasicInfo(MKTGetBasicInfoANS.SymbolBasicInfo.SymbolBasicInfoItem item)
        {

            MaxOrderPrice = item.MaxOrderPrice; //最大限价
            MinOrderPrice = item.MinOrderPrice; //最小限价
            ClosePrice = item.Closeprice; //收市价
            OpenPrice = item.OpenPrice; //开市价
            PreExchTotalKnockQty = item.PrevTotalMktKnockQty; //上次总成交量
            PreExchTotalKnockAmt = item.PrevTotalMktKnockAmt; //上次总成交金额
            PreOpenPosition = item.PreOpenPosition; //前持仓量
            AccuredInterest = item.AccuredInterest; //权利金
            PreSettlementPrice = item.PreSettlementPrice; //上次结算价
            SettlementPrice = item.SettlementPrice; //结算价

            ContractSerialNo = item.ContractSerialNo; //最新合约序号
            SuspendedFlag = item.SuspendedFlag; //停牌标志
            // In query answers the tracked code comes from BasicStkId instead of TrackIndexID.
            TrackIndexID = item.BasicStkId; // 如果品种是股票时，表示订阅的指数的证券代码
            StkOrderStatus = item.StkOrderStatus;  //品种交易状态
        }

        /// <summary>
        /// 使用推送过来的基本资料订阅更新.
        /// </summary>
        /// <param name="item">推送消息.</param>
        protected virtual void UpdateStaticBasicInfo(MKTSubscribeBasicInfoANS item)
        {
            // An exception in any assignment is logged and the remaining fields keep their old
            // values; the three date conversions have their own try blocks so one bad date does
            // not block the others.
            try
            {
                // When the name changes, AbbrNames is rebuilt from HZ2PY.Convert split on commas;
                // the query-answer overload clears the list instead.
                if (!string.Equals(Name, item.StkName))
                {
                    Name = item.StkName;
                    AbbrNames = HZ2PY.Convert(Name).Split(',').ToList();
                }
                Type = item.StkType; //证券类型
                TradeType = item.TradeType; //交易类型
                IndustryType = item.StkIndustryType; //行业类型
                TransferType = item.TransferType; //交割类型

                OrderPriceUnit = item.OrderPriceUnit; //限价价位
                Decimal = item.Decimal; //价格显示的小数位数
                TradeUnit = item.TradeUnit; //交易单位
                ConvertQty = item.convertQty; //折算标准券张数;如有定义则取定义张数，否则取交易单位

                TradeStatus = item.TradeStatus; //交易状态
                LowBuyQtyLimit = item.LowBuyQtyLimit; //最低买入数量
                LowSellQtyLimit = item.LowSellQtyLimit; //最低卖出数量
                HighBuyQtyLimit = item.HighBuyQtyLimit; //最高买入数量
                HighSellQtyLimit = item.HighSellQtyLimit; //最高卖出量
                MaxLimitOrderQty = item.MaxLimitOrderQty; //单笔限价委托最大数量
                MinLimitOrderQty = item.MinLimitOrderQty; //单笔限价委托最小数量
                MaxMarketOrderQty = item.MaxMarketOrderQty; //单笔市价委托最大数量
                MinMarketOrderQty = item.MinMarketOrderQty; //单笔市价委托最小数量

                StkDeliveryDays = item.StkDeliveryDays; //交割日期
                RepurchaseDay = item.RepurchaseDay; //回购日
                TotalCirculatingShare = item.TotalCirculatingShare; //已发行数量
                TotalIssueQty = item.TotalIssueQty; //发行总量

                ProductID = item.F_productId;

                TrackIndexID = item.TrackIndexID;//跟踪的指数代码 如果品种是期货时，表示合约的交易品种代码，如果品种是股票时，表示订阅的指数的证券代码
                StkOrderStatus = item.StkOrderStatus;  //品种交易状态
                // A zero or negative multiplier from the message is raised to 1.
                ContractTimes = Math.Max(1, item.ContractTimes); //合约乘数

                try
                {
                    // A zero date means "not set" and becomes null; a value that fails to convert
                    // is logged and leaves the old date unchanged.
                    BegingDate = item.BeginDate != 0 ? DateTimeHelper.ToDate((int)item.BeginDate) : null; //上市起始日
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg(ex, "上市日期BegingDate转换失败");
                }
                try
                {
                    EndDate = item.EndDate != 0 ? DateTimeHelper.ToDate((int)item.EndDate) : null; //上市结束日
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg(ex, "最后交易日EndDate转换失败");
                }
                try
                {
                    AccountDate = item.AccountDate != 0 ? DateTimeHelper.ToDate((int)item.AccountDate) : null; //结算日期
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg(ex, "交割日AccountDate转换失败");
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex, "更新商品基本信息失败");
            }
            
        }

        /// <summary>
        /// 使用推送过来的基本资料订阅更新.
        /// </summary>
        /// <param name="item">推送消息.</param>
        protected virtual void UpdateStaticBasicInfo(MKTGetBasicInfoANS.SymbolBasicInfo.SymbolBasicInfoItem item)
        {

            try
            {
                if (!string.Equals(Name, item.StkName))
                {
                    Name = item.StkName;
                    // The list is emptied in place rather than rebuilt, unlike the push overload.
                    AbbrNames.Clear();
                }
                Type = item.StkType; //证券类型
                TradeType = item.TradeType; //交易类型
                IndustryType = item.StkIndustryType; //行业类型
                TransferType = item.TransferType; //交割类型

                OrderPriceUnit = item.OrderPriceUnit; //限价价位
                Decimal = item.Decimal; //价格显示的小数位数
                TradeUnit = item.TradeUnit; //交易单位
                ConvertQty = item.convertQty; //折算标准券张数;如有定义则取定义张数，否则取交易单位

                TradeStatus = item.TradeStatus; //交易状态
                LowBuyQtyLimit = item.LowBuyQtyLimit; //最低买入数量
                LowSellQtyLimit = item.LowSellQtyLimit; //最低卖出数量
                HighBuyQtyLimit = item.HighBuyQtyLimit; //最高买入数量
                HighSellQtyLimit = item.HighSellQtyLimit; //最高卖出量
                MaxLimitOrderQty = item.MaxLimitOrderQty; //单笔限价委托最大数量
                MinLimitOrderQty = item.MinLimitOrderQty; //单笔限价委托最小数量
                MaxMarketOrderQty = item.MaxMarketOrderQty; //单笔市价委托最大数量
                MinMarketOrderQty = item.MinMarketOrderQty; //单笔市价委托最小数量

                TotalCirculatingShare = item.TotalCirculatingShare; //已发行数量
                TotalIssueQty = item.TotalIssueQty; //发行总量
                StkDeliveryDays = item.StkDeliveryDays; //交割日期
                RepurchaseDay = item.RepurchaseDay; //回购日

                ProductID = item.F_productId;

                TrackIndexID = item.BasicStkId;//跟踪的指数代码 如果品种是期货时，表示合约的交易品种代码，如果品种是股票时，表示订阅的指数的证券代码
                StkOrderStatus = item.StkOrderStatus;  //品种交易状态
                ContractTimes = Math.Max(1, item.ContractTimes); //合约乘数
                // Only the query-answer overload copies MarketTime and MarketQuotationChartTimes.
                MarketTime = item.MarketTime;
                MarketQuotationChartTimes = item.MarketQuotationChartTimes;

                try
                {
                    BegingDate = item.BeginDate != 0 ? DateTimeHelper.ToDate((int)item.BeginDate) : null; //上市起始日
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg(ex, "上市日期BegingDate转换失败");
                }
                try
                {
                    EndDate = item.EndDate != 0 ? DateTimeHelper.ToDate((int)item.EndDate) : null; //上市结束日
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg(ex, "最后交易日EndDate转换失败");
                }
                try
                {
                    AccountDate = item.AccountDate != 0 ? DateTimeHelper.ToDate((int)item.AccountDate) : null; //结算日期
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg(ex, "交割日AccountDate转换失败");
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex, "更新商品基本信息失败");
            }
            
        }


        /// <summary>
        /// 获取昨收价.
        /// </summary>
        /// <returns>昨收</returns>
        public override double GetPreviousPrice()
        {
            return ClosePrice;
        }

        /// <summary>
        /// 获取最新价.
        /// </summary>
        /// <returns>最新价</returns>
        public override double GetLastPrice()
        {
            // Exactly zero, as after OnClear or before any trade, falls back to ClosePrice through
            // GetPreviousPrice.
            if (KnockPrice == 0)
            {
                return GetPreviousPrice();
            }
            return KnockPrice;
        }

        /// <summary>
        /// [INTERNAL] 获取商品相关属性
        /// </summary>
        /// <param name="messages">属性类型</param>
        /// <returns>属性信息</returns>
        internal override SymbolField[] GetFields(string[] messages)
        {
            // The output order is always base info, then book, then tick, whatever order the
            // messages arrive in; a null array or unknown messages yield an empty result.
            List<SymbolField> fields = new List<SymbolField>();
            if (messages != null)
            {
                if (messages.Contains(Message_BaseInfo))
                {
                    fields.AddRange(UEA_BaseInfo.UpdateFields);
                }
                if (messages.Contains(Message_BidAsk))
                {
                    fields.AddRange(UEA_BidAsk.UpdateFields);
                }
                if (messages.Contains(Message_Tick))
                {
                    fields.AddRange(UEA_Tick.UpdateFields);
                }
            }
            return fields.ToArray();
        }

        #endregion 公共接口

        #region 公共计算

        /// <summary>
        /// 获取汇率，如果HKSymbol需要重写.
        /// </summary>
        /// <param name="isBuyDirection">是否是买入方向</param>
        /// <returns>汇率数值</returns>
        public override double GetExchRate(bool isBuyDirection)
        {
            // Only ExchID '5' uses the market's rates, picked by direction; every other exchange
            // gets 1.
            if (ExchID == '5')
            {
                if (isBuyDirection)
                    return Market.BuyExchRate;
                else
                    return Market.SellExchRate;
            }

            return 1.0F;
        }

        /// <summary>
        /// 根据最大限价、最小限价和限价价格变动幅度判断价格是否合法
        /// </summary>
        /// <param name="price">交易价格</param>
        /// <returns>是否合法</returns>
        public override bool IsValidPrice(double price)
        {
            // Prices outside [MinOrderPrice, MaxOrderPrice] are rejected first, using the
            // Functions comparison helpers.
            if (Functions.GreatThen(price, MaxOrderPrice) || Functions.LessThen(price, MinOrderPrice))
            {
                return false;
            }

            // A zero tick size would make the division below fail, so such symbols reject every
            // price.
            if (Functions.Equal(OrderPriceUnit, 0))
            {
                return false;
            }

            // Decimal keeps the quotient exact where double division can leave a tiny remainder;
            // e.g. 10.05 / 0.01 gives 1005 (valid) while 10.055 / 0.01 gives 1005.5 (invalid).
            decimal result = (decimal)price / (decimal)OrderPriceUnit;

            return result - Math.Truncate(result) == 0;
        }

        /// <summary>
        /// Returns the same locked, shallow copy as CloneCNSSymbol.
        /// </summary>
        public override object Clone()
        {
            return CloneCNSSymbol();
        }

        /// <summary>
        /// 复制自当前对象上的、运行时最新行情的中国市场商品对象
        /// </summary>
        /// <returns></returns>
        public CNSymbol CloneCNSSymbol()
        {
            // The copy is shallow: reference fields, including UpdateLock itself and any lists,
            // are shared with the original, so the clone and the source lock on the same object.
            lock (UpdateLock)
            {
                // 复制中时，不允许域的更新
                return (CNSymbol)MemberwiseClone();
            }
        }
        #endregion 公共计算

        #region 商品相关属性

        #region 交易区互访逻辑

        /// <summary>
        /// [INTERNAL] 调整K线开始时间到最接近的存在部分
        /// </summary>
        /// <param name="param">统计分析的周期设置</param>
        /// <param name="dt"></param>
        /// <returns></returns>
        public override DateTime Dock(ChartParameter param, DateTime dt)
        {
            // Snaps a time to the end boundary of the bar that contains it; the intraday cases go
            // through logical time so the gaps between sessions are skipped.
            switch (param.ChartCategory)
            {
                case ChartCategory.Second: // 现在是针对秒k的数据计算
                {
                    // The time moves one second ahead, then is clamped into a session: inside one
                    // it stays; before session i (i > 0) it moves to the close of the previous
                    // session; before the first session it moves to the first open; after the last
                    // session it moves to the last close.
                    DateTime temp = dt.AddSeconds(1);
                    TimeSpan ts = new TimeSpan();
                    // 转换成时间和
                    List<DateTime> list = GetMarketTime().Select(x => new DateTime(temp.Year, temp.Month, temp.Day, x / 100, x % 100, 0)).ToList();

                    for (int i = 0; i < list.Count / 2; i++)
                    {
                        if (i > 0)
                        {
                            ts += list[2 * i] - list[2 * i - 1];
                        }

                        // With sessions 09:30–11:30 and 13:00–15:00, 12:10:00 becomes 12:10:01,
                        // fails this test and the next, and is then pulled back to 11:30.
                        if (temp >= list[2 * i] && temp <= list[2 * i + 1])
                        {
                            break;
                        }

                        if (temp < list[2 * i])
                        {
                            if (i > 0)
                            {
                                temp = list[2 * i - 1];
                            }
                            else
                            {
                                temp = list[2 * i];
                            }
                            break;
                        }

                        if (temp > list[2 * i + 1] && i == list.Count / 2 - 1)
                        {
                            temp = list[2 * i + 1];
                            break;
                        }
                    }

                    // Round-tripping through logical seconds turns the clamped time into a
                    // canonical clock time on the same date.
                    int second = GetLogicSecond(param, temp);
                    temp = TransLogicSecond(param, temp.Date, second);

                    return temp;
                }
                case ChartCategory.Minute:
                {
                    // Moves to the next whole minute, e.g. 10:14:37 becomes 10:15:00, so a bar is
                    // labelled by its closing minute.
                    DateTime temp = dt.AddMinutes(1).Subtract(new TimeSpan(0, 0, dt.Second));
                    TimeSpan ts = new TimeSpan();
                    // 转换成时间和
                    List<DateTime> list = GetMarketTime().Select(x => new DateTime(temp.Year, temp.Month, temp.Day, x / 100, x % 100, 0)).ToList();

                    for (int i = 0; i < list.Count / 2; i++)
                    {
                        if (i > 0)
                        {
                            ts += list[2 * i] - list[2 * i - 1];
                        }

                        // The open of a session is excluded here: a time exactly at the first open
                        // becomes open plus one minute, while one exactly at a later open stays
                        // unchanged.
                        if (temp > list[2 * i] && temp <= list[2 * i + 1])
                        {
                            break;
                        }

                        if (temp <= list[2 * i])
                        {
                            if (i == 0)
                            {
                                temp = list[2 * i].AddMinutes(1);
                                break;
                            }
                            else
                            {
                                if (temp < list[2 * i])
                                {
                                    temp = list[2 * i - 1];
                                }
                                break;
                            }
                        }

                        if (temp > list[2 * i + 1] && i == list.Count / 2 - 1)
                        {
                            temp = list[2 * i + 1];
                            break;
                        }
                    }

                    // Rounding up to the period then mapping back gives the bar end; e.g. period 5
                    // with sessions 09:30–11:30 and 13:00–15:00: 13:02:10 becomes 13:03, logical
                    // minute 123, rounded to 125, which maps to 13:05.
                    int minute = GetLogicMinute(param, temp);
                    temp = TransLogicMinute(param, temp.Date, minute);

                    return temp;
                }
                case ChartCategory.Daily:
                {
                    return new DateTime(dt.Year, dt.Month, dt.Day);
                }
                case ChartCategory.Weekly:
                {
                    // DayOfWeek counts Sunday as 0, so this lands on the Friday of the same week;
                    // a Saturday moves back one day and a Sunday forward five.
                    dt = dt.AddDays(5 - (int)dt.DayOfWeek);
                    return new DateTime(dt.Year, dt.Month, dt.Day);
                }
                case ChartCategory.Monthly:
                {
                    return new DateTime(dt.Year, dt.Month, 1);
                }
                case ChartCategory.Quarterly:
                {
                    // Month 8 gives (7 / 3) * 3 + 1 = 7, so the quarter starts on July 1.
                    return new DateTime(dt.Year, ((dt.Month - 1) / 3) * 3 + 1, 1);
                }
                case ChartCategory.Yearly:
                {
                    return new DateTime(dt.Year, 1, 1);
                }
                default:
                {
                    // Categories not listed here come back unchanged.
                    return dt;
                }
            }
        }

        /// <summary>
        /// 是否正在开盘时段
        /// </summary>
        /// <returns></returns>
        public override bool IsOpened()
        {
            // Only the current trading day can be open; any other TradeDay returns false straight
            // away.
            if (Market.TradeDay != DateTime.Today)
            {
                return false;
            }

            var now = Market.Now;
            // Session times are HHMM integers paired as open and close, built on the date of
            // Market.Now.
            var list = GetMarketTime().Select(x => new DateTime(now.Year, now.Month, now.Day, x / 100, x % 100, 0)).ToList();

            for (int i = 0; i < list.Count / 2; i++)
            {
                // Half-open interval: the open minute counts as open and the close minute does
                // not.
                if (now >= list[2 * i] && now < list[2 * i + 1])
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 是否在开盘5分钟内
        /// </summary>
        /// <returns></returns>
        public override bool IsMarketMonitorOpened()
        {
            if (Market.TradeDay != DateTime.Today)
            {
                return false;
            }

            var now = Market.Now;
            var list = GetMarketTime().Select(x => new DateTime(now.Year, now.Month, now.Day, x / 100, x % 100, 0)).ToList();

            for (int i = 0; i < list.Count / 2; i++)
            {
                // Each session is widened by five minutes on both sides, e.g. 09:30–11:30 matches
                // from 09:25 up to but not including 11:35.
                if (now >= list[2 * i].AddMinutes(-5) && now < list[2 * i + 1].AddMinutes(5))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 经过日期和逻辑分钟的转换得到绝对时间
        /// 逻辑分钟 = 从开盘到当前的的总分钟数, e.g. 开盘09:30, 11:30 - 13:30 -> 15:00, 逻辑分钟 11:30 == 120
        /// 如果逻辑分钟不能被周期整除, e.g. 周期5, 逻辑分钟121 -> 逻辑分钟 125
        /// </summary>
        /// <param name="param">统计分析的周期设置</param>
        /// <param name="day">时间日期的Date部分</param>
        /// <param name="logicMinute">逻辑分钟</param>
        /// <returns>绝对时间</returns>
        public override DateTime TransLogicMinute(ChartParameter param, DateTime day, int logicMinute)
        {
            // CategoryParam must not be zero, since it is used as a divisor. A logical minute that
            // is not a multiple of the period is rounded up, e.g. period 5 turns 121 into 125.
            if (logicMinute % (int)param.CategoryParam != 0)
            {
                logicMinute = (int)(Math.Ceiling((double)logicMinute / (int)param.CategoryParam) * (int)param.CategoryParam);
            }

            // Stays MinValue only when there are no sessions.
            DateTime dt = DateTime.MinValue;

            var list = GetMarketTime().Select(x => new DateTime(day.Year, day.Month, day.Day, x / 100, x % 100, 0)).ToList();
            int totalMinutes = 0;
            for (int i = 0; i < list.Count / 2; i++)
            {
                var sessionMinutes = (int)(list[2 * i + 1] - list[2 * i]).TotalMinutes;

                // The first session whose running end reaches the target holds it; at exactly the
                // end, e.g. 120 with a 09:30–11:30 morning, this gives 11:30 rather than the next
                // open. The last session takes any overflow and is clamped to its close.
                if (totalMinutes + sessionMinutes >= logicMinute || i == list.Count / 2 - 1)
                {
                    dt = list[2 * i].AddMinutes(logicMinute - totalMinutes);
                    if (dt > list[2 * i + 1])
                    {
                        dt = list[2 * i + 1];
                    }
                    break;
                }

                totalMinutes += sessionMinutes;
            }

            return dt;
        }
        #endregion

        #region 公共计算

        /// <summary>
        /// 计算总分钟. e.g 23:00:00暂定
        /// </summary>
        /// <returns>总分钟数</returns>
        public override int GetTotalMinutes()
        {
            int totalMinutes = 0;
            // An odd count of session times cannot form open/close pairs, so the total is 0.
            if (GetMarketTime().Count() % 2 == 0)
            {
                // Market.Now only supplies a date to build the times on; the session lengths do
                // not depend on it.
                DateTime date = Market.Now;
                // 转换成时间和

                List<DateTime> list = GetMarketTime().Select(x => new DateTime(date.Year, date.Month, date.Day, x / 100, x % 100, 0)).ToList();

                for (int i = 0; i < list.Count; i++)
                {
                    // Only odd indexes close a session; each adds close minus open. 09:30–11:30
                    // plus 13:00–15:00 gives 240. A session that crosses midnight adds a day.
                    if (i != 0 && i % 2 == 1)
                    {
                        TimeSpan v = list[i] - list[i - 1];
                        if (v < TimeSpan.Zero) v += TimeSpan.FromDays(1);
                        totalMinutes += (int) (v.TotalMinutes);
                    }
                }
            }
            return totalMinutes;
        }

        /// <summary>
        /// 计算逻辑分钟. e.g 23:00:00暂定
        /// </summary>
        /// <param name="param">统计分析的周期设置</param>
        /// <param name="dateTime">当前转换的时间</param>
        /// <returns>逻辑分钟</returns>
        public override int GetLogicMinute(ChartParameter param, DateTime dateTime)
        {
            // 转换成时间和
            var list = GetMarketTime().Select(x => new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, x / 100, x % 100, 0)).ToList();
            // Holds the sum of the gaps between sessions up to the one that contains dateTime;
            // subtracting it from the time since the first open leaves trading minutes only.
            TimeSpan ts = new TimeSpan();

            int i;

            for (i = 0; i < list.Count / 2; i++)
            {
                if (i > 0)
                {
                    ts += list[2 * i] - list[2 * i - 1];
                }

                // Dock clamps times into a session before calling, so this match normally ends the
                // loop; for a time in a gap the loop runs on and every gap is subtracted.
                if (dateTime >= list[2 * i] && dateTime <= list[2 * i + 1])
                {
                    break;
                }
            }

            // Partial minutes are dropped by the int cast before rounding; e.g. 10:14 with a 09:30
            // open gives 44, which period 5 rounds up to 45.
            int logicMinute = (int)(dateTime - list[0] - ts).TotalMinutes;

            // 如果周期整除就不需要调整逻辑分钟
            if (logicMinute % (int)param.CategoryParam != 0)
            {
                logicMinute = (int)(Math.Ceiling((double)logicMinute / (int)param.CategoryParam) * (int)param.CategoryParam);
            }
            return logicMinute;
        }

        /// <summary>
        /// 经过日期和逻辑秒的转换得到绝对时间
        /// 逻辑秒 = 从开盘到当前的总分钟数, e.g. 开盘09:30, 11:30 - 13:30 -> 15:00, 逻辑分钟 11:30 == 120 * 60 + 0
        /// </summary>
        /// <param name="param">统计分析的周期设置</param>
        /// <param name="day">时间日期的Date部分</param>
        /// <param name="logicSecond">逻辑秒</param>
        /// <returns>绝对时间</returns>
        public override DateTime TransLogicSecond(ChartParameter param, DateTime day, int logicSecond)
        {
            // The minute part is mapped with period 1 so it is not rounded, then the remaining
            // seconds are added; e.g. 3725 gives minute 62, so 10:32 plus 5 seconds is 10:32:05
            // with a 09:30 open.
            int minute = logicSecond / 60;
            return TransLogicMinute(new ChartParameter(ChartCategory.Minute, 1, 1), day, minute).AddSeconds(logicSecond % 60);
        }

        /// <summary>
        /// 转换成逻辑秒. e.g 23:00:00暂定
        /// </summary>
        /// <param name="param">统计分析的周期设置</param>
        /// <param name="dateTime">当前转换的时间</param>
        /// <returns>逻辑秒</returns>
        public override int GetLogicSecond(ChartParameter param, DateTime dateTime)
        {
            // Inverse of TransLogicSecond: seconds are stripped, the minute is taken at period 1
            // so it is not rounded, and the seconds are added back; e.g. 10:32:05 gives 62 * 60 +
            // 5 = 3725.
            int minute = GetLogicMinute(new ChartParameter(ChartCategory.Minute, 1, 1), dateTime.Subtract(new TimeSpan(0, 0, dateTime.Second)));
            return minute * 60 + dateTime.Second;
        }

        #endregion 公共计算

        #endregion

    }
}
