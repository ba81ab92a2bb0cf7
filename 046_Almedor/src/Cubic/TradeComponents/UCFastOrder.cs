/*
 * Runs a price-ladder order panel for stocks, futures or options. A chosen symbol is subscribed
 * for quotes, and a dictionary of shared SimpleListItem rows is built one price tick apart around
 * the last price, inside the limit prices. Twenty visible rows and two limit rows are exposed as
 * dependency properties. Quote updates are marshalled onto the UI dispatcher and written into
 * those rows as ten-level book quantities. Order-record events from RecordQueryTool adjust per-row
 * working and filled counts, tracked by OrigSerialNo. Row clicks build an OrderInput from the
 * account, symbol, Amount and flags and pass it to UCFastOrderManager as a plain or touched-price
 * order. Config is read per FastOrderType on first activation and saved on dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;
using Cubic.Account;
using Cubic.Account.Position;
using Cubic.Business;
using Cubic.Config;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.Trade;
using Cubic.Trade.BaseBusiness.FastOrder;
using Cubic.TradeComponents.Config;
using Cubic.Wizard;
using QuadeRia.Common;
using Cubic.Trade.Tools;
using Cubic.Connection;

namespace Cubic.TradeComponents
{
    /// <summary>
    /// UCFastOrder.xaml 的交互逻辑
    /// </summary>
    public partial class UCFastOrder : WindowBase
    {
        #region 属性

        #region 交易账号
        /// <summary>
        /// Account used for every order, position lookup and record filter. The constructor wires
        /// AcctIDChanged to UCFastOrder_AcctIDChanged. While it is null, each order command shows a
        /// prompt and sends nothing.
        /// </summary>
        [Description("交易账号属性"), Category("业务")]
        public AccountInfo AcctID
        {
            get { return (AccountInfo)this.GetValue(AcctIDProperty); }
            set { this.SetValue(AcctIDProperty, value); }
        }

        public static readonly DependencyProperty AcctIDProperty =
            DependencyProperty.Register("AcctID",
                                        typeof(AccountInfo), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler AcctIDChanged;
        #endregion

        #region 交易账户类型
        /// <summary>
        /// Chooses which config node is loaded and saved, which template key is used and which
        /// position record is read. It also decides which symbol types OnTrigger accepts and which
        /// flags GetOrderInput fills. The default is Stock. Within this class,
        /// UCFastOrder_FastOrderTypeChanged is called only from OnFirstActived.
        /// </summary>
        [Description("交易账户类型"), Category("业务")]
        public FastOrderType FastOrderType
        {
            get { return (FastOrderType)this.GetValue(FastOrderTypeProperty); }
            set { this.SetValue(FastOrderTypeProperty, value); }
        }

        public static readonly DependencyProperty FastOrderTypeProperty =
            DependencyProperty.Register("FastOrderType",
                                        typeof(FastOrderType), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(FastOrderType.Stock,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler FastOrderTypeChanged;
        #endregion

        #region 持仓
        /// <summary>
        /// 持仓
        /// </summary>
        [Description("持仓"), Category("业务")]
        public PositionRecordBase Position
        {
            get { return (PositionRecordBase)this.GetValue(PositionProperty); }
            set { this.SetValue(PositionProperty, value); }
        }

        /// <summary>
        /// Position record for the current symbol and account. It is set to null whenever the
        /// symbol, the account or the hedge flag changes, then refilled by UpdatePositionInfo.
        /// UpdatePositionInfo also leaves it null when the lookup throws.
        /// </summary>
        public static readonly DependencyProperty PositionProperty =
            DependencyProperty.Register("Position",
                                        typeof(PositionRecordBase), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler SPositionChanged;
        #endregion

        #region 合约代码
        /// <summary>
        /// Typed or triggered code. UCFastOrder_SymbolIDChanged resolves it through QuotationCenter
        /// into Symbol. A null or whitespace value resets the whole panel.
        /// </summary>
        [Description("合约代码属性"), Category("业务")]
        public string SymbolID
        {
            get { return (string)this.GetValue(SymbolIDProperty); }
            set { this.SetValue(SymbolIDProperty, value); }
        }

        public static readonly DependencyProperty SymbolIDProperty =
            DependencyProperty.Register("SymbolID",
                                        typeof(string), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler SymbolIDChanged;
        #endregion

        #region 委托数量
        /// <summary>
        /// 委托数量
        /// </summary>
        [Description("委托数量属性"), Category("业务")]
        public long Amount
        {
            get { return (long)this.GetValue(AmountProperty); }
            set { this.SetValue(AmountProperty, value); }
        }

        /// <summary>
        /// Copied into OrderItem.OrderQty for every order, and added to a row's touch count on each
        /// touch click. A value of zero stops every order command with a prompt before anything is
        /// built.
        /// </summary>
        public static readonly DependencyProperty AmountProperty =
            DependencyProperty.Register("Amount",
                                        typeof(long), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(0L,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler AmountChanged;
        #endregion

        #region 开平标志
        [Description("开平标志"), Category("业务")]
        public char OCFlag
        {
            get { return (char)this.GetValue(OCFlagProperty); }
            set { this.SetValue(OCFlagProperty, value); }
        }
        /// <summary>
        /// Default 'A'. For futures, UCFastOrder_SymbolIDChanged sets it to 'O' for exchange IDs
        /// 'D', 'S' and 'Z', and to 'A' for any other exchange. GetOrderInput copies it into future
        /// and option orders.
        /// </summary>
        public static readonly DependencyProperty OCFlagProperty =
            DependencyProperty.Register("OCFlag",
                                        typeof(char), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata('A',
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler OCFlagChanged;
        #endregion

        #region 期权备兑标志是否可见
        public Visibility OptionUsedAssureFlagVisibility
        {
            get { return (Visibility)this.GetValue(OptionUsedAssureFlagVisibilityProperty); }
            set { this.SetValue(OptionUsedAssureFlagVisibilityProperty, value); }
        }

        /// <summary>
        /// Also acts as a switch for order content: GetOrderInput copies OptionUsedAssureFlag into
        /// an option order only while this is Visible. SetOptionUsedAssureFlagVisibility makes it
        /// Visible only for option symbols on accounts whose AcctAttribute is 'O'.
        /// </summary>
        public static readonly DependencyProperty OptionUsedAssureFlagVisibilityProperty =
            DependencyProperty.Register("OptionUsedAssureFlagVisibility",
                                        typeof(Visibility), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(Visibility.Collapsed,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler OptionUsedAssureFlagVisibilityChanged;
        #endregion

        #region 期权备兑标志
        /// <summary>
        /// Passed to OAcctPosition.GetOptionBSRecord to choose the position record. It goes into
        /// option orders only while OptionUsedAssureFlagVisibility is Visible.
        /// </summary>
        public short OptionUsedAssureFlag
        {
            get { return (short)this.GetValue(OptionUsedAssureFlagProperty); }
            set { this.SetValue(OptionUsedAssureFlagProperty, value); }
        }

        public static readonly DependencyProperty OptionUsedAssureFlagProperty =
            DependencyProperty.Register("OptionUsedAssureFlag",
                                        typeof(short), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata((short)0,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler OptionUsedAssureFlagChanged;
        #endregion

        #region 匹配条件（期权专用）
        /// <summary>
        /// For futures, its InteriorId becomes the time condition given to SetFuturePriceCondition
        /// whenever a selection exists, even if the selector is hidden. For options, it is copied
        /// into F_MatchCondition only while F_MatchConditionVisibility is Visible. In that case it
        /// must not be null, because GetOrderInput reads InteriorId without a check.
        /// </summary>
        [Description("期权匹配条件(期权专用)"), Category("通用")]
        public GlobalConst SelectedF_MatchCondition
        {
            get { return (GlobalConst)this.GetValue(SelectedF_MatchConditionProperty); }
            set { this.SetValue(SelectedF_MatchConditionProperty, value); }
        }

        public static readonly DependencyProperty SelectedF_MatchConditionProperty =
            DependencyProperty.Register("SelectedF_MatchCondition",
                                        typeof(GlobalConst), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler SelectedF_MatchConditionChanged;

        /// <summary>
        /// Filled in the constructor with three entries. SetOptionUsedAssureFlagVisibility falls
        /// back to the first entry when the current selection is missing or not in this list.
        /// </summary>
        [Description("期权取值条件集(期权专用)"), Category("通用")]
        public List<GlobalConst> F_MatchConditionList
        {
            get { return (List<GlobalConst>)this.GetValue(F_MatchConditionListProperty); }
            set { this.SetValue(F_MatchConditionListProperty, value); }
        }

        public static readonly DependencyProperty F_MatchConditionListProperty =
            DependencyProperty.Register("F_MatchConditionList",
                                        typeof(List<GlobalConst>), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler F_MatchConditionListChanged;

        /// <summary>
        /// Shown and hidden together with the covered flag. It also gates whether option orders
        /// carry a match condition.
        /// </summary>
        [Description("期权取值条件集是否可见(期权专用)"), Category("通用")]
        public Visibility F_MatchConditionVisibility
        {
            get { return (Visibility)this.GetValue(F_MatchConditionVisibilityProperty); }
            set { this.SetValue(F_MatchConditionVisibilityProperty, value); }
        }

        public static readonly DependencyProperty F_MatchConditionVisibilityProperty =
            DependencyProperty.Register("F_MatchConditionVisibility",
                                        typeof(Visibility), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(Visibility.Collapsed,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler F_MatchConditionVisibilityChanged;
        #endregion

        #region 明细按钮是否可见
        [Description("明细按钮是否可见"), Category("通用")]
        public Visibility IsDetailButtonShow
        {
            get { return (Visibility)this.GetValue(IsDetailButtonShowProperty); }
            set { this.SetValue(IsDetailButtonShowProperty, value); }
        }

        public static readonly DependencyProperty IsDetailButtonShowProperty =
            DependencyProperty.Register("IsDetailButtonShow",
                                        typeof(Visibility), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(Visibility.Collapsed,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler IsDetailButtonChanged;
        #endregion

        #region 投保标志
        /// <summary>
        /// Default SPEC. It is the futures OrderItem.HedgeFlag and the argument to
        /// GetMainRegIDByExchID for every order's RegID. It is also a key for futures and
        /// futures-option position lookups, so UCFastOrder_F_HedgeFlagChanged reloads the position
        /// when it changes.
        /// </summary>
        [Description("投保标志"), Category("通用")]
        public F_HedgeFlag F_HedgeFlag
        {
            get { return (F_HedgeFlag)this.GetValue(F_HedgeFlagProperty); }
            set { this.SetValue(F_HedgeFlagProperty, value); }
        }

        public static readonly DependencyProperty F_HedgeFlagProperty =
            DependencyProperty.Register("F_HedgeFlag",
                                        typeof(F_HedgeFlag), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(F_HedgeFlag.SPEC,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler F_HedgeFlagChanged;
        #endregion

        #region 委托价格类型集
        /// <summary>
        /// Its InteriorId is the price type passed to SetFuturePriceCondition.
        /// UCFastOrder_SelectedF_OrderPriceTypeChanged hides the stop price only when the
        /// InteriorId is LIMIT.
        /// </summary>
        [Description("委托价格类型(期权,股指,一般商品)"), Category("通用")]
        public GlobalConst SelectedF_OrderPriceType
        {
            get { return (GlobalConst)this.GetValue(SelectedF_OrderPriceTypeProperty); }
            set { this.SetValue(SelectedF_OrderPriceTypeProperty, value); }
        }

        public static readonly DependencyProperty SelectedF_OrderPriceTypeProperty =
            DependencyProperty.Register("SelectedF_OrderPriceType",
                                        typeof(GlobalConst), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler SelectedF_OrderPriceTypeChanged;
        #endregion

        #region 止损价
        /// <summary>
        /// Passed to SetFuturePriceCondition with every futures order, alongside the stop flag
        /// taken from StopPriceVisibility.
        /// </summary>
        [Description("止损价(期权,股指,一般商品)"), Category("通用")]
        public double StopPrice
        {
            get { return (double)this.GetValue(StopPriceProperty); }
            set { this.SetValue(StopPriceProperty, value); }
        }

        public static readonly DependencyProperty StopPriceProperty =
            DependencyProperty.Register("StopPrice",
                                        typeof(double), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(0d,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler StopPriceChanged;
        #endregion

        #region 止损价是否可见
        /// <summary>
        /// Part of the order content, not only layout: GetOrderInput treats Visible as the
        /// stop-price flag for futures orders. Changing the order price type therefore changes how
        /// the next futures order is priced.
        /// </summary>
        [Description("止损价可见性"), Category("通用")]
        public Visibility StopPriceVisibility
        {
            get { return (Visibility)this.GetValue(StopPriceVisibilityProperty); }
            set { this.SetValue(StopPriceVisibilityProperty, value); }
        }

        public static readonly DependencyProperty StopPriceVisibilityProperty =
            DependencyProperty.Register("StopPriceVisibility",
                                        typeof(Visibility), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(Visibility.Collapsed,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler StopPriceVisibilityChanged;
        #endregion

        #region 面板模板期货扩展区域是否可见
        /// <summary>
        /// Default Visible; no code in this class changes it.
        /// </summary>
        [Description("扩展区域可见性"), Category("通用")]
        public Visibility FutureExpandItemVisibility
        {
            get { return (Visibility)this.GetValue(FutureExpandItemVisibilityProperty); }
            set { this.SetValue(FutureExpandItemVisibilityProperty, value); }
        }

        public static readonly DependencyProperty FutureExpandItemVisibilityProperty =
            DependencyProperty.Register("FutureExpandItemVisibility",
                                        typeof(Visibility), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(Visibility.Visible,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler FutureExpandItemVisibilityChanged;
        #endregion

        #region 支持的交易所
        [Description("此账户支持的交易所"), Category("通用")]
        public string SupportExch
        {
            get { return (string)this.GetValue(SupportExchProperty); }
            set { this.SetValue(SupportExchProperty, value); }
        }

        public static readonly DependencyProperty SupportExchProperty =
            DependencyProperty.Register("SupportExch",
                                        typeof(string), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler SupportExchChanged;
        #endregion

        #region 盘口
        /// <summary>
        /// Row fixed at the limit-up price and kept outside AllPrice, because SetPriceUP stops
        /// before adding any price at or above MaxOrderPrice. GetPriceItem returns this row when a
        /// price is missing from AllPrice but equals its Price. SetBS10 writes the limit-up label
        /// into its SellQty.
        /// </summary>
        public SimpleListItem MaxOrderPriceInfo
        {
            get { return (SimpleListItem)this.GetValue(MaxOrderPriceInfoProperty); }
            set { this.SetValue(MaxOrderPriceInfoProperty, value); }
        }

        public static readonly DependencyProperty MaxOrderPriceInfoProperty =
            DependencyProperty.Register("MaxOrderPriceInfo",
                                        typeof(SimpleListItem), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler MaxOrderPriceInfoChanged;

        /// <summary>
        /// OrderPriceInfo1 to OrderPriceInfo20 are the visible rows, with row 1 at the top. In
        /// ladder mode each row holds the shared AllPrice item one tick below the row above, so
        /// order counts written through GetPriceItem appear here. In real mode rows 1 to 10 hold
        /// sell levels 10 down to 1, and rows 11 to 20 hold buy levels 1 to 10. A row is null where
        /// that level has no price.
        /// </summary>
        public SimpleListItem OrderPriceInfo1
        {
            get { return (SimpleListItem)this.GetValue(OrderPriceInfo1Property); }
            set { this.SetValue(OrderPriceInfo1Property, value); }
        }

        public static readonly DependencyProperty OrderPriceInfo1Property =
            DependencyProperty.Register("OrderPriceInfo1",
                                        typeof(SimpleListItem), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler OrderPriceInfo1Changed;

        public SimpleListItem OrderPriceInfo2
        {
            get { return (SimpleListItem)this.GetValue(OrderPriceInfo2Property); }
            set { this.SetValue(OrderPriceInfo2Property, value); }
        }

        public static readonly DependencyProperty OrderPriceInfo2Property =
            DependencyProperty.Register("OrderPriceInfo2",
                                        typeof(SimpleListItem), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler OrderPriceInfo2Changed;

        public SimpleListItem OrderPriceInfo3
        {
            get { return (SimpleListItem)this.GetValue(OrderPriceInfo3Property); }
            set { this.SetValue(OrderPriceInfo3Property, value); }
        }

        public static readonly DependencyProperty OrderPriceInfo3Property =
            DependencyProperty.Register("OrderPriceInfo3",
                                        typeof(SimpleListItem), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler OrderPriceInfo3Changed;

        public SimpleListItem OrderPriceInfo4
        {
            get { return (SimpleListItem)this.GetValue(OrderPriceInfo4Property); }
            set { this.SetValue(OrderPriceInfo4Property, value); }
        }

        public static readonly DependencyProperty OrderPriceInfo4Property =
            DependencyProperty.Register("OrderPriceInfo4",
                                        typeof(SimpleListItem), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler OrderPriceInfo4Changed;

        public SimpleListItem OrderPriceInfo5
        {
            get { return (SimpleListItem)this.GetValue(OrderPriceInfo5Property); }
            set { this.SetValue(OrderPriceInfo5Property, value); }
        }

        public static readonly DependencyProperty OrderPriceInfo5Property =
            DependencyProperty.Register("OrderPriceInfo5",
                                        typeof(SimpleListItem), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler OrderPriceInfo5Changed;

        public SimpleListItem OrderPriceInfo6
        {
            get { return (SimpleListItem)this.GetValue(OrderPriceInfo6Property); }
            set { this.SetValue(OrderPriceInfo6Property, value); }
        }

        public static readonly DependencyProperty OrderPriceInfo6Property =
            DependencyProperty.Register("OrderPriceInfo6",
                                        typeof(SimpleListItem), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler OrderPriceInfo6Changed;

        public SimpleListItem OrderPriceInfo7
        {
            get { return (SimpleListItem)this.GetValue(OrderPriceInfo7Property); }
            set { this.SetValue(OrderPriceInfo7Property, value); }
        }

        public static readonly DependencyProperty OrderPriceInfo7Property =
            DependencyProperty.Register("OrderPriceInfo7",
                                        typeof(SimpleListItem), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler OrderPriceInfo7Changed;

        public SimpleListItem OrderPriceInfo8
        {
            get { return (SimpleListItem)this.GetValue(OrderPriceInfo8Property); }
            set { this.SetValue(OrderPriceInfo8Property, value); }
        }

        public static readonly DependencyProperty OrderPriceInfo8Property =
            DependencyProperty.Register("OrderPriceInfo8",
                                        typeof(SimpleListItem), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler OrderPriceInfo8Changed;

        public SimpleListItem OrderPriceInfo9
        {
            get { return (SimpleListItem)this.GetValue(OrderPriceInfo9Property); }
            set { this.SetValue(OrderPriceInfo9Property, value); }
        }

        public static readonly DependencyProperty OrderPriceInfo9Property =
            DependencyProperty.Register("OrderPriceInfo9",
                                        typeof(SimpleListItem), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler OrderPriceInfo9Changed;

        public SimpleListItem OrderPriceInfo10
        {
            get { return (SimpleListItem)this.GetValue(OrderPriceInfo10Property); }
            set { this.SetValue(OrderPriceInfo10Property, value); }
        }

        public static readonly DependencyProperty OrderPriceInfo10Property =
            DependencyProperty.Register("OrderPriceInfo10",
                                        typeof(SimpleListItem), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler OrderPriceInfo10Changed;

        public SimpleListItem OrderPriceInfo11
        {
            get { return (SimpleListItem)this.GetValue(OrderPriceInfo11Property); }
            set { this.SetValue(OrderPriceInfo11Property, value); }
        }

        public static readonly DependencyProperty OrderPriceInfo11Property =
            DependencyProperty.Register("OrderPriceInfo11",
                                        typeof(SimpleListItem), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler OrderPriceInfo11Changed;

        public SimpleListItem OrderPriceInfo12
        {
            get { return (SimpleListItem)this.GetValue(OrderPriceInfo12Property); }
            set { this.SetValue(OrderPriceInfo12Property, value); }
        }

        public static readonly DependencyProperty OrderPriceInfo12Property =
            DependencyProperty.Register("OrderPriceInfo12",
                                        typeof(SimpleListItem), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler OrderPriceInfo12Changed;

        public SimpleListItem OrderPriceInfo13
        {
            get { return (SimpleListItem)this.GetValue(OrderPriceInfo13Property); }
            set { this.SetValue(OrderPriceInfo13Property, value); }
        }

        public static readonly DependencyProperty OrderPriceInfo13Property =
            DependencyProperty.Register("OrderPriceInfo13",
                                        typeof(SimpleListItem), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler OrderPriceInfo13Changed;

        public SimpleListItem OrderPriceInfo14
        {
            get { return (SimpleListItem)this.GetValue(OrderPriceInfo14Property); }
            set { this.SetValue(OrderPriceInfo14Property, value); }
        }

        public static readonly DependencyProperty OrderPriceInfo14Property =
            DependencyProperty.Register("OrderPriceInfo14",
                                        typeof(SimpleListItem), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler OrderPriceInfo14Changed;

        public SimpleListItem OrderPriceInfo15
        {
            get { return (SimpleListItem)this.GetValue(OrderPriceInfo15Property); }
            set { this.SetValue(OrderPriceInfo15Property, value); }
        }

        public static readonly DependencyProperty OrderPriceInfo15Property =
            DependencyProperty.Register("OrderPriceInfo15",
                                        typeof(SimpleListItem), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler OrderPriceInfo15Changed;

        public SimpleListItem OrderPriceInfo16
        {
            get { return (SimpleListItem)this.GetValue(OrderPriceInfo16Property); }
            set { this.SetValue(OrderPriceInfo16Property, value); }
        }

        public static readonly DependencyProperty OrderPriceInfo16Property =
            DependencyProperty.Register("OrderPriceInfo16",
                                        typeof(SimpleListItem), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler OrderPriceInfo16Changed;

        public SimpleListItem OrderPriceInfo17
        {
            get { return (SimpleListItem)this.GetValue(OrderPriceInfo17Property); }
            set { this.SetValue(OrderPriceInfo17Property, value); }
        }

        public static readonly DependencyProperty OrderPriceInfo17Property =
            DependencyProperty.Register("OrderPriceInfo17",
                                        typeof(SimpleListItem), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler OrderPriceInfo17Changed;

        public SimpleListItem OrderPriceInfo18
        {
            get { return (SimpleListItem)this.GetValue(OrderPriceInfo18Property); }
            set { this.SetValue(OrderPriceInfo18Property, value); }
        }

        public static readonly DependencyProperty OrderPriceInfo18Property =
            DependencyProperty.Register("OrderPriceInfo18",
                                        typeof(SimpleListItem), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler OrderPriceInfo18Changed;

        public SimpleListItem OrderPriceInfo19
        {
            get { return (SimpleListItem)this.GetValue(OrderPriceInfo19Property); }
            set { this.SetValue(OrderPriceInfo19Property, value); }
        }

        public static readonly DependencyProperty OrderPriceInfo19Property =
            DependencyProperty.Register("OrderPriceInfo19",
                                        typeof(SimpleListItem), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler OrderPriceInfo19Changed;

        public SimpleListItem OrderPriceInfo20
        {
            get { return (SimpleListItem)this.GetValue(OrderPriceInfo20Property); }
            set { this.SetValue(OrderPriceInfo20Property, value); }
        }

        public static readonly DependencyProperty OrderPriceInfo20Property =
            DependencyProperty.Register("OrderPriceInfo20",
                                        typeof(SimpleListItem), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler OrderPriceInfo20Changed;

        /// <summary>
        /// Row fixed at the limit-down price, the counterpart of MaxOrderPriceInfo. SetBS10 writes
        /// the limit-down label into its BuyQty, and GetPriceItem falls back to it on a matching
        /// price.
        /// </summary>
        public SimpleListItem MinOrderPriceInfo
        {
            get { return (SimpleListItem)this.GetValue(MinOrderPriceInfoProperty); }
            set { this.SetValue(MinOrderPriceInfoProperty, value); }
        }

        public static readonly DependencyProperty MinOrderPriceInfoProperty =
            DependencyProperty.Register("MinOrderPriceInfo",
                                        typeof(SimpleListItem), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler MinOrderPriceInfoChanged;

        #endregion

        #region 总申买量
        /// <summary>
        /// Sum of the ten buy-level quantities, recomputed on every SetBS10. Reset to 0 by
        /// RefreshView and ClearView.
        /// </summary>
        public long TotalBuyQty
        {
            get { return (long)this.GetValue(TotalBuyQtyProperty); }
            set { this.SetValue(TotalBuyQtyProperty, value); }
        }

        public static readonly DependencyProperty TotalBuyQtyProperty =
            DependencyProperty.Register("TotalBuyQty",
                                        typeof(long), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(0L,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler TotalBuyQtyChanged;
        #endregion

        #region 申买申卖总差
        /// <summary>
        /// TotalBuyQty minus TotalSellQty, so it is negative when the sell side is heavier. For
        /// example, 120 bought against 150 offered gives -30.
        /// </summary>
        public long BuyDiffSell
        {
            get { return (long)this.GetValue(BuyDiffSellProperty); }
            set { this.SetValue(BuyDiffSellProperty, value); }
        }

        public static readonly DependencyProperty BuyDiffSellProperty =
            DependencyProperty.Register("BuyDiffSell",
                                        typeof(long), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(0L,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler BuyDiffSellChanged;
        #endregion

        #region 总申卖量
        /// <summary>
        /// Sum of the ten sell-level quantities, recomputed on every SetBS10.
        /// </summary>
        public long TotalSellQty
        {
            get { return (long)this.GetValue(TotalSellQtyProperty); }
            set { this.SetValue(TotalSellQtyProperty, value); }
        }

        public static readonly DependencyProperty TotalSellQtyProperty =
            DependencyProperty.Register("TotalSellQty",
                                        typeof(long), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(0L,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler TotalSellQtyChanged;
        #endregion

        #region 是否自动拆单
        /// <summary>
        /// Forwarded to the manager only when config has loaded and has a SplitSetting section. A
        /// value set before GetConfig runs is not forwarded until it changes again.
        /// </summary>
        [Description("是否自动拆单"), Category("通用")]
        public bool IsAutoSplit
        {
            get { return (bool)this.GetValue(IsAutoSplitProperty); }
            set { this.SetValue(IsAutoSplitProperty, value); }
        }

        public static readonly DependencyProperty IsAutoSplitProperty =
            DependencyProperty.Register("IsAutoSplit",
                                        typeof(bool), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(false,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler IsAutoSplitChanged;
        #endregion

        #region 是否动态更新在最新一笔交易价或买卖盘价格 
        /// <summary>
        /// Forwarded to the manager only when config has loaded and has a TileOrderSetting section;
        /// otherwise the change stays local to this property.
        /// </summary>
        [Description("是否动态行情"), Category("通用")]
        public bool IsTilePriceOrder
        {
            get { return (bool)this.GetValue(IsTilePriceOrderProperty); }
            set { this.SetValue(IsTilePriceOrderProperty, value); }
        }

        public static readonly DependencyProperty IsTilePriceOrderProperty =
            DependencyProperty.Register("IsTilePriceOrder",
                                        typeof(bool), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(false,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler IsTilePriceOrderChanged;
        #endregion

        #region 是否定点报价（静态行情）
        /// <summary>
        /// Fixed-quote mode. SetBS10 recentres the ladder on sell level 1 at every quote update
        /// while this is on and IsReal is off. Turning it on clears IsReal, and UpdateCanWheel then
        /// turns scrolling off.
        /// </summary>
        [Description("是否定点报价"), Category("通用")]
        public bool IsFixed
        {
            get { return (bool)this.GetValue(IsFixedProperty); }
            set { this.SetValue(IsFixedProperty, value); }
        }

        public static readonly DependencyProperty IsFixedProperty =
            DependencyProperty.Register("IsFixed",
                                        typeof(bool), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(false,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler IsFixedChanged;
        #endregion

        #region 是否显示实时行情
        /// <summary>
        /// Real mode. UpdateView replaces the twenty rows with the book levels on every quote
        /// update. Turning it on clears IsFixed, and it also disables scrolling through
        /// UpdateCanWheel.
        /// </summary>
        public bool IsReal
        {
            get { return (bool)this.GetValue(IsRealProperty); }
            set { this.SetValue(IsRealProperty, value); }
        }

        public static readonly DependencyProperty IsRealProperty =
            DependencyProperty.Register("IsReal",
                                        typeof(bool), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(false,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler IsRealChanged;
        #endregion

        #region 是否委托确认
        /// <summary>
        /// Loaded from config by GetConfig and written back into config on dispose. Changes made
        /// after config loads are also pushed to the manager.
        /// </summary>
        [Description("是否委托确认"), Category("通用")]
        public bool IsConfirm
        {
            get { return (bool)this.GetValue(IsConfirmProperty); }
            set { this.SetValue(IsConfirmProperty, value); }
        }

        public static readonly DependencyProperty IsConfirmProperty =
            DependencyProperty.Register("IsConfirm",
                                        typeof(bool), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(false,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler IsConfirmChanged;
        #endregion

        #region 滚轮滚动与否
        /// <summary>
        /// Derived flag written only by UpdateCanWheel: true only with a symbol and with both
        /// IsFixed and IsReal off. The wheel, up, down and back-to-quote commands do nothing while
        /// it is false.
        /// </summary>
        public bool CanWheel
        {
            get { return (bool)this.GetValue(CanWheelProperty); }
            set { this.SetValue(CanWheelProperty, value); }
        }

        public static readonly DependencyProperty CanWheelProperty =
            DependencyProperty.Register("CanWheel",
                                        typeof(bool), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(false,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler CanWheelChanged;
        #endregion

        /// <summary>
        /// Guard for the removal and revocation commands. Unlike the order commands, it does not
        /// check Amount and shows no prompt.
        /// </summary>
        private bool IsCanOrder
        {
            get { return Symbol != null && AcctID != null; }
        }

        #region 合约
        /// <summary>
        /// Resolved symbol. Every tick step, limit check and book read takes its values from here.
        /// Most handlers return early while it is null.
        /// </summary>
        public SymbolBase Symbol
        {
            get { return (SymbolBase)this.GetValue(SymbolProperty); }
            set { this.SetValue(SymbolProperty, value); }
        }

        public static readonly DependencyProperty SymbolProperty =
            DependencyProperty.Register("Symbol",
                                        typeof(SymbolBase), typeof(UCFastOrder),
                                        new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                      FrameworkPropertyMetadataOptions.Journal,
                                                                      DefaultPropertyChangedCallback));

        public event PropertyChangedHandler SymbolChanged;
        #endregion

        #endregion

        #region 委托记录存储
        /// <summary>
        /// Snapshot per order, keyed by OrigSerialNo, holding quantity, filled quantity, price and
        /// side. A later update or delete can then take back exactly what was added to a row. For
        /// example, a fill update from 2 to 5 subtracts the stored 2 from the row and adds 5.
        /// </summary>
        private readonly Dictionary<long, OrderRecordInfo> MyRecordInfo = new Dictionary<long, OrderRecordInfo>();
        #endregion

        #region Price对象存储
        /// <summary>
        /// Maps each ladder price to its single shared row item. Visible rows, book quantities and
        /// order counts all write to the same instance, so a price keeps its counts when scrolled
        /// away and back. RefreshView, ClearView and Reset empty it.
        /// </summary>
        private readonly Dictionary<ExDouble, SimpleListItem> AllPrice = new Dictionary<ExDouble, SimpleListItem>();
        #endregion

        #region 辅助数据
        /// <summary>
        /// Prices that received book quantities in the last SetBS10, so the next call can blank
        /// them first. It holds 20 entries per update, including repeats and zero prices for empty
        /// levels.
        /// </summary>
        private readonly List<ExDouble> OldBS10 = new List<ExDouble>();
        #endregion

        #region 高速组件
        /// <summary>
        /// Created in the constructor with this panel. It sends orders, keeps touched-price orders
        /// and the split, tile and touch settings copied from config, and raises
        /// OnTouchedOrderDeleteEvent.
        /// </summary>
        private readonly UCFastOrderManager MyTradeManager;
        #endregion

        #region 委托记录查询工具
        /// <summary>
        /// Source of order records, filtered by QueryFunc. UpdatePositionInfo requests records per
        /// account. Its RecordList rebuilds row counts, and RecordChgEvent adjusts them one record
        /// at a time. OnDispose disposes it and sets it to null.
        /// </summary>
        private RecordQueryTool TradeQueryTool;
        #endregion

        #region 定点报价中价格变化参照的价格
        /// <summary>
        /// Reference price chosen in SymbolInit: the last price, or the pre-settlement price when
        /// that is zero. It seeds the ladder and centres the view when sell level 1 is zero.
        /// RefreshView sets it back to 0.
        /// </summary>
        private double KnockPrice = 0.0;
        #endregion

        #region 控件配置
        /// <summary>
        /// Null until GetConfig, so handlers that check it ignore changes made before first
        /// activation. The settings dialog receives this same object.
        /// </summary>
        private Config.UCFastOrder MyConfig;
        #endregion

        #region 订阅相关
        /// <summary>
        /// Last price, both limit prices, and ten price and quantity levels per side: 43 fields in
        /// all. SetBS10 and SetRealBS10 read every level.
        /// </summary>
        private static SymbolField[] SubscribeFields = new[]
                     {
                         SymbolField.KnockPrice,
                         SymbolField.MaxOrderPrice,
                         SymbolField.MinOrderPrice,
                         SymbolField.BuyPrice1,
                         SymbolField.BuyQty1,
                         SymbolField.BuyPrice2,
                         SymbolField.BuyQty2,
                         SymbolField.BuyPrice3,
                         SymbolField.BuyPrice4,
                         SymbolField.BuyPrice5,
                         SymbolField.BuyQty3,
                         SymbolField.BuyQty4,
                         SymbolField.BuyQty5,
                         SymbolField.SellPrice1,
                         SymbolField.SellPrice2,
                         SymbolField.SellPrice3,
                         SymbolField.SellPrice4,
                         SymbolField.SellPrice5,
                         SymbolField.SellQty1,
                         SymbolField.SellQty2,
                         SymbolField.SellQty3,
                         SymbolField.SellQty4,
                         SymbolField.SellQty5,
                         SymbolField.BuyPrice6,
                         SymbolField.BuyPrice7,
                         SymbolField.BuyPrice8,
                         SymbolField.BuyPrice9,
                         SymbolField.BuyPrice10,
                         SymbolField.BuyQty6,
                         SymbolField.BuyQty7,
                         SymbolField.BuyQty8,
                         SymbolField.BuyQty9,
                         SymbolField.BuyQty10,
                         SymbolField.SellPrice6,
                         SymbolField.SellPrice7,
                         SymbolField.SellPrice8,
                         SymbolField.SellPrice9,
                         SymbolField.SellPrice10,
                         SymbolField.SellQty6,
                         SymbolField.SellQty7,
                         SymbolField.SellQty8,
                         SymbolField.SellQty9,
                         SymbolField.SellQty10
                     };

        /// <summary>
        /// SymbolInit cancels all subscriptions on it before subscribing the new symbol, so at most
        /// one symbol is subscribed through it at a time.
        /// </summary>
        private SubscribeProxy SP = new SubscribeProxy(SubscribeFields);
        #endregion

        #region .ctor
        /// <summary>
        /// Builds the helpers first, because the change handlers wired below use the manager and
        /// the query tool. Handlers that check MyConfig stay inert until OnFirstActived loads
        /// config.
        /// </summary>
        public UCFastOrder()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("UCFastOrder.xaml", UriKind.Relative));
            // QueryFunc becomes the record filter, so only open limit orders for the current
            // symbol, in general or touch mode, reach RecordList.
            TradeQueryTool = new RecordQueryTool(QueryFunc);

            MyTradeManager = new UCFastOrderManager(this);
            // When the manager drops a touched order, TouchOrderCallback zeroes that price row's
            // touch count.
            MyTradeManager.OnTouchedOrderDeleteEvent += TouchOrderCallback;

            SymbolIDChanged += UCFastOrder_SymbolIDChanged;
            IsAutoSplitChanged += UCFastOrder_IsAutoSplitChanged;
            IsTilePriceOrderChanged += UCFastOrder_IsTilePriceOrderChanged;
            IsFixedChanged += UCFastOrder_IsFixedChanged;
            IsRealChanged += UCFastOrder_IsRealChanged;
            IsConfirmChanged += UCFastOrder_IsConfirmChanged;
            F_HedgeFlagChanged += UCFastOrder_F_HedgeFlagChanged;
            AcctIDChanged += UCFastOrder_AcctIDChanged;

            TradeQueryTool.RecordChgEvent += TradeQueryTool_RecordChgEvent;

            // Three match conditions are offered; the first becomes the default selection in
            // SetOptionUsedAssureFlagVisibility.
            F_MatchConditionList = new List<GlobalConst>();
            F_MatchConditionList.Add(GlobalConst.GetGlobalConst("O_MatchCondition", "GFD"));
            F_MatchConditionList.Add(GlobalConst.GetGlobalConst("O_MatchCondition", "FOK"));
            F_MatchConditionList.Add(GlobalConst.GetGlobalConst("O_MatchCondition", "IOC"));

            SelectedF_OrderPriceTypeChanged += UCFastOrder_SelectedF_OrderPriceTypeChanged;

            // Runs every 10 seconds from construction until OnDispose stops it, whether or not a
            // symbol or account is set.
            PreventPowerStateChangeTimer = new DispatcherTimer() { Interval = TimeSpan.FromSeconds(10) };
            PreventPowerStateChangeTimer.IsEnabled = true;
            PreventPowerStateChangeTimer.Tick += new EventHandler(PreventPowerStateChangeTimer_Tick);
        }

        #endregion

        private DispatcherTimer PreventPowerStateChangeTimer;

        /// <summary>
        /// Asks the system not to sleep on each tick while the manager holds any touched-price
        /// order. Tag records that this was done, so AllowSystemSleep runs once when the last
        /// touched order goes, not on every idle tick. Tag starts null, which the check treats as
        /// not prevented.
        /// </summary>
        private void PreventPowerStateChangeTimer_Tick(object sender, EventArgs e)
        {
            if (MyTradeManager != null && MyTradeManager.ContainsTouchedPriceOrder())
            {
                ViewHelper.PreventSystemSleep(false);
                PreventPowerStateChangeTimer.Tag = true;

            }
            else if (PreventPowerStateChangeTimer.Tag != null && (bool)PreventPowerStateChangeTimer.Tag)
            {
                ViewHelper.AllowSystemSleep();
                PreventPowerStateChangeTimer.Tag = false;
            }
        }

        #region 合约初始化
        /// <summary>
        /// Returns false, leaving the ladder unbuilt, when subscribing throws or when no nonzero
        /// reference price exists. The caller then clears Symbol, SymbolID and the view.
        /// MaxOrderPriceInfo and MinOrderPriceInfo must already be non-null; RefreshView sees to
        /// that just before this is called.
        /// </summary>
        private bool SymbolInit()
        {
            if (SP != null)
            {
                SP.UnSubscribeAll();
            }
            if (Symbol != null)
            {
                try
                {
                    // Short timeout. Any exception here is swallowed and reported only through the
                    // false return.
                    SP.Subscribe(Symbol, Timeout.Short);
                }
                catch (Exception)
                {
                    return false;
                }

                // Falls back to the pre-settlement price when the last price is zero. If both are
                // zero, no ladder can be centred.
                KnockPrice = Symbol.GetLastPrice();
                if (Functions.Equal(KnockPrice, 0d))
                {
                    KnockPrice = Symbol.PreSettlementPrice;
                }
                if (Functions.Equal(KnockPrice, 0d))
                {
                    return false;
                }

                // SetBaseInfo seeds one price first. SetPriceUP and SetPriceDown start from the
                // current highest and lowest keys, so that seed must already be in AllPrice.
                SetBaseInfo();
                // Adds up to 100 ticks on each side, stopping one step short of either limit.
                // Those limits are shown by the two separate limit rows.
                SetPriceUP(100);
                SetPriceDown(100);
                SetKnockPriceIntoView();
                // The limit rows take their prices straight from the symbol, not from AllPrice.
                MaxOrderPriceInfo.Price = (ExDouble)Symbol.MaxOrderPrice;
                MinOrderPriceInfo.Price = (ExDouble)Symbol.MinOrderPrice;
                // Paints the book at once instead of waiting for the first quote push.
                UpdateView(Symbol);
            }
            // The same handler serves both the initial snapshot and later updates. It is attached
            // even when Symbol is null.
            SP.Init = SP_Update;
            SP.Update = SP_Update;
            return true;
        }
        #endregion

        #region 行情更新
        /// <summary>
        /// Runs the update synchronously on the UI dispatcher, because it writes dependency
        /// properties and the shared row items bound to the view.
        /// </summary>
        private void SP_Update(object sender, UpdateEventArgs e)
        {
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                UpdateView(sender as SymbolBase);
            }));
        }

        /// <summary>
        /// Drops updates whose sender is not the current Symbol, such as a push for a symbol that
        /// was just replaced.
        /// </summary>
        private void UpdateView(SymbolBase symbol)
        {
            if (symbol != Symbol)
            {
                return;
            }
            SetBS10();
            if (IsReal)
            {
                SetRealBS10();
            }
        }

        //把十档买卖盘挂到对应价位上
        private void SetBS10()
        {
            // Blanks the book quantities written last time before writing new ones, so a level
            // that moved leaves no stale number. Only items that GetPriceItem still resolves are
            // cleared.
            foreach (ExDouble oldPrice in OldBS10)
            {
                SimpleListItem oldItem = GetPriceItem(oldPrice);
                oldItem.BuyQty = null;
                oldItem.SellQty = null;
            }
            OldBS10.Clear();

            // Fixed labels on the limit rows; the book loops below can overwrite them when a level
            // sits exactly on a limit price.
            MaxOrderPriceInfo.SellQty = "涨停";
            MinOrderPriceInfo.BuyQty = "跌停";

            double[] buyPrices = new double[]
            {
                Symbol.BuyPrice1, Symbol.BuyPrice2, Symbol.BuyPrice3, Symbol.BuyPrice4, Symbol.BuyPrice5,
                Symbol.BuyPrice6, Symbol.BuyPrice7, Symbol.BuyPrice8, Symbol.BuyPrice9, Symbol.BuyPrice10
            };
            long[] buyQtys = new long[]
            {
                Symbol.BuyQty1, Symbol.BuyQty2, Symbol.BuyQty3, Symbol.BuyQty4, Symbol.BuyQty5,
                Symbol.BuyQty6, Symbol.BuyQty7, Symbol.BuyQty8, Symbol.BuyQty9, Symbol.BuyQty10
            };
            double[] sellPrices = new double[]
            {
                Symbol.SellPrice1, Symbol.SellPrice2, Symbol.SellPrice3, Symbol.SellPrice4, Symbol.SellPrice5,
                Symbol.SellPrice6, Symbol.SellPrice7, Symbol.SellPrice8, Symbol.SellPrice9, Symbol.SellPrice10
            };
            long[] sellQtys = new long[]
            {
                Symbol.SellQty1, Symbol.SellQty2, Symbol.SellQty3, Symbol.SellQty4, Symbol.SellQty5,
                Symbol.SellQty6, Symbol.SellQty7, Symbol.SellQty8, Symbol.SellQty9, Symbol.SellQty10
            };

            long totalBuy = 0;
            // Empty levels have price 0, and GetPriceItem hands back a throwaway item for them.
            // Their quantity is therefore summed but never shown. A level priced outside AllPrice
            // and the visible rows is also written to a detached item. For example, buy levels
            // 10.00 x 5 and 9.99 x 3 with the rest empty give totalBuy 8.
            for (int i = 0; i < buyPrices.Length; i++)
            {
                ExDouble price = (ExDouble)buyPrices[i];
                GetPriceItem(price).BuyQty = buyQtys[i].ToString();
                OldBS10.Add(price);
                totalBuy += buyQtys[i];
            }

            long totalSell = 0;
            for (int i = 0; i < sellPrices.Length; i++)
            {
                ExDouble price = (ExDouble)sellPrices[i];
                GetPriceItem(price).SellQty = sellQtys[i].ToString();
                OldBS10.Add(price);
                totalSell += sellQtys[i];
            }

            // Totals cover all ten levels of each side, including levels not currently on screen.
            TotalBuyQty = totalBuy;
            TotalSellQty = totalSell;
            BuyDiffSell = TotalBuyQty - TotalSellQty;

            // In fixed-quote mode the view follows sell level 1 on every tick. In real mode
            // SetRealBS10 repaints the rows instead.
            if (IsFixed && !IsReal)
            {
                SetKnockPriceIntoView();
            }
        }

        //实时行情：卖十到买十依次排列
        private void SetRealBS10()
        {
            // Rows point at the book's own prices rather than consecutive ticks, so price gaps
            // between levels are not shown. SetBS10 has already written these quantities, and
            // SetBS10ViewByPrice writes them once more on the same shared items.
            OrderPriceInfo1 = SetBS10ViewByPrice(Symbol.SellPrice10, Symbol.SellQty10, NorraBex.BuySell.Sell);
            OrderPriceInfo2 = SetBS10ViewByPrice(Symbol.SellPrice9, Symbol.SellQty9, NorraBex.BuySell.Sell);
            OrderPriceInfo3 = SetBS10ViewByPrice(Symbol.SellPrice8, Symbol.SellQty8, NorraBex.BuySell.Sell);
            OrderPriceInfo4 = SetBS10ViewByPrice(Symbol.SellPrice7, Symbol.SellQty7, NorraBex.BuySell.Sell);
            OrderPriceInfo5 = SetBS10ViewByPrice(Symbol.SellPrice6, Symbol.SellQty6, NorraBex.BuySell.Sell);
            OrderPriceInfo6 = SetBS10ViewByPrice(Symbol.SellPrice5, Symbol.SellQty5, NorraBex.BuySell.Sell);
            OrderPriceInfo7 = SetBS10ViewByPrice(Symbol.SellPrice4, Symbol.SellQty4, NorraBex.BuySell.Sell);
            OrderPriceInfo8 = SetBS10ViewByPrice(Symbol.SellPrice3, Symbol.SellQty3, NorraBex.BuySell.Sell);
            OrderPriceInfo9 = SetBS10ViewByPrice(Symbol.SellPrice2, Symbol.SellQty2, NorraBex.BuySell.Sell);
            OrderPriceInfo10 = SetBS10ViewByPrice(Symbol.SellPrice1, Symbol.SellQty1, NorraBex.BuySell.Sell);
            OrderPriceInfo11 = SetBS10ViewByPrice(Symbol.BuyPrice1, Symbol.BuyQty1, NorraBex.BuySell.Buy);
            OrderPriceInfo12 = SetBS10ViewByPrice(Symbol.BuyPrice2, Symbol.BuyQty2, NorraBex.BuySell.Buy);
            OrderPriceInfo13 = SetBS10ViewByPrice(Symbol.BuyPrice3, Symbol.BuyQty3, NorraBex.BuySell.Buy);
            OrderPriceInfo14 = SetBS10ViewByPrice(Symbol.BuyPrice4, Symbol.BuyQty4, NorraBex.BuySell.Buy);
            OrderPriceInfo15 = SetBS10ViewByPrice(Symbol.BuyPrice5, Symbol.BuyQty5, NorraBex.BuySell.Buy);
            OrderPriceInfo16 = SetBS10ViewByPrice(Symbol.BuyPrice6, Symbol.BuyQty6, NorraBex.BuySell.Buy);
            OrderPriceInfo17 = SetBS10ViewByPrice(Symbol.BuyPrice7, Symbol.BuyQty7, NorraBex.BuySell.Buy);
            OrderPriceInfo18 = SetBS10ViewByPrice(Symbol.BuyPrice8, Symbol.BuyQty8, NorraBex.BuySell.Buy);
            OrderPriceInfo19 = SetBS10ViewByPrice(Symbol.BuyPrice9, Symbol.BuyQty9, NorraBex.BuySell.Buy);
            OrderPriceInfo20 = SetBS10ViewByPrice(Symbol.BuyPrice10, Symbol.BuyQty10, NorraBex.BuySell.Buy);
        }

        /// <summary>
        /// Returns null for an empty level, which leaves its row blank. For a nonzero price it
        /// first extends AllPrice toward that price, then returns the shared item with that side's
        /// quantity written in. The fresh item created first is used only when the price turns out
        /// to be zero.
        /// </summary>
        private SimpleListItem SetBS10ViewByPrice(double price, long qty, NorraBex.BuySell bs)
        {
            if (Functions.Equal(price, 0d))
            {
                return null;
            }
            SimpleListItem item = new SimpleListItem();
            ExDouble itemPrice = (ExDouble)price;
            if (itemPrice != 0d)
            {
                SetPriceInDic(itemPrice);
                item = GetPriceItem(itemPrice);
                if (bs == NorraBex.BuySell.Sell)
                {
                    item.SellQty = qty.ToString();
                }
                else
                {
                    item.BuyQty = qty.ToString();
                }
            }
            return item;
        }

        //以成交价为基准放入第一个价位（超出涨跌停时收回到范围内）
        private void SetBaseInfo()
        {
            // Puts the reference price strictly between the limits. At or above limit-up it steps
            // down tick by tick until below: 10.50 with limit 10.50 and tick 0.01 becomes 10.49,
            // never below zero. At or below limit-down it steps up until above. Otherwise the
            // reference price is used unchanged.
            SimpleListItem item = new SimpleListItem();
            if (Functions.GreatThenOrEqual(KnockPrice, Symbol.MaxOrderPrice))
            {
                ExDouble price = (ExDouble)KnockPrice;
                ExDouble maxPrice = (ExDouble)Symbol.MaxOrderPrice;
                ExDouble unit = (ExDouble)Symbol.GetOrderPriceUnit(false, (double)price);
                while (price >= maxPrice)
                {
                    price -= unit;
                }
                item.Price = (ExDouble)Math.Max((double)price, 0d);
            }
            else if (Functions.GreatThenOrEqual(Symbol.MinOrderPrice, KnockPrice))
            {
                ExDouble price = (ExDouble)KnockPrice;
                ExDouble minPrice = (ExDouble)Symbol.MinOrderPrice;
                ExDouble unit = (ExDouble)Symbol.GetOrderPriceUnit(true, (double)price);
                while (minPrice >= price)
                {
                    price += unit;
                }
                item.Price = price;
            }
            else
            {
                item.Price = (ExDouble)KnockPrice;
            }
            DicAdd(item);
        }
        #endregion

        #region 配置读取函数
        /// <summary>
        /// Reads the config node that matches FastOrderType, then copies split, tile and touch
        /// settings into the manager. Sections that are null leave the manager's own values in
        /// place.
        /// </summary>
        private void GetConfig()
        {

            switch (FastOrderType)
            {
                case FastOrderType.Stock:
                    ConfigTool.GetNodeInUserConfig<Config.UCFastOrder, SUCFastOrder>(out MyConfig);
                    break;
                case FastOrderType.Future:
                    ConfigTool.GetNodeInUserConfig<Config.UCFastOrder, FUCFastOrder>(out MyConfig);
                    break;
                case FastOrderType.Option:
                    ConfigTool.GetNodeInUserConfig<Config.UCFastOrder, OUCFastOrder>(out MyConfig);
                    break;
                default:

                    break;
            }
            // int.MinValue marks an unset random split bound. It is replaced with the config's
            // default and written back, so the default is saved on dispose.
            if (MyConfig.SplitSetting != null)
            {
                MyTradeManager.SplitStrategy = MyConfig.SplitSetting.SplitStrategy;
                MyTradeManager.AutoSplitQty = MyConfig.SplitSetting.AutoSplitQty;
                MyTradeManager.RandomSplitType = MyConfig.SplitSetting.RandomSplitType;
                if (MyConfig.SplitSetting.RandomSplitMaxQty != int.MinValue)
                {
                    MyTradeManager.RandomSplitMaxQty = MyConfig.SplitSetting.RandomSplitMaxQty;
                }
                else
                {
                    MyTradeManager.RandomSplitMaxQty = MyConfig.SplitSetting.RandomSplitMaxQty = MyConfig.GetDefaultRandomSplitMaxQty();
                }

                if (MyConfig.SplitSetting.RandomSplitMinQty != int.MinValue)
                {
                    MyTradeManager.RandomSplitMinQty = MyConfig.SplitSetting.RandomSplitMinQty;
                }
                else
                {
                    MyTradeManager.RandomSplitMinQty = MyConfig.SplitSetting.RandomSplitMinQty = MyConfig.GetDefaultRandomSplitMinQty();
                }
            }

            if (MyConfig.TileOrderSetting != null)
            {
                MyTradeManager.TileInterval = MyConfig.TileOrderSetting.TileInterval;
                MyTradeManager.TileTicks = MyConfig.TileOrderSetting.TileTicks;
            }

            if (MyConfig.TouchedOrderSetting != null)
            {
                // The stored mode number is cast straight to UCTouchedPriceOrderMode.
                MyTradeManager.TouchedPriceMode = (UCTouchedPriceOrderMode)MyConfig.TouchedOrderSetting.TouchedPriceOrderMode;
                MyTradeManager.TouchedOrderTicks = MyConfig.TouchedOrderSetting.TouchedTicks;
            }

            // Assigning here fires UCFastOrder_IsConfirmChanged now that MyConfig is set, which
            // copies the value to the manager too.
            IsConfirm = MyConfig.IsConfirm;
        }
        #endregion

        #region Reset
        /// <summary>
        /// Reset
        /// </summary>
        private void Reset()
        {
            // Fully detaches from the symbol: cancels quotes, resets manager and query state,
            // nulls the rows and empties all three caches.
            SP.UnSubscribeAll();
            SymbolID = null;
            Symbol = null;
            MyTradeManager.Reset();
            TradeQueryTool.Reset();
            ClearView();
            MyRecordInfo.Clear();
            AllPrice.Clear();
            OldBS10.Clear();
        }
        #endregion

        #region 清除价位的挂单信息
        /// <summary>
        /// Clears working, filled and touch counts on both sides. The account handler uses it
        /// because all of these belonged to the previous account.
        /// </summary>
        private void CleanPriceItemOrderInfo(SimpleListItem item)
        {
            if (item == null) return;

            item.BuyOrderQty = 0;
            item.BuyTouchQty = 0;
            item.BuyOrderDealQty = 0;
            item.SellOrderDealQty = 0;
            item.SellOrderQty = 0;
            item.SellTouchQty = 0;
        }

        /// <summary>
        /// Leaves touch counts alone, because touched orders live in the manager, not in the record
        /// list that Delegate2View rebuilds from.
        /// </summary>
        private void CleanPriceItemWorkingQty(SimpleListItem item)
        {
            if (item == null) return;

            item.BuyOrderQty = 0;
            item.BuyOrderDealQty = 0;
            item.SellOrderQty = 0;
            item.SellOrderDealQty = 0;
        }
        #endregion

        #region 期权备兑

        /// <summary>
        /// Only the LIMIT type hides the stop price; every other selected type shows it. A null
        /// selection leaves visibility as it was.
        /// </summary>
        private void UCFastOrder_SelectedF_OrderPriceTypeChanged()
        {
            if (SelectedF_OrderPriceType == null)
            {
                return;
            }
            if (SelectedF_OrderPriceType.InteriorId == "LIMIT")
            {
                StopPriceVisibility = Visibility.Collapsed;
            }
            else
            {
                StopPriceVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Maps the panel type to a template key. For futures, UCFastOrder_SymbolIDChanged later
        /// picks a key per exchange.
        /// </summary>
        private void UCFastOrder_FastOrderTypeChanged()
        {
            switch (FastOrderType)
            {
                case FastOrderType.Stock:
                    TemplateKey = "StockTemplate";
                    break;
                case FastOrderType.Future:
                    TemplateKey = "FutureFTemplate";
                    break;
                case FastOrderType.Option:
                    TemplateKey = "OptionTemplate";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The manager sees the flag only when the tile section exists in config.
        /// </summary>
        private void UCFastOrder_IsTilePriceOrderChanged()
        {
            if (MyConfig != null && MyConfig.TileOrderSetting != null)
            {
                MyTradeManager.IsTilePriceOrder = IsTilePriceOrder;
            }
        }

        /// <summary>
        /// The manager sees the flag only when the split section exists in config.
        /// </summary>
        private void UCFastOrder_IsAutoSplitChanged()
        {
            if (MyConfig != null && MyConfig.SplitSetting != null)
            {
                MyTradeManager.IsAutoSplit = IsAutoSplit;
            }
        }

        /// <summary>
        /// Keeps config and manager in step with the property, so the choice is saved on dispose.
        /// </summary>
        private void UCFastOrder_IsConfirmChanged()
        {
            if (MyConfig != null)
            {
                MyConfig.IsConfirm = MyTradeManager.IsConfirm = IsConfirm;
            }
        }

        /// <summary>
        /// Called after the settings dialog saves. It copies the saved split, tile and touch values
        /// into the manager. Which sections are copied depends on MyConfig, while the values come
        /// from the config argument. IsConfirm is not touched here.
        /// </summary>
        private void RefreshConfig(Config.UCFastOrder config, EventArgs e)
        {
            if (config != null)
            {
                if (MyConfig.SplitSetting != null)
                {
                    MyTradeManager.SplitStrategy = config.SplitSetting.SplitStrategy;
                    MyTradeManager.AutoSplitQty = config.SplitSetting.AutoSplitQty;
                    MyTradeManager.RandomSplitType = config.SplitSetting.RandomSplitType;
                    MyTradeManager.RandomSplitMaxQty = config.SplitSetting.RandomSplitMaxQty;
                    MyTradeManager.RandomSplitMinQty = config.SplitSetting.RandomSplitMinQty;
                }

                if (MyConfig.TileOrderSetting != null)
                {
                    MyTradeManager.TileInterval = config.TileOrderSetting.TileInterval;
                    MyTradeManager.TileTicks = config.TileOrderSetting.TileTicks;
                }

                if (MyConfig.TouchedOrderSetting != null)
                {
                    MyTradeManager.TouchedPriceMode = (UCTouchedPriceOrderMode)config.TouchedOrderSetting.TouchedPriceOrderMode;
                    MyTradeManager.TouchedOrderTicks = config.TouchedOrderSetting.TouchedTicks;
                }
            }
        }

        /// <summary>
        /// Turning fixed mode on forces real mode off and recentres the ladder at once. Turning it
        /// off leaves the view where it is.
        /// </summary>
        private void UCFastOrder_IsFixedChanged()
        {
            if (IsFixed)
            {
                IsReal = false;
                if (Symbol != null)
                {
                    SetKnockPriceIntoView();
                }
            }
            UpdateCanWheel();
        }

        /// <summary>
        /// Turning real mode on forces fixed mode off and fills the rows with book levels. Turning
        /// it off recentres, which puts the rows back onto consecutive ticks.
        /// </summary>
        private void UCFastOrder_IsRealChanged()
        {
            if (IsReal)
            {
                IsFixed = false;
                if (Symbol != null)
                {
                    SetRealBS10();
                }
            }
            else
            {
                if (Symbol != null)
                {
                    SetKnockPriceIntoView();
                }
            }
            UpdateCanWheel();
        }

        /// <summary>
        /// A blank code resets everything. A new known code switches the whole panel to that
        /// symbol, an unknown code resets, and the same symbol changes nothing but the futures
        /// template and option flags below.
        /// </summary>
        private void UCFastOrder_SymbolIDChanged()
        {
            if (string.IsNullOrWhiteSpace(SymbolID))
            {
                Reset();
                Symbol = null;
                return;
            }
            else
            {
                SymbolBase temp = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
                if (temp != null && temp != Symbol)
                {
                    // Symbol must be set before RefreshView and SymbolInit, because both read it.
                    // RefreshView also supplies the non-null limit rows that SymbolInit writes to.
                    Symbol = temp;
                    Position = null;
                    TradeQueryTool.Reset();
                    RefreshView();
                    // On failure the symbol and code are cleared and the rows nulled, so no order
                    // can use a half-built ladder.
                    if (!SymbolInit())
                    {
                        Symbol = null;
                        SymbolID = null;
                        ClearView();
                        return;
                    }
                    MyTradeManager.SetSymbol(Symbol);

                    AcctIDBase acct = null;
                    if (AcctID != null)
                    {
                        acct = BusinessCenter.TradeCenter.GetAcctID(AcctID.InternalAcctId);
                    }
                    // Position and order records load only when the account is registered on the
                    // symbol's exchange.
                    if (acct != null && acct.Account.RegList.Any(x => temp.ExchID == x.ExchID))
                    {
                        UpdatePositionInfo(acct);
                    }

                }
                else if (temp == null)
                {
                    Reset();
                }
            }
            // Futures template and OCFlag depend on the exchange. IDs 'D', 'S' and 'Z' get their
            // own template and 'O'. 'F' and any other exchange get FutureFTemplate and 'A'.
            if (FastOrderType == FastOrderType.Future && Symbol != null)
            {
                if (Symbol.ExchID == 'D')
                {
                    TemplateKey = "FutureDTemplate";
                    OCFlag = 'O';
                }
                else if (Symbol.ExchID == 'S')
                {
                    TemplateKey = "FutureSTemplate";
                    OCFlag = 'O';
                }
                else if (Symbol.ExchID == 'Z')
                {
                    TemplateKey = "FutureZTemplate";
                    OCFlag = 'O';
                }
                else if (Symbol.ExchID == 'F')  //中金所
                {
                    TemplateKey = "FutureFTemplate";
                    OCFlag = 'A';
                }
                else
                {
                    TemplateKey = "FutureFTemplate";
                    OCFlag = 'A';
                }
            }
            if (FastOrderType == FastOrderType.Option)
            {
                SetOptionUsedAssureFlagVisibility();
            }
            UpdateCanWheel();
        }

        /// <summary>
        /// Acts only for option symbols with an account; for other symbols the visibilities keep
        /// their last values. Accounts with AcctAttribute 'O' show the covered flag and the match
        /// condition, keeping the current condition if it is in the list and otherwise picking the
        /// first. Any other account hides both.
        /// </summary>
        private void SetOptionUsedAssureFlagVisibility()
        {
            if (AcctID != null && Symbol != null && Symbol.SymbolType == SymbolType.Option)
            {
                if (AcctID.AcctAttribute.Equals('O'))
                {
                    OptionUsedAssureFlagVisibility = Visibility.Visible;
                    F_MatchConditionVisibility = Visibility.Visible;

                    var temp = SelectedF_MatchCondition;

                    if (temp != null && F_MatchConditionList.Contains(temp))
                    {
                        SelectedF_MatchCondition = temp;
                    }
                    else
                    {
                        SelectedF_MatchCondition = F_MatchConditionList.FirstOrDefault();
                    }
                }
                else
                {
                    OptionUsedAssureFlagVisibility = Visibility.Collapsed;
                    F_MatchConditionVisibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Clears every row's order and touch counts and the position, then reloads them for the
        /// new account. That reload happens only when the account is registered on the symbol's
        /// exchange. A null AcctID just leaves the panel cleared.
        /// </summary>
        private void UCFastOrder_AcctIDChanged()
        {
            if (Symbol == null)
            {
                return;
            }
            MyTradeManager.SetSymbol(Symbol);
            foreach (SimpleListItem item in AllPrice.Values)
            {
                CleanPriceItemOrderInfo(item);
            }
            CleanPriceItemOrderInfo(MaxOrderPriceInfo);
            CleanPriceItemOrderInfo(MinOrderPriceInfo);

            Position = null;
            TradeQueryTool.Reset();

            AcctIDBase acct = null;
            if (AcctID != null)
            {
                acct = BusinessCenter.TradeCenter.GetAcctID(AcctID.InternalAcctId);
            }

            if (acct != null && acct.Account.RegList.Any(x => Symbol.ExchID == x.ExchID))
            {
                UpdatePositionInfo(acct);
                SetOptionUsedAssureFlagVisibility();
                UpdateCanWheel();
            }
        }

        /// <summary>
        /// Scrolling is allowed only in plain ladder mode. Fixed and real modes reposition the rows
        /// themselves.
        /// </summary>
        private void UpdateCanWheel()
        {
            CanWheel = Symbol != null && !IsFixed && !IsReal;
        }

        /// <summary>
        /// Chooses a position record by FastOrderType and account position type. Any exception is
        /// logged and leaves Position null. The records request and row rebuild still run
        /// afterwards, so acct must be non-null, which every caller checks.
        /// </summary>
        private void UpdatePositionInfo(AcctIDBase acct)
        {
            try
            {
                AcctPositionBase pos = acct.Account.Position;
                if (pos != null)
                {
                    switch (this.FastOrderType)
                    {
                        case FastOrderType.Stock:
                            {
                                if (pos is SAcctPosition)
                                {
                                    // Stock record keyed by code, exchange and the main
                                    // registration ID for that exchange.
                                    Position = (pos as SAcctPosition).GetRecord(Symbol.Code, Symbol.ExchID, acct.Account.GetMainRegIDByExchID(Symbol.ExchID, null));
                                }
                                break;
                            }
                        case FastOrderType.Future:
                            {
                                if (pos is FAcctPosition)
                                {
                                    Position = (pos as FAcctPosition).GetFutureBSRecord(Symbol.Code, Symbol.ExchID, acct.Account.GetMainRegIDByExchID(Symbol.ExchID, F_HedgeFlag == null ? F_HedgeFlag.SPEC : F_HedgeFlag), F_HedgeFlag == null ? F_HedgeFlag.SPEC : F_HedgeFlag);
                                }
                                break;
                            }
                        case FastOrderType.Option:
                            {
                                if (pos is OAcctPosition)
                                {
                                    // An option account is looked up by option record with the
                                    // covered flag and SPEC; a futures account holding options is
                                    // looked up with the hedge flag.
                                    Position = (pos as OAcctPosition).GetOptionBSRecord(Symbol.ExchID, Symbol.Code, acct.Account.GetMainRegIDByExchID(Symbol.ExchID, null), OptionUsedAssureFlag, "SPEC");
                                }
                                else if (pos is FAcctPosition)
                                {
                                    Position = (pos as FAcctPosition).GetOptionBSRecord(Symbol.Code, Symbol.ExchID, acct.Account.GetMainRegIDByExchID(Symbol.ExchID, F_HedgeFlag == null ? F_HedgeFlag.SPEC : F_HedgeFlag), F_HedgeFlag == null ? F_HedgeFlag.SPEC : F_HedgeFlag);
                                }
                                break;
                            }
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Position = null;
                LogHelper.LogErrMsg(string.Format("更新持仓信息失败 {0}", ex.ToString()));
            }
            // Requests records for this account. Delegate2View then rebuilds the row counts from
            // whatever RecordList now holds.
            TradeQueryTool.Request(acct.Account.InternalAcctId);
            Delegate2View();
        }

        /// <summary>
        /// Futures positions are keyed by hedge flag, so a new flag reloads the position and order
        /// counts when the account trades on this exchange.
        /// </summary>
        private void UCFastOrder_F_HedgeFlagChanged()
        {
            if (Symbol == null)
            {
                return;
            }

            AcctIDBase acct = null;

            if (AcctID != null)
            {
                acct = BusinessCenter.TradeCenter.GetAcctID(AcctID.InternalAcctId);
            }

            if (acct != null && acct.Account.RegList.Any(x => Symbol.ExchID == x.ExchID))
            {
                UpdatePositionInfo(acct);
            }
        }

        #region 触发器
        /// <summary>
        /// Ignores SymbolID triggers whose symbol type does not match the panel type. Unknown codes
        /// and all other triggers pass to the base class.
        /// </summary>
        public override void OnTrigger(TriggerInfo source, string name, object value)
        {
            if (name == "SymbolID" && value != null)
            {
                SymbolBase sb = BusinessCenter.QuotationCenter.GetSymbol(value.ToString());
                if (sb != null)
                {
                    if (FastOrderType == FastOrderType.Stock && sb.SymbolType != SymbolType.Stock)
                    {
                        return;
                    }
                    if (FastOrderType == FastOrderType.Future && sb.SymbolType != SymbolType.Future)
                    {
                        return;
                    }
                    if (FastOrderType == FastOrderType.Option && sb.SymbolType != SymbolType.Option)
                    {
                        return;
                    }
                }
            }
            base.OnTrigger(source, name, value);
        }
        #endregion

        #region OnFirstActived
        /// <summary>
        /// Chooses the template before loading config. The mode handlers that check MyConfig start
        /// forwarding to the manager only after this.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            UCFastOrder_FastOrderTypeChanged();
            GetConfig();
        }

        #endregion

        #region OnDispose
        /// <summary>
        /// Stops the sleep timer and lets the system sleep again, then disposes the quote proxy,
        /// manager and query tool. Finally it saves IsConfirm with the rest of the config node for
        /// this panel type.
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();
            PreventPowerStateChangeTimer.Stop();
            ViewHelper.AllowSystemSleep();
            #region 资源释放
            if (SP != null)
            {
                SP.Dispose();
                SP = null;
            }
            if (MyTradeManager != null)
            {
                MyTradeManager.Dispose();
            }
            if (TradeQueryTool != null)
            {
                TradeQueryTool.Dispose();
                TradeQueryTool = null;
            }
            #endregion

            #region 保存配置
            MyConfig.IsConfirm = IsConfirm;
            switch (FastOrderType)
            {
                case FastOrderType.Stock:
                    ConfigTool.SaveUserConfig<Config.UCFastOrder, SUCFastOrder>(MyConfig);
                    break;
                case FastOrderType.Future:
                    ConfigTool.SaveUserConfig<Config.UCFastOrder, FUCFastOrder>(MyConfig);
                    break;
                case FastOrderType.Option:
                    ConfigTool.SaveUserConfig<Config.UCFastOrder, OUCFastOrder>(MyConfig);
                    break;
                default:
                    break;
            }
            #endregion
        }
        #endregion
        #endregion

        #region 点击盘口响应
        /// <summary>
        /// 点击盘口响应
        /// </summary>
        /// <param name="price"></param>
        /// <returns></returns>
        private SimpleListItem GetPriceItem(ExDouble price)
        {
            // Resolves a price to the row item that shows it: first AllPrice, then the two limit
            // rows, then any visible row with that price. When nothing matches, including every
            // price at or below zero, it returns a new detached item. Writes to that item reach no
            // row, so callers can write without null checks.
            SimpleListItem simpleitem = new SimpleListItem();
            if (AllPrice.ContainsKey(price))
            {
                simpleitem = AllPrice[price];
            }
            else
            {
                if (price <= 0d)
                {

                }
                else if (MaxOrderPriceInfo.Price == price)
                {
                    simpleitem = MaxOrderPriceInfo;
                }
                else if (MinOrderPriceInfo.Price == price)
                {
                    simpleitem = MinOrderPriceInfo;
                }
                else if (OrderPriceInfo1 != null && OrderPriceInfo1.Price == price)
                {
                    simpleitem = OrderPriceInfo1;
                }
                else if (OrderPriceInfo2 != null && OrderPriceInfo2.Price == price)
                {
                    simpleitem = OrderPriceInfo2;
                }
                else if (OrderPriceInfo3 != null && OrderPriceInfo3.Price == price)
                {
                    simpleitem = OrderPriceInfo3;
                }
                else if (OrderPriceInfo4 != null && OrderPriceInfo4.Price == price)
                {
                    simpleitem = OrderPriceInfo4;
                }
                else if (OrderPriceInfo5 != null && OrderPriceInfo5.Price == price)
                {
                    simpleitem = OrderPriceInfo5;
                }
                else if (OrderPriceInfo6 != null && OrderPriceInfo6.Price == price)
                {
                    simpleitem = OrderPriceInfo6;
                }
                else if (OrderPriceInfo7 != null && OrderPriceInfo7.Price == price)
                {
                    simpleitem = OrderPriceInfo7;
                }
                else if (OrderPriceInfo8 != null && OrderPriceInfo8.Price == price)
                {
                    simpleitem = OrderPriceInfo8;
                }
                else if (OrderPriceInfo9 != null && OrderPriceInfo9.Price == price)
                {
                    simpleitem = OrderPriceInfo9;
                }
                else if (OrderPriceInfo10 != null && OrderPriceInfo10.Price == price)
                {
                    simpleitem = OrderPriceInfo10;
                }
                else if (OrderPriceInfo11 != null && OrderPriceInfo11.Price == price)
                {
                    simpleitem = OrderPriceInfo11;
                }
                else if (OrderPriceInfo12 != null && OrderPriceInfo12.Price == price)
                {
                    simpleitem = OrderPriceInfo12;
                }
                else if (OrderPriceInfo13 != null && OrderPriceInfo13.Price == price)
                {
                    simpleitem = OrderPriceInfo13;
                }
                else if (OrderPriceInfo14 != null && OrderPriceInfo14.Price == price)
                {
                    simpleitem = OrderPriceInfo14;
                }
                else if (OrderPriceInfo15 != null && OrderPriceInfo15.Price == price)
                {
                    simpleitem = OrderPriceInfo15;
                }
                else if (OrderPriceInfo16 != null && OrderPriceInfo16.Price == price)
                {
                    simpleitem = OrderPriceInfo16;
                }
                else if (OrderPriceInfo17 != null && OrderPriceInfo17.Price == price)
                {
                    simpleitem = OrderPriceInfo17;
                }
                else if (OrderPriceInfo18 != null && OrderPriceInfo18.Price == price)
                {
                    simpleitem = OrderPriceInfo18;
                }
                else if (OrderPriceInfo19 != null && OrderPriceInfo19.Price == price)
                {
                    simpleitem = OrderPriceInfo19;
                }
                else if (OrderPriceInfo20 != null && OrderPriceInfo20.Price == price)
                {
                    simpleitem = OrderPriceInfo20;
                }
            }
            return simpleitem;
        }
        #endregion

        #region 将价位添加进集合中
        //把点击的价位或已经存在挂单的价位插入字典里(重载函数)
        private void DicAdd(SimpleListItem item)
        {
            // Registers a new price and seeds its row with open orders already in RecordList at
            // that price. A price that already exists is left as it is, so its counts are not
            // added twice.
            if (item == null)
            {
                return;
            }
            if (!AllPrice.ContainsKey(item.Price))
            {
                // Only records with unfilled quantity count. Working and filled totals per side go
                // onto the row.
                var query = from temp in TradeQueryTool.RecordList
                            where temp.OrderPrice == item.Price && temp.UnKnockQty>0
                            select temp;
                if (query != null)
                {
                    foreach (var record in query)
                    {
                        if (record.BSType == 'B')
                        {
                            item.BuyOrderQty += record.OrderQty;
                            item.BuyOrderDealQty += record.KnockQty;
                            // Each order is registered once, so later update and delete events can
                            // reverse its share of the row counts.
                            if (!MyRecordInfo.ContainsKey(record.OrigSerialNo))
                            {
                                MyRecordInfo.Add(record.OrigSerialNo, new OrderRecordInfo(record.OrderQty, record.KnockQty, record.OrderPrice, 'B', record.OrigSerialNo));
                            }
                        }
                        else if (record.BSType == 'S')
                        {
                            item.SellOrderQty += record.OrderQty;
                            item.SellOrderDealQty += record.KnockQty;
                            if (!MyRecordInfo.ContainsKey(record.OrigSerialNo))
                            {
                                MyRecordInfo.Add(record.OrigSerialNo, new OrderRecordInfo(record.OrderQty, record.KnockQty, record.OrderPrice, 'S', record.OrigSerialNo));
                            }
                        }
                    }
                }
                AllPrice.Add(item.Price, item);
            }
        }
        #endregion

        #region 重置hav界面上所有数据
        //重置hav界面上所有数据
        private void RefreshView()
        {
            // Gives every row a fresh empty item, non-null, so SymbolInit can set the limit prices
            // and rows can be filled. It also zeroes the totals and reference price and empties
            // both caches.
            MaxOrderPriceInfo = new SimpleListItem();
            MinOrderPriceInfo = new SimpleListItem();
            OrderPriceInfo1 = new SimpleListItem();
            OrderPriceInfo2 = new SimpleListItem();
            OrderPriceInfo3 = new SimpleListItem();
            OrderPriceInfo4 = new SimpleListItem();
            OrderPriceInfo5 = new SimpleListItem();
            OrderPriceInfo6 = new SimpleListItem();
            OrderPriceInfo7 = new SimpleListItem();
            OrderPriceInfo8 = new SimpleListItem();
            OrderPriceInfo9 = new SimpleListItem();
            OrderPriceInfo10 = new SimpleListItem();
            OrderPriceInfo11 = new SimpleListItem();
            OrderPriceInfo12 = new SimpleListItem();
            OrderPriceInfo13 = new SimpleListItem();
            OrderPriceInfo14 = new SimpleListItem();
            OrderPriceInfo15 = new SimpleListItem();
            OrderPriceInfo16 = new SimpleListItem();
            OrderPriceInfo17 = new SimpleListItem();
            OrderPriceInfo18 = new SimpleListItem();
            OrderPriceInfo19 = new SimpleListItem();
            OrderPriceInfo20 = new SimpleListItem();
            TotalBuyQty = 0;
            TotalSellQty = 0;
            BuyDiffSell = 0;
            KnockPrice = 0;
            AllPrice.Clear();
            OldBS10.Clear();
        }
        #endregion

        #region 清除hav界面上所有数据
        //清除hav界面上所有数据
        private void ClearView()
        {
            // Nulls every row and clears totals and caches, leaving nothing clickable. It then
            // recomputes CanWheel, which turns false when Symbol is null.
            MaxOrderPriceInfo = null;
            MinOrderPriceInfo = null;
            OrderPriceInfo1 = null;
            OrderPriceInfo2 = null;
            OrderPriceInfo3 = null;
            OrderPriceInfo4 = null;
            OrderPriceInfo5 = null;
            OrderPriceInfo6 = null;
            OrderPriceInfo7 = null;
            OrderPriceInfo8 = null;
            OrderPriceInfo9 = null;
            OrderPriceInfo10 = null;
            OrderPriceInfo11 = null;
            OrderPriceInfo12 = null;
            OrderPriceInfo13 = null;
            OrderPriceInfo14 = null;
            OrderPriceInfo15 = null;
            OrderPriceInfo16 = null;
            OrderPriceInfo17 = null;
            OrderPriceInfo18 = null;
            OrderPriceInfo19 = null;
            OrderPriceInfo20 = null;
            TotalBuyQty = 0;
            TotalSellQty = 0;
            BuyDiffSell = 0;
            AllPrice.Clear();
            OldBS10.Clear();

            UpdateCanWheel();
        }
        #endregion

        #region 根据模式设置UP价位
        //根据模式设置UP价位
        private void SetPriceUP(int num)
        {
            // Adds up to num rows one tick above the current highest price and stops before
            // reaching limit-up. For example, with highest 10.47, tick 0.01 and limit 10.50, it
            // adds 10.48 and 10.49, then stops at 10.50.
            ExDouble lastprice = AllPrice.Keys.Max();
            for (int i = 0; i < num; i++)
            {
                lastprice += (ExDouble)Symbol.GetOrderPriceUnit(true, lastprice);
                if (lastprice >= Symbol.MaxOrderPrice) //达到涨停不在往UP中添加价位（值得注意的时配股差价不是固定的所以，在添加最后一个价格不一定为涨停价格）
                {
                    lastprice -= (ExDouble)Symbol.GetOrderPriceUnit(false, lastprice); //如果添加的是涨停价格则恢复原状
                    break;
                }

                SimpleListItem simpleitem = new SimpleListItem();
                simpleitem.Price = lastprice;
                DicAdd(simpleitem);
            }
        }
        #endregion


        #region 根据模式设置DOWN价位
        //根据模式设置DOWN价位
        private void SetPriceDown(int num)
        {
            // Adds up to num rows one tick below the current lowest price and stops on reaching
            // limit-down. The limit price itself stays with MinOrderPriceInfo.
            ExDouble firstprice = AllPrice.Keys.Min();
            for (int i = 0; i < num; i++)
            {
                firstprice -= (ExDouble)Symbol.GetOrderPriceUnit(false, firstprice);
                if (Symbol.MinOrderPrice >= firstprice)//向DOWN中添加价位不能小于跌停价
                {
                    firstprice += (ExDouble)Symbol.GetOrderPriceUnit(true, firstprice);
                    break;
                }

                SimpleListItem simpleitem = new SimpleListItem();
                simpleitem.Price = firstprice;
                DicAdd(simpleitem);
            }
        }
        #endregion

        #region 把价位插入字典里方便GetPriceItem(int price)取
        //把价位插入字典里方便GetPriceItem(int price)方法   
        private void SetPriceInDic(ExDouble price)
        {
            // Ignores prices the symbol rejects. For a price above the current range it extends
            // upward in batches of 50 until the price exists or reaches limit-up, then adds 30
            // more as scroll room; prices below the range are handled the same way downward.
            // Example: highest 10.40, target 10.95, limit 11.00, tick 0.01. The first batch
            // reaches 10.90, the second reaches 10.99 and includes 10.95, and the extra 30 add
            // nothing.
            if (IsPriceValid(price))
            {
                if (price > AllPrice.Keys.Max())
                {
                    do
                    {
                        SetPriceUP(50);
                    }
                    while (!AllPrice.ContainsKey(price) && price < Symbol.MaxOrderPrice);
                    SetPriceUP(30);
                }
                else if (price < AllPrice.Keys.Min())//比列表中最小的price小
                {
                    do
                    {
                        SetPriceDown(50);
                    }
                    while (!AllPrice.ContainsKey(price) && price > Symbol.MinOrderPrice);

                    SetPriceDown(30);
                }
            }
        }
        #endregion

        #region  给hav界面传递价格信息（包含buyqty ，sellqty）
        // 以序列里第一个价格为参照给界面传递数据
        private void SetViewInfoByFirstPrice(ExDouble firstprice)
        {
            // Fills rows top-down, each one tick below the previous, starting at firstprice. It
            // does nothing for zero, for a price above limit-up, or when row 1 already shows that
            // price. Example: 10.05 with tick 0.01 gives rows 10.05 down to 9.86.
            if (firstprice == 0d)
            {
                return;
            }
            if (OrderPriceInfo1 != null && firstprice == OrderPriceInfo1.Price)//与原来的price位置一样就直接返回
            {
                return;
            }
            if (firstprice > Symbol.MaxOrderPrice)
            {
                return;
            }

            // Makes sure the top price has a shared item. Lower rows that fall below the
            // dictionary resolve through GetPriceItem's fallbacks.
            SetPriceInDic(firstprice);
            OrderPriceInfo1 = GetPriceItem(firstprice);
            firstprice -= (ExDouble)Symbol.GetOrderPriceUnit(false, firstprice);
            OrderPriceInfo2 = GetPriceItem(firstprice);
            firstprice -= (ExDouble)Symbol.GetOrderPriceUnit(false, firstprice);
            OrderPriceInfo3 = GetPriceItem(firstprice);
            firstprice -= (ExDouble)Symbol.GetOrderPriceUnit(false, firstprice);
            OrderPriceInfo4 = GetPriceItem(firstprice);
            firstprice -= (ExDouble)Symbol.GetOrderPriceUnit(false, firstprice);
            OrderPriceInfo5 = GetPriceItem(firstprice);
            firstprice -= (ExDouble)Symbol.GetOrderPriceUnit(false, firstprice);
            OrderPriceInfo6 = GetPriceItem(firstprice);
            firstprice -= (ExDouble)Symbol.GetOrderPriceUnit(false, firstprice);
            OrderPriceInfo7 = GetPriceItem(firstprice);
            firstprice -= (ExDouble)Symbol.GetOrderPriceUnit(false, firstprice);
            OrderPriceInfo8 = GetPriceItem(firstprice);
            firstprice -= (ExDouble)Symbol.GetOrderPriceUnit(false, firstprice);
            OrderPriceInfo9 = GetPriceItem(firstprice);
            firstprice -= (ExDouble)Symbol.GetOrderPriceUnit(false, firstprice);
            OrderPriceInfo10 = GetPriceItem(firstprice);
            firstprice -= (ExDouble)Symbol.GetOrderPriceUnit(false, firstprice);
            OrderPriceInfo11 = GetPriceItem(firstprice);
            firstprice -= (ExDouble)Symbol.GetOrderPriceUnit(false, firstprice);
            OrderPriceInfo12 = GetPriceItem(firstprice);
            firstprice -= (ExDouble)Symbol.GetOrderPriceUnit(false, firstprice);
            OrderPriceInfo13 = GetPriceItem(firstprice);
            firstprice -= (ExDouble)Symbol.GetOrderPriceUnit(false, firstprice);
            OrderPriceInfo14 = GetPriceItem(firstprice);
            firstprice -= (ExDouble)Symbol.GetOrderPriceUnit(false, firstprice);
            OrderPriceInfo15 = GetPriceItem(firstprice);
            firstprice -= (ExDouble)Symbol.GetOrderPriceUnit(false, firstprice);
            OrderPriceInfo16 = GetPriceItem(firstprice);
            firstprice -= (ExDouble)Symbol.GetOrderPriceUnit(false, firstprice);
            OrderPriceInfo17 = GetPriceItem(firstprice);
            firstprice -= (ExDouble)Symbol.GetOrderPriceUnit(false, firstprice);
            OrderPriceInfo18 = GetPriceItem(firstprice);
            firstprice -= (ExDouble)Symbol.GetOrderPriceUnit(false, firstprice);
            OrderPriceInfo19 = GetPriceItem(firstprice);
            firstprice -= (ExDouble)Symbol.GetOrderPriceUnit(false, firstprice);
            OrderPriceInfo20 = GetPriceItem(firstprice);
        }

        // 以序列里中间价格为参照给界面传递数据
        private void SetViewInfoByMidPirce(ExDouble midprice)
        {
            // Puts midprice on row 10 by starting nine ticks above it. Example: mid 10.00, tick
            // 0.01 gives rows 10.09 down to 9.90. If the window would reach limit-up, the view is
            // pinned to the top of AllPrice; if it would reach limit-down, it is pinned to the
            // bottom.
            if (GetPriceByOrderPriceUnit(midprice, 9, true) < Symbol.MaxOrderPrice && GetPriceByOrderPriceUnit(midprice, 10, false) > Symbol.MinOrderPrice)
            {
                // 不冲破上下限则和以“首个价位为参照”一样
                SetViewInfoByFirstPrice((ExDouble)GetPriceByOrderPriceUnit(midprice, 9, true));
            }
            else
            {

                if (GetPriceByOrderPriceUnit(midprice, 9, true) >= Symbol.MaxOrderPrice)
                {
                    SetViewInfoByFirstPrice(AllPrice.Keys.Max());
                }
                else
                {
                    SetViewInfoByLastPrice(AllPrice.Keys.Min());
                }
            }
        }

        /// <summary>
        /// 将处于当前新价格位置的一定格数的新价格返回
        /// </summary>
        /// <param name="price"></param>
        /// <param name="count">几个数</param>
        /// <param name="direction">方向</param>
        /// <returns></returns>
        private double GetPriceByOrderPriceUnit(double price, int count, bool direction)
        {
            // Moves count ticks from price, asking the symbol for the tick at each step in case
            // the step size depends on the price reached.
            if (direction) //向上
            {
                for (int i = 0; i < count; i++)
                {
                    price = price + Symbol.GetOrderPriceUnit(true, price);
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    price = price - Symbol.GetOrderPriceUnit(true, price);
                }
            }
            return price;
        }

        // 以序列里最后一个价格为参照给界面传递数据
        private void SetViewInfoByLastPrice(ExDouble lastprice)
        {
            // Fills rows bottom-up, each one tick above the previous, starting at lastprice on row
            // 20. It does nothing for zero or for a price below limit-down.
            if (lastprice == 0d)
            {
                return;
            }
            if (OrderPriceInfo10 != null && lastprice == OrderPriceInfo10.Price)//当被点击的和原来最后的价格相等的时候
            {
                return;
            }
            if (lastprice < Symbol.MinOrderPrice)
            {
                return;
            }

            SetPriceInDic(lastprice);
            OrderPriceInfo20 = GetPriceItem(lastprice);
            lastprice += (ExDouble)Symbol.GetOrderPriceUnit(true, lastprice);
            OrderPriceInfo19 = GetPriceItem(lastprice);
            lastprice += (ExDouble)Symbol.GetOrderPriceUnit(true, lastprice);
            OrderPriceInfo18 = GetPriceItem(lastprice);
            lastprice += (ExDouble)Symbol.GetOrderPriceUnit(true, lastprice);
            OrderPriceInfo17 = GetPriceItem(lastprice);
            lastprice += (ExDouble)Symbol.GetOrderPriceUnit(true, lastprice);
            OrderPriceInfo16 = GetPriceItem(lastprice);
            lastprice += (ExDouble)Symbol.GetOrderPriceUnit(true, lastprice);
            OrderPriceInfo15 = GetPriceItem(lastprice);
            lastprice += (ExDouble)Symbol.GetOrderPriceUnit(true, lastprice);
            OrderPriceInfo14 = GetPriceItem(lastprice);
            lastprice += (ExDouble)Symbol.GetOrderPriceUnit(true, lastprice);
            OrderPriceInfo13 = GetPriceItem(lastprice);
            lastprice += (ExDouble)Symbol.GetOrderPriceUnit(true, lastprice);
            OrderPriceInfo12 = GetPriceItem(lastprice);
            lastprice += (ExDouble)Symbol.GetOrderPriceUnit(true, lastprice);
            OrderPriceInfo11 = GetPriceItem(lastprice);
            lastprice += (ExDouble)Symbol.GetOrderPriceUnit(true, lastprice);
            OrderPriceInfo10 = GetPriceItem(lastprice);
            lastprice += (ExDouble)Symbol.GetOrderPriceUnit(true, lastprice);
            OrderPriceInfo9 = GetPriceItem(lastprice);
            lastprice += (ExDouble)Symbol.GetOrderPriceUnit(true, lastprice);
            OrderPriceInfo8 = GetPriceItem(lastprice);
            lastprice += (ExDouble)Symbol.GetOrderPriceUnit(true, lastprice);
            OrderPriceInfo7 = GetPriceItem(lastprice);
            lastprice += (ExDouble)Symbol.GetOrderPriceUnit(true, lastprice);
            OrderPriceInfo6 = GetPriceItem(lastprice);
            lastprice += (ExDouble)Symbol.GetOrderPriceUnit(true, lastprice);
            OrderPriceInfo5 = GetPriceItem(lastprice);
            lastprice += (ExDouble)Symbol.GetOrderPriceUnit(true, lastprice);
            OrderPriceInfo4 = GetPriceItem(lastprice);
            lastprice += (ExDouble)Symbol.GetOrderPriceUnit(true, lastprice);
            OrderPriceInfo3 = GetPriceItem(lastprice);
            lastprice += (ExDouble)Symbol.GetOrderPriceUnit(true, lastprice);
            OrderPriceInfo2 = GetPriceItem(lastprice);
            lastprice += (ExDouble)Symbol.GetOrderPriceUnit(true, lastprice);
            OrderPriceInfo1 = GetPriceItem(lastprice);
        }

        // 设置定点报价
        private void SetKnockPriceIntoView()
        {
            // Centres the ladder on sell level 1, or on the reference price when there is no sell
            // quote.
            if (Functions.Equal(Symbol.SellPrice1, 0))
            {
                SetViewInfoByMidPirce((ExDouble)KnockPrice);
            }
            else
            {
                SetViewInfoByMidPirce((ExDouble)Symbol.SellPrice1);
            }
        }
        #endregion



        #region 滑轮向上 并且挂到界面上
        //滑轮向上 并且挂到界面上
        private ExDouble ScrollUp(int num)
        {
            // Returns the new top price num ticks higher, or 0 with no rows, which
            // SetViewInfoByFirstPrice ignores. It first adds 100 rows whenever fewer than 30 ticks
            // remain above the top. The top is capped one tick below limit-up. For example, with
            // limit 11.00, tick 0.01 and top 10.98, three steps stop at 10.99.
            if (OrderPriceInfo1 == null)
            {
                return 0;
            }
            ExDouble firstprice = OrderPriceInfo1.Price;
            if ((AllPrice.Keys.Max() - firstprice) / (ExDouble)Symbol.GetOrderPriceUnit(false, firstprice) < 30d)  //添加价位集合保证向下滚动的时候有足够的价位供滚动
            {
                SetPriceUP(100);
            }

            for (int i = 0; i < num; i++)//向上滚动不是每次价位都加一档而是向上滚动一个配股差价。
            {
                firstprice += (ExDouble)Symbol.GetOrderPriceUnit(true, firstprice);
                if (firstprice > Symbol.MaxOrderPrice - Symbol.GetOrderPriceUnit(false, Symbol.MaxOrderPrice)) //不让价格超过涨停价格()
                {
                    firstprice -= (ExDouble)Symbol.GetOrderPriceUnit(false, firstprice);
                    break;
                }
            }
            return firstprice;
        }

        #endregion

        #region 滑轮向下 并且挂到界面上
        //滑轮向下 并且挂到界面上
        private ExDouble ScrollDown(int num)
        {
            // Returns the new bottom price num ticks lower, or 0 with no rows. It first adds 100
            // rows below whenever fewer than 30 ticks remain. The bottom stays at least one tick
            // above limit-down, rechecked after each step.
            if (OrderPriceInfo20 == null)
            {
                return 0;
            }

            ExDouble lastprice = OrderPriceInfo20.Price;
            if ((lastprice - AllPrice.Keys.Min()) / (ExDouble)Symbol.GetOrderPriceUnit(true, AllPrice.Keys.Min()) < 30d)
            {
                SetPriceDown(100);
            }
            for (int i = 0; i < num; i++) //向下滚动不是每次价位都加一档而是向下滚动一个配股差价。
            {
                lastprice -= (ExDouble)Symbol.GetOrderPriceUnit(false, lastprice);
                if (Symbol.MinOrderPrice + Symbol.GetOrderPriceUnit(true, Symbol.MinOrderPrice) > lastprice) //不让价格小于跌停价格(当配股差价变化的时候有可能出现上次滚动时判断价格小于跌停价 当前又大于跌停差价)
                {
                    lastprice += (ExDouble)Symbol.GetOrderPriceUnit(true, lastprice);
                    break;
                }
            }
            return lastprice;
        }
        #endregion

        #region 判断价格是否合理
        //判断价格是否合理
        private bool IsPriceValid(ExDouble price)
        {
            // With no symbol every price is invalid, so SetPriceInDic does nothing.
            bool valid = false;
            if (Symbol != null)
            {
                valid = Symbol.IsValidPrice(price);
            }
            return valid;
        }
        #endregion

        #region 构建一个OrderInput

        /// <summary>
        /// Builds a one-item OrderInput for the current account and symbol, or returns null when
        /// either is missing. Market orders carry MktOrderFlag 'A' and limit orders a space. Which
        /// extra fields are filled depends on FastOrderType.
        /// </summary>
        private OrderInput GetOrderInput(NorraBex.BuySell bs, ExDouble price, OrderMode mode, bool IsMktOrder = false)
        {
            if (Symbol == null)
            {
                return null;
            }
            if (AcctID == null)
            {
                return null;
            }
            OrderInput input = new OrderInput();
            input.OrderMode = (int)mode;
            OrderItem item = new OrderItem();
            item.InternalAcctId = AcctID.InternalAcctId;
            if (bs == NorraBex.BuySell.Sell)
            {
                item.BSType = 'S';
            }
            else
            {
                item.BSType = 'B';
            }
            if (IsMktOrder)//是否是市价委托
            {
                item.MktOrderFlag = 'A';
            }
            else//限价委托
            {
                item.MktOrderFlag = ' ';
            }
            item.ExchID = Symbol.ExchID;
            // Futures orders carry OC and hedge flags plus a price condition built from stop
            // visibility, match condition, price type and StopPrice. Missing selections are passed
            // as empty strings.
            if (this.FastOrderType == FastOrderType.Future)
            {
                item.OCFlag = OCFlag;
                item.HedgeFlag = F_HedgeFlag;
                bool isStopPrice = false;
                if (StopPriceVisibility == Visibility.Visible)
                {
                    isStopPrice = true;
                }

                string queryTimeCondition = string.Empty;
                if (SelectedF_MatchCondition != null)
                {
                    queryTimeCondition = SelectedF_MatchCondition.InteriorId;
                }

                string orderPriceType = string.Empty;
                if (SelectedF_OrderPriceType != null)
                {
                    orderPriceType = SelectedF_OrderPriceType.InteriorId;
                }
                OrderInput.SetFuturePriceCondition(item, isStopPrice, queryTimeCondition, orderPriceType, StopPrice);
            }
            if (this.FastOrderType == FastOrderType.Option)
            {
                item.OCFlag = OCFlag;
            }
            // The registration ID depends on the hedge flag for every order type, not only
            // futures.
            item.RegID = AcctID.GetMainRegIDByExchID(Symbol.ExchID, F_HedgeFlag);
            item.OrderPrice = price;
            item.OrderQty = Amount;
            item.StkID = Symbol.TradeCode;
            // Stock and futures share one pair of type codes, and options use another.
            if (FastOrderType == FastOrderType.Stock || this.FastOrderType == FastOrderType.Future)
            {
                item.OrderTypeFlag = "0";
                item.OrderTypeDetailFlag = "00";
            }
            if (this.FastOrderType == FastOrderType.Option)
            {
                item.OrderTypeFlag = "2";
                item.OrderTypeDetailFlag = "20";
                // The option match condition and covered flag are sent only when their selectors
                // are shown.
                if (F_MatchConditionVisibility == Visibility.Visible)
                {
                    item.F_MatchCondition = SelectedF_MatchCondition.InteriorId;
                }
                if (OptionUsedAssureFlagVisibility == Visibility.Visible)
                {
                    item.OptionUsedAssureFlag = OptionUsedAssureFlag;
                }
            }
            input.OrderList.Add(item);
            return input;
        }

        #endregion

        #region 一般下单
        /// <summary>
        /// 一般下单
        /// </summary>
        /// <param name="bs"></param>
        /// <param name="price"></param>
        private void SentSimpleOrder(NorraBex.BuySell bs, ExDouble price)
        {
            // Builds a general-mode limit order at the clicked price and hands it to the manager.
            if (Symbol != null)
            {
                OrderInput input = GetOrderInput(bs, price, OrderMode.GeneralOrder);
                MyTradeManager.SentGeneralOrder(input);
            }
            else
            {
                MessageBox.Show("证券代码不存在！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }
        #endregion

        #region 触价下单
        /// <summary>
        /// 触价下单
        /// </summary>
        /// <param name="bs"></param>
        /// <param name="price"></param>
        private void SetTouchOrder(NorraBex.BuySell bs, ExDouble price, AddOrSet aos)
        {
            // Set creates the touched order at this price with a full OrderInput. Add only raises
            // the quantity of the one already held. For example, Amount 5 clicked twice sends Set
            // with 5, then Add with 5, and the row shows 10.
            if (aos == AddOrSet.Set)
            {
                MyTradeManager.SetTouchedPriceOrder(price, GetOrderInput(bs, price, OrderMode.TouchOrder), bs);
            }
            else
            {
                MyTradeManager.AddTouchedPriceOrderQty(price, Amount, bs);
            }
        }
        #endregion

        #region 触价下单回调
        /// <summary>
        /// 触价下单回调
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="arg"></param>
        private void TouchOrderCallback(object obj, OnTouchedOrderDeleteEventArgs arg)
        {
            // The manager reports a removed touched order, and the matching side's touch count on
            // that price row drops to zero.
            if (arg.BSType == NorraBex.BuySell.Buy)
            {
                GetPriceItem(arg.Price).BuyTouchQty = 0;
            }
            else
            {
                GetPriceItem(arg.Price).SellTouchQty = 0;
            }
        }


        #endregion

        #region 委托记录不直接看快速交易中的队列,保留新下的委托记录和当前挂单记录
        /// <summary>
        /// 委托记录不直接看快速交易中的队列,保留新下的委托记录和当前挂单记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TradeQueryTool_RecordChgEvent(object sender, RecordChgEventArgs e)
        {
            // Applies one record change to the row counts on the UI dispatcher. Only records for
            // this account and symbol are applied. 'A' adds a new limit order, 'U' replaces its
            // filled quantity, and 'D' removes both quantities and forgets the order.
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                if (AcctID == null) return;
                if (e.Record.InternalAcctId != AcctID.InternalAcctId || Symbol == null || e.Record.ExchID != Symbol.ExchID || e.Record.StkId != Symbol.TradeCode)
                {
                    return;
                }
                // An order already known by serial is skipped, so a repeated add does not double
                // the working quantity.
                if (e.State == 'A')
                {
                    if (e.Record != null && e.Record.MktOrderFlag == NorraBex.Trade.LimitOrderFalg)
                    {
                        if (e.Record.BSType == 'B' && !MyRecordInfo.ContainsKey(e.Record.OrigSerialNo))
                        {
                            GetPriceItem(e.Record.OrderPrice).BuyOrderQty += e.Record.OrderQty;
                            MyRecordInfo.Add(e.Record.OrigSerialNo, new OrderRecordInfo(e.Record.OrderQty, e.Record.TotalKnockQty, e.Record.OrderPrice, 'B', e.Record.OrigSerialNo));
                        }
                        else if (e.Record.BSType == 'S' && !MyRecordInfo.ContainsKey(e.Record.OrigSerialNo))
                        {
                            GetPriceItem(e.Record.OrderPrice).SellOrderQty += e.Record.OrderQty;
                            MyRecordInfo.Add(e.Record.OrigSerialNo, new OrderRecordInfo(e.Record.OrderQty, e.Record.TotalKnockQty, e.Record.OrderPrice, 'S', e.Record.OrigSerialNo));
                        }
                    }
                }
                else if (e.State == 'U')
                {
                    // The row is found by the price stored when the order was added. The stored
                    // filled quantity is swapped for the new one: stored 2 and new 5 give a net
                    // rise of 3.
                    if (e.Record != null && e.Record.MktOrderFlag == NorraBex.Trade.LimitOrderFalg)
                    {
                        if (e.Record.BSType == 'B')
                        {
                            if (MyRecordInfo.ContainsKey(e.Record.OrigSerialNo))
                            {
                                SimpleListItem simpleitem = GetPriceItem((MyRecordInfo[e.Record.OrigSerialNo].OrderPrice));
                                simpleitem.BuyOrderDealQty -= MyRecordInfo[e.Record.OrigSerialNo].TotalKnockQty;
                                MyRecordInfo[e.Record.OrigSerialNo].TotalKnockQty = e.Record.TotalKnockQty;
                                simpleitem.BuyOrderDealQty += MyRecordInfo[e.Record.OrigSerialNo].TotalKnockQty;
                            }
                        }
                        else if (e.Record.BSType == 'S')
                        {
                            if (MyRecordInfo.ContainsKey(e.Record.OrigSerialNo))
                            {
                                SimpleListItem simpleitem = GetPriceItem((MyRecordInfo[e.Record.OrigSerialNo].OrderPrice));
                                simpleitem.SellOrderDealQty -= MyRecordInfo[e.Record.OrigSerialNo].TotalKnockQty;
                                MyRecordInfo[e.Record.OrigSerialNo].TotalKnockQty = e.Record.TotalKnockQty;
                                simpleitem.SellOrderDealQty += MyRecordInfo[e.Record.OrigSerialNo].TotalKnockQty;
                            }
                        }
                    }
                }
                else if (e.State == 'D')
                {
                    // Deletes reverse only orders this panel registered. The amounts removed are
                    // the stored ones, not the record's current values.
                    if (e.Record != null)
                    {
                        if (e.Record.BSType == 'B')
                        {
                            if (MyRecordInfo.ContainsKey(e.Record.OrigSerialNo))
                            {
                                SimpleListItem simpleitem = GetPriceItem(e.Record.OrderPrice);
                                simpleitem.BuyOrderQty -= MyRecordInfo[e.Record.OrigSerialNo].OrderQty;
                                simpleitem.BuyOrderDealQty -= MyRecordInfo[e.Record.OrigSerialNo].TotalKnockQty;
                                MyRecordInfo.Remove(e.Record.OrigSerialNo);
                            }
                        }
                        else
                        {
                            if (MyRecordInfo.ContainsKey(e.Record.OrigSerialNo))
                            {
                                SimpleListItem simpleitem = GetPriceItem(e.Record.OrderPrice);
                                simpleitem.SellOrderQty -= MyRecordInfo[e.Record.OrigSerialNo].OrderQty;
                                simpleitem.SellOrderDealQty -= MyRecordInfo[e.Record.OrigSerialNo].TotalKnockQty;
                                MyRecordInfo.Remove(e.Record.OrigSerialNo);
                            }
                        }
                    }
                }
            }));
        }

        #endregion

        #region 委托记录查询
        /// <summary>
        /// 委托记录查询
        /// </summary>
        private void Delegate2View()
        {
            // Rebuilds working and filled counts from scratch, leaving touch counts alone, from
            // every open record in RecordList. Add requires each OrigSerialNo to appear only once
            // there.
            MyRecordInfo.Clear();
            foreach (SimpleListItem item in AllPrice.Values)
            {
                CleanPriceItemWorkingQty(item);
            }
            CleanPriceItemWorkingQty(MaxOrderPriceInfo);
            CleanPriceItemWorkingQty(MinOrderPriceInfo);
            if (TradeQueryTool != null && TradeQueryTool.RecordList != null)
            {
                foreach (var record in TradeQueryTool.RecordList)
                {
                    if (record != null && record.UnKnockQty > 0)
                    {
                        if (record.BSType == 'B')
                        {
                            SimpleListItem simpleitem = GetPriceItem(record.OrderPrice);
                            simpleitem.BuyOrderQty += record.OrderQty;
                            simpleitem.BuyOrderDealQty += record.KnockQty;
                            MyRecordInfo.Add(record.OrigSerialNo, new OrderRecordInfo(record.OrderQty, record.KnockQty, record.OrderPrice, 'B', record.OrigSerialNo));
                        }
                        else if (record.BSType == 'S')
                        {
                            SimpleListItem simpleitem = GetPriceItem(record.OrderPrice);
                            simpleitem.SellOrderQty += record.OrderQty;
                            simpleitem.SellOrderDealQty += record.KnockQty;
                            MyRecordInfo.Add(record.OrigSerialNo, new OrderRecordInfo(record.OrderQty, record.KnockQty, record.OrderPrice, 'S', record.OrigSerialNo));
                        }
                    }
                }
            }
        }
        #endregion

        #region 委托记录查询条件
        /// <summary>
        /// 委托记录查询条件
        /// </summary> 

        private bool QueryFunc(OrderRecordBase orb)
        {
            // Record filter run by the query tool. It runs on the UI dispatcher because it reads
            // the Symbol dependency property, which WPF allows only on the owning thread.
            bool matches = false;
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                matches = orb != null && orb.StkId == Symbol.TradeCode && orb.ExchID == Symbol.ExchID
                    && orb.UnKnockQty > 0 && (orb.OrderMode == (int)OrderMode.GeneralOrder || orb.OrderMode == (int)OrderMode.TouchOrder)
                    && orb.MktOrderFlag == NorraBex.Trade.LimitOrderFalg;
            }));

            return matches;
        }



        #endregion

        #region 标的物冻结
        /// <summary>
        /// Opens the underlying-freeze window. With an account and symbol it passes the account,
        /// product and underlying code as "acct|product^underlying". The symbol is cast to
        /// CNOSymbol for those two fields.
        /// </summary>
        public IControlCommand BasicStockFrozenCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    WindowBase winbase = WindowManager.WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.OptionBasicStockFrozenOrder);
                    if (winbase != null)
                    {
                        if (AcctID != null && Symbol != null)
                        {
                            CNOSymbol o = Symbol as CNOSymbol;
                            winbase.Parameters = string.Format("{0}|{1}^{2}", AcctID.InternalAcctId, o.ProductID, o.BasicStkId);
                        }
                        winbase.Show(this, false);
                    }
                });
            }
        }
        #endregion

        #region 设置按钮
        /// <summary>
        /// 设置按钮
        /// </summary>
        public IControlCommand SettingButton
        {
            // Opens the settings dialog on the shared config; saving calls RefreshConfig to update
            // the manager. The getter builds a new command on each read.
            get
            {
                const string cmdName = "SettingButton";
                return new ControlCommand(cc =>
                {
                    FastOrderSetting fos = new FastOrderSetting(FastOrderType);
                    fos.MyConfig = MyConfig;
                    fos.SettingSave += RefreshConfig;
                    fos.ShowDialog(this.Window, null);
                }, null, false, cmdName);
            }
        }
        #endregion

        #region 价格上调
        // 价格上调
        public IControlCommand UpButton
        {
            // Jumps toward limit-up: the target top row is one tick below it, but one press moves
            // at most 10000 ticks. For example, top 10.00, tick 0.01 and target 499.99 differ by
            // 48999 ticks, so the new top is 110.00.
            get
            {
                const string cmdName = "UpButton";
                return new ControlCommand(cc =>
                {
                    if (CanWheel)
                    {
                        ExDouble price = MaxOrderPriceInfo.Price - (ExDouble)Symbol.GetOrderPriceUnit(false, MaxOrderPriceInfo.Price);
                        if ((price - OrderPriceInfo1.Price) / (ExDouble)Symbol.OrderPriceUnit > 10000d)
                        {
                            SetViewInfoByFirstPrice(OrderPriceInfo1.Price + (ExDouble)(Symbol.OrderPriceUnit * 10000));
                        }
                        else
                        {
                            SetViewInfoByFirstPrice(price);
                        }
                    }
                }, null, false, cmdName);
            }
        }
        #endregion

        #region 价格下调
        // 价格下调
        public IControlCommand DownButton
        {
            // Jumps toward limit-down: the target bottom row is one tick above it, but one press
            // moves at most 10000 ticks. Nothing happens when the symbol's tick is zero.
            get
            {
                const string cmdName = "DownButton";

                return new ControlCommand(cc =>
                {
                    if (CanWheel)
                    {
                        ExDouble price = MinOrderPriceInfo.Price + (ExDouble)Symbol.OrderPriceUnit;
                        if (Symbol.OrderPriceUnit != 0)
                        {
                            if ((OrderPriceInfo20.Price - price) / (ExDouble)Symbol.OrderPriceUnit > 10000d)
                            {
                                SetViewInfoByLastPrice(OrderPriceInfo20.Price - (ExDouble)(Symbol.OrderPriceUnit * 10000));
                            }
                            else
                            {
                                SetViewInfoByLastPrice(price);
                            }
                        }
                    }
                }, null, false, cmdName);
            }
        }
        #endregion

        #region 盘口的鼠标事件
        /// <summary>
        /// Each handler passes an array holding the label, the mouse arguments and the row item
        /// bound to the label's DataContext to the matching command.
        /// </summary>
        private void Buy_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            BuyOrder.Execute(new object[] { sender, e, ((Label)sender).DataContext });
        }

        private void Sell_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SellOrder.Execute(new object[] { sender, e, ((Label)sender).DataContext });
        }

        private void BuyTouch_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            BuyTouchOrder.Execute(new object[] { sender, e, ((Label)sender).DataContext });
        }

        private void SellTouch_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SellTouchOrder.Execute(new object[] { sender, e, ((Label)sender).DataContext });
        }

        private void Ladder_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            MouseWheelPrice.Execute(new object[] { sender, e });
        }
        #endregion

        #region 点击盘口价买
        /// <summary>
        /// 点击盘口价买
        /// </summary>
        public ICommand BuyOrder
        {
            // Checks run in this order: row, symbol, account, nonzero Amount. Only the last three
            // show a prompt. The label takes focus before any check.
            get
            {
                return new DelegateCommand<Label, MouseButtonEventArgs, SimpleListItem>
                ((o, e, item) =>
                {
                    if (o != null)
                    {
                        o.Focus();
                    }
                    if (item == null)
                    {
                        return;
                    }

                    if (Symbol == null)
                    {
                        MessageBox.Show("证券代码不存在！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }

                    if (AcctID == null)
                    {
                        MessageBox.Show("资金账号不存在,无法下单！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }

                    if (Amount == 0)
                    {
                        MessageBox.Show("请填写委托数量", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }

                    SentSimpleOrder(NorraBex.BuySell.Buy, item.Price);
                });
            }
        }
        #endregion

        #region 点击盘口价卖
        /// <summary>
        /// 点击盘口价卖
        /// </summary>
        public ICommand SellOrder
        {
            // Same checks as the buy command, but focus moves only after all of them pass.
            get
            {
                return new DelegateCommand<Label, MouseButtonEventArgs, SimpleListItem>
                ((o, e, item) =>
                {
                    if (item == null)
                    {
                        return;
                    }

                    if (Symbol == null)
                    {
                        MessageBox.Show("证券代码不存在！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }

                    if (AcctID == null)
                    {
                        MessageBox.Show("资金账号不存在,无法下单！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }

                    if (Amount == 0)
                    {
                        MessageBox.Show("请填写委托数量", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }
                    if (o != null)
                    {
                        o.Focus();
                    }
                    SentSimpleOrder(NorraBex.BuySell.Sell, item.Price);
                });
            }
        }
        #endregion

        #region 鼠标滚轮向上
        /// <summary>
        /// 鼠标滚轮向上
        /// </summary>
        public IControlCommand UpWheel
        {
            // Moves the ladder up by one tick.
            get
            {
                const string cmdName = "UpWheel";
                return new ControlCommand(cc =>
                {
                    if (CanWheel)
                    {
                        SetViewInfoByFirstPrice(ScrollUp(1));
                    }
                }, null, false, cmdName);
            }
        }
        #endregion

        #region 鼠标滚轮向下
        /// <summary>
        /// 鼠标滚轮向下
        /// </summary>
        public IControlCommand DownWheel
        {
            // Moves the ladder down by one tick.
            get
            {
                const string cmdName = "DownWheel";
                return new ControlCommand(cc =>
                {
                    if (CanWheel)
                    {
                        SetViewInfoByLastPrice(ScrollDown(1));
                    }
                }, null, false, cmdName);
            }
        }
        #endregion

        #region 点击买触价
        /// <summary>
        /// 点击买触价
        /// </summary>
        public ICommand BuyTouchOrder
        {
            // The first click at a price creates the touched buy order, and later clicks add
            // Amount to it. The row's count is raised here and zeroed only by TouchOrderCallback.
            get
            {
                return new DelegateCommand<Label, MouseButtonEventArgs, SimpleListItem>((o, e, item) =>
                {
                    if (o != null)
                    {
                        o.Focus();
                    }
                    if (item == null)
                    {
                        return;
                    }
                    if (Symbol == null)
                    {
                        MessageBox.Show("证券代码不存在！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }
                    if (AcctID == null)
                    {
                        MessageBox.Show("资金账号不存在,无法下单！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }
                    if (Amount == 0)
                    {
                        MessageBox.Show("请填写委托数量", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }
                    if (item.BuyTouchQty == 0)
                    {
                        SetTouchOrder(NorraBex.BuySell.Buy, item.Price, AddOrSet.Set);
                    }
                    else
                    {
                        SetTouchOrder(NorraBex.BuySell.Buy, item.Price, AddOrSet.Add);
                    }

                    item.BuyTouchQty = (item.BuyTouchQty + Amount);
                });
            }
        }
        #endregion

        #region 点击卖触价
        /// <summary>
        /// 点击卖触价
        /// </summary>
        public ICommand SellTouchOrder
        {
            // Sell-side twin of the touch buy command: create on the first click, add on later
            // ones, raising the row's sell touch count.
            get
            {
                return new DelegateCommand<Label, MouseButtonEventArgs, SimpleListItem>((o, e, item) =>
                    {
                        if (o != null)
                        {
                            o.Focus();
                        }
                        if (item == null)
                        {
                            return;
                        }
                        if (Symbol == null)
                        {
                            MessageBox.Show("证券代码不存在！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            return;
                        }

                        if (AcctID == null)
                        {
                            MessageBox.Show("资金账号不存在,无法下单！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            return;
                        }

                        if (Amount == 0)
                        {
                            MessageBox.Show("请填写委托数量", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            return;
                        }

                        if (item.SellTouchQty == 0)
                        {
                            SetTouchOrder(NorraBex.BuySell.Sell, item.Price, AddOrSet.Set);
                        }
                        else
                        {
                            SetTouchOrder(NorraBex.BuySell.Sell, item.Price, AddOrSet.Add);
                        }
                        item.SellTouchQty += Amount;
                    });
            }
        }

        #endregion

        #region 鼠标滚轮
        //鼠标滚轮
        public ICommand MouseWheelPrice
        {
            // Scrolls three ticks per notch. A positive delta moves up; zero or negative moves
            // down.
            get
            {
                return new DelegateCommand<object, MouseWheelEventArgs>((o, e) =>
                {
                    if (CanWheel)
                    {
                        if (e.Delta > 0)
                        {
                            SetViewInfoByFirstPrice(ScrollUp(3));
                        }
                        else
                        {
                            SetViewInfoByLastPrice(ScrollDown(3));
                        }
                    }
                });
            }
        }
        #endregion

        #region 双击盘口打开普通行情
        //双击盘口打开普通行情
        public ICommand OpenNormalQuotationCommand
        {
            get
            {
                return new DelegateCommand<object, MouseButtonEventArgs>((o, e) =>
                    {
                        MessageBox.Show("doubclick");
                    });

            }
        }
        #endregion

        #region 移除触价买单外其他和该价格相同的触价买单
        /// <summary>
        /// 移除触价买单外其他和该价格相同的触价买单
        /// </summary>
        public ICommand RemoveBuyTouchOrder
        {
            // This command leaves the row count alone; TouchOrderCallback zeroes it when the
            // manager raises OnTouchedOrderDeleteEvent.
            get
            {
                return new DelegateCommand<SimpleListItem>((item) =>
                    {
                        if (!IsCanOrder || item == null)
                        {
                            return;
                        }
                        MyTradeManager.RemoveTouchedPriceOrderByPrice(item.Price, NorraBex.BuySell.Buy);
                    });
            }
        }
        #endregion

        #region 移除触价卖单外其他和该价格相同的触价卖单
        /// <summary>
        /// 移除触价卖单外其他和该价格相同的触价卖单
        /// </summary>
        public ICommand RemoveSellTouchOrder
        {
            get
            {
                return new DelegateCommand<SimpleListItem>((item) =>
                    {
                        if (!IsCanOrder || item == null)
                        {
                            return;
                        }
                        MyTradeManager.RemoveTouchedPriceOrderByPrice(item.Price, NorraBex.BuySell.Sell);
                    });
            }
        }
        #endregion

        #region 撤销所有买触价
        //撤销所有买触价
        public IControlCommand RemoveAllBuyTouch
        {
            // Clears every buy touched order the manager holds; needs only symbol and account.
            get
            {
                const string cmdName = "RemoveAllSellTouch";
                return new ControlCommand(cc =>
                {
                    if (!IsCanOrder)
                    {
                        return;
                    }
                    MyTradeManager.RemoveAllBuyTouchedPrice();
                }, null, false, cmdName);
            }
        }
        #endregion


        #region 撤销所有卖触价
        //撤销所有卖触价
        public IControlCommand RemoveAllSellTouch
        {
            get
            {
                const string cmdName = "RemoveAllSellTouch";
                return new ControlCommand(cc =>
                {
                    if (!IsCanOrder)
                    {
                        return;
                    }
                    MyTradeManager.RemoveAllSellTouchedPrice();
                }, null, false, cmdName);
            }
        }
        #endregion

        #region 市价买单
        //市价买单
        public IControlCommand MktOrderBuy
        {
            // Market buy at price 0 with the market flag, using the same symbol, account and
            // Amount checks as row clicks.
            get
            {
                const string cmdName = "MktOrderBuy";
                return new ControlCommand(cc =>
                {
                    if (Symbol == null)
                    {
                        MessageBox.Show("证券代码不存在！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }

                    if (AcctID == null)
                    {
                        MessageBox.Show("资金账号不存在,无法下单！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }

                    if (Amount == 0)
                    {
                        MessageBox.Show("请填写委托数量", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }

                    MyTradeManager.SentGeneralOrder(GetOrderInput(NorraBex.BuySell.Buy, 0, OrderMode.GeneralOrder, true));
                }, null, false, cmdName);
            }
        }

        #endregion

        #region 市价卖单
        //市价卖单
        public IControlCommand MktOrderSell
        {
            // Market sell at price 0 with the market flag, using the same checks.
            get
            {
                const string cmdName = "MktOrderSell";
                return new ControlCommand(cc =>
                {
                    if (Symbol == null)
                    {
                        MessageBox.Show("证券代码不存在！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }

                    if (AcctID == null)
                    {
                        MessageBox.Show("资金账号不存在,无法下单！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }

                    if (Amount == 0)
                    {
                        MessageBox.Show("请填写委托数量", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }

                    MyTradeManager.SentGeneralOrder(GetOrderInput(NorraBex.BuySell.Sell, 0, OrderMode.GeneralOrder, true));
                }, null, false, cmdName);
            }
        }
        #endregion

        #region 撤销该价格的所有买委托
        //撤销该价格的所有买委托
        public ICommand RevocationBuyOrderByPrice
        {
            // Hands the manager a snapshot copy of RecordList, so later record changes do not
            // alter the list being revoked.
            get
            {
                return new DelegateCommand<SimpleListItem>((item) =>
                    {
                        if (!IsCanOrder || item == null)
                        {
                            return;
                        }
                        MyTradeManager.RevocationOrderByPrice(item.Price, NorraBex.BuySell.Buy, TradeQueryTool.RecordList.ToList());

                    });
            }
        }
        #endregion

        #region 撤销该价格的所有卖委托
        //撤销该价格的所有卖委托
        public ICommand RevocationSellOrderByPrice
        {
            get
            {
                return new DelegateCommand<SimpleListItem>((item) =>
                    {
                        if (!IsCanOrder || item == null)
                        {
                            return;
                        }
                        MyTradeManager.RevocationOrderByPrice(item.Price, NorraBex.BuySell.Sell, TradeQueryTool.RecordList.ToList());
                    });
            }
        }
        #endregion

        #region 撤销所有买委托
        //撤销所有买委托
        public IControlCommand RevocationAllBuyOrder
        {
            // Revokes using a snapshot of the current records; needs symbol and account.
            get
            {
                const string cmdName = "RevocationAllBuyOrder";
                return new ControlCommand(cc =>
                {
                    if (IsCanOrder)
                    {
                        MyTradeManager.RevocationBuyOrders(TradeQueryTool.RecordList.ToList());
                    }
                }, null, false, cmdName);
            }
        }
        #endregion

        #region 撤销所有卖委托
        //撤销所有卖委托
        public IControlCommand RevocationAllSellOrder
        {
            get
            {
                const string cmdName = "RevocationAllSellOrder";
                return new ControlCommand(cc =>
                {
                    if (IsCanOrder)
                    {
                        MyTradeManager.RevocationSellOrders(TradeQueryTool.RecordList.ToList());
                    }

                }, null, false, cmdName);
            }
        }

        #endregion

        #region 回到涨幅价
        // 回到涨幅价
        public IControlCommand BackToSell1
        {
            // Recentres the ladder on sell level 1 or on the reference price, only in plain ladder
            // mode.
            get
            {
                const string cmdName = "BackToSell1";
                return new ControlCommand(cc =>
                {
                    if (CanWheel)
                    {

                        SetKnockPriceIntoView();
                    }
                }, null, false, cmdName);
            }
        }
        #endregion

        #region 点击触价计数
        /// <summary>
        /// 点击触价计数
        /// </summary>
        public IControlCommand TouchInfoButton
        {
            // Opens the touched-order info window for this account and symbol; with no account it
            // does nothing.
            get
            {
                const string cmdName = "TouchInfoButton";
                return new ControlCommand(cc =>
                {
                    if (AcctID == null)
                    {
                        return;
                    }
                    FastOrderErrorInfoWin win = new FastOrderErrorInfoWin();
                    win.InternalAcctId = AcctID.InternalAcctId;
                    win.Symbol = Symbol;
                    win.Show(this.Window);
                }, null, false, cmdName);
            }
        }
        #endregion

        #region 关闭
        private static Action<object, MouseButtonEventArgs> Close_MouseDoubleClick;
        #endregion
    }
}
