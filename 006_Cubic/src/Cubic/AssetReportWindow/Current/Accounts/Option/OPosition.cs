/*
 * Holds the list of ORecord wrappers over OPositionRecord objects for the view labelled "O", and
 * exports it as a table. AddRecord and RemoveRecord gate the shared list on the record's
 * RealTimePositionQty: a record enters only while that quantity is positive and leaves only once
 * it is exactly zero. Every operation locks the list. Refresh updates each wrapper before the
 * OPositionSummary, which the constructor built over that list.
 */
using Cubic.Account.Position;
using Cubic.AssetReportWindow.Core;
using Cubic.Business;
using System.Linq;
using Cubic.AssetReportWindow.Current.Asset;
using Cubic.AssetReportWindow.Current.Position;
using QuadeRia.Common.Collections.ObjectModel;
using System.Collections.Generic;

namespace Cubic.AssetReportWindow.Current.Accounts.Option
{
    public sealed class OPosition            :   PositionBase<OPositionRecord, OPositionSummary, ORecord>
    {
        public override void Refresh()
        {
            lock (records)
            {
                foreach (var item in records)
                {
                    item.Refresh();
                }
                // This runs after every wrapper refresh, inside the same lock, so the summary
                // works over a set of wrappers that no add or remove can change meanwhile.
                summary.Refresh();
            }
        }

        internal OPosition(            )           :   base("O")
        {
            this.summary    =   new OPositionSummary(this.records);
        }


        #region 内部操作方法

        /// <summary>
        /// Returns null for a null record, for a record whose wrapper already exists, or for a
        /// quantity of zero or below. A record with RealTimePositionQty 0 is skipped, and a later
        /// call can add it once its quantity is positive.
        /// </summary>
        internal ORecord AddRecord(            OPositionRecord record          )
        {
            if (record == null) return null;

            ORecord result = null;

            lock (this.records)
            {
                if (!this.records.Any(x => x.Record == record) && record.RealTimePositionQty > 0)
                {
                    result = new ORecord(record);

                    // Inserting at the front keeps the newest wrapper first in export order.
                    this.records.Insert(0, result);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns at once for a null record. Otherwise it removes the wrapper only when the record
        /// is wrapped and its RealTimePositionQty is exactly 0; a record still holding 5, or
        /// showing -1, stays in the list.
        /// </summary>
        internal ORecord RemoveRecord(            OPositionRecord record          )
        {
            if (record == null) return null;

            ORecord result = null;

            lock (this.records)
            {
                if (this.records.Any(x => x.Record == record) && record.RealTimePositionQty == 0)
                {
                    if (this.records.Any(x => x.Record == record))
                        this.records.Remove(this.records.FirstOrDefault(x => x.Record == record));
                }
            }

            return result;
        }

        #endregion

        #region IPosition

        /// <summary>
        /// These are the same twenty headers as FOPosition, filled at cells 0 to 19 below.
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

        public override Table GetExportTable()
        {
            var table = new Table(columns);

            lock (this.records)
            {
                var index	=	1;
                foreach (ORecord position in this.records)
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
                    // The cost price and both average prices use four decimals here, where
                    // FOPosition uses three: 0.12346 prints as 0.1235.
                    row[8] = position.RealtimeCostPrice.ToString("N4");
                    // The precision of the latest price follows the symbol's Decimal, with plain
                    // "N" when no symbol was found.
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
                    row[16] = position.OpenAvgPrice.ToString("N4");
                    row[17] = position.TdTotalCloseAmt.ToString("N2");
                    row[18] = position.TdTotalCloseQty.ToString("N0");
                    row[19] = position.CloseAvgtPrice.ToString("N4");

                    row.AddToTable();
                }
            }

            return table;
        }

        #endregion
    }
}
