/*
 * Lists order records with a positive TotalKnockQty for one selected account, or for every account
 * the trade center returns for market 'F', optionally narrowed to one symbol, and writes them to a
 * worksheet. A MultiAcctRecordTool built in the constructor with QueryFunc as its filter supplies
 * the records. SearchOrder resets that tool, feeds it the ids from AcctIdList and rebinds
 * RecordList to the tool's list. A search runs on a symbol change, on an account status change, on
 * the first load when IsSearchOnWindowOpen is set, and on the Enter-key action, while
 * SearchCommand only refreshes accounts and rebinds. Width changes swap between a long and a short
 * template.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using QuadeRia.Controls;
using Cubic.Account;
using Cubic.Business;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.Trade;
using Cubic.Trade.Tools;
using Cubic.Wizard;
using OfficeOpenXml;

namespace Cubic.DiyComponents
{
    /// <summary>
    /// 期货成交组件
    /// </summary>
    public class FutureKnockSearchComponent : WindowBase, IFutureExportExcelSheet
    {
        /// <summary>
        /// Selected account, read by AcctIdList only while AcctIDVisibility is Visible.
        /// </summary>
        public static readonly DependencyProperty AcctIDProperty = DependencyProperty.Register("AcctID", typeof(AccountInfo), typeof(FutureKnockSearchComponent), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public event PropertyChangedHandler AcctIDChanged;

        public AccountInfo AcctID
        {
            get
            {
                return (AccountInfo)GetValue(AcctIDProperty);
            }
            set
            {
                SetValue(AcctIDProperty, value);
            }
        }

        /// <summary>
        /// Symbol filter; the handler attached in the constructor resolves it into Symbol and
        /// reruns the search.
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID", typeof(string), typeof(FutureKnockSearchComponent), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public event PropertyChangedHandler SymbolIDChanged;

        public string SymbolID
        {
            get
            {
                return (string)GetValue(SymbolIDProperty);
            }
            set
            {
                SetValue(SymbolIDProperty, value);
            }
        }

        /// <summary>
        /// List shown and exported; searches replace it with the tool's own list instead of copying
        /// into it, so the instance changes after each search.
        /// </summary>
        public static readonly DependencyProperty RecordListProperty = DependencyProperty.Register("RecordList", typeof(ObservableCollection<OrderRecordBase>), typeof(FutureKnockSearchComponent), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public event PropertyChangedHandler RecordListChanged;

        public ObservableCollection<OrderRecordBase> RecordList
        {
            get
            {
                return (ObservableCollection<OrderRecordBase>)GetValue(RecordListProperty);
            }

            set
            {
                SetValue(RecordListProperty, value);
            }
        }

        /// <summary>
        /// Visible means single-account mode using AcctID, otherwise every account for market 'F';
        /// it also picks the template width threshold, 500 or 250.
        /// </summary>
        public static readonly DependencyProperty AcctIDVisibilityProperty = DependencyProperty.Register("AcctIDVisibility", typeof(Visibility), typeof(FutureKnockSearchComponent), new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public event PropertyChangedHandler AcctIDVisibilityChanged;

        public Visibility AcctIDVisibility
        {
            get
            {
                return (Visibility)GetValue(AcctIDVisibilityProperty);
            }
            set
            {
                SetValue(AcctIDVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Defaults to false; when true, OnLoaded runs one search, on the first load only.
        /// </summary>
        public static readonly DependencyProperty IsSearchOnWindowOpenProperty = DependencyProperty.Register("IsSearchOnWindowOpen", typeof(bool), typeof(FutureKnockSearchComponent), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public event PropertyChangedHandler IsSearchOnWindowOpenChanged;

        /// <summary>
        /// 窗体加载后是否您查询
        /// </summary>
        public bool IsSearchOnWindowOpen
        {
            get
            {
                return (bool)GetValue(IsSearchOnWindowOpenProperty);
            }
            set
            {
                SetValue(IsSearchOnWindowOpenProperty, value);
            }
        }

        /// <summary>
        /// Resolved from SymbolID; null makes QueryFunc skip the code and exchange checks.
        /// </summary>
        private SymbolBase Symbol;

        /// <summary>
        /// Created once in the constructor and disposed and set to null in OnDispose.
        /// </summary>
        private MultiAcctRecordTool MultiAcctIDQueryTool;

        /// <summary>
        /// Built fresh on each read; in single-account mode with no AcctID it is empty, so the tool
        /// is given no accounts.
        /// </summary>
        private List<long> AcctIdList
        {
            get
            {
                var result = new List<long>();
                if (AcctIDVisibility == Visibility.Visible)
                {
                    if (AcctID != null)
                    {
                        result.Add(AcctID.InternalAcctId);
                    }
                }
                else
                {
                    result = BusinessCenter.TradeCenter.GetAcctIdByMarket('F');
                }
                return result;
            }
        }

        public FutureKnockSearchComponent()
        {
            // The XAML is loaded before the design-mode and thread checks, so the designer still
            // gets the visual tree.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("FutureKnockSearchComponent.xaml", UriKind.Relative));

            if (ViewHelper.IsInDesignMode)
                return;

            // Off the main thread the component is left with no record list, no query tool and no
            // subscriptions.
            if (!ApplicaionHelper.IsInMainThread)
            {
                return;
            }

            RecordList = new ObservableCollection<OrderRecordBase>();

            MultiAcctIDQueryTool = new MultiAcctRecordTool(QueryFunc);

            SymbolIDChanged += FutureKnockSearchComponent_SymbolIDChanged;

            // Subscribes to a shared instance, so OnDispose must unsubscribe or that instance
            // keeps this component referenced.
            AccountCenter.Instance.AccountStatusChangedEvent += Instance_AccountStatusChangedEvent;
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // Size tracking starts only on first activation, then the template is set once for the
            // current width.
            SizeChanged += FutureKnockSearchComponent_SizeChanged;
            SetTemplate();
        }

        void Instance_AccountStatusChangedEvent(object sender, AccountStatusChangedArgs e)
        {
            // Any account status change reruns the whole search.
            SearchOrder();
        }

        public override void OnDispose()
        {
            base.OnDispose();
            AccountCenter.Instance.AccountStatusChangedEvent -= Instance_AccountStatusChangedEvent;
            if (MultiAcctIDQueryTool != null)
            {
                MultiAcctIDQueryTool.Dispose();
                MultiAcctIDQueryTool = null;
            }
        }

        /// <summary>
        /// Width threshold is 500 with the account selector shown and 250 without it. Example:
        /// selector hidden and width 200, so 200 &lt; 250 and the short template is chosen; at
        /// width 300 the long one applies.
        /// </summary>
        private void SetTemplate()
        {
            var length = 500.0;
            if (AcctIDVisibility != Visibility.Visible)
            {
                length = 250.0;
            }

            // IsLong starts true, so a wide first layout changes nothing and only a narrow one
            // switches; each branch flips IsLong so the key is set only when the threshold is
            // crossed.
            if (this.ActualWidth < length && IsLong)
            {
                IsLong = false;
                TemplateKey = "ShortTemplate";
            }
            else if (this.ActualWidth >= length && !IsLong)
            {
                IsLong = true;
                TemplateKey = "LongTemplate";
            }
        }

        void FutureKnockSearchComponent_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Resizes while hidden are ignored; the next visible resize re-evaluates.
            if (IsVisible)
            {
                SetTemplate();
            }
        }

        bool IsLong = true;
        /// <summary>
        /// Keeps the load-time search to the first OnLoaded, since OnLoaded can run again.
        /// </summary>
        bool isfirst = true;
        protected override void OnLoaded()
        {
            base.OnLoaded();
            if (IsSearchOnWindowOpen && isfirst)
            {
                SearchOrder();
                isfirst = false;
            }
        }

        private void SyncSearchOrders()
        {
            // Refreshes every market 'F' account, then rebinds without clearing or re-adding ids,
            // so the tool keeps the accounts it was last given.
            var acctlist = BusinessCenter.TradeCenter.GetAcctIDBaseByMarket('F');
            foreach (var item in acctlist)
                TradeCenter.TraCenter.UpdateCNAcctID(item.Account);
            RecordList = MultiAcctIDQueryTool.RecordList == null ? new ObservableCollection<OrderRecordBase>() : MultiAcctIDQueryTool.RecordList;
        }

        private void SearchOrder()
        {
            // The bound list is cleared before the tool, then the tool is refilled from the
            // current account ids.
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

        void FutureKnockSearchComponent_SymbolIDChanged()
        {
            Symbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
            SearchOrder();
        }

        private bool QueryFunc(OrderRecordBase orb)
        {
            // Any non-null flag other than "0" is rejected before the symbol check.
            if (orb.OrderTypeFlag != null && orb.OrderTypeFlag != "0")
            {
                return false;
            }
            if (Symbol != null)
            {
                // Example: Symbol code and ExchID match but TotalKnockQty is 0, so the record is
                // excluded; a quantity of 5 includes it.
                return orb.StkId == Symbol.Code && orb.ExchID == Symbol.ExchID && orb.TotalKnockQty > 0;
            }
            else
            {
                return orb.TotalKnockQty > 0;
            }
        }

        public IControlCommand SearchCommand
        {
            get
            {
                // A new command object is built on every read of this property.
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
                // Unlike SearchCommand, the Enter key reruns the full SearchOrder with fresh
                // account ids.
                return () => { SearchOrder(); };
            }
        }

        #region Implementation of IFutureExportExcelSheet

        public void GetExcelSheet(ExcelPackage excelPackage)
        {
            try
            {
                ExcelWorksheet worksheet = excelPackage.Workbook.Worksheets.Add("期货成交");
                worksheet.Cells[1, 1].Value = "代码";
                worksheet.Cells[1, 2].Value = "买卖";
                worksheet.Cells[1, 3].Value = "开平";
                worksheet.Cells[1, 4].Value = "委托数量";
                worksheet.Cells[1, 5].Value = "成交均价";
                worksheet.Cells[1, 6].Value = "成交数量";
                worksheet.Cells[1, 7].Value = "成交金额";
                worksheet.Cells[1, 8].Value = "成交时间";
                worksheet.Cells[1, 9].Value = "合同号";
                worksheet.Cells[1, 10].Value = "姓名";
                worksheet.Cells[1, 11].Value = "登录用户";
                // Code, time and contract columns are formatted as text so their values are not
                // read as numbers.
                worksheet.Column(1).Style.Numberformat.Format = "@";
                worksheet.Column(8).Style.Numberformat.Format = "@";
                worksheet.Column(9).Style.Numberformat.Format = "@";
                if (RecordList != null && RecordList.Count > 0)
                {
                    // Row 1 holds headers, so records start at row 2, one row each in RecordList
                    // order.
                    var i = 2;
                    foreach (OrderRecordBase ordb in RecordList)
                    {
                        worksheet.Cells[i, 1].Value = ordb.StkId;
                        // Buy/sell and open/close codes are written as GlobalConst display names,
                        // not raw values.
                        worksheet.Cells[i, 2].Value = GlobalConst.GetGlobalConst("BSType", ordb.BSType.ToString()).DisplayName;
                        worksheet.Cells[i, 3].Value = GlobalConst.GetGlobalConst("OCFlag", ordb.OCFlag.ToString()).DisplayName;
                        worksheet.Cells[i, 4].Value = ordb.OrderQty;
                        // Price and amount are converted to double so the cells hold numbers.
                        worksheet.Cells[i, 5].Value = Convert.ToDouble(ordb.KnockAvgPrice);
                        worksheet.Cells[i, 6].Value = ordb.TotalKnockQty;
                        worksheet.Cells[i, 7].Value = Convert.ToDouble(ordb.TotalKnockAmt);
                        // Time is written as a formatted string, matching the text format of
                        // column 8.
                        worksheet.Cells[i, 8].Value = ordb.OrderTime.ToString("yyyy-MM-dd HH:mm:ss");
                        worksheet.Cells[i, 9].Value = ordb.ContractNo;
                        worksheet.Cells[i, 10].Value = ordb.AcctName;
                        worksheet.Cells[i, 11].Value = ordb.LoginID;
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex, "期货成交导入失败");
            }
        }
        #endregion
    }
}
