/*
 * Draws a live trade-by-trade table for one symbol in OnRender, laid out as side-by-side column
 * areas that repeat the headers and fill top to bottom. Setting SymbolID releases any held
 * TickBase and requests a new one with GetTicksAsync. The callback subscribes to NewTick and
 * TickClear and fills DataSource, the window of ticks on screen. New ticks append to that window
 * or rebuild it near the stream's end, while GetDataSource and ProcessKeyDown rebuild it from
 * SelectedTime or paging keys. TickType picks the columns, whose minimum widths decide how many
 * areas fit, and the shared isPageDown flag decides whether live ticks may move the window.
 */
using Cubic.Quotation;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Converters;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Threading;

namespace Cubic.QuotationComponents
{
    /// <summary>
    /// 分笔逐笔成交表格
    /// </summary>
    public class StockTicksTable : WindowBase
    {
        /// <summary>
        /// 定义表格行高
        /// </summary>
        private const double rowHeight = 20.0;
        /// <summary>
        /// 定义边框颜色
        /// </summary>
        private Pen _BoderBrush = new Pen(Brushes.Red, 1);
        /// <summary>
        /// 表头字体高度
        /// </summary>
        private double HeaderHeight = 23;

        /// <summary>
        /// 逐笔成交数据
        /// </summary>
        private TickBase _TickBase;

        /// <summary>
        /// 当前合约
        /// </summary>
        private SymbolBase _Symbol;

