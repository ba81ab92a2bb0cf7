/*
 * Shows the position details of a PairOrderProcess through an OrderProcessPositionProxy built from
 * the process's Position, and lets the user re-sort the record rows. RankCommand stores the
 * requested rank type and sort direction in dependency properties, then sorts the collection it
 * was given through CustomSort. CustomSort also renumbers the rows, so the first row carries a
 * fixed label and the rest count up from 1.
 */
using QuadeRia.Common;
using QuadeRia.Common.Collections.ObjectModel;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using Cubic.Wizard;
using PairsTradingWindow.Trade;
using System;
using System.Linq;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using PairsTradingWindow.Control;

namespace PairsTradingWindow
{
    /// <summary>
    /// OrderPositionDetailWindow.xaml 的交互逻辑
    /// </summary>
    public class OrderPositionDetailWindow : WindowBase
    {
        /// <summary>
        /// Sorting state starts as StkName, descending; both properties bind two-way by default and
        /// report changes through DefaultPropertyChangedCallback.
        /// </summary>
        public static readonly DependencyProperty CurrentRankTypeProperty = DependencyProperty.Register(
            "CurrentRankType", typeof(RankType), typeof(OrderPositionDetailWindow),
            new FrameworkPropertyMetadata(RankType.StkName, 
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));
        public static readonly DependencyProperty CurrentSortDirectionProperty = DependencyProperty.Register(
            "CurrentSortDirection", typeof(ListSortDirection), typeof(OrderPositionDetailWindow), new FrameworkPropertyMetadata(ListSortDirection.Descending,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));
        private OrderProcessPositionProxy position;

        public OrderProcessPositionProxy Position
        {
            get { return position; }
            set
            {
                if (position == value)
                {
                    return;
                }
                position = value;
                OnPropertyChanged("Position");
            }
        }

        public PairOrderProcess Process { get; private set; }
        /// <summary>
        /// The process must not be null, since its Position is read to build the proxy after the
        /// XAML loads.
        /// </summary>
        public OrderPositionDetailWindow(PairOrderProcess process)
        {
            Process = process;
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("OrderPositionDetailWindow.xaml",UriKind.Relative));
            Position = new OrderProcessPositionProxy(process.Position);
        }

        public RankType CurrentRankType
        {
            get { return (RankType)GetValue(CurrentRankTypeProperty); }
            set { SetValue(CurrentRankTypeProperty, value); }
        }

        public ListSortDirection CurrentSortDirection
        {
            get { return (ListSortDirection)GetValue(CurrentSortDirectionProperty); }
            set { SetValue(CurrentSortDirectionProperty, value); }
        }

        /// <summary>
        /// Each read returns a new command. The stored rank state is updated before sorting, and
        /// the sort works on the collection carried in the arguments rather than on Position.
        /// </summary>
        public ICommand RankCommand
        {
            get
            {
                return new DelegateCommand<RankArgs>(s =>
                {
                    CurrentRankType = s.RankType;
                    CurrentSortDirection = s.SortDirection;
                    CustomSort(s.SortableObservableCollection, CurrentRankType, CurrentSortDirection);
                
                });
            }
        }

        /// <summary>
        /// A null or empty collection is left untouched. Otherwise the rows are sorted with the
        /// comparer created for the given type and direction, and the direction is also passed to
        /// Sort.
        /// </summary>
        public void CustomSort(ManualSortedObservableCollection<OrderProcessPositionRecordItem> sortableObservableCollection, RankType type, ListSortDirection direction)
        {
            ManualSortedObservableCollection<OrderProcessPositionRecordItem> observableCollection = sortableObservableCollection; 
            if (observableCollection == null || observableCollection.Count <= 0)
            {
                return;
            }
            observableCollection.Sort(OrderProcessPositionRecordItemComparer.Create(type, direction), direction);

            if (observableCollection.Count <= 0)
            {
                return;
            }
            // Row 0 gets the fixed label and each later row gets its index as text, so four rows
            // become the label, "1", "2", "3".
            observableCollection[0].No = "合计";
            for (int i = 1; i < observableCollection.Count; i++)
            {
                observableCollection[i].No = i.ToString();
            }
        }
    }
}
