/*
 * A window that shows the option positions of one bound account, optionally narrowed to one
 * symbol, and lets the user place orders from a row. A MultiAcctPositionRecordTool built with
 * QueryFunc holds the account's records. SearchOrder clears that tool, re-adds AcctID and copies
 * the result into RecordList. It runs when the window is first activated, when AcctID or SymbolID
 * changes and when the tool raises PositionChanged. The layout template follows the window width,
 * and GetExcelSheet writes the current RecordList to a worksheet.
 */
using Cubic.Account;
using Cubic.Account.Position;
using Cubic.Account.Tools;
using Cubic.Business;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using OfficeOpenXml;
using Cubic.Quotation;
using System.Windows.Media;

namespace Cubic.DiyComponents
{
    public partial class OptionPositionSerachComponent : WindowBase,IOptionExportExcelSheet
    {
        /// <summary>
        /// Bound two-way by default. Changing it raises AcctIDChanged, which from first activation
        /// onward triggers SearchOrder.
        /// </summary>
        public static readonly DependencyProperty AcctIDProperty = DependencyProperty.Register("AcctID", typeof(AccountInfo), typeof(OptionPositionSerachComponent),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public AccountInfo AcctID
        {
            get { return (AccountInfo)GetValue(AcctIDProperty); }
            set { this.SetValue(AcctIDProperty, value); }
        }
        public event PropertyChangedHandler AcctIDChanged;

        /// <summary>
        /// Symbol code to filter on. A value that GetSymbol cannot resolve leaves Symbol null, and
        /// then no symbol filter is applied.
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID", typeof(string), typeof(OptionPositionSerachComponent),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { this.SetValue(SymbolIDProperty, value); }
        }
        public event PropertyChangedHandler SymbolIDChanged;

        /// <summary>
        /// The grid's data. SearchOrder replaces the whole collection rather than editing it in
        /// place.
        /// </summary>
        public static readonly DependencyProperty RecordListProperty = DependencyProperty.Register("RecordList", typeof(ObservableCollection<PositionRecordBase>), typeof(OptionPositionSerachComponent),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public ObservableCollection<PositionRecordBase> RecordList
        {
            get { return (ObservableCollection<PositionRecordBase>)GetValue(RecordListProperty); }
            set { this.SetValue(RecordListProperty, value); }
        }
        public event PropertyChangedHandler RecordListChanged;

        /// <summary>
        /// Defaults to true. While true, QueryFunc keeps only option records with a positive
        /// real-time quantity.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(OptionPositionSerachComponent),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { this.SetValue(IsCheckedProperty, value); }
        }

        public static readonly DependencyProperty FastOrderCommandProperty = DependencyProperty.Register("FastOrderCommand", typeof(ICommand), typeof(OptionPositionSerachComponent),
            new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));
        public ICommand FastOrderCommand
        {
            get { return (ICommand)GetValue(FastOrderCommandProperty); }
            set { this.SetValue(FastOrderCommandProperty, value); }
        }

        /// <summary>
        /// Resolved from SymbolID by SearchOrder and the SymbolID handler. QueryFunc and
        /// SearchOrder read it to limit records to one instrument.
        /// </summary>
        private Cubic.Quotation.SymbolBase Symbol;

