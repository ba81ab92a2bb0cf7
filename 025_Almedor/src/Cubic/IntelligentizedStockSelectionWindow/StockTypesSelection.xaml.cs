/*
 * Presents a fixed subset of the repository's stock types as checkable view models and keeps them
 * in step with the bindable SelectedStockTypes collection. Checking or unchecking an item rebuilds
 * SelectedStockTypes from the checked items. A change to SelectedStockTypes from outside is pushed
 * back onto the checkboxes. The shared _selfUpdating flag stops each direction from re-triggering
 * the other. Each view model asks the window before unchecking, so once any type is checked, at
 * least one stays checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Linq.Expressions;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;
using Cubic.IntelligentizedStockSelectionWindow.Repositories;
using Cubic.IntelligentizedStockSelectionWindow.Models;
using System.Collections.ObjectModel;
using System.ComponentModel;
using QuadeRia.Common;

namespace Cubic.IntelligentizedStockSelectionWindow
{
    /// <summary>
    /// StockTypesSelection.xaml 的交互逻辑
    /// </summary>
    public class StockTypesSelection : WindowBase
    {
        #region Fields

        /// <summary>
        /// Registered to bind two-way by default and to be journaled; the list is filled once, in
        /// the constructor.
        /// </summary>
        public static readonly DependencyProperty AllStockTypesProperty = DependencyProperty.Register("AllStockTypes",
            typeof(List<StockTypeViewModel>), typeof(StockTypesSelection),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Replaced with a new collection on every check change rather than edited in place.
        /// </summary>
        public static readonly DependencyProperty SelectedStockTypesProperty = DependencyProperty.Register("SelectedStockTypes",
            typeof(ObservableCollection<StockType>), typeof(StockTypesSelection),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));


        #endregion

        #region Events

        public event PropertyChangedHandler AllStockTypesChanged;

        public event PropertyChangedHandler SelectedStockTypesChanged;

        #endregion
        
        #region Properties

        public List<StockTypeViewModel> AllStockTypes
        {
            get { return (List<StockTypeViewModel>)GetValue(AllStockTypesProperty); }
            set { SetValue(AllStockTypesProperty, value); }
        }

        public ObservableCollection<StockType> SelectedStockTypes
        {
            get { return (ObservableCollection<StockType>)GetValue(SelectedStockTypesProperty); }
            set { SetValue(SelectedStockTypesProperty, value); }
        }

        #endregion
        #region Constructors

        public StockTypesSelection()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("StockTypesSelection.xaml", UriKind.Relative));
            _repository = RepositoryFactory.GetRepository();
            var list = _repository.GetAllStockTypes();
            // Keeps the repository's order but drops any type whose ID is not in
            // _availableStockTypeIDs; that field initializer has already run when the constructor
            // body executes.
            var types = from st in list
                        where _availableStockTypeIDs.Contains(st.ID)
                        select new StockTypeViewModel(st);
            AllStockTypes = new List<StockTypeViewModel>(types);
            foreach (StockTypeViewModel vm in AllStockTypes)
            {
                vm.PropertyChanged += new PropertyChangedEventHandler(stockTypeVM_PropertyChanged);
                // Lets each item ask the window whether another item is still checked before it
                // may be unchecked.
                vm.CanSetIsCheckedPropertyToFalse = canSetIsCheckedPropertyToFalse;
            }
            SelectedStockTypesChanged += StockTypesSelection_SelectedStockTypesChanged;
        }

        #endregion

        #region Methods

        private void StockTypesSelection_SelectedStockTypesChanged()
        {
            // Skips changes this window made itself in stockTypeVM_PropertyChanged, which would
            // otherwise re-apply the same selection to the checkboxes.
            if (_selfUpdating)
            {
                return;
            }
            _selfUpdating = true;
            if (SelectedStockTypes != null)
            {
                // Selected items come first so they are checked before the others are cleared:
                // when switching from {A0} to {A1}, clearing A0 first would be refused because
                // nothing else is checked, but checking A1 first lets A0 be cleared.
                foreach (StockTypeViewModel vm in AllStockTypes.OrderByDescending(v => SelectedStockTypes.Any(s => s.ID == v.StockType.ID)))
                {
                    bool isSelected = SelectedStockTypes.Any(st => st.ID == vm.StockType.ID);
                    vm.IsChecked = isSelected;
                }
            }
            else
            {
                // The unchecking rule still applies here, so the last checked item stays checked.
                foreach (StockTypeViewModel vm in AllStockTypes)
                {
                    vm.IsChecked = false;
                }
            }
            _selfUpdating = false;
        }

        private void stockTypeVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_selfUpdating)
            {
                return;
            }
            // Rebuilt from every checked item in AllStockTypes order, not just from the item that
            // changed.
            var list = from st in AllStockTypes
                       where st.IsChecked
                       select st.StockType;
            // The raised flag keeps StockTypesSelection_SelectedStockTypesChanged from pushing the
            // new collection straight back onto the checkboxes.
            _selfUpdating = true;
            SelectedStockTypes = new ObservableCollection<StockType>(list);
            _selfUpdating = false;
        }

        private bool canSetIsCheckedPropertyToFalse(StockTypeViewModel stockTypeVM)
        {
            var list = from st in AllStockTypes
                       where st != stockTypeVM && st.IsChecked
                       select st;
            // True only when some other item is checked: with A0 and A2 checked, A0 may be
            // cleared, but after that A2 may not.
            if (list.Count() == 0) return false;
            return true;
        }

        #endregion

        #region Model

        public class StockTypeViewModel : NotifyObjectBase
        {
            private bool _isChecked;
            public StockTypeViewModel(StockType stockType)
            {
                StockType = stockType;
            }

            public StockType StockType
            {
                get;
                private set;
            }

            public bool IsChecked
            {
                get { return _isChecked; }
                set
                {
                    // A refused uncheck returns with no change and no notification; setting true
                    // is never refused and always notifies, even when the value is already true.
                    if (value == false && CanSetIsCheckedPropertyToFalse != null
                        && !CanSetIsCheckedPropertyToFalse(this))
                    {
                        return;
                    }
                    _isChecked = value;
                    OnPropertyChanged(() => IsChecked);
                }
            }

            /// <summary>
            /// When this is null, unchecking is never refused.
            /// </summary>
            public Func<StockTypeViewModel, bool> CanSetIsCheckedPropertyToFalse
            {
                get;
                set;
            }
        }

        #endregion

        private IRepository _repository;
        private bool _selfUpdating = false;
        /// <summary>
        /// Only stock types with these IDs are offered.
        /// </summary>
        private List<string> _availableStockTypeIDs = new List<string> { "A0", "A1", "A2", "A4" };
    }
}
