/*
 * A WPF chart control that shows bars and technical indicators for one symbol at a time. Changing
 * the symbol or the period clears all per-symbol state and starts an asynchronous chart request.
 * The accepted response is wrapped in an online data source, cached by server code, and attached
 * to a FormulaDataContext, which evaluates the main indicator and the stacked indicator panes.
 * Every view change goes through SetViewInfo, which sets the context's visible range and calls
 * Refresh; Refresh rebuilds CanvasInfo (the shared axis geometry), refreshes the canvases and
 * invalidates rendering so OnRender redraws the X axis. Mouse and keyboard handlers pan, zoom,
 * select ranges and move focus lines, and do nothing while CanvasInfo or CursorLineData is null.
 * Live tick and update callbacks are moved onto the UI thread, and the nested classes adapt
 * quotation symbols and markets to the formula engine's interfaces.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using QuadeRia.Common.Helpers;
using Cubic.Connection;
using Formula;
using Formula.Extends;
using Formula.InnerIndex;
using Cubic.Business;
using Cubic.Quotation;
using QuadeRia.Common;
using QuadeRia.Common.Controls;
using QuadeRia.Common.Commands;
using QuadeRia.Controls;
using Cubic.Wizard;
using Cubic.CommonComponents;
using QuadeRia.Common.Exceptions;
using QuadeRia.Common.Themes;
using Cubic.GlobalInfo;
using System.Windows.Threading;

namespace Cubic.TechnicalAnalysis
{
    /// <summary>
    /// TechnicalAnalysic.xaml 的交互逻辑
    /// </summary>
    public partial class TechnicalAnalysic : WindowBase
    {
        #region
        private const int DisplayIndexCount = 5;
        /// <summary>
        /// Holds the formula engine context: the attached data source, the visible range
        /// (DataViewInfo) and the indicator caches. Initialze creates it and OnDispose sets it to
        /// null; after that, SetViewInfo and SelectFocusRange return early, and DataSource returns
        /// null.
        /// </summary>
        public static readonly DependencyProperty FormulaDataContextProperty =
            DependencyProperty.Register("FormulaDataContext", typeof(FormulaDataContext), typeof(TechnicalAnalysic),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal
                , DefaultPropertyChangedCallback));

        /// <summary>
        /// The chart request for the loaded symbol: a category, a period count and a third number.
        /// OnSymbolIDChanged sets it before BeginChart, and each asynchronous response is compared
        /// against it so that answers to older requests are dropped. ClearData resets it to null,
        /// which makes RetrieveDataSource return null until a new request is made.
        /// </summary>
        public static readonly DependencyProperty ChartParameterProperty =
            DependencyProperty.Register("ChartParameter", typeof(ChartParameter), typeof(TechnicalAnalysic),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        /// <summary>
        /// Bounds of the control as last arranged, captured in ArrangeOverride. InitCanvasInfo
        /// copies it into CanvasInfo.Rect, and the X-axis line and the focus-line clipping use its
        /// edges.
        /// </summary>
        private System.Windows.Rect RenderRect { get; set; }

        /// <summary>
        /// Long-lived sources keyed by symbol server code, filled by RetrieveDataSource. OnTick and
        /// OnUpdated treat membership here as the test that a source is still current, and detach
        /// from it otherwise. ClearData disposes every entry.
        /// </summary>
        private Dictionary<string, ILineDataSource> CacheDataSources = new Dictionary<string, ILineDataSource>();
        /// <summary>
        /// Working set of the sources in use, keyed by server code. An entry is either the same
        /// object as in CacheDataSources or, after CombineDataSource, a date-aligned LineDataSource
        /// copy. ClearData only empties it and does not dispose its entries.
        /// </summary>
        private Dictionary<string, ILineDataSource> TempCacheDataSource = new Dictionary<string, ILineDataSource>();

        /// <summary>
        /// Chart objects opened through BeginChart or GetCharts. ClearData ends each one through
        /// its symbol's EndChart, and rejected asynchronous responses remove and end theirs.
        /// RetrieveDataSource searches this list by parameter and server code before asking for a
        /// new chart.
        /// </summary>
        private List<ChartBase> Charts = new List<ChartBase>();
        #endregion

        #region
        public event PropertyChangedHandler FormulaDataContextChanged;
        public FormulaDataContext FormulaDataContext
        {
            get { return (FormulaDataContext)GetValue(FormulaDataContextProperty); }
            set { SetValue(FormulaDataContextProperty, value); }
        }

        private DataView _DataView;

        /// <summary>
        /// Caches FormulaDataContext.DataView on first read and returns null when there is no
        /// context. SetViewInfo and ClearData set the cache to null so the next read picks up the
        /// context's new view. CombineDataSource depends on the cache still holding the old view
        /// while it reattaches a source.
        /// </summary>
        public DataView DataView
        {
            get
            {
                if (_DataView == null && FormulaDataContext != null)
                {
                    _DataView = FormulaDataContext.DataView;
                }
                return _DataView;
            }
            private set { _DataView = value; }
        }

        public ChartParameter ChartParameter
        {
            get { return (ChartParameter)GetValue(ChartParameterProperty); }
            set { SetValue(ChartParameterProperty, value); }
        }

        private CanvasInfo _CanvasInfo;
        /// <summary>
        /// Geometry of the drawing area: axis positions, bar count, unit count and per-bar width. A
        /// null value means there is no data or no layout yet, and almost every input handler
        /// returns early in that case. ArrangeOverride sets it to null, then Refresh rebuilds it
        /// through InitCanvasInfo.
        /// </summary>
        public CanvasInfo CanvasInfo
        {
            get { return _CanvasInfo; }
            private set
            {
                _CanvasInfo = value;
                OnPropertyChanged("CanvasInfo");
            }
        }
        #endregion

        #region
        /// <summary>
        /// The bar under the cursor. The mouse and key handlers return early while it is null, so
        /// it acts as the "chart has data" gate for input. OnTick reads it again from DataView at
        /// CursorXValue after shifting the view.
        /// </summary>
        public static readonly DependencyProperty CursorLineDataProperty =
            DependencyProperty.Register("CursorLineData", typeof(LineData), typeof(TechnicalAnalysic),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal
                , DefaultPropertyChangedCallback));
        public event PropertyChangedHandler CursorLineDataChanged;
        public LineData CursorLineData
        {
            get { return (LineData)GetValue(CursorLineDataProperty); }
            set { SetValue(CursorLineDataProperty, value); }
        }

        private double _CursorYValue;
        /// <summary>
        /// Price at the cursor's height. It is copied from the main canvas or the hit indicator
        /// canvas on mouse move, or set to the close of the bar chosen with the arrow keys. Setting
        /// it also raises the change for CursorYValueText, which is derived from it.
        /// </summary>
        public double CursorYValue
        {
            get { return _CursorYValue; }
            private set
            {
                _CursorYValue = value;
                OnPropertyChanged("CursorYValue");
                OnPropertyChanged("CursorYValueText");
            }
        }

        public string CursorYValueText
        {
            // Formats CursorYValue with PriceFormat in the current culture. For example, 12.3456
            // with format f3 gives 12.346.
            get { return CursorYValue.ToString(this.PriceFormat); }
        }

        public string PriceFormat
        {
            // Builds a standard fixed-point format string: f2 when no detail symbol is set,
            // otherwise "f" followed by the symbol's Decimal. For example, Decimal 4 gives f4.
            get
            {
                if (DetailInfoSymbol == null)
                {
                    return "f2";
                }
                else
                {
                    return "f" + DetailInfoSymbol.Decimal.ToString();
                }
            }
        }

        /// <summary>
        /// Zero-based index of the cursor bar within the visible view, not within the whole data
        /// source. The arrow-key handler adds DataView.Start to get the source index. Only this
        /// class sets it, through RefreshCursorXValue and the key handler, and
        /// OnCursorXValueChanged then moves the footer label.
        /// </summary>
        public static readonly DependencyProperty CursorXValueProperty =
           DependencyProperty.Register("CursorXValue", typeof(int), typeof(TechnicalAnalysic),
           new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal
                , DefaultPropertyChangedCallback));
        public event PropertyChangedHandler CursorXValueChanged;
        public int CursorXValue
        {
            get { return (int)GetValue(CursorXValueProperty); }
            private set { SetValue(CursorXValueProperty, value); }
        }

        public string CursorXValueText
        {
            // Date text for the cursor bar, formatted with the invariant culture. Minute periods
            // show month/day and hour:minute; week and month show year/month; year shows the year
            // with a 年 suffix. All other periods show yyyy/MM/dd/ followed by the weekday name
            // from the UI culture with 星期 removed. The text is empty when there is no data source
            // or the index is not in the view.
            get
            {
                if (DataSource == null || !DataView.ContainsKey(CursorXValue))
                {
                    return string.Empty;
                }

                // DataView is indexed from 0 at the first visible bar, which matches CursorXValue.
                var lineData = DataView[CursorXValue];
                switch (Period)
                {
                    case Period.Minute:
                    case Period.Minute5:
                    case Period.Minute10:
                    case Period.Minute15:
                    case Period.Minute30:
                    case Period.Minute60:
                        return lineData.DateTime.ToString("MM/dd HH:mm", DateTimeFormatInfo.InvariantInfo);
                    case Period.Week:
                    case Period.Month:
                        return lineData.DateTime.ToString("yyyy/MM", DateTimeFormatInfo.InvariantInfo);
                    case Period.Year:
                        return lineData.DateTime.ToString("yyyy年", DateTimeFormatInfo.InvariantInfo);
                    default:
                        // In a Chinese UI culture a day name such as 星期三 becomes 三 after the
                        // replacement. Other cultures keep their full day name.
                        var week = System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.GetDayName(lineData.DateTime.DayOfWeek);
                        return string.Concat(lineData.DateTime.ToString("yyyy/MM/dd/", DateTimeFormatInfo.InvariantInfo), week.Replace("星期", ""));
                }
            }
        }
        #endregion

        #region
        /// <summary>
        /// Floating detail window. It is created on the first double-click and set back to null
        /// when its window closes. bShowDetailWindow records whether it should be visible, so that
        /// OnWindowStateChanged hides it with a minimised host and shows it again on restore.
        /// </summary>
        private DetailWindow DetailWindow { get; set; }
        //用于显示或关闭详细数据窗口
        private bool bShowDetailWindow = false;
        #endregion

        /// <summary>
        /// Loaded from resources on the first AttachKLine() call and reused afterwards.
        /// </summary>
        private ControlTemplate SymbolSelectWindowTemplate { get; set; }

        #region
        public static readonly DependencyProperty IsShowFocusLinesProperty =
           DependencyProperty.Register("IsShowFocusLines", typeof(bool), typeof(TechnicalAnalysic),
           new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        /// <summary>
        /// Mirrors XFocusLine's visibility after each double-click toggle or arrow-key reveal. The
        /// key handler reads it to decide whether the first arrow press only reveals the lines.
        /// </summary>
        public bool IsShowFocusLines
        {
            get { return (bool)GetValue(IsShowFocusLinesProperty); }
            private set { SetValue(IsShowFocusLinesProperty, value); }
        }
        #endregion

        /// <summary>
        /// Both templates are looked up in resources on the first AddIndexCanvas call and kept for
        /// later panes.
        /// </summary>
        private ControlTemplate IndexCanvasTemplate { get; set; }
        private ControlTemplate GridSplitterTemplate { get; set; }

        /// <summary>
        /// Toggles an indicator by name, compared case-insensitively. If a pane already shows it,
        /// that pane is closed. Otherwise the name is resolved through GetIndexByName; the result
        /// replaces the indicator of the selected pane, or gets a new pane when none is selected. A
        /// new command object is built on every read. Empty or unknown names do nothing.
        /// </summary>
        public ICommand SelectIndexCommand
        {
            get
            {
                return new DelegateCommand<string>((name) =>
                {
                    if (string.IsNullOrEmpty(name))
                    {
                        return;
                    }

                    IndexCanvas canvas = this.IndexCanvas.Children.OfType<IndexCanvas>().FirstOrDefault(x => x.Index != null && x.Index.Name.ToUpper() == name.ToUpper());
                    if (canvas != null)
                    {
                        IndexCanvas_Closed(canvas, null);
                    }
                    else
                    {
                        Formula.Index index = GetIndexByName(name);
                        if (index == null)
                        {
                            return;
                        }

                        // A formula that fails to compile is only logged, and is still placed on a
                        // pane below.
                        if (!index.IsValid())
                        {
                            LogHelper.LogErrMsg("指标编译出错：{0}，名称：{1}，公式：{2}", index.ErrorInfo, index.Name, index.FormulaText);
                        }

                        IndexCanvas selectedCanvas = this.IndexCanvas.Children.OfType<IndexCanvas>().FirstOrDefault(x => x.IsSelected);
                        if (selectedCanvas == null)
                        {
                            AddIndexCanvas(index);
                        }
                        else
                        {
                            selectedCanvas.Index = index;
                        }
                    }
                });
            }
        }

        #region
        /// <summary>
        /// The source attached to the formula context; null without a context. After
        /// CombineDataSource this is the aligned copy rather than the online source.
        /// </summary>
        public ILineDataSource DataSource
        {
            get
            {
                if (FormulaDataContext == null)
                {
                    return null;
                }
                return FormulaDataContext.DataSource;
            }
        }

        public static readonly DependencyProperty FocusedDataSourceProperty =
           DependencyProperty.Register("FocusedDataSource", typeof(ILineDataSource), typeof(TechnicalAnalysic),
           new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal
               , DefaultPropertyChangedCallback));
        public event PropertyChangedHandler FocusedDataSourceChanged;
        public ILineDataSource FocusedDataSource
        {
            get { return (ILineDataSource)GetValue(FocusedDataSourceProperty); }
            set { SetValue(FocusedDataSourceProperty, value); }
        }
        #endregion

        private CursorOperation _CursorOperation;
        /// <summary>
        /// Chooses what a drag does in OnMouseMove: Select draws a range rectangle (when
        /// CanMouseRangeSelect is set) and Move pans the view (when CanMouseMoveViewRange is set).
        /// </summary>
        public CursorOperation CursorOperation
        {
            get { return _CursorOperation; }
            set
            {
                _CursorOperation = value;
                OnPropertyChanged("CursorOperation");
            }
        }

        #region symbolID
        /// <summary>
        /// Quote subscription for the knock and close prices of the shown symbol. It is built from
        /// the static SubscribeFields array; static initialisers run before any instance field
        /// initialiser, so the array is ready even though it is declared below. OnSymbolIDChanged
        /// unsubscribes everything before subscribing the new symbol, and OnDispose disposes it and
        /// sets it to null.
        /// </summary>
        private Cubic.Quotation.SubscribeProxy Subscribe = new SubscribeProxy(SubscribeFields);
        private static Cubic.Quotation.SymbolField[] SubscribeFields = new Cubic.Quotation.SymbolField[] { Cubic.Quotation.SymbolField.KnockPrice,
        Cubic.Quotation.SymbolField.ClosePrice };

        /// <summary>
        /// Server code of the displayed symbol. OnInitializeData routes its change event, and
        /// Period's, to OnSymbolIDChanged, so setting either one clears and refetches all data.
        /// RetrieveDataSource trims the value and keys its caches by the symbol's ServerCode.
        /// </summary>
        public static readonly DependencyProperty SymbolIDProperty =
            DependencyProperty.Register("SymbolID", typeof(string), typeof(TechnicalAnalysic),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal
                , DefaultPropertyChangedCallback));
        public event PropertyChangedHandler SymbolIDChanged;
        [Cubic.Wizard.AutoTrigger("SymbolID", Cubic.Wizard.AutoTriggerMode.OneWayToSource)]
        public string SymbolID
        {
            get { return (string)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }
        #endregion

        #region Index
        /// <summary>
        /// Indicator panes in stack order. The GridSplitter children that share the same grid are
        /// filtered out by the type test.
        /// </summary>
        public IEnumerable<IndexCanvas> ShowIndexCanvases
        {
            get
            {
                return this.IndexCanvas.Children.OfType<IndexCanvas>();
            }
        }

        public IEnumerable<Formula.Index> ShowIndexes
        {
            get
            {
                return this.IndexCanvas.Children.OfType<IndexCanvas>().Where(x => x.Index != null).Select(x => x.Index);
            }
        }

        //主图指标
        public string MainIndexName
        {
            // Returns the name of whatever index is on the main canvas, or an empty string when
            // there is none.
            get
            {
                if (this.MainCanvas.MainIndex != null)
                {
                    return this.MainCanvas.MainIndex.Name;
                }
                return string.Empty;
            }
            // Any non-empty value installs the same four-line MA formula, whatever the name; null
            // or empty removes the main indicator. The name change is raised in both cases, and
            // the right-click handler raises it again before opening a menu.
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    this.MainCanvas.MainIndex = null;
                }
                else
                {
                    // Input defaults are 5, 10, 20 and 60 bars. Each output line is a moving
                    // average of the close over one of those lengths.
                    Formula.Index index = new ExtendIndex("MA", @"Input:M1=5,M2=10,M3=20,M4=60;
MA1:MA(CLOSE,M1);
MA2:MA(CLOSE,M2);
MA3:MA(CLOSE,M3);
MA4:MA(CLOSE,M4);
");
                    this.MainCanvas.MainIndex = index;
                }

                OnPropertyChanged("MainIndexName");
            }
        }

        //主图指标
        public Formula.Index MainIndex
        {
            // Direct access to the main canvas's index. The setter raises only the MainIndex
            // change, not the MainIndexName change.
            get
            {
                return this.MainCanvas.MainIndex;
            }
            set
            {
                this.MainCanvas.MainIndex = value;
                OnPropertyChanged("MainIndex");
            }
        }

        public KLineType KLineType
        {
            get { return this.MainCanvas.KLineType; }
            // Ignored in the designer, and when the value is unchanged so that no redundant change
            // is raised.
            set
            {
                if (ViewHelper.IsInDesignMode)
                {
                    return;
                }

                if (this.MainCanvas.KLineType == value)
                {
                    return;
                }
                this.MainCanvas.KLineType = value;
                OnPropertyChanged("KLineType");
            }
        }
        #endregion

        #region Period
        /// <summary>
        /// Bar period, defaulting to Day. Its change event reloads data through OnSymbolIDChanged
        /// with a new ChartParameter. It also selects the X-axis labelling in DrawXAxis and the
        /// cursor date format.
        /// </summary>
        public static readonly DependencyProperty PeriodProperty =
            DependencyProperty.Register("Period", typeof(Period), typeof(TechnicalAnalysic),
            new FrameworkPropertyMetadata(Period.Day, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        public event PropertyChangedHandler PeriodChanged;
        public Period Period
        {
            get { return (Period)GetValue(PeriodProperty); }
            set { SetValue(PeriodProperty, value); }
        }
        #endregion

        #region ExType
        /// <summary>
        /// Ex-dividend adjustment mode, defaulting to Dividend. Changes go to
        /// TechnicalAnalysic_ExTypeChanged, which updates the loaded source in place instead of
        /// refetching. RetrieveDataSource copies the mode into every new source.
        /// </summary>
        public static readonly DependencyProperty ExTypeProperty =
            DependencyProperty.Register("ExType", typeof(ExdividendType), typeof(TechnicalAnalysic),
            new FrameworkPropertyMetadata(ExdividendType.Dividend, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        public event PropertyChangedHandler ExTypeChanged;
        public ExdividendType ExType
        {
            get { return (ExdividendType)GetValue(ExTypeProperty); }
            set { SetValue(ExTypeProperty, value); }
        }

        public void SetExType(ExdividendType type)
        {
            ExType = type;
        }

        /// <summary>
        /// Finds the current symbol's source, checking the working set first so that a combined
        /// copy is updated when one exists. For stock symbols that are CNSSymbol, with a mode other
        /// than Dividend, it rebuilds the source's ex-dividend list from the symbol's records; with
        /// Dividend the existing list is left as it is. It then sets the mode, clears formula
        /// caches, refreshes and raises DataSourceLoaded. It returns silently when the symbol or
        /// its source is unknown.
        /// </summary>
        private void TechnicalAnalysic_ExTypeChanged()
        {
            SymbolBase symbol = BusinessCenter.QuotationCenter.GetSymbol(this.SymbolID);
            if (symbol == null)
            {
                return;
            }
            ILineDataSource dataSource = null;
            if (!TempCacheDataSource.TryGetValue(symbol.ServerCode, out dataSource))
            {
                if (!CacheDataSources.TryGetValue(symbol.ServerCode, out dataSource))
                {
                    return;
                }
            }

            if (dataSource == null)
            {
                return;
            }

            if (symbol.SymbolType == Cubic.Quotation.SymbolType.Stock && symbol is CNSSymbol &&
                this.ExType != ExdividendType.Dividend)
            {
                if (dataSource.ExdividendInfos == null)
                {
                    dataSource.ExdividendInfos = new List<Formula.ExdividendInfo>();
                }
                // The list is emptied before refilling, so repeated mode changes do not pile up
                // duplicate records.
                dataSource.ExdividendInfos.Clear();
                var list = (symbol as CNSSymbol).ExdividendInfos;
                if (list != null)
                {
                    dataSource.ExdividendInfos.AddRange(list.Select(x => new Formula.ExdividendInfo(symbol.ExchID, symbol.Code, x.ExDate,
                        x.BonusStkRatio, x.ConvertStkRatio, x.CashRatio, x.AddIssueRatio, x.AddIssuePrice, x.RationedStkRatio, x.RationedStkPrice, x.ExType)));
                }
            }

            // The mode is set before the formula caches are cleared and Refresh runs, so the
            // indicators recompute with the new adjustment.
            dataSource.ExType = this.ExType;
            FormulaDataContext.RaiseClearCacheDataEvent();
            Refresh();

            if (null != DataSourceLoaded)
            {
                DataSourceLoaded(this, new LineDataSourceEventArgs(dataSource));
            }
        }
        #endregion

        public IndexCanvas SelectedIndexCanvas
        {
            get
            {
                // The first pane flagged as selected. SelectIndexCommand puts the chosen indicator
                // into it in place of adding a new pane.
                return this.IndexCanvas.Children.OfType<IndexCanvas>().FirstOrDefault(x => x.IsSelected);
            }
        }

        #region Colors
        /// <summary>
        /// Colour set handed to CanvasInfo by InitCanvasInfo. OnColorProfileChanged fills it from
        /// ColorProfile, and a change to it leads to a Refresh.
        /// </summary>
        public static readonly DependencyProperty CanvasColorsProperty =
            DependencyProperty.Register("CanvasColors", typeof(TechnicalAnalysicCanvasColor), typeof(TechnicalAnalysic),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        public event PropertyChangedHandler CanvasColorsChanged;
        public TechnicalAnalysicCanvasColor CanvasColors
        {
            get { return (TechnicalAnalysicCanvasColor)GetValue(CanvasColorsProperty); }
            set { SetValue(CanvasColorsProperty, value); }
        }
        #endregion

        #region
        /// <summary>
        /// Brush dictionary bound as a resource reference in OnResourceLoaded.
        /// OnColorProfileChanged pushes it into CanvasColors.
        /// </summary>
        public static readonly DependencyProperty ColorProfileProperty =
            DependencyProperty.Register("ColorProfile", typeof(BrushDictionary), typeof(TechnicalAnalysic),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));
        public event PropertyChangedHandler ColorProfileChanged;
        public BrushDictionary ColorProfile
        {
            get { return (BrushDictionary)GetValue(ColorProfileProperty); }
            set { SetValue(ColorProfileProperty, value); }
        }
        #endregion

        #region
        private bool _IsShowQuickIndicatorsBar;
        public bool IsShowQuickIndicatorsBar
        {
            get { return _IsShowQuickIndicatorsBar; }
            set
            {
                _IsShowQuickIndicatorsBar = value;
                OnPropertyChanged("IsShowQuickIndicatorsBar");
            }
        }
        #endregion

        #region CanSupportGraphicDrawing
        private bool _CanSupportGraphicDrawing;
        public bool CanSupportGraphicDrawing
        {
            get { return _CanSupportGraphicDrawing; }
            set
            {
                _CanSupportGraphicDrawing = value;
                OnPropertyChanged("CanSupportGraphicDrawing");
            }
        }
        #endregion

        #region
        private bool _CanShowDetailWindow = true;
        /// <summary>
        /// Gates creating and toggling the detail window on a double-click.
        /// </summary>
        public bool CanShowDetailWindow
        {
            get { return _CanShowDetailWindow; }
            set
            {
                _CanShowDetailWindow = value;
                OnPropertyChanged("CanShowDetailWindow");
            }
        }
        #endregion

        #region
        private bool _CanShowFocusLines = true;
        /// <summary>
        /// Gates the focus lines: the double-click reveal, arrow-key cursor stepping in
        /// OnPreviewKeyDown, and all drawing in MoveFocusLines.
        /// </summary>
        public bool CanShowFocusLines
        {
            get { return _CanShowFocusLines; }
            set
            {
                _CanShowFocusLines = value;
                OnPropertyChanged("CanShowFocusLines");
            }
        }
        #endregion

        #region
        public static readonly DependencyProperty CanShowTooltipsProperty =
            DependencyProperty.Register("CanShowTooltips", typeof(bool), typeof(TechnicalAnalysic),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));
        public event PropertyChangedHandler CanShowTooltipsChanged;
        public bool CanShowTooltips
        {
            get { return (bool)GetValue(CanShowTooltipsProperty); }
            set { SetValue(CanShowTooltipsProperty, value); }
        }
        #endregion

        #region
        /// <summary>
        /// Gates the context menu that opens on right button up.
        /// </summary>
        public static readonly DependencyProperty CanShowContextMenuProperty =
                   DependencyProperty.Register("CanShowContextMenu", typeof(bool), typeof(TechnicalAnalysic),
                   new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
               DefaultPropertyChangedCallback));
        public event PropertyChangedHandler CanShowContextMenuChanged;
        public bool CanShowContextMenu
        {
            get { return (bool)GetValue(CanShowContextMenuProperty); }
            set { SetValue(CanShowContextMenuProperty, value); }
        }
        #endregion

        #region
        /// <summary>
        /// Gates rubber-band range selection while CursorOperation is Select.
        /// </summary>
        public static readonly DependencyProperty CanMouseRangeSelectProperty =
                  DependencyProperty.Register("CanMouseRangeSelect", typeof(bool), typeof(TechnicalAnalysic),
                  new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
              DefaultPropertyChangedCallback));
        public event PropertyChangedHandler CanMouseRangeSelectChanged;
        public bool CanMouseRangeSelect
        {
            get { return (bool)GetValue(CanMouseRangeSelectProperty); }
            set { SetValue(CanMouseRangeSelectProperty, value); }
        }
        #endregion

        #region
        /// <summary>
        /// Gates drag panning while CursorOperation is Move.
        /// </summary>
        public static readonly DependencyProperty CanMouseMoveViewRangeProperty =
                  DependencyProperty.Register("CanMouseMoveViewRange", typeof(bool), typeof(TechnicalAnalysic),
                  new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
              DefaultPropertyChangedCallback));
        public event PropertyChangedHandler CanMouseMoveViewRangeChanged;
        public bool CanMouseMoveViewRange
        {
            get { return (bool)GetValue(CanMouseMoveViewRangeProperty); }
            set { SetValue(CanMouseMoveViewRangeProperty, value); }
        }
        #endregion

        #region
        private bool _CanMouseScrollChangeSymbols;
        /// <summary>
        /// When set, the mouse wheel cycles through symbols. OnMouseWheel also refuses while any
        /// attached symbols exist.
        /// </summary>
        public bool CanMouseScrollChangeSymbols
        {
            get { return _CanMouseScrollChangeSymbols; }
            set
            {
                _CanMouseScrollChangeSymbols = value;
                OnPropertyChanged("CanMouseScrollChangeSymbols");
            }
        }
        #endregion

        #region
        /// <summary>
        /// Upper bound, default 20, on the empty bar slots kept to the right of the newest bar.
        /// OnInitializeData copies it into RightBlankBars, and panning and arrow-key scrolling
        /// clamp against it.
        /// </summary>
        public static readonly DependencyProperty MaxRightBlankBarsProperty =
            DependencyProperty.Register("MaxRightBlankBars", typeof(int), typeof(TechnicalAnalysic),
            new FrameworkPropertyMetadata(20, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));
        public event PropertyChangedHandler MaxRightBlankBarsChanged;
        public int MaxRightBlankBars
        {
            get { return (int)GetValue(MaxRightBlankBarsProperty); }
            set { SetValue(MaxRightBlankBarsProperty, value); }
        }
        #endregion

        #region
        /// <summary>
        /// Codes added through AttachKLine. It starts null and is created on first use. ClearData
        /// empties it, and a non-empty list blocks wheel symbol switching.
        /// </summary>
        public static readonly DependencyProperty AttachedKLineSymbolsProperty =
            DependencyProperty.Register("AttachedKLineSymbols", typeof(ObservableCollection<string>), typeof(TechnicalAnalysic),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal
                ));
        public ObservableCollection<string> AttachedKLineSymbols
        {
            get { return (ObservableCollection<string>)GetValue(AttachedKLineSymbolsProperty); }
            set { SetValue(AttachedKLineSymbolsProperty, value); }
        }
        #endregion

        #region
        /// <summary>
        /// Overlay elements. The constructor rebuilds UpperLayersGrid's children from this
        /// collection on every change.
        /// </summary>
        public static readonly DependencyProperty UpperLayersProperty =
                  DependencyProperty.Register("UpperLayers", typeof(ObservableCollection<FrameworkElement>), typeof(TechnicalAnalysic),
                  new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal
                      ));
        public ObservableCollection<FrameworkElement> UpperLayers
        {
            get { return (ObservableCollection<FrameworkElement>)GetValue(UpperLayersProperty); }
            set { SetValue(UpperLayersProperty, value); }
        }
        #endregion

        private int _RightBlankBars = 0;
        /// <summary>
        /// Empty bar slots shown right of the newest bar. InitCanvasInfo adds them to UnitCount
        /// only when the view ends at the last bar, so 100 visible bars with 20 blanks are laid out
        /// over 120 units. Panning and the arrow keys trade blanks against view bars.
        /// </summary>
        public int RightBlankBars
        {
            get
            {
                return _RightBlankBars;
            }
            set
            {
                _RightBlankBars = value;
                OnPropertyChanged("RightBlankBars");
            }
        }

        /// <summary>
        /// Raised with the attached source after a symbol's data is first attached, and after an
        /// ex-dividend mode change.
        /// </summary>
        public event EventHandler<LineDataSourceEventArgs> DataSourceLoaded;

        /// <summary>
        /// Start of a mouse drag in RootGrid coordinates; (-1, -1) means no drag. It is set on a
        /// single left click inside the X range or on right button down, and reset on button up and
        /// on a double-click.
        /// </summary>
        private Point MouseStartPoint = new Point(-1, -1);

        //
        // 摘要:
        //     Gets or sets the detail info symbol.
        //
        // 返回结果:
        //     The detail info symbol.
        public static readonly DependencyProperty DetailInfoSymbolProperty =
            DependencyProperty.Register("DetailInfoSymbol", typeof(SymbolBase), typeof(TechnicalAnalysic),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));
        public event PropertyChangedHandler DetailInfoSymbolChanged;
        /// <summary>
        /// Its Decimal sets the number of digits in CursorYValueText through PriceFormat.
        /// </summary>
        public SymbolBase DetailInfoSymbol
        {
            get { return (SymbolBase)GetValue(DetailInfoSymbolProperty); }
            set { SetValue(DetailInfoSymbolProperty, value); }
        }

        /// <summary>
        /// Creates UpperLayers, loads the XAML, then subscribes to UpperLayers' changes.
        /// DataContext is the control itself, so the XAML binds to its own properties. Data setup
        /// is skipped in the designer and off the main thread.
        /// </summary>
        public TechnicalAnalysic()
        {
            this.UpperLayers = new ObservableCollection<FrameworkElement>();
            this.InitializeComponent();
            this.UpperLayers.CollectionChanged += (s, e) =>
            {
                // Clears and re-adds every element instead of applying the change, so the grid's
                // order always equals the collection's order.
                this.UpperLayersGrid.Children.Clear();
                foreach (FrameworkElement element in this.UpperLayers)
                    this.UpperLayersGrid.Children.Add(element);
            };
            this.DataContext = this;

            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }

            this.Initialze();
        }

        protected override System.Windows.Media.Geometry GetLayoutClip(Size layoutSlotSize)
        {
            // Clips rendering to the layout slot, so focus lines, overlays and axis drawings
            // cannot paint outside the control.
            return new RectangleGeometry(new Rect(layoutSlotSize));
        }

        /// <summary>
        /// Creates the colour set and the formula context. It connects the context to quotes
        /// through QuotationImpl and answers the context's requests for a source by stock id with
        /// RetrieveDataSource under the current ChartParameter. It then sets the Day period and the
        /// MA main indicator.
        /// </summary>
        private void Initialze()
        {
            this.CanvasColors = new TechnicalAnalysicCanvasColor();

            this.FormulaDataContext = new FormulaDataContext();
            this.FormulaDataContext.Quotation = new TechnicalAnalysic.QuotationImpl(BusinessCenter.QuotationCenter);
            this.FormulaDataContext.RetrieveDataSource += (stkId) =>
                {
                    return RetrieveDataSource(stkId, this.ChartParameter);
                };
            this.Period = Formula.Period.Day;
            this.MainIndexName = "MA";
        }

        #region IDisposable members

        public override void OnDispose()
        {
            // ClearData needs a live context to detach sources and refresh, so it runs before the
            // context's caches and handlers are cleared and the context is disposed and set to
            // null.
            if (this.FormulaDataContext != null)
            {
                this.ClearData();
                this.FormulaDataContext.RaiseClearCacheDataEvent();
                this.FormulaDataContext.ClearAttachedEventHander();
                this.FormulaDataContext.Dispose();
                this.FormulaDataContext = null;
            }

            // The subscription is disposed only once; the null and IsDisposed checks make a second
            // call do nothing.
            if (Subscribe != null && !Subscribe.IsDisposed)
            {
                Subscribe.Dispose();
                Subscribe = null;
            }

            base.OnDispose();
        }

        #endregion

        protected override void OnLoaded()
        {
            base.OnLoaded();

            // A volume pane is added on every load. AddIndexCanvas skips names already shown, so
            // reloading does not stack another VOL pane.
            var index = GetIndexByName("VOL");
            this.AddIndexCanvas(index);
        }

        protected override void OnUnloaded()
        {
            base.OnUnloaded();
        }

        protected override void OnInitializeData()
        {
            // Attaches the property-change handlers. SymbolID and Period share OnSymbolIDChanged,
            // so changing either reloads data. RightBlankBars starts at its maximum, and a symbol
            // set before the handlers existed is loaded immediately.
            base.OnInitializeData();

            this.CursorXValueChanged += this.OnCursorXValueChanged;
            this.SymbolIDChanged += this.OnSymbolIDChanged;
            this.PeriodChanged += this.OnSymbolIDChanged;
            this.CanvasColorsChanged += this.OnCanvasColorsChanged;
            this.ColorProfileChanged += this.OnColorProfileChanged;
            this.ExTypeChanged += this.TechnicalAnalysic_ExTypeChanged;
            this.RightBlankBars = this.MaxRightBlankBars;
            if (!string.IsNullOrEmpty(this.SymbolID))
            {
                this.OnSymbolIDChanged();
            }
        }

        public void CloseDetailWindow()
        {
            // Hides the focus lines and the detail window but keeps the window object. With
            // bShowDetailWindow false, restoring the host window does not show it again.
            this.bShowDetailWindow = false;
            this.XFocusLine.Visibility = System.Windows.Visibility.Hidden;
            this.YFocusLine.Visibility = System.Windows.Visibility.Hidden;
            if (this.DetailWindow != null && this.DetailWindow.Window != null)
            {
                this.DetailWindow.Window.Visibility = Visibility.Hidden;
            }
        }

        private void OnCanvasColorsChanged()
        {
            this.Refresh();
        }

        /// <summary>
        /// A SymbolID trigger carrying null is ignored, which leaves the current symbol in place.
        /// Every other trigger goes to the base.
        /// </summary>
        public override void OnTrigger(TriggerInfo source, string name, object value)
        {
            if (name == "SymbolID" && value == null)
            {
                return;
            }

            base.OnTrigger(source, name, value);
        }

        #region
        /// <summary>
        /// Resets all per-symbol state. It empties the attached symbols, disposes and forgets the
        /// cached online sources, empties the working set, drops the chart parameter, detaches the
        /// formula context, ends and forgets every open chart, clears the cached view and
        /// refreshes.
        /// </summary>
        private void ClearData()
        {
            if (this.AttachedKLineSymbols != null)
            {
                this.AttachedKLineSymbols.Clear();
            }

            // The values are copied to a list before Dispose is called on each. Only long-lived
            // entries are disposed; working-set entries are either the same objects or combined
            // copies.
            this.CacheDataSources.Values.ToList().ForEach(x => x.Dispose());
            this.CacheDataSources.Clear();
            this.TempCacheDataSource.Clear();
            this.ChartParameter = null;
            this.FormulaDataContext.AttachToDataSource(null,null);
            foreach (var chart in this.Charts)
            {
                chart.Symbol.EndChart(chart);
            }
            this.Charts.Clear();
            this.DataView = null;
            this.Refresh();
        }

        /// <summary>
        /// Reloads data for the current SymbolID and Period: clears old state, resubscribes quotes,
        /// maps the period to a ChartParameter and starts BeginChart. Empty or unknown symbols
        /// leave the control cleared. The callback runs on the UI dispatcher and accepts only a
        /// response whose server code and parameter still match the current ones; failed or stale
        /// responses have their chart removed and ended.
        /// </summary>
        private void OnSymbolIDChanged()
        {
            this.ClearData();

            if (string.IsNullOrEmpty(this.SymbolID))
            {
                return;
            }

            SymbolBase symbol = BusinessCenter.QuotationCenter.GetSymbol(this.SymbolID);
            if (symbol == null)
            {
                return;
            }

            Subscribe.UnSubscribeAll();
            Subscribe.SubscribeAsync(symbol, null, Cubic.Connection.Timeout.None);
            #region ChartParameter
            // Second periods map to the Second category with counts 1, 5, 10, 15 or 30, and minute
            // periods to Minute with 5 to 60. Plain Minute passes 1 as the third number where the
            // other cases pass 200. Day3, and every period not listed including Day, request daily
            // bars with count 1.
            ChartParameter parameter = null;
            switch (this.Period)
            {
                case Formula.Period.Second:
                    parameter = new ChartParameter(ChartCategory.Second, 1, 200);
                    break;
                case Formula.Period.Second5:
                    parameter = new ChartParameter(ChartCategory.Second, 5, 200);
                    break;
                case Formula.Period.Second10:
                    parameter = new ChartParameter(ChartCategory.Second, 10, 200);
                    break;
                case Formula.Period.Second15:
                    parameter = new ChartParameter(ChartCategory.Second, 15, 200);
                    break;
                case Formula.Period.Second30:
                    parameter = new ChartParameter(ChartCategory.Second, 30, 200);
                    break;
                case Formula.Period.Minute:
                    parameter = new ChartParameter(ChartCategory.Minute, 1, 1);
                    break;
                case Formula.Period.Minute5:
                    parameter = new ChartParameter(ChartCategory.Minute, 5, 200);
                    break;
                case Formula.Period.Minute10:
                    parameter = new ChartParameter(ChartCategory.Minute, 10, 200);
                    break;
                case Formula.Period.Minute15:
                    parameter = new ChartParameter(ChartCategory.Minute, 15, 200);
                    break;
                case Formula.Period.Minute30:
                    parameter = new ChartParameter(ChartCategory.Minute, 30, 200);
                    break;
                case Formula.Period.Minute60:
                    parameter = new ChartParameter(ChartCategory.Minute, 60, 200);
                    break;
                case Formula.Period.Day3:
                    parameter = new ChartParameter(ChartCategory.Daily, 1, 200);
                    break;
                case Formula.Period.Week:
                    parameter = new ChartParameter(ChartCategory.Weekly, 1, 200);
                    break;
                case Formula.Period.Month:
                    parameter = new ChartParameter(ChartCategory.Monthly, 1, 200);
                    break;
                case Formula.Period.Year:
                    parameter = new ChartParameter(ChartCategory.Yearly, 1, 200);
                    break;
                default:
                    parameter = new ChartParameter(ChartCategory.Daily, 1, 200);
                    break;
            }
            #endregion
            try
            {
                // Assigned before BeginChart, so the callback compares against this request. If
                // the user switches symbol or period before the answer arrives, the parameter
                // differs and the old response is dropped.
                this.ChartParameter = parameter;
                symbol.BeginChart(parameter, (response, err) =>
                {
                    CommonDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // On error the chart is removed from Charts and ended if still alive, then
                        // the failure is logged and shown in a message box.
                        if (err != null)
                        {
                            this.Charts.Remove(response.Chart);
                            if (!response.Chart.IsDisposed)
                            {
                                response.Chart.Symbol.EndChart(response.Chart);
                            }
                            LogHelper.LogErrMsg(err, "查询K线数据失败，原因：{0}", err.Message);
                            MessageBoxEx.ShowWPF(string.Format("查询K线数据失败，原因：{0}", err.Message), "错误信息",
                                MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                            return;
                        }

                        // Stale response: the symbol or parameter changed since the request, so
                        // its chart is ended without being displayed.
                        if (response.Symbol.ServerCode != this.SymbolID || response.Parameter != this.ChartParameter)
                        {
                            this.Charts.Remove(response.Chart);
                            if (!response.Chart.IsDisposed)
                            {
                                response.Chart.Symbol.EndChart(response.Chart);
                            }
                            return;
                        }

                        // The chart is added first, so RetrieveDataSource finds it in Charts by
                        // parameter and server code and wraps it in a new OnlineDataSource instead
                        // of calling GetCharts.
                        this.Charts.Add(response.Chart);
                        var dataSource = this.RetrieveDataSource(this.SymbolID, this.ChartParameter);
                        if (dataSource != null)
                        {
                            this.FormulaDataContext.AttachToDataSource(dataSource);
                            // Reads the working-set entry again under its StkID, which
                            // RetrieveDataSource set to the server code. This is the object
                            // RetrieveDataSource just returned unless a combination replaced it.
                            dataSource = this.TempCacheDataSource[dataSource.StkID];
                            if (dataSource.Count > 0)
                            {
                                switch (this.Period)
                                {
                                    case Formula.Period.Minute:
                                        // Minute view shows at most the last 240 real bars. For
                                        // example, Count 300 and RealCount 250 give 60..299. Other
                                        // periods show the last 130 bars; for example, Count 500
                                        // gives 371..499, and the start is clamped at 0.
                                        this.SetViewInfo(Math.Max(dataSource.Count - Math.Min(240, dataSource.RealCount), 0), dataSource.Count - 1);
                                        break;
                                    default:
                                        // 显示6个月左右的数据
                                        this.SetViewInfo(Math.Max(dataSource.Count - 130 + 1, 0), dataSource.Count - 1);
                                        break;
                                }
                            }
                            this.Refresh();
                            if (null != DataSourceLoaded)
                            {
                                DataSourceLoaded(this, new LineDataSourceEventArgs(dataSource));
                            }
                        }
                    }));
                });
            }
            catch (QuadeRia.Common.Exceptions.HandeledException)
            {
                // Already reported elsewhere, so it is rethrown untouched. Any other exception
                // from the synchronous part is logged and shown through a message box posted at
                // Send priority.
                throw;
            }
            catch (Exception err)
            {
                LogHelper.LogErrMsg(err, "查询K线数据失败，原因：{0}", err.Message);
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    System.Windows.MessageBox.Show(string.Format("查询K线数据失败，原因：{0}", err.Message), "错误信息",
                       MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                }), System.Windows.Threading.DispatcherPriority.Send);
            }
        }
        #endregion

        private void OnCursorXValueChanged()
        {
            var p = Mouse.GetPosition(this.RootGrid);

            // The label's left edge is the bar index times the per-bar width, clamped to
            // 0..(XAxisInfo.Right minus label width). For example, index 10 at 6 px per bar puts
            // it at 60.
            double x = this.CursorXValue * this.CanvasInfo.XAxisInfo.PerWidth;
            x = Math.Max(x, 0);
            x = Math.Min(x, this.CanvasInfo.XAxisInfo.Right - this.XAxisLable.ActualWidth);
            DrawHelper.Move(this.XAxisLable, new Point(x, 0), HorizontalAlignment.Left, VerticalAlignment.Top, this.FooterCanvas);
            this.XAxisLable.Visibility = Visibility.Visible;

            this.OnPropertyChanged("CursorXValueText");
        }

        /// <summary>
        /// Resolves a source in four steps. First the working set; then the long-lived cache, whose
        /// entry is copied into the working set; then an open chart with the same parameter and
        /// server code, reusing its cached online source; otherwise a synchronous GetCharts with a
        /// short timeout. It returns null for an empty id or a null parameter, and when no chart
        /// comes back. An unknown symbol throws.
        /// </summary>
        private ILineDataSource RetrieveDataSource(string stkId, ChartParameter cp, bool combin = false)
        {
            if (string.IsNullOrEmpty(stkId) || cp == null)
            {
                return null;
            }

            // Trimmed before lookup. Both caches are keyed by the symbol's ServerCode, not by the
            // raw id.
            stkId = stkId.Trim();
            Cubic.Quotation.SymbolBase symb = BusinessCenter.QuotationCenter.GetSymbol(stkId);
            if (symb == null)
            {
                throw new Exception(string.Format("无法加载商品{0}的数据", stkId));
            }

            ILineDataSource dataSource = null;
            if (this.TempCacheDataSource.TryGetValue(symb.ServerCode, out dataSource))
            {
                return dataSource;
            }
            if (this.CacheDataSources.TryGetValue(symb.ServerCode, out dataSource))
            {
                this.TempCacheDataSource[symb.ServerCode] = dataSource;
                // With combin set and at least two sources in the working set, everything is
                // realigned and the aligned copy for this symbol is returned.
                if (combin)
                {
                    if (this.TempCacheDataSource.Count >= 2)
                    {
                        this.CombineDataSource();
                    }
                }
                return this.TempCacheDataSource[symb.ServerCode];
            }

            var chart = this.Charts.FirstOrDefault(x => x.Parameter == cp && x.Symbol.ServerCode == symb.ServerCode);
            if (chart != null)
            {
                var dsonline = CacheDataSources.Values.ToList().OfType<OnlineDataSource>().FirstOrDefault(x => x.Chart == chart);
                if (dsonline != null)
                {
                    return dsonline;
                }
            }
            else
            {
                // Synchronous request with a short timeout, unlike BeginChart. It is reached when
                // a symbol is attached or requested by the formula context and no matching chart
                // is open.
                chart = symb.GetCharts(cp, Cubic.Connection.Timeout.Short);
                if (chart == null)
                {
                    return null;
                }
                if (!this.Charts.Contains(chart))
                {
                    this.Charts.Add(chart);
                }
            }

            // The new source is tagged with code, name, exchange, period and ex-dividend mode, and
            // hooked to OnTick and OnUpdated. Those handlers detach themselves once the source
            // leaves CacheDataSources.
            dataSource = new OnlineDataSource(chart);
            dataSource.StkID = symb.ServerCode;
            dataSource.StkName = symb.Name;
            dataSource.ExchID = symb.ExchID.ToString();
            dataSource.Period = cp.Period;
            dataSource.PeriodN = cp.PeriodN;
            dataSource.Tick += this.OnTick;
            dataSource.Updated += this.OnUpdated;
            dataSource.ExType = this.ExType;

            // Same ex-dividend list rebuild as in TechnicalAnalysic_ExTypeChanged: only stock
            // symbols that are CNSSymbol, and only for a mode other than Dividend.
            if (symb.SymbolType == Cubic.Quotation.SymbolType.Stock && symb is CNSSymbol &&
                this.ExType != Formula.ExdividendType.Dividend)
            {
                if (dataSource.ExdividendInfos == null)
                {
                    dataSource.ExdividendInfos = new List<Formula.ExdividendInfo>();
                }
                dataSource.ExdividendInfos.Clear();
                var list = (symb as CNSSymbol).ExdividendInfos;
                if (list != null)
                {
                    dataSource.ExdividendInfos.AddRange(list.Select(x => new Formula.ExdividendInfo(symb.ExchID, symb.Code, x.ExDate,
                        x.BonusStkRatio, x.ConvertStkRatio, x.CashRatio, x.AddIssueRatio, x.AddIssuePrice, x.RationedStkRatio, x.RationedStkPrice, x.ExType)));
                }
            }
           
            // Stored in both caches, so later lookups for this server code stop at the first step.
            this.CacheDataSources[symb.ServerCode] = dataSource;
            this.TempCacheDataSource[symb.ServerCode] = dataSource;
            if (combin)
            {
                if (this.TempCacheDataSource.Count >= 2)
                {
                    this.CombineDataSource();
                }
            }
            return this.TempCacheDataSource[symb.ServerCode];
        }

        #region

        /// <summary>
        ///     数据更新刷新图表
        /// </summary>
        /// <param name="dataSource">更新数据</param>
        private void OnUpdated(ILineDataSource dataSource)
        {
            if (CanvasInfo == null) //在初始化过程中，CanvasInfo还未创建好，这时去处理数据是不正确的。
            {
                return;
            }
            // Only online sources are handled. The work is posted to the UI thread, where a source
            // no longer in CacheDataSources (for example after a symbol change) unsubscribes
            // itself instead of redrawing.
            if (dataSource is OnlineDataSource)
            {
                this.BeginInvoke(new Action(() =>
                {
                    if (!this.CacheDataSources.Values.Contains(dataSource))
                    {
                        dataSource.Updated -= this.OnUpdated;
                        return;
                    }

                    //更新图表数据后，需要将公式上下文中的缓存清空掉，不然会将更新图标的数据不会反映到现有操作中
                    FormulaDataContext.RaiseClearCacheDataEvent();
                    this.Refresh();
                }));
            }
        }
        #endregion

        #region
        //时时行情闪动数据
        private void OnTick(ILineDataSource dataSource, bool isShift)
        {
            if (CanvasInfo == null)//在初始化过程中，CanvasInfo还未创建好，这时去处理数据是不正确的。
            {
                return;
            }
            // Posted to the UI thread, where stale sources detach themselves. A live tick is
            // forwarded to the formula context. While the view has fewer data bars than unit
            // slots, the view is kept on the newest bar: a view already ending at the last bar
            // just refreshes, otherwise both ends shift by the gap. For example, view 100..199
            // with Count 201 becomes 101..200.
            if (dataSource is OnlineDataSource)
            {
                this.BeginInvoke(new Action(() =>
                {
                    if (!this.CacheDataSources.Values.Contains(dataSource))
                    {
                        dataSource.Tick -= this.OnTick;
                        return;
                    }

                    this.FormulaDataContext.RaiseOnTickEvent(dataSource, isShift);

                    if (CanvasInfo.XAxisInfo.DataCount < CanvasInfo.XAxisInfo.UnitCount)
                    {
                        if (DataView.End == DataSource.Count - 1)
                        {
                            Refresh();
                        }
                        else if (DataView.End < DataSource.Count - 1)
                        {
                            int offset = DataSource.Count - 1 - DataView.End;
                            SetViewInfo(DataView.Start + offset, DataSource.Count - 1);
                        }

                        // The cursor bar is read again, because the view may have shifted under an
                        // unchanged CursorXValue.
                        this.CursorLineData = null;
                        if (DataView != null)
                        {
                            this.CursorLineData = DataView[CursorXValue];
                        }
                    }
                }));
            }
        }

        #region CombineDataSource

        /// <summary>
        ///     是基于各商品的交易时间的最小公倍数进行数据的补齐
        /// </summary>
        private void CombineDataSource()
        {
            // Aligns every working-set source onto one timeline: the distinct, sorted union of all
            // their bar times from the main source's first bar onward. Each source is rebuilt as a
            // LineDataSource with one bar per date. The main source's aligned copy is then
            // reattached to the context and the view is restored to the same first date and bar
            // count. It does nothing with fewer than two sources.
            if (TempCacheDataSource == null || TempCacheDataSource.Count <= 1)
            {
                return;
            }
            var dates = new List<DateTime>();
            TempCacheDataSource.Values.Select(x => x.Select(y => y.Value.DateTime)).ToList().ForEach(x =>
            {
                dates.AddRange(x);
            });

            // The start comes from the currently attached main source, so bars of attached symbols
            // older than its first bar are dropped.
            DateTime dtStart = DataSource[0].DateTime;

            dates = new List<DateTime>(dates.Distinct().Where(x => x >= dtStart).OrderBy(x => x));

            List<ILineDataSource> tempList = TempCacheDataSource.Values.ToList();
            // Emptied before rebuilding. Entries come back under StkID, which equals the server
            // code used as the key elsewhere.
            TempCacheDataSource.Clear();

            foreach (var v in tempList)
            {
                ILineDataSource temp = new LineDataSource();
                temp.StkID = v.StkID;
                temp.StkName = v.StkName;
                temp.Period = v.Period;
                temp.ExchID = v.ExchID;

                LineData line = null;

                var tempDic = v.Values;
                // Counts the bars at or before the start date; because bars are indexed in time
                // order, this count is also a position. If the last counted bar is exactly the
                // start date, the count steps back onto it. For example, with bars 9:00, 9:05 and
                // 9:10 and start 9:05, n becomes 1.
                int n = tempDic.Where(x => x.DateTime <= dtStart).Count();

                if (n > 0 && v[n - 1].DateTime == dtStart)
                {
                    n--;
                }

                foreach (var d in dates)
                {
                    // Walks the source with n as a cursor. A matching date takes the real bar and
                    // advances. A gap copies the previous real bar, or the next one when none
                    // precedes it, with the gap's date and IsSimulated set. For example, with real
                    // bars 9:05 and 9:10, the date 9:07 gets a copy of 9:05.
                    line = (n < v.Count) ? v[n] : null;
                    if (line != null && line.DateTime == d)
                    {
                        n++;
                    }
                    else
                    {
                        line = (n > 0) ? v[n - 1].Clone() as LineData : line.Clone() as LineData;
                        line.DateTime = d;
                        line.IsSimulated = true;
                    }

                    // Writing at index Count appends the bar.
                    temp[temp.Count] = line;
                }

                TempCacheDataSource[v.StkID] = temp;
            }

            // The main symbol's aligned copy becomes the context's source, so DataSource now
            // returns it.
            this.FormulaDataContext.AttachToDataSource(this.TempCacheDataSource[this.DataSource.StkID]);
            if (this.DataView != null && this.DataView.Count > 0)
            {
                // DataView still returns the view cached before reattaching, which supplies the
                // old first date and bar count. For example, if 40 aligned bars precede that date
                // and 60 were shown, the new view is 40..99.
                DateTime dtViewStart = this.DataView[0].DateTime;
                int viewStartOffset = this.TempCacheDataSource[this.DataSource.StkID].Where(x => x.Value.DateTime < dtViewStart).Count();
                SetViewInfo(viewStartOffset, viewStartOffset + this.DataView.Count - 1);
                this.Refresh();
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Builds a fresh indicator for a case-insensitive name. MACD is a built-in class; the
        /// others are ExtendIndex formulas built from script text. Unknown names return null. Each
        /// call creates a new object, so panes never share an index instance.
        /// </summary>
        private Formula.Index GetIndexByName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            Formula.Index index = null;
            switch (name.ToUpper())
            {
                case "VOL":
                    // Volume drawn as sticks, plus its 5- and 10-bar moving averages.
                    index = new ExtendIndex("VOL", @"Input:M1=5,M2=10;
VOLUME:VOL,VOLSTICK;
MAVOL1:MA(VOLUME,M1);
MAVOL2:MA(VOLUME,M2);");
                    break;
                case "MACD":
                    index = new MACD();
                    break;
                case "BRAR":
                    // BR compares highs above and lows below the previous close over 26 bars; AR
                    // compares high-minus-open with open-minus-low. Both are scaled by 100.
                    index = new ExtendIndex("BRAR", @"Input:N=26;
BR:SUM(MAX(0,HIGH-REF(CLOSE,1)),N)/SUM(MAX(0,REF(CLOSE,1)-LOW),N)*100;
AR:SUM(HIGH-OPEN,N)/SUM(OPEN-LOW,N)*100;");
                    break;
                case "DMA":
                    // DIF is the 10-bar minus the 50-bar moving average of the close, and AMA is
                    // its 10-bar average.
                    index = new ExtendIndex("DMA", @"Input:N1=10,N2=50,M=10;
DIF:MA(CLOSE,N1)-MA(CLOSE,N2);
AMA:MA(DIF,M);");
                    break;
                case "CR":
                    // MID is the previous bar's high-low midpoint. Each MA line is shifted back by
                    // M/2.5+1 bars; for example, M1 10 gives a shift of 5 and M3 40 gives 17.
                    index = new ExtendIndex("CR", @"Input:N=26,M1=10,M2=20,M3=40,M4=62;
MID:=REF(HIGH+LOW,1)/2;
CR:SUM(MAX(0,HIGH-MID),N)/SUM(MAX(0,MID-LOW),N)*100;
MA1:REF(MA(CR,M1),M1/2.5+1);
MA2:REF(MA(CR,M2),M2/2.5+1);
MA3:REF(MA(CR,M3),M3/2.5+1);
MA4:REF(MA(CR,M4),M4/2.5+1);");
                    break;
                case "VR":
                    // TH, TL and TQ sum the volume of up, down and unchanged closes over 26 bars.
                    // VR is 100×(2·TH+TQ)/(2·TL+TQ), with a 6-bar average.
                    index = new ExtendIndex("VR", @"Input:N=26,M=6;
TH:=SUM(IIF(CLOSE>REF(CLOSE,1),VOL,0),N);
TL:=SUM(IIF(CLOSE<REF(CLOSE,1),VOL,0),N);
TQ:=SUM(IIF(CLOSE=REF(CLOSE,1),VOL,0),N);
VR:100*(TH*2+TQ)/(TL*2+TQ);
MAVR:MA(VR,M);");
                    break;
                case "OBV":
                    // Volume counts as positive on up closes, negative on down closes and zero
                    // when unchanged. It is summed with length 0, and a 30-bar average is added.
                    index = new ExtendIndex("OBV", @"Input:M=30;
VA:=IIF(CLOSE>REF(CLOSE,1),VOL,-VOL);
OBV:SUM(IIF(CLOSE=REF(CLOSE,1),0,VA),0);
MAOBV:MA(OBV,M);");
                    break;
                case "多商品价格差(测试)":
                    // Plots the current close, the close of another symbol referenced by a fixed
                    // id, and their difference as coloured sticks.
                    index = new ExtendIndex("多商品价格差(测试)", @"
Current:CLOSE;
000002:CLOSE[1000002];
价格差:Current - CLOSE[1000002], COLORSTICK;
                ");
                    break;
                case "KD":
                    // RSV places the close within the 9-bar low-high range on a 0..100 scale. It
                    // is smoothed into a and b with SMA, and c is 3a−2b. Each of the three is
                    // clamped to 0..100 and output as K, D and J.
                    index = new ExtendIndex("KD", @"Input:N=9,M1=3,M2=3;
RSV:=((CLOSE-LLV(LOW,N))/(HHV(HIGH,N)-LLV(LOW,N)))*100;
a:=SMA(RSV,M1,1);
b:=SMA(a,M2,1);
c:=3*a-2*b;

a1:=IIF(a<0,0,a);
a2:=IIF(a1>100,100,a1);

b1:=IIF(b<0,0,b);
b2:=IIF(b1>100,100,b1);

c1:=IIF(c<0,0,c);
c2:=IIF(c1>100,100,c1);

K:a2;
D:b2;
J:c2;
                ");
                    break;
            }
            return index;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            try
            {
                // CanvasInfo is set to null so no handler uses old geometry during arrange. A
                // first base arrange gives FooterCanvas and the panel columns their new sizes
                // before Refresh measures them in InitCanvasInfo.
                this.CanvasInfo = null;
                base.ArrangeOverride(arrangeBounds);
                this.RenderRect = new Rect(arrangeBounds);
                this.Refresh();
                return base.ArrangeOverride(arrangeBounds);
            }
            catch (QuadeRia.Common.Exceptions.HandeledException)
            {
            }
            catch (Exception err)
            {
                LogHelper.LogErrMsg(err);
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    System.Windows.MessageBox.Show(err.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                }), System.Windows.Threading.DispatcherPriority.Send);
            }
            return base.ArrangeOverride(arrangeBounds);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // Skipped in the designer, off the main thread, for NaN or negative sizes, and when
            // there is no CanvasInfo. Redraw is timed by ProcessTime under a fixed label.
            if (ViewHelper.IsInDesignMode || !ApplicaionHelper.IsInMainThread)
            {
                return;
            }

            if (double.IsNaN(this.RenderSize.Width) || double.IsNaN(this.RenderSize.Height) ||
                this.RenderSize.Width < 0 || this.RenderSize.Height < 0)
            {
                return;
            }

            if (this.CanvasInfo == null)
            {
                return;
            }

            try
            {
                using (var time = new QuadeRia.Common.Utils.ProcessTime("TechnicalAnalysic_Redraw耗时", true, 0))
                {
                    this.Redraw();
                }
            }
            catch (QuadeRia.Common.Exceptions.HandeledException)
            {
                throw;
            }
            catch (Exception err)
            {
                LogHelper.LogErrMsg(err, "显示技术分析图形出错，原因：{0}", err.Message);
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    System.Windows.MessageBox.Show(string.Format("显示技术分析图形出错，原因：{0}", err.Message), "错误信息", 
                        MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                }), System.Windows.Threading.DispatcherPriority.Send);
            }
        }

        protected override void OnResourceLoaded()
        {
            base.OnResourceLoaded();

            // Uses the profile name from the ColorsProfileName resource, or
            // DefaultTechnicalAnalysicColors when none is found. The resource reference keeps
            // ColorProfile following that resource when it is replaced. The handler is called
            // directly so the colours apply now.
            string profileName = this.TryFindResource("ColorsProfileName") as string ?? "DefaultTechnicalAnalysicColors";
            this.SetResourceReference(ColorProfileProperty, profileName);
            this.OnColorProfileChanged();
        }

        private void OnColorProfileChanged()
        {
            // Copies the brushes into the existing colour set, raises its change so bindings
            // reread it, and redraws.
            this.CanvasColors.SetBrushDictionary(this.ColorProfile);
            OnPropertyChanged("CanvasColors");
            this.Refresh();
        }

        private void RefreshCursorXValue()
        {
            if (this.CanvasInfo == null)
            {
                return;
            }
            if (this.DataView == null)
            {
                return;
            }

            var p = Mouse.GetPosition(this.RootGrid);
            // Converts mouse X in RootGrid to a view-relative bar index: (x − Left) / PerWidth,
            // truncated and clamped to 0..DataCount−1. For example, x 130 with Left 10 and
            // PerWidth 8 gives 15.
            int x = (int)((p.X - this.CanvasInfo.XAxisInfo.Left) / this.CanvasInfo.XAxisInfo.PerWidth);
            x = Math.Max(0, Math.Min(x, this.CanvasInfo.XAxisInfo.DataCount - 1));
            this.CursorXValue = x;
        }

        protected override void OnPreviewDragOver(DragEventArgs e)
        {
            base.OnPreviewDragOver(e);

            // Drag-over feeds the same cursor tracking as mouse move, so the cursor bar follows
            // the pointer during drag and drop.
            OnPrevMouseMove(e.GetPosition(this));
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);

            OnPrevMouseMove(e.GetPosition(this));
        }

        private void OnPrevMouseMove(Point p)
        {
            if (this.CanvasInfo == null)
            {
                return;
            }
            if (this.DataView == null)
            {
                return;
            }

            // Plot area: the X axis's horizontal span, from the Y axis top, with the X-axis strip
            // height removed. Points outside it leave the cursor index unchanged.
            var r = new Rect(
                this.CanvasInfo.XAxisInfo.Left
                , this.CanvasInfo.YAxisInfo.Top
                  , this.CanvasInfo.XAxisInfo.Width
                 , this.CanvasInfo.YAxisInfo.Height - this.CanvasInfo.XAxisInfo.Height);
            if (r.Contains(p) == false)
            {
                return;
            }

            this.RefreshCursorXValue();

            this.XAxisLable.Visibility = (this.CursorXValue < 0 || this.CursorXValue > this.CanvasInfo.XAxisInfo.DataCount - 1) ? Visibility.Hidden : Visibility.Visible;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // OnMouseLeftButtonUp calls this with null to update the cursor value and focus lines
            // without an event, so base is only called for a real event.
            if (e != null)
            {
                base.OnMouseMove(e);
            }
            if (this.CanvasInfo == null)
            {
                return;
            }
            if (this.CursorLineData == null)
            {
                return;
            }

            var p = Mouse.GetPosition(this.RootGrid);
            // The main canvas supplies the price when it is hit. Otherwise the indicator pane
            // under the pointer does, either the element itself or its nearest IndexCanvas
            // ancestor. Outside both, CursorYValue is left unchanged.
            if (this.MainCanvas.InputHitTest(Mouse.GetPosition(this.MainCanvas)) != null)
            {
                CursorYValue = this.MainCanvas.CursorYValue;
            }
            else
            {
                var target = Mouse.DirectlyOver;
                IndexCanvas iCanvas = null;
                if (target is IndexCanvas)
                {
                    iCanvas = target as IndexCanvas;
                }
                else
                {
                    iCanvas = ViewHelper.TryFindParentWPF<IndexCanvas>(target as DependencyObject);
                }

                if (iCanvas != null)
                {
                    CursorYValue = iCanvas.CursorYValue;
                }
            }

            this.MoveFocusLines(p);

            // A drag acts only once a start point exists, a button is held, and the pointer has
            // moved more than 10 px horizontally.
            if (this.MouseStartPoint.X >= 0 && this.MouseStartPoint.Y >= 0)
            {
                if (Mouse.LeftButton == MouseButtonState.Pressed || Mouse.RightButton == MouseButtonState.Pressed)
                {
                    if (Math.Abs(p.X - this.MouseStartPoint.X) > 10)
                    {
                        // Drags that start on FooterCanvas belong to the axis-scaling handlers, so
                        // only drags starting elsewhere select or pan.
                        var r = this.FooterCanvas.InputHitTest(this.RootGrid.TranslatePoint(this.MouseStartPoint, this.FooterCanvas));
                        if (r == null)
                        {
                            if (this.CursorOperation == Cubic.TechnicalAnalysis.CursorOperation.Select && this.CanMouseRangeSelect)
                            {
                                // Dragging right or down anchors the rectangle at the start point
                                // with left and top margins. Dragging left or up anchors it at the
                                // right and bottom with margins measured from RootGrid's far
                                // edges; the bottom one leaves out the QuickIndicators height.
                                // Width and height grow away from the start point, and capturing
                                // the mouse keeps updates coming outside the control.
                                this.SelectedRange.Width = Math.Abs(p.X - this.MouseStartPoint.X);
                                this.SelectedRange.Height = Math.Abs(p.Y - this.MouseStartPoint.Y);
                                this.SelectedRange.HorizontalAlignment = p.X >= this.MouseStartPoint.X ? System.Windows.HorizontalAlignment.Left : System.Windows.HorizontalAlignment.Right;
                                this.SelectedRange.VerticalAlignment = p.Y >= this.MouseStartPoint.Y ? System.Windows.VerticalAlignment.Top : System.Windows.VerticalAlignment.Bottom;
                                this.SelectedRange.Margin = new Thickness(p.X >= this.MouseStartPoint.X ? this.MouseStartPoint.X : 0, p.Y >= this.MouseStartPoint.Y ? this.MouseStartPoint.Y : 0,
                                    p.X >= this.MouseStartPoint.X ? 0 : this.RootGrid.ActualWidth - this.MouseStartPoint.X, p.Y >= this.MouseStartPoint.Y ? 0 : this.RootGrid.ActualHeight - this.MouseStartPoint.Y - this.QuickIndicators.ActualHeight);
                                this.SelectedRange.Visibility = System.Windows.Visibility.Visible;
                                Mouse.Capture(this, CaptureMode.Element);
                            }
                            else if (this.CursorOperation == Cubic.TechnicalAnalysis.CursorOperation.Move && this.CanMouseMoveViewRange)
                            {
                                this.Cursor = Cursors.Hand;
                                // Panning by whole bars: dragging right 24 px at 8 px per bar
                                // gives offset 3 and moves the start 3 bars back toward older
                                // data. The upper clamp lets the view slide into empty space until
                                // the blank slots reach MaxRightBlankBars.
                                int offset = (int)Math.Round((p.X - MouseStartPoint.X) / this.CanvasInfo.XAxisInfo.PerWidth);
                                int viewStart = this.MouseStartViewPosition - offset;
                                if (viewStart < 0)
                                {
                                    viewStart = 0;
                                }
                                else if (viewStart > this.DataSource.Count - this.MouseStartViewCount + (this.MaxRightBlankBars - this.MouseStartRightBlankBars))
                                {
                                    viewStart = this.DataSource.Count - this.MouseStartViewCount + (this.MaxRightBlankBars - this.MouseStartRightBlankBars);
                                }

                                offset = this.MouseStartViewPosition - viewStart;

                                if (viewStart != this.DataView.Start)
                                {
                                    // The start-of-drag bar count plus blanks stays constant, and
                                    // bars beyond the data become blanks. For example, Count 500,
                                    // 100 bars, 0 blanks and max 20 clamp the start at 420, giving
                                    // end 499 and RightBlankBars 20.
                                    int viewEnd = Math.Min(this.DataSource.Count - 1, viewStart + (this.MouseStartViewCount + this.MouseStartRightBlankBars) - 1);
                                    this.RightBlankBars = this.MouseStartViewCount + this.MouseStartRightBlankBars - (viewEnd - viewStart + 1);
                                    this.SetViewInfo(viewStart, viewEnd);
                                }
                                Mouse.Capture(this, CaptureMode.Element);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Snapshot of the view start, bar count and blanks taken at left button down. Panning
        /// measures every move from this snapshot rather than from the current view.
        /// </summary>
        private int MouseStartViewPosition;
        private int MouseStartRightBlankBars;
        private int MouseStartViewCount;

        /// <summary>
        /// Takes keyboard focus for the key handlers. A single click inside the X-axis range
        /// records the drag start and the view snapshot. A double-click toggles the focus lines and
        /// the detail window.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            this.Focus();

            if (this.CanvasInfo == null)
            {
                return;
            }
            if (this.CursorLineData == null)
            {
                return;
            }

            if (e.ClickCount == 1)
            {
                Point p = e.GetPosition(this.RootGrid);
                if (p.X >= this.CanvasInfo.XAxisInfo.Left && p.X <= this.CanvasInfo.XAxisInfo.Right)
                {
                    this.MouseStartPoint = e.GetPosition(this.RootGrid);
                    MouseStartViewPosition = this.DataView.Start;
                    MouseStartViewCount = this.DataView.End - this.DataView.Start + 1;
                    MouseStartRightBlankBars = this.RightBlankBars;
                    this.SelectedRange.Margin = new Thickness(this.MouseStartPoint.X, this.MouseStartPoint.Y, 0, 0);
                }
            }
            else if (e.ClickCount > 1)
            {
                if (this.XFocusLine.Visibility == System.Windows.Visibility.Hidden)
                {
                    if (this.CanShowFocusLines)
                    {
                        this.XFocusLine.Visibility = System.Windows.Visibility.Visible;
                        this.YFocusLine.Visibility = System.Windows.Visibility.Visible;
                    }

                    if (this.CanShowDetailWindow)
                    {
                        // The first double-click creates the window owned by this control's window
                        // and forgets it when it closes. Later double-clicks only flip its
                        // visibility.
                        if (this.DetailWindow == null)
                        {
                            this.DetailWindow = new DetailWindow();
                            this.DetailWindow.TA = this;

                            bShowDetailWindow = true;//用于指定是否打开详细数据窗口

                            this.DetailWindow.Show(this.Window, true);
                            this.Focus();
                            this.DetailWindow.Window.Closed += (sender, args) =>
                            {
                                this.DetailWindow = null;
                                bShowDetailWindow = false;
                            };
                        }
                        else
                        {
                            bShowDetailWindow = !bShowDetailWindow;
                            this.DetailWindow.Window.Visibility = bShowDetailWindow ? Visibility.Visible : Visibility.Hidden;
                        }

                        if (this.DetailWindow.Window.Visibility == System.Windows.Visibility.Visible)
                        {
                            // Screen position of this control's top-left corner: its offset inside
                            // the host window plus the window rectangle's left and top.
                            var point = this.TranslatePoint(new Point(0, 0), this.Window);
                            var rect = this.Window.GetWindowRect();
                            point.Offset(rect.Left, rect.Top);
                            this.DetailWindow.Window.MoveWindow(point);
                        }
                    }
                }
                else
                {
                    this.XFocusLine.Visibility = System.Windows.Visibility.Hidden;
                    this.YFocusLine.Visibility = System.Windows.Visibility.Hidden;

                    bShowDetailWindow = false;//用于指定是否打开详细数据窗口
                    if (this.DetailWindow != null)
                    {
                        this.DetailWindow.Window.Visibility = Visibility.Hidden;//关闭数据窗口
                    }

                }
                this.IsShowFocusLines = this.XFocusLine.Visibility == System.Windows.Visibility.Visible;
                this.MoveFocusLines(e.GetPosition(this.RootGrid));
                // Resets the drag start so the double-click does not also begin a drag.
                this.MouseStartPoint = new Point(-1, -1);
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);

            if (this.CanvasInfo == null)
            {
                return;
            }
            if (this.CursorLineData == null)
            {
                return;
            }

            // A visible rectangle means a range selection ended. Its left and right edges, taken
            // relative to MainCanvas, become view-relative bar indices; the view Start is added
            // and the result becomes the new view.
            if (this.SelectedRange.Visibility == System.Windows.Visibility.Visible)
            {
                this.SelectedRange.Visibility = System.Windows.Visibility.Hidden;
                var p = this.SelectedRange.TranslatePoint(new Point(), this.MainCanvas);
                int viewStart = (int)((p.X - this.CanvasInfo.XAxisInfo.Left) / this.CanvasInfo.XAxisInfo.PerWidth);
                int viewEnd = (int)((p.X + this.SelectedRange.ActualWidth - this.CanvasInfo.XAxisInfo.Left) / this.CanvasInfo.XAxisInfo.PerWidth);
                // Selections of 10 bars or fewer are ignored. For example, Left 0 and PerWidth 5
                // with the rectangle from x 100, 200 wide, give bars 20..60, which is 41 bars.
                if (viewEnd - viewStart + 1 > 10)
                {
                    int minXUnitCounnt = GetMinXUnitCount(this.CanvasInfo);
                    if (viewEnd - viewStart + 1 > minXUnitCounnt || this.FormulaDataContext.DataViewInfo.End - this.FormulaDataContext.DataViewInfo.Start + 1 > minXUnitCounnt)
                    {
                        this.SetViewInfo(viewStart + this.FormulaDataContext.DataViewInfo.Start, this.FormulaDataContext.DataViewInfo.Start + viewEnd);
                    }
                }
            }
                   
            this.SelectedRange.Visibility = Visibility.Hidden;
            this.MouseStartPoint = new Point(-1, -1);
            this.Cursor = null;
            if (Mouse.Captured == this)
            {
                Mouse.Capture(null);
            }

            // Clears the drag and capture, then calls the mouse-move logic again so the focus
            // lines and price match the new view.
            this.OnMouseMove(null);
        }

        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonDown(e);

            if (this.CanvasInfo == null)
            {
                return;
            }
            if (this.CursorLineData == null)
            {
                return;
            }

            // A right press while the left button is held is ignored, so the left drag keeps its
            // start point. Otherwise the right button starts a drag, which OnMouseMove also
            // accepts.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                return;
            }
            this.MouseStartPoint = e.GetPosition(this.RootGrid);
            this.Cursor = null;
            this.SelectedRange.Margin = new Thickness(this.MouseStartPoint.X, this.MouseStartPoint.Y, 0, 0);
        }

        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonUp(e);

            if (this.CanvasInfo == null)
            {
                return;
            }
            if (this.CursorLineData == null)
            {
                return;
            }

            // Chooses the range menu when a selection rectangle is visible, and the plain menu
            // otherwise. MainIndexName's change is raised before opening so that bindings in the
            // menu read it again.
            if (e.LeftButton != MouseButtonState.Pressed && this.CanShowContextMenu)
            {
                ContextMenu menu = null;
                if (this.SelectedRange.Visibility == System.Windows.Visibility.Visible)
                {
                    menu = this.TryFindResource("RightMouseButtonRangeSelectMenu") as ContextMenu;
                }
                else
                {
                    menu = this.TryFindResource("RightMouseButtonMenu") as ContextMenu;
                }

                this.OnPropertyChanged("MainIndexName");
                if (menu != null)
                {
                    menu.PlacementTarget = this;
                    menu.IsOpen = true;
                }
            }

            this.SelectedRange.Visibility = Visibility.Hidden;
            this.Cursor = null;
            this.MouseStartPoint = new Point(-1, -1);
            // With the left button still down the event is marked handled, so nothing further
            // reacts to this right release during a left drag.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                e.Handled = true;
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            if (this.CanvasInfo == null)
            {
                return;
            }
            if (this.CursorLineData == null)
            {
                return;
            }

            // Zero thickness hides the focus lines but keeps their Visibility, so the toggled
            // state survives until the pointer returns.
            this.XFocusLine.StrokeThickness = 0;
            this.YFocusLine.StrokeThickness = 0;
            this.XAxisLable.Visibility = Visibility.Hidden;
            this.SelectedRange.Visibility = Visibility.Hidden;
            this.Cursor = null;
        }

        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            base.OnTextInput(e);
        }

        /// <summary>
        /// Left and Right (when focus lines are allowed) step the cursor one bar and scroll the
        /// view at the edges. Up and Down zoom. Both return early without CanvasInfo or cursor
        /// data, and mark the key handled.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            if (this.CanvasInfo == null)
            {
                return;
            }

            if (this.CursorLineData == null)
            {
                return;
            }

            if (CanShowFocusLines)
            {
                if (e.Key == Key.Left || e.Key == Key.Right)
                {
                    // The first arrow press only shows the lines and warps the mouse to the middle
                    // of the cursor bar at its close price, since the cursor is placed at (index +
                    // 0.5) × PerWidth.
                    if (this.XFocusLine.Visibility != System.Windows.Visibility.Visible || this.IsShowFocusLines == false)
                    {
                        this.XFocusLine.Visibility = System.Windows.Visibility.Visible;
                        this.YFocusLine.Visibility = System.Windows.Visibility.Visible;
                        var pt = new Point((this.CursorXValue + 0.5) * this.CanvasInfo.XAxisInfo.PerWidth, this.MainCanvas.TransValueToYPoint(this.CursorLineData.Close));
                        ViewHelper.SetCursorPosition(pt, this);
                        this.IsShowFocusLines = this.XFocusLine.Visibility == System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        int offset = this.CursorXValue;
                        // While the pointer is off the main canvas, the press only warps it back
                        // onto the cursor bar.
                        if (this.MainCanvas.InputHitTest(Mouse.GetPosition(this.MainCanvas)) == null)
                        {
                            var pt = new Point((this.CursorXValue + 0.5) * this.CanvasInfo.XAxisInfo.PerWidth, this.MainCanvas.TransValueToYPoint(this.CursorLineData.Close));
                            ViewHelper.SetCursorPosition(pt, this);
                        }
                        else
                        {
                            if (e.Key == Key.Left)
                            {
                                offset--;
                            }
                            else
                            {
                                offset++;
                            }

                            // Stepping past the left edge: at the newest bar with blanks, one
                            // blank is used up and the start moves back a bar. Otherwise the whole
                            // view shifts one bar back. At start 0 only the cursor is clamped.
                            if (offset < 0)
                            {
                                if (DataView.Start > 0)
                                {
                                    if (DataView.End == DataSource.Count - 1 && RightBlankBars > 0)
                                    {
                                        RightBlankBars--;
                                        SetViewInfo(DataView.Start - 1, DataView.End);
                                    }
                                    else
                                    {
                                        SetViewInfo(DataView.Start - 1, DataView.End - 1);
                                    }
                                }
                                offset = 0;
                            }
                            else if (offset > this.CanvasInfo.XAxisInfo.DataCount - 1)
                            {
                                // Stepping past the right edge at the newest bar adds a blank up
                                // to the maximum while dropping the oldest bar. Otherwise the view
                                // shifts one bar forward while newer data exists.
                                if (DataView.End == DataSource.Count - 1 && RightBlankBars < MaxRightBlankBars)
                                {
                                    RightBlankBars++;
                                    SetViewInfo(DataView.Start + 1, DataView.End);
                                }
                                else if (DataView.End < DataSource.Count - 1)
                                {
                                    SetViewInfo(DataView.Start + 1, DataView.End + 1);
                                }
                                offset = this.CanvasInfo.XAxisInfo.DataCount - 1;
                            }
                            this.CursorXValue = offset;
                            // The close is read from the main canvas's first K-line render at
                            // source index Start + CursorXValue. The value is written to both this
                            // control and the main canvas.
                            var kline = (this.MainCanvas.KIndexRender.LineRenders.FirstOrDefault() as KLineRender).KLine;
                            this.CursorYValue = this.MainCanvas.CursorYValue = kline[DataView.Start + CursorXValue].Close;

                            var p = new Point((this.CursorXValue + 0.5) * this.CanvasInfo.XAxisInfo.PerWidth, this.MainCanvas.TransValueToYPoint(this.CursorYValue));
                            this.MoveFocusLines(p);
                        }
                    }

                    e.Handled = true;
                    return;
                }
            }

            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                int viewStart = 0, viewEnd = 0;
                // Without focus lines the zoom is anchored at the view end: Up halves the bar
                // count and Down multiplies it by 1.5. For example, view 100..199 goes to 150..199
                // with Up and to 50..199 with Down.
                if (this.XFocusLine.Visibility != System.Windows.Visibility.Visible)
                {
                    int unitCount = (int)Math.Round((e.Key == Key.Up ? 0.5 : 1.5) * (DataView.End - DataView.Start + 1), 0);
                    viewEnd = DataView.End;
                    viewStart = Math.Max(0, viewEnd - unitCount + 1);
                    viewEnd = Math.Min(DataSource.Count - 1, viewStart + unitCount - 1);
                }
                else
                {
                    // With focus lines the zoom is centred on the cursor bar: Up halves and Down
                    // doubles. For example, cursor 30 in view 100..199 sits at source 130, and Up
                    // gives 105..154.
                    int unitCount = (int)Math.Round((e.Key == Key.Up ? 0.5 : 2) * (DataView.End - DataView.Start + 1), 0);
                    int offset = this.CursorXValue;
                    offset += DataView.Start;
                    viewStart = Math.Max(0, offset - (unitCount / 2));
                    viewEnd = Math.Min(viewStart + unitCount - 1, DataSource.Count - 1);
                    viewStart = Math.Max(0, viewEnd - unitCount + 1);
                }

                // Zooming in is refused once the view is at or below the minimum unit count.
                // Zooming out is not limited here.
                if (e.Key != Key.Up || DataView.End - DataView.Start + 1 > GetMinXUnitCount(this.CanvasInfo))
                {
                    this.SetViewInfo(viewStart, viewEnd);
                }
                this.RefreshCursorXValue();
                e.Handled = true;
            }
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);

            if (!CanMouseScrollChangeSymbols || (this.AttachedKLineSymbols != null && this.AttachedKLineSymbols.Count > 0))
            {
                return;
            }

            var curSymbol = BusinessCenter.QuotationCenter.GetSymbol(this.SymbolID);
            // The second OrderBy sorts by ServerCode; LINQ ordering is stable, so symbol type
            // decides only among equal codes. The wheel moves up for the previous symbol and down
            // for the next, wrapping at both ends. The new SymbolID triggers a reload.
            List<SymbolBase> symbols = QuotationCenter.QuotCenter.AllSymbols.OrderBy(x => x.SymbolType).OrderBy(x => x.ServerCode).ToList();
            int n = symbols.IndexOf(curSymbol);

            if (n < 0)
            {
                return;
            }

            n += (e.Delta > 0 ? -1 : 1);
            if (n < 0)
            {
                n = symbols.Count - 1;
            }
            else if (n >= symbols.Count)
            {
                n = 0;
            }
            this.SymbolID = symbols[n].ServerCode;
        }

        protected override void OnWindowStateChanged()
        {
            base.OnWindowStateChanged();

            // Only a window that is meant to be shown follows the host: it is hidden while the
            // host is minimised and shown again otherwise.
            if (this.DetailWindow != null && this.DetailWindow.Window != null)
            {
                if (bShowDetailWindow)
                {
                    if (this.Window.WindowState == WindowState.Minimized)
                    {
                        this.DetailWindow.Window.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        this.DetailWindow.Window.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        protected override void OnWindowMDIStateChanged(bool mdiState)
        {
            base.OnWindowMDIStateChanged(mdiState);

            if (this.DetailWindow != null && this.DetailWindow.IsWindowLoaded)
            {
                this.ActiveWindow();
            }
        }

        #region draw api
        private void Redraw()
        {
            // The footer is cleared and the cursor label re-added first, so it survives the
            // redraw. The panes redraw themselves during Refresh.
            this.FooterCanvas.Children.Clear();
            this.FooterCanvas.Children.Add(this.XAxisLable);


            this.DrawXAxis();
        }

        #region
        /// <summary>
        /// 获取最小X值单元个数(1个单元代表1根K线，每个单元最小范围是3)
        /// </summary>
        /// <param name="info">当前已配置参数</param>
        /// <returns>最小X值单元个数(当不指初X轴时无界面限制)</returns>
        protected int GetMinXUnitCount(CanvasInfo info)
        {
            // The minimum is the axis width divided by DrawHelper.MaxXRectWidth, rounded, and at
            // least 10. For example, 600 px over a 20 px maximum gives 30. A null info gives 0, so
            // callers apply no minimum.
            if (info == null)
            {
                return 0;
            }
            int min = (int)Math.Round(info.XAxisInfo.Width / DrawHelper.MaxXRectWidth, 0);
            return Math.Max(min, 10);
        }

        /// <summary>
        /// 初始化画布信息实例
        /// </summary>
        private void InitCanvasInfo()
        {
            // Y axis: 50 px wide, 16 px header, extending down to the bottom of FooterCanvas. X
            // axis: the rectangle width minus the strategy panel, tools panel and Y-axis widths,
            // 18 px high. On any error CanvasInfo is set back to null before rethrowing.
            try
            {
                this.CanvasInfo = new CanvasInfo();
                if (this.CanvasColors != null)
                {
                    this.CanvasInfo.Colors = this.CanvasColors;
                }
                this.CanvasInfo.Rect = this.RenderRect;
                this.CanvasInfo.YAxisInfo.Width = 50;
                this.CanvasInfo.YAxisInfo.HeaderHeight = 16;
                this.CanvasInfo.YAxisInfo.Top = this.CanvasInfo.Rect.Top;
                this.CanvasInfo.YAxisInfo.Height = this.FooterCanvas.TranslatePoint(new Point(), this).Y + this.FooterCanvas.ActualHeight;

                this.CanvasInfo.XAxisInfo.Left = this.CanvasInfo.Rect.Left;
                this.CanvasInfo.XAxisInfo.Width = this.CanvasInfo.Rect.Width - this.StrategiesPanelColumn.Width.Value - this.GraphToolsPanelColumn.Width.Value-this.CanvasInfo.YAxisInfo.Width;
                this.CanvasInfo.XAxisInfo.Height = 18;
                this.CanvasInfo.XAxisInfo.DataCount = this.DataView.Count;
                // 如果当前在最后一根K线的视图，可能后面会存在1-8所需的空白区
                this.CanvasInfo.XAxisInfo.UnitCount = this.CanvasInfo.XAxisInfo.DataCount + (this.DataView.End == this.DataSource.Count - 1 ? this.RightBlankBars : 0);
                int min = GetMinXUnitCount(this.CanvasInfo);
                // When the view covers the whole source and has fewer units than the minimum, it
                // is padded to the minimum so a short history is not stretched.
                if (this.DataSource.Count == this.CanvasInfo.XAxisInfo.DataCount && this.CanvasInfo.XAxisInfo.UnitCount < min)
                {
                    this.CanvasInfo.XAxisInfo.UnitCount = min;
                }
                // For example, 700 px over 140 units gives 5 px per bar, which drives every X
                // conversion in the input handlers.
                this.CanvasInfo.XAxisInfo.PerWidth = this.CanvasInfo.XAxisInfo.Width / this.CanvasInfo.XAxisInfo.UnitCount;
            }
            catch (Exception)
            {
                this.CanvasInfo = null;
                throw;
            }
        }
        #endregion

        #region Draw Methods
        /// <summary>
        /// 画X轴
        /// </summary>
        private void DrawXAxis()
        {
            // Draws the top border of the footer across the plot and Y-axis widths, then the
            // labels. Nothing else is drawn for an empty view.
            double y = 0;

            DrawHelper.Draw(DrawHelper.DrawLine(new Point(this.RenderRect.Left, y), new Point(this.CanvasInfo.XAxisInfo.Width + this.CanvasInfo.YAxisInfo.Width, y),
                this.CanvasInfo.Colors.AxisLineColor, 1), this.FooterCanvas);

            if (DataView.Count == 0)
            {
                return;
            }

            switch (this.Period)
            {
                case Formula.Period.Minute:
                case Formula.Period.Minute5:
                case Formula.Period.Minute10:
                case Formula.Period.Minute15:
                case Formula.Period.Minute30:
                case Formula.Period.Minute60:
                    DateTime dt = this.DataView[0].DateTime;
                    TextBlock lbl = DrawHelper.Draw(DrawHelper.DrawText(dt.ToString("MM月dd日"),
                        new Point(this.CanvasInfo.XAxisInfo.Left, y), HorizontalAlignment.Left, VerticalAlignment.Top,
                        this.CanvasInfo.Colors.AxisTextColor, fontSize: 11.5), this.FooterCanvas);
                    lbl.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    double last_x = 0;
                    // Samples every bar when bars are at least 3 px wide, otherwise every k-th
                    // bar: PerWidth 1 gives step 3 and PerWidth 0.5 gives step 6.
                    int step = (int)Math.Round(Math.Max(1, 3 / CanvasInfo.XAxisInfo.PerWidth));
                    for (int n = 0; n < this.CanvasInfo.XAxisInfo.DataCount; n += step)
                    {
                        double x = this.CanvasInfo.XAxisInfo.Left + n * this.CanvasInfo.XAxisInfo.PerWidth;
                        // A tick and an HH:mm label are drawn only past the first label and more
                        // than 50 px after the previous tick.
                        if (x >= this.CanvasInfo.XAxisInfo.Left + lbl.DesiredSize.Width && x - last_x > 50)
                        {
                            double h = this.CanvasInfo.XAxisInfo.Height;
                            DrawHelper.Draw(DrawHelper.DrawLine(new Point(x, y), new Point(x, y + h), this.CanvasInfo.Colors.AxisLineColor, 1), this.FooterCanvas);
                            dt = this.DataView[n].DateTime;
                            DrawHelper.Draw(DrawHelper.DrawText(dt.ToString("HH:mm", DateTimeFormatInfo.InvariantInfo),
                                new Point(x + 2, y), HorizontalAlignment.Left, VerticalAlignment.Top,
                                this.CanvasInfo.Colors.AxisTextColor, fontSize: 11.5), this.FooterCanvas);
                            last_x = x;
                        }
                    }
                    break;
                default:
                    {
                        dt = this.DataView[0].DateTime;
                        lbl = DrawHelper.Draw(DrawHelper.DrawText(dt.ToString("yyyy年", DateTimeFormatInfo.InvariantInfo),
                            new Point(this.CanvasInfo.XAxisInfo.Left, y), HorizontalAlignment.Left, VerticalAlignment.Top,
                            this.CanvasInfo.Colors.AxisTextColor, fontSize: 11.5), this.FooterCanvas);
                        lbl.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                        int iLastMonth = this.DataView[0].DateTime.Month;
                        double fLastMonthPos = 0, fLastYearPos = 0;
                        step = (int)Math.Round(Math.Max(1, 3 / CanvasInfo.XAxisInfo.PerWidth));
                        // Month changes are detected only at sampled bars, so with a step above 1
                        // the tick lands on the first sampled bar of the new month. The month
                        // number is drawn when the tick is past the year label and more than 20 px
                        // after the previous one.
                        for (int n = 0; n < this.CanvasInfo.XAxisInfo.DataCount; n += step)
                        {
                            var x = this.CanvasInfo.XAxisInfo.Left + n * this.CanvasInfo.XAxisInfo.PerWidth;
                            // 跨月了
                            if (iLastMonth != this.DataView[n].DateTime.Month)
                            {
                                // 日线周期，当每格超过2.5像素的时候，带3个9等分分隔线
                                if (this.CanvasInfo.XAxisInfo.PerWidth > 2.5 && this.Period == Formula.Period.Day)
                                {
                                    // 月内分隔几格
                                    int iMonthDiv = Math.Min(3, (int)(3 * (CanvasInfo.XAxisInfo.PerWidth / 5)));
                                    // For daily bars wider than 2.5 px, the previous month span
                                    // gets 3 px minor ticks: min(3, floor(3 × PerWidth / 5)). For
                                    // example, PerWidth 4 gives 2 ticks at its thirds.
                                    for (int i = 0; i < iMonthDiv; i++)
                                    {
                                        double xx = fLastMonthPos + (i + 1) * (x - fLastMonthPos) / (iMonthDiv + 1);
                                        if (xx >= this.CanvasInfo.XAxisInfo.Left + lbl.DesiredSize.Width)
                                        {
                                            double h = 3;
                                            DrawHelper.Draw(DrawHelper.DrawLine(new Point(xx, y), new Point(xx, y + h), this.CanvasInfo.Colors.AxisLineColor, 1), this.FooterCanvas);
                                        }
                                    }
                                }

                                iLastMonth = this.DataView[n].DateTime.Month;
                                fLastMonthPos = x;
                                if (x >= this.CanvasInfo.XAxisInfo.Left + lbl.DesiredSize.Width && x - fLastYearPos > 20)
                                {
                                    double h = this.CanvasInfo.XAxisInfo.Height;
                                    DrawHelper.Draw(DrawHelper.DrawLine(new Point(x, y), new Point(x, y + h), this.CanvasInfo.Colors.AxisLineColor, 1), this.FooterCanvas);
                                    DrawHelper.Draw(DrawHelper.DrawText(iLastMonth.ToString(),
                                        new Point(x + 2, y), HorizontalAlignment.Left, VerticalAlignment.Top,
                                        this.CanvasInfo.Colors.AxisTextColor, fontSize: 11.5), this.FooterCanvas);
                                    fLastYearPos = x;
                                }
                            }
                        }
                        break;
                    }
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Positions the lines through margins: the horizontal line at p.Y up to the Y axis, and
        /// the vertical line at p.X below the main canvas header. Zero thickness hides them outside
        /// the plot area, or per line over the header, the footer or the Y-axis strip. Nothing
        /// moves unless XFocusLine is visible and the main canvas has geometry.
        /// </summary>
        private void MoveFocusLines(System.Windows.Point p)
        {
            if (!CanShowFocusLines)
            {
                return;
            }
            if (this.CanvasInfo == null)
            {
                return;
            }
            Rect r = new Rect(
                   this.CanvasInfo.XAxisInfo.Left
                   , this.CanvasInfo.YAxisInfo.Top
                     , this.CanvasInfo.XAxisInfo.Width
                    , this.CanvasInfo.YAxisInfo.Height - this.CanvasInfo.XAxisInfo.Height);
            if (r.Contains(p) == false)
            {
                this.XFocusLine.StrokeThickness = 0;
                this.YFocusLine.StrokeThickness = 0;
            }
            else
            {
                if (this.XFocusLine != null && this.XFocusLine.Visibility == System.Windows.Visibility.Visible && this.MainCanvas.CanvasInfo != null)
                {
                    this.XFocusLine.StrokeThickness = 1;
                    this.YFocusLine.StrokeThickness = 1;
                    this.XFocusLine.Margin = new Thickness(0, p.Y, this.CanvasInfo.YAxisInfo.Width, 0);
                    this.YFocusLine.Margin = new Thickness(p.X, this.MainCanvas.CanvasInfo.YAxisInfo.HeaderHeight, 0, 0);
                    if (p.Y < this.RenderRect.Top + this.MainCanvas.CanvasInfo.YAxisInfo.HeaderHeight ||
                        p.Y > this.RootGrid.ActualHeight - this.FooterCanvas.ActualHeight)
                    {
                        this.XFocusLine.StrokeThickness = 0;
                    }
                    if (p.X < this.RenderRect.Left || p.X > this.RenderRect.Right - this.CanvasInfo.YAxisInfo.Width)
                    {
                        this.YFocusLine.StrokeThickness = 0;
                    }
                }
            }
        }

        #region IndexCanvas

        /// <summary>
        /// Children of the pane grid alternate pane and splitter, one per row. The closed pane is
        /// removed together with the splitter after it, or the splitter before it when it was last;
        /// rows are removed the same way. For example, [A, s1, B, s2, C] closing B leaves [A, s1,
        /// C], and closing C also removes s2. The remaining rows are then renumbered.
        /// </summary>
        private void IndexCanvas_Closed(object sender, EventArgs e)
        {
            IndexCanvas iCanvas = sender as IndexCanvas;
            if (iCanvas == null)
            {
                return;
            }
            // Unchecks the CheckBox named after the indicator so the quick bar stays in step.
            var box = GetElementByName<CheckBox>(iCanvas.Index.Name);
            if (box != null)
            {
                box.IsChecked = false;
            }

            int iIndex = this.IndexCanvas.Children.IndexOf(iCanvas);
            if (iIndex >= 0)
            {
                this.IndexCanvas.Children.RemoveAt(iIndex);
                if (iIndex <= this.IndexCanvas.Children.Count - 1)
                {
                    this.IndexCanvas.Children.RemoveAt(iIndex);
                }
                else if (iIndex > 0 && iIndex == this.IndexCanvas.Children.Count)
                {
                    this.IndexCanvas.Children.RemoveAt(iIndex - 1);
                }

                this.IndexCanvas.RowDefinitions.RemoveAt(iIndex);
                if (iIndex <= this.IndexCanvas.RowDefinitions.Count - 1)
                {
                    this.IndexCanvas.RowDefinitions.RemoveAt(iIndex);
                }
                else if (iIndex > 0 && iIndex == this.IndexCanvas.RowDefinitions.Count)
                {
                    this.IndexCanvas.RowDefinitions.RemoveAt(iIndex - 1);
                }

                for (int n = iIndex; n < this.IndexCanvas.RowDefinitions.Count; n++)
                {
                    Grid.SetRow(this.IndexCanvas.Children[n], n);
                }
            }

            GridLengthConverter conv = new GridLengthConverter();
            // With no pane left, RootGrid row 2 is set to Auto and the splitter above the panes is
            // hidden.
            if (this.IndexCanvas.Children.Count == 0)
            {
                this.RootGrid.RowDefinitions[2].Height = (GridLength)conv.ConvertFrom("Auto");
                IndexCanvasSplitter.Visibility = Visibility.Hidden;
            }

            ArrangeRow();
            // The pane is disposed only after it has left the grid and the rows are rearranged.
            iCanvas.OnDispose();

            this.Focus();
        }
        #endregion

        #region FooterCanvas
        /// <summary>
        /// Axis-scaling drag state: the distance from the press point to the X axis's right edge,
        /// and the bar count at the press.
        /// </summary>
        private double xScaleStartLen;
        private int xOldCount;
        private void FooterCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.CanvasInfo == null)
            {
                return;
            }
            if (this.CursorLineData == null)
            {
                return;
            }

            // Recorded on press and captured to the footer, so scaling continues while the pointer
            // leaves it. The event is marked handled so the control's own left-button logic does
            // not start a selection.
            this.xScaleStartLen = this.CanvasInfo.XAxisInfo.Right - e.GetPosition(this.FooterCanvas).X;
            this.xOldCount = DataView.End - DataView.Start + 1;
            Mouse.Capture(this.FooterCanvas, CaptureMode.Element);
            e.Handled = true;
        }

        private void FooterCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

            if (Mouse.Captured == this.FooterCanvas)
            {
                Mouse.Capture(null);
            }
            xScaleStartLen = 0;
            this.RefreshCursorXValue();
        }

        private void FooterCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (CanvasInfo == null)
            {
                return;
            }
            if (this.CursorLineData == null)
            {
                return;
            }

            if (Mouse.LeftButton == MouseButtonState.Pressed && this.SelectedRange.Visibility != System.Windows.Visibility.Visible)
            {
                var p = e.GetPosition(FooterCanvas);
                if (p.X <= this.CanvasInfo.XAxisInfo.Left || p.X >= this.CanvasInfo.XAxisInfo.Right)
                {
                    return;
                }
                // New count = round(old × start distance / current distance). For example, 100
                // bars pressed 200 px from the right edge and now 100 px away give 200 bars. The
                // view stays anchored at its end, and counts below the minimum are ignored.
                int iNewUnitCount = (int)Math.Round(xOldCount * xScaleStartLen / (this.CanvasInfo.XAxisInfo.Right - p.X));
                if (iNewUnitCount >= GetMinXUnitCount(this.CanvasInfo))
                {
                    SetViewInfo(DataView.End - iNewUnitCount + 1, DataView.End);
                }
            }
        }

        #endregion

        #region methods
        public void SelectFocusRange(int start, int end)
        {
            // The range is stored on the main canvas even without a context; only the repaint is
            // skipped then.
            this.MainCanvas.FocusedRangeStart = start;
            this.MainCanvas.FocusedRangeEnd = end;
            if (this.FormulaDataContext == null)
            {
                return;
            }
            this.MainCanvas.Refresh();
        }

        public void SetViewInfo(int start, int end)
        {
            if (this.FormulaDataContext == null)
            {
                return;
            }

            // Clamps to 0..Count−1, then enforces the minimum unit count. The end is pushed
            // forward when there is room; otherwise it is pinned to the last bar and the start
            // pulled back. For example, Count 500, minimum 30 and a request for 480..490 give
            // 470..499.
            start = Math.Max(0, start);
            end = Math.Min(end, this.FormulaDataContext.DataSource.Count - 1);
            int iMinUnitCount = GetMinXUnitCount(this.CanvasInfo);
            if (end - start + 1 < iMinUnitCount)
            {
                if (start + iMinUnitCount <= this.FormulaDataContext.DataSource.Count)
                {
                    end = start + iMinUnitCount - 1;
                }
                else
                {
                    end = this.FormulaDataContext.DataSource.Count - 1;
                }
                start = Math.Max(0, end - iMinUnitCount + 1);
            }
            // The previous range is kept, or −1 without view info, so a failure can restore it.
            int oldStart = this.FormulaDataContext.DataViewInfo == null ? -1 : this.FormulaDataContext.DataViewInfo.Start;
            int oldEnd = this.FormulaDataContext.DataViewInfo == null ? -1 : this.FormulaDataContext.DataViewInfo.End;
            try
            {
                this.DataView = null;
                this.FormulaDataContext.SetViewInfo(start, end);
                this.Refresh();
            }
            catch (QuadeRia.Common.Exceptions.HandeledException)
            {
                throw;
            }
            catch (Exception err)
            {
                LogHelper.LogErrMsg(err, "技术分析更改视图区域异常，原因：{0}", err.Message);
                this.FormulaDataContext.SetViewInfo(oldStart, oldEnd);
                this.Refresh();
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    System.Windows.MessageBox.Show(string.Format("技术分析更改视图区域异常，原因：{0}", err.Message), "错误信息", 
                        MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                }), System.Windows.Threading.DispatcherPriority.Send);
                // After restoring and reporting, the exception is rethrown as HandeledException,
                // so the callers' handlers pass it on without a second message box.
                throw new QuadeRia.Common.Exceptions.HandeledException(err.Message, err);
            }
        }

        public void Refresh()
        {
            try
            {
                // CanvasInfo is rebuilt only with a context, view info and a non-empty source;
                // otherwise it is set to null and input handling stops. The panes refresh in
                // either case, and InvalidateVisual leads to OnRender redrawing the axis.
                if (this.FormulaDataContext == null || this.FormulaDataContext.DataViewInfo == null ||
                    this.FormulaDataContext.DataSource == null || this.FormulaDataContext.DataSource.Count <= 0)
                {
                    this.CanvasInfo = null;
                }
                else
                {
                    this.InitCanvasInfo();
                }

                this.MainCanvas.Refresh();
                foreach (var indexCanvas in this.IndexCanvas.Children.OfType<IndexCanvas>())
                {
                    indexCanvas.Refresh();
                }
                this.InvalidateVisual();
            }
            catch (QuadeRia.Common.Exceptions.HandeledException)
            {
                throw;
            }
            catch (Exception err)
            {
                LogHelper.LogErrMsg(err);
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    System.Windows.MessageBox.Show(err.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.None);
                }), System.Windows.Threading.DispatcherPriority.Send);
                // Reported once here; callers rethrow HandeledException without showing it again.
                throw new QuadeRia.Common.Exceptions.HandeledException(err.Message, err);
            }
        }

        /// <summary>
        /// Adds a pane for an indicator unless one with the same name, compared case-insensitively,
        /// exists. Panes after the first get a 3 px splitter row first; each pane gets a 1* row
        /// with a minimum height of 5. The splitter above the panes is shown and the row weights
        /// rebalanced.
        /// </summary>
        public void AddIndexCanvas(Formula.Index index)
        {
            if (index == null)
            {
                return;
            }

            IndexCanvas iCanvas = this.IndexCanvas.Children.OfType<IndexCanvas>().FirstOrDefault(x => x.Index != null && x.Index.Name.ToUpper() == index.Name.ToUpper());
            if (iCanvas != null)
            {
                return;
            }

            if (this.IndexCanvasTemplate == null)
            {
                this.IndexCanvasTemplate = this.TryFindResource("IndexCanvasTemplate") as ControlTemplate;
            }
            if (this.GridSplitterTemplate == null)
            {
                this.GridSplitterTemplate = this.TryFindResource("GridSplitterTemplate") as ControlTemplate;
            }

            GridLengthConverter conv = new GridLengthConverter();
            if (this.IndexCanvas.Children.Count > 0)
            {
                RowDefinition row = new RowDefinition() { Height = (GridLength)conv.ConvertFrom("3") };
                this.IndexCanvas.RowDefinitions.Add(row);
                GridSplitter spliter = this.GridSplitterTemplate.LoadContent() as GridSplitter;
                spliter.SetValue(Grid.RowProperty, this.IndexCanvas.RowDefinitions.Count - 1);
                this.IndexCanvas.Children.Add(spliter);
            }

            RowDefinition row2 = new RowDefinition() { Height = (GridLength)conv.ConvertFrom("1*") };
            row2.MinHeight = 5;
            this.IndexCanvas.RowDefinitions.Add(row2);
            iCanvas = this.IndexCanvasTemplate.LoadContent() as IndexCanvas;
            iCanvas.Index = index;
            iCanvas.Closed += this.IndexCanvas_Closed;
            iCanvas.SetValue(Grid.RowProperty, this.IndexCanvas.RowDefinitions.Count - 1);
            this.IndexCanvas.Children.Add(iCanvas);


            if (IndexCanvasSplitter.Visibility != Visibility.Visible)
            {
                IndexCanvasSplitter.Visibility = Visibility.Visible;
            }

            ArrangeRow();
        }

        /// <summary>
        /// Weights the main area against the pane area: main max(1, 5−n)*, panes min(5, n)*. For
        /// example, 1 pane gives 4*:1*, 2 give 3*:2*, and 5 or more give 1*:5*. Every pane row is
        /// reset to 1*, which also discards heights set with the splitters; splitter rows keep 3
        /// px.
        /// </summary>
        private void ArrangeRow()
        {
            GridLengthConverter conv = new GridLengthConverter();
            int countCanvas = this.IndexCanvas.Children.OfType<IndexCanvas>().Count();
            int iMainRowIndex = (int)this.MainCanvas.GetValue(Grid.RowProperty);
            int iIndexRowIndex = (int)IndexCanvas.GetValue(Grid.RowProperty);
            this.RootGrid.RowDefinitions[iMainRowIndex].Height = (GridLength)conv.ConvertFrom(Math.Max(1, 5 - countCanvas) + "*");
            this.RootGrid.RowDefinitions[iIndexRowIndex].Height = (GridLength)conv.ConvertFrom(Math.Min(5, countCanvas) + "*");

            for (int n = 0; n < this.IndexCanvas.Children.Count; n++)
            {
                if (this.IndexCanvas.Children[n] is IndexCanvas)
                {
                    this.IndexCanvas.RowDefinitions[n].Height = (GridLength)conv.ConvertFrom("1*");
                }
            }
        }
        #endregion

        public void ShowGraphToolsPanel()
        {
            // Toggles the tools column between 0 and 30 px, treating it as open when its actual
            // width exceeds 10. The arrange pass that follows rebuilds CanvasInfo with the new
            // X-axis width.
            this.GraphToolsPanelContainer.MakeSureLoaded();
            GridLengthConverter conv = new GridLengthConverter();
            if (GraphToolsPanelColumn.ActualWidth > 10)
            {
                GraphToolsPanelColumn.Width = (GridLength)conv.ConvertFromString("0");
            }
            else
            {
                GraphToolsPanelColumn.Width = (GridLength)conv.ConvertFromString("30");
            }
            this.InvalidateArrange();
        }

        /// <summary>
        /// Loads the symbol's source under the main chart's parameter with combin set, so two or
        /// more working-set sources are aligned to one timeline. The id is then recorded as
        /// attached. Empty or unknown ids are ignored.
        /// </summary>
        public void AttachKLine(string symbolId)
        {
            if (string.IsNullOrEmpty(symbolId))
            {
                return;
            }

            SymbolBase symb = QuotationCenter.QuotCenter.GetSymbol(symbolId);
            if (symb == null)
            {
                return;
            }

            if (this.AttachedKLineSymbols == null)
            {
                this.AttachedKLineSymbols = new ObservableCollection<string>();
            }

            this.RetrieveDataSource(symb.ServerCode, this.ChartParameter, true);
            this.AttachedKLineSymbols.Add(symbolId);
        }

        /// <summary>
        /// Shows the symbol picker from the template as a modal dialog. Only an OK result with a
        /// selected symbol on the "toolbar" element attaches anything.
        /// </summary>
        public void AttachKLine()
        {
            #region Find SymbolSelectWindowTemplate
            if (this.SymbolSelectWindowTemplate == null)
            {
                this.SymbolSelectWindowTemplate = this.TryFindResource("SymbolSelectWindowTemplate") as ControlTemplate;
            }
            if (this.SymbolSelectWindowTemplate == null)
            {
                return;
            }
            #endregion

            WindowBase windowBase = this.SymbolSelectWindowTemplate.LoadContent() as WindowBase;
            if (windowBase != null)
            {
                bool? dr = windowBase.ShowDialog(this);
                if (dr.HasValue && dr.Value)
                {
                    SymbolSelectToolBar toolbar = windowBase.FindName("toolbar") as SymbolSelectToolBar;
                    if (toolbar != null && toolbar.SelectSymbol != null)
                    {
                        this.AttachKLine(toolbar.SelectSymbol.ServerCode);
                    }
                }
            }
        }

        /// <summary>
        /// Adapts QuotationCenter to the formula engine's IQuotation. Each symbol is wrapped in a
        /// SymbolImpl once, cached by server code, and receives one AddRef at creation. Disposing
        /// releases every wrapper and empties the cache.
        /// </summary>
        internal class QuotationImpl : DisposeObjectBase, IQuotation
        {
            private QuotationCenter QuotationCenter = null;
            private Dictionary<string, SymbolImpl> Symbols = new Dictionary<string, SymbolImpl>();

            public QuotationImpl(QuotationCenter quotaCenter)
            {
                this.QuotationCenter = quotaCenter;
            }

            protected override void OnDispose()
            {
                foreach (var s in this.Symbols.Values)
                {
                    s.Release();
                }
                this.Symbols.Clear();

                base.OnDispose();
            }

            #region IQuotation Members

            public ISymbol GetSymbol(string serverCode)
            {
                // Lookup and insertion happen under a lock on the dictionary. Unknown codes return
                // null and are not cached, so they are looked up again on the next call.
                lock (this.Symbols)
                {
                    SymbolImpl locSymbol;
                    if (this.Symbols.TryGetValue(serverCode, out locSymbol))
                    {
                        return locSymbol;
                    }
                    var cpSymbol = this.QuotationCenter.GetSymbol(serverCode);
                    if (cpSymbol == null)
                    {
                        return null;
                    }
                    locSymbol = new SymbolImpl(cpSymbol);
                    locSymbol.AddRef();
                    this.Symbols[serverCode] = locSymbol;
                    return locSymbol;
                }
            }

            /// <summary>
            /// Explicit interface members forward to the base class's AddRef and Release.
            /// </summary>
            void IDisposeObjectBase.AddRef()
            {
                this.AddRef();
            }

            void IDisposeObjectBase.Release()
            {
                this.Release();
            }
            #endregion
        }

        /// <summary>
        /// Read-only view of a SymbolBase for the formula engine. While alive it holds a
        /// subscription to knock price and total knock quantity, requested with a short timeout;
        /// disposing releases it. Properties read the wrapped symbol on every access, so they show
        /// its current values.
        /// </summary>
        internal class SymbolImpl : DisposeObjectBase, ISymbol
        {
            private SymbolBase SymbolBase = null;
            private MarketImpl MarketBase = null;
            private SubscribeProxy SubProxy = new SubscribeProxy(new List<SymbolField>() { SymbolField.KnockPrice, SymbolField.TotalKnockQty });

            public SymbolImpl(SymbolBase symbol)
            {
                this.SymbolBase = symbol;

                if (symbol != null)
                {
                    this.SubProxy.Subscribe(symbol, Cubic.Connection.Timeout.Short);
                }
            }

            protected override void OnDispose()
            {
                if (this.SubProxy != null && !this.SubProxy.IsDisposed)
                {
                    this.SubProxy.Dispose();
                }

                base.OnDispose();
            }

            #region ISymbol Members

            public IMarket Market
            {
                get
                {
                    if (this.MarketBase == null)
                    {
                        // Market wrapper created on first read and reused afterwards.
                        this.MarketBase = new MarketImpl(this.SymbolBase.Market);
                    }

                    return this.MarketBase;
                }
            }

            public string ServerCode
            {
                get { return this.SymbolBase.ServerCode; }
            }

            public string Code
            {
                get { return this.SymbolBase.Code; }
            }

            public string Name
            {
                get { return this.SymbolBase.Name; }
            }

            public int SymbolType
            {
                get { return (int)this.SymbolBase.SymbolType; }
            }

            /// <summary>
            /// Explicit interface versions return the same values as the public properties above.
            /// </summary>
            string ISymbol.ServerCode
            {
                get { return this.SymbolBase.ServerCode; }
            }

            string ISymbol.Code
            {
                get { return this.SymbolBase.Code; }
            }

            string ISymbol.Name
            {
                get { return this.SymbolBase.Name; }
            }

            public double OrderPriceUnit
            {
                get { return this.SymbolBase.OrderPriceUnit; }
            }

            public int Decimal
            {
                get { return this.SymbolBase.Decimal; }
            }

            public double BuyPrice1
            {
                get { return this.SymbolBase.BuyPrice1; }
            }

            public double BuyPrice2
            {
                get { return this.SymbolBase.BuyPrice2; }
            }

            public double BuyPrice3
            {
                get { return this.SymbolBase.BuyPrice3; }
            }

            public double BuyPrice4
            {
                get { return this.SymbolBase.BuyPrice4; }
            }

            public double BuyPrice5
            {
                get { return this.SymbolBase.BuyPrice5; }
            }

            public double BuyPrice6
            {
                get { return this.SymbolBase.BuyPrice6; }
            }

            public double BuyPrice7
            {
                get { return this.SymbolBase.BuyPrice7; }
            }

            public double BuyPrice8
            {
                get { return this.SymbolBase.BuyPrice8; }
            }

            public double BuyPrice9
            {
                get { return this.SymbolBase.BuyPrice9; }
            }

            public double BuyPrice10
            {
                get { return this.SymbolBase.BuyPrice10; }
            }

            public double SellPrice1
            {
                get { return this.SymbolBase.SellPrice1; }
            }

            public double SellPrice2
            {
                get { return this.SymbolBase.SellPrice2; }
            }

            public double SellPrice3
            {
                get { return this.SymbolBase.SellPrice3; }
            }

            public double SellPrice4
            {
                get { return this.SymbolBase.SellPrice4; }
            }

            public double SellPrice5
            {
                get { return this.SymbolBase.SellPrice5; }
            }

            public double SellPrice6
            {
                get { return this.SymbolBase.SellPrice6; }
            }

            public double SellPrice7
            {
                get { return this.SymbolBase.SellPrice7; }
            }

            public double SellPrice8
            {
                get { return this.SymbolBase.SellPrice8; }
            }

            public double SellPrice9
            {
                get { return this.SymbolBase.SellPrice9; }
            }

            public double SellPrice10
            {
                get { return this.SymbolBase.SellPrice10; }
            }

            public double BuyQty1
            {
                get { return this.SymbolBase.BuyQty1; }
            }

            public double BuyQty2
            {
                get { return this.SymbolBase.BuyQty2; }
            }

            public double BuyQty3
            {
                get { return this.SymbolBase.BuyQty3; }
            }

            public double BuyQty4
            {
                get { return this.SymbolBase.BuyQty4; }
            }

            public double BuyQty5
            {
                get { return this.SymbolBase.BuyQty5; }
            }

            public double BuyQty6
            {
                get { return this.SymbolBase.BuyQty6; }
            }

            public double BuyQty7
            {
                get { return this.SymbolBase.BuyQty7; }
            }

            public double BuyQty8
            {
                get { return this.SymbolBase.BuyQty8; }
            }

            public double BuyQty9
            {
                get { return this.SymbolBase.BuyQty9; }
            }

            public double BuyQty10
            {
                get { return this.SymbolBase.BuyQty10; }
            }

            public double SellQty1
            {
                get { return this.SymbolBase.SellQty1; }
            }

            public double SellQty2
            {
                get { return this.SymbolBase.SellQty2; }
            }

            public double SellQty3
            {
                get { return this.SymbolBase.SellQty3; }
            }

            public double SellQty4
            {
                get { return this.SymbolBase.SellQty4; }
            }

            public double SellQty5
            {
                get { return this.SymbolBase.SellQty5; }
            }

            public double SellQty6
            {
                get { return this.SymbolBase.SellQty6; }
            }

            public double SellQty7
            {
                get { return this.SymbolBase.SellQty7; }
            }

            public double SellQty8
            {
                get { return this.SymbolBase.SellQty8; }
            }

            public double SellQty9
            {
                get { return this.SymbolBase.SellQty9; }
            }

            public double SellQty10
            {
                get { return this.SymbolBase.SellQty10; }
            }

            public double OpenPrice
            {
                get { return this.SymbolBase.OpenPrice; }
            }

            public double HighPrice
            {
                get { return this.SymbolBase.HighPrice; }
            }

            public double LowPrice
            {
                get { return this.SymbolBase.LowPrice; }
            }

            public double ClosePrice
            {
                get { return this.SymbolBase.ClosePrice; }
            }

            public double KnockPrice
            {
                get { return this.SymbolBase.KnockPrice; }
            }

            public double TotalKnockAmt
            {
                get { return this.SymbolBase.TotalKnockAmt; }
            }

            public double TotalKnockQty
            {
                get { return this.SymbolBase.TotalKnockQty; }
            }

            public double KnockAvgPrice
            {
                get { return this.SymbolBase.KnockAvgPrice; }
            }

            public double Diff
            {
                get { return this.SymbolBase.Diff; }
            }

            public double DiffRate
            {
                get { return this.SymbolBase.DiffRate; }
            }

            public long TradesCount
            {
                get { return this.SymbolBase.TradesCount; }
            }

            public long InnerVolume
            {
                get { return this.SymbolBase.InnerVolume; }
            }

            public long OuterVolume
            {
                get { return this.SymbolBase.OuterVolume; }
            }

            public long TotalCirculatingShare
            {
                get { return this.SymbolBase.TotalCirculatingShare; }
            }

            /// <summary>
            /// Packs period and n into a ChartParameter, which the underlying call takes first with
            /// the date second. TransLogicMinute below follows the same pattern with the day and
            /// logic minute.
            /// </summary>
            public int GetLogicMinute(DateTime dateTime, Formula.Period period, int n)
            {
                return this.SymbolBase.GetLogicMinute(new ChartParameter(period, n), dateTime);
            }

            public int GetTotalMinutes()
            {
                return this.SymbolBase.GetTotalMinutes();
            }

            public DateTime TransLogicMinute(DateTime day, int logicMinute, Formula.Period period, int n)
            {
                return this.SymbolBase.TransLogicMinute(new ChartParameter(period, n), day, logicMinute);
            }

            public TimeSpan LatestSleepPeriod
            {
                get { return this.SymbolBase.LatestSleepPeriod; }
            }

            public TimeSpan LatestSleepWait
            {
                get { return this.SymbolBase.LatestSleepWait; }
            }

            void IDisposeObjectBase.AddRef()
            {
                this.AddRef();
            }

            void IDisposeObjectBase.Release()
            {
                this.Release();
            }

            #endregion
        }

        internal class MarketImpl : DisposeObjectBase, IMarket
        {
            public MarketBase Market { get; set; }

            public MarketImpl(MarketBase market)
            {
                this.Market = market;
            }

            /// <summary>
            /// Only an Open market maps to Open; every other status is reported as Closed.
            /// </summary>
            public Formula.MarketStatus Status
            {
                get
                {
                    switch (this.Market.Status)
                    {
                        case Cubic.Quotation.MarketStatus.Open:
                            return Formula.MarketStatus.Open;
                        default:
                            return Formula.MarketStatus.Closed;
                    }
                }
            }

            public DateTime TradeDay
            {
                get { return this.Market.TradeDay; }
            }

            public DateTime Now
            {
                get { return this.Market.Now; }
            }

            void IDisposeObjectBase.AddRef()
            {
                this.AddRef();
            }

            void IDisposeObjectBase.Release()
            {
                this.Release();
            }
        }
    }
}
