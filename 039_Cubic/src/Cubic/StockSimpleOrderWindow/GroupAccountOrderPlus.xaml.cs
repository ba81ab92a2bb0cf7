/*
 * Drives a WPF window that sends one order for each selected account of an account group and
 * manages the resulting group orders. On load it fills the group list, which through
 * SelectedAccountGroupChanged builds one AccountOrderDetail per known account. It then builds the
 * strategy list, seeds AccountGroupOrderSource with a create entry and appends past group orders
 * fetched through RequestCenter. Changes to symbol, side, strategy, quantity, amount, price, rate
 * or market flag are pushed into every detail row by SetInfo. OrderCommand turns the selected rows
 * into OrderItem objects and sends them as a new AccountGroupOrderItem, and the other commands act
 * on the selected group order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.Account;
using QuadeRia.Common.Utils;
using Cubic.Trade;
using System.Windows.Threading;
using Cubic.Quotation;
using Cubic.GlobalInfo;
using QUABETRO;
using Protocol;
using Cubic.BusinessDialog;
using Cubic.Config.Parameter;
using Cubic.Config;

namespace Cubic.StockSimpleOrderWindow
{
    /// <summary>
    /// Window code-behind that loads its XAML by hand. Its state lives in the dependency properties
    /// of the region below. Each property is registered with
    /// ControlBase.DefaultPropertyChangedCallback and is declared beside a matching Changed event.
    /// </summary>
    public class GroupAccountOrderPlus : WindowBase
    {
        /// <summary>
        /// The XAML is loaded before any handler is attached. The handlers for OrderQty,
        /// OrderAmount, OrderPrice, MktOrderFlg, OrderRate and SelectedStrategy only call SetInfo,
        /// while symbol, side and group changes also rebuild or re-check state. The Changed events
        /// for the source collections, Symbol and SelectedAccountGroupOrder get no handler here.
        /// </summary>
        public GroupAccountOrderPlus()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("GroupAccountOrderPlus.xaml", UriKind.Relative));

            // All data setup happens in the load handler, so the collections stay null until the
            // window is loaded.
            Loaded += GroupAccountOrderPlus_Loaded;

            BsTypeChanged += GroupAccountOrderPlus_BsTypeChanged;
            SelectedAccountGroupChanged += GroupAccountOrderPlus_SelectedAccountGroupChanged;

            SymbolIdChanged += GroupAccountOrderPlus_SymbolIdChanged;
            SelectedStrategyChanged += GroupAccountOrderPlus_SelectedStrategyChanged;

            OrderQtyChanged += GroupAccountOrderPlus_OrderQtyChanged;
            OrderAmountChanged += GroupAccountOrderPlus_OrderAmountChanged;
            OrderPriceChanged += GroupAccountOrderPlus_OrderPriceChanged;
            MktOrderFlgChanged += GroupAccountOrderPlus_MktOrderFlgChanged;
            OrderRateChanged += GroupAccountOrderPlus_OrderRateChanged;

            IsSelectAllChanged += GroupAccountOrderPlus_IsSelectAllChanged;
        }

        /// <summary>
        /// Undoes the subscription made in the load handler under the same AccountGroups null test.
        /// It then disposes every group order entry, including the create entry and any orders sent
        /// or loaded during the session.
        /// </summary>
        public override void OnDispose()
        {
            if (AccountCenter.Instance.AccountGroups != null)
            {
                AccountCenter.Instance.AccountGroupChanged -= Instance_AccountGroupChanged;
            }

            if (AccountGroupOrderSource != null)
            {
                foreach (var item in AccountGroupOrderSource)
                {
                    item.Dispose();
                }
            }

            base.OnDispose();
        }

        /// <summary>
        /// Applies IsSelectAll only to the rows of the selected sent group order; when the
        /// selection is the create entry rather than an AccountGroupOrderItem, nothing happens. A
        /// row with IsEnableSelected false always ends up unticked, so turning select-all on never
        /// ticks a disabled row.
        /// </summary>
        void GroupAccountOrderPlus_IsSelectAllChanged()
        {
            if (this.SelectedAccountGroupOrder is AccountGroupOrderItem)
            {
                AccountGroupOrderItem groupout = this.SelectedAccountGroupOrder as AccountGroupOrderItem;
                if (groupout.DataSource != null)
                {
                    foreach (var item in groupout.DataSource)
                    {
                        item.IsSelected = IsSelectAll && item.IsEnableSelected;
                    }
                }
            }
        }

        /// <summary>
        /// Runs after each order input change. It first moves the selection back to the first entry
        /// of AccountGroupOrderSource, which the load handler makes the create entry, so editing
        /// any field while a sent order is shown switches the view back. It then copies the current
        /// window values into every detail row.
        /// </summary>
        void SetInfo()
        {
            // AccountGroupOrderSource is null when this runs before the load handler creates it,
            // so in that case only the row update takes place.
            if (AccountGroupOrderSource != null && AccountGroupOrderSource.Count > 0)
            {
                SelectedAccountGroupOrder = AccountGroupOrderSource.First();
            }

            if (AccountGroupDetails != null && AccountGroupDetails.Count > 0)
            {
                foreach (var item in AccountGroupDetails)
                {
                    item.SetInfo(SymbolId, BsType, SelectedStrategy, OrderQty, OrderAmount, OrderPrice, OrderRate, MktOrderFlg);
                }
            }
        }

        void GroupAccountOrderPlus_OrderRateChanged()
        {
            SetInfo();
        }

        void GroupAccountOrderPlus_MktOrderFlgChanged()
        {
            SetInfo();
        }

        void GroupAccountOrderPlus_OrderPriceChanged()
        {
            SetInfo();
        }

        void GroupAccountOrderPlus_OrderAmountChanged()
        {
            SetInfo();
        }

        void GroupAccountOrderPlus_OrderQtyChanged()
        {
            SetInfo();
        }

        void GroupAccountOrderPlus_SelectedStrategyChanged()
        {
            SetInfo();
        }

        /// <summary>
        /// Symbol is looked up before InitGroupDetails because the exchange check there reads it.
        /// SetInfo then hands the new SymbolId to every row.
        /// </summary>
        void GroupAccountOrderPlus_SymbolIdChanged()
        {
            Symbol = QuotationCenter.QuotCenter.GetSymbol(SymbolId);
            InitGroupDetails();
            SetInfo();
        }

        /// <summary>
        /// Rebuilds the detail rows for the newly selected group. Each group member is looked up in
        /// AccountCenter.Instance.AccountInfos by InternalAcctId, and a member with no matching
        /// account is skipped, so there can be fewer rows than group members. Each row gets the
        /// current order inputs before it is added, and InitGroupDetails then decides which rows
        /// can be ticked.
        /// </summary>
        void GroupAccountOrderPlus_SelectedAccountGroupChanged()
        {
            // The collection is created once and then cleared and refilled, so the instance bound
            // to the view stays the same.
            if (this.AccountGroupDetails == null)
            {
                AccountGroupDetails = new ObservableCollection<AccountOrderDetail>();
            }

            this.AccountGroupDetails.Clear();

            if (SelectedAccountGroup != null && SelectedAccountGroup.GroupDetails != null && Cubic.Account.AccountCenter.Instance.AccountInfos != null)
            {
                foreach (var item in SelectedAccountGroup.GroupDetails)
                {
                    // When several accounts share an InternalAcctId, FirstOrDefault takes the
                    // first one in AccountInfos order.
                    var tmpAcc = AccountCenter.Instance.AccountInfos.Where(x => x.InternalAcctId == item.InternalAcctId).FirstOrDefault();
                    if (tmpAcc != null)
                    {
                        AccountOrderDetail tmpDetail = new AccountOrderDetail(tmpAcc);
                        tmpDetail.SetInfo(
                            SymbolId,
                            BsType,
                            SelectedStrategy,
                            OrderQty,
                            OrderAmount,
                            OrderPrice,
                            OrderRate,
                            MktOrderFlg);
                        AccountGroupDetails.Add(tmpDetail);
                    }
                }
            }

            InitGroupDetails();

        }

        /// <summary>
        /// Decides for each row whether it may be ticked. A row is disabled and unticked when its
        /// account is not login-checked, has no registrations, or (once Symbol is known) has no
        /// registration on Symbol.ExchID. For example, with Symbol on exchange X, an account
        /// registered only on exchange Y is disabled. Enabled rows keep their current IsSelected
        /// value, so this method never ticks a row.
        /// </summary>
        void InitGroupDetails()
        {
            if (AccountGroupDetails != null && AccountGroupDetails.Count > 0)
            {
                foreach (var item in AccountGroupDetails)
                {
                    // With Symbol null the exchange test is skipped, so before a symbol is
                    // resolved any login-checked account with at least one registration stays
                    // enabled.
                    if (!item.MyAccount.IsLoginCheck || item.MyAccount.RegList == null || item.MyAccount.RegList.Count == 0 || (Symbol != null && !item.MyAccount.RegList.Any(x => x.ExchID == Symbol.ExchID)))
                    {
                        item.IsSelected = false;
                        item.IsEnableSelected = false;
                        continue;
                    }

                    item.IsEnableSelected = true;
                }
            }
        }

        /// <summary>
        /// The strategy list depends on the side, so it is rebuilt first, which also resets
        /// SelectedStrategy to its first entry, before the rows are updated.
        /// </summary>
        void GroupAccountOrderPlus_BsTypeChanged()
        {
            InitStrategy();
            SetInfo();
        }

        /// <summary>
        /// Number of seconds handed to AutoFillOrder by AutoFillWithdrawCommand. It is filled from
        /// the global WithdrawSetting node in the load handler.
        /// </summary>
        int WithdrawTimeout { get; set; }

        /// <summary>
        /// The setup order matters. InitAccountGroup sets SelectedAccountGroup, which builds the
        /// detail rows, and InitStrategy then fills the side-specific strategies.
        /// AccountGroupOrderSource is created with the create entry at index 0 before InitTradeInfo
        /// appends past orders after it, so the First() selection in SetInfo lands on the create
        /// entry.
        /// </summary>
        void GroupAccountOrderPlus_Loaded(object sender, RoutedEventArgs e)
        {
            WithdrawTimeout = 60;//默认60秒
            WithdrawSetting settings;
            ConfigTool.GetNodeInGloabalParaConfig<WithdrawSetting>(out settings);
            // The configured value replaces the 60 assigned above.
            WithdrawTimeout = settings.WithdrawTimeout;

            if (AccountGroupSource == null)
            {
                AccountGroupSource = new ObservableCollection<AccountGroup>();
            }

            InitAccountGroup();
            // The same condition guards the unsubscribe in OnDispose, so subscribing and
            // unsubscribing stay paired.
            if (AccountCenter.Instance.AccountGroups != null)
            {
                AccountCenter.Instance.AccountGroupChanged += Instance_AccountGroupChanged;
            }

            InitStrategy();

            AccountGroupOrderSource = new ObservableCollection<AccountGroupBase>();
            
            AccountGroupOrderSource.Add(new AccountGroupCreateOrder());

            SelectedAccountGroupOrder = AccountGroupOrderSource.First();

            InitTradeInfo();
        }

        /// <summary>
        /// Refreshes the group list whenever the account centre reports a group change; the current
        /// selection is kept if it still exists.
        /// </summary>
        void Instance_AccountGroupChanged()
        {
            InitAccountGroup();
        }

        /// <summary>
        /// Refills AccountGroupSource in place from AccountCenter.Instance.AccountGroups. The old
        /// selection is kept when the refreshed list still contains it according to Contains, which
        /// uses Equals (reference equality unless AccountGroup overrides it). Otherwise the first
        /// group is selected. If the refreshed list is empty, SelectedAccountGroup is not set here.
        /// </summary>
        void InitAccountGroup()
        {
            var oldSelectedGroup = SelectedAccountGroup;  //先获取当前选择的账户组  刷新后，重新设置选择

            AccountGroupSource.Clear();

            if (AccountCenter.Instance.AccountGroups != null && AccountCenter.Instance.AccountGroups.Count > 0)
            {
                foreach (var item in AccountCenter.Instance.AccountGroups)
                {
                    AccountGroupSource.Add(item);
                }
            }

            if (oldSelectedGroup != null && AccountGroupSource.Contains(oldSelectedGroup))
            {
                SelectedAccountGroup = oldSelectedGroup;
            }
            else if (AccountGroupSource.Count > 0)
            {
                SelectedAccountGroup = AccountGroupSource.First();
            }
        }

        /// <summary>
        /// Loads existing group orders with a short timeout and appends one AccountGroupOrderItem
        /// per returned item after the create entry. GetOrderNo is called with the item's
        /// BasketName as each item is added, so each one is numbered one above the highest OrderNo
        /// already listed under that name.
        /// </summary>
        void InitTradeInfo()
        {
            QRYGroupOrderREQ request = new QRYGroupOrderREQ();
            request.OrderMode = 50; //50:FA和FB共用 
            QRYGroupOrderANS answer = RequestCenter.ReqCenter.Request(request, Cubic.Connection.Timeout.Short) as QRYGroupOrderANS; //根据FB接口的数据结构撰写

            // The request result is cast with as, so a timeout or another answer type leaves
            // answer null and no past orders are loaded.
            if (answer != null && answer.GroupOrderInfoGroup != null)
            {
                foreach (QRYGroupOrderANS.GroupOrderInfo.GroupOrderInfoItem item in answer.GroupOrderInfoGroup)
                {
                    AccountGroupOrderSource.Add(new AccountGroupOrderItem(item, GetOrderNo((string)item.BasketName)));
                }
            }
        }

        /// <summary>
        /// Fills StrategySource with (InteriorId, DisplayName) pairs from the global constant list
        /// AcctGroupOrderStrategy, filtered by side. BsType 'B' keeps ids 0, 1 and 2, and any other
        /// side keeps ids 0, 1, 3 and 4. For example, with BsType 'S' and constants listed 0 to 4,
        /// the ids 0, 1, 3 and 4 are added in that order and SelectedStrategy becomes "0".
        /// </summary>
        void InitStrategy()
        {
            if (StrategySource == null)
            {
                StrategySource = new ObservableCollection<Tuple<string, string>>();
            }

            // The list is cleared first, so repeated side changes never stack entries from the
            // previous side.
            StrategySource.Clear();

            var lstQryItem = GlobalConst.GetGlobalConstDataList("AcctGroupOrderStrategy");

            foreach (var item in lstQryItem)
            {
                if (this.BsType == 'B')
                {
                    if (item.InteriorId == "0" || item.InteriorId == "1" || item.InteriorId == "2")
                    {
                        StrategySource.Add(new Tuple<string, string>(item.InteriorId.ToString(), item.DisplayName));
                    }
                }
                else
                {
                    if (item.InteriorId == "0" || item.InteriorId == "1" || item.InteriorId == "3" || item.InteriorId == "4")
                    {
                        StrategySource.Add(new Tuple<string, string>(item.InteriorId.ToString(), item.DisplayName));
                    }
                }
            }

            // When no constant matches, SelectedStrategy is left as it was.
            if (StrategySource.Count > 0)
            {
                SelectedStrategy = StrategySource.First().Item1;
            }
        }
        #region MyRegion

        /// <summary>
        /// Side of the order, defaulting to 'B', the value InitStrategy tests for. Every property
        /// in this region binds two-way by default and is journaled.
        /// </summary>
        public static readonly DependencyProperty BsTypeProperty = DependencyProperty.Register("BsType", typeof(char), typeof(GroupAccountOrderPlus), new FrameworkPropertyMetadata('B', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public char BsType
        {
            get
            {
                return (char)GetValue(BsTypeProperty);
            }
            set
            {
                SetValue(BsTypeProperty, value);
            }
        }
        /// <summary>
        /// 表示BsType属性改变时，可订阅此事件
        /// </summary>
        public event PropertyChangedHandler BsTypeChanged;




        /// <summary>
        /// Security code entered for the order. OrderCommand resolves it again through
        /// QuotationCenter when it runs rather than reading Symbol.
        /// </summary>
        public static readonly DependencyProperty SymbolIdProperty = DependencyProperty.Register("SymbolId", typeof(string), typeof(GroupAccountOrderPlus), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public string SymbolId
        {
            get
            {
                return (string)GetValue(SymbolIdProperty);
            }
            set
            {
                SetValue(SymbolIdProperty, value);
            }
        }
        public event PropertyChangedHandler SymbolIdChanged;

        /// <summary>
        /// Groups offered for selection. The instance is created on load and refilled in place by
        /// InitAccountGroup.
        /// </summary>
        public static readonly DependencyProperty AccountGroupSourceProperty = DependencyProperty.Register("AccountGroupSource", typeof(ObservableCollection<AccountGroup>), typeof(GroupAccountOrderPlus), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public ObservableCollection<AccountGroup> AccountGroupSource
        {
            get
            {
                return (ObservableCollection<AccountGroup>)GetValue(AccountGroupSourceProperty);
            }
            set
            {
                SetValue(AccountGroupSourceProperty, value);
            }
        }
        public event PropertyChangedHandler AccountGroupSourceChanged;


        /// <summary>
        /// Setting this rebuilds AccountGroupDetails through the handler attached in the
        /// constructor.
        /// </summary>
        public static readonly DependencyProperty SelectedAccountGroupProperty = DependencyProperty.Register("SelectedAccountGroup", typeof(AccountGroup), typeof(GroupAccountOrderPlus), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public AccountGroup SelectedAccountGroup
        {
            get
            {
                return (AccountGroup)GetValue(SelectedAccountGroupProperty);
            }
            set
            {
                SetValue(SelectedAccountGroupProperty, value);
            }
        }
        public event PropertyChangedHandler SelectedAccountGroupChanged;

        /// <summary>
        /// One row for each group member found among the known accounts. OrderCommand reads
        /// OrderQty, IsSelected and BsType from each row.
        /// </summary>
        public static readonly DependencyProperty AccountGroupDetailsProperty = DependencyProperty.Register("AccountGroupDetails", typeof(ObservableCollection<AccountOrderDetail>), typeof(GroupAccountOrderPlus), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public ObservableCollection<AccountOrderDetail> AccountGroupDetails
        {
            get
            {
                return (ObservableCollection<AccountOrderDetail>)GetValue(AccountGroupDetailsProperty);
            }
            set
            {
                SetValue(AccountGroupDetailsProperty, value);
            }
        }

        public event PropertyChangedHandler AccountGroupDetailsChanged;

        /// <summary>
        /// Pairs of strategy id (Item1) and display name (Item2). SelectedStrategy holds an Item1
        /// value.
        /// </summary>
        public static readonly DependencyProperty StrategySourceProperty = DependencyProperty.Register("StrategySource", typeof(ObservableCollection<Tuple<string, string>>), typeof(GroupAccountOrderPlus), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public ObservableCollection<Tuple<string, string>> StrategySource
        {
            get
            {
                return (ObservableCollection<Tuple<string, string>>)GetValue(StrategySourceProperty);
            }
            set
            {
                SetValue(StrategySourceProperty, value);
            }
        }
        public event PropertyChangedHandler StrategySourceChanged;


        public static readonly DependencyProperty SelectedStrategyProperty = DependencyProperty.Register("SelectedStrategy", typeof(string), typeof(GroupAccountOrderPlus), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public string SelectedStrategy
        {
            get
            {
                return (string)GetValue(SelectedStrategyProperty);
            }
            set
            {
                SetValue(SelectedStrategyProperty, value);
            }
        }
        public event PropertyChangedHandler SelectedStrategyChanged;

        /// <summary>
        /// Window-level quantity, which reaches the rows only through SetInfo. OrderCommand sends
        /// each row's own OrderQty.
        /// </summary>
        public static readonly DependencyProperty OrderQtyProperty = DependencyProperty.Register("OrderQty", typeof(long), typeof(GroupAccountOrderPlus), new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public long OrderQty
        {
            get
            {
                return (long)GetValue(OrderQtyProperty);
            }
            set
            {
                SetValue(OrderQtyProperty, value);
            }
        }
        public event PropertyChangedHandler OrderQtyChanged;


        /// <summary>
        /// Passed to every row through SetInfo; OrderCommand does not read it directly.
        /// </summary>
        public static readonly DependencyProperty OrderAmountProperty = DependencyProperty.Register("OrderAmount", typeof(double), typeof(GroupAccountOrderPlus), new FrameworkPropertyMetadata(0.0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public double OrderAmount
        {
            get
            {
                return (double)GetValue(OrderAmountProperty);
            }
            set
            {
                SetValue(OrderAmountProperty, value);
            }
        }
        public event PropertyChangedHandler OrderAmountChanged;

        /// <summary>
        /// Like OrderAmount, this reaches the orders only through the rows' SetInfo.
        /// </summary>
        public static readonly DependencyProperty OrderRateProperty = DependencyProperty.Register("OrderRate", typeof(double), typeof(GroupAccountOrderPlus), new FrameworkPropertyMetadata(0.0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public double OrderRate
        {
            get
            {
                return (double)GetValue(OrderRateProperty);
            }
            set
            {
                SetValue(OrderRateProperty, value);
            }
        }
        public event PropertyChangedHandler OrderRateChanged;

        /// <summary>
        /// Single price sent with every order in the batch. It must be above zero when MktOrderFlg
        /// is ' '.
        /// </summary>
        public static readonly DependencyProperty OrderPriceProperty = DependencyProperty.Register("OrderPrice", typeof(double), typeof(GroupAccountOrderPlus), new FrameworkPropertyMetadata(0.0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public double OrderPrice
        {
            get
            {
                return (double)GetValue(OrderPriceProperty);
            }
            set
            {
                SetValue(OrderPriceProperty, value);
            }
        }
        public event PropertyChangedHandler OrderPriceChanged;

        /// <summary>
        /// Defaults to ' ', the value for which OrderCommand demands a positive price. Any other
        /// value skips that check, and the flag is copied into MktOrderFlag of each order.
        /// </summary>
        public static readonly DependencyProperty MktOrderFlgProperty = DependencyProperty.Register("MktOrderFlg", typeof(char), typeof(GroupAccountOrderPlus), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public char MktOrderFlg
        {
            get
            {
                return (char)GetValue(MktOrderFlgProperty);
            }
            set
            {
                SetValue(MktOrderFlgProperty, value);
            }
        }
        public event PropertyChangedHandler MktOrderFlgChanged;

        /// <summary>
        /// Quote data for SymbolId, set by the SymbolId handler. InitGroupDetails compares account
        /// registrations against its ExchID.
        /// </summary>
        public static readonly DependencyProperty SymbolProperty = DependencyProperty.Register("Symbol", typeof(SymbolBase), typeof(GroupAccountOrderPlus), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public SymbolBase Symbol
        {
            get
            {
                return (SymbolBase)GetValue(SymbolProperty);
            }
            set
            {
                SetValue(SymbolProperty, value);
            }
        }
        public event PropertyChangedHandler SymbolChanged;

        /// <summary>
        /// Index 0 holds the create entry added on load, and orders loaded from the server or sent
        /// in this window follow it. GetOrderNo scans this list to number new entries.
        /// </summary>
        public static readonly DependencyProperty AccountGroupOrderSourceProperty = DependencyProperty.Register("AccountGroupOrderSource", typeof(ObservableCollection<AccountGroupBase>), typeof(GroupAccountOrderPlus), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public ObservableCollection<AccountGroupBase> AccountGroupOrderSource
        {
            get
            {
                return (ObservableCollection<AccountGroupBase>)GetValue(AccountGroupOrderSourceProperty);
            }
            set
            {
                SetValue(AccountGroupOrderSourceProperty, value);
            }
        }
        public event PropertyChangedHandler AccountGroupOrderSourceChanged;

        /// <summary>
        /// Holds either the create entry or an AccountGroupOrderItem. Every command except
        /// OrderCommand acts only when it holds the latter.
        /// </summary>
        public static readonly DependencyProperty SelectedAccountGroupOrderProperty = DependencyProperty.Register("SelectedAccountGroupOrder", typeof(AccountGroupBase), typeof(GroupAccountOrderPlus), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public AccountGroupBase SelectedAccountGroupOrder
        {
            get
            {
                return (AccountGroupBase)GetValue(SelectedAccountGroupOrderProperty);
            }
            set
            {
                SetValue(SelectedAccountGroupOrderProperty, value);
            }
        }
        public event PropertyChangedHandler SelectedAccountGroupOrderChanged;

        /// <summary>
        /// Defaults to true. The IsSelectAll handler applies it only to the rows of the selected
        /// sent order.
        /// </summary>
        public static readonly DependencyProperty IsSelectAllProperty = DependencyProperty.Register("IsSelectAll", typeof(bool), typeof(GroupAccountOrderPlus), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public bool IsSelectAll
        {
            get
            {
                return (bool)GetValue(IsSelectAllProperty);
            }
            set
            {
                SetValue(IsSelectAllProperty, value);
            }
        }
        public event PropertyChangedHandler IsSelectAllChanged;
        #endregion

        /// <summary>
        /// A new ControlCommand is built on every get. The action returns silently when no group is
        /// chosen, stops with a message when SymbolId does not resolve, and, when MktOrderFlg is '
        /// ', also stops unless OrderPrice is above zero.
        /// </summary>
        public IControlCommand OrderCommand
        {
            get
            {
                return new ControlCommand((cc) =>
                  {
                      try
                      {
                          if (SelectedAccountGroup == null)
                          {
                              return;
                          }

                          var symbol = QuotationCenter.QuotCenter.GetSymbol(SymbolId);
                          if (symbol == null)
                          {
                              MessageBox.Show("证券代码不能为空",
                                                "提示",
                                                MessageBoxButton.OK,
                                                MessageBoxImage.Asterisk,
                                                MessageBoxResult.OK,
                                                MessageBoxOptions.DefaultDesktopOnly);
                              return;
                          }

                          // The comparison goes through Functions.LessThenOrEqual against 0, so a
                          // price of exactly zero is rejected as well as any negative price.
                          if (this.MktOrderFlg == ' ' && Functions.LessThenOrEqual(OrderPrice, 0d))
                          {
                              MessageBox.Show("委托价格不能为零",
                                                   "提示",
                                                   MessageBoxButton.OK,
                                                   MessageBoxImage.Asterisk,
                                                   MessageBoxResult.OK,
                                                   MessageBoxOptions.DefaultDesktopOnly);
                              return;
                          }

                          // Builds one OrderItem for each row that is ticked and has a non-zero
                          // quantity; a ticked row with quantity 0 is skipped. Side and quantity
                          // come from the row, while price, market flag and symbol come from the
                          // window.
                          List<Cubic.Trade.OrderItem> priceGroupItems = new List<Cubic.Trade.OrderItem>();
                          foreach (var item in AccountGroupDetails)
                          {
                              if (item.OrderQty != 0 && item.IsSelected)
                              {
                                  Cubic.Trade.OrderItem currItem = new Cubic.Trade.OrderItem();
                                  currItem.InternalAcctId = item.MyAccount.InternalAcctId;
                                  currItem.BSType = item.BsType;

                                  // The registration used is the account's main one for the
                                  // symbol's exchange, the same exchange InitGroupDetails checks
                                  // before enabling a row.
                                  currItem.RegID = item.MyAccount.GetMainRegIDByExchID(symbol.ExchID, null);
                                  currItem.MktOrderFlag = this.MktOrderFlg;
                                  currItem.OrderPrice = (ExDouble)(double)OrderPrice;
                                  currItem.ExchID = symbol.ExchID;
                                  currItem.OrderQty = item.OrderQty;
                                  currItem.StkID = symbol.TradeCode;
                                  currItem.OrderTypeFlag = "0";

                                  // The detail flag is chosen by Type first and then by TradeType.
                                  // Type A6 gives "01", otherwise TradeType A5 gives "05", and
                                  // anything else gives "00", so a symbol matching both tests gets
                                  // "01".
                                  if (symbol.Type == "A6") //意愿回购
                                  {
                                      currItem.OrderTypeDetailFlag = "01";
                                  }
                                  else if (symbol.TradeType == "A5")//大宗交易
                                  {
                                      currItem.OrderTypeDetailFlag = "05";
                                  }
                                  else
                                  {
                                      currItem.OrderTypeDetailFlag = "00";
                                  }
                                  // The result of ToRealPriceItem, not currItem itself, is what
                                  // goes into the batch.
                                  priceGroupItems.Add(currItem.ToRealPriceItem());
                              }
                          }

                          // The new group order takes the group name and the next number for that
                          // name; for example, with orders named G already numbered 0 and 1, it
                          // gets 2. It is listed and selected only when SendOrder returns true.
                          if (priceGroupItems.Count > 0)
                          {
                              AccountGroupOrderItem item = new AccountGroupOrderItem(priceGroupItems,
                                  SelectedAccountGroup.GroupName,
                                  GetOrderNo(SelectedAccountGroup.GroupName));
                              if (item.SendOrder(this))
                              {
                                  AccountGroupOrderSource.Add(item);
                                  SelectedAccountGroupOrder = item;
                              }
                          }
                          else
                          {
                              MessageBox.Show("委托数量全部为0，无可下单数据");
                          }
                      }
                      catch (Exception ex)
                      {
                          // Any exception from lookup, building or sending is shown and logged.
                          // Because the entry is added only after SendOrder returns true, an
                          // exception thrown while sending adds nothing to the list.
                          MessageBox.Show(ex.Message.ToString());
                          LogHelper.LogErrMsg("下单失败 {0}", ex.Message.ToString());
                      }

                  }, null);
            }
        }

        /// <summary>
        /// Returns 0 when no entry has orderName, and otherwise one more than the highest OrderNo
        /// among entries with that name. For example, numbers 0 and 3 under G give 4, so gaps are
        /// not reused.
        /// </summary>
        int GetOrderNo(string orderName)
        {
            int orderno = 0;
            if (AccountGroupOrderSource != null && AccountGroupOrderSource.Count > 0)
            {
                var curOrders = from temp in AccountGroupOrderSource where temp.OrderName == orderName select temp;
                if (curOrders.Count() > 0)
                {
                    orderno = curOrders.Max(x => x.OrderNo) + 1;
                }
            }

            return orderno;
        }

        /// <summary>
        /// Withdraws the selected sent group order. When the create entry is selected, nothing
        /// happens.
        /// </summary>
        public IControlCommand WithdrawCommand
        {
            get
            {
                return new ControlCommand((cc) =>
                  {
                      if (SelectedAccountGroupOrder != null && SelectedAccountGroupOrder is AccountGroupOrderItem)
                      {
                          AccountGroupOrderItem groupout = this.SelectedAccountGroupOrder as AccountGroupOrderItem;
                          groupout.WidthdrawOrder();
                      }
                  }, null);
            }
        }

        /// <summary>
        /// Fills the selected sent order, passing the window itself to FillOrder as OrderCommand
        /// does to SendOrder.
        /// </summary>
        public IControlCommand FillCommand
        {
            get
            {
                return new ControlCommand((cc) =>
                {
                    if (SelectedAccountGroupOrder != null && SelectedAccountGroupOrder is AccountGroupOrderItem)
                    {
                        AccountGroupOrderItem groupout = this.SelectedAccountGroupOrder as AccountGroupOrderItem;
                        groupout.FillOrder(this);
                    }
                }, null);
            }
        }

        /// <summary>
        /// Starts automatic filling on the selected sent order, using the WithdrawTimeout read from
        /// the global settings on load.
        /// </summary>
        public IControlCommand AutoFillWithdrawCommand
        {
            get
            {
                return new ControlCommand((cc) =>
                {
                    if (SelectedAccountGroupOrder != null && SelectedAccountGroupOrder is AccountGroupOrderItem)
                    {
                        AccountGroupOrderItem groupout = this.SelectedAccountGroupOrder as AccountGroupOrderItem;
                        groupout.AutoFillOrder(WithdrawTimeout);
                    }
                }, null);
            }
        }

        /// <summary>
        /// Like the other order commands, this acts only when an AccountGroupOrderItem is selected
        /// and ignores the create entry.
        /// </summary>
        public IControlCommand StopFillWithdrawCommand
        {
            get
            {
                return new ControlCommand((cc) =>
                {
                    if (SelectedAccountGroupOrder != null && SelectedAccountGroupOrder is AccountGroupOrderItem)
                    {
                        AccountGroupOrderItem groupout = this.SelectedAccountGroupOrder as AccountGroupOrderItem;
                        groupout.StopFillWithdrawOrder();
                    }
                }, null);
            }
        }


        /// <summary>
        /// 自动成交新增
        /// </summary>
        public IControlCommand AutoFillSetting
        {
            get
            {
                // Edits the buy and sell price strategies and intervals of the selected sent order
                // in a dialog. The current values are copied in first so the dialog opens with
                // them. They are written back only when ShowDialog returns true; false or null
                // leaves the order unchanged.
                return new ControlCommand((cc) =>
                {
                    if (SelectedAccountGroupOrder != null && SelectedAccountGroupOrder is AccountGroupOrderItem)
                    {
                        AccountGroupOrderItem groupout = this.SelectedAccountGroupOrder as AccountGroupOrderItem;
                        Cubic.BusinessDialog.BasketAutoSetting basketAutoSetting = new BasketAutoSetting();

                        basketAutoSetting.BuyPriceStrategyInfo = groupout.BuyPriceStrategy;
                        basketAutoSetting.BuyWithdrawInterval = groupout.BuyInterval;

                        basketAutoSetting.SellPriceStrategyInfo = groupout.SellPriceStrategy;
                        basketAutoSetting.SellWithdrawInterval = groupout.SellInterval;

                        var isOK = basketAutoSetting.ShowDialog(this.Window);
                        if (isOK == true)
                        {
                            groupout.BuyPriceStrategy = basketAutoSetting.BuyPriceStrategyInfo;
                            groupout.BuyInterval = basketAutoSetting.BuyWithdrawInterval;

                            groupout.SellPriceStrategy = basketAutoSetting.SellPriceStrategyInfo;
                            groupout.SellInterval = basketAutoSetting.SellWithdrawInterval;
                        }
                    }

                }, null);
            }
        }
    }
}
