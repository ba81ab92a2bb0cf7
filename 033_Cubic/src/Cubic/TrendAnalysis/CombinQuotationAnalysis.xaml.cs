/*
 * Shows an intraday comparison between a combination symbol and an index symbol. ClosePriceChart
 * plots both close-price series and DiffPriceChart plots their per-minute difference. Setting
 * ComSymbolID or IndexSymbolID clears that side and hands the looked-up symbol to its ChartProxy.
 * Each proxy's OnRefresh then, through the dispatcher and only when both proxies have a symbol and
 * checked data, rewrites the shared UniversalInfo objects and re-renders both charts. Mouse moves
 * and double clicks turn the pointer's X position into a minute index that drives the focus lines,
 * labels and the Detail panel. A market close or a symbol change resets the series, and a skin
 * change rebuilds the pens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Cubic.Wizard;
using Cubic.Quotation;
using static Cubic.Quotation.ChartBase;
using Cubic.Business;
using QuadeRia.Common.Helpers;
using QuadeRia.Common;
using static Cubic.Quotation.QuotationCenter;
using Cubic.QuotationComponents;

namespace Cubic.TrendAnalysis
{
    /// <summary>
    /// CombinQuotationAnalysis.xaml 的交互逻辑
    /// </summary>
    public partial class CombinQuotationAnalysis : ControlBase
    {

        /// <summary>
        /// Proxy for the combination symbol. It feeds the combination series, the difference chart
        /// and the mapping from mouse X to minute. It stays null when the constructor returns
        /// early.
        /// </summary>
        private ChartProxy ComSymbolProxy;
        /// <summary>
        /// Proxy for the index symbol. Its close prices are drawn as the index line and subtracted
        /// from the combination's for the difference chart.
        /// </summary>
        private ChartProxy IndexSymbolProxy;

          

        /// <summary>
        /// DrawingAxisX draws these labels at equal spacing along the X axis, so five labels give
        /// four equal gaps whatever clock time separates them.
        /// </summary>
        List<string> StockTimeList = new List<string>() { "09:30", "10:30", "11:30", "14:00", "15:00" };

        /// <summary>
        /// Index series. It is DataSource[0] and is rewritten in place by SetUniversalInfo, never
        /// replaced.
        /// </summary>
        UniversalInfo IndexUniversalInfo = new UniversalInfo();
        /// <summary>
        /// Combination series. It is DataSource[1] and is rewritten in place the same way.
        /// </summary>
        UniversalInfo CombinUniversalInfo = new UniversalInfo();
         
        

        #region 组合行情分析界面属性

        /// <summary>
        /// Layout and pens for the whole control. RefreshCanvasInfo rewrites its axis geometry on
        /// every arrange, and the refresh and clear methods read IndexLinePen, CombinLinePen and
        /// DiffLinePen from it.
        /// </summary>
        public static readonly DependencyProperty CanvasInfoProperty = DependencyProperty.Register("CanvasInfo", typeof(CanvasInfo), typeof(CombinQuotationAnalysis), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public CanvasInfo CanvasInfo
        {
            get { return (CanvasInfo)GetValue(CanvasInfoProperty); }
            set { SetValue(CanvasInfoProperty, value); }
        }
        public event PropertyChangedHandler CanvasInfoChanged;

        /// <summary>
        /// Full arranged size, captured in ArrangeOverride and copied into CanvasInfo.Rect.
        /// </summary>
        private Rect RenderRect { get; set; }

        /// <summary>
        /// Identifier of the combination symbol. The constructor wires ComSymbolIDChanged to the
        /// handler that clears the combination side and loads the new symbol.
        /// </summary>
        public static readonly DependencyProperty ComSymbolIDProperty = DependencyProperty.Register("ComSymbolID", typeof(string), typeof(CombinQuotationAnalysis), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public string ComSymbolID
        {
            get { return (string)GetValue(ComSymbolIDProperty); }
            set { SetValue(ComSymbolIDProperty, value); }
        }
        public event PropertyChangedHandler ComSymbolIDChanged;


        /// <summary>
        /// Identifier of the index symbol. IndexSymbolIDChanged is wired to the handler that clears
        /// the index side and loads the new symbol.
        /// </summary>
        public static readonly DependencyProperty IndexSymbolIDProperty = DependencyProperty.Register("IndexSymbolID", typeof(string), typeof(CombinQuotationAnalysis), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public string IndexSymbolID
        {
            get { return (string)GetValue(IndexSymbolIDProperty); }
            set { SetValue(IndexSymbolIDProperty, value); }
        }
        public event PropertyChangedHandler IndexSymbolIDChanged;

        /// <summary>
        /// 第一张图数据源
        /// </summary>
        public static readonly DependencyProperty DiffSourceProperty = DependencyProperty.Register("DiffSource", typeof(List<UniversalInfo>), typeof(CombinQuotationAnalysis), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Set once in the constructor to a list holding only the difference series.
        /// </summary>
        public List<UniversalInfo> DiffSource
        {
            get { return (List<UniversalInfo>)GetValue(DiffSourceProperty); }
            set { SetValue(DiffSourceProperty, value); }
        }
        public event PropertyChangedHandler DiffSourceChanged;

        /// <summary>
        /// 第二张图数据源
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(List<UniversalInfo>), typeof(CombinQuotationAnalysis), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Holds IndexUniversalInfo first and CombinUniversalInfo second. OnMouseDoubleClick reads
        /// DataSource[0], so this order matters.
        /// </summary>
        public List<UniversalInfo> DataSource
        {
            get { return (List<UniversalInfo>)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }
        public event PropertyChangedHandler DataSourceChanged;

        #endregion

        public CombinQuotationAnalysis()
        {
            InitializeComponent();
            #region 加载点十字线
            // In the designer, or off the main thread, construction stops right after
            // InitializeComponent. CanvasInfo, Detail, both proxies and all event wiring are then
            // left unset.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }

            this.CanvasInfo = new CanvasInfo();
            Detail = new CombinQuotationDetail();

            ComSymbolIDChanged += new PropertyChangedHandler(CombinQuotationAnalysis_ComSymbolIDChanged);
            IndexSymbolIDChanged += new PropertyChangedHandler(CombinQuotationAnalysis_IndexSymbolIDChanged);

            IndexSymbolProxy = new ChartProxy();
            ComSymbolProxy = new ChartProxy();

            IndexSymbolProxy.OnRefresh += new Action(IndexSymbolProxy_OnRefresh);
            ComSymbolProxy.OnRefresh += new Action(ComSymbolProxy_OnRefresh);

            // These lists hold the same UniversalInfo instances that the refresh and clear methods
            // later rewrite through SetUniversalInfo, so the lists are built once here and never
            // rebuilt.
            DataSource = new List<UniversalInfo>();

            DataSource.Add(IndexUniversalInfo);///第二张折线图 = 指数和组合
            DataSource.Add(CombinUniversalInfo);

            DiffSource = new List<UniversalInfo>();
            DiffSource.Add(DiffUniversalInfo);///第一张折线图 = 组合 - 指数

            #endregion

            // A DisplayText change on either chart is copied into LabelPrice, so the price label
            // shows whichever chart changed last.
            ClosePriceChart.DisplayTextChanged += new PropertyChangedHandler(ClosePriceChart_DisplayTextChanged);
            DiffPriceChart.DisplayTextChanged += new PropertyChangedHandler(DiffPriceChart_DisplayTextChanged);

            // This subscribes to an event on the static QuotCenter. OnDispose removes the handler;
            // without that, the event source would keep this control reachable and keep calling
            // it.
            QuotationCenter.QuotCenter.MarketStatusChangedEvent += new EventHandler<MarketStatusChangedArgs>(QuotCenter_MarketStatusChangedEvent);

            this.ModeChanged += new PropertyChangedHandler(CombinQuotationAnalysis_ModeChanged);///双排模式
        }

        /// <summary>
        /// 市场状态改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuotCenter_MarketStatusChangedEvent(object sender, MarketStatusChangedArgs e)
        {
            // The work runs through CommonDispatcher.Dispatcher.Invoke, so all chart updates
            // happen on that dispatcher. Only a Closed status does anything: it blanks Detail,
            // clears both sides and empties the difference chart.
            QuadeRia.Common.CommonDispatcher.Dispatcher.Invoke(() =>
            {
                if (e.Market.Status == MarketStatus.Closed)
                {
                    if (Detail != null)
                    {
                        Detail.SetDrawingDetail(null, 0, 0, 0, 0, 0, 0);
                    }

                    if (IndexUniversalInfo != null)
                    {
                        ClearIndexSymbolProxy();
                    }

                    if (CombinUniversalInfo != null)
                    {
                        ClearComSymbolProxy();
                    }

                    if (DiffUniversalInfo != null)
                    {
                        ClearDrawingSpreadChart();
                    }
                }
            });
        }

        #region 绘制图像

        /// <summary>
        /// 框框1数据源
        /// </summary>

        UniversalInfo DiffUniversalInfo = new UniversalInfo();
        /// <summary>
        /// 线改变的时候，刷新显示的数值
        /// </summary>
        private void DiffPriceChart_DisplayTextChanged()
        {
            // Copies the difference chart's DisplayText into LabelPrice.
            LabelPrice = DiffPriceChart.DisplayText;
        }

        /// <summary>
        /// 线改变的时候，刷新显示的数值
        /// </summary>
        private void ClosePriceChart_DisplayTextChanged()
        {
            LabelPrice = ClosePriceChart.DisplayText;
        }

        /// <summary>
        /// 指数数据刷新绘图
        /// </summary>
        private void IndexSymbolProxy_OnRefresh()
        {
            // Nothing is drawn unless both proxies have a symbol and checked data, so an index
            // refresh that arrives before the combination is ready is ignored. When both are
            // ready, only the index series is rebuilt here; then ClosePriceChart and the
            // difference chart are redrawn.
            QuadeRia.Common.CommonDispatcher.Dispatcher.Invoke(() =>
            {
                if (IndexSymbolProxy != null && IndexSymbolProxy.Symbol != null && IndexSymbolProxy.IsDataSourceChecked
                 && ComSymbolProxy != null && ComSymbolProxy.Symbol != null && ComSymbolProxy.IsDataSourceChecked)
                {
                    List<double> datas = IndexSymbolProxy.GetClosePriceDataSource();
                    IndexUniversalInfo.SetUniversalInfo("", IndexSymbolProxy.Symbol.ClosePrice, IndexSymbolProxy.DayOpenPrice, IndexSymbolProxy.MinutesPerDay, IndexSymbolProxy.Symbol.Decimal, IndexSymbolProxy.MaxPrice, IndexSymbolProxy.MinPrice, null, CanvasInfo.IndexLinePen, datas);

                    ClosePriceChart.OnRender();

                    ////画差值图
                    DrawingSpreadChart();
                }
            });
        }

        /// <summary>
        /// 组合数据刷新绘图
        /// </summary>
        private void ComSymbolProxy_OnRefresh()
        {
            // A combination refresh rebuilds both the combination series and the index series from
            // their proxies before rendering, so both lines are redrawn together. The difference
            // chart is then recomputed.
            QuadeRia.Common.CommonDispatcher.Dispatcher.Invoke(() =>
            {
                if (ComSymbolProxy != null && ComSymbolProxy.Symbol != null && ComSymbolProxy.IsDataSourceChecked
                     && IndexSymbolProxy != null && IndexSymbolProxy.Symbol != null && IndexSymbolProxy.IsDataSourceChecked)
                {
                    List<double> datas = ComSymbolProxy.GetClosePriceDataSource();
                    CombinUniversalInfo.SetUniversalInfo("", ComSymbolProxy.Symbol.ClosePrice, ComSymbolProxy.DayOpenPrice, ComSymbolProxy.MinutesPerDay, ComSymbolProxy.Symbol.Decimal, ComSymbolProxy.MaxPrice, ComSymbolProxy.MinPrice, null, CanvasInfo.CombinLinePen, datas);
                    List<double> indexDatas = IndexSymbolProxy.GetClosePriceDataSource();
                    IndexUniversalInfo.SetUniversalInfo("", IndexSymbolProxy.Symbol.ClosePrice, IndexSymbolProxy.DayOpenPrice, IndexSymbolProxy.MinutesPerDay, IndexSymbolProxy.Symbol.Decimal, IndexSymbolProxy.MaxPrice, IndexSymbolProxy.MinPrice, null, CanvasInfo.IndexLinePen, indexDatas);
                    ClosePriceChart.OnRender();

                    ////画差值图
                    DrawingSpreadChart();
                }
            });
        }

        /// <summary>
        /// 左框图DiffChart，右框图：ClosePriceChart
        /// </summary>
        private void DrawingSpreadChart()
        {
            // Runs only when both series have a data list. It re-reads both close-price lists from
            // the proxies instead of using the stored Datas.
            if (CombinUniversalInfo != null && CombinUniversalInfo.Datas != null && IndexUniversalInfo != null && IndexUniversalInfo.Datas != null)
            {
                List<double> IndexListDatas = IndexSymbolProxy.GetClosePriceDataSource();
                List<double> ComListDatas = ComSymbolProxy.GetClosePriceDataSource();
                // Items are paired by position over the shorter list's length. Combination [10,
                // 12, 11] and index [9, 13] give the differences [1, -1].
                int count = ComListDatas.Count > IndexListDatas.Count ? IndexListDatas.Count : ComListDatas.Count;
                List<double> diffListDatas = new List<double>();
                for (int index = 0; index < count; index++)
                {
                    diffListDatas.Add(ComListDatas[index] - IndexListDatas[index]);
                }
                // With no pairs the range stays 0..0. Otherwise the range is widened to include
                // the difference of the two proxies' DayClosePrice values, keeping that level
                // inside the plot. With differences [1, -1] and a DayClosePrice difference of 3,
                // maxDif becomes 3 and minDif stays -1.
                double maxDif = 0, minDif = 0;
                double dayOpenClosePriceDiff = ComSymbolProxy.DayClosePrice - IndexSymbolProxy.DayClosePrice;

                if (diffListDatas.Count > 0)
                {
                    maxDif = diffListDatas.Max();
                    minDif = diffListDatas.Min();
                    if (dayOpenClosePriceDiff > maxDif)
                    {
                        maxDif = dayOpenClosePriceDiff;
                    }
                    if (dayOpenClosePriceDiff < minDif)
                    {
                        minDif = dayOpenClosePriceDiff;
                    }
                }
                // The difference series gets the Symbol.ClosePrice difference, the DayClosePrice
                // difference, the combination's MinutesPerDay and Decimal, and the widened range.
                DiffUniversalInfo.SetUniversalInfo("", ComSymbolProxy.Symbol.ClosePrice - IndexSymbolProxy.Symbol.ClosePrice, ComSymbolProxy.DayClosePrice - IndexSymbolProxy.DayClosePrice, ComSymbolProxy.MinutesPerDay, ComSymbolProxy.Symbol.Decimal, maxDif, minDif, null, CanvasInfo.DiffLinePen, diffListDatas);

                DiffPriceChart.OnRender();
            }
        }

        /// <summary>
        /// 指数改变重新走公式
        /// </summary>
        private void CombinQuotationAnalysis_IndexSymbolIDChanged()
        {
            // ClearComSymbolProxy disposes the index proxy and empties the index series and the
            // difference chart. A blank or unknown ID therefore leaves the index side empty.
            ClearComSymbolProxy();
            if (string.IsNullOrWhiteSpace(IndexSymbolID))
            {
                return;
            }

            SymbolBase symbol = BusinessCenter.QuotationCenter.GetSymbol(IndexSymbolID);

            if (symbol == null)
            {
                return;
            }
            // SetSymbol only hands the symbol to the proxy. Drawing happens later, when the proxy
            // raises OnRefresh.
            IndexSymbolProxy.SetSymbol(symbol);
        }
        /// <summary>
        /// 清空指数
        /// </summary>
        private void ClearComSymbolProxy()
        {
            // The index proxy is disposed but kept in IndexSymbolProxy, and the next SetSymbol
            // reuses it. The index series is then reset to zeros with an empty list, Detail is
            // blanked, ClosePriceChart is redrawn and the difference chart is emptied.
            if (IndexSymbolProxy != null)
            {
                IndexSymbolProxy.Dispose();
            }
            IndexUniversalInfo.SetUniversalInfo("", 0, 0, 0, 0, 0, 0, null, CanvasInfo.IndexLinePen, new List<double>());

            if (Detail != null)
            {
                Detail.SetDrawingDetail(null, 0, 0, 0, 0, 0, 0);
            }

            ClosePriceChart.OnRender();

            ////清空组合指数膜线
            ClearDrawingSpreadChart();

        }

        /// <summary>
        /// 组合指数改变重新走公式
        /// </summary>
        private void CombinQuotationAnalysis_ComSymbolIDChanged()
        {
            // ClearIndexSymbolProxy empties the combination side, including its proxy, its series
            // and the difference chart, before the new ID is looked up.
            ClearIndexSymbolProxy();
            if (string.IsNullOrWhiteSpace(ComSymbolID))
            {
                return;
            }

            SymbolBase symbol = BusinessCenter.QuotationCenter.GetSymbol(ComSymbolID);

            if (symbol == null)
            {
                return;
            }

            ComSymbolProxy.SetSymbol(symbol);
            if (Detail != null)
            {
                Detail.SetDrawingDetail(null, 0, 0, 0, 0, 0, 0);
            }
        }

        /// <summary>
        /// 清空组合指数
        /// </summary>
        private void ClearIndexSymbolProxy()
        {
            // Does for the combination what ClearComSymbolProxy does for the index. It disposes
            // ComSymbolProxy, which is kept for reuse, resets CombinUniversalInfo to zeros with
            // its pen and an empty list, blanks Detail and redraws both charts.
            if (ComSymbolProxy != null)
            {
                ComSymbolProxy.Dispose();
            }
            CombinUniversalInfo.SetUniversalInfo("", 0, 0, 0, 0, 0, 0, null, CanvasInfo.CombinLinePen, new List<double>(0));
            if (Detail != null)
            {
                Detail.SetDrawingDetail(null, 0, 0, 0, 0, 0, 0);
            }
            ClosePriceChart.OnRender();

            ////清空组合指数膜线
            ClearDrawingSpreadChart();
        }

        /// <summary>
        /// 清空画图-差值
        /// </summary>
        private void ClearDrawingSpreadChart()
        {
            // Resets the difference series to zeros and an empty list, keeps DiffLinePen, and
            // redraws DiffPriceChart.
            DiffUniversalInfo.SetUniversalInfo("", 0, 0, 0, 0, 0, 0, null, CanvasInfo.DiffLinePen, new List<double>());
            DiffPriceChart.OnRender();

        }
        #endregion


        /// <summary>
        /// 布局
        /// </summary>
        /// <param name="arrangeBounds"></param>
        /// <returns></returns>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            // Outside design time, the arranged size is captured and the axis layout is recomputed
            // on every arrange, before the base arrange runs.
            if (!IsInDesignTime)
            {
                ////设置分时控件的宽高
                RenderRect = new Rect(arrangeBounds);

                //// 根据宽高修正canvaseInfo
                RefreshCanvasInfo();
            }
            return base.ArrangeOverride(arrangeBounds);
        }

        /// <summary>
        /// 根据宽高修正canvaseInfo
        /// </summary>
        private void RefreshCanvasInfo()
        {
            if (this.CanvasInfo == null)
            {
                this.CanvasInfo = new CanvasInfo();
            }

            this.CanvasInfo.Rect = RenderRect;
            // A 55-wide Y axis band sits on each side, so the X axis starts after the left band
            // and loses two band widths. For a 600-wide area, Left is 55 and Width is 600 - 110 =
            // 490.
            this.CanvasInfo.YAxisInfo.Width = 55;
            this.CanvasInfo.XAxisInfo.Left = CanvasInfo.YAxisInfo.Width;
            this.CanvasInfo.XAxisInfo.Width = CanvasInfo.Rect.Width - CanvasInfo.YAxisInfo.Width * 2;
            this.CanvasInfo.XAxisInfo.Height = 18;

            // The plot starts 18 below the top and ends above the 18-high X axis band. For a
            // 300-high area, Height is 300 - 18 - 18 = 264.
            this.CanvasInfo.YAxisInfo.Top = 18;
            this.CanvasInfo.YAxisInfo.Height = RenderRect.Height - CanvasInfo.YAxisInfo.Top - CanvasInfo.XAxisInfo.Height;
        }

        /// <summary>
        /// 绘制坐标轴
        /// </summary>
        /// <param name="drawingContext"></param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            try
            {
                // Draws nothing until CanvasInfo exists and the control is larger than 1 by 1. It
                // then draws a border around the whole control, followed by the X axis.
                if (this.CanvasInfo != null && ActualHeight > 1 && ActualWidth > 1)
                {
                    DrawingHelper.DrawingRect(CanvasInfo.NormalPen, new Rect(0, 0, ActualWidth, ActualHeight), drawingContext);
                    DrawingAxisX(drawingContext);
                }
            }
            catch(Exception ex)
            {
                // The error is logged and then rethrown wrapped, so a render failure still reaches
                // the caller.
                LogHelper.LogErrMsg(ex);
                throw new Exception(string.Format("组合行情OnRender异常"), ex);
            }
            
        }


        /// <summary>
        /// 画X轴
        /// </summary>
        /// <param name="drawingContext"></param>
        private void DrawingAxisX(DrawingContext drawingContext)
        {
            // The axis line runs across the full control width, XAxisInfo.Height above the bottom
            // edge.
            DrawingHelper.DrawLine(new Point(0, ActualHeight - this.CanvasInfo.XAxisInfo.Height), new Point(ActualWidth, ActualHeight - this.CanvasInfo.XAxisInfo.Height), drawingContext, CanvasInfo.NormalPen);

            ////画时间轴的间距
            double jianjv = this.CanvasInfo.XAxisInfo.Width / (StockTimeList.Count - 1);
            // Labels are spaced by the X axis width divided by the number of gaps. With width 490
            // and five labels, each gap is 122.5, so labels start at X = 55, 177.5, 300, 422.5 and
            // 545, 2 pixels below the axis line.
            for (int i = 0; i < StockTimeList.Count; i++)
            {
                DrawingHelper.DrawingAxisXText(StockTimeList[i], new Point(this.CanvasInfo.XAxisInfo.Left + i * jianjv, ActualHeight - this.CanvasInfo.XAxisInfo.Height + 2), this.CanvasInfo.Colors.AxisTextColor, drawingContext);
            }
        }

        #region 十字线及时间
        /// <summary>
        /// Disposes both proxies and detaches the static market-status handler that the constructor
        /// attached.
        /// </summary>
        public override void  OnDispose()
        {
            base.OnDispose();

            if (ComSymbolProxy != null)
            {
                ComSymbolProxy.Dispose();
            }
            if (IndexSymbolProxy != null)
            {
                IndexSymbolProxy.Dispose();
            }

            QuotationCenter.QuotCenter.MarketStatusChangedEvent -= QuotCenter_MarketStatusChangedEvent;
        }

        /// <summary>
        /// Last mouse position relative to this control. OnMouseMove captures it; the double-click
        /// handler and focus-line placement read it.
        /// </summary>
        private Point MousePoint;

        /// <summary>
        /// 判断焦点线时候在绘图区
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            MousePoint = e.GetPosition(this);

            // Outside the plot bounded by the X axis Left and Right and the Y axis Top and Bottom,
            // or without checked combination data, both the focus lines and the labels are hidden.
            // Inside, the labels always show, the focus lines follow the ShowAxisLine toggle, and
            // their position is updated.
            if (MousePoint.X < this.CanvasInfo.XAxisInfo.Left || MousePoint.X > this.CanvasInfo.XAxisInfo.Right || MousePoint.Y < this.CanvasInfo.YAxisInfo.Top || MousePoint.Y > this.CanvasInfo.YAxisInfo.Bottom
                || ComSymbolProxy == null || !ComSymbolProxy.IsDataSourceChecked)
            {
                FocusLineVisibility = Visibility.Collapsed;
                LabelVisibility = Visibility.Collapsed;
            }
            else
            {
                FocusLineVisibility = ShowAxisLine ? Visibility.Visible : Visibility.Collapsed;
                LabelVisibility = Visibility.Visible;
                SetFocusLinePosition();
            }
        }
        /// <summary>
        /// 十字光标现实的状态
        /// </summary>
        public static readonly DependencyProperty LabelVisibilityProperty = DependencyProperty.Register("LabelVisibility", typeof(Visibility), typeof(CombinQuotationAnalysis), new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public Visibility LabelVisibility
        {
            get { return (Visibility)GetValue(LabelVisibilityProperty); }
            set { SetValue(LabelVisibilityProperty, value); }
        }
        public event PropertyChangedHandler LabelVisibilityChanged;

        public static readonly DependencyProperty FocusLineVisibilityProperty = DependencyProperty.Register("FocusLineVisibility", typeof(Visibility), typeof(CombinQuotationAnalysis), new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 十字光标显示状态
        /// </summary>
        public Visibility FocusLineVisibility
        {
            get { return (Visibility)GetValue(FocusLineVisibilityProperty); }
            set { SetValue(FocusLineVisibilityProperty, value); }
        }
        public event PropertyChangedHandler FocusLineVisibilityChanged;

        public static readonly DependencyProperty LabelTimeProperty = DependencyProperty.Register("LabelTime", typeof(string), typeof(CombinQuotationAnalysis), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 显示的时间点
        /// </summary>
        public string LabelTime
        {
            get { return (string)GetValue(LabelTimeProperty); }
            set { SetValue(LabelTimeProperty, value); }
        }
        public event PropertyChangedHandler LabelTimeChanged;

        public static readonly DependencyProperty LabelPriceProperty = DependencyProperty.Register("LabelPrice", typeof(string), typeof(CombinQuotationAnalysis), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 显示的价格
        /// </summary>
        public string LabelPrice
        {
            get { return (string)GetValue(LabelPriceProperty); }
            set { SetValue(LabelPriceProperty, value); }
        }
        public event PropertyChangedHandler LabelPriceChanged;

        /// <summary>
        /// Toggled by a double click inside the plot. It starts false, so the focus lines stay
        /// hidden until the first double click.
        /// </summary>
        private bool ShowAxisLine;

        /// <summary>
        /// 1-based minute position under the mouse, capped at the combination proxy's item count.
        /// The matching item index is TimeValue - 1.
        /// </summary>
        private int TimeValue;

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            // Uses MousePoint from the last mouse move, not the click's own position. The toggle
            // also requires the index series, DataSource[0], to report a non-zero Count and the
            // combination data to be checked.
            if (MousePoint.X > this.CanvasInfo.XAxisInfo.Left && MousePoint.X < this.CanvasInfo.XAxisInfo.Right && MousePoint.Y < this.CanvasInfo.YAxisInfo.Bottom && MousePoint.Y > this.CanvasInfo.YAxisInfo.Top
                && DataSource != null && DataSource[0].Count > 0 && ComSymbolProxy != null && ComSymbolProxy.IsDataSourceChecked)
            {
                ShowAxisLine = !ShowAxisLine;

                FocusLineVisibility = ShowAxisLine ? Visibility.Visible : Visibility.Collapsed;

                SetFocusLinePosition();
            }
        }

        /// <summary>
        /// 设置十字线位置
        /// </summary>
        private void SetFocusLinePosition()
        {
            try
            {
                // Skipped when the X axis is 10 pixels wide or less, or when the combination data
                // is not checked.
                if (ComSymbolProxy != null && this.CanvasInfo.XAxisInfo.Width > 10 && ComSymbolProxy.IsDataSourceChecked)
                {
                    // Minutes per pixel times the pixel offset from the axis left edge, rounded
                    // up. MinutesPerDay 240 over width 480 gives 0.5, so X = Left + 101 maps to
                    // ceil(50.5) = 51. With only 40 items, the cap lowers it to 40.
                    double every = ComSymbolProxy.MinutesPerDay / (this.CanvasInfo.XAxisInfo.Width);
                    int darwnum = (int)Math.Ceiling((this.MousePoint.X - this.CanvasInfo.XAxisInfo.Left) * every);
                    if (darwnum > ComSymbolProxy.Count)
                    {
                        darwnum = ComSymbolProxy.Count;
                    }
                    this.TimeValue = darwnum;
                    TrendAnalysis_TimeValueChanged();
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, and the exception is not rethrown.
                LogHelper.LogMsg(ex.Message.ToString());
            }
        }

        /// <summary>
        /// 十字线显示时间点，价格，值
        /// </summary>
        private void TrendAnalysis_TimeValueChanged()
        {
            // A side whose proxy lacks data, or has fewer items than TimeValue, keeps null or 0
            // here, so Detail shows zeros for that side.
            DateTime? occurTime = null;
            double closePrice = 0, indexPrice = 0, dayClosePrice = 0, dayOpenPrice = 0;
            int dec = 0;
            int index = this.TimeValue - 1;
            if (ComSymbolProxy != null && ComSymbolProxy.Symbol != null && ComSymbolProxy.IsDataSourceChecked && ComSymbolProxy.Count >= this.TimeValue)
            {
                // dayClosePrice comes from the combination symbol's ClosePrice, and dayOpenPrice
                // from the index symbol's ClosePrice. Detail receives both, together with the two
                // item prices and their difference.
                ChartItem item = ComSymbolProxy.GetItemByIndex(index);
                occurTime = item.OccurTime;
                closePrice = item.ClosePrice;
                dayClosePrice = ComSymbolProxy.Symbol.ClosePrice;
                dec = ComSymbolProxy.Symbol.Decimal;
                LabelTime = occurTime.Value.ToShortTimeString();
            }

            if (IndexSymbolProxy != null && IndexSymbolProxy.Symbol != null && IndexSymbolProxy.IsDataSourceChecked && IndexSymbolProxy.Count >= this.TimeValue)
            {
                ChartItem item = IndexSymbolProxy.GetItemByIndex(index);
                indexPrice = item.ClosePrice;
                dayOpenPrice = IndexSymbolProxy.Symbol.ClosePrice;
            }

            Detail.SetDrawingDetail(occurTime, closePrice, indexPrice, closePrice - indexPrice, dayClosePrice, dayOpenPrice, dec);


            // Pixels per minute, the inverse of the ratio in SetFocusLinePosition. Width 480 over
            // 240 minutes gives 2, so TimeValue 51 puts the vertical line at Left + 102 - 0.5. The
            // time label is centred on that X by subtracting half its ActualWidth. The price label
            // sits at the X axis Right edge, vertically centred on the mouse.
            double xevery = this.CanvasInfo.XAxisInfo.Width / (ComSymbolProxy.MinutesPerDay);
            XFocusLine.Margin = new Thickness(this.CanvasInfo.XAxisInfo.Left, this.MousePoint.Y - this.CanvasInfo.YAxisInfo.Top - 0.5, this.CanvasInfo.YAxisInfo.Width, 0);
            YFocusLine.Margin = new Thickness(this.CanvasInfo.XAxisInfo.Left + xevery * TimeValue - 0.5, 0, 0, 0);
            TimeLabel.Margin = new Thickness(this.CanvasInfo.XAxisInfo.Left + xevery * TimeValue - TimeLabel.ActualWidth / 2, 0, 0, 0);
            PriceVolumnLabel.Margin = new Thickness(this.CanvasInfo.XAxisInfo.Right, this.MousePoint.Y - this.CanvasInfo.YAxisInfo.Top - PriceVolumnLabel.Height / 2, 0, 0);
        }
        #endregion

        #region 组合价格详细
        public static readonly DependencyProperty DetailProperty = DependencyProperty.Register("Detail", typeof(CombinQuotationDetail), typeof(CombinQuotationAnalysis), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Readout for the focus line. It is created in the constructor, and SetDrawingDetail with
        /// null and zeros blanks it whenever data is cleared.
        /// </summary>
        public CombinQuotationDetail Detail
        {
            get { return (CombinQuotationDetail)GetValue(DetailProperty); }
            set { SetValue(DetailProperty, value); }
        }
        public event PropertyChangedHandler DetailChanged;
        #endregion

        /// <summary>
        /// Refreshes CanvasInfo's colours and redraws this control. It then builds new width-1 pens
        /// for the three series from the new brushes, re-renders both charts and recolours the
        /// focus lines.
        /// </summary>
        protected override void OnWindowSkinsChanged(object sender, ThemeChangedArgs e)
        {
            base.OnWindowSkinsChanged(sender, e);

            if (this.CanvasInfo != null)
            {
                this.CanvasInfo.OnSkinChanged();
            }

            this.InvalidateVisual();

            IndexUniversalInfo.ColorPen = new System.Windows.Media.Pen(this.CanvasInfo.Colors.IndexLineBrush, 1);
            CombinUniversalInfo.ColorPen = new System.Windows.Media.Pen(this.CanvasInfo.Colors.CombinLineBrush, 1);
            DiffUniversalInfo.ColorPen = new System.Windows.Media.Pen(this.CanvasInfo.Colors.DiffLineBrush, 1);
            ClosePriceChart.OnRender();
            DiffPriceChart.OnRender();

            XFocusLine.Stroke = this.CanvasInfo.Colors.FocusLineColor;
            YFocusLine.Stroke = this.CanvasInfo.Colors.FocusLineColor;
        }

        #region 双排模式

        /// <summary>
        /// Defaults to a space. Only the value '2' is acted on.
        /// </summary>
        public static readonly DependencyProperty ModeProperty = DependencyProperty.Register("Mode", typeof(char), typeof(CombinQuotationAnalysis), new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public char Mode
        {
            get { return (char)GetValue(ModeProperty); }
            set { SetValue(ModeProperty, value); }
        }
        public event PropertyChangedHandler ModeChanged;

        /// <summary>
        /// Mode '2' loads the cc2 and cc3 resources into ccarea and ccarea2. Any other value,
        /// including a change back, leaves the current content in place. FindResource throws when a
        /// key is missing, and the as cast yields null if the resource is not a ContentControl.
        /// </summary>
        private void CombinQuotationAnalysis_ModeChanged()
        {
            if (this.Mode == '2')
            {
                ContentControl cc2 = this.FindResource("cc2") as ContentControl;
                this.ccarea.Content = cc2;
                ContentControl cc3 = this.FindResource("cc3") as ContentControl;
                this.ccarea2.Content = cc3;
            }
        }
        #endregion
    }


}
