/*
 * Runs the logon screen: the user picks a remembered account or types one, enters a password and,
 * when required, a check code, and the window hands the logon to a LogonProxy and opens MainWindow
 * when it finishes. The constructor loads the window content from a custom XAML file or the
 * built-in default, connects the proxy's three callbacks and its state event to this window, and
 * loads stored LOGINUSER rows, newest first, into Users and UserList. OnApplyTemplate then looks
 * up the named controls inside that content, and Window_Loaded selects the most recent user and
 * may start an automatic logon. StartLogin checks the inputs, chooses the password to send, sets
 * up the connection and starts the proxy. Proxy state events come back on the dispatcher thread,
 * where Abort resets the form and Finally opens the main window. The password field holds the
 * value actually sent, while the password box may show only a marker string that stands for a
 * saved password.
 */
using BLToolkit.Data.Linq;
using Cubic.CommonComponents;
using Cubic.Config;
using Cubic.Config.Parameter;
using Cubic.Config.User;
using Cubic.Connection;
using Cubic.GlobalInfo;
using Cubic.LoginProxy;
using Cubic.RAClient;
using Cubic.Wizard;
using Encryption;
using Protocol;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Resources;
using System.Windows.Threading;
using QuadeRia.Common;
using QuadeRia.Common.Database;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;
using QuadeRia.Controls;
using Screen = System.Windows.Forms.Screen;

namespace Cubic
{

    /// <summary>
    /// LogonWindow.xaml
    /// </summary>
    public partial class LogonWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Marker text put into the password box when a saved password is loaded, while the real
        /// stored value goes into the password field. StartLogin and CertificateCommand compare the
        /// box with this marker to tell a saved password from a typed one.
        /// </summary>
        private const string oldPassword = "&*(O$!^";

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the plain CLR properties below; the dependency properties
        /// notify their bindings through the property system.
        /// </summary>
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// When a LoginUser is chosen, copies its name into UserName and shows either the marker,
        /// with the stored password kept in the password field, or an empty box. A null selection
        /// clears the box only when UserName is also blank, so deselecting while a name is still
        /// present leaves the box untouched.
        /// </summary>
        public static readonly DependencyProperty SelectUserProperty =
            DependencyProperty.Register("SelectUser", typeof(LoginUser), typeof(LogonWindow), new FrameworkPropertyMetadata(
                default(LoginUser),
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
                {
                    var logonWindow = o as LogonWindow;
                    var user = e.NewValue as LoginUser;
                    if (logonWindow != null && user != null)
                    {
                        logonWindow.UserName = user.UserName;
                        if (user.AutoSavePasswordFlag)
                        {
                            // The marker is only for display; the password field is what
                            // StartLogin sends while the box still holds the marker.
                            logonWindow.pbPwd.Password = oldPassword;
                            logonWindow.password = user.Password;
                        }
                        else
                        {
                            logonWindow.pbPwd.Password = string.Empty;

                        }

                    }
                    else
                    {
                        if (user == null && logonWindow != null && string.IsNullOrWhiteSpace(logonWindow.UserName))
                        {
                            logonWindow.pbPwd.Password = string.Empty;

                        }

                    }
                }));

        /// <summary>
        /// Keeps the password in step with the typed name. A name of a stored user whose password
        /// was saved loads the marker and the stored password. An unknown name clears both the box
        /// and the password field, so a stored password never carries over to another account. A
        /// known user without a saved password leaves the box as it is.
        /// </summary>
        public static readonly DependencyProperty UserNameProperty =
            DependencyProperty.Register("UserName", typeof(string), typeof(LogonWindow), new FrameworkPropertyMetadata(
                default(string),
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                (DependencyObject o, DependencyPropertyChangedEventArgs e) =>
                {
                    var logonWindow = o as LogonWindow;
                    var userName = e.NewValue as string;
                    var old = e.OldValue as string;
                    // Clears the box only when a name that existed is erased; the first change
                    // from null to blank does not count.
                    if (string.IsNullOrWhiteSpace(userName) && old != null && !old.Equals(userName))
                    {
                        logonWindow.pbPwd.Password = string.Empty;

                    }
                    if (!string.IsNullOrWhiteSpace(userName))
                    {
                        // Users holds the rows loaded in the constructor plus any users later
                        // added by SaveLoginUser.
                        var user = logonWindow.Users.FirstOrDefault(p => p.UserName == userName);
                        if (user != null)
                        {
                            if (user.AutoSavePasswordFlag)
                            {
                                logonWindow.pbPwd.Password = oldPassword;
                                logonWindow.password = user.Password;
                            }
                        }
                        else
                        {
                            logonWindow.pbPwd.Password = string.Empty;
                            logonWindow.password = string.Empty;

                        }
                    }
                }));

