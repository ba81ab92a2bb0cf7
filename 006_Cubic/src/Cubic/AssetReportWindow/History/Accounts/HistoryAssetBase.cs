/*
 * Manages one account's asset history for the report window. Query or QueryAsync sends the request
 * a subclass builds, and the subclass's UpdateInfo refills the summaries and the registered
 * positions. Setting SelectedSummary pushes that summary's date into every position's FilterDate,
 * so the positions show that day's records. Two export methods write Excel workbooks with EPPlus.
 * One writes the selected summary plus each position's currently filtered records, and the other
 * writes every summary and no positions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Cubic.Account;
using Cubic.AssetReportWindow.Core;
using Cubic.Business;
using QuadeRia.Common.Collections.ObjectModel;
using QuadeRia.Common.Helpers;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Protocol;

namespace Cubic.AssetReportWindow.History.Accounts
{
    /// <summary>
    /// 历史资产账户基类
    /// </summary>
    /// <typeparam name="TAccount"></typeparam>
    /// <typeparam name="TSummary"></typeparam>
    public abstract class HistoryAssetBase<TAccount, TSummary> : NotifyObject, IHistoryAsset
        where TSummary : HistoryAssetSummary
        where TAccount : AccountInfo
    {
        /// <summary>
        /// UI显示的账户资产信息集合
        /// </summary>
        protected readonly ManualSortedObservableCollection<IPosition> positions = new ManualSortedObservableCollection<IPosition>();
        /// <summary>
        /// 资产统计记录
        /// </summary>
        protected readonly ManualSortedObservableCollection<TSummary> summaries = new ManualSortedObservableCollection<TSummary>();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="typeInfo"></param>
        /// <param name="account"></param>
        protected HistoryAssetBase(AccountTypeInfo typeInfo, TAccount account)
        {
            // Both values are set once here, and subclasses later read Account to build their
            // query.
            TypeInfo = typeInfo;
            Account = account;
        }

        #region 分析器显示相(IHistoryAsset接口需要的属性)

        public AccountTypeInfo TypeInfo { get; private set; }

        public TAccount Account { get; private set; }

        /// <summary>
        /// The explicit implementation returns the same account typed as AccountInfo, so callers
        /// going through IHistoryAsset need no generic argument.
        /// </summary>
        AccountInfo IHistoryAsset.Account
        {
            get { return Account; }
        }

        /// <summary>
        /// UI显示的账户持仓信息
        /// </summary>
        public IEnumerable<IPosition> Positions
        {
            get { return positions; }
        }
        /// <summary>
        /// UI显示的账户资产历史记录
        /// </summary>
        public IEnumerable<TSummary> Summaries
        {
            get { return summaries; }
        }

        /// <summary>
        /// The same collection instance is exposed as base-class summaries through IEnumerable
        /// covariance.
        /// </summary>
        IEnumerable<HistoryAssetSummary> IHistoryAsset.Summaries
        {
            get { return summaries; }
        }

        private TSummary selectedSummary;
        /// <summary>
        /// UI显示的账户选择的资金历史信息
        /// </summary>
        public TSummary SelectedSummary
        {
            get { return selectedSummary; }
            // The change notice is raised even when the value is unchanged. Each position is then
            // given the new FilterDate, and a position refilters only if its FilterDate actually
            // differs.
            set
            {
                selectedSummary = value;
                OnPropertyChanged("SelectedSummary");
                if (selectedSummary != null)
                {
                    foreach (var item in positions)
                    {
                        item.FilterDate = selectedSummary.Date;
                    }
                }
                else
                {
                    // Clearing the selection sets FilterDate to null, which makes every position
                    // show records of all dates again, subject to any symbol filter.
                    foreach (var item in positions)
                    {
                        item.FilterDate = null;
                    }
                }
            }
        }

        /// <summary>
        /// Explicit interface setter: it goes through SelectedSummary, so the change notice is raised
        /// and the holdings are refiltered. A summary of another derived type becomes null
        /// through the "as" cast.
        /// </summary>
        HistoryAssetSummary IHistoryAsset.SelectedSummary
        {
            get { return selectedSummary; }
            set { SelectedSummary = value as TSummary; }
        }

        #endregion

        #region 远程查询相关

        /// <summary>
        /// 查询方法
        /// </summary>
        /// <param name="begin">开始时间</param>
        /// <param name="end">结束时间</param>
        public void Query(DateTime begin, DateTime end)
        {
            // Blocks the calling thread until the reply arrives or the long timeout passes.
            // Whatever Request returns, null included, goes straight to UpdateInfo, which clears
            // the summaries on null.
            var message = GetQueryMessage(begin, end);
            var ans = BusinessCenter.RequestCenter.Request<QRYHisAssetInfoANS>(message, Cubic.Connection.Timeout.Long);
            UpdateInfo(ans);
        }

        /// <summary>
        /// 查询方法(异步)
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <param name="callback"></param>
        public void QueryAsync(DateTime begin, DateTime end, Action<IHistoryAsset> callback)
        {
            var message = GetQueryMessage(begin, end);

            // The reply handler may run off the UI thread, so the update and the caller's callback
            // are queued to the common dispatcher. UpdateInfo runs first, so callback sees
            // refreshed data. callback is invoked without a null check.
            BusinessCenter.RequestCenter.Request<QRYHisAssetInfoANS>(message, (ans) =>
                                                                                   {
                                                                                       QuadeRia.Common.CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                                                       {
                                                           UpdateInfo(ans);
                                                           callback(this);
                                                       }));

                                                                                   }, Cubic.Connection.Timeout.Long);
        }

        /// <summary>
        /// 更新账户资产信息
        /// </summary>
        /// <param name="ans"></param>
        protected abstract void UpdateInfo(QRYHisAssetInfoANS ans);
        /// <summary>
        /// 根据输入时间段取得查询历史资产
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        protected abstract QRYHisAssetInfoREQ GetQueryMessage(DateTime begin, DateTime end);
        #endregion

        #region 导出Excel相关

        /// <summary>
        /// 导出当前选择资产信息
        /// </summary>
        /// <param name="excelpath"></param>
        public void GetCurrentExportTable(string excelpath)
        {
            // Nothing is written when there is no selection or no path, and no exception reports
            // it.
            if (SelectedSummary == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(excelpath))
            {
                return;
            }
            // The summary table holds a single row, filled from SelectedSummary by the subclass's
            // FillRowFromRecord.
            var account = new Table(GetSummaryExportTableColumns());
            var row = account.CreateRow();
            FillRowFromRecord(row, SelectedSummary);
            row.AddToTable();

            // Each position contributes the records it currently shows. The SelectedSummary setter
            // has filtered these to the selected date, and any symbol filter still set also
            // applies.
            List<Table> positiontables = new List<Table>();
            foreach (IPosition item in positions)
            {
                positiontables.Add(item.GetCurrentExportTable());
            }

            // FileMode.Create overwrites an existing file. The package and the stream are disposed
            // when the block exits.
            using (var stream = new FileStream(excelpath, FileMode.Create))
            using (var excel = new ExcelPackage())
            {

                var summarySheet = excel.Workbook.Worksheets.Add("汇总信息");
                // Row 1 is a bold, centered title merged across as many cells as the summary has
                // columns, e.g. A1:E1 for five columns.
                summarySheet.Cells[1, 1, 1, account.Columns.Count].Merge = true;
                summarySheet.Cells[1, 1, 1, account.Columns.Count].Style.Font.Bold = true;
                summarySheet.Cells[1, 1, 1, account.Columns.Count].Style.HorizontalAlignment =
                    ExcelHorizontalAlignment.Center;
                summarySheet.Cells[1, 1].Value = "账户汇总信息";
                // Row 2 holds the column names and data starts at row 3. EPPlus cells are 1-based,
                // hence col_index + 1.
                int row_index = 2;
                for (int col_index = 0; col_index < account.Columns.Count; col_index++)
                {
                    summarySheet.Cells[row_index, col_index + 1].Value = account.Columns[col_index].ColumnName;
                }
                foreach (var item in account)
                {
                    row_index++;
                    for (int col_index = 0; col_index < account.Columns.Count; col_index++)
                    {
                        summarySheet.Cells[row_index, col_index + 1].Value = item[col_index];
                    }
                }


                var positionSheet = excel.Workbook.Worksheets.Add("持仓明细");
                positionSheet.Cells[1, 1, 1, account.Columns.Count].Merge = true;
                positionSheet.Cells[1, 1, 1, account.Columns.Count].Style.Font.Bold = true;
                positionSheet.Cells[1, 1, 1, account.Columns.Count].Style.HorizontalAlignment =
                    ExcelHorizontalAlignment.Center;
                positionSheet.Cells[1, 1].Value = "所有持仓信息";
                // Tables are stacked with no blank line between them, each as a header row
                // followed by its data rows. With tables of 3 and 2 rows, the headers land on rows
                // 2 and 6 and the data on rows 3–5 and 7–8.
                row_index = 1;
                foreach (var table in positiontables)
                {
                    row_index++;
                    for (int col_index = 0; col_index < table.Columns.Count; col_index++)
                    {
                        positionSheet.Cells[row_index, col_index + 1].Value = table.Columns[col_index].ColumnName;

                        // The text format "@" is set on the whole sheet column, so it also covers
                        // cells of the other stacked tables in that column position.
                        if (table.Columns[col_index].ColumnName == "证券名称" || table.Columns[col_index].ColumnName == "合约代码")
                        {
                            positionSheet.Column(col_index + 1).Style.Numberformat.Format = "@";
                        }
                    }
                    foreach (var item in table)
                    {
                        row_index++;
                        for (int col_index = 0; col_index < table.Columns.Count; col_index++)
                        {
                            positionSheet.Cells[row_index, col_index + 1].Value = item[col_index];
                        }
                    }
                }
                // The workbook reaches the stream only here, so an exception earlier leaves the
                // file created but empty.
                excel.SaveAs(stream);

            }
        }

        /// <summary>
        /// 导出全部资产信息
        /// </summary>
        /// <param name="excelpath"></param>
        public void GetAllExportTable(string excelpath)
        {
            // Unlike the current export, this needs no selection and writes every summary, with no
            // position sheet.
            if (string.IsNullOrEmpty(excelpath))
            {
                return;
            }
            var account = new Table(GetSummaryExportTableColumns());
            // Rows follow the collection's order. An empty collection gives a sheet with only the
            // title and header rows.
            foreach (var item in summaries)
            {
                var row = account.CreateRow();
                FillRowFromRecord(row, item);
                row.AddToTable();
            }
            using (var stream = new FileStream(excelpath, FileMode.Create))
            using (var excel = new ExcelPackage())
            {
                var summarySheet = excel.Workbook.Worksheets.Add("汇总信息");
                summarySheet.Cells[1, 1, 1, account.Columns.Count].Merge = true;
                summarySheet.Cells[1, 1, 1, account.Columns.Count].Style.Font.Bold = true;
                summarySheet.Cells[1, 1, 1, account.Columns.Count].Style.HorizontalAlignment =
                    ExcelHorizontalAlignment.Center;
                summarySheet.Cells[1, 1].Value = "账户汇总信息";
                int row_index = 2;
                for (int col_index = 0; col_index < account.Columns.Count; col_index++)
                {
                    summarySheet.Cells[row_index, col_index + 1].Value = account.Columns[col_index].ColumnName;
                }
                foreach (var item in account)
                {
                    row_index++;
                    for (int col_index = 0; col_index < account.Columns.Count; col_index++)
                    {
                        summarySheet.Cells[row_index, col_index + 1].Value = item[col_index];
                    }
                }

                // The sheet layout matches the summary sheet of the current export: the title in
                // row 1, headers in row 2, and data from row 3.
                excel.SaveAs(stream);

            }
        }

        /// <summary>
        /// 获取账户资金导出表头
        /// </summary>
        /// <returns></returns>
        protected abstract Column[] GetSummaryExportTableColumns();
        /// <summary>
        /// 从记录变为值
        /// </summary>
        /// <param name="row"></param>
        /// <param name="record"></param>
        protected abstract void FillRowFromRecord(Row row, TSummary record);
        #endregion
    }
}
