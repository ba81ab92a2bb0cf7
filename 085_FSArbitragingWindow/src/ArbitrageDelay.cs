/*
 * Lets the user roll the futures position of one arbitrage: it closes one held futures contract
 * and opens another of the same product, and sends both legs together as one group order. The
 * constructor loads the XAML, wires the OK and Cancel commands, and stores the arbitrage number
 * and a callback. On first activation it reads quantities from DataManager, builds the close list
 * from the arbitrage's holdings and the open list from the quotation center, and picks a default
 * contract for each. Values move between the XAML and the code through the dependency properties
 * below. OK runs validation first and then sends the order, and the window closes only when both
 * succeed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;
using Cubic.Quotation;
using FSArbMessages;

namespace FSArbitragingWindow
{
    public partial class ArbitrageDelay : WindowBase
    {
        /// <summary>
        /// 套利编号
        /// </summary>
        public int ArbitrageNo
        {
            // Key used for every lookup in DataManager.ArbitragingList,
            // DataManager.ArbFutureHolding and the order proxy items. The constructor sets it from
            // its argument.
            get { return (int)base.GetValue(ArbitrageNoProperty); }
            set { base.SetValue(ArbitrageNoProperty, value); }
        }

        /// <summary>
        /// 当前转换系数
        /// </summary>
        public int ConvertQty
        {
            // Copied from the arbitrage on first activation, or 0 when the arbitrage isn't found.
            // It is multiplied by OrderQty to give the default OpenAmount.
            get { return (int)base.GetValue(ConvertQtyProperty); }
            set { base.SetValue(ConvertQtyProperty, value); }
        }

        /// <summary>
        /// 当前构建套利数量
        /// </summary>
        public long OrderQty
        {
            // Backed by OrderQtyPropery, which is registered under the name "OrderQty". It is
            // filled from the arbitrage together with ConvertQty.
            get { return (long)base.GetValue(OrderQtyPropery); }
            set { base.SetValue(OrderQtyPropery, value); }
        }


        /// <summary>
        /// 期货平仓合约列表
        /// </summary>
        public List<SymbolBase> CloseSymbolsSource
        {
            // The constructor creates this list, and GetCloseFutureList fills it in place with Add
            // rather than assigning a new list. It only receives holdings whose quantity, net of
            // pending opens, is above zero.
            get { return (List<SymbolBase>)base.GetValue(CloseSymbolsSourceProperty); }
            set { base.SetValue(CloseSymbolsSourceProperty, value); }
        }
        public event PropertyChangedHandler CloseSymbolsSourceChanged;

        /// <summary>
        /// 期货开仓合约列表
        /// </summary>
        public List<SymbolBase> OpenSymbolsSource
        {
            // The constructor creates this list, and GetOpenFutureList clears and refills it in
            // place. It holds unexpired, non-virtual contracts of the arbitrage's product, ordered
            // by EndDate.
            get { return (List<SymbolBase>)base.GetValue(OpenSymbolsSourceProperty); }
            set { base.SetValue(OpenSymbolsSourceProperty, value); }
        }
        public event PropertyChangedHandler OpenSymbolsSourceChanged;

        /// <summary>
        /// 当前平仓合约
        /// </summary>
        public string CloseSymbolID
        {
            // Holds a SymbolBase.ServerCode, compared with ExchId + StkId of the holdings.
            // GetCloseFutureList sets it, and "" means no contract can be closed.
            get { return (string)base.GetValue(CloseSymbolIDProperty); }
            set { base.SetValue(CloseSymbolIDProperty, value); }
        }
        public event PropertyChangedHandler CloseSymbolIDChanged;

        /// <summary>
        /// 当前开仓合约
        /// </summary>
        public string OpenSymbolID
        {
            // Holds a SymbolBase.ServerCode chosen by GetOpenFutureList, or "" when no open
            // contract is available. A blank value makes FutureDelayOrder skip the open leg.
            get { return (string)base.GetValue(OpenSymbolIDProperty); }
            set { base.SetValue(OpenSymbolIDProperty, value); }
        }
        public event PropertyChangedHandler OpenSymbolIDChanged;

        /// <summary>
        /// 平仓价
        /// </summary>
        public double ClosePrice
        {
            // Sent as the close leg's OrderPrice. It may stay 0 only when CloseMktOrderFlg is not
            // the space character; otherwise validation rejects it.
            get { return (double)GetValue(ClosePriceProperty); }
            set { SetValue(ClosePriceProperty, value); }
        }
        public event PropertyChangedHandler ClosePriceChanged;

        /// <summary>
        /// 开仓价
        /// </summary>
        public double OpenPrice
        {
            // Sent as the open leg's OrderPrice, and checked against 0 under the same
            // OpenMktOrderFlg rule as the close price.
            get { return (double)GetValue(OpenPriceProperty); }
            set { SetValue(OpenPriceProperty, value); }
        }
        public event PropertyChangedHandler OpenPriceChanged;

        /// <summary>
        /// 平仓手数
        /// </summary>
        public long CloseAmount
        {
            // Defaults to 0. It is set by the CloseSymbolIDChanged handler only when the holding
            // left after pending opens is positive, so a 0 here blocks OK through the validation
            // check.
            get { return (long)GetValue(CloseAmountProperty); }
            set { SetValue(CloseAmountProperty, value); }
        }
        public event PropertyChangedHandler CloseAmountChanged;

        /// <summary>
        /// 开仓手数
        /// </summary>
        public long OpenAmount
        {
            // Starts as ConvertQty * OrderQty on first activation. A value of 0 fails validation,
            // and a negative value passes validation, but FutureDelayOrder then drops the open
            // leg.
            get { return (long)GetValue(OpenAmountProperty); }
            set { SetValue(OpenAmountProperty, value); }
        }
        public event PropertyChangedHandler OpenAmountChanged;

        /// <summary>
        /// 展开 按钮显示/隐藏 属性
        /// </summary>
        public System.Windows.Visibility IsDetailButtonShow
        {
            // Defaults to Collapsed in its registration, and the code shown here never changes it.
            get { return (System.Windows.Visibility)base.GetValue(IsDetailButtonShowProperty); }
            set { base.SetValue(IsDetailButtonShowProperty, value); }
        }
        public event PropertyChangedHandler IsDetailButtonChanged;

        /// <summary>
        /// 开仓市价价单标志
        /// </summary>
        public char OpenMktOrderFlg
        {
            // The space character is the registered default, and it is the only value for which
            // validation demands a non-zero OpenPrice. Any other value is sent as MktOrderFlag
            // unchanged.
            get { return (char)base.GetValue(OpenMktOrderFlgProperty); }
            set { base.SetValue(OpenMktOrderFlgProperty, value); }
        }
        public event PropertyChangedHandler OpenMktOrderFlgChanged;

        /// <summary>
        /// 平仓市价价单标志
        /// </summary>
        public char CloseMktOrderFlg
        {
            // Same rule as OpenMktOrderFlg, applied to the close leg and ClosePrice.
            get { return (char)base.GetValue(CloseMktOrderFlgProperty); }
            set { base.SetValue(CloseMktOrderFlgProperty, value); }
        }
        public event PropertyChangedHandler CloseMktOrderFlgChanged;

        /// <summary>
        /// 注册命令到主窗口。
        /// </summary>
        public IControlCommand SureCommand
        {
            // Assigned once in the constructor from OKButtonCommand, which builds a new
            // ControlCommand on every get.
            get { return (IControlCommand)base.GetValue(SureCommandProperty); }
            set { base.SetValue(SureCommandProperty, value); }
        }

        /// <summary>
        /// 注册命令到主窗口。
        /// </summary>
        public IControlCommand CancelCommand
        {
            get { return (IControlCommand)base.GetValue(CancelCommandProperty); }
            set { base.SetValue(CancelCommandProperty, value); }
        }

        #region 依赖属性

        /// <summary>
        /// 套利编号
        /// </summary>
        public static readonly System.Windows.DependencyProperty ArbitrageNoProperty =
            System.Windows.DependencyProperty.Register("ArbitrageNo", typeof(int), typeof(ArbitrageDelay),
            new System.Windows.FrameworkPropertyMetadata(0,
            System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 当前转换系数
        /// </summary>
        public static readonly System.Windows.DependencyProperty ConvertQtyProperty =
            System.Windows.DependencyProperty.Register("ConvertQty", typeof(int), typeof(ArbitrageDelay),
            new System.Windows.FrameworkPropertyMetadata(0,
            System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 当前构建套利数量
        /// </summary>
        public static readonly System.Windows.DependencyProperty OrderQtyPropery =
            System.Windows.DependencyProperty.Register("OrderQty", typeof(long), typeof(ArbitrageDelay),
            new System.Windows.FrameworkPropertyMetadata((long)0,
            System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 期货平仓合约列表
        /// </summary>
        public static readonly System.Windows.DependencyProperty CloseSymbolsSourceProperty =
            System.Windows.DependencyProperty.Register("CloseSymbolsSource", typeof(List<SymbolBase>), typeof(ArbitrageDelay),
            new System.Windows.FrameworkPropertyMetadata(null,
            System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 期货开仓合约列表
        /// </summary>
        public static readonly System.Windows.DependencyProperty OpenSymbolsSourceProperty =
            System.Windows.DependencyProperty.Register("OpenSymbolsSource", typeof(List<SymbolBase>), typeof(ArbitrageDelay),
            new System.Windows.FrameworkPropertyMetadata(null,
            System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 当前平仓合约
        /// </summary>
        public static readonly System.Windows.DependencyProperty CloseSymbolIDProperty =
            System.Windows.DependencyProperty.Register("CloseSymbolID", typeof(string), typeof(ArbitrageDelay),
            new System.Windows.FrameworkPropertyMetadata(null,
            System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 当前开仓合约
        /// </summary>
        public static readonly System.Windows.DependencyProperty OpenSymbolIDProperty =
            System.Windows.DependencyProperty.Register("OpenSymbolID", typeof(string), typeof(ArbitrageDelay),
            new System.Windows.FrameworkPropertyMetadata(null,
            System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 平仓价
        /// </summary>
        public static readonly System.Windows.DependencyProperty ClosePriceProperty =
            System.Windows.DependencyProperty.Register("ClosePrice", typeof(double), typeof(ArbitrageDelay),
            new System.Windows.FrameworkPropertyMetadata((double)0,
            System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 开仓价
        /// </summary>
        public static readonly System.Windows.DependencyProperty OpenPriceProperty =
            System.Windows.DependencyProperty.Register("OpenPrice", typeof(double), typeof(ArbitrageDelay),
            new System.Windows.FrameworkPropertyMetadata((double)0,
            System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 平仓手数
        /// </summary>
        public static readonly System.Windows.DependencyProperty CloseAmountProperty =
            System.Windows.DependencyProperty.Register("CloseAmount", typeof(long), typeof(ArbitrageDelay),
            new System.Windows.FrameworkPropertyMetadata((long)0,
            System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 开仓手数
        /// </summary>
        public static readonly System.Windows.DependencyProperty OpenAmountProperty =
            System.Windows.DependencyProperty.Register("OpenAmount", typeof(long), typeof(ArbitrageDelay),
            new System.Windows.FrameworkPropertyMetadata((long)0,
            System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 展开 按钮显示/隐藏 属性 
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsDetailButtonShowProperty = System.Windows.DependencyProperty.Register(
            "IsDetailButtonShow", typeof(System.Windows.Visibility), typeof(ArbitrageDelay),
            new System.Windows.FrameworkPropertyMetadata(System.Windows.Visibility.Collapsed,
            System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 开仓市价价单标志
        /// </summary>
        public static readonly System.Windows.DependencyProperty OpenMktOrderFlgProperty =
            System.Windows.DependencyProperty.Register("OpenMktOrderFlg", typeof(char), typeof(ArbitrageDelay),
            new System.Windows.FrameworkPropertyMetadata(' ',
            System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 平仓仓市价价单标志
        /// </summary>
        public static readonly System.Windows.DependencyProperty CloseMktOrderFlgProperty =
            System.Windows.DependencyProperty.Register("CloseMktOrderFlg", typeof(char), typeof(ArbitrageDelay),
            new System.Windows.FrameworkPropertyMetadata(' ',
            System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | System.Windows.FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 注册命令到主窗口。
        /// </summary>
        public static readonly System.Windows.DependencyProperty SureCommandProperty = System.Windows.DependencyProperty.Register("SureCommand", typeof(IControlCommand), typeof(ArbitrageDelay), new System.Windows.FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        /// <summary>
        /// 注册命令到主窗口。
        /// </summary>
        public static readonly System.Windows.DependencyProperty CancelCommandProperty = System.Windows.DependencyProperty.Register("CancelCommand", typeof(IControlCommand), typeof(ArbitrageDelay), new System.Windows.FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback));

        #endregion

        /// <summary>
        /// Instance obtained with this window as the argument and used only to send the group
        /// order. The pending-quantity lookups instead use OrderManager.GetInstance(null).
        /// </summary>
        private OrderManager Managaer;
        /// <summary>
        /// Callback supplied by the creator. It receives the first item of the GroupOrder result
        /// after a successful send, and is skipped when null.
        /// </summary>
        private System.Action<OrderProxyInfo> delayAction;

        /// <summary>
        /// Backing field raised through OnPropertyChanged, unlike the dependency properties above.
        /// Nothing in this code assigns it.
        /// </summary>
        private ObservableCollection<FSArbBatchSerialNo> batchSerialList;
        /// <summary>
        /// 批次号集合属性
        /// </summary>
        public ObservableCollection<FSArbBatchSerialNo> BatchSerialList
        {
            get { return batchSerialList; }
            set
            {
                // The reference comparison skips notification when the same collection is assigned
                // again.
                if (batchSerialList != value)
                {
                    batchSerialList = value;
                    this.OnPropertyChanged("BatchSerialList");
                }
            }
        }
        /// <summary>
        /// 套利编号
        /// </summary>
        public ArbitrageDelay(int arbitrageNo,System.Action<OrderProxyInfo> delayAction)
        {
            // Loads ArbitrageDelay.xaml through a relative URI, so the bound controls exist before
            // the properties below are set.
            System.Windows.Application.LoadComponent(this, QuadeRia.Common.Helpers.XamlHelper.GetRelativeUri("ArbitrageDelay.xaml", UriKind.Relative));
            Managaer = OrderManager.GetInstance(this);
            // The commands are captured once here. The later getters would return new command
            // objects, but those are not what the XAML sees.
            SureCommand = OKButtonCommand;
            CancelCommand = CancelButtonCommand;
            ArbitrageNo = arbitrageNo;
            this.delayAction = delayAction;
            // Both lists must exist before OnFirstActived, because GetCloseFutureList and
            // GetOpenFutureList add to them without creating them.
            CloseSymbolsSource = new List<SymbolBase>();
            OpenSymbolsSource = new List<SymbolBase>();

            // Subscribed after the lists and ArbitrageNo are set, because the handler filters
            // holdings by ArbitrageNo.
            this.CloseSymbolIDChanged += ArbitrageDelay_CloseSymbolIDChanged;

        }

        /// <summary>
        /// Sets the default close quantity for the newly selected contract as the holding's
        /// CurrentQty minus the quantity pending in open orders. Example: CurrentQty 10 with 3
        /// pending gives CloseAmount 7. When the result is not positive, or no holding matches,
        /// CloseAmount keeps its previous value.
        /// </summary>
        void ArbitrageDelay_CloseSymbolIDChanged()
        {
            // Matches the holding by concatenating ExchId and StkId, which must equal the
            // ServerCode stored in CloseSymbolID.
            FSArbFutureHolding fh = DataManager.ArbFutureHolding.FirstOrDefault(x => x.ArbitrageNo == this.ArbitrageNo && (x.ExchId + x.StkId) == CloseSymbolID);

            // This proxy lookup can return null when the arbitrage has no order proxy, and the
            // next step then treats the pending quantity as 0.
            OrderProxyInfo orderProxyInfo = OrderManager.GetInstance(null).ProxyInfoItems.FirstOrDefault(x => x.ArbitragingNo == this.ArbitrageNo);
            if (fh != null)
            {
                // GetNeedQty is queried with the codes 'B' and 'O' for this contract's StkId. It
                // is the same query used when building the close list, so the list and the default
                // amount stay consistent.
                long openTodayQty = orderProxyInfo != null ? orderProxyInfo.GetNeedQty(this.ArbitrageNo, fh.StkId, 'B', 'O') : 0;
                if (fh.CurrentQty - openTodayQty > 0)
                {
                    //期货平今仓——默认的平仓数量应该为：可用持仓-委托的开仓持仓
                    this.CloseAmount = fh.CurrentQty - openTodayQty;
                }
            }
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            // An ArbitrageNo no longer in DataManager.ArbitragingList when the window is first
            // activated gives quantities of 0.
            FSArbitraging arbitrage = DataManager.ArbitragingList.FirstOrDefault(x => x.ArbitrageNo == ArbitrageNo);
            // ConvertQty is set before OrderQty, and both are set before OpenAmount, because the
            // product below reads both properties back. Example: ConvertQty 2 and OrderQty 50 give
            // OpenAmount 100.
            ConvertQty = arbitrage == null ? 0 : arbitrage.ConvertQty;
            OrderQty = arbitrage == null ? 0 : arbitrage.OrderQty;
            OpenAmount = ConvertQty * OrderQty;

            // Order matters here. GetOpenFutureList reads CloseSymbolID, which GetCloseFutureList
            // sets, to choose the open contract after the close contract.
            GetCloseFutureList();
            GetOpenFutureList();
        }


        /// <summary>
        /// 获取期货平仓合约列表
        /// </summary>
        private void GetCloseFutureList()
        {
            //获取当前套利下的持仓合约
            List<FSArbFutureHolding> fhs = DataManager.ArbFutureHolding.Where(x => x.ArbitrageNo == ArbitrageNo).OrderBy(x => x.StkId).ToList();
            // Fetched once, outside the loop, so every holding is checked against the same proxy.
            // A null proxy means 0 pending for each holding.
            OrderProxyInfo orderProxyInfo = OrderManager.GetInstance(null).ProxyInfoItems.FirstOrDefault(x => x.ArbitragingNo == this.ArbitrageNo);

            foreach (FSArbFutureHolding fh in fhs)
            {
                long openTodayQty = orderProxyInfo != null ? orderProxyInfo.GetNeedQty(this.ArbitrageNo, fh.StkId, 'B', 'O') : 0;
                // Holdings with no Symbol are skipped even when they have quantity, since the list
                // stores SymbolBase objects.
                if (fh.CurrentQty - openTodayQty > 0 && fh.Symbol != null)
                {
                    CloseSymbolsSource.Add(fh.Symbol);
                }
            }
            // The default close contract is the one with the earliest EndDate, even though the
            // holdings were ordered by StkId. An empty list gives "".
            CloseSymbolID = CloseSymbolsSource.Count() > 0 ? CloseSymbolsSource.OrderBy(x => x.EndDate).FirstOrDefault().ServerCode : "";
        }

        /// <summary>
        /// 获取期货开仓合约列表
        /// </summary>
        private void GetOpenFutureList()
        {
            // Reads the arbitrage again instead of reusing the one from OnFirstActived. A missing
            // arbitrage leaves the open list empty and OpenSymbolID set to "".
            FSArbitraging arbitrage = DataManager.ArbitragingList.FirstOrDefault(x => x.ArbitrageNo == ArbitrageNo);
            // Captured before OpenSymbolsSource is cleared. A CloseSymbolID that matches nothing
            // gives null, and the index logic below then falls back to position 0.
            SymbolBase closeSymbol = CloseSymbolsSource.FirstOrDefault(x => x.ServerCode == CloseSymbolID);
            OpenSymbolsSource.Clear();
            OpenSymbolID = "";
            if (arbitrage == null)
            {
                return;
            }
            List<SymbolBase> symbols = new List<SymbolBase>();

            // First tries the arbitrage's own futures code, ExchId plus StkId, to learn its
            // ProductID. The whole product is then listed from that ProductID.
            SymbolBase symbol = Cubic.Quotation.QuotationCenter.QuotCenter.GetSymbol(arbitrage.FutureExchId + arbitrage.FutureStkId);
            if (symbol != null)
            {
                // Matches on the same exchange with a case-insensitive ProductID, so contracts of
                // every expiry of that product are collected.
                symbols = Cubic.Quotation.QuotationCenter.QuotCenter.AllSymbols.Where(x => x.ExchID == arbitrage.FutureExchId && string.Equals(x.ProductID, symbol.ProductID, StringComparison.OrdinalIgnoreCase)).ToList(); 
            }
            else
            {
                int index = 0;
                try
                {
                    // Used when the futures code is not in the quotation center. The product is
                    // taken as the letters before the first digit of FutureStkId. Example: "AB123"
                    // gives index 2 and product "AB".
                    System.Text.RegularExpressions.Regex regNum = new System.Text.RegularExpressions.Regex(@"\d");
                    index = regNum.Match(arbitrage.FutureStkId).Index;
                }
                catch (Exception e)
                {
                    LogHelper.LogErrMsg(e, "期现套利获取卖出开仓合约列表失败");
                }
                // Substring runs outside the try block, so it uses whatever index the try left,
                // which is the default 0 if the regex step threw.
                string product = arbitrage.FutureStkId.Substring(0, index);
                symbols = Cubic.Quotation.QuotationCenter.QuotCenter.AllSymbols.Where(x => x.ExchID == arbitrage.FutureExchId && string.Equals(x.ProductID, product, StringComparison.OrdinalIgnoreCase)).ToList();
            }
            if (symbols != null)
            {
                OpenSymbolsSource.Clear();
                // Parsing today's short date string yields today at midnight, so contracts whose
                // EndDate is today stay in the list. CNFVirtualSymbol entries are removed, and the
                // rest are sorted by EndDate for the index choice below.
                OpenSymbolsSource.AddRange(
                    symbols.Where(x => DateTime.Parse(DateTime.Now.ToShortDateString()) <= x.EndDate && !(x is CNFVirtualSymbol)).OrderBy(x => x.EndDate));
            }
            if (OpenSymbolsSource.Count > 0)
            {
                //取当前平仓合约之后的合约，没有则取之前的合约
                int cloSymbolIndex = closeSymbol == null ? -1 : OpenSymbolsSource.FindIndex(x => x.ServerCode == closeSymbol.ServerCode);
                // If the close contract is not the last entry, take the one after it. If it is the
                // last, take the one before it, or itself when it is the only entry. A close
                // contract not found in the list (-1) gives
                // index 0, the earliest contract. Example: with the close contract at index 2 of
                // 5, index 3 is chosen.
                int index = cloSymbolIndex < OpenSymbolsSource.Count - 1 ? cloSymbolIndex + 1 : Math.Max(cloSymbolIndex - 1, 0);
                // The index is always within range here, because the list is non-empty and the
                // computed index lies between 0 and Count - 1.
                OpenSymbolID = OpenSymbolsSource[index].ServerCode;
            }
            else
            {
                OpenSymbolID = "";
            }
        }

        /// <summary>
        /// Adds nothing beyond the base disposal. The CloseSymbolIDChanged subscription made in the
        /// constructor is not removed here.
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();
        }

        /// <summary>
        /// 期货展期: one request for the arbitrage that buys back CloseAmount of the close contract
        /// and sells OpenAmount of the open contract at the entered prices; the order proxy goes
        /// to delayAction. False when the arbitrage is gone, the user cancels or the send fails.
        /// </summary>
        private bool FutureDelayOrder()
        {
            // Fetched at send time, so the account IDs, basket and status come from the latest
            // arbitrage record rather than from the values seen at activation.
            FSArbitraging arbitrage = DataManager.ArbitragingList.FirstOrDefault(x => x.ArbitrageNo == ArbitrageNo);
            if (arbitrage == null)
            {
                return false;
            }
            FSArbTRDOrderREQ req = new FSArbTRDOrderREQ();
            req.FutureInternalAcctId = arbitrage.FutureInternalAcctId;
            req.StockInternalAcctId = arbitrage.StockInternalAcctId;
            req.ArbitrageNo = ArbitrageNo;
            req.BasketId = arbitrage.BasketId;
            req.BasketName = arbitrage.BasketName;
            req.FutureStkID = arbitrage.FutureStkId;
            req.OrderFlag = 'N';
            req.ArbitrageStatus = (short)arbitrage.ArbitrageStatus;
            req.Channel = 'E';
            req.Source = 'C';
            // The detail group is created empty, and each leg that passes the checks below adds
            // one item. The request can carry one leg, both legs or none.
            req.FSArbOrderDetailsGroup = new FSArbTRDOrderREQ.FSArbOrderDetails();
            // Looked up once per send by the futures account and applied to every leg. A null
            // result leaves RegID and F_hedgeFlag unset on the details.
            var regInfo = CommonHelper.GetFutureReg(arbitrage.FutureInternalAcctId);
            // Each tuple holds the symbol ID, quantity, price and market flag, followed by two
            // character codes that become BSType and OCFlag. The close leg is listed first, so it
            // is added to the request before the open leg.
            foreach (var leg in new[] { Tuple.Create(CloseSymbolID, CloseAmount, ClosePrice, CloseMktOrderFlg, 'B', 'C'), Tuple.Create(OpenSymbolID, OpenAmount, OpenPrice, OpenMktOrderFlg, 'S', 'O') })
            {
                // A blank ID skips the quotation lookup entirely. A non-blank ID that the
                // quotation center doesn't know also gives null.
                SymbolBase symbol = string.IsNullOrWhiteSpace(leg.Item1) ? null : QuotationCenter.QuotCenter.GetSymbol(leg.Item1);
                // Legs with an unknown contract or a quantity that isn't positive are silently
                // left out instead of failing the send, which lets a single-leg roll go through.
                if (symbol == null || leg.Item2 <= 0)
                {
                    continue;
                }
                // StkID and ExchID come from the resolved symbol, not from the stored ServerCode
                // string.
                var detail = new FSArbTRDOrderREQ.FSArbOrderDetails.FSArbOrderDetailsItem
                {
                    StkID = symbol.Code,
                    ExchID = symbol.ExchID,
                    OrderPrice = leg.Item3,
                    OrderQty = leg.Item2,
                    MktOrderFlag = leg.Item4,
                    BSType = leg.Item5,
                    OCFlag = leg.Item6
                };
                if (regInfo != null)
                {
                    detail.RegID = regInfo.RegID;
                    detail.F_hedgeFlag = regInfo.F_hedgeFlag.Value.ToString();
                }
                req.FSArbOrderDetailsGroup.Items.Add(detail);
            }
            try
            {
                // GroupOrder is called with OrderTypeInfo.T. A null result counts as failure and
                // keeps the window open, without showing a message.
                var info = Managaer.GroupOrder(req, Cubic.Business.OrderTypeInfo.T);
                if (info == null)
                {
                    return false;
                }
                // The callback gets only Item1 of the result, and only when it is non-null. The
                // send still returns true when no callback is made.
                if (delayAction != null && info.Item1 != null)
                {
                    delayAction(info.Item1);
                }
                return true;
            }
            catch (Exception ex)
            {
                // The exception is logged with the arbitrage number and its message is shown to
                // the user. The method returns false, so OK leaves the window open.
                LogHelper.LogErrMsg(ex, "期现套利期货展期失败，套利号{0}", ArbitrageNo);
                System.Windows.MessageBox.Show(ex.Message, "期现套利", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                return false;
            }
        }

        #region OK/Cancel

        /// <summary>
        /// OK Button
        /// </summary>       
        public IControlCommand OKButtonCommand
        {
            get
            {
                // A fresh command is built on each get. Whoever reads this property gets a new
                // object, though each behaves the same.
                return new ControlCommand((cc) =>
                    {
                        // The && short-circuits, so nothing is sent unless illegal() returns true.
                        // Close runs only after FutureDelayOrder reports success.
                        if (illegal() && FutureDelayOrder())
                        {
                            this.Close();
                        }
                    });
            }
        }

        /// <summary>
        /// Returns true when the input is acceptable and false after showing a message. Each check
        /// overwrites error, so only the last failure found is shown. Example: with open price 0
        /// and open amount 0, only the zero-amount message appears.
        /// </summary>
        private bool illegal()
        {            

            string error = "";
            // Fails only when both legs are blank. One blank leg is allowed, and FutureDelayOrder
            // then sends the other leg alone.
            if (string.IsNullOrWhiteSpace(OpenSymbolID) && string.IsNullOrWhiteSpace(CloseSymbolID))
            {
                error = "没有可以委托的信息";
            }

            if (!string.IsNullOrWhiteSpace(OpenSymbolID))
            {
                // Functions.Equal is used to compare the double with 0, and the price is required
                // only when the market flag is the space character.
                if (OpenMktOrderFlg == ' ' && QuadeRia.Common.Utils.Functions.Equal(OpenPrice, 0))
                {
                    error = "开仓价格不能为零";
                }

                // Only zero is caught here. A negative amount passes validation, and
                // FutureDelayOrder then leaves that leg out.
                if (OpenAmount == 0)
                {
                    error = "开仓数量不能为零";
                }
            }
            if (!string.IsNullOrWhiteSpace(CloseSymbolID))
            {
                if (CloseMktOrderFlg == ' ' && QuadeRia.Common.Utils.Functions.Equal(ClosePrice, 0))
                {
                    error = "平仓价格不能为零";
                }
                if (CloseAmount == 0)
                {
                    error = "平仓数量不能为零";
                }
            }
            // A blank error string means every check passed, including the case where only one leg
            // is filled in.
            if (string.IsNullOrWhiteSpace(error))
            {
                return true;
            }
            // The message box blocks until dismissed, and false then keeps the window open so the
            // user can correct the input.
            System.Windows.MessageBox.Show(error, "提示", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk, System.Windows.MessageBoxResult.OK);
            return false;
        }

        /// <summary>
        /// Cancel Button
        /// </summary>
        public IControlCommand CancelButtonCommand
        {
            get
            {
                // Closes without sending anything or calling delayAction.
                return new ControlCommand((cc) =>
                    {
                        this.Close();
                    });
            }
        }

        #endregion
    }
}
