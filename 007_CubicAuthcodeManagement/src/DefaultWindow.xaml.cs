/*
 * Backs a WPF window that lists authorization codes (login clients) from the server, shows the
 * funding accounts bound to the selected code, and edits both kinds of row through request/answer
 * messages sent via RequestCenter.ReqCenter. Selecting an authcode row triggers an account query
 * that fills ClientAcounts. Double-clicks and commands copy a row's values into the window's own
 * edit properties, set IsEditing, mark the row with AddOrUpdate and refresh its row template
 * through ControlHelper. Confirm handlers check those edit properties, send a Set request, and
 * copy the values back into the row object only after the server accepts them. IsEditing acts as a
 * lock shared by both grids, and custom Tab/Return handling walks focus through the editing row's
 * cells and its confirm and cancel buttons.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;
using Cubic.AccountManage;
using Cubic.Connection;
using Cubic.GlobalInfo;
using Cubic.Wizard;
using Protocol;

namespace Cubic.AuthcodeManagement {
    /// <summary>
    /// DefaultWindow.xaml 的交互逻辑
    /// </summary>
    public partial class DefaultWindow : WindowBase {
        /// <summary>
        /// Backing fields for the bound properties below; the two collections start empty, so
        /// bindings read an empty list, not null, before the first query.
        /// </summary>
        private LoginClientInfo _selectedLoginClientInfo;
        private ObservableCollection<LoginClientInfo> _loginClientInfos = new ObservableCollection<LoginClientInfo>();
        private LoginClientInfo _editingClientInfo;
        private LoginClientAccount _editingClientAcount;
        private string _searchLoginId;
        private ObservableCollection<LoginClientAccount> _clientAccounts = new ObservableCollection<LoginClientAccount>();

        /// <summary>
        /// Setting a different instance reloads its accounts through
        /// OnSelectedLoginClientInfoChanged before notifying bindings. Assigning the instance
        /// already held does nothing, so clicking the selected row again sends no query.
        /// </summary>
        public LoginClientInfo SelectedLoginClientInfo {
            get { return _selectedLoginClientInfo; }
            set {
                if (_selectedLoginClientInfo == value) { return; }
                _selectedLoginClientInfo = value;
                OnSelectedLoginClientInfoChanged();
                OnPropertyChanged("SelectedLoginClientInfo");
            }
        }

        /// <summary>
        /// Queries the accounts of the selected authcode and rebuilds that row's ClientAcounts
        /// list. The window's list is cleared first, so a null selection or a failed query leaves
        /// the account grid empty. A non-success ErrCode shows the server's message; an exception
        /// shows a generic error and is logged. In both cases the method returns with the
        /// selection's list empty.
        /// </summary>
        void OnSelectedLoginClientInfoChanged() {
            ClientAcounts.Clear();
            if (SelectedLoginClientInfo == null) { return; }
            // The row's own list is cleared as well, so querying the same row again does not
            // duplicate its accounts.
            SelectedLoginClientInfo.ClientAcounts.Clear();

            QRYLoginClientAccountANS ans;
            try {
                var req = new QRYLoginClientAccountREQ();
                req.AuthCode = SelectedLoginClientInfo.Authcode;
                ans = RequestCenter.ReqCenter.Request(req) as QRYLoginClientAccountANS;
                // ans comes from an as-cast; if the reply is not a QRYLoginClientAccountANS it is
                // null, the ErrorMessage read throws, and the catch below reports it as a query
                // failure.
                if (ans.ErrorMessage.ErrCode != ErrorMessages.SUCCESS) {
                    MessageBox.Show(ans.ErrorMessage.ErrMsg);
                    return;
                }
            }
            catch (Exception ex) {
                MessageBox.Show("查询账户信息失败！请稍候再试。", "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                LogHelper.LogErrMsg("查询账户信息失败,{0}", ex);
                return;
            }

            // An answer without an account group leaves the selection's list empty and the grid
            // showing the cleared collection.
            if (ans.LoginClientAccountsGroup == null) { return; }
            var items = ans.LoginClientAccountsGroup;
            foreach (QRYLoginClientAccountANS.LoginClientAccounts.LoginClientAccountsItem item in items) {
                // The stored trade password goes into PassWord while DisplayPassWord gets a fixed
                // mask, or an empty string when the password is blank or whitespace, so the grid
                // only ever shows the mask.
                SelectedLoginClientInfo.ClientAcounts.Add(new LoginClientAccount {
                    AcctName = item.AcctName,
                    AcctAttribute = item.AcctAttribute,
                    CurrencyID = item.CurrencyID,
                    InternalAccountID = item.InternalAcctId,
                    ThirdSystemID = item.ThirdSystemId,
                    AcctID = item.AcctID,
                    SequenceNo = item.SequenceNo,
                    AttachInternalAcctId = item.AttachInternalAcctId,
                    PassWord = item.TradePwd,
                    DisplayPassWord = string.IsNullOrWhiteSpace(item.TradePwd) ? "" : "******"
                });
            }
            // Second pass, run once the whole list exists so any account can be found: each
            // account whose AttachInternalAcctId equals another account's InternalAccountID takes
            // that account's AcctID as AttachAcctId. Example: B has AttachInternalAcctId 7 and A
            // has InternalAccountID 7, so B.AttachAcctId becomes A.AcctID. Without a match,
            // AttachAcctId is left unset.
            foreach (var loginClientAccount in SelectedLoginClientInfo.ClientAcounts) {
                var tempItem = SelectedLoginClientInfo.ClientAcounts.FirstOrDefault(x => x.InternalAccountID == loginClientAccount.AttachInternalAcctId);
                if (tempItem != null) {
                    loginClientAccount.AttachAcctId = tempItem.AcctID;
                }
            }
            // The list is replaced by a new collection sorted by SequenceNo; OrderBy is stable, so
            // equal numbers keep the server's order. ClientAcounts then points at this same
            // instance, so inserts and removals on the row's list show in the account grid.
            SelectedLoginClientInfo.ClientAcounts =
                new ObservableCollection<LoginClientAccount>(
                    SelectedLoginClientInfo.ClientAcounts.OrderBy(x => x.SequenceNo).ToList());
            ClientAcounts = SelectedLoginClientInfo.ClientAcounts;
        }

        /// <summary>
        /// Replaced by a new collection on each QueryLoginClientInfo call. The select-all logic and
        /// the batch commands always work on whatever instance is current.
        /// </summary>
        public ObservableCollection<LoginClientInfo> LoginClientInfos {
            get { return _loginClientInfos; }
            set {
                if (_loginClientInfos == value) { return; }
                _loginClientInfos = value;
                OnPropertyChanged("LoginClientInfos");
            }
        }

        /// <summary>
        /// Collection bound to the account grid. It is usually the same instance as
        /// SelectedLoginClientInfo.ClientAcounts; after a successful UpdateAccountInfo it is a
        /// separate collection holding the same row objects.
        /// </summary>
        public ObservableCollection<LoginClientAccount> ClientAcounts {
            get {
                return _clientAccounts;
            }
            set {
                if (_clientAccounts == value) { return; }
                _clientAccounts = value;
                OnPropertyChanged("ClientAcounts");
            }
        }

        /// <summary>
        /// Authcode row under edit. EditingInfo, EditAccount and AddAccount set it to the current
        /// selection, and the confirm and cancel handlers read it, so they rely on an edit having
        /// been started.
        /// </summary>
        public LoginClientInfo EditingClientInfo {
            get {
                return _editingClientInfo;
            }
            set {
                if (_editingClientInfo == value) { return; }
                _editingClientInfo = value;
                OnPropertyChanged("EditingClientInfo");
            }
        }

        /// <summary>
        /// Account row under edit: either an existing row (AddOrUpdate 'U') or a new one inserted
        /// at the top (AddOrUpdate 'A'). OnAcctAttributeChangedHandler writes into it, so it has to
        /// be set before AcctAttribute changes.
        /// </summary>
        public LoginClientAccount EditingClientAccount {
            get {
                return _editingClientAcount;
            }
            set {
                if (_editingClientAcount == value) { return; }
                _editingClientAcount = value;
                OnPropertyChanged("EditingClientAccount");
            }
        }

        /// <summary>
        /// Raises change notification on every assignment, even when the text is the same. The
        /// search command passes it to QueryLoginClientInfo as the login ID filter.
        /// </summary>
        public string SearchLoginId {
            get { return _searchLoginId; }
            set {
                _searchLoginId = value;
                OnPropertyChanged("SearchLoginId");
            }
        }

        #region 属性绑定定义

        //账户属性
        public static readonly DependencyProperty MyAttachAcctsProperty =
           DependencyProperty.Register("MyAttachAccts",
               typeof(AttachAccts), typeof(DefaultWindow),
               new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));


        /// <summary>
        /// Choices for the attached-account picker, rebuilt by InitAttachAcct. It is a dependency
        /// property that binds two-way by default.
        /// </summary>
        public AttachAccts MyAttachAccts {
            get { return (AttachAccts) GetValue(MyAttachAcctsProperty); }
            set { SetValue(MyAttachAcctsProperty, value); }
        }

        public event PropertyChangedHandler MyAttachAcctsChanged;
        public static readonly DependencyProperty SelectedAttachAcctProperty =
           DependencyProperty.Register("SelectedAttachAcct",
               typeof (LoginClientAccount), typeof (DefaultWindow),
               new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));


        /// <summary>
        /// Attached account chosen during an edit. Both null and the '-' placeholder
        /// (InternalAccountID -1) mean no attachment when UpdateAccountInfo builds its request.
        /// </summary>
        public LoginClientAccount SelectedAttachAcct {
            get { return (LoginClientAccount) GetValue(SelectedAttachAcctProperty); }
            set { SetValue(SelectedAttachAcctProperty, value); }
        }

        public event PropertyChangedHandler SelectedAttachAcctChanged;

        #endregion

        #region 成员

        private ObservableCollection<GlobalThirdSystemID> _thirdSystemIDs;
        private string _thirdSystemID;
        private string _loginID;
        private int _acctIDNum;
        private string _memo;
        private long _expireDate;
        private int _permissionStatus;
        private char _authCodeType;
        private int _clientType;
        private string _acctID;
        private bool _isEditing;
        private bool _isAllAuthcodeSelected;
        /// <summary>
        /// Code/label pairs built in the constructor for the pickers: Item1 holds the code and
        /// Item2 the label.
        /// </summary>
        private ObservableCollection<Tuple<string, string>> _loginStatuses;
        private ObservableCollection<Tuple<char, string>> _authCodeTypes;
        private ObservableCollection<Tuple<int, string>> _permissionStatuses;
        /// <summary>
        /// The only lookup list created here; the other lists stay null until the constructor
        /// assigns them.
        /// </summary>
        private ObservableCollection<GlobalConst> _currencyIDs = new ObservableCollection<GlobalConst>();
        private string _currencyID;
        private string _acctName;
        private string _passWord;
        private ObservableCollection<GlobalConst> _acctAttributes;
        /// <summary>
        /// Account attribute as it was when EditAccount started. CancelAccountEdit writes it back
        /// because each change to AcctAttribute is already written into the row.
        /// </summary>
        private char _oldAcctAttribute;
        private char _acctAttribute;
        private LoginClientAccount _selectedLoginClientAccount;
        private ObservableCollection<GlobalConst> _clientTypes;

        public ObservableCollection<GlobalThirdSystemID> ThirdSystemIDs {
            get { return _thirdSystemIDs; }
            set {
                if (_thirdSystemIDs == value)
                    return;
                _thirdSystemIDs = value;
                OnPropertyChanged("ThirdSystemIDs");
            }
        }

        /// <summary>
        /// Counter chosen for a new account. AddAccount resets it to the first ThirdSystemIDs
        /// entry, and UpdateAccountInfo only checks and sends it for rows marked 'A'.
        /// </summary>
        public string ThirdSystemID {
            get { return _thirdSystemID; }
            set {
                if (_thirdSystemID == value) { return; }
                _thirdSystemID = value;
                OnPropertyChanged("ThirdSystemID");
            }
        }
        public string LoginID {
            get { return _loginID; }
            set {
                if (_loginID == value) { return; }
                _loginID = value;
                OnPropertyChanged("LoginID");
            }
        }
        /// <summary>
        /// Edit copy of the allowed account count. UpdateAuthcodeInfo rejects values above 99 and
        /// casts the value to short for the request.
        /// </summary>
        public int AcctIDNum {
            get { return _acctIDNum; }
            set {
                if (_acctIDNum == value) { return; }
                _acctIDNum = value;
                OnPropertyChanged("AcctIDNum");
            }
        }
        public string Memo {
            get { return _memo; }
            set {
                if (_memo == value) { return; }
                _memo = value;
                OnPropertyChanged("Memo");
            }
        }
        /// <summary>
        /// Edit copy of the expiry value, passed unchanged into the request and, after success,
        /// back into the row.
        /// </summary>
        public long ExpireDate {
            get { return _expireDate; }
            set {
                if (_expireDate == value) { return; }
                _expireDate = value;
                OnPropertyChanged("ExpireDate");
            }
        }
        public int PermissionStatus {
            get { return _permissionStatus; }
            set {
                if (_permissionStatus == value) { return; }
                _permissionStatus = value;
                OnPropertyChanged("PermissionStatus");
            }
        }
        public char AuthCodeType {
            get { return _authCodeType; }
            set {
                if (_authCodeType == value) { return; }
                _authCodeType = value;
                OnPropertyChanged("AuthCodeType");
            }
        }
        public int ClientType {
            get { return _clientType; }
            set {
                if (_clientType == value) { return; }
                _clientType = value;
                OnPropertyChanged("ClientType");
            }
        }
        public string AcctID {
            get { return _acctID; }
            set {
                if (_acctID == value) { return; }
                _acctID = value;
                OnPropertyChanged("AcctID");
            }
        }
        /// <summary>
        /// Edit lock shared by both grids. EditingInfo, EditAccount and AddAccount refuse to start
        /// while it is set; UpdateAuthcodeInfo and both cancel handlers do nothing unless it is
        /// set.
        /// </summary>
        public bool IsEditing {
            get { return _isEditing; }
            set {
                if (_isEditing == value) { return; }
                _isEditing = value;
                OnPropertyChanged("IsEditing");
            }
        }
        /// <summary>
        /// Select-all checkbox state. A real change pushes the new value into every row's
        /// IsSelected. RefreshIsAllSelected also writes this property, so when it turns the value
        /// from true to false, every row is deselected as well.
        /// </summary>
        public bool IsAllAuthcodeSelected {
            get { return _isAllAuthcodeSelected; }
            set {
                if (_isAllAuthcodeSelected == value) { return; }
                _isAllAuthcodeSelected = value;
                OnAllAuthcodeSelectedChanged();
                OnPropertyChanged("IsAllAuthcodeSelected");
            }
        }

        /// <summary>
        /// Copies the checkbox state onto each row of the current LoginClientInfos. Rows loaded by
        /// a later query start unselected whatever this flag says.
        /// </summary>
        private void OnAllAuthcodeSelectedChanged() {
            if (IsAllAuthcodeSelected) {
                foreach (var clientInfo in LoginClientInfos) {
                    clientInfo.IsSelected = true;
                }
            }
            else {
                foreach (var clientInfo in LoginClientInfos) {
                    clientInfo.IsSelected = false;
                }
            }
        }

        public ObservableCollection<Tuple<string, string>> LoginStatuses {
            get { return _loginStatuses; }
            set {
                if (_loginStatuses == value) { return; }
                _loginStatuses = value;
                OnPropertyChanged("LoginStatuses");
            }
        }
        public ObservableCollection<Tuple<char, string>> AuthCodeTypes {
            get { return _authCodeTypes; }
            set {
                if (_authCodeTypes == value) { return; }
                _authCodeTypes = value;
                OnPropertyChanged("AuthCodeTypes");
            }
        }
        public ObservableCollection<Tuple<int, string>> PermissionStatuses {
            get { return _permissionStatuses; }
            set {
                if (_permissionStatuses == value) { return; }
                _permissionStatuses = value;
                OnPropertyChanged("PermissionStatuses");
            }
        }
        public ObservableCollection<GlobalConst> CurrencyIDs {
            get { return _currencyIDs; }
            set {
                if (_currencyIDs == value) { return; }
                _currencyIDs = value;
                OnPropertyChanged("CurrencyIDs");
            }
        }
        public string CurrencyID {
            get { return _currencyID; }
            set {
                if (_currencyID == value) { return; }
                _currencyID = value;
                OnPropertyChanged("CurrencyID");
            }
        }
        public string AcctName {
            get { return _acctName; }
            set {
                if (_acctName == value) { return; }
                _acctName = value;
                OnPropertyChanged("AcctName");
            }
        }

        /// <summary>
        /// Edit copy of the trade password, sent as TradePwd by UpdateAccountInfo. Unlike the
        /// properties around it, its setter raises no change notification.
        /// </summary>
        public string PassWord {
            get { return _passWord; }
            set {
                if (_passWord == value) { return; }
                _passWord = value;
            }
        }

        //账户类型
        public ObservableCollection<GlobalConst> AcctAttributes {
            get { return _acctAttributes; }
            set {
                if (_acctAttributes == value) { return; }
                _acctAttributes = value;
                OnPropertyChanged("AcctAttributes");
            }
        }

        /// <summary>
        /// A change runs OnAcctAttributeChangedHandler before notifying, and that handler writes
        /// straight into EditingClientAccount, so this value should only change while an account
        /// edit is open.
        /// </summary>
        public char AcctAttribute {
            get { return _acctAttribute; }
            set {
                if (_acctAttribute == value) { return; }
                _acctAttribute = value;
                OnAcctAttributeChangedHandler();
                OnPropertyChanged("AcctAttribute");
            }
        }

        /// <summary>
        /// Copies the new attribute onto the editing row and resets the attach picker. For 'S' or
        /// 'F' the attachment is cleared; for any other attribute the choices are rebuilt from the
        /// selection's 'S' accounts. In both cases the row template is refreshed so its cells show
        /// the new attribute.
        /// </summary>
        void OnAcctAttributeChangedHandler() {
            EditingClientAccount.AcctAttribute = AcctAttribute;
            if (AcctAttribute == 'S' || AcctAttribute == 'F') {
                SelectedAttachAcct = null;
                UpdateSelectedRowTemplate();
            }
            else {
                InitAttachAcct();
                UpdateSelectedRowTemplate();
            }
        }

        /// <summary>
        /// Looks up the editing account in the editing authcode's list. A row that is not in that
        /// list (index -1) is not refreshed.
        /// </summary>
        private void UpdateSelectedRowTemplate() {
            var index = EditingClientInfo.ClientAcounts.IndexOf(EditingClientAccount);
            if (index < 0) { return; }
            ControlHelper.RefreshDataGridRowTemplate(AccountDataGrid, index);
        }

        /// <summary>
        /// Account row selected in the grid. EditAccount, delete and the fee, commission and margin
        /// commands act on it, and those three commands are disabled while it is null.
        /// </summary>
        public LoginClientAccount SelectedLoginClientAccount {
            get { return _selectedLoginClientAccount; }
            set {
                if (_selectedLoginClientAccount == value) { return; }
                _selectedLoginClientAccount = value;
                OnPropertyChanged("SelectedLoginClientAccount");
            }
        }

        public ObservableCollection<GlobalConst> ClientTypes {
            get { return _clientTypes; }
            set {
                if (_clientTypes == value) { return; }
                _clientTypes = value;
                OnPropertyChanged("ClientTypes");
            }
        }

        #endregion

        #region 命令

        /// <summary>
        /// Backing fields for the commands created in the constructor. Each public property
        /// notifies when it is given a new command, so bindings pick up the replacement.
        /// </summary>
        ICommand _authcodeSureCommand;
        ICommand _accountSureCommand;
        ICommand _accountCancelCommand;
        ICommand _authcodeCancelCommand;
        ICommand _authcodeModifyCommand;
        ICommand _changeAccountNum;
        ICommand _addAccountCommand;
        ICommand _moveUpCommand;
        ICommand _moveDownCommand;

        public ICommand AuthcodeSureCommand {
            get { return _authcodeSureCommand; }
            set {
                if (_authcodeSureCommand == value) { return; }
                _authcodeSureCommand = value;
                OnPropertyChanged("AuthcodeSureCommand");
            }
        }
        public ICommand AccountSureCommand {
            get { return _accountSureCommand; }
            set {
                if (_accountSureCommand == value) { return; }
                _accountSureCommand = value;
                OnPropertyChanged("AccountSureCommand");
            }
        }
        public ICommand AccountCancelCommand {
            get { return _accountCancelCommand; }
            set {
                if (_accountCancelCommand == value) { return; }
                _accountCancelCommand = value;
                OnPropertyChanged("AccountCancelCommand");
            }
        }
        public ICommand AuthcodeCancelCommand {
            get { return _authcodeCancelCommand; }
            set {
                if (_authcodeCancelCommand == value) { return; }
                _authcodeCancelCommand = value;
                OnPropertyChanged("AuthcodeCancelCommand");
            }
        }
        public ICommand AuthcodeModifyCommand {
            get { return _authcodeModifyCommand; }
            set {
                if (_authcodeModifyCommand == value) { return; }
                _authcodeModifyCommand = value;
                OnPropertyChanged("AuthcodeModifyCommand");
            }
        }
        public ICommand ChangeAccountNum {
            get { return _changeAccountNum; }
            set {
                if (_changeAccountNum == value) { return; }
                _changeAccountNum = value;
                OnPropertyChanged("ChangeAccountNum");
            }
        }
        public ICommand AddAccountCommand {
            get { return _addAccountCommand; }
            set {
                if (_addAccountCommand == value) { return; }
                _addAccountCommand = value;
                OnPropertyChanged("AddAccountCommand");
            }
        }
        public ICommand MoveUpCommand {
            get { return _moveUpCommand; }
            set {
                if (_moveUpCommand == value) { return; }
                _moveUpCommand = value;
                OnPropertyChanged("MoveUpCommand");
            }
        }
        public ICommand MoveDownCommand {
            get { return _moveDownCommand; }
            set {
                if (_moveDownCommand == value) { return; }
                _moveDownCommand = value;
                OnPropertyChanged("MoveDownCommand");
            }
        }

        /// <summary>
        /// Set together with IsEditing while an account row is being added or edited. While it is
        /// true, AuthcodeDataGrid_OnPreviewMouseDown swallows presses on the authcode grid, so the
        /// selected authcode, and with it the account list, cannot change mid-edit.
        /// </summary>
        bool _isAccountEditing;
        protected bool IsAccountEditing {
            get { return _isAccountEditing; }
            set {
                if (_isAccountEditing == value) { return; }
                _isAccountEditing = value;
                OnPropertyChanged("IsAccountEditing");
            }
        }

        /// <summary>
        /// Record which button of the editing row the custom Tab handling focused last. Return only
        /// confirms or cancels when the matching flag is set. A successful confirm clears
        /// IsOKButtonFocus and a cancel clears IsCancelButtonFocus.
        /// </summary>
        protected bool IsCancelButtonFocus { get; set; }
        protected bool IsOKButtonFocus { get; set; }

        ICommand _batchModifyAcctCountCommand;
        ICommand _batchModifyPasswordCommand;
        ICommand _modifyPasswordCommand;
        ICommand _tradeFeeSetting;
        ICommand _tradeCommisionSetting;
        ICommand _custMarginSetting;

        public ICommand BatchModifyAcctCountCommand {
            get { return _batchModifyAcctCountCommand; }
            set {
                if (_batchModifyAcctCountCommand == value) { return; }
                _batchModifyAcctCountCommand = value;
                OnPropertyChanged("BatchModifyAcctCountCommand");
            }
        }
        public ICommand BatchModifyPasswordCommand {
            get { return _batchModifyPasswordCommand; }
            set {
                if (_batchModifyPasswordCommand == value) { return; }
                _batchModifyPasswordCommand = value;
                OnPropertyChanged("BatchModifyPasswordCommand");
            }
        }
        public ICommand ModifyPasswordCommand {
            get { return _modifyPasswordCommand; }
            set {
                if (_modifyPasswordCommand == value) { return; }
                _modifyPasswordCommand = value;
                OnPropertyChanged("ModifyPasswordCommand");
            }
        }
        public ICommand TradeFeeSetting {
            get { return _tradeFeeSetting; }
            set {
                if (_tradeFeeSetting == value) { return; }
                _tradeFeeSetting = value;
                OnPropertyChanged("TradeFeeSetting");
            }
        }
        public ICommand TradeCommisionSetting {
            get { return _tradeCommisionSetting; }
            set {
                if (_tradeCommisionSetting == value) { return; }
                _tradeCommisionSetting = value;
                OnPropertyChanged("TradeCommisionSetting");
            }
        }
        public ICommand CustMarginSetting {
            get { return _custMarginSetting; }
            set {
                if (_custMarginSetting == value) { return; }
                _custMarginSetting = value;
                OnPropertyChanged("CustMarginSetting");
            }
        }

        private ICommand _searchLoginClientCommand;
        /// <summary>
        /// Notifies on every assignment. The command runs QueryLoginClientInfo with the current
        /// SearchLoginId.
        /// </summary>
        public ICommand SeachLogingClientCommand {
            get {
                return _searchLoginClientCommand;
            }
            set {
                _searchLoginClientCommand = value;
                OnPropertyChanged("SeachLogingClientCommand");
            }
        }

        #endregion

        /// <summary>
        /// Loads the XAML, fills the lookup lists and wires every command before any data arrives.
        /// The first authcode query runs later, in OnFirstActived.
        /// </summary>
        public DefaultWindow() {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("DefaultWindow.xaml", UriKind.Relative));

            ClientTypes = new ObservableCollection<GlobalConst>(GlobalConst.GetGlobalConstDataList("ClientType"));
            CurrencyIDs = new ObservableCollection<GlobalConst>(GlobalConst.GetGlobalConstDataList("CurrencyID"));
            AcctAttributes = new ObservableCollection<GlobalConst>(GlobalConst.GetGlobalConstDataList("AcctAttribute"));
            ThirdSystemIDs = new ObservableCollection<GlobalThirdSystemID>(GlobalInfo.ThirdSystemID);
            // The counter picker starts on the first configured third system. An empty
            // GlobalInfo.ThirdSystemID list makes this indexer throw, and the window is not
            // constructed.
            ThirdSystemID = ThirdSystemIDs[0].ThirdSystemID;

            // Fixed code/label pairs for login status, permission status and authcode type.
            LoginStatuses = new ObservableCollection<Tuple<string, string>>();
            LoginStatuses.Add(new Tuple<string, string>("0", "登出"));
            LoginStatuses.Add(new Tuple<string, string>("1", "登入"));
            LoginStatuses.Add(new Tuple<string, string>("4", "锁屏"));

            PermissionStatuses = new ObservableCollection<Tuple<int, string>>();
            PermissionStatuses.Add(new Tuple<int, string>(0, "销户"));
            PermissionStatuses.Add(new Tuple<int, string>(1, "正常"));

            AuthCodeTypes = new ObservableCollection<Tuple<char, string>>();
            AuthCodeTypes.Add(new Tuple<char, string>('0', "系统分配"));
            AuthCodeTypes.Add(new Tuple<char, string>('1', "资金帐号"));
            AuthCodeTypes.Add(new Tuple<char, string>('2', "手机号"));
            AuthCodeTypes.Add(new Tuple<char, string>('3', "邮箱"));

            AuthcodeSureCommand = new QuadeRia.Common.Commands.DelegateCommand(UpdateAuthcodeInfo);
            AuthcodeCancelCommand = new QuadeRia.Common.Commands.DelegateCommand(CancelAuthcodeEdit);
            // Modify and add are only enabled while an authcode is selected, because both read
            // SelectedLoginClientInfo straight away.
            AuthcodeModifyCommand = new QuadeRia.Common.Commands.DelegateCommand(
                EditingInfo, () => { return SelectedLoginClientInfo != null; });
            AddAccountCommand = new QuadeRia.Common.Commands.DelegateCommand(
                AddAccount, () => { return SelectedLoginClientInfo != null; });
            AccountSureCommand = new QuadeRia.Common.Commands.DelegateCommand(UpdateAccountInfo);
            AccountCancelCommand = new QuadeRia.Common.Commands.DelegateCommand(CancelAccountEdit);
            // Up is enabled from the second row onward, and down until the last row of the
            // selection's list. Both only move the grid's SelectedIndex, so they change which row
            // is selected, not the order of the rows. Example: with 3 accounts, index 2 disables
            // down (2 >= 3 - 1) and index 0 disables up.
            MoveUpCommand = new QuadeRia.Common.Commands.DelegateCommand(MoveUpAccount, () => { return AccountDataGrid.SelectedIndex > 0; });
            MoveDownCommand = new QuadeRia.Common.Commands.DelegateCommand(MoveDownAccount, () => {
                if (SelectedLoginClientInfo == null) { return false; }
                if (AccountDataGrid.SelectedIndex >= SelectedLoginClientInfo.ClientAcounts.Count - 1) { return false; }
                return true;
            });
            // Both batch commands need at least one row with IsSelected set, counted over the
            // current LoginClientInfos.
            BatchModifyAcctCountCommand = new QuadeRia.Common.Commands.DelegateCommand(
                BatchModifyAcctCount, () => {
                    if (LoginClientInfos.Count(y => y.IsSelected) < 1) { return false; }
                    return true;
                });
            BatchModifyPasswordCommand = new QuadeRia.Common.Commands.DelegateCommand(
                BatchModifyPassword, () => {
                    if (LoginClientInfos.Count(y => y.IsSelected) < 1) { return false; }
                    return true;
                });
            // Opens the same authcode edit as AuthcodeModifyCommand.
            ModifyPasswordCommand = new QuadeRia.Common.Commands.DelegateCommand(EditingInfo,
                () => { return SelectedLoginClientInfo != null; });
            // Each of the three settings commands opens its own window for the selected account
            // through ShowDialog, passing the account's internal ID and account number. All three
            // are disabled while no account is selected.
            TradeFeeSetting = new QuadeRia.Common.Commands.DelegateCommand(() => {
                var wnd = new SetCustTradingFee();
                wnd.InitializeInfo(SelectedLoginClientAccount.InternalAccountID, SelectedLoginClientAccount.AcctID);
                wnd.ShowDialog(this);
            }, () => SelectedLoginClientAccount != null);
            TradeCommisionSetting = new QuadeRia.Common.Commands.DelegateCommand(() => {
                var wnd = new SetCommision();
                wnd.InitializeInfo(SelectedLoginClientAccount.InternalAccountID, SelectedLoginClientAccount.AcctID);
                wnd.ShowDialog(this);
            }, () => SelectedLoginClientAccount != null);
            CustMarginSetting = new QuadeRia.Common.Commands.DelegateCommand(() => {
                var wnd = new SetFutureMargin();
                wnd.InitializeInfo(SelectedLoginClientAccount.InternalAccountID, SelectedLoginClientAccount.AcctID);
                wnd.ShowDialog(this);
            }, () => SelectedLoginClientAccount != null);
            SeachLogingClientCommand = new QuadeRia.Common.Commands.DelegateCommand(() => {
                QueryLoginClientInfo(SearchLoginId);
            });
            // Only the authcode grid gets this window as its DataContext here. The window
            // registers itself as GlobalInfo.MainWindow, and OnDispose clears that again.
            AuthcodeDataGrid.DataContext = this;
            GlobalInfo.MainWindow = this;

            // 账户委托权限
            PermitFlagDataSource = new ObservableCollection<Tuple<char, string>>() {
                new Tuple<char, string>('N', "不允许"),
                new Tuple<char, string>('Y', "允许"),
            };
            // The permission picker starts on its first entry, 'N'.
            SelectedPermitFlagValue = PermitFlagDataSource.First().Item1;
        }

        #region 账户委托权限

        /// <summary>
        /// Choices for the order-entry permission flag. The setter is internal and only notifies
        /// when given a new instance.
        /// </summary>
        private ObservableCollection<Tuple<char, string>> permitFlagDataSource;
        public ObservableCollection<Tuple<char, string>> PermitFlagDataSource {
            get { return permitFlagDataSource; }
            internal set {
                if (this.permitFlagDataSource != value) {
                    this.permitFlagDataSource = value;
                    base.OnPropertyChanged("PermitFlagDataSource");
                }
            }
        }

        /// <summary>
        /// Dependency property that defaults to 'N' and binds two-way. EditingInfo loads it from
        /// the row, and UpdateAuthcodeInfo sends it as PermitFlag and writes it back to the row and
        /// the user context.
        /// </summary>
        public static readonly DependencyProperty SelectedPermitFlagValueProperty =
        DependencyProperty.Register("SelectedPermitFlagValue",
          typeof(char), typeof(DefaultWindow),
          new FrameworkPropertyMetadata('N', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public char SelectedPermitFlagValue {
            get { return (char)GetValue(SelectedPermitFlagValueProperty); }
            set { SetValue(SelectedPermitFlagValueProperty, value); }
        }

        public event PropertyChangedHandler SelectedPermitFlagValueChanged;

        #endregion

        /// <summary>
        /// On first activation the window loads the whole authcode list, with no filter.
        /// </summary>
        protected override void OnFirstActived() {
            QueryLoginClientInfo();
        }

        /// <summary>
        /// Fetches the authcode rows, filtered by login ID when queryText holds non-blank text, and
        /// replaces LoginClientInfos with rows built from the answer. Unlike the other handlers, a
        /// failed request is logged and then rethrown as a new exception instead of being shown in
        /// a message box, so the caller receives the failure.
        /// </summary>
        private void QueryLoginClientInfo(string queryText = null) {
            QRYLoginClientInfoANS ans;
            try {
                var req = new QRYLoginClientInfoREQ();
                if (!string.IsNullOrWhiteSpace(queryText)) {
                    req.LoginID = queryText;
                }
                ans = RequestCenter.ReqCenter.Request(req) as QRYLoginClientInfoANS;
            }
            catch (Exception ex) {
                LogHelper.LogErrMsg("查询授权码信息失败，请稍候再试。错误信息：{0}", ex);
                throw new Exception("查询授权码信息失败，请稍候再试。", ex);
            }
            // The list is replaced before the answer's group is checked, so an answer with no
            // group shows an empty grid. SelectedLoginClientInfo is not reset here and can still
            // point to a row of the old list.
            LoginClientInfos = new ObservableCollection<LoginClientInfo>();
            if (ans.LoginClientInfoGroup == null) { return; }
            var items = ans.LoginClientInfoGroup;
            foreach (QRYLoginClientInfoANS.LoginClientInfo.LoginClientInfoItem item in items) {
                // LastLoginDate and OpenDate turn a missing value or -1 into DateTime.MinValue and
                // convert anything else with DateTimeHelper; a missing PermitFlag becomes 'N'.
                LoginClientInfos.Add(new LoginClientInfo {
                    AcctCount = item.AcctCount,
                    AcctIDNum = item.AcctIdNum,
                    Authcode = item.AuthCode,
                    ClientType = item.ClientType,
                    AuthCodeType = item.AuthCodeType,
                    PermissionStatus = item.PermissionStatus,
                    ExpireDate = item.ExpireDate,
                    LoginStatus = item.LoginStatus,
                    IsSelected = false,
                    LoginID = item.LoginID,
                    Memo = item.memo,

                    Address = item.Address,
                    Email = item.Email,
                    LastLoginDate = (item.LastLoginDate == null || item.LastLoginDate.Value == -1) ? DateTime.MinValue : DateTimeHelper.ToDateTime(item.LastLoginDate.Value),
                    LastLoginIP = item.LastLoginIP,
                    MobilePhone = item.MobilePhone,
                    OpenDate = (item.OpenDate == null || item.OpenDate.Value == -1) ? DateTime.MinValue : DateTimeHelper.ToDateTime(item.OpenDate.Value),
                    PreReserveMsg = item.PreReserveMsg,
                    Telephone = item.Telephone,

                    // 账户委托权限
                    PermitFlag = item.PermitFlag == null ? 'N' : item.PermitFlag.Value,
                });
            }
        }

        /// <summary>
        /// Asks for a count in the BatchModify window and, only when the window returns true, sends
        /// one SetLoginClientInfo request with UpdateFlag '2' holding one item per selected row.
        /// The rows' AcctIDNum is changed locally only after the server accepts; a failed answer or
        /// an exception leaves the rows unchanged.
        /// </summary>
        private void BatchModifyAcctCount() {
            var wnd = new BatchModify();
            bool? result = wnd.ShowDialog(this); // 弹出批量设定允许账户数窗口

            if (result == true) { // 判断是否点击确定
                try {
                    //批量修改允许账户数
                    var req = new SetLoginClientInfoREQ();
                    req.SetLoginClientInfoGroup = new SetLoginClientInfoREQ.SetLoginClientInfo();
                    req.UpdateFlag = '2'; // 允许账户数
                    foreach (var clientInfo in LoginClientInfos.Where(x => x.IsSelected)) {
                        // The count is cast to short; each item also sends the row's current
                        // ClientType and memo along with the new count.
                        req.SetLoginClientInfoGroup.Items.Add(new SetLoginClientInfoREQ.SetLoginClientInfo.SetLoginClientInfoItem {
                            AcctIdNum = (short)wnd.Count, // 账户数
                            AuthCode = clientInfo.Authcode, // 授权码
                            ClientType = (short)clientInfo.ClientType, // 账户类型
                            memo = clientInfo.Memo
                        });
                    }
                    var ans = RequestCenter.ReqCenter.Request(req) as SetLoginClientInfoANS;
                    // A null answer (a reply of another type) and a reported failure share one
                    // message. errMsg is empty when there is no ErrorMessage to read.
                    if (ans == null || ans.ResponseFailed()) {
                        var errMsg = (ans == null || ans.ErrorMessage == null) ? "" : ans.ErrorMessage.ErrMsg.ToString();
                        MessageBox.Show(string.Format("批量设置允许账户个数失败，{0}。", errMsg), "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                        LogHelper.LogErrMsg("批量设置允许账户个数失败，请稍候再试。错误信息：{0}", errMsg);
                        return;
                    }
                    MessageBox.Show("批量设置允许账户个数成功。", "提示信息", MessageBoxButton.OK, MessageBoxImage.Information);
                    foreach (var clientInfo in LoginClientInfos.Where(x => x.IsSelected)) {
                        clientInfo.AcctIDNum = wnd.Count;
                    }
                }
                catch (Exception ex) {
                    MessageBox.Show(string.Format("批量设置允许账户个数失败。{0}", ex.Message), "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                    LogHelper.LogErrMsg(ex);
                }
            }
        }

        /// <summary>
        /// Same pattern with UpdateFlag '3': one request carries the new login password once and
        /// one authcode item per selected row. Nothing in the local rows changes on success.
        /// </summary>
        private void BatchModifyPassword() {
            var wnd = new PasswordModify();
            bool? result = wnd.ShowDialog(this); // 弹出登陆窗口

            if (result == true) { // 判断是否点击确定
                try {
                    //批量修改登陆密码
                    var req = new SetLoginClientInfoREQ();
                    req.SetLoginClientInfoGroup = new SetLoginClientInfoREQ.SetLoginClientInfo();
                    req.UpdateFlag = '3'; // 登陆密码
                    req.NewPassword = wnd.LoginNewPwd;  // 新密码
                    foreach (var clientInfo in LoginClientInfos.Where(x => x.IsSelected)) {
                        req.SetLoginClientInfoGroup.Items.Add(new SetLoginClientInfoREQ.SetLoginClientInfo.SetLoginClientInfoItem {
                            AuthCode = clientInfo.Authcode, // 授权码
                        });
                    }
                    var ans = RequestCenter.ReqCenter.Request(req) as SetLoginClientInfoANS;
                    if (ans == null || ans.ResponseFailed()) {
                        var errMsg = (ans == null || ans.ErrorMessage == null) ? "" : ans.ErrorMessage.ErrMsg.ToString();
                        MessageBox.Show(string.Format("批量修改用户密码失败，{0}。", errMsg), "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                        LogHelper.LogErrMsg("批量修改用户密码失败，请稍候再试。错误信息：{0}", errMsg);
                        return;
                    }
                    MessageBox.Show("批量修改用户密码成功。", "提示信息", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch (Exception ex) {
                    MessageBox.Show(string.Format("批量修改用户密码失败。{0}", ex.Message), "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                    LogHelper.LogErrMsg(ex);
                }
            }
        }

        /// <summary>
        /// Moves the grid's selection down one row; the command's can-execute check keeps the index
        /// inside the list.
        /// </summary>
        private void MoveDownAccount() {
            AccountDataGrid.SelectedIndex++;
        }

        /// <summary>
        /// Moves the selection up one row; the command is disabled on the first row.
        /// </summary>
        private void MoveUpAccount() {
            AccountDataGrid.SelectedIndex--;
        }

        /// <summary>
        /// Starts an authcode edit only when the double-click lands inside a DataGridRow, so clicks
        /// on headers or empty space do nothing.
        /// </summary>
        private void AuthcodeDataGridMouseDoubleClick(object sender, MouseButtonEventArgs e) {
            var clickedElem = e.MouseDevice.DirectlyOver;
            var clickedRow = ControlHelper.TryFindParent<DataGridRow>(clickedElem as DependencyObject);
            if (clickedRow != null) {
                EditingInfo();
            }
        }

        //更新授权码信息
        private void UpdateAuthcodeInfo() {
            // Checks the edit properties, sends them as a single UpdateFlag '1' item, and on
            // success copies them into EditingClientInfo, ends the edit and refreshes the row. A
            // failed check or a failed request keeps IsEditing set, so the user can correct the
            // values and confirm again.
            if (!IsEditing) { return; }
            try {
                if (string.IsNullOrWhiteSpace(LoginID)) {
                    MessageBox.Show("请填写登录账号");
                    return;
                }

                // Checks run in this order: login ID present, count at most 99, login ID at most
                // 20 and memo at most 200 as measured by Functions.GetStringByteLength. Example:
                // AcctIDNum 100 stops here with a message, and no request is sent.
                var maxLimit = 99;
                if (AcctIDNum > maxLimit) {
                    MessageBox.Show("允许账户个数不能超过99");
                    return;
                }

                var loginIDlimit = 20;
                var loginIDlength = Functions.GetStringByteLength(LoginID);
                if (loginIDlength > loginIDlimit) {
                    MessageBox.Show("登录账号长度超过了20个字符长度");
                    return;
                }

                var memoLimit = 200;
                var memoLength = Functions.GetStringByteLength(Memo);
                if (memoLength > memoLimit) {
                    MessageBox.Show("备注长度超过了200个字符长度");
                    return;
                }

                var req = new SetLoginClientInfoREQ();
                req.UpdateFlag = '1'; // 设置账户
                req.SetLoginClientInfoGroup = new SetLoginClientInfoREQ.SetLoginClientInfo();
                // The authcode is read from SelectedLoginClientInfo, while the results are written
                // to EditingClientInfo. They are the same row as long as the authcode selection
                // has not changed since EditingInfo.
                SetLoginClientInfoREQ.SetLoginClientInfo.SetLoginClientInfoItem item = new SetLoginClientInfoREQ.SetLoginClientInfo.SetLoginClientInfoItem {
                    AcctIdNum = (short)AcctIDNum, //账户数
                    LoginID = LoginID,    //登录账号
                    AuthCode = SelectedLoginClientInfo.Authcode, // 授权码
                    ClientType = (short)ClientType, //账户类型
                    ExpireDate = ExpireDate, //过期时间
                    PermissionStatus = (short)PermissionStatus,  // 允许状态
                    AuthCodeType = AuthCodeType,  // 授权类型
                    memo = Memo,  // 备注信息

                    // 账户委托权限
                    PermitFlag = SelectedPermitFlagValue,
                };
                req.SetLoginClientInfoGroup.Items.Add(item);

                var ans = RequestCenter.ReqCenter.Request(req) as SetLoginClientInfoANS;

                if (ans == null || ans.ResponseFailed()) {
                    var errMsg = (ans == null || ans.ErrorMessage == null) ? "" : ans.ErrorMessage.ErrMsg.ToString();
                    MessageBox.Show(string.Format("设置授权码信息失败，{0}。", errMsg), "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                    LogHelper.LogErrMsg("设置授权码信息失败，请稍候再试。错误信息：{0}", errMsg);
                    return;
                }
                MessageBox.Show("设置授权码信息成功。", "提示信息", MessageBoxButton.OK, MessageBoxImage.Information);
                // Row fields change only after success. The edit marker is reset to ' ' before the
                // template refresh below, so the row is redrawn from its updated values.
                EditingClientInfo.AcctIDNum = AcctIDNum;
                EditingClientInfo.ClientType = ClientType;
                EditingClientInfo.AuthCodeType = AuthCodeType;
                EditingClientInfo.ExpireDate = ExpireDate;
                EditingClientInfo.PermissionStatus = PermissionStatus;
                EditingClientInfo.LoginID = LoginID;
                EditingClientInfo.Memo = Memo;
                EditingClientInfo.AddOrUpdate = ' ';

                // 账户委托权限
                EditingClientInfo.PermitFlag = SelectedPermitFlagValue;

                var index = LoginClientInfos.IndexOf(EditingClientInfo);
                ControlHelper.RefreshDataGridRowTemplate(AuthcodeDataGrid, index);
                IsEditing = false;
                IsOKButtonFocus = false; //还原确定按钮tab键选择状态;

                // The chosen permission flag is also stored in the global user context.
                Cubic.GlobalInfo.GlobalContext.UserContext.PermitFlag = SelectedPermitFlagValue;
            }
            catch (Exception ex) {
                MessageBox.Show(string.Format("设置授权码信息失败，{0}", ex.Message), "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                LogHelper.LogErrMsg(ex);
            }
        }

        /// <summary>
        /// Rebuilds the attach choices: a '-' placeholder with InternalAccountID -1, then copies of
        /// the selection's accounts whose attribute is 'S'. The previous choice is looked up by
        /// InternalAccountID in the new list; with no previous choice, the placeholder is picked.
        /// Example: a previous choice with ID 7 maps to the new copy with ID 7, or to null when no
        /// 'S' account has that ID.
        /// </summary>
        public void InitAttachAcct() {
            MyAttachAccts = new AttachAccts();
            var accounts = SelectedLoginClientInfo.ClientAcounts;
            MyAttachAccts.Add(new LoginClientAccount {
                AcctID = "-",
                InternalAccountID = -1,
            });
            // The picker holds new copies, not the grid's row objects, so a selected attachment is
            // always matched by InternalAccountID and never by reference.
            foreach (var account in accounts.Where(x => x.AcctAttribute == 'S')) {
                LoginClientAccount one = new LoginClientAccount();
                one.AcctName = account.AcctName;
                one.AcctID = account.AcctID;
                one.ThirdSystemID = account.ThirdSystemID;
                one.AcctAttribute = account.AcctAttribute;
                one.CurrencyID = account.CurrencyID;
                one.InternalAccountID = account.InternalAccountID;
                if (one.AcctAttribute == 'S') {
                    MyAttachAccts.Add(one);
                }
            }
            SelectedAttachAcct = SelectedAttachAcct != null
                ? MyAttachAccts.FirstOrDefault(x => x.InternalAccountID == SelectedAttachAcct.InternalAccountID)
                : MyAttachAccts.FirstOrDefault();
        }

        //更新账户信息
        private void UpdateAccountInfo() {
            // A char value of 0 means no account attribute has been chosen.
            if (AcctAttribute == 0) {
                MessageBox.Show("账号属性不能为空", "提示", MessageBoxButton.OK, MessageBoxImage.Warning,
                    MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly); return;
            }
            // Counter, currency and account number are only required for new rows, because an edit
            // sends the values stored on the row.
            if (string.IsNullOrEmpty(ThirdSystemID) && EditingClientAccount.AddOrUpdate == 'A') {
                MessageBox.Show("第三方柜台不能为空", "提示", MessageBoxButton.OK, MessageBoxImage.Warning,
                    MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly); return;
            }
            if (string.IsNullOrEmpty(CurrencyID) && EditingClientAccount.AddOrUpdate == 'A') {
                MessageBox.Show("币种不能为空", "提示", MessageBoxButton.OK, MessageBoxImage.Warning,
                    MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly); return;
            }
            if (string.IsNullOrEmpty(AcctName)) {
                MessageBox.Show("账户名不能为空", "提示", MessageBoxButton.OK, MessageBoxImage.Warning,
                    MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly); return;
            }
            // The name may be at most 100, as measured by Functions.GetStringByteLength.
            var nameLimit = 100;
            var nameLength = Functions.GetStringByteLength(AcctName);
            if (nameLength > nameLimit) {
                MessageBox.Show("账号名称长度超过了100个字符长度", "提示", MessageBoxButton.OK, MessageBoxImage.Warning,
                    MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly); 
                return;
            }
            if (string.IsNullOrEmpty(AcctID) && EditingClientAccount.AddOrUpdate == 'A') {
                MessageBox.Show("资金账号不能为空", "提示", MessageBoxButton.OK, MessageBoxImage.Warning,
                    MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly); return;
            }
            // Sends one SETLoginClientAccount item: UpdateFlag '0' for a new row (AddOrUpdate
            // 'A'), '2' for an edit. For edits, account number, currency and counter come from the
            // row itself, so only name, attribute, attachment and password can change. On success
            // the row is updated and marked 'D', and ClientAcounts is rebuilt from the editing
            // authcode's list before the edit flags are cleared.
            try {
                var req = new SETLoginClientAccountREQ();
                var reqPara = new SETLoginClientAccountREQ.SetLoginClientAccountInfo();
                // A new row's SequenceNo is one more than the highest in the list. Example:
                // numbers 1, 2 and 5 give 6. The attachment goes out as null for none or the
                // placeholder. PasswordFlag is 'Y' only when the authcode's ClientType is 1.
                reqPara.Items.Add(new SETLoginClientAccountREQ.SetLoginClientAccountInfo.SetLoginClientAccountInfoItem() {
                    InternalAcctId = EditingClientAccount.InternalAccountID,  //客户委托识别码
                    UpdateFlag = EditingClientAccount.AddOrUpdate == 'A' ? '0' : '2',    //设置账户fags(0:增加 1:删除 2:修改)
                    AcctAttribute = AcctAttribute,    //账户属性
                    AcctID = EditingClientAccount.AddOrUpdate == 'A' ? AcctID : EditingClientAccount.AcctID,         //账户号码
                    AcctName = AcctName,        //账户名称
                    AuthCode = EditingClientInfo.Authcode,        //授权码
                    CurrencyID = EditingClientAccount.AddOrUpdate == 'A' ? CurrencyID : EditingClientAccount.CurrencyID,  //币种ID
                    ThirdSystemId = EditingClientAccount.AddOrUpdate == 'A' ? ThirdSystemID : EditingClientAccount.ThirdSystemID,   //第三方系统Id
                    SequenceNo = EditingClientAccount.AddOrUpdate == 'A' ? SelectedLoginClientInfo.ClientAcounts.Max(x => x.SequenceNo + 1) : EditingClientAccount.SequenceNo,  //排序
                    AttachInternalAcctId = (SelectedAttachAcct == null || SelectedAttachAcct.InternalAccountID == -1) ? null : (long?)SelectedAttachAcct.InternalAccountID,
                    PasswordFlag = SelectedLoginClientInfo.ClientType == 1 ? 'Y' : 'N',  // 客户登陆密码标志
                    TradePwd = PassWord // 客户交易密码
                });

                req.SetLoginClientAccountInfoGroup = reqPara;
                var ans = RequestCenter.ReqCenter.Request(req) as SETLoginClientAccountANS;

                if (ans == null || ans.ResponseFailed()) {
                    var errMsg = (ans == null || ans.ErrorMessage == null) ? "" : ans.ErrorMessage.ErrMsg.ToString();
                    MessageBox.Show(string.Format("修改账户信息失败，{0}。", errMsg), "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                    LogHelper.LogErrMsg("修改账户信息失败，请稍候再试。错误信息：{0}", errMsg);
                    return;
                }
                MessageBox.Show("修改账户信息成功。", "提示信息", MessageBoxButton.OK, MessageBoxImage.Information);

                // ClientAcounts becomes a fresh collection, filled below from
                // EditingClientInfo.ClientAcounts. From here on the grid's collection and the
                // authcode's own list are separate instances holding the same rows.
                ClientAcounts = new ObservableCollection<LoginClientAccount>();
                if (EditingClientAccount.AddOrUpdate == 'A') {
                    EditingClientAccount.AcctID = AcctID;
                    EditingClientAccount.CurrencyID = CurrencyID;
                    EditingClientAccount.ThirdSystemID = ThirdSystemID;
                    EditingClientAccount.AcctAttribute = AcctAttribute;
                    EditingClientInfo.AcctCount++;

                    // The new row's number is computed the same way as in the request, and its
                    // internal ID is taken from the first item of the answer group.
                    EditingClientAccount.SequenceNo = SelectedLoginClientInfo.ClientAcounts.Max(x => x.SequenceNo + 1);
                    EditingClientAccount.InternalAccountID = ans.SetLoginClientAccountANSInfoGroup.FirstOrDefault().InternalAcctId;
                    EditingClientAccount.DisplayPassWord = SelectedLoginClientInfo.ClientType == 1 ? "******" : "";
                }

                EditingClientAccount.AcctName = AcctName;
                // 'D' ends the row's add/update state. Locally, no attachment is stored as
                // internal ID 0 with a null account number, while the request sent null.
                EditingClientAccount.AddOrUpdate = 'D';
                EditingClientAccount.AttachInternalAcctId = SelectedAttachAcct != null && SelectedAttachAcct.InternalAccountID != -1 ? SelectedAttachAcct.InternalAccountID : 0;
                EditingClientAccount.AttachAcctId = SelectedAttachAcct != null && SelectedAttachAcct.InternalAccountID != -1 ? SelectedAttachAcct.AcctID : null;
                foreach (var clientAcount in EditingClientInfo.ClientAcounts) {
                    ClientAcounts.Add(clientAcount);
                }
                // When the row is missing from the rebuilt list, the method returns with IsEditing
                // and IsAccountEditing still set.
                var index = ClientAcounts.IndexOf(EditingClientAccount);
                if (index < 0) { return; }
                IsEditing = false;
                IsAccountEditing = false;
                IsOKButtonFocus = false; //还原确定按钮tab键选择状态;
            }
            catch (Exception ex) {
                MessageBox.Show(string.Format("修改账户信息失败，{0}。", ex.Message), "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                LogHelper.LogErrMsg("修改账户信息失败，请稍候再试。错误信息：{0}", ex.Message);
            }
        }

        /// <summary>
        /// Discards an authcode edit. The row still holds its old values because edits live in the
        /// window's properties, so only the marker is reset and the row refreshed.
        /// </summary>
        private void CancelAuthcodeEdit() {
            if (!IsEditing) { return; }
            EditingClientInfo.AddOrUpdate = ' ';
            var index = LoginClientInfos.IndexOf(EditingClientInfo);
            ControlHelper.RefreshDataGridRowTemplate(AuthcodeDataGrid, index);
            IsEditing = false;
            IsCancelButtonFocus = false; //还原取消按钮tab键选择状态;
        }

        /// <summary>
        /// Needs both edit flags. A row being added is removed from the authcode's list. An
        /// existing row gets its marker reset and its attribute restored from _oldAcctAttribute,
        /// because attribute changes were written into it as they happened; every other edited
        /// value only ever lived in the window's properties.
        /// </summary>
        private void CancelAccountEdit() {
            if (!IsEditing) { return; }
            if (!IsAccountEditing) { return; }

            if (EditingClientAccount.AddOrUpdate == 'A') {
                EditingClientInfo.ClientAcounts.Remove(EditingClientAccount);
            }
            else {
                EditingClientAccount.AddOrUpdate = 'D';
                EditingClientAccount.AcctAttribute = _oldAcctAttribute;
                var index = EditingClientInfo.ClientAcounts.IndexOf(EditingClientAccount);
                // When the row cannot be found, the method returns with both edit flags still set.
                if (index < 0) { return; }
                ControlHelper.RefreshDataGridRowTemplate(AccountDataGrid, index);
            }
            IsEditing = false;
            IsAccountEditing = false;
            IsCancelButtonFocus = false; //还原取消按钮tab键选择状态;
        }

        // 编辑授权码信息
        private void EditingInfo() {
            // Starts an authcode edit by copying the selected row's values, including its
            // permission flag, into the edit properties and marking the row 'U', then refreshes
            // that row so it picks up the marker. Does nothing while any edit is open.
            if (IsEditing) { return; }
            IsEditing = true;
            EditingClientInfo = SelectedLoginClientInfo;
            EditingClientInfo.AddOrUpdate = 'U';
            LoginID = EditingClientInfo.LoginID;
            AcctIDNum = EditingClientInfo.AcctIDNum;
            ClientType = EditingClientInfo.ClientType;
            ExpireDate = EditingClientInfo.ExpireDate;
            PermissionStatus = EditingClientInfo.PermissionStatus;
            AuthCodeType = EditingClientInfo.AuthCodeType;
            Memo = EditingClientInfo.Memo;
            // 账户委托权限
            SelectedPermitFlagValue = EditingClientInfo.PermitFlag;
            var index = LoginClientInfos.IndexOf(EditingClientInfo);
            if (index < 0) { return; }
            ControlHelper.RefreshDataGridRowTemplate(AuthcodeDataGrid, index);
        }

        // 编辑账户信息
        private void EditAccount() {
            // Starts an account edit on the grid's selected row. EditingClientAccount is set
            // before AcctAttribute so the attribute's change handler writes into this row, and the
            // old attribute is saved from the row after that. SelectedAttachAcct is first set to
            // the row whose internal ID matches the stored attachment; InitAttachAcct then
            // replaces it with the picker copy that has the same ID.
            if (IsEditing) { return; }
            IsEditing = true;
            IsAccountEditing = true;
            EditingClientInfo = SelectedLoginClientInfo;
            EditingClientAccount = SelectedLoginClientAccount;
            EditingClientAccount.AddOrUpdate = 'U';
            AcctName = EditingClientAccount.AcctName;
            AcctAttribute = EditingClientAccount.AcctAttribute;
            PassWord = EditingClientAccount.PassWord;
            _oldAcctAttribute = EditingClientAccount.AcctAttribute;
            SelectedAttachAcct = SelectedLoginClientInfo.ClientAcounts.FirstOrDefault(x => x.InternalAccountID == EditingClientAccount.AttachInternalAcctId);
            InitAttachAcct();
            var index = EditingClientInfo.ClientAcounts.IndexOf(EditingClientAccount);
            if (index < 0) { return; }
            ControlHelper.RefreshDataGridRowTemplate(AccountDataGrid, index);
        }

        //添加账户
        private void AddAccount() {
            // Refuses, before the edit lock is checked, when the selection already holds AcctIDNum
            // accounts or more. Example: AcctIDNum 3 with 3 accounts shows the limit warning.
            // Otherwise builds a blank row marked 'A', resets the edit properties to the first
            // entry of each lookup list, inserts the row at the top and refreshes it.
            if (SelectedLoginClientInfo.ClientAcounts.Count >= SelectedLoginClientInfo.AcctIDNum) {
                MessageBox.Show("当前授权码已达到最大支持账户数上限", "提示", MessageBoxButton.OK, MessageBoxImage.Warning,
                    MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly); return;
            }
            if (IsEditing) { return; }
            IsEditing = true;
            IsAccountEditing = true;
            EditingClientInfo = SelectedLoginClientInfo;
            EditingClientAccount = new LoginClientAccount();
            AcctName = string.Empty;
            ThirdSystemID = ThirdSystemIDs.FirstOrDefault().ThirdSystemID;
            AcctID = string.Empty;
            // Takes the first character of the first attribute constant's InteriorId. Setting it
            // runs the change handler against the new row, which is why EditingClientAccount is
            // created first.
            AcctAttribute = AcctAttributes.FirstOrDefault().InteriorId.First();
            CurrencyID = CurrencyIDs.FirstOrDefault().InteriorId;
            SelectedAttachAcct = null;
            EditingClientAccount.AddOrUpdate = 'A';
            SelectedLoginClientInfo.ClientAcounts.Insert(0, EditingClientAccount);
            ClientAcounts = SelectedLoginClientInfo.ClientAcounts;
            // Runs a layout pass so the grid lays out the newly inserted row before its template
            // is refreshed.
            AccountDataGrid.UpdateLayout();
            var index = SelectedLoginClientInfo.ClientAcounts.IndexOf(EditingClientAccount);
            if (index < 0) { return; }
            ControlHelper.RefreshDataGridRowTemplate(AccountDataGrid, index);
        }

        /// <summary>
        /// Starts an account edit only when the double-click lands inside a DataGridRow.
        /// </summary>
        private void AcctountDataGridMouseDoubleClick(object sender, MouseButtonEventArgs e) {
            var clickedElem = e.MouseDevice.DirectlyOver;
            var clickedRow = ControlHelper.TryFindParent<DataGridRow>(clickedElem as DependencyObject);
            if (clickedRow != null) {
                EditAccount();
            }
        }

        /// <summary>
        /// 取得GlobalConst名称
        /// </summary>
        /// <param name="constName">常量名称</param>
        /// <param name="interiorId">常量值</param>
        /// <returns></returns>
        private string TransferGlobalConst(string constName, string interiorId) {
            // Returns the display name of the matching constant, or an empty string when none
            // matches, so the delete prompt can still be built.
            var constItem = GlobalConst.GetGlobalConst(constName, interiorId);
            if (constItem != null) {
                return constItem.DisplayName;
            }
            return "";
        }

        private void ButtonDelete_Click(object sender, RoutedEventArgs e) {
            // Builds a confirmation listing the selected account's number, name, attribute,
            // counter and currency; No is the default button and any answer other than Yes
            // cancels. On confirmation it sends UpdateFlag '1' and, on success, removes the row
            // and decrements the authcode's AcctCount.
            var thirdSystem = GlobalInfo.ThirdSystemID.Where(x => x.ThirdSystemID == SelectedLoginClientAccount.ThirdSystemID).FirstOrDefault();
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("是否删除以下账户？");
            sb.AppendLine(string.Format("      账号：{0}", SelectedLoginClientAccount.AcctID));
            sb.AppendLine(string.Format("      姓名：{0}", SelectedLoginClientAccount.AcctName));
            sb.AppendLine(string.Format("账户属性：{0}", TransferGlobalConst("AcctAttribute", SelectedLoginClientAccount.AcctAttribute.ToString())));
            sb.AppendLine(string.Format("连接柜台：{0}", thirdSystem == null ? "" : thirdSystem.ThirdSystemName));
            sb.AppendLine(string.Format("      币种：{0}", TransferGlobalConst("CurrencyID", SelectedLoginClientAccount.CurrencyID)));
            if (MessageBox.Show(sb.ToString(), "提示信息", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) != MessageBoxResult.Yes) {
                return;
            }

            try {
                var req = new SETLoginClientAccountREQ();
                req.SetLoginClientAccountInfoGroup = new SETLoginClientAccountREQ.SetLoginClientAccountInfo();
                req.SetLoginClientAccountInfoGroup.Items.Add(new SETLoginClientAccountREQ.SetLoginClientAccountInfo.SetLoginClientAccountInfoItem() {
                    AcctAttribute = SelectedLoginClientAccount.AcctAttribute,
                    AcctID = SelectedLoginClientAccount.AcctID,
                    AcctName = SelectedLoginClientAccount.AcctName,
                    AuthCode = SelectedLoginClientInfo.Authcode,
                    CurrencyID = SelectedLoginClientAccount.CurrencyID,
                    InternalAcctId = SelectedLoginClientAccount.InternalAccountID,
                    ThirdSystemId = SelectedLoginClientAccount.ThirdSystemID,
                    UpdateFlag = '1',
                });
                var ans = RequestCenter.ReqCenter.Request(req) as SETLoginClientAccountANS;

                if (ans == null || ans.ResponseFailed()) {
                    var errMsg = (ans == null || ans.ErrorMessage == null) ? "" : ans.ErrorMessage.ErrMsg.ToString();
                    MessageBox.Show(string.Format("删除资金账户信息失败，{0}。", errMsg), "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                    LogHelper.LogErrMsg("删除资金账户信息失败，请稍候再试。错误信息：{0}", errMsg);
                    return;
                }
                MessageBox.Show("删除资金账户信息成功。", "提示信息", MessageBoxButton.OK, MessageBoxImage.Information);
                // Removed from both collections because after UpdateAccountInfo they can be
                // different instances; when they are the same instance, the second Remove finds
                // nothing.
                SelectedLoginClientInfo.ClientAcounts.Remove(SelectedLoginClientAccount);
                ClientAcounts.Remove(SelectedLoginClientAccount);
                SelectedLoginClientInfo.AcctCount--;
            }
            catch (Exception ex) {
                MessageBox.Show(string.Format("删除失败，请稍候再试。"), "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                LogHelper.LogErrMsg(ex);
            }
        }

        /// <summary>
        /// Clears the global main-window reference set in the constructor before the base disposal
        /// runs.
        /// </summary>
        public override void OnDispose() {
            GlobalInfo.MainWindow = null;
            base.OnDispose();
        }

        /// <summary>
        /// True only when no row is unselected, which includes an empty list. Example: rows [true,
        /// false] give false, and if the flag was true, its setter then deselects every row.
        /// </summary>
        public void RefreshIsAllSelected() {
            if (LoginClientInfos.FirstOrDefault(x => !x.IsSelected) == null) {
                IsAllAuthcodeSelected = true;
            }
            else {
                IsAllAuthcodeSelected = false;
            }
        }

        /// <summary>
        /// While an account edit is open, mouse presses on the authcode grid are marked handled so
        /// the authcode selection cannot change.
        /// </summary>
        private void AuthcodeDataGrid_OnPreviewMouseDown(object sender, MouseButtonEventArgs e) {
            if (IsAccountEditing) {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Shows the futures settings panel for attribute 'F' and the stock panel for any other
        /// attribute; with no account selected, the panels stay as they are.
        /// </summary>
        private void AccountDataGrid_OnSelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (SelectedLoginClientAccount == null) { return; }
            if (SelectedLoginClientAccount.AcctAttribute == 'F') {
                futureSetting.Visibility = System.Windows.Visibility.Visible;
                stockSetting.Visibility = System.Windows.Visibility.Collapsed;
            }
            else {
                futureSetting.Visibility = System.Windows.Visibility.Collapsed;
                stockSetting.Visibility = System.Windows.Visibility.Visible;
            }
        }

        // 账户信息Tab键焦点定位到确定按钮
        private void AcctDataGrid_PreviewKeyDown(object sender, KeyEventArgs e) {
            // Tab and Return are handled here and passed to AccountDataGridTabNext, and are marked
            // handled so the grid's own key navigation does not run for them.
            if (e.Key == Key.Tab) {
                e.Handled = true;
                AccountDataGridTabNext(Key.Tab);
            }
            if (e.Key == Key.Return) {
                e.Handled = true;
                AccountDataGridTabNext(Key.Return);
            }
        }

        /// <summary>
        /// 账户信息Grid Tab键切换焦点
        /// </summary>
        /// <param name="keyName">当前按键枚举</param>
        private void AccountDataGridTabNext(Key keyName) {
            // Works with the next column's DisplayIndex (current + 1). Targets 1–2 focus the name
            // and password text boxes, 3–5 the combo boxes, 6 on Tab the confirm button, and 7 on
            // Tab after confirm the cancel button. Return at 7 confirms or cancels depending on
            // which button flag is set. Example: Tab from DisplayIndex 2 gives 3 and focuses that
            // cell's combo box.
            DataGridCellInfo selCellInfo = AccountDataGrid.CurrentCell;
            var currentCellColumnDisplayIndex = selCellInfo.Column.DisplayIndex + 1; //当前焦点列DisplayIndex

            // Existing rows ('U') skip target 4 and jump to 6. Example: Tab from DisplayIndex 3
            // gives 4, which becomes 6, so focus moves to the confirm button.
            if (EditingClientAccount.AddOrUpdate == 'U' && currentCellColumnDisplayIndex == 4) {
                currentCellColumnDisplayIndex = 6; //修改账户属性不可用
            }
            //焦点定位到账号
            if (currentCellColumnDisplayIndex == 0) {
                // A DisplayIndex of -1 gives target 0: the first cell is focused and the target is
                // recalculated from the new current cell.
                var allTextBox = ControlHelper.GetJustCell(AccountDataGrid, AccountDataGrid.SelectedIndex, currentCellColumnDisplayIndex);
                allTextBox.Focus();
                currentCellColumnDisplayIndex = AccountDataGrid.CurrentCell.Column.DisplayIndex + 1;
            }
            if (currentCellColumnDisplayIndex == 1 || currentCellColumnDisplayIndex == 2) {
                //姓名,密码
                var allTextBox = ControlHelper.GetJustCell(AccountDataGrid, AccountDataGrid.SelectedIndex, currentCellColumnDisplayIndex);
                var txt = ControlHelper.GetVisualChild<TextBox>(allTextBox);
                if (txt != null) {
                    txt.Focus();
                }
            }
            else if (currentCellColumnDisplayIndex == 3 || currentCellColumnDisplayIndex == 4 || currentCellColumnDisplayIndex == 5) {
                //账户类型 币种 连接柜台
                var allTextBox = ControlHelper.GetJustCell(AccountDataGrid, AccountDataGrid.SelectedIndex, currentCellColumnDisplayIndex);
                var comboBox = ControlHelper.GetVisualChild<ComboBox>(allTextBox);
                if (comboBox != null) {
                    comboBox.Focus();
                }
            }
            else if (currentCellColumnDisplayIndex == 6 && keyName == Key.Tab) {
                //移动焦点到确定按钮
                var currentCell = ControlHelper.GetJustCell(AccountDataGrid, AccountDataGrid.SelectedIndex, currentCellColumnDisplayIndex);
                // Buttons are matched by their Content text: the first button in the cell must
                // read "确定" to take focus.
                Button sureButton = currentCell.EnumWPFChildObject<Button>().FirstOrDefault();
                if (sureButton != null && sureButton.Content.ToString() == "确定") {
                    sureButton.Focus();
                    IsOKButtonFocus = true;
                    IsCancelButtonFocus = false;
                }
            }
            else if (currentCellColumnDisplayIndex == 7 && keyName == Key.Tab && IsOKButtonFocus == true) {
                //移动焦点到取消按钮
                var currentCell = ControlHelper.GetJustCell(AccountDataGrid, AccountDataGrid.SelectedIndex, currentCellColumnDisplayIndex - 1);
                // Cancel sits in the same cell as confirm (target - 1) and is taken as the last
                // button in that cell.
                Button cancelButton = currentCell.EnumWPFChildObject<Button>().LastOrDefault();
                if (cancelButton != null && cancelButton.Content.ToString() == "取消") {
                    cancelButton.Focus();
                    IsOKButtonFocus = false;
                    IsCancelButtonFocus = true;
                }
            }

            //回车时按钮动作
            if (keyName == Key.Return && currentCellColumnDisplayIndex == 7 && IsOKButtonFocus == true) {
                //确定更新账户信息
                UpdateAccountInfo();
            }
            // Each Tab branch sets the two button flags as a pair, so after Tab navigation only
            // one of these Return actions can match.
            if (keyName == Key.Return && currentCellColumnDisplayIndex == 7 && IsCancelButtonFocus == true) {
                //取消账户信息的修改
                CancelAccountEdit();
            }
        }

        /// <summary>
        /// 授权信息Grid Tab键Focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AuthcodeDataGrid_OnPreviewKeyDown(object sender, KeyEventArgs e) {
            // Same key handling for the authcode grid, passed on to AuthcodeDataGridTabNext.
            if (e.Key == Key.Tab) {
                e.Handled = true;
                AuthcodeDataGridTabNext(Key.Tab);
            }
            if (e.Key == Key.Return) {
                e.Handled = true;
                AuthcodeDataGridTabNext(Key.Return);
            }
        }

        /// <summary>
        /// 授权信息Grid Tab键切换焦点
        /// </summary>
        /// <param name="keyName">当前按键枚举</param>
        private void AuthcodeDataGridTabNext(Key keyName) {
            // Same scheme for the authcode grid's columns: target 5 is the type combo box, 6 the
            // count text box, 7 on Tab the confirm button, 8 on Tab after confirm the cancel
            // button, and Return at 8 confirms or cancels. Targets 1–3 match no branch, so focus
            // does not move.
            DataGridCellInfo selCellInfo = AuthcodeDataGrid.CurrentCell;
            var currentCellColumnDisplayIndex = selCellInfo.Column.DisplayIndex + 1; //当前焦点列DisplayIndex
            // Target 4 is always moved to 5. Example: Tab from DisplayIndex 3 gives 4, then 5, and
            // focuses the type combo box.
            if (currentCellColumnDisplayIndex == 4) {
                currentCellColumnDisplayIndex = 5; //修改账户属性不可用
            }

            //焦点定位到账号
            if (currentCellColumnDisplayIndex == 0) {
                var allTextBox = ControlHelper.GetJustCell(AuthcodeDataGrid, AuthcodeDataGrid.SelectedIndex, currentCellColumnDisplayIndex);
                allTextBox.Focus();
                // As in the account grid, target 0 focuses the first cell and recalculates the
                // target from the new current cell.
                currentCellColumnDisplayIndex = AuthcodeDataGrid.CurrentCell.Column.DisplayIndex + 1;
            }
            if (currentCellColumnDisplayIndex == 6) {
                //账户数
                var allTextBox = ControlHelper.GetJustCell(AuthcodeDataGrid, AuthcodeDataGrid.SelectedIndex, currentCellColumnDisplayIndex);
                var txt = ControlHelper.GetVisualChild<TextBox>(allTextBox);
                if (txt != null) {
                    txt.Focus();
                }
            }
            else if (currentCellColumnDisplayIndex == 5) {
                //授权类型
                var allTextBox = ControlHelper.GetJustCell(AuthcodeDataGrid, AuthcodeDataGrid.SelectedIndex, currentCellColumnDisplayIndex);
                var comboBox = ControlHelper.GetVisualChild<ComboBox>(allTextBox);
                if (comboBox != null) {
                    comboBox.Focus();
                }
            }
            else if (currentCellColumnDisplayIndex == 7 && keyName == Key.Tab) {
                //移动焦点到确定按钮
                var currentCell = ControlHelper.GetJustCell(AuthcodeDataGrid, AuthcodeDataGrid.SelectedIndex, currentCellColumnDisplayIndex);
                // Confirm is the first button in the cell and must read "确定"; focusing it sets
                // IsOKButtonFocus so the next Tab can reach cancel.
                Button sureButton = currentCell.EnumWPFChildObject<Button>().FirstOrDefault();
                if (sureButton != null && sureButton.Content.ToString() == "确定") {
                    sureButton.Focus();
                    IsOKButtonFocus = true;
                    IsCancelButtonFocus = false;
                }
            }
            else if (currentCellColumnDisplayIndex == 8 && keyName == Key.Tab && IsOKButtonFocus == true) {
                //移动焦点到取消按钮
                var currentCell = ControlHelper.GetJustCell(AuthcodeDataGrid, AuthcodeDataGrid.SelectedIndex, currentCellColumnDisplayIndex - 1);
                // Cancel is the last button in the confirm cell and must read "取消".
                Button cancelButton = currentCell.EnumWPFChildObject<Button>().LastOrDefault();
                if (cancelButton != null && cancelButton.Content.ToString() == "取消") {
                    cancelButton.Focus();
                    IsOKButtonFocus = false;
                    IsCancelButtonFocus = true;
                }
            }

            //回车时按钮动作
            if (keyName == Key.Return && currentCellColumnDisplayIndex == 8 && IsOKButtonFocus == true) {
                //确定更新授权信息
                UpdateAuthcodeInfo();
            }
            // The button flags are set as a pair by the Tab branches, so only one of these Return
            // actions runs after Tab navigation.
            if (keyName == Key.Return && currentCellColumnDisplayIndex == 8 && IsCancelButtonFocus == true) {
                //取消授权信息的修改
                CancelAuthcodeEdit();
            }
        }
    }
}
