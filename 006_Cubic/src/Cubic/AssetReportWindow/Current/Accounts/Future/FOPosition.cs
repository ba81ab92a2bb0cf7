/*
 * Holds the list of FORecord wrappers built from OPositionRecord objects for the view the base
 * class labels "FO", and turns that list into an export table. AddRecord and RemoveRecord change
 * the shared records list under a lock on that list. Refresh updates every wrapper and then
 * recomputes the summary. GetExportTable reads the list under the same lock, so a refresh, an add,
 * a remove and an export never interleave. The summary is created once in the constructor over
 * this list.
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
    public sealed class FOPosition            :   PositionBase<OPositionRecord, FOPositionSummary, FORecord>
    {
        public override void Refresh()
        {
            // One lock covers both the wrapper loop and the summary step, so the totals come from
            // a set of wrappers that no add or remove can change midway.
            lock (records)
            {
                foreach (var item in records)
                {
                    item.Refresh();
                }
                // This must come after the loop: FOPositionSummary sums the fee values cached in
                // each FORecord, and only item.Refresh updates those values.
                summary.Refresh();
            }
        }

        internal FOPosition(            )           :   base("FO")
        {
            this.summary    =   new FOPositionSummary(this.records);
        }

        #region 内部操作方法

        /// <summary>
        /// Returns the new wrapper. Returns null when the input is null or a wrapper whose Record
        /// is == to it already exists. Unlike the F and O lists, a record is added here whatever
        /// its RealTimePositionQty.
        /// </summary>
        internal FORecord AddRecord(            OPositionRecord record          )
        {
            if (record == null) return null;

            FORecord result = null;

            lock (this.records)
            {
                if (!this.records.Any(x => x.Record == record))
                {
                    result  =   new FORecord(record);

                    // Inserting at the front keeps the newest wrapper first, so it gets number 1
                    // in GetExportTable.
                    this.records.Insert(0, result);
                }
            }

            return result;
        }

        /// <summary>
        /// Finds the wrapper by its Record under the list lock, so it cannot run between
        /// AddRecord's duplicate check and its insert.
        /// </summary>
        internal void RemoveRecord(            OPositionRecord record          )
        {
            if (this.records != null)
            {
                lock (this.records)
                {
                    this.records.Remove(this.records.FirstOrDefault(x => x.Record == record));
                }
            }
        }

        #endregion

        #region IPosition

        /// <summary>
        /// The header order must match the cell indexes written in GetExportTable: twenty columns,
        /// filled at cells 0 through 19.
        /// </summary>
        private static readonly Column[] columns = new Column[]
            {
                    new Column("序号")
                    ,new Column("合约ID")
                    ,new Column("合约名称")
                    ,new Column("方向")
                    ,new Column("C/P")
                    ,new Column("实时持仓数")
                    ,new Column("可平数")
                    ,new Column("备兑开仓数")
                    ,new Column("成本价")
                    ,new Column("最新价")
                    ,new Column("浮动盈亏\t")
                    ,new Column("行权盈亏")
                    ,new Column("已实现盈亏")
                    ,new Column("保证金占用")
                    ,new Column("总开仓金额")
                    ,new Column("总开仓量")
                    ,new Column("开仓均价")
                    ,new Column("总平仓金额")
                    ,new Column("总平仓量")
                    ,new Column("平仓均价")
            };

        public override int CompareTo(IPosition other)
        {
            return 1;
        }

        public override Table GetExportTable()
        {
            var table = new Table(columns);

            lock (this.records)
            {
                // The running row number starts at 1 and follows list order, which puts the newest
                // wrapper first.
                var index	=	1;
                foreach (FORecord position in this.records)
                {
                    var row = table.CreateRow();

                    row[0] = index++;
                    row[1] = position.Record.StkID;
                    row[2] = position.Record.StkName;
                    row[3] = position.Record.BSType.ToString();
                    row[4] = position.Record.OptionCPFlag.ToString();
                    row[5] = position.RealTimePositionQty.ToString("N0");
                    row[6] = position.UsableQty.ToString("N0");
                    row[7] = position.AssureUsedQty.ToString("N0");
                    row[8] = position.RealtimeCostPrice.ToString("N3");
                    // The precision of the latest price comes from the quote symbol. With
                    // Symbol.Decimal 3 the format is "N3", and 12.34567 prints as 12.346. Without
                    // a symbol, plain "N" uses the culture's default number of decimals.
                    if (position.Symbol != null)
                        row[9] = position.NewPrice.ToString(string.Format("N{0}", position.Symbol.Decimal));
                    else
                        row[9] = position.NewPrice.ToString("N");
                    row[10] = position.FloatPnl.ToString("N2");
                    row[11] = position.ExercisePnl.ToString("N2");
                    row[12] = position.RealizedIncome.ToString("N2");
                    row[13] = position.MarginUsedAmt.ToString("N2");
                    row[14] = position.TDTotalOpenAmt.ToString("N2");
                    row[15] = position.TdTotalOpenQty.ToString("N0");
                    row[16] = position.OpenAvgPrice.ToString("N3");
                    row[17] = position.TdTotalCloseAmt.ToString("N2");
                    row[18] = position.TdTotalCloseQty.ToString("N0");
                    row[19] = position.CloseAvgtPrice.ToString("N3");

                    row.AddToTable();
                }
            }

            return table;
        }

        #endregion
    }
}
