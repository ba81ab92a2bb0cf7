/*
 * Two pop-up pickers let the user choose a futures or an index symbol and return it through
 * Result, with DialogResult set to true. FuturesListWindow fills FuturesList by selected exchange
 * or by typed text. It draws from SymbolsSource when that is set, otherwise from the quotation
 * center's full symbol set. The first 20 matches are added at once; the rest are queued on the
 * dispatcher at background priority, each tagged with a counter value so that a newer refresh
 * discards stale queued adds. Both windows build their lists when first activated, close when
 * their host window loses activation, and pick a row on double-click; the futures picker also
 * takes Enter, arrow and page keys from its input box.
 */
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Cubic.Business
{
    public partial class FuturesListWindow : WindowBase
    {
        /// <summary>
        /// Bound list shown in the grid. The constructor replaces the null default with an empty
        /// collection, and both refresh handlers clear and refill that same instance rather than
        /// assigning a new one.
        /// </summary>
        public static readonly DependencyProperty FuturesListProperty = DependencyProperty.Register("FuturesList", typeof(ObservableCollection<SymbolBase>), typeof(FuturesListWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new System.Windows.PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));

        /// <summary>
        /// Pairs of exchange ID and display name, built in OnFirstActived from the futures
        /// exchanges the quotation center reports.
        /// </summary>
        public static readonly DependencyProperty ExchListProperty = DependencyProperty.Register("ExchList", typeof(List<Tuple<char, string>>), typeof(FuturesListWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new System.Windows.PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));

        /// <summary>
        /// Exchange whose futures FuturesListWindow_SelectedExchIDChanged lists; the constructor
        /// wires that handler to this property's change event.
        /// </summary>
        public static readonly DependencyProperty SelectedExchIDProperty = DependencyProperty.Register("SelectedExchID", typeof(char), typeof(FuturesListWindow), new FrameworkPropertyMetadata('\0', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new System.Windows.PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));

        /// <summary>
        /// Search text handed to FilterSymbols by FuturesListWindow_InputTextChanged.
        /// </summary>
        public static readonly DependencyProperty InputTextProperty = DependencyProperty.Register("InputText", typeof(string), typeof(FuturesListWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new System.Windows.PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));
        /// <summary>
        /// Row position in FuturesList. The key handler moves and clamps it, and Enter reads it
        /// only after a range check.
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register("SelectedIndex", typeof(int), typeof(FuturesListWindow), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new System.Windows.PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));

        /// <summary>
        /// Optional symbol pool; when it is non-null, it is searched instead of the quotation
        /// center's symbols.
        /// </summary>
        public List<SymbolBase> SymbolsSource;

        public ObservableCollection<SymbolBase> FuturesList
        {
            get { return (ObservableCollection<SymbolBase>)GetValue(FuturesListProperty); }
            set { SetValue(FuturesListProperty, value); }
        }

        public List<Tuple<char, string>> ExchList
        {
            get { return (List<Tuple<char, string>>)GetValue(ExchListProperty); }
            set { SetValue(ExchListProperty, value); }
        }

        public event PropertyChangedHandler ExchListChanged;

        public char SelectedExchID
        {
            get { return (char)GetValue(SelectedExchIDProperty); }
            set { SetValue(SelectedExchIDProperty, value); }
        }

        public event PropertyChangedHandler SelectedExchIDChanged;

        /// <summary>
        /// Set together with DialogResult = true just before closing, so it stays null when the
        /// window closes through deactivation.
        /// </summary>
        public SymbolBase Result
        {
            get;
            private set;
        }

        public string InputText
        {
            get { return (string)GetValue(InputTextProperty); }
            set { SetValue(InputTextProperty, value); }
        }

        public event PropertyChangedHandler InputTextChanged;

        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        /// <summary>
        /// Optional whitelist of exchange IDs. Empty means every futures exchange; otherwise it
        /// narrows ExchList and the text search.
        /// </summary>
        public readonly List<char> FutureExchList = new List<char>();

        /// <summary>
        /// Guards the one-time Deactivated subscription in OnGotKeyboardFocus.
        /// </summary>
        private bool IsFirst = true;
        /// <summary>
        /// Loads the XAML, installs the default commands, creates FuturesList before any handler
        /// can clear it, and wires the text and exchange change events to the two refresh handlers.
        /// </summary>
        public FuturesListWindow()
        {
            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("FuturesListWindow.xaml", UriKind.Relative));
            ListDoubleClickCommand = DefaultListDoubleClickCommand;
            KeyDownCommand = DefaultKeyDownCommand;
            FuturesList = new ObservableCollection<SymbolBase>();
            InputTextChanged += FuturesListWindow_InputTextChanged;
            SelectedExchIDChanged += FuturesListWindow_SelectedExchIDChanged;
        }

        private void FuturesListWindow_SelectedExchIDChanged()
        {
            FuturesList.Clear();
            IEnumerable<SymbolBase> fsymbols = null;
            if (SymbolsSource != null)
            {
                fsymbols = SymbolsSource.Where(x => x.ExchID == SelectedExchID && x.SymbolType == SymbolType.Future);
            }
            else
            { 
                fsymbols = QuotationCenter.QuotCenter.AllSymbols.Where(x => x.ExchID == SelectedExchID && x.SymbolType == SymbolType.Future);
            }
            
            // Stamp for this refresh. Reading ChangedTime advances the counter, so items still
            // queued from an earlier refresh see a different changedtime and skip their add.
            var time = ChangedTime;
            if (fsymbols != null && fsymbols.Any())
            {
                foreach (var s in fsymbols)
                {
                    // Only the first 20 matches go in synchronously; for example, 75 matches give
                    // 20 rows now and 55 queued background adds.
                    if (FuturesList.Count < 20)
                    {
                        FuturesList.Add(s);
                    }
                    else
                    {
                        var tempitem = new { Time = time, Symbol = s };
                        CommonDispatcher.Dispatcher.BeginInvoke(new System.Action(() => {
                            // Compares against the field, not the ChangedTime property, because
                            // reading the property would advance the counter again and reject
                            // every queued item.
                            if (tempitem.Time == changedtime)
                            {                                
                                FuturesList.Add(tempitem.Symbol);
                            }                            
                        }), System.Windows.Threading.DispatcherPriority.Background);
                    }
                }
                // Reset only when there were matches; with none, SelectedIndex keeps its previous
                // value while the list is empty.
                SelectedIndex = 0;                
            }
        }

        private long changedtime;
        /// <summary>
        /// Each read advances changedtime by two and returns the new value: starting from 0, the
        /// first read returns 2 and the next returns 4. When the value before the second increment
        /// equals long.MaxValue, the counter is set to 0.
        /// </summary>
        private long ChangedTime
        {
            get
            {
                changedtime++;
                unchecked
                {
                    if (changedtime++ == long.MaxValue)
                    {
                        changedtime = 0;
                    }
                }
                return changedtime;

            }
        }

        /// <summary>
        /// Refills from FilterSymbols using the typed text, keeping futures on a FutureExchList
        /// exchange (any exchange when that list is empty) and drawing on SymbolsSource. It ignores
        /// SelectedExchID and uses the same scheme of 20 rows now and the rest in the background.
        /// </summary>
        private void FuturesListWindow_InputTextChanged()
        {
            FuturesList.Clear();
            var fsymbols = QuotationCenter.QuotCenter.FilterSymbols(InputText,
                x => (x.SymbolType == SymbolType.Future && (FutureExchList.Count == 0 || FutureExchList.Contains(x.ExchID))), SymbolsSource);
            var time = ChangedTime;
            if (fsymbols != null && fsymbols.Any())
            {
                foreach (var s in fsymbols)
                {
                    if (FuturesList.Count < 20)
                    {
                        FuturesList.Add(s);
                    }
                    else
                    {
                        var tempitem = new { Time = time, Symbol = s };
                        CommonDispatcher.Dispatcher.BeginInvoke(new System.Action(() => {
                            if (tempitem.Time == changedtime)
                            {
                                FuturesList.Add(tempitem.Symbol);
                            }
                        }), System.Windows.Threading.DispatcherPriority.Background);
                    }
                }
                SelectedIndex = 0;
            }
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // The grid is located before the design-mode check, so dg is set even in the designer.
            dg = this.GetElementByName<System.Windows.Controls.DataGrid>("datagrid");
            // In the designer it stops here: no exchange list or symbols are loaded.
            if (ViewHelper.IsInDesignMode)
                return;
            {
                if (FutureExchList.Count>0)
                {
                    var exchanges = new List<Tuple<char, string>>();
                    // Intersect keeps only whitelisted IDs that the quotation center also reports,
                    // in whitelist order and without duplicates; for example, whitelist [A, B, X]
                    // against center [B, A] gives [A, B].
                    var exchIds = FutureExchList.Intersect(BusinessCenter.QuotationCenter.GetAllFExchID());
                    foreach (var exchId in exchIds)
                    {
                        // Display name comes from the "ExchID" entry in GlobalConst for this ID.
                        exchanges.Add(new Tuple<char, string>(exchId, GlobalConst.TransGlobalConstById("ExchID", exchId.ToString())));
                    } 
                    ExchList = exchanges;              
                }
                else
                {                                   
                    var exchanges = new List<Tuple<char, string>>();
                    var exchIds = BusinessCenter.QuotationCenter.GetAllFExchID();
                    foreach (var exchId in exchIds)
                    {
                        exchanges.Add(new Tuple<char, string>(exchId, GlobalConst.TransGlobalConstById("ExchID", exchId.ToString())));
                    } 
                    ExchList = exchanges;    
                }                
            }
            // Fills the grid for the current SelectedExchID once the exchange list exists.
            FuturesListWindow_SelectedExchIDChanged();
        }

        protected override void OnGotKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            // Deactivated is attached on the first keyboard focus that finds a host Window, and
            // IsFirst keeps it from being attached twice.
            if (Window != null && IsFirst)
            {
                Window.Deactivated += Window_Deactivated;
                IsFirst = false;
            }
        }

        void Window_Deactivated(object sender, EventArgs e)
        {
            // Closes the picker when its host window loses activation, such as a click elsewhere,
            // but only while that window is still visible.
            if (Window.IsVisible)
            {
                Window.Close();
            }
        }

        public ICommand ListDoubleClickCommand
        {
            get { return (ICommand)GetValue(ListDoubleClickCommandProperty); }
            set { SetValue(ListDoubleClickCommandProperty, value); }
        }

        public static readonly DependencyProperty ListDoubleClickCommandProperty = DependencyProperty.Register("ListDoubleClickCommand", typeof(ICommand), typeof(FuturesListWindow), new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        /// <summary>
        /// Each read returns a new command instance; the constructor reads it once.
        /// </summary>
        public ICommand DefaultListDoubleClickCommand
        {
            get
            {
                return new DelegateCommand<System.Windows.Controls.DataGrid, System.Windows.Input.MouseButtonEventArgs>(new System.Action<System.Windows.Controls.DataGrid, System.Windows.Input.MouseButtonEventArgs>((System.Windows.Controls.DataGrid s, System.Windows.Input.MouseButtonEventArgs e) => {
                    // Walks up the visual tree from the clicked element to its DataGridRow. A
                    // click outside any row, such as on a header, reaches null and does nothing.
                    DependencyObject source = (DependencyObject)e.OriginalSource;
                    while (source != null && !(source is System.Windows.Controls.DataGridRow))
                        source = VisualTreeHelper.GetParent(source);
                    if (source == null)
                        return;
                    // Takes the symbol from the clicked row's own item, not from the grid's
                    // selection, then closes through Close() without checking Window.
                    SymbolBase item = (source as System.Windows.Controls.DataGridRow).Item as SymbolBase;
                    if (item != null)
                    {
                        this.DialogResult = true;
                        this.Result = item;
                        this.Close();
                    }
                }));
            }
        }

        public ICommand KeyDownCommand
        {
            get { return (ICommand)GetValue(KeyDownCommandProperty); }
            set { SetValue(KeyDownCommandProperty, value); }
        }

        public static readonly DependencyProperty KeyDownCommandProperty = DependencyProperty.Register("KeyDownCommand", typeof(ICommand), typeof(FuturesListWindow), new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        /// <summary>
        /// Grid found by name in OnFirstActived. The arrow and page keys scroll it, so they depend
        /// on the window having been activated first.
        /// </summary>
        System.Windows.Controls.DataGrid dg;

        private void datagrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Forwards the event to the bindable command, packing sender and args into one array
            // for its two-parameter delegate.
            ListDoubleClickCommand.Execute(new object[] { sender, e });
        }

        private void InputBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Same forwarding as the double-click handler, for keys pressed in the input box.
            KeyDownCommand.Execute(new object[] { sender, e });
        }

        public ICommand DefaultKeyDownCommand
        {
            get
            {
                return new DelegateCommand<System.Windows.Controls.TextBox , System.Windows.Input.KeyEventArgs>(new System.Action<System.Windows.Controls.TextBox, System.Windows.Input.KeyEventArgs>((System.Windows.Controls.TextBox s, System.Windows.Input.KeyEventArgs e) => {
                    if (e.Key == Key.Return)
                    {
                        // Enter accepts the highlighted row only when SelectedIndex lies within
                        // FuturesList. The event is marked handled and the window closed only when
                        // a host Window exists.
                        if (SelectedIndex >= 0 && SelectedIndex < FuturesList.Count)
                        {
                            var item = FuturesList[SelectedIndex];
                            if (item != null)
                            {
                                this.DialogResult = true;
                                this.Result = item;
                                if (this.Window != null)
                                {
                                    e.Handled = true;
                                    Window.Close();
                                }                               
                            }
                        }
                        
                    }
                    else if (e.Key == Key.Down)
                    {
                        // Down moves one row and clamps to the last row; for example, with 5 rows
                        // at index 4 it becomes 5, then 4. With an empty list the clamp yields -1.
                        this.SelectedIndex += 1;
                        if (this.SelectedIndex > FuturesList.Count - 1)
                        {
                            this.SelectedIndex = FuturesList.Count - 1;
                        }
                        // Keeps the newly selected row visible after the index change.
                        this.dg.ScrollIntoView(this.dg.SelectedItem);
                        e.Handled = true; 
                    }
                    else if (e.Key == Key.Up)
                    {
                        // Up moves one row and stops at 0.
                        this.SelectedIndex -= 1;
                        if (this.SelectedIndex < 0)
                        {
                            this.SelectedIndex = 0;
                        }
                        this.dg.ScrollIntoView(this.dg.SelectedItem);
                        e.Handled = true;                        
                    }
                    else if (e.Key == Key.Next)
                    {
                        // Key.Next is Page Down. It jumps 10 rows and clamps; for example, index
                        // 15 of 20 rows becomes 25, then 19.
                        this.SelectedIndex += 10;
                        if (this.SelectedIndex > FuturesList.Count - 1)
                        {
                            this.SelectedIndex = FuturesList.Count - 1;
                        }
                        this.dg.ScrollIntoView(this.dg.SelectedItem);
                        e.Handled = true; 
                    }
                    else if (e.Key == Key.Prior)
                    {
                        // Key.Prior is Page Up. It jumps back 10 rows and stops at 0; for example,
                        // index 4 becomes -6, then 0.
                        this.SelectedIndex -= 10;
                        if (this.SelectedIndex < 0)
                        {
                            this.SelectedIndex = 0;
                        }
                        this.dg.ScrollIntoView(this.dg.SelectedItem);
                        e.Handled = true;                        
                    }
                }));
            }
        }
    }
}

