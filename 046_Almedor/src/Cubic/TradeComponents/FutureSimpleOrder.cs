/*
 * A futures quick-order window. It resolves the selected contract and futures account, then picks
 * a horizontal or vertical order template from the exchange code. It keeps the open/close and
 * hedge flags, and recomputes the usable quantity, order amount and live position whenever price,
 * amount, side, flags, account or positions change. CurrentSymbol and AccountInfo hold the
 * resolved objects, and every calculation checks them first. The constructor wires only the
 * account, hedge and price-type handlers; OnFirstActived attaches the rest, runs the symbol
 * handler and applies pending Parameters. OrderCommand validates through illegal and then sends a
 * single order item through TradeConfirmation.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cubic;
using Cubic.Business;
using Cubic.Config;
using Cubic.Config.User;
using QuadeRia.Controls;
using Cubic.Quotation;
using Cubic.Wizard;
using Cubic.Account;
using QuadeRia.Common.Helpers;
using QuadeRia.Common;
using Cubic.GlobalInfo;
using QuadeRia.Common.Core;
using Cubic.Account.Position;
using QuadeRia.Common.Utils;
using System.Windows.Threading;

namespace Cubic.TradeComponents
{
    /// <summary>
    /// Interaction logic for FutureSimpleOrder.xaml
    /// </summary>
    public class FutureSimpleOrder : WindowBase
    {
        /// <summary>
        /// User trade settings read in the constructor; SendOrder reads IsRemoveInfoAfterSentOrder
        /// from them. They are not loaded when the constructor returns early in design mode or off
        /// the main thread.
        /// </summary>
        private TradeSetting MyConfig;

        /// <summary>
        /// Resolved contract for SymbolID, written only by the symbol handler; it is null when the
        /// ID is blank, unknown or not a futures contract. SetTemplate, SetAmount, SetBaseInfo and
        /// illegal all treat null as nothing to trade.
        /// </summary>
        private SymbolBase CurrentSymbol;

        /// <summary>
        /// Futures view of AcctID that owns the PositionChanged subscription; each place that
        /// reassigns it unsubscribes the current instance first and subscribes again afterwards.
        /// </summary>
        private FAccountInfo AccountInfo;

        /// <summary>
        /// 证券ID
        /// </summary>
        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }
        /// <summary>
        /// SymbolIDChanged is attached only in OnFirstActived, so a symbol set before first
        /// activation is picked up by the explicit handler call made there.
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty =
            DependencyProperty.Register("SymbolID", typeof(string), typeof(FutureSimpleOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public event PropertyChangedHandler SymbolIDChanged;

        /// <summary>
        /// 买入卖出B S
        /// </summary>
        public char BSFlag
        {
            get { return (char)GetValue(BSFlagProperty); }
            set { SetValue(BSFlagProperty, value); }
        }
        /// <summary>
        /// Defaults to 'B'. The close form of Parameters sets it opposite to the held record's
        /// side, and BSFlag changes also restyle the window through ThemeHelper.
        /// </summary>
        public static readonly DependencyProperty BSFlagProperty =
            DependencyProperty.Register("BSFlag", typeof(char), typeof(FutureSimpleOrder), new FrameworkPropertyMetadata('B', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public event PropertyChangedHandler BSFlagChanged;

        /// <summary>
        /// Amount 数量  实体 双向绑定
        /// </summary>
        public long Amount
        {
            get { return (long)GetValue(AmountProperty); }
            set { SetValue(AmountProperty, value); }
        }
        /// <summary>
        /// Starts at 0, but the constructor, SetTemplate and ClearView all overwrite it with the
        /// configured default futures amount. SetAmount reruns on every change because the amount
        /// feeds GetOCFlag and GetOrderAmount.
        /// </summary>
        public static readonly DependencyProperty AmountProperty =
            DependencyProperty.Register("Amount", typeof(long), typeof(FutureSimpleOrder), new FrameworkPropertyMetadata((long)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public event PropertyChangedHandler AmountChanged;

        /// <summary>
        /// 账户ID 拆出来 取帐号绑定
        /// </summary>
        public AccountInfo AcctID
        {
            get { return (AccountInfo)GetValue(AcctIDProperty); }
            set { SetValue(AcctIDProperty, value); }
        }
        /// <summary>
        /// Only an FAccountInfo value updates AccountInfo. Its handler is attached in the
        /// constructor, so account changes are tracked even before first activation.
        /// </summary>
        public static readonly DependencyProperty AcctIDProperty =
            DependencyProperty.Register("AcctID", typeof(AccountInfo), typeof(FutureSimpleOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler AcctIDChanged;

        /// <summary>
        /// 动态价格
        /// </summary>
        public double Price
        {
            get { return (double)GetValue(PriceProperty); }
            set { SetValue(PriceProperty, value); }
        }
        /// <summary>
        /// PriceChanged skips values at or below zero, so a cleared price keeps the previous usable
        /// figures until another input changes.
        /// </summary>
        public static readonly DependencyProperty PriceProperty =
            DependencyProperty.Register("Price", typeof(double), typeof(FutureSimpleOrder), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler PriceChanged;


        /// <summary>
        /// 市价标志(如果为‘ ’则按用户填写的价格下单)
        /// </summary>
        public char MktOrderFlg
        {
            get { return (char)GetValue(MktOrderFlgProperty); }
            set { SetValue(MktOrderFlgProperty, value); }
        }
        /// <summary>
        /// Non-blank values are looked up in ConstMktPrice to estimate an order price. The value
        /// 'A' additionally hides the expand, stop-price and match-condition areas.
        /// </summary>
        public static readonly DependencyProperty MktOrderFlgProperty =
            DependencyProperty.Register("MktOrderFlg", typeof(char), typeof(FutureSimpleOrder), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler MktOrderFlgChanged;
        


        /// <summary>
        /// 默认控制按钮显示
        /// </summary>
        public Visibility ButtonVisibility
        {
            get { return (Visibility)GetValue(ButtonVisibilityProperty); }
            set { SetValue(ButtonVisibilityProperty, value); }
        }
        public static readonly DependencyProperty ButtonVisibilityProperty =
            DependencyProperty.Register("ButtonVisibility", typeof(Visibility), typeof(FutureSimpleOrder), new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public event PropertyChangedHandler ButtonVisibilityChanged;

        /// <summary>
        /// 点击了下单后是否关闭所在窗口 单下单窗口使用
        /// </summary>
        public bool IsCloseWindowAfterSentOrder
        {
            get { return (bool)GetValue(IsCloseWindowAfterSentOrderProperty); }
            set { SetValue(IsCloseWindowAfterSentOrderProperty, value); }
        }
        /// <summary>
        /// Set from the fourth '|' field or the seventh '^' field of Parameters. When true,
        /// SendOrder posts Close after sending, whatever the send result was.
        /// </summary>
        public static readonly DependencyProperty IsCloseWindowAfterSentOrderProperty =
            DependencyProperty.Register("IsCloseWindowAfterSentOrder", typeof(bool), typeof(FutureSimpleOrder), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));


        public event PropertyChangedHandler IsCloseWindowAfterSentOrderChanged;
        
        /// <summary>
        /// 开平标志
        /// </summary>
        public char OCFlag
        {
            get { return (char)GetValue(OCFlagProperty); }
            set { SetValue(OCFlagProperty, value); }
        }
        /// <summary>
        /// The default 'A' lets SetAmount ask the account for the effective flag. SetTemplate
        /// resets it to 'O' for exchange codes 'D', 'S' and 'Z' and to 'A' for all others, and the
        /// close form sets 'T', 'Y' or 'C'.
        /// </summary>
        public static readonly DependencyProperty OCFlagProperty =
            DependencyProperty.Register("OCFlag", typeof(char), typeof(FutureSimpleOrder), new FrameworkPropertyMetadata('A', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler OCFlagChanged;



        /// <summary>
        /// 详细按钮可见性 默认不显示
        /// </summary>
        public Visibility IsDetailButtonShow
        {
            get { return (Visibility)GetValue(IsDetailButtonShowProperty); }
            set { SetValue(IsDetailButtonShowProperty, value); }
        }
        public static readonly DependencyProperty IsDetailButtonShowProperty =
            DependencyProperty.Register("IsDetailButtonShow", typeof(Visibility), typeof(FutureSimpleOrder), new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler IsDetailButtonChanged;

        /// <summary>
        /// 整体界面默认可见
        /// </summary>
        public Visibility IsVisibility
        {
            get { return (Visibility)GetValue(IsVisibilityProperty); }
            set { SetValue(IsVisibilityProperty, value); }
        }
        public static readonly DependencyProperty IsVisibilityProperty =
            DependencyProperty.Register("IsVisibility", typeof(Visibility), typeof(FutureSimpleOrder), new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler IsVisibilityChanged;

        /// <summary>
        /// 投机保值标志 默认投机
        /// </summary>
        public F_HedgeFlag F_HedgeFlag
        {
            get { return (F_HedgeFlag)GetValue(F_HedgeFlagProperty); }
            set { SetValue(F_HedgeFlagProperty, value); }
        }
        /// <summary>
        /// SetTemplate resets this to SPEC on every contract change. It feeds the register ID
        /// lookup in SendOrder and every quantity and amount query.
        /// </summary>
        public static readonly DependencyProperty F_HedgeFlagProperty =
            DependencyProperty.Register("F_HedgeFlag", typeof(F_HedgeFlag), typeof(FutureSimpleOrder), new FrameworkPropertyMetadata(F_HedgeFlag.SPEC, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler F_HedgeFlagChanged;

        /// <summary>
        /// 期货条件单触发条件
        /// </summary>
        public GlobalConst SelectedF_MatchCondition
        {
            get { return (GlobalConst)GetValue(SelectedF_MatchConditionProperty); }
            set { SetValue(SelectedF_MatchConditionProperty, value); }
        }
        /// <summary>
        /// SendOrder passes its InteriorId to SetFuturePriceCondition as the condition, or an empty
        /// string when nothing is selected.
        /// </summary>
        public static readonly DependencyProperty SelectedF_MatchConditionProperty =
            DependencyProperty.Register("SelectedF_MatchCondition", typeof(GlobalConst), typeof(FutureSimpleOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler SelectedF_MatchConditionChanged;
                
        /// <summary>
        /// 期货条件单控制面板控制条件触发条件可见性
        /// </summary>
        public Visibility F_MatchConditionVisibility
        {
            get { return (Visibility)GetValue(F_MatchConditionVisibilityProperty); }
            set { SetValue(F_MatchConditionVisibilityProperty, value); }
        }
        public static readonly DependencyProperty F_MatchConditionVisibilityProperty =
            DependencyProperty.Register("F_MatchConditionVisibility", typeof(Visibility), typeof(FutureSimpleOrder), new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler F_MatchConditionVisibilityChanged;

        /// <summary>
        ///  期货条件单 委托类型 限价/市价
        /// </summary>
        public GlobalConst SelectedF_OrderPriceType
        {
            get { return (GlobalConst)GetValue(SelectedF_OrderPriceTypeProperty); }
            set { SetValue(SelectedF_OrderPriceTypeProperty, value); }
        }
        /// <summary>
        /// Its handler is attached in the constructor, and its InteriorId decides whether the
        /// stop-price or the match-condition area is shown.
        /// </summary>
        public static readonly DependencyProperty SelectedF_OrderPriceTypeProperty =
            DependencyProperty.Register("SelectedF_OrderPriceType", typeof(GlobalConst), typeof(FutureSimpleOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler SelectedF_OrderPriceTypeChanged;
        
        /// <summary>
        /// 止损/止损限价价格
        /// </summary> 
        public double StopPrice
        {
            get { return (double)GetValue(StopPriceProperty); }
            set { SetValue(StopPriceProperty, value); }
        }
        /// <summary>
        /// Passed to SetFuturePriceCondition. SendOrder treats a visible stop-price area as marking
        /// a conditional order.
        /// </summary>
        public static readonly DependencyProperty StopPriceProperty =
            DependencyProperty.Register("StopPrice", typeof(double), typeof(FutureSimpleOrder), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler StopPriceChanged;

        /// <summary>
        /// 止损止损限价 价格区域 参考模版设置
        /// </summary>
        public Visibility StopPriceVisibility
        {
            get { return (Visibility)GetValue(StopPriceVisibilityProperty); }
            set { SetValue(StopPriceVisibilityProperty, value); }
        }
        public static readonly DependencyProperty StopPriceVisibilityProperty =
            DependencyProperty.Register("StopPriceVisibility", typeof(Visibility), typeof(FutureSimpleOrder), new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler StopPriceVisibilityChanged;

        /// <summary>
        /// 期货插件增加额外功能区域  可以动态控制里面的条件单界面显示/隐藏
        /// </summary>
        public Visibility FutureExpandItemVisibility
        {
            get { return (Visibility)GetValue(FutureExpandItemVisibilityProperty); }
            set { SetValue(FutureExpandItemVisibilityProperty, value); }
        }
        public static readonly DependencyProperty FutureExpandItemVisibilityProperty =
            DependencyProperty.Register("FutureExpandItemVisibility", typeof(Visibility), typeof(FutureSimpleOrder), new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler FutureExpandItemVisibilityChanged;

        public string SupportExch
        {
            get { return (string)GetValue(SupportExchProperty); }
            set { SetValue(SupportExchProperty, value); }
        }
        public static readonly DependencyProperty SupportExchProperty =
            DependencyProperty.Register("SupportExch", typeof(string), typeof(FutureSimpleOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler SupportExchChanged;

        /// <summary>
        /// 最大可操作资金
        /// </summary>
        public double UsabelAmt
        {
            get { return (double)GetValue(UsableAmtProperty); }
            set { SetValue(UsableAmtProperty, value); }
        }
        /// <summary>
        /// Order amount from GetOrderAmount. It is reset to 0 at the start of each recalculation
        /// and is filled in only on the opening path.
        /// </summary>
        public static readonly DependencyProperty UsableAmtProperty =
            DependencyProperty.Register("UsableAmt", typeof(double), typeof(FutureSimpleOrder), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// 最大可操作数量
        /// </summary>
        public long? UsabelQty
        {
            get { return (long?)GetValue(UsableQtyProperty); }
            set { SetValue(UsableQtyProperty, value); }
        }
        /// <summary>
        /// Null marks a quantity not yet computed after a symbol change. SetAmount then writes 0
        /// and replaces it with GetMaxOpenQty on the opening path or with GetUsableQty otherwise.
        /// </summary>
        public static readonly DependencyProperty UsableQtyProperty =
            DependencyProperty.Register("UsableQty", typeof(long?), typeof(FutureSimpleOrder), new FrameworkPropertyMetadata((long)1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
   
        /// <summary>
        /// 开平仓标志
        /// </summary>
        public char FOCFlag
        {
            get { return (char)GetValue(FOCFlagProperty); }
            set { SetValue(FOCFlagProperty, value); }
        }
        /// <summary>
        /// Effective flag computed by SetAmount from OCFlag. It keeps its previous value when
        /// OCFlag holds anything other than 'O', 'C', 'T', 'Y' or 'A'.
        /// </summary>
        public static readonly DependencyProperty FOCFlagProperty =
            DependencyProperty.Register("FOCFlag", typeof(char), typeof(FutureSimpleOrder), new FrameworkPropertyMetadata('O', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler FOCFlagChanged;


        /// <summary>
        /// 控件水平/垂直 View 模版控制
        /// </summary>
        public System.Windows.Controls.Orientation Orientation
        {
            get { return (System.Windows.Controls.Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }
        /// <summary>
        /// Selects the Horizontal or Vertical template family in SetTemplate and OnFirstActived.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(Orientation), typeof(FutureSimpleOrder), new FrameworkPropertyMetadata(Orientation.Vertical, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler OrientationChanged;

        /// <summary>
        /// 当前持仓数量
        /// </summary>
        public long CurrentPositionQty
        {
            get { return (long)GetValue(CurrentPositionQtyProperty); }
            set { SetValue(CurrentPositionQtyProperty, value); }
        }
        /// <summary>
        /// Filled from GetRealTimePositionQty at the end of each SetBaseInfo run that has both an
        /// account and a contract.
        /// </summary>
        public static readonly DependencyProperty CurrentPositionQtyProperty =
            DependencyProperty.Register("CurrentPositionQty", typeof(long), typeof(FutureSimpleOrder), new FrameworkPropertyMetadata((long)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler CurrentPositionQtyChanged;

        public FutureSimpleOrder()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("FutureSimpleOrder.xaml", UriKind.Relative));
            // Design-time and off-main-thread instances stop after loading the markup, so they get
            // no config, no default amount and no handlers.
            if (ViewHelper.IsInDesignMode || false == QuadeRia.Common.ApplicaionHelper.IsInMainThread) return;
            ConfigTool.GetNodeInUserConfig(out MyConfig);
            // Only these three handlers are attached here; OnFirstActived attaches the remaining
            // ones.
            this.SelectedF_OrderPriceTypeChanged += FutureSimpleOrder_SelectedF_OrderPriceTypeChanged;
            this.Amount = GlobalContext.UserContext.CommonAmountSetting.FutureAmountSetting.DefaultAmount;
            this.AcctIDChanged += FutureSimpleOrder_AcctIDChanged;
            this.F_HedgeFlagChanged += FutureSimpleOrder_F_HedgeFlagChanged;
    
        }

        /// <summary>
        /// Recomputes the usable figures, because every account query takes the hedge flag.
        /// </summary>
        void FutureSimpleOrder_F_HedgeFlagChanged()
        {
            SetAmount();
        }

        /// <summary>
        /// Moves the position subscription to the newly selected futures account and recomputes.
        /// Unsubscribing the old instance first keeps a single handler per position object.
        /// </summary>
        void FutureSimpleOrder_AcctIDChanged()
        {
            if (AccountInfo != null)
                AccountInfo.Position.PositionChanged -= Position_PositionChanged;

            if (AcctID != null && AcctID is FAccountInfo)
            {
                AccountInfo = AcctID as FAccountInfo;
            }

            if (AccountInfo != null)
                AccountInfo.Position.PositionChanged += Position_PositionChanged;

            SetAmount();
        }

        /// <summary>
        /// Quotation-only updates are ignored. Real position changes are posted asynchronously to
        /// the common dispatcher, so SetAmount, which writes dependency properties, runs on the
        /// dispatcher thread.
        /// </summary>
        void Position_PositionChanged(object sender, PositionChangeArgs e)
        {
            if (e.IsOnlyQuotation)
                return;

            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                SetAmount();
            }));
        }

        /// <summary>
        /// A blank flag shows the expand and match-condition areas and returns without recomputing.
        /// 'A' hides the expand, stop-price and match-condition areas. Any other flag shows the
        /// expand area and reapplies the price-type rule. Both non-blank cases end in SetAmount.
        /// </summary>
        void FutureSimpleOrder_MktOrderFlgChanged()
        {
            if (String.IsNullOrWhiteSpace(MktOrderFlg.ToString().Trim()))
            {
                FutureExpandItemVisibility = Visibility.Visible;
                F_MatchConditionVisibility = Visibility.Visible;
                return;
            }
            else if (MktOrderFlg == 'A')
            {
                this.FutureExpandItemVisibility = Visibility.Collapsed;
                StopPriceVisibility = Visibility.Collapsed;
                F_MatchConditionVisibility = Visibility.Collapsed;

            }
            else
            {
                FutureExpandItemVisibility = Visibility.Visible;
                // Reapplies the LIMIT/other visibility rule, because an earlier 'A' may have
                // hidden the stop-price and match-condition areas.
                FutureSimpleOrder_SelectedF_OrderPriceTypeChanged();
            }
            SetAmount();
        }

        /// <summary>
        /// Does nothing when no price type is selected. InteriorId "LIMIT" hides the stop price and
        /// shows the match condition; any other id does the reverse.
        /// </summary>
        void FutureSimpleOrder_SelectedF_OrderPriceTypeChanged()
        {
            if (SelectedF_OrderPriceType == null) return;
            if (SelectedF_OrderPriceType.InteriorId == "LIMIT")
            {
                StopPriceVisibility = Visibility.Collapsed;
                F_MatchConditionVisibility = Visibility.Visible;
            }
            else
            {
                StopPriceVisibility = Visibility.Visible;
                F_MatchConditionVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Copies every entry and every merged dictionary of the theme dictionary found under the
        /// composed key into both Resources and DynamicResource.
        /// </summary>
        protected override void OnResourceLoaded()
        {
            if (Resources != null)
            {
                string key = typeof(StockSimpleOrder).FullName + "_" + ResourceKey;

                ResourceDictionary resource = ThemeManager.FindResourceDictionaryByKey(key);
                if (resource != null)
                {
                    foreach (var k in resource.Keys)
                    {
                        Resources.Add(k, resource[k]);
                        DynamicResource.Add(k, resource[k]);
                    }
                    foreach (var md in resource.MergedDictionaries)
                    {
                        Resources.MergedDictionaries.Add(md);
                        DynamicResource.MergedDictionaries.Add(md);
                    }
                }
            }
        }

        /// <summary>
        /// 根据交易所及水平/垂直方向选择下单模版
        /// </summary>
        /// <returns></returns>
        private bool SetTemplate()
        {
            // Returns false without touching the template when no futures contract is resolved;
            // the symbol handler then skips its focus step.
            if (CurrentSymbol == null) return false;

            // Cleared before the template swap; SetAmount at the end fills them in again.
            this.UsabelQty = null;
            this.UsabelAmt = 0;

            if (AccountInfo != null)
                AccountInfo.Position.PositionChanged -= Position_PositionChanged;

            // The exchange code picks the template. For example, 'Z' with Horizontal orientation
            // gives HorizontalSimpleFutureZTemplate and OCFlag 'O'. 'F' and any unlisted code use
            // the F templates with OCFlag 'A'.
            if (CurrentSymbol.ExchID == 'D')
            {
                if (Orientation == System.Windows.Controls.Orientation.Horizontal)
                    base.TemplateKey = "HorizontalSimpleFutureDTemplate";
                else
                    base.TemplateKey = "VerticalSimpleFutureDTemplate";
                OCFlag = 'O';
            }
            else if (CurrentSymbol.ExchID == 'S')
            {
                if (Orientation == System.Windows.Controls.Orientation.Horizontal)
                    base.TemplateKey = "HorizontalSimpleFutureSTemplate";
                else
                    base.TemplateKey = "VerticalSimpleFutureSTemplate";
                OCFlag = 'O';
            }
            else if (CurrentSymbol.ExchID == 'Z')
            {
                if (Orientation == System.Windows.Controls.Orientation.Horizontal)
                    base.TemplateKey = "HorizontalSimpleFutureZTemplate";
                else
                    base.TemplateKey = "VerticalSimpleFutureZTemplate";
                OCFlag = 'O';
            }
            else if (CurrentSymbol.ExchID == 'F')
            {
                if (Orientation == System.Windows.Controls.Orientation.Horizontal)
                    base.TemplateKey = "HorizontalSimpleFutureFTemplate";
                else
                    base.TemplateKey = "VerticalSimpleFutureFTemplate";
                OCFlag = 'A';
            }
            else
            {
                if (Orientation == System.Windows.Controls.Orientation.Horizontal)
                    base.TemplateKey = "HorizontalSimpleFutureFTemplate";
                else
                    base.TemplateKey = "VerticalSimpleFutureFTemplate";
                OCFlag = 'A';
            }

            //数量设置为配置项中的数量
            Amount = GlobalContext.UserContext.CommonAmountSetting.FutureAmountSetting.DefaultAmount ;
            // These resets run on every contract change. OCFlag, Amount and F_HedgeFlag each have
            // a change handler that calls SetAmount, and SetAmount also runs once more explicitly
            // below.
            F_HedgeFlag = F_HedgeFlag.SPEC;

            // Refreshes AccountInfo from AcctID the same way AcctIDChanged does, before
            // subscribing again.
            if (AcctID != null && AcctID is FAccountInfo)
            {
                AccountInfo = AcctID as FAccountInfo;
            }

            if (AccountInfo != null)
                AccountInfo.Position.PositionChanged += Position_PositionChanged;

            SetAmount();

            return true;
        }

        /// <summary>
        /// Passes the side to ThemeHelper as a string for side-dependent styling, then recomputes,
        /// because usable quantity and GetOCFlag both depend on the side.
        /// </summary>
        private void FutureSimpleOrder_BSFlagChanged()
        {
            ThemeHelper.SetBSFlag(this, BSFlag.ToString());

            SetAmount();
        }

        /// <summary>
        /// 证券代码联动消息 非期货合约不处理
        /// </summary>
        /// <param name="source"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public override void OnTrigger(TriggerInfo source, string name, object value)
        {
            // Linkage messages for a known symbol that is not a futures contract are dropped.
            // Unknown symbols and all other names pass to the base handler.
            if (name == "SymbolID" && value != null)
            {
                var symbol = BusinessCenter.QuotationCenter.GetSymbol(value.ToString());
                if (null != symbol && symbol.SymbolType != SymbolType.Future)
                    return;
            }
            base.OnTrigger(source, name, value);
        }
        /// <summary>
        /// 析构时 销毁持仓相关委托
        /// </summary>
        public override void OnDispose()
        {
            // Drops the position subscription, so the account's position object no longer calls
            // into this window.
            if (AccountInfo != null)
                AccountInfo.Position.PositionChanged -= Position_PositionChanged;

            base.OnDispose();
        }

        /// <summary>
        /// Applies the one-shot Parameters string in one of two formats and then clears it. A
        /// string with '|' and at least two fields reads symbol|side|price|close; for example
        /// "X|S|3500.5|true" sets SymbolID to X's server code, BSFlag 'S', a limit price of 3500.5
        /// and close-after-send. Any other string is read as a '^' position-close form.
        /// </summary>
        private void FutureSimpleOrder_ParametersChanged()
        {
            if (!string.IsNullOrWhiteSpace(this.Parameters) )
            {
                var symbol = this.Parameters.Split('|');
                // A string without '|' splits into one element and so falls through to the '^'
                // branch.
                if (symbol != null && symbol.Length > 1)
                {
                    if (symbol.Length >= 1)
                    {
                        var commSymbol = BusinessCenter.QuotationCenter.GetSymbol(symbol[0]);
                        if (commSymbol != null)
                            this.SymbolID = commSymbol.ServerCode;
                    }
                    if (symbol.Length >= 2)
                    {
                        if ("B".Equals(symbol[1]))
                            this.BSFlag = 'B';
                        else if ("S".Equals(symbol[1]))
                            this.BSFlag = 'S';
                    }
                    if (symbol.Length >= 3)
                    {
                        double priceD = 0.0;
                        if (double.TryParse(symbol[2], out priceD))
                        {
                            // The market flag is blanked at once so the parsed value is used as a
                            // limit price. Price itself is written about 50 ms later from a pool
                            // thread through a synchronous dispatcher call, and exceptions there
                            // are only logged.
                            this.MktOrderFlg = ' ';
                            ThreadPool.QueueUserWorkItem(x =>
                            {
                                try
                                {
                                    Thread.Sleep(50);
                                    CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                                    {
                                        Price = priceD;
                                    }));
                                }
                                catch (Exception ex)
                                {
                                    LogHelper.LogErrMsg("资产报告延迟刷新界面异常 {0}", ex);
                                }
                            });
                        }
                    }
                    if (symbol.Length >= 4)
                    {
                        bool tempBool = false;
                        if (bool.TryParse(symbol[3], out tempBool))
                        {
                            this.IsCloseWindowAfterSentOrder = tempBool;
                        }
                    }

                }
                else
                {
                    // The fields are account ID, flag char, stock ID, side type, hedge char, hedge
                    // flag text and an optional close flag. Fewer than six fields, or an
                    // unparsable or non-futures account, change nothing apart from clearing
                    // Parameters.
                    var para = this.Parameters.Split('^');
                    if (para != null && para.Length >= 6)
                    {
                        FAccountInfo account = null;
                        long acctId = 0;
                        if (long.TryParse(para[0], out acctId))
                        {
                            account = AccountCenter.Instance.GetAccount(acctId) as FAccountInfo;
                        }

                        if (account != null)
                        {
                            var ocFlag = para[1][0];
                            var stkId = para[2];
                            var bsType = para[3];
                            var hedgeFlag = para[4][0];
                            Cubic.Account.F_HedgeFlag f_HedgeFlag = FlagBase<string, Cubic.Account.F_HedgeFlag>.GetFlag(para[5]);
                            // GetFutureRecord locates the held position matching these fields;
                            // when none matches, no property is changed.
                            var record = (account.Position as FAcctPosition).GetFutureRecord(stkId, ocFlag, bsType, hedgeFlag, f_HedgeFlag);

                            if (record != null)
                            {
                                // SymbolID is set first because its handler runs SetTemplate,
                                // which resets OCFlag, Amount and F_HedgeFlag; the assignments
                                // after it override those defaults.
                                this.SymbolID = string.Concat(record.ExchID, record.StkID);
                                this.AcctID = account;
                                // The side is the opposite of the record's side: a 'B' record
                                // gives 'S', and anything else gives 'B'.
                                this.BSFlag = record.BSType == 'B' ? 'S' : 'B';
                                // Example: TdUsableQty 3 and YdUsableQty 5 give OCFlag 'T' with
                                // Amount 3 on exchange 'S'. On 'S' with TdUsableQty 0 the result
                                // is 'Y' with Amount 5. On any other exchange it is 'C' with
                                // Amount 8.
                                if (record.ExchID == 'S')
                                {
                                    if (record.TdUsableQty > 0)
                                    {
                                        this.OCFlag = 'T';
                                        this.Amount = record.TdUsableQty;
                                    }
                                    else
                                    {
                                        this.OCFlag = 'Y';
                                        this.Amount = record.YdUsableQty;
                                    }
                                }
                                else
                                {
                                    this.OCFlag = 'C';
                                    this.Amount = record.TdUsableQty + record.YdUsableQty;
                                }

                                // Restores the record's hedge flag after SetTemplate reset it to
                                // SPEC during the SymbolID change.
                                this.F_HedgeFlag = f_HedgeFlag;
                                if (para.Length >= 7)
                                {
                                    bool tempBool = false;
                                    if (bool.TryParse(para[6], out tempBool))
                                    {
                                        this.IsCloseWindowAfterSentOrder = tempBool;
                                    }
                                }
                            }
                        }
                    }
                }

                // A null Parameters fails the blank check above, so any re-entry through
                // ParametersChanged does nothing.
                this.Parameters = null;
            }
        }

     

        /// <summary>
        /// The F template chosen here stays on screen when no futures contract resolves, because
        /// SetTemplate leaves TemplateKey alone in that case. The symbol handler call may then
        /// switch to an exchange-specific template.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();

            if (Orientation == System.Windows.Controls.Orientation.Horizontal)
                TemplateKey = "HorizontalSimpleFutureFTemplate";
            else if (Orientation == System.Windows.Controls.Orientation.Vertical)
                TemplateKey = "VerticalSimpleFutureFTemplate";

            // Pending parameters are applied after the change handlers below are attached and
            // after the first template selection, so the template defaults do not overwrite them.
            BSFlagChanged += FutureSimpleOrder_BSFlagChanged;
            this.ParametersChanged += FutureSimpleOrder_ParametersChanged;
            SymbolIDChanged += HorizontalFuturePanel_SymbolIDChanged;
            AmountChanged += FutureSimpleOrder_AmountChanged;
            OCFlagChanged += FutureSimpleOrder_OCFlagChanged;
            MktOrderFlgChanged += FutureSimpleOrder_MktOrderFlgChanged;
            this.PriceChanged += FutureSimpleOrder_PriceChanged;

            ThemeHelper.SetBSFlag(this, BSFlag.ToString());

            HorizontalFuturePanel_SymbolIDChanged();

            FutureSimpleOrder_ParametersChanged();
        }

        void FutureSimpleOrder_PriceChanged()
        {
            // Non-positive prices skip recalculation; GetRefreshByPrice would return zero figures
            // for them anyway.
            if (Functions.LessThenOrEqual(this.Price, 0))
                return;
            SetAmount();
        }

        void FutureSimpleOrder_OCFlagChanged()
        {
            SetAmount();
        }

        /// <summary>
        /// Resets the usable figures, maps OCFlag to FOCFlag and hands over to SetBaseInfo. 'O',
        /// 'C', 'T' and 'Y' copy straight through, while 'A' takes whatever GetOCFlag returns for
        /// the contract, side, amount and hedge flag. Exceptions are logged with their message
        /// only.
        /// </summary>
        private void SetAmount()
        {
            try
            {
                UsabelAmt = 0;
                UsabelQty = 0;
                if (AccountInfo == null || CurrentSymbol == null)
                    return;

                if (OCFlag == 'O')
                {
                    FOCFlag = 'O';
                }
                else if (OCFlag == 'C')
                {
                    FOCFlag = 'C';
                }
                else if (OCFlag == 'T' || OCFlag == 'Y')
                {
                    FOCFlag = OCFlag;
                }
                else if (OCFlag == 'A')
                {
                    FOCFlag = AccountInfo.GetOCFlag(CurrentSymbol, BSFlag, Amount, this.F_HedgeFlag);
                }

                SetBaseInfo();
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg("计算基本信息异常 {0}",ex.Message);
            }
        }

        /// <summary>
        /// Opening (either flag 'O') estimates from the entered price when MktOrderFlg is blank,
        /// otherwise from a market-flag price. Any other flag calls GetUsableQty with OCFlag, or
        /// with FOCFlag when OCFlag is 'A'. The live position quantity is refreshed in both cases.
        /// </summary>
        private void SetBaseInfo()
        {
            this.UsabelQty = 0;
            UsabelAmt = 0;
            if (this.AccountInfo == null || this.CurrentSymbol == null)
                return;

            if (FOCFlag == 'O' || OCFlag == 'O')
            {
                if (String.IsNullOrWhiteSpace(MktOrderFlg.ToString().Trim()))
                {
                    GetRefreshByPrice();
                }
                else
                    GetRefreshByMktOrderFlag();
            }
            else
            {
                char flag = ' ';
                if (OCFlag == 'A')
                    flag = FOCFlag;
                else
                    flag = OCFlag;

                this.UsabelQty = this.AccountInfo.GetUsableQty(this.CurrentSymbol, flag, BSFlag, F_HedgeFlag);
            }
            this.CurrentPositionQty = this.AccountInfo.GetRealTimePositionQty(this.CurrentSymbol, BSFlag, F_HedgeFlag);
        }
        /// <summary>
        /// Maximum open quantity and order amount at the given price; both callers have already
        /// checked AccountInfo and CurrentSymbol.
        /// </summary>
        private void SetBaseInfo(double orderPrice)
        {
            UsabelQty = AccountInfo.GetMaxOpenQty(this.CurrentSymbol, orderPrice, BSFlag, F_HedgeFlag);
            this.UsabelAmt = AccountInfo.GetOrderAmount(this.CurrentSymbol, orderPrice, Amount, BSFlag, F_HedgeFlag);
        }
        private void GetRefreshByPrice()
        {
            this.UsabelQty = 0;
            UsabelAmt = 0.0;
            // The limit path needs a positive Price; otherwise both figures stay 0.
            if (this.AccountInfo == null || this.CurrentSymbol == null || Functions.LessThenOrEqual(Price, 0))
                return;
            SetBaseInfo(Price);
        }

        /// <summary>
        /// Market path: the price comes from the ConstMktPrice strategy for MktOrderFlg, taking
        /// only the first item of GetStrategyPrice. A flag with no entry falls back to the last
        /// price and logs a debug message.
        /// </summary>
        private void GetRefreshByMktOrderFlag()
        {
            this.UsabelQty = 0;
            UsabelAmt = 0.0;
            if (this.AccountInfo == null || this.CurrentSymbol == null)
            {
                return;
            }

            double orderPrice = 0.0;
            if (String.IsNullOrWhiteSpace(MktOrderFlg.ToString()))
                orderPrice = CurrentSymbol.GetLastPrice();
            else
            {
                Cubic.Trade.ConstMktFlag flag = null;
                if (!Cubic.Trade.OrderPrice.ConstMktPrice.TryGetValue(this.MktOrderFlg, out flag))
                {
                    orderPrice = CurrentSymbol.GetLastPrice();
                    LogHelper.LogDebugMsg("无效的市价类型 {0}, 取最新价计算 {1}", this.MktOrderFlg, CurrentSymbol.GetLastPrice());
                }
                else
                {
                    orderPrice = Cubic.Trade.OrderPrice.GetStrategyPrice(CurrentSymbol, flag.PriceStrategy, this.BSFlag, Amount, 0).Item1;
                }
            }

            SetBaseInfo(orderPrice);
        }
        

        private void FutureSimpleOrder_AmountChanged()
        {
            SetAmount();
        }

        /// <summary>
        /// Clears UsabelQty, resolves SymbolID to CurrentSymbol and reselects the template. On
        /// success it posts a Send-priority action that runs pending background work through
        /// DoEvents and then restores focus.
        /// </summary>
        private void HorizontalFuturePanel_SymbolIDChanged()
        {
            this.UsabelQty = null;
            if (!string.IsNullOrWhiteSpace(SymbolID))
            {
                var s = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
                // A known symbol that cannot be ordered is rejected by clearing SymbolID and
                // returning before CurrentSymbol or the template change.
                if (s != null && !s.IsCanOrderBS)
                {
                    this.SymbolID = null;
                    return;
                }

                // Unknown or non-futures IDs leave CurrentSymbol null, so SetTemplate returns
                // false and the previous template stays.
                if (s == null || s.SymbolType != SymbolType.Future)
                    this.CurrentSymbol = null;
                else
                    this.CurrentSymbol = s;
            }
            else
                CurrentSymbol = null;

            var focsuInd = FocusNavigationIndex;

            if (SetTemplate())
                CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                {
                    //确保价格使用的是最新的数据
                    WPFApplication.DoEvents(System.Windows.Threading.DispatcherPriority.Background);

                    // Focus is set only when keyboard focus is already on or inside this window.
                    if ((IsKeyboardFocusWithin||Keyboard.FocusedElement==this))
                    {
                        InitFocus();
                    }
                }), DispatcherPriority.Send);
        }

        /// <summary>
        /// Resets only Amount to the configured default; symbol, price and flags are kept.
        /// </summary>
        private void ClearView()
        {
            this.Amount = GlobalContext.UserContext.CommonAmountSetting.FutureAmountSetting.DefaultAmount;           
        }

        /// <summary>
        /// The comparison is exact and case-sensitive.
        /// </summary>
        public override bool IsSupportFuncCode(string funccode)
        {
            // 输入交易<期货简易下单>功能号,打开该插件
            return funccode == "FSimpleOrder";
        }

        /// <summary>
        /// A new command object is built on every get. It sends only when illegal returns true,
        /// which happens after all checks pass.
        /// </summary>
        public IControlCommand OrderCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    if (illegal())
                        SendOrder();
                });
            }
        }

        /// <summary>
        /// Checks run in this order: contract, account, price when the market flag is blank, blank
        /// OCFlag, positive Amount. The first failure shows a message box and returns false. For
        /// example, MktOrderFlg ' ' with Price 0 stops at the price check, while a non-blank flag
        /// with Price 0 passes it.
        /// </summary>
        private bool illegal()
        {
            if (null == CurrentSymbol)
            {
                System.Windows.MessageBox.Show("证券代码不存在！", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                return false;
            }

            if (null == AcctID)
            {
                System.Windows.MessageBox.Show("资金账号不存在,无法下单！", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                return false;
            }


            char mkOrderFlag = this.MktOrderFlg;
            if (mkOrderFlag.Equals(' ') && this.Price <= 0)
            {
                System.Windows.MessageBox.Show("请填写委托价格！", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                return false;
            }

            if (this.OCFlag.Equals(' '))
            {
                System.Windows.MessageBox.Show("请填写开平仓", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                return false;
            }

            if (this.Amount <= 0)
            {
                System.Windows.MessageBox.Show("请填写委托数量！", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds one normal-mode order item from the current properties and lets
        /// SetFuturePriceCondition add the stop and condition data. It then converts the item with
        /// ToRealPriceItem and sends it through TradeConfirmation, passing this window.
        /// </summary>
        private void SendOrder()
        {
            if (null == CurrentSymbol)
            {
                System.Windows.MessageBox.Show("商品不存在,无法下单！", "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                return;
            }
            var input = new Cubic.Trade.OrderInput();
            input.OrderMode = (int)Trade.OrderMode.Normal;

            Cubic.Trade.OrderItem oi = new Cubic.Trade.OrderItem();
            //委托类型标志
            oi.OrderTypeFlag = "0";
            oi.OrderTypeDetailFlag = "00";
            
            //账户内部ID
            oi.InternalAcctId = this.AcctID.InternalAcctId;
            //买卖方向
            oi.BSType = this.BSFlag;
            //席位号
            oi.RegID = this.AcctID.GetMainRegIDByExchID(this.CurrentSymbol.ExchID, this.F_HedgeFlag);

            //委托价格类型
            oi.MktOrderFlag = this.MktOrderFlg;
            oi.OrderPrice = this.Price;

            oi.ExchID = this.CurrentSymbol.ExchID;
            oi.OrderQty = this.Amount;

            oi.StkID = CurrentSymbol.TradeCode; //证券代号
            //开平
            oi.OCFlag = OCFlag;
            oi.HedgeFlag = this.F_HedgeFlag;

            bool IsMatchCondition = false;
            // A visible stop-price area marks the order as conditional; empty strings stand for no
            // selected condition or price type.
            if (StopPriceVisibility == System.Windows.Visibility.Visible)
            {
                IsMatchCondition = true;
            }
            string condition = string.Empty;
            if (SelectedF_MatchCondition != null)
            {
                condition = SelectedF_MatchCondition.InteriorId;
            }
            string orderPriceType = string.Empty;
            if (SelectedF_OrderPriceType != null)
            {
                orderPriceType = SelectedF_OrderPriceType.InteriorId;
            }
            Cubic.Trade.OrderInput.SetFuturePriceCondition(oi, IsMatchCondition, condition, orderPriceType, StopPrice);

            input.OrderList.Add(oi.ToRealPriceItem());
       
            var addOrderResponse= TradeConfirmation.SentOrder(input, TradeType.FutureOrder, this);

            // A non-null response with the remove-info setting on resets Amount through ClearView.
            if (addOrderResponse != null && MyConfig.BasicTrade.TradeWindow.IsRemoveInfoAfterSentOrder)
            {
                ClearView();
            }

            if (this.IsCloseWindowAfterSentOrder)
            {
                // Close is posted rather than called directly, so it runs after the command
                // handler has returned.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.Close();
                }));
            }
        }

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
        /// Returns a delegate that estimates the total quantity for the current account, side,
        /// flag, symbol and price, with market flags resolved by OrderPrice.GetPrice. The result is
        /// (true, quantity, MinLimitOrderQty, 0, false). A non-futures account or an unknown symbol
        /// gives (false, 0, 0, 0, false).
        /// </summary>
        public Func<Tuple<bool, long, int, long, bool>> GetTotalQty
        {
            get
            {

                return () =>
                {
                    var rr = new Tuple<bool, long, int, long, bool>(false, 0, 0, 0, false);
                    FAccountInfo acct = this.AcctID as FAccountInfo;
                    if (null == acct)
                        return rr;

                    var symbol = BusinessCenter.QuotationCenter.GetSymbol(this.SymbolID);
                    if (null == symbol)
                        return rr;

                    long tempQty = 0;

                    tempQty = acct.GetFutureEstimateQty(this.BSFlag, this.OCFlag, symbol, Cubic.Trade.OrderPrice.GetPrice(symbol, this.MktOrderFlg, this.Price, this.BSFlag), F_HedgeFlag);

                    return new Tuple<bool, long, int, long, bool>(true, tempQty, symbol.MinLimitOrderQty, 0, false);
                };
            }
        }
    }
}
