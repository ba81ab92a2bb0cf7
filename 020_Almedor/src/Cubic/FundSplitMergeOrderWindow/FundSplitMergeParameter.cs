/*
 * Bindable data holders for a fund split/merge order window cover fund parameters, basic fund info
 * and fund positions. Each class keeps private backing fields and exposes them through properties.
 * Each setter ignores an unchanged value, stores a new one and then raises PropertyChanged by
 * name. Notification goes through the shared QuadeRia.Common.CommonDispatcher.Dispatcher rather
 * than straight to listeners. The three classes share no state and need no call order, and
 * FundInfo also supplies a code-name text through ToString.
 */
using System;

namespace Cubic.FundSplitMergeOrderWindow
{
    public class FundParameter : System.ComponentModel.INotifyPropertyChanged
    {
        private string _fundCode;
        /// <summary>
        /// Defaults to the null character '\0' until assigned, as does _splitStatus.
        /// </summary>
        private char _exchID;
        private string _parentFundCode;
        private string _fundName;
        private double _splitScale;
        private long _minSpitVol;
        private double _fundPrice;
        private char _splitStatus;
        /// <summary>
        /// False until set; nothing in this class derives it from ParentFundCode or any other
        /// field.
        /// </summary>
        private bool _isParentFund;

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raises PropertyChanged through the common dispatcher's Invoke. The outer null check
        /// skips the dispatch when nothing listens, and the inner check repeats it when the
        /// delegate runs because the last handler may have detached in between. Every setter calls
        /// this only after storing the new value, so a handler that reads the property back sees
        /// the updated value.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            if (null != this.PropertyChanged)
            {
                QuadeRia.Common.CommonDispatcher.Dispatcher.Invoke(new System.Action(delegate
                    {
                        if (null != this.PropertyChanged)
                            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
                    }));
            }
        }

        /// <summary>
        /// Subscribers receive the property name as a literal string, so renaming a property
        /// without changing the literal in its setter stops that property's notifications.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// 基金代码
        /// </summary>
        public string FundCode
        {
            get
            {
                return _fundCode;
            }
            set
            {
                // Setting the same code again stores nothing and raises no event. Strings compare
                // by value here, so an equal but separate string instance also counts as
                // unchanged.
                if (_fundCode == value)
                    return;

                _fundCode = value;
                OnPropertyChanged("FundCode");
            }
        }

        /// <summary>
        /// 交易市场
        /// </summary>
        public char ExchId
        {
            get
            {
                return _exchID;
            }
            set
            {
                if (_exchID == value)
                    return;

                _exchID = value;
                OnPropertyChanged("ExchId");
            }
        }

        public string ParentFundCode
        {
            get { return _parentFundCode; }
            set
            {
                if (_parentFundCode == value)
                    return;

                _parentFundCode = value;
                OnPropertyChanged("ParentFundCode");
            }
        }

        /// <summary>
        /// 基金简称
        /// </summary>
        public string FundName
        {
            get
            {
                return _fundName;
            }
            set
            {
                if (_fundName == value)
                    return;

                _fundName = value;
                OnPropertyChanged("FundName");
            }
        }

        /// <summary>
        /// 拆分比例
        /// </summary>
        public double SplitScale
        {
            get
            {
                return _splitScale;
            }
            set
            {
                // Doubles compare exactly, so assigning 1.0 twice raises once, while NaN never
                // equals itself and raises on every assignment.
                if (_splitScale == value)
                    return;

                _splitScale = value;
                OnPropertyChanged("SplitScale");
            }
        }

        /// <summary>
        /// 最小拆分份额
        /// </summary>
        public long MinSpitVol
        {
            get
            {
                return _minSpitVol;
            }
            set
            {
                // The event carries the literal "MinSpitVol", matching the property as spelled,
                // which is the name listeners must watch for.
                if (_minSpitVol == value)
                    return;

                _minSpitVol = value;
                OnPropertyChanged("MinSpitVol");
            }
        }

        /// <summary>
        /// 母基净值
        /// </summary>
        public double FundPrice
        {
            get
            {
                return _fundPrice;
            }
            set
            {
                // Same exact double comparison as SplitScale, so only a bit-for-bit different
                // price counts as a change.
                if (_fundPrice == value)
                    return;

                _fundPrice = value;
                OnPropertyChanged("FundPrice");
            }
        }

        /// <summary>
        /// 分级标识
        /// </summary>
        public char SplitStatus
        {
            get
            {
                return _splitStatus;
            }
            set
            {
                if (_splitStatus == value)
                    return;

                _splitStatus = value;
                OnPropertyChanged("SplitStatus");
            }
        }

