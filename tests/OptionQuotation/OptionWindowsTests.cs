/*
 * Builds option symbols directly by reflection to check the VIX window's month selection and
 * value, and the pricing window's results. Option bypasses normal market setup by using an
 * uninitialized CNOMarket, a non-public CNOSymbol constructor and non-public setters for side,
 * strike, expiry and best bid and ask. The static VIXParameter.MarketTimes is set before
 * ComputeVIX is called.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Cubic.OptionQuotationWindow;
using Cubic.Quotation;
using StockCalc;
using Xunit;

namespace Cubic.Tests.OptionQuotation
{
    public class OptionWindowsTests
    {
        private static CNOSymbol Option(char cp, double strike, DateTime end, double bid = 0, double ask = 0)
        {
            // GetUninitializedObject runs no constructor, so the market holds only default field
            // values.
            var market = (CNOMarket)FormatterServices.GetUninitializedObject(typeof(CNOMarket));
            // The name joins a prefix, the side and the strike, as in X1000C2.4.
            var symbol = (CNOSymbol)Activator.CreateInstance(typeof(CNOSymbol), BindingFlags.Instance | BindingFlags.NonPublic, null,
                new object[] { market, "X1000" + cp + strike, "" }, null);
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            // GetSetMethod(true) also returns non-public setters; EndDate and the two prices are
            // declared on SymbolBase.
            typeof(CNOSymbol).GetProperty("OptionCPFlag", all).GetSetMethod(true).Invoke(symbol, new object[] { cp });
            typeof(CNOSymbol).GetProperty("ExecPrice", all).GetSetMethod(true).Invoke(symbol, new object[] { strike });
            typeof(SymbolBase).GetProperty("EndDate", all).GetSetMethod(true).Invoke(symbol, new object[] { (DateTime?)end });
            typeof(SymbolBase).GetProperty("BuyPrice1", all).GetSetMethod(true).Invoke(symbol, new object[] { bid });
            typeof(SymbolBase).GetProperty("SellPrice1", all).GetSetMethod(true).Invoke(symbol, new object[] { ask });
            return symbol;
        }

        // Three strikes of one expiry, call and put, at (bid, ask) or all bids 0 when not quoted.
        private static CNOSymbol[] Month(DateTime end, bool quoted)
        {
            // With quoted false only the bids become 0 while the asks stay, so no strike has a
            // two-sided quote.
            double q = quoted ? 1 : 0;
            // At 2.5 the call and the put are quoted alike, while 2.4 and 2.6 mirror each other,
            // so the table is symmetric around 2.5.
            return new[]
            {
                Option('C', 2.4, end, q * 0.14, 0.16), Option('P', 2.4, end, q * 0.02, 0.04),
                Option('C', 2.5, end, q * 0.07, 0.09), Option('P', 2.5, end, q * 0.07, 0.09),
                Option('C', 2.6, end, q * 0.02, 0.04), Option('P', 2.6, end, q * 0.14, 0.16),
            };
        }

        [Fact]
        public void TheVIXWindowGivesNoValueWhileAMonthHasTooFewQuotedStrikes()
        {
            var today = new DateTime(2024, 3, 1, 10, 0, 0);
            // MarketTimes is static state read by the VIX computation, so it has to be set before
            // ComputeVIX runs.
            VIXParameter.MarketTimes = VIXMonthLists.MarketTimes(today);
            // The next month, 45 days out, is quoted in both calls; only the near month at 20 days
            // changes between them.
            var next = Month(today.Date.AddDays(45), true);

            // Right after subscribing the near month has no bids: no value instead of an exception.
            Assert.Equal(0, VIXMonthLists.ComputeVIX(Month(today.Date.AddDays(20), false).Concat(next), today));
            // With both months quoted the value is 23.42, compared to two decimal places.
            Assert.Equal(23.42, VIXMonthLists.ComputeVIX(Month(today.Date.AddDays(20), true).Concat(next), today), 2);
        }

        [Fact]
        public void TheVIXWindowKeepsThePairedRowsOfTheTwoExpiriesAroundThirtyDays()
        {
            var today = new DateTime(2024, 3, 1, 10, 0, 0);
            var options = new[]
            {
                Option('C', 2.5, today.AddDays(-1)), Option('P', 2.5, today.AddDays(-1)),
                Option('C', 2.5, today.AddDays(10)), Option('P', 2.5, today.AddDays(10)),
                Option('C', 2.5, today.AddDays(20)), Option('P', 2.5, today.AddDays(20)),
                Option('C', 2.6, today.AddDays(20)),
                Option('P', 2.6, today.AddDays(45)), Option('C', 2.6, today.AddDays(45)),
                Option('C', 2.5, today.AddDays(45)), Option('P', 2.5, today.AddDays(45)),
                Option('C', 2.5, today.AddDays(80)), Option('P', 2.5, today.AddDays(80)),
            };

            // The expiries lie -1, 10, 20, 45 and 80 days out, and Build returns (call, put)
            // pairs.
            var rows = VIXMonthLists.Build(options, today);

            // Near month: day 20 (the last under 30 days), only its complete strike; next month: day 45.
            Assert.Equal(new[] { 20d, 45, 45 }, rows.Select(x => (x.Item1.EndDate.Value.Date - today.Date).TotalDays));
            // The input lists 2.6 before 2.5 at day 45, yet the rows come out by ascending strike.
            Assert.Equal(new[] { 2.5, 2.5, 2.6 }, rows.Select(x => x.Item1.ExecPrice));
            Assert.All(rows, x => Assert.True(x.Item1.OptionCPFlag == 'C' && x.Item2.OptionCPFlag == 'P' && x.Item1.ExecPrice == x.Item2.ExecPrice));
            // Without an expiry past 30 days there is nothing to interpolate.
            Assert.Empty(VIXMonthLists.Build(options.Where(x => x.EndDate < today.AddDays(30)), today));
            // An expiry exactly 30 days ahead is the next month.
            var boundary = options.Concat(new[] { Option('C', 2.5, today.AddDays(30)), Option('P', 2.5, today.AddDays(30)) });
            // With a 30-day pair added, the distinct day counts are 20 and 30, so day 30 takes the
            // place of day 45.
            Assert.Equal(new[] { 20d, 30 }, VIXMonthLists.Build(boundary, today).Select(x => (x.Item1.EndDate.Value.Date - today.Date).TotalDays).Distinct());
        }

        [Fact]
        public void ThePricingWindowHandsItsInputsToCalculateInOrder()
        {
            var input = new OptionPricingInput
            {
                Underlying = 100, Strike = 95, Volatility = 0.2, RiskFreeRate = 0.05,
                StartDate = new DateTime(2024, 1, 2), Maturity = new DateTime(2025, 1, 1), MarketPrice = 13.35
            };
            // OptionType is left at its default for the first Calculate, which the assertions
            // treat as a call.
            var call = input.Calculate();
            input.OptionType = OptionType.Put;
            // Only OptionType changes, so the put is priced from the same underlying, strike,
            // rate, volatility and dates.
            var put = input.Calculate();

            // Black-Scholes, one year, strike 95 under 100: call 13.35, put 3.71 (swapped they would be
            // 7.51 and 7.63); the market price 13.35 gives back 20%.
            Assert.Equal(13.35, call.Price, 2);
            Assert.Equal(3.71, put.Price, 2);
            // ImpliedVolatility is nullable and is solved from MarketPrice; 13.35 leads back to
            // the 0.2 volatility within three decimals.
            Assert.Equal(0.2, call.ImpliedVolatility.Value, 3);
            Assert.True(call.Delta > 0 && put.Delta < 0);
            // Result holds the latest result of Calculate, the same object that call returned.
            Assert.Same(put, input.Result);
        }
    }
}
