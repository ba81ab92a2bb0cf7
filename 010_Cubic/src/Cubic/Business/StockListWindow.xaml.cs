/*
 * A symbol picker window. Typing filters symbols from the quotation centre, or from SymbolsSource
 * when that is set. Choosing a tree node lists one category instead. A filter run adds its first
 * 20 matches at once and queues the rest on the dispatcher at background priority. Each queued add
 * is tagged with a run number from ChangedTime and is dropped if a newer run has started. Enter,
 * or a double-click on a row, stores the chosen symbol in Result, sets DialogResult to true and
 * closes the host window. The window also closes when it loses activation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Cubic.Quotation;
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;
using System.Windows.Media;

namespace Cubic.Business
{
    /// <summary>
    /// 证券选择器证券选择窗口
    /// </summary>
    public partial class StockListWindow : WindowBase
    {
        #region dependency properties initialization
        /// <summary>
        /// 依赖属性-<see cref="StockList"/>的描述
        /// </summary>
        public static readonly DependencyProperty StockListProperty =
            DependencyProperty.Register("StockList", typeof(ObservableCollection<SymbolBase>), typeof(StockListWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 依赖属性-<see cref="InputText"/>的描述
        /// </summary>
        public static readonly DependencyProperty InputTextProperty =
            DependencyProperty.Register("InputText", typeof(string), typeof(StockListWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Row of StockList treated as the current choice. The key commands move it and clamp it to
        /// the list bounds.
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex", typeof(int), typeof(StockListWindow), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Shown only when IsContainsIndex is true at first activation.
        /// </summary>
        public static readonly DependencyProperty IndexVisibilityProperty =
            DependencyProperty.Register("IndexVisibility", typeof(Visibility), typeof(StockListWindow), new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));
        public static readonly DependencyProperty ListDoubleClickCommandProperty =
            DependencyProperty.Register("ListDoubleClickCommand", typeof(ICommand), typeof(StockListWindow), new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));
        public static readonly DependencyProperty KeyDownCommandProperty =
            DependencyProperty.Register("KeyDownCommand", typeof(ICommand), typeof(StockListWindow), new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));
        #endregion

        #region public propeties
        /// <summary>
        /// <para>Name: StockList</para>
        /// <para>Type: ObservableCollection&lt;SymbolBase&gt;</para>
        /// <para>依赖属性<see cref="StockListProperty"/>的CLR包装器</para>
        /// </summary>
        public ObservableCollection<SymbolBase> StockList
        {
            get { return (ObservableCollection<SymbolBase>)GetValue(StockListProperty); }
            set { SetValue(StockListProperty, value); }
        }
        /// <summary>
        /// <para>Name: InputText</para>
        /// <para>Type: string</para>
        /// <para>依赖属性<see cref="InputTextProperty"/>的CLR包装器</para>
        /// </summary>
        public string InputText
        {
            get { return (string)GetValue(InputTextProperty); }
            set { SetValue(InputTextProperty, value); }
        }
        public event PropertyChangedHandler InputTextChanged;
        /// <summary>
        /// <para>Name: SelectedIndex</para>
        /// <para>Type: int</para>
        /// <para>依赖属性<see cref="SelectedIndexProperty"/>的CLR包装器</para>
        /// </summary>
        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }
        /// <summary>
        /// When set, replaces QuotationCenter.AllSymbols for category lists, index lists and text
        /// filtering. In the category lists, StockExchList is then not applied.
        /// </summary>
        public List<SymbolBase> SymbolsSource;
        /// <summary>
        /// Lets index symbols through the text filter next to stocks. It must be set before first
        /// activation to show the index column.
        /// </summary>
        public bool IsContainsIndex;
        public Visibility IndexVisibility
        {
            get { return (Visibility)GetValue(IndexVisibilityProperty); }
            set { SetValue(IndexVisibilityProperty, value); }
        }
        public event PropertyChangedHandler IndexVisibilityChanged;
        #endregion

        #region constructors
        /// <summary>
        /// 初始化<see cref="StockListWindow"/>类的新实例
        /// </summary>
        public StockListWindow()
        {
            // The XAML is loaded before any property is set, so the named elements exist once the
            // window is first activated.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("StockListWindow.xaml", UriKind.Relative));
            StockList = new ObservableCollection<SymbolBase>();
            ListDoubleClickCommand = DefaultListDoubleClickCommand;
            KeyDownCommand = DefaultKeyDownCommand;
            // Every change of the input text rebuilds StockList through this handler.
            InputTextChanged += StockListWindow_InputTextChanged;
        }
        #endregion
        TreeView MyTree { get; set; }
        /// <summary>
        /// The tree and the grid are looked up here. The navigation keys use dg, so they depend on
        /// this having run.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            MyTree = this.GetElementByName<TreeView>("MyTreeView");
            MyTree.SelectedItemChanged += MyTree_SelectedItemChanged;
            dg = this.GetElementByName<DataGrid>("datagrid");
            if (IsContainsIndex)
                IndexVisibility = Visibility.Visible;
        }

        DataGrid dg;

        private void datagrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ListDoubleClickCommand.Execute(new object[] { sender, e });
        }

        private void InputBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            KeyDownCommand.Execute(new object[] { sender, e });
        }
        /// <summary>
        /// Compares the selected node's header text with fixed category labels. Each stock category
        /// calls SetSymbolList with its Type codes and, for some, a list of allowed TradeType
        /// codes. Any other header empties the list.
        /// </summary>
        void MyTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            TreeViewItem item = MyTree.SelectedItem as TreeViewItem;
            string txt = item.Header.ToString();
            if (txt == "股票")
            {
                List<string> stktype = new List<string>() { "A0", "C0" };
                SetSymbolList(stktype, new List<string>() { "A0", "A1", "A5" });
            }
            else if (txt == "债券")
            {
                SetSymbolList(new List<string>() { "A1" });
            }
            else if (txt == "投资基金")
            {
                SetSymbolList(new List<string>() { "A2" });
            }
            else if (txt == "开放基金")
            {
                SetSymbolList(new List<string>() { "A3" });
            }
            else if (txt == "ETF基金")
            {
                List<string> stktype = new List<string>() { "A4" };
                SetSymbolList(stktype, new List<string>() { "A0" });
            }
            else if (txt == "指数")
            {
                // Index symbols are taken without the StockExchList restriction, from
                // SymbolsSource when set and from all symbols otherwise.
                StockList.Clear();
                IEnumerable<SymbolBase> list = null;
                if (SymbolsSource != null)
                    list = from x in SymbolsSource where x.SymbolType == SymbolType.Index select x;
                else
                    list = from x in BusinessCenter.QuotationCenter.AllSymbols where x.SymbolType == SymbolType.Index select x;
                foreach (var t in list)
                    StockList.Add(t);
                SelectedIndex = 0;
            }
            else
            {
                StockList.Clear();
            }

        }
        /// <summary>
        /// Run counter behind ChangedTime. Queued adds compare their tag with this field directly,
        /// because reading the property would advance the counter.
        /// </summary>
        long changedtime = 0;
        /// <summary>
        /// Each read advances the counter by two and returns the new value: from 0 it increments to
        /// 1, left is 1, the field becomes 2, and 2 is returned. When the intermediate value
        /// reaches long.MaxValue, the field resets to 0.
        /// </summary>
        private long ChangedTime
        {
            get
            {
                this.changedtime++;
                long left = this.changedtime;
                this.changedtime = left + 1L;
                if (left == long.MaxValue)
                {
                    this.changedtime = 0L;
                }
                return this.changedtime;
            }
        }
        /// <summary>
        /// The predicate rejects TradeType "B8" and Type "UD". It also rejects stocks whose
        /// exchange is not in a non-empty StockExchList. Otherwise it accepts stocks, and indexes
        /// too when IsContainsIndex is set.
        /// </summary>
        private void StockListWindow_InputTextChanged()
        {
            StockList.Clear();
            var symbols = QuotationCenter.QuotCenter.FilterSymbols(InputText,
                x => !(x.TradeType == "B8" || x.Type == "UD" || (x.SymbolType == SymbolType.Stock && StockExchList.Count > 0 && !StockExchList.Contains(x.ExchID))) && ((!IsContainsIndex && x.SymbolType == SymbolType.Stock) || (IsContainsIndex && (x.SymbolType == SymbolType.Stock || x.SymbolType == SymbolType.Index))), SymbolsSource);
            if (symbols != null)
            {
                // The run number is read once per run, so every queued add from this run shares
                // it. Example: a run gets 2 and queues items 21 onward with tag 2. The next
                // keystroke reads 4, so those pending adds see a mismatch and skip.
                long temptime = ChangedTime;
                foreach (var item in symbols)
                {
                    // The first 20 matches appear immediately. The rest are added at background
                    // priority so the window stays responsive on large results.
                    if (StockList.Count < 20)
                    {
                        StockList.Add(item);
                    }
                    else
                    {
                        var tempitem = new { Time = temptime, Symbol = item };
                        CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            if (tempitem.Time == this.changedtime)
                            {
                                StockList.Add(tempitem.Symbol);
                            }
                        }), System.Windows.Threading.DispatcherPriority.Background);
                    }
                }
            }
            // Reset to the first row after every run, even when nothing matched.
            SelectedIndex = 0;
        }
        
        /// <summary>
        /// Exchange IDs allowed for stocks. An empty list applies no exchange restriction.
        /// </summary>
        public readonly List<char> StockExchList = new List<char>();
        #region private methods
        /// <summary>
        /// A null tradetype accepts any TradeType. The exchange restriction applies only when
        /// SymbolsSource is null.
        /// </summary>
        private void SetSymbolList(List<string> stktype, List<string> tradetype = null)
        {
            StockList.Clear();
            IEnumerable<SymbolBase> list = null;
            if (SymbolsSource != null)
                list = from x in SymbolsSource where x.SymbolType == SymbolType.Stock && stktype.Contains(x.Type) && (tradetype == null || tradetype.Contains(x.TradeType)) select x;
            else
                list = from x in BusinessCenter.QuotationCenter.AllSymbols where StockExchList.Count == 0 || StockExchList.Contains(x.ExchID) where x.SymbolType == SymbolType.Stock && stktype.Contains(x.Type) && (tradetype == null || tradetype.Contains(x.TradeType)) select x;
            foreach (var t in list)
                StockList.Add(t);
            SelectedIndex = 0;
        }
        #endregion
        /// <summary>
        /// Makes sure the Deactivated handler is attached only once, since keyboard focus can
        /// arrive many times.
        /// </summary>
        bool IsFirst = true;
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (Window != null && IsFirst)
            {
                Window.Deactivated += Window_Deactivated;
                IsFirst = false;
            }
        }

        /// <summary>
        /// Closes the picker when the user activates another window, but only while it is still
        /// visible.
        /// </summary>
        void Window_Deactivated(object sender, EventArgs e)
        {
            if (Window.IsVisible == true)
                Window.Close();
        }
        #region dependency properties
        /// <summary>
        /// <para>Name: ListDoubleClickCommand</para>
        /// <para>Type: ICommand</para>
        /// <para>依赖属性<see cref="ListDoubleClickCommandProperty"/>的CLR包装器</para>
        /// </summary>
        public ICommand ListDoubleClickCommand
        {
            get { return (ICommand)GetValue(ListDoubleClickCommandProperty); }
            set { SetValue(ListDoubleClickCommandProperty, value); }
        }
        /// <summary>
        /// <para>Name: DefaultListDoubleClickCommand</para>
        /// <para>Type: ICommand</para>
        /// <para>ListDoubleClickCommand依赖属性的默认命令</para>
        /// </summary>
        public ICommand DefaultListDoubleClickCommand
        {
            get
            {
                // Walks up the visual tree from the clicked element to its DataGridRow. A
                // double-click on a header or an empty area finds no row and does nothing.
                return new DelegateCommand<DataGrid, MouseButtonEventArgs>((s, e) =>
                {
                    DependencyObject originalSource = (DependencyObject)e.OriginalSource;
                    while (originalSource != null && !(originalSource is DataGridRow))
                    {
                        originalSource = VisualTreeHelper.GetParent(originalSource);
                    }
                    if (originalSource == null) return;
                    DataGridRow dr = originalSource as DataGridRow;
                    SymbolBase symbol = dr.Item as SymbolBase;
                    if (symbol != null)
                    {
                        // DialogResult and Result are set before the window closes, so the caller
                        // can read them after the dialog returns.
                        DialogResult = true;
                        Result = symbol;
                        if (Window != null)
                            Window.Close();
                    }
                });
            }
        }
        /// <summary>
        /// <para>Name: KeyDownCommand</para>
        /// <para>Type: ICommand</para>
        /// <para>依赖属性<see cref="KeyDownCommandProperty"/>的CLR包装器</para>
        /// </summary>
        public ICommand KeyDownCommand
        {
            get { return (ICommand)GetValue(KeyDownCommandProperty); }
            set { SetValue(KeyDownCommandProperty, value); }
        }
        /// <summary>
        /// <para>Name: DefaultKeyDownCommand</para>
        /// <para>Type: ICommand</para>
        /// <para>KeyDownCommand依赖属性的默认命令</para>
        /// </summary>
        public ICommand DefaultKeyDownCommand
        {
            get
            {
                return new DelegateCommand<TextBox, KeyEventArgs>((s, e) =>
                {
                    if (e.Key == Key.Enter)
                    {
                        // Enter does nothing when the list is empty or the index is out of range.
                        // The key is marked handled only when a host window exists.
                        if (SelectedIndex < 0 || SelectedIndex >= StockList.Count)
                            return;
                        SymbolBase symbol = StockList[SelectedIndex];
                        if (symbol != null)
                        {
                            DialogResult = true;
                            Result = symbol;
                            if (Window != null)
                            {
                                e.Handled = true;
                                Window.Close();
                            }
                        }
                    }
                    else if (e.Key == Key.Down)
                    {
                        // Moves down one row and clamps to the last row. With an empty list the
                        // clamp gives -1.
                        SelectedIndex += 1;
                        if (SelectedIndex > StockList.Count - 1)
                            SelectedIndex = StockList.Count - 1;
                        if (dg.SelectedItem != null)
                            dg.ScrollIntoView(dg.SelectedItem);
                        e.Handled = true;
                    }
                    else if (e.Key == Key.Up)
                    {
                        SelectedIndex -= 1;
                        if (SelectedIndex < 0)
                            SelectedIndex = 0;
                        if (dg.SelectedItem != null)
                            dg.ScrollIntoView(dg.SelectedItem);
                        e.Handled = true;
                    }
                    else if (e.Key == Key.Next)
                    {
                        // Next is Page Down. It moves ten rows and clamps: with 15 rows, index 8
                        // gives 18, which is clamped to 14.
                        SelectedIndex += 10;
                        if (SelectedIndex > StockList.Count - 1)
                            SelectedIndex = StockList.Count - 1;
                        if (dg.SelectedItem != null)
                            dg.ScrollIntoView(dg.SelectedItem);
                        e.Handled = true;
                    }
                    else if (e.Key == Key.Prior)
                    {
                        // Prior is Page Up. It moves ten rows back and clamps at 0: index 4 gives
                        // -6, which becomes 0.
                        SelectedIndex -= 10;
                        if (SelectedIndex < 0)
                            SelectedIndex = 0;
                        if (dg.SelectedItem != null)
                            dg.ScrollIntoView(dg.SelectedItem);
                        e.Handled = true;
                    }
                });
            }
        }
        #endregion

        /// <summary>
        /// Set only together with DialogResult = true, by Enter or a row double-click. Otherwise it
        /// stays null.
        /// </summary>
        public SymbolBase Result { get; private set; }
    }
}
