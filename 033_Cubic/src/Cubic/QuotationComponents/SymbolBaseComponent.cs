/*
 * Hosts a quote panel for one symbol and manages adding it to, or removing it from, self-stock
 * groups. SymbolBaseComponent resolves SymbolID into a Symbol through the quotation centre and
 * keeps one live-price subscription for it. Its add and delete commands fill SelfGroups with
 * candidate groups. With one candidate the change is applied at once; with more, a popup is shown
 * and OKButtonCommand applies the change to each ticked group, reading the mode flags the command
 * set. SymbolDataTemplateSelector picks a data template for the symbol from the window's
 * resources, based on its kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using QuadeRia.Controls;
using Cubic.Wizard;
using System.Collections.ObjectModel;
using Cubic.Quotation;
using Cubic.Business;
using Cubic.Connection;
using QuadeRia.Common.Commands;
using Cubic.CommonComponents;

namespace Cubic.QuotationComponents
{
    /// <summary>
    /// SymbolBaseComponent.xaml 的交互逻辑
    /// </summary>
    public class SymbolBaseComponent : WindowBase
    {

        public SymbolBaseComponent()
        {
            // The XAML is loaded into this instance before the early return below, so design-time
            // views still get their visual tree.
            Application.LoadComponent(
                this,
                QuadeRia.Common.Helpers.XamlHelper.GetRelativeUri(
                "SymbolBaseComponent.xaml", UriKind.Relative));
            // In the designer or off the main thread, construction stops here, and
            // TemplateSelector and SelfGroups stay null.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }
            // The selector keeps this window so it can resolve the template resources defined in
            // its XAML.
            TemplateSelector = new SymbolDataTemplateSelector(this);
            // The collection is created once and afterwards only cleared and refilled by the
            // commands, so bindings to it stay attached.
            SelfGroups = new ObservableCollection<SelectSelfGroup>();

        }

        #region SymbolID

        /// <summary>
        /// Two-way by default, so a bound view can drive the symbol shown; OnFirstActived hooks
        /// SymbolIDChanged to resolve the ID into Symbol.
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID", typeof(string), typeof(SymbolBaseComponent),
            new FrameworkPropertyMetadata(
                null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        /// <summary>
        /// 品种ID
        /// </summary>
        [AutoTrigger("SymbolID", AutoTriggerMode.TwoWay)]
        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }

        public event PropertyChangedHandler SymbolIDChanged;

        #endregion

        #region Symbol

        /// <summary>
        /// Holds the resolved quote object; it is normally set from SymbolID by
        /// SymbolBaseComponent_SymbolIDChanged rather than bound directly.
        /// </summary>
        public static readonly DependencyProperty SymbolProperty = DependencyProperty.Register("Symbol", typeof(Cubic.Quotation.SymbolBase), typeof(SymbolBaseComponent),
            new FrameworkPropertyMetadata(
                null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        public Cubic.Quotation.SymbolBase Symbol
        {
            get { return (Cubic.Quotation.SymbolBase)GetValue(SymbolProperty); }
            set { SetValue(SymbolProperty, value); }
        }

        public event PropertyChangedHandler SymbolChanged;
        #endregion
        /// <summary>
        /// 订阅的字段
        /// </summary>
        static SymbolField[] SubscribeFields =new SymbolField[]
        {
            SymbolField.ClosePrice,
            SymbolField.KnockPrice,
            SymbolField.OpenPrice,
            SymbolField.HighPrice,
            SymbolField.LowPrice,
            SymbolField.TotalKnockQty,
            SymbolField.Diff,
            SymbolField.DiffRate,
            SymbolField.TotalKnockAmt,
        };

        /// <summary>
        /// 实时行情订阅
        /// </summary>
        SubscribeProxy SP = new SubscribeProxy(SubscribeFields);

        #region StockButtonVisibility

        /// <summary>
        /// The three button visibilities default to Collapsed, so each button stays hidden until a
        /// binding or caller shows it.
        /// </summary>
        public static readonly DependencyProperty StockButtonVisibilityProperty = DependencyProperty.Register("StockButtonVisibility", typeof(Visibility), typeof(SymbolBaseComponent),
            new FrameworkPropertyMetadata(
                Visibility.Collapsed,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        public Visibility StockButtonVisibility
        {
            get { return (Visibility)GetValue(StockButtonVisibilityProperty); }
            set { SetValue(StockButtonVisibilityProperty, value); }
        }

        public event PropertyChangedHandler StockButtonVisibilityChanged;

        #endregion

        #region IndexButtonVisibility

        public static readonly DependencyProperty IndexButtonVisibilityProperty = DependencyProperty.Register("IndexButtonVisibility", typeof(Visibility), typeof(SymbolBaseComponent),
            new FrameworkPropertyMetadata(
                Visibility.Collapsed,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        public Visibility IndexButtonVisibility
        {
            get { return (Visibility)GetValue(IndexButtonVisibilityProperty); }
            set { SetValue(IndexButtonVisibilityProperty, value); }
        }

        public event PropertyChangedHandler IndexButtonVisibilityChanged;

        #endregion

        #region FuturesButtonVisibility

        public static readonly DependencyProperty FuturesButtonVisibilityProperty = DependencyProperty.Register("FuturesButtonVisibility", typeof(Visibility), typeof(SymbolBaseComponent),
            new FrameworkPropertyMetadata(
                Visibility.Collapsed,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        public Visibility FuturesButtonVisibility
        {
            get { return (Visibility)GetValue(FuturesButtonVisibilityProperty); }
            set { SetValue(FuturesButtonVisibilityProperty, value); }
        }

        public event PropertyChangedHandler FuturesButtonVisibilityChanged;

        #endregion

        #region SelfGroups

        /// <summary>
        /// Candidate groups for the add or delete popup, each wrapped with a tick flag; the
        /// commands rebuild it on each use.
        /// </summary>
        public static readonly DependencyProperty SelfGroupsProperty = DependencyProperty.Register("SelfGroups", typeof(ObservableCollection<SelectSelfGroup>), typeof(SymbolBaseComponent),
           new FrameworkPropertyMetadata(
               null,
               FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
               | FrameworkPropertyMetadataOptions.Journal,
               DefaultPropertyChangedCallback));

        public ObservableCollection<SelectSelfGroup> SelfGroups
        {
            get { return (ObservableCollection<SelectSelfGroup>)GetValue(SelfGroupsProperty); }
            set { SetValue(SelfGroupsProperty, value); }
        }

        public event PropertyChangedHandler SelfGroupsChanged;

        #endregion

        #region TemplateSelector

        public SymbolDataTemplateSelector TemplateSelector
        {
            get { return (SymbolDataTemplateSelector)GetValue(TemplateSelectorProperty); }
            set { SetValue(TemplateSelectorProperty, value); }
        }

        public static readonly DependencyProperty TemplateSelectorProperty =
                DependencyProperty.Register("TemplateSelector", typeof(SymbolDataTemplateSelector), typeof(SymbolBaseComponent), new FrameworkPropertyMetadata(
                null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        public event PropertyChangedHandler TemplateSelectorChanged;
        #endregion

        /// <summary>
        /// The popup is looked up by name in OnFirstActived; it stays null if the XAML has no
        /// element called "PopupWindow".
        /// </summary>
        protected PopupWindow PopupWindow
        {
            get;
            set;
        }

        #region IsAllSelected
        /// <summary>
        /// Acts as the popup's tick-all box; defaults to true, and
        /// SymbolBaseComponent_AllSelectChanged copies its value onto every group in SelfGroups.
        /// </summary>
        public static readonly DependencyProperty AllSelectProperty = DependencyProperty.Register("AllSelect", typeof(bool), typeof(SymbolBaseComponent),
          new FrameworkPropertyMetadata(
              true,
              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
              | FrameworkPropertyMetadataOptions.Journal,
              DefaultPropertyChangedCallback));

        public bool AllSelect
        {
            get { return (bool)GetValue(AllSelectProperty); }
            set { SetValue(AllSelectProperty, value); }
        }

        public event PropertyChangedHandler AllSelectChanged;
        #endregion

        #region SymbolNameWidth
        /// <summary>
        /// The two widths default to 150 and 260 device-independent units.
        /// </summary>
        public static readonly DependencyProperty SymbolNameWidthProperty = DependencyProperty.Register("SymbolNameWidth", typeof(double), typeof(SymbolBaseComponent),
         new FrameworkPropertyMetadata(
             150d,
             FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
             | FrameworkPropertyMetadataOptions.Journal,
             DefaultPropertyChangedCallback));

        public double SymbolNameWidth
        {
            get { return (double)GetValue(SymbolNameWidthProperty); }
            set { SetValue(SymbolNameWidthProperty, value); }
        }

        public event PropertyChangedHandler SymbolNameWidthChanged;
        #endregion

        #region SymbolSelectToolBarWidth
        public static readonly DependencyProperty SymbolSelectToolBarWidthProperty = DependencyProperty.Register("SymbolSelectToolBarWidth", typeof(double), typeof(SymbolBaseComponent),
         new FrameworkPropertyMetadata(
             260d,
             FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
             | FrameworkPropertyMetadataOptions.Journal,
             DefaultPropertyChangedCallback));

        public double SymbolSelectToolBarWidth
        {
            get { return (double)GetValue(SymbolSelectToolBarWidthProperty); }
            set { SetValue(SymbolSelectToolBarWidthProperty, value); }
        }

        public event PropertyChangedHandler SymbolSelectToolBarWidthChanged;
        #endregion
        #region 初始化，释放

        /// <summary>
        /// Resolves the current SymbolID and moves the live subscription to it. A new, different
        /// symbol drops all old subscriptions before subscribing, so at most the current symbol
        /// stays subscribed. The same symbol changes nothing. An unknown ID unsubscribes and clears
        /// Symbol, so a stale quote is not left showing.
        /// </summary>
        void SymbolBaseComponent_SymbolIDChanged()
        {
            var symbol = BusinessCenter.QuotationCenter.GetSymbol(this.SymbolID);
            if (symbol != null && symbol != this.Symbol)
            {
                this.Symbol = symbol;

                this.SP.UnSubscribeAll();
                this.SP.SubscribeAsync(Symbol);
            }
            if (symbol == null)
            {
                this.SP.UnSubscribeAll();
                this.Symbol = null;
            }
        }

        /// <summary>
        /// Wires handlers on first activation rather than in the constructor, after the template
        /// exists. The handler is attached and then called once, so a SymbolID already set before
        /// activation is resolved too.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            this.SymbolIDChanged += new PropertyChangedHandler(SymbolBaseComponent_SymbolIDChanged);
            SymbolBaseComponent_SymbolIDChanged();
            AllSelectChanged += new PropertyChangedHandler(SymbolBaseComponent_AllSelectChanged);
            this.PopupWindow = this.GetElementByName<PopupWindow>("PopupWindow");
            if (PopupWindow != null)
            {
                // Setting the popup's DataContext to this lets its bindings reach SelfGroups,
                // AllSelect and OKButtonCommand.
                PopupWindow.DataContext = this;
            }

        }

        /// <summary>
        /// Pushes the tick-all value onto each group; a later change to a single item does not flow
        /// back into AllSelect.
        /// </summary>
        void SymbolBaseComponent_AllSelectChanged()
        {
            foreach (var item in SelfGroups)
            {
                item.IsSelect = AllSelect;
            }
        }

        /// <summary>
        /// Disposes the subscription proxy only once, guarded by IsDisposed, and drops the
        /// reference afterwards.
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();
            if (this.SP != null && !this.SP.IsDisposed)
            {
                this.SP.Dispose();
                this.SP = null;
            }
        }
        #endregion

        /// <summary>
        /// Each read returns a new command. The button passed as the parameter anchors the popup,
        /// so a null parameter does nothing. Symbols flagged as being in every group are skipped,
        /// since no target group would be left.
        /// </summary>
        public ICommand AddToSelfStock
        {
            get
            {
                return new DelegateCommand<Button>(x =>
                   {
                       if (x == null)
                       {
                           return;
                       }
                       if (Symbol == null)
                       {
                           return;
                       }
                       if (Symbol.IsInAllGroupFlag)
                       {
                           return;
                       }
                       // Candidates are the self-stock groups that do not yet hold the symbol. For
                       // example, with groups A, B and C and the symbol already in B, SelfGroups
                       // becomes A and C, both ticked.
                       var list = SelfStockGroup.GetSelfGroupList(Symbol);
                       SelfGroups.Clear();
                       foreach (var item in BusinessCenter.QuotationCenter.SelfStock)
                       {
                           if (!list.Contains(item))
                           {
                               SelfGroups.Add(new SelectSelfGroup() { IsSelect = true, Group = item });
                           }
                       }
                       // More than one candidate opens the popup in add mode; exactly one is added
                       // directly without asking; zero does nothing.
                       if (SelfGroups.Count > 1)
                       {
                           if (PopupWindow != null)
                           {
                               AllSelect = true;
                               IsAddToSelfStock = true;
                               IsDeleteFromSelfStock = false;
                               PopupWindow.Popup(x);
                           }
                       }
                       else if (SelfGroups.Count == 1)
                       {
                           AddSelfStock(SelfGroups[0].Group.GroupName, Symbol);
                       }

                   });
            }
        }

        /// <summary>
        /// Mirrors the add command, but only for symbols flagged as self-stock. The candidates are
        /// the groups that already contain the symbol.
        /// </summary>
        public ICommand DeleteFromSelfStock
        {
            get
            {
                return new DelegateCommand<Button>(x =>
                {

                    if (Symbol == null)
                    {
                        return;
                    }
                    // Unlike the add command, a missing popup stops this command even when only
                    // one group would match.
                    if (PopupWindow == null)
                    {
                        return;
                    }
                    if (!Symbol.IsSelfStockFlag)
                    {
                        return;
                    }
                    var list = SelfStockGroup.GetSelfGroupList(Symbol);
                    SelfGroups.Clear();
                    foreach (var item in BusinessCenter.QuotationCenter.SelfStock)
                    {
                        if (list.Contains(item))
                        {
                            SelfGroups.Add(new SelectSelfGroup() { IsSelect = true, Group = item });
                        }
                    }
                    // With two or more containing groups the user chooses in the popup; with one,
                    // the symbol is removed from it straight away.
                    if (SelfGroups.Count > 1)
                    {
                        if (PopupWindow != null)
                        {
                            AllSelect = true;
                            IsDeleteFromSelfStock = true;
                            IsAddToSelfStock = false;
                            PopupWindow.Popup(x);
                        }
                    }
                    else if (SelfGroups.Count == 1)
                    {
                        RemoveSelfStock(SelfGroups[0].Group.GroupName, Symbol);
                    }
                });
            }
        }

        /// <summary>
        /// Looks the group up by name; an unknown name does nothing. The persistent store is
        /// updated through the helper, then the in-memory group list, so views bound to SymbolList
        /// see the change. Both steps use the component's Symbol.
        /// </summary>
        private void AddSelfStock(string groupName, SymbolBase symbol)
        {
            var temp = BusinessCenter.QuotationCenter.SelfStock.FirstOrDefault(x => x.GroupName == groupName);
            if (temp != null)
            {
                SelfStockGroupHelper.AddSelfStock(Symbol, temp.GroupName);
                temp.SymbolList.Add(Symbol);

            }
        }
        /// <summary>
        /// Same lookup as AddSelfStock, but any exception from the helper or the list is logged and
        /// swallowed, so a failed removal leaves the popup flow running.
        /// </summary>
        private void RemoveSelfStock(string groupName, SymbolBase symbol)
        {
            try
            {
                var temp = BusinessCenter.QuotationCenter.SelfStock.FirstOrDefault(x => x.GroupName == groupName);
                if (temp != null)
                {
                    SelfStockGroupHelper.DeleteSigleSelfStock(Symbol, temp.GroupName);
                    temp.SymbolList.Remove(Symbol);

                }
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex, "删除自选股Group失败，");
            }
       
        }

        /// <summary>
        /// Mode flags set just before the popup opens; OKButtonCommand reads them to know whether
        /// ticked groups are added or removed.
        /// </summary>
        public bool IsAddToSelfStock
        {
            get;
            private set;
        }
        public bool IsDeleteFromSelfStock
        {
            get;
            private set;
        }

        /// <summary>
        /// Applies the pending popup action to each ticked, non-null group. It then resets the mode
        /// flag, empties SelfGroups and closes the popup. Unticked groups are left untouched.
        /// </summary>
        public IControlCommand OKButtonCommand
        {
            get
            {
                const string name = "OKButtonCommand";
                return new ControlCommand(cc =>
                    {
                        
                        if (IsAddToSelfStock)
                        {
                            foreach (var item in SelfGroups)
                            {
                                if (item!=null && item.IsSelect)
                                {
                                    AddSelfStock(item.Group.GroupName,Symbol);
                                }
                            }
                            IsAddToSelfStock = false;
                            SelfGroups.Clear();
                            PopupWindow.Close();
                        }
                        // This is checked separately from the add branch; the commands only ever
                        // set one of the two flags before opening the popup.
                        if (IsDeleteFromSelfStock)
                        {
                            foreach (var item in SelfGroups)
                            {
                                if (item != null && item.IsSelect)
                                {
                                    RemoveSelfStock(item.Group.GroupName, Symbol);
                                }
                            }
                            IsDeleteFromSelfStock = false;
                            SelfGroups.Clear();
                            PopupWindow.Close();
                        }
                    }, null, false, name);
            }
        }
    }

    /// <summary>
    /// Chooses the quote layout for a SymbolBase by asking the owning window for a named
    /// DataTemplate resource.
    /// </summary>
    public class SymbolDataTemplateSelector : DataTemplateSelector
    {
        WindowBase Wb = null;
        public SymbolDataTemplateSelector(WindowBase windowbase)
            : base()
        {
            this.Wb = windowbase;
        }

        /// <summary>
        /// Checks run in a fixed order and the first match wins. For example, a Future whose Type
        /// is "A1" gets FutureTemplate, not StockA4Template. Non-symbol items get null, as does a
        /// key not found or not holding a DataTemplate.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item != null && item is SymbolBase)
            {
                SymbolBase symbol = item as SymbolBase;
                if (symbol.SymbolType == SymbolType.Future)
                {
                    return Wb.TryFindResource("FutureTemplate") as DataTemplate;
                }
                else if (symbol.SymbolType == SymbolType.Index)
                {
                    return Wb.TryFindResource("IndexTemplate") as DataTemplate;
                }
                else if (symbol.Type == "A4" && symbol.TradeType == "A0")
                {
                    return Wb.TryFindResource("ETFTemplate") as DataTemplate;
                }

                else if (symbol.Type == "A1")
                {
                    return Wb.TryFindResource("StockA4Template") as DataTemplate;
                }
                else
                {
                    return Wb.TryFindResource("StockTemplate") as DataTemplate;
                }
            }
            return null;
        }
    }
}
