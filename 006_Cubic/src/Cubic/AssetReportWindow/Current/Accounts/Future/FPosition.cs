/*
 * Keeps the list of FRecord wrappers over FPositionRecord objects for the view labelled "F", and
 * exports it as a table. The list is the shared state: AddRecord, RemoveRecord, Refresh and
 * GetExportTable each lock it, so a refresh or an export always sees a stable set. Refresh updates
 * every wrapper before recomputing the FPositionSummary, which the constructor built over the same
 * list.
 */
using Cubic.Account.Position;
using Cubic.AssetReportWindow.Core;
using Cubic.Business;
using System.Linq;
using Cubic.AssetReportWindow.Current.Asset;
using Cubic.AssetReportWindow.Current.Position;
using QuadeRia.Common.Collections.ObjectModel;
using System.Collections.Generic;

namespace Cubic.AssetReportWindow.Current.Accounts.Future
{
    public sealed class FPosition:  PositionBase<FPositionRecord, FPositionSummary, FRecord>
    {
        #region 构造方法

        public override void Refresh()
        {
            lock (records)
            {
                foreach (var item in records)
                {
                    item.Refresh();
                }
                // FPositionSummary reads fees straight from each wrapped FPositionRecord, so its
                // total does not depend on the wrapper refresh above.
                summary.Refresh();
            }
        }

        internal FPosition(            )           :   base("F")
        {
            this.summary    =   new FPositionSummary(this.records);
        }
        #endregion

        #region 内部操作方法

        /// <summary>
        /// Returns null for a null record, for a record whose wrapper already exists, or when
        /// RealTimePositionQty is zero or negative. A record with quantity 0 is skipped, and a
        /// later call can add it once its quantity is positive.
        /// </summary>
        internal FRecord AddRecord(            FPositionRecord record          )
        {
            if (record == null) return null;

            FRecord result = null;

            lock (this.records)
            {
                if (!this.records.Any(x => x.Record == record) && record.RealTimePositionQty > 0)
                {
                    result  =   new FRecord(record);

                    // Inserting at the front puts the most recently added record first, so it gets
                    // number 1 in the export.
                    this.records.Insert(0, result);
                }
            }

            return result;
        }

        #endregion

        #region IPosition

        public override int CompareTo(IPosition other)
        {
            return -1;
        }

        /// <summary>
        /// Fifteen headers match row cells 0 to 14. Here the quantity column comes before the
        /// direction column, unlike the FO and O layouts.
        /// </summary>
        private static readonly Column[] columns = new Column[]
            {
                    new Column("序号")
                    ,new Column("合约ID")
                    ,new Column("合约名称")
                    ,new Column("投保标志")
                    ,new Column("实时持仓数")
                    ,new Column("方向")
                    ,new Column("可平数")
                    ,new Column("保证金占用")
                    ,new Column("盯市盈亏")
                    ,new Column("已实现盈亏")
                    ,new Column("总开仓量")
                    ,new Column("开仓均价")
                    ,new Column("总平仓量")
                    ,new Column("平仓均价")
                    ,new Column("实时市值")
            };

        public override Table GetExportTable()
        {
            var table = new Table(columns);

            lock (this.records)
            {
                var index	=	1;
                foreach (FRecord position in this.records)
                {
                    var row = table.CreateRow();

                    row[0] = index++;
                    row[1] = position.Record.StkID;
                    row[2] = position.Record.StkName;
                    // The hedge flag goes through an explicit conversion to string rather than
                    // ToString.
                    row[3] = (string)position.Record.F_hedgeFlag;
                    row[4] = position.RealTimePositionQty.ToString("N0");
                    row[5] = position.Record.BSType.ToString();
                    row[6] = position.UsableQty.ToString("N0");
                    row[7] = position.MarginUsedAmt.ToString("N2");
                    // Cells 8 and 9 take RealTimePnl and ClosePnl, both to two decimals with group
                    // separators from the "N" format.
                    row[8] = position.RealTimePnl.ToString("N2");
                    row[9] = position.ClosePnl.ToString("N2");
                    row[10] = position.TdTotalOpenQty.ToString("N0");
                    row[11] = position.OpenAvgPrice.ToString("N3");
                    row[12] = position.TdTotalCloseQty.ToString("N0");
                    row[13] = position.CloseAvgtPrice.ToString("N3");
                    row[14] = position.MarketValue.ToString("N2");

                    row.AddToTable();
                }
            }

            return table;
        }

        #endregion

        #region 内部操作方法

        /// <summary>
        /// Drops the matching wrapper. Like AddRecord, it takes the lock on the list.
        /// </summary>
        internal void RemoveRecord(	FPositionRecord record	)
        {
            if (this.records != null)
            {
                lock (this.records)
                {
                    // Matching uses == on the wrapped record, the same test AddRecord uses to find
                    // duplicates.
                    this.records.Remove(this.records.FirstOrDefault(x => x.Record == record));
                }
            }
        }

        #endregion
    }
}
