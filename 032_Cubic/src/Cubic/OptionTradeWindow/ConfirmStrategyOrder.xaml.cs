/*
 * Shows a confirmation window for strategy orders and lets the user change each leg's price
 * strategy, match condition and OptionUsedAssureFlag before the orders go out. The caller fills
 * Input before the window first activates. OnFirstActived then turns each entry's legs into
 * editable StockOrderInfo rows, one DetailInfo per entry, and sizes the window to the largest
 * group. The price-strategy dialogs rewrite row strategies and prices in place. OK copies the
 * edits back onto the legs in Input and sets IsSuccess, while Cancel only closes, so the caller
 * reads both after the window closes.
 */
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using Cubic.Business;
using Cubic.GlobalInfo;
using Cubic.Trade;
using Cubic.Wizard;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace Cubic.OptionTradeWindow
{
    public partial class ConfirmStrategyOrder : WindowBase
    {
        #region
        /// <summary>
        /// Choices offered for each row's match condition; the constructor fills it with the GFD
        /// and FOK constants from the O_MatchCondition group.
        /// </summary>
        public static readonly DependencyProperty F_MatchConditionListProperty =
            DependencyProperty.Register("F_MatchConditionList", typeof(List<GlobalConst>), typeof(ConfirmStrategyOrder),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public List<GlobalConst> F_MatchConditionList
        {
            get { return (List<GlobalConst>)GetValue(F_MatchConditionListProperty); }
            set { SetValue(F_MatchConditionListProperty, value); }
        }
        public event PropertyChangedHandler F_MatchConditionListChanged;
        #endregion
        #region TabControl
        /// <summary>
        /// One DetailInfo per Input entry, tagged with that entry's arbitrage number and holding
        /// the rows built from its legs; OK reads the user's edits back from here.
        /// </summary>
        public static readonly DependencyProperty DetailListProperty =
            DependencyProperty.Register("DetailList", typeof(ObservableCollection<DetailInfo>), typeof(ConfirmStrategyOrder),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public ObservableCollection<DetailInfo> DetailList
        {
            get { return (ObservableCollection<DetailInfo>)GetValue(DetailListProperty); }
            set { SetValue(DetailListProperty, value); }
        }
        /// <summary>
        /// Currently selected group; like the other properties it binds two-way by default, so a
        /// bound selector writes back to it.
        /// </summary>
        public static readonly DependencyProperty TabSelectedItemProperty =
         DependencyProperty.Register("TabSelectedItem", typeof(DetailInfo), typeof(ConfirmStrategyOrder),
         new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public DetailInfo TabSelectedItem
        {
            get { return (DetailInfo)GetValue(TabSelectedItemProperty); }
            set { SetValue(TabSelectedItemProperty, value); }
        }

        public event PropertyChangedHandler TabSelectedItemChanged;
        /// <summary>
        /// Integer setting with a default of 1, two-way by default.
        /// </summary>
        public static readonly DependencyProperty ModeProperty =
           DependencyProperty.Register("Mode", typeof(int), typeof(ConfirmStrategyOrder), new FrameworkPropertyMetadata(1,
                   FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public int Mode
        {
            get { return (int)GetValue(ModeProperty); }
            set { SetValue(ModeProperty, value); }
        }
        #endregion
        #region 
        /// <summary>
        /// Set by the caller before the window first activates: Item1 is the order whose OrderList
        /// holds the legs, and Item2 is the arbitrage number used to pair the entry with its
        /// DetailInfo. Pressing OK changes the legs in place.
        /// </summary>
        public List<Tuple<OrderInput, int, string, int>> Input { get; set; }
        /// <summary>
        /// Becomes true only when OK runs with a host window; Cancel leaves it false.
        /// </summary>
        public bool IsSuccess { get; private set; }
        #region Constructor
        /// <summary>
        /// 构造函数
        /// </summary>
        public ConfirmStrategyOrder()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("OptionStrategy/ConfirmStrategyOrder.xaml", UriKind.Relative));
            DetailList = new ObservableCollection<DetailInfo>();
            IsSuccess = false;
            F_MatchConditionList = new List<GlobalConst>();
            F_MatchConditionList.Add(GlobalConst.GetGlobalConst("O_MatchCondition", "GFD"));
            F_MatchConditionList.Add(GlobalConst.GetGlobalConst("O_MatchCondition", "FOK"));
            // Each read of a Default command property builds a new ControlCommand, so the commands
            // are read once here and stored.
            OKButtonCommand = DefaultOKButtonCommand;
            CancelButtonCommand = DefaultCancelButtonCommand;
        }
        #endregion
        protected override void OnFirstActived()
        {
            // With no Input, no rows are built and the window keeps its size.
            if (Input != null && Input.Count > 0)
            {
                ObservableCollection<StockOrderInfo> list;
                StockOrderInfo temp;
                foreach (var item in Input)
                {
                    list = new ObservableCollection<StockOrderInfo>();
                    foreach (var t in item.Item1.OrderList)
                    {
                        // Null legs get no row here and are skipped again on OK, so they are left
                        // as they were.
                        if (t == null) continue;

                        temp = new StockOrderInfo();
                        // Every row starts on the AT strategy and the GFD condition whatever the
                        // leg had, and its price is computed from that strategy with the leg's
                        // side and quantity.
                        temp.PriceStrategy = "AT";
                        temp.AcctID = TradeCenter.TraCenter.GetAcctID(t.InternalAcctId);
                        temp.BSType = t.BSType;
                        temp.OrdQty = t.OrderQty;
                        temp.OCFlag = t.OCFlag;
                        // The quotation lookup key is the exchange ID and stock ID joined with no
                        // separator.
                        temp.Symbol = BusinessCenter.QuotationCenter.GetSymbol(t.ExchID + t.StkID);
                        temp.OrderPrice = OrderPrice.GetStrategyPrice(temp.Symbol, temp.PriceStrategy, t.BSType, t.OrderQty).Item1;
                        temp.OptionUsedAssureFlag = t.OptionUsedAssureFlag;
                        temp.F_MatchCondition = "GFD";
                        list.Add(temp);
                    }
                    // Item2 becomes ArbitrageNo, the only link OK uses to find these rows again.
                    DetailList.Add(new DetailInfo() { ArbitrageNo = item.Item2, OrderList = list });
                }
                double height = 0;
                // Height follows the largest group: 230 plus 20 per row for one to six rows, so 3
                // rows give 290. Zero rows, or seven or more, fall back to 350, which is also what
                // six rows give.
                int maxHeight = this.DetailList.Max(p => p.OrderList.Count);
                if (maxHeight > 0 && maxHeight < 7)
                {
                    height = 230 + 20 * maxHeight;
                }
                else
                {
                    height = 350;
                }
                // Sizes the hosting window when there is one, otherwise this control itself.
                if (this.Window != null)
                {
                    this.Window.Height = height;
                }
                else
                {
                    this.Height = height;
                }

            }
            // Base activation runs only after the rows and size are set.
            base.OnFirstActived();
        }

        /// <summary>
        /// Copies the theme resources registered under the ConfirmStockOrder type's full name plus
        /// "_" and ResourceKey into both Resources and DynamicResource. Merged dictionaries are
        /// added by reference to both.
        /// </summary>
        protected override void OnResourceLoaded()
        {
            if (this.Resources != null)
            {
                string key = typeof(ConfirmStockOrder).FullName + "_" + this.ResourceKey;
                var rd = ThemeManager.FindResourceDictionaryByKey(key);
                if (rd != null)
                {
                    foreach (var item in rd.Keys)
                    {
                        this.Resources.Add(item, rd[item]);
                        this.DynamicResource.Add(item, rd[item]);
                    }
                    foreach (ResourceDictionary d in rd.MergedDictionaries)
                    {
                        this.Resources.MergedDictionaries.Add(d);
                        this.DynamicResource.MergedDictionaries.Add(d);
                    }
                }
            }
        }
        #endregion
        #region
        public static readonly DependencyProperty OKButtonCommandProperty =
            DependencyProperty.Register("OKButtonCommand", typeof(IControlCommand), typeof(ConfirmStrategyOrder),
            new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));
        public IControlCommand OKButtonCommand
        {
            get { return (IControlCommand)GetValue(OKButtonCommandProperty); }
            set { SetValue(OKButtonCommandProperty, value); }
        }
        /// <summary>
        /// Does nothing without a host window. Otherwise it marks success and, for each Input
        /// entry, finds the first group with the same arbitrage number. It then writes the row's
        /// match condition, OptionUsedAssureFlag and a MktOrderFlag derived from the row's price
        /// strategy onto each leg. An entry with no group keeps its legs unchanged.
        /// </summary>
        public IControlCommand DefaultOKButtonCommand
        {
            get
            {
                string name = "DefaultOKButtonCommand";
                return new ControlCommand(cc =>
                {
                    if (Window != null)
                    {
                        IsSuccess = true;
                        DetailInfo info;
                        foreach (var t in Input)
                        {
                            info = this.DetailList.FirstOrDefault(p => p.ArbitrageNo == t.Item2);
                            if (info != null)
                            {
                                foreach (var item in t.Item1.OrderList)
                                {
                                    if (item == null) continue;
                                    // Legs are matched by stock code alone, so two legs on the
                                    // same code both take the first one's settings. A leg that
                                    // matches no row keeps its own settings.
                                    var stockinfo = info.OrderList.FirstOrDefault(p => p.Symbol.Code == item.StkID);
                                    if (stockinfo == null) continue;
                                    item.F_MatchCondition = stockinfo.F_MatchCondition;
                                    item.OptionUsedAssureFlag = stockinfo.OptionUsedAssureFlag;
                                    // The strategy code left on the row becomes the leg's
                                    // market-order flag through PriceStrategyInfo.GetStrategy.
                                    item.MktOrderFlag = PriceStrategyInfo.GetStrategy(stockinfo.PriceStrategy);
                                }
                            }
                        }
                        // The window closes only after the legs are updated, so the caller sees
                        // the final values.
                        Window.Close();
                    }
                }, null, false, name);
            }
        }

        public static readonly DependencyProperty CancelButtonCommandProperty =
            DependencyProperty.Register("CancelButtonCommand", typeof(IControlCommand), typeof(ConfirmStrategyOrder),
            new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));
        public IControlCommand CancelButtonCommand
        {
            get { return (IControlCommand)GetValue(CancelButtonCommandProperty); }
            set { SetValue(CancelButtonCommandProperty, value); }
        }

        /// <summary>
        /// Closes without touching Input or IsSuccess, so the legs keep their incoming settings.
        /// </summary>
        public IControlCommand DefaultCancelButtonCommand
        {
            get
            {
                string name = "DefaultCancelButtonCommand";
                return new ControlCommand(cc =>
                {
                    if (Window != null)
                    {
                        Window.Close();
                    }
                }, null, false, name);
            }
        }
        #endregion

        #region
        /// <summary>
        /// The sender must be a Label. Its DataContext is passed as the third command argument,
        /// which AllPriceStrategyCommand expects to be a DetailInfo.
        /// </summary>
        private void AllPriceStrategy_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            AllPriceStrategyCommand.Execute(new object[] { sender, e, ((Label)sender).DataContext });
        }

        /// <summary>
        /// Same as above for a single row, whose DataContext must be a StockOrderInfo.
        /// </summary>
        private void PriceStrategy_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            PriceStrategyCommand.Execute(new object[] { sender, e, ((Label)sender).DataContext });
        }

        /// <summary>
        /// Opens the strategy dialog for a whole group, anchored to the clicked label, owned by the
        /// host window and starting on AT. Nothing changes until the dialog unloads, when
        /// bos_Unloaded applies its result.
        /// </summary>
        public ICommand AllPriceStrategyCommand
        {
            get
            {
                return new DelegateCommand<Label, MouseButtonEventArgs, DetailInfo>(
                    (s, e, o) =>
                    {
                        var window = new Cubic.BusinessDialog.BasketPriceStrategy();
                        window.OpenButton = s;
                        window.OwnerWindow = this.Window;
                        window.PriceStrategyCode = "AT";
                        window.Stock = o;
                        window.Unloaded += bos_Unloaded;
                        window.Show(null, false);
                    }
                    );
            }
        }
        /// <summary>
        /// Acts only when the dialog was confirmed and still holds the group. Every row in the
        /// group gets the chosen strategy, or AT if the dialog returned none, and a price
        /// recomputed from that strategy and the row's side.
        /// </summary>
        void bos_Unloaded(object sender, RoutedEventArgs e)
        {
            Cubic.BusinessDialog.BasketPriceStrategy window = sender as Cubic.BusinessDialog.BasketPriceStrategy;
            if (window != null && window.IsSure && window.Stock != null)
            {
                DetailInfo detail = window.Stock as DetailInfo;
                if (detail != null)
                {
                    foreach (StockOrderInfo stock in detail.OrderList)
                    {
                        stock.PriceStrategy = window.Result ?? "AT";
                        stock.OrderPrice = OrderPrice.GetStrategyPrice(stock.Symbol, stock.PriceStrategy, stock.BSType).Item1;
                    }
                }
            }
        }


        /// <summary>
        /// Opens the same dialog for one row; bps_Unloaded applies the result when the dialog
        /// unloads.
        /// </summary>
        public ICommand PriceStrategyCommand
        {
            get
            {
                return new DelegateCommand<Label, MouseButtonEventArgs, StockOrderInfo>(
                    (s, e, o) =>
                    {
                        var window = new Cubic.BusinessDialog.BasketPriceStrategy();
                        window.OpenButton = s;
                        window.OwnerWindow = this.Window;
                        window.PriceStrategyCode = "AT";
                        window.Stock = o;
                        window.Unloaded += bps_Unloaded;
                        window.Show(null, false);
                    }
                    );
            }
        }
        /// <summary>
        /// A confirmed result replaces only this row's strategy, taken as returned with no AT
        /// fallback, and reprices the row from it and the row's side.
        /// </summary>
        void bps_Unloaded(object sender, RoutedEventArgs e)
        {
            Cubic.BusinessDialog.BasketPriceStrategy window = sender as Cubic.BusinessDialog.BasketPriceStrategy;
            if (window != null && window.IsSure)
            {
                StockOrderInfo stock = window.Stock as StockOrderInfo;
                if (stock != null)
                {
                    stock.PriceStrategy = window.Result;
                    stock.OrderPrice = OrderPrice.GetStrategyPrice(stock.Symbol, stock.PriceStrategy, stock.BSType).Item1;
                }
            }
        }

        #endregion
    }
}
