using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace QuadeRia.Common.Collections.ObjectModel
{
    /// <summary>
    /// An ObservableCollection that is put in order when asked (Sort), by moving its items.
    /// </summary>
    public class ManualSortedObservableCollection<T> : ObservableCollection<T>
    {
        public ManualSortedObservableCollection()
        {
        }

        public ManualSortedObservableCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        /// <summary>
        /// Orders the items by comparer in the given direction (stable: equal items keep their
        /// order).
        /// </summary>
        public void Sort(IComparer<T> comparer, ListSortDirection direction)
        {
            List<T> sorted = (direction == ListSortDirection.Descending ? this.OrderByDescending(x => x, comparer) : this.OrderBy(x => x, comparer)).ToList();
            for (int i = 0; i < sorted.Count; i++)
            {
                int oldIndex = IndexOf(sorted[i], i);
                if (oldIndex != i)
                    Move(oldIndex, i);
            }
        }

        private int IndexOf(T item, int start)
        {
            var equality = EqualityComparer<T>.Default;
            for (int i = start; i < Count; i++)
            {
                if (equality.Equals(this[i], item))
                    return i;
            }
            return -1;
        }
    }
}
