/*
 * A confirmation window that turns a caller-supplied list of arbitrage baskets (Input) into rows
 * of orders for review before they are placed. CreateOrderinfo rebuilds DetailList from Input: one
 * DetailInfo per basket, holding its StockOrderInfo orders plus buy, sell and close counts and
 * amounts. OnFirstActived forces sell mode, builds the rows and sizes the window from the largest
 * basket. Toggling IsOnlyAdjust or IsOnlySell writes the static GlobalInfo.IsAdjustOnly flag,
 * rebuilds the rows, then rewrites stock sell orders to 'T' or back to 'S'; the bs-flag converter
 * reads the same flag. The OK command sets IsSuccess and closes the window, while cancel only
 * closes it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Cubic.Wizard;
using System.Collections.ObjectModel;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.Business;
using System.Linq;
using FSArbMessages;


namespace FSArbitragingWindow
{
    /// <summary>
    /// Input must be assigned before the window is first activated, because OnFirstActived builds
    /// the rows from it once. Callers read IsSuccess after the window closes.
    /// </summary>
    public class ConfirmMultiOrder : WindowBase
    {
        /// <summary>
        /// These fields back the custom event accessors below, which add and remove handlers
        /// without locks. OrderTypeChanged, IsOnlySellChanged and IsOnlyAdjustChanged get handlers
        /// in the constructor; the others get none here.
        /// </summary>
        private PropertyChangedHandler orderTypeChangedHandler;
        private PropertyChangedHandler isOnlySellChangedHandler;
        private PropertyChangedHandler isOnlyAdjustChangedHandler;
        private PropertyChangedHandler showSellModeChangedHandler;
        private PropertyChangedHandler orderInfoVisibleChangedHandler;
        private PropertyChangedHandler selectedIndexChangedHandler;

        /// <summary>
        /// 下单数据集合,外部传入
        /// </summary>
        public List<ConfirmStockInfo> Input
        {
            // Only this class reads Input. Each call to CreateOrderinfo converts it again from
            // scratch.
            private get;
            set;
        }

        /// <summary>
        ///获取当前窗口输入是否成功 
        /// </summary>
        public bool IsSuccess
        {
            get;
            // Only the default OK command sets this to true. Cancel, or closing the window any
            // other way, leaves it false.
            private set;
        }

        #region DependencyProperty
        /// <summary>
        /// 下单明细的数量
        /// </summary>
        public static readonly DependencyProperty CountProperty = DependencyProperty.Register("Count", typeof(int), typeof(ConfirmMultiOrder),
              new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Holds the number of DetailList rows, refreshed at the end of every CreateOrderinfo call.
        /// </summary>
        public int Count
        {
            get { return (int)GetValue(CountProperty); }
            set { SetValue(CountProperty, value); }
        }

        public static readonly DependencyProperty HeaderContentProperty = DependencyProperty.Register("HeaderContent", typeof(string), typeof(ConfirmMultiOrder),
             new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Stays at its empty default for order type O, because the OrderTypeChanged handler only
        /// sets titles for C and T.
        /// </summary>
        public string HeaderContent
        {
            get { return (string)GetValue(HeaderContentProperty); }
            set { SetValue(HeaderContentProperty, value); }
        }

        /// <summary>
        /// O is the default type. C limits the detail rows and T switches the order quantity to
        /// AdjustQty in CreateOrderinfo.
        /// </summary>
        public static readonly DependencyProperty OrderTypeProperty = DependencyProperty.Register("OrderType", typeof(OrderTypeInfo), typeof(ConfirmMultiOrder),
            new FrameworkPropertyMetadata(OrderTypeInfo.O, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 下单单据类型;[O新单;C平仓;T调仓]
        /// </summary>
        public OrderTypeInfo OrderType
        {
            get { return (OrderTypeInfo)GetValue(OrderTypeProperty); }
            set { SetValue(OrderTypeProperty, value); }
        }

        /// <summary>
        /// The add accessor reads the current delegate, combines it with the new handler, and
        /// installs the result only if the field still holds what was read. If another thread
        /// changed the field in between, the loop rereads and tries again.
        /// </summary>
        public event PropertyChangedHandler OrderTypeChanged
        {
            add
            {
                PropertyChangedHandler current;
                PropertyChangedHandler previous;
                do
                {
                    current = this.orderTypeChangedHandler;

                    PropertyChangedHandler combined = (PropertyChangedHandler)Delegate.Combine(current, value);//添加一方法到代表内；

                    // CompareExchange returns what the field held before the call. That equals
                    // current only when the swap took place, which is what ends the loop.
                    previous = System.Threading.Interlocked.CompareExchange(ref this.orderTypeChangedHandler, combined, current);
                }
                while (previous != (object)current);
            }
            remove
            {
                PropertyChangedHandler current=this.orderTypeChangedHandler;

                    PropertyChangedHandler previous;
                    do
                    {
                        current = this.orderTypeChangedHandler;

                        // Delegate.Remove returns null once the last handler is removed. It
                        // returns the list unchanged when the handler was never added.
                        PropertyChangedHandler remaining = (PropertyChangedHandler)Delegate.Remove(current, value);//从代表内移除一方法；

                        previous = System.Threading.Interlocked.CompareExchange(
                        ref this.orderTypeChangedHandler, remaining, current);
                    }
                    while (previous != (object)current);

             
            }
        }


        /// <summary>
        /// Starts as null. The constructor replaces it with an empty collection so CreateOrderinfo
        /// can Clear and Add without checks.
        /// </summary>
        public static readonly DependencyProperty DetailListProperty = DependencyProperty.Register("DetailList", typeof(ObservableCollection<DetailInfo>), typeof(ConfirmMultiOrder),
             new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 下单集合
        /// </summary>
        public ObservableCollection<DetailInfo> DetailList
        {
            get { return (ObservableCollection<DetailInfo>)GetValue(DetailListProperty); }
            set { SetValue(DetailListProperty, value); }
        }

       

        /// <summary>
        /// 仅卖出时标识
        /// </summary>
        public static readonly DependencyProperty IsOnlySellProperty = DependencyProperty.Register("IsOnlySell", typeof(bool), typeof(ConfirmMultiOrder),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Defaults to true, and OnFirstActived sets it to true again before building the rows.
        /// </summary>
        public bool IsOnlySell
        {
            get { return (bool)GetValue(IsOnlySellProperty); }
            set { SetValue(IsOnlySellProperty, value); }
        }

        public event PropertyChangedHandler IsOnlySellChanged
        {
            add
            {
                PropertyChangedHandler current;
                PropertyChangedHandler previous;
                do
                {
                    current = this.isOnlySellChangedHandler;

                    PropertyChangedHandler combined = (PropertyChangedHandler)Delegate.Combine(current, value);//添加一方法到代表内；

                    previous = System.Threading.Interlocked.CompareExchange(ref this.isOnlySellChangedHandler, combined, current);
                }
                while (previous != (object)current);
            }
            remove
            {
                PropertyChangedHandler current = this.isOnlySellChangedHandler;

                PropertyChangedHandler previous;
                do
                {
                    current = this.isOnlySellChangedHandler;

                    PropertyChangedHandler remaining = (PropertyChangedHandler)Delegate.Remove(current, value);//从代表内移除一方法；

                    previous = System.Threading.Interlocked.CompareExchange(
                    ref this.isOnlySellChangedHandler, remaining, current);
                }
                while (previous != (object)current);


            }
        }

        /// <summary>
        /// 仅调出时标识
        /// </summary>
        public static readonly DependencyProperty IsOnlyAdjustProperty = DependencyProperty.Register("IsOnlyAdjust", typeof(bool), typeof(ConfirmMultiOrder),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// When true, the toggle handler turns stock sell orders into 'T' orders priced at holding
        /// cost, and OnFirstActived adds 30 to the window height.
        /// </summary>
        public bool IsOnlyAdjust
        {
            get { return (bool)GetValue(IsOnlyAdjustProperty); }
            set { SetValue(IsOnlyAdjustProperty, value); }
        }

        public event PropertyChangedHandler IsOnlyAdjustChanged
        {
            add
            {
                PropertyChangedHandler current;
                PropertyChangedHandler previous;
                do
                {
                    current = this.isOnlyAdjustChangedHandler;

                    PropertyChangedHandler combined = (PropertyChangedHandler)Delegate.Combine(current, value);//添加一方法到代表内；

                    previous = System.Threading.Interlocked.CompareExchange(ref this.isOnlyAdjustChangedHandler, combined, current);
                }
                while (previous != (object)current);
            }
            remove
            {
                PropertyChangedHandler current = this.isOnlyAdjustChangedHandler;

                PropertyChangedHandler previous;
                do
                {
                    current = this.isOnlyAdjustChangedHandler;

                    PropertyChangedHandler remaining = (PropertyChangedHandler)Delegate.Remove(current, value);//从代表内移除一方法；

                    previous = System.Threading.Interlocked.CompareExchange(
                    ref this.isOnlyAdjustChangedHandler, remaining, current);
                }
                while (previous != (object)current);


            }
        }

        /// <summary>
        /// tips显示买卖
        /// </summary>
        public static readonly DependencyProperty ShowSellModeProperty = DependencyProperty.Register("ShowSellMode", typeof(bool), typeof(ConfirmMultiOrder),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// CreateOrderinfo sets this to true when a T-type basket has any 'S' detail. Nothing in
        /// this class sets it back to false.
        /// </summary>
        public bool ShowSellMode
        {
            get { return (bool)GetValue(ShowSellModeProperty); }
            set { SetValue(ShowSellModeProperty, value); }
        }

        public event PropertyChangedHandler ShowSellModeChanged
        {
            add
            {
                PropertyChangedHandler current;
                PropertyChangedHandler previous;
                do
                {
                    current = this.showSellModeChangedHandler;

                    PropertyChangedHandler combined = (PropertyChangedHandler)Delegate.Combine(current, value);//添加一方法到代表内；

                    previous = System.Threading.Interlocked.CompareExchange(ref this.showSellModeChangedHandler, combined, current);
                }
                while (previous != (object)current);
            }
            remove
            {
                PropertyChangedHandler current = this.showSellModeChangedHandler;

                PropertyChangedHandler previous;
                do
                {
                    current = this.showSellModeChangedHandler;

                    PropertyChangedHandler remaining = (PropertyChangedHandler)Delegate.Remove(current, value);//从代表内移除一方法；

                    previous = System.Threading.Interlocked.CompareExchange(
                    ref this.showSellModeChangedHandler, remaining, current);
                }
                while (previous != (object)current);


            }
        }

        /// <summary>
        /// 订单信息是否显示
        /// </summary>
        public static readonly DependencyProperty OrderInfoVisibleProperty = DependencyProperty.Register("OrderInfoVisible", typeof(Visibility), typeof(ConfirmMultiOrder),
         new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Collapsed only when the order type is T and no rows were built. Every other outcome
        /// makes it visible.
        /// </summary>
        public Visibility OrderInfoVisible
        {
            get { return (Visibility)GetValue(OrderInfoVisibleProperty); }
            set { SetValue(OrderInfoVisibleProperty, value); }
        }

        public event PropertyChangedHandler OrderInfoVisibleChanged
        {
            add
            {
                PropertyChangedHandler current;
                PropertyChangedHandler previous;
                do
                {
                    current = this.orderInfoVisibleChangedHandler;

                    PropertyChangedHandler combined = (PropertyChangedHandler)Delegate.Combine(current, value);//添加一方法到代表内；

                    previous = System.Threading.Interlocked.CompareExchange(ref this.orderInfoVisibleChangedHandler, combined, current);
                }
                while (previous != (object)current);
            }
            remove
            {
                PropertyChangedHandler current = this.orderInfoVisibleChangedHandler;

                PropertyChangedHandler previous;
                do
                {
                    current = this.orderInfoVisibleChangedHandler;

                    PropertyChangedHandler remaining = (PropertyChangedHandler)Delegate.Remove(current, value);//从代表内移除一方法；

                    previous = System.Threading.Interlocked.CompareExchange(
                    ref this.orderInfoVisibleChangedHandler, remaining, current);
                }
                while (previous != (object)current);


            }
        }

        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register("SelectedIndex", typeof(int), typeof(ConfirmMultiOrder),
              new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 绑定数据的选中项
        /// </summary>
        public int SelectedIndex
        {
            // CreateOrderinfo resets this to 0 after each rebuild, so the first basket is
            // selected.
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        public event PropertyChangedHandler SelectedIndexChanged
        {
            add
            {
                PropertyChangedHandler current;
                PropertyChangedHandler previous;
                do
                {
                    current = this.selectedIndexChangedHandler;

                    PropertyChangedHandler combined = (PropertyChangedHandler)Delegate.Combine(current, value);//添加一方法到代表内；

                    previous = System.Threading.Interlocked.CompareExchange(ref this.selectedIndexChangedHandler, combined, current);
                }
                while (previous != (object)current);
            }
            remove
            {
                PropertyChangedHandler current = this.selectedIndexChangedHandler;

                PropertyChangedHandler previous;
                do
                {
                    current = this.selectedIndexChangedHandler;

                    PropertyChangedHandler remaining = (PropertyChangedHandler)Delegate.Remove(current, value);//从代表内移除一方法；

                    previous = System.Threading.Interlocked.CompareExchange(
                    ref this.selectedIndexChangedHandler, remaining, current);
                }
                while (previous != (object)current);


            }
        }
        #endregion

        public ConfirmMultiOrder()
        {
            // Loads the XAML markup into this instance before the events are wired and DetailList
            // is created.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("OrderWindows\\ConfirmMultiOrder.xaml", UriKind.Relative));
            OrderTypeChanged += ConfirmMultiOrder_OrderTypeChanged;
            IsOnlyAdjustChanged += ConfirmMultiOrder_IsOnlyAdjustChanged;
            // The IsOnlySell toggle goes to the same handler as IsOnlyAdjust, so flipping either
            // switch rebuilds the rows and reapplies the sell/adjust rewrite.
            IsOnlySellChanged += ConfirmMultiOrder_IsOnlyAdjustChanged;
            DetailList = new ObservableCollection<DetailInfo>();
            IsSuccess = false;

            // GlobalInfo.IsAdjustOnly is static state shared with FSArbTranferBSFlagConverter.
            // Each new window resets it to 'N' so a previous window's adjust mode does not carry
            // over.
            GlobalInfo.IsAdjustOnly = 'N';
            // The default commands are installed here. Each getter call builds a new
            // ControlCommand.
            OKButtonCommand = DefaultOKButtonCommand;
            CancelButtonCommand = DefaultCancelButtonCommand;
        }

        /// <summary>
        /// 仅调出开关变化
        /// </summary>
        private void ConfirmMultiOrder_IsOnlyAdjustChanged()
        {
            // The global flag is updated before the rebuild and before any rewrite, so converters
            // see the new mode. When both switches are false the flag keeps its previous value.
            if (this.IsOnlyAdjust)
            {
                GlobalInfo.IsAdjustOnly = 'Y';
            }
            else if (this.IsOnlySell)
            {
                GlobalInfo.IsAdjustOnly = 'N';
            }

            // The rebuild throws away earlier rewrites. Every order starts again from its Input
            // BSType and OrderPrice before the branches below adjust it.
            CreateOrderinfo();

            if (this.IsOnlyAdjust)
            {
                // In adjust-only mode, every 'S' order in every basket becomes 'T'. Buy and
                // futures orders are left as they are.
                foreach (var detail in this.DetailList)
                {
                    //如果仅调出开关开启，并且是调仓，其卖方向改为“仅调出”
                    if (detail.OrderList != null && detail.OrderList.Count(x => x.BSType == 'S')>0)
                    {
                        foreach (StockOrderInfo order in detail.OrderList.Where(x => x.BSType == 'S'))
                        {
                            order.BSType = 'T';
                            // The matching holding needs the same arbitrage number, the same
                            // symbol ServerCode and the same stock internal account as the order.
                            // When none matches, the order keeps the price from Input.
                            var adjust = DataManager.ArbStockHolding.FirstOrDefault(x => x.ArbitrageNo == detail.ArbitragingNo
                                && x.Symbol.ServerCode == order.Symbol.ServerCode && x.StockInternalAcctId == order.AcctID.Account.InternalAcctId);
                            order.OrderPrice = adjust != null ? new ExDouble(adjust.CostPrice) : order.OrderPrice;
                        }
                    }
                }
            }
            else if (this.IsOnlySell)
            {
                // In sell-only mode, any 'T' order is set back to 'S'.
                foreach (var detail in this.DetailList)
                {
                    if (detail.OrderList != null && detail.OrderList.Count(x => x.BSType == 'T') > 0)
                    {
                        foreach (StockOrderInfo order in detail.OrderList.Where(x => x.BSType == 'T'))
                        { order.BSType = 'S'; }
                    }
                }
            }
        }

        /// <summary>
        /// 监听单据类型修改
        /// 根据此属性最终生成窗口标题
        /// </summary>
        void ConfirmMultiOrder_OrderTypeChanged()
        {
            // Only C and T produce a title; O leaves HeaderContent as it was.
            if (this.OrderType == OrderTypeInfo.C) this.HeaderContent = "平仓";
            else if (this.OrderType == OrderTypeInfo.T) this.HeaderContent = "现货一键调仓";
        }

        protected override void OnFirstActived()
        {
            // Sell mode is forced on before the first build, so the window always opens with
            // IsOnlySell true.
            IsOnlySell = true;

            // With null or empty Input, both building and resizing are skipped, leaving DetailList
            // empty and the height as laid out.
            if (this.Input != null && this.Input.Count > 0)
            {
                CreateOrderinfo();

                double height = 0; //存储最大订单界面高度
                //求出明细订单最多的条数,来调整高度
                int odcount = this.DetailList.Count() == 0 ? 0 :
                this.DetailList.Max(p => p.OrderList.Count);
                // odcount is the largest OrderList count. For example, 3 orders gives 240 + 20·3 =
                // 300, or 330 in adjust mode. A count of 0, or 7 and above, uses the fixed 350 or
                // 370.
                if (odcount > 0 && odcount < 7)
                {
                    height = this.IsOnlyAdjust == false ? 240 + 20 * odcount :
                    270 + 20 * odcount;
                }
                else
                {
                    height = this.IsOnlyAdjust == false ? 350 : 370;

                }
                //固定高度
                if (this.Window != null) this.Window.Height = height;
                else this.Height = height;

            }

            // The base class runs only after the rows exist and the height is set.
            base.OnFirstActived();
        }

        /// <summary>
        /// 外层是把内层所有数据进行订单展示
        /// </summary>
        private void CreateOrderinfo()
        {
            // With null or empty Input, the old rows stay in place, but visibility, selection and
            // Count are still refreshed below.
            if (Input != null && Input.Count > 0)
            {
                // The rows are cleared and rebuilt each time, so repeated toggles do not duplicate
                // baskets.
                this.DetailList.Clear();

                foreach (ConfirmStockInfo info in Input)
                {
                    // For T orders, any 'S' detail turns on the buy/sell tip display. It is never
                    // turned off here.
                    if (OrderType == OrderTypeInfo.T)//如果是调仓，判断是否存在出方向
                    {
                        if (info.DetailInfos.Any(x => x.BSType == 'S'))
                        {
                            ShowSellMode = true;
                        }
                    }

                    //reset
                    ObservableCollection<StockOrderInfo> orderlist =
                        new ObservableCollection<StockOrderInfo>();

                    // For close (C) orders, only buy details and sell details with SellQty above 0
                    // are kept. Other order types keep every detail. A basket with nothing kept
                    // adds no row.
                    IEnumerable<ConfirmStockDetailInfo> des = this.OrderType == OrderTypeInfo.C ?
                       info.DetailInfos.Where(x => x.BSType == 'B' || (x.BSType == 'S' && x.SellQty > 0)) : info.DetailInfos;

                    if (des.Count() > 0)
                    {
                        //convert
                        foreach (ConfirmStockDetailInfo d in des)
                        {
                            // Null details are skipped. A basket whose details are all null still
                            // adds a row, with an empty OrderList and zero totals.
                            if (d != null)
                            {
                                StockOrderInfo order = new StockOrderInfo();
                                // Every order is marked with a space as its MktOrderFlag.
                                order.MktOrderFlag = ' ';
                                order.OrderPrice = d.OrderPrice;
                                order.BSType = d.BSType;
                                // T orders take AdjustQty. Every other type, including buy rows,
                                // takes SellQty.
                                order.OrdQty = this.OrderType == OrderTypeInfo.T ? d.AdjustQty : d.SellQty;
                                order.OCFlag = d.OCFlag;
                                // The symbol key is the exchange id followed directly by the stock
                                // id.
                                order.Symbol = Cubic.Business.BusinessCenter.QuotationCenter.GetSymbol(string.Concat(d.ExchID, d.StkID));
                                // Futures are placed on the basket's future account. All other
                                // symbol types use its stock account.
                                if (order.Symbol.SymbolType == Cubic.Quotation.SymbolType.Future)
                                {
                                    order.AcctID = Cubic.Trade.TradeCenter.TraCenter.GetAcctID(info.FutureInternalAcctId);
                                }
                                else
                                {
                                    order.AcctID = Cubic.Trade.TradeCenter.TraCenter.GetAcctID(info.StockInternalAcctId);
                                }
                                orderlist.Add(order);
                            }
                        }

                        //此处计算各个明细单的金额，供外层列表使用
                        int BuyCount = 0;
                        // These totals feed the basket row. Stock 'B' orders count as buys, stock
                        // 'S' or 'T' orders as sells, and futures with OCFlag 'C' as closes. Any
                        // order matching none of these, such as a futures open, is not counted.
                        int SellCount = 0;
                        int CloseCount = 0;
                        double BuyAmt = 0d;
                        double SellAmt = 0d;
                        double CloseAmt = 0d;
                        foreach (var item in orderlist)
                        {
                            if (item.BSType == 'B' && item.Symbol.SymbolType == Cubic.Quotation.SymbolType.Stock)
                            {
                                // Price times quantity is summed in ExDouble and then stored as
                                // double. For example, 10.5 × 100 adds 1050 to BuyAmt.
                                BuyAmt = (double)((ExDouble)BuyAmt + item.OrderPrice * item.OrdQty);
                                BuyCount += 1;
                            }
                            else if ((item.BSType == 'S' || item.BSType == 'T') && item.Symbol.SymbolType == Cubic.Quotation.SymbolType.Stock)
                            {
                                SellAmt = (double)((ExDouble)SellAmt + item.OrderPrice * item.OrdQty);
                                SellCount += 1;
                            }
                            else if (item.OCFlag == 'C' && item.Symbol.SymbolType == Cubic.Quotation.SymbolType.Future)
                            {
                                // Futures close value also multiplies by ContractTimes. For
                                // example, price 4000, quantity 2 and 300 per contract give
                                // 2,400,000.
                                CloseAmt = (double)((ExDouble)CloseAmt + item.OrderPrice * item.OrdQty * item.Symbol.ContractTimes);
                                CloseCount += 1;
                            }
                        }


                        //转化为订单集合
                        this.DetailList.Add(
                            new DetailInfo()
                            {
                                ArbitragingNo = info.ArbitrageNo,
                                BasketName = info.BasketName,
                                FutureStkId = info.FutureStkID,
                                SellAmt = SellAmt,
                                SellCount = SellCount,
                                BuyCount = BuyCount,
                                BuyAmt = BuyAmt,
                                CloseAmt = CloseAmt,
                                CloseCount = CloseCount,
                                OrderList = new ObservableCollection<StockOrderInfo>(orderlist)
                            });
                    }
                }
            }

            // The order info area is hidden only for a T order with no rows; C and O always show
            // it.
            OrderInfoVisible = this.DetailList.Count == 0 && OrderType == OrderTypeInfo.T ? Visibility.Collapsed : Visibility.Visible;

            this.SelectedIndex = 0;

            // Count is updated last, after the rows and selection are in place.
            this.Count = this.DetailList.Count;
        }

        /// <summary>
        /// Copies every entry and merged dictionary from the theme dictionary into both Resources
        /// and DynamicResource. Nothing happens when Resources is null or the theme has no
        /// dictionary for the key.
        /// </summary>
        protected override void OnResourceLoaded()
        {
            if (this.Resources != null)
            {
                // The theme key is the full name of ConfirmStockOrder, an underscore, then
                // ResourceKey.
                string resourcekey = typeof(ConfirmStockOrder).FullName + "_" + ResourceKey;
                ResourceDictionary resource = ThemeManager.FindResourceDictionaryByKey(resourcekey);
                if (resource != null)
                {
                    foreach (object k in resource.Keys)
                    {
                        this.Resources.Add(k, resource[k]);
                        this.DynamicResource.Add(k, resource[k]);
                    }
                    foreach (ResourceDictionary r in resource.MergedDictionaries)
                    {
                        this.Resources.MergedDictionaries.Add(r);
                        this.DynamicResource.MergedDictionaries.Add(r);
                    }
                }
            }
        }


        #region 默认按钮命令
        /// <summary>
        /// 点击OK命令
        /// </summary>
        public static readonly DependencyProperty OKButtonCommandProperty = DependencyProperty.Register("OKButtonCommand", typeof(IControlCommand), typeof(ConfirmMultiOrder),
             new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));
        /// <summary>
        /// Bound to the OK button. The constructor sets it to DefaultOKButtonCommand, and callers
        /// may replace it.
        /// </summary>
        public IControlCommand OKButtonCommand
        {
            get { return (IControlCommand)GetValue(OKButtonCommandProperty); }
            set { SetValue(OKButtonCommandProperty, value); }
        }


        /// <summary>
        /// 默认处理OK逻辑
        /// </summary>
        public IControlCommand DefaultOKButtonCommand
        {
            // When there is no host Window, the command does nothing and IsSuccess stays false.
            get
            {
                string commandkey = "DefaultOKButtonCommand";
                return new ControlCommand(
                    (cc) =>
                    {
                        if (this.Window != null)
                        {
                            // IsSuccess is set before Close, so code that runs when the window
                            // closes already sees the confirmation.
                            this.IsSuccess = true;
                            this.Window.Close();
                        }
                    },
                    null, false, commandkey);
            }
        }
        /// <summary>
        /// 取消命令
        /// </summary>
        public static readonly DependencyProperty CancelButtonCommandProperty = DependencyProperty.Register("CancelButtonCommand", typeof(IControlCommand), typeof(ConfirmMultiOrder),
           new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));
        public IControlCommand CancelButtonCommand
        {
            get { return (IControlCommand)GetValue(CancelButtonCommandProperty); }
            set { SetValue(CancelButtonCommandProperty, value); }
        }

        /// <summary>
        /// 默认处理Cancel逻辑
        /// </summary>
        public IControlCommand DefaultCancelButtonCommand
        {
            // Closes the host window without touching IsSuccess, so a cancel reads as not
            // confirmed.
            get
            {
                string commandkey = "DefaultCancelButtonCommand";
                return new ControlCommand(
                    (cc) =>
                    {
                        if (this.Window != null)
                        {
                            this.Window.Close();
                        }
                    },
                    null, false, commandkey);
            }
        }

        #endregion
    }
}