        private ObservableCollection<LoginUser> userList;
        public ObservableCollection<LoginUser> UserList
        {
            get { return userList; }
            private set { userList = value; OnPropertyChanged("UserList"); }
        }

        public LoginUser SelectUser
        {
            get { return (LoginUser)GetValue(SelectUserProperty); }
            set { SetValue(SelectUserProperty, value); }
        }
        public string UserName
        {
            get { return (string)GetValue(UserNameProperty); }
            set { SetValue(UserNameProperty, value); }
        }

        private bool isSavePassword;
        /// <summary>
        /// Turning off password saving also turns off auto logon, because auto logon needs the
        /// saved password. Turning it on leaves IsAutoLogin as it was.
        /// </summary>
        public bool IsSavePassword
        {
            get { return isSavePassword; }
            set
            {
                isSavePassword = value;
                if (!isSavePassword)
                {
                    // Writes the field directly and raises the notification itself instead of
                    // going through the IsAutoLogin setter.
                    isAutoLogin = isSavePassword;
                    OnPropertyChanged("IsAutoLogin");
                }
                OnPropertyChanged("IsSavePassword");
            }
        }

        private bool isAutoLogin;
        public bool IsAutoLogin
        {
            get { return isAutoLogin; }
            set { isAutoLogin = value; OnPropertyChanged("IsAutoLogin"); }
        }

        /// <summary>
        /// 是否允许自动登录
        /// </summary>
        public bool IsAllowAutoLogin
        {
            get
            {
                // Reads the setting loaded in the constructor; only 'Y' allows auto logon, and a
                // missing setting counts as not allowed.
                return LogonSetting != null && LogonSetting.IsAllowAutoLogin == 'Y';
            }
        }

        private bool isNeedValidateCode;
        public bool IsNeedValidateCode
        {
            get { return isNeedValidateCode; }
            set { isNeedValidateCode = value; OnPropertyChanged("IsNeedValidateCode"); }
        }

        /// <summary>
        ///验证面板是否显示
        /// </summary>
        private Visibility signPanelVisibility;
        /// <summary>
        /// Set to Hidden at the start of each attempt and made Visible again by SetPanelVisible
        /// whenever a message has to be seen.
        /// </summary>
        public Visibility SignPanelVisibility
        {
            get { return signPanelVisibility; }
            private set { signPanelVisibility = value; OnPropertyChanged("SignPanelVisibility"); }
        }

        /// <summary>
        /// 提示信息
        /// </summary>
        private string loginInfo;
        public string LoginInfo
        {
            get { return loginInfo; }
            private set { loginInfo = value; OnPropertyChanged("LoginInfo"); }
        }

        private string version;
        public string Version
        {
            get { return version; }
            private set { version = value; OnPropertyChanged("Version"); }
        }

        /// <summary>
        /// Created in the constructor and released in OnClosed, which also detaches every callback.
        /// </summary>
        private LogonProxy _LogonProxy;
        /// <summary>
        /// In-memory copy of the stored logon users, newest first; the name callbacks and
        /// SaveLoginUser search it by UserName.
        /// </summary>
        private List<LoginUser> Users= new List<LoginUser>();
        /// <summary>
        /// Value passed to the proxy as the password: either a stored password or the encrypted
        /// text typed into the box.
        /// </summary>
        private string password = string.Empty;
        private string encryptpassword = string.Empty;
        /// <summary>
        /// True from the moment StartLogin hands over to the proxy until an abort or the opening of
        /// the main window. It blocks LoginCommand and decides whether a Finally state opens the
        /// main window.
        /// </summary>
        private bool _IsLogining;

        /// <summary>
        /// Set once main window creation starts; after that CancelLoginCommand does nothing.
        /// </summary>
        private bool _IsMainWindowLoading;
        private Cubic.Config.Parameter.LogonSetting LogonSetting;

        /// <summary>
        /// Looked up by name in OnApplyTemplate from the loaded content, and null if no content was
        /// loaded.
        /// </summary>
        private TextBox validateCode;
        private PasswordControl pbPwd;
        private ComboBox cmbUsername;
        private CheckCode checkCode;
        private Image rightimage;
        private Image errorimage;

