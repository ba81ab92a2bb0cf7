/*
 * Tests the pairs-trading position record and pair editor on futures symbols whose last price
 * comes from one quote push. Fill builds order results without running their constructor. The
 * editor test also needs a quote connection, which it gets from an MpsServer, and it registers the
 * market in the quotation centre so that a code typed into ModifyG1 resolves. The static
 * connection centre and the centre's market table are restored in a finally block.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using Cubic.Connection;
using Cubic.Quotation;
using Cubic.Business;
using Cubic.Trade;
using TradingServer;
using Cubic.Tests.Quotation;
using NorraBex;
using PairsTradingWindow.Entity;
using PairsTradingWindow.Trade;
using Protocol;
using Xunit;

namespace Cubic.Tests.PairsTrading
{
    public class PairsTradingTests
    {
        /// <summary>
        /// The symbol is marked initialised and fed one push through its private quote callback, so
        /// its KnockPrice equals price.
        /// </summary>
        private static SymbolBase Priced(CNFMarket market, string code, double price)
        {
            var symbol = new CNFSymbol(market, code, code) { IsInitBasicInformation = true };
            symbol.GetType().GetMethod("BroadcastQuotationCallback", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(symbol,
                new object[] { QuotationTests.Push("QFF:03:####" + code, new MKTSubscribeQuotationANS { SequenceNo = 1, TickSequenceNo = 1, StkID = code, KnockPrice = price, KnockQty = 1 }) });
            return symbol;
        }

        /// <summary>
        /// The constructor is skipped and BSType is set through its non-public setter. Only side,
        /// knocked quantity and knocked amount are filled in.
        /// </summary>
        private static OrderDetailItem Fill(char bsType, long qty, double amt)
        {
            var info = (BatchOrderProxyItemInfo)FormatterServices.GetUninitializedObject(typeof(BatchOrderProxyItemInfo));
            typeof(BatchOrderProxyItemInfo).GetProperty("BSType").GetSetMethod(true).Invoke(info, new object[] { bsType });
            info.TotalKnockQty = qty;
            info.TotalKnockAmt = amt;
            return new OrderDetailItem(info, new BatchOrderProxyMgr(), 1);
        }

        [Fact]
        public void RealizedIncomeIsPositiveForAGainOnBothSides()
        {
            var symbol = Priced(QuotationTests.Market(), "IF2401", 10);
            // Long: 300 bought for 3000, sold for 3300; short: 300 sold for 3000, bought back for 2700.
            var longRecord = new OrderProcessPositionRecord(null, symbol, 'B', 1, 300);
            // Long: 3300 - 3000 = 300. Short: 3000 - 2700 = 300. Both count as gains.
            longRecord.AddOrderItem(Fill('B', 300, 3000));
            longRecord.AddOrderItem(Fill('S', 300, 3300));
            Assert.Equal(300, longRecord.RealizedIncome, 9);
            var shortRecord = new OrderProcessPositionRecord(null, symbol, 'S', 2, 300);
            shortRecord.AddOrderItem(Fill('S', 300, 3000));
            shortRecord.AddOrderItem(Fill('B', 300, 2700));
            Assert.Equal(300, shortRecord.RealizedIncome, 9);
        }

        [Fact]
        public void UpdatesWhileOrdersAreAddedOnAnotherThreadDoNotThrow()
        {
            var record = new OrderProcessPositionRecord(null, Priced(QuotationTests.Market(), "IF2401", 10), 'B', 1, 300);
            System.Exception failure = null;
            // Three thousand one-lot fills are added on a second thread while the main thread
            // keeps calling SetShouldQty. The first exception from either thread is kept in
            // failure.
            var adder = new System.Threading.Thread(() =>
            {
                try { for (int i = 0; i < 3000; i++) record.AddOrderItem(Fill('B', 1, 10)); }
                catch (System.Exception ex) { failure = ex; }
            });
            adder.Start();
            // A quote update recomputes the record while orders are still being added.
            try { while (adder.IsAlive) record.SetShouldQty(300); }
            catch (System.Exception ex) { failure = failure ?? ex; }
            // Join comes before the assertion, so an exception thrown late in the adder's loop is
            // still seen.
            adder.Join();
            Assert.Null(failure);
        }

        [Fact]
        public void EditorSpreadsAndWeightsFollowTheBasketValues()
        {
            var market = QuotationTests.Market();
            // The market's non-public ConnectionService is set to the futures quote service. Reset
            // runs here and again in finally, so no connection outlives the test.
            typeof(MarketBase).GetProperty("ConnectionService").GetSetMethod(true).Invoke(market, new object[] { (Service)Service.ConstService.Quot_CNF });
            ConnectionCenter.ConnCenter.Reset();
            // 修改 finds the typed code through the quotation centre.
            if (QuotationCenter.QuotCenter == null)
                QuotationCenter.CreateQuotationCenter("test");
            // KeyMarkets is the centre's private code-to-market map. Entering the test market
            // under QFF lets lookups by that code find it.
            var markets = (Dictionary<string, MarketBase>)typeof(QuotationCenter).GetField("KeyMarkets", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(QuotationCenter.QuotCenter);
            markets["QFF"] = market;
            // The editor subscribes each symbol it adds on the market's quote line.
            using (var server = new MpsServer { OnRequest = (code, bytes) => new Package(new SubscribeANS()).GetBytes() })
            {
                // The connection must be built within the 5000 timeout. The server answers every
                // request with an empty SubscribeANS package.
                Assert.True(ConnectionCenter.ConnCenter.BuildConnection(server.EndPoint, Service.ConstService.Quot_CNF, ConnectionType.Longconnection, false, "test", "test", (Timeout)5000));
                try
                {
                    Check(market);
                }
                finally
                {
                    // Removes the QFF entry so later tests do not find this market.
                    markets.Remove("QFF");
                    ConnectionCenter.ConnCenter.Reset();
                }
            }
        }

        private static void Check(CNFMarket market)
        {
            var editor = new SymbolPairEditor();
            // Group 1 is 10 × 60 + 20 × 20 = 1000. Group 2 is 11 × 100 = 1100.
            editor.AddSymbolGroup1(Priced(market, "IF2401", 10), 60);
            editor.AddSymbolGroup1(Priced(market, "IF2402", 20), 20);
            editor.AddSymbolGroup2(Priced(market, "IF2403", 11), 100);

            // Group 1 is worth 1000, group 2 1100: forward (1100 - 1000) / 1000, backward the reverse.
            Assert.Equal(0.1, editor.ForwardSpread, 9);
            Assert.Equal(-0.1, editor.BackwardSpread, 9);
            // A weight is the row's share of its group's value: 600 / 1000, then 400 / 1000.
            Assert.Equal(0.6, editor.Group1[0].Weight, 9);
            Assert.Equal(0.4, editor.Group1[1].Weight, 9);

            // A multiplier change recomputes only its own direction.
            editor.ForwardOpportunitySetting.Multiplier3 = 2;
            // With Multiplier3 at 2, the forward spread is half its earlier 0.1.
            Assert.Equal(0.05, editor.ForwardSpread, 9);
            Assert.Equal(-0.1, editor.BackwardSpread, 9);

            // 编辑 the second row, then 修改 (PairEditingWindow.ModifyG1) with IF2404 x40 typed: group 1 is worth 1600.
            var typed = Priced(market, "IF2404", 25);
            // The typed symbol is added through MarketBase's non-public Add so ModifyG1 can find
            // IF2404 in the market.
            typeof(MarketBase).GetMethod("Add", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(market, new object[] { typed });
            editor.ModifyG1(editor.Group1[1], "IF2404", 40);
            Assert.Same(typed, editor.Group1[1].Symbol);
            // 40 × 25 = 1000 of the new 600 + 1000 = 1600, giving 0.625.
            Assert.Equal(0.625, editor.Group1[1].Weight, 9);
            // (1100 - 1600) / 1600 = -0.3125, halved under Multiplier3 to -0.15625.
            Assert.Equal(-0.15625, editor.ForwardSpread, 9);
        }
    }
}
