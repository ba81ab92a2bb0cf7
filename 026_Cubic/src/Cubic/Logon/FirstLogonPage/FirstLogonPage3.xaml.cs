/*
 * Third wizard page, where the user picks an account name and login password for the
 * FirstLogonProcess built on the previous page. A check button asks the process whether the name
 * is free. Next validates the name length, the password length and the confirmation. It then
 * stores the name and encrypted password on the process and moves on to FirstLogonPage4.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Cubic.Logon.FirstLogonPage
{
    /// <summary>
    /// FirstLogonPage3.xaml 的交互逻辑
    /// </summary>
    public partial class FirstLogonPage3 : Page
    {
        FirstLogonPage4 page4 = null;
        readonly FirstLogonProcess LogonProcess;
        readonly Action<Boolean, String> CloseAction;
        internal FirstLogonPage3(FirstLogonProcess process, Action<Boolean, String> closeaction)
        {
            if (process == null)
                throw new ArgumentNullException("process");
            if (closeaction == null)
                throw new ArgumentNullException("closeaction");
            LogonProcess = process;
            CloseAction = closeaction;
            InitializeComponent();
            // optTxt is shown only when the process reports client type 4; the name check can also
            // reveal it, but nothing here hides it again.
            optTxt.Visibility = process.ClientType != null && process.ClientType.Value == 4 ? Visibility.Visible : Visibility.Collapsed;
            LoginID.Focus();
        }

        private void CheckedLoginID_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(LoginID.Text))
            {
                System.Windows.MessageBox.Show("账户名不能为空！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            var isSuccess = false;
            try
            {
                var ansresp = LogonProcess.CheckLoginID(LoginID.Text);
                // A non-empty AuthCode in the answer means the name is taken; an empty one means
                // it is free.
                if (!string.IsNullOrEmpty(ansresp.AuthCode))
                {
                    isSuccess = false;
                }
                else
                {
                    isSuccess = true;
                }

                if (ansresp.ClientType == 4)
                    optTxt.Visibility = Visibility.Visible;
            }
            catch (Exception)
            {
            }
            finally
            {
                // Any exception leaves isSuccess false, so a failed check reports the name as
                // unavailable.
                if (isSuccess)
                    System.Windows.MessageBox.Show("此账户名可用", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                else
                    System.Windows.MessageBox.Show("此账户名不可用", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(LoginID.Text))
            {
                System.Windows.MessageBox.Show("账户名不能为空！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // The length is counted in bytes by GetStringByteLength and must be from 4 to 16
            // inclusive.
            var byteLength = QuadeRia.Common.Utils.Functions.GetStringByteLength(LoginID.Text);
            if (byteLength > 16 || byteLength < 4)
            {
                System.Windows.MessageBox.Show("登录账号为4~16个字符！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                LoginID.Focus();
                return;
            }

            if (string.IsNullOrWhiteSpace(LoginPwd.Password))
            {
                System.Windows.MessageBox.Show("请填写登录密码！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                LoginPwd.Focus();
                return;
            }

            // The password length is counted in characters of the plain text and must be from 6 to
            // 18 inclusive.
            if (LoginPwd.Password.Length < 6 || LoginPwd.Password.Length > 18)
            {
                System.Windows.MessageBox.Show("登录密码为6~18个字符！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                LoginPwd.Focus();
                return;
            }

            // The two passwords are compared in encrypted form, so both boxes must yield the same
            // EncryptPassword.
            if (LoginPwd.EncryptPassword != SureLoginPwd.EncryptPassword)
            {
                System.Windows.MessageBox.Show("密码和确认密码不相同！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                SureLoginPwd.Focus();
                return;
            }

            LogonProcess.LoginID = LoginID.Text;
            LogonProcess.LoginPassword = LoginPwd.EncryptPassword;
            // page4 is built once with the same process object, so coming back and pressing Next
            // again updates the values it reads.
            if (page4 == null)
                page4 = new FirstLogonPage4(LogonProcess, CloseAction);
            this.NavigationService.Navigate(page4);
        }
    }
}
