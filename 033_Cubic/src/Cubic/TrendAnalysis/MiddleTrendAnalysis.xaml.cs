namespace Cubic.TrendAnalysis
{
    using QuadeRia.Common;
    using QuadeRia.Common.Helpers;
    using QuadeRia.Controls;
    using System;
    using System.Windows;
    using System.Windows.Media;

    using Cubic.Quotation;
    using Cubic.TrendAnalysis.Painter;
    using System.Windows.Threading;
    using Cubic.Wizard;
    using Cubic.Business;
    using System.Windows.Input;
    /// <summary>
    /// MiddleTrendAnalysis.xaml 
    /// </summary>
    public partial class MiddleTrendAnalysis : ControlBase
    {
        /// <summary>
        /// There is one painter instance per style, shared by both canvases and reused across
        /// symbol changes.
        /// </summary>
        StockPainter MyStockPainter = new StockPainter();
        FuturePainter MyFuturePainter = new FuturePainter();
        IndexPainter MyIndexPainter = new IndexPainter();
        CommodityFuturesPainter MyCommodityFuturesPainter = new CommodityFuturesPainter();
        public MiddleTrendAnalysis()
            : base()
        {
            InitializeComponent();
            // Event wiring, CanvasInfo and DrawingDataProxy are set up only at runtime on the main
            // thread. In the designer or on another thread they stay null.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
                return;
            SymbolIDChanged += new PropertyChangedHandler(SimpleTrendAnalysis_SymbolIDChanged);
            CanvasInfo = new CanvasInfo();
            DrawingDataProxy = new DrawingDataProxy();
            this.DrawingDataProxy.OnRefresh += new Action(DrawingDataProxy_RefeashEvent);
        }

        /// <summary>
        /// Refreshes the canvas event.
        /// </summary>
        private void DrawingDataProxy_RefeashEvent()
        {
            // OnRefresh may be raised off the UI thread, so redrawing is marshalled through the
            // dispatcher. Invoke blocks the raising thread until the redraw finishes.
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                this.InvalidateVisual();
                PriceCanvas.OnRender();
                VolumeCanvas.OnRender();
            }));
        }

        /// <summary>
        /// Symbols the ID changed.
        /// </summary>
        private void SimpleTrendAnalysis_SymbolIDChanged()
        {
            // The painter must be chosen after the proxy gets the new symbol and before the
            // canvases render, so the first drawing uses the matching style.
            Symbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
            // The second argument is passed as the literal 1.
            this.DrawingDataProxy.SetSymbol(Symbol, 1);
            SetPainter();
             PriceCanvas.OnRender();
             VolumeCanvas.OnRender();
        }

        /// <summary>
        /// Sets the painter.
        /// </summary>
        private void SetPainter()
        {
            // The painter depends on the symbol type, and for futures and Friends symbols it also
            // depends on the exchange ID. A Friends symbol whose ExchID is neither 'F' nor 'X', or
            // any unlisted type, keeps whichever painter was set before.
            if (Symbol != null)
            {
                if (Symbol.SymbolType == SymbolType.Stock)
                {
                    PriceCanvas.SetPainter(MyStockPainter);
                    VolumeCanvas.SetPainter(MyStockPainter);
                }
                else if (Symbol.SymbolType == SymbolType.Index)
                {
                    PriceCanvas.SetPainter(MyIndexPainter);
                    VolumeCanvas.SetPainter(MyIndexPainter);
                }
                else if (Symbol.SymbolType == SymbolType.Future)
                {
                    if (Symbol.ExchID == 'F')
                    {
                        PriceCanvas.SetPainter(MyFuturePainter);
                        VolumeCanvas.SetPainter(MyFuturePainter);
                    }
                    else
                    {
                        PriceCanvas.SetPainter(MyCommodityFuturesPainter);
                        VolumeCanvas.SetPainter(MyCommodityFuturesPainter);
                    }
                }
                else if (Symbol.SymbolType == SymbolType.Future)
                {
                    if (Symbol.ExchID == 'F')
                    {
                        PriceCanvas.SetPainter(MyFuturePainter);
                        VolumeCanvas.SetPainter(MyFuturePainter);
                    }
                    else if (Symbol.ExchID == 'X')
                    {
                        PriceCanvas.SetPainter(MyStockPainter);
                        VolumeCanvas.SetPainter(MyStockPainter);
                    }
                }
            }
            else
            {
                // With no symbol, both canvases get a null painter.
                PriceCanvas.SetPainter(null);
                VolumeCanvas.SetPainter(null);
            }
        }

        /// <summary>
        /// When implemented in a derived class, notify about trigger from other control.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public override void OnTrigger(TriggerInfo source, string name, object value)
        {
            // SymbolID triggers that resolve to a known non-stock symbol are dropped here. Unknown
            // IDs and stock symbols pass through to the base handling.
            if (name == "SymbolID" && value != null)
            {
                SymbolBase symbol = BusinessCenter.QuotationCenter.GetSymbol(value.ToString());
                if (symbol != null && symbol.SymbolType != SymbolType.Stock)
                    return;
            }
            base.OnTrigger(source, name, value);
        }

        /// <summary>
        /// Symbols the ID.
        /// </summary>
        /// <remarks>Type: string</remarks>
        public string SymbolID { get { return (string)GetValue(SymbolIDProperty); } set { SetValue(SymbolIDProperty, value); } }

        /// <summary>
        /// The dependency property of the <see cref="SymbolID"/>
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty =
            DependencyProperty.Register("SymbolID", typeof(string), typeof(MiddleTrendAnalysis), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        /// <summary>
        /// Occurs when the <see cref="SymbolID"/> changes.
        /// </summary>
        public event PropertyChangedHandler SymbolIDChanged;

        /// <summary>
        /// Symbols this instance.
        /// </summary>
        /// <remarks>Type: <see cref="SymbolBase"/></remarks>
        public SymbolBase Symbol { get { return (SymbolBase)GetValue(SymbolProperty); } set { SetValue(SymbolProperty, value); } }

        /// <summary>
        /// The dependency property of the <see cref="Symbol"/>
        /// </summary>
        public static readonly DependencyProperty SymbolProperty =
            DependencyProperty.Register("Symbol", typeof(SymbolBase), typeof(MiddleTrendAnalysis), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        /// <summary>
        /// Occurs when the <see cref="Symbol"/> changes.
        /// </summary>
        public event PropertyChangedHandler SymbolChanged;

        /// <summary>
        /// Canvases the info.
        /// </summary>
        /// <remarks>Type: <see cref="CanvasInfo"/></remarks>
        public CanvasInfo CanvasInfo { get { return (CanvasInfo)GetValue(CanvasInfoProperty); } set { SetValue(CanvasInfoProperty, value); } }

        /// <summary>
        /// The dependency property of the <see cref="CanvasInfo"/>
        /// </summary>
        public static readonly DependencyProperty CanvasInfoProperty =
            DependencyProperty.Register("CanvasInfo", typeof(CanvasInfo), typeof(MiddleTrendAnalysis), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));
        /// <summary>
        /// Occurs when the <see cref="CanvasInfo"/> changes.
        /// </summary>
        public event PropertyChangedHandler CanvasInfoChanged;

        /// <summary>
        /// Gets or sets the type of the symbol.
        /// </summary>
        /// <value>
        /// The type of the symbol.
        /// </value>
        public SymbolType SymbolType { get { return (SymbolType)GetValue(SymbolTypeProperty); } set { SetValue(SymbolTypeProperty, value); } }

        /// <summary>
        /// The dependency property of the <see cref="SymbolType"/>
        /// </summary>
        public static readonly DependencyProperty SymbolTypeProperty = DependencyProperty.Register("SymbolType", typeof(SymbolType), typeof(MiddleTrendAnalysis), new FrameworkPropertyMetadata(SymbolType.Stock, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        /// <summary>
        /// Occurs when the <see cref="SymbolType"/> changes.
        /// </summary>
        public event PropertyChangedHandler SymbolTypeChanged;

        /// <summary>
        /// Gets or sets the DrawingDataProxy.
        /// </summary>
        public DrawingDataProxy DrawingDataProxy { get { return (DrawingDataProxy)GetValue(DrawingDataProxyProperty); } set { SetValue(DrawingDataProxyProperty, value); } }

        /// <summary>
        /// The dependency property of the <see cref="DrawingDataProxy"/>
        /// </summary>
        public static readonly DependencyProperty DrawingDataProxyProperty = DependencyProperty.Register("DrawingDataProxy", typeof(DrawingDataProxy), typeof(MiddleTrendAnalysis), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DefaultPropertyChangedCallback));

        /// <summary>
        /// Occurs when the <see cref="DrawingDataProxy"/> changes.
        /// </summary>
        public event PropertyChangedHandler DrawingDataProxyChanged;

        /// <summary>
        /// Refreshes the canvas information.
        /// </summary>
        /// <param name="arrangeBounds">The arrange bounds.</param>
        private void RefreshCanvasInfo(Size arrangeBounds)
        {
            // Recreated here because CanvasInfo is a two-way bindable property and can be set to
            // null from outside.
            if (CanvasInfo == null)
                CanvasInfo = new CanvasInfo();
            // A fixed 50-pixel Y axis is reserved on both sides. For example, an arrange width of
            // 600 leaves an X axis width of 500, starting at 50. Widths under 100 give a negative
            // X axis width.
            CanvasInfo.YAxisInfo.Width = 50;
            CanvasInfo.YAxisInfo.Top = 0;
            // This uses arrangeBounds.Height, the height of the current layout pass.
            CanvasInfo.YAxisInfo.Height = arrangeBounds.Height;
            CanvasInfo.XAxisInfo.Left = CanvasInfo.YAxisInfo.Width;
            CanvasInfo.XAxisInfo.Width = arrangeBounds.Width - CanvasInfo.YAxisInfo.Width * 2;
            CanvasInfo.XAxisInfo.Height = 0;
        }

        /// <summary>
        /// When overridden in a derived class, participates in rendering operations that are directed by the layout system. The System.Windows.FrameworkElement.ArrangeCore(System.Windows.Rect) implementation for this type calls this as necessary.
        /// 主要方法：在FrameworkElement及其子元素的整个布局系统中提供定位和确定大小的方法。
        /// </summary>
        /// <param name="arrangeBounds">The computed size that is used to arrange the content.</param>
        /// <returns>
        /// The size that was actually used.
        /// </returns>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            // Axis geometry is refreshed on every arrange pass, before the children are arranged,
            // so a resize always sees current widths.
            RefreshCanvasInfo(arrangeBounds);
            return base.ArrangeOverride(arrangeBounds);
        }

        /// <summary>
        /// Invoked when an unhandled System.Windows.Input.Mouse.MouseDown attached event reaches
        ///     an element in its route that is derived from this class. Implement this method
        ///     to add class handling for this event.
        /// </summary>
        /// <param name="e">The System.Windows.Input.MouseButtonEventArgs that contains the event data.</param>
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (Symbol != null)
                SymbolTendencyWindow.Show(Symbol,this);
        }

        /// <summary>
        /// Called when the window skin changes.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="QuadeRia.Common.ThemeChangedArgs"/> instance containing the event data.</param>
        protected override void OnWindowSkinsChanged(object sender, ThemeChangedArgs e)
        {
            base.OnWindowSkinsChanged(sender, e);
            // Skin colours are pushed into CanvasInfo before both canvases are redrawn, so the
            // redraw picks up the new theme.
            if (CanvasInfo != null)
                CanvasInfo.OnSkinChanged();
            this.InvalidateVisual();
            PriceCanvas.OnRender();
            VolumeCanvas.OnRender();
        }

        /// <summary>
        ///  背景处理
        /// </summary>
        /// <param name="drawingContext"></param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            try
            {
                if (IsInDesignTime)
                    return;                
            }
            catch (Exception e)
            {
                LogHelper.LogErrMsg(e);
                // The format string has no placeholder, so the message text is only the fixed
                // string. The original exception is kept as InnerException.
                throw new Exception(string.Format("MiddleTrendAnalysis OnRender Exception", e.Message), e);
            }
        }

        /// <summary>
        /// 重绘整个绘制区
        /// </summary>
        protected override void OnLoaded()
        {
            this.InvalidateVisual();
            base.OnLoaded();
        }

        /// <summary>
        /// DrawingDataProxy is disposed before the base teardown.
        /// </summary>
        public override void OnDispose()
        {
            // 清除数据
            this.DrawingDataProxy.Dispose();
            base.OnDispose();
        }
    }
}
