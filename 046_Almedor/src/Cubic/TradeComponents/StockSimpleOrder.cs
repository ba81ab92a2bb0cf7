namespace Cubic.TradeComponents

{
    using System;
    using Cubic.Account;
    using Cubic.Account.Position;
    using Cubic.Business;
    using Cubic.Config;
    using Cubic.Config.Parameter;
    using Cubic.Config.User;
    using Cubic.Connection;
    using Cubic.GlobalInfo;
    using QuadeRia.Common;
    using QuadeRia.Common.Helpers;
    using QuadeRia.Common.Utils;
    using Cubic.Quotation;
    using Cubic.Trade;
    using Cubic.Wizard;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;

    /// <summary>			
    /// StockSimpleOrder					
    /// </summary>			
    public class StockSimpleOrder : WindowBase
    {
        /// <summary>
        /// 客户端本地参数
        /// </summary>
        Cubic.Config.User.TradeSetting MyConfig;
        /// <summary>
        /// 产品参数-预埋单参数
        /// </summary>
        PreStockOrderSetting PreStockOrderConfig;

        #region 属性

        /// <summary>
        /// Server code of the symbol being ordered. Every property here is registered with
        /// BindsTwoWayByDefault, so template bindings write edits back without naming a mode, plus
        /// Journal, and all of them share DefaultPropertyChangedCallback. A blank value clears the
        /// current symbol in StockSimpleOrder_SymbolIDChanged, and that handler sets it back to
        /// null itself when the symbol is marked not orderable.
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID", typeof(string), typeof(StockSimpleOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }
        public event PropertyChangedHandler SymbolIDChanged;

        /// <summary>
        /// Order side. GetOrderInfo treats 'B' as buy and every other character as sell, and the
        /// default is 'B'. SetTemplate forces 'S' for A6 and A5 symbols, and once OnFirstActived
        /// has attached its handler, each change reruns SetOrderInfo so the figures switch between
        /// buy and sell capacity.
        /// </summary>
        public static readonly DependencyProperty BSFlagProperty = DependencyProperty.Register("BSFlag", typeof(char), typeof(StockSimpleOrder), new FrameworkPropertyMetadata('B', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public char BSFlag
        {
            get { return (char)GetValue(BSFlagProperty); }
            set { SetValue(BSFlagProperty, value); }
        }
        public event PropertyChangedHandler BSFlagChanged;

        /// <summary>
        /// Order quantity. It registers as 0, but the constructor replaces it with the user's
        /// default stock amount, and ClearView puts it back to 0. It feeds the amount estimates in
        /// GetOrderInfo and the strategy price lookup in GetRefreshByMktOrderFlag, and illegal()
        /// rejects values of 0 or less.
        /// </summary>
        public static readonly DependencyProperty AmountProperty = DependencyProperty.Register("Amount", typeof(long), typeof(StockSimpleOrder), new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public long Amount
        {
            get { return (long)GetValue(AmountProperty); }
            set { SetValue(AmountProperty, value); }
        }
        public event PropertyChangedHandler AmountChanged;

        /// <summary>
        /// Selected funds account object. Only SAccountInfo values get their position and funds
        /// handlers bound and their figures computed in StockSimpleOrder_AcctIDChanged; SendOrder
        /// reads its InternalAcctId and main holder ID.
        /// </summary>
        public static readonly DependencyProperty AcctIDProperty = DependencyProperty.Register("AcctID", typeof(AccountInfo), typeof(StockSimpleOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public AccountInfo AcctID
        {
            get { return (AccountInfo)GetValue(AcctIDProperty); }
            set { SetValue(AcctIDProperty, value); }
        }
        public event PropertyChangedHandler AcctIDChanged;

        /// <summary>
        /// Entered limit price. A value of 0 or less counts as no price: GetRefreshByPrice skips
        /// the recompute, and illegal() rejects a limit order (MktOrderFlg ' ') with it.
        /// </summary>
        public static readonly DependencyProperty PriceProperty = DependencyProperty.Register("Price", typeof(double), typeof(StockSimpleOrder), new FrameworkPropertyMetadata(0.0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public double Price
        {
            get { return (double)GetValue(PriceProperty); }
            set { SetValue(PriceProperty, value); }
        }
        public event PropertyChangedHandler PriceChanged;

        /// <summary>
        /// Market-order mode, where the space default means a limit order. SetOrderInfo and
        /// SP_Update trim its string form, so ' ' takes the entered-price path and any other
        /// character takes the strategy path through OrderPrice.ConstMktPrice.
        /// </summary>
        public static readonly DependencyProperty MktOrderFlgProperty = DependencyProperty.Register("MktOrderFlg", typeof(char), typeof(StockSimpleOrder), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public char MktOrderFlg
        {
            get { return (char)GetValue(MktOrderFlgProperty); }
            set { SetValue(MktOrderFlgProperty, value); }
        }
        public event PropertyChangedHandler MktOrderFlgChanged;

        public static readonly DependencyProperty ButtonVisibilityProperty = DependencyProperty.Register("ButtonVisibility", typeof(Visibility), typeof(StockSimpleOrder), new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public Visibility ButtonVisibility
        {
            get { return (Visibility)GetValue(ButtonVisibilityProperty); }
            set { SetValue(ButtonVisibilityProperty, value); }
        }
        public event PropertyChangedHandler ButtonVisibilityChanged;

        /// <summary>
        /// When true, SendOrder closes the window asynchronously once the order has been passed to
        /// TradeConfirmation.SentOrder, whatever that call returns. Both pushed parameter formats
        /// can set it through a "true"/"false" field.
        /// </summary>
        public static readonly DependencyProperty IsCloseWindowAfterSentOrderProperty = DependencyProperty.Register("IsCloseWindowAfterSentOrder", typeof(bool), typeof(StockSimpleOrder), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public bool IsCloseWindowAfterSentOrder
        {
            get { return (bool)GetValue(IsCloseWindowAfterSentOrderProperty); }
            set { SetValue(IsCloseWindowAfterSentOrderProperty, value); }
        }
        public event PropertyChangedHandler IsCloseWindowAfterSentOrderChanged;

        public static readonly DependencyProperty IsDetailButtonShowProperty = DependencyProperty.Register("IsDetailButtonShow", typeof(Visibility), typeof(StockSimpleOrder), new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public Visibility IsDetailButtonShow
        {
            get { return (Visibility)GetValue(IsDetailButtonShowProperty); }
            set { SetValue(IsDetailButtonShowProperty, value); }
        }
        public event PropertyChangedHandler IsDetailButtonChanged;

        /// <summary>
        /// Enables the price up/down buttons. It is set back to true on every non-blank symbol
        /// change and set to false for symbols with exchange ID '5'.
        /// </summary>
        public static readonly DependencyProperty IsUpDnBtnEnabledProperty = DependencyProperty.Register("IsUpDnBtnEnabled", typeof(bool), typeof(StockSimpleOrder), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public bool IsUpDnBtnEnabled
        {
            get { return (bool)GetValue(IsUpDnBtnEnabledProperty); }
            set { SetValue(IsUpDnBtnEnabledProperty, value); }
        }
        public event PropertyChangedHandler IsUpDnBtnEnabledChanged;

        public static readonly DependencyProperty IsVisibilityProperty = DependencyProperty.Register("IsVisibility", typeof(Visibility), typeof(StockSimpleOrder), new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public Visibility IsVisibility
        {
            get { return (Visibility)GetValue(IsVisibilityProperty); }
            set { SetValue(IsVisibilityProperty, value); }
        }
        public event PropertyChangedHandler IsVisibilityChanged;

        /// <summary>
        /// Amount figure shown with the quantity: for a buy, GetOrderAmount of Amount at the order
        /// price; for a sell, GetSellAmount. It is zeroed whenever SetTemplate rebinds and whenever
        /// an account fails to load.
        /// </summary>
        public static readonly DependencyProperty UsableAmtProperty = DependencyProperty.Register("UsableAmt", typeof(double), typeof(StockSimpleOrder), new FrameworkPropertyMetadata(0.0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public double UsabelAmt
        {
            get { return (double)GetValue(UsableAmtProperty); }
            set { SetValue(UsableAmtProperty, value); }
        }

        /// <summary>
        /// Largest quantity the account can buy at the order price from its funds, or can sell. It
        /// is zeroed when the symbol is cleared or the template is rebuilt, and GetTotalQty returns
        /// it as its fourth item.
        /// </summary>
        public static readonly DependencyProperty UsabelQtyProperty = DependencyProperty.Register("UsabelQty", typeof(long), typeof(StockSimpleOrder), new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public long UsabelQty
        {
            get { return (long)GetValue(UsabelQtyProperty); }
            set { SetValue(UsabelQtyProperty, value); }
        }
        public event PropertyChangedHandler UsabelQtyChanged;

        /// <summary>
        /// Selects the horizontal or vertical template in OnFirstActived and SetTemplate. In
        /// SetTemplate any value other than Horizontal falls to the vertical variant.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(StockSimpleOrder), new FrameworkPropertyMetadata(Orientation.Vertical, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }
        public event PropertyChangedHandler OrientationChanged;

        /// <summary>
        /// 实际可用金额信用账户的可用金额会比用了T0，权证产生的额外可用金额的总和少
        /// </summary>
        public static readonly DependencyProperty RealUsableAmtProperty = DependencyProperty.Register("RealUsableAmt", typeof(double), typeof(StockSimpleOrder), new FrameworkPropertyMetadata(0.0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// 实际可用金额信用账户的可用金额会比用了T0，权证产生的额外可用金额的总和少
        /// </summary>
        public double RealUsableAmt
        {
            get { return (double)GetValue(RealUsableAmtProperty); }
            set { SetValue(RealUsableAmtProperty, value); }
        }
        /// <summary>
        /// Written only by GetRealUsableAmt, always through a dispatcher post, so a read made right
        /// after an account or symbol change can still show the old figure.
        /// </summary>
        public event PropertyChangedHandler RealUsableAmtChanged;

        /// <summary>
        /// 转托管申报类型标志
        /// </summary>
        public static readonly DependencyProperty OrderTypeDetailFlagProperty = DependencyProperty.Register("OrderTypeDetailFlag", typeof(string), typeof(StockSimpleOrder), new FrameworkPropertyMetadata("10", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// 转托管申报类型标志
        /// </summary>
        public string OrderTypeDetailFlag
        {
            get { return (string)GetValue(OrderTypeDetailFlagProperty); }
            set { SetValue(OrderTypeDetailFlagProperty, value); }
        }
        /// <summary>
        /// The handler attached in OnFirstActived clears the counterparty fields for "30" and "31"
        /// and the target holder for "32". The "10" default is replaced by "30" in OnFirstActived
        /// for transfer windows, and again on each symbol change unless "32" is already chosen.
        /// </summary>
        public event PropertyChangedHandler OrderTypeDetailFlagChanged;

        /// <summary>
        /// 转托管委托类型
        /// "T"转托管
        /// "C"撤销转托管
        /// </summary>
        public static readonly DependencyProperty TransferTypeFlagProperty = DependencyProperty.Register("TransferTypeFlag", typeof(string), typeof(StockSimpleOrder), new FrameworkPropertyMetadata("T", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// 转托管委托类型
        /// "T"转托管
        /// "C"撤销转托管
        /// </summary>
        public string TransferTypeFlag
        {
            get { return (string)GetValue(TransferTypeFlagProperty); }
            set { SetValue(TransferTypeFlagProperty, value); }
        }
        /// <summary>
        /// Copied from CurrentSymbol.TransferType on each symbol change. "T" sets
        /// TransferMarketOrder to 1 and any other value to 0, and "M" or "C" force
        /// OrderTypeDetailFlag to "31". illegal() checks the counterparty fields for type "33" only
        /// when this is "T".
        /// </summary>
        public event PropertyChangedHandler TransferTypeFlagChanged;

        /// <summary>
        /// 约定号
        /// </summary>
        public static readonly DependencyProperty AppointNoProperty = DependencyProperty.Register("AppointNo", typeof(string), typeof(StockSimpleOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// 约定号
        /// </summary>
        public string AppointNo
        {
            get { return (string)GetValue(AppointNoProperty); }
            set { SetValue(AppointNoProperty, value); }
        }
        /// <summary>
        /// Filled from the second field of a transfer push and cleared for types "30" and "31".
        /// SendOrder sends it only for types "32" and "33", and for "33" with transfer type "T"
        /// illegal() requires it to be non-blank.
        /// </summary>
        public event PropertyChangedHandler AppointNoChanged;

        /// <summary>
        /// 对方席位代码
        /// </summary>
        public static readonly DependencyProperty TargetDeskIdProperty = DependencyProperty.Register("TargetDeskId", typeof(string), typeof(StockSimpleOrder), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// 对方席位代码
        /// </summary>
        public string TargetDeskId
        {
            get { return (string)GetValue(TargetDeskIdProperty); }
            set { SetValue(TargetDeskIdProperty, value); }
        }
        /// <summary>
        /// Filled from the third field of a transfer push and cleared for types "30" and "31".
        /// SendOrder sends it with the appointment number for "32" and "33", and illegal() requires
        /// it for "33".
        /// </summary>
        public event PropertyChangedHandler TargetDeskIdPropertyChanged;

        /// <summary>
        /// 对方股东代码
        /// </summary>
        public static readonly DependencyProperty TargetRegIdProperty = DependencyProperty.Register("TargetRegId", typeof(string), typeof(StockSimpleOrder), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// 对方股东代码
        /// </summary>
        public string TargetRegId
        {
            get { return (string)GetValue(TargetRegIdProperty); }
            set { SetValue(TargetRegIdProperty, value); }
        }
        /// <summary>
        /// Cleared for types "30", "31" and "32", so it is only sent, and only required by
        /// illegal(), for type "33".
        /// </summary>
        public event PropertyChangedHandler TargetRegIdPropertyChanged;

        /// <summary>
        /// 接手规则，true则需要根据接单场景判断能否接手，false则不能接手
        /// IsKnockOrder
        /// </summary>
        public static readonly DependencyProperty KnockOrderEnableProperty = DependencyProperty.Register("KnockOrderEnable", typeof(bool), typeof(StockSimpleOrder), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// 接手规则，true则需要根据接单场景判断能否接手，false则不能接手
        /// </summary>
        public bool KnockOrderEnable
        {
            get { return (bool)GetValue(KnockOrderEnableProperty); }
            set { SetValue(KnockOrderEnableProperty, value); }
        }
        /// <summary>
        /// Reset to true whenever the type changes to "30" or "31". A transfer push whose seventh
        /// field is "FIX" sets it to false and switches the type to "32".
        /// </summary>
        public event PropertyChangedHandler KnockOrderEnableChanged;


        /// <summary>
        /// 转托管市价订单的默认价格方式 0 对方价 1 己方价
        /// </summary>
        public static readonly DependencyProperty TransferMarketOrderProperty = DependencyProperty.Register("TransferMarketOrder", typeof(int), typeof(StockSimpleOrder), new FrameworkPropertyMetadata(1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// 转托管市价订单的默认价格方式 0 对方价 1 己方价
        /// </summary>
        public int TransferMarketOrder
        {
            // Set on each symbol change: 1 when TransferTypeFlag is "T", otherwise 0. The
            // registered default of 1 holds until a symbol is loaded.
            get { return (int)GetValue(TransferMarketOrderProperty); }
            set { SetValue(TransferMarketOrderProperty, value); }
        }
        public event PropertyChangedHandler TransferMarketOrderChanged;

        /// <summary>
        /// Set to Filter in the constructor. It accepts only non-null symbols whose market is
        /// present and has the code "QNQ".
        /// </summary>
        public Func<SymbolBase, bool> SymbolFilter { get; private set; }
        #endregion

        /// <summary>
        /// Each read returns a new delegate. The delegate looks up SymbolID when it is called, not
        /// when it is read, and yields (true, server code) only for stock or index symbols;
        /// otherwise it returns null, so callers must expect a null tuple.
        /// </summary>
        public Func<Tuple<bool, string>> GetF10SymbolID
        {
            get
            {
                return () =>
                {
                    var symbol = QuotationCenter.QuotCenter.GetSymbol(SymbolID);
                    if (symbol != null)
                    {
                        if (symbol.SymbolType == SymbolType.Stock ||
                            symbol.SymbolType == SymbolType.Index)//只有股票和指数才存在这种情况
                        {
                            return new Tuple<bool, string>(true, symbol.ServerCode);

                        }
                    }
                    return null;
                };
            }
        }

        #region 字段
        /// <summary>
        /// Resolved symbol for SymbolID. It is null when SymbolID is blank, unknown or not a stock;
        /// the symbol-change handler sets it and SetTemplate fetches it again.
        /// </summary>
        SymbolBase CurrentSymbol;

        /// <summary>
        /// Current account held as an SAccountInfo, separate from AcctID, so that the old account's
        /// PositionChanged and AccountRTSEvent handlers can be detached when AcctID changes. It is
        /// set to null when the position lookup or handler binding throws.
        /// </summary>
        SAccountInfo AccountInfo;

        /// <summary>
        /// Snapshot subscription for the current symbol. Init and Update both route to SP_Update;
        /// the proxy is unsubscribed and subscribed again on symbol changes, and OnDispose disposes
        /// it and sets it to null.
        /// </summary>
        SubscribeProxy SP = new SubscribeProxy(SubscribeFields);

        /// <summary>
        /// Static, so it is initialized before any instance field initializer uses it to build SP.
        /// It covers the knock price, trade unit and minimum order price of the subscribed symbol.
        /// </summary>
        static SymbolField[] SubscribeFields = new SymbolField[]{
            SymbolField.KnockPrice,SymbolField.TradeUnit, SymbolField.MinOrderPrice//默认一个价格
        };
        #endregion

        /// <summary>
        /// Loads the XAML before anything else so the view exists even in the designer. In design
        /// mode, or when built off the main thread, the constructor stops there, leaving the
        /// settings, the default amount and all handlers unset.
        /// </summary>
        public StockSimpleOrder()
        {
            //初始化视图
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("StockSimpleOrder.xaml", UriKind.Relative));


            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }
            // MyConfig supplies the clear-after-send setting read in SendOrder, and
            // PreStockOrderConfig decides whether SendOrder bypasses the double check.
            ConfigTool.GetNodeInUserConfig(out MyConfig);
            ConfigTool.GetNodeInGloabalParaConfig(out PreStockOrderConfig);

            // Overrides the registered default of 0. The amount handler is not attached yet, so
            // this assignment triggers no recompute.
            Amount = GlobalContext.UserContext.CommonAmountSetting.StockAmountSetting.DefaultAmount;

            //帐户变化
            AcctIDChanged += StockSimpleOrder_AcctIDChanged;

            // One handler serves both the first snapshot and later updates, so market-mode figures
            // refresh as soon as quotes arrive.
            SP.Init = SP.Update = SP_Update;
            //初始化注册可用过滤器
            SymbolFilter = Filter;

        }

        #region 方法

        /// <summary>
        /// 首次激活界面
        /// </summary>
        protected override void OnFirstActived()
        {
            // Picks a starting template from the trade type before any symbol is known, and
            // SetTemplate refines it per symbol later. The side, symbol and parameter handlers are
            // each run once right after they are attached, so values set before activation take
            // effect. The price, market-flag and amount handlers are attached last, so synchronous
            // changes made by these setup calls do not reach them.
            base.OnFirstActived();
            if (TradeType == TradeType.RSOrder)
            {
                // 回购专户券源维护模板
                TemplateKey = "RSOrderTemplate";
            }
            else if (TradeType == TradeType.TransferOrder)
            {
                TemplateKey = "TransferOrderTemplate";
                OrderTypeDetailFlag = "30";//默认转托管申报类型
            }
            else if (Orientation == Orientation.Horizontal)
            {
                TemplateKey = "HorizontalSimpleStkTemplate";
            }
            else if (Orientation == Orientation.Vertical)
            {
                TemplateKey = "VerticalSimpleStkTemplate";
            }

            //订单类型变化时，需要处理界面请求
            OrderTypeDetailFlagChanged += StockSimpleOrder_OrderTypeDetailFlagChanged;
            //订单类型变化时，锁死窗体数据
            BSFlagChanged += StockSimpleOrder_BSFlagChanged;
            // Run directly because BSFlag may already have been set, for example by a binding,
            // before this handler existed.
            StockSimpleOrder_BSFlagChanged();
            //商品变化请求
            SymbolIDChanged += StockSimpleOrder_SymbolIDChanged;
            // Run directly so a symbol set before activation gets its template, subscription and
            // figures.
            StockSimpleOrder_SymbolIDChanged();

            //下推参数
            ParametersChanged += StockSimpleOrder_ParametersChanged;
            // Run directly so parameters pushed before activation are applied now, then cleared.
            StockSimpleOrder_ParametersChanged();

            //监听有价格变化
            PriceChanged += StockSimpleOrder_PriceChanged;
            //监听市价单的方式
            MktOrderFlgChanged += StockSimpleOrder_MktOrderFlgChanged;
            //监听数量变化
            AmountChanged += StockSimpleOrder_AmountChanged;
        }

        /// <summary>
        /// OrderTypeDetailFlag 转托管 申报类型变更
        /// </summary>
        void StockSimpleOrder_OrderTypeDetailFlagChanged()
        {
            // Types "30" and "31" take no counterparty, so the appointment number, desk and holder
            // are cleared and KnockOrderEnable is restored.
            if (OrderTypeDetailFlag == "30" || OrderTypeDetailFlag == "31")
            {
                AppointNo = "";
                TargetDeskId = "";
                TargetRegId = "";
                KnockOrderEnable = true;
            }
            //这个情况不可以输入股东
            if (OrderTypeDetailFlag == "32")
            {
                TargetRegId = "";
            }
        }

        /// <summary>
        /// 交易位置的过滤器
        /// </summary>
        /// <param name="sb"></param>
        /// <returns></returns>
        bool Filter(SymbolBase sb)
        {
            // Null symbols are rejected; every other symbol passes only when its market is present
            // and its code is "QNQ".
            if (sb == null)
            {
                return false;
            }
            else
            {
                //QNQ是不做限制的
                return sb.Market != null && sb.Market.Code == "QNQ";
            }

        }

        /// <summary>
        /// 资金账号改变
        /// </summary>
        void StockSimpleOrder_AcctIDChanged()
        {
            //解除绑定（带一个逻辑保护）
            if (AccountInfo.IsNotNull())
            {
                // Detaches from the previous account before switching, so it no longer calls into
                // this window.
                AccountInfo.Position.PositionChanged -= Position_PositionChanged;
                AccountInfo.AccountRTSEvent -= AccountInfo_AccountRTSEvent;
            }

            // Only SAccountInfo values are bound and recomputed; for any other AcctID, nothing
            // further happens in this handler.
            if (AcctID.IsNotNull() && AcctID is SAccountInfo)///帐户
            {
                AccountInfo = AcctID as SAccountInfo;
                if (AccountInfo.IsNotNull())
                {
                    //如果商品不为空
                    if (CurrentSymbol.IsNotNull())
                    {
                        // If the position lookup throws, the figures are zeroed, AccountInfo is
                        // cleared and the method returns before binding handlers or refreshing
                        // amounts, so the window shows no account figures until the next change.
                        try
                        {
                            //计算可用余额
                            GetCurrentPositionQty();
                        }
                        catch
                        {
                            UsabelQty = 0;
                            UsabelAmt = 0;
                            AccountInfo = null;

                            return;
                        }
                    }
                    //绑定
                    AccountInfo.Position.PositionChanged += Position_PositionChanged;
                    AccountInfo.AccountRTSEvent += AccountInfo_AccountRTSEvent;
                }

                //设置可用工具
                SetOrderInfo();
                // GetRealUsableAmt posts its work to the dispatcher. GetRSInfo sends a request for
                // swap-account funds, and its errors are only logged, so the account switch still
                // completes.
                GetRealUsableAmt();
                try
                {
                    GetRSInfo();
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg(ex.ToString());
                }
            }
        }

        void AccountInfo_AccountRTSEvent(object sender, AccountRTSEventArgs e)
        {
            // Each real-time account event recomputes RealUsableAmt; the other figures wait for a
            // position or input change.
            GetRealUsableAmt();
        }

        /// <summary>
        /// Posts to the window's dispatcher so it can be called from account events. The base value
        /// is the account's UsableAmt. For symbols on exchange '5', T2ExtraUsableAmt is added,
        /// floored at zero: usable 10000 with extra -500 gives 10000, and with extra 300 gives
        /// 10300. A non-SAccountInfo account gets 0 in that case.
        /// </summary>
        void GetRealUsableAmt()
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (AcctID != null)
                {
                    RealUsableAmt = AcctID.UsableAmt;
                    if (CurrentSymbol.IsNotNull() && CurrentSymbol.ExchID == '5')
                    {
                        var acct = AcctID as SAccountInfo;
                        if (acct.IsNotNull())
                        {
                            RealUsableAmt = AcctID.UsableAmt + Math.Max(acct.T2ExtraUsableAmt, 0);//可能会出现实际可用金额小于T+2算出来的可用值，因而需要重算一次
                        }
                        else
                        {
                            RealUsableAmt = 0;
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// 持仓信息改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Position_PositionChanged(object sender, PositionChangeArgs e)
        {
            //重算一次可用用量
            if (CurrentSymbol.IsNotNull() && CurrentSymbol.ServerCode == e.Position.ExchID + e.Position.StkID)
            {
                // Only positions whose exchange ID plus stock ID equal the current symbol's server
                // code trigger work. That work runs on the UI dispatcher and checks the symbol and
                // account again, because either may have changed before it runs.
                CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (CurrentSymbol.IsNotNull() && AccountInfo.IsNotNull())
                        {
                            //设置可以工具
                            SetOrderInfo();
                            //计算可用余额
                            GetCurrentPositionQty();
                        }
                    }));
            }
        }
        /// <summary>
        /// 获取持仓单（挂单中的持仓不显示）
        /// </summary>
        /// <returns></returns>
        SPositionRecord GetPosition(SAccountInfo accountinfo, string code, char exchid)
        {
            // Returns null for a null account, a whitespace exchange ID, or an account with no
            // main holder ID on that exchange. The holder ID only acts as a gate; GetRecord looks
            // the position up by code and exchange alone.
            SPositionRecord position = null;
            if (accountinfo == null || char.IsWhiteSpace(exchid))
            {
                return position;
            }
            //获取主股东代码
            var mainRegId = accountinfo.GetMainRegIDByExchID(exchid);
            if (string.IsNullOrWhiteSpace(mainRegId))
            {
                return position;
            }

            var positions = accountinfo.Position;
            if (positions != null)
            {                
                position = positions.GetRecord(code, exchid);
            }

            return position;
        }

        /// <summary>
        /// 记录当前头寸
        /// </summary>
        void GetCurrentPositionQty()
        {
            //重置
            CurrentPositionQty = 0;

            //计算可用用量
            if (AccountInfo != null && CurrentSymbol != null)
            {
                // Looks up the symbol's Code, not its ServerCode, together with its exchange ID.
                // With no matching position, CurrentPositionQty keeps the 0 set just above.
                var position = GetPosition(AccountInfo, CurrentSymbol.Code, CurrentSymbol.ExchID);
                if (position != null)
                {
                    CurrentPositionQty = position.RealTimePositionQty;
                }
            }
        }

        /// <summary>
        /// Real-time position quantity of the current account in the current symbol. It is reset to
        /// 0 on every GetCurrentPositionQty call and when the symbol is cleared.
        /// </summary>
        public static readonly DependencyProperty CurrentPositionQtyProperty = DependencyProperty.Register("CurrentPositionQty", typeof(long), typeof(StockSimpleOrder), new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public long CurrentPositionQty
        {
            get { return (long)GetValue(CurrentPositionQtyProperty); }
            set { SetValue(CurrentPositionQtyProperty, value); }
        }
        public event PropertyChangedHandler CurrentPositionQtyChanged;

        /// <summary>
        /// 订单信息设置
        /// </summary>
        void SetOrderInfo()
        {
            // A blank flag, the ' ' default, means a limit order priced from the entered Price,
            // which is skipped while Price is 0 or less. Any other flag takes its price from the
            // market-order strategy. Both paths end in GetOrderInfo, which does nothing without
            // AccountInfo.
            if (string.IsNullOrWhiteSpace(MktOrderFlg.ToString().Trim()))
            {
                //获取最大可用金额
                GetRefreshByPrice();
            }
            else
            {
                //获取最大可用金额
                GetRefreshByMktOrderFlag();
            }
        }

        /// <summary>
        /// 设置样式（根据商品增加该模块）
        /// </summary>
        bool SetTemplate()
        {
            // Returns false only when the symbol handler left no symbol. Otherwise it fetches the
            // symbol again and returns true even if that lookup gives null, in which case the
            // template is left unchanged.
            if (CurrentSymbol == null)
            {
                return false;
            }
            // Figures are zeroed before the account is bound again, so the last symbol's capacity
            // is not shown for the new one.
            UsabelQty = 0;
            UsabelAmt = 0;

            //关闭绑定（带一个逻辑保护）
            if (AccountInfo.IsNotNull())
            {
                // Detaching before attaching again below keeps repeated symbol changes from
                // stacking duplicate PositionChanged handlers on the same account.
                AccountInfo.Position.PositionChanged -= Position_PositionChanged;
            }
            //设置商品
            CurrentSymbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
            if (CurrentSymbol != null)
            {

                // Replaces the subscription made by the symbol handler, so the proxy holds only
                // this symbol.
                SP.UnSubscribeAll();
                SP.SubscribeAsync(CurrentSymbol);

                // Reads the account again from AcctID; a value that is not an SAccountInfo sets
                // AccountInfo to null. Only PositionChanged is attached here; AccountRTSEvent is
                // handled by the account handler.
                AccountInfo = AcctID as SAccountInfo;
                if (AccountInfo != null)
                {
                    try
                    {
                        AccountInfo.Position.PositionChanged += Position_PositionChanged;
                    }
                    catch
                    {
                        UsabelQty = 0;
                        UsabelAmt = 0;
                        AccountInfo = null;
                    }
                }

                // The trade type decides first, then the symbol kind (Type "A6", TradeType "A5",
                // Type "A1"), then the orientation. A6 and A5 symbols also force the side to sell:
                // a vertical window on an A5 symbol gets VerticalStkA5Template and BSFlag 'S'.
                if (TradeType == TradeType.RSOrder)
                {
                    TemplateKey = "RSOrderTemplate";
                }
                else if (TradeType == TradeType.TransferOrder)
                {
                    TemplateKey = "TransferOrderTemplate";
                }
                else if (CurrentSymbol.Type == "A6")//交易场所ATEA(QS51 M板) 市场，交易方式A6
                {
                    if (Orientation == Orientation.Horizontal)
                    {
                        TemplateKey = "HorizontalStkA6Template";
                    }
                    else
                    {
                        TemplateKey = "VerticalStkA6Template";
                    }
                    //该类商品下单只能是卖出
                    BSFlag = 'S';
                }
                else if (CurrentSymbol.TradeType == "A5")
                {
                    if (Orientation == Orientation.Horizontal)
                    {
                        TemplateKey = "HorizontalStkA5Template";
                    }
                    else
                    {
                        TemplateKey = "VerticalStkA5Template";
                    }
                    //该类商品下单只能是卖出
                    BSFlag = 'S';

                }
                //只有Z5存在两网交易
                else if (CurrentSymbol.Type == "A1")
                {
                    if (Orientation == Orientation.Horizontal)
                    {
                        TemplateKey = "HorizontalStkA1Template";
                    }
                    else
                    {
                        TemplateKey = "VerticalStkA1Template";
                    }
                }
                else if (Orientation == Orientation.Horizontal)
                {
                    TemplateKey = "HorizontalSimpleStkTemplate";
                }
                else
                {
                    TemplateKey = "VerticalSimpleStkTemplate";
                }


            }

            return true;
        }

        /// <summary>
        /// 当收到一个触发信号时
        /// </summary>
        /// <param name="source">触发信号源</param>
        /// <param name="name">传递参数名</param>
        /// <param name="value">传递参数值</param>
        public override void OnTrigger(TriggerInfo source, string name, object value)
        {
            // A trigger naming a known non-stock symbol is dropped before the base class applies
            // it. Unknown symbols and other parameter names pass through unchanged.
            if (name == "SymbolID" && value != null)
            {
                var sb = BusinessCenter.QuotationCenter.GetSymbol(value.ToString());
                //限定商品类型（委托窗口禁止做这些类型的交易）
                if (sb != null && sb.SymbolType != SymbolType.Stock)
                {
                    return;
                }
            }
            base.OnTrigger(source, name, value);
        }

        /// <summary>
        /// 自动释放事件
        /// </summary>
        public override void OnDispose()
        {
            //关闭绑定
            if (AccountInfo.IsNotNull())
            {
                // Detaches both account events so the account stops calling into the disposed
                // window.
                AccountInfo.Position.PositionChanged -= Position_PositionChanged;
                AccountInfo.AccountRTSEvent -= AccountInfo_AccountRTSEvent;
            }
            // SP is set to null after disposal, so a second call skips disposing it again.
            if (SP != null && !SP.IsDisposed)
            {
                SP.Dispose();
                SP = null;
            }

            base.OnDispose();
        }

        /// <summary>
        /// 下推参数改变
        /// </summary>
        void StockSimpleOrder_ParametersChanged()
        {
            // A pushed value is applied once. Blank values are ignored, and Parameters is set to
            // null at the end so the same push is not applied again.
            if (string.IsNullOrWhiteSpace(Parameters))
            {
                return;
            }
            //转托管请求
            //转托管下推参数格式：商品代码^约定号^对方席位号^价格^数量^方向，例如“000001^11111^A^2.12^100^B”（方向第三阶段开放）
            if (TradeType == TradeType.TransferOrder)
            {
                // Transfer format split on '^': symbol, appointment number, target desk and price,
                // then optional quantity, side and a "FIX" marker. A price or quantity that fails
                // to parse becomes 0, so "S1^7^D1^x^200" gives Price 0 and Amount 200.
                var args = Parameters.Split(new[] { '^' });
                if (args != null)
                {
                    if (args.Length >= 4)
                    {
                        SymbolID = args[0];
                        AppointNo = args[1];
                        TargetDeskId = args[2];
                        double price = 0D;
                        Double.TryParse(args[3], out price);
                        Price = price;

                        if (args.Length >= 5)
                        {
                            long amount = 0;
                            Int64.TryParse(args[4], out amount);
                            Amount = amount;
                        }
                    }
                    //委托方向 0：卖 1：买
                    if (args.Length >= 6)
                    {
                        BSFlag = args[5] == "B" ? 'S' : 'B';

                        //报价转托管
                        if (args.Length >= 7 && args[6] == "FIX")
                        {
                            // A "FIX" seventh field switches to type "32" and turns
                            // KnockOrderEnable off. The type handler attached earlier then clears
                            // TargetRegId.
                            KnockOrderEnable = false;
                            OrderTypeDetailFlag = "32";
                        }
                    }
                }
            }
            else
            {
                // Other trade types try the '|' format first: symbol, side "B"/"S", price and
                // close flag, as in "S1|B|10.5|true". It applies only with at least two fields, so
                // a string without '|' falls through to the '^' position format.
                var args = Parameters.Split(new[] { '|' });
                if (args != null && args.Length > 1)
                {
                    if (args.Length >= 1)
                    {
                        // The symbol is stored as its ServerCode; an unknown symbol leaves
                        // SymbolID unchanged.
                        var symbol = BusinessCenter.QuotationCenter.GetSymbol(args[0]);
                        if (symbol != null)
                        {
                            SymbolID = symbol.ServerCode;
                        }
                    }
                    if (args.Length >= 2)
                    {
                        if ("B".Equals(args[1]))//买
                        {
                            BSFlag = 'B';
                        }
                        else if ("S".Equals(args[1]))//卖
                        {
                            BSFlag = 'S';
                        }
                    }
                    if (args.Length >= 3)
                    {
                        double price;
                        if (Double.TryParse(args[2], out price))
                        {
                            // A price that parses forces limit mode. The price itself is set from
                            // a thread-pool thread after a 50 ms sleep through a blocking
                            // dispatcher call, and failures there are only logged.
                            MktOrderFlg = ' ';

                            //延迟之后再刷新界面
                            ThreadPool.QueueUserWorkItem(x =>
                            {
                                try
                                {
                                    System.Threading.Thread.Sleep(50);
                                    CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                                    {
                                        Price = price;
                                    }));
                                }
                                catch (Exception ex)
                                {
                                    LogHelper.LogErrMsg("资产报告延迟刷新界面异常 {0}", ex);
                                }
                            });
                        }
                    }
                    if (args.Length >= 4)
                    {
                        bool isclose;
                        // A close flag that does not parse leaves IsCloseWindowAfterSentOrder
                        // unchanged.
                        if (Boolean.TryParse(args[3], out isclose))
                        {
                            IsCloseWindowAfterSentOrder = isclose;
                        }
                    }
                }
                else
                {
                    // Position format split on '^': internal account ID, exchange ID (its first
                    // character), stock ID and at least one more field, then an optional close
                    // flag. The form is filled only if the account exists and holds that position.
                    args = Parameters.Split(new[] { '^' });
                    if (args != null && args.Length >= 4)
                    {
                        SAccountInfo acct = null;
                        long internalAcctId;
                        if (Int64.TryParse(args[0], out internalAcctId))
                        {
                            acct = AccountCenter.Instance.GetAccount(internalAcctId) as SAccountInfo;
                        }
                        if (acct != null)
                        {
                            char exchId = args[1][0];
                            string stkId = args[2];
                            var position = GetPosition(acct, stkId, exchId);
                            if (position != null)
                            {
                                // A found position sets the side to sell, the symbol to its
                                // exchange ID plus stock ID, the account, and Amount to the
                                // position's whole usable quantity.
                                BSFlag = 'S';//卖出
                                SymbolID = position.ExchID + position.StkID;
                                AcctID = acct;
                                Amount = position.UsableQty;
                            }
                            if (args.Length >= 5)
                            {
                                bool isclose;
                                if (Boolean.TryParse(args[4], out isclose))
                                {
                                    IsCloseWindowAfterSentOrder = isclose;
                                }
                            }
                        }
                    }
                }
            }
            //清空掉下推
            Parameters = null;
        }

        /// <summary>
        /// 快照更新
        /// </summary>
        void SP_Update(object sender, UpdateEventArgs e)
        {
            // Runs on the UI dispatcher through a blocking Invoke. Only market mode reprices here,
            // because limit figures depend on the entered price, not on quotes.
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                if (!string.IsNullOrEmpty(MktOrderFlg.ToString().Trim()))
                {
                    GetRefreshByMktOrderFlag();
                }
            }));
        }

        /// <summary>
        /// 数量改变重算
        /// </summary>
        void StockSimpleOrder_AmountChanged()
        {
            //加载可用数据
            SetOrderInfo();
        }

        /// <summary>
        /// 改变市价单的方式
        /// </summary>
        void StockSimpleOrder_MktOrderFlgChanged()
        {
            if (String.IsNullOrEmpty(MktOrderFlg.ToString()))
            {
                return;
            }
            //召唤刷新
            GetRefreshByMktOrderFlag();
        }

        /// <summary>
        /// 价格改变
        /// </summary>
        void GetRefreshByPrice()
        {
            //无价格不做后续
            if (Functions.LessThenOrEqual(Price, 0))
            {
                return;
            }
            //执行刷新操作
            GetOrderInfo(Price);
        }

        /// <summary>
        /// Swap accounts (ExtendAttribute "RS") use RsUsableAmt from the last GetRSInfo query as
        /// funds; others use the account's own UsableAmt. Without AccountInfo nothing is written,
        /// so the previous figures stay.
        /// </summary>
        void GetOrderInfo(double orderPrice)
        {
            if (AccountInfo != null)
            {
                double usableAmt = 0;
                if (AccountInfo.ExtendAttribute == "RS")
                {
                    usableAmt = RsUsableAmt;
                }
                else
                {
                    usableAmt = AccountInfo.UsableAmt;
                }

                //买入
                if (BSFlag.Equals('B'))
                {

                    //可买股数
                    UsabelQty = AccountInfo.GetBuyOrderQty(CurrentSymbol, orderPrice, usableAmt);
                    // Buy: quantity capacity from funds at orderPrice, and the cost of the entered
                    // Amount at that price.
                    UsabelAmt = AccountInfo.GetOrderAmount(CurrentSymbol, Amount, orderPrice);
                }
                else
                {
                    //可卖股数
                    UsabelQty = AccountInfo.GetSellOrderQty(CurrentSymbol, usableAmt);
                    // Sell: quantity from GetSellOrderQty given the symbol and the funds value,
                    // without the price; the amount is the proceeds of Amount at orderPrice.
                    UsabelAmt = AccountInfo.GetSellAmount(CurrentSymbol, Amount, orderPrice);
                }
            }
        }

        /// <summary>
        /// 根据市价单方式设置价格
        /// </summary>
        void GetRefreshByMktOrderFlag()
        {
            if (CurrentSymbol == null)
            {
                return;
            }
            double orderPrice = 0;

            //根据市价单类型获取价格
            ConstMktFlag cmf;
            // A flag found in OrderPrice.ConstMktPrice prices the order by its strategy for the
            // current side and quantity. An unknown flag falls back to the last price, so with a
            // last price of 12.30 the capacity is figured at 12.30.
            if (OrderPrice.ConstMktPrice.TryGetValue(MktOrderFlg, out cmf))
            {
                orderPrice = (double)OrderPrice.GetStrategyPrice(CurrentSymbol, cmf.PriceStrategy, BSFlag, Amount).Item1;
            }
            else
            {
                orderPrice = CurrentSymbol.GetLastPrice();
            }
            GetOrderInfo(orderPrice);
        }

        /// <summary>
        /// 设置价格框
        /// </summary>
        void StockSimpleOrder_PriceChanged()
        {
            //获取最大可用金额
            GetRefreshByPrice();
        }

        /// <summary>
        /// 商品改变
        /// </summary>
        void StockSimpleOrder_SymbolIDChanged()
        {
            // A blank SymbolID clears the symbol, quantity and position. SetTemplate then returns
            // false, and the symbol-dependent steps below are skipped.
            if (String.IsNullOrWhiteSpace(SymbolID))
            {
                CurrentSymbol = null;
                UsabelQty = 0;
                CurrentPositionQty = 0;
            }
            else
            {
                // A symbol marked not orderable is rejected by setting SymbolID to null and
                // returning before any other step of this run.
                var sb = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
                //不是QNQ禁止交易的产品需要给出提示
                if (sb != null && sb.IsCanOrderBS == false)
                {
                    SymbolID = null;
                    return;
                }

                //只接收现货的商品
                if (sb != null && sb.SymbolType == SymbolType.Stock)
                {
                    // Unknown and non-stock symbols leave CurrentSymbol null, so nothing is
                    // subscribed and illegal() will refuse to send.
                    CurrentSymbol = sb;
                }
                else
                {
                    CurrentSymbol = null;
                }


                SP.UnSubscribeAll();
                if (CurrentSymbol != null)
                {
                    SP.SubscribeAsync(CurrentSymbol);
                }

                // Enabled by default, and disabled only for exchange '5' symbols.
                IsUpDnBtnEnabled = true;
                //默认先适应港通股和沪港通交易
                if (sb != null && sb.ExchID == '5')
                {
                    //港通显示价格修改成只读
                    IsUpDnBtnEnabled = false;
                }
            }
            //设置模板
            if (SetTemplate())
            {
                //设置焦点
                CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                 {
                     //WPF整理对象
                     WPFApplication.DoEvents(DispatcherPriority.Background);
                     // 下单输入的时候使用InitFocus可能会导致刚获取完焦点又立即失去焦点，所以限定下必须是非活动状态，在第一次打开窗口的时候初始化焦点
                     if (IsKeyboardFocusWithin || ReferenceEquals(Keyboard.FocusedElement, this))
                     {
                         // Focus is set up only when keyboard focus is already inside the window.
                         // The Send-priority post first flushes background work with DoEvents.
                         InitFocus();
                     }
                 }), DispatcherPriority.Send);


            }
            // RealUsableAmt depends on the symbol's exchange, so it is recomputed even when the
            // symbol is cleared.
            GetRealUsableAmt();

            if (CurrentSymbol != null)
            {
                //交易市场
                ExchID = CurrentSymbol.ExchID;

                TransferTypeFlag = CurrentSymbol.TransferType;
                // TransferTypeFlag "T" maps to 1 and anything else to 0.
                TransferMarketOrder = TransferTypeFlag == "T" ? 1 : 0;

                //如果买卖方向转托管，很多状态就不一样了
                if (TransferTypeFlag == "M" || TransferTypeFlag == "C")
                {
                    // "M" or "C" force type "31". Otherwise any type but "32" becomes "30", so a
                    // symbol with transfer type "T" while "33" is selected ends with "30".
                    OrderTypeDetailFlag = "31";
                }
                //类型变化
                else if (OrderTypeDetailFlag != "32")
                {
                    OrderTypeDetailFlag = "30";
                }

                //获取可用金额
                SetOrderInfo();
            }
            // Runs last, after CurrentSymbol and AccountInfo are settled for the new symbol.
            GetCurrentPositionQty();
        }

        /// <summary>
        /// 交易市场
        /// </summary>
        public static readonly DependencyProperty ExchIDProperty = DependencyProperty.Register("ExchID", typeof(char), typeof(StockSimpleOrder), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Exchange of the current symbol. It is copied on each non-null symbol change and keeps
        /// its old value when the symbol is cleared.
        /// </summary>
        public char ExchID
        {
            get { return (char)GetValue(ExchIDProperty); }
            set { SetValue(ExchIDProperty, value); }
        }
        public event PropertyChangedHandler ExchIDChanged;

        /// <summary>
        /// A side change switches between buy and sell capacity, so the figures are recomputed.
        /// </summary>
        void StockSimpleOrder_BSFlagChanged()
        {
            //加载可用数据
            SetOrderInfo();
        }

        /// <summary>
        /// 清空数量
        /// </summary>
        void ClearView()
        {
            // Only the quantity is cleared; the amount handler then recomputes the figures.
            Amount = 0;
        }
        /// <summary>
        /// 检查功能码
        /// </summary>
        /// <param name="funccode"></param>
        /// <returns></returns>
        public override bool IsSupportFuncCode(string funccode)
        {
            // Answers true only for the exact, case-sensitive code "SSimpleOrder".
            return (string.Equals("SSimpleOrder", funccode));
        }
        /// <summary>
        /// 委托指令
        /// </summary>
        public IControlCommand OrderCommand
        {
            get
            {
                // Each read builds a new command. illegal() returns true when the input passes,
                // and only then does SendOrder run.
                return new ControlCommand(cc =>
                {
                    if (illegal())
                    {
                        SendOrder();
                    }
                });
            }
        }
        bool illegal()
        {
            // General checks stop at the first failure, but the transfer checks below run
            // afterwards and overwrite info, so a blank type prompt replaces an earlier
            // missing-symbol message.
            string info = "";

            if (CurrentSymbol == null)
            {
                info = "证券代码不存在";
            }
            else if (AcctID == null)
            {
                info = "资金账号不存在,无法下单";
            }
            //限价单的委托价格是否非法
            else if (MktOrderFlg.Equals(' ') && Price <= 0)
            {
                if (TradeType == TradeType.RSOrder)
                {
                    info = "请填写互换申请价格";
                }
                else
                {
                    info = "请填写委托价格";
                }
            }
            else if (Amount <= 0)
            {
                if (TradeType == TradeType.RSOrder)
                {
                    info = "请填写互换申请数量";
                }
                else
                {
                    info = "请填写委托数量";
                }
            }

            //转托管的话，如果是报价转托管
            if (TradeType == TradeType.TransferOrder)
            {
                if (String.IsNullOrWhiteSpace(OrderTypeDetailFlag))
                {
                    info = "请选择申报类型！";
                }

                // The counterparty fields are required only for type "33" on symbols whose
                // transfer type is "T".
                if (TransferTypeFlag == "T")
                {
                    //过户
                    if (OrderTypeDetailFlag == "33")
                    {
                        if (String.IsNullOrWhiteSpace(AppointNo))//过户约定号必填
                        {
                            info = "请输入约定号！";
                        }
                        else if (String.IsNullOrWhiteSpace(TargetDeskId))//过户对方席位必填
                        {
                            info = "请输入对方席位号！";
                        }
                        else if (String.IsNullOrWhiteSpace(TargetRegId))//过户股东代码必填
                        {
                            info = "请输入股东！";
                        }
                        int key = 0;
                        if (Int32.TryParse(AppointNo, out key) && key > 1000000)
                        {
                            info = "约定号必须小于1000000";
                        }
                    }
                }
            }

            if (String.IsNullOrWhiteSpace(info))
            {
                return true;
            }

            // The message box has no owner and uses DefaultDesktopOnly; returning false keeps
            // SendOrder from running.
            MessageBox.Show(info, "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
            return false;
        }
        /// <summary>
        /// 发出订单
        /// </summary>
        void SendOrder()
        {
            // The symbol is checked again here, though illegal() already requires it.
            if (CurrentSymbol == null)
            {
                MessageBox.Show("商品不存在,无法下单！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            //订单输入信息
            OrderInput orderInput = new OrderInput();
            orderInput.OrderMode = (int)Trade.OrderMode.Normal;
            //订单参数
            OrderItem order = new OrderItem();

            // illegal() has already required AcctID to be non-null before the command calls this
            // method.
            order.InternalAcctId = AcctID.InternalAcctId;
            order.BSType = BSFlag;
            // The main holder ID on the symbol's exchange is the one the order uses.
            order.RegID = AcctID.GetMainRegIDByExchID(CurrentSymbol.ExchID);
            order.MktOrderFlag = MktOrderFlg;
            order.OrderPrice = Price;
            order.ExchID = CurrentSymbol.ExchID;
            order.OrderQty = Amount;
            // Sends the symbol's TradeCode, not its ServerCode.
            order.StkID = CurrentSymbol.TradeCode;

            if (TradeType == TradeType.TransferOrder)
            {
                order.OrderTypeFlag = "3";
            }
            else
            {
                order.OrderTypeFlag = "0";
            }
            //申报类型标志
            if (TradeType == TradeType.TransferOrder)
            {
                // The appointment number and target desk go with types "32" and "33", and the
                // target holder only with "33"; other transfer types send none of them.
                if (OrderTypeDetailFlag == "32" || OrderTypeDetailFlag == "33")//报价转托管 过户
                {
                    order.AppointNo = AppointNo;
                    order.TargetDeskId = TargetDeskId;
                }
                if (OrderTypeDetailFlag == "33")//仅过户
                {
                    order.TargetRegId = TargetRegId;
                }
            }


            if (TradeType == TradeType.TransferOrder)
            {
                order.OrderTypeDetailFlag = OrderTypeDetailFlag;
            }
            //无转变
            else
            {
                // The non-transfer detail flag follows the symbol kind, using the same Type "A6"
                // and TradeType "A5" tests as SetTemplate.
                if (CurrentSymbol.Type == "A6")
                {
                    order.OrderTypeDetailFlag = "01";
                }
                else if (CurrentSymbol.TradeType == "A5")
                {
                    order.OrderTypeDetailFlag = "05";
                }
                else
                {
                    order.OrderTypeDetailFlag = "00";
                }
            }
            // The converted item from ToRealPriceItem is what is sent, and TrySplitOrder may
            // replace it with several items.
            orderInput.OrderList.Add(order.ToRealPriceItem());
            //拆分订单
            orderInput.TrySplitOrder();
            // The risk alarm sees the exchange-plus-stock code of every buy item; if it returns
            // false, the order is dropped and the window stays open.
            if (!StockRiskMsgAlarmHelper.Show(orderInput.OrderList.Where(x => x.BSType == 'B').Select(x => x.ExchID + x.StkID), this))
            {
                return;
            }

            // Only swap windows send as RSOrder; transfer windows also go as StockOrder.
            TradeType tt = TradeType.StockOrder;
            if (this.TradeType == TradeType.RSOrder)
            {
                tt = TradeType.RSOrder;
            }
            bool bypassDoubleCheck = false;
            // IsStart 'Y' on the pre-order parameter passes bypassDoubleCheck true to SentOrder.
            if (PreStockOrderConfig != null && PreStockOrderConfig.IsStart == 'Y')
            {
                bypassDoubleCheck = true;
            }
            // SentOrder实际是一个分支的处理
            var order_window = TradeConfirmation.SentOrder(orderInput, tt, this, null, null, null, bypassDoubleCheck);
            // A pre-trade answer that is not a failed response means the order was stored as a
            // pre-order, so the user is told where to manage it.
            if (order_window != null && order_window.TRDPreTradeOrderANS != null && !ConnectionHelper.ResponseFailed(order_window.TRDPreTradeOrderANS))
            {
                MessageBox.Show("预埋单下单成功，详情请见预埋单管理界面，下日前可以撤销。", "提示信息", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }

            // Clearing needs both a non-null result from SentOrder and the user's clear-after-send
            // setting.
            if (order_window != null && MyConfig.BasicTrade.TradeWindow.IsRemoveInfoAfterSentOrder)
            {
                ClearView();
            }

            //下单后关闭窗口
            if (IsCloseWindowAfterSentOrder)
            {
                //异步关闭界面
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Posted with BeginInvoke, so SendOrder and the command return before the
                    // window closes.
                    Close();
                }));
            }
        }
        /// <summary>
        /// 清除指令
        /// </summary>
        public IControlCommand ClearCommand
        {
            get
            {
                return new ControlCommand(
                    cc =>
                    {
                        // Like ClearView, the command clears only the quantity.
                        ClearView();
                    }, null);
            }
        }

        #endregion

        /// <summary>
        /// 信用账户可用金额限制了买入数量，传出来方便取
        /// </summary>
        public Func<Tuple<bool, long, long, long, bool>> GetTotalQty
        {
            get
            {
                return () =>
                {
                    // Returns (false, 0, 0, 0, false) without an SAccountInfo or a known symbol.
                    // Otherwise it returns (true, the account's estimate for the side at the
                    // OrderPrice.GetPrice price, the symbol's LowBuyQtyLimit, UsabelQty, true),
                    // where GetPrice covers limit and market modes in one call.
                    var acct = this.AcctID as SAccountInfo;
                    if (acct == null)
                    {
                        return new Tuple<bool, long, long, long, bool>(false, 0, 0, 0, false);
                    }
                    var symbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
                    if (symbol == null)
                    {
                        return new Tuple<bool, long, long, long, bool>(false, 0, 0, 0, false);
                    }
                    return new Tuple<bool, long, long, long, bool>(true, acct.GetStockEstimateQty(this.BSFlag, symbol, Trade.OrderPrice.GetPrice(symbol, this.MktOrderFlg, this.Price, this.BSFlag)), symbol.LowBuyQtyLimit, this.UsabelQty, true);
                };
            }
        }


        /// <summary>
        /// 与TradeTypeEnum保持一致
        /// </summary>
        public TradeType TradeType
        {
            get
            {
                return (TradeType)GetValue(TradeTypeProperty);
            }
            set
            {
                SetValue(TradeTypeProperty, value);
            }
        }
        public event PropertyChangedHandler TradeTypeChanged;

        /// <summary>
        /// Defaults to StockOrder. RSOrder and TransferOrder change the templates, the validation
        /// prompts, the order type flags and the type passed to SentOrder.
        /// </summary>
        public static readonly DependencyProperty TradeTypeProperty = DependencyProperty.Register("TradeType", typeof(TradeType), typeof(StockSimpleOrder), new FrameworkPropertyMetadata(TradeType.StockOrder, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));


        /// <summary>
        /// 信用账户的余额
        /// </summary>
        public static readonly DependencyProperty RsUsableAmtProperty = DependencyProperty.Register("RsUsableAmt", typeof(double), typeof(StockSimpleOrder), new FrameworkPropertyMetadata(default(double), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// 信用账户的余额
        /// </summary>
        public double RsUsableAmt
        {
            // Filled only by GetRSInfo for swap accounts and read by GetOrderInfo as their funds.
            // It keeps its last value when the account changes to a non-swap account.
            get { return (double)GetValue(RsUsableAmtProperty); }
            set { SetValue(RsUsableAmtProperty, value); }
        }
        public event PropertyChangedHandler RsUsableAmtChanged;

        /// <summary>
        /// 信用账户的保证金余额
        /// </summary>
        public static readonly DependencyProperty RsMarginAmtProperty = DependencyProperty.Register("RsMarginAmt", typeof(double), typeof(StockSimpleOrder), new FrameworkPropertyMetadata(default(double), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// 信用账户的保证金余额
        /// </summary>
        public double RsMarginAmt
        {
            get { return (double)GetValue(RsMarginAmtProperty); }
            set { SetValue(RsMarginAmtProperty, value); }
        }
        public event PropertyChangedHandler RsMarginAmtChanged;

        /// <summary>
        /// 信用账户的保证金占用
        /// </summary>
        public static readonly DependencyProperty RsMarginUsedAmtProperty = DependencyProperty.Register("RsMarginUsedAmt", typeof(double), typeof(StockSimpleOrder), new FrameworkPropertyMetadata(default(double), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// 信用账户的保证金占用
        /// </summary>
        public double RsMarginUsedAmt
        {
            get { return (double)GetValue(RsMarginUsedAmtProperty); }
            set { SetValue(RsMarginUsedAmtProperty, value); }
        }
        public event PropertyChangedHandler RsMarginUsedAmtChanged;


        /// <summary>
        /// 信用账户的出借资金余额
        /// </summary>
        public static readonly DependencyProperty RsLendCashAmtProperty = DependencyProperty.Register("RsLendCashAmt", typeof(double), typeof(StockSimpleOrder), new FrameworkPropertyMetadata(default(double), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// 信用账户的出借资金余额
        /// </summary>
        public double RsLendCashAmt
        {
            get { return (double)GetValue(RsLendCashAmtProperty); }
            set { SetValue(RsLendCashAmtProperty, value); }
        }
        public event PropertyChangedHandler RsLendCashAmtChanged;

        /// <summary>
        /// 信用账户的出借资金占用
        /// </summary>
        public static readonly DependencyProperty RsLendCashUsedAmtProperty = DependencyProperty.Register("RsLendCashUsedAmt", typeof(double), typeof(StockSimpleOrder), new FrameworkPropertyMetadata(default(double), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// 信用账户的出借资金占用
        /// </summary>
        public double RsLendCashUsedAmt
        {
            get { return (double)GetValue(RsLendCashUsedAmtProperty); }
            set { SetValue(RsLendCashUsedAmtProperty, value); }
        }
        public event PropertyChangedHandler RsLendCashUsedAmtChanged;

        public Cubic.Wizard.IControlCommand SearchRSInfoCommand
        {
            get
            {
                // Manual refresh that tells the user whether it worked. For a non-RS account
                // GetRSInfo returns at once, so the message still reports success.
                return new Cubic.Wizard.ControlCommand((para) =>
                {
                    
                    try
                    {
                        GetRSInfo();
                        MessageBox.Show("刷新成功", "信息", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                    }
                    catch (Exception ex)
                    {
                        QuadeRia.Common.Helpers.LogHelper.LogErrMsg(ex.ToString());
                        MessageBox.Show("刷新失败", "异常", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                    }
                });
            }
        }

        /// <summary>
        /// 获取回购账户信息
        /// </summary>
        void GetRSInfo()
        {
            // Only swap accounts (ExtendAttribute "RS") are queried. The answer comes back from
            // Request with the short timeout, and any exception passes to the caller.
            if (AccountInfo == null || AccountInfo.ExtendAttribute != "RS")
            {
                return;
            }

            Protocol.QRYReturnSwapFundREQ req = new Protocol.QRYReturnSwapFundREQ();
            req.InternalAcctId = AccountInfo.InternalAcctId;

            var rsp = Cubic.GlobalInfo.RequestCenter.ReqCenter.Request<Protocol.QRYReturnSwapFundANS>(req, Cubic.Connection.Timeout.Short);

            // Five figures are copied from the answer; RsUsableAmt is the one that feeds order
            // capacity in GetOrderInfo.
            RsUsableAmt = rsp.UsableAmt;
            RsMarginAmt = rsp.rsMarginUsableAmt;
            RsMarginUsedAmt = rsp.rsMarginUsedAmt;
            RsLendCashAmt = rsp.rsLendCashUsableAmt;
            RsLendCashUsedAmt = rsp.rsLendCashUsedAmt;
        }

        public Cubic.Wizard.IControlCommand OpenSearchWindowCommand
        {
            get
            {
                return new Cubic.Wizard.ControlCommand((para) =>
                {

                    // Creates the window registered under "RSQuery" and shows it in the main MDI
                    // client; if the key gives null, nothing opens.
                    var wb = WindowManager.WindowCreator.CreateWindowByKey("RSQuery");
                    if (wb != null)
                    {
                        wb.ShowMDI(WindowManager.MDIClient);
                    }
                });
            }
        }
    }
}
