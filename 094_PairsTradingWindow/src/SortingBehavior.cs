/*
 * Attaches to a DataGrid and replaces its built-in column sorting with a bound command. On a
 * header click it turns the column's SortMemberPath into a RankType and works out the new
 * direction. It then passes both, with the grid's row collection, to the command. Once a column is
 * recognised, the grid's own sort is suppressed.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using QuadeRia.Common.Collections.ObjectModel;
using QuadeRia.Common.Commands;
using PairsTradingWindow.Trade;

namespace PairsTradingWindow
{
    public class SortingBehavior : Behavior<DataGrid>
    {
        /// <summary>
        /// The direction used for a column that has no sort yet; it is Descending unless set
        /// otherwise.
        /// </summary>
        public static readonly DependencyProperty DefaultSortDirectionProperty =
            DependencyProperty.Register("DefaultSortDirection", typeof(ListSortDirection), typeof(SortingBehavior), new UIPropertyMetadata(ListSortDirection.Descending));

        /// <summary>
        /// If the command is unset or CanExecute is false, a click still updates the header arrow
        /// but reorders nothing.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(DelegateCommand<RankArgs>), typeof(SortingBehavior), new UIPropertyMetadata());

        protected override void OnAttached()
        {
            base.OnAttached();
            // Subscribed here and removed in OnDetaching, so the handler runs only while the
            // behavior is attached.
            this.AssociatedObject.Sorting += AssociatedObject_Sorting;
        }
        protected override void OnDetaching()
        {
            base.OnDetaching();
            this.AssociatedObject.Sorting -= AssociatedObject_Sorting;
        }

        private void AssociatedObject_Sorting(object sender, DataGridSortingEventArgs e)
        {
            var args = new RankArgs();
            RankType rankType;
            // The member path must match a RankType name with exact case, and Enum.TryParse also
            // accepts numeric strings. If it does not parse, the method returns without setting
            // Handled, so the DataGrid's own sort runs for that column.
            if (!string.IsNullOrEmpty(e.Column.SortMemberPath) &&
                Enum.TryParse<RankType>(e.Column.SortMemberPath, out rankType))
            {
                args.RankType = rankType;
            }
            else
            {
                return;
            }

            // With a Descending default, a column that has no sort yet starts descending and after
            // that flips on each click. With an Ascending default, a column that has no sort yet
            // starts ascending and after that flips the same way.
            if (this.DefaultSortDirection == ListSortDirection.Descending)
            {
                if (e.Column.SortDirection != null)
                {
                    args.SortDirection = this.getOppositeSortDirection(e.Column.SortDirection.Value);
                }
                else
                {
                    args.SortDirection = this.DefaultSortDirection;
                }
            }
            else
            {
                if (e.Column.SortDirection != null)
                {
                    args.SortDirection = this.getOppositeSortDirection(e.Column.SortDirection.Value);
                }
                else
                {
                    args.SortDirection = this.DefaultSortDirection;
                }
            }

            // ItemsSource must be a ManualSortedObservableCollection of record items, or this cast
            // throws.
            args.SortableObservableCollection = (ManualSortedObservableCollection<OrderProcessPositionRecordItem>)(sender as DataGrid).ItemsSource;

            // Sets the header arrow, and the next click reads this value to flip the direction.
            e.Column.SortDirection = new ListSortDirection?(args.SortDirection);
            if (this.Command != null && this.Command.CanExecute(args))
            {
                this.Command.Execute(args);
            }
            // Marking the event handled stops the DataGrid from also sorting its own view.
            e.Handled = true;
        }

        /// <summary>
        /// Returns Descending for Ascending and Ascending for any other value.
        /// </summary>
        private ListSortDirection getOppositeSortDirection(ListSortDirection sortDirection)
        {
            if (sortDirection == ListSortDirection.Ascending)
            {
                return ListSortDirection.Descending;
            }
            return ListSortDirection.Ascending;
        }

        public ListSortDirection DefaultSortDirection
        {
            get
            {
                return (ListSortDirection)this.GetValue(DefaultSortDirectionProperty);
            }
            set
            {
                this.SetValue(DefaultSortDirectionProperty, value);
            }
        }
        public DelegateCommand<RankArgs> Command
        {
            get
            {
                return (DelegateCommand<RankArgs>)this.GetValue(CommandProperty);
            }
            set
            {
                this.SetValue(CommandProperty, value);
            }
        }


    }

    /// <summary>
    /// Carries the column key, the direction and the target collection from the behavior to the
    /// sort command.
    /// </summary>
    public class RankArgs
    {
        public RankType RankType
        {
            get;
            set;
        }
        public ListSortDirection SortDirection
        {
            get;
            set;
        }

        public ManualSortedObservableCollection<OrderProcessPositionRecordItem> SortableObservableCollection
        {
            get;
            set;
        }
    }
}
