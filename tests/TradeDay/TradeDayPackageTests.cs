using System;
using System.Linq;
using ServiceHost.Util;
using TradeDay;
using Xunit;

namespace Cubic.Tests.TradeDay
{
    public class TradeDayPackageTests
    {
        // 2024-01-01 (Monday) to 2024-01-10: ten days, two bytes of bits; weekends are not trade days.
        private static TradeDayPackage Calendar()
        {
            var begin = new DateTime(2024, 1, 1);
            var end = new DateTime(2024, 1, 10);
            var header = BitConverter.GetBytes(begin.ToBinary()).Concat(BitConverter.GetBytes(end.ToBinary()));
            return TradeDayPackage.CreateTradeDayPackage(header.Concat(new byte[] { 0xF9, 0xC0 }).ToArray());
        }

        [Fact]
        public void AnswersTradeDaysAndCountsFromTheBits()
        {
            var package = Calendar();
            Assert.True(package.IsTradeDay(new DateTime(2024, 1, 5, 14, 30, 0)));
            Assert.False(package.IsTradeDay(new DateTime(2024, 1, 6)));
            Assert.True(package.IsTradeDay(new DateTime(2024, 1, 10)));
            Assert.Equal(3, package.TradeDayCount(new DateTime(2024, 1, 3), new DateTime(2024, 1, 5)));
            Assert.Equal(8, package.TradeDayCount(new DateTime(2024, 1, 1), new DateTime(2024, 1, 10)));
            Assert.Equal(package.ToBinary(), TradeDayPackage.CreateTradeDayPackage(package.ToBinary()).ToBinary());
        }

        [Fact]
        public void RefusesDaysOutsideTheRangeAndBadLengths()
        {
            var package = Calendar();
            Assert.Throws<TradeDayException>(() => package.IsTradeDay(new DateTime(2024, 1, 11)));
            Assert.Throws<TradeDayException>(() => package.TradeDayCount(new DateTime(2024, 1, 5), new DateTime(2024, 1, 3)));
            Assert.Throws<TradeDayException>(() => TradeDayPackage.CreateTradeDayPackage(package.ToBinary().Take(17).ToArray()));
        }

        // With no calendar set for the exchange, weekends are the only days off: the first trading day after
        // Friday 2024-01-05 is Monday the 8th, and the first before that Monday is the Friday.
        [Fact]
        public void TheIntervalTradeDayIsTheTradeDayFound()
        {
            Assert.Equal(20240108, TradeDayUtil.GetIntervalTradeDay('?', 20240105, 1, false));
            Assert.Equal(20240105, TradeDayUtil.GetIntervalTradeDay('?', 20240108, 1));
        }
    }
}