namespace Cubic.Business
{
    public partial class IndexListWindow : WindowBase
    {
        /// <summary>
        /// Grid contents, created empty in the constructor and filled by Init.
        /// </summary>
        public static readonly DependencyProperty IndexListProperty = DependencyProperty.Register("IndexList", typeof(ObservableCollection<SymbolBase>), typeof(IndexListWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, new System.Windows.PropertyChangedCallback(ControlBase.DefaultPropertyChangedCallback)));

        public ObservableCollection<SymbolBase> IndexList
        {
            get { return (ObservableCollection<SymbolBase>)GetValue(IndexListProperty); }
            set { SetValue(IndexListProperty, value); }
        }

        /// <summary>
        /// Optional symbol pool; when it is non-null, Init reads it instead of the quotation
        /// center's symbols.
        /// </summary>
        public List<SymbolBase> SymbolsSource;
        public SymbolBase Result
        {
            get;
            private set;
        }

        private bool IsFirst = true;
        /// <summary>
        /// Unlike the futures picker, this window installs only the double-click command and has no
        /// key handling.
        /// </summary>
        public IndexListWindow()
        {
            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("IndexListWindow.xaml", UriKind.Relative));
            ListDoubleClickCommand = DefaultListDoubleClickCommand;
            IndexList = new ObservableCollection<SymbolBase>();
        }

