/*
 * Holds a stock account's position rows, each wrapping one source position record, and produces
 * the export table for them. Adding, removing, refreshing and exporting all lock the same records
 * collection, so these calls can come from different threads. The summary is built over that same
 * collection and is refreshed after the rows.
 */
using System.Linq;
using Cubic.Account.Position;
using Cubic.AssetReportWindow.Core;
using Cubic.AssetReportWindow.Current.Position;

namespace Cubic.AssetReportWindow.Current.Accounts.Stock
{
    public sealed class SPosition : PositionBase<SPositionRecord, SPositionSummary, SRecord>
    {
        public override void Refresh()
        {
            if (records == null)
            {
                return;
            }
            // Rows are refreshed before the summary, so any totals it computes see current row
            // values.
            lock (records)
            {
                foreach (var item in records)
                {
                    item.Refresh();
                }
                summary.Refresh();
            }
        }

        internal SPosition()
            : base("S")
        {
            // The summary gets the same records collection, so rows added or removed later are
            // visible to it.
            summary = new SPositionSummary(this.records);
        }

        internal void AddRecord(SPositionRecord record)
        {
            // A null record or one whose six quantities are all zero is not shown. Because &&
            // binds tighter than ||, the zero checks apply only to a non-null record.
            if (record == null || record.RealTimePositionQty == 0 && record.TdCloseFrozenQty == 0 && record.UsableQty == 0 && record.TdOpenQty == 0 && record.ExceptFrozenQty == 0 && record.NeedSettleQty == 0)
            {
                return;
            }
            lock (records)
            {
                // Rows are matched by reference to the source record, so a record is wrapped only
                // once; new rows are inserted at the front.
                if (!records.Any(x => x.Record == record))
                {
                    records.Insert(0, new SRecord(record));
                }
            }
        }

        public override Table GetExportTable()
        {
            Table table = new Table(columns);
            lock (records)
            {
                // Row numbers start at 1, and cell indexes 0 to 16 follow the order of the
                // seventeen columns below.
                int index = 1;
                foreach (var item in records)
                {
                    Row row = table.CreateRow();
                    row[0] = index++;
                    row[1] = item.Record.StkID;
                    row[2] = item.Record.StkName;
                    row[3] = item.RealTimePositionQty.ToString("N0");
                    row[4] = item.UsableQty.ToString("N0");
                    row[5] = item.MarketValue.ToString("N2");
                    row[6] = item.RealtimeCostPrice.ToString("N3");
                    if (item.Symbol != null)
                    {
                        // The price uses the symbol's decimal count, e.g. Decimal 3 gives format
                        // N3; without a symbol, plain N uses the culture's default decimals.
                        row[7] = item.NewPrice.ToString(string.Format("N{0}", item.Symbol.Decimal));
                    }
                    else
                    {
                        row[7] = item.NewPrice.ToString("N");
                    }
                    row[8] = item.FloatPnl.ToString("N2");
                    row[9] = item.RealizedIncome.ToString("N2");
                    row[10] = item.TdTotalOpenAmt.ToString("N2");
                    row[11] = item.TdTotalOpenQty.ToString("N0");
                    row[12] = item.OpenAvgPrice.ToString("N3");
                    row[13] = item.TdTotalCloseAmt.ToString("N2");
                    row[14] = item.TdTotalCloseQty.ToString("N0");
                    row[15] = item.CloseAvgtPrice.ToString("N3");
                    row[16] = item.NeedSettleQty.ToString("N0");
                    row.AddToTable();
                }
            }
            return table;
        }

        internal void RemoveRecord(SPositionRecord recordItem)
        {
            if (records == null)
            {
                return;
            }
            lock (records)
            {
                // Removes the first row that wraps this exact source record.
                records.Remove(records.FirstOrDefault(x => x.Record == recordItem));
            }
        }

        private static readonly Column[] columns = new Column[]
        {
            new Column("序号"),
            new Column("证券ID"),
            new Column("证券名称"),
            new Column("实时持仓数"),
            new Column("可用数"),
            new Column("实时市值"),
            new Column("成本均价"),
            new Column("最新价"),
            new Column("浮动盈亏"),
            new Column("已实现盈亏"),
            new Column("总买金额\t"),
            new Column("总买量"),
            new Column("买入均价"),
            new Column("总卖金额"),
            new Column("总卖量"),
            new Column("卖出均价"),
            new Column("在途数")
        };
    }
}
