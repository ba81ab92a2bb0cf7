/*
 * Shows the price-volume distribution for the symbol named by SymbolID in a window. On first
 * activation it subscribes to market status changes and to SymbolID changes, then runs the
 * SymbolID handler once. That handler resolves the symbol, clears the old rows and requests the
 * analysis for the market's trade day, with PCallBack as the callback. PCallBack runs on the
 * dispatcher and drops results for a symbol that is no longer current. It then scales bar widths
 * from the largest percentage and refills SubPriceList in descending price order. A closing market
 * clears the rows, and OnDispose removes the market subscription.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using QuadeRia.Common;
using Cubic.Quotation;
using Cubic.Wizard;
using System.Collections.ObjectModel;
using QuadeRia.Common.Helpers;
using System.Linq;

namespace Cubic.QuotationComponents
{
    public class StockSubPriceComponent : WindowBase
    {
        #region DependencyProperies

        public static readonly DependencyProperty SymbolIDProperty =
            DependencyProperty.Register("SymbolID", typeof(string), typeof(StockSubPriceComponent),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        public static readonly DependencyProperty SymbolProperty =
            DependencyProperty.Register("Symbol", typeof(SymbolBase), typeof(StockSubPriceComponent),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        public static readonly DependencyProperty SubPriceListProperty =
            DependencyProperty.Register("SubPriceList", typeof(ObservableCollection<StockSubPrice>), typeof(StockSubPriceComponent),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                ControlBase.DefaultPropertyChangedCallback));

        #endregion

        #region Properties

        [AutoTrigger("SymbolID")]
        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }

        public event PropertyChangedHandler SymbolIDChanged;

        public SymbolBase Symbol
        {
            get { return (SymbolBase)GetValue(SymbolProperty); }
            set { SetValue(SymbolProperty, value); }
        }

        public event PropertyChangedHandler SymbolChanged;

        /// <summary>
        /// Holds the last analysis accepted by PCallBack; it is reset whenever the symbol changes
        /// or a refresh starts.
        /// </summary>
        private PVAnalysis MyPVAnalysis { get; set; }

        /// <summary>
        /// Scale factor chosen so that the largest percentage maps to a bar value of 40.
        /// </summary>
        public double ItemMaxWidth { get; set; }

        public ObservableCollection<StockSubPrice> SubPriceList
        {
            get { return (ObservableCollection<StockSubPrice>)GetValue(SubPriceListProperty); }
            set { SetValue(SubPriceListProperty, value); }
        }

        public event PropertyChangedHandler SubPriceListChanged;
        #endregion

        #region Ctor
        public StockSubPriceComponent()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("StockSubPriceComponent.xaml", UriKind.Relative));

            // The XAML is loaded before this check, so the designer still renders; in that case
            // SubPriceList is left unset.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }

            // The collection is created once and afterwards only cleared and refilled, so bindings
            // keep the same instance.
            SubPriceList = new ObservableCollection<StockSubPrice>();
        }
        #endregion

        #region Overrids

        protected override void OnFirstActived()
        {
            base.OnFirstActived();

            QuotationCenter.QuotCenter.MarketStatusChangedEvent += Market_MarketStatusChangedEvent;
            SymbolIDChanged += new PropertyChangedHandler(StockSubPriceComponent_SymbolIDChanged);
            // Runs the handler once, so a SymbolID assigned before activation is still loaded.
            StockSubPriceComponent_SymbolIDChanged();
        }
        public override void OnDispose()
        {
            base.OnDispose();
            QuotationCenter.QuotCenter.MarketStatusChangedEvent -= Market_MarketStatusChangedEvent;
        }
        #endregion

        #region 事件

        void StockSubPriceComponent_SymbolIDChanged()
        {
            if (!string.IsNullOrWhiteSpace(SymbolID))
            {

                var symbol = Business.BusinessCenter.QuotationCenter.GetSymbol(SymbolID);

                // Reloads only for a different symbol, so re-setting the same ID keeps the current
                // rows. Symbol is assigned before the request so PCallBack's identity check
                // matches the reply.
                if (symbol != null && symbol != Symbol)
                {
                    MyPVAnalysis = null;
                    SubPriceList.Clear();
                    Symbol = symbol;
                    try
                    {
                        Symbol.PVAnalysis(Symbol.Market.TradeDay, PCallBack);
                    }
                    catch (Connection.ConnectionExceptionBase excp)
                    {
                        // A connection failure is logged and the list stays empty; other exception
                        // types propagate.
                        LogHelper.LogErrMsg(excp, "以为连线中心的异常无法获取分价明细");
                    }
                }
                // An ID that resolves to no symbol clears the view, the same as a blank ID.
                if (symbol == null)
                {
                    Symbol = null;
                    SubPriceList.Clear();
                    MyPVAnalysis = null;
                }
            }
            else
            {
                Symbol = null;
                SubPriceList.Clear();
                MyPVAnalysis = null;
            }
        }

        void Market_MarketStatusChangedEvent(object sender, MarketStatusChangedArgs e)
        {
            // Invoke blocks the raising thread until the list has been cleared on the dispatcher.
            // Only a close of this symbol's own market clears it.
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    if (Symbol != null && Symbol.Market == e.Market && e.Market.Status == MarketStatus.Closed)
                    {
                        SubPriceList.Clear();
                    }
                }));
        }

        private void PCallBack(PVAnalysis item)
        {
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                // Discards a reply to a request made for an earlier symbol, e.g. when the user
                // switched symbols before it arrived.
                if (item.Symbol != Symbol)
                {
                    return;
                }
                MyPVAnalysis = item;
                var max = MyPVAnalysis.GetPVMaximum();
                if (MyPVAnalysis != null && max != null)
                {
                    // Rows are built only when a maximum entry exists; otherwise the previous rows
                    // stay.
                    SetItemMaxWidth(max.Percent);
                    SetView(MyPVAnalysis.Items);
                }
            }));
        }

        /// <summary>
        /// 最长条的处理;
        /// </summary>
        /// <param name="max"></param>
        private void SetItemMaxWidth(double max)
        {
            if (max > 0)
            {
                // Example: a max of 0.25 gives 40 / 0.25 = 160, so the 0.25 item scores 160 × 0.25
                // = 40.
                ItemMaxWidth = 40 / max;
            }
            else
            {
                ItemMaxWidth = 0.1;
            }
        }

        private void SetView(IEnumerable<PVAItem> items)
        {
            SubPriceList.Clear();

            // Rows are listed from the highest price to the lowest.
            var orderItems = items.OrderByDescending(d => d.Price);

            foreach (var item in orderItems)
            {
                var ite = new StockSubPrice { Price = (ExDouble)item.Price, Percentage = item.Percent, KnockQty = item.Volume };

                // The bar gets w / (40 − w) stars with w = ItemMaxWidth × Percent. With factor
                // 160, an item of 0.125 gives w = 20 and a ratio of 20 / 20 = 1. The largest item
                // reaches w = 40, which would divide by zero, so it takes the else branch.
                if (40 - ItemMaxWidth * item.Percent > 0)
                {
                    ite.LabelWidth = new GridLength(ItemMaxWidth * item.Percent / (40 - ItemMaxWidth * item.Percent), GridUnitType.Star);
                }
                else
                {
                    // The fixed 40-star width is used when w reaches or exceeds 40.
                    ite.LabelWidth = new GridLength(40, GridUnitType.Star);
                }
                SubPriceList.Add(ite);
            }
        }

        public void Refresh()
        {
            if (Symbol != null)
            {
                // Unlike the SymbolID handler, this re-requests even when the symbol is unchanged;
                // the reply still passes through PCallBack's identity check.
                MyPVAnalysis = null;
                SubPriceList.Clear();
                Symbol.PVAnalysis(Symbol.Market.TradeDay, PCallBack);
            }
        }
        #endregion

    }
}
