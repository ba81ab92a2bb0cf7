/*
 * Lists the multi-account entries held by AccountCenter, lets the user rename an entry, attach it
 * to a funding account, reorder it, delete it or sync it with the server, and opens sign-up pages
 * in a browser window. GetAcctInfos copies every AccountCenter entry, in SequenceNo order, into
 * the bound AccountInfos grid list. It also builds MyAttachAccts, the attach-account choices,
 * which start with a blank entry. Each change first sends a SETMultiAccountREQ through
 * RequestCenter and only then updates the local lists or AccountCenter, so a request that throws
 * leaves them as they were. OperationMode gates these actions: Editing sets Update, and OnSure or
 * OnCancel finish the edit by setting Delete, which the other handlers treat as idle.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BLToolkit.Data.Linq;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using Cubic.Account;
using Cubic.CommonComponents;
using Cubic.GlobalInfo;
using Cubic.Wizard;
using Cubic.Connection;
using QuadeRia.Common.Database;
using Cubic.Config;
using Cubic.Config.Parameter;
using QuadeRia.Common.Utils;

namespace Cubic.AccountManage
{
    /// <summary>
    /// SetPBAccount.xaml 的交互逻辑
    /// </summary>
    public partial class SetPBAccount : Cubic.Wizard.WindowBase
    {
        /// <summary>
        /// Address that SignNewAcct opens in a modal browser window. While it is null or empty, the
        /// sign-new-account command does nothing.
        /// </summary>
        private string fowardUrl;
        /// <summary>
        /// Filled through the out parameter of ConfigTool.GetNodeInGloabalParaConfig when the
        /// window is built.
        /// </summary>
        private ThirdSystemSetting config = null;
        /// <summary>
        /// Name the edited row had when Editing started. OnCancel writes it back to EditItem so
        /// that a cancelled rename leaves the row as it was.
        /// </summary>
        private string oldAcctName;
        public SetPBAccount()
        {
            // Must run first so that AcctDataGrid exists before CanMoveUP and CanMoveDown read its
            // SelectedIndex.
            this.InitializeComponent();
            try
            {
                //初始化账号属性列表
                this.AcctAttributes = StaticInfo.AcctAttribute;
                // Every step in this try block shares one catch. If an earlier step throws, the
                // later ones are skipped: the move commands stay null and the status event is
                // never subscribed, although the window still opens.
                ConfigTool.GetNodeInGloabalParaConfig(out this.config);
                //将配置文件中的账号集合复制
                this.GetAcctInfos();
                // The commands are created after GetAcctInfos because their can-execute checks
                // read AccountInfos.Count, which would be null before that.
                this.MoveUpCommand = new DelegateCommand(this.MoveUP, this.CanMoveUP);
                this.MoveDownCommand = new DelegateCommand(this.MoveDown, this.CanMoveDown);
                // AccountCenter is a shared instance, so this subscription keeps the window
                // reachable until OnDispose removes it.
                AccountCenter.Instance.AccountStatusChangedEvent += Instance_AccountStatusChangedEvent;
            }
            catch (Exception ex)
            {
                // The error is shown to the user and not rethrown, so construction completes with
                // whatever state was set before the failure.
                MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// 窗体首次激活之后调用
        /// </summary>
        protected override void OnFirstActived()
        {
            // Only forwards to the base class. No extra work is done on first activation.
            base.OnFirstActived();
        }

        /// <summary>
        /// Any account status change reloads both lists. This replaces AccountInfos and
        /// MyAttachAccts and resets the attach selection to the blank entry.
        /// </summary>
        private void Instance_AccountStatusChangedEvent(object sender, AccountStatusChangedArgs e)
        {
            GetAcctInfos();
        }

        /// <summary>
        /// 取所有账号组
        /// </summary>
        private void GetAcctInfos()
        {
            //将配置文件中的账号集合复制
            AccountInfos = new ObservableCollection<AccountInfo>();
            // Both collections are replaced on every call, not cleared. Bindings move to the new
            // objects, and a SelectedItem or EditItem taken from the old list is no longer found
            // by IndexOf.
            MyAttachAccts = new AttachAccts();
            // This is a deferred LINQ query. The foreach and each FirstOrDefault below run it
            // again over AccountCenter.Instance.AccountInfos, sorted by SequenceNo.
            var accountInfos = from x in AccountCenter.Instance.AccountInfos
                               orderby x.SequenceNo
                               select x;

            // The blank entry at index 0 means "no attached account". EditAccount sends a null
            // AttachInternalAcctId whenever the selected entry has an empty AcctName.
            MyAttachAccts.Add(new AccountInfo());
            foreach (var nextAcct in accountInfos)
            {
                // Each row is a field-by-field copy, so edits in the grid do not reach
                // AccountCenter's objects. Changes reach them only through the server requests and
                // the reloads that follow.
                var acct = new AccountInfo();
                acct.AcctName = nextAcct.AcctName;
                acct.AcctID = nextAcct.AcctID;
                acct.ThirdSystemId = nextAcct.ThirdSystemId;
                acct.AcctAttribute = nextAcct.AcctAttribute;
                acct.CurrencyID = nextAcct.CurrencyID;
                // Every copied row is marked valid ('1'), whatever its source value.
                acct.ValidFlag = '1';
                acct.InternalAcctID = nextAcct.InternalAcctId;
                acct.LoginCheck = nextAcct.IsLoginCheck;
                acct.IsNeedSigned = nextAcct.IsNeedSigned;
                acct.FowardUrl = nextAcct.FowardUrl;
                //资金账号
                if (acct.AcctAttribute == 'S')
                {
                    // Only 'S' accounts become attach choices. They are still added to
                    // AccountInfos below, like every other account.
                    MyAttachAccts.Add(acct);
                }
                //资金理财账号，取对应的资金账号生成绑定账号集合
                if (acct.AcctAttribute == 'O')
                {
                    // For an 'O' account the source is read as OAccountInfo. The attached
                    // account's display AcctID is looked up by matching InternalAcctId, and it
                    // stays unset if no entry matches.
                    var oInfo = nextAcct as OAccountInfo;
                    acct.AttachInternalAcctId = oInfo.AttachInternalAcctId;
                    var accts = accountInfos.FirstOrDefault(x => x.InternalAcctId == oInfo.AttachInternalAcctId);
                    if (accts != null)
                    {
                        acct.AttachAcctId = accts.AcctID;
                    }
                }
                else if (acct.AcctAttribute == 'C') //期货资金账号
                {
                    // A 'C' account resolves its attached account the same way, through
                    // CAccountInfo.AttachInternalAcctId.
                    var cinfo = nextAcct as CAccountInfo;
                    acct.AttachInternalAcctId = cinfo.AttachInternalAcctId;
                    var accts = accountInfos.FirstOrDefault(x => x.InternalAcctId == cinfo.AttachInternalAcctId);
                    if (accts != null)
                    {
                        acct.AttachAcctId = accts.AcctID;
                    }
                }
                // Rows are added in SequenceNo order, so a row's grid index plus one is its
                // sequence number once the numbers run from 1 with no gaps.
                AccountInfos.Add(acct);
            }
            if (MyAttachAccts.Count > 0)
            {
                // The blank entry was added above, so Count is at least 1 and the selection is
                // reset to the blank entry on every reload.
                SelectedAttachAcct = MyAttachAccts[0];
            }
        }

        /// <summary>
        /// 绑定账号集合
        /// </summary>
        public AttachAccts MyAttachAccts
        {
            get { return (AttachAccts)GetValue(MyAttachAcctsProperty); }
            set { SetValue(MyAttachAcctsProperty, value); }
        }
        public event PropertyChangedHandler MyAttachAcctsChanged;
        /// <summary>
        /// This and the following dependency properties all bind two-way by default, are journaled,
        /// and report changes through the base DefaultPropertyChangedCallback.
        /// </summary>
        public static readonly DependencyProperty MyAttachAcctsProperty =
   DependencyProperty.Register("MyAttachAccts", typeof(AttachAccts), typeof(SetPBAccount), new FrameworkPropertyMetadata(default(AttachAccts), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(DefaultPropertyChangedCallback)));

        /// <summary>
        /// 当前绑定账号
        /// </summary>
        public AccountInfo SelectedAttachAcct
        {
            get { return (AccountInfo)GetValue(SelectedAttachAcctProperty); }
            set { SetValue(SelectedAttachAcctProperty, value); }
        }
        public event PropertyChangedHandler SelectedAttachAcctChanged;
        /// <summary>
        /// Selected item of the attach-account choices. EditAccount reads its AcctName and
        /// InternalAcctID to build AttachInternalAcctId.
        /// </summary>
        public static readonly DependencyProperty SelectedAttachAcctProperty =
   DependencyProperty.Register("SelectedAttachAcct", typeof(AccountInfo), typeof(SetPBAccount), new FrameworkPropertyMetadata(default(AccountInfo), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(DefaultPropertyChangedCallback)));

        /// <summary>
        /// 账号集合
        /// </summary>
        public ObservableCollection<AccountInfo> AccountInfos
        {
            get { return (ObservableCollection<AccountInfo>)GetValue(AccountInfosProperty); }
            set { SetValue(AccountInfosProperty, value); }
        }
        /// <summary>
        /// Grid source. It is rebuilt by GetAcctInfos and changed in place by Move, Remove and
        /// RemoveAt in the handlers below.
        /// </summary>
        public static readonly DependencyProperty AccountInfosProperty =
   DependencyProperty.Register("AccountInfos", typeof(ObservableCollection<AccountInfo>), typeof(SetPBAccount), new FrameworkPropertyMetadata(default(ObservableCollection<AccountInfo>), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(DefaultPropertyChangedCallback)));

        /// <summary>
        /// AcctName
        /// </summary>
        public string AcctName
        {
            get { return (string)GetValue(AcctNameProperty); }
            set { SetValue(AcctNameProperty, value); }
        }
        /// <summary>
        /// Edited name field. Editing loads it from the row, and EditAccount checks it and sends
        /// it.
        /// </summary>
        public static readonly DependencyProperty AcctNameProperty =
   DependencyProperty.Register("AcctName", typeof(string), typeof(SetPBAccount), new FrameworkPropertyMetadata(default(string), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(DefaultPropertyChangedCallback)));

        /// <summary>
        /// AcctID
        /// </summary>
        public string AcctID
        {
            get { return (string)GetValue(AcctIDProperty); }
            set { SetValue(AcctIDProperty, value); }
        }
        /// <summary>
        /// Bound field that none of the methods shown here reads or writes.
        /// </summary>
        public static readonly DependencyProperty AcctIDProperty =
   DependencyProperty.Register("AcctID", typeof(string), typeof(SetPBAccount), new FrameworkPropertyMetadata(default(string), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(DefaultPropertyChangedCallback)));

        /// <summary>
        /// 资金账号是否需要强制签约
        /// </summary>
        public bool IsNeedSigned
        {
            get { return isNeedSigned; }
            set
            {
                // A plain CLR property, not a dependency property. OnPropertyChanged is raised
                // only when the value actually changes.
                if (isNeedSigned != value)
                {
                    isNeedSigned = value;
                    OnPropertyChanged("IsNeedSigned");
                }
            }
        }
        private bool isNeedSigned = false;
        /// <summary>
        /// 账号属性
        /// </summary>
        public List<GlobalConst> AcctAttributes
        {
            get { return (List<GlobalConst>)GetValue(AcctAttributesProperty); }
            set { SetValue(AcctAttributesProperty, value); }
        }
        /// <summary>
        /// Filled once in the constructor from StaticInfo.AcctAttribute as the choices for the
        /// attribute editor.
        /// </summary>
        public static readonly DependencyProperty AcctAttributesProperty =
   DependencyProperty.Register("AcctAttributes", typeof(List<GlobalConst>), typeof(SetPBAccount), new FrameworkPropertyMetadata(default(List<GlobalConst>), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(DefaultPropertyChangedCallback)));

        /// <summary>
        /// 资金属性
        /// </summary>
        public char AcctAttribute
        {
            get { return (char)GetValue(AcctAttributeProperty); }
            set { SetValue(AcctAttributeProperty, value); }
        }
        public event PropertyChangedHandler AcctAttributeChanged;
        /// <summary>
        /// Defaults to a space character. Editing sets it from the row, and EditAccount and the
        /// delete request send its current value.
        /// </summary>
        public static readonly DependencyProperty AcctAttributeProperty =
   DependencyProperty.Register("AcctAttribute", typeof(char), typeof(SetPBAccount), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(DefaultPropertyChangedCallback)));
       
        /// <summary>
        /// 窗体操作模式
        /// </summary>
        public OperationMode OperationMode
        {
            get { return (OperationMode)GetValue(OperationModeProperty); }
            set { SetValue(OperationModeProperty, value); }
        }
        public event PropertyChangedHandler OperationModeChanged;
        /// <summary>
        /// Starts at OperationMode.Null. Update marks an edit in progress, and Delete is set after
        /// every save, move, cancel or sync-free finish as the idle state.
        /// </summary>
        public static readonly DependencyProperty OperationModeProperty =
   DependencyProperty.Register("OperationMode", typeof(OperationMode), typeof(SetPBAccount), new FrameworkPropertyMetadata(OperationMode.Null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new PropertyChangedCallback(DefaultPropertyChangedCallback)));

        /// <summary>
        /// 修改
        /// </summary>
        public IControlCommand EditCommand
        {
            // Each read of the property returns a new command that wraps Editing.
            get { return new ControlCommand(cc => { this.Editing(); }); }
        }
        /// <summary>
        /// 启用编辑
        /// </summary>
        public void Editing()
        {
            // An edit is not started without a selection, and a second edit is not started while
            // an add or update is still open.
            if (this.SelectedItem == null || this.OperationMode == OperationMode.Add || this.OperationMode == OperationMode.Update)
            {
                return;
            }
            // EditItem and its 'U' flag are set before the index check below, so they stay set
            // even when that check returns early.
            this.EditItem = this.SelectedItem;
            this.EditItem.AddOrUpdate = 'U';
            int rowIndex = AccountInfos.IndexOf(this.EditItem);
            // Returns when the selected row is not in the current AccountInfos, for example when
            // it came from a list that GetAcctInfos has since replaced.
            if (rowIndex < 0)
            {
                return;
            }
            this.OperationMode = OperationMode.Update;
            // Saved before editing starts so that OnCancel can restore the name.
            oldAcctName = this.EditItem.AcctName;
            AcctName = this.EditItem.AcctName;
            // The attribute editor starts on the row's own attribute, which EditAccount sends back.
            AcctAttribute = this.EditItem.AcctAttribute;
            // Only 'C' rows move the attach selection to their stored attached account. Other rows
            // keep the current selection, which is the blank entry after a reload.
            if (this.EditItem.AcctAttribute == 'C')
            {
                var optionAcctInfo = this.MyAttachAccts.FirstOrDefault(x => x.InternalAcctID == this.EditItem.AttachInternalAcctId);
                if (optionAcctInfo != null)
                {
                    // The entry was just found in MyAttachAccts, so this index is never negative
                    // here.
                    var index = this.MyAttachAccts.IndexOf(optionAcctInfo);
                    if (index >= 0)
                    {
                        this.SelectedAttachAcct = this.MyAttachAccts[index];
                    }
                }
            }
            // Re-renders only the edited row so that its template can pick up the 'U' state.
            ControlHelper.RefreshDataGridRowTemplate(this.AcctDataGrid, rowIndex);
        }

        /// <summary>
        /// 签约
        /// </summary>
        public ICommand SignCommand
        {
            get
            {
                // Can always execute. The row's AccountInfo arrives as the command parameter.
                return new DelegateCommand<AccountInfo>(Sign, (x) => { return true; });
            }
        }

        /// <summary>
        /// 添加一条新的签约账号
        /// </summary>
        public ICommand SignNewAcctCommand
        {
            get
            {
                // Opens the page held in fowardUrl. See SignNewAcct.
                return new DelegateCommand(this.SignNewAcct);
            }
        }

        /// <summary>
        /// 刷新配置文档
        /// </summary>
        public ICommand SyncCommand
        {
            get
            {
                // Each read of the property returns a new command bound to SyncAccount.
                return new DelegateCommand(SyncAccount);
            }
        }

        private void SyncAccount()
        {
            // Asks the server for its current multi-account list and reconciles the local list
            // with it in both directions.
            var reqMsg = new Protocol.QRYOptIdAccountsREQ();
            try
            {
                // Uses the long timeout. A RequestException from here goes to the first catch
                // below.
                var ans = RequestCenter.ReqCenter.Request<Protocol.QRYOptIdAccountsANS>(reqMsg, Timeout.Long);
                if (ans != null && ans.OPLoginMultiAccountGroup != null)
                {
                    List<long> newAccounts = new List<long>();
                    // Rows whose InternalAcctID is missing from the server list. Example: local
                    // ids {1,2,3} against server ids {2,3,4} give the row for id 1.
                    var delItems = AccountInfos.Where(x => !ans.OPLoginMultiAccountGroup.Any(y => y.InternalAcctId == x.InternalAcctID)).ToList();
                    if (delItems != null)
                    {
                        foreach (var ni in delItems)
                        {
                            // Missing rows are flagged and taken out of the login group. They are
                            // not removed from AccountInfos here.
                            ni.IsDelete = true;
                            ConnectionCenter.ConnCenter.RemoveAccountLoginGroupItem(ni.InternalAcctID);
                        }
                    }
                    foreach (var item in ans.OPLoginMultiAccountGroup)
                    {
                        // Server ids with no local row are added to AccountCenter. In the example
                        // above, id 4 is added.
                        if (!AccountInfos.Any(x => x.InternalAcctID == item.InternalAcctId))
                        {
                            AccountCenter.Instance.AddMultiAccount(item.InternalAcctId);
                            newAccounts.Add(item.InternalAcctId);
                        }
                    }
                }
                
                // Shown whenever the request returns without throwing, including when ans or its
                // group is null and nothing was reconciled.
                MessageBox.Show("同步账号成功", "提示", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
            }
            catch (RequestException ex)
            {
                // A request failure is both shown to the user and logged.
                MessageBox.Show("同步账号失败:" + ex.ErrorMessage, "提示", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                LogHelper.LogErrMsg(ex, "同步账号失败");
            }
            catch (Exception e)
            {
                // Any other exception is only logged, so the user sees no message.
                LogHelper.LogErrMsg(e, "同步账号失败");
            }
        }

        private void SignNewAcct()
        {
            // Nothing happens while no address is set.
            if (!string.IsNullOrEmpty(fowardUrl))
            {
                var window = new WebBrowserWindow(fowardUrl);
                window.ShowDialog();
            }
        }

        private void Sign(AccountInfo acctInfo)
        {
            // A null parameter, for example from a binding with no data context, is ignored.
            if (acctInfo == null)
            {
                return;
            }
            // Rows with no address are ignored. Otherwise the row's own page is shown modally.
            if (!string.IsNullOrEmpty(acctInfo.FowardUrl))
            {
                var window = new WebBrowserWindow(acctInfo.FowardUrl);
                window.ShowDialog();
            }
        }
        /// <summary>
        /// 当前选择账号
        /// </summary>
        public AccountInfo SelectedItem { get; set; }
        /// <summary>
        /// 编辑账号
        /// </summary>
        public AccountInfo EditItem { get; set; }


        protected override void OnSure()
        {
            // Confirming saves only an edit in Update mode. In any other mode OnSure does nothing.
            if (this.OperationMode == OperationMode.Update)
            {
                this.EditAccount();
            }
        }

        /// <summary>
        /// 账号上移命令
        /// </summary>
        public ICommand MoveUpCommand
        {
            get { return (ICommand)GetValue(MoveUpCommandProperty); }
            set { SetValue(MoveUpCommandProperty, value); }
        }
        /// <summary>
        /// Registered without a default value. The constructor assigns a DelegateCommand, and
        /// changes are reported through DefaultControlCommandChangedCallback.
        /// </summary>
        public static readonly DependencyProperty MoveUpCommandProperty =
   DependencyProperty.Register("MoveUpCommand", typeof(ICommand), typeof(SetPBAccount), new FrameworkPropertyMetadata(new PropertyChangedCallback(DefaultControlCommandChangedCallback)));

        /// <summary>
        /// 账号下移命令
        /// </summary>
        public ICommand MoveDownCommand
        {
            get { return (ICommand)GetValue(MoveDownCommandProperty); }
            set { SetValue(MoveDownCommandProperty, value); }
        }
        public static readonly DependencyProperty MoveDownCommandProperty =
   DependencyProperty.Register("MoveDownCommand", typeof(ICommand), typeof(SetPBAccount), new FrameworkPropertyMetadata(new PropertyChangedCallback(DefaultControlCommandChangedCallback)));

        /// <summary>
        /// 设置LoginCheckCodeControl的LoginErrorCount值
        /// </summary>
        /// <param name="bSuccuss"></param>
        private void SetLoginErrorCount(bool bSuccuss)
        {
            try
            {
                // The connection stays open for the queries below and is disposed on exit.
                using (var conn = GlobalContext.SystemDB.GetConnection())
                {
                    // Selects the login-control rows for the current user's AuthCode whose
                    // LoginType is 65.
                    var queryAll = from x in LOGINCHECKCODECONTROL.Records
                                   where x.LoginType == 65 && x.AuthCode == GlobalContext.UserContext.AuthCode
                                   select x;
                    // Count() runs the query. When there are matches, all of them are updated in
                    // one statement.
                    if (queryAll != null && queryAll.Count() > 0)
                    {
                        // Success resets the counter to 0, and failure adds one to the stored
                        // value. Example: a stored 2 becomes 3 after a failure.
                        queryAll.Update(x => new LOGINCHECKCODECONTROL
                        {
                            LoginErrorCount = bSuccuss ? 0 : (x.LoginErrorCount + 1)
                        });
                    }
                    else
                    {
                        // With no existing row, a new row starts at 0 after success or 1 after
                        // failure.
                        LOGINCHECKCODECONTROL.Records.Insert(() => new LOGINCHECKCODECONTROL()
                        {
                            LoginType = 'A',
                            AuthCode = GlobalContext.UserContext.AuthCode,
                            LoginErrorCount = bSuccuss ? 0 : 1
                        });
                    }
                }
            }
            catch (Exception ex) { LogHelper.LogErrMsg(ex, "保存资金帐号登录控制表异常"); }
        }

        /// <summary>
        /// 编辑账号
        /// </summary>
        private void EditAccount()
        {
            try
            {
                // An empty name shows a prompt and returns. OperationMode stays Update, so the
                // user can correct the name or cancel.
                if (string.IsNullOrEmpty(AcctName))
                {
                    MessageBox.Show("资金账号名称不能为空", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                    return;
                }
                int nameFieldLen = 100;//名称字段的最大长度（字节）
                // The limit is counted in bytes as returned by Functions.GetStringByteLength, not
                // in characters, so multi-byte text reaches the limit of 100 sooner.
                int nameInputLen = Functions.GetStringByteLength(AcctName);
                if (nameInputLen > nameFieldLen)
                {
                    MessageBox.Show("资金账号名长度超过了" + nameFieldLen + "个字符长度");
                    return;
                }

                var reqMsg = new Protocol.SETMultiAccountREQ();
                reqMsg.AccountInfoGroup = new Protocol.SETMultiAccountREQ.AccountInfo();
                // UpdateFlag '2' is the modify flag that the move requests also use, while deletes
                // send '1'. Only the name, attached account and attribute are set for this item.
                Protocol.SETMultiAccountREQ.AccountInfo.AccountInfoItem item = new Protocol.SETMultiAccountREQ.AccountInfo.AccountInfoItem
                {
                    InternalAcctId = EditItem.InternalAcctID,
                    UpdateFlag = '2',
                    AcctName = AcctName,
                    AttachInternalAcctId = (string.IsNullOrEmpty(SelectedAttachAcct.AcctName) ? (long?)null : SelectedAttachAcct.InternalAcctID),
                    AcctAttribute = AcctAttribute,
                };
                reqMsg.AccountInfoGroup.Items.Add(item);
                // If the request throws, control goes to the catch below before any local state
                // changes, and the edit stays in Update mode.
                RequestCenter.ReqCenter.Request(reqMsg, Cubic.Connection.Timeout.Short);
                // Refreshes AccountCenter's copy of this account from the server before the local
                // lists are rebuilt from it.
                AccountCenter.Instance.ReloadMultiAccount(EditItem.InternalAcctID);
                // Closes the edit by moving to the idle state.
                this.OperationMode = OperationMode.Delete;
                // Rebuilds both lists so that the grid shows the reloaded values.
                this.GetAcctInfos();
            }
            catch (Exception ex)
            {
                // Logs the full exception text, then shows only its message to the user.
                LogHelper.LogErrMsg(ex.ToString());
                MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }


        /// <summary>
        /// 账号移动
        /// </summary>
        private void MoveAcct()
        {
            // Sends the whole current grid order as sequence numbers 1..n in one request, then
            // copies the same numbers into AccountCenter.
            try
            {
                var reqMsg = new Protocol.SETMultiAccountREQ();
                reqMsg.AccountInfoGroup = new Protocol.SETMultiAccountREQ.AccountInfo();
                // Numbering starts at 1. Example: three rows in grid order A, B, C are sent as
                // A=1, B=2, C=3.
                int moveCount = 1;
                foreach (var nextAcct in AccountInfos)
                {
                    Protocol.SETMultiAccountREQ.AccountInfo.AccountInfoItem item = new Protocol.SETMultiAccountREQ.AccountInfo.AccountInfoItem
                    {
                        InternalAcctId = nextAcct.InternalAcctID,
                        UpdateFlag = '2',
                        SequenceNo = moveCount++
                    };
                    reqMsg.AccountInfoGroup.Items.Add(item);
                }

                // If this throws, AccountCenter's sequence numbers are not changed.
                RequestCenter.ReqCenter.Request(reqMsg, Cubic.Connection.Timeout.Short);

                #region 重新设置全局账号集合的值

                // The counter restarts so that the local numbers match the ones just sent. Rows
                // not found in AccountCenter use no number, so later rows shift down by one.
                moveCount = 1;
                foreach (var nextAcct in AccountInfos)
                {
                    var acct = from x in AccountCenter.Instance.AccountInfos
                               where x.InternalAcctId.Equals(nextAcct.InternalAcctID)
                               select x;

                    var querylist = acct.FirstOrDefault();
                    if (querylist != null)
                    {
                        querylist.SequenceNo = moveCount++;
                    }
                }
                #endregion
                // Returns to the idle state after the move.
                this.OperationMode = OperationMode.Delete;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

        }

        protected override void OnCancel()
        {
            try
            {
                // In Add mode the pending row is always the first row, so index 0 is removed.
                if (this.OperationMode == OperationMode.Add)
                {
                    // Throws when the list is empty. The catch below shows the message, and the
                    // mode is not reset in that case.
                    AccountInfos.RemoveAt(0);
                }
                else if (this.OperationMode == OperationMode.Update)
                {
                    int rowIndex = AccountInfos.IndexOf(this.EditItem);
                    if (rowIndex >= 0)
                    {
                        // Only the name is restored. The row is marked 'D' and redrawn with its
                        // non-edit template.
                        EditItem.AcctName = oldAcctName;
                        EditItem.AddOrUpdate = 'D';//修改取消将状态恢复为D
                        ControlHelper.RefreshDataGridRowTemplate(this.AcctDataGrid, rowIndex);
                    }
                }
                // Every cancel that does not throw ends in the idle state.
                this.OperationMode = OperationMode.Delete;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The default button is No, so pressing Enter on the prompt does not delete.
                if (MessageBox.Show("确认删除数据！", "删除", MessageBoxButton.YesNo, MessageBoxImage.Asterisk, MessageBoxResult.No, MessageBoxOptions.DefaultDesktopOnly) == MessageBoxResult.No)
                {
                    return;
                }
                Button btn = sender as Button;
                // The row's AccountInfo comes from the button's Tag.
                AccountInfo item = btn.Tag as AccountInfo;

                var reqMsg = new Protocol.SETMultiAccountREQ();
                reqMsg.AccountInfoGroup = new Protocol.SETMultiAccountREQ.AccountInfo();
                Protocol.SETMultiAccountREQ.AccountInfo.AccountInfoItem acctItem = new Protocol.SETMultiAccountREQ.AccountInfo.AccountInfoItem
                {
                    AcctAttribute = AcctAttribute,
                    InternalAcctId = item.InternalAcctID,
                    UpdateFlag = '1',
                };
                reqMsg.AccountInfoGroup.Items.Add(acctItem);

                // The server delete (UpdateFlag '1') is sent before any local removal, so a failed
                // request leaves the row in the grid and the login group.
                RequestCenter.ReqCenter.Request(reqMsg, Cubic.Connection.Timeout.Short);

                // The row is removed only from the grid list. AccountCenter is not changed here.
                AccountInfos.Remove(item);

                // The account is dropped from the login group right away, although the prompt
                // below says the deletion fully takes effect only after a restart.
                ConnectionCenter.ConnCenter.RemoveAccountLoginGroupItem(item.InternalAcctID);

                MessageBox.Show("删除代码重启后生效", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("删除失败！失败原因{0}", ex.Message), "错误信息", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// 账号上移
        /// </summary>
        private void MoveUP()
        {
            // Moves are blocked while an add or update is open and when nothing is selected.
            if (this.OperationMode == OperationMode.Add || this.OperationMode == OperationMode.Update || this.SelectedItem == null)
            {
                return;
            }

            try
            {
                // CanMoveUP allows this only when the selected index is above 0, so the row above
                // always exists.
                int rowIndex = AcctDataGrid.SelectedIndex;

                var reqMsg = new Protocol.SETMultiAccountREQ();
                reqMsg.AccountInfoGroup = new Protocol.SETMultiAccountREQ.AccountInfo();

                // Sequence numbers start at 1, so the selected row, moving to index rowIndex-1, is
                // sent rowIndex, and the row above, moving to rowIndex, is sent rowIndex+1.
                // Example: rowIndex 2 sends 2 for the selected row and 3 for the old row 1.
                Protocol.SETMultiAccountREQ.AccountInfo.AccountInfoItem item = new Protocol.SETMultiAccountREQ.AccountInfo.AccountInfoItem
                {
                    InternalAcctId = AccountInfos[rowIndex].InternalAcctID,
                    UpdateFlag = '2',
                    SequenceNo = rowIndex
                };
                reqMsg.AccountInfoGroup.Items.Add(item);

                Protocol.SETMultiAccountREQ.AccountInfo.AccountInfoItem neighbourItem = new Protocol.SETMultiAccountREQ.AccountInfo.AccountInfoItem
                {
                    InternalAcctId = AccountInfos[rowIndex - 1].InternalAcctID,
                    UpdateFlag = '2',
                    SequenceNo = rowIndex + 1
                };
                reqMsg.AccountInfoGroup.Items.Add(neighbourItem);

                // Only the two swapped rows are sent. The local move and renumbering below happen
                // only if this does not throw.
                RequestCenter.ReqCenter.Request(reqMsg, Cubic.Connection.Timeout.Short);

                // Swaps the two rows in the grid list to match what was sent.
                AccountInfos.Move(rowIndex, rowIndex - 1);

                // rowIndex is reused as a counter from 1. Every AccountCenter entry is renumbered
                // in the new grid order, so the next GetAcctInfos, which sorts by SequenceNo,
                // keeps this order.
                rowIndex = 1;
                foreach (var nextAcct in AccountInfos)
                {
                    var acct = from x in AccountCenter.Instance.AccountInfos
                               where x.InternalAcctId.Equals(nextAcct.InternalAcctID)
                               select x;

                    var querylist = acct.FirstOrDefault();
                    if (querylist != null)
                    {
                        querylist.SequenceNo = rowIndex++;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

        }

        /// <summary>
        /// 上移是否可用
        /// </summary>
        /// <returns></returns>
        private bool CanMoveUP()
        {
            // With an empty list there is nothing to move.
            if (this.AccountInfos.Count == 0)
            {
                return false;
            }
            // False for the first row and also for no selection (-1). The edit-mode check is done
            // in MoveUP, not here.
            return AcctDataGrid.SelectedIndex > 0;
        }

        /// <summary>
        /// 账号下移
        /// </summary>
        private void MoveDown()
        {
            // The same guards as MoveUP: no move during an add or update, or without a selection.
            if (this.OperationMode == OperationMode.Add || this.OperationMode == OperationMode.Update || this.SelectedItem == null)
            {
                return;
            }
            try
            {
                // CanMoveDown ensures rowIndex+1 is a valid row.
                int rowIndex = AcctDataGrid.SelectedIndex;

                var reqMsg = new Protocol.SETMultiAccountREQ();
                reqMsg.AccountInfoGroup = new Protocol.SETMultiAccountREQ.AccountInfo();
                // This mirrors MoveUP. The selected row takes rowIndex+2 and the row below takes
                // rowIndex+1, as rows are numbered from 1. Example: moving row 0 down sends 2 for
                // it and 1 for the old row 1.
                Protocol.SETMultiAccountREQ.AccountInfo.AccountInfoItem item = new Protocol.SETMultiAccountREQ.AccountInfo.AccountInfoItem
                {
                    InternalAcctId = this.AccountInfos[rowIndex].InternalAcctID,
                    UpdateFlag = '2',
                    SequenceNo = rowIndex + 2
                };
                reqMsg.AccountInfoGroup.Items.Add(item);

                Protocol.SETMultiAccountREQ.AccountInfo.AccountInfoItem neighbourItem = new Protocol.SETMultiAccountREQ.AccountInfo.AccountInfoItem
                {
                    InternalAcctId = AccountInfos[rowIndex + 1].InternalAcctID,
                    UpdateFlag = '2',
                    SequenceNo = rowIndex + 1
                };
                reqMsg.AccountInfoGroup.Items.Add(neighbourItem);

                // As in MoveUP, the local list and AccountCenter change only after this request
                // returns without throwing.
                RequestCenter.ReqCenter.Request(reqMsg, Cubic.Connection.Timeout.Short);

                // Swaps the selected row with the row below it in the grid list.
                AccountInfos.Move(rowIndex, rowIndex + 1);

                // Renumbers every AccountCenter entry from 1 in the new grid order.
                rowIndex = 1;
                foreach (var nextAcct in AccountInfos)
                {
                    var acct = from x in AccountCenter.Instance.AccountInfos
                               where x.InternalAcctId.Equals(nextAcct.InternalAcctID)
                               select x;

                    var querylist = acct.FirstOrDefault();
                    if (querylist != null)
                    {
                        querylist.SequenceNo = rowIndex++;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

        }

        /// <summary>
        /// 下移是否可用
        /// </summary>
        /// <returns></returns>
        private bool CanMoveDown()
        {
            // An empty list disables moving down.
            if (this.AccountInfos.Count == 0)
            {
                return false;
            }
            // True only for rows 0 to Count-2. Example: with 3 rows, indices 0 and 1 can move
            // down, while index 2 and -1 cannot.
            return this.AcctDataGrid.SelectedIndex < this.AccountInfos.Count - 1 && !(this.AcctDataGrid.SelectedIndex < 0);
        }

        private void AcctDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Uses the element under the mouse so that double clicks on headers or empty grid
            // space, which have no DataGridRow parent, do not start an edit.
            var originalSource = e.MouseDevice.DirectlyOver;
            // Starting an edit here goes through the same guards as EditCommand.
            var row = ControlHelper.TryFindParent<DataGridRow>(originalSource as DependencyObject);
            if (row != null)
            {
                this.Editing();
            }
        }

        private void AcctDataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Tab and Return both go through TabNext. TabNext tells them apart only at the sixth
            // column.
            if (e.Key == Key.Tab)
            {
                e.Handled = true; //This is needed to stop the column from changing.
                this.TabNext(Key.Tab);
                return;
            }
            if (e.Key == Key.Return)
            {
                e.Handled = true; //This is needed to stop the column from changing.
                this.TabNext(Key.Return);
            }
        }

        /// <summary>
        /// Record which row button TabNext last focused, so that a following Return on the sixth
        /// column can act on it.
        /// </summary>
        private bool IsCancelButtonFocus;
        private bool IsOKButtonFocus;

        private void TabNext(Key keyName)
        {
            // columnIdx is 0 only when no cell is current (no column). In that case the first cell
            // of the selected row is focused so that CurrentCell has a column; with no row
            // selected there is no cell to move to.
            int columnIdx = (this.AcctDataGrid.CurrentCell.Column?.DisplayIndex ?? -1) + 1;
            if (columnIdx == 0)
            {
                var cell = ControlHelper.GetJustCell(this.AcctDataGrid, this.AcctDataGrid.SelectedIndex, columnIdx);
                if (cell == null)
                {
                    return;
                }
                cell.Focus();
                columnIdx = AcctDataGrid.CurrentCell.Column.DisplayIndex + 1;
            }
            int curIdx = columnIdx;
            // Here curIdx is the current column's DisplayIndex plus one. For current columns 0 and
            // 1, focus moves to the TextBox in the next column.
            if (curIdx == 1 || curIdx == 2)
            {
                var tb = ControlHelper.GetJustCell(this.AcctDataGrid, this.AcctDataGrid.SelectedIndex, this.AcctDataGrid.CurrentCell.Column.DisplayIndex + 1);
                TextBox txt = ControlHelper.GetVisualChild<TextBox>(tb);
                if (txt != null)
                {
                    txt.Focus();
                }
            }
            else if (curIdx == 3 || curIdx == 4)
            {
                // For current columns 2 and 3, focus moves to the ComboBox in the next column.
                var tb = ControlHelper.GetJustCell(this.AcctDataGrid, this.AcctDataGrid.SelectedIndex, this.AcctDataGrid.CurrentCell.Column.DisplayIndex + 1);
                ComboBox cbx = ControlHelper.GetVisualChild<ComboBox>(tb);
                if (cbx != null)
                {
                    cbx.Focus();
                }
            }
            else if (curIdx == 5)
            {
                // For current column 4, focus jumps three columns ahead to display index 7, but
                // only to a button whose content is "确定".
                var tb = ControlHelper.GetJustCell(this.AcctDataGrid, this.AcctDataGrid.SelectedIndex, this.AcctDataGrid.CurrentCell.Column.DisplayIndex + 3);
                Button btn = ControlHelper.GetVisualChild<Button>(tb);
                if (btn != null && btn.Content.ToString() == "确定")
                {
                    btn.Focus();
                    IsOKButtonFocus = true;
                }
            }
            else if (curIdx == 6 && keyName == Key.Tab)
            {
                // For current column 5 with Tab, the last button in that same column is focused if
                // its content is "取消", and the focus flags switch to that button.
                var tb = ControlHelper.GetJustCell(this.AcctDataGrid, this.AcctDataGrid.SelectedIndex, this.AcctDataGrid.CurrentCell.Column.DisplayIndex);
                var childs = tb.EnumWPFChildObject<Button>();
                var btn = childs.LastOrDefault();
                if (btn != null && btn.Content.ToString() == "取消")
                {
                    btn.Focus();
                    IsOKButtonFocus = false;
                    IsCancelButtonFocus = true;
                }
            }
            // Return while the OK flag is set only clears that flag in Add mode. The save itself
            // is not run here.
            if (keyName == Key.Return && curIdx == 6)
            {
                if (IsOKButtonFocus)
                {
                    if (this.OperationMode == OperationMode.Add)
                    {
                        IsOKButtonFocus = false;
                    }
                }
            }

            // Return on the sixth column after the cancel button got focus ends the operation. In
            // Add mode it also removes the pending first row.
            if (keyName == Key.Return && curIdx == 6 && IsCancelButtonFocus)
            {
                if (this.OperationMode == OperationMode.Add)
                {
                    AccountInfos.RemoveAt(0);
                    IsCancelButtonFocus = false;
                }
                this.OperationMode = OperationMode.Delete;
            }
        }
        private void window_ReloadAccount()
        {
           // Rebuilds both lists from AccountCenter in the same way as the status-change handler.
           GetAcctInfos();
        }

        public override void OnDispose()
        {
            // Removes the subscription made in the constructor so that AccountCenter no longer
            // calls GetAcctInfos on a disposed window.
            AccountCenter.Instance.AccountStatusChangedEvent -= Instance_AccountStatusChangedEvent;
            base.OnDispose();
        }
    }
}
