/*
 * Holds one login client's profile, status flags and account list as an object that a view can
 * bind to. Each notifying property keeps a private backing field. Its setter compares the new
 * value with the stored one and, only when they differ, stores it and raises PropertyChanged
 * through OnPropertyChanged, so a bound view refreshes just that property. PermitFlag also drives
 * PermitFlagText, a derived display string; both setters are internal, so only code in the same
 * assembly can change them. AddOrUpdate and ValueType are plain auto-properties and raise no
 * notification, so a view bound to them will not refresh when they change.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Cubic.AuthcodeManagement
{
    //客户端信息类，可以赋值给前端来显示
    public class LoginClientInfo : ITemplateFlag, INotifyPropertyChanged
    {
        #region 变量
        /// <summary>
        /// Backing fields for the notifying properties below. Value types start at their defaults
        /// (0, false, '\0', DateTime.MinValue) and strings start as null until first set.
        /// </summary>
        private string _authcode;
        private string _loginID;
        private string _email;
        private string _mobilePhone;
        private string _telephone;
        private string _preReserveMsg;
        private string _address;
        private DateTime _openDate;
        private string _lastLoginIp;
        private DateTime _lastLoginDate;
        private string _authService;
        private int _loginStatus;
        private int _permissionStatus;
        private bool _firstFlag;
        private int _acctIdNum;
        private int _acctCount;
        private int _clientType;
        private char _authCodeType;
        private string _memo;
        private long _expireDate;

        /// <summary>
        /// Selection state kept apart from the client data; it notifies like the other properties.
        /// </summary>
        private bool _isSelected;

        #endregion
        
        #region 属性
        public string Authcode
        {
            get { return _authcode; }
            set
            {
                // Returning early on equal values suppresses redundant notifications. String ==
                // compares contents ordinally, so "abc" replacing "ABC" counts as a change and
                // notifies.
                if (_authcode == value) return;
                _authcode = value;
                // The literal must match the property name exactly, or bound views will not
                // refresh. The same holds for each name passed to OnPropertyChanged below.
                OnPropertyChanged("Authcode");
            }
        }

        //addOrUpdate
        public char AddOrUpdate { get; set; }
          
        //valueType
        public char ValueType { get; set; }

        //客户端账号列表
        private ObservableCollection<LoginClientAccount> _clientAccounts =
            new ObservableCollection<LoginClientAccount>();

        /// <summary>
        /// Replacing the whole collection raises PropertyChanged for "ClientAcounts". Adding or
        /// removing items raises only the collection's own CollectionChanged, not this object's
        /// event. The literal keeps the property's spelling.
        /// </summary>
        public ObservableCollection<LoginClientAccount> ClientAcounts
        {
            get { return _clientAccounts; }
            set
            {
                if (_clientAccounts == value) return;
                _clientAccounts = value;
                OnPropertyChanged("ClientAcounts");
            }
        }

        public string LoginID
        {
            get { return _loginID; }
            set
            {
                if (_loginID == value) return;
                _loginID = value;
                OnPropertyChanged("LoginID");
            }
        }

        public string Email
        {
            get { return _email; }
            set
            {
                if (_email == value) return;
                _email = value;
                OnPropertyChanged("Email");
            }
        }

        public string MobilePhone
        {
            get { return _mobilePhone; }
            set
            {
                if (_mobilePhone == value) return;
                _mobilePhone = value;
                OnPropertyChanged("MobilePhone");
            }
        }

        public string Telephone
        {
            get { return _telephone; }
            set
            {
                if (_telephone == value) return;
                _telephone = value;
                OnPropertyChanged("Telephone");
            }
        }

        public string PreReserveMsg
        {
            get { return _preReserveMsg; }
            set
            {
                if (_preReserveMsg == value) return;
                _preReserveMsg = value;
                OnPropertyChanged("PreReserveMsg");
            }
        }

        public string Address
        {
            get { return _address; }
            set
            {
                if (_address == value) return;
                _address = value;
                OnPropertyChanged("Address");
            }
        }

        public DateTime OpenDate
        {
            get { return _openDate; }
            set
            {
                // DateTime equality compares ticks only, so a value that differs just in Kind
                // counts as unchanged and raises nothing.
                if (_openDate == value) return;
                _openDate = value;
                OnPropertyChanged("OpenDate");
            }
        }
 
        public string LastLoginIP
        {
            get { return _lastLoginIp; }
            set
            {
                if (_lastLoginIp == value) return;
                _lastLoginIp = value;
                OnPropertyChanged("LastLoginIP");
            }
        }

        public DateTime LastLoginDate
        {
            get { return _lastLoginDate; }
            set
            {
                if (_lastLoginDate == value) return;
                _lastLoginDate = value;
                OnPropertyChanged("LastLoginDate");
            }
        }

        public string AuthService
        {
            get { return _authService; }
            set
            {
                if (_authService == value) return;
                _authService = value;
                OnPropertyChanged("AuthService");
            }
        }

        public int LoginStatus
        {
            get { return _loginStatus; }
            set
            {
                if (_loginStatus == value) return;
                _loginStatus = value;
                OnPropertyChanged("LoginStatus");
            }
        }

        public int PermissionStatus
        {
            get { return _permissionStatus; }
            set
            {
                if (_permissionStatus == value) return;
                _permissionStatus = value;
                OnPropertyChanged("PermissionStatus");
            }
        }

        public bool FirstFlag
        {
            get { return _firstFlag; }
            set
            {
                if (_firstFlag == value) return;
                _firstFlag = value;
                OnPropertyChanged("FirstFlag");
            }
        }

        public int AcctIDNum
        {
            get { return _acctIdNum; }
            set
            {
                if (_acctIdNum == value) return;
                _acctIdNum = value;
                OnPropertyChanged("AcctIDNum");
            }
        }

        public int AcctCount
        {
            get { return _acctCount; }
            set
            {
                if (_acctCount == value) return;
                _acctCount = value;
                OnPropertyChanged("AcctCount");
            }
        }

        public int ClientType
        {
            get { return _clientType; }
            set
            {
                if (_clientType == value) return;
                _clientType = value;
                OnPropertyChanged("ClientType");
            }
        }

        public char AuthCodeType
        {
            get { return _authCodeType; }
            set
            {
                if (_authCodeType == value) return;
                _authCodeType = value;
                OnPropertyChanged("AuthCodeType");
            }
        }

        public String Memo
        {
            get { return _memo; }
            set
            {
                if (_memo == value) return;
                _memo = value;
                OnPropertyChanged("Memo");
            }
        }

        /// <summary>
        /// 设置或获取  允许发单标志
        /// （内部赋值不允许外部赋值）
        ///  Y:允许，N:不允许
        /// </summary>
        private Char permitFlag = 'N';
        /// <summary>
        /// Unlike the other setters, this one updates the text even when the flag is unchanged.
        /// Setting 'N' on a new object therefore still fills PermitFlagText, which stays null until
        /// the first set.
        /// </summary>
        public char PermitFlag
        {
            get { return this.permitFlag; }

            internal set
            {
                if (this.permitFlag != value)
                {
                    this.permitFlag = value;
                    OnPropertyChanged("PermitFlag");
                }
                // Matching is case-insensitive: 'y' or 'Y' gives "允许", and any other char,
                // including '\0', gives "不允许".
                if (permitFlag.ToString().ToUpper() == "Y")
                {
                    this.PermitFlagText = "允许";
                }
                else
                {
                    this.PermitFlagText = "不允许";
                }

            }
        }

        private String permitFlagText;
        public String PermitFlagText
        {
            get { return this.permitFlagText; }
            // In this file it is set only from PermitFlag's setter, which keeps text and flag in
            // step. It notifies only when the text itself changes, so re-setting the same flag
            // raises nothing here.
            internal set
            {
                if (this.permitFlagText != value)
                {
                    this.permitFlagText = value;
                    OnPropertyChanged("PermitFlagText");
                }


            }

        }

        /// <summary>
        /// Stored as a raw long and compared by value; this class does no conversion to a date.
        /// </summary>
        public long ExpireDate
        {
            get { return _expireDate; }
            set
            {
                if (_expireDate == value) return;
                _expireDate = value;
                OnPropertyChanged("ExpireDate");
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value) return;
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
        #endregion

        #region INotifyPropertyChanged 接口实现
        /// <summary>
        /// Raised after the backing field already holds the new value, with the property's name as
        /// argument, so listeners read the new value through the getter.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual, so a subclass can add behavior around every notification or raise it for its
        /// own properties.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means a handler removed on another thread between
            // the null check and the call cannot cause a NullReferenceException. With no
            // subscribers the call does nothing.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                // 当属性发生变化时此方法会被调用
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
