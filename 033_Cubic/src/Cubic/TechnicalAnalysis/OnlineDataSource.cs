/*
 * Exposes a chart's bars as a read-only dictionary from bar index to LineData, building each entry
 * on demand from Chart[key] and caching it. Prices are ex-dividend adjusted unless ExType is
 * Dividend. Chart events invalidate the cache before they are forwarded: Updated clears
 * everything, and Tick resets only the last bar. Lookups and both event handlers share lock(this),
 * and every mutating dictionary member throws NotSupportedException. After Dispose the chart is
 * dropped and lookups return false or null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cubic.Quotation;
using Formula;

namespace Cubic.TechnicalAnalysis
{
    /// <summary>
    /// 实时的数据源
    /// </summary>
    class OnlineDataSource : ILineDataSource, IDictionary<int, LineData>, IDisposable
    {
        /// <summary>
        /// 证券名称
        /// </summary>
        public string StkName { get; set; }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string StkID { get; set; }

        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchID { get; set; }

        /// <summary>
        /// 周期类型
        /// </summary>
        public Period Period { get; set; }

        /// <summary>
        /// 周期数
        /// </summary>
        public int PeriodN { get; set; }

        /// <summary>
        /// 左移数量
        /// </summary>
        public int LeftShiftCount { get; set; }

        /// <summary>
        /// 数据发生变化事件
        /// </summary>
        public event Action<ILineDataSource, bool> Tick;

        private ExdividendType exType;

        /// <summary>
        /// 除权类型
        /// </summary>
        public ExdividendType ExType
        {
            get { return exType; }
            set
            {
                // Slots are set to null rather than removed, so Keys stays complete;
                // TryGetValueCore treats null as missing and rebuilds the bar with the new
                // adjustment.
                if (exType != value)
                {
                    exType = value;
                    if (Chart != null)
                    {
                        for (int i = 0; i < Chart.Count; i++)
                        {
                            DataSource[i] = null;
                        }
                    }
                }
            }
        }

        //数据
        private Dictionary<int, LineData> DataSource = new Dictionary<int, LineData>();

        /// <summary>
        /// 出息集合信息
        /// </summary>
        public List<ExdividendInfo> ExdividendInfos { get; set; }

        /// <summary>
        /// 价格图
        /// </summary>
        public ChartBase Chart { get; private set; }

        /// <summary>
        /// Keys 0..Count-1 are pre-filled with null so that Keys lists every index before any bar
        /// is built.
        /// </summary>
        public OnlineDataSource(ChartBase chart)
        {
            Chart = chart;
            for (int i = 0; i < chart.Count; i++)
            {
                DataSource[i] = null;
            }
            chart.Tick += Chart_OnTick;
            chart.Updated += Chart_OnUpdated;
        }

        public event Action<ILineDataSource> Updated;

        private bool isDisposed;

        void Chart_OnUpdated(ChartBase obj)
        {
            lock (this)
            {
                if (isDisposed || Chart == null)
                {
                    return;
                }
                // Clear also removes the keys, so Keys reports only the bars that lookups rebuild
                // afterwards.
                DataSource.Clear();

                if (Updated != null)
                {
                    // Subscribers run while this lock is held.
                    Updated(this);
                }
            }
        }

        void Chart_OnTick(object sender, ChartItemEventArgs e)
        {
            lock (this)
            {
                if (isDisposed || Chart == null)
                {
                    return;
                }
                // Only the latest bar is reset, since a tick changes only that bar; IsShift is
                // passed through to Tick subscribers.
                DataSource[Chart.Count-1] = null;

                if (Tick != null)
                {
                    Tick(this, e.IsShift);
                }
            }
        }

        public ICollection<int> Keys
        {
            get { return DataSource.Keys; }
        }

        /// <summary>
        /// A positive check builds and caches the bar as a side effect.
        /// </summary>
        public bool ContainsKey(int key)
        {
            LineData value;
            return TryGetValue(key, out value);
        }

        public bool TryGetValue(int key, out LineData value)
        {
            lock (this)
            {
                return TryGetValueCore(key, out value);
            }
        }

        private bool TryGetValueCore(int key, out LineData value)
        {
            value = null;

            if (isDisposed || Chart == null)
            {
                return false;
            }

            // A cached non-null entry is returned as is; a null placeholder falls through and is
            // rebuilt.
            if (DataSource.TryGetValue(key, out value) && value != null)
            {
                return true;
            }

            // When the chart has no bar for this key, the result is false and nothing is cached.
            var item = Chart[key];
            if (item == null)
            {
                return false;
            }

            double open = item.OpenPrice;
            double high = item.HighPrice;
            double low = item.LowPrice;
            double close = item.ClosePrice;
            double knockAvg = item.KnockAvgPrice;

            // Dividend is the case left unadjusted; otherwise the five price fields are adjusted
            // by the bar's time, while volume, amount, open position and settlement price are
            // copied unchanged.
            if (ExType != ExdividendType.Dividend)
            {
                low = Formula.Functions.ExdividendHelper.CalculateExdividend(ExType, low, item.OccurTime, ExdividendInfos);
                open = Formula.Functions.ExdividendHelper.CalculateExdividend(ExType, open, item.OccurTime, ExdividendInfos);
                high = Formula.Functions.ExdividendHelper.CalculateExdividend(ExType, high, item.OccurTime, ExdividendInfos);
                close = Formula.Functions.ExdividendHelper.CalculateExdividend(ExType, close, item.OccurTime, ExdividendInfos);
                knockAvg = Formula.Functions.ExdividendHelper.CalculateExdividend(ExType, knockAvg, item.OccurTime, ExdividendInfos);
            }

            value = new LineData
            {
                DateTime = item.OccurTime,
                Open = open,
                High = high,
                Low = low,
                Close = close,
                Vol = item.Volume,
                Amount = item.Amount,
                OpenPosition = item.OpenPosition,
                SettlementPrice = item.SettlementPrice,
                IsSimulated = item.IsSimulated//是否模拟数据
            };

            // Later lookups reuse this entry until ExType, Tick or Updated resets it.
            DataSource[key] = value;

            return true;
        }

        public LineData this[int key]
        {
            get
            {
                LineData item;
                if (TryGetValue(key, out item))
                {
                    return item;
                }
                return null;
            }
            set
            {
                // Entries come only from the chart, so direct assignment is rejected.
                throw new NotSupportedException();
            }
        }

        public int Count
        {
            get { return Chart.Count; }
        }

        public int RealCount
        {
            get { return Chart.RealCount; }
        }

        public IEnumerator<KeyValuePair<int, LineData>> GetEnumerator()
        {
            return new OnlineDataSourceEnumerator(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new OnlineDataSourceEnumerator(this);
        }

        /// <summary>
        /// Enumerates keys 0..Count-1, reading Count on each MoveNext and the value through the
        /// indexer on each Current, so a missing bar shows up as a null value.
        /// </summary>
        internal class OnlineDataSourceEnumerator : IEnumerator<KeyValuePair<int, LineData>>
        {
            private OnlineDataSource DataSource;
            private int index = -1;

            public OnlineDataSourceEnumerator(OnlineDataSource dataSource)
            {
                this.DataSource = dataSource;
            }

            public KeyValuePair<int, LineData> Current
            {
                get { return new KeyValuePair<int, LineData>(index, DataSource[index]); }
            }

            public void Dispose()
            {
            }

            object IEnumerator.Current
            {
                // The non-generic Current yields only the LineData, not the key/value pair.
                get { return DataSource[index]; }
            }

            public bool MoveNext()
            {
                index++;
                return index >= 0 && index < DataSource.Count;
            }

            public void Reset()
            {
                index = -1;
            }
        }

        public ICollection<LineData> Values
        {
            get
            {
                // Builds a snapshot list by enumerating, which builds and caches every bar.
                return this.Select(x => x.Value).ToList();
            }
        }

        public void Add(int key, LineData value)
        {
            throw new NotSupportedException();
        }

        public bool Remove(int key)
        {
            throw new NotSupportedException();
        }

        public void Add(KeyValuePair<int, LineData> item)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public bool Contains(KeyValuePair<int, LineData> item)
        {
            throw new NotSupportedException();
        }

        public void CopyTo(KeyValuePair<int, LineData>[] array, int arrayIndex)
        {
            throw new NotSupportedException();
        }

        public bool IsReadOnly
        {
            get { throw new NotSupportedException(); }
        }

        public bool Remove(KeyValuePair<int, LineData> item)
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {
            // The flag is set before taking the lock, so TryGetValue stops building bars as soon
            // as it next takes the lock.
            isDisposed = true;
            // Handlers are dropped before the lock is taken, so chart events that arrive later
            // forward to no one.
            Tick = null;
            Updated = null;
            lock (this)
            {
                if (Chart != null)
                {
                    // Unsubscribing releases the chart's references to this source; with Chart set
                    // to null, TryGetValueCore returns false.
                    Chart.Tick -= Chart_OnTick;
                    Chart.Updated -= Chart_OnUpdated;
                    Chart = null;
                }
                DataSource.Clear();
            }
        }
    }
}
