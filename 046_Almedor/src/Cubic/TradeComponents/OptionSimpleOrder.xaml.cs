/*
 * Drives an option order-entry window: order inputs such as symbol, account, side, open/close
 * flag, price, quantity and market-order flag live in dependency properties, and figures derived
 * from them are recomputed whenever they change. OnFirstActived hooks each input's change event to
 * a handler and runs that handler once. Most handlers lead to SetInformation, which queues a
 * refresh on the common dispatcher: it clears derived values, resolves the symbol, picks open,
 * close or auto mode, then reads the position, the funds needed and the covered quantity. Position
 * changes on the selected account and on its attached stock account also queue that refresh. A
 * Parameters string can preset the symbol, side and price, or a whole close-out order taken from a
 * position; OrderCommand checks the inputs with illegal and then SendOrder builds and sends one
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Cubic.Account;
using Cubic.Account.Position;
using Cubic.Business;
using Cubic.Config;
using Cubic.Config.User;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.Trade;
using Cubic.Wizard;

using QuadeRia.Common;
using QuadeRia.Common.Core;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;


namespace Cubic.TradeComponents
{
    /// <summary>
    /// 期权简单下单
    /// </summary>
    public class OptionSimpleOrder : WindowBase
    {
        /// <summary>
        /// Loads the XAML. Then, only on the main thread and outside the designer, it reads the
        /// user trade settings into MyConfig, fills the two match-condition lists and takes the
        /// default quantity from the option amount setting. The early return leaves both lists
        /// empty, MyConfig unset and OrderQty at its registered default of 0.
        /// </summary>
        public OptionSimpleOrder()
        {
            // 加载界面
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("OptionSimpleOrder.xaml", UriKind.Relative));

            if (ApplicaionHelper.IsInMainThread == false || ViewHelper.IsInDesignMode)
            {
                return;
            }

            ConfigTool.GetNodeInUserConfig(out MyConfig);

            // Limit-price orders offer two match conditions, GFD and FOK.
            // OptionSimpleOrder_MktOrderFlgChanged assigns this list to F_MatchConditionList when
            // MktOrderFlg is not 'A', and prefers GFD from it.
            NormalF_MatchCondition.Add(GlobalConst.GetGlobalConst("O_MatchCondition", "GFD"));
            NormalF_MatchCondition.Add(GlobalConst.GetGlobalConst("O_MatchCondition", "FOK"));

            // Market orders get IOC as a third choice, and IOC is preselected when MktOrderFlg is
            // 'A'.
            MktPriceF_MatchCondition.Add(GlobalConst.GetGlobalConst("O_MatchCondition", "GFD"));
            MktPriceF_MatchCondition.Add(GlobalConst.GetGlobalConst("O_MatchCondition", "FOK"));
            MktPriceF_MatchCondition.Add(GlobalConst.GetGlobalConst("O_MatchCondition", "IOC"));

            OrderQty = GlobalContext.UserContext.CommonAmountSetting.OptionAmountSetting.DefaultAmount;
        }

        /// <summary>
        /// 当前账户
        /// </summary>
        private AccountInfo CurrentAccount { get; set; }

        /// <summary>
        /// 权利仓关联的备兑账户
        /// </summary>
        private SAccountInfo AttachedSAccount { get; set; }

        /// <summary>
        /// 当前商品
        /// </summary>
        private CNOSymbol CurrentSymbol { get; set; }

        /// <summary>
        /// 普通申报的成交属性
        /// </summary>
        private readonly List<GlobalConst> NormalF_MatchCondition = new List<GlobalConst>();

        /// <summary>
        /// 市价申报的成交属性
        /// </summary>
        private readonly List<GlobalConst> MktPriceF_MatchCondition = new List<GlobalConst>();

        /// <summary>
        /// 股票代码
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID",
            typeof(string),
            typeof(OptionSimpleOrder),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Symbol code as it is looked up in quotation data. SetControlStatus resolves it to a
        /// CNOSymbol on every refresh and sets it to null when that option cannot be ordered.
        /// </summary>
        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }

        /// <summary>
        /// 股票代码更改事件
        /// </summary>
        public event PropertyChangedHandler SymbolIDChanged;

        /// <summary>
        /// 买卖方向
        /// </summary>
        public static readonly DependencyProperty BSFlagProperty = DependencyProperty.Register("BSFlag",
            typeof(char),
            typeof(OptionSimpleOrder),
            new FrameworkPropertyMetadata('B', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Order side, 'B' by default. ParametersChanged accepts only "B" or "S". Close-out lookups
        /// search the position on the opposite side, so a 'B' order closes a held 'S' record.
        /// </summary>
        public char BSFlag
        {
            get { return (char)GetValue(BSFlagProperty); }
            set { SetValue(BSFlagProperty, value); }
        }

        /// <summary>
        /// 买卖方向更改事件
        /// </summary>
        public event PropertyChangedHandler BSFlagChanged;

        /// <summary>
        /// 委托数量
        /// </summary>
        public static readonly DependencyProperty OrderQtyProperty = DependencyProperty.Register("OrderQty",
            typeof(long),
            typeof(OptionSimpleOrder),
            new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Requested quantity. Auto mode compares it with the usable quantity of the opposite-side
        /// position to choose open or close. CalculateAmount divides by it to get the occupancy per
        /// unit, so a quantity of 0 yields a CanOpenOrCloseQty of 0.
        /// </summary>
        public long OrderQty
        {
            get { return (long)GetValue(OrderQtyProperty); }
            set { SetValue(OrderQtyProperty, value); }
        }

        /// <summary>
        /// 委托数量更改事件
        /// </summary>
        public event PropertyChangedHandler OrderQtyChanged;

        /// <summary>
        /// 资产账户
        /// </summary>
        public static readonly DependencyProperty AcctIDProperty = DependencyProperty.Register("AcctID",
            typeof(AccountInfo),
            typeof(OptionSimpleOrder),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Selected account. OptionSimpleOrder_AcctIDChanged copies it into CurrentAccount and
        /// hooks position events, while SendOrder and GetTotalQty read it directly.
        /// </summary>
        public AccountInfo AcctID
        {
            get { return (AccountInfo)GetValue(AcctIDProperty); }
            set { SetValue(AcctIDProperty, value); }
        }

        /// <summary>
        /// 资产账户更改事件
        /// </summary>
        public event PropertyChangedHandler AcctIDChanged;

        /// <summary>
        /// 委托价格
        /// </summary>
        public static readonly DependencyProperty OrderPriceProperty = DependencyProperty.Register("OrderPrice",
            typeof(double),
            typeof(OptionSimpleOrder),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public double OrderPrice
        {
            get { return (double)GetValue(OrderPriceProperty); }
            set { SetValue(OrderPriceProperty, value); }
        }

        /// <summary>
        /// 委托价格更改事件
        /// </summary>
        public event PropertyChangedHandler OrderPriceChanged;

        /// <summary>
        /// 市价申报标志
        /// </summary>
        public static readonly DependencyProperty MktOrderFlgProperty = DependencyProperty.Register("MktOrderFlg",
            typeof(char),
            typeof(OptionSimpleOrder),
            new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Market-order flag. The default ' ' means a limit order, for which illegal requires a
        /// positive OrderPrice. 'A' switches the match-condition list to the market list. In
        /// CalculateAmount, a non-blank flag is looked up in ConstMktPrice to derive a price when
        /// OrderPrice is 0.
        /// </summary>
        public char MktOrderFlg
        {
            get { return (char)GetValue(MktOrderFlgProperty); }
            set { SetValue(MktOrderFlgProperty, value); }
        }

        /// <summary>
        /// 市价申报标志更改事件
        /// </summary>
        public event PropertyChangedHandler MktOrderFlgChanged;

        /// <summary>
        /// 下单后关闭窗口
        /// </summary>
        public static readonly DependencyProperty IsCloseWindowAfterSentOrderProperty = DependencyProperty.Register("IsCloseWindowAfterSentOrder",
            typeof(bool),
            typeof(OptionSimpleOrder),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Either Parameters format can set this; when it is true, SendOrder queues Close after
        /// sending.
        /// </summary>
        public bool IsCloseWindowAfterSentOrder
        {
            get { return (bool)GetValue(IsCloseWindowAfterSentOrderProperty); }
            set { SetValue(IsCloseWindowAfterSentOrderProperty, value); }
        }

        /// <summary>
        /// 下单后关闭窗口更改事件
        /// </summary>
        public event PropertyChangedHandler IsCloseWindowAfterSentOrderChanged;

        /// <summary>
        /// 开平标志
        /// </summary>
        public static readonly DependencyProperty OCFlagProperty = DependencyProperty.Register("OCFlag",
            typeof(char),
            typeof(OptionSimpleOrder),
            new FrameworkPropertyMetadata('A', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Open/close choice. In SetInformation, 'O' forces open mode and 'C' forces close mode;
        /// any other value, including the default 'A', runs SetAutoInformation. illegal rejects
        /// only ' '.
        /// </summary>
        public char OCFlag
        {
            get { return (char)GetValue(OCFlagProperty); }
            set { SetValue(OCFlagProperty, value); }
        }

        /// <summary>
        /// 开平标志更改事件
        /// </summary>
        public event PropertyChangedHandler OCFlagChanged;

        /// <summary>
        /// 期权备兑类型标志
        /// </summary>
        public static readonly DependencyProperty OptionUsedAssureFlagProperty = DependencyProperty.Register("OptionUsedAssureFlag",
            typeof(short),
            typeof(OptionSimpleOrder),
            new FrameworkPropertyMetadata((short)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Passed to every option position lookup as part of the record key, so changing it selects
        /// a different position record. SendOrder sends it only while
        /// OptionUsedAssureFlagVisibility is Visible.
        /// </summary>
        public short OptionUsedAssureFlag
        {
            get { return (short)GetValue(OptionUsedAssureFlagProperty); }
            set { SetValue(OptionUsedAssureFlagProperty, value); }
        }

        /// <summary>
        /// 期权备兑类型标志更改事件
        /// </summary>
        public event PropertyChangedHandler OptionUsedAssureFlagChanged;

        /// <summary>
        /// F_HedgeFlag
        /// </summary>
        public static readonly DependencyProperty F_HedgeFlagProperty = DependencyProperty.Register("F_HedgeFlag",
            typeof(F_HedgeFlag),
            typeof(OptionSimpleOrder),
            new FrameworkPropertyMetadata(F_HedgeFlag.SPEC, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Hedge flag, SPEC by default. It selects the futures-account commission in
        /// CalculateAmount and is copied into every order. Position lookups in this class pass the
        /// literal "SPEC" rather than this property.
        /// </summary>
        public F_HedgeFlag F_HedgeFlag
        {
            get { return (F_HedgeFlag)GetValue(F_HedgeFlagProperty); }
            set { SetValue(F_HedgeFlagProperty, value); }
        }

        /// <summary>
        /// F_HedgeFlag
        /// </summary>
        public event PropertyChangedHandler F_HedgeFlagChanged;

        /// <summary>
        /// 所选成交属性
        /// </summary>
        public static readonly DependencyProperty SelectedF_MatchConditionProperty = DependencyProperty.Register("SelectedF_MatchCondition",
            typeof(GlobalConst),
            typeof(OptionSimpleOrder),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Set by the market-flag handler. SendOrder reads its InteriorId only while the
        /// match-condition selector is visible.
        /// </summary>
        public GlobalConst SelectedF_MatchCondition
        {
            get { return (GlobalConst)GetValue(SelectedF_MatchConditionProperty); }
            set { SetValue(SelectedF_MatchConditionProperty, value); }
        }

        /// <summary>
        /// SelectedF_MatchCondition更改事件
        /// </summary>
        public event PropertyChangedHandler SelectedF_MatchConditionChanged;

        /// <summary>
        /// 成交属性
        /// </summary>
        public static readonly DependencyProperty F_MatchConditionListProperty = DependencyProperty.Register("F_MatchConditionList",
            typeof(List<GlobalConst>),
            typeof(OptionSimpleOrder),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Holds one of the two lists built in the constructor, assigned by reference. Which one
        /// depends on MktOrderFlg.
        /// </summary>
        public List<GlobalConst> F_MatchConditionList
        {
            get { return (List<GlobalConst>)GetValue(F_MatchConditionListProperty); }
            set { SetValue(F_MatchConditionListProperty, value); }
        }

        /// <summary>
        /// F_MatchConditionList更改事件
        /// </summary>
        public event PropertyChangedHandler F_MatchConditionListChanged;

        /// <summary>
        /// 成交属性控件可见性
        /// </summary>
        public static readonly DependencyProperty F_MatchConditionVisibilityProperty = DependencyProperty.Register("F_MatchConditionVisibility",
            typeof(Visibility),
            typeof(OptionSimpleOrder),
            new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public Visibility F_MatchConditionVisibility
        {
            get { return (Visibility)GetValue(F_MatchConditionVisibilityProperty); }
            set { SetValue(F_MatchConditionVisibilityProperty, value); }
        }

        /// <summary>
        /// F_MatchConditionVisibility更改事件
        /// </summary>
        public event PropertyChangedHandler F_MatchConditionVisibilityChanged;

        /// <summary>
        /// 可用市场
        /// </summary>
        public static readonly DependencyProperty SupportExchProperty = DependencyProperty.Register("SupportExch",
            typeof(string),
            typeof(OptionSimpleOrder),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public string SupportExch
        {
            get { return (string)GetValue(SupportExchProperty); }
            set { SetValue(SupportExchProperty, value); }
        }

        /// <summary>
        /// 可用市场更改事件
        /// </summary>
        public event PropertyChangedHandler SupportExchChanged;
        /// <summary>
        /// 显示方向
        /// </summary>
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation",
            typeof(Orientation),
            typeof(OptionSimpleOrder),
            new FrameworkPropertyMetadata(Orientation.Horizontal, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Read once in OnFirstActived to choose the horizontal or vertical template. No handler
        /// for OrientationChanged is subscribed in this class, so later changes have no effect
        /// here.
        /// </summary>
        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        /// <summary>
        /// 显示方向更改事件
        /// </summary>
        public event PropertyChangedHandler OrientationChanged;
        /// <summary>
        /// 市价申报按钮可见性
        /// </summary>
        public static readonly DependencyProperty MarketPriceButtonVisibilityProperty = DependencyProperty.Register("MarketPriceButtonVisibility",
            typeof(Visibility),
            typeof(OptionSimpleOrder),
            new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// SetControlStatus toggles this opposite to StrategyPriceButtonVisibility.
        /// </summary>
        public Visibility MarketPriceButtonVisibility
        {
            get { return (Visibility)GetValue(MarketPriceButtonVisibilityProperty); }
            set { SetValue(MarketPriceButtonVisibilityProperty, value); }
        }

        /// <summary>
        /// 市价申报按钮可见性更改事件
        /// </summary>
        public event PropertyChangedHandler MarketPriceButtonVisibilityChanged;

        /// <summary>
        /// 策略价格按钮可见性
        /// </summary>
        public static readonly DependencyProperty StrategyPriceButtonVisibilityProperty = DependencyProperty.Register("StrategyPriceButtonVisibility",
            typeof(Visibility),
            typeof(OptionSimpleOrder),
            new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public Visibility StrategyPriceButtonVisibility
        {
            get { return (Visibility)GetValue(StrategyPriceButtonVisibilityProperty); }
            set { SetValue(StrategyPriceButtonVisibilityProperty, value); }
        }

        /// <summary>
        /// 策略价格按钮可见性更改事件
        /// </summary>
        public event PropertyChangedHandler StrategyPriceButtonVisibilityChanged;

        /// <summary>
        /// 权利仓备兑类型区域的可见性
        /// </summary>
        public static readonly DependencyProperty OptionUsedAssureFlagVisibilityProperty = DependencyProperty.Register("OptionUsedAssureFlagVisibility",
            typeof(Visibility),
            typeof(OptionSimpleOrder),
            new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// GetAssureQty shows this together with AssureVisibility. SendOrder includes
        /// OptionUsedAssureFlag only while this is Visible.
        /// </summary>
        public Visibility OptionUsedAssureFlagVisibility
        {
            get { return (Visibility)GetValue(OptionUsedAssureFlagVisibilityProperty); }
            set { SetValue(OptionUsedAssureFlagVisibilityProperty, value); }
        }

        /// <summary>
        /// 备兑类型区域可见性更改事件
        /// </summary>
        public event PropertyChangedHandler OptionUsedAssureFlagVisibilityChanged;

        /// <summary>
        /// 可开平数量
        /// </summary>
        public static readonly DependencyProperty CanOpenOrCloseQtyProperty = DependencyProperty.Register("CanOpenOrCloseQty",
            typeof(long),
            typeof(OptionSimpleOrder),
            new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Holds different figures depending on mode. In close mode, SetCloseInformation sets it to
        /// the usable quantity of the opposite-side position. In open mode, CalculateAmount
        /// overwrites it with the number of units the usable funds cover. ClearData zeroes it at
        /// the start of every refresh.
        /// </summary>
        public long CanOpenOrCloseQty
        {
            get { return (long)GetValue(CanOpenOrCloseQtyProperty); }
            set { SetValue(CanOpenOrCloseQtyProperty, value); }
        }

        /// <summary>
        /// 可开平数量更改事件
        /// </summary>
        public event PropertyChangedHandler CanOpenOrCloseQtyChanged;

        /// <summary>
        /// 可备兑数量
        /// </summary>
        public static readonly DependencyProperty CanAssureQtyProperty = DependencyProperty.Register("CanAssureQty",
            typeof(long),
            typeof(OptionSimpleOrder),
            new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public long CanAssureQty
        {
            get { return (long)GetValue(CanAssureQtyProperty); }
            set { SetValue(CanAssureQtyProperty, value); }
        }

        /// <summary>
        /// 可备兑数量更改事件
        /// </summary>
        public event PropertyChangedHandler CanAssureQtyChanged;

        /// <summary>
        /// 占用资金 内存变量
        /// </summary>
        public static readonly DependencyProperty OccupancyAmtProperty = DependencyProperty.Register("OccupancyAmt",
            typeof(double),
            typeof(OptionSimpleOrder),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Funds an open order would use, written at the end of CalculateAmount. It stays at the 0
        /// set by ClearData whenever CalculateAmount returns early, for example in close mode.
        /// </summary>
        public double OccupancyAmt
        {
            get { return (double)GetValue(OccupancyAmtProperty); }
            set { SetValue(OccupancyAmtProperty, value); }
        }

        /// <summary>
        /// OccupancyAmt更改事件
        /// </summary>
        public event PropertyChangedHandler OccupancyAmtChanged;

        /// <summary>
        /// 确认用的开平标志
        /// </summary>
        public static readonly DependencyProperty VOCFlagProperty = DependencyProperty.Register("VOCFlag",
            typeof(char),
            typeof(OptionSimpleOrder),
            new FrameworkPropertyMetadata('O', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Effective mode once SetInformation has resolved OCFlag: SetOpenInformation sets 'O' and
        /// SetCloseInformation sets 'C'. CalculateAmount runs only when it is 'O'. ClearData does
        /// not reset it, so when auto mode finds no position record, neither setter runs and the
        /// previous value stays.
        /// </summary>
        public char VOCFlag
        {
            get { return (char)GetValue(VOCFlagProperty); }
            set { SetValue(VOCFlagProperty, value); }
        }

        /// <summary>
        /// 备兑区域可见性
        /// </summary>
        public static readonly DependencyProperty AssureVisibilityProperty = DependencyProperty.Register("AssureVisibility",
            typeof(Visibility),
            typeof(OptionSimpleOrder),
            new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public Visibility AssureVisibility
        {
            get { return (Visibility)GetValue(AssureVisibilityProperty); }
            set { SetValue(AssureVisibilityProperty, value); }
        }

        /// <summary>
        /// 当前持仓数量
        /// </summary>
        public static readonly DependencyProperty CurrentPositionQtyProperty = DependencyProperty.Register("CurrentPositionQty",
            typeof(long),
            typeof(OptionSimpleOrder),
            new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Real-time quantity of the matching position. ClearData does not zero it, so it keeps its
        /// last value when a lookup finds no record.
        /// </summary>
        public long CurrentPositionQty
        {
            get { return (long)GetValue(CurrentPositionQtyProperty); }
            set { SetValue(CurrentPositionQtyProperty, value); }
        }

        /// <summary>
        /// 当前持仓数量更改事件
        /// </summary>
        public event PropertyChangedHandler CurrentPositionQtyChanged;

        /// <summary>
        /// 保存配置文件
        /// </summary>
        private TradeSetting MyConfig;

        /// <summary>
        /// 初始化完成
        /// </summary>
        protected override void OnFirstActived()
        {
            // Each handler is subscribed and then called once, so the window reflects values set
            // before activation. The handlers queue their work on the common dispatcher, so those
            // refreshes run after this method returns. OrderQtyChanged is subscribed last and not
            // called; the initial amounts come from the SetInformation runs queued here, which
            // call CalculateAmount.
            base.OnFirstActived();

            if (Orientation == Orientation.Horizontal)
            {
                TemplateKey = "HorizontalTemplate";
            }
            else if (Orientation == Orientation.Vertical)
            {
                TemplateKey = "VerticalTemplate";
            }

            // 市价申报标志改变 计算申报情况
            MktOrderFlgChanged += OptionSimpleOrder_MktOrderFlgChanged;
            // This is queued before any SetInformation pass. F_MatchConditionList and its
            // selection are therefore set on the dispatcher before the first full refresh.
            OptionSimpleOrder_MktOrderFlgChanged();

            // 买卖方向改变 计算申报情况
            BSFlagChanged += OptionSimpleOrder_BSFlagChanged;
            OptionSimpleOrder_BSFlagChanged();

            // 账户改变
            AcctIDChanged += OptionSimpleOrder_AcctIDChanged;
            OptionSimpleOrder_AcctIDChanged();

            // 商品改变刷新信息
            SymbolIDChanged += OptionSimpleOrder_SymbolIDChanged;
            OptionSimpleOrder_SymbolIDChanged();
            // 委托价格改变
            OrderPriceChanged += OptionSimpleOrder_PriceChanged;
            OptionSimpleOrder_PriceChanged();

            // 开平标志改变
            OCFlagChanged += OptionSimpleOrder_OCFlagChanged;
            OptionSimpleOrder_OCFlagChanged();

            // 传来的参数更改处理逻辑
            ParametersChanged += OptionSimpleOrder_ParametersChanged;
            // Applies any Parameters set before activation. The handler ends by queuing
            // SetInformation whether or not parameters were present.
            OptionSimpleOrder_ParametersChanged();

            // 数量改变重新计算
            OrderQtyChanged += OptionSimpleOrder_AmountChanged;
        }

        /// <summary>
        /// 数量改变
        /// </summary>
        private void OptionSimpleOrder_AmountChanged()
        {
            // A quantity change only recomputes occupancy and fundable quantity; it does not rerun
            // SetInformation. In auto mode, open versus close is not reconsidered until another
            // input or a position change queues a refresh.
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                CalculateAmount();
            }));
        }

        /// <summary>
        /// 委托价格改变
        /// </summary>
        private void OptionSimpleOrder_PriceChanged()
        {
            // A price change likewise only recomputes amounts, queued on the common dispatcher.
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                CalculateAmount();
            }));
        }

        /// <summary>
        /// 市价申报标志改变事件
        /// </summary>
        private void OptionSimpleOrder_MktOrderFlgChanged()
        {
            // Queued on the dispatcher. It picks the match-condition list for the flag, preselects
            // that list's preferred entry, and falls back to the first entry when the preferred
            // one is missing. It then recomputes amounts. With an empty list, as after the
            // constructor's early return, the selection stays null.
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    // 涨停价和跌停价申报
                    if (MktOrderFlg == 'A')
                    {
                        // 成交性质
                        F_MatchConditionList = MktPriceF_MatchCondition;
                        SelectedF_MatchCondition = F_MatchConditionList.FirstOrDefault(x => x.InteriorId == "IOC");
                    }
                    else
                    {
                        // 成交性质
                        F_MatchConditionList = NormalF_MatchCondition;
                        SelectedF_MatchCondition = F_MatchConditionList.FirstOrDefault(x => x.InteriorId == "GFD");
                    }
                    if (SelectedF_MatchCondition == null)
                    {
                        SelectedF_MatchCondition = F_MatchConditionList.FirstOrDefault();
                    }
                    CalculateAmount();
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg(String.Format("期权简单下单设置自动信息失败 {0}", ex.ToString()));
                }
            }));
        }

        /// <summary>
        /// 开平标志改变事件
        /// </summary>
        private void OptionSimpleOrder_OCFlagChanged()
        {
            // A change of open/close flag, side or symbol reruns the full refresh, because each
            // one feeds the position lookup key or the mode choice.
            SetInformation();
        }

        /// <summary>
        /// 买卖方向改变事件
        /// </summary>
        private void OptionSimpleOrder_BSFlagChanged()
        {
            SetInformation();
        }

        /// <summary>
        /// 商品改变事件
        /// </summary>
        private void OptionSimpleOrder_SymbolIDChanged()
        {
            SetInformation();
        }

        /// <summary>
        /// 设置界面状态
        /// </summary>
        private void SetControlStatus()
        {
            // 确定期权代码是否存在
            CurrentSymbol = (QuotationCenter.QuotCenter.GetSymbol(SymbolID) as CNOSymbol);
            // 可委托买卖状态必须为4或7
            if (CurrentSymbol != null && CurrentSymbol.IsCanOrderBS == false)
            {
                // An option that cannot be ordered has SymbolID set to null, and the method
                // returns before touching the button and match-condition visibilities.
                SymbolID = null;
                return;
            }

            // With no symbol, or a symbol whose ExchID is 'F', the strategy-price button replaces
            // the market-price button and the match-condition selector is hidden. SendOrder then
            // omits F_MatchCondition, because it checks this visibility. Every other exchange
            // shows the market-price button and the selector.
            if (CurrentSymbol == null)
            {
                MarketPriceButtonVisibility = Visibility.Collapsed;
                StrategyPriceButtonVisibility = Visibility.Visible;
                F_MatchConditionVisibility = Visibility.Collapsed;
                return;
            }
            else if (CurrentSymbol.ExchID == 'F')
            {
                MarketPriceButtonVisibility = Visibility.Collapsed;
                StrategyPriceButtonVisibility = Visibility.Visible;
                F_MatchConditionVisibility = Visibility.Collapsed;
                return;
            }
            else
            {
                MarketPriceButtonVisibility = Visibility.Visible;
                StrategyPriceButtonVisibility = Visibility.Collapsed;
                F_MatchConditionVisibility = Visibility.Visible;
                return;
            }
        }

        /// <summary>
        /// 账号改变事件
        /// </summary>
        private void OptionSimpleOrder_AcctIDChanged()
        {
            // 将刷新事件去掉
            if (CurrentAccount != null)
            {
                // Both previously hooked positions are unhooked before switching. A replaced
                // account then stops queuing refreshes, and this method never attaches the handler
                // twice to the same position.
                CurrentAccount.Position.PositionChanged -= Position_PositionChanged;
            }
            if (AttachedSAccount != null)
            {
                AttachedSAccount.Position.PositionChanged -= Position_PositionChanged;
                AttachedSAccount = null;
            }
            // A null AcctID leaves CurrentAccount on the previous account, with its handler
            // already removed and its attached account dropped.
            if (AcctID != null)
            {
                CurrentAccount = AcctID;
                CurrentAccount.Position.PositionChanged += Position_PositionChanged;
                // Only accounts whose AcctAttribute is 'O' can carry an attached stock account.
                // Its position changes also drive the refresh, because GetAssureQty reads frozen
                // covered stock from it.
                if (CurrentAccount.AcctAttribute == 'O')
                {
                    OAccountInfo account = CurrentAccount as OAccountInfo;
                    if (account.HasAttachInternalAcctId)
                    {
                        AttachedSAccount = AccountCenter.Instance.GetAccount<SAccountInfo>(account.AttachInternalAcctId.Value);
                        if (AttachedSAccount != null)
                        {
                            AttachedSAccount.Position.PositionChanged += Position_PositionChanged;
                        }
                    }
                }
                // The refresh is queued only when an account is set.
                SetInformation();
            }
        }

        /// <summary>
        /// 资金账号持仓更改时触发
        /// </summary>
        private void Position_PositionChanged(object sender, PositionChangeArgs e)
        {
            // Position events may come from either hooked account and are moved onto the common
            // dispatcher. GetAssureQty runs directly in that callback, and SetInformation queues
            // another pass that clears and recomputes everything, the covered quantity included.
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                GetAssureQty();
                SetInformation();
            }));
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        private void ClearData()
        {
            // Resets the derived figures and hides the covered area at the start of every refresh,
            // so a symbol or account with no matching data shows zeros. CurrentPositionQty and
            // VOCFlag are not reset here.
            CanOpenOrCloseQty = 0;
            CanAssureQty = 0;
            OccupancyAmt = 0;
            AssureVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 置各种信息
        /// </summary>
        private void SetInformation()
        {
            // Runs on the common dispatcher and logs any exception instead of throwing, so a
            // failed lookup leaves the figures as ClearData set them. Several triggers in a row
            // queue several passes, and each pass recomputes from the start.
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    // 清空数据
                    ClearData();

                    // 设置界面状态
                    SetControlStatus();

                    // Order matters here. The open or close setter fixes VOCFlag and, in close
                    // mode, CanOpenOrCloseQty. CalculateAmount then either overwrites
                    // CanOpenOrCloseQty (open) or returns early (close).
                    if (CurrentAccount != null && CurrentSymbol != null)
                    {
                        if (OCFlag.Equals('O'))
                        {
                            SetOpenInformation();
                        }
                        else if (OCFlag.Equals('C'))
                        {
                            SetCloseInformation();
                        }
                        else
                        {
                            SetAutoInformation();
                        }

                        // 获取持仓
                        GetCurrentPositionQty();

                        // 计算金额
                        CalculateAmount();

                        // 获取可备兑数
                        GetAssureQty();
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg("期权简单下单异常 {0}", ex.ToString());
                }
            }));
        }

        /// <summary>
        /// 设置开仓信息
        /// </summary>
        private void SetOpenInformation()
        {
            try
            {
                if (CurrentAccount == null || CurrentSymbol == null)
                {
                    return;
                }

                // Only marks open mode. The open quantity and occupancy come from CalculateAmount
                // later in the same refresh.
                VOCFlag = 'O';
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(String.Format("期权简单下单设置开仓信息失败 {0}", ex.ToString()));
            }
        }

        /// <summary>
        /// 设置平仓信息
        /// </summary>
        private void SetCloseInformation()
        {
            try
            {
                if (CurrentAccount == null || CurrentSymbol == null)
                {
                    return;
                }

                // Close mode takes the usable quantity of the opposite-side position: a buy closes
                // a held sell record and a sell closes a held buy record. The record is keyed by
                // exchange, contract code, side, covered flag, the account's main registration ID
                // for that exchange and the hedge key "SPEC". If any part is missing,
                // CanOpenOrCloseQty stays at 0.
                VOCFlag = 'C';

                if (CurrentAccount.AcctAttribute == 'O')
                {
                    OAcctPosition oPosition = CurrentAccount.Position as OAcctPosition;
                    if (oPosition != null)
                    {
                        string mainRegId = CurrentAccount.GetMainRegIDByExchID(CurrentSymbol.ExchID);
                        if (mainRegId != null)
                        {
                            OPositionRecord oPositionRecord = oPosition.GetOPositionRecord(CurrentSymbol.ExchID, CurrentSymbol.Code, BSFlag.Equals('B') ? 'S' : 'B', OptionUsedAssureFlag, mainRegId, "SPEC");
                            if (oPositionRecord != null)
                            {
                                CanOpenOrCloseQty = oPositionRecord.UsableQty;
                            }
                        }
                    }
                }
                else if (CurrentAccount.AcctAttribute == 'F')
                {
                    // Futures-account positions are looked up without the covered flag, by code,
                    // exchange, main registration ID and opposite side.
                    FAcctPosition fPosition = CurrentAccount.Position as FAcctPosition;
                    if (fPosition != null)
                    {
                        string mainRegId = CurrentAccount.GetMainRegIDByExchID(CurrentSymbol.ExchID);
                        if (mainRegId != null)
                        {
                            FPositionRecord fPositionRecord = fPosition.GetFutureRecord(CurrentSymbol.Code, CurrentSymbol.ExchID, mainRegId, BSFlag.Equals('B') ? 'S' : 'B');
                            if (fPositionRecord != null)
                            {
                                CanOpenOrCloseQty = fPositionRecord.UsableQty;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(String.Format("期权简单下单设置平仓信息失败 {0}", ex.ToString()));
            }
        }

        /// <summary>
        /// 自动切换开平
        /// </summary>
        private void SetAutoInformation()
        {
            try
            {
                if (CurrentAccount == null || CurrentSymbol == null)
                {
                    return;
                }
                // Chooses the mode from the opposite-side position: if OrderQty exceeds its usable
                // quantity the order opens, otherwise it closes. For example, with a usable
                // quantity of 3, an OrderQty of 5 selects open and an OrderQty of 3 or less
                // selects close. When no matching record exists, neither setter runs.
                if (CurrentAccount.AcctAttribute == 'O')
                {
                    OAccountInfo account = CurrentAccount as OAccountInfo;
                    if (account != null)
                    {
                        OAcctPosition oPosition = account.Position as OAcctPosition;
                        if (oPosition != null)
                        {
                            OPositionRecord record = oPosition.GetOPositionRecord(CurrentSymbol.ExchID, CurrentSymbol.Code, BSFlag.Equals('B') ? 'S' : 'B', OptionUsedAssureFlag, account.GetMainRegIDByExchID(CurrentSymbol.ExchID), "SPEC");
                            if (record != null)
                            {
                                if (OrderQty > record.UsableQty)
                                {
                                    SetOpenInformation();
                                }
                                else
                                {
                                    SetCloseInformation();
                                }
                            }
                        }
                    }
                }
                else if (CurrentAccount.AcctAttribute == 'F')
                {
                    FAccountInfo account = CurrentAccount as FAccountInfo;
                    if (account != null)
                    {
                        FAcctPosition fPosition = account.Position as FAcctPosition;
                        if (fPosition != null)
                        {
                            // The futures branch applies the same comparison to the futures
                            // position record.
                            FPositionRecord record = fPosition.GetFutureRecord(CurrentSymbol.ServerCode, CurrentSymbol.ExchID, account.GetMainRegIDByExchID(CurrentSymbol.ExchID), BSFlag.Equals('B') ? 'S' : 'B');
                            if (record != null)
                            {
                                if (OrderQty > record.UsableQty)
                                {
                                    SetOpenInformation();
                                }
                                else
                                {
                                    SetCloseInformation();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(String.Format("期权简单下单设置自动信息失败 {0}", ex.ToString()));
            }
        }

        /// <summary>
        /// 获取当前持仓
        /// </summary>
        private void GetCurrentPositionQty()
        {
            // Reads the real-time position quantity for the current symbol and account into
            // CurrentPositionQty. A missing record or registration ID leaves the previous value,
            // and errors are logged.
            if (CurrentAccount != null && CurrentSymbol != null)
            {
                try
                {
                    if (CurrentAccount.AcctAttribute == 'O')
                    {
                        OAccountInfo account = CurrentAccount as OAccountInfo;
                        if (account != null)
                        {
                            OAcctPosition oPosition = account.Position as OAcctPosition;
                            if (oPosition != null)
                            {
                                string mainRegId = CurrentAccount.GetMainRegIDByExchID(CurrentSymbol.ExchID);
                                if (mainRegId != null)
                                {
                                    OPositionRecord oPositionRecord = oPosition.GetOPositionRecord(CurrentSymbol.ExchID, CurrentSymbol.Code, BSFlag, OptionUsedAssureFlag, mainRegId, "SPEC");
                                    if (oPositionRecord != null)
                                    {
                                        CurrentPositionQty = oPositionRecord.RealTimePositionQty;
                                    }
                                }
                            }
                        }
                    }
                    else if (CurrentAccount.AcctAttribute == 'F')
                    {
                        FAccountInfo account = CurrentAccount as FAccountInfo;
                        if (account != null)
                        {
                            FAcctPosition fPosition = CurrentAccount.Position as FAcctPosition;
                            if (fPosition != null)
                            {
                                string mainRegId = CurrentAccount.GetMainRegIDByExchID(CurrentSymbol.ExchID);
                                if (mainRegId != null)
                                {
                                    FPositionRecord fPositionRecord = fPosition.GetFutureRecord(CurrentSymbol.Code, CurrentSymbol.ExchID, mainRegId, BSFlag.Equals('B') ? 'S' : 'B');
                                    if (fPositionRecord != null)
                                    {
                                        CurrentPositionQty = fPositionRecord.RealTimePositionQty;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg(String.Format("计算实时持仓数错误 {0}", ex.ToString()));
                }
            }
        }

        /// <summary>
        /// 获取可备兑数
        /// </summary>
        private void GetAssureQty()
        {
            if (CurrentSymbol == null || CurrentAccount == null)
            {
                return;
            }
            // Both covered areas are hidden first, so only the branches below can show them again.
            AssureVisibility = Visibility.Collapsed;
            OptionUsedAssureFlagVisibility = Visibility.Collapsed;

            // 先只处理权利仓开仓
            if (CurrentAccount.AcctAttribute == 'O' && CurrentSymbol.ExchID == 'X')
            {
                if (CurrentSymbol.OptionCPFlag == 'C')
                {
                    try
                    {
                        // ---------------------------历史逻辑----------------------------
                        if (OCFlag.Equals('O'))
                        {
                            // 权利仓开仓备兑开仓
                            if (BSFlag.Equals('S'))
                            {
                                // Selling to open a call shows the covered areas and computes how
                                // many contracts the attached stock account can still cover.
                                // Without an attached account or an underlying symbol, the areas
                                // stay visible with CanAssureQty at 0.
                                AssureVisibility = Visibility.Visible;
                                OptionUsedAssureFlagVisibility = Visibility.Visible;
                                OAccountInfo OAccountInfo = CurrentAccount as OAccountInfo;
                                if (OAccountInfo == null || AttachedSAccount == null || CurrentSymbol.BasicStk == null)
                                {
                                    return;
                                }
                                // 备兑数
                                long assureQty = 0;
                                // 该资产账户，该股票期权标的物当前已经被锁定的备兑股数
                                long lockedQty = 0;
                                // 先取出该资产账户、该股票期权标的物在资金账户的备兑数
                                SAcctPosition sPosition = AttachedSAccount.Position;
                                if (sPosition != null)
                                {
                                    string mainRegId = OAccountInfo.GetMainRegIDByExchID(CurrentSymbol.BasicStk.ExchID);
                                    if (String.IsNullOrWhiteSpace(mainRegId) == false)
                                    {
                                        // Frozen covered shares from today and from earlier days
                                        // are added, divided by the contract multiplier and
                                        // floored to whole contracts. For example, 15000 plus
                                        // 10000 shares with ContractTimes 10000 gives 2.5, which
                                        // floors to 2. The main registration ID must be non-blank,
                                        // although this record lookup uses only code and exchange.
                                        SPositionRecord sPositionRecord = sPosition.GetRecord(CurrentSymbol.BasicStk.Code, CurrentSymbol.BasicStk.ExchID);
                                        if (sPositionRecord != null)
                                        {
                                            // 历史逻辑
                                            assureQty = (long)Math.Floor((sPositionRecord.TdFrozenAssureQty + sPositionRecord.YdFrozenAssureQty) / (double)CurrentSymbol.ContractTimes);
                                        }
                                    }
                                }

                                // 累计各个期权合约持仓中已经使用了备兑股数
                                OAcctPosition oPosition = OAccountInfo.Position as OAcctPosition;
                                if (oPosition != null && oPosition.Positions != null)
                                {
                                    // Counts contracts already committed against the same
                                    // underlying across every option position. A record's used and
                                    // opening covered quantities are added when its symbol's
                                    // BasicStkId equals the underlying's ServerCode. Records whose
                                    // symbol is not found in quotation data are skipped.
                                    foreach (PositionRecordBase positionBase in oPosition.Positions)
                                    {
                                        OPositionRecord oPositionRecord = positionBase as OPositionRecord;
                                        if (oPositionRecord != null)
                                        {
                                            CNOSymbol symbol = QuotationCenter.QuotCenter.GetSymbol(oPositionRecord.ExchID + oPositionRecord.StkID) as CNOSymbol;
                                            // 确定是否是同标的物
                                            if (symbol != null && symbol.BasicStkId.Equals(CurrentSymbol.BasicStk.ServerCode))
                                            {
                                                lockedQty = lockedQty + oPositionRecord.AssureUsedQty + oPositionRecord.AssureOpeningQty;
                                            }
                                        }
                                    }
                                }
                                // 计算可备兑数量
                                var assureNum = assureQty - lockedQty;
                                // Available cover is the frozen contracts minus the locked ones,
                                // with a floor of zero: 2 minus 1 gives 1, and 2 minus 3 gives 0.
                                CanAssureQty = assureNum < 0 ? 0 : assureNum;
                            }
                        }
                        // 义务仓开平
                        else if (OCFlag.Equals('C'))
                        {
                            // 权利仓开仓备兑开仓
                            if (BSFlag.Equals('B'))
                            {
                                // Buying to close a call looks up the held sell record. It offers
                                // that record's used covered quantity minus the quantity frozen
                                // for closing today, with a floor of zero: 5 used and 2 frozen
                                // leaves 3.
                                AssureVisibility = Visibility.Visible;
                                OptionUsedAssureFlagVisibility = Visibility.Visible;
                                OAcctPosition oPosition = CurrentAccount.Position as OAcctPosition;
                                if (oPosition != null)
                                {
                                    string mainRegId = CurrentAccount.GetMainRegIDByExchID(CurrentSymbol.ExchID);
                                    if (mainRegId != null)
                                    {
                                        OPositionRecord oPositionRecord = oPosition.GetOPositionRecord(CurrentSymbol.ExchID, CurrentSymbol.Code, BSFlag.Equals('B') ? 'S' : 'B', OptionUsedAssureFlag, mainRegId, "SPEC");
                                        if (oPositionRecord != null)
                                        {
                                            var assureNum = oPositionRecord.AssureUsedQty - oPositionRecord.AssureTdCloseFrozenQty;
                                            CanAssureQty = assureNum < 0 ? 0 : assureNum;
                                        }
                                    }
                                }
                            }
                        }
                        // ---------------------------历史逻辑----------------------------
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogErrMsg(String.Format("计算可备兑数量错误 {0}", ex.ToString()));
                    }
                }
            }
        }

        /// <summary>
        /// 计算需要使用的金额
        /// </summary>
        private void CalculateAmount()
        {
            // Only open mode uses funds, so the method returns without symbol or account, or when
            // VOCFlag is not 'O', and leaves OccupancyAmt and CanOpenOrCloseQty as they were.
            if (CurrentSymbol == null || CurrentAccount == null || !VOCFlag.Equals('O'))
            {
                return;
            }

            // 委托价格
            double orderprice = 0d;
            // 占用资金
            double occupancyAmt = 0d;
            // An explicit nonzero OrderPrice takes precedence. Otherwise a non-blank MktOrderFlg
            // found in ConstMktPrice gives the strategy price for this side and quantity, and a
            // flag not found there falls back to the last price. The default flag ' ' is
            // whitespace, so with no price entered the working price stays 0.
            if (!Functions.Equal(OrderPrice, 0d))
            {
                orderprice = OrderPrice;
            }
            else
            {
                if (!String.IsNullOrWhiteSpace(MktOrderFlg.ToString()))
                {
                    ConstMktFlag mktFlag;
                    if (Cubic.Trade.OrderPrice.ConstMktPrice.TryGetValue(MktOrderFlg, out mktFlag))
                    {
                        orderprice = Cubic.Trade.OrderPrice.GetStrategyPrice(CurrentSymbol, mktFlag.PriceStrategy, BSFlag, OrderQty).Item1;
                    }
                    else
                    {
                        orderprice = CurrentSymbol.GetLastPrice();
                    }
                }
            }

            if (CurrentAccount.AcctAttribute == 'O')
            {
                OAccountInfo account = CurrentAccount as OAccountInfo;
                if (account != null)
                {
                    // 手续费合计
                    double brokerage = 0d;
                    // Commission for the order: FeeType '0' is a rate on traded value, and any
                    // other type is a fixed fee per contract. With price 0.5, OrderQty 2 and
                    // ContractTimes 10000, a rate of 0.0001 gives 0.5*2*10000*0.0001 = 1, while a
                    // fixed fee of 5 gives 2*5 = 10.
                    OCustCommision commision = account.GetCustCommision(CurrentSymbol.ExchID, CurrentSymbol.ProductID, CurrentSymbol.ContractSerialNo);
                    if (commision != null)
                    {
                        if (commision.FeeType == '0')
                        {
                            brokerage = orderprice * OrderQty * CurrentSymbol.ContractTimes * commision.OpenCloseRate;
                        }
                        else
                        {
                            brokerage = OrderQty * commision.OpenCloseFee;
                        }
                    }
                    // Buying pays the premium plus fees; with the rate example that is 0.5*2*10000
                    // + 1 = 10001. Selling uses the account's option margin for the quantity plus
                    // fees.
                    if (BSFlag.Equals('B'))
                    {
                        // 买开平-占用=成交价*委托数量*每手乘数+手续费
                        occupancyAmt = orderprice * OrderQty * CurrentSymbol.ContractTimes + brokerage;
                    }
                    else
                    {
                        // 卖开平-占用=期权保证金使用金额+手续费
                        var fee = account.GetOptionMarginUsedAmt(CurrentSymbol, OrderQty);
                        occupancyAmt = fee + brokerage;
                    }
                }
            }
            else
            {
                // Any account whose AcctAttribute is not 'O' is treated as a futures account. Only
                // buys get an occupancy here, so a sell leaves it at 0, and the fundable quantity
                // below becomes 0.
                FAccountInfo account = CurrentAccount as FAccountInfo;
                if (account != null)
                {
                    // 手续费合计
                    double brokerage = 0d;
                    FCustCommision commision = account.GetCustCommision(CurrentSymbol.Code, CurrentSymbol.ExchID, CurrentSymbol.ProductID, CurrentSymbol.ContractSerialNo, F_HedgeFlag);
                    if (commision != null)
                    {
                        if (commision.FeeType == '0')
                        {
                            brokerage = orderprice * OrderQty * CurrentSymbol.ContractTimes * commision.OpenCloseRate;
                        }
                        else
                        {
                            brokerage = OrderQty * commision.OpenCloseFee;
                        }
                    }
                    if (BSFlag.Equals('B'))
                    {
                        // 买开平-占用=成交价*委托数量*每手乘数+手续费
                        occupancyAmt = orderprice * OrderQty * CurrentSymbol.ContractTimes + brokerage;
                    }
                }
            }

            // 可开平数量=调整可用资金/（占用/委托数量）
            if (occupancyAmt > 0 && OrderQty > 0)
            {
                // Fundable quantity is usable funds divided by the occupancy per unit, truncated:
                // 50000 / (10001 / 2) = 9.999, which gives 9. A zero occupancy or quantity gives 0
                // rather than dividing by zero.
                CanOpenOrCloseQty = (long)(CurrentAccount.UsableAmt / (occupancyAmt / OrderQty));
            }
            else
            {
                CanOpenOrCloseQty = 0;
            }
            OccupancyAmt = occupancyAmt;
        }

        /// <summary>
        /// 窗体资源加载
        /// </summary>
        protected override void OnResourceLoaded()
        {
            // 用自定义皮肤资源替换系统资源
            if (Resources != null)
            {
                // Looks up a skin dictionary by a key made from StockSimpleOrder's full name and
                // ResourceKey. It copies that dictionary's entries, then its merged dictionaries,
                // into both Resources and DynamicResource. Nothing changes when no dictionary is
                // registered under the key.
                String key = typeof(StockSimpleOrder).FullName + "_" + ResourceKey;
                ResourceDictionary resourceDictionary = ThemeManager.FindResourceDictionaryByKey(key);
                if (resourceDictionary != null)
                {
                    foreach (var skey in resourceDictionary.Keys)
                    {
                        Resources.Add(skey, resourceDictionary[skey]);
                        DynamicResource.Add(skey, resourceDictionary[skey]);
                    }
                    foreach (ResourceDictionary dic in resourceDictionary.MergedDictionaries)
                    {
                        Resources.MergedDictionaries.Add(dic);
                        DynamicResource.MergedDictionaries.Add(dic);
                    }
                }
            }
        }

        /// <summary>
        /// 清理函数
        /// </summary>
        public override void OnDispose()
        {
            // Unhooks the position handlers attached in OptionSimpleOrder_AcctIDChanged before the
            // base cleanup, so position events stop queuing refreshes for this window.
            if (CurrentAccount != null)
            {
                CurrentAccount.Position.PositionChanged -= Position_PositionChanged;
            }
            if (AttachedSAccount != null)
            {
                AttachedSAccount.Position.PositionChanged -= Position_PositionChanged;
            }

            base.OnDispose();
        }

        /// <summary>
        /// 过滤掉非正确的标的物代码
        /// </summary>
        public override void OnTrigger(TriggerInfo source, string name, object value)
        {
            // Drops linked SymbolID values that resolve to a non-option symbol. Values that do not
            // resolve at all, and every other name, go on to the base.
            if (name == "SymbolID" && value != null)
            {
                SymbolBase symbol = Cubic.Business.BusinessCenter.QuotationCenter.GetSymbol(value.ToString());
                if (symbol != null && symbol.SymbolType != SymbolType.Option)
                {
                    return;
                }
            }
            base.OnTrigger(source, name, value);
        }

        /// <summary>
        /// 传入参数变化
        /// </summary>
        private void OptionSimpleOrder_ParametersChanged()
        {
            // Two formats are accepted. A '|' string with at least two fields carries
            // code|side|price|closeFlag, for example "CODE|S|0.25|true". Otherwise the string is
            // split on '^' and needs at least six fields, logonId^exchange^stock^regId^side^hedge,
            // with an optional covered flag as the seventh field and a close flag as the eighth,
            // together describing a position to close.
            if (String.IsNullOrWhiteSpace(Parameters) == false)
            {
                string[] parameterString = Parameters.Split('|');
                if (parameterString != null && parameterString.Length > 1)
                {
                    // 代码
                    if (parameterString.Length >= 1)
                    {
                        // The code is resolved through quotation data and stored as the symbol's
                        // ServerCode. An unknown code leaves SymbolID unchanged.
                        SymbolBase symbol = Cubic.Business.BusinessCenter.QuotationCenter.GetSymbol(parameterString[0]);
                        if (symbol != null)
                        {
                            SymbolID = symbol.ServerCode;
                        }
                    }

                    // 买卖方向
                    if (parameterString.Length >= 2)
                    {
                        // Only an exact "B" or "S" changes the side; any other text keeps the
                        // current side.
                        if ("B".Equals(parameterString[1]))
                        {
                            BSFlag = 'B';
                        }
                        else if ("S".Equals(parameterString[1]))
                        {
                            BSFlag = 'S';
                        }
                    }

                    // 报价&是否市价
                    if (parameterString.Length >= 3)
                    {
                        double price;
                        if (double.TryParse(parameterString[2], out price))
                        {
                            // A parsable price switches to a limit order at once. OrderPrice
                            // itself is set from a pool thread after a 50 ms sleep, through
                            // Dispatcher.Invoke, so the assignment happens after this handler has
                            // returned.
                            MktOrderFlg = ' ';
                            ThreadPool.QueueUserWorkItem(x =>
                            {
                                try
                                {
                                    Thread.Sleep(50);
                                    CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                                    {
                                        OrderPrice = price;
                                    }));
                                }
                                catch (Exception ex)
                                {
                                    LogHelper.LogErrMsg("资产报告延迟刷新界面异常 {0}", ex);
                                }
                            });
                        }
                    }

                    // 是否关闭窗口
                    bool bClose;
                    // The fourth field goes through bool.TryParse, so only "true" or "false", in
                    // any case, take effect.
                    if (parameterString.Length >= 4 && bool.TryParse(parameterString[3], out bClose))
                    {
                        IsCloseWindowAfterSentOrder = bClose;
                    }
                }
                else
                {
                    parameterString = Parameters.Split('^');
                    if (parameterString != null && parameterString.Length >= 6)
                    {
                        OAccountInfo account = null;
                        long logonId;
                        // The first field must parse as a long and name an option account;
                        // otherwise nothing from this string is applied.
                        if (long.TryParse(parameterString[0], out logonId))
                        {
                            account = AccountCenter.Instance.GetAccount<OAccountInfo>(logonId);
                        }
                        if (account != null)
                        {
                            // Exchange and side are the first characters of their fields, so an
                            // empty field in either place throws IndexOutOfRangeException.
                            char exchID = parameterString[1][0];
                            string stkId = parameterString[2];
                            string regId = parameterString[3];
                            char bsType = parameterString[4][0];
                            F_HedgeFlag hedgeFlag = FlagBase<String, F_HedgeFlag>.GetFlag(parameterString[5]);
                            short optionUsedAssureFlag;
                            // A covered flag in the seventh field updates OptionUsedAssureFlag
                            // before the lookup, because it is part of the position key. Without
                            // that field, the current value is used.
                            if (parameterString.Length >= 7 && short.TryParse(parameterString[6], out optionUsedAssureFlag))
                            {
                                OptionUsedAssureFlag = optionUsedAssureFlag;
                            }
                            OPositionRecord oPositionRecord = (account.Position as OAcctPosition).GetOPositionRecord(exchID, stkId, bsType, OptionUsedAssureFlag, regId, "SPEC");
                            if (oPositionRecord != null)
                            {
                                // A found position fills in a close order: the opposite side,
                                // close flag, the position's full usable quantity, its symbol, the
                                // account and the hedge flag.
                                BSFlag = oPositionRecord.BSType == 'B' ? 'S' : 'B';
                                OCFlag = 'C';
                                OrderQty = oPositionRecord.UsableQty;
                                SymbolID = oPositionRecord.ExchID + oPositionRecord.StkID;
                                AcctID = account;
                                F_HedgeFlag = hedgeFlag;

                                // 是否关闭窗口
                                bool bClose;
                                if (parameterString.Length >= 8 && bool.TryParse(parameterString[7], out bClose))
                                {
                                    IsCloseWindowAfterSentOrder = bClose;
                                }
                            }
                        }
                    }
                }
                // Once Parameters is cleared, a later run of this handler finds nothing to apply
                // unless a new string is set.
                Parameters = null;
            }

            // 置各种信息
            SetInformation();
        }

        /// <summary>
        /// 重新加载之前将可用于清空自身的逻辑一并写在这里
        /// </summary>
        private void ClearView()
        {
            // Only the quantity is reset; symbol, account, side and price keep their values.
            OrderQty = 0;
        }

        /// <summary>
        /// SF专用的联动按钮区域
        /// </summary>
        public override bool IsSupportFuncCode(string funccode)
        {
            // Exact, case-sensitive match on the function code.
            return String.Equals("OSimpleOrder", funccode);
        }

        /// <summary>
        /// 开启备兑解锁窗口
        /// </summary>
        public IControlCommand BasicStockFrozenCommand
        {
            get
            {
                // Each read of the property builds a new command.
                return new ControlCommand(cc =>
                {
                    // 开启备兑解锁窗口
                    WindowBase window = Cubic.Wizard.WindowManager.WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.OptionBasicStockFrozenOrder, null, false);

                    if (window != null)
                    {
                        if (AcctID != null && CurrentSymbol != null)
                        {
                            // The frozen-stock window receives
                            // InternalAcctId|ProductID^BasicStkId. Without an account or a
                            // resolved symbol, it opens with no parameters.
                            window.Parameters = String.Format("{0}|{1}^{2}", AcctID.InternalAcctId, CurrentSymbol.ProductID, CurrentSymbol.BasicStkId);
                        }
                        window.Show(this);
                    }
                });
            }
        }

        /// <summary>
        /// 下单事件
        /// </summary>
        public IControlCommand OrderCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    // 下单前校验
                    if (illegal())
                    {
                        // illegal returns true when every check passes, so the order is sent only
                        // then.
                        SendOrder();
                    }
                });
            }
        }

        /// <summary>
        /// 下单前校验
        /// </summary>
        private bool illegal()
        {
            // Checks run in order and stop at the first failure, showing a warning box: symbol,
            // account, a positive price for limit orders, an OCFlag other than ' ', and a positive
            // quantity. The default OCFlag 'A' passes.
            if (CurrentSymbol == null)
            {
                MessageBox.Show("期权代码不存在！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            if (AcctID == null)
            {
                MessageBox.Show("资金账号不存在,无法下单！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            if (MktOrderFlg.Equals(' ') && OrderPrice <= 0d)
            {
                MessageBox.Show("请填写委托价格！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            if (OCFlag.Equals(' '))
            {
                MessageBox.Show("请填写开平仓", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            if (OrderQty <= 0)
            {
                MessageBox.Show("请填写委托数量！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 下单
        /// </summary>
        private void SendOrder()
        {
            if (CurrentSymbol == null)
            {
                MessageBox.Show("商品不存在,无法下单！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            OrderInput orderInput = new OrderInput();
            // One order item is built per click from the current properties. RegID is the
            // account's main registration ID for the symbol's exchange, and StkID uses the
            // symbol's TradeCode.
            orderInput.OrderMode = (int)Trade.OrderMode.Normal; // 申报方式为：0 正常申报
            OrderItem orderItem = new OrderItem();
            orderItem.OrderTypeFlag = "2"; // 交易委托
            orderItem.OrderTypeDetailFlag = "20";
            orderItem.InternalAcctId = AcctID.InternalAcctId;
            orderItem.BSType = BSFlag;
            orderItem.RegID = AcctID.GetMainRegIDByExchID(CurrentSymbol.ExchID);
            orderItem.MktOrderFlag = MktOrderFlg;
            orderItem.OrderPrice = OrderPrice;
            orderItem.ExchID = CurrentSymbol.ExchID;
            orderItem.OrderQty = OrderQty;
            orderItem.StkID = CurrentSymbol.TradeCode;
            orderItem.OCFlag = OCFlag;
            // The match condition and the covered flag are sent only while their controls are
            // visible. The order content therefore follows the last SetControlStatus and
            // GetAssureQty results.
            if (F_MatchConditionVisibility == Visibility.Visible)
            {
                orderItem.F_MatchCondition = SelectedF_MatchCondition.InteriorId;
            }
            if (OptionUsedAssureFlagVisibility == Visibility.Visible)
            {
                orderItem.OptionUsedAssureFlag = OptionUsedAssureFlag;
            }
            orderItem.HedgeFlag = F_HedgeFlag;
            orderInput.OrderList.Add(orderItem.ToRealPriceItem());

            // TradeConfirmation.SentOrder receives this window as owner. A non-null response,
            // together with the user's clear-after-send setting, resets the quantity.
            OrderResponse response = TradeConfirmation.SentOrder(orderInput, TradeType.Option, this);

            // 如果下单成功，并且设置下单成功后清空界面，那么清空界面
            if (response != null && MyConfig.BasicTrade.TradeWindow.IsRemoveInfoAfterSentOrder)
            {
                ClearView();
            }

            // 发送完毕关闭页面
            if (IsCloseWindowAfterSentOrder)
            {
                // Closing is queued whenever the flag is set, whatever the response was.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    Close();
                }));
            }
        }

        /// <summary>
        /// 清空界面数据
        /// </summary>
        public IControlCommand ClearCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    ClearView();
                });
            }
        }

        /// <summary>
        /// 委托数量获取委托可下数量
        /// </summary>
        public Func<Tuple<bool, long, int, long, bool>> GetTotalQty
        {
            get
            {
                // Each read returns a new delegate that, when called, estimates the orderable
                // quantity at the price OrderPrice.GetPrice gives for the current flag, price and
                // side. In both branches the tuple's fourth and fifth items are 0 and false. A
                // missing symbol or account, or an exception, yields (false, 0, 0, 0, false).
                return new Func<Tuple<bool, long, int, long, bool>>(() =>
                {
                    // <true表示获取到了,可下委托数, 最小委托数量, 持仓类型F_MarginType,备兑委托可下数量,是否持有备兑合约>
                    Tuple<bool, long, int, long, bool> result = new Tuple<bool, long, int, long, bool>(false, 0, 0, 0, false);
                    try
                    {
                        // 交易代码
                        SymbolBase Symbol = Cubic.Business.BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
                        if (Symbol != null && AcctID != null)
                        {
                            if (AcctID is OAccountInfo)
                            {
                                // 策略价格
                                double price = Cubic.Trade.OrderPrice.GetPrice(Symbol, MktOrderFlg, OrderPrice, BSFlag);
                                long residueQty = (AcctID as OAccountInfo).GetOptionEstimateQty(BSFlag, OCFlag, OptionUsedAssureFlag, Symbol, price);
                                result = new Tuple<bool, long, int, long, bool>(true, residueQty, Symbol.MinLimitOrderQty, 0, false);
                            }
                            else if (AcctID != null)
                            {
                                // 策略价格
                                double price = Cubic.Trade.OrderPrice.GetPrice(Symbol, MktOrderFlg, OrderPrice, BSFlag);
                                // Accounts that are not OAccountInfo are cast to FAccountInfo,
                                // whose estimate takes no covered flag.
                                long residueQty = (AcctID as FAccountInfo).GetOptionEstimateQty(BSFlag, OCFlag, Symbol, price);
                                result = new Tuple<bool, long, int, long, bool>(true, residueQty, Symbol.MinLimitOrderQty, 0, false);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogErrMsg("取数量异常 {0}", ex);
                    }
                    return result;
                });
            }
        }
    }
}
