/*
 * Holds one kind of position history for an account. Update rebuilds AllRecord from a reply group
 * through the subclass's CreateRecord and collects the distinct symbols. FilterDate and
 * FilterSymbolID narrow AllRecord into the Records list the UI reads. Filter(date, code) sets both
 * values while suppressing the per-setter refilter, so the list is rebuilt only once. Export turns
 * either the filtered Records or every record into a Table, using the subclass's columns and
 * FillRowFromRecord.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cubic.AssetReportWindow.Core;
using Cubic.AssetReportWindow.History.Quotation;
using QuadeRia.Common.Helpers;
using Protocol;

namespace Cubic.AssetReportWindow.History
{
    /// <summary>
    /// 大部分证券通用的持仓记录，基类
    /// </summary>
    /// <typeparam name="TRecord"></typeparam>
    public abstract class HistoryPositionBase<TRecord> : NotifyObject, IPosition, IComparable<IPosition>
        where TRecord : HistoryPositionRecordBase
    {
        private string symbolID;
        /// <summary>
        /// Starts at the current time, so a filter run before any date is set matches only records
        /// whose Date equals that instant.
        /// </summary>
        private DateTime? date = DateTimeHelper.Now;
        /// <summary>
        /// This stays null until Filter runs, and Clear resets it to null, so Records yields null
        /// after each Update until the next filter.
        /// </summary>
        private List<TRecord> records;
        private ObservableCollection<SymbolItem> allSymbol;

        /// <summary>
        /// True only inside Filter(date, code), where it stops each setter from refiltering on its
        /// own.
        /// </summary>
        private bool isselfchanged = false;

        /// <summary>
        /// Every record from the last Update, unfiltered, which is the source for Records and the
        /// full export.
        /// </summary>
        protected readonly List<TRecord> AllRecord = new List<TRecord>();

        protected HistoryPositionBase(string positionTypeName)
        {
            PositionTypeName = positionTypeName;
        }
        protected void Clear()
        {
            AllRecord.Clear();
            records = null;
        }
        /// <summary>
        /// 更新信息
        /// </summary>
        internal void Update(QRYHisAssetInfoANS.HisAcctPositionGroup group)
        {
            // Clearing first keeps the previous reply's records from mixing with the new ones, and
            // a null group leaves AllRecord empty.
            Clear();
            if (group != null)
            {
                TRecord record;
                foreach (QRYHisAssetInfoANS.HisAcctPositionGroup.HisAcctPositionGroupItem item in group)
                {
                    record = CreateRecord(item);
                    if (record != null)
                    {
                        AllRecord.Add(record);
                    }
                }
            }
            // Records without a symbol are left out, and Distinct drops repeats by SymbolItem's
            // equality. The collection is replaced rather than updated, hence the AllSymbols
            // notice.
            allSymbol = new ObservableCollection<SymbolItem>(AllRecord.Where(x => x.Symbol != null).Select(x => x.Symbol).Distinct());
            OnPropertyChanged("AllSymbols");
            // Records is announced even though it is now null, and the filtered list comes back
            // only on the next Filter.
            OnPropertyChanged("Records");
        }
        #region 显示相

        /// <summary>
        /// 过滤的日期
        /// </summary>
        public DateTime? FilterDate
        {
            get { return date; }
            set
            {
                // An equal value returns early, so repeating the same date raises no notice and
                // does not refilter.
                if (date == value)
                {
                    return;
                }
                date = value;
                OnPropertyChanged("FilterDate");
                if (!isselfchanged)
                {
                    Filter();
                }
            }
        }

        /// <summary>
        /// 过滤的证券ID
        /// </summary>
        public string FilterSymbolID
        {
            get { return symbolID; }
            set
            {
                if (symbolID == value)
                {
                    return;
                }
                symbolID = value;
                OnPropertyChanged("FilterSymbolID");
                // Inside Filter(date, code) the flag is set and the refilter waits for the single
                // call there.
                if (!isselfchanged)
                {
                    Filter();
                }
            }
        }

        /// <summary>
        /// 类型名称
        /// </summary>
        public string PositionTypeName { get; private set; }
        /// <summary>
        /// 记录集
        /// </summary>
        public IEnumerable<HistoryPositionRecordBase> Records
        {
            get { return records; }
        }
        /// <summary>
        /// 市场内全部证券
        /// </summary>
        public ObservableCollection<SymbolItem> AllSymbols
        {
            get { return allSymbol; }
        }

        /// <summary>
        /// 设置/过滤
        /// </summary>
        /// <param name="date"></param>
        /// <param name="servercode"></param>
        public void Filter(DateTime? date, string servercode)
        {
            // Both setters skip their own Filter call here, and the Filter below then runs once,
            // even when neither value changed.
            isselfchanged = true;
            FilterDate = date;
            FilterSymbolID = servercode;
            isselfchanged = false;

            Filter();
        }

        private void Filter()
        {
            // A null filter matches everything. Dates must be exactly equal, time of day included.
            // The code is compared case-insensitively with the symbol's ServerCode, so records
            // without a symbol drop out whenever a code is set. For example, a date with a null
            // code keeps every record of that date.
            records = AllRecord
                .Where(x => (date == null || date.GetValueOrDefault() == x.Date) &&
                    (FilterSymbolID == null || (x.Symbol != null && string.Equals(FilterSymbolID, x.Symbol.ServerCode, StringComparison.OrdinalIgnoreCase)))).ToList();
            OnPropertyChanged("Records");
        }

        /// <summary>
        /// 比较
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public virtual int CompareTo(IPosition other)
        {
            return 0;
        }

        #endregion

        #region 导出Excel相关

        /// <summary>
        /// 取得当前的持仓记录
        /// </summary>
        /// <returns></returns>
        public Table GetCurrentExportTable()
        {
            // Uses the filtered Records. If no filter has run since the last Update, Records is
            // null and the table has columns only.
            var table = new Table(GetExportTableColumns());
            if (Records != null)
            {
                foreach (var p in Records)
                {
                    // The cast holds because records is built only from AllRecord, which contains
                    // TRecord items.
                    var record = (TRecord)p;
                    var row = table.CreateRow();
                    FillRowFromRecord(row, record);
                    row.AddToTable();
                }
            }
            return table;
        }

        /// <summary>
        /// 取得所有持仓记录
        /// </summary>
        /// <returns></returns>
        public Table GetAllExportTable()
        {
            // Ignores both filters and exports every record from the last Update.
            var table = new Table(GetExportTableColumns());
            foreach (var record in AllRecord)
            {
                var row = table.CreateRow();
                FillRowFromRecord(row, record);
                row.AddToTable();
            }
            return table;
        }

        /// <summary>
        /// 根据输入生成记录
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected abstract TRecord CreateRecord(QRYHisAssetInfoANS.HisAcctPositionGroup.HisAcctPositionGroupItem item);
        /// <summary>
        /// 获取导出表格表头
        /// </summary>
        /// <returns></returns>
        protected abstract Column[] GetExportTableColumns();
        /// <summary>
        /// 从记录中取得行
        /// </summary>
        /// <param name="row"></param>
        /// <param name="record"></param>
        protected abstract void FillRowFromRecord(Row row, TRecord record);

        #endregion
    }
}