        public LogonWindow()
        {

            InitializeComponent();
            object globalPara = null;
            // Read first because IsAllowAutoLogin and AccountLogin both depend on LogonSetting.
            ConfigTool.GetNodeInGloabalParaConfig(out LogonSetting);
            // A custom content file on disk takes precedence over the embedded default content.
            if (File.Exists("CustomizeResource/LogonWindowContent.xaml"))
            {
                // Loads the assembly that holds PasswordControl before the loose XAML file is
                // parsed.
                Assembly.LoadFile(typeof(PasswordControl).Assembly.Location);
                var uri = new Uri("CustomizeResource/LogonWindowContent.xaml", UriKind.Relative);
                StreamResourceInfo streamInfo = Application.GetRemoteStream(uri);
                XamlReader reader = new XamlReader();
                globalPara = reader.LoadAsync(streamInfo.Stream);
            }
            else
            {
                var uri = XamlHelper.GetRelativeUri("DefaultLogonWindowContent.xaml", UriKind.Relative);
                StreamResourceInfo streamInfo = Application.GetResourceStream(uri);
                if (streamInfo != null && streamInfo.Stream != null)
                {
                    using (StreamReader mapReader = new StreamReader(streamInfo.Stream))
                    {
                        globalPara = XamlReader.Load(mapReader.BaseStream);
                    }
                }
            }


            if (globalPara != null)
            {
                child.Content = globalPara;
                // Centers the window on the primary screen using the content's own size. For
                // example, a 1920x1080 screen at the origin with 400x300 content gives Top = (1080
                // - 300) / 2 = 390 and Left = (1920 - 400) / 2 = 760. The content must set Width
                // and Height explicitly, or they are NaN.
                Top = (Screen.PrimaryScreen.Bounds.Bottom - Screen.PrimaryScreen.Bounds.Top - ((FrameworkElement)globalPara).Height) / 2;
                Left = (Screen.PrimaryScreen.Bounds.Right - Screen.PrimaryScreen.Bounds.Left - ((FrameworkElement)globalPara).Width) / 2;
            }
            DataContext = this;
            Loaded += Window_Loaded;
            UserList = new ObservableCollection<LoginUser>();
            _LogonProxy = new LogonProxy();
            // The proxy calls back into these methods during the logon process, so they must stay
            // attached until OnClosed clears them.
            _LogonProxy.SaveLoginUser = SaveLoginUser;
            _LogonProxy.AccountLogin = AccountLogin;
            _LogonProxy.AccountFirstLogin = AccountFirstLogin;
            _LogonProxy.LogonStateChange += LogonProxy_StateChangeHandler;
            DataContext = this;

            // 加载历史登录用户名密码
            try
            {
                // Keeps the database connection open while the query runs.
                using (GlobalContext.SystemDB.GetConnection())
                {
                    // Newest first, so Users.FirstOrDefault in Window_Loaded returns the most
                    // recently used account.
                    foreach (var user in LOGINUSER.Records.OrderByDescending(x => x.LastLogonTime))
                    {
                        Users.Add(new LoginUser
                        {
                            UserName = user.UserName,
                            Password = user.Password,
                            AutoSaveAccountFlag = user.AutoSaveAccountFlag,
                            AutoSavePasswordFlag = user.AutoSavePasswordFlag,
                            AutoLoginFlag = user.AutoLoginFlag,
                            LastLogonTime = user.LastLogonTime
                        });

                    }
                    // UserList is a copy built from Users at this point, so users that
                    // SaveLoginUser adds later do not appear in it.
                    UserList = new ObservableCollection<LoginUser>(Users);
                }
            }
            catch (Exception ex)
            {
                // If the stored users cannot be read, the error is shown and the application shuts
                // down.
                MessageBox.Show(string.Format("加载配置文件失败，{0}", ex.Message), "登录", MessageBoxButton.OK, MessageBoxImage.Error);
                Application.Current.Shutdown();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs once after the window is shown: it applies the check code mode and version,
            // checks whether a check code is needed, selects the latest user and may start auto
            // logon.
            Activate();
            ControlPara controlpara;
            ConfigTool.GetNodeInGloabalParaConfig(out controlpara);

            if (controlpara != null && !string.IsNullOrWhiteSpace(controlpara.CheckCodeType))
            {
                // The check code display mode comes from the configuration only when one is set;
                // otherwise the control keeps its own.
                checkCode.DisplayMode = controlpara.CheckCodeType;
            }

            ProductInformation info;
            ConfigTool.GetNodeInGloabalParaConfig(out info);
            Version = info.Version;
            SetValidateVisible();
            var user = Users.FirstOrDefault();
            if (user != null)
            {
                // Setting SelectUser runs its callback, which fills in UserName and the password
                // box before the flags below are copied.
                SelectUser = user;
                IsSavePassword = user.AutoSavePasswordFlag;
                IsAutoLogin = user.AutoLoginFlag;
            }

            cmbUsername.Focus();

            // Auto logon starts only when the password was saved, auto logon is on for this user,
            // and the configuration allows it.
            if (isSavePassword && isAutoLogin && IsAllowAutoLogin)
            {
                StartLogin();
            }

            // Detaches the handler so this setup runs only once.
            Loaded -= Window_Loaded;
        }

        /// <summary>
        /// 设置验证码是否显示，需要校验地址
        /// </summary>
        private void SetValidateVisible()
        {
            // Requires a check code when the LOGINCHECKCODECONTROL row with LoginType 85 has a
            // LoginErrorCount of 3 or more; for example, 2 leaves it off and 3 turns it on. If no
            // such row exists, IsNeedValidateCode keeps its previous value. A read error is only
            // logged.
            IQueryable<LOGINCHECKCODECONTROL> query = null;
            try
            {

                using (GlobalContext.SystemDB.GetConnection())
                {
                    query = LOGINCHECKCODECONTROL.Records.Where(x => x.LoginType == 85);
                    if (query != null && query.Count() > 0)
                    {
                        IsNeedValidateCode = query.FirstOrDefault().LoginErrorCount >= 3;
                    }
                }
            }
            catch (Exception)
            {
                LogHelper.LogErrMsg("获取MAC地址出错，必须输入验证码。");
            }
        }

        public override void OnApplyTemplate()
        {
            // Applies the WindowManager scale to the window and its content, then looks up the
            // named controls in the loaded content. Later methods use these fields directly, so
            // the content must define all six names.
            base.OnApplyTemplate();
            WindowManager.InitializeWindowsSetting(this);
            LayoutTransform = WindowManager.LayoutTransform;
            child.LayoutTransform = WindowManager.LayoutTransform;
            var content = child.Content as FrameworkElement;

            if (content == null)
            {
                // Without content, the control fields stay null.
                return;
            }
            validateCode = content.FindName("validateCode") as TextBox;
            validateCode.KeyUp += new KeyEventHandler(validateCode_KeyUp);
            pbPwd = content.FindName("pbPwd") as PasswordControl;
            cmbUsername = content.FindName("cmbUsername") as ComboBox;
            cmbUsername.PreviewKeyDown += new KeyEventHandler(cmbUsername_KeyDown);
            checkCode = content.FindName("checkCode") as CheckCode;
            rightimage = content.FindName("rightimage") as Image;
            errorimage = content.FindName("errorimage") as Image;
        }

        private bool SaveLoginUser(LoginUser user)
        {
            // 用户不保存
            if (!user.AutoSaveAccountFlag)
            {
                return true;
            }

            var oldUser = Users.FirstOrDefault(x => x.UserName == user.UserName);
            if (oldUser != null)
            {
                // 更新
                oldUser.Password = user.Password;
                oldUser.LastLogonTime = user.LastLogonTime;
                oldUser.AutoSaveAccountFlag = user.AutoSaveAccountFlag;
                oldUser.AutoSavePasswordFlag = user.AutoSavePasswordFlag;
                oldUser.AutoLoginFlag = user.AutoLoginFlag;

                using (GlobalContext.SystemDB.GetConnection())
                {
                    // The row gets the current time from DateTimeHelper.Now, while the in-memory
                    // copy keeps the LastLogonTime passed in.
                    int result = LOGINUSER.Records.Where(x => x.UserName == user.UserName)
                             .Update(x => new LOGINUSER
                             {
                                 Password = user.AutoSavePasswordFlag ? user.Password : null,
                                 AutoSaveAccountFlag = user.AutoSaveAccountFlag,
                                 AutoSavePasswordFlag = user.AutoSavePasswordFlag,
                                 AutoLoginFlag = user.AutoLoginFlag,
                                 LastLogonTime = DateTimeHelper.Now
                             });

                    return result != 0;
                }
            }
            else
            {
                // 新增
                Users.Add(user);
                using (GlobalContext.SystemDB.GetConnection())
                {
                    var result = LOGINUSER.Records.Insert(() => new LOGINUSER
                    {
                        UserName = user.UserName,
                        Password = user.AutoSavePasswordFlag ? user.Password : null,
                        AutoSaveAccountFlag = user.AutoSaveAccountFlag,
                        AutoSavePasswordFlag = user.AutoSavePasswordFlag,
                        AutoLoginFlag = user.AutoLoginFlag,
                        LastLogonTime = DateTimeHelper.Now
                    });

                    return result != 0;
                }
            }

        }

        private bool AccountLogin(QRYLoginInfoANS ans)
        {
            // Called by the proxy; returns true at once when the answer has no multi-account
            // group. Otherwise Invoke runs the account window on the dispatcher thread and blocks
            // the caller until it finishes. The result is the window's IsContinue, or false if an
            // exception is thrown.
            bool result = false;
            if (ans.LoginMultiAccountGroup == null || !ans.LoginMultiAccountGroup.Any())
            {
                return true;
            }

            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                 {
                     try
                     {
                         var window = new AccountLoginWindow();
                         window.LoginInfoANS = ans;
                         // Since && binds tighter than ||, this reads as (SKIP4 client and
                         // IsAutoLoginAcctId is 'Y') or a WEB_STOCK client. Those cases log the
                         // account in without showing the dialog; all others show it modally.
                         if (ans.ClientType == (short)QryClientTypeEnumType.SKIP4 && LogonSetting != null && LogonSetting.IsAutoLoginAcctId == 'Y' || ans.ClientType == (short)QryClientTypeEnumType.WEB_STOCK)
                         {
                             window.LoadData(false);
                             try
                             {
                                 window.AccountLogin((short)ans.ClientType);
                             }
                             catch (Exception ex)
                             {
                                 // A failed silent account logon only shows the message; the
                                 // result still comes from IsContinue below.
                                 MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                             }
                         }
                         else
                         {
                             window.LoadData();
                             window.ShowDialog(this);
                         }
                         result = window.IsContinue;
                     }
                     catch (Exception ex)
                     {
                         result = false;
                         LogHelper.LogErrMsg("资金帐号验证失败{0}", ex);
                     }
                 }));
            return result;
        }

        private Tuple<bool,LoginUser> AccountFirstLogin(LoginUser loginUser)
        {
            // Shows the password change window for this user on the dispatcher thread, copies the
            // new password into loginUser, and returns it with the window's IsContinue. If an
            // exception is thrown first, the result is false.
            bool result = false;
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    try
                    {
                        var window = new ModifyLoginPasswordWindow();
                        window.LoginID = loginUser.UserName;
                        window.ShowDialog(this);
                        result = window.IsContinue;
                        loginUser.Password = window.LoginNewPwd;
                    }
                    catch (Exception ex)
                    {
                        result = false;
                        LogHelper.LogErrMsg("密码修改失败{0}", ex);
                    }
                }));
            return new Tuple<bool,LoginUser>(result,loginUser);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            var pos = e.GetPosition(this);
            // Starts a window drag only when the press lies inside the window's rendered width and
            // height.
            if (pos.X < ActualWidth && pos.Y < ActualHeight)
            {
                DragMove();
            }
        }

        private void StartLogin()
        {
            // Plays the sign-in storyboard and hides the message panel, then checks inputs in
            // order: empty name, empty password, password shorter than 6 characters, empty check
            // code, wrong check code. The first failure sets its message, shows the panel and
            // returns.
            var border = child.Content as FrameworkElement;

            if (border != null)
            {
                var brush = border.TryFindResource("signBorderStory") as Storyboard;
                if (brush != null)
                {
                    brush.Begin();
                }
            }

            SignPanelVisibility = Visibility.Hidden;
            var userName = UserName;
            if (string.IsNullOrWhiteSpace(userName))
            {
                LoginInfo = "账户名为空";
                SetPanelVisible();
                return;
            }

            if (string.IsNullOrWhiteSpace(pbPwd.Password))
            {
                LoginInfo = "密码为空";
                SetPanelVisible();
                return;
            }

            if (pbPwd.Password.Length < 6)
            {
                MessageBox.Show("密码不能小于6位！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                SetPanelVisible();
                pbPwd.Focus();
                return;
            }

            if (IsNeedValidateCode && string.IsNullOrWhiteSpace(validateCode.Text))
            {
                // When auto logon is both allowed and enabled, a missing or wrong check code does
                // not stop the attempt, so an unattended logon can go on.
                if (!IsAllowAutoLogin || !isAutoLogin)
                {
                    LoginInfo = "验证码为空";
                    errorimage.Visibility = Visibility.Visible;
                    rightimage.Visibility = Visibility.Collapsed;
                    SetPanelVisible();
                    return;
                }
            }

            // The comparison ignores case, so "ab3d" matches the code "AB3D".
            if (IsNeedValidateCode && string.Compare(validateCode.Text, checkCode.IndentifyingCode, true) != 0)
            {
                if (!IsAllowAutoLogin || !isAutoLogin)
                {
                    LoginInfo = "验证码错误";
                    LogHelper.LogMsg(string.Format("验证码为:{0},输入的验证码为:{1}", checkCode.IndentifyingCode, validateCode.Text));
                    SetPanelVisible();
                    return;
                }

            }

            // Always true here, so the proxy keeps trying when the server cannot be reached.
            bool isContinueTry = true;      // 连不上服务器是否继续尝试？暂时默认尝试
            // The save-password choice is passed to the proxy as its save-account flag.
            bool isSaveAccountFlag = IsSavePassword;
            bool isAutoLoginFlag = IsAutoLogin;
            _IsLogining = true;
            LoginInfo = "正在 连接中...";
            // For a typed password, meaning the box does not hold the marker and its AES-encrypted
            // form decrypts to non-blank text, the encrypted form replaces password. When the box
            // holds the marker, the stored password loaded by the name callbacks is sent
            // unchanged.
            if (!oldPassword.Equals(pbPwd.Password) && !string.IsNullOrWhiteSpace(EncryptManager.GetEncryptUtil((EncryptAlgorithms.AES)).Decrypt(pbPwd.EncryptPassword)))
            {
                password = pbPwd.EncryptPassword;
            }
            try
            {
                // Hit testing is switched off while ConnectionCenter.Initialize runs, so clicks on
                // the window are ignored until it returns.
                IsHitTestVisible = false;
                ConnectionCenter.Initialize();
                IsHitTestVisible = true;
                // Only starts the process; the outcome comes back through LogonStateChange.
                _LogonProxy.StartLoginProcess(userName, password, isContinueTry, isSaveAccountFlag, isAutoLoginFlag);
            }
            catch (Exception ex)
            {
                // On an exception, re-enables input and clears the logon flag so LoginCommand
                // works again.
                IsHitTestVisible = true;
                _IsLogining = false;
                LoginInfo = ex.Message;
                SetPanelVisible();
            }
            // The check code box is cleared after every attempt that passes input checks, whether
            // the start succeeded or threw.
            validateCode.Text = "";
        }

        private void SetPanelVisible()
        {
            // A new check code is drawn every time a message is shown, so an old code cannot be
            // reused after a failure.
            checkCode.RefreshCode();
            rightimage.Visibility = Visibility.Collapsed;
            var border = child.Content as FrameworkElement;

            if (border != null)
            {

                var brush = border.TryFindResource("showSignBorderStory") as Storyboard;

                if (brush != null)
                {
                    brush.Begin();
                }

            }
            SignPanelVisibility = Visibility.Visible;
        }

        private void LogonProxy_StateChangeHandler(object sender, LogonStateEventArgs eventArgs)
        {
            // Proxy events are marshalled onto the dispatcher thread before any UI state is
            // touched. A non-blank message always replaces LoginInfo.
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
             {
                 if (!string.IsNullOrWhiteSpace(eventArgs.Message))
                 {
                     LoginInfo = eventArgs.Message;
                 }

                 switch (eventArgs.State)
                 {
                     case LogonState.Abort:
                         // Abort resets the form and checks again whether a check code is needed,
                         // since the stored failure count may have changed.
                         SetPanelVisible();
                         _IsLogining = false;
                         SetValidateVisible();
                         cmbUsername.Focus();
                         break;
                     case LogonState.Finally:
                         // Finally opens the main window only while a logon is still in progress;
                         // CancelLoginCommand clears the flag first, so a cancelled logon does not
                         // open it.
                         if (_IsLogining)
                         {
                             ShowMainWindow();
                         }
                         break;
                 }
             }));
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Detaches all callbacks and the state event before disposing the proxy, so it no
            // longer calls into a closed window.
            if (_LogonProxy != null)
            {
                _LogonProxy.SaveLoginUser = null;
                _LogonProxy.AccountLogin = null;
                _LogonProxy.AccountFirstLogin = null;
                _LogonProxy.LogonStateChange -= LogonProxy_StateChangeHandler;
                _LogonProxy.Dispose();
                _LogonProxy = null;
            }
            if (child != null)
            {
                child.Dispose();
            }
        }




        private void ShowMainWindow()
        {

            // Lets pending background work run first, then marks the main window as loading so
            // cancel is ignored from here on.
            WPFApplication.DoEvents(DispatcherPriority.Background);
            _IsLogining = false;
            _IsMainWindowLoading = true;
            var storyboard = TryFindResource("closeWindowStory") as Storyboard;
            // Requires closeWindowStory in the window resources. When it completes, the handler
            // builds MainWindow, restores the saved placement and closes this window in every
            // case; on error MainWindow falls back to this window.
            storyboard.Completed += (sender, args) =>
                {
                    LoginInfo = string.Format("正在 加载主窗体...");

                    using (var processTime = new ProcessTime("加载主窗体"))
                    {
                        try
                        {
                            var win = new MainWindow();
                            Application.Current.MainWindow = win;

                            MianWindowLocation mianWindowLocation;
                            Common common;
                            ConfigTool.GetNodeInUserConfig(out common);
                            mianWindowLocation = common.MianWindowLocation;
                            if (mianWindowLocation != null)
                            {
                                // Saved bounds are used only when the saved top-left point lies on
                                // a current screen.
                                if (GetCurrentMainScreen(mianWindowLocation.Left, mianWindowLocation.Top) >= 0)
                                {
                                    Application.Current.MainWindow.WindowStartupLocation = WindowStartupLocation.Manual;
                                    Application.Current.MainWindow.WindowState = WindowState.Normal;
                                    win.Top = mianWindowLocation.Top;
                                    win.Left = mianWindowLocation.Left;
                                    win.Width = mianWindowLocation.Width;
                                    win.Height = mianWindowLocation.Height;
                                }
                            }
                            win.Show();
                            // The normal bounds are set before Show and maximizing is done after
                            // it, so the saved bounds become the normal size.
                            if (mianWindowLocation != null)
                            {
                                if (mianWindowLocation.WindowState == "Maximized")
                                {
                                    win.WindowState = WindowState.Maximized;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogErrMsg(ex, "加载主窗体出错");
                            MessageBox.Show("加载主窗体出错", "错误", MessageBoxButton.OK, MessageBoxImage.Error);
                            Application.Current.MainWindow = this;
                        }
                    }
                    Close();
                };
            storyboard.Begin();
        }

        /// <summary>
        ///当前窗体 未最大化时下标
        /// </summary>
        /// <returns></returns>
        public static int GetCurrentMainScreen(int x, int y)
        {
            //不知道屏幕方向是垂直还是水平，只知道坐标；
            int index = -1;
            // Returns the index of the first screen whose bounds strictly contain the point, or
            // -1. For screens at X 0-1920 and 1920-3840, x = 2000, y = 100 gives 1, while x = 1920
            // matches neither screen. A negative y passes the lower test, but y = 0 on a screen
            // starting at Y 0 does not.
            if (Screen.AllScreens.Count() > 0)
            {
                for (int i = 0; i < Screen.AllScreens.Count(); i++)
                {
                    if (x > Screen.AllScreens[i].Bounds.X && x < (Screen.AllScreens[i].Bounds.X + Screen.AllScreens[i].Bounds.Width))
                    {
                        if ((y < 0 || y > Screen.AllScreens[i].Bounds.Y) && y < (Screen.AllScreens[i].Bounds.Y + Screen.AllScreens[i].Bounds.Height))
                        {
                            index = i;
                            break;
                        }
                    }
                }
            }
            return index;
        }
        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            // Sets the CloseWelcomeFlag data on the app domain after the first render. In speed-up
            // mode the process is then killed once the dispatcher is idle.
            AppDomain.CurrentDomain.SetData("CloseWelcomeFlag", true);
            if (Program.IsSpeedUp())
            {
                CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        Process.GetCurrentProcess().Kill();
                    }), DispatcherPriority.ApplicationIdle);

                return;
            }
            Activate();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            var source = PresentationSource.FromVisual(this) as HwndSource;
            if (source != null)
            {
                // Uses software rendering in a remote desktop session and the default rendering
                // mode otherwise.
                source.CompositionTarget.RenderMode = ViewHelper.IsRemoteDesktopSession() ? RenderMode.SoftwareOnly : RenderMode.Default;
            }
            // Copies the theme dictionary's keys and merged dictionaries into this window's
            // resources. If the theme is missing, the method returns before the speed-up sizing
            // below.
            var style = ThemeManager.FindResourceDictionaryByKey("Cubic.LogonWindow_Default");
            if (style == null)
            {
                return;
            }

            foreach (object key in style.Keys)
            {
                Resources.Add(key, style[key]);

            }
            foreach (ResourceDictionary dic in style.MergedDictionaries)
            {
                Resources.MergedDictionaries.Add(dic);
            }
            if (Program.IsSpeedUp())
            {
                ShowInTaskbar = false;
                // In speed-up mode the window is zero-sized, placed off-screen and left out of the
                // taskbar.
                MinWidth = MinHeight = Width = Height = 0;
                Left = Top = -100;
            }
        }

        private void cmbUsername_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the name box selects the password text, and marking the key handled stops
            // the combo box from acting on it.
            if (e.Key == Key.Return)
            {
                pbPwd.SelectAll();
                e.Handled = true;
            }
        }

        private void validateCode_KeyUp(object sender, KeyEventArgs e)
        {
            // Shows a mark as the check code is typed, ignoring case. With the code "AB3D": "AB"
            // hides both marks, "ab3d" shows the right mark, "AB3X" shows the error mark, and five
            // characters show the error mark.
            if (validateCode.Text.Length < checkCode.IndentifyingCode.Length)
            {
                errorimage.Visibility = Visibility.Collapsed;
                rightimage.Visibility = Visibility.Collapsed;
            }
            else if (validateCode.Text.Length == checkCode.IndentifyingCode.Length && string.Compare(validateCode.Text, checkCode.IndentifyingCode, true) != 0)
            {
                errorimage.Visibility = Visibility.Visible;
                rightimage.Visibility = Visibility.Collapsed;
            }
            else if (validateCode.Text.Length == checkCode.IndentifyingCode.Length && string.Compare(validateCode.Text, checkCode.IndentifyingCode, true) == 0)
            {
                errorimage.Visibility = Visibility.Collapsed;
                rightimage.Visibility = Visibility.Visible;
            }
            else if (validateCode.Text.Length > checkCode.IndentifyingCode.Length)
            {
                errorimage.Visibility = Visibility.Visible;
                rightimage.Visibility = Visibility.Collapsed;
            }
        }

        public ICommand MinWindowCommand
        {
            get
            {
                // Each getter returns a new ControlCommand instance.
                return new ControlCommand(cc =>
                {
                    WindowState = WindowState.Minimized;
                });
            }
        }
        public ICommand CloseWindowCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    // Aborts any logon in progress before closing the window.
                    _LogonProxy.Abort();
                    Close();
                });
            }
        }
        public ICommand LoginCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    // Ignored while a logon is in progress, so repeated clicks do not start a
                    // second attempt.
                    if (!_IsLogining)
                    {
                        StartLogin();
                    }

                });
            }
        }

        public ICommand ResetPasswordCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    var editWindow = new ResetLoginPasswordWindow();
                    editWindow.AccountName = UserName;
                    editWindow.ShowDialog(this);
                    if (editWindow.IsContinue)
                    {
                        // The reset password goes into the password field. StartLogin replaces it
                        // whenever the box holds a valid typed password, and sends it when the box
                        // holds the marker.
                        password = editWindow.LoginPwd;
                    }
                });
            }
        }

        public ICommand CertificateCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    var window = new RequestCertificateWindow();
                    window.LoginId = UserName;
                    // Sends an empty string for a blank box, the stored password when the box
                    // holds the marker, and otherwise the AES-encrypted typed text.
                    window.Password = string.IsNullOrWhiteSpace(pbPwd.Password) ? "" : pbPwd.Password.Equals(oldPassword) ? password : EncryptManager.GetEncryptUtil(EncryptAlgorithms.AES).Encrypt(pbPwd.Password);
                    window.ShowDialog(this);

                });
            }
        }

        public ICommand FirstLogonCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    var window = new FirstLogonWindow();
                    // The logon window is hidden while the first-logon dialog is open. On success,
                    // setting UserName runs its callback, and the box is then cleared for a fresh
                    // password.
                    Visibility = Visibility.Collapsed;
                    window.ShowDialog(this);
                    Visibility = Visibility.Visible;
                    if (window.IsSuccess)
                    {
                        UserName = window.LoginID;
                        pbPwd.Password = "";
                        pbPwd.Focus();
                    }
                });
            }
        }
        public ICommand CancelLoginCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    // Once the main window is loading, cancel does nothing.
                    if (_IsMainWindowLoading)
                    { return; }

                    if (_IsLogining)
                    {
                        // Clears the flag before Abort, so a Finally event that follows does not
                        // open the main window. With no logon running, cancel closes the window.
                        _IsLogining = false;
                        _LogonProxy.Abort();
                    }
                    else
                    {
                        Close();
                    }
                });
            }
        }

        public ICommand CommunicationSettingCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    // Opens the communication settings as a modal dialog owned by this window.
                    var w = new CommunicationSetting()
                    {
                        Owner = this
                    };
                    w.ShowDialog();
                });
            }
        }
    }
}
