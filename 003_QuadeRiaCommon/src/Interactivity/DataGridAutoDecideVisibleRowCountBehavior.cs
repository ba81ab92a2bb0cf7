/*
 * Makes a DataGrid show only as many items as fit in its visible height, with its vertical
 * scrollbar disabled. The grid is bound to an internal ObservableCollection, while the real data
 * arrives through the behavior's own ItemsSource, is copied into _itemsSource, and only its
 * leading items that fit are mirrored into the internal collection. Row height comes from the
 * first loaded row, and available height from the ItemsPresenter inside the grid's ScrollViewer.
 * Whenever either changes, AvailableRowCount is recomputed and the shown list grows or shrinks by
 * the difference. Changes in an observable source are applied step by step, and VisibleRowCount
 * reports how many rows are shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

using QuadeRia.Common.Helpers;

namespace QuadeRia.Common.Interactivity
{
    public class DataGridAutoDecideVisibleRowCountBehavior : Behavior<DataGrid>
    {
        /// <summary>
        /// The collection the DataGrid actually displays; it holds a leading run of _itemsSource.
        /// </summary>
        ObservableCollection<object> _internalItemsSource = new ObservableCollection<object>();
        /// <summary>
        /// Full copy of the bound items, in source order.
        /// </summary>
        List<object> _itemsSource = new List<object>();
        /// <summary>
        /// Used until the first row reports a real height.
        /// </summary>
        double _rowHeight = 20;
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += new RoutedEventHandler(AssociatedObject_Loaded);
            
            // Because the grid's ItemsSource is replaced here, data must be supplied through the
            // behavior's ItemsSource property, not the grid's.
            AssociatedObject.ItemsSource = _internalItemsSource;
            // Rows past AvailableRowCount are never added, so there is nothing to scroll to.
            AssociatedObject.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            
            AssociatedObject.LoadingRow += new EventHandler<DataGridRowEventArgs>(AssociatedObject_LoadingRow);
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.Loaded -= new RoutedEventHandler(AssociatedObject_Loaded);
        }

        void AssociatedObject_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Only the first row loaded is measured; the handler then unsubscribes itself, so
            // every row is taken to have that height.
            e.Row.SizeChanged += new SizeChangedEventHandler(Row_SizeChanged);
            AssociatedObject.LoadingRow -= new EventHandler<DataGridRowEventArgs>(AssociatedObject_LoadingRow);
        }

        void Row_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var size = e.NewSize;
            // A zero height is skipped so calculateAvailableRowCount never divides by zero.
            if (size.Height > 0)
            {
                _rowHeight = e.NewSize.Height;
                calculateAvailableRowCount();
            }
        }

        /// <summary>
        /// Rebuilds the shown list from scratch: with 10 items and AvailableRowCount 4, the first 4
        /// are shown and VisibleRowCount becomes 4. Before the first layout AvailableRowCount is 0,
        /// so nothing is shown yet.
        /// </summary>
        protected void populateData()
        {
           _internalItemsSource.Clear();
           int index = 0;
           if (_itemsSource != null)
           {
               foreach (var o in _itemsSource)
               {
                   if (index >= AvailableRowCount) break;
                   _internalItemsSource.Add(o);
                   index++;
               }
           }
           VisibleRowCount = _internalItemsSource.Count;
        }

        /// <summary>
        /// num is the number of rows to add (positive) or remove (negative). Showing 3, num 2
        /// appends items 3 and 4; Take stops early when the source runs out.
        /// </summary>
        protected void adjustData(int num)
        {
            if (num == 0) return;
            if (num > 0)
            {
                var source = _itemsSource.Skip(_internalItemsSource.Count).Take(num);
                foreach (var o in source)
                {
                    _internalItemsSource.Add(o);
                }
            }
            else
            {
                // Rows are removed from the end; the Count check stops at an empty list when num
                // exceeds the rows shown.
                for (int i = 0; i < -num; i++)
                {
                    if (_internalItemsSource.Count > 0)
                    {
                        _internalItemsSource.RemoveAt(_internalItemsSource.Count - 1);
                    }
                }
            }
            VisibleRowCount = _internalItemsSource.Count;
        }

        void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            var scrollViewers = ViewHelper.EnumWPFChildObject<ScrollViewer>(AssociatedObject, true, true);
            var scrollViewer = scrollViewers.FirstOrDefault();
            if (scrollViewer != null)
            {
                // Removing before adding keeps a repeated Loaded event from attaching the handler
                // twice.
                scrollViewer.SizeChanged -= new SizeChangedEventHandler(scrollViewer_SizeChanged);
                scrollViewer.SizeChanged += new SizeChangedEventHandler(scrollViewer_SizeChanged);
                calculateAvailableRowCount();
            }
        }

        void scrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            calculateAvailableRowCount();
        }

        void calculateAvailableRowCount()
        {
            var scrollViewers = ViewHelper.EnumWPFChildObject<ScrollViewer>(AssociatedObject, true, true);
            var scrollViewer = scrollViewers.FirstOrDefault();
            if (scrollViewer == null) return;
            // The ItemsPresenter's height is the space rows can occupy below the headers; without
            // it, nothing is recalculated.
            var itemsPresenter = scrollViewer.Content as ItemsPresenter;
            if (itemsPresenter == null) return;
            int count = _internalItemsSource.Count;
            var itemsPresenterRenderSize = itemsPresenter.ActualHeight;
            // Integer truncation drops partial rows: 130 / 20 = 6.5 gives 6.
            AvailableRowCount = (int)(itemsPresenter.ActualHeight / _rowHeight);
            // The difference drives adjustData: showing 8 when 6 now fit passes -2 and removes the
            // last two rows.
            adjustData(AvailableRowCount - count);
        }
        #region 依赖项属性
        /// <summary>
        /// Number of items currently in the internal list shown by the grid.
        /// </summary>
        public static readonly DependencyProperty VisibleRowCountProperty = DependencyProperty.Register(
            "VisibleRowCount", typeof(int), typeof(DataGridAutoDecideVisibleRowCountBehavior), new UIPropertyMetadata(0));
        /// <summary>
        /// Number of whole rows that fit in the current height.
        /// </summary>
        public static readonly DependencyProperty AvailableRowCountProperty = DependencyProperty.Register(
            "AvailableRowCount", typeof(int), typeof(DataGridAutoDecideVisibleRowCountBehavior), new UIPropertyMetadata(0));
        public int VisibleRowCount
        {
            get { return (int)GetValue(VisibleRowCountProperty); }
            set { SetValue(VisibleRowCountProperty, value); }
        }
        public int AvailableRowCount
        {
            get { return (int)GetValue(AvailableRowCountProperty); }
            set { SetValue(AvailableRowCountProperty, value); }
        }
        /// <summary>
        /// Registered with a change callback, so each new collection is copied and the shown rows
        /// rebuilt.
        /// </summary>
        private static readonly DependencyProperty ItemsSourceProperty =
           DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(DataGridAutoDecideVisibleRowCountBehavior),
           new PropertyMetadata(OnItemsSourceChanged));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var provider = d as DataGridAutoDecideVisibleRowCountBehavior;
            // The callback is registered only on this type, so d is always this behavior.
            provider.OnItemsSourceChanged(e);
        }

        private void OnItemsSourceChanged(DependencyPropertyChangedEventArgs e)
        {
            // The old copy is cleared first so a null new value leaves no items shown.
            _itemsSource.Clear();

            if (e.NewValue != null)
            {
                var insc = e.NewValue as IEnumerable;
                foreach (var o in insc)
                {
                    _itemsSource.Add(o);
                    
                }

                if (e.NewValue is INotifyCollectionChanged)
                {
                    var inpc = e.NewValue as INotifyCollectionChanged;
                    // Subscribing lets later adds and removes update the shown rows without a full
                    // rebuild.
                    inpc.CollectionChanged += new NotifyCollectionChangedEventHandler(inc_CollectionChanged);
                }

                if (e.OldValue is INotifyCollectionChanged)
                {
                    var inpc = e.OldValue as INotifyCollectionChanged;
                    inpc.CollectionChanged -= new NotifyCollectionChangedEventHandler(inc_CollectionChanged);
                }
            }
            
            // Rebuilds the shown rows from the new copy, limited to AvailableRowCount.
            populateData();
        }

        void inc_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var collection = sender as IEnumerable;
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // With AvailableRowCount 5 and 5 shown, an item added at index 2 is inserted at
                // shown position 2 and the sixth row is dropped; one added at index 7 only enters
                // _itemsSource.
                for (int i = 0; i < e.NewItems.Count; i++)
                {
                    _itemsSource.Insert(e.NewStartingIndex+i, e.NewItems[i]);
                    // Added items are shown only when their position falls within the
                    // AvailableRowCount rows; the last shown row is dropped if the rows overflow.
                    if (e.NewStartingIndex + i < AvailableRowCount)
                    {
                        _internalItemsSource.Insert(e.NewStartingIndex + i, e.NewItems[i]);
                        if (_internalItemsSource.Count > AvailableRowCount)
                        {
                            _internalItemsSource.RemoveAt(_internalItemsSource.Count - 1);
                        }
                    }
                    
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                // Items are removed by value from both lists; for duplicates, Remove takes the
                // first equal occurrence.
                foreach (var o in e.OldItems)
                {
                    _itemsSource.Remove(o);
                    if (_internalItemsSource.Contains(o))
                    {
                        _internalItemsSource.Remove(o);
                    }
                }
                // Refills freed rows from the items after the shown ones: showing 4 after a
                // removal with 5 available appends the next item.
                adjustData(AvailableRowCount - _internalItemsSource.Count);
            }
            else
            {
                // Other actions, such as Reset, Replace and Move, rebuild from a fresh enumeration
                // of the sender.
                _itemsSource.Clear();
                foreach (var o in collection)
                {
                    _itemsSource.Add(o);
                }
                populateData();
            }
            // Set after each change so the count matches the shown list.
            VisibleRowCount = _internalItemsSource.Count;
        }
        #endregion
    }
}
