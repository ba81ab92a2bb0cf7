/*
 * Accumulates trade totals in two parallel sets, a main set and an "Other" set, each made of a
 * quantity sum, an amount sum and a per-symbol dictionary. Items are merged with Append, copied
 * with Clone, emptied in place with Reset and summarized for logging with ToLogString. The
 * constructor creates both dictionaries, and these methods only clear them, never replace them.
 */
using System;
using System.Collections.Concurrent;
using System.Text;

namespace Cubic.MarketMonitorWindow
{
    internal class SummaryItem
    {
        /// <summary>
        /// 成交数量，非私募部分
        /// </summary>
        public Int64 TotalKnockQty
        {
            get;
            set;
        }

        /// <summary>
        /// 成交金额，非私募部分
        /// </summary>
        public Double TotalKnockAmt
        {
            get;
            set;
        }

        /// <summary>
        /// 股票明细统计数据集，非私募部分
        /// </summary>
        public ConcurrentDictionary<string, SymbolDetail> Symbols {
            get;
            set;
        }

        /// <summary>
        /// 成交数量，仅私募部分
        /// </summary>
        public Int64 TotalOtherKnockQty { get; set; }

        /// <summary>
        /// 成交金额，仅私募部分
        /// </summary>
        public Double TotalOtherKnockAmt { get; set; }

        /// <summary>
        /// 私募数据统计数据集, 仅私募部分
        /// </summary>
        public ConcurrentDictionary<string, SymbolDetail> OtherSymbols { get; set; }

        public SummaryItem() {
            Symbols = new ConcurrentDictionary<string,SymbolDetail>();
            OtherSymbols = new ConcurrentDictionary<string, SymbolDetail>();
        }

        /// <summary>
        /// 重置统计数据
        /// </summary>
        public void Reset() {
            // The dictionaries are cleared rather than replaced, so any code holding a reference
            // to Symbols or OtherSymbols sees them empty.
            TotalKnockQty = 0;
            TotalKnockAmt = 0;
            Symbols.Clear();
            TotalOtherKnockQty = 0;
            TotalOtherKnockAmt= 0;
            OtherSymbols.Clear();
        }

        /// <summary>
        /// Produces one line with the entry count and both totals for each set, with numbers
        /// formatted by the current culture.
        /// </summary>
        public string ToLogString()
        {
            var sb = new StringBuilder();
            sb.Append("SummaryItem : Count=" + Symbols.Count);
            sb.Append(",TotalKnockQty=" + TotalKnockQty);
            sb.Append(",TotalKnockAmt=" + TotalKnockAmt);
            sb.Append(",OtherCount=" + OtherSymbols.Count);
            sb.Append(",TotalOtherKnockQty=" + TotalOtherKnockQty);
            sb.Append(",TotalOtherKnockAmt=" + TotalOtherKnockAmt);
            return sb.ToString();
        }

        /// <summary>
        /// 统计数据汇总
        /// </summary>
        public void Append( SummaryItem item ) {
            // A null item leaves this one unchanged.
            if (item == null)
                return;

            foreach (var pair in item.Symbols) {
                // TryAdd keeps the existing entry when a symbol key is already present, but the
                // totals below are still added. Merging two items that share a symbol therefore
                // keeps this item's detail for that symbol while summing both quantities.
                Symbols.TryAdd( pair.Key, pair.Value );
            }
            TotalKnockQty += item.TotalKnockQty;
            TotalKnockAmt += item.TotalKnockAmt;

            foreach (var pair in item.OtherSymbols)
            {
                OtherSymbols.TryAdd(pair.Key, pair.Value);
            }
            TotalOtherKnockQty += item.TotalOtherKnockQty;
            TotalOtherKnockAmt += item.TotalOtherKnockAmt;
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public object Clone() {
            // The copy gets its own dictionaries, so adding or removing keys in the clone leaves
            // the original unchanged. The result is returned as object and must be cast back to
            // SummaryItem.
            SummaryItem item = new SummaryItem();

            foreach (var pair in Symbols) {
                item.Symbols.TryAdd( pair.Key, pair.Value );
            }
            item.TotalKnockQty = TotalKnockQty;
            item.TotalKnockAmt = TotalKnockAmt;

            foreach (var pair in OtherSymbols)
            {
                item.OtherSymbols.TryAdd(pair.Key, pair.Value);
            }
            item.TotalOtherKnockQty = TotalOtherKnockQty;
            item.TotalOtherKnockAmt = TotalOtherKnockAmt;

            return item;
        }
    }
}
