/*
 * A floating, single-instance window owned by the main window that lists the accounts
 * AccountCenter reports as logged in. On Loaded it places itself near the main window's top-right
 * corner, subscribes to AccountCenter's status-change and RTS events, creates an
 * AutoUpdatePositionLocalInfo and fills DataSource. Unloaded and Dispose undo the subscriptions
 * and dispose that updater. Event handlers hop to the UI thread with Dispatcher.Invoke before
 * touching DataSource. The window has a one-row collapsed height that the drop-down image toggles,
 * and CloseForm clears the singleton so the next GetInstance call builds a fresh window.
 */
using System;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Cubic.Account;
using QUABETRO;
using Cubic.Account.Position;
using System.Collections.ObjectModel;
using Cubic.Wizard;
using System.Windows.Threading;
using Cubic.Wizard;
using Protocol;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;

namespace Cubic.CommonComponents
{
    /// <summary>
    /// FloatAccountPanel.xaml 的交互逻辑
    /// </summary>
    public partial class FloatAccountPanel : Window
    {
        /// <summary>
        /// A static lock object that guards creation of the single instance in GetInstance.
        /// </summary>
        private static object _lock = new object();

        public FloatAccountPanel()
        {
            this.InitializeComponent();
            // DataSource is created here, so it is non-null by the time Loaded runs. The handlers'
            // null checks only matter if a binding replaces it.
            this.DataSource = new ObservableCollection<AccountInfo>();
            this.Loaded += new RoutedEventHandler(FloatAccountPanel_Loaded);
            this.Unloaded += new RoutedEventHandler(FloatAccountPanel_Unloaded);
            // WindowManager.MainWindow must already exist, because it becomes the owner here and
            // Loaded later reads its position and width.
            this.Owner = WindowManager.MainWindow;
        }
        #region 单例

        private static FloatAccountPanel instance;

        /// <summary>
        /// 获取唯一实例
        /// </summary>
        public static FloatAccountPanel GetInstance()
        {
            // The outer check skips the lock once the window exists. The inner check stops two
            // threads that both saw null from each building a window. The same window is returned
            // until CloseForm sets instance back to null.
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                    {
                        instance = new FloatAccountPanel();
                    }
                }
            }
            
