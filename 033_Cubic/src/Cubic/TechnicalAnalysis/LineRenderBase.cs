/*
 * Base renderer for one formula line, with manual reference counting over the line and any extra
 * objects it holds. Assigning Line takes a reference to it and subscribes to its data context's
 * change events. Those events reset the cached min/max and data view. Dispose runs when the count
 * drops to zero, releasing the held objects and then the line. Draw, HitTest and GetToolTip do
 * nothing here and exist for derived renderers to override.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Formula;

namespace Cubic.TechnicalAnalysis
{
    public class LineRenderBase : ILineRender, IDisposeObjectBase, IDisposable
    {
        /// <summary>
        /// 线的实例
        /// </summary>
        private LineBase _Line = null;
        public virtual double MaxValue { get { return _MaxValue; } protected set { _MaxValue = value; } }
        public virtual double MinValue { get { return _MinValue; } protected set { _MinValue = value; } }
        public LineBase Line
        {
            get
            {
                return _Line;
            }
            // Swapping lines releases the old one and detaches its three handlers before taking a
            // reference to the new one, so a renderer never holds two lines.
            private set
            {
                if (_Line != null)
                {
                    _Line.Release();
                    if (_Line.FormulaDataContext != null)
                    {
                        _Line.FormulaDataContext.DataSourceChanged -= OnClearCacheData;
                        _Line.FormulaDataContext.ClearCacheData -= OnClearCacheData;
                        _Line.FormulaDataContext.ViewChanged -= OnClearCacheData;
                    }
                }
                _Line = value;
                if (_Line != null)
                {
                    _Line.AddRef();
                    if (_Line.FormulaDataContext != null)
                    {
                        _Line.FormulaDataContext.DataSourceChanged += OnClearCacheData;
                        _Line.FormulaDataContext.ViewChanged += OnClearCacheData;
                        _Line.FormulaDataContext.ClearCacheData += OnClearCacheData;
                    }
                }
            }
        }
        /// <summary>
        /// 灰度显示
        /// </summary>
        public bool IsGray { get; set; }
        private double _MaxValue = double.NaN;
        private double _MinValue = double.NaN;
        private DataView _DataView = null;
        /// <summary>
        /// Fetched lazily and kept until a data-context event clears it.
        /// </summary>
        protected DataView DataView
        {
            get
            {
                if (_DataView == null && Line != null)
                    _DataView = Line.FormulaDataContext.DataView;
                return _DataView;
            }
        }
        public bool Focused { get; set; }
        public LineRenderBase(LineBase line)
        {
            this.Line = line;
        }
        /// <summary>
        /// Any source, view or cache change invalidates the computed range (NaN means not yet
        /// computed) and the cached view.
        /// </summary>
        void OnClearCacheData(FormulaDataContext obj)
        {
            MaxValue = double.NaN;
            MinValue = double.NaN;
            _DataView = null;
        }
        protected List<DisposeObjectBase> RefObjects = new List<DisposeObjectBase>();
        public virtual void Draw(CanvasInfo info)
        {
            if (Line == null) return;
            var context = Line.FormulaDataContext;
        }
        public virtual LineBase HitTest(Point p)
        {
            return null;
        }
        public virtual object GetToolTip(Point p)
        {
            return null;
        }
        /// <summary>
        /// Grayscale is the plain RGB average with alpha kept; for example R=200, G=100, B=31 gives
        /// 331/3=110.33, rounded to 110. Brushes that are not solid colours are returned unchanged.
        /// </summary>
        protected virtual Brush ConvertColor(Brush scb)
        {
            if (IsGray && scb is SolidColorBrush)
            {
                var sc = (scb as SolidColorBrush).Color;
                var color = Convert.ToByte((sc.R + sc.G + sc.B) / 3.0);
                return new SolidColorBrush(new Color()
                {
                    A = sc.A,
                    R = color,
                    G = color,
                    B = color
                });
            }
            return scb;
        }

        #region IDisposeObjectBase 成员

        /// <summary>
        /// Null and duplicate objects are ignored, so each held object gets exactly one AddRef from
        /// this renderer.
        /// </summary>
        public void AddRefObject(DisposeObjectBase obj)
        {
            if (RefObjects.Contains(obj) || obj == null)
                return;
            obj.AddRef();
            RefObjects.Add(obj);
        }

        public void RemoveRefObject(DisposeObjectBase obj)
        {
            if (!RefObjects.Contains(obj) || (obj == null))
                return;
            obj.Release();
            RefObjects.Remove(obj);
        }
        public void AddRef()
        {
            lock (this)
            {
                RefCount++;
            }
        }

        /// <summary>
        /// The count starts at 0, so a Release without a matching AddRef disposes the renderer at
        /// once.
        /// </summary>
        public void Release()
        {
            lock (this)
            {
                if (RefCount < 0)
                    return;
                RefCount--;
                if (RefCount <= 0)
                    ((IDisposable)this).Dispose();
            }
        }
        private int RefCount = 0;
        protected bool IsDisposed = false;

        /// <summary>
        /// Breaks into an attached debugger if references remain. The IsDisposed flag makes repeat
        /// calls return early, and held objects are released before OnDispose.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (RefCount > 0)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                    System.Diagnostics.Debugger.Break();

            }
            if (IsDisposed)
                return;
            foreach (var item in RefObjects)
            {
                item.Release();
            }
            RefObjects.Clear();
            OnDispose();
            IsDisposed = true;
        }

        /// <summary>
        /// Going through the Line setter releases the line and unsubscribes the cache-clearing
        /// handlers.
        /// </summary>
        protected virtual void OnDispose()
        {
            if (Line != null)
                Line = null;
        }

        #endregion
    }
}
