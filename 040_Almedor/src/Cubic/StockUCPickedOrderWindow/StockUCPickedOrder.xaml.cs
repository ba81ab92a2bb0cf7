/*
 * Hosts a WPF window for paired conditional stock orders. Each entry holds two legs, with a
 * comparison price, side, quantity and order price for each. The user fills the bound dependency
 * properties, and commands validate them with illegal(), copy them into a UCPickedOrderInfo and
 * add it to the UCPickedOrderInfos grid. Running an entry converts it with GetOrderInput into two
 * OrderInputs and registers them as a group with the shared PickedManager. A manager instance
 * obtained in OnFirstActived owns the running groups, and OnDispose stops them and saves the list.
 * A 10-second timer keeps the system awake while any listed entry has a live group.
 */
using Cubic.Account;
using Cubic.Business;
using Cubic.CommonComponents;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.Trade;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Cubic.StockUCPickedOrderWindow
{
    /// <summary>
    /// StockUCPickedOrder.xaml 的交互逻辑
    /// </summary>
    public partial class StockUCPickedOrder : WindowBase
    {
        #region DP & Propertys
        /// <summary>
        /// Credit mode switches the account market from 'S' to 'C' in OnFirstActived and the login
        /// handler. It also sets the order type flags in GetOrderInput, makes the detail flags
        /// mandatory in illegal() and IsModify, and drives AcctIDDisplayMode through the
        /// constructor's handler.
        /// </summary>
        public static readonly DependencyProperty IsCreditModeProperty =
            DependencyProperty.Register("IsCreditMode", typeof(bool), typeof(StockUCPickedOrder), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public bool IsCreditMode
        {
            get { return (bool)GetValue(IsCreditModeProperty); }
            set { SetValue(IsCreditModeProperty, value); }
        }

        public event PropertyChangedHandler IsCreditModeChanged;

        /// <summary>
        /// Set only by StockUCPickedOrder_IsCreditModeChanged: CreditMode when IsCreditMode is
        /// true, otherwise ALL.
        /// </summary>
        public static readonly DependencyProperty AcctIDDisplayModeProperty =
            DependencyProperty.Register("AcctIDDisplayMode", typeof(AcctIDDisplayMode), typeof(StockUCPickedOrder), new FrameworkPropertyMetadata(AcctIDDisplayMode.ALL, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public AcctIDDisplayMode AcctIDDisplayMode
        {
            get { return (AcctIDDisplayMode)GetValue(AcctIDDisplayModeProperty); }
            set { SetValue(AcctIDDisplayModeProperty, value); }
        }

        public event PropertyChangedHandler AcctIDDisplayModeChanged;

        /// <summary>
        /// Filled only in credit mode, in OnFirstActived from AccountCenter.CreditSymbols. It is
        /// extended later by AccountCenter_CreditStockChanged, and both paths skip duplicates and
        /// null symbols.
        /// </summary>
        public static readonly DependencyProperty SymbolsSourceProperty =
            DependencyProperty.Register("SymbolsSource", typeof(List<SymbolBase>), typeof(StockUCPickedOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public List<SymbolBase> SymbolsSource
        {
            get { return (List<SymbolBase>)GetValue(SymbolsSourceProperty); }
            set { SetValue(SymbolsSourceProperty, value); }
        }

        public event PropertyChangedHandler SymbolsSourceChanged;

        /// <summary>
        /// Replaced in OnFirstActived and after each account login by the record list of
        /// _MulitAcctID. That list holds only records accepted by QueryFunc.
        /// </summary>
        public static readonly DependencyProperty RecordListProperty =
            DependencyProperty.Register("RecordList", typeof(ObservableCollection<OrderRecordBase>), typeof(StockUCPickedOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public ObservableCollection<OrderRecordBase> RecordList
        {
            get { return (ObservableCollection<OrderRecordBase>)GetValue(RecordListProperty); }
            set { SetValue(RecordListProperty, value); }
        }

        public event PropertyChangedHandler RecordListChanged;

        /// <summary>
        /// Per-mode manager returned by PickedManager.GetInstance in OnFirstActived. It is null
        /// until then and again after OnDispose. Its Manager member runs the order groups, keyed by
        /// each entry's OrderKey.
        /// </summary>
        private PickedManager OrderManager { get; set; }

        /// <summary>
        /// Holds the AccountInfo picked in the view. SetUCPickedOrderInfo and
        /// ModifyUCPickedOrderInfo resolve it to a CNAcctID through its InternalAcctId.
        /// </summary>
        public static readonly DependencyProperty AcctIDProperty =
            DependencyProperty.Register("AcctID", typeof(AccountInfo), typeof(StockUCPickedOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public AccountInfo AcctID
        {
            get { return (AccountInfo)GetValue(AcctIDProperty); }
            set { SetValue(AcctIDProperty, value); }
        }

        public event PropertyChangedHandler AcctIDChanged;

        /// <summary>
        /// Editor symbol code. Changing it resets both legs through
        /// StockUCPickedOrder_SymbolIDChanged, so UCPickedOrderInfoToView assigns it before the
        /// other fields.
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty =
            DependencyProperty.Register("SymbolID", typeof(string), typeof(StockUCPickedOrder), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }

        public event PropertyChangedHandler SymbolIDChanged;

        /// <summary>
        /// Side of leg one, defaulting to 'B'. A change restyles the "condition1" element and
        /// resets OrderTypeDetailFlag1 to "10".
        /// </summary>
        public static readonly DependencyProperty BSType1Property =
            DependencyProperty.Register("BSType1", typeof(char), typeof(StockUCPickedOrder), new FrameworkPropertyMetadata('B', FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public char BSType1
        {
            get { return (char)GetValue(BSType1Property); }
            set { SetValue(BSType1Property, value); }
        }

        public event PropertyChangedHandler BSType1Changed;

        public static readonly DependencyProperty BSType2Property =
            DependencyProperty.Register("BSType2", typeof(char), typeof(StockUCPickedOrder), new FrameworkPropertyMetadata('B', FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public char BSType2
        {
            get { return (char)GetValue(BSType2Property); }
            set { SetValue(BSType2Property, value); }
        }

        public event PropertyChangedHandler BSType2Changed;

        /// <summary>
        /// Comparison price of leg one. It must be positive, and Functions.GreatThen(Price1,
        /// Price2) must hold in illegal(). It is passed as the first price to AddOrderGroup.
        /// </summary>
        public static readonly DependencyProperty Price1Property =
            DependencyProperty.Register("Price1", typeof(double), typeof(StockUCPickedOrder), new FrameworkPropertyMetadata(0D, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public double Price1
        {
            get { return (double)GetValue(Price1Property); }
            set { SetValue(Price1Property, value); }
        }

        public event PropertyChangedHandler Price1Changed;

        public static readonly DependencyProperty Price2Property =
            DependencyProperty.Register("Price2", typeof(double), typeof(StockUCPickedOrder), new FrameworkPropertyMetadata(0D, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public double Price2
        {
            get { return (double)GetValue(Price2Property); }
            set { SetValue(Price2Property, value); }
        }

        public event PropertyChangedHandler Price2Changed;

        /// <summary>
        /// Detail flag sent with leg one in credit mode only. Outside credit mode GetOrderInput
        /// sends "00" instead. The value here is reset to "10" on each BSType1 change.
        /// </summary>
        public static readonly DependencyProperty OrderTypeDetailFlag1Property =
            DependencyProperty.Register("OrderTypeDetailFlag1", typeof(string), typeof(StockUCPickedOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public string OrderTypeDetailFlag1
        {
            get { return (string)GetValue(OrderTypeDetailFlag1Property); }
            set { SetValue(OrderTypeDetailFlag1Property, value); }
        }

        public event PropertyChangedHandler OrderTypeDetailFlag1Changed;

        public static readonly DependencyProperty OrderTypeDetailFlag2Property =
            DependencyProperty.Register("OrderTypeDetailFlag2", typeof(string), typeof(StockUCPickedOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public string OrderTypeDetailFlag2
        {
            get { return (string)GetValue(OrderTypeDetailFlag2Property); }
            set { SetValue(OrderTypeDetailFlag2Property, value); }
        }

        public event PropertyChangedHandler OrderTypeDetailFlag2Changed;

        /// <summary>
        /// Leg one's market-order flag, copied to OrderItem.MktOrderFlag. While it is ' ' (the
        /// default), illegal() requires a positive OrderPrice1. Any other value skips that check.
        /// </summary>
        public static readonly DependencyProperty MktPrice1Property =
            DependencyProperty.Register("MktPrice1", typeof(char), typeof(StockUCPickedOrder), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public char MktPrice1
        {
            get { return (char)GetValue(MktPrice1Property); }
            set { SetValue(MktPrice1Property, value); }
        }

        public event PropertyChangedHandler MktPrice1Changed;

        public static readonly DependencyProperty MktPrice2Property =
            DependencyProperty.Register("MktPrice2", typeof(char), typeof(StockUCPickedOrder), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public char MktPrice2
        {
            get { return (char)GetValue(MktPrice2Property); }
            set { SetValue(MktPrice2Property, value); }
        }

        public event PropertyChangedHandler MktPrice2Changed;

        public static readonly DependencyProperty OrderPrice1Property =
            DependencyProperty.Register("OrderPrice1", typeof(double), typeof(StockUCPickedOrder), new FrameworkPropertyMetadata(0D, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public double OrderPrice1
        {
            get { return (double)GetValue(OrderPrice1Property); }
            set { SetValue(OrderPrice1Property, value); }
        }

        public event PropertyChangedHandler OrderPrice1Changed;


        public static readonly DependencyProperty OrderPrice2Property =
            DependencyProperty.Register("OrderPrice2", typeof(double), typeof(StockUCPickedOrder), new FrameworkPropertyMetadata(0D, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public double OrderPrice2
        {
            get { return (double)GetValue(OrderPrice2Property); }
            set { SetValue(OrderPrice2Property, value); }
        }

        public event PropertyChangedHandler OrderPrice2Changed;

        /// <summary>
        /// Leg one quantity, initialised from the stock default amount in the constructor and on
        /// each symbol change. illegal() rejects values of zero or below.
        /// </summary>
        public static readonly DependencyProperty OrderQty1Property =
            DependencyProperty.Register("OrderQty1", typeof(long), typeof(StockUCPickedOrder), new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public long OrderQty1
        {
            get { return (long)GetValue(OrderQty1Property); }
            set { SetValue(OrderQty1Property, value); }
        }

        public event PropertyChangedHandler OrderQty1Changed;

        public static readonly DependencyProperty OrderQty2Property =
            DependencyProperty.Register("OrderQty2", typeof(long), typeof(StockUCPickedOrder), new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public long OrderQty2
        {
            get { return (long)GetValue(OrderQty2Property); }
            set { SetValue(OrderQty2Property, value); }
        }

        public event PropertyChangedHandler OrderQty2Changed;

        /// <summary>
        /// Entries shown in the grid. After OnFirstActived this is the same collection object as
        /// OrderManager.UCPickedOrderInfos, so additions and removals here are seen by the manager.
        /// </summary>
        public static readonly DependencyProperty UCPickedOrderInfosProperty =
            DependencyProperty.Register("UCPickedOrderInfos", typeof(ObservableCollection<UCPickedOrderInfo>), typeof(StockUCPickedOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public ObservableCollection<UCPickedOrderInfo> UCPickedOrderInfos
        {
            get { return (ObservableCollection<UCPickedOrderInfo>)GetValue(UCPickedOrderInfosProperty); }
            set { SetValue(UCPickedOrderInfosProperty, value); }
        }

        public event PropertyChangedHandler UCPickedOrderInfosChanged;

        public static readonly DependencyProperty UCPickedSelectedItemProperty =
            DependencyProperty.Register("UCPickedSelectedItem", typeof(UCPickedOrderInfo), typeof(StockUCPickedOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public UCPickedOrderInfo UCPickedSelectedItem
        {
            get { return (UCPickedOrderInfo)GetValue(UCPickedSelectedItemProperty); }
            set { SetValue(UCPickedSelectedItemProperty, value); }
        }

        public event PropertyChangedHandler UCPickedSelectedItemChanged;

        /// <summary>
        /// Entry currently loaded into the editor by a grid double-click, with IsEditing set on it.
        /// It is null when nothing is being edited. UpdateCommand writes the editor back into it.
        /// </summary>
        public UCPickedOrderInfo DoubleClickSelectedItem { get; set; }

        /// <summary>
        /// Copied into Mark1 of each new or modified entry, with LessEqual copied into Mark2.
        /// Neither value is compared by IsModify.
        /// </summary>
        public static readonly DependencyProperty GradeEqualProperty =
            DependencyProperty.Register("GradeEqual", typeof(string), typeof(StockUCPickedOrder), new FrameworkPropertyMetadata(">=", FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public string GradeEqual
        {
            get { return (string)GetValue(GradeEqualProperty); }
            set { SetValue(GradeEqualProperty, value); }
        }

        public event PropertyChangedHandler GradeEqualChanged;

        public static readonly DependencyProperty LessEqualProperty =
            DependencyProperty.Register("LessEqual", typeof(string), typeof(StockUCPickedOrder), new FrameworkPropertyMetadata("<=", FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public string LessEqual
        {
            get { return (string)GetValue(LessEqualProperty); }
            set { SetValue(LessEqualProperty, value); }
        }

        public event PropertyChangedHandler LessEqualChanged;

        /// <summary>
        /// Set true when an entry is loaded for editing. It goes back to false after a successful
        /// update or when the edited entry is deleted.
        /// </summary>
        public static readonly DependencyProperty IsAvailableProperty =
            DependencyProperty.Register("IsAvailable", typeof(bool), typeof(StockUCPickedOrder), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public bool IsAvailable
        {
            get { return (bool)GetValue(IsAvailableProperty); }
            set { SetValue(IsAvailableProperty, value); }
        }

        public event PropertyChangedHandler IsAvailableChanged;

        /// <summary>
        /// Updated from the looked-up symbol on each SymbolID change. An unknown or blank code
        /// leaves the previous value.
        /// </summary>
        public static readonly DependencyProperty ExchIDProperty =
            DependencyProperty.Register("ExchID", typeof(char), typeof(StockUCPickedOrder), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        public char ExchID
        {
            get { return (char)GetValue(ExchIDProperty); }
            set { SetValue(ExchIDProperty, value); }
        }

        public event PropertyChangedHandler ExchIDChanged;

        /// <summary>
        /// Manual-confirmation switch. Its handler persists the value as 'Y' or 'N' and passes it
        /// to Manager.SetConfirm. OnFirstActived restores it from the saved setting.
        /// </summary>
        public static readonly DependencyProperty IsConfirmProperty =
            DependencyProperty.Register("IsConfirm", typeof(bool), typeof(StockUCPickedOrder), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public bool IsConfirm
        {
            get { return (bool)GetValue(IsConfirmProperty); }
            set { SetValue(IsConfirmProperty, value); }
        }

        public event PropertyChangedHandler IsConfirmChanged;

        #endregion

        /// <summary>
        /// The constructor loads the XAML first. In design mode or off the main thread it returns
        /// right after, so the collections, handlers and timer are left unset.
        /// </summary>
        public StockUCPickedOrder()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("StockUCPickedOrder.xaml", UriKind.Relative));
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
                return;
            #region Init
            // Both legs start at the user's configured default stock quantity.
            this.OrderQty1 = GlobalContext.UserContext.CommonAmountSetting.StockAmountSetting.DefaultAmount;
            this.OrderQty2 = GlobalContext.UserContext.CommonAmountSetting.StockAmountSetting.DefaultAmount;
            
            this.UCPickedOrderInfos = new ObservableCollection<UCPickedOrderInfo>();
            this.RecordList = new ObservableCollection<OrderRecordBase>();

            this.IsCreditModeChanged += new PropertyChangedHandler(StockUCPickedOrder_IsCreditModeChanged);
            this.BSType1Changed += new PropertyChangedHandler(StockUCPickedOrder_BSType1Changed);
            this.BSType2Changed += new PropertyChangedHandler(StockUCPickedOrder_BSType2Changed);
            this.UCPickedSelectedItemChanged += new PropertyChangedHandler(StockUCPickedOrder_UCPickedSelectedItemChanged);
            this.SymbolIDChanged += new PropertyChangedHandler(StockUCPickedOrder_SymbolIDChanged);
            this.IsConfirmChanged += new PropertyChangedHandler(StockUCPickedOrder_IsConfirmChanged);

            // The timer starts as soon as IsEnabled is set and ticks every 10 seconds. Before
            // OnFirstActived the entry list is empty, so the tick never reaches the lambda that
            // uses the still-null OrderManager.
            PreventPowerStateChangeTimer = new DispatcherTimer();
            PreventPowerStateChangeTimer.Interval = TimeSpan.FromSeconds(10);
            PreventPowerStateChangeTimer.IsEnabled = true;
            PreventPowerStateChangeTimer.Tick += new EventHandler(PreventPowerStateChangeTimer_Tick);

            #endregion
        }

        /// <summary>
        /// Adds newly announced credit symbols to SymbolsSource. It does nothing outside credit
        /// mode or before OnFirstActived has built the list. The update is marshalled onto the UI
        /// dispatcher because the event may arrive on another thread.
        /// </summary>
        void AccountCenter_CreditStockChanged(object sender, CreditStockChangedEventArgs e)
        {
            if (!this.IsCreditMode || this.SymbolsSource == null)
                return;
            if (e.NewCreditSymbols != null)
            {
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    foreach (var item in e.NewCreditSymbols)
                        if (item.Symbol != null && !this.SymbolsSource.Contains(item.Symbol))
                            this.SymbolsSource.Add(item.Symbol);
                }));
            }
        }

        private void StockUCPickedOrder_IsCreditModeChanged()
        {
            this.AcctIDDisplayMode = this.IsCreditMode ? AcctIDDisplayMode.CreditMode : AcctIDDisplayMode.ALL;
        }

        /// <summary>
        /// Tag records whether this timer has blocked system sleep. Sleep is blocked on every tick
        /// that finds a listed entry whose OrderKey the manager still holds. AllowSystemSleep runs
        /// once, on the first tick after none remain, and the reset Tag stops it repeating.
        /// </summary>
        private void PreventPowerStateChangeTimer_Tick(object sender, EventArgs e)
        {
            if (this.UCPickedOrderInfos != null && this.UCPickedOrderInfos.Any(x => OrderManager.Manager.ContainsGroup(x.OrderKey)))
            {
                ViewHelper.PreventSystemSleep(false);
                PreventPowerStateChangeTimer.Tag = true;
            }
            else if (PreventPowerStateChangeTimer.Tag != null && (bool)PreventPowerStateChangeTimer.Tag)
            {
                ViewHelper.AllowSystemSleep();
                PreventPowerStateChangeTimer.Tag = false;
            }
        }

        /// <summary>
        /// Turning confirmation off asks the user first. Cancel sets IsConfirm back to true, which
        /// raises this handler again. On that second pass no prompt appears, and true is saved and
        /// sent to the manager, so the abandoned false is never stored.
        /// </summary>
        private void StockUCPickedOrder_IsConfirmChanged()
        {
            if (!this.IsConfirm)
            {
                if (MessageBox.Show("请确认是否取消人工确认委托，系统满足条件自动下单？", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question) != MessageBoxResult.OK)
                {
                    this.IsConfirm = true;
                    return;
                }
            }
            Cubic.Business.DataManage.SaveCONFIRMORDERData(new Cubic.Business.CONFIRMORDER() { MeunName = "FuturePrerequisiteOrder", DirectOrder = this.IsConfirm ? 'Y' : 'N' });
            this.OrderManager.Manager.SetConfirm(this.IsConfirm);
        }

        /// <summary>
        /// A new symbol clears the editor: default quantities, zero comparison prices and buy on
        /// both legs. Order prices and market flags are kept.
        /// </summary>
        private void StockUCPickedOrder_SymbolIDChanged()
        {
            this.OrderQty1 = GlobalContext.UserContext.CommonAmountSetting.StockAmountSetting.DefaultAmount;
            this.OrderQty2 = GlobalContext.UserContext.CommonAmountSetting.StockAmountSetting.DefaultAmount;

            this.Price1 = 0;
            this.Price2 = 0;
            this.BSType1 = 'B';
            this.BSType2 = 'B';
            if (!string.IsNullOrWhiteSpace(this.SymbolID))
            {
                var symbol = QuotationCenter.QuotCenter.GetSymbol(this.SymbolID);
                if (symbol != null)
                    this.ExchID = symbol.ExchID;
            }
        }

        /// <summary>
        /// A SymbolID trigger for a known symbol that is not a stock is dropped before reaching the
        /// base handler. An unknown code, or any other trigger name, is passed on unchanged.
        /// </summary>
        public override void OnTrigger(TriggerInfo source, string name, object value)
        {
            if (name == "SymbolID" && value != null)
            {
                var symbol = BusinessCenter.QuotationCenter.GetSymbol(value.ToString());
                if (symbol != null && symbol.SymbolType != SymbolType.Stock)
                    return;
            }
            base.OnTrigger(source, name, value);
        }

        /// <summary>
        /// Called once, after the constructor, and sets up the state the commands depend on:
        /// OrderManager, the entry list, the account record tool and the confirmation mode.
        /// </summary>
        protected override void OnFirstActived()
        {
            ////这是个单例
            OrderManager = PickedManager.GetInstance(this, this.IsCreditMode);
            // An existing, non-empty manager list is reused, so entries that are still running
            // reappear. Otherwise the saved list for this mode is loaded. A null load falls back
            // to an empty collection, and the window and manager share it.
            if (OrderManager.UCPickedOrderInfos == null || OrderManager.UCPickedOrderInfos.Count == 0)
            {
                OrderManager.UCPickedOrderInfos = this.UCPickedOrderInfos = DataManage.GetData(IsCreditMode);
                if (this.UCPickedOrderInfos == null)
                    OrderManager.UCPickedOrderInfos = this.UCPickedOrderInfos = new ObservableCollection<UCPickedOrderInfo>();
            }
            else
                this.UCPickedOrderInfos = OrderManager.UCPickedOrderInfos;
            if (this.IsCreditMode)
            {
                this.SymbolsSource = new List<SymbolBase>();
                foreach (var item in BusinessCenter.AccountCenter.CreditSymbols)
                    if (item.Symbol != null && !this.SymbolsSource.Contains(item.Symbol))
                        this.SymbolsSource.Add(item.Symbol);
            }
            // Both subscriptions are removed in OnDispose with delegates built from the same
            // methods, which the event treats as equal.
            AccountCenter.Instance.AccountStatusChangedEvent += new EventHandler<AccountStatusChangedArgs>(Instance_AccountStatusChangedEvent);
            BusinessCenter.AccountCenter.CreditStockChanged += new EventHandler<CreditStockChangedEventArgs>(AccountCenter_CreditStockChanged);
            // The tool collects records from every account of this mode's market ('C' for credit,
            // 'S' otherwise), filtered by QueryFunc.
            _MulitAcctID = new Cubic.Trade.Tools.MultiAcctRecordTool(this.QueryFunc);
            BusinessCenter.TradeCenter.GetAcctIDBaseByMarket(this.IsCreditMode ? 'C' : 'S').ForEach(x => { _MulitAcctID.Add(x); });
            this.RecordList = _MulitAcctID.RecordList;

            // With no saved setting, manual confirmation is on by default. Setting IsConfirm to true
            // raises IsConfirmChanged, which saves the value and pushes it to the manager. False is
            // the default and raises nothing, so it is pushed to the manager directly.
            var confirmOrder = Cubic.Business.DataManage.GetCONFIRMORDERData("FuturePrerequisiteOrder");
            this.IsConfirm = confirmOrder == null || confirmOrder.DirectOrder == 'Y';
            if (!this.IsConfirm)
                this.OrderManager.Manager.SetConfirm(false);

            base.OnFirstActived();
        }

        /// <summary>
        /// When an account of this window's market passes its login check, the saved entries for
        /// that account's AcctID are read again and appended to the list. Entries already in the
        /// list are not filtered out. The account tool is refreshed and RecordList is rebound.
        /// Invoke runs this synchronously on the UI dispatcher.
        /// </summary>
        void Instance_AccountStatusChangedEvent(object sender, AccountStatusChangedArgs e)
        {
            if (e.NewAccount.IsLoginCheck && e.NewAccount.AcctAttribute.Equals(this.IsCreditMode ? 'C' : 'S'))
                CommonDispatcher.Dispatcher.Invoke(new Action(delegate()
                {
                    var data = DataManage.GetData(this.IsCreditMode);
                    var infos = data == null ? null : data.Where(p => p.AcctID.Account.AcctID == e.NewAccount.AcctID);
                    if (infos != null)
                    {
                        foreach (var item in infos)
                        {
                            this.UCPickedOrderInfos.Add(item);
                        }
                    }
                    this.OrderManager.UCPickedOrderInfos = this.UCPickedOrderInfos;
                    BusinessCenter.TradeCenter.GetAcctIDBaseByMarket(this.IsCreditMode ? 'C' : 'S').ForEach(x => { _MulitAcctID.Add(x); });
                    this.RecordList = _MulitAcctID.RecordList;
                }));
        }

        /// <summary>
        /// The timer is stopped and sleep allowed before the manager goes away. Each running
        /// entry's group is removed and every entry is marked stopped before saving, so the saved
        /// list always loads in a stopped state.
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();
            PreventPowerStateChangeTimer.Stop();
            ViewHelper.AllowSystemSleep();
            AccountCenter.Instance.AccountStatusChangedEvent -= new EventHandler<AccountStatusChangedArgs>(Instance_AccountStatusChangedEvent);
            BusinessCenter.AccountCenter.CreditStockChanged -= new EventHandler<CreditStockChangedEventArgs>(AccountCenter_CreditStockChanged);
            foreach (UCPickedOrderInfo info in this.UCPickedOrderInfos)
            {
                if (info.Status)
                    OrderManager.Manager.RemoveGroupByCode(info.OrderKey);
                info.Status = false;
            }
            DataManage.SaveData(this.UCPickedOrderInfos, this.IsCreditMode);
            if (_MulitAcctID != null) { _MulitAcctID.Dispose(); _MulitAcctID = null; }

            if (OrderManager != null)
            {
                OrderManager.Dispose();
                OrderManager = null;
            }
        }
        private Cubic.Trade.Tools.MultiAcctRecordTool _MulitAcctID;
        /// <summary>
        /// Record filter for _MulitAcctID. It accepts only non-null records with OrderMode 4, the
        /// mode GetOrderInput sets on every order it builds.
        /// </summary>
        private bool QueryFunc(OrderRecordBase orb)
        {
            bool isEntrust = false;
            if (orb != null)
            {
                if (orb.OrderMode == 4)
                {
                    isEntrust = true;
                }
            }
            return isEntrust;
        }
        /// <summary>
        /// Restyles the leg-two panel for the new side and resets its credit detail flag to "10".
        /// UCPickedOrderInfoToView therefore sets the detail flags after the sides.
        /// </summary>
        private void StockUCPickedOrder_BSType2Changed()
        {
            ThemeHelper.SetBSFlag(this.GetElementByName<FrameworkElement>("condition2"), this.BSType2.ToString());
            OrderTypeDetailFlag2 = "10";
        }
        private void StockUCPickedOrder_BSType1Changed()
        {
            ThemeHelper.SetBSFlag(this.GetElementByName<FrameworkElement>("condition1"), this.BSType1.ToString());
            OrderTypeDetailFlag1 = "10";
        }

        private void StockUCPickedOrder_UCPickedSelectedItemChanged()
        {         
        }
        
        private DispatcherTimer PreventPowerStateChangeTimer;

        /// <summary>
        /// Returns true when the editor holds a complete entry. Checks run in a fixed order, and
        /// the first failure shows a warning and returns false. They cover symbol, account, credit
        /// detail flags, order prices for ' ' market flags, quantities, positive comparison prices
        /// and finally Functions.GreatThen(Price1, Price2).
        /// </summary>
        private bool illegal()
        {
            if (string.IsNullOrEmpty(this.SymbolID))
            {
                MessageBox.Show("请输入证券代码！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }

            var symbol = BusinessCenter.QuotationCenter.GetSymbol(this.SymbolID);
            if (symbol == null)
            {
                MessageBox.Show("证券代码不存在！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }

            if (this.AcctID == null)
            {
                MessageBox.Show("资金账号不存在,无法下单！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }

            if (this.IsCreditMode)
            {
                if (string.IsNullOrWhiteSpace(this.OrderTypeDetailFlag1))
                {
                    MessageBox.Show("请填写条件一的类型！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false; ;
                }
                if (string.IsNullOrWhiteSpace(this.OrderTypeDetailFlag2))
                {
                    MessageBox.Show("请填写条件二的类型", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false; ;
                }
            }
            // Only a ' ' market flag needs an explicit price. For example, MktPrice1 ' ' with
            // OrderPrice1 0 fails here, while any other flag with price 0 passes.
            if (this.MktPrice1.Equals(' ') && this.OrderPrice1 <= 0)
            {
                MessageBox.Show("请填写条件一的委托价格！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            if (this.MktPrice2.Equals(' ') && this.OrderPrice2 <= 0)
            {
                MessageBox.Show("请填写条件二的委托价格", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            if (this.OrderQty1 <= 0)
            {
                MessageBox.Show("请填写条件一委托数量！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            if (this.OrderQty2 <= 0)
            {
                MessageBox.Show("请填写条件二的委托数量", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false; ;
            }
            if (this.Price1 <= 0)
            {
                MessageBox.Show("请填写条件一的对比价格", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false; ;
            }
            if (this.Price2 <= 0)
            {
                MessageBox.Show("请填写条件二的对比价格", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false; ;
            }
            if (!Functions.GreatThen(this.Price1, this.Price2))
            {
                MessageBox.Show("条件1的对比价格应大于条件2的对比价格", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false; ;
            }
            return true;
        }
        #region commmand

        /// <summary>
        /// Each read returns a new command. A valid editor state becomes a new stopped entry that
        /// is appended to the grid and selected. An invalid state adds nothing.
        /// </summary>
        public IControlCommand AddCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    if (this.illegal())
                    {
                        var temp = this.SetUCPickedOrderInfo();
                        this.UCPickedOrderInfos.Add(temp);
                        this.UCPickedSelectedItem = temp;
                    }
                });
            }
        }

        private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DataGridDoubleClickCommand.Execute(new object[] { sender, e });
        }

        /// <summary>
        /// Walks up from the clicked element to a DataGridRow, so clicks outside rows do nothing.
        /// The entry being edited is saved or dropped first, and the newly selected entry is
        /// stopped if running and loaded into the editor.
        /// </summary>
        public ICommand DataGridDoubleClickCommand
        {
            get
            {
                return new DelegateCommand<DataGrid, MouseButtonEventArgs>((s, e) =>
                    {
                        var element = e.OriginalSource as DependencyObject;
                        while (element != null && !(element is DataGridRow))
                        {
                            element = ViewHelper.GetParentObject(element);
                        }
                        if (element == null)
                        {
                            return;
                        }
                        if (this.DoubleClickSelectedItem != null)
                        {
                            // IsModify returns true only when every compared field matches, so the
                            // prompt appears only when the editor differs from the entry. If the
                            // user accepts and validation fails, the handler returns and the old
                            // entry stays in edit.
                            if (!this.IsModify(this.DoubleClickSelectedItem, this.SetUCPickedOrderInfo()))
                            {
                                if (MessageBox.Show("是否要保存上一条修改但没有保存的记录？", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                                {
                                    if (!this.illegal())
                                    {
                                        return;
                                    }
                                    this.ModifyUCPickedOrderInfo(this.DoubleClickSelectedItem);
                                }
                            }
                            this.DoubleClickSelectedItem.IsEditing = false;
                            this.DoubleClickSelectedItem = null;
                        }
                        var selectItem = s.SelectedItem as UCPickedOrderInfo;
                        if (selectItem == null)
                        {
                            return;
                        }
                        // An entry cannot be edited while running: its group is removed and Status
                        // cleared before its values are loaded.
                        if (selectItem.Status)
                        {
                            this.OrderManager.Manager.RemoveGroupByCode(selectItem.OrderKey);
                            selectItem.Status = false;
                        }
                        this.UCPickedOrderInfoToView(selectItem);
                        this.DoubleClickSelectedItem = selectItem;
                        selectItem.IsEditing = true;
                        this.IsAvailable = true;
                    });
            }
        }

        /// <summary>
        /// Applies the editor to the entry loaded by double-click. It does nothing when no entry is
        /// loaded. A running entry is refused, and invalid input leaves the entry and its edit
        /// state unchanged.
        /// </summary>
        public IControlCommand UpdateCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    if (this.DoubleClickSelectedItem != null)
                    {
                        if (this.DoubleClickSelectedItem.Status)
                        {
                            MessageBox.Show("执行状体不能修改！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            return;
                        }
                        else
                        {
                            if (!this.illegal())
                            {
                                return;
                            }
                            this.ModifyUCPickedOrderInfo(this.DoubleClickSelectedItem);
                            if (this.DoubleClickSelectedItem != null)
                            {
                                this.DoubleClickSelectedItem.IsEditing = false;
                                this.DoubleClickSelectedItem = null;
                            }
                            this.IsAvailable = false;
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Deletes every entry, but only if none is running and the user confirms. The Where filter
        /// is copied with ToList so the collection can be modified inside the loop. Removing the
        /// entry under edit also clears the editor state.
        /// </summary>
        public IControlCommand DelAllCommand
        {
            get
            {
                return new ControlCommand(cc =>
                    {
                        if (this.UCPickedOrderInfos == null || this.UCPickedOrderInfos.Count == 0)
                        {
                            return;
                        }
                        if (this.UCPickedOrderInfos.Count((p) => p.Status) > 0)
                        {
                            MessageBox.Show("有正在执行项，不能全部删除！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            return;
                        }
                        MessageBoxResult result = MessageBox.Show("确定删除？", "删除", MessageBoxButton.OKCancel, MessageBoxImage.Question);
                        if (result == MessageBoxResult.Cancel)
                        {
                            return;
                        }
                        var list = this.UCPickedOrderInfos.Where(x => x.Status == false).ToList();
                        foreach (var temp in list)
                        {
                            this.OrderManager.Manager.RemoveGroupByCode(temp.OrderKey);
                            this.UCPickedOrderInfos.Remove(temp);
                            if (temp.IsEditing)
                            {
                                if (this.DoubleClickSelectedItem != null)
                                {
                                    this.DoubleClickSelectedItem.IsEditing = false;
                                    this.DoubleClickSelectedItem = null;
                                }
                                this.IsAvailable = false;
                            }
                        }
                    });
            }
        }

        /// <summary>
        /// The command parameter must be a UCPickedOrderInfo; any other value does nothing. A
        /// running entry is refused. Otherwise its group is removed from the manager and the entry
        /// is removed from the grid.
        /// </summary>
        public IControlCommand DelCommand
        {
            get
            {
                return new ControlCommand<object>((cc, args) =>
                {
                    var info = args as UCPickedOrderInfo;
                    if (info == null)
                        return;
                    if (info.Status)
                    {
                        MessageBox.Show("正在执行，不能删除!", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                    this.OrderManager.Manager.RemoveGroupByCode(info.OrderKey);
                    this.UCPickedOrderInfos.Remove(info);
                    if (info.IsEditing)
                    {
                        if (this.DoubleClickSelectedItem != null)
                        {
                            this.DoubleClickSelectedItem.IsEditing = false;
                            this.DoubleClickSelectedItem = null;
                        }
                        this.IsAvailable = false;
                    }
                });
            }
        }

        /// <summary>
        /// Acts on the entry's current Status: true registers its two orders as a group under its
        /// OrderKey, and false removes that group. Focus then moves to the symbol toolbar.
        /// </summary>
        public IControlCommand ExecuteCommand
        {
            get
            {
                return new ControlCommand<UCPickedOrderInfo>((cc, info) =>
                {
                    if (info.Status)
                    {
                        var temp = this.GetOrderInput(info);
                        // The comparison prices, the two built orders (index 0 for leg one, 1 for
                        // leg two) and the Caution flag go to the manager together.
                        this.OrderManager.Manager.AddOrderGroup(info.OrderKey, info.Symbol, info.Price1, info.Price2, temp[0], temp[1], info.Caution);
                    }
                    else
                    {
                        this.OrderManager.Manager.RemoveGroupByCode(info.OrderKey);
                    }
                    var toolbar = this.GetElementByName<SymbolSelectToolBar>("symboltoolbar");
                    if (toolbar != null)
                        toolbar.Focus();
                });
            }
        }

        /// <summary>
        /// Removes every group from the manager in one call, then marks every listed entry as
        /// stopped so the grid matches.
        /// </summary>
        public IControlCommand StopAllUCPickedOrder
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    this.StopAllOrder();
                    foreach (UCPickedOrderInfo info in this.UCPickedOrderInfos)
                    {
                        info.Status = false;
                    }
                });
            }
        }

        private void StopAllOrder()
        {
            this.OrderManager.Manager.RemoveAllGroup();
        }

        /// <summary>
        /// Starts each stopped entry in list order. If the entry under edit is reached and the user
        /// chooses to save but validation fails, the loop returns. Entries started before that
        /// point stay running.
        /// </summary>
        public IControlCommand ExecuteAllCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    foreach (UCPickedOrderInfo info in this.UCPickedOrderInfos)
                    {
                        if (!info.Status)
                        {
                            if (info.IsEditing)
                            {
                                if (MessageBox.Show("是否要保存修改但没有保存的记录？", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                                {
                                    if (!this.illegal())
                                    {
                                        return;
                                    }
                                    // The save writes the editor into DoubleClickSelectedItem,
                                    // which holds the entry flagged IsEditing. This entry is the
                                    // one about to be started.
                                    this.ModifyUCPickedOrderInfo(this.DoubleClickSelectedItem);
                                }
                                this.DoubleClickSelectedItem.IsEditing = false;
                                this.DoubleClickSelectedItem = null;
                            }

                            OrderInput[] input = this.GetOrderInput(info);
                            this.OrderManager.Manager.AddOrderGroup(info.OrderKey, info.Symbol, info.Price1, info.Price2, input[0], input[1], info.Caution);
                            info.Status = true;
                        }
                    }
                });
            }
        }

        #endregion

        /// <summary>
        /// Builds two single-item order inputs, one per leg, both with OrderMode 4. Both legs use
        /// the entry's account, its main registration ID for the symbol's exchange and the symbol's
        /// TradeCode. TrySplitOrder is run on each input before returning.
        /// </summary>
        private OrderInput[] GetOrderInput(UCPickedOrderInfo info)
        {
            var temp = new OrderInput[2];
            temp[0] = new OrderInput();
            temp[1] = new OrderInput();
            temp[0].OrderMode = temp[1].OrderMode = 4;

            var item1 = new OrderItem();
            item1.InternalAcctId = info.AcctID.Account.InternalAcctId;
            item1.BSType = info.BSType1;
            item1.RegID = info.AcctID.Account.GetMainRegIDByExchID(info.Symbol.ExchID, null);
            item1.ExchID = info.Symbol.ExchID;
            item1.OrderPrice = info.OrderPrice1;
            item1.MktOrderFlag = info.MktPrice1;
            item1.OrderQty = info.OrderQty1;
            item1.StkID = info.Symbol.TradeCode;
            // Credit entries send OrderTypeFlag "1" with the leg's chosen detail flag. Other
            // entries always send "0" and "00", whatever the stored flags say.
            if (this.IsCreditMode)
            {
                item1.OrderTypeFlag = "1";
                item1.OrderTypeDetailFlag = info.OrderTypeDetailFlag1;
            }
            else
            {
                item1.OrderTypeFlag = "0";
                item1.OrderTypeDetailFlag = "00";
            }

            temp[0].OrderList.Add(item1);

            var item2 = new OrderItem();
            item2.InternalAcctId = info.AcctID.Account.InternalAcctId;
            item2.BSType = info.BSType2;
            item2.RegID = info.AcctID.Account.GetMainRegIDByExchID(info.Symbol.ExchID, null);
            item2.ExchID = info.Symbol.ExchID;
            item2.OrderPrice = info.OrderPrice2;
            item2.MktOrderFlag = info.MktPrice2;
            item2.OrderQty = info.OrderQty2;
            item2.StkID = info.Symbol.TradeCode;
            if (this.IsCreditMode)
            {
                item2.OrderTypeFlag = "1";
                item2.OrderTypeDetailFlag = info.OrderTypeDetailFlag2;
            }
            else
            {
                item2.OrderTypeFlag = "0";
                item2.OrderTypeDetailFlag = "00";
            }

            temp[1].OrderList.Add(item2);

            foreach (var o in temp)
            {
                o.TrySplitOrder();
            }
            return temp;
        }

        /// <summary>
        /// Loads an entry into the editor. SymbolID goes first because its change handler resets
        /// quantities, comparison prices and sides, and the lines below overwrite those resets.
        /// Sides go before detail flags for the same reason.
        /// </summary>
        private void UCPickedOrderInfoToView(UCPickedOrderInfo info)
        {
            if (info.Symbol != null)
                this.SymbolID = info.Symbol.ServerCode;
            this.BSType1 = info.BSType1;
            this.BSType2 = info.BSType2;
            this.OrderTypeDetailFlag1 = info.OrderTypeDetailFlag1;
            this.OrderTypeDetailFlag2 = info.OrderTypeDetailFlag2;
            this.OrderQty1 = info.OrderQty1;
            this.OrderQty2 = info.OrderQty2;
            this.Price1 = info.Price1;
            this.Price2 = info.Price2;
            this.MktPrice1 = info.MktPrice1;
            this.MktPrice2 = info.MktPrice2;
            this.OrderPrice1 = info.OrderPrice1;
            this.OrderPrice2 = info.OrderPrice2;
            this.AcctID = info.AcctID.Account;
        }

        /// <summary>
        /// Builds a new, stopped entry from the editor with Caution true. The account is resolved
        /// by InternalAcctId and cast with as, so it is null if the result is not a CNAcctID.
        /// Symbol is null for an unknown code.
        /// </summary>
        private UCPickedOrderInfo SetUCPickedOrderInfo()
        {
            UCPickedOrderInfo info = new UCPickedOrderInfo();
            if (this.AcctID != null)
                info.AcctID = BusinessCenter.TradeCenter.GetAcctID(this.AcctID.InternalAcctId) as CNAcctID;
            info.Symbol = BusinessCenter.QuotationCenter.GetSymbol(this.SymbolID);
            info.Mark1 = this.GradeEqual;
            info.Mark2 = this.LessEqual;
            info.BSType1 = this.BSType1;
            info.BSType2 = this.BSType2;
            info.OrderTypeDetailFlag1 = this.OrderTypeDetailFlag1;
            info.OrderTypeDetailFlag2 = this.OrderTypeDetailFlag2;
            info.OrderPrice1 = this.OrderPrice1;
            info.OrderPrice2 = this.OrderPrice2;
            info.OrderQty1 = this.OrderQty1;
            info.OrderQty2 = this.OrderQty2;
            info.Price1 = this.Price1;
            info.Price2 = this.Price2;
            info.MktPrice1 = this.MktPrice1;
            info.MktPrice2 = this.MktPrice2;
            info.Status = false;
            info.Caution = true;
            return info;
        }

        /// <summary>
        /// Returns true only when account, sides, Caution, market flags, order prices, quantities,
        /// comparison prices and symbol code all match. Detail flags are compared only in credit
        /// mode. Mark1, Mark2 and Status are not compared, and a null symbol on setting counts as
        /// different.
        /// </summary>
        public bool IsModify(UCPickedOrderInfo selected, UCPickedOrderInfo setting)
        {
            if (!selected.AcctID.Equals(setting.AcctID))
                return false;
            if (!selected.BSType1.Equals(setting.BSType1))
                return false;
            if (this.IsCreditMode && !selected.OrderTypeDetailFlag1.Equals(setting.OrderTypeDetailFlag1))
                return false;
            if (!selected.BSType2.Equals(setting.BSType2))
                return false;
            if (this.IsCreditMode && !selected.OrderTypeDetailFlag2.Equals(setting.OrderTypeDetailFlag2))
                return false;
            if (!selected.Caution.Equals(setting.Caution))
                return false;
            if (!selected.MktPrice1.Equals(setting.MktPrice1))
                return false;
            if (!selected.MktPrice2.Equals(setting.MktPrice2))
                return false;
            if (!selected.OrderPrice1.Equals(setting.OrderPrice1))
                return false;
            if (!selected.OrderPrice2.Equals(setting.OrderPrice2))
                return false;
            if (!selected.OrderQty1.Equals(setting.OrderQty1))
                return false;
            if (!selected.OrderQty2.Equals(setting.OrderQty2))
                return false;
            if (!selected.Price1.Equals(setting.Price1))
                return false;
            if (!selected.Price2.Equals(setting.Price2))
                return false;
            if (setting.Symbol == null || !selected.Symbol.ServerCode.Equals(setting.Symbol.ServerCode))
                return false;
            return true;
        }

        /// <summary>
        /// Writes the editor into an existing entry in place and leaves it stopped with Caution
        /// true. A null entry is ignored. With no account selected, the entry keeps its previous
        /// account.
        /// </summary>
        private void ModifyUCPickedOrderInfo(UCPickedOrderInfo info)
        {
            if (info == null)
            {
                return;
            }
            if (this.AcctID != null)
                info.AcctID = BusinessCenter.TradeCenter.GetAcctID(this.AcctID.InternalAcctId) as CNAcctID;
            info.Symbol = BusinessCenter.QuotationCenter.GetSymbol(this.SymbolID);
            info.Mark1 = this.GradeEqual;
            info.Mark2 = this.LessEqual;
            info.BSType1 = this.BSType1;
            info.BSType2 = this.BSType2;
            info.OrderTypeDetailFlag1 = this.OrderTypeDetailFlag1;
            info.OrderTypeDetailFlag2 = this.OrderTypeDetailFlag2;
            info.OrderPrice1 = this.OrderPrice1;
            info.OrderPrice2 = this.OrderPrice2;
            info.OrderQty1 = this.OrderQty1;
            info.OrderQty2 = this.OrderQty2;
            info.Price1 = this.Price1;
            info.Price2 = this.Price2;
            info.MktPrice1 = this.MktPrice1;
            info.MktPrice2 = this.MktPrice2;
            info.Status = false;
            info.Caution = true;
        }
    }
}
