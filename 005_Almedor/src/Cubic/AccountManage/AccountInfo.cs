/*
 * Holds one customer account's data for data binding: its identity, currency, exchange, broker,
 * branch, balances, group and linked-account values. Most setters store the value and then call
 * OnPropertyChanged with the property's name, so a bound view can refresh. IsNeedSigned and
 * FowardUrl first skip assignments that don't change the value. The auto-properties raise no
 * notification. DisplayName is built from AcctID and AcctName on each read. The two IAccount
 * members ValueType and FeeType ignore what is assigned and always read back a space.
 */
using System;
using System.ComponentModel;

namespace Cubic.AccountManage
{
    /// <summary>
    /// Lets the runtime serializer write out the instance's fields as they are.
    /// </summary>
    [Serializable]
    /// <summary>
    /// 新增叁数 - 客戶基本資料上傳
    /// </summary>
    public class AccountInfo : INotifyPropertyChanged, IAccount
    {
        #region 
        private string _AcctID;
        /// <summary>
        /// 客户账号
        /// </summary>
        public string AcctID
        {
            get { return _AcctID; }
            set
            {
                _AcctID = value;
                // The string passed must match the property name exactly, because bindings find
                // the property by this name; a mismatch leaves bound views showing the old value.
                OnPropertyChanged("AcctID");
            }
        }

        private string _CurrencyID;
        /// <summary>
        /// 币种
        /// </summary>
        public string CurrencyID
        {
            get { return _CurrencyID; }
            set
            {
                _CurrencyID = value;
                OnPropertyChanged("CurrencyID");
            }
        }
        private string _AcctName;
        /// <summary>
        /// 客户姓名
        /// </summary>
        public string AcctName
        {
            get { return _AcctName; }
            set
            {
                _AcctName = value;
                OnPropertyChanged("AcctName");
            }

        }
        /// <summary>
        /// As a char, this reads as '\0' until it is set, not as null.
        /// </summary>
        private char _ExchID;
        /// <summary>
        /// 交易所
        /// </summary>
        public char ExchID
        {
            get { return _ExchID; }
            set
            {
                _ExchID = value;
                OnPropertyChanged("ExchID");
            }
        }
        private string _RegID;
        /// <summary>
        /// 经纪人
        /// </summary>
        public string RegID
        {
            get { return _RegID; }
            set
            {
                _RegID = value;
                OnPropertyChanged("RegID");
            }
        }
        private string _RegName;
        /// <summary>
        /// 经纪人姓名
        /// </summary>
        public string RegName
        {
            get { return _RegName; }
            set
            {
                _RegName = value;
                OnPropertyChanged("RegName");
            }
        }
        /// <summary>
        /// Amounts are stored as binary double values, so decimal figures such as 0.1 are held only
        /// approximately.
        /// </summary>
        private double _StkValue;
        /// <summary>
        /// 库存值
        /// </summary>
        public double StkValue
        {
            get { return _StkValue; }
            set
            {
                _StkValue = value;
                OnPropertyChanged("StkValue");
            }
        }
        private double _UsableAmt;
        /// <summary>
        /// 可用资金
        /// </summary>
        public double UsableAmt
        {
            get { return _UsableAmt; }
            set
            {
                _UsableAmt = value;
                OnPropertyChanged("UsableAmt");
            }
        }

        /// <summary>
        /// The setter stores whatever it is given, with no check against the other balance fields.
        /// </summary>
        private double _CurrentAmt;
        /// <summary>
        /// 当前权益
        /// </summary>
        public double CurrentAmt
        {
            get { return _CurrentAmt; }
            set
            {
                _CurrentAmt = value;
                OnPropertyChanged("CurrentAmt");
            }
        }
        private char _AcctAttribute;
        /// <summary>
        /// 账户属性
        /// </summary>
        public char AcctAttribute
        {
            get { return _AcctAttribute; }
            set
            {
                _AcctAttribute = value;
                OnPropertyChanged("AcctAttribute");
            }
        }
        private string _BranchID;
        /// <summary>
        /// 营业部
        /// </summary>
        public string BranchID
        {
            get { return _BranchID; }
            set
            {
                _BranchID = value;
                OnPropertyChanged("BranchID");
            }
        }
        private string _ThirdSystemId;
        /// <summary>
        /// 客户第三方系统账号
        /// </summary>
        public string ThirdSystemId
        {
            get { return _ThirdSystemId; }
            set
            {
                _ThirdSystemId = value;
                OnPropertyChanged("ThirdSystemId");
            }
        }
        private string _BranchName;
        /// <summary>
        /// 营业部名称
        /// </summary>
        public string BranchName
        {
            get { return _BranchName; }
            set
            {
                _BranchName = value;
                OnPropertyChanged("BranchName");
            }
        }
        /// <summary>
        /// Raises a notification on every assignment, even when the value is unchanged, like the
        /// other plain setters.
        /// </summary>
        private bool _LoginCheck;
        /// <summary>
        /// 现实显示
        /// </summary>
        public bool LoginCheck
        {
            get { return _LoginCheck; }
            set
            {
                _LoginCheck = value;
                OnPropertyChanged("LoginCheck");
            }
        }
        /// <summary>
        /// Has no summary; it follows the same store-then-notify pattern as the fields above.
        /// </summary>
        private int _SequenceNo;
        public int SequenceNo
        {
            get { return _SequenceNo; }
            set
            {
                _SequenceNo = value;
                OnPropertyChanged("SequenceNo");
            }
        }

