/*
 * Holds one client account's login data in a form that WPF views can bind to. Each setter compares
 * the incoming value with its backing field. Only when the value differs does it store it and
 * raise PropertyChanged with the property's name, so bound views refresh once per real change. The
 * hash code comes from InternalAccountID alone, and the three trailing auto-properties raise no
 * notifications.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Cubic.AuthcodeManagement
{
    public class LoginClientAccount : INotifyPropertyChanged , ITemplateFlag
    {
        private string _acctID;
        public string AcctID
        {
            get { return _acctID;}
            set
            {
                // String == compares by content, so assigning an equal string, or null over null,
                // returns here without raising the event.
                if (_acctID == value)
                    return;
                _acctID = value;
                // The name is a literal string; renaming the property without changing this text
                // leaves bindings listening for a name that is never raised.
                OnPropertyChanged("AcctID");
            }
        }

        private long _internalAccountID;
        public long InternalAccountID
        {
            get { return _internalAccountID; }
            set
            {
                // A new instance holds 0 here, so assigning 0 first raises nothing.
                if (_internalAccountID == value)
                    return;
                _internalAccountID = value;
                OnPropertyChanged("InternalAccountID");
            }
        }

        private string _acctName;
        public string AcctName
        {
            get { return _acctName; }
            set
            {
                if (_acctName == value)
                    return;
                _acctName = value;
                OnPropertyChanged("AcctName");
            }
        }
        private char _acctAttribute;
        public char AcctAttribute
        {
            get { return _acctAttribute; }
            set
            {
                // Char values compare by code unit, so setting the same character again is
                // ignored.
                if (_acctAttribute == value)
                    return;
                _acctAttribute = value;
                OnPropertyChanged("AcctAttribute");
            }
        }

        private string _thirdSystemID;
        public string ThirdSystemID
        {
            get { return _thirdSystemID; }
            set
            {
                if (_thirdSystemID == value)
                    return;
                _thirdSystemID = value;
                OnPropertyChanged("ThirdSystemID");
            }
        }

        private string _currencyID;
        public string CurrencyID
        {
            get { return _currencyID; }
            set
            {
                if (_currencyID == value)
                    return;
                _currencyID = value;
                OnPropertyChanged("CurrencyID");
            }
        }

        private bool _modifyPassWord;
        public bool ModifyPassWord
        {
            get { return _modifyPassWord; }
            set
            {
                if (_modifyPassWord == value)
                    return;
                _modifyPassWord = value;
                OnPropertyChanged("ModifyPassWord");
            }
        }
        
        /// <summary>
        /// DisplayPassWord and PassWord have separate fields; setting one never updates the other,
        /// and each raises only its own notification.
        /// </summary>
        private string _displayPassWord;
        public string DisplayPassWord
        {
            get { return _displayPassWord; }
            set
            {
                if (_displayPassWord == value)
                    return;
                _displayPassWord = value;
                OnPropertyChanged("DisplayPassWord");
            }
        }

        private string _passWord;
        public string PassWord
        {
            get { return _passWord; }
            set
            {
                if (_passWord == value)
                    return;
                _passWord = value;
                OnPropertyChanged("PassWord");
            }
        }

        private string _attachAcctId;
        public string AttachAcctId
        {
            get { return _attachAcctId; }
            set
            {
                if (_attachAcctId == value)
                    return;
                _attachAcctId = value;
                OnPropertyChanged("AttachAcctId");
            }
        }

        private long _attachInternalAcctId;
        public long AttachInternalAcctId
        {
            get { return _attachInternalAcctId; }
            set
            {
                // Assigning the value already stored, such as 42 over 42, returns before any
                // event, the same as every other setter.
                if (_attachInternalAcctId == value)
                    return;
                _attachInternalAcctId = value;
                OnPropertyChanged("AttachInternalAcctId");
            }
        }

        public override int GetHashCode()
        {
            // Two instances with the same InternalAccountID get the same hash whatever their other
            // fields hold. Changing InternalAccountID after the object is placed in a hashed
            // collection changes its hash, so lookups no longer find it.
            return InternalAccountID.GetHashCode();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate into a local means a handler removed on another thread after
            // the null check cannot turn the invocation into a null reference.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 序号
        /// </summary>
        public int SequenceNo { get; set; } 
        /// <summary>
        /// ValueType and AddOrUpdate are plain char auto-properties without change notification, so
        /// bindings to them do not refresh when they are set.
        /// </summary>
        public char ValueType { get; set; } 
        public char AddOrUpdate { get; set; }
    }
}
