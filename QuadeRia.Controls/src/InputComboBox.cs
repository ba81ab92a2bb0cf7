/*
 * Passes text typed into the editable part of a combo box to its owner. A text change while the
 * text box has keyboard focus runs Filter with 输入, and opening the drop-down runs it with 点击按钮, so
 * FilterAction can refill the items and decide whether the list shows. InputValue is written from
 * a list selection, from GetItemAction on Enter, and from LostFocusAction when focus leaves. The
 * flags _selecting and _filtering mark changes the control makes itself, so those changes neither
 * filter again nor overwrite InputValue. Before the template is applied the text box is null:
 * CaretIndex reads 0, and setting it or calling SelectAll does nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace QuadeRia.Controls
{
    /// <summary>
    /// Editable combo box for typed input with a filtered drop-down (symbol boxes of 006 and 012).
    /// The owner refills ItemsSource through FilterAction and resolves the typed text to an object
    /// through GetItemAction and LostFocusAction; the result is written to InputValue.
    /// </summary>
    public class InputComboBox : ComboBox
    {
        /// <summary>What made the box ask its owner for items.</summary>
        public enum OperationType
        {
            输入,
            点击按钮
        }

        /// <summary>
        /// Gets the current text and the cause. Returning true lets Filter open the drop-down when
        /// the refilled list has items; false leaves the drop-down as it is.
        /// </summary>
        public static readonly DependencyProperty FilterActionProperty =
            DependencyProperty.Register("FilterAction", typeof(Func<string, OperationType, bool>), typeof(InputComboBox));
        /// <summary>
        /// Called only on Enter, always with 输入, and its result goes to InputValue even when it is
        /// null.
        /// </summary>
        public static readonly DependencyProperty GetItemActionProperty =
            DependencyProperty.Register("GetItemAction", typeof(Func<string, OperationType, object>), typeof(InputComboBox));
        public static readonly DependencyProperty EnterKeyDownActionProperty =
            DependencyProperty.Register("EnterKeyDownAction", typeof(Action), typeof(InputComboBox));
        public static readonly DependencyProperty GotFocusActionProperty =
            DependencyProperty.Register("GotFocusAction", typeof(Action), typeof(InputComboBox));
        /// <summary>
        /// A null result, or a false first item, leaves InputValue unchanged.
        /// </summary>
        public static readonly DependencyProperty LostFocusActionProperty =
            DependencyProperty.Register("LostFocusAction", typeof(Func<string, Tuple<bool, object>>), typeof(InputComboBox));
        public static readonly DependencyProperty InputValueProperty =
            DependencyProperty.Register("InputValue", typeof(object), typeof(InputComboBox),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        private TextBox _textBox;
        /// <summary>
        /// Set while a selection or Filter writes the text, so OnTextBoxTextChanged does not treat
        /// that write as typing.
        /// </summary>
        private bool _selecting;
        /// <summary>
        /// Set for the whole of a Filter run. It makes the nested Filter from OnDropDownOpened
        /// return at once, and it keeps selection changes caused by the refill out of InputValue.
        /// </summary>
        private bool _filtering;

        public InputComboBox()
        {
            IsEditable = true;
            // With text search off, the ComboBox does not autocomplete typed text to a matching
            // item, so matching is left to FilterAction.
            IsTextSearchEnabled = false;
        }

        public Func<string, OperationType, bool> FilterAction
        {
            get { return (Func<string, OperationType, bool>)GetValue(FilterActionProperty); }
            set { SetValue(FilterActionProperty, value); }
        }

        public Func<string, OperationType, object> GetItemAction
        {
            get { return (Func<string, OperationType, object>)GetValue(GetItemActionProperty); }
            set { SetValue(GetItemActionProperty, value); }
        }

        public Action EnterKeyDownAction
        {
            get { return (Action)GetValue(EnterKeyDownActionProperty); }
            set { SetValue(EnterKeyDownActionProperty, value); }
        }

        public Action GotFocusAction
        {
            get { return (Action)GetValue(GotFocusActionProperty); }
            set { SetValue(GotFocusActionProperty, value); }
        }

        public Func<string, Tuple<bool, object>> LostFocusAction
        {
            get { return (Func<string, Tuple<bool, object>>)GetValue(LostFocusActionProperty); }
            set { SetValue(LostFocusActionProperty, value); }
        }

        /// <summary>The object the typed or chosen text stands for.</summary>
        public object InputValue
        {
            get { return GetValue(InputValueProperty); }
            set { SetValue(InputValueProperty, value); }
        }

        public int CaretIndex
        {
            get { return _textBox == null ? 0 : _textBox.CaretIndex; }
            set
            {
                if (_textBox != null)
                {
                    _textBox.CaretIndex = value;
                }
            }
        }

        public void SelectAll()
        {
            if (_textBox != null)
            {
                _textBox.SelectAll();
            }
        }

        public override void OnApplyTemplate()
        {
            // The handler is taken off the old text box first, so applying the template again does
            // not leave it hooked twice.
            if (_textBox != null)
            {
                _textBox.TextChanged -= OnTextBoxTextChanged;
            }
            base.OnApplyTemplate();
            _textBox = GetTemplateChild("PART_EditableTextBox") as TextBox;
            if (_textBox != null)
            {
                _textBox.TextChanged += OnTextBoxTextChanged;
            }
        }

        private void OnTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            // Only typing filters; text written by a selection does not.
            if (!_selecting && _textBox.IsKeyboardFocused)
            {
                Filter(OperationType.输入);
            }
        }

        private void Filter(OperationType operation)
        {
            var filter = FilterAction;
            if (filter == null || _filtering)
            {
                return;
            }
            _filtering = true;
            try
            {
                string text = Text;
                if (filter(text, operation))
                {
                    // Opening the drop-down here raises OnDropDownOpened, whose Filter call
                    // returns at once because _filtering is already set.
                    IsDropDownOpen = !Items.IsEmpty;
                }
                // Refilling the list may clear the selection and with it the typed text; opening the
                // list may select the text, so the caret goes back after the typed text.
                if (Text != text)
                {
                    _selecting = true;
                    Text = text;
                    _selecting = false;
                }
                if (operation == OperationType.输入)
                {
                    // Example: typed "ab" gives caret 2, after the b, undoing any selection that
                    // opening the list made. With 点击按钮 the caret is left alone.
                    CaretIndex = text == null ? 0 : text.Length;
                }
            }
            finally
            {
                // Cleared in finally, so an exception from FilterAction does not block every later
                // filter.
                _filtering = false;
            }
        }

        protected override void OnDropDownOpened(EventArgs e)
        {
            // Base raises DropDownOpened first, so its handlers run before the owner is asked for
            // items.
            base.OnDropDownOpened(e);
            Filter(OperationType.点击按钮);
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            _selecting = true;
            base.OnSelectionChanged(e);
            _selecting = false;
            // Clearing the selection (null) keeps the last InputValue.
            if (!_filtering && SelectedItem != null)
            {
                InputValue = SelectedItem;
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                var getItem = GetItemAction;
                if (getItem != null)
                {
                    // The typed text is resolved even when an item is highlighted in the list.
                    InputValue = getItem(Text, OperationType.输入);
                }
                IsDropDownOpen = false;
                var enter = EnterKeyDownAction;
                if (enter != null)
                {
                    enter();
                }
            }
            base.OnPreviewKeyDown(e);
        }

        protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsKeyboardFocusWithinChanged(e);
            // True means focus came into the box or one of its parts from outside it.
            if ((bool)e.NewValue)
            {
                var got = GotFocusAction;
                if (got != null)
                {
                    got();
                }
                return;
            }
            IsDropDownOpen = false;
            var lost = LostFocusAction;
            if (lost != null)
            {
                // The first item says whether the text changed the value; the second is the value.
                var result = lost(Text);
                if (result != null && result.Item1)
                {
                    InputValue = result.Item2;
                }
            }
        }
    }
}
