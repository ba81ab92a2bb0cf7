/*
 * Replaces a DataGrid's built-in column sorting with a ranking request. Once attached, it handles
 * the grid's Sorting event. For a column whose SortMemberPath parses as a RankType, it builds a
 * RankArgs with that rank and a toggled direction, sets the column's arrow to match and runs the
 * bound Command if the command allows it. All other columns fall through to the grid's normal
 * sort.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Cubic.Quotation;
using QuadeRia.Common.Commands;
using QuadeRia.Common;

namespace Cubic.QuotationComponents
{
    public class SortingBehavior : Behavior<DataGrid>
    {
        /// <summary>
        /// This is the direction used for a column that has no current sort direction, and it is
        /// Descending unless set.
        /// </summary>
        public static readonly DependencyProperty DefaultSortDirectionProperty =
            DependencyProperty.Register(
            "DefaultSortDirection",
            typeof(ListSortDirection),
            typeof(SortingBehavior),
            new UIPropertyMetadata(ListSortDirection.Descending));

        /// <summary>
        /// Receives the rank request; with nothing bound, clicking a mapped column only changes its
        /// arrow.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(
            "Command",
            typeof(DelegateCommand<RankArgs>),
            typeof(SortingBehavior),
            new UIPropertyMetadata());

        public ListSortDirection DefaultSortDirection
        {
            get
            {
                return (ListSortDirection)GetValue(DefaultSortDirectionProperty);
            }
            set
            {
                SetValue(DefaultSortDirectionProperty, value);
            }
        }

        public DelegateCommand<RankArgs> Command
        {
            get
            {
                return (DelegateCommand<RankArgs>)GetValue(CommandProperty);
            }
            set
            {
                SetValue(CommandProperty, value);
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            // The handler is added on attach and removed on detach, so the grid keeps no handler
            // after the behavior is removed.
            AssociatedObject.Sorting += new DataGridSortingEventHandler(AssociatedObject_Sorting);
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            AssociatedObject.Sorting -= new DataGridSortingEventHandler(AssociatedObject_Sorting);
        }

        void AssociatedObject_Sorting(object sender, DataGridSortingEventArgs e)
        {
            RankArgs args = new RankArgs();
            RankType rankType;

            // A column with no SortMemberPath, or one that does not parse as a RankType, returns
            // before Handled is set, so the DataGrid sorts it itself.
            if (
                string.IsNullOrEmpty(e.Column.SortMemberPath) == false &&   
                Enum.TryParse(e.Column.SortMemberPath,out rankType) == true)
            {
                args.RankType = rankType;
            }
            else
            {
                return;
            }

            // With a descending default, a column's current direction is flipped, so each click
            // toggles and the first click gives descending. With an ascending default, a set
            // direction is flipped too, and the first click gives ascending.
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

            // The arrow is set here because a handled event stops the DataGrid from updating it,
            // and the next click reads it back to toggle.
            e.Column.SortDirection = args.SortDirection;

            if (this.Command != null)
            {
                // CanExecute gets the same args, so the command can refuse a particular rank or
                // direction.
                if (this.Command.CanExecute(args) == true)
                {
                    this.Command.Execute(args);
                }
            }

            // Marking the event handled keeps the DataGrid from reordering its own items and
            // leaves the order to the command.
            e.Handled = true;
        }

        /// <summary>
        /// Maps Descending to Ascending and any other value to Descending.
        /// </summary>
        private ListSortDirection getOppositeSortDirection(ListSortDirection sortDirection)
        {
            if (sortDirection == ListSortDirection.Descending)
            {
                return ListSortDirection.Ascending;
            }
            else
            {
                 return ListSortDirection.Descending;   
            }
        }
    }
}
