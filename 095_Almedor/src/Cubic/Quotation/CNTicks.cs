/*
 * Keeps one symbol's tick-by-tick trades for the current trade day. It merges three sources: rows
 * cached in the TICKSCACHE table, pages fetched with MKTGetTickREQ, and ticks pushed by a
 * subscription. The constructor loads the cache, subscribes, fetches the latest page and then
 * replays ticks buffered meanwhile. The lock on BroadcastItems' SyncRoot, together with the
 * Initialized flag, puts each pushed tick either in the buffer or through AddTick, never both.
 * Fetched and cached ticks go straight into Items, while pushed ticks pass AddTick, which drops
 * old or repeated sequences and raises the new-tick event. Once Items reaches back to sequence 0,
 * a pool thread writes the new ticks back to the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLToolkit.Data.Linq;
using QuadeRia.Common.Database;
using QuadeRia.Common.Helpers;
using Cubic.Connection;
using Protocol;

namespace Cubic.Quotation
{
    public class CNTicks : TickBase
    {
        /// <summary>广播过来的逐笔</summary>
        private readonly List<TickItem> BroadcastItems = new List<TickItem>();

        /// <summary>标记Ticks是否完成初始化</summary>
        private bool Initialized = false;

        /// <summary>详细数据逐笔订阅</summary>
        private SubscribeProxy spTick = null;

        /// <summary>
        /// Reads the symbol's cached ticks of this trade day, subscribes the live ticks, fetches the
        /// last page from the server, then replays what the subscription buffered meanwhile.
        /// </summary>
        internal CNTicks(SymbolBase symbol, List<TickItem> items, int pageSize)
            : base(symbol, items, pageSize)
        {
            // The pooled connection is held only while today's cached rows are read.
            using (DBConnection dbcon = QuotationCenter.ConnectionPool.GetConnection())
            {
                // Only rows stamped on or after the start of the market's trade day are loaded; a
                // repeated sequence keeps the last row read.
                foreach (TICKSCACHE t in TICKSCACHE.Records.Where(x => x.ServerCode == symbol.ServerCode && x.OccurTime >= symbol.Market.TradeDay.Date))
                {
                    CachedItems[t.Sequence] = new TickItem(t.Sequence, t.OccurTime, t.KnockPrice, t.DiffPrice, t.DiffRate, t.Volume,
                                                           t.TotalVolume, t.Amount, t.InnerVolume, t.OutterVolume, t.PositDiff, t.TradeProperties);
                }
            }

            // Subscribing before the server fetch means ticks arriving during the fetch are
            // buffered by OnTick rather than missed.
            spTick = new SubscribeProxy();
            spTick.Update = OnTick;
            spTick.Subscribe(symbol, CNSymbol.Fields_Tick);

            // Requests the last pageSize sequences up to the symbol's current one. For example,
            // TickSequence 250 with pageSize 100 asks for 151..250, while TickSequence 30 asks for
            // 0..30.
            int last = symbol.TickSequence;
            GetRemainRecords(Math.Max(0, last - pageSize + 1), last);

            // Replay and the Initialized switch share one lock with OnTick, so a tick pushed
            // concurrently is either in the buffer here or added directly afterwards.
            lock (((System.Collections.ICollection)BroadcastItems).SyncRoot)
            {
                foreach (TickItem ti in BroadcastItems)
                {
                    // AddTick skips buffered ticks that the fetch already brought in and those
                    // below the lowest held sequence.
                    AddTick(ti);
                }
                BroadcastItems.Clear();
                Initialized = true;
            }
        }

        #region private methods

        /// <summary>
        /// The tick is built from the symbol's current fields rather than from the message payload.
        /// </summary>
        private void OnTick(object sender, UpdateEventArgs e)
        {
            TickItem ti;

            try
            {
                // Updates that don't carry the tick message are ignored.
                if (!e.Message.Contains(CNSymbol.Message_Tick))
                {
                    return;
                }
                // With no knock time or a zero knock price there is no trade to record.
                if (Symbol.KnockTime == null || Symbol.KnockPrice == 0)
                {
                    return;
                }
                ti = new TickItem(Symbol.TickSequence, Symbol.KnockTime.Value, Symbol.KnockPrice, Symbol.Diff,
                                 Symbol.DiffRate, Symbol.KnockQty, Symbol.TotalKnockQty, Symbol.KnockAmt,
                                 Symbol.InnerVolume, Symbol.OuterVolume, Symbol.PositDiff, Symbol.TradeProperties);
                lock (((System.Collections.ICollection)BroadcastItems).SyncRoot)
                {
                    if (!Initialized)
                    {
                        // Before initialization, ticks are only buffered; the constructor replays
                        // them.
                        BroadcastItems.Add(ti);
                        return;
                    }
                }

                // AddTick runs outside the lock, so the handlers of the new-tick event don't run
                // while the buffer lock is held.
                AddTick(ti);
            }
            catch (Exception)
            {
                // A failure after the object is disposed is swallowed; otherwise it is rethrown.
                if (IsDisposed)
                {
                    return;
                }

                throw;
            }
        }

        /// <summary>
        /// Stores a live tick only if its sequence is new and not below the lowest held one, then
        /// raises the new-tick event. A gap is logged but the tick is still kept. For example, with
        /// 100..150 held, 152 logs a gap and is stored, while 90 is dropped.
        /// </summary>
        private void AddTick(TickItem item)
        {
            if (item == null || Items.ContainsKey(item.Sequence))
            {
                return;
            }

            int maxsqn = 0;
            int minsqn = 0;
            // With no items both bounds are -1, so any sequence passes the low check and any
            // sequence above 0 is logged as a gap.
            maxsqn = Items.Count == 0 ? -1 : Items.Keys.Max();
            minsqn = Items.Count == 0 ? -1 : Items.Keys.Min();

            if (item.Sequence < minsqn)
            {
                return;
            }
            else if (item.Sequence > maxsqn + 1)
            {
                // 跳号
                LogHelper.LogWarnMsg("Ticks对象接收到一笔跳号的Tick数据,序号是:{0}.之前的最大序号是:{1}", Symbol.TickSequence, maxsqn);
            }
            Items[item.Sequence] = item;
            RaiseNewTickEvent(new TickItemEventArgs(item));
        }

        #endregion

        #region protected methods

        /// <summary>
        /// 从服务器获取逐笔
        /// </summary>
        /// <param name="fromSeq">起始位置</param>
        /// <param name="toSeq">截止位置</param>
        protected override void GetRemainRecords(int fromSeq, int toSeq)
        {
            try
            {
                // cachemax is the highest cached sequence, or -1. A start below it is lifted to
                // it: with the cache holding up to 120 and fromSeq 50, the request starts at 120.
                int cachemax = -1;
                if (CachedItems.Count > 0)
                {
                    cachemax = CachedItems.Keys.Max();
                    if (fromSeq < cachemax)
                    {
                        fromSeq = cachemax;
                    }
                }
                // If the lift leaves an empty range, the fetch is skipped but the merge below
                // still runs.
                if (fromSeq <= toSeq)
                {
                    // 从本地数据大致获取
                    if (Items.Count > 0 && Items.Keys.Min() <= fromSeq && fromSeq <= Items.Keys.Max())
                    {
                        // When the start already lies inside the held range, nothing is fetched
                        // and the merge below is skipped as well.
                        return;
                    }

                    // 拉取多头供应商的TICK数据
                    if (fromSeq > cachemax && fromSeq < PageSize)
                    {
                        // A start above the cache but below PageSize is pulled back to just after
                        // the cache. For example, with no cache, fromSeq 40 and PageSize 100, the
                        // fetch starts at 0.
                        fromSeq = Math.Max(0, cachemax + 1);
                    }

                    MKTGetTickREQ request = new MKTGetTickREQ();
                    request.QuotationSource = Symbol.Market.Code;
                    request.StkID = Symbol.ServerCode;
                    request.StartSeqNo = fromSeq;
                    request.EndSeqNo = toSeq;
                    ResponseItem resp = null;
                    try
                    {
                        resp = ConnectionCenter.ConnCenter.Request(Symbol.Market.ConnectionService, request, Timeout.Short);
                    }
                    catch (Exception ex)
                    {
                        // A failed request is logged and returns without merging the cache.
                        LogHelper.LogErrMsg(ex, "MKTGetTickREQ");
                        return;
                    }
                    // A missing or failed answer also returns before the merge step.
                    if (resp == null || !resp.IsSuccess || resp.Package == null)
                    {
                        return; // 返回的结果异常
                    }
                    MKTGetTickANS ans = resp.Package.Message as MKTGetTickANS;
                    if (ans != null && ans.SymbolTickGroup != null)
                    {
                        foreach (MKTGetTickANS.SymbolTick.SymbolTickItem bi in ans.SymbolTickGroup)
                        {
                            // The answer's knock time is an integer combined with the trade day by
                            // DateTimeHelper.AddTime.
                            TickItem item = new TickItem(
                                                bi.SequenceNo,
                                                DateTimeHelper.AddTime(Symbol.Market.TradeDay, (int)(long)bi.KnockTime), bi.KnockPrice,
                                                bi.DiffPrice, bi.DiffRate, bi.CurrentVolume, bi.TotalVolume,
                                                bi.TotalAmt, bi.InnerVolume, bi.OuterVolume, bi.PositDiff, bi.TradeProperties);
                            // Fetched ticks overwrite by sequence and raise no new-tick event,
                            // unlike AddTick.
                            Items[bi.SequenceNo] = item;
                        }
                    }
                }

                // 检查序列
                int minSeqn = Items.Count == 0 ? 0 : Items.Keys.Min();
                // Only cached ticks below the lowest fetched sequence are copied, so the server's
                // tick wins where both have one; with Items empty, every cached tick qualifies.
                int mergeBelow = Items.Count == 0 ? int.MaxValue : minSeqn;
                // The cache is merged when the fetched range reaches into it or Items starts at 0
                // or is empty. For example, with the cache holding 0..120 and 120..250 fetched,
                // 120 <= 120, so 0..119 are copied.
                if (minSeqn <= cachemax || minSeqn == 0)
                {

                    foreach (TickItem item in CachedItems.Values.Where(x => x.Sequence < mergeBelow))
                    {
                        Items[item.Sequence] = item;
                    }
                    // After this, later calls see cachemax -1, so the cache is merged only once.
                    CachedItems.Clear();

                    minSeqn = Items.Count == 0 ? -1 : Items.Keys.Min();
                    // Only a list complete from sequence 0 is written back to the table.
                    if (minSeqn == 0)
                    {
                        // The write runs on a pool thread inside a transaction; any error there is
                        // logged and not rethrown.
                        System.Threading.ThreadPool.QueueUserWorkItem(state =>
                        {
                            try
                            {
                                using (DBConnection dbcon = QuotationCenter.ConnectionPool.GetConnection())
                                {
                                    if (dbcon != null)
                                    {
                                        dbcon.BeginTransaction();

                                        // This symbol's rows from earlier trade days are deleted
                                        // first.
                                        TICKSCACHE.Records.Where(x =>
                                            x.ServerCode == Symbol.ServerCode &&
                                            x.OccurTime < Symbol.Market.TradeDay.Date).Delete();

                                        TICKSCACHE maxTick = TICKSCACHE.Records
                                            .Where(x => x.ServerCode == Symbol.ServerCode)
                                            .OrderByDescending(x => x.Sequence)
                                            .FirstOrDefault();

                                        // Only ticks above the table's highest stored sequence are
                                        // inserted, in ascending order. For example, with the
                                        // table holding up to 250 and Items holding 0..300, ticks
                                        // 251..300 are inserted.
                                        int maxSeq = maxTick == null ? -1 : maxTick.Sequence;

                                        foreach (TickItem tick in Items.Values
                                                                      .Where(a => a.Sequence > maxSeq)
                                                                      .OrderBy(a => a.Sequence)
                                                                      .ToList())
                                        {
                                            var tcd = new TICKSCACHE
                                                {
                                                    ServerCode = Symbol.ServerCode,
                                                    Sequence = tick.Sequence,
                                                    OccurTime = tick.DateTime,
                                                    KnockPrice = tick.KnockPrice,
                                                    DiffPrice = tick.Diff,
                                                    DiffRate = tick.DiffRate,
                                                    Volume = tick.Volume,
                                                    TotalVolume = tick.TotalVolume,
                                                    Amount = tick.Amount,
                                                    InnerVolume = tick.InnerVolume,
                                                    OutterVolume = tick.OutterVolume,
                                                    PositDiff = tick.PositDiff,
                                                    TradeProperties = tick.TradeProperties
                                                };
                                            tcd.Insert();
                                        }
                                        // The commit is reached only after every insert has
                                        // succeeded.
                                        dbcon.CommitTransaction();
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                LogHelper.LogErrMsg(ex, "更新DB中的逐笔资料发生异常，原因：{0}", ex.Message);
                            }
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure is logged with the quotation code and rethrown.
                LogHelper.LogErrMsg(ex, "查询商品[{0}]的逐笔信息出错，原因：{1}", Symbol.QuotationCode, ex.Message);
                throw;
            }
        }

        #endregion


        #region internal methods

        /// <summary>
        /// Signals the clear, then releases held references until the count reaches zero.
        /// </summary>
        internal override void Clear()
        {
            OnTickClear();
            while (ReferenceCount > 0)
            {
                ReleaseReference();
            }
        }
        #endregion

        #region dispose methods

        /// <summary>
        /// 执行与释放或重置非托管资源相关的应用程序定义的任务。
        /// </summary>
        /// <param name="disposing">是否要求进行托管资源释放或非托管资源释放</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (spTick != null)
                {
                    // Handlers are detached before the proxy is disposed, so no update reaches an
                    // object being torn down.
                    spTick.Update = null;
                    spTick.SimulateUpdate = null;
                    try
                    {
                        spTick.Dispose();
                    }
                    catch (ConnectionExceptionBase)
                    {
                        if (disposing)
                        {
                            throw;
                        }
                    }
                    spTick = null;
                    // Detaches this tick list from its symbol once the subscription is gone.
                    Symbol.RemoveTicks(this);
                }
            }

            base.Dispose(disposing);
        }

        #endregion

    }
}
