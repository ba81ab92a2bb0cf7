/*
 * Draws, in one chart, how far a future's price sits from two reference series. The two references
 * are an index feed and a second feed whose symbol is given by ComSymbolID. The constructor
 * subscribes handlers to the ...SymbolIDChanged events of the three symbol-ID properties; each
 * handler clears a ChartProxy and loads the new symbol into it. Each proxy's OnRefresh callback,
 * run through CommonDispatcher.Dispatcher, rebuilds one or both spread series inside the two
 * UniversalInfo objects held in DataSource, and then asks ClosePriceChart to render. Mouse moves
 * map the X position to a minute of the ComSymbolProxy feed and fill FutIndDiff, FutCobDiff,
 * OccurTime and the focus-line positions. A market-close event zeroes those values and the
 * spreads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cubic.TrendAnalysis;
using QuadeRia.Common.Helpers;
using QuadeRia.Common;
using Cubic.Business;
using Cubic.Quotation;
using Cubic.Wizard;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuotationCenter = Cubic.Quotation.QuotationCenter;

namespace FSArbitragingWindow
{
    public partial class ArbitragingQuotationAnalysis : ControlBase
    {
        /// <summary>
        /// Feed for the ComSymbolID symbol; it is the time reference for the focus line, since its
        /// MinutesPerDay and Count turn mouse X into a minute and its point gives the displayed
        /// time.
        /// </summary>
        private ChartProxy ComSymbolProxy;
        private ChartProxy IndexSymbolProxy;
        private ChartProxy FutureSymbolProxy;

        /// <summary>
        /// Last mouse position relative to the control; the double-click handler reuses the
        /// position stored by the last move rather than reading the click position.
        /// </summary>
        private Point MousePoint;
        /// <summary>
        /// Toggled by each qualifying double-click; during mouse moves the focus lines are shown
        /// only while this is true, whereas the labels show whenever the mouse is inside the plot
        /// area.
        /// </summary>
        private bool ShowAxisLine;
        /// <summary>
        /// One-based minute position under the mouse, clamped to the loaded point count; point
        /// lookups use TimeValue - 1 as the index.
        /// </summary>
        private int TimeValue;
        /// <summary>
        /// Layout rectangles, pens and colors shared by the drawing code; it stays null if
        /// construction stopped early, and RefreshCanvasInfo creates one on the first arrange in
        /// that case.
        /// </summary>
        public static readonly DependencyProperty CanvasInfoProperty =
            DependencyProperty.Register("CanvasInfo", typeof(CanvasInfo), typeof(ArbitragingQuotationAnalysis), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public CanvasInfo CanvasInfo
        {
            get { return (CanvasInfo)GetValue(CanvasInfoProperty); }
            set { SetValue(CanvasInfoProperty, value); }
        }
        public event PropertyChangedHandler CanvasInfoChanged;

        /// <summary>
        /// Size from the last arrange pass; RefreshCanvasInfo copies it into CanvasInfo.Rect and
        /// uses its height for the Y axis.
        /// </summary>
        private Rect RenderRect
        {
            get;
            set;
        }
        public static readonly DependencyProperty ComSymbolIDProperty =
           DependencyProperty.Register("ComSymbolID", typeof(string), typeof(ArbitragingQuotationAnalysis), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public string ComSymbolID
        {
            get { return (string)GetValue(ComSymbolIDProperty); }
            set { SetValue(ComSymbolIDProperty, value); }
        }
        public event PropertyChangedHandler ComSymbolIDChanged;

        public static readonly DependencyProperty IndexSymbolIDProperty =
          DependencyProperty.Register("IndexSymbolID", typeof(string), typeof(ArbitragingQuotationAnalysis), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public string IndexSymbolID
        {
            get { return (string)GetValue(IndexSymbolIDProperty); }
            set { SetValue(IndexSymbolIDProperty, value); }
        }
        public event PropertyChangedHandler IndexSymbolIDChanged;

        public static readonly DependencyProperty FutureSymbolIDProperty =
          DependencyProperty.Register("FutureSymbolID", typeof(string), typeof(ArbitragingQuotationAnalysis), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public string FutureSymbolID
        {
            get { return (string)GetValue(FutureSymbolIDProperty); }
            set { SetValue(FutureSymbolIDProperty, value); }
        }
        public event PropertyChangedHandler FutureSymbolIDChanged;

        /// <summary>
        /// Filled by the constructor with the future-minus-index spread at index 0 and the
        /// future-minus-Com spread at index 1; the double-click check reads DataSource[0], so this
        /// order must be kept.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(List<UniversalInfo>), typeof(ArbitragingQuotationAnalysis), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public List<UniversalInfo> DataSource
        {
            get { return (List<UniversalInfo>)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }
        public event PropertyChangedHandler DataSourceChanged;


        public static readonly DependencyProperty LabelVisibilityProperty =
            DependencyProperty.Register("LabelVisibility", typeof(Visibility), typeof(ArbitragingQuotationAnalysis), new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public Visibility LabelVisibility
        {
            get { return (Visibility)GetValue(LabelVisibilityProperty); }
            set { SetValue(LabelVisibilityProperty, value); }
        }

        public event PropertyChangedHandler LabelVisibilityChanged;


        public static readonly DependencyProperty FocusLineVisibilityProperty =
            DependencyProperty.Register("FocusLineVisibility", typeof(Visibility), typeof(ArbitragingQuotationAnalysis), new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public Visibility FocusLineVisibility
        {
            get { return (Visibility)GetValue(FocusLineVisibilityProperty); }
            set { SetValue(FocusLineVisibilityProperty, value); }
        }

        public event PropertyChangedHandler FocusLineVisibilityChanged;

        public static readonly DependencyProperty LabelTimeProperty =
          DependencyProperty.Register("LabelTime", typeof(string), typeof(ArbitragingQuotationAnalysis), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public string LabelTime
        {
            get { return (string)GetValue(LabelTimeProperty); }
            set { SetValue(LabelTimeProperty, value); }
        }

        public event PropertyChangedHandler LabelTimeChanged;

        public static readonly DependencyProperty LabelPriceProperty =
         DependencyProperty.Register("LabelPrice", typeof(string), typeof(ArbitragingQuotationAnalysis), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public string LabelPrice
        {
            get { return (string)GetValue(LabelPriceProperty); }
            set { SetValue(LabelPriceProperty, value); }
        }

        public event PropertyChangedHandler LabelPriceChanged;

        public static readonly DependencyProperty ModeProperty =
            DependencyProperty.Register("Mode", typeof(Char), typeof(ArbitragingQuotationAnalysis), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public Char Mode
        {
            get { return (Char)GetValue(ModeProperty); }
            set { SetValue(ModeProperty, value); }
        }

        public event PropertyChangedHandler ModeChanged;

        /// <summary>
        /// Future close minus Com close at the focused minute; set by
        /// TrendAnalysis_TimeValueChanged and reset to 0 on a Com or future symbol change and on
        /// market close.
        /// </summary>
        public static readonly DependencyProperty FutCobDiffProperty =
            DependencyProperty.Register("FutCobDiff", typeof(double), typeof(ArbitragingQuotationAnalysis), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public double FutCobDiff
        {
            get { return (double)GetValue(FutCobDiffProperty); }
            set { SetValue(FutCobDiffProperty, value); }
        }

        public event PropertyChangedHandler FutCobDiffChanged;

        /// <summary>
        /// Future close minus index close at the focused minute, written and reset alongside
        /// FutCobDiff.
        /// </summary>
        public static readonly DependencyProperty FutIndDiffProperty =
            DependencyProperty.Register("FutIndDiff", typeof(double), typeof(ArbitragingQuotationAnalysis), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public double FutIndDiff
        {
            get { return (double)GetValue(FutIndDiffProperty); }
            set { SetValue(FutIndDiffProperty, value); }
        }

        public event PropertyChangedHandler FutIndDiffChanged;

        /// <summary>
        /// Short time string of the focused Com point, or empty when no point was found or after a
        /// reset.
        /// </summary>
        public static readonly DependencyProperty OccurTimeProperty =
            DependencyProperty.Register("OccurTime", typeof(string), typeof(ArbitragingQuotationAnalysis), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        public string OccurTime
        {
            get { return (string)GetValue(OccurTimeProperty); }
            set { SetValue(OccurTimeProperty, value); }
        }

        public event PropertyChangedHandler OccurTimeChanged;

        /// <summary>
        /// The same instance sits in DataSource, so each SetUniversalInfo call on it changes what
        /// ClosePriceChart draws without DataSource being reassigned.
        /// </summary>
        private UniversalInfo DiffFutCobUniversalInfo = new UniversalInfo();

        private UniversalInfo DiffFutIndUniVersalInfo = new UniversalInfo();

        /// <summary>
        /// Evenly spaced X-axis labels: five labels give four intervals, so a 400-unit axis puts
        /// them at Left + 0, 100, 200, 300 and 400.
        /// </summary>
        private List<string> StockTimeList = new List<string>() { "09:30", "10:30", "11:30", "14:00", "15:00" };

        /// <summary>
        /// Returns early in design mode or off the main thread; proxies, handlers and DataSource
        /// are then never created, which is why the members below check the proxies for null.
        /// </summary>
        public ArbitragingQuotationAnalysis()
        {
            this.InitializeComponent();

            if (QuadeRia.Common.Helpers.ViewHelper.IsInDesignMode)
            {
                return;
            }            

            //在子线程里面new此组件将Cannot create a DependencySource on a non-main thread checking DependancyObject creation的初始化会报错
            if (!ApplicaionHelper.IsInMainThread)
            {
                return;
            }
            // Created before any spread is built, because the spread and clear methods read
            // CanvasInfo pens and would fail on a null CanvasInfo.
            this.CanvasInfo = new CanvasInfo();

            this.ComSymbolIDChanged += CombinQuotationAnalysis_ComSymbolIDChanged;
            this.IndexSymbolIDChanged += CombinQuotationAnalysis_IndexSymbolIDChanged;
            this.FutureSymbolIDChanged += this.ArbitragingQuotationAnalysis_FutureSymbolIDChanged;

            this.IndexSymbolProxy = new ChartProxy();
            this.ComSymbolProxy = new ChartProxy();
            this.FutureSymbolProxy = new ChartProxy();
            
            this.IndexSymbolProxy.OnRefresh += this.IndexSymbolProxy_OnRefresh;
            this.ComSymbolProxy.OnRefresh += this.ComSymbolProxy_OnRefresh;
            this.FutureSymbolProxy.OnRefresh += this.FutureSymbolProxy_OnRefresh;

            // Add order fixes the DataSource indexes: future-index spread first, future-Com spread
            // second.
            this.DataSource = new List<UniversalInfo>();

            this.DataSource.Add(this.DiffFutIndUniVersalInfo);
            this.DataSource.Add(this.DiffFutCobUniversalInfo);

            // Keeps LabelPrice in step with the chart's display text through
            // ClosePriceChart_DisplayTextChanged.
            this.ClosePriceChart.DisplayTextChanged += ClosePriceChart_DisplayTextChanged;

            // A static event keeps a reference to this control until OnDispose removes the
            // handler.
            Cubic.Quotation.QuotationCenter.QuotCenter.MarketStatusChangedEvent += QuotCenter_MarketStatusChangedEvent;
        }

        /// <summary>
        /// Goes through the dispatcher so the dependency properties are set on its thread; only the
        /// Closed status triggers a reset, and other statuses leave the display as it is.
        /// </summary>
        void QuotCenter_MarketStatusChangedEvent(object sender, MarketStatusChangedArgs e)
        {
            CommonDispatcher.Dispatcher.Invoke(delegate
            {
                //1-收盘
                if (e.Market.Status == Cubic.Quotation.MarketStatus.Closed)
                {
                    this.FutIndDiff = 0;
                    this.FutCobDiff = 0;
                    this.OccurTime = "";
                    if (DiffFutIndUniVersalInfo!=null || DiffFutCobUniversalInfo!=null)
                    {
                        // Disposes the future feed and zeroes both spreads; the feed gets data
                        // again only when FutureSymbolID changes and calls SetSymbol.
                        ClearFutureSymbolProxy();
                    }
                }
            });
        }

        void ClosePriceChart_DisplayTextChanged()
        {
            this.LabelPrice = this.ClosePriceChart.DisplayText;
        }


        /// <summary>
        /// An index update affects only the future-index spread, so the future-Com spread is left
        /// as it was.
        /// </summary>
        private void IndexSymbolProxy_OnRefresh()
        {
            CommonDispatcher.Dispatcher.Invoke(() =>
            {
                this.ClosePriceChart.OnRender();
                DrawingFutIndSpreadChart();
            });
        }

        private void ComSymbolProxy_OnRefresh()
        {
            CommonDispatcher.Dispatcher.Invoke(() =>
            {
                this.ClosePriceChart.OnRender();
                DrawingFutCobSpreadChart();
            });
        }
        /// <summary>
        /// A future update changes the minuend of both spreads, so both are rebuilt.
        /// </summary>
        private void FutureSymbolProxy_OnRefresh()
        {
            CommonDispatcher.Dispatcher.Invoke(() =>
            {
                this.ClosePriceChart.OnRender();
                DrawingFutIndSpreadChart();
                DrawingFutCobSpreadChart();
            });
        }

        //合约 价格图与 指数 的价格图叠加 标的期指
        private void DrawingFutIndSpreadChart()
        {
            if (this.FutureSymbolProxy != null && this.FutureSymbolProxy.Symbol != null && this.FutureSymbolProxy.IsDataSourceChecked &&
                this.IndexSymbolProxy != null && this.IndexSymbolProxy.Symbol != null && this.IndexSymbolProxy.IsDataSourceChecked)
            {
                var datas = this.FutureSymbolProxy.GetChartItemDataSource();
                var indexDatas = this.IndexSymbolProxy.GetChartItemDataSource();
                if (datas == null || indexDatas == null || datas.Count() == 0 || indexDatas.Count() == 0)
                {
                    return;
                }

                // Only the first min(count) index points are paired, so index points past the
                // future count are skipped even if the future has the same times.
                var times = Math.Min(datas.Count, indexDatas.Count);
                var list = new List<double>();

                for (int i = 0; i < times; i++)
                {
                    // Matches by time, not by position, scanning the whole future list for each
                    // index point, so the cost grows with the product of both lengths; index
                    // minutes with no future point are dropped. Example: future 09:31=3.0,
                    // 09:32=3.5, 09:33=4.0 and index 09:31=1.0, 09:33=1.5 give the list [2.0,
                    // 2.5].
                    var item = datas.FirstOrDefault(x => x.OccurTime == indexDatas[i].OccurTime);
                    if (item != null)
                    {
                        list.Add(item.ClosePrice - indexDatas[i].ClosePrice);
                    }
                }

                // The range stays 0..0 when nothing matched; otherwise it is widened to include
                // change, e.g. list [2.0, 2.5] with change 3.0 gives min 2.0 and max 3.0.
                var max = 0d;
                var min = 0d;
                var change = this.FutureSymbolProxy.DayClosePrice - this.IndexSymbolProxy.DayClosePrice;
                if (list.Count > 0)
                {
                    max = list.Max();
                    min = list.Min();
                    if (change > max)
                    {
                        max = change;
                    }
                    if (change < min)
                    {
                        min = change;
                    }
                }

                // Takes the current spread from the two symbols' ClosePrice, and the minutes per
                // day and decimal places from the index side; the line uses CombinLinePen with no
                // fill brush.
                DiffFutIndUniVersalInfo.SetUniversalInfo("",
                    this.FutureSymbolProxy.Symbol.ClosePrice - this.IndexSymbolProxy.Symbol.ClosePrice,
                     change,
                    this.IndexSymbolProxy.MinutesPerDay,
                    this.IndexSymbolProxy.Symbol.Decimal,    //期货 价格保留 的 小数位数    
                    max,    //期指的 最高差值
                     min,   //期指的 最低差值

                    null,//DiffLineBrush,
                    CanvasInfo.CombinLinePen,//DiffLinePen,
                    list);
            }
            // Runs whether or not the guard passed, unlike the Com variant, which renders only
            // inside its guarded block.
            this.ClosePriceChart.OnRender();
        }
        //合约 价格图与 现货 的价格图叠加  标的期差
        private void DrawingFutCobSpreadChart()
        {
            if (this.FutureSymbolProxy != null && this.FutureSymbolProxy.Symbol != null && this.FutureSymbolProxy.IsDataSourceChecked &&
               this.ComSymbolProxy != null && this.ComSymbolProxy.Symbol != null && this.ComSymbolProxy.IsDataSourceChecked)
            {
                var datas = this.FutureSymbolProxy.GetChartItemDataSource();
                var comboDatas = this.ComSymbolProxy.GetChartItemDataSource();

                // Returning here also skips the render call, so the chart keeps its previous
                // picture until another refresh renders.
                if (datas == null || comboDatas == null || datas.Count() == 0 || comboDatas.Count() == 0)
                {
                    return;
                }

                var times = Math.Min(datas.Count, comboDatas.Count);
                var list = new List<double>();

                for (int i = 0; i < times; i++)
                {
                    var item = datas.FirstOrDefault(x => x.OccurTime == comboDatas[i].OccurTime);
                    if (item != null)
                    {
                        list.Add(item.ClosePrice - comboDatas[i].ClosePrice);
                    }
                }
                var max = 0d;
                var min = 0d;
                // Example: future day close 3520 and Com day close 3500 give change 20, which then
                // widens max or min if it falls outside the spread list.
                var change = this.FutureSymbolProxy.DayClosePrice - this.ComSymbolProxy.DayClosePrice;
                if (list.Count > 0)
                {
                    max = list.Max();
                    min = list.Min();
                    if (change > max)
                    {
                        max = change;
                    }
                    if (change < min)
                    {
                        min = change;
                    }
                }
                // Minutes per day and decimal places come from the Com feed here, matching the
                // series the spread is paired against.
                DiffFutCobUniversalInfo.SetUniversalInfo("",
                    this.FutureSymbolProxy.Symbol.ClosePrice - this.ComSymbolProxy.Symbol.ClosePrice,
                     change,
                    this.ComSymbolProxy.MinutesPerDay,
                    this.ComSymbolProxy.Symbol.Decimal,    //期货 价格保留 的 小数位数    
                    max,    //标的期差的 最高差值
                     min,   //标的期差的 最低差值

                    null,//DiffLineBrush,
                    CanvasInfo.AvgPricePen,//DiffLinePen,
                    list);
                this.ClosePriceChart.OnRender();
            }
        }


        /// <summary>
        /// 指数Symbol变更
        /// </summary>
        private void CombinQuotationAnalysis_IndexSymbolIDChanged()
        {
            this.ClearComSymbolProxy();
            if (String.IsNullOrWhiteSpace(this.IndexSymbolID))
            {
                return;
            }

            var symbol = BusinessCenter.QuotationCenter.GetSymbol(this.IndexSymbolID);
            if (symbol == null)
            {
                return;
            }
            // The proxy disposed by the clear step is the same instance that receives the new
            // symbol here.
            this.IndexSymbolProxy.SetSymbol(symbol);
        }

        /// <summary>
        /// Called from the index-symbol handler: it disposes IndexSymbolProxy, then zeroes the
        /// future-Com spread object with DiffLinePen and an empty list, and re-renders.
        /// </summary>
        private void ClearComSymbolProxy()
        {
            if (IndexSymbolProxy != null)
            {
                this.IndexSymbolProxy.Dispose();
            }

            DiffFutCobUniversalInfo.SetUniversalInfo("",
                0,
                0,
                0,
                0,
                0,
                0,
                null,
                CanvasInfo.DiffLinePen,
                new List<double>());

            this.ClosePriceChart.OnRender();
        }

        /// <summary>
        /// 合约Symbol变更
        /// </summary>
        private void CombinQuotationAnalysis_ComSymbolIDChanged()
        {
            this.ClearIndexSymbolProxy();
            if (String.IsNullOrWhiteSpace(this.ComSymbolID))
            {
                return;
            }

            var symbol = BusinessCenter.QuotationCenter.GetSymbol(this.ComSymbolID);
            if (symbol == null)
            {
                return;
            }            
            this.ComSymbolProxy.SetSymbol(symbol);
            this.FutCobDiff = 0;
            this.FutIndDiff = 0;
            this.OccurTime = "";
        }

        /// <summary>
        /// Called from the Com-symbol handler: it disposes ComSymbolProxy and zeroes the future-Com
        /// spread with CombinLinePen and an empty list before re-rendering.
        /// </summary>
        private void ClearIndexSymbolProxy()
        {
            if (ComSymbolProxy != null)
            {
                this.ComSymbolProxy.Dispose();
            }
            DiffFutCobUniversalInfo.SetUniversalInfo("",
                0,
                0,
                0,
                0,
                0,
                0,
                null,
                CanvasInfo.CombinLinePen,
                new List<double>(0));

            this.ClosePriceChart.OnRender();
        }

        /// <summary>
        /// 期货Symbol变更
        /// </summary>
        private void ArbitragingQuotationAnalysis_FutureSymbolIDChanged()
        {
            this.ClearFutureSymbolProxy();
            if (String.IsNullOrWhiteSpace(this.FutureSymbolID))
            {
                return;
            }

            var symbol = BusinessCenter.QuotationCenter.GetSymbol(this.FutureSymbolID);
            if (symbol == null)
            {
                return;
            }
            this.FutureSymbolProxy.SetSymbol(symbol);
            this.FutCobDiff = 0;
            this.FutIndDiff = 0;
            this.OccurTime = "";
        }

        /// <summary>
        /// Used by the future-symbol handler and by the market-close handler; both spread objects
        /// are zeroed with DiffLinePen and empty lists, and then one render shows the cleared
        /// chart.
        /// </summary>
        private void ClearFutureSymbolProxy()
        {
            if (FutureSymbolProxy != null)
            {
                this.FutureSymbolProxy.Dispose();
            }
            DiffFutCobUniversalInfo.SetUniversalInfo("",
                0,
                0,
                0,
                0,
                0,
                0,
                null,
                CanvasInfo.DiffLinePen,
                new List<double>(0));
            DiffFutIndUniVersalInfo.SetUniversalInfo("",
                0,
                0,
                0,
                0,
                0,
                0,
                null,
                CanvasInfo.DiffLinePen,
                new List<double>(0));
            this.ClosePriceChart.OnRender();
        }

        #region Rect及Canvas比例相关

        /// <summary>
        /// Layout is recomputed on every arrange, before the base arranges the children, so
        /// OnRender and the mouse code read rectangles that match the current size.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            if (!this.IsInDesignTime)
            {
                this.RenderRect = new Rect(arrangeBounds);
                this.RefreshCanvasInfo();
            }
            return base.ArrangeOverride(arrangeBounds);
        }


        /// <summary>
        /// Reserves 55 units on each side of the plot and 18 at the top and bottom. Example: a
        /// 600x300 area gives X left 55, X width 600 - 110 = 490, Y top 18 and Y height 300 - 18 -
        /// 18 = 264.
        /// </summary>
        private void RefreshCanvasInfo()
        {
            if (this.CanvasInfo == null)
            {
                this.CanvasInfo = new CanvasInfo();
            }

            this.CanvasInfo.Rect = this.RenderRect;

            this.CanvasInfo.YAxisInfo.Width = 55;   //Y轴文本宽度
            this.CanvasInfo.XAxisInfo.Left = this.CanvasInfo.YAxisInfo.Width;
            this.CanvasInfo.XAxisInfo.Width = this.CanvasInfo.Rect.Width - this.CanvasInfo.YAxisInfo.Width * 2;
            this.CanvasInfo.XAxisInfo.Height = 18;

            this.CanvasInfo.YAxisInfo.Top = 18; //X轴头部文本高度
            this.CanvasInfo.YAxisInfo.Height = this.RenderRect.Height - this.CanvasInfo.YAxisInfo.Top - this.CanvasInfo.XAxisInfo.Height;
        }

        #endregion

        #region 绘制

        /// <summary>
        /// Draws only the border and the X axis; the spread lines come from ClosePriceChart. Sizes
        /// of 1 or less are skipped, and any exception is logged and then rethrown wrapped.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            try
            {
                if (this.CanvasInfo != null && this.ActualHeight > 1 && this.ActualWidth > 1)
                {
                    DrawingHelper.DrawingRect(CanvasInfo.NormalPen, new Rect(0, 0, this.ActualWidth, this.ActualHeight), drawingContext);
                    this.DrawingAxisX(drawingContext);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex);
                throw new Exception(string.Format("组合行情OnRender异常", ex.Message), ex);
            }
        }
        /// <summary>
        /// The divider sits XAxisInfo.Height above the bottom edge, and each label is drawn 2 units
        /// below that line.
        /// </summary>
        private void DrawingAxisX(DrawingContext drawingContext)
        {
            //X轴分割线
            DrawingHelper.DrawLine(new Point(0, this.ActualHeight - this.CanvasInfo.XAxisInfo.Height),
                    new Point(this.ActualWidth, this.ActualHeight - this.CanvasInfo.XAxisInfo.Height), drawingContext, CanvasInfo.NormalPen);

            // Example: an X width of 490 with five labels gives 122.5 per step.
            double avg = this.CanvasInfo.XAxisInfo.Width / (StockTimeList.Count - 1);
            for (int i = 0; i < StockTimeList.Count; i++)
            {
                DrawingHelper.DrawingAxisXText(StockTimeList[i],
                    new Point(this.CanvasInfo.XAxisInfo.Left + i * avg, this.ActualHeight - this.CanvasInfo.XAxisInfo.Height + 2),
                    this.CanvasInfo.Colors.AxisTextColor, drawingContext);
            }
        }

        #endregion

        /// <summary>
        /// Releases all three feeds and removes the static market-status handler; the handler stays
        /// registered until this runs.
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();
            if (ComSymbolProxy != null)
            {
                this.ComSymbolProxy.Dispose();
            }
            if (IndexSymbolProxy != null)
            {
                this.IndexSymbolProxy.Dispose();
            }
            if (FutureSymbolProxy != null)
            {
                this.FutureSymbolProxy.Dispose();
            }

            Cubic.Quotation.QuotationCenter.QuotCenter.MarketStatusChangedEvent -= QuotCenter_MarketStatusChangedEvent;
        }

        #region 鼠标览焦交互
        /// <summary>
        /// Hides the focus line and labels when the mouse leaves the plot rectangle or the Com feed
        /// is not ready, because the Com feed is what turns X into a time.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            this.MousePoint = e.GetPosition(this);
            if (this.MousePoint.X < this.CanvasInfo.XAxisInfo.Left || this.MousePoint.X > this.CanvasInfo.XAxisInfo.Right ||
                this.MousePoint.Y < this.CanvasInfo.YAxisInfo.Top || this.MousePoint.Y > this.CanvasInfo.YAxisInfo.Bottom ||
                this.ComSymbolProxy == null || !this.ComSymbolProxy.IsDataSourceChecked)
            {
                this.FocusLineVisibility = Visibility.Collapsed;
                this.LabelVisibility = Visibility.Collapsed;
                return;
            }

            // The label follows the mouse whenever it is inside the plot, but the cross lines
            // follow it only after a double-click has turned ShowAxisLine on.
            this.FocusLineVisibility = ShowAxisLine ? Visibility.Visible : Visibility.Collapsed;
            this.LabelVisibility = Visibility.Visible;

            this.SetFocusLinePosition();
        }
        /// <summary>
        /// Uses strict bounds, so a point exactly on the plot edge does not toggle; it also needs
        /// at least one point in the future-index spread and a ready Com feed.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            if (this.MousePoint.X > this.CanvasInfo.XAxisInfo.Left && this.MousePoint.X < this.CanvasInfo.XAxisInfo.Right &&
                this.MousePoint.Y < this.CanvasInfo.YAxisInfo.Bottom && this.MousePoint.Y > this.CanvasInfo.YAxisInfo.Top &&
                this.DataSource != null && this.DataSource[0].Count > 0
                && this.ComSymbolProxy != null && this.ComSymbolProxy.IsDataSourceChecked)
            {
                this.ShowAxisLine = !this.ShowAxisLine;
                this.FocusLineVisibility = ShowAxisLine ? Visibility.Visible : Visibility.Collapsed;
                this.SetFocusLinePosition();
            }
        }

        /// <summary>
        /// Maps mouse X to a minute. Example: MinutesPerDay 240 on a 480-unit axis gives ratio 0.5,
        /// and X = Left + 101 gives ceil(50.5) = 51, capped at the loaded Count (e.g. 30). Widths
        /// of 10 or less are skipped, and errors are only logged.
        /// </summary>
        private void SetFocusLinePosition()
        {
            try
            {
                if (this.ComSymbolProxy != null && this.CanvasInfo.XAxisInfo.Width > 10 && this.ComSymbolProxy.IsDataSourceChecked)
                {
                    var ratio = this.ComSymbolProxy.MinutesPerDay / this.CanvasInfo.XAxisInfo.Width;
                    int movedAvg = (int)Math.Ceiling((this.MousePoint.X - this.CanvasInfo.XAxisInfo.Left) * ratio);
                    if (movedAvg > this.ComSymbolProxy.Count)
                    {
                        movedAvg = this.ComSymbolProxy.Count;
                    }
                    this.TimeValue = movedAvg;
                    this.TrendAnalysis_TimeValueChanged();
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogMsg(ex.Message.ToString());
            }

        }
        /// <summary>
        /// Reads the Com point at TimeValue - 1 for the time and its price, reads the index point
        /// at the same position, and looks up the future point by that time; a feed that is not
        /// ready or has no point contributes 0 to the differences.
        /// </summary>
        private void TrendAnalysis_TimeValueChanged()
        {
            DateTime? dateTime = null;
            var mainPrice = 0D;
            var supportPrice = 0D;
            var indexPrice = 0d;
            var index = this.TimeValue - 1;
            if (this.ComSymbolProxy != null && this.ComSymbolProxy.Symbol != null && this.ComSymbolProxy.IsDataSourceChecked && this.ComSymbolProxy.Count >= this.TimeValue)
            {
                var itemM = this.ComSymbolProxy.GetItemByIndex(index);

                //当前时间和 当前时间点的收盘价
                dateTime = itemM != null ? itemM.OccurTime : DateTime.MinValue;
                supportPrice = itemM != null ? itemM.ClosePrice : 0;

                this.LabelTime = dateTime.Value.ToShortTimeString();
            }

            //指数
            if (this.IndexSymbolProxy != null && this.IndexSymbolProxy.Symbol != null && this.IndexSymbolProxy.IsDataSourceChecked &&
                this.IndexSymbolProxy.Count >= this.TimeValue)
            {
                var itemS = this.IndexSymbolProxy.GetItemByIndex(index);

                indexPrice = itemS != null ? itemS.ClosePrice : 0;
            }

            //合约
            if (this.FutureSymbolProxy != null && this.FutureSymbolProxy.Symbol != null && this.FutureSymbolProxy.IsDataSourceChecked &&
                     this.FutureSymbolProxy.Count >= this.TimeValue)
            {
                var datas = this.FutureSymbolProxy.GetChartItemDataSource();
                // The future is matched by the Com point's time, not by position, because its
                // minute list can differ in length from the Com list.
                var itemS = datas.FirstOrDefault(x => x.OccurTime == dateTime);

                if (itemS != null)
                {
                    mainPrice = itemS.ClosePrice;
                }
            }


            // Example: future 3520, index 3510 and Com 3500 give FutIndDiff 10 and FutCobDiff 20.
            this.FutIndDiff = mainPrice - indexPrice;
            this.FutCobDiff = mainPrice - supportPrice;
            this.OccurTime = dateTime == null ? "" : dateTime.Value.ToShortTimeString();


            // Inverse of the ratio in SetFocusLinePosition: 480 units over 240 minutes gives 2 per
            // minute, so TimeValue 51 puts the vertical line at Left + 102.
            var ratio = this.CanvasInfo.XAxisInfo.Width / this.ComSymbolProxy.MinutesPerDay;

            // Vertical offsets are measured from YAxisInfo.Top, the top of the plot area, and the
            // 0.5 offsets centre the one-unit lines on the computed position.
            this.XFocusLine.Margin = new Thickness(CanvasInfo.XAxisInfo.Left, this.MousePoint.Y - CanvasInfo.YAxisInfo.Top - 0.5, this.CanvasInfo.YAxisInfo.Width, 0);
            this.YFocusLine.Margin = new Thickness(this.CanvasInfo.XAxisInfo.Left + ratio * this.TimeValue - 0.5, 0, 0, 0);
            // Subtracting half the label's ActualWidth centres the time label on the vertical
            // line.
            this.TimeLabel.Margin = new Thickness(this.CanvasInfo.XAxisInfo.Left + ratio * this.TimeValue - this.TimeLabel.ActualWidth / 2, 0, 0, 0);
            // The price label sits at the right end of the X axis, vertically centred on the
            // mouse.
            this.PriceVolumnLabel.Margin = new Thickness(CanvasInfo.XAxisInfo.Right, MousePoint.Y - CanvasInfo.YAxisInfo.Top - PriceVolumnLabel.Height / 2, 0, 0);


        }

        #endregion


        /// <summary>
        /// After the skin changes, CanvasInfo reloads its colors, the border is redrawn, and both
        /// spread series get new one-unit pens from the new palette before the chart and focus
        /// lines are repainted.
        /// </summary>
        protected override void OnWindowSkinsChanged(object sender, ThemeChangedArgs e)
        {
            base.OnWindowSkinsChanged(sender, e);

            if (this.CanvasInfo != null)
            {
                this.CanvasInfo.OnSkinChanged();
            }
            this.InvalidateVisual();

            DiffFutIndUniVersalInfo.ColorPen = new System.Windows.Media.Pen(CanvasInfo.Colors.CombinLineBrush, 1);
            DiffFutCobUniversalInfo.ColorPen = new System.Windows.Media.Pen(CanvasInfo.Colors.AvgPriceLineColor, 1);

            this.ClosePriceChart.OnRender();
            this.XFocusLine.Stroke = this.CanvasInfo.Colors.FocusLineColor;
            this.YFocusLine.Stroke = this.CanvasInfo.Colors.FocusLineColor;
        }
    }
}
