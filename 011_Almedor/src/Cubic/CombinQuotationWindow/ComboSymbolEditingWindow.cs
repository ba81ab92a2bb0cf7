/*
 * Runs the dialog that creates or edits a combo. In Add mode it starts empty with ContractTimes 1;
 * in Edit mode it copies the given combo's code, name, times and target index, plus clones of its
 * items. The user picks a symbol and a quantity to add, change or remove rows. Saving calls the
 * data service's TryAddCombo or TryModifyCombo. On success, Edit mode moves the edited rows into
 * the given combo, ComboSaved carries the saved combo, and the dialog closes with DialogResult
 * true.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using Cubic.CombinQuotationWindow.Models;
using Cubic.CommonComponents;
using Cubic.Quotation;
using Cubic.Wizard;

namespace Cubic.CombinQuotationWindow
{
    /// <summary>
    /// 新建或修改组合的对话框：成份和份数在副本上编辑，保存成功后以 ComboSaved 交回组合
    /// </summary>
    public class ComboSymbolEditingWindow : WindowBase
    {
        IDataService _service = DataServiceFactory.GetInstance();
        Combo _combo;
        /// <summary>
        /// Used only to reject a duplicate code in Add mode; this window never changes the list.
        /// </summary>
        ObservableCollection<Combo> _combos;
        /// <summary>
        /// The target-index toolbar. The constructor sets its SelectSymbol from TargetIndexSymbol,
        /// and save reads it back, so the user's choice never updates TargetIndexSymbol itself.
        /// </summary>
        SymbolSelectToolBar _indexSelect;

        public event EventHandler<ComboSavedEventArgs> ComboSaved;

        public OperationMode Mode { get; private set; }
        /// <summary>
        /// These raise no change notification, so the constructor sets them before LoadComponent
        /// builds the view that reads them.
        /// </summary>
        public string ComboCode { get; set; }
        public string ComboName { get; set; }
        public int ContractTimes { get; set; }
        public SymbolBase TargetIndexSymbol { get; set; }
        public ObservableCollection<ComboItem> Items { get; private set; }
        public ICommand AddItemCommand { get; private set; }
        public ICommand ConfirmChangeCommand { get; private set; }
        public ICommand RemoveItemCommand { get; private set; }
        public ICommand SaveCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        public SymbolBase SelectSymbol
        {
            get { return (SymbolBase)GetValue(SelectSymbolProperty); }
            set { SetValue(SelectSymbolProperty, value); }
        }
        /// <summary>
        /// Binds two-way by default, so the binding made in the constructor carries changes both
        /// ways between this property and the symbol toolbar.
        /// </summary>
        public static readonly DependencyProperty SelectSymbolProperty =
            DependencyProperty.Register("SelectSymbol", typeof(SymbolBase), typeof(ComboSymbolEditingWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public long ExecuteQty
        {
            get { return (long)GetValue(ExecuteQtyProperty); }
            set { SetValue(ExecuteQtyProperty, value); }
        }
        /// <summary>
        /// Defaults to 0, which keeps adding and changing disabled until a positive quantity is
        /// entered.
        /// </summary>
        public static readonly DependencyProperty ExecuteQtyProperty =
            DependencyProperty.Register("ExecuteQty", typeof(long), typeof(ComboSymbolEditingWindow), new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// 正在修改的成份（表格中高亮，修改按钮作用于它）
        /// </summary>
        public ComboItem SelectedItem
        {
            get { return (ComboItem)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(ComboItem), typeof(ComboSymbolEditingWindow), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, onSelectedItemChanged));
        /// <summary>
        /// Choosing a row copies its symbol and quantity into the editors, and the two-way binding
        /// shows the symbol in the toolbar. Clearing the selection to null leaves the editors as
        /// they were.
        /// </summary>
        static void onSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var item = e.NewValue as ComboItem;
            if (item != null)
            {
                var w = (ComboSymbolEditingWindow)d;
                w.SelectSymbol = item.Symbol;
                w.ExecuteQty = item.ExecuteQty;
            }
        }

        /// <summary>
        /// 新建组合
        /// </summary>
        public ComboSymbolEditingWindow(ObservableCollection<Combo> combos)
            : this(null, combos)
        {
        }

        /// <summary>
        /// 修改组合 combo（调用方传入的副本）
        /// </summary>
        public ComboSymbolEditingWindow(Combo combo, ObservableCollection<Combo> combos)
        {
            _combo = combo;
            _combos = combos;
            // The mode is fixed here by whether a combo was given. Save and OnDispose both branch
            // on it.
            Mode = combo == null ? OperationMode.Add : OperationMode.Edit;
            Caption = combo == null ? "新建组合" : "修改组合";
            if (combo != null)
            {
                ComboCode = combo.Code;
                ComboName = combo.Name;
                ContractTimes = combo.ContractTimes;
                TargetIndexSymbol = combo.TargetIndexSymbol;
                // The rows are clones, so edits here don't touch _combo's items unless a save
                // succeeds.
                Items = new ObservableCollection<ComboItem>(combo.Items.Select(i => i.Clone()));
            }
            else
            {
                ContractTimes = 1;
                Items = new ObservableCollection<ComboItem>();
            }

            // Adding needs a symbol and a positive quantity. Changing also needs a selected row.
            // Removing needs only a selection.
            AddItemCommand = new DelegateCommand(addItem, () => SelectSymbol != null && ExecuteQty > 0);
            ConfirmChangeCommand = new DelegateCommand(confirmChange, () => SelectedItem != null && SelectSymbol != null && ExecuteQty > 0);
            RemoveItemCommand = new DelegateCommand(() => Items.Remove(SelectedItem), () => SelectedItem != null);
            SaveCommand = new DelegateCommand(save);
            CancelCommand = new DelegateCommand(Close);

            Application.LoadComponent(this, XamlHelper.GetRelativeUri("ComboSymbolEditingWindow.xaml", UriKind.Relative));
            // 合约工具栏的 SelectSymbol 不是依赖属性，视图里不能绑定它：本窗口的 SelectSymbol 绑到它上面，基准指数在保存时读取
            SetBinding(SelectSymbolProperty, new Binding("SelectSymbol") { Source = FindName("symbolSelect") });
            // The named toolbars exist only after LoadComponent has built the view, so they are
            // looked up after it.
            _indexSelect = (SymbolSelectToolBar)FindName("indexSelect");
            // In Add mode TargetIndexSymbol is null, so the toolbar starts empty.
            _indexSelect.SelectSymbol = TargetIndexSymbol;
        }

        void addItem()
        {
            // 已有的成份只改份数
            var item = Items.FirstOrDefault(i => i.Symbol.ServerCode == SelectSymbol.ServerCode);
            // Rows are matched by ServerCode. Picking a symbol already listed with 5 and entering
            // 8 sets that row to 8 rather than adding a second row.
            if (item != null)
                item.ExecuteQty = ExecuteQty;
            else
                Items.Add(new ComboItem(SelectSymbol, ExecuteQty));
            // Clearing the selection leaves the editors as they are, because the change handler
            // ignores null.
            SelectedItem = null;
        }

        void confirmChange()
        {
            // Changes the selected row in place, both its symbol and its quantity.
            SelectedItem.SetValue(SelectSymbol, ExecuteQty);
            SelectedItem = null;
        }

        void save()
        {
            // Only Add mode checks the code, and only when a combo list was given; Edit mode skips
            // this check.
            if (Mode == OperationMode.Add && _combos != null && _combos.Any(c => c.Code == ComboCode))
            {
                MessageBox.Show(Window, "组合代码已存在。", Caption, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            // Items.ToList passes this window's row objects themselves. The target index comes
            // from the toolbar, not from TargetIndexSymbol.
            var input = new ComboForAddOrModify
            {
                Code = ComboCode,
                Name = ComboName,
                ContractTimes = ContractTimes,
                Items = Items.ToList(),
                TargetIndexSymbol = _indexSelect.SelectSymbol
            };
            Combo saved;
            string reason;
            bool ok;
            if (Mode == OperationMode.Add)
            {
                // Add mode takes the new combo from the service's out parameter.
                ok = _service.TryAddCombo(input, out saved, out reason);
            }
            else
            {
                // Edit mode changes _combo only after the service reports success. It then sets
                // the name and times, disposes the old items and adds this window's rows.
                ok = _service.TryModifyCombo(_combo, input, out reason);
                saved = _combo;
                if (ok)
                {
                    saved.Name = ComboName;
                    saved.ContractTimes = ContractTimes;
                    foreach (var item in saved.Items)
                        item.Dispose();
                    // The old items are disposed before Clear. After this the window's rows belong
                    // to _combo, which OnDispose checks through DialogResult.
                    saved.Items.Clear();
                    foreach (var item in Items)
                        saved.Items.Add(item);
                }
            }
            // On failure the dialog stays open with the service's reason shown, so the user can
            // correct the input and save again.
            if (!ok)
            {
                MessageBox.Show(Window, reason, Caption, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // Handlers run before the dialog closes, with the new combo in Add mode or the updated
            // _combo in Edit mode.
            if (ComboSaved != null)
                ComboSaved(this, new ComboSavedEventArgs(saved));
            DialogResult = true;
            Close();
        }

        public override void OnDispose()
        {
            base.OnDispose();
            // 未交给组合的成份副本退订行情（修改成功时它们已归 _combo）
            if (Mode == OperationMode.Add || DialogResult != true)
            {
                foreach (var item in Items)
                    item.Dispose();
            }
        }
    }

    /// <summary>
    /// Event data for ComboSaved, holding the combo that was saved.
    /// </summary>
    public class ComboSavedEventArgs : EventArgs
    {
        public ComboSavedEventArgs(Combo combo)
        {
            Combo = combo;
        }

        public Combo Combo { get; private set; }
    }
}
