/*
 * LineBase is a formula series bound to a FormulaDataContext and read through that context's data
 * source and view; CacheLine<T> adds per-bar values computed on demand. On construction a line
 * takes the data context of the running ContextBoundObject, and setting FormulaDataContext moves
 * the event subscriptions to the new context. A CacheLine<T> raises the reference count of the
 * lines it reads and releases them on dispose. The context's tick, view, source and clear events
 * decide which cached values are dropped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Formula
{
    /// <summary>
    /// A series over the bars of a data context; also the marker base (VOLSTICK, LINETHICK3 ...).
    /// </summary>
    public class LineBase : DisposeObjectBase, IExpression, ICacheLine
    {
        public string Name { get; set; }
        public int Row { get; set; }
        public int Col { get; set; }
        public virtual DataType DataType { get { return DataType.Object; } }
        public Type ObjectClassType { get; set; }
        /// <summary>
        /// What a renderer keeps with the line (colour ...).
        /// </summary>
        public object ExtendInfo { get; set; }
        public bool IsCached { get; set; }
        public virtual bool InvalidCacheOnViewChanged { get { return false; } }

        FormulaDataContext _FormulaDataContext;
        public virtual FormulaDataContext FormulaDataContext
        {
            get { return _FormulaDataContext; }
            set
            {
                // Handlers come off the old context before the field changes, since
                // RemoveEventHandler reads the current context.
                RemoveEventHandler();
                _FormulaDataContext = value;
                SetEventHandler();
            }
        }

        public LineBase()
        {
            // Outside a data-context object this is null, and SetEventHandler of CacheLine<T> then
            // subscribes to nothing.
            FormulaDataContext = FormulaDataContext.GetContext();
        }

        public virtual DataViewInfo DataViewInfo
        {
            get { return FormulaDataContext == null ? null : FormulaDataContext.DataViewInfo; }
        }

        public virtual ILineDataSource GetDataSource(string stkId = "")
        {
            // A blank stock id reads the context's own data source.
            return FormulaDataContext.GetDataSourceByStkID(stkId);
        }

        internal virtual DataView GetDataView(string stkId = "")
        {
            return new DataView(GetDataSource(stkId), DataViewInfo);
        }

        protected virtual void SetEventHandler()
        {
        }

        protected virtual void RemoveEventHandler()
        {
        }

        protected override void OnDispose()
        {
            // Detaching here stops a disposed line from reacting to later ticks and changes.
            RemoveEventHandler();
        }

        /// <summary>
        /// Takes a marker argument written after the expression (VOLSTICK, LINETHICK3 ...).
        /// </summary>
        internal virtual void OnSetParameter(object value)
        {
        }

        public virtual object Execute(Variables variables, int barNum, string stkId = "")
        {
            return null;
        }

        IEnumerable<ISpecialStatement> IExpression.EnumerateChildSpecialStatements()
        {
            return Enumerable.Empty<ISpecialStatement>();
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A lazy series: a bar's value comes from GetDataFunc or OnGetData and, when IsCached, is kept
    /// per stock id and bar until a tick, a view, source or parameter change drops it.
    /// </summary>
    public abstract class CacheLine<T> : LineBase, IEnumerable<T>
    {
        public delegate T GetDataDelegate(int barNum, string stkId, Variables variables);

        public GetDataDelegate GetDataFunc { get; set; }

        public event CacheClearedHander<T> CacheCleared;

        protected List<ICacheLine> RefLines;

        Dictionary<string, Dictionary<int, T>> Cache = new Dictionary<string, Dictionary<int, T>>();

        protected CacheLine(params ICacheLine[] refLines)
        {
            RefLines = refLines.ToList();
            // Each referenced LineBase keeps its reference count raised until this line's
            // OnDispose releases it.
            foreach (var l in RefLines.OfType<LineBase>())
                l.AddRef();
        }

        public T this[int barNum, string stkId = "", Variables variables = null]
        {
            get
            {
                // A null stock id shares the cache of the default id "".
                stkId = stkId ?? "";
                Dictionary<int, T> values = null;
                T value;
                // Example with IsCached: the first this[5, "A"] creates Cache["A"], computes bar 5
                // by OnGetData and stores it; the next read of bar 5 for "A" returns the stored
                // value.
                if (IsCached)
                {
                    lock (Cache)
                    {
                        if (!Cache.TryGetValue(stkId, out values))
                            Cache[stkId] = values = new Dictionary<int, T>();
                        if (values.TryGetValue(barNum, out value))
                            return value;
                    }
                }
                value = OnGetData(barNum, stkId, variables);
                // values stays null when IsCached is false, so uncached lines recompute on each
                // read.
                if (values != null)
                    lock (Cache)
                        values[barNum] = value;
                return value;
            }
        }

        protected virtual T OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            // A set GetDataFunc takes the place of OnGetDefaultValue, which gives default(T)
            // unless overridden.
            return GetDataFunc != null ? GetDataFunc(barNum, stkId, variables) : OnGetDefaultValue(barNum, stkId, variables);
        }

        protected internal virtual T OnGetDefaultValue(int barNum, string stkId = "", Variables variables = null)
        {
            return default(T);
        }

        protected internal virtual void OnRemoveLastCachedValue(int barNum)
        {
            // The bar is dropped for every stock id, not only the one that ticked.
            lock (Cache)
                foreach (var values in Cache.Values)
                    values.Remove(barNum);
        }

        protected virtual void OnClearCacheData(FormulaDataContext dataContext)
        {
            lock (Cache)
                Cache.Clear();
            if (CacheCleared != null)
                CacheCleared(this);
        }

        public override object Execute(Variables variables, int barNum, string stkId = "")
        {
            return this[barNum, stkId, variables];
        }

        void OnViewChanged(FormulaDataContext dataContext)
        {
            // LineBase returns false here, so only lines that override InvalidCacheOnViewChanged
            // lose their cache on a view change.
            if (InvalidCacheOnViewChanged)
                OnClearCacheData(dataContext);
        }

        void OnTick(ILineDataSource dataSource, bool isShift)
        {
            // When bars shift, every cached index is stale, so all values are cleared; otherwise
            // only the last bar changed, so a source with 240 bars drops bar 239.
            if (isShift)
                OnClearCacheData(FormulaDataContext);
            else
                OnRemoveLastCachedValue(dataSource.Count - 1);
        }

        protected override void SetEventHandler()
        {
            var ctx = FormulaDataContext;
            if (ctx == null)
                return;
            ctx.ClearCacheData += OnClearCacheData;
            // A new data source invalidates values the same way an explicit clear does.
            ctx.DataSourceChanged += OnClearCacheData;
            ctx.ViewChanged += OnViewChanged;
            ctx.Tick += OnTick;
        }

        protected override void RemoveEventHandler()
        {
            var ctx = FormulaDataContext;
            if (ctx == null)
                return;
            ctx.ClearCacheData -= OnClearCacheData;
            ctx.DataSourceChanged -= OnClearCacheData;
            ctx.ViewChanged -= OnViewChanged;
            ctx.Tick -= OnTick;
        }

        protected override void OnDispose()
        {
            // Events are detached first, then each referenced line gets its Release.
            base.OnDispose();
            foreach (var l in RefLines.OfType<LineBase>())
                l.Release();
        }

        /// <summary>
        /// The values of the bars in the data view.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            var view = DataViewInfo;
            if (view == null)
                yield break;
            // Start and End are both included: 0 to 9 yields ten values, read for the default
            // stock id without variables.
            for (int i = view.Start; i <= view.End; i++)
                yield return this[i, "", null];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
