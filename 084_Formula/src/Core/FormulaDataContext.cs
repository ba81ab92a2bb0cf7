using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Contexts;
using System.Threading;
using Log4cb;

namespace Formula
{
    /// <summary>
    /// The data that lines read: data source, view window and quotation. A child context takes
    /// what it does not set itself from its parent; events raised on a context reach its children.
    /// </summary>
    public class FormulaDataContext : IDisposable
    {
        /// <summary>
        /// The context of the ContextBoundObject whose code is running, or null outside one.
        /// </summary>
        public static FormulaDataContext GetContext()
        {
            var property = Thread.CurrentContext.GetProperty("DataContext") as DataContextAttribute;
            return property == null ? null : property.DataContext;
        }

        public FormulaDataContext Parent { get; private set; }

        public List<FormulaDataContext> Children { get; private set; }

        public bool IsDisposed { get; private set; }

        public FormulaDataContext()
        {
            Children = new List<FormulaDataContext>();
        }

        public void SetParent(FormulaDataContext parent)
        {
            if (Parent != null)
                Parent.Children.Remove(this);
            Parent = parent;
            if (Parent != null)
                Parent.Children.Add(this);
            RaiseDataSourceChanged();
        }

        IQuotation _Quotation;
        public IQuotation Quotation
        {
            get { return _Quotation ?? (Parent == null ? null : Parent.Quotation); }
            set { _Quotation = value; }
        }

        static readonly ILog4cbHelper DefaultLogHelper = new Log4cbHelper("Formula", null);
        ILog4cbHelper _LogHelper;
        /// <summary>
        /// The log of this context, else of its parent, else the formula engine's own.
        /// </summary>
        public ILog4cbHelper LogHelper
        {
            get { return _LogHelper ?? (Parent == null ? DefaultLogHelper : Parent.LogHelper); }
            set { _LogHelper = value; }
        }

        /// <summary>
        /// Fetches the data source of a stock id that lines ask for (CLOSE[code]).
        /// </summary>
        public event Func<string, ILineDataSource> RetrieveDataSource;

        Dictionary<string, ILineDataSource> DataSources = new Dictionary<string, ILineDataSource>();

        string _StkID;
        /// <summary>
        /// When set, this context reads the data source of that stock instead of its parent's.
        /// </summary>
        public string StkID
        {
            get { return _StkID; }
            set
            {
                _StkID = value;
                if (!string.IsNullOrWhiteSpace(value))
                    RegisterDataSourceByStkID(value);
                RaiseDataSourceChanged();
            }
        }

        ILineDataSource _DataSource;
        public ILineDataSource DataSource
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(_StkID))
                    return RegisterDataSourceByStkID(_StkID);
                return _DataSource ?? (Parent == null ? null : Parent.DataSource);
            }
        }

        DataViewInfo _DataViewInfo;
        public DataViewInfo DataViewInfo
        {
            get { return _DataViewInfo ?? (Parent == null ? null : Parent.DataViewInfo); }
        }

        public DataView DataView
        {
            get { return DataSource == null ? null : new DataView(DataSource, DataViewInfo); }
        }

        public void AttachToDataSource(ILineDataSource dataSource, DataViewInfo viewInfo = null)
        {
            _DataSource = dataSource;
            _DataViewInfo = viewInfo;
            RaiseDataSourceChanged();
        }

        public void SetViewInfo(int start, int end)
        {
            _DataViewInfo = new DataViewInfo() { Start = start, End = end };
            RaiseViewChanged();
        }

        /// <summary>
        /// Sources by stock id live in the nearest context that can fetch them.
        /// </summary>
        FormulaDataContext SourceOwner
        {
            get { return RetrieveDataSource == null && Parent != null ? Parent.SourceOwner : this; }
        }

        public ILineDataSource RegisterDataSourceByStkID(string stkId)
        {
            var owner = SourceOwner;
            ILineDataSource dataSource;
            if (!owner.DataSources.TryGetValue(stkId, out dataSource) && owner.RetrieveDataSource != null)
            {
                dataSource = owner.RetrieveDataSource(stkId);
                if (dataSource != null)
                    owner.DataSources[stkId] = dataSource;
            }
            return dataSource;
        }

        /// <summary>
        /// A blank id, or the id of this context's own source, gives DataSource.
        /// </summary>
        public ILineDataSource GetDataSourceByStkID(string stkId)
        {
            var dataSource = DataSource;
            if (string.IsNullOrWhiteSpace(stkId) || dataSource != null && dataSource.StkID == stkId)
                return dataSource;
            return RegisterDataSourceByStkID(stkId);
        }

        public event Action<FormulaDataContext> DataSourceChanged;
        public event Action<FormulaDataContext> ViewChanged;
        public event Action<FormulaDataContext> ClearCacheData;
        /// <summary>
        /// A new tick on a source; true when the bars shifted.
        /// </summary>
        public event Action<ILineDataSource, bool> Tick;

        void Raise(Func<FormulaDataContext, Action<FormulaDataContext>> handler)
        {
            var h = handler(this);
            if (h != null)
                h(this);
            foreach (var child in Children.ToList())
                child.Raise(handler);
        }

        void RaiseDataSourceChanged()
        {
            Raise(x => x.DataSourceChanged);
        }

        void RaiseViewChanged()
        {
            Raise(x => x.ViewChanged);
        }

        public void RaiseClearCacheDataEvent()
        {
            Raise(x => x.ClearCacheData);
        }

        public void RaiseOnTickEvent(ILineDataSource dataSource, bool isShift)
        {
            if (Tick != null)
                Tick(dataSource, isShift);
            foreach (var child in Children.ToList())
                child.RaiseOnTickEvent(dataSource, isShift);
        }

        public void ClearAttachedEventHander()
        {
            DataSourceChanged = null;
            ViewChanged = null;
            ClearCacheData = null;
            Tick = null;
        }

        public virtual void Dispose()
        {
            if (IsDisposed)
                return;
            SetParent(null);
            ClearAttachedEventHander();
            IsDisposed = true;
        }
    }

    /// <summary>
    /// Gives a ContextBoundObject a remoting context holding a data context of type t, so the lines
    /// it creates pick that data context up. An object created inside such a context shares it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DataContextAttribute : ContextAttribute, IContextProperty
    {
        Type ContextType;

        public FormulaDataContext DataContext { get; private set; }

        public DataContextAttribute(string name, Type t)
            : base(name)
        {
            ContextType = t;
        }

        public override bool IsContextOK(Context ctx, IConstructionCallMessage msg)
        {
            return ctx.GetProperty(Name) is DataContextAttribute;
        }

        public override void GetPropertiesForNewContext(IConstructionCallMessage msg)
        {
            msg.ContextProperties.Add(new DataContextAttribute(Name, ContextType) { DataContext = (FormulaDataContext)Activator.CreateInstance(ContextType) });
        }
    }
}
