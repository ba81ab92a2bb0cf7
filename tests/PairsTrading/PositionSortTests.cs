/*
 * Sorts the pairs-trading position rows by current quantity, descending, and checks that the total
 * row "合计" stays at the top above the numbered rows.
 */
using System.ComponentModel;
using PairsTradingWindow;
using PairsTradingWindow.Trade;
using QuadeRia.Common.Collections.ObjectModel;
using Xunit;

namespace Cubic.Tests.PairsTrading
{
    public class PositionSortTests
    {
        /// <summary>
        /// Exists only to seed CurrentQty through a constructor for each row.
        /// </summary>
        private class Record : OrderProcessPositionRecord
        {
            public Record(long qty) { CurrentQty = qty; }
        }

        [Fact]
        public void DescendingSortKeepsTheTotalFirst()
        {
            // Quantities 6, 1, 3 and 2 sort descending to 6, 3, 2, 1, which is rows 合计, 2, 3, 1.
            var list = new ManualSortedObservableCollection<OrderProcessPositionRecordItem>(new[]
            {
                new OrderProcessPositionRecordItem { No = "合计", Position = new Record(6) },
                new OrderProcessPositionRecordItem { No = "1", Position = new Record(1) },
                new OrderProcessPositionRecordItem { No = "2", Position = new Record(3) },
                new OrderProcessPositionRecordItem { No = "3", Position = new Record(2) },
            });
            // The direction is passed both to the comparer and to Sort itself.
            list.Sort(OrderProcessPositionRecordItemComparer.Create(RankType.CurrentQty, ListSortDirection.Descending), ListSortDirection.Descending);
            Assert.Equal(new[] { "合计", "2", "3", "1" }, System.Linq.Enumerable.Select(list, x => x.No));
        }
    }
}
