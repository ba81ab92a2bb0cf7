/*
 * Drives a margin-trading order entry panel: it holds the selected symbol, side, price, quantity,
 * account and side-specific order-type detail flag as bindable properties, and recomputes the
 * quantities and amounts it shows when those values, the account, its positions or the subscribed
 * quotes change. SetAmount is the hub: the change handlers wired in OnFirstActived, the account
 * and position events attached by the account handler and SetTemplate, and the quote subscription
 * all end in it, and it fans out to GetRefreshByPrice, GetRefreshByMktOrderFlag and
 * SetCurrentPositionQty. SetTemplate resolves the shared symbol field, resubscribes quotes and
 * picks the display template, and the account handler caches the shared AccountInfo field; the
 * calculations read both, so the figures stay zero until both are set. Parameter strings in two
 * formats can preset symbol, side, price, flags, account and quantity, and the order command
 * validates the input before it builds and sends a single order item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Cubic.Account;
using Cubic.Quotation;
using Cubic.Trade;
using Cubic.Business;
using Cubic.Wizard;
using Cubic.GlobalInfo;
using System.Windows.Threading;
using QuadeRia.Common;

namespace Cubic.TradeComponents
{
    /// <summary>
    /// 融资融券下单
    /// </summary>
    public class CreditSimpleOrder : WindowBase
    {
        /// <summary>
        /// User trade settings, loaded in the constructor only outside design mode and on the main
        /// thread; SendOrder reads them to decide whether to clear the quantity after a successful
        /// send.
        /// </summary>
        private Cubic.Config.User.TradeSetting MyConfig;
        public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID", typeof(string), typeof(CreditSimpleOrder),
           new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Server code of the selected symbol; the symbol handler resets it to null for symbols
        /// that cannot be ordered, and SetTemplate resolves it into the symbol field.
        /// </summary>
        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }

        public event PropertyChangedHandler SymbolIDChanged;

        /// <summary>
        /// 买卖标志 B：买  S：卖
        /// </summary>
        public static readonly DependencyProperty BSFlagProperty = DependencyProperty.Register("BSFlag", typeof(char), typeof(CreditSimpleOrder),
           new FrameworkPropertyMetadata('B', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Defaults to 'B'. OrderTypeDetailFlag and the first switch in SetAmount treat any value
        /// other than 'S' as a buy, while the later branches of SetAmount test 'B' and 'S'
        /// explicitly.
        /// </summary>
        public char BSFlag
        {
            get { return (char)GetValue(BSFlagProperty); }
            set { SetValue(BSFlagProperty, value); }
        }

        public event PropertyChangedHandler BSFlagChanged;

        /// <summary>
        /// 委托数量，寄存模式时为托出 & 寄入数量
        /// </summary>
        public static readonly DependencyProperty AmountProperty = DependencyProperty.Register("Amount", typeof(long), typeof(CreditSimpleOrder),
           new FrameworkPropertyMetadata((long)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Order quantity: the constructor seeds it from the user's default stock amount, the '^'
        /// parameter format sets it to a position's usable quantity, and ClearView zeroes it. The
        /// amount estimates multiply it by price plus accrued interest.
        /// </summary>
        public long Amount
        {
            get { return (long)GetValue(AmountProperty); }
            set { SetValue(AmountProperty, value); }
        }

        public event PropertyChangedHandler AmountChanged;

        /// <summary>
        /// 账户号
        /// </summary>
        public static readonly DependencyProperty AcctIDProperty = DependencyProperty.Register("AcctID", typeof(AccountInfo), typeof(CreditSimpleOrder),
           new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Typed as AccountInfo, but the calculations use it only when it is a CAccountInfo, which
        /// the account handler and SetTemplate cache in the AccountInfo field.
        /// </summary>
        public AccountInfo AcctID
        {
            get { return (AccountInfo)GetValue(AcctIDProperty); }
            set { SetValue(AcctIDProperty, value); }
        }

        public event PropertyChangedHandler AcctIDChanged;

        /// <summary>
        /// 委托价格
        /// </summary>   
        public static readonly DependencyProperty PriceProperty = DependencyProperty.Register("Price", typeof(double), typeof(CreditSimpleOrder),
           new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// A price above zero drives GetRefreshByPrice; when it is zero or below, SetAmount falls
        /// back to the market-order flag.
        /// </summary>
        public double Price
        {
            get { return (double)GetValue(PriceProperty); }
            set { SetValue(PriceProperty, value); }
        }

        public event PropertyChangedHandler PriceChanged;

        /// <summary>
        /// 市价委托标识
        /// </summary> 
        public static readonly DependencyProperty MktOrderFlgProperty = DependencyProperty.Register("MktOrderFlg", typeof(char), typeof(CreditSimpleOrder),
           new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// A space, the default, means no market flag: illegal then requires a positive price, and
        /// the refresh paths skip the strategy price lookup. Parsing a price from the '|'
        /// parameters resets it to a space.
        /// </summary>
        public char MktOrderFlg
        {
            get { return (char)GetValue(MktOrderFlgProperty); }
            set { SetValue(MktOrderFlgProperty, value); }
        }

        public event PropertyChangedHandler MktOrderFlgChanged;

        /// <summary>
        /// 商品集合的容器
        /// </summary>
        public static readonly DependencyProperty SymbolsSourceProperty = DependencyProperty.Register("SymbolsSource", typeof(List<SymbolBase>), typeof(CreditSimpleOrder),
           new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Credit-tradable symbols. The constructor fills it from the account center and
        /// CreditStockChanged extends it, both without duplicates; OnTrigger ignores symbol
        /// triggers for symbols outside this list.
        /// </summary>
        public List<SymbolBase> SymbolsSource
        {
            get { return (List<SymbolBase>)GetValue(SymbolsSourceProperty); }
            set { SetValue(SymbolsSourceProperty, value); }
        }

        public event PropertyChangedHandler SymbolsSourceChanged;

        /// <summary>
        /// 买方向标识
        /// </summary>
        public static readonly DependencyProperty BOrderTypeDetailFlagProperty = DependencyProperty.Register("BOrderTypeDetailFlag", typeof(string), typeof(CreditSimpleOrder),
           new FrameworkPropertyMetadata("10", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Buy-side detail flag, default "10". SetAmount maps "10", "13" and "11" to VCFlag "0",
        /// "5" and "2", and "11" and "13" each select their own branch there.
        /// </summary>
        public string BOrderTypeDetailFlag
        {
            get { return (string)GetValue(BOrderTypeDetailFlagProperty); }
            set { SetValue(BOrderTypeDetailFlagProperty, value); }
        }

        public event PropertyChangedHandler BOrderTypeDetailFlagChanged;

        /// <summary>
        /// 卖方向标识
        /// </summary>
        public static readonly DependencyProperty SOrderTypeDetailFlagProperty = DependencyProperty.Register("SOrderTypeDetailFlag", typeof(string), typeof(CreditSimpleOrder),
           new FrameworkPropertyMetadata("10", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Sell-side detail flag, default "10". SetAmount maps "10", "14" and "12" to VCFlag "1",
        /// "6" and "3", and "12" and "14" each select their own branch there.
        /// </summary>
        public string SOrderTypeDetailFlag
        {
            get { return (string)GetValue(SOrderTypeDetailFlagProperty); }
            set { SetValue(SOrderTypeDetailFlagProperty, value); }
        }

        public event PropertyChangedHandler SOrderTypeDetailFlagChanged;

        /// <summary>
        /// 方向
        /// </summary>
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(CreditSimpleOrder),
           new FrameworkPropertyMetadata(Orientation.Horizontal, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Chooses between the horizontal and vertical template keys in SetTemplate and
        /// OnFirstActived.
        /// </summary>
        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public event PropertyChangedHandler OrientationChanged;

        /// <summary>
        /// 可买或可买金额
        /// </summary>
        public static readonly DependencyProperty UsableAmtProperty = DependencyProperty.Register("UsableAmt", typeof(double), typeof(CreditSimpleOrder),
          new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Backed by the UsableAmt dependency property. SetAmount zeroes it first; the price paths
        /// then put the estimated cost or proceeds of Amount here, while the buy "11" and sell "12"
        /// branches put the capped credit capacity here.
        /// </summary>
        public double UsabelAmt
        {
            get { return (double)GetValue(UsableAmtProperty); }
            set { SetValue(UsableAmtProperty, value); }
        }

        /// <summary>
        /// 可卖数量
        /// </summary>
        public static readonly DependencyProperty UsableQtyProperty = DependencyProperty.Register("UsableQty", typeof(long), typeof(CreditSimpleOrder),
          new FrameworkPropertyMetadata(100L, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Backed by UsableQty, which defaults to 100 until the first SetAmount zeroes it. When
        /// selling it holds the long position's usable quantity, and when buying it holds the
        /// largest whole-lot quantity that funds or credit allow; GetTotalQty returns it.
        /// </summary>
        public long UsabelQty
        {
            get { return (long)GetValue(UsableQtyProperty); }
            set { SetValue(UsableQtyProperty, value); }
        }

        /// <summary>
        /// 还券数量
        /// </summary>
        public static readonly DependencyProperty CurrentQtyProperty = DependencyProperty.Register("CurrentQty", typeof(long), typeof(CreditSimpleOrder),
          new FrameworkPropertyMetadata((long)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Set only in the buy "13" branch, to the usable quantity of the account's short ('S')
        /// position record for the symbol; otherwise SetAmount leaves it at zero.
        /// </summary>
        public long CurrentQty
        {
            get { return (long)GetValue(CurrentQtyProperty); }
            set { SetValue(CurrentQtyProperty, value); }
        }

        /// <summary>
        /// 还款金额
        /// </summary>
        public static readonly DependencyProperty CurrentAmtProperty = DependencyProperty.Register("CurrentAmt", typeof(double), typeof(CreditSimpleOrder),
          new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Set only in the sell "14" branch, to the account's current credit cash amount plus
        /// credit cash interest.
        /// </summary>
        public double CurrentAmt
        {
            get { return (double)GetValue(CurrentAmtProperty); }
            set { SetValue(CurrentAmtProperty, value); }
        }

        /// <summary>
        /// 买入标志
        /// </summary>
        public static readonly DependencyProperty VCFlagProperty = DependencyProperty.Register("VCFlag", typeof(string), typeof(CreditSimpleOrder),
          new FrameworkPropertyMetadata("0", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Derived in SetAmount from the side and its detail flag; an unrecognized flag leaves the
        /// previous value in place.
        /// </summary>
        public string VCFlag
        {
            get { return (string)GetValue(VCFlagProperty); }
            set { SetValue(VCFlagProperty, value); }
        }

        /// <summary>
        /// 可提取资产
        /// </summary>
        public static readonly DependencyProperty CUsableAmtProperty = DependencyProperty.Register("CUsableAmt", typeof(double), typeof(CreditSimpleOrder),
          new FrameworkPropertyMetadata((double)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// SetAmount refreshes it from the account's UsableAmt at the start, and the buy "13"
        /// branch later overwrites it with the account's CUsableAmt. The price paths use it as the
        /// gate of their quantity formulas, and GetRefreshByPrice also divides it for "A6" sells.
        /// </summary>
        public double CUsableAmt
        {
            get { return (double)GetValue(CUsableAmtProperty); }
            set { SetValue(CUsableAmtProperty, value); }
        }

        public event PropertyChangedHandler CUsableAmtChanged;

        /// <summary>
        /// 是否显示
        /// </summary>
        public static readonly DependencyProperty IsDetailButtonShowProperty = DependencyProperty.Register("IsDetailButtonShow", typeof(Visibility), typeof(CreditSimpleOrder),
           new FrameworkPropertyMetadata(System.Windows.Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public Visibility IsDetailButtonShow
        {
            get { return (Visibility)GetValue(IsDetailButtonShowProperty); }
            set { SetValue(IsDetailButtonShowProperty, value); }
        }

        public event PropertyChangedHandler IsDetailButtonChanged;

        /// <summary>
        /// 是否显示跳转按钮
        /// </summary>
        public static readonly DependencyProperty IsVisibilityProperty = DependencyProperty.Register("IsVisibility", typeof(Visibility), typeof(CreditSimpleOrder),
           new FrameworkPropertyMetadata(System.Windows.Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public Visibility IsVisibility
        {
            get { return (Visibility)GetValue(IsVisibilityProperty); }
            set { SetValue(IsVisibilityProperty, value); }
        }

        public event PropertyChangedHandler IsVisibilityChanged;

        /// <summary>
        /// 获取当前工具条的订单类型
        /// </summary>
        public string OrderTypeDetailFlag
        {
            // Returns the flag of the active side: 'B' gives the buy flag and any other BSFlag
            // gives the sell flag. SendOrder and GetTotalQty both read it.
            get
            {
                if (BSFlag == 'B')
                {
                    return BOrderTypeDetailFlag;
                }
                else
                {
                    return this.SOrderTypeDetailFlag;
                }

            }
        }

        /// <summary>
        /// Quote fields subscribed for the symbol: first sell price, first buy price and knock
        /// price. Updates to them re-run SetAmount through SP_Update, which keeps the market-flag
        /// estimates current.
        /// </summary>
        private static SymbolField[] SubscribeFields = new SymbolField[] 
        {
           SymbolField.SellPrice1,
           SymbolField.BuyPrice1,
           SymbolField.KnockPrice
        };
        /// <summary>
        /// Quote subscription. SetTemplate points it at the current symbol, and OnDispose disposes
        /// it and sets it to null.
        /// </summary>
        private SubscribeProxy SP = new SubscribeProxy(SubscribeFields);

        /// <summary>
        /// Resolved symbol that the calculations read. Only SetTemplate assigns it, and several
        /// methods declare a local of the same name that hides it.
        /// </summary>
        private SymbolBase symbol;
        /// <summary>
        /// Account cast from AcctID, set by the account handler and by SetTemplate. Its position
        /// and update events must be detached before it is replaced or disposed.
        /// </summary>
        private CAccountInfo AccountInfo;

        public CreditSimpleOrder()
        {
            // The XAML is loaded before the guard, so the designer still gets the visual tree.
            Application.LoadComponent(this, QuadeRia.Common.Helpers.XamlHelper.GetRelativeUri("CreditSimpleOrder.xaml", UriKind.Relative));

            // In design mode or off the main thread the constructor stops here, so MyConfig and
            // SymbolsSource stay unset and no events are attached.
            if (QuadeRia.Common.Helpers.ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread) return;
            Cubic.Config.ConfigTool.GetNodeInUserConfig<Cubic.Config.User.TradeSetting>(out MyConfig);

            // The list must exist before CreditStockChanged is attached, because that handler
            // appends to it.
            SymbolsSource = new List<SymbolBase>();
            Business.BusinessCenter.AccountCenter.CreditStockChanged += new EventHandler<CreditStockChangedEventArgs>(AccountCenter_CreditStockChanged);
            // Skips entries without a symbol and symbols already listed, so each symbol appears
            // once.
            foreach (CreditStock c in BusinessCenter.AccountCenter.CreditSymbols)
            {
                if (c.Symbol != null && !(SymbolsSource.Contains(c.Symbol)))
                    SymbolsSource.Add(c.Symbol);
            }
            //获取默认数量
            Amount = GlobalInfo.GlobalContext.UserContext.CommonAmountSetting.StockAmountSetting.DefaultAmount;
            // Attached last. From then on each AcctID change recomputes the commission rates and
            // the displayed figures.
            AcctIDChanged += new PropertyChangedHandler(CreditOrderToolBar_AcctIDChanged);
        }

        /// <summary>
        /// Commission rates of the current account for the symbol. Buys apply them as (1 + rate)
        /// and sells as (1 - rate), and they keep their last value until both an account and a
        /// symbol are known.
        /// </summary>
        private double stockBuyCommision = 0;
        private double stockSellCommision = 0;
        /// <summary>
        /// 用账户的股票买卖手续费赋值给商品手续费
        /// </summary>
        private void CreditOrderToolBar_AcctIDChanged()
        {
            // Detaches from the previous account first, so that account's position and update
            // events no longer drive this control.
            if (AccountInfo != null)
            {
                this.AccountInfo.Position.PositionChanged -= new EventHandler<Account.Position.PositionChangeArgs>(Position_PositionChanged);
                AccountInfo.AccountInfoUpdateEvent -= new EventHandler<AccountInfoUpdateArgs>(AccountInfo_AccountInfoUpdateEvent);
                
            }

            // Only CAccountInfo accounts are adopted and recalculated; for any other value this
            // whole block is skipped.
            if (AcctID != null && AcctID is CAccountInfo)
            {
                AccountInfo = AcctID as CAccountInfo;
                if (AccountInfo != null)
                {
                    // The rates need the symbol's exchange, type and trade type, so they are
                    // refreshed here only once SetTemplate has resolved a symbol.
                    if (symbol != null)
                    {
                        stockBuyCommision = AccountInfo.GetCustTradingFee(symbol.ExchID, symbol.Type, symbol.TradeType, 'B').CommisionRate;
                        stockSellCommision = AccountInfo.GetCustTradingFee(symbol.ExchID, symbol.Type, symbol.TradeType, 'S').CommisionRate;
                    }
                    this.AccountInfo.Position.PositionChanged += new EventHandler<Account.Position.PositionChangeArgs>(Position_PositionChanged);
                    //资金和资产发生变化时也要更新
              
                    AccountInfo.AccountInfoUpdateEvent += new EventHandler<AccountInfoUpdateArgs>(AccountInfo_AccountInfoUpdateEvent);
                }
                SetAmount();
            }
        }

        /// <summary>
        /// SetAmount writes dependency properties, so the account update hands the recalculation to
        /// the common dispatcher instead of running it inline.
        /// </summary>
        private void AccountInfo_AccountInfoUpdateEvent(object sender, AccountInfoUpdateArgs e)
        {
            CommonDispatcher.Dispatcher.BeginInvoke(() =>
            {
                ///刷新可用数量？
                SetAmount();
            });
        }

        /// <summary>
        /// Handled the same way as the account update: any position change queues SetAmount on the
        /// dispatcher.
        /// </summary>
        private void Position_PositionChanged(object sender, Account.Position.PositionChangeArgs e)
        {
            CommonDispatcher.Dispatcher.BeginInvoke(() =>
            {
                ///刷新可用数量？
                SetAmount();
            });
        }

        /// <summary>
        /// 资源加载完毕后
        /// </summary>
        protected override void OnResourceLoaded()
        {
            // Looks up the theme dictionary keyed by StockSimpleOrder's full type name plus
            // ResourceKey and copies its entries, then its merged dictionaries, into both
            // Resources and DynamicResource. When no dictionary matches, nothing is copied.
            if (Resources != null)
            {
                string resourceKey = typeof(StockSimpleOrder).FullName + "_" + ResourceKey;
                ResourceDictionary resourceDictionary = ThemeManager.FindResourceDictionaryByKey(resourceKey);
                if (resourceDictionary != null)
                {
                    foreach (object k in resourceDictionary.Keys)
                    {
                        this.Resources.Add(k, resourceDictionary[k]);
                        this.DynamicResource.Add(k, resourceDictionary[k]);
                    }
                    foreach (ResourceDictionary r in resourceDictionary.MergedDictionaries)
                    {
                        this.Resources.MergedDictionaries.Add(r);
                        this.DynamicResource.MergedDictionaries.Add(r);
                    }
                }
            }
        }

        /// <summary>
        /// 设置金额和数量
        /// </summary>
        private void SetAmount()
        {
            // These are reset first, so a missing account, symbol or position record shows zero
            // rather than a value left from the previous symbol or side.
            UsabelAmt = 0;
            UsabelQty = 0;
            CurrentQty = 0;
            CurrentAmt = 0;

            if (AccountInfo != null)
            {
                // Seeds the amount that the price paths use as their gate; the buy "13" branch
                // replaces it later.
                CUsableAmt = AccountInfo.UsableAmt;
            }

            // First pass: a sell reads the usable quantity of the long ('B') position record, and
            // then each side maps its detail flag to VCFlag. Any BSFlag other than 'S' takes the
            // buy mapping here.
            switch (BSFlag)
            {
                case 'S':
                    if (symbol != null && AccountInfo != null)
                    {
                        Account.Position.CAcctPosition pos = this.AccountInfo.Position as Account.Position.CAcctPosition;
                        if (pos != null)
                        {
                            // The record is looked up with a null registration id and kind 'B'.
                            // When no record is found, UsabelQty keeps the zero set above.
                            Account.Position.CPositionRecord record = pos.GetRecord(symbol.Code, symbol.ExchID, null, 'B');
                            if (record != null)
                            {
                                UsabelQty = record.UsableQty;
                            }
                        }
                    }
                    if (SOrderTypeDetailFlag == "10")
                    {
                        VCFlag = "1";
                    }
                    else if (SOrderTypeDetailFlag == "14")
                    {
                        VCFlag = "6";
                    }
                    else if (SOrderTypeDetailFlag == "12")
                    {
                        VCFlag = "3";
                    }

                    break;
                default:
                    if (BOrderTypeDetailFlag == "10")
                    {
                        VCFlag = "0";
                    }
                    else if (BOrderTypeDetailFlag == "13")
                    {
                        VCFlag = "5";
                    }
                    else if (BOrderTypeDetailFlag == "11")
                    {
                        VCFlag = "2";
                    }

                    break;
            }
            // The general refresh runs for every detail flag except the credit-capacity ones, buy
            // "11" and sell "12", which compute their own figures below. A price that passes
            // GreatThen(Price, 0) takes precedence over the market flag; when neither applies, the
            // zeroed values remain.
            if ((BSFlag == 'S' && this.SOrderTypeDetailFlag != "12") || (BSFlag == 'B' && this.BOrderTypeDetailFlag != "11"))
            {
                if (QuadeRia.Common.Utils.Functions.GreatThen(this.Price, 0))
                {
                    GetRefreshByPrice();
                }
                else if (!string.IsNullOrWhiteSpace(this.MktOrderFlg.ToString().Trim()))
                {
                    GetRefreshByMktOrderFlag();
                }
            }
                
            // Buy "11": capacity is the smaller of the remaining credit cash limit (maximum minus
            // current minus frozen) and the margin in use divided by the credit stock's cash
            // margin rate, or by 0.5 when there is no credit stock record, and it is never below
            // zero. Example: 100000 - 30000 - 10000 = 60000 against 20000 / 0.5 = 40000; at price
            // 10 with no interest, a lot of 100 and a fee of 0.001, 40000 / 1001 floors to 39
            // lots, so UsabelQty is 3900 and UsabelAmt is 40000.
            if (BSFlag == 'B' && this.BOrderTypeDetailFlag == "11")
            {
                if (AccountInfo != null && symbol != null)
                {
                    // Fee for the current side, which is always 'B' inside this branch.
                    CCustTradingFee fee = AccountInfo.GetCustTradingFee(symbol.ExchID, symbol.Type, symbol.TradeType, this.BSFlag);

                    // The credit stock record is keyed by exchange, code, internal account id and
                    // third system id.
                    CreditStock credit = AccountCenter.Instance.GetCreditStock(symbol.ExchID, symbol.Code, AccountInfo.InternalAcctId, AccountInfo.ThirdSystemId);

                    if (credit != null)
                    {
                        double maxAmt =Math.Min((AccountInfo.MaxCreditCashAmt - AccountInfo.CurrentCreditCashAmt - AccountInfo.CurrentCreditFrozenAmt), AccountInfo.MarginUsedAmt / credit.CreditCashMarginRate);
                        maxAmt = maxAmt < 0 ? 0 : maxAmt;
                        // Lots are counted only when both the capacity and price plus accrued
                        // interest are positive; otherwise the result is zero, which also keeps
                        // the division away from a zero price.
                        long maxLoevel = maxAmt > 0 && (Price + this.symbol.AccuredInterest) > 0 ? (long)Math.Floor(maxAmt / (symbol.LowBuyQtyLimit * (Price + this.symbol.AccuredInterest) * (1 + fee.CommisionRate))) : 0;
                        this.UsabelQty = symbol.LowBuyQtyLimit * maxLoevel;
                        this.UsabelAmt = maxAmt;    
                    }
                    else
                    {
                        double maxAmt = Math.Min((AccountInfo.MaxCreditCashAmt - AccountInfo.CurrentCreditCashAmt - AccountInfo.CurrentCreditFrozenAmt), AccountInfo.MarginUsedAmt / 0.5);
                        maxAmt = maxAmt < 0 ? 0 : maxAmt;
                        long maxLoevel = maxAmt > 0 && (Price + this.symbol.AccuredInterest) > 0 ? (long)(Math.Floor(maxAmt / (symbol.LowBuyQtyLimit * (Price + this.symbol.AccuredInterest) * (1 + fee.CommisionRate)))) : 0;
                        this.UsabelQty = symbol.LowBuyQtyLimit * maxLoevel;
                        this.UsabelAmt = maxAmt;    
                    }
                }
            }
            else if (BSFlag == 'S' && this.SOrderTypeDetailFlag == "12")
            {
                // Sell "12" follows the same pattern on the share side. It compares the remaining
                // credit share limit (maximum minus share stock value minus opening amount) with
                // margin divided by the share margin rate or 0.5, and leaves commission out of the
                // lot cost. Example: 80000 - 20000 - 5000 = 55000 against 15000 / 0.5 = 30000; at
                // price 15 with a lot of 100, 30000 / 1500 gives 20 lots, so UsabelQty is 2000 and
                // UsabelAmt is 30000.
                if (AccountInfo != null && symbol != null)
                {
                    CreditStock credit = AccountCenter.Instance.GetCreditStock(symbol.ExchID, symbol.Code, AccountInfo.InternalAcctId, AccountInfo.ThirdSystemId);
                    if (credit != null)
                    {
                        double maxQty = Math.Min((AccountInfo.MaxCreditShareAmt - AccountInfo.CreditShareStkValue - AccountInfo.CreditShareOpeningAmt), AccountInfo.MarginUsedAmt / credit.CreditShareMarginRate);
                        maxQty = maxQty < 0 ? 0 : maxQty;
                        long maxLoevel = maxQty > 0 ? (long)(Math.Floor(maxQty / (symbol.LowBuyQtyLimit * (Price + this.symbol.AccuredInterest)))) : 0;
                        this.UsabelQty = symbol.LowBuyQtyLimit * maxLoevel;
                        this.UsabelAmt = maxQty;    
                    }
                    else
                    {
                        double tmpAmt = Math.Min((AccountInfo.MaxCreditShareAmt - AccountInfo.CreditShareStkValue - AccountInfo.CreditShareOpeningAmt), AccountInfo.MarginUsedAmt / 0.5);
                        tmpAmt = tmpAmt < 0 ? 0 : tmpAmt;
                        long maxLoevel = tmpAmt > 0 ? (long)(Math.Floor(tmpAmt / (symbol.LowBuyQtyLimit * (Price + this.symbol.AccuredInterest)))) : 0;
                        this.UsabelQty = symbol.LowBuyQtyLimit * maxLoevel;
                        this.UsabelAmt = tmpAmt;    
                    }
                }
            }
            else if (BSFlag == 'B' && this.BOrderTypeDetailFlag == "13")
            {

                // Buy "13" keeps the figures from the general refresh above. It also reports the
                // usable quantity of the short ('S') position record in CurrentQty and replaces
                // CUsableAmt with the account's own CUsableAmt.
                if (AccountInfo != null)
                {
                    if (symbol != null)
                    {
                        Account.Position.CAcctPosition caccpos = this.AccountInfo.Position as Account.Position.CAcctPosition;
                        if (caccpos != null)
                        {
                            Account.Position.CPositionRecord caccrcd = caccpos.GetRecord(this.symbol.Code, this.symbol.ExchID, null, 'S');

                            if (caccrcd != null)
                            {

                                this.CurrentQty = caccrcd.UsableQty;
                            }
                            else
                            {
                                this.CurrentQty = 0;
                            }
                        }
                    }
                    this.CUsableAmt = AccountInfo.CUsableAmt;
                }
            }
            else if (BSFlag == 'S' && this.SOrderTypeDetailFlag == "14")
            {
                // Sell "14" sets CurrentAmt to credit cash owed plus interest, re-reads UsabelQty
                // from the long position and re-estimates UsabelAmt from Amount. When a known
                // market flag is set, its strategy price replaces the entered price in that
                // estimate.
                if (AccountInfo != null && symbol != null)
                {
                    CurrentAmt = AccountInfo.CurrentCreditCashAmt + AccountInfo.CreditCashInterest;
                    Account.Position.CAcctPosition pos = this.AccountInfo.Position as Account.Position.CAcctPosition;
                    if (pos != null)
                    {
                        Account.Position.CPositionRecord record = pos.GetRecord(symbol.Code, symbol.ExchID, null, 'B');
                        if (record != null)
                        {
                            UsabelQty = record.UsableQty;
                        }
                        else
                        {
                            UsabelQty = 0L;
                        }
                    }
                    if (Price > 0)
                    {
                        newPrice = Price;
                        if (symbol != null && AccountInfo != null)
                        {
                            UsabelAmt = this.Amount * (newPrice + this.symbol.AccuredInterest) * (1 - stockSellCommision);
                        }
                    }
                    if (!String.IsNullOrWhiteSpace(MktOrderFlg.ToString()))
                    {
                        ConstMktFlag flag = null;
                        if (OrderPrice.ConstMktPrice.TryGetValue(MktOrderFlg, out flag))
                        {
                            // The first item of the strategy tuple is the price, converted to
                            // double.
                            newPrice = (double)OrderPrice.GetStrategyPrice(symbol, flag.PriceStrategy, BSFlag, Amount, 0).Item1;
                            UsabelAmt = this.Amount * (newPrice + this.symbol.AccuredInterest) * (1 - stockSellCommision);
                        }
                    }
                }
            }
            // Runs after every recalculation so that the real-time position quantity follows the
            // current symbol and side.
            SetCurrentPositionQty();
        }

        /// <summary>
        /// Callback for the quote Init and Update, so each change in the subscribed prices re-runs
        /// SetAmount and with it the estimates that use the market-flag strategy price.
        /// </summary>
        void SP_Update(object sender, UpdateEventArgs e)
        {
            CommonDispatcher.Dispatcher.Invoke(() =>
            {
                ///刷新可用数量？
                SetAmount();
            });
        }

        /// <summary>
        /// 根据交易条件设置界面风格    
        /// </summary>
        /// <returns></returns>
        private bool SetTemplate()
        {
            // Without a SymbolID only a default template is set, and only if no key is chosen yet;
            // the symbol field keeps its previous value.
            if (string.IsNullOrWhiteSpace(SymbolID))
            {
                if (string.IsNullOrWhiteSpace(TemplateKey))
                {
                    TemplateKey = Orientation == Orientation.Horizontal ? "HorizontalSimpleStkTemplate" : "VerticalSimpleStkTemplate";
                }
                return true;
            }
            // A null result still zeroes the usable figures and detaches the position handler
            // below, but leaves the subscription, account and template unchanged.
            symbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
            UsabelQty = 0;
            UsabelAmt = 0;

            if (this.AccountInfo != null)
            {
                this.AccountInfo.Position.PositionChanged -= new EventHandler<Account.Position.PositionChangeArgs>(Position_PositionChanged);
            }

            if (symbol != null)
            {
                ///订阅
                SP.UnSubscribeAll();
                // Dropping the previous subscriptions first means only the new symbol feeds
                // SP_Update, and both the initial snapshot and later updates are routed to it.
                SP.Init = new Action<object, UpdateEventArgs>(SP_Update);
                SP.Update = new Action<object, UpdateEventArgs>(SP_Update);
                SP.SubscribeAsync(symbol);

                // The account is re-read here too, so the position handler and commission rates
                // match AcctID even when the account handler ran before any symbol existed.
                if (AcctID != null)
                {
                    AccountInfo = AcctID as CAccountInfo;
                }
                if (AccountInfo != null)
                {
                    this.AccountInfo.Position.PositionChanged += new EventHandler<Account.Position.PositionChangeArgs>(Position_PositionChanged);
                }
                if (AccountInfo != null)
                {
                    stockBuyCommision = AccountInfo.GetCustTradingFee(symbol.ExchID,symbol.Type,symbol.TradeType,'B').CommisionRate;
                    stockSellCommision = AccountInfo.GetCustTradingFee(symbol.ExchID, symbol.Type, symbol.TradeType,'S').CommisionRate;
                }

                // Symbols of type "A1" get their own template pair; all other types use the simple
                // stock templates.
                if (symbol != null && symbol.Type == "A1")
                {
                    TemplateKey = Orientation == Orientation.Horizontal ? "HorizontalStkA1Template" : "VerticalStkA1Template";
                }
                else
                {
                    TemplateKey = Orientation == Orientation.Horizontal ? "HorizontalSimpleStkTemplate" : "VerticalSimpleStkTemplate";
                }
            }
            // The method always returns true, so the symbol handler's queued follow-up always
            // runs.
            return true;
        }

        /// <summary>
        /// 融资融券股票表有所变更，同步更新本工具条显示的股票列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AccountCenter_CreditStockChanged(object sender, CreditStockChangedEventArgs e)
        {
            // Appends newly announced credit symbols on the dispatcher and skips null symbols and
            // duplicates. A null list leaves SymbolsSource unchanged.
            if (null != e.NewCreditSymbols)
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    foreach (CreditStock c in e.NewCreditSymbols)
                    {
                        if (c.Symbol != null && !(SymbolsSource.Contains(c.Symbol)))
                            SymbolsSource.Add(c.Symbol);
                    }
                }));
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void OnDispose()
        {
            // Removes the credit-stock, position and account-update subscriptions so the disposed
            // control is no longer called. It then disposes the quote proxy and nulls it, which
            // stops a second dispose.
            base.OnDispose();
            BusinessCenter.AccountCenter.CreditStockChanged -= new EventHandler<CreditStockChangedEventArgs>(AccountCenter_CreditStockChanged);
            if (AccountInfo != null)
            {
                this.AccountInfo.Position.PositionChanged -= new EventHandler<Account.Position.PositionChangeArgs>(Position_PositionChanged);
                AccountInfo.AccountInfoUpdateEvent -= new EventHandler<AccountInfoUpdateArgs>(AccountInfo_AccountInfoUpdateEvent);
            }
            if (SP != null && !SP.IsDisposed)
            {
                SP.Dispose();
                SP = null;
            }
        }

        protected override void OnFirstActived()
        {
            base.OnFirstActived();

            // Each handler is attached and then run once, so the current values take effect at
            // once.
            this.SymbolIDChanged += new PropertyChangedHandler(CreditOrderToolBar_SymbolIDChanged);
            CreditOrderToolBar_SymbolIDChanged();

            this.BSFlagChanged += new PropertyChangedHandler(CreditOrderToolBar_BSFlagChanged);
            CreditOrderToolBar_BSFlagChanged();

            CreditOrderToolBar_SymbolIDChanged();
            // Parameters are parsed after the symbol and side handlers are attached, so the
            // symbol, side and flags the parser sets can reach those handlers through their change
            // events.
            ParametersChanged += new PropertyChangedHandler(CreditOrderToolBar_ParametersChanged);
            CreditOrderToolBar_ParametersChanged();

            BOrderTypeDetailFlagChanged += new PropertyChangedHandler(CreditOrderToolBar_BOrderTypeDetailFlagChanged);
            CreditOrderToolBar_BOrderTypeDetailFlagChanged();

            SOrderTypeDetailFlagChanged += new PropertyChangedHandler(CreditOrderToolBar_SOrderTypeDetailFlagChanged);
            CreditOrderToolBar_SOrderTypeDetailFlagChanged();

            // The price, market flag and quantity handlers are attached without an immediate run,
            // because SetAmount has already run through the calls above.
            PriceChanged += new PropertyChangedHandler(CreditOrderToolBar_PriceChanged);
            MktOrderFlgChanged += new PropertyChangedHandler(CreditOrderToolBar_MktOrderFlgChanged);


            AmountChanged += new PropertyChangedHandler(CreditOrderToolBar_AmountChanged);
            
            // Sets the template by symbol type and orientation once more, because SetTemplate
            // keeps an existing key when no symbol is set.
            if (symbol != null && symbol.Type == "A1")
            {
                TemplateKey = Orientation == Orientation.Horizontal ? "HorizontalStkA1Template" : "VerticalStkA1Template";
            }
            else
            {
                TemplateKey = Orientation == Orientation.Horizontal ? "HorizontalSimpleStkTemplate" : "VerticalSimpleStkTemplate";
            }
        }

        /// <summary>
        /// This handler and the next three simply recalculate everything through SetAmount.
        /// </summary>
        private void CreditOrderToolBar_SOrderTypeDetailFlagChanged()
        {
            SetAmount();
        }

        private void CreditOrderToolBar_BOrderTypeDetailFlagChanged()
        {
            SetAmount();
        }

        private void CreditOrderToolBar_AmountChanged()
        {
            SetAmount();
        }

        private void CreditOrderToolBar_MktOrderFlgChanged()
        {
            SetAmount();
        }

        /// <summary>
        /// Last price used by the estimates. The price path, the market-flag path and the sell "14"
        /// branch all write it.
        /// </summary>
        private double newPrice = 0.0;
        private void GetRefreshByPrice()
        {
            // Buy: the lot cost is lot size x (price + accrued interest) x (1 + buy rate), and
            // UsabelQty is the number of whole lots the account's UsableAmt covers, or zero when
            // GreatThen(CUsableAmt, 0) fails. Example: a lot of 100 at price 10 with no interest
            // and rate 0.001 costs 1001; 50000 / 1001 floors to 49 lots, which gives 4900.
            if (Price > 0)
            {
                newPrice = Price;
                if (symbol != null && AccountInfo != null)
                {
                    if (BSFlag == 'B')
                    {
                        double tmp = symbol.LowBuyQtyLimit * (newPrice + this.symbol.AccuredInterest) * (1 + stockBuyCommision);
                        double Qty = (QuadeRia.Common.Utils.Functions.GreatThen(CUsableAmt, 0) ? Math.Floor(AccountInfo.UsableAmt / tmp) : 0);
                        UsabelQty = (long)Qty * symbol.LowBuyQtyLimit;
                        // Estimated cost of the entered Amount, commission included.
                        UsabelAmt = this.Amount * (newPrice + this.symbol.AccuredInterest) * (1 + stockBuyCommision);
                    }
                    else
                    {
                        // Sells of symbols not of type "A6" take the long position's usable
                        // quantity, or zero when there is no record; "A6" symbols divide
                        // CUsableAmt by 100 and floor the result.
                        if (symbol.Type != "A6")
                        {
                            Account.Position.CAcctPosition pos = this.AccountInfo.Position as Account.Position.CAcctPosition;
                            if (pos != null)
                            {
                                Account.Position.CPositionRecord record = pos.GetRecord(symbol.Code, symbol.ExchID, null, 'B');
                                if (record != null)
                                {
                                    UsabelQty = record.UsableQty;
                                }
                                else
                                {
                                    UsabelQty = 0L;
                                }
                            }
                        }
                        else if (symbol.Type == "A6")
                        {
                            UsabelQty = (QuadeRia.Common.Utils.Functions.GreatThen(CUsableAmt, 0) ? (long)(Math.Floor(this.CUsableAmt / 100)) : 0);
                        }
                        // Estimated proceeds after sell commission. Example: Amount 500 at price
                        // 20 with no interest and rate 0.0003 gives 500 x 20 x 0.9997 = 9997.
                        UsabelAmt = this.Amount * (newPrice + this.symbol.AccuredInterest) * (1 - stockSellCommision);
                    }
                }
            }
        }

        private void GetRefreshByMktOrderFlag()
        {
            // Produces the same figures as GetRefreshByPrice, but the price comes from the
            // strategy that OrderPrice.ConstMktPrice holds for the market flag. An unknown flag,
            // or a missing symbol or account, changes nothing.
            if (!String.IsNullOrWhiteSpace(MktOrderFlg.ToString()) && symbol != null && AccountInfo != null)
            {
                ConstMktFlag flag = null;
                if (OrderPrice.ConstMktPrice.TryGetValue(MktOrderFlg, out flag))
                {
                    newPrice = (double)OrderPrice.GetStrategyPrice(symbol, flag.PriceStrategy, BSFlag, Amount, 0).Item1;
                    if (BSFlag == 'B')
                    {
                        double tmp = symbol.LowBuyQtyLimit * (newPrice + this.symbol.AccuredInterest) * (1 + stockBuyCommision);
                        double Qty = (QuadeRia.Common.Utils.Functions.GreatThen(CUsableAmt, 0) ? Math.Floor(AccountInfo.UsableAmt / tmp) : 0);
                        UsabelQty = (long)Qty * symbol.LowBuyQtyLimit;
                        UsabelAmt = this.Amount * (newPrice + this.symbol.AccuredInterest) * (1 + stockBuyCommision);
                    }
                    else
                    {
                        if (symbol.Type != "A6")
                        {
                            Account.Position.CAcctPosition pos = this.AccountInfo.Position as Account.Position.CAcctPosition;
                            if (pos != null)
                            {
                                Account.Position.CPositionRecord record = pos.GetRecord(symbol.Code, symbol.ExchID, null, 'B');
                                if (record != null)
                                {
                                    UsabelQty = record.UsableQty;
                                }
                                else
                                {
                                    UsabelQty = 0L;
                                }
                            }
                        }
                        else if (symbol.Type == "A6")
                        {
                            // Here "A6" sells divide the account's UsableAmt by 100; SetAmount has
                            // just copied that same value into CUsableAmt.
                            UsabelQty = (QuadeRia.Common.Utils.Functions.GreatThen(CUsableAmt, 0) ? (long)(Math.Floor(this.AccountInfo.UsableAmt / 100)) : 0);
                        }
                        UsabelAmt = this.Amount * (newPrice + this.symbol.AccuredInterest) * (1 - stockSellCommision);
                    }
                }
            }
        }

        private void CreditOrderToolBar_PriceChanged()
        {
            SetAmount();
        }

        /// <summary>
        /// 切换商品
        /// </summary>
        private void CreditOrderToolBar_SymbolIDChanged()
        {
            // Looks the code up through the quotation center. A symbol that exists but cannot be
            // ordered clears SymbolID and stops here, while an unknown code goes on into
            // SetTemplate.
            SymbolBase symbol = Quotation.QuotationCenter.QuotCenter.GetSymbol(SymbolID);
            if (symbol != null && !symbol.IsCanOrderBS)
            {
                this.SymbolID = null;
                return;
            }

            if (SetTemplate())
            {
                // Queued at Send priority. DoEvents first pumps pending work down to Background
                // priority, then focus is restored only if the control already held keyboard
                // focus, and SetAmount runs last.
                CommonDispatcher.Dispatcher.BeginInvoke(() =>
                {
                    WPFApplication.DoEvents(DispatcherPriority.Background);
                    if (IsKeyboardFocusWithin || Keyboard.FocusedElement == this)
                    {
                        InitFocus();
                    }
                    SetAmount();
                }, DispatcherPriority.Send);
            }
        }

        /// <summary>
        /// 实时持仓
        /// </summary>
        public static readonly DependencyProperty CurrentPositionQtyProperty = DependencyProperty.Register("CurrentPositionQty", typeof(long), typeof(CreditSimpleOrder),
            new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// Real-time position quantity of the current side's record, written by
        /// SetCurrentPositionQty.
        /// </summary>
        public long CurrentPositionQty
        {
            get { return (long)GetValue(CurrentPositionQtyProperty); }
            set { SetValue(CurrentPositionQtyProperty, value); }
        }

        public event PropertyChangedHandler CurrentPositionQtyChanged;

        /// <summary>
        /// Queued on the dispatcher. The record is looked up with the current BSFlag as its kind,
        /// and when the account, symbol or record is missing the previous value stays.
        /// </summary>
        private void SetCurrentPositionQty()
        {
            CommonDispatcher.Dispatcher.BeginInvoke(() =>
            {
                if (AccountInfo != null && symbol != null)
                {
                    Account.Position.CAcctPosition pos = this.AccountInfo.Position as Account.Position.CAcctPosition;
                    if (pos != null)
                    {
                        Account.Position.CPositionRecord record = pos.GetRecord(symbol.Code, symbol.ExchID, null, this.BSFlag);
                        if (record != null)
                        {
                            this.CurrentPositionQty = record.RealTimePositionQty;
                        }
                    }
                }
            });
        }

        /// <summary>
        /// 解析传入的参数
        /// </summary>
        private void CreditOrderToolBar_ParametersChanged()
        {
            // Two formats are accepted: '|'-separated symbol, side, price and detail flag, or
            // '^'-separated account, exchange, code, registration id and kind. A string with no
            // '|' yields one field and falls through to the '^' format.
            if (!string.IsNullOrWhiteSpace(Parameters))
            {
                string[] paras = Parameters.Split('|');
                if (paras != null && paras.Length > 1)//适应老平台模式
                {
                    if (paras.Length >= 1)//商品代码
                    {
                        SymbolBase symbol = BusinessCenter.QuotationCenter.GetSymbol(paras[0]);
                        if (symbol != null)
                        {
                            // Clearing the code first makes the assignment count as a change even
                            // when the same code is already selected.
                            SymbolID = "";
                            SymbolID = symbol.ServerCode;
                        }
                    }
                    if (paras.Length >= 2)//买卖标志
                    {
                        if ("B".Equals(paras[1]))
                        {
                            BSFlag = 'B';
                        }
                        else if ("S".Equals(paras[1]))
                        {
                            BSFlag = 'S';
                        }
                    }
                    // A parsed price clears the market flag so the order is priced; an unparsable
                    // price leaves both the price and the flag unchanged.
                    if (paras.Length >= 3)//价格
                    {
                        double price = 0;
                        if (double.TryParse(paras[2], out price))
                        {
                            MktOrderFlg = ' ';
                            Price = price;
                        }
                    }
                    // The detail flag goes to the side just set, or to the current side when the
                    // second field was neither "B" nor "S".
                    if (paras.Length >= 4)//订单类型明细标识
                    {
                        if (BSFlag == 'B')
                        {
                            BOrderTypeDetailFlag = paras[3];
                        }
                        else if (BSFlag == 'S')
                        {
                            SOrderTypeDetailFlag = paras[3];
                        }
                    }
                }
                else //适应新平台模式
                {
                    paras = Parameters.Split('^');
                    // At least five fields are required. The exchange and the kind are taken from
                    // the first character of their fields.
                    if (paras != null && paras.Length >= 5)
                    {
                        CAccountInfo acctinfo = null;

                        long acct = 0;
                        if (long.TryParse(paras[0], out acct))
                        {
                            acctinfo = AccountCenter.Instance.GetAccount(acct) as CAccountInfo;
                        }
                        if (acctinfo != null)
                        {
                            char exchid = paras[1][0];
                            string stkcode = paras[2];
                            string regid = paras[3];
                            char kind = paras[4][0];
                            // Position record for that account, looked up by code, exchange,
                            // registration id and kind.
                            Account.Position.CPositionRecord crdpos = (acctinfo.Position as Account.Position.CAcctPosition).GetRecord(stkcode, exchid, regid, kind);
                            if (crdpos != null)
                            {
                                SymbolID = crdpos.ExchID + crdpos.StkID;
                                // A long ('B') position opens a sell with detail flag "10"; any
                                // other kind opens a buy with "13". Either way the quantity is
                                // preset to the position's usable quantity.
                                if (crdpos.BSType == 'B')
                                {
                                    BSFlag = 'S';
                                    this.SOrderTypeDetailFlag = "10";
                                }
                                else
                                {
                                    BSFlag = 'B';
                                    BOrderTypeDetailFlag = "13";
                                }
                                AcctID = acctinfo;
                                Amount = crdpos.UsableQty;
                            }
                        }
                    }
                }
                // Clearing the parameters once they are parsed means each string is applied only
                // once.
                base.Parameters = null;
            }
        }

        /// <summary>
        /// 买卖标志修改刷新可用数量
        /// </summary>
        private void CreditOrderToolBar_BSFlagChanged()
        {
            SetAmount();
        }

        public override void OnTrigger(TriggerInfo source, string name, object value)
        {
            // SymbolID triggers for known symbols outside SymbolsSource are dropped; unknown codes
            // and all other triggers pass on to the base class.
            if (name == "SymbolID" && value != null)
            {
                SymbolBase symbol = BusinessCenter.QuotationCenter.GetSymbol(value.ToString());
                if (symbol != null && !SymbolsSource.Contains(symbol))
                {
                    return;
                }
            }
            base.OnTrigger(source, name, value);
        }

        /// <summary>
        /// 重写IsSupportFuncCode函数
        /// </summary>
        public override bool IsSupportFuncCode(string funccode)
        {
            // This control answers only to the function code "CSimpleOrder".
            return "CSimpleOrder" == funccode;
        }

        /// <summary>
        /// 非法性检查
        /// </summary>
        private bool illegal()
        {
            // Returns true when the order may be sent. The checks run in this order: symbol,
            // account, price (only when MktOrderFlg is a space) and quantity, and the first
            // failure shows a warning and returns false.
            SymbolBase symbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
            if (symbol == null)
            {
                MessageBox.Show("证券代码不存在！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            if (AcctID == null)
            {
                MessageBox.Show("资金账号不存在,无法下单！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            if (this.MktOrderFlg.Equals(' ') && this.Price <= 0)
            {
                MessageBox.Show("请填写委托价格！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            if (Amount <= 0)
            {
                MessageBox.Show("请填写委托数量！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 发出买卖信息
        /// </summary>
        private void SendOrder()
        {
            // The symbol is resolved again from SymbolID; the symbol field is not used.
            SymbolBase symbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
            if (symbol == null)
            {
                MessageBox.Show("商品不存在,无法下单！", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // Builds a normal-mode order holding one item, which ToRealPriceItem converts before
            // it is added to the list.
            OrderInput input = new OrderInput();
            input.OrderMode = (int)Trade.OrderMode.Normal;
            OrderItem item = new OrderItem();
            item.InternalAcctId = AcctID.InternalAcctId;
            item.BSType = BSFlag;
            item.RegID = AcctID.GetMainRegIDByExchID(symbol.ExchID); //注意，根据交易所取注册编码
            item.MktOrderFlag = MktOrderFlg;
            item.OrderPrice = Price;
            item.ExchID = symbol.ExchID;
            item.OrderQty = Amount;
            item.StkID = symbol.TradeCode;
            //融资融券
            item.OrderTypeFlag = "1";
            // Taken from the active side through OrderTypeDetailFlag.
            item.OrderTypeDetailFlag = OrderTypeDetailFlag;
            input.OrderList.Add(item.ToRealPriceItem());

            // A non-null response counts as sent, and only then may the quantity be cleared,
            // depending on the trade window setting.
            input.TrySplitOrder();
            OrderResponse result = TradeConfirmation.SentOrder(input, TradeType.StockOrder, this);
            if (result != null)
            {
                //下单成功后按配置清除输入框
                if (MyConfig.BasicTrade.TradeWindow.IsRemoveInfoAfterSentOrder)
                {
                    ClearView();
                }   
            }
        }

        /// <summary>
        /// 清空框框
        /// </summary>
        private void ClearView()
        {
            // Only the quantity is cleared; the symbol, side and price stay as they are.
            this.Amount = 0;
        }

        /// <summary>
        /// 买卖命令接口
        /// </summary>
        public IControlCommand OrderCommand
        {
            get
            {
                // Each read returns a new command that checks the input with illegal and sends the
                // order only when those checks pass.
                return new ControlCommand(delegate(ControlCommand cc)
                {
                    if (illegal())
                    {
                        SendOrder();
                    }
                });
            }
        }

        /// <summary>
        /// 获取数量评估
        /// </summary>
        public Func<Tuple<bool, long ,long,long,bool>> GetTotalQty
        {
            get
            {
                // Returns (ok, estimated quantity, lot size, UsabelQty, true), or false with zeros
                // when there is no CAccountInfo account or the symbol cannot be resolved. The
                // account computes the estimate from the side, the detail flag and the price that
                // OrderPrice.GetPrice derives from the symbol, market flag, entered price and
                // side.
                return delegate() 
                {
                    CAccountInfo acct = this.AcctID as CAccountInfo;
                    if (acct == null)
                    {
                        return new Tuple<bool,long, long, long,bool>(false, 0, 0, 0, false);
                    }
                    SymbolBase _symbol = BusinessCenter.QuotationCenter.GetSymbol(this.SymbolID);
                    if (_symbol == null)
                    {
                        return new Tuple<bool, long, long, long, bool>(false, 0, 0, 0, false);
                    }

                    return new Tuple<bool, long, long, long, bool>(true, acct.GetCreditEstimateQty(BSFlag, _symbol, this.OrderTypeDetailFlag,  OrderPrice.GetPrice(_symbol,MktOrderFlg,Price,BSFlag
)), _symbol.LowBuyQtyLimit, UsabelQty, true);
                };
            }
        }

    }
}
