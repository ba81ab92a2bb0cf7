/*
 * Shows the credit contract detail rows for the current account, as returned by the trade service,
 * and lets the user check rows and submit per-contract returns. The constructor's short flag picks
 * the XAML layout, is sent with every query, and decides which answer rows are kept. Queries start
 * on first activation, on account change, after a submitted order, or synchronously from the
 * refresh command. RefreshUI merges each answer into AllDetailItem, keyed by CompactId, and into
 * the visible DetailItems, limited by the current symbol filter. The two order commands build
 * requests from checked visible rows, show a confirm dialog, send the requests, clear the checks
 * and re-query.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.Account;
using Cubic.Business;
using Cubic.Connection;
using Cubic.Quotation;
using Cubic.Trade;
using Cubic.Wizard;
using QUABETRO;
using Protocol;
using NorraBex;

namespace Cubic.CreditOrderWindow
{
    /// <summary>
    /// DetailCreditReturnShareWindow.xaml 的交互逻辑
    /// </summary>
    public class DetailCreditReturnShareWindow : WindowBase
    {
        /// <summary>
        /// Set once in the constructor: 1 loads the share layout and enables the BuyPrice1
        /// subscription, any other value loads the cash layout; RefreshUI keeps only answer rows
        /// whose own flag equals it.
        /// </summary>
        private readonly short CreditFlag;

        /// <summary>
        /// SymbolID as last applied by FilterInfoCommand, or empty once the filter is cleared;
        /// RefreshUI uses it to decide whether a newly arrived row also joins DetailItems. It
        /// starts null, which IsNullOrWhiteSpace treats the same as empty.
        /// </summary>
        private string FilterCurrentSymbolID;

        /// <summary>
        /// Incremented for each async query; each callback captures its own number and drops its
        /// answer unless that number is still the latest. Example: with requests 1 and 2 in flight,
        /// answer 1 arriving late sees r=1 against reqcount=2 and is ignored.
        /// </summary>
        private int reqcount;

        /// <summary>
        /// Subscribes only the BuyPrice1 field, for the symbols of the visible rows; RefreshUI
        /// resets it after each answer, in share mode only.
        /// </summary>
        private SubscribeProxy SP = new SubscribeProxy(new[] { SymbolField.BuyPrice1 });

        public CAccountInfo CurrentAccount
        {
            get
            {
                return (CAccountInfo) GetValue(CurrentAccountProperty);
            }
            set
            {
                SetValue(CurrentAccountProperty, value);
            }
        }

        /// <summary>
        /// The constructor hooks this event to re-query, so switching accounts reloads the rows.
        /// </summary>
        public event PropertyChangedHandler CurrentAccountChanged;

        /// <summary>
        /// Symbols taken from the account center's credit stocks, each added once; entries are only
        /// ever added, never removed.
        /// </summary>
        public ObservableCollection<SymbolBase> SymbolsSource
        {
            get
            {
                return (ObservableCollection<SymbolBase>) GetValue(SymbolsSourceProperty);
            }
            set
            {
                SetValue(SymbolsSourceProperty, value);
            }
        }

        public event PropertyChangedHandler SymbolsSourceChanged;

        /// <summary>
        /// Filter text bound from the view; it takes effect only when FilterInfoCommand runs, not
        /// on every change.
        /// </summary>
        public string SymbolID
        {
            get
            {
                return (string) GetValue(SymbolIDProperty);
            }
            set
            {
                SetValue(SymbolIDProperty, value);
            }
        }

        public event PropertyChangedHandler SymbolIDChanged;

        /// <summary>
        /// Stamped only when a non-null answer is applied, so it shows when the rows last changed
        /// from a query.
        /// </summary>
        public DateTime? QueryTime
        {
            get
            {
                return (DateTime?) GetValue(QueryTimeProperty);
            }
            set
            {
                SetValue(QueryTimeProperty, value);
            }
        }

        public event PropertyChangedHandler QueryTimeChanged;

        /// <summary>
        /// Visible subset of AllDetailItem; both order commands act only on these rows, so rows
        /// hidden by the filter are never ordered.
        /// </summary>
        public ObservableCollection<CreditOrderDetailItem> DetailItems
        {
            get
            {
                return (ObservableCollection<CreditOrderDetailItem>) GetValue(DetailItemsProperty);
            }
            set
            {
                SetValue(DetailItemsProperty, value);
            }
        }

        public event PropertyChangedHandler DetailItemChanged;

        /// <summary>
        /// The constructor's handler copies this value onto IsChecked of every visible row; rows
        /// hidden by the filter keep their own state.
        /// </summary>
        public bool AllSelect
        {
            get
            {
                return (bool) GetValue(AllSelectProperty);
            }
            set
            {
                SetValue(AllSelectProperty, value);
            }
        }

        public event PropertyChangedHandler AllSelectChanged;

        /// <summary>
        /// Every kept row from the latest answer, keyed by CompactId; existing objects are updated
        /// in place rather than replaced, so a row keeps its identity across refreshes.
        /// </summary>
        private readonly Dictionary<string, CreditOrderDetailItem> AllDetailItem = new Dictionary<string, CreditOrderDetailItem>();

        public DetailCreditReturnShareWindow(short creditFlag)
        {
            CreditFlag = creditFlag;
            if (CreditFlag == 1)
            {
                Application.LoadComponent(this, XamlHelper.GetRelativeUri("DetailCreditReturnShareWindow.xaml", UriKind.Relative));
            }
            else
            {
                Application.LoadComponent(this, XamlHelper.GetRelativeUri("DetailCreditReturnCashWindow.xaml", UriKind.Relative));
            }

            SymbolsSource = new ObservableCollection<SymbolBase>();
            // Subscribing before reading the current list means stocks added later still reach
            // SymbolsSource; OnDispose removes this handler.
            BusinessCenter.AccountCenter.CreditStockChanged += AccountCenter_CreditStockChanged;

            // Null symbols are skipped and Contains stops duplicates, so each symbol appears once.
            foreach (CreditStock creditStock in BusinessCenter.AccountCenter.CreditSymbols)
                if (creditStock.Symbol != null)
                    if (!SymbolsSource.Contains(creditStock.Symbol))
                    {
                        SymbolsSource.Add(creditStock.Symbol);
                    }
            DetailItems = new ObservableCollection<CreditOrderDetailItem>();

            // Hooked after DetailItems exists, because the AllSelect handler iterates that
            // collection.
            AllSelectChanged += DetailCreditReturnShareWindow_AllSelectChanged;
            CurrentAccountChanged += DetailCreditReturnShareWindow_CurrentAccountChanged;
        }

        private void DetailCreditReturnShareWindow_CurrentAccountChanged()
        {
            // Asynchronous re-query for the new account; with a null account RefreshDetailInfo
            // returns without sending anything.
            RefreshDetailInfo();
        }

        private void AccountCenter_CreditStockChanged(object sender, CreditStockChangedEventArgs e)
        {
            if (e.NewCreditSymbols != null)
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                    {
                        foreach (CreditStock creditStock in e.NewCreditSymbols)
                            if (creditStock.Symbol != null)
                                if (!SymbolsSource.Contains(creditStock.Symbol))
                                {
                                    SymbolsSource.Add(creditStock.Symbol);
                                }
                    }));
        }

        private void DetailCreditReturnShareWindow_AllSelectChanged()
        {
            // Only visible rows are touched.
            foreach (CreditOrderDetailItem detailItem in DetailItems)
            {
                detailItem.IsChecked = AllSelect;
            }
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // The first query waits for first activation rather than construction, so
            // CurrentAccount can be bound before it is read.
            RefreshDetailInfo();
        }

        public override void OnDispose()
        {
            base.OnDispose();
            // Detaching here stops the long-lived account center from keeping this window alive
            // and calling into it after disposal.
            BusinessCenter.AccountCenter.CreditStockChanged -= AccountCenter_CreditStockChanged;

            // SP is nulled after disposal; a later RefreshUI skips the subscriptions when SP is
            // null.
            if (SP != null && !SP.IsDisposed)
            {
                SP.Dispose();
                SP = null;
            }
        }

        /// <summary>
        /// With issync true the call blocks for up to Timeout.Long and applies the answer on the
        /// calling thread; otherwise the answer comes back through the dispatcher via BeginInvoke,
        /// and stale answers are dropped by the reqcount check.
        /// </summary>
        private void RefreshDetailInfo(bool issync = false)
        {

            if (CurrentAccount == null)
            {
                return;
            }

            QRYCreditOrderDetailREQ req = new QRYCreditOrderDetailREQ
            {
                CreditFlag = CreditFlag,
                InternalAcctId = CurrentAccount.InternalAcctId,
                QueryType = '0',
            };

            if (issync)
            {
                // This path leaves reqcount unchanged, so an async answer still pending is also
                // applied when it arrives.
                QRYCreditOrderDetailANS ans =
                    ConnectionHelper.Request<QRYCreditOrderDetailANS>(ConnectionCenter.ConnCenter,
                                                                              NorraBex.Service.ConstService.Trade_CNS, req,
                                                                              Timeout.Long);
                RefreshUI(ans);
            }
            else
            {
                int r = ++reqcount;
                ConnectionHelper.RequestAsync<QRYCreditOrderDetailANS>(ConnectionCenter.ConnCenter,
                                                                       NorraBex.Service.ConstService.Trade_CNS, req,
                                                                       (ans, err) =>
                                                                       CommonDispatcher.Dispatcher.BeginInvoke(
                                                                           new Action(() =>
                                                                           {
                                                                               // err is not examined here; RefreshUI itself returns
                                                                               // early when ans is null.
                                                                               if (r != reqcount)
                                                                               {
                                                                                   return;
                                                                               }
                                                                               RefreshUI(ans);
                                                                           })), Timeout.Long);
                
            }
        }

        /// <summary>
        /// Merges an answer into the two collections: remove vanished contracts, add new ones,
        /// update known ones, then resubscribe quotes. A null answer changes nothing, not even
        /// QueryTime.
        /// </summary>
        private void RefreshUI(QRYCreditOrderDetailANS ans)
        {
            if (ans == null)
            {
                return;

            }

            QueryTime = DateTimeHelper.Now;

            if (ans.CreditOrderDetailReturnGroupGroup != null)
            {
                // 需要判断哪个是新添加的，使用哪些用户自己的部分信息，
                // 哪些是需要删除的，删除之后需要判断哪些是需要显示的
                foreach (
                    CreditOrderDetailItem item in
                        AllDetailItem.Values.ToList().Where(
                            item =>
                            !ans.CreditOrderDetailReturnGroupGroup.Items.Any(x=>x.CompactId==item.CompactId)))
                {
                    // ToList snapshots the values so the dictionary can be changed inside the
                    // loop. The presence check ignores CreditFlag and blank ids, so an id found
                    // anywhere in the answer keeps its row.
                    AllDetailItem.Remove(item.CompactId);
                    if (DetailItems.Contains(item))
                    {
                        DetailItems.Remove(item);
                    }
                }
                foreach (
                    QRYCreditOrderDetailANS.CreditOrderDetailReturnGroup.CreditOrderDetailReturnGroupItem item in
                        ans.CreditOrderDetailReturnGroupGroup)
                {
                    // Rows with a blank CompactId or another credit flag are skipped entirely.
                    if (!string.IsNullOrWhiteSpace(item.CompactId) && item.CreditFlag == this.CreditFlag)
                    {
                        CreditOrderDetailItem detail;
                        // A new id gets a fresh row, shown only when no filter is set or its
                        // symbol's ServerCode equals the filter. Example: with filter "600000", a
                        // new row whose ServerCode is "600000" is shown, while any other row waits
                        // in AllDetailItem until the filter changes.
                        if (!AllDetailItem.TryGetValue(item.CompactId, out detail))
                        {
                            detail = new CreditOrderDetailItem(item);
                            AllDetailItem.Add(item.CompactId, detail);
                            if (string.IsNullOrWhiteSpace(FilterCurrentSymbolID) ||
                                (detail.Symbol != null && FilterCurrentSymbolID == detail.Symbol.ServerCode))
                            {
                                DetailItems.Add(detail);
                            }
                        }
                        else
                        {
                            // A known id is refreshed in place; whether it is visible stays as it
                            // was.
                            detail.UpdateInfo(item);
                        }
                    }
                }
                if (CreditFlag == 1 && SP != null)
                {
                    // The subscription is rebuilt from the visible rows after every answer; SP is
                    // null after OnDispose, and then this step is skipped.
                    SP.UnSubscribeAll();

                    SP.SubscribeAsync(
                        DetailItems.Where(x => x.Symbol != null).Select(x => x.Symbol).ToList());
                }
            }
            else
            {
                // A missing group counts as no contracts: every row and every subscription is
                // dropped.
                AllDetailItem.Clear();
                DetailItems.Clear();
                if (CreditFlag == 1 && SP != null)
                {
                    SP.UnSubscribeAll();
                }
            }
        }


        /// <summary>
        /// 刷新
        /// </summary>
        public IControlCommand RefreshInfo
        {
            get
            {
                // A new command object is built on each get; it runs the synchronous query,
                // blocking the thread that executes it for up to Timeout.Long.
                return new ControlCommand(cc => RefreshDetailInfo(true));
            }
        }

        /// <summary>
        /// 指定证券查询
        /// </summary>
        public IControlCommand FilterInfoCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    // A blank SymbolID clears the filter and shows every stored row, ordered by
                    // StkID.
                    if (string.IsNullOrWhiteSpace(SymbolID))
                    {
                        DetailItems.Clear();
                        foreach (CreditOrderDetailItem detailItem in AllDetailItem.Values.OrderBy(x => x.StkID))
                        {
                            DetailItems.Add(detailItem);
                        }
                        FilterCurrentSymbolID = string.Empty;
                        return;
                    }
                    // An unknown symbol leaves the list as it is, yet FilterCurrentSymbolID is
                    // still set below, so later refreshes add only rows whose ServerCode equals
                    // this text. A known symbol shows rows holding that same symbol object, newest
                    // CompactId first.
                    SymbolBase symbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
                    if (symbol != null)
                    {
                        DetailItems.Clear();
                        foreach (
                            CreditOrderDetailItem detailItem in
                                AllDetailItem.Values.Where(x => x.Symbol == symbol).OrderByDescending(x => x.CompactId))
                        {
                            DetailItems.Add(detailItem);
                        }
                    }
                    FilterCurrentSymbolID = SymbolID;
                });
            }
        }

        /// <summary>
        /// 逐笔委托信用平仓
        /// </summary>
        public IControlCommand CreditReturnShare
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    // Without an account the command does nothing.
                    if (CurrentAccount == null)
                    {
                        return;
                    }
                    // All eligible rows go into one input, so they are confirmed and sent as a
                    // single batch.
                    OrderInput input = new OrderInput
                                           {
                                               OrderMode = 22,
                                           };
                    foreach (CreditOrderDetailItem detailItem in DetailItems)
                    {
                        // Eligible means checked, with a symbol, and with shares still owed.
                        // Example: CreditShareQty 1000 and ReturnCreditShareQty 300 give a buy
                        // order for 700.
                        if (detailItem.IsChecked && detailItem.Symbol != null && detailItem.CreditShareQty - detailItem.ReturnCreditShareQty > 0)
                        {
                            OrderItem item = new OrderItem
                                                 {
                                                     InternalAcctId = CurrentAccount.InternalAcctId,
                                                     BSType = 'B',
                                                     RegID = CurrentAccount.GetMainRegIDByExchID(detailItem.ExchID),
                                                     MktOrderFlag = NorraBex.Trade.LimitOrderFalg,
                                                 };
                            // A quotation is fetched with a short timeout before the last price is
                            // read; that price becomes the limit price of the order.
                            detailItem.Symbol.GetQuotation(Timeout.Short);
                            item.OrderPrice = (ExDouble)(double)detailItem.Symbol.GetLastPrice();
                            item.ExchID = detailItem.ExchID;
                            item.OrderQty = detailItem.CreditShareQty - detailItem.ReturnCreditShareQty;
                            item.StkID = detailItem.StkID;
                            item.OrderTypeFlag = "1";
                            item.OrderTypeDetailFlag = "15";
                            // CompactId ties each order to its own contract rather than to the
                            // symbol as a whole.
                            item.CompactId = detailItem.CompactId;

                            input.OrderList.Add(item);
                        }
                    }
                    // With nothing eligible, a notice is shown and no dialog or order follows.
                    if (input.OrderList.Count == 0)
                    {
                        MessageBox.Show("没有可下单的条目", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                    ConfirmDetailCreditReturnShare cdcr =
                        new ConfirmDetailCreditReturnShare { Input = input };
                    // Modal; the orders are sent only when the dialog reports IsSuccess.
                    cdcr.ShowDialog(this);
                    if (cdcr.IsSuccess)
                    {
                        // Checks are cleared whether or not Order returned a response, but the
                        // list is re-queried only for a non-null response.
                        OrderResponse or = BusinessCenter.TradeCenter.Order(input, Timeout.Short);
                        foreach (CreditOrderDetailItem detailItem in DetailItems)
                        {
                            detailItem.IsChecked = false;
                        }
                        if (or != null)
                        {
                            RefreshDetailInfo();
                        }
                    }
                });
            }
        }

        /// <summary>
        /// 逐笔还款
        /// </summary>
        public IControlCommand CreditReturnCash
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    if (CurrentAccount == null)
                    {
                        return;
                    }
                    // Two parallel lists in the same order: the requests to send, and the matching
                    // display rows for the confirm dialog.
                    List<CreditReturnCashREQ> reqs = new List<CreditReturnCashREQ>();
                    List<DetailCreditReturnCashItem> creditReturnCashItems = new List<DetailCreditReturnCashItem>();
                    foreach (CreditOrderDetailItem detailItem in DetailItems)
                    {
                        if (detailItem.IsChecked)
                        {
                            // Amount owed on the contract = unpaid principal + interest + fee.
                            // Example: 10000 + 50.5 + 5 sends 10055.5; rows whose sum is zero or
                            // less are skipped. The account id comes from the row, not from
                            // CurrentAccount.
                            double d = detailItem.UnReturnCreditCashAmt + detailItem.UnReturnCreditCashInterest +
                                         detailItem.UnReturnTradeFee;
                            if (!(d <= (ExDouble)0d))
                            {
                                reqs.Add(new CreditReturnCashREQ
                                         {
                                             InternalAcctId = detailItem.Account.InternalAcctId,
                                             AssetsCash = d,
                                             CompactId = detailItem.CompactId
                                         });
                                creditReturnCashItems.Add(new DetailCreditReturnCashItem
                                                              {
                                                                  AcctID =detailItem.Account.AcctID,
                                                                  CompactId = detailItem.CompactId,
                                                                  OrderAmt = d
                                                              });
                            }
                        }
                    }
                    if (reqs.Count == 0)
                    {
                        MessageBox.Show("没有可下单的条目", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                    ConfirmDetailCreditReturnCash win = new ConfirmDetailCreditReturnCash();
                    creditReturnCashItems.ForEach(x=>win.OrderList.Add(x));
                    win.ShowDialog(this);
                    if (win.IsSuccess)
                    {
                        // Each request is sent on its own, synchronously, with a short timeout; a
                        // null answer, a StatusCode other than "1", or an exception counts as one
                        // failure, and the loop moves on. Example: three requests, one of which
                        // throws, end with errCount 1 and a message reporting one failure.
                        int errCount = 0;
                        foreach (CreditReturnCashREQ req in reqs)
                        {
                            try
                            {
                                CreditReturnCashANS ans =
                                    ConnectionHelper.Request<CreditReturnCashANS>(BusinessCenter.ConnectionCenter, NorraBex.Service.ConstService.Trade_CNS, req,
                                                                                  Timeout.Short);
                                if (ans == null || ans.StatusCode!="1")
                                {
                                    errCount++;
                                }
                            }
                            catch
                            {
                                errCount++;
                            }
                        }
                        if (errCount == 0)
                        {
                            MessageBox.Show("逐笔还款委托完成！", "委托完成", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                        else
                        {
                            MessageBox.Show(string.Format("逐笔还款有{0}笔失败，具体信息请查阅流水明细。",errCount), "失败", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                        // Checks are cleared and the list re-queried asynchronously, whatever the
                        // outcome of the requests.
                        foreach (CreditOrderDetailItem detailItem in DetailItems)
                        {
                            detailItem.IsChecked = false;
                        }
                        RefreshDetailInfo();
                    }
                });
            }
        }

        #region MyRegion

        /// <summary>
        /// Every property here binds two-way by default, is journaled and shares
        /// DefaultPropertyChangedCallback; defaults are null, except AllSelect, which starts false.
        /// </summary>
        public static readonly DependencyProperty CurrentAccountProperty =
            DependencyProperty.Register("CurrentAccount",
                                        typeof(CAccountInfo),
                                        typeof(DetailCreditReturnShareWindow),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public static readonly DependencyProperty SymbolsSourceProperty =
            DependencyProperty.Register("SymbolsSource",
                                        typeof(ObservableCollection<SymbolBase>),
                                        typeof(DetailCreditReturnShareWindow),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public static readonly DependencyProperty SymbolIDProperty =
            DependencyProperty.Register("SymbolID",
                                        typeof(string),
                                        typeof(DetailCreditReturnShareWindow),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public static readonly DependencyProperty QueryTimeProperty =
            DependencyProperty.Register("QueryTime",
                                        typeof(DateTime?),
                                        typeof(DetailCreditReturnShareWindow),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public static readonly DependencyProperty DetailItemsProperty =
            DependencyProperty.Register("DetailItems",
                                        typeof(ObservableCollection<CreditOrderDetailItem>),
                                        typeof(DetailCreditReturnShareWindow),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public static readonly DependencyProperty AllSelectProperty =
            DependencyProperty.Register("AllSelect",
                                        typeof (bool),
                                        typeof (DetailCreditReturnShareWindow),
                                        new FrameworkPropertyMetadata(false,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        #endregion
    }
}
