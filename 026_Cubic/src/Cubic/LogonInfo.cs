/*
 * Two observable models raise PropertyChanged so that bound views can follow an account's logon
 * state and a service connection's state. AccountLogonInfo holds credentials, account identifiers
 * and status flags. Each public setter stores the value and then raises PropertyChanged with the
 * property's name. IsNeedSigned and ForwardURL skip the event when the value has not changed.
 * ServciceConnectionInfo copies details from a Cubic.Connection.ConnectionInfo in its constructor,
 * and its status properties can only be set from inside the assembly.
 */
using System;
using System.ComponentModel;
using System.Net;

namespace Cubic
{
    public class AccountLogonInfo : INotifyPropertyChanged
    {
        private short _certificateType;
        private Int64 _internalAcctId;
        private string _tradePwd;
        private string _password;
        /// <summary>
        /// This is a bare internal field with no property, so assigning it raises no
        /// PropertyChanged and code outside the assembly cannot see it.
        /// </summary>
        internal string SelfTradePwd;
        private string _acctAttribute;
        private string _acctID;
        private string _acctName;
        private string _currencyID;
        private string _thirdSystemId;
        private bool _isLogon;
        /// <summary>
        /// IsAvailable starts true while the other flags start false, so a new instance counts as
        /// available before any logon.
        /// </summary>
        private bool _isAvailable = true;
        private bool _isShowWarning = false;
        private bool _isNeedSigned = false;
        private string _forwardURL;

        public short CertificateType
        {
            get { return _certificateType; }
            set
            {
                _certificateType = value;
                OnPropertyChanged("CertificateType");
            }
        }

        public Int64 InternalAcctId
        {
            get { return _internalAcctId; }
            set
            {
                _internalAcctId = value;
                OnPropertyChanged("InternalAcctId");
            }
        }

        public string TradePwd
        {
            get { return _tradePwd; }
            set
            {
                _tradePwd = value;
                OnPropertyChanged("TradePwd");
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                OnPropertyChanged("Password");
            }
        }

        public string AcctAttribute
        {
            get { return _acctAttribute; }
            set
            {
                _acctAttribute = value;
                OnPropertyChanged("AcctAttribute");
            }
        }

        public string AcctID
        {
            get { return _acctID; }
            set
            {
                _acctID = value;
                OnPropertyChanged("AcctID");
            }
        }

        public string AcctName
        {
            get { return _acctName; }
            set
            {
                _acctName = value;
                OnPropertyChanged("AcctName");
            }
        }

        public string CurrencyID
        {
            get { return _currencyID; }
            set
            {
                _currencyID = value;
                OnPropertyChanged("CurrencyID");
            }
        }

        public string ThirdSystemId
        {
            get { return _thirdSystemId; }
            set
            {
                _thirdSystemId = value;
                OnPropertyChanged("ThirdSystemId");
            }
        }

        public bool IsLogon
        {
            get { return _isLogon; }
            set
            {
                _isLogon = value;
                OnPropertyChanged("IsLogon");
            }
        }

        public bool IsShowWarning
        {
            get { return _isShowWarning; }
            set
            {
                _isShowWarning = value;
                OnPropertyChanged("IsShowWarning");
            }
        }

        public bool IsAvailable
        {
            get { return _isAvailable; }
            set
            {
                _isAvailable = value;
                OnPropertyChanged("IsAvailable");
            }
        }

        public bool IsNeedSigned
        {
            get { return _isNeedSigned; }
            set
            {
                // Thanks to this equality guard, assigning the current value raises no event; most
                // other setters in this class notify on every assignment, including repeated ones.
                if (_isNeedSigned == value)
                {
                    return;
                }
                _isNeedSigned = value;
                OnPropertyChanged("IsNeedSigned");
            }
        }

        public string ForwardURL
        {
            get { return _forwardURL; }
            set
            {
                // String == compares text, not references, so assigning equal text, or null over
                // null, returns before any notification.
                if (_forwardURL == value)
                {
                    return;
                }
                _forwardURL = value;
                OnPropertyChanged("ForwardURL");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// With no subscribers the event is null, and invoking it would throw, hence the check; the
        /// name passed must match the property name exactly, or bindings will not refresh.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }

    public class ServciceConnectionInfo : INotifyPropertyChanged
    {
        private bool isConnectSuccess;
        private bool isCanReConnect;
        private string reConnectErrorMessage;
        /// <summary>
        /// These three have private setters that are assigned only in the constructor and raise no
        /// events, so they keep the values read at construction.
        /// </summary>
        public string ServerName { get; private set; }
        public string IPAddress { get; private set; }
        public string ConnectionType { get; private set; }
        public bool IsConnectSuccess
        {
            get { return isConnectSuccess; }
            // Setters here and below are internal, so only this assembly updates connection
            // status, and each update notifies listeners.
            internal set
            {
                isConnectSuccess = value;
                OnPropertyChanged("IsConnectSuccess");
            }
        }
        public bool IsCanReConnect
        {
            get { return isCanReConnect; }
            internal set
            {
                isCanReConnect = value;
                OnPropertyChanged("IsCanReConnect");
            }
        }
        public string ReConnectErrorMessage
        {
            get { return reConnectErrorMessage; }
            internal set
            {
                reConnectErrorMessage = value;
                OnPropertyChanged("ReConnectErrorMessage");
            }
        }
        public Cubic.Connection.ConnectionInfo Connection { get; private set; }
        /// <summary>
        /// The status setters fire PropertyChanged during construction, but nothing can have
        /// subscribed yet, so those calls do nothing.
        /// </summary>
        internal ServciceConnectionInfo(Cubic.Connection.ConnectionInfo conn)
        {
            this.Connection = conn;
            // A null Server gives an empty string; otherwise the address and port are joined, so
            // address A with port 8080 yields "A:8080".
            this.IPAddress = this.Connection.Server == null ? "" : this.Connection.Server.Address.ToString() + ":" + this.Connection.Server.Port;
            this.ServerName = this.Connection.ServerName;
            this.ConnectionType = this.Connection.ConnectionName;
            this.IsConnectSuccess = conn.IsReady;
            // This must follow the IsConnectSuccess assignment because it reads that property.
            // Reconnect is offered only when the connection is not ready and not already
            // auto-reconnecting: IsReady false and IsAutoReConnecting false give true, and either
            // being true gives false.
            this.IsCanReConnect = !this.IsConnectSuccess && !conn.IsAutoReConnecting;
            this.ReConnectErrorMessage = string.Empty;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// This handler is private, unlike the protected one in AccountLogonInfo, so a derived
        /// class cannot raise this event.
        /// </summary>
        private void OnPropertyChanged(String Name)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(Name));
        }
    }
}
