/*
 * Holds one trading account's data as a bindable model that implements IAccount. Each property
 * with a backing field stores the value and then raises PropertyChanged with its own name through
 * OnPropertyChanged, so bound views can refresh. The setters raise the event even when the
 * assigned value equals the old one. The auto-implemented properties and the computed DisplayName
 * raise no notification. ValueType and FeeType keep no state: one returns a fixed blank and the
 * other throws on any access.
 */
using System;
using System.ComponentModel;
using Cubic.AccountManage;

namespace Cubic.FoundSetting.DataInfo
{
    /// <summary>
    /// Values set in an object initializer raise PropertyChanged before any handler can be
    /// attached, so those first notifications reach no one.
    /// </summary>
    public class AccountInfo : INotifyPropertyChanged, IAccount
    {
        /// <summary>
        /// These backing fields are read and written only through their properties. Until set,
        /// strings are null, numbers are zero, chars are '\0' and _LoginCheck is false.
        /// </summary>
        private string _AcctID;
        private string _CurrencyID;
        private string _AcctName;
        private char _ExchID;
        private string _RegID;
        private string _RegName;
        private double _StkValue;
        private double _UsableAmt;
        private double _CurrentAmt;
        private char _AcctAttribute;
        private string _BranchID;
        private string _ThirdSystemId;
        private string _BranchName;
        private bool _LoginCheck;
        private int _SequenceNo;
        private string _AuthCode;
        private string _TradePwd;
        private char _ValidFlag;
        private string _HedgeFlag;
        private int _GroupID;
        private string _GroupName;
        private int _OrderRate;

        public string AcctID
        {
            get
            {
                return _AcctID;
            }
            set
            {
                _AcctID = value;
                // The string passed here must match the property name exactly, because a binding
                // listens for that name; renaming the property without changing the literal leaves
                // bound views stale. Every setter below stores first and notifies second, so
                // handlers read the new value.
                OnPropertyChanged("AcctID");
            }
        }

        public string CurrencyID
        {
            get
            {
                return _CurrencyID;
            }
            set
            {
                _CurrencyID = value;
                OnPropertyChanged("CurrencyID");
            }
        }

        public string AcctName
        {
            get
            {
                return _AcctName;
            }
            set
            {
                _AcctName = value;
                OnPropertyChanged("AcctName");
            }
        }

        public char ExchID
        {
            get
            {
                return _ExchID;
            }
            set
            {
                _ExchID = value;
                OnPropertyChanged("ExchID");
            }
        }

        public string RegID
        {
            get { return _RegID; }
            set
            {
                _RegID = value;
                OnPropertyChanged("RegID");
            }
        }

        public string RegName
        {
            get
            {
                return _RegName;
            }
            set
            {
                _RegName = value;
                OnPropertyChanged("RegName");
            }
        }

        public double StkValue
        {
            get
            {
                return _StkValue;
            }
            set
            {
                _StkValue = value;
                OnPropertyChanged("StkValue");
            }
        }

        public double UsableAmt
        {
            get
            {
                return _UsableAmt;
            }
            set
            {
                _UsableAmt = value;
                OnPropertyChanged("UsableAmt");
            }
        }

        public double CurrentAmt
        {
            get
            {
                return _CurrentAmt;
            }
            set
            {
                _CurrentAmt = value;
                OnPropertyChanged("CurrentAmt");
            }
        }

        public char AcctAttribute
        {
            get
            {
                return _AcctAttribute;
            }
            set
            {
                _AcctAttribute = value;
                OnPropertyChanged("AcctAttribute");
            }
        }

        public string BranchID
        {
            get
            {
                return _BranchID;
            }
            set
            {
                _BranchID = value;
                OnPropertyChanged("BranchID");
            }
        }

        public string ThirdSystemId { 
            get
            {
                return _ThirdSystemId;
            }
            set { 
                _ThirdSystemId = value;
                OnPropertyChanged("ThirdSystemId");
            }
        }

        public string BranchName
        {
            get
            {
                return _BranchName;
            }
            set 
            {
                _BranchName = value;
                OnPropertyChanged("BranchName");
            }
        }

        public bool LoginCheck
        {
            get
            {
                return _LoginCheck;
            }
            set
            {
                _LoginCheck = value;
                OnPropertyChanged("LoginCheck");
            }
        }

        public int SequenceNo
        {
            get
            {
                return _SequenceNo;
            }
            set
            {
                _SequenceNo = value;
                OnPropertyChanged("SequenceNo");
            }
        }

        /// <summary>
        /// Built on each read from AcctID and AcctName. For example, AcctID "1001" and AcctName
        /// "Main" give "1001 - Main". string.Format turns a null argument into empty text, so if
        /// both are null the result is " - ". Setting either part raises no DisplayName
        /// notification, so a view bound to it keeps the old text until it reads the property
        /// again.
        /// </summary>
        public string DisplayName
        {
            get { return string.Format("{0} - {1}", AcctID, AcctName); }
        }

        public string AuthCode
        {
            get
            {
                return _AuthCode;
            }
            set
            {
                _AuthCode = value;
                OnPropertyChanged("AuthCode");
            }
        }

        public string TradePwd
        {
            get
            {
                return _TradePwd;
            }
            set
            {
                _TradePwd = value;
                OnPropertyChanged("TradePwd");
            }
        }

        public char ValidFlag
        {
            get
            {
                return _ValidFlag;
            }
            set
            {
                _ValidFlag = value;
                OnPropertyChanged("ValidFlag");
            }
        }

        /// <summary>
        /// Usable, InternalAcctID, UpdateFlag and AddOrUpdate are auto-properties: setting them
        /// raises no PropertyChanged, so views bound to them do not update when they change.
        /// </summary>
        public bool Usable { get; set; }

        public long InternalAcctID { get; set; }

        public string HedgeFlag
        {
            get
            {
                return _HedgeFlag;
            }
            set
            {
                _HedgeFlag = value;
                OnPropertyChanged("HedgeFlag");
            }
        }

        public int UpdateFlag { get; set; }

        public char AddOrUpdate { get; set; }

        public int GroupID
        {
            get
            {
                return _GroupID;
            }
            set
            {
                _GroupID = value;
                OnPropertyChanged("GroupID");
            }
        }

        public string GroupName
        {
            get
            {
                return _GroupName;
            }
            set
            {
                _GroupName = value;
                OnPropertyChanged("GroupName");
            }
        }

        public int OrderRate
        {
            get
            {
                return _OrderRate;
            }
            set
            {
                _OrderRate = value;
                OnPropertyChanged("OrderRate");
            }
        }

        /// <summary>
        /// Copies the event to a local before the null check, so a handler removed on another
        /// thread between the check and the call cannot leave a null delegate to invoke. With no
        /// subscribers, nothing happens.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            var ph = PropertyChanged;
            if (ph != null) ph(this, new PropertyChangedEventArgs(name));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Always returns a blank character and discards any assigned value, so reading it after a
        /// set still yields ' '.
        /// </summary>
        public char ValueType
        {
            get
            {
                return ' ';
            }
            set { }
        }

        /// <summary>
        /// Both the getter and the setter throw NotSupportedException, so any caller or binding
        /// that touches FeeType, including through IAccount, gets an exception instead of a value.
        /// </summary>
        public char FeeType
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }
    }
}
