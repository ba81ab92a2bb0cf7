/*
 * Runs a stock-selection window that turns the user's pattern input into query parameters, asks a
 * repository for matching stocks, and lists them ranked by RelatedCoefficient with live quote
 * subscriptions. For the Daily, Minute and Today algorithms the pattern comes from a line drawn on
 * the AI panel; for KLine it comes from bars picked on the K-line panel. Saved filters from the
 * repository configuration are merged in for every query. The _queryParameters built by each query
 * is kept and reused by the chart and Excel export commands, so those only make sense after a
 * query. The panels are found on first activation, and each new query or algorithm change drops
 * the previous quote subscription before anything else.
 */
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using Cubic.Business;
using Cubic.Connection;
using Cubic.IntelligentizedStockSelectionWindow.Models;
using Cubic.IntelligentizedStockSelectionWindow.Repositories;
using Cubic.Quotation;
using Cubic.Wizard;
using Formula;
using Microsoft.Win32;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Cubic.IntelligentizedStockSelectionWindow
{
    /// <summary>
    /// Interaction logic for DefaultWindow.xaml
    /// </summary>
    public class DefaultWindow : Cubic.Wizard.WindowBase
    {
        #region Private Fields

        /// <summary>
        /// Upper bound on listed results for the non-KLine algorithms; at Int32.MaxValue, Take
        /// keeps every returned stock.
        /// </summary>
        private static int MaxRow = Int32.MaxValue;

        /// <summary>
        /// Quote fields requested for each listed stock when subscribe opens a SubscribeProxy for
        /// the result list.
        /// </summary>
        private static SymbolField[] subFields = new SymbolField[] 
        {
            SymbolField.BuyPrice1,

            SymbolField.KnockPrice,

            SymbolField.SellPrice1,

            SymbolField.TotalKnockQty,

            SymbolField.Code,

            SymbolField.TotalKnockAmt,

            SymbolField.ClosePrice
        };

        /// <summary>
        /// Source of both the saved filter configuration and the stock query itself.
        /// </summary>
        private IRepository _repository;

        /// <summary>
        /// Parameters of the most recent query, rebuilt by updateQueryParameters on each query;
        /// showTechAnalysis and the Minute and KLine exports read it back by casting it to the
        /// concrete type for the algorithm.
        /// </summary>
        private Models.QueryParametersBase _queryParameters;

        /// <summary>
        /// Saved filter settings loaded in the constructor and reloaded after the
        /// additional-parameters dialog closes with OK; each query copies the exchange, stock types
        /// and active range filters from it.
        /// </summary>
        private IntStockSelectionQueryParameters _queryParametersConfig;

        /// <summary>
        /// Live quote subscription for the current result list; null when nothing is subscribed.
        /// </summary>
        private SubscribeProxy _subProxy;

        /// <summary>
        /// AI drawing panel found by name in OnFirstActived, so it stays null until the window is
        /// first activated.
        /// </summary>
        private QueryParametersPanelAI _paraPanelAI;

        /// <summary>
        /// K-line bar selection panel, also found in OnFirstActived and null before then.
        /// </summary>
        private QueryParametersPanelKLine _paraPanelKLine;

        #endregion Private Fields

        #region Dependency Property

        /// <summary>
        /// The algorithm and result list bind two-way by default and are journaled, while the
        /// command properties use no metadata options; all share the base change callbacks.
        /// </summary>
        public static readonly DependencyProperty CurrentAlgorithmProperty = DependencyProperty.Register(
            "CurrentAlgorithm",
            typeof(Algorithm),
            typeof(DefaultWindow),
            new FrameworkPropertyMetadata(
                default(Algorithm),
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        public static readonly DependencyProperty StocksProperty = DependencyProperty.Register(
            "Stocks",
            typeof(ObservableCollection<Stock>),
            typeof(DefaultWindow),
            new FrameworkPropertyMetadata(
                default(ObservableCollection<Stock>),
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
                DefaultPropertyChangedCallback));

        public static readonly DependencyProperty QueryStocksCommandProperty = DependencyProperty.Register(
            "QueryStocksCommand",
            typeof(ICommand),
            typeof(DefaultWindow),
            new FrameworkPropertyMetadata(
                default(ICommand),
                FrameworkPropertyMetadataOptions.None,
                DefaultControlCommandChangedCallback));

        public static readonly DependencyProperty ShowAdditionalQueryParametersCommandProperty = DependencyProperty.Register(
             "ShowAdditionalQueryParametersCommand",
             typeof(ICommand),
             typeof(DefaultWindow),
             new FrameworkPropertyMetadata(
                 default(ICommand),
                 FrameworkPropertyMetadataOptions.None,
                 DefaultControlCommandChangedCallback));

        public static readonly DependencyProperty ShowTechAnalysisCommandProperty = DependencyProperty.Register(
            "ShowTechAnalysisCommand",
            typeof(ICommand),
            typeof(DefaultWindow),
            new FrameworkPropertyMetadata(
                default(ICommand),
                FrameworkPropertyMetadataOptions.None,
                DefaultControlCommandChangedCallback));

        public static readonly DependencyProperty SimpleOrderUsingKnockPriceCommandProperty = DependencyProperty.Register(
           "SimpleOrderUsingKnockPriceCommand",
           typeof(ICommand),
           typeof(DefaultWindow),
           new FrameworkPropertyMetadata(
               default(ICommand),
               FrameworkPropertyMetadataOptions.None,
               DefaultControlCommandChangedCallback));

        public static readonly DependencyProperty SimpleOrderUsingBuyPriceCommandProperty = DependencyProperty.Register(
           "SimpleOrderUsingBuyPriceCommand",
           typeof(ICommand),
           typeof(DefaultWindow),
           new FrameworkPropertyMetadata(
               default(ICommand),
               FrameworkPropertyMetadataOptions.None,
               DefaultControlCommandChangedCallback));

        public static readonly DependencyProperty SimpleOrderUsingSellPriceCommandProperty = DependencyProperty.Register(
           "SimpleOrderUsingSellPriceCommand",
           typeof(ICommand),
           typeof(DefaultWindow),
           new FrameworkPropertyMetadata(
               default(ICommand),
               FrameworkPropertyMetadataOptions.None,
               DefaultControlCommandChangedCallback));

        public static readonly DependencyProperty ExportSampleCommandProperty = DependencyProperty.Register(
           "ExportSampleCommand",
           typeof(ICommand),
           typeof(DefaultWindow),
           new FrameworkPropertyMetadata(
               default(ICommand),
               FrameworkPropertyMetadataOptions.None,
               DefaultControlCommandChangedCallback));

        #endregion Dependency Property

        #region Public Properties

        /// <summary>
        /// Selected algorithm; its AlgorithmEnum chooses which panel and which parameter type a
        /// query uses.
        /// </summary>
        public Algorithm CurrentAlgorithm
        {
            get { return (Algorithm)GetValue(CurrentAlgorithmProperty); }
            set { SetValue(CurrentAlgorithmProperty, value); }
        }
        public event PropertyChangedHandler CurrentAlgorithmChanged;
        /// <summary>
        /// Current query results, or null when there are none, after an algorithm change, or after
        /// an empty result.
        /// </summary>
        public ObservableCollection<Stock> Stocks
        {
            get { return (ObservableCollection<Stock>)GetValue(StocksProperty); }
            set { SetValue(StocksProperty, value); }
        }
        public event PropertyChangedHandler StocksChanged;
        public ICommand QueryStocksCommand
        {
            get { return (ICommand)GetValue(QueryStocksCommandProperty); }
            set { SetValue(QueryStocksCommandProperty, value); }
        }
        public ICommand ShowAdditionalQueryParametersCommand
        {
            get { return (ICommand)GetValue(ShowAdditionalQueryParametersCommandProperty); }
            set { SetValue(ShowAdditionalQueryParametersCommandProperty, value); }
        }
        public ICommand ShowTechAnalysisCommand
        {
            get { return (ICommand)GetValue(ShowTechAnalysisCommandProperty); }
            set { SetValue(ShowTechAnalysisCommandProperty, value); }
        }
        public ICommand SimpleOrderUsingKnockPriceCommand
        {
            get { return (ICommand)GetValue(SimpleOrderUsingKnockPriceCommandProperty); }
            set { SetValue(SimpleOrderUsingKnockPriceCommandProperty, value); }
        }
        public ICommand SimpleOrderUsingBuyPriceCommand
        {
            get { return (ICommand)GetValue(SimpleOrderUsingBuyPriceCommandProperty); }
            set { SetValue(SimpleOrderUsingBuyPriceCommandProperty, value); }
        }
        public ICommand SimpleOrderUsingSellPriceCommand
        {
            get { return (ICommand)GetValue(SimpleOrderUsingSellPriceCommandProperty); }
            set { SetValue(SimpleOrderUsingSellPriceCommandProperty, value); }
        }
        public ICommand ExportSampleCommand
        {
            get { return (ICommand)GetValue(ExportSampleCommandProperty); }
            set { SetValue(ExportSampleCommandProperty, value); }
        }
        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// The XAML is loaded first so named elements exist, then the repository and its saved
        /// filters are fetched before the commands are created.
        /// </summary>
        public DefaultWindow()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("DefaultWindow.xaml", UriKind.Relative));

            _repository = RepositoryFactory.GetRepository();

            _queryParametersConfig = _repository.GetQueryParameters();

            CurrentAlgorithmChanged += DefaultWindow_CurrentAlgorithmChanged;

            initCommands();
        }

        /// <summary>
        /// Handler on CurrentAlgorithmChanged: stops quotes for the old results and clears them,
        /// which also disables export because canExportSample needs a non-empty Stocks.
        /// </summary>
        void DefaultWindow_CurrentAlgorithmChanged()
        {
            desubscribe();

            Stocks = null;
        }

        /// <summary>
        /// 初始化命令
        /// </summary>
        private void initCommands()
        {
            // Querying is gated by canExecuteQueryStocksCommand, and exporting by canExportSample;
            // the order and chart commands take the row's Stock as their parameter.
            QueryStocksCommand = new DelegateCommand(queryStocks, canExecuteQueryStocksCommand);

            ShowAdditionalQueryParametersCommand = new DelegateCommand(showAdditionalQueryParameters);

            SimpleOrderUsingKnockPriceCommand = new DelegateCommand<Stock>(simpleOrderUsingKnockPrice);

            SimpleOrderUsingBuyPriceCommand = new DelegateCommand<Stock>(simpleOrderUsingBuyPrice);

            SimpleOrderUsingSellPriceCommand = new DelegateCommand<Stock>(simpleOrderUsingSellPrice);

            ShowTechAnalysisCommand = new DelegateCommand<Stock>(showTechAnalysis);

            ExportSampleCommand = new DelegateCommand<SymbolBase>(exportSample, canExportSample);
        }

        #endregion Constructors

        #region Override

        /// <summary>
        /// Detaches the algorithm handler and disposes the quote subscription before the base
        /// cleanup runs.
        /// </summary>
        public override void OnDispose()
        {
            CurrentAlgorithmChanged -= DefaultWindow_CurrentAlgorithmChanged;

            desubscribe();

            base.OnDispose();
        }

        #endregion Override

        #region Protected Methods

        /// <summary>
        /// The panels are looked up here rather than in the constructor, so the query and export
        /// code depends on the window having been activated once.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();

            _paraPanelAI = this.GetElementByName<QueryParametersPanelAI>("paraPanelAI");

            _paraPanelKLine = this.GetElementByName<QueryParametersPanelKLine>("paraPanelKLine");
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Builds a fresh parameter object of the concrete type for the current algorithm, then
        /// copies the shared filters onto it; only the four algorithms that
        /// canExecuteQueryStocksCommand allows are handled by the switch.
        /// </summary>
        private void updateQueryParameters()
        {
            switch (CurrentAlgorithm.AlgorithmEnum)
            {
                case AlgorithmEnum.Daily:

                    // Daily takes the datum date, the daily search interval and the drawn line's Y
                    // values converted by getY.
                    _queryParameters = new QueryParametersDaily(CurrentAlgorithm);

                    ((QueryParametersDaily)_queryParameters).DatumDate = _paraPanelAI.DatumDate;

                    ((QueryParametersDaily)_queryParameters).Interval = _paraPanelAI.SelectedSearchIntervalForDaily;

                    ((QueryParametersDaily)_queryParameters).SamplePoints = getY(_paraPanelAI.DrawedLine.Points);

                    break;

                case AlgorithmEnum.Minute:

                    // Minute adds the selected search target to the date, minute interval and
                    // converted line; showTechAnalysis later maps that target to a chart period.
                    _queryParameters = new QueryParametersMinute(CurrentAlgorithm);

                    ((QueryParametersMinute)_queryParameters).DatumDate = _paraPanelAI.DatumDate;

                    ((QueryParametersMinute)_queryParameters).Interval = _paraPanelAI.SelectedSearchIntervalForMinute;

                    ((QueryParametersMinute)_queryParameters).SearchTarget = _paraPanelAI.SelectedSearchTarget;

                    ((QueryParametersMinute)_queryParameters).SamplePoints = getY(_paraPanelAI.DrawedLine.Points);

                    break;

                case AlgorithmEnum.Today:

                    // Today uses only the converted drawn line, with no date or interval.
                    _queryParameters = new QueryParametersToday(CurrentAlgorithm);

                    ((QueryParametersToday)_queryParameters).SamplePoints = getY(_paraPanelAI.DrawedLine.Points);

                    break;

                case AlgorithmEnum.KLine:

                    // KLine copies the selected bars as they are, without getY, together with the
                    // panel's date and search interval.
                    var qpkl = new QueryParametersKLine(CurrentAlgorithm);

                    qpkl.DatumDate = _paraPanelKLine.DatumDate;

                    qpkl.SearchInterval = _paraPanelKLine.SelectedSearchInterval;

                    qpkl.SamplePoints = _paraPanelKLine.SelectedPoints.ToList();

                    _queryParameters = qpkl;

                    break;
            }

            // The configuration's exchange value is cast across to the Models enum, so the two
            // enums must keep matching values.
            _queryParameters.Exchange = (Models.Exchange)_queryParametersConfig.Exchange;

            _queryParameters.StockTypes = _queryParametersConfig.StockTypes;

            // Each optional range filter is sent only when its Active flag is set; otherwise it
            // becomes null even if a value is stored, e.g. IsMinPriceActive false with MinPrice 5
            // sends MinPrice null.
            if (_queryParametersConfig.IsMinPriceActive)
            {
                _queryParameters.MinPrice = _queryParametersConfig.MinPrice;
            }
            else
            {
                _queryParameters.MinPrice = null;
            }

            if (_queryParametersConfig.IsMaxPriceActive)
            {
                _queryParameters.MaxPrice = _queryParametersConfig.MaxPrice;
            }
            else
            {
                _queryParameters.MaxPrice = null;
            }

            if (_queryParametersConfig.IsMinTotalMktKnockAmtActive)
            {
                _queryParameters.MinTotalMktKnockAmtMillion = _queryParametersConfig.MinTotalMktKnockAmtMillion;
            }
            else
            {
                _queryParameters.MinTotalMktKnockAmtMillion = null;
            }

            if (_queryParametersConfig.IsMaxTotalMktKnockAmtActive)
            {
                _queryParameters.MaxTotalMktKnockAmtMillion = _queryParametersConfig.MaxTotalMktKnockAmtMillion;
            }
            else
            {
                _queryParameters.MaxTotalMktKnockAmtMillion = null;
            }

            if (_queryParametersConfig.IsMinTotalMktKnockQtyActive)
            {
                _queryParameters.MinTotalMktKnockQty = _queryParametersConfig.MinTotalMktKnockQty;
            }
            else
            {
                _queryParameters.MinTotalMktKnockQty = null;
            }

            if (_queryParametersConfig.IsMaxTotalMktKnockQtyActive)
            {
                _queryParameters.MaxTotalMktKnockQty = _queryParametersConfig.MaxTotalMktKnockQty;
            }
            else
            {
                _queryParameters.MaxTotalMktKnockQty = null;
            }
        }

        /// <summary>
        /// 获取Y-轴数据
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        private List<double> getY(List<System.Windows.Point> points)
        {
            // Points are sorted by X so the output runs left to right regardless of drawing order,
            // and each Y is flipped by subtracting it from 20; for example points (3,5) and (1,12)
            // become [8, 15].
            var source = from p in points
                         orderby p.X
                         select 20 - p.Y;          //由于在做形态匹配时，n日内的值越大，表明时间越前，这里就要反过来用20减去p.Y
            return source.ToList();
        }

        /// <summary>
        /// Returns false with no algorithm chosen; for the drawn-line algorithms it also returns
        /// true while _paraPanelAI is still null, and for KLine it needs at least two selected
        /// bars.
        /// </summary>
        private bool canExecuteQueryStocksCommand()
        {
            if (CurrentAlgorithm == null)
            {
                return false;
            }

            if (CurrentAlgorithm.AlgorithmEnum == AlgorithmEnum.Daily
                || CurrentAlgorithm.AlgorithmEnum == AlgorithmEnum.Minute
                || CurrentAlgorithm.AlgorithmEnum == AlgorithmEnum.Today)
            {
                // A panel that exists but has no drawn line blocks the query.
                if (_paraPanelAI != null && _paraPanelAI.DrawedLine == null)
                {
                    return false;
                }

                return true;
            }
            else if (CurrentAlgorithm.AlgorithmEnum == AlgorithmEnum.KLine)
            {
                // One or zero selected bars cannot form a pattern, so KLine needs a Count of two
                // or more.
                if (_paraPanelKLine == null || _paraPanelKLine.SelectedPoints == null || _paraPanelKLine.SelectedPoints.Count <= 1)
                {
                    return false;
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 查询股票
        /// </summary>
        private void queryStocks()
        {
            // IsBusy stops a second query from starting before the repository callback of the
            // first clears it.
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            // The old subscription is dropped before the query, so the previous list stops
            // receiving quotes even if this query later fails.
            desubscribe();

            updateQueryParameters();

            // The callback clears IsBusy first so every outcome, including errors and empty
            // results, re-enables querying.
            _repository.QueryStocks(_queryParameters, (stocks, ex) =>
            {
                IsBusy = false;

                if (ex == null)
                {
                    // An empty or null result clears the list and shows a notice without
                    // subscribing.
                    if (stocks == null || stocks.Count() == 0)
                    {
                        Stocks = null;

                        MessageBox.Show("没有符合条件的资料！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);

                        return;
                    }

                    // KLine results are ordered by RelatedCoefficient ascending and not capped;
                    // the other algorithms are ordered descending and capped at MaxRow.
                    if (_queryParameters.Algorithm.AlgorithmEnum == AlgorithmEnum.KLine)
                    {
                        var sorted = from s in stocks
                                     orderby s.RelatedCoefficient
                                     select s;

                        Stocks = new ObservableCollection<Stock>(sorted);
                    }
                    else
                    {
                        var sorted = from s in stocks
                                     orderby s.RelatedCoefficient descending
                                     select s;

                        Stocks = new ObservableCollection<Stock>(sorted.Take(MaxRow));
                    }

                    // Quotes are subscribed only after Stocks holds the new list, because
                    // subscribe reads its symbols from Stocks.
                    subscribe();
                }
                else
                {
                    // On error the message is shown and Stocks keeps whatever it held before.
                    MessageBox.Show(ex.Message, "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            });
        }

        /// <summary>
        /// Creates a new proxy and asks it for subFields on every listed symbol; exceptions from
        /// starting the subscription are discarded, and _subProxy is still kept so desubscribe can
        /// dispose it.
        /// </summary>
        private void subscribe()
        {
            if (Stocks != null && Stocks.Count > 0)
            {
                var symbols = from s in Stocks
                              select s.Symbol;

                _subProxy = new SubscribeProxy();

                try
                {
                    _subProxy.SubscribeAsync(symbols.ToArray<SymbolBase>(), subFields);
                }
                catch { }
            }
        }

        /// <summary>
        /// Disposes the current proxy if there is one, discards any exception from doing so, and
        /// always clears the field, so calling it twice in a row is harmless.
        /// </summary>
        private void desubscribe()
        {
            if (_subProxy != null)
            {
                try
                {
                    _subProxy.Dispose();
                }
                catch { }
            }

            _subProxy = null;
        }

        /// <summary>
        /// 用成交价进行简单委托
        /// </summary>
        /// <param name="stock"></param>
        private void simpleOrderUsingKnockPrice(Stock stock)
        {
            // Opens an order for the stock's server code at its knock price, paired with
            // BSArea.KnockArea.
            OrderWindow.Show(stock.Symbol.ServerCode, stock.Symbol.KnockPrice, true, BSArea.KnockArea);
        }

        /// <summary>
        /// 用买价进行简单委托
        /// </summary>
        /// <param name="stock"></param>
        private void simpleOrderUsingBuyPrice(Stock stock)
        {
            // Uses the first buy price paired with BSArea.SellArea.
            OrderWindow.Show(stock.Symbol.ServerCode, stock.Symbol.BuyPrice1, true, BSArea.SellArea);
        }

        /// <summary>
        /// 用卖价进行简单委托
        /// </summary>
        /// <param name="stock"></param>
        private void simpleOrderUsingSellPrice(Stock stock)
        {
            // Uses the first sell price paired with BSArea.BuyArea.
            OrderWindow.Show(stock.Symbol.ServerCode, stock.Symbol.SellPrice1, true, BSArea.BuyArea);
        }

        /// <summary>
        /// 查看技术分析
        /// </summary>
        /// <param name="stock">Stock</param>
        private void showTechAnalysis(Stock stock)
        {
            // The chart window is created by menu key and shown before its methods are called
            // through dynamic, so any missing method or failing call is caught below and the
            // window stays open without the chart setup.
            var win = WindowManager.WindowCreator.CreateWindowByKey(MenuDllRelation.Relation.MKTTechnicalAnalysis);

            if (win != null)
            {
                win.Show(this, false);

                try
                {
                    dynamic chartWin = win;

                    //为除权属性赋值
                    chartWin.SetExType(ExdividendType.Dividend);                     //不复权

                    //为周期属性赋值
                    switch (CurrentAlgorithm.AlgorithmEnum)
                    {
                        case AlgorithmEnum.Daily:

                            // Daily focuses the chart on the last query's datum date and interval
                            // with daily bars.
                            chartWin.ShowChartWithFocus(stock.Symbol.ServerCode,
                                ((QueryParametersDaily)_queryParameters).DatumDate,
                                ((QueryParametersDaily)_queryParameters).Interval,
                                Period.Day);

                            break;

                        case AlgorithmEnum.Minute:

                            // Starts at one-minute bars and keeps that when SearchTarget is not 1,
                            // 5, 15, 30 or 60; for example a target of 15 selects Period.Minute15
                            // and a target of 10 stays at Period.Minute.
                            Period split = Period.Minute;

                            var term = (QueryParametersMinute)_queryParameters;

                            switch (term.SearchTarget)
                            {
                                case 1:
                                    split = Period.Minute;
                                    break;
                                case 5:
                                    split = Period.Minute5;
                                    break;
                                case 15:
                                    split = Period.Minute15;
                                    break;
                                case 30:
                                    split = Period.Minute30;
                                    break;
                                case 60:
                                    split = Period.Minute60;
                                    break;
                            }

                            // Moves the focus time to the last second of DatumDate's day, so any
                            // time of day on that date becomes 23:59:59 on the same date.
                            var time = new DateTime(term.DatumDate.Year, term.DatumDate.Month, term.DatumDate.Day, 23, 59, 59);

                            chartWin.ShowChartWithFocus(stock.Symbol.ServerCode, time, term.Interval, split);

                            break;

                        case AlgorithmEnum.Today:

                            // Today shows the chart with 60-minute bars and no focus date.
                            chartWin.ShowChart(stock.Symbol.ServerCode,
                                 Period.Minute60);

                            break;

                        case AlgorithmEnum.KLine:

                            // KLine uses the number of selected sample bars as the focus interval,
                            // with daily bars.
                            chartWin.ShowChartWithFocus(stock.Symbol.ServerCode,
                                ((QueryParametersKLine)_queryParameters).DatumDate,
                                ((QueryParametersKLine)_queryParameters).SamplePoints.Count,
                                Period.Day);

                            break;
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// 显示附加查询条件
        /// </summary>
        private void showAdditionalQueryParameters()
        {
            // After the dialog closes with OK the configuration is reloaded from the repository,
            // so the new filters apply from the next query onward; results already shown are not
            // refreshed.
            AdditionalQueryParameters win = new AdditionalQueryParameters();

            win.ShowDialog(this, () =>
            {
                if (win.IsResultOK)
                {
                    _queryParametersConfig = _repository.GetQueryParameters();
                }
            });
        }

        /// <summary>
        /// 导出样本
        /// </summary>
        private void exportSample(SymbolBase symbol)
        {
            // Dispatches on the current algorithm; Today has no branch, so exporting under it does
            // nothing.
            if (CurrentAlgorithm.AlgorithmEnum == AlgorithmEnum.Daily)
            {
                exportSample_Daily(symbol);
            }
            else if (CurrentAlgorithm.AlgorithmEnum == AlgorithmEnum.Minute)
            {
                exportSample_Minute(symbol);
            }
            else if (CurrentAlgorithm.AlgorithmEnum == AlgorithmEnum.KLine)
            {
                exportSample_KLine(symbol);
            }
        }

        /// <summary>
        /// Writes the drawn pattern and the chosen symbol's recent daily closes, each with its
        /// delta series, to one worksheet of the chosen Excel file.
        /// </summary>
        private void exportSample_Daily(SymbolBase symbol)
        {
            Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();

            sfd.InitialDirectory = "C:\\";

            sfd.Title = "请选择您要导出文件的位置";

            sfd.DefaultExt = "xlsx";

            sfd.AddExtension = true;

            sfd.Filter = "Excel(*.xlsx;*.xls)文件|*.xlsx;*.xls";

            // Nothing is read or written unless the user confirms a file name in the dialog.
            if (sfd.ShowDialog() == true && sfd.ValidateNames)
            {
                int interval = _paraPanelAI.SelectedSearchIntervalForDaily;

                uint distance = (uint)interval;

                // These Y values are flipped with 20 - Y like getY but are not sorted by X, so
                // they keep the line's point order.
                List<double> _ylist = _paraPanelAI.DrawedLine.Points.Select(p => 20 - p.Y).ToList<double>();       //选择器图像坐标

                // The flipped values are interpolated to the search interval before deltas are
                // taken.
                _ylist = DataSampleHelper.LinearInterpolate(_ylist, interval);                                    //线性插值，替换在画图时时间上的空缺点

                bool hasZero = false;

                // GetDelta receives _ylist by ref, so whatever list it leaves in the variable is
                // what row 1 exports, and row 2 holds the returned deltas.
                List<double> _deltalist = DataSampleHelper.GetDelta(ref _ylist, out hasZero);                     //选择器图像坐标delta

                DataSampleHelper.ConvertPointsToSampleData(_paraPanelAI.DrawedLine.Points,
                                                           _paraPanelAI.SelectedSearchIntervalForDaily);          //样本数据

                List<double> avgPricelist = new List<double>();

                // Asks for daily bars with the search interval as the count, using a short
                // timeout.
                ChartParameter chartParameter = new ChartParameter(ChartCategory.Daily, 1, distance);

                ChartBase chartBase = symbol.GetCharts(chartParameter, Timeout.Short);

                // Fewer than two bars gives no usable delta, so a notice is shown and nothing is
                // written.
                if (null == chartBase || chartBase.Count < 2)
                {
                    MessageBox.Show(Application.Current.MainWindow, @"没有日线数据。", Caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);

                    return;
                }

                // Collects at most min(Count, interval) closes walking back from the newest bar,
                // then reverses them to oldest-first; with 50 bars and an interval of 20, bars 49
                // down to 30 are taken and end up in order 30 to 49.
                int topN = Math.Min(chartBase.Count, interval); //最多可以显示N条数据

                for (int i = chartBase.Count - 1; i >= 0 && avgPricelist.Count < topN; i--)
                {
                    ChartBase.ChartItem chartItem = chartBase[i];

                    double avgPrice = chartItem.ClosePrice;

                    avgPricelist.Add(avgPrice);
                }

                avgPricelist.Reverse();
                // EndChart is called only after every needed bar has been read from chartBase.
                chartBase.EndChart();

                bool hasZero1 = false;

                List<double> avgPriceDeltalist = DataSampleHelper.GetDelta(ref avgPricelist, out hasZero1);          //均价delta

                // FileMode.Create overwrites an existing file at the chosen path.
                using (FileStream fileStream = new FileStream(sfd.FileName, System.IO.FileMode.Create))
                {
                    using (ExcelPackage package = new ExcelPackage())
                    {
                        ExcelWorksheet worksheet = package.Workbook.Worksheets.Add("智能选股");

                        // Rows 1 and 2 hold the pattern and its deltas, row 3 stays empty as a
                        // separator, and rows 4 and 5 hold the symbol's prices and their deltas.
                        insertLine(worksheet, 1, "坐标", _ylist);

                        insertLine(worksheet, 2, string.Format("sample delta"), _deltalist);

                        insertLine(worksheet, 4, string.Format("{0} knockAvgPrice", symbol.Code), avgPricelist);

                        insertLine(worksheet, 5, string.Format("{0} delta", symbol.Code), avgPriceDeltalist);

                        package.SaveAs(fileStream);
                    }
                }

                MessageBox.Show(Application.Current.MainWindow, @"数据导出成功。", Caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Same layout as the daily export, but it needs the last query to have been a Minute query
        /// and reads minute bars sized by its SearchTarget.
        /// </summary>
        private void exportSample_Minute(SymbolBase symbol)
        {
            // Returns silently when the last query used another algorithm, since its interval and
            // search target are needed here.
            QueryParametersMinute queryParameters = _queryParameters as QueryParametersMinute;

            if (queryParameters == null)
            {
                return;
            }

            Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();

            sfd.InitialDirectory = "C:\\";

            sfd.Title = "请选择您要导出文件的位置";

            sfd.DefaultExt = "xlsx";

            sfd.AddExtension = true;

            sfd.Filter = "Excel(*.xlsx;*.xls)文件|*.xlsx;*.xls";

            if (sfd.ShowDialog() == true && sfd.ValidateNames)
            {
                int interval = queryParameters.Interval;

                List<double> _ylist = _paraPanelAI.DrawedLine.Points.Select(p => 20 - p.Y).ToList<double>();       //选择器图像坐标

                _ylist = DataSampleHelper.LinearInterpolate(_ylist, interval);                                    //线性插值，替换在画图时时间上的空缺点

                bool hasZero = false;

                List<double> _deltalist = DataSampleHelper.GetDelta(ref _ylist, out hasZero);                     //选择器图像坐标delta

                DataSampleHelper.ConvertPointsToSampleData(_paraPanelAI.DrawedLine.Points,
                                                           _paraPanelAI.SelectedSearchIntervalForDaily);          //样本数据

                List<double> avgPricelist = new List<double>();

                // The bar size comes from SearchTarget, and 100 bars are requested regardless of
                // the interval.
                ChartParameter chartParameter = new ChartParameter(ChartCategory.Minute, (uint)queryParameters.SearchTarget, 100);

                ChartBase chartBase = symbol.GetCharts(chartParameter, Timeout.Short);

                if (null == chartBase || chartBase.Count < 2)
                {
                    MessageBox.Show(Application.Current.MainWindow, @"没有分线数据。", Caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);

                    return;
                }

                // With 100 bars and an interval of 30, the newest 30 average prices are kept and
                // reversed to oldest-first.
                int topN = Math.Min(chartBase.Count, interval); //最多可以显示N条数据

                for (int i = chartBase.Count - 1; i >= 0 && avgPricelist.Count < topN; i--)
                {
                    ChartBase.ChartItem chartItem = chartBase[i];

                    double avgPrice = chartItem.KnockAvgPrice;

                    avgPricelist.Add(avgPrice);
                }

                avgPricelist.Reverse();
                chartBase.EndChart();

                bool hasZero1 = false;

                List<double> avgPriceDeltalist = DataSampleHelper.GetDelta(ref avgPricelist, out hasZero1);          //均价delta

                using (FileStream fileStream = new FileStream(sfd.FileName, System.IO.FileMode.Create))
                {
                    using (ExcelPackage package = new ExcelPackage())
                    {
                        ExcelWorksheet worksheet = package.Workbook.Worksheets.Add("智能选股");

                        insertLine(worksheet, 1, "坐标", _ylist);

                        insertLine(worksheet, 2, string.Format("sample delta"), _deltalist);

                        insertLine(worksheet, 4, string.Format("{0} knockAvgPrice", symbol.Code), avgPricelist);

                        insertLine(worksheet, 5, string.Format("{0} delta", symbol.Code), avgPriceDeltalist);

                        package.SaveAs(fileStream);
                    }
                }

                MessageBox.Show(Application.Current.MainWindow, @"数据导出成功。", Caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Exports the selected reference bars and the chosen symbol's daily bars up to the last
        /// query's datum date, with open, high, low and close series and their deltas.
        /// </summary>
        private void exportSample_KLine(SymbolBase symbol)
        {
            // Requires the last query to have been a KLine query, for its DatumDate and
            // SearchInterval.
            QueryParametersKLine queryParameters = _queryParameters as QueryParametersKLine;

            if (queryParameters == null)
            {
                return;
            }

            Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();

            sfd.InitialDirectory = "C:\\";

            sfd.Title = "请选择您要导出文件的位置";

            sfd.DefaultExt = "xlsx";

            sfd.AddExtension = true;

            sfd.Filter = "Excel(*.xlsx;*.xls)文件|*.xlsx;*.xls";

            if (sfd.ShowDialog() == true && sfd.ValidateNames)
            {
                //验证点数据

                var todayKLinePoints = _paraPanelKLine.SelectedPoints;

                var todayHighPrice_ = todayKLinePoints.Select(d => d.High).ToList();        //最高价序列

                var todayLowPrice_ = todayKLinePoints.Select(d => d.Low).ToList();          //最低价序列

                var todayOpenPrice_ = todayKLinePoints.Select(d => d.Open).ToList();        //开盘价序列

                var todayClosePrice_ = todayKLinePoints.Select(d => d.Close).ToList();      //收盘价序列

                //等差值序列

                bool hasZero;

                // Each price series is passed by ref, so the exported price rows are the lists
                // GetDelta leaves behind, not necessarily the originals.
                var todayHighPriceDelta_ = DataSampleHelper.GetDelta(ref todayHighPrice_, out hasZero);

                var todayLowPriceDelta_ = DataSampleHelper.GetDelta(ref todayLowPrice_, out hasZero);

                var todayOpenPriceDelta_ = DataSampleHelper.GetDelta(ref todayOpenPrice_, out hasZero);

                var todayClosePriceDelta_ = DataSampleHelper.GetDelta(ref todayClosePrice_, out hasZero);

                // Requests 100 daily bars, from which only those on or before DatumDate are used.
                ChartParameter param = new ChartParameter(ChartCategory.Daily, 1u, 100u);

                ChartBase chartBase = symbol.GetCharts(param, Timeout.Short);

                if (null == chartBase || chartBase.Count < 2)
                {
                    MessageBox.Show(Application.Current.MainWindow, @"没有日线数据。", Caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);

                    return;
                }

                // The cap uses the total bar count, not the count up to DatumDate, so fewer bars
                // can be collected; with 100 bars, SearchInterval 10 and DatumDate three bars
                // back, the three newest are skipped and the next 10 are kept.
                int maxBarCount = Math.Min(chartBase.Count, queryParameters.SearchInterval);

                List<ChartBase.ChartItem> avgPricelist = new List<ChartBase.ChartItem>();

                for (int i = chartBase.Count - 1; i >= 0 && avgPricelist.Count < maxBarCount; i--)
                {
                    ChartBase.ChartItem chartItem = chartBase[i];

                    // Bars after the datum date are skipped so the symbol's window ends at the
                    // date the query was matched against.
                    if (chartItem.OccurTime <= queryParameters.DatumDate)
                    {
                        avgPricelist.Add(chartItem);
                    }
                }

                // Reversing puts the collected bars oldest-first to line up with the reference
                // series.
                avgPricelist.Reverse();
                chartBase.EndChart();

                var testHighPrice = avgPricelist.Select(d => d.HighPrice).ToList();
                var testLowPrice = avgPricelist.Select(d => d.LowPrice).ToList();
                var testOpenPrice = avgPricelist.Select(d => d.OpenPrice).ToList();
                var testClosePrice = avgPricelist.Select(d => d.ClosePrice).ToList();

                var testHighPriceDelta = DataSampleHelper.GetDelta(ref testHighPrice, out hasZero);
                var testLowPriceDelta = DataSampleHelper.GetDelta(ref testLowPrice, out hasZero);
                var testOpenPriceDelta = DataSampleHelper.GetDelta(ref testOpenPrice, out hasZero);
                var testClosePriceDelta = DataSampleHelper.GetDelta(ref testClosePrice, out hasZero);

                using (FileStream fileStream = new FileStream(sfd.FileName, System.IO.FileMode.Create))
                {
                    using (ExcelPackage package = new ExcelPackage())
                    {
                        ExcelWorksheet worksheet = package.Workbook.Worksheets.Add("智能选股");

                        // Rows 1 to 8 hold the reference bars and their deltas, row 9 stays empty,
                        // and rows 10 to 17 hold the symbol's bars and deltas in the same open,
                        // high, low, close order.
                        insertLine(worksheet, 1, @"参考代码 OpenPrice", todayOpenPrice_);

                        insertLine(worksheet, 2, @"参考代码 HighPrice", todayHighPrice_);

                        insertLine(worksheet, 3, @"参考代码 LowPrice", todayLowPrice_);

                        insertLine(worksheet, 4, @"参考代码 closePrice", todayClosePrice_);

                        insertLine(worksheet, 5, @"参考代码 OpenPrice Delta", todayOpenPriceDelta_);

                        insertLine(worksheet, 6, @"参考代码 HighPrice Delta", todayHighPriceDelta_);

                        insertLine(worksheet, 7, @"参考代码 LowPrice Delta", todayLowPriceDelta_);

                        insertLine(worksheet, 8, @"参考代码 closePrice Delta", todayClosePriceDelta_);

                        insertLine(worksheet, 10, string.Format("{0} OpenPrice", symbol.Code), testOpenPrice);

                        insertLine(worksheet, 11, string.Format("{0} HighPrice", symbol.Code), testHighPrice);

                        insertLine(worksheet, 12, string.Format("{0} LowPrice", symbol.Code), testLowPrice);

                        insertLine(worksheet, 13, string.Format("{0} ClosePrice", symbol.Code), testClosePrice);

                        insertLine(worksheet, 14, string.Format("{0} OpenPrice delta", symbol.Code), testOpenPriceDelta);

                        insertLine(worksheet, 15, string.Format("{0} HighPrice delta", symbol.Code), testHighPriceDelta);

                        insertLine(worksheet, 16, string.Format("{0} LowPrice delta", symbol.Code), testLowPriceDelta);

                        insertLine(worksheet, 17, string.Format("{0} ClosePrice delta", symbol.Code), testClosePriceDelta);

                        package.SaveAs(fileStream);
                    }
                }

                MessageBox.Show(Application.Current.MainWindow, @"数据导出成功。", Caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Puts the title in column 1 and the values from column 2 onward, each stored as its
        /// ToString text; for example lineNo 4 with [1.5, 2] fills A4 with the title, B4 with "1.5"
        /// and C4 with "2".
        /// </summary>
        private void insertLine(ExcelWorksheet worksheet, int lineNo, string title, List<double> data)
        {
            List<string> newList = data.Select(c => c.ToString()).ToList<string>();

            newList.Insert(0, title);

            for (int i = 1; i < newList.Count + 1; i++)
            {
                worksheet.Cells[lineNo, i].Value = newList[i - 1];
            }
        }

        /// <summary>
        /// Export needs a non-empty result list and a built _queryParameters, so it only becomes
        /// available after a successful query and goes away when Stocks is cleared.
        /// </summary>
        private bool canExportSample(SymbolBase symbol)
        {
            if (Stocks != null && Stocks.Count > 0 && _queryParameters != null)
            {
                return true;
            }

            return false;
        }

        #endregion Private Methods
    }
}
