/*
 * Second wizard page, where the user enters an authorization code and a password. When
 * auto-registration is enabled in the global parameters, the code field becomes a phone number
 * field, and a button sends a login request in mode 'R'. In that mode a one-second timer keeps
 * calling RefreshStatus to show a 60-second cooldown and any send error. The timer lives only
 * while this page is the navigation content. Next builds a FirstLogonProcess from the entered code
 * and encrypted password and moves to FirstLogonPage3 with it.
 */
using Cubic.GlobalInfo;
using Cubic.Wizard;
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Navigation;
using Protocol;
using QUABETRO;
using QuadeRia.Common;

namespace Cubic.Logon.FirstLogonPage
{
    /// <summary>
    /// FirstLogonPage2.xaml 的交互逻辑
    /// </summary>
    public partial class FirstLogonPage2 : Page
    {
        FirstLogonPage3 page3 = null;
        readonly Action<Boolean, String> CloseAction;
        private Timer Timer;

        /// <summary>
        /// Static, so a cooldown started by one request spans every instance of this page in the
        /// process; null means no request has been sent yet.
        /// </summary>
        private static Stopwatch LastGetPassword;
        private bool isSuccess;
        private string lastErrorMessage;
        /// <summary>
        /// Leaves CloseAction null; only the internal constructor sets it.
        /// </summary>
        public FirstLogonPage2()
        {
            InitializeComponent();
        }
        internal FirstLogonPage2(Action<Boolean, String> closeaction)
        {
            if (closeaction == null)
                throw new ArgumentNullException("closeaction");
            CloseAction = closeaction;
            InitializeComponent();
            AuthCode.Focus();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            Config.Parameter.AuthCode authCode;
            Config.ConfigTool.GetNodeInGloabalParaConfig<Config.Parameter.AuthCode>(out authCode);
            // A missing AuthCode node and a disabled flag both lead to the plain
            // authorization-code layout below.
            if (authCode != null && authCode.AllowAutoRegistration)
            {
                this.tbAuthCodeName.Text = "手机号";
                this.AuthCode.MaxLength = 11;
                this.NavigationService.Navigated += NavigationService_Navigated;
                // One-shot timer due after 1000 ms; TimerCallback reschedules it, so ticks come
                // about once a second and never overlap.
                this.Timer = new Timer(TimerCallback, null, 1000, Timeout.Infinite);

                RefreshStatus();
            }
            else
            {
                this.AuthCode.MaxLength = 100;
                // Collapsing the row to zero height and hiding the panel removes the get-password
                // controls from the layout.
                rdGetPassword.Height = new GridLength(0);
                spGetPassword.Visibility = Visibility.Hidden;
            }
        }

        private void NavigationService_Navigated(object sender, NavigationEventArgs e)
        {
            // Starts a fresh timer when navigation returns to this page. When another page is
            // shown it disposes the timer and sets it to null, which also stops TimerCallback from
            // rescheduling.
            if (e.Content == this)
            {
                Timer = new Timer(TimerCallback, null, 1000, Timeout.Infinite);
                RefreshStatus();
            }
            else
            {
                if (Timer != null)
                {
                    Timer.Dispose();
                    Timer = null;
                } 
            }
        }



        private void txtPhoneNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            RefreshStatus();
        }

        private void RefreshStatus()
        {
            if (LastGetPassword == null)
            {
                btnGetPassword.IsEnabled = true;
                lblTimeout.Visibility = Visibility.Hidden;
                lblTips.Visibility = Visibility.Hidden;
                lblTimeout.Text = "60";
            }
            else
            {
                // A failed or unanswered request turns the tip text red. It shows the server's
                // message when one came back and a generic text otherwise; on success the tip text
                // is left as it is.
                if (!isSuccess)
                {
                    tblTips.Foreground = new SolidColorBrush(Color.FromRgb(255, 0, 0)); ;
                    if (string.IsNullOrEmpty(lastErrorMessage))
                    {
                        tblTips.Text = "无法发送激活密码，请稍后再试或联系客服人员";
                    }
                    else
                    {
                        tblTips.Text = string.Format("无法发送验证码! 原因：{0}", lastErrorMessage);
                    }
                }

                var timepassed = LastGetPassword.Elapsed;
                if (timepassed.TotalSeconds >= 60)
                {
                    btnGetPassword.IsEnabled = true;
                    lblTimeout.Visibility = Visibility.Hidden;
                    lblTips.Visibility = Visibility.Hidden;
                    lblTimeout.Text = "60";
                }
                else
                {
                    // Shows the remaining seconds, rounded: after 12.4 s have elapsed, 60 − 12.4 =
                    // 47.6 is shown as "48".
                    lblTimeout.Text = string.Format("{0}", Math.Round(60 - LastGetPassword.Elapsed.TotalSeconds, 0));
                    btnGetPassword.IsEnabled = false;
                    lblTimeout.Visibility = Visibility.Visible;
                    lblTips.Visibility = Visibility.Visible;
                }
            }
        }

