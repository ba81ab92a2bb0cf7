/*
 * Drives a WPF window that places one stock order for each ticked account in an account group. Its
 * inputs are dependency properties, and the constructor subscribes handlers to their *Changed
 * events. When the symbol, side, strategy, quantity, amount, price, rate or market flag changes,
 * those handlers push the values into every AccountOrderDetail row through SetInfo. Choosing a
 * group or a symbol rebuilds the rows through InitGroupDetails. On Loaded the group and strategy
 * lists are filled and their first entries selected. OrderCommand turns the ticked rows into one
 * batch OrderInput, splits it, shows a risk alarm for buy lines and sends it for confirmation.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Cubic.Account;
using Cubic.Business;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.Trade;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;

namespace Cubic.StockSimpleOrderWindow
{
    /// <summary>
    /// GroupAccountOrder.xaml 的交互逻辑
    /// </summary>
    public class GroupAccountOrder : WindowBase
    {

        #region BsType Dependency
        /// <summary>
        /// Side handed to every row through SetInfo, starting as 'B', the same value OrderCommand
        /// uses to pick buy lines for the risk alarm. Like the other properties here, it binds
        /// two-way by default and is kept in the navigation journal.
        /// </summary>
        public static readonly System.Windows.DependencyProperty BsTypeProperty = System.Windows.DependencyProperty.Register("BsType", typeof(char), typeof(GroupAccountOrder), new System.Windows.FrameworkPropertyMetadata('B', System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        public char BsType
        {
            get { return (char)GetValue(BsTypeProperty); }
            set { SetValue(BsTypeProperty, value); }
        }

        public event PropertyChangedHandler BsTypeChanged;
        #endregion

        #region SymbolId Dependency
        /// <summary>
        /// Key passed to QuotationCenter.QuotCenter.GetSymbol; its change handler resolves Symbol
        /// from it before rebuilding the rows.
        /// </summary>
        public static readonly System.Windows.DependencyProperty SymbolIdProperty = System.Windows.DependencyProperty.Register("SymbolId", typeof(string), typeof(GroupAccountOrder), new System.Windows.FrameworkPropertyMetadata(null, System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        public string SymbolId
        {
            get { return (string)GetValue(SymbolIdProperty); }
            set { SetValue(SymbolIdProperty, value); }
        }

        public event PropertyChangedHandler SymbolIdChanged;
        #endregion

        #region AccountGroupSource Dependency
        /// <summary>
        /// Groups offered for selection; the Loaded handler creates the collection if it is unset
        /// and appends AccountCenter's groups to it.
        /// </summary>
        public static readonly System.Windows.DependencyProperty AccountGroupSourceProperty = System.Windows.DependencyProperty.Register("AccountGroupSource", typeof(ObservableCollection<AccountGroup>), typeof(GroupAccountOrder), new System.Windows.FrameworkPropertyMetadata(null, System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        public ObservableCollection<AccountGroup> AccountGroupSource
        {
            get { return (ObservableCollection<AccountGroup>)GetValue(AccountGroupSourceProperty); }
            set { SetValue(AccountGroupSourceProperty, value); }
        }

        public event PropertyChangedHandler AccountGroupSourceChanged;
        #endregion

        #region SelectedAccountGroup Dependency
        /// <summary>
        /// Its GroupDetails supply the InternalAcctId values that InitGroupDetails matches against
        /// AccountCenter.Instance.AccountInfos.
        /// </summary>
        public static readonly System.Windows.DependencyProperty SelectedAccountGroupProperty = System.Windows.DependencyProperty.Register("SelectedAccountGroup", typeof(AccountGroup), typeof(GroupAccountOrder), new System.Windows.FrameworkPropertyMetadata(null, System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        public AccountGroup SelectedAccountGroup
        {
            get { return (AccountGroup)GetValue(SelectedAccountGroupProperty); }
            set { SetValue(SelectedAccountGroupProperty, value); }
        }

        public event PropertyChangedHandler SelectedAccountGroupChanged;
        #endregion

        #region AccountGroupDetails Dependency
        /// <summary>
        /// One AccountOrderDetail per eligible account. Once created, the collection is cleared and
        /// refilled rather than replaced, so anything bound to it keeps the same instance.
        /// </summary>
        public static readonly System.Windows.DependencyProperty AccountGroupDetailsProperty = System.Windows.DependencyProperty.Register("AccountGroupDetails", typeof(ObservableCollection<AccountOrderDetail>), typeof(GroupAccountOrder), new System.Windows.FrameworkPropertyMetadata(null, System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        public ObservableCollection<AccountOrderDetail> AccountGroupDetails
        {
            get { return (ObservableCollection<AccountOrderDetail>)GetValue(AccountGroupDetailsProperty); }
            set { SetValue(AccountGroupDetailsProperty, value); }
        }

        public event PropertyChangedHandler AccountGroupDetailsChanged;
        #endregion

        #region StrategySource Dependency
        /// <summary>
        /// Item1 is a strategy key from "0" to "4" and Item2 its display name; SelectedStrategy
        /// holds an Item1 value, not the display text.
        /// </summary>
        public static readonly System.Windows.DependencyProperty StrategySourceProperty = System.Windows.DependencyProperty.Register("StrategySource", typeof(ObservableCollection<Tuple<string, string>>), typeof(GroupAccountOrder), new System.Windows.FrameworkPropertyMetadata(null, System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        public ObservableCollection<Tuple<string, string>> StrategySource
        {
            get { return (ObservableCollection<Tuple<string, string>>)GetValue(StrategySourceProperty); }
            set { SetValue(StrategySourceProperty, value); }
        }

        public event PropertyChangedHandler StrategySourceChanged;
        #endregion

        #region SelectedStrategy Dependency
        public static readonly System.Windows.DependencyProperty SelectedStrategyProperty = System.Windows.DependencyProperty.Register("SelectedStrategy", typeof(string), typeof(GroupAccountOrder), new System.Windows.FrameworkPropertyMetadata(null, System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        public string SelectedStrategy
        {
            get { return (string)GetValue(SelectedStrategyProperty); }
            set { SetValue(SelectedStrategyProperty, value); }
        }

        public event PropertyChangedHandler SelectedStrategyChanged;
        #endregion

        #region OrderQty Dependency
        /// <summary>
        /// OrderQty, OrderAmount, OrderPrice and OrderRate are window-level inputs handed to each
        /// row's SetInfo. When orders are built, only OrderPrice is read from the window; the
        /// quantity comes from each row.
        /// </summary>
        public static readonly System.Windows.DependencyProperty OrderQtyProperty = System.Windows.DependencyProperty.Register("OrderQty", typeof(long), typeof(GroupAccountOrder), new System.Windows.FrameworkPropertyMetadata((long)0L, System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        public long OrderQty
        {
            get { return (long)GetValue(OrderQtyProperty); }
            set { SetValue(OrderQtyProperty, value); }
        }

        public event PropertyChangedHandler OrderQtyChanged;
        #endregion

        #region OrderAmount Dependency
        public static readonly System.Windows.DependencyProperty OrderAmountProperty = System.Windows.DependencyProperty.Register("OrderAmount", typeof(double), typeof(GroupAccountOrder), new System.Windows.FrameworkPropertyMetadata((double)0, System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        public double OrderAmount
        {
            get { return (double)GetValue(OrderAmountProperty); }
            set { SetValue(OrderAmountProperty, value); }
        }

        public event PropertyChangedHandler OrderAmountChanged;
        #endregion

        #region OrderRate Dependency
        public static readonly System.Windows.DependencyProperty OrderRateProperty = System.Windows.DependencyProperty.Register("OrderRate", typeof(double), typeof(GroupAccountOrder), new System.Windows.FrameworkPropertyMetadata((double)0, System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        public double OrderRate
        {
            get { return (double)GetValue(OrderRateProperty); }
            set { SetValue(OrderRateProperty, value); }
        }

        public event PropertyChangedHandler OrderRateChanged;
        #endregion

        #region OrderPrice Dependency
        public static readonly System.Windows.DependencyProperty OrderPriceProperty = System.Windows.DependencyProperty.Register("OrderPrice", typeof(double), typeof(GroupAccountOrder), new System.Windows.FrameworkPropertyMetadata((double)0, System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        public double OrderPrice
        {
            get { return (double)GetValue(OrderPriceProperty); }
            set { SetValue(OrderPriceProperty, value); }
        }

        public event PropertyChangedHandler OrderPriceChanged;
        #endregion

        #region MktOrderFlg Dependency
        /// <summary>
        /// Starts as a space character and is copied unchanged onto every OrderItem that
        /// OrderCommand builds.
        /// </summary>
        public static readonly System.Windows.DependencyProperty MktOrderFlgProperty = System.Windows.DependencyProperty.Register("MktOrderFlg", typeof(char), typeof(GroupAccountOrder), new System.Windows.FrameworkPropertyMetadata(' ', System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        public char MktOrderFlg
        {
            get { return (char)GetValue(MktOrderFlgProperty); }
            set { SetValue(MktOrderFlgProperty, value); }
        }

        public event PropertyChangedHandler MktOrderFlgChanged;
        #endregion

        #region 交易标的 Dependency
        /// <summary>
        /// Resolved SymbolBase for SymbolId, used by InitGroupDetails to drop accounts with no
        /// registration on its exchange; OrderCommand does its own fresh lookup instead of reading
        /// this.
        /// </summary>
        public static readonly System.Windows.DependencyProperty SymbolProperty = System.Windows.DependencyProperty.Register("Symbol", typeof(SymbolBase), typeof(GroupAccountOrder), new System.Windows.FrameworkPropertyMetadata(null, System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        public SymbolBase Symbol
        {
            get { return (SymbolBase)GetValue(SymbolProperty); }
            set { SetValue(SymbolProperty, value); }
        }

        public event PropertyChangedHandler SymbolChanged;
        #endregion
        /// <summary>
        /// Each get returns a new ControlCommand that re-pushes the current inputs into the
        /// existing rows without rebuilding them.
        /// </summary>
        public IControlCommand FreashCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    SetInfo();
                });
            }
        }
        public IControlCommand OrderCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    try
                    {
                        // The symbol is looked up again from SymbolId at send time; if it cannot
                        // be found the command returns and nothing is sent.
                        var symbol = QuotationCenter.QuotCenter.GetSymbol(SymbolId);
                        if (symbol == null)
                        {
                            return;
                        }
                        OrderInput orderInput = new OrderInput();
                        orderInput.OrderMode = OrderMode.GroupAccountOrder;
                        orderInput.BatchFlag = '1';
                        // Only ticked rows become orders. Side and quantity come from each row, so
                        // rows can differ. Price, market flag, exchange and stock code are the
                        // same for all rows. A null AccountGroupDetails makes this loop throw,
                        // which the catch below logs.
                        foreach (var item in AccountGroupDetails)
                        {
                            if (!item.IsSelected)
                            {
                                continue;
                            }
                            OrderItem order = new OrderItem();
                            order.InternalAcctId = item.MyAccount.InternalAcctId;
                            order.BSType = item.BsType;
                            // The account's main registration for the symbol's exchange. When
                            // Symbol was known at rebuild, rows were already limited to accounts
                            // having a registration on that exchange.
                            order.RegID = item.MyAccount.GetMainRegIDByExchID(symbol.ExchID, null);
                            order.MktOrderFlag = MktOrderFlg;
                            order.OrderPrice = OrderPrice;
                            order.ExchID = symbol.ExchID;
                            order.OrderQty = item.OrderQty;
                            order.StkID = symbol.TradeCode;

                            order.OrderTypeFlag = "0";
                            // Type is tested before TradeType, so a symbol whose Type is "A6" gets
                            // "01" whatever its TradeType; anything matching neither test gets
                            // "00".
                            if (symbol.Type == "A6")
                            {
                                order.OrderTypeDetailFlag = "01";
                            }
                            else if (symbol.TradeType == "A5")
                            {
                                order.OrderTypeDetailFlag = "05";
                            }
                            else
                            {
                                order.OrderTypeDetailFlag = "00";
                            }
                            orderInput.OrderList.Add(order.ToRealPriceItem());
                        }
                        // Splitting runs once after every line is collected, so the risk check and
                        // the send both see the split list. An empty selection is not checked here
                        // and still goes through these steps.
                        orderInput.TrySplitOrder();
                        // Only buy lines reach the alarm, each identified by ExchID followed
                        // directly by StkID, for example exchange "X" and code "123" give "X123".
                        // A false result cancels the whole batch before
                        // TradeConfirmation.SentOrder.
                        if (!StockRiskMsgAlarmHelper.Show(orderInput.OrderList.Where(x => x.BSType == 'B').Select(x => x.ExchID + x.StkID), this))
                        {
                            return;
                        }
                        TradeConfirmation.SentOrder(orderInput, TradeType.Stock, this);
                    }
                    catch (Exception ex)
                    {
                        // Only the message text is logged and the exception is not rethrown, so
                        // the command ends quietly.
                        LogHelper.LogErrMsg("委托逻辑异常 {0}", ex.Message.ToString());
                    }
                });
            }
        }
        /// <summary>
        /// Loads the XAML by relative URI before subscribing handlers. The group and strategy lists
        /// stay empty until the Loaded handler runs.
        /// </summary>
        public GroupAccountOrder()
        {
            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("GroupAccountOrder.xaml", UriKind.Relative));
            BsTypeChanged += GroupAccountOrder_BsTypeChanged;
            SelectedAccountGroupChanged += GroupAccountOrder_SelectedAccountGroupChanged;
            SymbolIdChanged += GroupAccountOrder_SymbolIdChanged;
            SelectedStrategyChanged += GroupAccountOrder_SelectedStrategyChanged;
            SelectedStrategyChanged += GroupAccountOrder_SelectedStrategyChanged;
            OrderQtyChanged += GroupAccountOrder_OrderQtyChanged;
            OrderAmountChanged += GroupAccountOrder_OrderAmountChanged;
            OrderPriceChanged += GroupAccountOrder_OrderPriceChanged;
            MktOrderFlgChanged += GroupAccountOrder_MktOrderFlgChanged;
            OrderRateChanged += GroupAccountOrder_OrderRateChanged;
            Loaded += GroupAccountOrder_Loaded;
        }

        /// <summary>
        /// The rate, flag, price, amount and quantity handlers only re-push values into existing
        /// rows; they never rebuild or refilter them.
        /// </summary>
        private void GroupAccountOrder_OrderRateChanged() => SetInfo();

        private void GroupAccountOrder_MktOrderFlgChanged()
        {
            SetInfo();
        }

        private void GroupAccountOrder_OrderPriceChanged() => SetInfo();

        private void GroupAccountOrder_OrderAmountChanged() => SetInfo();

        private void GroupAccountOrder_OrderQtyChanged() => SetInfo();

        private void GroupAccountOrder_SelectedStrategyChanged()
        {
            SetInfo();
        }

        private void GroupAccountOrder_SymbolIdChanged()
        {
            // Symbol must be set before InitGroupDetails, because the rebuild filters accounts on
            // Symbol.ExchID. Reversing the two calls would filter on the previous symbol's
            // exchange.
            Symbol = QuotationCenter.QuotCenter.GetSymbol(SymbolId);
            InitGroupDetails();
            SetInfo();
        }

        private void GroupAccountOrder_BsTypeChanged()
        {
            SetInfo();
        }

        /// <summary>
        /// Sends the eight inputs to every row in the same argument order InitGroupDetails uses. It
        /// does nothing when the collection is null or empty.
        /// </summary>
        private void SetInfo()
        {
            if (AccountGroupDetails != null && AccountGroupDetails.Count > 0)
            {
                foreach (var item in AccountGroupDetails)
                {
                    item.SetInfo(SymbolId, BsType, SelectedStrategy, OrderQty, OrderAmount, OrderPrice, OrderRate, MktOrderFlg);
                }
            }
        }

        /// <summary>
        /// Prepares the selection lists once the window is loaded. The group list is created if
        /// needed and filled from AccountCenter, then the strategy list is rebuilt from global
        /// constants.
        /// </summary>
        private void GroupAccountOrder_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (AccountGroupSource == null)
            {
                AccountGroupSource = new ObservableCollection<AccountGroup>();
            }
            // Groups are appended to whatever the collection already holds, and the first one
            // becomes SelectedAccountGroup so that the group change handler can build the rows.
            if (AccountCenter.Instance.AccountGroups != null && AccountCenter.Instance.AccountGroups.Count > 0)
            {
                foreach (var item in AccountCenter.Instance.AccountGroups)
                {
                    AccountGroupSource.Add(item);
                }
                if (AccountGroupSource.Count > 0)
                {
                    SelectedAccountGroup = AccountGroupSource.First();
                }
            }
            if (StrategySource == null)
            {
                StrategySource = new ObservableCollection<Tuple<string, string>>();
            }
            // The strategy list is cleared first, so it holds only the entries found by the
            // lookups below.
            StrategySource.Clear();
            // Five lookups, keys "0" to "4" inclusive, with missing constants skipped. For
            // example, if only keys 1 and 3 exist, the list gets two entries and SelectedStrategy
            // becomes "1".
            for (int i = 0; i <= 4; i++)
            {
                var item = GlobalConst.GetGlobalConst("AcctGroupOrderStrategy", i.ToString());
                if (item != null)
                {
                    StrategySource.Add(new Tuple<string, string>(i.ToString(), item.DisplayName));
                }
            }
            // StrategySource is never null at this point, so only the count matters; with no
            // constants found SelectedStrategy keeps its previous value.
            if (StrategySource != null && StrategySource.Count > 0)
            {
                SelectedStrategy = StrategySource.First().Item1;
            }
        }

        /// <summary>
        /// A new group always rebuilds the rows from scratch, so any ticks and per-row edits on the
        /// old rows are dropped with them.
        /// </summary>
        private void GroupAccountOrder_SelectedAccountGroupChanged()
        {
            InitGroupDetails();
        }

        /// <summary>
        /// Rebuilds the rows for the selected group. Each group member is matched to a known
        /// account, and the account must pass the login check and the exchange check. A new row is
        /// then built and filled with the current inputs.
        /// </summary>
        private void InitGroupDetails()
        {
            if (AccountGroupDetails == null)
            {
                AccountGroupDetails = new ObservableCollection<AccountOrderDetail>();
            }
            AccountGroupDetails.Clear();
            // If the group, its details or the account list is null, the collection is left empty
            // after the clear above.
            if (SelectedAccountGroup != null && SelectedAccountGroup.GroupDetails != null && AccountCenter.Instance.AccountInfos != null)
            {
                foreach (var item in SelectedAccountGroup.GroupDetails)
                {
                    // Matching is by InternalAcctId and takes the first hit. Members with no
                    // matching account, or whose account has IsLoginCheck false, get no row.
                    var account = AccountCenter.Instance.AccountInfos.FirstOrDefault(x => x.InternalAcctId == item.InternalAcctId);
                    if (account != null && account.IsLoginCheck)
                    {
                        // The exchange filter applies only when Symbol is known. For example, with
                        // three logged-in members and one lacking a registration on Symbol.ExchID,
                        // two rows are built; with Symbol null all three are kept.
                        if (Symbol != null)
                        {
                            var reg = account.RegList.Any(x => x.ExchID == Symbol.ExchID);
                            if (!reg)
                            {
                                continue;
                            }
                        }
                        // The new row is given the current inputs at once, so it agrees with the
                        // window before any later change pushes values through SetInfo.
                        var acc = new AccountOrderDetail(account);
                        acc.SetInfo(SymbolId, BsType, SelectedStrategy, OrderQty, OrderAmount, OrderPrice, OrderRate, MktOrderFlg);
                        AccountGroupDetails.Add(acc);
                    }
                }
            }
        }
    }
}
