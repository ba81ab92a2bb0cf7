/*
 * A WPF panel for a quick stock order window: it loads its layout from StockPanel.xaml and exposes
 * bindable order fields (exchange code, symbol, quantity, price, market-price flag, buy/sell flag)
 * along with three Visibility settings. Every field is a dependency property registered with
 * BindsTwoWayByDefault and Journal, and all of them share
 * ControlBase.DefaultPropertyChangedCallback. The constructor subscribes the panel to its own
 * SymbolIDChanged event. When that event is raised, the new symbol is looked up in
 * QuotationCenter.QuotCenter and the symbol's exchange code is copied into ExchID. Because ExchID
 * binds two-way by default, a bound source sees that update as well.
 */
namespace Cubic.StockShortCutOrderWindow
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Cubic.Quotation;
    using Cubic.Wizard;

    using QuadeRia.Common.Helpers;

    using Connection;

    ///<summary>
    /// 快速下單視窗 主要內容
    ///</summary>
    public class StockPanel : WindowBase
    {
        #region Dependency

        /// <summary>
        /// 商品的市場別 DependencyProperty
        /// </summary>
        public static readonly DependencyProperty ExchIDProperty =
            DependencyProperty.Register(
            "ExchID", typeof(char), typeof(StockPanel),
            new FrameworkPropertyMetadata(
            ' ',
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 商品的代號 DependencyProperty
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty =
            DependencyProperty.Register(
            "SymbolID", typeof(string), typeof(StockPanel),
            new FrameworkPropertyMetadata(
            null,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 數量
        /// </summary>
        public static readonly DependencyProperty AmountProperty =
            DependencyProperty.Register(
            "Amount", typeof(double), typeof(StockPanel),
            new FrameworkPropertyMetadata(
            0.0,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 價格
        /// </summary>
        public static readonly DependencyProperty PriceProperty =
            DependencyProperty.Register(
            "Price", typeof(double), typeof(StockPanel),
            new FrameworkPropertyMetadata(
            0.0,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// MKT價格
        /// </summary>
        public static readonly DependencyProperty MktPriceProperty =
            DependencyProperty.Register(
            "MktPrice", typeof(char), typeof(StockPanel),
            new FrameworkPropertyMetadata(
            ' ',
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 買賣別
        /// </summary>
        public static readonly DependencyProperty BSFlagProperty =
            DependencyProperty.Register(
            "BSFlag", typeof(char), typeof(StockPanel),
            new FrameworkPropertyMetadata(
            'B',
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 市價設定Visiblity
        /// </summary>
        public static readonly DependencyProperty MktPriceVisibilityProperty =
            DependencyProperty.Register(
            "MktPriceVisibility", typeof(Visibility), typeof(StockPanel),
            new FrameworkPropertyMetadata(
            Visibility.Visible,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 限價設定Visiblity DependencyProperty
        /// </summary>
        public static readonly DependencyProperty LimitPriceVisibilityProperty =
            DependencyProperty.Register(
            "LimitPriceVisibility", typeof(Visibility), typeof(StockPanel),
            new FrameworkPropertyMetadata(
            Visibility.Collapsed,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 是否傳入Button or 切換Button
        /// </summary>
        public static readonly DependencyProperty IsDetailButtonShowProperty =
            DependencyProperty.Register(
            "IsDetailButtonShow", typeof(Visibility), typeof(StockPanel),
            new FrameworkPropertyMetadata(
            Visibility.Collapsed,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
            ControlBase.DefaultPropertyChangedCallback));
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="StockPanel"/> class.
        /// </summary>
        public StockPanel()
        {
            // Builds the visual tree from StockPanel.xaml, resolved through XamlHelper as a
            // relative URI, so elements declared in the XAML exist before anything in the panel
            // uses them.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("StockPanel.xaml", UriKind.Relative));

            // Subscribes only after the layout is loaded, so the handler runs just for symbol
            // changes that happen after construction. The default SymbolID of null never reaches
            // it.
            this.SymbolIDChanged += new PropertyChangedHandler(StockPanel_SymbolIDChanged);
        }

        /// <summary>
        /// New Symbol是否已加入Center，若沒有表示市場不相同 則不更新市場別
        /// </summary>
        private void StockPanel_SymbolIDChanged()
        {
            //若SymbolID 為null 則跳出
            if (string.IsNullOrWhiteSpace(this.SymbolID))
            {
                // IsNullOrWhiteSpace treats null, "" and whitespace-only symbols alike. In each of
                // these cases ExchID keeps its previous value, so clearing the symbol does not
                // reset the exchange code.
                return;
            }

            // Resolves the text symbol to a SymbolBase through the shared quotation center. That
            // lookup is the only source this panel uses for the exchange code.
            SymbolBase stock = QuotationCenter.QuotCenter.GetSymbol(this.SymbolID);
            //若商品為null表示對照台 與 前端帶入商品市場地區不同 則跳出
            if (stock == null)
            {
                // A null result means the quotation center has no such symbol. ExchID is left
                // unchanged rather than cleared, so the panel keeps whatever exchange code it
                // already had.
                return;
            }

            // Writing ExchID goes through SetValue, so two-way bindings on ExchID receive the
            // symbol's exchange code. For example, if the panel holds ' ' and the symbol's ExchID
            // differs, the panel and its bound source both take the symbol's value.
            this.ExchID = stock.ExchID;
        }

        /// <summary>
        /// 市場別代碼
        /// </summary>
        public char ExchID
        {
            get
            {
                // The unboxing cast is valid because the property is registered as char with a
                // default of ' ', so it never returns null.
                return (char)base.GetValue(StockPanel.ExchIDProperty);
            }

            set
            {
                // WPF bindings and styles write through SetValue directly and skip this wrapper.
                // Any logic placed here would not run for bound updates, so reactions belong in
                // the change callback or the events instead.
                base.SetValue(StockPanel.ExchIDProperty, value);
            }
        }

        /// <summary>
        /// 市場別代碼改變時發動
        /// </summary>
        public event PropertyChangedHandler ExchIDChanged;

        /// <summary>
        /// 商品代號
        /// </summary>
        public string SymbolID
        {
            get
            {
                // This returns null until a symbol is assigned, because null is the registered
                // default. Code that reads SymbolID has to handle that case, as
                // StockPanel_SymbolIDChanged does.
                return (string)base.GetValue(StockPanel.SymbolIDProperty);
            }

            set
            {
                // Assigning the same string again does not count as a change in the dependency
                // property system, so the exchange lookup is not repeated for a duplicate symbol.
                base.SetValue(StockPanel.SymbolIDProperty, value);
            }
        }

        /// <summary>
        /// 當SymbolID改變時發動
        /// </summary>
        public event PropertyChangedHandler SymbolIDChanged;

        /// <summary>
        /// 數量
        /// </summary>
        public double Amount
        {
            get
            {
                // The default is 0.0, and no range check exists here, so zero, negative or
                // fractional quantities pass through unchanged.
                return (double)base.GetValue(StockPanel.AmountProperty);
            }

            set
            {
                base.SetValue(StockPanel.AmountProperty, value);
            }
        }

        /// <summary>
        /// 數量改變時發動
        /// </summary>
        public event PropertyChangedHandler AmountChanged;

        /// <summary>
        /// 價格
        /// </summary>
        public double Price
        {
            get
            {
                // Price also defaults to 0.0 and is stored unvalidated. Any limit-versus-market
                // interpretation is left to whatever reads it.
                return (double)base.GetValue(StockPanel.PriceProperty);
            }

            set
            {
                base.SetValue(StockPanel.PriceProperty, value);
            }
        }

        /// <summary>
        /// 價格改變時發動
        /// </summary>
        public event PropertyChangedHandler PriceChanged;

        /// <summary>
        /// MKT價格
        /// </summary>
        public char MktPrice
        {
            get
            {
                // The default is a space character, the same registered default as ExchID.
                return (char)base.GetValue(StockPanel.MktPriceProperty);
            }

            set
            {
                base.SetValue(StockPanel.MktPriceProperty, value);
            }
        }

        /// <summary>
        /// 市價(MKT)改變時發生
        /// </summary>
        public event PropertyChangedHandler MktPriceChanged;

        /// <summary>
        /// 買賣別
        /// </summary>
        public char BSFlag
        {
            get
            {
                // Defaults to 'B', so a freshly created panel starts with that buy/sell flag
                // unless a binding or caller sets another value.
                return (char)base.GetValue(StockPanel.BSFlagProperty);
            }

            set
            {
                base.SetValue(StockPanel.BSFlagProperty, value);
            }
        }

        /// <summary>
        /// 買賣別改變時發動
        /// </summary>
        public event PropertyChangedHandler BSFlagChanged;

        /// <summary>
        /// 市價設定Visiblity
        /// </summary>
        public Visibility MktPriceVisibility
        {
            get
            {
                // Defaults to Visible. MktPriceVisibility and LimitPriceVisibility are independent
                // properties, and nothing in this class keeps them opposite to each other.
                return (Visibility)base.GetValue(StockPanel.MktPriceVisibilityProperty);
            }

            set
            {
                base.SetValue(StockPanel.MktPriceVisibilityProperty, value);
            }
        }

        /// <summary>
        /// 市價設定Visiblity改變時發動
        /// </summary>
        public event PropertyChangedHandler MktPriceVisibilityChanged;

        /// <summary>
        /// 限價設定Visiblity
        /// </summary>
        public Visibility LimitPriceVisibility
        {
            get
            {
                // Defaults to Collapsed, the opposite of MktPriceVisibility's default. Callers
                // that switch between the two modes must set both properties themselves.
                return (Visibility)base.GetValue(StockPanel.LimitPriceVisibilityProperty);
            }

            set
            {
                base.SetValue(StockPanel.LimitPriceVisibilityProperty, value);
            }
        }

        /// <summary>
        /// 限價設定Visiblity更新時發動
        /// </summary>
        public event PropertyChangedHandler LimitPriceVisibilityChanged;

        /// <summary>
        /// 是否傳入Button or 切換Button
        /// </summary>
        public Visibility IsDetailButtonShow
        {
            get
            {
                // The value is a Visibility rather than a bool, so bindings must supply Visible,
                // Hidden or Collapsed. The default is Collapsed.
                return (Visibility)base.GetValue(StockPanel.IsDetailButtonShowProperty); 
            }

            set
            {
                base.SetValue(StockPanel.IsDetailButtonShowProperty, value);
            }
        }
    }
}
