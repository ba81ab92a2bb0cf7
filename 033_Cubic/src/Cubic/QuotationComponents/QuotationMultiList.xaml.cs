/*
 * Keeps a tabbed quote window's exchange, security-type and trade-type filters in dependency
 * properties and reloads the embedded quote list whenever the selected tab changes. The
 * constructor loads the XAML, finds the tab control and the QuotationListWin by name, sets the tab
 * 1 filters and reads the Hong Kong quotation setting. The tab handler rewrites the filters from
 * the selected index and then calls Reload on the list. Each filter and flag is exposed as a
 * property that binds two-way by default, so the XAML can bind to it.
 */
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Windows = System.Windows;
using TabControl = System.Windows.Controls.TabControl;
using System.Windows.Interop;
using Cubic.Business;
using Cubic.CommonComponents;
using Cubic.Quotation;
using Cubic.Config;
using Cubic.Config.User;
using Cubic.Config.Parameter;


namespace Cubic.QuotationComponents
{
    /// <summary>
    /// Window with tabs that sets the exchange and security-type filters on the embedded quote list
    /// and reloads it when the tab changes.
    /// </summary>
    public class QuotationMultiList : WindowBase
    {
        public QuotationMultiList()
        {
            // The XAML must be loaded first, because the named elements looked up below exist only
            // after LoadComponent has run.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("QuotationMultiList.xaml", UriKind.Relative));
            // In the designer or off the main thread, the constructor stops after loading XAML.
            // Tab handling, the list reference and the Hong Kong setting stay unset.
            if (ViewHelper.IsInDesignMode == true || ApplicaionHelper.IsInMainThread == false)
            {
                return;
            }
            MyTabControl = this.GetElementByName<TabControl>("myControl");
            // SelectionChanged is a routed event, so a selection change in a selector nested
            // inside a tab also bubbles up to this handler and causes a Reload.
            MyTabControl.SelectionChanged += MyTabControl_SelectionChanged;
            // The starting filter matches tab 1, exchange HuAorShenA with type A0orC0.
            MyExchange = Exchange.HuAorShenA;
            MyStkType = QuotationListStkType.A0orC0;
            // This is the list that every tab change reloads. Later code uses this reference, so
            // the lookup must succeed for tab changes to work.
            MyQuotationListWin = this.GetElementByName<QuotationListWin>("listWin");
            HongKongStockSetting hks;
            // hks is filled through the out parameter, and its ShowQuotation flag is the only part
            // used here.
            ConfigTool.GetNodeInGloabalParaConfig<HongKongStockSetting>(out hks);
            // The Hong Kong setting is read once here. Later changes to the global config do not
            // affect an open window.
            HongKongVisibility = hks.ShowQuotation ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// The flag defaults to true and binds two-way by default. Like every property here, it
        /// routes changes through DefaultPropertyChangedCallback.
        /// </summary>
        public bool PopUpOrder
        {
            get { return (bool)GetValue(PopUpOrderProperty); }
            set { SetValue(PopUpOrderProperty, value); }
        }
        public event PropertyChangedHandler PopUpOrderChanged;
        public static readonly DependencyProperty PopUpOrderProperty =
            DependencyProperty.Register("PopUpOrder", typeof(bool), typeof(QuotationMultiList),
            new FrameworkPropertyMetadata(true,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            DefaultPropertyChangedCallback));

        /// <summary>
        /// The flag defaults to true and is registered the same way as PopUpOrder.
        /// </summary>
        public bool ClickOnce
        {
            get { return (bool)GetValue(ClickOnceProperty); }
            set { SetValue(ClickOnceProperty, value); }
        }
        public event PropertyChangedHandler ClickOnceChanged;
        public static readonly DependencyProperty ClickOnceProperty =
            DependencyProperty.Register("ClickOnce", typeof(bool), typeof(QuotationMultiList),
            new FrameworkPropertyMetadata(true,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            DefaultPropertyChangedCallback));


        /// <summary>
        /// Maps the tab index to filters. Exchange and type are set before Reload so the list reads
        /// the new values. An index outside 1 to 9 other than 0 leaves the previous filters in
        /// place.
        /// </summary>
        void MyTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabControl tabc = sender as TabControl;
            // Index 0 is tested with a plain if rather than as part of the else-if chain. Because
            // 0 matches none of the later branches, the result is the same. For example, index 0
            // gives exchange All and type All.
            if (tabc.SelectedIndex == 0)
            {
                MyExchange = Exchange.All;
                MyStkType = QuotationListStkType.All;
            }
            if (tabc.SelectedIndex == 1)
            {
                MyExchange = Exchange.HuAorShenA;
                MyStkType = QuotationListStkType.A0orC0;
            }
            else if (tabc.SelectedIndex == 2)
            {
                MyExchange = Exchange.HuA;
                MyStkType = QuotationListStkType.A0orC0;
            }
            else if (tabc.SelectedIndex == 3)
            {
                MyExchange = Exchange.ShenA;
                MyStkType = QuotationListStkType.A0orC0;
            }
            else if (tabc.SelectedIndex == 4)
            {
                // Example: tab 4 keeps every exchange but narrows the type to C0. Tab 1 also
                // includes A0.
                MyExchange = Exchange.All;
                MyStkType = QuotationListStkType.C0;
            }
            else if (tabc.SelectedIndex == 5)
            {
                MyExchange = Exchange.HuBorShenB;
                MyStkType = QuotationListStkType.A0orC0;
            }
            else if (tabc.SelectedIndex == 6)
            {
                MyExchange = Exchange.All;
                MyStkType = QuotationListStkType.A1;
            }
            else if (tabc.SelectedIndex == 7)
            {
                // Example: after tab 7 and then tab 2, MyTradeType stays A0 while the exchange
                // becomes HuA.
                MyExchange = Exchange.All;
                MyStkType = QuotationListStkType.A6;
                // MyTradeType is assigned only on this tab. The other tabs leave its current value
                // as it is.
                MyTradeType = QuotationListTradeType.A0;
            }
            else if (tabc.SelectedIndex == 8)
            {
                MyExchange = Exchange.All;
                MyStkType = QuotationListStkType.A2orA3orA4;
            }
            else if (tabc.SelectedIndex == 9)
            {
                // Tab 9 is the only tab that selects the GangGu exchange, and it applies no
                // security-type filter.
                MyExchange = Exchange.GangGu;
                MyStkType = QuotationListStkType.All;
            }
            // Reload runs on every tab change, even when the filters stay the same.
            MyQuotationListWin.Reload();
        }
        /// <summary>
        /// Both this property and MyQuotationListWin stay null when the constructor returns early.
        /// The handler that uses them is attached only after the lookups, so in that case it never
        /// runs.
        /// </summary>
        TabControl MyTabControl { get; set; }

