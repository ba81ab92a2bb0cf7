/*
 * Implements a password dialog with two modes, chosen by IsResetPassword: changing a known
 * account's login password, or resetting it by mobile phone with an SMS-style code request and a
 * 60-second resend cooldown. Password fields and the check code are bound dependency properties.
 * The phone, cooldown and button state are plain properties that raise OnPropertyChanged. OnSure
 * validates every field in a fixed order, builds one SETLoginRegisterREQ for the active mode and
 * sends it over the logon socket. IsContinue reports to the caller whether the change succeeded. A
 * static Stopwatch shared by all instances drives the cooldown, which a one-second self-rearming
 * timer redraws.
 */
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.Config;
using Cubic.Config.Parameter;
using Cubic.Connection;
using static Cubic.Connection.ConnectionCenter;
using Cubic.GlobalInfo;
using Cubic.Wizard;
using NorraBex;
using QUABETRO;
using Encryption;
using Protocol;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace Cubic
{
    public class ModifyLoginPasswordWindow : WindowBase
    {
        /// <summary>
        /// Loads the XAML, then replaces the default check-code mode "1" only when the global
        /// config yields a node with a non-blank CheckCodeType. A missing node or a blank value
        /// keeps "1".
        /// </summary>
        public ModifyLoginPasswordWindow()
        {
            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("ModifyLoginPasswordWindow.xaml", UriKind.Relative));
            IsContinue = false;
            //验证码类
            ControlPara result;
            ConfigTool.GetNodeInGloabalParaConfig(out result);
            if (result != null && !string.IsNullOrWhiteSpace(result.CheckCodeType))
            {
                DisplayMode = result.CheckCodeType;
            }
        }

        public string LoginPwd
        {
            get { return (string)GetValue(LoginPwdProperty); }
            set { SetValue(LoginPwdProperty, value); }
        }

        public event PropertyChangedHandler LoginPwdChanged;

        /// <summary>
        /// Holds the original password in encrypted form: OnSure decrypts it only to measure its
        /// length and sends the stored text unchanged.
        /// </summary>
        public static readonly DependencyProperty LoginPwdProperty =
            DependencyProperty.Register("LoginPwd", typeof(string), typeof(ModifyLoginPasswordWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public string LoginNewPwd
        {
            get { return (string)GetValue(LoginNewPwdProperty); }
            set { SetValue(LoginNewPwdProperty, value); }
        }

        public event PropertyChangedHandler LoginNewPwdChanged;

        public static readonly DependencyProperty LoginNewPwdProperty =
            DependencyProperty.Register("LoginNewPwd", typeof(string), typeof(ModifyLoginPasswordWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public string SureLoginPwd
        {
            get { return (string)GetValue(SureLoginPwdProperty); }
            set { SetValue(SureLoginPwdProperty, value); }
        }

        public event PropertyChangedHandler SureLoginPwdChanged;

        /// <summary>
        /// Confirmation of the new password. OnSure compares it with LoginNewPwd as stored strings,
        /// not as decrypted text.
        /// </summary>
        public static readonly DependencyProperty SureLoginPwdProperty =
            DependencyProperty.Register("SureLoginPwd", typeof(string), typeof(ModifyLoginPasswordWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        //刷新验证码
        public bool RefreshCheckCode
        {
            get { return (bool)GetValue(RefreshCheckCodeProperty); }
            set { SetValue(RefreshCheckCodeProperty, value); }
        }

        public event PropertyChangedHandler RefreshCheckCodeChanged;

        /// <summary>
        /// Used as a pulse: OnSure sets it true then false, so bindings see a change to true while
        /// the property rests at false. The next pulse therefore changes it again.
        /// </summary>
        public static readonly DependencyProperty RefreshCheckCodeProperty =
           DependencyProperty.Register("RefreshCheckCode", typeof(bool), typeof(ModifyLoginPasswordWindow), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        //当前验证码模式
        public string DisplayMode
        {
            get { return (string)GetValue(DisplayModeProperty); }
            set { SetValue(DisplayModeProperty, value); }
        }

        /// <summary>
        /// Unlike the other properties here, this has no change callback or event; it starts as "1"
        /// until the constructor reads the config.
        /// </summary>
        public static readonly DependencyProperty DisplayModeProperty =
           DependencyProperty.Register("DisplayMode", typeof(string), typeof(ModifyLoginPasswordWindow), new FrameworkPropertyMetadata("1", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        //生成的验证码
        public string ValidateCode
        {
            get { return (string)GetValue(ValidateCodeProperty); }
            set { SetValue(ValidateCodeProperty, value); }
        }

        public event PropertyChangedHandler ValidateCodeChanged;
        /// <summary>
        /// Compared case-insensitively in OnSure against IndentifyingCode, and cleared to empty
        /// after every failed validation so a stale code cannot be matched again.
        /// </summary>
        public static readonly DependencyProperty ValidateCodeProperty =
           DependencyProperty.Register("ValidateCode", typeof(string), typeof(ModifyLoginPasswordWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public string LoginID
        {
            get { return (string)GetValue(LoginIDProperty); }
            set { SetValue(LoginIDProperty, value); }
        }

        public event PropertyChangedHandler LoginIDChanged;

        /// <summary>
        /// Sent only in change mode; reset mode identifies the account by phone instead.
        /// </summary>
        public static readonly DependencyProperty LoginIDProperty =
            DependencyProperty.Register("LoginID", typeof(string), typeof(ModifyLoginPasswordWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public string IndentifyingCode
        {
            get { return (string)GetValue(IndentifyingCodeProperty); }
            set { SetValue(IndentifyingCodeProperty, value); }
        }

        public static readonly DependencyProperty IndentifyingCodeProperty =
            DependencyProperty.Register("IndentifyingCode", typeof(string), typeof(ModifyLoginPasswordWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        private bool _IsResetPassword;
        /// <summary>
        /// One-shot timer re-armed after each tick, so ticks never overlap; created only when the
        /// template is applied in reset mode.
        /// </summary>
        private System.Threading.Timer Timer;

        public bool IsResetPassword
        {
            get { return _IsResetPassword; }
            set { _IsResetPassword = value; OnPropertyChanged("IsResetPassword"); }
        }

        private string _MobilePhone;

        /// <summary>
        /// Each set re-evaluates the cooldown; RefreshStatus returns at once unless IsResetPassword
        /// is true.
        /// </summary>
        public string MobilePhone
        {
            get { return _MobilePhone; }
            set { _MobilePhone = value; OnPropertyChanged("MobilePhone"); RefreshStatus(); }
        }

        private Visibility _TimeoutVisibility = Visibility.Collapsed;

        public Visibility TimeoutVisibility
        {
            get { return _TimeoutVisibility; }
            set { _TimeoutVisibility = value; OnPropertyChanged("TimeoutVisibility"); }
        }

        private bool _GetPasswordEnabled = true;

        public bool GetPasswordEnabled
        {
            get { return _GetPasswordEnabled; }
            set { _GetPasswordEnabled = value; OnPropertyChanged("GetPasswordEnabled"); }
        }

        /// <summary>
        /// Seconds left in the resend cooldown as display text; "60" whenever no cooldown is
        /// running.
        /// </summary>
        private string _Timeout = "60";

        public string Timeout
        {
            get { return _Timeout; }
            set { _Timeout = value; OnPropertyChanged("Timeout"); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // IsResetPassword must already be set when the template is applied, otherwise no timer
            // is started and the countdown never updates on its own.
            if (IsResetPassword)
            {
                // A period of -1 disables periodic firing; TimerCallback re-arms it for another
                // 1000 ms after every tick.
                Timer = new System.Threading.Timer(TimerCallback, null, 1000, -1);
                RefreshStatus();
            }
        }

        public System.Windows.Input.ICommand GetPasswordCommand
        {
            get
            {
                // Every read of the property builds a fresh command around the same lambda.
                return new ControlCommand(
                    cc =>
                    {
                        if (!IsResetPassword)
                        {
                            return;
                        }

                        // Hides any earlier countdown before validation, so a rejected number
                        // leaves it hidden until the next tick of RefreshStatus.
                        TimeoutVisibility = Visibility.Collapsed;

                        if (string.IsNullOrWhiteSpace(MobilePhone))
                        {
                            System.Windows.MessageBox.Show("手机号码不能为空！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            return;
                        }

                        // Accepts an optional "+86" or "86" prefix, then either "13" plus 9 digits
                        // or one of the listed three-digit prefixes plus 8 digits. For example
                        // "13812345678" matches through the "13" branch. The pattern has no end
                        // anchor, so characters after those digits still match.
                        if (!System.Text.RegularExpressions.Regex.IsMatch(MobilePhone, @"^((\+86)|(86))?((13\d{9})|(150|151|152|153|155|156|157|158|159|180|182|185|186|187|188|189|147)\d{8})"))
                        {
                            System.Windows.MessageBox.Show("手机号码输入不正确！", "提示", MessageBoxButton.OK, MessageBoxImage.Hand);
                            return;
                        }

                        // Opens the logon socket and attaches client connection info before the
                        // request, in that order, and sends the trimmed phone with login mode 'T'.
                        CubicLoginREQ req = new CubicLoginREQ();
                        req.LoginMode = 'T';
                        req.MobilePhone = MobilePhone.Trim();
                        ConnectionCenter.ConnCenter.CreateLogonSocket();
                        ConnectionCenter.ConnCenter.SetClientConnInfo(req);

                        CubicLoginANS ans = ConnectionHelper.Request<CubicLoginANS>(ConnectionCenter.ConnCenter,
                                NorraBex.Service.ConstService.Login, req, Cubic.Connection.Timeout.Long);
                        // Any non-null answer starts the cooldown. A null answer leaves the button
                        // enabled so the user can retry at once.
                        if (ans != null)
                        {
                            LastGetPassword = Stopwatch.StartNew();
                            RefreshStatus();
                        }
                    });
            }
        }

        /// <summary>
        /// Static, so the cooldown spans every instance of this window and survives closing and
        /// reopening it; null means no code was requested yet.
        /// </summary>
        private static Stopwatch LastGetPassword = null;

        /// <summary>
        /// Sets the button state, countdown visibility and text from the time since the last code
        /// request. Nothing changes outside reset mode.
        /// </summary>
        private void RefreshStatus()
        {
            if (!IsResetPassword)
            {
                return;
            }

            if (LastGetPassword == null)
            {
                GetPasswordEnabled = true;
                TimeoutVisibility = Visibility.Collapsed;
                Timeout = "60";
                return;
            }

            // Example: 12.4 s elapsed gives 60 - 12.4 = 47.6, which rounds to 48 and shows "48"
            // with the button disabled. At 60 s or more the state is reset to "60" and enabled.
            if (LastGetPassword.Elapsed.TotalSeconds < 60)
            {
                GetPasswordEnabled = false;
                TimeoutVisibility = Visibility.Visible;
                Timeout = string.Format("{0}", Math.Round(60 - LastGetPassword.Elapsed.TotalSeconds, 0));
                return;
            }

            GetPasswordEnabled = true;
            TimeoutVisibility = Visibility.Collapsed;
            Timeout = "60";
        }

        /// <summary>
        /// Runs on a thread-pool thread, so RefreshStatus is marshalled to the UI dispatcher. Any
        /// exception is discarded so the re-arm in finally still runs.
        /// </summary>
        private void TimerCallback(object state)
        {
            try
            {
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    RefreshStatus();
                }));
            }
            catch (Exception)
            {

            }
            finally
            {
                // Re-arming here rather than at the start means the next tick waits a full second
                // after this refresh finishes.
                if (Timer != null)
                {
                    Timer.Change(1000, -1);
                }
            }
        }

        /// <summary>
        /// Checks, in order: original, new and confirm passwords are non-blank and at least 6
        /// characters once decrypted; new equals confirm; the check code matches. The first failure
        /// shows a message, pulses RefreshCheckCode, clears ValidateCode and stops. Only then is
        /// the request sent.
        /// </summary>
        protected override void OnSure()
        {
            if (string.IsNullOrWhiteSpace(LoginPwd))
            {
                System.Windows.MessageBox.Show("原密码不能为空！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                RefreshCheckCode = true;
                RefreshCheckCode = false;
                ValidateCode = string.Empty;
                return;
            }
            // The length limit applies to the decrypted text; the encrypted string's own length is
            // not checked.
            if (EncryptManager.GetEncryptUtil(EncryptAlgorithms.AES).Decrypt(LoginPwd).Length < 6)
            {
                System.Windows.MessageBox.Show("原密码不能小于6位！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                RefreshCheckCode = true;
                RefreshCheckCode = false;
                ValidateCode = string.Empty;
                return;
            }
            if (string.IsNullOrWhiteSpace(LoginNewPwd))
            {
                System.Windows.MessageBox.Show("新密码为空！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                RefreshCheckCode = true;
                RefreshCheckCode = false;
                ValidateCode = string.Empty;
                return;
            }
            if (EncryptManager.GetEncryptUtil(EncryptAlgorithms.AES).Decrypt(LoginNewPwd).Length < 6)
            {
                System.Windows.MessageBox.Show("新密码不能小于6位！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                RefreshCheckCode = true;
                RefreshCheckCode = false;
                ValidateCode = string.Empty;
                return;
            }
            if (string.IsNullOrWhiteSpace(SureLoginPwd))
            {
                System.Windows.MessageBox.Show("确认密码为空！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                RefreshCheckCode = true;
                RefreshCheckCode = false;
                ValidateCode = string.Empty;
                return;
            }
            if (EncryptManager.GetEncryptUtil(EncryptAlgorithms.AES).Decrypt(SureLoginPwd).Length < 6)
            {
                System.Windows.MessageBox.Show("确认密码不能小于6位！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                RefreshCheckCode = true;
                RefreshCheckCode = false;
                ValidateCode = string.Empty;
                return;
            }
            if (!LoginNewPwd.Equals(SureLoginPwd))
            {
                System.Windows.MessageBox.Show("确认密码与新密码不一致！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                RefreshCheckCode = true;
                RefreshCheckCode = false;
                ValidateCode = string.Empty;
                return;
            }
            // A blank entry fails even if ValidateCode is also blank; otherwise the comparison
            // ignores case, so "aB3d" matches "AB3D".
            if (string.IsNullOrWhiteSpace(IndentifyingCode) || string.Compare(IndentifyingCode, ValidateCode, true) != 0)
            {
                System.Windows.MessageBox.Show("验证码输入错误！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                RefreshCheckCode = true;
                RefreshCheckCode = false;
                ValidateCode = string.Empty;
                return;
            }

            // Change mode uses UpdateFlag '3' with the logged-in user's AuthCode, when a user
            // context exists, and LoginID. Reset mode uses '4' with the trimmed phone as both
            // AuthCode and MobilePhone.
            var req = new Protocol.SETLoginRegisterREQ();
            if (!IsResetPassword)
            {
                if (GlobalContext.UserContext != null)
                {
                    req.AuthCode = GlobalContext.UserContext.AuthCode;
                }
                req.LoginID = LoginID;
                req.UpdateFlag = '3';
            }
            else
            {
                // This failure returns without pulsing RefreshCheckCode or clearing ValidateCode,
                // so the entered check code stays valid for the next attempt.
                if (string.IsNullOrWhiteSpace(MobilePhone))
                {
                    System.Windows.MessageBox.Show("手机号码不能为空！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                req.AuthCode = req.MobilePhone = MobilePhone.Trim();
                req.UpdateFlag = '4';
            }
            req.LoginPwd = LoginPwd;         //setloginregister是加密传输，无需解密
            req.NewPassword = LoginNewPwd;

            try
            {
                ConnectionCenter.ConnCenter.CreateLogonSocket();
                // The request goes out on the logon socket with the long timeout. A null response
                // leaves the dialog open with no message.
                ResponseItem response = ConnectionCenter.ConnCenter.Request(NorraBex.Service.ConstService.Login, req, Cubic.Connection.Timeout.Long);
                if (response != null)
                {
                    // Only a message with code 99996u is treated as a reply. Anything else becomes
                    // an exception that the catch below shows with the message "通讯异常".
                    if (response == null || response.Package == null || response.Package.Message == null || response.Package.Message.Code != 99996u)
                    {
                        throw new Exception("通讯异常");
                    }
                    BizAckMsg msg = response.Package.Message as Protocol.BizAckMsg;
                    // Success sets IsContinue before closing, so the caller can read it once the
                    // dialog has closed. A failed reply shows the server's error text and keeps
                    // the dialog open for another try.
                    if (msg != null && !ConnectionHelper.ResponseFailed(msg))
                    {
                        IsContinue = true;
                        System.Windows.MessageBox.Show("新密码设置成功！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        Close();
                    }
                    else
                    {
                        System.Windows.MessageBox.Show(msg.ErrorMessage.ErrMsg, "错误信息", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Cancelling always reports false to the caller.
        /// </summary>
        protected override void OnCancel()
        {
            IsContinue = false;
            this.Close();
        }

        /// <summary>
        /// Stays false unless OnSure received a successful reply. The constructor and OnCancel both
        /// set it to false.
        /// </summary>
        internal bool IsContinue { get; private set; }
    }
}
