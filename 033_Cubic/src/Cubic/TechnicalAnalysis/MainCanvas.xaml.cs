/*
 * Holds the state of the main price chart control and the rules that keep it consistent. This
 * covers the externally bound dependency properties, the reference-counted K-line, main index and
 * attached renders, and the focus and gray state they share. InitCanvasInfo turns the data and the
 * renders' value ranges into the axis geometry that OnRender hands to Redraw. TransValueToYPoint
 * and OnPrevMouseMove convert between prices and pixels with those same numbers. Setters such as
 * MainIndex, KIndex and FocusedLine push changes into the renders, title row and DetailInfoSymbol.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using QuadeRia.Common;
using QuadeRia.Common.Utils;
using Cubic.Quotation;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;
using Formula;
using Formula.Extends;
using QuadeRia.Common.Exceptions;

namespace Cubic.TechnicalAnalysis
{
    /// <summary>
    /// MainCanvas.xaml 的交互逻辑
    /// </summary>
    public partial class MainCanvas : ControlBase
    {
        public MainCanvas()
        {
            InitializeComponent();

            // In the designer or off the main thread, no events, indexes or renders are set up;
            // OnRender skips the same cases.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }

            Initialze();
        }

        /// <summary>
        /// 初始化事件、K线指标以及内置的最高最低值标注指标
        /// </summary>
        protected void Initialze()
        {
            // These subscriptions route property changes to OnFormulaDataContextChanged and
            // OnUpperLayersChanged. Selecting a graphic and drawing a graphic both clear line
            // focus.
            FormulaDataContextChanged += OnFormulaDataContextChanged;
            UpperLayersChanged += OnUpperLayersChanged;
            GraphicCanvas.SelectedGraphChanged += GraphicCanvas_SelectedGraphChanged;
            GraphicCanvas.DrawingGraphChanged += GraphicCanvas_SelectedGraphChanged;

            // Assigning KIndex also builds KIndexRender, which becomes FocusedKLineRender, and
            // fills the title row.
            KIndex = new ExtendIndex(null, "DRAWKLINE(HIGH,OPEN,LOW,CLOSE);");

            AttachedKLineSymbolsChanged += OnAttachedKLineSymbolsChanged;

            // The built-in overlay index is drawn in DrawLines with the K-line's CanvasInfo. It is
            // not part of the Y range calculation in OnRender, so it never changes the scale. An
            // invalid formula adds nothing; a valid one's render holds one AddRef, released in
            // OnDispose.
            Index maxMinIndex = new ExtendIndex("MaxMinValue",
                "\r\nDRAWTEXT(BARSSINCE(TFILT(HIGH)=DHIGH)=0,HIGH,CON2STR(HIGH));\r\nDRAWTEXT(BARSSINCE(TFILT(LOW)=DLOW)=0,LOW,CON2STR(LOW));\r\n");
            if (maxMinIndex.IsValid())
            {
                IndexRender maxMinRender = new IndexRender(maxMinIndex);
                maxMinRender.AddRef();
                InnerAttachedIndexes.Add(maxMinRender);
            }
        }

        private void GraphicCanvas_SelectedGraphChanged()
        {
            // Selecting or drawing a graphic removes line focus, so the main K-line again decides
            // the detail instrument.
            FocusedLine = null;
            FocusedKLineRender = KIndexRender;
            Refresh();
        }

        private void OnUpperLayersChanged()
        {
            if (UpperLayers != null)
            {
                foreach (FrameworkElement element in UpperLayers)
                {
                    if (element != null)
                    {
                        // Each layer's DataContext is set to the chart, so the layer's bindings
                        // resolve against the chart's properties.
                        element.DataContext = this;
                    }
                }
            }
        }

        public override void OnDispose()
        {
            // FormulaDataContext is cleared first, so the ResetDataContextForIndexes call in the
            // KIndex setter returns at once. KIndex = null releases the K-line index but keeps its
            // render, which is why KIndexRender is cleared separately.
            FormulaDataContext = null;
            KIndex = null;
            KIndexRender = null;
            MainIndex = null;
            MainIndexRender = null;

            // Attached renders and the overlay renders are released, and upper layers that are
            // ControlBase are disposed, before the base disposal.
            foreach (var kline in AttachedKLines.Values)
            {
                kline.Release();
            }
            AttachedKLines.Clear();
            FocusedLine = null;
            FocusedKLineRender = null;

            foreach (var ii in InnerAttachedIndexes)
            {
                ii.Release();
            }
            InnerAttachedIndexes.Clear();

            if (UpperLayers != null)
            {
                foreach (FrameworkElement element in UpperLayers)
                {
                    if (element is ControlBase)
                    {
                        (element as ControlBase).OnDispose();
                    }
                }
                UpperLayers.Clear();
            }

            base.OnDispose();
        }

        protected override Geometry GetLayoutClip(Size layoutSlotSize)
        {
            // Clips the control and its children to their layout slot.
            return new RectangleGeometry(new Rect(layoutSlotSize));
        }

        #region Y轴尺度控制

        /// <summary>
        /// YScale narrows or widens the plotted value range around its middle in InitCanvasInfo.
        /// With data 90..110, YScale 0.5 gives 95..105 and 1.5 gives 85..115. It resets to 1 when
        /// the data source changes.
        /// </summary>
        public static readonly DependencyProperty YScaleProperty =
            DependencyProperty.Register("YScale", typeof(Double), typeof(MainCanvas),
            new FrameworkPropertyMetadata((Double)1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));
        public Double YScale
        {
            get { return (Double)GetValue(YScaleProperty); }
            set { SetValue(YScaleProperty, value); }
        }
        /// <summary>
        /// OnInitializeData subscribes a redraw to this event.
        /// </summary>
        public event PropertyChangedHandler YScaleChanged;

        private void MainCanvas_YScaleChanged()
        {
            Refresh();
        }

        #endregion

        protected override void OnInitializeData()
        {
            base.OnInitializeData();

            // The price-label update and the YScale redraw are wired here.
            CursorYValueChanged += MainCanvas_CursorYValueChanged;
            YScaleChanged += MainCanvas_YScaleChanged;
        }

        #region 技术分析数据源

        /// <summary>
        /// A new context is hooked for data source and view changes, and all indexes are parented
        /// to it.
        /// </summary>
        public static readonly DependencyProperty FormulaDataContextProperty =
           DependencyProperty.Register("FormulaDataContext", typeof(FormulaDataContext), typeof(MainCanvas),
           new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
           DefaultPropertyChangedCallback));
        /// <summary>
        /// 设置或获取技术数据源
        /// </summary>
        public FormulaDataContext FormulaDataContext
        {
            get { return (FormulaDataContext)GetValue(FormulaDataContextProperty); }
            set { SetValue(FormulaDataContextProperty, value); }
        }
        public event PropertyChangedHandler FormulaDataContextChanged;

        private void OnFormulaDataContextChanged()
        {
            if (FormulaDataContext != null)
            {
                // These handlers are never removed, so each checks that its context is still the
                // current one. Events from an older context then do nothing. A new data source
                // re-reads the detail symbol, resets YScale to 1 and rebuilds the title row.
                FormulaDataContext.DataSourceChanged += (FormulaDataContext dc) =>
                {
                    if (dc == FormulaDataContext)
                    {
                        DetailInfoSymbol = FormulaDataContext.DataSource == null ? null : QuotationCenter.QuotCenter.GetSymbol(FormulaDataContext.DataSource.StkID);
                        YScale = 1D;
                        CreateTitleInfos();
                    }
                };
                // View changes only refresh the title values.
                FormulaDataContext.ViewChanged += (FormulaDataContext dc) =>
                {
                    if (dc == FormulaDataContext)
                    {
                        RefreshTitleInfos();
                    }
                };

                ResetDataContextForIndexes();
            }
        }

        #endregion

        /// <summary>
        /// 获取主题数据源
        /// </summary>
        public ILineDataSource DataSource
        {
            get { return FormulaDataContext == null ? null : FormulaDataContext.DataSource; }
        }

        /// <summary>
        /// 获取或设置当前主图数据源（单独的K线如果图形编辑指标内的代码时）
        /// </summary>
        public ILineDataSource FocusedDataSource
        {
            get
            {
                // Set by the DetailInfoSymbol setter to the detail instrument's data source,
                // falling back to the main DataSource.
                return (ILineDataSource)GetValue(FocusedDataSourceProperty);
            }
            set
            {
                SetValue(FocusedDataSourceProperty, value);
            }
        }
        public static readonly DependencyProperty FocusedDataSourceProperty =
            DependencyProperty.Register("FocusedDataSource", typeof(ILineDataSource), typeof(MainCanvas),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));
        public event PropertyChangedHandler FocusedDataSourceChanged;

        /// <summary>
        /// 获取或设置行情图表的参数
        /// </summary>
        public ChartParameter ChartParameter
        {
            get
            {
                return (ChartParameter)GetValue(ChartParameterProperty);
            }
            set
            {
                SetValue(ChartParameterProperty, value);
            }
        }

        public static readonly DependencyProperty ChartParameterProperty = DependencyProperty.Register("ChartParameter", typeof(ChartParameter), typeof(MainCanvas),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        #region 设计器属性


        /// <summary>
        /// 获取或设置当前技术图形的坐标系画布
        /// </summary>
        public CanvasInfo CanvasInfo
        {
            // The CanvasInfo used for drawing, the cursor and the title. It is null until a render
            // pass succeeds and after RefreshIFYAxisRangeChanged finds a changed range; most input
            // handlers stop early while it is null.
            get { return _CanvasInfo; }
            set
            {
                _CanvasInfo = value;
                OnPropertyChanged("CanvasInfo");
            }
        }
        private CanvasInfo _CanvasInfo;

        /// <summary>
        /// 获取或设置当前技术图形的主图坐标系画布
        /// <remarks>结合主图上面的技术图形指标共用</remarks>
        /// </summary>
        public CanvasInfo MainCanvasInfo
        {
            // Holds the main K-line's and main index's CanvasInfo from the last render, even while
            // CanvasInfo points at an attached instrument's.
            get { return _MainCanvasInfo; }
            set
            {
                _MainCanvasInfo = value;
                OnPropertyChanged("MainCanvasInfo");
            }
        }
        private CanvasInfo _MainCanvasInfo;

        /// <summary>
        /// 获取或设置技术线图的公共数据单位，如 Minute1，Minute5，Day
        /// </summary>
        public Period Period
        {
            // Defaults to Day. DrawVerticalLines and the title read DataSource.Period, not this
            // property.
            get { return (Period)GetValue(PeriodProperty); }
            set { SetValue(PeriodProperty, value); }
        }
        public event PropertyChangedHandler PeriodChanged;

        /// <summary>
        /// 获取或设置上层坐标系（主坐标系），在本坐标系下指标、图形的单位必须与主坐标系的单位一致
        /// </summary>
        public CanvasInfo ParentCanvasInfo
        {
            get
            {
                // When set, InitCanvasInfo copies its Y axis width and its X axis DataCount,
                // UnitCount and PerWidth, so the bars line up with the parent's. OnRender draws
                // nothing while it is null.
                return (CanvasInfo)GetValue(ParentCanvasInfoProperty);
            }
            set
            {
                SetValue(ParentCanvasInfoProperty, value);
            }
        }
        public event PropertyChangedHandler ParentCanvasInfoChanged;

        /// <summary>
        /// Keyed by the instrument's ServerCode. Each render stored here holds one AddRef, released
        /// when it leaves the dictionary.
        /// </summary>
        private Dictionary<string, IndexRender> AttachedKLines = new Dictionary<string, IndexRender>();

        //额外添加的指标
        private List<IndexRender> InnerAttachedIndexes = new List<IndexRender>();

        #endregion

        public static readonly DependencyProperty PeriodProperty = DependencyProperty.Register("Period", typeof(Period), typeof(MainCanvas),
            new FrameworkPropertyMetadata(Period.Day, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));


        public static readonly DependencyProperty ParentCanvasInfoProperty =
           DependencyProperty.Register("ParentCanvasInfo", typeof(CanvasInfo), typeof(MainCanvas),
           new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
           DefaultPropertyChangedCallback));

        /// <summary>
        /// 获取或设置主线坐标系的配色信息
        /// </summary>
        public TechnicalAnalysicCanvasColor CanvasColors
        {
            get
            {
                // When null, InitCanvasInfo keeps the new CanvasInfo's own colors and the title
                // line colors fall back to null.
                return (TechnicalAnalysicCanvasColor)GetValue(CanvasColorsProperty);
            }
            set
            {
                SetValue(CanvasColorsProperty, value);
            }
        }

        public static readonly DependencyProperty CanvasColorsProperty = DependencyProperty.Register("CanvasColors", typeof(TechnicalAnalysicCanvasColor), typeof(MainCanvas),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// 获取或设置鼠标停留的技术数据
        /// </summary>
        public LineData CursorLineData
        {
            get
            {
                // The bar under the cursor, taken from the focused K-line's data view. OnMouseMove
                // compares the cursor price with its High and Low to decide on the tooltip.
                return (LineData)GetValue(CursorLineDataProperty);
            }
            set
            {
                SetValue(CursorLineDataProperty, value);
            }
        }

        public static readonly DependencyProperty CursorLineDataProperty = DependencyProperty.Register("CursorLineData", typeof(LineData), typeof(MainCanvas),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler CursorLineDataChanged;

        /// <summary>
        /// 获取或设置主坐标系Y轴游标的值
        /// </summary>
        public double CursorYValue
        {
            get
            {
                // The price at the pointer's height, set by OnPrevMouseMove. NaN hides the price
                // label.
                return (double)GetValue(CursorYValueProperty);
            }
            set
            {
                SetValue(CursorYValueProperty, value);
            }
        }

        public static readonly DependencyProperty CursorYValueProperty = DependencyProperty.Register("CursorYValue", typeof(double), typeof(MainCanvas),
            new FrameworkPropertyMetadata(0D, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        /// <summary>
        /// MainCanvas_CursorYValueChanged listens here to move the price label.
        /// </summary>
        public event PropertyChangedHandler CursorYValueChanged;

        

        /// <summary>
        /// 鼠标所在的Y轴的文本值
        /// </summary>
        public string CursorYValueText
        {
            get
            {
                // Formatted with the axis ValueFormat, such as "f2" for two decimals. It is empty
                // when there is no canvas or the value is NaN or infinite.
                if (this.CanvasInfo != null && !double.IsNaN(CursorYValue) && !double.IsInfinity(CursorYValue))
                {
                    return CursorYValue.ToString(CanvasInfo.YAxisInfo.ValueFormat);
                }
                else
                {
                    return string.Empty;
                }
            }
        }


        /// <summary>
        /// 获取或设置主坐标系X轴游标的值
        /// </summary>
        public int CursorXValue
        {
            get
            {
                // A bar position relative to the visible data view, used directly as a DataView
                // index.
                return (int)GetValue(CursorXValueProperty);
            }
            set
            {
                SetValue(CursorXValueProperty, value);
            }
        }

        public static readonly DependencyProperty CursorXValueProperty = DependencyProperty.Register("CursorXValue", typeof(int), typeof(MainCanvas),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, (DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            {
                var mainCanvas = d as MainCanvas;
                // Only with focus lines shown does a cursor bar change refresh the title values
                // and CursorLineData. CursorLineData is nulled first, so a missing data view
                // leaves no stale bar.
                if (mainCanvas != null && mainCanvas.IsShowFocusLines)
                {
                    mainCanvas.RefreshTitleInfos();
                    mainCanvas.CursorLineData = null;
                    if (mainCanvas.FocusedKLineRender != null && mainCanvas.FocusedKLineRender.Index.DataContext != null
                        && mainCanvas.FocusedKLineRender.Index.DataContext.DataView != null)
                    {
                        mainCanvas.CursorLineData = mainCanvas.FocusedKLineRender.Index.DataContext.DataView[mainCanvas.CursorXValue];
                    }
                }
            }));

        /// <summary>
        /// 获取或设置主坐标系X轴游标的值的文本描述
        /// </summary>
        public string CursorXValueText
        {
            get
            {
                return (string)GetValue(CursorXValueTextProperty);
            }
            set
            {
                SetValue(CursorXValueTextProperty, value);
            }
        }

        public static readonly DependencyProperty CursorXValueTextProperty = DependencyProperty.Register("CursorXValueText", typeof(string), typeof(MainCanvas),
                new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// 获取或设置是否显示定位线以及当前值
        /// </summary>
        public bool IsShowFocusLines
        {
            get
            {
                return (bool)GetValue(IsShowFocusLinesProperty);
            }
            set
            {
                SetValue(IsShowFocusLinesProperty, value);
            }
        }

        public static readonly DependencyProperty IsShowFocusLinesProperty = DependencyProperty.Register("IsShowFocusLines", typeof(bool), typeof(MainCanvas),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, (DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            {
                var mainCanvas = d as MainCanvas;
                if (mainCanvas != null)
                {
                    // Switching focus lines on or off makes the title row switch between the
                    // cursor bar and the last visible bar.
                    mainCanvas.RefreshTitleInfos();
                }
            }));

        #region 主图、技术指标图、K线图

        /// <summary>
        /// 获取或设置主图的技术指标
        /// </summary>
        public Index MainIndex
        {
            get
            {
                return _MainIndex;
            }
            set
            {
                // The old index gets one Release and the new one an AddRef. The existing render is
                // reused through SetIndex, or a new one is created when there is none. A non-null
                // index is parented to the data context; then the title row is rebuilt and a
                // redraw requested.
                if (_MainIndex != null)
                {
                    _MainIndex.Release();
                }
                _MainIndex = value;
                if (MainIndexRender != null)
                {
                    MainIndexRender.SetIndex(_MainIndex);
                }
                else
                {
                    MainIndexRender = new IndexRender(_MainIndex);
                }

                if (_MainIndex != null)
                {
                    _MainIndex.AddRef();
                    ResetDataContextForIndexes();
                }

                CreateTitleInfos();
                Refresh();
            }
        }
        private Index _MainIndex;

        public IndexRender MainIndexRender
        {
            get { return _MainIndexRender; }
            set
            {
                // The old render is released and the new one gets an AddRef, so the render held
                // here always owns one reference.
                if (_MainIndexRender != null)
                {
                    _MainIndexRender.Release();
                }
                _MainIndexRender = value;
                if (_MainIndexRender != null)
                {
                    _MainIndexRender.AddRef();
                }
            }
        }
        private IndexRender _MainIndexRender;

        /// <summary>
        /// 获取或设置K线图的Index
        /// </summary>
        public Index KIndex
        {
            get { return _KIndex; }
            set
            {
                // Each non-null index gets a new KIndexRender, whose setter also resets
                // FocusedKLineRender. A null value releases the index but leaves KIndexRender in
                // place.
                if (_KIndex != null)
                {
                    _KIndex.Release();
                }
                _KIndex = value;

                if (_KIndex != null)
                {
                    _KIndex.AddRef();
                }

                if (_KIndex != null)
                {
                    KIndexRender = new IndexRender(_KIndex);
                }

                ResetDataContextForIndexes();

                if (_KIndex != null)
                {
                    CreateTitleInfos();
                }
            }
        }
        private Index _KIndex;

        /// <summary>
        /// 获取或设置K线图的render
        /// </summary>
        public IndexRender KIndexRender
        {
            get { return _KIndexRender; }
            set
            {
                if (_KIndexRender != null)
                {
                    _KIndexRender.Release();
                }
                _KIndexRender = value;

                // Assigning a K-line render also makes it the focused render, so the detail
                // instrument follows the main K-line.
                FocusedKLineRender = value;

                if (_KIndexRender != null)
                {
                    _KIndexRender.AddRef();
                }
            }
        }
        private IndexRender _KIndexRender;

        /// <summary>
        /// 读取或设置K线图类型，默认为矩形K线
        /// </summary>
        public KLineType KLineType
        {
            get
            {
                // Reads the type from the first KLine in KIndex, defaulting to KLineType.K when
                // there is no index or no K-line in it.
                if (KIndex == null)
                {
                    return KLineType.K;
                }

                KLine klineLine = null;
                foreach (var l in KIndex.Lines)
                {
                    if (l is KLine)
                    {
                        klineLine = l as KLine;
                        break;
                    }
                }

                return klineLine == null ? KLineType.K : klineLine.LineType;
            }
            set
            {
                // The type is applied to the main K-line and every attached instrument.
                // Instruments attached later copy it from the getter.
                List<LineBase> klines = new List<LineBase>();
                klines.AddRange(KIndex.Lines);
                AttachedKLines.Values.ToList().ForEach(x => klines.AddRange(x.Index.Lines));
                foreach (var k in klines.OfType<KLine>())
                {
                    k.LineType = value;
                }

                Refresh();
            }
        }

        /// <summary>
        /// 获取或设置当前选中的线
        /// </summary>
        public LineBase FocusedLine
        {
            get { return _FocusedLine; }
            set
            {
                // Re-assigning the same line does nothing, not even a redraw.
                if (_FocusedLine == value)
                {
                    return;
                }

                _FocusedLine = value;

                // FocusLine's result is taken as whether a render owns the line. The main K-line
                // and main index turn gray together only when some line is focused and neither
                // owns it. Each attached K-line is gray whenever its FocusLine returns false. For
                // example, focusing an attached instrument's line grays the main chart and the
                // other attached instruments.
                bool isMainIndexFocused = false;
                if (MainIndexRender != null)
                {
                    isMainIndexFocused = MainIndexRender.FocusLine(value);
                }

                bool isKIndexFocused = true;
                if (KIndexRender != null)
                {
                    isKIndexFocused = KIndexRender.FocusLine(value);
                }

                if (KIndexRender != null)
                {
                    KIndexRender.IsGray = _FocusedLine != null && !isKIndexFocused && !isMainIndexFocused;
                    if (MainIndexRender != null)
                    {
                        MainIndexRender.IsGray = KIndexRender.IsGray;
                    }
                }

                foreach (var attachedKLine in AttachedKLines.Values)
                {
                    attachedKLine.IsGray = !attachedKLine.FocusLine(value);
                }

                // The render that owns the line, or the main K-line when none does, becomes
                // FocusedKLineRender and so decides the detail instrument.
                var focusedKLine = AttachedKLines.FirstOrDefault(x => x.Value.Index.Lines.Contains(value));
                if (focusedKLine.Value == null)
                {
                    FocusedKLineRender = KIndexRender;
                }
                else
                {
                    FocusedKLineRender = focusedKLine.Value;
                }

                Refresh();
            }
        }
        private LineBase _FocusedLine;

        /// <summary>
        /// 获取或设置当前选中的K线render
        /// </summary>
        public IndexRender FocusedKLineRender
        {
            get { return _FocusedKLineRender; }
            set
            {
                // The field is stored before DetailInfoSymbol is worked out because the last
                // branch reads it.
                _FocusedKLineRender = value;

                // DetailInfoSymbol is null without a data source, the main instrument when no
                // render is given, and otherwise the instrument of the render's own data source.
                // For an attached K-line, that is the StkID assigned when it was attached.
                if (FormulaDataContext == null || FormulaDataContext.DataSource == null)
                {
                    DetailInfoSymbol = null;
                }
                else if (value == null)
                {
                    DetailInfoSymbol = QuotationCenter.QuotCenter.GetSymbol(FormulaDataContext.DataSource.StkID);
                }
                else
                {
                    DetailInfoSymbol = QuotationCenter.QuotCenter.GetSymbol(_FocusedKLineRender.Index.DataContext.DataSource.StkID);
                }

                OnPropertyChanged("FocusedKLineRender");
            }
        }
        private IndexRender _FocusedKLineRender;

        #endregion

        /// <summary>
        /// 获取或设置当前显示明细信息的品种
        /// </summary>
        public SymbolBase DetailInfoSymbol
        {
            get
            {
                return (SymbolBase)GetValue(DetailInfoSymbolProperty);
            }
            set
            {
                // FocusedDataSource follows the symbol in this CLR setter: null falls back to the
                // main DataSource, otherwise the context's source for the symbol's ServerCode is
                // used. A binding that writes DetailInfoSymbolProperty goes through SetValue and
                // does not run this code.
                SetValue(DetailInfoSymbolProperty, value);

                if (value == null || FormulaDataContext == null)
                {
                    FocusedDataSource = DataSource;
                }
                else
                {
                    FocusedDataSource = FormulaDataContext.GetDataSourceByStkID(value.ServerCode);
                }
            }
        }

        public static readonly DependencyProperty DetailInfoSymbolProperty = DependencyProperty.Register("DetailInfoSymbol", typeof(SymbolBase), typeof(MainCanvas),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler DetailInfoSymbolChanged;

        /// <summary>
        /// 获取或设置是否显示提示信息
        /// </summary>
        public bool CanShowTooltips
        {
            get
            {
                // Defaults to true. When false, OnMouseMove leaves the tooltip's visibility as it
                // is.
                return (bool)GetValue(CanShowTooltipsProperty);
            }
            set
            {
                SetValue(CanShowTooltipsProperty, value);
            }
        }

        public static readonly DependencyProperty CanShowTooltipsProperty = DependencyProperty.Register("CanShowTooltips", typeof(bool), typeof(MainCanvas),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler CanShowTooltipsChanged;

        /// <summary>
        /// 获取或设置高亮区域的起始位置
        /// </summary>
        public int FocusedRangeStart
        {
            get
            {
                // Absolute data index of the first highlighted bar; -1 by default.
                return (int)GetValue(FocusedRangeStartProperty);
            }
            set
            {
                SetValue(FocusedRangeStartProperty, value);
            }
        }

        public static readonly DependencyProperty FocusedRangeStartProperty = DependencyProperty.Register("FocusedRangeStart", typeof(int), typeof(MainCanvas),
            new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler FocusedRangeStartChanged;

        /// <summary>
        /// 获取或设置高亮区域的结束位置
        /// </summary>
        public int FocusedRangeEnd
        {
            get
            {
                // Inclusive absolute index of the last highlighted bar. An End below Start
                // highlights nothing.
                return (int)GetValue(FocusedRangeEndProperty);
            }
            set
            {
                SetValue(FocusedRangeEndProperty, value);
            }
        }

        public static readonly DependencyProperty FocusedRangeEndProperty = DependencyProperty.Register("FocusedRangeEnd", typeof(int), typeof(MainCanvas),
            new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler FocusedRangeEndChanged;

        /// <summary>
        /// 获取或设置是否支持画线图形
        /// </summary>
        public bool CanSupportGraphicDrawing
        {
            get
            {
                return (bool)GetValue(CanSupportGraphicDrawingProperty);
            }
            set
            {
                SetValue(CanSupportGraphicDrawingProperty, value);
            }
        }

        public static readonly DependencyProperty CanSupportGraphicDrawingProperty = DependencyProperty.Register("CanSupportGraphicDrawing", typeof(bool), typeof(MainCanvas),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler CanSupportGraphicDrawingChanged;

        /// <summary>
        /// 获取或设置叠加品种的代码
        /// </summary>
        public ObservableCollection<string> AttachedKLineSymbols
        {
            get
            {
                // Replacing the collection runs OnAttachedKLineSymbolsChanged; adding or removing
                // symbols runs its CollectionChanged handler. While it is set, Delete removes
                // instruments by editing this collection.
                return (ObservableCollection<string>)GetValue(AttachedKLineSymbolsProperty);
            }
            set
            {
                SetValue(AttachedKLineSymbolsProperty, value);
            }
        }

        public static readonly DependencyProperty AttachedKLineSymbolsProperty = DependencyProperty.Register("AttachedKLineSymbols", typeof(ObservableCollection<string>), typeof(MainCanvas),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler AttachedKLineSymbolsChanged;

        /// <summary>
        /// 获取或设置上层图层
        /// </summary>
        public ObservableCollection<FrameworkElement> UpperLayers
        {
            get
            {
                // Each layer gets the chart as DataContext and is resized and redrawn on every
                // render. It adds its Y range when it is an IUpperLayer and is disposed with the
                // chart when it is a ControlBase.
                return (ObservableCollection<FrameworkElement>)GetValue(UpperLayersProperty);
            }
            set
            {
                SetValue(UpperLayersProperty, value);
            }
        }

        public static readonly DependencyProperty UpperLayersProperty = DependencyProperty.Register("UpperLayers", typeof(ObservableCollection<FrameworkElement>), typeof(MainCanvas),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));
        public event PropertyChangedHandler UpperLayersChanged;

        #region 鼠标事件触发

        private void MainCanvas_CursorYValueChanged()
        {
            // Bindings on CursorYValueText are notified first, even when the label is then hidden.
            OnPropertyChanged("CursorYValueText");

            if (double.IsNaN(CursorYValue))
            {
                YAxisLabel.Visibility = Visibility.Hidden;
                return;
            }
            else
            {
                // The label is hidden when the price maps above the header (with 3 px slack) or
                // below the plot's bottom edge.
                double y = TransValueToYPoint(CursorYValue);

                if (y < CanvasInfo.Rect.Top + CanvasInfo.YAxisInfo.HeaderHeight - 3 || y > CanvasInfo.Rect.Bottom || double.IsNaN(CursorYValue))
                {
                    YAxisLabel.Visibility = Visibility.Hidden;
                }
                else
                {
                    Point p = new Point(CanvasInfo.Rect.Right - CanvasInfo.YAxisInfo.Width + 1, y);
                    // The label is clamped so its lower half stays inside. With Bottom 400 and
                    // label height 20, y 395 moves to 390, so the label spans 380..400.
                    p.Y = Math.Min(p.Y, CanvasInfo.Rect.Bottom - YAxisLabel.ActualHeight / 2);
                    DrawHelper.Move(YAxisLabel, p, HorizontalAlignment.Left, VerticalAlignment.Center, Canvas);

                    YAxisLabel.Visibility = Visibility.Visible;
                }
            }

            Point mousePos = Mouse.GetPosition(this);
            // With the pointer over the Y axis band and no button held, the label is hidden.
            if (mousePos.X > CanvasInfo.XAxisInfo.Right && Mouse.LeftButton != MouseButtonState.Pressed && Mouse.RightButton != MouseButtonState.Pressed)
            {
                YAxisLabel.Visibility = Visibility.Hidden;
            }
        }

        private void OnPrevMouseMove(Point p)
        {
            if (CanvasInfo == null || FormulaDataContext == null || FormulaDataContext.DataView == null)
            {
                return;
            }

            CursorLineData = null;
            if (FocusedKLineRender != null)
            {
                // CursorXValue indexes the focused K-line's own data view, so the bar comes from
                // the focused instrument.
                CursorLineData = FocusedKLineRender.Index.DataContext.DataView[CursorXValue];
            }
            // The inverse of TransValueToYPoint, clamped at 0. With Top 21, MaxYValue 110 and 5 px
            // per unit, p.Y 71 gives 110 - 50 / 5 = 100.
            CursorYValue = Math.Max(0, CanvasInfo.YAxisInfo.MaxYValue - (p.Y - CanvasInfo.YAxisInfo.Top) / CanvasInfo.YAxisInfo.TransPositionScale);
        }

        #endregion

        #region 私有方法
        /// <summary>
        /// 初始化技术分析坐标系显示信息
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="indexRenders"></param>
        /// <param name="canvasInfo"></param>
        /// <returns></returns>
        private bool InitCanvasInfo(Rect rect, List<IndexRender> indexRenders, out CanvasInfo canvasInfo)
        {
            // Returns false when data is missing or the plot width is not positive; canvasInfo
            // stays non-null in the second case. OnRender skips the pass when the main info fails
            // and falls back for attached ones.
            canvasInfo = null;
            if (FormulaDataContext == null || FormulaDataContext.DataSource == null || FormulaDataContext.DataView == null || FormulaDataContext.DataViewInfo == null)
            {
                return false;
            }

            canvasInfo = new CanvasInfo();
            if (CanvasColors != null)
            {
                canvasInfo.Colors = CanvasColors;
            }
            canvasInfo.Rect = rect;
            canvasInfo.Canvas = null;

            // The Y axis band is 50 px wide unless a parent canvas supplies its width, and the X
            // axis takes the rest. For example, an 850 px control with 200 bars and no parent
            // gives an 800 px X axis and PerWidth 4.
            canvasInfo.YAxisInfo.Width = (ParentCanvasInfo == null ? 50 : ParentCanvasInfo.YAxisInfo.Width);
            canvasInfo.YAxisInfo.DrawScale = YScale;

            canvasInfo.XAxisInfo.Left = canvasInfo.Rect.Left;
            canvasInfo.XAxisInfo.Width = canvasInfo.Rect.Width - canvasInfo.YAxisInfo.Width;
            if (canvasInfo.XAxisInfo.Width <= 0)
            {
                return false;
            }
            canvasInfo.XAxisInfo.DataCount = ParentCanvasInfo == null ? (FormulaDataContext.DataView.Count) : ParentCanvasInfo.XAxisInfo.DataCount;
            canvasInfo.XAxisInfo.UnitCount = ParentCanvasInfo == null ? canvasInfo.XAxisInfo.DataCount : ParentCanvasInfo.XAxisInfo.UnitCount;
            canvasInfo.XAxisInfo.PerWidth = ParentCanvasInfo == null ? (canvasInfo.XAxisInfo.Width / canvasInfo.XAxisInfo.UnitCount) : ParentCanvasInfo.XAxisInfo.PerWidth;

            // Fixed layout: a 16 px title header and 5 px margins above and below the plot,
            // leaving Rect.Height - 26 px for values.
            canvasInfo.YAxisInfo.HeaderHeight = 16;  //标题区域为固定高度
            canvasInfo.YAxisInfo.TopFreeSpace = 5;  //顶部的留白区域
            canvasInfo.YAxisInfo.BottomFreeSpace = 5; //底部的留白区域

            //取系列中的最大小值
            double maxYValue, minYValue;
            CalculateMaxMinYValue(indexRenders, out maxYValue, out minYValue);
            // extra is negative when DrawScale is above 1, which widens the range instead of
            // narrowing it.
            double extra = Math.Abs(maxYValue - minYValue) * (1 - canvasInfo.YAxisInfo.DrawScale) / 2;
            maxYValue = (maxYValue - extra);
            minYValue = (minYValue + extra);

            // Both ends are floored at 0, so the axis never shows negative values.
            maxYValue = Math.Max(maxYValue, 0);
            minYValue = Math.Max(minYValue, 0);
            double max = maxYValue;
            double min = minYValue;
            int scale = 0;
            int unitCount = 0;
            double perValue = 0;
            // The label format starts as "f" plus the decimal count of the first non-null render's
            // instrument, such as "f2"; GetYAxisUnit may change it.
            string format = "f" + Cubic.Quotation.QuotationCenter.QuotCenter.GetSymbol(indexRenders.FirstOrDefault(x => x != null).Index.DataContext.DataSource.StkID).Decimal;
            // When max and min agree to three decimals, there are no grid units. The axis becomes
            // a single point at mid-height below the header, PerHeight is 0 and only Labels[0] is
            // filled. TransPositionScale is 0, so TransValueToYPoint puts every price at Top.
            if (Math.Round(max, 3) == Math.Round(min, 3))
            {
                canvasInfo.YAxisInfo.Left = canvasInfo.Rect.Right - canvasInfo.YAxisInfo.Width;
                canvasInfo.YAxisInfo.Scale = scale;
                canvasInfo.YAxisInfo.MaxYValue = max;
                canvasInfo.YAxisInfo.ValueFormat = format;

                canvasInfo.YAxisInfo.MinYValue = min;
                canvasInfo.YAxisInfo.UnitCount = unitCount;
                canvasInfo.YAxisInfo.TransPositionScale = scale;

                canvasInfo.YAxisInfo.Top = canvasInfo.Rect.Top + canvasInfo.YAxisInfo.HeaderHeight + canvasInfo.YAxisInfo.TopFreeSpace + (canvasInfo.Rect.Height - canvasInfo.YAxisInfo.HeaderHeight) / 2;
                canvasInfo.YAxisInfo.Height = 1;
                canvasInfo.YAxisInfo.PerHeight = 0;
            }
            else
            {
                // GetYAxisUnit takes the plot height and may move max and min to axis values. It
                // returns the value of one grid unit and fills scale, unitCount and format.
                perValue = DrawHelper.GetYAxisUnit(canvasInfo.Rect.Height - canvasInfo.YAxisInfo.HeaderHeight - canvasInfo.YAxisInfo.TopFreeSpace
                    - canvasInfo.YAxisInfo.BottomFreeSpace, ref max, ref min, out scale, out unitCount, ref format);


                canvasInfo.YAxisInfo.Left = canvasInfo.Rect.Right - canvasInfo.YAxisInfo.Width;
                canvasInfo.YAxisInfo.Scale = scale;
                canvasInfo.YAxisInfo.MaxYValue = max;
                canvasInfo.YAxisInfo.ValueFormat = format;

                canvasInfo.YAxisInfo.MinYValue = min;
                canvasInfo.YAxisInfo.UnitCount = unitCount;
                // Pixels per value is the plot height divided by a span wide enough for both the
                // data range (divided by scale) and the axis range. Top moves down by the gap
                // between the data top and the axis max. For example, a 200 px plot with scale 1
                // and data and axis both 90..110 gives 10 px per unit, Top = Rect.Top + 21, Height
                // 200, and with 4 units PerHeight 50.
                canvasInfo.YAxisInfo.TransPositionScale = (canvasInfo.Rect.Height - canvasInfo.YAxisInfo.HeaderHeight - canvasInfo.YAxisInfo.TopFreeSpace
                    - canvasInfo.YAxisInfo.BottomFreeSpace) / ((Math.Max(maxYValue / scale, max) - Math.Min(minYValue / scale, min)));

                canvasInfo.YAxisInfo.Top = canvasInfo.Rect.Top + canvasInfo.YAxisInfo.HeaderHeight + canvasInfo.YAxisInfo.TopFreeSpace +
                    (Math.Max(maxYValue / scale, max) - max) * canvasInfo.YAxisInfo.TransPositionScale;
                canvasInfo.YAxisInfo.Height = (max - min) * canvasInfo.YAxisInfo.TransPositionScale;
                canvasInfo.YAxisInfo.PerHeight = canvasInfo.YAxisInfo.UnitCount == 0 ? 0 : canvasInfo.YAxisInfo.Height / canvasInfo.YAxisInfo.UnitCount;
            }

            // Labels gets 2 * UnitCount + 1 entries. Even slots hold whole-unit values counting
            // down from max, odd slots the midpoints between them, and DrawYAxis reads them in
            // that order.
            canvasInfo.YAxisInfo.Labels.Clear();
            for (int i = 0; i <= canvasInfo.YAxisInfo.UnitCount; i++)
            {
                canvasInfo.YAxisInfo.Labels[2 * i] = (max - i * perValue).ToString(canvasInfo.YAxisInfo.ValueFormat);
                if (i != canvasInfo.YAxisInfo.UnitCount)
                {
                    // A midpoint is left blank when one unit equals exactly one step of the shown
                    // precision, such as perValue 0.01 with "f2", because the midpoint has no
                    // digit to show.
                    if (perValue * Math.Pow(10, double.Parse(format.Substring(1))) == 1)
                    {
                        canvasInfo.YAxisInfo.Labels[2 * i + 1] = "";
                    }
                    else
                    {
                        canvasInfo.YAxisInfo.Labels[2 * i + 1] = (max - i * perValue - perValue / 2).ToString(canvasInfo.YAxisInfo.ValueFormat);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 将指标的DataContext设置为图形的HiF数据上下文
        /// </summary>
        private void ResetDataContextForIndexes()
        {
            // Attached K-line indexes, KIndex, MainIndex and the built-in overlay indexes are all
            // parented to the chart's FormulaDataContext. Nothing happens without a context.
            if (FormulaDataContext == null)
            {
                return;
            }

            List<Index> indexes = new List<Index>();
            if (AttachedKLines != null)
            {
                indexes.AddRange(AttachedKLines.Values.Select(x => x.Index));
            }
            if (KIndex != null)
            {
                indexes.Add(KIndex);
            }
            if (MainIndex != null)
            {
                indexes.Add(MainIndex);
            }
            foreach (var i in indexes)
            {
                i.SetParentDataContext(FormulaDataContext);
            }

            foreach (var ii in InnerAttachedIndexes)
            {
                ii.Index.SetParentDataContext(FormulaDataContext);
            }
        }

        /// <summary>
        /// 统计指标及上层图层的Y轴最大最小值
        /// </summary>
        /// <param name="indexRenders"></param>
        /// <param name="maxYValue"></param>
        /// <param name="minYValue"></param>
        private void CalculateMaxMinYValue(List<IndexRender> indexRenders, out double maxYValue, out double minYValue)
        {
            // Starts from 0/0, which is what callers get when no render or upper layer gives a
            // finite value.
            maxYValue = minYValue = 0;

            if (FormulaDataContext == null || indexRenders == null || indexRenders.Count == 0)
            {
                return;
            }

            List<double> maxs = new List<double>();
            List<double> mins = new List<double>();
            using (new ProcessTime("统计Y轴的最大最小值耗时", true))
            {
                //取系列中的最大小值
                foreach (var indexRender in indexRenders)
                {
                    if (indexRender != null)
                    {
                        maxs.Add(indexRender.MaxValue);
                        mins.Add(indexRender.MinValue);
                    }
                }

                if (UpperLayers != null)
                {
                    foreach (var upperLayer in UpperLayers.OfType<IUpperLayer>())
                    {
                        maxs.Add(upperLayer.MaxYValue);
                        mins.Add(upperLayer.MinYValue);
                    }
                }

                maxs.RemoveAll(x => double.IsNaN(x) || double.IsInfinity(x));
                mins.RemoveAll(x => double.IsNaN(x) || double.IsInfinity(x));

                //主线区域全空或者全面是非数字
                if (maxs.Count == 0 || mins.Count == 0)
                {
                    return;
                }
            }

            maxYValue = maxs.Max();
            minYValue = mins.Min();
        }

        /// <summary>
        /// 重绘内层指标图形
        /// </summary>
        public bool RefreshIFYAxisRangeChanged()
        {
            if (FormulaDataContext == null || this.CanvasInfo == null)
            {
                return false;
            }

            // Builds a new main CanvasInfo for the current size and compares its axis max and min,
            // rounded to three decimals, with the active CanvasInfo. Only a change clears
            // CanvasInfo, invalidates and returns true; otherwise no redraw is requested.
            CanvasInfo tempCanvasInfo = null;
            if (!InitCanvasInfo(new Rect(RenderSize), new List<IndexRender>() { KIndexRender, MainIndexRender }, out tempCanvasInfo))
            {
                return false;
            }

            if (Math.Round(tempCanvasInfo.YAxisInfo.MaxYValue, 3) != Math.Round(CanvasInfo.YAxisInfo.MaxYValue, 3)
                || Math.Round(tempCanvasInfo.YAxisInfo.MinYValue, 3) != Math.Round(CanvasInfo.YAxisInfo.MinYValue, 3))
            {
                CanvasInfo = null;
                InvalidateVisual();
                return true;
            }

            return false;
        }

        /// <summary>
        /// 将价格转为视图Y轴坐标值，价格无效时返回 NaN
        /// </summary>
        /// <param name="price"></param>
        /// <returns></returns>
        public double TransValueToYPoint(double price)
        {
            if (double.IsNaN(price))
            {
                return double.NaN;
            }

            // Maps a price to a pixel with the active CanvasInfo. With Top 21, MaxYValue 110 and 5
            // px per unit, price 100 lands at 21 + 10 * 5 = 71.
            return CanvasInfo.YAxisInfo.Top + (CanvasInfo.YAxisInfo.MaxYValue - price) * CanvasInfo.YAxisInfo.TransPositionScale;
        }
        #endregion
    }
}
