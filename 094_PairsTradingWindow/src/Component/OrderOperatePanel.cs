/*
 * Lists pair-trading order processes, filters them by direction, status and pair name, lets the
 * user transfer or close the checked rows, and opens detail tabs for processes that have order
 * items. OnFirstActived copies PairOrderProcess.PairOrderProcesses into the AllProcesses master
 * list and builds three views from it: the pair-name choices, the filtered ProcessItems grid and
 * the ProcessDetailItems tabs. After that, the static PairOrderProcessChanged event keeps those
 * views in step: 'A' adds a process and 'U' re-filters an existing one. The shared Filter method
 * decides grid membership in all three places: the first load, the change handler and
 * FilterCommand. The transfer and close commands pass the checked processes to PairOrderProcess
 * with a callback that shows a modal dialog and returns its result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClientPlatformInterfaceBase;
using System.Collections.ObjectModel;
using PairsTradingWindow.Trade;
using PairsTradingWindow.Entity;
using System.Windows.Input;
using Cubic.Wizard;
using System.Windows;
using QuadeRia.Common.Commands;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using System.Windows.Controls;

namespace PairsTradingWindow.Component
{
    public partial class OrderOperatePanel : WindowBase
    {
        /// <summary>
        /// Choices for the direction filter; the constructor fills it with Forward and Backward.
        /// </summary>
        public List<OperateDirection> AllDirection
        {
            get { return (List<OperateDirection>)GetValue(AllDirectionProperty); }
            set { SetValue(AllDirectionProperty, value); }
        }

        public event PropertyChangedHandler AllDirectionChanged;

        /// <summary>
        /// Every dependency property in this panel uses the same metadata: two-way binding by
        /// default, journaling and DefaultPropertyChangedCallback.
        /// </summary>
        public static readonly DependencyProperty AllDirectionProperty =
            DependencyProperty.Register("AllDirection", typeof(List<OperateDirection>), typeof(OrderOperatePanel),

            new FrameworkPropertyMetadata(null, (FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal), DefaultPropertyChangedCallback));

        /// <summary>
        /// Null means no direction is chosen, and Filter then does not test direction.
        /// </summary>
        public OperateDirection? SelectedDirection
        {
            get { return (OperateDirection?)GetValue(SelectedDirectionProperty); }
            set { SetValue(SelectedDirectionProperty, value); }
        }

        public event PropertyChangedHandler SelectedDirectionChanged;

        public static readonly DependencyProperty SelectedDirectionProperty =
            DependencyProperty.Register("SelectedDirection", typeof(OperateDirection?), typeof(OrderOperatePanel),

            new FrameworkPropertyMetadata(null, (FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal), DefaultPropertyChangedCallback));

        public List<ArbitrageStatus> AllStatus
        {
            get { return (List<ArbitrageStatus>)GetValue(AllStatusProperty); }
            set { SetValue(AllStatusProperty, value); }
        }

        public event PropertyChangedHandler AllStatusChanged;

        public static readonly DependencyProperty AllStatusProperty =
            DependencyProperty.Register("AllStatus", typeof(List<ArbitrageStatus>), typeof(OrderOperatePanel),

            new FrameworkPropertyMetadata(null, (FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal), DefaultPropertyChangedCallback));

        /// <summary>
        /// Null means no status is chosen, and Filter then does not test status.
        /// </summary>
        public ArbitrageStatus? SelectedStatus
        {
            get { return (ArbitrageStatus?)GetValue(SelectedStatusProperty); }
            set { SetValue(SelectedStatusProperty, value); }
        }

        public event PropertyChangedHandler SelectedStatusChanged;

        public static readonly DependencyProperty SelectedStatusProperty =
            DependencyProperty.Register("SelectedStatus", typeof(ArbitrageStatus?), typeof(OrderOperatePanel),

            new FrameworkPropertyMetadata(null, (FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal), DefaultPropertyChangedCallback));

        /// <summary>
        /// Stays null until OnFirstActived builds it from the loaded processes.
        /// </summary>
        public ObservableCollection<string> AllPairName
        {
            get { return (ObservableCollection<string>)GetValue(AllPairNameProperty); }
            set { SetValue(AllPairNameProperty, value); }
        }

        public event PropertyChangedHandler AllPairNameChanged;

        public static readonly DependencyProperty AllPairNameProperty =
            DependencyProperty.Register("AllPairName", typeof(ObservableCollection<string>), typeof(OrderOperatePanel),

            new FrameworkPropertyMetadata(null, (FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal), DefaultPropertyChangedCallback));

        /// <summary>
        /// A null, empty or whitespace-only name counts as no pair chosen in Filter.
        /// </summary>
        public string SelectedPairName
        {
            get { return (string)GetValue(SelectedPairNameProperty); }
            set { SetValue(SelectedPairNameProperty, value); }
        }

        public event PropertyChangedHandler SelectedPairNameChanged;

        public static readonly DependencyProperty SelectedPairNameProperty =
            DependencyProperty.Register("SelectedPairName", typeof(string), typeof(OrderOperatePanel),

            new FrameworkPropertyMetadata(null, (FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal), DefaultPropertyChangedCallback));

        public ObservableCollection<OrderProcessItem> ProcessItems
        {
            get { return (ObservableCollection<OrderProcessItem>)GetValue(ProcessItemsProperty); }
            set { SetValue(ProcessItemsProperty, value); }
        }

        public event PropertyChangedHandler ProcessItemsChanged;

        public static readonly DependencyProperty ProcessItemsProperty =
            DependencyProperty.Register("ProcessItems", typeof(ObservableCollection<OrderProcessItem>), typeof(OrderOperatePanel),

            new FrameworkPropertyMetadata(null, (FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal), DefaultPropertyChangedCallback));

        /// <summary>
        /// Bound to the select-all box; its change handler copies the value to each row now shown
        /// in ProcessItems.
        /// </summary>
        public bool AllSelect
        {
            get { return (bool)GetValue(AllSelectProperty); }
            set { SetValue(AllSelectProperty, value); }
        }

        public event PropertyChangedHandler AllSelectChanged;

        public static readonly DependencyProperty AllSelectProperty =
            DependencyProperty.Register("AllSelect", typeof(bool), typeof(OrderOperatePanel),

            new FrameworkPropertyMetadata(false, (FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal), DefaultPropertyChangedCallback));

        public ObservableCollection<PairOrderProcess> ProcessDetailItems
        {
            get { return (ObservableCollection<PairOrderProcess>)GetValue(ProcessDetailItemsProperty); }
            set { SetValue(ProcessDetailItemsProperty, value); }
        }

        public event PropertyChangedHandler ProcessDetailItemsChanged;

        public static readonly DependencyProperty ProcessDetailItemsProperty =
            DependencyProperty.Register("ProcessDetailItems", typeof(ObservableCollection<PairOrderProcess>), typeof(OrderOperatePanel),

            new FrameworkPropertyMetadata(null, (FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal), DefaultPropertyChangedCallback));

        /// <summary>
        /// The detail tab currently shown; the load, the change handler and a double-click each
        /// move it to the process they just opened.
        /// </summary>
        public PairOrderProcess SelectedDetailItem
        {
            get { return (PairOrderProcess)GetValue(SelectedDetailItemProperty); }
            set { SetValue(SelectedDetailItemProperty, value); }
        }

        public event PropertyChangedHandler SelectedDetailItemChanged;

        public static readonly DependencyProperty SelectedDetailItemProperty =
            DependencyProperty.Register("SelectedDetailItem", typeof(PairOrderProcess), typeof(OrderOperatePanel),

            new FrameworkPropertyMetadata(null, (FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal), DefaultPropertyChangedCallback));

        /// <summary>
        /// Master list of every known process, never filtered. ProcessItems holds the same
        /// OrderProcessItem instances, so a row's IsChecked survives when the grid is rebuilt.
        /// </summary>
        private readonly List<OrderProcessItem> AllProcesses = new List<OrderProcessItem>();

        public OrderOperatePanel()
        {
            // Collections are assigned before the XAML is loaded so its bindings start from
            // non-null values.
            AllDirection = new List<OperateDirection>() 
            { 
                OperateDirection.Forward,
                OperateDirection.Backward
            };

            AllStatus = new List<ArbitrageStatus>() 
            { 
                ArbitrageStatus.Opening,
                ArbitrageStatus.Opened,
                ArbitrageStatus.Transfering,
                ArbitrageStatus.Transferred,
                ArbitrageStatus.Closing,
                ArbitrageStatus.SomeClosed,
                ArbitrageStatus.Closed
            };

            // Placeholder empty collections, replaced in OnFirstActived once data is loaded.
            ProcessItems = new ObservableCollection<OrderProcessItem>();

            ProcessDetailItems = new ObservableCollection<PairOrderProcess>();

            //初始化xaml
            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri(@"Component\OrderOperatePanel.xaml", UriKind.Relative));

            //单选全选checkbox改变
            this.AllSelectChanged += new PropertyChangedHandler(OrderOperatePanel_AllSelectChanged);
        }

        /// <summary>
        /// Loading is deferred until first activation; the subscription is made before the initial
        /// snapshot, so a process added between the two steps is picked up by the 'A' handler
        /// (which skips one the snapshot already holds).
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            //配对操作过程信息变化事件
            PairOrderProcess.PairOrderProcessChanged += new EventHandler<PairOrderProcessChangedEventArgs>(PairOrderProcess_PairOrderProcessChanged);

            foreach (var item in PairOrderProcess.PairOrderProcesses)
            {
                AllProcesses.Add(new OrderProcessItem(item));
            }

            // Distinct removes repeats, so three processes on two pairs give two entries.
            AllPairName = new ObservableCollection<string>(AllProcesses.Select(x => x.Process.PairName).Distinct());

            //过滤条件列表
            ProcessItems = new ObservableCollection<OrderProcessItem>(AllProcesses.Where(Filter));

            // The first tabs are only processes that have order items and are Opening, Closing or
            // Transfering. A process that is Opened or Closed gets no tab here.
            ProcessDetailItems = new ObservableCollection<PairOrderProcess>(
                AllProcesses.Where(x => x.Process.IsHasOrderItem &&
                (x.Process.Status == ArbitrageStatus.Closing || x.Process.Status == ArbitrageStatus.Opening || x.Process.Status == ArbitrageStatus.Transfering))
                .Select(x => x.Process));

            // Null when no process qualifies.
            SelectedDetailItem = ProcessDetailItems.FirstOrDefault();
        }

        public override void OnDispose()
        {
            base.OnDispose();
            // Unsubscribing matters because the event is static: it would otherwise keep this
            // panel alive and keep calling it after dispose.
            PairOrderProcess.PairOrderProcessChanged -= new EventHandler<PairOrderProcessChangedEventArgs>(PairOrderProcess_PairOrderProcessChanged);
        }

        /// <summary>
        /// Only rows shown in ProcessItems change. Rows hidden by the filter stay in AllProcesses
        /// with their old IsChecked value.
        /// </summary>
        private void OrderOperatePanel_AllSelectChanged()
        {
            foreach (var item in ProcessItems)
            {
                item.IsChecked = AllSelect;
            }
        }

        /// <summary>
        /// The event may come from outside the UI thread. Each branch therefore runs its work
        /// through CommonDispatcher, because the collections it changes are bound to controls.
        /// </summary>
        private void PairOrderProcess_PairOrderProcessChanged(object sender, PairOrderProcessChangedEventArgs e)
        {
            //插入
            if (e.ChangedType == 'A')
            {
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    // Skips a process already held, such as one the initial snapshot in
                    // OnFirstActived already added, so no duplicate row appears.
                    if (AllProcesses.Any(x => x.Process == e.Process))
                    {
                        return;
                    }

                    OrderProcessItem newItem = new OrderProcessItem(e.Process);

                    AllProcesses.Add(newItem);

                    if (this.Filter(newItem))
                    {
                        this.ProcessItems.Add(newItem);
                    }

                    // Unlike the first load, a new process gets a tab whenever it has order items,
                    // whatever its status, and that tab becomes the selected one.
                    if (newItem.Process.IsHasOrderItem)
                    {
                        if (!ProcessDetailItems.Contains(newItem.Process))
                        {
                            ProcessDetailItems.Add(newItem.Process);
                        }

                        SelectedDetailItem = newItem.Process;
                    }

                    // Keeps the pair-name choices complete as new pairs appear; a name that
                    // already exists is not added again.
                    if (!AllPairName.Contains(e.Process.PairName))
                    {
                        AllPairName.Add(e.Process.PairName);
                    }
                }), new object[0]);
            }
            //更新
            else if (e.ChangedType == 'U')
            {
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    // Updates for processes not in AllProcesses are ignored, since only 'A' or the
                    // initial load adds to the master list.
                    var item = this.AllProcesses.FirstOrDefault(x => x.Process == e.Process);

                    if (item != null)
                    {
                        // Runs Filter against the process's new state: a row that now matches is
                        // appended at the end if missing, and a row that no longer matches is
                        // removed.
                        if (this.Filter(item))
                        {
                            if (!ProcessItems.Contains(item))
                            {
                                ProcessItems.Add(item);
                            }
                        }
                        else
                        {
                            ProcessItems.Remove(item);
                        }


                        // Only a move into Transfering or Closing opens and selects a tab here.
                        // Other status changes leave existing tabs as they are.
                        if (item.Process.Status == ArbitrageStatus.Transfering ||
                            item.Process.Status == ArbitrageStatus.Closing)
                        {
                            if (!ProcessDetailItems.Contains(item.Process))
                            {
                                ProcessDetailItems.Add(item.Process);
                            }

                            SelectedDetailItem = item.Process;
                        }
                    }
                }), new object[0]);
            }
        }

        /// <summary>
        /// Returns true when the item passes every chosen criterion; criteria that are not chosen
        /// are skipped.
        /// </summary>
        private bool Filter(OrderProcessItem item)
        {
            if (item == null)
            {
                return false;
            }

            //方向、状态、品种均未选择
            if (!SelectedDirection.HasValue && !SelectedStatus.HasValue && string.IsNullOrWhiteSpace(SelectedPairName))
            {
                // With nothing chosen, every non-null item passes, so the grid shows all
                // processes.
                return true;
            }

            //选择了方向
            if (SelectedDirection.HasValue)
            {
                // For example, with Forward chosen, no status and an empty name, a Backward
                // process fails here and a Forward one passes all the checks.
                if (item.Process.Direction != SelectedDirection.Value)
                {
                    return false;
                }
            }

            //选择了状态
            if (SelectedStatus.HasValue)
            {
                if (item.Process.Status != SelectedStatus.Value)
                {
                    return false;
                }
            }

            //选择了品种
            if (!string.IsNullOrWhiteSpace(SelectedPairName))
            {
                // The comparison is exact and case-sensitive.
                if (item.Process.PairName != this.SelectedPairName)
                {
                    return false;
                }
            }

            // Reached only when each chosen criterion matched; for example, Forward plus Closing
            // passes only processes that are both.
            return true;
        }

        public ICommand FilterCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    // Rebuilds the grid from the full master list instead of editing it in place,
                    // so rows hidden by an earlier filter can come back.
                    ProcessItems = new ObservableCollection<OrderProcessItem>(AllProcesses.Where(Filter));
                });
            }
        }

        //转单
        public ICommand TransferOrderCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    // A deferred query: it is evaluated again for Any and for the list passed on,
                    // each time reading the current IsChecked values.
                    var items = ProcessItems.Where(x => x.IsChecked);

                    if (!items.Any())
                    {
                        MessageBox.Show("没有选中项", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }

                    // The callback gets a value from TransferOrder, shows TransferOrderWindow with
                    // it as a modal dialog of this panel, and returns whether the user confirmed.
                    PairOrderProcess.TransferOrder(items.Select(x => x.Process).ToList(), x =>
                    {
                        var result = new TransferOrderWindow(x).ShowDialog(this);

                        // A dialog closed without a result counts as false, the same as cancel.
                        return result.HasValue ? result.Value : false;
                    });
                });
            }
        }

        //平仓
        public ICommand CloseOrderCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    // Two separate warnings tell the user whether nothing is checked or whether
                    // nothing checked can be closed.
                    var items = ProcessItems.Where(x => x.IsChecked);

                    if (!items.Any())
                    {
                        MessageBox.Show("没有选中项", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }

                    // Checked rows whose process does not allow closing are dropped silently. For
                    // example, if three rows are checked and one can close, only that one is
                    // passed on.
                    items = items.Where(x => x.Process.IsCanClose);

                    if (!items.Any())
                    {
                        MessageBox.Show("没有符合平仓条件的记录", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }

                    // Same dialog-callback pattern as the transfer command, using
                    // CloseOrderWindow.
                    PairOrderProcess.CloseOrder(items.Select(x => x.Process).ToList(), x =>
                    {
                        var result = new CloseOrderWindow(x).ShowDialog(this);

                        return result.HasValue ? result.Value : false;
                    });
                });
            }
        }

        public ICommand PositionDetailCommand
        {
            get
            {
                // The parameter is the row's OrderProcessItem; the position detail window opens
                // modally over this panel.
                return new DelegateCommand<OrderProcessItem>((cc) =>
                {
                    new OrderPositionDetailWindow(cc.Process).ShowDialog(this);
                });
            }
        }

        //删除tab
        public ICommand DeleteTab
        {
            get
            {
                return new DelegateCommand<PairOrderProcess>(cc =>
                {
                    // Only the tab is removed. The process stays in AllProcesses, so a
                    // double-click or a later 'U' move into Transfering or Closing can open it
                    // again.
                    ProcessDetailItems.Remove(cc);
                });
            }
        }

        private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Sender and event arguments are packed into one array, which the two-argument command
            // receives as its parameter.
            DataGridDoubleClickCommand.Execute(new object[] { sender, e });
        }

        public ICommand DataGridDoubleClickCommand
        {
            get
            {
                return new DelegateCommand<object, MouseButtonEventArgs>((s, e) =>
                {
                    // A click that another handler has already marked handled is ignored.
                    if (e.Handled)
                    {
                        return;
                    }

                    // Walks up the parent chain from the clicked element to the DataGridRow that
                    // holds it. A double-click on a header or empty space finds no row, and obj
                    // ends as null.
                    DependencyObject obj = (DependencyObject)e.OriginalSource;
                    while (obj != null && !(obj is DataGridRow))
                        obj = ViewHelper.GetParentObject(obj);

                    if (obj == null)
                    {
                        return;
                    }

                    // A row whose item is not an OrderProcessItem is ignored.
                    var item = (obj as DataGridRow).Item as OrderProcessItem;

                    if (item != null)
                    {
                        // Only processes with order items open a tab. If the tab is already open,
                        // it is just selected and not added twice.
                        if (item.Process.IsHasOrderItem)
                        {
                            if (!ProcessDetailItems.Contains(item.Process))
                            {
                                ProcessDetailItems.Add(item.Process);
                            }

                            SelectedDetailItem = item.Process;
                        }
                    }
                });
            }
        }
    }
}
