/*
 * Shows every index-type market symbol as a row in a data grid, keeps live quote subscriptions for
 * those symbols, and tracks up to three checked rows as the current selection. On first activation
 * it builds the rows from the quotation center, subscribes them through the subscription proxy,
 * and checks either the row whose server code matches Parameters or the first row. Index symbols
 * added to the market later arrive through MarketSymbolsChangedEvent and are appended on the
 * dispatcher. Every row's IsCheck change goes through temp_PropertyChanged, which maintains
 * SelectSymbols. Row double-clicks and right-clicks run replaceable commands, and OnDispose
 * releases the proxy and detaches the market event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Cubic.Connection;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.Quotation;
using Cubic.Wizard;
using Cubic.Business;
using QuadeRia.Common.Commands;
using System.Collections.ObjectModel;
using Cubic.GlobalInfo;

namespace Cubic.IndexBaseQuotationWindow
{
    /// <summary>
    /// IndexQuotationTable.xaml 的交互逻辑
    /// </summary>
    public partial class IndexQuotationTable : WindowBase
    {
        /// <summary>
        /// Checked rows, in the order they were checked and capped at three by
        /// temp_PropertyChanged; the constructor creates the collection so that handler can add to
        /// it.
        /// </summary>
        public static readonly DependencyProperty SelectSymbolsProperty = DependencyProperty.Register(
         "SelectSymbols", typeof(ObservableCollection<IndexInfo>), typeof(IndexQuotationTable), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public ObservableCollection<IndexInfo> SelectSymbols
        {
            get { return (ObservableCollection<IndexInfo>)GetValue(SelectSymbolsProperty); }
            set { SetValue(SelectSymbolsProperty, value); }
        }
        public event PropertyChangedHandler SelectSymbolsChanged;

        /// <summary>
        /// Grid rows, one IndexInfo per index symbol, filled by OnFirstActived and by market add
        /// events; created in the constructor so both can call Add straight away.
        /// </summary>
        public static readonly DependencyProperty TableInfoProperty = DependencyProperty.Register(
          "TableInfo", typeof(ObservableCollection<IndexInfo>), typeof(IndexQuotationTable), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public ObservableCollection<IndexInfo> TableInfo
        {
            get { return (ObservableCollection<IndexInfo>)GetValue(TableInfoProperty); }
            set { SetValue(TableInfoProperty, value); }
        }
        public event PropertyChangedHandler TableInfoChanged;

        public static readonly DependencyProperty ColumnCountProperty = DependencyProperty.Register(
         "ColumnCount", typeof(int), typeof(IndexQuotationTable), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public int ColumnCount
        {
            get { return (int)GetValue(ColumnCountProperty); }
            set { SetValue(ColumnCountProperty, value); }
        }
        public event PropertyChangedHandler ColumnCountChanged;


        public static readonly DependencyProperty StrResultProperty = DependencyProperty.Register(
         "StrResult", typeof(string), typeof(IndexQuotationTable), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public string StrResult
        {
            get { return (string)GetValue(StrResultProperty); }
            set { SetValue(StrResultProperty, value); }
        }
        public event PropertyChangedHandler StrResultChanged;

        /// <summary>
        /// Replaced in OnFirstActived by a snapshot of the index-type symbols, and that same list
        /// is handed to the proxy for subscription.
        /// </summary>
        public List<SymbolBase> mySymbolBase;

        /// <summary>
        /// Read and reset by the default right-click command: while true, the next right-click is
        /// swallowed and the flag is cleared.
        /// </summary>
        private bool IsClickPrice;


        //订阅信息
        private static readonly SymbolField[] SubscribeFields = { SymbolField.HighPrice, SymbolField.LowPrice, SymbolField.KnockPrice,  
                                                          SymbolField.ClosePrice, SymbolField.OpenPrice,
                                                           SymbolField.Diff,  SymbolField.DiffRate, SymbolField.TradeStatus, SymbolField.TotalKnockQty
                                                            };
        /// <summary>
        /// Every subscription made through this proxy requests the fields above; OnDispose disposes
        /// it and sets it to null.
        /// </summary>
        private SubscribeProxy SP = new SubscribeProxy(SubscribeFields);

        public IndexQuotationTable()
        {
             //加载元素树
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("IndexQuotationTable.xaml", UriKind.Relative));

            //如果不是设计面板...并且在主程序的线程上
            if (!ViewHelper.IsInDesignMode && ApplicaionHelper.IsInMainThread)
            {
                // The default command getters build a new instance on each read, so these
                // assignments store one instance each; a binding may later replace either.
                DataGridDoubleClickCommand = DefaultDataGridDoubleClickCommand;
                DataGridRightClickCommand = DefaultDataGridRightClickCommand;
                this.TableInfo = new ObservableCollection<IndexInfo>();
                this.SelectSymbols = new ObservableCollection<IndexInfo>();
                mySymbolBase = new List<SymbolBase>();

                // Lets a jump request that arrives after the rows exist move the check and the
                // scroll position.
                ParametersChanged += IndexQuotationTable_ParametersChanged;

                //市品种列表发生变化。
                QuotationCenter.QuotCenter.MarketSymbolsChangedEvent += QuotCenter_MarketSymbolsChangedEvent;
            }
        }

        /// <summary>
        /// The event may be raised off the UI thread, so the row is built inside a dispatcher
        /// callback; only Add changes for Index symbols are handled, and removals leave the table
        /// as it is.
        /// </summary>
        void QuotCenter_MarketSymbolsChangedEvent(object sender, MarketSymbolsChangedArgs e)
        {
            if (e.Symbol.SymbolType == SymbolType.Index)
            {
                if (e.ChangeType == ChangeType.Add)
                {
                    CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // The callback can run after the window has been disposed, when the proxy
                        // is already null.
                        if (IsDisposed)
                        {
                            return;
                        }

                        IndexInfo newitem = new IndexInfo();
                        // The new row starts unchecked, so adding it never changes SelectSymbols.
                        newitem.IsCheck = false;
                        newitem.PropertyChanged += new PropertyChangedEventHandler(temp_PropertyChanged);
                        //现在增加的只会是指数品种
                        newitem.Symbol = e.Symbol;
                        TableInfo.Add(newitem);

                        // Subscribes only the new symbol; rows built in OnFirstActived are
                        // subscribed there as one list.
                        SP.SubscribeAsync(e.Symbol);
                    }));
                }
            }
        }

        /// <summary>
        /// 对汇总表进行跳转时
        /// </summary>
        void IndexQuotationTable_ParametersChanged()
        {
            // An empty or whitespace Parameters value means there is no jump request to handle.
            if (!string.IsNullOrWhiteSpace(Parameters))
            {
                if (TableInfo.Count > 0)
                {
                    // Here Parameters is resolved through GetSymbol and the row is matched by
                    // reference to the returned SymbolBase, whereas OnFirstActived compares it
                    // with ServerCode.
                    SymbolBase sb = BusinessCenter.QuotationCenter.GetSymbol(Parameters);
                    if (sb != null && sb.SymbolType == SymbolType.Index)
                    {
                        IndexInfo target = TableInfo.FirstOrDefault(x => x.Symbol == sb);
                        if (target != null)
                        {
                            // Unchecking every row first removes each one from SelectSymbols
                            // through temp_PropertyChanged, so checking the target afterwards
                            // leaves it as the only checked row.
                            foreach (IndexInfo symbol in TableInfo)
                            {
                                symbol.IsCheck = false;
                            }
                            target.IsCheck = true;

                            //滚动
                            DataGrid dataGrid = GetElementByName<DataGrid>("datagrid1");
                            // The element lookup can return null, in which case the check still
                            // moves but the grid is not scrolled.
                            if (dataGrid != null)
                            {
                                dataGrid.ScrollIntoView(target);
                            }
                        }
                    }
                }
                // Parameters is cleared even when no row matched, so the same jump request is not
                // applied twice. While the table is still empty it is kept, because
                // OnFirstActived reads Parameters for the same purpose.
                if (TableInfo.Count > 0)
                {
                    Parameters = null;
                }
            }
        }
        public override void OnDispose()
        {
            base.OnDispose();

            // The null and IsDisposed checks stop a second OnDispose call from disposing the proxy
            // again.
            if (SP != null && !SP.IsDisposed)
            {
                SP.Dispose();
                SP = null;
            }

            //品种列表修改事件解除
            QuotationCenter.QuotCenter.MarketSymbolsChangedEvent -= QuotCenter_MarketSymbolsChangedEvent;
        }


        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // Snapshot of the symbols known at first activation; index symbols added after this
            // point come in through the market event.
            mySymbolBase = new List<SymbolBase>(QuotationCenter.QuotCenter.AllSymbols.Where(x => x.SymbolType == SymbolType.Index));

            if (mySymbolBase != null)
            {
                foreach (SymbolBase temp in mySymbolBase)
                {
                    IndexInfo
                    newitem = new IndexInfo();
                    newitem.IsCheck = false;
                    newitem.PropertyChanged += new PropertyChangedEventHandler(temp_PropertyChanged);
                    newitem.Symbol = temp;
                    TableInfo.Add(newitem);
                }

                // With rows A, B and C and a Parameters value equal to B's server code, B is
                // checked and scrolled to, and Parameters is cleared; with no match, Parameters is
                // kept and A is checked instead, giving SelectSymbols = [A].
                IndexInfo itemInfo = TableInfo.FirstOrDefault(x => x.Symbol.ServerCode == Parameters);
                if (itemInfo != null)
                {
                    itemInfo.IsCheck = true;
                    //滚动
                    DataGrid dataGrid = GetElementByName<DataGrid>("datagrid1");
                    if (dataGrid != null)
                    {
                        dataGrid.ScrollIntoView(itemInfo);
                    }
                    Parameters = null;
                }
                else
                {
                    if (TableInfo.Count > 0)
                    {
                        TableInfo[0].IsCheck = true;
                    }
                }

            }

            // Subscribes all listed symbols in one call, after the rows for them exist.
            SP.SubscribeAsync(mySymbolBase);
        }

        /// <summary>
        /// Keeps SelectSymbols in step with IsCheck. A checked row is appended while fewer than
        /// three are selected; when three are already selected it replaces the third slot. For
        /// example, [A, B, C] plus D gives [A, B, D], and C is then unchecked, which re-enters this
        /// handler and finds nothing to remove. Rows whose Symbol is null are skipped while there
        /// is room.
        /// </summary>
        private void temp_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("IsCheck"))
            {
                // The handler is attached only to IndexInfo rows, so the cast yields a row.
                IndexInfo item = sender as IndexInfo;
                if (item.IsCheck)
                {
                    if (SelectSymbols.Count < 3)
                    {
                        if (item.Symbol != null)
                        {
                            SelectSymbols.Add(item);
                        }
                    }
                    else
                    {
                        IndexInfo indexInfo = SelectSymbols[2];
                        SelectSymbols[2] = item;
                        indexInfo.IsCheck = false;
                    }
                }
                else
                {
                    if (SelectSymbols.Contains(item))
                    {
                        SelectSymbols.Remove(item);
                    }
                }
            }
        }

        /// <summary>
        /// 数据行双击时发生的命令
        /// </summary>
        public static readonly DependencyProperty DataGridDoubleClickCommandProperty = DependencyProperty.Register(
            "DataGridDoubleClickCommand", typeof(ICommand), typeof(IndexQuotationTable), new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        public ICommand DataGridDoubleClickCommand
        {
            get { return (ICommand)GetValue(DataGridDoubleClickCommandProperty); }
            set { SetValue(DataGridDoubleClickCommandProperty, value); }
        }

        /// <summary>
        /// Sender and event args are packed into one array and passed as the command parameter.
        /// </summary>
        private void datagrid1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DataGridDoubleClickCommand.Execute(new object[] { sender, e });
        }

        private void datagrid1_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            DataGridRightClickCommand.Execute(new object[] { sender, e });
        }

        public ICommand DefaultDataGridDoubleClickCommand
        {
            get
            {
                // Builds a new command on each read of the property.
                return new DelegateCommand<DataGrid, MouseButtonEventArgs>(
                    (s, e) =>
                    {
                        // Walks up the visual parents from the clicked element; a double-click on
                        // a header or on empty grid space reaches no DataGridRow and is ignored.
                        DependencyObject i = (DependencyObject)e.OriginalSource;
                        while (i != null)
                        {
                            if (i is DataGridRow)
                            {
                                break;
                            }
                            i = ViewHelper.GetParentObject(i);
                        }
                        if (i == null)
                        {
                            return;
                        }
                        if (s != null)
                        {
                            // Takes the grid's selected item instead of the row that was found,
                            // relying on the click having already selected that row.
                            IndexInfo symbol = s.SelectedItem as IndexInfo;
                            if (symbol != null && symbol.Symbol != null)
                            {
                                // Opens the tendency window for the row's symbol, owned by this
                                // window.
                                SymbolTendencyWindow.Show(symbol.Symbol, this.Window);
                            }
                        }
                    });
            }
        }


        /// <summary>
        /// 数据行右击时发生的命令
        /// </summary>
        public static readonly DependencyProperty DataGridRightClickCommandProperty = DependencyProperty.Register(
            "DataGridRightClickCommand", typeof(ICommand), typeof(IndexQuotationTable), new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        public ICommand DataGridRightClickCommand
        {
            get { return (ICommand)GetValue(DataGridRightClickCommandProperty); }
            set { SetValue(DataGridRightClickCommandProperty, value); }
        }

        public ICommand DefaultDataGridRightClickCommand
        {
            get
            {
                return new DelegateCommand<DataGrid, MouseButtonEventArgs>(
                    (s, e) =>
                    {
                        // A pending IsClickPrice consumes exactly one right-click and then clears
                        // itself.
                        if (IsClickPrice)
                        {
                            IsClickPrice = false;
                            return;
                        }
                        // As in the double-click command, only right-clicks inside a DataGridRow
                        // open the menu.
                        DependencyObject i = (DependencyObject)e.OriginalSource;
                        while (i != null)
                        {
                            if (i is DataGridRow)
                            {
                                break;
                            }
                            i = ViewHelper.GetParentObject(i);
                        }
                        if (i == null)
                        {
                            return;
                        }
                        // The menu is looked up as the resource "contextmenu"; giving it the row's
                        // item as DataContext makes its bindings act on that row, and it is placed
                        // against the row element.
                        ContextMenu menu = this.TryFindResource("contextmenu") as ContextMenu;
                        if (menu != null)
                        {
                            menu.DataContext = (i as DataGridRow).Item;
                            menu.PlacementTarget = i as UIElement;
                            menu.IsOpen = true;
                        }
                    });
            }
        }
        /// <summary>
        /// Opens the group list dialog for any non-null symbol; the symbol is not passed to the
        /// dialog.
        /// </summary>
        public ICommand AddToGroup
        {
            get
            {
                return new DelegateCommand<SymbolBase>(
                    (cc) =>
                    {
                        if (cc != null)
                        {
                            SelfStockGroupList selfStockGroupList = new SelfStockGroupList();
                            selfStockGroupList.ShowDialog(Window);
                        }
                    });
            }
        }

        /// <summary>
        /// Same behaviour as AddToGroup: a non-null symbol opens a fresh group list dialog, and the
        /// symbol is not handed to it.
        /// </summary>
        public ICommand DeleteFromGroup
        {
            get
            {
                return new DelegateCommand<SymbolBase>(
                    (cc) =>
                    {
                        if (cc != null)
                        {
                            SelfStockGroupList selfStockGroupList = new SelfStockGroupList();
                            selfStockGroupList.ShowDialog(Window);
                        }
                    });
            }
        }
    }
}
