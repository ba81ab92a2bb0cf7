/*
 * Tests quotation display parts. Chart bars go through an online data source into a formula
 * indicator, with forward ex-dividend adjustment applied. An AutoSorter reorders ranked rows on
 * the WPF dispatcher after simulated quote pushes, including under a steady stream of quotes. A
 * cloned Y axis owns its own labels, and a combination detail formats its price and difference and
 * sets rise and fall flags against reference values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Threading;
using Cubic.Quotation;
using Cubic.QuotationComponents;
using Cubic.Tests.Quotation;
using Cubic.TechnicalAnalysis;
using Cubic.TrendAnalysis;
using Formula;
using Formula.Extends;
using Xunit;

namespace Cubic.Tests.QuotationComponents
{
    public class QuotationComponentsTests
    {
        /// <summary>
        /// Exists so a fixed list of bars can be handed to the data source.
        /// </summary>
        private class Chart : ChartBase
        {
            public Chart(params ChartItem[] items) : base(null, null, items.ToList()) { }
        }

        /// <summary>
        /// Makes a bar with open equal to close, high close+1, low close-1, volume 100 and amount
        /// close*100.
        /// </summary>
        private static ChartBase.ChartItem Bar(int seq, int day, double close)
        {
            return new ChartBase.ChartItem(seq, new DateTime(2020, 1, day), close, close + 1, close - 1, close, 100, close * 100, close, 0, 0);
        }

        [Fact]
        public void ChartBarsReachAnIndicatorForwardAdjusted()
        {
            // One bonus share per share on the 6th: forward adjustment halves the bars before it.
            var source = new OnlineDataSource(new Chart(Bar(0, 2, 10), Bar(1, 3, 12), Bar(2, 6, 6)))
            {
                // Trace: the bonus on the 6th halves the closes 10 and 12 to 5 and 6, while 6
                // stays, so the ratios are 6/5 = 1.2 and 6/6 = 1.
                StkID = "A",
                ExType = ExdividendType.Forward,
                ExdividendInfos = new List<ExdividendInfo> { new ExdividendInfo('S', "A", new DateTime(2020, 1, 6), 1, 0, 0, 0, 0, 0, 0, "") }
            };
            // R is each close divided by the previous close; the first bar has no previous one,
            // which yields NaN.
            var index = new ExtendIndex("R", "R:CLOSE/REF(CLOSE,1);");
            Assert.True(index.IsValid(), index.ErrorInfo);
            index.DataContext.AttachToDataSource(source);
            var line = (NumericLine)index.Lines.Single();
            // Unadjusted closes 10, 12, 6 would give 1.2 and 0.5.
            Assert.Equal(new[] { double.NaN, 1.2, 1 }, Enumerable.Range(0, 3).Select(i => line[i]).ToArray());
            // Bar 1's low is 11 unadjusted and is halved to 5.5.
            Assert.Equal(5.5, source[1].Low);
            source.ExType = ExdividendType.Dividend;
            // After switching to Dividend, the same bar reads back unadjusted at 12.
            Assert.Equal(12, source[1].Close);
        }

        /// <summary>
        /// Calls the symbol's private broadcast callback with a pushed answer packet, as if a quote
        /// had arrived from the server; each push here uses a rising sequence number.
        /// </summary>
        private static void Quote(SymbolBase symbol, int seq, double price)
        {
            symbol.GetType().GetMethod("BroadcastQuotationCallback", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(symbol,
                new object[] { QuotationTests.Push("QFF:03:####" + symbol.Code, new Protocol.MKTSubscribeQuotationANS { SequenceNo = seq, TickSequenceNo = seq, StkID = symbol.Code, KnockPrice = price, ExchTotalKnockQty = 1 }) });
        }

        [Fact]
        public void RankedRowsFollowAPriceChange()
        {
            var market = QuotationTests.Market();
            var a = new CNFSymbol(market, "A", "A") { IsInitBasicInformation = true };
            var b = new CNFSymbol(market, "B", "B") { IsInitBasicInformation = true };
            Quote(a, 1, 10);
            Quote(b, 1, 20);
            // B at 20 starts above A at 10, which is correct for descending order until A moves to
            // 30.
            var rows = new List<SymbolModel> { new SymbolModel { Symbol = b }, new SymbolModel { Symbol = a } };
            var sorter = new AutoSorter();
            sorter.Start(new List<SymbolBase> { a, b }, rows, RankType.NewPrice, ListSortDirection.Descending, 0);
            Quote(a, 2, 30);
            // The resort runs on the dispatcher 100 ms after the ranked field changes.
            var frame = new DispatcherFrame();
            // This timer ends the pushed frame after 400 ms, giving the sorter's 100 ms delayed
            // resort time to run on this thread's dispatcher.
            var stop = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(400) };
            stop.Tick += (s, e) => { stop.Stop(); frame.Continue = false; };
            stop.Start();
            // Pumps the dispatcher until the timer sets Continue to false.
            Dispatcher.PushFrame(frame);
            // Stopped before asserting, so no later resort can change the rows.
            sorter.Stop();
            Assert.Same(a, rows[0].Symbol);
            Assert.Same(b, rows[1].Symbol);
        }

        [Fact]
        public void RankedRowsResortWhileQuotesKeepComing()
        {
            var market = QuotationTests.Market();
            var a = new CNFSymbol(market, "A", "A") { IsInitBasicInformation = true };
            var b = new CNFSymbol(market, "B", "B") { IsInitBasicInformation = true };
            Quote(a, 1, 10);
            Quote(b, 1, 20);
            var rows = new List<SymbolModel> { new SymbolModel { Symbol = b }, new SymbolModel { Symbol = a } };
            var sorter = new AutoSorter();
            sorter.Start(new List<SymbolBase> { a, b }, rows, RankType.NewPrice, ListSortDirection.Descending, 0);
            Quote(a, 2, 30);
            // B's price changes every 40 ms, more often than the 100 ms resort interval.
            int seq = 2;
            var feed = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(40) };
            // The sequence argument is read before seq++, so both use the same value: B alternates
            // 20, 21, 20 and never reaches A's 30.
            feed.Tick += (s, e) => Quote(b, seq, 20 + seq++ % 2);
            feed.Start();
            var frame = new DispatcherFrame();
            var stop = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(400) };
            // Stops the feed together with the frame, so no pushes follow.
            stop.Tick += (s, e) => { stop.Stop(); feed.Stop(); frame.Continue = false; };
            stop.Start();
            Dispatcher.PushFrame(frame);
            sorter.Stop();
            // A ends up first even though B keeps changing every 40 ms.
            Assert.Same(a, rows[0].Symbol);
        }

        [Fact]
        public void ClonedYAxisKeepsItsOwnLabels()
        {
            var axis = new Cubic.TechnicalAnalysis.YAxisInfo();
            axis.Labels[0] = "10.00";
            var copy = (Cubic.TechnicalAnalysis.YAxisInfo)axis.Clone();
            // Changes to the copy must not reach the original's labels.
            copy.Labels.Clear();
            copy.Labels[0] = "20.00";
            Assert.Equal("10.00", axis.Labels[0]);
        }

        [Fact]
        public void CombinationDetailFlagsAgainstTheirReferences()
        {
            var detail = new CombinQuotationDetail();
            // Price 10.5 against the reference 10 gives a diff of 0.50 to two decimals; with null
            // as the first argument, OccurTime is empty.
            detail.SetDrawingDetail(null, 10.5, 9, -0.25, 10, 9, 2);
            Assert.Equal("10.50", detail.Price);
            Assert.Equal("0.50", detail.Diff);
            Assert.Equal(string.Empty, detail.OccurTime);
            Assert.Equal(new[] { 'U', 'A', 'D' }, new[] { detail.UDFlag, detail.IndexUDFlag, detail.ComUDFlag });
        }
    }
}
