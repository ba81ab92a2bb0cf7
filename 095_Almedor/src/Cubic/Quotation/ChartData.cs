/*
 * Holds chart (bar) data for a symbol. ChartParameter turns a Formula.Period into a chart category
 * plus a count per bar, and turns it back again. ChartBase keeps bars in a dictionary keyed by
 * sequence number. Its indexer asks GetKDatas for earlier bars that are missing, and it raises
 * Updated and Tick events whose subscriptions are changed without locks. A reference count decides
 * when the chart disposes itself, and after disposal most members throw ObjectDisposedException.
 * ChartResponse bundles a symbol, its parameter and the resulting chart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Cubic.Quotation
{
    /// <summary>
    /// 线图返回包
    /// </summary>
    public class ChartResponse
    {
        public SymbolBase Symbol;
        public ChartParameter Parameter;
        public ChartBase Chart;

        /// <summary>
        /// Internal, so only code in this assembly builds responses; the three references are
        /// stored as passed, with no null checks.
        /// </summary>
        internal ChartResponse(SymbolBase Symbol, ChartParameter Parameter, ChartBase Charts)
        {
            this.Symbol = Symbol;
            this.Parameter = Parameter;
            this.Chart = Charts;
        }
    }

    /// <summary>
    /// 线图参数
    /// </summary>
    public class ChartParameter
    {
        /// <summary>
        /// Category of the bar (minute, day, week and so on); together with _CategoryParam it is
        /// the identity that Equals and GetHashCode use.
        /// </summary>
        ChartCategory _ChartCategory;
        /// <summary>
        /// Number of category units per bar: 5 with Minute means five-minute bars, and 3 with Daily
        /// reads back as DayN.
        /// </summary>
        uint _CategoryParam;
        /// <summary>
        /// How many bars the indexer asks for at once when it has to fetch earlier data; Equals
        /// does not look at it.
        /// </summary>
        uint _PageSize;

        /// <param name="chartCategory">线图类型(分钟,日,周,月,季,年)</param>
        /// <param name="categoryParam">分钟线的根数<分钟线时，此参数有用></param>
        /// <param name="pageSize">每次取得的K线根数（如果在此范围内还没有接收到全部数据，会自动从服务器重新取）<此参数可能会影响到从服务器上取数据的性能></param>
        public ChartParameter(ChartCategory chartCategory, uint categoryParam = 1, uint pageSize = 100)
        {
            // Values are stored unchanged. Period still reads categoryParam for Daily, so any
            // value other than 1 there reads back as DayN.
            _ChartCategory = chartCategory;
            _CategoryParam = categoryParam;
            _PageSize = pageSize;
        }
        /// <summary>
        /// Maps a period onto category and count. This constructor never assigns _PageSize, so it
        /// stays 0, which makes the indexer's backward fetch reach only as far back as the
        /// requested index.
        /// </summary>
        public ChartParameter(Formula.Period peroid,int n=1)
        {
            switch (peroid)
            {
                case Formula.Period.Minute:
                    {
                        _ChartCategory = ChartCategory.Minute;
                        _CategoryParam = 1;
                    } break;

                case Formula.Period.Minute5:
                    {
                        _ChartCategory = ChartCategory.Minute;
                        _CategoryParam =5 ;
                    } break;
                case Formula.Period.Minute15:
                    {
                        _ChartCategory = ChartCategory.Minute;
                        _CategoryParam = 15;
                    } break;
                case Formula.Period.Minute30:
                    {
                        _ChartCategory = ChartCategory.Minute;
                        _CategoryParam = 30;
                    } break;
                case Formula.Period.Minute60:
                    {
                        _ChartCategory = ChartCategory.Minute;
                        _CategoryParam = 60;
                    } break;
                case Formula.Period.MinuteN:
                    {
                        _ChartCategory = ChartCategory.Minute;
                        // n is cast straight to uint with no range check; it is read only for
                        // MinuteN and DayN.
                        _CategoryParam = (uint)n;
                    } break;
                case Formula.Period.Day:
                    {
                        _ChartCategory = ChartCategory.Daily;
                        _CategoryParam = 1;
                    } break;
                case Formula.Period.DayN:
                    {
                        _ChartCategory = ChartCategory.Daily;
                        _CategoryParam = (uint)n;
                    } break;
                case Formula.Period.Week:
                    {
                        _ChartCategory = ChartCategory.Weekly;
                        _CategoryParam = 1;
                    } break;
                case Formula.Period.Month:
                    {
                        _ChartCategory = ChartCategory.Monthly;
                        _CategoryParam = 1;
                    } break;
                case Formula.Period.Quarter:
                    {
                        _ChartCategory = ChartCategory.Quarterly;
                        _CategoryParam = 1;
                    } break;
                case Formula.Period.Year:
                    {
                        _ChartCategory = ChartCategory.Yearly;
                        _CategoryParam = 1;
                    } break;
                // A period not listed leaves both fields at their type defaults.
                default:
                    break;
            }
        }

        /// <summary>
        /// Reverses the constructor mapping from category and count. The round trip is not exact:
        /// new ChartParameter(Period.MinuteN, 5).Period returns Minute5, because a count of 5 is
        /// matched before the MinuteN fallback. Weekly and longer ignore the count.
        /// </summary>
        public Formula.Period Period
        {
            get
            {
                switch (_ChartCategory)
                {
                    case ChartCategory.Minute:
                        // Only the counts 1, 5, 15, 30 and 60 have their own periods; any other
                        // count, 7 for example, gives MinuteN.
                        if(this._CategoryParam==1)
                    {
                        return Formula.Period.Minute;
                    }
                        else if (this._CategoryParam == 5)
                    {
                        return Formula.Period.Minute5;
                    }
                        else if (this._CategoryParam == 15)
                    {
                        return Formula.Period.Minute15;
                    }
                    else if (this._CategoryParam == 30)
                    {
                        return Formula.Period.Minute30;
                    }
                    else if (this._CategoryParam == 60)
                    {
                        return Formula.Period.Minute60;
                    }
                    else
                    {
                        return Formula.Period.MinuteN;
                    }

                    case ChartCategory.Daily:
                        if (this._CategoryParam == 1)
                    {
                        return Formula.Period.Day;
                    }
                    else
                    {
                        return Formula.Period.DayN;
                    }

                    case ChartCategory.Weekly:
                        return Formula.Period.Week;
                    case ChartCategory.Monthly:
                        return Formula.Period.Month;
                    case ChartCategory.Quarterly:
                        return Formula.Period.Quarter;
                    case ChartCategory.Yearly:
                        return Formula.Period.Year;
                    // A category with no case here reads as a plain daily period.
                    default:
                        return Formula.Period.Day;
                }
            }
        }
		public int PeriodN
		{
			get
			{
              // Returns the raw per-bar count even for categories that ignore it, such as Weekly.
              return  (int) this._CategoryParam;
			}
		}
        public ChartCategory ChartCategory { get { return _ChartCategory; } }
        public uint CategoryParam { get { return _CategoryParam; } }
        public uint PageSize { get { return _PageSize; } }

        /// <summary>
        /// Two parameters are equal when category and count match, even with different page sizes.
        /// A chart request for five-minute bars with page size 50 therefore equals one with page
        /// size 100.
        /// </summary>
        public override bool Equals(object obj)
        {
            var cp = obj as ChartParameter;
            if (cp == null)
            {
                return false;
            }
            if (cp.ChartCategory == this.ChartCategory && cp.CategoryParam == this.CategoryParam)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The reference check covers both arguments being null. The (object) casts compare against
        /// null without calling this operator again, which would recurse.
        /// </summary>
        public static bool operator ==(ChartParameter cp1, ChartParameter cp2)
        {
            if (object.ReferenceEquals(cp1, cp2))
            {
                return true;
            }
            if ((object)cp1 == null || (object)cp2 == null)
            {
                return false;
            }
            return cp1.Equals(cp2);
        }
        public static bool operator !=(ChartParameter cp1, ChartParameter cp2)
        {
            return !(cp1 == cp2);
        }
        public override int GetHashCode()
        {
            // Hashes the same two fields that Equals compares, so equal parameters always give
            // equal hash codes, as dictionaries keyed by parameter require.
            return ((int)_ChartCategory * 397) ^ _CategoryParam.GetHashCode();
        }
        public override string ToString()
        {
            // Gives text such as "Minute(5)" for five-minute bars.
            return string.Format("{0}({1})", _ChartCategory, _CategoryParam);
        }
    }

    /// <summary>
    /// The constructor is protected, so outside code uses the two shared static instances. IsUpdate
    /// is always the negation of IsShift.
    /// </summary>
    public class ChartItemEventArgs : EventArgs
    {
        bool _IsShift;

        protected ChartItemEventArgs(bool IsShift)
        {
            this._IsShift = IsShift;
        }

        public bool IsShift
        {
            get { return _IsShift; }
        }
        public bool IsUpdate
        {
            get { return !_IsShift; }
        }

        public static ChartItemEventArgs Shift = new ChartItemEventArgs(true);
        public static ChartItemEventArgs Update = new ChartItemEventArgs(false);
    }

    public abstract class ChartBase : System.Collections.IEnumerable, IDisposable
    {
        /// <summary>
        /// One bar. Sequence is its key in the owning chart's dictionary, and the remaining setters
        /// are internal, so only this assembly can change bar values after construction.
        /// </summary>
        public class ChartItem
        {
            int _Sequence;
            int _DailySequence;
            DateTime _OccurTime;
            double _OpenPrice;
            double _HighPrice;
            double _LowPrice;
            double _ClosePrice;
            long _Volume;
            double _Amount;
            double _KnockAvgPrice;

            long openPosition;
            double settlementPrice;

            
            /// <summary>
            /// Free-form payload that only the twelve-argument constructor sets.
            /// </summary>
            public object Extra;

            /// <summary>
            /// IsSimulated starts false and DailySequence is not set here, so it stays 0 until
            /// assembly code assigns it.
            /// </summary>
            public ChartItem(int seqNo, DateTime dt, double open, double high, double low, double close, long volume, double amount,double knockAvgPrice, long openposition,double settlementPrice)
            {
                _Sequence = seqNo;
                _OccurTime = dt;
                _OpenPrice = open;
                _HighPrice = high;
                _LowPrice = low;
                _ClosePrice = close;
                _Volume = volume;
                _Amount = amount;
                this._KnockAvgPrice = knockAvgPrice;
                IsSimulated = false;
                this.openPosition = openposition;
                this.settlementPrice = settlementPrice;
            }
            public ChartItem(int seqNo, DateTime dt, double open, double high, double low, double close, long volume, double amount, double knockAvgPrice, long openposition, double settlementPrice, object Extra)
                : this(seqNo, dt, open, high, low, close, volume, amount, knockAvgPrice, openposition, settlementPrice)
            {
                this.Extra = Extra;
            }

            public int Sequence
            {
                get { return _Sequence; }
                // Sequence is publicly settable, but changing it on a bar already in a chart does
                // not move its dictionary entry.
                set { _Sequence = value; }
            }
            internal int DailySequence
            {
                get { return _DailySequence; }
                set { _DailySequence = value; }
            }
            public bool IsSimulated { get; set; }
            public DateTime OccurTime
            {
                get { return _OccurTime; }
                internal set { _OccurTime = value; }
            }
            public double OpenPrice
            {
                get { return _OpenPrice; }
                internal set { _OpenPrice = value; }
            }
            public double HighPrice
            {
                get { return _HighPrice; }
                internal set { _HighPrice = value; }
            }
            public double LowPrice
            {
                get { return _LowPrice; }
                internal set { _LowPrice = value; }
            }
            public double ClosePrice
            {
                get { return _ClosePrice; }
                internal set { _ClosePrice =value ; }
            }
            public long Volume
            {
                get { return _Volume; }
                internal set { _Volume = value; }
            }
            public double Amount
            {
                get { return _Amount; }
                internal set { _Amount = value; }
            }
            public double KnockAvgPrice
            {
                get { return _KnockAvgPrice; }
                internal set { _KnockAvgPrice = value; }
            }
            public long OpenPosition
            {
                get { return openPosition; }
                internal set { openPosition = value; }
            }
            public double SettlementPrice
            {
                get { return settlementPrice; }
                internal set { settlementPrice = value; }
            }

            /// <summary>
            /// Prints time, open, high, low, close, average price, volume and amount in that order;
            /// open position and settlement price are left out.
            /// </summary>
            public override string ToString()
            {
                return string.Format("{0} {1} {2} {3} {4} {5} {6} {7}", _OccurTime.ToString("yyyy-MM-dd HH:mm:ss"), _OpenPrice, _HighPrice, _LowPrice, _ClosePrice,_KnockAvgPrice, _Volume,_Amount);
            }
        }

        /// <summary>
        /// Backing delegates for the events below, replaced as whole values by the compare-exchange
        /// accessors.
        /// </summary>
        Action<ChartBase> _Updated;
        EventHandler<ChartItemEventArgs> _Tick;

        protected SymbolBase _Symbol;
        protected ChartParameter _Parameter;
        /// <summary>
        /// Changed only through AddReference and ReleaseReference; the chart disposes itself when
        /// it drops to zero.
        /// </summary>
        protected int referenceCount;

		internal List<ChartCallback> InitCallbacks = new List<ChartCallback>();

        //其实是Dictionary<Sequence, ChartItem>()
        protected Dictionary<int, ChartItem> Items = new Dictionary<int, ChartItem>();
		 public int MinutesPerDay=240;

		 public int BarsPerDay=1;
        /// <summary>
        /// Initial bars are ordered by Sequence and then keyed by it. ToDictionary throws if two
        /// bars share a sequence, and null initItems keeps the empty dictionary.
        /// </summary>
        protected internal ChartBase(SymbolBase symbol, ChartParameter parameter, List<ChartItem> initItems)
        {
            _Symbol = symbol;
            _Parameter = parameter;
            if (initItems != null)
            {
                Items = initItems.OrderBy(x=>x.Sequence).ToDictionary(x => x.Sequence, x => x);
            }
        }
        /// <summary>
        /// The finalizer path only marks the chart disposed; it does not clear the event delegates.
        /// </summary>
        ~ChartBase()
        {
            Dispose(false);
        }
        /// <summary>
        /// Lock-free subscription: read the current delegate, build the combined one, and store it
        /// only if the field still holds what was read. If another thread changed it first,
        /// CompareExchange returns the newer value and the loop retries, so concurrent subscribers
        /// are not lost.
        /// </summary>
        public event Action<ChartBase> Updated
        {
            add
            {
                Action<ChartBase> handler;
                Action<ChartBase> handler2 = _Updated;
                do
                {
                    handler = handler2;
                    handler2 = System.Threading.Interlocked.CompareExchange(ref _Updated, (Action<ChartBase>)Delegate.Combine(handler, value), handler2);
                } while (handler2 != handler);
            }
            remove
            {
                Action<ChartBase> handler;
                Action<ChartBase> handler2 = _Updated;
                do
                {
                    handler = handler2;
                    handler2 = System.Threading.Interlocked.CompareExchange(ref _Updated, (Action<ChartBase>)Delegate.Remove(handler, value), handler2);
                } while (handler2 != handler);
            }
        }
        /// <summary>
        /// Same compare-exchange loop as Updated, applied to the Tick delegate.
        /// </summary>
        public event EventHandler<ChartItemEventArgs> Tick
        {
            add
            {
                EventHandler<ChartItemEventArgs> handler;
                EventHandler<ChartItemEventArgs> handler2 = _Tick;
                do
                {
                    handler = handler2;
                    handler2 = System.Threading.Interlocked.CompareExchange(ref _Tick, (EventHandler<ChartItemEventArgs>)Delegate.Combine(handler, value), handler2);
                } while (handler2 != handler);
            }
            remove
            {
                EventHandler<ChartItemEventArgs> handler;
                EventHandler<ChartItemEventArgs> handler2 = _Tick;
                do
                {
                    handler = handler2;
                    handler2 = System.Threading.Interlocked.CompareExchange(ref _Tick, (EventHandler<ChartItemEventArgs>)Delegate.Remove(handler, value), handler2);
                } while (handler2 != handler);
            }
        }

        /// <summary>
        /// Nothing is raised once the chart is disposed, even though Dispose leaves _Updated in
        /// place.
        /// </summary>
        protected void RaiseUpdatedEvent()
        {
            if (_Updated != null && !IsDisposed)
            {
                _Updated(this);
            }
        }
        /// <summary>
        /// The args are normally ChartItemEventArgs.Shift or Update, telling handlers whether a bar
        /// was appended or the last one changed.
        /// </summary>
        protected void RaiseTickEvent(ChartItemEventArgs e)
        {
            if (_Tick != null && !IsDisposed)
            {
                _Tick(this, e);
            }
        }

        /// <summary>
        /// Throws once disposed, so callers that may hold a released chart must check IsDisposed
        /// first.
        /// </summary>
        public SymbolBase Symbol
        {
            get
            {
                if (IsDisposed)
                {
                    throw new ObjectDisposedException("Charts");
                }
                return _Symbol;
            }
        }
        public ChartParameter Parameter
        {
            get
            {
                if (IsDisposed)
                {
                    throw new ObjectDisposedException("Charts");
                }
                return _Parameter;
            }
        }

        /// <summary>
        /// 数据包根数
        /// </summary>
        public int Count
        {
            // Count is the highest sequence plus one, not the number of stored bars. With keys {3,
            // 4, 7}, Count is 8 while RealCount is 3. An empty chart gives 0.
            get
            {
                if (IsDisposed)
                {
                    throw new ObjectDisposedException("Charts");
                }
                if (Items.Count > 0)
                {
                    lock (((System.Collections.ICollection)Items).SyncRoot)
                    {
                        return Items.Keys.Max() + 1;
                    }
                }
                return 0;
            }
        }
        /// <summary>
        /// 收到的数据包(由于数据缺失(休市?)等原因，数据包数量可能不等于理论数据)
        /// </summary>
        public int RealCount
        {
            // Number of bars actually held; it is lower than Count whenever sequences are missing.
            get
            {
                if (IsDisposed)
                {
                    throw new ObjectDisposedException("Charts");
                }
                return Items.Count;
            }
        }

        /// <summary>
        /// 获取数据包
        /// </summary>
        /// <param name="index">该包的顺序号</param>
        public ChartItem this[int index]
        {
            // Indices outside 0..Count-1 return null rather than throwing. A missing index
            // triggers a fetch only when it lies below the smallest held key. Gaps above that key
            // are not fetched and end in the exception below.
            get
            {
                if (IsDisposed)
                {
                    throw new ObjectDisposedException("Charts");
                }
                if (index < 0 || index >= Count)
                {
                    return null;
                }
                ChartItem chartItem = null;
                if (!Items.TryGetValue(index, out chartItem))
                {
                    bool needRequest = false;
                    int to = 0, from = 0;
                    lock (((System.Collections.ICollection)Items).SyncRoot)
                    {
                        // Only indices older than every held bar lead to a server request.
                        if (index < Items.Keys.Min())
                        {
                            needRequest = true;
                        }
                        // The fetch ends just before the oldest held bar. Example: keys 200..299
                        // give to = 199.
                        to = Math.Max(0, Items.Keys.Min() - 1);
                        // The fetch starts a page back but far enough to include the index. With
                        // PageSize 100: index 150 gives from = min(100, 150) = 100; index 50 gives
                        // from = 50, so the range is 50..199.
                        from = Math.Max(0, Math.Min(to - (int)Parameter.PageSize + 1, index));
                    }
                    if (needRequest)
                    {
                        // Called synchronously with no callback. The second lookup relies on an
                        // override having filled Items before it returns; the base version fetches
                        // nothing.
                        GetKDatas(from, to);
                        Items.TryGetValue(index, out chartItem);
                    }
                }
                // Reached when the bar is still absent after any fetch. The error is logged with
                // the current key range and then raised as an exception.
                if (chartItem == null)
                {
                    QuadeRia.Common.Helpers.LogHelper.LogErrMsg("商品{0}取ChartItem失败 index:{1} MaxKey:{2} MinKey:{3}", Symbol.ServerCode, index, Items.Keys.Max(), Items.Keys.Min());
                    throw new Exception(string.Format("获取商品{0}线图数据失败，原因：数据错误", Symbol.ServerCode));
                }
                return chartItem;
            }
        }

        /// <summary>
        /// 获取从某个序号开始的一段线图数据(适用于无序数据)
        /// </summary>
        public virtual bool GetKDatas(int fromSequence, int toSequence,ChartCallback callback=null, Connection.Timeout timeout=Connection.Timeout.Seconds100)
        {
            // Base version fetches nothing and reports false; derived classes can override it to
            // load the sequence range into Items.
            return false;
        }

        /// <summary>
        /// Enumerates the stored ChartItem values only. Missing sequences are skipped, the
        /// dictionary does not promise sequence order, and this runs without the SyncRoot lock.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException("Charts");
            }
            return Items.Values.GetEnumerator();
        }
        /// <summary>
        /// 是否已Dispose
        /// </summary>
        public bool IsDisposed
        {
            get;
            private set;
        }
        /// <summary>
        /// Marks the chart disposed and suppresses the finalizer, so Dispose(false) never runs
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing">true:后台管理的资源和非后台管理的资源；flase:只有非后台管理的资源</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!IsDisposed)
            {
                if (disposing)
                {
                    this._Tick = null;
                }

                //强制设置为已释放
                this.IsDisposed = true;
            }
        }
        /// <summary>
        /// IsDisposed is tested first, so the Symbol getter, which would throw on a disposed chart,
        /// is never reached in that case.
        /// </summary>
        public void EndChart()
        {
            if (IsDisposed || Symbol == null)
            {
                return;
            }
            Symbol.EndChart(this);
        }

        internal int ReferenceCount
        {
            get
            {
                return referenceCount;
            }
        }
        /// <summary>
        /// Returns 0 without counting once the chart is disposed, so a caller can tell the chart
        /// can no longer be shared. Any positive result is the new count.
        /// </summary>
        internal int AddReference()
        {
            lock (this)
            {
                if (IsDisposed)
                {
                    return 0;
                }
                this.referenceCount++;
            }
            return referenceCount;
        }
        /// <summary>
        /// Decrements under the instance lock. When the count reaches zero or below, the chart
        /// disposes itself, and later AddReference calls then return 0.
        /// </summary>
        internal int ReleaseReference()
        {
            lock (this)
            {
                this.referenceCount--;
            }
            if (referenceCount <= 0)
            {
                Dispose();
            }
            return this.referenceCount;
        }
    }
    /// <summary>
    /// Carries a single chart, set only at construction.
    /// </summary>
    public class ChartEventArgs : EventArgs
    {
        public ChartBase Chart { get; private set; }

        public ChartEventArgs(ChartBase chart)
        {
            Chart = chart;
        }
    }

}
