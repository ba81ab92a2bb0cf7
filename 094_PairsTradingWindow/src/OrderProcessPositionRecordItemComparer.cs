/*
 * Builds comparers that order record rows by one chosen column. Create maps a RankType to a
 * generic comparer that takes a value from each row's Position and compares it with the default
 * comparer for that value's type, while keeping the totals row apart from the data rows. A
 * separate shared comparer orders rows by their No text. Both comparers put null rows before
 * non-null rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Cubic.Account;
using PairsTradingWindow.Trade;

namespace PairsTradingWindow
{
    internal abstract class OrderProcessPositionRecordItemComparer : IComparer<OrderProcessPositionRecordItem>
    {
        /// <summary>
        /// Returns null for any RankType not listed in the switch, so callers must check the result
        /// before sorting. The key selectors dereference Position, and for code, name and knock
        /// price they also dereference Position.Symbol.
        /// </summary>
        public static OrderProcessPositionRecordItemComparer Create(RankType ranktype, ListSortDirection sortDirection)
        {
            var comparer = (OrderProcessPositionRecordItemComparer)null;

            switch (ranktype)
            {
                case RankType.StkId:
                    comparer = new RecordItemComparer<string>(x => x.Position.Symbol.Code, Comparer<string>.Default, sortDirection);
                    break;
                case RankType.StkName:
                    comparer = new RecordItemComparer<string>(x => x.Position.Symbol.Name, Comparer<string>.Default, sortDirection);
                    break;
                case RankType.Account:
                    // Comparer<AccountInfo>.Default throws when it compares two values unless
                    // AccountInfo implements IComparable or IComparable<AccountInfo>.
                    comparer = new RecordItemComparer<AccountInfo>(x => x.Position.Account, Comparer<AccountInfo>.Default, sortDirection);
                    break;
                case RankType.BSType:
                    comparer = new RecordItemComparer<char>(x => x.Position.BSType, Comparer<char>.Default, sortDirection);
                    break;
                case RankType.MarketValue:
                    comparer = new RecordItemComparer<double>(x => x.Position.MarketValue, Comparer<double>.Default, sortDirection);
                    break;
                case RankType.CostValue:
                    comparer = new RecordItemComparer<double>(x => x.Position.CostValue, Comparer<double>.Default, sortDirection);
                    break;
                case RankType.CreditCashInterest:
                    comparer = new RecordItemComparer<double>(x => x.Position.CreditCashInterest, Comparer<double>.Default, sortDirection);
                    break;
                case RankType.CreditShareInterest:
                    comparer = new RecordItemComparer<double>(x => x.Position.CreditShareInterest, Comparer<double>.Default, sortDirection);
                    break;
                case RankType.CurrentQty:
                    comparer = new RecordItemComparer<long>(x => x.Position.CurrentQty, Comparer<long>.Default, sortDirection);
                    break;
                case RankType.DiffQty:
                    comparer = new RecordItemComparer<long>(x => x.Position.DiffQty, Comparer<long>.Default, sortDirection);
                    break;
                case RankType.FloatPnl:
                    comparer = new RecordItemComparer<double>(x => x.Position.FloatPnl, Comparer<double>.Default, sortDirection);
                    break;
                case RankType.KnockPrice:
                    comparer = new RecordItemComparer<double>(x => x.Position.Symbol.KnockPrice, Comparer<double>.Default, sortDirection);
                    break;
                case RankType.RealizedIncome:
                    comparer = new RecordItemComparer<double>(x => x.Position.RealizedIncome, Comparer<double>.Default, sortDirection);
                    break;
                case RankType.RealtimeCostPrice:
                    comparer = new RecordItemComparer<double>(x => x.Position.RealtimeCostPrice, Comparer<double>.Default, sortDirection);
                    break;
                case RankType.ShouldQty:
                    comparer = new RecordItemComparer<long>(x => x.Position.ShouldQty, Comparer<long>.Default, sortDirection);
                    break;
                case RankType.TotalCloseFee:
                    comparer = new RecordItemComparer<double>(x => x.Position.TotalCloseFee, Comparer<double>.Default, sortDirection);
                    break;
                case RankType.TotalOpenFee:
                    comparer = new RecordItemComparer<double>(x => x.Position.TotalOpenFee, Comparer<double>.Default, sortDirection);
                    break;
            }

            return comparer;
        }

        /// <summary>
        /// A single shared instance that orders rows by No. It holds no state, so one object serves
        /// every caller.
        /// </summary>
        internal static OrderProcessPositionRecordItemComparer RecordItemCode
        {
            get
            {
                return recordItemCode;
            }
        }

        private static readonly OrderProcessPositionRecordItemComparer recordItemCode = new RecordItemCodeComparer();

        /// <summary>
        /// Private, so only the nested comparers below can derive from this class.
        /// </summary>
        private OrderProcessPositionRecordItemComparer()
        {
        }

        public abstract int Compare(OrderProcessPositionRecordItem x, OrderProcessPositionRecordItem y);


        public class RecordItemComparer<T> : OrderProcessPositionRecordItemComparer
        {
            /// <summary>
            /// The key selector, the comparer for the key type, and the direction. Compare uses the
            /// direction only when a totals row is involved.
            /// </summary>
            private readonly Func<OrderProcessPositionRecordItem, T> GetValue;
            private readonly IComparer<T> Comparer;
            private readonly ListSortDirection SortDirection;

            internal RecordItemComparer(Func<OrderProcessPositionRecordItem, T> getValue, IComparer<T> comparer, ListSortDirection sortDirection)
            {
                GetValue = getValue;
                Comparer = comparer;
                SortDirection = sortDirection;
            }

          

            /// <summary>
            /// Checks in this order: nulls, then totals rows, then the key. For example, with
            /// MarketValue keys of 500 and 300, Comparer&lt;double&gt;.Default returns a positive
            /// number, so the 300 row orders first.
            /// </summary>
            public override int Compare(OrderProcessPositionRecordItem x, OrderProcessPositionRecordItem y)
            {
                // Two nulls are equal, and a null row is less than any non-null row.
                if (x == null && y == null)
                {
                    return 0;
                }

                if (x == null)
                {
                    return -1;
                }
                if (y == null)
                {
                    return 1;
                }

                // For the totals row, the direction factor turns the fixed -1 into +1 on a
                // descending sort, which the collection reverses, so the totals row stays first
                // either way.
                int sortDirect = SortDirection == ListSortDirection.Ascending ? 1 : -1;

                // 合计一直放首个或者最后那一行
                if (x.No == "合计" && y.No != "合计")
                {
                    return -1 * sortDirect;
                }
                if (y.No == "合计" && x.No != "合计")
                {
                    return 1 * sortDirect;
                }
                // Two totals rows compare equal, so their order relative to each other is left to
                // the sort.
                if (y.No == "合计" && x.No == "合计")
                {
                    return 0;
                }

                // Only rows that are not totals reach this line; the collection applies the
                // direction.
                return Comparer.Compare(GetValue(x), GetValue(y));
            }
        }

        /// <summary>
        /// Compares No as text, not as numbers. For example, "10" sorts before "2" because "1"
        /// comes before "2" at the first character.
        /// </summary>
        private class RecordItemCodeComparer : OrderProcessPositionRecordItemComparer
        {
            internal RecordItemCodeComparer()
            {
            }

            public override int Compare(OrderProcessPositionRecordItem x, OrderProcessPositionRecordItem y)
            {
                // The same reference, including two nulls, counts as equal before the null checks
                // run.
                if (Object.ReferenceEquals(x, y))
                {
                    return 0;
                }
                if (x == null)
                {
                    return -1;
                }
                if (y == null)
                {
                    return 1;
                }

                // A totals row is compared by its 合计 text like any other row; it gets no special
                // placement here.
                return Comparer<string>.Default.Compare(x.No, y.No);
            }
        }
    }
}
