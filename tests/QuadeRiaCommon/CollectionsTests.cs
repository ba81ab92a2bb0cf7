/*
 * Tests the two sorted observable collections. One keeps descending order on every add, insert and
 * replace. The other sorts only when Sort is called, keeps equal items in their order, and raises
 * change notifications.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using QuadeRia.Common.Collections.ObjectModel;
using Xunit;

namespace Cubic.Tests.QuadeRiaCommon
{
    public class CollectionsTests
    {
        [Fact]
        public void AutoSortedKeepsOrderOnInsert()
        {
            var list = new AutoSortedObservableCollection<int>(ListSortDirection.Descending, null) { 3, 9, 1 };
            list.Insert(0, 5);
            // Trace: 3, 9, 1 are held as 9, 3, 1; inserting 5 gives 9, 5, 3, 1; replacing the 9 at
            // index 0 with 0 gives 5, 3, 1, 0.
            list[0] = 0;
            Assert.Equal(new[] { 5, 3, 1, 0 }, list);
        }

        [Fact]
        public void ManualSortedOrdersStablyWhenAsked()
        {
            var list = new ManualSortedObservableCollection<string>(new[] { "bb", "a", "cc", "d" });
            var moves = 0;
            list.CollectionChanged += (s, e) => moves++;
            // Items of equal length keep their original order: "a" before "d", and "bb" before
            // "cc".
            list.Sort(Comparer<string>.Create((x, y) => x.Length - y.Length), ListSortDirection.Ascending);
            Assert.Equal(new[] { "a", "d", "bb", "cc" }, list);
            Assert.True(moves > 0);
        }
    }
}