        public OptionPositionSerachComponent()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("OptionPositionSerachComponent.xaml", UriKind.Relative));

            // In the designer or off the main thread, construction stops here, leaving RecordList,
            // MultiAcctIDQueryTool and FastOrderCommand unset.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }

            RecordList = new ObservableCollection<PositionRecordBase>();
            // QueryFunc is handed to the tool here, so it reads IsChecked and Symbol as they are
            // at the moment it is called.
            MultiAcctIDQueryTool = new MultiAcctPositionRecordTool(QueryFunc);
            MultiAcctIDQueryTool.PositionChanged += MultiAcctIDQueryTool_PositionChanged;

            FastOrderCommand = new DelegateCommand<PositionRecordBase>(FastOrder,canFastOrder);
        }

        private void MultiAcctIDQueryTool_PositionChanged(object sender, PositionChangeArgs e)
        {
            // SearchOrder is queued on the common dispatcher instead of running inside the tool's
            // event, so the list rebuild happens later on that dispatcher.
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                SearchOrder();
            }));
        }

        private void OptionPositionSerachComponent_SymbolIDChanged()
        {
            Symbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);

            SearchOrder();
        }
        
        /// <summary>
        /// The change handlers are attached only on first activation, so property changes made
        /// before then do not trigger a search. The first search is queued rather than run at once.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();

            this.SizeChanged += OptionPositionSerachComponent_SizeChanged;
            AcctIDChanged += new PropertyChangedHandler(OptionPositionSerachComponent_AcctIDChanged);
            SymbolIDChanged += OptionPositionSerachComponent_SymbolIDChanged;

            SetTemplate();
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                SearchOrder();
            }));
        }

        void OptionPositionSerachComponent_AcctIDChanged()
        {
            SearchOrder();
        }

        public override void OnDispose()
        {
            base.OnDispose();

            this.SizeChanged -= OptionPositionSerachComponent_SizeChanged;
            // Removing a newly created delegate works because delegate equality compares target
            // and method, so this detaches the handler added in OnFirstActived.
            AcctIDChanged -= new PropertyChangedHandler(OptionPositionSerachComponent_AcctIDChanged);
            SymbolIDChanged -= OptionPositionSerachComponent_SymbolIDChanged;
            if (MultiAcctIDQueryTool != null)
            {
                MultiAcctIDQueryTool.PositionChanged -= MultiAcctIDQueryTool_PositionChanged;
                MultiAcctIDQueryTool.Dispose();
                MultiAcctIDQueryTool = null;
            }

            // AutoUpdatePosition is created lazily by SearchOrder, so it may still be null if no
            // search ever ran.
            if (AutoUpdatePosition != null && !AutoUpdatePosition.IsDisposed)
            {
                AutoUpdatePosition.Dispose();
                AutoUpdatePosition = null;
            }
        }

        void OptionPositionSerachComponent_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Template switches are skipped while the window is hidden. SetTemplate also runs on
            // first activation.
            if (IsVisible)
            {
                SetTemplate();
            }
        }

        private void SetTemplate()
        {
            // The bands are: above 650 wide uses LongTemplate, 342 to 649 uses ShortTemplate, and
            // 341 or less uses SmallTemplate. For example, 650 gives LongTemplate and 341 gives
            // SmallTemplate.
            if (this.ActualWidth < 650 && this.ActualWidth > 341 )
                this.TemplateKey = "ShortTemplate";
            else if (this.ActualWidth >= 650)
                this.TemplateKey = "LongTemplate";
            else if (this.ActualWidth <= 341)
                this.TemplateKey = "SmallTemplate";
        }

        private MultiAcctPositionRecordTool MultiAcctIDQueryTool;

        /// <summary>
        /// Returns whether a position record is kept. Records with zero real-time, opened-today and
        /// closed-today quantities are always dropped, and only OPositionRecord instances can pass.
        /// For example, an option record with real-time quantity 0 and 5 opened today passes the
        /// first test but is dropped while IsChecked is true. With a Symbol set, the record's
        /// ExchID and StkID must also equal the symbol's ExchID and Code.
        /// </summary>
        private bool QueryFunc(PositionRecordBase orb)
        {
            if (orb.RealTimePositionQty == 0 && orb.TdTotalOpenQty == 0 && orb.TdTotalCloseQty == 0)
            {
                return false;
            }

            bool keep = false;
            if (orb is OPositionRecord)
            {
                keep = true;
                if (IsChecked)
                    keep = ((OPositionRecord)orb).RealTimePositionQty > 0;
                if (Symbol != null)
                    keep = keep && orb.ExchID == Symbol.ExchID && orb.StkID == Symbol.Code;
            }
            return keep;

        }

        /// <summary>
        /// Opens the window registered under "OptionLightningOrder" and passes the row's instrument
        /// to it as a parameter string. Nothing happens for a null row or when no window is
        /// created.
        /// </summary>
        private void FastOrder(PositionRecordBase symbol)
        {
            if (symbol != null)
            {
                WindowBase wb = null;

                wb = WindowManager.WindowCreator.CreateWindowByKey("OptionLightningOrder");
                if (wb == null)
                    return;

                // The parameter is exchange ID and code concatenated, plus "^" and the usable
                // quantity for option records. For example, ExchID "X", StkID "123" and UsableQty
                // 4 give "X123^4".
                String Paramstr = symbol.ExchID + symbol.StkID;
                OPositionRecord or = symbol as OPositionRecord;
                if (or != null)
                    Paramstr += "^" + or.UsableQty;

                wb.Parameters = Paramstr;
                wb.WindowStartState = System.Windows.WindowState.Normal;
                wb.ShowMDI(WindowManager.MDIClient);
            }
        }

        private Boolean canFastOrder(PositionRecordBase symbol)
        {
            return true; ;
        }


        public IControlCommand SearchCommand
        {
            get
            {
                // A new command object is created on each read of the property. Executing it only
                // sends a resync request and does not rebuild the list.
                return new ControlCommand(cc =>
                {
                    SyncSearchOrder();
                });
            }
        }



        public IControlCommand IsCheckCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    // Unlike SearchOrder, this reloads the account without the extra StkID filter.
                    // It also binds RecordList to the tool's own collection instead of a copy.
                    RecordList.Clear();
                    MultiAcctIDQueryTool.Clear();
                    MultiAcctIDQueryTool.Add(AcctID);
                    RecordList = MultiAcctIDQueryTool.RecordList;
                });
            }
        }
        /// <summary>
        /// Asks the server to resync the bound account, as the stock position search does.
        /// </summary>
        private void SyncSearchOrder()
        {
            // With no bound account there is nothing to resync, so no request is sent.
            if (AcctID == null)
            {
                return;
            }
            Protocol.SyncAccountInfoREQ request = new Protocol.SyncAccountInfoREQ();
            request.InternalAcctId = AcctID.InternalAcctId;
            // The request is sent through the shared request center with the short timeout. No
            // response is handled here, and RecordList is not touched.
            Cubic.GlobalInfo.RequestCenter.ReqCenter.Request(request, Cubic.Connection.Timeout.Short);
        }

        private AutoUpdatePositionLocalInfo AutoUpdatePosition;
        private void SearchOrder()
        {
            if (AutoUpdatePosition == null)
            {
                AutoUpdatePosition = new AutoUpdatePositionLocalInfo();
            }
            // Symbol is re-resolved on every search, so a SymbolID that stopped resolving turns
            // the symbol filter off.
            Symbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);

            // The old collection and the tool are emptied before the account is added again, so
            // records from an earlier AcctID do not carry over. A null AcctID is still passed to
            // Add.
            RecordList.Clear();
            MultiAcctIDQueryTool.Clear();
            MultiAcctIDQueryTool.Add(AcctID);
            if (Symbol != null)
            {
                // A new ObservableCollection copies the tool's records, so later changes in the
                // tool appear only after the next SearchOrder. Here the copy is further limited to
                // records whose StkID equals the symbol code.
                RecordList = new ObservableCollection<PositionRecordBase>(MultiAcctIDQueryTool.RecordList.Where(x => x.StkID == Symbol.Code));
            }
            else
            {
                RecordList = new ObservableCollection<PositionRecordBase>(MultiAcctIDQueryTool.RecordList);
            }
        }

        /// <summary>
        /// Adds a worksheet with a header row of thirteen titles in row 1. From row 2 it writes one
        /// row per record in RecordList.
        /// </summary>
        public void GetExcelSheet( ExcelPackage excelPackage)
        {
            try
            {

                ExcelWorksheet worksheet = excelPackage.Workbook.Worksheets.Add("期权持仓");
                worksheet.Cells[1, 1].Value = "证券代码";
                worksheet.Cells[1, 2].Value = "方向";
                worksheet.Cells[1, 3].Value = "C/P";
                worksheet.Cells[1, 4].Value = "持仓数";
                worksheet.Cells[1, 5].Value = "可平数";
                worksheet.Cells[1, 6].Value = "备兑数";
                worksheet.Cells[1, 7].Value = "成本价";
                worksheet.Cells[1, 8].Value = "浮盈";
                worksheet.Cells[1, 9].Value = "最新价";
                worksheet.Cells[1, 10].Value = "行权盈亏";
                worksheet.Cells[1, 11].Value = "当日实现盈亏";
                worksheet.Cells[1, 12].Value = "保证金占用";
                worksheet.Cells[1, 13].Value = "帐号";
                // The "@" format marks the column as text in Excel.
                worksheet.Column(1).Style.Numberformat.Format = "@";
                worksheet.Column(14).Style.Numberformat.Format = "@";

                if (RecordList != null && RecordList.Count > 0)
                {
                    int row = 2;

                    // Each element is cast to OPositionRecord while looping. Any exception is
                    // caught below and logged, and whatever rows were already written stay in the
                    // package.
                    foreach (OPositionRecord item in RecordList)
                    {
                        worksheet.Cells[row, 1].Value = item.StkID;
                        worksheet.Cells[row, 2].Value = item.BSType.ToString();
                        worksheet.Cells[row, 3].Value = item.OptionCPFlag.ToString();
                        // Some quantities are written as strings via ToString, while UsableQty,
                        // AssureUsedQty and MarginUsedAmt are written as their raw values.
                        worksheet.Cells[row, 4].Value = item.RealTimePositionQty.ToString();
                        worksheet.Cells[row, 5].Value = item.UsableQty;
                        worksheet.Cells[row, 6].Value = item.AssureUsedQty;
                        worksheet.Cells[row, 7].Value = item.RealtimeCostPrice.ToString();
                        worksheet.Cells[row, 8].Value = item.FloatPnl.ToString();
                        worksheet.Cells[row, 9].Value = item.NewPrice.ToString();
                        worksheet.Cells[row, 10].Value = item.ExercisePnl.ToString();
                        worksheet.Cells[row, 11].Value = item.RealizedIncome.ToString();
                        worksheet.Cells[row, 12].Value = item.MarginUsedAmt;
                        worksheet.Cells[row, 13].Value = item.AcctID.AcctName;
                        row++;
                    }
                }
            }
            catch (Exception ex)
            {

                LogHelper.LogErrMsg(ex, "期权持仓导入失败");
            }
        }

        #region 双击下单

        private void PositionGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Forwards the grid's double-click to DataGridDoubleClickCommand as a sender and
            // event-args pair.
            DataGridDoubleClickCommand.Execute(new object[] { sender, e });
        }


        public ICommand DataGridDoubleClickCommand
        {
            get
            {
                return new DelegateCommand<DataGrid, MouseButtonEventArgs>((s, e) =>
                {

                    // Starts from the element actually clicked, such as a cell's text, and climbs
                    // parents until it reaches the enclosing DataGridRow.
                    DependencyObject dep = (DependencyObject)e.OriginalSource;
                    // iteratively traverse the visual tree
                    while ((dep != null) && !(dep is DataGridRow))
                    {
                        dep = VisualTreeHelper.GetParent(dep);
                    }

                    // Clicks on headers or empty grid space have no row ancestor, so they do
                    // nothing.
                    if (dep == null)
                        return;

                    DataGridRow row = dep as DataGridRow;

                    if (row != null && row.Item != null && row.Item is PositionRecordBase)
                    {
                        // Opens the sell-position order window for the clicked record, with this
                        // window passed as the owner argument.
                        SellPositionOrderWindow.Show(row.Item as PositionRecordBase, true, this);
                    }
                });
            }
        }
        #endregion
    }
}