        /// <summary>
        /// Computed on each read and raises no notification of its own. The AcctID and AcctName
        /// setters raise only their own names, so a view bound here is not told when they change.
        /// Example: AcctID "1001" and AcctName "Li" give "1001 - Li"; a null AcctName is formatted
        /// as empty, giving "1001 - ".
        /// </summary>
        public string DisplayName
        {
            get
            {
                return string.Format("{0} - {1}", AcctID, AcctName);
            }
        }
        private string _AuthCode;
        public string AuthCode
        {
            get { return _AuthCode; }
            set
            {
                _AuthCode = value;
                OnPropertyChanged("AuthCode");
            }
        }

        private string _TradePwd;
        /// <summary>
        /// The value is stored and returned exactly as it was assigned.
        /// </summary>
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
        private char _ValidFlag;
        /// <summary>
        /// 可用标志
        /// </summary>
        public char ValidFlag
        {
            get { return _ValidFlag; }
            set
            {
                _ValidFlag = value;
                OnPropertyChanged("ValidFlag");
            }
        }

        private bool _IsDelete;
        /// <summary>
        /// 是否已删除
        /// </summary>
        public bool IsDelete
        {
            get { return _IsDelete; }
            set
            {
                _IsDelete = value;
                OnPropertyChanged("IsDelete");
            }
        }


        /// <summary>
        /// This auto-property raises no PropertyChanged, so bound views only see its value when
        /// they read it again.
        /// </summary>
        public bool Usable { get; set; }


        /// <summary>
        /// 是否必须认证
        /// </summary>
        private bool isNeedSigned;
        public bool IsNeedSigned
        {
            get
            {
                return isNeedSigned;
            }
            set
            {
                // Returns early when the new value equals the current one, so reassigning the same
                // flag raises no event, unlike most setters here.
                if (isNeedSigned == value)
                    return;
                isNeedSigned = value;
                this.OnPropertyChanged("IsNeedSigned");
            }
        }

        /// <summary>
        /// 转交的请求
        /// </summary>
        private string fowardUrl;
        /// <summary>
        /// 转交的请求
        /// </summary>
        public string FowardUrl
        {
            get
            {
                return fowardUrl;
            }
            set
            {
                // String == compares contents, so assigning an equal string, or null over null,
                // raises nothing.
                if (fowardUrl == value)
                    return;
                fowardUrl = value;
                this.OnPropertyChanged("FowardUrl");
            }
        }
        /// <summary>
        /// Like UpdateFlag and AddOrUpdate, this is a plain auto-property with no change
        /// notification.
        /// </summary>
        public long InternalAcctID { get; set; }

        /// <summary>
        /// 上传字段类型: 0 未采集 1新增 2更新 
        /// </summary>
        public int UpdateFlag { get; set; }

        /// <summary>
        /// Reads as '\0' until it is assigned.
        /// </summary>
        public char AddOrUpdate { get; set; }

        private int _GroupID;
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

        private string _GroupName;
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

        private int _OrderRate;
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
        /// Nullable, so it reads null until a value is assigned, unlike the non-nullable
        /// InternalAcctID, which starts at 0.
        /// </summary>
        private long? _AttachInternalAcctId;
        public long? AttachInternalAcctId
        {
            get
            {
                return _AttachInternalAcctId;
            }
            set
            {
                _AttachInternalAcctId = value;
                OnPropertyChanged("AttachInternalAcctId");
            }
        }

        private string _AttachAcctId;
        public string AttachAcctId
        {
            get
            {
                return _AttachAcctId;
            }
            set
            {
                _AttachAcctId = value;
                OnPropertyChanged("AttachAcctId");
            }
        }

        #endregion

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Every notifying setter calls this after storing its field. The null check is needed
        /// because the event field is null while nobody has subscribed, and calling it then would
        /// throw NullReferenceException.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        /// <summary>
        /// A field-like event; its subscribers are called in the order they were added, each time
        /// OnPropertyChanged runs.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion


        #region IAccount Members


        /// <summary>
        /// Always returns a space. The empty setter throws away any assigned value and raises no
        /// notification, so callers going through IAccount cannot change it.
        /// </summary>
        public char ValueType { get { return ' '; } set { } }

        /// <summary>
        /// Works the same way as ValueType: it reads as a fixed space, and assignments have no
        /// effect.
        /// </summary>
        public char FeeType { get { return ' '; } set { } }

        #endregion
    }
}
