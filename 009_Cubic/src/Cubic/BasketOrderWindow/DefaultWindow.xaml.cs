/*
 * Code-behind for a WPF window that builds baskets of orders from ETF or combo symbols and drives
 * the tabs that BasketManager.BasketGroup keeps, covering adding a basket, sending, filling,
 * withdrawing, automatic fill and price strategy edits. Dependency properties hold the form
 * inputs. The constructor wires their change events to handlers that keep the symbol source,
 * quantity choice and strategy parameter consistent. The tab list is the group's own collection,
 * and a one-object placeholder replaces it whenever it is empty, with HasItem recording which one
 * is shown. Parameters strings are handled only after first activation, and OnDispose stops auto
 * fill, detaches shared events and saves the user config.
 */
namespace Cubic.BasketOrderWindow
{
    using Business;
    using BusinessDialog;
    using Config;
    using GlobalInfo;
    using Quotation;
    using Trade;
    using Trade.BaseBusiness.Basket;
    using Trade.ViewInterface;
    using Wizard;
    using Account.Position;
    using QuadeRia.Common;
    using QuadeRia.Common.Commands;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// 默认界面的实现
    /// </summary>
    public partial class DefaultWindow : WindowBase
    {
        /// <summary>
        /// Defaults to 'B'. QtyStrategy treats 'B' as one side and every other value as the other
        /// side, and the Parameters path only ever assigns 'B' or 'S'. Like every value property in
        /// this class, it binds two-way by default, is journaled, and reports changes through
        /// DefaultPropertyChangedCallback.
        /// </summary>
        public char BSFlag
        {
            get { return (char)this.GetValue(BSFlagProperty); }
            set { this.SetValue(BSFlagProperty, value); }
        }
        public event Wizard.PropertyChangedHandler BSFlagChanged;
        public static readonly DependencyProperty BSFlagProperty =
        DependencyProperty.Register("BSFlag", typeof(char), typeof(DefaultWindow),
            new FrameworkPropertyMetadata('B',
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                    | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// 'E' makes BasketETFSymbol the SourceSymbols, and any other value makes it
        /// BasketComboSymbol. AddBasket acts only on 'E' or 'C'. The default 'E' is applied once by
        /// the constructor, which calls DefaultWindow_ECFlagChanged directly.
        /// </summary>
        public char ECFlag
        {
            get { return (char)this.GetValue(ECFlagProperty); }
            set { this.SetValue(ECFlagProperty, value); }
        }
        public event Wizard.PropertyChangedHandler ECFlagChanged;
        public static readonly DependencyProperty ECFlagProperty =
        DependencyProperty.Register("ECFlag", typeof(char), typeof(DefaultWindow),
            new FrameworkPropertyMetadata('E',
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                    | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// The account used for new baskets. AddBasket refuses to run while it is null, passes its
        /// InternalAcctId, and for ETF baskets checks that it has a main registration on the
        /// symbol's exchange. SetUseableQty reads its UsableAmt.
        /// </summary>
        public Cubic.Account.AccountInfo AcctID
        {
            get { return (Cubic.Account.AccountInfo)this.GetValue(AcctIDProperty); }
            set { this.SetValue(AcctIDProperty, value); }
        }
        public event Wizard.PropertyChangedHandler AcctIDChanged;
        public static readonly DependencyProperty AcctIDProperty =
        DependencyProperty.Register("AcctID", typeof(Cubic.Account.AccountInfo), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                    | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// The strategy parameter when BasketStrategy is '0'. It starts from the user's
        /// BasketAmountSetting.DefaultAmount and returns to that value on every strategy change.
        /// AddBasket rejects zero or negative values whatever strategy is in use.
        /// </summary>
        public long Amount
        {
            get { return (long)this.GetValue(AmountProperty); }
            set { this.SetValue(AmountProperty, value); }
        }
        public event Wizard.PropertyChangedHandler AmountChanged;
        public static readonly DependencyProperty AmountProperty =
        DependencyProperty.Register("Amount", typeof(long), typeof(DefaultWindow),
            new FrameworkPropertyMetadata((long)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                    | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// The strategy parameter when BasketStrategy is '1'. Its default of 2 is also the first
        /// entry of AllScaleValue and the value that DefaultWindow_BasketStrategyChanged restores.
        /// </summary>
        public int ScaleValue
        {
            get { return (int)this.GetValue(ScaleValueProperty); }
            set { this.SetValue(ScaleValueProperty, value); }
        }
        public event Wizard.PropertyChangedHandler ScaleValueChanged;
        public static readonly DependencyProperty ScaleValueProperty =
        DependencyProperty.Register("ScaleValue", typeof(int), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(2,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                    | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// The strategy parameter for any BasketStrategy other than '0' and '1'. It is reset to 0
        /// on a strategy change and can be filled from the account's usable amount by
        /// SetUseableQty.
        /// </summary>
        public long TotalAmount
        {
            get { return (long)this.GetValue(TotalAmountProperty); }
            set { this.SetValue(TotalAmountProperty, value); }
        }
        public event Wizard.PropertyChangedHandler TotalAmountChanged;
        public static readonly DependencyProperty TotalAmountProperty =
        DependencyProperty.Register("TotalAmount", typeof(long), typeof(DefaultWindow),
            new FrameworkPropertyMetadata((long)0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                    | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// IsBasket, IsComplement, IsPosition and IsOdd together select the quantity strategy that
        /// QtyStrategy reports. IsBasket takes precedence whenever it is true, on either side. It
        /// starts true and is set true again whenever BSFlag changes.
        /// </summary>
        public bool? IsBasket
        {
            get { return (bool?)this.GetValue(IsBasketProperty); }
            set { this.SetValue(IsBasketProperty, value); }
        }
        public event Wizard.PropertyChangedHandler IsBasketChanged;
        public static readonly DependencyProperty IsBasketProperty =
        DependencyProperty.Register("IsBasket", typeof(bool?), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(true,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                    | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// The QtyStrategy getter does not read this flag: on the 'B' side, any state where
        /// IsBasket is not true yields '1'.
        /// </summary>
        public bool? IsComplement
        {
            get { return (bool?)this.GetValue(IsComplementProperty); }
            set { this.SetValue(IsComplementProperty, value); }
        }
        public event Wizard.PropertyChangedHandler IsComplementChanged;
        public static readonly DependencyProperty IsComplementProperty =
        DependencyProperty.Register("IsComplement", typeof(bool?), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(false,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                    | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// Checked only on the non-'B' side, and only after IsBasket. When true there, it gives
        /// quantity strategy '2'.
        /// </summary>
        public bool? IsPosition
        {
            get { return (bool?)this.GetValue(IsPositionProperty); }
            set { this.SetValue(IsPositionProperty, value); }
        }
        public event Wizard.PropertyChangedHandler IsPositionChanged;
        public static readonly DependencyProperty IsPositionProperty =
        DependencyProperty.Register("IsPosition", typeof(bool?), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(false,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                    | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// The QtyStrategy getter does not read this flag: on the non-'B' side, '3' results
        /// whenever IsBasket and IsPosition are both not true, whatever this flag holds.
        /// </summary>
        public bool? IsOdd
        {
            get { return (bool?)this.GetValue(IsOddProperty); }
            set { this.SetValue(IsOddProperty, value); }
        }
        public event Wizard.PropertyChangedHandler IsOddChanged;
        public static readonly DependencyProperty IsOddProperty =
        DependencyProperty.Register("IsOdd", typeof(bool?), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(false,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                    | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// AddBasket passes this to BasketGroup.Add, substituting "AT" when it is null.
        /// </summary>
        public string PriceStrategyCode
        {
            get { return (string)this.GetValue(PriceStrategyCodeProperty); }
            set { this.SetValue(PriceStrategyCodeProperty, value); }
        }
        public event Wizard.PropertyChangedHandler PriceStrategyCodeChanged;
        public static readonly DependencyProperty PriceStrategyCodeProperty =
        DependencyProperty.Register("PriceStrategyCode", typeof(string), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                    | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// AddBasket matches this against ServerCode in the list chosen by ECFlag. It is cleared
        /// when ECFlag changes and when the selected combo symbol is deleted, so a code from
        /// another list is not carried over into the lookup.
        /// </summary>
        public string SelectedSymbolID
        {
            get { return (string)this.GetValue(SelectedSymbolIDProperty); }
            set { this.SetValue(SelectedSymbolIDProperty, value); }
        }
        public event Wizard.PropertyChangedHandler SelectedSymbolIDChanged;
        public static readonly DependencyProperty SelectedSymbolIDProperty =
        DependencyProperty.Register("SelectedSymbolID", typeof(string), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                    | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// Holds the same collection instance as BasketETFSymbol or BasketComboSymbol, whichever
        /// ECFlag chooses. Adds and removes made on that combo collection therefore appear here
        /// without reassigning this property.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Cubic.Quotation.SymbolBase> SourceSymbols
        {
            get { return (System.Collections.ObjectModel.ObservableCollection<Cubic.Quotation.SymbolBase>)this.GetValue(SourceSymbolsProperty); }
            set { this.SetValue(SourceSymbolsProperty, value); }
        }
        public event Wizard.PropertyChangedHandler SourceSymbolsChanged;
        public static readonly DependencyProperty SourceSymbolsProperty =
        DependencyProperty.Register("SourceSymbols", typeof(System.Collections.ObjectModel.ObservableCollection<Cubic.Quotation.SymbolBase>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                    | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// Filled from QuotCenter.ComboSymbols in source order. After that,
        /// CustomComboSymbol_ComboSymbolsChangedEvent edits it in place instead of rebuilding it.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Cubic.Quotation.SymbolBase> BasketComboSymbol
        {
            get { return (System.Collections.ObjectModel.ObservableCollection<Cubic.Quotation.SymbolBase>)this.GetValue(BasketComboSymbolProperty); }
            set { this.SetValue(BasketComboSymbolProperty, value); }
        }
        public event Wizard.PropertyChangedHandler BasketComboSymbolChanged;
        public static readonly DependencyProperty BasketComboSymbolProperty =
        DependencyProperty.Register("BasketComboSymbol", typeof(System.Collections.ObjectModel.ObservableCollection<Cubic.Quotation.SymbolBase>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                    | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// Built in the constructor from QuotCenter.ETFSymbols sorted by ServerCode. Each ETF
        /// reload event replaces it with a new collection.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Cubic.Quotation.SymbolBase> BasketETFSymbol
        {
            get { return (System.Collections.ObjectModel.ObservableCollection<Cubic.Quotation.SymbolBase>)this.GetValue(BasketETFSymbolProperty); }
            set { this.SetValue(BasketETFSymbolProperty, value); }
        }
        public event Wizard.PropertyChangedHandler BasketETFSymbolChanged;
        public static readonly DependencyProperty BasketETFSymbolProperty =
        DependencyProperty.Register("BasketETFSymbol", typeof(System.Collections.ObjectModel.ObservableCollection<Cubic.Quotation.SymbolBase>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                    | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// Holds either BasketTabList itself or a one-element list containing a plain object
        /// placeholder. BasketTabList_CollectionChanged switches between the two and keeps HasItem
        /// in step.
        /// </summary>
        public System.Collections.IEnumerable TabItems
        {
            get { return (System.Collections.IEnumerable)this.GetValue(TabItemsProperty); }
            set { this.SetValue(TabItemsProperty, value); }
        }
        public event Wizard.PropertyChangedHandler TabItemsChanged;
        public static readonly DependencyProperty TabItemsProperty =
        DependencyProperty.Register("TabItems", typeof(System.Collections.IEnumerable), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                    | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// Holds a BasketTab, or the placeholder object while no basket exists. Code that needs a
        /// real tab reads it through SelectedTab or an as-cast.
        /// </summary>
        public object TabSelectedItem
        {
            get { return this.GetValue(TabSelectedItemProperty); }
            set { this.SetValue(TabSelectedItemProperty, value); }
        }
        public event Wizard.PropertyChangedHandler TabSelectedItemChanged;
        public static readonly DependencyProperty TabSelectedItemProperty =
        DependencyProperty.Register("TabSelectedItem", typeof(object), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                    | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// Returns null while the placeholder is shown, and also when the selected item is not a
        /// BasketTab. Every command that reads it does nothing when there is no real tab.
        /// </summary>
        private BasketTab SelectedTab
        {
            get
            {
                if (HasItem)
                {
                    return TabSelectedItem as BasketTab;
                }
                return null;
            }
        }

        /// <summary>
        /// Mirrors the user config flag IsUnCompleted: it is loaded in OnFirstActived and saved in
        /// OnDispose. It is copied into the selected tab's IsOnlyShowRunning on a tab change, after
        /// sending, and by CompleteSetting. It has no ...Changed event, so changing it alone does
        /// not update the current tab.
        /// </summary>
        public bool IsChecked
        {
            get { return (bool)this.GetValue(IsCheckedProperty); }
            set { this.SetValue(IsCheckedProperty, value); }
        }
        public static readonly DependencyProperty IsCheckedProperty =
        DependencyProperty.Register("IsChecked", typeof(bool), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(true,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                    | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// Read from the global WithdrawSetting on first activation and passed to
        /// BasketTab.AutoFill. It stays 0 until then.
        /// </summary>
        public int WithdrawTimeout
        {
            get { return (int)this.GetValue(WithdrawTimeoutProperty); }
            set { this.SetValue(WithdrawTimeoutProperty, value); }
        }
        public static readonly DependencyProperty WithdrawTimeoutProperty =
        DependencyProperty.Register("WithdrawTimeout", typeof(int), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(0,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                    | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// Chooses which input StrategyPara returns, and AllBasketStrategy lists the values '0' to
        /// '4' that are offered. A change resets all three parameter inputs through
        /// DefaultWindow_BasketStrategyChanged.
        /// </summary>
        public char BasketStrategy
        {
            get { return (char)this.GetValue(BasketStrategyProperty); }
            set { this.SetValue(BasketStrategyProperty, value); }
        }
        public event Wizard.PropertyChangedHandler BasketStrategyChanged;
        public static readonly DependencyProperty BasketStrategyProperty =
        DependencyProperty.Register("BasketStrategy", typeof(char), typeof(DefaultWindow),
            new FrameworkPropertyMetadata('0',
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                    | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// The constructor sets this to the values 2 to 5.
        /// </summary>
        public List<int> AllScaleValue
        {
            get { return (List<int>)this.GetValue(AllScaleValueProperty); }
            set { this.SetValue(AllScaleValueProperty, value); }
        }
        public event Wizard.PropertyChangedHandler AllScaleValueChanged;
        public static readonly DependencyProperty AllScaleValueProperty =
        DependencyProperty.Register("AllScaleValue", typeof(List<int>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                    | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        public List<char> AllBasketStrategy
        {
            get { return (List<char>)this.GetValue(AllBasketStrategyProperty); }
            set { this.SetValue(AllBasketStrategyProperty, value); }
        }
        public event Wizard.PropertyChangedHandler AllBasketStrategyChanged;
        public static readonly DependencyProperty AllBasketStrategyProperty =
        DependencyProperty.Register("AllBasketStrategy", typeof(List<char>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                    | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// Derived from BSFlag and the four flags, and passed to BasketGroup.Add as the quantity
        /// strategy. For example, BSFlag 'S' with IsBasket false and IsPosition true gives '2',
        /// while BSFlag 'B' with IsBasket false gives '1' whatever the other flags hold. The setter
        /// maps a code back by setting one flag to true and leaves the other flags as they are.
        /// </summary>
        private char QtyStrategy
        {
            get
            {
                if (BSFlag == 'B')
                {
                    if (IsBasket == true)
                    {
                        return '0';
                    }
                    else
                    {
                        return '1';
                    }
                }
                else
                {
                    if (IsBasket == true)
                    {
                        return '0';
                    }
                    else if (IsPosition == true)
                    {
                        return '2';
                    }
                    else
                    {
                        return '3';
                    }
                }
            }
            set
            {
                if (BSFlag == 'B')
                {
                    if (value == '0')
                    {
                        IsBasket = true;
                    }
                    else
                    {
                        IsComplement = true;
                    }
                }
                else
                {
                    if (value == '0')
                    {
                        IsBasket = true;
                    }
                    else if (value == '2')
                    {
                        IsPosition = true;
                    }
                    else
                    {
                        IsOdd = true;
                    }
                }
            }
        }

        /// <summary>
        /// A fixed value passed unchanged as the order mode argument of every BasketGroup.Add call
        /// in this window.
        /// </summary>
        private static readonly int OrderMode = 8;

        /// <summary>
        /// Picks the input that matches BasketStrategy. For example, '1' with ScaleValue 3 yields
        /// 3, and '2', '3' and '4' all fall through to TotalAmount.
        /// </summary>
        private long StrategyPara
        {
            get
            {
                if (BasketStrategy == '0')
                {
                    return Amount;
                }
                else if (BasketStrategy == '1')
                {
                    return ScaleValue;
                }
                else
                {
                    return TotalAmount;
                }
            }
        }

        /// <summary>
        /// The same collection object that BasketManager.BasketGroup exposes, so tabs the group
        /// adds or deletes appear here. The field is readonly and is assigned once in the
        /// constructor.
        /// </summary>
        private readonly ObservableCollection<BasketTab> BasketTabList;
        /// <summary>
        /// True when TabItems is BasketTabList and false when it is the placeholder list. It starts
        /// true so that the first BasketTabList_CollectionChanged call can switch to the
        /// placeholder if no tab exists yet.
        /// </summary>
        private bool HasItem = true;

        /// <summary>
        /// 初始化DefaultWindow的新实例
        /// </summary>
        public DefaultWindow()
        {
            // Loads the XAML by relative URI before any of the properties below are assigned.
            Application.LoadComponent(this, QuadeRia.Common.Helpers.XamlHelper.GetRelativeUri("DefaultWindow.xaml", UriKind.Relative));

            AllScaleValue = new List<int>() { 2, 3, 4, 5 };
            AllBasketStrategy = new List<char>() { '0', '1', '2', '3', '4' };
            // The initial Amount comes from the same user default that a strategy change restores.
            Amount = GlobalContext.UserContext.CommonAmountSetting.BasketAmountSetting.DefaultAmount;

            #region 设置命令对象

            // Each Default...Command getter builds a new command object on every read. They are
            // therefore read once here and stored in the command properties.
            this.AddBasket = DefaultAddBasketCommand;
            this.SentOrder = DefaultSentOrderCommand;
            this.DeleteTab = DefaultDeleteTabCommand;
            this.FillOrder = DefaultFillOrderCommand;
            this.WithdrawOrder = DefaultWithdrawOrderCommand;
            this.AutoFill = DefaultAutoFillCommand;
            this.StopAutoFill = DefaultStopAutoFillCommand;
            this.AutoFillSetting = DefaultAutoFillSettingCommand;
            this.BatchQueryCommand = DefaultBatchQueryCommand;

            #endregion

            // Both symbol lists must be filled before DefaultWindow_ECFlagChanged runs below,
            // because it copies one of them into SourceSymbols.
            BasketETFSymbol = new ObservableCollection<SymbolBase>(QuotationCenter.QuotCenter.ETFSymbols.OrderBy(x => x.ServerCode).Cast<SymbolBase>());
            BasketComboSymbol = new ObservableCollection<SymbolBase>(QuotationCenter.QuotCenter.ComboSymbols.Cast<SymbolBase>());
            BasketTabList = Business.BasketManager.BasketGroup.BasketTabList;
            TabItems = BasketTabList;
            Business.BasketManager.BasketGroup.BasketRemoveEvent += BasketGroup_BasketRemoveEvent;
            // Runs once here so that an empty group shows the placeholder from the start. Removals
            // made by the group arrive later through BasketRemoveEvent, while adds and deletes
            // made in this window call the method directly.
            BasketTabList_CollectionChanged();

            // Subscribed after the lists are filled, and the handler is also invoked directly once
            // so that SourceSymbols matches the initial ECFlag.
            ECFlagChanged += DefaultWindow_ECFlagChanged;
            DefaultWindow_ECFlagChanged();
            TabSelectedItemChanged += DefaultWindow_TabSelectedItemChanged;
            BSFlagChanged += DefaultWindow_BSFlagChanged;
            BasketStrategyChanged += DefaultWindow_BasketStrategyChanged;

            SelectedSymbolIDChanged += DefaultWindow_SelectedSymbolIDChanged;

            // Both events belong to the shared quotation center. OnDispose detaches them, together
            // with BasketRemoveEvent, so these handlers stop running for a disposed window.
            QuotationCenter.QuotCenter.ComboSymbolsChangedEvent += CustomComboSymbol_ComboSymbolsChangedEvent;
            QuotationCenter.QuotCenter.ETFSymbolReloadEvent += QuotCenter_ETFSymbolReloadEvent;
        }
        void DefaultWindow_SelectedSymbolIDChanged()
        {
        }
        /// <summary>
        /// Clears the parameters of the previous strategy so that an old value is not handed to
        /// BasketGroup.Add: Amount returns to the user default, ScaleValue to 2 and TotalAmount to
        /// 0.
        /// </summary>
        void DefaultWindow_BasketStrategyChanged()
        {
            Amount = GlobalContext.UserContext.CommonAmountSetting.BasketAmountSetting.DefaultAmount;
            ScaleValue = 2;
            TotalAmount = 0;
        }
        /// <summary>
        /// The rebuild is posted to CommonDispatcher with BeginInvoke, so the dependency property
        /// is set on that dispatcher's thread and the event source does not wait for it.
        /// </summary>
        void QuotCenter_ETFSymbolReloadEvent(object sender, EventArgs e)
        {
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                BasketETFSymbol = new ObservableCollection<SymbolBase>(QuotationCenter.QuotCenter.ETFSymbols.Cast<SymbolBase>());
            }));
        }
        /// <summary>
        /// 'A' appends the changed symbol. 'D' removes it, first clearing SelectedSymbolID if it
        /// equals that symbol's ServerCode. Any other change type is ignored.
        /// </summary>
        void CustomComboSymbol_ComboSymbolsChangedEvent(object sender, ComboSymbolsChangedArgs e)
        {
            if (e.ChangedType == 'A')
            {
                BasketComboSymbol.Add(e.ChangedItem.Symbol);
            }
            else if (e.ChangedType == 'D')
            {
                if (SelectedSymbolID == e.ChangedItem.Symbol.ServerCode)
                {
                    SelectedSymbolID = null;
                }
                BasketComboSymbol.Remove(e.ChangedItem.Symbol);
            }

        }
        /// <summary>
        /// A removal can leave the group empty, so the placeholder check runs again.
        /// </summary>
        void BasketGroup_BasketRemoveEvent(object o, BasketEventArgs tab)
        {
            BasketTabList_CollectionChanged();
        }
        /// <summary>
        /// Runs synchronously on CommonDispatcher, so callers that set TabSelectedItem right
        /// afterwards see TabItems already switched back to BasketTabList. Only the transitions
        /// act. An empty list while real tabs are shown swaps in the placeholder and selects it.
        /// Tabs present while the placeholder is shown restore the real list. Every other state
        /// leaves TabItems as it is.
        /// </summary>
        void BasketTabList_CollectionChanged()
        {
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                if (HasItem == true && BasketTabList.Count == 0)
                {
                    // A new object is created each time and selected at once, so TabSelectedItem
                    // no longer refers to a tab that has been removed.
                    object nullItem = new object();
                    TabItems = new List<object>() { nullItem };
                    HasItem = false;
                    TabSelectedItem = nullItem;//设置为“现货买卖”
                }
                else if (HasItem == false && BasketTabList.Count > 0)
                {
                    TabItems = BasketTabList;
                    HasItem = true;
                }
            }));
        }
        /// <summary>
        /// Clearing SelectedSymbolID keeps a code from the previous list from being looked up in
        /// the new one.
        /// </summary>
        void DefaultWindow_ECFlagChanged()
        {
            if (ECFlag == 'E')
            {
                SourceSymbols = BasketETFSymbol;
            }
            else
            {
                SourceSymbols = BasketComboSymbol;
            }
            SelectedSymbolID = null;
        }

        /// <summary>
        /// Applies the view state to the newly selected tab. The placeholder gives null through
        /// SelectedTab and is skipped.
        /// </summary>
        private void DefaultWindow_TabSelectedItemChanged()
        {
            BasketTab basketTab = SelectedTab;
            if (basketTab != null)
            {
                ColumnVisibilityChange(basketTab.IsOrder);//改变“委托确认”视图的显示
                basketTab.IsOnlyShowRunning = IsChecked;
            }
        }

        /// <summary>
        /// On the 'B' side QtyStrategy yields '0' or '1', and on the other side '0', '2' or '3'.
        /// Switching sides therefore falls back to '0' through IsBasket, which is valid on both.
        /// </summary>
        private void DefaultWindow_BSFlagChanged()
        {
            IsBasket = true;
        }

        /// <summary>
        /// Parameters comes in two forms, split on '|'. "CODE|B" or "CODE|S" adds a basket for the
        /// symbol whose ServerCode is CODE, searching the ETF list first and then the combo list. A
        /// single segment such as "NAME" selects the existing tab whose BasketName matches. Any
        /// other segment count does nothing.
        /// </summary>
        private void DefaultWindow_ParametersChanged()
        {
            if (!string.IsNullOrWhiteSpace(Parameters))
            {
                string[] temp = Parameters.Split(new char[] { '|' });
                if (temp != null)
                {
                    if (temp.Length == 2)//添加篮子
                    {
                        SymbolBase basket = BasketETFSymbol.FirstOrDefault(x => x.ServerCode == temp[0]);
                        if (basket == null)
                        {
                            basket = BasketComboSymbol.FirstOrDefault(x => x.ServerCode == temp[0]);
                        }
                        if (basket != null)
                        {
                            // Any second segment other than "S", whether "B" or an unknown letter,
                            // leaves the side at 'B'.
                            char bs = 'B';
                            if ("B".Equals(temp[1]))
                            {
                                bs = 'B';
                            }
                            else if ("S".Equals(temp[1]))
                            {
                                bs = 'S';
                            }
                            // Uses the first account of market 'S' whose RegList has entries with
                            // both ExchID '0' and ExchID '1'. The result is cast with as, so a
                            // match that is not a CNAcctID also counts as no account.
                            var account=BusinessCenter.TradeCenter.GetAcctIDBaseByMarket('S').FirstOrDefault(x=>x.Account.RegList.Any(y=>y.ExchID=='0')&&x.Account.RegList.Any(y=>y.ExchID=='1')) as CNAcctID;
                            // With no such account the request is dropped and Parameters cleared,
                            // so the request is not kept for later.
                            if (account ==null ) {
                                Parameters=null;return;
                            }
                            // The quantity rounding type comes from user settings through
                            // UserHelper.GetQtyType, as in AddBasket.
                            QtyType queryOrderType = UserHelper.GetQtyType();
                            if (basket is ETFSymbol)
                            {
                                // ECFlag is assigned before SelectedSymbolID because
                                // DefaultWindow_ECFlagChanged clears SelectedSymbolID. If that
                                // handler runs on this assignment, the opposite order would lose
                                // the selection.
                                ECFlag = 'E';
                                SelectedSymbolID = basket.Code;
                                // Uses fixed arguments: BasketStrategy '0' with parameter 1, which
                                // is what StrategyPara would give for an Amount of 1; quantity
                                // strategy '0', as with IsBasket true; and price strategy "AT".
                                BasketTab tab = Business.BasketManager.BasketGroup.Add(account.Account.InternalAcctId, '0', 1, basket, '0', "AT", bs, OrderMode, queryOrderType, new ErrorInfoWindow());
                                if (tab != null)
                                {
                                    // Restores the real tab list if the placeholder was showing,
                                    // before the new tab is selected.
                                    BasketTabList_CollectionChanged();
                                    TabSelectedItem = tab;
                                }
                            }
                            else if (basket is ComboSymbol)
                            {
                                ECFlag = 'C';
                                SelectedSymbolID = basket.Code;
                                BasketTab tab = Business.BasketManager.BasketGroup.Add(account.Account.InternalAcctId, '0', 1, basket, '0', "AT", bs, OrderMode, queryOrderType, new ErrorInfoWindow());
                                if (tab != null)
                                {
                                    BasketTabList_CollectionChanged();
                                    TabSelectedItem = tab;
                                }
                            }
                        }
                    }
                    else if (temp.Length == 1)//直接跳转到指定的篮子
                    {
                        // Matches on BasketName. When nothing matches, the current selection is
                        // kept.
                        BasketTab tab = BasketTabList.FirstOrDefault(x => x.BasketName == temp[0]);
                        if (tab != null)
                        {
                            TabSelectedItem = tab;
                        }
                    }
                }
            }

            // Cleared even when nothing matched, so a request is handled once and not replayed.
            Parameters = null;
        }

        /// <summary>
        /// Toggles two groups of columns in the grid named datagrid1 by header text. When isorder
        /// is true, 委托盘口 and 盘口价格 are collapsed and 成交量, 差额, 挂单量, 执行状态 and 委托价 are shown; when
        /// false, the reverse. Columns with other headers, and a grid that is not found, are left
        /// alone. Headers are compared as text, so renaming one stops it from matching.
        /// </summary>
        private void ColumnVisibilityChange(bool isorder)
        {
            if (isorder)
            {
                DataGrid datagrid = this.GetElementByName<DataGrid>("datagrid1");
                if (datagrid != null)
                {
                    foreach (var item in datagrid.Columns)
                    {
                        if (item != null && item.Header != null)
                        {
                            if (item.Header.ToString() == "委托盘口" || item.Header.ToString() == "盘口价格")
                            {
                                item.Visibility = System.Windows.Visibility.Collapsed;
                            }
                            else if (item.Header.ToString() == "成交量" || item.Header.ToString() == "差额" || item.Header.ToString() == "挂单量" || item.Header.ToString() == "执行状态" || item.Header.ToString() == "委托价")
                            {
                                item.Visibility = System.Windows.Visibility.Visible;
                            }
                        }
                    }
                }
            }
            else
            {
                DataGrid datagrid = this.GetElementByName<DataGrid>("datagrid1");
                if (datagrid != null)
                {
                    foreach (var item in datagrid.Columns)
                    {
                        if (item != null && item.Header != null)
                        {
                            if (item.Header.ToString() == "委托盘口" || item.Header.ToString() == "盘口价格")
                            {
                                item.Visibility = System.Windows.Visibility.Visible;
                            }
                            else if (item.Header.ToString() == "成交量" || item.Header.ToString() == "差额" || item.Header.ToString() == "挂单量" || item.Header.ToString() == "执行状态" || item.Header.ToString() == "委托价")
                            {
                                item.Visibility = System.Windows.Visibility.Collapsed;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 当第一次激活ModelWindow派生类时
        /// </summary>
        protected override void OnFirstActived()
        {
            // Loads what the constructor does not: MyConfig, which OnDispose later saves, and
            // WithdrawTimeout. Parameters handling is subscribed only now. The pending work is
            // queued at Input priority, which WPF runs after queued Loaded, Render and DataBind
            // work, so a Parameters value set before activation is processed once here together
            // with the first tab's view state.
            base.OnFirstActived();
            ConfigTool.GetNodeInUserConfig(out MyConfig);
            IsChecked = MyConfig.IsUnCompleted;

            Config.Parameter.WithdrawSetting config;
            ConfigTool.GetNodeInGloabalParaConfig(out config);
            WithdrawTimeout = config.WithdrawTimeout;

            ParametersChanged += DefaultWindow_ParametersChanged;
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                {
                    DefaultWindow_ParametersChanged();
                    DefaultWindow_TabSelectedItemChanged();
                }), System.Windows.Threading.DispatcherPriority.Input);
        }

        /// <summary>
        /// 释放窗体内正在使用的资源
        /// </summary>
        public override void OnDispose()
        {
            // Auto fill runs per tab, so every tab is stopped before the window goes away. Only
            // the event subscriptions are removed; the tabs themselves stay in BasketGroup.
            base.OnDispose();
            if (BasketTabList != null && BasketTabList.Count > 0)
            {
                foreach (BasketTab tab in BasketTabList)
                {
                    tab.StopAutoFill();
                }
            }
            Business.BasketManager.BasketGroup.BasketRemoveEvent -= BasketGroup_BasketRemoveEvent;
            QuotationCenter.QuotCenter.ComboSymbolsChangedEvent -= CustomComboSymbol_ComboSymbolsChangedEvent;
            QuotationCenter.QuotCenter.ETFSymbolReloadEvent -= QuotCenter_ETFSymbolReloadEvent;
            // Saves the current IsChecked so the next window starts with the same filter.
            MyConfig.IsUnCompleted = IsChecked;
            ConfigTool.SaveUserConfig(MyConfig);
        }

        #region 命令

        /// <summary>
        /// Read in OnFirstActived and written back in OnDispose.
        /// </summary>
        private BasketOrderConfig MyConfig;

        public Wizard.IControlCommand AddBasket
        {
            get { return (Wizard.IControlCommand)this.GetValue(AddBasketProperty); }
            set { this.SetValue(AddBasketProperty, value); }
        }

        /// <summary>
        /// Checks in order that an account is chosen, that Amount is positive and that a symbol is
        /// selected; each failure shows a prompt and stops. The symbol is then looked up by
        /// ServerCode in the list matching ECFlag, and the basket is created with the current
        /// strategy, StrategyPara, QtyStrategy, price code, side and OrderMode. A null tab from
        /// BasketGroup.Add ends quietly. On success the placeholder is cleared and the new tab
        /// selected. Any exception is shown in an error box.
        /// </summary>
        public Wizard.IControlCommand DefaultAddBasketCommand
        {
            get
            {
                const string commandName = "DefaultAddBasketCommand";
                return new ControlCommand(cc =>
                {
                    long acctId = long.MinValue;
                    if (AcctID != null)
                    {
                        acctId = AcctID.InternalAcctId;
                    }
                    else
                    {
                        MessageBox.Show("请选择资金帐号", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }
                    // Amount is checked even when BasketStrategy selects ScaleValue or TotalAmount
                    // as the parameter.
                    if (Amount <= 0)
                    {
                        MessageBox.Show("请选择份数", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }
                    if (string.IsNullOrWhiteSpace(SelectedSymbolID))
                    {
                        MessageBox.Show("请选择一个篮子", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }
                    try
                    {
                        QtyType queryOrderType = UserHelper.GetQtyType();


                        if (ECFlag == 'E')
                        {
                            ETFSymbol basketCustomSymbol = BasketETFSymbol.FirstOrDefault(x => x.ServerCode == SelectedSymbolID) as ETFSymbol;
                            if (basketCustomSymbol == null)
                            {
                                MessageBox.Show("请选择一个篮子", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                return;
                            }
                            // Only the ETF branch requires a main registration on the symbol's
                            // exchange. The combo branch goes straight to BasketGroup.Add.
                            if (string.IsNullOrWhiteSpace(AcctID.GetMainRegIDByExchID(basketCustomSymbol.ExchID)))
                            {
                                MessageBox.Show(string.Format("资金帐号{0}在市场{1}下面没有对应的股东账号，不能进行委托。", AcctID.AcctID, basketCustomSymbol.ExchID));
                                return;
                            }
                            BasketTab tab = Business.BasketManager.BasketGroup.Add(acctId,
                                BasketStrategy, StrategyPara, basketCustomSymbol, QtyStrategy, PriceStrategyCode ?? "AT", BSFlag,
                                OrderMode, queryOrderType, new ErrorInfoWindow());
                            if (tab == null)
                            {
                                return;
                            }
                            BasketTabList_CollectionChanged();
                            TabSelectedItem = tab;
                        }
                        else if (ECFlag == 'C')
                        {
                            ComboSymbol basketCustomSymbol = BasketComboSymbol.FirstOrDefault(x => x.ServerCode == SelectedSymbolID) as ComboSymbol;
                            if (basketCustomSymbol == null)
                            {
                                MessageBox.Show("请选择一个组合", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                return;
                            }
                            BasketTab tab = Business.BasketManager.BasketGroup.Add(acctId,
                                BasketStrategy, StrategyPara, basketCustomSymbol, QtyStrategy, PriceStrategyCode ?? "AT", BSFlag,
                                OrderMode, queryOrderType, new ErrorInfoWindow());
                            if (tab == null)
                            {
                                return;
                            }
                            BasketTabList_CollectionChanged();
                            TabSelectedItem = tab;
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                }, null, false, commandName);
            }
        }
        /// <summary>
        /// Command properties are registered with DefaultControlCommandChangedCallback and, unlike
        /// the value properties, without the two-way or journal options.
        /// </summary>
        public static readonly DependencyProperty AddBasketProperty =
            DependencyProperty.Register("AddBasket", typeof(Wizard.IControlCommand), typeof(DefaultWindow),
                    new FrameworkPropertyMetadata(null,
                        DefaultControlCommandChangedCallback));


        public Wizard.IControlCommand SentOrder
        {
            get { return (Wizard.IControlCommand)this.GetValue(SentOrderProperty); }
            set { this.SetValue(SentOrderProperty, value); }
        }

        /// <summary>
        /// Sends only when at least one item of the selected tab is checked. BasketTab.Order does
        /// the work and returns an OrderANS. A partial failure is reported with counts; for
        /// example, 5 successes and 2 failures show a total of 7. A null answer or full success
        /// shows nothing.
        /// </summary>
        public Wizard.IControlCommand DefaultSentOrderCommand
        {
            get
            {
                const string commandName = "DefaultSentOrderCommand";
                return new ControlCommand(cc =>
                {
                    BasketTab basketTab = SelectedTab;
                    if (basketTab != null)
                    {
                        try
                        {
                            if (basketTab.BasketItems.Any(x => x.IsChecked))
                            {
                                OrderANS answer = basketTab.Order(this);
                                if (answer != null)
                                {
                                    if (!answer.IsOrderAllSuccess)
                                    {
                                        string tempMessage = "总共委托{0}笔，成功{1}笔，失败{2}笔。";
                                        MessageBox.Show(string.Format(tempMessage, answer.SuccessCount + answer.FailCount, answer.SuccessCount, answer.FailCount), "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    }
                                }
                            }
                            else
                            {
                                MessageBox.Show("无选择的记录", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        finally
                        {
                            // Runs even after an exception, because sending can change IsOrder and
                            // the row filter, and the tab's view is refreshed in either case.
                            basketTab.IsOnlyShowRunning = IsChecked;
                            ColumnVisibilityChange(basketTab.IsOrder);//改变“委托确认”视图的显示
                        }
                    }
                }, null, false, commandName);
            }
        }
        public static readonly DependencyProperty SentOrderProperty =
            DependencyProperty.Register("SentOrder", typeof(Wizard.IControlCommand), typeof(DefaultWindow),
                    new FrameworkPropertyMetadata(null,
                        DefaultControlCommandChangedCallback));

        public ICommand DeleteTab
        {
            get { return (ICommand)this.GetValue(DeleteTabProperty); }
            set { this.SetValue(DeleteTabProperty, value); }
        }

        /// <summary>
        /// Acts on the tab passed as the command parameter, not on SelectedTab. It does nothing
        /// while the placeholder is shown and asks for confirmation first. After deleting through
        /// BasketGroup, it rechecks whether the placeholder is needed.
        /// </summary>
        public ICommand DefaultDeleteTabCommand
        {
            get
            {
                return new DelegateCommand<BasketTab>(cc =>
                {
                    if (HasItem == false)
                    {
                        return;
                    }
                    var answer = MessageBox.Show("确认删除？", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question);
                    if (answer == MessageBoxResult.Cancel)
                    {
                        return;
                    }

                    Cubic.Business.BasketManager.BasketGroup.Delete(cc);
                    BasketTabList_CollectionChanged();
                });
            }
        }
        public static readonly DependencyProperty DeleteTabProperty =
            DependencyProperty.Register("DeleteTab", typeof(ICommand), typeof(DefaultWindow),
                    new FrameworkPropertyMetadata(null,
                        DefaultControlCommandChangedCallback));



        public Wizard.IControlCommand FillOrder
        {
            get { return (Wizard.IControlCommand)this.GetValue(FillOrderProperty); }
            set { this.SetValue(FillOrderProperty, value); }
        }

        /// <summary>
        /// Counts the checked items whose Item reports CanFillOrder, and with none it prompts and
        /// stops. It then builds an OrderInput from the same items, which is used only for the
        /// confirmation dialog when BasketGroup.IBasketTradeConfirmation is set. The actual sending
        /// is left to BasketTab.FillOrder.
        /// </summary>
        public Wizard.IControlCommand DefaultFillOrderCommand
        {
            get
            {
                const string commandName = "DefaultFillOrderCommand";
                return new ControlCommand(cc =>
                {
                    BasketTab basketTab = SelectedTab;
                    if (basketTab != null)
                    {
                        int representedFillOrderCount = basketTab.BasketItems.Count(o =>
                        {
                            if (o != null && o.IsChecked && o.Item != null
                                    && o.Item.CanFillOrder())
                            {
                                return true;
                            }
                            return false;
                        });
                        if (representedFillOrderCount == 0)
                        {
                            MessageBox.Show("请选择满足补单条件（差额大于零，并且挂单数量等于零）的证券代码", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            return;
                        }

                        OrderInput input = new OrderInput();
                        foreach (var nextItem in basketTab.BasketItems)
                        {
                            if (nextItem.IsChecked && nextItem.Item != null && nextItem.Item.CanFillOrder())
                            {
                                // A buy quantity is DiffQty rounded by RoundBuyQty with
                                // QtyType.Floor. A sell quantity comes from AdjustSellOrderQty,
                                // given DiffQty, the usable quantity of the matching position (0
                                // when there is none) and the symbol's MinLimitOrderQty.
                                long tempOrderQty = 0;
                                if (nextItem.Item.BSType == 'B')
                                {
                                    tempOrderQty = OrderQtyHelper.RoundBuyQty(nextItem.Item.DiffQty, nextItem.Symbol, QtyType.Floor);
                                }
                                else
                                {
                                    // A position matches when its ExchID followed by its StkID
                                    // equals the symbol's ServerCode.
                                    SPositionRecord temp = nextItem.Item.AcctID.Account.Position.Positions.FirstOrDefault(x => x.ExchID + x.StkID == nextItem.Symbol.ServerCode) as SPositionRecord;
                                    tempOrderQty = OrderQtyHelper.AdjustSellOrderQty(nextItem.Item.DiffQty, temp == null ? 0 : temp.UsableQty, nextItem.Symbol.MinLimitOrderQty);
                                }
                                // OrderPrice and PriceStrategy both use the shared
                                // BasketGroup.AutoSet strategy for the item's side, the same
                                // settings that AutoFillSetting edits.
                                input.OrderList.Add(new OrderItem()
                                {
                                    InternalAcctId = nextItem.Item.AcctID.Account.InternalAcctId,
                                    OrderPrice = OrderPrice.GetStrategyPrice(nextItem.Symbol,
                                        nextItem.Item.BSType == 'B' ? BasketGroup.AutoSet.BuypriceStrategy : BasketGroup.AutoSet.SellpriceStrategy,
                                        nextItem.Item.BSType, nextItem.Item.DiffQty).Item1,
                                    BSType = nextItem.Item.BSType,
                                    OrderQty = tempOrderQty,
                                    StkID = nextItem.Item.StkId,
                                    ExchID = nextItem.Item.ExchID,
                                    PriceStrategy = nextItem.Item.BSType == 'B' ? BasketGroup.AutoSet.BuypriceStrategy : BasketGroup.AutoSet.SellpriceStrategy,
                                    MktOrderFlag = NorraBex.Trade.LimitOrderFalg,
                                });
                            }
                        }
                        if (BasketGroup.IBasketTradeConfirmation != null)
                        {
                            //如果有确认界面先弹出
                            bool confirmresult = false;
                            // The dialog is given the tab's total item count, the eligible count
                            // and the difference. For example, 10 items with 3 eligible gives 3
                            // and 7.
                            int totalQty = basketTab.BasketItems.Count();
                            int sqty = representedFillOrderCount;
                            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                            {
                                // TradeConfirmation returning false cancels the fill.
                                // confirmresult holds the negation, so true here means stop.
                                confirmresult = !BasketGroup.IBasketTradeConfirmation.TradeConfirmation(
                                        new BasketTradeConfirmationInfo(totalQty, sqty, totalQty - sqty,
                                            false, 0, input.OrderList), null, true);
                            }));

                            if (confirmresult)
                            {
                                return;
                            }
                        }
                        // Reached when there is no confirmation handler or the user confirmed. The
                        // OrderInput built above is not passed on.
                        basketTab.FillOrder();
                    }
                }, null, false, commandName);
            }
        }
        public static readonly DependencyProperty FillOrderProperty =
            DependencyProperty.Register("FillOrder", typeof(Wizard.IControlCommand), typeof(DefaultWindow),
                    new FrameworkPropertyMetadata(null,
                        DefaultControlCommandChangedCallback));



        public Wizard.IControlCommand WithdrawOrder
        {
            get { return (Wizard.IControlCommand)this.GetValue(WithdrawOrderProperty); }
            set { this.SetValue(WithdrawOrderProperty, value); }
        }

        /// <summary>
        /// Uses the same selection check as FillOrder but with CanWithdrawOrder(true), then asks a
        /// Yes/No question before calling BasketTab.WithdrawOrder(true).
        /// </summary>
        public Wizard.IControlCommand DefaultWithdrawOrderCommand
        {
            get
            {
                const string commandName = "DefaultWithdrawOrderCommand";
                return new ControlCommand(cc =>
                    {
                        BasketTab basketTab = SelectedTab;
                        if (basketTab != null)
                        {
                            int representedFillOrderCount = basketTab.BasketItems.Count(o =>
                            {
                                if (o != null && o.Item != null && o.IsChecked
                                        && o.Item.CanWithdrawOrder(true))
                                {
                                    return true;
                                }
                                return false;
                            });
                            if (representedFillOrderCount == 0)
                            {
                                MessageBox.Show("请选择满足撤单条件（挂单数量大于零）的证券代码", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                return;
                            }

                            if (MessageBox.Show("是否进行撤单", "确认窗口", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                            {
                                basketTab.WithdrawOrder(true);
                            }
                        }
                    }, null, false, commandName);
            }
        }
        public static readonly DependencyProperty WithdrawOrderProperty =
            DependencyProperty.Register("WithdrawOrder", typeof(Wizard.IControlCommand), typeof(DefaultWindow),
                    new FrameworkPropertyMetadata(null,
                        DefaultControlCommandChangedCallback));

        public Wizard.IControlCommand AutoFill
        {
            get { return (Wizard.IControlCommand)this.GetValue(AutoFillProperty); }
            set { this.SetValue(AutoFillProperty, value); }
        }

        /// <summary>
        /// Starts auto fill on the selected tab with WithdrawTimeout after confirmation.
        /// StopAutoFill ends it for that tab, and OnDispose ends it for every tab.
        /// </summary>
        public Wizard.IControlCommand DefaultAutoFillCommand
        {
            get
            {
                const string commandName = "DefaultAutoFillCommand";
                return new ControlCommand(cc =>
                {
                    BasketTab basketTab = SelectedTab;
                    if (basketTab != null)
                    {
                        if (MessageBox.Show("是否启动自动撤补", "确认窗口", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            basketTab.AutoFill(WithdrawTimeout);
                        }
                    }
                }, null, false, commandName);
            }
        }
        public static readonly DependencyProperty AutoFillProperty =
            DependencyProperty.Register("AutoFill", typeof(Wizard.IControlCommand), typeof(DefaultWindow),
                    new FrameworkPropertyMetadata(null,
                        DefaultControlCommandChangedCallback));



        public Wizard.IControlCommand StopAutoFill
        {
            get { return (Wizard.IControlCommand)this.GetValue(StopAutoFillProperty); }
            set { this.SetValue(StopAutoFillProperty, value); }
        }

        public Wizard.IControlCommand DefaultStopAutoFillCommand
        {
            get
            {
                const string commandName = "DefaultStopAutoFillCommand";
                return new ControlCommand(cc =>
                {
                    BasketTab basketTab = SelectedTab;
                    if (basketTab != null)
                    {
                        if (MessageBox.Show("是否停止自动撤补", "确认窗口", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            basketTab.StopAutoFill();
                        }
                    }
                }, null, false, commandName);
            }
        }
        public static readonly DependencyProperty StopAutoFillProperty =
            DependencyProperty.Register("StopAutoFill", typeof(Wizard.IControlCommand), typeof(DefaultWindow),
                    new FrameworkPropertyMetadata(null,
                        DefaultControlCommandChangedCallback));



        public Wizard.IControlCommand AutoFillSetting
        {
            get { return (Wizard.IControlCommand)this.GetValue(AutoFillSettingProperty); }
            set { this.SetValue(AutoFillSettingProperty, value); }
        }

        /// <summary>
        /// Edits the shared BasketGroup.AutoSet through a modal dialog. The four values are copied
        /// back only when ShowDialog returns true, so cancelling leaves them unchanged. Later
        /// FillOrder calls read the buy and sell price strategies set here.
        /// </summary>
        public Wizard.IControlCommand DefaultAutoFillSettingCommand
        {
            get
            {
                const string commandName = "DefaultAutoFillSettingCommand";
                return new ControlCommand(cc =>
                {
                    BasketAutoSetting win = new BasketAutoSetting();
                    win.BasketSetting = BasketGroup.AutoSet;
                    if (win.ShowDialog(Window) == true)
                    {
                        BasketGroup.AutoSet.BuypriceStrategy = win.BuyPriceStrategyInfo;
                        BasketGroup.AutoSet.BuyWithdrawInterval = win.BuyWithdrawInterval;
                        BasketGroup.AutoSet.SellpriceStrategy = win.SellPriceStrategyInfo;
                        BasketGroup.AutoSet.SellWithdrawInterval = win.SellWithdrawInterval;
                    }

                }, null, false, commandName);
            }
        }

        public static readonly DependencyProperty AutoFillSettingProperty =
            DependencyProperty.Register("AutoFillSetting", typeof(Wizard.IControlCommand), typeof(DefaultWindow),
                    new FrameworkPropertyMetadata(null,
                        DefaultControlCommandChangedCallback));


        public Wizard.IControlCommand BatchQueryCommand
        {
            get { return (Wizard.IControlCommand)this.GetValue(BatchQueryCommandProperty); }
            set { this.SetValue(BatchQueryCommandProperty, value); }
        }

        /// <summary>
        /// Opens the window returned by BatchQuery.GetBatchQuery, shown with this window as its
        /// owner.
        /// </summary>
        public Wizard.IControlCommand DefaultBatchQueryCommand
        {
            get
            {
                const string commandName = "DefaultBatchQueryCommand";
                return new ControlCommand(cc =>
                {
                    var OpenedWidnow = BatchQuery.GetBatchQuery();
                    OpenedWidnow.Show(Window);
                }, null, false, commandName);
            }
        }
        public static readonly DependencyProperty BatchQueryCommandProperty =
            DependencyProperty.Register("BatchQueryCommand", typeof(Wizard.IControlCommand), typeof(DefaultWindow),
                    new FrameworkPropertyMetadata(null, DefaultControlCommandChangedCallback));
        /// <summary>
        /// Packs sender, event args and the label's DataContext into one array, matching the three
        /// type parameters of PriceStrategyCommand.
        /// </summary>
        private void PriceStrategy_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            PriceStrategyCommand.Execute(new object[] { sender, e, ((Label)sender).DataContext });
        }

        /// <summary>
        /// Tab-level counterpart of PriceStrategy_MouseLeftButtonUp, feeding
        /// AllPriceStrategyCommand.
        /// </summary>
        private void AllPriceStrategy_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Only a basket tab has a price strategy; the placeholder tab is a plain object.
            if (((Label)sender).DataContext is BasketTab)
                AllPriceStrategyCommand.Execute(new object[] { sender, e, ((Label)sender).DataContext });
        }

        /// <summary>
        /// Opens a non-modal price strategy window for one BasketItem, seeded with its current
        /// code. The choice is applied in bps_Unloaded once the window unloads, not when this
        /// command returns. A new command object is built on every read.
        /// </summary>
        public ICommand PriceStrategyCommand
        {
            get
            {
                return new DelegateCommand<Label, MouseButtonEventArgs, BasketItem>((s, e, o) =>
                {
                    BasketPriceStrategy win = new BasketPriceStrategy();
                    win.OpenButton = s;
                    win.OwnerWindow = this.Window;
                    win.PriceStrategyCode = o.PriceStrategy;
                    win.Stock = o;
                    win.Unloaded += bps_Unloaded;
                    win.Show(null);
                });
            }
        }

        /// <summary>
        /// Writes back only when the window reports IsSure. The chosen code replaces the item's
        /// PriceStrategy as it is, including null.
        /// </summary>
        void bps_Unloaded(object sender, RoutedEventArgs e)
        {
            BasketPriceStrategy win = sender as BasketPriceStrategy;
            if (win != null)
            {
                if (win.IsSure)
                {
                    var thePrice = win.Stock as BasketItem;
                    if (thePrice != null)
                    {
                        thePrice.PriceStrategy = win.Result;
                    }
                }
            }
        }

        /// <summary>
        /// Tab-level counterpart of PriceStrategyCommand. The choice is applied in bos_Unloaded.
        /// </summary>
        public ICommand AllPriceStrategyCommand
        {
            get
            {
                return new DelegateCommand<Label, MouseButtonEventArgs, BasketTab>((s, e, o) =>
                {
                    BasketPriceStrategy win = new BasketPriceStrategy();
                    win.OpenButton = s;
                    win.OwnerWindow = this.Window;
                    win.PriceStrategyCode = o.PriceStrategy;
                    win.Stock = o;
                    win.Unloaded += bos_Unloaded;
                    win.Show(null);
                });
            }
        }

        /// <summary>
        /// A confirmed choice goes to BasketTab.ModifyData with null as the first argument. Unlike
        /// the item-level handler, it falls back to "AT" when the result is null.
        /// </summary>
        void bos_Unloaded(object sender, RoutedEventArgs e)
        {
            BasketPriceStrategy win = sender as BasketPriceStrategy;
            if (win != null)
            {
                if (win.IsSure)
                {
                    if (win.Stock != null)
                    {
                        var thePrice = win.Stock as BasketTab;
                        if (thePrice != null)
                        {
                            thePrice.ModifyData(null, (win.Result ?? "AT"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies IsChecked into the selected tab's IsOnlyShowRunning. The placeholder is skipped
        /// by the as-cast.
        /// </summary>
        public Wizard.IControlCommand CompleteSetting
        {
            get
            {
                const string commandName = "CompleteSetting";
                return new ControlCommand(cc =>
                {
                    if (TabSelectedItem != null)
                    {
                        var basketTab = TabSelectedItem as BasketTab;
                        if (basketTab != null)
                        {
                            if (IsChecked)
                            {
                                ((BasketTab)TabSelectedItem).IsOnlyShowRunning = true;
                            }
                            else
                            {
                                ((BasketTab)TabSelectedItem).IsOnlyShowRunning = false;
                            }
                        }
                    }
                }, null, false, commandName);
            }
        }

        /// <summary>
        /// Copies the account's UsableAmt into TotalAmount, the parameter StrategyPara uses for
        /// strategies beyond '1'. A value at or above long.MaxValue is stored as long.MaxValue
        /// instead of being cast. With no account, nothing changes.
        /// </summary>
        public Wizard.IControlCommand SetUseableQty
        {
            get
            {
                const string commandName = "SetUseableQty";
                return new ControlCommand(cc =>
                {
                    if (AcctID != null)
                    {
                        if (AcctID.UsableAmt < long.MaxValue)
                        {
                            TotalAmount = (long)AcctID.UsableAmt;
                        }
                        else
                        {
                            TotalAmount = long.MaxValue;
                        }
                    }
                }, null, false, commandName);
            }
        }
        #endregion
    }
}
