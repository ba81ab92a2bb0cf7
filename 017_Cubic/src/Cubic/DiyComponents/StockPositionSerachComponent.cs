/*
 * Lists one account's stock positions in a grid, optionally narrowed to one symbol, and from a row
 * opens a sell window, a fast-order window or an Excel export. SearchOrder does the main work: it
 * resets MultiAcctIDQueryTool to the current AcctID, and the tool filters records with the
 * QueryFunc predicate. SearchOrder then copies those records into a fresh RecordList, keeping only
 * the Symbol's code when a symbol is set. SearchOrder runs once after first activation, on AcctID
 * or SymbolID changes, on IsCheckCommand, and on every PositionChanged from the tool; the first
 * activation and PositionChanged calls are queued on CommonDispatcher.Dispatcher. The handlers are
 * attached in OnFirstActived and detached in OnDispose, and width changes swap between a short and
 * a long template at 600.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cubic.Account;
using Cubic.Account.Position;
using Cubic.Account.Tools;
using Cubic.Business;
using Cubic.Quotation;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using Protocol;
using QUABETRO;
using Cubic.GlobalInfo;
using System.Xml.Linq;
using OfficeOpenXml;

namespace Cubic.DiyComponents
{
    public partial class StockPositionSerachComponent : WindowBase,IExportExcelSheet
    {
        /// <summary>
        /// Account whose positions are listed; SearchOrder hands it to MultiAcctIDQueryTool and
        /// SyncSearchOrder sends its InternalAcctId. It binds two-way by default and is journaled.
        /// </summary>
        public static readonly DependencyProperty AcctIDProperty = DependencyProperty.Register(
            "AcctID", typeof(AccountInfo), typeof(StockPositionSerachComponent),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));
        public AccountInfo AcctID
        {
            get { return (AccountInfo) GetValue(AcctIDProperty); }
            set { SetValue(AcctIDProperty, value); }
        }
        private PropertyChangedHandler m_propertyChangedHandlerAcctID;
        /// <summary>
        /// Handler list kept in m_propertyChangedHandlerAcctID; OnFirstActived hooks
        /// StockPositionSerachComponent_AcctIDChanged to it and OnDispose unhooks it.
        /// </summary>
        public event Wizard.PropertyChangedHandler AcctIDChanged
        {
            add
            {
                // Subscribing reads the current delegate, builds the combined one, and swaps it in
                // only if the field still holds what was read, retrying otherwise, so two
                // concurrent add calls never lose a handler.
                Wizard.PropertyChangedHandler propertyChangedHandler = this.m_propertyChangedHandlerAcctID;
                Wizard.PropertyChangedHandler comparand;
                do
                {
                    comparand = propertyChangedHandler;
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange<Wizard.PropertyChangedHandler>(ref this.m_propertyChangedHandlerAcctID, (Wizard.PropertyChangedHandler)Delegate.Combine(comparand, value), comparand);
                }
                while (propertyChangedHandler != comparand);
            }
            // Mirror of add using Delegate.Remove; removing a handler that is not in the list
            // leaves the delegate as it was, the exchange succeeds, and the loop ends after one
            // pass.
            remove
            {
                Wizard.PropertyChangedHandler propertyChangedHandler = this.m_propertyChangedHandlerAcctID;
                Wizard.PropertyChangedHandler comparand;
                do
                {
                    comparand = propertyChangedHandler;
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange<Wizard.PropertyChangedHandler>(ref this.m_propertyChangedHandlerAcctID, (Wizard.PropertyChangedHandler)Delegate.Remove(comparand, value), comparand);
                }
                while (propertyChangedHandler != comparand);
            }
        }
        /// <summary>
        /// Symbol code used to narrow the list; SearchOrder resolves it through
        /// QuotationCenter.GetSymbol each run, and a code that resolves to null shows every
        /// position.
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register(
            "SymbolID", typeof(String), typeof(StockPositionSerachComponent),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));
        public String SymbolID
        {
            get { return (string) GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }
        private PropertyChangedHandler m_propertyChangedHandlerSymbolID;
        /// <summary>
        /// Same compare-exchange subscription pattern as AcctIDChanged.
        /// </summary>
        public event Wizard.PropertyChangedHandler SymbolIDChanged
        {
            add
            {
                Wizard.PropertyChangedHandler propertyChangedHandler = this.m_propertyChangedHandlerSymbolID;
                Wizard.PropertyChangedHandler comparand;
                do
                {
                    comparand = propertyChangedHandler;
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange<Wizard.PropertyChangedHandler>(ref this.m_propertyChangedHandlerSymbolID, (Wizard.PropertyChangedHandler)Delegate.Combine(comparand, value), comparand);
                }
                while (propertyChangedHandler != comparand);
            }
            remove
            {
                Wizard.PropertyChangedHandler propertyChangedHandler = this.m_propertyChangedHandlerSymbolID;
                Wizard.PropertyChangedHandler comparand;
                do
                {
                    comparand = propertyChangedHandler;
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange<Wizard.PropertyChangedHandler>(ref this.m_propertyChangedHandlerSymbolID, (Wizard.PropertyChangedHandler)Delegate.Remove(comparand, value), comparand);
                }
                while (propertyChangedHandler != comparand);
            }
        }
        /// <summary>
        /// Collection exported by GetExcelSheet and replaced with a new instance on each
        /// SearchOrder, so anything holding an earlier instance no longer sees updates; it stays
        /// null when the constructor returns early.
        /// </summary>
        public static readonly DependencyProperty RecordListProperty = DependencyProperty.Register(
            "RecordList", typeof(ObservableCollection<PositionRecordBase>), typeof(StockPositionSerachComponent),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));
        public ObservableCollection<PositionRecordBase> RecordList
        {
            get { return (ObservableCollection<PositionRecordBase>) GetValue(RecordListProperty); }
            set { SetValue(RecordListProperty, value); }
        }
        private PropertyChangedHandler m_propertyChangedHandlerRecordList;
        /// <summary>
        /// Same compare-exchange subscription pattern as AcctIDChanged.
        /// </summary>
        public event Wizard.PropertyChangedHandler RecordListChanged
        {
            add
            {
                Wizard.PropertyChangedHandler propertyChangedHandler = this.m_propertyChangedHandlerRecordList;
                Wizard.PropertyChangedHandler comparand;
                do
                {
                    comparand = propertyChangedHandler;
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange<Wizard.PropertyChangedHandler>(ref this.m_propertyChangedHandlerRecordList, (Wizard.PropertyChangedHandler)Delegate.Combine(comparand, value), comparand);
                }
                while (propertyChangedHandler != comparand);
            }
            remove
            {
                Wizard.PropertyChangedHandler propertyChangedHandler = this.m_propertyChangedHandlerRecordList;
                Wizard.PropertyChangedHandler comparand;
                do
                {
                    comparand = propertyChangedHandler;
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange<Wizard.PropertyChangedHandler>(ref this.m_propertyChangedHandlerRecordList, (Wizard.PropertyChangedHandler)Delegate.Remove(comparand, value), comparand);
                }
                while (propertyChangedHandler != comparand);
            }
        }

        /// <summary>
        /// When true, the default, QueryFunc hides records whose six tracked quantities are all
        /// zero.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
            "IsChecked", typeof(Boolean), typeof(StockPositionSerachComponent),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));
        public bool IsChecked
        {
            get { return (bool) GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }
        /// <summary>
        /// Set in the constructor to a DelegateCommand over FastOrder and canFastOrder that takes
        /// the row's PositionRecordBase as its parameter.
        /// </summary>
        public static readonly DependencyProperty FastOrderCommandProperty = DependencyProperty.Register(
    "FastOrderCommand", typeof(ICommand), typeof(StockPositionSerachComponent),
    new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));
        public ICommand FastOrderCommand
        {
            get { return (ICommand)GetValue(FastOrderCommandProperty); }
            set { SetValue(FastOrderCommandProperty, value); }
        }
        /// <summary>
        /// Position source that receives QueryFunc as its record predicate and raises
        /// PositionChanged, which triggers a rebuild; null in design mode, off the main thread and
        /// after OnDispose.
        /// </summary>
        MultiAcctPositionRecordTool MultiAcctIDQueryTool = null;
        /// <summary>
        /// Symbol resolved from SymbolID, reassigned by SearchOrder and read by QueryFunc when it
        /// filters.
        /// </summary>
        private SymbolBase Symbol;
        /// <summary>
        /// Records which template SetTemplate last chose; because it starts true, the first call
        /// only acts when the width is below 600.
        /// </summary>
        bool IsLong = true;
        public StockPositionSerachComponent()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("StockPositionSerachComponent.xaml", UriKind.Relative));
            // In the designer or off the main thread the constructor stops after loading the XAML,
            // leaving RecordList, MultiAcctIDQueryTool and FastOrderCommand unset.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }
            RecordList = new ObservableCollection<PositionRecordBase>();
            // The tool is given QueryFunc, so its records follow the IsChecked and Symbol rules
            // that QueryFunc applies.
            MultiAcctIDQueryTool = new MultiAcctPositionRecordTool(QueryFunc);
            MultiAcctIDQueryTool.PositionChanged += MultiAcctIDQueryTool_PositionChanged;
            FastOrderCommand = new DelegateCommand<PositionRecordBase>(FastOrder, canFastOrder);
        }
        void MultiAcctIDQueryTool_PositionChanged(object sender, PositionChangeArgs e)
        {
            // Queues SearchOrder on CommonDispatcher.Dispatcher rather than running it inline, so
            // the rebuild runs on that dispatcher after this handler returns.
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() => { this.SearchOrder(); }));
        }
        void StockPositionSerachComponent_SymbolIDChanged()
        {
            Symbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
            SearchOrder();
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();

            // Handlers are attached here rather than in the constructor, so AcctID or SymbolID
            // changes made before first activation start no search; the queued SearchOrder below
            // picks up those values.
            this.SizeChanged += StockPositionSerachComponent_SizeChanged;
            AcctIDChanged += StockPositionSerachComponent_AcctIDChanged;
            SymbolIDChanged += StockPositionSerachComponent_SymbolIDChanged;
            // Applies the width-based template once before any resize has happened.
            SetTemplate();
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() => { this.SearchOrder(); }));
        }

        void StockPositionSerachComponent_AcctIDChanged()
        {
            SearchOrder();
        }

        public override void OnDispose()
        {
            base.OnDispose();
            this.SizeChanged -= StockPositionSerachComponent_SizeChanged;
            AcctIDChanged -= StockPositionSerachComponent_AcctIDChanged;
            SymbolIDChanged -= StockPositionSerachComponent_SymbolIDChanged;
            // The null check covers both the constructor's early-return path and a second
            // disposal.
            if (MultiAcctIDQueryTool != null)
            {
                MultiAcctIDQueryTool.PositionChanged -= MultiAcctIDQueryTool_PositionChanged;
                MultiAcctIDQueryTool.Dispose();
                MultiAcctIDQueryTool = null;
            }
            // AutoUpdatePosition exists only after SearchOrder has run; if it is already disposed,
            // the reference is left in place.
            if (AutoUpdatePosition != null)
            {
                if (!AutoUpdatePosition.IsDisposed)
                {
                    AutoUpdatePosition.Dispose();
                    AutoUpdatePosition = null;
                }
            }
        }


        void StockPositionSerachComponent_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Template swaps are skipped while hidden; a later resize while visible applies the
            // current width.
            if (this.IsVisible)
            {
                SetTemplate();
            }
        }
        void SetTemplate()
        {
            // Only crossing 600 changes the template. At width 580 with IsLong true the template
            // switches to ShortTemplate; at 590 nothing happens; at 600 or more it switches back
            // to LongTemplate. A first call at 800 leaves TemplateKey unchanged because IsLong is
            // already true.
            double width = 600;
            if (this.ActualWidth < width && IsLong)
            {
                IsLong = false;
                this.TemplateKey = "ShortTemplate";
                return;
            }
            if (this.ActualWidth >= width && !IsLong)
            {
                IsLong = true;
                this.TemplateKey = "LongTemplate";
                return;
            }
        }

        #region
        /// <summary>
        /// Record predicate for MultiAcctIDQueryTool: anything that is not an SPositionRecord gets
        /// false. With IsChecked on, a record gets false only when all six quantities are zero, so
        /// NeedSettleQty 100 with the rest zero still gives true. A non-null Symbol then also
        /// requires both ExchID and StkID to match.
        /// </summary>
        bool QueryFunc(Cubic.Account.Position.PositionRecordBase orb)
        {
            if (orb is SPositionRecord == false)
            {
                return false;
            }
            var result = true;
            if (IsChecked == true)
            {
                var item = orb as SPositionRecord;
                if (item.RealTimePositionQty == 0 &&
                    item.UsableQty == 0 &&
                    item.TdCloseFrozenQty == 0 &&
                    item.TdOpenQty == 0 &&
                    item.ExceptFrozenQty == 0 &&
                    item.NeedSettleQty == 0)
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
            }

            // Symbol is read when the predicate runs, so the check uses whatever SearchOrder or
            // the SymbolID handler last assigned.
            if (Symbol != null)
            {
                result = result & (orb.ExchID == Symbol.ExchID && orb.StkID == Symbol.Code);
            }
          
            return result;
        }

        /// <summary>
        /// Each get builds a new ControlCommand; running it sends an account sync request rather
        /// than rebuilding the list.
        /// </summary>
        public Wizard.IControlCommand SearchCommand
        {
            get
            {
                return new Wizard.ControlCommand((cc) =>
                {
                    SyncSearchOrder();
                });
            }
        }
        void SyncSearchOrder()
        {
            // Without an account there is nothing to sync, so the command does nothing.
            if (AcctID == null)
            {
                return;
            }
            SyncAccountInfoREQ request = new SyncAccountInfoREQ();
            request.InternalAcctId = AcctID.InternalAcctId;
            // The reply is not read here; RecordList changes only when SearchOrder runs, for
            // example from the PositionChanged handler.
            RequestCenter.ReqCenter.Request(request, Cubic.Connection.Timeout.Short);
        }
        /// <summary>
        /// Reruns SearchOrder directly so that a changed IsChecked value takes effect in QueryFunc.
        /// </summary>
        public Wizard.IControlCommand IsCheckCommand
        {
            get
            {
                return new Wizard.ControlCommand((cc) =>
                {
                    SearchOrder();
                });
            }
        }
        void SearchOrder()
        {
            // Created on the first run and kept for later runs; OnDispose releases it.
            if (AutoUpdatePosition == null)
            {
                AutoUpdatePosition = new AutoUpdatePositionLocalInfo();
            }
            // Symbol is refreshed from SymbolID before the tool is refilled, so QueryFunc and the
            // code filter below use the same symbol.
            Symbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
            // The old collection is emptied before it is replaced, so anything still bound to that
            // instance also sees it cleared.
            RecordList.Clear();
            MultiAcctIDQueryTool.Clear();
            // The tool is cleared and then given only AcctID, so the list reflects a single
            // account.
            MultiAcctIDQueryTool.Add(AcctID);
            if (Symbol != null)

            {
                // Only StkID is compared here; the exchange check is in QueryFunc. A Symbol with
                // code 600000 keeps every record whose StkID is 600000.
                RecordList = new ObservableCollection<PositionRecordBase>(
                    MultiAcctIDQueryTool.RecordList.Where(x => x.StkID == Symbol.Code));

            }
            else
            {
                RecordList = new ObservableCollection<PositionRecordBase>(
                    MultiAcctIDQueryTool.RecordList);

            }

        }

        /// <summary>
        /// Created lazily by SearchOrder and disposed in OnDispose; nothing else in this class uses
        /// it.
        /// </summary>
        AutoUpdatePositionLocalInfo AutoUpdatePosition;
        #endregion

        #region 双击行情列表执行该命令

        private void PositionGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Packs sender and event args into an array as the single parameter for
            // DataGridDoubleClickCommand.
            DataGridDoubleClickCommand.Execute(new object[] { sender, e });
        }

        public ICommand DataGridDoubleClickCommand
        {
            get
            {
                return new DelegateCommand<DataGrid, MouseButtonEventArgs>(
                    (s, e) =>
                    {
                        // Climbs the visual tree from the clicked element until it reaches a
                        // DataGridRow; a double-click on a column header or on empty space below
                        // the rows finds none, and nothing happens.
                        DependencyObject obj = (DependencyObject)e.OriginalSource;
                        while (obj != null && !(obj is DataGridRow))
                        {
                            obj = VisualTreeHelper.GetParent(obj);
                        }
                        if (obj == null)
                        {
                            return;
                        }
                        var vDataGridRow = obj as DataGridRow;
                        if (vDataGridRow != null && vDataGridRow.Item != null && vDataGridRow.Item is PositionRecordBase)
                        {
                            // Passes the row's record, true and this component to
                            // SellPositionOrderWindow.Show; rows holding anything other than a
                            // PositionRecordBase are ignored.
                            Cubic.Business.SellPositionOrderWindow.Show(vDataGridRow.Item as PositionRecordBase, true, this);
                        }
                    });
            }
        }
        #endregion

        #region 快速下单

        /// <summary>
        /// Opens the window registered under StocklightningOrder as an MDI child and gives it the
        /// record as a parameter string; a null record or a window that cannot be created ends the
        /// call without effect.
        /// </summary>
        void FastOrder(PositionRecordBase symbol)
        {
            if (symbol != null)
            {
                WindowBase window = null;
                window = WindowManager.WindowCreator.CreateWindowByKey("StocklightningOrder", null, false);
                if (window == null)
                {
                    return;
                }
                // The parameter is ExchID followed by StkID; for an SPositionRecord the usable
                // quantity follows after a caret, so StkID 600000 with UsableQty 500 gives the
                // ExchID text, then 600000^500.
                var order = symbol.ExchID + symbol.StkID;
                var qitem = symbol as SPositionRecord;
                if (qitem != null)
                {
                    order += "^" + qitem.UsableQty;
                }
                window.Parameters = order;
                window.WindowStartState = System.Windows.WindowState.Normal;
                window.ShowMDI(WindowManager.MDIClient);
            }
        }

        /// <summary>
        /// Always allows execution, so the command stays enabled even for a null parameter, which
        /// FastOrder then ignores.
        /// </summary>
        bool canFastOrder(PositionRecordBase symbol)
        {
            return true;
        }
        #endregion

        #region 导出EXECL表
        /// <summary>
        /// Adds one worksheet with a header row and one row per RecordList entry. The sheet name
        /// and five header labels depend on TradeType: StockOrder uses the stock wording, any other
        /// value the portfolio wording. Any exception is logged and swallowed, so a failure can
        /// leave a partly filled sheet in the package.
        /// </summary>
        public void GetExcelSheet(OfficeOpenXml.ExcelPackage excelPackage)
        {
            try
            {
                string name = "";
                if (TradeType == TradeType.StockOrder)
                {
                    name = "现货持仓";
                }
                else
                {
                    name = "投资组合";
                }
                ExcelWorksheet excelSheet = excelPackage.Workbook.Worksheets.Add(name);
                //表头设为第一行

                string txt_cu_has = TradeType == TradeType.StockOrder ? "持仓数" : "投资组合数";
                string txt_cu_as = TradeType == TradeType.StockOrder ? "可用数" : "名义数量";
                string txt_CASH_DRB = TradeType == TradeType.StockOrder ? "买入冻结" : "换入浮动";
                string txt_CASH_DCC = TradeType == TradeType.StockOrder ? "卖出冻结" : "换出冻结";
                string txt_CASH_DSOP = TradeType == TradeType.StockOrder ? "当日卖出盈亏" : "当日换出盈亏";

                excelSheet.Cells[1, 1].Value = "代码";
                excelSheet.Cells[1, 2].Value = "名称";
                excelSheet.Cells[1, 3].Value = txt_cu_has;
                excelSheet.Cells[1, 4].Value = "浮盈";
                excelSheet.Cells[1, 5].Value = "市值";
                excelSheet.Cells[1, 6].Value = "盈亏比例";
                excelSheet.Cells[1, 7].Value = txt_cu_as;
                excelSheet.Cells[1, 8].Value = "成本价";
                excelSheet.Cells[1, 9].Value = "最新价";
                excelSheet.Cells[1, 10].Value = txt_CASH_DRB;
                excelSheet.Cells[1, 11].Value = txt_CASH_DCC;
                excelSheet.Cells[1, 12].Value = txt_CASH_DSOP;
                excelSheet.Cells[1, 13].Value = "市场";
                excelSheet.Cells[1, 14].Value = "帐号";
                //设置说明备注信息
                var comment = excelSheet.Cells[1, 13].AddComment("0-沪A，1-深A", "talneTro");
                comment.AutoFit = true;
                // Columns 1, 13 and 14 use Excel's text format "@", so codes with leading zeros
                // keep them.
                excelSheet.Column(1).Style.Numberformat.Format = "@";
                excelSheet.Column(13).Style.Numberformat.Format = "@";
                excelSheet.Column(14).Style.Numberformat.Format = "@";
                // With a null or empty list only the header row is written.
                if (RecordList != null && RecordList.Count > 0)
                {
                    int nRowIndex = 2;
                    // Each record is cast to SPositionRecord; a record of another type throws, and
                    // the catch ends the export at that row.
                    foreach (SPositionRecord info in RecordList)
                    {
                        excelSheet.Cells[nRowIndex, 1].Value = info.StkID;
                        excelSheet.Cells[nRowIndex, 2].Value = info.StkName;
                        excelSheet.Cells[nRowIndex, 3].Value = info.RealTimePositionQty;
                        // Columns 4, 5, 6, 8 and 9 are written as strings through ToString, while
                        // the quantity columns and column 12 get the values as they are.
                        excelSheet.Cells[nRowIndex, 4].Value = info.FloatPnl.ToString();
                        excelSheet.Cells[nRowIndex, 5].Value = info.MarketValue.ToString();
                        excelSheet.Cells[nRowIndex, 6].Value = info.FloatPnlRate.ToString();
                        excelSheet.Cells[nRowIndex, 7].Value = info.UsableQty;
                        excelSheet.Cells[nRowIndex, 8].Value = info.RealtimeCostPrice.ToString();
                        excelSheet.Cells[nRowIndex, 9].Value = info.NewPrice.ToString();
                        excelSheet.Cells[nRowIndex, 10].Value = info.TdOpenQty;
                        excelSheet.Cells[nRowIndex, 11].Value = info.TdCloseFrozenQty;
                        excelSheet.Cells[nRowIndex, 12].Value = info.RealizedIncome;
                        excelSheet.Cells[nRowIndex, 13].Value = info.ExchID.ToString();
                        // A record whose AcctID is null throws here and ends the export through
                        // the catch.
                        excelSheet.Cells[nRowIndex, 14].Value = info.AcctID.AcctName;
                        nRowIndex++;
                    }

                }

            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex, "现货持仓导入失败"); ;
            }
        }
        #endregion

        #region 模块所属交易分部
        /// <summary>
        /// Chooses the sheet name and header wording in GetExcelSheet; defaults to StockOrder and
        /// binds two-way by default.
        /// </summary>
        public static readonly DependencyProperty TradeTypeProperty = DependencyProperty.Register(
  "TradeType", typeof(TradeType), typeof(StockPositionSerachComponent),
  new FrameworkPropertyMetadata(TradeType.StockOrder, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
      DefaultPropertyChangedCallback));
        public TradeType TradeType
        {
            get { return (TradeType)GetValue(TradeTypeProperty); }
            set { SetValue(TradeTypeProperty, value); }
        }
        private PropertyChangedHandler m_propertyChangedHandlerTradeType;
        public event PropertyChangedHandler TradeTypeChanged
        {
            // Same compare-exchange subscription pattern as AcctIDChanged; nothing in this class
            // subscribes to this event.
            add
            {
                PropertyChangedHandler propertyChangedHandler = this.m_propertyChangedHandlerTradeType;
                PropertyChangedHandler comparand;
                do
                {
                    comparand = propertyChangedHandler;
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref this.m_propertyChangedHandlerTradeType, (PropertyChangedHandler)Delegate.Combine(comparand, value), comparand);
                }
                while (propertyChangedHandler != comparand);
            }
            remove
            {
                PropertyChangedHandler propertyChangedHandler = this.m_propertyChangedHandlerTradeType;
                PropertyChangedHandler comparand;
                do
                {
                    comparand = propertyChangedHandler;
                    propertyChangedHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedHandler>(ref this.m_propertyChangedHandlerTradeType, (PropertyChangedHandler)Delegate.Remove(comparand, value), comparand);
                }
                while (propertyChangedHandler != comparand);
            }

        }
        #endregion

    }


}
