/*
 * Gives keyboard navigation to combo-item editing. On Enter it moves focus from the symbol toolbar
 * to the quantity control, runs the add-item or confirm-change command, and then sends focus back
 * to the toolbar or to the items control. The controls involved are supplied through dependency
 * properties. Each property's change callback detaches this behavior's handlers from the old
 * control and attaches them to the new one, so the behavior only listens to the controls currently
 * assigned. The toolbar's key-down, focus and key-up handlers share one flag, so Enter is acted on
 * only when its press was also seen by the toolbar.
 */
namespace Cubic.CombinQuotationWindow
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Interactivity;
    using Cubic.CommonComponents;

    /// <summary>
    /// 组合构建Toolbar的Behavior
    /// </summary>
    public class ComboItemEditingNavigationBehavior : Behavior<UIElement>
    {
        /// <summary>
        /// Set by the toolbar's PreviewKeyDown and cleared when the toolbar gains keyboard focus or
        /// a key-up is handled. An Enter pressed in the quantity control moves focus to the
        /// toolbar, which clears this flag. The release of that same key then reaches the toolbar
        /// with the flag false and does nothing.
        /// </summary>
        private bool _keyDownFlag = false;
        protected override void OnAttached()
        {
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
        }

        #region 键盘事件处理

        /// <summary>
        /// 添加项控件
        /// </summary>
        public SymbolSelectToolBar SymbolSelectControl
        {
            get { return (SymbolSelectToolBar)GetValue(SymbolSelectControlProperty); }
            set { SetValue(SymbolSelectControlProperty, value); }
        }
        /// <summary>
        /// The change callback wires the toolbar's focus and key events, which drive the Enter
        /// handling in newToolbar_PreviewKeyUp.
        /// </summary>
        public static readonly DependencyProperty SymbolSelectControlProperty =
            DependencyProperty.Register(
            "SymbolSelectControl",
            typeof(SymbolSelectToolBar),
            typeof(ComboItemEditingNavigationBehavior),
            new UIPropertyMetadata(null, OnSymbolSelectControlPropertyChanged));
        private static void OnSymbolSelectControlPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ComboItemEditingNavigationBehavior).OnSymbolSelectControlPropertyChanged(e);
        }
        /// <summary>
        /// Subscribes the new toolbar before unsubscribing the old one. Either side may be null,
        /// for example on first assignment or when the property is cleared, and a null side is
        /// simply skipped.
        /// </summary>
        private void OnSymbolSelectControlPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            SymbolSelectToolBar newToolbar = e.NewValue as SymbolSelectToolBar;
            if (newToolbar != null)
            {
                newToolbar.GotKeyboardFocus += newToolbar_GotKeyboardFocus;
                newToolbar.PreviewKeyDown += newToolbar_PreviewKeyDown;
                newToolbar.PreviewKeyUp += newToolbar_PreviewKeyUp;
            }

            SymbolSelectToolBar oldToolbar = e.OldValue as SymbolSelectToolBar;
            if (oldToolbar != null)
            {
                oldToolbar.PreviewKeyUp -= newToolbar_PreviewKeyUp;
                oldToolbar.GotKeyboardFocus -= newToolbar_GotKeyboardFocus;
                oldToolbar.PreviewKeyDown -= newToolbar_PreviewKeyDown;
            }
        }

        private void newToolbar_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            _keyDownFlag = true;
        }

        private void newToolbar_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            _keyDownFlag = false;
        }

        /// <summary>
        /// Acts on release rather than press, and only if the toolbar saw the matching press. Both
        /// branches need a selected symbol. An enabled quantity control takes priority: if there is
        /// one, focus moves there and nothing is added. Otherwise the add-item command runs, but
        /// only if it reports it can execute.
        /// </summary>
        private void newToolbar_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (_keyDownFlag)
            {
                // Clears the flag before any action, so one press yields at most one navigation or
                // add.
                _keyDownFlag = false;

                //若是回车键
                if (e.Key == Key.Return)
                {
                    //若添加项按钮可用
                    if (SymbolSelectControl.SelectSymbol != null
                        && ExecuteQtyControl != null
                        && ExecuteQtyControl.IsEnabled
                        )
                    {
                        ExecuteQtyControl.Focus();
                    }
                    else if (SymbolSelectControl.SelectSymbol != null
                        && AddItemButton != null
                        && AddItemButton.Command != null
                        && AddItemButton.Command.CanExecute(null))
                    {
                        AddItemButton.Command.Execute(null);
                    }
                }
            }            
        }

        /// <summary>
        /// 委托量控件
        /// </summary>
        public Control ExecuteQtyControl
        {
            get { return (Control)GetValue(ExecuteQtyControlProperty); }
            set { SetValue(ExecuteQtyControlProperty, value); }
        }
        /// <summary>
        /// The change callback hooks this control's KeyDown, so Enter typed in the quantity field
        /// triggers c_KeyDown.
        /// </summary>
        public static readonly DependencyProperty ExecuteQtyControlProperty =
            DependencyProperty.Register(
            "ExecuteQtyControl",
            typeof(Control),
            typeof(ComboItemEditingNavigationBehavior),
            new UIPropertyMetadata(null, OnExecuteQtyControlPropertyChanged));
        private static void OnExecuteQtyControlPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ComboItemEditingNavigationBehavior).OnExecuteQtyControlPropertyChanged(e);
        }
        /// <summary>
        /// Uses the bubbling KeyDown, not the preview event, so the quantity control's own input
        /// handling sees the key first.
        /// </summary>
        private void OnExecuteQtyControlPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            Control neww = e.NewValue as Control;
            if (neww != null)
            {
                neww.KeyDown += new KeyEventHandler(c_KeyDown);
            }

            Control old = e.OldValue as Control;
            if (old != null)
            {
                old.KeyDown -= c_KeyDown;
            }
        }

        /// <summary>
        /// Handles Enter in the quantity control by priority. If the add-item command can run,
        /// focus moves to the toolbar first and then the command runs. Otherwise, if the
        /// confirm-change command can run, it executes and focus then goes to the items control. If
        /// neither can run, focus just returns to the toolbar. Every branch that moves focus to the
        /// toolbar also clears the toolbar's key-down flag there.
        /// </summary>
        void c_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (AddItemButton != null
                    && AddItemButton.Command != null
                    && AddItemButton.Command.CanExecute(null))
                {
                    if (SymbolSelectControl != null)
                    {
                        SymbolSelectControl.Focus();
                    }
                    AddItemButton.Command.Execute(null);
                }
                else if (ConfirmChangeButton != null
                   && ConfirmChangeButton.Command != null
                   && ConfirmChangeButton.Command.CanExecute(null))
                {
                    ConfirmChangeButton.Command.Execute(null);
                    if (ComboItemsControl != null)
                    {
                        ComboItemsControl.Focus();
                    }
                }
                else
                {
                    if (SymbolSelectControl != null)
                    {
                        SymbolSelectControl.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// 添加项控件
        /// </summary>
        public Button AddItemButton
        {
            get { return (Button)GetValue(AddItemButtonProperty); }
            set { SetValue(AddItemButtonProperty, value); }
        }
        public static readonly DependencyProperty AddItemButtonProperty =
            DependencyProperty.Register(
            "AddItemButton",
            typeof(Button),
            typeof(ComboItemEditingNavigationBehavior),
            new UIPropertyMetadata(null, OnAddItemButtonPropertyChanged));
        private static void OnAddItemButtonPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ComboItemEditingNavigationBehavior).OnAddItemButtonPropertyChanged(e);
        }
        /// <summary>
        /// Moves the Click subscription from the old button to the new one. The null checks on the
        /// raw values come before the casts, so only a non-null Button is touched.
        /// </summary>
        private void OnAddItemButtonPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != null)
            {
                Button oldd = e.OldValue as Button;
                oldd.Click -= new RoutedEventHandler(btn_Click);
            }
            if (e.NewValue != null)
            {
                Button newww = e.NewValue as Button;
                newww.Click += new RoutedEventHandler(btn_Click);
            }

        }        

        void btn_GotFocus(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn == null || btn.Command == null)
            {
                return;
            }
            if (btn.Command.CanExecute(null))
            {
                btn.Command.Execute(null);
                if (SymbolSelectControl != null)
                {
                    Keyboard.Focus(SymbolSelectControl);
                }
            }
        }
        /// <summary>
        /// After a click on the add button, returns focus to the toolbar, provided the button's
        /// command can still execute. Focus is left where it is when the command is absent or
        /// disabled.
        /// </summary>
        void btn_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;
            if (btn.Command != null && btn.Command.CanExecute(null)
                && SymbolSelectControl != null)
            {
                SymbolSelectControl.Focus();
            }
        }

        /// <summary>
        /// 确认变更按钮,当添加委托量时，无法继续输入
        /// </summary>
        public Button ConfirmChangeButton
        {
            get { return (Button)GetValue(ConfirmChangeButtonProperty); }
            set { SetValue(ConfirmChangeButtonProperty, value); }
        }
        /// <summary>
        /// Registered without a change callback. c_KeyDown reads only this button's Command.
        /// </summary>
        public static readonly DependencyProperty ConfirmChangeButtonProperty =
            DependencyProperty.Register(
            "ConfirmChangeButton",
            typeof(Button),
            typeof(ComboItemEditingNavigationBehavior),
            new UIPropertyMetadata(null));
        private static void ConfirmChangeButtonPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ComboItemEditingNavigationBehavior).ConfirmChangeButtonPropertyChanged(e);
        }
        private void ConfirmChangeButtonPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != null)
            {
                Button oldd = e.OldValue as Button;
                oldd.GotFocus -= new RoutedEventHandler(btn_GotFocus);
                oldd.Click -= new RoutedEventHandler(btn_Click);
            }
            if (e.NewValue != null)
            {
                Button newww = e.NewValue as Button;
                newww.GotFocus += new RoutedEventHandler(btn_GotFocus);
                newww.Click += new RoutedEventHandler(btn_Click);
            }

        }

        /// <summary>
        /// Any value other than null sent here moves focus to the quantity control. Setting it to
        /// null leaves focus unchanged.
        /// </summary>
        public object EditingObject
        {
            get { return GetValue(EditingObjectProperty); }
            set { SetValue(EditingObjectProperty, value); }
        }
        public static readonly DependencyProperty EditingObjectProperty =
            DependencyProperty.Register(
                 "EditingObject",
                 typeof(object),
                 typeof(ComboItemEditingNavigationBehavior),
                 new UIPropertyMetadata(null, onEditingObjectPropertyChanged));

        public static void onEditingObjectPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ComboItemEditingNavigationBehavior).onEditingObjectPropertyChanged(e);
        }
        public void onEditingObjectPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                if (ExecuteQtyControl != null)
                {
                    ExecuteQtyControl.Focus();
                }
            }
        }

        /// <summary>
        /// 组合类型项控件
        /// </summary>
        public Control ComboItemsControl
        {
            get { return (Control)GetValue(ComboItemsControlProperty); }
            set { SetValue(ComboItemsControlProperty, value); }
        }
        /// <summary>
        /// Receives focus after a confirm-change run from the quantity control's Enter key.
        /// </summary>
        public static readonly DependencyProperty ComboItemsControlProperty =
            DependencyProperty.Register(
            "ComboItemsControl",
            typeof(Control),
            typeof(ComboItemEditingNavigationBehavior),
            new UIPropertyMetadata(null));
        #endregion
    }
}
