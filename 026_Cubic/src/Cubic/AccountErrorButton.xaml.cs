/*
 * Keeps a warning control in step with how many accounts in AccountCenter have failed their login
 * check, and opens the account-management window on demand. Construction and every
 * AccountStatusChangedEvent call UpdataStatus, which writes UnValidCount and then HasUnValid.
 * HasUnValid also depends on isHintUnvalid, which the opened window can switch by setting its
 * Parameters to "0" or "1". MyWindow holds the single open window, and the Disposed handler, the
 * ShowMessage command and OnDispose all detach its two handlers before clearing it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cubic.Wizard;
using Cubic.GlobalInfo;
using Cubic.Account;
using QuadeRia.Common.Helpers;
using Cubic.GlobalData;
using QuadeRia.Common;

namespace Cubic
{
    /// <summary>
    /// 账号错误警告按键
    /// </summary>
    public class AccountErrorButton : ControlBase
    {
        /// <summary>
        /// Window opened by ShowMessage, kept so a later click brings it forward instead of opening
        /// a second one; null when no window is open.
        /// </summary>
        private WindowBase MyWindow;

        #region 依赖属性
        /// <summary>
        /// 清算账号未通过验证数目依赖属性
        /// </summary>
        public static readonly DependencyProperty UnValidCountProperty =
            DependencyProperty.Register("UnValidCount", typeof(int), typeof(AccountErrorButton),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
             FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        ///  清算账号未通过验证数目
        /// </summary>
        public int UnValidCount
        {
            get { return (int)GetValue(UnValidCountProperty); }
            set { SetValue(UnValidCountProperty, value); }
        }

        /// <summary>
        /// 清算账号是否存在未通过依赖属性
        /// </summary>
        public static readonly DependencyProperty HasUnValidProperty =
            DependencyProperty.Register("HasUnValid", typeof(bool), typeof(AccountErrorButton),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 清算账号是否存在未通过
        /// </summary>
        public bool HasUnValid
        {
            get { return (bool)GetValue(HasUnValidProperty); }
            set { SetValue(HasUnValidProperty, value); }
        }
        public event PropertyChangedHandler HasUnValidChanged;

        #endregion

        #region 命令
        /// <summary>
        /// 警告消息显示
        /// </summary>
        public IControlCommand ShowMessage
        {
            get
            {
                // A new command object is built on each get, but all of them share the MyWindow
                // field, so any instance reuses the same window.
                return new ControlCommand((cc) =>
                {
                    if (MyWindow != null && !MyWindow.IsDisposed)
                    {
                        MyWindow.ActiveWindow();
                        return;
                    }
                    else if (MyWindow != null && MyWindow.IsDisposed)
                    {
                        MyWindow.Disposed -= MyWindow_Disposed;
                        MyWindow.ParametersChanged -= MyWindow_ParametersChanged;
                        MyWindow = null;
                    }

                    //根据是不是机构版权限 显示机构版资金账号管理窗口
                    GlobalData.Menu menuItem = null;
                    // Institution clients get the PB account-manager menu entry and all others the
                    // regular one; if the menu has no matching entry, nothing opens.
                    if (GlobalContext.UserContext.ClientType == (int)ClientType.InstitutionType)
                        menuItem = GlobalData.Menu.Items.Where(x => x.Name == MenuDllRelation.Relation.ShowPBAcctManager).FirstOrDefault();
                    else
                        menuItem = GlobalData.Menu.Items.Where(x => x.Name == MenuDllRelation.Relation.ShowAcctManager).FirstOrDefault();
                    if (menuItem != null )
                    {
                        WindowBase myWindow = WindowManager.WindowCreator.CreateWindow(menuItem.Binary, menuItem.Class);
                        if (myWindow != null)
                        {
                            MyWindow = myWindow;
                            // The key is set to ShowAcctManager whichever menu entry supplied the
                            // window.
                            MyWindow.WindowKey = MenuDllRelation.Relation.ShowAcctManager;
                            MyWindow.Caption = "资金账号管理";
                            // Passes the hint state to the window: "0" while warnings are shown
                            // and "1" while they are suppressed. The window reports changes back
                            // through ParametersChanged.
                            MyWindow.Parameters = isHintUnvalid ? "0" : "1";
                            MyWindow.Disposed += MyWindow_Disposed;
                            MyWindow.ParametersChanged += MyWindow_ParametersChanged;
                            MyWindow.ShowMDI(WindowManager.MDIClient, null);
                               
                        }
                    }
                });
            }
        }

        void MyWindow_Disposed(object sender, RoutedEventArgs e)
        {
            WindowBase win = sender as WindowBase;
            // Acts only when the sender is the current window, so a late event from an older
            // window cannot clear a newer one.
            if (win != null && win == this.MyWindow)
            {
                this.MyWindow.Disposed -= MyWindow_Disposed;
                MyWindow.ParametersChanged -= MyWindow_ParametersChanged;
                this.MyWindow = null;
            }
        }

        void MyWindow_ParametersChanged()
        {
            // Values other than "0" and "1" are ignored. For example, "0" sets isHintUnvalid to
            // true, so with 2 unchecked accounts HasUnValid becomes true; "1" makes HasUnValid
            // false whatever the count.
            if (MyWindow.Parameters == "1" || MyWindow.Parameters == "0")
            {
                isHintUnvalid = MyWindow.Parameters != "1";
                UpdataStatus();
            }
        }

        #endregion

        /// <summary>
        /// Starts as true so the constructor's first UpdataStatus shows the warning if any account
        /// failed. It is set to false right after, so later status changes leave HasUnValid false
        /// until the window sends "0".
        /// </summary>
        private bool isHintUnvalid = true;
               
        /// <summary>
        /// 构造函数
        /// </summary>
        public AccountErrorButton()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri(@"MainWindow\AccountErrorButton.xaml", UriKind.Relative));

            // In the designer or off the main thread the constructor returns before subscribing,
            // so the control gets no updates and keeps its default count and flag.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
                return;
          
            AccountCenter.Instance.AccountStatusChangedEvent += new EventHandler<AccountStatusChangedArgs>(Instance_AccountStatusChangedEvent);

            UpdataStatus();
            isHintUnvalid = false;
        }

        void Instance_AccountStatusChangedEvent(object sender, AccountStatusChangedArgs e)
        {
            
           UpdataStatus();
        }

        void UpdataStatus()
        {
            // Counts accounts whose IsLoginCheck is false; for example, 3 accounts with one false
            // give 1.
            UnValidCount = AccountCenter.Instance.AccountInfos.Where(x => x.IsLoginCheck == false).Count();
            HasUnValid = UnValidCount > 0 && isHintUnvalid;
        }

        public override void OnDispose()
        {
            base.OnDispose();
            // Detaches from the window and from the AccountCenter singleton so neither calls into
            // the disposed control.
            if (MyWindow != null)
            {
                this.MyWindow.Disposed -= MyWindow_Disposed;
                MyWindow.ParametersChanged -= MyWindow_ParametersChanged;
                this.MyWindow = null;
            }
            AccountCenter.Instance.AccountStatusChangedEvent -= Instance_AccountStatusChangedEvent;
           
        }
    }
}
