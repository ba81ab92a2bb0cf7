/*
 * Drives the quotation layer by hand. Push wraps a protocol message as a connection broadcast,
 * Market builds a futures market without its constructor, and Deliver invokes a private callback
 * as the connection would. The tests check tick and book updates gated by sequence numbers,
 * trading minutes across midnight, and market status pushes filtered by quotation source.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using Cubic.Connection;
using Cubic.Quotation;
using Protocol;
using Xunit;

namespace Cubic.Tests.Quotation
{
    public class QuotationTests
    {
        /// <summary>A broadcast as the connection hands it to its subscriber (the constructor is the connection's own).</summary>
        internal static BroadcastItem Push(string topic, IBusinessMessage message)
        {
            // BroadcastItem's non-public constructor takes the topic, an empty string and the
            // serialised package bytes.
            return (BroadcastItem)Activator.CreateInstance(typeof(BroadcastItem), BindingFlags.Instance | BindingFlags.NonPublic, null,
                new object[] { topic, "", new Package(message).GetBytes() }, null);
        }

        /// <summary>
        /// A futures market as its constructor would leave it; the constructor itself reads the
        /// Windows performance counter (kernel32), which Mono does not have.
        /// </summary>
        internal static CNFMarket Market()
        {
            var market = (CNFMarket)FormatterServices.GetUninitializedObject(typeof(CNFMarket));
            // Only Code and an empty Symbols map are set. Every other member stays at its default.
            typeof(MarketBase).GetProperty("Code").GetSetMethod(true).Invoke(market, new object[] { "QFF" });
            typeof(MarketBase).GetProperty("Symbols", BindingFlags.Instance | BindingFlags.NonPublic).GetSetMethod(true)
                .Invoke(market, new object[] { new ConcurrentDictionary<string, SymbolBase>() });
            return market;
        }

        private static void Deliver(object target, string callback, BroadcastItem item)
        {
            // Finds the callback by name among the non-public instance methods of the target's
            // runtime type.
            target.GetType().GetMethod(callback, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { item });
        }

        [Fact]
        public void QuotePushUpdatesTheSymbolAndRaisesItsFields()
        {
            var market = Market();
            var symbol = new CNFSymbol(market, "IF2401", "沪深300") { IsInitBasicInformation = true };
            var updates = new List<UpdateEventArgs>();
            // Each Update event is recorded so the test can count them and inspect their field
            // lists.
            symbol.Update += (s, e) => updates.Add(e);

            // The first push, with sequence 1 and tick sequence 1, carries a trade of 2 at 3500.4
            // and an exchange total of 10.
            var push = new MKTSubscribeQuotationANS { SequenceNo = 1, TickSequenceNo = 1, StkID = "IF2401", KnockPrice = 3500.4, KnockQty = 2, ExchTotalKnockQty = 10 };
            Deliver(symbol, "BroadcastQuotationCallback", Push("QFF:03:####IF2401", push));
            // An older push changes nothing; a newer book without a newer tick updates the book only.
            Deliver(symbol, "BroadcastQuotationCallback", Push("QFF:03:####IF2401", new MKTSubscribeQuotationANS { SequenceNo = 1, TickSequenceNo = 1, KnockPrice = 1 }));
            Deliver(symbol, "BroadcastQuotationCallback", Push("QFF:03:####IF2401", new MKTSubscribeQuotationANS { SequenceNo = 2, TickSequenceNo = 1, BuyPrice1 = 3500.2 }));

            Assert.Equal(3500.4, symbol.KnockPrice);
            Assert.Equal(3500.2, symbol.BuyPrice1);
            Assert.Equal(10, symbol.TotalKnockQty);
            // Two events: one for the first push and one for the book-only push. The repeat at
            // sequence 1 raises none.
            Assert.Equal(2, updates.Count);
            Assert.Contains(SymbolField.KnockPrice, updates[0].UpdateFields);
            Assert.Contains(SymbolField.BuyPrice1, updates[1].UpdateFields);
        }

        [Fact]
        public void ANightSessionPastMidnightCountsItsMinutes()
        {
            // MarketTime holds start^end pairs in hhmm: 2100 to 0230, 0900 to 1130 and 1330 to
            // 1500.
            var symbol = new CNFSymbol(Market(), "A", "A") { MarketTime = "2100^0230^0900^1130^1330^1500" };
            // 330 minutes at night, 150 in the morning and 90 in the afternoon.
            Assert.Equal(570, symbol.GetTotalMinutes());
        }

        [Fact]
        public void MarketStatusPushIsReadFromItsCharCode()
        {
            var market = Market();
            var changes = new List<MarketStatus>();
            market.MarketStatusChangedEvent += (s, e) => changes.Add(market.Status);

            // The QDF push comes from another source and is expected to be ignored. Only pushes
            // whose QuotationSource is QFF count.
            Deliver(market, "SignalSubscribeCallBack", Push("QFF:01", new MKTSubscribeTradeStatusANS { QuotationSource = "QDF", TradeStatus = (char)MarketStatus.Closed }));
            Deliver(market, "SignalSubscribeCallBack", Push("QFF:01", new MKTSubscribeTradeStatusANS { QuotationSource = "QFF", TradeStatus = (char)MarketStatus.Closed }));
            // The cleared push also carries TradeDate as yyyymmdd, which becomes TradeDay.
            Deliver(market, "SignalSubscribeCallBack", Push("QFF:01", new MKTSubscribeTradeStatusANS { QuotationSource = "QFF", TradeStatus = (char)MarketStatus.Cleared, TradeDate = 20240105 }));

            // The handler reads Status inside the event, so each entry is the status after that
            // push.
            Assert.Equal(new List<MarketStatus> { MarketStatus.Closed, MarketStatus.Cleared }, changes);
            Assert.Equal(new DateTime(2024, 1, 5), market.TradeDay);
        }
    }
}
