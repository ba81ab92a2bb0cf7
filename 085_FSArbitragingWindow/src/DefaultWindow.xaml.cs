/*
 * Code-behind for a window that pairs stock combos with index futures for arbitrage, holding the
 * futures, combo cards, arbitrage orders, holdings and order proxies as observable collections
 * bound to the XAML. The constructor builds the combo and futures lists for the current product
 * and target index. OnFirstActived then loads order data through the OrderManager, which falls
 * back to DataManager when its own collections are empty, and resumes the manager. Property-change
 * handlers chain the selections: product drives futures and target index, target index drives
 * combos, and combo or arbitrage selection drives highlight flags. Quotation-center events and
 * mouse drags add, remove or reorder the combo cards.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.Account;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.QuotationComponents;
using Cubic.Business;
using Cubic.Trade;
using Cubic.Connection;
using Cubic.Wizard;
using QuadeRia.Common.Commands;
using Cubic.Config.Parameter;
using Cubic.Config;
using Cubic.CombinQuotationWindow.Models;

namespace FSArbitragingWindow
{
    /// <summary>
    /// DefaultWindow.xaml 的交互逻辑
    /// </summary>
    public partial class DefaultWindow : WindowBase
    {
        #region 属性
        /// <summary>
        /// 订阅客户器
        /// </summary>
        private SubscribeProxy _subProxy = new SubscribeProxy(subscribeFields);
        #endregion
        /// <summary>
        /// Collections are created right after the XAML loads, before any handler or loader can
        /// touch them. SelectedItemChanged and TargetSymbolIDChanged are attached before
        /// TargetSymbolID is first assigned so that assignment can reach its handler.
        /// </summary>
        public DefaultWindow()
        {
            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("DefaultWindow.xaml", UriKind.Relative));
            this.FutureList = new ObservableCollection<SymbolBase>();
            this.ArbitragingList = new ObservableCollection<FSArbitraging>();
         
            this.ArbStockHolding = new ObservableCollection<FSArbStockHolding>();
            this.ArbFutureHolding = new ObservableCollection<FSArbFutureHolding>();
            this.ComboSymbolList = new ObservableCollection<Combo>();
        
            //默认选择沪深300合约 
            this.SelectedItemChanged += new PropertyChangedHandler(DefaultWindow_SelectedItemChanged);
            this.TargetSymbolIDChanged += new PropertyChangedHandler(DefaultWindow_TargetSymbolIDChanged);
            // Default target index ID, used until GetFutureList replaces it with the first
            // future's tracked index.
            this.TargetSymbolID = "1399300";

            //合约数据变化通知
            QuotationCenter.QuotCenter.ComboSymbolsChangedEvent += new EventHandler<ComboSymbolsChangedArgs>(CustomComboSymbol_ComboSymbolsChangedEvent);
            // StatusList drops the status whose InteriorId is "7"; every other F_S_ArbitrageStatus
            // entry is kept.
            this.SelectedOrderProxyChanged += new PropertyChangedHandler(DefaultWindow_SelectedOrderProxyChanged);
            //状态集合
            this.StatusList = new ObservableCollection<GlobalConst>(GlobalConst.GetGlobalConstDataList("F_S_ArbitrageStatus").Where(x => x.InteriorId != "7"));
         
            //获取数据源
            this.GetSourceSymbol();
          
            //构造管理类
            Managaer = OrderManager.GetInstance(this);
            //期货委托，未成交，已成交
            this.GetFutureList();

            //构造Comb合约
            this.GetComboList();

            //构造产品集合
            this.GetProducts();
            // These handlers are attached only after the initial loads, so the loads above do not
            // run them.
            this.SelectedArbitragingChanged += new PropertyChangedHandler(DefaultWindow_SelectedArbitragingChanged);
            this.ComboSymbolIDChanged += new PropertyChangedHandler(DefaultWindow_ComboSymbolIDChanged);
            this.IsAllSelectChanged += new PropertyChangedHandler(DefaultWindow_IsAllSelectChanged);
            this.SelectProductChanged += new PropertyChangedHandler(DefaultWindow_SelectProductChanged);
            GlobalInfo.MainWindowInstance = this;
            // The window registers itself as GlobalInfo.MainWindowInstance before the merge
            // command is created.
            this.MergeArbitrageCommand = new DelegateCommand(MergeArbitrageCommandOperate);
        }

        /// <summary>
        /// 期货顺延命令
        /// </summary>
        public ICommand FutureDelayCommand
        {
            // Each read of the property builds a new ControlCommand whose parameter is the
            // arbitrage number.
            get
            {
                return new ControlCommand<int>((cc, arbitrageNo) =>
                {
                    // The status check reads the selected row, not the arbitrageNo passed in. A
                    // status of 4 or higher stops the roll-over with a message box.
                    if (SelectedItem != null && SelectedItem.ArbitrageStatus >= 4)
                    {
                        MessageBox.Show("该套利已经进行平仓，不能进行期货展期操作。");
                        return;
                    }
                    // The dialog calls this back with the resulting order proxy. The callback
                    // switches to the proxy tab, selects the proxy, applies the running-only
                    // filter and the configured withdraw timeout, and then shows the order panel.
                    Action<OrderProxyInfo> action = o =>
                    {
                        IsProxyItemTabSelected = true;
                        SelectedOrderProxy = o;
                        SelectedOrderProxy.IsOnlyShowRunning = IsChecked;
                        SelectedOrderProxy.AutoFillBySetting(WithdrawTimeout);
                        OrderInfoVisible = Visibility.Visible;
                    };
                    ArbitrageDelay arbitrageDelay = new ArbitrageDelay(arbitrageNo, action);
                    // The dialog is modal and owned by this window.
                    arbitrageDelay.ShowDialog(this);
                });
            }
        }

        /// <summary>
        /// 期货调仓命令
        /// </summary>
        public ICommand FutureAdjustCommand
        {
            get
            {
                return new ControlCommand<int>((cc, arbitrageNo) =>
                {
                    // Only a status above 5 blocks an adjustment, so statuses 4 and 5, which block
                    // a roll-over, still allow one here.
                    if (SelectedItem != null && SelectedItem.ArbitrageStatus > 5)//套利单已完成状态，则不能进行调仓
                    {
                        MessageBox.Show("该笔套利状态为套利完成，没有可进行期货调仓的套利。");
                        return;
                    }
                    FutureAdjustPosition futureAdjustPosition = new FutureAdjustPosition(arbitrageNo);
                    futureAdjustPosition.ShowDialog(this);
                });
            }
        }

        #region 事件
        /// <summary>
        /// 拖动改变位置顺序
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // The position is taken relative to the window. A press inside the strip Y 0–310, X >
            // 210 maps to a card column 229 pixels wide, offset by 210. For example, X = 500 gives
            // (500 − 210) / 229 = 1.27, truncated to 1. A press outside the strip leaves oldIndex
            // at its previous value.
            StartPoint = e.GetPosition(null);
            if (StartPoint.Y > 0 && StartPoint.Y < 310 && StartPoint.X > 210)
            {
                oldIndex = (int)((StartPoint.X - 210) / 229);
            }
            base.OnPreviewMouseLeftButtonDown(e);
        }
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // The release point maps to newIndex with the same 210/229 column rule as the press.
            EndPoint = e.GetPosition(null);
            if (EndPoint.Y > 0 && EndPoint.Y < 310 && EndPoint.X > 210)
            {
                newIndex = (int)((EndPoint.X - 210) / 229);
                if (ComboSymbolList != null && ComboSymbolList.Count > 0)
                {
                    // Both indexes are clamped to the last card, so a drop past the final card
                    // moves the dragged card to the end.
                    if (newIndex >= ComboSymbolList.Count)
                    {
                        newIndex = ComboSymbolList.Count - 1;
                    }
                    if (oldIndex >= ComboSymbolList.Count)
                    {
                        oldIndex = ComboSymbolList.Count - 1;
                    }
                    if (oldIndex == newIndex)
                    {
                        return;
                    }

                    // Move reorders in place, so bound views shift the card rather than rebuilding
                    // it.
                    ComboSymbolList.Move(oldIndex, newIndex);
                    ComboIndex = string.Empty;
                    // ComboIndex becomes each card's ServerCode followed by "|". For cards A and B
                    // that gives "A|B|", and temp then holds "A|B" without the trailing separator.
                    foreach (var item in ComboSymbolList)
                    {
                        ComboIndex += item.Symbol.ServerCode + "|";
                    }
                    var temp = ComboIndex.Substring(0, ComboIndex.Length - 1);
                }
            }
            base.OnMouseLeftButtonUp(e);
        }

        /// <summary>
        /// Pushes the header checkbox state onto every arbitrage row; an empty or null list is left
        /// alone.
        /// </summary>
        private void DefaultWindow_IsAllSelectChanged()
        {
            if (this.ArbitragingList != null && this.ArbitragingList.Count > 0)
            {
                foreach (var item in this.ArbitragingList)
                {
                    item.IsChecked = this.IsAllSelect;
                }
            }
        }
        /// <summary>
        /// Selecting an arbitrage copies its combo and future codes into the current selection.
        /// Setting ComboSymbolID then runs its own handler, which highlights the matching card.
        /// </summary>
        private void DefaultWindow_SelectedArbitragingChanged()
        {
            if (this.SelectedArbitraging != null)
            {
                this.ComboSymbolID = this.SelectedArbitraging.ComboSymbol.Symbol.ServerCode;
                this.FutureSymbolID = this.SelectedArbitraging.FutureSymbol.ServerCode;
            }
        }

        /// <summary>
        /// Blank IDs are ignored. The combo list is rebuilt on every change, but the quote
        /// subscription is renewed only when the resolved symbol differs from the current
        /// TargetSymbol.
        /// </summary>
        private void DefaultWindow_TargetSymbolIDChanged()
        {
            if (string.IsNullOrWhiteSpace(TargetSymbolID)) return;

            this.GetComboList();

            SymbolBase newTargetSymbol = BusinessCenter.QuotationCenter.GetSymbol(TargetSymbolID);
            if (newTargetSymbol != null && newTargetSymbol != TargetSymbol)
            {
                TargetSymbol = newTargetSymbol;

                this._subProxy.SubscribeAsync(TargetSymbol);
            }
        }
        /// <summary>
        /// 组合合约变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CustomComboSymbol_ComboSymbolsChangedEvent(object sender, ComboSymbolsChangedArgs e)
        {
            // For products other than IF, only events for combos tracking the current
            // TargetSymbolID pass. For IF, a combo tracking either index code 000300 or 399300
            // passes, whatever TargetSymbolID holds.
            if (SelectProduct != "IF" && e.ChangedItem.TargetIndexSymbol.ServerCode != this.TargetSymbolID)
            {
                return;
            }
            if (SelectProduct == "IF" && e.ChangedItem.TargetIndexSymbol.Code != "000300" && e.ChangedItem.TargetIndexSymbol.Code != "399300")
            {
                return;
            }
            // The change type is 'A' for an add and 'D' for a delete. Any other character is
            // handled as a replace: the old card is removed and a new one is appended at the end.
            if (e.ChangedType == 'A')
            {
                this.SourceSymbols.Add(e.ChangedItem.Symbol);
                this.ComboSymbolList.Add(DataService.convertFromCustomComboSymbolToCombo(e.ChangedItem));
                //填充期货合约
                if (this.FutureList != null)
                {
                    // The new card gets the window's FutureList instance itself. Later clears and
                    // refills in GetFutureList therefore show up in every card.
                    Combo comboSymbol = this.ComboSymbolList.FirstOrDefault(P => P.Symbol.ServerCode == e.ChangedItem.ServerCode);
                    if (comboSymbol != null)
                    {
                        comboSymbol.FutureItems = this.FutureList;
                    }
                }
            }
            else if (e.ChangedType == 'D')
            {
                //方便当前选择的合约下线判断
                if (ComboSymbolID == e.ChangedItem.Symbol.ServerCode)
                {
                    ComboSymbolID = null;
                }
                this.SourceSymbols.Remove(e.ChangedItem.Symbol);
                Combo comboSymbol = this.ComboSymbolList.FirstOrDefault(p => p.Symbol.ServerCode == e.ChangedItem.ServerCode);
                if (comboSymbol != null)
                {
                    // The card is disposed before it leaves the collection.
                    comboSymbol.Dispose();
                    this.ComboSymbolList.Remove(comboSymbol);
                }
            }
            else//位置对换
            {
                //方便当前选择的合约下线判断
                if (!string.IsNullOrWhiteSpace(ComboSymbolID) && ComboSymbolID == e.ChangedItem.Symbol.ServerCode)
                {
                    ComboSymbolID = null;
                }
                this.SourceSymbols.Remove(e.ChangedItem.Symbol);
                Combo comboSymbol = this.ComboSymbolList.FirstOrDefault(p => p.Symbol.ServerCode == e.ChangedItem.ServerCode);
                if (comboSymbol != null)
                {
                    comboSymbol.Dispose();
                    this.ComboSymbolList.Remove(comboSymbol);
                }
                this.SourceSymbols.Add(e.ChangedItem.Symbol);
                this.ComboSymbolList.Add(DataService.convertFromCustomComboSymbolToCombo(e.ChangedItem));
                //填充期货合约
                if (this.FutureList != null)
                {
                    Combo comboSymbolItem = this.ComboSymbolList.FirstOrDefault(P => P.Symbol.ServerCode == e.ChangedItem.ServerCode);
                    if (comboSymbolItem != null)
                    {
                        comboSymbolItem.FutureItems = this.FutureList;
                    }
                }
            }
            // Widths are recomputed because the card count changed. The first source symbol is
            // then reselected and any selected arbitrage is cleared.
            CalculateSize();
            if (SourceSymbols != null && SourceSymbols.Count > 0)
            {
                ComboSymbolID = SourceSymbols.First().ServerCode;
            }

            SelectedArbitraging = null;
        }
        /// <summary>
        /// Stock and future actions are enabled only for an arbitrage created today, with a status
        /// below 4, whose stock-buy or future-open status is still -1. Dates are compared as short
        /// date strings. CreateTime must hold a value, because .Value is read without a check.
        /// </summary>
        private void DefaultWindow_SelectedItemChanged()
        {
            if (this.SelectedItem != null)
            {
                if (this.SelectedItem.CreateTime.Value.ToShortDateString() == DateTime.Now.ToShortDateString()
                    && this.SelectedItem.ArbitrageStatus < 4
                    && this.SelectedItem.StkBuyStatus == -1
                    )
                {
                    this.IsStockAvailable = true;
                }
                else
                {
                    this.IsStockAvailable = false;
                }
                if (this.SelectedItem.CreateTime.Value.ToShortDateString() == DateTime.Now.ToShortDateString()
                    && this.SelectedItem.ArbitrageStatus < 4
                    && this.SelectedItem.FutOpenStatus == -1
                    )
                {
                    this.IsFutureAvailable = true;
                }
                else
                {
                    this.IsFutureAvailable = false;
                }
                // The detail view needs only a selected row, whatever its status or date.
                this.IsDetailAvailable = true;
            }
            else
            {
                this.IsDetailAvailable = false;
            }
        }
        /// <summary>
        /// Nothing happens while the source list is empty or the ID is null. This is what lets
        /// callers clear ComboSymbolID without side effects.
        /// </summary>
        private void DefaultWindow_ComboSymbolIDChanged()
        {
            if (this.SourceSymbols != null && this.ComboSymbolID != null && this.SourceSymbols.Count > 0)
            {
                var cacheData = CustomComboSymbol.CustomComboSymbols;
                if (cacheData != null && cacheData.Count > 0)
                {
                    CustomComboSymbol customComboSymbol = cacheData.FirstOrDefault(p => p.ServerCode == this.ComboSymbolID);
                    if (customComboSymbol != null)
                    {
                        // SelectedCombo is a fresh conversion from the cache, not the card
                        // instance held in ComboSymbolList.
                        this.SelectedCombo = DataService.convertFromCustomComboSymbolToCombo(customComboSymbol);

                    }
                }
                // Exactly the cards whose ServerCode equals ComboSymbolID get ComboFlag set; every
                // other card is cleared.
                foreach (var item in this.ComboSymbolList)
                {
                    if (item.Symbol.ServerCode == this.ComboSymbolID)
                    {
                        item.ComboFlag = true;
                    }
                    else
                    {
                        item.ComboFlag = false;
                    }
                }


                //如果本身已经选中跟当前值不匹配，替换回去
                if (this.SelectedArbitraging != null &&
                    this.SelectedArbitraging.ComboSymbol.Symbol != null &&
                    this.SelectedArbitraging.ComboSymbol.Symbol.ServerCode != ComboSymbolID)
                {
                    this.SelectedArbitraging.ArbitragingFlag = false;
                }


            }
        }
        /// <summary>
        /// A newly selected proxy inherits the window's running-only filter.
        /// </summary>
        private void DefaultWindow_SelectedOrderProxyChanged()
        {
            if (this.SelectedOrderProxy != null)
            {
                this.SelectedOrderProxy.IsOnlyShowRunning = this.IsChecked;
            }
        }
        /// <summary>
        /// Clearing the selection first stops a stale arbitrage from re-pointing ComboSymbolID.
        /// GetFutureList can change TargetSymbolID, so the combo list is rebuilt after it.
        /// </summary>
        private void DefaultWindow_SelectProductChanged()
        {
            this.SelectedArbitraging = null;
            this.GetFutureList();
            this.GetComboList();
            CalculateSize();
        }
        /// <summary>
        /// 计算宽度
        /// </summary>
        private void CalculateSize()
        {
            // Each combo card takes 246 pixels, and the rest minus 221 goes to the side panel. For
            // example, a width of 1600 with 3 cards gives CWidth 738 and SWidth 641.
            SWidth = ActualWidth - 221 - 246 * ComboSymbolList.Count;
            CWidth = 246 * ComboSymbolList.Count;
            // If the side panel would fall below 425, it is fixed at 415 and the cards get the
            // remainder. With 5 cards at 1600, SWidth would be 149, so CWidth becomes 1600 − 211 −
            // 425 = 964.
            if (SWidth < 425)
            {//重新自己计算一下
                CWidth = ActualWidth - 211 - 425;
                SWidth = 415;
            }
        }
        #endregion

        #region 基础方法
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            // Widths are recomputed before the base handler so layout sees the new values.
            CalculateSize();
            base.OnRenderSizeChanged(sizeInfo);
        }
        /// <summary>
        /// 首次激活操作
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // Running-only filter, withdraw timeout, analysis index and custom height are read
            // from config before any data is loaded.
            this.IsChecked = GlobalInfo.Config.IsUnCompleted;
            //撤单超时时长
            WithdrawSetting setting;
            ConfigTool.GetNodeInGloabalParaConfig<WithdrawSetting>(out setting);
            this.WithdrawTimeout = setting.WithdrawTimeout;
            //获取行情分析选择的标的
            GlobalInfo.Config.GetNodeInAppConfig(out comboSetting);
            if (comboSetting != null)
            {
                // QuotationAnalysisIndex is kept only when the app config has a combo node.
                QuotationAnalysisIndex = comboSetting.QuotationAnalysisIndex;
            }

            //自定义标的高度
            if (GlobalInfo.Config.FHeight > 0)
            { 
                // The configured height is applied only when it is positive; otherwise the current
                // FHeight stays.
                this.FHeight = GlobalInfo.Config.FHeight;
            }
            //查找套利批次
            this.GetBatchSerial();
            //查找套利单
            this.GetArbitraging();
            //获取套利操作
            this.GetProxy();
            //获取股票持仓
            this.GetArbStock();
            //获取期货持仓
            this.GetArbFuture();
            this.CacheProxy = Managaer.CacheProxy;
            //启动订单管理
            Managaer.Resume();

            AccountCenter.Instance.AccountStatusChangedEvent += new EventHandler<AccountStatusChangedArgs>(Instance_AccountStatusChangedEvent);
            // The open and close flag handlers are attached here rather than in the constructor.
            this.OpenSFlagChanged += new PropertyChangedHandler(DefaultWindow_OpenSFlagChanged);
            this.OpenFFlagChanged += new PropertyChangedHandler(DefaultWindow_OpenFFlagChanged);
            this.CloseSFlagChanged += new PropertyChangedHandler(DefaultWindow_CloseSFlagChanged);
            this.CloseFFlagChanged += new PropertyChangedHandler(DefaultWindow_CloseFFlagChanged);
            // Selecting the first source symbol highlights its card through the ComboSymbolID
            // handler.
            if (SourceSymbols != null && SourceSymbols.Count > 0)
            {
                ComboSymbolID = SourceSymbols.First().ServerCode;
            }
        }
        /// <summary>
        /// 查找套利
        /// </summary>
        private void GetArbitraging()
        {
            if (Managaer.ArbitragingList == null || Managaer.ArbitragingList.Count() == 0)
            {
                // The fallback wraps DataManager's items in a new collection. The stock, future,
                // proxy and batch loaders instead hand over DataManager's collection itself.
                Managaer.ArbitragingList = DataManager.ArbitragingList == null ? new ObservableCollection<FSArbitraging>() : new ObservableCollection<FSArbitraging>(DataManager.ArbitragingList);
            }
            ArbitragingList = Managaer.ArbitragingList;
            if (ArbitragingList.Count > 0)
            {
                // The first arbitrage becomes the selected row, which runs the enable-flag logic
                // in DefaultWindow_SelectedItemChanged.
                SelectedItem = ArbitragingList[0];
            }
        }

        /// <summary>
        /// 获取原始数据源
        /// </summary>
        private void GetSourceSymbol()
        {
            var cacheData = CustomComboSymbol.CustomComboSymbols;
            List<SymbolBase> sourceSymbols = new List<SymbolBase>();
            if (cacheData != null)
            {
                List<CustomComboSymbol> customComboSymbols=new List<CustomComboSymbol> ();
                // For IF, combos on either of the two fixed index ServerCodes are included as well
                // as those on TargetSymbolID. Here the match is on ServerCode, while the change
                // event matches on Code.
                if (this.SelectProduct == "IF")
                {
                    customComboSymbols = cacheData.Where(p => p.TargetIndexSymbol.ServerCode == this.TargetSymbolID || p.TargetIndexSymbol.ServerCode == "0000300" || p.TargetIndexSymbol.ServerCode == "1399300").ToList();
                }
                else
                {
                     customComboSymbols = cacheData.Where(p => p.TargetIndexSymbol.ServerCode == this.TargetSymbolID).ToList();
                }
                foreach (var customComboSymbol in customComboSymbols)
                {
                    sourceSymbols.Add(customComboSymbol.Symbol);
                }
            }
         
            if (sourceSymbols != null)
            {
                // SourceSymbols is replaced with a new collection, not refilled in place.
                this.SourceSymbols = new ObservableCollection<SymbolBase>(sourceSymbols);
            }
            else
            {
                this.SourceSymbols = new ObservableCollection<SymbolBase>();
            }
        }
        /// <summary>
        /// 查找股票持仓列表
        /// </summary>
        private void GetArbStock()
        {
            // Reuses the manager's stock holdings when non-empty; otherwise it takes DataManager's
            // collection, or an empty one when that is null.
            if (Managaer.ArbStockHolding == null || Managaer.ArbStockHolding.Count == 0)
            {
                Managaer.ArbStockHolding = DataManager.ArbStockHolding == null ? new ObservableCollection<FSArbStockHolding>() : DataManager.ArbStockHolding;
            }
            ArbStockHolding = Managaer.ArbStockHolding;
        }
        /// <summary>
        /// 查找期货持仓列表
        /// </summary>
        private void GetArbFuture()
        {
            // Same reuse-or-load rule as the stock holdings, applied to future holdings.
            if (Managaer.ArbFutureHolding == null || Managaer.ArbFutureHolding.Count == 0)
            {
                Managaer.ArbFutureHolding = DataManager.ArbFutureHolding == null ? new ObservableCollection<FSArbFutureHolding>() : DataManager.ArbFutureHolding;
            }
            ArbFutureHolding = Managaer.ArbFutureHolding;
        }
        /// <summary>
        /// 查找套利操作列表
        /// </summary>
        private void GetProxy()
        {
            if (Managaer.ProxyInfoItems == null || Managaer.ProxyInfoItems.Count == 0)
            {
                // Grouped proxy data replaces the manager's list only when that list is missing or
                // empty.
                var proxys = DataManager.GetGroupProxyData();
                Managaer.ProxyInfoItems = proxys == null ? new ObservableCollection<OrderProxyInfo>() : proxys;
            }
            ArbitragingOrderProxys = Managaer.ProxyInfoItems;
            ProxyItemCount = ArbitragingOrderProxys.Count;
            if (ProxyItemCount > 0)
            {
                // The panel is shown when proxies exist but not hidden here. Hiding is left to the
                // CollectionChanged handler attached next.
                OrderInfoVisible = System.Windows.Visibility.Visible;
            }
            ArbitragingOrderProxys.CollectionChanged += new NotifyCollectionChangedEventHandler(ArbitragingOrderProxys_CollectionChanged);
        }
        /// <summary>
        /// 取得套利批次
        /// </summary>
        private void GetBatchSerial()
        {
            // Batch serials follow the same reuse-or-load rule as the holdings.
            if (Managaer.ArbBatchSerialNo == null || Managaer.ArbBatchSerialNo.Count == 0)
            {
                Managaer.ArbBatchSerialNo = DataManager.BatchSerialNo == null ? new ObservableCollection<FSArbBatchSerialNo>() : DataManager.BatchSerialNo;
            }
            BatchSerialList = Managaer.ArbBatchSerialNo;
        }

        /// <summary>
        /// 平仓标志
        /// </summary>
        private void DefaultWindow_CloseFFlagChanged()
        {
            // Close is available while either the stock or the future close flag is set. Both
            // close handlers run the same test so that either flag change re-evaluates it.
            if (CloseSFlag == false && CloseFFlag == false)
            {
                this.IsCloseAvailable = false;
            }
            else
            {
                this.IsCloseAvailable = true;
            }
        }
        /// <summary>
        /// 平仓标志
        /// </summary>
        private void DefaultWindow_CloseSFlagChanged()
        {
            if (CloseSFlag == false && CloseFFlag == false)
            {
                this.IsCloseAvailable = false;
            }
            else
            {
                this.IsCloseAvailable = true;
            }
        }
        /// <summary>
        /// 开仓标志
        /// </summary>
        private void DefaultWindow_OpenFFlagChanged()
        {
            // Open is available while either the stock or the future open flag is set,
            // re-evaluated from both handlers.
            if (OpenSFlag == false && OpenFFlag == false)
            {
                this.IsOpenAvailable = false;
            }
            else
            {
                this.IsOpenAvailable = true;
            }
        }
        /// <summary>
        /// 开仓标志
        /// </summary>
        private void DefaultWindow_OpenSFlagChanged()
        {
            if (OpenSFlag == false && OpenFFlag == false)
            {
                this.IsOpenAvailable = false;
            }
            else
            {
                this.IsOpenAvailable = true;
            }
        }
        /// <summary>
        /// 账户状态变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Instance_AccountStatusChangedEvent(object sender, AccountStatusChangedArgs e)
        {
            // The event may arrive off the UI thread, so the work runs synchronously on
            // CommonDispatcher before bound collections are touched.
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                // Data is reloaded only when the new account reports IsLoginCheck.
                if (e.NewAccount.IsLoginCheck)
                {
                    //加载
                    DataManager.GetArbitraging();
                    // The manager takes DataManager's fresh list. The window's list is merged by
                    // ArbitrageNo instead of replaced, so existing rows and their state remain and
                    // only new arbitrages are appended.
                    Managaer.ArbitragingList = DataManager.ArbitragingList;
                    if (Managaer.ArbitragingList != null)
                    {
                        foreach (var item in Managaer.ArbitragingList)
                        {
                            if (ArbitragingList != null)
                            {
                                FSArbitraging fs = ArbitragingList.FirstOrDefault(p => p.ArbitrageNo == item.ArbitrageNo);
                                if (fs == null)
                                {
                                    ArbitragingList.Add(item);
                                }
                            }
                        }
                    }
                    // GetGroupProxyData is called once for the null test and again for the value.
                    Managaer.ProxyInfoItems = DataManager.GetGroupProxyData() == null ? new ObservableCollection<OrderProxyInfo>() : DataManager.GetGroupProxyData();
                    ArbitragingOrderProxys = Managaer.ProxyInfoItems;
                    ProxyItemCount = ArbitragingOrderProxys.Count;
                    if (ProxyItemCount > 0)
                    {
                        OrderInfoVisible = System.Windows.Visibility.Visible;
                    }
                    // The handler is attached to the new proxy collection so count and visibility
                    // follow it.
                    ArbitragingOrderProxys.CollectionChanged += new NotifyCollectionChangedEventHandler(ArbitragingOrderProxys_CollectionChanged);
                }
            }));
        }
        /// <summary>
        /// Keeps ProxyItemCount in step with the collection, and hides the order panel once it
        /// empties.
        /// </summary>
        private void ArbitragingOrderProxys_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            ProxyItemCount = ArbitragingOrderProxys.Count;
            if (ProxyItemCount > 0)
            {
                OrderInfoVisible = System.Windows.Visibility.Visible;
            }
            else
            {
                OrderInfoVisible = System.Windows.Visibility.Collapsed;
            }
        }
        /// <summary>
        /// 获取期货列表
        /// </summary>
        private void GetFutureList()
        {

            // Takes futures (ExchID 'F') of the selected product, ignoring case. If none match, IF
            // futures are used instead.
            var cacheData = QuotationCenter.QuotCenter.AllSymbols.Where(x => x.ExchID == 'F' && string.Equals(x.ProductID, SelectProduct, StringComparison.OrdinalIgnoreCase));
            if (cacheData == null || cacheData.Count() == 0)
            {
                cacheData = QuotationCenter.QuotCenter.AllSymbols.Where(x => x.ExchID == 'F' && string.Equals(x.ProductID, "IF", StringComparison.OrdinalIgnoreCase));
            }
            if (cacheData != null)
            {
                // FutureList is cleared and refilled in place because combo cards hold this same
                // instance.
                this.FutureList.Clear();
                foreach (var item in cacheData)
                {
                    // Keeps only contracts whose EndDate is today or later and that are not
                    // CNFVirtualSymbol instances.
                    if (DateTime.Now.Date <= item.EndDate && !(item is CNFVirtualSymbol))
                    {
                        this.FutureList.Add(item);
                    }
                }
                if (FutureList != null && FutureList.Count() != 0)
                {
                    // The first live future sets both the target index it tracks and the default
                    // future selection.
                    this.TargetSymbolID = FutureList.FirstOrDefault().TrackIndexID;
                    this.FutureSymbolID = FutureList.FirstOrDefault().ServerCode;
                }
            }
            // If no future supplied a tracked index, the default target index ID from the
            // constructor is restored.
            if (string.IsNullOrWhiteSpace(TargetSymbolID))
            {
                this.TargetSymbolID = "1399300";
            }
        }
    }
    #endregion
}
