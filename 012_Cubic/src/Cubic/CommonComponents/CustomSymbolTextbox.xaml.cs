/*
 * Implements a symbol-picking input box. It wraps an InputComboBox loaded from XAML and keeps two
 * dependency properties in step: SymbolID (a server code string) and SelectSymbol (a SymbolBase
 * object). Setting either one updates the other through the handlers wired in the constructor, and
 * a shared isselfchanged flag keeps the reverse lookup from running again. The LostFocusAction,
 * SymbolFilterAction and GetSymbolAction delegates filter SourceSymbols into SymbolItems and
 * resolve typed text to a symbol. Enter-key handling and IsInputInvalid decide whether the red
 * invalid border is shown.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Cubic.Business;
using Cubic.Quotation;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using QuadeRia.Controls;

namespace Cubic.CommonComponents
{
    /// <summary>
    /// CustomSymbolTextbox.xaml 的交互逻辑
    /// </summary>
    public class CustomSymbolTextbox : WindowBase
    {
        /// <summary>
        /// Inner input control found by the name "InputTextBox" in the loaded XAML; caret, border
        /// colour and other UI updates are pushed to it.
        /// </summary>
        private InputComboBox _inputComboBox;

        public CustomSymbolTextbox()
        {
            // The XAML must be loaded before the lookup below, because GetElementByName searches
            // the tree that LoadComponent builds.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("CustomSymbolTextbox.xaml", UriKind.Relative));
            this._inputComboBox = this.GetElementByName<InputComboBox>("InputTextBox");

            // In the designer none of the state or handlers below are set up, so SymbolItems stays
            // null there.
            if (!ViewHelper.IsInDesignMode)
            {
                // SymbolItems must exist before any filtering runs, because FindSymbolByID clears
                // it and adds to it.
                SymbolItems = new ObservableCollection<SymbolBase>();
                SymbolIDChanged += new PropertyChangedHandler(CustomSymbolTextbox_SymbolIDChanged);
                // Runs the ID-to-symbol lookup once for the starting SymbolID. SelectSymbolChanged
                // is subscribed only afterwards, so this first run does not write SymbolID back.
                CustomSymbolTextbox_SymbolIDChanged();
                SelectSymbolChanged += new PropertyChangedHandler(CustomSymbolTextbox_SelectSymbolChanged);
                InputTextChanged += new PropertyChangedHandler(OnInputTextChanged);
                IsInputInvalidChanged += new PropertyChangedHandler(OnIsInputInvalidChanged);

                // Copies each new dependency-property value into a plain property that raises
                // OnPropertyChanged.
                ColumnHeaderHeightChanged += () => { ColumnHeaderHeightTransfer = ColumnHeaderHeight; };
                PopupClosedCommandChanged += () => { PopupClosedCommandTransfer = PopupClosedCommand; };
                CaretIndexChanged += new PropertyChangedHandler(CustomSymbolTextbox_CaretIndexChanged);

            }
        }

        /// <summary>
        /// Passes the bound CaretIndex on to the inner input box.
        /// </summary>
        void CustomSymbolTextbox_CaretIndexChanged()
        {
            this._inputComboBox.CaretIndex = this.CaretIndex;
        }

        /// <summary>
        /// Moves the inner box's caret directly without changing the CaretIndex property, so the
        /// two can differ afterwards.
        /// </summary>
        public void SetCaretIndex(int index)
        {
            this._inputComboBox.CaretIndex = index;
        }
        /// <summary>
        /// 标识 SymbolID dependency property。
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID", typeof(string), typeof(CustomSymbolTextbox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// Server code of the chosen symbol. Setting it makes the handler look up a matching
        /// SelectSymbol, unless the change came from SelectSymbol itself.
        /// </summary>
        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }
        public event PropertyChangedHandler SymbolIDChanged;

        /// <summary>
        /// 标识 SourceSymbols dependency property。
        /// </summary>
        public static readonly DependencyProperty SourceSymbolsProperty = DependencyProperty.Register("SourceSymbols", typeof(ObservableCollection<SymbolBase>), typeof(CustomSymbolTextbox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// Pool of symbols that filtering and lookup search. If it is null, FindSymbolByID leaves
        /// SymbolItems unchanged.
        /// </summary>
        public ObservableCollection<SymbolBase> SourceSymbols
        {
            get { return (ObservableCollection<SymbolBase>)GetValue(SourceSymbolsProperty); }
            set { SetValue(SourceSymbolsProperty, value); }
        }

        /// <summary>
        /// 标识 MaxListHeight dependency property。
        /// </summary>
        public static readonly DependencyProperty MaxListHeightProperty = DependencyProperty.Register("MaxListHeight", typeof(double), typeof(CustomSymbolTextbox), new FrameworkPropertyMetadata(150d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public double MaxListHeight
        {
            get { return (double)GetValue(MaxListHeightProperty); }
            set { SetValue(MaxListHeightProperty, value); }
        }

        /// <summary>
        /// 标识 MinListHeight dependency property。
        /// </summary>
        public static readonly DependencyProperty MinListHeightProperty = DependencyProperty.Register("MinListHeight", typeof(double), typeof(CustomSymbolTextbox), new FrameworkPropertyMetadata(40d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public double MinListHeight
        {
            get { return (double)GetValue(MinListHeightProperty); }
            set { SetValue(MinListHeightProperty, value); }
        }

        /// <summary>
        /// 标识 ListWidth dependency property。
        /// </summary>
        public static readonly DependencyProperty ListWidthProperty = DependencyProperty.Register("ListWidth", typeof(double), typeof(CustomSymbolTextbox), new FrameworkPropertyMetadata(145d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public double ListWidth
        {
            get { return (double)GetValue(ListWidthProperty); }
            set { SetValue(ListWidthProperty, value); }
        }

        /// <summary>
        /// 标识 ButtonVisibility dependency property。
        /// </summary>
        public static readonly DependencyProperty ButtonVisibilityProperty = DependencyProperty.Register("ButtonVisibility", typeof(Visibility), typeof(CustomSymbolTextbox), new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public Visibility ButtonVisibility
        {
            get { return (Visibility)GetValue(ButtonVisibilityProperty); }
            set { SetValue(ButtonVisibilityProperty, value); }
        }

        /// <summary>
        /// 标识 IsMoveFocusOnSelectedSymbol dependency property。
        /// </summary>
        public static readonly DependencyProperty IsMoveFocusOnSelectedSymbolProperty = DependencyProperty.Register("IsMoveFocusOnSelectedSymbol", typeof(bool), typeof(CustomSymbolTextbox), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// When true, pressing Enter calls OnEnterKeyDown through the deferred preview path, and
        /// only when a symbol is selected. When false, OnEnterKeyDownAction calls it straight away.
        /// </summary>
        public bool IsMoveFocusOnSelectedSymbol
        {
            get { return (bool)GetValue(IsMoveFocusOnSelectedSymbolProperty); }
            set { SetValue(IsMoveFocusOnSelectedSymbolProperty, value); }
        }

        /// <summary>
        /// 标识 InputText dependency property。
        /// </summary>
        public static readonly DependencyProperty InputTextProperty = DependencyProperty.Register("InputText", typeof(string), typeof(CustomSymbolTextbox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public string InputText
        {
            get { return (string)GetValue(InputTextProperty); }
            set { SetValue(InputTextProperty, value); }
        }
        public event PropertyChangedHandler InputTextChanged;

        /// <summary>
        /// 标识 IsInputInvalid dependency property。
        /// </summary>
        public static readonly DependencyProperty IsInputInvalidProperty = DependencyProperty.Register("IsInputInvalid", typeof(bool), typeof(CustomSymbolTextbox), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// Turns the inner box's border red when true and transparent when false. Clearing
        /// InputText resets it.
        /// </summary>
        public bool IsInputInvalid
        {
            get { return (bool)GetValue(IsInputInvalidProperty); }
            set { SetValue(IsInputInvalidProperty, value); }
        }
        public event PropertyChangedHandler IsInputInvalidChanged;

        /// <summary>
        /// 标识 CaretIndex dependency property。
        /// </summary>
        public static readonly DependencyProperty CaretIndexProperty = DependencyProperty.Register("CaretIndex", typeof(int), typeof(CustomSymbolTextbox), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public int CaretIndex
        {
            get { return (int)GetValue(CaretIndexProperty); }
            set { SetValue(CaretIndexProperty, value); }
        }
        public event PropertyChangedHandler CaretIndexChanged;

        public static readonly DependencyProperty SymbolItemsProperty = DependencyProperty.Register("SymbolItems", typeof(ObservableCollection<SymbolBase>), typeof(CustomSymbolTextbox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// Filtered, code-sorted list that FindSymbolByID rebuilds. It is internal and is created
        /// in the constructor rather than supplied by callers.
        /// </summary>
        internal ObservableCollection<SymbolBase> SymbolItems
        {
            get { return (ObservableCollection<SymbolBase>)GetValue(SymbolItemsProperty); }
            set { SetValue(SymbolItemsProperty, value); }
        }

        /// <summary>
        /// 标识 SelectSymbol dependency property。
        /// </summary>
        public static readonly DependencyProperty SelectSymbolProperty = DependencyProperty.Register("SelectSymbol", typeof(SymbolBase), typeof(CustomSymbolTextbox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// Chosen symbol object. CNSymbol.Empty is treated like null: it clears SymbolID.
        /// </summary>
        public SymbolBase SelectSymbol
        {
            get { return (SymbolBase)GetValue(SelectSymbolProperty); }
            set { SetValue(SelectSymbolProperty, value); }
        }
        public event PropertyChangedHandler SelectSymbolChanged;



        /// <summary>
        /// Set just before SelectSymbol's handler writes SymbolID, so that the SymbolID handler
        /// skips one pass and does not look the symbol up again.
        /// </summary>
        bool isselfchanged = false;
        void CustomSymbolTextbox_SelectSymbolChanged()
        {
            // For a real symbol, the input counts as valid and SymbolID becomes its ServerCode.
            // Example: with SymbolID "A" and a new ServerCode "B", the flag is set to true and
            // SymbolID is set to "B". The SymbolID handler sees the flag, clears it and returns.
            if (SelectSymbol != null && SelectSymbol != CNSymbol.Empty)
            {
                IsInputInvalid = false;
                // The flag is set only when the value will really change. Setting a dependency
                // property to its current value raises no change, so a true flag would otherwise
                // stay set and swallow a later real change.
                isselfchanged = SymbolID != SelectSymbol.ServerCode;
                SymbolID = SelectSymbol.ServerCode;
            }
            else
            {
                isselfchanged = SymbolID != null;
                SymbolID = null;
            }
        }

        void CustomSymbolTextbox_SymbolIDChanged()
        {
            // Consumes the flag set by the SelectSymbol handler, so the SymbolID it just wrote is
            // not resolved back into a symbol.
            if (isselfchanged)
            {
                isselfchanged = false;
                return;
            }

            var newcs = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
            // When nothing is selected and the ID resolves to nothing, the value is set to Empty
            // and then back to null. This produces two real changes even though it starts and ends
            // at null, and the Empty step runs the SelectSymbol handler, which clears SymbolID.
            if (SelectSymbol == null && newcs == null)
            {
                SelectSymbol = CNSymbol.Empty;
                SelectSymbol = null;
                return;
            }
            // In every other case the lookup result replaces the selection, which may be null.
            SelectSymbol = newcs;
        }

        /// <summary>
        /// Refills SymbolItems with the symbols from SourceSymbols that FilterSymbols matches for
        /// the typed code, sorted by Code. It returns true in every case, including when nothing
        /// matches or SourceSymbols is null.
        /// </summary>
        bool FindSymbolByID(string code)
        {
            if (SourceSymbols != null)
            {
                SymbolItems.Clear();

                var filter = QuotationCenter.QuotCenter.FilterSymbols(code, null, SourceSymbols);

                if (filter != null)
                {
                    filter.OrderBy(x => x.Code).ToList().ForEach(x => { SymbolItems.Add(x); });
                }
            }

            return true;
        }

        /// <summary>
        /// Resolves typed text to a single symbol. Blank or whitespace text gives null, and so does
        /// text with no match in SourceSymbols.
        /// </summary>
        SymbolBase GetSymbol(string symbolid)
        {
            SymbolBase cs = null;
            if (string.IsNullOrWhiteSpace(symbolid))
            {
                return cs;
            }

            var filter = QuotationCenter.QuotCenter.FilterSymbols(symbolid, null, SourceSymbols);
            if (filter != null && filter.Count > 0)
            {
                // The current selection is kept if it is among the matches. Example: if "60"
                // matches A and B and B is selected, B is returned. Otherwise the first match in
                // filter order is used, not the first by Code.
                if (SelectSymbol != null && filter.Contains(SelectSymbol))
                {
                    cs = SelectSymbol;
                }
                else
                {
                    cs = filter.First();
                }
            }

            return cs;
        }

        /// <summary>
        /// Used when focus leaves the box with its text. It returns (false, SelectSymbol) when the
        /// text equals the current symbol's Code. Otherwise it returns true with the symbol
        /// resolved by GetSymbol, or true with null if there is none.
        /// </summary>
        public Func<string, Tuple<bool, object>> LostFocusAction
        {
            get
            {
                return (code) =>
                {
                    // This compares Code, while SymbolID holds ServerCode.
                    if (SelectSymbol != null && SelectSymbol.Code == code)
                    {
                        return new Tuple<bool, object>(false, SelectSymbol);
                    }

                    SymbolBase cs = null;
                    cs = GetSymbol(code);

                    if (cs != null)
                    {
                        return new Tuple<bool, object>(true, cs);
                    }

                    return new Tuple<bool, object>(true, null);
                };
            }
        }

        /// <summary>
        /// Delegate for the inner box's filtering. The operation type is ignored and the result is
        /// always true.
        /// </summary>
        public Func<string, InputComboBox.OperationType, bool> SymbolFilterAction
        {
            get
            {
                return (cc, ot) =>
                {
                    return FindSymbolByID(cc);
                };
            }
        }

        /// <summary>
        /// Delegate that resolves text to a symbol through GetSymbol. The operation type is
        /// ignored.
        /// </summary>
        public Func<string, InputComboBox.OperationType, object> GetSymbolAction
        {
            get
            {
                return (cc, ot) =>
                {
                    return GetSymbol(cc);
                };
            }
        }

        void OnInputTextChanged()
        {
            // Emptying the text clears the invalid mark. Non-empty text leaves the flag as it was.
            if (string.IsNullOrEmpty(InputText))
            {
                this.IsInputInvalid = false;
            }
        }

        void OnIsInputInvalidChanged()
        {
            if (this.IsInputInvalid)
            {
                this._inputComboBox.BorderBrush = Brushes.Red;
            }
            else
            {
                this._inputComboBox.BorderBrush = Brushes.Transparent;
            }
        }

        /// <summary>
        /// Looks up a theme dictionary whose key is SymbolSelectToolBar's full type name, "_" and
        /// this control's ResourceKey. It copies each of its entries and merged dictionaries into
        /// both Resources and DynamicResource.
        /// </summary>
        protected override void OnResourceLoaded()
        {
            if (this.Resources != null)
            {
                string key = typeof(SymbolSelectToolBar).FullName + "_" + this.ResourceKey;
                var loadsource = ThemeManager.FindResourceDictionaryByKey(key);
                if (loadsource != null)
                {
                    foreach (var k in loadsource.Keys)
                    {
                        this.Resources.Add(k, loadsource[k]);
                        this.DynamicResource.Add(k, loadsource[k]);
                    }
                    foreach (ResourceDictionary r in loadsource.MergedDictionaries)
                    {
                        this.Resources.MergedDictionaries.Add(r);
                        this.DynamicResource.MergedDictionaries.Add(r);
                    }
                }
            }
        }

        /// <summary>
        /// Marks Enter as handled before the base handler runs, so the keystroke stops at this
        /// control.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// The check is queued on the dispatcher, so SelectSymbol is read after the current Enter
        /// processing has finished rather than at preview time.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (e.Key == Key.Return && this.IsMoveFocusOnSelectedSymbol)
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // OnEnterKeyDown is called only if a symbol ended up selected. Pressing Enter
                    // with no match does nothing on this path.
                    if (this.SelectSymbol != null)
                    {
                        this.OnEnterKeyDown();
                    }
                }));
            }
        }

        /// <summary>
        /// 输入框回车事件执行逻辑
        /// </summary>
        public Action OnEnterKeyDownAction
        {
            get
            {
                // Marks the input invalid when Enter is pressed and no SymbolID is set. An input
                // that is already invalid stays invalid.
                return () =>
                {
                    if (!IsInputInvalid)
                    {
                        if (SymbolID == null)
                            IsInputInvalid = true;
                    }
                    // OnEnterKeyDown is called here only when the preview-key path is off, so one
                    // Enter press never calls it from both paths.
                    if (!IsMoveFocusOnSelectedSymbol)
                    {
                        this.OnEnterKeyDown();
                    }
                };
            }
        }


        private int _columnHeaderHeightTransfer;
        /// <summary>
        /// Mirror of ColumnHeaderHeight, updated by the constructor handler. It raises
        /// OnPropertyChanged only when the value really changes.
        /// </summary>
        public int ColumnHeaderHeightTransfer
        {
            get { return _columnHeaderHeightTransfer; }
            set
            {
                if (_columnHeaderHeightTransfer == value)
                {
                    return;
                }
                _columnHeaderHeightTransfer = value;
                this.OnPropertyChanged("ColumnHeaderHeightTransfer");
            }
        }

        private ICommand _popupClosedCommandTransfer;
        /// <summary>
        /// Mirror of PopupClosedCommand. It notifies only when a different command reference is
        /// assigned.
        /// </summary>
        public ICommand PopupClosedCommandTransfer
        {
            get { return _popupClosedCommandTransfer; }
            set
            {
                if (_popupClosedCommandTransfer == value)
                {
                    return;
                }
                _popupClosedCommandTransfer = value;
                this.OnPropertyChanged("PopupClosedCommandTransfer");
            }
        }

        /// <summary>
        /// 标识 ColumnHeaderHeight dependency property。
        /// </summary>
        public static readonly DependencyProperty ColumnHeaderHeightProperty = DependencyProperty.Register("ColumnHeaderHeight", typeof(int), typeof(CustomSymbolTextbox), new FrameworkPropertyMetadata(int.MinValue, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// The default is int.MinValue, so the mirrored ColumnHeaderHeightTransfer stays at 0 until
        /// a value is assigned.
        /// </summary>
        public int ColumnHeaderHeight
        {
            get { return (int)GetValue(ColumnHeaderHeightProperty); }
            set { SetValue(ColumnHeaderHeightProperty, value); }
        }
        public event PropertyChangedHandler ColumnHeaderHeightChanged;

        /// <summary>
        /// 标识 PopupClosedCommand dependency property。
        /// </summary>
        public static readonly DependencyProperty PopupClosedCommandProperty = DependencyProperty.Register("PopupClosedCommand", typeof(ICommand), typeof(CustomSymbolTextbox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public ICommand PopupClosedCommand
        {
            get { return (ICommand)GetValue(PopupClosedCommandProperty); }
            set { SetValue(PopupClosedCommandProperty, value); }
        }
        public event PropertyChangedHandler PopupClosedCommandChanged;
    }
}
