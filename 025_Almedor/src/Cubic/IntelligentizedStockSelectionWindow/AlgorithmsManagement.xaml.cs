/*
 * Runs the algorithm-picker window. The constructor loads the XAML at runtime, except in design
 * mode, and then calls initView. initView gets a repository from RepositoryFactory, reads the
 * algorithm groups, rebuilds the favorites as Algorithm objects from the stored favorite IDs, and
 * creates the select and remove commands. EndInit makes the first algorithm of the first group
 * current. OnDispose clears the accordion's selection and writes the favorites' IDs back through
 * the same repository, so initView must have run before it.
 */
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using Cubic.IntelligentizedStockSelectionWindow.Models;
using Cubic.IntelligentizedStockSelectionWindow.Repositories;
using Cubic.Wizard;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cubic.IntelligentizedStockSelectionWindow
{
    public class AlgorithmsManagement : WindowBase
    {
        /// <summary>
        /// Set once in initView and used again in OnDispose to save the favorite IDs.
        /// </summary>
        private IRepository _repository;

        /// <summary>
        /// Bindings to this property are two-way unless the binding says otherwise, so a view that
        /// edits the collection reference writes it back here.
        /// </summary>
        public static readonly DependencyProperty AllAlgorithmsProperty = 
            DependencyProperty.Register("AllAlgorithms", 
                                        typeof(ObservableCollection<AlgorithmGroup>),
                                        typeof(AlgorithmsManagement),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.Journal |
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                      DefaultPropertyChangedCallback));
        public ObservableCollection<AlgorithmGroup> AllAlgorithms
        {
            get { return (ObservableCollection<AlgorithmGroup>)GetValue(AllAlgorithmsProperty); }
            set { SetValue(AllAlgorithmsProperty, value); }
        }
        public event PropertyChangedHandler AllAlgorithmsChanged;
        
        public static readonly DependencyProperty MyFavoriteAlgorithmsProperty = 
            DependencyProperty.Register("MyFavoriteAlgorithms", 
                                        typeof(ObservableCollection<Algorithm>),
                                        typeof(AlgorithmsManagement),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.Journal |
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                      DefaultPropertyChangedCallback));
        public ObservableCollection<Algorithm> MyFavoriteAlgorithms
        {
            get { return (ObservableCollection<Algorithm>)GetValue(MyFavoriteAlgorithmsProperty); }
            set { SetValue(MyFavoriteAlgorithmsProperty, value); }
        }
        public event PropertyChangedHandler MyFavoriteAlgorithmsChanged;

        public static readonly DependencyProperty CurrentAlgorithmProperty = 
            DependencyProperty.Register("CurrentAlgorithm", 
                                        typeof(Algorithm),
                                        typeof(AlgorithmsManagement),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.Journal |
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                      DefaultPropertyChangedCallback));
        public Algorithm CurrentAlgorithm
        {
            get { return (Algorithm)GetValue(CurrentAlgorithmProperty); }
            set { SetValue(CurrentAlgorithmProperty, value); }
        }
        public event PropertyChangedHandler CurrentAlgorithmChanged;

        /// <summary>
        /// No default value is given, so the command stays null until initView assigns it.
        /// </summary>
        public static readonly DependencyProperty SelectAlgorithmCommandProperty = 
            DependencyProperty.Register("SelectAlgorithmCommand",
                                        typeof(DelegateCommand<Algorithm>),
                                        typeof(AlgorithmsManagement),
                                        new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));
        public DelegateCommand<Algorithm> SelectAlgorithmCommand
        {
            get { return (DelegateCommand<Algorithm>)GetValue(SelectAlgorithmCommandProperty); }
            set { SetValue(SelectAlgorithmCommandProperty, value); }
        }

        public static readonly DependencyProperty QueryStocksCommandProperty = 
            DependencyProperty.Register("QueryStocksCommand",
                                        typeof(ICommand),
                                        typeof(AlgorithmsManagement),
                                        new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));
        public ICommand QueryStocksCommand
        {
            get { return (ICommand)GetValue(QueryStocksCommandProperty); }
            set { SetValue(QueryStocksCommandProperty, value); }
        }

        public static readonly DependencyProperty RemoveMyFavoriteAlgorithmCommandProperty = 
            DependencyProperty.Register("RemoveMyFavoriteAlgorithmCommand",
                                        typeof(ICommand),
                                        typeof(AlgorithmsManagement),
                                        new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));
        public ICommand RemoveMyFavoriteAlgorithmCommand
        {
            get { return (ICommand)GetValue(RemoveMyFavoriteAlgorithmCommandProperty); }
            set { SetValue(RemoveMyFavoriteAlgorithmCommandProperty, value); }
        }



        /// <summary>
        /// initView runs even in design mode, where the XAML is not loaded.
        /// </summary>
        public AlgorithmsManagement()
        {
            if (ViewHelper.IsInDesignMode == false)
            {
                Application.LoadComponent(this, XamlHelper.GetRelativeUri("AlgorithmsManagement.xaml", UriKind.Relative));
            }
            initView();
        }

        /// <summary>
        /// Picks a starting selection once initialization ends: the first algorithm of the first
        /// group. It does nothing when no groups are loaded, and leaves CurrentAlgorithm null when
        /// that group's list is empty.
        /// </summary>
        public override void EndInit()
        {
            base.EndInit();

            if (AllAlgorithms != null && AllAlgorithms.Count > 0)
            {
                var firstGroupAlgorithms = AllAlgorithms.First();
                if (firstGroupAlgorithms.Algorithms != null)
                {
                    CurrentAlgorithm = firstGroupAlgorithms.Algorithms.FirstOrDefault();
                }
            }
        }

        private void initView()
        {
            _repository = RepositoryFactory.GetRepository();

            // Stays null if the repository call throws, which leaves AllAlgorithms and
            // MyFavoriteAlgorithms unset while the commands are still created.
            var lstAlgorithmCategories =  null as IList<AlgorithmGroup>;
            try
            {
                lstAlgorithmCategories = _repository.GetAlgorithmCategories();
            }
            catch (System.Exception)
            {
                // On any exception the user sees an error box and the window opens without
                // algorithms.
                MessageBox.Show("获取算法时发生错误。", "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            if (lstAlgorithmCategories != null)
            {
                AllAlgorithms = new ObservableCollection<AlgorithmGroup>(lstAlgorithmCategories);

                var myFavoriteAlgorithmIDs = _repository.GetMyFavoriteAlgorithmIDs();
                if (myFavoriteAlgorithmIDs != null)
                {
                    // Flattens every group into one list, skipping groups whose Algorithms is
                    // null, so that the stored IDs can be matched across groups.
                    var allAlgorithms = new List<Algorithm>();
                    foreach (var group in AllAlgorithms)
                    {
                        if (group.Algorithms != null)
                        {
                            allAlgorithms.AddRange(group.Algorithms);
                        }
                    }
                    // Keeps the catalog's order, not the order of the stored IDs, and drops any ID
                    // that matches no algorithm. For example, IDs {3, 1} against groups [1, 2, 3]
                    // and [4] give favorites [1, 3].
                    var myFavoriteAlgorithms = allAlgorithms.Where(a => myFavoriteAlgorithmIDs.Contains(a.ID));
                    MyFavoriteAlgorithms = new ObservableCollection<Algorithm>(myFavoriteAlgorithms);
                }
                else
                {
                    // With no stored IDs the favorites list is empty rather than null, so removing
                    // and saving still work.
                    MyFavoriteAlgorithms = new ObservableCollection<Algorithm>();
                }
            }

            SelectAlgorithmCommand = new DelegateCommand<Algorithm>(selectAlgorithm);
            RemoveMyFavoriteAlgorithmCommand = new DelegateCommand<Algorithm>(removeMyFavoriteAlgorithm);
        }

        /// <summary>
        /// Selection mode is switched to ZeroOrOne first, so that an index of -1 (no open item) is
        /// accepted.
        /// </summary>
        public override void OnDispose()
        {
            var accordion = this.GetElementByName<Accordion>("accordion");
            if (accordion != null)
            {
                accordion.SelectionMode = AccordionSelectionMode.ZeroOrOne;
                accordion.SelectedIndex = -1;
            }
            base.OnDispose();

            // Null when the categories failed to load, and in that case nothing is saved. The ID
            // query is passed to the repository unevaluated.
            if (MyFavoriteAlgorithms != null)
            {
                var algorithmIDs = from a in MyFavoriteAlgorithms
                                   select a.ID;
                _repository.SaveMyFavoriteAlgorithmIDs(algorithmIDs);
            }
        }

        /// <summary>
        /// Contains and Remove go through Algorithm.Equals, so a different instance with the same
        /// ID and TypeID removes the stored entry.
        /// </summary>
        private void removeMyFavoriteAlgorithm(Algorithm algorithm)
        {
            if (MyFavoriteAlgorithms.Contains(algorithm))
            {
                MyFavoriteAlgorithms.Remove(algorithm);
            }
        }

        /// <summary>
        /// Only sets CurrentAlgorithm; views bound to it pick up the change.
        /// </summary>
        private void selectAlgorithm(Algorithm algorithm)
        {
            CurrentAlgorithm = algorithm;
        }
    }
}