        private void datagrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ListDoubleClickCommand.Execute(new object[] { sender, e });
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            Init();
        }

        /// <summary>
        /// Appends every index symbol with no 20-row cap or background queue. It does not clear
        /// IndexList first, so it relies on running once from OnFirstActived.
        /// </summary>
        private void Init()
        {
            IEnumerable<SymbolBase> isymbols = null;
            if (SymbolsSource != null)
            {
                isymbols = SymbolsSource.Where(x => x.SymbolType == SymbolType.Index);
            }
            else
            {
                isymbols = QuotationCenter.QuotCenter.AllSymbols.Where(x => x.SymbolType == SymbolType.Index); 
            }
            if (isymbols != null)
            {
                foreach (var s in isymbols)
                {
                    this.IndexList.Add(s); 
                }
            }
        }

        protected override void OnGotKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            // Same one-time Deactivated subscription as in the futures picker.
            if (Window != null && IsFirst)
            {
                Window.Deactivated += Window_Deactivated;
                IsFirst = false;
            }
        }

        void Window_Deactivated(object sender, EventArgs e)
        {
            if (Window.IsVisible)
            {
                Window.Close();
            }
        }

        public ICommand ListDoubleClickCommand
        {
            get { return (ICommand)GetValue(ListDoubleClickCommandProperty); }
            set { SetValue(ListDoubleClickCommandProperty, value); }
        }

        public static readonly DependencyProperty ListDoubleClickCommandProperty = DependencyProperty.Register("ListDoubleClickCommand", typeof(ICommand), typeof(IndexListWindow), new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        public ICommand DefaultListDoubleClickCommand
        {
            get
            {
                return new DelegateCommand<System.Windows.Controls.DataGrid, System.Windows.Input.MouseButtonEventArgs>(new System.Action<System.Windows.Controls.DataGrid, System.Windows.Input.MouseButtonEventArgs>((System.Windows.Controls.DataGrid s, System.Windows.Input.MouseButtonEventArgs e) =>
                {
                    // Here the row walk only confirms that the click landed on a row. The chosen
                    // symbol comes from the grid's SelectedIndex, range-checked against IndexList.
                    DependencyObject source = (DependencyObject)e.OriginalSource;
                    while (source != null && !(source is System.Windows.Controls.DataGridRow))
                        source = ViewHelper.GetParentObject(source);
                    if (source == null)
                        return;
                    if (s.SelectedIndex>=0 && s.SelectedIndex < IndexList.Count)
                    {
                        SymbolBase item = IndexList[s.SelectedIndex];
                        if (item != null)
                        {
                            this.DialogResult = true;
                            this.Result = item;
                            // Result and DialogResult are set even when no host Window exists, but
                            // the window is closed only when one does.
                            if (Window != null)
                            {
                                Window.Close();
                            }
                        }
                    }
                }));
            }
        }
    }
}
