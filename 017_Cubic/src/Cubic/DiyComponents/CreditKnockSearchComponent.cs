/*
 * Shows credit-market trade records that have a filled quantity in a window and can export them to
 * an Excel sheet. The query tool is built around QueryFunc, which filters by the selected symbol
 * if there is one, and SearchOrder loads it with accounts from AcctIdList and then exposes its
 * RecordList as the bound RecordList. A search runs again when SymbolID changes, when account
 * status changes, when Enter is pressed in the symbol selector, and on first load if
 * IsSearchOnWindowOpen is set. Credit symbols are gathered into SymbolsSource at construction and
 * then added as CreditStockChanged reports more. The layout switches between a long and a short
 * template depending on window width.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.Trade;
using Cubic.Trade.Tools;
using Cubic.Quotation;
using Cubic.Account;
using OfficeOpenXml;
using Cubic.Business;

namespace Cubic.DiyComponents
{
    public class CreditKnockSearchComponent : WindowBase,ICreditExportExcelSheet
    {
        public readonly static DependencyProperty AcctIDProperty = DependencyProperty.Register("AcctID", typeof(AccountInfo), typeof(CreditKnockSearchComponent), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public AccountInfo AcctID
        {
            get { return (AccountInfo)GetValue(AcctIDProperty); }
            set { SetValue(AcctIDProperty, value); }
        }
        public event PropertyChangedHandler AcctIDChanged;

        public readonly static DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID", typeof(string), typeof(CreditKnockSearchComponent), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }
        public event PropertyChangedHandler SymbolIDChanged;

        public readonly static DependencyProperty RecordListProperty = DependencyProperty.Register("RecordList", typeof(ObservableCollection<OrderRecordBase>), typeof(CreditKnockSearchComponent), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public ObservableCollection<OrderRecordBase> RecordList
        {
            get { return (ObservableCollection<OrderRecordBase>)GetValue(RecordListProperty); }
            set { SetValue(RecordListProperty, value); }
        }
        public event PropertyChangedHandler RecordListChanged;

        public readonly static DependencyProperty AcctIDVisibilityProperty = DependencyProperty.Register("AcctIDVisibility", typeof(Visibility), typeof(CreditKnockSearchComponent), new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public Visibility AcctIDVisibility
        {
            get { return (Visibility)GetValue(AcctIDVisibilityProperty); }
            set { SetValue(AcctIDVisibilityProperty, value); }
        }
        public event PropertyChangedHandler AcctIDVisibilityChanged;

        public readonly static DependencyProperty IsSearchOnWindowOpenProperty = DependencyProperty.Register("IsSearchOnWindowOpen", typeof(bool), typeof(CreditKnockSearchComponent), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public bool IsSearchOnWindowOpen
        {
            get { return (bool)GetValue(IsSearchOnWindowOpenProperty); }
            set { SetValue(IsSearchOnWindowOpenProperty, value); }
        }
        public event PropertyChangedHandler IsSearchOnWindowOpenChanged;

        public readonly static DependencyProperty SymbolsSourceProperty = DependencyProperty.Register("SymbolsSource", typeof(List<SymbolBase>), typeof(CreditKnockSearchComponent), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public List<SymbolBase> SymbolsSource
        {
            get { return (List<SymbolBase>)GetValue(SymbolsSourceProperty); }
            set { SetValue(SymbolsSourceProperty, value); }
        }
        public event PropertyChangedHandler SymbolsSourceChanged;

        /// <summary>
        /// Resolved from SymbolID in the SymbolID change handler; QueryFunc filters on it only when
        /// it is non-null.
        /// </summary>
        SymbolBase Symbol;
        MultiAcctRecordTool MultiAcctIDQueryTool;

        /// <summary>
        /// Builds a new list on each read. When the account selector is visible, it holds only the
        /// selected account's internal id, or nothing if no account is chosen. When the selector is
        /// hidden, it holds every account id the trade center returns for market code 'C'.
        /// </summary>
        List<long> AcctIdList
        {
            get
            {
                List<long> acctIdList = new List<long>();
                if (AcctIDVisibility == Visibility.Visible)
                {
                    if (AcctID != null)
                    {
                        acctIdList.Add(AcctID.InternalAcctId);
                    }
                }
                else
                {
                    acctIdList = Business.BusinessCenter.TradeCenter.GetAcctIdByMarket('C');
                }
                return acctIdList;
            }
        }

        /// <summary>
        /// Tracks which template is applied. It starts true, so the first SetTemplate call changes
        /// the template only when the width is below the threshold.
        /// </summary>
        bool IsLong = true;

        /// <summary>
        /// Set to false after the first automatic search, so later loads of the window do not
        /// search again.
        /// </summary>
        bool isfirst = true;
        public CreditKnockSearchComponent()
        {
            // In the designer or off the main thread the constructor stops here. RecordList,
            // SymbolsSource and the query tool then stay unset, and no event handlers are
            // attached.
            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("CreditKnockSearchComponent.xaml")); if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread) return;
            RecordList = new ObservableCollection<OrderRecordBase>();
            SymbolsSource = new List<SymbolBase>();
            BusinessCenter.AccountCenter.CreditStockChanged += new EventHandler<CreditStockChangedEventArgs>(AccountCenter_CreditStockChanged);
            foreach (CreditStock creditStock in BusinessCenter.AccountCenter.CreditSymbols)
            {
                // The Contains check keeps each symbol to one entry even if several credit stocks
                // share it.
                if (creditStock.Symbol != null && !SymbolsSource.Contains(creditStock.Symbol))
                {
                    SymbolsSource.Add(creditStock.Symbol);
                }
            }
            MultiAcctIDQueryTool = new MultiAcctRecordTool(QueryFunc);
            this.SymbolIDChanged += new PropertyChangedHandler(KnockSearchComponent_SymbolIDChanged);
            AccountCenter.Instance.AccountStatusChangedEvent += new EventHandler<AccountStatusChangedArgs>(Instance_AccountStatusChangedEvent);
        }

        /// <summary>
        /// The event may be raised off the UI thread, so new symbols are added to SymbolsSource
        /// through a synchronous dispatcher Invoke. Additions use the same null and duplicate
        /// checks as the constructor.
        /// </summary>
        void AccountCenter_CreditStockChanged(object sender, CreditStockChangedEventArgs e)
        {
            if (e.NewCreditSymbols != null)
            {
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    foreach (CreditStock creditStock in e.NewCreditSymbols)
                    {
                        if (creditStock.Symbol != null && !SymbolsSource.Contains(creditStock.Symbol))
                        {
                            SymbolsSource.Add(creditStock.Symbol);
                        }
                    }
                }));
            }
        }

        /// <summary>
        /// The size handler is attached only on first activation, so template switching starts once
        /// the window has been activated. SetTemplate runs at once so the first layout matches the
        /// current width.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            this.SizeChanged += new SizeChangedEventHandler(KnockSearchComponent_SizeChanged);
            SetTemplate();
        }

        void Instance_AccountStatusChangedEvent(object sender, AccountStatusChangedArgs e)
        {
            SearchOrder();
        }

        /// <summary>
        /// Detaches the account-status and credit-stock handlers so the shared centers stop calling
        /// this window. It also disposes the query tool and sets it to null.
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();
            AccountCenter.Instance.AccountStatusChangedEvent -= new EventHandler<AccountStatusChangedArgs>(Instance_AccountStatusChangedEvent);
            if (MultiAcctIDQueryTool != null)
            {
                MultiAcctIDQueryTool.Dispose();
                MultiAcctIDQueryTool = null;
            }
            BusinessCenter.AccountCenter.CreditStockChanged -= new EventHandler<CreditStockChangedEventArgs>(AccountCenter_CreditStockChanged);
        }

        /// <summary>
        /// The width threshold is 500 when the account selector is shown and 250 when it is hidden.
        /// A switch happens only when the width crosses the threshold. For example, with the
        /// selector shown, a width of 400 while IsLong is true sets ShortTemplate, and a later
        /// width of 600 sets LongTemplate. Widths that stay on one side change nothing.
        /// </summary>
        private void SetTemplate()
        {
            double templateSize = 500;
            if (AcctIDVisibility != Visibility.Visible)
            {
                templateSize = 250;
            }
            if (this.ActualWidth < templateSize && IsLong)
            {
                IsLong = false;
                this.TemplateKey = "ShortTemplate";
            }
            else if (this.ActualWidth >= templateSize && !IsLong)
            {
                IsLong = true;
                this.TemplateKey = "LongTemplate";
            }
        }

        void KnockSearchComponent_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Resizes while the window is hidden are ignored.
            if (IsVisible)
            {
                SetTemplate();
            }
        }

        /// <summary>
        /// Looks up the symbol again before searching so QueryFunc filters on the new selection. An
        /// unknown id can leave Symbol null, and the search then returns records for all symbols.
        /// </summary>
        void KnockSearchComponent_SymbolIDChanged()
        {
            Symbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
            SearchOrder();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            if (IsSearchOnWindowOpen && isfirst)
            {
                SearchOrder();
                isfirst = false;
            }
        }

        /// <summary>
        /// Predicate handed to the query tool. A record passes only if it has a filled quantity
        /// above zero and, when a symbol is selected, its stock code and exchange both match that
        /// symbol.
        /// </summary>
        private bool QueryFunc(OrderRecordBase orb)
        {
            if (Symbol != null)
            {
                return orb.StkId == Symbol.Code && orb.ExchID == Symbol.ExchID && orb.TotalKnockQty > 0;
            }
            return orb.TotalKnockQty > 0;
        }

        /// <summary>
        /// Each read returns a new command. Running it takes the SyncSearchOrders path, not
        /// SearchOrder, so the account set in the tool stays as it is.
        /// </summary>
        public IControlCommand SearchCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    SyncSearchOrders();
                });
            }
        }

        public Action SymbolSelectEnterKeyDown
        {
            get { return () => { SearchOrder(); }; }
        }

        /// <summary>
        /// Calls UpdateCNAcctID on the trade center for every market 'C' account. It then rebinds
        /// RecordList to the tool's current list, or to an empty collection if the tool has none.
        /// </summary>
        private void SyncSearchOrders()
        {
            List<AcctIDBase> acctIDList = BusinessCenter.TradeCenter.GetAcctIDBaseByMarket('C');
            foreach (AcctIDBase item in acctIDList)
            {
                TradeCenter.TraCenter.UpdateCNAcctID(item.Account);
            }
            this.RecordList = MultiAcctIDQueryTool.RecordList == null ? new ObservableCollection<OrderRecordBase>() : MultiAcctIDQueryTool.RecordList;
        }

        /// <summary>
        /// Clears the bound collection first, which can be the tool's own list from a previous
        /// search. It then resets the tool and adds the current account ids. The null check keeps
        /// RecordList non-null for binding and export.
        /// </summary>
        private void SearchOrder()
        {
            RecordList.Clear();
            MultiAcctIDQueryTool.Clear();
            MultiAcctIDQueryTool.Add(AcctIdList);
            if (MultiAcctIDQueryTool.RecordList != null)
            {
                RecordList = MultiAcctIDQueryTool.RecordList;
            }
            else
            {
                RecordList = new ObservableCollection<OrderRecordBase>();
            }
        }

        /// <summary>
        /// Writes one worksheet with a fixed header in row 1 and one row per record, starting at
        /// row 2.
        /// </summary>
        public void GetExcelSheet(ExcelPackage excelPackage)
        {
            try
            {
                ExcelWorksheet ew = excelPackage.Workbook.Worksheets.Add("信用成交");
                ew.Cells[1, 1].Value = "代码";
                ew.Cells[1, 2].Value = "名称";
                ew.Cells[1, 3].Value = "买卖";
                ew.Cells[1, 4].Value = "融资融券类型";
                ew.Cells[1, 5].Value = "委托数量";
                ew.Cells[1, 6].Value = "成交均价";
                ew.Cells[1, 7].Value = "成交数量";
                ew.Cells[1, 8].Value = "成交金额";
                ew.Cells[1, 9].Value = "成交时间";
                ew.Cells[1, 10].Value = "合同号";
                ew.Cells[1, 11].Value = "姓名";
                ew.Cells[1, 12].Value = "登录用户";
                // The "@" format makes Excel treat these columns as text, so stock codes, time
                // strings and contract numbers are not turned into numbers.
                ew.Column(1).Style.Numberformat.Format = "@";
                ew.Column(9).Style.Numberformat.Format = "@";
                ew.Column(10).Style.Numberformat.Format = "@";
                // With no records, the sheet gets only the header row.
                if (RecordList != null && RecordList.Count > 0)
                {
                    int j = 2;
                    foreach (OrderRecordBase orderRecord in RecordList)
                    {
                        ew.Cells[j, 1].Value = orderRecord.StkId;
                        ew.Cells[j, 2].Value = orderRecord.StkName;
                        // The buy/sell and credit-type columns show display names looked up from
                        // global constants, using each enum value's string form as the key.
                        ew.Cells[j, 3].Value = GlobalInfo.GlobalConst.GetGlobalConst("BSType", orderRecord.BSType.ToString()).DisplayName;
                        ew.Cells[j, 4].Value = GlobalInfo.GlobalConst.GetGlobalConst("OrderTypeDetailFlag", orderRecord.OrderTypeDetailFlag.ToString()).DisplayName;
                        ew.Cells[j, 5].Value = orderRecord.OrderQty;
                        // Price and amount are converted to double so Excel stores them as
                        // numbers.
                        ew.Cells[j, 6].Value = Convert.ToDouble(orderRecord.KnockAvgPrice);
                        ew.Cells[j, 7].Value = orderRecord.TotalKnockQty;
                        ew.Cells[j, 8].Value = Convert.ToDouble(orderRecord.TotalKnockAmt);
                        // The time is written as a formatted string to match the text format set
                        // on column 9.
                        ew.Cells[j, 9].Value = orderRecord.OrderTime.ToString("yyyy-MM-dd HH:mm:ss");
                        ew.Cells[j, 10].Value = orderRecord.ContractNo;
                        ew.Cells[j, 11].Value = orderRecord.AcctName;
                        ew.Cells[j, 12].Value = orderRecord.LoginID;
                        j++;
                    }
                }
            }
            catch (Exception excep)
            {
                // Errors are logged and not rethrown, so the caller's package can hold a partly
                // filled sheet if a record fails midway.
                LogHelper.LogErrMsg(excep, "信用成交导入失败");
            }
        }
    }
}