        public void btnGetPassword_Click(object sender, RoutedEventArgs e)
        {
            lblTimeout.Visibility = Visibility.Hidden;
            lblTips.Visibility = Visibility.Hidden;
            if (string.IsNullOrWhiteSpace(AuthCode.Text))
            {
                System.Windows.MessageBox.Show("手机号码不能为空！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            // Accepts an optional +86 or 86, followed either by 13 and nine digits or by one of
            // the listed three-digit prefixes and eight digits.
            if (!Regex.IsMatch(AuthCode.Text, @"^((\+86)|(86))?((13\d{9})|(150|151|152|153|155|156|157|158|159|180|182|185|186|187|188|189|147)\d{8})"))
            {
                System.Windows.MessageBox.Show("手机号码输入不正确！", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        
            var req = new CubicLoginREQ();
            // Login request in mode 'R' carrying the trimmed phone number; the logon socket is
            // created and the client info filled in before it is sent.
            req.LoginMode = 'R';
            req.MobilePhone = AuthCode.Text.Trim();
            Connection.ConnectionCenter.ConnCenter.CreateLogonSocket();
            Connection.ConnectionCenter.ConnCenter.SetClientConnInfo(req);

            var ans = Connection.ConnectionHelper.Request<CubicLoginANS>
                (Connection.ConnectionCenter.ConnCenter, NorraBex.Service.ConstService.Login, req, Cubic.Connection.Timeout.Long);
            if (ans != null)
            {
                // Any answer, failed or not, starts the 60-second cooldown.
                LastGetPassword = Stopwatch.StartNew();
                if (!Connection.ConnectionHelper.ResponseFailed(ans))
                {
                    isSuccess = true;
                }
                else
                {
                    isSuccess = false;
                }
                lastErrorMessage = (String)ans.ErrorMessage.ErrMsg;
                RefreshStatus();
            }
            else
            {
                // No answer also starts the cooldown; the status then appears on the next timer
                // tick rather than at once.
                LastGetPassword = Stopwatch.StartNew();
                isSuccess = false;
            }
        }

        private void TimerCallback(Object state)
        {
            try
            {
                // RefreshStatus touches controls, so it runs through the dispatcher instead of on
                // the timer's thread. Exceptions are swallowed so that the rescheduling in finally
                // still happens.
                CommonDispatcher.Dispatcher.Invoke(() =>
                {
                    RefreshStatus();
                });
            }
            catch (Exception)
            {
            }
            finally
            {
                // The timer is null once navigation has left the page, which ends the chain of
                // ticks.
                if (Timer != null)
                    Timer.Change(1000, Timeout.Infinite);
            }
        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(AuthCode.Text))
            {
                System.Windows.MessageBox.Show(tbAuthCodeName.Text + "不能为空！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            if (string.IsNullOrWhiteSpace(AuthCodePwd.Password))
            {
                System.Windows.MessageBox.Show("密码不能为空！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            var authcode = AuthCodePwd.EncryptPassword;
            FirstLogonProcess Process = null;
            try
            {
                // An error from CreateProcess is shown and leaves Process null, so the method
                // returns without navigating.
                Process = FirstLogonProcess.CreateProcess(AuthCode.Text, authcode);
                Process.MobilePhone = AuthCode.Text.Trim();
            }
            catch (Exception error)
            {
                System.Windows.MessageBox.Show(string.Format("验证失败,{0}", error.Message), "失败", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            if (Process == null)
                return;
            // A new page is built for each successful attempt, because each one carries that
            // attempt's process.
            page3 = new FirstLogonPage3(Process, CloseAction);
            this.NavigationService.Navigate(page3);
        }
    }
}
