/*
 * Wraps a position for display as two numbered lists of record rows, one per group, each headed by
 * a totals row. The constructor wraps the current group records as row items, puts a totals row at
 * index 0, and subscribes to each source collection and to the position's summary event. Later
 * additions and removals in a source collection are copied into the matching row collection, and
 * the rows are renumbered. Each summary event copies the group totals into the totals rows, and
 * Dispose removes all of these subscriptions.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using QuadeRia.Common.Collections.ObjectModel;
using PairsTradingWindow.Trade;

namespace PairsTradingWindow
{
    public class OrderProcessPositionProxy : NotifyObject, IDisposable
    {
        /// <summary>
        /// Read by Summary for the group totals, and kept so Dispose can unsubscribe from it.
        /// </summary>
        private OrderProcessPosition _position;

        /// <summary>
        /// Group-1 rows: the totals row plus one item per source record, matched to its record by
        /// reference through Position.
        /// </summary>
        private readonly ManualSortedObservableCollection<OrderProcessPositionRecordItem> _group1Records = new ManualSortedObservableCollection<OrderProcessPositionRecordItem>();
        /// <summary>
        /// Totals row for group 1. The comparer recognises it by the No value 合计, and Summary
        /// overwrites the value fields of its proxy record.
        /// </summary>
        private OrderProcessPositionRecordItem _summaryG1 = new OrderProcessPositionRecordItem { No = "合计", Position = new OrderProcessPositionRecordProxy { IsSummaryRow = true } };

        private readonly ManualSortedObservableCollection<OrderProcessPositionRecordItem> _group2Records = new ManualSortedObservableCollection<OrderProcessPositionRecordItem>();
        private OrderProcessPositionRecordItem _summaryG2 = new OrderProcessPositionRecordItem { No = "合计", Position = new OrderProcessPositionRecordProxy { IsSummaryRow = true } };

        public OrderProcessPositionProxy(OrderProcessPosition position)
        {
            // A null position is rejected here because every later step dereferences it.
            if (position == null)
            {
                throw new ArgumentException("position");
            }

            _position = position;
            // The numbers set here (1, 2, ...) are set again by RefreshG1No at the end and come
            // out the same, because the totals row goes in ahead of them at index 0.
            for (int i = 0; i < position.Group1Record.Count; i++)
            {
                var item = new OrderProcessPositionRecordItem { No = (i + 1).ToString(), Position = position.Group1Record[i] };
                _group1Records.Add(item);
            }
            // Inserting after the loop shifts the data rows to indexes 1..n, which matches the
            // numbering that RefreshG1No gives from index 1.
            _group1Records.Insert(0, SummaryG1);
            ((INotifyCollectionChanged)position.Group1Record).CollectionChanged += Group1RecordOnCollectionChanged;

            for (int i = 0; i < position.Group2Record.Count; i++)
            {
                var item = new OrderProcessPositionRecordItem { No = (i + 1).ToString(), Position = position.Group2Record[i] };
                _group2Records.Add(item);
            }
            _group2Records.Insert(0, SummaryG2);
            ((INotifyCollectionChanged)position.Group2Record).CollectionChanged += Group2RecordOnCollectionChanged;

            // Summary fills the totals rows once now and again on each SummaryChanged event. Both
            // totals rows already exist from the field initializers.
            _position.SummaryChanged += Summary;
            Summary();

            this.RefreshG1No();
            this.RefreshG2No();
        }
        public ManualSortedObservableCollection<OrderProcessPositionRecordItem> Group1Record
        {
            get { return _group1Records; }
        }

        /// <summary>
        /// Summary writes to whichever item this property holds, not to the row stored in
        /// Group1Record.
        /// </summary>
        public OrderProcessPositionRecordItem SummaryG1
        {
            get
            {
                return _summaryG1;
            }
            set
            {
                if (_summaryG1 == value)
                {
                    return;
                }
                _summaryG1 = value;
                OnPropertyChanged("SummaryG1");
            }
        }

        public ManualSortedObservableCollection<OrderProcessPositionRecordItem> Group2Record
        {
            get { return _group2Records; }
        }
        public OrderProcessPositionRecordItem SummaryG2
        {
            get
            {
                return _summaryG2;
            }
            set
            {
                if (_summaryG2 == value)
                {
                    return;
                }
                _summaryG2 = value;
                OnPropertyChanged("SummaryG2");
            }
        }

        /// <summary>
        /// Numbers the rows by index, starting at 1 so the totals row at index 0 keeps its 合计
        /// label. For example, with a totals row and three records, the rows at indexes 1, 2 and 3
        /// get 1, 2 and 3.
        /// </summary>
        private void RefreshG1No()
        {
            for (int i = 1; i < _group1Records.Count; i++)
            {
                _group1Records[i].No = i.ToString();
            }
        }
        private void RefreshG2No()
        {
            for (int i = 1; i < _group2Records.Count; i++)
            {
                _group2Records[i].No = i.ToString();
            }
        }

        /// <summary>
        /// New source records are appended as rows with no number, and an item that is not a record
        /// gives a row with a null Position. For each removed record, the first row holding the
        /// same reference is dropped, and a record with no matching row is ignored. A Replace
        /// carries both lists and is handled as an add, then a remove. A Reset carries neither
        /// list, so only the renumbering runs.
        /// </summary>
        private void Group1RecordOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            if (notifyCollectionChangedEventArgs.NewItems != null)
            {
                foreach (object item in notifyCollectionChangedEventArgs.NewItems)
                {
                    this.Group1Record.Add(new OrderProcessPositionRecordItem
                    {
                        Position = item as OrderProcessPositionRecord
                    });
                }
            }
            if (notifyCollectionChangedEventArgs.OldItems != null)
            {
                foreach (var oldItem in notifyCollectionChangedEventArgs.OldItems)
                {
                    // oldItem is typed object, so == here compares references.
                    var record = this.Group1Record.Where(x => x.Position == oldItem).FirstOrDefault();
                    if (record != null)
                    {
                        this.Group1Record.Remove(record);
                    }
                }
            }
            this.RefreshG1No();
        }
        /// <summary>
        /// Handled the same way as group 1, using Group2Record and RefreshG2No.
        /// </summary>
        private void Group2RecordOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            if (notifyCollectionChangedEventArgs.NewItems != null)
            {
                foreach (object item in notifyCollectionChangedEventArgs.NewItems)
                {
                    this.Group2Record.Add(new OrderProcessPositionRecordItem
                        {
                            Position = item as OrderProcessPositionRecord
                        });
                }
            }
            if (notifyCollectionChangedEventArgs.OldItems != null)
            {
                foreach (var oldItem in notifyCollectionChangedEventArgs.OldItems)
                {
                    var record = this.Group2Record.Where(x => x.Position == oldItem).FirstOrDefault();
                    if (record != null)
                    {
                        this.Group2Record.Remove(record);
                    }
                }
            }
            this.RefreshG2No();
        }
        /// <summary>
        /// Copies six group totals from the position into each totals row. The data rows are not
        /// read or summed here.
        /// </summary>
        protected void Summary()
        {
            SummaryG1.Position.MarketValue = _position.Group1MarketValue;
            SummaryG1.Position.CostValue = _position.Group1CostValue;
            SummaryG1.Position.RealTimePnl = _position.Group1RealTimePnl;
            SummaryG1.Position.RealizedIncome = _position.Group1RealizedIncome;
            SummaryG1.Position.TotalOpenFee =  _position.Group1TotalOpenFee;
            SummaryG1.Position.TotalCloseFee = _position.Group1TotalCloseFee;

            SummaryG2.Position.MarketValue = _position.Group2MarketValue;
            SummaryG2.Position.CostValue = _position.Group2CostValue;
            SummaryG2.Position.RealTimePnl = _position.Group2RealTimePnl;
            SummaryG2.Position.RealizedIncome = _position.Group2RealizedIncome;
            SummaryG2.Position.TotalOpenFee = _position.Group2TotalOpenFee;
            SummaryG2.Position.TotalCloseFee = _position.Group2TotalCloseFee;
        }

        /// <summary>
        /// Removes the three handlers added by the constructor. Removing a handler that is not
        /// attached does nothing, so a second call has no further effect.
        /// </summary>
        public void Dispose()
        {
            if (_position != null)
            {
                _position.SummaryChanged -= this.Summary;
                if (_position.Group1Record != null)
                {
                    ((INotifyCollectionChanged)_position.Group1Record).CollectionChanged -= Group1RecordOnCollectionChanged;
                }
                if (_position.Group2Record != null)
                {
                    ((INotifyCollectionChanged)_position.Group2Record).CollectionChanged -= Group2RecordOnCollectionChanged;
                }
            }
        }
    }

    /// <summary>
    /// A row as shown in a list: its display number No, which is 合计 for the totals row, and the
    /// record it shows. Each setter notifies only when the value actually changes.
    /// </summary>
    public class OrderProcessPositionRecordItem : NotifyObject
    {
        private string _no;
        private OrderProcessPositionRecord _position;
        public string No
        {
            get
            {
                return _no;
            }
            set
            {
                if (_no == value)
                {
                    return;
                }
                _no = value;
                OnPropertyChanged("No");
            }
        }

        public OrderProcessPositionRecord Position
        {
            get
            {
                return _position;
            }
            set
            {
                if (_position == value)
                {
                    return;
                }
                _position = value;
                OnPropertyChanged("Position");
            }
        }
    }
}
