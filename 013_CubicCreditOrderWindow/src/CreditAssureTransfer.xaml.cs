/*
 * Lets the user move securities between a credit account and the attached account it points to, in
 * two directions, each with its own list, select-all flag, symbol filter and order command. The B
 * side is built from SPositionRecord positions of stocks found in the credit-stock list, and the S
 * side from CPositionRecord positions of the credit account. When AcctID changes, the handler
 * clears all state, finds the attached SAccountInfo, subscribes to position changes on both
 * accounts and loads existing positions through TryAddPosition. Later position additions arrive
 * through Position_PositionChanged on the dispatcher. Each side keeps every row in a symbol-keyed
 * dictionary and shows a filtered subset in an observable collection. The order commands turn
 * checked rows into AssureTransferOrderItem entries, send them with TradeConfirmation.SentOrder,
 * and then clear the visible checks and quantities.
 */
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Cubic.Business;
using Cubic.Trade;
using Cubic.Account;
using Cubic.Quotation;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;
using QuadeRia.Common;
using Cubic.Account.Position;
using System.Linq;


namespace Cubic.CreditOrderWindow
{
    /// <summary>
    /// 信用担保品划转 界面的交互逻辑
    /// </summary>
    public class CreditAssureTransfer : WindowBase
    {
        /// <summary>
        /// Identifies the AcctID dependency property.
        /// </summary>
        public static readonly DependencyProperty AcctIDProperty = DependencyProperty.Register("AcctID", typeof(AccountInfo), typeof(CreditAssureTransfer), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Occurs when the <see cref="AcctID"/> property value changes.
        /// </summary>
        public event PropertyChangedHandler AcctIDChanged;

        /// <summary>
        /// 控件的账号，相对于 <see cref="CurrentAccount"/> 来说，代表是游离账号的信用账号
        /// </summary>
        public AccountInfo AcctID
        {
            get
            {
                return (AccountInfo)this.GetValue(AcctIDProperty);
            }
            set
            {
                this.SetValue(AcctIDProperty, value);
            }
        }

        /// <summary>
        /// Identifies the CurrentAccount dependency property.
        /// </summary>
        public static readonly DependencyProperty CurrentAccountProperty = DependencyProperty.Register("CurrentAccount", typeof(CAccountInfo), typeof(CreditAssureTransfer), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Occurs when the <see cref="CurrentAccount"/> property value changes.
        /// </summary>
        public event PropertyChangedHandler CurrentAccountChanged;

        /// <summary>
        /// 当前账户，账号类型必须为信用账号
        /// </summary>
        public CAccountInfo CurrentAccount
        {
            get
            {
                return (CAccountInfo)this.GetValue(CurrentAccountProperty);
            }
            set
            {
                this.SetValue(CurrentAccountProperty, value);
            }
        }

        /// <summary>
        /// Identifies the SymbolsSource dependency property.
        /// </summary>
        public static readonly DependencyProperty SymbolsSourceProperty = DependencyProperty.Register("SymbolsSource", typeof(List<SymbolBase>), typeof(CreditAssureTransfer), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Occurs when the <see cref="SymbolsSource"/> property value changes.
        /// </summary>
        public event PropertyChangedHandler SymbolsSourceChanged;

        /// <summary>
        /// 可筛选的标的列表，来自信用标的，该属性会响应信用标的的变化
        /// </summary>
        public List<SymbolBase> SymbolsSource
        {
            get
            {
                return (List<SymbolBase>)this.GetValue(SymbolsSourceProperty);
            }
            set
            {
                this.SetValue(SymbolsSourceProperty, value);
            }
        }

        /// <summary>
        /// Identifies the OrderTypeDetailFlag dependency property.
        /// </summary>
        public static readonly DependencyProperty OrderTypeDetailFlagProperty = DependencyProperty.Register("OrderTypeDetailFlag", typeof(string), typeof(CreditAssureTransfer), new FrameworkPropertyMetadata("16", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Occurs when the <see cref="OrderTypeDetailFlag"/> property value changes.
        /// </summary>
        public event PropertyChangedHandler OrderTypeDetailFlagChanged;

        /// <summary>
        /// 委托类型详细类型，随每条划转指令下单
        /// </summary>
        public string OrderTypeDetailFlag
        {
            // Both order commands read this value while building each item, so a change made
            // before clicking applies to every item of that order; until it is set, the registered
            // default is used.
            get
            {
                return (string)this.GetValue(OrderTypeDetailFlagProperty);
            }
            set
            {
                this.SetValue(OrderTypeDetailFlagProperty, value);
            }
        }

        /// <summary>
        /// Holds every B-side row built for the current account pair, keyed by symbol, so there is
        /// at most one row per symbol; BAccountCreditPosition shows only the subset that matches
        /// the filter. TryAddPosition consults this map to skip a second record for the same
        /// symbol, and the filter command rebuilds the visible list from it.
        /// </summary>
        private readonly Dictionary<SymbolBase, BAssureTransferAccountPosition> BAllAccountPosition = new Dictionary<SymbolBase, BAssureTransferAccountPosition>();

        /// <summary>
        /// The S-side counterpart of BAllAccountPosition, keyed by symbol and filled only from
        /// CPositionRecord entries; SAccountCreditPosition shows the filtered subset.
        /// </summary>
        private readonly Dictionary<SymbolBase, SAssureTransferAccountPosition> SAllAccountPosition = new Dictionary<SymbolBase, SAssureTransferAccountPosition>();

        /// <summary>
        /// Stores the last B filter that was applied. An empty or whitespace value means all rows
        /// are shown. TryAddPosition compares it with symbol.ServerCode, so a row arriving while a
        /// filter is active becomes visible only if it matches; otherwise it waits in
        /// BAllAccountPosition until the filter is cleared.
        /// </summary>
        private string BFilterCurrentSymbolID;

        /// <summary>
        /// The S-side filter memory, used the same way as BFilterCurrentSymbolID against
        /// SAccountCreditPosition.
        /// </summary>
        private string SFilterCurrentSymbolID;

        /// <summary>
        /// Identifies the SAccount dependency property.
        /// </summary>
        public static readonly DependencyProperty SAccountProperty = DependencyProperty.Register("SAccount", typeof(SAccountInfo), typeof(CreditAssureTransfer), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Occurs when the <see cref="SAccount"/> property value changes.
        /// </summary>
        public event PropertyChangedHandler SAccountChanged;

        /// <summary>
        /// 普通账户，用于查询信用账户对应的普通账户的抵押品
        /// </summary>
        public SAccountInfo SAccount
        {
            get
            {
                return (SAccountInfo)this.GetValue(SAccountProperty);
            }
            set
            {
                this.SetValue(SAccountProperty, value);
            }
        }

        /// <summary>
        /// Identifies the BAllSelect dependency property.
        /// </summary>
        public static readonly DependencyProperty BAllSelectProperty = DependencyProperty.Register("BAllSelect", typeof(bool), typeof(CreditAssureTransfer), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Occurs when the <see cref="BAllSelect"/> property value changes.
        /// </summary>
        public event PropertyChangedHandler BAllSelectChanged;

        /// <summary>
        /// 买入的持仓是否全选，从客户抵押券划转到信用账户
        /// </summary>
        public bool BAllSelect
        {
            get
            {
                return (bool)this.GetValue(BAllSelectProperty);
            }
            set
            {
                this.SetValue(BAllSelectProperty, value);
            }
        }

        /// <summary>
        /// Identifies the BSymbolID dependency property.
        /// </summary>
        public static readonly DependencyProperty BSymbolIDProperty = DependencyProperty.Register("BSymbolID", typeof(string), typeof(CreditAssureTransfer), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Occurs when the <see cref="BSymbolID"/> property value changes.
        /// </summary>
        public event PropertyChangedHandler BSymbolIDChanged;

        /// <summary>
        /// 当前筛选的买入标的代码
        /// </summary>
        public string BSymbolID
        {
            get
            {
                return (string)this.GetValue(BSymbolIDProperty);
            }
            set
            {
                this.SetValue(BSymbolIDProperty, value);
            }
        }

        /// <summary>
        /// Identifies the BAccountCreditPosition dependency property.
        /// </summary>
        public static readonly DependencyProperty BAccountCreditPositionProperty = DependencyProperty.Register("BAccountCreditPosition", typeof(ObservableCollection<BAssureTransferAccountPosition>), typeof(CreditAssureTransfer), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Occurs when the <see cref="BAccountCreditPosition"/> property value changes.
        /// </summary>
        public event PropertyChangedHandler AccountCreditPositionChanged;

        /// <summary>
        /// 买入的持仓集合，从客户抵押券划转到信用账户的数据源
        /// </summary>
        public ObservableCollection<BAssureTransferAccountPosition> BAccountCreditPosition
        {
            get
            {
                return (ObservableCollection<BAssureTransferAccountPosition>)this.GetValue(BAccountCreditPositionProperty);
            }
            set
            {
                this.SetValue(BAccountCreditPositionProperty, value);
            }
        }

        /// <summary>
        /// Identifies the SAllSelect dependency property.
        /// </summary>
        public static readonly DependencyProperty SAllSelectProperty = DependencyProperty.Register("SAllSelect", typeof(bool), typeof(CreditAssureTransfer), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Occurs when the <see cref="SAllSelect"/> property value changes.
        /// </summary>
        public event PropertyChangedHandler SAllSelectChanged;

        /// <summary>
        /// 卖出的持仓是否全选，从信用账户划转到客户抵押券
        /// </summary>
        public bool SAllSelect
        {
            get
            {
                return (bool)this.GetValue(SAllSelectProperty);
            }
            set
            {
                this.SetValue(SAllSelectProperty, value);
            }
        }

        /// <summary>
        /// Identifies the SSymbolID dependency property.
        /// </summary>
        public static readonly DependencyProperty SSymbolIDProperty = DependencyProperty.Register("SSymbolID", typeof(string), typeof(CreditAssureTransfer), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Occurs when the <see cref="SSymbolID"/> property value changes.
        /// </summary>
        public event PropertyChangedHandler SSymbolIDChanged;

        /// <summary>
        /// 当前筛选的卖出标的代码
        /// </summary>
        public string SSymbolID
        {
            get
            {
                return (string)this.GetValue(SSymbolIDProperty);
            }
            set
            {
                this.SetValue(SSymbolIDProperty, value);
            }
        }

        /// <summary>
        /// Identifies the SAccountCreditPosition dependency property.
        /// </summary>
        public static readonly DependencyProperty SAccountCreditPositionProperty = DependencyProperty.Register("SAccountCreditPosition", typeof(ObservableCollection<SAssureTransferAccountPosition>), typeof(CreditAssureTransfer), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Occurs when the <see cref="SAccountCreditPosition"/> property value changes.
        /// </summary>
        public event PropertyChangedHandler SAccountCreditPositionChanged;

        /// <summary>
        /// 卖出的持仓集合，从信用账户划转到客户抵押券的数据源
        /// </summary>
        public ObservableCollection<SAssureTransferAccountPosition> SAccountCreditPosition
        {
            get
            {
                return (ObservableCollection<SAssureTransferAccountPosition>)this.GetValue(SAccountCreditPositionProperty);
            }
            set
            {
                this.SetValue(SAccountCreditPositionProperty, value);
            }
        }

        /// <summary>
        /// Set by the AcctID handler only after both accounts are resolved, and reset to null at
        /// the start of every account switch. TryAddPosition reads it to fetch the 'B' and 'S'
        /// records of a stock when building an S-side row.
        /// </summary>
        CAcctPosition CPosition;
        SAcctPosition SPosition;

        /// <summary>
        /// 初始化对象
        /// </summary>
        public CreditAssureTransfer()
        {
            // Loads the markup into this instance before any state is created.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("CreditAssureTransfer.xaml", System.UriKind.Relative));
            // Created here so the bound lists start non-null. TryAddPosition and the filter
            // commands call Add and Clear on the two collections without checking for null.
            // SymbolsSource is then filled in place, and this class never assigns it again.
            this.SymbolsSource = new List<SymbolBase>();
            BAccountCreditPosition = new ObservableCollection<BAssureTransferAccountPosition>();
            SAccountCreditPosition = new ObservableCollection<SAssureTransferAccountPosition>();

            // Keeps SymbolsSource growing as new credit stocks appear; OnDispose detaches this
            // handler.
            BusinessCenter.AccountCenter.CreditStockChanged += AccountCenter_CreditStockChanged;

            // Seeds the filter choices from the credit stocks already known, skipping null symbols
            // and any symbol the list already contains.
            foreach (var stkItem in BusinessCenter.AccountCenter.CreditSymbols)
            {
                if (stkItem.Symbol != null && !SymbolsSource.Contains(stkItem.Symbol))
                {
                    SymbolsSource.Add(stkItem.Symbol);
                }
            }

            // The handler is attached first and then called once directly, so an AcctID present
            // after the markup loads is processed immediately; while AcctID is still null the call
            // does nothing.
            this.AcctIDChanged += CreditAssureTransfer_AcctIDChanged;
            CreditAssureTransfer_AcctIDChanged();

            // These keep the checked state of the visible rows in line with the two select-all
            // flags.
            this.BAllSelectChanged += CreditReturnOrder_BAllSelectChanged;
            this.SAllSelectChanged += CreditAssureTransfer_SAllSelectChanged;
        }

        /// <summary>
        /// Only adds symbols: those in NewCreditSymbols that are non-null and not yet listed are
        /// appended, and nothing is ever removed. Dispatcher.Invoke runs the update synchronously
        /// on the dispatcher thread, so the event's thread waits until the list is changed.
        /// </summary>
        void AccountCenter_CreditStockChanged(object sender, Cubic.Account.CreditStockChangedEventArgs e)
        {
            if (e.NewCreditSymbols != null)
            {
                CommonDispatcher.Dispatcher.Invoke(new System.Action(delegate()
                {
                    foreach (var stkItem in e.NewCreditSymbols)
                    {
                        if (stkItem.Symbol != null && !SymbolsSource.Contains(stkItem.Symbol))
                        {
                            SymbolsSource.Add(stkItem.Symbol);
                        }
                    }
                }));
            }
        }

        /// <summary>
        /// 当窗体被释放的时候会调用的方法
        /// </summary>
        public override void OnDispose()
        {
            // Detaches every handler this instance attached. That includes
            // Position_PositionChanged on whichever account pair is current, so disposed windows
            // stop receiving position events.
            base.OnDispose();
            BusinessCenter.AccountCenter.CreditStockChanged -= AccountCenter_CreditStockChanged;
            this.AcctIDChanged -= CreditAssureTransfer_AcctIDChanged;
            this.BAllSelectChanged -= CreditReturnOrder_BAllSelectChanged;
            this.SAllSelectChanged -= CreditAssureTransfer_SAllSelectChanged;
            if (CurrentAccount != null)
            {
                CurrentAccount.Position.PositionChanged -= Position_PositionChanged;
            }
            if (SAccount != null)
            {
                SAccount.Position.PositionChanged -= Position_PositionChanged;
            }
        }

        /// <summary>
        /// Copies BAllSelect into the visible rows only. A row hidden by the filter keeps its own
        /// IsChecked until it is shown again. Rows added later take BAllSelect as their initial
        /// state in TryAddPosition.
        /// </summary>
        private void CreditReturnOrder_BAllSelectChanged()
        {
            if (this.BAccountCreditPosition == null)
            {
                return;
            }
            foreach (var account in this.BAccountCreditPosition)
            {
                account.IsChecked = this.BAllSelect;
            }
        }


        /// <summary>
        /// S-side twin of the B select-all handler; it likewise touches only the rows currently in
        /// SAccountCreditPosition.
        /// </summary>
        private void CreditAssureTransfer_SAllSelectChanged()
        {
            if (this.SAccountCreditPosition == null)
            {
                return;
            }
            foreach (var account in this.SAccountCreditPosition)
            {
                account.IsChecked = this.SAllSelect;
            }
        }

        /// <summary>
        /// 持仓改变
        /// </summary>
        void Position_PositionChanged(object sender, PositionChangeArgs e)
        {
            //如果有添加新的持仓
            if (e.ChangeType == PositionChangeType.Add)
            {
                // Only PositionChangeType.Add is handled here; other change types leave the rows
                // as they are. The add runs synchronously on the dispatcher because it changes the
                // bound collections.
                CommonDispatcher.Dispatcher.Invoke(new System.Action(delegate()
                {
                    TryAddPosition(e.Position);
                }));
            }
        }

        /// <summary>
        /// Builds at most one row per symbol and per side, and returns true if a row was stored in
        /// either dictionary. A null record throws. A record from an account other than the current
        /// pair, a stock with no quotation symbol, an SPositionRecord that is not a credit stock,
        /// or a symbol that already has a row all give false with nothing changed.
        /// </summary>
        private bool TryAddPosition(PositionRecordBase positionrecord)
        {
            if (positionrecord == null)
            {
                throw new System.ArgumentNullException("posionrecord");
            }

            // The handler is subscribed on both accounts, and this test keeps out records from any
            // other account, for example one raised after a switch that has not yet completed.
            if (positionrecord.AcctID != this.CurrentAccount && positionrecord.AcctID != this.SAccount)
            {
                return false;
            }
            //记录是否添加
            bool isAdded = false;
            // The symbol key is exchange id followed directly by stock id, the same key that every
            // later dictionary lookup for this record uses.
            var symbol = BusinessCenter.QuotationCenter.GetSymbol(positionrecord.ExchID + positionrecord.StkID);
            if (symbol == null)
            {
                return isAdded;
            }
            //非担保品是否可用于卖出的标识
            //买入、直接还款和卖出、直接还券不能添加非担保品
            if (positionrecord is SPositionRecord && (!BAllAccountPosition.ContainsKey(symbol)))
            {
                // Looks up the stock in the credit-stock list for the credit account. A null
                // result means it is not a credit stock, so no B row is made and isAdded stays
                // false.
                CreditStock stkItem = BusinessCenter.AccountCenter.GetCreditStock(symbol.ExchID, symbol.Code, this.CurrentAccount.InternalAcctId, this.CurrentAccount.ThirdSystemId);
                if (stkItem != null)
                {
                    // The last constructor argument is true only when CreditAssureFlag is 0.
                    // IsChecked starts from BAllSelect, so a row that arrives while select-all is
                    // on appears already checked.
                    var accountPosition = new BAssureTransferAccountPosition(symbol, positionrecord as SPositionRecord, stkItem.CreditAssureFlag == 0) { IsChecked = this.BAllSelect };
                    this.BAllAccountPosition.Add(symbol, accountPosition);
                    // With no active filter the row is shown at once. With a filter it is shown
                    // only when the filter text equals symbol.ServerCode; otherwise it stays only
                    // in the dictionary.
                    if (string.IsNullOrWhiteSpace(this.BFilterCurrentSymbolID) || this.BFilterCurrentSymbolID == symbol.ServerCode)
                    {
                        this.BAccountCreditPosition.Add(accountPosition);
                    }
                    isAdded = true;
                }
            }
            // This test is separate from the SPositionRecord one. The row does not wrap the
            // incoming record: it takes the credit account's 'B' and 'S' records for the same
            // stock and exchange from CPosition, so CPosition must already be set.
            if (positionrecord is CPositionRecord && !SAllAccountPosition.ContainsKey(symbol))
            {
                var accountPosition = new SAssureTransferAccountPosition(symbol, CPosition.GetRecord(positionrecord.StkID, positionrecord.ExchID, null, 'B'),
                    CPosition.GetRecord(positionrecord.StkID, positionrecord.ExchID, null, 'S')) { IsChecked = this.SAllSelect };
                this.SAllAccountPosition.Add(symbol, accountPosition);
                if (string.IsNullOrWhiteSpace(this.SFilterCurrentSymbolID) || this.SFilterCurrentSymbolID == symbol.ServerCode)
                {
                    this.SAccountCreditPosition.Add(accountPosition);
                }
                isAdded = true;
            }
            return isAdded;
        }

        /// <summary>
        /// A null AcctID is ignored, and re-setting the same credit account keeps rows, checks and
        /// filters. Any other value detaches the old subscriptions and clears all state before
        /// resolving the new pair, so a failed resolution leaves empty lists rather than stale rows
        /// from the previous account.
        /// </summary>
        private void CreditAssureTransfer_AcctIDChanged()
        {
            if (AcctID != null)
            {
                if (CurrentAccount != null && AcctID == CurrentAccount)
                    return;

                if (CurrentAccount != null)
                {
                    CurrentAccount.Position.PositionChanged -= Position_PositionChanged;
                }

                if (SAccount != null)
                {
                    SAccount.Position.PositionChanged -= Position_PositionChanged;
                }

                CurrentAccount = null;
                SAccount = null;
                SPosition = null;
                CPosition = null;
                // Resetting the filters to empty and the filter inputs to null means the new
                // account starts with its lists unfiltered.
                BFilterCurrentSymbolID = string.Empty;
                SFilterCurrentSymbolID = string.Empty;

                BSymbolID = null;
                BAllAccountPosition.Clear();
                BAccountCreditPosition.Clear();

                SSymbolID = null;
                SAllAccountPosition.Clear();
                SAccountCreditPosition.Clear();

                // Only a credit account with an attached internal account id can be used. Any
                // other AcctID leaves the window empty, with CurrentAccount still null, so both
                // order commands do nothing.
                CAccountInfo tempAccount = this.AcctID as CAccountInfo;
                if (tempAccount == null || !tempAccount.HasAttachInternalAcctId)
                {
                    return;
                }

                // Value is read only after HasAttachInternalAcctId has been checked. If no
                // SAccountInfo exists for that id, the handler stops with CurrentAccount null.
                SAccount = BusinessCenter.AccountCenter.GetAccount<SAccountInfo>(tempAccount.AttachInternalAcctId.Value);
                if (SAccount == null)
                {
                    return;
                }

                // CurrentAccount is assigned only after SAccount was found, so the order commands'
                // CurrentAccount check also means an attached account was resolved.
                CurrentAccount = tempAccount;
                // The same handler is attached to both accounts; TryAddPosition then sorts records
                // by their AcctID and record type.
                CurrentAccount.Position.PositionChanged += Position_PositionChanged;
                SAccount.Position.PositionChanged += Position_PositionChanged;

                CPosition = CurrentAccount.Position as CAcctPosition;
                SPosition = SAccount.Position;

                // Existing positions are loaded now, normal-account records first and then credit
                // records. Duplicate symbols within each side are dropped by the ContainsKey
                // tests.
                foreach (var sitem in SPosition.Positions)
                {
                    TryAddPosition(sitem);
                }

                foreach (var citem in CPosition.Positions)
                {
                    TryAddPosition(citem);
                }
            }
        }

        /// <summary>
        /// Gets the Order command.
        /// </summary>
        /// <value>The Order command.</value>
        public IControlCommand BOrderCommand
        {
            // Each read returns a new command. When run, it builds one order from the checked
            // visible B rows. A single checked row with quantity zero or less aborts the whole
            // order with a prompt, and nothing is sent. For example, with three rows checked and
            // the second at quantity 0, no items are sent and every check stays in place.
            get
            {
                return new ControlCommand(cc =>
                {
                    if (BAccountCreditPosition == null || CurrentAccount == null)
                    {
                        return;
                    }

                    var order = new Cubic.Trade.OrderInput();
                    order.OrderMode = 23;
                    foreach (var item in BAccountCreditPosition)
                    {
                        if (item.IsChecked)
                        {
                            if (item.OrderQty <= 0)
                            {
                                MessageBox.Show("请输入划入数量！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                return;
                            }
                            var orderItem = new AssureTransferOrderItem();
                            orderItem.InternalAcctId = CurrentAccount.InternalAcctId;
                            orderItem.AttachInternalAcctId = SAccount.InternalAcctId;
                            // Registration ids for both accounts are chosen by the exchange of the
                            // row's SBPositionRecord, and the same exchange and stock id are
                            // written into the item below.
                            orderItem.AttachRegId = SAccount.GetMainRegIDByExchID(item.SBPositionRecord.ExchID);
                            orderItem.BSType = 'B';
                            orderItem.RegID = CurrentAccount.GetMainRegIDByExchID(item.SBPositionRecord.ExchID);
                            orderItem.MktOrderFlag = NorraBex.Trade.LimitOrderFalg;

                            if (item.Symbol != null)
                            {
                                item.Symbol.GetQuotation();//确保数据正确
                                // The price comes from the symbol's last price. The record's
                                // NewPrice is used only when the row has no symbol.
                                orderItem.OrderPrice = (double)item.Symbol.GetLastPrice();
                            }
                            else
                            {
                                orderItem.OrderPrice = item.SBPositionRecord.NewPrice;
                            }

                            orderItem.ExchID = item.SBPositionRecord.ExchID;
                            orderItem.OrderQty = item.OrderQty;
                            orderItem.StkID = item.SBPositionRecord.StkID;
                            orderItem.OrderTypeFlag = "1";
                            orderItem.OrderTypeDetailFlag = OrderTypeDetailFlag;
                            order.OrderList.Add(orderItem);
                        }
                    }
                    // Reached when no visible row is checked, since rows with invalid quantities
                    // have already returned above.
                    if (order.OrderList.Count == 0)
                    {
                        MessageBox.Show("没有选择可下单的条目", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                    // The reset below runs once SentOrder returns, without checking the result
                    // here. It clears checks and quantities on visible rows only; rows hidden by
                    // the filter keep their input.
                    TradeConfirmation.SentOrder(order, TradeType.CreditOrder, this);

                    foreach (var item in BAccountCreditPosition)
                    {
                        item.IsChecked = false;
                        item.OrderQty = 0;
                    }
                });
            }
        }

        /// <summary>
        /// Gets the FilterPosition command.
        /// </summary>
        /// <value>The FilterPosition command.</value>
        public IControlCommand BFilterPositionCommand
        {
            // A blank BSymbolID shows every stored row and clears the filter memory. Otherwise the
            // text is resolved to a symbol, and the list is reduced to that symbol's row, or
            // emptied if the account has none.
            get
            {
                return new ControlCommand(cc =>
                {
                    //全部
                    if (string.IsNullOrWhiteSpace(this.BSymbolID))
                    {
                        this.BAccountCreditPosition.Clear();
                        foreach (var item in this.BAllAccountPosition)
                        {
                            this.BAccountCreditPosition.Add(item.Value);
                        }

                        this.BFilterCurrentSymbolID = string.Empty;
                        return;
                    }

                    //筛选标的
                    var symbol = BusinessCenter.QuotationCenter.GetSymbol(this.BSymbolID);

                    // If the text resolves to no symbol, the visible list is left unchanged, but
                    // the filter memory is still set to the text below. From then on,
                    // TryAddPosition shows a new row only if its ServerCode equals that text.
                    if (symbol != null)
                    {
                        this.BAccountCreditPosition.Clear();
                        BAssureTransferAccountPosition value = null;
                        if (this.BAllAccountPosition.TryGetValue(symbol, out value))
                        {
                            this.BAccountCreditPosition.Add(value);
                        }
                    }

                    // Remembering the filter lets TryAddPosition decide whether rows arriving
                    // later should become visible.
                    this.BFilterCurrentSymbolID = this.BSymbolID;
                });
            }
        }

        /// <summary>
        /// Gets the Order command.
        /// </summary>
        /// <value>The Order command.</value>
        public IControlCommand SOrderCommand
        {
            // Mirrors the B order command for the S rows, with BSType 'S'. Registration ids are
            // chosen by the symbol's exchange, while exchange and stock id come from the row's
            // CBPositionRecord. A checked row with quantity zero or less aborts the whole order.
            get
            {
                return new ControlCommand(cc =>
                {
                    if (SAccountCreditPosition == null || CurrentAccount == null)
                    {
                        return;
                    }

                    var order = new Cubic.Trade.OrderInput();
                    order.OrderMode = 23;

                    foreach (var item in SAccountCreditPosition)
                    {
                        if (item.IsChecked)
                        {
                            if (item.OrderQty <= 0)
                            {
                                MessageBox.Show("请输入划出数量！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                return;
                            }
                            var orderItem = new AssureTransferOrderItem();
                            orderItem.InternalAcctId = CurrentAccount.InternalAcctId;
                            orderItem.AttachInternalAcctId = SAccount.InternalAcctId;
                            orderItem.AttachRegId = SAccount.GetMainRegIDByExchID(item.Symbol.ExchID);
                            orderItem.BSType = 'S';
                            orderItem.RegID = CurrentAccount.GetMainRegIDByExchID(item.Symbol.ExchID);
                            orderItem.MktOrderFlag = NorraBex.Trade.LimitOrderFalg;
                            if (item.Symbol != null)
                            {
                                item.Symbol.GetQuotation();//确保数据正确
                                orderItem.OrderPrice = (double)item.Symbol.GetLastPrice();
                            }
                            else
                            {
                                // Used only when the row has no symbol; otherwise the last price,
                                // read after GetQuotation, is the order price.
                                orderItem.OrderPrice = item.CBPositionRecord.NewPrice;
                            }
                            orderItem.ExchID = item.CBPositionRecord.ExchID;
                            orderItem.OrderQty = item.OrderQty;
                            orderItem.StkID = item.CBPositionRecord.StkID;
                            orderItem.OrderTypeFlag = "1";
                            orderItem.OrderTypeDetailFlag = OrderTypeDetailFlag;
                            order.OrderList.Add(orderItem);
                        }
                    }
                    // No checked visible S row leads to this prompt, and no order is sent.
                    if (order.OrderList.Count == 0)
                    {
                        MessageBox.Show("没有选择可下单的条目", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                    // As on the B side, the visible rows are unchecked and their quantities zeroed
                    // after SentOrder returns; filtered-out rows are not touched.
                    TradeConfirmation.SentOrder(order, TradeType.CreditOrder, this);

                    foreach (var item in SAccountCreditPosition)
                    {
                        item.IsChecked = false;
                        item.OrderQty = 0;
                    }
                });
            }
        }

        /// <summary>
        /// Gets the FilterPosition command.
        /// </summary>
        /// <value>The FilterPosition command.</value>
        public IControlCommand SFilterPositionCommand
        {
            // Same filtering rules as the B side, applied to SAllAccountPosition and
            // SAccountCreditPosition. A blank SSymbolID shows all rows. A resolved symbol shows at
            // most its one row. An unresolved text leaves the list as it is but still becomes the
            // filter memory.
            get
            {
                return new ControlCommand(cc =>
                {
                    //全部
                    if (string.IsNullOrWhiteSpace(this.SSymbolID))
                    {
                        this.SAccountCreditPosition.Clear();
                        foreach (var item in this.SAllAccountPosition)
                        {
                            this.SAccountCreditPosition.Add(item.Value);
                        }

                        this.SFilterCurrentSymbolID = string.Empty;
                        return;
                    }

                    //筛选标的
                    var symbol = BusinessCenter.QuotationCenter.GetSymbol(this.SSymbolID);

                    if (symbol != null)
                    {
                        this.SAccountCreditPosition.Clear();
                        SAssureTransferAccountPosition value = null;
                        if (this.SAllAccountPosition.TryGetValue(symbol, out value))
                        {
                            this.SAccountCreditPosition.Add(value);
                        }
                    }

                    // TryAddPosition compares this stored text against symbol.ServerCode when
                    // later S rows arrive.
                    this.SFilterCurrentSymbolID = this.SSymbolID;
                });
            }
        }

    }
}
