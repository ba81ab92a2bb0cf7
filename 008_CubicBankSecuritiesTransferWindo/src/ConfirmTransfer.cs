/*
 * Confirmation dialog for a bank/securities transfer. It loads its layout from ConfirmOrder.xaml
 * and receives the transfer details and a PasswdType through its constructor. It turns that type
 * into flags: some say which password and amount fields to show, others say which passwords must
 * be filled in. Its properties raise change notifications so the markup can bind to them. On
 * Loaded it focuses a password control if one is found. In this class only the OK command sets
 * IsSuccess to true, after the required passwords pass CheckPasswd; Cancel just closes the window.
 */
using System.Windows;
using Cubic.CommonComponents;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;
using System;
using System.Windows.Controls;

namespace Cubic.BankSecuritiesTransferWindow
{
    public class ConfirmTransfer : WindowBase
    {
        #region 参数

        /// <summary>
        /// 执行存取款商品类型
        /// </summary>
        private short _saveFetchFlag;

        /// <summary>
        /// 资金号
        /// </summary>
        private string _acctId;

        /// <summary>
        /// 币种代码
        /// </summary>
        private string _currencyId;

        /// <summary>
        /// 银行名称
        /// </summary>
        private string _bankName;

        /// <summary>
        /// 金额
        /// </summary>
        private double _transferAmt;

        /// <summary>
        /// 银行密码
        /// </summary>
        private string _bankPasswd;

        /// <summary>
        /// 资金账号密码
        /// </summary>
        private string _accountPassword;

        /// <summary>
        /// Starts false. It is set to true only by the OK command in this class, and it raises no
        /// change notification.
        /// </summary>
        private bool _isSuccess;

        /// <summary>
        /// The IsShow flags are set by the constructor's PasswdType switch. CheckPasswd never reads
        /// them.
        /// </summary>
        private bool _IsShowAmt;

        private bool _isShowBankPd;

        private bool _isShowAcctPd;

        /// <summary>
        /// _needBankPwd and _needAccountPwd are the only flags CheckPasswd reads to decide which
        /// passwords may not be empty.
        /// </summary>
        private bool _needBankPwd;
        
        private bool _needAccountPwd;

        public short SaveFetchFlag
        {
            get { return _saveFetchFlag; }

            set
            {
                // The equality guard suppresses PropertyChanged when the value is unchanged. The
                // other guarded setters follow the same pattern.
                if (_saveFetchFlag == value)
                    return;

                _saveFetchFlag = value;
                this.OnPropertyChanged("SaveFetchFlag");
            }
        }

        public string AcctId
        {
            get { return _acctId; }

            set
            {
                if (_acctId == value)
                    return;

                _acctId = value;
                this.OnPropertyChanged("AcctId");
            }

        }

        public string CurrencyID
        {
            get { return _currencyId; }

            set
            {
                if (_currencyId == value)
                    return;

                _currencyId = value;
                this.OnPropertyChanged("CurrencyID");
            }

        }

        public string BankName
        {
            get { return _bankName; }

            set
            {
                if (_bankName == value)
                    return;

                _bankName =value;
                this.OnPropertyChanged("BankName");
            }
        }

        public double TransferAmt
        {
            get { return _transferAmt; }

            set
            {
                // Doubles are compared exactly, so only a bit-identical value skips the
                // notification.
                if (_transferAmt == value)
                    return;

                _transferAmt = value;
                this.OnPropertyChanged("TransferAmt");
            }
        }

        public string BankPasswd
        {
            get { return _bankPasswd; }

            set
            {
                if (_bankPasswd == value)
                    return;

                _bankPasswd = value;
                this.OnPropertyChanged("BankPasswd");
            }
        }

        public string AccountPassword
        {
            get { return _accountPassword; }

            // This setter has no equality guard, so assigning the same value still raises
            // PropertyChanged. The NeedAccountPwd setter behaves the same way.
            set
            {
                _accountPassword = value;
                this.OnPropertyChanged("AccountPassword");
            }
        }

