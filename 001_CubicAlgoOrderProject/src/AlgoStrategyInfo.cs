/*
 * Holds the data of one algorithmic strategy row as an object a view can bind to, plus an enum of
 * interval choices. Each property setter stores a new value only when it differs from the current
 * one and then raises a change notification through the base class, so bound controls refresh only
 * on real changes. Checking or unchecking a row also calls the static AlgoStrategyView instance so
 * it can rebuild its set of selected batch serial numbers. Quantities are held as longs, the knock
 * time as an int, and prices, intervals and time spans as strings.
 */
namespace Cubic.AlgoOrderProject
{



    using QuadeRia.Common;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Each notification names its property with a literal string, so renaming a property means
    /// changing the matching string too, or bindings on that property stop updating.
    /// </summary>
    public class AlgoStrategyInfo : NotifyObjectBase
    {
        private long _batchSerialNo;
        private string _bsType;
        private int _knockTime;
        private bool _isChecked;
        private long _knockQty;
        private string _strategyTimeSpan;
        private string _stkID;
        private string _orderPrice;
        private string _status;
        private string _stkName;
        private string _acctID;
        private long _strategyID;
        private string _knockPrice;
        private string _interval;
        private long _orderQty;
        public bool IsChecked
        {
            get
            {
                return this._isChecked;
            }
            set
            {
                // The guard keeps repeated assignments of the same value silent, so re-setting an
                // already checked row to true neither notifies nor triggers another selection
                // rebuild in the view.
                if (this._isChecked != value)
                {
                    this._isChecked = value;
                    // The field is updated and notified before the view is called, so when the
                    // view rebuilds its selection this row already reports its new state; for
                    // example, ticking a row sets the field to true, notifies IsChecked, then
                    // calls SetSelectedBatchSerialNos.
                    base.OnPropertyChanged("IsChecked");
                    // When the static view reference is null the selection rebuild is skipped, but
                    // the check state still changes and is still notified.
                    if (null != AlgoStrategyView.MyAlgoStrategyView)
                    {
                        AlgoStrategyView.MyAlgoStrategyView.SetSelectedBatchSerialNos();
                    }
                }
            }
        }
        public string AcctID
        {
            get
            {
                return this._acctID;
            }
            // The setter is internal, so only code in this assembly can change the account; other
            // assemblies can only read it.
            internal set
            {
                // String inequality here compares contents, so assigning an equal string (or null
                // over null) raises no notification.
                if (this._acctID != value)
                {
                    this._acctID = value;
                    base.OnPropertyChanged("AcctID");
                }
            }
        }
        public string Status
        {
            get
            {
                return this._status;
            }
            set
            {
                if (this._status != value)
                {
                    this._status = value;
                    base.OnPropertyChanged("Status");
                }
            }
        }
        public long StrategyID
        {
            get
            {
                return this._strategyID;
            }
            set
            {
                if (this._strategyID != value)
                {
                    this._strategyID = value;
                    base.OnPropertyChanged("StrategyID");
                }
            }
        }
        public string StrategyTimeSpan
        {
            get
            {
                return this._strategyTimeSpan;
            }
            set
            {
                if (this._strategyTimeSpan != value)
                {
                    this._strategyTimeSpan = value;
                    base.OnPropertyChanged("StrategyTimeSpan");
                }
            }
        }
        public string StkID
        {
            get
            {
                return this._stkID;
            }
            // As with AcctID, only code in this assembly can set the stock ID.
            internal set
            {
                if (this._stkID != value)
                {
                    this._stkID = value;
                    base.OnPropertyChanged("StkID");
                }
            }
        }
        public string BSType
        {
            get
            {
                return this._bsType;
            }
            set
            {
                if (this._bsType != value)
                {
                    this._bsType = value;
                    base.OnPropertyChanged("BSType");
                }
            }
        }
        public long OrderQty
        {
            get
            {
                return this._orderQty;
            }
            set
            {
                if (this._orderQty != value)
                {
                    this._orderQty = value;
                    base.OnPropertyChanged("OrderQty");
                }
            }
        }
        public long KnockQty
        {
            get
            {
                return this._knockQty;
            }
            set
            {
                if (this._knockQty != value)
                {
                    this._knockQty = value;
                    base.OnPropertyChanged("KnockQty");
                }
            }
        }
        public string KnockPrice
        {
            get
            {
                return this._knockPrice;
            }
            set
            {
                if (this._knockPrice != value)
                {
                    this._knockPrice = value;
                    base.OnPropertyChanged("KnockPrice");
                }
            }
        }
        public int KnockTime
        {
            get
            {
                return this._knockTime;
            }
            set
            {
                if (this._knockTime != value)
                {
                    this._knockTime = value;
                    base.OnPropertyChanged("KnockTime");
                }
            }
        }
        public string Interval
        {
            get
            {
                return this._interval;
            }
            set
            {
                if (this._interval != value)
                {
                    this._interval = value;
                    base.OnPropertyChanged("Interval");
                }
            }
        }
        public string OrderPrice
        {
            get
            {
                return this._orderPrice;
            }
            set
            {
                if (this._orderPrice != value)
                {
                    this._orderPrice = value;
                    base.OnPropertyChanged("OrderPrice");
                }
            }
        }
        public long BatchSerialNo
        {
            get
            {
                return this._batchSerialNo;
            }
            set
            {
                if (this._batchSerialNo != value)
                {
                    this._batchSerialNo = value;
                    base.OnPropertyChanged("BatchSerialNo");
                }
            }
        }
        public string StkName
        {
            get
            {
                return this._stkName;
            }
            set
            {
                if (this._stkName != value)
                {
                    this._stkName = value;
                    base.OnPropertyChanged("StkName");
                }
            }
        }
    }





/// <summary>
/// TEN is explicitly 0 and the rest follow implicitly as 1, 2 and 3, so reordering or inserting
/// members changes the numbers behind any stored or compared values.
/// </summary>
public enum TimeType
	{
		/// <summary>
		/// 十秒
		/// </summary>
		TEN = 0,
		/// <summary>
		/// 三十秒
		/// </summary>
		THIRTY,
		/// <summary>
		/// 六十秒
		/// </summary>
		SIXTY,
		/// <summary>
		/// 自定义间隔
		/// </summary>
		TIMESPAN
	}
}
