/*
 * Backs the default trading window: it keeps the bound symbol lists for indexes, the transfer
 * board (market code "QNQ"), futures split by exchange and credit trading, and it holds the
 * currently selected symbol for each trading area. The constructor picks the starting area from
 * the user's products, loads the XAML and seeds the lists and default symbols. OnFirstActived
 * fills the lists from the quotation center and subscribes to market and credit-stock events;
 * those handlers marshal their changes onto the dispatcher, and OnDispose unsubscribes them.
 * SFFlag (scroll area) and TabSFFlag (tab) are kept in step by two handlers that detach each other
 * while they write. Quick-order function codes arm IsOrderSymbolID, so the next SymbolID trigger
 * goes to the matching area.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cubic.Account;
using Cubic.Business;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.QuotationComponents;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using QuadeRia.Controls;
using TabControl = System.Windows.Controls.TabControl;
using TabItem = System.Windows.Controls.TabItem;

namespace Cubic.DefaultWindow2
{
    public partial class DefaultWindow : WindowBase
    {
        /// <summary>
        /// 指数列表
        /// </summary>
        public ObservableCollection<SymbolBase> IndexList
        {
            get { return (ObservableCollection<SymbolBase>)GetValue(IndexListProperty); }
            set { SetValue(IndexListProperty, value); }
        }
        /// <summary>
        /// Handlers take no arguments; this class attaches handlers only to SFFlagChanged,
        /// TabSFFlagChanged, CreditAcctIDChanged and IsShareTabSelectedChanged.
        /// </summary>
        public event PropertyChangedHandler IndexListChanged;
        /// <summary>
        /// The default is null, so the list exists only after the constructor assigns it, which it
        /// skips in design mode or off the main thread. Two-way binding is the default, so a bound
        /// view can write the property back.
        /// </summary>
        public static readonly DependencyProperty IndexListProperty
            = DependencyProperty.Register("IndexList", typeof(ObservableCollection<SymbolBase>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 转让板块列表
        /// </summary>
        public ObservableCollection<SymbolModel> TranceferList
        {
            get { return (ObservableCollection<SymbolModel>)GetValue(TranceferListProperty); }
            set { SetValue(TranceferListProperty, value); }
        }
        public event PropertyChangedHandler TranceferListChanged;
        /// <summary>
        /// Holds SymbolModel rows rather than plain symbols, so each transfer-board entry carries a
        /// running NO alongside its symbol.
        /// </summary>
        public static readonly DependencyProperty TranceferListProperty
            = DependencyProperty.Register("TranceferList", typeof(ObservableCollection<SymbolModel>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 股指期货
        /// </summary>
        //FFuture
        public ObservableCollection<SymbolBase> FFutureList
        {
            get { return (ObservableCollection<SymbolBase>)GetValue(FFutureListProperty); }
            set { SetValue(FFutureListProperty, value); }
        }
        public event PropertyChangedHandler FutureListChanged;
        /// <summary>
        /// Holds exchange futures from ExchangeID.CFE; AddFutureSymbol is the only place in this
        /// class that adds to it and the three other futures lists.
        /// </summary>
        public static readonly DependencyProperty FFutureListProperty
            = DependencyProperty.Register("FFutureList", typeof(ObservableCollection<SymbolBase>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        /// <summary>
        /// 上期所期货类
        /// </summary>
        //SFuture
        public ObservableCollection<SymbolBase> SFutureList
        {
            get { return (ObservableCollection<SymbolBase>)GetValue(SFutureListProperty); }
            set { SetValue(SFutureListProperty, value); }
        }
        public event PropertyChangedHandler SFutureListChanged;
        public static readonly DependencyProperty SFutureListProperty
            = DependencyProperty.Register("SFutureList", typeof(ObservableCollection<SymbolBase>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        /// <summary>
        /// 大商所期货类
        /// </summary>
        //DFuture
        public ObservableCollection<SymbolBase> DFutureList
        {
            get { return (ObservableCollection<SymbolBase>)GetValue(DFutureListProperty); }
            set { SetValue(DFutureListProperty, value); }
        }
        public event PropertyChangedHandler DFutureListChanged;
        public static readonly DependencyProperty DFutureListProperty
            = DependencyProperty.Register("DFutureList", typeof(ObservableCollection<SymbolBase>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        /// <summary>
        /// 郑州期货类
        /// </summary>
        //ZFuture
        public ObservableCollection<SymbolBase> ZFutureList
        {
            get { return (ObservableCollection<SymbolBase>)GetValue(ZFutureListProperty); }
            set { SetValue(ZFutureListProperty, value); }
        }


        public event PropertyChangedHandler ZFutureListChanged;
        public static readonly DependencyProperty ZFutureListProperty
            = DependencyProperty.Register("ZFutureList", typeof(ObservableCollection<SymbolBase>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        /// <summary>
        /// 融资标的列表
        /// </summary>
        public ObservableCollection<CreditStock> CashSymbols
        {
            // The list is rebuilt as a new collection, not edited in place, each time the credit
            // account or its cash stocks change; bindings therefore see a replacement of the whole
            // property.
            get { return (ObservableCollection<CreditStock>)GetValue(CashSymbolsProperty); }
            set { SetValue(CashSymbolsProperty, value); }
        }


        public event PropertyChangedHandler CashSymbolsChanged;
        public static readonly DependencyProperty CashSymbolsProperty
            = DependencyProperty.Register("CashSymbols", typeof(ObservableCollection<CreditStock>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        /// <summary>
        /// 融券标的列表
        /// </summary>
        public ObservableCollection<CreditStock> ShareSymbols
        {
            get { return (ObservableCollection<CreditStock>)GetValue(ShareSymbolsProperty); }
            set { SetValue(ShareSymbolsProperty, value); }
        }


        public event PropertyChangedHandler ShareSymbolsChanged;
        public static readonly DependencyProperty ShareSymbolsProperty
            = DependencyProperty.Register("ShareSymbols", typeof(ObservableCollection<CreditStock>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        /// <summary>
        /// Decides whether a credit stock is listed as a collateral stock for the account. A null
        /// stock or account, or a stock whose CreditAssureFlag equals TrueOrFalse.True, is rejected
        /// at once. Otherwise the third-system entry matching the account's ThirdSystemId is looked
        /// up, and its CreditStkAcctFlag picks how the stock must match the account: 0 compares
        /// ThirdSystemId, 1 compares InternalAcctId, and any other value, or no matching entry,
        /// rejects the stock.
        /// </summary>
        private bool AssureFilter(CreditStock cs, CAccountInfo ca)
        {
            if (cs == null || ca == null || cs.CreditAssureFlag == (int)TrueOrFalse.True)
            {
                return false;
            }
            // FirstOrDefault takes the first entry with this id; when ThirdSystemInfos has none,
            // the stock is rejected below.
            var msm = ThirdSystemInfo.ThirdSystemInfos.FirstOrDefault(x => x.ThirdSystemId == ca.ThirdSystemId);
            if (msm == null)
            {
                return false;
            }
            // Example: with CreditStkAcctFlag 0, a stock from third system 3 matches any account
            // whose ThirdSystemId is 3; with flag 1, it matches only the account with the same
            // InternalAcctId.
            if (msm.CreditStkAcctFlag == 0)
            {
                return cs.ThirdSystemId == ca.ThirdSystemId;
            }
            else
            {
                if (msm.CreditStkAcctFlag == 1)
                {
                    return cs.InternalAcctId == ca.InternalAcctId;
                }
            }
            return false;
        }


        /// <summary>
        /// Same account matching as AssureFilter, but the gate is CreditShareFlag: a stock with
        /// that flag equal to TrueOrFalse.True never enters ShareSymbols.
        /// </summary>
        private bool ShareFilter(CreditStock cs, CAccountInfo ca)
        {
            if (cs == null || ca == null || cs.CreditShareFlag == (int)TrueOrFalse.True)
            {
                return false;
            }
            var msm = ThirdSystemInfo.ThirdSystemInfos.FirstOrDefault(x => x.ThirdSystemId == ca.ThirdSystemId);
            if (msm == null)
            {
                return false;
            }
            if (msm.CreditStkAcctFlag == 0)
            {
                return cs.ThirdSystemId == ca.ThirdSystemId;
            }
            else
            {
                if (msm.CreditStkAcctFlag == 1)
                {
                    return cs.InternalAcctId == ca.InternalAcctId;
                }
            }
            return false;
        }


        /// <summary>
        /// Same account matching as AssureFilter, but the gate is CreditCashFlag; used to build
        /// CashSymbols.
        /// </summary>
        private bool CashFilter(CreditStock cs, CAccountInfo ca)
        {
            if (cs == null || ca == null || cs.CreditCashFlag == (int)TrueOrFalse.True)
            {
                return false;
            }
            var msm = ThirdSystemInfo.ThirdSystemInfos.FirstOrDefault(x => x.ThirdSystemId == ca.ThirdSystemId);
            if (msm == null)
            {
                return false;
            }
            if (msm.CreditStkAcctFlag == 0)
            {
                return cs.ThirdSystemId == ca.ThirdSystemId;
            }
            else
            {
                if (msm.CreditStkAcctFlag == 1)
                {
                    return cs.InternalAcctId == ca.InternalAcctId;
                }
            }
            return false;
        }


        /// <summary>
        /// 融资负债担保券列表
        /// </summary>
        public ObservableCollection<CreditStock> AssureSymbols
        {
            get { return (ObservableCollection<CreditStock>)GetValue(AssureSymbolsProperty); }
            set { SetValue(AssureSymbolsProperty, value); }
        }


        public event PropertyChangedHandler AssureSymbolsChanged;
        public static readonly DependencyProperty AssureSymbolsProperty
            = DependencyProperty.Register("AssureSymbols", typeof(ObservableCollection<CreditStock>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));




        /// <summary>
        /// 指数行情Symbol
        /// </summary>
        public string IndexID
        {
            get { return (string)GetValue(IndexIDProperty); }
            set { SetValue(IndexIDProperty, value); }
        }


        public event PropertyChangedHandler IndexIDChanged;
        /// <summary>
        /// Holds the index shown on the index tab. The index symbol table writes it while the tab
        /// is in use, and DefaultWindow_TabSFFlagChanged resets it to
        /// GlobalContext.DefaultIndexCode when another tab is chosen.
        /// </summary>
        public static readonly DependencyProperty IndexIDProperty
            = DependencyProperty.Register("IndexID", typeof(string), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        /// <summary>
        /// 选中的股票ID
        /// </summary>
        public string SSymbolID
        {
            get { return (string)GetValue(SSymbolIDProperty); }
            set { SetValue(SSymbolIDProperty, value); }
        }


        public event PropertyChangedCallback SymbolIDChanged;
        /// <summary>
        /// Set to GlobalContext.DefaultStockCode in the constructor, then replaced by OnTrigger
        /// when a quick stock order names a stock.
        /// </summary>
        public static readonly DependencyProperty SSymbolIDProperty
            = DependencyProperty.Register("SSymbolID", typeof(string), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        /// <summary>
        /// 选中的股指ID
        /// </summary>
        public string FSymbolID
        {
            get { return (string)GetValue(FSymbolIDProperty); }
            set { SetValue(FSymbolIDProperty, value); }
        }


        public event PropertyChangedHandler FSymbolIDChanged;
        public static readonly DependencyProperty FSymbolIDProperty
            = DependencyProperty.Register("FSymbolID", typeof(string), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        /// <summary>
        /// 选中的信用交易的ID
        /// </summary>
        public string CSymbolID
        {
            get { return (string)GetValue(CSymbolIDProperty); }
            set { SetValue(CSymbolIDProperty, value); }
        }


        public event PropertyChangedHandler CSymbolIDChanged;
        /// <summary>
        /// Starts as the server code of the first credit symbol, or null when there is none. The
        /// buy, sell and knock commands look it up again among the account center's credit symbols
        /// before opening an order window.
        /// </summary>
        public static readonly DependencyProperty CSymbolIDProperty
            = DependencyProperty.Register("CSymbolID", typeof(string), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        /// <summary>
        /// 选中的期权Symbol
        /// </summary>
        public string OSymbolID
        {
            get { return (string)GetValue(OSymbolIDProperty); }
            set { SetValue(OSymbolIDProperty, value); }
        }


        public event PropertyChangedHandler OSymbolIDChanged;
        public static readonly DependencyProperty OSymbolIDProperty
            = DependencyProperty.Register("OSymbolID", typeof(string), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        /// <summary>
        /// 当前界面选中页签
        /// </summary>
        public char SFFlag
        {
            get { return (char)GetValue(SFFlagProperty); }
            set { SetValue(SFFlagProperty, value); }
        }


        public event PropertyChangedHandler SFFlagChanged;
        /// <summary>
        /// Defaults to the Stock scroll position; the constructor may change it from the user's
        /// products before any sync handler is attached.
        /// </summary>
        public static readonly DependencyProperty SFFlagProperty
            = DependencyProperty.Register("SFFlag", typeof(char), typeof(DefaultWindow), new FrameworkPropertyMetadata((char)SFFlagEnum.ScorillBarPosition.Stock, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        public char TabSFFlag
        {
            get { return (char)GetValue(TabSFFlagProperty); }
            set { SetValue(TabSFFlagProperty, value); }
        }


        public event PropertyChangedHandler TabSFFlagChanged;
        /// <summary>
        /// Mirrors SFFlag for the tab strip. DefaultWindow_SFFlagChanged copies only the Credit,
        /// Stock, Future and Option positions into it and writes None for any other position.
        /// </summary>
        public static readonly DependencyProperty TabSFFlagProperty
            = DependencyProperty.Register("TabSFFlag", typeof(char), typeof(DefaultWindow), new FrameworkPropertyMetadata((char)SFFlagEnum.ScorillBarPosition.Stock, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        /// <summary>
        /// 股票信用交易默认选中
        /// </summary>
        public bool IsCreditSelected
        {
            get { return (bool)GetValue(IsCreditSelectedProperty); }
            set { SetValue(IsCreditSelectedProperty, value); }
        }


        public event PropertyChangedHandler IsCreditSelectedChanged;
        /// <summary>
        /// UpdateCreditTab and DefaultWindow_SFFlagChanged only ever set this to true; nothing in
        /// this class sets it back to false.
        /// </summary>
        public static readonly DependencyProperty IsCreditSelectedProperty
            = DependencyProperty.Register("IsCreditSelected", typeof(bool), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        /// <summary>
        /// 股票信用交易账号
        /// </summary>
        public AccountInfo CreditAcctID
        {
            get { return (AccountInfo)GetValue(CreditAcctIDProperty); }
            set { SetValue(CreditAcctIDProperty, value); }
        }


        public event PropertyChangedHandler CreditAcctIDChanged;
        /// <summary>
        /// Typed as AccountInfo, but the filters need a CAccountInfo. Any other account type casts
        /// to null there, so every credit list for it comes out empty.
        /// </summary>
        public static readonly DependencyProperty CreditAcctIDProperty
            = DependencyProperty.Register("CreditAcctID", typeof(AccountInfo), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        /// <summary>
        /// 股票信用交易标的
        /// </summary>
        public ObservableCollection<SymbolBase> CreditSymbolList
        {
            get { return (ObservableCollection<SymbolBase>)GetValue(CreditSymbolListProperty); }
            set { SetValue(CreditSymbolListProperty, value); }
        }


        public event PropertyChangedHandler CreditSymbolListChanged;
        /// <summary>
        /// Filled in the constructor from the account center's credit symbols.
        /// AccountCenter_CreditStockChanged appends to it and skips symbols that are already
        /// present.
        /// </summary>
        public static readonly DependencyProperty CreditSymbolListProperty
            = DependencyProperty.Register("CreditSymbolList", typeof(ObservableCollection<SymbolBase>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        /// <summary>
        /// 融资选中
        /// </summary>
        public bool IsCashTabSelected
        {
            get { return (bool)GetValue(IsCashTabSelectedProperty); }
            set { SetValue(IsCashTabSelectedProperty, value); }
        }


        public event PropertyChangedHandler IsCashTabSelectedChanged;
        /// <summary>
        /// Set to true by UpdateCreditTab for a buy with detail flag "1"; nothing in this class
        /// clears it.
        /// </summary>
        public static readonly DependencyProperty IsCashTabSelectedProperty
            = DependencyProperty.Register("IsCashTabSelected", typeof(bool), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        /// <summary>
        /// 融券选中
        /// </summary>
        public bool IsShareTabSelected
        {
            get { return (bool)GetValue(IsShareTabSelectedProperty); }
            set { SetValue(IsShareTabSelectedProperty, value); }
        }


        public event PropertyChangedHandler IsShareTabSelectedChanged;
        /// <summary>
        /// When this becomes true and an account is chosen, the constructor's handler requests a
        /// credit-stock refresh for that account.
        /// </summary>
        public static readonly DependencyProperty IsShareTabSelectedProperty
            = DependencyProperty.Register("IsShareTabSelected", typeof(bool), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));


        private string bOrderTypeDetailFlag;
        /// <summary>
        /// Write-only from outside; each write re-runs UpdateCreditTab with the current values of
        /// all three credit order fields.
        /// </summary>
        public string BOrderTypeDetailFlag
        {
            private get
            {
                return bOrderTypeDetailFlag;
            }
            set
            {
                bOrderTypeDetailFlag = value;
                UpdateCreditTab();
            }
        }


        private string sOrderTypeDetailFlag;
        /// <summary>
        /// Like BOrderTypeDetailFlag, for the sell side; it is checked only when CreditBSType is
        /// 'S'.
        /// </summary>
        public string SOrderTypeDetailFlag
        {
            private get
            {
                return sOrderTypeDetailFlag;
            }
            set
            {
                sOrderTypeDetailFlag = value;
                UpdateCreditTab();
            }
        }


        private char creditBSType;
        /// <summary>
        /// Besides re-running UpdateCreditTab, the setter raises a change notification by the name
        /// "CreditBSType", which the other two fields do not.
        /// </summary>
        public char CreditBSType
        {
            private get
            {
                return creditBSType;
            }
            set
            {
                creditBSType = value;
                UpdateCreditTab();
                OnPropertyChanged("CreditBSType");
            }
        }


        /// <summary>
        /// Chooses the credit sub-tab from the three order fields. It can be called in any order,
        /// since each call reads all three current values. Example: CreditBSType 'B' with
        /// BOrderTypeDetailFlag "1" selects the credit area and the cash tab; 'S' with
        /// SOrderTypeDetailFlag "2" selects the credit area and the share tab. Any other
        /// combination changes nothing, and no flag is ever reset to false.
        /// </summary>
        private void UpdateCreditTab()
        {
            if (CreditBSType == 'B' && BOrderTypeDetailFlag == "1")
            {
                IsCreditSelected = true;
                IsCashTabSelected = true;
            }
            else if (CreditBSType == 'S' && SOrderTypeDetailFlag == "2")
            {
                IsCreditSelected = true;
                IsShareTabSelected = true;
            }
        }


        /// <summary>
        /// Set once in the constructor: 1 when the user holds product RWTC_STD_SQ_0000012,
        /// otherwise 2.
        /// </summary>
        public int QuotationColumnSpan { get; private set; }


        /// <summary>
        /// Each read returns a new delegate, and that delegate always yields (true, null), so no
        /// symbol id is supplied through it.
        /// </summary>
        public Func<Tuple<bool, string>> GetF10SymbolID
        {
            get
            {
                return () =>
                {
                    return new Tuple<bool, string>(true, null);
                };
            }
        }


        /// <summary>
        /// Found by name in OnFirstActived; it stays null if the content holds no SymbolTable named
        /// "indexSymbolTable".
        /// </summary>
        private SymbolTable indexSymbolTable;
        /// <summary>
        /// Armed by IsSupportFuncCode for a quick-order code and disarmed by OnTrigger once a
        /// stock, future or option symbol has been routed.
        /// </summary>
        private bool IsOrderSymbolID = false;


        public DefaultWindow()
        {
            // Every product check here runs before the XAML is loaded, so the values set here are
            // already in place when the view is loaded.
            QuotationColumnSpan = UserHelper.IsHasProduct(ProductInfo.RWTC_STD_SQ_0000012) ? 1 : 2;
            // A user with the stock product keeps the default Stock area. Otherwise the first
            // product held, checked in the order future, credit, option, picks the starting area;
            // with none of them, SFFlag stays Stock. The sync handlers are not attached yet, so
            // TabSFFlag is not updated by these writes.
            if (!UserHelper.IsHasProduct(ProductInfo.RWTC_STD_ST_000001))
            {
                if (UserHelper.IsHasProduct(ProductInfo.RWTC_STD_FT_000001))
                {
                    SFFlag = (char)SFFlagEnum.ScorillBarPosition.Future;
                }
                else if (UserHelper.IsHasProduct(ProductInfo.RWTC_STD_ST_000002))
                {
                    SFFlag = (char)SFFlagEnum.ScorillBarPosition.Credit;
                }
                else if (UserHelper.IsHasProduct(ProductInfo.RWTC_STD_OT_000001))
                {
                    SFFlag = (char)SFFlagEnum.ScorillBarPosition.Option;
                }
            }


            // Index 0 for SQ_000001, else 1 for SQ_000002. When the user holds both, 0 wins; with
            // neither, the property keeps its default of 0.
            if (UserHelper.IsHasProduct(ProductInfo.RWTC_STD_SQ_000001) ||
                UserHelper.IsHasProduct(ProductInfo.RWTC_STD_SQ_000002))
            {
                if (UserHelper.IsHasProduct(ProductInfo.RWTC_STD_SQ_000001))
                {
                    PermissionSelectedIndex = 0;
                }
                else if (UserHelper.IsHasProduct(ProductInfo.RWTC_STD_SQ_000002))
                {
                    PermissionSelectedIndex = 1;
                }
            }


            Application.LoadComponent(this, XamlHelper.GetRelativeUri("DefaultWindow.xaml", UriKind.Relative));


            // In the designer or off the main thread, construction stops here, so every list
            // property stays null and no handler is attached.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }


            // These start empty; OnFirstActived fills them and the market-symbol handler adds to
            // them later.
            IndexList = new ObservableCollection<SymbolBase>();
            TranceferList = new ObservableCollection<SymbolModel>();
            FFutureList = new ObservableCollection<SymbolBase>();
            SFutureList = new ObservableCollection<SymbolBase>();
            DFutureList = new ObservableCollection<SymbolBase>();
            ZFutureList = new ObservableCollection<SymbolBase>();


            SSymbolID = GlobalContext.DefaultStockCode;
            FSymbolID = GlobalContext.DefaultFutureCode;
            OSymbolID = GlobalContext.DefaultOptionCode;


            //信用标的列表
            CreditSymbolList = new ObservableCollection<SymbolBase>(
                BusinessCenter.AccountCenter.CreditSymbols.Where(x => x.Symbol != null).Select(x => x.Symbol));
            // Example: credit symbols with server codes "A" then "B" give CSymbolID "A"; an empty
            // list gives null, which AccountCenter_CreditStockChanged fills later.
            CSymbolID = CreditSymbolList.Select(x => x.ServerCode).FirstOrDefault();


            // Attached only after the starting SFFlag was chosen, so the two flags are kept in
            // step only from here on.
            SFFlagChanged += DefaultWindow_SFFlagChanged;
            TabSFFlagChanged += DefaultWindow_TabSFFlagChanged;


            //默认指数TAB中显示默认指数
            IndexID = GlobalContext.DefaultIndexCode;


            // The handler is attached first and then called once directly, so the credit lists
            // match whatever CreditAcctID holds now; when it is null, all three lists start empty.
            CreditAcctIDChanged += DefaultWindow_CreditAcctIDChanged;
            DefaultWindow_CreditAcctIDChanged();


            // Requests a refresh only when the share tab becomes selected with an account chosen;
            // deselecting the tab does nothing.
            IsShareTabSelectedChanged += new PropertyChangedHandler(() =>
            {
                if (IsShareTabSelected && CreditAcctID != null)
                {
                    BusinessCenter.AccountCenter.RefreshCreditStockAsync(CreditAcctID.InternalAcctId);
                }
            });
        }


        /// <summary>
        /// Rebuilds the three per-account credit lists from the account center's full CreditSymbols
        /// list. With no account, each list is replaced by an empty one, so old entries from the
        /// previous account do not stay visible. With an account, a refresh is requested first if
        /// the share tab is showing, and then each list is filtered with its own filter. A refresh
        /// that finishes later updates the lists through AccountCenter_CreditStockChanged.
        /// </summary>
        private void DefaultWindow_CreditAcctIDChanged()
        {
            if (CreditAcctID == null)
            {
                CashSymbols = new ObservableCollection<CreditStock>();
                ShareSymbols = new ObservableCollection<CreditStock>();
                AssureSymbols = new ObservableCollection<CreditStock>();
                return;
            }


            if (IsShareTabSelected)
            {
                BusinessCenter.AccountCenter.RefreshCreditStockAsync(CreditAcctID.InternalAcctId);
            }


            // Each list is built from the symbols cached at this moment; a refresh requested above
            // does not change these results.
            CashSymbols = new ObservableCollection<CreditStock>(
                BusinessCenter.AccountCenter.CreditSymbols.Where(x => CashFilter(x, CreditAcctID as CAccountInfo)));
            ShareSymbols = new ObservableCollection<CreditStock>(
                BusinessCenter.AccountCenter.CreditSymbols.Where(x => ShareFilter(x, CreditAcctID as CAccountInfo)));
            AssureSymbols = new ObservableCollection<CreditStock>(
                BusinessCenter.AccountCenter.CreditSymbols.Where(x => AssureFilter(x, CreditAcctID as CAccountInfo)));
        }


        /// <summary>
        /// Handles only additions; removals and other change types are ignored. Each branch queues
        /// its work on the UI dispatcher with BeginInvoke because the bound collections must change
        /// on the UI thread. Because the queued action may run after the window has closed, each
        /// action checks IsDisposed first.
        /// </summary>
        private void QuotCenter_MarketSymbolsChangedEvent(object sender, MarketSymbolsChangedArgs e)
        {
            if (e.ChangeType == ChangeType.Add)
            {
                if (e.Symbol.SymbolType == SymbolType.Index)
                {
                    CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (IsDisposed)
                        {
                            return;
                        }


                        // Contains keeps an index out of the list if OnFirstActived or an earlier
                        // event already added it.
                        if (!IndexList.Contains(e.Symbol))
                        {
                            IndexList.Add(e.Symbol);
                        }
                    }));
                }
                else if (e.Symbol.SymbolType == SymbolType.Stock && e.Symbol.Market != null &&
                         e.Symbol.Market.Code == "QNQ")
                {
                    CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (IsDisposed)
                        {
                            return;
                        }


                        // NO continues from the current maximum: rows numbered 0, 1 and 2 give the
                        // new row 3, and an empty list gives 0. The model is built before the
                        // duplicate check and simply dropped if the symbol is already listed.
                        var model = new SymbolModel
                        {
                            NO = TranceferList.Count == 0 ? 0 : TranceferList.Max(x => x.NO) + 1,
                            Symbol = e.Symbol
                        };


                        if (!TranceferList.Any(x => x.Symbol == e.Symbol))
                        {
                            TranceferList.Add(model);
                        }
                    }));
                }
                else if (e.Symbol.SymbolType == SymbolType.Future)
                {
                    CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (IsDisposed)
                        {
                            return;
                        }


                        AddFutureSymbol(e.Symbol);
                    }));
                }
            }
        }


        /// <summary>
        /// Routes a future to one of four lists by its exchange id: CFE, SHFE, DCE or CZC. A null
        /// symbol, a symbol that is not a future, or a future from any other exchange is ignored.
        /// It is shared by the initial load and the market event, and Contains keeps a symbol from
        /// being listed twice.
        /// </summary>
        private void AddFutureSymbol(SymbolBase symbol)
        {
            if (symbol == null || symbol.SymbolType != SymbolType.Future)
            {
                return;
            }
            switch (symbol.ExchID)
            {
                case (char)ExchangeID.CFE:
                    if (!FFutureList.Contains(symbol))
                    {
                        FFutureList.Add(symbol);
                    }
                    break;
                case (char)ExchangeID.SHFE:
                    if (!SFutureList.Contains(symbol))
                    {
                        SFutureList.Add(symbol);
                    }
                    break;
                case (char)ExchangeID.DCE:
                    if (!DFutureList.Contains(symbol))
                    {
                        DFutureList.Add(symbol);
                    }
                    break;
                case (char)ExchangeID.CZC:
                    if (!ZFutureList.Contains(symbol))
                    {
                        ZFutureList.Add(symbol);
                    }
                    break;
            }
        }


        /// <summary>
        /// Runs on the window's first activation, after the XAML content exists, so named elements
        /// can be found. It selects the first visible quotation tab, subscribes to market and
        /// credit-stock events, loads the index, transfer-board and futures lists from every symbol
        /// the quotation center knows, and hooks the index symbol table. The event subscriptions
        /// come before the initial load, and symbols added by events that are queued meanwhile pass
        /// duplicate checks.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();


            //选中期货股指Tab页签
            var tabQuotation = GetElementByName<TabControl>("quotationtab");


            if (tabQuotation != null)
            {
                // Picks the first TabItem that is visible; when none is, SelectedItem becomes
                // null.
                tabQuotation.SelectedItem = tabQuotation.Items.Cast<TabItem>().FirstOrDefault(x => x.Visibility == Visibility.Visible);
            }


            QuotationCenter.QuotCenter.MarketSymbolsChangedEvent += QuotCenter_MarketSymbolsChangedEvent;
            BusinessCenter.AccountCenter.CreditStockChanged += AccountCenter_CreditStockChanged;
            var treasurList = new List<SymbolBase>();


            // Resolves each treasury id through the quotation center; ids it does not know are
            // skipped.
            foreach (var item in BusinessCenter.AccountCenter.TreasurySymbols)
            {
                var symbol = QuotationCenter.QuotCenter.GetSymbol(item);
                if (symbol != null)
                {
                    treasurList.Add(symbol);
                }
            }


            treasurList.Clear();
            List<SymbolBase> creditSymbols = new List<SymbolBase>();
            foreach (var item in BusinessCenter.AccountCenter.CreditSymbols)
            {
                if (item.Symbol != null && !creditSymbols.Contains(item.Symbol))
                {
                    creditSymbols.Add(item.Symbol);
                }
            }


            ///指数列表
            var indexSymbols = new List<SymbolBase>(QuotationCenter.QuotCenter.AllSymbols.Where(x => x.SymbolType == SymbolType.Index));
            if (indexSymbols != null)
            {
                foreach (var symbol in indexSymbols)
                {
                    // This initial fill adds without a Contains check, unlike the event handler,
                    // which skips indexes already listed.
                    IndexList.Add(symbol);
                }
            }


            ///转让板块列表
            var qnqSymbols = new List<SymbolBase>(QuotationCenter.QuotCenter.AllSymbols.Where(x => x.Market != null && x.Market.Code == "QNQ"));


            if (qnqSymbols != null)
            {
                // Initial transfer-board rows are numbered 0, 1, 2 and so on in the quotation
                // center's order; later additions continue from the largest NO.
                var no = 0;
                foreach (var symbol in qnqSymbols)
                {
                    var model = new SymbolModel();
                    model.NO = no++;
                    model.Symbol = symbol;
                    TranceferList.Add(model);
                }
            }


            var futureList = QuotationCenter.QuotCenter.AllSymbols.Where(x => x.SymbolType == SymbolType.Future);
            if (futureList != null)
            {
                foreach (var symbol in futureList)
                {
                    AddFutureSymbol(symbol);
                }
            }


            // Walks the content's visual tree for SymbolTable controls. Distinct drops repeated
            // instances, and the loop keeps the first one named "indexSymbolTable".
            var allMinuteTimeWatchers = ViewHelper.EnumWPFChildObject<SymbolTable>(Content as DependencyObject, true, true).Distinct();
            foreach (var watcher in allMinuteTimeWatchers)
            {
                if (watcher.Name == "indexSymbolTable")
                {
                    indexSymbolTable = watcher;
                    break;
                }
            }


            if (indexSymbolTable != null)
            {
                indexSymbolTable.IndexIDChanged += indexSymbolTable_IndexIDChanged;
            }
        }


        /// <summary>
        /// Copies the table's current index into IndexID so the window follows the user's choice of
        /// index on that tab.
        /// </summary>
        private void indexSymbolTable_IndexIDChanged()
        {
            IndexID = indexSymbolTable.IndexID;
        }


        /// <summary>
        /// True only for the five stock exchanges listed: SSE, SZSE, BJE, SH3 and HKEX; every other
        /// exchange id gives false.
        /// </summary>
        private bool IsStockExchage(char exchId)
        {
            return exchId == (char)ExchangeID.SSE ||
                 exchId == (char)ExchangeID.SZSE ||
                 exchId == (char)ExchangeID.BJE ||
                 exchId == (char)ExchangeID.SH3 ||
                 exchId == (char)ExchangeID.HKEX;
        }


        /// <summary>
        /// Applies a credit-stock update on the UI thread. New symbols are appended to
        /// CreditSymbolList when not already present, and CSymbolID is filled if still blank. Then
        /// only the per-account lists whose change flag is set are rebuilt, and only while an
        /// account is chosen; lists that were not flagged keep their current collection.
        /// </summary>
        private void AccountCenter_CreditStockChanged(object sender, CreditStockChangedEventArgs e)
        {
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                foreach (var item in e.NewCreditSymbols)
                {
                    if (item.Symbol != null && !CreditSymbolList.Contains(item.Symbol))
                    {
                        CreditSymbolList.Add(item.Symbol);
                    }
                }


                if (string.IsNullOrWhiteSpace(CSymbolID))
                {
                    // Takes the first credit symbol with a non-null Symbol; if none has one,
                    // CSymbolID stays null.
                    CSymbolID = BusinessCenter.AccountCenter.CreditSymbols.Where(x => x.Symbol != null)
                                              .Select(x => x.Symbol.ServerCode).FirstOrDefault();
                }


                if (e.IsAssureStksChanged && CreditAcctID != null)
                {
                    AssureSymbols = new ObservableCollection<CreditStock>(BusinessCenter.AccountCenter.CreditSymbols.Where(x => AssureFilter(x,
                                          CreditAcctID as CAccountInfo)));
                }
                if (e.IsCashStksChanged && CreditAcctID != null)
                {
                    CashSymbols = new ObservableCollection<CreditStock>(BusinessCenter.AccountCenter.CreditSymbols.Where(x => CashFilter(x,
                        CreditAcctID as CAccountInfo)));
                }
                if (e.IsShareStksChanged && CreditAcctID != null)
                {
                    ShareSymbols = new ObservableCollection<CreditStock>(BusinessCenter.AccountCenter.CreditSymbols.Where(x => ShareFilter(x,
                       CreditAcctID as CAccountInfo)));
                }
            }));
        }


        /// <summary>
        /// Scroll-to-tab sync: any move into the credit area also selects the credit tab. The four
        /// trading positions are copied to TabSFFlag; any other position, such as Index, maps to
        /// None. Example: SFFlag Future gives TabSFFlag Future; SFFlag Index gives TabSFFlag None.
        /// </summary>
        private void DefaultWindow_SFFlagChanged()
        {
            //Tab页签与区域滚动条联动
            if (SFFlag == (char)SFFlagEnum.ScorillBarPosition.Credit)
            {
                IsCreditSelected = true;
            }
            if (SFFlag == (char)SFFlagEnum.ScorillBarPosition.Credit ||
                SFFlag == (char)SFFlagEnum.ScorillBarPosition.Stock ||
                SFFlag == (char)SFFlagEnum.ScorillBarPosition.Future ||
                SFFlag == (char)SFFlagEnum.ScorillBarPosition.Option)
            {
                TabSFFlag = SFFlag;
            }
            else
            {
                TabSFFlag = (char)SFFlagEnum.ScorillBarPosition.None;
            }
        }


        /// <summary>
        /// Tab-to-scroll sync. The SFFlag handler is detached while SFFlag is written here, so the
        /// write does not start the reverse sync and set TabSFFlag again, and it is reattached at
        /// the end. The Index tab is not one of the four positions, so selecting it leaves SFFlag
        /// unchanged.
        /// </summary>
        private void DefaultWindow_TabSFFlagChanged()
        {
            SFFlagChanged -= DefaultWindow_SFFlagChanged;


            if (TabSFFlag == (char)SFFlagEnum.ScorillBarPosition.Credit ||
                TabSFFlag == (char)SFFlagEnum.ScorillBarPosition.Stock ||
                TabSFFlag == (char)SFFlagEnum.ScorillBarPosition.Future ||
                TabSFFlag == (char)SFFlagEnum.ScorillBarPosition.Option)
            {
                SFFlag = TabSFFlag;
            }


            // Example: switching from the Index tab to Future resets IndexID to
            // GlobalContext.DefaultIndexCode, so the index tab reopens on the default index.
            if (TabSFFlag != (char)SFFlagEnum.ScorillBarPosition.Index)
            {
                //指数Tab隐藏的时候还原默认的指数ID
                IndexID = GlobalContext.DefaultIndexCode;
            }


            SFFlagChanged += DefaultWindow_SFFlagChanged;
        }


        /// <summary>
        /// Maps the four quick-order function codes onto a scroll area and arms IsOrderSymbolID, so
        /// the next SymbolID trigger sets that area's symbol. The SFFlag handler is detached during
        /// the switch, so TabSFFlag is not changed by it. Any other code leaves everything as it
        /// was. The base result is returned in every case.
        /// </summary>
        public override bool IsSupportFuncCode(string funccode)
        {
            SFFlagChanged -= DefaultWindow_SFFlagChanged;
            /*处理通过快捷键迅速下单*/
            if (funccode == "SSimpleOrder")
            {
                SFFlag = (char)SFFlagEnum.ScorillBarPosition.Stock;
                IsOrderSymbolID = true;
            }
            else if (funccode == "FSimpleOrder")
            {
                SFFlag = (char)SFFlagEnum.ScorillBarPosition.Future;
                IsOrderSymbolID = true;
            }
            else if (funccode == "CSimpleOrder")
            {
                SFFlag = (char)SFFlagEnum.ScorillBarPosition.Credit;
                IsOrderSymbolID = true;
            }
            else if (funccode == "OSimpleOrder")
            {
                SFFlag = (char)SFFlagEnum.ScorillBarPosition.Option;
                IsOrderSymbolID = true;
            }


            SFFlagChanged += DefaultWindow_SFFlagChanged;


            return base.IsSupportFuncCode(funccode);
        }


        /// <summary>
        /// Blank SymbolID triggers are dropped here and never reach the base class. When a quick
        /// order is armed and the id resolves to a stock, future or option, that area's selected id
        /// is set, the flag is disarmed, and the base is skipped. Example: after "FSimpleOrder", a
        /// SymbolID naming a future sets FSymbolID. Any other symbol type, or an unknown id, falls
        /// through to the base with the flag still armed.
        /// </summary>
        public override void OnTrigger(TriggerInfo source, string name, object value)
        {
            //快速下单传参数
            if (name == "SymbolID" && string.IsNullOrWhiteSpace(value as string))
            {
                return;
            }
            if (name == "SymbolID" && value != null && IsOrderSymbolID)
            {
                var symbol = BusinessCenter.QuotationCenter.GetSymbol(value.ToString());


                if (symbol != null)
                {
                    if (symbol.SymbolType == SymbolType.Stock)
                    {
                        SSymbolID = symbol.ServerCode;
                        // A stock that also appears among the credit symbols becomes the credit
                        // tab's selection too, so the credit area opens on the same stock.
                        if (BusinessCenter.AccountCenter.CreditSymbols.Any(x => x.Symbol == symbol))
                        {
                            //信用Tab中快速交易
                            CSymbolID = symbol.ServerCode;
                        }
                        IsOrderSymbolID = false;
                        return;
                    }
                    else if (symbol.SymbolType == SymbolType.Future)
                    {
                        FSymbolID = symbol.ServerCode;
                        IsOrderSymbolID = false;
                        return;
                    }
                    else if (symbol.SymbolType == SymbolType.Option)
                    {
                        OSymbolID = symbol.ServerCode;
                        IsOrderSymbolID = false;
                        return;
                    }
                }
            }


            base.OnTrigger(source, name, value);
        }


        /// <summary>
        /// Detaches the handlers attached in the constructor and OnFirstActived before base
        /// disposal.
        /// </summary>
        public override void OnDispose()
        {
            QuotationCenter.QuotCenter.MarketSymbolsChangedEvent -= QuotCenter_MarketSymbolsChangedEvent;
            BusinessCenter.AccountCenter.CreditStockChanged -= AccountCenter_CreditStockChanged;
            SFFlagChanged -= DefaultWindow_SFFlagChanged;
            TabSFFlagChanged -= DefaultWindow_TabSFFlagChanged;


            base.OnDispose();
        }


        #region ICommand


        /// <summary>
        /// Each read builds a new command. On invoke it looks up CSymbolID among the credit symbols
        /// that have a Symbol, and opens a credit order window in the buy area. The double argument
        /// is passed through to Show unchanged; when CSymbolID does not match any credit symbol,
        /// nothing opens.
        /// </summary>
        public ICommand BuyOrderCommand
        {
            get
            {
                return new DelegateCommand<object, MouseButtonEventArgs, double>((o, e, cc) =>
                {
                    var qstock = BusinessCenter.AccountCenter.CreditSymbols.Where(x => x.Symbol != null)
                                       .Select(x => x.Symbol).FirstOrDefault(x => x.ServerCode == CSymbolID);
                    if (qstock != null)
                    {
                        CreditOrderWindow.Show(qstock.ServerCode, cc, true, BSArea.BuyArea, this);
                    }
                });
            }
        }


        /// <summary>
        /// Same lookup as BuyOrderCommand, opening the credit order window in the sell area.
        /// </summary>
        public ICommand SellOrderCommand
        {
            get
            {
                return new DelegateCommand<object, MouseButtonEventArgs, double>((o, e, cc) =>
                {
                    var qstock = BusinessCenter.AccountCenter.CreditSymbols.Where(x => x.Symbol != null)
                                       .Select(x => x.Symbol).FirstOrDefault(x => x.ServerCode == CSymbolID);


                    if (qstock != null)
                    {
                        CreditOrderWindow.Show(qstock.ServerCode, cc, true, BSArea.SellArea, this);
                    }
                });
            }
        }


        /// <summary>
        /// Same lookup as BuyOrderCommand, opening the credit order window in the knock area.
        /// </summary>
        public ICommand KnockOrderCommand
        {
            get
            {
                return new DelegateCommand<object, MouseButtonEventArgs, double>((o, e, cc) =>
                {
                    var qstock = BusinessCenter.AccountCenter.CreditSymbols.Where(x => x.Symbol != null)
                                       .Select(x => x.Symbol).FirstOrDefault(x => x.ServerCode == CSymbolID);
                    if (qstock != null)
                    {
                        CreditOrderWindow.Show(qstock.ServerCode, cc, true, BSArea.KnockArea, this);
                    }
                });
            }
        }


        /// <summary>
        /// Opens a cash credit order for the double-clicked stock. Events already handled are
        /// ignored. The walk up from the original source requires the click to land inside a
        /// DataGridRow, so double-clicks on headers or empty grid space do nothing. The order uses
        /// the grid's SelectedItem, and it is skipped when that item is not a CreditStock or has no
        /// Symbol.
        /// </summary>
        public ICommand CashSymbolDoubleClickCommand
        {
            get
            {
                return new DelegateCommand<DataGrid, MouseButtonEventArgs>((s, e) =>
                {
                    if (e.Handled)
                    {
                        return;
                    }
                    DependencyObject input = (DependencyObject)e.OriginalSource;
                    while (input != null && (input as DataGridRow) == null)
                    {
                        input = ViewHelper.GetParentObject(input);
                    }


                    if (input == null)
                    {
                        return;
                    }


                    var item = s.SelectedItem as CreditStock;
                    if (item != null && item.Symbol != null)
                    {
                        CreditOrderWindow.Show(item.Symbol.ServerCode, CreditStockOrderType.Cash, true, this);
                    }
                });
            }
        }


        /// <summary>
        /// Same row check as CashSymbolDoubleClickCommand, opening the order window with
        /// CreditStockOrderType.Share.
        /// </summary>
        public ICommand ShareSymbolDoubleClickCommand
        {
            get
            {
                return new DelegateCommand<DataGrid, MouseButtonEventArgs>((s, e) =>
                {
                    if (e.Handled)
                    {
                        return;
                    }
                    DependencyObject input = (DependencyObject)e.OriginalSource;
                    while (input != null && (input as DataGridRow) == null)
                    {
                        input = ViewHelper.GetParentObject(input);
                    }


                    if (input == null)
                    {
                        return;
                    }


                    var item = s.SelectedItem as CreditStock;
                    if (item != null && item.Symbol != null)
                    {
                        CreditOrderWindow.Show(item.Symbol.ServerCode, CreditStockOrderType.Share, true, this);
                    }
                });
            }
        }


        /// <summary>
        /// Same row check as CashSymbolDoubleClickCommand, opening the order window with
        /// CreditStockOrderType.Assure.
        /// </summary>
        public ICommand AssureSymbolDoubleClickCommand
        {
            get
            {
                return new DelegateCommand<DataGrid, MouseButtonEventArgs>((s, e) =>
                {
                    if (e.Handled)
                    {
                        return;
                    }
                    DependencyObject input = (DependencyObject)e.OriginalSource;
                    while (input != null && (input as DataGridRow) == null)
                    {
                        input = ViewHelper.GetParentObject(input);
                    }


                    if (input == null)
                    {
                        return;
                    }


                    var item = s.SelectedItem as CreditStock;
                    if (item != null && item.Symbol != null)
                    {
                        CreditOrderWindow.Show(item.Symbol.ServerCode, CreditStockOrderType.Assure, true, this);
                    }
                });
            }
        }


        /// <summary>
        /// Manual refresh of the chosen account's credit stocks; without an account it does
        /// nothing.
        /// </summary>
        public ICommand RefreshCreditStockCommand
        {
            get
            {
                return new ControlCommand(cc =>
                {
                    if (CreditAcctID != null)
                    {
                        BusinessCenter.AccountCenter.RefreshCreditStockAsync(CreditAcctID.InternalAcctId);
                    }
                }, null, false, "");
            }
        }


        /// <summary>
        /// Creates the stock quotation window by its menu key and shows it maximized in the MDI
        /// client. When the creator returns null, nothing is shown; the next five commands follow
        /// the same pattern with their own keys.
        /// </summary>
        public ICommand OpenNormalQuotationCommand
        {
            get
            {
                return new DelegateCommand<EditorTextBlock, MouseButtonEventArgs>((o, e) =>
                {
                    WindowBase wd = null;
                    wd = WindowManager.WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.MKTStockQuotation, null, false);
                    if (wd != null)
                    {
                        wd.WindowStartState = WindowState.Maximized;
                        wd.ShowMDI(WindowManager.MDIClient, null);
                    }
                });
            }
        }


        /// <summary>
        /// Same as OpenNormalQuotationCommand, using the index quotation menu key.
        /// </summary>
        public ICommand OpenIndexQuotationCommand
        {
            get
            {
                return new DelegateCommand<EditorTextBlock, MouseButtonEventArgs>((o, e) =>
                {
                    WindowBase wd = null;
                    wd = WindowManager.WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.MKTIndexQuotation, null, false);
                    if (wd != null)
                    {
                        wd.WindowStartState = WindowState.Maximized;
                        wd.ShowMDI(WindowManager.MDIClient, null);
                    }
                });
            }
        }


        /// <summary>
        /// Same as OpenNormalQuotationCommand, using the futures quotation menu key.
        /// </summary>
        public ICommand OpenFutureQuotationCommand
        {
            get
            {
                return new DelegateCommand<EditorTextBlock, MouseButtonEventArgs>((o, e) =>
                {
                    WindowBase wd = null;
                    wd = WindowManager.WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.MKTFutureQuotation, null, false);
                    if (wd != null)
                    {
                        wd.WindowStartState = WindowState.Maximized;
                        wd.ShowMDI(WindowManager.MDIClient, null);
                    }
                });
            }
        }


        /// <summary>
        /// Same as OpenNormalQuotationCommand, using the option quotation menu key.
        /// </summary>
        public ICommand OpenOptionQuotationCommand
        {
            get
            {
                return new DelegateCommand<EditorTextBlock, MouseButtonEventArgs>((o, e) =>
                {
                    WindowBase wd = null;
                    wd = WindowManager.WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.MKTOptionQuotation, null, false);
                    if (wd != null)
                    {
                        wd.WindowStartState = WindowState.Maximized;
                        wd.ShowMDI(WindowManager.MDIClient, null);
                    }
                });
            }
        }


        /// <summary>
        /// Same as OpenNormalQuotationCommand, using the custom stock quotation menu key.
        /// </summary>
        public ICommand OpenCustomizeStockQuotationCommand
        {
            get
            {
                return new DelegateCommand<EditorTextBlock, MouseButtonEventArgs>((o, e) =>
                {
                    WindowBase wd = null;
                    wd = WindowManager.WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.MKTCustomizeStockQuotation, null, false);
                    if (wd != null)
                    {
                        wd.WindowStartState = WindowState.Maximized;
                        wd.ShowMDI(WindowManager.MDIClient, null);
                    }
                });
            }
        }


        /// <summary>
        /// Same as OpenNormalQuotationCommand, using the MKTLagerQuotation menu key.
        /// </summary>
        public ICommand OpenLargerQuotationCommand
        {
            get
            {
                return new DelegateCommand<EditorTextBlock, MouseButtonEventArgs>((o, e) =>
                {
                    WindowBase wd = null;
                    wd = WindowManager.WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.MKTLagerQuotation, null, false);
                    if (wd != null)
                    {
                        wd.WindowStartState = WindowState.Maximized;
                        wd.ShowMDI(WindowManager.MDIClient, null);
                    }
                });
            }
        }


        public ICommand MouseWheelPrice
        {
            get
            {
                return new DelegateCommand<object, MouseWheelEventArgs>((o, e) =>
                {
                    MessageBox.Show("123");
                });
            }
        }


        #endregion


        /// <summary>
        /// Set in the constructor from the SQ products before the XAML loads; it defaults to 0 when
        /// the user holds neither product.
        /// </summary>
        public int PermissionSelectedIndex
        {
            get { return (int)GetValue(PermissionSelectedIndexProperty); }
            set { SetValue(PermissionSelectedIndexProperty, value); }
        }
        public static readonly DependencyProperty PermissionSelectedIndexProperty
            = DependencyProperty.Register("PermissionSelectedIndex", typeof(int), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
    }
}
