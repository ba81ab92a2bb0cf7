/*
 * Shows the account's combination symbols in a WPF window and keeps their quotes subscribed. The
 * user can add, edit or delete combos, open basket orders or open technical analysis from this
 * list. The constructor loads the XAML, reads the sale-category config into the three area flags
 * and builds the commands; on load the combos are fetched, their symbols and target index symbols
 * are subscribed, and the first combo is selected. Add, edit and delete change Combos and the
 * shared SubscribeProxy together, so the subscriptions follow the list. OnDispose unhooks the
 * config handler and disposes the proxy and every listed combo.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Commands;
using Cubic.Config;
using Cubic.Config.User;
using Cubic.Connection;
using Cubic.CombinQuotationWindow.Models;
using Cubic.Quotation;
using Cubic.Business;
using Cubic.Wizard;

namespace Cubic.CombinQuotationWindow
{
    /// <summary>
    /// ComboSymbolTable.xaml 的交互逻辑
    /// </summary>
    public class ComboSymbolTable : WindowBase
    {
        /// <summary>
        /// Sale-category node from the user config; it stays null when the config holds none, and
        /// then the area flags keep their default ' '.
        /// </summary>
        SaleCategory _saleCategory = null;
        /// <summary>
        /// Quote fields requested for every symbol subscribed through _subProxy; the array is
        /// handed to the proxy once, at field initialisation.
        /// </summary>
        static readonly SymbolField[] subscribeFields = new SymbolField[]
        {
            SymbolField.KnockPrice,    // 最新价
            SymbolField.BuyPrice1,        // 买价
		    SymbolField.BuyQty1,    // 买量
		    SymbolField.SellPrice1,      // 卖价
            SymbolField.SellQty1,  // 卖量
            SymbolField.TradeProperties, // 成交
            SymbolField.KnockQty, // 成交
            SymbolField.PreSettlementPrice,	// 昨结
		    SymbolField.SettlementPrice,		// 今结
            SymbolField.CurrentSpean,   // 单笔涨幅
            SymbolField.DiffRate,    // 最新涨幅
            SymbolField.ClosePrice, // 昨收，计算涨跌的基准
            SymbolField.OpenPrice,   // 今开
            SymbolField.HighPrice,    // 今高
            SymbolField.LowPrice,      // 今低
            SymbolField.IEPVol, // 预计开盘数量
            SymbolField.ExePricePrice,  // 买入实时引用
            SymbolField.MaxPostion,     // 买入可成交
            SymbolField.ExePricePriceS, // 卖出实时引用
            SymbolField.MaxPostionS,    // 卖出可成交
            SymbolField.Decimal,   // 价格和量的小数点
				
        };
        /// <summary>
        /// Data service used both to load the combo list and to delete a combo on the server.
        /// </summary>
        IDataService _service = DataServiceFactory.GetInstance();
        /// <summary>
        /// Single proxy shared by every combo in the window; all subscribe and unsubscribe calls go
        /// through it, and it is disposed in OnDispose.
        /// </summary>
        SubscribeProxy _subProxy = new SubscribeProxy(subscribeFields);
        public ComboSymbolTable()
        {
            // Loads the XAML markup into this instance; it runs before the commands are created,
            // so the command properties are set on an initialised window.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("ComboSymbolTable.xaml", UriKind.Relative));

            // Fills _saleCategory through the out parameter; initBSFlags depends on it, so this
            // call must come first.
            ConfigTool.GetNodeInUserConfig(out _saleCategory);
            initBSFlags();

            initCommands();
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            // Combos are fetched here, when the window has loaded, and the call blocks until the
            // fetch succeeds or the user declines to retry.
            getCombos();
        }

        public override void OnDispose()
        {
            base.OnDispose();

            // Removing the handler means the config object no longer holds a reference to this
            // window.
            if (_saleCategory != null)
            {
                _saleCategory.PropertyChanged -= _saleCategory_PropertyChanged;
            }

            // The IsDisposed check keeps a proxy that was already disposed from being disposed a
            // second time.
            if (_subProxy != null && !_subProxy.IsDisposed)
            {
                _subProxy.Dispose();
            }

            if (Combos != null) // 释放Combo,TargetIndexSymbol不做释放
            {
                foreach (var c in Combos)
                {
                    c.Dispose();
                }
            }
        }

        #region 初始化、加载
        /// <summary>
        /// Copies the buy, sell and knock area categories into the bound flag properties, then
        /// listens for config changes so later edits reach the view as well.
        /// </summary>
        void initBSFlags()
        {
            if (_saleCategory != null)
            {
                this.BuyAreaFlag = _saleCategory.BuyAreaCategory;
                this.SellAreaFlag = _saleCategory.SellAreaCategory;
                this.KnockAreaFlag = _saleCategory.KnockAreaCategory;
                _saleCategory.PropertyChanged += new PropertyChangedEventHandler(_saleCategory_PropertyChanged);
            }
        }

        /// <summary>
        /// Any property change re-copies all three flags, whatever property name the event carries.
        /// </summary>
        void _saleCategory_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_saleCategory != null)
            {
                this.BuyAreaFlag = _saleCategory.BuyAreaCategory;
                this.SellAreaFlag = _saleCategory.SellAreaCategory;
                this.KnockAreaFlag = _saleCategory.KnockAreaCategory;
            }
        }

        /// <summary>
        /// The generic commands receive their Combo or SymbolBase from the command parameter
        /// supplied by the view.
        /// </summary>
        void initCommands()
        {
            this.DeleteComboCommand = new DelegateCommand<Combo>(deleteCombo);
            this.EditComboCommand = new DelegateCommand<Combo>(editCombo);
            this.AddComboCommand = new DelegateCommand(addCombo);

            this.BasketOrderUsingKnockPriceCommand = new DelegateCommand<SymbolBase>(basketOrderUsingKnockPrice);
            this.BasketOrderUsingBuyPriceCommand = new DelegateCommand<SymbolBase>(basketOrderUsingBuyPrice);
            this.BasketOrderUsingSellPriceCommand = new DelegateCommand<SymbolBase>(basketOrderUsingSellPrice);
            this.ShowTechAnalysisCommand = new DelegateCommand<SymbolBase>(showTechAnalysis);
        }

        /// <summary>
        /// Retries until GetCombos returns without throwing. On failure the user is asked whether
        /// to retry: Yes loops again, and No sets an empty collection and returns without
        /// subscribing or changing the selection.
        /// </summary>
        void getCombos()
        {
            IEnumerable<Combo> combos = null;
            while (true)
            {
                try
                {
                    combos = _service.GetCombos();
                }
                catch
                {
                    MessageBoxResult result = MessageBox.Show(WindowManager.MainWindow, "查询组合列表失败，是否重试？", "提示", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result == MessageBoxResult.Yes)
                    {
                        continue;
                    }
                    this.Combos = new ObservableCollection<Combo>();
                    return;
                }
                break;
            }
            // A null result from the service is treated like an empty list, so Combos is never
            // left null after a successful query.
            if (combos != null)
                this.Combos = new ObservableCollection<Combo>(combos);
            else
                this.Combos = new ObservableCollection<Combo>();

            // Subscribes after Combos is assigned, because subscribe reads that property.
            subscribe();

            // With an empty list, FirstOrDefault gives null, so no combo is selected.
            this.SelectedCombo = this.Combos.FirstOrDefault();
        }
        #endregion 初始化、加载

        #region 命令执行
        /// <summary>
        /// 删除选中的Combo
        /// </summary>
        void deleteCombo(Combo combo)
        {
            // A combo without a Symbol has no code or name to show and nothing to unsubscribe, so
            // deletion stops after an information box.
            if (combo.Symbol == null)
            {
                MessageBox.Show("由于部分功能未实现，重启软件之前不能删除。", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            string format = "您确定要删除组合 {0}-{1} 吗？";
            string message = string.Format(format, combo.Symbol.Code, combo.Symbol.Name);
            MessageBoxResult result = MessageBox.Show(Application.Current.MainWindow, message, "删除组合", MessageBoxButton.OKCancel, MessageBoxImage.Question);
            // The Contains check means a combo that is no longer in the list is ignored even after
            // the user confirms.
            if (result == MessageBoxResult.OK && this.Combos.Contains(combo))
            {
                // The selection moves to the previous neighbour. Deleting index 3 of 5 selects the
                // new index 2, and deleting index 0 clamps to 0, which selects the item that moved
                // up. When the list becomes empty, index 0 is not below Count 0, so SelectedCombo
                // is left untouched.
                int index = this.Combos.IndexOf(combo) - 1;
                if (index < 0) index = 0;

                string reason;
                // The combo leaves the list only after the service confirms the deletion;
                // otherwise the reason it returns is shown in an error box.
                if (_service.TryDeleteCombo(combo, out reason))
                {
                    this.Combos.Remove(combo);
                    if (index < this.Combos.Count)
                        this.SelectedCombo = Combos[index];

                    #region 释放combo
                    var released = new List<SymbolBase> { combo.Symbol };
                    // Runs after the Remove above, so the check sees only the remaining combos.
                    // The target index symbol is unsubscribed only when no remaining combo uses
                    // the same index. object.Equals also handles null targets.
                    if (!this.Combos.Any(c => object.Equals(c.TargetIndexSymbol, combo.TargetIndexSymbol)))
                        released.Add(combo.TargetIndexSymbol);
                    _subProxy.UnSubscribe(released);
                    combo.Dispose();
                    #endregion 释放combo
                }
                else
                {
                    MessageBox.Show(Application.Current.MainWindow, reason, "删除组合", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// 新建组合
        /// </summary>
        void addCombo()
        {
            // The creation limit is checked before the editor opens; at or above the limit, only a
            // message is shown.
            if (this.Combos.Count >= CustomComboSymbol.ComboCreatationLimit)
            {
                MessageBox.Show(string.Format("当前帐户最多只能创建{0}个组合。", CustomComboSymbol.ComboCreatationLimit), "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            var editor = new ComboSymbolEditingWindow(this.Combos);
            // Runs only when the editor saves. It appends the new combo, subscribes its symbol and
            // target index with the default timeout, and selects it.
            editor.ComboSaved += (s, e) =>
            {
                if (Combos == null)
                {
                    Combos = new ObservableCollection<Combo>();
                }

                this.Combos.Add(e.Combo);
                _subProxy.SubscribeAsync(new List<SymbolBase> { e.Combo.Symbol, e.Combo.TargetIndexSymbol }, timeout: default(Timeout));
                this.SelectedCombo = e.Combo;
            };
            // Modal dialog owned by this window, so the handler above runs before ShowDialog
            // returns.
            editor.ShowDialog(this.Window);
        }

        /// <summary>
        /// 编辑
        /// </summary>
        void editCombo(Combo combo)
        {
            // The editor works on a clone, so the listed combo keeps its state unless ComboSaved
            // fires.
            Combo editCombo = combo.Clone();
            var editor = new ComboSymbolEditingWindow(editCombo, this.Combos);
            editor.ComboSaved += (s, e) =>
            {
                // Replaces the old combo at the same index to keep the list order. It disposes the
                // old combo, unsubscribes its symbol and target index, then subscribes those of
                // the saved combo.
                int index = this.Combos.IndexOf(combo);
                this.Combos.Remove(combo);
                combo.Dispose();
                this.Combos.Insert(index, e.Combo);

                _subProxy.UnSubscribe(new List<SymbolBase> { combo.Symbol, combo.TargetIndexSymbol });
                _subProxy.SubscribeAsync(new List<SymbolBase> { e.Combo.Symbol, e.Combo.TargetIndexSymbol }, timeout: default(Timeout));

                this.SelectedCombo = e.Combo;
            };
            editor.ShowDialog(this.Window);
        }

        /// <summary>
        /// The three basket-order handlers differ only in the BSArea passed along; each opens the
        /// window for the symbol's ServerCode with this window as owner.
        /// </summary>
        void basketOrderUsingKnockPrice(SymbolBase symbol)
        {
            BasketOrderWindow.Show(symbol.ServerCode, BSArea.KnockArea, this);
        }

        void basketOrderUsingBuyPrice(SymbolBase symbol)
        {
            BasketOrderWindow.Show(symbol.ServerCode, BSArea.BuyArea, this);
        }

        void basketOrderUsingSellPrice(SymbolBase symbol)
        {
            BasketOrderWindow.Show(symbol.ServerCode, BSArea.SellArea, this);
        }

        /// <summary>
        /// 技术分析
        /// </summary>
        void showTechAnalysis(SymbolBase symbol)
        {
            // Creates the technical-analysis window through its menu key; when creation yields
            // null, nothing happens.
            string key = MenuDllRelation.Relation.MKTTechnicalAnalysis;
            WindowBase window = WindowManager.WindowCreator.CreateWindowByKey(key, null, false);
            if (window != null)
            {
                window.Show(this, false);

                // SymbolID is set through dynamic, so it is resolved at run time and requires the
                // created window's actual type to expose a writable SymbolID. It is assigned after
                // Show.
                dynamic win = window;
                win.SymbolID = symbol.ServerCode;
            }
        }
        #endregion 命令执行

        private void subscribe()
        {
            if (Combos == null) return;

            // 收集要订阅的symbol
            var combos = Combos.Where(s => s.Symbol != null).Select(s => s.Symbol);
            var indexes = Combos.Where(s => s.TargetIndexSymbol != null).Select(s => s.TargetIndexSymbol);
            var symbols = combos.Union(indexes);

            // Exceptions from starting the subscription are discarded, so getCombos still goes on
            // to select the first combo.
            try
            {
                _subProxy.SubscribeAsync(symbols.ToList(), timeout: default(Timeout));
            }
            catch
            {
            }
        }


        #region Properties
        #region 命令
        /// <summary>
        /// Command properties are assigned once in initCommands and are exposed as dependency
        /// properties for the XAML bindings.
        /// </summary>
        public ICommand DeleteComboCommand
        {
            get { return (ICommand)GetValue(DeleteComboCommandProperty); }
            set { SetValue(DeleteComboCommandProperty, value); }
        }
        public static readonly DependencyProperty DeleteComboCommandProperty =
            DependencyProperty.Register("DeleteComboCommand", typeof(ICommand), typeof(ComboSymbolTable), new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));

        public ICommand EditComboCommand
        {
            get { return (ICommand)GetValue(EditComboCommandProperty); }
            set { SetValue(EditComboCommandProperty, value); }
        }
        public static readonly DependencyProperty EditComboCommandProperty =
            DependencyProperty.Register("EditComboCommand", typeof(ICommand), typeof(ComboSymbolTable), new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));

        public ICommand AddComboCommand
        {
            get { return (ICommand)GetValue(AddComboCommandProperty); }
            set { SetValue(AddComboCommandProperty, value); }
        }
        public static readonly DependencyProperty AddComboCommandProperty =
            DependencyProperty.Register("AddComboCommand", typeof(ICommand), typeof(ComboSymbolTable), new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));

        public ICommand BasketOrderUsingKnockPriceCommand
        {
            get { return (ICommand)GetValue(BasketOrderUsingKnockPriceCommandProperty); }
            set { SetValue(BasketOrderUsingKnockPriceCommandProperty, value); }
        }
        public static readonly DependencyProperty BasketOrderUsingKnockPriceCommandProperty =
            DependencyProperty.Register("BasketOrderUsingKnockPriceCommand", typeof(ICommand), typeof(ComboSymbolTable), new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));

        public ICommand BasketOrderUsingBuyPriceCommand
        {
            get { return (ICommand)GetValue(BasketOrderUsingBuyPriceCommandProperty); }
            set { SetValue(BasketOrderUsingBuyPriceCommandProperty, value); }
        }
        public static readonly DependencyProperty BasketOrderUsingBuyPriceCommandProperty =
            DependencyProperty.Register("BasketOrderUsingBuyPriceCommand", typeof(ICommand), typeof(ComboSymbolTable), new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));

        public ICommand BasketOrderUsingSellPriceCommand
        {
            get { return (ICommand)GetValue(BasketOrderUsingSellPriceCommandProperty); }
            set { SetValue(BasketOrderUsingSellPriceCommandProperty, value); }
        }
        public static readonly DependencyProperty BasketOrderUsingSellPriceCommandProperty =
            DependencyProperty.Register("BasketOrderUsingSellPriceCommand", typeof(ICommand), typeof(ComboSymbolTable), new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));

        public ICommand ShowTechAnalysisCommand
        {
            get { return (ICommand)GetValue(ShowTechAnalysisCommandProperty); }
            set { SetValue(ShowTechAnalysisCommandProperty, value); }
        }
        public static readonly DependencyProperty ShowTechAnalysisCommandProperty =
            DependencyProperty.Register("ShowTechAnalysisCommand", typeof(ICommand), typeof(ComboSymbolTable), new FrameworkPropertyMetadata(DefaultControlCommandChangedCallback));
        #endregion 命令

        /// <summary>
        /// getCombos replaces the whole collection; after that, add, edit and delete change it in
        /// place, and bindings follow through ObservableCollection notifications.
        /// </summary>
        public ObservableCollection<Combo> Combos
        {
            get { return (ObservableCollection<Combo>)GetValue(CombosProperty); }
            set { SetValue(CombosProperty, value); }
        }
        public static readonly DependencyProperty CombosProperty =
            DependencyProperty.Register("Combos", typeof(ObservableCollection<Combo>), typeof(ComboSymbolTable), new FrameworkPropertyMetadata(default(ObservableCollection<Combo>), FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        /// <summary>
        /// Set in code after a load, add, edit or delete, and bound two-way by default, so the
        /// view's selection and this property stay in step.
        /// </summary>
        public Combo SelectedCombo
        {
            get { return (Combo)GetValue(SelectedComboProperty); }
            set { SetValue(SelectedComboProperty, value); }
        }
        public static readonly DependencyProperty SelectedComboProperty =
            DependencyProperty.Register("SelectedCombo", typeof(Combo), typeof(ComboSymbolTable), new FrameworkPropertyMetadata(default(Combo), FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        #region BSArea Flag
        /// <summary>
        /// 交易区标志
        /// </summary>
        public char BuyAreaFlag
        {
            // Mirrors the sale category's BuyAreaCategory; it is ' ' until initBSFlags or the
            // change handler assigns it.
            get { return (char)GetValue(BuyAreaFlagProperty); }
            set { SetValue(BuyAreaFlagProperty, value); }
        }
        public static readonly DependencyProperty BuyAreaFlagProperty =
            DependencyProperty.Register("BuyAreaFlag", typeof(char), typeof(ComboSymbolTable), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        /// <summary>
        /// 卖出交易区标志
        /// </summary>
        public char SellAreaFlag
        {
            // Mirrors SellAreaCategory and is refreshed by the same config handler as the other
            // two flags.
            get { return (char)GetValue(SellAreaFlagProperty); }
            set { SetValue(SellAreaFlagProperty, value); }
        }
        public static readonly DependencyProperty SellAreaFlagProperty =
            DependencyProperty.Register("SellAreaFlag", typeof(char), typeof(ComboSymbolTable), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        /// <summary>
        /// 成交区标志
        /// </summary>
        public char KnockAreaFlag
        {
            // Mirrors KnockAreaCategory; the default of ' ' stays when the user config has no
            // sale-category node.
            get { return (char)GetValue(KnockAreaFlagProperty); }
            set { SetValue(KnockAreaFlagProperty, value); }
        }
        public static readonly DependencyProperty KnockAreaFlagProperty =
            DependencyProperty.Register("KnockAreaFlag", typeof(char), typeof(ComboSymbolTable), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        #endregion BSArea Flag
        #endregion Properties
    }
}
