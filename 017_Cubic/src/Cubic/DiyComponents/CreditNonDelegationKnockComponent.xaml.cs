/*
 * Shows a queryable list of order records for credit accounts, optionally filtered by one symbol,
 * and writes that list to an Excel worksheet. The constructor loads the XAML, fills SymbolsSource
 * from the account center's credit symbols, and creates an UnusualKnockRecordTool with QueryFunc
 * as its filter. Later credit-symbol events add to that list on the common dispatcher. Queries go
 * through SearchOrder, which hands AcctIdList to the tool and takes the tool's RecordList, or
 * through SyncSearchOrders, which first asks the trade center for fresh data per account. Width
 * changes swap between a long and a short template, and OnDispose unhooks the handlers and
 * disposes the tool.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Cubic.Wizard;
using Cubic.Trade;
using Cubic.Trade.Tools;
using Cubic.Quotation;
using QuadeRia.Common.Helpers;
using QuadeRia.Common;
using Cubic.Business;
using Cubic.GlobalInfo;
using OfficeOpenXml;
using Cubic.Account;

namespace Cubic.DiyComponents
{
    /// <summary>
    /// CreditNonDelegationKnock.xaml 的交互逻辑
    /// </summary>
    [System.Serializable]
    public class CreditNonDelegationKnockComponent : WindowBase, ICreditExportExcelSheet
    {
        public CreditNonDelegationKnockComponent()
            : base()
        {
            // The XAML is loaded before the design-mode check so the designer still gets the
            // visual content.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("CreditNonDelegationKnockComponent.xaml", UriKind.Relative));

            //设计模式下不申请资源
            if (ViewHelper.IsInDesignMode || !QuadeRia.Common.ApplicaionHelper.IsInMainThread)
            {
                return;
            }

            RecordList = new ObservableCollection<OrderRecordBase>();
            
            SymbolsSource = new List<SymbolBase>();
            
            // AccountCenter_CreditStockChanged appends symbols that arrive after this initial
            // pass.
            BusinessCenter.AccountCenter.CreditStockChanged += AccountCenter_CreditStockChanged;
            foreach (var item in BusinessCenter.AccountCenter.CreditSymbols)
            {
                // Null symbols are skipped, and List.Contains uses SymbolBase's default equality,
                // so a symbol counted as equal is added only once.
                if (item.Symbol != null && !SymbolsSource.Contains(item.Symbol))
                {
                    SymbolsSource.Add(item.Symbol);
                }
            }

            // QueryFunc reads the Symbol field, so records are filtered by whichever symbol is
            // selected when the tool calls it.
            MultiAcctIDQueryTool = new UnusualKnockRecordTool(QueryFunc);

            //股票代码变化
            this.SymbolIDChanged += new PropertyChangedHandler(StockNonDelegationKnockComponent_SymbolIDChanged);

            AccountCenter.Instance.AccountStatusChangedEvent += Instance_AccountStatusChangedEvent;
        }

        /// <summary>
        /// The size handler is attached only on first activation, and SetTemplate runs once here to
        /// pick a template from the width at that moment.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            SizeChanged += new SizeChangedEventHandler(StockNonDelegationKnockComponent_SizeChanged);
            //窗体大小改变事件
            SetTemplate();
        }

        /// <summary>
        /// Every account status change reruns SearchOrder, whatever the event arguments contain.
        /// </summary>
        private void Instance_AccountStatusChangedEvent(object sender, AccountStatusChangedArgs e)
        {
            //如果连接账户，刷新数据
            SearchOrder();
        }

        /// <summary>
        /// 信用标的变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void AccountCenter_CreditStockChanged(object sender, CreditStockChangedEventArgs e)
        {
            if (e.NewCreditSymbols != null)
            {
                // Invoke runs the loop synchronously on the dispatcher thread, because the
                // SymbolsSource getter calls GetValue and a dependency object allows that only on
                // its own thread.
                QuadeRia.Common.CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                    {
                        foreach (var item in e.NewCreditSymbols)
                        {
                            if (item.Symbol != null && !SymbolsSource.Contains(item.Symbol))
                            {
                                SymbolsSource.Add(item.Symbol);
                            }
                        }
                    }));
            }
        }

        /// <summary>
        /// Both event subscriptions made in the constructor are removed here so the account center
        /// no longer calls into a disposed component.
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();
            BusinessCenter.AccountCenter.CreditStockChanged -= AccountCenter_CreditStockChanged;
            AccountCenter.Instance.AccountStatusChangedEvent -= Instance_AccountStatusChangedEvent;

            // The tool is nulled after Dispose, so a second OnDispose call skips it.
            if (MultiAcctIDQueryTool != null)
            {
                MultiAcctIDQueryTool.Dispose();
                MultiAcctIDQueryTool = null;
            }
        }

        #region DP部分

        /// <summary>
        /// 实盘全部信用账户ID
        /// </summary>
        public AccountInfo AcctID
        {
            get { return (AccountInfo)GetValue(AcctIDProperty); }
            set { SetValue(AcctIDProperty, value); }
        }
        /// <summary>
        /// Every dependency property here is two-way by default and uses the shared
        /// DefaultPropertyChangedCallback.
        /// </summary>
        public static readonly DependencyProperty AcctIDProperty =
            DependencyProperty.Register("AcctID", typeof(AccountInfo), typeof(CreditNonDelegationKnockComponent),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                    FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler AcctIDChanged;

        /// <summary>
        /// 股票
        /// </summary>
        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }
        public static readonly DependencyProperty SymbolIDProperty =
            DependencyProperty.Register("SymbolID", typeof(string), typeof(CreditNonDelegationKnockComponent),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                    FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler SymbolIDChanged;
        

        /// <summary>
        /// 信用无委托成交
        /// </summary>
        public ObservableCollection<OrderRecordBase> RecordList
        {
            get { return (ObservableCollection<OrderRecordBase>)GetValue(RecordListProperty); }
            set { SetValue(RecordListProperty, value); }
        }
        public static readonly DependencyProperty RecordListProperty =
            DependencyProperty.Register("RecordList", typeof(ObservableCollection<OrderRecordBase>), typeof(CreditNonDelegationKnockComponent),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                    FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler RecordListChanged;

        /// <summary>
        /// 是否显示AcctID 
        /// </summary>
        public Visibility AcctIDVisibility
        {
            get { return (Visibility)GetValue(AcctIDVisibilityProperty); }
            set { SetValue(AcctIDVisibilityProperty, value); }
        }
        public static readonly DependencyProperty AcctIDVisibilityProperty =
            DependencyProperty.Register("AcctIDVisibility", typeof(Visibility), typeof(CreditNonDelegationKnockComponent),
                new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                    FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler AcctIDVisibilityChanged;

        /// <summary>
        /// 窗口出现时是否查询
        /// </summary>
        public bool IsSearchOnWindowOpen
        {
            get { return (bool)GetValue(IsSearchOnWindowOpenProperty); }
            set { SetValue(IsSearchOnWindowOpenProperty, value); }
        }
        public static readonly DependencyProperty IsSearchOnWindowOpenProperty =
            DependencyProperty.Register("IsSearchOnWindowOpen", typeof(bool), typeof(CreditNonDelegationKnockComponent),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                    FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler IsSearchOnWindowOpenChanged;

        /// <summary>
        /// 股票
        /// </summary>
        public List<SymbolBase> SymbolsSource
        {
            get { return (List<SymbolBase>)GetValue(SymbolsSourceProperty); }
            set { SetValue(SymbolsSourceProperty, value); }
        }
        public static readonly DependencyProperty SymbolsSourceProperty =
            DependencyProperty.Register("SymbolsSource", typeof(List<SymbolBase>), typeof(CreditNonDelegationKnockComponent),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                    FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler SymbolsSourceChanged;
        #endregion

        #region 非DP依赖

        private SymbolBase Symbol;

        /// <summary>
        /// IsLong starts true, so the component is assumed to show the long template, and
        /// SetTemplate assigns TemplateKey only when the width crosses the threshold.
        /// </summary>
        private bool IsLong = true;
        /// <summary>
        /// isfirst limits the automatic query in OnLoaded to the first load.
        /// </summary>
        private bool isfirst = true;

        private UnusualKnockRecordTool MultiAcctIDQueryTool;

        /// <summary>
        /// When the account selector is visible the list holds only the selected account's internal
        /// ID, and it is empty if none is selected. When the selector is hidden it holds every
        /// account the trade center returns for market 'C'.
        /// </summary>
        List<long> AcctIdList
        {
            get 
            {
                List<long> l = new List<long>();
                if (AcctIDVisibility == Visibility.Visible)
                {
                    if (AcctID != null)
                        l.Add(AcctID.InternalAcctId);
                }
                else
                {
                    l = BusinessCenter.TradeCenter.GetAcctIdByMarket('C');
                }
                return l; 
            }
        }

        #endregion

        #region 重置模板
        /// <summary>
        /// 改变材料
        /// </summary>
        private void SetTemplate()
        {
            // The threshold is 500 with the account column shown and 250 without it. For example,
            // a width of 400 with AcctID visible and IsLong true switches to ShortTemplate, and
            // widening to 520 switches back; with AcctID hidden, 400 keeps the long template.
            double templateChangeWidth = 500;

            if (AcctIDVisibility != Visibility.Visible)
            {
                templateChangeWidth = 250;
            }

            // Checking IsLong means TemplateKey is set only when the template actually changes,
            // not on every resize.
            if (this.ActualWidth < templateChangeWidth && IsLong)
            {
                IsLong = false;
                this.TemplateKey = "ShortTemplate";
            }
            else if (this.ActualWidth >= templateChangeWidth && IsLong == false)
            {
                IsLong = true;
                this.TemplateKey = "LongTemplate";
            }
        }


        /// <summary>
        /// 在容器大小改变时候发生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void StockNonDelegationKnockComponent_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Resizes while hidden are ignored, and the template is re-evaluated on the next
            // resize while visible.
            if (IsVisible)
            {
                SetTemplate();
            }
        }

        #endregion

        /// <summary>
        /// Symbol becomes null when no entry's ServerCode matches SymbolID, and QueryFunc then lets
        /// every record pass. The quotation center is used only when SymbolsSource is null.
        /// </summary>
        void StockNonDelegationKnockComponent_SymbolIDChanged()
        {
            if (SymbolsSource != null)
            {
                Symbol = SymbolsSource.FirstOrDefault(x => x.ServerCode == this.SymbolID);
            }
            else
            {
                Symbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            //查询条件从外部设定，并且是第一次装载
            if (IsSearchOnWindowOpen && isfirst)
            {
                // The automatic query runs only when IsSearchOnWindowOpen was set from outside
                // before loading.
                SearchOrder();
                isfirst = false;
            }
        }

        private bool QueryFunc(OrderRecordBase orb)
        {
            // A record passes when no symbol is selected, or when both its StkId matches
            // Symbol.Code and its ExchID matches Symbol.ExchID.
            return (Symbol == null || (orb.StkId == Symbol.Code && orb.ExchID == Symbol.ExchID));
        }


        #region 操作部分

        //查询
        private void SearchOrder()
        {
            // The displayed list and the tool are cleared before the accounts from AcctIdList are
            // added. The tool's collection then becomes RecordList, or an empty collection if the
            // tool has none.
            RecordList.Clear();

            MultiAcctIDQueryTool.Clear();
            MultiAcctIDQueryTool.Add(AcctIdList);
            
            if (MultiAcctIDQueryTool.RecordList != null)
            {
                this.RecordList = MultiAcctIDQueryTool.RecordList;
            }
            else
            {
                this.RecordList = new ObservableCollection<OrderRecordBase>();
            }
        }

        /// <summary>
        /// This path ignores AcctIdList and AcctIDVisibility and always covers every market 'C'
        /// account. For each account it requests QryNoOrderInfo and then FreshenData, so results
        /// come from a new query rather than the tool's existing state.
        /// </summary>
        private void SyncSearchOrders()
        {
            RecordList.Clear();
            MultiAcctIDQueryTool.RecordList.Clear();
            var acctIDs = BusinessCenter.TradeCenter.GetAcctIDBaseByMarket('C');
            foreach (var item in acctIDs)
            {
                Cubic.Trade.TradeCenter.TraCenter.QryNoOrderInfo(item.Account);
                MultiAcctIDQueryTool.FreshenData(item);
            }
            this.RecordList = (MultiAcctIDQueryTool.RecordList != null ? MultiAcctIDQueryTool.RecordList : new ObservableCollection<OrderRecordBase>());
        }

        #endregion

        #region 命令部分

        /// <summary>
        /// 查询命令
        /// </summary>
        public IControlCommand SearchCommand
        {
            get
            {
                // Each read of SearchCommand builds a new ControlCommand that runs the synchronous
                // query path.
                return new ControlCommand(cc =>
                {
                    SyncSearchOrders();
                });
            }
        }

        public Action SymbolSelectEnterKeyDown
        {
            get
            {
                // Pressing Enter in the symbol selector runs SearchOrder, which uses AcctIdList,
                // not the refreshed query path of SearchCommand.
                return () =>
                {
                    SearchOrder();
                };
            }
        }

        #endregion

        public void GetExcelSheet(ExcelPackage excelPackage)
        {
            try
            {
                // Headers fill row 1 and records start at row 2. If the workbook already has a
                // sheet with this name, Worksheets.Add throws and the catch below logs it.
                var excelsheet = excelPackage.Workbook.Worksheets.Add("信用无委托成交");

                excelsheet.Cells[1, 1].Value = "代码";
                excelsheet.Cells[1, 2].Value = "名称";
                excelsheet.Cells[1, 3].Value = "买卖";
                excelsheet.Cells[1, 4].Value = "融资融券类型";
                excelsheet.Cells[1, 5].Value = "成交均价";
                excelsheet.Cells[1, 6].Value = "成交数量";
                excelsheet.Cells[1, 7].Value = "成交金额";
                excelsheet.Cells[1, 8].Value = "成交时间";
                excelsheet.Cells[1, 9].Value = "合同号";
                excelsheet.Cells[1, 10].Value = "姓名";

                // Columns 1, 8 and 9 use the Excel text format "@", so codes, time strings and
                // contract numbers stay text and are not converted to numbers.
                excelsheet.Column(1).Style.Numberformat.Format = "@";
                excelsheet.Column(8).Style.Numberformat.Format = "@";
                excelsheet.Column(9).Style.Numberformat.Format = "@";

                if (RecordList != null && RecordList.Count > 0)
                {
                    int rowIndex = 2;
                    foreach (var item in RecordList)
                    {
                        excelsheet.Cells[rowIndex, 1].Value = item.StkId;
                        excelsheet.Cells[rowIndex, 2].Value = item.StkName;
                        // Buy/sell and margin-type cells show display names looked up in
                        // GlobalConst by category and by the enum value's string.
                        excelsheet.Cells[rowIndex, 3].Value = GlobalConst.GetGlobalConst("BSType", item.BSType.ToString()).DisplayName;
                        excelsheet.Cells[rowIndex, 4].Value = GlobalConst.GetGlobalConst("OrderTypeDetailFlag", item.OrderTypeDetailFlag.ToString()).DisplayName;
                        // Price and amount are converted to double so Excel stores them as
                        // numbers, not text.
                        excelsheet.Cells[rowIndex, 5].Value = Convert.ToDouble(item.KnockAvgPrice);
                        excelsheet.Cells[rowIndex, 6].Value = item.TotalKnockQty;
                        excelsheet.Cells[rowIndex, 7].Value = Convert.ToDouble(item.TotalKnockAmt);
                        // The time is written as a formatted string, which the column 8 text
                        // format keeps as written.
                        excelsheet.Cells[rowIndex, 8].Value = item.OrderTime.ToString("yyyy-MM-dd HH:mm:ss");
                        excelsheet.Cells[rowIndex, 9].Value = item.ContractNo;
                        excelsheet.Cells[rowIndex, 10].Value = item.AcctName;
                        rowIndex++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, so the caller gets no error and the sheet
                // may be left partly filled.
                LogHelper.LogErrMsg(ex, "信用无委托成交导入失败");
            }
        }
    }
}