        /// <summary>
        /// tickTypeProperty
        /// </summary>
        public static readonly DependencyProperty TickTypeProperty = DependencyProperty.Register("TickType", typeof(char), typeof(StockTicksTable),
    new FrameworkPropertyMetadata(' ', FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Column layout selector. 'S', 'X' and 'I' give six columns, with 'I' showing trade amount
        /// instead of volume. 'F' gives seven columns including position change, and any other
        /// value leaves no columns. The constructor attaches StockTicks_TickTypeChanged to
        /// TickTypeChanged, and that handler rebuilds the columns.
        /// </summary>
        public char TickType
        {
            get { return (char)GetValue(TickTypeProperty); }
            set { SetValue(TickTypeProperty, value); }
        }

        /// <summary>
        /// TickType 值发生变化事件
        /// </summary>
        public event PropertyChangedHandler TickTypeChanged;

        /// <summary>
        /// Internal use dispatcher for TickType changed.
        /// </summary>
        private void StockTicks_TickTypeChanged()
        {
            // The list is rebuilt from scratch, so it never keeps columns from an earlier
            // TickType; an unrecognised TickType ends with an empty list and a MinDataRectWidth of
            // 0.
            ColumnInfos.Clear();
            if (TickType == 'S' || TickType == 'X' || TickType == 'I')
            {
                ColumnInfos.Add(new ColumnInfo() { Name = "时间", MinWidth = 52 });
                ColumnInfos.Add(new ColumnInfo() { Name = "现价", MinWidth = 55 });
                ColumnInfos.Add(new ColumnInfo() { Name = "涨跌", MinWidth = 55 });
                ColumnInfos.Add(new ColumnInfo() { Name = "涨幅%", MinWidth = 55 });
                if (TickType == 'I')
                {
                    // With 'I' the fifth column holds an amount instead of a volume; OnRender's
                    // stock branch fills it with ConverterTotalAmt output when TickType is 'I'.
                    ColumnInfos.Add(new ColumnInfo() { Name = "现额", MinWidth = 55 });
                }
                else
                {
                    ColumnInfos.Add(new ColumnInfo() { Name = "现量", MinWidth = 55 });
                }
                ColumnInfos.Add(new ColumnInfo() { Name = "性质", MinWidth = 30 });
            }
            else if (TickType == 'F')
            {
                // The futures layout has seven entries because OnRender's futures branch indexes
                // ColumnInfos[0] through ColumnInfos[6]; position change sits at index 5 and the
                // trade property at index 6.
                ColumnInfos.Add(new ColumnInfo() { Name = "时间", MinWidth = 52 });
                ColumnInfos.Add(new ColumnInfo() { Name = "现价", MinWidth = 55 });
                ColumnInfos.Add(new ColumnInfo() { Name = "涨跌", MinWidth = 55 });
                ColumnInfos.Add(new ColumnInfo() { Name = "涨幅%", MinWidth = 55 });
                ColumnInfos.Add(new ColumnInfo() { Name = "现量", MinWidth = 45 });
                ColumnInfos.Add(new ColumnInfo() { Name = "仓差", MinWidth = 55 });
                ColumnInfos.Add(new ColumnInfo() { Name = "性质", MinWidth = 30 });
            }
            // The sum of minimum widths is the minimum width of one column area, and OnRender
            // divides the control width by it. For 'F' it is 52+55+55+55+45+55+30 = 347; for 'S',
            // 'X' or 'I' it is 52+55*4+30 = 302.
            MinDataRectWidth = ColumnInfos.Sum(x => x.MinWidth);
        }

        /// <summary>
        /// Internal use class to store columns.
        /// </summary>
        private class ColumnInfo
        {
            public string Name;
            /// <summary>
            /// Used as a relative weight: OnRender gives each column a share of PerColAreaWidth
            /// equal to its MinWidth over the sum of all MinWidth values.
            /// </summary>
            public double MinWidth;
            /// <summary>
            /// Recomputed at the start of every render; header centres and the right edges of data
            /// cells are derived from it.
            /// </summary>
            public double ActualWidth;
        }

        /// <summary>
        /// 列信息
        /// </summary>
        private List<ColumnInfo> ColumnInfos = new List<ColumnInfo>();
        /// <summary>
        /// 列区域的最小宽度
        /// </summary>
        private double MinDataRectWidth;
        /// <summary>
        /// 每个数据列区域宽度
        /// </summary>
        private double PerColAreaWidth;
        /// <summary>
        /// 显示列的数目
        /// </summary>
        private int ColAreaCount = 1;

        /// <summary>
        /// Rows that fit on screen across all column areas (PerColOfCount × ColAreaCount), set in
        /// OnRender. NewTick, GetDataSource and ProcessKeyDown size the DataSource window with it.
        /// </summary>
        private int TotalCount;

        /// <summary>
        /// TotalCount at the previous render. A difference means the row capacity changed, for
        /// example on resize, and OnRender then rebuilds DataSource.
        /// </summary>
        private int LastTotalCount;
        /// <summary>
        /// 每列逐笔成交条数
        /// </summary>
        private int PerColOfCount;
        /// <summary>
        /// 每行逐笔成交高度
        /// </summary>
        private double PerDataHeight;

        /// <summary>
        /// 用于文本显示
        /// </summary>
        private TextBlock txtBlock = new TextBlock();

        /// <summary>
        /// 数据源
        /// </summary>
        private List<TickBase.TickItem> DataSource = new List<TickBase.TickItem>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public StockTicksTable()
        {
            // Loads the companion XAML into this instance before GetBrush runs, so any resources
            // the XAML contributes are in place when the brushes are looked up.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("StockTicksTable.xaml", UriKind.Relative));

            // A Transparent brush, unlike a null background, makes the whole surface hit-testable,
            // so a click anywhere reaches OnMouseDown and gives the control focus.
            Background = Brushes.Transparent;

            // These three handlers drive the data. A SelectedTime change reloads the window, a
            // SymbolID change swaps the tick subscription, and a TickType change rebuilds the
            // columns.
            SelectedTimeChanged += StockTicks_SelectedTimeChanged;
            SymbolIDChanged += StockTicks_SymbolIDChanged;
            TickTypeChanged += StockTicks_TickTypeChanged;

            // Brushes start from the current skin resources; OnWindowSkinsChanged reloads them
            // when the skin changes.
            GetBrush();
        }

        /// <summary>
        /// 是否向下翻页
        /// </summary>
        private bool isPageDown = true;

        /// <summary>
        /// 判断区域设定的时间是否相反触发
        /// </summary>
        public bool IsOppsiteTrigger;
        /// <summary>
        /// 被选中的时间发生变化
        /// </summary>
        private void StockTicks_SelectedTimeChanged()
        {
            // When a caller sets IsOppsiteTrigger before changing SelectedTime, the window it
            // already built is kept instead of being rebuilt from the new time. The flag covers
            // one change only and is cleared right after.
            if (!IsOppsiteTrigger)
                GetDataSource();

            IsOppsiteTrigger = false;

            this.InvalidateVisual();
        }

        /// <summary>
        /// 当SymbolID属性变化时
        /// </summary>
        private void StockTicks_SymbolIDChanged()
        {
            //SymbolID发生变化，撤销原先订阅，然后重新订阅
            if (String.IsNullOrWhiteSpace(this.SymbolID))
            {
                // An empty or whitespace SymbolID drops the symbol. TickClear then no longer
                // re-requests ticks, and a late GetTickCallBack result no longer matches _Symbol,
                // so it gets released.
                _Symbol = null;

                if (_TickBase != null)
                {
                    // Handlers are removed before ReleaseReference so no further NewTick or
                    // TickClear from the old stream reaches this control. The same four-step
                    // release recurs in every path that drops _TickBase.
                    _TickBase.NewTick -= _TickBase_NewTick;
                    _TickBase.TickClear -= _TickBase_TickClear;
                    _TickBase.ReleaseReference();
                    _TickBase = null;
                }

                DataSource.Clear();
                // TrimExcess after Clear also shrinks the list's backing storage instead of
                // keeping its old capacity.
                DataSource.TrimExcess();
                InvalidateVisual();
                return;
            }

            // Null here means QuotationCenter does not know the ID; the next branch then empties
            // the table.
            var s = QuotationCenter.QuotCenter.GetSymbol(SymbolID);
            if (s == null)
            {
                if (_TickBase != null)
                {
                    _TickBase.NewTick -= _TickBase_NewTick;
                    _TickBase.TickClear -= _TickBase_TickClear;
                    _TickBase.ReleaseReference();
                    _TickBase = null;
                }

                //无效的就清空分笔成交
                DataSource.Clear();
                DataSource.TrimExcess();
                InvalidateVisual();
                return;
            }

            //释放原先订阅
            if (_TickBase != null)
            {
                _TickBase.NewTick -= _TickBase_NewTick;
                _TickBase.TickClear -= _TickBase_TickClear;
                _TickBase.ReleaseReference();
                _TickBase = null;
            }

            DataSource.Clear();
            DataSource.TrimExcess();

            InvalidateVisual();

            // The symbol is stored before the request so GetTickCallBack can compare the returned
            // TickBase's Symbol against it and drop results for a symbol that was replaced in the
            // meantime.
            _Symbol = s;
            //开始注册新合约
            _Symbol.GetTicksAsync(50, GetTickCallBack);
        }

        /// <summary>
        /// 设置TickBase
        /// </summary>
        /// <param name="tb">逐笔成交数据</param>
        private void GetTickCallBack(TickBase tb)
        {
            // A null TickBase leaves the table empty; nothing here retries the request.
            if (tb == null)//获取实时逐笔失败
                return;
            // All state changes happen inside a BeginInvoke on CommonDispatcher. They run after
            // this callback returns, so the checks below see the control's state at that later
            // moment.
            CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                // A result for a symbol other than the current one is released at once and not
                // attached. This happens, for example, when SymbolID changed while the request was
                // pending.
                if (tb.Symbol != _Symbol)
                {
                    tb.ReleaseReference();
                    return;
                }

                //控件销毁过程中回来的引用应该释放，否则出现App进程不能关闭，而Host.exe这个依赖进程还是存在的情况
                if (this.IsDisposed)
                {
                    tb.ReleaseReference();
                    return;
                }

                _TickBase = tb;
                _TickBase.NewTick += _TickBase_NewTick;
                _TickBase.TickClear += _TickBase_TickClear;

                // If the TickBase was already disposed, the handlers just added are removed, the
                // reference is released and a new request is made for the current symbol.
                // GetDataSource below then finds _TickBase null and leaves DataSource empty until
                // the new callback arrives.
                if (_TickBase.IsDisposed)
                {
                    _TickBase.NewTick -= _TickBase_NewTick;
                    _TickBase.TickClear -= _TickBase_TickClear;
                    _TickBase.ReleaseReference();
                    _TickBase = null;

                    //如果返回逐笔成交的时候已经销毁
                    if (_Symbol != null)
                    {
                        //重新注册
                        _Symbol.GetTicksAsync(50, GetTickCallBack);
                    }
                }

                // Fills the visible window from the new stream, positioned from SelectedTime.
                GetDataSource();
                this.InvalidateVisual();
            }), new object[0]);
        }
        /// <summary>
        /// 逐笔数据被清空事物
        /// </summary>
        private void _TickBase_TickClear(object sender, EventArgs e)
        {
            // Invoke, unlike the BeginInvoke used elsewhere, blocks the thread raising TickClear
            // until the reset has run on the dispatcher thread.
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                // The cleared stream is dropped entirely and a new one requested rather than
                // refilled; until the new callback arrives the table stays empty.
                if (_TickBase != null)
                {
                    _TickBase.NewTick -= _TickBase_NewTick;
                    _TickBase.TickClear -= _TickBase_TickClear;
                    _TickBase.ReleaseReference();
                    _TickBase = null;
                }

                DataSource.Clear();
                DataSource.TrimExcess();
                this.InvalidateVisual();
                //开始注册新合约
                if (_Symbol != null)
                    _Symbol.GetTicksAsync(50, GetTickCallBack);
            }
            ), new object[0]);
        }
        /// <summary>
        /// 新逐笔数据
        /// </summary>
        private void _TickBase_NewTick(object sender, TickItemEventArgs e)
        {
            //数据量小于VisibleCount，直接添加
            if (DataSource.Count < TotalCount)
            {
                // The Count check runs on the thread raising NewTick, before the append is queued.
                // While the window still has free rows, each tick is appended at the end and
                // isPageDown is set so later ticks keep following the tail.
                CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                {
                    DataSource.Add(e.Item);
                    isPageDown = true;

                    this.InvalidateVisual();
                }), new object[0]);
            }
            //大于时全部刷新
            else
            {
                // Once the window is full, it is rebuilt around the stream's end, but only while
                // isPageDown is true. After the user has paged back to older ticks, isPageDown is
                // false and new ticks leave the view untouched.
                CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (!isPageDown)
                        return;

                    DataSource.Clear();
                    DataSource.TrimExcess();
                    if (_TickBase != null)
                    {
                        //取出负责刷新界面数据源
                        int totalCount = _TickBase.Count;
                        if (totalCount < TotalCount)
                            return;
                        // Same tail anchor as in GetDataSource. The window starts tailCount + 1 ticks
                        // before the end, so roughly the last column area stays empty for new
                        // trades before the next rebuild.
                        int tailCount = (ColAreaCount - 1) * PerColOfCount;
                        if (ColAreaCount < 3)
                        {
                            tailCount = TotalCount * 2 / 3;
                        }
                        // Example: with TotalCount 20 and two column areas, tailCount is 20*2/3 =
                        // 13, so for 100 ticks begin is 86 and the window holds ticks 86 to 99,
                        // which is 14 rows.
                        int begin = totalCount - tailCount - 1;
                        for (int i = begin; i < totalCount; i++)
                        {
                            if (i >= totalCount)
                                break;
                            if (_TickBase[i] != null)
                                DataSource.Add(_TickBase[i]);
                        }
                        //如果获取成功，更新逐笔成交列表上面的时间选择器
                        SelectedTimeChanged -= StockTicks_SelectedTimeChanged;
                        if (DataSource != null && DataSource.Count > 0)
                        {
                            SelectedTime = DataSource[0].DateTime;
                        }
                        // Reattaching restores the normal reaction to later SelectedTime changes.
                        // Together with the removal above, it keeps this assignment from running
                        // GetDataSource, which would rebuild from SelectedTime instead of from the
                        // tail just loaded.
                        SelectedTimeChanged += StockTicks_SelectedTimeChanged;
                    }

                    this.InvalidateVisual();
                }), new object[0]);
            }
        }
        /// <summary>
        /// 释放内存
        /// </summary>
        public override void OnDispose()
        {
            // Runs the base disposal first, then detaches from and releases the held TickBase so
            // the stream no longer calls into this control.
            base.OnDispose();
            if (_TickBase != null)
            {
                _TickBase.NewTick -= _TickBase_NewTick;
                _TickBase.TickClear -= _TickBase_TickClear;
                _TickBase.ReleaseReference();
                _TickBase = null;
            }
        }
        /// <summary>
        /// 合约SymbolID
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty =
            DependencyProperty.Register("SymbolID", typeof(String), typeof(StockTicksTable),
             new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Symbol code resolved through QuotationCenter.QuotCenter.GetSymbol; null or whitespace
        /// clears the table and drops the subscription.
        /// </summary>
        public String SymbolID
        {
            get { return (String)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }

        /// <summary>
        /// SymbolID 值发生变化事件
        /// </summary>
        public event PropertyChangedHandler SymbolIDChanged;

        /// <summary>
        /// 选中的时间
        /// </summary>
        public static readonly DependencyProperty SelectedTimeProperty = DependencyProperty.Register("SelectedTime", typeof(DateTime),
            typeof(StockTicksTable), new FrameworkPropertyMetadata(DateTime.Now, FrameworkPropertyMetadataOptions.Journal | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
            ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Time the window is anchored to. GetDataSource starts from the last tick at or before it,
        /// and NewTick and ProcessKeyDown write back the time of the window's first tick. The
        /// default DateTime.Now is evaluated once, when the property is registered.
        /// </summary>
        public DateTime SelectedTime
        {
            get { return (DateTime)GetValue(SelectedTimeProperty); }
            set { SetValue(SelectedTimeProperty, value); }
        }

        /// <summary>
        /// 选中的时间发生变化
        /// </summary>
        public event PropertyChangedHandler SelectedTimeChanged;

        /// <summary>
        /// 价格涨颜色
        /// </summary>
        public static readonly DependencyProperty BuyBrushProperty =
            DependencyProperty.Register("BuyBrush", typeof(Brush), typeof(StockTicksTable),
            new FrameworkPropertyMetadata(Brushes.Red, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Colour for prices above the reference price (previous settlement for futures, close for
        /// stocks) and for stock volumes not caught by an earlier colour rule. GetBrush replaces
        /// the default with the RiseBrush resource.
        /// </summary>
        public Brush BuyBrush
        {
            get { return (Brush)GetValue(BuyBrushProperty); }
            set { SetValue(BuyBrushProperty, value); }
        }

        /// <summary>
        /// 买价_颜色发生变化事件
        /// </summary>
        public event PropertyChangedHandler BuyBrushChanged;

        /// <summary>
        /// 价格跌颜色
        /// </summary>
        public static readonly DependencyProperty SellBrushProperty =
            DependencyProperty.Register("SellBrush", typeof(Brush), typeof(StockTicksTable),
            new FrameworkPropertyMetadata(Brushes.Green, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Colour for prices below the reference price and for sell-side stock volumes; GetBrush
        /// reads it from the FallBrush resource.
        /// </summary>
        public Brush SellBrush
        {
            get { return (Brush)GetValue(SellBrushProperty); }
            set { SetValue(SellBrushProperty, value); }
        }

        /// <summary>
        /// 卖价_颜色发生变化事件
        /// </summary>
        public event PropertyChangedHandler SellBrushChanged;

        /// <summary>
        /// 内盘颜色
        /// </summary>
        public static readonly DependencyProperty InnerBrushProperty =
            DependencyProperty.Register("InnerBrush", typeof(Brush), typeof(StockTicksTable),
            new FrameworkPropertyMetadata(Brushes.Green, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Used for trade property 'S'. GetBrush loads it from the resource named SellBrush, not
        /// from the SellBrush property.
        /// </summary>
        public Brush InnerBrush
        {
            get { return (Brush)GetValue(InnerBrushProperty); }
            set { SetValue(InnerBrushProperty, value); }
        }

        /// <summary>
        /// 内盘_颜色发生变化事件
        /// </summary>
        public event PropertyChangedHandler InnerBrushChanged;

        /// <summary>
        /// 外盘颜色
        /// </summary>
        public static readonly DependencyProperty OuterBrushProperty =
            DependencyProperty.Register("OuterBrush", typeof(Brush), typeof(StockTicksTable),
            new FrameworkPropertyMetadata(Brushes.Red, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Used for trade property 'B'; GetBrush loads it from the resource named BuyBrush.
        /// </summary>
        public Brush OuterBrush
        {
            get { return (Brush)GetValue(OuterBrushProperty); }
            set { SetValue(OuterBrushProperty, value); }
        }

        /// <summary>
        /// 外盘_颜色发生变化事件
        /// </summary>
        public event PropertyChangedHandler OuterBrushChanged;

        /// <summary>
        /// 中性盘字体的颜色
        /// </summary>
        public static readonly DependencyProperty FontBrushProperty =
            DependencyProperty.Register("FontBrush", typeof(Brush), typeof(StockTicksTable),
            new FrameworkPropertyMetadata(Brushes.White, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Colour of headers, times, unchanged prices, futures volumes and position change;
        /// GetBrush reads it from UnchangedBrush.
        /// </summary>
        public Brush FontBrush
        {
            get { return (Brush)GetValue(FontBrushProperty); }
            set { SetValue(FontBrushProperty, value); }
        }

        /// <summary>
        /// 字体_颜色发生变化事件
        /// </summary>
        public event PropertyChangedHandler FontBrushChanged;

        /// <summary>
        /// 大户颜色
        /// </summary>
        public static readonly DependencyProperty BigOrderBrushProperty =
            DependencyProperty.Register("BigOrderBrush", typeof(Brush), typeof(StockTicksTable),
            new FrameworkPropertyMetadata(Brushes.Green, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Stock volumes above the big-order threshold computed in OnRender are drawn in this
        /// colour.
        /// </summary>
        public Brush BigOrderBrush
        {
            get { return (Brush)GetValue(BigOrderBrushProperty); }
            set { SetValue(BigOrderBrushProperty, value); }
        }

        /// <summary>
        /// 大户_颜色发生变化事件
        /// </summary>
        public event PropertyChangedHandler BigOrderBrushChanged;

        /// <summary>
        /// 灰色颜色
        /// </summary>
        public static readonly DependencyProperty GrayBrushProperty =
            DependencyProperty.Register("GrayBrush", typeof(Brush), typeof(StockTicksTable),
            new FrameworkPropertyMetadata(Brushes.Gray, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        /// <summary>
        /// Stock volumes whose tick has a TotalVolume of 0 are drawn in this colour; GetBrush reads
        /// it from EnabledFalseTextBrush.
        /// </summary>
        public Brush GrayBrush
        {
            get { return (Brush)GetValue(GrayBrushProperty); }
            set { SetValue(GrayBrushProperty, value); }
        }

        /// <summary>
        /// 灰色_颜色发生变化事件
        /// </summary>
        public event PropertyChangedHandler GrayBrushChanged;

        /// <summary>
        /// Recomputes the layout from the current size on every render and reloads the window when
        /// row capacity changes. It then draws the frame, headers and DataSource rows in order,
        /// filling each column area top to bottom before moving right. Exceptions in either drawing
        /// block are swallowed, so a failing cell ends that block without escaping the render.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            // Example: width 700 with the 'F' layout (minimum 347) gives 2 column areas of 350
            // each. The count is floored at 1, so a narrow control still shows one squeezed area.
            this.ColAreaCount = (int)(this.ActualWidth / MinDataRectWidth);
            this.ColAreaCount = this.ColAreaCount < 1 ? 1 : this.ColAreaCount;
            this.PerColAreaWidth = this.ActualWidth / ColAreaCount;
            double dataHeight = ActualHeight - HeaderHeight;
            // With height 223 and header 23, 200/20 gives 10 rows per area, and PerDataHeight
            // stretches rows over leftover height, e.g. 207/10 = 20.7 at height 230. Heights under
            // 43 give 0 rows, so TotalCount is 0 and no data rows are drawn.
            PerColOfCount = (int)(dataHeight / rowHeight);
            PerDataHeight = dataHeight / PerColOfCount;

            this.TotalCount = this.PerColOfCount * this.ColAreaCount;
            // Only a change in capacity reloads data, so ordinary repaints keep the window that
            // NewTick or paging left in place.
            if (this.LastTotalCount != this.TotalCount)
            {
                this.LastTotalCount = this.TotalCount;
                this.GetDataSource();
            }
            try
            {
                //绘制边框
                this.DrawRect(this._BoderBrush, new Rect(new Point(0, 0), new Point(ActualWidth, ActualHeight)), drawingContext);

                //绘制横线
                this.DrawLine(_BoderBrush, new Point(0, HeaderHeight), new Point(ActualWidth, HeaderHeight), drawingContext);
                //绘制列线
                for (int i = 1; i < ColAreaCount; i++)
                {
                    // Vertical separators sit between column areas and start at the header line.
                    this.DrawLine(_BoderBrush, new Point(PerColAreaWidth * i, (int)HeaderHeight), new Point(PerColAreaWidth * i, ActualHeight), drawingContext);
                }

                // Each column gets a share of the area width in proportion to its MinWidth. With
                // PerColAreaWidth 350 and the 'F' sum 347, the time column becomes 350*52/347 ≈
                // 52.4.
                foreach (var v in ColumnInfos)
                {
                    //设置列宽
                    v.ActualWidth = PerColAreaWidth * v.MinWidth / ColumnInfos.Sum(x => x.MinWidth);
                }

                #region 绘制头部数据
                // Headers are drawn only while a symbol is set. Every column area repeats them,
                // each centred over its column with its bottom on the header line at y =
                // HeaderHeight.
                if (_Symbol != null)
                {
                    if (_Symbol.SymbolType == Cubic.Quotation.SymbolType.Future || (_Symbol.SymbolType == Cubic.Quotation.SymbolType.IGroup && _Symbol.ExchID == 'F'))
                    {
                        for (int i = 0; i < ColAreaCount; i++)
                        {
                            double site = 0;
                            foreach (var v in ColumnInfos)//计算XY坐标
                            {
                                //标题
                                this.DrawHeaderText(v.Name, 14, i * PerColAreaWidth + site + v.ActualWidth / 2, HeaderHeight, FontBrush, drawingContext);
                                site += v.ActualWidth;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < ColAreaCount; i++)
                        {
                            double site = 0;
                            foreach (var v in ColumnInfos)//计算XY坐标
                            {
                                //标题
                                this.DrawHeaderText(v.Name, 14, i * PerColAreaWidth + site + v.ActualWidth / 2, HeaderHeight, FontBrush, drawingContext);
                                site += v.ActualWidth;
                            }
                        }
                    }
                }
                #endregion
            }
            catch (Exception) { }

            #region 绘制数据

            int begin = 0;
            try
            {
                // Without both a tick stream and a symbol, no data rows are drawn.
                if (_TickBase == null || _Symbol == null)
                    return;
                // Futures, and index groups with exchange 'F', use the seven-column layout and
                // compare against previous settlement. The indexing below expects the 'F' column
                // list; an index past the list's end throws into the empty catch and ends data
                // drawing for that render.
                if (_Symbol.SymbolType == Cubic.Quotation.SymbolType.Future || (_Symbol.SymbolType == Cubic.Quotation.SymbolType.IGroup && _Symbol.ExchID == 'F'))//对仓差字段，我们只有当期货的时候才显示
                {
                    //期货没有昨收盘要拿昨结算价格
                    var pricePre = _Symbol.PreSettlementPrice;
                    // begin walks DataSource in order through the nested loops, so column area i,
                    // row j shows DataSource[i*PerColOfCount + j]. Once begin passes the end, the
                    // inner break moves to the next area, which breaks again at once.
                    for (int i = 0; i < ColAreaCount; i++)
                    {
                        for (int j = 0; j < PerColOfCount; j++)
                        {
                            double site = 0;
                            if (begin >= DataSource.Count)
                                break;
                            var e = DataSource[begin];
                            #region 行数据
                            {
                                #region 时间
                                // Cells are right-aligned against their column's right edge. For
                                // time, that edge is the area's left side plus the time column's
                                // width; site accumulates the widths already used to the left.
                                this.DrawDataText(e.DateTime.ToString("H:mm:ss"), 13, i * PerColAreaWidth + ColumnInfos[0].ActualWidth, HeaderHeight + j * PerDataHeight, FontBrush, AlignmentX.Right, drawingContext);
                                site += ColumnInfos[0].ActualWidth;
                                #endregion

                                #region 现价
                                Brush tmpBrush = BuyBrush;
                                // Equal to the reference price uses FontBrush, below uses
                                // SellBrush and above uses BuyBrush. The comparison is exact on
                                // the raw values, and the same brush is reused for the change and
                                // percent columns.
                                if (pricePre == e.KnockPrice)
                                {
                                    tmpBrush = FontBrush;
                                }
                                else if (pricePre > e.KnockPrice)
                                {
                                    tmpBrush = SellBrush;
                                }
                                else
                                {
                                    tmpBrush = BuyBrush;
                                }
                                //注意GTQ->double的问题
                                var format = "N" + _Symbol.Decimal.ToString();
                                // The decimal count comes from the symbol: Decimal 2 gives format
                                // N2, so 3512.5 is shown as 3,512.50 where the culture groups with
                                // commas.
                                this.DrawDataText(e.KnockPrice.ToString(format), 13, i * PerColAreaWidth + site + ColumnInfos[1].ActualWidth, HeaderHeight + j * PerDataHeight, tmpBrush, AlignmentX.Right, drawingContext);
                                site += ColumnInfos[1].ActualWidth;
                                #endregion

                                #region 涨跌
                                //注意GTQ->double的问题
                                this.DrawDataText((!Functions.GreatThenOrEqual(e.Diff, 0) ? e.Diff.ToString(format) : string.Format("+{0}", e.Diff.ToString(format))), 13, i * PerColAreaWidth + site + ColumnInfos[2].ActualWidth, HeaderHeight + j * PerDataHeight, tmpBrush, AlignmentX.Right, drawingContext);
                                site += ColumnInfos[2].ActualWidth;
                                #endregion

                                #region 涨幅%
                                // DiffRate is a fraction shown as a percentage with two decimals,
                                // so 0.0123 becomes +1.23. Values that Functions.GreatThenOrEqual
                                // rejects against 0 keep only their own minus sign.
                                this.DrawDataText((!Functions.GreatThenOrEqual(e.DiffRate, 0) ? (e.DiffRate * 100).ToString("N2") : string.Format("+{0}", (e.DiffRate * 100).ToString("N2"))), 13, i * PerColAreaWidth + site + ColumnInfos[3].ActualWidth, HeaderHeight + j * PerDataHeight, tmpBrush, AlignmentX.Right, drawingContext);
                                site += ColumnInfos[3].ActualWidth;
                                #endregion

                                #region 现量
                                string vol = String.Empty;
                                double volume = e.Volume;
                                // The division by the symbol's ConvertQty happens only when
                                // ConvertQty is nonzero and the volume exceeds it; the zero check
                                // keeps the division defined.
                                if (_Symbol != null && _Symbol.ConvertQty != 0 && volume > _Symbol.ConvertQty)
                                {
                                    volume /= _Symbol.ConvertQty;
                                }
                                else
                                    volume = 1;

                                // Large volumes are shortened. From 1,000,000 up to below
                                // 100,000,000 they are shown in units of 万, so 2,500,000 gives
                                // 250万. From 100,000,000 up they use 亿, so 300,000,000 gives 3亿.
                                // Smaller values are rounded to whole numbers with group
                                // separators.
                                if (volume >= 1000000 && volume < 100000000)
                                {
                                    vol = String.Format("{0:N0}万", volume / 10000);
                                }
                                else if (volume >= 100000000)
                                    vol = String.Format("{0:N0}亿", volume / 100000000);
                                else
                                    vol = String.Format("{0:N0}", Math.Round(volume));

                                this.DrawDataText(vol, 13, i * PerColAreaWidth + site + ColumnInfos[4].ActualWidth, HeaderHeight + j * PerDataHeight, FontBrush, AlignmentX.Right, drawingContext);
                                site += ColumnInfos[4].ActualWidth;
                                #endregion

                                #region 仓差
                                // Position change appears only in this futures layout, as a whole
                                // number.
                                this.DrawDataText(e.PositDiff.ToString("N0"), 13, i * PerColAreaWidth + site + ColumnInfos[5].ActualWidth, HeaderHeight + j * PerDataHeight, FontBrush, AlignmentX.Right, drawingContext);
                                site += ColumnInfos[5].ActualWidth;
                                #endregion

                                #region 性质
                                Brush tmpProBrush = System.Windows.Media.Brushes.White;
                                // Trade property 'S' uses InnerBrush, 'B' uses OuterBrush and
                                // anything else stays white; the text is centred in the last
                                // column.
                                if (e.TradeProperties == "S")
                                {
                                    tmpProBrush = InnerBrush;
                                }
                                else if (e.TradeProperties == "B")
                                {
                                    tmpProBrush = OuterBrush;
                                }
                                this.DrawDataText(e.TradeProperties, 13, i * PerColAreaWidth + site + ColumnInfos[6].ActualWidth / 2, HeaderHeight + j * PerDataHeight, tmpProBrush, AlignmentX.Center, drawingContext);
                                #endregion
                            }
                            #endregion

                            begin++;
                        }
                    }
                }
                else
                {
                    //证券开始，全部数据用收盘价
                    var pricePre = _Symbol.ClosePrice;
                    // Stocks and every other non-futures type use the close price as reference and
                    // the six-column layout, indexing columns 0 to 5.
                    for (int i = 0; i < ColAreaCount; i++)
                    {
                        for (int j = 0; j < PerColOfCount; j++)
                        {
                            double site = 0;
                            if (begin >= DataSource.Count)
                                break;
                            var e = DataSource[begin];
                            #region 行数据
                            {
                                #region 时间
                                this.DrawDataText(e.DateTime.ToString("H:mm:ss"), 13, i * PerColAreaWidth + ColumnInfos[0].ActualWidth, HeaderHeight + j * PerDataHeight, FontBrush, AlignmentX.Right, drawingContext);
                                site += ColumnInfos[0].ActualWidth;
                                #endregion

                                #region 现价
                                Brush tmpBrush = BuyBrush;
                                if (pricePre == e.KnockPrice)
                                {
                                    tmpBrush = FontBrush;
                                }
                                else if (pricePre > e.KnockPrice)
                                {
                                    tmpBrush = SellBrush;
                                }
                                else
                                {
                                    tmpBrush = BuyBrush;
                                }
                                var format = "N" + _Symbol.Decimal.ToString();
                                this.DrawDataText(e.KnockPrice.ToString(format), 13, i * PerColAreaWidth + site + ColumnInfos[1].ActualWidth, HeaderHeight + j * PerDataHeight, tmpBrush, AlignmentX.Right, drawingContext);
                                site += ColumnInfos[1].ActualWidth;
                                #endregion

                                #region 涨跌
                                //注意GTQ->double的问题
                                this.DrawDataText((!Functions.GreatThenOrEqual(e.Diff, 0) ? e.Diff.ToString(format) : string.Format("+{0}", e.Diff.ToString(format))), 13, i * PerColAreaWidth + site + ColumnInfos[2].ActualWidth, HeaderHeight + j * PerDataHeight, tmpBrush, AlignmentX.Right, drawingContext);
                                site += ColumnInfos[2].ActualWidth;
                                #endregion

                                #region 涨幅%
                                this.DrawDataText((!Functions.GreatThenOrEqual(e.DiffRate, 0) ? (e.DiffRate * 100).ToString("N2") : String.Format("+{0}", (e.DiffRate * 100).ToString("N2"))), 13, i * PerColAreaWidth + site + ColumnInfos[3].ActualWidth, HeaderHeight + j * PerDataHeight, tmpBrush, AlignmentX.Right, drawingContext);
                                site += ColumnInfos[3].ActualWidth;
                                #endregion

                                #region 现量
                                string vol = String.Empty;
                                double volume = 0;

                                #region 逐笔现额或现量
                                // For 'I' the column shows the formatted trade amount and volume
                                // stays 0, so the big-order test below cannot pass for these rows.
                                if (this.TickType == 'I')
                                {
                                    vol = ConverterTotalAmt.GetFormatAmt(e.Amount);
                                }
                                else
                                {
                                    //绘制现量时，如果当前合约是期货和期货套利合约的话，要除以合约上的ConvertQty;
                                    volume = e.Volume;
                                    if (_Symbol != null && _Symbol.ConvertQty != 0 && volume > _Symbol.ConvertQty)
                                    {
                                        volume /= _Symbol.ConvertQty;
                                    }
                                    else
                                        volume = 1;

                                    if (volume >= 1000000 && volume < 100000000)
                                    {
                                        vol = String.Format("{0:N0}万", volume / 10000);
                                    }
                                    else if (volume >= 100000000)
                                        vol = String.Format("{0:N0}亿", volume / 100000000);
                                    else
                                        vol = String.Format("{0:N0}", Math.Round(volume));
                                } 
                                #endregion

                                #region 判断大单颜色
                                // Big-order threshold: the circulating share count is divided by
                                // 1,000,000, adjusted by the rounding below, and raised to at
                                // least 50000. A symbol with a small scaled share count therefore
                                // still uses 50000 as the cutoff.
                                Brush volumeBrush = FontBrush;
                                //总流通股要取出来，并且做了除以1000000的倍数
                                var totalShare = _Symbol.TotalCirculatingShare / 1000000;
                                //先判断位数，拿到应该除以的倍数
                                int len = totalShare.ToString().Length;
                                if (len > 1)
                                {
                                    //四舍五入取整
                                    totalShare = (long)Math.Round(totalShare / (double)(10 * (len - 1)), 0) * (10 * (len - 1));
                                }
                                //为了兼容光标停在1万那条现量列表，经理要求最小值设置50000
                                if (totalShare < 50000)
                                    totalShare = 50000;

                                // Branch order matters. A TotalVolume of 0 overrides everything
                                // and greys the volume. Otherwise a volume above the threshold
                                // uses BigOrderBrush, 'S' trades use SellBrush, and all remaining
                                // ones use BuyBrush.
                                if (e.TotalVolume == 0)
                                    volumeBrush = GrayBrush;
                                else if (volume > totalShare)
                                    volumeBrush = BigOrderBrush;
                                else if (e.TradeProperties == "S" && e.TotalVolume != 0)
                                    volumeBrush = SellBrush;
                                else
                                    volumeBrush = BuyBrush;
                                #endregion

                                this.DrawDataText(vol, 13, i * PerColAreaWidth + site + ColumnInfos[4].ActualWidth, HeaderHeight + j * PerDataHeight, volumeBrush, AlignmentX.Right, drawingContext);
                                site += ColumnInfos[4].ActualWidth;
                                #endregion

                                #region 性质
                                // The trade property is drawn only when TotalVolume is positive,
                                // so grey zero-volume rows show no property.
                                if (e.TotalVolume > 0)
                                {
                                    Brush tmpProBrush = System.Windows.Media.Brushes.White;
                                    if (e.TradeProperties == "S")
                                    {
                                        tmpProBrush = InnerBrush;
                                    }
                                    else if (e.TradeProperties == "B")
                                    {
                                        tmpProBrush = OuterBrush;
                                    }
                                    this.DrawDataText(e.TradeProperties, 13, i * PerColAreaWidth + site + ColumnInfos[5].ActualWidth / 2, HeaderHeight + j * PerDataHeight, tmpProBrush, AlignmentX.Center, drawingContext);
                                }
                                #endregion
                            }
                            #endregion
                            begin++;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            #endregion

            // Base rendering runs after the custom drawing, on the same DrawingContext.
            base.OnRender(drawingContext);
        }

        /// <summary>
        /// Draws inside a pushed GuidelineSet so WPF snaps the line to device pixels, keeping thin
        /// borders sharp instead of blurred across two pixels. The half-thickness offset places
        /// each guideline at the pen's centre.
        /// </summary>
        private void DrawLine(Pen pen, Point x, Point y, DrawingContext drawingContext)
        {
            var gl = new GuidelineSet();
            gl.GuidelinesX.Add(x.X + pen.Thickness / 2);
            gl.GuidelinesX.Add(x.X + pen.Thickness / 2);
            gl.GuidelinesY.Add(x.Y + pen.Thickness / 2);
            gl.GuidelinesY.Add(y.Y + pen.Thickness / 2);

            drawingContext.PushGuidelineSet(gl);
            drawingContext.DrawLine(pen, x, y);
            drawingContext.Pop();
        }

        /// <summary>
        /// Applies the same pixel snapping as DrawLine, with guidelines on all four edges; only the
        /// outline is drawn, with no fill.
        /// </summary>
        private void DrawRect(Pen pen, Rect rect, DrawingContext drawingContext)
        {
            var gl = new GuidelineSet();
            gl.GuidelinesX.Add(rect.X + pen.Thickness / 2);
            gl.GuidelinesX.Add(rect.X + rect.Width + pen.Thickness / 2);
            gl.GuidelinesY.Add(rect.Y + pen.Thickness / 2);
            gl.GuidelinesY.Add(rect.Y + rect.Height + pen.Thickness / 2);

            drawingContext.PushGuidelineSet(gl);
            drawingContext.DrawRectangle(null, pen, rect);
            drawingContext.Pop();
        }

        /// <summary>
        /// Draws text centred horizontally on x with its bottom at y. A throwaway TextBlock with
        /// the same font settings is measured only to get the text size; the visible text is a
        /// FormattedText in the current UI culture.
        /// </summary>
        private void DrawHeaderText(string text, double fontSize, double x, double y, Brush brush, DrawingContext drawingContext)
        {
            TextBlock txtBlock = new TextBlock();
            txtBlock.Text = text;
            txtBlock.FontSize = fontSize;
            txtBlock.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));

            var tf = new Typeface(txtBlock.FontFamily, txtBlock.FontStyle, txtBlock.FontWeight, txtBlock.FontStretch);

            var ft = new FormattedText(txtBlock.Text, Thread.CurrentThread.CurrentUICulture, FlowDirection.LeftToRight, tf, txtBlock.FontSize, brush);
            Point p = new Point();
            p.X = x - txtBlock.DesiredSize.Width / 2;
            p.Y = y - txtBlock.DesiredSize.Height;

            drawingContext.DrawText(ft, p);
        }

        /// <summary>
        /// Draws one data cell. Right alignment puts the text's right edge at x and Center puts its
        /// middle at x; the top sits 2 pixels below y, the row's top.
        /// </summary>
        private void DrawDataText(string text, double fontSize, double x, double y, Brush brush, AlignmentX align, DrawingContext drawingContext)
        {
            TextBlock txtBlock = new TextBlock();
            txtBlock.Text = text;
            txtBlock.FontSize = fontSize;
            txtBlock.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));

            var tf = new Typeface(txtBlock.FontFamily, txtBlock.FontStyle, txtBlock.FontWeight, txtBlock.FontStretch);

            var ft = new FormattedText(txtBlock.Text, Thread.CurrentThread.CurrentUICulture, FlowDirection.LeftToRight, tf, txtBlock.FontSize, brush);
            Point p = new Point();

            if (align == AlignmentX.Right)
            {
                p.X = x - txtBlock.DesiredSize.Width;
            }
            else if (align == AlignmentX.Center)
            {
                p.X = x - txtBlock.DesiredSize.Width / 2;
            }

            p.Y = y + 2;
            drawingContext.DrawText(ft, p);
        }

        /// <summary>
        /// Rebuilds DataSource from the tick stream. If every tick fits on screen, all non-null
        /// ticks are shown. Otherwise the window starts at the last tick at or before SelectedTime,
        /// pulled earlier when it would start too close to the end, so at least tailCount + 1 ticks
        /// fill it. Only that second case sets isPageDown.
        /// </summary>
        private void GetDataSource()
        {
            DataSource.Clear();
            DataSource.TrimExcess();

            if (_TickBase != null)
            {
                int begin = 0;
                int totalCount = _TickBase.Count;

                // When capacity covers the whole stream, the window is every non-null tick and
                // SelectedTime plays no part.
                if (TotalCount >= totalCount)//如果TotalCount大于
                {
                    for (int i = 0; i < totalCount; i++)
                    {
                        if (_TickBase[i] != null)
                        {
                            DataSource.Add(_TickBase[i]);
                        }
                    }
                    return;
                }
                // Scans backwards for the newest tick at or before SelectedTime; if none
                // qualifies, begin stays 0 and the window starts at the first tick.
                for (int i = totalCount - 1; i >= 0; i--)
                {
                    if (_TickBase[i] != null && _TickBase[i].DateTime <= this.SelectedTime)
                    {
                        begin = i;
                        break;
                    }
                }

                //容错begin-totalCount数据有丢失的情况
                int tailCount = (ColAreaCount - 1) * PerColOfCount;
                if (ColAreaCount < 3)
                {
                    tailCount = TotalCount * 2 / 3;
                }
                // Example: 4 areas of 10 rows give TotalCount 40 and tailCount 30, so with 100
                // ticks the window starts no later than 69 and shows ticks 69 to 99. With 2 areas
                // of 10 rows, tailCount is 13 and the latest start is 86.
                int tempBegin = totalCount - tailCount - 1;
                if (tempBegin < begin)
                {
                    begin = tempBegin;
                }

                int end = begin + TotalCount < totalCount ? begin + TotalCount : totalCount;
                // True when the window reaches past the last tick, so NewTick keeps following new
                // trades. With begin 69, TotalCount 40 and 100 ticks, 109 > 100 gives true.
                isPageDown = (begin + TotalCount) > totalCount ? true : false;
                for (int i = begin; i < end; i++)
                {
                    if (i >= totalCount)
                        return;

                    if (_TickBase[i] != null)
                    {
                        DataSource.Add(_TickBase[i]);
                    }
                }
            }
        }

        /// <summary>
        /// 获取逐笔数据源
        /// </summary>
        /// <param name="key">按键</param>
        /// <returns>选中的时间</returns>
        public DateTime ProcessKeyDown(Key key)
        {
            // Handles paging keys and returns the time the caller should show, normally the first
            // shown tick's time. The on-screen row count is taken before any key clears DataSource
            // because Down needs it.
            var datasCount = DataSource.Count;
            DateTime selectedTime = SelectedTime;

            if (this._TickBase != null)
            {
                int begin = 0;
                int totalCount = _TickBase.Count;
                int count = 0;
                int end = TotalCount;

                // When every tick is already on screen there is nothing to page, so SelectedTime
                // is returned unchanged and nothing is redrawn.
                if (TotalCount >= totalCount)
                {
                    return selectedTime;
                }

                var time = SelectedTime;
                switch (key)
                {
                    #region 上一页
                    case Key.Prior:
                    case Key.Up:
                        {
                            // Page up anchors on the first tick on screen, or on SelectedTime when
                            // nothing is shown, and finds the newest stream index at or before
                            // that time.
                            if (DataSource.Count > 0)
                                time = DataSource.First().DateTime;
                            DataSource.Clear();
                            DataSource.TrimExcess();
                            for (int i = totalCount - 1; i >= 0; i--)
                            {
                                if (_TickBase[i] != null && _TickBase[i].DateTime <= time)
                                {
                                    count = i;
                                    break;
                                }
                            }
                            // The new page ends just before the anchor and is clamped at 0. With
                            // TotalCount 20 and the anchor at index 50 it covers 30 to 49; with
                            // the anchor at 12 it covers 0 to 19.
                            begin = count - TotalCount < 0 ? 0 : count - TotalCount;
                            end = begin + TotalCount < totalCount ? begin + TotalCount : totalCount;
                            // A page that does not reach the stream's end turns isPageDown off, so
                            // NewTick stops moving the window while older ticks are viewed.
                            isPageDown = (begin + TotalCount) > totalCount ? true : false;
                            for (int i = begin; i < end; i++)
                            {
                                if (i >= totalCount)
                                    break;

                                if (_TickBase[i] != null)
                                {
                                    DataSource.Add(_TickBase[i]);
                                }
                            }
                            //判断向上翻页失败，翻页成功的计算前提是pagecount满足此次翻页允许的条数
                            if (DataSource != null && DataSource.Count > 0)
                            {
                                selectedTime = DataSource[0].DateTime;
                            }
                        }
                        break;
                    #endregion

                    #region 下一页
                    case Key.Next:
                    case Key.Down:
                        {
                            //数据量小于PagePerCount直接返回
                            if (datasCount < TotalCount)
                            {
                                // A partly filled page already shows the stream's end, so Down
                                // returns without changing anything.
                                return selectedTime;
                            }
                            time = SelectedTime;
                            if (DataSource.Count > 0)
                                time = DataSource.Last().DateTime;
                            DataSource.Clear();
                            DataSource.TrimExcess();
                            for (int i = totalCount - 1; i >= 0; i--)
                            {
                                if (_TickBase[i] != null && _TickBase[i].DateTime <= time)
                                {
                                    count = i;
                                    break;
                                }
                            }
                            // Page down starts at the last tick on screen, so that tick is
                            // repeated as the first row: showing 30 to 49 with TotalCount 20 gives
                            // 49 to 68.
                            begin = count;
                            begin = begin > totalCount ? totalCount - TotalCount : begin;
                            end = begin + TotalCount < totalCount ? begin + TotalCount : totalCount;
                            isPageDown = (begin + TotalCount) > totalCount ? true : false;
                            for (int i = begin; i < end; i++)
                            {
                                if (i >= totalCount)
                                    break;

                                if (_TickBase[i] != null)
                                {
                                    DataSource.Add(_TickBase[i]);
                                }
                            }
                            if (DataSource != null && DataSource.Count > 0)
                            {
                                selectedTime = DataSource[0].DateTime;
                            }
                        }
                        break;
                    #endregion
                    case Key.Home:
                        {
                            DataSource.Clear();
                            DataSource.TrimExcess();
                            // Home shows the first TotalCount ticks and returns the first tick's
                            // time; isPageDown keeps its current value.
                            for (int i = 0; i < TotalCount; i++)
                            {
                                if (i >= totalCount)
                                    break;

                                if (_TickBase[i] != null)
                                {
                                    DataSource.Add(_TickBase[i]);
                                }
                            }

                            if (DataSource != null && DataSource.Count > 0)
                            {
                                selectedTime = DataSource[0].DateTime;
                            }
                        }
                        break;
                    case Key.End:
                        {
                            DataSource.Clear();
                            DataSource.TrimExcess();
                            // End shows the last TotalCount ticks, or all of them when fewer
                            // exist. It returns 15:00 on the current date, which DateTime.Parse
                            // supplies for a time-only string.
                            if (totalCount < TotalCount)
                                begin = 0;
                            else
                                begin = totalCount - TotalCount;
                            for (int i = begin; i < totalCount; i++)
                            {
                                if (_TickBase[i] != null)
                                {
                                    DataSource.Add(_TickBase[i]);
                                }
                            }
                            //如果累计到15点没有收盘，那么要修正跳转时间
                            selectedTime = System.DateTime.Parse("15:00");
                        }
                        break;
                    default:
                        break;
                }
                // Once the stream has more ticks than screen rows, every key ends in a redraw,
                // including keys the switch ignores.
                this.InvalidateVisual();
            }
            return selectedTime;
        }

        /// <summary>
        /// A skin change reloads all brushes from the new resources and repaints.
        /// </summary>
        protected override void OnWindowSkinsChanged(object sender, ThemeChangedArgs e)
        {
            base.OnWindowSkinsChanged(sender, e);
            GetBrush();
            InvalidateVisual();
        }

        void GetBrush()
        {
            // Each property takes the resource with the given key; a missing key or a non-Brush
            // resource yields null through TryFindResource and the as cast. The trade-side colours
            // come from resources named BuyBrush and SellBrush, while the BuyBrush and SellBrush
            // properties come from RiseBrush and FallBrush.
            this.BuyBrush = TryFindResource("RiseBrush") as Brush;
            this.SellBrush = TryFindResource("FallBrush") as Brush;

            OuterBrush = TryFindResource("BuyBrush") as Brush;
            InnerBrush = TryFindResource("SellBrush") as Brush;

            FontBrush = TryFindResource("UnchangedBrush") as Brush;

            BigOrderBrush = TryFindResource("BigOrderBrush") as Brush;
            GrayBrush = TryFindResource("EnabledFalseTextBrush") as Brush;
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            // Taking keyboard focus on a click lets key presses reach this control; it happens
            // before the base handling runs.
            Focus();
            base.OnMouseDown(e);
        }
    }
}