        QuotationListWin MyQuotationListWin { get; set; }


        /// <summary>
        /// The default is Exchange.None. The constructor replaces it with HuAorShenA, except in the
        /// designer or off the main thread.
        /// </summary>
        public Exchange MyExchange
        {
            get { return (Exchange)GetValue(MyExchangeProperty); }
            set { SetValue(MyExchangeProperty, value); }
        }
        public event PropertyChangedHandler MyExchangeChanged;
        public static readonly DependencyProperty MyExchangeProperty =
            DependencyProperty.Register("MyExchange", typeof(Exchange), typeof(QuotationMultiList),
            new FrameworkPropertyMetadata(Exchange.None,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            DefaultPropertyChangedCallback));

        /// <summary>
        /// The default is All. The constructor replaces it with A0orC0 on the normal path, so the
        /// default shows only in the designer or off the main thread.
        /// </summary>
        public QuotationListStkType MyStkType
        {
            get { return (QuotationListStkType)GetValue(MyStkTypeProperty); }
            set { SetValue(MyStkTypeProperty, value); }
        }
        public event PropertyChangedHandler MyStkTypeChanged;
        public static readonly DependencyProperty MyStkTypeProperty =
            DependencyProperty.Register("MyStkType", typeof(QuotationListStkType), typeof(QuotationMultiList),
            new FrameworkPropertyMetadata(QuotationListStkType.All,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            DefaultPropertyChangedCallback));

        /// <summary>
        /// The default is All, and tab 7 is the only place that changes it.
        /// </summary>
        public QuotationListTradeType MyTradeType
        {
            get { return (QuotationListTradeType)GetValue(MyTradeTypeProperty); }
            set { SetValue(MyTradeTypeProperty, value); }
        }
        public event PropertyChangedHandler MyTradeTypeChanged;
        public static readonly DependencyProperty MyTradeTypeProperty =
            DependencyProperty.Register("MyTradeType", typeof(QuotationListTradeType), typeof(QuotationMultiList),
            new FrameworkPropertyMetadata(QuotationListTradeType.All,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            DefaultPropertyChangedCallback));

        /// <summary>
        /// The default is Collapsed. It becomes Visible only when the global Hong Kong setting has
        /// ShowQuotation set at construction.
        /// </summary>
        public Visibility HongKongVisibility
        {
            get { return (Visibility)GetValue(HongKongVisibilityProperty); }
            set { SetValue(HongKongVisibilityProperty, value); }
        }
        public event PropertyChangedHandler HongKongVisibilityChanged;
        public static readonly DependencyProperty HongKongVisibilityProperty =
            DependencyProperty.Register("HongKongVisibility", typeof(Visibility), typeof(QuotationMultiList),
            new FrameworkPropertyMetadata(Visibility.Collapsed,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            DefaultPropertyChangedCallback));
    }
}
