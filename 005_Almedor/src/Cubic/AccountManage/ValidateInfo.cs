/*
 * Holds the sign-in and revalidation state for one account so WPF views can bind to it. The
 * account identity values IsChecked, AcctAttribute, AcctId and InternalAcctId are dependency
 * properties kept in the WPF property system, which notifies bindings itself. The credentials and
 * the flow flags are plain fields whose setters raise PropertyChanged. Bound targets learn of
 * changes to either kind, but through different channels, and SequenceNo raises no notification at
 * all.
 */
using System.ComponentModel;
using System.Windows;

namespace Cubic.AccountManage
{
    /// <summary>
    /// 用户验证信息
    /// </summary>
    public class ValidateInfo : DependencyObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Both passwords start empty rather than null, so bound text consumers see an empty string
        /// before any input.
        /// </summary>
        private string password = string.Empty;
        private string tradePwd = string.Empty;
        /// <summary>
        /// Until the caller sets them otherwise, the account counts as available and a validation
        /// code is required; isNeedSigned starts false and forwardURL starts null.
        /// </summary>
        private bool isAvailable = true;
        private bool isNeedValidateCode = true;
        private bool isNeedSigned;
        private string forwardURL;
        #region IsChecked
        /// <summary>
        /// "记住密码"是否选择
        /// </summary>
        public bool IsChecked
        {
            // GetValue and SetValue come from DependencyObject, which checks that the caller is on
            // the thread that created this object, so every dependency-backed property here is
            // bound to that thread.
            get
            {
                return (bool)this.GetValue(IsCheckedProperty);
            }
            set
            {
                this.SetValue(IsCheckedProperty, value);
            }
        }
        /// <summary>
        /// Defaults to false. BindsTwoWayByDefault lets a bound checkbox write back without setting
        /// Mode=TwoWay, and Journal keeps the value in navigation history.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool), typeof(RevalidateView),
                                        new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        #endregion

        #region AcctAttribute
        public char AcctAttribute
        {
            get
            {
                return (char)this.GetValue(AcctAttributeProperty);
            }
            set
            {
                this.SetValue(AcctAttributeProperty, value);
            }
        }
        /// <summary>
        /// The default must be a char literal, because Register throws when the default's type
        /// differs from the registered property type.
        /// </summary>
        public static readonly DependencyProperty AcctAttributeProperty =
            DependencyProperty.Register("AcctAttribute", typeof(char), typeof(RevalidateView),
                                        new FrameworkPropertyMetadata('S', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        #endregion

        #region AcctId
        public string AcctId
        {
            get
            {
                return (string)this.GetValue(AcctIdProperty);
            }
            set
            {
                this.SetValue(AcctIdProperty, value);
            }
        }
        /// <summary>
        /// A null default means AcctId stays unset until the caller assigns it.
        /// </summary>
        public static readonly DependencyProperty AcctIdProperty =
            DependencyProperty.Register("AcctId", typeof(string), typeof(RevalidateView),
                                        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        #endregion

        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                // The setter raises PropertyChanged on every assignment, even when the new value
                // equals the old one.
                this.password = value;

                this.OnPropertyChanged("Password");
            }
        }

        public string TradePwd
        {
            get
            {
                return this.tradePwd;
            }
            set
            {
                this.tradePwd = value;

                this.OnPropertyChanged("TradePwd");
            }
        }

        #region InternalAcctId
        public long InternalAcctId
        {
            get
            {
                return (long)this.GetValue(InternalAcctIdProperty);
            }
            set
            {
                this.SetValue(InternalAcctIdProperty, value);
            }
        }
        /// <summary>
        /// The default is 0L rather than 0, because an int default for a long property makes
        /// registration fail.
        /// </summary>
        public static readonly DependencyProperty InternalAcctIdProperty =
            DependencyProperty.Register("InternalAcctId", typeof(long), typeof(RevalidateView),
                                        new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        #endregion

        public bool IsNeedSigned
        {
            get
            {
                return this.isNeedSigned;
            }
            set
            {
                this.isNeedSigned = value;

                this.OnPropertyChanged("IsNeedSigned");
            }
        }

        public string ForwardURL
        {
            get
            {
                return this.forwardURL;
            }
            set
            {
                this.forwardURL = value;

                this.OnPropertyChanged("ForwardURL");
            }
        }

        public bool IsAvailable
        {
            get
            {
                return this.isAvailable;
            }
            set
            {
                this.isAvailable = value;

                this.OnPropertyChanged("IsAvailable");
            }
        }

        public bool IsNeedValidateCode
        {
            get
            {
                return this.isNeedValidateCode;
            }
            set
            {
                this.isNeedValidateCode = value;

                this.OnPropertyChanged("IsNeedValidateCode");
            }
        }

        /// <summary>
        /// Holds the default char '\0' until ValidFlag is first assigned.
        /// </summary>
        private char _ValidFlag;

        public char ValidFlag
        {
            get { return _ValidFlag; }
            set 
            { 
                _ValidFlag = value;
                this.OnPropertyChanged("ValidFlag");
            }
        }

        /// <summary>
        /// 验证次序
        /// </summary>
        public int SequenceNo { get; set; }
        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Raises the event only when a handler is attached. The name passed in must match the
        /// property name exactly, or bound targets will not refresh.
        /// </summary>
        private void OnPropertyChanged(string propertyChanged)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyChanged));
            }
        }
    }
}
