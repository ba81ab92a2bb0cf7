/*
 * Holds the credit account's position lines. Each CPositionRecord from the account is wrapped in a
 * CRecord and kept in a collection that is also handed to the summary built in the constructor.
 * Every access to that collection in this class takes a lock on it, so refreshing, adding,
 * removing and exporting do not interleave here. GetExportTable turns the current lines into a
 * Table with the fixed column set.
 */
using System.Linq;
using Cubic.Account.Position;
using Cubic.AssetReportWindow.Core;
using Cubic.AssetReportWindow.Current.Position;

namespace Cubic.AssetReportWindow.Current.Accounts.Credit
{
    public sealed class CPosition : PositionBase<CPositionRecord, CPositionSummary, CRecord>
    {
        public override void Refresh()
        {
            lock (this.records)
            {
                foreach (var record in this.records)
                    record.Refresh();
                this.summary.Refresh();
            }
        }

        internal CPosition() : base("C")
        {
            this.summary = new CPositionSummary(this.records);
        }

        internal CRecord AddRecord(CPositionRecord record)
        {
            if (record == null) return null;
            CRecord item = null;
            lock (this.records)
                if (!this.records.Any(x => x.Record == record))
                {
                    item = new CRecord(record);
                    this.records.Insert(0, item);
                }
            return item;
        }

        // Used for Export Excel.
        private readonly static Column[] columns = new Column[]
            {
                new Column("序号"), 
                new Column("证券ID"),
                new Column("证券名称"),
                new Column("方向"),
                new Column("实时持仓数"),
                new Column("可用数"),
                new Column("实时市值"),
                new Column("折扣后市值"),
                new Column("成本均价"),
                new Column("最新价"),
                new Column("浮动盈亏"),
                new Column("已实现盈亏"),
                new Column("融券在途数"),
                new Column("总买金额\t"),
                new Column("总买量"),
                new Column("买入均价"),
                new Column("总卖金额"),
                new Column("总卖量"),
                new Column("卖出均价")
            };

        public override Table GetExportTable()
        {
            var table = new Table(columns);
            lock (this.records)
            {
                // Row numbers in the first column start at 1 and follow the collection order.
                int i = 1;
                foreach (var record in this.records)
                {
                    var row = table.CreateRow();
                    // Cells are set by position, so each index must match the order of the columns
                    // array.
                    row[0] = i++;
                    row[1] = record.Record.StkID;
                    row[2] = record.Record.StkName;
                    row[3] = record.Record.BSType.ToString();
                    row[4] = record.RealTimePositionQty.ToString("N0");
                    row[5] = record.UsableQty.ToString("N0");
                    row[6] = record.MarketValue.ToString("N2");
                    row[7] = record.CreditAssureRateStkValue.ToString("N2");
                    row[8] = record.RealtimeCostPrice.ToString("N3");
                    // The last price uses the symbol's own decimal count: Decimal 3 gives format
                    // N3, so 12.5 prints as 12.500. Without a symbol, plain N uses the culture's
                    // default number of decimals.
                    if (record.Symbol != null)
                        row[9] = record.NewPrice.ToString(string.Format("N{0}", record.Symbol.Decimal));
                    else
                        row[9] = record.NewPrice.ToString("N");
                    row[10] = record.FloatPnl.ToString("N2");
                    row[11] = record.RealizedIncome.ToString("N2");
                    row[12] = record.TdOpeningQty.ToString("N0");
                    row[13] = record.TdTotalOpenAmt.ToString("N2");
                    row[14] = record.TdTotalOpenQty.ToString("N0");
                    row[15] = record.OpenAvgPrice.ToString("N3");
                    row[16] = record.TdTotalCloseAmt.ToString("N2");
                    row[17] = record.TdTotalCloseQty.ToString("N0");
                    row[18] = record.CloseAvgtPrice.ToString("N3");
                    // Each row must be appended explicitly; a created row that is never added does
                    // not appear in the table.
                    row.AddToTable();
                }
            }
            return table;
        }

        internal void RemoveRecord(CPositionRecord recordItem)
        {
            // Removes the item whose wrapped record equals the given one, compared with ==.
            if (this.records != null)
                lock (this.records)
                    this.records.Remove(this.records.FirstOrDefault(x => x.Record == recordItem));
        }
    }
}
