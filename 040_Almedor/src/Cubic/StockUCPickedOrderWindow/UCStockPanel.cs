/*
 * A WPF stock order input panel that loads its layout from UCStockPanel.xaml and exposes its
 * inputs as dependency properties: account, symbol, exchange, buy/sell side, prices, amount and
 * visibility switches. Each property binds two-way by default, is journaled, and routes changes to
 * the shared DefaultPropertyChangedCallback. The constructor attaches UCStockPanel_BSFlagChanged
 * to BSFlagChanged and runs it once, so the order-type detail list is built from the global
 * constant table for the current side. GetTotalQty hands callers a delegate that, when invoked,
 * reads the current account, symbol, side and price to estimate an available quantity.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Cubic.Account;
using Cubic.Business;
using Cubic.GlobalInfo;
using Cubic.Trade;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;
using QuadeRia.Common;
using Cubic.Quotation;

namespace Cubic.StockUCPickedOrderWindow
{
    /// <summary>
    /// this panel is designed for stock order input panel
    /// </summary>
    public class UCStockPanel : WindowBase
    {
        /// <summary>
        /// Defaults to false; because it binds two-way by default, a XAML binding writes back to
        /// its source without needing Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty IsCreditModeProperty =
            DependencyProperty.Register("IsCreditMode", typeof(bool), typeof(UCStockPanel), new FrameworkPropertyMetadata(false,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public bool IsCreditMode
        {
            get { return (bool)GetValue(IsCreditModeProperty); }
            set { SetValue(IsCreditModeProperty, value); }
        }
        public event PropertyChangedHandler IsCreditModeChanged;

        public static readonly DependencyProperty ExpressionMarkProperty = DependencyProperty.Register("ExpressionMark", typeof(string), typeof(UCStockPanel), new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public string ExpressionMark
        {
            get { return (string)GetValue(ExpressionMarkProperty); }
            set { SetValue(ExpressionMarkProperty, value); }
        }
        public event PropertyChangedHandler ExpressionMarkChanged;

        /// <summary>
        /// The default is a space character, not '\0', so code that checks for an unset exchange
        /// must compare against ' '.
        /// </summary>
        public static readonly DependencyProperty ExchIDProperty =
            DependencyProperty.Register("ExchID", typeof(char), typeof(UCStockPanel), new FrameworkPropertyMetadata(' ',
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public char ExchID
        {
            get { return (char)GetValue(ExchIDProperty); }
            set { SetValue(ExchIDProperty, value); }
        }
        public event PropertyChangedHandler ExchIDChanged;

        public static readonly DependencyProperty SymbolIDProperty =
            DependencyProperty.Register("SymbolID", typeof(string), typeof(UCStockPanel), new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }
        public event PropertyChangedHandler SymbolIDChanged;

        // Using a DependencyProperty as the backing store for Amount.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty AmountProperty =
            DependencyProperty.Register("Amount", typeof(double), typeof(UCStockPanel), new FrameworkPropertyMetadata(0d,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public double Amount
        {
            get { return (double)GetValue(AmountProperty); }
            set { SetValue(AmountProperty, value); }
        }
        public event PropertyChangedHandler AmountChanged;

        public static readonly DependencyProperty PriceProperty =
            DependencyProperty.Register("Price", typeof(double), typeof(UCStockPanel), new FrameworkPropertyMetadata(0d,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public double Price
        {
            get { return (double)GetValue(PriceProperty); }
            set { SetValue(PriceProperty, value); }
        }
        public event PropertyChangedHandler PriceChanged;

        public static readonly DependencyProperty OrderPriceProperty =
            DependencyProperty.Register("OrderPrice", typeof(double), typeof(UCStockPanel), new FrameworkPropertyMetadata(0d,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public double OrderPrice
        {
            get { return (double)GetValue(OrderPriceProperty); }
            set { SetValue(OrderPriceProperty, value); }
        }
        public event PropertyChangedHandler OrderPriceChanged;

        /// <summary>
        /// A char flag that defaults to a space. GetTotalQty passes it with Price and BSFlag to
        /// Cubic.Trade.OrderPrice.GetPrice to pick the price used for the quantity estimate.
        /// </summary>
        public static readonly DependencyProperty MktPriceProperty =
            DependencyProperty.Register("MktPrice", typeof(char), typeof(UCStockPanel), new FrameworkPropertyMetadata(' ',
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public char MktPrice
        {
            get { return (char)GetValue(MktPriceProperty); }
            set { SetValue(MktPriceProperty, value); }
        }
        public event PropertyChangedHandler MktPriceChanged;

        /// <summary>
        /// Defaults to 'B'. UCStockPanel_BSFlagChanged compares only against 'B', so every other
        /// char, including lowercase 'b', takes the other filter branch.
        /// </summary>
        public static readonly DependencyProperty BSFlagProperty =
            DependencyProperty.Register("BSFlag", typeof(char), typeof(UCStockPanel), new FrameworkPropertyMetadata('B',
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public char BSFlag
        {
            get { return (char)GetValue(BSFlagProperty); }
            set { SetValue(BSFlagProperty, value); }
        }

        public event PropertyChangedHandler BSFlagChanged;

        /// <summary>
        /// Its default, Visible, is the opposite of LimitPriceVisibility's Collapsed, so the panel
        /// starts with one of the pair shown and the other hidden. Nothing in this class switches
        /// either of them.
        /// </summary>
        public static readonly DependencyProperty MktPriceVisibilityProperty =
            DependencyProperty.Register("MktPriceVisibility", typeof(Visibility), typeof(UCStockPanel), new FrameworkPropertyMetadata(Visibility.Visible,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public Visibility MktPriceVisibility
        {
            get { return (Visibility)GetValue(MktPriceVisibilityProperty); }
            set { SetValue(MktPriceVisibilityProperty, value); }
        }
        public event PropertyChangedHandler MktPriceVisibilityChanged;

        public static readonly DependencyProperty LimitPriceVisibilityProperty =
            DependencyProperty.Register("LimitPriceVisibility", typeof(Visibility), typeof(UCStockPanel), new FrameworkPropertyMetadata(Visibility.Collapsed,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public Visibility LimitPriceVisibility
        {
            get { return (Visibility)GetValue(LimitPriceVisibilityProperty); }
            set { SetValue(LimitPriceVisibilityProperty, value); }
        }
        public event PropertyChangedHandler LimitPriceVisibilityChanged;

        /// <summary>
        /// Despite its name, this property holds a Visibility rather than a bool, and unlike the
        /// other properties it has no matching changed event.
        /// </summary>
        public static readonly DependencyProperty IsDetailButtonShowProperty =
            DependencyProperty.Register("IsDetailButtonShow", typeof(Visibility), typeof(UCStockPanel), new FrameworkPropertyMetadata(Visibility.Collapsed,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public Visibility IsDetailButtonShow
        {
            get { return (Visibility)GetValue(IsDetailButtonShowProperty); }
            set { SetValue(IsDetailButtonShowProperty, value); }
        }

        /// <summary>
        /// Holds an AccountInfo object, not an identifier. GetTotalQty can only produce a result
        /// when the object is an SAccountInfo.
        /// </summary>
        public static readonly DependencyProperty AcctIDProperty =
            DependencyProperty.Register("AcctID", typeof(AccountInfo), typeof(UCStockPanel), new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public AccountInfo AcctID
        {
            get { return (AccountInfo)GetValue(AcctIDProperty); }
            set { SetValue(AcctIDProperty, value); }
        }
        public event PropertyChangedHandler AcctIDChanged;

        /// <summary>
        /// UCStockPanel_BSFlagChanged replaces this collection with a new instance each time
        /// instead of editing it in place, so bound lists pick up the change through the property
        /// itself.
        /// </summary>
        public static readonly DependencyProperty OrderTypeDetailFlagDataSourceProperty =
            DependencyProperty.Register("OrderTypeDetailFlagDataSource", typeof(ObservableCollection<GlobalConst>), typeof(UCStockPanel), new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public ObservableCollection<GlobalConst> OrderTypeDetailFlagDataSource
        {
            get { return (ObservableCollection<GlobalConst>)GetValue(OrderTypeDetailFlagDataSourceProperty); }
            set { SetValue(OrderTypeDetailFlagDataSourceProperty, value); }
        }
        public event PropertyChangedHandler OrderTypeDetailFlagDataSourceChanged;
        /// <summary>
        /// Rebuilding OrderTypeDetailFlagDataSource does not touch this value, so it keeps whatever
        /// it held before BSFlag changed.
        /// </summary>
        public static readonly DependencyProperty OrderTypeDetailFlagProperty =
            DependencyProperty.Register("OrderTypeDetailFlag", typeof(string), typeof(UCStockPanel), new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public string OrderTypeDetailFlag
        {
            get { return (string)GetValue(OrderTypeDetailFlagProperty); }
            set { SetValue(OrderTypeDetailFlagProperty, value); }
        }
        public event PropertyChangedHandler OrderTypeDetailFlagChanged;

        public UCStockPanel()
        {
            // The XAML content must be loaded before the early return below, so the designer and
            // non-UI-thread construction still get the visual tree.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("UCStockPanel.xaml", UriKind.Relative));
            // In design mode or off the main thread the constructor stops here: no handler is
            // attached and OrderTypeDetailFlagDataSource stays null.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }
            BSFlagChanged += UCStockPanel_BSFlagChanged;
            // This direct call fills the list for the default side 'B' at once, rather than
            // waiting until BSFlag first changes.
            UCStockPanel_BSFlagChanged();
        }

        /// <summary>
        /// Builds the list from the full "OrderTypeDetailFlag" constant list. For 'B' it keeps
        /// items whose InteriorId is "10", "11" or "13", and for any other side "10", "12" or "14",
        /// so "10" is offered on both sides. For example, with BSFlag 'S' an item with InteriorId
        /// "11" is dropped and one with "12" is kept.
        /// </summary>
        private void UCStockPanel_BSFlagChanged()
        {
            var items = GlobalConst.GetGlobalConstDataList("OrderTypeDetailFlag");
            if (BSFlag == 'B')
            {
                items = items.Where(x => x.InteriorId == "10" || x.InteriorId == "11" || x.InteriorId == "13").ToList();
            }
            else
            {
                items = items.Where(x => x.InteriorId == "10" || x.InteriorId == "12" || x.InteriorId == "14").ToList();
            }
            OrderTypeDetailFlagDataSource = new ObservableCollection<GlobalConst>(items);
        }

        /// <summary>
        /// Each get returns a new lambda. The lambda reads AcctID, SymbolID, BSFlag, MktPrice and
        /// Price when it is invoked, not when it is created, so a caller holding the delegate
        /// always sees the panel's current inputs. The tuple holds a success flag, the estimated
        /// quantity, the symbol's LowBuyQtyLimit, then a constant 0 and a constant false.
        /// </summary>
        public Func<Tuple<bool, long, long, long, bool>> GetTotalQty
        {
            get
            {
                return () =>
                {
                    // The as cast yields null both when AcctID is null and when it holds an
                    // AccountInfo that is not an SAccountInfo. Either case returns the all-empty
                    // failure tuple (false, 0, 0, 0, false).
                    SAccountInfo currentAcct = AcctID as SAccountInfo;
                    if (currentAcct == null)
                    {
                        return new Tuple<bool, long, long, long, bool>(false, 0, 0, 0, false);
                    }
                    // An unknown or unset SymbolID yields a null symbol, which returns the same
                    // failure tuple as a missing account.
                    SymbolBase symbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
                    if (symbol == null)
                    {
                        return new Tuple<bool, long, long, long, bool>(false, 0, 0, 0, false);
                    }
                    // The full Cubic.Trade prefix is required because, inside this class, the bare
                    // name OrderPrice resolves to the panel's own double property, and GetPrice
                    // could not be called on it.
                    long availAmt = currentAcct.GetStockEstimateQty(BSFlag, symbol, Cubic.Trade.OrderPrice.GetPrice(symbol, MktPrice, Price, BSFlag));

                    // LowBuyQtyLimit is returned whatever the side, including when BSFlag is not
                    // 'B'.
                    return new Tuple<bool, long, long, long, bool>(true, availAmt, symbol.LowBuyQtyLimit, 0, false);
                };
            }
        }
    }
}
