/*
 * Checks the tracking chart data that compares a combination with its index: the correlation over
 * a series, the differences and rates for each item, and the empty results when the index is zero
 * or the series is empty.
 */
using System.Collections.Generic;
using Cubic.CombinQuotationWindow.Models;
using Xunit;

namespace Cubic.Tests.CombinQuotation
{
    public class TrackingAnalysisTests
    {
        [Fact]
        public void ChartDataRelatesTheComboToItsIndexDayByDay()
        {
            var items = new List<TrackingAnalysisChartItemData>();
            // Price = 2i + 1 against IndexPrice = i is exactly linear, so the price correlation is
            // 1. DiffRate 0.01i against -0.02i moves exactly opposite, so that correlation is -1.
            for (int i = 1; i <= 5; i++)
                items.Add(new TrackingAnalysisChartItemData { Price = 2 * i + 1, IndexPrice = i, DiffRate = 0.01 * i, IndexDiffRate = -0.02 * i });

            var data = new TrackingAnalysisChartData(items, 1, 100);

            Assert.Equal(1, data.CorrelationCoefficientOfPrice, 9);
            Assert.Equal(-1, data.CorrelationCoefficientOfDiffRate, 9);
            // For the first item, 0.01 - (-0.02) = 0.03. Its rate against the index is 0.03 / 0.02
            // = 1.5, and its price rate is (3 - 1) / 1 = 2.
            Assert.Equal(0.03, items[0].DifferenceOfDiffRate, 9);
            Assert.Equal(1.5, items[0].DifferenceRateOfDiffRate.Value, 9);
            Assert.Equal(2, items[0].DifferenceRateOfPrice.Value, 9);
        }

        [Fact]
        public void RatesAgainstAZeroIndexAreEmpty()
        {
            var item = new TrackingAnalysisChartItemData { Price = 3, IndexPrice = 0, DiffRate = 0.01, IndexDiffRate = 0 };

            Assert.Null(item.DifferenceRateOfPrice);
            Assert.Null(item.DifferenceRateOfDiffRate);
            // An empty series gives a correlation of 0.
            Assert.Equal(0, new TrackingAnalysisChartData(new List<TrackingAnalysisChartItemData>(), 1, 0).CorrelationCoefficientOfPrice);
        }
    }
}
