/*
 * A WPF window that draws an intraday price and volume chart for one symbol, with a focus
 * crosshair, a draggable detail panel and optional overlaid summation symbols. Setting SymbolID
 * resolves the symbol, hands it to DrawingDataProxy, clears the overlays, picks a painter from the
 * symbol type and exchange, and redraws the price, volume and time canvases. Mouse moves and the
 * Left/Right keys both set TimeValue, a 1-based index into the chart proxy's items, and the
 * TimeValue change handler fills DrawingDetail and places the time label. ArrangeOverride
 * recomputes the CanvasInfo axis geometry that the hit tests and focus-line arithmetic read on
 * every mouse move.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using QuadeRia.Controls;
using Cubic.Business;
using Cubic.GlobalInfo;
using static Cubic.Quotation.ChartBase;
using Cubic.Quotation;
using Cubic.TrendAnalysis.Painter;
using Cubic.Wizard;
using static Cubic.Wizard.WindowManager;
using System.Windows.Input;

namespace Cubic.TrendAnalysis
{
    public partial class TrendAnalysis : WindowBase
    {
        /// <summary>
        /// The four painters are built once per window; SetPainter assigns one of these instances
        /// to Painter rather than creating new ones on each symbol change.
        /// </summary>
        readonly StockPainter MyStockPainter = new StockPainter();
        readonly FuturePainter MyFuturePainter = new FuturePainter();
        readonly CommodityFuturesPainter MyCommodityFuturesPainter = new CommodityFuturesPainter();
        readonly IndexPainter MyIndexPainter = new IndexPainter();
        /// <summary>
        /// Day count for multi-day mode, kept between 1 and 5 by OnKeyDown and then replaced by the
        /// proxy's ActualDays, which can be lower than what was asked for.
        /// </summary>
        int Days = 1;

        public TrendAnalysis()
        {
            InitializeComponent();
            // In the designer, or when not on the main thread, construction stops here, so
            // CanvasInfo, DrawingDataProxy and DrawingDetail remain null and none of the handlers
            // below are attached.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
                return;
            this.CanvasInfo = new CanvasInfo();
            this.DrawingDataProxy = new DrawingDataProxy();
            this.DrawingDetail = new DrawingDetail();
            // These subscriptions connect the axis-line, symbol and time-position changes to the
            // handlers further down; without them, setting SymbolID or TimeValue would not update
            // the chart.
            ShowAxisLineChanged += TrendAnalysis_ShowAxisLineChanged;
            SymbolIDChanged += TrendAnalysis_SymbolIDChanged;
            TimeValueChanged += TrendAnalysis_TimeValueChanged;
            // The refresh handler marshals its work onto CommonDispatcher, so it does not depend
            // on which thread raises OnRefresh.
            this.DrawingDataProxy.OnRefresh += DrawingDataProxy_RefreshEvent;
            // If the user has no menu entry tied to MKTTechnicalAnalysis, the button bound to
            // AnalysisVisibility is hidden; trendAnalysis_Click opens that same window.
            if (!GlobalContext.UserContext.MenuInfos.Any(x => x.CubicRelation == MenuDllRelation.Relation.MKTTechnicalAnalysis))
                AnalysisVisibility = Visibility.Collapsed;
        }

        public static readonly DependencyProperty DrawingDataProxyProperty = DependencyProperty.Register("DrawingDataProxy", typeof(DrawingDataProxy), typeof(TrendAnalysis),
                                  new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public DrawingDataProxy DrawingDataProxy
        {
            get { return (DrawingDataProxy)GetValue(DrawingDataProxyProperty); }
            set { SetValue(DrawingDataProxyProperty, value); }
        }
        public event PropertyChangedHandler DrawingDataProxyChanged;
        /// <summary>
        /// Runs on each proxy refresh: with checked data, the detail panel shows the newest item;
        /// otherwise it is reset to zeros with a null symbol. The three canvases are then redrawn
        /// in every case.
        /// </summary>
        private void DrawingDataProxy_RefreshEvent()
        {
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                if (DrawingDataProxy != null && DrawingDataProxy.ChartProxy != null && DrawingDataProxy.ChartProxy.IsDataSourceChecked)
                {
                    // Index Count - 1 picks the most recent item, so after a refresh the detail
                    // panel tracks the live tail rather than the focus position.
                    var ChartItem = DrawingDataProxy.ChartProxy.GetItemByIndex(DrawingDataProxy.ChartProxy.Count - 1);
                    DrawingDetail.SetDrawingDetail(ChartItem.OccurTime, ChartItem.ClosePrice, ChartItem.Volume, ChartItem.Amount, ChartItem.KnockAvgPrice, Symbol);
                }
                else
                    DrawingDetail.SetDrawingDetail(null, 0, 0, 0, 0, null);
                //刷新数据
                PriceCanvas.OnRender();
                VolumeCanvas.OnRender();
                XCanvas.OnRender();
            }));
        }

        #region setting

        #region menuitemsetting

        /// <summary>
        /// Opens the SummationBar dialog, filtered by the main symbol's type, to choose a symbol to
        /// overlay. A cancelled dialog, a blank ID or an ID the quotation center cannot resolve
        /// leaves the chart unchanged.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            var SymbolID = string.Empty;
            var f = new SummationBar();
            f.SetSymbolType(DrawingDataProxy.ChartProxy.Symbol);
            f.ShowDialog(Window, null);
            if (!f.IsSuccess)
                return;
            SymbolID = f.SymbolID;
            if (!string.IsNullOrWhiteSpace(SymbolID))
            {
                var MySymbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
                if (MySymbol == null)
                    return;
                SetSummSymbol(MySymbol, true);
            }
        }

        /// <summary>
        /// Adds a symbol as an overlay. It is skipped when the symbol is null, is already a key in
        /// ChartProxys, or shares a ServerCode with an existing proxy. The brush is the first entry
        /// of BrushList not already used by a proxy, for example with BrushList A, B, C and proxies
        /// using A and C it picks B; when all are taken it falls back to white. A display row is
        /// added only when isCanDel is true.
        /// </summary>
        private void SetSummSymbol(SymbolBase symbol, bool isCanDel)
        {
            if (symbol != null && this.DrawingDataProxy != null && !this.DrawingDataProxy.ChartProxys.ContainsKey(symbol))
            {
                if (this.DrawingDataProxy.ChartProxys.Select(x => x.Value.Symbol.ServerCode).Contains(symbol.ServerCode))
                    return;
                Brush brush = Brushes.White;
                foreach (var item in this.CanvasInfo.Colors.BrushList)
                {
                    if (!this.DrawingDataProxy.ChartProxys.Select(x => x.Value.ColorBrush).Contains(item))
                    {
                        brush = item;
                        break;
                    }
                }
                this.DrawingDataProxy.SetSummationSymbol(symbol, brush);

                // SummDisplays starts as null and is created on the first overlay, which is why
                // the other readers in this class check it for null.
                if (SummDisplays == null)
                    SummDisplays = new ObservableCollection<SummDisplay>();
                if (isCanDel)
                    SummDisplays.Add(new SummDisplay
                    {
                        Name = symbol.Name,
                        KnockPrice = symbol.KnockPrice,
                        ServerCode = symbol.ServerCode,
                        Brush = brush
                    });
            }
        }

        /// <summary>
        /// On a double click, the StackPanel's Tag is read as the symbol ID of the overlay row and
        /// that overlay is removed; single clicks are ignored.
        /// </summary>
        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                var SummID = (sender as StackPanel).Tag.ToString();

                var Summsymbol = BusinessCenter.QuotationCenter.GetSymbol(SummID);
                if (Summsymbol == null)
                    return;
                RemoveSymbol(Summsymbol);
            }
        }

        /// <summary>
        /// Removes the overlay from the proxy and then the matching display row, matched by
        /// ServerCode. Only the price canvas is redrawn here.
        /// </summary>
        private void RemoveSymbol(SymbolBase symbol)
        {
            if (symbol == null)
                return;
            DrawingDataProxy.RemoveSummationSymbol(symbol);
            if (SummDisplays != null)
            {
                var item = SummDisplays.Where(x => x.ServerCode == symbol.ServerCode).FirstOrDefault();
                if (item != null)
                    SummDisplays.Remove(item);
            }
            PriceCanvas.OnRender();
        }

        #endregion

        #region dependency

        [AutoTrigger("SymbolID", AutoTriggerMode.OneWay)]
        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }

        public event PropertyChangedHandler SymbolIDChanged;

        /// <summary>
        /// Acts only when the resolved symbol differs from the current one; setting the same ID
        /// again does nothing. A new symbol resets the chart, the overlays, the painter and the
        /// detail panel, while an ID that resolves to null clears them all.
        /// </summary>
        private void TrendAnalysis_SymbolIDChanged()
        {
            var symbol = BusinessCenter.QuotationCenter.GetSymbol(SymbolID);
            if (symbol != null && Symbol != symbol)
            {
                this.Symbol = symbol;
                // Futures hide the analysis button; this handler never sets it back to Visible for
                // a later symbol of another type.
                if (Symbol.SymbolType == SymbolType.Future)
                    AnalysisVisibility = Visibility.Collapsed;
                this.DrawingDataProxy.SetSymbol(Symbol,1);
                if (SummDisplays != null)
                {
                    // The ServerCodes are copied into a list first because the loop removes rows
                    // from SummDisplays, and enumerating an ObservableCollection while it is being
                    // changed throws InvalidOperationException.
                    var list  = SummDisplays.Select(x => x.ServerCode).ToList();                  
                    foreach (var item in list)
                    {
                        var symb = QuotationCenter.QuotCenter.GetSymbol(item);
                        if (symb != null)
                            this.DrawingDataProxy.RemoveSummationSymbol(symb);
                        var It = SummDisplays.Where(x => x.ServerCode == item).FirstOrDefault();
                        if (It != null)
                            SummDisplays.Remove(It);
                        // The overlay's colour entry, keyed by ServerCode, is also dropped so that
                        // skin changes do not recolour a symbol that is no longer shown.
                        CanvasInfo.SymbolBrushDic.Remove(item);
                    }
                }
                //设置画布图形
                SetPainter();
                //重置详细面板
                DrawingDetail.SetDrawingDetail(null, 0, 0, 0, 0, Symbol);
                
                if (Symbol.ExchID=='S' ||Symbol.ExchID =='D' ||Symbol.ExchID=='Z')
                {
                    //不显示汇总合约按钮
                    addSymbol.Visibility =  Visibility.Collapsed;
                }
                else
                {
                    // For any exchange other than S, D or Z, the add-overlay button is shown
                    // again.
                    addSymbol.Visibility = Visibility.Visible;
                }
               
                //刷新数据
                PriceCanvas.OnRender();
                VolumeCanvas.OnRender();
                XCanvas.OnRender();
            }
            // An unknown or empty ID clears the symbol, the proxy, the detail panel and the
            // painter, then redraws the empty canvases.
            if (symbol == null)
            {
                this.Symbol = null;
                this.DrawingDataProxy.SetSymbol(null,1);
                this.DrawingDetail.SetDrawingDetail(null, 0, 0, 0, 0, null);
                SetPainter();
                //刷新数据
                PriceCanvas.OnRender();
                VolumeCanvas.OnRender();
                XCanvas.OnRender();
            }
        }

        /// <summary>
        /// Chooses the painter: stocks use the stock painter and indexes the index painter. For
        /// futures, exchange 'F' uses the future painter, 'X' reuses the stock painter, and any
        /// other exchange uses the commodity painter. Other symbol types leave Painter unchanged.
        /// </summary>
        private void SetPainter()
        {
            if (Symbol == null)
                this.Painter = null;
            else if (Symbol.SymbolType == SymbolType.Stock)
                this.Painter = MyStockPainter;
            else if (Symbol.SymbolType == SymbolType.Index)
                this.Painter = MyIndexPainter;
            else if (Symbol.SymbolType == SymbolType.Future || Symbol.SymbolType == SymbolType.Future)
            {

                if (Symbol.ExchID == 'F')
                    this.Painter = MyFuturePainter;
                else if (Symbol.ExchID == 'X')
                    this.Painter = MyStockPainter;
                else
                    this.Painter = MyCommodityFuturesPainter;
            }
        }

        public static readonly DependencyProperty PainterProperty = DependencyProperty.Register("Painter", typeof(IPainter), typeof(TrendAnalysis),
                                  new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public IPainter Painter
        {
            get { return (IPainter)GetValue(PainterProperty); }
            set { SetValue(PainterProperty, value); }
        }
        public event PropertyChangedHandler PainterChanged;

        #endregion

        #region mouse process
        /// <summary>
        /// Left/Right move TimeValue by one bar, clamped to 1..Count. For example, at TimeValue 1
        /// Left gives 0, which becomes 1; with Count 240 at 240, Right gives 241, which becomes
        /// 240. Up/Down change the number of days shown. Both cases mark the key as handled even
        /// when nothing changed.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.Focus();
            if (e.Key == Key.Left || e.Key == Key.Right)
            {
                if (DrawingDataProxy != null && DrawingDataProxy.ChartProxy.IsDataSourceChecked)
                {
                    var tmp = 1;
                    if (e.Key == Key.Left)
                        tmp = TimeValue - 1;
                    else if (e.Key == Key.Right)
                        tmp = TimeValue + 1;
                    if (tmp < 1)
                        TimeValue = 1;
                    else if (tmp > DrawingDataProxy.ChartProxy.Count)
                        TimeValue = DrawingDataProxy.ChartProxy.Count;
                    else
                        TimeValue = tmp;
                    SetFocusLinePositionByTimevalue();
                }
                e.Handled = true;
            }
            else if (e.Key == Key.Up || e.Key == Key.Down)
            {
                // Down adds a day and Up removes one, within 1..5, and the mouse crosshair is
                // turned off. Days is then replaced by the days the proxy actually has, and
                // TimeValue is shifted by the change in days times MinutesPerDay. For example,
                // with MinutesPerDay 240, going from 1 to 2 actual days adds 240 to TimeValue.
                if (ShowMultiday)
                {
                    ShowAxisLine = false;
                    var OldDay = Days;
                    if (e.Key == Key.Down)
                    {
                        Days++;
                        if (Days > 5)
                            Days = 5;
                    }
                    else if (e.Key == Key.Up)
                    {
                        Days--;
                        if (Days < 1)
                            Days = 1;
                    }                    
                    DrawingDataProxy.SetDays(Days);
                    if (DrawingDataProxy.ChartProxy != null)
                    {
                        Days = DrawingDataProxy.ChartProxy.ActualDays;
                        var tmpd = DrawingDataProxy.ChartProxy.ActualDays - OldDay;
                        var tmpk = tmpd * DrawingDataProxy.ChartProxy.MinutesPerDay;
                        TimeValue += tmpk;
                        SetFocusLinePositionByTimevalue();
                    }
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Offsets from the detail control's top-left margin to the mouse at button-down, so a drag
        /// keeps the grab point under the cursor.
        /// </summary>
        double xdiff;
        double ydiff;
        bool isMoveDetailControl;
        /// <summary>
        /// Takes keyboard focus and records the grab offset. Drag mode is entered only when the
        /// clicked element sits inside a DetailControl.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.Focus();
            Point mousePoint = e.GetPosition(this);
            this.xdiff = mousePoint.X - this.detailControl.Margin.Left;
            this.ydiff = mousePoint.Y - detailControl.Margin.Top;

            //获取鼠标点击的控件
            IInputElement WpfControl = e.Device.Target;
            DetailControl ucctrl = ViewHelper.TryFindParentWPF<DetailControl>(WpfControl as UIElement);
            if (ucctrl != null)
            {
                this.isMoveDetailControl = true;
                return;
            }
            this.isMoveDetailControl = false;
        }

        /// <summary>
        /// Any button release ends dragging of the detail panel.
        /// </summary>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            this.isMoveDetailControl = false;
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Stores the mouse position, moves the detail panel while it is dragged, then hit-tests
        /// the plot area. Outside the plot, or with no checked data, the force line and price label
        /// are hidden; inside, the position is turned into a bar index unless the panel is being
        /// dragged.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            MousePoint = e.GetPosition(this);
            if (isMoveDetailControl && e.LeftButton == MouseButtonState.Pressed)
            {
                // The panel is clamped inside the window: x stays between 0 and ActualWidth minus
                // the panel width, and y likewise with the heights.
                double move_x = MousePoint.X - xdiff;
                if (move_x < 0)
                    move_x = 0;
                else if (move_x > this.ActualWidth - this.detailControl.Width)
                    move_x = this.ActualWidth - this.detailControl.Width;
                double move_y = MousePoint.Y - ydiff;
                if (move_y < 0)
                    move_y = 0;
                else if (move_y > this.ActualHeight - this.detailControl.Height)
                    move_y = this.ActualHeight - this.detailControl.Height;
                this.detailControl.Margin = new Thickness(move_x, move_y, 0, 0);
            }

            //本窗口是分时走势功能界面
            if (MousePoint.X < CanvasInfo.XAxisInfo.Left || MousePoint.X > CanvasInfo.XAxisInfo.Right || MousePoint.Y < CanvasInfo.YAxisInfo.Top
                || MousePoint.Y > CanvasInfo.YAxisInfo.Bottom || DrawingDataProxy.ChartProxy == null || !DrawingDataProxy.ChartProxy.IsDataSourceChecked)
            {
                ShowForceLine = Visibility.Collapsed;
                ShowLabel = Visibility.Collapsed;
            }
            else
            {
                #region focus line 
                // The detail window appears only when the crosshair is on and
                // CanDisplayDetailWindow allows it, and the force line is hidden while the panel
                // is being dragged.
                if (!ShowAxisLine)
                {
                    ShowDetail = Visibility.Collapsed;
                    ShowForceLine = Visibility.Collapsed;
                }
                else
                {
                    ShowDetail = CanDisplayDetailWindow ? Visibility.Visible : Visibility.Collapsed;
                    ShowForceLine = isMoveDetailControl ? Visibility.Collapsed : Visibility.Visible;
                }
                ShowLabel = Visibility.Visible;
                if (!this.isMoveDetailControl)
                {
                    // xunit is minutes per pixel, and the offset uses YAxisInfo.Width, which
                    // equals XAxisInfo.Left because RenderRect starts at 0. For example, with
                    // MinuteCount 240 and a width of 480, xunit is 0.5, and a point 101 px into
                    // the plot gives ceil(50.5) = 51. The index is clamped to Count, so the cursor
                    // past the last bar points at the last bar.
                    var xunit = DrawingDataProxy.MinuteCount / CanvasInfo.XAxisInfo.Width;
                    var xcount = (int)Math.Ceiling((MousePoint.X - CanvasInfo.YAxisInfo.Width) * xunit);
                    if (xcount > DrawingDataProxy.ChartProxy.Count)
                        xcount = DrawingDataProxy.ChartProxy.Count;
                    TimeValue = xcount;
                    SetFocusLinePositionByMousePoint();
                    // The label shows the price canvas text when it has any, otherwise the volume
                    // canvas text.
                    if (!string.IsNullOrEmpty(this.PriceCanvas.DisplayText))
                        this.PriceVolumnLabel.Content = PriceCanvas.DisplayText;
                    else if (!string.IsNullOrEmpty(this.VolumeCanvas.DisplayText))
                        PriceVolumnLabel.Content = VolumeCanvas.DisplayText;
                }
                #endregion

            }
        }

        /// <summary>
        /// A double click inside the plot toggles the crosshair when data is loaded; without data,
        /// it always turns the crosshair off.
        /// </summary>
        protected override void OnPreviewMouseDoubleClick(MouseButtonEventArgs e)
        {
            if (DrawingDataProxy.ChartProxy != null && DrawingDataProxy.ChartProxy.IsDataSourceChecked)
            {
                if (MousePoint.X > CanvasInfo.XAxisInfo.Left && MousePoint.X < CanvasInfo.XAxisInfo.Right
                && MousePoint.Y < CanvasInfo.YAxisInfo.Bottom && MousePoint.Y > CanvasInfo.YAxisInfo.Top)
                    ShowAxisLine = !ShowAxisLine;
            }
            else ShowAxisLine = false;
        }

        #endregion

        #region set axis

        /// <summary>
        /// Turning the crosshair on shows the force line and, if allowed, the detail window, moves
        /// the lines to the current mouse point and puts the detail panel back at the top-left
        /// corner.
        /// </summary>
        private void TrendAnalysis_ShowAxisLineChanged()
        {
            if (!ShowAxisLine)
            {
                ShowDetail = Visibility.Collapsed;
                ShowForceLine = Visibility.Collapsed;
            }
            else
            {
                ShowDetail = CanDisplayDetailWindow ? Visibility.Visible : Visibility.Collapsed;
                ShowForceLine = Visibility.Visible;
                SetFocusLinePositionByMousePoint();
                this.detailControl.Margin = new Thickness(0);
            }
        }

        /// <summary>
        /// Only runs once the X axis is wider than 10 px and the proxy is checked. Limit is the x
        /// position of the last data bar, so the vertical line follows the mouse but never goes
        /// past the data. For example, with width 480, MinuteCount 240 (2 px per minute), Count 100
        /// and Left 50, Limit is 250: a mouse at 300 gives 250, and a mouse at 200 gives 200.
        /// </summary>
        private void SetFocusLinePositionByMousePoint()
        {
            if (CanvasInfo != null && CanvasInfo.XAxisInfo.Width > 10 && DrawingDataProxy != null && DrawingDataProxy.IsCheckedProxy)
            {

                var Intervalx = this.CanvasInfo.XAxisInfo.Width / DrawingDataProxy.MinuteCount;
                var Limit = Intervalx * DrawingDataProxy.ChartProxy.Count + CanvasInfo.XAxisInfo.Left;
                if (MousePoint.X < Limit)
                    Limit = MousePoint.X;

                if (ShowAxisLine)
                {
                    // The crosshair lines move only while ShowAxisLine is on; the price label and
                    // time label below follow the mouse in both cases.
                    this.XFocusLine.Margin = new Thickness(CanvasInfo.XAxisInfo.Left, MousePoint.Y - this.CanvasInfo.YAxisInfo.Top - 1, this.CanvasInfo.YAxisInfo.Width, 0);
                    this.YFocusLine.Margin = new Thickness(Limit, 0, 0, 0);
                }                
                this.PriceVolumnLabel.Margin = new Thickness(CanvasInfo.XAxisInfo.Right, MousePoint.Y - this.CanvasInfo.YAxisInfo.Top - this.PriceVolumnLabel.Height / 2, 0, 0);

                XCanvas.TimeLabel.Margin = new Thickness(Limit - this.XCanvas.TimeLabel.ActualWidth / 2, 0, 0, 0);
            }
        }

        /// <summary>
        /// Keyboard path: places the lines at the selected bar's close price rather than at the
        /// mouse. The width per minute comes from MinutesPerDay times Days, not from MinuteCount.
        /// An index outside the data returns without moving anything.
        /// </summary>
        private void SetFocusLinePositionByTimevalue()
        {
            if (CanvasInfo != null && CanvasInfo.XAxisInfo.Width > 10 && DrawingDataProxy != null && DrawingDataProxy.IsCheckedProxy)
            {
                var item = this.DrawingDataProxy.ChartProxy.GetItemByIndex(TimeValue - 1);
                if (item == null)
                    return;
                var y = PriceCanvas.GetRelativePosition(item.ClosePrice);
                var xunit = CanvasInfo.XAxisInfo.Width / (DrawingDataProxy.ChartProxy.MinutesPerDay * DrawingDataProxy.Days);

                this.XFocusLine.Margin = new Thickness(CanvasInfo.XAxisInfo.Left, y, CanvasInfo.XAxisInfo.Left, 0);
                this.YFocusLine.Margin = new Thickness(xunit * TimeValue + CanvasInfo.XAxisInfo.Left - YFocusLine.ActualWidth / 2, 0, 0, 0);
                this.PriceVolumnLabel.Margin = new Thickness(0, y - this.PriceVolumnLabel.Height / 2, 0, 0);
                // The price uses the symbol's decimal count as its format precision; for example,
                // Decimal 2 builds "{0:F2}" and shows 12.30.
                this.PriceVolumnLabel.Content = string.Format("{0:F" + DrawingDataProxy.Symbol.Decimal + "}", item.ClosePrice);
                //time
                XCanvas.TimeLabel.Margin = new Thickness(xunit * TimeValue + CanvasInfo.XAxisInfo.Left - XCanvas.TimeLabel.ActualWidth / 2, 0, 0, 0);
            }
        }

        /// <summary>
        /// Fills the detail panel from item TimeValue - 1 and relabels the time axis: a single day
        /// shows only the short time, and several days prefix month-day. Any exception in this
        /// block is caught and ignored, which leaves the previous panel and label in place.
        /// </summary>
        private void TrendAnalysis_TimeValueChanged()
        {
            if (CanvasInfo != null && DrawingDataProxy != null && DrawingDataProxy.IsCheckedProxy && DrawingDataProxy.ChartProxy.IsDataSourceChecked && TimeValue > 0)
            {
                try
                {
                    var item = DrawingDataProxy.ChartProxy.GetItemByIndex(TimeValue - 1);
                    DrawingDetail.SetDrawingDetail(item.OccurTime, item.ClosePrice, item.Volume, item.Amount, item.KnockAvgPrice, Symbol);
                    var time = item.OccurTime;
                    XCanvas.TimeLabel.Content = DrawingDataProxy.Days <= 1 ? time.ToShortTimeString() : string.Format("{0}-{1} {2}", time.Month, time.Day, time.ToShortTimeString());
                    // UpdateLayout makes ActualWidth reflect the new text before the label is
                    // centred on the bar in the next lines.
                    XCanvas.TimeLabel.UpdateLayout();
                    var Intervalx = CanvasInfo.XAxisInfo.Width / DrawingDataProxy.MinuteCount;
                    // When the proxy holds fewer days than requested, the label is shifted right
                    // by the missing days. For example, Days 3, ActualDays 2, 240 minutes per day
                    // and 0.5 px per minute give an offset of 120 px.
                    var offset = (DrawingDataProxy.Days - DrawingDataProxy.ChartProxy.ActualDays) * Intervalx * DrawingDataProxy.ChartProxy.MinutesPerDay;
                    XCanvas.TimeLabel.Margin = new Thickness(CanvasInfo.XAxisInfo.Left + Intervalx * TimeValue - XCanvas.TimeLabel.ActualWidth / 2 + offset, 0, 0, 0);
                }
                catch (Exception)
                {
                }
            }
        }

        public bool ShowAxisLine
        {
            get { return (bool)GetValue(ShowAxisLineProperty); }
            set { SetValue(ShowAxisLineProperty, value); }
        }

        public event PropertyChangedHandler ShowAxisLineChanged;

        #endregion

        #region render
        /// <summary>
        /// Draws a border with NormalPen around the whole window; failures are logged and then
        /// rethrown wrapped in a new exception.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            try
            {

                DrawingHelper.DrawingRect(CanvasInfo.NormalPen, new Rect(new Point(0, 0), new Point(ActualWidth, ActualHeight)), drawingContext);
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex);
                throw new Exception(string.Format("TrendAnalysis OnRender Exception", ex.Message), ex);
            }
        }

        public Rect RenderRect { get; set; }

        /// <summary>
        /// Recomputes CanvasInfo on every arrange pass, so the hit tests and focus-line arithmetic
        /// use the current size.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            RenderRect = new Rect(arrangeBounds);          
            RefreshCanvasInfo();
            return base.ArrangeOverride(arrangeBounds);
        }

        /// <summary>
        /// The X axis begins after one Y-axis width, and its width removes two Y-axis widths plus
        /// the strategies panel. For example, width 1000, Y axis 60 and panel 200 give Left 60 and
        /// Width 680. The Y axis starts below the YAxisTop row and takes whatever height the X-axis
        /// row and that top leave.
        /// </summary>
        private void RefreshCanvasInfo()
        {
            if (CanvasInfo == null)
                CanvasInfo = new CanvasInfo();
            CanvasInfo.Rect = RenderRect;
            CanvasInfo.XAxisInfo.Left = CanvasInfo.Rect.Left + CanvasInfo.YAxisInfo.Width;
            CanvasInfo.XAxisInfo.Width = CanvasInfo.Rect.Width - CanvasInfo.YAxisInfo.Width * 2 - StrategiesPanel.Width.Value;
            CanvasInfo.XAxisInfo.Height = XAxisHeight.Height.Value;
            CanvasInfo.YAxisInfo.Top = YAxisTop.Height.Value;
            CanvasInfo.YAxisInfo.Height = CanvasInfo.Rect.Height - CanvasInfo.XAxisInfo.Height - CanvasInfo.YAxisInfo.Top;
        }

        public CanvasInfo CanvasInfo
        {
            get { return (CanvasInfo)GetValue(CanvasInfoProperty); }
            set { SetValue(CanvasInfoProperty, value); }
        }
        public static readonly DependencyProperty SymbolIDProperty = DependencyProperty.Register("SymbolID", typeof(string), typeof(TrendAnalysis),
                                 new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public static readonly DependencyProperty CanvasInfoProperty = DependencyProperty.Register("CanvasInfo", typeof(CanvasInfo), typeof(TrendAnalysis),
                                  new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public event PropertyChangedHandler CanvasInfoChanged;

        /// <summary>
        /// Last mouse position relative to this window, shared by the move, double-click and
        /// focus-line code.
        /// </summary>
        public Point MousePoint
        {
            get { return (Point)GetValue(MousePointProperty); }
            set { SetValue(MousePointProperty, value); }
        }
        public static readonly DependencyProperty MousePointProperty = DependencyProperty.Register("MousePoint", typeof(Point), typeof(TrendAnalysis),
                                  new FrameworkPropertyMetadata(new Point(0, 0), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public event PropertyChangedHandler MousePointChanged;

        public static readonly DependencyProperty ShowAxisLineProperty = DependencyProperty.Register("ShowAxisLine", typeof(bool), typeof(TrendAnalysis),
                                  new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public DrawingDetail DrawingDetail
        {
            get { return (DrawingDetail)GetValue(DrawingDetailProperty); }
            set { SetValue(DrawingDetailProperty, value); }
        }
        public static readonly DependencyProperty DrawingDetailProperty = DependencyProperty.Register("DrawingDetail", typeof(DrawingDetail), typeof(TrendAnalysis),
                                  new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public event PropertyChangedHandler DrawingDetailChanged;

        public SymbolBase Symbol
        {
            get { return (SymbolBase)GetValue(SymbolProperty); }
            set { SetValue(SymbolProperty, value); }
        }
        public static readonly DependencyProperty SymbolProperty = DependencyProperty.Register("Symbol", typeof(SymbolBase), typeof(TrendAnalysis),
                                  new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// 1-based bar position with a default of 1; every lookup into the chart proxy uses
        /// TimeValue - 1.
        /// </summary>
        public int TimeValue
        {
            get { return (int)GetValue(TimeValueProperty); }
            set { SetValue(TimeValueProperty, value); }
        }
        public static readonly DependencyProperty TimeValueProperty = DependencyProperty.Register("TimeValue", typeof(int), typeof(TrendAnalysis),
                                  new FrameworkPropertyMetadata(1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public event PropertyChangedHandler TimeValueChanged;

        public Visibility ShowStrategriesPanel
        {
            get { return (Visibility)GetValue(ShowStrategriesPanelProperty); }
            set { SetValue(ShowStrategriesPanelProperty, value); }
        }
        public static readonly DependencyProperty ShowStrategriesPanelProperty = DependencyProperty.Register("ShowStrategriesPanel", typeof(Visibility), typeof(TrendAnalysis),
                                  new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public event PropertyChangedHandler ShowStrategriesPanelChanged;

        public Visibility ShowDetail
        {
            get { return (Visibility)GetValue(ShowDetailProperty); }
            set { SetValue(ShowDetailProperty, value); }
        }
        public static readonly DependencyProperty ShowDetailProperty = DependencyProperty.Register("ShowDetail", typeof(Visibility), typeof(TrendAnalysis),
                                  new FrameworkPropertyMetadata(Visibility.Collapsed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public event PropertyChangedHandler ShowDetailChanged;

        /// <summary>
        /// Starts Hidden and is collapsed while the detail panel is being dragged.
        /// </summary>
        public Visibility ShowForceLine
        {
            get { return (Visibility)GetValue(ShowForceLineProperty); }
            set { SetValue(ShowForceLineProperty, value); }
        }
        public static readonly DependencyProperty ShowForceLineProperty = DependencyProperty.Register("ShowForceLine", typeof(Visibility), typeof(TrendAnalysis),
                                  new FrameworkPropertyMetadata(Visibility.Hidden, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public event PropertyChangedHandler ShowForceLineChanged;

        /// <summary>
        /// Gates ShowDetail in both the mouse-move and crosshair-toggle paths.
        /// </summary>
        public bool CanDisplayDetailWindow
        {
            get { return (bool)GetValue(CanDisplayDetailWindowProperty); }
            set { SetValue(CanDisplayDetailWindowProperty, value); }
        }
        public static readonly DependencyProperty CanDisplayDetailWindowProperty = DependencyProperty.Register("CanDisplayDetailWindow", typeof(bool), typeof(TrendAnalysis),
                                  new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public event PropertyChangedHandler CanDisplayDetailWindowChanged;

        public Visibility AnalysisVisibility
        {
            get { return (Visibility )GetValue(AnalysisVisibilityProperty); }
            set { SetValue(AnalysisVisibilityProperty, value); }
        }

        public static readonly DependencyProperty AnalysisVisibilityProperty = DependencyProperty.Register("AnalysisVisibility", typeof(Visibility), typeof(TrendAnalysis),
                                  new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public event PropertyChangedHandler AnalysisVisibilityChanged;

        #endregion

        #endregion

        #region dispose

        /// <summary>
        /// Disposes the data proxy before the base cleanup runs.
        /// </summary>
        public override void OnDispose()
        {
            //释放引用
            this.DrawingDataProxy.Dispose();
            base.OnDispose();
        }

        #endregion

        #region Resource

        /// <summary>
        /// After a skin change, CanvasInfo reloads its colours, and each overlay gets the BrushList
        /// entry at its position in SymbolBrushDic, or white past the end of the list. The
        /// replacement dictionary is reassigned inside the loop, but foreach keeps enumerating the
        /// original one. Matching display rows receive the same brush before everything is redrawn.
        /// </summary>
        protected override void OnWindowSkinsChanged(object sender, ThemeChangedArgs e)
        {
            base.OnWindowSkinsChanged(sender, e);
            if (this.CanvasInfo != null)
                this.CanvasInfo.OnSkinChanged();
            var i = 0;
            if (this.CanvasInfo.SymbolBrushDic != null)
            {
                var dic = new Dictionary<string, Brush>();
                foreach (var symbol in this.CanvasInfo.SymbolBrushDic)
                {
                    Brush bru = Brushes.White;
                    if (i < this.CanvasInfo.Colors.BrushList.Count)
                        bru = this.CanvasInfo.Colors.BrushList[i];
                    dic[symbol.Key] = bru;
                    this.CanvasInfo.SymbolBrushDic = dic;
                    i++;
                    if (SummDisplays != null)
                    {
                        var item = SummDisplays.Where(x => x.ServerCode == symbol.Key).FirstOrDefault();
                        if (item != null)
                            item.Brush = bru;
                    }
                }
            }

            PriceCanvas.OnRender();
            VolumeCanvas.OnRender();
            XCanvas.OnRender();
            this.InvalidateVisual();
        }

        #endregion

        #region dependency

        /// <summary>
        /// Rows shown for overlay symbols; null until the first overlay is added by SetSummSymbol.
        /// </summary>
        public ObservableCollection<SummDisplay> SummDisplays
        {
            get { return (ObservableCollection<SummDisplay>)GetValue(SummDisplaysProperty); }
            set { SetValue(SummDisplaysProperty, value); }
        }
        public static readonly DependencyProperty SummDisplaysProperty = DependencyProperty.Register("SummDisplays", typeof(ObservableCollection<SummDisplay>), typeof(TrendAnalysis),
                                  new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public event PropertyChangedHandler SummDisplaysChanged;

        public Visibility ShowLabel
        {
            get { return (Visibility)GetValue(ShowLabelProperty); }
            set { SetValue(ShowLabelProperty, value); }
        }

        public static readonly DependencyProperty ShowLabelProperty = DependencyProperty.Register("ShowLabel", typeof(Visibility), typeof(TrendAnalysis),
                                  new FrameworkPropertyMetadata(Visibility.Hidden, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Defaults to true; when false, Up/Down leave the day count alone.
        /// </summary>
        public bool ShowMultiday
        {
            get { return (bool)GetValue(ShowMultidayProperty); }
            set { SetValue(ShowMultidayProperty, value); }
        }

        public static readonly DependencyProperty ShowMultidayProperty = DependencyProperty.Register("ShowMultiday", typeof(bool), typeof(TrendAnalysis),
                                  new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public event PropertyChangedHandler ShowMultidayChanged;
        #endregion

        /// <summary>
        /// Opens the technical analysis window for the current SymbolID, passing the ID as its
        /// parameters; nothing happens if the window cannot be created.
        /// </summary>
        void trendAnalysis_Click(object sender, RoutedEventArgs e)
        {            
            var win = WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.MKTTechnicalAnalysis, SymbolID, false);
            if (win != null)
            {
                win.Parameters = SymbolID;
                win.Show(Window, false, null);
            }
        }
    }
}
