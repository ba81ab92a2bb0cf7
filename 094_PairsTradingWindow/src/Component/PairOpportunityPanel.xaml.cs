/*
 * Shows the symbol pairs in a saved user order and lets the user add, edit and delete pairs and
 * open orders on them. On first activation the list is built from the saved sequence records,
 * followed by any pairs not yet saved. The panel then subscribes to the static pair-change event
 * so that later additions and deletions show up. On dispose it unsubscribes and rewrites the
 * sequence table from the list's current order. Opening an order goes through
 * PairOrderProcess.OpenOrder, with a modal confirmation window as the callback.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using BLToolkit.Data.Linq;
using QuadeRia.Common;
using QuadeRia.Common.Database;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using Cubic.Wizard;
using PairsTradingWindow.Control;
using PairsTradingWindow.Core;
using PairsTradingWindow.Entity;
using PairsTradingWindow.Trade;

namespace PairsTradingWindow.Component
{
    public class PairOpportunityPanel : WindowBase
    {
        public static readonly DependencyProperty OpportunityInfoProperty =
            DependencyProperty.Register("OpportunityInfo", typeof(OpportunityInfo), typeof(PairOpportunityPanel), new FrameworkPropertyMetadata(default(OpportunityInfo), FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public OpportunityInfo OpportunityInfo
        {
            get { return (OpportunityInfo)GetValue(OpportunityInfoProperty); }
            set { SetValue(OpportunityInfoProperty, value); }
        }

        public event PropertyChangedHandler OpportunityInfoChanged;

        public static readonly DependencyProperty AllPairsProperty =
            DependencyProperty.Register("AllPairs", typeof(ObservableCollection<SymbolPair>), typeof(PairOpportunityPanel), new FrameworkPropertyMetadata(default(ObservableCollection<SymbolPair>), FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        public ObservableCollection<SymbolPair> AllPairs
        {
            get { return (ObservableCollection<SymbolPair>)GetValue(AllPairsProperty); }
            set { SetValue(AllPairsProperty, value); }
        }

        public event PropertyChangedHandler AllPairsChanged;

        public PairOpportunityPanel()
        {
            // OpportunityInfo gets a fresh instance before the XAML loads, so the open-order
            // command finds a non-null value unless something later replaces it.
            OpportunityInfo = new OpportunityInfo();
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("Component\\PairOpportunityPanel.xaml", UriKind.Relative));
            this.AllPairs = new ObservableCollection<SymbolPair>();
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();

            // Created on first activation, after the XAML has loaded, for the DataGrid named
            // "dataGrid".
            this.DragDropManager = new DataGridDragDropManager<SymbolPair>(this.GetElementByName<DataGrid>("dataGrid"));

            List<SYMBOLPAIR> pairSequences;
            using (PairManagementCore.ConnectionPool.GetConnection())
            {
                // ToList runs the ordered query inside the block that holds the pooled connection.
                pairSequences = SYMBOLPAIR.Records.OrderBy(x => x.SequenceNo).ToList();
            }
            List<SymbolPair> currentPairList = SymbolPair.SymbolPairs.ToList();

            if (pairSequences != null)
            {
                foreach (SYMBOLPAIR item in pairSequences)
                {
                    // Matches a saved record to a live pair by PairCode. Removing the match from
                    // currentPairList stops a duplicated code from adding the pair twice and
                    // leaves only unsaved pairs behind. Saved codes with no live pair are skipped.
                    // Example: saved B(0), A(1) with live pairs A, B, C gives B, A, C.
                    SymbolPair symbolPair = currentPairList.FirstOrDefault(x => x.PairCode == item.PairCode);
                    if (symbolPair != null)
                    {
                        this.AllPairs.Add(symbolPair);
                        currentPairList.Remove(symbolPair);
                    }
                }
            }

            // Pairs missing from the saved sequence are appended in SymbolPair.SymbolPairs order.
            foreach (SymbolPair item in currentPairList)
            {
                this.AllPairs.Add(item);
            }

            // Subscribed only after the list is filled; the static event holds a reference to this
            // panel until OnDispose unsubscribes.
            SymbolPair.SymbolPairChanged += this.SymbolPair_SymbolPairChanged;
        }

        public override void OnDispose()
        {
            base.OnDispose();

            SymbolPair.SymbolPairChanged -= this.SymbolPair_SymbolPairChanged;

            // save pair orders
            using (PairManagementCore.ConnectionPool.GetConnection())
            {
                // The whole table is cleared and rewritten, so SequenceNo becomes 0 to n-1 in the
                // panel's current list order.
                SYMBOLPAIR.Records.Delete();

                int index = 0;
                foreach (SymbolPair item in AllPairs)
                {
                    new SYMBOLPAIR()
                    {
                        PairCode = item.PairCode,
                        SequenceNo = index
                    }.Insert();
                    index++;
                }
            }
        }

        private void SymbolPair_SymbolPairChanged(object sender, SymbolPairChangedEventArgs args)
        {
            // 'A' adds a pair and 'D' removes one; any other change type is ignored. Both changes
            // run synchronously through the common dispatcher, so the collection is only modified
            // there.
            if (args.ChangedType == 'A')
            {
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    // The Contains check keeps a pair that is already listed, for example one
                    // loaded in OnFirstActived, from appearing twice.
                    if (!this.AllPairs.Contains(args.Pair))
                    {
                        this.AllPairs.Add(args.Pair);
                    }
                }));
            }
            else if (args.ChangedType == 'D')
            {
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    this.AllPairs.Remove(args.Pair);
                }));
            }
        }

        /// <summary>
        /// A null pair does nothing. The callback shows OpenOrderWindow modally for the prepared
        /// order info and reports true only when the dialog result is true; a false or null result
        /// yields false.
        /// </summary>
        private void OpenOrder(SymbolPair pair, OperateDirection direction)
        {
            if (pair == null)
            {
                return;
            }

            PairOrderProcess.OpenOrder(pair, direction, poi =>
            {
                var ow = new OpenOrderWindow(poi);
                return ow.ShowDialog(this) == true;
            });
        }
        #region Command

        public ICommand AddSymbolPairCommand
        {
            get
            {
                // Each getter call builds a new command object; the parameter is unused and a
                // window for a new pair is shown modally.
                return new ControlCommand(
                    cc =>
                    {
                        var w = new PairEditingWindow(new SymbolPairEditor());
                        w.ShowDialog(this);
                    });
            }
        }

        public ICommand AccountPairEditCommand
        {
            get 
            {
                return new ControlCommand(
                    cc =>
                    {
                        var w = new AccountPairEditingWindow();
                        w.ShowDialog(this);
                    });
            }
        }
        
        public ICommand OpenOrderCommand
        {
            get 
            {
                return new ControlCommand(
                    cc =>
                    {
                        // A null OpportunityInfo does nothing; a null OperateSymbolPair is dropped
                        // inside OpenOrder.
                        if (this.OpportunityInfo != null)
                        {
                            this.OpenOrder(this.OpportunityInfo.OperateSymbolPair, this.OpportunityInfo.Direction);
                        }
                    });
            }
        }

        public ICommand RemovePairCommand
        {
            get
            {
                return new DelegateCommand<SymbolPair>(
                    cc =>
                    {
                        // The default button is No, so only an explicit Yes deletes the pair.
                        if (MessageBoxResult.Yes == MessageBox.Show(
                            string.Format("是否确认删除配对 {0}", cc.PairName),
                            "删除确认",
                            MessageBoxButton.YesNo,
                            MessageBoxImage.Question,
                            MessageBoxResult.No))
                        {
                            cc.Delete();
                        }
                    });
            }
        }

        public ICommand PairEditCommand
        {
            get
            {
                return new DelegateCommand<SymbolPair>(
                    cc =>
                    {
                        // Edits the given pair through its own editor in a modal window.
                        var w = new PairEditingWindow(cc.GetEditor());
                        w.ShowDialog(this);
                    });
            }
        }

        public ICommand ForwardOpenCommand
        {
            get
            {
                return new DelegateCommand<SymbolPair>(
                    cc =>
                    {
                        // The forward and backward commands differ only in the direction passed to
                        // OpenOrder.
                        this.OpenOrder(cc, OperateDirection.Forward);
                    });
            }
        }

        public ICommand BackwardOpenCommand
        {
            get
            {
                return new DelegateCommand<SymbolPair>(
                    cc =>
                    {
                        this.OpenOrder(cc, OperateDirection.Backward);
                    });
            }
        }

        #endregion

        #region Drag and Drop
        private DataGridDragDropManager<SymbolPair> DragDropManager;
        #endregion
    }
}
