/*
 * Exercises the file-backed day and minute line store inside a fresh temporary folder. Bars are
 * saved per symbol, appended, saved again with false, and then read back as a whole series, by
 * date range, by single date and as the first and last dates. The folder is removed in every case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using QHDAP;
using Xunit;

namespace Cubic.Tests.QHDAP
{
    public class DataAccessProxyTests
    {
        /// <summary>
        /// Builds a March 2024 bar with the given close; open, high and low sit at close -1, +1 and
        /// -2, and volume grows with the day, so no two bars are alike.
        /// </summary>
        private static DayLineItem Day(int day, double close) =>
            new DayLineItem(new DateTime(2024, 3, day), 0, close - 1, close + 1, close - 2, close, 1000 * day, close * 1000 * day, close);

        [Fact]
        public void StoresDayLinesForTwoSymbolsAndReadsThemBack()
        {
            // A unique folder name keeps repeated or parallel runs apart.
            var dir = new DirectoryInfo(Path.Combine(Path.GetTempPath(), "qhdap-" + Guid.NewGuid().ToString("N")));
            try
            {
                var proxy = new DataAccessProxy(dir);
                proxy.SaveDayLine("600000", new List<DayLineItem> { Day(4, 10), Day(5, 11), Day(6, 12) });
                proxy.SaveDayLine("000001", new List<DayLineItem> { Day(5, 20) });
                // Appends the 6th to 000001's series, which later reads back with two items.
                proxy.AddNewDayLine("000001", new List<DayLineItem> { Day(6, 21) });
                // Saves a different bar for a date already stored, passing false; the read below
                // still finds close 11 on the 5th, so the stored bar is kept.
                proxy.SaveDayLine("600000", new List<DayLineItem> { Day(5, 15) }, false);

                var first = proxy.GetAllDayLineItems("600000");
                Assert.Equal(new[] { 10.0, 11.0, 12.0 }, first.ConvertAll(x => x.ClosePrice));
                // The range runs from the 5th to the 6th and counts both ends, giving 2.
                Assert.Equal(2, proxy.GetDayLineCount("600000", new DateTime(2024, 3, 5), new DateTime(2024, 3, 6)));
                Assert.Equal(Tuple.Create(new DateTime(2024, 3, 4), new DateTime(2024, 3, 6)), proxy.GetDayLineBeginAndEnd("600000"));
                Assert.Equal(21.0, proxy.GetDayLineItem("000001", new DateTime(2024, 3, 6)).ClosePrice);
                Assert.Equal(2, proxy.GetAllDayLineItems("000001").Count);
                // A blank code yields an empty list rather than an exception.
                Assert.Empty(proxy.GetAllDayLineItems(" "));
            }
            finally
            {
                // A recursive delete in finally clears the store even when an assertion fails.
                dir.Delete(true);
            }
        }

        [Fact]
        public void StoredPricesReadBackAsWritten()
        {
            var dir = new DirectoryInfo(Path.Combine(Path.GetTempPath(), "qhdap-" + Guid.NewGuid().ToString("N")));
            try
            {
                var proxy = new DataAccessProxy(dir);
                // Two-decimal prices must come back exactly equal for both day and minute lines,
                // with no rounding drift through storage.
                proxy.SaveDayLine("600000", new List<DayLineItem> { new DayLineItem(new DateTime(2024, 3, 4), 0, 8.03, 8.12, 8.01, 8.04, 100, 804, 8.04) });
                proxy.SaveMinuteLine("600000", new List<MinuteLineItem> { new MinuteLineItem(new DateTime(2024, 3, 4, 9, 31, 0), 0, 8.03, 8.12, 8.01, 8.04, 100, 804, 8.04) });

                var day = proxy.GetAllDayLineItems("600000")[0];
                var minute = proxy.GetAllMinuteLineItems("600000")[0];
                Assert.Equal(new[] { 8.03, 8.12, 8.01, 8.04 }, new[] { day.OpenPrice, day.HighPrice, day.LowPrice, day.ClosePrice });
                Assert.Equal(new[] { 8.03, 8.12, 8.01, 8.04 }, new[] { minute.OpenPrice, minute.HighPrice, minute.LowPrice, minute.ClosePrice });
            }
            finally
            {
                dir.Delete(true);
            }
        }
    }
}
