using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace QuadeRia.Common.Collections.ObjectModel
{
    /// <summary>
    /// An ObservableCollection that keeps its items in order: an item added or inserted goes to
    /// its place by comparer (null: the items' own order) in direction, after the equal ones.
    /// </summary>
    public class AutoSortedObservableCollection<T> : ObservableCollection<T>
    {
        private readonly IComparer<T> comparer;
        private readonly ListSortDirection direction;

        public AutoSortedObservableCollection(ListSortDirection direction, IComparer<T> comparer)
        {
            this.direction = direction;
            this.comparer = comparer ?? Comparer<T>.Default;
        }

        protected override void InsertItem(int index, T item)
        {
            int place = Count;
            while (place > 0 && Compare(this[place - 1], item) > 0)
                place--;
            base.InsertItem(place, item);
        }

        protected override void SetItem(int index, T item)
        {
            RemoveItem(index);
            InsertItem(index, item);
        }

        private int Compare(T x, T y)
        {
            int result = comparer.Compare(x, y);
            return direction == ListSortDirection.Ascending ? result : -result;
        }
    }
}
