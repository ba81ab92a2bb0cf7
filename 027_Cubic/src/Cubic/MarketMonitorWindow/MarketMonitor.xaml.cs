/*
 * Draws a market map for the catalog picked in CatalogBox and sends the same per-plate turnover to
 * the pie chart. Redraw collects every market's plates under that catalog, merging plates with the
 * same id. It splits the canvas width among plates by turnover and each plate's height among its
 * stocks by turnover. It hands the block list to DrawingCanvas. Redraw runs on construction
 * events, on resize, on catalog change and when called from outside, and returns early until the
 * static data and the analyser's symbols exist.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cubic.MarketMonitorWindow
{
    /// <summary>
    /// 市场监控图：所选类别的各板块按成交额分宽，板块内的股票按成交额分高、按涨跌着色，由
    /// DrawingCanvas 画出；同时把各板块的成交额交给 MainWindow 给它的 MarketPieChart。
    /// MainWindow 每次分析之后（界面线程）调用 Redraw，本图随之重画。
    /// </summary>
    public partial class MarketMonitor : UserControl
    {
        public MarketMonitor()
        {
            InitializeComponent();
            // The canvas reports the hovered block's tooltip text and this shows it in the
            // ToolTipText element.
            Canvas.ShowToolTip += text => ToolTipText.Text = text;
            // Layout uses the canvas's ActualWidth and ActualHeight, so a resize must redo every
            // block.
            SizeChanged += (s, e) => Redraw();
        }

        /// <summary>
        /// Optional; when set, each Redraw also feeds it the plate turnovers of the shown catalog.
        /// </summary>
        public MarketPieChart MarketPieChart { get; set; }

        private void CatalogBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Redraw();
        }

        public void Redraw()
        {
            // Plate names come from StaticVariant, so nothing is drawn before it has loaded.
            if (!StaticVariant.GetInstance().IsInitizlized())
            {
                return;
            }
            var analyser = DataAnalyser.GetInstance();
            if (analyser.Symbols == null)
            {
                return;
            }

            // PlateSummaries maps market to catalog to plate id to summary; the catalog names are
            // gathered across all markets in first-seen order.
            var catalogs = analyser.PlateSummaries.Values.SelectMany(x => x.Keys).Distinct().ToList();
            // The combo box is rebuilt only when the catalog list really changed, which keeps the
            // user's pick stable across refreshes.
            if (!catalogs.SequenceEqual(CatalogBox.Items.Cast<string>()))
            {
                var selected = CatalogBox.SelectedItem;
                // The handler is detached while ItemsSource and SelectedItem are replaced, so the
                // swap does not start a nested Redraw.
                CatalogBox.SelectionChanged -= CatalogBox_SelectionChanged;
                CatalogBox.ItemsSource = catalogs;
                // Keeps the old selection if it still exists, otherwise the first catalog, or null
                // when there are none.
                CatalogBox.SelectedItem = catalogs.Contains(selected) ? selected : catalogs.FirstOrDefault();
                CatalogBox.SelectionChanged += CatalogBox_SelectionChanged;
            }
            var catalogName = CatalogBox.SelectedItem as string;
            if (catalogName == null)
            {
                return;
            }

            // 板块号 -> 该板块在各市场的股票
            var plates = new Dictionary<int, List<SymbolDetail>>();
            foreach (var market in analyser.PlateSummaries.Values)
            {
                Dictionary<int, SummaryItem> items;
                if (!market.TryGetValue(catalogName, out items))
                {
                    continue;
                }
                foreach (var pair in items)
                {
                    if (!plates.ContainsKey(pair.Key))
                    {
                        plates[pair.Key] = new List<SymbolDetail>();
                    }
                    plates[pair.Key].AddRange(pair.Value.Symbols.Values);
                }
            }

            // Plates whose stocks have no turnover are dropped, so total and each plateAmt below
            // are positive and the divisions are safe. Right holds turnover in units of ten
            // thousand.
            var plateInfos = plates.Where(x => x.Value.Sum(s => s.TotalKnockAmt) > 0)
                                   .Select(x => new DrawingInfo
                                   {
                                       DrawingType = DrawingType.Plate,
                                       PlateId = x.Key,
                                       Caption = StaticVariant.GetInstance().GetPlateName(x.Key),
                                       Right = (int)(x.Value.Sum(s => s.TotalKnockAmt) / 10000),
                                       BorderThickness = 2,
                                       BorderColor = Colors.Gray
                                   }).ToList<IDrawingInfo>();
            // The sorted order is the left-to-right order of the plates and the order of the pie
            // slices.
            plateInfos.Sort(new DrawingInfoCompare<IDrawingInfo>());

            var drawings = new List<Tuple<IDrawingInfo, DrawingArea>>();
            var stockDrawings = new List<Tuple<IDrawingInfo, DrawingArea>>();
            // Sum over the kept plates only. For example, turnovers 100 and 200 on a 900-pixel
            // canvas give widths of 300 and 600.
            double total = plateInfos.Sum(x => plates[x.PlateId].Sum(s => s.TotalKnockAmt));
            double left = 0;
            foreach (var plate in plateInfos)
            {
                // Stocks are stacked from the top in descending turnover, and each one gets the
                // plate's full width.
                var symbols = plates[plate.PlateId].OrderByDescending(s => s.TotalKnockAmt).ToList();
                double plateAmt = symbols.Sum(s => s.TotalKnockAmt);
                var plateArea = new DrawingArea { Left = left, Top = 0, Width = Canvas.ActualWidth * plateAmt / total, Height = Canvas.ActualHeight };
                drawings.Add(Tuple.Create(plate, plateArea));
                double top = 0;
                foreach (var symbol in symbols)
                {
                    // Height is proportional to the stock's share of plate turnover, so the
                    // heights add up to the plate height.
                    var area = new DrawingArea { Left = left, Top = top, Width = plateArea.Width, Height = plateArea.Height * symbol.TotalKnockAmt / plateAmt };
                    top += area.Height;
                    stockDrawings.Add(Tuple.Create<IDrawingInfo, DrawingArea>(new DrawingInfo
                    {
                        DrawingType = DrawingType.Stock,
                        PlateId = plate.PlateId,
                        SymbolId = symbol.Code,
                        Caption = symbol.Name,
                        ToolTipString = string.Format("{0} {1} 涨跌幅 {2} 成交额 {3}", symbol.Code, symbol.Name,
                            MarketUtils.FormateNumberForDisplay(symbol.DiffRate), MarketUtils.FormatNumberForDisplay(symbol.TotalKnockAmt)),
                        FillColor = RateColor(symbol.DiffRate),
                        BorderThickness = 1
                    }, area));
                }
                // The next plate starts where this one ends, so the plates tile the whole width.
                left += plateArea.Width;
            }
            // 板块（黑底）先画，股票画在其上；鼠标提示只取股票的。
            drawings.AddRange(stockDrawings);
            // Only the block list and the plates are used here; the two dictionaries are passed
            // empty.
            Canvas.DrawBlocks(drawings, new Dictionary<int, Dictionary<string, DrawingArea>>(), new Dictionary<int, DrawingArea>(), plateInfos);

            if (MarketPieChart != null)
            {
                // The pie gets raw turnover, not the Right value that was divided by ten thousand.
                MarketPieChart.ShowData(catalogName, plateInfos.Select(x => new KeyValuePair<string, double>(x.Caption, plates[x.PlateId].Sum(s => s.TotalKnockAmt))).ToList());
            }
        }

        /// <summary>
        /// 涨红跌绿，涨跌幅越大颜色越深（10% 为最深）。
        /// </summary>
        private static Color RateColor(string diffRate)
        {
            double rate;
            // The rate is a fraction parsed in invariant culture. An unparsable rate and a zero
            // rate both give gray.
            if (!double.TryParse(diffRate, NumberStyles.Float, CultureInfo.InvariantCulture, out rate) || rate == 0)
            {
                return Colors.Gray;
            }
            // Shade runs from 95 to 255. For example, rate 0.05 gives 95 + 160 × 0.5 = 175, and
            // rate -0.2 is capped at 255 green.
            var depth = (byte)(95 + 160 * Math.Min(1, Math.Abs(rate) / 0.1));
            return rate > 0 ? Color.FromRgb(depth, 0, 0) : Color.FromRgb(0, depth, 0);
        }
    }
}
