/*
 * Confirmation dialogs for the different order kinds. ConfirmInputOrderWindow loads the shared
 * ConfirmOrderWindow.xaml into each subclass and binds the dialog to itself when it is shown. A
 * caller therefore constructs a subclass, fills its properties, shows it and then reads IsSuccess.
 * The subclasses only add the data their part of the layout binds to, such as condition items and
 * watched symbols. ConfirmBasketOrder follows the same bind-on-show and sure-sets-success steps on
 * its own XAML, but derives from WindowBase instead.
 */
namespace Cubic.Business
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;

    using QuadeRia.Common.Helpers;

    using Cubic.Quotation;
    using Cubic.Trade;
    using Cubic.Trade.BaseBusiness.FastOrder;
    using Cubic.Wizard;

    /// <summary>
    /// A confirm dialog showing its order input (ConfirmOrderWindow.xaml), bound when it is
    /// shown, after the caller has set it up; IsSuccess is set only by the sure command.
    /// </summary>
    public abstract class ConfirmInputOrderWindow : ConfirmOrderWindow
    {
        protected ConfirmInputOrderWindow()
        {
            // Every subclass shares this one layout, because the load runs in the base constructor
            // before any subclass constructor body.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("ConfirmOrderWindow.xaml", UriKind.Relative));
        }

        public override OrderInput Input { get; set; }

        public override bool IsSuccess { get; set; }

        protected override void OnShowDialog()
        {
            base.OnShowDialog();
            // Binding waits until showing, so the layout reads whatever the caller set after
            // construction. The auto-properties here raise no change notice, so a value changed
            // after this point would not refresh the view.
            DataContext = this;
        }

        protected override void OnSure()
        {
            // The flag is raised before the base sure handling runs, so it is already true
            // whatever that handling goes on to do.
            IsSuccess = true;
            base.OnSure();
        }
    }

    /// <summary>
    /// 证券下单确认
    /// </summary>
    public class ConfirmStockOrder : ConfirmInputOrderWindow
    {
        public TradeType TradeType { get; set; }
    }

    /// <summary>
    /// 期货下单确认
    /// </summary>
    public class ConfirmFuturesOrder : ConfirmInputOrderWindow { }

    /// <summary>
    /// 信用下单确认
    /// </summary>
    public class ConfirmCreditOrder : ConfirmInputOrderWindow { }

    /// <summary>
    /// 期权下单确认
    /// </summary>
    public class ConfirmOptionOrder : ConfirmInputOrderWindow { }

    /// <summary>
    /// 分级基金分拆合并确认
    /// </summary>
    public class ConfirmFundSplitMergeOrder : ConfirmInputOrderWindow { }

    /// <summary>
    /// 套利组合下单确认
    /// </summary>
    public class ConfirmSimpleOrder : ConfirmInputOrderWindow
    {
        public ConfirmSimpleOrder(bool isCombinationNeedFuture)
        {
            // Fixed at construction, and the private setter keeps it from changing while the
            // dialog is up.
            IsCombinationNeedFuture = isCombinationNeedFuture;
        }

        public bool IsCombinationNeedFuture { get; private set; }

        public string BasketName { get; set; }

        public OrderTypeInfo OrderType { get; set; }

        public int ArbitragingNo { get; set; }

        public string FutureStkId { get; set; }
    }

    /// <summary>
    /// 触价、二择一下单确认: the order, the condition that fired it and the symbol's state.
    /// </summary>
    public class ConfirmOrder : ConfirmInputOrderWindow, ISymbolConditionStatus
    {
        public ConfirmOrder()
        {
            // Both collections are created once and later only cleared and refilled, so the layout
            // stays bound to the same instances and follows their change notices.
            ConditionItems = new ObservableCollection<CommonConditionItem>();
            StatusSymbols = new ObservableCollection<SymbolBase>();
        }

        public string CaptionName { get; set; }

        public TouchedPriceOrderMode OrderMode { get; set; }

        public int OrderTicks { get; set; }

        public SymbolBase Symbol { get; set; }

        public ObservableCollection<CommonConditionItem> ConditionItems { get; private set; }

        public ObservableCollection<SymbolBase> StatusSymbols { get; private set; }

        public void SetConditionItem(CommonConditionItem item)
        {
            // Clearing first keeps exactly one condition item, so a second call replaces the
            // first.
            ConditionItems.Clear();
            ConditionItems.Add(item);
        }

        public void SetConditionStatus(SymbolBase symbol)
        {
            StatusSymbols.Clear();
            StatusSymbols.Add(symbol);
        }
    }

    /// <summary>
    /// 条件下单确认: the order, its conditions and the state of the symbols they watch.
    /// </summary>
    public class ConfirmConditionOrder : ConfirmInputOrderWindow, IMultiSymbolConditionStatus
    {
        public ConfirmConditionOrder()
        {
            ConditionItems = new ObservableCollection<CommonConditionItem>();
            StatusSymbols = new ObservableCollection<SymbolBase>();
        }

        public string CaptionName { get; set; }

        public SymbolBase Symbol { get; set; }

        /// <summary>
        /// The order as the condition was set up; Input is the order about to be sent.
        /// </summary>
        public OrderInput InputCopy { get; set; }

        public ObservableCollection<CommonConditionItem> ConditionItems { get; private set; }

        public ObservableCollection<SymbolBase> StatusSymbols { get; private set; }

        public void SetConditionItems(List<CommonConditionItem> items)
        {
            // The list replaces the shown items in order. A null list throws from items.ForEach
            // after the old items are already cleared.
            ConditionItems.Clear();
            items.ForEach(ConditionItems.Add);
        }

        public void SetConditionStatus(List<SymbolBase> symbols)
        {
            StatusSymbols.Clear();
            // The watched symbols are replaced the same way, one entry per symbol passed, with
            // duplicates kept.
            symbols.ForEach(StatusSymbols.Add);
        }
    }

    /// <summary>
    /// 篮子下单确认 (ConfirmBasketOrder.xaml), bound when it is shown
    /// </summary>
    public class ConfirmBasketOrder : WindowBase
    {
        public ConfirmBasketOrder(bool isMultiBasket, bool isShowSellTip)
        {
            IsMultiBasket = isMultiBasket;
            IsShowSellTip = isShowSellTip;
            // The two flags are assigned before the layout loads, so they hold their values from
            // the start.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("ConfirmBasketOrder.xaml", UriKind.Relative));
        }

        public bool IsMultiBasket { get; private set; }

        public bool IsShowSellTip { get; private set; }

        /// <summary>
        /// The caller fills the item list and the quantity totals. Nothing here derives TotalQty,
        /// SelectedQty or UnSelectedQty from OrderItems.
        /// </summary>
        public List<OrderItem> OrderItems { get; set; }

        public int TotalQty { get; set; }

        public int SelectedQty { get; set; }

        public int UnSelectedQty { get; set; }

        public bool IsSplited { get; set; }

        public int SplitItemCount { get; set; }

        public bool IsSuccess { get; private set; }

        protected override void OnShowDialog()
        {
            base.OnShowDialog();
            // The dialog is bound only when shown, as in ConfirmInputOrderWindow, so the list and
            // counts must be set before it opens.
            DataContext = this;
        }

        protected override void OnSure()
        {
            // Only the sure command sets this, and the setter is private, so any other way of
            // closing leaves it false.
            IsSuccess = true;
            base.OnSure();
        }
    }
}
