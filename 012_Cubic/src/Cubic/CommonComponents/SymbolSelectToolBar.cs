/*
 * A WPF toolbar for picking a trading symbol. It has a text input combo box that searches as the
 * user types, plus buttons that open index, stock, futures and option list dialogs. SymbolID (a
 * server code) and SelectSymbol (the symbol object) are kept in step by two change handlers that
 * call each other, with the isselfchanged flag stopping a write from one side from being looked up
 * again on the other. TestSymbol is the acceptance rule used by the dropdown search, text lookup,
 * lost-focus conversion and every dialog result. Candidates come from SymbolsSource when it is
 * set; otherwise they come from the quotation center's full symbol set. The input combo box
 * reaches back into this class through the Func and Action properties in the last regions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using QuadeRia.Controls;
using Cubic.Wizard;
using Cubic.Quotation;
using Cubic.Business;

namespace Cubic.CommonComponents
{
    public class SymbolSelectToolBar : WindowBase
    {
        #region 字段

        /// <summary>
        /// Items shown in the input dropdown. FindSymbolByID clears and refills it on every search,
        /// so it only ever holds the latest search's matches.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<SymbolBase> symbolItems;
        /// <summary>
        /// Backing field for SelectSymbol. Writing it directly skips the SymbolID sync done in the
        /// property setter.
        /// </summary>
        private SymbolBase selectSymbol;
        /// <summary>
        /// Exchange IDs parsed from SupportExch. When empty, TestSymbol applies no exchange
        /// restriction. The stock and futures dialogs also receive a copy of its contents.
        /// </summary>
        private readonly HashSet<char> SupportExchList = new HashSet<char>();
        /// <summary>
        /// Backing delegate for the SymbolIDChanged event. The other PropertyChangedHandler fields
        /// back their matching events in the same way, combining and removing subscribers by hand.
        /// </summary>
        private PropertyChangedHandler SymbolIDChangedHandler;
        private PropertyChangedHandler OptionButtonVisibilityChangedHandler;
        private PropertyChangedHandler SupportExchChangedHandler;
        private PropertyChangedHandler SymbolNameWidthChangedHandler;
        private PropertyChangedHandler IsShowAllSymbolOnClickButtonChangedHandler;
        private PropertyChangedHandler IsAllowSelectNullOnCodeEmptyChangedHandler;
        private PropertyChangedHandler EnterKeyDownActionChangedHandler;
        private PropertyChangedHandler SymbolsSourceChangedHandler;
        private PropertyChangedHandler SymbolFilterChangedHandler;
        private PropertyChangedHandler TextBoxWidthChangedHandler;
        /// <summary>
        /// The InputComboBox named "InputTextBox" in the XAML. It stays null when the constructor
        /// returns early in design mode or off the main thread, which is why every handler checks
        /// it for null.
        /// </summary>
        private InputComboBox Item;
        /// <summary>
        /// Set just before SelectSymbolChanged writes SymbolID. The next SymbolID change handler
        /// reads it, clears it, and returns without searching, so the toolbar's own write is not
        /// looked up again.
        /// </summary>
        private bool isselfchanged = false;
        private PropertyChangedHandler NameFontSizeChangedHandler;
        private PropertyChangedHandler ProductIdFilterChangedHandler;
        #endregion

        #region 依赖属性定义

        /// <summary>
        /// Binds two-way by default, so a host binding receives the server code written when the
        /// user picks a symbol.
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID", typeof(string), typeof(SymbolSelectToolBar),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// The four type-button visibilities default to Collapsed. With all four collapsed,
        /// TestSymbol puts no restriction on symbol type.
        /// </summary>
        public static readonly DependencyProperty IndexButtonVisibilityProperty = DependencyProperty.Register("IndexButtonVisibility", typeof(Visibility), typeof(SymbolSelectToolBar),
            new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        public static readonly DependencyProperty StockButtonVisibilityProperty = DependencyProperty.Register("StockButtonVisibility", typeof(Visibility), typeof(SymbolSelectToolBar),
            new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        public static readonly DependencyProperty FuturesButtonVisibilityProperty = DependencyProperty.Register("FuturesButtonVisibility", typeof(Visibility), typeof(SymbolSelectToolBar),
            new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        public static readonly DependencyProperty OptionButtonVisibilityProperty = DependencyProperty.Register("OptionButtonVisibility", typeof(Visibility), typeof(SymbolSelectToolBar),
            new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        public static readonly DependencyProperty SupportExchProperty = DependencyProperty.Register("SupportExch", typeof(string), typeof(SymbolSelectToolBar),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public static readonly DependencyProperty NameTextBlockVisibilityProperty = DependencyProperty.Register("NameTextBlockVisibility", typeof(Visibility), typeof(SymbolSelectToolBar),
            new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// The NaN default means no explicit width. SymbolSelectToolBar_SymbolNameWidthChanged
        /// ignores NaN and leaves the name block's current width as it is.
        /// </summary>
        public static readonly DependencyProperty SymbolNameWidthProperty = DependencyProperty.Register("SymbolNameWidth", typeof(double), typeof(SymbolSelectToolBar),
            new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public static readonly DependencyProperty SymbolMinWidthProperty = DependencyProperty.Register("SymbolMinWidth", typeof(double), typeof(SymbolSelectToolBar),
            new FrameworkPropertyMetadata(85d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public static readonly DependencyProperty MaxListHeightProperty = DependencyProperty.Register("MaxListHeight", typeof(double), typeof(SymbolSelectToolBar),
            new FrameworkPropertyMetadata(155d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public static readonly DependencyProperty MinListHeightProperty = DependencyProperty.Register("MinListHeight", typeof(double), typeof(SymbolSelectToolBar),
            new FrameworkPropertyMetadata(40d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public static readonly DependencyProperty ListWidthProperty = DependencyProperty.Register("ListWidth", typeof(double), typeof(SymbolSelectToolBar),
            new FrameworkPropertyMetadata(160d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public static readonly DependencyProperty ButtonVisibilityProperty = DependencyProperty.Register("ButtonVisibility", typeof(Visibility), typeof(SymbolSelectToolBar),
            new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public static readonly DependencyProperty IsMoveFocusOnSelectedSymbolProperty = DependencyProperty.Register("IsMoveFocusOnSelectedSymbol", typeof(bool), typeof(SymbolSelectToolBar),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Defaults to true, so symbols whose IsCanOrderBS is false are rejected by TestSymbol
        /// unless a host clears this.
        /// </summary>
        public static readonly DependencyProperty IsOnlyShowCanOrderBSSymbolProperty = DependencyProperty.Register("IsOnlyShowCanOrderBSSymbol", typeof(bool), typeof(SymbolSelectToolBar),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public static readonly DependencyProperty IsShowComboSymbolProperty = DependencyProperty.Register("IsShowComboSymbol", typeof(bool), typeof(SymbolSelectToolBar),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public static readonly DependencyProperty IsShowAllSymbolOnClickButtonProperty = DependencyProperty.Register("IsShowAllSymbolOnClickButton", typeof(bool), typeof(SymbolSelectToolBar),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public static readonly DependencyProperty IsAllowSelectNullOnCodeEmptyProperty = DependencyProperty.Register("IsAllowSelectNullOnCodeEmpty", typeof(bool), typeof(SymbolSelectToolBar),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public static readonly DependencyProperty EnterKeyDownActionProperty = DependencyProperty.Register("EnterKeyDownAction", typeof(Action), typeof(SymbolSelectToolBar),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// When null, lookups fall back to the quotation center's symbols. When set, exact-code
        /// lookups and the dialogs use only this collection.
        /// </summary>
        public static readonly DependencyProperty SymbolsSourceProperty = DependencyProperty.Register("SymbolsSource", typeof(IEnumerable<SymbolBase>), typeof(SymbolSelectToolBar),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// An extra host predicate checked inside TestSymbol after the built-in checks. Returning
        /// false rejects the symbol.
        /// </summary>
        public static readonly DependencyProperty SymbolFilterProperty = DependencyProperty.Register("SymbolFilter", typeof(Func<SymbolBase, bool>), typeof(SymbolSelectToolBar),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public static readonly DependencyProperty TextBoxWidthProperty = DependencyProperty.Register("TextBoxWidth", typeof(double), typeof(SymbolSelectToolBar),
            new FrameworkPropertyMetadata(85d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public static readonly DependencyProperty NameFontSizeProperty = DependencyProperty.Register("NameFontSize", typeof(double), typeof(SymbolSelectToolBar),
            new FrameworkPropertyMetadata(16d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public static readonly DependencyProperty ProductIdFilterProperty = DependencyProperty.Register("ProductIdFilter", typeof(string), typeof(SymbolSelectToolBar),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        #endregion

        #region 属性
        #region 相关依赖属性

        /// <summary>
        /// 品别代码
        /// </summary>
        [AutoTrigger("SymbolID", AutoTriggerMode.TwoWay)]
        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set
            {
                // An equal value raises no dependency-property change, so the lookup handler is
                // run directly here to re-resolve the same code. This branch only runs for writes
                // through this CLR setter; bindings write through SetValue and never reach it.
                if (SymbolID == value)
                    SymbolSelectToolBar_SymbolIDChanged();
                SetValue(SymbolIDProperty, value);
            }
        }

        public event PropertyChangedHandler SymbolIDChanged
        {
            // Adds the handler to the stored delegate. A null subscriber leaves the delegate
            // unchanged.
            add { SymbolIDChangedHandler = (PropertyChangedHandler)Delegate.Combine(SymbolIDChangedHandler, value); }
            remove { SymbolIDChangedHandler = (PropertyChangedHandler)Delegate.Remove(SymbolIDChangedHandler, value); }
        }

        public Visibility IndexButtonVisibility
        {
            get { return (Visibility)GetValue(IndexButtonVisibilityProperty); }
            set { SetValue(IndexButtonVisibilityProperty, value); }
        }
        public Visibility StockButtonVisibility
        {
            get { return (Visibility)GetValue(StockButtonVisibilityProperty); }
            set { SetValue(StockButtonVisibilityProperty, value); }
        }
        public Visibility FuturesButtonVisibility
        {
            get { return (Visibility)GetValue(FuturesButtonVisibilityProperty); }
            set { SetValue(FuturesButtonVisibilityProperty, value); }
        }
        public Visibility OptionButtonVisibility
        {
            get { return (Visibility)GetValue(OptionButtonVisibilityProperty); }
            set { SetValue(OptionButtonVisibilityProperty, value); }
        }

        public event PropertyChangedHandler OptionButtonVisibilityChanged
        {
            add { OptionButtonVisibilityChangedHandler = (PropertyChangedHandler)Delegate.Combine(OptionButtonVisibilityChangedHandler, value); }
            remove { OptionButtonVisibilityChangedHandler = (PropertyChangedHandler)Delegate.Remove(OptionButtonVisibilityChangedHandler, value); }
        }

        public string SupportExch
        {
            get { return (string)GetValue(SupportExchProperty); }
            set { SetValue(SupportExchProperty, value); }
        }

        public event PropertyChangedHandler SupportExchChanged
        {
            add { SupportExchChangedHandler = (PropertyChangedHandler)Delegate.Combine(SupportExchChangedHandler, value); }
            remove { SupportExchChangedHandler = (PropertyChangedHandler)Delegate.Remove(SupportExchChangedHandler, value); }
        }

        public Visibility NameTextBlockVisibility
        {
            get { return (Visibility)GetValue(NameTextBlockVisibilityProperty); }
            set { SetValue(NameTextBlockVisibilityProperty, value); }
        }

        public double SymbolNameWidth
        {
            get { return (double)GetValue(SymbolNameWidthProperty); }
            set { SetValue(SymbolNameWidthProperty, value); }
        }

        public event PropertyChangedHandler SymbolNameWidthChanged
        {
            add { SymbolNameWidthChangedHandler = (PropertyChangedHandler)Delegate.Combine(SymbolNameWidthChangedHandler, value); }
            remove { SymbolNameWidthChangedHandler = (PropertyChangedHandler)Delegate.Remove(SymbolNameWidthChangedHandler, value); }
        }

        public double SymbolMinWidth
        {
            get { return (double)GetValue(SymbolMinWidthProperty); }
            set { SetValue(SymbolMinWidthProperty, value); }
        }

        public double MaxListHeight
        {
            get { return (double)GetValue(MaxListHeightProperty); }
            set { SetValue(MaxListHeightProperty, value); }
        }

        public double MinListHeight
        {
            get { return (double)GetValue(MinListHeightProperty); }
            set { SetValue(MinListHeightProperty, value); }
        }

        public double ListWidth
        {
            get { return (double)GetValue(ListWidthProperty); }
            set { SetValue(ListWidthProperty, value); }
        }

        public Visibility ButtonVisibility
        {
            get { return (Visibility)GetValue(ButtonVisibilityProperty); }
            set { SetValue(ButtonVisibilityProperty, value); }
        }

        public bool IsMoveFocusOnSelectedSymbol
        {
            get { return (bool)GetValue(IsMoveFocusOnSelectedSymbolProperty); }
            set { SetValue(IsMoveFocusOnSelectedSymbolProperty, value); }
        }

        public bool IsOnlyShowCanOrderBSSymbol
        {
            get { return (bool)GetValue(IsOnlyShowCanOrderBSSymbolProperty); }
            set { SetValue(IsOnlyShowCanOrderBSSymbolProperty, value); }
        }

        public bool IsShowComboSymbol
        {
            get { return (bool)GetValue(IsShowComboSymbolProperty); }
            set { SetValue(IsShowComboSymbolProperty, value); }
        }

        public bool IsShowAllSymbolOnClickButton
        {
            get { return (bool)GetValue(IsShowAllSymbolOnClickButtonProperty); }
            set { SetValue(IsShowAllSymbolOnClickButtonProperty, value); }
        }


        public event PropertyChangedHandler IsShowAllSymbolOnClickButtonChanged
        {
            add { IsShowAllSymbolOnClickButtonChangedHandler = (PropertyChangedHandler)Delegate.Combine(IsShowAllSymbolOnClickButtonChangedHandler, value); }
            remove { IsShowAllSymbolOnClickButtonChangedHandler = (PropertyChangedHandler)Delegate.Remove(IsShowAllSymbolOnClickButtonChangedHandler, value); }
        }

        public bool IsAllowSelectNullOnCodeEmpty
        {
            get { return (bool)GetValue(IsAllowSelectNullOnCodeEmptyProperty); }
            set { SetValue(IsAllowSelectNullOnCodeEmptyProperty, value); }
        }

        public event PropertyChangedHandler IsAllowSelectNullOnCodeEmptyChanged
        {
            add { IsAllowSelectNullOnCodeEmptyChangedHandler = (PropertyChangedHandler)Delegate.Combine(IsAllowSelectNullOnCodeEmptyChangedHandler, value); }
            remove { IsAllowSelectNullOnCodeEmptyChangedHandler = (PropertyChangedHandler)Delegate.Remove(IsAllowSelectNullOnCodeEmptyChangedHandler, value); }
        }

        public Action EnterKeyDownAction
        {
            get { return (Action)GetValue(EnterKeyDownActionProperty); }
            set { SetValue(EnterKeyDownActionProperty, value); }
        }

        public event PropertyChangedHandler EnterKeyDownActionChanged
        {
            add { EnterKeyDownActionChangedHandler = (PropertyChangedHandler)Delegate.Combine(EnterKeyDownActionChangedHandler, value); }
            remove { EnterKeyDownActionChangedHandler = (PropertyChangedHandler)Delegate.Remove(EnterKeyDownActionChangedHandler, value); }
        }

        public IEnumerable<SymbolBase> SymbolsSource
        {
            get { return (IEnumerable<SymbolBase>)GetValue(SymbolsSourceProperty); }
            set { SetValue(SymbolsSourceProperty, value); }
        }

        public event PropertyChangedHandler SymbolsSourceChanged
        {
            add { SymbolsSourceChangedHandler = (PropertyChangedHandler)Delegate.Combine(SymbolsSourceChangedHandler, value); }
            remove { SymbolsSourceChangedHandler = (PropertyChangedHandler)Delegate.Remove(SymbolsSourceChangedHandler, value); }
        }

        public Func<SymbolBase, bool> SymbolFilter
        {
            get { return (Func<SymbolBase, bool>)GetValue(SymbolFilterProperty); }
            set { SetValue(SymbolFilterProperty, value); }
        }

        public event PropertyChangedHandler SymbolFilterChanged
        {
            add { SymbolFilterChangedHandler = (PropertyChangedHandler)Delegate.Combine(SymbolFilterChangedHandler, value); }
            remove { SymbolFilterChangedHandler = (PropertyChangedHandler)Delegate.Remove(SymbolFilterChangedHandler, value); }
        }
        public double TextBoxWidth
        {
            get { return (double)GetValue(TextBoxWidthProperty); }
            set { SetValue(TextBoxWidthProperty, value); }
        }

        public event PropertyChangedHandler TextBoxWidthChanged
        {
            add { TextBoxWidthChangedHandler = (PropertyChangedHandler)Delegate.Combine(TextBoxWidthChangedHandler, value); }
            remove { TextBoxWidthChangedHandler = (PropertyChangedHandler)Delegate.Remove(TextBoxWidthChangedHandler, value); }
        }

        /// <summary>
        /// 品种列表
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<SymbolBase> SymbolItems
        {
            get { return symbolItems; }
           // Assigned only once, in the constructor. It raises a property change so XAML bound to
           // SymbolItems sees the new collection.
           private set
            {
                symbolItems = value;
                OnPropertyChanged("SymbolItems");
            }
        }

        /// <summary>
        /// 选中品种
        /// </summary>
        public SymbolBase SelectSymbol
        {
            get { return selectSymbol; }
            set
            {
                // Reference equality stops re-entry. Assigning the current object does not re-run
                // the SymbolID sync or raise a notification.
                if (selectSymbol == value)
                    return;
                selectSymbol = value;
                SymbolSelectToolBar_SelectSymbolChanged();
                OnPropertyChanged("SelectSymbol");
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// 创建一个SymbolSelectToolBar对象
        /// </summary>
        public SymbolSelectToolBar()
        {
            #region UI相关
            // The XAML is loaded first so that GetElementByName can find the named parts below.
            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("SymbolSelectToolBar.xaml", UriKind.Relative));
            // In the designer or on a non-main thread, construction stops here. SymbolItems and
            // Item then stay null, and the focus and width handlers are not attached.
            if (ViewHelper.IsInDesignMode || ApplicaionHelper.IsInMainThread == false)
                return;
            SymbolItems = new System.Collections.ObjectModel.ObservableCollection<SymbolBase>();

            Item = this.GetElementByName<InputComboBox>("InputTextBox");
            Item.GotKeyboardFocus += Item_GotKeyboardFocus;
            Item.LostKeyboardFocus += Item_LostKeyboardFocus;
            // Attached here rather than in OnFirstActived, so the handler is in place as soon as
            // the control is built.
            SymbolNameWidthChanged += SymbolSelectToolBar_SymbolNameWidthChanged;
            #endregion


        }
        /// <summary>
        /// 处理品种名称宽度被外部改变的情况
        /// </summary>
        void SymbolSelectToolBar_SymbolNameWidthChanged()
        {
            // Only a real number is applied. Setting the width back to NaN leaves the last applied
            // width on the text block rather than restoring automatic sizing.
            if(double.IsNaN(SymbolNameWidth)==false)
            {
                var tbSymbolName = this.GetElementByName<TextBlock>("tbSymbolName");
                if (tbSymbolName != null)
                    tbSymbolName.Width = SymbolNameWidth;
            }
        }
        #region 事件处理
        /// <summary>
        /// 键盘失去焦点时将光标移至文本末尾
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Item_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Moving the caret to the end clears the select-all done on focus, so the next focus
            // does not start with a partial selection.
            if(Item!=null)
                Item.CaretIndex = Item.Text.Length;
        }
        /// <summary>
        /// 键盘获得焦点要将文本框中文本全部选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Item_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // The thread-pool hop plus a Background-priority dispatch delays SelectAll until the
            // focus change, and any mouse handling that caused it, has finished. Selecting
            // straight away could be undone when that handling places the caret.
            ThreadPool.QueueUserWorkItem(x =>
                {
                    try
                    {
                        Dispatcher.BeginInvoke(new Action(() =>
                            {
                                if (Item != null)
                                    Item.SelectAll();
                            }), System.Windows.Threading.DispatcherPriority.Background);
                    }
                    catch (Exception ex)
                    {
                        // This only catches failures in queuing the dispatch. An exception inside
                        // the dispatched SelectAll happens later on the UI thread and is not
                        // caught here.
                        LogHelper.LogErrMsg("键盘获取焦点事件回调异常 {0}",ex.ToString());
                    }
                });
        }

        /// <summary>
        /// 控件多国语言资源被加载完毕后触发
        /// </summary>
        protected override void OnFirstActived()
        {
            // Change monitoring is attached here instead of in the constructor. Each handler is
            // then called once so values set before activation are applied.
            base.OnFirstActived();

            #region 依赖属性监控
            SymbolIDChanged += SymbolSelectToolBar_SymbolIDChanged;
            // Resolves any SymbolID already set, for example by a binding, into SelectSymbol.
            SymbolSelectToolBar_SymbolIDChanged();

            SupportExchChanged += SymbolSelectToolBar_SupportExchChanged;
            // Builds SupportExchList from the initial SupportExch value.
            SymbolSelectToolBar_SupportExchChanged();
            #endregion

        }
        /// <summary>
        /// 支持的交易所发生变化时自动设置筛选器
        /// </summary>
        void SymbolSelectToolBar_SupportExchChanged()
        {
            // Cleared first, so a blank SupportExch removes any earlier exchange restriction.
            SupportExchList.Clear();

            if (String.IsNullOrWhiteSpace(SupportExch))
                return;
            var symbols = SupportExch.Split('^');
            if (symbols == null)
                return;
            char tempChar;
            foreach (var symbol in symbols)
            {
                // Char.TryParse succeeds only for strings of exactly one character. For example,
                // "A^B^CD" yields {A, B}, and "CD" is dropped silently.
                if (Char.TryParse(symbol, out tempChar))
                {
                    SupportExchList.Add(tempChar);
                }
            }
        }

        #endregion
        #region 余下的键盘事件,为解决下拉框弹出后文本框不接收键盘输入的问题
        /// <summary>
        /// 用于处理当处理下拉框中有项被选中时如果还按下Key.Return则会将该事件向上传递至Window处理，从而导致Window被意外关闭的问题
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Return is marked handled before the base call.
            if (e.Key == Key.Return)
                e.Handled = true;
            base.OnKeyDown(e);
        }
        /// <summary>
        /// 按下回车且需要移动焦点时，在已选中品种的情况下触发回车处理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            // Only when IsMoveFocusOnSelectedSymbol is true. In that mode OnEnterKeyDownAction
            // skips OnEnterKeyDown, so this is the only path that calls it.
            if (e.Key == Key.Return && IsMoveFocusOnSelectedSymbol)
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (SelectSymbol != null)
                        OnEnterKeyDown();
                }));
        }
        #endregion
        #region 依赖属性监控处理方法

        /// <summary>
        /// 选中合约改变时相关处理
        /// </summary>
        void SymbolSelectToolBar_SelectSymbolChanged()
        {
            // CNSymbol.Empty is treated like null, so both clear SymbolID.
            if(SelectSymbol!=null && SelectSymbol!=CNSymbol.Empty)
            {
                // Set before writing SymbolID so the SymbolID handler treats this as an internal
                // echo and returns. If the write is moved before the flag, the handler would
                // search again and could replace the selection. An equal write raises no change,
                // so the flag is set only when SymbolID really changes.
                isselfchanged = SymbolID != SelectSymbol.ServerCode;
                SymbolID = SelectSymbol.ServerCode;
                // A symbol with a blank ServerCode cannot be represented in SymbolID. Clearing
                // SelectSymbol re-enters this method through the setter and takes the else branch.
                if (string.IsNullOrWhiteSpace(this.SymbolID))
                {
                    SelectSymbol = null;
                }
            }
            else
            {
                // The same echo rule as above. The flag is set only when SymbolID is about to
                // change from non-null.
                isselfchanged = SymbolID != null;
                SymbolID = null;
            }
        }
       
        /// <summary>
        /// 品别代码发生变化时自动执行筛选策略
        /// </summary>
        void SymbolSelectToolBar_SymbolIDChanged()
        {
            if (isselfchanged)
            {
                isselfchanged = false;
                return;
            }
            SymbolBase symbol = null;
            if (SymbolsSource != null)
            {
                // Matching here uses ServerCode. Typed-text lookups elsewhere match on Code.
                symbol = SymbolsSource.FirstOrDefault(x => x.ServerCode == this.SymbolID);
            }
            else
            {
               symbol=BusinessCenter.QuotationCenter.GetSymbol(this.SymbolID);
            }
            // A symbol found by code but rejected by TestSymbol is treated as not found, so
            // SymbolID cannot select a filtered-out symbol.
            if (symbol != null && !TestSymbol(symbol))
                symbol = null;
            // The SelectSymbol setter ignores an unchanged null. Writing CNSymbol.Empty first
            // makes the following null a real change, so SelectSymbolChanged runs and the
            // SelectSymbol notification is raised.
            if(this.SelectSymbol==null&&symbol==null)
            {
                SelectSymbol = CNSymbol.Empty;
                SelectSymbol = null;
            }
            else
            {
                
                SelectSymbol = symbol;
            }
           
        }

        
        /// <summary>
        /// Fills SymbolItems for the dropdown and always returns true. With an empty code and
        /// IsAllowSelectNullOnCodeEmpty, the list stays empty. When the dropdown button is clicked,
        /// IsShowAllSymbolOnClickButton is set, and the code exactly matches a symbol's Code, the
        /// whole source is listed without TestSymbol. Otherwise the quotation center's
        /// FilterSymbols supplies the matches, using TestSymbol and SymbolsSource.
        /// </summary>
        private bool FindSymbolByID(string code, InputComboBox.OperationType ot)
        {
            SymbolItems.Clear();
            if(IsAllowSelectNullOnCodeEmpty && string.IsNullOrWhiteSpace(code))
                return true;
            // For example, with "IF2406" already in the box, clicking the button lists every
            // source symbol instead of just the one exact match.
            if (IsShowAllSymbolOnClickButton && string.IsNullOrWhiteSpace(code) == false 
                && ot== InputComboBox.OperationType.点击按钮)
            {
                if (SymbolsSource != null)
                {
                    if (SymbolsSource.Any(x => x.Code == code))
                    {
                        SymbolsSource.ToList().ForEach(x => { SymbolItems.Add(x); });
                        return true;
                    }
                }
                else
                {
                    if (
                       Quotation.QuotationCenter.QuotCenter.AllSymbols.Any(
                           x => x.Code == code))
                    {
                        Quotation.QuotationCenter.QuotCenter.AllSymbols.ForEach(
                            x =>
                            { SymbolItems.Add(x); });
                        return true;
                    }

                }
            }
            var symbols = Quotation.QuotationCenter.QuotCenter.FilterSymbols(code, TestSymbol, SymbolsSource);
           
            if (symbols != null)
            {
                symbols.ForEach(x => { SymbolItems.Add(x); });
            }
            return true;
        }
        /// <summary>
        /// Converts typed text into a single symbol. It returns null for blank text or no match.
        /// Among several matches it keeps the current selection if present. For example, matches
        /// [A, B] with B selected return B, and with nothing selected return A.
        /// </summary>
        private SymbolBase GetSymbol(string symbolid)
        {
            SymbolBase rst = null;
            if (string.IsNullOrWhiteSpace(symbolid))
                return rst;
            var symbols = Quotation.QuotationCenter.QuotCenter.FilterSymbols(symbolid, TestSymbol, SymbolsSource);
            if (symbols != null && symbols.Count > 0)
            {
                if (SelectSymbol != null && symbols.Contains(SelectSymbol))
                    rst = SelectSymbol;
                else
                    rst = symbols[0];
            }
            return rst;
        }
        /// <summary>
        /// The acceptance rule for every candidate. Checks run in order and the first failure
        /// rejects. Null, trade type "B8" and type "UD" are always rejected. IGroup symbols return
        /// early on IsShowComboSymbol alone, so they skip the order, exchange, host-filter and
        /// button checks. All other symbols must pass the IsCanOrderBS, exchange-list and
        /// SymbolFilter checks and then the button-visibility rule.
        /// </summary>
        private bool TestSymbol(SymbolBase sb)
        {
            if (sb == null)
                return false;
            if (sb.TradeType == "B8")
            {
                return false;
            }
            if (sb.Type == "UD")
                return false;
            if (sb.SymbolType == SymbolType.IGroup)
            {
                if (IsShowComboSymbol)
                    return true;
                else
                    return false;
            }
            if (IsOnlyShowCanOrderBSSymbol && sb.IsCanOrderBS == false)
                return false;
            if (SupportExchList.Count>0 && SupportExchList.Contains(sb.ExchID)==false)
                return false;
          
            if (SymbolFilter != null && SymbolFilter(sb) == false)
                return false;
            // With no type button visible there is no type restriction.
            if (IndexButtonVisibility != System.Windows.Visibility.Visible
                && FuturesButtonVisibility != System.Windows.Visibility.Visible
                && StockButtonVisibility != System.Windows.Visibility.Visible
                && OptionButtonVisibility != System.Windows.Visibility.Visible)
                return true;
            // Once any button is visible, each hidden button excludes its own type. For example,
            // with only Stock visible, Future, Index and Option symbols are rejected, while Stock
            // and every other SymbolType pass.
            if (FuturesButtonVisibility != System.Windows.Visibility.Visible && sb.SymbolType == SymbolType.Future)
                return false;
            if (IndexButtonVisibility != System.Windows.Visibility.Visible && sb.SymbolType == SymbolType.Index)
                return false;
            if (StockButtonVisibility != System.Windows.Visibility.Visible && sb.SymbolType == SymbolType.Stock)
                return false;
            if (OptionButtonVisibility != System.Windows.Visibility.Visible && sb.SymbolType == SymbolType.Option)
                return false;
            return true;
        }

        #endregion
        #region 命令集
        /// <summary>
        /// 用于打开指数列表对话框的命令
        /// </summary>
        public IControlCommand IndexButtonCommand
        {
            // Each read builds a new ControlCommand with the same uniqueID string.
            get
            {
                string uniqueID = "DefaultIndexButtonCommand";
                return new ControlCommand( cc =>
                    {
                        var iw = new IndexListWindow();
                        if (SymbolsSource != null)
                            iw.SymbolsSource = SymbolsSource.ToList();
                        RoutedEventHandler handler = null;
                        // The handler removes itself on Disposed, so reopening the dialog does not
                        // stack handlers. A dialog result is applied only if DialogResult is true
                        // and it passes TestSymbol. InitFocus runs either way.
                        handler = (o, e) =>
                        {
                            iw.Disposed -= handler;
                            if (iw.DialogResult == true && TestSymbol(iw.Result))
                                SelectSymbol = iw.Result;
                            InitFocus();
                        };
                        iw.Disposed += handler;
                        iw.Show(this);
                    },null,false,uniqueID);
            }
        }
        /// <summary>
        /// 用于打开股票列表对话框的命令
        /// </summary>
        public IControlCommand StockButtonCommand
        {
            get
            {
                string uniqueID = "DefaultStockButtonCommand";
                return new ControlCommand( cc =>
                {
                    var sw = new StockListWindow();
                    if (SymbolsSource != null)
                        sw.SymbolsSource = SymbolsSource.ToList();
                    // The stock dialog, like the futures dialog, receives the parsed exchange
                    // restriction. The index dialog does not.
                    sw.StockExchList.AddRange(SupportExchList);
                    RoutedEventHandler handler = null;
                    handler = (o, e) =>
                    {
                        sw.Disposed -= handler;
                        if (sw.DialogResult == true && TestSymbol(sw.Result))
                            SelectSymbol = sw.Result;
                        InitFocus();
                    };
                    sw.Disposed += handler;
                    sw.Show(this);
                },null,false,uniqueID);
            }
        }
        /// <summary>
        /// 用于打开期货列表对话框的命令
        /// </summary>
        public IControlCommand FuturesButtonCommand
        {
            get
            {
                string uniqueID = "DefaultFuturesButtonCommand";
                return new ControlCommand( cc =>
                {
                    var fw = new FuturesListWindow();
                    if (SymbolsSource != null)
                        fw.SymbolsSource = SymbolsSource.ToList();
                    fw.FutureExchList.AddRange(SupportExchList);
                    RoutedEventHandler handler = null;
                    handler = (o, e) =>
                    {
                        fw.Disposed -= handler;
                        if (fw.DialogResult == true && TestSymbol(fw.Result))
                            SelectSymbol = fw.Result;
                        InitFocus();
                    };
                    fw.Disposed += handler;
                    fw.Show(this);
                }, null, false, uniqueID);
            }
        }
        public IControlCommand OptionButtonCommand
        {
            get
            {
                string uniqueID = "DefaultOptionButtonCommand"; 
                return new ControlCommand(cc =>
                {
                    var ow = new OptionListWindow();
                    // The option dialog gets the current selection and, when it is not blank,
                    // ProductIdFilter instead of SymbolsSource. It is shown with Show(null, false)
                    // rather than with this control as the argument.
                    ow.CurrentSymbol = SelectSymbol;
                    if (string.IsNullOrWhiteSpace(ProductIdFilter) == false)
                        ow.ProductIdFilter = ProductIdFilter;
                    RoutedEventHandler handler = null;
                    handler = (o, e) =>
                    {
                        ow.Disposed -= handler;
                        if (ow.DialogResult == true && TestSymbol(ow.Result))
                            SelectSymbol = ow.Result;
                        InitFocus();
                    };
                    ow.Disposed += handler;
                    ow.Show(null, false);
                }, null, false, uniqueID);
            }
        }
        #endregion
        #region 来自InputComobox的Action/Func相关
        /// <summary>
        /// The search hook for the input combo box. A new delegate is built on each read, and each
        /// call runs FindSymbolByID.
        /// </summary>
        public Func<string, InputComboBox.OperationType, bool> SymbolFilterAction
        {
            get
            {
                return
                    new Func<string, InputComboBox.OperationType, bool>(
                        (cc, ot) =>
                        {
                            return FindSymbolByID(cc, ot);
                        });
            }
        }
        /// <summary>
        /// 用户选中文本框中的具体值时触发的处理方法
        /// 当用户在点击文本框或者键盘控制中发现特定值中得值（一定是SymbolBase）时会调用的方法
        /// 因为不采用两边绑定的方式，所以需要将input的值告诉使用方
        /// </summary>
        public Func<string, InputComboBox.OperationType, object> GetSymbolAction
        {
            // The operation type is ignored here, so every trigger resolves through GetSymbol on
            // the text alone.
            get
            {
                return
                    new Func<string, InputComboBox.OperationType, object>(
                        (cc, ot) =>
                        {
                            return GetSymbol(cc);
                        });
            }
        }
        /// <summary>
        /// 用户提交品种代码选择生效的触发方法
        /// </summary>
        public Action OnEnterKeyDownAction
        {
            get
            {
                // Runs when the combo box commits a choice. OnEnterKeyDown runs here only when
                // focus moving is off, and the host's EnterKeyDownAction, if set, runs in both
                // modes after it.
                return
                    new Action(() =>
                        {
                            if (IsMoveFocusOnSelectedSymbol == false)
                                OnEnterKeyDown();
                            if(EnterKeyDownAction!=null)
                                EnterKeyDownAction();
                        });
            }
        }
        /// <summary>
        /// 在default scheme中文本框获取焦点能相应的方法
        /// </summary>
        public Action GotFocusAction
        {
            get
            {
                // The same deferred select-all as Item_GotKeyboardFocus, exposed for the combo
                // box's default scheme.
                return new Action(() =>
                {
                    ThreadPool.QueueUserWorkItem(x =>
                    {
                        try
                        {
                            Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    if (Item != null)
                                        Item.SelectAll();
                                }), System.Windows.Threading.DispatcherPriority.Background);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogErrMsg("获取焦点的处理方法异常 {0}",ex.ToString());
                        }
                    });
                });
            }
        }
        /// <summary>
        /// 在default scheme中文本框失去焦点时转化用户输入的合约为合约实体
        /// 返回第1位为False表示未处理，True表示已处理，第2位存放实体
        /// </summary>
        public Func<string, Tuple<bool,object>> LostFocusAction
        {
            get
            {
                // For example, if the text equals the selection's Code, it returns (false,
                // SelectSymbol) and nothing is converted. Otherwise it returns (true, first symbol
                // with that exact Code that passes TestSymbol), or (true, null) when none matches,
                // which tells the caller the text resolved to no symbol.
                return new Func<string, Tuple<bool, object>>(code =>
                {
                 
                   if(SelectSymbol!=null && SelectSymbol.Code==code)
                       return new Tuple<bool, object>(false, SelectSymbol);
                   SymbolBase symbol = null;
                   // When SymbolsSource is set, only that collection is searched; the quotation
                   // center is used only when it is null.
                   if (SymbolsSource != null)
                   {
                       symbol = SymbolsSource.FirstOrDefault(
                           x => x.Code == code && TestSymbol(x));
                   }
                   else
                   {
                       symbol = Quotation.QuotationCenter.QuotCenter.AllSymbols.FirstOrDefault(
                           x => x.Code == code && TestSymbol(x));
                   }

                   if (symbol != null)
                       return new Tuple<bool, object>(true, symbol);
                   return new Tuple<bool, object>(true,  null);
                   
                });
            }
        }
        #endregion


        /// <summary>
        /// The name text's font size, 16 by default.
        /// </summary>
        public double NameFontSize
        {
            get { return (double)GetValue(NameFontSizeProperty); }
            set { SetValue(NameFontSizeProperty, value); }
        }

        public event PropertyChangedHandler NameFontSizeChanged
        {
            add { NameFontSizeChangedHandler = (PropertyChangedHandler)Delegate.Combine(NameFontSizeChangedHandler, value); }
            remove { NameFontSizeChangedHandler = (PropertyChangedHandler)Delegate.Remove(NameFontSizeChangedHandler, value); }
        }

        /// <summary>
        /// 合约列表产品代码过滤
        /// </summary>
        public string ProductIdFilter
        {
            // Read only by OptionButtonCommand, and passed on only when it is not blank.
            get { return (string)GetValue(ProductIdFilterProperty); }
            set { SetValue(ProductIdFilterProperty, value); }
        }

        public event PropertyChangedHandler ProductIdFilterChanged
        {
            add { ProductIdFilterChangedHandler = (PropertyChangedHandler)Delegate.Combine(ProductIdFilterChangedHandler, value); }
            remove { ProductIdFilterChangedHandler = (PropertyChangedHandler)Delegate.Remove(ProductIdFilterChangedHandler, value); }
        }
    }
}
