/*
 * Drives an ETF subscription/redemption window: the user picks an account and an ETF symbol, and
 * the window finds or builds an ARItem for that pair and exposes commands that order, fill, sell,
 * withdraw and manage baskets on it. Changes to AcctID and SelectedSymbolID reach handlers
 * subscribed in the constructor, and both paths end in InfoChanged. InfoChanged reads the pair
 * through AAE and caches one ARItem per pair in ARGroupDic. A symbol reload from QuotationCenter
 * drops the cached item for the current pair and re-runs the symbol handler. OnFirstActived loads
 * the user config and withdraw timeout, and OnDispose disposes every cached item and writes
 * IsChecked back into that same config.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using Cubic.Account;
using Cubic.BusinessDialog;
using Cubic.Config;
using Cubic.Config.Parameter;
using Cubic.Connection;
using Cubic.Quotation;
using Cubic.Trade;
using Cubic.Trade.BaseBusiness.ApplyRedeem;
using Cubic.Wizard;
using Cubic.Business;

namespace Cubic.ETFPurchaseRedemptionWindow
{
    /// <summary>
    /// ETF基金申赎窗口
    /// </summary>
    public partial class DefaultWindow : WindowBase
    {
        /// <summary>
        /// User config node filled in OnFirstActived; its IsUnCompleted seeds IsChecked there and
        /// receives IsChecked back in OnDispose before saving.
        /// </summary>
        private ETFPurchaseRedemptionConfig MyConfig;
        /// <summary>
        /// 当前选中的ETF合约
        /// </summary>
        private ETFSymbol SelectETFSymbol;
        /// <summary>
        /// Backing field for ETFSymbolInfo, which InfoChanged sets to a one-element list holding
        /// the current ARItem.
        /// </summary>
        private List<ARItem> _ETFSymbolInfo;
        /// <summary>
        /// 按账号和合约缓存的申赎项
        /// </summary>
        private Dictionary<AcctIDAndETFSymbol, ARItem> ARGroupDic;
        /// <summary>
        /// Built with this window as its argument; InfoChanged uses it to create every ARItem that
        /// goes into ARGroupDic.
        /// </summary>
        private ApplyRedeemManager ApplyRedeemManager;

        /// <summary>
        /// The ARItem for the current pair, or null when there is no pair, the account has no
        /// registration on the symbol's exchange, or loading failed; most commands do nothing while
        /// it is null.
        /// </summary>
        public ARItem ETFOperator
        {
            get { return (ARItem)GetValue(ETFOperatorProperty); }
            set { SetValue(ETFOperatorProperty, value); }
        }
        public event PropertyChangedHandler ETFOperatorChanged;

        /// <summary>
        /// Compared against 'A' and 'R' in DirectOrder; it starts as ' ', is copied from the ARItem
        /// in InfoChanged, and is written back into the item before an order is checked.
        /// </summary>
        public char ARFlag
        {
            get { return (char)GetValue(ARFlagProperty); }
            set { SetValue(ARFlagProperty, value); }
        }
        public event PropertyChangedHandler ARFlagChanged;

        /// <summary>
        /// Changing it raises AcctIDChanged, which rebuilds ETFOperator; its InternalAcctId is the
        /// account half of the AAE key.
        /// </summary>
        public AccountInfo AcctID
        {
            get { return (AccountInfo)GetValue(AcctIDProperty); }
            set { SetValue(AcctIDProperty, value); }
        }
        public event PropertyChangedHandler AcctIDChanged;

        /// <summary>
        /// Replaced with a new filtered, sorted collection on each reload rather than edited in
        /// place.
        /// </summary>
        public ObservableCollection<SymbolBase> SourceSymbols
        {
            get { return (ObservableCollection<SymbolBase>)GetValue(SourceSymbolsProperty); }
            set { SetValue(SourceSymbolsProperty, value); }
        }
        public event PropertyChangedHandler SourceSymbolsChanged;

        /// <summary>
        /// Matched against ETFSymbol.ServerCode; whitespace or empty values are ignored by the
        /// change handler.
        /// </summary>
        public string SelectedSymbolID
        {
            get { return (string)GetValue(SelectedSymbolIDProperty); }
            set { SetValue(SelectedSymbolIDProperty, value); }
        }
        public event PropertyChangedHandler SelectedSymbolIDChanged;

        /// <summary>
        /// When it is set, TabSelectedItemChanged copies IsChecked into the basket's
        /// IsOnlyShowRunning, so a newly selected tab always gets the current filter.
        /// </summary>
        public ETFBasket TabSelectedItem
        {
            get { return (ETFBasket)GetValue(TabSelectedItemProperty); }
            set { SetValue(TabSelectedItemProperty, value); }
        }
        public event PropertyChangedHandler TabSelectedItemChanged;

        /// <summary>
        /// Defaults to true until OnFirstActived loads the saved value; SentBasketOrder,
        /// CompleteSetting and tab changes push it into baskets.
        /// </summary>
        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        /// <summary>
        /// Set to true when the symbol handler catches an ETFBasketException; nothing in this class
        /// sets it back to false.
        /// </summary>
        public bool IsInputInvalid
        {
            get { return (bool)GetValue(IsInputInvalidProperty); }
            set { SetValue(IsInputInvalidProperty, value); }
        }
        public event PropertyChangedHandler IsInputInvalidChanged;

        /// <summary>
        /// Read from the global WithdrawSetting in OnFirstActived and passed to basket.AutoFill; it
        /// stays 0 before that.
        /// </summary>
        public int WithdrawTimeout
        {
            get { return (int)GetValue(WithdrawTimeoutProperty); }
            set { SetValue(WithdrawTimeoutProperty, value); }
        }

        /// <summary>
        /// Plain CLR property; only assigning a new list raises the change notification, so
        /// InfoChanged replaces the list instead of editing it.
        /// </summary>
        public List<ARItem> ETFSymbolInfo
        {
            get { return _ETFSymbolInfo; }
            set
            {
                _ETFSymbolInfo = value;
                OnPropertyChanged("ETFSymbolInfo");
            }
        }

        /// <summary>
        /// 当前账号和合约的组合
        /// </summary>
        private AcctIDAndETFSymbol? AAE
        {
            // Builds a new key on every read, so the dictionary lookups in InfoChanged depend on
            // the key type's equality, not on identity. The result is null unless both the account
            // and the symbol are set.
            get
            {
                AcctIDAndETFSymbol? result = null;
                if (AcctID != null && SelectETFSymbol != null)
                {
                    result = new AcctIDAndETFSymbol(AcctID.InternalAcctId, SelectETFSymbol);
                }
                return result;
            }
        }

        public DefaultWindow()
        {
            // The XAML loads before any handler is attached, so values it sets do not trigger
            // InfoChanged.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("DefaultWindow.xaml", UriKind.Relative));
            AcctIDChanged += new PropertyChangedHandler(DefaultWindow_AcctIDChanged);
            this.SelectedSymbolIDChanged += new PropertyChangedHandler(DefaultWindow_SelectedSymbolIDChanged);
            // Created before the change handlers can run, because InfoChanged indexes it directly.
            ARGroupDic = new Dictionary<AcctIDAndETFSymbol, ARItem>();
            ApplyRedeemManager = new ApplyRedeemManager(this);
            // Takes a snapshot of the quotation center's ETF symbols whose ETFType is one of the
            // listed codes, ordered by ServerCode; the reload handler rebuilds it the same way.
            SourceSymbols = new ObservableCollection<SymbolBase>(from x in QuotationCenter.QuotCenter.ETFSymbols where x.ETFType == "1" ||  x.ETFType == "2" || x.ETFType == "3" || x.ETFType == "4" ||
                                                                                x.ETFType == "5" || x.ETFType == "5" || x.ETFType == "6" || x.ETFType == "7" orderby x.ServerCode select x);
            // Subscribes to a static event; OnDispose removes the handler, because otherwise the
            // quotation center would keep this window reachable and keep calling it.
            QuotationCenter.QuotCenter.ETFSymbolReloadEvent += QuotCenter_ETFSymbolReloadEvent;
            this.ARFlagChanged += new PropertyChangedHandler(DefaultWindow_ARFlagChanged);
            this.TabSelectedItemChanged += new PropertyChangedHandler(DefaultWindow_TabSelectedItemChanged);
        }
        /// <summary>
        /// 重载ETF合约资料
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuotCenter_ETFSymbolReloadEvent(object sender, EventArgs e)
        {
            // All work is queued on CommonDispatcher and runs after the event returns, so the
            // collection and dependency property updates happen on that dispatcher.
            CommonDispatcher.Dispatcher.BeginInvoke(delegate()
                {
                    // Same filter and ordering as the constructor, applied to the reloaded symbol
                    // list.
                    SourceSymbols = new ObservableCollection<SymbolBase>(from x in QuotationCenter.QuotCenter.ETFSymbols where x.ETFType == "1" || x.ETFType == "2" || x.ETFType == "3" || x.ETFType == "4" ||
                                                                                                                        x.ETFType == "5" || x.ETFType == "6" || x.ETFType == "7" orderby x.ServerCode select x);
                    // Removing the cached item makes InfoChanged build a new ARItem from the
                    // reloaded symbol data instead of reusing the old one.
                    if (AAE != null && ARGroupDic != null)
                    {
                        if (ARGroupDic.ContainsKey(AAE.Value))//修改合约信息时，需要清除缓存的ARItem让其能及时刷新在界面
                        {
                            ARGroupDic.Remove(AAE.Value);
                        }
                        // Running the symbol handler again looks the selected code up in the new
                        // list, so SelectETFSymbol refers to the reloaded object before
                        // InfoChanged runs.
                        DefaultWindow_SelectedSymbolIDChanged();
                    }
                });
        }
        /// <summary>
        /// tab页切换同时切换过滤按钮状态
        /// </summary>
        private void DefaultWindow_TabSelectedItemChanged()
        {
            // No tab is selected, for example while no ARItem is loaded, so there is nothing to
            // filter.
            if (TabSelectedItem != null)
            {
                TabSelectedItem.IsOnlyShowRunning = IsChecked;
            }
        }
        /// <summary>
        /// 价格按钮随着申赎类型变化而变化
        /// </summary>
        private void DefaultWindow_ARFlagChanged()
        {
            //价格按钮随着申赎类型变化而变化
            ThemeHelper.SetBSFlag(this, ARFlag == 'R' ? 'S'.ToString() : 'B'.ToString());
        }
        /// <summary>
        /// 选择合约变化
        /// </summary>
        private void DefaultWindow_SelectedSymbolIDChanged()
        {
            // The previous ETFOperator and SelectETFSymbol are left as they were.
            if (string.IsNullOrWhiteSpace(SelectedSymbolID))
            {//合约代码为空，不响应
                return;
            }
            // Only ETFBasketException is caught here; any other exception from the lookup or from
            // InfoChanged leaves this handler.
            try
            {
                //当前选中的ETF合约   
                SelectETFSymbol = QuotationCenter.QuotCenter.ETFSymbols.FirstOrDefault(x => x.ServerCode == SelectedSymbolID);
                // If no symbol matches, SelectETFSymbol is now null and AAE returns null, but
                // ETFOperator keeps its previous value because InfoChanged is not called.
                if (SelectETFSymbol != null)
                {
                    // When the account has no main registration ID on the symbol's exchange, the
                    // handler clears ETFOperator and returns before InfoChanged. SelectETFSymbol
                    // has already been replaced, though, so AAE now names
                    // the new pair.
                    if (AcctID !=null)//如果当前选中账号ID不为空白，需要对AE比对
                    {
                        // Asks the account for its main registration ID on the symbol's exchange;
                        // an empty result means this account cannot trade the symbol.
                        string mainAccID = AcctID.GetMainRegIDByExchID(SelectETFSymbol.ExchID, null);
                        if (string.IsNullOrWhiteSpace(mainAccID))
                        {//账号ID与合约对应不上
                            // Cleared without adding anything to ARGroupDic, so picking a matching
                            // account later builds the item normally.
                            ETFOperator = null;
                            return;
                        }
                    }
                    // Reached with a valid symbol and either no account or an account registered
                    // on the symbol's exchange.
                    InfoChanged();
                }
            }
            catch (ETFBasketException ex)
            {
                // Marks the input invalid, reports the message and clears the operator so no stale
                // ARItem stays bound.
                IsInputInvalid = true;
                MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Hand);
                ETFOperator = null;
            }
        }
        /// <summary>
        /// 账号ID变化
        /// </summary>
        private void DefaultWindow_AcctIDChanged()
        {
            // Unlike the symbol handler, this catches every exception type and makes no exchange
            // registration check before InfoChanged.
            try
            {
                // If no symbol has been chosen yet, AAE is null and InfoChanged only clears
                // ETFOperator.
                InfoChanged();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Hand);
                ETFOperator = null;
            }
        }
        /// <summary>
        /// 合约或账号变化
        /// </summary>
        private void InfoChanged()
        {
            // AAE is read several times below and builds an equal key each time.
            if (AAE != null)
            {
                if (ARGroupDic.ContainsKey(AAE.Value))
                {
                    // Reusing the cached item keeps its baskets and state when the user switches
                    // back to a pair.
                    ETFOperator = ARGroupDic[AAE.Value];
                }
                else
                {
                    // The item is cached only after CreateARItem returns, so an exception leaves
                    // ARGroupDic unchanged and the next change tries again.
                    ETFOperator = ApplyRedeemManager.CreateARItem(AAE.Value.AcctId, AAE.Value.ETFsymbol);
                    ARGroupDic.Add(AAE.Value, ETFOperator);
                }
                // Copying the flag raises ARFlagChanged, which sets the price button colour
                // through ThemeHelper.SetBSFlag: 'R' maps to "S" and any other flag to "B".
                ARFlag = ETFOperator.ARFlag;
                // A new list object is needed so that the ETFSymbolInfo setter raises its
                // notification.
                ETFSymbolInfo = new List<ARItem> { ETFOperator };
                // Setting this last raises TabSelectedItemChanged, which applies the IsChecked
                // filter to the item's current basket.
                TabSelectedItem = ETFOperator.BasketTab;
            }
            else
            {
                // An incomplete pair clears the operator, so no commands act on an item from an
                // earlier selection.
                ETFOperator = null;
            }
        }
        /// <summary>
        /// 自动撤补异常处理方法
        /// </summary>
        /// <param name="e">异常</param>
        private void AutoFillExceptionHandler(Exception e)
        {
            // Passed to basket.AutoFill as its error callback; a null exception is ignored, and
            // the message box is queued on CommonDispatcher instead of being shown inline.
            if (e != null)
            {
                CommonDispatcher.Dispatcher.BeginInvoke(delegate()
                {
                    MessageBox.Show("自动撤补发生异常：" + e.Message, Caption, MessageBoxButton.OK, MessageBoxImage.Hand);
                });
            }
        }
        /// <summary>
        /// Runs on the first activation; settings are loaded before InfoChanged so that IsChecked
        /// and WithdrawTimeout hold their stored values when baskets use them.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // After this call MyConfig is set, and OnDispose later writes to it.
            ConfigTool.GetNodeInUserConfig<ETFPurchaseRedemptionConfig>(out MyConfig);
            // Applies the saved "only show running" choice; it replaces the default of true.
            IsChecked = MyConfig.IsUnCompleted;
            WithdrawSetting withdrawSetting;
            // The withdraw timeout comes from global parameter config, not from the per-user node.
            ConfigTool.GetNodeInGloabalParaConfig<WithdrawSetting>(out withdrawSetting);
            WithdrawTimeout = withdrawSetting.WithdrawTimeout;
            try
            {
                // If the account and symbol were already bound before activation, this builds
                // their item now; otherwise it only clears ETFOperator.
                InfoChanged();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Hand);
                ETFOperator = null;
            }
        }

        /// <summary>
        /// Releases every cached ARItem, detaches from the quotation center and saves the current
        /// filter choice into the user config.
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();
            // Null entries are skipped; every other cached item is disposed before the dictionary
            // is cleared.
            foreach (var item in ARGroupDic.Values)
            {
                if (item != null)
                {
                    item.Dispose();
                }
            }
            ARGroupDic.Clear();
            // Matches the subscription made in the constructor.
            QuotationCenter.QuotCenter.ETFSymbolReloadEvent -= QuotCenter_ETFSymbolReloadEvent;
            // Persists the checkbox state so that the next OnFirstActived restores it.
            MyConfig.IsUnCompleted = IsChecked;
            ConfigTool.SaveUserConfig(MyConfig);
        }
        #region 命令
        /// <summary>
        /// 直接下单
        /// </summary>
        public ICommand DirectOrder
        {
            // Each read of the property builds a new ControlCommand named "DirectOrder"; the same
            // pattern is used by the other ControlCommand properties.
            get
            {
                return new ControlCommand((cc) =>
                {
                    //当鼠标左键在篮子表格内点击委托
                    DataGrid dg = this.GetElementByName<DataGrid>("datagridBuy");
                    if (ETFOperator != null)
                    {
                        // The window's flag is pushed into the item first, because all of the
                        // checks below and Order read ETFOperator.ARFlag.
                        ETFOperator.ARFlag = ARFlag;//通过切换申购和赎回同时切换当前篮子的标志
                        // A zero quantity stops the order before any confirmation prompt.
                        if (ETFOperator.ARQty == 0)
                        {
                            MessageBox.Show("委托数量不能为0", "错误", MessageBoxButton.OK, MessageBoxImage.Hand);
                            return;
                        }
                        //确认窗口
                        if (ETFOperator.ARFlag == 'A' && ETFOperator.CanSubscriptQty <= 0)
                        {
                            // The prompts default to No. For example, with ARFlag 'A',
                            // CanSubscriptQty 0 and ARQty 10 only this prompt appears, because the
                            // else-if is skipped; with CanSubscriptQty 5 the second prompt appears
                            // instead.
                            if (MessageBox.Show("可申购数量为0，是否继续交易", "确认", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) == MessageBoxResult.No)
                            {
                                return;
                            }
                        }
                        else if (ETFOperator.ARFlag == 'A' && ETFOperator.CanSubscriptQty < ETFOperator.ARQty)
                        {
                            if (MessageBox.Show("可申购数量小于委托数量，是否继续交易", "确认", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) == MessageBoxResult.No)
                            {
                                return;
                            }
                        }
                        // Same two-step check for redemption using CanRedeemUnit. For example,
                        // CanRedeemUnit 3 with ARQty 5 asks whether to continue despite the
                        // shortfall; a 'A' flag skips both of these checks.
                        if (ETFOperator.ARFlag == 'R' && ETFOperator.CanRedeemUnit <= 0)
                        {
                            if (MessageBox.Show("可赎回数量为0，是否继续交易", "确认", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) == MessageBoxResult.No)
                            {
                                return;
                            }
                        }
                        else if (ETFOperator.ARFlag == 'R' && ETFOperator.CanRedeemUnit < ETFOperator.ARQty)
                        {
                            if (MessageBox.Show("可赎回数量小于委托数量，是否继续交易", "确认", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) == MessageBoxResult.No)
                            {
                                return;
                            }
                        }
                        // An error is shown only when not every order succeeded and the trade
                        // answer is present and reported as failed by ConnectionHelper.
                        OrderResponse response = ETFOperator.Order();
                        if (response != null && !response.IsOrderAllSuccess && response.TRDTradeOrderANS != null && ConnectionHelper.ResponseFailed(response.TRDTradeOrderANS))
                        {
                            // Produces text such as "[code]:message" from the answer's error code
                            // and error text.
                            string infoText = string.Format("[{0}]:{1}", response.TRDTradeOrderANS.ErrorMessage.ErrCode, response.TRDTradeOrderANS.ErrorMessage.ErrMsg);
                            MessageBox.Show(infoText, "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                    }
                }, null, false, "DirectOrder");
            }
        }
        /// <summary>
        /// 直接补足
        /// </summary>
        public ICommand FundFill
        {
            get
            {
                // Opens a confirm dialog prefilled from the current item and, on OK, sends a fill
                // order with the values the user confirmed.
                return new ControlCommand((cc) =>
                {
                    if (ETFOperator != null)
                    {
                        FundOrderConfirmWindow foc = new FundOrderConfirmWindow();
                        foc.Caption = "补足确认";
                        // Passes the symbol's ServerCode to the dialog under the "SymbolID" key.
                        foc.Trigger("SymbolID", ETFOperator.Symbol.ServerCode);
                        // The prefilled amount is the item's GapQty, passed through
                        // OrderQtyHelper.RoundBuyQty with QtyType.Floor for this symbol.
                        foc.Amount = OrderQtyHelper.RoundBuyQty(ETFOperator.GapQty, ETFOperator.Symbol, QtyType.Floor);
                        foc.Price = ETFOperator.StrategyPriceB;
                        // Shown modally over the owning window; the code below runs only after the
                        // dialog closes.
                        foc.ShowDialog(Window);
                        if (foc.IsResultOK)
                        {
                            // The price is compared with exactly 0.0 and the amount must be
                            // positive; each failure shows a message and sends nothing.
                            if (foc.Price.Equals(0.0D))
                            {
                                MessageBox.Show("委托价格不能为零", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                return;
                            }
                            else if (foc.Amount <= 0)
                            {
                                MessageBox.Show("委托数量不能小于或者等于零", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                return;
                            }
                            else
                            {
                                // Uses the dialog's values, so edits made by the user override the
                                // prefilled gap quantity and strategy price.
                                OrderResponse result = ETFOperator.OrderFill(foc.Price, foc.Amount);
                                if (result != null && !result.IsOrderAllSuccess && result.TRDTradeOrderANS != null && ConnectionHelper.ResponseFailed(result.TRDTradeOrderANS))
                                {
                                    string infoText = string.Format("[{0}]:{1}", result.TRDTradeOrderANS.ErrorMessage.ErrCode, result.TRDTradeOrderANS.ErrorMessage.ErrMsg);
                                    MessageBox.Show(infoText, "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                }
                            }
                        }
                    }
                }, null, false, "FundFill");
            }
        }
        /// <summary>
        /// 直接卖出
        /// </summary>
        public ICommand FundSell
        {
            get
            {
                // Same flow as FundFill but for selling: it is prefilled from SellOrderQty and
                // StrategyPriceS and sends through OrderSell.
                return new ControlCommand((cc) =>
                {
                    if (ETFOperator != null)
                    {
                        FundOrderConfirmWindow foc = new FundOrderConfirmWindow();
                        foc.Caption = "卖出确认";
                        foc.Trigger("SymbolID", ETFOperator.Symbol.ServerCode);
                        // The sell quantity is used as given, with no rounding step like the one
                        // in FundFill.
                        foc.Amount = ETFOperator.SellOrderQty;
                        //计费后的价格不需要修正
                        foc.Price = ETFOperator.StrategyPriceS;
                        // Modal; the validation and the order below wait for the user's choice.
                        foc.ShowDialog(Window);
                        if (foc.IsResultOK)
                        {
                            if (foc.Price.Equals(0.0D))
                            {
                                MessageBox.Show("委托价格不能为零", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                return;
                            }
                            else if (foc.Amount <= 0)
                            {
                                MessageBox.Show("委托数量不能小于或者等于零", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                return;
                            }
                            else
                            {
                                // Sent with the confirmed price and amount; failures are reported
                                // the same way as the other order commands.
                                OrderResponse result = ETFOperator.OrderSell(foc.Price, foc.Amount);
                                if (result != null && !result.IsOrderAllSuccess && result.TRDTradeOrderANS != null && ConnectionHelper.ResponseFailed(result.TRDTradeOrderANS))
                                {
                                    string infoText = string.Format("[{0}]:{1}", result.TRDTradeOrderANS.ErrorMessage.ErrCode, result.TRDTradeOrderANS.ErrorMessage.ErrMsg);
                                    MessageBox.Show(infoText, "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                }
                            }
                        }
                    }
                }, null, false, "FundSell");
            }
        }
        /// <summary>
        /// 基金补足/卖出界面撤单
        /// </summary>
        public ICommand FundWithdrawOrder
        {
            get
            {
                // Takes the order record as its command parameter; it asks for confirmation,
                // defaulting to No, before any withdrawal.
                return new DelegateCommand<OrderRecordBase>((orderRecord) =>
                {
                    if (orderRecord != null && MessageBox.Show("是否撤单?", "确认", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        // Sends the withdrawal through the current item with Timeout.Short and
                        // reports a failed answer as text.
                        OrderResponse response = ETFOperator.FundWithdrawOrder(orderRecord, Timeout.Short);
                        if (response != null && !response.IsOrderAllSuccess && response.TRDTradeOrderANS != null && ConnectionHelper.ResponseFailed(response.TRDTradeOrderANS))
                        {
                            string infoText = string.Format("[{0}]:{1}", response.TRDTradeOrderANS.ErrorMessage.ErrCode, response.TRDTradeOrderANS.ErrorMessage.ErrMsg);
                            MessageBox.Show(infoText, "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                    }
                });
            }
        }
        /// <summary>
        /// 添加补足篮子
        /// </summary>
        public ICommand BasketFill
        {
            get
            {
                // Adds a fill basket to the current item and selects it as the active tab.
                return new ControlCommand((cc) =>
                {
                    if (ETFOperator != null)
                    {
                        // Assigning the new basket raises TabSelectedItemChanged, so it receives
                        // the current IsChecked filter.
                        TabSelectedItem = ETFOperator.AddFillBasket();
                    }
                }, null, false, "BasketFill");
            }
        }
        /// <summary>
        /// 添加卖出篮子
        /// </summary>
        public ICommand BasketSell
        {
            get
            {
                return new ControlCommand((cc) =>
                {
                    if (ETFOperator != null)
                    {
                        // Same as BasketFill, but with a sell basket created by the item.
                        TabSelectedItem = ETFOperator.AddSellBasket();
                    }
                }, null, false, "BasketSell");
            }
        }
        /// <summary>
        /// 删除篮子
        /// </summary>
        public ICommand DelBasketTab
        {
            get
            {
                // The parameter is the basket to delete.
                return new DelegateCommand<ETFBasket>((basket) =>
                {
                    // Only a basket that belongs to the current item and has not been ordered is
                    // removed; it is disposed after it leaves the collection.
                    if (ETFOperator != null && ETFOperator.BasketItems != null && ETFOperator.BasketItems.Contains(basket) && !basket.IsOrder)
                    {
                        ETFOperator.BasketItems.Remove(basket);
                        basket.Dispose();
                    }
                });
            }
        }
        /// <summary>
        /// 申购赎回委托发送
        /// </summary>
        public ICommand SentBasketOrder
        {
            get
            {
                // Sends every order in the given basket once; a basket that is null or already
                // ordered is ignored.
                return new DelegateCommand<ETFBasket>((basket) =>
                {
                    if (basket != null && !basket.IsOrder)
                    {
                        try
                        {
                            // The window itself is passed to the basket's Order call.
                            var response = basket.Order(this);
                            // The filter is applied again after ordering, so the basket's list
                            // follows the current IsChecked choice.
                            basket.IsOnlyShowRunning = IsChecked;
                            if (response != null && !response.IsOrderAllSuccess)
                            {
                                // For example, SuccessCount 8 and FailCount 2 give
                                // "总共委托10笔，成功8笔，失败2笔。".
                                string infoText = string.Format("总共委托{0}笔，成功{1}笔，失败{2}笔。", response.FailCount + response.SuccessCount, response.SuccessCount, response.FailCount);
                                MessageBox.Show(infoText, "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                    }
                });
            }
        }
        /// <summary>
        /// 申购赎回委托撤单
        /// </summary>
        public ICommand WithdrawOrder
        {
            get
            {
                // Withdraws the checked rows of a basket after confirmation, and only when the
                // basket reports that withdrawal is enabled.
                return new DelegateCommand<ETFBasket>((basket) =>
                {
                    if (basket != null && basket.IsWithdrawEnable)
                    {
                        // Counts non-null, checked rows whose item reports CanWithdrawOrder(true);
                        // a count of 0 shows a hint instead of a confirmation.
                        var withdrawCount = basket.BasketItems.Count(o => o != null && o.Item != null && o.IsChecked && o.Item.CanWithdrawOrder(true));
                        if (withdrawCount == 0)
                        {
                            MessageBox.Show("请选择满足撤单条件（挂单数量大于零）的证券代码", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            return;
                        }
                        if (MessageBox.Show("是否进行撤单", "确认窗口", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            // The count above only decides whether to ask; the basket's
                            // WithdrawOrder chooses which rows it acts on.
                            basket.WithdrawOrder();
                        }
                    }
                });
            }
        }
        /// <summary>
        /// 申购赎回委托补足
        /// </summary>
        public ICommand FillOrder
        {
            get
            {
                // Fills the checked rows of a basket when the basket allows filling.
                return new DelegateCommand<ETFBasket>((basket) =>
                {
                    try
                    {
                        if (basket != null && basket.IsFillEnable)
                        {
                            // Only checked rows whose item allows a fill are counted. Any
                            // exception raised while checking or filling ends the command with
                            // a message.
                            var fillCount = basket.BasketItems.Count(o => o != null && o.IsChecked && o.Item != null && o.Item.CanFillOrder());
                            if (fillCount == 0)
                            {
                                MessageBox.Show("请选择满足补单条件（差额大于零，并且挂单数量等于零）的证券代码", "提示", MessageBoxButton.OK);
                                return;
                            }
                            // The count above only decides whether to go on; the basket's
                            // FillOrder chooses which rows it fills.
                            basket.FillOrder();
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                });
            }
        }
        /// <summary>
        /// 申购赎回委托自动委托补足
        /// </summary>
        public ICommand AutoFill
        {
            get
            {
                // Starts automatic withdraw-and-fill on a basket after confirmation.
                return new DelegateCommand<ETFBasket>((basket) =>
                {
                    if (basket != null && basket.IsAutoFillEnable)
                    {
                        if (MessageBox.Show("是否启动自动撤补", "确认窗口", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            // Uses the timeout loaded in OnFirstActived, and reports errors
                            // through AutoFillExceptionHandler.
                            basket.AutoFill(WithdrawTimeout, AutoFillExceptionHandler);
                        }
                    }
                });
            }
        }
        /// <summary>
        /// 申购赎回委托停止自动委托
        /// </summary>
        public ICommand StopAutoFill
        {
            get
            {
                return new DelegateCommand<ETFBasket>((basket) =>
                {
                    // Asks for confirmation and stops automatic filling, but only when the basket
                    // reports that stopping is enabled.
                    if (basket != null && basket.IsStopAutoFillEnble)
                    {
                        if (MessageBox.Show("是否停止自动撤补", "确认窗口", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            basket.StopAutoFill();
                        }
                    }
                });
            }
        }
        /// <summary>
        /// 自动撤补设置
        /// </summary>
        public ICommand AutoFillSetting
        {
            get
            {
                // Edits ARItem.AutoSet, which is reached through the type, so the settings apply
                // to every ARItem and not just the current one.
                return new ControlCommand((cc) =>
                {
                    // The dialog is prefilled with the current shared buy and sell strategies and
                    // withdraw intervals.
                    BasketAutoSetting bs = new BasketAutoSetting();
                    bs.BuyPriceStrategyInfo = ARItem.AutoSet.BuypriceStrategy;
                    bs.BuyWithdrawInterval = ARItem.AutoSet.BuyWithdrawInterval;
                    bs.SellPriceStrategyInfo = ARItem.AutoSet.SellpriceStrategy;
                    bs.SellWithdrawInterval = ARItem.AutoSet.SellWithdrawInterval;
                    var isOK = bs.ShowDialog(Window);
                    // ShowDialog returns a nullable bool, and only an explicit true copies the
                    // edited values back.
                    if (isOK == true)
                    {
                        ARItem.AutoSet.BuypriceStrategy = bs.BuyPriceStrategyInfo;
                        ARItem.AutoSet.BuyWithdrawInterval = bs.BuyWithdrawInterval;
                        ARItem.AutoSet.SellpriceStrategy = bs.SellPriceStrategyInfo;
                        ARItem.AutoSet.SellWithdrawInterval = bs.SellWithdrawInterval;
                    }
                }, null, false, "AutoFillSetting");
            }
        }
        /// <summary>
        /// The sender must be a Label; its DataContext, the basket, is passed as the command's
        /// third argument.
        /// </summary>
        private void AllPriceStrategy_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            AllPriceStrategyCommand.Execute(new object[] { sender, e, ((Label)sender).DataContext });
        }

        /// <summary>
        /// Same as above for a single basket row, whose DataContext is an ETFBasketItem.
        /// </summary>
        private void PriceStrategy_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            PriceStrategyCommand.Execute(new object[] { sender, e, ((Label)sender).DataContext });
        }

        /// <summary>
        /// 设置委托价格策略
        /// </summary>
        public ICommand AllPriceStrategyCommand
        {
            get
            {
                // Opens a price strategy picker for a whole basket without blocking; the choice is
                // applied when the picker unloads.
                return new DelegateCommand<Label, MouseButtonEventArgs, ETFBasket>((s, e, o) =>
                {
                    var bos = new Cubic.BusinessDialog.BasketPriceStrategy();
                    bos.OpenButton = s;
                    bos.OwnerWindow = this.Window;
                    bos.PriceStrategyCode = o.PriceStrategy;
                    bos.Stock = o;
                    // The handler is attached to each new picker, so each one applies its own
                    // result when it closes.
                    bos.Unloaded += new RoutedEventHandler(bos_Unloaded);
                    bos.Show(null, false);
                });
            }
        }
        /// <summary>
        /// Runs when the picker unloads; it applies the result only if the user confirmed and the
        /// picker still holds its target.
        /// </summary>
        private void bos_Unloaded(object sender, RoutedEventArgs e)
        {
            var bos = sender as Cubic.BusinessDialog.BasketPriceStrategy;
            if (bos != null && bos.IsSure && bos.Stock != null)
            {
                var iventory = bos.Stock as ETFBasket;
                if (iventory != null)
                {
                    // Only the price strategy argument is given; when the picker's Result is null,
                    // "AT" is used instead.
                    iventory.ModifyData(null, null, null, bos.Result ?? "AT");
                }
            }
        }
        /// <summary>
        /// 单一合约价格策略
        /// </summary>
        public ICommand PriceStrategyCommand
        {
            get
            {
                // Same non-blocking picker, aimed at one ETFBasketItem.
                return new DelegateCommand<Label, MouseButtonEventArgs, ETFBasketItem>((s, e, o) =>
                {
                    var bps = new Cubic.BusinessDialog.BasketPriceStrategy();
                    bps.OpenButton = s;
                    bps.OwnerWindow = this.Window;
                    bps.PriceStrategyCode = o.PriceStrategy;
                    bps.Stock = o;
                    bps.Unloaded += new RoutedEventHandler(bps_Unloaded);
                    bps.Show(null, false);
                });
            }
        }
        /// <summary>
        /// Applies the single-row choice when the picker unloads after the user confirmed.
        /// </summary>
        private void bps_Unloaded(object sender, RoutedEventArgs e)
        {
            var bps = sender as Cubic.BusinessDialog.BasketPriceStrategy;
            if (bps != null && bps.IsSure && bps.Stock != null)
            {
                var iventory = bps.Stock as ETFBasketItem;
                if (iventory != null)
                {
                    // Assigns Result as it is, with no fallback value like the one the basket
                    // handler uses.
                    iventory.PriceStrategy = bps.Result;
                }
            }
        }
        /// <summary>
        /// 选完成的时候，需要进行筛选
        /// </summary>
        public IControlCommand CompleteSetting
        {
            get
            {
                // Applies the checkbox state only to the selected tab; other baskets get it when
                // they become the selected tab or are ordered.
                return new ControlCommand((cc) =>
                {
                    if (TabSelectedItem != null)
                    {
                        if (IsChecked == true)
                        {
                            //此处不建议完整设置列表，防止造成当前已完成的篮子没有正常显示
                            TabSelectedItem.IsOnlyShowRunning = true;
                        }
                        else
                        {
                            TabSelectedItem.IsOnlyShowRunning = false;
                        }
                    }
                }, null, false, "CompleteSetting");
            }
        }
        #endregion

        #region 依赖属性
        /// <summary>
        /// Every property here binds two-way by default, is journaled, and shares
        /// ControlBase.DefaultPropertyChangedCallback.
        /// </summary>
        public static readonly DependencyProperty ETFOperatorProperty = DependencyProperty.Register("ETFOperator", typeof(ARItem), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// The default ' ' matches neither 'A' nor 'R', so DirectOrder's availability checks are
        /// skipped until a real flag is copied in.
        /// </summary>
        public static readonly DependencyProperty ARFlagProperty = DependencyProperty.Register("ARFlag", typeof(char), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public static readonly DependencyProperty AcctIDProperty = DependencyProperty.Register("AcctID", typeof(AccountInfo), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public static readonly DependencyProperty SourceSymbolsProperty = DependencyProperty.Register("SourceSymbols", typeof(ObservableCollection<SymbolBase>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public static readonly DependencyProperty SelectedSymbolIDProperty = DependencyProperty.Register("SelectedSymbolID", typeof(string), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public static readonly DependencyProperty TabSelectedItemProperty = DependencyProperty.Register("TabSelectedItem", typeof(ETFBasket), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Defaults to true, which holds until OnFirstActived applies the saved user setting.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public static readonly DependencyProperty IsInputInvalidProperty = DependencyProperty.Register("IsInputInvalid", typeof(bool), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Stays 0 until OnFirstActived reads the global withdraw setting.
        /// </summary>
        public static readonly DependencyProperty WithdrawTimeoutProperty = DependencyProperty.Register("WithdrawTimeout", typeof(int), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        #endregion
    }
}
