/*
 * Takes one private lock around each insert, remove, set, move and clear, so changes from several
 * threads run one at a time; the base methods still raise the change events.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace QuadeRia.Common
{
    /// <summary>
    /// An ObservableCollection that several threads may change: each change is made under one
    /// lock, so that no two changes interleave.
    /// </summary>
    public class RWObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Private, so no code outside this class can take this lock and hold up a change.
        /// </summary>
        private readonly object sync = new object();

        public RWObservableCollection()
        {
        }

        public RWObservableCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        protected override void InsertItem(int index, T item)
        {
            // CollectionChanged handlers run while this lock is held, since the base method raises
            // the event before returning.
            lock (sync) base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            lock (sync) base.RemoveItem(index);
        }

        protected override void SetItem(int index, T item)
        {
            lock (sync) base.SetItem(index, item);
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            lock (sync) base.MoveItem(oldIndex, newIndex);
        }

        protected override void ClearItems()
        {
            lock (sync) base.ClearItems();
        }
    }
}