            return instance;
        }

        /// <summary>
        /// Mirrors the Unloaded handler. The IsDisposed check keeps the position updater from being
        /// disposed a second time when both this and Unloaded run.
        /// </summary>
        public void Dispose()
        {
            AccountCenter.Instance.AccountStatusChangedEvent -= Instance_AccountStatusChangedEvent;
            AccountCenter.Instance.AccountRTSEvent -= Instance_AccountRTSEvent;
            if (this.myAutoUpdatePositionLocalInfo != null && !this.myAutoUpdatePositionLocalInfo.IsDisposed)
            {
                this.myAutoUpdatePositionLocalInfo.Dispose();
            }
        }
        #endregion

        void FloatAccountPanel_Unloaded(object sender, RoutedEventArgs e)
        {
            AccountCenter.Instance.AccountStatusChangedEvent -= Instance_AccountStatusChangedEvent;
            AccountCenter.Instance.AccountRTSEvent -= Instance_AccountRTSEvent;
            if (this.myAutoUpdatePositionLocalInfo != null && !this.myAutoUpdatePositionLocalInfo.IsDisposed)
            {
                this.myAutoUpdatePositionLocalInfo.Dispose();
            }
        }

        void FloatAccountPanel_Loaded(object sender, RoutedEventArgs e)
        {
            double leftN = WindowManager.MainWindow.Left;
            double topN = WindowManager.MainWindow.Top;
            double realWidth=WindowManager.MainWindow.ActualWidth;

            // Places the panel 195 units in from the main window's right edge. For example, Left
            // 100, ActualWidth 1400 and Width 860 give 100 + 1400 - 860 - 195 = 445. The Width
            // used is the value before SetAccountInfos resizes the window below.
            this.Left = leftN + realWidth - this.Width - 195;
            this.Top = topN + 50;
            AccountCenter.Instance.AccountStatusChangedEvent += Instance_AccountStatusChangedEvent;
            AccountCenter.Instance.AccountRTSEvent += Instance_AccountRTSEvent;
            // A new updater is created on each Loaded and disposed on Unloaded or Dispose.
            this.myAutoUpdatePositionLocalInfo = new AutoUpdatePositionLocalInfo();
            SetAccountInfos();
        }

        void Instance_AccountRTSEvent(object sender, AccountRTSEventArgs e)
        {
            // Only the account-exception message code is handled; every other RTS message is
            // ignored. The as-cast returns null if the payload is not an
            // RTSAccountExceptionInfoANS, and that case is dropped.
            if (e.Message.Code == (uint)QUABETRO.MessageCode.MSGID_UI_RTS_ACCOUNT_EXCEPTION_INFO)
            {
                RTSAccountExceptionInfoANS msg = e.Message as RTSAccountExceptionInfoANS;
                if (msg == null)
                {
                    return;
                }
                // Invoke blocks the raising thread until the UI thread has flagged the matching
                // account, found by InternalAcctId. This code only ever sets HasUnValid and never
                // clears it.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (this.DataSource != null)
                    {
                        AccountInfo model = this.DataSource.FirstOrDefault(x => x.InternalAcctId == msg.InternalAcctId);
                        if (model != null)
                        {
                            model.HasUnValid = true;
                        }
                    }
                }));
            }
        }

        void Instance_AccountStatusChangedEvent(object sender, AccountStatusChangedArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (this.DataSource != null)
                {
                    // Only a status change to a logged-in account triggers a refresh. Because
                    // SetAccountInfos only ever adds, an account that later logs out stays in
                    // DataSource.
                    if (e.NewAccount.IsLoginCheck)//登录状态
                    {
                        if (this.DataSource != null)
                        {
                            SetAccountInfos();
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// Collapses the window when AccountInfos is non-null and no account in it is logged in.
        /// Otherwise it shows the window and appends each logged-in account not already present,
        /// keyed by InternalAcctId, so repeated calls add no duplicates. It then resets the view to
        /// the collapsed one-row state. If AccountInfos is null, the window is shown but nothing is
        /// added or resized.
        /// </summary>
        private void SetAccountInfos()
        {
            if (AccountCenter.Instance.AccountInfos != null)
            {
                if (!AccountCenter.Instance.AccountInfos.Any(x => x.IsLoginCheck))//没有登录的账户
                {
                    this.Visibility = Visibility.Collapsed;
                    return;
                }
            }
            this.Visibility = Visibility.Visible;
            if (DataSource != null && AccountCenter.Instance.AccountInfos != null)
            {
                foreach (AccountInfo account in AccountCenter.Instance.AccountInfos)
                {
                    if (account.IsLoginCheck)
                    {
                        if (!DataSource.Any(x => x.InternalAcctId == account.InternalAcctId))
                        {
                            DataSource.Add(account);
                        }
                    }
                }
                // 33 is the single-row height, the same value ImageDropDown_MouseUp restores when
                // collapsing.
                this.Height = 33;
                
                // The window is widened to 960 when any listed account has AcctAttribute 'O', and
                // is 860 otherwise.
                if (DataSource.Any(x => x.AcctAttribute == 'O'))
                {
                    this.Width = 960;
                }
                else
                {
                    this.Width = 860; 
                }
                // The visibility flags are stored as the enum names in string form, so XAML
                // bindings compare against "Visible" and "Collapsed".
                this.ImageDropDownVisible = System.Windows.Visibility.Visible.ToString();
                this.ImageDropUpVisible = System.Windows.Visibility.Collapsed.ToString();
            }
        }
        public static readonly DependencyProperty ImageDropUpVisibleProperty = DependencyProperty.Register("ImageDropUpVisible", typeof(string), typeof(FloatAccountPanel), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        public string ImageDropUpVisible
        {
            get { return (string)this.GetValue(ImageDropUpVisibleProperty); }
            set { this.SetValue(ImageDropUpVisibleProperty, value); }
        }
        
        public static readonly DependencyProperty ImageDropDownVisibleProperty = DependencyProperty.Register("ImageDropDownVisible", typeof(string), typeof(FloatAccountPanel), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        public string ImageDropDownVisible
        {
            get { return (string)this.GetValue(ImageDropDownVisibleProperty); }
            set { this.SetValue(ImageDropDownVisibleProperty, value); }
        }
        /// <summary>
        /// The static instance is cleared first, so a GetInstance call made afterwards creates a
        /// new window. Close is queued with BeginInvoke, so it runs after the current mouse or
        /// command handler has returned.
        /// </summary>
        private void CloseForm()
        {
            instance = null;
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.Close();
            }));
        }
        private void ImageClose_MouseUp(object sender, MouseButtonEventArgs e)
        {
            CloseForm();
        }

        //Drop状态 1 展开 0 隐藏
        private int dropDownFlag = 0;
        /// <summary>
        /// Toggles between collapsed and expanded. Expanding sets the height to 10 + 23 per
        /// account, so 4 accounts give 102, and uses 33 when the list is empty. Collapsing always
        /// returns to 33. The two image flags are swapped so exactly one of the up and down images
        /// is visible.
        /// </summary>
        private void ImageDropDown_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (dropDownFlag == 0)
            {
                dropDownFlag = 1;
                ImageDropUpVisible = System.Windows.Visibility.Visible.ToString();
                ImageDropDownVisible = System.Windows.Visibility.Collapsed.ToString();
                if (DataSource.Count > 0)
                {
                    this.Height = 10 + 23 * DataSource.Count;
                }
                else
                {
                    this.Height = 33;
                }
                
            }
            else
            {
                ImageDropDownVisible = System.Windows.Visibility.Visible.ToString();
                ImageDropUpVisible = System.Windows.Visibility.Collapsed.ToString();
                this.Height = 33;
                dropDownFlag = 0;
            }
            
        }
        #region Command

        public IControlCommand CloseCommand
        {
            get
            {
                // A new ControlCommand is built on every read; running it closes the panel through
                // CloseForm.
                return new ControlCommand(cc =>
                {
                    this.CloseForm();
                });
            }
        }

        #endregion

        #region Public Property

        /// <summary>
        /// 选中的账户
        /// </summary>
        public static readonly DependencyProperty SAccountInfoProperty = DependencyProperty.Register("SAccountInfo", typeof(AccountInfo), typeof(FloatAccountPanel), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        public AccountInfo SAccountInfo
        {
            get { return (AccountInfo)this.GetValue(SAccountInfoProperty); }
            set { this.SetValue(SAccountInfoProperty, value); }
        }

        /// <summary>
        /// 选中的合策券账户
        /// </summary>
        public static readonly DependencyProperty FAccountInfoProperty = DependencyProperty.Register("FAccountInfo", typeof(AccountInfo), typeof(FloatAccountPanel), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        public AccountInfo FAccountInfo
        {
            get { return (AccountInfo)this.GetValue(FAccountInfoProperty); }
            set { this.SetValue(FAccountInfoProperty, value); }
        }

        /// <summary>
        /// 数据源
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(ObservableCollection<AccountInfo>), typeof(FloatAccountPanel), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
        public ObservableCollection<AccountInfo> DataSource
        {
            get { return (ObservableCollection<AccountInfo>)this.GetValue(DataSourceProperty); }
            set { this.SetValue(DataSourceProperty, value); }
        }


        public System.Windows.Input.ICommand AccountErrorInfoCommand
        {
            get
            {
                // A null parameter does nothing. Otherwise the parameter's ToString text is passed
                // to a window created by assembly and type name, which is shown modally and blocks
                // until it closes. If the creator returns null, nothing is shown.
                return new ControlCommand<object>((cc, args) =>
                {
                    if (args == null)
                    {
                        return;
                    }
                    string param = args.ToString();
                    var window = WindowManager.WindowCreator.CreateWindow("Cubic.CommonComponents.dll", "Cubic.CommonComponents.SyncAccountMessage");
                    if (window != null)
                    {
                        window.Parameters = param;
                        window.Caption = "资金同步";
                        window.ShowDialog();
                    }
                    window = null;
                });
            }
        }

        private AutoUpdatePositionLocalInfo myAutoUpdatePositionLocalInfo;
        #endregion

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // DragMove throws InvalidOperationException when the left button is not down. The
                // catch swallows any exception, so a failed drag simply leaves the window where it
                // is.
                if (e.LeftButton == MouseButtonState.Pressed)
                    this.DragMove();
            }
            catch (Exception ex)
            {
            }
        }
    }


}