        /// <summary>
        /// 是否母基
        /// </summary>
        public bool IsParentFund
        {
            get
            {
                return _isParentFund;
            }
            set
            {
                if (_isParentFund == value)
                    return;

                _isParentFund = value;
                OnPropertyChanged("IsParentFund");
            }
        }
    }

    /// <summary>
    /// 分级基金基本资料
    /// </summary>
    public class FundInfo : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for FundInfo; only _fundCode and _fundName feed ToString.
        /// </summary>
        private string _fundCode;
        private string _fundName;
        private string _fundDisPlay;
        private char _exchID;

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Same two-stage null check and dispatcher call as in FundParameter; each class keeps its
        /// own copy because the three types share no base class.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            if (null != this.PropertyChanged)
            {
                QuadeRia.Common.CommonDispatcher.Dispatcher.Invoke(new System.Action(delegate
                    {
                        if (null != this.PropertyChanged)
                            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
                    }));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Joins code and name with a hyphen, e.g. code "150018" and name "Alpha" give
        /// "150018-Alpha". A null field prints as empty, so an unset name gives "150018-". It reads
        /// neither FundDisPlay nor ExchId, and no PropertyChanged event is raised for this text
        /// itself.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}-{1}", _fundCode, _fundName);
        }

        /// <summary>
        /// 基金代码
        /// </summary>
        public string FundCode
        {
            get
            {
                return _fundCode;
            }
            set
            {
                if (_fundCode == value)
                    return;

                _fundCode = value;
                OnPropertyChanged("FundCode");
            }
        }

        /// <summary>
        /// 基金简称
        /// </summary>
        public string FundName
        {
            get
            {
                return _fundName;
            }
            set
            {
                if (_fundName == value)
                    return;

                _fundName = value;
                OnPropertyChanged("FundName");
            }
        }

        /// <summary>
        /// 显示名称
        /// </summary>
        public string FundDisPlay
        {
            get
            {
                return _fundDisPlay;
            }
            set
            {
                // Held apart from ToString: setting it does not alter the code-name text, and
                // changing FundCode or FundName does not update it.
                if (_fundDisPlay == value)
                    return;

                _fundDisPlay = value;
                OnPropertyChanged("FundDisPlay");
            }
        }


        /// <summary>
        /// 交易市场
        /// </summary>
        public char ExchId
        {
            get
            {
                return _exchID;
            }
            set
            {
                if (_exchID == value)
                    return;

                _exchID = value;
                OnPropertyChanged("ExchId");
            }
        }
    }

    /// <summary>
    /// 分级基金基金持仓
    /// </summary>
    public class FundPosition : System.ComponentModel.INotifyPropertyChanged
    {
        private string _fundCode;
        private string _fundName;
        private char _exchID;
        private long _currentQty;
        private long _usableQty;
        private char _splitStatus;

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Same pattern as the other two classes: listeners are reached through the common
        /// dispatcher, and only when at least one is attached.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            if (null != this.PropertyChanged)
            {
                QuadeRia.Common.CommonDispatcher.Dispatcher.Invoke(new System.Action(delegate
                    {
                        if (null != this.PropertyChanged)
                            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
                    }));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


        #endregion

        /// <summary>
        /// 基金代码
        /// </summary>
        public string FundCode
        {
            get
            {
                return _fundCode;
            }
            set
            {
                if (_fundCode == value)
                    return;

                _fundCode = value;
                OnPropertyChanged("FundCode");
            }
        }

        /// <summary>
        /// 基金简称
        /// </summary>
        public string FundName
        {
            get
            {
                return _fundName;
            }
            set
            {
                if (_fundName == value)
                    return;

                _fundName = value;
                OnPropertyChanged("FundName");
            }
        }

        /// <summary>
        /// 交易市场
        /// </summary>
        public char ExchId
        {
            get
            {
                return _exchID;
            }
            set
            {
                if (_exchID == value)
                    return;

                _exchID = value;
                OnPropertyChanged("ExchId");
            }
        }

        /// <summary>
        /// 当前总持仓
        /// </summary>
        public long CurrentQty
        {
            get
            {
                return _currentQty;
            }
            set
            {
                // Stored as given with no link to UsableQty, so a caller updating both gets two
                // separate events in the order it sets them.
                if (_currentQty == value)
                    return;

                _currentQty = value;
                OnPropertyChanged("CurrentQty");
            }
        }

        /// <summary>
        /// 当前可用持仓
        /// </summary>
        public long UsableQty
        {
            get
            {
                return _usableQty;
            }
            set
            {
                // Not checked against CurrentQty or for negative values; each change raises only a
                // UsableQty notification.
                if (_usableQty == value)
                    return;

                _usableQty = value;
                OnPropertyChanged("UsableQty");
            }
        }

        /// <summary>
        /// 分级标识
        /// </summary>
        public char SplitStatus
        {
            get
            {
                return _splitStatus;
            }
            set
            {
                // Flags compare as chars, so assigning the same status again raises nothing; the
                // default '\0' stays until a value is set.
                if (_splitStatus == value)
                    return;

                _splitStatus = value;
                OnPropertyChanged("SplitStatus");
            }
        }
    }
}
