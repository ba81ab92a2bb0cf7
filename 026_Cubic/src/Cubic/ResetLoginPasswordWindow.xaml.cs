/*
 * Drives a modal WPF dialog that resets a login password in two stages. The account name is
 * checked with a login request when the account box loses focus, when Enter is pressed, or when
 * the dialog opens with a name already set. The auth code type in the reply picks the layout: a
 * trade-password box, a button that requests a sent verification code, or a notice that self-reset
 * is not possible. The next-step command compares the typed code with the one returned by the
 * verify request and then swaps the authentication panel for the new-password panel. Confirm
 * checks the new password, its confirmation and an on-screen check code, then sends the reset with
 * the auth code kept from the account check. The window is its own DataContext, so bindings read
 * plain properties raised through PropertyChanged and dependency properties whose change callbacks
 * recompute button availability.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using QuadeRia.Common;
using Protocol;
using Cubic.Connection;
using static NorraBex.Service;
using System.ComponentModel;
using Cubic.Wizard;

namespace Cubic
{
    /// <summary>
    /// ResetLoginPasswordWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ResetLoginPasswordWindow : Window, INotifyPropertyChanged
    {
        private static readonly string CANNOT_RESET_PASSWORD = "该注册账号暂不支持自己重置密码找回，请联系客服人员重置。";
        private static readonly string TRADE_PASSWORD_NOTIFY = "请输入资金账号交易密码进行验证";
        private static readonly string TRADE_PASSWORD = "交易密码";
        private static readonly string VERIFICATION_CODE = "验证码";
        private static readonly string ACCOUNT_NOT_EXISTED = "该账号不存在";
        /// <summary>
        /// Format for the verify button text during the countdown; {0} receives the seconds still
        /// remaining on each timer tick.
        /// </summary>
        private static readonly string COUNT_DOWN_TOOLTIP = "{0} 秒后重新验证";
        private static readonly string VERIFY_BUTTON_CONTENT = "获取验证码";
        /// <summary>
        /// Countdown length in seconds. With the one-second interval the first tick shows 119 and
        /// the 119th shows 1; the 120th tick reaches 0, stops the timer and restores the button, so
        /// the button stays locked for about 120 seconds.
        /// </summary>
        private static readonly int VERIFY_COUNTDOWN = 120;

        private string verifyButtonContent = VERIFY_BUTTON_CONTENT;
        private bool isShowVerificationButton = true;
        private string notifyText = TRADE_PASSWORD_NOTIFY;
        private string verifyCaption = VERIFICATION_CODE;

        /// <summary>
        /// Becomes true only after a successful reset, so it can be read once the dialog has closed
        /// to tell success from cancel.
        /// </summary>
        internal bool IsContinue { get; private set; }
        private DispatcherTimer timer;
        /// <summary>
        /// Taken from the account-check reply; it is sent back in the verify-code request and
        /// chooses the authentication layout.
        /// </summary>
        private char authCodeType;
        /// <summary>
        /// Set from every verify-code reply before the failure check; NextStepCommandExcute refuses
        /// to continue while it is null or empty.
        /// </summary>
        private string verifyCode;
        /// <summary>
        /// Auth code from the account-check reply, later sent as the AuthCode of the reset request.
        /// </summary>
        private string authCode;
        /// <summary>
        /// Last account name sent for checking, used to skip repeat requests; it is compared with
        /// exact, case-sensitive Equals.
        /// </summary>
        private string prevLoginId;
        /// <summary>
        /// Gates both the next-step and verify commands; it is set only through AccountValidate.
        /// </summary>
        private bool isAccountValid = false;
        private bool isNextStepEnabled;

        public ICommand NextStepCommand { get; private set; }
        public ICommand VerifyCommand { get; private set; }
        public ICommand SureCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// Every property below is registered with BindsTwoWayByDefault, so a binding in the window
        /// pushes control edits back here without naming a mode.
        /// </summary>
        public static readonly DependencyProperty IndentifyingCodeProperty =
            DependencyProperty.Register("IndentifyingCode", typeof(string), typeof(ResetLoginPasswordWindow),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        /// <summary>
        /// ConfirmWindow sets this to false when the check code does not match.
        /// </summary>
        public static readonly DependencyProperty RefreshCheckCodeProperty =
            DependencyProperty.Register("RefreshCheckCode", typeof(bool), typeof(ResetLoginPasswordWindow),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        public static readonly DependencyProperty ValidateCodeProperty =
            DependencyProperty.Register("ValidateCode", typeof(string), typeof(ResetLoginPasswordWindow),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        /// <summary>
        /// The default is string.Empty rather than null, so the first edit arrives with a non-null
        /// OldValue and passes the null test in OnAccountNameChanged.
        /// </summary>
        public static readonly DependencyProperty AccountNameProperty =
            DependencyProperty.Register("AccountName", typeof(string), typeof(ResetLoginPasswordWindow),
                new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, OnAccountNameChanged));

        public static readonly DependencyProperty LoginRawPwdProperty =
            DependencyProperty.Register("LoginRawPwd", typeof(string), typeof(ResetLoginPasswordWindow),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        public static readonly DependencyProperty LoginPwdProperty =
            DependencyProperty.Register("LoginPwd", typeof(string), typeof(ResetLoginPasswordWindow),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        public static readonly DependencyProperty SureLoginPwdProperty =
            DependencyProperty.Register("SureLoginPwd", typeof(string), typeof(ResetLoginPasswordWindow),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        /// <summary>
        /// The default is string.Empty; OnVerificationCodeChanged calls ToString on each new value.
        /// </summary>
        public static readonly DependencyProperty VerificationCodeProperty =
            DependencyProperty.Register("VerificationCode", typeof(string), typeof(ResetLoginPasswordWindow),
                new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, OnVerificationCodeChanged));

        //账号变化时重置验证状态及按钮可用性
        static void OnAccountNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ResetLoginPasswordWindow window = d as ResetLoginPasswordWindow;
            // Runs only when both the old and the new value are non-null; a change to or from null
            // leaves both buttons as they were.
            if (e.NewValue != null && e.OldValue != null)
            {
                string newValue = e.NewValue.ToString();
                string oldValue = e.OldValue.ToString();
                // The comparison ignores case, so "abc" to "ABC" keeps the validation image while
                // any other change hides it.
                if (string.Compare(newValue, oldValue, true) != 0)
                {
                    window.HideAccountValidationImage();
                }

                // Both buttons are cleared first and then re-enabled. Verify needs a non-empty
                // name, and next step also needs a typed code. IsAccountValid is not reset, so the
                // commands still check it themselves.
                window.IsNextStepEnabled = false;
                window.IsVerifyButtonAvailable = false;
                if (!string.IsNullOrEmpty(newValue))
                {
                    window.IsVerifyButtonAvailable = true;
                    if (!string.IsNullOrEmpty(window.VerificationCode))
                    {
                        window.IsNextStepEnabled = true;
                    }
                }
            }
        }

        //验证码变化时更新下一步按钮的可用性
        static void OnVerificationCodeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ResetLoginPasswordWindow window = d as ResetLoginPasswordWindow;
            string newValue = e.NewValue.ToString();
            // Mirrors OnAccountNameChanged: next step is enabled only when both the code and the
            // account name are non-empty.
            window.IsNextStepEnabled = false;
            if (!string.IsNullOrEmpty(newValue) && !string.IsNullOrEmpty(window.AccountName))
            {
                window.IsNextStepEnabled = true;
            }
        }

        //是否账户校验通过，用以切换上一步和下一步按钮的可用性
        public bool IsAccountValid
        {
            get
            {
                return isAccountValid;
            }
            set
            {
                // The change event is raised on every assignment, even when the value is
                // unchanged.
                isAccountValid = value;
                OnPropertyChanged("IsAccountValid");
            }
        }

        /// <summary>
        /// Cleared while a verify request is in flight and during the countdown; set again on
        /// failure or when the countdown ends.
        /// </summary>
        private bool isVerifyButtonAvailable = false;

        //获取验证按钮是否可用，用以设置按钮的可用性
        public bool IsVerifyButtonAvailable
        {
            get
            {
                return isVerifyButtonAvailable;
            }
            set
            {
                isVerifyButtonAvailable = value;
                OnPropertyChanged("IsVerifyButtonAvailable");
            }
        }

        //获取验证码按钮的内容
        public string VerifyButtonContent
        {
            get { return verifyButtonContent; }
            set
            {
                verifyButtonContent = value;
                OnPropertyChanged("VerifyButtonContent");
            }
        }

        //用户输入的验证码
        public string IndentifyingCode
        {
            get { return (string)GetValue(IndentifyingCodeProperty); }
            set { SetValue(IndentifyingCodeProperty, value); }
        }

        //是否刷新登录的验证码
        public bool RefreshCheckCode
        {
            get { return (bool)GetValue(RefreshCheckCodeProperty); }
            set { SetValue(RefreshCheckCodeProperty, value); }
        }

        //界面获取到的验证码
        public string ValidateCode
        {
            get { return (string)GetValue(ValidateCodeProperty); }
            set { SetValue(ValidateCodeProperty, value); }
        }

        //登录的账户名称
        public string AccountName
        {
            get { return (string)GetValue(AccountNameProperty); }
            set { SetValue(AccountNameProperty, value); }
        }

        //登录的原始密码
        public string LoginRawPwd
        {
            get { return (string)GetValue(LoginRawPwdProperty); }
            set { SetValue(LoginRawPwdProperty, value); }
        }

        //登录的密码
        public string LoginPwd
        {
            get { return (string)GetValue(LoginPwdProperty); }
            set { SetValue(LoginPwdProperty, value); }
        }

        //确认密码
        public string SureLoginPwd
        {
            get { return (string)GetValue(SureLoginPwdProperty); }
            set { SetValue(SureLoginPwdProperty, value); }
        }

        //用户输入的验证码
        public string VerificationCode
        {
            get { return (string)GetValue(VerificationCodeProperty); }
            set { SetValue(VerificationCodeProperty, value); }
        }

        //是否启用下一步按钮
        public bool IsNextStepEnabled
        {
            get { return this.isNextStepEnabled; }

            set
            {
                this.isNextStepEnabled = value;
                this.OnPropertyChanged("IsNextStepEnabled");
            }
        }

        //显示验证流程的输入验证码按钮
        public bool IsShowVerificationButton
        {
            get { return this.isShowVerificationButton; }

            set
            {
                this.isShowVerificationButton = value;
                this.OnPropertyChanged("IsShowVerificationButton");
            }
        }

        //显示验证流程的通知文本
        bool isShowNotifyText = false;

        public bool IsShowNotifyText
        {
            get { return this.isShowNotifyText; }

            set
            {
                this.isShowNotifyText = value;
                this.OnPropertyChanged("IsShowNotifyText");
            }
        }

        //验证流程的通知文本
        public string NotifyText
        {
            get { return this.notifyText; }

            set
            {
                this.notifyText = value;
                this.OnPropertyChanged("NotifyText");
            }
        }

        //验证流程的验证码/交易密码标题
        public string VerifyCaption
        {
            get { return this.verifyCaption; }

            set
            {
                this.verifyCaption = value;
                this.OnPropertyChanged("VerifyCaption");
            }
        }

        public ResetLoginPasswordWindow()
        {
            InitializeComponent();
            IsContinue = false;
            // Each command only forwards to a private handler; the parameter is ignored.
            this.NextStepCommand = new ControlCommand(_ =>
            {
                this.NextStepCommandExcute();
            });
            this.VerifyCommand = new ControlCommand(_ =>
            {
                this.VerifyCommandExcute();
            });
            this.CancelCommand = new ControlCommand(_ =>
            {
                this.CloseWindow();
            });
            this.SureCommand = new ControlCommand(_ =>
            {
                this.ConfirmWindow();
            });

            // The timer must exist before any command can run, because VerifyCommandExcute and
            // CloseWindow use it.
            Initialize();
            // Bindings in the window's markup resolve against this instance's properties.
            this.DataContext = this;
        }
        void Initialize()
        {
            this.timer = new DispatcherTimer();
            this.timer.Interval = TimeSpan.FromSeconds(1);
            // The captured ticks count is shared by every run of the timer. It is reset to 120
            // only when a countdown reaches zero, so stopping through CloseTimer leaves the
            // remaining count for the next start.
            int ticks = VERIFY_COUNTDOWN;
            this.timer.Tick += delegate(object o, EventArgs e)
            {
                ticks--;
                if (ticks > 0)
                {
                    this.VerifyButtonContent = string.Format(COUNT_DOWN_TOOLTIP, ticks);
                }
                else
                {
                    DispatcherTimer clock = o as DispatcherTimer;
                    clock.Stop();
                    ticks = VERIFY_COUNTDOWN;
                    this.IsVerifyButtonAvailable = true;
                    this.VerifyButtonContent = VERIFY_BUTTON_CONTENT;
                }
            };
        }

        /// <summary>
        /// 校验发送的验证码，通过后转到设置新密码
        /// </summary>
        void NextStepCommandExcute()
        {
            // Without a passed account check the command does nothing and shows no message.
            if (!isAccountValid)
            {
                return;
            }

            // The check fails when no code has been fetched. Otherwise the codes are compared
            // case-insensitively, so "ab12" matches "AB12".
            if (string.IsNullOrEmpty(verifyCode) || string.Compare(VerificationCode, verifyCode, true) != 0)
            {
                MessageBox.Show("验证码输入错误！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // The countdown is stopped before the panels are switched, so the verify button text
            // stops updating.
            this.CloseTimer();
            authenticatePart.Visibility = Visibility.Collapsed;
            newPasswordPart.Visibility = Visibility.Visible;
        }

        void VerifyCommandExcute()
        {
            if (!isAccountValid)
            {
                return;
            }

            // Disabled before the request so repeated clicks cannot send another one. It comes
            // back on a failed reply or an exception, and otherwise only when the countdown ends.
            this.IsVerifyButtonAvailable = false;
            Action start = () => { this.timer.Start(); };
            // The request's AuthCode carries the account name, not the authCode field.
            CubicVerifyCodeREQ req = new CubicVerifyCodeREQ()
            {
                AuthCode = this.AccountName,
                AuthCodeType = authCodeType
            };
            try
            {
                // The reply is returned directly, so the dialog waits for it before continuing.
                CubicVerifyCodeANS ans = ConnectionHelper.Request<CubicVerifyCodeANS>(ConnectionCenter.ConnCenter, ConstService.Login, req);
                this.verifyCode = (string)ans.LoginAnswer;
                if (!ConnectionHelper.ResponseFailed(ans))
                {
                    // On success the countdown starts, and the code box is focused and made
                    // editable, since the account-check paths can leave it read-only.
                    start.BeginInvoke(null, null);
                    verifyTextbox.Focus();
                    verifyTextbox.IsReadOnly = false;
                    MessageBox.Show("验证码已发送！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                else
                {
                    this.IsVerifyButtonAvailable = true;
                    MessageBox.Show(ans.ErrorMessage.ErrMsg, "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            catch (Exception ex)
            {
                this.IsVerifyButtonAvailable = true;
                MessageBox.Show(ex.Message, "错误提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        private void CloseWindow()
        {
            // The lost-focus handler is detached first so that focus leaving the account box while
            // closing cannot start another account check.
            accountTextBox.LostKeyboardFocus -= AccountTextBox_LostFocus;
            this.CloseTimer();
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Stops the countdown only when it is running; the tick count is not reset here.
        /// </summary>
        private void CloseTimer()
        {
            if (timer.IsEnabled)
            {
                this.timer.Stop();
            }
        }

        void ConfirmWindow()
        {
            // Checks run in order and the first failure shows its message and returns. Presence is
            // tested on LoginPwd, but length is measured on LoginRawPwd.
            if (string.IsNullOrWhiteSpace(LoginPwd))
            {
                MessageBox.Show("请输入密码！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // Accepted raw lengths run from 6 to 18 inclusive: 5 is rejected, 6 and 18 pass, 19 is
            // rejected.
            if (LoginRawPwd.Length < 6)
            {
                MessageBox.Show("密码长度不能小于6位！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            if (LoginRawPwd.Length > 18)
            {
                MessageBox.Show("密码长度不能大于18位！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            if (string.IsNullOrWhiteSpace(SureLoginPwd))
            {
                MessageBox.Show("请输入确认密码！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // The on-screen check code is compared case-insensitively with ValidateCode. On a
            // mismatch ValidateCode is cleared, so the same entry cannot match again until a new
            // value is bound in.
            if (string.IsNullOrWhiteSpace(IndentifyingCode) || string.Compare(IndentifyingCode, this.ValidateCode, true) != 0)
            {
                MessageBox.Show("验证码输入错误！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                this.RefreshCheckCode = false;
                this.ValidateCode = string.Empty;
                return;
            }

            // Ordinal comparison is case-sensitive, unlike the code comparisons above.
            if (string.Compare(LoginPwd, SureLoginPwd, StringComparison.Ordinal) != 0)
            {
                MessageBox.Show("密码和确认密码不一致！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            ResetPassword();
        }

        void ResetPassword()
        {
            SETLoginRegisterREQ req = new SETLoginRegisterREQ();
            // Reuses the auth code stored by VerifyAccount, so the reset depends on a successful
            // account check in this dialog.
            req.AuthCode = authCode;
            req.NewPassword = this.LoginPwd;
            req.UpdateFlag = '5';
            try
            {
                // A logon socket is created before each reset request, as VerifyAccount also does.
                ConnectionCenter.ConnCenter.CreateLogonSocket();
                ResponseItem rsp = ConnectionCenter.ConnCenter.Request(ConstService.Login, req, Timeout.Short);
                if (rsp != null)
                {
                    // Only a message whose code is 99996 is accepted; anything else throws, and
                    // the catch below shows the "通讯异常" text. A null response shows nothing and
                    // leaves the dialog open.
                    if (rsp == null || rsp.Package == null || rsp.Package.Message == null || rsp.Package.Message.Code != 99996)
                    {
                        throw new Exception("通讯异常");
                    }

                    BizAckMsg ans = rsp.Package.Message as BizAckMsg;
                    if (ans != null && !ConnectionHelper.ResponseFailed(ans))
                    {
                        // IsContinue is set before DialogResult, so it is already true when
                        // ShowDialog returns true.
                        IsContinue = true;
                        MessageBox.Show("密码重置成功！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        DialogResult = true;
                        Close();
                    }
                    else
                    {
                        MessageBox.Show(ans.ErrorMessage.ErrMsg, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// 验证账号，以验证的结果来显示控件
        /// </summary>
        void VerifyAccount()
        {
            if (string.IsNullOrWhiteSpace(this.AccountName))
            {
                MessageBox.Show("账号名不能为空！", "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // The same name is not re-sent. The name is recorded before the request, and only an
            // exception clears it, so a failed reply still blocks re-checking that exact name
            // until it changes.
            if ((prevLoginId != null) && prevLoginId.Equals(AccountName))
                return;
            prevLoginId = AccountName;

            CubicLoginANS ans;
            try
            {
                ConnectionCenter.ConnCenter.CreateLogonSocket();
                CubicLoginREQ req = new CubicLoginREQ();
                req.LoginID = this.AccountName;
                req.LoginMode = 'E';
                ConnectionCenter.ConnCenter.SetClientConnInfo(req);

                ans = ConnectionHelper.Request<CubicLoginANS>(ConnectionCenter.ConnCenter, ConstService.Login, req);
            }
            catch (Exception ex)
            {
                prevLoginId = null;     // 验证未完成，同一账号可再次验证
                AccountValidate(false);
                MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // A failed reply or a missing AuthCodeType marks the account invalid and leaves the
            // authentication layout unchanged.
            if ((ConnectionHelper.ResponseFailed(ans) == true) || (ans.AuthCodeType == null))
            {
                AccountValidate(false); //账号验证失败，退出
                return;
            }

            // The auth code is stored before the account is marked valid, so ResetPassword can use
            // it later.
            authCode = (string)ans.AuthCode;
            AccountValidate(true);

            authCodeType = (char)ans.AuthCodeType;
            // The code box is shown by default and collapsed only for the trade-password type. A
            // type value other than 0 to 3 keeps the layout from any earlier check.
            verifyTextbox.Visibility = Visibility.Visible;
            if (authCodeType == '0')    // 不支持重置密码
            {
                IsShowNotifyText = true;
                IsShowVerificationButton = false;
                // For type 0 the code box is locked and the verify button hidden, so neither path
                // can go forward.
                verifyTextbox.IsReadOnly = true;
                NotifyText = CANNOT_RESET_PASSWORD;
            }
            else if (authCodeType == '1')  //交易密码
            {
                IsShowNotifyText = true;
                IsShowVerificationButton = false;
                NotifyText = TRADE_PASSWORD_NOTIFY;
                VerifyCaption = TRADE_PASSWORD;

                // The trade-password input replaces the code box in the same place.
                capitalPasswordText.Visibility = Visibility.Visible;
                verifyTextbox.Visibility = Visibility.Collapsed;
            }
            else if (authCodeType == '2' || authCodeType == '3')//邮箱验证码或者手机验证码
            {
                IsShowNotifyText = false;
                IsShowVerificationButton = true;
                VerifyCaption = VERIFICATION_CODE;
            }
        }


        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Names are passed as literals and must match the binding paths exactly, or the view is
        /// not refreshed.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        /// <summary>
        /// Hides the base ShowDialog to take an owner of any type; the owner is set only when it is
        /// a Window.
        /// </summary>
        public bool? ShowDialog(object owner)
        {
            Window window = owner as Window;
            if (window != null)
            {
                this.Owner = window;
            }

            // A pre-filled name is checked before the window appears, so an error message from
            // that check can show before the dialog. An empty name keeps the verify button
            // disabled.
            if (!string.IsNullOrWhiteSpace(this.AccountName))
            {
                VerifyAccount();
            }
            else
            {
                IsVerifyButtonAvailable = false;
            }
            return base.ShowDialog();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.CloseWindow();
        }

        /// <summary>
        /// Holding the left button while moving the mouse drags the borderless window.
        /// </summary>
        void Window_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        void ShowAccountValidationImage()
        {
            accountValidImage.Visibility = Visibility.Visible;
        }

        void HideAccountValidationImage()
        {
            accountValidImage.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The validation image is always shown and only its style resource is swapped. Any
        /// failure, including a connection exception, shows the not-existed notice and locks the
        /// code box.
        /// </summary>
        void AccountValidate(bool isValid)
        {
            IsAccountValid = isValid;
            ShowAccountValidationImage();
            if (isValid)
            {
                accountValidImage.SetResourceReference(Image.StyleProperty, "RightImageStyle");
            }
            else
            {
                accountValidImage.SetResourceReference(Image.StyleProperty, "WrongImageStyle");

                IsShowNotifyText = true;
                IsShowVerificationButton = false;
                NotifyText = ACCOUNT_NOT_EXISTED;

                verifyTextbox.IsReadOnly = true;


                // The focus change is queued at Render priority so it runs after the current input
                // handling; the IsFocused check avoids moving focus when the box already has it.
                CommonDispatcher.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
                {
                    if (!this.accountTextBox.IsFocused)
                    {
                        this.accountTextBox.Focus();
                    }
                }));
            }
        }

        void AccountTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // A blank name is ignored on focus loss, so leaving the box empty shows no error.
            if (!string.IsNullOrWhiteSpace(AccountName))
            {
                VerifyAccount();
            }
        }

        void AccountTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter checks even a blank name, which shows the empty-name error from VerifyAccount.
            if (e.Key == Key.Return)
            {
                VerifyAccount();
            }
        }
    }
}
