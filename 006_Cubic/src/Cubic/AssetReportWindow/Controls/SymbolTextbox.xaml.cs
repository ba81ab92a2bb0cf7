/*
 * Provides a symbol input box whose typed text is matched against SourceSymbols to fill the
 * drop-down list SymbolItems. The picked item is held as SelectSymbol. SymbolID, the item's server
 * code, and SelectSymbol are kept in step by two handlers, one for each side. A one-shot flag
 * stops the SelectSymbol-to-SymbolID update from being looked up again. The input combo box is
 * driven through the three delegate properties, and Enter is routed either through the preview key
 * path or through OnEnterKeyDownAction, depending on IsMoveFocusOnSelectedSymbol.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cubic.AssetReportWindow.History.Quotation;
using Cubic.CommonComponents;
using Cubic.GlobalInfo;
using Cubic.Wizard;

using static QuadeRia.Controls.InputComboBox;
using QuadeRia.Common.Helpers;

namespace Cubic.AssetReportWindow.Controls
{
    /// <summary>
    /// 商品代码输入框
    /// </summary>
    public class SymbolTextbox : WindowBase

    {
        #region 属性

        /// <summary>
        /// 标识选中商品的代码
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID", typeof(string), typeof(SymbolTextbox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 标识集合的商品
        /// </summary>
        public static readonly DependencyProperty SourceSymbolsProperty = DependencyProperty.Register("SourceSymbols", typeof(ObservableCollection<SymbolItem>), typeof(SymbolTextbox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 标识列表中最大的高度
        /// </summary>
        public static readonly DependencyProperty MaxListHeightProperty = DependencyProperty.Register("MaxListHeight", typeof(double), typeof(SymbolTextbox),
            new FrameworkPropertyMetadata(150.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 标识列表中最小的高度
        /// </summary>
        public static readonly DependencyProperty MinListHeightProperty = DependencyProperty.Register("MinListHeight", typeof(double), typeof(SymbolTextbox),
            new FrameworkPropertyMetadata(40.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 标识列表的宽度
        /// </summary>
        public static readonly DependencyProperty ListWidthProperty = DependencyProperty.Register("ListWidth", typeof(double), typeof(SymbolTextbox),
            new FrameworkPropertyMetadata(145.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 标识按钮的隐藏和显示
        /// </summary>
        public static readonly DependencyProperty ButtonVisibilityProperty = DependencyProperty.Register("ButtonVisibility", typeof(Visibility), typeof(SymbolTextbox),
            new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 标识选中合符规则的商品时自动跳到下个焦点控件
        /// </summary>
        public static readonly DependencyProperty IsMoveFocusOnSelectedSymbolProperty = DependencyProperty.Register("IsMoveFocusOnSelectedSymbol", typeof(bool), typeof(SymbolTextbox),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 标识查询出的商品集合
        /// </summary>
        public static readonly DependencyProperty SymbolItemsProperty = DependencyProperty.Register("SymbolItems", typeof(ObservableCollection<SymbolItem>), typeof(SymbolTextbox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 标识选中的商品
        /// </summary>
        public static readonly DependencyProperty SelectSymbolProperty = DependencyProperty.Register("SelectSymbol", typeof(SymbolItem), typeof(SymbolTextbox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 选中商品的代码
        /// </summary>
        public string SymbolID
        {
            get
            {
                return (string)GetValue(SymbolIDProperty);
            }
            set
            {
                // The dependency property system raises no change for an equal value, so assigning
                // the same code through this setter runs the lookup directly to re-sync
                // SelectSymbol.
                if (SymbolID == value)
                {
                    SymbolSelectToolBar_SymbolIDChanged();
                }
                SetValue(SymbolIDProperty, value);
            }
        }

        /// <summary>
        /// 选中商品的代码发生变化后触发的事件
        /// </summary>
        public event PropertyChangedHandler SymbolIDChanged;

        /// <summary>
        /// 标识商品集合
        /// </summary>
        public ObservableCollection<SymbolItem> SourceSymbols
        {
            get
            {
                return (ObservableCollection<SymbolItem>)GetValue(SourceSymbolsProperty);
            }
            set
            {
                SetValue(SourceSymbolsProperty, value);
            }
        }

        /// <summary>
        /// 选中列表的最大高度
        /// </summary>
        public double MaxListHeight
        {
            get
            {
                return (double)GetValue(MaxListHeightProperty);
            }
            set
            {
                SetValue(MaxListHeightProperty, value);
            }
        }

        /// <summary>
        /// 选中列表的最小高度
        /// </summary>
        public double MinListHeight
        {
            get
            {
                return (double)GetValue(MinListHeightProperty);
            }
            set
            {
                SetValue(MinListHeightProperty, value);
            }
        }

        /// <summary>
        /// 选中列表的宽度
        /// </summary>
        public double ListWidth
        {
            get
            {
                return (double)GetValue(ListWidthProperty);
            }
            set
            {
                SetValue(ListWidthProperty, value);
            }
        }

        /// <summary>
        /// 是否显示展开按钮
        /// </summary>
        public Visibility ButtonVisibility
        {
            get
            {
                return (Visibility)GetValue(ButtonVisibilityProperty);
            }
            set
            {
                SetValue(ButtonVisibilityProperty, value);
            }
        }

        /// <summary>
        /// 是否选中合符规则的商品时自动跳到下个焦点控件
        /// </summary>
        public bool IsMoveFocusOnSelectedSymbol
        {
            get
            {
                return (bool)GetValue(IsMoveFocusOnSelectedSymbolProperty);
            }
            set
            {
                SetValue(IsMoveFocusOnSelectedSymbolProperty, value);
            }
        }

        /// <summary>
        /// 查询商品代码集合
        /// </summary>
        internal ObservableCollection<SymbolItem> SymbolItems
        {
            get
            {
                return (ObservableCollection<SymbolItem>)GetValue(SymbolItemsProperty);
            }
            set
            {
                SetValue(SymbolItemsProperty, value);
            }
        }

        /// <summary>
        /// 选中的商品
        /// </summary>
        public SymbolItem SelectSymbol
        {
            get
            {
                return (SymbolItem)GetValue(SelectSymbolProperty);
            }
            set
            {
                SetValue(SelectSymbolProperty, value);
            }
        }

        #endregion 属性

        #region 成员

        /// <summary>
        /// One-shot guard shared by the two change handlers: while it is true, the next SymbolID
        /// handler run clears it and skips the lookup.
        /// </summary>
        private bool isselfchanged;

        /// <summary>
        /// 创建选择工具栏
        /// </summary>
        public SymbolTextbox()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("Controls\\SymbolTextbox.xaml", UriKind.Relative));
            // In the designer the control stops after loading its XAML, leaving SymbolItems null
            // and no handlers attached.
            if (ViewHelper.IsInDesignMode)
            {
                return;
            }
            // SymbolItems must exist before any lookup, because FindSymbolByID clears and refills
            // this same collection.
            SymbolItems = new ObservableCollection<SymbolItem>();
            SymbolIDChanged += new PropertyChangedHandler(SymbolSelectToolBar_SymbolIDChanged);
            // Runs one sync at start-up so SelectSymbol matches whatever SymbolID already holds.
            SymbolSelectToolBar_SymbolIDChanged();
            // This subscription follows the initial sync, so the SelectSymbol assignments made
            // there reach no SelectSymbol handler of this class.
            SelectSymbolChanged += new PropertyChangedHandler(SymbolSelectToolBar_SelectSymbolChanged);
        }

        /// <summary> 从资源中还原控件样式
        /// </summary>
        protected override void OnResourceLoaded()
        {
            if (Resources == null)
            {
                return;
            }
            // Theme resources are found by the full name of SymbolSelectToolBar joined to
            // ResourceKey with an underscore.
            var key = typeof(SymbolSelectToolBar).FullName + "_" + ResourceKey;
            var dictionary = ThemeManager.FindResourceDictionaryByKey(key);
            if (dictionary != null)
            {
                foreach (var k in dictionary.Keys)
                {
                    Resources.Add(k, dictionary[k]);
                    DynamicResource.Add(k, dictionary[k]);
                }
                // Merged dictionaries are attached as well as plain keys, so resources defined
                // only in the merged parts are also available to both Resources and
                // DynamicResource.
                foreach (ResourceDictionary md in dictionary.MergedDictionaries)
                {
                    Resources.MergedDictionaries.Add(md);
                    DynamicResource.MergedDictionaries.Add(md);
                }
            }
        }

        /// <summary> 键盘按下触发事件
        /// </summary> <param name="e">事件参数</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Marking Return as handled before the base call keeps Enter from bubbling on to
                // handlers further up the tree.
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        /// <summary> 键盘捕捉按下触发事件
        /// </summary> <param name="e">事件参数</param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (e.Key == Key.Return && IsMoveFocusOnSelectedSymbol)
            {
                // Deferred through the dispatcher, so SelectSymbol is checked after the current
                // key event has finished, and nothing happens if no symbol is selected.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (SelectSymbol != null)
                    {
                        OnEnterKeyDown();
                    }
                }));
            }
        }

        #endregion 成员

        #region 命令

        /// <summary>
        /// 选择商品成功选择事件
        /// </summary>
        public event PropertyChangedHandler SelectSymbolChanged;

        /// <summary>
        /// 选中商品时返回false，ComboBox不会改变选中项 (QuadeRia.Control DLL里的属性，与DependencyProperty一样，请同等对待)
        /// </summary> <param name="symbol">全名</param> <param name="operationType">操作方式</param> <returns>返回状态</returns>
        public Func<string, OperationType, bool> SymbolFilterAction
        {
            get
            {
                // The operation type is ignored, and because FindSymbolByID always returns true,
                // this filter never blocks the combo box from changing its selection.
                return (cc, ot) => FindSymbolByID(cc);
            }
        }

        /// <summary>
        /// 单击事件
        /// </summary> <param name="symbol">全名</param> <param name="operationType">操作方式</param> <returns>代码</returns>
        public Func<string, OperationType, object> GetSymbolAction
        {
            get
            {
                // The operation type is ignored, and the result may be null when the text is blank
                // or nothing matches.
                return (symbol, operationType) => GetSymbol(symbol);
            }
        }

        /// <summary>
        /// 表示按了Enter键将要触发的事件
        /// </summary>
        public Action OnEnterKeyDownAction
        {
            get
            {
                return () =>
                {
                    // Only one Enter path is active: with IsMoveFocusOnSelectedSymbol false, Enter
                    // always calls OnEnterKeyDown here; with it true, the preview key path calls
                    // it only when a symbol is selected.
                    if (!IsMoveFocusOnSelectedSymbol)
                    {
                        OnEnterKeyDown();
                    }
                };
            }
        }

        /// <summary>
        /// 触发发SelectSymbolChanged事件
        /// </summary>
        private void SymbolSelectToolBar_SelectSymbolChanged()
        {
            if (SelectSymbol != null && SelectSymbol != SymbolItem.Empty)
            {
                // The flag must be set before assigning, so the resulting SymbolID change skips
                // its lookup; an equal value raises no change, so then it stays clear.
                isselfchanged = SymbolID != SelectSymbol.ServerCode;
                SymbolID = SelectSymbol.ServerCode;
            }
            else
            {
                // Both null and the SymbolItem.Empty placeholder clear the code, and the flag is
                // raised only if SymbolID really changes.
                isselfchanged = SymbolID != null;
                SymbolID = null;
            }
        }

        /// <summary>
        /// 当选中商品的代码发生变化后触发SymbolIDChanged事件
        /// </summary>
        private void SymbolSelectToolBar_SymbolIDChanged()
        {
            // The flag is cleared here, so it suppresses exactly one run.
            if (isselfchanged)
            {
                isselfchanged = false;
                return;
            }

            var found = SymbolItemCenter.GetSymbol(SymbolID);
            if (SelectSymbol == null && found == null)
            {
                // Setting null over an existing null raises no property change, so the value
                // passes through SymbolItem.Empty first to force change notifications and still
                // end at null.
                SelectSymbol = SymbolItem.Empty;
                SelectSymbol = null;
            }
            else
            {
                // When a symbol was selected and the new code finds nothing, this clears
                // SelectSymbol.
                SelectSymbol = found;
            }
        }

        /// <summary>
        /// 查找与输入匹配的商品代码
        /// </summary> <param name="code">输入商品代码</param> <returns>对应商品代码</returns>
        private bool FindSymbolByID(string code)
        {
            // When SourceSymbols is null, the previous list is kept untouched, and a null match
            // result leaves the list empty.
            if (SourceSymbols != null)
            {
                SymbolItems.Clear();
                var matches = SymbolItemCenter.FilterSymbols(code, null, SourceSymbols);
                matches?.ForEach((x) => SymbolItems.Add(x));
            }
            // Returns true whether or not anything matched.
            return true;
        }

        /// <summary>
        /// 通过服务ID获得商品
        /// </summary> <param name="symbolid">服务中带有市场标志的商品ID</param>  <returns>商品</returns>
        private SymbolItem GetSymbol(string symbolid)
        {
            SymbolItem symbol = null;
            // Null, empty or whitespace-only input yields null without running the filter.
            if (string.IsNullOrWhiteSpace(symbolid))
            {
                return symbol;
            }
            var findsymbols = SymbolItemCenter.FilterSymbols(symbolid, null, SourceSymbols);
            if (findsymbols != null && findsymbols.Count > 0)
            {
                // The current selection is kept if it is still among the matches, so re-querying
                // with matches AB1 and AB2 while AB2 is selected returns AB2 rather than jumping
                // to AB1.
                if (SelectSymbol != null && findsymbols.Contains(SelectSymbol))
                {
                    symbol = SelectSymbol;
                }
                else
                {
                    symbol = findsymbols.First();
                }
            }
            return symbol;
        }

        #endregion 命令
    }
}
