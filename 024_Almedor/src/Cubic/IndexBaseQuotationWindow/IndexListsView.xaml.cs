/*
 * Shows a fixed set of Shanghai and Shenzhen index quotes in a window whose layout is loaded from
 * IndexListsView.xaml. Each index is held in a SymbolBase dependency property, so the XAML can
 * bind to it. On the window's first activation, SubscribeSymbol looks up each index by its code
 * through QuotationCenter.QuotCenter, stores it in the matching property, and subscribes it
 * through one shared SubscribeProxy that asks only for close price and latest price. The
 * properties are always set before the subscribe call. OnDispose releases that proxy once, when
 * the window is torn down.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using Cubic.Connection;
using Cubic.Quotation;
using Cubic.Wizard;
using Cubic.Business;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;

namespace Cubic.IndexBaseQuotationWindow
{
    /// <summary>
    /// 指数行情板块
    /// </summary>
    public class IndexListsView : WindowBase
    {
        /// <summary>
        /// The constructor only loads the XAML. It does not look up or subscribe to any data, so
        /// the window can be built without touching the quotation service.
        /// </summary>
        public IndexListsView()
        {
            // The markup is loaded by a relative URI resolved through XamlHelper, not by a
            // generated InitializeComponent. The XAML file must therefore sit where that helper
            // resolves "IndexListsView.xaml", or loading fails at construction time.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("IndexListsView.xaml", UriKind.Relative));
        }

        /// <summary>
        /// 窗口第一次激活时触发
        /// </summary>
        protected override void OnFirstActived()
        {
            // The base handling runs first, so whatever WindowBase does on first activation is
            // done before any subscription starts.
            base.OnFirstActived();

            // SubscribeSymbol is private and is called only from here. Subscriptions therefore
            // start on the first activation rather than at construction, and a window that is
            // never activated never subscribes.
            SubscribeSymbol();
        }

        #region 订阅

        /// <summary>
        /// 订阅合约信息
        /// </summary>
        private void SubscribeSymbol()
        {
            //上证指数
            SZZS = QuotationCenter.QuotCenter.GetSymbol("0000001");
            // The lookup result is stored in the property before the null check. A code that
            // cannot be found leaves the property null, which bindings see as no value, and no
            // subscription is sent for it.
            if (SZZS != null)
            {
                // SubscribeAsync returns without waiting. Quote data for the symbol arrives after
                // this method has finished. The property already holds the symbol object, so
                // anything bound to it is in place by then.
                SubProxy.SubscribeAsync(SZZS);
            }
            //国债指数
            GZZS = QuotationCenter.QuotCenter.GetSymbol("0000012");
            // Same pattern as the first index: store the lookup result, then subscribe only if a
            // symbol was found.
            if (GZZS != null)
            {
                // Every subscription goes through the same SubProxy instance. Disposing that proxy
                // in OnDispose is the single place where all of them are released together.
                SubProxy.SubscribeAsync(GZZS);
            }
            //企债指数
            QZZS = QuotationCenter.QuotCenter.GetSymbol("0000013");
            // This call, and the next four, pass the looked-up symbol to SubscribeAsync without a
            // null check, unlike the entries before and after them.
            SubProxy.SubscribeAsync(QZZS);
            //基金指数
            JJZS = QuotationCenter.QuotCenter.GetSymbol("0000011");
            // The lookup result is written to the JJZS property first and then handed to the
            // shared proxy.
            SubProxy.SubscribeAsync(JJZS);
            //上证50指数
            SZ50 = QuotationCenter.QuotCenter.GetSymbol("0000016");
            // The SZ50 property receives its symbol before it is subscribed, so a binding to it
            // sees the object at once.
            SubProxy.SubscribeAsync(SZ50);
            //上证180指数
            SZ180 = QuotationCenter.QuotCenter.GetSymbol("0000010");
            // The SZ180 symbol is subscribed through the same proxy, with the same two-field
            // request as the others.
            SubProxy.SubscribeAsync(SZ180);
            //上证380指数
            SZ380 = QuotationCenter.QuotCenter.GetSymbol("0000009");
            // SZ380 is the last of the Shanghai-side entries looked up in this method.
            SubProxy.SubscribeAsync(SZ380);
            //深证成指
            SZCZ = QuotationCenter.QuotCenter.GetSymbol("1399001");
            // The Shenzhen-side lookups from here on each check for null before subscribing.
            if (SZCZ != null)
            {
                // The SZCZ symbol is subscribed only when the lookup found it.
                SubProxy.SubscribeAsync(SZCZ);
            }
            //深证A指
            CFAZ = QuotationCenter.QuotCenter.GetSymbol("1399002");
            // CFAZ follows the same store-then-check order.
            if (CFAZ != null)
            {
                // The subscription is made only when CFAZ is non-null.
                SubProxy.SubscribeAsync(CFAZ);
            }
            //深证B指
            CFBZ = QuotationCenter.QuotCenter.GetSymbol("1399003");
            // CFBZ follows the same store-then-check order.
            if (CFBZ != null)
            {
                // The subscription is made only when CFBZ is non-null.
                SubProxy.SubscribeAsync(CFBZ);
            }
            //中小板指
            ZXBZ = QuotationCenter.QuotCenter.GetSymbol("1399005");
            // ZXBZ follows the same store-then-check order.
            if (ZXBZ != null)
            {
                // The subscription is made only when ZXBZ is non-null.
                SubProxy.SubscribeAsync(ZXBZ);
            }
            //创业板指
            CYBZ = QuotationCenter.QuotCenter.GetSymbol("1399006");
            // CYBZ follows the same store-then-check order.
            if (CYBZ != null)
            {
                // The subscription is made only when CYBZ is non-null.
                SubProxy.SubscribeAsync(CYBZ);
            }
            //深证综指
            SZZZ = QuotationCenter.QuotCenter.GetSymbol("1399106");
            // SZZZ is the last index. The order of lookups has no effect on the result, because
            // each one writes only its own property.
            if (SZZZ != null)
            {
                // After this call, all symbols that passed their check, plus the five unguarded
                // ones, are registered on SubProxy.
                SubProxy.SubscribeAsync(SZZZ);
            }
        }

        /// <summary>
        /// 需要订阅的字段集合
        /// </summary>
        private static SymbolField[] SubscribeFields = new SymbolField[]{
                SymbolField.ClosePrice,
                SymbolField.KnockPrice
            };
        /// <summary>
        /// This instance field initializer reads the static SubscribeFields array. Static fields
        /// are initialized before any instance exists, so the array is already filled when the
        /// proxy is built. The proxy is created per window, and every subscription in this window
        /// requests only ClosePrice and KnockPrice.
        /// </summary>
        private SubscribeProxy SubProxy = new SubscribeProxy(SubscribeFields);

        #endregion

        #region CubicProperty

        #region DependencyProperty

        /// <summary>
        /// SZZS依赖属性
        /// </summary>
        public static readonly DependencyProperty SZZSProperty =
            DependencyProperty.Register("SZZS", typeof(SymbolBase), typeof(IndexListsView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// GZZS依赖属性
        /// </summary>
        public static readonly DependencyProperty GZZSProperty =
            DependencyProperty.Register("GZZS", typeof(SymbolBase), typeof(IndexListsView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// QZZS依赖属性
        /// </summary>
        public static readonly DependencyProperty QZZSProperty =
            DependencyProperty.Register("QZZS", typeof(SymbolBase), typeof(IndexListsView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// JJZS依赖属性
        /// </summary>
        public static readonly DependencyProperty JJZSProperty =
            DependencyProperty.Register("JJZS", typeof(SymbolBase), typeof(IndexListsView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// SZ50依赖属性
        /// </summary>
        public static readonly DependencyProperty SZ50Property =
            DependencyProperty.Register("SZ50", typeof(SymbolBase), typeof(IndexListsView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// SZ180依赖属性
        /// </summary>
        public static readonly DependencyProperty SZ180Property =
            DependencyProperty.Register("SZ180", typeof(SymbolBase), typeof(IndexListsView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// SZ380依赖属性
        /// </summary>
        public static readonly DependencyProperty SZ380Property =
            DependencyProperty.Register("SZ380", typeof(SymbolBase), typeof(IndexListsView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// SZCZ依赖属性
        /// </summary>
        public static readonly DependencyProperty SZCZProperty =
            DependencyProperty.Register("SZCZ", typeof(SymbolBase), typeof(IndexListsView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// CFAZ依赖属性
        /// </summary>
        public static readonly DependencyProperty CFAZProperty =
            DependencyProperty.Register("CFAZ", typeof(SymbolBase), typeof(IndexListsView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// CFBZ依赖属性
        /// </summary>
        public static readonly DependencyProperty CFBZProperty =
            DependencyProperty.Register("CFBZ", typeof(SymbolBase), typeof(IndexListsView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// ZXBZ依赖属性
        /// </summary>
        public static readonly DependencyProperty ZXBZProperty =
            DependencyProperty.Register("ZXBZ", typeof(SymbolBase), typeof(IndexListsView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// CYBZ依赖属性
        /// </summary>
        public static readonly DependencyProperty CYBZProperty =
            DependencyProperty.Register("CYBZ", typeof(SymbolBase), typeof(IndexListsView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// SZZZ依赖属性
        /// </summary>
        public static readonly DependencyProperty SZZZProperty =
            DependencyProperty.Register("SZZZ", typeof(SymbolBase), typeof(IndexListsView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        #endregion

        #region CLR属性

        /// <summary>
        /// 上证指数
        /// </summary>
        public SymbolBase SZZS
        {
            // Like the other CLR wrappers below, this getter only casts the value held by the
            // dependency property. There is no separate backing field, so XAML bindings and code
            // always see the same value.
            get { return (SymbolBase)GetValue(SZZSProperty); }
            set
            {
                // The setter goes through SetValue, so the registered metadata applies to
                // assignments made in SubscribeSymbol. That metadata includes two-way binding by
                // default and ControlBase.DefaultPropertyChangedCallback.
                SetValue(SZZSProperty, value);
            }
        }

        /// <summary>
        /// 国债指数
        /// </summary>
        public SymbolBase GZZS
        {
            // The GZZS wrapper follows the same GetValue/SetValue pattern, reading the value
            // stored by GZZSProperty.
            get { return (SymbolBase)GetValue(GZZSProperty); }
            set
            {
                SetValue(GZZSProperty, value);
            }
        }

        /// <summary>
        /// 企债指数
        /// </summary>
        public SymbolBase QZZS
        {
            // The QZZS wrapper reads QZZSProperty. It can hold null only if the lookup found
            // nothing, since that entry is not guarded.
            get { return (SymbolBase)GetValue(QZZSProperty); }
            set
            {
                SetValue(QZZSProperty, value);
            }
        }

        /// <summary>
        /// 基金指数
        /// </summary>
        public SymbolBase JJZS
        {
            get { return (SymbolBase)GetValue(JJZSProperty); }
            set
            {
                SetValue(JJZSProperty, value);
            }
        }

        /// <summary>
        /// 上证50指数
        /// </summary>
        public SymbolBase SZ50
        {
            get { return (SymbolBase)GetValue(SZ50Property); }
            set
            {
                SetValue(SZ50Property, value);
            }
        }

        /// <summary>
        /// 上证180指数
        /// </summary>
        public SymbolBase SZ180
        {
            get { return (SymbolBase)GetValue(SZ180Property); }
            set
            {
                SetValue(SZ180Property, value);
            }
        }

        /// <summary>
        /// 上证380指数
        /// </summary>
        public SymbolBase SZ380
        {
            get { return (SymbolBase)GetValue(SZ380Property); }
            set
            {
                SetValue(SZ380Property, value);
            }
        }

        /// <summary>
        /// 深证成指
        /// </summary>
        public SymbolBase SZCZ
        {
            // The SZCZ wrapper exposes the first Shenzhen-side symbol stored by SubscribeSymbol.
            get { return (SymbolBase)GetValue(SZCZProperty); }
            set
            {
                SetValue(SZCZProperty, value);
            }
        }

        /// <summary>
        /// 深证A指
        /// </summary>
        public SymbolBase CFAZ
        {
            get { return (SymbolBase)GetValue(CFAZProperty); }
            set
            {
                SetValue(CFAZProperty, value);
            }
        }

        /// <summary>
        /// 深证B指
        /// </summary>
        public SymbolBase CFBZ
        {
            get { return (SymbolBase)GetValue(CFBZProperty); }
            set
            {
                SetValue(CFBZProperty, value);
            }
        }

        /// <summary>
        /// 中小板指
        /// </summary>
        public SymbolBase ZXBZ
        {
            get { return (SymbolBase)GetValue(ZXBZProperty); }
            set
            {
                SetValue(ZXBZProperty, value);
            }
        }

        /// <summary>
        /// 创业板指
        /// </summary>
        public SymbolBase CYBZ
        {
            get { return (SymbolBase)GetValue(CYBZProperty); }
            set
            {
                SetValue(CYBZProperty, value);
            }
        }

        /// <summary>
        /// 深证综指
        /// </summary>
        public SymbolBase SZZZ
        {
            // The SZZZ wrapper is the last of the thirteen properties, each backed by its own
            // registered dependency property.
            get { return (SymbolBase)GetValue(SZZZProperty); }
            set
            {
                SetValue(SZZZProperty, value);
            }
        }

        #endregion

        #region 属性事件

        /// <summary>
        /// SZZS属性更改事件
        /// </summary>
        public event PropertyChangedHandler SZZSChanged;

        /// <summary>
        /// GZZS属性更改事件
        /// </summary>
        public event PropertyChangedHandler GZZSChanged;

        /// <summary>
        /// QZZS属性更改事件
        /// </summary>
        public event PropertyChangedHandler QZZSChanged;

        /// <summary>
        /// JJZS属性更改事件
        /// </summary>
        public event PropertyChangedHandler JJZSChanged;

        /// <summary>
        /// SZ50属性更改事件
        /// </summary>
        public event PropertyChangedHandler SZ50Changed;

        /// <summary>
        /// SZ180属性更改事件
        /// </summary>
        public event PropertyChangedHandler SZ180Changed;

        /// <summary>
        /// SZ380属性更改事件
        /// </summary>
        public event PropertyChangedHandler SZ380Changed;

        /// <summary>
        /// SZCZ属性更改事件
        /// </summary>
        public event PropertyChangedHandler SZCZChanged;

        /// <summary>
        /// CFAZ属性更改事件
        /// </summary>
        public event PropertyChangedHandler CFAZChanged;

        /// <summary>
        /// CFBZ属性更改事件
        /// </summary>
        public event PropertyChangedHandler CFBZChanged;

        /// <summary>
        /// ZXBZ属性更改事件
        /// </summary>
        public event PropertyChangedHandler ZXBZChanged;

        /// <summary>
        /// CYBZ属性更改事件
        /// </summary>
        public event PropertyChangedHandler CYBZChanged;

        /// <summary>
        /// SZZZ属性更改事件
        /// </summary>
        public event PropertyChangedHandler SZZZChanged;
        #endregion

        #endregion

        #region 重写方法
        /// <summary>
        /// Releases the window's subscriptions. Since only SubscribeSymbol registers anything with
        /// SubProxy, disposing the proxy covers every index this window subscribed.
        /// </summary>
        public override void OnDispose()
        {
            // The base disposal runs before the proxy is released.
            base.OnDispose();
            // The null test covers a second call after SubProxy has been set to null. The
            // IsDisposed test skips a proxy that has already been disposed by some other path.
            if (SubProxy != null && !SubProxy.IsDisposed)
            {
                // Disposing the proxy ends the subscriptions made in SubscribeSymbol. No
                // per-symbol unsubscribe is done.
                SubProxy.Dispose();
                // Clearing the field makes any repeated OnDispose call fall through the null check
                // instead of touching the disposed proxy.
                SubProxy = null;
            }
        }
        #endregion

    }
}