        public bool IsShowAmt
        {
            get { return _IsShowAmt; }

            set
            {
                if (_IsShowAmt == value)
                    return;

                _IsShowAmt = value;
                this.OnPropertyChanged("IsShowAmt");
            }
        }

        public bool IsShowBankPd
        {
            get { return _isShowBankPd; }

            set
            {
                if (_isShowBankPd == value)
                    return;

                _isShowBankPd = value;
                this.OnPropertyChanged("IsShowBankPd");
            }
        }

        public bool IsShowAcctPd
        {
            get { return _isShowAcctPd; }

            set
            {
                if (_isShowAcctPd == value)
                    return;

                _isShowAcctPd = value;
                this.OnPropertyChanged("IsShowAcctPd");
            }
        }

        public bool NeedBankPwd
        {
            get { return _needBankPwd; }

            set
            {
                if (_needBankPwd == value)
                    return;

                _needBankPwd = value;
                this.OnPropertyChanged("NeedBankPwd");
            }
        }

        public bool NeedAccountPwd
        {
            get { return _needAccountPwd; }

            set
            {
                _needAccountPwd = value;
                this.OnPropertyChanged("NeedAccountPwd");
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification. The parameterized constructor sets it
        /// once.
        /// </summary>
        public PasswdType PasswdType
        {
            get;
            set;
        }
        #endregion

        public ConfirmTransfer()
        {
            // The markup must be loaded first. The default commands are assigned after it, so
            // these local values replace any the markup set for the same properties.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("ConfirmOrder.xaml", UriKind.Relative));
            // Each read of DefaultOKButtonCommand builds a new ControlCommand instance.
            OKButtonCommand = DefaultOKButtonCommand;
            CancelButtonCommand = DefaultCancelButtonCommand;
        }

        /// <summary>
        /// ": this()" loads the markup and default commands before any flag is set. All flags start
        /// false, so only the cases below turn anything on.
        /// </summary>
        public ConfirmTransfer(short saveFetchFlag, string acctId, string currencyID, string bankName, double transferAmt, PasswdType passwdType)
            : this()
        {
            this.PasswdType = passwdType;

            // AcctPasswd shows both password fields and the amount, and requires only the account
            // password. BankPasswd shows both password fields without the amount, and requires the
            // bank password. BankPasswdAndAmt is the same as BankPasswd plus the amount.
            // NoBankPasswd shows only the amount and requires nothing. Any other value leaves
            // every flag false.
            switch (passwdType)
            {
                case PasswdType.AcctPasswd:
                    {
                        IsShowAcctPd = true;
                        NeedAccountPwd = true;
                        IsShowBankPd = true;
                        IsShowAmt = true;
                        break;
                    }
                case PasswdType.BankPasswd:
                    {
                        IsShowBankPd = true;
                        NeedBankPwd = true;
                        IsShowAcctPd = true;
                        break;
                    }
                case PasswdType.BankPasswdAndAmt:
                    {
                        
                        IsShowBankPd = true;
                        IsShowAmt = true;
                        NeedBankPwd = true;
                        IsShowAcctPd = true;
                        break;
                    }
                case PasswdType.NoBankPasswd:
                    {
                        IsShowAmt = true;
                        break;
                    }
                default:
                    break;
            }

        

            // Each of these setters raises its own PropertyChanged notification when the value
            // differs from the field's default.
            SaveFetchFlag = saveFetchFlag;
            AcctId = acctId;
            CurrencyID = currencyID;
            BankName = bankName;
            TransferAmt = transferAmt;
          
            // Only this constructor subscribes the focus handler, so an instance built with the
            // parameterless constructor gets no automatic focus.
            Loaded += new RoutedEventHandler(ConfirmTransfer_Loaded);
        }

        /// <summary>
        /// Runs on Loaded, when the element tree exists. It looks for the ContentControl named
        /// "passwordContent", then for a PasswordControl named "focusedTextBox" inside it. If
        /// either is missing, nothing is focused and no error is raised.
        /// </summary>
        void ConfirmTransfer_Loaded(object sender,RoutedEventArgs e)
        {
            //如果有可以输入的内容，如：资金密码／通信密码等
            //设置焦点
            //弹出银行密码框时，设置银行密码输入焦点

            ContentControl contentControl = this.GetElementByName<ContentControl>("passwordContent");

            if (contentControl != null)
            {
                PasswordControl pwdContorl = ViewHelper.GetFrameworkElementByName<PasswordControl>(contentControl, "focusedTextBox");

                if (pwdContorl != null)
                {
                    pwdContorl.Focus();
                }
            }
        }

        #region 事件命令
        /// <summary>
        /// 确定点击其命令
        /// </summary>
        public static readonly DependencyProperty OKButtonCommandProperty = DependencyProperty.Register(
       "OKButtonCommand", typeof(IControlCommand), typeof(ConfirmTransfer),
       new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));

        /// <summary>
        /// Backed by a dependency property, so markup or bindings can replace the default command.
        /// Changes pass through DefaultControlCommandChangedCallback.
        /// </summary>
        public IControlCommand OKButtonCommand
        {
            get
            {
                return (IControlCommand)GetValue(OKButtonCommandProperty);
            }
            set
            {
                this.SetValue(OKButtonCommandProperty, value);
            }
        }

        /// <summary>
        /// With no Window, the command does nothing. If CheckPasswd fails, the dialog stays open
        /// after showing its message. Only when the check passes is IsSuccess set and the window
        /// closed.
        /// </summary>
        public IControlCommand DefaultOKButtonCommand
        {
            get
            {
                return new ControlCommand((cc) =>
                {
                    if (Window == null)
                        return;

                    if (!CheckPasswd())
                        return;

                    // IsSuccess is set before Close, so it already holds true by the time the
                    // close runs.
                    IsSuccess = true;
                    Window.Close();

                }, null, false, "DefaultOKButtonCommand");
            }
        }

        /// <summary>
        /// Returns false at the first empty required password and shows one message for it. The
        /// bank password is checked first, so when both are required and empty, only the bank
        /// message appears. Null and "" count as empty; whitespace passes.
        /// </summary>
        private bool CheckPasswd()
        {
            if (this.NeedBankPwd && string.IsNullOrEmpty(BankPasswd))
            {
                MessageBox.Show(this.Window, "银行密码不能为空", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return false;
            }

            if (this.NeedAccountPwd && string.IsNullOrEmpty(AccountPassword))
            {
                MessageBox.Show(this.Window, "资金密码不能为空", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 放弃其点击命令
        /// </summary>
        public static readonly DependencyProperty CancelButtonCommandProperty = DependencyProperty.Register(
             "CancelButtonCommand", typeof(IControlCommand), typeof(ConfirmTransfer),
             new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));

        public IControlCommand CancelButtonCommand
        {
            get
            {
                return (IControlCommand)GetValue(CancelButtonCommandProperty);
            }
            set
            {
                this.SetValue(CancelButtonCommandProperty, value);
            }
        }

        public IControlCommand DefaultCancelButtonCommand
        {
            get
            {
                // Closing through Cancel leaves IsSuccess unchanged, so it stays false unless
                // something set it earlier.
                return new ControlCommand((cc) =>
                {
                    if (Window != null)
                    {
                        Window.Close();
                    }

                }, null, false, "DefaultCancelButtonCommand");
            }
        }

        /// <summary>
        /// Plain property with no change notification, so bindings are not told when OK sets it.
        /// </summary>
        public bool IsSuccess
        {
            get { return _isSuccess; }
            set { _isSuccess = value; }
        }

        #endregion
    }
}
