/*
 * Shows a lock dialog that stays up until the signed-in user re-enters the password and the check
 * code. The constructor binds the window to itself, finds the password box and takes the login ID
 * and check-code display mode from global context and config. Button_Click checks the inputs in
 * order: password present, then check code, then the encrypted password against the stored one.
 * Success sets DialogResult to true and closes. Failure reports the attempt and pulses
 * RefreshCheckCode. OnClosing turns any other close into a minimize, and activation or restore
 * puts focus back on the password box.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Cubic.Business;
using Cubic.GlobalInfo;
using Cubic.Config;
using Cubic.Connection;
using QUABETRO;
using Cubic;
using Protocol;
using QuadeRia.Common;
using Cubic.Config.Parameter;

namespace Cubic
{
    /// <summary>
    /// LockScreenWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LockScreenWindow : Window, INotifyPropertyChanged
    {

        ////验证码
        string validateCode;
        ////暂存密码框
        CommonComponents.PasswordControl PasswordControl;
        ////LoginID
        string loginID;

        /// <summary>
        /// 验证码
        /// </summary>
        public string ValidateCode
        {
            get { return this.validateCode; }
            set { this.validateCode = value; this.OnPropertyChanged("ValidateCode"); }
        }

        /// <summary>
        /// LoginID
        /// </summary>
        public string LoginID
        {
            get { return this.loginID; }
            set { this.loginID = value; this.OnPropertyChanged("LoginID"); }
        }

        /// <summary>
        /// 显示模式
        /// </summary>
        public string DisplayMode
        {
            get { return (string)GetValue(DisplayModeProperty); }
            set { SetValue(DisplayModeProperty, value); }
        }

        /// <summary>
        /// Defaults to "1"; the constructor replaces it only when the config's CheckCodeType is
        /// non-blank.
        /// </summary>
        public static readonly DependencyProperty DisplayModeProperty = DependencyProperty.Register("DisplayMode", typeof(string), typeof(LockScreenWindow), new FrameworkPropertyMetadata("1", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        /// <summary>
        /// 验证码
        /// </summary>
        public string IndentifyingCode
        {
            get { return (string)GetValue(IndentifyingCodeProperty); }
            set { SetValue(IndentifyingCodeProperty, value); }
        }

        public static readonly DependencyProperty IndentifyingCodeProperty = DependencyProperty.Register("IndentifyingCode", typeof(string), typeof(LockScreenWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        /// <summary>
        /// 刷新验证码
        /// </summary>
        public bool RefreshCheckCode
        {
            get { return (bool)GetValue(RefreshCheckCodeProperty); }
            set { SetValue(RefreshCheckCodeProperty, value); }
        }

        /// <summary>
        /// Read by bindings as a pulse: Button_Click sets it true then false, so it rests at false
        /// and each failure raises a fresh change to true.
        /// </summary>
        public static readonly DependencyProperty RefreshCheckCodeProperty = DependencyProperty.Register("RefreshCheckCode", typeof(bool), typeof(LockScreenWindow), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        /// <summary>
        /// 用于创建锁屏窗口
        /// </summary>
        internal LockScreenWindow()
        {
            InitializeComponent();
            // Binding to itself lets the XAML reach ValidateCode, LoginID and the dependency
            // properties directly.
            this.DataContext = this;
            PasswordControl = this.content.FindName("password") as CommonComponents.PasswordControl;

            LoginID = GlobalContext.UserContext.LoginID;

            ControlPara controlPara;
            // The config node may come back null, so the check below keeps the default display
            // mode in that case.
            ConfigTool.GetNodeInGloabalParaConfig(out controlPara);

            if (controlPara != null && !string.IsNullOrWhiteSpace(controlPara.CheckCodeType))
            {
                DisplayMode = controlPara.CheckCodeType;
            }
        }


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Uses the shared LayoutTransform for both the window and its content so this dialog
            // scales like the other windows.
            this.LayoutTransform = Wizard.WindowManager.LayoutTransform;
            (this.Content as FrameworkElement).LayoutTransform = Wizard.WindowManager.LayoutTransform;
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // Posted at Input priority so the focus call runs after the activation work already
            // queued ahead of it.
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() => { this.PasswordControl.Focus(); }), DispatcherPriority.Input);
        }

        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);
            // Only a return to Normal needs refocusing, because minimizing also clears the
            // password box.
            if (this.WindowState == WindowState.Normal)
            {
                CommonDispatcher.Dispatcher.BeginInvoke(new Action(() => { this.PasswordControl.Focus(); }), DispatcherPriority.Input);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(this.PasswordControl.Password))
            {
                MessageBox.Show("请输入密码！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // Comparison ignores case, so "aB3" matches "AB3". A blank entry is refused outright;
            // after a failure ValidateCode is emptied, and an empty entry can never match that
            // empty value.
            if (string.IsNullOrWhiteSpace(this.IndentifyingCode) || string.Compare(this.IndentifyingCode, this.ValidateCode, true) != 0)
            {
                MessageBox.Show("验证码输入错误！", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                this.ValidateCode = string.Empty;

                // Setting true then false gives two change notifications, so the check code
                // refreshes on every failure, not just the first.
                this.RefreshCheckCode = true;
                this.RefreshCheckCode = false;
                return;
            }

            // Both sides are the encrypted form; the plain text from the box is never compared.
            if (GlobalContext.UserContext.LoginPwd == PasswordControl.EncryptPassword)
            {
                DialogResult = true;
                Close();
            }
            else
            {                
                // Any exception from sending the failed-attempt report is dropped, so the user
                // still sees the error message below.
                try
                {
                    // Reports the failed unlock with SuccessFlg 'N' and the memo text; the reply
                    // is not awaited here.
                    ConnectionHelper.RequestAsync(BusinessCenter.ConnectionCenter,
                                         NorraBex.Service.ConstService.Trade_CNS,
                                         new CubicLockStatusChangeREQ() { ClientOptType = '5', SuccessFlg = 'N', memo = "密码错误" },
                                         null, 0);
                }
                catch
                {

                }

                MessageBox.Show("密码错误！", "提示", MessageBoxButton.OK, MessageBoxImage.Error);
                this.ValidateCode = string.Empty;

                this.RefreshCheckCode = true;
                this.RefreshCheckCode = false;
            }
        }

        private void min_button_Click(object sender, RoutedEventArgs e)
        {
            ////最小化时清空密码框
            PasswordControl.Password = string.Empty;
            // Clearing before minimizing means a restored window always starts with an empty
            // password.
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            ////如果没有选择确定则不允许关闭。
            if (!this.DialogResult ?? true)
            {
                e.Cancel = true;
                this.WindowState = System.Windows.WindowState.Minimized;
            }
            else
            { base.OnClosing(e); }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            //判断鼠标是否按在窗体内
            System.Windows.Point pt = e.GetPosition(this);
            // DragMove is called only for a press within the window's current width and height.
            if (pt.X < this.ActualWidth && pt.Y < this.ActualHeight)
            {
                this.DragMove();
            }
        }

        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // No handler is raised while nothing has subscribed to PropertyChanged.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
