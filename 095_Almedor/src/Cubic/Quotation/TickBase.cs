/*
 * Holds the ticks of one symbol keyed by sequence number, with Count reported as the highest
 * sequence plus one. Reading a sequence below the lowest one held makes the indexer ask the
 * subclass's GetRemainRecords for an older page. Lifetime is reference-counted: AddReference
 * refuses once disposed, and ReleaseReference disposes when the count falls to zero. After
 * disposal, no events are raised and the handlers are dropped. Items is guarded through its
 * ICollection.SyncRoot.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cubic.Quotation
{
    /// <summary>
    /// 逐笔数据集: the ticks of one symbol keyed by sequence, shared by reference count like ChartBase;
    /// a tick below the oldest held one is fetched through GetRemainRecords.
    /// </summary>
    public abstract class TickBase : IDisposable
    {
        /// <summary>
        /// Immutable tick: every value is set once in the constructor.
        /// </summary>
        public class TickItem
        {
            public TickItem(int sequence, DateTime dateTime, double knockPrice, double diff, double diffRate, long volume,
                            long totalVolume, double amount, long innerVolume, long outterVolume, long positDiff, string tradeProperties)
            {
                Sequence = sequence;
                DateTime = dateTime;
                KnockPrice = knockPrice;
                Diff = diff;
                DiffRate = diffRate;
                Volume = volume;
                TotalVolume = totalVolume;
                Amount = amount;
                InnerVolume = innerVolume;
                OutterVolume = outterVolume;
                PositDiff = positDiff;
                TradeProperties = tradeProperties;
            }

            public int Sequence { get; private set; }
            public DateTime DateTime { get; private set; }
            public double KnockPrice { get; private set; }
            public double Diff { get; private set; }
            public double DiffRate { get; private set; }
            public long Volume { get; private set; }
            public long TotalVolume { get; private set; }
            public double Amount { get; private set; }
            public long InnerVolume { get; private set; }
            public long OutterVolume { get; private set; }
            public long PositDiff { get; private set; }
            public string TradeProperties { get; private set; }
        }

        private readonly SymbolBase _Symbol;
        /// <summary>
        /// Guarded by lock(this) in AddReference and ReleaseReference.
        /// </summary>
        private int referenceCount;

        /// <summary>已取得的逐笔, 键为序号</summary>
        protected readonly Dictionary<int, TickItem> Items = new Dictionary<int, TickItem>();

        /// <summary>本地缓存(TICKSCACHE)中当日的逐笔</summary>
        protected readonly Dictionary<int, TickItem> CachedItems = new Dictionary<int, TickItem>();

        /// <summary>每次向服务器取的笔数</summary>
        protected int PageSize { get; private set; }

        /// <summary>
        /// Initial items are keyed by Sequence, so a repeated sequence keeps the later item; a null
        /// list starts empty.
        /// </summary>
        protected TickBase(SymbolBase symbol, List<TickItem> initItems, int pageSize)
        {
            _Symbol = symbol;
            PageSize = pageSize;
            if (initItems != null)
            {
                foreach (TickItem item in initItems)
                {
                    Items[item.Sequence] = item;
                }
            }
        }

        ~TickBase()
        {
            Dispose(false);
        }

        public event EventHandler<TickItemEventArgs> NewTick;

        public event EventHandler TickClear;

        /// <summary>
        /// The handler is copied and IsDisposed is checked, so no tick is delivered after disposal.
        /// </summary>
        protected void RaiseNewTickEvent(TickItemEventArgs e)
        {
            var handler = NewTick;
            if (handler != null && !IsDisposed)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Items is emptied before TickClear is raised, so handlers already see an empty set.
        /// </summary>
        protected void OnTickClear()
        {
            lock (((System.Collections.ICollection)Items).SyncRoot)
            {
                Items.Clear();
            }
            var handler = TickClear;
            if (handler != null && !IsDisposed)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public SymbolBase Symbol
        {
            get { return _Symbol; }
        }

        /// <summary>最大序号加一(与ChartBase.Count相同)</summary>
        public int Count
        {
            get
            {
                lock (((System.Collections.ICollection)Items).SyncRoot)
                {
                    // This is not the number held: keys 100..149 hold 50 ticks but give 150. An
                    // empty set gives 0.
                    return Items.Count == 0 ? 0 : Items.Keys.Max() + 1;
                }
            }
        }

        /// <summary>按序号取逐笔; 早于已有最小序号时先向服务器取一页, 取不到为null</summary>
        public TickItem this[int index]
        {
            get
            {
                if (index < 0 || index >= Count)
                {
                    return null;
                }
                TickItem item;
                if (Items.TryGetValue(index, out item))
                {
                    return item;
                }
                int to, from;
                lock (((System.Collections.ICollection)Items).SyncRoot)
                {
                    // A missing index above the lowest key is a gap and returns null without a
                    // fetch; only indexes below the lowest key are fetched.
                    if (index > Items.Keys.Min())
                    {
                        return null;
                    }
                    // Example with lowest key 100 and PageSize 50: index 80 fetches 50..99, and
                    // index 20 fetches 20..99, so the request stretches past one page to reach the
                    // index. With lowest key 30, the start is clamped to 0.
                    to = Items.Keys.Min() - 1;
                    from = Math.Max(0, Math.Min(to - PageSize + 1, index));
                }
                // Runs outside the lock; afterwards the index is looked up again, and null is
                // returned if the fetch did not supply it.
                GetRemainRecords(from, to);
                Items.TryGetValue(index, out item);
                return item;
            }
        }

        /// <summary>从服务器获取fromSeq..toSeq的逐笔</summary>
        protected abstract void GetRemainRecords(int fromSeq, int toSeq);

        /// <summary>清空逐笔并释放全部引用</summary>
        internal abstract void Clear();

        public bool IsDisposed { get; private set; }

        internal int ReferenceCount
        {
            get { return referenceCount; }
        }

        /// <summary>
        /// Returns 0 once disposed, so a caller cannot revive a released set; otherwise it returns
        /// the new count.
        /// </summary>
        internal int AddReference()
        {
            lock (this)
            {
                if (IsDisposed)
                {
                    return 0;
                }
                return ++referenceCount;
            }
        }

        /// <summary>
        /// The decrement happens under the lock and Dispose runs outside it. Extra releases can
        /// push the count below zero, but Dispose acts only once.
        /// </summary>
        public int ReleaseReference()
        {
            int count;
            lock (this)
            {
                count = --referenceCount;
            }
            if (count <= 0)
            {
                Dispose();
            }
            return count;
        }

        /// <summary>
        /// SuppressFinalize stops the finalizer from running Dispose(false) again.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer path (disposing false) only sets IsDisposed; the event fields are cleared
        /// only on an explicit Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!IsDisposed)
            {
                if (disposing)
                {
                    NewTick = null;
                    TickClear = null;
                }
                IsDisposed = true;
            }
        }
    }
}
