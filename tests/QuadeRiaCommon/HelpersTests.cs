/*
 * Tests date conversions between DateTime and the integer forms yyyyMMdd, yyyyMMddHHmmss and
 * HHmmss. Also covers tolerance-based double comparisons, lookup in ^-separated lists, byte length
 * of mixed Chinese text, and pinyin initials.
 */
using System;
using QuadeRia.Common.Helpers;
using QuadeRia.Common.Utils;
using Xunit;

namespace Cubic.Tests.QuadeRiaCommon
{
    public class HelpersTests
    {
        [Fact]
        public void ConvertsTheIntegerDateForms()
        {
            Assert.Equal(new DateTime(2024, 1, 5), 20240105.ToDate());
            Assert.Equal(new DateTime(2024, 1, 5, 9, 30, 15), DateTimeHelper.ToDateTime(20240105093015L));
            // Out-of-range time parts 24:61:61 are clamped to 23:59:59.
            Assert.Equal(new DateTime(2024, 1, 5, 23, 59, 59), DateTimeHelper.ToDateTime(20240105246161L));
            Assert.Equal(20240105093015L, DateTimeHelper.DateTimeToInt(new DateTime(2024, 1, 5, 9, 30, 15)));
            Assert.Equal(20240105, new DateTime(2024, 1, 5, 9, 0, 0).DateToInt());
            // 130500 is read as HHmmss and adds 13:05:00 to the date.
            Assert.Equal(new DateTime(2024, 1, 5, 13, 5, 0), DateTimeHelper.AddTime(new DateTime(2024, 1, 5), 130500));
            // An impossible date, 30 February, falls back to the current time.
            Assert.True((DateTimeHelper.ToDate(20240230) - DateTimeHelper.Now).Duration() < TimeSpan.FromMinutes(1));
        }

        [Fact]
        public void ComparesWithinTheTolerance()
        {
            double price = 0.1 + 0.2;
            // 0.1 + 0.2 is 0.30000000000000004 in binary, which is equal within the tolerance;
            // 0.0001 apart is outside it.
            Assert.True(Functions.Equal(price, 0.3));
            Assert.False(price.GreatThen(0.3));
            Assert.True(Functions.LessThenOrEqual(price, 0.3));
            Assert.True(Functions.GreatThenOrEqual(0.3, price));
            Assert.True(Functions.GreatThen(0.3001, 0.3));
            Assert.True(Functions.LessThen(0.2999, 0.3));
            Assert.False(Functions.Equal(0.3001, 0.3));
        }

        [Fact]
        public void FindsListItemsAndMeasuresChineseText()
        {
            // Only whole ^-separated items match, so "A" is not found through the prefix of "A0".
            Assert.True(Functions.inList("A1", "A0^A1^A2"));
            Assert.False(Functions.inList("A", "A0^A1^A2"));
            // Each Chinese character counts 2 bytes and each ASCII letter 1: 2*2 + 2 = 6.
            Assert.Equal(6, Functions.GetStringByteLength("中文ab"));
            // Returns the part before the '-'.
            Assert.Equal("N", Functions.ParseId("N-最新价"));
        }

        [Fact]
        public void GivesPinyinInitials()
        {
            Assert.Equal("ZGPA", HZ2PY.Convert("中国平安"));
            // A character with more than one reading yields comma-separated alternatives; digits
            // pass through unchanged.
            Assert.Equal("PFYH,PFYX", HZ2PY.Convert("浦发银行"));
            Assert.Equal("ST50", HZ2PY.Convert("上投50"));
        }
    }
}
